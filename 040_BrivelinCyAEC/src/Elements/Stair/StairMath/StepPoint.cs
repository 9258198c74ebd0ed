using System;
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
	/// <summary>
	/// Where a riser line meets a stair curve: the point and its length along the curve.
	/// </summary>
	public class StepPoint
	{
		public Vector3 mKoord;
		public double mX;

		public StepPoint(Vector3 koord, double x)
		{
			mKoord = koord;
			mX = x;
		}
	}

	public class StepPointCollection : List<StepPoint>
	{
	}
}
