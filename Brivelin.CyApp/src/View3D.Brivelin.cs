/*
 * View3D is an MDI child window that shows a ViewMap3D. The constructor gets the map from the view
 * manager. Paint, resize, activation, key and drag-and-drop events of the form are passed on to
 * the map. The movement and rotation events of an embedded walkthrough panel go to the matching
 * map methods, each with its int value unchanged. Every forwarding handler checks viewMap for
 * null, because onClosed clears it, so events that arrive after closing do nothing. After a drop,
 * a panel minimize change or a finished panel action, keyboard focus is put back on this window's
 * handle.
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
	#region View3D

	/// <summary>
	/// Summary description for View3D.
	/// </summary>
	public class View3D : MDIChild
	{
		/// <summary>
		/// Created in InitializeComponent, starting minimized with an update interval of 100. The
		/// constructor then lowers the interval to 20.
		/// </summary>
		private WalkthroughPanel walkthroughPanel;

        #region Constructor

		/// <summary>
		/// DO NOT USE DEFAULT-CONSTRUCTOR!
		/// </summary>
		internal View3D()
			:this(null, null, null)
		{}	
		
		/// <summary>
        /// View for document
		/// </summary>
		/// <param name="mdiParent"></param>
		/// <param name="document"></param>
        /// <param name="viewMan"></param>
		public View3D(Form mdiParent, Document document, ViewMan3D viewMan)
			:this(mdiParent, document, viewMan, System.Guid.Empty, null)
		{}

        /// <summary>
        /// InitializeComponent must run first, because it creates walkthroughPanel, which the last
        /// line of this constructor uses. The style bits must be set before the view map is
        /// created.
        /// </summary>
        internal View3D(Form mdiParent, Document document, ViewMan3D viewMan, System.Guid guid, CyFormProps formProps)
            : base(mdiParent, document, guid, formProps)
		{
			InitializeComponent();

            //make sure that windowless Activex is drawn correctly! paint over background and child controls! prevent flickering too!
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Opaque stops WinForms from filling the background before Paint. Together with
            // AllPaintingInWmPaint and the empty OnPaintBackground below, the view map's paint is
            // the only drawing.
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // Selectable lets the form itself take keyboard focus.
            this.SetStyle(ControlStyles.Selectable, true);
            // Applies the changed style bits to the window that already exists.
            this.UpdateStyles();

            //create view map
            ViewMap3D viewMap = viewMan.CreateViewMap(this) as ViewMap3D;
            // The `as` cast gives null when the manager returns a map of another type, so a wrong
            // map type fails here and not later in a handler.
            if (viewMap == null)
                throw new BaseInvalidOperationException("viewMap is not of expected type!");
            // The handlers below use this map through viewMap.
            SetViewMap(viewMap);

			string viewName = ResourceHelper.GetString("strView3DTitle");
            // The title is the document name, the separator and the localized view title joined
            // together.
            Text = Document.DocumentName + Document.docNameViewNameSeperator + viewName;

            // Overrides the 100 set in InitializeComponent, so the panel works with an interval of
            // 20.
            walkthroughPanel.UpdateInterval = 20;
        }
        #endregion

        #region Layout and Paint

        public override bool IsGraphicView
        { get { return true; } }

		/// <summary>
		/// Runs once the form loads, passing the corner vectors (-1,-1,-1) and (1,1,1) to the map.
		/// </summary>
		private void onLoad(object sender, EventArgs e)
		{
			if (viewMap != null)
				viewMap.InitViewMap(new Vector3(-1, -1, -1), new Vector3(1, 1, 1));
		}

		/// <summary>
		/// Wired to Activated. It activates the document's undo manager, and onLostFocus, wired to
		/// Deactivate, deactivates it again. Document is used without a null check.
		/// </summary>
		private void onGotFocus(object sender, EventArgs e)
		{
            if (viewMap != null)
                viewMap.OnActivated(sender, e);
            Document.DocUndoManager.Activate();
        }

		private void onLostFocus(object sender, EventArgs e)
		{
            if (viewMap != null)
                viewMap.OnDeactivated(sender, e);
            Document.DocUndoManager.Deactivate();
        }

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

		private void onMove(object sender, EventArgs e)
		{

		}

		private void onClosing(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Forwards the close, then clears viewMap. After this point every guarded handler in the
		/// class does nothing.
		/// </summary>
		private void onClosed(object sender, EventArgs e)
		{
            if (viewMap != null)
                viewMap.OnClosed(sender, e);
            viewMap = null;
        }
        #endregion

        #region Input

        /// <summary>
        /// Both the form (KeyPreview is true) and the walkthrough panel feed this handler.
        /// Ctrl+Space opens the settings dialog with ShowCommon set and tab page index 2. The key
        /// is marked handled and the method returns, so the view map never sees that combination.
        /// Any other key goes to the map.
        /// </summary>
        private void onKeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Space) && (e.Control))
            {
                Brivelin.CyCore.Application.Settings.ShowCommon = true;
                Brivelin.CyCore.Application.Settings.ShowDialog(Brivelin.CyCore.Application.MDIWindow, //parent,
                                                DialogCreateFlags.ParentIsWindow | //flags
                                                DialogCreateFlags.AutoDelete, //flags
                                                2); // default tabpage

                e.Handled = true;
                return;
            }


            if (viewMap != null)
            {
                viewMap.OnKeyUp(sender, e);
                e.Handled = true; //disable repeats! so keys can be used as toggle keys!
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
        /// Activates the MDI parent and then this window before forwarding, so a drag that enters
        /// an inactive view makes it the active one.
        /// </summary>
        private void onDragEnter(object sender, DragEventArgs e)
        {
            if (!MdiParent.Focused)
                MdiParent.Activate();

            if (!Focused)
                Activate();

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
        /// Keeps the panel against the bottom edge after it changes size, leaving X as it is. For
        /// example, a client height of 600 and a panel height of 40 give Y = 560.
        /// </summary>
        private void minimizeOnMinimizeChanged(object sender, EventArgs e)
        {
            walkthroughPanel.Location = new Point(walkthroughPanel.Location.X,
                                                  ClientRectangle.Height - walkthroughPanel.Height); ;

            //got focus back! so continue dragging is possible!
            User32Api.SetFocus(Handle);
        }

        /// <summary>
        /// This handler and the nine after it each pass the panel's sender and int value unchanged
        /// to the view map method of the same name.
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
        /// The panel's dialog keys go to the view map. The map's return value is ignored here.
        /// </summary>
        private void onWalkthroughPanelProcessingDialogKey(object sender, KeyEventArgs e)
        {
            if (viewMap != null)
                viewMap.ProcessDialogKey(e.KeyData);
        }

        /// <summary>
        /// The view map gets the first chance at navigation keys such as Tab or arrows. Only when
        /// it returns false, or when there is no map, does the base Form handling run.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (viewMap == null)
                return base.ProcessDialogKey(keyData);

            if (viewMap.ProcessDialogKey(keyData))
                return true;

            return base.ProcessDialogKey(keyData);
        }
        #endregion

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(View3D));
			this.walkthroughPanel = new Brivelin.CyGUI.Controls.WalkthroughPanel();
			this.SuspendLayout();
			// 
			// walkthroughPanel
			// 
			resources.ApplyResources(this.walkthroughPanel, "walkthroughPanel");
			this.walkthroughPanel.Minimized = true;
			this.walkthroughPanel.Name = "walkthroughPanel";
			this.walkthroughPanel.UpdateInterval = 100;
			this.walkthroughPanel.ProcessingDialogKey += new System.Windows.Forms.KeyEventHandler(this.onWalkthroughPanelProcessingDialogKey);
			this.walkthroughPanel.RotateViewDown += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementRotateViewDown);
			this.walkthroughPanel.MoveViewUp += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewUp);
			this.walkthroughPanel.ActionDone += new System.EventHandler(this.movementActionDone);
			this.walkthroughPanel.MinimizeChanged += new System.EventHandler(this.minimizeOnMinimizeChanged);
			this.walkthroughPanel.MoveViewBack += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewBack);
			this.walkthroughPanel.RotateViewUp += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementRotateViewUp);
			this.walkthroughPanel.MoveViewRight += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewRight);
			this.walkthroughPanel.MoveViewForward += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewForward);
			this.walkthroughPanel.MoveViewLeft += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewLeft);
			this.walkthroughPanel.MoveViewDown += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementMoveViewDown);
			this.walkthroughPanel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.onKeyUp);
			this.walkthroughPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDown);
			this.walkthroughPanel.RotateViewLeft += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementRotateViewLeft);
			this.walkthroughPanel.RotateViewRight += new Brivelin.CyGUI.Controls.WalkthroughPanel.MovementEventHandler(this.movementRotateViewRight);
			// 
			// View3D
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.Controls.Add(this.walkthroughPanel);
			this.KeyPreview = true;
			this.Name = "View3D";
			this.ViewName = "3D-View";
			this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.onQueryContinueDrag);
			this.Deactivate += new System.EventHandler(this.onLostFocus);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.onDragDrop);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.onPaint);
			this.SizeChanged += new System.EventHandler(this.onSizeChanged);
			this.Closed += new System.EventHandler(this.onClosed);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.onDragOver);
			this.Activated += new System.EventHandler(this.onGotFocus);
			this.DragLeave += new System.EventHandler(this.onDragLeave);
			this.Move += new System.EventHandler(this.onMove);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.onClosing);
			this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.onDragGiveFeedback);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.onDragEnter);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.onKeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDown);
			this.Load += new System.EventHandler(this.onLoad);
			this.ResumeLayout(false);

        }
		#endregion

		protected override void OnPaintBackground(PaintEventArgs e)
		{} //will be painted in OnPaint!

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// CS_HREDRAW and CS_VREDRAW repaint the whole client area when the width or height
				// changes. CS_OWNDC gives each window its own device context, which is kept
				// between paints.
				cp.ClassStyle |= 0x0002 | 0x0001 | 0x0020; //CS_HREDRAW | CS_VREDRAW | CS_OWNDC
				return cp;
			}
		}
    }

#endregion
}
