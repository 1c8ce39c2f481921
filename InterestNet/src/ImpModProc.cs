/*
 * Holds a dsModule and a dsProc together; both fields are public and start null until assigned.
 */
using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using TypedDataSets;

namespace InterestNet
{
    public class ImpModProc
    {
        public dsModule module;

        public dsProc proc;
    }
}
