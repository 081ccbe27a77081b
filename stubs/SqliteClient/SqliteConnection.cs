// Stand-in for Mono.Data.SqliteClient (Mono's SQLite client that Unity ships): SqliteConnection hands on to
// Microsoft.Data.Sqlite. It reads Mono's "URI=file:<path>" connection string, lets Open() be called on an
// open connection, and its readers' GetString(i) is Mono's value.ToString() (a NULL throws
// NullReferenceException).
using System;
using System.Data;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.SqliteClient
{
    public class SqliteConnection : Ms.SqliteConnection
    {
        public SqliteConnection(string connstring) : base(ToDataSource(connstring)) { }

        // "URI=file:a.db,version=3" -> "Data Source=a.db" (no pooling: closing really closes the file, as in Mono).
        static string ToDataSource(string connstring)
        {
            string path = connstring;
            // Only the URI part is read and every other part, such as version, is ignored. Mono's
            // client uses version to choose between its SQLite 2 and SQLite 3 libraries.
            foreach (string part in connstring.Split(','))
                if (part.Trim().StartsWith("URI=", StringComparison.OrdinalIgnoreCase))
                    path = part.Trim().Substring(4);
            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) path = path.Substring(5);
            return new Ms.SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
        }

        public override void Open()
        {
            if (State != ConnectionState.Open) base.Open();
        }

        public override Ms.SqliteCommand CreateCommand()
        {
            return new SqliteCommand { Connection = this };
        }
    }

    public class SqliteCommand : Ms.SqliteCommand, IDbCommand
    {
        IDataReader IDbCommand.ExecuteReader() { return new SqliteDataReader(ExecuteReader()); }
        IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior) { return new SqliteDataReader(ExecuteReader(behavior)); }
    }

    // Microsoft's reader with Mono's GetString; everything else is handed on.
    public class SqliteDataReader : IDataReader
    {
        readonly Ms.SqliteDataReader r;
        internal SqliteDataReader(Ms.SqliteDataReader reader) { r = reader; }

        public string GetString(int i)
        {
            object v = r.GetValue(i);
            if (v is DBNull) throw new NullReferenceException("column " + i + " is NULL");
            return v.ToString();
        }

        public void Close() { r.Close(); }
        public void Dispose() { r.Dispose(); }
        public bool Read() { return r.Read(); }
        public bool NextResult() { return r.NextResult(); }
        public bool IsClosed { get { return r.IsClosed; } }
        public int Depth { get { return r.Depth; } }
        public int RecordsAffected { get { return r.RecordsAffected; } }
        public int FieldCount { get { return r.FieldCount; } }
        public object this[int i] { get { return r[i]; } }
        public object this[string name] { get { return r[name]; } }
        public DataTable GetSchemaTable() { return r.GetSchemaTable(); }
        public bool GetBoolean(int i) { return r.GetBoolean(i); }
        public byte GetByte(int i) { return r.GetByte(i); }
        public long GetBytes(int i, long o, byte[] buf, int bo, int len) { return r.GetBytes(i, o, buf, bo, len); }
        public char GetChar(int i) { return r.GetChar(i); }
        public long GetChars(int i, long o, char[] buf, int bo, int len) { return r.GetChars(i, o, buf, bo, len); }
        public IDataReader GetData(int i) { return ((IDataRecord)r).GetData(i); }
        public string GetDataTypeName(int i) { return r.GetDataTypeName(i); }
        public DateTime GetDateTime(int i) { return r.GetDateTime(i); }
        public decimal GetDecimal(int i) { return r.GetDecimal(i); }
        public double GetDouble(int i) { return r.GetDouble(i); }
        public Type GetFieldType(int i) { return r.GetFieldType(i); }
        public float GetFloat(int i) { return r.GetFloat(i); }
        public Guid GetGuid(int i) { return r.GetGuid(i); }
        public short GetInt16(int i) { return r.GetInt16(i); }
        public int GetInt32(int i) { return r.GetInt32(i); }
        public long GetInt64(int i) { return r.GetInt64(i); }
        public string GetName(int i) { return r.GetName(i); }
        public int GetOrdinal(string name) { return r.GetOrdinal(name); }
        public object GetValue(int i) { return r.GetValue(i); }
        public int GetValues(object[] values) { return r.GetValues(values); }
        public bool IsDBNull(int i) { return r.IsDBNull(i); }
    }
}
