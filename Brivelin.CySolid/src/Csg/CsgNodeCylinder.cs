using System;
using System.Collections.Generic;
using System.Text;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;

namespace Brivelin.CySolid.Csg
{
	/// <summary>
	/// Cylinder node in the CSG tree.
	/// </summary>
	[Serializable]
	public class CsgNodeCylinder : CsgNodeSolid
	{
		private const double defaultRadius = 1.0;
		private const double defaultHeight = 1.0;
		private const int defaultSegments = 16;

		private double myRadius;
		private double myHeight;
		private int mySegments;
		private int myTopMatIndex;
		private int myBottomMatIndex;

		/// <summary>
		/// Crates a new cylinder node instance.
		/// </summary>
		/// <param name="parentNode">Parent node.</param>
		public CsgNodeCylinder(CsgTreeNode parentNode)
			: base(parentNode)
		{
			// Cylinder texture mapping is fixed per node type and is not taken from the serialized
			// base data.
			textureModeParams = new TextureModeParams(TextureMode.Cylinder);
			name = ResourceHelper.GetString("strCylinder");
			myRadius = defaultRadius;
			myHeight = defaultHeight;
			mySegments = defaultSegments;
			// Top and bottom caps start with the side material taken from the base constructor, so
			// all faces match until changed.
			myTopMatIndex = matIndex;
			myBottomMatIndex = matIndex;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">Source node.</param>
		public CsgNodeCylinder(CsgNodeCylinder source)
			: base(source)
		{
			// The base constructor has already run with source by the time this check is reached.
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			myRadius = source.Radius;
			myHeight = source.myHeight;
			mySegments = source.mySegments;
			myTopMatIndex = source.myTopMatIndex;
			myBottomMatIndex = source.myBottomMatIndex;
		}

		/// <summary>
		/// Initializes a new CsgNodeCylinder instance with serialized data.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		/// <remarks>Constructor called during descrialization.</remarks>
		protected CsgNodeCylinder(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// Texture mode is rebuilt here rather than read, so it always comes out as Cylinder
			// after loading.
			textureModeParams = new TextureModeParams(TextureMode.Cylinder);
			myRadius = info.GetDouble("radius");
			myHeight = info.GetDouble("height");
			mySegments = info.GetInt32("segments");
			// Fallback for streams with eight or fewer members, which carry no cap material
			// entries; the caps then keep the side material.
			myTopMatIndex = matIndex;
			myBottomMatIndex = matIndex;
			try
			{
				// Streams with more than eight members are expected to hold the cap indices; if
				// reading them throws, the error is logged and the fallback values stay.
				if (info.MemberCount > 8)
				{
					myTopMatIndex = info.GetInt32("topMatIndex");
					myBottomMatIndex = info.GetInt32("bottomMatIndex");
				}
			}
			catch (Exception exception)
			{
				Logging.Log(this, exception);
			}
		}

		/// <summary>
		/// Clones a tree node.
		/// </summary>
		/// <returns>A copy of the node.</returns>
		public override object Clone()
		{
			return new CsgNodeCylinder(this);
		}

		/// <summary>
		/// Returns the data needed to serialize the node.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// Base values go first; the key names here must match those read by the
			// deserialization constructor.
			base.GetObjectData(info, context);
			info.AddValue("radius", myRadius);
			info.AddValue("height", myHeight);
			info.AddValue("segments", mySegments);
			info.AddValue("topMatIndex", myTopMatIndex);
			info.AddValue("bottomMatIndex", myBottomMatIndex);
		}

		/// <summary>
		/// Radius of base circle.
		/// </summary>
		public double Radius
		{
			get { return myRadius; }
			set { myRadius = value; }
		}

		/// <summary>
		/// Height.
		/// </summary>
		public double Height
		{
			get { return myHeight; }
			set { myHeight = value; }
		}

		/// <summary>
		/// Gets/sets the number of segments used to approximate the cylinder.
		/// </summary>
		public int Segments
		{
			get { return mySegments; }
			set { mySegments = value; }
		}

		/// <summary>
		/// Gets/sets the material index of the top of the cylinder.
		/// </summary>
		public int TopMatIndex
		{
			get { return myTopMatIndex; }
			set { myTopMatIndex = value; }
		}

		/// <summary>
		/// Gets/sets the material index of the bottom of the cylinder.
		/// </summary>
		public int BottomMatIndex
		{
			get { return myBottomMatIndex; }
			set { myBottomMatIndex = value; }
		}

