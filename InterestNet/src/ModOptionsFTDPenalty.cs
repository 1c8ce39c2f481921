namespace InterestNet
{
    /// <summary>
    /// Options bar of the failure to deposit screen. Row 0 keeps the module links (add, edit,
    /// copy, delete); row 1 switches between the penalty views (general, credits, ROFTL,
    /// designations, notices); row 2 holds reports, holidays, IRS form info and designation letter
    /// info. The captions are the option names the screen's click handler matches.
    /// </summary>
    public class ModOptionsFTDPenalty : ModuleOptionsCtrl
    {
        public ModOptionsFTDPenalty()
        {
            this.SuspendLayout();
            this.linkLblModSOL.Visible = false;
            this.linkLblModProcInfo.Visible = false;

            this.lblTransOptions.Text = "Failure To Deposit:";
            this.linkLblTransComm.Text = "General";
            this.linkLblTransExclude.Text = "Credits";
            this.linkLblTransXRef.Text = "ROFTL";
            this.linkLblTransSOL.Text = "Designations";
            this.linkLblTransAdvanced.Text = "Notices";
            this.linkLblTransProcInfo.Visible = false;

            this.linkLblDayCount.Text = "Reports";
            this.linkLblReports.Text = "Holidays";
            this.linkLblQuickFactor.Text = "IRS Form Info";
            this.linkLblQuickCalcs.Text = "Desg Letter Info";
            this.linkLblProcCodes.Visible = false;
            this.linkLblAcctAnalysis.Visible = false;

            this.Name = "ModOptionsFTDPenalty";
            this.ResumeLayout(false);
        }
    }
}
