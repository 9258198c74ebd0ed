using System;
using System.Collections.Generic;						// List
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;

namespace Brivelin.CySolid.Csg {
	/// <summary>
	/// Pyramid CSG tree node.
	/// </summary>
	[Serializable()]
	public class CsgNodePyramid : CsgNodeSolid {
		/// <summary>
		/// Edge lengths of a fresh pyramid, reused by ReadDefaults when the config holds no value.
		/// </summary>
		private const double defaultWidth = 1.0;
		private const double defaultDepth = 1.0;
		private const double defaultHeight = 1.0;

		private double width = defaultWidth;
		private double depth = defaultDepth;
		private double height = defaultHeight;
		private int bottomMatIndex;

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="parentNode">Parent tree node of the CSG tree, null if this is the root.</param>
		public CsgNodePyramid(CsgTreeNode parentNode)
			: base(parentNode) {
			// Set some base values.
			textureModeParams = new TextureModeParams(TextureMode.NonUniformMapping);
			name = ResourceHelper.GetString("strPyramid");
			width = defaultWidth;
			depth = defaultDepth;
			height = defaultHeight;
			// The base face starts with the same material as the side faces.
			bottomMatIndex = matIndex;
		}

		/// <summary>
		/// Creation constructor.
		/// </summary>
		/// <param name="source">Source object to clone.</param>
		public CsgNodePyramid(CsgNodePyramid source) : base(source) {
			if (source == null)
				throw new BaseArgumentNullException("source");
			this.width = source.width;
			this.depth = source.depth;
			this.height = source.height;
			this.bottomMatIndex = source.bottomMatIndex;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected CsgNodePyramid(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// Set some base values.
			textureModeParams = new TextureModeParams(TextureMode.NonUniformMapping);
			width = info.GetDouble("width");
			depth = info.GetDouble("depth");
			height = info.GetDouble("height");
			bottomMatIndex = matIndex;
			try {
				// Files with no more than eight stored members predate the base material entry, so
				// bottomMatIndex keeps the side material set just above.
				if (info.MemberCount > 8)
					bottomMatIndex = info.GetInt32("bottomMatIndex");
			}
			catch (Exception ex) {
				// A failed read is only logged and the side material stays in place, so an old or
				// damaged file still loads.
				Logging.Log(this, ex);
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>Returns a new object that is a copy of this instance.</returns>
		public override object Clone() {
			return new CsgNodePyramid(this);
		}

		/// <summary>
		/// Retrieves the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("width", width);
			info.AddValue("depth", depth);
			info.AddValue("height", height);
			info.AddValue("bottomMatIndex", bottomMatIndex);
		}

		/// <summary>
		/// Width of the pyramid in X.
		/// </summary>
		public double Width {
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// Width of the pyramid in Y.
		/// </summary>
		public double Depth {
			get { return depth; }
			set { depth = value; }
		}

		/// <summary>
		/// Height of the pyramid.
		/// </summary>
		public double Height {
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Material index of the pyramid's base polygon.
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
			Poly3List polyList = new Poly3List(5);
			// Order matches the polygons added below: the base first, then the four sides, so
			// matArray[0] must stay the base material.
			int[] matArray = new int[] { bottomMatIndex, matIndex, matIndex, matIndex, matIndex };

			// Base at z = 0, with its corners listed in the opposite turn to the sides so its face
			// points away from the apex.
			Poly3 poly = new Poly3();
			poly.Points.Add(new Vector3(0, depth, 0));
			poly.Points.Add(new Vector3(width, depth, 0));
			poly.Points.Add(new Vector3(width, 0, 0));
			poly.Points.Add(new Vector3(0, 0, 0));
			polyList.Add(poly);
			poly = new Poly3();
			poly.Points.Add(new Vector3(width, 0, 0));
			// Every side ends at the apex over the base centre; with width 2, depth 4 and height 3
			// the apex is (1, 2, 3).
			poly.Points.Add(new Vector3(0.5 * width, 0.5 * depth, height));
			poly.Points.Add(new Vector3(0, 0, 0));
			polyList.Add(poly);
			poly = new Poly3();
			poly.Points.Add(new Vector3(width, depth, 0));
			poly.Points.Add(new Vector3(0.5 * width, 0.5 * depth, height));
			poly.Points.Add(new Vector3(width, 0, 0));
			polyList.Add(poly);
			poly = new Poly3();
			poly.Points.Add(new Vector3(0, depth, 0));
			poly.Points.Add(new Vector3(0.5 * width, 0.5 * depth, height));
			poly.Points.Add(new Vector3(width, depth, 0));
			polyList.Add(poly);
			poly = new Poly3();
			poly.Points.Add(new Vector3(0, 0, 0));
			poly.Points.Add(new Vector3(0.5 * width, 0.5 * depth, height));
			poly.Points.Add(new Vector3(0, depth, 0));
			polyList.Add(poly);
			solid.Construct(polyList, matArray);
			// Moves the bounding box centre to the origin; with height 3 the base ends up at z =
			// -1.5 and the apex at z = 1.5.
			solid.Translate(-0.5 * width, -0.5 * depth, -0.5 * height);

			solidInfo = new CsgSolidInfo(solid, this);
			// Texture coordinates are computed on the centred mesh before the final transform, and
			// the node transformation is applied to the solid only after the bounding box update.
			solidInfo.RecalcTexcoords();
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
			// Copying onto itself or onto null does nothing.
			if (destNode == null || object.ReferenceEquals(this, destNode))
				return;
			CsgNodePyramid castNode = destNode as CsgNodePyramid;
			if (castNode == null)
				return; // Destination node must be of same type.

			// The parent transformation is not copied, only name, materials and the pyramid's own
			// sizes.
			destNode.Name = name;
			destNode.MaterialIndex = matIndex;
			castNode.Width = width;
			castNode.Depth = depth;
			castNode.Height = height;
			castNode.bottomMatIndex = bottomMatIndex;
		}

		/// <summary>
		/// Reads default settings from xml config file.
		/// </summary>
		/// <param name="configCategory">Configuration category.</param>
		public override void ReadDefaults(CyConfigCategory configCategory) {
			if (configCategory == null)
				return;
			name = configCategory.GetValue("Name", ResourceHelper.GetString("strPyramid"));
			// BottomMatIndex is not a default setting; it is neither read nor written here.
			width = configCategory.GetValue("Width", defaultWidth);
			depth = configCategory.GetValue("Depth", defaultDepth);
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
			configCategory.SetValue("Width", width);
			configCategory.SetValue("Depth", depth);
			configCategory.SetValue("Height", height);
		}

		/// <summary>
		/// Gets or sets the width of the solid in X-axis units.
		/// </summary>
		public override double SolidWidth {
			get { return Width; }
			set { Width = value; }
		}

		/// <summary>
		/// Gets or sets the depth of the solid in Y-axis units.
		/// </summary>
		public override double SolidDepth {
			get { return Depth; }
			set { Depth = value; }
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
			// Each index is listed only once, however many faces share it.
			if (!matIndexList.Contains(bottomMatIndex))
				matIndexList.Add(bottomMatIndex);
		}

		// Function for serialization.
		internal override void AdjustMaterialIndices(int offset) {
			base.AdjustMaterialIndices(offset);
			// Must shift together with the base class indices, or the base face would point at
			// another material after a merge.
			bottomMatIndex += offset;
		}

		// Function for serialization.
		internal override void AdjustMaterialIndices(List<int> matIndexList, List<int> destMatIndexList) {
			base.AdjustMaterialIndices(matIndexList, destMatIndexList);
			// Translate to new index.
			int index = matIndexList.IndexOf(bottomMatIndex);
			// Preserve old reference if material not found because some scalar nodes, scalar functions
			//  wouldn't evaluate otherwise.
			if (0 <= index && index < destMatIndexList.Count)
				bottomMatIndex = destMatIndexList[index];
		}

		// Function for serialization.
		internal override void AdjustMaterialIndices(int removedIndex, int materialCount) {
			base.AdjustMaterialIndices(removedIndex, materialCount);
			bottomMatIndex = CsgNodeSolid.AdjustMaterialIndex(bottomMatIndex, removedIndex, materialCount);
		}
	}
}
