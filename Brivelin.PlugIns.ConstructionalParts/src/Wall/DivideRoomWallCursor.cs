/*
 * Draws the preview of a divide room wall while the second point is being placed with
 * DivideRoomWallTool. Draw traces two vertical rectangles between the tool's StartPoint and the
 * cursor point into Lines3D, and stores both points in lastPoint and startPoint. Draw3D reuses
 * those stored points to build a geometry node with the same two faces. Neither method draws
 * anything until the tool holds a first point (Count above zero).
 */
#region Imports

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

#endregion

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{	
	public class DivideRoomWallCursor : Cursor
	{
		#region Svars
		
		/// <summary>
		/// Copy of the tool's StartPoint, taken on every Draw call; Draw3D sets it itself only
		/// while it is still null.
		/// </summary>
		private Vector3 lastPoint;
		/// <summary>
		/// Copy of the current cursor point, taken in Draw, and so the moving end of the previewed
		/// wall.
		/// </summary>
		private Vector3 startPoint;
		/// <summary>
		/// Identifier given to the geometry node created in Draw3DNode; it stays the same for the
		/// lifetime of this cursor.
		/// </summary>
		private Guid guid;
		
		#endregion
		#region ctor

		public DivideRoomWallCursor(Tool Tool) : base(Tool)
		{
			lastPoint = null;
			startPoint = null;
			
			guid = Guid.NewGuid();
		}

		#endregion
		#region private Functions

		private void Draw2D(
			GdiXorDrawing e, 
			IViewMapGeo mapGeo, 
			DivideRoomWallTool tool, 
			Vector2 start, 
			Vector2 current)
		{
		}

		private void Draw3DNode(
			DivideRoomWallTool tool, 
			Vector3 start, 
			Vector3 current)
		{
			// Init base variables
			double level = start.z;
			// Height is measured up to the story top, so the preview top stays there whatever the
			// start z is: story level 0, story height 2.8 and a start z of 0.5 give 2.3, with the
			// top still at 2.8.
			double height = tool.StoryLevel + tool.StoryHeight - level;
			IGeometryNode iNode;
			
			// Get or create ISceneNode
			if (Cursor3D != null)
			{
				iNode = Cursor3D as IGeometryNode;

				if (iNode == null)
				{
					// An existing 3D cursor of another node kind is left untouched and nothing is
					// drawn.
					return;
				}
				
				// Clearing the existing node instead of creating a new one keeps a single node per
				// cursor across repeated calls.
				iNode.ClearGeometry();
			}
			else
			{
				iNode = SceneManager.CreateGeometryNode();
				iNode.GUID = guid;
			}
			
			// End if both points are near equal
			if (start.NearEqual(current))
			{
				// A zero-length segment removes the 3D cursor; a node just created above is
				// dropped without being assigned.
				Cursor3D = null;
				return;
			}

			// Every vertex of both faces gets this same default-constructed normal.
			Vector2 normal = new Vector2();
			iNode.AddVertex(start.x, start.y, level, normal.x, normal.y);
			iNode.AddVertex(current.x, current.y, level, normal.x, normal.y);
			iNode.AddVertex(current.x, current.y, level + height, normal.x, normal.y);
			iNode.AddVertex(start.x, start.y, level + height, normal.x, normal.y);
			iNode.AddFace();

			// The same rectangle again with its vertices in reverse order, giving a face for each
			// winding direction.
			iNode.AddVertex(current.x, current.y, level, normal.x, normal.y);
			iNode.AddVertex(start.x, start.y, level, normal.x, normal.y);
			iNode.AddVertex(start.x, start.y, level + height, normal.x, normal.y);
			iNode.AddVertex(current.x, current.y, level + height, normal.x, normal.y);
			iNode.AddFace();
			
			// Apply ISceneNode
			Cursor3D = iNode;
		}

		#endregion
		#region public Functions (Cursor)

		public override void Draw(Graphics graphics, IViewMapGeo viewMap , Vector3 point)
		{
			if (Tool is DivideRoomWallTool tool)
			{
				// A Count of zero means no first point has been placed, so there is no segment to
				// preview.
				if (tool.Count <= 0)
				{
					return;
				}

				double level = point.z;
				// Unlike Draw3DNode, the outline height is the full story height added on top of
				// the cursor's z.
				double height = tool.StoryHeight;
	
				// Get First Point
				lastPoint = new Vector3(tool.StartPoint);
	
				// Get Second Point
				startPoint = new Vector3(point);
	
				// Compare both Points
				if (lastPoint.NearEqual(startPoint))
				{
					return;
				}
				
				// Clear Lines3D
				Lines3D.Clear();
				
				Poly3 poly = new Poly3();

				poly.Points.Add(new Vector3(lastPoint.x, lastPoint.y, level));
				poly.Points.Add(new Vector3(startPoint.x, startPoint.y, level));
				poly.Points.Add(new Vector3(startPoint.x, startPoint.y, level + height));
				poly.Points.Add(new Vector3(lastPoint.x, lastPoint.y, level + height));

				Lines3DAddPoly(poly);

				poly = new Poly3();
	
				poly.Points.Add(new Vector3(startPoint.x, startPoint.y, level));
				poly.Points.Add(new Vector3(lastPoint.x, lastPoint.y, level));
				poly.Points.Add(new Vector3(lastPoint.x, lastPoint.y, level + height));
				poly.Points.Add(new Vector3(startPoint.x, startPoint.y, level + height));
				
				Lines3DAddPoly(poly);
				
				base.Draw(graphics, viewMap, new Vector3());
			}
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			if (Tool is DivideRoomWallTool tool && tool.Count > 0)
			{
				// Draw3D can run before any Draw call has stored the points; only then are they
				// taken directly from the tool and the given point.
				if (lastPoint == null)
				{
					lastPoint = new Vector3(tool.StartPoint);
				}
	
				if (startPoint == null)
				{
					startPoint = new Vector3(point);
				}
	
				// Converting to Vector2 drops z, so both ends are placed at the cursor's z below.
				Vector2 start = new Vector2(lastPoint);
				Vector2 current = new Vector2(startPoint);
	
				Draw3DNode(
					tool, 
					new Vector3(start.x, start.y, point.z), 
					new Vector3(current.x, current.y, point.z));
				
				if (Cursor3D != null)
				{
					Vector3 pos = Cursor3D.GetWorldPosition();
					// The node's world position is passed on with its z replaced by the cursor
					// level.
					pos.z = point.z;
					
					base.Draw3D(viewMap, pos);
				}
			}
		}

		#endregion
	}
}
