/*
 * Groups three typed data sets and the main form into one object.
 */
using global::System;
using global::System.Linq;
using global::System.Text;
using global::System.Windows.Forms;
using global::System.Data;
using global::TypedDataSets;




namespace SoltaZo
{
    public class IntNetCtrls
    {
        public dsProc DMIProc;
        public dsModule DMIModule;
        public Form MainFrm;
        public dsGeneral DMIGeneral;
        /// <summary>
        /// Sets nothing, so every field stays null until a caller assigns it.
        /// </summary>
        public IntNetCtrls()
        {
        }
    }
}
