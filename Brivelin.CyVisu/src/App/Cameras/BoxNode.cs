/*
 * Builds a box mesh centred on the origin from width, height and depth. The dimension setters and
 * CopyFrom only mark the node dirty. TessellatedNode then calls UpdateGeometry on its next
 * rebuild, which emits six four-vertex faces and refreshes the eight corner snap points.
 */
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using Floating87;

namespace App.Cameras
{
	class BoxNode : TessellatedNode
	{
		#region Fields
		/// <summary>
		/// Field initializers run before the TessellatedNode constructor, so the tessellation it
		/// triggers already sees the 1×1×1 defaults.
		/// </summary>
		private double width = 1;
		private double height = 1;
		private double depth = 1;
		#endregion

		#region Properties

		public double Width
		{
			get {return this.width;}
			set 
			{
				this.width = value;
				// Only flags a rebuild; the vertices change on the next Drawable or DisplayList
				// read.
				SetDirty(true);
			}
		}

		public double Height
		{
			get {return this.height;}
			set 
			{
				this.height = value;
				SetDirty(true);
			}
		}

		public double Depth
		{
			get {return this.depth;}
			set 
			{
				this.depth = value;
				SetDirty(true);
			}
		}
		#endregion

		#region Construction
		public BoxNode(ISceneNodeFactory creator)
			:base(creator)
		{
		}
		#endregion

		#region ISceneNode Members
		public override void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures)
		{
			if (!(sourceNode is BoxNode))
			    throw new BaseInvalidOperationException("sourceNode");

			// The base copy runs first, then the dimensions are taken over and the node is marked
			// dirty, so its mesh is rebuilt from them.
			base.CopyFrom (sourceNode, cloneMaterials, cloneTextures);
			BoxNode source = (BoxNode)sourceNode;
			this.width = source.Width;
			this.height = source.Height;
			this.depth = source.Depth;
			SetDirty(true);
		}
		#endregion

		#region Triangle Construction
		protected override void UpdateGeometry()
		{
			base.UpdateGeometry ();

			// Half extents: width spans the first coordinate, depth the second and height the
			// third. For example, width 2, height 4 and depth 6 put the faces at ±1, ±3 and ±2.
			double x = width / 2;
			double y = height / 2;
			double z = depth / 2;

			//front
			AddVertex( -x, -z,  y,	0,  0,  1,  0,  0);
			AddVertex(  x, -z,  y,	0,  0,  1,  0,  1);
			AddVertex(  x,  z,  y,	0,  0,  1,  1,  1);
			AddVertex( -x,  z,  y,	0,  0,  1,  1,  0);
			// Each face is four vertices with one shared normal and corner texture coordinates,
			// closed into a single face.
			AddFace();

			//back
			AddVertex( -x, -z, -y,	0,  0, -1,  1,  0);
			AddVertex( -x,  z, -y,	0,  0, -1,  0,  0);
			AddVertex(  x,  z, -y,	0,  0, -1,  0,  1);
			AddVertex(  x, -z, -y,	0,  0, -1,  1,  1);
			AddFace();

			//top
			AddVertex(  x,  z, -y,	0,  1,  0,  0,  1);
			AddVertex( -x,  z, -y,	0,  1,  0,  1,  1);
			AddVertex( -x,  z,  y,	0,  1,  0,  1,  0);
			AddVertex(  x,  z,  y,	0,  1,  0,  0,  0);
			AddFace();

			//bottom
			AddVertex(  x, -z, -y,	0, -1,  0,  1,  1);
			AddVertex(  x, -z,  y,	0, -1,  0,  1,  0);
			AddVertex( -x, -z,  y,	0, -1,  0,  0,  0);
			AddVertex( -x, -z, -y,	0, -1,  0,  0,  1);
			AddFace();

			//left
			AddVertex( -x,  z, -y,	-1,  0,  0,  0,  1);
			AddVertex( -x, -z, -y,	-1,  0,  0,  1,  1);
			AddVertex( -x, -z,  y,	-1,  0,  0,  1,  0);
			AddVertex( -x,  z,  y,	-1,  0,  0,  0,  0);
			AddFace();

			//right
			AddVertex(  x, -z, -y,	 1,  0,  0,  0,  1);
			AddVertex(  x,  z, -y,	 1,  0,  0,  1,  1);
			AddVertex(  x,  z,  y,	 1,  0,  0,  1,  0);
			AddVertex(  x, -z,  y,	 1,  0,  0,  0,  0);
			AddFace();

			#region Snap Points
			// Cleared first so repeated rebuilds don't pile up points; the eight entries are the
			// box corners.
			this.SnapPoints.Clear();
			this.SnapPoints.Add( new Vector3( -x,  z, -y));
			this.SnapPoints.Add( new Vector3( -x, -z, -y));
			this.SnapPoints.Add( new Vector3( -x, -z,  y));
			this.SnapPoints.Add( new Vector3( -x,  z,  y));
			this.SnapPoints.Add( new Vector3(  x, -z, -y));
			this.SnapPoints.Add( new Vector3(  x,  z, -y));
			this.SnapPoints.Add( new Vector3(  x,  z,  y));
			this.SnapPoints.Add( new Vector3(  x, -z,  y));
			#endregion
		}
		#endregion
	}
}
