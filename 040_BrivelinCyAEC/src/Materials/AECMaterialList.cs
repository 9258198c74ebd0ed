using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// The materials of an element, one per part (e.g. base and top of the terrain).
	/// </summary>
	[Serializable]
	public class AECMaterialList : List<AECMaterial>
	{
		public AECMaterialList()
		{
		}

		/// <summary>
		/// A list holding copies of the materials of the other.
		/// </summary>
		public AECMaterialList Copy()
		{
			AECMaterialList copy = new AECMaterialList();
			foreach (AECMaterial material in this)
				copy.Add((AECMaterial) material.Clone());
			return copy;
		}
	}
}
