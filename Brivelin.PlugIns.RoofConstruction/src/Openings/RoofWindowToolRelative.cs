/*
 * A two-phase variant of the roof window tool. The first click takes the crease surface under the
 * pointer and pushes a nested relative-point tool on the tool stack. That tool gets the surface as
 * its reference polygon and the outlines of the crease's existing windows as lines. Once step is
 * 1, the next point goes to the base tool, and step then drops back to 0.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.Relative;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.RoofConstruction.Openings
{
	public class RoofWindowToolRelative : RoofWindowTool
	{
		/// <summary>
		/// 0 means the tool is waiting for a roof surface; 1 means a surface was chosen and the
		/// next point places the window.
		/// </summary>
		private int step = 0;

		public RoofWindowToolRelative(Document doc, BFoil foil)
			: base(doc, foil)
		{
		}

		public override void OnActivate()
		{
			step = 0;
			base.OnActivate ();
		}

		public override void OnDataReceived(Tool.Result result)
		{
			// Success from the nested tool advances to the placement step before the base handles
			// the result.
			if (result == Tool.Result.Success)
			{
				step = 1;
			}
			base.OnDataReceived(result);
		}

		protected override Result TransferPoint(Vector3 point)
		{
			if (step < 1)
			{
				Poly3 tmpSurface = InsertionRoofCreaseSurface;
				if (tmpSurface != null)
				{
					Poly3Ex tmpRefPoly = new Poly3Ex();
					tmpRefPoly.AddContour(tmpSurface);

					NestToolPointRelativeTo newTool = new NestToolPointRelativeTo(this, Document, Foil, "Punkt relativ zu", null, tmpRefPoly);
					RoofCrease tmpRoof = InsertionRoofCrease;
					if ((tmpRoof != null) && (tmpRoof.RoofWindowList != null))
					{
						Matrix34 RefPlane = newTool.ReferencePlaneMatrix;
                        foreach ( BaseOpening tmpOpening in tmpRoof.RoofWindowList )
						{
							BaseRoofWindow tmpWindow = (BaseRoofWindow)tmpOpening;
							// The window origin is mapped into reference-plane coordinates. A
							// rectangle of half width and half height is built there and mapped
							// back to world. For example, width 0.8 and height 1.2 at plane point
							// (2,3) give x from 1.6 to 2.4 and y from 2.4 to 3.6.
							Vector3 windowPos = newTool.ReferencePlaneMatrixInvers.MultPoint(tmpWindow.Transformation.Matrix.Origin);
							double rX = tmpWindow.Width / 2.0;
							double rZ = tmpWindow.Height / 2.0;
							Poly3 tmpOuterPoly = new Poly3();
							Vector3 winBL = new Vector3(windowPos.x-rX, windowPos.y-rZ, 0.0);
							Vector3 winBR = new Vector3(windowPos.x+rX, windowPos.y-rZ, 0.0);
							Vector3 winTR = new Vector3(windowPos.x+rX, windowPos.y+rZ, 0.0);
							Vector3 winTL = new Vector3(windowPos.x-rX, windowPos.y+rZ, 0.0);
							tmpOuterPoly.Points.Add(RefPlane.MultPoint(winBL));
							tmpOuterPoly.Points.Add(RefPlane.MultPoint(winBR));
							tmpOuterPoly.Points.Add(RefPlane.MultPoint(winTR));
							tmpOuterPoly.Points.Add(RefPlane.MultPoint(winTL));

							for (int pIdx = 0; pIdx < tmpOuterPoly.Points.Count; pIdx++)
							{
								// The modulo joins the last corner to the first, giving four
								// closed edges per window.
								int pIdx2 = (pIdx + 1) % tmpOuterPoly.Points.Count;
								Line3 tmpLine = new Line3();
								tmpLine.p1.CopyValuesFrom(tmpOuterPoly.Points[pIdx]);
								tmpLine.p2.CopyValuesFrom(tmpOuterPoly.Points[pIdx2]);
								newTool.OutsideLines.Add(tmpLine);
							}
						}
					}
					Document.ToolStack.Push(newTool, true);
					step = 1;
					return Result.Continue;
				}
				else
				{
					// With no crease surface under the click, the tool cancels.
					return Result.Cancel;
				}
			}
			else
			{
				// After a placement point the step resets, so the next click starts again with
				// surface selection.
				step = 0;
			}
			return base.TransferPoint (point);
		}

		public override void SetStatusbarText()
		{
            if (step < 1)
            {
                Application.StatusbarText = "Dachfläche auswählen";
            }
            else
            {
                base.SetStatusbarText();
            }
		}

		public int Step
		{
			get { return step; }
		}
	}
}
