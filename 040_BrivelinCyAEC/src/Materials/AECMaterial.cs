using System;
using System.Drawing;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// A building material by name and colour, as the AEC elements and their pages choose it;
	/// it gives the 3D view a scene material of its colour.
	/// </summary>
	[Serializable]
	public class AECMaterial : ICloneable
	{
		private string name;
		private Color color;

		public AECMaterial(string name, Color color)
		{
			this.name = name;
			this.color = color;
		}

		public string Name
		{
			get { return name; }
		}

		public Color Color
		{
			get { return color; }
		}

		/// <summary>
		/// The materials the selectors offer.
		/// </summary>
		public static AECMaterial[] Standard
		{
			get
			{
				return new AECMaterial[]
				{
					new AECMaterial(ResourceHelper.GetString("aecMatGrass"), Color.FromArgb(96, 160, 64)),
					new AECMaterial(ResourceHelper.GetString("aecMatSoil"), Color.FromArgb(128, 96, 64)),
					new AECMaterial(ResourceHelper.GetString("aecMatGravel"), Color.FromArgb(176, 168, 152)),
					new AECMaterial(ResourceHelper.GetString("aecMatPaving"), Color.FromArgb(160, 160, 160)),
					new AECMaterial(ResourceHelper.GetString("aecMatWood"), Color.FromArgb(168, 120, 72)),
					new AECMaterial(ResourceHelper.GetString("aecMatWater"), Color.FromArgb(64, 112, 200))
				};
			}
		}

		/// <summary>
		/// A scene material of the material's colour for the 3D view; null while the scene manager
		/// makes no materials (no 3D view yet).
		/// </summary>
		public IMaterial CreateVisuMaterial()
		{
			IMaterial material = SceneManager.CreateBaseMaterial();
			if (material == null)
				return null;
			material.Name = name;
			material.BaseColor = new Color4(color.R / 255.0, color.G / 255.0, color.B / 255.0, 1.0);
			return material;
		}

		public object Clone()
		{
			return new AECMaterial(name, color);
		}

		public override string ToString()
		{
			return name;
		}
	}
}
