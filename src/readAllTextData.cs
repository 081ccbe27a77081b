/*
 * Loads the Data/OtherInfo JSON resource into a static lookup from text id to per-language
 * strings, and records every language key it sees. Start calls createData, which parses only while
 * the lookup is empty, so later instances reuse the loaded data. getInfo picks the entry for
 * GameManager.CurLanguage; a missing id or language logs a message and returns an empty string.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class readAllTextData : MonoBehaviour {
 
	public static readAllTextData instance;
	
	public static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string,string>>();
  public static List<string> allCountry = new List<string>();

	// Use this for initialization
	void Start () {
		instance = this;
		createData ();
	}
	
	public  void  createData()
	{
		if(langhuageDire.Count == 0)
		{
			newRead();
		}	
	}

  public static string getInfo(int gameID)
  {
    string curContury = GameManager.CurLanguage;
    
    if(!langhuageDire.ContainsKey(string.Empty+gameID))
    {
      print("当前EXCEl里没有该游戏提示，请添加GameID--"+gameID);
      return string.Empty;
    }
    if(!langhuageDire[string.Empty+gameID].ContainsKey(curContury))
    {
      print("当前EXCEl里没有该国家提示，请添加Contury--"+curContury);
      return string.Empty;
    }
    return  langhuageDire[string.Empty+gameID][curContury];
  }

	void  newRead()
	{
		TextAsset text = Resources.Load("Data/OtherInfo") as TextAsset ;
		LitJson.JsonData jsonDate = JsonMapper.ToObject(text.text);


		for(int i =0; i< jsonDate.Count;i++)
		{
      Dictionary<string, string> newData  = new Dictionary<string, string>();

      string key = jsonDate[i]["talkID"].ToString();
      // talkID values must be unique, because Dictionary.Add rejects a repeated key.
      langhuageDire.Add(key, newData);
      for(int j =2; j<jsonDate[i].Count;j++)
      {
        // Columns from index 2 onward are language columns, and their keys come from the cells of
        // row 0. If row 0 holds "en" in column 2, every row's column-2 text is stored under "en".
        string countryKey = jsonDate[0][j].ToString();
        if(!allCountry.Contains(countryKey)){allCountry.Add(countryKey);}
        langhuageDire[key].Add(countryKey,jsonDate[i][j].ToString());
      }
		}

	}
}
