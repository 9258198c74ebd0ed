namespace Brivelin.CySolid
{
	/// <summary>
	/// Settings of Solid.Dissect, which splits a complex solid into simple primitives for
	/// quantity surveys.
	/// </summary>
	public class DissectionSettings
	{
		/// <summary>Whether solids are dissected at all.</summary>
		public bool Enabled { get; set; } = true;

		/// <summary>Parts smaller than this volume are not dissected further.</summary>
		public double MinDissectionVolume { get; set; } = 1e-6;

		/// <summary>Split coordinates closer than this count as one.</summary>
		public double SplitMarkTolerance { get; set; } = 1e-4;

		/// <summary>Above this number of parts, merging parts back together is not tried.</summary>
		public int OptimzationMaxElements { get; set; } = 100;

		/// <summary>The most merge passes made over the parts.</summary>
		public int OptimzationMaxIterations { get; set; } = 10;
	}
}
