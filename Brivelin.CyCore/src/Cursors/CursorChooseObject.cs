using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
	/// <summary>
	/// Defines a cursor to mark another object.
	/// </summary>
	public class CursorChooseObject : CursorStandard
	{
		/// <summary>Center of bouding box, drawn in 3D view only</summary>
		private readonly Vector3 center3D=new Vector3();
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="tool">Tool, must be of type <see cref="ToolChooseObject"/>.</param>
		public CursorChooseObject(Tool tool) : base(tool,CursorType.None)
		{
			if (tool==null)
			{
				throw new BaseArgumentNullException("tool");
			}

			lineWidth=2;
			lineColor=Color.Green;

			ToolChooseObject toolCO=tool as ToolChooseObject;
			if (toolCO!=null && toolCO.SimplifiedRepresentation)
			{
				// Only the simplified representation gets a 3D cursor here; otherwise visuObject
				// stays as set by the base class.
				CreateDefaultCursor3D();
				
				//For performance improvement later: since we drag the cursor around in most cases the object under the cursor and our
				//holding cylinder will be detected, but we don't want that, so ignore it in detection routines.
				toolCO.DetectionArgs.IgnoreNode=visuObject;
			}
		}
		
		#region CursorStandard overrides
		/// <see cref="Cursor.Draw"/>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			ToolChooseObject tool=Tool as ToolChooseObject;
			if (tool!=null && tool.ViewMapLines.ContainsKey(viewMap))
			{
				// The tool's per-view lines replace the current lines and are already in world
				// coordinates, hence the zero point passed to the base draw.
				Lines3DClear();
				Line3List linesVM=tool.ViewMapLines[viewMap];
				lines3D.AddRange(linesVM);
			}

			base.Draw(graphics,viewMap,Vector3.zeroVector);
		}
		/// <see cref="Cursor.Draw3D"/>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			// The 3D cursor is always drawn at the stored center, ignoring the mouse position.
			base.Draw3D(viewMap,center3D);
		}
		#endregion

		/// <summary>
		/// Returns the item's center. Needed for correct positioning while the cylinder is being drawn.
		/// </summary>
		public Vector3 Pos3D
		{
			get
			{
				return center3D;
			}
		}

		/// <summary>
		/// Updates bounding box axes for 3D visualization of this cursor.
		/// </summary>
		public void UpdateBounds3D()
		{
			if (visuObject==null)
			{
				return;
			}

			visuObject.Lines3D.Clear();
			visuFaces.ClearGeometry();
			
			ToolChooseObject tool=Tool as ToolChooseObject;
			if (tool!=null)
			{
				BConstructionalElement element=tool.CurrentObject as BConstructionalElement;
				if (element!=null)
				{
					// The element origin is the fallback center; solid providers override it
					// below.
					center3D.CopyValuesFrom(element.Transformation.Matrix.Origin);		//draw cylinder axis from here
					
					ISolidCursorProvider solidCursorProvider=element as ISolidCursorProvider;
					if (solidCursorProvider!=null)
					{
						Solid solid=solidCursorProvider.CreateSolid();
						IBounds bounds=solid.GetBounds();
						center3D.CopyValuesFrom(bounds.SphereCenter);
						// Lowered by half the box height so the cylinder axis starts at the bottom
						// of the bounds; for example, a sphere center z of 3 and a box height of 2
						// give z 2.
						center3D.z-=0.5*bounds.BoxHeight;
						DrawSolid3D(solid);
						// The solid is disposed right after drawing; an exception before this line
						// would leave it undisposed.
						solid.Dispose();
					}
					else
					{
						ISceneNode visu=element.GetVisualizationObject();
						if (visu!=null && !visu.WorldBounds.Empty)
						{
							DrawBoundingBox3D(visu.WorldBounds);
						}
					}
				}
			}
		}
	}
}
