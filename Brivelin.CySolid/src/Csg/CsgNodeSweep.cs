using System;
using System.Collections.Generic;						// List
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CySolid.Csg {
	/// <summary>
	/// Sweep CSG tree node.
	/// </summary>
	[Serializable()]
	public class CsgNodeSweep : CsgNodeSolid {
		private readonly IGeo3D path;
		private readonly Profile2 profile;
		private readonly BaseList<Plane> planes;
		private int topMatIndex;
		private int bottomMatIndex;

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="parentNode">Parent tree node of the CSG tree, null if this is the root.</param>
		public CsgNodeSweep(CsgTreeNode parentNode)
			: base(parentNode) {
			// Set some base values.
			textureModeParams = new TextureModeParams(TextureMode.NonUniformMapping);
			name = ResourceHelper.GetString("strSweep");
			// Default path is a straight open line three units long along X.
			Poly3 poly = new Poly3(2, false);
			poly.Points.Add(new Vector3(0, 0, 0));
			poly.Points.Add(new Vector3(3, 0, 0));
			path = poly;
			profile = new Profile2();
			// One plane per path point; the two default points get two XY planes.
			planes = new BaseList<Plane>(2);
			planes.Add(Plane.planeXY);
			planes.Add(Plane.planeXY);
			topMatIndex = matIndex;
			bottomMatIndex = matIndex;
		}

		/// <summary>
		/// Creation constructor.
		/// </summary>
		/// <param name="source">Source object to clone.</param>
		public CsgNodeSweep(CsgNodeSweep source)
			: base(source) {
			if (source == null)
				throw new BaseArgumentNullException("source");
			// Path, profile and planes are each copied, so the clone shares no geometry with the
			// source.
			this.path = (IGeo3D)((ICloneable)source.path).Clone();
			this.profile = new Profile2(source.profile);
			this.planes = (BaseList<Plane>)source.planes.Copy();
			this.topMatIndex = source.topMatIndex;
			this.bottomMatIndex = source.bottomMatIndex;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected CsgNodeSweep(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// Set some base values.
			textureModeParams = new TextureModeParams(TextureMode.NonUniformMapping);
			path = (IGeo3D)info.GetValue("path", typeof(IGeo3D));
			profile = (Profile2)info.GetValue("profile", typeof(Profile2));
			// Runs before the planes fallback, so a path whose ends meet has its duplicate end
			// point removed before planes are counted per point.
			ValidatePath();
			try {
				// Files with no more than nine stored members carry no planes; a failed read is
				// only logged and the fallback below fills them in.
				if (info.MemberCount > 9)
					planes = (BaseList<Plane>)info.GetValue("planes", typeof(BaseList<Plane>));
			}
			catch (Exception ex) {
				Logging.Log(this, ex);
			}
			if (planes == null) {
				// Prepare some defaults that may not be available for old files.
				planes = new BaseList<Plane>(2);
				Poly3 pathPoly = path as Poly3;
				if (pathPoly != null) {
					// Fills one XY plane per path point, or a single plane when the path is not a
					// Poly3.
					while (planes.Count < pathPoly.PointCount)
						planes.Add(Plane.planeXY);
				}
				else
					planes.Add(Plane.planeXY);
			}
			topMatIndex = info.GetInt32("topMatIndex");
			bottomMatIndex = info.GetInt32("bottomMatIndex");
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>Returns a new object that is a copy of this instance.</returns>
		public override object Clone() {
			return new CsgNodeSweep(this);
		}

		/// <summary>
		/// Retrieves the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("path", path);
			info.AddValue("profile", profile);
			info.AddValue("planes", planes);
			info.AddValue("topMatIndex", topMatIndex);
			info.AddValue("bottomMatIndex", bottomMatIndex);
		}

		/// <summary>
		/// The 3D path of the sweep.
		/// </summary>
		public IGeo3D Path {
			get { return path; }
		}

		/// <summary>
		/// The 2D profile of the sweep.
		/// </summary>
		public Profile2 Profile {
			get { return profile; }
		}

		/// <summary>
		/// Collection of planes for the elements of a poly profile.
		/// </summary>
		public BaseList<Plane> Planes {
			get { return planes; }
		}

		/// <summary>
		/// Material index of the sweep's top polygon.
		/// </summary>
		public int TopMatIndex {
			get { return topMatIndex; }
			set { topMatIndex = value; }
		}

		/// <summary>
		/// Material index of the sweep's bottom polygon.
		/// </summary>
		public int BottomMatIndex {
			get { return bottomMatIndex; }
			set { bottomMatIndex = value; }
		}

		/// <summary>
		/// Checks the path and adjusts the closed flag and point list if necessary.
		/// </summary>
		public void ValidatePath() {
			Poly3 poly = path as Poly3;
			// A path whose first and last points nearly meet becomes closed and loses the repeated
			// end point, so a point is never listed twice.
			if (poly != null && poly.FirstPoint.NearEqual(poly.LastPoint)) {
				poly.Closed = true;
				poly.Points.RemoveAt(poly.PointCount - 1);
			}
		}

		/// <summary>
		/// Computes the solid geometry of the node.
		/// </summary>
		/// <param name="texTransformList">List to add transforms to that describe texture mode transforms of this node. Used only for efficiency reasons.</param>
		/// <returns>Returns the solid geometry of the node.</returns>
		public override Solid ComputeSolid(Transform3DList texTransformList) {
			Poly3 poly3 = path as Poly3;
			// Only a valid Poly3 path and a valid profile give a solid; otherwise null is returned
			// and callers must handle it.
			if (poly3 == null || !poly3.IsValid)
				return null;
			Poly2 poly = profile.GetPoly2(true);
			if (poly == null || !poly.IsValid)
				return null;
			Solid solid = new Solid();
			solid.Sweep(poly, poly3, planes, topMatIndex, bottomMatIndex, matIndex, matIndex);

			solidInfo = new CsgSolidInfo(solid, this);
			solidInfo.RecalcNormals(); // Must be before texture transforms.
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
			if (destNode == null || object.ReferenceEquals(this, destNode))
				return;
			CsgNodeSweep castNode = destNode as CsgNodeSweep;
			if (castNode == null)
				return; // Destination node must be of same type.
			destNode.Name = name;
			destNode.MaterialIndex = matIndex;
			// Planes are not copied, so the destination keeps its own plane list even when the
			// path has a different point count.
			castNode.path.CopyValuesFrom(this.path);
			castNode.profile.CopyValuesFrom(this.profile);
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
			name = configCategory.GetValue("Name", ResourceHelper.GetString("strSweep"));
		}

		/// <summary>
		/// Writes default settings to xml config file.
		/// </summary>
		/// <param name="configCategory">Configuration category.</param>
		public override void WriteDefaults(CyConfigCategory configCategory) {
			if (configCategory == null)
				return;
			configCategory.SetValue("Name", name);
		}

		/// <summary>
		/// Gets or sets the width of the solid in X-axis units.
		/// </summary>
		public override double SolidWidth {
			get { return profile.GetBBox().Width; }
			set { }
		}

		/// <summary>
		/// Gets or sets the depth of the solid in Y-axis units.
		/// </summary>
		public override double SolidDepth {
			get {
				Poly3 poly = path as Poly3;
				// Depth is the path length for a Poly3 path and 0 for any other path type; the
				// setter ignores the value.
				if (poly != null)
					return poly.Length;
				return 0;
			}
			set { }
		}

		/// <summary>
		/// Gets or sets the height of the solid in Z-axis units.
		/// </summary>
		public override double SolidHeight {
			get { return profile.GetBBox().Height; }
			set { }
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
