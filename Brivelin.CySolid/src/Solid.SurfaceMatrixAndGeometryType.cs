/*
 * Computes a per-face texture matrix and classifies a solid into a small set of primitive shapes.
 * CalculateSurfaceMatrix takes a face normal from the first loop and maps it through the solid's
 * inverted texture matrix when one is set. It builds a rotation from that normal and combines it
 * with the same matrix, and VisualizationObject uses the result to produce UV coordinates.
 * GetGeometryType counts faces, triangles, opposite normal pairs and a downward base face, maps
 * fixed combinations to SolidGeometryType and falls back to Complex; SolidPrimitiveEntry and
 * IsPrimitve rely on this classification.
 */
using System;
using System.Linq;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.CyOpenSolid;

namespace Brivelin.CySolid
{
    public partial class Solid
    { 
        #region Member Methods

        /// <summary>
        /// Creates a new texture matrix w.r.t. current face normal.
        /// </summary>
        private Matrix34 CalculateSurfaceMatrix(Face face, Matrix34 textureMatrixInverted)
        {
            try
            {
                // Calculate the surface normal if it is not already available.
                Vector3 surfaceNormal = null;
                Loop firstLoop = face.loops[0];

                // Walks vertex triples j, j+1, j+2 of the first loop and keeps the first cross
                // product of consecutive edges whose normalised length is at least 1e-8, so
                // collinear triples are skipped.
                for (int i = firstLoop.vertexCount - 2, j = 0; j < i && surfaceNormal == (Vector3)null; ++j)
                {
                    int p3 = j + 2 < firstLoop.vertexCount ? j + 2 : 0;
                    Vertex p1 = firstLoop.vertices[j];
                    Vertex p2 = firstLoop.vertices[j + 1];
                    Vertex p = firstLoop.vertices[p3];
                    Vector3 vector1 = new Vector3(p2.x - p1.x, p2.y - p1.y, p2.z - p1.z);
                    Vector3 vector2 = new Vector3(p.x - p2.x, p.y - p2.y, p.z - p2.z);

                    surfaceNormal = Vector3.Normalize(Vector3.CrossProduct(vector1, vector2));

                    if (surfaceNormal.Length < 1e-8)
                    {
                        surfaceNormal = null;
                    }
                }

                // A face with no usable triple gets no matrix, and VisualizationObject then uses
                // the stored vertex UVs.
                if (surfaceNormal == null)
                {
                    return null;
                }

                Vector3 normal = new Vector3(surfaceNormal);

                // With a texture matrix set, the normal is mapped through it without
                // normalisation.
                if (this.textureMatrixInverted != null)
                {
                    normal = this.textureMatrixInverted.MultNormalNotNormalize(surfaceNormal);
                }

                Matrix34 target = new Matrix34();
               
                double length = Math.Sqrt(normal.x * normal.x + normal.y * normal.y);
                double extendedLength, b, c, d, e;
                Matrix34 rotator;
                
                // When the normal has an XY component, e and d are y and -x divided by the XY
                // length, and c and b are z and -length divided by the full length, so each pair
                // has unit length. Example: normal (1,0,0) gives e = 0, d = -1, c = 0, b = -1.
                if (length > 1E-08)
                {
                    extendedLength = Math.Sqrt(length * length + normal.z * normal.z);
                    b = -length / extendedLength;
                    c = normal.z / extendedLength;
                    d = -normal.x / length;
                    e = normal.y / length;

                    // The Z rotation is multiplied in before the X rotation.
                    rotator = Matrix34.RotationZ(e, d);
                    target *= rotator;

                    rotator = Matrix34.RotationX(c, b);
                    target *= rotator;
                }
                else
                {
                    // For a normal along Z, p is the unit Z direction mapped through the matrix
                    // passed in; a negative lambda from GetLambdaPlumb with surfaceNormal counts
                    // as one flip, and a downward normal counts as another.
                    Vector3 p = textureMatrixInverted.MultNormalNotNormalize(new Vector3(0, 0, 1));
                    double team = Vector3.GetLambdaPlumb(new Vector3(), p, surfaceNormal);

                    int flipped = 0;

                    if (team < 0)
                    {
                        flipped++;
                    }
                    if (normal.z < 0)
                    {
                        flipped++;
                    }

                    // An odd flip count applies RotationX(-1, 0), and two flips cancel. Example: a
                    // negative lambda with normal.z < 0 gives 2, so no rotation is applied.
                    int a = flipped % 2;

                    if (a != 0)
                    {
                        rotator = Matrix34.RotationX(-1, 0);
                        target *= rotator;
                    }
                }

                // The rotation is combined with the solid's inverted texture matrix, which sits on
                // the left of the product.
                if (this.textureMatrixInverted != null)
                {
                    return this.textureMatrixInverted * target;
                }

                return target;
            }
            catch
            {
                // Any exception gives null, so the face falls back to vertex UVs.
                return null;
            }
        }

