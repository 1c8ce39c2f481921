// An object to hold all the typed data sets for one file and the ID of that file

namespace InterestNet
{
    using System;

    /// <summary>
    /// Class that holds all the data for one file
    /// </summary>
    public class FileDataAndID
    {

        //--- General data for file
        public TypedDataSets.dsGeneral genaral;

        //--- Module data for file
        public TypedDataSets.dsModule module;

        // proc data 2.23.6 10/23/2003
        public TypedDataSets.dsProc proc;

        // Customer Info 
        public TypedDataSets.CustInt CustIn;

        /// <summary>
        /// Identifies which open file these datasets belong to.
        /// </summary>
        public int fileID;

        //2.24.0 Penalty Est Payments 1/13/2004
        public TypedDataSets.dsPenEstPayCorp EstPayCorp;
        /// <summary>
        /// The penalty estimated-payment data is held in two datasets, one for corporations and one
        /// for individuals.
        /// </summary>
        public TypedDataSets.dsPenEstPayInd EstPayInd;
        //2.23.5 Extended Penalty 04/17/2003
        public TypedDataSets.dsPenFraud PenFraud;
        public TypedDataSets.dsPenFTD PenFTD;   
        public TypedDataSets.dsPenFTFP PenFTFP;
        // 2.24.0 QuickCalc file 1/13/2004
        public TypedDataSets.dsQuickCalc QuickCalc;

        // analytics tables - IN 6.2
        public TypedDataSets.dsAcctAnal AcctAnal;

        // file path: C:\PP-XXXX\Data\pathname\file.ext
        public System.String filePath;

        /// <summary>
        /// Releases every dataset this object holds. Any field still null is skipped, so this works
        /// on a partly loaded file. The fields are not cleared afterwards, so the object should not
        /// be used again once this has run.
        /// </summary>
        public void DisposeAll()
        {
            if (this.genaral != null) this.genaral.Dispose();
            if (this.module != null) this.module.Dispose();            
            if (this.proc != null) this.proc.Dispose();
            if (this.CustIn != null) this.CustIn.Dispose();
            if (this.EstPayCorp != null) this.EstPayCorp.Dispose();
            if (this.EstPayInd != null) this.EstPayInd.Dispose();
            if (this.PenFraud != null) this.PenFraud.Dispose();
            if (this.PenFTD != null) this.PenFTD.Dispose();
            if (this.PenFTFP != null) this.PenFTFP.Dispose();
            if (this.QuickCalc != null) this.QuickCalc.Dispose();
            if (this.AcctAnal != null) this.AcctAnal.Dispose();
        }
    }
}
