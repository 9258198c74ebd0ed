using Brivelin.CyCore;

namespace Brivelin.PlugIns.OpeningConstruction
{
	public partial class BViewConstruction
	{
		/// <summary>
		/// Creates the construction's objects (raster, frame, bars, casements, parameters) in
		/// this view.
		/// </summary>
		public void CreateVisualElements()
		{
			CreateObjectsFromViewProps();
		}

		/// <summary>
		/// Builds the construction anew from the objects of this view after obj changed, and
		/// shows every object with the recomputed geometry.
		/// </summary>
		public void RepInsertAll(BaseObject obj)
		{
			CreateConstructionFromViewProps();
			UpdateViewPropsFromConstruction(obj);
		}
	}
}
