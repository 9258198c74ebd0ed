using System;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// A material of a building element: its name and the visualization material it is shown
	/// with.
	/// </summary>
	public interface IAECMaterial : ICloneable
	{
		string Name { get; set; }

		/// <summary>
		/// The visualization material, made when first asked for.
		/// </summary>
		IMaterial VisuMaterial { get; }

		/// <summary>
		/// Gives the material a copy of its visualization material of its own.
		/// </summary>
		void CloneVisuMaterial();

		/// <summary>
		/// Gives the visualization material a new identity in the scene.
		/// </summary>
		void ResetVisuMaterialIndex();

		/// <summary>
		/// Releases the visualization material.
		/// </summary>
		void DisposeVisuMaterial();

		/// <summary>
		/// Puts the visualization material into an element's list of visualization materials.
		/// </summary>
		void UpdateVisuMaterials(IMaterialList visuMaterials);

		/// <summary>
		/// Index of the visualization material in the element's list it was last put into.
		/// </summary>
		int VisuMaterialIndex { get; }
	}
}
