using System;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Collections;

using dmiFileLock;
using dmiZip;
using fendeNex.mibeMex;

namespace vfDefragerLib
{
	public class defragerlib : IDisposable
	{
		private dmiFileLock.filelock	dfilelock;
		private flock					dlock;		//held from the read to the save of a text file
		private dmiZip.zip				dzip;
		
		private string[]				inputCursor;
		private ArrayList				outCursor;

		//-----------------------------------
		public defragerlib()
		{
			dzip = new zip(10, 100, true);
			dfilelock = new filelock();
		}

		//-----------------------------------
		public defragerlib(int adummy)
		{
		}

		#region IDisposable
		public void Dispose()
		{
			if(null != dzip)
			{
				dzip.Dispose();
			}
			dzip=null;
			dfilelock=null;
		}//Dispose
		#endregion

		//-----------------------------------
		public void defrag(string zipfile, string datafile, string password)
		{
			try
			{
				loadDataFile(zipfile, datafile, password, false);
				
				run();

				save(zipfile, datafile, password);
			}
			catch(Exception e)
			{
				if(null != dlock)
				{
					dfilelock.releaselock(dlock);
					dlock = null;
				}
				// Rewrapping keeps the inner message and keeps the original exception as the inner
				// one.
				throw new Exception(e.Message, e);
			}
		}
		
		//-----------------------------------
		public string[] defrag(string zipfile, string datafile, string password, zip azp, filelock aflk)
		{
			// The caller's zip and lock become fields. A later Dispose disposes that zip too.
			dzip      = azp;
			dfilelock = aflk;

			try
			{
				loadDataFile(zipfile, datafile, password, true);
				
				run();
			}
			catch(Exception e)
			{
				throw new Exception(e.Message, e);
			}
			
			// This overload returns the compacted lines and never saves them.
			return (string[])outCursor.ToArray(typeof(string));
		}



		#region Methods
		//-----------------------------------
		private void loadDataFile(string zipfile, string datafile, string password, bool aClose)
		{
			if(null != zipfile)
			{
				try
				{
					inputCursor = dzip.unzipFile(zipfile, password, datafile, aClose);
				}
				catch(Exception e)
				{
					throw new Exception("Could not unzip file in defrager.", e);
				}
			}
			else
			{
				flock lock1 = null;

				try
				{
					lock1 = getfilelock(datafile);
				}
				catch(Exception e)
				{
					if(null != lock1)
					{
						dfilelock.releaselock(lock1);
					}

					throw new Exception("Could Not Lock File in defrager.", e);
				}

				try
				{
					inputCursor = (string[])util.textRead(datafile, 20000, 0).ToArray(typeof(string));
				}
				catch(Exception e)
				{
					dfilelock.releaselock(lock1);
					throw new Exception("Could Not Read File in defrager.", e);
				}

				// Without aClose the lock is kept for the save, so no other writer comes between
				// the read and the write.
				if(aClose)
					dfilelock.releaselock(lock1);
				else
					dlock = lock1;
			}
		}

