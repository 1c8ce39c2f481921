// Stand-in for VistaDB (embedded SQL database engine): not the real library.
// Runs VistaDB SQL on SQLite: splits scripts into statements and translates what SQLite lacks:
// CREATE DATABASE "file", PASSWORD "pw", ..., CASE SENSITIVE b (creates the file); CREATE TABLE with
// CODE PAGE, ENCRYPTED, DESCRIPTION and VistaDB defaults; ALTER TABLE ADD CONSTRAINT .. PRIMARY KEY,
// ADD / ALTER COLUMN / DROP COLUMN (the table is rebuilt); DROP INDEX name ON table; TRUNCATE TABLE;
// and the [database schema] view: typeid 1 tables, 2 keys and indexes (scriptValue: their columns joined
// by ";"), 3 columns, 5 column defaults (name: the column, scriptValue: the default as SQL, so '' for
// empty text); foreignReference is the table's objectId.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace VistaDB
{
    internal static class SqliteEngine
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private const string Name = @"(?:\[(?:[^\]]|\]\])+\]|[A-Za-z_][\w]*)";

        private sealed class Column
        {
            public string Name, Type, Default;
            public bool NotNull;
        }

        private sealed class Table
        {
            public string Name, KeyName = "Primary Key";
            public List<Column> Columns = new List<Column>();
            public List<string> Key = new List<string>();
        }

        /// <summary>The suite writes Windows paths; on Unix the backslashes become slashes.</summary>
        internal static string LocalPath(string path)
        {
            return System.IO.Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        /// <summary>
        /// Only the hash of the password is kept in [__vdb], and Attach compares against it. The
        /// SQLite file itself is not encrypted. A VistaDB password encrypts the database contents.
        /// </summary>
        internal static string Hash(string password)
        {
            using (var sha = SHA256.Create())
            {
                byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes("VistaDB stand-in\n" + (password ?? "")));
                return BitConverter.ToString(h).Replace("-", "");
            }
        }

        private static string Unquote(string name)
        {
            name = name.Trim();
            return name.StartsWith("[") ? name.Substring(1, name.Length - 2).Replace("]]", "]") : name;
        }

        private static string Quote(string name) { return "[" + name.Replace("]", "]]") + "]"; }

        /// <summary>Runs a command's script; the last statement gives the reader when one is asked for.</summary>
        internal static object Run(VistaDBCommand command, CommandBehavior behavior, bool wantReader)
        {
            VistaDBConnection conn = command.Connection;
            if (conn == null) throw new InvalidOperationException("The command has no connection.");
            List<string> statements = Split(command.CommandText ?? "");
            int total = 0;
            for (int i = 0; i < statements.Count; i++)
            {
                string sql = statements[i];
                Match db = Regex.Match(sql, "^\\s*CREATE\\s+DATABASE\\s+\"([^\"]*)\"(.*)$", Opt);
                if (db.Success)
                {
                    CreateDatabase(conn, db.Groups[1].Value, db.Groups[2].Value);
                    continue;
                }
                if (conn.Inner == null) throw new InvalidOperationException("The connection is not open.");
                sql = Translate(conn, sql);
                if (sql == null) continue;
                SqliteCommand inner = conn.Inner.CreateCommand();
                inner.CommandText = sql;
                inner.CommandTimeout = command.CommandTimeout;
                foreach (VistaDBParameter p in command.Parameters.All)
                {
                    string name = p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName;
                    if (!Regex.IsMatch(sql, Regex.Escape(name) + @"(?![\w])", RegexOptions.IgnoreCase)) continue;
                    var sp = new SqliteParameter(name, p.Value ?? DBNull.Value);
                    if (p.TypeSet) sp.DbType = p.DbType;
                    inner.Parameters.Add(sp);
                }
                if (wantReader && i == statements.Count - 1) return new VistaDBDataReader(conn, inner, behavior);
                using (inner) total += Exec(inner);
            }
            if (!wantReader) return total;
            SqliteCommand none = conn.Inner.CreateCommand();
            none.CommandText = "SELECT NULL WHERE 0";
            return new VistaDBDataReader(conn, none, behavior);
        }

        private static int Exec(SqliteCommand c)
        {
            try { return c.ExecuteNonQuery(); }
            catch (Exception e) { throw VistaDBException.Wrap(e); }
        }

        private static int Exec(VistaDBConnection conn, string sql, params object[] values)
        {
            using (SqliteCommand c = conn.Inner.CreateCommand())
            {
                c.CommandText = sql;
                for (int i = 0; i < values.Length; i++) c.Parameters.Add(new SqliteParameter("@v" + i, values[i] ?? DBNull.Value));
                return Exec(c);
            }
        }

        /// <summary>Splits at ";" and before CREATE TABLE / ALTER TABLE, outside quotes and brackets.</summary>
        private static List<string> Split(string text)
        {
            var result = new List<string>();
            var sb = new StringBuilder();
            char quote = '\0';
            int depth = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quote != '\0')
                {
                    if (ch == quote) quote = '\0';
                }
                else if (ch == '\'' || ch == '"') quote = ch;
                else if (ch == '[') quote = ']';
                else if (ch == '(') depth++;
                else if (ch == ')') depth--;
                else if (ch == ';' && depth == 0)
                {
                    result.Add(sb.ToString());
                    sb.Clear();
                    continue;
                }
                else if (depth == 0 && (i == 0 || !char.IsLetterOrDigit(text[i - 1]))
                         && Regex.IsMatch(text.Substring(i, Math.Min(40, text.Length - i)), @"^(CREATE|ALTER)\s+TABLE\b", RegexOptions.IgnoreCase)
                         && sb.ToString().Trim().Length > 0)
                {
                    result.Add(sb.ToString());
                    sb.Clear();
                }
                sb.Append(ch);
            }
            result.Add(sb.ToString());
            return result.Where(s => s.Trim().Length > 0).ToList();
        }

        private static void CreateDatabase(VistaDBConnection conn, string path, string options)
        {
            string file = LocalPath(path);
            if (System.IO.File.Exists(file)) throw new VistaDBException(52, "Database file already exists: " + path);
            Match pw = Regex.Match(options, "PASSWORD\\s+\"([^\"]*)\"", Opt);
            string password = pw.Success ? pw.Groups[1].Value : "";
            bool caseSensitive = Regex.IsMatch(options, @"CASE\s+SENSITIVE\s+true", Opt);
            try
            {
                using (var c = new SqliteConnection("Data Source=" + file))
                {
                    c.Open();
                    using (SqliteCommand k = c.CreateCommand())
                    {
                        k.CommandText = "CREATE TABLE [__vdb] (pw TEXT NOT NULL, nocase INT NOT NULL); INSERT INTO [__vdb] VALUES (@pw, @nc)";
                        k.Parameters.Add(new SqliteParameter("@pw", Hash(password)));
                        k.Parameters.Add(new SqliteParameter("@nc", caseSensitive ? 0 : 1));
                        k.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                throw VistaDBException.Wrap(e);
            }
            // Later statements of the script work in the new database.
            conn.Close();
            conn.ConnectionString = "Data Source = '" + path.Replace("'", "''") + "'; Open Mode = ExclusiveReadWrite";
            conn.Attach(path, password, "ExclusiveReadWrite");
        }

        /// <summary>Returns SQL for SQLite, or null when the statement was carried out here.</summary>
        private static string Translate(VistaDBConnection conn, string sql)
        {
            Match m;
            if ((m = Regex.Match(sql, @"^\s*TRUNCATE\s+TABLE\s+(" + Name + @")\s*$", Opt)).Success)
                return "DELETE FROM " + Quote(Unquote(m.Groups[1].Value));
            if (Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE\b", Opt))
                return CreateSql(ParseCreate(sql), conn.CaseInsensitive);
            if ((m = Regex.Match(sql, @"^\s*ALTER\s+TABLE\s+(" + Name + @")\s+(.*)$", Opt)).Success)
            {
                Alter(conn, Unquote(m.Groups[1].Value), m.Groups[2].Value.Trim());
                return null;
            }
            if ((m = Regex.Match(sql, @"^\s*DROP\s+INDEX\s+(" + Name + @")\s+ON\s+(" + Name + @")\s*$", Opt)).Success)
            {
                DropIndex(conn, Unquote(m.Groups[1].Value), Unquote(m.Groups[2].Value));
                return null;
            }
            if (sql.IndexOf("[database schema]", StringComparison.OrdinalIgnoreCase) >= 0) BuildSchemaView(conn);
            // VistaDB's LEFT(text, n) is SQLite's substr(text, 1, n).
            return Regex.Replace(sql, @"\bLEFT\s*\(([^,()']+),", "substr($1, 1,", Opt);
        }

        /// <summary>Splits a list at top-level commas.</summary>
        private static List<string> Items(string body)
        {
            var items = new List<string>();
            int depth = 0, start = 0;
            char quote = '\0';
            for (int i = 0; i < body.Length; i++)
            {
                char ch = body[i];
                if (quote != '\0') { if (ch == quote) quote = '\0'; }
                else if (ch == '\'') quote = '\'';
                else if (ch == '[') quote = ']';
                else if (ch == '(') depth++;
                else if (ch == ')') depth--;
                else if (ch == ',' && depth == 0)
                {
                    items.Add(body.Substring(start, i - start));
                    start = i + 1;
                }
            }
            items.Add(body.Substring(start));
            return items.Where(s => s.Trim().Length > 0).ToList();
        }

        private static List<string> Names(string list)
        {
            return Items(list).Select(Unquote).ToList();
        }

        private static Table ParseCreate(string sql)
        {
            Match m = Regex.Match(sql, @"^\s*CREATE\s+TABLE\s+(" + Name + @")[^(]*\((.*)\)[^)]*$", Opt);
            if (!m.Success) throw new VistaDBException(200, "Cannot read CREATE TABLE: " + sql.Trim());
            var t = new Table { Name = Unquote(m.Groups[1].Value) };
            foreach (string item in Items(m.Groups[2].Value))
            {
                Match k = Regex.Match(item, @"^\s*(?:CONSTRAINT\s+(" + Name + @")\s+)?PRIMARY\s+KEY\s*\((.*)\)\s*$", Opt);
                if (k.Success)
                {
                    if (k.Groups[1].Success) t.KeyName = Unquote(k.Groups[1].Value);
                    t.Key = Names(k.Groups[2].Value);
                    continue;
                }
                bool inKey;
                t.Columns.Add(ParseColumn(item, out inKey));
                if (inKey) t.Key.Add(t.Columns[t.Columns.Count - 1].Name);
            }
            return t;
        }

        /// <summary>
        /// Reads "name TYPE [(n)] [CODE PAGE n] [NOT NULL] [ENCRYPTED] [DEFAULT 'expr'] [DESCRIPTION '..']".
        /// A VistaDB default is an expression in quotes: '0' is 0 and '''''' is the empty string.
        /// </summary>
        private static Column ParseColumn(string def, out bool inKey)
        {
            Match m = Regex.Match(def, @"^\s*(" + Name + @")\s+([A-Za-z]\w*)\s*(\([^)]*\))?(.*)$", Opt);
            if (!m.Success) throw new VistaDBException(200, "Cannot read column: " + def.Trim());
            string rest = m.Groups[4].Value;
            // Nothing after this point looks for CODE PAGE, ENCRYPTED or DESCRIPTION, so those
            // options are dropped from the column. VistaDB keeps them with the column definition.
            string bare = Regex.Replace(rest, "'(?:[^']|'')*'", "''");
            var c = new Column
            {
                Name = Unquote(m.Groups[1].Value),
                Type = m.Groups[2].Value.ToUpperInvariant() + m.Groups[3].Value.Replace(" ", ""),
                NotNull = Regex.IsMatch(bare, @"\bNOT\s+NULL\b", Opt)
            };
            inKey = Regex.IsMatch(bare, @"\bPRIMARY\s+KEY\b", Opt);
            Match d = Regex.Match(rest, @"\bDEFAULT\s+('(?:[^']|'')*'|[-+]?[\w.]+)", Opt);
            if (d.Success)
            {
                string v = d.Groups[1].Value;
                string inner = v.StartsWith("'") ? v.Substring(1, v.Length - 2).Replace("''", "'") : null;
                if (inner != null && (Regex.IsMatch(inner, @"^[-+]?\d+(\.\d+)?$") || Regex.IsMatch(inner, "^'(?:[^']|'')*'$")))
                    v = inner;
                c.Default = v;
            }
            return c;
        }

        private static bool IsText(string type)
        {
            string t = type.ToUpperInvariant();
            return t.Contains("CHAR") || t.Contains("TEXT");
        }

        private static string CreateSql(Table t, bool caseInsensitive)
        {
            var parts = t.Columns.Select(c => Quote(c.Name) + " " + c.Type
                + (caseInsensitive && IsText(c.Type) ? " COLLATE NOCASE" : "")
                + (c.NotNull ? " NOT NULL" : "") + (c.Default != null ? " DEFAULT " + c.Default : "")).ToList();
            if (t.Key.Count > 0)
                parts.Add("CONSTRAINT " + Quote(t.KeyName) + " PRIMARY KEY (" + string.Join(", ", t.Key.Select(Quote)) + ")");
            return "CREATE TABLE " + Quote(t.Name) + " (" + string.Join(", ", parts) + ")";
        }

        /// <summary>Reads a table's columns, key and key name back from SQLite, or null if there is none.</summary>
        private static Table ReadTable(VistaDBConnection conn, string name)
        {
            var t = new Table();
            var key = new SortedList<int, string>();
            using (SqliteCommand c = conn.Inner.CreateCommand())
            {
                c.CommandText = "SELECT name, sql FROM main.sqlite_master WHERE type = 'table' AND name = @n COLLATE NOCASE";
                c.Parameters.Add(new SqliteParameter("@n", name));
                using (SqliteDataReader r = c.ExecuteReader())
                {
                    if (!r.Read()) return null;
                    t.Name = r.GetString(0);
                    Match k = Regex.Match(r.GetString(1), @"CONSTRAINT\s+\[((?:[^\]]|\]\])*)\]\s+PRIMARY\s+KEY", Opt);
                    if (k.Success) t.KeyName = k.Groups[1].Value.Replace("]]", "]");
                }
                c.CommandText = "PRAGMA main.table_info(" + Quote(t.Name) + ")";
                c.Parameters.Clear();
                using (SqliteDataReader r = c.ExecuteReader())
                {
                    while (r.Read())
                    {
                        var col = new Column
                        {
                            Name = r.GetString(1),
                            Type = r.GetString(2),
                            NotNull = Convert.ToInt32(r.GetValue(3)) != 0,
                            Default = r.IsDBNull(4) ? null : Convert.ToString(r.GetValue(4))
                        };
                        t.Columns.Add(col);
                        int pk = Convert.ToInt32(r.GetValue(5));
                        if (pk > 0) key.Add(pk, col.Name);
                    }
                }
            }
            t.Key = key.Values.ToList();
            return t;
        }

        private static Table MustRead(VistaDBConnection conn, string name)
        {
            Table t = ReadTable(conn, name);
            if (t == null) throw new VistaDBException(200, "Table not found: " + name);
            return t;
        }

        private static Column Find(Table t, string name)
        {
            return t.Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private static void Alter(VistaDBConnection conn, string table, string action)
        {
            Table t = MustRead(conn, table);
            List<string> oldColumns = t.Columns.Select(c => c.Name).ToList();
            Match m;
            if ((m = Regex.Match(action, @"^ADD\s+CONSTRAINT\s+(" + Name + @")\s+PRIMARY\s+KEY\s*\((.*)\)\s*$", Opt)).Success)
            {
                t.KeyName = Unquote(m.Groups[1].Value);
                t.Key = Names(m.Groups[2].Value).Select(n => Find(t, n) != null ? Find(t, n).Name : n).ToList();
            }
            else if ((m = Regex.Match(action, @"^ALTER\s+COLUMN\s+(.*)$", Opt)).Success)
            {
                bool inKey;
                Column c = ParseColumn(m.Groups[1].Value, out inKey);
                Column old = Find(t, c.Name);
                if (old == null) throw new VistaDBException(200, "Column not found: " + c.Name);
                old.Type = c.Type;
                old.NotNull = c.NotNull;
                if (c.Default != null) old.Default = c.Default;
            }
            else if ((m = Regex.Match(action, @"^DROP\s+COLUMN\s+(" + Name + @")\s*$", Opt)).Success)
            {
                Column old = Find(t, Unquote(m.Groups[1].Value));
                if (old == null) throw new VistaDBException(200, "Column not found: " + m.Groups[1].Value);
                if (t.Key.Contains(old.Name)) throw new VistaDBException(200, "Column " + old.Name + " is part of the primary key.");
                t.Columns.Remove(old);
            }
            else if ((m = Regex.Match(action, @"^ADD\s+(?:COLUMN\s+)?(.*)$", Opt)).Success)
            {
                bool inKey;
                Column c = ParseColumn(m.Groups[1].Value, out inKey);
                if (Find(t, c.Name) != null) throw new VistaDBException(200, "Column already exists: " + c.Name);
                t.Columns.Add(c);
            }
            else throw new VistaDBException(200, "ALTER TABLE not supported: " + action);
            Rebuild(conn, t, oldColumns);
        }

        /// <summary>SQLite cannot change columns or keys in place, so the table is copied into a new one.</summary>
        private static void Rebuild(VistaDBConnection conn, Table t, List<string> oldColumns)
        {
            string kept = string.Join(", ", oldColumns.Where(n => Find(t, n) != null).Select(Quote));
            var temp = new Table { Name = "__vdb_rebuild", KeyName = t.KeyName, Columns = t.Columns, Key = t.Key };
            Exec(conn, "SAVEPOINT vdb_rebuild");
            try
            {
                Exec(conn, CreateSql(temp, conn.CaseInsensitive));
                Exec(conn, "INSERT INTO [__vdb_rebuild] (" + kept + ") SELECT " + kept + " FROM " + Quote(t.Name));
                Exec(conn, "DROP TABLE " + Quote(t.Name));
                Exec(conn, "ALTER TABLE [__vdb_rebuild] RENAME TO " + Quote(t.Name));
                Exec(conn, "RELEASE vdb_rebuild");
            }
            catch
            {
                Exec(conn, "ROLLBACK TO vdb_rebuild");
                Exec(conn, "RELEASE vdb_rebuild");
                throw;
            }
        }

        private static void DropIndex(VistaDBConnection conn, string index, string table)
        {
            Table t = MustRead(conn, table);
            if (t.Key.Count > 0 && string.Equals(t.KeyName, index, StringComparison.OrdinalIgnoreCase))
            {
                List<string> columns = t.Columns.Select(c => c.Name).ToList();
                t.Key = new List<string>();
                Rebuild(conn, t, columns);
            }
            else
            {
                Exec(conn, "DROP INDEX " + Quote(index));
            }
        }

        /// <summary>Fills the temporary table [database schema] from SQLite's own catalogue.</summary>
        private static void BuildSchemaView(VistaDBConnection conn)
        {
            Exec(conn, "DROP TABLE IF EXISTS temp.[database schema]");
            Exec(conn, "CREATE TEMP TABLE [database schema] (objectId INTEGER, name TEXT COLLATE NOCASE, typeId INTEGER, foreignReference INTEGER, scriptValue TEXT)");
            var tables = new List<string>();
            using (SqliteCommand c = conn.Inner.CreateCommand())
            {
                c.CommandText = "SELECT name FROM main.sqlite_master WHERE type = 'table' ORDER BY rowid";
                using (SqliteDataReader r = c.ExecuteReader())
                    while (r.Read())
                        if (!r.GetString(0).StartsWith("sqlite_") && !r.GetString(0).StartsWith("__vdb")) tables.Add(r.GetString(0));
            }
            const string insert = "INSERT INTO temp.[database schema] VALUES (@v0, @v1, @v2, @v3, @v4)";
            int id = 0;
            Exec(conn, "SAVEPOINT vdb_schema");
            foreach (string name in tables)
            {
                Table t = ReadTable(conn, name);
                int tableId = ++id;
                Exec(conn, insert, tableId, t.Name, 1, 0, null);
                foreach (Column c in t.Columns)
                {
                    Exec(conn, insert, ++id, c.Name, 3, tableId, null);
                    if (c.Default != null) Exec(conn, insert, ++id, c.Name, 5, tableId, c.Default);
                }
                if (t.Key.Count > 0) Exec(conn, insert, ++id, t.KeyName, 2, tableId, string.Join(";", t.Key));
                foreach (KeyValuePair<string, string> ix in Indexes(conn, t.Name)) Exec(conn, insert, ++id, ix.Key, 2, tableId, ix.Value);
            }
            Exec(conn, "RELEASE vdb_schema");
        }

        /// <summary>Indexes made by CREATE INDEX, with their columns joined by ";".</summary>
        private static List<KeyValuePair<string, string>> Indexes(VistaDBConnection conn, string table)
        {
            var names = new List<string>();
            var result = new List<KeyValuePair<string, string>>();
            using (SqliteCommand c = conn.Inner.CreateCommand())
            {
                c.CommandText = "PRAGMA main.index_list(" + Quote(table) + ")";
                using (SqliteDataReader r = c.ExecuteReader())
                    while (r.Read())
                        if (Convert.ToString(r["origin"]) == "c") names.Add(Convert.ToString(r["name"]));
                foreach (string n in names)
                {
                    var cols = new List<string>();
                    c.CommandText = "PRAGMA main.index_info(" + Quote(n) + ")";
                    using (SqliteDataReader r = c.ExecuteReader())
                        while (r.Read()) cols.Add(Convert.ToString(r["name"]));
                    result.Add(new KeyValuePair<string, string>(n, string.Join(";", cols)));
                }
            }
            return result;
        }
    }
}

namespace VistaDB.DDA
{
    /// <summary>Direct data access: only packing a file (compacting it, optionally with a new password).</summary>
    public interface IVistaDBDDA : IDisposable
    {
        void PackDatabase(string fileName, string oldPassword, string newPassword, int pageSize, int lcid,
                          bool caseSensitive, bool option, object callback);

        void PackDatabase(string fileName, string password, bool option, object callback);
    }

    public static class VistaDBEngine
    {
        public static readonly EngineConnections Connections = new EngineConnections();
    }

    public sealed class EngineConnections
    {
        public IVistaDBDDA OpenDDA() { return new Dda(); }
    }

    internal sealed class Dda : IVistaDBDDA
    {
        /// <summary>Opens the file with oldPassword (null or "" for none), stores newPassword and compacts it.</summary>
        public void PackDatabase(string fileName, string oldPassword, string newPassword, int pageSize, int lcid,
                                 bool caseSensitive, bool option, object callback)
        {
            // This stub ignores pageSize, lcid, caseSensitive, option and callback. The case rule
            // stored in [__vdb] stays as it was, while a VistaDB pack applies the given page size,
            // locale and case setting to the rebuilt file.
            using (var conn = new VistaDBConnection())
            {
                conn.Attach(fileName, oldPassword, "ExclusiveReadWrite");
                try
                {
                    using (SqliteCommand c = conn.Inner.CreateCommand())
                    {
                        c.CommandText = "UPDATE [__vdb] SET pw = @pw";
                        c.Parameters.Add(new SqliteParameter("@pw", SqliteEngine.Hash(newPassword)));
                        c.ExecuteNonQuery();
                        c.CommandText = "VACUUM";
                        c.Parameters.Clear();
                        c.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    throw VistaDBException.Wrap(e);
                }
            }
        }

        public void PackDatabase(string fileName, string password, bool option, object callback)
        {
            PackDatabase(fileName, password, password, 8, 0, false, option, callback);
        }

        public void Dispose() { }
    }
}
