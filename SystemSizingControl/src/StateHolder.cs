/*
 * Holds the MenuState that MenuStateMaint loads and saves, and its dialog owner form.
 */
using System.Windows.Forms;

namespace SystemSizingControl
{
    public class StateHolder
    {
        public MenuState menuState;
        public Form _frm;
    }
}
