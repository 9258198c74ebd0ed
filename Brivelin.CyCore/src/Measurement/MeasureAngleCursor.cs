using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Measurement;
using Brivelin.CyGUI;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Measurement
{
	/// <summary>
	/// Cursor for measuring angles
	/// </summary>
	class MeasureAngleCursor : CursorAngle
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public MeasureAngleCursor(Tool tool) : base(tool) { }

		#region Public Interface

		/// <summary>
		/// The fixed rendering method
		/// </summary>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			// This is the XOR preview of an angle measurement. The first three picks use the base
			// angle cursor, and after that the placed angle is dragged with the mouse.
			if (graphics == null || viewMap == null || point == null)
			{
				return;
			}
			// check if the mouse moved to another view
			if (!ReferenceEquals(viewMap, tool.StartViewMap))
			{
				return;
			}

			// check if its the angle tool and see if we're done with the points
			MeasureAngleTool toolAngle = tool as MeasureAngleTool;
			if (toolAngle != null)
			{
				// Fewer than three points means the angle is not defined yet.
				if (toolAngle.Points.Count < 3)
				{
					base.Draw(graphics, viewMap, point);
					return;
				}

				// Get the viewMan here to save some CPU time
				ViewMap2D viewMap2D = viewMap as ViewMap2D;
				if (viewMap2D == null) return;
				ViewMan2D viewMan = viewMap2D.ViewMan2D;
				if (viewMan == null) return;

				Line2 l1 = null;
				Line2 l2 = null;
				double angle = 0;

				// The text is drawn after this block, once the XOR drawing surface has been
				// released.
				using (Cursor.GdiXorDrawing gdi = new Cursor.GdiXorDrawing(graphics, lineWidth, lineColor))
				{
					// only draw if view is a 2d one
					BView2D view2D = viewMap2D.ViewFoil as BView2D;
					if (view2D != null)
					{
						// draw display vectors at the properly transformed positions
						Vector2 mouseVDPos = viewMap2D.VD(point);
						// just do the conversions of v2ds
						Point mouseVMCPos = viewMap2D.ViewManCtoDC(mouseVDPos);

						// get the lines which describe the measurement
						Line3 line1 = new Line3(toolAngle.Points[2], toolAngle.Points[0]);
						Line3 line2 = new Line3(toolAngle.Points[1], toolAngle.Points[0]);

						// check if we need the unscaled angle of the foils (section view)
						ViewManSection vms = viewMap2D.ViewMan as ViewManSection;
						if (vms != null)
						{
							Line3 l3_1 = new Line3(line2);
							Line3 l3_2 = new Line3(line1);

							// In section views the angle is measured in untransformed coordinates,
							// so the preview shows the foil's unscaled angle.
							l3_1.Transform(vms.Transform.Inverse());
							l3_2.Transform(vms.Transform.Inverse());

							angle = -(l3_1.Angle - l3_2.Angle);
						}
						else
						{
							angle = -(line2.Angle - line1.Angle);
						}

						// bring non-empty lines to a length of 1.5 viewManC units
						if (line1.Length > 0.0)
							line1.Extend(-(line1.Length - 1.5), 0.0);
						if (line2.Length > 0.0)
							line2.Extend(-(line2.Length - 1.5), 0.0);

						// apply the new alignment of endpoints just to the display points
						Vector2 endpoint2VDPos = viewMap2D.VD(line2.p2);


						// The mouse offset relative to the legs is stored on the tool, and the
						// fourth point of the measurement takes it over.
						toolAngle.Offset = line1.p2 - toolAngle.Points[0] + (point - line1.p1) - (line1.p2 - line1.p1);

						Point endpoint2VMDCPos = viewMap2D.ViewManCtoDC(endpoint2VDPos);

						// The leg start points are converted through VD like the other display points.
						Vector2 l1p1VD = viewMap2D.VD(line1.p1);
						Point l1Pos = viewMap2D.ViewManCtoDC(l1p1VD);

						Vector2 l2p1VD = viewMap2D.VD(line2.p1);
						Point l2Pos = viewMap2D.ViewManCtoDC(l2p1VD);

						Point origin_absTo_l1 = endpoint2VMDCPos - (Size)l1Pos;
						Point relMPos2OField = new Point(mouseVMCPos.X - l1Pos.X, mouseVMCPos.Y - l1Pos.Y);
						// The whole preview is shifted so its vertex follows the mouse.
						Point originOffset = relMPos2OField - (Size)origin_absTo_l1;

						gdi.DrawLine(
							new Point(endpoint2VMDCPos.X + originOffset.X,
								endpoint2VMDCPos.Y + originOffset.Y),
							new Point(l1Pos.X + originOffset.X,
								l1Pos.Y + originOffset.Y));
						gdi.DrawLine(
							new Point(endpoint2VMDCPos.X + originOffset.X,
								endpoint2VMDCPos.Y + originOffset.Y),
							new Point(l2Pos.X + originOffset.X,
								l2Pos.Y + originOffset.Y));

						l1 = new Line2(
							new Vector2(endpoint2VMDCPos.X + originOffset.X,
							endpoint2VMDCPos.Y + originOffset.Y),
							new Vector2(l1Pos.X + originOffset.X,
							l1Pos.Y + originOffset.Y));
						l2 = new Line2(
							new Vector2(endpoint2VMDCPos.X + originOffset.X,
							endpoint2VMDCPos.Y + originOffset.Y),
							new Vector2(l2Pos.X + originOffset.X,
							l2Pos.Y + originOffset.Y));
					}
				}

				// end of using - desktop surface got released
				if (l1 != null) DrawAngleText(graphics, l2, l1, angle);
			}
		}



		#endregion
	}
}
