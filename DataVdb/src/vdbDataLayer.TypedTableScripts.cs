using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace DataVdb
{
    public static partial class vdbDataLayer
    {
        /// <summary>
        /// Returns the script that creates the module tables of a client file, as the typed dsModule
        /// defines them.
        /// </summary>
        public static string CreatedsModuleTables()
        {
            return CreateTablesScript(new TypedDataSets.dsModule());
        }

        public static string CreatedsPenFTDTables()
        {
            return CreateTablesScript(new TypedDataSets.dsPenFTD());
        }

        public static string CreatedsPenEstPayCorpTables()
        {
            return CreateTablesScript(new TypedDataSets.dsPenEstPayCorp());
        }

        public static string CreatedsPenEstPayIndTables()
        {
            return CreateTablesScript(new TypedDataSets.dsPenEstPayInd());
        }

        public static string CreatedsPenFraudTables()
        {
            return CreateTablesScript(new TypedDataSets.dsPenFraud());
        }

        public static string CreatedsPenFTFPTables()
        {
            return CreateTablesScript(new TypedDataSets.dsPenFTFP());
        }

        /// <summary>
        /// Writes one CREATE TABLE per table of the DataSet in the style of the scripts above: every
        /// column NOT NULL ENCRYPTED with the DataSet's default (0 or empty text when it has none),
        /// then the table's primary key as [Primary Key]. Text columns without a MaxLength get 256.
        /// </summary>
        private static string CreateTablesScript(DataSet ds)
        {
            var sb = new StringBuilder();
            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Columns.Count == 0)
                {
                    continue;
                }
                var cols = new List<string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    object def = dc.DefaultValue;
                    string sType;
                    if (dc.DataType == typeof(int)) sType = "INT";
                    else if (dc.DataType == typeof(double)) sType = "FLOAT";
                    else if (dc.DataType == typeof(decimal)) sType = "DECIMAL";
                    else if (dc.DataType == typeof(long)) sType = "BIGINT";
                    else if (dc.DataType == typeof(short)) sType = "SMALLINT";
                    else if (dc.DataType == typeof(bool)) sType = "BIT";
                    else if (dc.DataType == typeof(DateTime)) sType = "DATETIME";
                    else sType = "VARCHAR (" + (dc.MaxLength > 0 ? dc.MaxLength : 256) + ") CODE PAGE 1252";
                    // A default is an expression inside quotes, so text is quoted twice: '''' + x + ''''.
                    string sDef;
                    if (sType.StartsWith("VARCHAR"))
                        sDef = "'''" + (def == DBNull.Value ? "" : def.ToString().Replace("'", "''''")) + "'''";
                    else if (sType == "DATETIME")
                        sDef = null;
                    else
                        sDef = "'" + (def == DBNull.Value ? "0" : Convert.ToString(def is bool ? (object)((bool)def ? 1 : 0) : def, CultureInfo.InvariantCulture)) + "'";
                    cols.Add("[" + dc.ColumnName + "] " + sType + (sDef == null ? " NULL ENCRYPTED" : " NOT NULL ENCRYPTED DEFAULT " + sDef));
                }
                sb.Append("CREATE TABLE [" + dt.TableName + "]\r\n(\r\n" + string.Join(",\r\n", cols) + "\r\n);\r\n\r\n");
                if (dt.PrimaryKey.Length > 0)
                {
                    var keys = new List<string>();
                    foreach (DataColumn dc in dt.PrimaryKey) keys.Add("[" + dc.ColumnName + "]");
                    sb.Append("ALTER TABLE [" + dt.TableName + "]\r\nADD\r\nCONSTRAINT [Primary Key] PRIMARY KEY (" + string.Join(" ,", keys) + ");\r\n\r\n");
                }
            }
            return sb.ToString();
        }
    }
}
