/*
 * Wraps a set of solid-modelling calls on Module1 that work on opaque solid handles passed as
 * IntPtr, and defines the vertex, loop and face structs used to read geometry back. Adapter checks
 * each handle and reference argument, then forwards to a Module1 call. It multiplies every length,
 * point, polygon, plane offset and translation by a shared model scale of 10 on the way in, and
 * divides volume and area results back down. The Vertex and Face helpers recompute positions,
 * normals and texture coordinates on data such as the Face array GetGeometry returns. The Support
 * types add exceptions that carry a second, nested exception, a stack of handlers run once when
 * the domain unloads or the process exits, and a comparer that forwards to Module1.ew.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Linq;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Threading;
using Support;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyOpenSolid {
    /// <summary>
    /// One point of a face loop: position (x, y, z), texture coordinates (u, v) and unit normal
    /// (nx, ny, nz). As a struct it is copied by value, so changes must be made through the array
    /// element or by ref.
    /// </summary>
    public struct Vertex {
        public double x;
        public double y;
        public double z;
        public double u;
        public double v;
        public double nx;
        public double ny;
        public double nz;
        /// <summary>
        /// Moves the position by mat and turns the normal by invMat, which should be the inverse of
        /// mat, as the single-argument overload supplies.
        /// </summary>
        public void Transform(Matrix4 mat, Matrix4 invMat) {
            // Positions are row vectors: each result adds x, y and z times one column of mat, plus
            // row 3 as the translation. Example: for a scaling by 2, the point (1, 2, 3) gives (2,
            // 4, 6) with w = 1.
            double num4 = mat[1,0] * this.y;
            double num3 = mat[0,0] * this.x + num4;
            double num2 = mat[2,0] * this.z + num3;
            double num1 = mat[3,0] + num2;
            num4 = mat[1,1] * this.y;
            num3 = mat[0,1] * this.x + num4;
            num2 = mat[2,1] * this.z + num3;
            double num = mat[3,1] + num2;
            num4 = mat[1,2] * this.y;
            num3 = mat[0,2] * this.x + num4;
            num2 = mat[2,2] * this.z + num3;
            double num30 = mat[3,2] + num2;
            num4 = mat[1,3] * this.y;
            num3 = mat[0,3] * this.x + num4;
            num2 = mat[2,3] * this.z + num3;
            double w = mat[3,3] + num2;
            // Dividing by w applies any projective part of mat; for an affine matrix w is 1 and
            // the point is unchanged by it.
            this.x = num1 / w;
            this.y = num / w;
            this.z = num30 / w;
            // The normal is multiplied by the transpose of invMat's upper 3x3, the inverse
            // transpose of mat. This keeps it perpendicular to the surface under non-uniform
            // scaling, and translation is ignored. Example: with invMat a scaling by 0.5, the
            // normal (0, 0, 1) becomes (0, 0, 0.5).
            double num40 = invMat[0,1] * this.ny;
            double num10 = invMat[0,0] * this.nx + num40;
            num1 = invMat[0,2] * this.nz + num10;
            double num50 = invMat[1,1] * this.ny;
            double num11 = invMat[1,0] * this.nx + num50;
            num = invMat[1,2] * this.nz + num11;
            double num60 = invMat[2,1] * this.ny;
            double num12 = invMat[2,0] * this.nx + num60;
            double num7 = invMat[2,2] * this.nz + num12;
            // Renormalizing turns (0, 0, 0.5) back into (0, 0, 1).
            double normalLength = Math.Sqrt(num * num + num1 * num1 + num7 * num7);
            // A zero-length result leaves the old normal in place rather than dividing by zero.
            if (normalLength > double.Epsilon) {
                this.nx = num1 / normalLength;
                this.ny = num / normalLength;
                this.nz = num7 / normalLength;
            }
        }

        /// <summary>
        /// Texture coordinates from the vertex's position (in the space the texture is mapped in)
        /// and normal. texMode holds the texture mode in the low byte (0 planar, 1 cylinder,
        /// 2 sphere, 3 none, 4 box, 5 non-uniform) and the texture flags above it (bit 8: the
        /// top and bottom of a cylinder are mapped planar). Planar and box project onto the plane
        /// the normal faces most; cylinder and sphere map the direction from the origin as the
        /// scene nodes do; none and non-uniform keep u and v.
        /// </summary>
        public void CalculateUV(int texMode) {
            int mode = texMode & 0xFF;
            bool topBottomPlanar = ((texMode >> 8) & 1) != 0;
            double ax = Math.Abs(this.nx), ay = Math.Abs(this.ny), az = Math.Abs(this.nz);
            // cap holds only for a cylinder with bit 8 set, on a point whose normal is at least as
            // close to z as to x or y. Example: texMode 0x101 with normal (0, 0, 1) is mapped
            // planar.
            bool cap = mode == 1 && topBottomPlanar && az >= ax && az >= ay;
            if (mode == 0 || mode == 4 || cap) {
                // The sign flip mirrors the mapping on the negative side, so textures are not
                // reversed there.
                if (ax > ay && ax > az) {
                    // x is chosen only when it is strictly the largest component; ties fall
                    // through to y or z. With normal (-1, 0, 0) and position (-2, 3, 1), u = -3
                    // and v = 1.
                    this.u = this.x < 0.0 ? -this.y : this.y;
                    this.v = this.z;
                } else if (ay > az) {
                    // When ay equals az the z branch is taken. If all three components are equal,
                    // the z branch wins too.
                    this.u = this.y < 0.0 ? -this.x : this.x;
                    this.v = this.z;
                } else {
                    // Example: normal (0, 0, -1) at (2, 3, -1) gives u = -2 and v = -3.
                    this.u = this.z < 0.0 ? -this.x : this.x;
                    this.v = this.z < 0.0 ? -this.y : this.y;
                }
            } else if (mode == 1 || mode == 2) {
                // len is the distance from the origin. At the origin both ratios fall back to 0,
                // which gives u = 0.5.
                double len = Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
                double cx = len > double.Epsilon ? this.x / len : 0.0;
                // Asin returns values in [-pi/2, pi/2], so u lies in [0, 1]. Example: the point
                // (0, 0, 1) gives u = 0.5, and in sphere mode v = asin(1)/pi + 0.5 = 1. In
                // cylinder mode v is the raw z.
                this.u = Math.Asin(cx) / Math.PI + 0.5;
                this.v = mode == 1 ? this.z : Math.Asin(len > double.Epsilon ? this.z / len : 0.0) / Math.PI + 0.5;
            }
        }

        /// <summary>
        /// Computes mat.Inverse() on every call. When transforming many vertices with one matrix,
        /// compute the inverse once and call the two-argument overload.
        /// </summary>
        public void Transform(Matrix4 mat) {
            this.Transform(mat, mat.Inverse());
        }
    }

    /// <summary>
    /// vertexCount is the number of entries in vertices that the code reads; CalculateNormals never
    /// touches entries past it.
    /// </summary>
    public struct Loop {
        public Vertex[] vertices;
        public int vertexCount;
    }

    /// <summary>
    /// loops[0] is the only loop CalculateNormals reads or writes. SurfaceNb is carried as data and
    /// is not used by the shown methods.
    /// </summary>
    public struct Face {
        public Loop[] loops;
        public int loopCount;
        public int SurfaceNb;
        /// <summary>
        /// Computes one normal for the face from loops[0] with Newell's sums and writes it into
        /// every vertex of that loop; any other loops keep their normals. loops must hold at least
        /// one loop.
        /// </summary>
        public void CalculateNormals() {
            Vertex[] vertices;
            int k;
            double length;
            Vector3 normal;
            Loop[] v18;
            double normalZ;
            double normalY;
            double normalX = 0;
            normalY = 0;
            normalZ = 0;
            v18 = this.loops;
            // With a vertexCount of 0 nothing is summed or written.
            int count = v18[0].vertexCount;
            int i = 0;
            if (i < count) {
                vertices = v18[0].vertices;
                // next is the next vertex, wrapping to the first on the last pass.
                int next = 1 % count;
                // Example: the triangle (0,0,0), (1,0,0), (0,1,0) gives normalZ = 0 + 1 + 0 = 1
                // and zero x and y sums, so its normal is (0, 0, 1). A counter-clockwise loop seen
                // from +z points to +z.
                do {
                    // Each sum adds the edge's coordinate sum times its coordinate difference.
                    // This equals twice the signed area projected on one axis plane: normalX builds
                    // x, normalY builds y and normalZ builds z.
                    normalX = (vertices[next].z + vertices[i].z) * (vertices[i].y - vertices[next].y) + normalX;
                    normalY = (vertices[next].x + vertices[i].x) * (vertices[i].z - vertices[next].z) + normalY;
                    normalZ = (vertices[next].y + vertices[i].y) * (vertices[i].x - vertices[next].x) + normalZ;
                    i++;
                    next = (next + 1) % count;
                } while (i < count);
            }
            // unitZ is the fallback when the sums have almost no length, as for collinear or
            // repeated points.
            normal = new Vector3(Vector3.unitZ);
            length = Util.Sqrt(normalY * normalY + normalX * normalX + normalZ * normalZ);
            // The threshold 1e-8 is compared with the length of the raw sums, which is twice the
            // projected area, not the unit normal.
            if (length >= 0.00000001) {
                normal.SetValues(normalX / length, normalY / length, normalZ / length);
            }
            k = 0;
            if (k < count) {
                v18 = this.loops;
                do {
                    // Writing through the array index updates the stored struct. A copy in a local
                    // variable would leave the array unchanged.
                    Vertex[] v14 = v18[0].vertices;
                    v14[k].nx = normal.x;
                    v14[k].ny = normal.y;
                    v14[k].nz = normal.z;
                    k++;
                } while (k < count);
            }
        }
    }

    public sealed class Adapter {
        /// <summary>
        /// Engine units per caller unit. Lengths are multiplied by it on the way in, and
        /// inverseModelScale undoes it on results.
        /// </summary>
        private static double modelScale;
        private static double inverseModelScale;
        /// <summary>
        /// Uniform scaling by modelScale, applied to polygons, sweep vectors and the Transform
        /// matrix.
        /// </summary>
        private static Matrix4 modelScaleMatrix;

        private Adapter() {
        }

        /// <summary>
        /// The returned handle is the kind every other Adapter method takes as solid; DisposeSolid
        /// is the member that ends its use.
        /// </summary>
        public static unsafe IntPtr CreateSolid() {
            IntPtr result = default(IntPtr);
            try {
                result = new IntPtr(Module1.ek());
            } catch (Exception ex) {
                throw ex;
            }
            return result;
        }

        public static unsafe IntPtr CopySolid(IntPtr solid) {
            IntPtr result = default(IntPtr);
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // A zero handle is rejected before its pointer is passed to Module1.en.
                result = new IntPtr(Module1.en((int*)solid.ToPointer()));
            } catch (Exception ex) {
                throw ex;
            }
            return result;
        }

        public static unsafe void SolidBox(IntPtr solid, Vector3 diag, int topSf, int bottomSf, int lateralSf) {
            Exception exception1 = null;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // Each diagonal component is scaled: (2, 1, 0.5) reaches the engine as (20, 10,
                // 5). The surface numbers pass through unchanged.
                Module1.eo((int*)solid.ToPointer(), diag.x * Adapter.modelScale, diag.y * Adapter.modelScale, diag.z * Adapter.modelScale, topSf, bottomSf, lateralSf);
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void SolidSphere(IntPtr solid, double radius, int verticalSegments, int horizontalSegments, int Sf) {
            Exception exception1 = null;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // Only the radius is scaled; segment counts and the surface number are not
                // lengths.
                Module1.ep((int*)solid.ToPointer(), Adapter.modelScale * radius, verticalSegments, horizontalSegments, Sf);
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void SolidCylinder(IntPtr solid, double radius, double height, int Segments, int topSf, int bottomSf, int lateralSf) {
            Exception exception1 = null;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // Radius and height are scaled; the segment count and the three surface numbers
                // are not.
                Module1.eq((int*)solid.ToPointer(), Adapter.modelScale * radius, Adapter.modelScale * height, Segments, topSf, bottomSf, lateralSf);
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void SolidTorus(IntPtr solid, double radius1, double radius2, int segmentsRadius1, int segmentsRadius2, int Sf) {
            Exception exception1 = null;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // Both radii are scaled by modelScale; segment counts are not.
                Module1.er((int*)solid.ToPointer(), Adapter.modelScale * radius1, Adapter.modelScale * radius2, segmentsRadius1, segmentsRadius2, Sf);
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void SolidFrustrum(IntPtr solid, double bottomRadius, double topRadius, double height, int Segments, int topSf, int bottomSf, int lateralSf) {
            Exception exception1 = null;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // Both radii and the height are scaled; the same rule as SolidCylinder.
                Module1.es((int*)solid.ToPointer(), Adapter.modelScale * bottomRadius, Adapter.modelScale * topRadius, Adapter.modelScale * height, Segments, topSf, bottomSf, lateralSf);
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void SolidSweep(IntPtr solid, Poly3Ex basePolygon, Vector3 sweepVector, int topSf, int bottomSf, int lateralSf) {
            Poly3Ex scaledPolygon;
            Exception exception1 = null;
            try {
                // A null solid, polygon or vector reaches the throw below.
                if (solid != IntPtr.Zero && (object)basePolygon != null && (object)sweepVector != null) {
                    scaledPolygon = new Poly3Ex(basePolygon);
                    // The scale is applied to scaledPolygon, which is built from basePolygon,
                    // rather than to basePolygon itself.
                    scaledPolygon.Transform(Adapter.modelScaleMatrix);
                    // The sweep vector is scaled too, so a vector (0, 0, 1) sweeps 10 engine
                    // units.
                    Module1.eu((int*)solid.ToPointer(), scaledPolygon, sweepVector.Transformed(Adapter.modelScaleMatrix), topSf, bottomSf, lateralSf);
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void SolidSweep(IntPtr solid, Poly3 basePolygon, Vector3 sweepVector, int topSf, int bottomSf, int lateralSf) {
            Poly3 scaledPolygon;
            Exception exception1 = null;
            try {
                // Same steps as the Poly3Ex overload, but the scaled Poly3 goes to Module1.et.
                if (solid != IntPtr.Zero && (object)basePolygon != null && (object)sweepVector != null) {
                    scaledPolygon = new Poly3(basePolygon);
                    scaledPolygon.Transform(Adapter.modelScaleMatrix);
                    Module1.et((int*)solid.ToPointer(), scaledPolygon, sweepVector.Transformed(Adapter.modelScaleMatrix), topSf, bottomSf, lateralSf);
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void SolidRotational(IntPtr solid, Poly3 basePolygon, int nFaces, int matSf) {
            Poly3 scaledPolygon;
            Exception exception1 = null;
            try {
                // Only the profile is scaled; nFaces and matSf are counts and ids.
                if (solid != IntPtr.Zero && (object)basePolygon != null) {
                    scaledPolygon = new Poly3(basePolygon);
                    scaledPolygon.Transform(Adapter.modelScaleMatrix);
                    Module1.ev((int*)solid.ToPointer(), scaledPolygon, nFaces, matSf);
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void SolidSplit(IntPtr solid, Plane plane, IntPtr solidAbove, IntPtr solidBelow, int sectionSf) {
            Plane scaledPlane;
            Exception exception1 = null;
            try {
                // All four handles and the plane are required; the two output handles must already
                // exist.
                if (solid != IntPtr.Zero && (object)plane != null && solidAbove != IntPtr.Zero && solidBelow != IntPtr.Zero) {
                    scaledPlane = new Plane(plane);
                    // Only D is scaled, because scaling every point by 10 turns n·p + D = 0 into
                    // n·(10p) + 10D = 0. The normal stays as given.
                    scaledPlane.D = plane.D * Adapter.modelScale;
                    Module1.ec((int*)solid.ToPointer(), scaledPlane, (int*)solidAbove.ToPointer(), (int*)solidBelow.ToPointer(), sectionSf);
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        /// <summary>
        /// areaSfs must have at least polygons.Count entries, one per polygon in order; entries
        /// past that count are ignored.
        /// </summary>
        public static unsafe void SolidConstruct(IntPtr solid, Poly3List polygons, int[] areaSfs) {
            try {
                if (solid != IntPtr.Zero && (object)polygons != null && areaSfs != null) {
                    int* aintptr;
                    uint count = unchecked((uint) polygons.Count);
                    uint byteCount;
                    // count << 2 is count times four, one int per polygon. 1073741823 * 4 =
                    // 4294967292 still fits in a uint, but the next count would wrap to 0, so
                    // larger counts use uint.MaxValue.
                    if (count <= 1073741823) {
                        byteCount = unchecked((uint)(count << 2));
                    } else {
                        byteCount = uint.MaxValue;
                    }
                    aintptr = (int *) Module1.Cq(byteCount);
                    int i = 0;
                    // With zero polygons nothing is copied and the pointer goes to Module1.fa
                    // unfilled.
                    if (i < polygons.Count) {
                        do {
                            aintptr[i] = areaSfs[i];
                            i++;
                        } while (i < polygons.Count);
                    }
                    // Module1.fa receives the filled pointer before Module1.c3 gets it. Swapping
                    // the two calls would hand fa a pointer that c3 has already received.
                    Module1.fa((int*)solid.ToPointer(), polygons, aintptr);
                    Module1.c3(aintptr);
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe void SolidConstruct(IntPtr solid, Poly3List polygons, int areaSf) {
            try {
                if (solid != IntPtr.Zero && (object)polygons != null) {
                    // The single areaSf goes to fa directly; no per-polygon buffer is built.
                    Module1.fa((int*)solid.ToPointer(), polygons, areaSf);
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Same buffer steps as the Poly3List overload, with VertexPoly3List polygons and
        /// Module1.fb.
        /// </summary>
        public static unsafe void SolidConstructEx(IntPtr solid, VertexPoly3List polygons, int[] areaSfs) {
            try {
                if (solid != IntPtr.Zero && (object)polygons != null && areaSfs != null) {
                    int* aintptr;
                    uint count = unchecked((uint) polygons.Count);
                    uint byteCount;
                    if (count <= 1073741823) {
                        byteCount = unchecked((uint)(count << 2));
                    } else {
                        byteCount = uint.MaxValue;
                    }
                    aintptr = (int *) Module1.Cq(byteCount);
                    int i = 0;
                    if (i < polygons.Count) {
                        do {
                            aintptr[i] = areaSfs[i];
                            i++;
                        } while (i < polygons.Count);
                    }
                    Module1.fb((int*)solid.ToPointer(), polygons, aintptr);
                    Module1.c3(aintptr);
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe void SolidConstructEx(IntPtr solid, VertexPoly3List polygons, int areaSf) {
            try {
                if (solid != IntPtr.Zero && (object)polygons != null) {
                    Module1.fb((int*)solid.ToPointer(), polygons, areaSf);
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Union, Intersection, Difference and Merge share one form: both handles must be nonzero,
        /// then both pointers go to their Module1 call, first operand first. Nothing is scaled
        /// because only handles cross.
        /// </summary>
        public static unsafe void Union(IntPtr solidOperand1, IntPtr solidOperand2) {
            try {
                if (solidOperand1 != IntPtr.Zero && solidOperand2 != IntPtr.Zero) {
                    Module1.fd((int*)solidOperand1.ToPointer(), (int*)solidOperand2.ToPointer());
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe void Intersection(IntPtr solidOperand1, IntPtr solidOperand2) {
            try {
                if (solidOperand1 != IntPtr.Zero && solidOperand2 != IntPtr.Zero) {
                    Module1.fe((int*)solidOperand1.ToPointer(), (int*)solidOperand2.ToPointer());
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe void Difference(IntPtr solidOperand1, IntPtr solidOperand2) {
            try {
                if (solidOperand1 != IntPtr.Zero && solidOperand2 != IntPtr.Zero) {
                    Module1.ff((int*)solidOperand1.ToPointer(), (int*)solidOperand2.ToPointer());
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe void Merge(IntPtr solidOperand1, IntPtr solidOperand2) {
            try {
                if (solidOperand1 != IntPtr.Zero && solidOperand2 != IntPtr.Zero) {
                    Module1.fg((int*)solidOperand1.ToPointer(), (int*)solidOperand2.ToPointer());
                    return;
                }
                throw new ArgumentNullException();
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Applies an affine matrix in the caller's units: the engine gets it as scale down, the
        /// matrix, scale up, so only the translation is multiplied by modelScale.
        /// </summary>
        public static unsafe void Transform(IntPtr solid, Matrix4 transformation) {
            if (solid == IntPtr.Zero || (object)transformation == null) {
                throw new ArgumentNullException();
            }
            double inv = Adapter.inverseModelScale;
            // Example: for a translation by (1, 0, 0), the engine point (10, 0, 0) is scaled to
            // (1, 0, 0), moved to (2, 0, 0) and scaled back to (20, 0, 0). Rotation and scale
            // parts are unchanged by the wrapping.
            Module1.fh((int*)solid.ToPointer(), Matrix4.Scaling(inv, inv, inv) * transformation * Adapter.modelScaleMatrix);
        }

        /// <summary>
        /// Releases the native solid and sets the handle to zero; a zero handle is left alone.
        /// </summary>
        public static unsafe void DisposeSolid(ref IntPtr solid) {
            // Because solid is passed by ref, the caller's variable itself becomes zero. A second
            // call on it then does nothing.
            if (solid != IntPtr.Zero) {
                Module1.em((int*)solid.ToPointer());
                solid = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Empties the solid; the handle stays valid.
        /// </summary>
        public static unsafe void ClearSolid(IntPtr solid) {
            if (solid == IntPtr.Zero) {
                throw new ArgumentNullException();
            }
            // Unlike DisposeSolid, a zero handle throws here.
            Module1.el((int*)solid.ToPointer());
        }

        /// <summary>
        /// Lets the engine clean up the solid's faces (repeated points, degenerate loops).
        /// </summary>
        public static unsafe void OptimizeSolid(IntPtr solid) {
            if (solid == IntPtr.Zero) {
                throw new ArgumentNullException();
            }
            Module1.fk((int*)solid.ToPointer());
        }

        /// <summary>
        /// Angles are passed unscaled, since the model scale applies only to lengths.
        /// </summary>
        public static unsafe void Rotate(IntPtr solid, double rotationX, double rotationY, double rotationZ) {
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                Module1.fi((int*)solid.ToPointer(), rotationX, rotationY, rotationZ);
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe void Scale(IntPtr solid, double scaleFactor) {
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // The factor is a ratio, so modelScale is not applied.
                Module1.ET((int*)solid.ToPointer(), scaleFactor);
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe void Translate(IntPtr solid, double translationX, double translationY, double translationZ) {
            Exception exception1 = null;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // Translations are lengths and are scaled: 1.5 becomes 15.
                Module1.fj((int*)solid.ToPointer(), Adapter.modelScale * translationX, Adapter.modelScale * translationY, Adapter.modelScale * translationZ);
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
        }

        public static unsafe void Revert(IntPtr solid) {
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                Module1.fn((int*)solid.ToPointer());
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe void GetBounds(IntPtr solid, Vector3 min, Vector3 max) {
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                Module1.fl((int*)solid.ToPointer(), min, max);
            } catch (Exception ex) {
                throw ex;
            }
        }

        public static unsafe Face[] GetGeometry(IntPtr solid) {
            object array = null;
            Face[] faceArray;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                array = null;
                // array starts null and Module1.fm sets it. A null result stays null through the
                // cast; any other type than Face[] throws InvalidCastException.
                Module1.fm((int*)solid.ToPointer(), ref array);
                faceArray = (Face[]) array;
            } catch (Exception ex) {
                throw ex;
            }
            return faceArray;
        }

        public static unsafe double Volume(IntPtr solid) {
            Exception exception1 = null;
            double result;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                double d = Adapter.inverseModelScale;
                double d2 = d * d;
                // Volume scales with the cube of length. Example: an engine volume of 1000 becomes
                // 1000 * 0.1 * 0.1 * 0.1 = 1.
                result = Module1.fo((int*)solid.ToPointer()) * (Adapter.inverseModelScale * d2);
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
            return result;
        }

        public static unsafe double Area(IntPtr solid) {
            Exception exception1 = null;
            double result;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                double engineArea = Module1.fp((int*)solid.ToPointer());
                double d = Adapter.inverseModelScale;
                // Area scales with the square. Example: an engine area of 600 becomes 600 * 0.01 =
                // 6.
                result = engineArea * (d * d);
            } catch (Exception ex) {
                exception1 = ex;
                throw exception1;
            }
            return result;
        }

        /// <summary>
        /// The bool is returned as a single byte, matching the marshalling of an unmanaged one-byte
        /// boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsEmpty(IntPtr solid) {
            bool result;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // A nonzero result from Module1.fq becomes true and zero becomes false.
                result =  Convert.ToBoolean(Module1.fq((int*)solid.ToPointer()));
            } catch (Exception ex) {
                throw ex;
            }
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IntegrityTest(IntPtr solid) {
            bool result;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                // Same conversion as IsEmpty, applied to Module1.fr.
                result = Convert.ToBoolean(Module1.fr((int*)solid.ToPointer()));
            } catch (Exception ex) {
                throw ex;
            }
            return result;
        }

        public static unsafe int GetSurfaceNb(IntPtr solid) {
            int result;
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                result = Module1.fs((int*)solid.ToPointer());
            } catch (Exception ex) {
                throw ex;
            }
            return result;
        }

        public static unsafe void SetSurfaceNb(IntPtr solid, int surfaceNb) {
            try {
                if (solid == IntPtr.Zero) {
                    throw new ArgumentNullException();
                }
                Module1.ft((int*)solid.ToPointer(), surfaceNb);
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Runs once before any Adapter member is used, so every method sees modelScale 10,
        /// inverseModelScale 0.1 and the matching scaling matrix. All three must change together.
        /// </summary>
        static Adapter() {
            Adapter.modelScale = 10;
            Adapter.inverseModelScale = 1 / Adapter.modelScale;
            Adapter.modelScaleMatrix = Matrix4.Scaling(Adapter.modelScale, Adapter.modelScale, Adapter.modelScale);
        }
    }
}

namespace Support {
    [Serializable()]
    internal class NestedModuleException : ModuleLoadException {
        /// <summary>
        /// Slots 0 to 3 take the exception type, its message, the inner exception's text and the
        /// nested exception's text.
        /// </summary>
        private const string NestedFormat = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private Exception nestedException;
        protected NestedModuleException(SerializationInfo info, StreamingContext context) : base(info, context) {
            // The key "NestedException" must match the one GetObjectData writes, or
            // deserialization fails to find it.
            this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        /// <summary>
        /// innerException is the primary failure; nestedException is the one that followed it.
        /// </summary>
        public NestedModuleException(string message, Exception innerException, Exception nestedException) : base(message, innerException) {
            this.NestedException = nestedException;
        }

        public Exception NestedException {
            get {
                return this.nestedException;
            }
            set {
                this.nestedException = value;
            }
        }

        public override string ToString() {
            object[] values;
            string innerText;
            string nestedText;
            string messageText;
            // Null inner, nested or message values become empty strings, so the format never
            // receives null.
            if (this.InnerException != null) {
                innerText = this.InnerException.ToString();
            } else {
                innerText = string.Empty;
            }
            if (this.NestedException != null) {
                nestedText = this.NestedException.ToString();
            } else {
                nestedText = string.Empty;
            }
            values = new object[4];
            values[0] = this.GetType();
            if (this.Message != null) {
                messageText = this.Message;
            } else {
                messageText = string.Empty;
            }
            values[1] = messageText;
            // innerText and nestedText are already non-null here. These checks only guard against a ToString
            // override returning null.
            if (innerText == null) {
                innerText = string.Empty;
            }
            values[2] = innerText;
            if (nestedText == null) {
                nestedText = string.Empty;
            }
            values[3] = nestedText;
            // The sections appear in this order: type and message, primary (inner) exception, then
            // nested exception.
            return string.Format(NestedFormat, values);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            // Stored after the base data so the protected constructor can read it back under the
            // same key.
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
        }
    }

    [Serializable()]
    internal class ModuleLoadException : Exception {
        /// <summary>
        /// Message text for a failure that happens while another module-load failure is already
        /// being handled.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException) {
        }

        public ModuleLoadException(string message) : base(message) {
        }
    }

    [Serializable()]
    internal class ModuleException : Exception {
        protected ModuleException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }

        public ModuleException(string message, Exception innerException) : base(message, innerException) {
        }

        public ModuleException(string message) : base(message) {
        }
    }

    [Serializable()]
    internal class ModuleInitException : Exception {
        protected ModuleInitException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
        public ModuleInitException() {
        }
    }

    /// <summary>
    /// A process-wide stack of EventHandler delegates, run together when the domain unloads or the
    /// process exits.
    /// </summary>
    internal class DomainEventStack : Stack {
        /// <summary>
        /// Guards both pushing and running, so a handler cannot be added while the stack is being
        /// walked from another thread.
        /// </summary>
        private static object syncRoot;
        internal static DomainEventStack Instance;

        [SecurityCritical]
        static DomainEventStack() {
            syncRoot = new object();
            Instance = new DomainEventStack();
        }

        [SecuritySafeCritical]
        internal void PushHandler(EventHandler value) {
            // Monitor.Enter sets lockTaken only once the lock is really held, so the finally block
            // releases it only in that case.
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                Monitor.Enter(syncRoot, ref lockTaken);
                // Prepares the handler when it is added, so it is ready to run inside the
                // constrained unload path.
                RuntimeHelpers.PrepareDelegate(value);
                this.Push(value);
            } finally {
                if (lockTaken) {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        [SecuritySafeCritical]
        private DomainEventStack() {
            EventHandler unloadHandler = new EventHandler(this.OnDomainUnload);
            // The same handler is registered for DomainUnload and for ProcessExit, so whichever of
            // the two events is raised runs the stack.
            AppDomain.CurrentDomain.DomainUnload += unloadHandler;
            AppDomain.CurrentDomain.ProcessExit += unloadHandler;
        }

        [PrePrepareMethod]
        [SecurityCritical]
        private void OnDomainUnload(object o, EventArgs e) {
            IEnumerator enumerator;
            IDisposable disposable;
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                Monitor.Enter(syncRoot, ref lockTaken);
                enumerator = this.GetEnumerator();
                try {
                    // A Stack enumerates newest first, so the handler pushed last runs first.
                    // Pushing from inside a handler would change the stack during enumeration,
                    // which the enumerator rejects with InvalidOperationException.
                    while (enumerator.MoveNext()) {
                        EventHandler eventHandler = (EventHandler)enumerator.Current;
                        // Every handler receives the sender and arguments of the event that fired.
                        eventHandler(o, e);
                    }
                } finally {
                    disposable = enumerator as IDisposable;
                    if (disposable != null) {
                        disposable.Dispose();
                    }
                }
            } finally {
                if (lockTaken) {
                    Monitor.Exit(syncRoot);
                }
            }
        }
    }

    internal sealed class Vector3Comparer : IComparer {
        /// <summary>
        /// Both arguments must be Vector3, or the casts throw InvalidCastException. The ordering is
        /// whatever Module1.ew returns.
        /// </summary>
        public int Compare(object x, object y) {
            return Module1.ew((Vector3)x, (Vector3)y);
        }
    }
}
