/*
 * Handles the estimated payment penalty screen inside FormNav, working mostly through the shared
 * _IC object and its EstimatedPaymentParts124._epss state. Closing writes the module selection to
 * the local file and then disposes or resets the per-file objects on _IC. Option toggles and
 * validations are passed on to _epss, and then the calculated results are cleared. The disaster
 * relief, Schedule A and add-transaction options each set up a child control from _epss values and
 * dock it into a panel of ParentEstimatedPayment. PenNo 101001 chooses the corporate datasets and
 * any other value the individual ones, and currentOptionControl tracks whichever option control
 * occupies pnlMidBottom.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TypedDataSets;
using DataVdb;
using InterestNetSingleton;
using DMICustomMessageBox;
namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Runs when the estimated payment module closes. It first stores ViewAll in the
        /// FileDefaults row of the current file and writes that table to INLocalRW.dat, and only
        /// then tears down the per-file state held on _IC.
        /// </summary>
        private void EstimatedPayEstimatedPayment_Closing(System.Object sender)
        {
            this.currentMidTopCtrl = null;
            this.currentTopCtrl = null;
            //Save what the selected module is for user convenience
            dsLocalRW.FileDefaultsRow row = IntNetAppObj.Instance.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);
            row.ViewAll = _IC.EstimatedPayModuleSelection.ViewAll;
            // The write is done on a copy of the local dataset. Only the FileDefaults table named
            // in the array is overwritten in the file.
            DataSet TempLocalRW = _ind.INLocalRW.Copy();
            int status = vdbDataLayer.OverWriteTables(_ind.SysData + @"\INLocalRW.dat", ref TempLocalRW, new string[] { "FileDefaults" });
            // A non-zero status is an error code, and it is shown to the user as it is. Closing
            // still goes on after the message.
            if (status != 0)
            {
                DMIMessageBox.Show("An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + status.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            // The copy is passed by ref, so whatever OverWriteTables leaves in it becomes the live
            // INLocalRW, even when status was non-zero.
            _ind.INLocalRW = (dsLocalRW)TempLocalRW;

            //Dispose variables explicitly so data from one file close to the next file open will not crossover skewing the processes
            if (_IC.PenaltyData != null) _IC.PenaltyData.Dispose();
            if (_IC.CompPenIn != null) _IC.CompPenIn.Dispose();
            if (_IC.CompPenOut != null) _IC.CompPenOut.Dispose();
            if (_IC.DisasterReliefPeriods != null)
            {
                _IC.DisasterReliefPeriods.Dispose();      
            }

            if (_IC.AddTxnToPenalty != null)
            {
                _IC.AddTxnToPenalty.Dispose();        
            }

            if (_IC.ScheduleA != null)
            {
                _IC.ScheduleA.Dispose();          
            }
            if (_IC.PenaltyResults != null)
            {
                _IC.PenaltyResults.Dispose();
            }

            // The two penalty datasets are not disposed. RejectChanges only discards edits that
            // were never accepted, so the objects themselves stay referenced on _IC.
            if (_IC.DMIPenEstPayCorp != null)
            {
                _IC.DMIPenEstPayCorp.RejectChanges();
            }
            if (_IC.DMIPenEstPayInd != null)
            {
                _IC.DMIPenEstPayInd.RejectChanges();
            }
            if (_IC.ModuleEdit != null)
            {
                _IC.ModuleEdit.Dispose();
            }
            // These three references are only set to null, without Dispose.
            _IC.EstimatedPaymentParts124 = null;
            _IC.EstimatedPaymentProc = null;
            _IC.ModOptionEstPenalty = null;
        }

        /// <summary>
        /// Copies the rows that the disaster relief control holds for modNo back into the corporate
        /// dataset (penNo 101001) or the individual one. Results are cleared on every call, even
        /// when nothing changed. When the control has changes, every dataset row for modNo is
        /// deleted and then rebuilt from the control's rows. Rows missing either date are dropped.
        /// For example, three control rows for mod 5, one of them with no EndDate, leave two rows
        /// for mod 5.
        /// </summary>
        private void DisasterReliefPeriods_saveData(InterestNet.DisasterReliefPeriodsCtrl ctrl, int modNo, int penNo)
        {  
            _IC.EstimatedPaymentParts124.ClearResults();

            if ( penNo == 101001 )
            {
                if ( ctrl.DisasterRelief.GetChanges() != null ) 
                {
                    // Select returns an array, so deleting rows inside this loop does not disturb
                    // the enumeration. Rows are deleted before re-adding so that relief periods
                    // removed in the control do not survive in the dataset.
                    foreach (System.Data.DataRow row in _IC.DMIPenEstPayCorp.PenEstCorpDisRelief.Select("ModNo = "+ modNo.ToString() ))
                    {
                        dsPenEstPayCorp.PenEstCorpDisReliefRow rowsCorp = (dsPenEstPayCorp.PenEstCorpDisReliefRow)row;
                        rowsCorp.Delete();
                    }

                    foreach (System.Data.DataRow rowRel in ctrl.DisasterRelief.Select("ModNo = "+ modNo.ToString() ) )
                    {
                        PenaltySystemData.DisasterReliefRow relief = (PenaltySystemData.DisasterReliefRow)rowRel;

                        if (!relief.IsStartDateNull() && !relief.IsEndDateNull())
                        {
                            // The DateTime values are turned into integer dates with
                            // DataUtil.DateTimeToIntDate, which is the form the dataset columns
                            // hold. The control's Counter is carried over unchanged.
                            _IC.DMIPenEstPayCorp.PenEstCorpDisRelief.AddPenEstCorpDisReliefRow(modNo, DataUtil.DateTimeToIntDate(relief.StartDate), DataUtil.DateTimeToIntDate(relief.EndDate), relief.Counter ); 
                        }
                    }
                    // After AcceptChanges, GetChanges returns null, so a later
                    // DisasterReliefPeriods_close skips the unsaved-changes prompt.
                    ctrl.DisasterRelief.AcceptChanges(); 
                    // The dataset edits are still pending, so the main Save and Cancel buttons are
                    // enabled to commit or discard them.
                    _IC.EstimatedPaymentParts124.SaveEnabled = true;
                    _IC.EstimatedPaymentParts124.CancelEnabled = true;                              
                }
            } 
            else
            {
                // This branch does the same replace-and-rebuild as the corporate branch, but
                // against PenEstIndDisRelief.
                if (ctrl.DisasterRelief.GetChanges() != null )
                {
                    foreach (System.Data.DataRow row in _IC.DMIPenEstPayInd.PenEstIndDisRelief.Select("ModNo = "+ modNo.ToString() )) 
                    {
                            dsPenEstPayInd.PenEstIndDisReliefRow rowsInd = (dsPenEstPayInd.PenEstIndDisReliefRow)row;
                            rowsInd.Delete();
                    }

                    foreach (System.Data.DataRow rowRel in ctrl.DisasterRelief.Select("ModNo = "+ modNo.ToString()) )
                    {
                        PenaltySystemData.DisasterReliefRow relief = (PenaltySystemData.DisasterReliefRow)rowRel;

                        if (!relief.IsStartDateNull() && !relief.IsEndDateNull())
                        {
                            _IC.DMIPenEstPayInd.PenEstIndDisRelief.AddPenEstIndDisReliefRow(modNo, DataUtil.DateTimeToIntDate(relief.StartDate), DataUtil.DateTimeToIntDate(relief.EndDate), relief.Counter); 
                        }
                    }

                    ctrl.DisasterRelief.AcceptChanges();      
                    _IC.EstimatedPaymentParts124.SaveEnabled = true;
                    _IC.EstimatedPaymentParts124.CancelEnabled = true;
                }
            }
        }

        /// <summary>
        /// Closes the disaster relief option. When there are unsaved edits, Yes saves them through
        /// DisasterReliefPeriods_saveData using the control's own ModNo and penNo, and No rolls
        /// them back. Afterwards the control is removed from the panel, disposed and unreferenced,
        /// and the lower panel and splitter are hidden.
        /// </summary>
        private void DisasterReliefPeriods_close( InterestNet.DisasterReliefPeriodsCtrl ctrl )
        {
            if (ctrl.DisasterRelief.GetChanges() != null) 
            {
                DialogResult res = DMIMessageBox.Show(ctrl, "Save changes to Disaster Releif Settings?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res==DialogResult.Yes) 
                {
                    DisasterReliefPeriods_saveData(ctrl, ctrl.ModNo, ctrl.penNo);  
                } 
                else if (res==DialogResult.No) 
                {  
                    ctrl.DisasterRelief.RejectChanges();  
                } 
                else 
                {
                    // Any answer other than Yes or No, such as Cancel, leaves the control open and
                    // untouched.
                    return;
                }
            }

            //Remove the control from the panel
            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove( ctrl );    
            ctrl.Dispose();                      
            _IC.DisasterReliefPeriods = null;
            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = false;     
            _IC.ParentEstimatedPayment.spltrMiddle.Visible = false;
            //if the last control was DisasterReliefPeriods
            //we'll need to null it's ref.
            currentOptionControl = null;       
        }

        private void DisasterReliefPeriods_CancelExit(System.Windows.Forms.UserControl ctrl) 
        {
            //pressed cancel and then exit, so we need to save this control so the
            //unsaved change dialog knowns that this control is where to give focus
            //when yes or no is clicked
            _IC.ParentEstimatedPayment.UnsavedControl = ctrl;	
        }

        /// <summary>
        /// Each toggle and change handler below follows the same pattern: it sets the flag or
        /// recalculates on _epss, then calls ClearResults.
        /// </summary>
        public void EstimatedPaymentProc_noPriorRet(Boolean On)
        {
           _IC.EstimatedPaymentParts124._epss.SetNoPriorRet(On);
           _IC.EstimatedPaymentParts124.ClearResults();  
        }

        public void EstimatedPaymentProc_farmFish(Boolean On)
        {
            _IC.EstimatedPaymentParts124._epss.SetFarmFish(On);
            _IC.EstimatedPaymentParts124.ClearResults();
        }

        public void EstimatedPaymentProc_nRAlien(Boolean On)
        {
           _IC.EstimatedPaymentParts124._epss.SetNRAlien(On);
           _IC.EstimatedPaymentParts124.ClearResults();
        }   

        public void EstimatedPaymentProc_assetsBillion(Boolean On)
        {
            _IC.EstimatedPaymentParts124._epss.SetAssetsBillion(On);
            _IC.EstimatedPaymentParts124.ClearResults();  
        }

        private void EstimatedPaymentProc_changeMonthsInPeriod()
        {
            _IC.EstimatedPaymentParts124._epss.ChangeMonthsInPeriod();
            _IC.EstimatedPaymentParts124.ClearResults();
        }

        /// <summary>
        /// The handler always passes true, so it cannot turn the short type change off.
        /// </summary>
        private void EstimatedPaymentProc_shortTypeChange()
        {
            _IC.EstimatedPaymentParts124._epss.ChangeShortType(true);
            _IC.EstimatedPaymentParts124.ClearResults();
        }

        private void EstimatedPaymentProc_expectedEarlyTerm()
        {
            // The argument is fixed at true here as well.
            _IC.EstimatedPaymentParts124._epss.ExpectedEarlyTerm(true);
            _IC.EstimatedPaymentParts124.ClearResults(); 
        }

        private void EstimatedPaymentProc_formYearChange()
        {
            _IC.EstimatedPaymentParts124._epss.ChangeFormYear();
            _IC.EstimatedPaymentParts124.ClearResults();
        }

        /// <summary>
        /// Opens the disaster relief option for the selected module, and does nothing when
        /// SelectedModNo is 0. It fills a new DisasterReliefDataTable with the stored rows for that
        /// module, converting integer dates to DateTime, and docks the control at the top of
        /// pnlMidBottom.
        /// </summary>
        private void EstimatedPaymentProc_disasterRelief()
        {
            if ( _IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo == 0 ) return;

            // Whatever option control is showing is only taken out of the panel, not disposed, and
            // its _IC reference is kept.
            if ( (_IC.ParentEstimatedPayment.pnlMidBottom.Controls.Count > 0) && (currentOptionControl != null)  )
            {
                _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove( currentOptionControl );  
            } 

            // ModNo and penNo are copied onto the control here. Saving and closing later rely on
            // these values to pick the module and the dataset.
            DisasterReliefPeriodsInitialization();
           _IC.DisasterReliefPeriods.ModNo = _IC.EstimatedPaymentParts124._epss.ModNo;
           _IC.DisasterReliefPeriods.penNo = _IC.EstimatedPaymentParts124._epss.PenNo;
           _IC.DisasterReliefPeriods.PeriodStart = _IC.EstimatedPaymentParts124._epss.StartDate; 
           _IC.DisasterReliefPeriods.DueDate = _IC.EstimatedPaymentParts124._epss.DueDate; 
           _IC.DisasterReliefPeriods.IC = _IC;  

            // The control edits this separate table and not the dataset itself. Its changes reach
            // the corporate or individual dataset only through DisasterReliefPeriods_saveData.
            PenaltySystemData.DisasterReliefDataTable table = new PenaltySystemData.DisasterReliefDataTable();
    
            if (_IC.EstimatedPaymentParts124._epss.PenNo == 101001 ) 
            {
               foreach( dsPenEstPayCorp.PenEstCorpDisReliefRow relief in 
                _IC.DMIPenEstPayCorp.PenEstCorpDisRelief.Select("ModNo="+ _IC.DisasterReliefPeriods.ModNo.ToString()) )
               {
                   table.AddDisasterReliefRow(relief.ModNo, DataUtil.IntDateToDateTime(relief.StartDT), DataUtil.IntDateToDateTime(relief.EndDT), relief.Counter);
               }
            } 
            else 
            {
                foreach( dsPenEstPayInd.PenEstIndDisReliefRow relief in 
                 _IC.DMIPenEstPayInd.PenEstIndDisRelief.Select("ModNo="+ _IC.DisasterReliefPeriods.ModNo.ToString()) )
               {
                    table.AddDisasterReliefRow(relief.ModNo, DataUtil.IntDateToDateTime(relief.StartDT), DataUtil.IntDateToDateTime(relief.EndDT), relief.Counter);
               }
            }

            // The table must be assigned before LoadSpread so that the spread is filled from these
            // rows.
            _IC.DisasterReliefPeriods.DisasterRelief = table;
            _IC.DisasterReliefPeriods.LoadSpread();
            // The height is fixed at 192 for this option, while the add-transaction option sizes
            // the panel to its own control's height.
            _IC.ParentEstimatedPayment.pnlMidBottom.Height = 192;
            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Add(_IC.DisasterReliefPeriods);
            _IC.DisasterReliefPeriods.Visible = true;
            _IC.DisasterReliefPeriods.Dock = DockStyle.Top;
            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = true;
            _IC.ParentEstimatedPayment.spltrMiddle.Visible = true;
            _IC.DisasterReliefPeriods.Focus(); 
            // Recording the control here lets later option handlers and the close handler find and
            // remove it.
            currentOptionControl = _IC.DisasterReliefPeriods; //now set the current
        }      

        /// <summary>
        /// Opens Schedule A (corporate) or Schedule AI (individual) in place of the installment
        /// entry control. When installments are overridden, the user is warned that saving there
        /// replaces the entered amounts, and answering No leaves everything unchanged. The top and
        /// bottom panels are then disabled, so only the schedule can be used until it is closed.
        /// </summary>
        private void EstimatedPaymentProc_scheduleA()
        {
            if ( _IC.EstimatedPaymentParts124._epss.ExceptionOverride )
            {
                if (_IC.EstimatedPaymentParts124._epss.PenNo == 101001)
                {
                    DialogResult res = DMIMessageBox.Show(_IC.MainFrm, "The Required Installments are currently overridden.  Opening the \"Schedule A\" screen and closing it with the save button will result in clearing the user-entered amounts and replacing them with the calculated results from the Schedule A screen.  Do you wish to continue?",
                      "Delete User-Entered Amounts?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.No)
                    {
                        return;
                    }   
                } 
                else 
                {
                    DialogResult res = DMIMessageBox.Show(_IC.MainFrm, "The Required Installments are currently overridden.  Opening the \"Schedule AI\"   screen and closing it with the save button will result in clearing the user-entered amounts and replacing them with the calculated results from the Schedule AI screen.  Do you wish to continue?",
                        "Delete User-Entered Amounts?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.No)
                    {
                        return;
                    }   
                }
            }

            ScheduleAInitialization();
            _IC.ScheduleA.ModNo = _IC.EstimatedPaymentParts124._epss.ModNo;
            _IC.ScheduleA.PenNo = _IC.EstimatedPaymentParts124._epss.PenNo;
            _IC.ScheduleA.IC = _IC;
            _IC.ScheduleA.ExceptionCode = _IC.EstimatedPaymentParts124._epss.ExcptionCode;
            _IC.ScheduleA.FormYear = _IC.EstimatedPaymentParts124._epss.FormYear;
            _IC.ScheduleA.ValueFromScheduleA = _IC.EstimatedPaymentParts124._epss.ValueFromScheduleA;  
            // The schedule gets only the calculation object that matches the penalty type. The
            // other one is left unset.
            if ( _IC.EstimatedPaymentParts124._epss.PenNo == 101001 )
            {
                _IC.ScheduleA.PenCorpCalc = _IC.EstimatedPaymentParts124._epss.PenEstCorpCalc;
            } 
            else 
            {
                _IC.ScheduleA.PenIndCalc = _IC.EstimatedPaymentParts124._epss.PenEstIndCalc;
            }
            // This is called after ScheduleA has received its inputs and before LoadData runs.
            _IC.EstimatedPaymentParts124._epss.SaveCurrentExceptionValues();
            _IC.ScheduleA.LoadData();
            
            // In the override case, Save and Cancel are enabled at once, before anything has been
            // edited on the schedule.
            if ( _IC.EstimatedPaymentParts124._epss.ExceptionOverride )
            {
                _IC.EstimatedPaymentParts124.SaveEnabled = true;
                _IC.EstimatedPaymentParts124.CancelEnabled = true;
            }

            // EstimatedPaymentParts124 is only removed from pnlMidTop, not disposed. The panel
            // takes the schedule's height and the schedule fills it.
            _IC.ParentEstimatedPayment.pnlMidTop.Controls.Remove( _IC.EstimatedPaymentParts124 );
            _IC.ParentEstimatedPayment.pnlMidTop.Height = _IC.ScheduleA.Height ;
            _IC.ParentEstimatedPayment.pnlMidTop.Controls.Add(_IC.ScheduleA);
            _IC.ScheduleA.Visible = true;
            _IC.ScheduleA.Dock = DockStyle.Fill;
            _IC.ParentEstimatedPayment.pnlBottom.Enabled = false;
            _IC.ParentEstimatedPayment.pnlTop.Enabled = false;
            _IC.ScheduleA.Focus();

            // The schedule is tracked as the mid-top control, separately from
            // currentOptionControl, and the closing handler resets this field.
            currentMidTopCtrl = _IC.ScheduleA;
        }

        /// <summary>
        /// Opens the add-transaction option in pnlMidBottom. Another open option is removed first.
        /// If this option is already open, the user is told to close it and nothing is rebuilt.
        /// </summary>
        private void EstimatedPaymentProc_AddTxn()
        {
            // The AddTxnToPenaltyCtrl is left out of the removal so that, when it is already open,
            // it stays in the panel while the message below is shown.
            if ( (_IC.ParentEstimatedPayment.pnlMidBottom.Controls.Count > 0) && 
                 ( currentOptionControl != null)  && !(currentOptionControl is AddTxnToPenaltyCtrl) )
            {
                _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove( currentOptionControl );  
            } 

            if (currentOptionControl is AddTxnToPenaltyCtrl) 
            {
                DMIMessageBox.Show(_IC.MainFrm, _IC.AddTxnToPenalty.AvailableTxnHeader + " is open.  Close the option and try again.", "Available Transactions", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            } 

            AddTxnToPenaltyInitialization();
            _IC.AddTxnToPenalty.ModNo = _IC.EstimatedPaymentParts124._epss.ModNo;
            _IC.AddTxnToPenalty.PenNo = _IC.EstimatedPaymentParts124._epss.PenNo;
            _IC.AddTxnToPenalty.IC = _IC;
            // The control is given seven transaction codes, including a 0 entry, as they stand.
            _IC.AddTxnToPenalty.TranCodeList = new int[7] {170, 176, 5060, 0, 171, 177, 5065 };
            _IC.AddTxnToPenalty.TranType = PenTranType.existingPen;
            // The new transaction code comes from GetNewTranCode for an existing penalty, based on
            // the current TcList and a third argument of 0.
            _IC.AddTxnToPenalty.NewTxnCode = new GetNewTranCode(PenTranType.existingPen, _IC.EstimatedPaymentParts124._epss.TcList, 0).TranCode; 
            _IC.AddTxnToPenalty.TCList = _IC.EstimatedPaymentParts124._epss.TcList;
            // LoadControl runs after all the properties above are set, and before the panel height
            // is taken from the control's Height.
            _IC.AddTxnToPenalty.LoadControl(); 
            _IC.ParentEstimatedPayment.pnlMidBottom.Height = _IC.AddTxnToPenalty.Height;
            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Add(_IC.AddTxnToPenalty);
            _IC.AddTxnToPenalty.Visible = true;
            _IC.AddTxnToPenalty.Dock = DockStyle.Top;         
            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = true;
            _IC.ParentEstimatedPayment.spltrMiddle.Visible = true; 
            _IC.AddTxnToPenalty.Focus();
            currentOptionControl = _IC.AddTxnToPenalty; 
        }

        /// <summary>
        /// Validation and saving happen inside _epss, and the results are cleared afterwards no
        /// matter what the validation found.
        /// </summary>
        private void EstimatedPaymentProc_validateAndSaveDateOfDeath()
        {	
            //validate 
            _IC.EstimatedPaymentParts124._epss.ValidateAndSaveDateOfDeath();
            _IC.EstimatedPaymentParts124.ClearResults();
        }

        /// <summary>
        /// The results are cleared whatever ValidateAssementDate decides.
        /// </summary>
        private void EstimatedPaymentProc_validateAssementDate()
        {
            _IC.EstimatedPaymentParts124._epss.ValidateAssementDate();
            _IC.EstimatedPaymentParts124.ClearResults();
        }

        private void EstimatedPaymentProc_validateReturnDue ()
        {
            // SetDueDate runs before ValidateReturnDue, so the validation works on the due date
            // _epss has just set.
            _IC.EstimatedPaymentParts124._epss.SetDueDate();
            _IC.EstimatedPaymentParts124._epss.ValidateReturnDue();
            _IC.EstimatedPaymentParts124.ClearResults();
        }
    }
}
