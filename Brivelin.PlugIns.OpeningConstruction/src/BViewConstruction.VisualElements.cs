using Brivelin.CyCore;
using Brivelin.PlugIns.OpeningConstruction.Objects;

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
		/// Shows every object of this view anew after the construction's own part of obj was
		/// changed (e.g. a casement's glazing bars): the object takes over the part's values and
		/// the construction is computed again.
		/// </summary>
		public void RepInsertAll(BaseObject obj)
		{
			CasementObject casementObj = obj as CasementObject;
			if (casementObj != null && casementObj.CasementReference != null && casementObj.Casement != null)
				casementObj.Casement.CopyValuesFrom(casementObj.CasementReference);
			UpdateViewPropsFromConstruction(obj);
		}
	}
}
