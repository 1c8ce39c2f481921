/*
 * Holds one set of settings and figures as public fields with starting values, and has no methods
 * or checks, so any caller can read or change any field in any order.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
namespace InterestNet
{
    public sealed class QFState
    {
        public int JurCD = 1;
        public int IntNo = 1001;
        public DateTime StartDate = DateTime.Today;
        /// <summary>
        /// EndDate starts one day after today, so a new instance begins with a one-day span from
        /// StartDate.
        /// </summary>
        public DateTime EndDate = DateTime.Today.AddDays(1.0);
        public double Amount;
        public bool HotOn;
        public bool GATTon = true;
        public double GATTAmount = 10000.0;
        public DateTime GATTDate = new DateTime(1995, 1, 1);
        public int GATTMeth = 1;
        public bool HotReset;
        public double HotAmount = 100000.0;
        public DateTime HotDate = new DateTime(1991, 1, 1);
        public int HotMeth = 3;
        /// <summary>
        /// HotDate2 is set explicitly to DateTime.MinValue, which is also what OtherDate holds by
        /// default.
        /// </summary>
        public DateTime HotDate2 = DateTime.MinValue;
        public int TaxYear;
        public int TaxMonth;
        public DateTime OtherDate;
        public double DefInt;
        public double OverPayInt;
        public double Principle;
        public double Total;
        public double UnderPay;
        public double OverPay;
        public double TaxMot;
        public double UnderPayLC;
        public double OverPayLC;
        public double TaxMotLC;
        public bool ReportEnabled;

    }
}
