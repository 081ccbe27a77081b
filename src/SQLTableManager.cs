/*
 * Keeps a per-table id counter for a SQLite database reached through SQLiteTT.Instance, and uses
 * it to give out sequential ids when entity or dictionary rows are inserted. Awake lists every
 * table in sqlite_master and then loads or seeds that table's counter in two places: the
 * AllTableEndID table and the AllTableEndID dictionary. addIndex raises the in-memory value and
 * writes it back, which keeps the two in step. The insert helpers build their column and value
 * lists from schemas parsed by readXML. The GetValue and GetAllValue readers only work on tables
 * whose names contain "entity_" or "type_", and deleAllData wipes the tables and resets every
 * counter to zero.
 */
using UnityEngine;
using System.Collections.Generic;
using SQLiter;
public class SQLTableManager : MonoBehaviour {

	/// <summary>
	/// Filled in Awake with the name of every table in the database, ordered by name, and refreshed
	/// by deleAllData.
	/// </summary>
	public List<string> AllTableName = new  List<string>();//存储所有的 表名
	/// <summary>
	/// Holds the last id given out for each table, keyed by table name. addIndex reads this entry
	/// directly, so a table needs an entry before ids are requested for it.
	/// </summary>
	public Dictionary<string, int>  AllTableEndID  =new Dictionary<string, int>(); //每张表的末尾ID
	// Use this for initialization
	void Awake () 
	{
		//检查是否存在id表，如果没有，创建
		AllTableName = SQLiteTT.Instance.qure("select name from sqlite_master where type='table' order by name",1);
		if(AllTableName.Count >0 )
		{

			for(int i =0; i<AllTableName.Count ;i++)
			{
				// AllTableEndID is the counter table itself, so it gets no counter of its own.
				if(AllTableName[i] == "AllTableEndID" ){continue;}//跳过这张表的添加
				// The code treats a result of "-1" as meaning no counter row exists for this table
				// yet, and then seeds one with count 0.
				string theID = SQLiteTT.Instance.getValue("AllTableEndID","name",AllTableName[i],"name");
				if(theID == "-1")
				{
					SQLiteTT.Instance.insertOrReplaceChild("AllTableEndID", new List<string>(){"name","count"}, new List<string>(){AllTableName[i],0+string.Empty});
					AllTableEndID[AllTableName[i]] = 0; 
				}
				else
				{
					// An existing row supplies the stored count, so ids continue from the saved
					// value; a stored count of 5 makes the next addIndex return 6.
					AllTableEndID[AllTableName[i]] = int.Parse(SQLiteTT.Instance.getValue("AllTableEndID","name",AllTableName[i],"count"));
				}
			}
		}

	
	}

    ///分配身份证
    public int addNewEntityInfoToTable(string entityName)
	{
		//添加属性 ,依次序添加，所以存在“ID”
		List<string> propertyValue = new List<string>();
		List<string> propertyName = new List<string>();
		// Uses the same [true] view of the property list that readXML.read passes to
		// createTableOrUpData, so the column names here are the ones the table was built from.
		List<Properity> savedProperities = readXML.EntitysProperityList[entityName][true];
		// The id is reserved before the row is built. The counter key is the table name with its
		// "entity_" prefix, which matches how Awake keyed it from sqlite_master.
		int addnewID = addIndex("entity_"+entityName );
		for(int i =0; i<savedProperities.Count ;i++)
		{
			propertyName.Add(savedProperities[i].name);
			// Only the "id" column gets the new id; every other column takes the default recorded
			// by readXML.read.
			if(savedProperities[i].name == "id")
			{
				propertyValue.Add(addnewID+string.Empty);
			}
			else{propertyValue.Add(savedProperities[i].Default);}
		}

		SQLiteTT.Instance.insertOrReplaceChild("entity_"+entityName,propertyName,  propertyValue);
		return addnewID;
	}

	//分配字典
	public string addNewDictInfoToTable(string PeopertityName , string partentDBID)
	{
      
		// The field list comes from readXML.dict_types, which readXML.readTypes fills. That call
		// has to have run already, or the dictionary indexer throws KeyNotFoundException.
		Dictionary<string,string> propertyInfo = readXML.dict_types[PeopertityName];

		List<string> propertyName = new List<string>();
		List<string> values =new List<string>();
		
		// Every dictionary-type row starts with an id column and a parent id column, followed by
		// one empty-valued column per field.
		propertyName.Add("id");
		propertyName.Add("partentid");
		
		string theID = addIndex("type_"+PeopertityName)+string.Empty;
		values.Add(theID);
		values.Add(partentDBID);

		// Columns follow the dictionary's enumeration order, and each field value starts as an
		// empty string.
		foreach(KeyValuePair<string, string> pair in propertyInfo)
		{
			propertyName.Add(pair.Key);
			values.Add(string.Empty);
		}
		SQLiteTT.Instance.insertOrReplaceChild("type_"+PeopertityName, propertyName,values);
		
		return theID;
	}

