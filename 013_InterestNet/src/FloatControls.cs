using System.Collections.Generic;
using System.Windows.Forms;

namespace InterestNet
{
    public class FloatControls : List<IFloatControl>
    {
        public IFloatControl Find(Control container)
        {
            // Every item is cast to ControlFloater; another IFloatControl type in the list throws
            // InvalidCastException.
            foreach (ControlFloater cff in this)
            {
                // Matches by ToString text, so two distinct containers with equal text are
                // indistinguishable; the first wins.
                if (cff.DockState.Container.ToString() == container.ToString())
                {
                    return cff;
                }
            }
            return null;
        }
    }

}
