using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.GeoTools;
using Xunit;

namespace Tests.CyAEC.Roof
{
	public class RafterDivisionTests
	{
		// A 4 m field with rafters 0.1 wide at about 0.75 m, an edge rafter at each end.
		private static ParamDivideVariable Field()
		{
			ParamDivideVariable divider = new ParamDivideVariable();
			divider.mStartPos = 0.0;
			divider.mEndPos = 4.0;
			divider.AxisMeasure = 0.75;
			return divider;
		}

		[Fact]
		public void RaftersAreSpreadEvenlyNoWiderThanTheWantedSpacing()
		{
			DoubleCollection axes = Field().GetAxisDists();

			// The edge rafters lie flush with the field (axes 0.05 in); the 3.9 m between them
			// take 6 equal spaces of 0.65.
			Assert.Equal(7, axes.Count);
			for (int i = 0; i < axes.Count; i++)
				Assert.Equal(0.05 + i * 0.65, axes[i].Value, 9);
		}

		[Fact]
		public void FieldNarrowerThanARafterKeepsOnlyTheEdgeRafter()
		{
			ParamDivideVariable divider = Field();
			divider.mEndPos = 0.15;
			DoubleCollection axes = divider.GetAxisDists();
			Assert.Equal(1, axes.Count);
			Assert.Equal(0.05, axes[0].Value, 9);
		}

		[Fact]
		public void RafterAxesAreClippedToTheRoofSurface()
		{
			// A hip end: the rafters run up the triangle (0,0) (4,0) (2,2) in its own plane.
			CyRoofSurface surface = new CyRoofSurface();
			surface.Closed = true;
			surface.Points.Add(new Vector3(0, 0, 0));
			surface.Points.Add(new Vector3(4, 0, 0));
			surface.Points.Add(new Vector3(2, 2, 0));
			Poly3List surfaces = new Poly3List();
			surfaces.Add(surface);

			Line3List lines = Field().GetBeamAxisList(new Matrix34(), surfaces);

			Assert.Equal(7, lines.Count);
			foreach (Line3 line in lines)
			{
				// Each rafter ends on the hip: as long as the triangle is high where it stands.
				double x = line.p1.x;
				Assert.Equal(Math.Min(x, 4 - x), line.Length, 6);
				// The rafter stands on the support: its axis runs its height (0.2) above it.
				Assert.Equal(0.2, line.p1.z, 9);
			}
		}
	
		private static Poly3 Rect(double x1, double y1, double x2, double y2)
		{
			Poly3 rect = new Poly3();
			rect.Closed = true;
			rect.Points.Add(new Vector3(x1, y1, 0));
			rect.Points.Add(new Vector3(x2, y1, 0));
			rect.Points.Add(new Vector3(x2, y2, 0));
			rect.Points.Add(new Vector3(x1, y2, 0));
			return rect;
		}

		[Fact]
		public void RafterAxesStopAtRoofWindowOpenings()
		{
			// Two overlapping openings in a 4 x 3 surface count as one (1.5..2.5 by 1..2.2).
			Poly3List holes = new Poly3List();
			holes.Add(Rect(1.5, 1.0, 2.5, 2.0));
			holes.Add(Rect(1.8, 1.5, 2.2, 2.2));
			RayXYZArray rays = new RayXYZArray();
			rays.Add(new RayXYZ(false, new Vector3(0.5, 0, 0), new Vector3(0, 1, 0)));
			rays.Add(new RayXYZ(false, new Vector3(2.0, 0, 0), new Vector3(0, 1, 0)));

			RayXYZArray clipped = AxisClipping.ClippAxisList(rays, Rect(0, 0, 4, 3), holes);

			// The rafter beside the openings runs through; the one under them is cut into the part
			// below (0..1) and the part above (2.2..3).
			Assert.Equal(3, clipped.Rays.Count);
			double[] lengths = new double[3];
			for (int i = 0; i < 3; i++)
				lengths[i] = ((RayXYZ)clipped.Rays[i]).Dir.Length;
			Array.Sort(lengths);
			Assert.Equal(0.8, lengths[0], 6);
			Assert.Equal(1.0, lengths[1], 6);
			Assert.Equal(3.0, lengths[2], 6);
		}
	}
}
