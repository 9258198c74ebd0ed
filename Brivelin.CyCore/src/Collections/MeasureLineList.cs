namespace Brivelin.CyCore.Collections
{
	/// <summary>The dimension lines of a measure.</summary>
	public class MeasureLineList : UniqueList<Brivelin.CyCore.Measurement.BMeasureLine> { }
}
