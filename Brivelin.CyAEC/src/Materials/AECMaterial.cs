using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// A named material with a colour; its visualization material is made from both.
	/// </summary>
	[Serializable]
	public class AECMaterial : IAECMaterial, ISerializable, Brivelin.CyCore.IMaterialInfo
	{
		private string name;
		private MaterialFlags materialFlags = MaterialFlags.MaterialFlagVisible;
		private double red = 0.8;
		private double green = 0.8;
		private double blue = 0.8;

		[NonSerialized]
		private IMaterial visuMaterial;
		[NonSerialized]
		private int visuMaterialIndex;

		public AECMaterial(string name)
		{
			this.name = name ?? string.Empty;
		}

		public AECMaterial(string name, System.Drawing.Color color)
			: this(name)
		{
			red = color.R / 255.0;
			green = color.G / 255.0;
			blue = color.B / 255.0;
		}

		public AECMaterial(AECMaterial source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			name = source.name;
			red = source.red;
			green = source.green;
			blue = source.blue;
			materialFlags = source.materialFlags;
			visuMaterial = source.visuMaterial;
			visuMaterialIndex = source.visuMaterialIndex;
			visuMaterialFile = source.visuMaterialFile;
		}

		protected AECMaterial(SerializationInfo info, StreamingContext context)
		{
			name = info.GetString("Name");
			red = info.GetDouble("Red");
			green = info.GetDouble("Green");
			blue = info.GetDouble("Blue");
			materialFlags = (MaterialFlags)info.GetInt32("MaterialFlags");
			// Documents written before materials kept their file hold no entry for it.
			foreach (SerializationEntry entry in info)
				if (entry.Name == "VisuMaterialFile")
					visuMaterialFile = (string)entry.Value;
		}

		public string Name
		{
			get { return name; }
			set
			{
				name = value ?? string.Empty;
				if (visuMaterial != null)
					visuMaterial.Name = name;
			}
		}

		/// <summary>
		/// The colour the material is shown in.
		/// </summary>
		public Color4 Color
		{
			get { return new Color4(red, green, blue); }
			set
			{
				if (value == null)
					throw new BaseArgumentNullException("value");
				red = value.r;
				green = value.g;
				blue = value.b;
				if (visuMaterial != null)
					visuMaterial.BaseColor = Color;
			}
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
					new AECMaterial(ResourceHelper.GetString("aecMatGrass"), System.Drawing.Color.FromArgb(96, 160, 64)),
					new AECMaterial(ResourceHelper.GetString("aecMatSoil"), System.Drawing.Color.FromArgb(128, 96, 64)),
					new AECMaterial(ResourceHelper.GetString("aecMatGravel"), System.Drawing.Color.FromArgb(176, 168, 152)),
					new AECMaterial(ResourceHelper.GetString("aecMatPaving"), System.Drawing.Color.FromArgb(160, 160, 160)),
					new AECMaterial(ResourceHelper.GetString("aecMatWood"), System.Drawing.Color.FromArgb(168, 120, 72)),
					new AECMaterial(ResourceHelper.GetString("aecMatWater"), System.Drawing.Color.FromArgb(64, 112, 200))
				};
			}
		}

		/// <summary>
		/// A scene material of the material's name and colour for the 3D view; null while the
		/// scene manager makes no materials (no 3D view yet).
		/// </summary>
		public IMaterial CreateVisuMaterial()
		{
			IMaterial material = SceneManager.CreateBaseMaterial();
			if (material == null)
				return null;
			material.Name = name;
			material.BaseColor = Color;
			return material;
		}

		public IMaterial VisuMaterial
		{
			get
			{
				LoadVisuMaterial();
				return visuMaterial;
			}
		}

		public void CloneVisuMaterial()
		{
			if (visuMaterial != null)
				visuMaterial = (IMaterial)visuMaterial.Clone();
		}

		public void ResetVisuMaterialIndex()
		{
			if (visuMaterial != null)
				visuMaterial.GUID = Guid.NewGuid();
		}

		public void DisposeVisuMaterial()
		{
			if (visuMaterial == null)
				return;
			visuMaterial.LockDispose = false;
			SceneManager.DisposeMaterial(visuMaterial);
			visuMaterial = null;
		}

		public object Clone()
		{
			return new AECMaterial(this);
		}

		public override string ToString()
		{
			return name;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Name", name);
			info.AddValue("Red", red);
			info.AddValue("Green", green);
			info.AddValue("Blue", blue);
			info.AddValue("MaterialFlags", (int)materialFlags);
			info.AddValue("VisuMaterialFile", visuMaterialFile);
		}

		/// <summary>
		/// Makes the visualization material now, when the scene manager makes materials.
		/// </summary>
		public void LoadVisuMaterial()
		{
			if (visuMaterial == null)
				visuMaterial = CreateVisuMaterial();
		}

		/// <summary>
		/// Puts the visualization material into an element's list of visualization materials.
		/// </summary>
		public void UpdateVisuMaterials(IMaterialList visuMaterials)
		{
			if (visuMaterials == null)
				throw new BaseArgumentNullException("visuMaterials");
			LoadVisuMaterial();
			if (visuMaterial == null)
				return;
			if (!visuMaterials.Contains(visuMaterial))
				visuMaterials.Add(visuMaterial);
			visuMaterialIndex = visuMaterials.IndexOf(visuMaterial);
		}

		/// <summary>
		/// Index of the visualization material in the element's list it was last put into, for
		/// the material indices of the element's solids.
		/// </summary>
		public int VisuMaterialIndex
		{
			get { return visuMaterialIndex; }
		}

		/// <summary>
		/// How the material shows: a face of an invisible material is not drawn.
		/// </summary>
		public MaterialFlags MaterialFlags
		{
			get { return materialFlags; }
			set { materialFlags = value; }
		}

		private static readonly AECMaterial defaultMaterial = new AECMaterial(ResourceHelper.GetString("aecMatDefault"), System.Drawing.Color.LightGray);

		/// <summary>
		/// The material a part gets while it has none of its own; one shared instance, which callers
		/// clone before they change it.
		/// </summary>
		public static AECMaterial Default
		{
			get { return defaultMaterial; }
		}

		/// <summary>
		/// The fill of the material where a plan or section cuts it: its colour, solid.
		/// </summary>
		public Brivelin.CyGUI.Drawing.FillProperties FillStyle
		{
			get { return new Brivelin.CyGUI.Drawing.FillProperties(Brivelin.CyGUI.Drawing.FillStyle.Solid, System.Drawing.Color.FromArgb((int)(red * 255), (int)(green * 255), (int)(blue * 255))); }
		}

		private string visuMaterialFile = string.Empty;

		/// <summary>
		/// The catalog material file (.mat) the material was taken from; a leading "*\" stands for
		/// the catalog's materials folder. Empty for a material of name and colour only.
		/// </summary>
		public string VisuMaterialFile
		{
			get { return visuMaterialFile; }
			set { visuMaterialFile = value ?? string.Empty; }
		}

		/// <summary>
		/// Takes over the name, colour and flags of <paramref name="source"/>; the material keeps
		/// its own visual material.
		/// </summary>
		public void CopyValuesFrom(AECMaterial source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			Name = source.name;
			red = source.red;
			green = source.green;
			blue = source.blue;
			materialFlags = source.materialFlags;
		}
	}
}