		//-----------------------------------
		private void run()
		{
			ArrayList StartIndex = loadStartIndex();
			ArrayList TableIndex = new ArrayList(StartIndex.Count);

			iiPair curIndex;

			bool recordFound = false;
			int stindex = 0;
			int iend, last_iRec;
			int iOldIndex = 0;

			//unknown table/recovery comlumn---refrain ---for concorrent updates in imm/hierarchies
			string pRefrain = 
				"99Hmmm, fileds of this record have default values ...";

			try
			{
				// The first line is carried over as the header count. If it is not numeric, "0" is
				// written instead.
				int fileC = Convert.ToInt32(inputCursor[0]);
				outCursor = new ArrayList(inputCursor.Length);
				outCursor.Add(fileC.ToString());
			}
			catch(System.FormatException)
			{
				outCursor = new ArrayList(inputCursor.Length + 1);
				outCursor.Add("0");
			}


			// Runs one pass more than there are tables. The extra pass uses a dummy pair (0, 0) so
			// that the rows gathered for the last real table get flushed.
			while(stindex <= StartIndex.Count)	//note *Count = number of tables + 1
			{
				//if last table (dummy atempt) fake a new one
				curIndex = stindex == StartIndex.Count?
						new iiPair(0, 0):
						(iiPair)StartIndex[stindex];

				// On the first pass this seeds iOldIndex with the first table's index. That sends
				// the pass to the gathering branch instead of flushing an empty TableIndex.
				iOldIndex = stindex == 0? curIndex.i1:iOldIndex;

				// The flush branch does not advance stindex. The next pass revisits the same
				// StartIndex entry, which now matches iOldIndex, and gathers its rows.
				if(curIndex.i1 != iOldIndex)//last one is also dummy
			    {
					TableIndex.Sort();

					//multiple records/palce holders on one iRec
					//iRec holding account = iRec holding pRefrain
					//remove/ignore pRefrain entrys --> i.e. recovery columns
					for(int i = TableIndex.Count-1; i >0; i--)
					{
						//recovery column
						isPair cur = (isPair)TableIndex[i];
						//recovery column 
						if(cur.s == pRefrain
							&& cur.i == ((isPair)TableIndex[i-1]).i)
							TableIndex.RemoveAt(i);
					}//i > 0 
				

					//Table name sits on loadStartIndex iIndex
					//output iIndex
					outCursor.Add("T"+Convert.ToString(
						iOldIndex, CultureInfo.InvariantCulture));

					//output column records
					last_iRec = 0;

					for(int i = 0; i < TableIndex.Count; i++)
					{
						isPair curT = (isPair)TableIndex[i];
	
						//row start
						if(curT.i != last_iRec)
							outCursor.Add("R" 
								+ Convert.ToString(curT.i, 
									CultureInfo.InvariantCulture));

						//value non empty
						//put none empty to avoid re-writing default/empty column values
						if(curT.s != pRefrain)
							outCursor.Add(curT.s);

						last_iRec = curT.i;
					}

					TableIndex.Clear();

					iOldIndex = curIndex.i1;//update end
			    }
			    else
			    {
					//find records and create first TableIndex
					//first record has index  R0/2/1  !! very basic packaging
					last_iRec =  0;
					recordFound = true; 

					// Scanning starts on the line after the table's "T" line and ends at the next
					// "T" or at the end of the input.
					iend = curIndex.i2 + 1;

					while(iend < inputCursor.Length && recordFound != false)
					{
				        string strtest = inputCursor[iend];
						// Empty lines are skipped because indexing their first character would
						// throw.
						if(strtest.Length == 0)
						{
							iend++;
							continue;
						}
						switch(strtest[0])
						{
							case 'T':
								//recordFound = false breaks out !
								recordFound = false;
								break;
							case 'R':
								try
								{
									last_iRec = Convert.ToInt32(
										strtest.Substring(1), 
											CultureInfo.InvariantCulture);
									//removed Int32.Parse on 2012-05-23
									//since everything become default in VFview
									strtest = inputCursor[iend+1];
					
									//problem is that a previous record may not have 020 ending!
									//that result in an indexOutOfrange exeption since were at the end already!
									if(strtest[0] == 'T' || strtest[0] == 'R')//sometimes usless
									{
										TableIndex.Add(new isPair(last_iRec, pRefrain));
									}

								}
								//need to take care of the row index on last column of table!.
								catch(ArgumentException)
								{
									//don't forget to write back (to sort output later)
									TableIndex.Add(
										new isPair(last_iRec, pRefrain));
								}
								catch(IndexOutOfRangeException)
								{
									//don't forget to write back (to sort output later)
									//this should be the end of table switch to next table
									TableIndex.Add(
										new isPair(last_iRec, pRefrain));
								}
								break;
							case 'S':
							default:
								//throw exception
								if(last_iRec == 0)
								{
									// A value line before any "R" in the table has no row to
									// belong to, so the input is rejected.
									throw new VFException("format error in inputCursor", VF_Error.vtclFileFrmt);
								}
								TableIndex.Add(
									new isPair(last_iRec, strtest));
								break;
						}//switch
						iend++;
					}//while

					stindex++;//go to next table
				}//else block
			}//while loadStartIndex

			outCursor.TrimToSize();
		}//run


		//-----------------------------------
		private void save(string zipfile, string datafile, string password)
		{
			string[] OutFile = null;

			if(null != outCursor)
			{
				OutFile = (string[])outCursor.ToArray(typeof(string));

				if(null != zipfile)
				{
					try
					{
						dzip.zipToFile(zipfile, password, datafile, OutFile, false);
					}
					catch(Exception e)
					{
						throw new Exception("Error on Defrag Save", e);
					}
				}
				else
				{
					flock lck = dlock;	//taken for the read in loadDataFile
					dlock = null;

					try
					{
						util.textWrite(
							OutFile, datafile);//vfTable constructor
					}
					catch(Exception e)
					{
						dfilelock.releaselock(lck);
						throw new Exception(
							e.Message 
							+ "---Call From Defrag.save", e);
					}

					dfilelock.releaselock(lck);
				}
			}
		}//save


		//-------------------------------------------------
		private flock getfilelock(string alockfile)
		{
			int i = 0;
			flock cur = null;
			//lock inf file 
			while(i < 3)
			{
				try
				{
					cur = dfilelock.getlock(alockfile);
				}
				catch(DmiFileLockException)
				{
					i++;
					continue;
				}

				break;
			}//while i < 3

			if(cur == null)
			{
				throw new DmiFileLockException();
			}

			return cur;
		}

		
		//-----------------------------------
		//report inIndex/Byte position in array - cursor
		private ArrayList loadStartIndex()
		{
			ArrayList Index = new ArrayList();
			int inIndex;

			for(int i = 0; i < inputCursor.Length; i++)
			{
				// The length test keeps empty lines from throwing on the first-character check.
				if(inputCursor[i].Length > 0 
					&& inputCursor[i][0] == 'T')//string index can out of bounds !
				{
					inIndex = i;
					int iIndex = Convert.ToInt32(
						inputCursor[i].Substring(1), 
						CultureInfo.InvariantCulture);
					//removed Int32.Parse on 2012-05-23
					//since everything become default in VFview
					Index.Add(new iiPair(iIndex, inIndex));
				}
			}
			// Tables are processed in the order of this sort, not in file order, so output tables
			// come out regrouped.
			Index.Sort();
			return Index;
		}//loadStartIndex
		#endregion

	}//class defragerlib
}//ns
