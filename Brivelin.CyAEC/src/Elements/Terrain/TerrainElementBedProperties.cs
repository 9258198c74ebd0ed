/*
 * Bed properties add a plan outline and a texture placement to the shared terrain element
 * properties, with a default height of 0.2. Copies go through the base CopyValuesTo, which calls
 * CopyElementValuesTo so the outline and texture placement are duplicated rather than shared.
 * Serialization writes the base values first, then "Poly" and "TextureTransform", and the
 * serialization constructor reads the same keys.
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
	/// A bed: an area raised by its height above the terrain.
	/// </summary>
	[Serializable]
	public class TerrainElementBedProperties : BaseTerrainElementProperties
	{
		private Poly3 poly = new Poly3();
		private Transform3D textureTransform = new Transform3D();

		public TerrainElementBedProperties()
			: this(true)
		{
		}

		/// <summary>
		/// Passing false skips CreateDefaultMaterials; ReadDefaults later creates the materials if
		/// the list is still empty.
		/// </summary>
		public TerrainElementBedProperties(bool createDefaultMaterials)
			: base(typeof(TerrainElementBed), 0.2)
		{
			if (createDefaultMaterials)
				CreateDefaultMaterials();
		}

		/// <summary>
		/// The base copy constructor calls source.CopyValuesTo(this), which replaces the poly and
		/// texture transform created by the field initializers with copies.
		/// </summary>
		public TerrainElementBedProperties(TerrainElementBedProperties source)
			: base(source)
		{
		}

		protected TerrainElementBedProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// These keys must match those written in GetObjectData.
			poly = (Poly3) info.GetValue("Poly", typeof(Poly3));
			textureTransform = (Transform3D) info.GetValue("TextureTransform", typeof(Transform3D));
		}

		/// <summary>Plan outline (or axis) of the element.</summary>
		public Poly3 Poly
		{
			get { return poly; }
			// The setter stores the given Poly3 itself, so later changes to it show in this
			// element.
			set { poly = value; }
		}

		/// <summary>Placement of the texture on the element's surface.</summary>
		public Transform3D TextureTransform
		{
			get { return textureTransform; }
			set { textureTransform = value; }
		}

		/// <summary>
		/// The element's surface is of soil.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			// The base call clears the list first, so this replaces the materials with Standard[1]
			// instead of appending.
			base.CreateDefaultMaterials();
			Materials.Add(AECMaterial.Standard[1]);
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			// The cast holds because CopyValuesTo has already checked that destination is of
			// exactly this type.
			TerrainElementBedProperties props = (TerrainElementBedProperties) destination;
			// Cloning the outline keeps edits of the copy, such as Translate moving its points,
			// from changing the source.
			props.poly = poly == null ? null : (Poly3) poly.Clone();
			props.textureTransform = new Transform3D(textureTransform);
		}

		public override object Clone()
		{
			return new TerrainElementBedProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Poly", poly);
			info.AddValue("TextureTransform", textureTransform);
		}
	}
}
