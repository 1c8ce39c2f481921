/*
 * Keeps two old and new string pairs as static fields, shared across the whole process rather than
 * per instance.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

namespace SolWin
{
    public struct PWHolder {
        public static string sOldPWDMI;
        public static string sNewPWDMI;
        public static string sOldPWOther;
        public static string sNewPWOther;
    }

       
}
