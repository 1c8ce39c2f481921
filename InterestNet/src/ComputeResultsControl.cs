/*
 * Copies computation results between the shared controls object's RunCompsPrimaryOut dataset and
 * LocalResultRW.dat under SysData, tagging each stored row with an Identifier. SaveResults copies
 * the current output into a fresh LocalResultRW set and creates the file the first time. It then
 * has ResultsControl save the set. LoadSavedResults has ResultsControl load the file and keeps
 * only the rows for the current Identifier. It rebuilds RunCompsPrimaryOut and RunCompsOut from
 * those rows and computes the net totals. ClearSavedResults empties both datasets and has the
 * stored rows cleared. Identifier must be set before any of these calls, and NettingOn before
 * loading.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using InterestNetSingleton;
using TypedDataSets;

namespace InterestNet
{
   public sealed class ComputeResultsControl: IDisposable
   {
      // To detect redundant calls
      private bool disposed = false;

      private InterestNetSingleton.IntNetAppObj _ind = null;

      /// <summary>
      /// Shared controls object: its result datasets are read and replaced here, and its MainFrm
      /// owns the error boxes.
      /// </summary>
      private IntNetCtrls _IC;

      public ComputeResultsControl(IntNetCtrls IC)
      {
         _IC = IC;

         _ind = InterestNetSingleton.IntNetAppObj.Instance;
      }

      /// <summary>
      /// -999 means no identifier has been set; save, load and clear each refuse to run while it
      /// holds this value.
      /// </summary>
      private int _identifier = -999;

      public int Identifier
      {
         get { return _identifier; }
         set { _identifier = value; }
      }

      /// <summary>
      /// Read by LoadSavedResults. After a load it stays true only if netting was on and
      /// TranSum9Out had rows.
      /// </summary>
      private bool _nettingOn = false;

      public bool NettingOn
      {
         get { return _nettingOn; }
         set { _nettingOn = value; }
      }

      /// <summary>
      /// Returns true on success. Each failure shows a message through Errors and returns false.
      /// </summary>
      public bool SaveResults()
      {
         if(_identifier == -999)
         {
            Errors(-999);
            return false;
         }

         // no results
         if(_IC.RunCompsPrimaryOut == null || _IC.RunCompsPrimaryOut.OutputTableTextAll == null || _IC.RunCompsPrimaryOut.OutputTableTextAll.Count() == 0)
         {
            Errors(-1);
            return false;
         }

         // In-memory set holding only this run's rows, each stamped with the current identifier,
         // which ResultsControl then saves under that identifier.
         var LR = new LocalResultRW();

         foreach(RunCompsPrimaryOut.OutputTableTextAllRow otar in _IC.RunCompsPrimaryOut.OutputTableTextAll)
         {
            var nrow = LR.OutputTableTextAll.NewOutputTableTextAllRow();

            nrow.Identifier = _identifier;
            nrow.TableName = otar.TableName;
            nrow.TableText = otar.TableText;

            LR.OutputTableTextAll.AddOutputTableTextAllRow(nrow);
         }

         // QSum, TranSum, TranSum10 and TranSum9 rows all carry the same eight result columns,
         // copied one to one.
         foreach(RunCompsPrimaryOut.QSumOutRow qsor in _IC.RunCompsPrimaryOut.QSumOut)
         {
            var nrow = LR.QSum.NewQSumRow();

            nrow.Identifier = _identifier;
            nrow.ModNo = qsor.ModNo;
            nrow.ResPrinc = qsor.ResPrinc;
            nrow.ResInter = qsor.ResInter;
            nrow.ResNet = qsor.ResNet;
            nrow.T901 = qsor.T901;
            nrow.T902 = qsor.T902;
            nrow.R901 = qsor.R901;
            nrow.R902 = qsor.R902;

            LR.QSum.AddQSumRow(nrow);
         }

         foreach(RunCompsPrimaryOut.TranSumOutRow tsor in _IC.RunCompsPrimaryOut.TranSumOut)
         {
            var nrow = LR.TranSum.NewTranSumRow();

            nrow.Identifier = _identifier;
            nrow.ModNo = tsor.ModNo;
            nrow.ResPrinc = tsor.ResPrinc;
            nrow.ResInter = tsor.ResInter;
            nrow.ResNet = tsor.ResNet;
            nrow.T901 = tsor.T901;
            nrow.T902 = tsor.T902;
            nrow.R901 = tsor.R901;
            nrow.R902 = tsor.R902;

            LR.TranSum.AddTranSumRow(nrow);
         }

         foreach(RunCompsPrimaryOut.TranSum10OutRow t10r in _IC.RunCompsPrimaryOut.TranSum10Out)
         {
            var nrow = LR.TranSum10.NewTranSum10Row();

            nrow.Identifier = _identifier;
            nrow.ModNo = t10r.ModNo;
            nrow.ResPrinc = t10r.ResPrinc;
            nrow.ResInter = t10r.ResInter;
            nrow.ResNet = t10r.ResNet;
            nrow.T901 = t10r.T901;
            nrow.T902 = t10r.T902;
            nrow.R901 = t10r.R901;
            nrow.R902 = t10r.R902;

            LR.TranSum10.AddTranSum10Row(nrow);
         }

         foreach(RunCompsPrimaryOut.TranSum9OutRow t9r in _IC.RunCompsPrimaryOut.TranSum9Out)
         {
            var nrow = LR.TranSum9.NewTranSum9Row();

            nrow.Identifier = _identifier;
            nrow.ModNo = t9r.ModNo;
            nrow.ResPrinc = t9r.ResPrinc;
            nrow.ResInter = t9r.ResInter;
            nrow.ResNet = t9r.ResNet;
            nrow.T901 = t9r.T901;
            nrow.T902 = t9r.T902;
            nrow.R901 = t9r.R901;
            nrow.R902 = t9r.R902;

            LR.TranSum9.AddTranSum9Row(nrow);
         }

         // SumTest rows carry only the module number and the pass/fail value.
         foreach(RunCompsPrimaryOut.SumTestOutRow str in _IC.RunCompsPrimaryOut.SumTestOut)
         {
            var nrow = LR.SumTest.NewSumTestRow();

            nrow.Identifier = _identifier;
            nrow.ModNo = str.ModNo;
            nrow.PassFail = str.PassFail;

            LR.SumTest.AddSumTestRow(nrow);
         }

         int result = 0;

         // The results file is created only when absent; a non-zero create code stops the save
         // with error -8.
         if(!File.Exists(_ind.SysData + "\\LocalResultRW.dat"))
         {
            using(var CLR = new DataVdb.createLocalResultsRW(_ind.SysData + "\\LocalResultRW.dat"))
            {
               result = CLR.CreateLocalResultRWFile();

               if(result != 0)
               {
                  Errors(-8);
                  return false;
               }
            }
         }

         result = 0;

         // The same file, identifier and two data-layer values are passed to ProcessResults for
         // save, load and clear; only the task differs.
         using(var RC = new DataVdb.ResultsControl(_ind.SysData + "\\LocalResultRW.dat", LR))
         {
            RC.Identifier = _identifier;
            result = RC.ProcessResults(
                DataVdb.vdbDataLayer.BCPW,
                DataVdb.vdbDataLayer.OBCPW,
                DataVdb.ResultControlTask.Save);

            if(result != 0)
            {
               Errors(-5);
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// Returns false without any message when the results file does not exist yet.
      /// </summary>
      public bool LoadSavedResults()
      {
         if(_identifier == -999)
         {
            Errors(-999);
            return false;
         }

         if(!File.Exists(_ind.SysData + "\\LocalResultRW.dat"))
            return false;

         TypedDataSets.LocalResultRW LR = new TypedDataSets.LocalResultRW();

         int result = 0;

         using(var RC = new DataVdb.ResultsControl(_ind.SysData + "\\LocalResultRW.dat", LR))
         {
            RC.Identifier = _identifier;
            result = RC.ProcessResults(
                DataVdb.vdbDataLayer.BCPW,
                DataVdb.vdbDataLayer.OBCPW,
                DataVdb.ResultControlTask.Load);

            if(result != 0)
            {
               Errors(-6);
               return false;
            }
         }

         // Both shared datasets are replaced before copying, so earlier results are dropped even
         // when this method later returns false.
         _IC.RunCompsPrimaryOut = new TypedDataSets.RunCompsPrimaryOut();
         _IC.RunCompsOut = new TypedDataSets.RunCompsOut();

         // The filter text is built from the number, e.g. identifier 12 gives "Identifier=12", so
         // only that identifier's rows are copied back.
         foreach(DataRow dr in LR.OutputTableTextAll.Select("Identifier=" + _identifier))
         {
            LocalResultRW.OutputTableTextAllRow ltotar = (LocalResultRW.OutputTableTextAllRow)dr;

            var notar = _IC.RunCompsPrimaryOut.OutputTableTextAll.NewOutputTableTextAllRow();

            notar.TableName = ltotar.TableName;
            notar.TableText = ltotar.TableText;

            _IC.RunCompsPrimaryOut.OutputTableTextAll.AddOutputTableTextAllRow(notar);
         }

         foreach(DataRow dr in LR.QSum.Select("Identifier=" + _identifier))
         {
            LocalResultRW.QSumRow lqsor = (LocalResultRW.QSumRow)dr;

            var notar = _IC.RunCompsPrimaryOut.QSumOut.NewQSumOutRow();

            notar.ModNo = lqsor.ModNo;
            notar.ResPrinc = lqsor.ResPrinc;
            notar.ResInter = lqsor.ResInter;
            notar.ResNet = lqsor.ResNet;
            notar.T901 = lqsor.T901;
            notar.T902 = lqsor.T902;
            notar.R901 = lqsor.R901;
            notar.R902 = lqsor.R902;

            _IC.RunCompsPrimaryOut.QSumOut.AddQSumOutRow(notar);
         }

         foreach(DataRow dr in LR.TranSum.Select("Identifier=" + _identifier))
         {
            LocalResultRW.TranSumRow ltsr = (LocalResultRW.TranSumRow)dr;

            var notar = _IC.RunCompsPrimaryOut.TranSumOut.NewTranSumOutRow();

            notar.ModNo = ltsr.ModNo;
            notar.ResPrinc = ltsr.ResPrinc;
            notar.ResInter = ltsr.ResInter;
            notar.ResNet = ltsr.ResNet;
            notar.T901 = ltsr.T901;
            notar.T902 = ltsr.T902;
            notar.R901 = ltsr.R901;
            notar.R902 = ltsr.R902;

            _IC.RunCompsPrimaryOut.TranSumOut.AddTranSumOutRow(notar);
         }

         foreach(DataRow dr in LR.TranSum10.Select("Identifier=" + _identifier))
         {
            LocalResultRW.TranSum10Row lt10r = (LocalResultRW.TranSum10Row)dr;

            var notar = _IC.RunCompsPrimaryOut.TranSum10Out.NewTranSum10OutRow();

            notar.ModNo = lt10r.ModNo;
            notar.ResPrinc = lt10r.ResPrinc;
            notar.ResInter = lt10r.ResInter;
            notar.ResNet = lt10r.ResNet;
            notar.T901 = lt10r.T901;
            notar.T902 = lt10r.T902;
            notar.R901 = lt10r.R901;
            notar.R902 = lt10r.R902;

            _IC.RunCompsPrimaryOut.TranSum10Out.AddTranSum10OutRow(notar);
         }

         foreach(DataRow dr in LR.TranSum9.Select("Identifier=" + _identifier))
         {
            LocalResultRW.TranSum9Row lt9r = (LocalResultRW.TranSum9Row)dr;

            var notar = _IC.RunCompsPrimaryOut.TranSum9Out.NewTranSum9OutRow();

            notar.ModNo = lt9r.ModNo;
            notar.ResPrinc = lt9r.ResPrinc;
            notar.ResInter = lt9r.ResInter;
            notar.ResNet = lt9r.ResNet;
            notar.T901 = lt9r.T901;
            notar.T902 = lt9r.T902;
            notar.R901 = lt9r.R901;
            notar.R902 = lt9r.R902;

            _IC.RunCompsPrimaryOut.TranSum9Out.AddTranSum9OutRow(notar);
         }

         foreach(DataRow dr in LR.SumTest.Select("Identifier=" + _identifier))
         {
            LocalResultRW.SumTestRow lstr = (LocalResultRW.SumTestRow)dr;

            var notar = _IC.RunCompsPrimaryOut.SumTestOut.NewSumTestOutRow();

            notar.ModNo = lstr.ModNo;
            notar.PassFail = lstr.PassFail;

            _IC.RunCompsPrimaryOut.SumTestOut.AddSumTestOutRow(notar);
         }

         // Marks the rebuilt rows as unchanged before they are merged.
         _IC.RunCompsPrimaryOut.AcceptChanges();

         // The same loaded rows are merged into RunCompsOut's matching tables, so both datasets
         // hold this result set.
         _IC.RunCompsOut.TranSum.Merge(_IC.RunCompsPrimaryOut.TranSumOut);
         _IC.RunCompsOut.TranSum9.Merge(_IC.RunCompsPrimaryOut.TranSum9Out);
         _IC.RunCompsOut.TranSum10.Merge(_IC.RunCompsPrimaryOut.TranSum10Out);
         _IC.RunCompsOut.QSum.Merge(_IC.RunCompsPrimaryOut.QSumOut);
         _IC.RunCompsOut.SumTest.Merge(_IC.RunCompsPrimaryOut.SumTestOut);

         // With no TranSumOut rows the load returns false, leaving both datasets holding whatever
         // rows were copied above.
         if(_IC.RunCompsPrimaryOut.TranSumOut.Count() > 0)
         {
            var ggg = _IC.RunCompsPrimaryOut.TranSumOut.Select(modr => modr.ResNet);
            // Pre-netting total is the sum of ResNet over TranSumOut, e.g. rows of 100 and 50 give
            // 150.
            _resprenet = ggg.Sum();

            if(_nettingOn && _IC.RunCompsPrimaryOut.TranSum9Out.Count() > 0)
            {
               var ggg2 = _IC.RunCompsPrimaryOut.TranSum9Out.Select(modr => modr.ResNet);
               _respostnet = ggg2.Sum();

               // Netting benefit is post minus pre, e.g. a TranSum9Out total of 120 against 150
               // gives -30.
               _resnetben = _respostnet - _resprenet;
            }
            else
               _nettingOn = false;
         }
         else
            return false;

         return true;
      }

      /// <summary>
      /// Updated only by LoadSavedResults; the post-netting and benefit values are left unchanged
      /// when netting ends up off.
      /// </summary>
      private double _resprenet = 0;

      public double Resprenet { get { return _resprenet; } }

      private double _respostnet = 0;

      public double Respostnet { get { return _respostnet; } }

      private double _resnetben = 0;

      public double Resnetben { get { return _resnetben; } }

      /// <summary>
      /// Empties both shared datasets first. If the results file is missing, nothing more is done
      /// and true is returned.
      /// </summary>
      public bool ClearSavedResults()
      {
         if(_identifier == -999)
         {
            Errors(-999);
            return false;
         }

         TypedDataSets.LocalResultRW LR = new TypedDataSets.LocalResultRW();

         int result = 0;

         _IC.RunCompsPrimaryOut = new TypedDataSets.RunCompsPrimaryOut();
         _IC.RunCompsOut = new TypedDataSets.RunCompsOut();

         if(File.Exists(_ind.SysData + "\\LocalResultRW.dat"))
         {
            using(var RC = new DataVdb.ResultsControl(_ind.SysData + "\\LocalResultRW.dat", LR))
            {
               RC.Identifier = _identifier;
               result = RC.ProcessResults(
                   DataVdb.vdbDataLayer.BCPW,
                   DataVdb.vdbDataLayer.OBCPW,
                   DataVdb.ResultControlTask.Clear);

               if(result != 0)
               {
                  Errors(-7);
                  return false;
               }
            }
         }

         return true;
      }

      /// <summary>
      /// Maps each failure code from save, load and clear to a message box owned by MainFrm; codes
      /// not listed here show nothing.
      /// </summary>
      private void Errors(int err)
      {
         if(err == -999)
            DMIMessageBox.Show(_IC.MainFrm, "Invalid File Identifier.", "Save Results Error",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
         else if(err == -1)
            DMIMessageBox.Show(_IC.MainFrm, "There are no results to save.", "Save Results Error",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
         else if(err == -5)
            DMIMessageBox.Show(_IC.MainFrm, "An error was encountered while saving results.", "Save Results Error",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
         else if(err == -6)
            DMIMessageBox.Show(_IC.MainFrm, "An error was encountered while loading results.", "Load Results Error",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
         else if(err == -7)
            DMIMessageBox.Show(_IC.MainFrm, "An error was encountered while clearing results.", "Clear Results Error",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
         else if(err == -8)
            DMIMessageBox.Show(_IC.MainFrm, "An error was encountered while creating results database.  " +
                "Contact support for assistance.", "Save Results Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }

      // Use C# destructor syntax for finalization code.
      // This destructor will run only if the Dispose method
      // does not get called.
      // It gives your base class the opportunity to finalize.
      // Do not provide destructors in types derived from this class.
      ~ComputeResultsControl()
      {
         // Do not re-create Dispose clean-up code here.
         // Calling Dispose(false) is optimal in terms of
         // readability and maintainability.
         Dispose(false);
      }

      // Implement IDisposable.
      // Do not make this method virtual.
      // A derived class should not be able to override this method.
      public void Dispose()
      {
         Dispose(true);
         // Take yourself off the Finalization queue 
         // to prevent finalization code for this object
         // from executing a second time.
         GC.SuppressFinalize(this);
      }

      // Dispose(bool disposing) executes in two distinct scenarios.
      // If disposing equals true, the method has been called directly
      // or indirectly by a user's code. Managed and unmanaged resources
      // can be disposed.
      // If disposing equals false, the method has been called by the 
      // runtime from inside the finalizer and you should not reference 
      // other objects. Only unmanaged resources can be disposed.
      private void Dispose(bool disposing)
      {
         // Check to see if Dispose has already been called.
         if(!this.disposed)
         {
         }
         // The class holds no resources of its own, so disposing only sets this flag.
         disposed = true;
      }
   }
}
