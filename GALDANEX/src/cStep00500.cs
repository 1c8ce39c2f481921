using System;
using System.Data;
using System.Windows;

namespace GALDANEX
{
    class cStep00500
    {
        cConfiguration UC;
        Form1Main ParentForm;
        int FileNumber = -1;
        string lcval = "";
        string lcdate = "";
        bool ErrorsDetected;

        // Constructors
        public cStep00500(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        /// <summary>
        /// TextFile and FpS are accepted only to match the shape of the other steps and are not
        /// used here.
        /// </summary>
        public String Go(int fileNumber, ref String TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;

            // Works in place on the shared tbltemp1 rows, so every later step that reads these
            // date columns sees the dashed form.
            DataSet tblDataSet = App.Data.LoadTblsDataSet;
            DataTable tbltemp1 = tblDataSet.Tables["tbltemp1"];

            // Empty fields are skipped and stay empty, so a missing date is never turned into a
            // bare "--".
            foreach (DataRow drtemp1 in tbltemp1.Rows)
            {
                ParentForm.DoProgressBar2(tbltemp1.Rows.IndexOf(drtemp1), tbltemp1.Rows.Count);  
                // Convert hotdt field into mm-dd-yyyy (like much of the rest of QUAMERA)
                if (drtemp1["hotdt"].ToString() != "")
                {
                    lcval = drtemp1["hotdt"].ToString().Trim();
                    // Assumes an eight-character mmddyyyy value, so "03152019" becomes
                    // "03-15-2019". A shorter or already dashed value is split at the same offsets
                    // and is not checked here.
                    drtemp1["hotdt"] = App.TPSSubstring(lcval, 0, 2) + "-" + App.TPSSubstring(lcval, 2, 2) + "-" + App.TPSSubstring(lcval, 4, 4);

                }
                // Convert accintdt field into mm-dd-yyyy (like much of the rest of QUAMERA)
                if (drtemp1["accintdt"].ToString() != "")
                {
                    lcval = drtemp1["accintdt"].ToString().Trim();
                    drtemp1["accintdt"] = App.TPSSubstring(lcval, 0, 2) + "-" + App.TPSSubstring(lcval, 2, 2) + "-" + App.TPSSubstring(lcval, 4, 4);
                }
                // Convert csed field into mm-dd-yyyy (like much of the rest of QUAMERA)
                if (drtemp1["csed"].ToString() != "")
                {
                    lcval = drtemp1["csed"].ToString().Trim();
                    drtemp1["csed"] = App.TPSSubstring(lcval, 0, 2) + "-" + App.TPSSubstring(lcval, 2, 2) + "-" + App.TPSSubstring(lcval, 4, 4);
                }
                // Convert accpendt field into mm-dd-yyyy (like much of the rest of QUAMERA)
                if (drtemp1["accpendt"].ToString() != "")
                {
                    lcval = drtemp1["accpendt"].ToString().Trim();
                    drtemp1["accpendt"] = App.TPSSubstring(lcval, 0, 2) + "-" + App.TPSSubstring(lcval, 2, 2) + "-" + App.TPSSubstring(lcval, 4, 4);
                }
                // Convert rsed field into mm-dd-yyyy (like much of the rest of QUAMERA)
                if (drtemp1["rsed"].ToString() != "")
                {
                    lcval = drtemp1["rsed"].ToString().Trim();
                    drtemp1["rsed"] = App.TPSSubstring(lcval, 0, 2) + "-" + App.TPSSubstring(lcval, 2, 2) + "-" + App.TPSSubstring(lcval, 4, 4);
                }
                // Convert ased field into mm-dd-yyyy (like much of the rest of QUAMERA)
                if (drtemp1["ased"].ToString() != "")
                {
                    lcval = drtemp1["ased"].ToString().Trim();
                    drtemp1["ased"] = App.TPSSubstring(lcval, 0, 2) + "-" + App.TPSSubstring(lcval, 2, 2) + "-" + App.TPSSubstring(lcval, 4, 4);
                }
            }
            // Nothing in this step sets ErrorsDetected, so it always returns "OK".
            if (ErrorsDetected) return "Stop"; else return "OK";
        }
    }
}
