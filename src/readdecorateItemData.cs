/*
 * Builds the static decorateitemDataList from the Data/decorateData JSON table the same way
 * readItemData builds its list. Marker cells locate the property-name row and the START row, and
 * each data row becomes a decorateitemData filled through reflection. createData reads only while
 * the list is empty.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;


public class readdecorateItemData : MonoBehaviour {
	
	public static readdecorateItemData instance;
	public static decorateitemDataList itemDataList = new decorateitemDataList();
	// Use this for initialization
	void Start () {
		instance = this;
		createData ();
	}
	
	public static void  createData()
	{
		if(itemDataList.Count == 0)
		{
			newRead();
		}
	}

    static void  newRead()
	{
		
		TextAsset text = Resources.Load("Data/decorateData") as TextAsset;
		LitJson.JsonData jsonDate = JsonMapper.ToObject(text.text );
		int properityIndex = 0;
		int typeIndex = 0;//其他类型
		int startIndex = 0;
		int breakIndex = 0;
		// Only the PROPERITY and START markers affect parsing here. The scan stops after the START
		// row, and fields begin one column to the right of the START cell.
		for(int i =0; i< jsonDate.Count ; i++)
		{
			for(int j =0; j< jsonDate[i].Count ; j++)
			{
				switch (jsonDate[i][j].ToString())
				{
				case "TYPE": typeIndex = i; continue;
				case "PROPERITY": properityIndex = i; continue;
				case "START":startIndex = i; breakIndex =j; continue;
				}
				if(breakIndex!=0 && j> breakIndex)
				{
					break;
				}
			}
			if(startIndex!=0)
			{
				break;
			}
		}
		breakIndex ++;
		for(int i =startIndex; i< jsonDate.Count ; i++)
		{
			decorateitemData item = new decorateitemData();
			for(int j =breakIndex; j<jsonDate[i].Count ; j++)
			{
				System.Type type = System.Type.GetType("decorateitemData");
				// Each property name needs a public Set_<name> method on decorateitemData that
				// takes one string.
				System.Reflection.MethodInfo setMethod = type.GetMethod("Set_"+jsonDate[properityIndex][j].ToString());
				setMethod.Invoke(item,new object[]{jsonDate[i][j].ToString()});
			}
			itemDataList.Add(item);
		}
	}      



}
