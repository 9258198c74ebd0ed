using System;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu.Collections;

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

		/// <summary>
		/// Gives each material a visualization material of its own: a copy of the one it shares,
		/// or a new one.
		/// </summary>
		public void CloneOrInstantiateVisuMaterials()
		{
			foreach (IAECMaterial material in this)
			{
				AECMaterial aecMaterial = material as AECMaterial;
				if (aecMaterial != null)
					aecMaterial.LoadVisuMaterial();
				material.CloneVisuMaterial();
			}
		}

		/// <summary>
		/// Puts the materials' visualization materials into an element's list.
		/// </summary>
		public void UpdateVisuMaterials(IMaterialList visuMaterials)
		{
			foreach (IAECMaterial material in this)
				material.UpdateVisuMaterials(visuMaterials);
		}

		/// <summary>
		/// Releases the materials' visualization materials.
		/// </summary>
		public void DisposeVisuMaterials()
		{
			foreach (IAECMaterial material in this)
				material.DisposeVisuMaterial();
		}

		/// <summary>
		/// The material at the index; every material of an element is a building material.
		/// </summary>
		public new AECMaterial this[int index]
		{
			get { return (AECMaterial)base[index]; }
			set { base[index] = value; }
		}
	
		/// <summary>
		/// Makes the list hold copies of the source's materials.
		/// </summary>
		public void CopyValuesFrom(AECMaterialList source)
		{
			if (source == null || ReferenceEquals(source, this))
				return;
			Clear();
			foreach (IAECMaterial material in source)
				Add((IAECMaterial)material.Clone());
		}

		/// <summary>
		/// Gives each material's scene material an identity of its own.
		/// </summary>
		public void ResetVisuMaterialIndices()
		{
			foreach (IAECMaterial material in this)
				material.ResetVisuMaterialIndex();
		}
	}
}
