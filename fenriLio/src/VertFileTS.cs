using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

using fendeNex.mibeMex;

namespace fenriLio
{
	/// <summary>
	/// Thread-safe store of vertical data files, one text file or one entry of a zip.
	/// Layout of a data file:
	///   line 0       loop indicator, raised by every save (1..99, then 1 again); 0 = never saved
	///   T&lt;n&gt;         starts table number n
	///   R&lt;r&gt;         starts record r (1, 2, ...) of that table
	///   &lt;ff&gt;&lt;text&gt;   value of field ff (two digits, 10..98) of that record; a field that is left
	///                out holds its default value
	/// The map table (tblMapTblNo) gives each table its type: its record r holds the type of table
	/// r in field 10. The fields of each type come from the device's meta file (LoadFileDefs), a
	/// file of the same layout whose table aDefTblNo holds one record per field: 10 table type,
	/// 11 field number, 12 format (I integer, D double, S string), 13 default value, 14 column name.
	/// A table loads into a DataTable named by its number, keyed by the column iRec (the record
	/// number), with one column per field.
	/// A file is fragmented when a table comes in more than one block, or the records or fields of
	/// a block are out of order; LoadTables refuses it (VF_Error.isFragmented) and buildTables then
	/// builds the tables from the lines defragerlib compacted. Saves write the file compacted.
	/// </summary>
	public class VertFileTS
	{
		private const string RecColumn = "iRec";
		private const int MapTypeField = 10;
		private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		private static readonly object sync = new object();
		private static Hashtable devDefs = new Hashtable();		// device name -> DevDefs
		private static dmiZip.zip sZip = new dmiZip.zip(10, 100, true);
		private static dmiFileLock.filelock sLock = new dmiFileLock.filelock();

		private class DevDefs
		{
			public string defName;
			public int defTblNo;
			public SortedDictionary<int, SortedList<int, VF_FileDef>> types = new SortedDictionary<int, SortedList<int, VF_FileDef>>();
		}

		// table number -> record number -> field number -> text
		private class VFile
		{
			public int loop;
			public SortedDictionary<int, SortedDictionary<int, SortedDictionary<int, string>>> tables =
				new SortedDictionary<int, SortedDictionary<int, SortedDictionary<int, string>>>();

			public SortedDictionary<int, SortedDictionary<int, string>> table(int aNo)
			{
				SortedDictionary<int, SortedDictionary<int, string>> t;
				if (!tables.TryGetValue(aNo, out t))
				{
					t = new SortedDictionary<int, SortedDictionary<int, string>>();
					tables.Add(aNo, t);
				}
				return t;
			}
		}

		#region Public
		//-----------------------------------
		public static void LoadFileDefs(string aDevName, int aDefTblNo, string aDefName)
		{
			lock (sync)
			{
				DevDefs d = (DevDefs)devDefs[aDevName];
				if (d != null && d.defName == aDefName && d.defTblNo == aDefTblNo)
				{
					return;
				}

				string[] lines;
				try
				{
					lines = File.ReadAllLines(aDefName);
				}
				catch (Exception e)
				{
					throw new VFException("Could not read the file definitions " + aDefName, VF_Error.fileRW, e);
				}

				d = new DevDefs();
				d.defName = aDefName;
				d.defTblNo = aDefTblNo;
				VFile meta = parse(lines, false);
				if (!meta.tables.ContainsKey(aDefTblNo))
				{
					throw new VFException("No table " + aDefTblNo + " in " + aDefName, VF_Error.tblDefFrmt);
				}
				foreach (KeyValuePair<int, SortedDictionary<int, string>> rec in meta.tables[aDefTblNo])
				{
					VF_FileDef def;
					try
					{
						def = new VF_FileDef(Convert.ToInt32(rec.Value[10], Inv), Convert.ToInt32(rec.Value[11], Inv),
							rec.Value[12], rec.Value.ContainsKey(13) ? rec.Value[13] : "", rec.Value[14]);
					}
					catch (Exception e)
					{
						throw new VFException("Bad field definition R" + rec.Key + " in " + aDefName, VF_Error.tblDefFrmt, e);
					}
					if (def.iFldNo < 10 || def.iFldNo > 98)
					{
						throw new VFException("Field number out of range in R" + rec.Key + " of " + aDefName, VF_Error.tblDefFrmt);
					}
					toValue(def, def.sFldDefValue);		// checks the format and the default

					SortedList<int, VF_FileDef> flds;
					if (!d.types.TryGetValue(def.iTblType, out flds))
					{
						flds = new SortedList<int, VF_FileDef>();
						d.types.Add(def.iTblType, flds);
					}
					if (flds.ContainsKey(def.iFldNo))
					{
						throw new VFException("Field " + def.iFldNo + " defined twice for type " + def.iTblType, VF_Error.tblDefFrmt);
					}
					flds.Add(def.iFldNo, def);
				}
				devDefs[aDevName] = d;
			}
		}

