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
	}
}
