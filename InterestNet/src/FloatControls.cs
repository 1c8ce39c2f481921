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
                // Matches by reference, so each container resolves to its own floater.
                if (cff.DockState.Container == container)
                {
                    return cff;
                }
            }
            return null;
        }
    }

}
