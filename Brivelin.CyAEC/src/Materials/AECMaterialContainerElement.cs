/*
 * Holds one user default: an element type description, a subtype, a material slot index and the
 * material chosen for that slot. The container matches entries on the first three values and hands
 * out copies of the material.
 */
using System;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// The material the user chose as default for one material slot of an element type.
	/// </summary>
	[Serializable]
	public class AECMaterialContainerElement
	{
		private readonly string typeDescription;
		private readonly int subType;
		private readonly int index;
		private readonly AECMaterial material;

		public AECMaterialContainerElement(string typeDescription, int subType, int index, AECMaterial material)
		{
			if (material == null)
				throw new BaseArgumentNullException("material");
			// A null description is stored as empty, so it matches entries saved with an empty
			// description.
			this.typeDescription = typeDescription ?? string.Empty;
			this.subType = subType;
			this.index = index;
			// Keeps a copy, so later changes to the caller's material leave the stored default
			// unchanged.
			this.material = new AECMaterial(material);
		}

		public string TypeDescription
		{
			get { return typeDescription; }
		}

		public int SubType
		{
			get { return subType; }
		}

		public int Index
		{
			get { return index; }
		}

		public AECMaterial Material
		{
			get { return material; }
		}
	}
}
