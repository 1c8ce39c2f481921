using System;
using System.Data;
using System.Collections;

namespace InterestNet
{
	/// <summary>
	/// Summary description for RNG.
	/// </summary>
	public sealed class RNG : IDisposable
	{
		private DataTable mTable;
		private string mField;
		private int mCurrent;
		private int mLower;
		private int mUpper;
		
		private ArrayList mRNs;
	
		private bool disposed = false;
		private int mSize;

		
		//
		// Constructor. Used when inserting.
		//
		public RNG(int asz, int alow, int aupp, DataTable atbl, string afld)
		{
			// Rejects a zero batch size and an empty range; values are drawn from mLower up to but
			// not including mUpper.
			if (asz == 0 || aupp <= alow)
			{
				throw new RNGException("invalid input to RNG");
			}
			
			mTable = atbl;
			mField = afld;
			mSize = asz;
			mLower = alow;
			mUpper = aupp;
			
			//
			// Create an ArrayList object.
			// The RN's will be stored in this object.
			//
			mRNs = new ArrayList(asz);
			mCurrent = 0;
		}
		
		
		//
		// Constructor. Used when updating.
		//
		public RNG(int alow, int aupp, DataTable atbl, string afld)
		{
			// This constructor leaves the list unset, so setSize must be called before getNo.
			if (aupp <= alow)
			{
				
				throw new RNGException("invalid input to RNG");				
			}
			
			mTable = atbl;
			mField = afld;
			mLower = alow;
			mUpper = aupp;
		}
		
		
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		
		//
		// Free the resources.
		//
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// The table passed in is disposed with this object, so callers must not use it
					// afterwards.
					if (mTable != null)
					{
						mTable.Dispose();
					}
				}
                disposed = true;
			}
		}
		
		//
		// Destructor.
		//
		~RNG()
		{
			Dispose(false);
		}
		
		//
		// set the size - used when not set in the constructor.
		//
		public void setSize(int asz)
		{
			if (asz == 0)
			{
				throw new RNGException("invalid input to RNG");
			}
			
			// Replaces the list, so numbers not yet handed out are discarded.
			mSize = asz;
			mRNs = new ArrayList(asz);
			mCurrent = 0;
		}
		
		
		//
		// Get a number.
		//
		public int getNo()
		{
			//
			// This segment generates the RNs.
			if (mCurrent == mRNs.Count)	// check if all RNs have been assigned
			{
				// Repeat the following steps until we obtain
				// at least 1 number.
				//
				mRNs.Clear();
				// The range must hold at least one value not already in the column, or this loop
				// never ends.
				while (mRNs.Count == 0)
				{
					//				
					// generate mSize random numbers within (mLower, mUpper)
					// using the Random class.
					//		
					GetRandSet();
					
					//
					// remove duplicates if any
					//
					RemoveDups();
					
					//
					// make sure the numbers have not been previously assigned.
					//
					if (mTable != null && mField != null)
					{	
						RemoveUsed();
					}
				}
				// Numbers from an earlier batch are excluded only if they were written to the
				// column before this refill; otherwise they can be issued again.
				mCurrent = 0;
			}
			return (int) mRNs[mCurrent++];
		}
		
		//
		// Reset the RNs.
		//
		public void reset()
		{
			mRNs.Clear();
			mCurrent = 0;
		}
		
		//
		// getRandSet generates n random numbers and stores them
		// into the datastructure. Uses the Random class.
		//
		private void GetRandSet()
		{
			//
			// Create an instance of the Random Class.
			//
			Random r = new Random();
			r = new Random(r.Next());

			//
			// Generate the random number, size times.
			// Store the RNs in the ArrayList.
			//
			for (int i=0; i < mSize; i++)
			{
				// The upper bound is exclusive: with mLower 1 and mUpper 5 the values are 1 to 4.
				mRNs.Add(r.Next(mLower, mUpper));
			}
		}
		
		//
		// Remove Duplicates.
		//
		private void RemoveDups()
		{
			//
			// You cannot remove duplicates if only 1 or no RNs are set.
			//
			if (mRNs.Count == 0 || mRNs.Count == 1) 
			{
				return;
			}
			
			//
			// This Temporary ArrayList stores non-duplicates.
			//
			ArrayList tempArray = new ArrayList(mRNs.Count);
			// Walks backwards so RemoveAt does not shift unvisited items; the last occurrence is
			// kept, so [3, 7, 3] becomes [7, 3].
			for (int i = mRNs.Count-1; i >= 0 ; i--)
			{
				//
				// Check for duplicates. If so-remove them. To do this, we
				// check with the Temporary ArrayList.
				//
				if (tempArray.Contains(mRNs[i]))
				{
					mRNs.RemoveAt(i);	// remove the duplicate.
				}
				else
				{
					tempArray.Add(mRNs[i]);
				}
			}
			
		}
		
		
		//
		// make sure none of the random numbers generated are a part of
		// previously assigned numbers.
		//
		private void RemoveUsed()
		{
			//
			// This is a Collection and stores key,value pairs. The search is
			// done on keys. In this case the search is on the random number.
			//
			Hashtable tempTable = new Hashtable();
			
			//
			// Populate the table. 
			//
			for(int i=0; i < mTable.Rows.Count; i++)
			{
				// Reading a field of a deleted row throws DeletedRowInaccessibleException, so
				// those rows are skipped.
				if (mTable.Rows[i].RowState != DataRowState.Deleted)
				{
					// Only the keys matter; the stored value is never read.
					tempTable[mTable.Rows[i][mField]] = 1;
				}
			}
			
			//Return if there are no rows in the table
			if(tempTable.Count == 0)
			{
				return;
			}
			
			// Only remove those numbers that are already in use (key search!).
			//
			for (int i = mRNs.Count-1; i>=0; i--)
			{
				// Keys are the boxed column values, so a match needs the column to hold Int32; a
				// boxed Int64 never equals a boxed Int32.
				if (tempTable.Contains(mRNs[i]))
				{	
					mRNs.RemoveAt(i);
				}
			}
		} // RemoveUsed
	} // class RNG
} // namespace
