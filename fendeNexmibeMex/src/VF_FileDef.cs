using System;
using System.IO; // used for io
using System.Collections; // used for ArrayList
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace fendeNex.mibeMex
{
    /// <summary>
    /// Class to hold VF_FileDef struct
    /// </summary>
    public class VF_FileDef : System.IComparable
    {
        public int iTblType;
        public int iFldNo;
        public string sFldFormat;
        public string sFldDefValue;
        public string sFldName;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ifiletype"></param>
        /// <param name="ifldno"></param>
        /// <param name="sfldformat"></param>
        /// <param name="sdefval"></param>
        /// <param name="sfldname"></param>
        public VF_FileDef(int ifiletype, int ifldno, string sfldformat, string sdefval, string sfldname)
        {
            iTblType = ifiletype;
            iFldNo = ifldno;
            sFldFormat = sfldformat;
            sFldDefValue = sdefval;
            sFldName = sfldname;
        }

        /// <summary>
        /// Comparer for sorting
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public int CompareTo(object o)
        {
            // Sorts by table type, then by field number. Format, default value and name are
            // ignored, so two definitions sharing both numbers compare equal. A null or
            // non-VF_FileDef argument throws ArgumentException.
            VF_FileDef tf = o as VF_FileDef;
            if (tf == null)
            {
                throw new System.ArgumentException("Compared with an null VF_FileDef object");
            }

            if (iTblType != tf.iTblType)
            {
                return iTblType.CompareTo(tf.iTblType);
            }
            else
            {
                return iFldNo.CompareTo(tf.iFldNo);
            }
        }
    }

    /// <summary>
    /// Inter-file map
    /// </summary>
    public class iiPair:System.IComparable
    {
        public int i1;
        public int i2;

        public iiPair(int a1, int a2)
        {
            i1 = a1;
            i2 = a2;
        }

        public int CompareTo(object o)
        {
            iiPair iiTemp = o as iiPair;
            if (iiTemp == null) {
                throw new System.ArgumentException("Compared with an null iiPair object"); 
            }

            // Sorts by i1, then by i2. A null or non-iiPair argument throws ArgumentException.
            if (i1 != iiTemp.i1)
            {
                return i1.CompareTo(iiTemp.i1);
            }
            else
            {
                return i2.CompareTo(iiTemp.i2);
            }

        }
    }

    /// <summary>
    /// Intra-file map
    /// </summary>
    public class isPair:System.IComparable
    {
        public int i;
        public string s;

        public isPair(int aI, string aS)
        {
            i = aI;
            s = aS;
        }

        public int CompareTo(object o)
        {
            isPair isTemp = o as isPair;
            if (isTemp == null)
            {
                throw new System.ArgumentException("Compared with an null isPair object");
            }

            if (i != isTemp.i)
            {
                return i.CompareTo(isTemp.i);
            }
            else
            {
                // Ties on i are broken by the number in the first two characters of s only, so s
                // must be at least two characters long and start with two digits. For example,
                // "07ab" sorts before "12" because 7 < 12, and "07ab" and "07cd" compare equal.
                return (Convert.ToInt32(s.Substring(0,2)).CompareTo(Convert.ToInt32(isTemp.s.Substring(0,2))));
            }
        }
    }

    /// <summary>
    /// Intra-file map triplets
    /// </summary>
    public class iisTriple
    {
        public int i1;
        public int i2;
        public string s;

        public iisTriple(int aI1, int aI2, string aS)
        {
            i1 = aI1;
            i2 = aI2;
            s = aS;
        }

    }

    /// <summary>
    /// Util class to read/write flat text files
    /// </summary>
    public class util
    {
        //
        // Text File I / O Functions
        //

        /// <summary>
        /// Reads in a text file
        /// </summary>
        /// <param name="stextfile">The target text file</param>
        /// <param name="initialsize">Initial guess of how many lines in text file</param>
        /// <param name="num">Declared number of lines (in text file)</param>
        /// <returns>An ArrayList consisting of the text file lines</returns>
        static public System.Collections.ArrayList textRead(string stextfile, int initialsize, int num)
        {
            ArrayList aTarget;
            using (StreamReader sr = new StreamReader(stextfile))
            {
                string sLine;
                // Initial Read Batch
                sLine = sr.ReadLine();
                // The first line must be non-empty. If it starts with "T", it is never parsed as a
                // number. Otherwise it must parse as an integer, and if it equals num, the method
                // returns only that line and reads nothing more.
                if (sLine.Substring(0, 1) != "T" && num == Convert.ToInt32(sLine))
                {
                    // Control Line Indicates 1 Record
                    aTarget = new ArrayList();
                    aTarget.Add(sLine);
                    return aTarget;
                }
                else
                {
                    // Build Text Array
                    aTarget = new ArrayList(initialsize);
                    // The control line stays as element 0 in both branches, so callers always find
                    // it first.
                    aTarget.Add(sLine);
                    do
                    {
                        sLine = sr.ReadLine();
                        if (sLine != null)
                        {
                            aTarget.Add(sLine);
                        }
                    } while (sLine != null);
                    // Releases the spare capacity left over when initialsize guessed too many
                    // lines.
                    aTarget.TrimToSize();
                }
            }
            return aTarget;
        }

        /// <summary>
        /// Write string[] array to text file
        /// </summary>
        /// <param name="aTarget">string[] to write to text file</param>
        /// <param name="stextfile">name of text file</param>
        static public void textWrite(string[] aTarget, string stextfile)
        {
            // false overwrites any existing file instead of appending to it.
            using (StreamWriter sw = new StreamWriter(stextfile, false))
            {
                for (int i = 0; i < aTarget.Length; i++)
                {
                    // The last element is written without a line terminator, so reading the file
                    // back line by line gives exactly aTarget.Length lines. An empty array leaves
                    // an empty file.
                    if (i+1 == aTarget.Length)
                    {
                        sw.Write(aTarget[i]);
                    }
                    else
                    {
                        sw.WriteLine(aTarget[i]);
                    }
                }
            }
        }
    }//end util

    /// <summary>
    /// Thrown when QUAMERA VF prescribed exceptions
    /// </summary>
    [Serializable()]
    public class VFException : System.Exception, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// error number
        /// </summary>
        private int eValue;

        public VFException()
        {
        }

        public VFException(string message)
            : base(message)
        {
        }

        public VFException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        public VFException(string message, int aValue)
            : base(message)
        {
            this.eValue = aValue;
        }

        public VFException(string message, int aValue, System.Exception inner)
            : base(message, inner)
        {
            this.eValue = aValue;
        }

        protected VFException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            if (info != null)
            {
                // The key "eValue" must match the one written in GetObjectData, or deserialization
                // fails to find the error number.
                this.eValue = info.GetInt32("eValue");
            }
        }

        public int Value
        {
            // read-only property
            get
            {
                return this.eValue;
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first so that the message and inner exception round-trip
            // alongside eValue.
            base.GetObjectData(info, context);
            if (info != null)
            {
                info.AddValue("eValue", eValue);
            }
        }

        public override string Message
        {
            // Override the exception message
            get
            {
                CultureInfo MyCulture = CultureInfo.CurrentCulture;
                // Constructors that take no value leave eValue at 0. For example, message "bad
                // table" with value 12 yields "bad table", a newline, then "Value: 12".
                string compoundMessage = string.Format(MyCulture, "Value: {0}",eValue);
                // Return compound message consisting of base message plus value message
                return base.Message + Environment.NewLine + compoundMessage;
            }
        }
    }//End VFException

    /// <summary>
    /// Needed by VFException
    /// </summary>
    public struct VF_Error
    {
        /// <summary>
        /// Codes are grouped by range: 10–20 for format and data errors, 100s for filename errors,
        /// and 200s for Uzp errors, with 299 as the Uzp catch-all.
        /// </summary>
        public const int fileRW = 10;
        public const int tblDefFrmt = 11;
        public const int tblNoNotFnd = 12;
        public const int tblMapTblFrmt = 13;
        public const int fldDataType = 14;
        public const int tblTypeNotFnd = 15;
        public const int vtclFileFrmt = 16; 
        public const int inputParam = 17; 
        public const int noRange = 18;
        public const int notLoopIndicator = 19;
        public const int isFragmented = 20;
        
        // Filename Errors
        public const int fl_timeout = 100;
        public const int fl_other = 101;

        // Uzp Errors
        public const int uzp_nofile = 200;
        public const int uzp_open = 201;
        public const int uzp_password = 202;
        public const int uzp_other = 299;
    }
}