		//-----------------------------------
		public static void createFile(string aPath, string aPassword, string[] aNames)
		{
			lock (sync)
			{
				foreach (string name in aNames)
				{
					sZip.zipToFile(aPath, aPassword, name, new string[] { "0" }, true);
				}
			}
		}

		//-----------------------------------
		public static void createFile(string aPath)
		{
			lock (sync)
			{
				util.textWrite(new string[] { "0" }, aPath);
			}
		}

		//-----------------------------------
		public static void LoadTables(DataSet aDataset, ArrayList aTblNo, int aTblMapTblNo, string aZipFile, string aFile, string aPassWord, string aDevName, ref int aLoop)
		{
			lock (sync)
			{
				VFile f = parse(beginIO(aZipFile, aFile, aPassWord, false), true);
				fill(aDataset, aTblNo, aTblMapTblNo, f, aDevName);
				aLoop = f.loop;
			}
		}

		//-----------------------------------
		public static void getMembers(ref dmiZip.zip aZip, ref dmiFileLock.filelock aLock)
		{
			aZip = sZip;
			aLock = sLock;
		}

		//-----------------------------------
		public static void buildTables(int aTblMapTblNo, ArrayList aTblNo, string[] aLines, DataSet aDataset, string aDevName)
		{
			lock (sync)
			{
				fill(aDataset, aTblNo, aTblMapTblNo, parse(aLines, false), aDevName);
			}
		}

		//-----------------------------------
		/// <summary>
		/// Writes the added, changed and deleted rows of aChange. Added rows get the next record
		/// numbers (set into their iRec). A row that cannot be saved fails the whole save, or, with
		/// aOnError, gets a RowError and stays unaccepted while the others are saved. Returns
		/// aChange; aLoop gets the file's new loop indicator.
		/// </summary>
		public static DataSet SaveChangeToDataFile(DataSet aChange, string aZipFile, string aFile, string aPassWord, string aDevName, bool aOnError, bool aCreate, int aTblMapTblNo, ref int aLoop)
		{
			List<DataRow> saved = new List<DataRow>();
			lock (sync)
			{
				DevDefs defs = getDefs(aDevName);
				aLoop = change(aZipFile, aFile, aPassWord, aCreate, delegate(VFile f)
				{
					foreach (DataTable t in aChange.Tables)
					{
						int tblNo;
						SortedList<int, VF_FileDef> flds = null;
						string tblError = null;
						if (!int.TryParse(t.TableName, NumberStyles.Integer, Inv, out tblNo) || tblNo == aTblMapTblNo
							|| !f.table(aTblMapTblNo).ContainsKey(tblNo))
						{
							tblError = "Table " + t.TableName + " is not in the data file";
						}
						else
						{
							flds = typeFields(defs, f, aTblMapTblNo, tblNo);
						}
						SortedDictionary<int, SortedDictionary<int, string>> recs = tblError == null ? f.table(tblNo) : null;

						foreach (DataRow row in new ArrayList(t.Rows))
						{
							if (row.RowState == DataRowState.Unchanged || row.RowState == DataRowState.Detached)
							{
								continue;
							}
							string err = tblError ?? saveRow(row, flds, recs);
							if (err == null)
							{
								saved.Add(row);
							}
							else if (aOnError)
							{
								row.RowError = err;
							}
							else
							{
								throw new VFException(err, tblError != null ? VF_Error.tblNoNotFnd : VF_Error.noRange);
							}
						}
					}
				});
			}
			foreach (DataRow row in saved)
			{
				row.AcceptChanges();
			}
			return aChange;
		}

