/*
 * Parses XML entity and type definitions from Resources into static registries and keeps the
 * matching SQLite tables in shape. readTypes fills nor_types (alias to plain type), array_types
 * and dict_types, and adds an "ITEM" dictionary built from the saved columns of Data/itemData.
 * read parses one entity file into a ProperityList, resolving aliases through nor_types, so
 * readTypes has to run first for aliases to be replaced. read then stores the list in
 * EntitysProperityList and can create or rebuild the "entity_" table to fit it.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System;
using LitJson;
using SQLiter;

	public   class  readXML  {

		#region 存储表

		//处理二维数组
		public static void   read( string fileName  ,bool createTable = true)
		{

			XmlDocument xmlDoc = new XmlDocument();
			// A missing file logs a message and returns without registering anything.
			TextAsset text = Resources.Load("entity/entity_defs/"+fileName) as TextAsset ;
			if(text == null)
			{
				MonoBehaviour.print("没有找到该对象--"+fileName);
				return;
			}
			xmlDoc.LoadXml(text.text);
			
			// Each child of the root is one property, and its sub-elements (Type, Default,
			// Persistence, Flags, MaxValue, MinValue) describe it.
			XmlNode root = xmlDoc.FirstChild;
			XmlNodeList list0 = root.ChildNodes ;
			List<string>  propetityList   = new List<string>();
			List<string>  filedTypeList = new List<string>();
			List<string> defaultValue = new List<string>();
		    Dictionary<string,string> propertyTypeDict = new Dictionary<string, string>();
			
			ProperityList    table_propert = new ProperityList();
			// An int "id" property with persistence true is always placed first, so every entity
			// table starts with id.
			table_propert.Add(new Properity("id", "int", "", true, "public", "", ""));
			propetityList.Add("id");
			foreach(XmlNode node0 in list0)
			{
				propetityList.Add(node0.Name); //属性名
				string  myDefault = string.Empty;
				string type = string.Empty;
				bool persistence = true;
				string flags = "public";
				string maxvalue = "";
				string minvalue = "";
				foreach(XmlNode node1 in node0.ChildNodes)
				{
					if(node1.Name == "Type")//类型
					{
						string theType = node1.InnerText.Trim();
						// Keeps the type name before alias resolution. Add throws if one property
						// lists Type twice.
						propertyTypeDict.Add(node0.Name, theType);
						if(nor_types.ContainsKey(theType))//处理 第一种 直接指向 普通类型的别名类型
						{
							theType = nor_types[theType];//转化成别名类型
						}
						filedTypeList.Add(theType);

						type = theType;
					}
					else if(node1.Name == "Default")
					{
						myDefault = node1.InnerText.Trim();
					}
					else if(node1.Name == "Persistence")
					{
						// Only the exact text "false" turns persistence off; any other value
						// leaves it on.
						if(node1.InnerText.Trim() == "false")
						{
							persistence = false;
						}
					}
					else if(node1.Name == "Flags")
					{
						flags = node1.InnerText.Trim();
					}
					else if(node1.Name == "MaxValue")
					{
						maxvalue = node1.InnerText.Trim();
					}
					else if(node1.Name == "MinValue")
					{
						minvalue = node1.InnerText.Trim();
					}

				}
				//默认值的 添加 处理
				if(myDefault == string.Empty){
					// Defaults are filled only when none was given: "0" for int and float, "False"
					// for bool and "0.0,0.0,0.0" for Vector3. Strings and other types stay empty.
					if(type == "int" || type == "float")
					{
						myDefault = "0";
					}
					else if(type == "bool")
					{
						myDefault = "False";
					}
					else if(type == "Vector3")
					{
						myDefault = "0.0,0.0,0.0";
					}
				}
				table_propert.Add(new Properity(node0.Name, type, myDefault, persistence, flags,maxvalue,minvalue));
				// Holds the value passed through GameManager.Encrypt, while the Properity keeps
				// the plain default.
				defaultValue.Add(GameManager.Encrypt(myDefault)) ;
			}
			
			// Add rejects a file name that is already registered, so each entity is read once
			// unless clear runs in between.
			EntitysProperityList.Add(fileName, table_propert);


			if(createTable)
			{
				// The table is named with an "entity_" prefix and built from table_propert[true],
				// the same prefix and view SQLTableManager uses when it inserts rows.
				createTableOrUpData("entity_"+fileName, table_propert[true]);
			}

		}
		public static bool  isNorType(string typeName)
		{
			// True only for the five built-in names; alias names are not resolved here.
			if(
			    typeName == "int" || typeName == "string" ||
			    typeName == "bool" || typeName == "float" || typeName == "Vector3")
			{
				return true;
			}
			return false;
		}
		public static bool  isDictType(string typeName)
		{
			return dict_types.ContainsKey(typeName);
		}
		public static bool  isArrayType(string typeName)
		{
			return array_types.ContainsKey(typeName);
		}
		public static void  clear()
		{
			// Empties all four registries so read and readTypes can run again without
			// duplicate-key errors.
			EntitysProperityList.Clear();
			nor_types.Clear();
			array_types.Clear();
			dict_types.Clear();
		}


#region    存储了所有的 实体类型 和 类型

	public static   Dictionary<string, string>  nor_types = new Dictionary<string, string>();
	public static   Dictionary<string, string>  array_types = new Dictionary<string, string>();
	public static  Dictionary<string,Dictionary<string,string> >  dict_types = new Dictionary<string, Dictionary<string, string>>();

#endregion

#region   属性表

	public static Dictionary<string, ProperityList> EntitysProperityList = new Dictionary<string, ProperityList>();//用数组存所有的属性	
#endregion
    
        //找到两张表中的相同的项目
		private static List<string> getLikeList(List<string> l1, List<string> l2)
		{
			// Returns the items of l1 that also appear in l2, in l1's order, keeping any
			// duplicates from l1.
			List<string> temp = new List<string>();
			foreach(string st in l1)
			{
				if(l2.Contains(st))
				{
					temp.Add(st);
				}
			}
			return temp;

		}
    
	#region  创建表  和 修改表
		//检查 
		public static void createTableOrUpData(string tableName ,List<Properity> table_propet )
		{
			List<string>  allTable = SQLiteTT.Instance.qure("select name from sqlite_master where type='table' order by name",1);
			if(allTable.Contains(tableName))
			{
				List<string>   tableColumns = SQLiteTT.Instance.qure("PRAGMA table_info([" +tableName+ "])",2);
				// A table is left untouched only when its column list matches the property names
				// in both count and order.
				if(isLikeList(tableColumns, table_propet ))
				{
					return;
				}
				List<string> propertyName = new List<string>();
				foreach(Properity p in table_propet)
				{
					propertyName.Add(p.name);
				}
				// Only columns present in both the existing table and the new schema are carried
				// over.
				propertyName = getLikeList(tableColumns, propertyName);
                StringBuilder likeList = new StringBuilder();
                foreach(string s in propertyName)
				{
                    likeList.Append(s + ",");
				}
                // Drops the trailing comma, so names id and hp give "id,hp".
                if (table_propet.Count > 0)
                {
                    likeList.Remove(likeList.Length - 1, 1);
                }

				// Rebuilds the table: create tableName_temp with the new columns, copy the shared
				// columns, drop the old table, then rename the temp table. Columns no longer in
				// the schema are not copied.
				SQLiteTT.Instance.CreatNewTable(tableName+"_temp",GetNameList(table_propet));
				SQLiteTT.Instance.qure("INSERT INTO "+tableName+"_temp ("+likeList+") select "+likeList+" from "+tableName+"",1);
				SQLiteTT.Instance.qure("DROP TABLE "+tableName+"",1);
				SQLiteTT.Instance.qure("alter table "+tableName+"_temp rename to "+tableName+"",1);

				
			}
			else
			{
				MonoBehaviour.print("创建数据库");
				SQLiteTT.Instance.CreatNewTable(tableName,GetNameList(table_propet));
			}

			
		}

		private static bool isLikeList(List<string> l1, List<Properity> table_propet)
		{
			// The comparison depends on order, so the same names in a different order count as a
			// mismatch and trigger a rebuild.
			if(l1.Count != table_propet.Count)
			{
				return false;
			}
			else
			{
				for(int i =0; i< l1.Count ; i++)
				{
					if(table_propet[i].name != l1[i])
					{
						return false;
					}
				}
			}
			return true;
		}
		public static  List<string>  GetNameList ( List<Properity> p)
		{
			List<string> temp = new List<string>();
			foreach(Properity properity in p)
			{
				temp.Add(properity.name);
			}
			return temp;
		}
	#endregion

		#endregion


		#region 读取types

		#region 读取[种类]文件

		public static void   readTypes( bool createTable = true)
		{
			
			XmlDocument xmlDoc = new XmlDocument();
			TextAsset text = Resources.Load("entity/entity_defs/types") as TextAsset ;
			if(text == null)
			{
				MonoBehaviour.print("没有找到该对象--");
				return;
			}
			xmlDoc.LoadXml(text.text);
			
			XmlNode root = xmlDoc.FirstChild;
			XmlNodeList list0 = root.ChildNodes ;
		
		
			// The number of sub-elements decides the kind. One means an alias of a plain type. Two
			// with "Array" first means an array type, and two with "Dictionary" first means a
			// dictionary type whose second element's children are its fields. Any other count is
			// ignored.
			foreach(XmlNode node0 in list0)
			{
	
				XmlNodeList propertyList  = node0.ChildNodes;

				if(propertyList.Count == 1)//当它就是普通类型的时候 直接进入
				{
					// Aliases resolve in this single pass, so an alias has to appear before any
					// array or dictionary that uses it.
					nor_types.Add(node0.Name,propertyList[0].InnerText.Trim());//添加进 普通类型

					//处理 第二种使用其他  普通类型别名--实体类型
				}
				else if(propertyList.Count == 2)
				{
					if(propertyList[0].InnerText.Trim() == "Array")//是数组类型
					{
						string oldArrayType = propertyList[1].InnerText.Trim();
						if(nor_types.ContainsKey(oldArrayType))//插入的是普通类型
						{
							oldArrayType = nor_types[oldArrayType];//转化成别名类型
						}
						array_types.Add(node0.Name,oldArrayType);    //添加进 数组类型


						
					}
					else if(propertyList[0].InnerText.Trim() == "Dictionary")
					{
						
						XmlNodeList dictPropList = propertyList[1].ChildNodes;

						Dictionary<string,string> newDict =  new Dictionary<string, string>() ;//转存进属性表


						foreach(XmlNode dictType in dictPropList )
						{
							string theName = dictType.InnerText.Trim ();
							if(nor_types.ContainsKey( theName ))//如果里面是 别名类型
							{
								theName = nor_types[theName];//普通类型 直接添加 无需其他处理
							}
							// Each field's element name maps to its type, with aliases already
							// replaced by the plain type.
							newDict.Add(dictType.Name, theName);//添加成 实体类型 直接转换成别名
						}
						dict_types.Add(node0.Name,newDict); //添加进 字典类型

					}
				}
			}
			// "ITEM" is added after parsing, so a second readTypes call without clear fails on
			// this Add.
			dict_types.Add("ITEM",AddITEMType());
			
		}

		//返回该xml表所有的 子项 名字
		public static List<string> GetAllChilds(string fileName)
		{
			List<string> childstype = new List<string>();
			XmlDocument xmlDoc = new XmlDocument();
			TextAsset text = Resources.Load("entity/entity_defs/"+fileName) as TextAsset ;
			xmlDoc.LoadXml(text.text);	
			XmlNode root = xmlDoc.FirstChild;
			XmlNodeList list0 = root.ChildNodes ;
			// Returns the element names under the root, which are the property names without the
			// "id" entry that read adds.
			foreach(XmlNode node0 in list0)
			{	
				childstype.Add(node0.Name);
			}
            return childstype;
		}

		//将saveTable 的所有 itemID 加入 type
		public static Dictionary<string,string> AddITEMType()
		{
			Dictionary<string,string> itemTypeDict = new Dictionary<string, string>(); 

			TextAsset text = Resources.Load("Data/itemData") as TextAsset ;
			LitJson.JsonData jsonDate = JsonMapper.ToObject(text.text);
			int sveIndex = 0;
			int typeIndex = 0;//其他类型
			int startIndex = 0;
			int breakIndex = 0;
			int properityIndex = 0;
			// Uses the same marker scan as readItemData to find the TYPE, SAVE, PROPERITY and
			// START rows and the first field column.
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
			breakIndex ++;
			//读取的数据项
			for(int i =startIndex; i< jsonDate.Count ; i++)
			{
				// Only one pass runs because of the break. For each field column whose SAVE-row
				// cell is "1", the PROPERITY-row name maps to the TYPE-row type; a column with
				// SAVE "1", PROPERITY "gold" and TYPE "int" adds gold to int.
				for(int j =breakIndex; j<jsonDate[i].Count ; j++)
				{
					if(jsonDate[sveIndex][j].ToString() == "1" )//如果是要存储的 道具
					{
						itemTypeDict.Add(jsonDate[properityIndex][j].ToString(),jsonDate[typeIndex][j].ToString());
					}
				}
				break;
			}
			return itemTypeDict;
		}

		#endregion

		#endregion

}