		/// <summary>
		/// Computes the solid.
		/// </summary>
		/// <returns>The solid.</returns>
		public override Solid ComputeSolid(Transform3DList texTransformList)
		{
			Solid resultSolid = new Solid();
			resultSolid.Cylinder(myRadius, myHeight, mySegments, myTopMatIndex, myBottomMatIndex, matIndex);
			// The primitive is built upward from z = 0; shifting by half the height centres it on
			// the origin. With height 2 it spans z -1..1.
			resultSolid.Translate(0.0, 0.0, -0.5 * myHeight);
			solidInfo = new CsgSolidInfo(resultSolid, this);
			solidInfo.RecalcTexcoords();
			// Texture coordinates are computed in local space before the node transformation is
			// applied to the solid.
			solidInfo.TransformToFinal();
			solidInfo.PrepareTexGen_UpdateTexCoords();

			// The node transformation goes on last, after the solid info has captured the
			// untransformed geometry.
			resultSolid.Transform(transformation);
			return resultSolid;
		}

		/// <summary>
		/// Copies the solid parameter of this instance to another.
		/// </summary>
		/// <param name="destNode">The destination node.</param>
		public override void CopyNodeParams(CsgNodeSolid destNode)
		{
			// Copying onto itself or onto null does nothing.
			if (destNode == null || ReferenceEquals(this, destNode))
			{
				return;
			}
			CsgNodeCylinder myDestNode = destNode as CsgNodeCylinder;
			// A destination of another primitive type is left unchanged.
			if (myDestNode == null)
			{
				return;
			}
			destNode.Name = name;
			destNode.MaterialIndex = matIndex;
			myDestNode.Radius = myRadius;
			myDestNode.Height = myHeight;
			myDestNode.Segments = mySegments;
			myDestNode.myTopMatIndex = myTopMatIndex;
			myDestNode.myBottomMatIndex = myBottomMatIndex;
		}

		/// <summary>
		/// Reads the default parameters of the node from a configuration category.
		/// </summary>
		/// <param name="configCategory">The configuration category to read from.</param>
		public override void ReadDefaults(CyConfigCategory configCategory)
		{
			if (configCategory == null)
			{
				return;
			}
			// Cap material indices are not part of the stored defaults; only name and dimensions
			// are.
			name = configCategory.GetValue<string>("Name", ResourceHelper.GetString("strCylinder"));
			myRadius = configCategory.GetValue<double>("Radius", defaultRadius);
			myHeight = configCategory.GetValue<double>("Height", defaultHeight);
			mySegments = configCategory.GetValue<int>("Segments", defaultSegments);
		}

		/// <summary>
		/// Writes the default parameters of the node to a configuration category.
		/// </summary>
		/// <param name="configCategory">The configuration category to write to.</param>
		public override void WriteDefaults(CyConfigCategory configCategory)
		{
			if (configCategory == null)
			{
				return;
			}
			configCategory.SetValue("Name", name);
			configCategory.SetValue("Radius", myRadius);
			configCategory.SetValue("Height", myHeight);
			configCategory.SetValue("Segments", mySegments);
		}

		public override double SolidWidth
		{
			get { return 2.0 * myRadius; }
			// Width is the diameter. Setting a width of 4 gives a radius of 2.
			set { myRadius = 0.5 * value; }
		}

		public override double SolidDepth
		{
			// Depth equals width because the base is a circle; setting either changes the radius.
			get { return SolidWidth; }
			set { SolidWidth = value; }
		}

		public override double SolidHeight
		{
			get { return Height; }
			set { Height = value; }
		}

		internal override void AddMaterialIndices(List<int> indices)
		{
			base.AddMaterialIndices(indices);
			// Each cap index is added only if absent, so the list holds no duplicates.
			if (!indices.Contains(myTopMatIndex))
			{
				indices.Add(myTopMatIndex);
			}
			if (!indices.Contains(myBottomMatIndex))
			{
				indices.Add(myBottomMatIndex);
			}
		}

		internal override void AdjustMaterialIndices(int adjustment)
		{
			base.AdjustMaterialIndices(adjustment);
			// Both cap indices move by the same offset as the base material index.
			myTopMatIndex += adjustment;
			myBottomMatIndex += adjustment;
		}

		internal override void AdjustMaterialIndices(List<int> srcIndices, List<int> destIndices)
		{
			base.AdjustMaterialIndices(srcIndices, destIndices);
			int myIndex = srcIndices.IndexOf(myTopMatIndex);
			// srcIndices and destIndices are parallel lists: an index found at position n in
			// srcIndices is replaced by destIndices[n]. Values missing from srcIndices, or past the
			// end of destIndices, stay unchanged.
			if (myIndex >= 0 && myIndex < destIndices.Count)
			{
				myTopMatIndex = destIndices[myIndex];
			}
			myIndex = srcIndices.IndexOf(myBottomMatIndex);
			if (myIndex >= 0 && myIndex < destIndices.Count)
			{
				myBottomMatIndex = destIndices[myIndex];
			}
		}

		internal override void AdjustMaterialIndices(int removedIndex, int materialCount)
		{
			base.AdjustMaterialIndices(removedIndex, materialCount);
			myTopMatIndex = CsgNodeSolid.AdjustMaterialIndex(myTopMatIndex, removedIndex, materialCount);
			myBottomMatIndex = CsgNodeSolid.AdjustMaterialIndex(myBottomMatIndex, removedIndex, materialCount);
		}
	}
}