		//-----------------------------------
		/// <summary>Adds empty tables of the given types; returns them.</summary>
		public static DataSet AddTable(int[] aTableNo, int[] aTableTypeNo, int aTblMapTblNo, string aZipFile, string aFile, string aPassWord, string aDevName, bool aCreate, ref int aLoop)
		{
			if (aTableTypeNo == null || aTableTypeNo.Length != aTableNo.Length)
			{
				throw new VFException("Every table needs a type", VF_Error.inputParam);
			}
			DataSet result = new DataSet();
			lock (sync)
			{
				DevDefs defs = getDefs(aDevName);
				aLoop = change(aZipFile, aFile, aPassWord, aCreate, delegate(VFile f)
				{
					SortedDictionary<int, SortedDictionary<int, string>> map = f.table(aTblMapTblNo);
					for (int i = 0; i < aTableNo.Length; i++)
					{
						if (aTableNo[i] <= 0 || aTableNo[i] == aTblMapTblNo || map.ContainsKey(aTableNo[i]))
						{
							throw new VFException("Table " + aTableNo[i] + " cannot be added", VF_Error.inputParam);
						}
						if (!defs.types.ContainsKey(aTableTypeNo[i]))
						{
							throw new VFException("Table type " + aTableTypeNo[i] + " is not defined", VF_Error.tblTypeNotFnd);
						}
						SortedDictionary<int, string> m = new SortedDictionary<int, string>();
						m.Add(MapTypeField, aTableTypeNo[i].ToString(Inv));
						map.Add(aTableNo[i], m);
					}
					fill(result, new ArrayList(aTableNo), aTblMapTblNo, f, aDevName);
				});
			}
			return result;
		}

		//-----------------------------------
		/// <summary>Drops the tables; returns them as they were.</summary>
		public static DataSet DeleteTbl(int[] aTableNo, int aTblMapTblNo, string aZipFile, string aFile, string aPassWord, string aDevName, bool aCreate, ref int aLoop)
		{
			DataSet result = new DataSet();
			lock (sync)
			{
				aLoop = change(aZipFile, aFile, aPassWord, aCreate, delegate(VFile f)
				{
					fill(result, new ArrayList(aTableNo), aTblMapTblNo, f, aDevName);
					foreach (int no in aTableNo)
					{
						f.table(aTblMapTblNo).Remove(no);
						f.tables.Remove(no);
					}
				});
			}
			return result;
		}
		#endregion

