/*
 * Tracks floating panels for docked controls. Attach packs a container, its handle, splitter, dock
 * label and validation handler into a DockState. It hands that state to a new ControlFloater bound
 * to this extender and registers the floater in a collection keyed by container, which Hide later
 * searches.
 */
using System.Windows.Forms;
using System.Drawing;

namespace InterestNet
{
    /// <summary>
    /// Bundle of the controls and settings one floater needs; Attach fills only the container,
    /// handle, dock host, splitter, label and validator, leaving DockingParent, DockStyle and
    /// DockBounds at their defaults.
    /// </summary>
    internal struct DockState
    {
        public System.ComponentModel.CancelEventHandler Validater { get; set; }
        public ScrollableControl Container;
        public Control Handle;
        public Splitter Splitter;
        public Control DockingParent;
        public Control DockHost;
        public DockStyle DockStyle;
        public Rectangle DockBounds;
        public Label DocButton;
    }

    public sealed class DockControlExtender
    {
        /// <summary>
        /// Host control copied into each DockState that Attach builds.
        /// </summary>
        private Control _docHost;
        private FloatControls _floaters;

        public FloatControls Floaters
        {
            get { return _floaters; }
        }

        public DockControlExtender(Control dockhost)
        {
            _docHost = dockhost;
            _floaters = new FloatControls();
        }

        public void Hide(System.Windows.Forms.Control container)
        {
            // A container that was never attached, or was attached while NVersion was 0, has no
            // floater, so the call does nothing.
            IFloatControl floater = _floaters.Find(container);
            if (floater != null)
                floater.Hide();
        }

        public IFloatControl Attach(System.Windows.Forms.ScrollableControl container,
                                     System.Windows.Forms.Control handle,
                                     System.Windows.Forms.Splitter splitter,
                                     System.Windows.Forms.Label docLbl,
                                     System.ComponentModel.CancelEventHandler validate,
                                     IntNetCtrls IC, string title)
        {
            // When NVersion is 0, nothing is built or registered and the caller receives null.
            if (InterestNetSingleton.IntNetAppObj.Instance.NVersion == 0)
                return null;
            DockState ds = new DockState();
            ds.Container = container;
            ds.Handle = handle;
            ds.DockHost = _docHost;
            ds.Splitter = splitter;
            ds.DocButton = docLbl;
            ds.Validater = validate;
            // The floater gets a reference to this extender, and its IC and title are set before
            // Attach hands it the dock state.
            ControlFloater floater = new ControlFloater(this);
            floater.IC = IC;
            floater.Text = title;

            floater.Attach(ds);

            // Only the first floater for a container is registered. A later Attach for the same
            // container still returns its new floater, but Find and Hide keep reaching the first
            // one.
            if (_floaters.Find(ds.Container) == null)
                _floaters.Add(floater);

            return floater;
        }


    }
}
