using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using System.Runtime.Serialization;

namespace dmiFileLock {

   /// <summary>
   /// Dynamic Model Interface
   /// <para>
   /// dmiFileLock is a simple file lock for short time file access.
   /// Uses the file name, with extension .ctl to create a lock.
   /// </para>
   /// </summary>
   public class filelock {

      //options and switches ///////////////////////////////////////////////////

      /// <summary>Debug switch for filelock</summary>
      public static TraceSwitch filelockSwitch = new TraceSwitch("dmilock",
         "Entire dll");

      /// <summary>Wait try to this time (ms) before abandoning it</summary>
      private int mWait;

      /// <summary>Try again to get lock after (ms)</summary>
      private int mSleep;

      /// <summary>
      /// The extension, that we put on the file which we want a lock on. The
      /// file that is created for the filelock.
      /// </summary>
      private static string fileAppen = ".ctl";


      //////////////////////////////////////////////////////////////////////////

      /// <summary>Constructor</summary>
      public filelock() {
         // With these defaults there are at most 20000 / 40 = 500 attempts.
         mWait = 20000;
         mSleep = 40;
      }


      ////////////////////////////////////////////////////////////////////////

      /// <summary>Constructor</summary>
      /// <param name="aWait">Try to get lock for aWait ms, before giving up</param>
      /// <param name="aSleep">Try again after aSleep ms, if we failed the first time</param>
      public filelock(int aWait, int aSleep) {
         mWait = aWait;
         mSleep = aSleep;
         log("default constructor");
      }// end constructor


      ////////////////////////////////////////////////////////////////////////

      /// <summary>Check out the file lock</summary>
      /// <param name="aFileName">The file lock</param>
      /// <returns>File stream object of the "control file"</returns>
      public flock getlock(string aFileName) {
         log("enter getlock()");
         //append the controlfile designator
         aFileName = aFileName + fileAppen;

         int lWaitTime = 0;
         FileStream lockStream = null;

         // With mWait of zero or less the loop body never runs, and the timeout exception is
         // thrown without a single attempt.
         while (lWaitTime < mWait && lockStream == null) {
            try {
               log("try to get file lock");
               // FileShare.None is what makes the lock exclusive: while one holder keeps this
               // stream open, every other open of the control file throws an IOException.
               // OpenOrCreate creates the control file when it is absent; DeleteOnClose removes it
               // as the stream closes, so no other opener gets in between.
               lockStream = new FileStream(aFileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None, 4096, FileOptions.DeleteOnClose);
            }
            catch (IOException e) {
               logWarning("could not get lock at time " + lWaitTime + ". " + e.Message, FL_Error.other);
               Thread.Sleep(mSleep);
               // Only the sleep time is counted, not the time spent inside File.Open, so the real
               // wait can exceed mWait. With aSleep of zero the counter never grows, and retries
               // continue until the lock is won.
               lWaitTime = lWaitTime + mSleep;
            }
            catch (Exception e) {
               logError("getlock() failed", FL_Error.other);
               throw new DmiFileLockException(e.Message, FL_Error.other);
            }
         }

         if (lockStream == null) {
            logError("getlock() failed", FL_Error.timeout);
            throw new DmiFileLockException("time out", FL_Error.timeout);
         }

         log("got lock, exit getlock()");
         // The returned flock owns the open stream. The lock is held until releaselock disposes
         // it.
         return new flock(aFileName, lockStream);
      }// end getlock


      ////////////////////////////////////////////////////////////////////////

      /// <summary>Release the file lock that we have one</summary>
      public void releaselock(flock aLock) {
         log("enter releaselock()");
         if (aLock == null) {
            logError("releaselock() has invalid input");
            throw new ArgumentException("Parameter aLock is null");
         }

         //closing the filestream deletes the control file (DeleteOnClose)
         aLock.cfilestream.Dispose();

         log("exit releasefilelock()");
      }


      // TraceOut functions //////////////////////////////////////////////////

      /// <summary>
      /// Write error messages to the trace output.
      /// These are shown when filelockSwitch allows errors.
      /// </summary>
      /// <param name="aMessage">A useful message</param>
      private static void logError(string aMessage) {
         if (filelockSwitch.TraceError) { System.Diagnostics.Trace.WriteLine(" filelock Error, " + aMessage); }
      }

      /// <summary>
      /// Write error messages to the trace output.
      /// These are shown when filelockSwitch allows errors.
      /// </summary>
      /// <param name="aMessage">A useful message</param>
      /// <param name="aVal">A value to make the error identifiable</param>
      private static void logError(string aMessage, int aVal) {
         if (filelockSwitch.TraceError) { System.Diagnostics.Trace.WriteLine(" filelock Error, value: " + aVal + ", message: " + aMessage); }
      }

      /// <summary>
      /// Write warning messages to the trace output.
      /// These are shown when filelockSwitch allows warnings.
      /// </summary>
      /// <param name="aMessage">A useful message</param>
      /// <param name="aVal">A value to make the warning identifiable</param>
      private static void logWarning(string aMessage, int aVal) {
         if (filelockSwitch.TraceWarning) { System.Diagnostics.Trace.WriteLine(" filelock Warning, value: " + aVal + ", message: " + aMessage); }
      }

      /// <summary>
      /// Write trace messages to the trace output, useful for tracing the process.
      /// These are shown when filelockSwitch allows info messages.
      /// </summary>
      /// <param name="aMessage">A useful message</param>
      private static void log(string aMessage) {
         if (filelockSwitch.TraceInfo) {
            // Thread.CurrentThread.Name is null for unnamed threads, and concatenation turns it
            // into an empty string.
            aMessage = Process.GetCurrentProcess().Id.ToString(CultureInfo.CurrentCulture) + "-" +
               Thread.CurrentThread.Name + ": " + DateTime.Now.ToString(CultureInfo.CurrentCulture) +
               ", dmiFileLock, " + aMessage;
            System.Diagnostics.Trace.WriteLine(aMessage);
         }
      }
   }// end class  filelock


   /// <summary>FileLock object, that gets passed to file lock functions</summary>
   public class flock {
      /// <summary>File name on which to operate</summary>
      string Controlfile;
      /// <summary>The file stream object</summary>
      FileStream Controlfilestream;

      public string cfile {
         get { return Controlfile; }
      }
      public FileStream cfilestream {
         get { return Controlfilestream; }
      }

      public flock(string aFile, FileStream aFStream) {
         Controlfile = aFile;
         Controlfilestream = aFStream;
      }
   }// end class flock


   /// <summary>File lock Exception</summary>
   [Serializable]
   public class DmiFileLockException : Exception {
      private int eValue;
      public int Value { get { return eValue; } }

      public DmiFileLockException() { }
      public DmiFileLockException(string message) : base(message) { }
      public DmiFileLockException(string message, Exception inner) : base(message, inner) { }
      /// <summary>
      /// Only this constructor sets Value. The others leave it 0, which equals FL_Error.timeout.
      /// </summary>
      public DmiFileLockException(string message, int aVal) : base(message) { eValue = aVal; }
      protected DmiFileLockException(SerializationInfo info, StreamingContext context) : base(info, context) { }
   }//end class DmiFileLockException


   /// <summary>Errors value to help prosess the error</summary>
   public struct FL_Error {
      public const int timeout = 0;
      public const int other = 10;
   }// end struct FL_Error
}//end namespace dmiFileLock
