namespace Brivelin.CyCore
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;

	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.IO;
	using Brivelin.CyCore.Collections;
	using Brivelin.PrilaZo.Windows.Forms;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Geo2D;
	using Brivelin.CyMath.Geo3D;
	using Brivelin.CyCore.Tools;
	using Brivelin.CyCore.PlugIn;
	using Brivelin.CyCore.Editing.AssignProperties;
	using Brivelin.CyCore.Text;
	using Brivelin.CyCore.Tools.MultiCopy;
	using Brivelin.CyCore.Graphics3D;
	using Brivelin.CyCore.Settings;
	using Brivelin.CyVisu.Files;
	using Brivelin.CyVisu.Public;

	/// <summary>
	/// Base class mapping a document view onto a geometric display.
	/// </summary>
	public abstract class ViewMapGeo : IViewMapGeo, IViewMap
	{
		//Constants & Fields
		#region Constants & Fields

		/// <summary>
		/// Constant zoom factor
		/// </summary>
		protected const double zoomFactor = 1.4;

		/// <summary>
		/// Constant pan step
		/// </summary>
		protected internal const int panStep = 20;

		/// <summary>
		/// Constant drag threshold distance
		/// </summary>
		protected const double dragThreshold = 3.0;

		/// <summary>
		/// Constant minimum display coordinate 
		/// </summary>
		protected const int minDC = -16384;

		/// <summary>
		/// Constant maximum display coordinate 
		/// </summary>
		protected const int maxDC = 16384;

		/// <summary>
		/// Current mouse position
		/// </summary>
		protected System.Drawing.Point currentMousePos;

		/// <summary>
		/// Associated view model
		/// </summary>
		protected IView view;

		/// <summary>
		/// Associated view manager
		/// </summary>
		protected ViewManGeo viewMan;

		/// <summary>
		/// Last point drawn in view
		/// </summary>
		protected Vector3 lastPointDrawn;

		/// <summary>
		/// Cursor has been cleared
		/// </summary>
		protected bool cursorCleared;

		/// <summary>
		/// Cursor snap Info
		/// </summary>
		protected SnapInfo cursorSnapInfo;
		
		/// <summary>
		/// Active viewForm
		/// </summary>
		protected Form viewForm;

		#endregion Constants & Fields


		/// <summary>
		/// Determines whether a drag operation should be started
		/// </summary>
		protected bool dragStarting;

		/// <summary>
		/// Position of the mouse when down was pressed for starting a drag operation.
		/// </summary>
		protected System.Drawing.Point mousePos;

		/// <summary>
		/// Last file type that has beed dragged
		/// </summary>
		protected string lastDragFileName;

		/// <summary>
		/// Last file type that has beed dragged
		/// </summary>
		protected CyFileType lastDragFileType;

		//Construction
		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		public ViewMapGeo(IView view, ViewManGeo viewMan)
		{
			// The view may not be a Form, in which case viewForm stays null; drop handling calls
			// into it without a check.
			this.view = view;
			this.viewForm = this.view as Form;
			this.viewMan = viewMan;
			// Registration happens in the constructor, so each instance must later reach OnClosed
			// to be removed from the manager.
			this.viewMan.Add(this);
			
			this.cursorCleared = true;

			this.currentMousePos = new System.Drawing.Point(0,0);
			this.lastPointDrawn = new Vector3(0.0, 0.0, 0.0);
		}
		
		#endregion Construction


		//Public methods
		#region Public methods

		/// <summary>
		/// reflects the change of the viewbox
		/// </summary>
		public abstract void InitViewMap(Vector3 wcMin, Vector3 wcMax);

		/// <summary>
		/// Converts a display coordinate to a world coordinate
		/// </summary>
		public abstract Vector3 DCtoWC(System.Drawing.Point pixPoint);

		/// <summary>
		/// Converts a world coordinate to a display coordinate
		/// </summary>
		public abstract System.Drawing.Point WCtoDC(Vector3 worldPoint);

		/// <summary>
		/// Updates the view
		/// </summary>
		public abstract void UpdateView(ViewUpdateReason reason, IViewMap viewMap);

		/// <summary>
		/// Updates the view using the given graphics
		/// </summary>
		public abstract void UpdateView(ViewUpdateReason reason, IViewMap viewMap, System.Drawing.Graphics graphics);

		/// <summary>
		/// Called when the form is painted
		/// </summary>
		public abstract void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e);

		/// <summary>
		/// Called when the size of the form changed
		/// </summary>
		public abstract void OnSizeChanged(object sender, System.EventArgs e);

		/// <summary>
		/// Snaps a point
		/// </summary>
		public abstract bool Snap(Vector3 point, SnapInfo snapInfo);

		/// <summary>
		/// Selects objects at a point
		/// </summary>
		public abstract bool SelectByPoint(Vector3 point, SelectionList selectedObjects);

		/// <summary>
		/// Returns the material under the cursor
		/// </summary>
		public abstract IMaterial MaterialUnderCursor(System.Drawing.Point point, ref Transform3D texTrans);

		/// <summary>
		/// Returns the view ray through a display point
		/// </summary>
		public abstract Ray GetViewRay(System.Drawing.Point pixPoint);

		/// <summary>
		/// Returns the view ray through a world point
		/// </summary>
		public abstract Ray GetViewRay(Vector3 worldPoint);

		/// <summary>
		/// Zooms by a factor
		/// </summary>
		public abstract void ZoomFactor(double factor, bool immediateUpdate);

		/// <summary>
		/// Shows all objects
		/// </summary>
		public abstract void ShowAll();

		/// <summary>
		/// Pans horizontally
		/// </summary>
		public abstract void PanStepX(int panStep, bool immediateUpdate);

		/// <summary>
		/// Pans vertically
		/// </summary>
		public abstract void PanStepY(int panStep, bool immediateUpdate);

		/// <summary>
		/// Returns an image of the view
		/// </summary>
		public abstract System.Drawing.Image GetImage(int width, int height);
		#endregion Public methods

		//- Public virtual methods ----------
		#region Public virtual methods

		/// <summary>
		/// Prints the view
		/// </summary>
		public virtual void Print()
		{
			return;
		}

		/// <summary>
		/// Called when the form is activated.
		/// </summary>
		public virtual void OnActivated(object sender, System.EventArgs e)
		{
			return;
		}

		/// <summary>
		/// Called when the form is deactivated.
		/// </summary>
		public virtual void OnDeactivated(object sender, System.EventArgs e)
		{
			return;
		}

		/// <summary>
		/// Called when a form is about to be closed.
		/// Setting cancel to true will stop closing of the form.
		/// </summary>
		public virtual void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			return;
		}

		/// <summary>
		/// Called when a form has closed.
		/// Cleanup your database and display resources here.
		/// </summary>
		public virtual void OnClosed(object sender, System.EventArgs e) 
		{ 
			// Tools are told first so they can drop references to this view. Then the manager is
			// disabled and cleared before disposal, and the view is removed from the manager last.
			ToolStack.NotifyViewClosed(this);
			
			viewMan.Disable(true);
			viewMan.RemoveAllObjects(false);

			IDisposable disp = this as IDisposable;
			if(disp != null)
			{
				disp.Dispose();
			} // if

			viewMan.Remove(this);
			return;
		}

		/// <summary>
		/// Called when visible changed
		/// </summary>
		public virtual void OnVisibleChanged(object sender, System.EventArgs e)
		{
			Form _form = sender as Form;
			if (_form == null) return;

			// A hidden form freezes its manager and a shown one unfreezes it; the visible flag is
			// mirrored into the stored form properties so it persists.
			if (viewMan != null) 
			{
				if (_form.Visible) 
				{
					viewMan.UnFreeze();
				}
				else 
				{
					viewMan.Freeze();
				} // if
			} // if

			if (view != null)
			{
				view.FormProps.FormProps.Visible = _form.Visible;
			} // if
		}
		
		/// <summary>
		/// Called when mouse enters form
		/// </summary>
		public virtual void OnMouseEnter(object sender, System.EventArgs e)
		{
			ToolStack.OnMouseEnter(sender, e, this);
		}

		/// <summary>
		/// Called when mouse leaves form
		/// </summary>
		public virtual void OnMouseLeave(object sender, System.EventArgs e)
		{
			ToolStack.OnMouseLeave(sender, e, this);
		}

		/// <summary>
		/// Called when mouse is moved over form
		/// </summary>
		public virtual void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ToolStack toolStack = ToolStack;

			if (viewMan != null) 
			{
				// While the manager is disabled, mouse moves are dropped before the saved cursor
				// position is updated, so keyboard zoom uses the last position from when it was
				// enabled.
				if(!viewMan.ViewManagerEnabled)
				{
					return;
				}
			}

			toolStack.OnMouseMove(sender, e, this);

			// save mouse position for keyboard zoom / mouse wheeling
			currentMousePos.X = e.X;
			currentMousePos.Y = e.Y;
		}

		/// <summary>
		/// Called when mouse button is pressed over form
		/// </summary>
		public virtual void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ToolStack toolStack = ToolStack;

			if (viewMan != null) 
			{
				if(!viewMan.ViewManagerEnabled)
				{
					return;
				}
			}

			// Special case #1 - if no manipulation is active, setup mouse operations
			// for simple spin and pan manipulations
			// notice: we can not use ControlKey or ShiftKey ... !!
			if (toolStack.IsEmpty) 
			{
				if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle) 
				{
					// Only the middle-button branch assigns flags.
					ToolSelect.BehaviourFlags flags;
					if (e.Button == MouseButtons.Left) 
					{
						toolStack.Push(new ToolSelect(view.Document, ToolSelect.BehaviourFlags.MultiSelect), true);
					} 
					else if (e.Button == MouseButtons.Middle) 
					{
						flags = ToolSelect.BehaviourFlags.RectSelect | ToolSelect.BehaviourFlags.PanMode;
						toolStack.Push(new ToolSelect(view.Document, flags), true); 
					}

				} // if
			}// if

			toolStack.OnMouseDown(sender, e, this);	
		}


		/// <summary>
		/// Called when mouse button is release over form
		/// </summary>
		public virtual void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e, ContextMenu contextMenu)
		{
			if (viewMan != null) 
			{
				if(!viewMan.ViewManagerEnabled)
				{
					return;
				}
			}

			if (e.Button == MouseButtons.Right)
			{
				// Setup context menu when right mouse button is released
				if (contextMenu != null)
				{
					// Custom tasks from the view foil come first, followed by a separator, only
					// when AddCustomTasks reports it added some.
					if (this.viewFoil is ICustomTaskProvider)
					{
						CustomTaskList ctl = new CustomTaskList();
						// go for the custom tasks:
						if (((ICustomTaskProvider) this.viewFoil).AddCustomTasks(ctl))
						{
							// okay, there are tasks - assign them the the context menu:
							foreach (CustomTask ct in ctl)
							{
								contextMenu.MenuItems.Add(new MenuItem(ct.Text, ct.OnClick, ct.Shortcut));
							}

							contextMenu.MenuItems.Add("-");
						}
					}
                    Menu.MenuItemCollection menu_items = contextMenu.MenuItems;

					// With a selection, the view entries go into a submenu so the top level stays
					// free for object commands; without one they are added directly.
					if (view.Document.SelectedObjects.Count > 0)
                    {
                        MenuItem group = new MenuItem(ResourceHelper.GetString("mnuToolView"));
                      
						contextMenu.MenuItems.Add(group);

                        menu_items = group.MenuItems;
                        
                    }

					MenuItem mClear = new MenuItem(ResourceHelper.GetString("mnuVisibilities"), new System.EventHandler(this.OnCmdViewVisibilities), Shortcut.None);
					
					menu_items.Add(mClear);

					mClear = new MenuItem(ResourceHelper.GetString("mnuProperties"), new System.EventHandler(this.OnCmdViewProperties), Shortcut.None);
					
					menu_items.Add(mClear);

				} // if
			} // if
		}

       

		/// <summary>
		/// Called when mouse wheel moved over form
		/// </summary>
		public virtual void OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			ToolStack toolStack = ToolStack;
            
			if (!toolStack.IsEmpty)
			{
				// Holding Alt takes the wheel back from a tool that would handle it, so zoom and
				// pan stay reachable while a tool is active.
				if( toolStack.Peek().HandlesMouseWheel && ((Control.ModifierKeys & Keys.Alt) == 0) )
				{
					toolStack.OnMouseWheel(sender, e, this); // pass to tool if wished
					return;
				}
			}
           
			// Ctrl zooms and Shift pans horizontally. When both are held, Ctrl wins, and Shift
			// only moves the zoom centre to the cursor. Delta of zero counts as a downward turn.
			if ((Control.ModifierKeys & Keys.Control) != 0)
			{
				// zoom in or out, at mouse position if Shift is pressed
				if ((Control.ModifierKeys & Keys.Shift) != 0)
				{
					System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
					Vector3 wc = DCtoWC(pt);

					if (e.Delta > 0 ) 
					{
						ZoomInAtCursorPos(wc);
					}
					else 
					{
						ZoomOutAtCursorPos(wc);
					}
				}
				else
				{
					// plain zoom
					if (e.Delta > 0)
					{
						ZoomIn();
					}
					else
					{
						ZoomOut();
					}
				} // if
			}
			else if ((Control.ModifierKeys & Keys.Shift) != 0)
			{
				// pan horizontally
				if (e.Delta > 0 )
				{
					PanLeft();
				}
				else
				{
					PanRight();
				}
			}
			else
			{ 
				// pan vertically
				if (e.Delta > 0)
				{
					PanUp();
				}
				else
				{
					PanDown();			
				} // if
			} // if
		}


		/// <summary>
		/// Called when a double click occurs
		/// </summary>
		public virtual void OnDoubleClick(object sender, System.EventArgs e)
		{
			ToolStack toolStack = ToolStack;
			toolStack.OnDoubleClick(sender, e, this);
		}

		/// <summary>
		/// Called when keys are pressed
		/// </summary>
		public virtual void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ToolStack toolStack = ToolStack;

            // Registered shortcut keys take precedence over all built-in keys below, including
            // Escape and the pan keys; a matching handler always ends key handling here, even when
            // skipped for non-2D views.
            if (RegisteredShortcuts.Count > 0 && RegisteredShortcuts.ContainsKey(e.KeyCode))
            {
                ToolsData tools = RegisteredShortcuts[e.KeyCode];
                if (tools != null)
                {
                    if (tools.ToolClickHandler != null)
                    {
                        // Tools marked 2D-only are swallowed silently in other views, without
                        // falling back to the built-in key handling.
                        if (tools.SupportView2DOnly && !(this is ViewMap2D))
                            return;
                        else
                            tools.ToolClickHandler(view, RegisteredShortcutMenuID);
                        return;
                    }

                }
            }

			switch (e.KeyCode) 
			{
				case Keys.Home:
					ZoomAll();
					break;
				case Keys.Left:
				case Keys.NumPad4:
					PanLeft();
					break;
				case Keys.Right:
				case Keys.NumPad6:
					PanRight();
					break;
				case Keys.Up:
				case Keys.NumPad8:
					PanUp();
					break;
				case Keys.Down:
				case Keys.NumPad2:
					PanDown();
					break;

				case Keys.Add:
				case Keys.Oemplus:
					ZoomIn();
					break;
				case Keys.Subtract:
				case Keys.OemMinus:
					ZoomOut();
					break;
				// Multiply and Divide zoom around the last mouse position saved by OnMouseMove,
				// which is the origin until the mouse has moved over the view.
				case Keys.Multiply:
					Vector3 wc = DCtoWC(currentMousePos);
					ZoomInAtCursorPos(wc);
					break;
				case Keys.Divide:
					Vector3 p = DCtoWC(currentMousePos);
					ZoomOutAtCursorPos(p);
					break;
				case Keys.NumPad0:
					ZoomAll();
					break;
				// Escape goes to the active tool first; only with an empty stack does it clear the
				// selection.
				case Keys.Escape:
					if (!toolStack.IsEmpty) 
					{
						toolStack.OnKeyDown(sender, e, this);
					}
					else 
					{ // Deselect, if no other tool is active
						this.view.Document.SelectObjects(null, true);
					}
					break;
				default:
					toolStack.OnKeyDown(sender, e, this);
					break;
			}
		}

		/// <summary>
		/// Called when key is released
		/// </summary>
		public virtual void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ToolStack toolStack = ToolStack;
			toolStack.OnKeyUp(sender, e, this);			
		}

		/// <summary>
		/// Called when processing a dialog key
		/// </summary>
		public virtual bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			// process just the arrow keys - because the other ones are handeled 
			// by the OnKeyDown method
			switch (keyData) 
			{
				case Keys.Left:
					PanLeft();
					return true;
				case Keys.Right:
					PanRight();
					return true;
				case Keys.Up:
					PanUp();
					return true;
				case Keys.Down:
					PanDown();
					return true;
				default:
					return false;
			}
		}
		
		/// <summary>
		/// Called when files are dropped
		/// </summary>
		public virtual void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			ToolStack tools = ToolStack;

			// Drops are ignored unless a prior DragEnter cached a non-empty file name with a known
			// type.
			if (String.IsNullOrEmpty(this.lastDragFileName) || (this.lastDragFileType==CyFileType.CyNoType)) 
				return;

			this.StartInsertionTool(this.lastDragFileName, this.lastDragFileType, e.KeyState);
		}

		/// <summary>
		/// Called when files are dragged and enter the control
		/// </summary>
		public virtual void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string filename = FormsUtil.GetDragDropFileName(e.Data);
            if (IsDropableFile(filename))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
			// The effect is set before this check, so an empty name reports None and also clears
			// the cached drag info that OnDragDrop relies on.
			if (String.IsNullOrEmpty(filename))
			{
				lastDragFileName = null;
				lastDragFileType = CyFileType.CyNoType;
				return; 
			}
			
			// Check if this is just a new start of the same drag operation that we are already processing:
			ToolStack tools = ToolStack;
			if (!tools.IsEmpty) // already a tool active
			{
				Type activeTool = tools.Peek().GetType();

				if (ToolPlaceObject.SpecializedToolTypes.ContainsValue(activeTool)) // an insertion tool
				{
					// A repeat DragEnter for the same file, compared case-insensitively, keeps the
					// running insertion tool; a different file aborts it so the new drop starts
					// fresh.
					if (String.Compare(filename, lastDragFileName, true) != 0)	// not identical to last file name
					{
						tools.Pop(Tool.Result.Abort);	// abort an insertion tool as a new insertion operation is started
					}
				}
			}
			
			// The name and type cached here are what OnDragDrop uses; the drop event data itself
			// is never read again.
			lastDragFileName = filename;
			lastDragFileType = IOManager.GetTypeOfFile(filename);
		}

		/// <summary>
		/// Called when cursor leaves the control during drag&drop operation
		/// </summary>
		public virtual void OnDragLeave(object sender, System.EventArgs e)
		{
		} 

		/// <summary>
		/// Called when cursor is moved during drag&drop operation
		/// </summary>
		public virtual void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{

		} 

		/// <summary>
		/// Called when gives feedback
		/// </summary>
		public virtual void OnDragGiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{

		} 

		/// <summary>
		/// Called when continues drag operation.
		/// </summary>
		public virtual void OnQueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{

		} 

		/// <summary>
		/// Called when a timer event occurs
		/// </summary>
		public virtual void OnFormTimer(object sender, System.EventArgs e)
		{
			return;
		}

		/// <summary>
		/// Called when Print Event occurs
		/// </summary>
		public virtual void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Cancels printing on the first page; subclasses that print must override this.
			e.Cancel = true;
		}

		#region Navigation keys 3D support

		/// <summary>
		/// Rotate viewpoint to the left
		/// </summary>
		public virtual void RotateViewLeft(object sender, int elapsedTime) { } // do nothing in 2D

		/// <summary>
		/// Rotate viewpoint to the right
		/// </summary>
		public virtual void RotateViewRight(object sender, int elapsedTime) { } // do nothing in 2D

		/// <summary>
		/// Rotate viewpoint up
		/// </summary>
		public virtual void RotateViewUp(object sender, int elapsedTime) { } // do nothing in 2D

		/// <summary>
		/// Rotate viewpoint down
		/// </summary>
		public virtual void RotateViewDown(object sender, int elapsedTime) { } // do nothing in 2D


		/// <summary>
		/// Move viewpoint to the left
		/// </summary>
		public virtual void MoveViewLeft(object sender, int elapsedTime) { } // do nothing in 2D
		/// <summary>
		/// Move viewpoint to the right
		/// </summary>
		public virtual void MoveViewRight(object sender, int elapsedTime) { } // do nothing in 2D

		/// <summary>
		/// Move viewpoint up
		/// </summary>
		public virtual void MoveViewUp(object sender, int elapsedTime) { } // do nothing in 2D

		/// <summary>
		/// Move viewpoint down
		/// </summary>
		public virtual void MoveViewDown(object sender, int elapsedTime) { } // do nothing in 2D

		/// <summary>
		/// Move viewpoint in viewing direction
		/// </summary>
		public virtual void MoveViewForward(object sender, int elapsedTime) { } // do nothing in 2D

		/// <summary>
		/// Move viewpoint backward
		/// </summary>
		public virtual void MoveViewBack(object sender, int elapsedTime) { } // do nothing in 2D

		#endregion Navigation keys 3D support

		#endregion Public virtual methods


		//Properties
		#region Properties

		/// <summary>
		/// Accessor to Tool Stack
		/// </summary>
		public virtual ToolStack ToolStack
		{
			// A failure while reaching the document stack shows a message box and yields null;
			// callers dereference the result directly, so they fail further on.
			get
			{
				try
				{
					// all toolstacks are linked per document: 
					return this.View.Document.ToolStack;
				}
				catch (Exception e)
				{
					MessageBox.Show(e.Message);
					return null;
				} // try - catch
			}
		}
		/// <summary>
		/// Accessor to view
		/// </summary>
		public virtual IView View
		{
			get
			{
				return this.view;
			}
		}
		/// <summary>
		/// Accessor to form
		/// </summary>
		public virtual Form ViewForm
		{
			get
			{
				return this.viewForm;
			}
		}

		/// <summary>
		/// A reference to the View Manager to which this View is registered
		/// </summary>
		public virtual ViewMan ViewMan
		{
			get
			{
				return viewMan;
			}
		}

        protected BView viewFoil;
		/// <summary>
		/// Accessor to foil of view
		/// </summary>
		public BView ViewFoil
		{
			get
			{ 
				return this.viewFoil;
			}
			set
			{
				if (!System.Object.ReferenceEquals(value, this.viewFoil))
				{
					this.viewFoil = value;
				}
			}
		}

		protected BFoil activeFoil;

		/// <summary>
		/// Accessor to active foil within the document of the view 
		/// </summary>
		public virtual BFoil ActiveFoil
		{
			get { return this.activeFoil; }
			set { this.activeFoil = value; }
		}

		/// <summary>
		/// Returns whether a reference to a view map is still valid
		/// </summary>
		/// <param name="startViewMap">the start reference for the replacement.</param>
		/// <param name="tool">the tool that is using the references and wants to check their validity</param>
		public virtual bool IsValid(IViewMapGeo startViewMap, Tool tool)
		{
			return true;
		}
		/// <summary>
		/// Accessor to display State
		/// </summary>
		public virtual bool IsCursorCleared
		{
			get { return this.cursorCleared; }
			set { this.cursorCleared = value; }
		}

		/// <summary>
		/// Accessor to last Point drawn into view (setting this one just cleares the cursor!)
		/// </summary>
		public virtual Vector3 LastPointDrawn
		{
			get { return this.lastPointDrawn; }
			set { this.lastPointDrawn = value; }
		}

		/// <summary>
		/// Accessor to last cursor snap information
		/// </summary>
		public virtual SnapInfo CursorSnapInfo
		{
			get
			{
				return this.cursorSnapInfo;
			}
			set
			{
				this.cursorSnapInfo = value;
			}
		}

		/// <summary>
		/// Accessor working plane of view
		/// </summary>
		public virtual WorkingPlane WorkingPlane
		{ 
			get 
			{ 
				return this.activeFoil.WorkingPlane; 
			} 
			set 
			{
				// A null working plane is ignored and keeps the current one; both accessors need
				// activeFoil to be set.
				if (value != null)
				{
					this.activeFoil.WorkingPlane = value;
				}
			}
		}
		#endregion Properties


		//Hit Tests
		#region Hit Tests

		/// <summary>
		/// Zoom in
		/// </summary>
		public virtual void ZoomIn()
		{
			// A factor of 1.4 per step, and 1/1.4, about 0.714, for zoom out, so one step in and
			// one out returns to the same scale.
			ZoomFactor(ViewMapGeo.zoomFactor, true);
		}

		/// <summary>
		/// Zoom out
		/// </summary>
		public virtual void ZoomOut()
		{
			ZoomFactor(1.0 / ViewMapGeo.zoomFactor, true);
		}

		/// <summary>
		/// Zoom on all
		/// </summary>
		public virtual void ZoomAll()
		{
			ShowAll();
		}

		/// <summary>
		/// SelectByRect 
		/// </summary>
		public virtual bool SelectByRect(BBox2 selectionRect, SelectionList selectedObjects)
		{
			return false;
		}

		/// <summary>
		/// Returns the objects under the cursor
		/// </summary>
		public virtual BaseObjectCollList ObjectsUnderCursor(System.Drawing.Point point, ObjectDetectionArgs args)
		{
			return null;
		}

        public virtual BaseObjectCollList ObjectsUnderCursor(Vector3 point, ObjectDetectionArgs args)
        {
            return null;
        }

        public virtual IBaseObject ObjectUnderCursor(System.Drawing.Point point, ObjectDetectionArgs args)
        {
            return null;
        }

        public virtual IBaseObject ObjectUnderCursor(Vector3 point, ObjectDetectionArgs args)
        {
            return null;
        }


		public virtual BaseObjectCollList ObjectsIntersectedByLine(Line3 line, Type filterType)
		{
			return null;
		}

		#endregion Hit Tests		

		/// <summary>
		/// Returns whether the file dropped is yet supported
		/// </summary>
		/// <param name="fileName"></param>
		public virtual bool IsDropableFile(string fileName)
		{
			// A file is droppable only if it exists on disk and some registered reader, fixed or
			// category-based, claims it; the fixed four types are tried before the category list.
			if (String.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
			{
				return false;
			}
			else if (IOManager.IORegistry[CyFileType.CyCygFile].IsSupportedFileType(fileName)
				|| IOManager.IORegistry[CyFileType.CyTexture].IsSupportedFileType(fileName)
				|| IOManager.IORegistry[CyFileType.CyMaterial].IsSupportedFileType(fileName)
				|| IOManager.IORegistry[CyFileType.CyTile].IsSupportedFileType(fileName)
				)
			{
				return true;
			}
			else
			{
				foreach (IFileTypeCategory currCategory in IOManager.IOCategories)
				{
					if (currCategory.IORegister.IsSupportedFileType(fileName))
					{
						return true;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Starts an insertion tool
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="fileType"></param>
		/// <param name="keyState"></param>
		public virtual void StartInsertionTool(string fileName, CyFileType fileType, int keyState)
		{
			ToolStack tools = ToolStack;
			Boolean wasReportError = false;

			if (fileType == CyFileType.CyMaterial || fileType == CyFileType.CyTexture)
			{
				// Uses the live cursor position, not the drop event coordinates, converted to
				// client space of the view form; the result is only as accurate as the cursor at
				// the moment this runs.
				System.Drawing.Point p = this.viewForm.PointToClient(Cursor.Position);
				ObjectDetectionArgs args = new ObjectDetectionArgs();
				args.IncludeTypes.Add(typeof(BConstructionalElement));
                BaseObject obj = this.ObjectUnderCursor(p, args) as BaseObject;
            

				if (obj != null)
				{
					Transform3D texCoordTrans = null;
					IMaterial hitMaterial = MaterialUnderCursor(p, ref texCoordTrans);

					// A drop onto an object whose hit material cannot be found does nothing at
					// all; the early return also skips the view update and the focus call at the
					// end of this method.
					if (hitMaterial == null)
						return;

					// Material Drop
					if (fileType == CyFileType.CyMaterial)
					{
						IMaterial loadedMaterial = SceneManager.LoadMaterial(fileName);
						if (loadedMaterial != null)
						{
							obj.Document.ReplaceMaterialOnBaseObject(obj, hitMaterial, loadedMaterial, args.HitPosition, null, null, true, true);
							// The loaded material is disposed right after the replace call
							// returns, so ReplaceMaterialOnBaseObject must take what it needs from
							// it before returning rather than keep the reference.
							SceneManager.DisposeMaterial(loadedMaterial);
						}
					}
					// Texture Drop
					else if (fileType == CyFileType.CyTexture)
					{
						ITexture loadedTexture = SceneManager.LoadTexture(fileName);
						if (loadedTexture != null)
						{
							// The bool passed after the hit position is true unless bit value 8 is
							// set in the drop key state; in Windows Forms drag key state, 8 marks
							// the Ctrl key, so holding Ctrl at drop time flips this flag.
							obj.Document.ReplaceTextureOnBaseObject(obj, hitMaterial, loadedTexture, args.HitPosition, ((keyState & 8) != 8), null, null, true, true);
						}
					}
				} // if
			}
			else   // try inserting object
			{
				ISceneNode node = null;
				try
				{
					// first try our specialized tools line up:
					Type specToolType = typeof(ToolPlaceObject); // standard/default


                    if ( fileType == CyFileType.CyCygFile)
                    {
                        node = SceneManager.LoadSceneNode(fileName);
                        if (node == null)
                        {
                            throw new BaseInvalidOperationException(
                                string.Format("Failed to load {0}!", fileName));
                        }
                        // try to get information from .cyg file:
                        foreach (FileChunk c in node.NonVisualChunks)
                        {
                            // Every info chunk found is decoded and overwrites specToolType, so
                            // when a file holds several, the last one wins.
                            if (c.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                            {
                                CygFileInfo zInfo = CygFile.DecodeInfoChunk(c);

                                if (zInfo != null) // an info chunk found:
                                {
                                    IFileTypeCategory specCat = FileTypeCategory.Unspecified;

                                    switch (zInfo.ObjectType)
                                    {
                                        case CygObjectType.FishGroup:
                                            specCat = IOManager.IOCategories[(int)FootprintFileCategoryID.CyFishGroup];
                                            break;
                                        case CygObjectType.Foil:
                                            specCat = IOManager.IOCategories[(int)FootprintFileCategoryID.CyFoil];
                                            break;
                                        case CygObjectType.Mesh:
                                            specCat = IOManager.IOCategories[(int)FootprintFileCategoryID.CyMesh];
                                            break;
                                        case CygObjectType.Line:
                                            specCat = IOManager.IOCategories[(int)FootprintFileCategoryID.CyLine];
                                            break;
                                        case CygObjectType.RoofWindow:
                                            specCat = IOManager.IOCategories[(int)FootprintFileCategoryID.RoofWindow];
                                            break;
                                        case CygObjectType.SolarPanel:
                                            specCat = IOManager.IOCategories[(int)FootprintFileCategoryID.SolarPanel];
                                            break;
                                    }

                                    // If the info chunk names an object type outside these
                                    // cases, specCat stays Unspecified, so the lookup needs an
                                    // entry keyed by that category. Any exception here is caught
                                    // below and only logged.
                                    specToolType = ToolPlaceObject.SpecializedToolTypes[specCat];
                                } // if
                            } // if
                        } // foreach
                    }
                    else if (fileType == CyFileType.CyUnknownType) // maybe some non-standard type?
                    {
                        foreach (IFileTypeCategory fc in IOManager.IOCategories)
                        {
                            if (fc.FileType == CyFileType.CyUnknownType)
                            {
                                if (ToolPlaceObject.SpecializedToolTypes.ContainsKey(fc))
                                {
                                    if (fc.IORegister.IsSupportedFileType(fileName))
                                    {
                                        specToolType = ToolPlaceObject.SpecializedToolTypes[fc];
                                        break;
                                    }
                                } // if
                            } // if
                        } // foreach 
                    } // if 

					// An insertion tool still on top of the stack is aborted before the new one is
					// pushed, so two placement tools never stack on each other.
					if (!tools.IsEmpty)
					{
						Type activeTool = tools.Peek().GetType();

						if (ToolPlaceObject.SpecializedToolTypes.ContainsValue(activeTool)) // an insertion tool
						{
							tools.Pop(Tool.Result.Abort);	// abort an insertion tool as a new insertion operation is started
						}
					}

					// The plain placement tool is used when no specialised tool was found, or when
					// Ctrl is held at the time of this call, which forces generic mesh placement
					// even for a typed file.
					if (specToolType == typeof(ToolPlaceObject) || 
						(Control.ModifierKeys & Keys.Control) != 0) // standard tool or Ctrl key pressed
					{

						BMeshObject obj = new BMeshObject(View.Document, node, fileName);
                        // A constructor never yields null, so on this branch wasReportError stays
                        // false; only a thrown exception, caught and logged below, stops the push.
                        wasReportError = (obj == null);


						Tool tool = new ToolPlaceObject(obj, view.Document, view.ActiveFoil, ResourceHelper.GetString("strMeshObjectSingular"), Tool.ExclusiveMode.Exclusive); 
						this.ToolStack.Push(tool, true);	
					}
					else // we have a special tool: (dependent on the type of the bje input file)
					{
						Tool tool = Activator.CreateInstance(specToolType, view.Document, view.ActiveFoil) as Tool;
                        IFileBasedTool tool2 = tool as IFileBasedTool;
                        // The error flag is only set when Activator returns something that is not
                        // a Tool; the tool type then simply isn't pushed and the method returns
                        // early.
                        wasReportError = (tool == null && tool2 == null);


                        // Initialize runs before the push so the tool has its file before it first
                        // receives stack events.
                        if (tool2 != null) // will use input file first argument:
                            tool2.Initialize(fileName);

						if (tool != null)	// valid tool type?
						{
							this.ToolStack.Push(tool, true);
						} // if
					} // if

				} 
				catch (Exception ex)
				{
					Logging.Log(this, "OnDragDrop", ex.Message, LoggingType.Error);
				}
				finally
				{
					// The scene node is disposed once the tool is built; whatever BMeshObject or
					// the tool keeps from it must not depend on the node staying alive.
					if (node != null)
					{
						SceneManager.DisposeSceneNode(node);
					} // if
				} // try - catch - finally

				if (wasReportError)	// Report error exit
				{
					return;
				}
			} // if

			// Every view is invalidated after a drop, not only this one, because placement and
			// material changes affect the shared document.
			viewMan.UpdateAllViews( ViewUpdateReason.InvalidateView, this);

			// Focus needs to be set again after dropping a file:
			viewForm.Focus();
		}

		#region Object Handling

		/// <summary>
		/// Returns the index of the anchor point under the cursor or
		/// -1 if no anchor point is underneath the cursor
		/// </summary>
		/// <param name="baseObject"></param>
		/// <param name="point"></param>
		public virtual int GetAnchorPointIndex(BaseObject baseObject, Vector3 point)
		{
			return -1;
		}

		/// <summary>
		/// Returns a List of the intersection points between baseObject and the ml measuring line
		/// </summary>
		/// <param name="baseObject">The ml measuring line</param>
		public virtual bool GetMeasureIntersectionPoints(BaseObject baseObject, Line3 ml, Brivelin.CyMath.Collections.Vector3List iPoints)
		{
			return false;
		}



		#endregion Object Handling

		#region Panning and Zooming

		/// <summary>
		/// Zoom ins at cursor position
		/// </summary>
		public virtual void ZoomInAtCursorPos(Vector3 p)
		{
			ZoomFactorAtCursorPos(p, ViewMapGeo.zoomFactor);
		}

		/// <summary>
		/// Zoom out at cursor postion
		/// </summary>
		public virtual void ZoomOutAtCursorPos(Vector3 p)
		{
			ZoomFactorAtCursorPos(p, 1.0 / ViewMapGeo.zoomFactor);
		}

		/// <summary>
		/// Zooms in to box
		/// </summary>
		public virtual void ZoomRect(BBox2 zoomBox) { }
		
		/// <summary>
		/// Zoom to
		/// </summary>
		public virtual void ZoomFactorAtCursorPos(Vector3 p, double factor) { }

		/// <summary>
		/// Pan left
		/// </summary>
		public virtual void PanLeft()
		{
			// The step is 20 and is passed straight to PanStepX and PanStepY; its unit and the
			// sign direction are left to the subclass.
			PanStepX(-panStep, true);
		}

		/// <summary>
		/// Pan right
		/// </summary>
		public virtual void PanRight()
		{
			PanStepX(panStep, true);
		}

		/// <summary>
		/// Pan down
		/// </summary>
		public virtual void PanDown()
		{
			PanStepY(panStep, true);
		}

		/// <summary>
		/// Pany up
		/// </summary>
		public virtual void PanUp()
		{
			PanStepY(-panStep, true);
		}

		/// <summary>
		/// Pan step XY helper
		/// </summary>
		public virtual void PanStepXY(int panStepX, int panStepY) { }

		#endregion Panning and Zooming

		#region Tool Tips

		/// <summary>
		/// Get Tool Tip Info
		/// </summary>
		public virtual ObjectToolTipInfo GetToolTipInfoAtPoint(System.Drawing.Point point)
		{
			// No tooltip while any tool is active, so hover info never interferes with an
			// operation in progress.
			if (!this.ToolStack.IsEmpty)
			{
				return null;
			} // if

			BaseObject obj = this.ObjectUnderCursor(point, null) as BaseObject;

			if (obj == null)
			{
				return null;
			} // if

			ObjectToolTipInfo ti = obj.GetToolTipInfo();
			if (ti != null)
			{
				ti.Tag = obj;
			} // if

			return ti;
		}


		#endregion Tool Tips

		//Operations
		#region Operations

		/// <summary>
		/// Completes context menu with extra commands depending on current selection
		/// </summary>
		protected void CompleteContextMenu(ContextMenu contextMenu)
		{
			if (view.Document.SelectedObjects.Count > 0)
			{
				contextMenu.MenuItems.Add("-");

				if (view.Document.SelectedObjects.Count == 1)
				{
					// A single selection that is not a BaseObject leaves a bare separator and no
					// further entries.
					BaseObject obj = view.Document.SelectedObjects[0] as BaseObject;

					if (obj == null)
						return;

					contextMenu.MenuItems.Add(ResourceHelper.GetString("mnuToolAssignProperties"), new EventHandler(OnAssignProperties));

					if (obj.IsMutableBy(Modifications.Copy))
						contextMenu.MenuItems.Add(ResourceHelper.GetString("mnuToolMultiCopy"), new EventHandler(OnMultiCopy));

					if (obj is IItemTextProvider)
						contextMenu.MenuItems.Add(ResourceHelper.GetString("mnuToolEditItemText"), new EventHandler(OnEditItemText));
					

					contextMenu.MenuItems.Add("-");

					bool submenu = false;

					// A trailing separator is added only if at least one registered edit tool
					// matched the object.
					foreach (EditToolsData etd in Application.RegisteredEditTools)
					{
						if (etd.TypeFilter.Matches(obj))
						{
							MenuItem mm = new MenuItem(etd.ToolName, new EventHandler(this.OnInvokeEditTool));
							mm.Tag = etd;

							contextMenu.MenuItems.Add(mm);

							submenu = true;
						}
					}


					if (submenu)
					{
						contextMenu.MenuItems.Add("-");
					}
					// add any object specific custom task first:
					ICustomTaskProvider ictp = obj as ICustomTaskProvider;

					if (ictp != null)
					{
						CustomTaskList ctl = new CustomTaskList();

						// go for the custom tasks:
						if (ictp.AddCustomTasks(ctl))
						{
							// okay, there are custom tasks - assign them the the context menu:
							foreach (CustomTask ct in ctl)
							{
								contextMenu.MenuItems.Add(new MenuItem(ct.Text, ct.OnClick, ct.Shortcut));
							}
						}
					}

					// add a 'foils' submenu if appropriate:
					AddChangeObjectFoilSubMenu(contextMenu);

					// add default tasks menu item:
					// special setup for objects that are IDefaultTaskCustomizer:
					IDefaultTaskCustomizer idt = obj as IDefaultTaskCustomizer;
					{
						MenuItem mm;

						if (idt != null)
						{ 
							mm = new MenuItem(idt.DefaultTaskMenuEntryText, new EventHandler(idt.OnDefaultTask), Shortcut.None);
						}
						else
						{
							mm = new MenuItem(ResourceHelper.GetString("mnuDefaultTaskText"), new EventHandler(this.OnDefaultTask), Shortcut.None);
						}

						contextMenu.MenuItems.Add(mm);
					}
				}
				else
				{
					// add a 'foils' submenu if appropriate:
					AddChangeObjectFoilSubMenu(contextMenu);

					MenuItem mm = new MenuItem(ResourceHelper.GetString("mnuDefaultTaskText"), new EventHandler(this.OnDefaultTask), Shortcut.None);

					contextMenu.MenuItems.Add(mm);
				}
			} // if
		}

		/// <summary>
		/// Adds a 'change foils' submenu to a context menu without checking for any fulfillment of other conditions
		/// </summary>
		private void AddChangeObjectFoilSubMenu(ContextMenu cm)
		{
			Document doc = this.view.Document;

			if (doc == null)
			{
				return;
			}

			if (doc.SelectedObjects.Count == 0)
			{
				return;
			}

			BaseObjectCollList selectableFoils = doc.GetSelectableFoils();		// foils that can be selected
			BaseObjectCollList objFoils = doc.SelectedObjects.GetObjectFoils();	// foils that own the selected objects

			// The foil submenu appears only when all selected objects share exactly one owning
			// foil; that foil is shown checked.
			if (objFoils == null || objFoils.Count != 1)
			{
				return;	// exit if no single foil is concerned
			}

			MenuItem mm;
			mm = new MenuItem(ResourceHelper.GetString("mnuChangeObjectFoil"));
			cm.MenuItems.Add(mm);


			foreach(IBaseObject foil in selectableFoils)
			{
				BFoil ff = (BFoil)foil;

				if (ff != null)
				{
					MenuItem fm = new MenuItem(ff.NameExtended, new EventHandler(this.OnChangeObjectFoil));
					fm.Checked = objFoils.Contains(ff);
					// When the extended name differs from the plain name, the entry reads "Name
					// (extended)", for example "Walls (Walls [2])".
					if (ff.Name != fm.Text)
					{
						fm.Text = ff.Name + " (" + fm.Text + ")";
					}

					fm.Tag = ff;

					mm.MenuItems.Add(fm);
				}
			}
		}

		/// <summary>
		/// Command handler for Show Dialog
		/// </summary>
		protected virtual void OnCmdViewVisibilities(object sender, System.EventArgs e)
		{
			ViewVisibilitySettings dlg = new ViewVisibilitySettings(this.ViewMan);

			dlg.ShowDialog(Application.MDIWindow);
		}

		/// <summary>
		/// Command handler for View Properties
		/// </summary>
		protected virtual void OnCmdViewProperties(object sender, System.EventArgs e)
		{
			ViewVisibilitySettings dlg = new ViewVisibilitySettings(this.ViewMan);
			if (this.viewFoil != null)
			{
				try
				{
					// The two visibility categories are lent to the foil dialog and always removed
					// in finally, even if the dialog throws, so they never stay attached.
					viewFoil.Properties.Add(dlg.VisibleCategories);
					viewFoil.Properties.Add(dlg.VisibleFoils);


					if (this.viewFoil.ShowDialog(Application.MDIWindow) == DialogResult.OK)
					{
						bool updateDoc = dlg.InitializeUpdate();
						dlg.FinalizeUpdate(updateDoc);
					} // if
				}
				finally
				{
					viewFoil.Properties.Remove(dlg.VisibleCategories);
					viewFoil.Properties.Remove(dlg.VisibleFoils);
				} // try - finally
			}
			else
			{
				dlg.ShowDialog(Application.MDIWindow);
			}
		}

		private void OnAssignProperties(object sender, System.EventArgs e)
		{
			Document doc = this.activeFoil.Document;
			if (doc == null)
			{
				return;
			}

			if (doc.SelectedObjects.Count < 1)
			{
				return;
			}

			IBaseObject selObject = doc.SelectedObjects[0];
			if (selObject == null)
			{
				return;
			}

			AssignProperties.AssignObjectProperties(selObject);
		}

		private void OnMultiCopy(object sender, System.EventArgs e)
		{
			Document doc = this.activeFoil.Document;
			if (doc == null)
			{
				return;
			}

			if (doc.SelectedObjects.Count < 1)
			{
				return;
			}

			IBaseObject selObject = doc.SelectedObjects[0];
			if (selObject == null)
			{
				return;
			}

			doc.ToolStack.Push(new ToolMultiCopy(doc, this.activeFoil), false);
		}

		private void OnEditItemText(object sender, System.EventArgs e)
		{
			Document doc = this.activeFoil.Document;
			if (doc == null)
			{
				return;
			}

			if (doc.SelectedObjects.Count < 1)
			{
				return;
			}

			IItemTextProvider iip = doc.SelectedObjects[0] as IItemTextProvider;

			if (iip == null)
				return;

			Brivelin.CyGUI.EditTextDialog textDialog = new Brivelin.CyGUI.EditTextDialog(iip.ItemText);

			textDialog.Title = ResourceHelper.GetString("strEditItemTextTitle");

			if (textDialog.ShowDialog(Application.MDIWindow) == DialogResult.OK)
			{
				iip.ItemText = textDialog.CurrentValue;

				BaseObject obj = iip as BaseObject;

				if (obj != null)
				{
					obj.ForwardBaseObjectModified(new BaseObjectEventArgs(obj, BaseObjectEventDescription.ObjectChanged, null));
				}
			}
		}

		private void OnDefaultTask(object sender, System.EventArgs e)
		{
			activeFoil.Document.PropertiesDialog(this);
		}

		private void OnInvokeEditTool(object sender, System.EventArgs e)
		{
			MenuItem mm = sender as MenuItem;
			if (mm == null)
			{
				return;
			} // if

			EditToolsData etd = mm.Tag as EditToolsData;
			if (etd == null)
			{
				return;
			} // if

			etd.ToolClickHandler(this.view, EditToolContextMenuID);
		}

		private void OnChangeObjectFoil(object sender, System.EventArgs e)
		{
			MenuItem mm = sender as MenuItem;
			if (mm == null)
			{
				return;
			} // if
			
			BFoil newOwningFoil = mm.Tag as BFoil;
			if (newOwningFoil == null)
			{
				return;
			} // if
			
			Document doc = this.activeFoil.Document;
			if (doc == null)
			{
				return;
			}

			if (doc.SelectedObjects.Count < 1)
			{
				return;
			}

			doc.ChangeObjectFoil(doc.SelectedObjects, newOwningFoil, true);
		}

		/// <summary>
		/// Both menu IDs hold the same GUID, so handlers cannot tell a context-menu edit tool call
		/// from a shortcut call by this ID.
		/// </summary>
		public static Guid EditToolContextMenuID = new Guid("{5FEDAEB9-CEF7-4cd7-8BD9-E938489B5696}");
		public static Guid RegisteredShortcutMenuID = new Guid("{5FEDAEB9-CEF7-4cd7-8BD9-E938489B5696}");
        /// <summary>
        /// A static table shared by all views; keys registered here override built-in key handling
        /// in every view.
        /// </summary>
        public static readonly Brivelin.PrilaZo.Collections.BaseDictionary<Keys, ToolsData> RegisteredShortcuts = new Brivelin.PrilaZo.Collections.BaseDictionary<Keys, ToolsData>();
		#endregion
	} // ViewMapGeo
} // Brivelin.CyCore
