/*
 * Previews parallel copies of a line or polygon element while the copy-parallel tool runs. Update
 * rebuilds the shared segment list in view-manager coordinates from the tool options, and Draw
 * paints that list after the base cursor. The preview only changes when Update is called. Update
 * clears the list first, so a non-2D view, missing options or an unsupported element type leaves
 * nothing extra drawn.
 */
using System.Collections.Generic;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	public class CursorCopyParallel : Cursor
	{
		private readonly BaseObject original;
		/// <summary>
		/// Preview segments in view-manager coordinates, rebuilt from scratch on every Update.
		/// </summary>
		private readonly Line2List list = new Line2List();

		public CursorCopyParallel(Tool tool, BaseObject baseObject) : base(tool)
		{
			if(baseObject == null)
				throw new BaseArgumentNullException("baseObject");

			original = baseObject;
		}

		#region overrides
		/// <summary>
		/// See <seealso cref="Cursor.Draw3D(IViewMapGeo,Vector3)"/>.
		/// </summary>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			//nothing here
		}

		/// <summary>
		/// See <see cref="Cursor.Draw(System.Drawing.Graphics,IViewMapGeo,Vector3)"/>.
		/// </summary>
		public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap,
								  Vector3 point)
		{
			base.Draw (graphics, viewMap, point);
			DrawViewManLines2D(graphics, viewMap, Vector3.zeroVector, list); 
		}
		#endregion //overrides

		#region methods
		public void Update(ViewMan viewMan, ToolCopyParallelOptions options)
		{	
			list.Clear();

			ViewMan2D viewMan2D = viewMan as ViewMan2D;

			if(viewMan2D == null || options == null)
				return;

			BaseLine bLine = original as BaseLine;

			if(bLine != null)
			{
				// Endpoints are converted to view-manager coordinates, so the offsets are measured
				// in the 2D view plane.
				Line2 curLine = new Line2(new Vector2(viewMan2D.WCtoViewManC(bLine.StartPoint)), 
										  new Vector2(viewMan2D.WCtoViewManC(bLine.EndPoint)));

				// Each offset is absolute from the original, and each step adds Distance plus a
				// growing increase. With Distance 10 and IncreaseDistance 2, copies lie at 10, 22
				// and 36.
				double distance = options.Distance;
				for(int i = 0; i < options.NumberOfCopies; i++)
				{
					Line2 line = curLine.CreateParallel(distance);
					list.Add(line);

					distance += options.Distance + ((i+1)*options.IncreaseDistance);
				}
			}
			else
			{
				BasePoly bPoly = original as BasePoly;

				if(bPoly != null)
				{
					Poly2 curPoly = new Poly2(viewMan2D.WCtoViewManC(bPoly.Polygon));

					double distance = options.Distance;
					for(int i = 0; i < options.NumberOfCopies; i++)
					{
						// Each copy starts from a fresh clone, so earlier moves do not accumulate.
						Poly2 newPoly = (Poly2)curPoly.Clone();
					
						// A copy whose edges cannot be moved is skipped, but the distance still
						// advances for the next copy.
						if(newPoly.MoveEdgesParallel(distance))
							list.AddRange(newPoly.GetEdges());
                    
						distance += options.Distance + ((i+1)*options.IncreaseDistance);
					}
				}
			}
		}
		#endregion //methods
	}
}
