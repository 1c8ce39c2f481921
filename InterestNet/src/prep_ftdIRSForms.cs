/*
 * Prepares the data for printing an IRS penalty form. PrepareData reads the form detail row, the
 * form general row and the liability and credit grid tables from the FTD penalty control on the
 * IntNetCtrls object. It then computes totals and a deposit type, and formats state, designee,
 * signer and paid preparer values into private strings. Finally it dispatches to Prep941, Prep943
 * or Prep945 by form type. Callers set PenNo before calling PrepareData, then read the dtDet,
 * dtROFT, dtROFT2 and dtVoucher tables and the PrintROFT and PrintVoucher flags.
 */
using System;
using System.Windows.Forms;

using System.Data;

using DMICustomMessageBox;
using FarPoint.Win.Spread;
using InterestNetSingleton;
using InterestRatesPlugInLib;
using dmiZip;

namespace InterestNet
{
    partial class prep_ftdIRSForms : IDisposable
    {

        private bool disposed = false;
        /// <summary>
        /// Report tables are exposed read-only through the dt properties; PrepareData sets _rptDet,
        /// _rptROFT and _rptVoucher to null before the form-specific step runs.
        /// </summary>
        private DataTable _rptDet;
        private DataTable _rptROFT;
        private DataTable _rptROFT2;
        private DataTable _rptVoucher;

        private IntNetCtrls _IC;
        private IntNetAppObj _ind;

        /// <summary>
        /// Selects the form type in PrepareData: 104001 maps to 941, 104002 maps to 943, and any
        /// other value maps to 945.
        /// </summary>
        private int _penNo;
        private TypedDataSets.dsPenFTD.PenFTDFormDetailRow _drFormDet;
        private TypedDataSets.dsPenFTD.PenFTDFormGeneralRow _drFormGen;

        private bool _printSchedule;
        private bool _printVoucher;

        /// <summary>
        /// FormType, TotLiab, TotCred and DepType are all set by PrepareData on each call.
        /// </summary>
        private int FormType;
        private double TotLiab;
        private double TotCred;

        private string DepType;

        /// <summary>
        /// The formatted values start blank, so a section that PrepareData skips leaves its boxes
        /// empty.
        /// </summary>
        private string StateCD1 = "";
        private string StateCD2 = "";
        private string DesgName = "";
        private string DesgPhoneAreaCode = "";
        private string DesgPhoneMain = "";
        private string DesgPin1 = "";
        private string DesgPin2 = "";
        private string DesgPin3 = "";
        private string DesgPin4 = "";
        private string DesgPin5 = "";
        /// <summary>
        /// Blank phone mask; it is kept whenever the stored signer phone is not exactly 10
        /// characters.
        /// </summary>
        private string SigPhone = " (    )     -";
        private string PPFirm = "";
        private string PPAddr = "";
        private string PPCityState = "";
        private string PPZip = "";
        private string PPEIN = "";
        private string PPPhone = " (    )     -";
        private string PPSSN = "";
        private string PPName = "";

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~prep_ftdIRSForms()
        {
            Dispose(false);
        }

        public prep_ftdIRSForms(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;
        }

        public int PenNo
        {
            set { _penNo = value; }
            get { return _penNo; }
        }

        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        public DataTable dtROFT
        {
            get { return _rptROFT; }
        }

        public DataTable dtROFT2
        {
            get { return _rptROFT2; }
        }

        public DataTable dtVoucher
        {
            get { return _rptVoucher; }
        }

        public bool PrintROFT
        {
            get { return _printSchedule; }
        }

        public bool PrintVoucher
        {
            get { return _printVoucher; }
        }

