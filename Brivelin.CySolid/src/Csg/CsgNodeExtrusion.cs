using System;
using System.Collections.Generic;						// List
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;

namespace Brivelin.CySolid.Csg {
	/// <summary>
	/// Extrusion CSG tree node.
	/// </summary>
	[Serializable()]
	public class CsgNodeExtrusion : CsgNodeSolid {
		/// <summary>
		/// Default extrusion height used by the constructor and ReadDefaults.
		/// </summary>
		private const double defaultHeight = 1.0;
		private readonly Poly2 poly;
		private double height = defaultHeight;
		private int topMatIndex;
		private int bottomMatIndex;

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="parentNode">Parent tree node of the CSG tree, null if this is the root.</param>
		public CsgNodeExtrusion(CsgTreeNode parentNode)
			: base(parentNode) {
			// Set some base values.
			textureModeParams = new TextureModeParams(TextureMode.NonUniformMapping);
			name = ResourceHelper.GetString("strExtrusion");
			// Default outline is a unit square centred on the origin in XY.
			poly = Poly2.CreateShapeRectangular(-0.5, -0.5, 0.5, 0.5);
			height = defaultHeight;
			topMatIndex = matIndex;
			bottomMatIndex = matIndex;
		}

		/// <summary>
		/// Creation constructor.
		/// </summary>
		/// <param name="source">Source object to clone.</param>
		public CsgNodeExtrusion(CsgNodeExtrusion source)
			: base(source) {
			if (source == null)
				throw new BaseArgumentNullException("source");
			// The outline is copied, so editing the clone's polygon leaves the source unchanged.
			this.poly = new Poly2(source.poly);
			this.height = source.height;
			this.topMatIndex = source.topMatIndex;
			this.bottomMatIndex = source.bottomMatIndex;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected CsgNodeExtrusion(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// Set some base values.
			textureModeParams = new TextureModeParams(TextureMode.NonUniformMapping);
			// Unlike the pyramid and rotation, every member here is required; a missing entry
			// makes deserialization throw.
			poly = (Poly2)info.GetValue("poly", typeof(Poly2));
			height = info.GetDouble("height");
			topMatIndex = info.GetInt32("topMatIndex");
			bottomMatIndex = info.GetInt32("bottomMatIndex");
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>Returns a new object that is a copy of this instance.</returns>
		public override object Clone() {
			return new CsgNodeExtrusion(this);
		}

		/// <summary>
		/// Retrieves the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("poly", poly);
			info.AddValue("height", height);
			info.AddValue("topMatIndex", topMatIndex);
			info.AddValue("bottomMatIndex", bottomMatIndex);
		}

		/// <summary>
		/// The 2D profile polygon of the extrusion.
		/// </summary>
		public Poly2 Poly {
			get { return poly; }
		}

		/// <summary>
		/// Height of the extruded object.
		/// </summary>
		public double Height {
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Material index of the extrusion's top polygon.
		/// </summary>
		public int TopMatIndex {
			get { return topMatIndex; }
			set { topMatIndex = value; }
		}

		/// <summary>
		/// Material index of the extrusion's bottom polygon.
		/// </summary>
		public int BottomMatIndex {
			get { return bottomMatIndex; }
			set { bottomMatIndex = value; }
		}

		/// <summary>
		/// Computes the solid geometry of the node.
		/// </summary>
		/// <param name="texTransformList">List to add transforms to that describe texture mode transforms of this node. Used only for efficiency reasons.</param>
		/// <returns>Returns the solid geometry of the node.</returns>
		public override Solid ComputeSolid(Transform3DList texTransformList) {
			Solid solid = new Solid();
			// Bottom cap at z = -height/2 and top cap at z = +height/2, so the solid is centred in
			// Z; with height 2 the caps are at -1 and 1.
			solid.PolyBox(new Poly3(poly, -0.5 * height), new Poly3(poly, 0.5 * height), Solid.PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding, topMatIndex, bottomMatIndex, matIndex);

			solidInfo = new CsgSolidInfo(solid, this);
			solidInfo.RecalcTexcoords();
			// Normals are recalculated here before the final transform, whereas the pyramid uses
			// only the texture recalculation.
			solidInfo.RecalcNormals();
			solidInfo.TransformToFinal();

			solidInfo.UpdateBBox();
			solid.Transform(transformation);
			return solid;
		}

		/// <summary>
		/// Copies the node specific parameters from this instance to the destination node.
		/// </summary>
		/// <param name="destNode">Destination node to copy node parameters to.</param>
		public override void CopyNodeParams(CsgNodeSolid destNode) {
			if (destNode == null || object.ReferenceEquals(this, destNode))
				return;
			CsgNodeExtrusion castNode = destNode as CsgNodeExtrusion;
			if (castNode == null)
				return; // Destination node must be of same type.

			destNode.Name = name;
			destNode.MaterialIndex = matIndex;
			// Copies point values into the existing outline, because the poly field is readonly
			// and shared through the Poly property.
			castNode.poly.CopyValuesFrom(this.poly);
			castNode.Height = height;
			castNode.topMatIndex = topMatIndex;
			castNode.bottomMatIndex = bottomMatIndex;
		}

		/// <summary>
		/// Reads default settings from xml config file.
		/// </summary>
		/// <param name="configCategory">Configuration category.</param>
		public override void ReadDefaults(CyConfigCategory configCategory) {
			if (configCategory == null)
				return;
			name = configCategory.GetValue("Name", ResourceHelper.GetString("strExtrusion"));
			// The outline and the cap materials are not part of the defaults.
			height = configCategory.GetValue("Height", defaultHeight);
		}

		/// <summary>
		/// Writes default settings to xml config file.
		/// </summary>
		/// <param name="configCategory">Configuration category.</param>
		public override void WriteDefaults(CyConfigCategory configCategory) {
			if (configCategory == null)
				return;
			configCategory.SetValue("Name", name);
			configCategory.SetValue("Height", height);
		}

		/// <summary>
		/// Gets or sets the width of the solid in X-axis units.
		/// </summary>
		public override double SolidWidth {
			// Width and depth follow the outline's bounding box; their setters ignore the value,
			// so only the height can be resized this way.
			get { return poly.GetBBox().Width; }
			set { }
		}

		/// <summary>
		/// Gets or sets the depth of the solid in Y-axis units.
		/// </summary>
		public override double SolidDepth {
			get { return poly.GetBBox().Height; }
			set { }
		}

		/// <summary>
		/// Gets or sets the height of the solid in Z-axis units.
		/// </summary>
		public override double SolidHeight {
			get { return Height; }
			set { Height = value; }
		}

		// Function for serialization.
		internal override void AddMaterialIndices(List<int> matIndexList) {
			base.AddMaterialIndices(matIndexList);
			if (!matIndexList.Contains(topMatIndex))
				matIndexList.Add(topMatIndex);
			if (!matIndexList.Contains(bottomMatIndex))
				matIndexList.Add(bottomMatIndex);
		}

		// Function for serialization.
		internal override void AdjustMaterialIndices(int offset) {
			base.AdjustMaterialIndices(offset);
			// Both cap indices shift with the base class indices so all faces keep their
			// materials.
			topMatIndex += offset;
			bottomMatIndex += offset;
		}

		// Function for serialization.
		internal override void AdjustMaterialIndices(List<int> matIndexList, List<int> destMatIndexList) {
			base.AdjustMaterialIndices(matIndexList, destMatIndexList);
			// Translate to new index.
			int index = matIndexList.IndexOf(topMatIndex);
			// Preserve old reference if material not found because some scalar nodes, scalar functions
			//  wouldn't evaluate otherwise.
			if (0 <= index && index < destMatIndexList.Count)
				topMatIndex = destMatIndexList[index];
			index = matIndexList.IndexOf(bottomMatIndex);
			// Preserve old reference if material not found because some scalar nodes, scalar functions
			//  wouldn't evaluate otherwise.
			if (0 <= index && index < destMatIndexList.Count)
				bottomMatIndex = destMatIndexList[index];
		}

		// Function for serialization.
		internal override void AdjustMaterialIndices(int removedIndex, int materialCount) {
			base.AdjustMaterialIndices(removedIndex, materialCount);
			topMatIndex = CsgNodeSolid.AdjustMaterialIndex(topMatIndex, removedIndex, materialCount);
			bottomMatIndex = CsgNodeSolid.AdjustMaterialIndex(bottomMatIndex, removedIndex, materialCount);
		}
	}
}
