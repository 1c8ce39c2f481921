using System;
using System.Windows.Forms;
using InterestNet;
using TypedDataSets;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shared parts of the module screens: the parent screen frame, the options bar and the
    /// checks of the module and cross reference editors.
    /// </summary>
    public class ModuleScreensTests
    {
        [Fact]
        public void ParentScreenAsksForItsTopSizeByNameAndReportsClosingOnce()
        {
            var screen = new ExportRunMethParent { Name = "ExportRunMethParent" };
            string asked = null;
            int closing = 0;
            screen.sizeControl += (ctrl, name, action) => asked = name + " " + action + " " + (ctrl == screen.pnlTop);
            screen.Closing += sender => closing++;
            screen.SetPnlTop();
            screen.FadeOut(false);
            screen.Dispose();
            screen.Dispose();
            Assert.Equal("ExportRunMethParent GET True", asked);
            Assert.True(screen.Done);
            Assert.Equal(1, closing);
        }

        [Fact]
        public void OptionsBarRepeatsAHeldClickWithTheLinksCaptionAndRow()
        {
            var options = new ModOptionEstPenaltyCtrl();
            string clicked = null;
            options.Clicked += (option, group) => clicked = option + "/" + group;
            options.AfterValidateClick(options.pnlModTranOptions.Controls["linkLblTransComm"]);
            Assert.Equal("Schedule A/1", clicked);
            clicked = null;
            options.AfterValidateClick(new LinkLabel { Text = "Add Module" });
            Assert.Null(clicked);
        }

        [Theory]
        [InlineData(52, 2020, 0, -1)]
        [InlineData(1, 2020, 0, -1)]
        [InlineData(1, 0, 0, 0)]
        [InlineData(2, 2020, 0, 100)]
        [InlineData(0, 2020, 12, 100)]
        [InlineData(2, 2020, 12, 0)]
        public void CrossReferenceTaxPeriodIsCheckedAgainstItsTaxType(int taxType, int year, int month, int expected)
        {
            var xref = new TransData.TransXRefDataTable();
            TransData.TransXRefRow row = xref.NewTransXRefRow();
            row.ModNo = 1;
            row.TxnNo = 1;
            xref.AddTransXRefRow(row);
            xref.AcceptChanges();
            row.XTaxID = "12-3456789";
            row.XTypeNo = taxType;
            row.XYr = year;
            row.XMo = month;
            Assert.Equal(expected, new TransXRefCtrl { TransXRef = xref }.codeXRef);
        }

        [Fact]
        public void ModuleEditorReadsDatesAsYearMonthDay()
        {
            var edit = new ModuleEditCtrl();
            Assert.Equal(20200115, edit.CheckForValidDate(new DateTime(2020, 1, 15).ToShortDateString()));
            Assert.Equal(0, edit.CheckForValidDate("  /  /"));
        }
    }
}
