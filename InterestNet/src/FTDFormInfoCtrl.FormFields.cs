/*
 * Per-instance state for the control: the form year, whether the designee is shown, the form type
 * (Frm941 by default), the general data table, a date format, and country arrays.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.VisualBasic;

using DataVdb;

using TPSPlugInLib;


using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;


namespace InterestNet
{
    public partial class FTDFormInfoCtrl : System.Windows.Forms.UserControl
    {

        private int _formYear = 0;
        private bool _showDesignee = true;
        private FormType _frmType = FormType.Frm941;

        private TypedDataSets.dsPenFTD.PenFTDFormGeneralDataTable _dtGeneral;

        private string _dateFormat;
        /// <summary>
        /// Both country arrays start null, so any reader must check for null first.
        /// </summary>
        private string[] cntryCodes = null;
        private string[] cntryNames = null;


    }
}
