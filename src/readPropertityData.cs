/*
 * Reads Data/Event JSON into a static map from event id to an ArrayList of six ints, one per named
 * column, in the order the columns are read. getInfo looks up an int converted to a string, and
 * logs a message and returns null when it is absent. Start goes through createData, so the file is
 * parsed only while the map is empty.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class readPropertityData : MonoBehaviour {
	
	public static readPropertityData instance;
	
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
		
		TextAsset text = Resources.Load("Data/Event") as TextAsset ;
		LitJson.JsonData jsonDate = JsonMapper.ToObject(text.text);
		
		for(int i =0; i< jsonDate.Count;i++)
		{
			ArrayList item = new ArrayList();
			string eventid = jsonDate[i]["事件id"].ToString();
			// The first row with an empty event id ends reading, and all later rows are ignored.
			if(eventid ==string.Empty){break;}
			string hungerreduce =  jsonDate[i]["饱食值"].ToString();
			// A blank cell counts as 0, and a non-empty cell has to hold an integer or int.Parse
			// throws. item[0] comes from "饱食值" and item[5] from "初始等级经验值".
			int things  = hungerreduce ==string.Empty? 0: int.Parse(hungerreduce); 
				item.Add( things );	
            string cleanreduce = jsonDate[i]["干净值"].ToString();
            things = cleanreduce == string.Empty ? 0 : int.Parse(cleanreduce);
            item.Add(things);

            string asleepreduce = jsonDate[i]["睡眠值"].ToString();
            things = asleepreduce == string.Empty ? 0 : int.Parse(asleepreduce);
            item.Add(things);

            string happyreduce = jsonDate[i]["开心值"].ToString();
            things = happyreduce == string.Empty ? 0 : int.Parse(happyreduce);
            item.Add(things);
            string siddlewillreduce = jsonDate[i]["如厕值"].ToString();
            things = siddlewillreduce == string.Empty ? 0 : int.Parse(siddlewillreduce);
            item.Add(things);
            string leveltimesum = jsonDate[i]["初始等级经验值"].ToString();
            things = leveltimesum == string.Empty ? 0 : int.Parse(leveltimesum);
            item.Add(things);
			
			if(item !=null)
				allLevelItems.Add(eventid,item);
		}
	}
	
}
