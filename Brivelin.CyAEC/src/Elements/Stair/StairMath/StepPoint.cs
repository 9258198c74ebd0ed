using System;
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
	/// <summary>
	/// Where a riser line meets a stair curve: the point, its length along the curve, the number
	/// of its riser and the going along the curve to the next riser (0 at the last).
	/// </summary>
	public class StepPoint
	{
		public Vector3 mKoord;
		public double mDistance;
		public double mGoing;
		public int mStepNum;

		public StepPoint(Vector3 koord, double distance)
		{
			mKoord = koord;
			mDistance = distance;
		}

		/// <summary>Height of the riser's foot.</summary>
		public double Z
		{
			get { return mKoord.z; }
		}
	}

	public class StepPointCollection : List<StepPoint>
	{
	}
}
