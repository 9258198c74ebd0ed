using System;
using System.Collections.Generic;
using System.Text;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;

namespace Brivelin.CySolid.Csg
{
	/// <summary>
	/// Wedge node in the CSG tree.
	/// </summary>
	[Serializable]
	public class CsgNodeWedge : CsgNodeSolid
	{
		private const double defaultWidth = 1.0;
		private const double defaultDepth = 1.0;
		private const double defaultHeight = 1.0;

		private double myWidth;
		private double myDepth;
		private double myHeight;
		private int myTopMatIndex;
		private int myBottomMatIndex;

		/// <summary>
		/// Creates a new wedge node instance.
		/// </summary>
		/// <param name="parentNode">Parent node.</param>
		public CsgNodeWedge(CsgTreeNode parentNode)
			: base(parentNode)
		{
			// A wedge uses box-style texture mapping.
			textureModeParams = new TextureModeParams(TextureMode.Cube);
			name = ResourceHelper.GetString("strWedge");
			myWidth = defaultWidth;
			myDepth = defaultDepth;
			myHeight = defaultHeight;
			myTopMatIndex = matIndex;
			myBottomMatIndex = matIndex;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">Source node.</param>
		public CsgNodeWedge(CsgNodeWedge source)
			: base(source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			myWidth = source.myWidth;
			myDepth = source.myDepth;
			myHeight = source.myHeight;
			myTopMatIndex = source.myTopMatIndex;
			myBottomMatIndex = source.myBottomMatIndex;
		}

		/// <summary>
		/// Initializes a new CsgNodeWedge instance with serialized data.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		/// <remarks>Constructor called during descrialization.</remarks>
		protected CsgNodeWedge(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			textureModeParams = new TextureModeParams(TextureMode.Cube);
			myWidth = info.GetDouble("width");
			myDepth = info.GetDouble("depth");
			myHeight = info.GetDouble("height");
			// Cap materials default to the side material unless the stream has more than eight
			// members and supplies them.
			myTopMatIndex = matIndex;
			myBottomMatIndex = matIndex;
			try
			{
				// If reading the cap indices fails, the failure is logged and deserialization goes
				// on with the fallback values.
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
			return new CsgNodeWedge(this);
		}

		/// <summary>
		/// Returns the data needed to serialize the node.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("width", myWidth);
			info.AddValue("depth", myDepth);
			info.AddValue("height", myHeight);
			info.AddValue("topMatIndex", myTopMatIndex);
			info.AddValue("bottomMatIndex", myBottomMatIndex);
		}

		/// <summary>
		/// Gets/sets the width.
		/// </summary>
		public double Width
		{
			get { return myWidth; }
			set { myWidth = value; }
		}

		/// <summary>
		/// Gets/sets the depth.
		/// </summary>
		public double Depth
		{
			get { return myDepth; }
			set { myDepth = value; }
		}

		/// <summary>
		/// Gets/sets the height.
		/// </summary>
		public double Height
		{
			get { return myHeight; }
			set { myHeight = value; }
		}

		/// <summary>
		/// Gets/sets the material index of the top of the wedge.
		/// </summary>
		public int TopMatIndex
		{
			get { return myTopMatIndex; }
			set { myTopMatIndex = value; }
		}

		/// <summary>
		/// Gets/sets the material index of the bottom of the wedge.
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
			Poly3List polygons = new Poly3List(5);
			Poly3 poly;
			// One material index per polygon, in the order the polygons are added: floor gets the
			// bottom material, left, front and back get the side material, and the sloped roof
			// gets the top material.
			int[] indices = { myBottomMatIndex, matIndex, matIndex, matIndex, myTopMatIndex };

			// floor
			poly = new Poly3();
			poly.Points.Add(new Vector3(0.0, myDepth, 0.0));
			poly.Points.Add(new Vector3(myWidth, myDepth, 0.0));
			poly.Points.Add(new Vector3(myWidth, 0.0, 0.0));
			poly.Points.Add(new Vector3(0.0, 0.0, 0.0));
			polygons.Add(poly);

			// left
			poly = new Poly3();
			poly.Points.Add(new Vector3(0.0, 0.0, 0.0));
			poly.Points.Add(new Vector3(0.0, 0.0, myHeight));
			poly.Points.Add(new Vector3(0.0, myDepth, myHeight));
			poly.Points.Add(new Vector3(0.0, myDepth, 0.0));
			polygons.Add(poly);

			// front
			poly = new Poly3();
			poly.Points.Add(new Vector3(myWidth, 0.0, 0.0));
			poly.Points.Add(new Vector3(0.0, 0.0, myHeight));
			poly.Points.Add(new Vector3(0.0, 0.0, 0.0));
			polygons.Add(poly);

			// back
			poly = new Poly3();
			poly.Points.Add(new Vector3(0.0, myDepth, 0.0));
			poly.Points.Add(new Vector3(0.0, myDepth, myHeight));
			poly.Points.Add(new Vector3(myWidth, myDepth, 0.0));
			polygons.Add(poly);

			// roof
			poly = new Poly3();
			poly.Points.Add(new Vector3(myWidth, myDepth, 0.0));
			poly.Points.Add(new Vector3(0.0, myDepth, myHeight));
			poly.Points.Add(new Vector3(0.0, 0.0, myHeight));
			poly.Points.Add(new Vector3(myWidth, 0.0, 0.0));
			polygons.Add(poly);

			// Construct pairs polygons with indices by position, so the two lists must stay the
			// same length and in the same order.
			resultSolid.Construct(polygons, indices);
			// Centres the bounding box on the origin. With width 2, depth 4 and height 6 the box
			// spans -1..1, -2..2 and -3..3.
			resultSolid.Translate(-0.5 * myWidth, -0.5 * myDepth, -0.5 * myHeight);
			solidInfo = new CsgSolidInfo(resultSolid, this);
			solidInfo.RecalcTexcoords();
			// Texture coordinates are computed before the node transformation is applied.
			solidInfo.TransformToFinal();
			solidInfo.PrepareTexGen_UpdateTexCoords();

			resultSolid.Transform(transformation);
			return resultSolid;
		}

