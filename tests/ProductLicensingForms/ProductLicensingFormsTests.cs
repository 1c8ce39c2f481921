/*
 * Tests the licensing form page by page. Each test builds a LicenseDataObject for one page and
 * passes it by ref to ProductLicensingForm.SetForm, then checks the single page control hosted at
 * Controls[0]. Most tests drive buttons directly. The key-entry test instead runs the form modally
 * and uses WinForms timers to type the key and close the message box, because ShowDialog blocks
 * the test thread. Results are read from the OUT_ fields of the same data object the form was
 * given.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ProductLicensingForms;
using Xunit;

namespace Tests
{
    public class ProductLicensingFormsTests
    {
        // Fills the data object as 013's LicenseProcessing does for the page it opens.
        static LicenseDataObject Ldo(stateNumEnum page)
        {
            // A one-column, one-row table is enough for the page that lists installed serials.
            var serials = new DataTable();
            serials.Columns.Add("Serial", typeof(string));
            serials.Rows.Add("000011112222");
            // Each field a page displays holds a distinct string, so the theory below can tell
            // which page is up by one text alone, e.g. the renewal page by its expiry date
            // 12/31/2030.
            return new LicenseDataObject
            {
                IN_FormType = (int)page, IN_CopyrightInfo = "COPY", IN_LicenseAgreementText = "AGREEMENT",
                IN_ReleaseVersionText = "7.1", IN_SerialNumberInstalled = "0000-1111-2222", IN_CompEngine = "",
                IN_DataPathInstalled = "", IN_CurrentLicExpireDate = "12/31/2030", IN_SerialNumberList = serials,
                IN_FuncVer1 = new[] { (int)systemVersion1.iNetFreeVer, (int)systemVersion1.iNetProVer },
                IN_FuncVer2 = new[] { (int)systemVersion2.ver2TestVal }
            };
        }

        static ProductLicensingForm Form(LicenseDataObject ldo)
        {
            // CallingApp is set in the initializer, so it is already in place when SetForm runs.
            var plf = new ProductLicensingForm { CallingApp = callingApp.InterestNetApp };
            plf.SetForm(ref ldo);
            return plf;
        }

        /// <summary>
        /// Checks the given control's own text without regard to its visibility, then recurses only
        /// into visible children, so text held by a hidden label does not count; the page's own
        /// visibility is asserted separately.
        /// </summary>
        static bool Shows(Control c, string text) => c.Text == text || c.Controls.Cast<Control>().Any(k => k.Visible && Shows(k, text));

        [Theory]
        [InlineData(stateNumEnum.licAgrmt, typeof(SoftwareLicAgreeCtrl), "AGREEMENT")]
        [InlineData(stateNumEnum.newUserEntry, typeof(InterestNetEnterKeyCtrl), "COPY")]
        [InlineData(stateNumEnum.renewalUserEntry, typeof(InterestNetEnterKeyCtrl), "12/31/2030")]
        [InlineData(stateNumEnum.About, typeof(InterestNetAboutCtrl), "0000-1111-2222")]
        [InlineData(stateNumEnum.verDiag, typeof(ViewAgreementCtrl), "AGREEMENT")]
        public void LicenceFormShowsEachPage(stateNumEnum page, Type ctrl, string shownText)
        {
            using (var plf = Form(Ldo(page)))
            {
                plf.Show();
                // Lets the newly shown form process its queued messages before the assertions read
                // Visible.
                Application.DoEvents();
                Assert.IsType(ctrl, plf.Controls[0]);
                Assert.True(plf.Controls[0].Visible);
                Assert.True(Shows(plf.Controls[0], shownText));
            }
        }

        [Fact]
        public void FreeVersionBoxOnlyOnNewEntryAndExpiryOnlyOnRenewal()
        {
            using (var plf = Form(Ldo(stateNumEnum.newUserEntry)))
            using (var renew = Form(Ldo(stateNumEnum.renewalUserEntry)))
            {
                plf.Show(); renew.Show();
                var n = (InterestNetEnterKeyCtrl)plf.Controls[0];
                var r = (InterestNetEnterKeyCtrl)renew.Controls[0];
                // On each page exactly one of the two is visible: the free-version box on new
                // entry, the expiry date on renewal.
                Assert.True(n.chkFreeVer.Visible && !n.ExpireDateText.Visible);
                Assert.True(!r.chkFreeVer.Visible && r.ExpireDateText.Visible);
            }
        }

        [Theory]
        [InlineData("12345123451234512345", "License Number Invalid")]
        [InlineData("12345", "Incomplete License Number")]
        public void WrongKeyIsRejected(string key, string message)
        {
            LicenseDataObject ldo = Ldo(stateNumEnum.newUserEntry);
            using (var plf = Form(ldo))
            {
                var ctrl = (InterestNetEnterKeyCtrl)plf.Controls[0];
                string shown = null;
                // The first timer fires once, after ShowDialog's message loop has started; the
                // second then polls every 300 ms for the message box.
                var typeKey = new Timer { Interval = 100 };
                var closeBox = new Timer { Interval = 300 };
                typeKey.Tick += (s, e) =>
                {
                    // Stopped first, because the click below opens a modal box whose loop would
                    // otherwise let this tick run again.
                    typeKey.Stop();
                    closeBox.Start();
                    // Splits the key after five characters; for "12345", Substring(5) gives an
                    // empty second box, which is the incomplete case.
                    ctrl.ELK1.Text = key.Substring(0, 5);
                    ctrl.ELK2.Text = key.Substring(5);
                    ctrl.btELK1.PerformClick();
                };
                closeBox.Tick += (s, e) =>
                {
                    // Any open form other than the licensing form is taken to be the message box,
                    // and its caption is recorded.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != plf);
                    if (box != null) { shown = box.Text; box.Close(); }
                };
                typeKey.Start();
                DialogResult result = plf.ShowDialog();
                closeBox.Stop();
                Assert.Equal(message, shown);
                Assert.NotEqual(DialogResult.OK, result);
                // A rejected key leaves every output at its default, so the serial is null or
                // empty and the three numeric outputs sum to 0.
                Assert.Equal("", ldo.OUT_SerialNumber ?? "");
                Assert.Equal(0, ldo.OUT_SystemVersion1 + ldo.OUT_SystemVersion2 + ldo.OUT_LicenseExpirationDate);
            }
        }

        [Fact]
        public void AgreeIsRecordedAndCancelFallsBackToDemo()
        {
            LicenseDataObject ldo = Ldo(stateNumEnum.licAgrmt);
            // A non-zero input type lets the test see it copied to the output on agree.
            ldo.IN_LicenseType = 8;
            var plf = Form(ldo);
            plf.Show();
            ((SoftwareLicAgreeCtrl)plf.Controls[0]).btSLA2.PerformClick();
            Assert.True(ldo.OUT_UserAgreed);
            Assert.Equal(8, ldo.OUT_LicenseType);
            // A fresh form on the same data object, whose agreed flag is now true, shows that
            // cancel clears it again.
            plf = Form(ldo);
            plf.Show();
            ((SoftwareLicAgreeCtrl)plf.Controls[0]).btSLA1.PerformClick();
            Assert.False(ldo.OUT_UserAgreed);
            // Cancel resets the output type to 0, whatever type came in.
            Assert.Equal(0, ldo.OUT_LicenseType);
        }
    }
}
