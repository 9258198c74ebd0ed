/*
 * Lets the user place a roof window on a roof crease by clicking. Initialize builds a template
 * window from the shared base-property list, optionally sized from a scene file, and makes it the
 * cursor object. UpdateCursor then shows either a prohibited cursor or the window's opening
 * outlines turned to the crease orientation. TransferPoint clones the template into the document
 * at the clicked point. UpdateCursor3D and TransferPoint rely on the cursor and cursoringObject
 * that Initialize sets, so Initialize has to run first.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.RoofConstruction.Openings
{
	public class RoofWindowTool : RoofElementTool, IFileBasedTool
	{
		public RoofWindowTool(Document doc, BFoil foil)
			: base(doc, foil, ResourceHelper.GetString("strRoofWindow"), null, Tool.ExclusiveMode.None, 1)
		{
		}

		public void Initialize(string fileName)
		{
			// Gets the shared property list for BaseRoofWindow and adds a default property set if
			// it is empty, so the template window below always has properties.
			BasePropertiesCollList objectProperties = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseRoofWindow), 0);
			if (objectProperties.Count == 0)
			{
				objectProperties.Add(new BaseRoofWindowProperties());
			}
			if (!(string.IsNullOrEmpty(fileName)))
			{
				BaseRoofWindowProperties tmpRoofWindowProperties = (objectProperties.GetTypedObject(typeof(BaseRoofWindowProperties)) as BaseRoofWindowProperties);
				if (tmpRoofWindowProperties != null)
				{
					tmpRoofWindowProperties.ObjectFile = fileName;

					// The file is loaded as a scene node only to measure it: the x extent becomes
					// Width and the z extent becomes Height.
					ISceneNode tmpSceneNode = SceneManager.LoadSceneNode(fileName);
					if (tmpSceneNode != null)
					{
						Vector3 tmpExtends = tmpSceneNode.GetWorldExtends();
						// Size is taken only when both the x and z extents are non-zero, so a flat
						// or empty model keeps the existing size.
						if ((tmpExtends != null) && (!Util.NearZero(tmpExtends.x)) && (!Util.NearZero(tmpExtends.z)))
						{
							tmpRoofWindowProperties.Width = Util.Round(tmpExtends.x, 4);
							tmpRoofWindowProperties.Height = Util.Round(tmpExtends.z, 4);
						}
					}
				}
			}
			BaseRoofWindow tmpBaseRoofWindow = new BaseRoofWindow(document, null, null, Vector3.zeroVector, (System.Collections.IList)objectProperties, true);
			// Crease auto-validation stays off on this cursor template; only the clone inserted in
			// TransferPoint turns it on.
			tmpBaseRoofWindow.AutoValidateRoofCrease = false;
			cursoringObject = tmpBaseRoofWindow;
			tmpBaseRoofWindow.AddToggleOffsets(toggleOffsets, Modifications.Position);
			RoofWindowCursor windowCursor = new RoofWindowCursor(this);
			windowCursor.Cursor3D = tmpBaseRoofWindow.GetVisualizationObject();
			cursor = windowCursor;
			UpdateCursor(null);
		}

		protected override void UpdateCursor(IViewMapGeo viewMap)
		{
			RoofWindowCursor windowCursor = cursor as RoofWindowCursor;
			if (windowCursor == null)
			{
				return;
			}
			// The outlines are cleared when there is no crease under the pointer or the position
			// is invalid. The form cursor becomes No only when a crease exists but the position is
			// invalid.
			if ((InsertionRoofCrease == null) || (!ValidPosition))
			{
				windowCursor.Lines3DClear();
				windowCursor.TypeOfCursor = CyCore.Cursors.CursorStandard.CursorType.Prohibited;

				if (InsertionRoofCrease != null)
				{
					FormCursor = Cursors.No;
				}
				else
				{
					FormCursor = Cursors.Default;
				}

				return;
			}
			BaseRoofWindow tmpRoofWindow = cursoringObject as BaseRoofWindow;
			if (tmpRoofWindow == null)
			{
				return;
			}

			FormCursor = Cursors.Default;

			Poly3ExList tmpOpeningPolys = tmpRoofWindow.GetOpeningPolys();
			if (tmpOpeningPolys != null)
			{
				// Rotates about the origin, first around X by RefNormalRotationXY and then around
				// Z by RefNormalRotationZ. The order matters, because the two rotations do not
				// commute.
				tmpOpeningPolys.Rotate(Vector3.zeroVector, Vector3.unitX, tmpRoofWindow.RefNormalRotationXY);
				tmpOpeningPolys.Rotate(Vector3.zeroVector, Vector3.unitZ, tmpRoofWindow.RefNormalRotationZ);
			}
			windowCursor.TypeOfCursor = CyCore.Cursors.CursorStandard.CursorType.Constructive;

			windowCursor.Lines3DClear();
			if (tmpOpeningPolys != null)
			{
				windowCursor.Lines3DAddPolys(tmpOpeningPolys);
			}
		}

		protected override void UpdateCursor3D()
		{
			cursor.Cursor3D = cursoringObject.GetVisualizationObject();
		}

		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// Uses the same check as the cursor, so a click at an invalid spot inserts nothing and
			// the tool keeps running.
			if ((InsertionRoofCrease == null) || (!ValidPosition))
			{
				return Result.Continue;
			}
			// invokeActivate records whether the view managers must be re-enabled in the finally
			// block.
			bool invokeActivate = document.DisableAllViewMans( ViewManEnableToggleFlags.DetectorState) ;
			AECRoofElement removedRoof = null;
			try
			{
				// Inserts a clone, so the template stays the cursor object for further placements.
				BaseRoofWindow tmpRoofWindow = cursoringObject.Clone() as BaseRoofWindow;
				if (tmpRoofWindow == null)
				{
					return Result.Failed;
				}
				tmpRoofWindow.SetInsertionParent(null);
				tmpRoofWindow.AutoValidateRoofCrease = true;

				removedRoof = InsertionRoofCrease.ParentRoofElement;
				// Takes the parent roof out of the view managers while the child is added. The
				// finally block puts it back even if insertion throws.
				document.ViewManRemove(removedRoof, false);

				// The transformation is rebuilt from scratch: reset, rotate about Z, then move to
				// currentPoint plus ToggleOffset.
				tmpRoofWindow.Transformation.Reset();
				tmpRoofWindow.Transformation.RotateZ(tmpRoofWindow.RefNormalRotationZ);

				tmpRoofWindow.Transformation.Move(currentPoint + ToggleOffset);
				InsertionRoofCrease.ParentRoofElement.AddChildElement(tmpRoofWindow, false);

				document.Insert(tmpRoofWindow, InsertionRoofCrease.ParentRoofElement.Foil, undoText);
			}
			catch(Exception e)
			{
				// Errors are only logged, and the tool still returns Continue.
				Logging.Log(this, e );
			}
			finally
			{
				if(removedRoof != null)
					document.ViewManInsert(removedRoof, false);
				if(invokeActivate)
					 document.EnableAllViewMans(true);
			}
			return Result.Continue;
		}
	}
}
