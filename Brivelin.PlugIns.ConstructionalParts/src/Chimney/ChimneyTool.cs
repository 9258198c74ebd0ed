/*
 * Places a chimney at each picked point and shows a preview chimney as the cursor. The constructor
 * takes the shared BaseChimney properties list, adding a default entry if it is empty, and builds
 * an unpositioned preview with these properties. It then registers the preview's coordinate toggle
 * offsets and draws its faces into the cursor. Each picked point gets a new chimney with the
 * preview's properties, shifted by the toggle offset, fitted to the roof and inserted. Confirming
 * the properties dialog rebuilds the preview, its offsets and the cursor. Deactivation disposes
 * the preview.
 */
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Chimney;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CySolid;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Brivelin.PlugIns.ConstructionalParts.Chimney
{
	public class ChimneyTool : ToolOnePoint
	{
		public override BasePropertiesCollList Properties
		{
			get
			{
				// Null once OnDeactivate has disposed the preview.
				return cursoringObject != null ? cursoringObject.Properties : null;
			}
		}

		public ChimneyTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode)
		{
			BasePropertiesCollList baseProperties = Application.BaseProps.FindBasePropertiesList(typeof(BaseChimney), 0u);
			// A default entry keeps the preview and every placed chimney from starting with an
			// empty properties list.
			if (baseProperties.Count == 0)
			{
				baseProperties.Add(new BaseChimneyProperties(true));
			}
			cursoringObject = new BaseChimney(document, null, baseProperties);
			cursoringObject.AddToggleOffsets(toggleOffsets, Modifications.EDITMODS_COORDINATE);
			UpdateCursor();
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			// DisableAllViewMans reports whether it disabled painting, so the finally block
			// re-enables only in that case, also after a logged failure.
			bool viewManEnables = document.DisableAllViewMans(
				ViewManEnableToggleFlags.VIEWMAN_ENABLE_PAINT);
			try
			{
				// Example: a pick at (2,3,0) with ToggleOffset (0.5,0,0) places the chimney at
				// (2.5,3,0).
				currentPoint = currentPoint + ToggleOffset;
				BaseChimney baseChimney = new BaseChimney(document, currentPoint, cursoringObject.Properties);
				baseChimney.AssignWithRoof();
				document.Insert(baseChimney, foil, undoText);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				if (viewManEnables)
				{
					document.EnableAllViewMans(true);
				}
			}
			// RESULT_CONTINUE is returned whether or not the insert succeeded.
			return Result.RESULT_CONTINUE;
		}

		public override void OnDeactivate(Result result)
		{
			base.OnDeactivate(result);
			if (cursoringObject != null)
			{
				cursoringObject.Dispose();
				cursoringObject = null;
			}
		}

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			if (e.DialogResult == DialogResult.OK)
			{
				cursoringObject.ApplyDataToObject(Properties);
				// Offsets from the old properties are cleared first, so they are not added a
				// second time.
				ResetToggleOffsets();
				cursoringObject.AddToggleOffsets(toggleOffsets, Modifications.EDITMODS_COORDINATE);
				UpdateCursor();
			}
		}

		protected void UpdateCursor()
		{
			CursorStandard cursorStandard = cursor as CursorStandard;
			if (cursorStandard != null)
			{
				// With no cursor shape, only the preview object and its face outlines are drawn.
				cursorStandard.TypeOfCursor = CursorStandard.CursorType.CURSOR_NONE;
				cursorStandard.Lines3DClear();
				cursorStandard.Cursor3D = cursoringObject.GetVisualizationObject();
				foreach (Solid solid in cursoringObject.Solids)
				{
					Poly3ExList polys = solid.FacesPolys();
					cursorStandard.Lines3DAddPolys(polys);
				}
			}
		}

		protected BaseChimney cursoringObject;
	}
}
