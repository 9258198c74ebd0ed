using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Tao.OpenGl;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyVisu.Geometry
{
    /// <summary>
    ///     A helper class for tesselating a polygon with respect to a set of vertices
    /// </summary>
    public sealed partial class VertexTesselator
    {
        #region Internal declarations

        // Internal delegates
        public delegate void myTessVertexCallback( 
            [In]IntPtr vertex_data
        );
        /// <summary>
        /// Signature for the GLU_TESS_COMBINE callback. GLU passes the new vertex coordinates, the
        /// data pointers of the neighbouring vertices and their weights, and reads the new vertex
        /// data pointer back through outData.
        /// </summary>
        public delegate void myTessCombineCallback(
            [In]IntPtr coords,
            [In]IntPtr vertex_data,
            [In]IntPtr weight,
            [Out]IntPtr[] outData
        );
        
        // DllImport redirection for the tesselator callbacks
        [DllImport( "glu32.dll", EntryPoint = "gluTessCallback" )]
        private static extern void gluTessCallback2( 
            [In] Glu.GLUtesselator tess, 
            int which, 
            [In] myTessCombineCallback callback
        );
        /// <summary>
        /// This overload binds the same native gluTessCallback entry point, so a custom vertex
        /// delegate can be registered in place of the Glu wrapper's own delegate type.
        /// </summary>
        [DllImport( "glu32.dll", EntryPoint = "gluTessCallback" )]
        private static extern void gluTessCallback2( 
            [In] Glu.GLUtesselator tess, 
            int which, 
            [In] myTessVertexCallback callback
        );

        #endregion
        #region Class Methods

        /// <summary>
        ///     Tesselates the vertices with respect to the given polygon
        /// </summary>
        /// <remarks>
        ///     Returns <c>null</c>, if the tesselation failed
        /// </remarks>
        /// <param name="ThePoly">The polygon to tesselate with</param>
        /// <param name="TheVertices">The vertices to tesselate</param>
        public static VertexArray Tesselate( 
            Poly3Ex ThePoly, VertexArray TheVertices
        ){
            // Both arguments are required. Null throws instead of returning null, which is
            // reserved for polygons that cannot be tesselated.
            if( ThePoly == null )
            {
                throw new BaseArgumentNullException( "ThePoly" );
            }
            if( TheVertices == null )
            {
                throw new BaseArgumentNullException( "TheVertices" );
            }
            
            // Check polygon
            if( ThePoly.ContourCount == 0 || ThePoly.Contours[0].PointCount < 3 )
            {
                // Only the first contour is checked. If there are no contours, or the first has
                // fewer than 3 points, the result is null rather than an empty array.
                return null;
            }
            
            // Create a tesselator
            VertexTesselator t = new VertexTesselator();
            // A fresh instance per call keeps triangles from earlier calls out of the result.
            t.Tesselate2( ThePoly, TheVertices );
            return t.m_resultVertices;
        }
        
        #endregion
        #region Instance Methods

        /// <summary>
        ///     Tesselates the vertices, stored in this instance, with respect to the given polygon
        /// </summary>
        private void Tesselate2( 
            Poly3Ex ThePoly, VertexArray TheVertices
        ){
            // Initializes the helper members
            currentVertices.Reset();
            
            // Create a new tesselator
            Glu.GLUtesselator tess = Glu.gluNewTess();
            List<GCHandle> pinnedData = new List<GCHandle>();
            try
            {

            // Create the callbacks
            myTessCombineCallback myCombineCB = new myTessCombineCallback( TessCombineCB );
            myTessVertexCallback myVertexCB = new myTessVertexCallback( TessVertexCB );
            Glu.TessBeginCallback beginCB = new Glu.TessBeginCallback( TessBeginCB );
            Glu.TessEndCallback endCB = new Glu.TessEndCallback( TessEndCB );
            Glu.TessErrorCallback erroCB = new Glu.TessErrorCallback( TessErrorCB );
            // The combine and vertex delegates are also kept in static fields, so they stay
            // reachable after this method returns.
            myCombineCallback = myCombineCB;
            myVertexCallback = myVertexCB;

            // Register the callbacks with the tesselator
            gluTessCallback2( tess, Glu.GLU_TESS_COMBINE, myCombineCallback );
            gluTessCallback2( tess, Glu.GLU_TESS_VERTEX, myVertexCallback );
            Glu.gluTessCallback( tess, Glu.GLU_TESS_BEGIN, beginCB );
            Glu.gluTessCallback( tess, Glu.GLU_TESS_END, endCB );
            Glu.gluTessCallback( tess, Glu.GLU_TESS_ERROR, erroCB );
            
            // Set face winding rule
            Glu.gluTessProperty( tess, Glu.GLU_TESS_WINDING_RULE, Glu.GLU_TESS_WINDING_ODD );

            // Tesselate polygon
            Glu.gluTessBeginPolygon( tess, IntPtr.Zero );
            for( int c = 0; c < ThePoly.ContourCount; c++ )
            {
                Glu.gluTessBeginContour( tess );
                
                // Add all associated vertices to this contour
                for( int p = 0; p < ThePoly.Contours[c].PointCount; p++ )
                {
                    // An exact match within 1e-5 is tried first, with the nearest vertex as the
                    // fallback. A point that still has a negative index is skipped and never
                    // reaches the tesselator.
                    int index = TheVertices.IndexOf( ThePoly.Contours[c].Points[p], 1e-5 );
                    if( index < 0 )
                    {
                        // Try to find a close equivalent
                        index = TheVertices.NearestVertex( ThePoly.Contours[c].Points[p] );
                    }
                    
                    // Check index
                    if( index >= 0 )
                    {
                        Vertex v = TheVertices.GetItem( index );
                        
                        // Send the vertex
                        double[] vertexData = new double[8];
                        // Each vertex is sent as 8 doubles: position x,y,z from the polygon point,
                        // then normal nx,ny,nz and texture u,v from the matched vertex.
                        // TessVertexCB reads them back in exactly this order.
                        vertexData[0] = ThePoly.Contours[c].Points[p].x;
                        vertexData[1] = ThePoly.Contours[c].Points[p].y;
                        vertexData[2] = ThePoly.Contours[c].Points[p].z;
                        vertexData[3] = v.nx;
                        vertexData[4] = v.ny;
                        vertexData[5] = v.nz;
                        vertexData[6] = v.u;
                        vertexData[7] = v.v;

                        // The same array serves as coordinates (GLU reads the first three doubles)
                        // and as the data handed back to TessVertexCB. A new array is made per
                        // vertex so earlier vertices are not overwritten.
                        pinnedData.Add( GCHandle.Alloc( vertexData, GCHandleType.Pinned ) );
                        Glu.gluTessVertex( tess, vertexData, vertexData );
                    }
                }

                Glu.gluTessEndContour( tess );
            }
            // The begin, vertex and end callbacks run inside this call, so m_resultVertices is
            // complete once it returns.
            Glu.gluTessEndPolygon( tess );
            }
            finally
            {
                // Clean up the tesselator
                Glu.gluDeleteTess( tess );
                foreach( GCHandle h in pinnedData )
                {
                    h.Free();
                }
            }
        }

        /// <summary>
        ///     Callback, called to begin an internal vertex group
        /// </summary>
        private void TessBeginCB( int which )
        {
            // Stores the primitive type of the group that follows and clears the buffer, so each
            // group is converted on its own in TessEndCB.
            internalMode = which;
            currentVertices.Reset();
        }

        /// <summary>
        ///     Callback called by gl when an internal vertex is ready at group creation
        /// </summary>
        private unsafe void TessVertexCB( IntPtr vertex_data )
        {
            Vertex v;
            // Reads the 8-double layout written in Tesselate2: position, normal, then u and v.
            double *indata = (double*)vertex_data;
            v.x = *indata++;
            v.y = *indata++;
            v.z = *indata++;
            v.nx = *indata++;
            v.ny = *indata++;
            v.nz = *indata++;
            v.u = *indata++;
            v.v = *indata++;

            currentVertices.Add( ref v );
        }

        /// <summary>
        ///     Callback, called to end an internal vertex group
        /// </summary>
        private void TessEndCB()
        {
            // Check for empty polygon loops
            if( currentVertices.Count == 0 )
            {
                // An empty group adds nothing to the result.
                return;
            }

            // Create triangles from vertex set
            if( internalMode == Gl.GL_TRIANGLES )
            {
                // Triangle mode. Just copy vertices
                for( int i = 0; i < currentVertices.Count; i++ )
                {
                    Vertex v = currentVertices.GetItem( i );
                    m_resultVertices.Add( ref v );
                }
            }

            // Create triangles from vertex stream
            else if( internalMode == Gl.GL_TRIANGLE_STRIP )
            {
                // A strip of n vertices gives n-2 triangles. On odd steps the last two vertices
                // are swapped to keep the winding consistent. Example with 5 vertices: (0,1,2),
                // (1,3,2), (2,3,4).
                int i1 = 0, i2;

                for( i2 = 2; i2 < currentVertices.Count; i2++ )
                {
                    Vertex v1, v2, v3;

                    if( i2 % 2 != 0 )
                    {
                        v1 = currentVertices.GetItem( i1 );
                        v2 = currentVertices.GetItem( i1 + 2 );
                        v3 = currentVertices.GetItem( i1 + 1 );

                        m_resultVertices.Add( ref v1 );
                        m_resultVertices.Add( ref v2 );
                        m_resultVertices.Add( ref v3 );
                    }
                    else
                    {
                        v1 = currentVertices.GetItem( i1 );
                        v2 = currentVertices.GetItem( i1 + 1 );
                        v3 = currentVertices.GetItem( i1 + 2 );

                        m_resultVertices.Add( ref v1 );
                        m_resultVertices.Add( ref v2 );
                        m_resultVertices.Add( ref v3 );
                    }

                    // Next triangle
                    i1++;
                }
            }

            // Create triangles from vertex fan
            else if( internalMode == Gl.GL_TRIANGLE_FAN )
            {
                // A fan of n vertices gives n-2 triangles that all share vertex 0. Example with 5
                // vertices: (0,1,2), (0,2,3), (0,3,4).
                Vertex v1 = currentVertices.GetItem( 0 );

                for( int v = 2; v < currentVertices.Count; v++ )
                {
                    Vertex v2 = currentVertices.GetItem( v - 1 );
                    Vertex v3 = currentVertices.GetItem( v );

                    m_resultVertices.Add( ref v1 );
                    m_resultVertices.Add( ref v2 );
                    m_resultVertices.Add( ref v3 );
                }
            }
        }

        /// <summary>
        ///     Callback, called when an internal error occurs at the tesselator
        /// </summary>
        private void TessErrorCB( int errorCode )
        {
            // Any tesselator error surfaces as an exception carrying GLU's error text.
            throw new InvalidOperationException( Glu.gluErrorString( errorCode ) );
        }

        #endregion

        // Class data members
        private static myTessCombineCallback myCombineCallback;

        private static myTessVertexCallback myVertexCallback;

        // Object data members
        private VertexArray currentVertices = new VertexArray();

        /// <summary>
        /// Holds the finished triangle list with three vertices per triangle, across all groups, so
        /// its count is always a multiple of 3.
        /// </summary>
        private VertexArray m_resultVertices = new VertexArray();

        private int internalMode = 0;
    }
}
