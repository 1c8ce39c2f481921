/*
 * Copies the rows belonging to one module out of shared typed datasets into new datasets, and
 * exports the selected modules as a single .B48 file. Each Load method first accepts pending
 * changes on its source dataset. It then marks every matching row as Added and imports it, so the
 * returned copy holds only that module's rows, all in Added state. The export checks the licence,
 * asks for a folder and, for some features, requires the folder to be in the user data path. It
 * then fills an ImportExportData dataset table by table for every module in _selectedModules.
 * TableToString turns each table into marker-delimited, tab-separated text in a fixed order; the
 * text is narrowed to bytes, passed through Fcdu and written to disk, and a negative code reports
 * which stage stopped the export.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FCDU;

using TypedDataSets;
using System.Reflection;

namespace InterestNet
{
    public sealed partial class ImportExportModules : IDisposable
    {
        #region DataSet Loading Functions

        /// <summary>
        /// Builds a new dsPenFTD holding only the rows with the given ModNo from the eight penalty
        /// tables of _IC.DMIPenFTD, filtering and copying one table after another in the same
        /// pattern. When that source is null, the new dataset is returned empty.
        /// </summary>
        private dsPenFTD LoadPenFTD(int ModNo)
        {
            dsPenFTD d = new dsPenFTD();

            if (_IC.DMIPenFTD != null)
            {
                // Commits pending edits so every source row is Unchanged; SetAdded below accepts
                // only Unchanged rows and throws on a row that is Added, Modified or Deleted.
                _IC.DMIPenFTD.AcceptChanges();

                foreach (DataRow dr in _IC.DMIPenFTD.PenFTDCalc.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTD.PenFTDCalcRow row = (dsPenFTD.PenFTDCalcRow)dr;
                    // SetAdded changes the state of the source row itself, and ImportRow carries
                    // that state over, so the copy arrives as Added. The source row also stays
                    // Added until its dataset accepts changes again.
                    row.SetAdded();
                    // ImportRow copies both the values and the row state into the new table; when
                    // no rows match, the table is simply left empty.
                    d.PenFTDCalc.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTD.PenFTDNotice.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTD.PenFTDNoticeRow row = (dsPenFTD.PenFTDNoticeRow)dr;
                    row.SetAdded();
                    d.PenFTDNotice.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTD.PenFTDCredit.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTD.PenFTDCreditRow row = (dsPenFTD.PenFTDCreditRow)dr;
                    row.SetAdded();
                    d.PenFTDCredit.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTD.PenFTDLiability.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTD.PenFTDLiabilityRow row = (dsPenFTD.PenFTDLiabilityRow)dr;
                    row.SetAdded();
                    d.PenFTDLiability.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTD.PenFTDDesg.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTD.PenFTDDesgRow row = (dsPenFTD.PenFTDDesgRow)dr;
                    row.SetAdded();
                    d.PenFTDDesg.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTD.PenFTDFormDetail.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTD.PenFTDFormDetailRow row = (dsPenFTD.PenFTDFormDetailRow)dr;
                    row.SetAdded();
                    d.PenFTDFormDetail.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTD.PenFTDFormGeneral.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTD.PenFTDFormGeneralRow row = (dsPenFTD.PenFTDFormGeneralRow)dr;
                    row.SetAdded();
                    d.PenFTDFormGeneral.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTD.PenFTDDesgLetter.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTD.PenFTDDesgLetterRow row = (dsPenFTD.PenFTDDesgLetterRow)dr;
                    row.SetAdded();
                    d.PenFTDDesgLetter.ImportRow(row);
                }
            }

            return d;
        }
        /// <summary>
        /// Same filter-and-copy pattern as LoadPenFTD, over the seven tables of _IC.DMIPenFTFP,
        /// returning an empty dsPenFTFP when that source is null.
        /// </summary>
        private dsPenFTFP LoadPenFTFP(int ModNo)
        {
            dsPenFTFP d = new dsPenFTFP();

            if (_IC.DMIPenFTFP != null)
            {
                // Needed before SetAdded for the same reason as in LoadPenFTD.
                _IC.DMIPenFTFP.AcceptChanges();

                foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPCalc.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTFP.PenFTFPCalcRow row = (dsPenFTFP.PenFTFPCalcRow)dr;
                    row.SetAdded();
                    d.PenFTFPCalc.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPAssess.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTFP.PenFTFPAssessRow row = (dsPenFTFP.PenFTFPAssessRow)dr;
                    row.SetAdded();
                    d.PenFTFPAssess.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPPay.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTFP.PenFTFPPayRow row = (dsPenFTFP.PenFTFPPayRow)dr;
                    row.SetAdded();
                    d.PenFTFPPay.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPExist.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTFP.PenFTFPExistRow row = (dsPenFTFP.PenFTFPExistRow)dr;
                    row.SetAdded();
                    d.PenFTFPExist.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPNotice.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTFP.PenFTFPNoticeRow row = (dsPenFTFP.PenFTFPNoticeRow)dr;
                    row.SetAdded();
                    d.PenFTFPNotice.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPInstall.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTFP.PenFTFPInstallRow row = (dsPenFTFP.PenFTFPInstallRow)dr;
                    row.SetAdded();
                    d.PenFTFPInstall.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPBankrupt.Select("ModNo=" + ModNo.ToString()))
                {
                    dsPenFTFP.PenFTFPBankruptRow row = (dsPenFTFP.PenFTFPBankruptRow)dr;
                    row.SetAdded();
                    d.PenFTFPBankrupt.ImportRow(row);
                }
            }

            return d;
        }
        /// <summary>
        /// Same pattern over _IC.DMIProc, except that TINVal is matched on its IDNo column against
        /// cTIN rather than on ModNo, so the taxpayer's TIN rows come along with the module's own
        /// rows.
        /// </summary>
        private dsProc LoadProc(int ModNo, string cTIN)
        {
            dsProc d = new dsProc();

            if (_IC.DMIProc != null)
            {
                _IC.DMIProc.AcceptChanges();

                // cTIN is wrapped in single quotes because IDNo is compared as a string, unlike
                // the numeric ModNo filters below.
                foreach (DataRow dr in _IC.DMIProc.TINVal.Select("IDNo='" + cTIN + "'"))
                {
                    dsProc.TINValRow row = (dsProc.TINValRow)dr;
                    row.SetAdded();
                    d.TINVal.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.TranVal.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.TranValRow row = (dsProc.TranValRow)dr;
                    row.SetAdded();
                    d.TranVal.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.ModVal.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.ModValRow row = (dsProc.ModValRow)dr;
                    row.SetAdded();
                    d.ModVal.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.ModStatus.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.ModStatusRow row = (dsProc.ModStatusRow)dr;
                    row.SetAdded();
                    d.ModStatus.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.ModNotice.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.ModNoticeRow row = (dsProc.ModNoticeRow)dr;
                    row.SetAdded();
                    d.ModNotice.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.MFStat.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.MFStatRow row = (dsProc.MFStatRow)dr;
                    row.SetAdded();
                    d.MFStat.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.Abstract.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.AbstractRow row = (dsProc.AbstractRow)dr;
                    row.SetAdded();
                    d.Abstract.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.Liability.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.LiabilityRow row = (dsProc.LiabilityRow)dr;
                    row.SetAdded();
                    d.Liability.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.Ret11Abstract.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.Ret11AbstractRow row = (dsProc.Ret11AbstractRow)dr;
                    row.SetAdded();
                    d.Ret11Abstract.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIProc.StateRed.Select("ModNo=" + ModNo.ToString()))
                {
                    dsProc.StateRedRow row = (dsProc.StateRedRow)dr;
                    row.SetAdded();
                    d.StateRed.ImportRow(row);
                }
            }

            return d;
        }
        /// <summary>
        /// Copies the module's header and detail rows from _IC.DMIQuickCalc into a new dsQuickCalc,
        /// or returns it empty when the source is null.
        /// </summary>
        private dsQuickCalc LoadQuickCalc(int ModNo)
        {
            dsQuickCalc d = new dsQuickCalc();

            if (_IC.DMIQuickCalc != null)
            {
                _IC.DMIQuickCalc.AcceptChanges();

                foreach (DataRow dr in _IC.DMIQuickCalc.QuickCalcsHdr.Select("ModNo=" + ModNo.ToString()))
                {
                    dsQuickCalc.QuickCalcsHdrRow row = (dsQuickCalc.QuickCalcsHdrRow)dr;
                    row.SetAdded();
                    d.QuickCalcsHdr.ImportRow(row);
                }

                foreach (DataRow dr in _IC.DMIQuickCalc.QuickCalcsDet.Select("ModNo=" + ModNo.ToString()))
                {
                    dsQuickCalc.QuickCalcsDetRow row = (dsQuickCalc.QuickCalcsDetRow)dr;
                    row.SetAdded();
                    d.QuickCalcsDet.ImportRow(row);
                }
            }

            return d;
        }

        #endregion

        /// <summary>
        /// Exports every module in _selectedModules to the chosen folder as _fileName plus ".B48".
        /// Returns 0 on success, -1 when the folder dialog is cancelled, -2 when the licence has
        /// expired and -4 when the folder is outside the user data path. When an exception is
        /// raised it returns -5 to -9, the value showing the last stage reached.
        /// </summary>
        public int ProcessF48BaseCaseExport()
        {
			// The licence check runs before any dialog, so an expired system never asks for a
			// folder.
			if (_ind.DateCurrent > _ind.DateExpiration)
			{
				DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return -2; // License has expired
			}

			// These values match the start marker, end marker and field separator that
			// TableToString writes around and between the table data.
			char chSOH = Convert.ToChar(128);	//0x80 Start of Import
			char chEOH = Convert.ToChar(129);	//0x81 End of Import
			char chTAB = Convert.ToChar(9);		//0x09 Tab

			FolderBrowserDialog f = new FolderBrowserDialog();
			// The dialog opens in the folder of the current data file.
			f.SelectedPath = Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
			DialogResult result = f.ShowDialog();
			if (result == DialogResult.Cancel)
				return -1;			// Must have made a selection in the folder browser

            // Users with feature 102 or 104 may export only under their own data path, compared
            // ignoring case.
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
            {
                // InIRSDataPath makes the decision; on failure the message shows both paths in
                // upper case and nothing is written.
                if (!_ind.InIRSDataPath(f.SelectedPath))
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "The selected data path: " +
                              f.SelectedPath.ToUpper() + "\n\n    does not reside in the default user data path: \n\n" +
                              _ind.IRSDataPath.ToUpper() + "    IRS users can only save data in their user data path.",
                              "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -4;
                }
            }

            // The chosen folder joined with _fileName and the .B48 extension; the path is also
            // stored in _exportFilePath.
            string exportFilePath = f.SelectedPath + "\\" + _fileName + ".B48";
			_exportFilePath = exportFilePath;

			ImportExportData d = new ImportExportData();
			// One SYSINFO_B48 row with fixed values is added first and becomes the first section
			// of the file.
			ImportExportData.SYSINFO_B48Row sysinfoRow = d.SYSINFO_B48.NewSYSINFO_B48Row();
			sysinfoRow.SerialNo = "796347769332";
			sysinfoRow.ExpirationDate = 20081231;
			sysinfoRow.release = 7.0;
			d.SYSINFO_B48.AddSYSINFO_B48Row(sysinfoRow);

			// ErrLine records the stage reached: -5 while rows are collected, -6 while text is
			// built, -7 around the Fcdu call, -8 while an existing file is cleared and -9 while
			// writing. The catch returns it, so a failure inside FCDU_ProcessData, for example,
			// makes the method return -7.
			int ErrLine = 0;
			try
			{
                ErrLine = -5;
				foreach (int ModNo in _selectedModules)
				{
					// TIN
					string modTIN = _IC.DMIModule.Module.FindByModNo(ModNo).IDNo;
					int JurCD = _IC.DMIModule.Module.FindByModNo(ModNo).JurCD;

					ImportExportData.TINSRow TINSRow = d.TINS.NewTINSRow();
					TINSRow.tin = modTIN;
					TINSRow.tpname = _IC.DMIModule.TIN.FindByIDNo(modTIN).TPName;
					// Several selected modules can share a TIN; the Select keeps one TINS row per
					// TIN.
					DataRow[] tins_drs = d.TINS.Select("Tin = '" + modTIN.ToString() + "'");
					if (tins_drs.Length == 0)
					    d.TINS.AddTINSRow(TINSRow);

					// NETTINS
					int sExpDT = (int)_IC.DMIModule.NetTINs.Select("cTIN='" + modTIN + "'")[0]["ExpDT"];
					DataRow[] netTINS_drs = d.NETTINS.Select("Tin = '" + modTIN.ToString() + "'");
					if (netTINS_drs.Length == 0)
					    d.NETTINS.AddNETTINSRow(modTIN, sExpDT);


					// DECINTTBLS, INT
                    int cIntNo;
					cIntNo = _IC.DMIModule.Module.FindByModNo(ModNo).IntNo;
					// Only interest tables absent from the jurisdiction tables in _ind.JurInt are
					// exported, read from _ind.CustInt; a number found in JurInt writes nothing
					// here.
					if (_ind.JurInt.DecIntTbls.FindByIntNo(cIntNo) == null)
					{
						ImportExportData.DECINTTBLSRow decIntTblsRow = d.DECINTTBLS.NewDECINTTBLSRow();
						decIntTblsRow.jurcd = _ind.CustInt.DecIntTbls.FindByIntNo(cIntNo).JurCD;
						decIntTblsRow.intno = _ind.CustInt.DecIntTbls.FindByIntNo(cIntNo).IntNo;
						decIntTblsRow.hdrund = _ind.CustInt.DecIntTbls.FindByIntNo(cIntNo).HdrUnd;
						decIntTblsRow.hdrlcu = _ind.CustInt.DecIntTbls.FindByIntNo(cIntNo).HdrLCU;
						decIntTblsRow.hdrovr = _ind.CustInt.DecIntTbls.FindByIntNo(cIntNo).HdrOvr;
						decIntTblsRow.hdrgatt = _ind.CustInt.DecIntTbls.FindByIntNo(cIntNo).HdrGATT;
						decIntTblsRow.speccds = _ind.CustInt.DecIntTbls.FindByIntNo(cIntNo).SpecCDs;
						DataRow[] deciIntTbls_drs = d.DECINTTBLS.Select("IntNo = '" + decIntTblsRow.intno.ToString() + "'");
						// The DECINTTBLS row and its INT rate rows are added only the first time
						// an IntNo is met, so modules sharing a table write it once.
						if (deciIntTbls_drs.Length == 0)
						{
							d.DECINTTBLS.AddDECINTTBLSRow(decIntTblsRow);

                            // Each CustInt rate row for this table becomes one INT row, copied
                            // field by field.
                            foreach (DataRow dr in _ind.CustInt.InterestTbls.Select("IntNo=" + cIntNo.ToString()))
                            {
                                TypedDataSets.CustInt.InterestTblsRow row = (TypedDataSets.CustInt.InterestTblsRow)dr;

                                ImportExportData.INTRow intRow = d.INT.NewINTRow();
                                intRow.intno = row.IntNo;
                                intRow.begdate = row.BegDate;
                                intRow.enddate = row.EndDate;
                                intRow.runder = row.RUnder;
                                intRow.rlcu = row.RLCU;
                                intRow.rover = row.ROver;
                                intRow.rgatt = row.RGATT;
                                intRow.compcd = row.CompCD;
                                intRow.dayscd = row.DaysCD;
                                intRow.compop = row.CompOP;
                                d.INT.AddINTRow(intRow);
                            }
                        }
					}

					// MODSUMM
					ImportExportData.MODSUMMRow modSumm = d.MODSUMM.NewMODSUMMRow();
					// One MODSUMM row and one MODHDR row are added per selected module, with no
					// duplicate check.
					modSumm.modno = _IC.DMIModule.Module.FindByModNo(ModNo).ModNo;
					modSumm.jurcd = _IC.DMIModule.Module.FindByModNo(ModNo).JurCD;
					modSumm.tin = _IC.DMIModule.Module.FindByModNo(ModNo).IDNo;
					modSumm.taxtype = _IC.DMIModule.Module.FindByModNo(ModNo).TaxType;
					// Year and month are packed into one integer as year * 100 + month, so a year
					// Y with TaxMonth 4 gives Y * 100 + 4 and the month sits in the last two
					// digits.
					modSumm.period = (_IC.DMIModule.Module.FindByModNo(ModNo).TaxYear * 100) + _IC.DMIModule.Module.FindByModNo(ModNo).TaxMonth;
					modSumm.modstat = _IC.DMIModule.Module.FindByModNo(ModNo).ModStatus;
					modSumm.intno = _IC.DMIModule.Module.FindByModNo(ModNo).IntNo;
					modSumm.tccd = _IC.DMIModule.Module.FindByModNo(ModNo).TCList;
					d.MODSUMM.AddMODSUMMRow(modSumm);

					// MODHDR
					ImportExportData.MODHDRRow modHdrRow = d.MODHDR.NewMODHDRRow();
					modHdrRow.modno = _IC.DMIModule.Module.FindByModNo(ModNo).ModNo;
					modHdrRow.gatton = _IC.DMIModule.Module.FindByModNo(ModNo).GattOn;
					modHdrRow.gattdt = _IC.DMIModule.Module.FindByModNo(ModNo).GattDT;
					modHdrRow.gattamt = _IC.DMIModule.Module.FindByModNo(ModNo).GattAmount;
					modHdrRow.hoton = _IC.DMIModule.Module.FindByModNo(ModNo).HotOn;
					modHdrRow.hotdt = _IC.DMIModule.Module.FindByModNo(ModNo).HotDT;
					modHdrRow.hotamt = _IC.DMIModule.Module.FindByModNo(ModNo).HotAmount;
					modHdrRow.gattmth = _IC.DMIModule.Module.FindByModNo(ModNo).GattMeth;
					modHdrRow.hotmth = _IC.DMIModule.Module.FindByModNo(ModNo).HotMeth;
					modHdrRow.hotreset = _IC.DMIModule.Module.FindByModNo(ModNo).ResetHot;
					modHdrRow.hotdt2 = _IC.DMIModule.Module.FindByModNo(ModNo).Hot2DT;
					modHdrRow.netovdt = _IC.DMIModule.Module.FindByModNo(ModNo).NetOverDT;
					modHdrRow.netundt = _IC.DMIModule.Module.FindByModNo(ModNo).NetUnderDT;
					modHdrRow.assdt = _IC.DMIModule.Module.FindByModNo(ModNo).OtherDT;
					modHdrRow.taxstat = _IC.DMIModule.Module.FindByModNo(ModNo).TaxStatus;
					modHdrRow.ased = _IC.DMIModule.Module.FindByModNo(ModNo).ASED;
					modHdrRow.rdd = _IC.DMIModule.Module.FindByModNo(ModNo).RDD;
					modHdrRow.aarevdt = _IC.DMIModule.Module.FindByModNo(ModNo).AAReviewDT;
					modHdrRow.arcstat = _IC.DMIModule.Module.FindByModNo(ModNo).ArchiveStatus;
					modHdrRow.netpund = _IC.DMIModule.Module.FindByModNo(ModNo).NetPotUnder;
					modHdrRow.netpovr = _IC.DMIModule.Module.FindByModNo(ModNo).NetPotOver;
					modHdrRow.compbal = _IC.DMIModule.Module.FindByModNo(ModNo).ComputedBal;
					modHdrRow.lstrndt = _IC.DMIModule.Module.FindByModNo(ModNo).LastRunDT;
					modHdrRow.clmdt = _IC.DMIModule.Module.FindByModNo(ModNo).ClaimDT;
					modHdrRow.clmof = _IC.DMIModule.Module.FindByModNo(ModNo).ClaimOf;
					modHdrRow.clmall = _IC.DMIModule.Module.FindByModNo(ModNo).ClaimAllowedDT;
					modHdrRow.clmstat = _IC.DMIModule.Module.FindByModNo(ModNo).ClaimStatus;
					d.MODHDR.AddMODHDRRow(modHdrRow);

					// TRANSCRIPT
					foreach (dsModule.TranscriptRow row in _IC.DMIModule.Transcript.Select("ModNo=" + ModNo.ToString()))
					{
						ImportExportData.TRANSCRIPTRow TranscriptRow = d.TRANSCRIPT.NewTRANSCRIPTRow();

						TranscriptRow.modno = row.ModNo;
						TranscriptRow.recno = row.TxnNo;
						TranscriptRow.addedtxn = row.Added;
						TranscriptRow.tccd = row.TranCD;
						TranscriptRow.txndt = row.TxnDT;
						TranscriptRow.txnamt = row.TxnAMT;
						TranscriptRow.exclude = row.Excluded;
						TranscriptRow.adjdt = row.AdjDT;
						TranscriptRow.suspdt = row.SuspDT;
						TranscriptRow.canceltxn = row.CancelTxnNo;
						TranscriptRow.idno = row.RefNo;
						TranscriptRow.txntype = row.TranType;
						TranscriptRow.xreftin = row.XrefTaxID;
						TranscriptRow.xrefperiod = row.XrefYR * 100 + row.XrefMO;
						TranscriptRow.xreftaxtype = row.XrefTaxType;
						TranscriptRow.xrefrecno = row.XrefTxnNo;
						TranscriptRow.exccd = row.ExcludeCD;
						TranscriptRow.gattred = row.ReduceGATT;
						TranscriptRow.suspcd = row.SuspCD;
						TranscriptRow.statexp = row.StatExpDT;
						TranscriptRow.txncomm = row.Comment;
						TranscriptRow.abbrcom = row.AbbrComment;
						TranscriptRow.datasrc = row.DataSrce;
						TranscriptRow.solstdt = row.SOLStartDT;
						TranscriptRow.solstam = row.SOLStartAMT;
                        TranscriptRow.irssol = row.IRSSOL;
                        TranscriptRow.solcomm = row.SOLComment;

						d.TRANSCRIPT.AddTRANSCRIPTRow(TranscriptRow);

					}	// END Transcripts

					// RESTRMODRNGS
					foreach (dsModule.RestrictedModRngRow tsRow in _IC.DMIModule.RestrictedModRng)
					{
						if (tsRow.Tin1 == modTIN || tsRow.Tin2 == modTIN)
						{
							if (tsRow.JurCD == JurCD)
							{
								ImportExportData.RESTRMODRow restModRow = d.RESTRMOD.NewRESTRMODRow();
								restModRow.group = tsRow.GroupNo;
								restModRow.tin_1 = tsRow.Tin1;
								restModRow.type_1 = tsRow.Type1;
								restModRow.stper_1 = tsRow.StartPer1;
								restModRow.enper_1 = tsRow.EndPer1;
								restModRow.stat_1 = tsRow.Status1;
								restModRow.tin_2 = tsRow.Tin2;
								restModRow.type_2 = tsRow.Type2;
								restModRow.stper_2 = tsRow.StartPer2;
								restModRow.enper_2 = tsRow.EndPer2;
								restModRow.stat_2 = tsRow.Status2;
								restModRow.jurcd = tsRow.JurCD;

								// Keyed on the group number, so a range matched by several modules
								// is written once.
								DataRow[] restmod_drs = d.RESTRMOD.Select("Group = '" + restModRow.group.ToString() + "'");
								if (restmod_drs.Length == 0)
									d.RESTRMOD.AddRESTRMODRow(restModRow);
							}
						}
					}	// END Restricted Modules

					// SOL EXTENSION
					foreach (System.Data.DataRow drSPExt in _IC.DMIModule.SOLProfileExt.Select("ModNo=" + ModNo.ToString()))
					{
                        dsModule.SOLProfileExtRow drSPRow = (dsModule.SOLProfileExtRow)drSPExt;
						ImportExportData.SOLEXT_RECTRANRow solExtRecTranRow = d.SOLEXT_RECTRAN.NewSOLEXT_RECTRANRow();

						solExtRecTranRow.modno = drSPRow.ModNo;
						solExtRecTranRow.recno = drSPRow.TxnNo;
						solExtRecTranRow.spgttam = drSPRow.SPGATTAMT;
						solExtRecTranRow.spstat = drSPRow.SPStatusCD;
						solExtRecTranRow.spenddt = drSPRow.SPEndDT;

						d.SOLEXT_RECTRAN.AddSOLEXT_RECTRANRow(solExtRecTranRow);

					}	// END SOL Extension
					
					// SOL PROFILE SELECTIONS
					foreach (System.Data.DataRow drSP in _IC.DMIModule.SOLProfileTxns.Select("ModNo=" + ModNo.ToString()))
					{
                        dsModule.SOLProfileTxnsRow drSPRow = (dsModule.SOLProfileTxnsRow)drSP;

						ImportExportData.SOLPROF_TXNSRow solProfTxnsRow = d.SOLPROF_TXNS.NewSOLPROF_TXNSRow();

						solProfTxnsRow.modno = drSPRow.ModNo;
						solProfTxnsRow.recno = drSPRow.TxnNo;
						solProfTxnsRow.txnno = drSPRow.ProfileTxnNo;
						solProfTxnsRow.amount = drSPRow.ProfileAMT;
						solProfTxnsRow.suspdt = drSPRow.ProfileSuspDT;
						solProfTxnsRow.adjdt = drSPRow.ProfileAdjDT;
						
						d.SOLPROF_TXNS.AddSOLPROF_TXNSRow(solProfTxnsRow);

					}	// END SOL Profile
				}
				// Accepting changes leaves every row Unchanged; TableToString's views show current
				// rows, so all of them are written.
				d.AcceptChanges();
				ErrLine = -6;

				StringBuilder sbDelivery = new StringBuilder();

				// The order of these calls fixes the section order of the file, from SYSINFO_B48
				// first to SOLPROF_TXNS last.
				sbDelivery.Append(TableToString("SYSINFO_B48", d, ""));
				sbDelivery.Append(TableToString("NETTINS", d, ""));
				sbDelivery.Append(TableToString("DECINTTBLS", d, ""));
				sbDelivery.Append(TableToString("INT", d, ""));
				sbDelivery.Append(TableToString("MODSUMM", d, ""));
				sbDelivery.Append(TableToString("TINS", d, ""));
				sbDelivery.Append(TableToString("MODHDR", d, ""));
				sbDelivery.Append(TableToString("TRANSCRIPT", d, ""));
				sbDelivery.Append(TableToString("RESTRMOD", d, ""));
				sbDelivery.Append(TableToString("SOLEXT_RECTRAN", d, ""));
				sbDelivery.Append(TableToString("SOLPROF_TXNS", d, ""));

				// Drops the final carriage return and line feed after the last end marker, so the
				// text ends with the SOLPROF_TXNS end marker itself.
				sbDelivery.Remove(sbDelivery.Length - 2, 2);

				// Each char is cast to a byte, keeping its low 8 bits; the marker chars 128 and
				// 129 become the single bytes 0x80 and 0x81, and ASCII text passes through
				// unchanged.
				byte[] b = new byte[sbDelivery.Length ];
				for (int i = 0; i < sbDelivery.Length; i++)
					b[i] = (byte)sbDelivery[i]; 

                ErrLine = -7;
				char type = 'C';
				// cOUT starts as one byte and is passed by ref so FCDU_ProcessData can replace it;
				// whatever array it holds afterwards is written out in full.
				Byte[] cOUT = new Byte[1];
				Fcdu fb = new Fcdu();
                fb.FCDU_ProcessData(b, ref cOUT, type);

				ErrLine = -8;
				// An existing file is deleted and recreated empty before writing. File.OpenWrite
				// does not truncate, so without this step a shorter new output would leave old
				// bytes at the end of the file.
				if (File.Exists(exportFilePath))
				{
					File.Delete(exportFilePath);
					using (FileStream fs = File.Create(exportFilePath))// Create a file to write to.
					{
					}
				}
                ErrLine = -9;
				// OpenWrite creates the file when it is missing and writes from its start.
				using (FileStream fs = File.OpenWrite(exportFilePath))
				{
					fs.Write(cOUT, 0, cOUT.Length);
				}
			}
			catch
			{
				// Any exception is swallowed and reported only through the stage code.
				return ErrLine;
			}
			return 0;
		}

        /// <summary>
        /// Renders one table of ds as text: a line with char 128 and the upper-cased table name,
        /// one line per row, then a line with char 129 and the name. A non-empty Sel is a row
        /// filter over current rows; an empty Sel shows every row of the default view. An empty
        /// table still yields both marker lines.
        /// </summary>
        private string TableToString(string TableName, DataSet ds, string Sel)
        {
            DataView dv;

            if (Sel.Length > 0)
                dv = new DataView(ds.Tables[TableName], Sel, "", DataViewRowState.CurrentRows);
            else
                dv = new DataView(ds.Tables[TableName]);

            StringBuilder s = new StringBuilder();
            s.Append(((char)128).ToString() + TableName.ToUpper() + "\r\n");

            for (int i = 0; i < dv.Count; i++)
            {
                string temp = "";

                for (int j = 0; j < dv.Table.Columns.Count; j++)
                    temp += dv[i][j] + ((char)9).ToString();
                temp = temp.Substring(0, temp.Length - 1);
                s.Append(temp + "\r\n");

            }
            // The end marker line repeats the table name, so every section opens and closes with
            // the same name.
            s.Append(((char)129).ToString() + TableName.ToUpper() + "\r\n");
            dv.Dispose();
            return s.ToString();
        }
    }
}
