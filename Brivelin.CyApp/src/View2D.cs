/*
 * A document view window that shows its content graphically through a ViewMap2D, which it gets
 * from the view manager during construction. Most window, key and drag events go to that map for
 * as long as it is set. Load picks the starting visible area: a transform stored on the foil, then
 * a section's total line, then a fixed default range. Activation attaches the document's undo
 * manager and deactivation detaches it. After Closed the map is dropped, so later events are
 * ignored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Win32 = Brivelin.PrilaZo.Win32;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyApp
{
	public class View2D : MDIChild
	{
		internal View2D() : this(null, null, null)
		{
		}
		
		/// <summary>
		/// Constructor requiring a document
		/// </summary>
		/// <param name="document"></param>
		public View2D(Form mdiParent, Document document, ViewMan2D viewMan) 
			: this(mdiParent, document, viewMan, Guid.Empty, null)
		{
		}

		/// <summary>
		/// Constructor requiring the parent and the document
		/// </summary>
		/// <param name="mdiParent"></param>
		/// <param name="doc"></param>
		/// <param name="guid"></param>
		/// <param name="props"></param>
		internal View2D(Form mdiParent, Document doc, ViewMan2D viewMan, Guid guid, CyFormProps props) 
			: base(mdiParent, doc, guid, props)
		{
			// Handlers are wired here, before a view map exists. This is why each forwarding
			// handler checks viewMap for null.
			InitializeComponent();

			//don't repaint back ground -> this leads to less flickering
			SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);
			//! Update the styles
			UpdateStyles();			
			
			// Any map that is not a ViewMap2D, including null, makes construction throw. viewMan
			// must be non-null for the call.
			ViewMap2D vm2D = ((ViewMan)viewMan).CreateViewMap(this) as ViewMap2D;
			if (vm2D == null)
			{
				throw new BaseInvalidOperationException("viewMap is not of expected type!");
			}
			SetViewMap(vm2D);
			string name = ResourceHelper.GetString("strView2DTitle");
			// The title joins the document name, the separator and the localized view title; a
			// missing resource string adds nothing, because null concatenates as empty.
			this.Text = Document.DocumentName + Document.docNameViewNameSeperator + name;
		}
		
		/// <summary>
		/// The type of the view in terms of a graphic or textual content.
		/// </summary>
		public override bool IsGraphicView
		{
			get{ return true; }
		}
		
		#region event handlers
		private void OnLoad(object sender, System.EventArgs e)
		{
			// A non-empty stored transform wins and skips every default below. The return also
			// runs when the map is not a ViewMap2D, in which case nothing is initialized.
			if (viewMap.ViewFoil is BView2D)
			{
				BView2D b = viewMap.ViewFoil as BView2D;
				//! Set the persistent CoordTrans of the Views2D map if the Foil has a persistent value stored for the View2D
				if (!b.PersistentCoordTrans.Equals(ViewMap2D.CoordTrans.Empty))
				{
					ViewMap2D vm2D = viewMap as ViewMap2D;
					if (vm2D != null)
					{
						vm2D.InitViewMap(b.PersistentCoordTrans);
					}
					return;
				}
			}
			//! The default begin for the View2D
			if (ViewMap.ViewMan is ViewManSection)
			{
				ViewManSection viewManSection = ViewMap.ViewMan as ViewManSection;
				if (viewManSection != null && viewManSection.SectionData != null)
				{
					Line3 line = viewManSection.SectionData.TotalSectionLine;
					ViewMap.InitViewMap(line.p1, line.p2);
				}
				else
				{
					ViewMap.InitViewMap(new Vector3(-1, -1, -1), new Vector3(7,7, 7));
				}
			}
			else
			{
				// Other views start on an 8 by 8 area from (-1,-1) to (7,7) in the z=0 plane.
				ViewMap.InitViewMap(new Vector3(-1, -1, 0), new Vector3(7, 7, 0));
			}
		}
			
		private void OnActivated(object sender, System.EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnActivated(sender, e);
			}
			//! Attach the undo manager to this document
			Document.DocUndoManager.Activate();
		}

		private void OnDeactivate(object sender, System.EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnDeactivated(sender, e);
			}
			//! Detach the undo manager to this document
			Document.DocUndoManager.Deactivate();		
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnPaint(sender, e);
			}
		}

		private void OnSizeChanged(object sender, System.EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnSizeChanged(sender, e);
			}
		}

		private void OnMove(object sender, System.EventArgs e)
		{
		}

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnClosing(sender, e);
			}
		}

		private void OnClosed(object sender, System.EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnClosed(sender, e);
			}
			// Clearing the map makes any later paint, key or drag event a no-op through the null
			// checks.
			viewMap = null;
		}
		#endregion
		
		#region EventHandlers for drag and drop operations
		private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+Space opens the settings dialog over the main window and marks the key as
			// handled. The view map never sees this key.
			if ( e.KeyCode == Keys.Space && e.Control )
			{
				Brivelin.CyCore.Application.Settings.ShowCommon = true;
				Brivelin.CyCore.Application.Settings.ShowDialog(Brivelin.CyCore.Application.MDIWindow, DialogCreateFlags.Preview | DialogCreateFlags.ThreeDee, 2);
				e.Handled = true;
				return;
			}

			if(viewMap != null)
			{
				viewMap.OnKeyUp(sender, e);
			}
		}
		
		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnKeyDown(sender, e);
			}
		}
		
		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnDragDrop(sender, e);
			}
			// Returns keyboard focus to this view after a drop so that key handling continues
			// here.
			Win32.User32Api.SetFocus(this.Handle);
		}
		
		private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The parent and this child are activated before forwarding, so the drop target
			// becomes the active view with its undo manager attached.
			if (!MdiParent.Focused)
				MdiParent.Activate();
			if (!this.Focused)
				this.Activate();

			if(viewMap != null)
			{
				viewMap.OnDragEnter(sender, e);
			}
		}
		
		private void OnDragLeave(object sender, System.EventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnDragLeave(sender, e);
			}		
		}
		
		private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnDragOver(sender, e);
			}		
		}
		
		private void OnDragGiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnDragGiveFeedback(sender, e);
			}		
		}
		
		private void OnQueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if(viewMap != null)
			{
				viewMap.OnQueryContinueDrag(sender, e);
			}		
		}
		#endregion

		#region IMessageFilter Members
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (viewMap == null) return base.ProcessDialogKey(keyData);
			// The map gets first chance at the key, and the base class handles it only when the
			// map returns false.
			return viewMap.ProcessDialogKey(keyData) || base.ProcessDialogKey(keyData);
		}
		#endregion

		#region component designer requirements
		/// <summary>
		/// Together with the Opaque style, this leaves every pixel to OnPaint. Any area the map
		/// does not draw keeps its old content.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Don't allow the background to paint
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(View2D));
			this.SuspendLayout();
			// 
			// View2D
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.Name = "View2D";
			this.ViewName = "2D-View";
			this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.OnQueryContinueDrag);
			this.Deactivate += new System.EventHandler(this.OnDeactivate);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
			this.Closed += new System.EventHandler(this.OnClosed);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
			this.Activated += new System.EventHandler(this.OnActivated);
			this.DragLeave += new System.EventHandler(this.OnDragLeave);
			this.Move += new System.EventHandler(this.OnMove);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.OnDragGiveFeedback);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}
		#endregion

	}

}
