using System;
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
			if (height <= 0.0 || length <= 0.0 || double.IsNaN(height) || double.IsNaN(length))
				return false;
			int bestSteps = 0;
			double bestDeviation = double.MaxValue;
			// The pace falls as the risers grow in number, so the search ends below MinPace.
			for (int n = 2; n <= MaxRisers; n++)
			{
				double pace = 2.0 * height / n + length / (n - 1);
				if (pace < MinPace)
					break;
				if (pace > MaxPace || height / n > MaxRiser || length / (n - 1) < MinGoing)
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
			going = length / (bestSteps - 1);
			return true;
		}
	}
}
