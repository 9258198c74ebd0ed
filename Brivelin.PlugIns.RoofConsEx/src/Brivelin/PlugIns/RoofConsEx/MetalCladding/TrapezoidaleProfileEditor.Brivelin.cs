namespace Brivelin.PlugIns.RoofConsEx.MetalCladding
{
	partial class TrapezoidaleProfileEditor
	{
	}
}
