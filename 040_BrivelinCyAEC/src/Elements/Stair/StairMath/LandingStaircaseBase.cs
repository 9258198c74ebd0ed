using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
	/// <summary>
	/// The model of a stair with landings: a landing at every inner corner of its walking line,
	/// each at the height the steps before it reach.
	/// </summary>
	public class LandingStaircaseBase : StaircaseBase
	{
		private readonly eStairType landingType;

		public LandingStaircaseBase(BaseStairProperties props, eStairType landingType)
			: base(props)
		{
			this.landingType = landingType;
		}

		public eStairType LandingType
		{
			get { return landingType; }
		}

		public override bool Compute()
		{
			if (!base.Compute())
				return false;
			foreach (CurveBaseEle ele in CurveWalkingLine.Elements)
			{
				if (ele.NextChainLink == null)
					break;
				int reached = 0;
				foreach (StepPoint s in CurveWalkingLine.Stairs)
				{
					if (s.mX <= ele.EndX + 1e-9)
						reached++;
				}
				Vector2 dir = new Vector2(ele.End.x - ele.Start.x, ele.End.y - ele.Start.y);
				ele.Tag = new LandingElement(ele.End, dir, mProps.LevelStart + reached * mProps.StepHeight);
			}
			return true;
		}
	}
}
