using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Xunit;

namespace Tests.Quantities
{
	/// <summary>
	/// The roof quantities that the quantities pane and the survey list: the area of the sloped
	/// surfaces and the length of each kind of edge, shared edges counted once.
	/// </summary>
	public class RoofQuantityTests
	{
		[Fact]
		public void AHipRoofsAreaIsSlopedAndItsEdgesAreCountedOnceByKind()
		{
			Tests.CyAEC.ProgramStart.NewDocument();
			Vector3List points = new Vector3List();
			points.Add(new Vector3(0, 0, 0));
			points.Add(new Vector3(0, 6, 0));
			points.Add(new Vector3(10, 6, 0));
			points.Add(new Vector3(10, 0, 0));
			BaseRoof roof = new BaseRoof(null, null, new Poly3(points, true), new RoofStyleProperties(typeof(BaseRoof), 0));
			Assert.True(roof.RebuildSurfaces(true));

			// 45 degrees over the 11 x 7 outline of the eaves (0.5 overhang).
			Assert.Equal(77 * Math.Sqrt(2), roof.GetAreaResult().Area, 6);
			Assert.Equal(36.0, roof.GetLength(RoofLengthType.Eave), 6);
			Assert.Equal(36.0, roof.GetLength(RoofLengthType.Outline), 6);
			Assert.Equal(4.0, roof.GetLength(RoofLengthType.Ridge), 6);
			Assert.Equal(4 * 3.5 * Math.Sqrt(3), roof.GetLength(RoofLengthType.Hip), 6);
			Assert.Equal(0.0, roof.GetLength(RoofLengthType.Valley), 6);
			Assert.Equal(40 + 14 * Math.Sqrt(3), roof.GetLength(), 6);
		}
	}
}
