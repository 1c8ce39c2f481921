/*
 * Responds to a module chosen in a PenaltyModuleSelectionCtrl grid by pointing the general penalty
 * control at that module number and reloading it. Depending on which option view is open, it
 * either closes that view through FTDForm_Closed or refreshes the designation-letter or notice
 * view with data read from the general control. Finally it passes the same module number to
 * TurnOnPenaltyFlages.
 */
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        private void FTDPenaltyModuleSelection_GridClick(object sender)
        {
            // Senders of any other type are ignored, so nothing is reloaded.
            if (sender is PenaltyModuleSelectionCtrl)
            {
                PenaltyModuleSelectionCtrl obj = (PenaltyModuleSelectionCtrl)sender;

                _IC.FTDPenaltyGeneralCtrl.ModNo = obj.SelectedModNo;
                _IC.FTDPenaltyGeneralCtrl.LoadControl();

                // A module number of zero also formats the credits and ROFT grids after the
                // reload.
                if (obj.SelectedModNo == 0)
                {
                    _IC.FTDPenaltyGeneralCtrl.FormatCreditsGrid();
                    _IC.FTDPenaltyGeneralCtrl.FormatROFTGrid();
                }

                // For most option views the open view is closed rather than refreshed for the new
                // module.
                if (currentOptionControl is FTDCP568)
                {
                    FTDForm_Closed(null);
                }
                if (currentOptionControl is FTDDesgLetter)
                {
                    // These values are read only after the general control's LoadControl has run
                    // with the new ModNo.
                    _IC.FTDPenaltyDesgLtrCtrl.dtFTDDesgLtr = _IC.FTDPenaltyGeneralCtrl.dtFTDDesgLetter;
                    _IC.FTDPenaltyDesgLtrCtrl.dtNotice = _IC.FTDPenaltyGeneralCtrl.dtFTDNotice;
                    _IC.FTDPenaltyDesgLtrCtrl.PenaltyNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                    _IC.FTDPenaltyDesgLtrCtrl.ModNo = _IC.FTDPenaltyGeneralCtrl.ModNo;
                    _IC.FTDPenaltyDesgLtrCtrl.LoadControl();
                    _IC.FTDPenaltyDesgLtrCtrl.Focus();
                }
                if (currentOptionControl is FTDDesignations)
                {
                    FTDForm_Closed(null);
                }
                if (currentOptionControl is FTDFormInfoCtrl)
                {
                    FTDForm_Closed(null);
                }
                if (currentOptionControl is FTDNotice)
                {
                    // The notice view receives only the notice table from the general control.
                    _IC.FTDPenaltyNoticeCtrl.dtFTDNotice = _IC.FTDPenaltyGeneralCtrl.dtFTDNotice;
                    _IC.FTDPenaltyNoticeCtrl.LoadControl();
                    _IC.FTDPenaltyNoticeCtrl.Focus();
                }
                if (currentOptionControl is FTDRoft)
                {
                    FTDForm_Closed(null);
                }
                if (currentOptionControl is AddTxnToPenaltyCtrl)
                {
                    FTDForm_Closed(null);
                }
                if (currentOptionControl is FTDHolidayCtrl)
                {
                    FTDForm_Closed(null);
                }
                // This runs for every selection from this control, whichever view is open.
                TurnOnPenaltyFlages(obj.SelectedModNo);
            }
        }
    }
}
