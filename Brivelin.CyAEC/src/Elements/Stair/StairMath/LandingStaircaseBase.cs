using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
	/// <summary>
	/// The model of a stair with landings: a landing at every inner corner of its walking line,
	/// as deep as the stair is wide, each at the height the steps before it reach. The flights
	/// between them are straight, their risers square to the flight.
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

		/// <summary>
		/// Divides the flights between the landings into steps: one riser height for the whole
		/// stair (by the step rule when no number of risers is given, a landing taking the place
		/// of one tread), the treads shared out among the flights by their lengths, each flight
		/// divided evenly. False when a flight has no length left beside its landings or the
		/// stair cannot be divided.
		/// </summary>
		public override bool Compute()
		{
			if (CurveWalkingLine == null && !CreateCurves(true, true))
				return false;
			StairCurve walk = CurveWalkingLine;
			int flightCount = walk.Elements.Count;
			int landings = flightCount - 1;
			double half = mProps.StairWidth / 2.0;
			double[] flight = new double[flightCount];
			double flights = 0.0;
			for (int j = 0; j < flightCount; j++)
			{
				flight[j] = walk.Elements[j].GetElemLenght() - (j > 0 ? half : 0.0) - (j < landings ? half : 0.0);
				if (flight[j] <= 1e-6)
					return false;
				flights += flight[j];
			}
			double height = mProps.StairHeight;
			int steps = mProps.StairSteps;
			double riser = 0.0, going = 0.0;
			if (steps < 2)
			{
				if (!ComputeOptimumRiseToRunRatio(height, flights, landings, ref steps, ref riser, ref going))
					return false;
			}
			else
			{
				riser = height / steps;
				going = flights / (steps - 1 - landings);
			}
			int treads = steps - 1 - landings;
			if (treads < flightCount)
				return false;
			// Each flight gets its share of the treads, at least one; what rounding leaves over
			// goes to the longest flight.
			int[] share = new int[flightCount];
			int given = 0, longest = 0;
			for (int j = 0; j < flightCount; j++)
			{
				share[j] = Math.Max(1, (int)Math.Round(treads * flight[j] / flights));
				given += share[j];
				if (flight[j] > flight[longest])
					longest = j;
			}
			share[longest] += treads - given;
			if (share[longest] < 1)
				return false;
			mProps.StairLength = walk.Lenght;
			mProps.StairSteps = steps;
			mProps.StepHeight = riser;
			mProps.Going = flights / treads;

			walk.Stairs.Clear();
			CurveBorderLeft.Stairs.Clear();
			CurveBorderRight.Stairs.Clear();
			int riserIndex = 0;
			for (int j = 0; j < flightCount; j++)
			{
				CurveBaseEle ele = walk.Elements[j];
				double start = ele.StartX + (j > 0 ? half : 0.0);
				double g = flight[j] / share[j];
				for (int i = 0; i <= share[j]; i++, riserIndex++)
				{
					Vector2 p = new Vector2();
					ele.GetPositionXY(start + i * g, ref p);
					double z = mProps.LevelStart + riserIndex * riser;
					walk.Stairs.Add(new StepPoint(new Vector3(p.x, p.y, z), start + i * g));
					// The riser line is square to the flight: the border points lie half the
					// stair's width to either side.
					double len = ele.GetElemLenght();
					double nx = (ele.End.y - ele.Start.y) / len, ny = -(ele.End.x - ele.Start.x) / len;
					CurveBorderLeft.Stairs.Add(OnBorder(CurveBorderLeft, j, p.x - nx * half, p.y - ny * half, z));
					CurveBorderRight.Stairs.Add(OnBorder(CurveBorderRight, j, p.x + nx * half, p.y + ny * half, z));
				}
			}
			NumberSteps(walk);
			NumberSteps(CurveBorderLeft);
			NumberSteps(CurveBorderRight);
			foreach (CurveBaseEle ele in walk.Elements)
			{
				if (ele.NextChainLink == null)
					break;
				int reached = 0;
				foreach (StepPoint s in walk.Stairs)
				{
					if (s.mDistance <= ele.EndX + 1e-9)
						reached++;
				}
				Vector2 dir = new Vector2(ele.End.x - ele.Start.x, ele.End.y - ele.Start.y);
				ele.Tag = new LandingElement(ele.End, dir, mProps.LevelStart + reached * mProps.StepHeight);
			}
			SetFlights(walk.Elements);
			return true;
		}

		/// <summary>
		/// The riser point (x, y) on the border, with its length along the border measured on the
		/// border's element k.
		/// </summary>
		private static StepPoint OnBorder(StairCurve border, int k, double x, double y, double z)
		{
			CurveBaseEle ele = border.Elements[Math.Min(k, border.Elements.Count - 1)];
			double len = ele.GetElemLenght();
			double along = len > 0.0 ? ((x - ele.Start.x) * (ele.End.x - ele.Start.x) + (y - ele.Start.y) * (ele.End.y - ele.Start.y)) / len : 0.0;
			return new StepPoint(new Vector3(x, y, z), ele.StartX + along);
		}
	}
}
