/*
 * Reads Data/level JSON into a static map from level string to an ArrayList of four reward slots.
 * getInfo returns that list, or logs a message and returns null for an unknown level. Start goes
 * through createData, which parses only while the map is empty.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class readLevelData : MonoBehaviour {
	
	public static readLevelData instance;
	
	public static Dictionary<string, ArrayList> allLevelItems = new Dictionary<string, ArrayList>();
	
	// Use this for initialization
	void Start () {
		instance = this;
		createData ();
	}
	
	public void  createData()
	{
		if(allLevelItems.Count == 0)
		{
			newRead();
		}	
	}
	
	
	public static ArrayList getInfo(int level)
	{
		if(!allLevelItems.ContainsKey(string.Empty+level))
		{
			print("当前EXCEl里没有该游戏提示，请添加level--"+level);
			return null;
		}
		return allLevelItems[string.Empty+level];
	}
	void  newRead()
	{
		
		TextAsset text = Resources.Load("Data/level") as TextAsset ;
		LitJson.JsonData jsonDate = JsonMapper.ToObject(text.text);
		
		for(int i =0; i< jsonDate.Count;i++)
		{
			ArrayList item = new ArrayList();
			string level = jsonDate[i]["level"].ToString();
			// Rows with an empty level are skipped, and reading continues with the next row.
			if(level ==string.Empty){continue;}
			//食物1
			string id1 =  jsonDate[i]["赠送食物1ID"].ToString();
			// Each slot holds the literal string "null" when its id is empty or "0". Otherwise the
			// two food slots hold "id|count", the decoration slot holds "id|icon id" and the last
			// slot holds the id alone; food id 12 with count 3 gives "12|3".
			if( id1 == string.Empty ||  id1 == "0")
				item.Add("null");
			else
			{
				item.Add(id1+"|"+ jsonDate[i]["赠送食物1数量"].ToString());	
			}
			//食物2			
			string id2 =  jsonDate[i]["赠送食物2ID"].ToString();
			if( id2 == string.Empty  || id2 == "0")
				item.Add("null");
			else
			{
				item.Add(id2 +"|"+ jsonDate[i]["赠送食物2数量"].ToString());	
			}
			//装饰
			string id3 =  jsonDate[i]["赠送装饰ID"].ToString();
			if( id3 == string.Empty  || id3 == "0")
				item.Add("null");
			else
			{
				item.Add(id3 +"|"+ jsonDate[i]["装饰图片Icon ID"].ToString());	
			}

			string id4 =  jsonDate[i]["赠送装备ID"].ToString();
			if( id4 == string.Empty  || id4 == "0")
				item.Add("null");
			else
			{
				item.Add(id4 );	
			}
			if(item !=null)
			allLevelItems.Add(level,item);
		}
	}
	
}
