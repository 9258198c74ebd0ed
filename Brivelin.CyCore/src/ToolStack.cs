using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.CyMath;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
	/// <summary>
	/// The actual ToolStack.
	/// </summary>
	public class ToolStack
	{
		#region Protected fields

		/// <summary>
		/// The document, which is affected by the tool and owns the ToolStack.
		/// </summary>
		protected Document document = null;

		/// <summary>
		/// The tool-stack itself.
		/// </summary>
		protected ToolCollStack toolStack = null;
		#endregion


		#region Public constructor and destructor

		/// <summary>
		/// Constructs a default ToolStack and sets a pointer to its parent document.
		/// </summary>
		public ToolStack(Document doc)
		{ 
			document = doc;
			toolStack = new ToolCollStack();
		}
		#endregion


		#region Public properties

		/// <summary>
		/// Gets the Document.
		/// </summary>
		public Document Document
		{
			get
			{
				return document;
			}
		}

		/// <summary>
		/// Gets whether the stack is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return toolStack.Count == 0;
			}
		}
		#endregion


		#region Others

		/// <summary>
		/// This is generic code to be executed for a MouseEnter event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnMouseEnter(Object sender, EventArgs e, IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				// Each handler forwards the event to the top tool only; tools below it get
				// nothing.
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnMouseEnter(sender, e, viewMap);
				if (res != Tool.Result.GoOn)
				{
					// Pop may activate, feed and pop further tools, so nothing may follow it here.
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
				else if (t.FormCursor != null && viewMap != null && viewMap.ViewForm != null)
				{
					// The form cursor is only set when the tool stays active.
					viewMap.ViewForm.Cursor = t.FormCursor;
				}
			}
			else if (viewMap == null)
			{
				// The null view map is only rejected when no tool is active; active tools receive
				// it as it is.
				throw new BaseException("Parameter 'viewMap' is null!");
			}

		}

		/// <summary>
		/// This is generic code to be executed for a MouseLeave event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnMouseLeave(Object sender, EventArgs e, IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnMouseLeave(sender, e, viewMap);
				if (res != Tool.Result.GoOn)
				{
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
				else if (viewMap != null && viewMap.ViewForm != null)
				{
					viewMap.ViewForm.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
			else if (viewMap == null)
			{
				throw new BaseException("Parameter 'viewMap' is null!");
			}
		}

		/// <summary>
		/// This is generic code to be executed for a MouseMove event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnMouseMove(Object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnMouseMove(sender, e, viewMap);
				if (res != Tool.Result.GoOn)
				{
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
			}
			else
			{
				// With no tool active, a move shows the world coordinates of the pointer.
				if(viewMap == null)
					throw new BaseArgumentNullException("viewMap");

				// if no tool is active, show the coordinates of the mouse pointer position
				// in the status bar 
				Application.SetCurrentCoordinates(viewMap.DCtoWC(new Point(e.X, e.Y)));
			}
		}

		/// <summary>
		/// This is generic code to be executed for a MouseDown event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnMouseDown(Object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnMouseDown(sender, e, viewMap);
				if (res != Tool.Result.GoOn)
				{
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
			}
		}

		/// <summary>
		/// This is generic code to be executed for a MouseUp event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnMouseUp(Object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
		{
			if (!IsEmpty)
			{
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnMouseUp(sender, e, viewMap, contextMenu);
				if (res != Tool.Result.GoOn)
				{
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
			}
		}

		/// <summary>
		/// This is generic code to be executed for a DoubleClick event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="viewMap"></param>
		public void OnDoubleClick(Object sender, EventArgs e, IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnDoubleClick(sender, e, viewMap);
				if (res != Tool.Result.GoOn)
				{
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
			}
			else
			{
				// A double click with no active tool opens the properties dialog.
				document.PropertiesDialog(viewMap);
			}
		}

		/// <summary>
		/// This is generic code to be executed for a MouseWheel event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The MouseEventArgs.</param>
		public void OnMouseWheel(Object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnMouseWheel(sender, e, viewMap);
				if (res != Tool.Result.GoOn)
				{
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
			}
		}

		/// <summary>
		/// This is generic code to be executed for a KeyDown event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnKeyDown(Object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnKeyDown(sender, e, viewMap);
				if (res != Tool.Result.GoOn)
				{
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
			}
		}

		/// <summary>
		/// This is generic code to be executed for a KeyUp event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnKeyUp(Object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				Tool t = toolStack.Peek();

				// give the tool the opportunity to pop itself.
				Tool.Result res = t.OnKeyUp(sender, e, viewMap);
				if (res != Tool.Result.GoOn)
				{
					Pop(res); // |-> if pop is called inside, do NOT execute any further code!
				}
			}
		}

		/// <summary>
		/// Pushes a tool onto the stack and activates it.
		/// </summary>
		/// <param name="tool">The tool.</param>
		/// <param name="clearCursor"></param>
		public void Push(Tool tool, bool clearCursor)
		{
			if(tool == null)
				return;

			// An exclusive tool aborts every tool below it; a nestable one only has the current
			// cursor cleared and waits under the new tool.
			if (tool.ExclusivityMode == Tool.ExclusiveMode.Exclusive)
			{
				AbortAllTools();
			}
			else if (!IsEmpty)
			{
				// The previous top tool is not deactivated; it gets OnActivate again when this
				// tool is popped.
				Tool t = this.Peek();
				t.UpdateAllViews(ViewUpdateReason.ClearCursor);
			}

			toolStack.Push(tool);
			tool.OnActivate();

			if (clearCursor)
				tool.UpdateAllViews(ViewUpdateReason.ClearCursor);

			return;
		}

		/// <summary>
		/// Gets whether a tool is on the stack (at any level).
		/// </summary>
		public bool Contains(Tool tool)
		{
			return toolStack.Contains(tool);
		}

		/// <summary>
		/// Returns the top tool on the stack.
		/// Returns null if the stack's empty.
		/// </summary>
		/// <returns></returns>
		public Tool Peek()
		{
			if (toolStack.Count == 0)
			{
				return null; //<- the stack is empty
			}

			return toolStack.Peek();
		}

		/// <summary>
		/// This is used to terminate a tool and to return its last point to the remaining tool on the stack.
		/// </summary>
		/// <param name="result">The Tool.Result.</param>
		/// <remarks>
		/// If result is Tool.Result.Done then we assume, that we are completely done within the tool. 
		/// Otherwise the last point of the terminating tool will be returned to the stack. 
		/// If all tools are terminated then we are done.
		/// </remarks>
		public Tool Pop(Tool.Result result)
		{
			// Stays GoOn unless a point or object is handed to the tool below.
			Tool.Result res = Tool.Result.GoOn;
			Tool t = Peek();
			if (t != null)
			{
				// tell a tool that the mouse is no longer over the view and that it should clear its drawings.
				t.UpdateAllViews(ViewUpdateReason.ClearCursor);
				// |-> the tool is asked to clear its own drawings, make sure, that no further code is executed after pop.
				t.OnDeactivate(result);
			}
			else
			{
				return null; //<- the stack is empty
			}

			// The result of OnDeactivate is removed from the stack here; its point or object is
			// still read from the popped tool below.
			Tool tool = toolStack.Pop();	// pop the tool
			if (tool.CurrentViewMap != null && tool.CurrentViewMap.ViewForm != null)
				tool.CurrentViewMap.ViewForm.Cursor = System.Windows.Forms.Cursors.Default;

			if (!IsEmpty)
			{
				t = Peek();
				if (t != null)
				{
					t.OnActivate();
					t.UpdateAllViews(ViewUpdateReason.ClearCursor);
					// Done and Abort hand nothing down; only Point and Object pass data.
					switch (result)
					{
					case Tool.Result.Point:
						// The point must be set before OnDataReceived so the receiving tool can
						// see it.
						t.CurrentTransferPoint = tool.CurrentPoint;
						t.OnDataReceived(result);
						res = t.TransferPoint();
						break;

					case Tool.Result.Object:
						t.ResultingObject = tool.ResultingObject;
						t.OnDataReceived(result);
						res = t.TransferObject();
						break;
					}

					if (res != Tool.Result.GoOn)
					{
						// Recursive: a receiving tool that finishes is popped as well, so one
						// result can end a chain of tools.
						Pop(res);//<- check , whether we have to terminate this tool too. 
					}
				}
			}


			// ToolSelect is excluded, so popping the select tool itself does not switch selection
			// mode back on.
			if (IsEmpty && !(tool is ToolSelect))
			{
				//after the last tool left the tool stack, we should regain the selection mode :)
				Application.MDIParent.SetSelectionMode(true); 
			}

			return tool;
		}

		/// <summary>
		/// Pops all tools until the stack is empty.
		/// </summary>
		public void AbortAllTools()
		{
			while (!IsEmpty)
			{
				Tool t = Peek();
				// tell a tool that the mouse is no longer over the view and that it should clear its drawings.
				t.UpdateAllViews(ViewUpdateReason.ClearCursor);
				// |-> the tool is asked to clear its own drawings, make sure, that no further code is executed after pop.
				t.OnDeactivate(Tool.Result.Abort);
				// Unlike Pop, aborting hands down no results and reactivates no tools, and it
				// leaves the selection mode alone.
				toolStack.Pop();	// pop the tool
			}
		}

		/// <summary>
		/// Replaces the cursor of the top tool.
		/// </summary>
		public void ReplaceCursor(Graphics graphics, IViewMapGeo viewMapGeo)
		{
			if (!IsEmpty)
				Peek().ReplaceCursor(graphics, viewMapGeo);
		}

		/// <summary>
		/// Draws the cursor of the top tool.
		/// </summary>
		public void DrawCursor(Graphics graphics, IViewMapGeo viewMapGeo)
		{
			if (!IsEmpty)
				Peek().DrawCursor(graphics, viewMapGeo, null);
		}

		/// <summary>
		/// Clears the cursor of the top tool.
		/// </summary>
		public void ClearCursor(Graphics graphics, IViewMapGeo viewMapGeo)
		{
			if (!IsEmpty)
				Peek().ClearCursor(graphics, viewMapGeo);
		}

		/// <summary>
		/// Draws the old cursor of the top tool.
		/// </summary>
		public void DrawOldCursor(Graphics graphics, IViewMapGeo viewMapGeo)
		{
			if (!IsEmpty)
				Peek().DrawOldCursor(graphics, viewMapGeo);
		}

		/// <summary>
		/// Called when a view was destroyed.
		/// </summary>
		/// <param name="viewMap">The IViewMapGeo.</param>
		public void NotifyViewClosed(IViewMapGeo viewMap)
		{
			if (!IsEmpty)
			{
				// Only tools bound to the closed view are told; every level of the stack is
				// checked, not just the top.
				foreach (Tool t in toolStack)
				{
					if (object.ReferenceEquals(t.CurrentViewMap, viewMap)) t.NotifyViewClosed(viewMap);
				}
			}
		}
		#endregion
	}
}
