using Brivelin.CyAEC.Materials;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public abstract partial class AECNcNodeElement
	{
		/// <summary>
		/// Takes over a material of a material list (the roof's materials, as the valley board is
		/// given the roof's); a material that is no AEC material is not taken over.
		/// </summary>
		public void CopyMaterialFrom(IAECMaterial material)
		{
			this.CopyMaterialFrom(material as AECMaterial);
		}
	}
}
