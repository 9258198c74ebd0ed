/*
 * View3DFullscreen is a borderless, topmost form without a control box that shows a ViewMap3D in
 * the same way as View3D. It passes on paint, resize, key, drag-and-drop and walkthrough-panel
 * events with the same null guards. It also forwards the mouse: on right-click the map fills a
 * context menu, which is shown only if it gets items. Escape or the close button closes the
 * window. TopMost is turned on when the window is activated and off when it is deactivated,
 * together with the document's undo manager. Unlike View3D, it does not pass activation to the
 * view map.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyGUI.Controls;

#endregion

namespace Brivelin.CyApp
{
	#region View3DFullscreen

	/// <summary>
	/// Summary description for View3DFullscreen.
	/// </summary>
	public class View3DFullscreen : MDIChild
	{
        /// <summary>
        /// Clicking it closes the form. Its ProcessingDialogKey event goes to the same handler as
        /// the panel's.
        /// </summary>
        private WalkthroughButton closeButton;
        /// <summary>
        /// Starts expanded (Minimized is false), unlike the panel in View3D.
        /// </summary>
        private WalkthroughPanel walkthroughPanel;

        #region Constructor

		/// <summary>
		/// DO NOT USE DEFAULT-CONSTRUCTOR!
		/// </summary>
		internal View3DFullscreen()
			:this(null, null, null)
		{}	
		
		/// <summary>
        /// View for document
		/// </summary>
		/// <param name="mdiParent"></param>
		/// <param name="document"></param>
        /// <param name="viewMan"></param>
        public View3DFullscreen(Form mdiParent, Document document, ViewMan3D viewMan)
            : this(mdiParent, document, viewMan, System.Guid.Empty, null)
		{}

        /// <summary>
        /// The mdiParent argument is not used; the base constructor always gets null as the parent.
        /// The Selectable style that View3D sets is not set here.
        /// </summary>
        internal View3DFullscreen(Form mdiParent, Document document, ViewMan3D viewMan, System.Guid guid, CyFormProps formProps)
            : base(null, document, guid, formProps)
		{
			InitializeComponent();

            //make sure that windowless Activex is drawn correctly! paint over background and child controls! prevent flickering too!
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.UpdateStyles();

            //create view map
            ViewMap3D viewMap = viewMan.CreateViewMap(this) as ViewMap3D;
            // A map that is not a ViewMap3D is turned into null by the cast and rejected here.
            if (viewMap == null)
                throw new BaseInvalidOperationException("viewMap is not of expected type!");
            SetViewMap(viewMap);

			string viewName = ResourceHelper.GetString("strView3DFullscreenTitle");
            // The title is the document name and the separator followed by the localized
            // fullscreen title.
            Text = Document.DocumentName + Document.docNameViewNameSeperator + viewName;

            // Replaces the interval of 100 set in InitializeComponent.
            walkthroughPanel.UpdateInterval = 20;
        }
        #endregion

        #region Layout and Paint

        public override bool IsGraphicView
        { get { return true; } }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The same class styles as View3D: the whole window is redrawn on resize, and each
                // window keeps its own device context.
                cp.ClassStyle |= 0x0002 | 0x0001 | 0x0020; //CS_HREDRAW | CS_VREDRAW | CS_OWNDC
                return cp;
            }
        }

		/// <summary>
		/// Passes the corner vectors (-1,-1,-1) and (1,1,1) to the map once the form has loaded.
		/// </summary>
		private void onLoad(object sender, EventArgs e)
		{
			if (viewMap != null)
				viewMap.InitViewMap(new Vector3(-1, -1, -1), new Vector3(1, 1, 1));
		}

        /// <summary>
        /// Left empty so that nothing is drawn before the view map paints. This goes with the
        /// Opaque and AllPaintingInWmPaint styles.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {} //will be painted in OnPaint!

        private void onPaint(object sender, PaintEventArgs e)
		{
            if (viewMap != null)
                viewMap.OnPaint(sender, e);
        }

		private void onSizeChanged(object sender, EventArgs e)
		{
            if (viewMap != null)
                viewMap.OnSizeChanged(sender, e);
        }

		private void onClosing(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// After the close has been forwarded, viewMap is null, and every guarded handler becomes a
		/// no-op.
		/// </summary>
		private void onClosed(object sender, EventArgs e)
		{
            if (viewMap != null)
                viewMap.OnClosed(sender, e);
            viewMap = null;
        }

        /// <summary>
        /// While active the window stays above others. onLostFocus clears TopMost again, so other
        /// windows can come in front when it loses activation.
        /// </summary>
        private void onGotFocus(object sender, EventArgs e)
        {
            Document.DocUndoManager.Activate();

            TopMost = true; //set always on top!
        }

        private void onLostFocus(object sender, EventArgs e)
        {
            Document.DocUndoManager.Deactivate();

            TopMost = false; //set off top!
        }

        /// <summary>
        /// A right click creates a new empty menu for the view map to fill. The menu is shown at
        /// the click point in client coordinates only if the map added at least one item. Other
        /// buttons pass null in place of a menu. Nothing happens without a map.
        /// </summary>
        private void onMouseUp(object sender, MouseEventArgs e)
        {
            if (viewMap != null)
            {
                if (e.Button == MouseButtons.Right)
                {
                    ContextMenu contextMenu = new ContextMenu();

                    viewMap.OnMouseUp(sender, e, contextMenu );

                    //display contextmenu if there is at least on menu item!
                    if (contextMenu.MenuItems.Count > 0)
                        contextMenu.Show(this, new Point(e.X, e.Y));
                }
                else
                    viewMap.OnMouseUp(sender, e, null );
            }

        }

        private void onMouseEnter(object sender, EventArgs e)
        {
            if (viewMap != null)
                viewMap.OnMouseEnter(sender, e);
        }

        private void onMouseDown(object sender, MouseEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnMouseDown(sender, e);
        }

        private void onMouseLeave(object sender, EventArgs e)
        {
        }

        private void onMouseMove(object sender, MouseEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnMouseMove(sender, e);
        }

        private void onMouseWheel(object sender, MouseEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnMouseWheel(sender, e);
        }

        private void onDoubleClick(object sender, EventArgs e)
        {
            if (viewMap != null)
                viewMap.OnDoubleClick(sender, e);
        }

        /// <summary>
        /// The map sees Escape first; the form then closes. If viewMap is null, Escape does nothing
        /// here.
        /// </summary>
        private void onKeyUp(object sender, KeyEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnKeyUp(sender, e);
                e.Handled = true; //disable repeats! so keys can be used as toggle keys!

                if (e.KeyCode == Keys.Escape)
                    Close();
            }
        }

        private void onKeyDown(object sender, KeyEventArgs e)
        {
            if (viewMap != null)
            {
                viewMap.OnKeyDown(sender, e);
                e.Handled = true; //disable repeats! so keys can be used as toggle keys!
            }
        }

        private void onDragDrop(object sender, DragEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnDragDrop(sender, e);

            //got focus back! so continue dragging is possible!
            User32Api.SetFocus(Handle);
        }

        /// <summary>
        /// Unlike View3D, this does not activate any window before forwarding.
        /// </summary>
        private void onDragEnter(object sender, DragEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnDragEnter(sender, e);
        }

        private void onDragLeave(object sender, EventArgs e)
        {
            if (viewMap != null)
                viewMap.OnDragLeave(sender, e);
        }

        private void onDragOver(object sender, DragEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnDragOver(sender, e);
        }

        private void onDragGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnDragGiveFeedback(sender, e);
        }

        private void onQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnQueryContinueDrag(sender, e);
        }

        /// <summary>
        /// Moves the panel to the bottom edge: Y becomes the client height minus the panel height,
        /// for example 700 − 50 = 650. X stays the same.
        /// </summary>
        private void minimizeOnMinimizeChanged(object sender, EventArgs e)
        {
            walkthroughPanel.Location = new Point(walkthroughPanel.Location.X,
                                             ClientRectangle.Height - walkthroughPanel.Height); ;

            //got focus back! so continue dragging is possible!
            User32Api.SetFocus(Handle);
        }

        /// <summary>
        /// This handler and the nine after it pass the panel's int value unchanged to the view map
        /// method of the same name.
        /// </summary>
        private void movementRotateViewDown(object sender, int value)
        {
            if (viewMap != null)
                viewMap.RotateViewDown(sender, value);
        }

        private void movementRotateViewLeft(object sender, int value)
        {
            if (viewMap != null)
                viewMap.RotateViewLeft(sender, value);
        }

        private void movementRotateViewRight(object sender, int value)
        {
            if (viewMap != null)
                viewMap.RotateViewRight(sender, value);
        }

        private void movementRotateViewUp(object sender, int value)
        {
            if (viewMap != null)
                viewMap.RotateViewUp(sender, value);
        }

        private void movementMoveViewBack(object sender, int value)
        {
            if (viewMap != null)
                viewMap.MoveViewBack(sender, value);
        }

        private void movementMoveViewDown(object sender, int value)
        {
            if (viewMap != null)
                viewMap.MoveViewDown(sender, value);
        }

        private void movementMoveViewForward(object sender, int value)
        {
            if (viewMap != null)
                viewMap.MoveViewForward(sender, value);
        }

        private void movementMoveViewLeft(object sender, int value)
        {
            if (viewMap != null)
                viewMap.MoveViewLeft(sender, value);
        }

        private void movementMoveViewRight(object sender, int value)
        {
            if (viewMap != null)
                viewMap.MoveViewRight(sender, value);
        }

        private void movementMoveViewUp(object sender, int value)
        {
            if (viewMap != null)
                viewMap.MoveViewUp(sender, value);
        }

        private void movementActionDone(object sender, EventArgs e)
        {
            //got focus back! so continue dragging is possible!
            User32Api.SetFocus(Handle);
        }

        /// <summary>
        /// Closing the form raises Closed, which releases the view map in onClosed.
        /// </summary>
        private void onCloseButtonMouseClick(object sender, WalkthroughButton.MouseClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Dialog keys from the panel and the close button go to the view map. Its result is
        /// discarded.
        /// </summary>
        private void onWalkthroughPanelProcessingDialogKey(object sender, KeyEventArgs e)
        {
            if (viewMap != null)
                viewMap.ProcessDialogKey(e.KeyData);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Because of the short-circuit ||, the base Form handling runs only when the view map
            // returns false.
            return viewMap.ProcessDialogKey(keyData) || base.ProcessDialogKey(keyData);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(View3DFullscreen));
            this.closeButton = new Brivelin.CyGUI.Controls.WalkthroughButton();
            this.walkthroughPanel = new Brivelin.CyGUI.Controls.WalkthroughPanel();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.AccessibleDescription = resources.GetString("closeButton.AccessibleDescription");
            this.closeButton.AccessibleName = resources.GetString("closeButton.AccessibleName");
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("closeButton.Anchor")));
            this.closeButton.AutoScroll = ((bool)(resources.GetObject("closeButton.AutoScroll")));
            this.closeButton.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("closeButton.AutoScrollMargin")));
            this.closeButton.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("closeButton.AutoScrollMinSize")));
            this.closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("closeButton.BackgroundImage")));
            this.closeButton.ContinousEvents = false;
            this.closeButton.DisabledImage = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.DisabledImage")));
            this.closeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("closeButton.Dock")));
            this.closeButton.DownImage = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.DownImage")));
            this.closeButton.Enabled = ((bool)(resources.GetObject("closeButton.Enabled")));
            this.closeButton.EventInterval = 100;
            this.closeButton.Font = ((System.Drawing.Font)(resources.GetObject("closeButton.Font")));
            this.closeButton.HoverImage = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.HoverImage")));
            this.closeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("closeButton.ImeMode")));
            this.closeButton.Location = ((System.Drawing.Point)(resources.GetObject("closeButton.Location")));
            this.closeButton.Name = "closeButton";
            this.closeButton.NormalImage = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.NormalImage")));
            this.closeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("closeButton.RightToLeft")));
            this.closeButton.Size = ((System.Drawing.Size)(resources.GetObject("closeButton.Size")));
            this.closeButton.TabIndex = ((int)(resources.GetObject("closeButton.TabIndex")));
            this.closeButton.Visible = ((bool)(resources.GetObject("closeButton.Visible")));
            this.closeButton.MouseClick += new Brivelin.CyGUI.Controls.WalkthroughButton.MouseClickEventHandler(this.onCloseButtonMouseClick);
            this.closeButton.ProcessingDialogKey += new System.Windows.Forms.KeyEventHandler(this.onWalkthroughPanelProcessingDialogKey);
            // 
            // walkthroughPanel
            // 
            this.walkthroughPanel.AccessibleDescription = resources.GetString("walkthroughPanel.AccessibleDescription");
            this.walkthroughPanel.AccessibleName = resources.GetString("walkthroughPanel.AccessibleName");
            this.walkthroughPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("walkthroughPanel.Anchor")));
            this.walkthroughPanel.AutoScroll = ((bool)(resources.GetObject("walkthroughPanel.AutoScroll")));
            this.walkthroughPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("walkthroughPanel.AutoScrollMargin")));
            this.walkthroughPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("walkthroughPanel.AutoScrollMinSize")));
            this.walkthroughPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("walkthroughPanel.BackgroundImage")));
            this.walkthroughPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("walkthroughPanel.Dock")));
            this.walkthroughPanel.Enabled = ((bool)(resources.GetObject("walkthroughPanel.Enabled")));
            this.walkthroughPanel.Font = ((System.Drawing.Font)(resources.GetObject("walkthroughPanel.Font")));
            this.walkthroughPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("walkthroughPanel.ImeMode")));
            this.walkthroughPanel.Location = ((System.Drawing.Point)(resources.GetObject("walkthroughPanel.Location")));
            this.walkthroughPanel.Minimized = false;
            this.walkthroughPanel.Name = "walkthroughPanel";
            this.walkthroughPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("walkthroughPanel.RightToLeft")));
            this.walkthroughPanel.Size = ((System.Drawing.Size)(resources.GetObject("walkthroughPanel.Size")));
            this.walkthroughPanel.TabIndex = ((int)(resources.GetObject("walkthroughPanel.TabIndex")));
            this.walkthroughPanel.UpdateInterval = 100;
            this.walkthroughPanel.Visible = ((bool)(resources.GetObject("walkthroughPanel.Visible")));
            this.walkthroughPanel.MinimizeChanged += new System.EventHandler(this.minimizeOnMinimizeChanged);
            this.walkthroughPanel.MoveViewLeft += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewLeft);
            this.walkthroughPanel.ActionDone += new System.EventHandler(this.movementActionDone);
            this.walkthroughPanel.ProcessingDialogKey += new System.Windows.Forms.KeyEventHandler(this.onWalkthroughPanelProcessingDialogKey);
            this.walkthroughPanel.MoveViewBack += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewBack);
            this.walkthroughPanel.RotateViewRight += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementRotateViewRight);
            this.walkthroughPanel.RotateViewUp += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementRotateViewUp);
            this.walkthroughPanel.MoveViewRight += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewRight);
            this.walkthroughPanel.RotateViewDown += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementRotateViewDown);
            this.walkthroughPanel.MoveViewUp += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewUp);
            this.walkthroughPanel.MoveViewForward += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewForward);
            this.walkthroughPanel.RotateViewLeft += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementRotateViewLeft);
            this.walkthroughPanel.MoveViewDown += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewDown);
            // 
            // View3DFullscreen
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.walkthroughPanel);
            this.Controls.Add(this.closeButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.KeyPreview = true;
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "View3DFullscreen";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.ViewName = "View3DFullscreen";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onMouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.onClosing);
            this.SizeChanged += new System.EventHandler(this.onSizeChanged);
            this.Load += new System.EventHandler(this.onLoad);
            this.DoubleClick += new System.EventHandler(this.onDoubleClick);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.onDragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.onDragDrop);
            this.Closed += new System.EventHandler(this.onClosed);
            this.Activated += new System.EventHandler(this.onGotFocus);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.onQueryContinueDrag);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.onPaint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.onMouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.onMouseMove);
            this.MouseEnter += new System.EventHandler(this.onMouseEnter);
            this.MouseLeave += new System.EventHandler(this.onMouseLeave);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.onDragEnter);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.onKeyUp);
            this.DragLeave += new System.EventHandler(this.onDragLeave);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.onDragGiveFeedback);
            this.Deactivate += new System.EventHandler(this.onLostFocus);
            this.ResumeLayout(false);

        }
		#endregion
    }

	#endregion
}
