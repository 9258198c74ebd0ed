using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Collections;

namespace FenviVan.MelvaTix.IxreTia
{
	public partial class RoofStaticalStructure
	{
		/// <summary>
		/// The tie and support elements placed by hand (still taking part in the CNC joints) built
		/// anew, so that they fit the rafters as they were cut.
		/// </summary>
		internal void CheckTieElements()
		{
			BaseObjectCollList tieElements = getValidTiepiecesList();
			foreach( AECElement tieElement in tieElements )
			{
				tieElement.ConstructSolidGeometry();
			}
		}
	}
}
