#region Using directives

using System.Windows.Forms;
using System.Globalization;		//CultureInfo
using System.Threading;			//Thread
using System.IO;				//Path
using System.Xml.Serialization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;

#endregion Using directives

namespace Brivelin.CyCore.Text
{
	#region TextTool class

	/// <summary>
	/// One-point tool that places a BText at each accepted point and stays active for further
	/// placements.
	/// </summary>
	public class TextTool : ToolOnePoint
	{
		#region Data members

		/// <summary> Contains the properties of the objects inserted by this tool. </summary>
		private readonly TextProperties textProperties;

		/// <summary> The text position. </summary>
		private Vector3 textPos;

		#endregion Data members

		#region Constructors

		/// <summary> Constructs the text tool. </summary>
		/// <remarks> Initializes cursor. </remarks>
		public TextTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// in text editing, we may allow off-plane text position
			this.restrictToWorkingPlane = false;

			// attempt to retrieve existing text properties
			this.textProperties = (TextProperties)Application.BaseProps.FindBaseProperties(typeof(BText), 0);

			// If none found, 
			if (this.textProperties == null)
			{
				// create new text properties
				this.textProperties = new TextProperties(typeof(BText), 0);
			}

			// The cursor passed to the constructor is always replaced by a cross-wire cursor.
			this.cursor = new CursorStandard(this, CursorStandard.CursorType.CrossWire);
		}

		#endregion Constructors

		#region Properties

		/// <summary> Has to give back display workbench relevant ToolProperties. Even when own properties dialog is used, add them to this list.
		/// This ensures that actual properties are used in case of tool cancellation and UpdateWorkbenchHandling processing.
		/// </summary>
		public override BasePropertiesCollList Properties
		{
			get
			{
				// A new list is built on every get, so callers adding to it do not change the
				// tool.
				BasePropertiesCollList propsList = new BasePropertiesCollList();
				propsList.Add(this.textProperties);
				return propsList;
			}
		}

		/// <summary>
		/// Overrides Tool to insert text at the given point.
		/// </summary>
		/// <param name="point">A point in 3-space defining point to insert a text at.</param>
		/// <remarks>Insert text into current task when a point is given.</remarks>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// Get result of base class call -- this should be Tool.Result.Done for this
			Tool.Result r = base.TransferPoint(point);

			// In case of a Done action, insert a text
			if (r == Tool.Result.Done)
			{
				// get the text position
				this.textPos = new Vector3(this.currentPoint);

				// if CONTROL key is pressed, create a text with last properties, don't open dialog box
				if ((Control.ModifierKeys & Keys.Control) != 0)
				{
					// don't allow empty text objects...
					if (this.textProperties.Text != null && this.textProperties.Text.Length > 0)
					{
						// Control-click skips the dialog and reuses the last text and font, but
						// still refuses null or empty text.
						this.InsertText();
					}
				}
				else if (this.textProperties.ShowDialog(Application.MDIWindow) == DialogResult.OK)
				{
					// don't allow empty text objects...
					// user could have typed empty text into the dialog box
					if (this.textProperties.Text != null && this.textProperties.Text.Length > 0)
					{
						// The font object is rebuilt because the dialog may have changed the font
						// settings.
						this.textProperties.CreateFontObject();
						this.InsertText();
					}
				}
			}

			// GoOn is returned even after a placement, so the tool keeps running for the next
			// point.
			return Tool.Result.GoOn;
		}

		/// <summary> Auto-processing of dialog manager results. Called from DialogResultReceived.
		/// Mainly used to reconstruct font in case of TextProperties font descriptor changes.
		/// </summary>
		/// <param name="caseID">The code id specifying the change.</param>
		/// <param name="e">DialogEventArgs giving result of dialog manipulation.</param>
		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			// in case DialogResult was OK
			if (e.DialogResult == DialogResult.OK)
			{
				this.textProperties.CreateFontObject();
			}
		}

		/// <summary> Gets and sets the value of the text position. </summary>
		public Vector3 TextPos
		{
			get
			{
				return this.textPos;
			}
			set
			{
				this.textPos = value;
			}
		}

		/// <summary> Inserts a BText obj into the current document at the text position. </summary>
		private void InsertText()
		{
			// inserts text into the current ViewMap
			bool viewSpecific = this.currentViewMap.ViewMan.PrefersViewSpecific;
			// The view map's preference is passed in, but the text's own IsViewSpecific decides
			// the insertion path.
			BText text = new BText(this.document, this.currentViewMap.View, viewSpecific, this.textPos, this.textProperties);

			if (text.IsViewSpecific)
			{
				// Use the view-specific insertion operation 
				this.document.InsertExclusively(text, this.currentViewMap, this.undoText);
			}
			else
			{
				// Insert the text into the designated foil
				this.document.Insert(text, this.foil, this.undoText);
			}
		}

		#endregion Properties

		#region Static methods

		public static void OnTextHow1Click(IView activeView)
		{
			if (activeView != null && activeView.IsGraphicView && activeView.Document != null)
			{
				// A null cursor is fine here because the constructor always creates its own.
				TextTool tool = new TextTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strText"), null, ExclusiveMode.Exclusive);
				activeView.Document.ToolStack.Push(tool, true);
			}
		}

		public static void OnTextRightClick(IView activeView)
		{
			// Without stored text properties for BText there is nothing to edit, so no dialog is
			// shown.
			TextProperties textProperties = (TextProperties)Application.BaseProps.FindBaseProperties(typeof(BText), 0);
			if (textProperties == null)
				return;

			// Create dialog event args for payload
			DialogEventArgs e = new DialogEventArgs();

			// show the text properties dialog and keep its result
			e.DialogResult = textProperties.ShowDialog(Application.MDIWindow);

			// Active document might have changed?
			Document document = Application.ActiveDocument;

			// if not null, 
			if (document != null)
			{
				// Get the active tool from the current document
				Tool tool = document.ToolStack.Peek();

				// if not null, callback to active tool
				if (tool != null)
				{
					// to modify attributes visual effects
					tool.OnPropertiesChanged(1, e);
				}
			}
		}

		#endregion Static methods
	}

	#endregion TextTool class
}
