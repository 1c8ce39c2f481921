/*
 * Keeps per-identifier netting licenses consistent between the open data file and a central
 * license store, decides whether the current file's identifiers are licensed, takes licenses from
 * a pool of available ones, and builds and reads back 15-character license codes. All methods
 * share state reached through the application singleton: its NettingLicData data set holds the
 * NetLicReg, NetLicAvail and NetLicCode tables, which are written to CentralRW.dat under the
 * CommonData folder, while per-file rows live in the NetTINs table of the controls' module data
 * set. NettingTINCheck fills AnalTINLicStatus and sets the button flags.
 * AssignExtendNettingLicense changes only memory; ProcessingNettingLicense then writes the changed
 * tables and reruns UpdateLicensedTINs. Decode_Values reads back the character layouts that
 * create_netting_license_key writes and checks the decoded expiry against the range digit from
 * Check_The_License_Dates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Windows.Forms;


namespace InterestNet
{
	/// <summary>
	/// Holds no unmanaged resources; IDisposable here only flips a flag, so disposing releases
	/// nothing held by the singleton or the controls.
	/// </summary>
	public sealed class NettingLicControl: IDisposable
    {
		/// <summary>
		/// Set once by Dispose(bool); nothing in the class reads it to refuse later calls.
		/// </summary>
		private bool disposed = false;
        /// <summary>
        /// Application-wide singleton captured in the constructor. It supplies NVersion, Serial,
        /// DateCurrent, DateExpiration, CommonData and the NettingLicData tables, so every row
        /// edited here is also seen by any other code holding the same instance.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
		/// <summary>
		/// Supplies the module and general data sets, the current data file path and identifier,
		/// and the main form used as owner of every message box.
		/// </summary>
		private IntNetCtrls _IC;
		/// <summary>
		/// Rebuilt from scratch on each NettingTINCheck call; null until that method has run once.
		/// </summary>
		private TypedDataSets.NetLicData.AnalTINLicStatusDataTable _analTINLicStatus;
		/// <summary>
		/// Replaced by a new empty table on each Decode_Values call that gets past the 15-character
		/// length check; it gains one row only when a layout matches and the decoded date passes
		/// every check.
		/// </summary>
		private TypedDataSets.NetLicData.NettKeyDataTable _nettKey;
		/// <summary>
		/// Only TestSysDate assigns it, and only to true, so once raised it stays true for the life
		/// of this instance.
		/// </summary>
		private bool _systemDateViolation = false;
        /// <summary>
        /// Written only by AssignExtendNettingLicense when it takes a license from the pool; if no
        /// pool row qualifies it keeps its previous value.
        /// </summary>
        private DateTime _newExpDT;
        /// <summary>
        /// Reset to false at the start of each extend and set to true only when the user answers No
        /// to the confirmation prompt.
        /// </summary>
        private bool _cancelExtend = false;

        /// <summary>
        /// Does no loading; the tables this class works on are read later, when each method runs.
        /// </summary>
        public NettingLicControl(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        /// <summary>
        /// Per-identifier result of NettingTINCheck: IDNo, Status (1 licensed on DateCurrent, 0
        /// not), ExpDT and the button caption "Assign" or "Extend".
        /// </summary>
        public TypedDataSets.NetLicData.AnalTINLicStatusDataTable AnalTINLicStatus
        {
            get { return _analTINLicStatus; }
        }

        /// <summary>
        /// True once TestSysDate has found a known date later than the system clock.
        /// </summary>
        public bool SystemDateViolation
        {
            get { return _systemDateViolation; }
        }

        /// <summary>
        /// Expiry computed by the last successful AssignExtendNettingLicense; callers must read it
        /// right after that call, since a later call overwrites it.
        /// </summary>
        public DateTime NewExpDT
        {
            get { return _newExpDT; }
        }

        /// <summary>
        /// Decoded contents of the last license code accepted by Decode_Values: number of
        /// identifiers, expiry, the seven-character code and the extra character.
        /// </summary>
        public TypedDataSets.NetLicData.NettKeyDataTable NetKeys
        {
            get { return _nettKey; }
        }

        /// <summary>
        /// Lets the caller tell a user cancel apart from a system-clock refusal, since
        /// AssignExtendNettingLicense returns false in both cases.
        /// </summary>
        public Boolean CancelExtend {
            get { return _cancelExtend; }
        }
        

        /// <summary>
        /// Set by NettingTINCheck: true for NVersion 0, and for the computed versions only when at
        /// least one identifier was found.
        /// </summary>
        public bool EnableLicenseIDButton { get; set; }

        /// <summary>
        /// Set by NettingTINCheck: false for versions 2, 3, 4, 5 and 7, true otherwise.
        /// </summary>
        public bool ShowLicensIDButton { get; set; }


        /// <summary>
        /// Brings the file's NetTINs rows for this serial and the central NetLicReg registry into
        /// agreement, with rules chosen by NVersion, then saves whichever side changed. It first
        /// cleans and saves NetTINs, then reconciles, then saves NetTINs and NetLicReg in that
        /// order. Any failed save shows the error code and returns at once, so later steps,
        /// including the registry write, are skipped.
        /// </summary>
        public void UpdateLicensedTINs()
        {
            // An empty module data set lets the loops below run over empty tables instead of
            // failing on null.
            if (_IC.DMIModule == null) { _IC.DMIModule = new TypedDataSets.dsModule(); }

            // Remove the faulty hotfix ID entries.
            foreach (TypedDataSets.dsModule.NetTINsRow dr in _IC.DMIModule.NetTINs)
            {
                // Delete only marks an existing row as Deleted, so GetChanges below sees it and
                // the save removes it from the file.
                if (dr.SerialNo == "785833789030" && dr.ExpDT == 20100729) { dr.Delete(); }
            }

            // GetChanges returns null when no row was added, modified or deleted, so the file is
            // written only when the cleanup above removed something.
            if (_IC.DMIModule.NetTINs.GetChanges() != null)
            {
                DataSet ds;
                DataSet dt;

                ds = _IC.DMIGeneral;
                dt = _IC.DMIModule;
                // Both data sets go by ref together with the table name; any nonzero result is an
                // error code that is shown to the user, and the method then stops before
                // reconciling anything.
                int res = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath,
                                                                ref dt, ref ds, "NetTINs");
                if (res != 0)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                        "Error updating System Data.  Please contact support wand provide error code: "
                        + res, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }


            // Collects each distinct IDNo of the Module table. Distinct on an anonymous type
            // compares by value, so module rows with IDNo A, A and B yield the list [A, B].
            List<string> ids = new List<string>();
            foreach (var id in _IC.DMIModule.Module.Select(modrow => new
                {
                    IDNo = modrow.IDNo
                }
            ).Distinct())
            {
                ids.Add(id.IDNo);
            }

            // Version 8 syncs both ways with the registry, versions 7 and 3 derive the expiry from
            // DateExpiration, and any other version makes no edits, so only the final saves run
            // and they find nothing to write.
            if (_ind.NVersion == 8)
            {
                foreach (TypedDataSets.dsModule.NetTINsRow item in _IC.DMIModule.NetTINs)
                {
                    // Rows recorded under another installation's serial are left untouched.
                    if (item.SerialNo != _ind.Serial) { continue; }

                    // The registry is keyed by cTIN alone, so a single registry row serves every
                    // serial's NetTINs row for that identifier.
                    if (_ind.NettingLicData.NetLicReg.FindBycTIN(item.cTIN) != null)
                    {
                        TypedDataSets.NetLicData.NetLicRegRow nl = _ind.NettingLicData.NetLicReg.FindBycTIN(item.cTIN);
                        // ExpDT values are compared as integers and the later one is copied to the
                        // other side. With a registry value of 20 and a file value of 25, the
                        // registry becomes 25; with the values swapped, the file row becomes 25.
                        if (nl.ExpDT != item.ExpDT)
                        {
                            if (nl.ExpDT < item.ExpDT)
                            {
                                nl.ExpDT = item.ExpDT;
                            }
                            else
                            {
                                item.ExpDT = nl.ExpDT;
                            }
                        }
                    }
                    else
                    {
                        // An identifier that is in the file but absent from the registry is added
                        // to the registry with the file's expiry and RegSource 2.
                        TypedDataSets.NetLicData.NetLicRegRow NewNetLic = _ind.NettingLicData.NetLicReg.NewNetLicRegRow();
                        NewNetLic.cTIN = item.cTIN;
                        NewNetLic.ExpDT = item.ExpDT;
                        NewNetLic.RegSource = 2;
                        _ind.NettingLicData.NetLicReg.AddNetLicRegRow(NewNetLic);
                    }
                }

                // The second pass also sees the rows just added above. Registry entries for
                // identifiers present in this file but lacking a NetTINs row for this serial get
                // one, with the registry's expiry.
                foreach (TypedDataSets.NetLicData.NetLicRegRow item in _ind.NettingLicData.NetLicReg)
                {
                    if (ids.Contains(item.cTIN)
                        && _IC.DMIModule.NetTINs.FindBySerialNocTIN(_ind.Serial, item.cTIN) == null)
                    {
                        TypedDataSets.dsModule.NetTINsRow newRow = _IC.DMIModule.NetTINs.NewNetTINsRow();
                        newRow.SerialNo = _ind.Serial;
                        newRow.cTIN = item.cTIN;
                        newRow.ExpDT = item.ExpDT;
                        _IC.DMIModule.NetTINs.AddNetTINsRow(newRow);
                    }
                }
            }
            else if (_ind.NVersion == 7)
            {
                // Uses DateExpiration's month and day in the current year. If that date has
                // already passed, it moves one year ahead, so a month 3, day 15 expiry checked in
                // June of year Y gives month 3, day 15 of Y+1.
                DateTime dt = DateTime.Now;
                DateTime expDT = new DateTime(dt.Year, DataUtil.IntDateToDateTime(_ind.DateExpiration).Month,
                                        DataUtil.IntDateToDateTime(_ind.DateExpiration).Day);
                if (expDT < DateTime.Now) { expDT = expDT.AddMonths(12); }

                foreach (string item in ids)
                {
                    // Missing identifiers get the computed expiry; existing rows are only ever
                    // moved later, never earlier.
                    if (_IC.DMIModule.NetTINs.FindBySerialNocTIN(_ind.Serial, item) == null)
                    {
                        TypedDataSets.dsModule.NetTINsRow newRow = _IC.DMIModule.NetTINs.NewNetTINsRow();
                        newRow.SerialNo = _ind.Serial;
                        newRow.cTIN = item;
                        newRow.ExpDT = DataUtil.DateTimeToIntDate(expDT);
                        _IC.DMIModule.NetTINs.AddNetTINsRow(newRow);
                    }
                    else
                    {
                        TypedDataSets.dsModule.NetTINsRow existing = _IC.DMIModule.NetTINs.FindBySerialNocTIN(_ind.Serial, item);
                        if (expDT > DataUtil.IntDateToDateTime(existing.ExpDT))
                        {
                            existing.ExpDT = DataUtil.DateTimeToIntDate(expDT);
                        }
                    }
                }
            }
            else if (_ind.NVersion == 3)
            {
                // Version 3 takes DateExpiration as it stands, with no yearly rollover.
                DateTime dt = DataUtil.IntDateToDateTime(_ind.DateExpiration);
                foreach (string item in ids)
                {
                    if (_IC.DMIModule.NetTINs.FindBySerialNocTIN(_ind.Serial, item) == null)
                    {
                        TypedDataSets.dsModule.NetTINsRow newRow = _IC.DMIModule.NetTINs.NewNetTINsRow();
                        newRow.SerialNo = _ind.Serial;
                        newRow.cTIN = item;
                        newRow.ExpDT = DataUtil.DateTimeToIntDate(dt);
                        _IC.DMIModule.NetTINs.AddNetTINsRow(newRow);
                    }
                    else
                    {
                        TypedDataSets.dsModule.NetTINsRow existing = _IC.DMIModule.NetTINs.FindBySerialNocTIN(_ind.Serial, item);
                        // As in version 7, an existing row is raised to the computed date only
                        // when that date is later.
                        if (dt > DataUtil.IntDateToDateTime(existing.ExpDT))
                        {
                            existing.ExpDT = DataUtil.DateTimeToIntDate(dt);
                        }
                    }
                }
            }


            // This save picks up rows added or edited by the reconciliation; if it fails, the
            // registry save below is skipped.
            if (_IC.DMIModule.NetTINs.GetChanges() != null)
            {
                DataSet ds;
                DataSet dt;

                ds = _IC.DMIGeneral;
                dt = _IC.DMIModule;
                int res = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath,
                                                                ref dt, ref ds, "NetTINs");
                if (res != 0)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                        "Error updating System Data.  Please contact support and provide error code: "
                        + res, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The registry is written through an indexed-table updater on CentralRW.dat in the
            // CommonData folder, using two values from vdbDataLayer. The using block disposes the
            // updater even on the early return.
            if (_ind.NettingLicData.NetLicReg.GetChanges() != null)
            {
                DataSet ds = _ind.NettingLicData;
                using (DataVdb.UpdateIndexedTable fc = new DataVdb.UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat", ds,
                                "NetLicReg"))
                {
                    int res = fc.Update(DataVdb.vdbDataLayer.IRPW,
                                        DataVdb.vdbDataLayer.OIRPW);
                    if (res != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                            "Error updating System Data.  Please contact support with error code: "
                            + res, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes NetLicAvail and NetLicReg rows that match the hard-coded serial and expiry
        /// values, then saves both tables.
        /// </summary>
        public void DeleteAvailNettingLicense()
        {
            foreach (TypedDataSets.NetLicData.NetLicAvailRow item in _ind.NettingLicData.NetLicAvail)
            {
                // && binds tighter than ||, so the first two conditions group together; every
                // alternative requires the same serial and differs only in ExpDT.
                if (_ind.Serial == "785833789030"
                && item.ExpDT == 20100729
                || (_ind.Serial == "785833789030" && item.ExpDT == 20100811)
                || (_ind.Serial == "785833789030" && item.ExpDT == 20100819)
                || (_ind.Serial == "785833789030" && item.ExpDT == 20100925)
                || (_ind.Serial == "785833789030" && item.ExpDT == 20101026)
                || (_ind.Serial == "785833789030" && item.ExpDT == 20101102))
                {
                    item.Delete();
                }
            }

            // Only one expiry value is removed from the registry, while six are removed from the
            // available pool above.
            foreach (TypedDataSets.NetLicData.NetLicRegRow item in
            _ind.NettingLicData.NetLicReg)
            {
                if (_ind.Serial == "785833789030"
                && item.ExpDT == 20100729)
                {
                    item.Delete();
                }
            }

            // Both tables are written only when NetLicReg has changes; deletions made only in
            // NetLicAvail stay in memory without being saved here.
            if (_ind.NettingLicData.NetLicReg.GetChanges() != null)
            {
                DataSet ds = _ind.NettingLicData;
                using (DataVdb.UpdateIndexedTable fc = new DataVdb.UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat", ds,
                                    "NetLicReg"))
                {
                    int res = fc.Update(DataVdb.vdbDataLayer.IRPW,
                                        DataVdb.vdbDataLayer.OIRPW);
                    if (res != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                            "Error updating System Data.  Please contact support with error code: "
                            + res, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // NetLicAvail shares the data set and file with NetLicReg but is written through a
                // second updater call; if the first write failed, this one is not attempted.
                using (DataVdb.UpdateIndexedTable fc = new DataVdb.UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat", ds,
                                        "NetLicAvail"))
                {
                    int res = fc.Update(DataVdb.vdbDataLayer.IRPW,
                                        DataVdb.vdbDataLayer.OIRPW);
                    if (res != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                        "Error updating System Data.  Please contact support and provide error code: "
                        + res, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether every identifier used by the current file holds a current netting
        /// license and fills AnalTINLicStatus for display. It returns true when nothing needs
        /// licensing or every listed identifier has Status 1.
        /// </summary>
        public bool NettingTINCheck()
        {
            _analTINLicStatus = new TypedDataSets.NetLicData.AnalTINLicStatusDataTable();

            // These versions need no per-identifier check: the table stays empty, the button is
            // hidden, and the check passes.
            if (InList(_ind.NVersion, new int[] { 2, 3, 4, 5, 7 }))
            {
                ShowLicensIDButton = false;
                EnableLicenseIDButton = false;

                return true;
            }
            else if (_ind.NVersion == 0)
            {
                // Version 0 always fails the check and shows an enabled button.
                ShowLicensIDButton = true;
                EnableLicenseIDButton = true;
                return false;
            }
            else
            {
                ShowLicensIDButton = true;
                EnableLicenseIDButton = false;
                // A DataView over CurrentRows leaves out deleted NetMods rows; ToTable copies the
                // rest, and Merge loads that copy into a typed table so the query below can use
                // typed columns.
                TypedDataSets.dsLocalRW.NetModsDataTable NM = new TypedDataSets.dsLocalRW.NetModsDataTable();
                NM.Merge(new DataView(_ind.INLocalRW.NetMods, "", "", DataViewRowState.CurrentRows).ToTable());
                // Joins Module to NetMods on ModNo, keeping only NetMods rows whose Identifier
                // equals the current file's, and yields the module IDNo. One identifier used by
                // several modules appears several times, which is why Distinct follows.
                var cm = from item in _IC.DMIModule.Module
                         from Id in NM
                         where item.ModNo == Id.ModNo
                         && Id.Identifier == _IC.CurrentFileID
                         select item.IDNo;

                // Every identifier starts as unlicensed with the caption "Assign"; a file row or
                // registry entry below may upgrade it.
                foreach (string item in cm.Distinct())
                {
                    TypedDataSets.NetLicData.AnalTINLicStatusRow row = _analTINLicStatus.NewAnalTINLicStatusRow();
                    row.IDNo = item;
                    row.Status = 0;
                    row.buttonText = "Assign";
                    row.LicEnabled = 0;
                    _analTINLicStatus.AddAnalTINLicStatusRow(row);

                    // Single quotes are doubled so the value stays inside the filter literal; an
                    // IDNo of O'B becomes cTIN='O''B'.
                    DataRow[] rows = _IC.DMIModule.NetTINs.Select("cTIN='" + item.Replace("'", "''") + "'");
                    if (rows.Count() > 0)
                    {
                        // Only the first matching NetTINs row is checked, and it counts only when
                        // its SerialNo is one of these two values; rows under other serials leave
                        // the identifier at "Assign".
                        if (rows[0]["SerialNo"].ToString() == "549849329863"
                        || rows[0]["SerialNo"].ToString() == "796347769332")
                        {
                            TypedDataSets.dsModule.NetTINsRow r = (TypedDataSets.dsModule.NetTINsRow)rows[0];
                            row.ExpDT = DataUtil.IntDateToDateTime(r.ExpDT);
                            // Status is 1 when the stored ExpDT is on or after DateCurrent; both
                            // are integer dates.
                            row.Status = r.ExpDT < _ind.DateCurrent ? 0 : 1;
                            row.buttonText = "Extend";
                        }
                    }
                }

                // Accepting changes marks the rows Unchanged, so the edits below and the Select
                // that follows work on committed rows.
                _analTINLicStatus.AcceptChanges();

                // The registry runs after the file rows and overwrites them, so for any identifier
                // it knows, its expiry decides Status and ExpDT.
                foreach (TypedDataSets.NetLicData.AnalTINLicStatusRow item in _analTINLicStatus)
                {
                    if (_ind.NettingLicData.NetLicReg.FindBycTIN(item.IDNo) != null)
                    {
                        TypedDataSets.NetLicData.NetLicRegRow lic = _ind.NettingLicData.NetLicReg.FindBycTIN(item.IDNo);
                        item.ExpDT = DataUtil.IntDateToDateTime(lic.ExpDT);
                        item.Status = lic.ExpDT < _ind.DateCurrent ? 0 : 1;
                        item.buttonText = "Extend";
                    }
                }

                _analTINLicStatus.AcceptChanges();
                // Counts the unlicensed rows. With three identifiers of which one is expired,
                // intcnt is 1 and the method returns false; with no identifiers it returns true
                // while the button stays disabled.
                int intcnt = _analTINLicStatus.Select("Status=0").Length;

                EnableLicenseIDButton = (_analTINLicStatus.Count > 0);

                return (intcnt == 0);
            }
        }

        /// <summary>
        /// Takes one license from the NetLicAvail pool for an identifier and sets NewExpDT. Only
        /// NumIDs on the pool row is changed, in memory; ProcessingNettingLicense is what persists
        /// it. A buttonText of "Extend" extends from ExpDT; any other text is treated as a new
        /// assignment.
        /// </summary>
        public bool AssignExtendNettingLicense(string buttonText, DateTime ExpDT)
        {
            if (buttonText == "Extend")
            {
                this._cancelExtend = false;
                // Runs the clock check before anything else, so a clock earlier than a known date
                // stops the extension before any pool row is touched.
                this.TestSysDate();
                if (this._systemDateViolation)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "This netting license extension cannot " +
                    "be performed at this time due to a discrepancy with the " +
                    "\n system clock's time.  Check to see " +
                    "that your system clock is set correctly and try again.  If " +
                    "\nthe problem persists, please contact " +
                    "support.", "EXTENSION FAILED", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                    return false;
                }

                DateTime currentDate = DataUtil.IntDateToDateTime(this._ind.DateCurrent);
                // An identifier still valid on DateCurrent can be extended, but only after the
                // user confirms; answering No sets CancelExtend and returns without changes.
                if (DataUtil.DateTimeToIntDate(ExpDT) >= this._ind.DateCurrent)
                {
                    DialogResult dialogResult = DMICustomMessageBox.DMIMessageBox.Show(
                          this._IC.MainFrm, "The TIN selected to extend is currently " +
                          "licensed through the Run To Date of the current " +
                          "\nanalysis.  Extending the license is " +
                          "entirely permissable but not necessary to run the analysis " +
                          "\nunder the current parameters.  Do you " +
                          "wish to continue?", "Verify Selection", MessageBoxButtons.YesNo,
                          MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.No)
                    {
                        this._cancelExtend = true;
                        return false;
                    }
                }
                DateTime expiredate;
                // The extension starts from the later of the current expiry and DateCurrent, so an
                // already expired license is not credited for the lapsed days.
                if (ExpDT > currentDate)
                {
                    expiredate = ExpDT;
                }
                else
                {
                    expiredate = currentDate;
                }

                // Select keeps pool rows with NumIDs above zero and sorts them by ExpDT ascending,
                // so the earliest-expiring pool is used first.
                foreach (DataRow licRow in this._ind.NettingLicData.NetLicAvail.Select("NumIDs>0", "ExpDT"))
                {
                    TypedDataSets.NetLicData.NetLicAvailRow lics = (TypedDataSets.NetLicData.NetLicAvailRow)licRow;
                    // The pool's remaining days, counted from DateCurrent, are added to the
                    // starting date. If the pool ends 100 days after DateCurrent and the license
                    // ends 20 days after it, the new expiry is the old expiry plus 100 days, which
                    // is 120 days after DateCurrent.
                    int rowsLength = (DataUtil.IntDateToDateTime(lics.ExpDT) - currentDate).Days;
                    // Pools that end on or before DateCurrent give no days and are passed over
                    // without being used.
                    if (rowsLength <= 0)
                    {
                        continue;
                    }

                    DateTime newExpiredate = expiredate.AddDays(rowsLength);
                    lics.NumIDs -= 1;

                    this._newExpDT = newExpiredate;
                    // Only the first usable pool is decremented. If none qualifies, NewExpDT is
                    // left unchanged and the method still returns true.
                    break;
                }
            }
            else
            {
                // A new assignment takes the first pool row with NumIDs left and uses that pool's
                // own ExpDT as the new expiry, with no day arithmetic and no clock check.
                foreach (DataRow licRow in this._ind.NettingLicData.NetLicAvail.Select("NumIDs>0", "ExpDT"))
                {
                    TypedDataSets.NetLicData.NetLicAvailRow lics = (TypedDataSets.NetLicData.NetLicAvailRow)licRow;
                    lics.NumIDs -= 1;

                    this._newExpDT = DataUtil.IntDateToDateTime(lics.ExpDT);
                    break;
                }
            }

            // True means no refusal and no cancellation, not that a pool row was actually taken.
            return true;
        }

        /// <summary>
        /// Persists the registry and then the available pool, each only if it has changes, and then
        /// runs UpdateLicensedTINs. A failed write shows the error code and returns false before
        /// the next step. Errors inside UpdateLicensedTINs are shown there but do not change the
        /// true returned here.
        /// </summary>
        public bool ProcessingNettingLicense()
        {
            if (_ind.NettingLicData.NetLicReg.GetChanges() != null)
            {
                DataSet ds = _ind.NettingLicData;
                using (DataVdb.UpdateIndexedTable fc = new DataVdb.UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat",
                                    ds, "NetLicReg"))
                {
                    int res = fc.Update(DataVdb.vdbDataLayer.IRPW,
                                        DataVdb.vdbDataLayer.OIRPW);
                    if (res != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                                "Error updating System Data.  Please contact support and provide "
                                + "error code: " + res, "Data Error", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            if (_ind.NettingLicData.NetLicAvail.GetChanges() != null)
            {
                DataSet ds = _ind.NettingLicData;
                using (DataVdb.UpdateIndexedTable fc = new DataVdb.UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat",
                                ds, "NetLicAvail"))
                {
                    int res = fc.Update(DataVdb.vdbDataLayer.IRPW,
                                        DataVdb.vdbDataLayer.OIRPW);
                    if (res != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                                "Error updating System Data.  Please contact support and provide "
                                + "error code: " + res.ToString(), "Data Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            UpdateLicensedTINs();
            return true;
        }

        /// <summary>
        /// Produces a seven-digit code, stores it as RandomLicCode in the first NetLicCode row,
        /// saves that table, and returns the digits, or "err" when the save fails.
        /// </summary>
        public string CreateFile() // Used to create "Random" Code. 
        {
            int ran = 0;
            byte[] buffer = new byte[4];

            using (RandomNumberGenerator r = RandomNumberGenerator.Create())
            {
                // Four random bytes become an int; the mask clears the sign bit, the product is
                // taken in int arithmetic, and the draw repeats until the absolute value prints as
                // exactly seven digits.
                do
                {
                    r.GetBytes(buffer);
                    ran = 10000000 * (BitConverter.ToInt32(buffer, 0) & int.MaxValue);
                } while (Math.Abs(ran).ToString().Length != 7);
            }

            // The code lives only in row 0, so a first row is created, with "-99" passed to
            // AddNetLicCodeRow, when the table is empty.
            if (_ind.NettingLicData.NetLicCode.Count == 0)
            {
                _ind.NettingLicData.NetLicCode.AddNetLicCodeRow("-99");
            }

            _ind.NettingLicData.NetLicCode[0].RandomLicCode = Math.Abs(ran).ToString();

            DataSet ds = _ind.NettingLicData;
            using (DataVdb.UpdateIndexedTable fc = new DataVdb.UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat",
                                    ds, "NetLicCode"))
            {
                // Only the NetLicCode table is written here; a nonzero result is shown to the user
                // and turned into the string "err", which callers must check before using the
                // value as a code.
                int res = fc.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
                if (res != 0)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                        "Error updating System Data.  Please contact support with error code: "
                        + res, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "err";
                }
            }
            return Math.Abs(ran).ToString();
        }

#region " License Code Calculation "

        /// <summary>
        /// Builds a 15-character code from the first seven characters of serial, four date
        /// characters, the first two characters of tins, the first character of UnusedChar and one
        /// range digit. nalg from 1 to 10 picks the order in which these are interleaved. A shorter
        /// serial, tins or UnusedChar raises an index exception; an nalg outside 1 to 10 shows a
        /// message and returns an empty string.
        /// </summary>
        public string create_netting_license_key(string serial, DateTime expdate,
            int nalg, string tins, string UnusedChar)
        {
            string month, ydy, day;
            string value;
            string check_date;
            string[] s = new string[7];
            int i;
            string[] md = new string[4];
            int j;
            string[] t = new string[2];

            object integer_result;

            // Both helpers get boxed ints here, so they take their int branches and return one
            // character each. Month 11 gives "A", day 5 gives "5", and with a year ending in 27,
            // value becomes "A527".
            month = Get_Month(expdate.Month); // Numeric pieces
            day = Get_Day(expdate.Day);

            // Substring(2, 2) takes the last two digits of a four-digit year.
            ydy = expdate.Year.ToString().Substring(2, 2);
            value = month + day + ydy;
            // An empty range string makes Check_The_License_Dates return the bucket the expiry
            // falls in, counted from now: "0" up to 18 months ahead, "1" up to 24, and so on up to
            // "9".
            check_date = Check_The_License_Dates("", expdate);
            for (i = 0; i <= 6; i++)
            {
                s[i] = serial[i].ToString();
            }

            for (i = 0; i <= 3; i++)
            {
                md[i] = value[i].ToString();
            }

            for (j = 0; j <= 1; j++)
            {
                t[j] = tins[j].ToString();
            }

            string[] u = new string[2];
            u[0] = UnusedChar.Substring(0, 1);
            u[1] = check_date;

            switch (nalg)
            {
                case 1:
                    // For layout 1 the serial characters land at positions 0, 2, 8, 11, 13, 9 and
                    // 6, which are exactly the positions that case 1 of Decode_Values joins to
                    // rebuild the seven-character code.
                    integer_result = s[0] + u[1] + s[1] + md[1] + t[0] + md[2] + s[6] + md[0] + s[2] + s[5] + u[0] + s[3] + md[3] + s[4] + t[1];
                    break;
                case 2:
                    integer_result = s[1] + u[0] + t[1] + md[0] + s[5] + s[4] + t[0] + s[6] + md[3] + s[3] + s[2] + md[1] + s[0] + u[1] + md[2];
                    break;
                case 3:
                    integer_result = s[5] + t[1] + s[6] + u[0] + md[3] + s[1] + md[0] + u[1] + s[4] + s[2] + md[1] + s[0] + md[2] + t[0] + s[3];
                    break;
                case 4:
                    integer_result = s[2] + u[0] + md[2] + s[5] + s[0] + t[1] + md[3] + s[3] + s[1] + s[4] + s[6] + md[0] + u[1] + t[0] + md[1];
                    break;
                case 5:
                    integer_result = s[1] + u[1] + md[1] + s[0] + u[0] + s[3] + s[6] + md[2] + s[5] + t[0] + s[2] + t[1] + s[4] + md[3] + md[0];
                    break;
                case 6:
                    integer_result = s[2] + u[1] + s[3] + s[5] + t[1] + s[0] + md[0] + s[6] + md[3] + s[4] + md[1] + s[1] + t[0] + md[2] + u[0];
                    break;
                case 7:
                    integer_result = md[0] + s[6] + s[3] + s[5] + u[0] + s[2] + s[4] + u[1] + t[0] + md[1] + md[2] + t[1] + s[1] + md[3] + s[0];
                    break;
                case 8:
                    integer_result = s[3] + u[0] + md[3] + t[0] + u[1] + md[1] + md[2] + s[4] + s[0] + s[2] + md[0] + t[1] + s[5] + s[1] + s[6];
                    break;
                case 9:
                    integer_result = t[0] + u[0] + s[3] + u[1] + s[6] + md[2] + s[1] + md[3] + s[2] + md[0] + s[5] + s[4] + md[1] + t[1] + s[0];
                    break;
                case 10:
                    integer_result = s[1] + t[0] + md[2] + md[0] + t[1] + u[1] + s[3] + u[0] + s[0] + s[5] + md[3] + s[4] + s[6] + s[2] + md[1];
                    break;
                default:
                    // This overload shows the message without an owner form.
                    DMICustomMessageBox.DMIMessageBox.Show("An invalid number was created for the algorithm.\n\nPlease contact support for further assistance.", "Invalid Serial Number", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    integer_result = "";
                    break;
            }

            return integer_result.ToString();
        }

        /// <summary>
        /// Used two ways. With an empty range it returns the bucket digit "0" to "9" that ExpDT
        /// falls in, counted from now. With a digit it returns "1" when ExpDT lies inside that
        /// digit's window and "0" otherwise.
        /// </summary>
        public string Check_The_License_Dates(string ExtentionRange, DateTime ExpDT)
        {
            DateTime RBMaxDate = DateTime.Now;
            DateTime RBMinDate = DateTime.Now;

            // Any non-empty range returns from inside this branch, so the chain of ifs further
            // down is reached only with an empty range.
            if (ExtentionRange.Length > 0)
            {
                switch (ExtentionRange)
                {
                    case "0":
                        // Bucket "0" keeps RBMinDate at now, so its window runs from now to 18
                        // months ahead.
                        RBMaxDate = DateTime.Now.AddMonths(18);
                        break;
                    case "1":
                        // Each later window starts one day after the previous window's end and
                        // ends at the next month boundary.
                        RBMinDate = DateTime.Now.AddMonths(18).AddDays(1);
                        RBMaxDate = DateTime.Now.AddMonths(24);
                        break;
                    case "2":
                        RBMinDate = DateTime.Now.AddMonths(24).AddDays(1);
                        RBMaxDate = DateTime.Now.AddMonths(36);
                        break;
                    case "3":
                        RBMinDate = DateTime.Now.AddMonths(36).AddDays(1);
                        RBMaxDate = DateTime.Now.AddMonths(48);
                        break;
                    case "4":
                        RBMinDate = DateTime.Now.AddMonths(48).AddDays(1);
                        RBMaxDate = DateTime.Now.AddMonths(60);
                        break;
                    case "5":
                        RBMinDate = DateTime.Now.AddMonths(60).AddDays(1);
                        RBMaxDate = DateTime.Now.AddMonths(72);
                        break;
                    case "6":
                        RBMinDate = DateTime.Now.AddMonths(72).AddDays(1);
                        RBMaxDate = DateTime.Now.AddMonths(84);
                        break;
                    case "7":
                        RBMinDate = DateTime.Now.AddMonths(84).AddDays(1);
                        RBMaxDate = DateTime.Now.AddMonths(96);
                        break;
                    case "8":
                        RBMinDate = DateTime.Now.AddMonths(96).AddDays(1);
                        RBMaxDate = DateTime.Now.AddMonths(108);
                        break;
                    case "9":
                        RBMinDate = DateTime.Now.AddMonths(108).AddDays(1);
                        // The last window ends at a fixed upper date instead of a month offset.
                        RBMaxDate = new DateTime(2050, 12, 31);
                        break;
                    default:
                        // A range outside "0" to "9" is treated as a failed match.
                        return "0";
                }

                // DataUtil.Between decides whether the window ends themselves count as inside.
                if (DataUtil.Between<DateTime>(ExpDT, RBMinDate, RBMaxDate) == true)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            else
            {
                // An expiry from now up to 18 months ahead is bucket "0".
                if (ExpDT >= DateTime.Now && ExpDT <= DateTime.Now.AddMonths(18))
                {
                    return "0";
                }
            }
            // Each bucket is open at its lower end and closed at its upper end. An expiry 20
            // months ahead returns "1"; once fewer than 18 months remain, the same date returns
            // "0".
            if (ExpDT > DateTime.Now.AddMonths(18) && ExpDT <= DateTime.Now.AddMonths(24))
            {
                return "1";
            }
            if (ExpDT > DateTime.Now.AddMonths(24) && ExpDT <= DateTime.Now.AddMonths(36))
            {
                return "2";
            }
            if (ExpDT > DateTime.Now.AddMonths(36) && ExpDT <= DateTime.Now.AddMonths(48))
            {
                return "3";
            }
            if (ExpDT > DateTime.Now.AddMonths(48) && ExpDT <= DateTime.Now.AddMonths(60))
            {
                return "4";
            }
            if (ExpDT > DateTime.Now.AddMonths(60) && ExpDT <= DateTime.Now.AddMonths(72))
            {
                return "5";
            }
            if (ExpDT > DateTime.Now.AddMonths(72) && ExpDT <= DateTime.Now.AddMonths(84))
            {
                return "6";
            }
            if (ExpDT > DateTime.Now.AddMonths(84) && ExpDT <= DateTime.Now.AddMonths(96))
            {
                return "7";
            }
            if (ExpDT > DateTime.Now.AddMonths(96) && ExpDT <= DateTime.Now.AddMonths(108))
            {
                return "8";
            }
            if (ExpDT > DateTime.Now.AddMonths(108) && ExpDT <= new DateTime(2050, 12, 31))
            {
                return "9";
            }

            // Past expiries, and those beyond the fixed upper date, also end up as "0".
            return "0";
        }

        /// <summary>
        /// Checks a 15-character code against cKey, the seven serial characters the caller expects,
        /// by trying ten character layouts in turn. In the first layout whose serial positions
        /// spell cKey, it decodes expiry, identifier count, range digit and extra character,
        /// validates them, and stores one NettKey row. No match, or any failed check, returns
        /// false.
        /// </summary>
        public bool Decode_Values(string cEncrpyted_Value, string cKey)
        {
            if (cEncrpyted_Value.Length != 15)
            {
                return false;
            }

            _nettKey = new TypedDataSets.NetLicData.NettKeyDataTable();
            string[] s = new string[15];
            for (int i = 0; i <= 14; i++)
            {
                // Each character is kept as a one-character string, so Get_Month and Get_Day below
                // take their string branches and return two-digit values.
                s[i] = cEncrpyted_Value[i].ToString();
            }
            object intKey = null;
            string Month = "";
            string Day = "";
            string TempYear = "";
            DateTime Dt = DateTime.MinValue;
            int TINCount = 0;
            string extImport = "";
            string useImp = "";

            for (int i = 1; i <= 10; i++)
            {
                switch (i)
                {
                    case 1:
                        // In layout 1, positions 7, 3, 5 and 12 hold the month, day and year
                        // characters, 4 and 14 the identifier count, 1 the range digit and 10 the
                        // extra character, which matches what nalg 1 of create_netting_license_key
                        // writes.
                        intKey = s[0] + s[2] + s[8] + s[11] + s[13] + s[9] + s[6];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[7]);
                            Day = Get_Day(s[3]);
                            TempYear = "";
                            if (IsNumeric(s[5]) && IsNumeric(s[12]))
                            {
                                // The two year characters are read as the last two digits of a
                                // year starting with 20; any non-digit rejects the code before a
                                // date is built.
                                TempYear = "20" + s[5] + s[12];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            // The two count characters are joined and parsed as one number, so "0"
                            // and "5" give 5 identifiers.
                            TINCount = Convert.ToInt32(s[4] + s[14]);
                            extImport = s[1];
                            // The range digit must be numeric because Check_The_License_Dates
                            // below uses it to pick the window.
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[10];
                        }
                        break;
                    case 2:
                        intKey = s[12] + s[0] + s[10] + s[9] + s[5] + s[4] + s[7];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[3]);
                            Day = Get_Day(s[11]);
                            TempYear = "";
                            if (IsNumeric(s[14]) && IsNumeric(s[8]))
                            {
                                TempYear = "20" + s[14] + s[8];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[6] + s[2]);
                            extImport = s[13];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[1];
                        }
                        break;
                    case 3:
                        intKey = s[11] + s[5] + s[9] + s[14] + s[8] + s[0] + s[2];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[6]);
                            Day = Get_Day(s[10]);
                            TempYear = "";
                            if (IsNumeric(s[12]) && IsNumeric(s[4]))
                            {
                                TempYear = "20" + s[12] + s[4];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[13] + s[1]);
                            extImport = s[7];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[3];
                        }
                        break;
                    case 4:
                        intKey = s[4] + s[8] + s[0] + s[7] + s[9] + s[3] + s[10];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[11]);
                            Day = Get_Day(s[14]);
                            TempYear = "";
                            if (IsNumeric(s[2]) && IsNumeric(s[6]))
                            {
                                TempYear = "20" + s[2] + s[6];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[13] + s[5]);
                            extImport = s[12];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[1];
                        }
                        break;
                    case 5:
                        intKey = s[3] + s[0] + s[10] + s[5] + s[12] + s[8] + s[6];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[14]);
                            Day = Get_Day(s[2]);
                            TempYear = "";
                            if (IsNumeric(s[7]) && IsNumeric(s[13]))
                            {
                                TempYear = "20" + s[7] + s[13];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[9] + s[11]);
                            extImport = s[1];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[4];
                        }
                        break;
                    case 6:
                        intKey = s[5] + s[11] + s[0] + s[2] + s[9] + s[3] + s[7];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[6]);
                            Day = Get_Day(s[10]);
                            TempYear = "";
                            if (IsNumeric(s[13]) && IsNumeric(s[8]))
                            {
                                TempYear = "20" + s[13] + s[8];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[12] + s[4]);
                            extImport = s[1];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[14];
                        }
                        break;
                    case 7:
                        intKey = s[14] + s[12] + s[5] + s[2] + s[6] + s[3] + s[1];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[0]);
                            Day = Get_Day(s[9]);
                            TempYear = "";
                            if (IsNumeric(s[10]) && IsNumeric(s[13]))
                            {
                                TempYear = "20" + s[10] + s[13];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[8] + s[11]);
                            extImport = s[7];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[4];
                        }
                        break;
                    case 8:
                        intKey = s[8] + s[13] + s[9] + s[0] + s[7] + s[12] + s[14];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[10]);
                            Day = Get_Day(s[5]);
                            TempYear = "";
                            if (IsNumeric(s[6]) && IsNumeric(s[2]))
                            {
                                TempYear = "20" + s[6] + s[2];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[3] + s[11]);
                            extImport = s[4];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[1];
                        }
                        break;
                    case 9:
                        intKey = s[14] + s[6] + s[8] + s[2] + s[11] + s[10] + s[4];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[9]);
                            Day = Get_Day(s[12]);
                            TempYear = "";
                            if (IsNumeric(s[5]) && IsNumeric(s[7]))
                            {
                                TempYear = "20" + s[5] + s[7];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[0] + s[13]);
                            extImport = s[3];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[1];
                        }
                        break;
                    case 10:
                        intKey = s[8] + s[0] + s[13] + s[6] + s[11] + s[9] + s[12];
                        if (intKey.ToString() == cKey)
                        {
                            Month = Get_Month(s[3]);
                            Day = Get_Day(s[14]);
                            TempYear = "";
                            if (IsNumeric(s[2]) && IsNumeric(s[10]))
                            {
                                TempYear = "20" + s[2] + s[10];
                                Dt = new DateTime(Convert.ToInt32(TempYear), Convert.ToInt32(Month), Convert.ToInt32(Day));
                            }
                            else
                            {
                                return false;
                            }
                            TINCount = Convert.ToInt32(s[1] + s[4]);
                            extImport = s[5];
                            if (!IsNumeric(extImport))
                            {
                                return false;
                            }
                            useImp = s[7];
                        }
                        break;
                }
                // Reached once per layout tried; only the layout whose seven characters equal cKey
                // gets past this test, and it ends the method with true or false.
                if (intKey.ToString() == cKey)
                {
                    if (Month == "0") { return false; }
                    if (Day == "0") { return false; }
                    if (!CheckDate(TempYear, Month, Day)) { return false; }

                    // The decoded expiry must still lie in the window its range digit names,
                    // counted from now. A code issued when the expiry was 20 months ahead carries
                    // "1" and is refused once fewer than 18 months remain.
                    if (Check_The_License_Dates(extImport, Dt) == "0")
                    {
                        return false;
                    }
                    // _nettKey gets exactly one row on success; the seven-character code is stored
                    // as cCode.
                    TypedDataSets.NetLicData.NettKeyRow tempRow = _nettKey.NewNettKeyRow();
                    tempRow.NumberOfTins = TINCount;
                    tempRow.ExpDate = Dt;
                    tempRow.cCode = intKey.ToString();
                    tempRow.cUnused = useImp;
                    _nettKey.AddNettKeyRow(tempRow);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reports whether the three strings form a real calendar date; a conversion failure or an
        /// out-of-range value is caught and turned into false.
        /// </summary>
        private bool CheckDate(string yr, string mn, string dy)
        {
            try
            {
                DateTime d = new DateTime(Convert.ToInt32(yr), Convert.ToInt32(mn), Convert.ToInt32(dy));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Maps in both directions by runtime type. A string digit from "0" to "9" gives "01" to
        /// "10", "A" gives "11", "C" gives "12", and anything else gives "00". A boxed int from 1
        /// to 12 gives the reverse single character, and anything else gives "0". A non-string that
        /// is not a boxed int fails the cast.
        /// </summary>
        private string Get_Month(object MonthIn)
        {
            if (MonthIn.GetType() == typeof(string))
            {
                if (MonthIn.ToString() == "0")
                {
                    return "01";
                }
                if (MonthIn.ToString() == "1")
                {
                    return "02";
                }
                if (MonthIn.ToString() == "2")
                {
                    return "03";
                }
                if (MonthIn.ToString() == "3")
                {
                    return "04";
                }
                if (MonthIn.ToString() == "4")
                {
                    return "05";
                }
                if (MonthIn.ToString() == "5")
                {
                    return "06";
                }
                if (MonthIn.ToString() == "6")
                {
                    return "07";
                }
                if (MonthIn.ToString() == "7")
                {
                    return "08";
                }
                if (MonthIn.ToString() == "8")
                {
                    return "09";
                }
                if (MonthIn.ToString() == "9")
                {
                    return "10";
                }
                if (MonthIn.ToString() == "A")
                {
                    return "11";
                }
                if (MonthIn.ToString() == "C")
                {
                    return "12";
                }
                return "00";
            }
            if ((int)MonthIn == 1)
            {
                return "0";
            }
            if ((int)MonthIn == 2)
            {
                return "1";
            }
            if ((int)MonthIn == 3)
            {
                return "2";
            }
            if ((int)MonthIn == 4)
            {
                return "3";
            }
            if ((int)MonthIn == 5)
            {
                return "4";
            }
            if ((int)MonthIn == 6)
            {
                return "5";
            }
            if ((int)MonthIn == 7)
            {
                return "6";
            }

            if ((int)MonthIn == 8)
            {
                return "7";
            }
            if ((int)MonthIn == 9)
            {
                return "8";
            }
            if ((int)MonthIn == 10)
            {
                return "9";
            }
            if ((int)MonthIn == 11)
            {
                return "A";
            }
            if ((int)MonthIn == 12)
            {
                return "C";
            }
            return "0";
        }

        /// <summary>
        /// Same two-way scheme for days. Strings "1" to "9" give "01" to "09", and the letters in
        /// the order listed give "10" to "31"; anything else gives "0". Ints 1 to 31 give the
        /// reverse single character, and other values give "0".
        /// </summary>
        private string Get_Day(object uDay)
        {
            if (uDay.GetType() == typeof(string))
            {
                if (uDay.ToString() == "1")
                {
                    return "01";
                }
                if (uDay.ToString() == "2")
                {
                    return "02";
                }
                if (uDay.ToString() == "3")
                {
                    return "03";
                }
                if (uDay.ToString() == "4")
                {
                    return "04";
                }
                if (uDay.ToString() == "5")
                {
                    return "05";
                }
                if (uDay.ToString() == "6")
                {
                    return "06";
                }
                if (uDay.ToString() == "7")
                {
                    return "07";
                }
                if (uDay.ToString() == "8")
                {
                    return "08";
                }
                if (uDay.ToString() == "9")
                {
                    return "09";
                }
                if (uDay.ToString() == "A")
                {
                    return "10";
                }
                if (uDay.ToString() == "B")
                {
                    return "11";
                }
                if (uDay.ToString() == "C")
                {
                    return "12";
                }
                if (uDay.ToString() == "D")
                {
                    return "13";
                }
                if (uDay.ToString() == "E")
                {
                    return "14";
                }
                if (uDay.ToString() == "F")
                {
                    return "15";
                }
                if (uDay.ToString() == "G")
                {
                    return "16";
                }
                if (uDay.ToString() == "H")
                {
                    return "17";
                }
                if (uDay.ToString() == "Y")
                {
                    return "18";
                }
                if (uDay.ToString() == "J")
                {
                    return "19";
                }
                if (uDay.ToString() == "K")
                {
                    return "20";
                }
                if (uDay.ToString() == "L")
                {
                    return "21";
                }
                if (uDay.ToString() == "M")
                {
                    return "22";
                }
                if (uDay.ToString() == "N")
                {
                    return "23";
                }
                if (uDay.ToString() == "W")
                {
                    return "24";
                }
                if (uDay.ToString() == "P")
                {
                    return "25";
                }
                if (uDay.ToString() == "Q")
                {
                    return "26";
                }
                if (uDay.ToString() == "R")
                {
                    return "27";
                }
                if (uDay.ToString() == "X")
                {
                    return "28";
                }
                if (uDay.ToString() == "T")
                {
                    return "29";
                }
                if (uDay.ToString() == "U")
                {
                    return "30";
                }
                if (uDay.ToString() == "V")
                {
                    return "31";
                }
                return "0";
            }
            if ((int)uDay == 1)
            {
                return "1";
            }
            if ((int)uDay == 2)
            {
                return "2";
            }
            if ((int)uDay == 3)
            {
                return "3";
            }
            if ((int)uDay == 4)
            {
                return "4";
            }
            if ((int)uDay == 5)
            {
                return "5";
            }
            if ((int)uDay == 6)
            {
                return "6";
            }
            if ((int)uDay == 7)
            {
                return "7";
            }
            if ((int)uDay == 8)
            {
                return "8";
            }
            if ((int)uDay == 9)
            {
                return "9";
            }
            if ((int)uDay == 10)
            {
                return "A";
            }
            if ((int)uDay == 11)
            {
                return "B";
            }
            if ((int)uDay == 12)
            {
                return "C";
            }
            if ((int)uDay == 13)
            {
                return "D";
            }
            if ((int)uDay == 14)
            {
                return "E";
            }
            if ((int)uDay == 15)
            {
                return "F";
            }
            if ((int)uDay == 16)
            {
                return "G";
            }
            if ((int)uDay == 17)
            {
                return "H";
            }
            if ((int)uDay == 18)
            {
                return "Y";
            }
            if ((int)uDay == 19)
            {
                return "J";
            }
            if ((int)uDay == 20)
            {
                return "K";
            }
            if ((int)uDay == 21)
            {
                return "L";
            }
            if ((int)uDay == 22)
            {
                return "M";
            }
            if ((int)uDay == 23)
            {
                return "N";
            }
            if ((int)uDay == 24)
            {
                return "W";
            }
            if ((int)uDay == 25)
            {
                return "P";
            }
            if ((int)uDay == 26)
            {
                return "Q";
            }
            if ((int)uDay == 27)
            {
                return "R";
            }
            if ((int)uDay == 28)
            {
                return "X";
            }
            if ((int)uDay == 29)
            {
                return "T";
            }
            if ((int)uDay == 30)
            {
                return "U";
            }
            if ((int)uDay == 31)
            {
                return "V";
            }
            return "0";
        }

#endregion // License Code Calculation

        /// <summary>
        /// Thin wrapper over Enumerable.Contains, used for the version test in NettingTINCheck.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Raises _systemDateViolation when the latest date known to the application is later than
        /// the system clock. It gathers three dates: the latest entry in RemoveNettingFrm's
        /// DateList, the latest CreateDT in FileDefaults and DateCurrent.
        /// </summary>
        private void TestSysDate()
        {
            List<DateTime> existDates = new List<DateTime>();
            // The form is created only to read its DateList and is disposed at once; the list
            // reference is kept after disposal.
            using (RemoveNettingFrm remFrm = new RemoveNettingFrm(_IC))
            {
                existDates = remFrm.DateList;
            }
            // An empty list counts as DateTime.MinValue, so it cannot win the comparison below.
            DateTime tempLic = existDates.Count > 0 ? existDates.Max(g => g) : DateTime.MinValue;
            DateTime tempFileDefault = DataUtil.IntDateToDateTime(_ind.INLocalRW.FileDefaults.Max(g => g.CreateDT));
            DateTime tempCurrent = DataUtil.IntDateToDateTime(_ind.DateCurrent);
            DateTime temp = DateTime.MinValue;
            // When one of the three dates is strictly the largest, temp takes that date; the else
            // branch takes the license date.
            if (tempCurrent > tempLic && tempCurrent > tempFileDefault)
            {
                temp = tempCurrent;
            }
            else if (tempFileDefault > tempCurrent && tempFileDefault > tempLic)
            {
                temp = tempFileDefault;
            }
            else
            {
                temp = tempLic;
            }

            // A tolerance of zero: a known date even slightly ahead of DateTime.Now counts as a
            // violation.
            if (temp > DateTime.Now)
            {
                _systemDateViolation = true;
            }
        }

        /// <summary>
        /// True for a non-empty string made only of ASCII digits, with an optional leading minus
        /// sign. "7" and "-12" pass, "A" fails, and a lone "-" passes because nothing remains to
        /// test.
        /// </summary>
        private bool IsNumeric(string str)
        {
            System.Text.RegularExpressions.Regex rx =
                new System.Text.RegularExpressions.Regex("[^0-9]");

            if (str.Length == 0)
            {
                return false;
            }
            // The pattern matches any character that is not a digit, so a match means the string
            // is not numeric.
            return !rx.IsMatch(str.Substring(0, 1) == "-" ? str.Substring(1) : str);
        }

        #region " IDisposable Support"

		public void Dispose()
        {
            Dispose(true); // Dispose of unmanaged resources
            GC.SuppressFinalize(this); // Remove from garbage collection 
        }

		/// <summary>
		/// The disposing argument is ignored; both paths only set the flag, since there is nothing
		/// to release.
		/// </summary>
		private void Dispose(bool disposing)
        {
			if (!disposed)
            {
                disposed = true; // Mark the object as disposed
            }
        }

        ~NettingLicControl()
        {
			// Call Dispose when garbage collected
			Dispose(false);
        }

	#endregion
	}

}