		#region Reading and writing
		//-----------------------------------
		// Reads the lines of the data file: the entry aFile of the zip aZipFile, or, without a zip,
		// the text file aFile under the file lock (unless the caller holds it already).
		private static string[] beginIO(string aZipFile, string aFile, string aPassWord, bool aLocked)
		{
			try
			{
				if (aZipFile != null)
				{
					return sZip.unzipFile(aZipFile, aPassWord, aFile, true);
				}
				dmiFileLock.flock lck = aLocked ? null : sLock.getlock(aFile);
				try
				{
					return File.ReadAllLines(aFile);
				}
				finally
				{
					if (lck != null)
					{
						sLock.releaselock(lck);
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception(e.Message + "---IN beginIO", e);
			}
		}

		//-----------------------------------
		// Reads, changes and writes back the data file under the file lock of the zip (or of the
		// text file) and raises its loop indicator. A missing file or entry starts empty with
		// aCreate. Returns the new loop indicator.
		private delegate void Change(VFile f);

		private static int change(string aZipFile, string aFile, string aPassWord, bool aCreate, Change aChange)
		{
			dmiFileLock.flock lck = sLock.getlock(aZipFile ?? aFile);
			try
			{
				VFile f;
				try
				{
					f = parse(beginIO(aZipFile, aFile, aPassWord, true), false);
				}
				catch (Exception e)
				{
					if (!aCreate || !isMissing(e))
					{
						throw;
					}
					f = new VFile();
				}

				aChange(f);

				f.loop = f.loop % 99 + 1;
				string[] lines = write(f);
				if (aZipFile != null)
				{
					sZip.zipToFile(aZipFile, aPassWord, aFile, lines, true);
				}
				else
				{
					util.textWrite(lines, aFile);
				}
				return f.loop;
			}
			finally
			{
				sLock.releaselock(lck);
			}
		}

		private static bool isMissing(Exception e)
		{
			for (; e != null; e = e.InnerException)
			{
				if (e is FileNotFoundException)
				{
					return true;
				}
			}
			return false;
		}

		//-----------------------------------
		// aStrict refuses a fragmented file (isFragmented) and a first line that is no loop
		// indicator (notLoopIndicator); otherwise fragments are joined, a later value winning.
		private static VFile parse(string[] aLines, bool aStrict)
		{
			VFile f = new VFile();
			int start = 1;
			if (aLines.Length == 0 || !int.TryParse(aLines[0].Trim(), NumberStyles.Integer, Inv, out f.loop))
			{
				if (aStrict)
				{
					throw new VFException("The first line is not a loop indicator", VF_Error.notLoopIndicator);
				}
				f.loop = 0;
				start = 0;
			}

			SortedDictionary<int, SortedDictionary<int, string>> tbl = null;
			SortedDictionary<int, string> rec = null;
			int lastRec = 0, lastFld = 0;
			for (int i = start; i < aLines.Length; i++)
			{
				string s = aLines[i];
				if (s.Length == 0)
				{
					continue;
				}
				if (s[0] == 'T')
				{
					int no = number(s, i);
					if (aStrict && f.tables.ContainsKey(no))
					{
						throw new VFException("Table " + no + " is fragmented", VF_Error.isFragmented);
					}
					tbl = f.table(no);
					rec = null;
					lastRec = 0;
				}
				else if (s[0] == 'R')
				{
					int no = number(s, i);
					if (tbl == null || no <= 0)
					{
						throw new VFException("Record out of place on line " + i, VF_Error.vtclFileFrmt);
					}
					if (aStrict && no <= lastRec)
					{
						throw new VFException("Record " + no + " is out of order", VF_Error.isFragmented);
					}
					if (!tbl.TryGetValue(no, out rec))
					{
						rec = new SortedDictionary<int, string>();
						tbl.Add(no, rec);
					}
					lastRec = no;
					lastFld = 0;
				}
				else
				{
					int fld;
					if (rec == null || s.Length < 2 || !char.IsDigit(s[0]) || !char.IsDigit(s[1]))
					{
						throw new VFException("Value out of place on line " + i, VF_Error.vtclFileFrmt);
					}
					fld = (s[0] - '0') * 10 + (s[1] - '0');
					if (fld == 99)
					{
						continue;	// place holder of a record without values
					}
					if (aStrict && fld <= lastFld)
					{
						throw new VFException("Field " + fld + " is out of order", VF_Error.isFragmented);
					}
					rec[fld] = s.Substring(2);
					lastFld = fld;
				}
			}
			return f;
		}

		private static int number(string aLine, int aLineNo)
		{
			int no;
			if (!int.TryParse(aLine.Substring(1), NumberStyles.Integer, Inv, out no))
			{
				throw new VFException("Bad number on line " + aLineNo + ": " + aLine, VF_Error.vtclFileFrmt);
			}
			return no;
		}

		//-----------------------------------
		private static string[] write(VFile f)
		{
			List<string> lines = new List<string>();
			lines.Add(f.loop.ToString(Inv));
			foreach (KeyValuePair<int, SortedDictionary<int, SortedDictionary<int, string>>> t in f.tables)
			{
				if (t.Value.Count == 0)
				{
					continue;
				}
				lines.Add("T" + t.Key.ToString(Inv));
				foreach (KeyValuePair<int, SortedDictionary<int, string>> r in t.Value)
				{
					lines.Add("R" + r.Key.ToString(Inv));
					foreach (KeyValuePair<int, string> v in r.Value)
					{
						lines.Add(v.Key.ToString("00", Inv) + v.Value);
					}
				}
			}
			return lines.ToArray();
		}
		#endregion

		#region Tables
		//-----------------------------------
		// Loads the tables of the map (those in aTblNo, or all) into aDataset.
		private static void fill(DataSet aDataset, ArrayList aTblNo, int aTblMapTblNo, VFile f, string aDevName)
		{
			DevDefs defs = getDefs(aDevName);
			SortedDictionary<int, SortedDictionary<int, string>> map = f.table(aTblMapTblNo);

			List<int> wanted = null;
			if (aTblNo != null)
			{
				wanted = new List<int>();
				foreach (object o in aTblNo)
				{
					wanted.Add(Convert.ToInt32(o, Inv));
					if (!map.ContainsKey(wanted[wanted.Count - 1]))
					{
						throw new VFException("Table " + o + " is not in the data file", VF_Error.tblNoNotFnd);
					}
				}
			}
			foreach (int no in f.tables.Keys)
			{
				if (no != aTblMapTblNo && !map.ContainsKey(no))
				{
					throw new VFException("Table " + no + " has no type in the map", VF_Error.tblMapTblFrmt);
				}
			}

			foreach (int no in map.Keys)
			{
				if (wanted != null && !wanted.Contains(no))
				{
					continue;
				}
				SortedList<int, VF_FileDef> flds = typeFields(defs, f, aTblMapTblNo, no);
				DataTable t = table(aDataset, no, flds);
				SortedDictionary<int, SortedDictionary<int, string>> recs;
				if (!f.tables.TryGetValue(no, out recs))
				{
					continue;
				}

				t.BeginLoadData();
				foreach (KeyValuePair<int, SortedDictionary<int, string>> r in recs)
				{
					object[] vals = new object[t.Columns.Count];
					vals[t.Columns[RecColumn].Ordinal] = r.Key;
					foreach (VF_FileDef d in flds.Values)
					{
						string text;
						vals[t.Columns[d.sFldName].Ordinal] = toValue(d, r.Value.TryGetValue(d.iFldNo, out text) ? text : d.sFldDefValue);
					}
					t.LoadDataRow(vals, true);
				}
				t.EndLoadData();
			}
		}

		// The table named by the number, made (or completed) with the key iRec and the fields.
		private static DataTable table(DataSet aDataset, int aNo, SortedList<int, VF_FileDef> aFlds)
		{
			string name = aNo.ToString(Inv);
			DataTable t = aDataset.Tables.Contains(name) ? aDataset.Tables[name] : aDataset.Tables.Add(name);
			if (!t.Columns.Contains(RecColumn))
			{
				DataColumn c = t.Columns.Add(RecColumn, typeof(int));
				c.AutoIncrement = true;
				c.AutoIncrementSeed = -1;	// rows added by the caller get numbers on saving
				c.AutoIncrementStep = -1;
				t.PrimaryKey = new DataColumn[] { c };
			}
			foreach (VF_FileDef d in aFlds.Values)
			{
				if (!t.Columns.Contains(d.sFldName))
				{
					t.Columns.Add(d.sFldName, toValue(d, "").GetType()).DefaultValue = toValue(d, d.sFldDefValue);
				}
			}
			return t;
		}

		// Writes one changed row into the records of its table; returns the error, or null.
		private static string saveRow(DataRow aRow, SortedList<int, VF_FileDef> aFlds, SortedDictionary<int, SortedDictionary<int, string>> aRecs)
		{
			DataTable t = aRow.Table;
			int rec;
			if (aRow.RowState == DataRowState.Added)
			{
				rec = 1;
				foreach (int r in aRecs.Keys)
				{
					rec = r + 1;
				}
				aRecs.Add(rec, new SortedDictionary<int, string>());
				if (t.Columns.Contains(RecColumn))
				{
					aRow[RecColumn] = rec;
				}
			}
			else
			{
				DataRowVersion v = aRow.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
				if (!t.Columns.Contains(RecColumn) || aRow[RecColumn, v] == DBNull.Value
					|| !aRecs.ContainsKey(Convert.ToInt32(aRow[RecColumn, v], Inv)))
				{
					return "The record of this row is not in the data file";
				}
				rec = Convert.ToInt32(aRow[RecColumn, v], Inv);
				if (aRow.RowState == DataRowState.Deleted)
				{
					aRecs.Remove(rec);
					return null;
				}
			}

			SortedDictionary<int, string> vals = aRecs[rec];
			foreach (VF_FileDef d in aFlds.Values)
			{
				if (!t.Columns.Contains(d.sFldName))
				{
					continue;	// keeps what the file holds
				}
				string text = toText(d, aRow[d.sFldName]);
				if (text == toText(d, toValue(d, d.sFldDefValue)))
				{
					vals.Remove(d.iFldNo);
				}
				else
				{
					vals[d.iFldNo] = text;
				}
			}
			return null;
		}

		private static DevDefs getDefs(string aDevName)
		{
			DevDefs d = (DevDefs)devDefs[aDevName];
			if (d == null)
			{
				throw new VFException("No file definitions loaded for " + aDevName, VF_Error.tblDefFrmt);
			}
			return d;
		}

		private static SortedList<int, VF_FileDef> typeFields(DevDefs aDefs, VFile f, int aTblMapTblNo, int aTblNo)
		{
			string type;
			int typeNo;
			if (!f.table(aTblMapTblNo)[aTblNo].TryGetValue(MapTypeField, out type)
				|| !int.TryParse(type, NumberStyles.Integer, Inv, out typeNo))
			{
				throw new VFException("The map gives no type for table " + aTblNo, VF_Error.tblMapTblFrmt);
			}
			SortedList<int, VF_FileDef> flds;
			if (!aDefs.types.TryGetValue(typeNo, out flds))
			{
				throw new VFException("Table type " + typeNo + " is not defined", VF_Error.tblTypeNotFnd);
			}
			return flds;
		}

		//-----------------------------------
		private static object toValue(VF_FileDef d, string aText)
		{
			aText = aText ?? "";
			try
			{
				switch (kind(d))
				{
					case 'I':
						return aText.Length == 0 ? 0 : int.Parse(aText, NumberStyles.Integer, Inv);
					case 'D':
						return aText.Length == 0 ? 0.0 : double.Parse(aText, NumberStyles.Float, Inv);
					default:
						return aText;
				}
			}
			catch (FormatException e)
			{
				throw new VFException("Field " + d.sFldName + " cannot hold " + aText, VF_Error.fldDataType, e);
			}
			catch (OverflowException e)
			{
				throw new VFException("Field " + d.sFldName + " cannot hold " + aText, VF_Error.fldDataType, e);
			}
		}

		private static string toText(VF_FileDef d, object aValue)
		{
			if (aValue == null || aValue == DBNull.Value)
			{
				aValue = toValue(d, d.sFldDefValue);
			}
			switch (kind(d))
			{
				case 'I':
					return Convert.ToInt32(aValue, Inv).ToString(Inv);
				case 'D':
					return Convert.ToDouble(aValue, Inv).ToString("R", Inv);
				default:
					return Convert.ToString(aValue, Inv);
			}
		}

		private static char kind(VF_FileDef d)
		{
			char k = string.IsNullOrEmpty(d.sFldFormat) ? ' ' : char.ToUpperInvariant(d.sFldFormat[0]);
			if (k != 'I' && k != 'D' && k != 'S')
			{
				throw new VFException("Unknown format " + d.sFldFormat + " of field " + d.sFldName, VF_Error.fldDataType);
			}
			return k;
		}
		#endregion
	}
}
