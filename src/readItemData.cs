/*
 * Builds the static itemDataList from the Data/itemData JSON table. It first scans for marker
 * cells that locate the header rows, then creates one itemData per data row by calling a
 * Set_<column name> method through reflection for each cell. Start goes through createData, which
 * reads only while the list is empty.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;


public class readItemData : MonoBehaviour {
	
	public static readItemData instance;
	public static itemDataList itemDataList = new itemDataList();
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
		
		TextAsset text = Resources.Load("Data/itemData") as TextAsset;
		LitJson.JsonData jsonDate = JsonMapper.ToObject(text.text );
		int sveIndex = 0;
		int typeIndex = 0;//其他类型
		int startIndex = 0;
		int breakIndex = 0;
		int properityIndex = 0;
		// The row containing "PROPERITY" supplies the property names, and the row containing
		// "START" is where the data begins. The column of the START cell marks the last column
		// before the fields, and the scan stops after the START row.
		for(int i =0; i< jsonDate.Count ; i++)
		{
			for(int j =0; j< jsonDate[i].Count ; j++)
			{
				switch (jsonDate[i][j].ToString())
				{
				case "TYPE": typeIndex = i; continue;
				case "SAVE": sveIndex = i; continue;
				case "PROPERITY": properityIndex =i;continue;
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
		// Fields begin just to the right of the START marker, so START in column 1 makes column 2
		// the first field.
		breakIndex ++;
		for(int i =startIndex; i< jsonDate.Count ; i++)
		{
			itemData item = new itemData();
			for(int j =breakIndex; j<jsonDate[i].Count ; j++)
			{
				System.Type type = System.Type.GetType("itemData");
				// Each property name needs a public Set_<name> method on itemData that takes one
				// string; GetMethod returns null when there is no such method.
				System.Reflection.MethodInfo setMethod = type.GetMethod("Set_"+jsonDate[properityIndex][j].ToString());
				setMethod.Invoke(item,new object[]{jsonDate[i][j].ToString()});
			}
			itemDataList.Add(item);
		}
	}      



}
