using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Materials;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// Water: a pond inside its outline (Fill) or a river of its width along its axis (River); the terrain under it is lowered by its depth (Height).
	/// </summary>
	[Serializable]
	public class TerrainElementWaterProperties : BaseTerrainElementProperties
	{
		private TerrainElementWater.Style style = TerrainElementWater.Style.Fill;
		private Poly3 poly = new Poly3();
		private double width = 2.0;
		private Transform3D textureTransform = new Transform3D();

		public TerrainElementWaterProperties()
			: this(true)
		{
		}

		public TerrainElementWaterProperties(bool createDefaultMaterials)
			: base(typeof(TerrainElementWater), 0.5)
		{
			if (createDefaultMaterials)
				CreateDefaultMaterials();
		}

		public TerrainElementWaterProperties(TerrainElementWaterProperties source)
			: base(source)
		{
		}

		protected TerrainElementWaterProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			style = (TerrainElementWater.Style) info.GetValue("Style", typeof(TerrainElementWater.Style));
			poly = (Poly3) info.GetValue("Poly", typeof(Poly3));
			width = info.GetDouble("Width");
			textureTransform = (Transform3D) info.GetValue("TextureTransform", typeof(Transform3D));
		}

		/// <summary>Pond or river.</summary>
		public TerrainElementWater.Style Style
		{
			get { return style; }
			set { style = value; }
		}

		/// <summary>Plan outline (or axis) of the element.</summary>
		public Poly3 Poly
		{
			get { return poly; }
			set { poly = value; }
		}

		/// <summary>Width of a river.</summary>
		public double Width
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>Placement of the texture on the element's surface.</summary>
		public Transform3D TextureTransform
		{
			get { return textureTransform; }
			set { textureTransform = value; }
		}

		/// <summary>
		/// The element's surface is of water.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			base.CreateDefaultMaterials();
			Materials.Add(AECMaterial.Standard[5]);
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			TerrainElementWaterProperties props = (TerrainElementWaterProperties) destination;
			props.style = style;
			props.poly = poly == null ? null : (Poly3) poly.Clone();
			props.width = width;
			props.textureTransform = new Transform3D(textureTransform);
		}

		public override object Clone()
		{
			return new TerrainElementWaterProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Style", style);
			info.AddValue("Poly", poly);
			info.AddValue("Width", width);
			info.AddValue("TextureTransform", textureTransform);
		}
	}
}