	public string GetValue(string TableName,string DBID,string sechName  )
	{
		// Any other table name logs a message and yields an empty string.
		if(TableName.Contains("entity_") || TableName.Contains("type_"))
		{
			// Matches on the id column. Single quotes in DBID are doubled by escapeSql so the
			// value stays inside its SQL literal.
			List<string>  thevalue = SQLiteTT.Instance.qure("SELECT "+sechName+" FROM "+TableName+" WHERE id='"+escapeSql(DBID)+"'",1);
			if(thevalue.Count>0)
			{
				return thevalue[0];
			}
			else
			{
				// With no match by id, it falls back to the four-argument overload with "id" as
				// the match column, which returns an empty string if that also finds nothing.
				return GetValue(TableName,DBID,sechName,"id");
			}
		}
		else
		{
			print("不能用该方法获取除实体和属性以外的数据");
			return string.Empty;
		}
	}
	public string GetValue(string TableName,string DBID,string sechName  ,string propetityName)
	{
		if(TableName.Contains("entity_") || TableName.Contains("type_"))
		{
			// Same as the id lookup, but the match column is propetityName; the first value
			// returned wins.
			List<string>  thevalue = SQLiteTT.Instance.qure("SELECT "+sechName+" FROM "+TableName+" WHERE "+propetityName+"='"+escapeSql(DBID)+"'",1);
			if(thevalue.Count>0)
			{
				return thevalue[0];
			}
			else
			{
				return string.Empty;
			}
		}
		else
		{
			print("不能用该方法获取除实体和属性以外的数据");
			return string.Empty;
		}
	}

	//获取指定值的  所有整行数据
	public List<string>  GetAllValue(string TableName,string DBID ,int length)
	{
		if(TableName.Contains("entity_") || TableName.Contains("type_"))
		{
			// length is passed straight to qure_all. The method returns null both for a missing
			// row and for a table outside the entity_/type_ families, so callers must check for
			// null.
			List<string>  thevalue = SQLiteTT.Instance.qure_all("SELECT * FROM "+TableName+" WHERE id='"+escapeSql(DBID)+"'",length);
			if(thevalue.Count>0)
			{
				return thevalue ;
			}
			else
			{
				return null;
			}
		}
		else
		{
			print("不能用该方法获取除实体和属性以外的数据");
			return null;
		}
	}

	void initAllTableEndID()
	{
		// Each string this query returns is used as a table name, and its count is then read back
		// through getValue.
		List<string>  atableAllName = SQLiteTT.Instance.qure("SELECT * FROM AllTableEndID",1);
		if(atableAllName.Count>0)
		{
			for(int i =0; i<atableAllName.Count;i++)
			{
				AllTableEndID[atableAllName[i]] = int.Parse(SQLiteTT.Instance.getValue("AllTableEndID","name"
				                                                                       ,atableAllName[i],"count"));		
			}
		}
	}

	void showClow()
	{
		List<string> result = SQLiteTT.Instance.qure("PRAGMA table_info([" +"OPINFO"+ "])",2);
		if(result.Count>0)
		{
			for(int j =0; j<result.Count; j++)
			{
				print(result[j]);
			}
		}
	}

	/// <summary>
	/// 给指定的计数表加1
	/// </summary>
	/// <param name="key">表的名字</param>
	/// <returns>返回自增值</returns>
	public int addIndex(string key )
	{
		// The in-memory value is incremented first and then written to the AllTableEndID row named
		// key; a counter at 3 returns 4 and stores "4". The key must already exist in the
		// dictionary, or the indexer throws.
		int id = AllTableEndID[key];
		id ++;
		AllTableEndID[key] = id;
		// The name is wrapped in quotes here because upDataInfo places seleValue into the WHERE
		// clause exactly as given.
		upDataInfo("AllTableEndID", "count", id+string.Empty,"name","'"+escapeSql(key)+"'");
		return id;
	}

	public void upDataInfo(string tableName,string key , string newValue,string seleKey,string seleValue)
	{
		// newValue and seleValue are put into the statement as-is, so a text value has to arrive
		// already quoted, as addIndex does.
		SQLiteTT.Instance.qure("UPDATE "+tableName+" SET "+key+" = "+newValue+" WHERE "+seleKey+"="+seleValue,1);
	}
	//field(字段) table_name(表名) id(参数)列属性参数
	public void upDataAllInfo(string tableName,List<Properity> key , List<string> newValue, string seleKey,string seleValue)
	{
		System.Text.StringBuilder keyValueInfo = new System.Text.StringBuilder();
		// Builds "name = value" pairs joined by commas, with no comma after the last pair; two
		// keys give, for example, "hp = 10,tag = 'a'". newValue needs at least as many entries as
		// key, and its values must already be quoted where SQL needs it.
		for (int i =0; i<key.Count;i++)
		{
			keyValueInfo.Append(key[i].name+" = "+ newValue[i] );
			if(i !=key.Count-1)
			{
				keyValueInfo.Append( "," );
			}
		}
		SQLiteTT.Instance.qure("UPDATE "+tableName+" SET "+keyValueInfo+" WHERE "+seleKey+"="+seleValue,1);
	}

	void initEntity()
	{
		
	}

	/// <summary>
	/// 清空和， AllTableEndID 完全清零
	/// </summary>
	public void deleAllData()
	{

		//清空所有表的信息
		AllTableName = SQLiteTT.Instance.qure("select name from sqlite_master where type='table' order by name",1);
		// Every table in sqlite_master is passed to deleTable, including AllTableEndID itself.
		foreach( string info in AllTableName)
		{
			SQLiteTT.Instance.deleTable(info);
		}
		//计数清零
		foreach (string name in new List<string>(AllTableEndID.Keys))
		{
			// The loop walks a copy of the keys, so it can write into AllTableEndID without
			// enumerating the collection it changes. Each counter row is re-inserted with count
			// "0" and the in-memory value is zeroed.
			SQLiteTT.Instance.insertOrReplaceChild("AllTableEndID", new List<string>(){"name","count"}, new List<string>(){name,"0"});
			AllTableEndID[name] = 0;
		}

	}
	// Update is called once per frame
	void Update () {
		
	}

	static string escapeSql(string value)
	{
		// Doubles each single quote so the value can sit inside a '...' SQL literal: it's becomes
		// it''s. Null passes through as null.
		return value == null ? null : value.Replace("'", "''");
	}

}
