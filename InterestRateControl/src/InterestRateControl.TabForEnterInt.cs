using System.Windows.Forms;

namespace InterestRateControl
{
    public static class TabForEnterInt
    {
        /// <summary>
        /// Makes Enter act like Tab across a form: ControlSet walks the control tree recursively,
        /// and Process attaches a handler that marks Enter handled and sends a Tab keystroke. The
        /// control passed in gets no handler, only its descendants do. Each call adds the handlers
        /// again, so calling it twice on the same tree sends two Tabs per Enter.
        /// </summary>
        public static void ControlSet(Control c)
        {
            foreach (Control c1 in c.Controls)
            {
                Process(c1);
                // Recursion reaches controls nested in panels, group boxes or tab pages at any
                // depth.
                if (c1.HasChildren)
                {
                    ControlSet(c1);
                }
            }
        }
        
        private static void Process(Control c)
        {
            if (c is TextBox)
            {
                TextBox txt = (TextBox)c;
                txt.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            if (c is NumericUpDown)
            {
                NumericUpDown nud = (NumericUpDown)c;
                nud.KeyPress += new KeyPressEventHandler(d_KeyPress);
            }

            if (c is ComboBox)
            {
                ComboBox cb = (ComboBox)c;
                cb.KeyDown += new KeyEventHandler(GenKeyDown);
            }

            if (c is CheckBox)
            {
                CheckBox chk = (CheckBox)c;
                chk.KeyDown += new KeyEventHandler(GenKeyDown);
            }

            if (c is TabControl)
            {
                TabControl tab = (TabControl)c;
                tab.KeyDown += new KeyEventHandler(GenKeyDown);
            }

            if (c is RadioButton)
            {
                RadioButton rdo = (RadioButton)c;
                rdo.KeyDown += new KeyEventHandler(GenKeyDown);
            }

            if (c is ListBox)
            {
                ListBox lst = (ListBox)c;
                lst.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            // MaskedTextBox does not derive from TextBox, so the TextBox check above misses it and
            // it needs its own check.
            if (c is MaskedTextBox)
            {
                MaskedTextBox mt = (MaskedTextBox)c;
                mt.KeyDown += new KeyEventHandler(GenKeyDown);
            }
            
        }

        private static void d_KeyPress(object sender, KeyPressEventArgs e)
        {
            // NumericUpDown uses KeyPress: Enter is marked handled and a synthetic Tab is sent to
            // move focus on; any other key is not marked handled so it still passes on.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                System.Windows.Forms.SendKeys.Flush();
                System.Windows.Forms.SendKeys.SendWait("{TAB}");
                return;
            }
            
            e.Handled = false;
        }

        private static void GenKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Flush processes the pending messages, and then SendWait sends Tab and waits for
                // it to be processed; keys other than Enter are left untouched.
                e.Handled = true;
                System.Windows.Forms.SendKeys.Flush();
                 System.Windows.Forms.SendKeys.SendWait("{TAB}");
            }
        }
   
    }
}
