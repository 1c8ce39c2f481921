/*
 * Declares a plug-in contract for syncing interest tables, an enum naming the calling systems, and
 * a settings object passed into the plug-in. A caller fills an INObject with paths, product data
 * and colours, then hands it with a host Form to InitializeSyncTables.
 */
using System.Drawing;
using System.Windows.Forms;

namespace InterestRatesPlugInLib
{
    public interface IInterestRates
    {
        /// <summary>
        /// The plug-in gets its paths, tables and calling system from sw.
        /// </summary>
        void InitializeSyncTables(INObject sw, Form frm);
        int SynCustomInterestTables();
    }

    /// <summary>
    /// Aliases share values with the four base members, so QUAMERA48 == InterestNet holds; ToString
    /// on a shared value may return any of its names.
    /// </summary>
    public enum CallIngSystem
    {
        DMI48 = 0,
        InterestNet = 1,
        JurIntEditor = 2,
        IntForProvision = 3,

        // The same systems under the names the callers (013, 014) use.
        InterestRates = InterestNet, QUAMERA48 = InterestNet, INT = InterestNet, cisDMI48 = InterestNet,
        DMI = DMI48, DMIMAIN = DMI48, cisNetwork = DMI48,
        NET = JurIntEditor, DMIMAIN61 = JurIntEditor, Maintenance = JurIntEditor,
        Query = IntForProvision,
    }

    public class INObject
    {
        public string sRoot;
        public string sPathIN;
        public string sNRFile;
        public string sAppData;

        public int ProdNo;

        /// <summary>
        /// These are typed as object, so users must cast them to the runtime type they expect.
        /// </summary>
        public object JurInt;
        public object CustInt;
        public object CurrentFileCustInt;
        public object CurrentGeneral;
        public object CurrentModules;
        public string currentDMIfile;
        public object TaxTypes;

        public CallIngSystem CallSys;
        public bool LicenseValid;
        public bool ConvertedFromIN6;

        /// <summary>
        /// Default UI colours a plug-in can use to match the host's forms.
        /// </summary>
        public Color colorLight1 = Color.FromArgb(236, 233, 216);
        public Color colorDark1 = Color.FromArgb(209, 202, 163);
        public Color colorLight2 = Color.FromArgb(215, 215, 215);
        public Color colordark2 = Color.FromArgb(185, 185, 185);
        public Color colorAccemt = Color.FromArgb(255, 255, 128);

        public string ExecutingAssemblyVersion = "";
        /// <summary>
        /// Field defaults apply unless the caller overwrites them.
        /// </summary>
        public int NVersion = 8;
        public int CurrentIntNo = 1001;
    }
}
