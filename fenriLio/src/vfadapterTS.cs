/*
 * Wraps the static VertFileTS routines in an object that holds the device name, table-map number,
 * archive and file names, and password, so callers pass only datasets, table numbers and a loop
 * counter. Building the object loads the file definitions. daFill recovers from fragmentation
 * errors by defragmenting the archive and rebuilding the tables. Other failures are rewrapped with
 * the method name.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Data;

namespace fenriLio
{
	[Serializable]
	public class vfadapterTS
	{
		private string devName;
		private int tblMapTblNo;
		private string mZipFile;
		private string mFile;
		private string mPassWord;
		/// <summary>
		/// Passed to SaveChangeToDataFile by daUpdate; the constructor sets it to true.
		/// </summary>
		private bool mOnError;

		public bool ContinueUpdateOnError
		{
			get { return mOnError; } 
			set { mOnError = value; }
		}

		public vfadapterTS(string aDevName, string aDefName, int aDefTblNo, string aZipFileName, string aPassWord, string aFileName, int aTblMapNo, string aRemoteObjAddr)
		{
			devName = aDevName;
			tblMapTblNo = aTblMapNo;
			mZipFile = aZipFileName;
			mFile = aFileName;
			mPassWord = aPassWord;
			mOnError = true;
			VertFileTS a = new VertFileTS();
			// Loads definitions on each construction using the definition name and number, not
			// aTblMapNo.
			VertFileTS.LoadFileDefs(devName,aDefTblNo, aDefName);
		}

		public static void daCreateFile(string aPath, string aPassword, params string[] aNames)
		{
			if (aNames != null)			// if names are given, the files are assigned those names
				VertFileTS.createFile(aPath,aPassword,aNames);
			else
				VertFileTS.createFile(aPath);
		}

		public void daFill(DataSet aDataset, ArrayList aTblNo, ref int aLoop)
		{
			try
			{
				VertFileTS.LoadTables(aDataset, aTblNo, tblMapTblNo, mZipFile, mFile, mPassWord, devName, ref aLoop);
			}
			catch (fendeNex.mibeMex.VFException ex)
			{
				// Only these two codes are treated as recoverable, and any other VFException is
				// rewrapped below. That rethrow happens inside a catch clause, so the later catch
				// (Exception) does not wrap it a second time.
				if (ex.Value == fendeNex.mibeMex.VF_Error.isFragmented || ex.Value == fendeNex.mibeMex.VF_Error.notLoopIndicator)
				{

					dmiZip.zip aZip = null;
					dmiFileLock.filelock aLock = null;

					// The defragmenter gets its zip and lock objects from VertFileTS.
					VertFileTS.getMembers(ref aZip, ref aLock);

					vfDefragerLib.defragerlib aDefrag = new vfDefragerLib.defragerlib(0);
					try
					{
						// defrag returns a list of files that buildTables reads into aDataset, and
						// aLoop is then set to 0.
						string[] aErrFile = aDefrag.defrag(mZipFile, mFile, mPassWord,aZip, aLock);
						VertFileTS.buildTables(tblMapTblNo, aTblNo, aErrFile, aDataset, devName);
						aLoop = 0;
					}
					catch (Exception ex2)
					{
						throw new Exception("In daFill---" + ex2.Message, ex2);
					}

				}
				else
					throw new Exception("In daFill---" + ex.Message, ex);
			}
			catch (Exception ex)
			{
				throw new Exception("In daFill---" + ex.Message, ex);
			}
		}

		public DataSet daUpdate(DataSet aChange, bool aCreate, ref int aLoop)
		{

			DataSet a = null;
			// A null change set, or one with no tables, skips the save and returns null.
			if (aChange != null && aChange.Tables.Count > 0)
			{
				try
				{
					a = VertFileTS.SaveChangeToDataFile(aChange, mZipFile, mFile, mPassWord, devName, mOnError, aCreate, tblMapTblNo, ref aLoop);
				}
				catch (Exception ex)
				{
					Trace.Write("In daUpdate --- " + ex.Message + "---" + ex.StackTrace);
					throw new Exception("In daUpdate",ex);
				}
			}
			return a;
		}

		public DataSet daAddTables(int[] aTableNo,int[] aTableTypeNo, bool aCreate, ref int aLoop)
		{
			DataSet a = null;
			if (aTableNo != null && aTableNo.Length > 0)
			{
				try
				{
					a = VertFileTS.AddTable(aTableNo, aTableTypeNo, tblMapTblNo, mZipFile, mFile, mPassWord, devName, aCreate, ref aLoop);
				}
				catch (Exception ex)
				{
					Trace.Write("In daAddTables --- " + ex.Message + "---" + ex.StackTrace);
					throw new Exception("In daAddTables",ex);
				}
			}
			return a;
		}


		public int[] daAddTables(int[] aTableNo, int[] aTableTypeNo,int aTableNoCeiling)
		{
			return null;
		}


		public DataSet daDropTables(int[] aTableNo, bool aCreate, ref int aLoop)
		{
			DataSet a = null;
			if (aTableNo != null && aTableNo.Length > 0)
			{
				// Unlike the other operations, failures here are not traced or wrapped and reach
				// the caller as thrown.
				a = VertFileTS.DeleteTbl(aTableNo, tblMapTblNo, mZipFile, mFile, mPassWord, devName, aCreate, ref aLoop);
			}
			return a;
		}
			
	}
}