		/// <summary>
		/// Copies the solid parameter of this instance to another.
		/// </summary>
		/// <param name="destNode">The destination node.</param>
		public override void CopyNodeParams(CsgNodeSolid destNode)
		{
			if (destNode == null || ReferenceEquals(this, destNode))
			{
				return;
			}
			CsgNodeWedge myDestNode = destNode as CsgNodeWedge;
			// Parameters are copied only between wedges; other destination types are ignored.
			if (myDestNode == null)
			{
				return;
			}
			destNode.Name = name;
			destNode.MaterialIndex = matIndex;
			myDestNode.Width = myWidth;
			myDestNode.Depth = myDepth;
			myDestNode.Height = myHeight;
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
			// Cap material indices are not part of the stored defaults.
			name = configCategory.GetValue<string>("Name", ResourceHelper.GetString("strWedge"));
			myWidth = configCategory.GetValue<double>("Width", defaultWidth);
			myDepth = configCategory.GetValue<double>("Depth", defaultDepth);
			myHeight = configCategory.GetValue<double>("Height", defaultHeight);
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
			configCategory.SetValue("Width", myWidth);
			configCategory.SetValue("Depth", myDepth);
			configCategory.SetValue("Height", myHeight);
		}

		public override double SolidWidth
		{
			get { return Width; }
			set { Width = value; }
		}

		public override double SolidDepth
		{
			get { return Depth; }
			set { Depth = value; }
		}

		public override double SolidHeight
		{
			get { return Height; }
			set { Height = value; }
		}

		internal override void AddMaterialIndices(List<int> indices)
		{
			base.AddMaterialIndices(indices);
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
			// Cap indices move by the same offset as the base material index.
			myTopMatIndex += adjustment;
			myBottomMatIndex += adjustment;
		}

		internal override void AdjustMaterialIndices(List<int> srcIndices, List<int> destIndices)
		{
			base.AdjustMaterialIndices(srcIndices, destIndices);
			// Each cap index is remapped through the parallel lists srcIndices and destIndices;
			// indices with no usable match stay as they are.
			int myIndex = srcIndices.IndexOf(myTopMatIndex);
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
