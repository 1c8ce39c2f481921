namespace TPSPlugInLib
    {
    /// <summary>
    /// This is the centralized data area for all TPS Shared text data
    /// strings.
    /// </summary>
    public sealed class TPSData
    {
        /// <summary>
        /// Every field starts as null until the host fills it, so readers should allow for null.
        /// </summary>
        public TPSData()
        {
        }

        /// <summary>
        /// These are public fields rather than properties, so any holder of the shared instance can
        /// overwrite them.
        /// </summary>
        public string str000000;
        public string smodule;
        public string strdata;
        public string smodata;
        public string stinval;
        public string stdabstract;
        public string stdcredred;
        public string stdmfstat;
        public string sliability;
        public string snotice;
        public string sret11abstr;
        public string sstatus;
    }
}
