/*
 * Interactive two-point tool that places a text label attached to an existing object. The first
 * click picks the target under the cursor, asking through a context menu when several objects are
 * there, then builds the label text and sizes the cursor's preview box. The second click sets the
 * label position and inserts the label into the document, after which the tool starts over. Label
 * and text settings come from a base-properties list that OnTextLabelRightClick can also edit in a
 * dialog. ToggleInputMode cycles the text alignment, which decides how the preview box sits around
 * the cursor.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Text
{
	public class TextLabelTool : ToolNPoints
	{
        /// <summary>
        /// Shared by all instances and passed to ObjectsUnderCursor when hit-testing the first
        /// point.
        /// </summary>
        public static ObjectDetectionArgs DetectionArgs = new ObjectDetectionArgs();
        
		#region Constructors

		/// <summary>
		/// The final 2 passed to the base is the point count; TransferPoint acts when Count reaches
		/// 1 and again when it reaches 2.
		/// </summary>
		public TextLabelTool(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.Exclusive, 2)
		{
            this.restrictToWorkingPlane = false;

			// Initialise empty base branch template
			this.propertiesList = Application.BaseProps.FindBasePropertiesList(typeof(BChildTextLabel));
			// When no settings exist yet for this label type, one label-properties entry and one
			// text-properties entry are added so TextProps and TextLabelProps can find them.
			if (this.propertiesList.Count == 0)
			{
                this.propertiesList.Add(new ChildTextLabelProperties());
				this.propertiesList.Add(new TextProperties(typeof(BChildTextLabel)));
			}

            // Set Tool defaults.
			this.cursor = new CursorTextLabel(this);	
		}
		#endregion

		#region Properties

		public override BasePropertiesCollList Properties
		{
			get { return this.propertiesList; }
		}
		#endregion

		#region Public methods

		// Changes attach type for text box
		public override void ToggleInputMode()
		{
			// Steps the anchor through nine alignments in a fixed ring: Left Bottom, Left Middle,
			// Left Top, Center Top, Right Top, Right Middle, Right Bottom, Center Bottom, Center
			// Middle, then back to Left Bottom. Views are refreshed to repaint the cursor even if
			// no case matched.
			var textProps = this.TextProps;
			if (textProps == null)
			{
				return;
			}

			if (textProps.TextData.HAlign == HAlignment.Left && textProps.TextData.VAlign == VAlignment.Bottom)
			{
				textProps.TextData.VAlign = VAlignment.Middle;
			}
			else if (textProps.TextData.HAlign == HAlignment.Left && textProps.TextData.VAlign == VAlignment.Middle)
			{
				textProps.TextData.VAlign = VAlignment.Top;
			}
			else if (textProps.TextData.HAlign == HAlignment.Left && textProps.TextData.VAlign == VAlignment.Top)
			{
				textProps.TextData.HAlign = HAlignment.Center;
			}
			else if (textProps.TextData.HAlign == HAlignment.Center && textProps.TextData.VAlign == VAlignment.Top)
			{
				textProps.TextData.HAlign = HAlignment.Right;
			}
			else if (textProps.TextData.HAlign == HAlignment.Right && textProps.TextData.VAlign == VAlignment.Top)
			{
				textProps.TextData.VAlign = VAlignment.Middle;
			}
			else if (textProps.TextData.HAlign == HAlignment.Right && textProps.TextData.VAlign == VAlignment.Middle)
			{
				textProps.TextData.VAlign = VAlignment.Bottom;
			}
			else if (textProps.TextData.HAlign == HAlignment.Right && textProps.TextData.VAlign == VAlignment.Bottom)
			{
				textProps.TextData.HAlign = HAlignment.Center;
			}
			else if (textProps.TextData.HAlign == HAlignment.Center && textProps.TextData.VAlign == VAlignment.Bottom)
			{
				textProps.TextData.VAlign = VAlignment.Middle;
			}
			else if (textProps.TextData.HAlign == HAlignment.Center && textProps.TextData.VAlign == VAlignment.Middle)
			{
				textProps.TextData.HAlign = HAlignment.Left;
				textProps.TextData.VAlign = VAlignment.Bottom;
			}
			UpdateAllViews(ViewUpdateReason.ReplaceCursor);
		}

		/// <summary>
		/// Called for each accepted point; it always returns GoOn, so the tool stays active after a
		/// label is placed.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			var result = base.TransferPoint(point);

			if (result == Tool.Result.Done && this.Count == 2) 
			{
				// Create the text label
				bool viewSpecific = currentViewMap.ViewMan.PrefersViewSpecific;
				// Points[0], the click on the target, is passed as the label's attachment point;
				// the label is then moved to Points[1].
				var text = new BChildTextLabel(document, this.targetObject, currentViewMap.View, viewSpecific, this.TextProps, this.TextLabelProps, this.Points[0]);
				text.Transformation.MoveTo(this.Points[1]);

				// View-specific labels are inserted into the current view only; all others go onto
				// the tool's foil.
				if (text.IsViewSpecific)
				{
					document.InsertExclusively(text, currentViewMap, this.undoText);
				}
				else
				{
					document.Insert(text, this.foil, this.undoText);
				}
				
				// Clearing the points lets the next click start a new label.
				this.Points.Clear();
				this.Count = 0;
			} 
			else if (result == 0 && this.Count == 1) 
			{
				// Check if the cursor is on an object
				this.objectsUnderCursor = null;
				// Target and candidates are cleared first so a target from an earlier label isn't
				// reused.
				this.targetObject = null;
				var viewMap = currentViewMap as IViewMapGeo;
				if (viewMap != null)
				{
                    this.objectsUnderCursor = viewMap.ObjectsUnderCursor(Points[0], DetectionArgs);
					if (this.objectsUnderCursor != null && this.objectsUnderCursor.Count > 1)
					{
						// Offer a menu to the user to select the object
						var menu = new System.Windows.Forms.ContextMenu();
						foreach (IBaseObject obj in this.objectsUnderCursor)
						{
							var baseObj = obj as BaseObject;
							if (baseObj != null)
							{
								menu.MenuItems.Add(baseObj.GetTypeName(TypeNameCase.Plural), TextLabelTool_MenuItemClicked);
							}
						}
						// The menu appears at the cursor's pixel position. DoEvents processes
						// pending messages so the menu item's click handler can set targetObject
						// before the check below.
						menu.Show(currentViewMap.ViewForm, currentPixPoint);
                        System.Windows.Forms.Application.DoEvents();
					}
					else if (this.objectsUnderCursor != null && this.objectsUnderCursor.Count == 1)
					{
						this.targetObject = this.objectsUnderCursor[0] as BaseObject;
					}
				}
				// Without a target the first point is discarded, and the user has to click on an
				// object again.
				if (this.targetObject == null)
				{
					this.Points.Clear();
					this.Count = 0;
				}
				else
				{
					// The label text is built from the target first; SetWorldDimensions then
					// derives the preview box size from the text properties.
					BChildTextLabel.BuildTextLabelText(targetObject, this.TextLabelProps, this.TextProps);

					var labelCursor = cursor as CursorTextLabel;
					if (labelCursor != null)
					{
						labelCursor.SetWorldDimensions(currentViewMap.View, this.TextProps);
					}
				}
			}

			return Tool.Result.GoOn;
		}

		public override void SetStatusbarText()
		{
			if (Count == 0)
			{
                // Before any click this shows the first-point prompt. After a click it shows the
                // second-point prompt with the current coordinates rounded to two decimals in
                // fields six characters wide, so x = 3.14159 appears as "  3.14".
                Application.StatusbarText = string.Format("{0}: {1}.", ResourceHelper.GetString("strStatusToolTwoPoints"), ResourceHelper.GetString("strStatusHintTextLabelFirstPoint"));
			}
			else
			{
                Application.StatusbarText = string.Format("{0}: {1}. (x: {2,6:F2}, y: {3,6:F2}, z: {4,6:F2})", ResourceHelper.GetString("strStatusToolTwoPoints"), ResourceHelper.GetString("strStatusHintTextLabelSecondPoint"), Util.Round(currentPoint.x, 2), Util.Round(currentPoint.y, 2), Util.Round(currentPoint.z, 2));
			}
		}

		private void TextLabelTool_MenuItemClicked(object sender, EventArgs e)
		{
			var menuItem = sender as MenuItem;
			if (menuItem != null)
			{
				// The menu item's index is used as the index into objectsUnderCursor.
				this.targetObject = this.objectsUnderCursor[menuItem.Index] as BaseObject;
			}
		}

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			// On OK, the font object is recreated from the edited text properties.
			if (e.DialogResult == DialogResult.OK)
			{
				this.TextProps.CreateFontObject();
			}
		}
		#endregion

		public TextProperties TextProps
		{
			// Looked up by type in the properties list; the result is null if there is no entry of
			// that type.
			get { return this.propertiesList.GetTypedObject(typeof(TextProperties)) as TextProperties; }
		}

		public ChildTextLabelProperties TextLabelProps
		{
			get { return this.propertiesList.GetTypedObject(typeof(ChildTextLabelProperties)) as ChildTextLabelProperties; }
		}

		/// <summary>
		/// Starts the tool on the active graphic view's document, with the active foil as the
		/// insertion target.
		/// </summary>
		public static void OnTextLabelHowLineClick(IView activeView)
		{
			if (activeView != null && activeView.IsGraphicView && activeView.Document != null)
			{
                var tool = new TextLabelTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strChildTextLabelSingular"));
				activeView.Document.ToolStack.Push(tool, true);
			}
		}

		/// <summary>
		/// Shows the BChildTextLabel settings in a dialog, then notifies whichever tool is on top
		/// of the active document's stack with case 1 and the dialog result. Does nothing if no
		/// such settings exist.
		/// </summary>
		public static void OnTextLabelRightClick(IView activeView)
		{
			var props = Application.BaseProps.FindBasePropertiesList(typeof(BChildTextLabel));	
			if (props == null || props.Count == 0)
			{
				return;
			}
			var eventArgs = new DialogEventArgs();
			eventArgs.DialogResult = props.ShowDialog(Application.MDIWindow);

			var document = Application.ActiveDocument;
			if (document != null)
			{
				var tool = document.ToolStack.Peek();
				if (tool != null)
				{
					tool.OnPropertiesChanged(1, eventArgs);
				}
			}
		}

		/// <summary>
		/// Candidates found at the first point, kept so the menu handler can map the chosen item
		/// back to an object.
		/// </summary>
		private Brivelin.CyCore.Collections.BaseObjectCollList objectsUnderCursor = null;
		private BaseObject targetObject = null;

		/// <summary>
		/// Settings list fetched in the constructor; TextProps and TextLabelProps read from it.
		/// </summary>
		private readonly BasePropertiesCollList propertiesList = null;
	}
}
