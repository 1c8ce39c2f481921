/*
 * Lets a user pick a folder of .INT archives, lists the archives whose export description can be
 * read, and installs the chosen one's JurInt.VISF as the active interest table. LoadImports opens
 * each archive through the one shared ZipForge object, parses its export and version text into
 * _dtImportTable, and fills the grid row for row in the same order. fpSpreadImport_EnterCell
 * records the selected row in irowpointer and shows its details. btnProcess_Click checks that
 * row's packed version against the running assembly, extracts and verifies the table, swaps it
 * into place, raises IntRatesReSet and then calls UpdateTimeStamp. The password state in zip and
 * TryOldPw carries over between archives and between both readers.
 */
#define TRACE
namespace InterestRateControl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using ComponentAce.Compression.Archiver;
    using ComponentAce.Compression.ZipForge;
    using DMICustomMessageBox;
    using FarPoint.Win.Spread;
    using InterestRatesPlugInLib;

    public class IntRates_Import : System.Windows.Forms.Form
    {
        #region important
        /// <summary>
        /// Signature of the notification raised by btnProcess_Click once the new JurInt.VISF has
        /// been moved into place and its ACL set, and before the stored timestamp is rewritten.
        /// </summary>
        public delegate void dIntRatesReSet();
        public event dIntRatesReSet IntRatesReSet;

        /// <summary>
        /// Keeps the shared system settings, builds the archive reader with the vdbDataLayer.IRPW
        /// password, and leaves Import disabled until the Load handler finds something to import.
        /// </summary>
        public IntRates_Import(SysWide aSys)
        {
            InitializeComponent();

            _SysVars = aSys;

            this.btnProcess.Enabled = false;

            // This one zip object is reused for every archive read in the form; its Password is
            // changed by the retry logic and stays changed for later archives and for
            // btnProcess_Click.
            this.zip = DataUtil.CreateNewZipObject(vdbDataLayer.IRPW);

            FpV4.Reset(fpSpreadImport);

            // Only the DMI caller recolours the three panels; other callers keep the designer
            // colours.
            if (_SysVars.CallSys == CallIngSystem.DMI)
            {
                this.panel1.BackColor = _SysVars.colorLight1;
                this.panel2.BackColor = _SysVars.colorLight1;
                this.panel3.BackColor = _SysVars.colorLight1;
            }
        }
        #endregion

        private SysWide _SysVars;
        /// <summary>
        /// One row per readable archive, in the same order as the grid rows, so grid row n is table
        /// row n; EnterCell and btnProcess_Click depend on that match.
        /// </summary>
        private DataTable _dtImportTable;
        /// <summary>
        /// Index of the grid row last entered; btnProcess_Click reads the version of this row, so
        /// it must be kept in step with the grid selection.
        /// </summary>
        private int irowpointer;
        /// <summary>
        /// Schema template built by CreateTbl; LoadImports clones it for each scan.
        /// </summary>
        private DataTable dtImport;
        private ZipForge zip;
        /// <summary>
        /// Loaded from DMI.SAC in btnProcess_Click and then edited by UpdateTimeStamp, so
        /// UpdateTimeStamp may only run after that load.
        /// </summary>
        DataSet dsSAC;
        /// <summary>
        /// True while zip.Password holds vdbDataLayer.OIRPW; each password failure flips it, so
        /// attempts alternate between the two passwords, and the flag is not reset per archive.
        /// </summary>
        private bool TryOldPw;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnSel;
        private System.Windows.Forms.TextBox txtSelPath;
        private System.Windows.Forms.Label lbllook;
        private System.Windows.Forms.Label lblFimport;
        private System.Windows.Forms.Label lblcom;
        private System.Windows.Forms.Label lblver;
        private System.Windows.Forms.Label lblFname;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnProcess;
        private FarPoint.Win.Spread.FpSpread fpSpreadImport;
        private FarPoint.Win.Spread.SheetView fpSpreadImport_Sheet1;
        /// <summary>
        /// These three labels serve only as size sources: LoadImports copies their Width and Height
        /// into the grid column widths and row height, so resizing them in the designer resizes the
        /// grid.
        /// </summary>
        private System.Windows.Forms.Label col322h20sizer;
        private System.Windows.Forms.Label col167sizer;
        private System.Windows.Forms.Label col105sizer;

        /// <summary>
        /// Starts the search in the user's Personal folder and enables Import only when LoadImports
        /// returns 0, meaning at least one archive was listed.
        /// </summary>
        private void IntRates_Import_Load(object sender, System.EventArgs e)
        {
            this.Text = "Import Table";
            this.txtSelPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (this.LoadImports() != 0)
            {
                this.btnProcess.Enabled = false;
            }
            else
            {
                this.btnProcess.Enabled = true;
            }

            // The Maintenance caller lets panel1 fill the whole form.
            if (_SysVars.CallSys == CallIngSystem.Maintenance)
            {
                this.panel1.Dock = DockStyle.Fill;
            }

        } // END formload


        /// <summary>
        /// Builds the schema only on first use; later calls just empty it. Every column is a
        /// string, so versions stay as text until they are parsed for display or comparison.
        /// </summary>
        private void CreateTbl()
        {
            if (dtImport == null)
            {
                dtImport = new DataTable();

                dtImport.Columns.Add("ExpName", System.Type.GetType("System.String"));
                dtImport.Columns.Add("sUser", System.Type.GetType("System.String"));
                dtImport.Columns.Add("sName", System.Type.GetType("System.String"));
                dtImport.Columns.Add("Office", System.Type.GetType("System.String"));
                dtImport.Columns.Add("sDate", System.Type.GetType("System.String"));
                dtImport.Columns.Add("Comm", System.Type.GetType("System.String"));
                dtImport.Columns.Add("GUIVersion", System.Type.GetType("System.String"));
                dtImport.Columns.Add("VerIntComp", System.Type.GetType("System.String"));
                dtImport.Columns.Add("VerDMI", System.Type.GetType("System.String"));
                dtImport.Columns.Add("FilePath", System.Type.GetType("System.String"));

                // Keying on ExpName lets btnProcess_Click find a row by the name shown in
                // txtFileName; the key is carried into _dtImportTable by Clone, so two archives
                // giving the same ExpName cannot both be added.
                dtImport.PrimaryKey = new DataColumn[] { dtImport.Columns["ExpName"] }; // FP27291 human readable Expfile name
            }

            dtImport.Clear();
        } // END CreateTbl()

        /// <summary>
        /// Pulls out:
        /// USERNAME: Expfile.txt 0 - LOGGED IN user
        /// ABBREV:   Expfile.txt 1 - USER who exported
        /// NAME:     Expfile.txt 2 - Name of USER who exported
        /// OFFICE:   Expfile.txt 3 - Office where user works
        /// DATE:     Expfile.txt 4 - Date of export
        /// COMMENT:  Expfile.txt 5 - Description by whom exported
        /// GUIVER:   Expfile.txt 6 - the GUI version of export
        /// 
        /// COMPVER:  Verfile.txt 1 - the INT version of export
        /// 
        /// DMIVER:   Verfile.txt 3 - the DMI version of export
        /// 
        /// </summary>
        /// <returns>0 when import files were found, -1 on an archive error, -2 when none were found</returns>
        private int LoadImports()
        {
            #region do create dtImport
            this.CreateTbl();
            #endregion

            // Counts password failures for the current archive; it is reset for each file so every
            // archive gets its own three tries.
            int j = 0;

            // Clone copies the columns and primary key but no rows, so each scan starts from an
            // empty list.
            _dtImportTable = dtImport.Clone();
            string[] m_Files = Directory.GetFiles(txtSelPath.Text.Trim(), "*.INT");

            foreach (string p in m_Files)
            {
                j = 0;

                string sLUser = "";
                string sDMIVer = "";  // contents of Verfile.txt
                bool bNeedPW = false;

                // One pass per password attempt; it ends by break after a successful read or a
                // FindFirst miss, or leaves the method with -1.
                while (true)
                {
                    zip.FileName = p;

                    #region set the file attempt indexer = 0;
                    int i = 0;
                    bool bOpenArch = false;

                    // Up to 20 read-only opens one second apart, about 20 seconds in all, waiting
                    // for another process to release its exclusive hold on the file.
                    while (i < 20)
                    {
                        try
                        {
                            zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                            bOpenArch = true;
                        }
                        catch
                        {
                            ++i;
                            Thread.Sleep(1000); // sets delay 1 seconds before try / catch again
                            continue;
                        }

                        break;

                    } // ends attempt loop ==20
                    #endregion

                    // The read/write attempt only logs its error; whatever it does, the message is
                    // shown and the whole scan stops with -1, so no archive, including ones
                    // already parsed, reaches the grid.
                    if (!bOpenArch)
                    {
                        // if the file could not be read in an exclusive mode - at least try to open in read/write
                        try
                        {
                            zip.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        }
                        catch (Exception e)
                        {
                            DataUtil.LogZipForgeEx(e);
                        }

                        DMIMessageBox.Show(this, "An error occurred in attempting to process interest table update.  The data file could not be locked.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return -1;
                    } // Not bOpenArch

                    sLUser = "";
                    sDMIVer = "";

                    // InterestNet callers look for EXPFILE.TXT, all other callers for
                    // DMI48Expfile.txt.
                    string _sEXPFile = _SysVars.CallSys == CallIngSystem.InterestNet ? "EXPFILE.TXT" : "DMI48Expfile.txt";

                    string _sVerFile = "Verfile.txt"; // NEW this is the Verfile.txt which sits just inside DMI_IN subFolder, which holds the IntCompGUI version

                    bNeedPW = false;

                    // Receives the item located by FindFirst; only the true or false result is
                    // used below.
                    ArchiveItem m_ai = new ArchiveItem();

                    #region attempt extract
                    try
                    {
                        // Both texts are read only when the export file exists; an archive without
                        // it is marked and skipped later with no message.
                        if (zip.FindFirst(_sEXPFile, ref m_ai))
                        {
                            zip.ExtractToString(_sEXPFile.ToString(), out sLUser); // main source of loading the import tables
                            zip.ExtractToString(_sVerFile.ToString(), out sDMIVer);
                        }
                        else
                        {
                            bNeedPW = true; // file was not of new lineage
                        }
                    }
                    catch (System.Exception e)
                    {
                        // If the Zipforge ex is password... try the old password
                        if (e.Message != "Incorrect password is specified for the encrypted archive.")
                        {
                            DataUtil.LogZipForgeEx(e);
                        }

                        // Closed before the retry so the next OpenArchive starts from a fresh
                        // state with the new password.
                        zip.CloseArchive();

                        // It has to be locked, if ex msg doesnt specify incorrect pw then it is something else 
                        if (e.Message != "Incorrect password is specified for the encrypted archive." || j > 1)
                        {
                            DMIMessageBox.Show(this, "An error occurred in extracting from the following file: \n\n" + zip.FileName + "\n\nThe file could not be locked.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return -1;
                        }

                        // It is incorrect password, try the old one
                        if (!TryOldPw)
                        {
                            zip.Password = vdbDataLayer.OIRPW;
                            TryOldPw = true;
                        }
                        else
                        {
                            zip.Password = vdbDataLayer.IRPW; // reset and now we will hit a hard error
                            TryOldPw = false;
                        }

                        j += 1;
                        continue;
                    }
                    #endregion

                    // Reached only after a successful read or a FindFirst miss.
                    break;
                }

                // The archive is closed before parsing; everything needed is already held in the
                // two strings.
                zip.CloseArchive();

                // Archives missing the export file, or with empty export text, add no row.
                if (!bNeedPW) // ret false of FindFirst()
                {
                    string sExpName = Path.GetFileNameWithoutExtension(p);


                    if (sLUser.Length > 0)
                    {
                        // The parsed export line must have at least seven fields; field 0 is not
                        // used here, fields 1 to 6 fill the row.
                        string[] arLUser = DataUtil.ParseCSVstring(sLUser);

                        string sUser = "";
                        string sName = "";
                        string sOffice = "";
                        string sDate = "";
                        string sComm = "";
                        string sGUIVer = "";

                        double dINTver = 0.00;
                        double dGUIver = 0.00;
                        // With no code 3 line, the packed form of 1.0 is used so the package
                        // still shows.
                        string sDMIver = "1000000"; // forces import

                        sUser = arLUser[1];
                        sName = arLUser[2];
                        sOffice = arLUser[3];
                        sDate = arLUser[4];
                        sComm = arLUser[5];
                        sGUIVer = arLUser[6];

                        // Each Verfile line of the form code,version becomes one row; Code is an
                        // int column so the text code is converted and the filters below can
                        // compare numbers.
                        DataTable dtINTGUIver = new DataTable();

                        DataColumn dcValu = new DataColumn("Code", typeof(int));
                        DataColumn dcNver = new DataColumn("nver", typeof(String));

                        dtINTGUIver.Columns.Add(dcValu);
                        dtINTGUIver.Columns.Add(dcNver);

                        // Splitting on both CR and LF with empty entries removed handles CRLF or
                        // LF line ends and blank lines; each remaining line must contain a comma.
                        string[] arsArchive = sDMIVer.Split(new Char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                        string sValu = "";
                        string sNver = "";

                        for (int k = 0; k < arsArchive.Length; k++)
                        {
                            string[] arsParse = arsArchive[k].Split(",".ToCharArray());

                            sValu = arsParse[0];
                            sNver = arsParse[1];

                            DataRow dr = dtINTGUIver.NewRow();

                            dr["Code"] = sValu;
                            dr["nver"] = sNver;

                            dtINTGUIver.Rows.Add(dr);
                        }

                        dtINTGUIver.AcceptChanges();

                        // Code 1 gives the table-component version shown as VerIntComp with two
                        // decimals; when absent, 1.0 is used.
                        DataView dvMacrover = new DataView(dtINTGUIver, "Code = 1", "", DataViewRowState.CurrentRows);

                        if (dvMacrover.Count > 0)
                        {
                            dINTver = Convert.ToDouble(dvMacrover[0]["nver"]);
                        }
                        else
                        {
                            dINTver = 1.0; // forces import
                        }

                        // Code 2 gives the GUI version, 5.17 when absent; it is used for VerDMI
                        // only for InterestNet callers.
                        DataView dvMiscver = new DataView(dtINTGUIver, "Code = 2", "", DataViewRowState.CurrentRows);

                        if (dvMiscver.Count > 0)
                        {
                            dGUIver = Convert.ToDouble(dvMiscver[0]["nver"]);
                        }
                        else
                        {
                            dGUIver = 5.17; // forces import
                        }

                        if (dtINTGUIver.Select("Code = 3", "", DataViewRowState.CurrentRows).Length > 0)
                        {
                            sDMIver = dtINTGUIver.Select("Code = 3", "", DataViewRowState.CurrentRows)[0]["nver"].ToString().Trim();
                        }

                        DataRow drinsert = _dtImportTable.NewRow();

                        drinsert["ExpName"] = sExpName;
                        drinsert["sUser"] = sUser;
                        drinsert["sName"] = sName;
                        drinsert["Office"] = sOffice;
                        drinsert["sDate"] = sDate;
                        drinsert["Comm"] = sComm;
                        drinsert["GUIVersion"] = sGUIVer;
                        drinsert["VerIntComp"] = dINTver.ToString("0.00");
                        // InterestNet stores the raw code-2 text in dotted form, falling back to
                        // dGUIver as text; other callers store the packed code-3 string. This one
                        // value drives both the Release display and the version check on Import.
                        drinsert["VerDMI"] = _SysVars.CallSys == CallIngSystem.InterestNet ? (dvMiscver.Count > 0 ? dvMiscver[0]["nver"].ToString().Trim() : dGUIver.ToString()) : sDMIver;
                        drinsert["FilePath"] = p;

                        _dtImportTable.Rows.Add(drinsert);
                    } // if sluser.IsNUllOrEmpty
                } // if dNeedPW = 0;
            } // foreach _sFiles p

            _dtImportTable.AcceptChanges();

            // Clears the grid before refilling it from the new scan.
            fpSpreadImport.ActiveSheet.RowCount = 0;

            if (_dtImportTable.Rows.Count > 0)
            {
                // Row 0 is shown as the selection, so its name, release and comment fill the
                // detail boxes.
                txtFileName.Text = _dtImportTable.Rows[0]["ExpName"].ToString();

                int imaj = 0;
                int imin = 0;
                int irev = 0;

                // Dotted InterestNet values show only major and minor, with revision 0, so 5.12
                // shows as Release 5.12.0. Packed values are cut at fixed positions: character 0
                // major, 1 to 3 minor, 4 to 6 revision, so 5012012 shows Release 5.12.12 and the
                // default 1000000 shows Release 1.0.0.
                if (_SysVars.CallSys == CallIngSystem.InterestNet && _dtImportTable.Rows[0]["VerDMI"].ToString().Contains(".")) // NEW cuts any attachment tag
                {
                    string[] arsVersion = _dtImportTable.Rows[0]["VerDMI"].ToString().Split('.');

                    imaj = Convert.ToInt32(arsVersion[0]);
                    imin = Convert.ToInt32(arsVersion[1]);
                }
                else
                {
                    imaj = Convert.ToInt32(_dtImportTable.Rows[0]["VerDMI"].ToString().Substring(0, 1));
                    imin = Convert.ToInt32(_dtImportTable.Rows[0]["VerDMI"].ToString().Substring(1, 3));
                    irev = Convert.ToInt32(_dtImportTable.Rows[0]["VerDMI"].ToString().Substring(4, 3));
                }

                txtVersion.Text = "Release " + imaj.ToString() + "." + imin.ToString() + "." + irev.ToString();

                txtComment.Text = _dtImportTable.Rows[0]["Comm"].ToString();

                // Rows are added one at a time at index n so grid row n mirrors table row n; the
                // column widths are reapplied each pass with the same values.
                for (int n = 0; n < _dtImportTable.Rows.Count; n++)
                {
                    this.fpSpreadImport.ActiveSheet.Rows.Add(n, 1);
                    fpSpreadImport.ActiveSheet.Columns[0].Width = col322h20sizer.Width;
                    fpSpreadImport.ActiveSheet.Columns[1].Width = col105sizer.Width;
                    fpSpreadImport.ActiveSheet.Columns[2].Width = col167sizer.Width;
                    fpSpreadImport.ActiveSheet.Rows[n].Height = col322h20sizer.Height;
                    fpSpreadImport.ActiveSheet.Cells[n, 0].Value = _dtImportTable.Rows[n]["ExpName"].ToString();
                    fpSpreadImport.ActiveSheet.Cells[n, 1].Value = _dtImportTable.Rows[n]["sUser"].ToString();
                    fpSpreadImport.ActiveSheet.Cells[n, 2].Value = _dtImportTable.Rows[n]["sDate"].ToString();
                    fpSpreadImport.ActiveSheet.Rows[n].Locked = true; // set it read only so people can't change the User name in the field
                }

                fpSpreadImport.ActiveSheet.ActiveRowIndex = 0;
            }
            else
            {
                // With nothing listed, the details and the path box are cleared and -2 makes
                // callers keep Import disabled.
                txtComment.Text = "";
                txtFileName.Text = "";
                txtVersion.Text = "";
                txtSelPath.Text = "";

                return -2;
            }

            return 0;
        }


        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the folder picker at the current path; on OK the folder is rescanned and Import
        /// enabled only when the scan returns 0. Cancel leaves the list unchanged.
        /// </summary>
        private void btnSel_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();

            folderBrowserDialog1.SelectedPath = txtSelPath.Text.ToString();
            folderBrowserDialog1.ShowNewFolderButton = false;
            folderBrowserDialog1.Description = "Import File Directory";

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtSelPath.Text = folderBrowserDialog1.SelectedPath.ToString();
                if (this.LoadImports() != 0)
                {
                    this.btnProcess.Enabled = false;
                }
                else
                {
                    this.btnProcess.Enabled = true;
                }
            }
        } // END Select

        /// <summary>
        /// Installs the selected archive's table through a version gate, extraction next to the
        /// archive, a table-count check, a swap into sPathIN that keeps the previous table as
        /// JurInt.OLDVER, an ACL update, the reset event and the timestamp update, then closes the
        /// form. Each failure shows a message and returns with the form left open.
        /// </summary>
        private void btnProcess_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            string sdmiVersionStamp;

            int iGUIVer = 0;

            // compare running version passed in from the GUI with the update's version
            string sGUIVersion = "";
            string[] arsGUIVer = new string[3];
            sGUIVersion = _SysVars.ExecutingAssemblyVersion; // = GUI Version
            arsGUIVer = sGUIVersion.Split('.'); // "5.0.18.0"
            int iMajver = Convert.ToInt32(arsGUIVer[0]);
            int iMinver = Convert.ToInt32(arsGUIVer[1]);
            int iRevver = Convert.ToInt32(arsGUIVer[2]);

            iGUIVer = (iMajver * 1000000) + (iMinver * 1000) + iRevver; // ie GUI 5.11.12 = 5,011,012

            int imVer = 0;

            // Dotted form: the third part is optional and defaults to 0. For example, "5.12" gives
            // 5,012,000 and "5.12.12" gives 5,012,012, packed the same way as iGUIVer.
            if (_dtImportTable.Rows[irowpointer]["VerDMI"].ToString().Contains(".")) // NEW MAJOR.MINOR.REV (P) - cuts any attachment tag
            {
                string[] arsImpver = _dtImportTable.Rows[irowpointer]["VerDMI"].ToString().Split('.');

                int iMaj = Convert.ToInt32(arsImpver[0]);
                int iMin = Convert.ToInt32(arsImpver[1]);
                int iRev = 0;
                if (arsImpver.Length > 2)
                {
                    iRev = Convert.ToInt32(arsImpver[2]);
                }

                imVer = (iMaj * 1000000) + (iMin * 1000) + iRev; // ie formated 5.11.12 = 5,011,012
            }
            else // OLD
            {
                // Undotted form is already the packed integer. For example, "5011012" means
                // 5.11.12 and compares directly against iGUIVer.
                imVer = Convert.ToInt32(_dtImportTable.Rows[irowpointer]["VerDMI"]);
            }

            // Equal versions pass; only an archive strictly newer than the running program is
            // refused. The message quotes txtVersion, which shows the row last displayed.
            if (imVer > iGUIVer) // version of GUI (ie: INT 5.11.02 = 5,011,002) is older than version of import data (ie: INT 5.12.12 = 5,012,012)
            {
                DMIMessageBox.Show(this, "The file selected to import was created in version " + txtVersion.Text.ToString().Replace("Release", "") + ", which is newer than your present version of InterestNet - " + _SysVars.ExecutingAssemblyVersion + ".  Please update your system to the latest version of InterestNet before importing.", "Incompatible Versions", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Cursor.Current = Cursors.Default;
                return;
            }

            zip.FileName = _dtImportTable.Rows.Find(txtFileName.Text)["FilePath"].ToString(); // txtFileName.Text contains the Express Name not the full path - see the PrimaryKey specification in CreateTbl()

            // BaseDir makes ExtractFiles write JurInt.VISF into the selected folder, which is
            // where the check and the move below read it.
            zip.BaseDir = txtSelPath.Text;

            // Same open and password retry scheme as LoadImports, continuing from whatever
            // password and TryOldPw state earlier reads left behind.
            int j = 0;

            while (true)
            {
                #region attempt opening; jurInt and recd tmestmp
                int i = 0;
                bool bOpenArch = false;

                // Up to 20 read-only opens one second apart before giving up.
                while (i < 20)
                {
                    try
                    {
                        zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                        bOpenArch = true;
                    }
                    catch
                    {
                        ++i;
                        Thread.Sleep(1000); // sets delay 1 seconds before try / catch again
                        continue;
                    }

                    break;
                } // ends loop

                if (!bOpenArch)
                {
                    // if the file could not be read in an exclusive mode - at least try to open in read/write
                    try
                    {
                        zip.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    }
                    catch (Exception ex)
                    {
                        DataUtil.LogZipForgeEx(ex);
                    }

                    DMIMessageBox.Show(this, "An error occurred in attempting to process interest table updates.  The data file could not be locked.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Cursor.Current = Cursors.Default;
                    return;
                }
                #endregion

                try
                {
                    // The loop only breaks after both extracts succeed, so sdmiVersionStamp is
                    // always set when it is passed to UpdateTimeStamp.
                    zip.ExtractFiles("JurInt.VISF");
                    zip.ExtractToString("DMI48_Interest_TimeStamp.txt", out sdmiVersionStamp);
                }
                catch (System.Exception ex)
                {
                    // If the Zipforge ex is password... try the old password
                    if (ex.Message != "Incorrect password is specified for the encrypted archive.")
                    {
                        DataUtil.LogZipForgeEx(ex);
                    }

                    zip.CloseArchive();

                    // It has to be locked, if ex msg doesnt specify incorrect pw then it is something else
                    if (ex.Message != "Incorrect password is specified for the encrypted archive." || j > 1)
                    {
                        DMIMessageBox.Show(this, "An error occurred in extracting from the following file: \n\n" + zip.FileName + "\n\nThe file could not be locked.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // It is incorrect password, try the old one
                    if (!TryOldPw)
                    {
                        zip.Password = vdbDataLayer.OIRPW;
                        TryOldPw = true;
                    }
                    else
                    {
                        zip.Password = vdbDataLayer.IRPW; // reset and now we will hit a hard error
                        TryOldPw = false;
                    }

                    j += 1;
                    continue;
                }

                break;
            }

            zip.CloseArchive();

            // A fresh copy of DMI.SAC is loaded on each import; UpdateTimeStamp edits it and
            // writes it back.
            dsSAC = new DataSet();

            vdbDataLayer.LoadVDBtoDS(dsSAC, (_SysVars.sAppData + "\\" + "DMI.SAC"));
            // Verify that archive's JurInt.VISF (a) exists and (b) is a INTOPSData table
            DataSet dsVerJur = new DataSet();
            // Loading the extracted file checks that it can be read at all; a negative return
            // means it could not.
            int iCheckTables = vdbDataLayer.LoadVDBtoDS(dsVerJur, (txtSelPath.Text + @"\" + "JurInt.VISF"));

            if (iCheckTables < 0)
            {
                DMIMessageBox.Show(this, "An error occurred verifying the standard interest table update file: \n\n" + zip.FileName + "\n\n  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
                return;
            }

            if (dsVerJur.Tables.Count != 5) // five tables are expected in this type of file
            {
                DMIMessageBox.Show(this, "An error occurred verifyng the standard interest table update file: \n\n" + zip.FileName + "\n\n  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
                return;
            }

            dsVerJur.Dispose();
            // END VERIFY >>

            // START MOVE THE old version file (JurInt.VISF -> JurInt.OLDVER) | AND | MOVE the new version file into its place //
            // if the JurInt.OLDVER exists already, then delete it 
            if (File.Exists(_SysVars.sPathIN + "\\JurInt.OLDVER"))
            {
                File.Delete(_SysVars.sPathIN + "\\JurInt.OLDVER");
            }

            try
            {
                // Order matters: the installed table is renamed to the backup first so its name is
                // free, since File.Move does not overwrite an existing file, which is also why an
                // old backup is deleted above.
                File.Move(_SysVars.sPathIN + "\\" + "JurInt.VISF", _SysVars.sPathIN + "\\" + "JurInt.OLDVER");
                File.Move(txtSelPath.Text + @"\" + "JurInt.VISF", _SysVars.sPathIN + "\\" + "JurInt.VISF");
            }
            catch
            {
                DMIMessageBox.Show(this, "Error occurred during import.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
                return;
            }
            // END

            // START - Security - set the ACL access rights
            SetFileACL set = new SetFileACL(_SysVars.sPathIN + "\\" + "JurInt.VISF");

            if (set.SetAll() != 0)
            {
                DMIMessageBox.Show(this, "An error occurred setting access rights to JurInt.VISF.  Please contact support.", "ACL Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // END

            // START-RESET and VSF UPDATE & DMIversion/STAMP UPDATE
            IntRatesReSet.Invoke(); // fires the IntRatesReSet event
            // The timestamp comes from DMI48_Interest_TimeStamp.txt in the same archive, so the
            // stored stamp matches the table just installed.
            UpdateTimeStamp(sdmiVersionStamp);
            // END

            _SysVars.bIntRatesImported = true;

            DMIMessageBox.Show(this, "File has been imported.", "Successful Import", MessageBoxButtons.OK, MessageBoxIcon.Information);

            Cursor.Current = Cursors.Default;

            // The form closes itself on success, then releases its tables and archive object
            // through Dispose.
            Close();

            this.Dispose();
        }

        /// <summary>
        /// Records the entered row in irowpointer and shows that row's name, release and comment,
        /// parsing the version the same way LoadImports does for row 0.
        /// </summary>
        private void fpSpreadImport_EnterCell(object sender, EnterCellEventArgs e)
        {
            irowpointer = e.Row;

            txtFileName.Text = _dtImportTable.Rows[irowpointer]["ExpName"].ToString();
            int imaj = 0;
            int imin = 0;
            int irev = 0;

            if (_SysVars.CallSys == CallIngSystem.InterestNet && _dtImportTable.Rows[irowpointer]["VerDMI"].ToString().Contains(".")) // NEW cuts any attachment tag
            {
                string[] arsVersion = _dtImportTable.Rows[irowpointer]["VerDMI"].ToString().Split('.');

                imaj = Convert.ToInt32(arsVersion[0]);
                imin = Convert.ToInt32(arsVersion[1]);
            }
            else
            {
                imaj = Convert.ToInt32(_dtImportTable.Rows[irowpointer]["VerDMI"].ToString().Substring(0, 1));
                imin = Convert.ToInt32(_dtImportTable.Rows[irowpointer]["VerDMI"].ToString().Substring(1, 3));
                irev = Convert.ToInt32(_dtImportTable.Rows[irowpointer]["VerDMI"].ToString().Substring(4, 3));
            }

            txtVersion.Text = "Release " + imaj.ToString() + "." + imin.ToString() + "." + irev.ToString();

            txtComment.Text = _dtImportTable.Rows[irowpointer]["Comm"].ToString();

        }

        /// <summary>
        /// Parses a string of form 1999_08_01_16_46_22 to an Int32[] of each sequential value
        /// Sets codes 0 - 5 to each sequential value
        /// Then updates the Intrest Timestamp table
        /// Finally calls the SACTimestamp update method
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        private int UpdateTimeStamp(string ts)
        {
            // Result of the external update, passed back to the caller.
            int retVal = 0;

            string[] arNumbers = new string[6];

            // The stamp must split into at least six underscore-separated numbers:
            // 1999_08_01_16_46_22 gives Year 1999, Month 8, Day 1, Hour 16, Min 46 and Sec 22.
            arNumbers = ts.Split('_');

            #region replace VISF
            // Update the DataSet
            if (dsSAC.Tables["Interest_Update_TimeStamp"].Rows.Count > 0)
            {
                DataRow drStamp = dsSAC.Tables["Interest_Update_TimeStamp"].Rows[0];
                drStamp["Year"] = Convert.ToInt32(arNumbers[0]);
                drStamp["Month"] = Convert.ToInt32(arNumbers[1]);
                drStamp["Day"] = Convert.ToInt32(arNumbers[2]);
                drStamp["Hour"] = Convert.ToInt32(arNumbers[3]);
                drStamp["Min"] = Convert.ToInt32(arNumbers[4]);
                drStamp["Sec"] = Convert.ToInt32(arNumbers[5]);
            }
            else
            {
                dsSAC.Tables["Interest_Update_TimeStamp"].Rows.Add(new Object[] {
                    Convert.ToInt32(arNumbers[0]), Convert.ToInt32(arNumbers[1]), Convert.ToInt32(arNumbers[2]),
                    Convert.ToInt32(arNumbers[3]), Convert.ToInt32(arNumbers[4]), Convert.ToInt32(arNumbers[5]) });
            }

            // Then update the external DB
            UpdateSACTimeStamp upd = new UpdateSACTimeStamp(_SysVars.sAppData + "\\" + "DMI.SAC", dsSAC, "Interest_Update_TimeStamp");
            // The using block disposes the updater once UpdateDate has written dsSAC back to
            // DMI.SAC.
            using (upd) { retVal = upd.UpdateDate();  }

            #endregion

            return retVal;
        }

        #region CLEAN UP
        /// <summary>
        /// Besides the designer components, releases both import tables and the archive object when
        /// disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (_dtImportTable != null)
                {
                    _dtImportTable.Dispose();
                }

                if (dtImport != null)
                {
                    dtImport.Dispose();
                }

                if (zip != null)
                {
                    zip.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout; it also wires Load, EnterCell and the three button handlers, sets the
        /// grid to whole-row selection with hidden headers, and removes the control box so the form
        /// closes only through Close or a successful import.
        /// </summary>
        private void InitializeComponent()
        {
            FarPoint.Win.Spread.TipAppearance tipAppearance1 = new FarPoint.Win.Spread.TipAppearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntRates_Import));
            this.panel1 = new System.Windows.Forms.Panel();
            this.fpSpreadImport = new FarPoint.Win.Spread.FpSpread();
            this.fpSpreadImport_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btnSel = new System.Windows.Forms.Button();
            this.txtSelPath = new System.Windows.Forms.TextBox();
            this.lbllook = new System.Windows.Forms.Label();
            this.lblFimport = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.lblcom = new System.Windows.Forms.Label();
            this.lblver = new System.Windows.Forms.Label();
            this.lblFname = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnProcess = new System.Windows.Forms.Button();
            this.col322h20sizer = new System.Windows.Forms.Label();
            this.col105sizer = new System.Windows.Forms.Label();
            this.col167sizer = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpreadImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpreadImport_Sheet1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.fpSpreadImport);
            this.panel1.Controls.Add(this.btnSel);
            this.panel1.Controls.Add(this.txtSelPath);
            this.panel1.Controls.Add(this.lbllook);
            this.panel1.Controls.Add(this.lblFimport);
            this.panel1.Controls.Add(this.col322h20sizer);
            this.panel1.Controls.Add(this.col167sizer);
            this.panel1.Controls.Add(this.col105sizer);
            this.panel1.Location = new System.Drawing.Point(8, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(627, 192);
            this.panel1.TabIndex = 0;
            // 
            // fpSpreadImport
            // 
            this.fpSpreadImport.AccessibleDescription = "fpSpreadImport, Sheet1";
            this.fpSpreadImport.BackColor = System.Drawing.SystemColors.Control;
            this.fpSpreadImport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.fpSpreadImport.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.fpSpreadImport.Location = new System.Drawing.Point(14, 23);
            this.fpSpreadImport.Name = "fpSpreadImport";
            this.fpSpreadImport.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fpSpreadImport.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpSpreadImport_Sheet1});
            this.fpSpreadImport.Size = new System.Drawing.Size(598, 112);
            this.fpSpreadImport.TabIndex = 5;
            tipAppearance1.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            tipAppearance1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.fpSpreadImport.TextTipAppearance = tipAppearance1;
            this.fpSpreadImport.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.fpSpreadImport.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.fpSpreadImport_EnterCell);
            this.fpSpreadImport.SetActiveViewport(0, -1, -1);
            // 
            // fpSpreadImport_Sheet1
            // 
            this.fpSpreadImport_Sheet1.Reset();
            this.fpSpreadImport_Sheet1.SheetName = "Sheet1";
            this.fpSpreadImport_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpSpreadImport_Sheet1.ColumnCount = 3;
            this.fpSpreadImport_Sheet1.RowCount = 0;
            this.fpSpreadImport_Sheet1.ActiveColumnIndex = -1;
            this.fpSpreadImport_Sheet1.ActiveRowIndex = -1;
            this.fpSpreadImport_Sheet1.ColumnHeader.Visible = false;
            this.fpSpreadImport_Sheet1.Columns.Get(0).Width = 322F;
            this.fpSpreadImport_Sheet1.Columns.Get(1).Width = 105F;
            this.fpSpreadImport_Sheet1.Columns.Get(2).Width = 167F;
            this.fpSpreadImport_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.RowMode;
            this.fpSpreadImport_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpreadImport_Sheet1.RowHeader.Visible = false;
            this.fpSpreadImport_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnSel
            // 
            this.btnSel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnSel.Location = new System.Drawing.Point(583, 158);
            this.btnSel.Name = "btnSel";
            this.btnSel.Size = new System.Drawing.Size(28, 23);
            this.btnSel.TabIndex = 4;
            this.btnSel.Text = "...";
            this.btnSel.UseVisualStyleBackColor = false;
            this.btnSel.Click += new System.EventHandler(this.btnSel_Click);
            // 
            // txtSelPath
            // 
            this.txtSelPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtSelPath.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.txtSelPath.Location = new System.Drawing.Point(77, 160);
            this.txtSelPath.Name = "txtSelPath";
            this.txtSelPath.ReadOnly = true;
            this.txtSelPath.Size = new System.Drawing.Size(502, 21);
            this.txtSelPath.TabIndex = 3;
            // 
            // lbllook
            // 
            this.lbllook.AutoSize = true;
            this.lbllook.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lbllook.Location = new System.Drawing.Point(14, 163);
            this.lbllook.Name = "lbllook";
            this.lbllook.Size = new System.Drawing.Size(53, 13);
            this.lbllook.TabIndex = 2;
            this.lbllook.Text = "Look in:";
            // 
            // lblFimport
            // 
            this.lblFimport.AutoSize = true;
            this.lblFimport.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblFimport.Location = new System.Drawing.Point(14, 7);
            this.lblFimport.Name = "lblFimport";
            this.lblFimport.Size = new System.Drawing.Size(123, 13);
            this.lblFimport.TabIndex = 0;
            this.lblFimport.Text = "Select File to Import";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.txtComment);
            this.panel2.Controls.Add(this.txtVersion);
            this.panel2.Controls.Add(this.txtFileName);
            this.panel2.Controls.Add(this.lblcom);
            this.panel2.Controls.Add(this.lblver);
            this.panel2.Controls.Add(this.lblFname);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Location = new System.Drawing.Point(9, 207);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(626, 178);
            this.panel2.TabIndex = 1;
            // 
            // txtComment
            // 
            this.txtComment.BackColor = System.Drawing.SystemColors.Window;
            this.txtComment.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.txtComment.Location = new System.Drawing.Point(76, 65);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ReadOnly = true;
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComment.Size = new System.Drawing.Size(538, 53);
            this.txtComment.TabIndex = 6;
            // 
            // txtVersion
            // 
            this.txtVersion.BackColor = System.Drawing.SystemColors.Window;
            this.txtVersion.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.txtVersion.Location = new System.Drawing.Point(76, 37);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.ReadOnly = true;
            this.txtVersion.Size = new System.Drawing.Size(538, 21);
            this.txtVersion.TabIndex = 5;
            // 
            // txtFileName
            // 
            this.txtFileName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFileName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.txtFileName.Location = new System.Drawing.Point(76, 10);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new System.Drawing.Size(538, 21);
            this.txtFileName.TabIndex = 4;
            // 
            // lblcom
            // 
            this.lblcom.AutoSize = true;
            this.lblcom.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblcom.Location = new System.Drawing.Point(14, 72);
            this.lblcom.Name = "lblcom";
            this.lblcom.Size = new System.Drawing.Size(63, 13);
            this.lblcom.TabIndex = 3;
            this.lblcom.Text = "Comment";
            // 
            // lblver
            // 
            this.lblver.AutoSize = true;
            this.lblver.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblver.Location = new System.Drawing.Point(14, 41);
            this.lblver.Name = "lblver";
            this.lblver.Size = new System.Drawing.Size(50, 13);
            this.lblver.TabIndex = 2;
            this.lblver.Text = "Version";
            // 
            // lblFname
            // 
            this.lblFname.AutoSize = true;
            this.lblFname.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblFname.Location = new System.Drawing.Point(14, 14);
            this.lblFname.Name = "lblFname";
            this.lblFname.Size = new System.Drawing.Size(63, 13);
            this.lblFname.TabIndex = 1;
            this.lblFname.Text = "File Name";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnClose);
            this.panel3.Controls.Add(this.btnProcess);
            this.panel3.Location = new System.Drawing.Point(0, 128);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(626, 48);
            this.panel3.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClose.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnClose.Location = new System.Drawing.Point(520, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 26);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnProcess
            // 
            this.btnProcess.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnProcess.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnProcess.Location = new System.Drawing.Point(413, 12);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(90, 26);
            this.btnProcess.TabIndex = 5;
            this.btnProcess.Text = "Import";
            this.btnProcess.UseVisualStyleBackColor = false;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // col322h20sizer
            // 
            this.col322h20sizer.Location = new System.Drawing.Point(242, 52);
            this.col322h20sizer.Name = "col322h20sizer";
            this.col322h20sizer.Size = new System.Drawing.Size(322, 20);
            this.col322h20sizer.TabIndex = 6;
            this.col322h20sizer.Text = "label1";
            // 
            // col105sizer
            // 
            this.col105sizer.Location = new System.Drawing.Point(152, 86);
            this.col105sizer.Name = "col105sizer";
            this.col105sizer.Size = new System.Drawing.Size(105, 20);
            this.col105sizer.TabIndex = 7;
            this.col105sizer.Text = "label1";
            // 
            // col167sizer
            // 
            this.col167sizer.Location = new System.Drawing.Point(277, 95);
            this.col167sizer.Name = "col167sizer";
            this.col167sizer.Size = new System.Drawing.Size(167, 20);
            this.col167sizer.TabIndex = 8;
            this.col167sizer.Text = "label1";
            // 
            // IntRates_Import
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Navy;
            this.ClientSize = new System.Drawing.Size(642, 415);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntRates_Import";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = " ";
            this.Load += new System.EventHandler(this.IntRates_Import_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpreadImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpreadImport_Sheet1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
