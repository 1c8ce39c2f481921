/*
 * Loads a binary-formatted data file named updateInf.dll from a root folder and exposes its seven
 * byte arrays as strings. Unload first requires the entry assembly and this assembly to carry the
 * same non-null public key token. It then deserializes a SerialControl through a binder that
 * admits only SerialControl and ByteArray, and copies each ByteArray member into a field. Each
 * string property passes its array, with the char 'd', to FCDU.Fcdu.FCDU_ProcessData, decodes the
 * returned bytes as UTF-8 and caches the result. The properties read arrays that only Unload
 * assigns, so reading one before Unload has filled them throws on a null array.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Security.Cryptography;
using FCDU;
using System.Reflection;

namespace processINF
{
    public sealed class SerialLoaderRO
    {
        /// <summary>
        /// Created anew on every Unload call.
        /// </summary>
        BinaryFormatter bformatter;

        /// <summary>
        /// _dasboot is the root folder searched for updateInf.dll; the rest cache one decoded
        /// string per property and stay null until that getter meets a non-empty array.
        /// </summary>
        string _dasboot
            , _oldDMI
            , _ostr 
            , _str 
            , _ostrIR 
            , _strIR 
            , _ostrBC 
            , _strBC;

        /// <summary>
        /// Raw arrays copied from the deserialized ByteArray; dfba is the one-byte fallback used
        /// for any null member, so after a successful Unload none of these is null.
        /// </summary>
        byte[] oDMI
            , oba
            , ba
            , obaIR
            , baIR
            , obaBC
            , baBC
            , dfba = new byte[1];

        SerialControl mp;
        /// <summary>
        /// Holds the file stream between opening and closing in Unload.
        /// </summary>
        Stream stream;
        FCDU.Fcdu Fit;

        /// <summary>
        /// With no argument the root is the application's startup folder.
        /// </summary>
        public SerialLoaderRO() { this._dasboot = Application.StartupPath; }

        public SerialLoaderRO(string _root) { this._dasboot = _root; }

        public string ODMI
        {
            get
            {
                // An empty array skips processing and returns the earlier cached value, null if
                // nothing was decoded yet; a member that was null in the file arrives as dfba,
                // whose Length of one still passes this test.
                if (this.oDMI.Length > 0)
                {
                    // A new Fcdu instance is made on every read, so nothing carries over between
                    // calls.
                    Fit = new FCDU.Fcdu();

                    char d = 'd';
                    byte[] ea = new byte[this.oDMI.Length];

                    UTF8Encoding _UTF8Encoding = new UTF8Encoding();
                    ea = this.oDMI;

                    // b is a placeholder passed by ref; the string is decoded from whatever array
                    // b refers to after the call.
                    byte[] b = new byte[1];
                    Fit.FCDU_ProcessData(ea, ref b, d);
                    this._oldDMI = _UTF8Encoding.GetString(b);
                }
                return this._oldDMI;
            }
        }

        /// <summary>
        /// Same steps as ODMI, applied to oba and cached in _ostr.
        /// </summary>
        public string os
        {
            get
            {
                if (this.oba.Length > 0)
                {
                    Fit = new FCDU.Fcdu();

                    char d = 'd';
                    byte[] ea = new byte[this.oba.Length];

                    UTF8Encoding _UTF8Encoding = new UTF8Encoding();
                    ea = this.oba;

                    byte[] b = new byte[1];
                    Fit.FCDU_ProcessData(ea, ref b, d);
                    this._ostr = _UTF8Encoding.GetString(b);
                }
                return this._ostr;
            }
        }

        /// <summary>
        /// Same steps as ODMI, applied to ba and cached in _str.
        /// </summary>
        public string s
        {
            get
            {
                if (this.ba.Length > 0)
                {
                    Fit = new FCDU.Fcdu();

                    char d = 'd';
                    byte[] ea = new byte[this.ba.Length];

                    UTF8Encoding _UTF8Encoding = new UTF8Encoding();
                    ea = this.ba;

                    byte[] b = new byte[1];
                    Fit.FCDU_ProcessData(ea, ref b, d);
                    this._str = _UTF8Encoding.GetString(b);
                }
                return this._str;
            }
        }

        /// <summary>
        /// Same steps as ODMI, applied to obaIR and cached in _ostrIR.
        /// </summary>
        public string osIR
        {
            get
            {
                if (this.obaIR.Length > 0)
                {
                    Fit = new FCDU.Fcdu();

                    char d = 'd';
                    byte[] ea = new byte[this.obaIR.Length];

                    UTF8Encoding _UTF8Encoding = new UTF8Encoding();
                    ea = this.obaIR;

                    byte[] b = new byte[1];
                    Fit.FCDU_ProcessData(ea, ref b, d);
                    this._ostrIR = _UTF8Encoding.GetString(b);
                }
                return this._ostrIR;
            }
        }

        /// <summary>
        /// Same steps as ODMI, applied to baIR and cached in _strIR.
        /// </summary>
        public string sIR
        {
            get
            {
                if (this.baIR.Length > 0)
                {
                    Fit = new FCDU.Fcdu();

                    char d = 'd';
                    byte[] ea = new byte[this.baIR.Length];

                    UTF8Encoding _UTF8Encoding = new UTF8Encoding();
                    ea = this.baIR;

                    byte[] b = new byte[1];
                    Fit.FCDU_ProcessData(ea, ref b, d);
                    this._strIR = _UTF8Encoding.GetString(b);
                }
                return this._strIR;
            }
        }

        /// <summary>
        /// Same steps as ODMI, applied to obaBC and cached in _ostrBC.
        /// </summary>
        public string osBC
        {
            get
            {
                if (this.obaBC.Length > 0)
                {
                    Fit = new FCDU.Fcdu();

                    char d = 'd';
                    byte[] ea = new byte[this.obaBC.Length];

                    UTF8Encoding _UTF8Encoding = new UTF8Encoding();
                    ea = this.obaBC;

                    byte[] b = new byte[1];
                    Fit.FCDU_ProcessData(ea, ref b, d);
                    this._ostrBC = _UTF8Encoding.GetString(b);
                }
                return this._ostrBC;
            }
        }

        /// <summary>
        /// Same steps as ODMI, applied to baBC and cached in _strBC.
        /// </summary>
        public string sBC
        {
            get
            {
                if (this.baBC.Length > 0)
                {
                    Fit = new FCDU.Fcdu();

                    char d = 'd';
                    byte[] ea = new byte[this.baBC.Length];

                    UTF8Encoding _UTF8Encoding = new UTF8Encoding();
                    ea = this.baBC;

                    byte[] b = new byte[1];
                    Fit.FCDU_ProcessData(ea, ref b, d);
                    this._strBC = _UTF8Encoding.GetString(b);
                }
                return this._strBC;
            }
        }

        /// <summary>
        /// Returns true only when the entry assembly and the executing assembly both have a public
        /// key token and the two tokens match.
        /// </summary>
        bool VerifyKey()
        {
            string _asskey, _dllkey
                , _temp0, _temp1;

            int i, u;

            _asskey = Assembly.GetEntryAssembly().FullName;
            _dllkey = Assembly.GetExecutingAssembly().FullName;

            // For a full name ending in "Culture=neutral, PublicKeyToken=abc", the substring from
            // here is "PublicKeyToken=abc", so only the token part is compared.
            i = _dllkey.LastIndexOf("PublicKeyToken");
            u = _asskey.LastIndexOf("PublicKeyToken");

            _temp0 = _dllkey.Substring(i).ToString().Trim();
            _temp1 = _asskey.Substring(u).ToString().Trim();

            // An unsigned assembly shows "PublicKeyToken=null", which makes the check fail even if
            // both sides are unsigned.
            if (!_temp0.Contains("=null") && !_temp1.Contains("=null"))
            {
                if (_temp0.Equals(_temp1)) return true;
                else return false;
            }
            else return false;
        }

        public bool Unload()
        {
            bool bRet = true;

            // A failed key check returns false without touching any field, so the arrays stay as
            // they were.
            if (!this.VerifyKey()) { return false;  }
            else
            {
                try
                {
                    this.mp = null;
                    this.mp = new SerialControl();

                    // FileMode.Open throws if the file is absent; the catch below turns that into
                    // a false result.
                    stream = File.Open(_dasboot + "\\updateInf.dll", FileMode.Open, FileAccess.Read);
                    bformatter = new BinaryFormatter();
                    // The binder limits which types the formatter may create from the file; any
                    // other type aborts deserialization.
                    bformatter.Binder = new SerialControlBinder();
                    
                    mp = (SerialControl)bformatter.Deserialize(stream);
                    ByteArray _str = mp.DataValues;

                    // Each null member is replaced by dfba so the getters can read Length without
                    // a null check.
                    this.oDMI = _str.OldDMI == null ? this.dfba : _str.OldDMI;
                    this.ba = _str.Bytes == null ? this.dfba : _str.Bytes;
                    this.oba = _str.OldBytes == null ? this.dfba : _str.OldBytes;

                    this.baIR = _str.IRBytes == null ? this.dfba : _str.IRBytes;
                    this.obaIR = _str.OldIRBytes == null ? this.dfba : _str.OldIRBytes;

                    this.baBC = _str.BCBytes == null ? this.dfba : _str.BCBytes;
                    this.obaBC = _str.OldBCBytes == null ? this.dfba : _str.OldBCBytes;
                    stream.Close();
                }
                catch
                {
                    // Any failure, including a missing file or a type rejected by the binder,
                    // closes the stream if it was opened and makes Unload return false.
                    if (stream != null) stream.Close();
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Only the simple assembly name is compared, case-insensitively, so a file written by
        /// another version of the same assembly still binds.
        /// </summary>
        sealed class SerialControlBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                string _ownName = typeof(SerialControl).Assembly.GetName().Name;
                string _reqName = new AssemblyName(assemblyName).Name;

                if (string.Equals(_reqName, _ownName, StringComparison.OrdinalIgnoreCase))
                {
                    // Type names must match exactly, including namespace; any other name falls
                    // through to the exception.
                    if (typeName == typeof(SerialControl).FullName) return typeof(SerialControl);
                    if (typeName == typeof(ByteArray).FullName) return typeof(ByteArray);
                }

                throw new SerializationException("Unexpected type in data file.");
            }
        }
    }

    /// <summary>
    /// Plain holder for seven byte arrays; without ISerializable the formatter stores its private
    /// fields by name, so renaming them stops existing files from loading.
    /// </summary>
    [Serializable]
    public sealed class ByteArray
    {
        private  byte[] oldDMI;
        private byte[] oldBytes;
        private byte[] bytes;

        private byte[] oldIRBytes;
        private byte[] IRbytes;

        private byte[] oldBCBytes;
        private byte[] BCbytes;

        public ByteArray() { }

        public byte[] OldDMI
        {
            get { return this.oldDMI; }
            set { oldDMI = value; }
        }

        public byte[] Bytes
        {
            get { return this.bytes; }
            set { bytes = value; }
        }
        
        public byte[] OldBytes
        {
            get { return this.oldBytes; }
            set { oldBytes = value; }
        }

        public byte[] IRBytes
        {
            get { return this.IRbytes; }
            set { IRbytes = value; }
        }

        public byte[] OldIRBytes
        {
            get { return this.oldIRBytes; }
            set { oldIRBytes = value; }
        }

        public byte[] BCBytes
        {
            get { return this.BCbytes; }
            set { BCbytes = value; }
        }

        public byte[] OldBCBytes
        {
            get { return this.oldBCBytes; }
            set { oldBCBytes = value; }
        }
    }

    /// <summary>
    /// Custom serialization wraps the ByteArray under one key; the constructor and GetObjectData
    /// below must keep using the same key, "BufferText".
    /// </summary>
    [Serializable]
    public sealed class SerialControl : ISerializable
    {
        public ByteArray DataValues;

        public SerialControl() { this.DataValues = null; }

        /// <summary>
        /// Called by the formatter during deserialization.
        /// </summary>
        public SerialControl(SerializationInfo info, StreamingContext ctxt)
        {
            this.DataValues = (ByteArray)info.GetValue("BufferText", typeof(ByteArray));
        }

        /// <summary>
        /// Called by the formatter during serialization; the stored DataValues may be null.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("BufferText", this.DataValues);
        }
    }
}
