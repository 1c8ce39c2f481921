/*
 * Declares the delegate signatures nested in SingleModuleCtrl, so methods matching them can be
 * passed around as typed callbacks; the file holds only these type declarations, with no state and
 * no calls.
 */
using System.Windows.Forms;

namespace InterestNet
{
	public partial class SingleModuleCtrl : UserControl
	{
		#region Delegate Declarations

		public delegate void CancelNewModDlgt(int oldModNo);

		public delegate void CancelTranscriptChangesDlgt();

		/// <summary>
		/// Returns a bool, unlike most delegates here; the flag is passed straight through to
		/// whatever method is bound.
		/// </summary>
		public delegate bool CheckForChangesDlgt(bool CheckTransData);

		public delegate void ClearTranOptionDlgt();

		public delegate void ProcessBtnClickDlgt();

		//Saves RunTo date and Run Method
		public delegate void SaveRunToAndRunMethDlgt(int RunToDate, int RMNo);

		public delegate bool SaveTranscriptChangesDlgt(int checkModNo);

		public delegate void SyncControlsDlgt(int ModNo, int TxnNo, int RefNo, bool GATTOn, bool Susp, int TranCD);

		public delegate void UpdateExclControlDlgt(string excl, int excluded);

		public delegate void WeClicked(object sender);

		#endregion
	}
}
