using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
	/// <summary>
	/// The computing model of a stair flight: how the height and the walking line are divided
	/// into steps.
	/// </summary>
	public class StaircaseBase
	{
		/// <summary>Two risers and one going make one pace (step rule): 0.63 m at best.</summary>
		public const double OptimumPace = 0.63;

		/// <summary>The smallest pace the step rule allows.</summary>
		public const double MinPace = 0.59;

		/// <summary>The largest pace the step rule allows.</summary>
		public const double MaxPace = 0.65;

		/// <summary>The highest riser a flight may have.</summary>
		public const double MaxRiser = 0.21;

		/// <summary>The shortest going a flight may have.</summary>
		public const double MinGoing = 0.21;

		/// <summary>The most risers a flight is divided into.</summary>
		public const int MaxRisers = 500;

		/// <summary>
		/// Divides a flight of the given height and walking-line length into steps by the step
		/// rule: of the numbers of risers whose pace (two risers and one going, the goings being
		/// one fewer than the risers) lies within MinPace and MaxPace, with risers no higher than
		/// MaxRiser and goings no shorter than MinGoing, the one with the pace nearest to
		/// OptimumPace. False, and the values left as they were, when no number of risers keeps
		/// the flight within the rule.
		/// </summary>
		/// <param name="height">The height of the flight.</param>
		/// <param name="length">The length of the walking line from the first to the last riser.</param>
		/// <param name="steps">The number of risers.</param>
		/// <param name="riser">The height of a riser.</param>
		/// <param name="going">The going of a tread.</param>
		public static bool ComputeOptimumRiseToRunRatio(double height, double length, ref int steps, ref double riser, ref double going)
		{
			return ComputeOptimumRiseToRunRatio(height, length, 0, ref steps, ref riser, ref going);
		}

		/// <summary>
		/// The step rule for a stair whose flights are broken by landings: each landing takes the
		/// place of one tread, so the length of the flights is divided into goings one fewer than
		/// the risers, less one for each landing.
		/// </summary>
		public static bool ComputeOptimumRiseToRunRatio(double height, double length, int landings, ref int steps, ref double riser, ref double going)
		{
			if (height <= 0.0 || length <= 0.0 || double.IsNaN(height) || double.IsNaN(length))
				return false;
			int bestSteps = 0;
			double bestDeviation = double.MaxValue;
			// The pace falls as the risers grow in number, so the search ends below MinPace.
			for (int n = 2 + landings; n <= MaxRisers; n++)
			{
				double pace = 2.0 * height / n + length / (n - 1 - landings);
				if (pace < MinPace)
					break;
				if (pace > MaxPace || height / n > MaxRiser || length / (n - 1 - landings) < MinGoing)
					continue;
				double deviation = Math.Abs(pace - OptimumPace);
				if (deviation < bestDeviation)
				{
					bestDeviation = deviation;
					bestSteps = n;
				}
			}
			if (bestSteps == 0)
				return false;
			steps = bestSteps;
			riser = height / bestSteps;
			going = length / (bestSteps - 1 - landings);
			return true;
		}

		#region Model

		/// <summary>The properties the model computes with (a stair's own, or a copy).</summary>
		public BaseStairProperties mProps;

		private StairCurve curveWalkingLine;
		private StairCurve curveBorderLeft;
		private StairCurve curveBorderRight;
		private List<CurveBaseEle> flights;

		public StaircaseBase(BaseStairProperties props)
		{
			if (props == null)
				throw new BaseArgumentNullException("props");
			mProps = props;
		}

		public StairCurve CurveWalkingLine
		{
			get { return curveWalkingLine; }
		}

		public StairCurve CurveBorderLeft
		{
			get { return curveBorderLeft; }
		}

		public StairCurve CurveBorderRight
		{
			get { return curveBorderRight; }
		}

		/// <summary>
		/// The walking-line elements the steps lie on; null until Compute has divided the stair.
		/// </summary>
		public List<CurveBaseEle> Flights
		{
			get { return flights; }
		}

		public bool CreateCurves(bool walkingLine, bool borders)
		{
			return CreateCurves(walkingLine, borders, false);
		}

		/// <summary>
		/// Builds the walking line and the two borders from the input polygon, which gives the
		/// line named by the input mode (left border, walking line or right border, looking up the
		/// stair). False when the polygon has no length, or, when strict, when one of its
		/// segments is shorter than the shortest going.
		/// </summary>
		public virtual bool CreateCurves(bool walkingLine, bool borders, bool strict)
		{
			Vector2List input = new Vector2List();
			foreach (Vector3 p in mProps.InputPolygon.Points)
			{
				if (input.Count == 0 || Distance(input[input.Count - 1], new Vector2(p)) > 1e-6)
					input.Add(new Vector2(p));
			}
			if (input.Count < 2)
				return false;
			if (strict)
			{
				for (int i = 1; i < input.Count; i++)
				{
					if (Distance(input[i - 1], input[i]) < MinGoing)
						return false;
				}
			}
			double w = mProps.StairWidth;
			// Offsets to the right of the input line of the walking line and the borders.
			double shift = mProps.InputMode == eStairSide.AllLeft ? 0.0 : mProps.InputMode == eStairSide.AllRight ? -w : -w / 2.0;
			curveBorderLeft = new StairCurve(Offset(input, shift));
			curveWalkingLine = new StairCurve(Offset(input, shift + w / 2.0));
			curveBorderRight = new StairCurve(Offset(input, shift + w));
			flights = null;
			return curveWalkingLine.Lenght > 0.0;
		}

		/// <summary>
		/// Divides the stair into steps: the given number of risers (by the step rule when it is
		/// 0), spread evenly over the height, and their riser lines spread evenly over the walking
		/// line, each crossing the borders at the same part of the corner-to-corner segment.
		/// False when the stair cannot be divided.
		/// </summary>
		public virtual bool Compute()
		{
			if (curveWalkingLine == null && !CreateCurves(true, true))
				return false;
			double length = curveWalkingLine.Lenght;
			double height = mProps.StairHeight;
			int steps = mProps.StairSteps;
			double riser = 0.0, going = 0.0;
			if (steps < 2)
			{
				if (!ComputeOptimumRiseToRunRatio(height, length, ref steps, ref riser, ref going))
					return false;
			}
			else
			{
				riser = height / steps;
				going = length / (steps - 1);
			}
			mProps.StairLength = length;
			mProps.StairSteps = steps;
			mProps.StepHeight = riser;
			mProps.Going = going;

			curveWalkingLine.Stairs.Clear();
			curveBorderLeft.Stairs.Clear();
			curveBorderRight.Stairs.Clear();
			for (int i = 0; i < steps; i++)
			{
				double x = Math.Min(i * going, length);
				int k = curveWalkingLine.Elements.IndexOf(curveWalkingLine.GetElement(x));
				CurveBaseEle ele = curveWalkingLine.Elements[k];
				double t = ele.GetElemLenght() > 0.0 ? (x - ele.StartX) / ele.GetElemLenght() : 0.0;
				double z = mProps.LevelStart + i * riser;
				curveWalkingLine.Stairs.Add(PointAt(curveWalkingLine, k, t, z));
				curveBorderLeft.Stairs.Add(PointAt(curveBorderLeft, k, t, z));
				curveBorderRight.Stairs.Add(PointAt(curveBorderRight, k, t, z));
			}
			NumberSteps(curveWalkingLine);
			NumberSteps(curveBorderLeft);
			NumberSteps(curveBorderRight);
			flights = new List<CurveBaseEle>(curveWalkingLine.Elements);
			return true;
		}

		/// <summary>The walking-line elements the steps of a computed stair lie on.</summary>
		protected void SetFlights(List<CurveBaseEle> elements)
		{
			flights = new List<CurveBaseEle>(elements);
		}

		/// <summary>
		/// The treads of the computed stair, one fewer than the risers; null before Compute.
		/// </summary>
		public StairStepBaseCollection GetSteps(StairStepBase template)
		{
			if (flights == null)
				return null;
			StairStepBaseCollection steps = new StairStepBaseCollection();
			for (int i = 0; i + 1 < curveWalkingLine.CntSteps; i++)
				steps.Add(new StairStepBase(this, i));
			return steps;
		}

		/// <summary>The number of risers of the stair.</summary>
		public int GetCntGoings()
		{
			return mProps.StairSteps;
		}

		/// <summary>
		/// Lengthens the stair by delta along its walking line, at its start (change type 0), by
		/// half at either end (1) or at its end (2; also -1), and divides it anew by the step rule.
		/// </summary>
		public bool ChangeStairLenght(double delta, int changeType)
		{
			if (!Lengthen(delta, changeType))
				return false;
			mProps.StairSteps = 0;
			return Compute();
		}

		/// <summary>
		/// Gives the stair the going val with its number of risers kept; the walking line is
		/// lengthened or shortened as the change type says (see ChangeStairLenght).
		/// </summary>
		public bool ChangeGoing(double val, int changeType)
		{
			if (val < MinGoing || mProps.StairSteps < 2)
				return false;
			if (!CreateCurves(true, true))
				return false;
			int steps = mProps.StairSteps;
			if (!Lengthen(val * (steps - 1) - curveWalkingLine.Lenght, changeType))
				return false;
			mProps.StairSteps = steps;
			return Compute();
		}

		/// <summary>
		/// Adds delta risers to the stair. Ramps and rotated stairs keep their going and change
		/// their length as the change type says; the others keep their length.
		/// </summary>
		public bool ChangeCntSteps(int delta, int changeType)
		{
			if (!CreateCurves(true, true))
				return false;
			int steps = mProps.StairSteps + delta;
			if (steps < 2)
				return false;
			if (changeType >= 0 && mProps.Going > 0.0)
			{
				if (!Lengthen(mProps.Going * (steps - 1) - curveWalkingLine.Lenght, changeType))
					return false;
			}
			mProps.StairSteps = steps;
			return Compute();
		}

		/// <summary>
		/// Moves the first or last point of the input polygon (or both by half) along its segment
		/// so that the walking line grows by delta.
		/// </summary>
		private bool Lengthen(double delta, int changeType)
		{
			Vector3List pts = mProps.InputPolygon.Points;
			if (pts.Count < 2)
				return false;
			double atStart = changeType == 0 ? delta : changeType == 1 ? delta / 2.0 : 0.0;
			double atEnd = delta - atStart;
			if (!MoveEnd(pts, 0, 1, atStart) || !MoveEnd(pts, pts.Count - 1, pts.Count - 2, atEnd))
				return false;
			return CreateCurves(true, true);
		}

		private static bool MoveEnd(Vector3List pts, int end, int next, double delta)
		{
			Vector3 a = pts[end];
			Vector3 b = pts[next];
			double len = Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
			if (len + delta <= 1e-6)
				return false;
			double f = (len + delta) / len;
			pts[end] = new Vector3(b.x + (a.x - b.x) * f, b.y + (a.y - b.y) * f, a.z);
			return true;
		}

		/// <summary>
		/// Numbers the riser points of the curve and gives each the going along the curve to the
		/// next one; the goings of a border differ from the walking line's where it winds.
		/// </summary>
		protected static void NumberSteps(StairCurve curve)
		{
			StepPointCollection points = curve.Stairs;
			for (int i = 0; i < points.Count; i++)
			{
				points[i].mStepNum = i;
				points[i].mGoing = i + 1 < points.Count ? points[i + 1].mDistance - points[i].mDistance : 0.0;
			}
		}

		private static StepPoint PointAt(StairCurve curve, int k, double t, double z)
		{
			CurveBaseEle ele = curve.Elements[Math.Min(k, curve.Elements.Count - 1)];
			Vector2 p = new Vector2();
			ele.GetPositionXY(ele.StartX + t * ele.GetElemLenght(), ref p);
			return new StepPoint(new Vector3(p.x, p.y, z), ele.StartX + t * ele.GetElemLenght());
		}

		private static double Distance(Vector2 a, Vector2 b)
		{
			return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		/// <summary>
		/// The polyline moved by d to the right of its direction, corners mitred.
		/// </summary>
		internal static Vector2List Offset(Vector2List points, double d)
		{
			int n = points.Count;
			double[] nx = new double[n - 1], ny = new double[n - 1];
			for (int i = 0; i < n - 1; i++)
			{
				double len = Distance(points[i], points[i + 1]);
				nx[i] = (points[i + 1].y - points[i].y) / len;
				ny[i] = -(points[i + 1].x - points[i].x) / len;
			}
			Vector2List result = new Vector2List();
			for (int i = 0; i < n; i++)
			{
				double ox, oy;
				if (i == 0 || i == n - 1)
				{
					int s = i == 0 ? 0 : n - 2;
					ox = nx[s];
					oy = ny[s];
				}
				else
				{
					// The mitre: the sum of the two normals, stretched to reach both offset lines.
					double mx = nx[i - 1] + nx[i], my = ny[i - 1] + ny[i];
					double dot = mx * nx[i] + my * ny[i];
					if (Math.Abs(dot) < 1e-9)
					{
						ox = nx[i];
						oy = ny[i];
					}
					else
					{
						ox = mx / dot;
						oy = my / dot;
					}
				}
				result.Add(new Vector2(points[i].x + ox * d, points[i].y + oy * d));
			}
			return result;
		}

		#endregion
	}
}
