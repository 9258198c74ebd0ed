/*
 * Path properties add an axis polyline, a width and a texture placement to the shared terrain
 * element properties. The default height is 0.0 and the default width is 1.0. CopyValuesTo in the
 * base class calls CopyElementValuesTo, which clones the axis and the texture placement.
 * Serialization writes the base values first, then "Poly", "Width" and "TextureTransform", which
 * the serialization constructor reads back under the same keys.
 */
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
	/// A path of its width along its axis, laid on the terrain and raised by its height.
	/// </summary>
	[Serializable]
	public class TerrainElementPathProperties : BaseTerrainElementProperties
	{
		private Poly3 poly = new Poly3();
		private double width = 1.0;
		private Transform3D textureTransform = new Transform3D();

		public TerrainElementPathProperties()
			: this(true)
		{
		}

		/// <summary>
		/// The path is created with height 0.0; passing false leaves creating the materials to
		/// ReadDefaults when the list is empty.
		/// </summary>
		public TerrainElementPathProperties(bool createDefaultMaterials)
			: base(typeof(TerrainElementPath), 0.0)
		{
			if (createDefaultMaterials)
				CreateDefaultMaterials();
		}

		/// <summary>
		/// The base copy constructor calls source.CopyValuesTo(this), so the axis, width and
		/// texture placement come from CopyElementValuesTo.
		/// </summary>
		public TerrainElementPathProperties(TerrainElementPathProperties source)
			: base(source)
		{
		}

		protected TerrainElementPathProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These keys must match those written in GetObjectData.
			poly = (Poly3) info.GetValue("Poly", typeof(Poly3));
			width = info.GetDouble("Width");
			textureTransform = (Transform3D) info.GetValue("TextureTransform", typeof(Transform3D));
		}

		/// <summary>Plan outline (or axis) of the element.</summary>
		public Poly3 Poly
		{
			get { return poly; }
			// The setter keeps the given Poly3 itself, without copying it.
			set { poly = value; }
		}

		/// <summary>Width of the path.</summary>
		public double Width
		{
			get { return width; }
			// The width is stored without a range check and is passed as it is to the outline
			// extrusion.
			set { width = value; }
		}

		/// <summary>Placement of the texture on the element's surface.</summary>
		public Transform3D TextureTransform
		{
			get { return textureTransform; }
			set { textureTransform = value; }
		}

		/// <summary>
		/// The element's surface is of gravel.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			// The base call clears the list first, so Standard[2] becomes the only material added
			// here.
			base.CreateDefaultMaterials();
			Materials.Add(AECMaterial.Standard[2]);
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			// The cast holds because the base CopyValuesTo has already checked that destination is
			// of exactly this type.
			TerrainElementPathProperties props = (TerrainElementPathProperties) destination;
			// Cloning the axis keeps Translate on the copy from moving the source's points.
			props.poly = poly == null ? null : (Poly3) poly.Clone();
			props.width = width;
			props.textureTransform = new Transform3D(textureTransform);
		}

		public override object Clone()
		{
			return new TerrainElementPathProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base values are written first.
			base.GetObjectData(info, context);
			info.AddValue("Poly", poly);
			info.AddValue("Width", width);
			info.AddValue("TextureTransform", textureTransform);
		}
	}
}
