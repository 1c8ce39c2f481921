/*
 * Hosts a docked panel in a borderless top-level window so the panel can be dragged out, stacked
 * under another floating window, and put back where it came from. Attach binds a floater to a
 * DockState and hooks the mouse events of its title control. A hover followed by a left-drag calls
 * MakeFloatable, which records the docked parent, bounds and dock style, moves the container into
 * this form and starts a Windows move. When the drag ends, controlDock looks for another free
 * floater whose bottom edge is close by, and DockFloaterToControl stacks the panel under it.
 * Floaters share stacking state through StickerHandle, IsFloatDocked and stuckindex, read through
 * the common DockExtender.Floaters list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Element = InterestNet.IFloatControl;



namespace InterestNet
{
	/// <summary>
	/// One instance per dockable panel. It exists from Attach onward whether the panel is docked or
	/// floating, and it disposes itself when the panel container is disposed.
	/// </summary>
	internal sealed class ControlFloater : System.Windows.Forms.Form, IFloatControl
	{
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		private static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

		private const int WM_NCLBUTTONDBLCLK = 0xA3;
		private const int WM_LBUTTONUP = 0x202;
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_MOVE = 0xF010;
		private const int WM_WINDOWPOSCHANGING = 70;

		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool ReleaseCapture();
		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();
		public const int WM_NCLBUTTONDOWN = 0xA1;
		public const int HT_CAPTION = 0x2;

		public System.Windows.Forms.Label MinimizeBtn;

		#region Internal Properties

		/// <summary>
		/// Set by Attach or MakeFloatable. Nearly every method dereferences it, so Attach must run
		/// before any mouse or close event reaches this form.
		/// </summary>
		DockState	_dockState;
		#region DockState
		internal DockState DockState
		{
			get { return _dockState;}
		}
		#endregion DockState

		/// <summary>
		/// Becomes true only after MouseHover fires on the title control and is cleared on
		/// MouseLeave, so a left-drag starts floating only after the pointer has rested on the
		/// title.
		/// </summary>
		bool		_startFloating;
		bool		_isFloating;

		/// <summary>
		/// Shared guard across all floaters. While closeMin closes stacked floaters, their own
		/// FormClosing handlers skip closeMin, which prevents nested cascades.
		/// </summary>
		static bool minClosing = false;
		static bool setW = false;

		DockControlExtender		_dockExtender;

		public bool			IsFloating
		{
			get {return _isFloating;}
			set {_isFloating = value;}
		}

		/// <summary>
		/// True while this panel sits docked at the bottom of another floater instead of in its own
		/// window.
		/// </summary>
		public bool IsFloatDocked {
			get; 
			set;
		}

		/// <summary>
		/// hndl of the floater this panel is stacked under, or IntPtr.Zero when the panel is not
		/// stacked.
		/// </summary>
		public IntPtr StickerHandle {
			get; 
			set;
		}
		private static IntPtr currentHandle = IntPtr.Zero;
		/// <summary>
		/// This form's window handle, captured in the constructor. Other floaters compare their
		/// StickerHandle against it to find what is stacked here.
		/// </summary>
		public IntPtr hndl {
			get;
			set;
		}

		public IntNetCtrls IC {
			get{return _IC;}
			set{_IC = value;}
		}
		IntNetCtrls _IC;

		/// <summary>
		/// The host's Controls.Count at the moment this panel was stacked. Panels stacked later get
		/// larger values, and BreakMid uses that order to choose which panels move along.
		/// </summary>
		public int stuckindex {
			get;
			set;
		}

		#endregion

		private Point _lastLocation;

		private System.ComponentModel.IContainer components;

		#region WndProc

		#endregion

		#region Constructor/Dispose
		public ControlFloater(DockControlExtender	dockExtender)
		{
			_dockExtender = dockExtender;

			InitializeComponent();

			mLastState = this.WindowState;

			// Reading Handle forces the window to be created now, so hndl is valid before any
			// stacking comparison.
			hndl = this.Handle;
			// Replaces the FixedToolWindow style set in InitializeComponent, so the floater has no
			// system caption and is moved only through the messages sent below.
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		}
		#endregion Constructor/Dispose

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager RM = new System.ComponentModel.ComponentResourceManager(typeof(ControlFloater));
			this.MinimizeBtn = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// MinimizeBtn
			// 
			this.MinimizeBtn.Location = new System.Drawing.Point(143, 62);
			this.MinimizeBtn.Name = "MinimizeBtn";
			this.MinimizeBtn.Size = new System.Drawing.Size(19, 19);
			this.MinimizeBtn.TabIndex = 0;
			this.MinimizeBtn.Text = "_";
			this.MinimizeBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MinimizeBtn.Visible = false;
			this.MinimizeBtn.VisibleChanged += new System.EventHandler(this.MinimizeBtn_VisibleChanged);
			this.MinimizeBtn.Click += new System.EventHandler(MinimizeBtn_Click);
			this.MinimizeBtn.MouseLeave += new System.EventHandler(this.MinimizeBtn_MouseLeave);
			this.MinimizeBtn.MouseHover += new System.EventHandler(this.MinimizeBtn_MouseHover);
			// 
			// ControlFloater
			// 
			this.BackColor = System.Drawing.Color.Silver;
			this.ClientSize = new System.Drawing.Size(178, 122);
			this.ControlBox = false;
			this.Controls.Add(this.MinimizeBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(RM.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ControlFloater";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ControlFloater_FormClosing);
            this.ResumeLayout(false);
		}

		protected override void WndProc(ref System.Windows.Forms.Message m) {
			// A double-click on the non-client area sends the floating panel back to its docked
			// place before default processing runs.
			if(m.Msg == WM_NCLBUTTONDBLCLK) {
				DockFloater();
			}

			base.WndProc(ref m);
		}



		#region Hook Event Handlers
		public void Show()
		{
			// The form itself is shown only when it is floating and not already visible; the
			// container is shown in every case.
			if(!this.Visible && _isFloating) {
				base.Show();
			}
			_dockState.Container.Show();


		}

		/// <summary>
		/// fromClose is true only on the DockFloater path. In that case any floaters stacked under
		/// this one are re-floated instead of being left in a hidden window.
		/// </summary>
		public void Hide(bool fromClose)
		{
			if(this.Visible) {
				base.Hide();
			}
			SizeReduce();
			if(fromClose && !this.IsFloatDocked) {
				RefloatStack();
			}
			_dockState.Container.Hide();
		}

		public void Show(IWin32Window win) {
			Show();
		}
		#endregion Hook Event Handlers
		
		#region Internal Methods
		internal void Attach(DockState docState)
		{
			_dockState = docState;
			// Places the minimize label one button width to the left of the dock button. For
			// example, a DocButton at Left 160 with Width 19 puts it at X 141.
			this.MinimizeBtn.Location = new Point(_dockState.DocButton.Left-((System.Convert.ToInt32(_dockState.DocButton.Width))),_dockState.DocButton.Top);

			_dockState.Handle.Controls.Add(this.MinimizeBtn);

			_dockState.Handle.MouseMove += new MouseEventHandler(Handle_MouseMove);
			_dockState.Handle.MouseHover += new EventHandler(Handle_MouseHover);
			_dockState.Handle.MouseLeave += new EventHandler(Handle_MouseLeave);
			_dockState.Handle.MouseDown += new MouseEventHandler(Handle_MouseDown);
			_dockState.Handle.DoubleClick += new EventHandler(Handle_DoubleClick);
			_dockState.Container.Disposed += new EventHandler(Container_Disposed);
		}
		#endregion Internal Methods

		private void Handle_MouseDown(Object sender, MouseEventArgs e) {
			// Records which floater's title was last pressed in a static field shared by all
			// instances.
			ControlFloater.currentHandle = this.hndl;
		}

		private void ControlFloater_FormClosing(Object sender, FormClosingEventArgs e) {
		// The first floater to close closes every floater stacked under it; those nested closes
		// see minClosing set and skip this step.
		if(!ControlFloater.minClosing) {
			closeMin(this.hndl);
		}
		// Each known container type gets its own close or cancel handler invoked. For the types
		// that set e.Cancel, the form stays open and the container's handler decides what happens
		// next.
		if(this._dockState.Container is TranProcInfoCtrl) {
			TranProcInfoCtrl C = (TranProcInfoCtrl)this._dockState.Container;
			C.button10_Click(null,null);
		}
		if(this._dockState.Container is AccountAnalysisCtrl) {
			AccountAnalysisCtrl C = (AccountAnalysisCtrl)this._dockState.Container;
			C.btnClose_Click(null, null);
		}
		if(this._dockState.Container is ModuleSOLctrl) {
			ModuleSOLctrl C = (ModuleSOLctrl)this._dockState.Container;
			C.btnCancel_Click(null, null);
		}
		if(this._dockState.Container is ModuleEditCtrl) {
			ModuleEditCtrl C = (ModuleEditCtrl)this._dockState.Container;
			C.btnCancel_Click(null, null);
		}
		if(this._dockState.Container is TransAdvancedCtrl) {
			TransAdvancedCtrl C = (TransAdvancedCtrl)this._dockState.Container;
			C.btnTransCancel_Click(null, null);
			e.Cancel = true;	// stops the Form close event
		}
		if(this._dockState.Container is ModProcInfoCtrl) {
			ModProcInfoCtrl C = (ModProcInfoCtrl)this._dockState.Container;
			C.button10_Click(null,null);
		}
		if(this._dockState.Container is ReportSelectionCtrl) {
			ReportSelectionCtrl C = (ReportSelectionCtrl)this._dockState.Container;
			C.btnClose_Click(null, null);
		}	
		if(this._dockState.Container is QuckFactorCtrl) {
			QuckFactorCtrl C = (QuckFactorCtrl)this._dockState.Container;
			C.btnTransCancel_Click(null, null);
			e.Cancel = true;	// stops the Form close event
		}
		if(this._dockState.Container is ProcessingCodesCtrl) {
			ProcessingCodesCtrl C = (ProcessingCodesCtrl)this._dockState.Container;
			C.button10_Click(null, null);
		}
		if(this._dockState.Container is TransCommentsCtrl) {
			TransCommentsCtrl C = (TransCommentsCtrl)this._dockState.Container;
			C.btnTransCancel_Click(null, null);
			e.Cancel = true;	// stops the Form close event
		}
		if(this._dockState.Container is TransXRefCtrl) {
			TransXRefCtrl C = (TransXRefCtrl)this._dockState.Container;
			C.btnTransCancel_Click(null, null);
			e.Cancel = true;	// stops the Form close event
		}
		if(this._dockState.Container is TransExcludeCtrl) {
			TransExcludeCtrl C = (TransExcludeCtrl)this._dockState.Container;
			C.btnTransCancel_Click(null, null);
			e.Cancel = true;	// stops the Form close event
		}
		if(this._dockState.Container is TransSOLCtrl) {
			TransSOLCtrl C = (TransSOLCtrl)this._dockState.Container;
			C.btnTransCancel_Click(null, null);
			e.Cancel = true;	// stops the Form close event
		}
	}

		private void closeMin(IntPtr handle) {
			if(IC.DockExtender == null) {
				return;
			}
			ControlFloater.minClosing = true;
			// Each pass closes at most one floater stacked under handle, then rescans from the
			// end, because Close can change the Floaters list. The loop stops when a full scan
			// finds no match.
			while(IC.DockExtender.Floaters.Count > 0) {
				bool closed = false;
				for(int ix=IC.DockExtender.Floaters.Count-1;ix>=0;ix--) {
					ControlFloater FL = (ControlFloater)IC.DockExtender.Floaters[ix];
					if(FL.StickerHandle == handle) {
						FL.IsFloating = false;
						FL.IsFloatDocked = false;
						FL.StickerHandle = IntPtr.Zero;
						FL.Close();
						closed = true;
						break;
					}
				}
				if(!closed) {
					break;
				}
			}
			ControlFloater.minClosing = false;
		}

		private void Container_Disposed(object sender, EventArgs e)
		{
			Dispose();
		}
		#region Private Methods
		private void ReFloat(DockState dockstate, int offsetx, int offsety)
		{
			Console.WriteLine("ReFloat");
			// Looks up the floater that owns dockstate.Container. That may be a different floater
			// from this one when RefloatStack pulls a stacked panel out.
			ControlFloater CF = (ControlFloater)_IC.DockExtender.Floaters.Find(dockstate.Container);
			
			Point pnt = Cursor.Position;
			Size size = CF.DockState.Container.Size;
			CF.MinimizeBtn.Visible = true;
			// Floating width is fixed at 848 while the height keeps the container's size.
			// MaximumSize is set to the same size so the window cannot be enlarged.
			size.Width = 848;
			CF.MaximumSize=new Size(size.Width,size.Height);

			CF.DockState.Container.Parent = CF;
			CF.DockState.Container.Dock = DockStyle.Fill;
			CF.IsFloatDocked = false;

			IntPtr thandle = _dockState.Handle.Handle;
			// Releases the pending button-down on the title control of this floater's own
			// DockState before the move starts.
			SendMessage(thandle.ToInt32(),WM_LBUTTONUP, 0, 0);
			
			// The offsets are the cursor position inside the title, so the floater keeps the grab
			// point under the pointer. For example, a cursor at (500,300) with offsets (40,10)
			// places the window at (460,290).
			pnt.X-=offsetx;
			pnt.Y-=offsety;
			CF.Bounds = new Rectangle(pnt, size);
			CF.IsFloating = true;

			CF.Visible = true;
			CF.Show();
			CF.ShowInTaskbar = true;
			// Sends the SC_MOVE-based system command so Windows moves the new window with the
			// mouse.
			SendMessage(CF.hndl.ToInt32(),WM_SYSCOMMAND, SC_MOVE + 2, 0);
		}

		private void MakeFloatable(DockState dockstate, int offsetx, int offsety)
		{
			Console.WriteLine("MakeFloatable");
			Point	pnt = Cursor.Position;
			_dockState = dockstate;
			Size size = _dockState.Container.Size;
			this.MinimizeBtn.Visible = true;
			size.Width = 848;
			this.MaximumSize=new Size(size.Width,size.Height);

			// Saves the docked parent, bounds and dock style. DockFloater restores exactly these
			// three values.
			_dockState.DockingParent = _dockState.Container.Parent;
			_dockState.DockBounds	 = _dockState.Container.Bounds;
			_dockState.DockStyle	 = _dockState.Container.Dock;

			_dockState.Container.Parent = this;
			_dockState.Container.Dock = DockStyle.Fill;
			_dockState.DockHost.Visible = false;
			if(_dockState.Splitter != null) {
				_dockState.Splitter.Visible = false;
			}
			// A newly floated panel is never stacked, whatever it was before.
			StickerHandle = IntPtr.Zero;

			IntPtr thandle = _dockState.Handle.Handle;
		    SendMessage(thandle.ToInt32(),WM_LBUTTONUP, 0, 0);
			
			pnt.X-=offsetx;
			pnt.Y-=offsety;
			this.Bounds = new Rectangle(pnt, size);
			_isFloating = true;

			this.Show();

			SendMessage(this.Handle.ToInt32(),WM_SYSCOMMAND, SC_MOVE + 2, 0);
			this.WindowState=FormWindowState.Normal;
			this.BringToFront();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void BreakMid() {
			Console.WriteLine("BreakMid");
			// Runs after ReFloat has given this panel its own window. Panels that were stacked
			// under the same host at or after this panel's position are moved under this panel, so
			// they travel with it.
			if(_dockState.Container.Parent is ControlFloater) {

				ControlFloater bottomForm = (ControlFloater)this;
				foreach (Element e in _IC.DockExtender.Floaters) {
					ControlFloater floaters;
					floaters = (ControlFloater)e;
					// The StickerHandle test still sees the old host, because Handle_MouseMove
					// clears StickerHandle only after BreakMid returns.
					if(this.StickerHandle == floaters.StickerHandle && !floaters.DockState.Container.Equals(this._dockState.Container) && bottomForm.stuckindex <= floaters.stuckindex) {
						RedockToControl(bottomForm, floaters);
					}


				}
			}
		}

		private void SizeReduce() {
			Console.WriteLine("SizeReduce");
			if(this._dockState.Container.Parent is ControlFloater) {
				ControlFloater controlForm = (ControlFloater)this._dockState.Container.Parent;
				// Acts only when the panel is stacked inside another floater, not in its own
				// window. The host shrinks by the panel's height: a host 300 high with a 100-high
				// panel becomes 200.
				if(!controlForm.DockState.Container.Equals(this._dockState.Container)) {
					this._dockState.Container.Parent.Height = this._dockState.Container.Parent.Height - this._dockState.Container.Height;
					controlForm.Controls.Remove(this._dockState.Container);
				}
			}
		}

		private void RefloatStack() {
			if(this._dockState.Container.Parent is ControlFloater) {
				ControlFloater controlForm = (ControlFloater)this._dockState.Container.Parent;
				// A minimized host keeps its stack intact.
				if(controlForm.WindowState == FormWindowState.Minimized) {
					return;
				}
				ControlFloater		savedFloater = null;
				int counter = 0;
				foreach (Element e in _IC.DockExtender.Floaters) {
					ControlFloater floaters;
					floaters = (ControlFloater)e;
					if(controlForm.hndl == floaters.StickerHandle && !floaters.DockState.Container.Equals(this._dockState.Container)) {
						// The first panel found stacked under the host gets its own floater at the
						// cursor. Every later one is re-stacked under that new floater, so the
						// group stays together.
						if(counter == 0) {
							Point loc = controlForm.PointToClient(Cursor.Position);
							ReFloat(floaters.DockState, loc.X, loc.Y);
							floaters.StickerHandle = IntPtr.Zero;
							counter++;
							savedFloater = floaters;
						} else {
							if(savedFloater != null) {
								RedockToControl(savedFloater, floaters);
							}
						}
					}
				}
			}
		}

		private void DockFloater()
		{
			Console.WriteLine("DockFloater");
			// Hide(true) runs while the container is still parented here, so SizeReduce and
			// RefloatStack still see this floater as the parent.
			_dockState.DockHost.TopLevelControl.BringToFront();

			Hide(true);

			// Restores the parent, dock style and bounds saved by MakeFloatable. Restoring Parent
			// first lets Dock and Bounds apply within the original layout.
			_dockState.Container.Parent = _dockState.DockingParent;
			_dockState.Container.Dock = _dockState.DockStyle;
			_dockState.Container.Bounds = _dockState.DockBounds;
			_dockState.Container.BringToFront();
			_dockState.Handle.Visible = true;
			_dockState.Container.Visible = true;
			this.MinimizeBtn.Visible = false;
			_dockState.DockHost.Visible = true;
			if(_dockState.Splitter != null) {
				_dockState.Splitter.Visible = true;
				_dockState.Splitter.BringToFront();
			}
			this.IsFloatDocked = false;
			_isFloating = false;
			StickerHandle = IntPtr.Zero;
			
			// Raised after the panel is back in place and every floating flag is cleared.
			if(Docking != null) {
				Docking(this, new EventArgs());
			}

			if(_dockState.Container.Visible == false) {
				MessageBox.Show("Yahk");
			}			
			
		}

		private void RedockToControl(Form controlForm, ControlFloater floaters) 
		{
			Console.WriteLine("RedockToControl");
			floaters.Hide(false);
			ControlFloater cf = (ControlFloater)controlForm;
			// Taken before Add, so it equals the panel's index in the host's control list.
			floaters.stuckindex = controlForm.Controls.Count;
			floaters.DockState.Container.Parent = cf;
			controlForm.Controls.Add(floaters.DockState.Container);
			floaters.DockState.Container.Dock = DockStyle.Bottom;
			int newheight = controlForm.Height + floaters.DockState.Container.Height;
			// MaximumSize is raised before Height is assigned, because a larger Height would
			// otherwise be clamped to the old maximum. For example, a host 200 high stacking a
			// 100-high panel gets both values set to 300.
			controlForm.MaximumSize=new Size(controlForm.Width,newheight);
			controlForm.Height = newheight;
			floaters.DockState.Handle.Visible = true;
			floaters.DockState.Container.Visible = true;
			floaters.MinimizeBtn.Visible = false;
			floaters.StickerHandle = cf.hndl;
			floaters.IsFloatDocked = true;
		}

		private void DockFloaterToControl(Form controlForm) 
		{
			Console.WriteLine("DockFloaterToControl");
			// Hide(false) removes the panel from any previous host without re-floating that host's
			// other stacked panels.
			Hide(false);
			ControlFloater cf = (ControlFloater)controlForm;
			this.stuckindex = controlForm.Controls.Count;
			this._dockState.Container.Parent = cf;
			controlForm.Controls.Add(this._dockState.Container);
			this._dockState.Container.Dock = DockStyle.Bottom;
			int newheight = controlForm.Height + this._dockState.Container.Height;
			controlForm.MaximumSize=new Size(controlForm.Width,newheight);
			controlForm.Height = newheight;
			_dockState.Handle.Visible = true;
			_dockState.Container.Visible = true;
			this.MinimizeBtn.Visible = false;
			this.StickerHandle = cf.hndl;
			this.IsFloatDocked = true;

			// Panels that were stacked under this floater follow it into the new host, so a whole
			// stack can be dropped onto another floater.
			foreach (Element e in _IC.DockExtender.Floaters) {
				ControlFloater floaters;
				floaters = (ControlFloater)e;
				if(this.hndl == floaters.StickerHandle && !floaters.DockState.Container.Equals(this._dockState.Container)) {
					RedockToControl(controlForm, floaters);
				}
			}
		}
		#endregion Private Methods

		private void Handle_MouseLeave(object sender, EventArgs e)
		{
			_startFloating = false;
		}

		private void Handle_MouseHover(object sender, EventArgs e)
		{
			_startFloating = true;
		}
	
		private void Handle_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left && _startFloating && !_isFloating) {

				MakeFloatable(_dockState, e.X, e.Y);
				
				_dockState.DocButton.Text = System.Convert.ToChar(229).ToString();
			}
			// Dragging a stacked panel pulls it out. It first leaves its host (SizeReduce), then
			// gets its own window (ReFloat), then takes along the panels stacked below it
			// (BreakMid).
			if(e.Button == System.Windows.Forms.MouseButtons.Left && this.IsFloatDocked) {
				SizeReduce();
				ReFloat(this._dockState, e.X, e.Y);
				BreakMid();
				this.IsFloatDocked = false;
				this.StickerHandle = IntPtr.Zero;
				_dockState.DocButton.Text = System.Convert.ToChar(229).ToString();
			}

			if(e.Button == System.Windows.Forms.MouseButtons.Left) {
				ReleaseCapture();	
				this._lastLocation = new Point(this.Location.X, this.Location.Y);
				// ReleaseCapture followed by a caption-hit button-down makes Windows drag this
				// borderless form as if its caption were grabbed. SendMessage returns only when
				// that move ends, so controlDock then sees the drop position.
				ControlFloater.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);			
				Form controlForm = controlDock(this._dockState.Container);
				if((controlForm != null) && (controlForm != null)) {
					DockFloaterToControl(controlForm);
				}
			}
		}

		private Form  controlDock(Control container) 
		{
			// Position and half-width of the window being moved. The form type is checked only
			// after these values are read.
			int x = container.Parent.Location.X;
			int y = container.Parent.Location.Y;
			int hw = (int)container.Parent.Width/2;
			if(!(container.Parent is System.Windows.Forms.Form)) {
				return null;
			}
			System.Windows.Forms.Form measureForm = (System.Windows.Forms.Form)container.Parent;
			Form spTarget=null; 
			ControlFloater dockElement = (ControlFloater)_IC.DockExtender.Floaters.Find(container);
			for(int ix=0;ix<(int)_IC.DockExtender.Floaters.Count;ix++) { 
				ControlFloater fltr = (ControlFloater)_IC.DockExtender.Floaters[ix];
				// Candidates are other floaters that are floating and not stacked themselves.
				// Containers are compared by their ToString text.
				if((fltr.DockState.Container.ToString())!=((Control)container).ToString() && fltr.IsFloating && !fltr.IsFloatDocked) {
					int ch = fltr.Location.Y+fltr.Height; // candidate top y axis of the bottom form
					int cx = fltr.Location.X; // bottom axis x
					int ty = ch-5; // limit to allow the bottom form dock to operate vertically using the left bottom form of the moving form
					int by = ch+20; 
					int lx = cx - hw; // sticker left limit coord
					int rx = cx + hw; // right limit coord
						
					// Snaps when the moving window's top is between 5 pixels above and 20 below
					// the candidate's bottom, and its left is within half its own width of the
					// candidate's left. For example, a candidate at (100,200) that is 150 high,
					// with a moving window 400 wide, accepts Y in 345..370 and X in -100..300. The
					// first match in list order wins.
					if(y>=ty && y<=by && x>=lx && x<=rx) {
						spTarget = fltr;
						break;
					}
				}
			}
			return spTarget;
		}

		public void Handle_DoubleClick(Object sender, EventArgs e) {
			if(!this._isFloating) {
				System.Drawing.Point curPoint = System.Windows.Forms.Cursor.Position;
				System.Drawing.Point clientPoint = this._dockState.DockHost.PointToClient(new System.Drawing.Point(curPoint.X, curPoint.Y));
				// Floats the panel near the cursor, shifted 200 left and 200 down in DockHost
				// client coordinates. The dock button then gets character code 229; code 228 is
				// used when docking back.
				MakeFloatable(this._dockState, clientPoint.X-200, clientPoint.Y+200);		
				_dockState.DocButton.Text = System.Convert.ToChar(229).ToString();
								
			} else {
				DockFloater();
				_dockState.DocButton.Text = System.Convert.ToChar(228).ToString();
			}
		}

	
		public event EventHandler Docking;

		#region MouseEvents
		private void MinimizeBtn_MouseHover(object sender, System.EventArgs e)
		{
			MinimizeBtn.BackColor = Color.LightGray;
		}
	
		private void MinimizeBtn_MouseLeave(object sender, System.EventArgs e)
		{
			// Takes the color of whatever control currently hosts the label, which is the title
			// control after Attach.
			MinimizeBtn.BackColor = MinimizeBtn.Parent.BackColor;
		}
		#endregion

		#region TabEvents
		private bool minRunning = false;

		private void MinimizeBtn_Click(object sender, System.EventArgs e)
		{
			minRunning = true;
			// minRunning is true only for the duration of this synchronous WindowState change.
			this.WindowState = FormWindowState.Minimized;
			minRunning = false;
		}

		private System.Windows.Forms.FormWindowState mLastState;

		private void MinimizeBtn_VisibleChanged(object sender, System.EventArgs e)
		{
			// The floater appears in the taskbar only while its minimize label is visible, which
			// is the case only while it floats in its own window.
			if(MinimizeBtn.Visible) {
				ShowInTaskbar = true;
				ShowIcon = true;
				this.Focus();
			} else {
				ShowInTaskbar = false;
				ShowIcon = false;
			}
		}
			
		protected override void OnClientSizeChanged(EventArgs e) {
			// While the minimize label is hidden, the base handler is skipped, so
			// ClientSizeChanged is not raised to subscribers.
			if(!this.MinimizeBtn.Visible) {
				return;
			}
			if (this.WindowState != this.mLastState)
			{
				this.mLastState = this.WindowState;
			}
			base.OnClientSizeChanged(e);

		}
		#endregion
		/// <summary>
		///  this function work around the Floater.Close situation
		///   note the hide in clients
		/// </summary>
		void IFloatControl.Hide() {
			// Hides only the form. The SizeReduce, restacking and container hiding done by
			// Hide(bool) are skipped.
			base.Hide();
		}


	}

}
