// Stand-in for Oracle.DataAccess.Client, which no registry serves here and no Oracle server backs.
// Only the members that H1003MT calls; each hands on to MySqlConnector and a MariaDB server.
// As with Oracle's client, a command runs inside its connection's open transaction, and ":NAME" binds its parameter NAME.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection
    {
        internal readonly MySqlConnection mCnn;
        internal MySqlTransaction mTrn;
        public OracleConnection(string connectionString) { mCnn = new MySqlConnection(connectionString); }
        public void Open() { mCnn.Open(); }
        public OracleTransaction BeginTransaction() { mTrn = mCnn.BeginTransaction(); return new OracleTransaction(this); }
    }

    public class OracleTransaction
    {
        private readonly OracleConnection mCnn;
        internal OracleTransaction(OracleConnection cnn) { mCnn = cnn; }
        public void Commit() { mCnn.mTrn.Commit(); mCnn.mTrn = null; }
        public void Rollback() { mCnn.mTrn.Rollback(); mCnn.mTrn = null; }
    }

    public class OracleParameterCollection : Dictionary<string, object> { }

    public class OracleCommand
    {
        public string CommandText { get; set; }
        public OracleConnection Connection { get; set; }
        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();
        public OracleDataReader ExecuteReader() { return new OracleDataReader(Make().ExecuteReader()); }
        public int ExecuteNonQuery() { using (var cmd = Make()) return cmd.ExecuteNonQuery(); }

        private MySqlCommand Make()
        {
            // Parameters bind here by name, whatever order they were added in. ODP.NET's
            // OracleCommand binds by position unless BindByName is set, so there the Add order
            // must match the placeholders in CommandText.
            var cmd = new MySqlCommand(Regex.Replace(CommandText, @":(\w+)", "@$1"), Connection.mCnn, Connection.mTrn);
            foreach (var p in Parameters) cmd.Parameters.AddWithValue("@" + p.Key, p.Value);
            return cmd;
        }
    }

    // What DataTable.Load reads, handed on to MySqlConnector's reader.
    public class OracleDataReader : DbDataReader
    {
        private readonly DbDataReader r;
        internal OracleDataReader(DbDataReader reader) { r = reader; }
        public override object this[int i] => r[i];
        public override object this[string name] => r[name];
        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override void Close() => r.Close();
        public override DataTable GetSchemaTable() => r.GetSchemaTable();
        public override bool GetBoolean(int i) => r.GetBoolean(i);
        public override byte GetByte(int i) => r.GetByte(i);
        public override long GetBytes(int i, long o, byte[] b, int bo, int n) => r.GetBytes(i, o, b, bo, n);
        public override char GetChar(int i) => r.GetChar(i);
        public override long GetChars(int i, long o, char[] b, int bo, int n) => r.GetChars(i, o, b, bo, n);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override DateTime GetDateTime(int i) => r.GetDateTime(i);
        public override decimal GetDecimal(int i) => r.GetDecimal(i);
        public override double GetDouble(int i) => r.GetDouble(i);
        public override IEnumerator GetEnumerator() => ((IEnumerable)r).GetEnumerator();
        public override Type GetFieldType(int i) => r.GetFieldType(i);
        public override float GetFloat(int i) => r.GetFloat(i);
        public override Guid GetGuid(int i) => r.GetGuid(i);
        public override short GetInt16(int i) => r.GetInt16(i);
        public override int GetInt32(int i) => r.GetInt32(i);
        public override long GetInt64(int i) => r.GetInt64(i);
        public override string GetName(int i) => r.GetName(i);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override string GetString(int i) => r.GetString(i);
        public override object GetValue(int i) => r.GetValue(i);
        public override int GetValues(object[] values) => r.GetValues(values);
        public override bool IsDBNull(int i) => r.IsDBNull(i);
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
    }
}
