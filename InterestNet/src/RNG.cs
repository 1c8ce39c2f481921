using System;
using System.Data;
using System.Collections;

namespace InterestNet
{
	/// <summary>
	/// Take one random number or a set of random numbers.
	/// Takes care that the numbers in the set are not repeated.
	/// If a boundary field and a database table and the
	/// associated field are supplied, ensures that the numbers have not
	/// been used. Returned from a pre-prepared array of numbers or
	/// a dynamic set of numbers that is generated as needed.
	/// </summary>
    public sealed class RNG
    {
		private System.Data.DataTable mTable;
		private string mField;
		private int mCurrent;
		private int mLower;
		private int mUpper;
		private ArrayList mRNs;
		private int mSize;

		/// <summary>
		/// Create a RNG with prepared array of numbers.
		/// Will not return DB existing values.
		/// Pass null/empty for Table/Field to by-pass DB check
		/// </summary>
		/// <param name="asz">size of set required</param>
		/// <param name="alow">lower boundary for rn</param>
		/// <param name="aupp">upper boundary for rn</param>
		/// <param name="atbl">table where reference values stored</param>
		/// <param name="afld">field in table where value stored</param>
        public RNG(int asz, int alow, int aupp, DataTable atbl, string afld)
        {
			// A negative size passes this check but makes the ArrayList constructor throw.
			if ((asz == 0) || (aupp <= alow))
			{
				throw new RNGException("invalid input to RNG");
			}
			mTable = atbl;
			mField = afld;
            mSize = asz;
			mLower = alow;
			mUpper = aupp;
			mRNs = new ArrayList(asz);
			mCurrent = 0;
		}

		/// <summary>
		/// Create a RNG with dynamic generation of values
		/// </summary>
		/// <param name="alow">lower boundary for rn</param>
		/// <param name="aupp">upper boundary for rn</param>
		/// <param name="atbl">table where reference values stored</param>
		/// <param name="afld">field in table where value stored</param>
        public RNG(int alow, int aupp, DataTable atbl, string afld)
        {
			// mRNs stays null here, so setSize must run before getNo.
			if (aupp <= alow)
			{
				throw new RNGException("invalid input to RNG");
			}
			mTable = atbl;
			mField = afld;
			mLower = alow;
			mUpper = aupp;
		}
        
		/// <summary>
		/// Set required size of set and initialise array. Must 
		/// be called before first call to getNo.
		/// </summary>
		/// <param name="asz">size of set</param>
        public void setSize(int asz)
        {
			if (asz == 0)
			{
				throw new RNGException("invalid input to RNG");
			}
			mSize = asz;
			mRNs = new ArrayList(asz);
			mCurrent = 0;
		}

		/// <summary>
		/// Get next number in the set - will repopulate the array if need be
		/// </summary>
		/// <returns>required number</returns>
        public int getNo()
        {
			// This compares with Count, not mSize, because dedupe and the table check can leave
			// fewer than mSize numbers.
			if (mCurrent == mRNs.Count)
			{
				// used em all - refetch
				mRNs.Clear();
				// Regenerates until at least one number survives, so this returns only once some
				// value in range is missing from the table.
				while (mRNs.Count == 0)
				{
					GetRandSet();
					RemoveDups();
                    if ((mTable != null) && (mField != null))
                    {
                        // remove numbers already used
                        RemoveUsed();
                    }
				}
				mCurrent = 0;
			}
			return (int)mRNs[mCurrent++];
		}

		/// <summary>
		/// Reset the whole array
		/// </summary>
        public void reset()
        {
			mRNs.Clear();
			mCurrent = 0;
		}

		// the core randomiser
        private void GetRandSet()
        {
			// load up an array of random numbers
			Random r = new Random();
			//  Seed the generator
			r = new Random(r.Next());
			// re-seeded with new seed will give better random numbers
			for (int i = 0; i < mSize; i++)
			{
				// The upper bound is exclusive: with alow 1 and aupp 10, values fall in 1..9.
				mRNs.Add(r.Next(mLower, mUpper));
			}
		}

		// check for and remove repeated numbers
        private void RemoveDups()
        {
			if ((mRNs.Count == 0) || (mRNs.Count == 1))
			{
				return;
			}

			ArrayList wSaved = new ArrayList(mRNs.Count);
			// Walks backwards so RemoveAt never shifts entries that are still to be visited. The
			// last occurrence of each value is kept.
			for(int i = mRNs.Count-1; i >= 0; i--)
			{
				if (wSaved.Contains(mRNs[i]))
				{
					mRNs.RemoveAt(i);
				}
                else
                {
                    wSaved.Add(mRNs[i]);
                }
			}
		}

		// remove any numbers that have already been used
        private void RemoveUsed()
        {
			Hashtable wSaved = new Hashtable();

			for (int i = 0; i < mTable.Rows.Count; i++)
			{
				// Reading a field of a deleted row throws, so those rows are skipped.
				if (mTable.Rows[i].RowState != DataRowState.Deleted)
				{
					wSaved[mTable.Rows[i][mField]] = 1;
				}
			}

			if (wSaved.Count != 0)
			{
				// go through and remove what's been used
				for (int i = mRNs.Count-1; i >= 0; i--)
				{
					// Boxed values match only when they have the same type, so the field must hold
					// Int32 values to be excluded.
					if (wSaved.Contains(mRNs[i]))
					{
						mRNs.RemoveAt(i);
					}
				}
			}
		}
	}
}