        /// <summary>
        /// Gets the geometry type from this solid.
        /// </summary>
        /// <returns></returns>
        private Solid.SolidGeometryType GetGeometryType(Poly3ExList facesPolysRaw)
        {
            // Check for external solid and invalid input.
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }

            // Do not test incomputable solids.
            if (!this.IsComputable)
            {
                // Empty or failing solids are classed Complex without their faces being inspected.
                return SolidGeometryType.Complex;
            }

            try
            {
                // 1) Cube -> 6 quads
                // 2) Sphere -> N complex poly faces
                // 3) Cylinder -> 2 polys, N quads faces (on top of the polys)
                // 4) Pyramid, cone -> 3 tri faces, 1 poly face at bottom.
                // 5) Tetrahedron -> 3 tri faces x 4, 1 tri at bottom

                if (facesPolysRaw == null)
                {
                    // IsPrimitve passes null, so faces are fetched here; SolidPrimitiveEntry
                    // passes its already tagged faces.
                    facesPolysRaw = this.FacesPolys();
                }

                // That's the maximum (by now - without rotations, const. 0.5) number of poly faces.
                if (facesPolysRaw.Count > 7)
                {
                    // More than seven faces cannot match any case below.
                    return SolidGeometryType.Complex;
                }

                int triangleCount = 0;
                Poly3 baseContour = null;

                // Retreive plane of poly faces.
                Vector3List planes = new Vector3List(facesPolysRaw.Count);
                foreach (Poly3Ex item in facesPolysRaw)
                {
                    // Reuses the Plane cached by SolidPrimitiveEntry when it is present.
                    Plane plane = item.Tag as Plane;
                    if (plane == null)
                    {
                        plane = item.GetPolygonPlane();
                    }
                    planes.Add(plane.Normal);

                    // Primitive cube faces consists of 4 points each face.
                    if (item.Contours[0].PointCount == 3)
                    {
                        // Only the outer contour's point count decides whether a face counts as a
                        // triangle.
                        ++triangleCount;
                    }

                    // Get base contours.
                    if (plane.Normal.NearEqual(Vector3.negativeUnitZ))
                    {
                        // If several faces point down, the last one decides the base contour.
                        baseContour = item.Contours[0];
                    }
                }

                // Identify planes.
                int identPlanes = 0;
                // Counts faces whose normal has an opposite among the other faces, each face at
                // most once. A box gives 6; a triangular prism gives 2, because only its two caps
                // are opposite.
                foreach (Vector3 item in planes)
                {
                    foreach (Vector3 item2 in planes)
                    {
                        if (!ReferenceEquals(item, item2))
                        {
                            if (item.NearEqual(item2.Inverted()))
                            {
                                ++identPlanes;
                                break;
                            }
                        }
                    }
                }

                #region Type of solid

                // The cases are checked in this order, and the first match wins.
                if (facesPolysRaw.Count == 5 && identPlanes == 2 && triangleCount == 2)
                {
                    return SolidGeometryType.TriangularPrism;
                }
                if (facesPolysRaw.Count == 6 && identPlanes == 6)
                {
                    return SolidGeometryType.RectangularPrism;
                }
                if (facesPolysRaw.Count == 5 && triangleCount == 4 && baseContour != null &&
                    baseContour.IsRectangle)
                {
                    return SolidGeometryType.Pyramid;
                }
                if (facesPolysRaw.Count == 7 && triangleCount == 4 && baseContour != null && baseContour.IsRectangle)
                {
                    return SolidGeometryType.NegativePyramid;
                }
                if (facesPolysRaw.Count == 4 && triangleCount == 4 && baseContour != null)
                {
                    return SolidGeometryType.Tetrahedron;
                }

                #endregion
            }
            catch (Exception e)
            {
                // Errors while reading faces are logged and end in Complex.
                Logging.Log(this, "IsPrimitve", e.Message, LoggingType.Error);
            }

            return SolidGeometryType.Complex;
        }

        #endregion
    }
}
