using System;
using Brivelin.PrilaZo;
using System.Collections.Generic;
using System.Drawing;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// The materials the program knows by name: the standard materials and the default material
	/// of each kind of element part. Elements take copies of them.
	/// </summary>
	public class AECMaterialDatabase
	{
		private readonly Dictionary<string, AECMaterial> materials = new Dictionary<string, AECMaterial>(StringComparer.OrdinalIgnoreCase);

		public AECMaterialDatabase()
		{
			foreach (AECMaterial material in AECMaterial.Standard)
				Add(material);
			Add(new AECMaterial(GetDefaultMaterialName("aecMatSurface"), Color.FromArgb(200, 200, 190)));
			Add(new AECMaterial(GetDefaultMaterialName("aecMatStairSteps"), Color.FromArgb(168, 120, 72)));
			Add(new AECMaterial(GetDefaultMaterialName("aecMatStairFlightpanel"), Color.FromArgb(190, 150, 100)));
			Add(new AECMaterial(GetDefaultMaterialName("aecMatSteel"), Color.FromArgb(150, 155, 165)));
			Add(new AECMaterial(GetDefaultMaterialName("aecMatBeam"), Color.FromArgb(200, 160, 100)));
			Add(new AECMaterial(GetDefaultMaterialName("aecMatCeilingCommon"), Color.FromArgb(235, 235, 230)));
			Add(new AECMaterial(GetDefaultMaterialName("aecMatRoofCladding"), Color.FromArgb(170, 60, 40)));
			Add(new AECMaterial(GetDefaultMaterialName("aecMatWallFace"), Color.FromArgb(240, 236, 226)));
			Add(new AECMaterial(GetDefaultMaterialName("aecMatWallCore"), Color.FromArgb(186, 96, 70)));
			// The wind zones' materials, asked for by these names (one per zone, in its colour).
			Add(new AECMaterial("aecMatRoofWindAreaF", Color.FromArgb(255, 90, 0)));
			Add(new AECMaterial("aecMatRoofWindAreaG", Color.FromArgb(255, 216, 0)));
			Add(new AECMaterial("aecMatRoofWindAreaH", Color.FromArgb(255, 216, 0)));
			Add(new AECMaterial("aecMatRoofWindAreaL", Color.FromArgb(0, 255, 0)));
			Add(new AECMaterial("aecMatRoofWindAreaK", Color.FromArgb(58, 196, 255)));
		}

		/// <summary>
		/// Adds a material, or replaces the one of the same name.
		/// </summary>
		public void Add(AECMaterial material)
		{
			if (material == null)
				throw new BaseArgumentNullException("material");
			materials[material.Name] = material;
		}

		/// <summary>
		/// The name of the default material of a kind of part, given by its resource key.
		/// </summary>
		public string GetDefaultMaterialName(string key)
		{
			return ResourceHelper.GetString(key);
		}

		/// <summary>
		/// The material of the name, or null.
		/// </summary>
		public AECMaterial FindMaterial(string name)
		{
			AECMaterial material;
			if (name == null || !materials.TryGetValue(name, out material))
				return null;
			return material;
		}

		/// <summary>
		/// The material of the name for an element, or null when the database has none.
		/// </summary>
		/// <param name="name">Name of the material.</param>
		/// <param name="loadVisuMaterial">True to make its visualization material now.</param>
		/// <param name="copy">True for a copy of its own, false for the database's material.</param>
		public AECMaterial CreateMaterial(string name, bool loadVisuMaterial, bool copy)
		{
			AECMaterial material = FindMaterial(name);
			if (material == null)
				return null;
			if (copy)
				material = new AECMaterial(material);
			if (loadVisuMaterial)
				material.LoadVisuMaterial();
			return material;
		}
	}
}
