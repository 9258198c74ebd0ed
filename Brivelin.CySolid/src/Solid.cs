using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using static Brivelin.CyMath.Util;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.CyOpenSolid;
using Brivelin.CySolid.Collections;



namespace Brivelin.CySolid
{    
	/// <summary>
	/// Enclosing solid body.
	/// </summary>
	[Serializable]
	public partial class Solid : IDisposable,
						 ICloneable,
						 ISerializable,
						 IDeserializationCallback
	{
		
        #region Member

        private bool isDisposed = false;
        private Matrix34 textureMatrixInverted;
        private object materialInfo;
        private object tag;
        private SolidFlags flags;
        private readonly Poly3ExList faces;
        protected IntPtr solid = IntPtr.Zero;
		#endregion

		#region Constructor

        /// <summary>
        /// Initializes a new instance of the Solid class.
        /// </summary>
        public Solid()
		{
			try
			{
				// Adapter failures are logged and swallowed here; the zero-handle check below is
				// what actually turns a failed creation into an exception.
				solid = Adapter.CreateSolid();
			}
            catch (Exception e)
			{
                Logging.Log(this, "Constructor", e.Message, LoggingType.Error);
            }
			
            // The handle stays zero if CreateSolid threw or returned nothing, so a constructed
            // Solid never holds a zero handle.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("Creation of external solid failed.");
            }
		}

        /// <summary>
        /// Clone constructor.
        /// </summary>
        public Solid(Solid source)
		{
            if(source == null)
            {
                throw new BaseArgumentNullException("source");
            }

            if (source.solid == IntPtr.Zero)
            {
                throw new BaseArgumentException("Parameter 'source' not a valid solid. External solid is null.");
            }

            // The texture matrix is deep-copied so that editing the clone's matrix never alters
            // the source's mapping.
            textureMatrixInverted = null;
            if (source.TextureMatrixInverted != null)
            {
                textureMatrixInverted = (Matrix34)source.TextureMatrixInverted.Clone();
            }		

			try
			{
				// The native geometry is duplicated; source and copy each own a separate handle
				// and must be disposed separately.
				solid = Adapter.CopySolid(source.solid);
			}
			catch (Exception e)
			{
                Logging.Log(this, "Copy-Constructor", e.Message, LoggingType.Error);
            }
			
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("creation of external solid failed");
            }

