/*
 * Builds and queries a triangle mesh node. Callers stage one polygon at a time, as an outer
 * contour plus optional holes, with the AddVertex and AddHoleVertex overloads. AddFace then
 * validates the polygon, reconciles its vertex normals with a polygon normal and appends triangles
 * to the committed vertex, index and face-normal arrays. Committed vertices are kept unmerged and
 * a deferred flag is set; the Vertices, Faces and edge accessors first run UpdateGeometry, which
 * merges duplicates and remaps indices, and edge adjacency is built lazily from the triangles. The
 * node is also its own display list, answers ray hits with a barycentric ray–triangle test,
 * reports which triangle edges are smooth from neighbouring face normals, and keeps a reference
 * count on its material.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Geometry;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;

namespace App.Cameras
{
    /// <summary>
    /// State falls in two stages: deferVertices and fullPoly hold the polygon currently being
    /// built, while vertices, indices, fnormals and edges hold the committed triangles.
    /// </summary>
    internal class MeshGeometryNode: SceneNode, IGeometryNode, ISceneNode, ICloneable, IDisplayList
	{
        #region  properties of geometry

        /// <summary>
        /// Grows point by point as triangle vertices are committed and is reset only by
        /// ClearGeometry, so merging duplicate vertices never shrinks it.
        /// </summary>
        private IBounds localBounds;
        private IMaterial material;
        /// <summary>
        /// True when committed vertices may still hold duplicates that UpdateGeometry has not
        /// merged yet; set by the private AddVertex and cleared by UpdateGeometry.
        /// </summary>
        private bool      deferred;
        private VertexArray vertices;
        /// <summary>
        /// Staging buffer for the polygon being built, holding outer-contour and hole vertices in
        /// the order added; every AddFace call empties it, whatever the outcome.
        /// </summary>
        private VertexArray deferVertices;

        /// <summary>
        /// Positions of the staged polygon split into contours: Contours[0] is the outer boundary
        /// and Contours[k + 1] holds hole k; it is handed to the tessellator together with
        /// deferVertices.
        /// </summary>
        private Poly3Ex fullPoly;

        /// <summary>
        /// Number of committed triangles, not the number of ints in indices; indices and fnormals
        /// use three slots per triangle.
        /// </summary>
        private int       indexCount;
        /// <summary>
        /// Three vertex indices per triangle; its length is a capacity and can exceed indexCount *
        /// 3.
        /// </summary>
        private int[]     indices;        
        private int edgeCount;
        /// <summary>
        /// Kept sorted by (v1, v2) through VertexEdgeComparer so that lookups can binary-search;
        /// null means not built yet or invalidated by a merge.
        /// </summary>
        private VertexEdge[] edges;
        /// <summary>
        /// Face normal of each triangle stored as three floats, parallel to indices.
        /// </summary>
        private float[]   fnormals;

		#endregion

		#region  children


        public override IBounds LocalBounds
		{
			get { return localBounds; }
		}

		public override bool Drawable
		{
            // The node counts as drawable once at least one vertex has been committed, because
            // only the private AddVertex grows the bounds.
            get { return !localBounds.Empty; }
		}


		/// <summary>
		/// The node is its own display list, so renderers read the same arrays through the
		/// IDisplayList members below.
		/// </summary>
		public override IDisplayList DisplayList
		{
			get { return this; }
		}

		#endregion

		#region  internal 


		/// <summary>
		/// Replaces this node's geometry and material with copies from another MeshGeometryNode;
		/// the current material reference is released first and the new one counted at the end, so
		/// counts stay balanced.
		/// </summary>
		public override void CopyFrom( ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures )
		{
            // The source node must be a mesh geometry node
            if ( !( sourceNode is MeshGeometryNode ) )
            {
                throw new BaseInvalidOperationException( "sourceNode" );
            }

            base.CopyFrom( sourceNode,  cloneMaterials, cloneTextures );

            if ( material != null )
            {
                material.ReferenceCount--;
            }

            // Drop the committed and staged geometry; the source's arrays are copied in below.
            vertices.Clear();
            deferVertices.Reset();
            fullPoly = null;

            edges = null;
			edgeCount = 0;
			fnormals = null;

			// get the source geometry
            MeshGeometryNode source = sourceNode as MeshGeometryNode;

            // Copy the local bounding box
            this.localBounds.CopyValuesFrom( source.localBounds );

            // Copy the vertices
            this.vertices = source.vertices.Clone();

            // Copy the faces
			indexCount = source.indexCount;
			// The arrays are sized to exactly the copied triangle count, so the next
			// AppendTriangle on this node grows them at once: its test fires when indexCount + 1
			// reaches length / 3.
			if ( indexCount > 0 )
			{
				indices = new int[ indexCount * 3 ];
				fnormals = new float[ indexCount * 3 ];
				Array.Copy( source.indices, 0, this.indices, 0, indexCount * 3 );
				Array.Copy( source.fnormals, 0, this.fnormals, 0, indexCount * 3 );
			}

            // Copy the edges
            edgeCount = source.edgeCount;
            // Copied edges stay valid because the copied indices and vertices are identical to the
            // source's.
            if ( edgeCount != 0 )
            {
                edges = new VertexEdge[edgeCount];
                Array.Copy( source.edges, 0, this.edges, 0, edgeCount );
            }
            
            // Copy the "deferred" flag
            this.deferred = source.deferred;

			// Copy the prototype material
			if ( cloneMaterials )
			{
                // Either a private clone of the source's material or the shared instance; in both
                // cases its reference count is raised once below.
                this.material = sourceNode.Material.Clone( cloneTextures );
			}
			else
			{
                this.material = sourceNode.Material;
			}
            this.material.ReferenceCount++;
		}


		/// <summary>
		/// Reports for face edges a (v0-v1), b (v1-v2) and c (v2-v0) whether each is a sharp
		/// border; an edge is smooth only when two faces share it and their face normals are
		/// parallel within tolerance.
		/// </summary>
		public override void GetFaceBorderInfo( int face, out bool aSharp, out bool bSharp, out bool cSharp )
		{
			// Every edge starts as sharp, so edges used by only one face, and any failure during
			// the lookup, leave it sharp.
			aSharp = bSharp = cSharp = true;

			// Merge duplicate vertices first so that touching triangles share vertex indices and
			// their common edges can be matched.
			if ( deferred )
			{
				UpdateGeometry();
			}

			if ( edges == null )
			{
				BuildEdges();
			}
			if ( edges == null || edgeCount == 0 )
			{
				return;
			}

			// Any exception, such as one from an out-of-range face number, is swallowed and leaves
			// the flags as set so far.
			try
			{
				int vertexOffset = face * 3;
				VertexEdge queryEdge = new VertexEdge();
				VertexEdgeComparer edgeComparer = new VertexEdgeComparer();

				for ( int i = 0; i < 3; i++ )
				{
					int v = indices[vertexOffset + i];
					int v2 = indices[vertexOffset + ( i+1 ) % 3];
					// Order the pair as (min, max), which is how BuildEdges stored it.
					queryEdge.v1 = Math.Min( v, v2 );
					queryEdge.v2 = Math.Max( v, v2 );

					// Valid because edges is kept sorted by this same comparer.
					int edgeIndex = Array.BinarySearch( edges, queryEdge, edgeComparer );
					if ( edgeIndex >= 0 && edges[edgeIndex].f1 >= 0 && edges[edgeIndex].f2 >= 0 )
					{
						// Abs makes opposite normals count as parallel as well. Example: normals
						// 0.5 degrees apart give a dot of about 0.99996, so 1 - dot is about
						// 0.00004 and the edge is smooth; at 1 degree the dot is about 0.99985 and
						// the edge stays sharp.
						double dot = Util.Abs( edges[edgeIndex].dot );
						if ( ( 1.0 - dot ) <= 0.0001 )
						{
							switch ( i )
							{
								case 0:
									aSharp = false;
									break;

								case 1:
									bSharp = false;
									break;

								case 2:
									cSharp = false;
									break;
							}
						}
					}
				}
			}
			catch
			{}
		}


		/// <summary>
		/// Resets the node to an empty mesh, dropping committed triangles and any staged polygon.
		/// It then calls ObjectRemovedFromSceneGraph with a null argument on every renderer in
		/// SceneManager.Renderers.
		/// </summary>
		public virtual void ClearGeometry()
		{
			localBounds.Reset();
			vertices.Clear();
			deferVertices.Reset();
			fullPoly = null;
			indexCount = 0;
			indices = null;
            edgeCount = 0;
			edges = null;
			fnormals = null;

			deferred = false;

			foreach ( IRenderer r in SceneManager.Renderers )
			{
				r.ObjectRemovedFromSceneGraph( null );
			}
		}

		/// <summary>
		/// 添加顶点信息
		/// </summary>
		public void AddVertex( Vertex3 vtx )
		{
			if ( vtx == null )
			{
				throw new BaseArgumentNullException( "vtx" );
			}

			AddVertex( vtx.Position.x, vtx.Position.y, vtx.Position.z, vtx.Normal.x, vtx.Normal.y, vtx.Normal.z, vtx.TextureCoordinate.x, vtx.TextureCoordinate.y );
		}

		/// <summary>
		/// 添加顶点信息
		/// </summary>
		public virtual void AddVertex( Vector3 vtx, Vector2 tex )
		{
			if ( vtx == null )
			{
				throw new BaseArgumentNullException( "vtx" );
			}

			if ( tex == null )
			{
				throw new BaseArgumentNullException( "tex" );
			}

			// Passes a zero normal, which AddFace replaces with the polygon normal.
			AddVertex( vtx.x, vtx.y, vtx.z, 0, 0, 0, tex.x, tex.y );
		}

		/// <summary>
		/// 添加顶点信息
		/// </summary>
		public virtual void AddVertex( Vector3 vtx, Vector3 nrm, Vector2 tex )
		{
			if ( vtx == null )
			{
				throw new BaseArgumentNullException( "vtx" );
			}

			if ( nrm == null )
			{
				throw new BaseArgumentNullException( "nrm" );
			}

			if ( tex == null )
			{
				throw new BaseArgumentNullException( "tex" );
			}

			AddVertex( vtx.x, vtx.y, vtx.z, nrm.x, nrm.y, nrm.z, tex.x, tex.y );
		}

		/// <summary>
		/// 添加顶点信息
		/// </summary>
		public virtual void AddVertex( double x, double y, double z, double u, double v )
		{
			// Passes a zero normal, which AddFace replaces with the polygon normal.
			AddVertex( x, y, z, 0, 0, 0, u, v );
		}

		/// <summary>
		/// 添加顶点信息
		/// </summary>
		public virtual void AddVertex( double x, double y, double z, double nx, double ny, double nz, double u, double v )
		{
			// 计算法向量模
			double length = Math.Sqrt( nx * nx + ny * ny + nz * nz );
			// Stages one outer-contour vertex for the next AddFace. A zero normal keeps length 1
			// and stays (0, 0, 0), which AddFace later replaces. Example: (0, 3, 4) has length 5
			// and is stored as (0, 0.6, 0.8).
			if ( length < double.Epsilon )
			{
				length = 1.0;
			}

			// NaN or infinite texture coordinates are forced to 0 before staging.
			if ( double.IsNaN( u ) || double.IsNegativeInfinity( u ) || double.IsPositiveInfinity( u ) )
			{
				u = 0;
			}
			if ( double.IsNaN( v ) || double.IsNegativeInfinity( v ) || double.IsPositiveInfinity( v ) )
			{
				v = 0;
			}

			// 加入顶点信息，其法向量坐标进行归一化处理
			Vertex vtx = new Vertex();
			vtx.u = u;
			vtx.v = v;
			vtx.nx = nx / length;
			vtx.ny = ny / length;
			vtx.nz = nz / length;
			vtx.x = x;
			vtx.y = y;
			vtx.z = z;

            // Each staged vertex goes into both deferVertices (full data) and fullPoly (position
            // only), so the two stay in step for the tessellator.
            deferVertices.Add( ref vtx );

            // The contour list is created lazily; a successful AddFace clears it rather than
            // nulling it, so later polygons reuse it.
            if( fullPoly == null )
            {
                fullPoly = new Poly3Ex();
            }
            if( fullPoly.ContourCount < 1 )
            {
                fullPoly.Contours.Add( new Poly3() );
            }
            fullPoly.Contours[0].Points.Add( new Vector3( x, y, z ) );
		}

		/// <summary>
		/// 添加顶点信息
		/// </summary>
		public virtual void AddVertex2( double x, double y, double z, double nx, double ny, double nz, double u, double v )
		{
			AddVertex( x, y, z, nx, ny, nz, u, v );
		}



		public void AddHoleVertex( int HoleIdx, Vector3 vtx, Vector2 tex )
		{
			if ( vtx == null )
			{
				throw new BaseArgumentNullException( "vtx" );
			}

			if ( tex == null )
			{
				throw new BaseArgumentNullException( "tex" );
			}

			// Stages a hole vertex with a zero normal, which AddFace replaces with the polygon
			// normal.
			AddHoleVertex( HoleIdx, vtx.x, vtx.y, vtx.z, 0, 0, 0, tex.x, tex.y );
		}


		/// <summary>
		///	添加三角形洞的顶点信息
		/// </summary>
		/// <param name="HoleIdx">三角形洞的编号，由0起编</param>
		public virtual void AddHoleVertex( int HoleIdx, Vector3 vtx, Vector3 nrm, Vector2 tex )
		{
			if ( vtx == null )
			{
				throw new BaseArgumentNullException( "vtx" );
			}

			if ( nrm == null )
			{
				throw new BaseArgumentNullException( "nrm" );
			}

			if ( tex == null )
			{
				throw new BaseArgumentNullException( "tex" );
			}

			AddHoleVertex( HoleIdx, vtx.x, vtx.y, vtx.z, nrm.x, nrm.y, nrm.z, tex.x, tex.y );
		}

		/// <summary>
		/// 添加洞顶点信息
		/// </summary>
		public virtual void AddHoleVertex( int HoleIdx, double x, double y, double z, double u, double v )
		{
			AddHoleVertex( HoleIdx, x, y, z, 0, 0, 0, u, v );
		}

		/// <summary>
		/// 添加洞顶点信息
		/// </summary>
		public virtual void AddHoleVertex( int HoleIdx, double x, double y, double z, double nx, double ny, double nz, double u, double v )
		{
			// Holes are numbered from 0 by the caller; a negative number is rejected before
			// anything is staged.
			if ( HoleIdx < 0 )
			{
				throw new BaseArgumentOutOfRangeException( "HoleIdx" );
			}

			// 加入顶点信息前先计算法向量模
			double length = Math.Sqrt( nx * nx + ny * ny + nz * nz );
			// Unlike AddVertex, which tests against double.Epsilon, this overload leaves any
			// normal shorter than 1e-8 unscaled.
			if ( length < 1e-8 )
			{
				length = 1;
			}

			if ( double.IsNaN( u ) || double.IsNegativeInfinity( u ) || double.IsPositiveInfinity( u ) )
			{
				u = 0;
			}
			if ( double.IsNaN( v ) || double.IsNegativeInfinity( v ) || double.IsPositiveInfinity( v ) )
			{
				v = 0;
			}

			// 加入顶点信息 其法向量坐标进行归一化处理
			Vertex vtx = new Vertex();
			vtx.u = u;
			vtx.v = v;
			vtx.nx = nx / length;
			vtx.ny = ny / length;
			vtx.nz = nz / length;
			vtx.x = x;
			vtx.y = y;
			vtx.z = z;
            // Hole vertices share the staging buffer with outer vertices, so deferVertices.Count
            // in AddFace counts both.
            deferVertices.Add( ref vtx );

			// Contour 0 is the outer boundary, so hole k lives in contour k + 1. Example: the
			// first vertex of hole 2 on a fresh polygon creates contours 0 through 3, and 1 and 2
			// stay empty until filled; AddFace drops any contour with fewer than three points.
			HoleIdx += 1;
            if( fullPoly == null )
            {
                fullPoly = new Poly3Ex();
            }
            if( fullPoly.ContourCount < 1 )
            {
                fullPoly.Contours.Add( new Poly3() );
            }
            if( fullPoly.ContourCount <= HoleIdx )
            {
                while( fullPoly.ContourCount <= HoleIdx )
                    fullPoly.Contours.Add( new Poly3() );
            }
            fullPoly.Contours[HoleIdx].Points.Add( new Vector3( x, y, z ) );
		}

		/// <summary>
		/// 添加洞顶点信息
		/// </summary>
		public virtual void AddHoleVertex2( int HoleIdx, double x, double y, double z, double nx, double ny, double nz, double u, double v )
		{
			AddHoleVertex( HoleIdx, x, y, z, nx, ny, nz, u, v );
		}

        
		/// <summary>
		/// 添加多边形
		/// </summary>
		public virtual void AddPolygon( Poly3 poly )
		{
			// Stages every point with a zero normal and commits the polygon as one face; a null or
			// empty polygon adds nothing.
			if ( poly == null || poly.Points.Count == 0 )
			{
				return;
			}

			foreach ( Vector3 p in poly.Points )
			{
				AddVertex( p, new Vector2() );
			}
			AddFace();
		}

		/// <summary>
		/// Each polygon gets its own AddFace call, so a rejected polygon does not affect the
		/// others.
		/// </summary>
		public virtual void AddPolygons( Poly3List polys )
		{
			if ( polys == null || polys.Count == 0 )
			{
				return;
			}

			foreach ( Poly3 poly in polys )
			{
				AddPolygon( poly );
			}
		}


		/// <summary>
		/// 添加带洞的多边形
		/// </summary>
		public virtual void AddPolygon( Poly3Ex poly )
		{
			// Contour 0 is staged as the outer boundary and contour i (i >= 1) as hole i - 1,
			// matching the numbering AddHoleVertex expects.
			if ( poly == null || poly.ContourCount == 0 )
			{
				return;
			}

			foreach ( Vector3 p in poly.Contours[0].Points )
			{
				AddVertex( p, new Vector2() );
			}

			for ( int i = 1; i < poly.ContourCount; i++ )
			{
				foreach ( Vector3 p in poly.Contours[i].Points )
				{
					AddHoleVertex( (i-1), p, new Vector2() );
				}
			}
			AddFace();
		}

		public virtual void AddPolygons( Poly3ExList polys )
		{
			if ( polys == null || polys.Count == 0 )
			{
				return;
			}

			foreach ( Poly3Ex poly in polys )
			{
				AddPolygon( poly );
			}
		}

		/// <summary>
		/// 添加三角形
		/// </summary>
		public virtual void AddFace()
		{
			// Commits the staged polygon. It is dropped when it has fewer than three vertices, no
			// usable contour, a non-finite position or no computable normal; otherwise each vertex
			// normal is reconciled with the polygon normal n and triangles are appended. Every
			// path empties the staging buffer before returning, so the next polygon starts fresh.
			if ( deferVertices.Count < 3 )
			{
				deferVertices.Reset();
				fullPoly = null;
				return;
			}
            
            // Eliminate empty contours
            for( int i = fullPoly.ContourCount - 1; i >= 0; i-- )
            {
                // Walking backwards keeps the remaining indices valid while RemoveAt shifts later
                // contours down.
                if( fullPoly.Contours[i].PointCount < 3 )
                {
                    fullPoly.Contours.RemoveAt( i );
				}
			}
            // If every contour was too short, the polygon is abandoned.
            if( fullPoly.ContourCount == 0 )
            {
                deferVertices.Reset();
                return;
            }

			// Validate vertices
			for ( int i = 0; i < deferVertices.Count; i++ )
			{
				// A single non-finite coordinate discards the whole polygon.
				Vertex v = deferVertices.GetItem( i );

				if ( double.IsNaN( v.x ) ||
                     double.IsInfinity( v.x ) ||
					 double.IsNaN( v.y ) ||
                     double.IsInfinity( v.y ) ||
					 double.IsNaN( v.z ) ||
                     double.IsInfinity( v.z ) )
				{
					deferVertices.Reset();
                    fullPoly.Contours.Clear();
					return;
				}
			}

            // Ensure poly holes are oriented
            // in clockwise sense
            for( int i = 0; i < fullPoly.ContourCount; i++ )
            {
                // Contour 0 keeps its orientation; any later contour that ContourIsHole does not
                // already report as a hole is reversed.
                if( i > 0 && !fullPoly.ContourIsHole( i ) )
                {
                    fullPoly.Contours[i].Revert();
                }
            }

			Vector3 n;

			// Triangle
			if ( deferVertices.Count == 3 && fullPoly.ContourCount == 1 )
			{
				// Plain triangle: the normal is the cross product of unit edge vectors, and the
				// triangle is rejected as degenerate if any edge or the normal is shorter than
				// 1e-5.
				bool degenerate = false;

				// 判断三点是否在一条直线上
				Vertex vtx1 = deferVertices.GetItem( 0 );
				Vertex vtx2 = deferVertices.GetItem( 1 );
				Vertex vtx3 = deferVertices.GetItem( 2 );

                // Compute unit-edge-vectors, ensure they're not too small
				Vector3 v1 = new Vector3( vtx2.x - vtx1.x, vtx2.y - vtx1.y, vtx2.z - vtx1.z );
                // Normalize returns the length before scaling, and that length is what is tested.
                if( v1.Normalize() < 1e-5 )
                {
                    degenerate = true;
                }
				Vector3 v2 = new Vector3( vtx3.x - vtx1.x, vtx3.y - vtx1.y, vtx3.z - vtx1.z );
                if( v2.Normalize() < 1e-5 )
                {
                    degenerate = true;
                }
				Vector3 v3 = new Vector3( vtx2.x - vtx3.x, vtx2.y - vtx3.y, vtx2.z - vtx3.z );
                if( v3.Normalize() < 1e-5 )
                {
                    degenerate = true;
                }

                // Compute normal
				n = new Vector3();
                // With vertices (0,0,0), (1,0,0), (0,1,0) this gives (0, 0, 1); collinear points
                // such as (0,0,0), (1,0,0), (2,0,0) give zero length and are rejected.
                n.x = v1.y * v2.z - v1.z * v2.y;
                n.y = v1.z * v2.x - v1.x * v2.z;
                n.z = v1.x * v2.y - v1.y * v2.x;
                if( n.Normalize() < 1e-5 )
                {
					degenerate = true;
				}

                // If triangle is degenerate
				if ( degenerate )
				{
                    deferVertices.Reset();
                    fullPoly.Contours.Clear();
					return;
				}
			}
			else
			{
				// 保证三角形至少是顺义针的 
				// (接口使用者需要根据绘制模式进行设置，最好都设为CCW)
				try
				{
					// Polygons with holes or more than three vertices take the normal of the plane
					// computed by fullPoly; if that throws, the polygon is dropped.
					n = fullPoly.GetPolygonPlane().Normal;
				}
				catch
				{
	                deferVertices.Reset();
	                fullPoly.Contours.Clear();
					return;
				}
				// A zero plane normal falls back to the mean of the first three vertex normals,
				// and the polygon is dropped if that mean also has no length.
				if ( n.Length < double.Epsilon )
				{
					// Compute average
	                Vertex vtx1 = deferVertices.GetItem( 0 );
	                Vertex vtx2 = deferVertices.GetItem( 1 );
	                Vertex vtx3 = deferVertices.GetItem( 2 );
					n.x = ( vtx1.nx + vtx2.nx + vtx3.nx ) / 3;
					n.y = ( vtx1.ny + vtx2.ny + vtx3.ny ) / 3;
					n.z = ( vtx1.nz + vtx2.nz + vtx3.nz ) / 3;
					if ( n.Normalize() < double.Epsilon )
					{
	                    deferVertices.Reset();
	                    fullPoly.Contours.Clear();
						return;
					}
				}
			}
            
			// 三角面片法线约定注意区分 (0,0,-1) and (0,0,1)
			for ( int j = 0; j < deferVertices.Count; j++ )
			{
				// Each vertex normal is reconciled with n so shading agrees with the face: invalid
				// or near-zero normals take n, normals nearly perpendicular to n take n, and
				// normals facing away from n are negated.
				Vertex vtx = deferVertices.GetItem( j );
                
                // 如果传入值是NaN 或者infinity
				if ( double.IsNaN( vtx.nx ) || double.IsInfinity( vtx.nx )
                    || double.IsNaN( vtx.ny ) || double.IsInfinity( vtx.ny )
					|| double.IsNaN( vtx.nz ) || double.IsInfinity( vtx.nz ) )
				{
					// Use polygon normal
					vtx.nx = n.x;
					vtx.ny = n.y;
					vtx.nz = n.z;

				} // if Normal not specified or invalid
                // 法向量过短或与多边形法向量近乎垂直时，用多边形法向量
                else
				{
					// Squared length; staged normals are unit length or zero, so this catches the
					// zero normals passed by the overloads that take none.
					double vtxLength = vtx.nx * vtx.nx + vtx.ny * vtx.ny + vtx.nz * vtx.nz;
					if ( vtxLength < 1e-5 )
					{
						// using poly normal (notice if poly has correct orientation...)
						vtx.nx = n.x;
						vtx.ny = n.y;
						vtx.nz = n.z;
					}
                    else
                    {
                        double dot = vtx.nx * n.x + vtx.ny * n.y + vtx.nz * n.z;
                        // Staged normals are unit length, so for a unit n a dot below 0.25 in
                        // magnitude means an angle to n between about 75.5 and 104.5 degrees.
                        if( Math.Abs( dot ) < 0.25 ) // nearly perpendicular to the polygon normal
                        {
                            vtx.nx = n.x;
                            vtx.ny = n.y;
                            vtx.nz = n.z;
                        }
                        else
                        {
                            // Example: a staged normal (0, 0, -1) against n = (0, 0, 1) has dot -1
                            // and is flipped to (0, 0, 1).
                            if( dot < 0 ) // pointing away from the polygon normal
                            {
                                vtx.nx = -vtx.nx;
                                vtx.ny = -vtx.ny;
                                vtx.nz = -vtx.nz;
                            }
                        }
                    }
				}

                // NaN texture coordinates become 0, and infinities are clamped to -1 or 1.
                if( double.IsNaN( vtx.u ) )
                {
                    vtx.u = 0;
                }
                else if( double.IsNegativeInfinity( vtx.u ) )
                {
                    vtx.u = -1;
                }
                else if( double.IsPositiveInfinity( vtx.u ) )
                {
                    vtx.u = 1;
                }

                if( double.IsNaN( vtx.v ) )
                {
                    vtx.v = 0;
                }
                else if( double.IsNegativeInfinity( vtx.v ) )
                {
                    vtx.v = -1;
                }
                else if( double.IsPositiveInfinity( vtx.v ) )
                {
                    vtx.v = 1;
                }

				// write back
				deferVertices.PutItem( j, ref vtx );
			}

            

            // If we have 5+ verices altogether (contours+verts)
            // or we have more than one contour, we must tesselate
            if( deferVertices.Count > 4 ||
                fullPoly.ContourCount > 1 )
            {
                // Tessellation is used for more than four staged vertices or for any polygon with
                // a hole.
                try
                {
                    // Tesselate
                    VertexArray tris = VertexTesselator.Tesselate( fullPoly, deferVertices );
                    // A null result from the tessellator abandons the polygon.
                    if( tris == null )
                    {
                        deferVertices.Reset();
                        fullPoly.Contours.Clear();
                        return;
                    }
                    
                    // The result is a flat list with three vertices per triangle.
                    for( int i = 0; i < tris.Count; i+= 3 )
                    {
                        Vertex vt1 = tris.GetItem( i );
                        Vertex vt2 = tris.GetItem( i + 1 );
                        Vertex vt3 = tris.GetItem( i + 2 );

                        Vector3 v1 = new Vector3( vt2.x-vt1.x, vt2.y-vt1.y, vt2.z-vt1.z );
                        Vector3 v2 = new Vector3( vt3.x-vt1.x, vt3.y-vt1.y, vt3.z-vt1.z );
						v1.Normalize();
						v2.Normalize();

						// Each triangle's own normal is compared with n, and vt1 and vt3 are
						// swapped when they disagree, so every output triangle winds the same way
						// as the polygon.
						Vector3 n2 = v1.CrossProduct( v2 );
                        double   dot = Vector3.DotProduct( n2, n );

                        Vertex tempVtx;
                        if( dot < 0 )
                        {
                            tempVtx = vt1;
                            vt1 = vt3;
                            vt3 = tempVtx;
                        }
                        
                        // Each tessellated vertex is appended separately, duplicates included;
                        // UpdateGeometry merges them later.
                        int v11 = AddVertex( ref vt1 );
                        int v21 = AddVertex( ref vt2 );
                        int v31 = AddVertex( ref vt3 );
                        
                        // Every triangle of the polygon stores the shared polygon normal n as its
                        // face normal, not its own normal.
                        AppendTriangle( v11, v21, v31, n );
                    }
                }
                catch
                {
                    deferVertices.Reset();
                    fullPoly.Contours.Clear();
                    return;
                }
            }
            // Single contour, 4 vertices - just use 2 triangles
            else if( deferVertices.Count == 4 )
            {
                // Four vertices are split into two triangles fanned from the third vertex: staged
                // vertices 0..3 give triangles (2, 3, 0) and (2, 0, 1), which keep the staged
                // winding.
                int v1, v2, v3, v4;
                Vertex v;
                v = deferVertices.GetItem( 0 );
                v1 = AddVertex( ref v );
                v = deferVertices.GetItem( 1 );
                v2 = AddVertex( ref v );
                v = deferVertices.GetItem( 2 );
                v3 = AddVertex( ref v );
                v = deferVertices.GetItem( 3 );
                v4 = AddVertex( ref v );
                AppendTriangle( v3, v4, v1, n );
                AppendTriangle( v3, v1, v2, n );
            }
            // Note: Must be three vertices
            else
            {
				// Reached only with three vertices in a single contour, the case that already
				// passed the degeneracy test above.
				int v1, v2, v3;
				Vertex v = deferVertices.GetItem( 0 );
                v1 = AddVertex( ref v );
				v = deferVertices.GetItem( 1 );
				v2 = AddVertex( ref v );
				v = deferVertices.GetItem( 2 );
				v3 = AddVertex( ref v );
                AppendTriangle( v1, v2, v3, n );
            }
            
            // Reset vertices and polygons
            deferVertices.Reset();
            fullPoly.Contours.Clear();
		}

		/// <summary>
		/// Adds a display list to the geometry node
		/// </summary>
		/// <param name="list">The display list to add</param>
		public virtual void AddDisplayList( IDisplayList list )
		{
            // Copies another display list face by face: each face's three vertices are staged with
            // position, normal and texture coordinate and committed through AddFace, so the copy
            // goes through the same validation and may drop faces.
            int[] idx = new int[3];
			// Adding this node to itself is refused, since each AddFace raises the FaceCount that
			// the loop reads.
			if ( list == null || object.ReferenceEquals( list, this ) || list.FaceCount == 0 )
			{
				return;
			}

            // These three vectors are reused for every vertex; AddVertex copies their components
            // at once, so reuse does not mix vertices.
            Vector3 v = new Vector3();
            Vector3 n = new Vector3();
            Vector2 t = new Vector2();
			for ( int i = 0; i < list.FaceCount; i++ )
			{
                list.GetFace( i, ref idx[0], ref idx[1], ref idx[2] );
				for ( int j = 0; j < 3; j++ )
				{
                    list.GetVertex( idx[j], v );
					list.GetNormal( idx[j], n );
					list.GetTexcoord( idx[j], t );
					AddVertex( v, n, t );
				} // for each vertex
				AddFace();
			} // for each face
		}

        #endregion
        
        #region Public properties

        /// <summary>
        /// Returns the merged vertex count; reading it runs UpdateGeometry when vertices are
        /// pending.
        /// </summary>
        public virtual int VertexCount
        {
            get
            {
                if( vertices == null )
                {
                    return 0;
                }
                if( deferred )
                {
                    UpdateGeometry();
                }
                return vertices.Count;
            }
        }

        /// <summary>
        /// UpdateGeometry empties the old array and swaps in a new one, so a reference kept across
        /// later AddFace calls ends up pointing at an emptied array.
        /// </summary>
        public virtual VertexArray Vertices
        {
            get
            {
                if( deferred )
                {
                    UpdateGeometry();
                }
                return vertices;
            }
        }



        /// <summary>
        /// No UpdateGeometry is needed here: merging remaps indices but never changes the triangle
        /// count.
        /// </summary>
        public virtual int FaceCount
        {
            get { return indexCount; }
        }
        
        /// <summary>
        /// Its length can exceed FaceCount * 3; only the first FaceCount * 3 entries are
        /// meaningful.
        /// </summary>
        public virtual int[] Faces
        {
            get
            {
                if( deferred )
                {
                    UpdateGeometry();
                }
                return indices;
            }
        }

        /// <summary>
        /// UpdateGeometry does not touch face normals, so this is valid whether or not geometry is
        /// pending.
        /// </summary>
        public virtual float[] FaceNormals
        {
            get { return fnormals; }
        }

        /// <summary>
        /// Edges are built only after any pending merge, because merging can join triangles that
        /// had only shared positions.
        /// </summary>
        public virtual int EdgeCount
        {
            get
            {
                if( deferred )
                {
                    UpdateGeometry();
                }
                if( edges == null )
                {
                    BuildEdges();
                }
                return edgeCount;
            }
        }

        /// <summary>
        /// The array is sorted by (v1, v2), which FindEdge's binary search relies on.
        /// </summary>
        public virtual VertexEdge[] Edges
        {
            get
            {
                if( deferred )
                {
                    UpdateGeometry();
                }
                if( edges == null )
                {
                    BuildEdges();
                }
                return edges;
            }
        }


		#endregion

		#region Standard ISceneNode Implementation
		
		public override IMaterial Material
		{
			get
			{
				return material;
			}
			// Assigning null selects SceneManager.DefaultMaterial. The new material's count is
			// raised before the old one's is lowered, and assigning the current material changes
			// nothing, so a material still in use never loses its count.
			set
			{
                IMaterial old = material;
                if( old == value )
                {
                    return;
                }

                // Set new material, or auto-create from prototype
                if( value != null )
                {
                    material = value;
                }
                else
                {
                    material = SceneManager.DefaultMaterial;
                }
                material.ReferenceCount++;

                // Mark old material candidate for removal
                if( old != null )
                {
                    old.ReferenceCount--;
                }
			} // set
		}

        
        public virtual ISceneNode SceneNode
        {
            get
            {
                return this;
            }
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Reads committed vertices directly, without UpdateGeometry. GetFace also reads the
        /// current indices, so the two stay consistent as long as no merging accessor runs in
        /// between.
        /// </summary>
        public virtual void GetVertex( int index, Vector3 vtx )
        {
            // Get the vertex
            Vertex v = vertices.GetItem( index );
            
            // Assign to vector3 pos
            vtx.x = v.x;
            vtx.y = v.y;
            vtx.z = v.z;
        }


        public virtual void GetNormal( int index, Vector3 nrm )
        {
            // Get the vertex
            Vertex v = vertices.GetItem( index );
            
            // Assign to vector3 pos
            nrm.x = v.nx;
            nrm.y = v.ny;
            nrm.z = v.nz;
        }


        public virtual void GetTexcoord( int index, Vector2 tex )
        {
            // Get the vertex
            Vertex v = vertices.GetItem( index );
            
            // Assign to vector3 pos
            tex.x = v.u;
            tex.y = v.v;
        }

        /// <summary>
        /// The face number times three gives the first of its three slots; for example, face 2
        /// reads indices[6] to indices[8].
        /// </summary>
        public virtual void GetFace( int index, ref int vtx0, ref int vtx1, ref int vtx2 )
        {
            int idx = index * 3;
            vtx0 = indices[idx];
            vtx1 = indices[idx+1];
            vtx2 = indices[idx+2];
        }
        
        /// <summary>
        /// Edges are not built here; read EdgeCount or Edges first so the array exists.
        /// </summary>
        public virtual void GetEdge( int index, ref VertexEdge edge )
        {
            edge = edges[index];
        }

        /// <summary>
        /// Face normals are stored as floats, so the returned vector has float precision.
        /// </summary>
        public virtual void GetFaceNormal( int index, Vector3 fnrm )
        {
            index *= 3;
            fnrm.x = fnormals[index];
            fnrm.y = fnormals[index+1];
            fnrm.z = fnormals[index+2];
        }


		/* This intersection routine just happens to be an implementation of the
		 * Möller–Trumbore Intersection Algorithm http://en.wikipedia.org/wiki/Möller–Trumbore_Intersection_Algorithm
		 */
		public virtual bool Intersection( Ray ray, Vector3 pos, Vector3 nrm, Vector2 tex, out int face )
		{
            // Finds the nearest triangle hit along the ray within ray.length and fills the
            // position, normal and texture coordinate when their vectors are given; face returns
            // the hit triangle, or -1 on a miss.
            bool hit = false;
            face = -1;

            Vector3 fnrm = new Vector3();
            // Unless the material is two-sided, triangles whose stored face normal points along
            // the ray (positive dot) are skipped as back faces.
            bool twoSided = ( material != null && material.TwoSided );

            for( int i = 0; i < indexCount; i++ )
            {
                GetFaceNormal( i, fnrm );
                if( twoSided || !( Vector3.DotProduct( ray.direction, fnrm ) > 0 ) )
                {
                    Vertex A = vertices.GetItem( indices[i*3] );
                    Vertex B = vertices.GetItem( indices[i*3+1] );
                    Vertex C = vertices.GetItem( indices[i*3+2] );

                    // Find vectors for two edges sharing point A.
                    double edge1X = B.x - A.x,
                    edge1Y = B.y - A.y,
                    edge1Z = B.z - A.z,
                    edge2X = C.x - A.x,
                    edge2Y = C.y - A.y,
                    edge2Z = C.z - A.z;
                    
                    // Begin calculating determinant - also used to calculate u parameter.
                    double pvecX = ray.direction.y * edge2Z - ray.direction.z * edge2Y;
                    double pvecY = ray.direction.z * edge2X - ray.direction.x * edge2Z;
                    double pvecZ = ray.direction.x * edge2Y - ray.direction.y * edge2X;
                    
                    // If determinant is near zero, ray lies in plane of triangle.
                    double det = edge1X * pvecX + edge1Y * pvecY + edge1Z * pvecZ;
                    
                    // Rays nearly parallel to the triangle plane (|det| below 1e-8) are skipped.
                    if( Math.Abs( det ) >= 1e-8 )
					{
                        double invDet = 1 / det;

                        // Calculate distance from vert0 to ray origin.
                        double tvecX = ray.origin.x - A.x;
                        double tvecY = ray.origin.y - A.y;
                        double tvecZ = ray.origin.z - A.z;

                        // Calculate u and verify it is inside the triangle.
                        double u = ( tvecX * pvecX + tvecY * pvecY + tvecZ * pvecZ ) * invDet;
                        
                        // u and v are the barycentric weights of B and C; the point lies inside
                        // the triangle when u >= 0, v >= 0 and u + v <= 1.
                        if( 0 <= u && u <= 1 )
						{
                            double qvecX = tvecY * edge1Z - tvecZ * edge1Y,
                            qvecY = tvecZ * edge1X - tvecX * edge1Z,
                            qvecZ = tvecX * edge1Y - tvecY * edge1X;

                            // Calcualte v and verify it is inside the triangle.
                            double v = (ray.direction.x * qvecX + ray.direction.y * qvecY
                                      + ray.direction.z * qvecZ) * invDet;

                            if( v >= 0 && v + u <= 1 )
							{
                                double t = ( edge2X * qvecX + edge2Y * qvecY + edge2Z * qvecZ ) * invDet;
                                // t is measured in units of ray.direction. Since ray.length is
                                // lowered to t on every hit below, a later triangle only wins when
                                // it is closer, so the loop ends with the nearest hit.
                                if( t > 0 && t <= ray.length )
								{
									if( pos != null )
									{
										// Ray vector with length set to closest intersection point
										pos.x = ray.origin.x + ray.direction.x * t;
										pos.y = ray.origin.y + ray.direction.y * t;
										pos.z = ray.origin.z + ray.direction.z * t;
                                    }

                                    // If normal vector was requested, calc it
                                    if( nrm != null )
                                    {
                                        double nrm1x = B.nx - A.nx,
                                               nrm1y = B.ny - A.ny,
                                               nrm1z = B.nz - A.nz,
                                               nrm2x = C.nx - A.nx,
                                               nrm2y = C.ny - A.ny,
                                               nrm2z = C.nz - A.nz;

                                        // Compute normal
                                        nrm.x = A.nx + nrm1x * u + nrm2x * v;
                                        nrm.y = A.ny + nrm1y * u + nrm2y * v;
                                        nrm.z = A.nz + nrm1z * u + nrm2z * v;
                                        nrm.Normalize();

                                        // Back face hit: flip the normal towards the ray
                                        if( Vector3.DotProduct( ray.direction, fnrm ) > 0 )
                                        {
                                            // Only reachable for two-sided materials, since back
                                            // faces are otherwise skipped above.
                                            nrm.Invert();
                                        }
                                    }

                                    // If texcoord vector was requested, calc it
                                    if( tex != null )
                                    {
                                        // Texture coordinates are interpolated with the same
                                        // weights as the normal.
                                        double tex1x = B.u - A.u,
                                               tex1y = B.v - A.v,
                                               tex2x = C.u - A.u,
                                               tex2y = C.v - A.v;
                                        
                                        // Calculate texture coords using u,v
                                        tex.x = A.u + tex1x * u + tex2x * v;
                                        tex.y = A.v + tex1y * u + tex2y * v;
                                    }
                                    
									ray.length = t;
									hit = true;
                                    face = i;
								}
							}
						}
					} // if determinant not near zero
                } // if backface or polyside match
            } // for each triangle
			
            return hit;
		}



		/// <summary>
		/// 射线是否与面片相交
		/// </summary>
		public virtual bool Intersects( Ray ray )
		{
            // Boolean-only variant with no back-face culling and no nearest search; it returns on
            // the first triangle hit at a distance greater than 0 and at most ray.length.
            for( int i = 0; i < indexCount; i++ )
            {
                Vertex A = vertices.GetItem( indices[i*3] );
                Vertex B = vertices.GetItem( indices[i*3+1] );
                Vertex C = vertices.GetItem( indices[i*3+2] );

                // Find vectors for two edges sharing point A.
                double edge1X = B.x - A.x,
                edge1Y = B.y - A.y,
                edge1Z = B.z - A.z,
                edge2X = C.x - A.x,
                edge2Y = C.y - A.y,
                edge2Z = C.z - A.z;
                
                // Begin calculating determinant - also used to calculate s parameter.
                double pvecX = ray.direction.y * edge2Z - ray.direction.z * edge2Y;
                double pvecY = ray.direction.z * edge2X - ray.direction.x * edge2Z;
                double pvecZ = ray.direction.x * edge2Y - ray.direction.y * edge2X;
                
                // If determinant is near zero, ray lies in plane of triangle.
                double det = edge1X * pvecX + edge1Y * pvecY + edge1Z * pvecZ;
                
                if( Math.Abs( det ) >= 1e-8 )
				{
                    double invDet = 1 / det;

                    // Calculate distance from vert0 to ray origin.
                    double tvecX = ray.origin.x - A.x,
                    tvecY = ray.origin.y - A.y,
                    tvecZ = ray.origin.z - A.z;

                    // Calculate s and verify it is inside the triangle.
                    double s = ( tvecX * pvecX + tvecY * pvecY + tvecZ * pvecZ ) * invDet;

                    // s and t here play the roles of u and v in Intersection, and the hit distance
                    // is held in temp.
                    if( s >= 0 && s <= 1 )
					{
                        double qvecX = tvecY * edge1Z - tvecZ * edge1Y,
                        qvecY = tvecZ * edge1X - tvecX * edge1Z,
                        qvecZ = tvecX * edge1Y - tvecY * edge1X;

                        // Calcualte t and verify it is inside the triangle.
                        double t = (ray.direction.x * qvecX + ray.direction.y * qvecY
                                  + ray.direction.z * qvecZ) * invDet;

                        if( t >= 0 && s + t <= 1 )
						{
                            double temp = ( edge2X * qvecX + edge2Y * qvecY + edge2Z * qvecZ ) * invDet;

                            if( temp > 0 && temp <= ray.length )
							{
								return true;
							}
						}
					}
				} // if determinant not near zero
            } // for each triangle

			return false;
		}


        /// <summary>
        /// Returns the index in Edges of the edge joining two vertex indices, given in either
        /// order, or -1 if no triangle uses that pair; pending geometry is merged and edges built
        /// first, so the indices refer to merged vertices.
        /// </summary>
        public virtual int FindEdge( int v1, int v2 )
		{
			if ( deferred )
			{
				UpdateGeometry();
			}
			if ( edges == null )
			{
				BuildEdges();
			}
			if ( edges == null || edgeCount == 0 )
			{
				return -1;
			}

			VertexEdge queryEdge = new VertexEdge();
			queryEdge.v1 = Math.Min( v1, v2 );
			queryEdge.v2 = Math.Max( v1, v2 );
			VertexEdgeComparer edgeComparer = new VertexEdgeComparer();
			int edgeIndex = Array.BinarySearch( edges, queryEdge, edgeComparer );
			if ( edgeIndex >= 0 )
			{
				return edgeIndex;
			}

			return -1;
		}

        #endregion


        #region Private implementations

        /// <summary>
        /// Starts with an empty, reset bounding box and takes one reference on the default material
        /// when one exists.
        /// </summary>
        public MeshGeometryNode( ISceneNodeFactory creator )
            : base( creator )
        {
            material = SceneManager.DefaultMaterial;
            if( material != null )
            {
                material.ReferenceCount++;
            }

            this.localBounds = new BoundingBox();
            this.localBounds.Reset();
            this.vertices = new VertexArray();
            this.deferVertices = new VertexArray();
        }

        /// <summary>
        /// Commits one vertex to the triangle arrays, grows the bounds to include it and marks the
        /// geometry deferred so the next accessor merges duplicates; returns the vertex's index in
        /// vertices.
        /// </summary>
        private int AddVertex( ref Vertex vtx )
        {
            int idx = vertices.Add( ref vtx );
            deferred = true;
            localBounds.AddPoint( vtx.x, vtx.y, vtx.z );
            InvalidateBounds( true );
            return idx;
        }

        /// <summary>
        /// Appends one triangle and its face normal; any vertex index outside the current vertices
        /// array is rejected by throwing before anything changes.
        /// </summary>
        private void AppendTriangle( int v1, int v2, int v3, Vector3 fnrm )
        {
            if( v1 >= vertices.Count || v1 < 0 )
                throw new NullReferenceException();
            if( v2 >= vertices.Count || v2 < 0 )
                throw new NullReferenceException();
            if( v3 >= vertices.Count || v3 < 0 )
                throw new NullReferenceException();

            // Ensure enough room in 'indices'
            if( indices == null || indexCount + 1 >= indices.Length / 3 )
            {
                // Capacity is counted in triangles and grows one slot before it is full: 64 at
                // first (192 ints), then +64 while it is at most 64, +128 while it is at most 256,
                // and +50% beyond. Example: 64, 128, 256, 384, 576.
                if( indices == null )
                {
                    indices = new int[192];
                }
                else
                {
                    int len = indices.Length / 3;
                    if( len > 256 )
                        len += len >> 1;
                    else if( len > 64 )
                        len += 128;
                    else
                        len += 64;
                    int[] newArray = new int[len*3];
                    Array.Copy( indices, 0, newArray, 0, indexCount * 3 );
                    indices = newArray;
                }
            }

            // Also ensure enough room in 'fnormals'
            if( fnormals == null || indexCount + 1 >= fnormals.Length / 3 )
            {
                // fnormals grows by the same rule but is checked separately, since UpdateGeometry
                // resizes only indices.
                if( fnormals == null )
                {
                    fnormals = new float[192];
                }
                else
                {
                    int len = fnormals.Length / 3;
                    if( len > 256 )
                        len += len >> 1;
                    else if( len > 64 )
                        len += 128;
                    else
                        len += 64;
                    float[] newArray = new float[len*3];
                    Array.Copy( fnormals, 0, newArray, 0, indexCount * 3 );
                    fnormals = newArray;
                }
            }

            // Both arrays use three slots per triangle, so triangle k occupies slots 3k to 3k + 2
            // in each.
            int idx = indexCount * 3;
            indices[idx] = v1;
            indices[idx+1] = v2;
            indices[idx+2] = v3;
            fnormals[idx] = (float)fnrm.x;
            fnormals[idx+1] = (float)fnrm.y;
            fnormals[idx+2] = (float)fnrm.z;
            indexCount++; // increment index count
        }


		/// <summary>
		/// Deferred update.
		/// </summary>
		private void UpdateGeometry()
		{
			// Merges duplicate committed vertices: a sorted, de-duplicated copy is built, and each
			// index is remapped to it by an exact sorted lookup, then by a search with 1e-5
			// tolerance, and as a last resort by appending the vertex.
			if ( !deferred )
			{
				return;
			}
			deferred = false;

			// With zero or one vertex there is nothing to merge, and the flag has already been
			// cleared.
			if ( vertices == null || vertices.Count <= 1 )
			{
				return;
			}

			// Create a new vertex array, by removing duplicate vertices
			VertexArray newVertices = vertices.Clone();
			// Sorting brings equal vertices together so that UniqueSorted can keep one of each.
			newVertices.Sort();
			newVertices.UniqueSorted();

			// For each index, find the corresponding vertex in the new array
			int[] newIndices = new int[indexCount * 3];
			// Example: two triangles sharing an edge commit six vertices; after merging, four
			// remain and both triangles' shared corners point to the same entries.
			for ( int i = 0; i < indexCount * 3; i++ )
			{
				Vertex vtx = vertices.GetItem( indices[i] );
				newIndices[i] = newVertices.IndexOfSorted( ref vtx );
				if ( newIndices[i] < 0 )
				{
					newIndices[i] = newVertices.IndexOf( ref vtx, 1e-5 );
					if ( newIndices[i] < 0 )
					{
						// Add the vertex now
						newIndices[i] = newVertices.Add( ref vtx );
					}
				}
			}

			// Replace the indices and vertices
			vertices.Clear();
			vertices = newVertices;
			indices = newIndices;
            // Edges refer to the old vertex indices, so they are discarded and rebuilt on demand.
            edgeCount = 0;
            edges = null;
		}


		/// <summary>
		/// Build the edge array from indices. Each triangle produces 3 edges.
		/// We remove duplicate edges since the free edge of one triangle is
		/// usually the same as the other one sharing it.
		/// </summary>
		private void BuildEdges()
		{
            // Collects three edges per triangle, ordered so v1 <= v2 and skipping any index
            // outside vertices. It sorts them and folds each adjacent equal pair into one edge
            // that records both faces and the dot of their face normals.
            edgeCount = 0;
			edges = null;

			// For each triangle
            List<VertexEdge> edgeList = new List<VertexEdge>( indexCount * 3 );
			int v = vertices.Count;
			for ( int i = 0; i < indexCount; i++ )
			{
				int f = i * 3;
				for ( int j = 0; j < 3; j++ )
				{
					int p0 = indices[f+j];
					int p1 = indices[f + ( j+1 )%3];
					// Ordering the pair makes edge A-B of one triangle equal to edge B-A of its
					// neighbour.
					if ( p0 > p1 )
					{
						int temp = p0;
						p0 = p1;
						p1 = temp;
					}
					if ( p0 >= 0 && p0 < v && p1 >= 0 && p1 < v )
					{
						// Create an edge structure
						VertexEdge edge;
						edge.v1 = p0;
						edge.v2 = p1;
						edge.f1 = i;
						// f2 = -1 marks an edge used by one face only, until a partner is found.
						edge.f2 = -1;
						edge.dot = 0.0;
						edgeList.Add( edge );
					}
				}
			}

			// Sort the edge array
			edgeList.Sort( new VertexEdgeComparer() );

			// Let's go and find the common edges
            List<VertexEdge> temp2 = new List<VertexEdge>();
			int count = 0;
			int size = edgeList.Count;
			Vector3 norm1 = new Vector3();
			Vector3 norm2 = new Vector3();
            VertexEdge ee = new VertexEdge();
			// After sorting, equal edges are neighbours, so a single pass compares each entry with
			// the next.
			while ( count < size )
			{
				// Duplicate edge must be adjacent now
				if ( count+1 == size )
				{
					// Add the unreferenced edge
                    temp2.Add( edgeList[count] );
					break;
				}

				if ( edgeList[count].v1 != edgeList[count+1].v1 || edgeList[count].v2 != edgeList[count+1].v2 )
				{
					// Duplicate edge not found
					temp2.Add( edgeList[count] );
					count += 1;
				}
				else
				{
					// Duplicate edge was found
					ee.v1 = edgeList[count].v1;
					ee.v2 = edgeList[count].v2;
					ee.f1 = edgeList[count].f1;
					ee.f2 = edgeList[count+1].f1;
					GetFaceNormal( ee.f1, norm1 );
					GetFaceNormal( ee.f2, norm2 );
					// The dot of the two faces' stored normals, which GetFaceBorderInfo compares
					// with 1.
					ee.dot = norm1.DotProduct( norm2 );

					// Add this edge
					temp2.Add( ee );
					// Both entries of the pair are consumed; a third equal entry, if any, starts a
					// new run and is compared with the entry after it.
					count += 2;
				}
			}

			// Store the edge count
            edgeCount = temp2.Count;

			// Create a new optimized edge array
			edges = temp2.ToArray();
		}

		#region VertexEdgeComparer implementation

		/// <summary>
		/// Orders edges by v1, then by v2; faces and dot are ignored, so a query edge with only v1
		/// and v2 set finds its match by binary search.
		/// </summary>
		private class VertexEdgeComparer: IComparer<VertexEdge>
		{
			#region IComparer Members
			
			public int Compare( VertexEdge x, VertexEdge y )
			{
				if ( x.v1 < y.v1 )
				{
					return -1;
				}
				else if ( x.v1 > y.v1 )
				{
					return 1;
				}
				else if ( x.v2 < y.v2 )
				{
					return -1;
				}
				else if ( x.v2 > y.v2 )
				{
					return 1;
				}
				return 0;
			}
			
			#endregion
		}

		#endregion


        #endregion
    }
}