        /// <summary>
        /// Returns false after showing an error if there is no form detail row, or if the
        /// form-specific step fails; otherwise it returns true.
        /// </summary>
        public bool PrepareData()
        {

            if (_IC.FTDPenaltyGeneralCtrl.dtFTDFormDetail == null || _IC.FTDPenaltyGeneralCtrl.dtFTDFormDetail.Rows.Count == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is no calculation level data entered for the form.  Enter this information via the IRS Form Info link prior to printing this report.",
                                "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Only the first detail row is used.
            _drFormDet = (TypedDataSets.dsPenFTD.PenFTDFormDetailRow)_IC.FTDPenaltyGeneralCtrl.dtFTDFormDetail.Rows[0];

            if (_IC.FTDPenaltyGeneralCtrl.dtFTDFormGeneral.Rows.Count == 0)
            {
                // With no saved general row, a new row from the typed table is used, so its fields
                // come from the dataset's column defaults.
                _drFormGen = _IC.FTDPenaltyGeneralCtrl.dtFTDFormGeneral.NewPenFTDFormGeneralRow();
            }
            else
            {
                _drFormGen = (TypedDataSets.dsPenFTD.PenFTDFormGeneralRow)_IC.FTDPenaltyGeneralCtrl.dtFTDFormGeneral.Rows[0];
            }

            FormType = (_penNo == 104001 ? 941 : (_penNo == 104002 ? 943 : 945));

            Object TLsum = _IC.FTDPenaltyGeneralCtrl.dtROFTGrid.Compute("SUM(LiabAmt)", "");
            // Compute returns DBNull when no rows match, which is mapped to 0 rather than passed
            // to Convert.
            TotLiab = (TLsum != DBNull.Value ? Convert.ToDouble(TLsum) : 0);

            Object TCsum = _IC.FTDPenaltyGeneralCtrl.dtCreditsGrid.Compute("SUM(TxnAmt)", "");
            TotCred = (TCsum != DBNull.Value ? Convert.ToDouble(TCsum) : 0);

            // Any current liability row with LiabType 2 or 3 makes DepType "S"; with none it is
            // "M".
            DataRow[] SemiWkDays = _IC.FTDPenaltyGeneralCtrl.dtROFTGrid.Select("LiabType = 2 OR LiabType = 3", "", DataViewRowState.CurrentRows);
            DepType = (SemiWkDays.Length > 0 ? "S" : "M");

            // "MU" splits into "M" and "U". Another code of two or more characters that differs
            // from State gives its first two characters, so "TX" against State "CA" gives "T" and
            // "X". A code equal to State, or shorter than two characters, leaves both blank.
            if (_drFormGen.DiffStateCD.Length >= 2)
            {
                if (_drFormGen.DiffStateCD == "MU")
                {
                    StateCD1 = "M";
                    StateCD2 = "U";
                }
                else if (_drFormGen.DiffStateCD != _drFormGen.State)
                {
                    StateCD1 = _drFormGen.DiffStateCD.Substring(0, 1);
                    StateCD2 = _drFormGen.DiffStateCD.Substring(1, 1);
                }
            }

            if (_drFormGen.Designee == 1)
            {
                DesgName = _drFormGen.DesgName;
                // Only a 10-character phone is split; for example, "5551234567" becomes "555" and
                // "123-4567". Other lengths keep the blanks.
                if (_drFormGen.DesgPhone.Length == 10)
                {
                    DesgPhoneAreaCode = _drFormGen.DesgPhone.Substring(0, 3);
                    DesgPhoneMain = _drFormGen.DesgPhone.Substring(3, 3) + "-" + _drFormGen.DesgPhone.Substring(6, 4);
                }

                // Each PIN character goes to its own box, up to five. Characters beyond the fifth
                // are ignored, and a shorter PIN leaves the trailing boxes blank.
                DesgPin1 = (_drFormGen.DesgPIN.Length > 0 ? _drFormGen.DesgPIN.Substring(0, 1) : "");
                DesgPin2 = (_drFormGen.DesgPIN.Length > 1 ? _drFormGen.DesgPIN.Substring(1, 1) : "");
                DesgPin3 = (_drFormGen.DesgPIN.Length > 2 ? _drFormGen.DesgPIN.Substring(2, 1) : "");
                DesgPin4 = (_drFormGen.DesgPIN.Length > 3 ? _drFormGen.DesgPIN.Substring(3, 1) : "");
                DesgPin5 = (_drFormGen.DesgPIN.Length > 4 ? _drFormGen.DesgPIN.Substring(4, 1) : "");
            }

            if (_drFormGen.SignPhone.Length == 10)
            {
                // For example, "5551234567" becomes " (555)  123 - 4567", matching the spacing of
                // the blank mask.
                SigPhone = " (" + _drFormGen.SignPhone.Substring(0, 3) + ")  " + _drFormGen.SignPhone.Substring(3, 3) + " - " + _drFormGen.SignPhone.Substring(6, 4);
            }

            // Preparer fields are copied only when PaidPrep is 1.
            if (_drFormGen.PaidPrep == 1)
            {
                PPFirm = _drFormGen.PPFirm;
                PPAddr = _drFormGen.PPAddr;
                PPCityState = _drFormGen.PPCity + ",   " + _drFormGen.PPState;
                PPZip = _drFormGen.PPZip;
                PPEIN = _drFormGen.PPEIN;
                if (_drFormGen.PPPhone.Length == 10)
                {
                    PPPhone = " (" + _drFormGen.PPPhone.Substring(0, 3) + ")  " + _drFormGen.PPPhone.Substring(3, 3) + " - " + _drFormGen.PPPhone.Substring(6, 4);
                }
                else
                {
                    PPPhone = " (    )     -";
                }
                PPSSN = _drFormGen.PPSSN;
                PPName = _drFormGen.PPName;
            }
            else
            {
                // Without a paid preparer, only the separator is printed, in the same position as
                // a filled city and state.
                PPCityState = ",   ";
            }

            // Only the year of the tax period end is passed to the form step.
            int tp = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;

            _rptDet = null;
            _rptROFT = null;
            _rptVoucher = null;

            bool success = true;
            // prepare determination form (941, 943 or 945)
            if (FormType == 941)
            {
                success = Prep941(tp);
            }
            else if (FormType == 943)
            {
                success = Prep943(tp);
            }
            else
            {
                success = Prep945(tp);
            }

            if (!success)
            {
                return false;
            }

            return true;
        }

    }
}