            // Material info and tag are copied by reference, so both solids share the same
            // objects.
            this.materialInfo = source.materialInfo;
            this.tag = source.tag;
		}

        /// <summary>
        /// Initializes a new instance of the Solid class.
        /// </summary>
        /// <param name="externalSolid">Must be solid handle to block of memory</param>
        private Solid(IntPtr externalSolid)
		{
            if (externalSolid == IntPtr.Zero)
            {
                throw new BaseArgumentException("Parameter 'externalSolid' not a valid solid. External solid is null.");
            }

            // Takes ownership of the given handle; this instance will release it on dispose.
            this.solid = externalSolid;
		}

		/// <summary>
		/// Initializes a new instance of the Solid class with serialized data.
		/// </summary>
		/// <param name="info">Serialized informations.</param>
		/// <param name="context">Streaming context</param>
		protected Solid (SerializationInfo info, StreamingContext context) : this()
		{	
			// Only the face list is restored here; the native solid is rebuilt from it later in
			// OnDeserialization, once the list's own contents are complete.
			this.faces = (Poly3ExList)info.GetValue("Faces", typeof(Poly3ExList));
		}

		#endregion

		#region Destructor

		/// <summary>
		/// Destructor.
		/// </summary>
		~Solid()
		{
			Dispose(false);
		}

        /// <summary>
        /// Safe to call more than once: isDisposed stops a second release, and DisposeSolid
        /// receives the handle by ref.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (this.solid != IntPtr.Zero)
                {
                    try
                    {
                        // The native buffer is cleared before the handle is released. Errors from
                        // either call are only logged, because this also runs on the finalizer
                        // thread.
                        this.Clear();
                        Adapter.DisposeSolid(ref this.solid);
                    }
                    catch (Exception e)
                    {
                        Logging.Log(this, "Dispose", e.Message, LoggingType.Error);
                    }
                }
            }

            // Set even when the release failed, so a later Dispose or the finalizer never retries
            // a half-released handle.
            isDisposed = true;
        }

		#endregion

		#region IDisposable Methods

		/// <summary>
		/// Releases the external solid.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);

            // The native handle is already gone, so the finalizer has nothing left to do.
            System.GC.SuppressFinalize(this);
		}

        #endregion

        #region ICloneable Methods

		/// <summary>
		/// ICloneable.
		/// </summary>
		/// <returns>Cloned instance.</returns>
        public object Clone()
		{
			return new Solid(this);
		}

        #endregion

        #region ISerializable Methods

		/// <summary>
		/// Enables the serialization of data.
		/// </summary>
		/// <param name="info">Serialized informations.</param>
		/// <param name="context">Streaming context.</param>
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// Only face geometry is serialized. Texture matrix, material info, tag and flags are
			// not written and come back at their defaults.
			info.AddValue("Faces", this.FacesPolys());
		}

        #endregion

        #region IDeserializationCallback Methods

        /// <summary>
        /// On deserialization events.
        /// </summary>
        /// <param name="sender"></param>
        public virtual void OnDeserialization(object sender)
        {
            // Only the outer contour of each face is used to rebuild the solid. Holes and per-face
            // material ids are lost in a serialization round trip.
            if (this.faces != null)
            {
                if (this.faces.Count > 0)
                {
                    Poly3List polys = new Poly3List(this.faces.Count);

                    foreach (Poly3Ex item in this.faces)
                    {
                        // Assumes every stored face has at least one contour; an empty Poly3Ex
                        // would throw here.
                        polys.Add(item.Contours[0]);
                    }
                    this.Construct(polys);
                }
            }            
        }

        #endregion

        #region Operators

        /// <summary>
        /// Returns the union of the 'lhs' solid and the 'rhs' solid.
        /// </summary>
        /// <param name="lhs">Solid value.</param>
        /// <param name="rhs">Solid value.</param>
        /// <returns>Union of the solids.</returns>
        public static Solid operator + (Solid lhs, Solid rhs)
		{
			// Both operands stay unchanged; the static Union works on copies.
			return Solid.Union(lhs, rhs);
		}

        /// <summary>
        /// Returns the intersection of the 'lhs' solid and the 'rhs' solid.
        /// </summary>
        /// <param name="lhs">Solid value.</param>
        /// <param name="rhs">Solid value.</param>
        /// <returns>Intersection of the solids.</returns>
        public static Solid operator * (Solid lhs, Solid rhs)
		{
			return Solid.Intersection(lhs, rhs);
		}

        /// <summary>
        /// Returns the subtraction of the 'lhs' solid and the 'rhs' solid.
        /// </summary>
        /// <param name="lhs">Solid value.</param>
        /// <param name="rhs">Solid value.</param>
        /// <returns>Subtraction of the solids.</returns>
        public static Solid operator - (Solid lhs, Solid rhs)
		{
			return Solid.Difference(lhs, rhs);
		}

        #endregion
		
		#region Solid Bodies

		/// <summary>
		/// Constructs a cuboid. 
		/// </summary>
		/// <param name="boxDiagonal">Enclosing box diagonal.</param>
		/// <param name="topMaterialID">Material identifier for top face.</param>
		/// <param name="bottomMaterialID">Material identifier for bottom face.</param>
		/// <param name="lateralMaterialID">Material identifier for lateral faces.</param>
		public void Box(Vector3 boxDiagonal, int topMaterialID, 
            int bottomMaterialID, int lateralMaterialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			// The diagonal defines the box extents; the material ids go to the adapter as they
			// are.
			if(boxDiagonal == null) 
			{
				throw new BaseArgumentNullException("boxDiagonal");
			}

            try
            {
			    // A failure in the adapter is only logged. The solid then keeps whatever content
			    // it had before.
			    Adapter.SolidBox(solid, boxDiagonal, topMaterialID,
				    bottomMaterialID, lateralMaterialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Box", e.Message, LoggingType.Error);
            }
        }

		/// <summary>
		/// Constructs a cuboid.
		/// </summary>
		/// <param name="boxDiagonal">Enclosing box diagonal.</param>
		public void Box(Vector3 boxDiagonal)
		{
			// Uses material id 0 for every face.
			Box(boxDiagonal, 0, 0, 0);
		}

        /// <summary>
        /// Enumeration of poly box autoface orientation modes.
        /// </summary>
        public enum PolyBoxAutoFaceOrientation
        {
            /// <summary>
            /// CenterOnly orients each face away from the midpoint between the top and bottom
            /// centers.
            /// </summary>
            CenterOnly = 0,
            /// <summary>
            /// The winding modes orient the cap faces by that midpoint as well, but orient the
            /// lateral faces from a reference normal crossed with each edge direction.
            /// </summary>
            CenterAndBottomPolyWinding = 1,
            CenterAndTopPolyWinding = 2,
        };

		/// <summary>
        /// Constructs a polybox The poly box is generated between two polygons parallel to the xy-plane.
		/// </summary>
		/// <param name="bottomPoly">Poly.</param>
		/// <param name="topPoly">Poly.</param>
        /// <param name="autoFaceOrientation">Autoface winding mode.</param>
		/// <param name="topMaterialID">Material identifier.</param>
		/// <param name="bottomMaterialID">Material identifier.</param>
		/// <param name="lateralMaterialID">Material identifier.</param>
		public void PolyBox(Poly3 bottomPoly, Poly3 topPoly, 
            PolyBoxAutoFaceOrientation autoFaceOrientation,
            int topMaterialID, int bottomMaterialID, int lateralMaterialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			if(bottomPoly == null) 
			{
				throw new BaseArgumentNullException("bottomPoly");
			}

			if(topPoly == null) 
			{
				throw new BaseArgumentNullException("topPoly");
			}

            // Lateral faces pair bottom edge i with top edge i, so both polygons need the same
            // point count and at least a triangle.
            if (bottomPoly.PointCount != topPoly.PointCount ||
                bottomPoly.PointCount < 3)
            {
                throw new BaseInvalidOperationException("Invalid solid contour.");
            }

			// Both input polygons are modified in place: they are closed here and may be reverted
			// below. The caller sees these changes.
			bottomPoly.Closed = true;
			topPoly.Closed = true;

            // Create lateral faces of profile sides.
            Poly3List faces = new Poly3List();
            // The material ids are collected in face order and must stay parallel to the faces
            // list, so that index i of the array belongs to face i.
            System.Collections.ArrayList materialIDs = new System.Collections.ArrayList();
            Vector3 referenceVec = null;
                        
            if (autoFaceOrientation == PolyBoxAutoFaceOrientation.CenterAndBottomPolyWinding)
            {
                // The plane normal of the chosen cap polygon serves as the reference for orienting
                // the lateral faces.
                referenceVec = bottomPoly.GetPolygonPlane().Normal;
            }
            else if (autoFaceOrientation == PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding)
            {
                referenceVec = topPoly.GetPolygonPlane().Normal;
            }

            Line3List bottomLines = bottomPoly.GetEdges();
            Line3List topLines = topPoly.GetEdges();
		
			// Edge i of the bottom and edge i of the top form one quad. The points go bottom p1,
			// bottom p2, top p2, top p1, so the quad follows both edges without crossing.
			for (int i = 0; i < bottomLines.Count; ++ i)
			{
				Poly3 poly = new Poly3();
				
				poly.Closed = true;
				
				poly.Points.Add(bottomLines[i].p1);
				poly.Points.Add(bottomLines[i].p2);
				poly.Points.Add(topLines[i].p2);
				poly.Points.Add(topLines[i].p1);                

                if (referenceVec != null)
                {
                    if (autoFaceOrientation == PolyBoxAutoFaceOrientation.CenterAndBottomPolyWinding)
                    {
                        Vector3 vec = referenceVec.CrossProduct(bottomLines[i].GetDirection(true));
                        // The reference normal crossed with the edge direction is stored in the
                        // face's Tag and read again by the orientation pass below.
                        poly.Tag = vec;
                    }
                    else if (autoFaceOrientation == PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding)
                    {
                        Vector3 vec = referenceVec.CrossProduct(topLines[i].GetDirection(true));
                        poly.Tag = vec;
                    }
                }

				faces.Add(poly);
                materialIDs.Add(lateralMaterialID);
			}

			// Add bottom and top and build face.
			faces.Add(bottomPoly);
            materialIDs.Add(bottomMaterialID);
			faces.Add(topPoly);
            materialIDs.Add(topMaterialID);

            // Create temporary center between top and bottom.
            Vector3 center1 = bottomPoly.GetCenter();
            Vector3 center2 = topPoly.GetCenter();
            // Halfway along the line between the two centers gives an interior reference point,
            // assuming the solid is convex enough to contain it.
            Line3 line = new Line3(center2, center1);
            Vector3 normalizingCenter = line.CreateCollinearPointEx(0.5);

            foreach (Poly3 item in faces)
            {
                Plane plane = item.GetPolygonPlane();
                // Computed once per face and used in both orientation modes.
                PlaneSide side = plane.GetPlaneSide(normalizingCenter);

                switch (autoFaceOrientation)
                {
                    case PolyBoxAutoFaceOrientation.CenterOnly:
                        {
                            if (side == PlaneSide.Front)
                            {
                                // Faces whose front side sees the interior point are flipped, so
                                // that every normal points outward.
                                item.Revert();
                            }
                        }
                        break;
                    case PolyBoxAutoFaceOrientation.CenterAndBottomPolyWinding:
                    case PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding:
                        {
                            // Handle top poly and bottom poly.
                            if (ReferenceEquals(item, bottomPoly) || 
                                ReferenceEquals(item, topPoly))
                            {
                                if (side == PlaneSide.Front)
                                {
                                    item.Revert();
                                }
                            }
                            // Handle lateral faces.
                            else
                            {
                                Vector3 vectorOrientation = item.Tag as Vector3;
                                if (vectorOrientation != null)
                                {
                                    // A lateral face whose normal matches the stored cross-product
                                    // vector is flipped, so the winding runs opposite to it.
                                    if (plane.Normal.NearEqual(vectorOrientation, 1e-05))
                                    {
                                        item.Revert();
                                    }
                                }
                            }
                        }
                        break;
                }
            }

			// Build solid.
			int[] materialIDArray = new int[materialIDs.Count];
			materialIDs.CopyTo(materialIDArray);
				
			this.Construct(faces, materialIDArray);

            // Assign optimal texture coordinate matrix to new solid.
            this.textureMatrixInverted = new Matrix34(bottomPoly.Points[0], bottomPoly.Points[1], true);
		}

        /// <summary>
        /// Constructs a polybox. The polybox is generated between two polygons parallel to the xy-plane.
        /// </summary>
        /// <param name="bottomPoly">Poly.</param>
        /// <param name="topPoly">Poly.</param>
        /// <param name="topMaterialID">Material identifier.</param>
        /// <param name="bottomMaterialID">Material identifier.</param>
        /// <param name="lateralMaterialID">Material identifier.</param>
        public void PolyBox(Poly3 bottomPoly, Poly3 topPoly, 
            int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
            // CenterOnly orients all faces by the interior midpoint alone.
            this.PolyBox(bottomPoly, topPoly, PolyBoxAutoFaceOrientation.CenterOnly, topMaterialID, bottomMaterialID, lateralMaterialID);
		}

		/// <summary>
        /// Constructs a polybox. The polybox is generated between two polygons parallel to the xy-plane.
		/// </summary>
		/// <param name="bottomPoly">Poly.</param>
		/// <param name="topPoly">Poly.</param>
		public void PolyBox(Poly3 bottomPoly, Poly3 topPoly) 
		{
			this.PolyBox(bottomPoly, topPoly, 0, 0, 0);
		}

		#endregion

		#region Advanced solid constructions
		
		/// <summary>
        /// Constructs a box with holes. The box is generated from different contours at a certain 
		/// level and height. 
		/// </summary>
		/// <param name="contours">Line list.</param>
		/// <param name="level">Level of Z.</param>
		/// <param name="height">Height of box (Z).</param>
		/// <param name="topMaterialID">Material identifier.</param>
		/// <param name="bottomMaterialID">Material identifier.</param>
		/// <param name="lateralMaterialID">Material identifier.</param>
		public void PolyBoxWithHoles(Poly2List contours, double level, double height, 
                                     int topMaterialID, int bottomMaterialID, int lateralMaterialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}
				
			if(contours == null) 
			{
				throw new BaseArgumentNullException("contours");
			}
			
			if(contours.Count == 0)
			{
				throw new BaseArgumentException("Given contour list is empty.");
			}

			SolidCollList addSolids = new SolidCollList();
			SolidCollList subtractSolids = new SolidCollList();
			
			// Clockwise contours become added material; every other contour becomes a hole cutter.
			for (int i = 0; i < contours.Count; ++ i)
			{
				Solid newSolid = new Solid();

                if (contours[i].Winding == WindingRule.Clockwise)
                {
                    // The outer prism spans exactly from level to level + height.
                    newSolid.PolyBox(new Poly3(contours[i], level), new Poly3(contours[i], level + height),
                        PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding,
                        topMaterialID, bottomMaterialID, lateralMaterialID);

                    addSolids.Add(newSolid);
                }
                else
                {
                    // Hole cutters reach 0.01 beyond both caps, so the difference never leaves
                    // zero-thickness skins on the top and bottom faces. Example: level 0 and
                    // height 3 give a cutter from -0.01 to 3.01.
                    newSolid.PolyBox(new Poly3(contours[i], level - 0.01), 
                               new Poly3(contours[i], level + height + 0.01),
                               PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding,
                               topMaterialID, bottomMaterialID, lateralMaterialID);

                    subtractSolids.Add(newSolid);
                }	            
			}
			
			// Add all solids.
            for (int i = 1; i < addSolids.Count; ++i)
            {
                addSolids[0].Union(addSolids[i]);
            }

			// Subtract all solids.
            for (int i = 0; i < subtractSolids.Count; ++i)
			{
                addSolids[0].Difference(subtractSolids[i]);
			}

            try
            {
                // The handle already held by this solid is replaced by a copy of the result and
                // then released. The temporary solids in both lists are disposed below.
                IntPtr previous = this.solid;
                this.solid = Adapter.CopySolid(addSolids[0].solid);
                Adapter.DisposeSolid(ref previous);
            }
            catch (Exception e)
            {
                Logging.Log(this, "PolyBoxWithHoles", e.Message, LoggingType.Error);
            }

            foreach (Solid item in addSolids)
            {
                item.Dispose();
            }
            foreach (Solid item in subtractSolids)
            {
                item.Dispose();
            }

            if (this.solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid creation failed.");
            }
		}

		/// <summary>
        /// Constructs a box with holes. The box is generated from different contours at a certain 
		/// level and height. 
		/// </summary>
		/// <param name="contours">Line list.</param>
		/// <param name="level">Level of Z.</param>
		/// <param name="height">Height of box (Z).</param>
		public void PolyBoxWithHoles(Poly2List contours, double level, double height) 
		{
			PolyBoxWithHoles(contours, level, height, 0, 0, 0);
		}
		
		#endregion
		
		#region Predefined solids
		
		/// <summary>
		/// Constructs a sphere.
		/// </summary>
		/// <param name="radius">Sphere radius. Must be greater than 0.</param>
		/// <param name="verticalSegments">Number of vertical tesselation.</param>
		/// <param name="horizontalSegments">Number of horizontal tesselation.</param>
		/// <param name="materialID">Material identifier.</param>
		public void Sphere(double radius, int verticalSegments, int horizontalSegments, int materialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            try
            {
			    Adapter.SolidSphere(solid, radius, verticalSegments, 
				    horizontalSegments, materialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Sphere", e.Message, LoggingType.Error);
            }
        }

		/// <summary>
		/// Constructs a sphere.
		/// </summary>
		/// <param name="radius">Sphere radius. Must be greater than 0.</param>
		public void Sphere(double radius) 
		{
			// Uses 32 segments in both directions and material id 0.
			Sphere(radius, Solid.DefaultNumberOfSegments, Solid.DefaultNumberOfSegments, 0);
		}
		
		/// <summary>
		/// Constructs a cylinder.
		/// </summary>
		/// <param name="radius">Radius. Must be greater than 0.</param>
		/// <param name="height">Height.</param>
		/// <param name="segments">Number of circluar tesselation.</param>
		/// <param name="topMaterialID">Material identifier.</param>
		/// <param name="bottomMaterialID">Material identifier.</param>
		/// <param name="lateralMaterialID">Material identifier.</param>
		public void Cylinder(double radius, double height, int segments,
                             int topMaterialID, int bottomMaterialID, int lateralMaterialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            try
            {
			    Adapter.SolidCylinder(solid, radius, height, segments, 
				    topMaterialID, bottomMaterialID, lateralMaterialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Cylinder", e.Message, LoggingType.Error);
            }
        }

		/// <summary>
		/// Constructs a cylinder.
		/// </summary>
		/// <param name="radius">Radius. Must be greater than 0.</param>
		/// <param name="height">Height.</param>
		public void Cylinder(double radius, double height) 
		{
			Cylinder(radius, height, Solid.DefaultNumberOfSegments, 0, 0, 0);
		}

		/// <summary>
		/// Constructs a torus.
		/// </summary>
		/// <param name="radius1">Outer radius. Must be greater than 0.</param>
		/// <param name="radius2">Inner radius. Must be greater than 0.</param>
		/// <param name="segmentsRadius1">Number of tesselation of the outer radius.</param>
		/// <param name="segmentsRadius2">Number of tesselation of the inner radius.</param>
		/// <param name="materialID">Material identifier.</param>
		public void Torus(double radius1, double radius2,
							   int segmentsRadius1, int segmentsRadius2, int materialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            try
            {
			    Adapter.SolidTorus(solid, radius1, radius2, 
				    segmentsRadius1, segmentsRadius2, materialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Torus", e.Message, LoggingType.Error);
            }
        }
		
		/// <summary>
		/// Constructs a torus.
		/// </summary>
		/// <param name="radius1">Outer radius. Must be greater than 0.</param>
		/// <param name="radius2">Inner radius. Must be greater than 0.</param>
		public void Torus(double radius1, double radius2) 
		{
            // Uses 32 segments for both radii and material id 0.
            Torus(radius1, radius2, Solid.DefaultNumberOfSegments, Solid.DefaultNumberOfSegments, 0);
		}

		/// <summary>
		/// Constructs a frustrum.
		/// </summary>
		/// <param name="bottomRadius">Bottom radius.</param>
		/// <param name="topRadius">Top radius.</param>
		/// <param name="height">Height.</param>
		/// <param name="segments">Number of cicluar tesselation.</param>
		/// <param name="topMaterialID">Material identifier.</param>
		/// <param name="bottomMaterialID">Material identifier.</param>
		/// <param name="lateralMaterialID">Material identifier.</param>
		public void Frustrum(double bottomRadius, double topRadius, double height, int segments,
                             int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            try
            {
			    Adapter.SolidFrustrum(solid, bottomRadius, topRadius, height, segments,
				    topMaterialID, bottomMaterialID, lateralMaterialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Frustrum", e.Message, LoggingType.Error);
            }
        }
		
		/// <summary>
		/// Constructs a frustrum.
		/// </summary>
		/// <param name="bottomRadius">Bottom radius.</param>
		/// <param name="topRadius">Top radius.</param>
		/// <param name="height">Height.</param>
		public void Frustrum(double bottomRadius, double topRadius, double height)
		{
            this.Frustrum(bottomRadius, topRadius, height, Solid.DefaultNumberOfSegments, 0, 0, 0);
		}

        /// <summary>
        /// Performs a sweep operation. 
        /// </summary>
        /// <param name="basePolygon">Base polygon of the solid. Must be in XY-plane.</param>
        /// <param name="sweepVector">Direction and length of the sweep.</param>
        /// <param name="topMaterialID">Material ID for top face.</param>
        /// <param name="bottomMaterialID">Material ID for bottom face.</param>
        /// <param name="lateralMaterialID">Material ID for lateral faces.</param>
        public void Sweep(Poly3 basePolygon, Vector3 sweepVector,
                          int topMaterialID, int bottomMaterialID, int lateralMaterialID)
        {
            // Check for external solid and invalid parameter.
            if (solid == IntPtr.Zero)
            {
                // The native solid must exist before it can be filled.
                throw new InvalidSolidException("External solid is null.");
            }
            if (basePolygon == null)
            {
                throw new BaseArgumentNullException("basePolygon");
            }

            if (sweepVector == null)
            {
                throw new BaseArgumentNullException("sweepVector");
            }

            // Perform sweep.
            try
            {
                // The adapter fills this solid in place. Failures are only logged.
                Adapter.SolidSweep(solid, basePolygon, sweepVector, topMaterialID,
                    bottomMaterialID, lateralMaterialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Sweep(Poly3, Vector3, int, int, int)", e.Message, LoggingType.Error);
            }
        }

        /// <summary>
        /// Performs a sweep operation. 
        /// </summary>
        /// <param name="basePolygon">Base polygon of the solid. Must be in XY-plane.</param>
        /// <param name="sweepVector">Direction and length of the sweep.</param>
        public void Sweep(Poly3 basePolygon, Vector3 sweepVector)
        {
            this.Sweep(basePolygon, sweepVector, 0, 0, 0);
        }

        /// <summary>
        /// Performs a sweep operation. 
        /// </summary>
        /// <param name="basePolygon">Base polygon of the solid. Must be in XY-plane.</param>
        /// <param name="sweepVector">Direction and length of the sweep.</param>
        /// <param name="topMaterialID">Material ID for top face.</param>
        /// <param name="bottomMaterialID">Material ID for bottom face.</param>
        /// <param name="lateralMaterialID">Material ID for lateral faces.</param>
        public void Sweep(Poly3Ex basePolygon, Vector3 sweepVector,
                          int topMaterialID, int bottomMaterialID, int lateralMaterialID)
        {
            // Check for external solid and invalid parameter.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }
            if (basePolygon == null)
            {
                throw new BaseArgumentNullException("basePolygon");
            }

            if (sweepVector == null)
            {
                throw new BaseArgumentNullException("sweepVector");
            }

            // Perform sweep.
            try
            {
                Adapter.SolidSweep(solid, basePolygon, sweepVector, topMaterialID,
                    bottomMaterialID, lateralMaterialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Sweep(Poly3Ex, Vector3, int, int, int)", e.Message, LoggingType.Error);
            }
        }

        /// <summary>
        /// Performs a sweep operation. 
        /// </summary>
        /// <param name="basePolygon">Base polygon of the solid. Must be in XY-plane.</param>
        /// <param name="sweepVector">Direction and length of the sweep.</param>
        public void Sweep(Poly3Ex basePolygon, Vector3 sweepVector)
        {
            this.Sweep(basePolygon, sweepVector, 0, 0, 0);
        }

        /// <summary>
		/// Performs an inside out sweep. The profile (sweepPolygon) will be extruded along the base polygon.
		/// </summary>
		/// <param name="basePolygon">Base polygon of the solid. Must be in XY-plane.</param>
		/// <param name="sweepPolygon">Profile to extrude. Must be in XZ-plane.</param>
		public void Sweep(Poly3 basePolygon, Poly3 sweepPolygon,
                          int topMaterialID, int bottomMaterialID, int lateralMaterialID, int sectionMaterialID)
		{
			// Check for external solid and invalid parameter.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}				
			if(basePolygon == null)
			{
				throw new BaseArgumentNullException("basePolygon");
			}
			if(sweepPolygon == null) 
			{
				throw new BaseArgumentNullException("sweepPolygon");
			}
						
            // An open polyline has pointCount - 1 edges; a closed one has pointCount. Which of the
            // two holds decides how the loops below wrap.
            int pointCount = sweepPolygon.PointCount;
            int edgeCount = sweepPolygon.EdgeCount;
                        		
			// Check for degeneration.
			if(edgeCount < 1)
			{
				// Fewer than one edge leaves the solid unchanged.
				return;
			}
            else if (edgeCount == 1)
            {
                // Simple case.
                Line3 edge = sweepPolygon.GetEdge(0);
                try
			    {
                    // The base polygon is swept along +Z by the length of the edge, then the
                    // result is turned onto the edge.
                    Adapter.SolidSweep(this.solid, basePolygon, 
                                       new Vector3(0, 0, edge.Length), topMaterialID,
				                       bottomMaterialID, lateralMaterialID);
			    }
			    catch(Exception e)
			    {
				    Logging.Log(this, e);
			    }		
			    // Matrix34.RotationY(0, -1) maps the Z sweep axis onto the edge frame built by
			    // FromTwoPoints; the argument pair reads as a cos/sin pair, and that reading is
			    // taken as the intent.
			    this.Transform(new Matrix4(Matrix34.RotationY(0, -1) * Matrix34.FromTwoPoints(edge.p1, edge.p2)));
            }
            else
            {
                // Each profile vertex gets a cutting plane that splits the angle between its two
                // adjacent edges (a miter plane), so the prisms of neighbouring edges meet without
                // gaps or overlap.
                Plane[] pointPlane = new Plane[pointCount];
                                
                // Transform profile 
                for (int i = 0; i < pointCount; ++i)
                {
                    if (i == 0)
                    {
                        if (sweepPolygon.Closed)
                        {
                            pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[pointCount - 1],
                                                                          sweepPolygon.Points[0], sweepPolygon.Points[1]);
                        }
                        else
                        {
                            // At the open start, the plane is perpendicular to the first edge and
                            // its normal points along that edge.
                            pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[0], sweepPolygon.Points[1]);
                        }
                    }
                    else if (i == pointCount - 1)
                    {
                        if (sweepPolygon.Closed)
                        {
                            pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[i - 1],
                                sweepPolygon.Points[i], sweepPolygon.Points[0]);
                        }
                        else
                        {
                            // At the open end, the normal is perpendicular to the last edge. It is
                            // built backwards and then inverted, so it also points along the
                            // profile direction.
                            pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[i], sweepPolygon.Points[i - 1]);
                            pointPlane[i].Normal.Invert();    
                        }
                    }
                    else
                    {
                        pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[i - 1],
                            sweepPolygon.Points[i], sweepPolygon.Points[i + 1]);
                    }
                }

                Line3[] lineArray = new Line3[edgeCount];

                // Get extended edges.
                BBox3 baseBox = basePolygon.GetBBox();
                // Each edge is lengthened by at least 10 units, or by the larger extent of the
                // base if that is bigger, so every prism reaches fully across its miter planes
                // before being cut. Example: a base of 4 by 25 gives an extension of 25.
                double extension = Max(10, Max(baseBox.Width, baseBox.Height));

                for (int j = 0; j < edgeCount; ++j)
                {
                    lineArray[j] = sweepPolygon.GetEdge(j);

                    if (j == 0 && !sweepPolygon.Closed)
                    {
                        // The open ends are lengthened only inward. The outer end stays exact,
                        // because its perpendicular cut sits at the vertex anyway.
                        lineArray[j].Extend(0, extension);
                    }
                    else if (j == edgeCount - 1 && !sweepPolygon.Closed)
                    {
                        lineArray[j].Extend(extension, 0);
                    }
                    else
                    {
                        lineArray[j].Extend(extension, extension);
                    }
                }

                // Create solid for each edge.
                Solid[] solidArray = new Solid[edgeCount];
                for (int i = 0; i < edgeCount; ++i)
                {
                    // Get current line.
                    Line3 li = lineArray[i];
                    
                    // Create solid.
                    solidArray[i] = new Solid();
                    try
                    {                        
                        // Create simple sweep.
                        Adapter.SolidSweep(solidArray[i].solid, basePolygon,
                            new Vector3(0, 0, li.Length), topMaterialID, bottomMaterialID, lateralMaterialID);
                    }
                    catch (Exception e)
                    {
                        Logging.Log(this, e);
                    }

                    // Get transformation for current line.                    
                    Matrix34 transformationMatrix = Matrix34.RotationY(0, -1) * Matrix34.FromTwoPoints(li.p1, li.p2);
                    solidArray[i].Transform(new Matrix4(transformationMatrix));

                    // Cut solid.
                    int thisPoint = i;
                    // The modulo wraps the last edge of a closed profile back to point 0.
                    int nextPoint = (i + 1) % pointCount;

                    // Handle ends.
                    if (i == 0 && !sweepPolygon.Closed)
                    {
                        Solid above = new Solid();
                        Solid below = new Solid();

                        // Because every miter normal points along the profile direction, the part
                        // below the end plane of an edge is the part that lies before it.
                        solidArray[i].Split(pointPlane[nextPoint], above, below, sectionMaterialID);
                        solidArray[i].Dispose();
                        above.Dispose();

                        solidArray[i] = below; 
                    }
                    else if (i == edgeCount - 1 && !sweepPolygon.Closed)
                    {
                        Solid above = new Solid();
                        Solid below = new Solid();

                        // The last open edge keeps only the part above its start plane.
                        solidArray[i].Split(pointPlane[thisPoint], above, below, sectionMaterialID);
                        solidArray[i].Dispose();
                        below.Dispose();

                        solidArray[i] = above; 
                    }
                    else
                    {
                        Solid above = new Solid();
                        Solid below = new Solid();

                        // An inner edge is trimmed twice: first the part above its start plane is
                        // kept, then the part below its end plane.
                        solidArray[i].Split(pointPlane[thisPoint], above, below, sectionMaterialID);
                        solidArray[i].Dispose();
                        below.Dispose();

                        solidArray[i] = above; 

                        above = new Solid();
                        below = new Solid();
                        
                        solidArray[i].Split(pointPlane[nextPoint], above, below, sectionMaterialID);
                        solidArray[i].Dispose();
                        above.Dispose();

                        solidArray[i] = below; 
                    }
                }

                // The previous content is discarded. The trimmed pieces are then combined with
                // Merge rather than Union, and each piece is disposed once merged.
                this.Clear();
                for (int i = 0; i < edgeCount; ++i)
                {
                    this.Merge(solidArray[i]);
                    solidArray[i].Dispose();
                }
            }		
		}

        /// <summary>
        /// Performs an inside out sweep. The profile (sweepPolygon) will be extruded along the base polygon.
        /// </summary>
        /// <param name="basePolygon">Base polygon of the solid. Must be in XY-plane.</param>
        /// <param name="sweepPolygon">Profile to extrude. Must be in XZ-plane.</param>
        public void Sweep(Poly2 basePolygon, Poly3 sweepPolygon, BaseList<Plane> planes,
                          int topMaterialID, int bottomMaterialID, int lateralMaterialID, int sectionMaterialID)
        {
            // Check for external solid and invalid parameter.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }
            if (basePolygon == null)
            {
                throw new BaseArgumentNullException("basePolygon");
            }
            if (sweepPolygon == null)
            {
                throw new BaseArgumentNullException("sweepPolygon");
            }

            // The 2D base is mapped into the YZ plane as (0, -x, y), so the sweep runs along +X. A
            // clockwise base is reverted so that the swept profile has one fixed winding.
            bool poly2Intern = basePolygon.Winding == WindingRule.Clockwise;
            Poly3 poly2InternHandle = new Poly3(basePolygon);
            foreach (Vector3 item in poly2InternHandle.Points)
            {
                item.z = item.y;
                item.y = -item.x;
                item.x = 0;
            }
            if (poly2Intern)
            {
                poly2InternHandle.Revert();
            }

            int pointCount = sweepPolygon.PointCount;
            int edgeCount = sweepPolygon.EdgeCount;
            
            // Check for degeneration.
            if (edgeCount < 1)
            {
                return;
            }
            else if (edgeCount == 1)
            {
                // Simple case.
                Line3 edge = sweepPolygon.GetEdge(0);
                try
                {
                    Adapter.SolidSweep(this.solid, poly2InternHandle,
                        new Vector3(edge.Length, 0, 0), topMaterialID,
                        bottomMaterialID, lateralMaterialID);
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                }

                Vector3 direction = edge.GetDirection(true);
                // For a single edge, the first plane normal fixes the roll of the local frame: X
                // runs along the edge, Z along the normal. Throws if planes is empty.
                Vector3 normal = planes[0].Normal;
                Vector3 crossProduct = normal.CrossProduct(direction);
                Matrix4 rotation = new Matrix4();

                rotation.SetCoordinateSystem(edge.p1, direction, crossProduct, normal);
                this.Transform(rotation);
                return;
            }

            Plane[] pointPlane = new Plane[pointCount];

            // Transform profile 
            for (int i = 0; i < pointCount; ++i)
            {
                if (i == 0)
                {
                    if (sweepPolygon.Closed)
                    {
                        pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[pointCount - 1],
                                                                      sweepPolygon.Points[0], sweepPolygon.Points[1]);
                    }
                    else
                    {
                        pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[0], sweepPolygon.Points[1]);
                    }
                }
                else if (i == pointCount - 1)
                {
                    if (sweepPolygon.Closed)
                    {
                        pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[i - 1],
                            sweepPolygon.Points[i], sweepPolygon.Points[0]);
                    }
                    else
                    {
                        pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[i], sweepPolygon.Points[i - 1]);
                        pointPlane[i].Normal.Invert();
                    }
                }
                else
                {
                    pointPlane[i] = Solid.PlaneFromCoplanarPoints(sweepPolygon.Points[i - 1],
                        sweepPolygon.Points[i], sweepPolygon.Points[i + 1]);
                }
            }

            Line3[] lineArray = new Line3[edgeCount];

            // Get extended edges.
            BBox2 base2Box = basePolygon.GetBBox();
            double extension = Max(10, Max(base2Box.Width, base2Box.Height));

            for (int j = 0; j < edgeCount; ++j)
            {
                lineArray[j] = sweepPolygon.GetEdge(j);

                if (j == 0 && !sweepPolygon.Closed)
                {
                    lineArray[j].Extend(0, extension);
                }
                else if (j == edgeCount - 1 && !sweepPolygon.Closed)
                {
                    lineArray[j].Extend(extension, 0);
                }
                else
                {
                    lineArray[j].Extend(extension, extension);
                }
            }

            // Create solid for each edge.
            Solid[] solidArray = new Solid[edgeCount];
            for (int i = 0; i < edgeCount; ++i)
            {
                // Get current line.
                Line3 li = lineArray[i];

                // Create solid.
                solidArray[i] = new Solid();
                try
                {
                    // Create simple sweep.
                    Adapter.SolidSweep(solidArray[i].solid, poly2InternHandle,
                        new Vector3(li.Length, 0, 0), topMaterialID, bottomMaterialID, lateralMaterialID);
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                }

                // Get transformation for current line.                    
                int planeID = i;
                // When there are fewer planes than edges, the remaining edges fall back to plane
                // 0.
                if (planeID < 0 || planeID >= planes.Count)
                {
                    planeID = 0;
                }
                Vector3 direction = li.GetDirection(true);
                Vector3 normal = planes[planeID].Normal;
                Vector3 crossProduct = normal.CrossProduct(direction);
                Matrix4 rotation = new Matrix4();

                rotation.SetCoordinateSystem(li.p1, direction, crossProduct, normal);
                solidArray[i].Transform(rotation);

                // Cut solid.
                int thisPoint = i;
                int nextPoint = (i + 1) % pointCount;

                // Handle ends.
                if (i == 0 && !sweepPolygon.Closed)
                {
                    Solid above = new Solid();
                    Solid below = new Solid();

                    solidArray[i].Split(pointPlane[nextPoint], above, below, sectionMaterialID);
                    solidArray[i].Dispose();
                    above.Dispose();

                    solidArray[i] = below;
                }
                else if (i == edgeCount - 1 && !sweepPolygon.Closed)
                {
                    Solid above = new Solid();
                    Solid below = new Solid();

                    solidArray[i].Split(pointPlane[thisPoint], above, below, sectionMaterialID);
                    solidArray[i].Dispose();
                    below.Dispose();

                    solidArray[i] = above;
                }
                else
                {
                    Solid above = new Solid();
                    Solid below = new Solid();

                    solidArray[i].Split(pointPlane[thisPoint], above, below, sectionMaterialID);
                    solidArray[i].Dispose();
                    below.Dispose();

                    solidArray[i] = above;

                    above = new Solid();
                    below = new Solid();

                    solidArray[i].Split(pointPlane[nextPoint], above, below, sectionMaterialID);
                    solidArray[i].Dispose();
                    above.Dispose();

                    solidArray[i] = below;
                }
            }

            // Unlike the Poly3 overload, this one combines the pieces with Union; each piece is
            // disposed once united.
            this.Clear();
            for (int i = 0; i < edgeCount; ++i)
            {
                this.Union(solidArray[i]);
                solidArray[i].Dispose();
            }
        }

        /// <summary>
		/// Constructs a rotational solid. 
		/// </summary>
		/// <param name="basePolygon">Poly in XZ-plane.</param>
		/// <param name="segments">Number of circular tesselation.</param>
		/// <param name="materialID">Material identifier.</param>
		public void Rotation(Poly3 basePolygon, int segments, int materialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			if(basePolygon == null) 
			{
				throw new BaseArgumentNullException("basePolygon");
			}

            try
            {
			    Adapter.SolidRotational(solid, basePolygon, segments, materialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            } 
		}
		
		/// <summary>
		/// Splits this solid by a plane and generates 2 new solids from this.
		/// </summary>
		/// <param name="plane">Plane.</param>
		/// <param name="solidAbove">If the plane cuts away elements, it will contain the upper sloid.</param>
		/// <param name="solidBelow">If the plane cuts away elements, it will contain the lower sloid.</param>
		/// <param name="sectionMaterialID">Material identifier.</param>
        /// <remarks>
        /// Changes the input plane distance from plane origin along the plane normal.
        /// </remarks>
		public void Split(Plane plane, Solid solidAbove, Solid solidBelow, int sectionMaterialID)
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}
						
			if(plane == null)
			{
				throw new BaseArgumentNullException("plane");
			}
			
			if(solidAbove == null)
			{
				throw new BaseArgumentNullException("solidAbove");
			}

			if(solidBelow == null)
			{
				throw new BaseArgumentNullException("solidBelow");
			}

			// Create new solid.
			plane.D *= -1;

			try
			{
				// The results are written into the native handles of solidAbove and solidBelow;
				// both must already be created.
				Adapter.SolidSplit(solid, plane, solidAbove.solid, solidBelow.solid, sectionMaterialID);
			}
            catch (Exception e)
			{
                Logging.Log(this, "Split", e.Message, LoggingType.Error);
            }

            plane.D *= -1;
		}
		
		/// <summary>
		/// Constructs a solid of a Poly3List.
		/// </summary>
		/// <param name="polygons">Poly3-list.</param>
		/// <param name="materialID">Material identifier.</param>
		public void Construct(Poly3List polygons, int materialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}
				
			if(polygons == null) 
			{
				throw new BaseArgumentNullException("polygons");
			}

            try
            {
			    Adapter.SolidConstruct(solid, polygons, materialID);
            }
            catch (Exception e)
            {
                // Construction errors are only logged when logging is enabled; either way they
                // leave the solid unchanged or partly filled.
                if (GlobalConfig.LoggingLevel != LoggingLevelType.None)
                {
                    Logging.Log(this, e);
                }
            }
		}
		
		/// <summary>
		/// Constructs a solid of a Poly3List.
		/// </summary>
		/// <param name="polygons">Poly3-list.</param>
		/// <param name="materialIDs">Material identifiers.</param>
		public void Construct(Poly3List polygons, int[]materialIDs) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}
				
			if(polygons == null) 
			{
				throw new BaseArgumentNullException("polygons");
			}

			if(materialIDs == null) 
			{
				throw new BaseArgumentNullException("materialIDs");
			}

			// Extra material ids beyond the face count are allowed; fewer are rejected.
			if(materialIDs.Length < polygons.Count) 
			{
				throw new BaseArgumentException("Less material IDs than polygon faces.");
			}

            try
            {
			    Adapter.SolidConstruct(solid, polygons, materialIDs);
            }
            catch (Exception e)
            {
                if (GlobalConfig.LoggingLevel != LoggingLevelType.None)
                {
                    Logging.Log(this, e);
                }
            }
		}
		
		/// <summary>
		/// Constructs a solid of a Poly3List.
		/// </summary>
		/// <param name="polygons">Poly3-list.</param>
		public void Construct(Poly3List polygons) 
		{
			Construct(polygons, 0);
		}

		/// <summary>
		/// Constructs a solid of a VertexPoly3List.
		/// </summary>
		/// <param name="polygons">VertexPoly3-list.</param>
		/// <param name="materialID">Material identifier.</param>
		public void ConstructEx(VertexPoly3List polygons, int materialID) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}
				
			if(polygons == null) 
			{
				throw new BaseArgumentNullException("polygons");
			}            
		
            try
            {
			    Adapter.SolidConstructEx(solid, polygons, materialID);
            }
            catch (Exception e)
            {
                if (GlobalConfig.LoggingLevel != LoggingLevelType.None)
                {
                    Logging.Log(this, e);
                }
            }
		}
		
		/// <summary>
		/// Constructs a solid of a VertexPoly3List.
		/// </summary>
		/// <param name="polygons">VertexPoly3-list.</param>
		/// <param name="materialIDs">Material identifiers.</param>
		public void ConstructEx(VertexPoly3List polygons, int[]materialIDs) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}
				
			if(polygons == null) 
			{
				throw new BaseArgumentNullException("polygons");
			}

			if(materialIDs == null) 
			{
				throw new BaseArgumentNullException("materialIDs");
			}

			if(materialIDs.Length < polygons.Count) 
			{
				throw new BaseArgumentException("Less material IDs than polygon faces.");
			}
            
            try
            {
			    Adapter.SolidConstructEx(solid, polygons, materialIDs);
            }
            catch (Exception e)
            {
                if (GlobalConfig.LoggingLevel != LoggingLevelType.None)
                {
                    Logging.Log(this, e);
                }
            }
        }
		
		/// <summary>
		/// Constructs a solid of a VertexPoly3List.
		/// </summary>
		/// <param name="polygons">VertexPoly3-list.</param>
		public void ConstructEx(VertexPoly3List polygons) 
		{
			ConstructEx(polygons, 0);
		}
		
		#endregion

        #region CSG Operation (Boolean)

		/// <summary>
		/// Performs a union operation.
		/// </summary>
		/// <param name="operand">Solid being 'added' to this one.</param>
        public void Union(Solid operand)
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            if(operand == null)
			{
				throw new BaseArgumentNullException("operand");
			}

            if(operand.solid == IntPtr.Zero)
			{
                throw new BaseArgumentException("The operand's external solid is null.");
			}

            // When GlobalConfig.BackupSolids is set, both operands are copied before the
            // operation, because the adapter may destroy them while it fails.
            SolidOperationBackup opBackup = new SolidOperationBackup(this.solid, operand.solid);
            try
            {
                try
                {
                    Adapter.Union(solid, operand.solid);
                }
                catch (Exception e)
                {
                    // On failure the backup copies are swapped back into both solids. The damaged
                    // handles end up in the backup, and Dispose below releases them.
                    opBackup.Restore(ref this.solid, ref operand.solid);
                    Logging.Log(this, e);
                }
            }
            finally
            {
                opBackup.Dispose();
            }

			// A zero handle after the operation means the result is unusable even after any
			// restore.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid union failed.");
			}
		}

		/// <summary>
		/// Returns unioned solid. This solid is not changed.
		/// </summary>
		/// <param name="operand">Solid being 'added' to this one.</param>
		/// <returns>Boolean operated solid.</returns>
        public Solid Unioned(Solid operand)
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            if(operand == null)
			{
				throw new BaseArgumentNullException("operand");
			}

            if(operand.solid == IntPtr.Zero)
			{
                throw new BaseArgumentException("The operand's external solid is null.");
			}

			// Perform union on a copy of this.
            Solid solidResult = new Solid(this);
            solidResult.Union(operand);

			return solidResult;
		}
			
		/// <summary>
		/// Performs an intersection operation.
		/// </summary>
		/// <param name="operand">Solid being intersected with this one.</param>
        public void Intersection(Solid operand) 
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            if(operand == null) 
			{
				throw new BaseArgumentNullException("operand");
			}

            if(operand.solid == IntPtr.Zero)
			{
                throw new BaseArgumentException("The operand's external solid is null.");
			}

            SolidOperationBackup opBackup = new SolidOperationBackup(this.solid, operand.solid);
            try
            {
                try
                {
                    Adapter.Intersection(solid, operand.solid);
                }
                catch (Exception e)
                {
                    opBackup.Restore(ref this.solid, ref operand.solid);
                    Logging.Log(this, e);
                }
            }
            finally
            {
                opBackup.Dispose();
            }

			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid intersection failed.");
			}
		}

		/// <summary>
		/// Returns intersected solid. This solid is not changed.
		/// </summary>
		/// <param name="operand">Solid being intersected with this one.</param>
		/// <returns>Boolean operated solid.</returns>
        public Solid Intersectioned(Solid operand)
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            if(operand == null) 
			{
				throw new BaseArgumentNullException("operand");
			}
				
            if(operand.solid == IntPtr.Zero)
			{
                throw new BaseArgumentException("The operand's external solid is null.");
			}

			// Perform intersection on a copy of this.
            Solid solidResult = new Solid(this);
            solidResult.Intersection(operand);

			return solidResult;
		}
			
		/// <summary>
		/// Performs a difference operation.
		/// </summary>
		/// <param name="operand">Solid being subtracted from this one.</param>
        public void Difference(Solid operand)
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            if(operand == null) 
			{
				throw new BaseArgumentNullException("operand");
			}
				
            if(operand.solid == IntPtr.Zero)
			{
                throw new BaseArgumentException("The operand's external solid is null.");
			}

            SolidOperationBackup opBackup = new SolidOperationBackup(this.solid, operand.solid);
            try
            {
                try
                {
                    Adapter.Difference(solid, operand.solid);
                }
                catch (Exception e)
                {
                    opBackup.Restore(ref this.solid, ref operand.solid);
                    Logging.Log(this, e);
                }
            }
            finally
            {
                opBackup.Dispose();
            }

			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid difference failed.");
			}
		}

		/// <summary>
		/// Returns difference solid. This solid is not changed.
		/// </summary>
		/// <param name="operand">Solid being subtracted from this one.</param>
		/// <returns>Boolean operated solid.</returns>
        public Solid Differenced(Solid operand)
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            if(operand == null) 
			{
				throw new BaseArgumentNullException("operand");
			}
				
            if(operand.solid == IntPtr.Zero)
			{
                throw new BaseArgumentException("The operand's external solid is null.");
			}

			// Perform difference on a copy of this.
            Solid solidResult = new Solid(this);
            solidResult.Difference(operand);

			return solidResult;
        }

        /// <summary>
        /// Subtract an entire solid.
        /// </summary>
        /// <param name="clipSolid"></param>
        public void SubtractSolid(Solid clipSolid)
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            if (clipSolid == null)
            {
                throw new BaseArgumentNullException("operand");
            }

            if (clipSolid.solid == IntPtr.Zero)
            {
                throw new BaseArgumentException("The operand's external solid is null.");
            }
            
            // Return if this solid is not computable.
            if (!this.IsComputable || !clipSolid.IsComputable)
            {
                return;
            }

            // Fetch bounding box.
            IBounds thisBounds = this.GetBounds();            

            try
            {
                // Fetch bounding box.
                IBounds clipBounds = clipSolid.GetBounds();

                // Check reasonable condition for lower computation.
                if (thisBounds.IntersectsBounds(clipBounds))
                {
                    // A clone is subtracted so that clipSolid itself is never touched by
                    // Difference.
                    Solid clipSolidCopy = (Solid)clipSolid.Clone();
                    this.Difference(clipSolidCopy);
                    clipSolidCopy.Dispose();
                }
            }
            catch (BaseException e)
            {
                Logging.Log(this, e);
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
        }

        /// <summary>
        /// Subtract an entire solid collection.
        /// </summary>
        /// <param name="clipSolids"></param>
        public void SubtractSolids(SolidCollList clipSolids)
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            if (clipSolids == null)
            {
                throw new BaseArgumentNullException("operand");
            }

            // Return if solid collection is empty or this solid is not computable.
            if (!this.IsComputable || clipSolids.Count == 0)
            {
                return;
            }

            // Fetch bounding box.
            IBounds thisBounds = this.GetBounds();

            // Interate within solid collection.
            foreach (Solid item in clipSolids)
            {
                try
                {
                    if (item == null || !item.IsComputable)
                    {
                        continue;
                    }

                    // Fetch bounding box.
                    IBounds clipBounds = item.GetBounds();

                    // Check reasonable condition for lower computation.
                    if (thisBounds.IntersectsBounds(clipBounds))
                    {
                        Solid lowerSolidCopy = (Solid)item.Clone();
                        this.Difference(lowerSolidCopy);
                        lowerSolidCopy.Dispose();
                    }
                }
                catch (BaseException e)
                {
                    Logging.Log(this, e);
                }
                catch (Exception e)
                {
                    Logging.Log(null, e);
                }
            }
        }
		
		/// <summary>
		/// Performs an inclusive or merge.
		/// </summary>
		/// <param name="operand">Operand.</param>
        public void Merge(Solid operand) 
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            if(operand == null) 
			{
				throw new BaseArgumentNullException("operand");
			}
				
            if(operand.solid == IntPtr.Zero)
			{
                throw new BaseArgumentException("The operand's external solid is null.");
			}

            SolidOperationBackup opBackup = new SolidOperationBackup(this.solid, operand.solid);
            try
            {
                try
                {
                    Adapter.Merge(solid, operand.solid);
                }
                catch (Exception e)
                {
                    opBackup.Restore(ref this.solid, ref operand.solid);
                    Logging.Log(this, e);
                }
            }
            finally
            {
                opBackup.Dispose();
            }

			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid merge failed.");
			}
		}

		/// <summary>
		/// Returns merged solid. This solid is not changed.
		/// </summary>
		/// <param name="operand">Solid being merged with this one.</param>
		/// <returns>Boolean operated solid.</returns>
        public Solid Merged(Solid operand)
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            if(operand == null) 
			{
				throw new BaseArgumentNullException("operand");
			}
				
            if(operand.solid == IntPtr.Zero)
			{
                throw new BaseArgumentException("The operand's external solid is null.");
			}

			// Perform merge on a copy of this.
            Solid solidResult = new Solid(this);
            solidResult.Merge(operand);

			return solidResult;
        }

        #endregion

		#region CSG Operators (Boolean)
		
		/// <summary>
		/// Returns union of solids.
		/// </summary>
		/// <param name="lhs">Solid.</param>
		/// <param name="rhs">Solid.</param>
		public static Solid Union(Solid lhs, Solid rhs)
		{
			// Null lhs or rhs throws NullReferenceException here rather than an argument
			// exception.
			if (lhs.solid == IntPtr.Zero || rhs.solid == IntPtr.Zero)
			{
				throw new BaseException("external solid is null");
			}

            Solid result = new Solid(lhs);

            // rhs is copied as well, so the union can never alter the caller's right operand; the
            // copy is released by the using block.
            using (Solid operand = new Solid(rhs))
            {
                result.Union(operand);
            }

			// Check for external solid and invalid input.
			if (result.solid == IntPtr.Zero)
			{
				throw new BaseException("'Union' external solid is null");
			}

			return result;
		}
        
		/// <summary>
		/// Returns intersection of solids.
		/// </summary>
		/// <param name="lhs">Solid.</param>
		/// <param name="rhs">Solid.</param>
		public static Solid Intersection(Solid lhs, Solid rhs)
		{
			if (lhs.solid == IntPtr.Zero || rhs.solid == IntPtr.Zero)
			{
				throw new BaseException("external solid is null");
			}

			Solid result = new Solid(lhs);

            using (Solid operand = new Solid(rhs))
            {
                result.Intersection(operand);
            }

			// Check for external solid and invalid input.
			if (result.solid == IntPtr.Zero)
			{
				throw new BaseException("'Intersection' external solid is null");
			}

			return result;
		}
        
		/// <summary>
		/// Returns difference of solids.
		/// </summary>
		/// <param name="lhs">Solid.</param>
		/// <param name="rhs">Solid.</param>
		public static Solid Difference(Solid lhs, Solid rhs)
		{
			if (lhs.solid == IntPtr.Zero || rhs.solid == IntPtr.Zero)
			{
				throw new BaseException("external solid is null");
			}

			Solid result = new Solid(lhs);

            using (Solid operand = new Solid(rhs))
            {
                result.Difference(operand);
            }

			// Check for external solid and invalid input.
			if (result.solid == IntPtr.Zero)
			{
				throw new BaseException("'Difference' external solid is null");
			}

			return result;
		}

		/// <summary>
		/// Returns merged solids.
		/// </summary>
		/// <param name="lhs">Solid.</param>
		/// <param name="rhs">Solid.</param>
        public static Solid Merge(Solid lhs, Solid rhs)
		{
			if (lhs.solid == IntPtr.Zero || rhs.solid == IntPtr.Zero)
			{
				throw new BaseException("external solid is null");
			}

			Solid result = new Solid(lhs);

            using (Solid operand = new Solid(rhs))
            {
                result.Merge(operand);
            }

			// Check for external solid and invalid input.
			if (result.solid == IntPtr.Zero)
			{
				// The message says 'difference', but this is the Merge path.
				throw new BaseException("'difference' external solid is null");
			}

			return result;
		}

		#endregion

		#region Transformation
		
		/// <summary>
		/// Transformation (rotation).
		/// </summary>
		/// <param name="center">Origin.</param>
		/// <param name="axis">Rotation axis.</param>
		/// <param name="angle">Angle.</param>
		public void Rotate(Vector3 center, Vector3 axis, double angle) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            // Rotation about center and axis via a transformation matrix.
            Matrix4 rotation = Matrix4.Rotation(center, axis, angle);
            this.Transform(rotation);
		}

		/// <summary>
		/// Transformation (rotation).
		/// </summary>
		/// <param name="rotationX">Angle.</param>
		/// <param name="rotationY">Angle.</param>
		/// <param name="rotationZ">Angle.</param>
		public void Rotate(double rotationX, double rotationY, double rotationZ) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            try
            {
			    Adapter.Rotate(solid, rotationX, rotationY, rotationZ);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Rotate", e.Message, LoggingType.Error);
            }
		}

		/// <summary>
		/// Transformation (rotation). Returns rotated solid. This solid is not changed.
		/// </summary>
		/// <param name="rotationX">Angle.</param>
		/// <param name="rotationY">Angle.</param>
		/// <param name="rotationZ">Angle.</param>
		/// <returns>Rotated solid.</returns>
		public Solid Rotated(double rotationX, double rotationY, double rotationZ) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			Solid solidResult = new Solid(this);

            try
            {
			    Adapter.Rotate(solidResult.solid, rotationX, rotationY, rotationZ);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Rotated", e.Message, LoggingType.Error);
            }

			return solidResult;
		}
		
		/// <summary>
		/// Transformation (scale).
		/// </summary>
		/// <param name="scaleFactor">Factor.</param>
		public void Scale(double scaleFactor) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}		

            try
            {
			    Adapter.Scale(solid, scaleFactor);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Scale", e.Message, LoggingType.Error);
            }
		}
		
		/// <summary>
		/// Transformation (scale). Returns scaled solid. This solid is not changed.
		/// </summary>
		/// <param name="scaleFactor">Factor.</param>
		/// <returns>Scaled solid.</returns>
		public Solid Scaled(double scaleFactor) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			Solid solidResult = new Solid(this);

            try
            {
			    Adapter.Scale(solidResult.solid, scaleFactor);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Scaled", e.Message, LoggingType.Error);
            }
						
			return solidResult;
		}
			
		/// <summary>
		/// Transformation (translation).
		/// </summary>
		/// <param name="translateX">X-Factor.</param>
		/// <param name="translateY">Y-Factor.</param>
		/// <param name="translateZ">Z-Factor.</param>
		public void Translate(double translateX, double translateY, double translateZ) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}
					
            try
            {
			    Adapter.Translate(solid, translateX, translateY, translateZ);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Translate", e.Message, LoggingType.Error);
            }
		}

		/// <summary>
		/// Transformation (translation). Returns translated solid. This solid is not changed.
		/// </summary>
		/// <param name="translateX">X-Factor.</param>
		/// <param name="translateY">Y-Factor.</param>
		/// <param name="translateZ">Z-Factor.</param>
		/// <returns>Translated solid.</returns>
		public Solid Translated(double translateX, double translateY, double translateZ) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			Solid solidResult = new Solid(this);
			
            try
            {
			    Adapter.Translate(solidResult.solid, translateX, translateY, translateZ);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Translated", e.Message, LoggingType.Error);
            }
						
			return solidResult;
		}

		/// <summary>
		/// Transformation (translation).
		/// </summary>
		/// <param name="translationVector">Translation vector.</param>
		public void Translate(Vector3 translationVector)
		{
			// Throws NullReferenceException when translationVector is null.
			this.Translate(translationVector.x, translationVector.y, translationVector.z);
		}

		/// <summary>
		/// Transformation (translation). Returns translated solid. This solid is not changed.
		/// </summary>
		/// <param name="translationVector">Translation vector.</param>
		/// <returns>Translated solid.</returns>
		public Solid Translated(Vector3 translationVector)
		{
			return this.Translated(translationVector.x, translationVector.y, translationVector.z);
		}
		
        /// <summary>
		/// Transformation.
		/// </summary>
		/// <param name="transformation">Affine-transformation.</param>
        public void Transform(Matrix4 transformation) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            try
            {
                Adapter.Transform(solid, transformation);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Transform", e.Message, LoggingType.Error);
            }
		}

		/// <summary>
		/// Transformation. Returns transformed solid. This solid is not changed.
		/// </summary>
		/// <param name="transformation">Affine-transformation.</param>
		/// <returns>Transformed solid.</returns>
        public Solid Transformed(Matrix4 transformation) 
		{
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			Solid solidResult = new Solid(this);
			
            try
            {
			    Adapter.Transform(solidResult.solid, transformation);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Transformed", e.Message, LoggingType.Error);
            }
						
            return solidResult;
		}

		#endregion

		#region Member Functions

        #region Internal Info

        /// <summary>
        /// Gets or sets the object's additional material info.
        /// </summary>
        public object MaterialInfo
        {
            get
            {
                return this.materialInfo;
            }
            set
            {
                this.materialInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets a generic object.
        /// </summary>
        public object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }

        /// <summary>
        /// Gets or sets the solid's texture matrix.
        /// </summary>
        public Matrix34 TextureMatrixInverted
        {
            get
            {
                return this.textureMatrixInverted;
            }
            set
            {
                this.textureMatrixInverted = value;
            }
        }

        #endregion

        #region Solid Info (Virtual)

		/// <summary>
		/// Accessor for 'IsEmpty'.
		/// </summary>
		public bool IsEmpty 
		{
			get 
			{			
				// Check for external solid.
				if(solid == IntPtr.Zero)
				{
                    // Returns true (empty) when the adapter query throws.
                    throw new InvalidSolidException("External solid is null.");
				}
	
				bool result = true;
				
				try
				{
					result = Adapter.IsEmpty(solid);
				}
				catch (Exception e)
				{
                    Logging.Log(this, e);
                }

				return result;
			}
		}

        /// <summary>
        /// Accessor for 'Integrity'.
        /// </summary>
        public bool IntegrityTest
        {
            get
            {
                // Check for external solid.
                if (solid == IntPtr.Zero)
                {
                    throw new InvalidSolidException("External solid is null.");
                }

                bool result = true;
              
                try
                {
                    result = Adapter.IntegrityTest(solid);
                }
                catch (Exception)
                {
                    // An adapter exception counts as a failed integrity test.
                    result = false;
                }

                return result;
            }
        }

        [Flags]
        public enum SolidFlags
        {
            None = 0x0,
            IgnoreIntegrity = 0x1
        }

        /// <summary>
        /// Accessor for 'IgnoreIntegrity'.
        /// </summary>
        public bool IgnoreIntegrity
        {
            get
            {
                return FlagSet.AllFlagsSet((int)this.flags, (int)Solid.SolidFlags.IgnoreIntegrity);
            }
            set
            {
                int tmpFlags = (int)this.flags;

                if (value)
                {
                    FlagSet.SetFlag(ref tmpFlags, (int)Solid.SolidFlags.IgnoreIntegrity);
                }
                else
                {
                    FlagSet.RemoveFlag(ref tmpFlags, (int)Solid.SolidFlags.IgnoreIntegrity);
                }

                this.flags = (SolidFlags)tmpFlags;
            }
        }

        /// <summary>
        /// Accessor for 'IsPrimitve'.
        /// </summary>
        public bool IsPrimitve
        {
            // Runs a full face extraction and classification on every read, which is costly in
            // loops.
            get
            {
                Solid.SolidGeometryType geometryType = this.GetGeometryType(null);
                return geometryType != SolidGeometryType.Complex;
            }
        }

        /// <summary>
        /// Accessor for 'IsComputable'.
        /// </summary>
        public bool IsComputable
        {
            get
            {
                // With IgnoreIntegrity set, only emptiness is checked.
                if (this.IgnoreIntegrity)
                {
                    return !this.IsEmpty;
                }
                else
                {
                    return !this.IsEmpty && this.IntegrityTest;
                }
            }
        }

        #endregion

		#region Transformation and Usage Tools
	
		/// <summary>
		/// Clears solid buffer.
		/// </summary>
		public void Clear() 
		{
			if (solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

            try
            {
			    Adapter.ClearSolid(solid);
            }
            catch (Exception e)
			{
                Logging.Log(this, "Clear()", e.Message, LoggingType.Error);
            }
		}
		
        /// <summary>
        /// Reverts all material normals.
        /// </summary>
        public void Revert() 
		{
			if (solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}
				
			try
            {
                Adapter.Revert(solid);
            }
            catch (Exception e)
			{
                Logging.Log(this, "Revert()", e.Message, LoggingType.Error);
            }
        }

		#endregion
		
		#region Data Access Mappings (GeometryData)
		
		/// <summary>
        /// Gets data of enclosing box.
		/// </summary>
		/// <returns>Enclosing box.</returns>
        public IBounds GetBounds()
		{
			// Check for external solid.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			try
			{
                Vector3 min = new Vector3();
                Vector3 max = new Vector3();
			    Adapter.GetBounds(solid, min, max);

			    // Returns null on failure, so callers such as SubtractSolid can hit
			    // NullReferenceException.
			    return new BoundingBox(min, max);
			}
			catch(Exception e)
			{
				Logging.Log(this, e);
				return null;
			}
		}
		
		/// <summary>
		/// Gets data of enclosing box.
		/// </summary>
		/// <param name="min">Vector.</param>
		/// <param name="max">Vector.</param>
		public void GetBounds(Vector3 min, Vector3 max)
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			try
			{
                Adapter.GetBounds(solid, min, max);
			}
			catch(Exception e)
			{
				Logging.Log(this, e);
			}
		}
		
		/// <summary>
		/// Optimizes the solid.
		/// </summary>
		public void Optimize() 
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			try
			{
			    Adapter.OptimizeSolid(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
		}

        /// <summary>
        /// Gets solid geometry as poly faces.
        /// </summary>
        /// <returns>Poly3Ex-list.</returns>
        public Poly3ExList FacesPolys()
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            Face[] faces = null;
            try
            {
                faces = Adapter.GetGeometry(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, "FacesPolys()", e.Message, LoggingType.Error);
            }

            Poly3ExList result = new Poly3ExList();

            if (faces == null || faces.Length == 0)
            {
                return result;
            }

            foreach (Face item in faces)
            {
                Poly3Ex poly = Solid.PolyExFromExternalFace(item);
                if (poly != null)
                {
                    result.Add(poly);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets solid geometry of mentioned material id as poly faces.
        /// </summary>
        /// <returns>Poly3Ex-list.</returns>
        public Poly3ExList GetFacesPolysMaterialSpecific(int materialID, bool only)
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            Face[] faces = null;
            try
            {
                faces = Adapter.GetGeometry(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, "GetFacesPolysMaterialSpecific", e.Message, LoggingType.Error);
            }

            Poly3ExList result = new Poly3ExList();

            if (faces == null || faces.Length == 0)
            {
                return result;
            }

            foreach (Face item in faces)
            {                
                if (only)
                {
                    if (item.SurfaceNb != materialID)
                    {
                        continue;
                    }
                }
                else
                {
                    if (item.SurfaceNb == materialID)
                    {
                        continue;
                    }
                }

                Poly3Ex poly = Solid.PolyExFromExternalFace(item);
                if (poly != null)
                {
                    result.Add(poly);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets solid geometry of parallel plane as poly faces.
        /// </summary>
        /// <param name="plane">Plane</param>
        /// <returns>Poly3Ex-list.</returns>
        public Poly3ExList GetFacesPolysPlaneSpecific(Plane plane)
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            Face[] faces = null;
            try
            {
                faces = Adapter.GetGeometry(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, "GetFacesPolysPlaneSpecific", e.Message, LoggingType.Error);
            }

            Poly3ExList result = new Poly3ExList();

            if (faces == null || faces.Length == 0)
            {
                return result;
            }

            foreach (Face item in faces)
            {                
                Poly3Ex poly = Solid.PolyExFromExternalFace(item);
                if (poly != null)
                {
                    if (poly.Contours.Count != 0)
                    {
                        // Faces are chosen by plane equality with a tolerance of 1e-05, which
                        // compares the orientation too, not just parallelism.
                        if (plane.EqualsEx(poly.Contours[0].GetPolygonPlane(), 1e-05))
                        {
                            // The already converted face is added, so its winding matches the
                            // other face queries.
                            result.Add(poly);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets visualization object.
        /// </summary>
        /// <param name="materials">Material list.</param>
        /// <returns></returns>
        public ISceneNode VisualizationObject(IMaterialList materials) 
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            Face[] faces = null;
            try
            {
                faces = Adapter.GetGeometry(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, "VisualizationObject", e.Message, LoggingType.Error);
            }

            if (faces == null || faces.Length == 0)
            {
                return SceneManager.CreateGeometryNode();
            }
          
            if (materials == null || materials.Count <= 0)
            {
                materials = new MaterialList();
                materials.Add(SceneManager.CreateBaseMaterial());
            }

            int nodeCount = 0;
            // One geometry node per material index. Faces with an out-of-range SurfaceNb fall back
            // to material 0.
            IGeometryNode[] array = new IGeometryNode[materials.Count];

            foreach (Face face in faces)
            {
                int surfaceNb = face.SurfaceNb;
                if (surfaceNb < 0 || surfaceNb >= materials.Count)
                {
                    surfaceNb = 0;
                }

                if (array[surfaceNb] == null)
                {
                    array[surfaceNb] = SceneManager.CreateGeometryNode();
                    array[surfaceNb].Material = materials[surfaceNb];
                    array[surfaceNb].SolidMaterialIndex = surfaceNb;
                    ++nodeCount;
                }
            }

            // Create geometryNode for materialID
            if (this.textureMatrixInverted != null)
            {
                // The stored matrix is the inverse, so it is inverted here to get the forward
                // texture transform.
                Matrix34 tmInverted = Matrix34.Invert(this.textureMatrixInverted);

                foreach (Face face in faces)
                {
                    if (face.loops != null && face.loops.Length >= 1)
                    {
                        if (face.loops[0].vertexCount >= 3)
                        {
                            int surfaceNb = face.SurfaceNb;
                            if (surfaceNb < 0 || surfaceNb >= materials.Count)
                            {
                                surfaceNb = 0;
                            }

                            // Fetch the surface matrix.
                            Matrix34 surfaceMatrix = this.CalculateSurfaceMatrix(face, tmInverted);

                            Loop firstLoop = face.loops[0];

                            // Reverse all vertices in first loop. This makes the normals AND
                            // winding correct.
                            Array.Reverse(firstLoop.vertices);

                            foreach (Vertex item in firstLoop.vertices)
                            {
                                // Calculate texture vertex.
                                if (surfaceMatrix != null)
                                {
                                    Vector2 vec = surfaceMatrix.MultPointUV(item.x, item.y, item.z);
                                    array[surfaceNb].AddVertex(item.x, item.y, item.z, -item.nx, -item.ny, -item.nz, vec.x, vec.y);
                                }
                                else
                                {
                                    array[surfaceNb].AddVertex(item.x, item.y, item.z, -item.nx, -item.ny, -item.nz, item.u, item.v);
                                }
                            }

                            if (face.loopCount > 1)
                            {
                                for (int i = 1; i < face.loopCount; ++i)
                                {
                                    Loop loop = face.loops[i];

                                    // Reverse all vertices in hole loops.
                                    Array.Reverse(loop.vertices);

                                    foreach (Vertex item in loop.vertices)
                                    {
                                        // Calculate texture vertex.
                                        if (surfaceMatrix != null)
                                        {
                                            Vector2 vec = surfaceMatrix.MultPointUV(item.x, item.y, item.z);
                                            // Hole loops are numbered from 0 for the node; loop i
                                            // becomes hole i - 1.
                                            array[surfaceNb].AddHoleVertex(i - 1, item.x, item.y, item.z, -item.nx, -item.ny, -item.nz, vec.x, vec.y);
                                        }
                                        else
                                        {
                                            array[surfaceNb].AddHoleVertex(i - 1, item.x, item.y, item.z, -item.nx, -item.ny, -item.nz, item.u, item.v);
                                        }
                                    }
                                }
                            }

                            array[surfaceNb].AddFace();                            
                        }
                    }
                }
            }
            else
            {
                foreach (Face face in faces)
                {
                    if (face.loops != null && face.loops.Length >= 1)
                    {
                        if (face.loops[0].vertexCount >= 3)
                        {
                            int surfaceNb = face.SurfaceNb;
                            if (surfaceNb < 0 || surfaceNb >= materials.Count)
                            {
                                surfaceNb = 0;
                            }

                            if (face.loopCount == 1)
                            {
                                Array.Reverse(face.loops[0].vertices);

                                foreach (Vertex item in face.loops[0].vertices)
                                {
                                    array[surfaceNb].AddVertex(item.x, item.y, item.z, -item.nx, -item.ny, -item.nz, item.u, item.v);
                                }
                            }
                            else
                            {
                                Loop firstLoop = face.loops[0];

                                // Reverse all vertices in first loop.
                                Array.Reverse(firstLoop.vertices);

                                foreach (Vertex item in firstLoop.vertices)
                                {
                                    array[surfaceNb].AddVertex(item.x, item.y, item.z, -item.nx, -item.ny, -item.nz, item.u, item.v);
                                }

                                for (int i = 1; i < face.loopCount; ++i)
                                {
                                    Loop loop = face.loops[i];

                                    // Reverse all vertices in hole loops.
                                    Array.Reverse(loop.vertices);

                                    foreach (Vertex item in loop.vertices)
                                    {
                                        array[surfaceNb].AddHoleVertex(i - 1, item.x, item.y, item.z, -item.nx, -item.ny, -item.nz, item.u, item.v);
                                    }
                                }
                            }

                            array[surfaceNb].AddFace();
                        }
                    }
                }
            }

            // build nodes.

            ISceneNode result = null;
            // With a single material, the node is returned directly, with no group around it.
            if (nodeCount == 1)
			{
                // Only one material: maintain flat scene graph structure.
            
				for (int i = 0; i < materials.Count; i ++)
				{
					if (array[i] != null)
					{						
                        result = array[i];
                        break;
					}
				}
			}
			else // Multiple materials => create group node
			{
				// Group materials and add geometry nodes.
				result = SceneManager.CreateGroupNode();

				for (int i = 0; i < materials.Count; i ++)
				{
					if (array[i] != null)
					{						
						result.AddChild(array[i]);
					}
				}
			}

            // Copy tag string.
            if (result != null)
            {
                result.Tag = this.tag;
            }

            return result;
		}

        /// <summary>
        /// Get the material ID from this solid.
        /// </summary>
        /// <returns>The Material ID.</returns>
        /// <remarks>This is an experimental method. It might be changed in the future.</remarks>
        public int GetMaterialID()
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            try
            {
                return Adapter.GetSurfaceNb(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, "SetMaterialID", e.Message, LoggingType.Error);
            }
            // -1 means the query failed.
            return -1;
        }

        /// <summary>
        /// Set the material ID to this solid.
        /// </summary>
        /// <param name="materialID">The Material ID.</param>
        /// <remarks>This is an experimental method. It might be changed in the future.</remarks>
        public void SetMaterialID(int materialID)
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            try
            {
                Adapter.SetSurfaceNb(solid, materialID);
            }
            catch (Exception e)
            {
                Logging.Log(this, "SetMaterialID", e.Message, LoggingType.Error);
            }
        }
		
		#endregion
		
		#region Mathematical Functions

		/// <summary>
		/// Calculates the volume.
		/// </summary>
		/// <returns>Volume.</returns>
		public double Volume() 
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			double volume = 0;
			
            try
            {
            	volume = Adapter.Volume(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Volume", e.Message, LoggingType.Error);
            }

			return volume;
		}

		/// <summary>
		/// Calculates the overall shell area.
		/// </summary>
		/// <returns>Area.</returns>
		public double Area() 
		{
			// Check for external solid and invalid input.
			if(solid == IntPtr.Zero)
			{
                throw new InvalidSolidException("External solid is null.");
			}

			double area = 0;
			
            try
            {
            	area = Adapter.Area(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, "Area", e.Message, LoggingType.Error);
            }
			
			return area;
		}

        /// <summary>
        /// Extrudes the faces of this solid that lie in a face plane of the parent solid and unites them with this solid.
        /// </summary>
        public bool ValidateDifferenceSolid(Solid parentSolid)
        {
            return this.ValidateDifferenceSolid(parentSolid, 0.01);
        }

        /// <summary>
        /// Extrudes the faces of this solid that lie in a face plane of the parent solid and unites them with this solid.
        /// </summary>
        public bool ValidateDifferenceSolid(Solid parentSolid, double extrudeFaces)
        {
            if (parentSolid == null)
            {
                // A null parent returns false and leaves this solid unchanged.
                return false;
            }

            // Fetch polygons and render.
            Poly3ExList parentPolys = parentSolid.FacesPolys();
            Poly3ExList thisPolys = this.FacesPolys();

            // Create front faces of difference subtraction.
            SolidCollList addPlanes = new SolidCollList();
            foreach (Poly3Ex item1 in thisPolys)
            {
                // Only outer contours are compared. Both loops assume every face has a contour.
                Poly3 contours1 = item1.Contours[0];
                Plane plane1 = new Plane(contours1);

                foreach (Poly3Ex item2 in parentPolys)
                {
                    Poly3 contours2 = item2.Contours[0];
                    Plane plane2 = new Plane(contours2);

                    // Front face found.
                    if (plane1.EqualsEx(plane2, 1e-05))
                    {
                        Solid solid = new Solid();
                        // The matched contour is simplified and swept outward by extrudeFaces
                        // along the face normal. With the default 0.01, coplanar skins are
                        // thickened so that a later difference cuts cleanly.
                        contours1.RemoveUnnecessaryPoints();
                        solid.Sweep(contours1, plane1.Normal * extrudeFaces);
                        addPlanes.Add(solid);
                        // One match per face is enough; the remaining parent faces are not
                        // checked.
                        break;
                    }
                }
            }
            if (addPlanes.Count > 0)
            {
                foreach (Solid item in addPlanes)
                {
                    // Each extrusion solid is disposed after the union.
                    this.Union(item);
                    item.Dispose();
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Divides the current solid into multiple primitive solids.
        /// </summary>
        /// <param name="settings">Dissection settings.</param>
        /// <returns>Collection of dissected solids.</returns>
        public SolidCollList Dissect(DissectionSettings settings)
        {
            // Create dummy dissection of one primitive solid.
            if (!settings.Enabled)
            {
                SolidCollList collection = new SolidCollList(1);
                collection.Add((Solid)this.Clone());
                return collection;
            }

            // Dissect solid.
            return Solid.DissectSolid(this, settings, new DissectionData(true));
        }

        #endregion

        #region Internal methods

        internal Face[] Geometry()
        {
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            Face[] geom = null;
            try
            {
                geom = Adapter.GetGeometry(solid);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }

            return geom;
        }

        internal static Poly3Ex PolyExFromExternalFace(Face face)
        {
            Poly3Ex result = new Poly3Ex();
            // The loops are reversed in place, which changes face. Calling this twice on the same
            // face gives the opposite winding.
            if (face.loopCount == 1)
            {
                Array.Reverse(face.loops[0].vertices);

                Poly3 contour = new Poly3();

                foreach (Vertex item in face.loops[0].vertices)
                {
                    contour.Points.Add(new Vector3(item.x, item.y, item.z));
                }
                contour.Closed = true;
                if (contour.IsValid)
                {
                    result.AddContour(contour);
                }
            }
            else
            {
                Loop first = face.loops[0];
                Array.Reverse(first.vertices);

                Poly3 contour = new Poly3();

                foreach (Vertex item in first.vertices)
                {
                    contour.Points.Add(new Vector3(item.x, item.y, item.z));
                }
                contour.Closed = true;

                if (contour.IsValid)
                {
                    result.AddContour(contour);

                    for (int i = 1; i < face.loopCount; ++i)
                    {
                        Loop loop = face.loops[i];
                        Array.Reverse(loop.vertices);

                        contour = new Poly3();
                        foreach (Vertex item in loop.vertices)
                        {
                            contour.Points.Add(new Vector3(item.x, item.y, item.z));
                        }
                        contour.Closed = true;

                        if (contour.IsValid)
                        {
                            result.AddHole(contour);
                        }
                    }
                }
                else
                {
                    // An invalid outer loop makes loop 1 the outer contour, and the remaining
                    // holes are dropped. Throws when the face has only one loop entry.
                    Loop loop = face.loops[1];
                    Array.Reverse(loop.vertices);
                    contour = new Poly3();
                    foreach (Vertex item in loop.vertices)
                    {
                        contour.Points.Add(new Vector3(item.x, item.y, item.z));
                    }
                    contour.Closed = true;

                    if (contour.IsValid)
                    {
                        result.AddContour(contour);
                    }
                }
            }

            // Returns null when no valid contour came out of the face.
            if (result.ContourCount > 0)
            {
                return result;
            }
            return null;
        }

        private static Plane PlaneFromCoplanarPoints(Vector3 p1, Vector3 p2)
        {
            // The two-point plane is perpendicular to the segment p1→p2 and passes through p1.
            Vector3 aux = p2 - p1;
            aux.Normalize();

            return new Plane(aux, p1);
        }

        private static Plane PlaneFromCoplanarPoints(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            // Create edges p0/p1 and p2/1 .
            Line3 c0 = new Line3(p1, p0);
            Line3 c1 = new Line3(p1, p2);

            // Extract orientation points.
            Vector3 orient0 = c0.CreateCollinearPoint(1);
            Vector3 orient1 = c1.CreateCollinearPoint(1);

            // Create normal I.
            Vector3 aux = orient1 - orient0;
            aux.Normalize();

            Plane result = new Plane(aux, p1);

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Supports recursion (too!) and optimizations (sometimes) for the dissection routine.
        /// </summary>
        private struct DissectionData
        {
            public bool OptimizeLocation;
            public int RecursionDepth;
            public bool SwapXY;

            public DissectionData(bool optimizeLocation)
            {
                this.OptimizeLocation = optimizeLocation;
                this.RecursionDepth = 0;
                this.SwapXY = false;
            }

            public DissectionData(DissectionData source)
            {
                // Child levels never optimize location again but increase the depth by one; SwapXY
                // is carried over.
                this.OptimizeLocation = false;
                this.RecursionDepth = source.RecursionDepth + 1;
                this.SwapXY = source.SwapXY;
            }

            public override string ToString()
            {
                return String.Format("OptimizeLocation({0}) ; RecursionDepth({1}) ; SwapXY({2})",
                    this.OptimizeLocation, this.RecursionDepth, this.SwapXY);
            }
        }

        /// <summary>
        /// Solid operation back up of blooleans (global config parameter 'BackupSolids').
        /// </summary>
        private struct SolidOperationBackup
        {
            #region Fields

            public IntPtr Operand1;
            public IntPtr Operand2;

            #endregion

            #region Constructor

            /// <summary>
            /// Without BackupSolids, both handles stay zero, so Restore and Dispose do nothing.
            /// </summary>
            public SolidOperationBackup(IntPtr solid1, IntPtr solid2)
            {
                // Only create copy, if necessary.
                if (GlobalConfig.BackupSolids)
                {
                    Operand1 = Adapter.CopySolid(solid1);
                    Operand2 = Adapter.CopySolid(solid2);
                }
                else
                {
                    Operand1 = IntPtr.Zero;
                    Operand2 = IntPtr.Zero;
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Swaps instead of assigning, so the failed handles end up in the backup and are freed
            /// by Dispose.
            /// </summary>
            public void Restore(ref IntPtr solid1, ref IntPtr solid2)
            {
                IntPtr tmp;
                if (Operand1 != IntPtr.Zero)
                {
                    tmp = solid1;
                    solid1 = Operand1;
                    Operand1 = tmp;
                }
                if (Operand2 != IntPtr.Zero)
                {
                    tmp = solid2;
                    solid2 = Operand2;
                    Operand2 = tmp;
                }
            }

            public void Dispose()
            {
                try
                {
                    if (Operand1 != IntPtr.Zero)
                    {
                        Adapter.DisposeSolid(ref Operand1);
                    }
                    if (Operand2 != IntPtr.Zero)
                    {
                        Adapter.DisposeSolid(ref Operand2);
                    }
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                }
            }

            #endregion
        }

        #endregion

        #endregion
	} // End of class Solid.
}
