namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	using System;
	using System.Windows.Forms;
	using System.IO;
	using Brivelin.CyCore;
	using Brivelin.CyCore.Collections;
	using Application = Brivelin.CyCore.Application;
	using Brivelin.CyCore.Tools;
	using Brivelin.CyCore.Cursors;
	using Brivelin.PrilaZo;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Collections;
	using Brivelin.CyVisu.Public;
	using Brivelin.CyAEC.Elements;
	using Brivelin.CyAEC.Elements.Roof;
	using Brivelin.CyAEC.Elements.RoofPanels;
	using ResourceHelper = Brivelin.PlugIns.RoofConstruction.ResourceHelper;

	/// <summary>
	/// <para>Tool used to create a new solar panel. Inherits from a standard tool.</para>
	/// </summary>
	public class SolarPanelTool : RoofElementTool, IFileBasedTool
	{
		#region INSTANCE CONSTRUCTION

		/// <summary>Create new solar panel tool.</summary>
		public SolarPanelTool(Document doc, BFoil foil) :
			base(doc, foil, ResourceHelper.GetString("strSolarPanel"), null, ExclusiveMode.Standard, 1) {}

		#endregion

		#region INITIALIZE AND UPDATE

		/// <summary>Initialize values in an associated file.</summary>
		public void Initialize(string fileName)
		{
			// Initialize the object properties
			BasePropertiesCollList objProps = Application.BaseProps.FindBasePropertiesList(
				typeof(BaseSolarPanel), 0);
			// Seed an empty properties list so there is always a solar panel properties entry to
			// fill and hand to the panel.
			if(objProps.Count == 0) {
				objProps.Add(new BaseSolarPanelProperties());
			}
			BaseSolarPanelProperties props = objProps.GetTypedObject(typeof(BaseSolarPanelProperties))
				as BaseSolarPanelProperties;
			if(props == null)
				return;

			// Get filename
			bool getSizeFromVisu = true;
			if(String.IsNullOrEmpty(fileName)) {
				fileName = props.ObjectFile;
				// Without a new file, the size is read from the model only while width and height
				// are both still 1, so sizes the user already set are kept.
				getSizeFromVisu = Util.NearEqual(props.Width, 1) && Util.NearEqual(props.Height, 1);
			}
			else
				props.ObjectFile = fileName;

			// Try to load the 3D for the owner
			if(!String.IsNullOrEmpty(fileName)) {
				if(File.Exists(fileName)) {
					ISceneNode sn = SceneManager.LoadSceneNode(fileName);
					if(sn != null) {
						Vector3 extends = sn.GetWorldExtends();
						// A zero X or Z extent gives no usable footprint, so the stored size is
						// left as it was rather than set to zero.
						if(getSizeFromVisu && extends != null && !Util.NearZero(extends.x) && !Util.NearZero(extends.z)) {
							// Extents are rounded to 4 decimals, e.g. 1.65432 becomes 1.6543.
							props.Width = Util.Round(extends.x, 4);
							props.Height = Util.Round(extends.y, 4);
							props.Depth = Util.Round(extends.z, 4);
						}

						// Read the chunk and use it for the variables
						BaseRoofPanelContour chunk = BaseRoofPanel.ReadRoofPanelChunkFromSceneNode(sn);
						if(chunk != null) {
							props.PanelType = chunk.PanelType;
							props.PeakPower = chunk.PeakPower;
							props.PositionType = chunk.PositionType;
						}
						// This runs even without a panel chunk, so file details are refreshed
						// whenever the model loads.
						props.UpdateObjectFileInfoFromSceneNode(sn);

						// Finally dispose the scene
						SceneManager.DisposeSceneNode(sn);
					}
				}
			}

			// Create the solar panel
			BaseSolarPanel panel = new BaseSolarPanel(document, null, null, Vector3.zeroVector, objProps,
				true);
			// The cursor panel skips crease validation while it follows the mouse; only the
			// inserted clone turns it back on.
			panel.AutoValidateRoofCrease = false;

			// Add the offsets and start the plan cursor
			cursoringObject = panel;
			// Toggle offsets are added before the cursor is built so the first cursor update
			// already sees them.
			panel.AddToggleOffsets(toggleOffsets);
			SolarPanelCursor panelCursor = new SolarPanelCursor(this);
			panelCursor.Cursor3D = panel.GetVisualizationObject();
			cursor = panelCursor;

			// Update the cursor
			UpdateCursor(null);
		}

		/// <summary>Update the cursor.</summary>
		protected override void UpdateCursor(IViewMapGeo viewMap)
		{
			// Get the solar panel cursor
			SolarPanelCursor panelCursor = cursor as SolarPanelCursor;
			if(panelCursor == null)
				return;

			// Do the update for an invalid position
			if(InsertionRoofCrease == null || !ValidPosition) {
				panelCursor.Lines3DClear();
				panelCursor.TypeOfCursor = CursorStandard.CursorType.Disabled;
				if(InsertionRoofCrease != null) {
					FormCursor = Cursors.No;
				}
				else
					FormCursor = Cursors.Default;
				return;
			}
			BaseSolarPanel panel = cursoringObject as BaseSolarPanel;
			if(panel == null)
				return;

			// Do the update for a valid position
			FormCursor = Cursors.Default;
			Poly3ExList positionPolys = panel.GetOpeningPolys();
			if(positionPolys != null) {
				// The opening outline is rotated about X first and then about Z; swapping the two
				// gives a different outline on a pitched roof.
				positionPolys.Rotate(Vector3.zeroVector, Vector3.unitX, panel.RefNormalRotationXY);
				positionPolys.Rotate(Vector3.zeroVector, Vector3.unitZ, panel.RefNormalRotationZ);
			}
			panelCursor.TypeOfCursor = CursorStandard.CursorType.Normal;
			panelCursor.Lines3DClear();
			if(positionPolys != null)
				panelCursor.Lines3DAddPolys(positionPolys);
		}

		// Update the cursor
		protected override void UpdateCursor3D()
		{
			// Refreshes the 3D cursor from the panel so it shows the panel's current state.
			cursor.Cursor3D = cursoringObject.GetVisualizationObject();
		}

		#endregion

		#region INPUT HANDLING

		// Transfer a point to this tool
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// The base call runs first because it sets the crease, position check and current
			// point used below.
			base.TransferPoint(point);
			if(InsertionRoofCrease == null || !ValidPosition) {
				return Tool.Result.OK;
			}

			// Insert a new solar panel object
			bool savedUpdating = document.DisableAllViewMans(ViewManEnableToggleFlags.HandleWindows);
			AECRoofElement removedRoof = null;
			try {
				// A clone is inserted so the cursor panel stays in place for the next click.
				BaseSolarPanel clonedPanel = cursoringObject.Clone() as BaseSolarPanel;
				if(clonedPanel == null) {
					return Tool.Result.ERROR;
				}
				// The clone is detached from any insertion parent before it is added to the roof.
				clonedPanel.SetInsertionParent(null);
				clonedPanel.AutoValidateRoofCrease = true;

				// Remove the roof from the display
				removedRoof = InsertionRoofCrease.ParentRoofElement;
				document.ViewManRemove(removedRoof, false);

				// Prepare the roof panel for insertion
				clonedPanel.Transformation.Reset();
				// The transform is rebuilt from scratch: reset, rotate about Z, then move, so the
				// rotation does not shift the insertion point.
				clonedPanel.Transformation.RotateZ(clonedPanel.RefNormalRotationZ);
				clonedPanel.Transformation.Move(currentPoint + ToggleOffset);

				// Insert it into the structure
				InsertionRoofCrease.ParentRoofElement.AddChildElement(clonedPanel);
				// The child link is made before the document insert, which records the step under
				// the undo text.
				document.Insert(clonedPanel, InsertionRoofCrease.ParentRoofElement.Foil, undoText);
			}
			catch(BaseUserException userException) {
				// A user exception is shown to the user; the tool still returns OK so it stays
				// active.
				MessageBox.Show(userException.LocalizedUserMessage, undoText,
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch(Exception exc) {
				Logging.Log(this, exc);
			}
			finally
			{
				// Display the roof again and clean up
				if(removedRoof != null) {
					document.ViewManInsert(removedRoof, false);
				}
				// Re-enabling only what was disabled keeps an outer caller's own disable in place.
				if(savedUpdating) {
					document.EnableAllViewMans(true);
				}
			}
			return Tool.Result.OK;
		}

		#endregion
	}
}
