namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Description IDs for Unit.SetPresentationDescription that present values metric: the default
	/// description (ID 0) of a unit, whose precision is its DecimalPlaces.
	/// </summary>
	public static class UnitPrecision
	{
		public const int Metric = 0;
		public const int MetricPercent = Metric;
	}
}
