/*
 * Defines a form that hosts one view of a document inside an MDI parent. It forwards mouse,
 * keyboard, visibility and timer events to its view map, and that map does the view's work.
 * Subclasses set the map through SetViewMap. The ViewMap and ActiveFoil getters prefer a map
 * returned by the ViewMapHook delegate, but the event handlers always use the stored field. A
 * mouse move with no button pressed starts a one-second timer. On its tick, a tooltip for the
 * object under the cursor is shown, and most other input clears it again. The Application is told
 * when the form is closing and when it has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyApp
{
	public class MDIChild : Form, IView
	{
		internal MDIChild() : this(null, null) { }
	    public MDIChild(Form mdiParent, Document viewDocument) : this(mdiParent, viewDocument, Guid.Empty, CyFormProps.Empty) { }
	    /// <summary>
	    /// A Guid.Empty argument makes the view get a fresh Guid, so every view has a non-empty
	    /// ViewGuid. Passing a stored guid keeps the view's identity across sessions.
	    /// </summary>
	    internal MDIChild(Form mdiParent, Document viewDocument, Guid guid, CyFormProps props)
		{
			InitializeComponent();

			MdiParent = mdiParent;
			mainForm = mdiParent;
			this.document = viewDocument;
			viewGuid = guid == Guid.Empty ? Guid.NewGuid() : guid;
			this.viewMap = null;
			formProps                  = new CyPersistFormProps(
				this, 
				CyPersistFormProps.PersistType.LocationAndSize,
				props,
				System.Drawing.Rectangle.Empty);
			Closing += new System.ComponentModel.CancelEventHandler(ViewClosing);
			Closed                     += new System.EventHandler(ViewClosed);
			timer.Tick                 += new System.EventHandler(OnFormTimer);
		}

		public Guid ViewGuid { get { return viewGuid; } }
		public virtual bool IsGraphicView { get { return false; } }
		public Document Document { get { return document; } }
		public BFoil ActiveFoil
		{
			get 
			{ 
				// With a hook set, only the hook's result is used: a null result gives null rather
				// than the stored map, and any exception from the hook propagates.
				if (viewMapHookDelegate == null)
				{
					if(viewMap == null)
					{
						return null;
					}
					return viewMap.ActiveFoil; 
				}
				IViewMap hookedViewMap = viewMapHookDelegate();
				if (hookedViewMap == null) return null;
				return hookedViewMap.ActiveFoil;
			}
		}
		public IViewMap ViewMap
		{
			get
			{
				// The hook's map wins. If the hook returns null or throws, the stored map is
				// returned instead.
				if (viewMapHookDelegate != null)
				{
					try
					{
						IViewMap viewMap = viewMapHookDelegate();
						if (viewMap != null)
						{
							return viewMap;
						}
						return this.viewMap;
					}
					catch
					{
						return this.viewMap;
					}
				}
				else
				{
					return this.viewMap;
				}
			}
		}
		/// <summary>
		/// A null value is ignored and leaves Text unchanged.
		/// </summary>
		public string ViewName { get { return this.Text; } set { if (value != null) this.Text = value; } }

		public ICyPersistFormProps FormProps { get{ return formProps; }}
		public Timer FormTimer { get{ return timer; }}

		public ViewMapHookDelegate ViewMapHook
		{
			set { viewMapHookDelegate = value; }
		}
		protected virtual void ViewClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The Application is notified first and may cancel through e. The tooltip is cleared
			// either way.
			Brivelin.CyCore.Application.OnMdiChildClosing(sender as IView, e);
            clearToolTip();
		}
		protected virtual void ViewClosed(object sender, System.EventArgs e)
		{
			Brivelin.CyCore.Application.OnMdiChildClosed(sender as IView);
		}
		void OnVisibleChanged(object sender, System.EventArgs e)
		{
			if (viewMap != null)
			{
				viewMap.OnVisibleChanged(sender, e);
			}
		}
	    void OnFormTimer(object sender, System.EventArgs e)
	    {
	        if (viewMap != null)
	        {
	            viewMap.OnFormTimer(sender, e);
	        }
	    }
        /// <summary>
        /// This runs one second after OnMouseMove enables the timer. If the view map is not a
        /// ViewMapGeo, or tooltips are disabled, the method returns without stopping the timer, so
        /// the check repeats on each later tick.
        /// </summary>
        void OnToolTipTimer(object sender, System.EventArgs e)
        {
            if (toolTipActive)
            {
                toolTipTimer.Stop();
                toolTipTimer.Enabled = false;
                return;
            }
            ViewMapGeo viewMapGeo = viewMap as ViewMapGeo;
            if (viewMapGeo == null)
            {
                return;
            }
            if (!ToolTipsEnabled)
            {
                return;
            }
            // Cursor.Position is in screen coordinates, so it is converted to this form's client
            // coordinates before the hit test.
            Point point = System.Windows.Forms.Cursor.Position;
            ObjectToolTipInfo toolTipInfo = viewMapGeo.GetToolTipInfoAtPoint(PointToClient(point));
            if (toolTipInfo != null)
            {
                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo info = ultraToolTipManager.GetUltraToolTip(this);
                info.ToolTipText = toolTipInfo.ToolTipText;
                info.ToolTipTextFormatted = toolTipInfo.ToolTipText;
                info.ToolTipTitle = toolTipInfo.ToolTipTitle;
                info.Appearance.Image = toolTipInfo.ToolTipImage;
                info.ToolTipImage = toolTipInfo.ToolTipImage == null ? Infragistics.Win.ToolTipImage.None : Infragistics.Win.ToolTipImage.Custom;
                info.Enabled = Infragistics.Win.DefaultableBoolean.True;
                ultraToolTipManager.ShowToolTip(this);
                // The flag is set only when a tooltip is actually shown. In both cases the timer
                // is stopped below, so the next tooltip needs a new mouse move.
                toolTipActive = true;
            }
            toolTipTimer.Stop();
            toolTipTimer.Enabled = false;
        }

        /// <summary>
        /// PageDown and PageUp are sent to the view map's form-timer handler as a synthetic wheel
        /// event at the last mouse location. The delta is -120 for PageDown and 120 for PageUp, one
        /// standard wheel notch each.
        /// </summary>
        private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.PageDown:
                    OnFormTimer(this, new MouseEventArgs(MouseButtons.None, 0, lastMouseLocation.X, lastMouseLocation.Y, -120));
                    break;
                case Keys.PageUp:
                    OnFormTimer(this, new MouseEventArgs(MouseButtons.None, 0, lastMouseLocation.X, lastMouseLocation.Y, 120));
                    break;

            }
        }
		void OnDoubleClick(object sender, System.EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnDoubleClick(sender, e);
			}
            clearToolTip();
		}
		void OnMouseDown(object sender, MouseEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnMouseDown(sender, e);
			}
            clearToolTip();
		}
		void OnMouseEnter(object sender, EventArgs e)
		{
            // A full-screen 3D view neither takes activation nor forwards mouse-enter.
            if (this is View3DFullscreen)
            {
                return;
            }
            Type type = MdiParent != null && MdiParent.ActiveControl != null ? MdiParent.ActiveControl.GetType() : null;
			// IsSubclassOf excludes the type itself. So focus is moved when the parent's active
			// control is missing, is not a strict MDIChild subclass, or is a CyBaseChild subclass.
			// It goes to the active MDI child, or to this form if there is none.
			if (MdiParent != null && (type == null || !type.IsSubclassOf(typeof (MDIChild)) || type.IsSubclassOf(typeof (CyBaseChild))))
			{
                if (MdiParent.ActiveMdiChild != null)
                {
                    MdiParent.ActiveControl = MdiParent.ActiveMdiChild;
                }
                else
                {
                    MdiParent.ActiveControl = this;
                }
			}

			if(viewMap != null)
			{
				viewMap.OnMouseEnter(sender, e);
			}
            clearToolTip();
		}
		void OnMouseLeave(object sender, EventArgs e)
		{
            if (this is View3DFullscreen)
            {
                return;
            }
            if (viewMap != null)
			{
				viewMap.OnMouseLeave(sender, e);
			}
            clearToolTip();
		}
		void OnMouseMove(object sender, MouseEventArgs e)
		{
            // Repeated moves at the same point are dropped, so they do not reach the view map or
            // touch the tooltip. The (-1,-1) start value lets the first real move through.
            if (e.Location == lastMouseLocation)
            {
                return;
            }
            lastMouseLocation = e.Location;
			if (viewMap != null)
			{
				viewMap.OnMouseMove(sender, e);
			}
            if (toolTipActive)
            {
                ultraToolTipManager.HideToolTip();
                toolTipActive = false;
            }
            // Only a hover with no button pressed arms the tooltip timer. A drag never does.
            if (e.Button == MouseButtons.None && ToolTipsEnabled)
            {
                toolTipTimer.Enabled = true;
                toolTipTimer.Start();
            }
		}
		void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// On a right click, the view map fills a fresh menu. The menu is shown at the
				// click's client position only if the map added at least one item.
				ContextMenu menu = new ContextMenu();
				if (viewMap != null)
				{
					viewMap.OnMouseUp(sender, e, menu);
				}
				if (menu.MenuItems.Count > 0)
				{
					menu.Show(this, new System.Drawing.Point(e.X, e.Y)); 
				}
			}
			else
			{
				if (viewMap != null)
				{
					viewMap.OnMouseUp(sender, e, null);
				}
			}
            clearToolTip();
		}
		void OnMouseWheel(object sender, MouseEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnMouseWheel(sender, e);
			}
            clearToolTip();
		}
	    /// <summary>
	    /// Returns the text after the first separator in the form caption, or the whole caption if
	    /// there is none. For example, with a 3-character separator found at index 4, the title
	    /// starts at index 7.
	    /// </summary>
	    public string GetViewTitle()
		{
			int    iPos       = Text.IndexOf (Document.docNameViewNameSeperator);
			string sViewTitle = Text;

			if (iPos >= 0)
			{
				int iEndPos   = iPos + Document.docNameViewNameSeperator.Length;
				sViewTitle = Text.Substring (iEndPos, Text.Length - iEndPos);
			}

			return sViewTitle;
		}
		protected void SetViewMap(IViewMap viewMap)
		{
			this.viewMap = viewMap;
		}
        /// <summary>
        /// Besides hiding the tooltip, this disables it for this form on the manager. Only
        /// OnToolTipTimer enables it again.
        /// </summary>
        private void clearToolTip()
        {
            toolTipTimer.Stop();
            ultraToolTipManager.HideToolTip();
            toolTipActive = false;
            toolTipTimer.Enabled = false;
            ultraToolTipManager.GetUltraToolTip (this).Enabled = Infragistics.Win.DefaultableBoolean.False;
        }
        /// <summary>
        /// False whenever the MDI parent is missing or is not an MDIParent.
        /// </summary>
        bool ToolTipsEnabled {
            get
            {
                MDIParent parent = MdiParent as MDIParent;
                return (parent != null && parent.ToolTipsEnabled);
            }
        }
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.toolTipTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            this.ultraToolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
            //
            // toolTipTimer
            // 
            this.toolTipTimer.Interval = 1000;
            this.toolTipTimer.Tick += new System.EventHandler(this.OnToolTipTimer);
            // 
            // MDIChild
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "MDIChild";
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.KeyDown += new KeyEventHandler(this.OnKeyDown);
    		this.ResumeLayout(false);
		}
		#region Data members
		protected Document                          document;
		protected Form                              mainForm;
		protected IViewMap                          viewMap;
		readonly ICyPersistFormProps                formProps;
		readonly Guid                               viewGuid;
		private System.ComponentModel.IContainer    components;
        /// <summary>
        /// When set, this supplies the map that the ViewMap and ActiveFoil getters report in place
        /// of the stored viewMap.
        /// </summary>
        ViewMapHookDelegate                         viewMapHookDelegate;
        bool toolTipActive = false;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private Timer toolTipTimer;
        /// <summary>
        /// A general-purpose timer exposed through FormTimer. It is separate from toolTipTimer, and
        /// its ticks go to the view map.
        /// </summary>
        private readonly Timer timer = new Timer();
        Point lastMouseLocation = new Point (-1, -1);
        #endregion
	}
}
