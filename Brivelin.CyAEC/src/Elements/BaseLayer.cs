using System;
using System.Drawing;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// One layer of the build-up of a wall, ceiling or floor (<see cref="Layer.BaseLayoutProperties"/>):
	/// its name, width, whether it bears load and the line drawn between it and the next layer.
	/// </summary>
	[Serializable]
	public class BaseLayer : ICloneable
	{
		private string name;
		private double width;
		private bool loadBearing;
		private LineProperties separator;
		[System.Runtime.Serialization.OptionalField]
		private Materials.IAECMaterial material;

		public BaseLayer(string name, double width, bool loadBearing)
		{
			if (width < 0.0)
				throw new BaseArgumentOutOfRangeException("width", width, "A layer cannot be thinner than zero.");
			this.name = name;
			this.width = width;
			this.loadBearing = loadBearing;
			this.separator = new LineProperties(LineStyle.Solid, 0.13f, Color.Black);
		}

		public BaseLayer(BaseLayer source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			name = source.name;
			width = source.width;
			loadBearing = source.loadBearing;
			separator = new LineProperties(source.separator);
			material = source.material;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// The layer's width across the wall, or its thickness in a ceiling or floor.
		/// </summary>
		public double Width
		{
			get { return width; }
			set
			{
				if (value < 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A layer cannot be thinner than zero.");
				width = value;
			}
		}

		public bool LoadBearing
		{
			get { return loadBearing; }
			set { loadBearing = value; }
		}

		/// <summary>
		/// The line drawn on the layer's far side in plans and sections.
		/// </summary>
		public LineProperties Separator
		{
			get { return separator; }
		}

		public object Clone()
		{
			return new BaseLayer(this);
		}

		/// <summary>
		/// The layer's material; a layer given none is of the common surface material.
		/// </summary>
		public Materials.IAECMaterial Material
		{
			get
			{
				if (material == null)
					material = AECManager.MaterialDatabase.FindMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatSurface"));
				return material;
			}
			set { material = value; }
		}
	}
}
