using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using TypedDataSets;

namespace InterestNet
{
	public sealed partial class ImportExportModules : IDisposable
	{
		#region ImportPenFTD deals with the FTD DAs
		/// <param name="impModNo">module from imported file</param>
		/// <param name="newModNo">module number in current appln</param>
		/// <param name="tmp">copy of file data with specific module data and ids</param>
		private void ImportPenFTD(int impModNo, int newModNo, FileDataAndID tmp)
		{
			// With no penalty FTD data in the file, nothing is imported and tmp.PenFTD is left as
			// it was.
			if (_fileData.PenFTD != null)
			{
				// The workspace dataset is created only when it does not exist yet. Rows from
				// earlier imports are kept and new rows are added beside them.
				if (_IC.DMIPenFTD == null)
					_IC.DMIPenFTD = new dsPenFTD();
				// A fresh scratch dataset is used for each module, so rows left over from another
				// module's import cannot be matched by the key lookups.
				tmp.PenFTD = new TypedDataSets.dsPenFTD();
				// The tmp tables act as a one-row scratch area. Each pass deletes the previous row
				// and calls AcceptChanges, so the deleted row is physically removed. That leaves
				// exactly one row, which keeps the key lookups below unambiguous. After the loop,
				// tmp.PenFTD holds only the last row copied for each table.
				foreach (DataRow dr in _fileData.PenFTD.PenFTDCalc.Select(@"ModNo=" + impModNo.ToString()))
				{
					// holder to hold imported row so that we can modify it before adding it
					TypedDataSets.dsPenFTD.PenFTDCalcRow TempPenFTDCalcRow = (TypedDataSets.dsPenFTD.PenFTDCalcRow)dr;
					// imported row has its module number modified
					if (tmp.PenFTD.PenFTDCalc.Count() > 0)
						tmp.PenFTD.PenFTDCalc[0].Delete();
					// This AcceptChanges must come after the Delete. Otherwise the deleted row
					// would still count toward Count() and sit in the table while the next row is
					// imported.
					tmp.PenFTD.PenFTDCalc.AcceptChanges();
					// ImportRow keeps the source row's values and RowState. The row state is
					// therefore reset below and not trusted from the file.
					tmp.PenFTD.PenFTDCalc.ImportRow(TempPenFTDCalcRow);
					// ImportRow copies the row, so changing ModNo here affects only the tmp copy
					// and leaves _fileData untouched. The lookup must use the original key,
					// because ModNo is part of the primary key; after this assignment the row can
					// only be found under newModNo.
					tmp.PenFTD.PenFTDCalc.FindByModNoPenNoCalcNo(TempPenFTDCalcRow.ModNo, TempPenFTDCalcRow.PenNo, TempPenFTDCalcRow.CalcNo).ModNo = newModNo;
					// The row is looked up again under its new key. Find returns null if the key
					// is absent, and the next line would then throw.
					TypedDataSets.dsPenFTD.PenFTDCalcRow TempPenFTDCalcRow2 = tmp.PenFTD.PenFTDCalc.FindByModNoPenNoCalcNo(newModNo, TempPenFTDCalcRow.PenNo, TempPenFTDCalcRow.CalcNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenFTDCalcRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenFTDCalcRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenFTD.PenFTDCalc.ImportRow(TempPenFTDCalcRow2);
				}
				// Same copy pattern as the calc rows. The key here also includes Counter, so
				// several notices per calculation are kept apart.
				foreach (DataRow dr in _fileData.PenFTD.PenFTDNotice.Select(@"ModNo=" + impModNo.ToString()))
				{
					// holder to hold imported row so that we can modify it before adding it
					TypedDataSets.dsPenFTD.PenFTDNoticeRow TempPenFTDNoticeRow = (TypedDataSets.dsPenFTD.PenFTDNoticeRow)dr;
					// imported row has its module number modified
					if (tmp.PenFTD.PenFTDNotice.Count() > 0)
						tmp.PenFTD.PenFTDNotice[0].Delete();
					tmp.PenFTD.PenFTDNotice.AcceptChanges();
					tmp.PenFTD.PenFTDNotice.ImportRow(TempPenFTDNoticeRow);
					// ModNo is changed through the original composite key. PenNo, CalcNo and
					// Counter stay as they were in the file.
					tmp.PenFTD.PenFTDNotice.FindByModNoPenNoCalcNoCounter(TempPenFTDNoticeRow.ModNo, TempPenFTDNoticeRow.PenNo, TempPenFTDNoticeRow.CalcNo, TempPenFTDNoticeRow.Counter).ModNo = newModNo;
					TypedDataSets.dsPenFTD.PenFTDNoticeRow TempPenFTDNoticeRow2 = tmp.PenFTD.PenFTDNotice.FindByModNoPenNoCalcNoCounter(newModNo, TempPenFTDNoticeRow.PenNo, TempPenFTDNoticeRow.CalcNo, TempPenFTDNoticeRow.Counter);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenFTDNoticeRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenFTDNoticeRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenFTD.PenFTDNotice.ImportRow(TempPenFTDNoticeRow2);
				}
				// Same copy pattern, keyed additionally by TxnNo.
				foreach (DataRow dr in _fileData.PenFTD.PenFTDCredit.Select(@"ModNo=" + impModNo.ToString()))
				{
					// holder to hold imported row so that we can modify it before adding it
					TypedDataSets.dsPenFTD.PenFTDCreditRow TempPenFTDCreditRow = (TypedDataSets.dsPenFTD.PenFTDCreditRow)dr;
					// imported row has its module number modified
					if (tmp.PenFTD.PenFTDCredit.Count() > 0)
						tmp.PenFTD.PenFTDCredit[0].Delete();
					tmp.PenFTD.PenFTDCredit.AcceptChanges();
					tmp.PenFTD.PenFTDCredit.ImportRow(TempPenFTDCreditRow);
					tmp.PenFTD.PenFTDCredit.FindByModNoPenNoCalcNoTxnNo(TempPenFTDCreditRow.ModNo, TempPenFTDCreditRow.PenNo, TempPenFTDCreditRow.CalcNo, TempPenFTDCreditRow.TxnNo).ModNo = newModNo;
					TypedDataSets.dsPenFTD.PenFTDCreditRow TempPenFTDCreditRow2 = tmp.PenFTD.PenFTDCredit.FindByModNoPenNoCalcNoTxnNo(newModNo, TempPenFTDCreditRow.PenNo, TempPenFTDCreditRow.CalcNo, TempPenFTDCreditRow.TxnNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenFTDCreditRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenFTDCreditRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenFTD.PenFTDCredit.ImportRow(TempPenFTDCreditRow2);
				}
				// Same copy pattern, keyed additionally by LiabDT. The date is passed back to Find
				// exactly as read from the row, so the lookup matches.
				foreach (DataRow dr in _fileData.PenFTD.PenFTDLiability.Select(@"ModNo=" + impModNo.ToString()))
				{
					// holder to hold imported row so that we can modify it before adding it
					TypedDataSets.dsPenFTD.PenFTDLiabilityRow TempPenFTDLiabilityRow = (TypedDataSets.dsPenFTD.PenFTDLiabilityRow)dr;
					// imported row has its module number modified
					if (tmp.PenFTD.PenFTDLiability.Count() > 0)
						tmp.PenFTD.PenFTDLiability[0].Delete();
					tmp.PenFTD.PenFTDLiability.AcceptChanges();
					tmp.PenFTD.PenFTDLiability.ImportRow(TempPenFTDLiabilityRow);
					tmp.PenFTD.PenFTDLiability.FindByModNoPenNoCalcNoLiabDT(TempPenFTDLiabilityRow.ModNo, TempPenFTDLiabilityRow.PenNo, TempPenFTDLiabilityRow.CalcNo, TempPenFTDLiabilityRow.LiabDT).ModNo = newModNo;
					TypedDataSets.dsPenFTD.PenFTDLiabilityRow TempPenFTDLiabilityRow2 = tmp.PenFTD.PenFTDLiability.FindByModNoPenNoCalcNoLiabDT(newModNo, TempPenFTDLiabilityRow.PenNo, TempPenFTDLiabilityRow.CalcNo, TempPenFTDLiabilityRow.LiabDT);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenFTDLiabilityRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenFTDLiabilityRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenFTD.PenFTDLiability.ImportRow(TempPenFTDLiabilityRow2);
				}
				// Same copy pattern. The key has six parts, and only ModNo is changed.
				foreach (DataRow dr in _fileData.PenFTD.PenFTDDesg.Select(@"ModNo=" + impModNo.ToString()))
				{
					// holder to hold imported row so that we can modify it before adding it
					TypedDataSets.dsPenFTD.PenFTDDesgRow TempPenFTDDesgRow = (TypedDataSets.dsPenFTD.PenFTDDesgRow)dr;
					// imported row has its module number modified
					if (tmp.PenFTD.PenFTDDesg.Count() > 0)
						tmp.PenFTD.PenFTDDesg[0].Delete();
					tmp.PenFTD.PenFTDDesg.AcceptChanges();
					tmp.PenFTD.PenFTDDesg.ImportRow(TempPenFTDDesgRow);
					tmp.PenFTD.PenFTDDesg.FindByModNoPenNoCalcNoCreditTxnNoLiabDueDTLiabPerEndDT(TempPenFTDDesgRow.ModNo, TempPenFTDDesgRow.PenNo, TempPenFTDDesgRow.CalcNo, TempPenFTDDesgRow.CreditTxnNo, TempPenFTDDesgRow.LiabDueDT, TempPenFTDDesgRow.LiabPerEndDT).ModNo = newModNo;
					TypedDataSets.dsPenFTD.PenFTDDesgRow TempPenFTDDesgRow2 = tmp.PenFTD.PenFTDDesg.FindByModNoPenNoCalcNoCreditTxnNoLiabDueDTLiabPerEndDT(newModNo, TempPenFTDDesgRow.PenNo, TempPenFTDDesgRow.CalcNo, TempPenFTDDesgRow.CreditTxnNo, TempPenFTDDesgRow.LiabDueDT, TempPenFTDDesgRow.LiabPerEndDT);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenFTDDesgRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenFTDDesgRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenFTD.PenFTDDesg.ImportRow(TempPenFTDDesgRow2);
				}
				// Same copy pattern, keyed by ModNo, PenNo and CalcNo.
				foreach (DataRow dr in _fileData.PenFTD.PenFTDFormDetail.Select(@"ModNo=" + impModNo.ToString()))
				{
					// holder to hold imported row so that we can modify it before adding it
					TypedDataSets.dsPenFTD.PenFTDFormDetailRow TempPenFTDFormDetailRow = (TypedDataSets.dsPenFTD.PenFTDFormDetailRow)dr;
					// imported row has its module number modified
					if (tmp.PenFTD.PenFTDFormDetail.Count() > 0)
						tmp.PenFTD.PenFTDFormDetail[0].Delete();
					tmp.PenFTD.PenFTDFormDetail.AcceptChanges();
					tmp.PenFTD.PenFTDFormDetail.ImportRow(TempPenFTDFormDetailRow);
					tmp.PenFTD.PenFTDFormDetail.FindByModNoPenNoCalcNo(TempPenFTDFormDetailRow.ModNo, TempPenFTDFormDetailRow.PenNo, TempPenFTDFormDetailRow.CalcNo).ModNo = newModNo;
					TypedDataSets.dsPenFTD.PenFTDFormDetailRow TempPenFTDFormDetailRow2 = tmp.PenFTD.PenFTDFormDetail.FindByModNoPenNoCalcNo(newModNo, TempPenFTDFormDetailRow.PenNo, TempPenFTDFormDetailRow.CalcNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenFTDFormDetailRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenFTDFormDetailRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenFTD.PenFTDFormDetail.ImportRow(TempPenFTDFormDetailRow2);
				}
				// Same copy pattern. The key is ModNo and PenNo, so there is one general form row
				// per penalty.
				foreach (DataRow dr in _fileData.PenFTD.PenFTDFormGeneral.Select(@"ModNo=" + impModNo.ToString()))
				{
					// holder to hold imported row so that we can modify it before adding it
					TypedDataSets.dsPenFTD.PenFTDFormGeneralRow TempPenFTDFormGeneralRow = (TypedDataSets.dsPenFTD.PenFTDFormGeneralRow)dr;
					// imported row has its module number modified
					if (tmp.PenFTD.PenFTDFormGeneral.Count() > 0)
						tmp.PenFTD.PenFTDFormGeneral[0].Delete();
					tmp.PenFTD.PenFTDFormGeneral.AcceptChanges();
					tmp.PenFTD.PenFTDFormGeneral.ImportRow(TempPenFTDFormGeneralRow);
					tmp.PenFTD.PenFTDFormGeneral.FindByModNoPenNo(TempPenFTDFormGeneralRow.ModNo, TempPenFTDFormGeneralRow.PenNo).ModNo = newModNo;
					TypedDataSets.dsPenFTD.PenFTDFormGeneralRow TempPenFTDFormGeneralRow2 = tmp.PenFTD.PenFTDFormGeneral.FindByModNoPenNo(newModNo, TempPenFTDFormGeneralRow.PenNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenFTDFormGeneralRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenFTDFormGeneralRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenFTD.PenFTDFormGeneral.ImportRow(TempPenFTDFormGeneralRow2);
				}
				// Same copy pattern, with one designation letter row per penalty.
				foreach (DataRow dr in _fileData.PenFTD.PenFTDDesgLetter.Select(@"ModNo=" + impModNo.ToString()))
				{
					// holder to hold imported row so that we can modify it before adding it
					TypedDataSets.dsPenFTD.PenFTDDesgLetterRow TempPenFTDDesgLetterRow = (TypedDataSets.dsPenFTD.PenFTDDesgLetterRow)dr;
					// imported row has its module number modified
					if (tmp.PenFTD.PenFTDDesgLetter.Count() > 0)
						tmp.PenFTD.PenFTDDesgLetter[0].Delete();
					tmp.PenFTD.PenFTDDesgLetter.AcceptChanges();
					tmp.PenFTD.PenFTDDesgLetter.ImportRow(TempPenFTDDesgLetterRow);
					tmp.PenFTD.PenFTDDesgLetter.FindByModNoPenNo(TempPenFTDDesgLetterRow.ModNo, TempPenFTDDesgLetterRow.PenNo).ModNo = newModNo;
					TypedDataSets.dsPenFTD.PenFTDDesgLetterRow TempPenFTDDesgLetterRow2 = tmp.PenFTD.PenFTDDesgLetter.FindByModNoPenNo(newModNo, TempPenFTDDesgLetterRow.PenNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenFTDDesgLetterRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenFTDDesgLetterRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenFTD.PenFTDDesgLetter.ImportRow(TempPenFTDDesgLetterRow2);
				}
			}
		}

		#endregion

		#region ImportEstPayCorp deals with the est corp DAs

		/// <param name="impModNo">module from imported file</param>
		/// <param name="newModNo">module number in current appln</param>
		/// <param name="tmp">copy of file data with specific module data and ids</param>
		private void ImportEstPayCorp(int impModNo, int newModNo, FileDataAndID tmp)
		{
			// With no estimated corporate payment data in the file, nothing is imported for these
			// tables.
			if (_fileData.EstPayCorp != null)
			{
				// The workspace dataset is created lazily, as for the FTD tables, and existing
				// rows are kept.
				if (_IC.DMIPenEstPayCorp == null)
					_IC.DMIPenEstPayCorp = new dsPenEstPayCorp();
				// A fresh scratch dataset is used per module. Each table in it holds at most one
				// row at a time.
				tmp.EstPayCorp = new TypedDataSets.dsPenEstPayCorp();
				// Select returns an array snapshot, so changing the scratch tables inside the loop
				// does not affect this enumeration. The filter is built from an int, so it is
				// always a plain numeric comparison.
				foreach (DataRow dr in _fileData.EstPayCorp.PenEstCorpCalc.Select(@"ModNo=" + impModNo.ToString()))
				{
					// The cast holds because the row comes from the typed PenEstCorpCalc table.
					dsPenEstPayCorp.PenEstCorpCalcRow TempPenEstCorpCalcRow = (TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow)dr;
					// Clearing the single scratch row before importing keeps FindByModNoPenNo down
					// to one candidate.
					if (tmp.EstPayCorp.PenEstCorpCalc.Count() > 0)
						tmp.EstPayCorp.PenEstCorpCalc[0].Delete();
					// Removes the deleted row physically, so it can no longer collide on key or be
					// counted.
					tmp.EstPayCorp.PenEstCorpCalc.AcceptChanges();
					tmp.EstPayCorp.PenEstCorpCalc.ImportRow(TempPenEstCorpCalcRow);
					// Renumbering goes through the original key. After this line the row is
					// Modified and can only be found under newModNo.
					tmp.EstPayCorp.PenEstCorpCalc.FindByModNoPenNo(TempPenEstCorpCalcRow.ModNo, TempPenEstCorpCalcRow.PenNo).ModNo = newModNo;
					// Find returns null if the renumbered key is absent, which would throw on the
					// next line.
					dsPenEstPayCorp.PenEstCorpCalcRow TempPenEstCorpCalcRow2 = tmp.EstPayCorp.PenEstCorpCalc.FindByModNoPenNo(newModNo, TempPenEstCorpCalcRow.PenNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenEstCorpCalcRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenEstCorpCalcRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenEstPayCorp.PenEstCorpCalc.ImportRow(TempPenEstCorpCalcRow2);
				}
				// Payments are keyed by ModNo and TxnNo, with no PenNo.
				foreach (DataRow dr in _fileData.EstPayCorp.PenEstCorpPayments.Select(@"ModNo=" + impModNo.ToString()))
				{
					dsPenEstPayCorp.PenEstCorpPaymentsRow TempPenEstCorpPaymentsRow = (TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow)dr;
					if (tmp.EstPayCorp.PenEstCorpPayments.Count() > 0)
						tmp.EstPayCorp.PenEstCorpPayments[0].Delete();
					tmp.EstPayCorp.PenEstCorpPayments.AcceptChanges();
					tmp.EstPayCorp.PenEstCorpPayments.ImportRow(TempPenEstCorpPaymentsRow);
					// Only ModNo changes; TxnNo is kept as read from the file.
					tmp.EstPayCorp.PenEstCorpPayments.FindByModNoTxnNo(TempPenEstCorpPaymentsRow.ModNo, TempPenEstCorpPaymentsRow.TxnNo).ModNo = newModNo;
					dsPenEstPayCorp.PenEstCorpPaymentsRow TempPenEstCorpPaymentsRow2 = tmp.EstPayCorp.PenEstCorpPayments.FindByModNoTxnNo(newModNo, TempPenEstCorpPaymentsRow.TxnNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenEstCorpPaymentsRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenEstCorpPaymentsRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenEstPayCorp.PenEstCorpPayments.ImportRow(TempPenEstCorpPaymentsRow2);
				}
				// Same copy pattern, keyed by ModNo and TxnNo.
				foreach (DataRow dr in _fileData.EstPayCorp.PenEstCorpCredElec.Select(@"ModNo=" + impModNo.ToString()))
				{
					dsPenEstPayCorp.PenEstCorpCredElecRow TempPenEstCorpCredElecRow = (TypedDataSets.dsPenEstPayCorp.PenEstCorpCredElecRow)dr;
					if (tmp.EstPayCorp.PenEstCorpCredElec.Count() > 0)
						tmp.EstPayCorp.PenEstCorpCredElec[0].Delete();
					tmp.EstPayCorp.PenEstCorpCredElec.AcceptChanges();
					tmp.EstPayCorp.PenEstCorpCredElec.ImportRow(TempPenEstCorpCredElecRow);
					tmp.EstPayCorp.PenEstCorpCredElec.FindByModNoTxnNo(TempPenEstCorpCredElecRow.ModNo, TempPenEstCorpCredElecRow.TxnNo).ModNo = newModNo;
					dsPenEstPayCorp.PenEstCorpCredElecRow TempPenEstCorpCredElecRow2 = tmp.EstPayCorp.PenEstCorpCredElec.FindByModNoTxnNo(newModNo, TempPenEstCorpCredElecRow.TxnNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenEstCorpCredElecRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenEstCorpCredElecRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenEstPayCorp.PenEstCorpCredElec.ImportRow(TempPenEstCorpCredElecRow2);
				}
				// Same copy pattern, keyed by ModNo and TxnNo.
				foreach (DataRow dr in _fileData.EstPayCorp.PenEstCorpExistPen.Select(@"ModNo=" + impModNo.ToString()))
				{
					dsPenEstPayCorp.PenEstCorpExistPenRow TempPenEstCorpExistPenRow = (TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow)dr;
					if (tmp.EstPayCorp.PenEstCorpExistPen.Count() > 0)
						tmp.EstPayCorp.PenEstCorpExistPen[0].Delete();
					tmp.EstPayCorp.PenEstCorpExistPen.AcceptChanges();
					tmp.EstPayCorp.PenEstCorpExistPen.ImportRow(TempPenEstCorpExistPenRow);
					tmp.EstPayCorp.PenEstCorpExistPen.FindByModNoTxnNo(TempPenEstCorpExistPenRow.ModNo, TempPenEstCorpExistPenRow.TxnNo).ModNo = newModNo;
					dsPenEstPayCorp.PenEstCorpExistPenRow TempPenEstCorpExistPenRow2 = tmp.EstPayCorp.PenEstCorpExistPen.FindByModNoTxnNo(newModNo, TempPenEstCorpExistPenRow.TxnNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenEstCorpExistPenRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenEstCorpExistPenRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenEstPayCorp.PenEstCorpExistPen.ImportRow(TempPenEstCorpExistPenRow2);
				}
				// Same copy pattern, keyed by ModNo and TxnNo.
				foreach (DataRow dr in _fileData.EstPayCorp.PenEstCorpWith.Select(@"ModNo=" + impModNo.ToString()))
				{
					dsPenEstPayCorp.PenEstCorpWithRow TempPenEstCorpWithRow = (TypedDataSets.dsPenEstPayCorp.PenEstCorpWithRow)dr;
					if (tmp.EstPayCorp.PenEstCorpWith.Count() > 0)
						tmp.EstPayCorp.PenEstCorpWith[0].Delete();
					tmp.EstPayCorp.PenEstCorpWith.AcceptChanges();
					tmp.EstPayCorp.PenEstCorpWith.ImportRow(TempPenEstCorpWithRow);
					tmp.EstPayCorp.PenEstCorpWith.FindByModNoTxnNo(TempPenEstCorpWithRow.ModNo, TempPenEstCorpWithRow.TxnNo).ModNo = newModNo;
					dsPenEstPayCorp.PenEstCorpWithRow TempPenEstCorpWithRow2 = tmp.EstPayCorp.PenEstCorpWith.FindByModNoTxnNo(newModNo, TempPenEstCorpWithRow.TxnNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenEstCorpWithRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenEstCorpWithRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenEstPayCorp.PenEstCorpWith.ImportRow(TempPenEstCorpWithRow2);
				}
				// Same copy pattern, keyed by ModNo and Counter.
				foreach (DataRow dr in _fileData.EstPayCorp.PenEstCorpDisRelief.Select(@"ModNo=" + impModNo.ToString()))
				{
					dsPenEstPayCorp.PenEstCorpDisReliefRow TempPenEstCorpDisReliefRow = (TypedDataSets.dsPenEstPayCorp.PenEstCorpDisReliefRow)dr;
					if (tmp.EstPayCorp.PenEstCorpDisRelief.Count() > 0)
						tmp.EstPayCorp.PenEstCorpDisRelief[0].Delete();
					tmp.EstPayCorp.PenEstCorpDisRelief.AcceptChanges();
					tmp.EstPayCorp.PenEstCorpDisRelief.ImportRow(TempPenEstCorpDisReliefRow);
					tmp.EstPayCorp.PenEstCorpDisRelief.FindByModNoCounter(TempPenEstCorpDisReliefRow.ModNo, TempPenEstCorpDisReliefRow.Counter).ModNo = newModNo;
					dsPenEstPayCorp.PenEstCorpDisReliefRow TempPenEstCorpDisReliefRow2 = tmp.EstPayCorp.PenEstCorpDisRelief.FindByModNoCounter(newModNo, TempPenEstCorpDisReliefRow.Counter);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenEstCorpDisReliefRow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenEstCorpDisReliefRow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenEstPayCorp.PenEstCorpDisRelief.ImportRow(TempPenEstCorpDisReliefRow2);
				}
				// SchedA is keyed by ModNo alone, so each module has at most one row and this loop
				// runs at most once.
				foreach (DataRow dr in _fileData.EstPayCorp.PenEstCorpSchedA.Select(@"ModNo=" + impModNo.ToString()))
				{
					dsPenEstPayCorp.PenEstCorpSchedARow TempPenEstCorpSchedARow = (TypedDataSets.dsPenEstPayCorp.PenEstCorpSchedARow)dr;
					if (tmp.EstPayCorp.PenEstCorpSchedA.Count() > 0)
						tmp.EstPayCorp.PenEstCorpSchedA[0].Delete();
					tmp.EstPayCorp.PenEstCorpSchedA.AcceptChanges();
					tmp.EstPayCorp.PenEstCorpSchedA.ImportRow(TempPenEstCorpSchedARow);
					// The only key part is ModNo, so the lookup with the old number must happen
					// before the change.
					tmp.EstPayCorp.PenEstCorpSchedA.FindByModNo(TempPenEstCorpSchedARow.ModNo).ModNo = newModNo;
					// After renumbering, the newModNo value alone identifies the single scratch
					// row.
					dsPenEstPayCorp.PenEstCorpSchedARow TempPenEstCorpSchedARow2 = tmp.EstPayCorp.PenEstCorpSchedA.FindByModNo(newModNo);
					// imported row has its acceptchanges called so that the imported row is not regarded as a modified row
					TempPenEstCorpSchedARow2.AcceptChanges();
					// imported row has its row state set to added so that it is regarded as a new row
					TempPenEstCorpSchedARow2.SetAdded();
					// imported row is then imported to the current appln dataset
					_IC.DMIPenEstPayCorp.PenEstCorpSchedA.ImportRow(TempPenEstCorpSchedARow2);
				}
			}
		}

		#endregion
	}
}
