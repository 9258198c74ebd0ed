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
	}
}
