// Stand-in for VistaDB (embedded SQL database engine): not the real library.
// It offers only the members the suite calls and hands the work on to SQLite through Mono.Data.Sqlite:
// each database file is a SQLite file that also holds a table [__vdb] with the hash of its password and
// its case rule. The VistaDB SQL the suite sends is translated in SqliteEngine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using VistaDB.Diagnostic;

namespace VistaDB
{
    /// <summary>Column types callers give to parameters.</summary>
    public enum VistaDBType { Int, Float, VarChar, NVarChar, NText, Decimal }
}

namespace VistaDB.Diagnostic
{
    /// <summary>
    /// Error of the stand-in. Message is "Error n: text". Numbers used: 51 file missing or not a
    /// database, 52 file already exists, 60 invalid password, 70 file used by another process,
    /// 200 SQL error.
    /// </summary>
    public class VistaDBException : Exception
    {
        public VistaDBException(int errorId, string message, Exception inner = null)
            : base("Error " + errorId + ": " + message, inner)
        {
            ErrorId = errorId;
        }

        public int ErrorId { get; private set; }

        internal static VistaDBException Wrap(Exception e)
        {
            var v = e as VistaDBException;
            if (v != null) return v;
            var s = e as SqliteException;
            if (s == null) return new VistaDBException(200, e.Message, e);
            switch (s.ErrorCode)
            {
                case SQLiteErrorCode.Busy:
                case SQLiteErrorCode.Locked:
                    return new VistaDBException(70, "The database file is used by another process. " + s.Message, e);
                case SQLiteErrorCode.NotADatabase:
                case SQLiteErrorCode.CantOpen:
                case SQLiteErrorCode.Corrupt:
                    return new VistaDBException(51, "Invalid database file. " + s.Message, e);
                default:
                    return new VistaDBException(200, s.Message, e);
            }
        }
    }
}

namespace VistaDB.Provider
{
    /// <summary>
    /// Connection string: Data Source = 'path' (quotes doubled inside); Open Mode = ExclusiveReadWrite,
    /// ExclusiveReadOnly, NonexclusiveReadWrite or NonexclusiveReadOnly; Password = text (to the end).
    /// Exclusive modes hold a SQLite exclusive lock until Close, so other connections get error 70.
    /// </summary>
    public sealed class VistaDBConnection : DbConnection
    {
        private string _connectionString = "";
        internal SqliteConnection Inner;
        internal bool CaseInsensitive = true;
        internal readonly List<IDisposable> OpenReaders = new List<IDisposable>();

        public VistaDBConnection() { }

