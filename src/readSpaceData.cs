using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Reads Data/spaceData JSON into a static map from each data row to a list of small dictionaries,
/// one per data column. Rows 1 and 2 act as headers that name each column's type and field.
/// createData parses only while the map is empty.
/// </summary>
public class readSpaceData : MonoBehaviour {

	public static readSpaceData instance;
	
	public static Dictionary<string, List<Dictionary<string, string>>> spaceDataInfo = new Dictionary<string,List<Dictionary<string, string>>>();
	
	
	// Use this for initialization
	void Start () {
		instance = this;
		createData ();
	}
	
	public static void  createData()
	{
		if(spaceDataInfo.Count == 0)
		{
			newRead();
		}	
	}
	
	static void  newRead()
	{
		TextAsset text = Resources.Load("Data/spaceData") as TextAsset;
		LitJson.JsonData jsonDate = JsonMapper.ToObject(text.text);
		//设置型号，宽，长，高度
		for(int i = 3; i< jsonDate.Count;i++)
		{
			List<Dictionary<string, string>> newData  = new List<Dictionary<string, string>>();
			for(int j = 3; j <jsonDate[i].Count; j++)
			{
				// Each cell becomes a two-entry dictionary: "type" maps to row 1's value for that
				// column, and row 2's header maps to the cell's value.
				Dictionary<string, string> newItem  = new Dictionary<string, string>();
				newItem.Add("type", jsonDate[1][j].ToString());
				newItem.Add(jsonDate[2][j].ToString(), jsonDate[i][j].ToString());

				newData.Add(newItem);
			}
			// The key is the row's first data column (型号).
			spaceDataInfo.Add(jsonDate[i][3].ToString(),newData );
		}

	}


}
