using System;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// The materials of an element, indexed by its parts' material indices.
	/// </summary>
	[Serializable]
	public class AECMaterialList : TypedList<IAECMaterial>
	{
		public AECMaterialList()
		{
		}

		/// <summary>
		/// A list of copies of the materials.
		/// </summary>
		public AECMaterialList Copy()
		{
			AECMaterialList copy = new AECMaterialList();
			foreach (IAECMaterial material in this)
				copy.Add((IAECMaterial) material.Clone());
			return copy;
		}
	
		/// <summary>
		/// Gives the list scene materials of its own (copies of the shared ones) when own is
		/// true, so that changes to them reach no other element.
		/// </summary>
		public void InstantiateVisuMaterials(bool own)
		{
			if (!own)
				return;
			foreach (IAECMaterial material in this)
				material.CloneVisuMaterial();
		}
	}
}