        public VistaDBConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value ?? ""; }
        }

        public override string Database { get { return DataSource; } }

        public override string DataSource { get { return Setting("Data\\s*Source") ?? ""; } }

        /// <summary>
        /// The fixed text "SQLite" stands where VistaDB reports its own engine version, so callers
        /// that read or compare the version see this value whatever the file.
        /// </summary>
        public override string ServerVersion { get { return "SQLite"; } }

        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

        private string Setting(string key)
        {
            Match m = Regex.Match(_connectionString, @"(?:^|;)\s*" + key + @"\s*=\s*(?:'((?:[^']|'')*)'|([^;]*))", RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            return m.Groups[1].Success ? m.Groups[1].Value.Replace("''", "'") : m.Groups[2].Value.Trim();
        }

        public override void Open()
        {
            if (Inner != null) throw new InvalidOperationException("The connection is already open.");
            Match pw = Regex.Match(_connectionString, @"(?:^|;)\s*Password\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Attach(DataSource, pw.Success ? pw.Groups[1].Value : "", Setting("Open\\s*Mode") ?? "ExclusiveReadWrite");
        }

        internal void Attach(string path, string password, string openMode)
        {
            string file = SqliteEngine.LocalPath(path);
            if (!System.IO.File.Exists(file)) throw new VistaDBException(51, "Database file not found: " + path);
            bool readOnly = openMode.IndexOf("ReadOnly", StringComparison.OrdinalIgnoreCase) >= 0;
            bool exclusive = openMode.StartsWith("Exclusive", StringComparison.OrdinalIgnoreCase);
            var c = new SqliteConnection("Data Source=" + file + ";Default Timeout=1" + (readOnly ? ";Read Only=True" : ""));
            try
            {
                c.Open();
                using (SqliteCommand k = c.CreateCommand())
                {
                    if (exclusive)
                    {
                        k.CommandText = "PRAGMA locking_mode=EXCLUSIVE";
                        k.ExecuteNonQuery();
                    }
                    k.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = '__vdb'";
                    if (Convert.ToInt32(k.ExecuteScalar()) == 0) throw new VistaDBException(51, "Not a database of this engine: " + path);
                    k.CommandText = "SELECT pw, nocase FROM [__vdb]";
                    string stored;
                    using (SqliteDataReader r = k.ExecuteReader())
                    {
                        r.Read();
                        stored = r.GetString(0);
                        CaseInsensitive = r.GetInt32(1) != 0;
                    }
                    if (stored != SqliteEngine.Hash(password)) throw new VistaDBException(60, "Invalid password for " + path);
                    if (exclusive && !readOnly)
                    {
                        k.CommandText = "BEGIN EXCLUSIVE; COMMIT";
                        k.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                c.Dispose();
                throw VistaDBException.Wrap(e);
            }
            Inner = c;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (Inner == null) return;
            // SQLite keeps the file (and its lock) while any statement is left unfinished.
            foreach (IDisposable r in OpenReaders.ToArray()) r.Dispose();
            OpenReaders.Clear();
            Inner.Close();
            Inner.Dispose();
            Inner = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        public new VistaDBTransaction BeginTransaction() { return BeginTransaction(IsolationLevel.ReadCommitted); }

        public new VistaDBTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return (VistaDBTransaction)BeginDbTransaction(isolationLevel);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null) throw new InvalidOperationException("The connection is not open.");
            return new VistaDBTransaction(this, Inner.BeginTransaction(), isolationLevel);
        }

        public new VistaDBCommand CreateCommand() { return new VistaDBCommand("", this); }

        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
    }

    public sealed class VistaDBTransaction : DbTransaction
    {
        private readonly VistaDBConnection _connection;
        private readonly SqliteTransaction _inner;
        private readonly IsolationLevel _level;

        internal VistaDBTransaction(VistaDBConnection connection, SqliteTransaction inner, IsolationLevel level)
        {
            _connection = connection;
            _inner = inner;
            _level = level;
        }

        public new VistaDBConnection Connection { get { return _connection; } }
        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return _level; } }
        public override void Commit() { _inner.Commit(); }
        public override void Rollback() { _inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A command: one statement or a script of several, in VistaDB SQL.</summary>
    public sealed class VistaDBCommand : DbCommand
    {
        private readonly VistaDBParameterCollection _parameters = new VistaDBParameterCollection();

        public VistaDBCommand() : this("", null) { }

        public VistaDBCommand(string commandText) : this(commandText, null) { }

        public VistaDBCommand(string commandText, VistaDBConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
            CommandTimeout = 30;
            CommandType = CommandType.Text;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new VistaDBConnection Connection { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (VistaDBConnection)value; }
        }

        public new VistaDBParameterCollection Parameters { get { return _parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }
        public new VistaDBTransaction Transaction { get; set; }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (VistaDBTransaction)value; }
        }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new VistaDBParameter(); }

        public override int ExecuteNonQuery() { return (int)SqliteEngine.Run(this, CommandBehavior.Default, false); }

        public override object ExecuteScalar()
        {
            using (VistaDBDataReader r = ExecuteReader())
            {
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
            }
        }

        public new VistaDBDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }

        public new VistaDBDataReader ExecuteReader(CommandBehavior behavior) { return (VistaDBDataReader)ExecuteDbDataReader(behavior); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return (VistaDBDataReader)SqliteEngine.Run(this, behavior, true);
        }
    }

    /// <summary>Reads the rows of a SQLite statement; closing it ends the statement.</summary>
    public sealed class VistaDBDataReader : DbDataReader
    {
        private readonly VistaDBConnection _connection;
        private readonly SqliteCommand _command;
        private readonly SqliteDataReader _reader;
        private readonly bool _closeConnection;

        internal VistaDBDataReader(VistaDBConnection connection, SqliteCommand command, CommandBehavior behavior)
        {
            _connection = connection;
            _command = command;
            _closeConnection = (behavior & CommandBehavior.CloseConnection) != 0;
            try
            {
                _reader = command.ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                command.Dispose();
                throw VistaDBException.Wrap(e);
            }
            connection.OpenReaders.Add(this);
        }

        public override void Close()
        {
            if (_reader.IsClosed) return;
            _reader.Close();
            _command.Dispose();
            _connection.OpenReaders.Remove(this);
            if (_closeConnection) _connection.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override bool Read()
        {
            try { return _reader.Read(); }
            catch (Exception e) { throw VistaDBException.Wrap(e); }
        }

        public override bool NextResult() { return _reader.NextResult(); }
        public override int Depth { get { return _reader.Depth; } }
        public override int FieldCount { get { return _reader.FieldCount; } }
        public override bool HasRows { get { return _reader.HasRows; } }
        public override bool IsClosed { get { return _reader.IsClosed; } }
        public override int RecordsAffected { get { return _reader.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override DataTable GetSchemaTable() { return _reader.GetSchemaTable(); }
        public override bool GetBoolean(int ordinal) { return _reader.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _reader.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _reader.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return _reader.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return _reader.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _reader.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _reader.GetDouble(ordinal); }
        public override Type GetFieldType(int ordinal) { return _reader.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return _reader.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _reader.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return _reader.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _reader.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return _reader.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _reader.GetOrdinal(name); }
        public override string GetString(int ordinal) { return _reader.GetString(ordinal); }
        public override object GetValue(int ordinal) { return _reader.GetValue(ordinal); }
        public override int GetValues(object[] values) { return _reader.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return _reader.IsDBNull(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
    }

    public sealed class VistaDBDataAdapter : DbDataAdapter
    {
        public VistaDBDataAdapter() { }

        public VistaDBDataAdapter(VistaDBCommand selectCommand) { SelectCommand = selectCommand; }

        public VistaDBDataAdapter(string selectCommandText, VistaDBConnection connection)
            : this(new VistaDBCommand(selectCommandText, connection)) { }

        public new VistaDBCommand SelectCommand
        {
            get { return (VistaDBCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new VistaDBCommand InsertCommand
        {
            get { return (VistaDBCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new VistaDBCommand UpdateCommand
        {
            get { return (VistaDBCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new VistaDBCommand DeleteCommand
        {
            get { return (VistaDBCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            if (RowUpdating != null) RowUpdating(this, value);
        }
    }

    /// <summary>Builds INSERT, UPDATE and DELETE from the adapter's SELECT and the table's key.</summary>
    public sealed class VistaDBCommandBuilder : DbCommandBuilder
    {
        public VistaDBCommandBuilder()
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
        }

        public VistaDBCommandBuilder(VistaDBDataAdapter adapter) : this() { DataAdapter = adapter; }

        public new VistaDBDataAdapter DataAdapter
        {
            get { return (VistaDBDataAdapter)base.DataAdapter; }
            set { base.DataAdapter = value; }
        }

        public new VistaDBCommand GetInsertCommand() { return (VistaDBCommand)base.GetInsertCommand(); }
        public new VistaDBCommand GetUpdateCommand() { return (VistaDBCommand)base.GetUpdateCommand(); }
        public new VistaDBCommand GetDeleteCommand() { return (VistaDBCommand)base.GetDeleteCommand(); }

        /// <summary>
        /// A parameter the builder takes again for the next row (the null test of a column gives it Int32)
        /// starts untyped, so SQLite binds the row's value by its own type.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { parameter.ResetDbType(); }
        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "@p" + parameterOrdinal; }

        private void Updating(object sender, RowUpdatingEventArgs e) { RowUpdatingHandler(e); }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            var a = (VistaDBDataAdapter)adapter;
            if (adapter == base.DataAdapter) a.RowUpdating -= Updating;
            else a.RowUpdating += Updating;
        }
    }

    public sealed class VistaDBParameter : DbParameter
    {
        private DbType _dbType = DbType.String;

        public VistaDBParameter()
        {
            ParameterName = "";
            SourceColumn = "";
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public VistaDBParameter(string parameterName, object value) : this()
        {
            ParameterName = parameterName;
            Value = value;
        }

        public VistaDBParameter(string parameterName, VistaDBType dbType) : this()
        {
            ParameterName = parameterName;
            switch (dbType)
            {
                case VistaDBType.Int: DbType = DbType.Int32; break;
                case VistaDBType.Float: DbType = DbType.Double; break;
                case VistaDBType.Decimal: DbType = DbType.Decimal; break;
                default: DbType = DbType.String; break;
            }
        }

        /// <summary>True once a type was given; otherwise SQLite takes the value's own type.</summary>
        internal bool TypeSet { get; private set; }

        public override DbType DbType
        {
            get { return _dbType; }
            set { _dbType = value; TypeSet = true; }
        }

        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            _dbType = DbType.String;
            TypeSet = false;
        }
    }

    public sealed class VistaDBParameterCollection : DbParameterCollection
    {
        private readonly List<VistaDBParameter> _list = new List<VistaDBParameter>();

        public new VistaDBParameter this[int index]
        {
            get { return _list[index]; }
            set { _list[index] = value; }
        }

        public new VistaDBParameter this[string parameterName]
        {
            get { return _list[IndexOf(parameterName)]; }
            set { _list[IndexOf(parameterName)] = value; }
        }

        public VistaDBParameter Add(VistaDBParameter parameter)
        {
            _list.Add(parameter);
            return parameter;
        }

        public VistaDBParameter AddWithValue(string parameterName, object value)
        {
            return Add(new VistaDBParameter(parameterName, value));
        }

        internal IEnumerable<VistaDBParameter> All { get { return _list; } }

        public override int Count { get { return _list.Count; } }
        public override object SyncRoot { get { return ((ICollection)_list).SyncRoot; } }
        public override int Add(object value) { _list.Add((VistaDBParameter)value); return _list.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { _list.Clear(); }
        public override bool Contains(object value) { return _list.Contains((VistaDBParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_list).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
        public override int IndexOf(object value) { return _list.IndexOf((VistaDBParameter)value); }

        public override int IndexOf(string parameterName)
        {
            return _list.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), (parameterName ?? "").TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { _list.Insert(index, (VistaDBParameter)value); }
        public override void Remove(object value) { _list.Remove((VistaDBParameter)value); }
        public override void RemoveAt(int index) { _list.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { _list.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return _list[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _list[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { _list[index] = (VistaDBParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _list[IndexOf(parameterName)] = (VistaDBParameter)value; }
    }
}
