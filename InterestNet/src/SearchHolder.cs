/*
 * Holds search criteria as plain get/set properties over private fields, with no validation or
 * logic, so each value is simply whatever the caller last assigned.
 */
using System;
using System.Collections.Generic;

namespace InterestNet
{
	public sealed class SearchHolder
	{

		private double _amount;
		private double _variance;
		private bool _positive;
		private bool _negitive;
		private bool _allDates;
        /// <summary>
        /// FromDate and ToDate are plain integers, and nothing here keeps FromDate at or below
        /// ToDate or ties either one to AllDates.
        /// </summary>
        private int _fromDate;
        private int _toDate;
        private bool _adjustmentDateOnly;

        private bool _allTranCodes;
        private bool _allJurisdictions;

        /// <summary>
        /// Both lists start as null because nothing here creates them; Jurs and TranCodes hand out
        /// and take these same list objects, so a caller's changes to a returned list show up in
        /// this holder.
        /// </summary>
        private List<Int32> _jurs;
        private List<Int32> _tranCodes;
        private int _mod;
        private int _txn;


        public double Amount
		{
			get { return _amount; }
            set { _amount = value; }
		}

		public double Variance
		{
			get { return _variance; }
            set { _variance = value; }
		}

		public bool Positve
		{
			get { return _positive; }
			set { _positive = value; }
		}

		public bool Negitive
		{
			get { return _negitive; }
			set { _negitive = value; }
		}

		public bool AllDates
		{
			get { return _allDates; }
			set { _allDates = value; }
		}

        public int FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public int ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

        public bool AdjustmentDateOnly
        {
            get { return _adjustmentDateOnly; }
            set { _adjustmentDateOnly = value; }
        }

        public bool AllTranCodes
        {
            get { return _allTranCodes; }
            set { _allTranCodes = value; }
        }

        public bool AllJurisdictions
        {
            get { return _allJurisdictions; }
            set { _allJurisdictions = value; }
        }

        public List<Int32> TranCodes
        {
            get { return _tranCodes; }
            set { _tranCodes = value; }
        }

        public List<Int32> Jurs
        {
            get { return _jurs; }
            set { _jurs = value; }
        }

        public int ModNoSelected
        {
            get { return _mod; }
            set { _mod = value; }
        }

        public int TxnSelected
        {
            get { return _txn; }
            set { _txn = value; }
        }

		/// <summary>
		/// Leaves every field at its default: numbers 0, flags false and lists null.
		/// </summary>
		public SearchHolder()
		{
		}
	}
}
