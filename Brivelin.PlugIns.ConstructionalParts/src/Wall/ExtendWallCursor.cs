/*
 * Previews how an existing wall would be extended, with the tool's Wall supplying the actual
 * outline and 3D geometry. The cursor holds two point objects that it only reads; their
 * coordinates are changed through the CurrentWallPoint1 and CurrentWallPoint2 properties. Draw and
 * Draw3D both build a line between them and hand it to the wall. Nothing is drawn while the tool
 * has no wall.
 */
#region Imports

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

#endregion

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{	
	public class ExtendWallCursor : Cursor
	{
		#region Svars
		
		/// <summary>
		/// Created once and never replaced; their coordinates are changed in place through the
		/// properties below.
		/// </summary>
		private readonly Vector3 currentWallPoint1;
		private readonly Vector3 currentWallPoint2;
		
		private readonly Guid guid;
		
		#endregion
		#region ctor

		public ExtendWallCursor(Tool Tool) : base(Tool)
		{
			currentWallPoint1 = new Vector3 ();
			currentWallPoint2 = new Vector3 ();
			
			guid = Guid.NewGuid();
		}
		
		#endregion
		#region private Functions

		private void Draw3DNode(
			ExtendWallTool tool, 
			Vector3 start, 
			Vector3 current)
		{
			// Get or create ISceneNode
			IGeometryNode iNode;
			
			if (Cursor3D != null)
			{
				iNode = Cursor3D as IGeometryNode;

				if (iNode == null)
				{
					return;
				}

				iNode.ClearGeometry ();
			}
			else
			{
				iNode = SceneManager.CreateGeometryNode ();
				iNode.GUID = guid;
			}
			
			// End if both points are near equal
			if (start.NearEqual (current))
			{
				Cursor3D = null;
				return;
			}

			Line3 nearestLine = new Line3 (start, current);
			
			// The wall fills the node itself; only when it reports success does the node become
			// the 3D cursor.
			if (tool.Wall.AddCursor3D (nearestLine, iNode))
			{
				// Apply ISceneNode
				Cursor3D = iNode;
			}
		}
		
		#endregion
		#region public Functions (Cursor)

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			if (Tool is ExtendWallTool tool && tool.Wall != null)
			{
				// Nothing is drawn while the point still coincides with the wall's start point.
				if (tool.WallStartPoint.NearEqual(point))
				{
					return;
				}
				
				Line3 cline = new Line3(currentWallPoint1,currentWallPoint2); 

				// Clear Lines3D
				Lines3D.Clear();
				
				Poly3ExList list = tool.Wall.CursorPolys(cline, viewMap);
				
				// A null result from the wall leaves Lines3D empty, so only the base drawing
				// remains.
				if (list != null)
				{
					Lines3DAddPolys(list);
				}
				
				base.Draw(graphics, viewMap, new Vector3());
			}
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			if (Tool is ExtendWallTool tool && tool.Wall != null)
			{
				Vector2 start = new Vector2(currentWallPoint1);
				Vector2 current = new Vector2(currentWallPoint2);
	
				// Both ends are flattened onto the wall's lower level before the node is built.
				Draw3DNode(
					tool, 
					new Vector3(start.x, start.y, tool.Wall.LowerLevel), 
					new Vector3(current.x, current.y, tool.Wall.LowerLevel));
				
				if (Cursor3D != null)
				{
					Vector3 pos = Cursor3D.GetWorldPosition();
					pos.z = tool.Wall.LowerLevel;
					
					base.Draw3D(viewMap, pos);
				}
			}
		}
		#endregion

		public Vector3 CurrentWallPoint1
		{
			get
			{
				return currentWallPoint1;
			}
		}

		public Vector3 CurrentWallPoint2
		{
			get
			{
				return currentWallPoint2;
			}
		}
	}
}
