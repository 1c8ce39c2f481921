/*
 * Plain container of sixteen public fields for the objects SizeClassMaint saves and loads, plus
 * the form that owns its error dialogs. It has no logic; the caller must fill every object field
 * before SizeClassMaint.LoadClasses.
 */
using System.Windows.Forms;

namespace SystemSizingControl
{
    public class SizeHolder
    {
        public TranGridColumnsWidths txnWidths;
        public ModGridColumnWidths modWidths;
        public MultiGridColumnWidths multiWiths;
        public CalcGridColumnWidths calcWiths;
        public CompareFilesMatch MatchWidths;
        public CompareFilesOne OneWidths;
        public CompareFilesTwo TwoWidths;
        public CompSplitterPos compSpltPos;
        public ModResTop TopWidths;
        public ModResBot BotWidths;
        public QCGridsTop TopQCGrid;
        public QCGridsBot BotQCGrid;
        public EstPayGrids EstPayGridSize;
        public SearchRsltWidths SearchRsltWs;
        public EasyGridColumnWidths EasyGridWidths;
        public ControlSizes controlSizer;
        public Form _frm;
    }
}
