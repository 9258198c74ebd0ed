using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// A named material with a colour; its visualization material is made from both.
	/// </summary>
	[Serializable]
	public class AECMaterial : IAECMaterial, ISerializable
	{
		private string name;
		private double red = 0.8;
		private double green = 0.8;
		private double blue = 0.8;

		[NonSerialized]
		private IMaterial visuMaterial;

		public AECMaterial(string name)
		{
			this.name = name ?? string.Empty;
		}

		public AECMaterial(AECMaterial source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			name = source.name;
			red = source.red;
			green = source.green;
			blue = source.blue;
			visuMaterial = source.visuMaterial;
		}

		protected AECMaterial(SerializationInfo info, StreamingContext context)
		{
			name = info.GetString("Name");
			red = info.GetDouble("Red");
			green = info.GetDouble("Green");
			blue = info.GetDouble("Blue");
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

		public IMaterial VisuMaterial
		{
			get
			{
				if (visuMaterial == null)
				{
					visuMaterial = SceneManager.CreateBaseMaterial();
					visuMaterial.Name = name;
					visuMaterial.BaseColor = Color;
				}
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

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Name", name);
			info.AddValue("Red", red);
			info.AddValue("Green", green);
			info.AddValue("Blue", blue);
		}
	}
}
