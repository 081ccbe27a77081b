/*
 * Keeps one SQLite database file per GameManager.GameID for a Unity object, opened in Awake and
 * closed in OnDestroy, and publishes the object through a static Instance. Awake builds the file
 * URI and opens the connection. It sets WAL journaling and synchronous mode, makes sure the OPINFO
 * table exists, then makes sure AllTableEndID exists. Every method shares one connection, one
 * command object and one reader field, so each call overwrites the previous command text and must
 * close its reader before the next statement runs. SetValue and AddData also mirror name/value
 * pairs into an in-memory dictionary that GetValue reads without touching the database.
 */
using Mono.Data.SqliteClient;
using System.Data;
using System.Collections.Generic;
using UnityEngine;
namespace SQLiter
{
	public class SQLiteTT : MonoBehaviour
	{
		/// <summary>
		/// Assigned in Awake, so the most recently awakened object is the one other code reaches.
		/// </summary>
		public static SQLiteTT Instance;
		/// <summary>
		/// Switches the database path to a relative file and turns on extra logging.
		/// </summary>
		public bool DebugMode;
		private const string SQL_TABLE_NAME = "OPINFO";
		private const string SQL_TABLE_NAME_INVENTORY = "infos_inventory";
		private const string COL_NAME = "name";
		private const string COL_LEVEL = "level";
		private const string COL_SCENE = "scene";
		private const string COL_VALUE = "value";
		private const string COL_USETIM = "times";
		/// <summary>
		/// Connection URI built in Awake; it is static, so every instance shares the last value
		/// written.
		/// </summary>
		private static string _sqlDBLocation = string.Empty;
		private IDbConnection _connection;
		private IDbCommand _command;
		/// <summary>
		/// Shared reader; each query assigns it and closes it before returning, and SQLiteClose
		/// closes it if it is still open.
		/// </summary>
		private IDataReader _reader;
		private string _sqlString;
		/// <summary>
		/// Flag reused by SQLiteInit, CreatNewTable and createAllTableEndID to carry whether a
		/// table has to be created.
		/// </summary>
		private bool _createNewTavle;
		/// <summary>
		/// Filled only by SetValue and AddData during this session and never loaded from the
		/// database, so GetValue returns "-1" for names stored in earlier runs until they are set
		/// again.
		/// </summary>
		private Dictionary<string, string> AllOpInfo = new Dictionary<string, string>();
		/// <summary>
		/// The field initializer reads GameManager.GameID when the component is constructed, which
		/// fixes the file name for this instance.
		/// </summary>
		private string SQL_DB_NAME = "infoBD" + GameManager.GameID;
		private void Awake()
		{
			if (DebugMode)
			{
				Debug.Log("--- Awake ---");
			}
			// Define our connection string
			_sqlDBLocation = "URI=file:" + Application.persistentDataPath + "/" + SQL_DB_NAME + ".db";
			// In DebugMode the path becomes a bare file name, resolved against the process working
			// directory instead of persistentDataPath.
			if (DebugMode)
			{
				_sqlDBLocation = "URI=file:" + SQL_DB_NAME + ".db";
			}
			Debug.Log(_sqlDBLocation);
			Instance = this;
			// The connection is only created here; SQLiteInit opens it and creates _command, so it
			// must run before createAllTableEndID, which uses that command.
			_connection = new SqliteConnection(_sqlDBLocation);
			SQLiteInit();
			createAllTableEndID("AllTableEndID");
		}
		private void SQLiteInit()
		{
			// Open database connection
			_command = _connection.CreateCommand();
			_connection.Open();
			// Set WAL mode
			_command.CommandText = "PRAGMA journal_mode = WAL;";
			// The journal mode is stored in the database file, so it persists across runs; reading
			// it back on the next lines only feeds the debug log.
			_command.ExecuteNonQuery();
			_command.CommandText = "PRAGMA journal_mode";
			_reader = _command.ExecuteReader();
			if (DebugMode)
			{
				if (_reader.Read())
				{
					Debug.Log("SQLiter - WAL value is: " + _reader.GetString(0));
				}
			}
			_reader.Close();
			// Set synchronous on
			_command.CommandText = "PRAGMA synchronous = ON";
			_command.ExecuteNonQuery();
			_command.CommandText = "PRAGMA synchronous";
			_reader = _command.ExecuteReader();
			if (DebugMode)
			{
				if (_reader.Read())
				{
					Debug.Log("SQLiter - synchronous value is: " + _reader.GetInt32(0));
				}
			}
			_reader.Close();
			// Check for our SQL table
			_command.CommandText = "SELECT name FROM sqlite_master WHERE name='" + SQL_TABLE_NAME + "'";
			_reader = _command.ExecuteReader();
			_createNewTavle = false;
			if (!(_reader.Read()))
			{
				Debug.Log("SQLiter - Could not find SQLite table " + SQL_TABLE_NAME);
				_createNewTavle = true;
			}
			_reader.Close();
			// if table does not exist, then create it
			if (_createNewTavle)
			{
				Debug.Log("SQLiter - Creating new SQLite table " + SQL_TABLE_NAME);
				// Drop table if it exists
				_command.CommandText = "DROP TABLE IF EXISTS " + SQL_TABLE_NAME;
				_command.ExecuteNonQuery();
				// Create table for string data
				_sqlString = "CREATE TABLE IF NOT EXISTS " +
					SQL_TABLE_NAME +
					" (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT UNIQUE, level INTEGER, scene INTEGER, value TEXT UNIQUE)";
				// Both name and value are UNIQUE, so two names cannot hold the same value text;
				// AddData and SetValue use OR IGNORE so such a clash skips the write instead of
				// throwing.
				_command.CommandText = _sqlString;
				_command.ExecuteNonQuery();
			}
			else
			{
				if (DebugMode)
				{
					Debug.Log("SQLiter - SQLite table " + SQL_TABLE_NAME + " was found");
				}
			}
		}
		public void DeleteAll()
		{
			string _db = Application.persistentDataPath + "/" + SQL_DB_NAME + ".db";
			// The open connection is closed first, so the file and its WAL files are deleted
			// whole, then opened again as a new database.
			_connection.Close();
			if (System.IO.File.Exists(_db))
			{
				System.IO.File.Delete(_db);
			}
			System.IO.File.Delete(_db + "-wal");
			System.IO.File.Delete(_db + "-shm");
			// Reopens the same connection object on the now-empty file and recreates both tables;
			// AllOpInfo is not cleared here.
			SQLiteInit();
			createAllTableEndID("AllTableEndID");
		}
		public void deleTable(string tableName)
		{
			// Removes every row but keeps the table and its schema.
			ExecuteNonQuery("DELETE FROM " + tableName);
		}
		/// <summary>
		/// Runs any query and returns one string per row, read from a 1-based column index, so
		/// index 1 reads ordinal 0. A cell on which GetString throws becomes an empty string, so
		/// the list still has one entry per row.
		/// </summary>
		public List<string> qure(string comd, int index = 1)
		{
			if (DebugMode)
			{
				print("开始查询---" + comd);
			}
			index--;
			List<string> _infos = new List<string>();
			_command.CommandText = comd;
			_reader = _command.ExecuteReader();
			while (_reader.Read())
			{
				string _info = string.Empty;
				try
				{
					_info = _reader.GetString(index);
				}
				catch
				{
					if (DebugMode)
					{
						print("该数据为空！！");
					}
				}
				if (DebugMode)
				{
					print(_info);
				}
				_infos.Add(_info);
			}
			_reader.Close();
			if (DebugMode)
			{
				print("查询结束---");
			}
			return _infos;
		}
		/// <summary>
		/// Flattens the first count columns of every row into one list in row order: 3 rows with
		/// count 2 give 6 entries, row0col0, row0col1, row1col0 and so on. A cell that fails to
		/// read is stored as the text "null", which keeps exactly count entries per row.
		/// </summary>
		public List<string> qure_all(string comd, int count = 1)
		{
			if (DebugMode)
			{
				print("开始查询---" + comd);
			}
			List<string> _infos = new List<string>();
			_command.CommandText = comd;
			_reader = _command.ExecuteReader();
			while (_reader.Read())
			{
				string _info = string.Empty;
				for (int i = 0; i < count; i++)
				{
					try
					{
						_info = _reader.GetString(i);
						_infos.Add(_info);
					}
					catch
					{
						print("该数据为空！！ 已为该参数填补空的值");
						_infos.Add("null");
					}
				}
			}
			_reader.Close();
			if (DebugMode)
			{
				print("查询结束---");
			}
			return _infos;
		}
		void Start()
		{
			// Keeps the object and its open connection alive across scene loads.
			DontDestroyOnLoad(gameObject);
		}
		// Escape single quotes so a value stays inside its SQL string literal
		private static string EscapeSql(string text)
		{
			// For example, it's becomes it''s, which SQLite reads back as one quote.
			return text == null ? null : text.Replace("'", "''");
		}
		/// <summary>
		/// 根据名称设置值，如果该值不存在则新建
		/// </summary>
		public void SetValue(string name, string value)
		{
			// The cache is updated even when the UPDATE below changes no row, so GetValue can
			// return a value that was never stored.
			if (AllOpInfo.ContainsKey(name))
			{
				AllOpInfo[name] = value;
			}
			else
			{
				AllOpInfo.Add(name, value);
			}
			// UPDATE changes only an existing row with this name. OR IGNORE skips it on a UNIQUE
			// clash on value, as AddData does, so the other row that already holds it stays.
			ExecuteNonQuery("UPDATE OR IGNORE OPINFO SET value='" + EscapeSql(value) + "' WHERE name='" + EscapeSql(name) + "'");
		}
		/// <summary>
		/// Reads only the in-memory cache and returns "-1" on a miss.
		/// </summary>
		public string GetValue(string name)
		{
			if (AllOpInfo.ContainsKey(name))
			{
				return AllOpInfo[name];
			}
			else
			{
				return "-1";
			}
		}
		/// <summary>
		/// Builds SELECT sechName FROM TableName WHERE mainKey='mainKeyValue' and returns the first
		/// column of the first matching row, or "-1" when none matches. Only mainKeyValue is
		/// escaped.
		/// </summary>
		public string getValue(string TableName, string mainKey, string mainKeyValue, string sechName)
		{
			string value = "-1";
			_connection.Open();
			_sqlString = "SELECT " + sechName + " FROM " + TableName + " WHERE " + mainKey + "='" + EscapeSql(mainKeyValue) + "'";
			if (DebugMode)
			{
				print(_sqlString);
			}
			_command.CommandText = _sqlString;
			_reader = _command.ExecuteReader();
			if (_reader.Read())
			{
				value = _reader.GetString(0);
			}
			else if (DebugMode)
			{
				Debug.Log("QueryInt - nothing to read...");
			}
			if (DebugMode)
			{
				print(value);
			}
			_reader.Close();
			return value;
		}
		// 入库
		public void AddData(string name, int level, int scene, string value)
		{
			// OR IGNORE skips the insert when name or value already exists in OPINFO, keeping the
			// older row, yet the cache below still takes the new value.
			_sqlString = "insert or ignore into OPINFO (name,level,scene,value) VALUES ('" + EscapeSql(name) + "'," + level + "," + scene + ",'" + EscapeSql(value) + "');";
			if (AllOpInfo.ContainsKey(name))
			{
				AllOpInfo[name] = value;
			}
			else
			{
				AllOpInfo.Add(name, value);
			}
			if (DebugMode)
			{
				Debug.Log(_sqlString);
			}
			ExecuteNonQuery(_sqlString);
		}
		public void UpdataData(string Mainkey, string MainkeyValue, string changeName, string newValue)
		{
			// Mainkey and changeName are placed in the text unquoted as column names, while both
			// values are escaped and quoted.
			_sqlString = "UPDATE OPINFO SET " + changeName + " = '" + EscapeSql(newValue) + "'  WHERE " + Mainkey + " = '" + EscapeSql(MainkeyValue) + "'";
			if (DebugMode)
			{
				Debug.Log(_sqlString);
			}
			if (DebugMode)
			{
				Debug.Log(_sqlString);
			}
			ExecuteNonQuery(_sqlString);
		}
		/// <summary>
		/// 删除信息
		/// </summary>
		/// <param name="nameKey">面板名称.</param>
		public void DeleteInfo(string nameKey)
		{
			// Removes every inventory row whose name matches.
			ExecuteNonQuery("DELETE FROM infos_inventory WHERE name='" + EscapeSql(nameKey) + "'");
		}
		/// <summary>
		/// 添加某数据按钮
		/// </summary>
		/// <param name="name">信息所属面板名称</param>
		/// <param name="level">(一般是物品id)</param>
		/// <param name="times">使用次数</param>
		public void Add_inventoryItem(string name, int level, int times)
		{
			// With OR REPLACE, a row that clashes on a unique constraint of infos_inventory is
			// replaced instead of raising an error.
			_sqlString = "INSERT OR REPLACE INTO infos_inventory (name,level,times) VALUES ('" + EscapeSql(name) + "'," + level + "," + times + ");";
			if (DebugMode)
			{
				Debug.Log(_sqlString);
			}
			ExecuteNonQuery(_sqlString);
		}
		/// <summary>
		/// 删除信息
		/// </summary>
		/// <param name="nameKey">关卡名称(字典索引名称)</param>
		/// <param name="column">Column.（删除名称的类型，只有level和scene两种）</param>
		public void DeleteInfo(string nameKey, string column)
		{
			// Any other column string matches no case and deletes nothing.
			switch (column)
			{
				case COL_LEVEL:
					ExecuteNonQuery("DELETE FROM OPINFO WHERE level='" + EscapeSql(nameKey) + "'");
					break;
				case COL_SCENE:
					ExecuteNonQuery("DELETE FROM OPINFO WHERE scene='" + EscapeSql(nameKey) + "'");
					break;
			}
		}
		// SQLite destructor，关闭SQLite
		void OnDestroy()
		{
			SQLiteClose();
		}
		/// <summary>
		/// Builds INSERT OR REPLACE INTO TableName ('a','b') VALUES ('1','2'); from keys [a,b] and
		/// values [1,2], quoting and escaping every entry. Both lists need the same count for
		/// SQLite to accept the statement.
		/// </summary>
		public void insertOrReplaceChild(string TableName, List<string> key, List<string> values)
		{
			_sqlString = "INSERT OR REPLACE INTO " + TableName + " (";
			string name = string.Empty;
			for (int i = 0; i < key.Count; i++)
			{
				name += "'" + EscapeSql(key[i]) + "',";
			}
			// Trims the trailing comma; an empty key list makes the length -1, and Substring
			// throws.
			name = name.Substring(0, name.Length - 1);
			_sqlString += name;
			_sqlString += ") VALUES (";
			string value = string.Empty;
			for (int i = 0; i < values.Count; i++)
			{
				value += "'" + EscapeSql(values[i]) + "',";
			}
			value = value.Substring(0, value.Length - 1);
			_sqlString += value;
			_sqlString += ");";
			print(_sqlString);
			if (DebugMode)
			{
				Debug.Log(_sqlString);
			}
			ExecuteNonQuery(_sqlString);
		}
		/// <summary>
		/// Creates TableName with one TEXT column per key when sqlite_master has no object of that
		/// name. It returns true if it created the table and false if the table already existed.
		/// Keys [id,hp] yield CREATE TABLE IF NOT EXISTS T (id TEXT, hp TEXT).
		/// </summary>
		public bool CreatNewTable(string TableName, List<string> key)
		{
			_command.CommandText = "SELECT name FROM sqlite_master WHERE name='" + TableName + "'";
			_reader = _command.ExecuteReader();
			_createNewTavle = false;
			if (!(_reader.Read()))
			{
				Debug.Log("SQLiter - Could not find SQLite table " + TableName);
				_createNewTavle = true;
			}
			_reader.Close();
			// if table does not exist, then create it
			if (_createNewTavle)
			{
				Debug.Log("SQLiter - Creating new SQLite table " + TableName);
				// Drop table if it exists
				_command.CommandText = "DROP TABLE IF EXISTS " + TableName;
				_command.ExecuteNonQuery();
				// Create table for string data
				_sqlString = "CREATE TABLE IF NOT EXISTS " +
					TableName + " (";
				string _keyString = string.Empty;
				for (int i = 0; i < key.Count; i++)
				{
					_keyString += key[i] + " TEXT, ";
				}
				// Drops the final two characters ", "; an empty key list makes the length
				// negative, and Substring throws.
				_keyString = _keyString.Substring(0, _keyString.Length - 2);
				_keyString += ")";
				_sqlString += _keyString;
				print(_sqlString);
				_command.CommandText = _sqlString;
				_command.ExecuteNonQuery();
			}
			else
			{
				if (DebugMode)
				{
					Debug.Log("SQLiter - SQLite table " + TableName + " was found");
				}
			}
			return _createNewTavle;
		}
		/// <summary>
		/// Lists table names through qure and returns early if TableName is among them; otherwise
		/// creates it with a UNIQUE name column and a count column, both declared TEXT.
		/// </summary>
		private void createAllTableEndID(string TableName)
		{
			List<string> _datas = qure("select name from sqlite_master where type='table' order by name", 1);
			if (_datas.Contains(TableName))
			{
				return;
			}
			_createNewTavle = true;
			// if table does not exist, then create it
			if (_createNewTavle)
			{
				Debug.Log("SQLiter - Creating new SQLite table " + TableName);
				// Drop table if it exists
				_command.CommandText = "DROP TABLE IF EXISTS " + TableName;
				_command.ExecuteNonQuery();
				// 创建对应的id表
				_sqlString = "CREATE TABLE IF NOT EXISTS " +
					TableName + " (name TEXT UNIQUE, count TEXT)";
				_command.CommandText = _sqlString;
				_command.ExecuteNonQuery();
				_createNewTavle = false;
			}
			else
			{
				if (DebugMode)
				{
					Debug.Log("SQLiter - SQLite table " + TableName + " was found");
				}
			}
		}
		// Call executeNonQuery to reduce duplicate code (DRY principle)
		public void ExecuteNonQuery(string commandText)
		{
			_connection.Open();
			// Uses the shared _command, replacing whatever command text an earlier call left.
			_command.CommandText = commandText;
			_command.ExecuteNonQuery();
		}
		// Close all SQLite resources
		private void SQLiteClose()
		{
			// Reader, command and connection are released in that order and each field is set to
			// null, so a call made after OnDestroy meets a null _command.
			if (_reader != null && !_reader.IsClosed)
			{
				_reader.Close();
			}
			_reader = null;
			if (_command != null)
			{
				_command.Dispose();
			}
			_command = null;
			if (_connection != null && _connection.State != ConnectionState.Closed)
			{
				_connection.Close();
			}
			_connection = null;
		}
	}
}
