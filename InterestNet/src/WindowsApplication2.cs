/*
 * Makes Enter act like Tab on Windows Forms input controls and provides a checkbox that can ignore
 * clicks. Callers pass a container to ControlSet, which walks every descendant depth-first and
 * hands each to Process, which subscribes a key handler according to the control's type; the
 * container passed in is not itself processed. TabForEnter moves focus with SelectNextControl on
 * the sender's parent, while TabForEnter2 simulates a Tab keystroke with SendKeys and also sets up
 * date boxes from the application's feature list.
 */
using System;
using System.Windows.Forms;

namespace InterestNet {
    public class MECheckBox : CheckBox {

        /// <summary>
        /// When true, OnClick skips the base call, so clicks neither toggle Checked nor raise
        /// Click.
        /// </summary>
        private bool _readOnly;

        public bool ReadOnly {
            get {
                return _readOnly;
            }
            set {
                _readOnly = value;
            }
        }

        protected override void OnClick(EventArgs e) {
            if (!_readOnly) {
                base.OnClick(e);
            }
        }

    }
    public static class TabForEnter {
        /// <summary>
        /// Each call subscribes the handlers again, so running it twice on the same tree makes one
        /// Enter press advance focus twice.
        /// </summary>
        public static void ControlSet( Control c ) {
            foreach (Control cr in c.Controls) {
                Process(cr);
                if (cr.HasChildren) {
                    ControlSet(cr);
                }
            }
        }

        static void Process(Control c) {
            // The checks are separate ifs rather than else-ifs, so a control matching several
            // types is wired by every branch it matches; an MECheckBox, for example, is wired as a
            // CheckBox.
            if (c is TextBox) {
                TextBox textBox = (TextBox)c;
                textBox.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            if (c is NumericUpDown) {
                NumericUpDown numericUpDown = (NumericUpDown)c;
                numericUpDown.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            if (c is System.Windows.Forms.ComboBox) {
                System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)c;
                combo.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            if (c is CheckBox) {
                CheckBox checkBox = (CheckBox)c;
                checkBox.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            if (c is TabControl) {
                TabControl tc = (TabControl)c;
                tc.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            if (c is RadioButton) {
                RadioButton radio = (RadioButton)c;
                radio.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            if (c is ListBox) {
                ListBox listBox = (ListBox)c;
                listBox.KeyDown += new KeyEventHandler(GenKeyDown);
            }
        }
        /// <summary>
        /// Sets focus to next control when Enter is pressed (like Tab does)
        /// </summary>
        private static void GenKeyDown( Object sender, KeyEventArgs e ) {
            if (e.KeyCode == Keys.Return) {
                Control c = ( Control ) sender;
                Control parent = c.Parent;
                // With nested and wrap both true, the search covers the parent's descendants and
                // wraps back to its first tab stop, so focus stays inside the parent container and
                // only tab-stop controls are picked.
                parent.SelectNextControl( c, true, true, true, true );
            }
        }
    }
    public static class TabForEnter2 {
        public static void ControlSet( Control c ) {
            foreach (Control cr in c.Controls) {
                Process( cr );
                if (cr.HasChildren) {
                    ControlSet( cr );
                }
            }
        }

        private static void Process( Control c ) {
            // Date boxes are kept out of the Enter-to-Tab wiring, so only TextBoxes of other types
            // get GenKeyDown.
            if (c is TextBox && !( c is IxdaRix.DMIDateBox )) {
                TextBox textBox = ( TextBox ) c;
                textBox.KeyDown += new KeyEventHandler( GenKeyDown );
            }
            if (c is IxdaRix.DMIDateBox) {
                // Either feature code 102 or 104 in the singleton's Features list sets IRSDate;
                // otherwise the date box is left unchanged.
                if (InterestNetSingleton.IntNetAppObj.Instance.Features.Contains( 102 ) || InterestNetSingleton.IntNetAppObj.Instance.Features.Contains( 104 )) {
                    IxdaRix.DMIDateBox db = ( IxdaRix.DMIDateBox ) c;
                    db.IRSDate = true;
                }
            }
            if (c is NumericUpDown) {
                NumericUpDown numericUpDown = ( NumericUpDown ) c;
                numericUpDown.KeyPress += new KeyPressEventHandler( d_KeyPress );
            }
            if (c is System.Windows.Forms.ComboBox) {
                System.Windows.Forms.ComboBox combo = ( System.Windows.Forms.ComboBox ) c;
                combo.KeyDown += new KeyEventHandler( GenKeyDown );
            }
            if (c is CheckBox) {
                CheckBox checkBox = ( CheckBox ) c;
                checkBox.KeyDown += new KeyEventHandler( GenKeyDown );
            }
            if (c is RadioButton) {
                RadioButton radio = ( RadioButton ) c;
                radio.KeyDown += new KeyEventHandler( GenKeyDown );
            }
            if (c is ListBox) {
                ListBox listBox = ( ListBox ) c;
                listBox.KeyDown += new KeyEventHandler( GenKeyDown );
            }
        }

        /// <summary>
        /// NumericUpDown uses KeyPress instead of KeyDown: the carriage return character (13) is
        /// marked handled and a Tab keystroke is sent, as GenKeyDown does.
        /// </summary>
        private static void d_KeyPress( object sender, KeyPressEventArgs e ) {
            if (e.KeyChar == (char)13) {
                e.Handled = true;
                // Flush first processes messages already waiting, so the Tab is not handled ahead
                // of earlier input. SendWait then blocks until the Tab has been handled, letting
                // the form move focus across containers as a real Tab would.
                SendKeys.Flush( );
                SendKeys.SendWait( "{TAB}" );
                return;
            }
            // Any other character passes on for normal entry.
            e.Handled = false;
        }

        private static void GenKeyDown( Object sender, KeyEventArgs e ) {
            // Skips an Enter that another subscriber already handled, and marks this one handled
            // so later subscribers skip it too.
            if (e.KeyCode == Keys.Return && !e.Handled) {
                e.Handled = true;
                SendKeys.Flush( );
                SendKeys.SendWait( "{TAB}" );
            }
        }
    }
}
