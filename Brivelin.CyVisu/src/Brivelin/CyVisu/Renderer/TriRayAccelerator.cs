/*
 * Builds a ray-query acceleration structure over triangles and answers nearest-hit, any-hit and
 * shadow-attenuation queries against it. Either Compile overload turns its input into packed float
 * vertices and per-triangle records, drops degenerate faces and repairs vertex normals. It then
 * recursively partitions a per-triangle bounding-box list into a binary tree whose inner nodes
 * store two clipping planes along one axis. The triangle list used at query time is built in the
 * partitioned order, so each leaf names a contiguous range of it, and each entry keeps the index
 * of its original triangle record for attribute lookup. Queries walk the tree nearer child first
 * with an explicit per-thread stack, so Compile must finish before any query, and each concurrent
 * caller needs its own thread index below the number of stacks Compile created.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Geometry;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyVisu.Renderer {
    /// <summary>
    /// Holds the packed geometry, the tree and the per-thread traversal stacks as instance state.
    /// Compile replaces all of it, and the query methods only read it, apart from the stack arrays,
    /// which each query overwrites for its thread index.
    /// </summary>
    public class TriRayAccelerator {
        #region Structs for ray intersection

        /// <summary>
        /// Float form of one vertex: position, normal and texture coordinate, each narrowed by a
        /// cast to float. Compile later rewrites normals in place through the nrm array, which
        /// every copy of the struct shares because arrays are references.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 32)]
        private struct PackedVertex {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public float[] pos;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public float[] nrm;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public float[] tex;

            /// <summary>
            /// Used by the display-list Compile after the vertex has been transformed with its
            /// scene node's transforms.
            /// </summary>
            public PackedVertex(ref Vertex vtx) {
                pos = new float[3];
                nrm = new float[3];
                tex = new float[2];

                pos[0] = (float)vtx.x;
                pos[1] = (float)vtx.y;
                pos[2] = (float)vtx.z;

                nrm[0] = (float)vtx.nx;
                nrm[1] = (float)vtx.ny;
                nrm[2] = (float)vtx.nz;

                tex[0] = (float)vtx.u;
                tex[1] = (float)vtx.v;
            }

            /// <summary>
            /// Used by the triangle-list Compile, which takes position, normal and texture
            /// coordinate from the triangle corner as given, with no transform.
            /// </summary>
            public PackedVertex(Vertex3 vtx) {
                pos = new float[3];
                nrm = new float[3];
                tex = new float[2];

                pos[0] = (float)vtx.Position.x;
                pos[1] = (float)vtx.Position.y;
                pos[2] = (float)vtx.Position.z;

                nrm[0] = (float)vtx.Normal.x;
                nrm[1] = (float)vtx.Normal.y;
                nrm[2] = (float)vtx.Normal.z;

                tex[0] = (float)vtx.TextureCoordinate.x;
                tex[1] = (float)vtx.TextureCoordinate.y;
            }
        }

        /// <summary>
        /// Float form of a query ray plus the values every box and tree step needs: the reciprocal
        /// direction and, per axis, which of a node's two children the ray meets first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 48)]
        private struct PackedRay {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public float[] org;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public float[] dir;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public float[] invdir;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.I4)]
            public int[] near;

            public PackedRay(Ray ray) {
                org = new float[3];
                dir = new float[3];
                invdir = new float[3];
                near = new int[3];

                org[0] = (float)ray.origin.x;
                org[1] = (float)ray.origin.y;
                org[2] = (float)ray.origin.z;

                dir[0] = (float)ray.direction.x;
                dir[1] = (float)ray.direction.y;
                dir[2] = (float)ray.direction.z;

                bool renorm = false;

                // -0 is the integer literal zero, so this first branch also catches an exact 0 and
                // turns it into -m_fEpsilon; only strictly positive tiny values reach the else
                // branch. Example: direction (1, 0, 0) becomes (1, -0.00005, -0.00005), so invdir
                // later gets -20000 on y and z instead of an infinity.
                if (dir[0] <= -0 && dir[0] > -m_fEpsilon) {
                    dir[0] = -m_fEpsilon;
                    renorm = true;
                } else if (dir[0] >= 0 && dir[0] < m_fEpsilon) {
                    dir[0] = m_fEpsilon;
                    renorm = true;
                }

                if (dir[1] <= -0 && dir[1] > -m_fEpsilon) {
                    dir[1] = -m_fEpsilon;
                    renorm = true;
                } else if (dir[1] >= 0 && dir[1] < m_fEpsilon) {
                    dir[1] = m_fEpsilon;
                    renorm = true;
                }

                if (dir[2] <= -0 && dir[2] > -m_fEpsilon) {
                    dir[2] = -m_fEpsilon;
                    renorm = true;
                } else if (dir[2] >= 0 && dir[2] < m_fEpsilon) {
                    dir[2] = m_fEpsilon;
                    renorm = true;
                }

                // Renormalises only when a component was nudged. In the example above the squared
                // length 1 + 5e-9 rounds to 1 in float, so the scale is exactly 1.
                if (renorm) {
                    float scale = 1 / (float)Math.Sqrt(dir[0] * dir[0] + dir[1] * dir[1] + dir[2] * dir[2]);
                    dir[0] *= scale;
                    dir[1] *= scale;
                    dir[2] *= scale;
                }

                // No component is zero after the clamp, so each reciprocal is finite; slab and
                // plane distances below multiply by these instead of dividing.
                invdir[0] = 1 / dir[0];
                invdir[1] = 1 / dir[1];
                invdir[2] = 1 / dir[2];

                // near is 0 for a positive component and 1 otherwise. Traversal adds it to a
                // node's leftChild to pick the child the ray reaches first and uses it to pick
                // which split plane bounds that child: for +x the left child comes first, for -x
                // the right one.
                near[0] = dir[0] > 0 ? 0 : 1;
                near[1] = dir[1] > 0 ? 0 : 1;
                near[2] = dir[2] > 0 ? 0 : 1;
            }
        }

        /// <summary>
        /// Axis-aligned float box, used as the scene root box for the first slab test of every
        /// query and, while the tree is built, as the region each node splits at its centre.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 24)]
        private struct PackedBBox {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public float[] vmin;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public float[] vmax;


            /// <summary>
            /// Tight box around three vertex positions, seeded from p1 and widened per axis by p2
            /// and p3.
            /// </summary>
            public PackedBBox(ref PackedVertex p1, ref PackedVertex p2, ref PackedVertex p3) {
                vmin = new float[3];
                vmax = new float[3];

                vmin[0] = vmax[0] = p1.pos[0];
                vmin[1] = vmax[1] = p1.pos[1];
                vmin[2] = vmax[2] = p1.pos[2];

                for (int i = 0; i < 3; i++) {
                    if (p2.pos[i] < vmin[i])
                        vmin[i] = p2.pos[i];
                    if (p3.pos[i] < vmin[i])
                        vmin[i] = p3.pos[i];

                    if (p2.pos[i] > vmax[i])
                        vmax[i] = p2.pos[i];
                    if (p3.pos[i] > vmax[i])
                        vmax[i] = p3.pos[i];
                }
            }

            /// <summary>
            /// Creates an empty box with min at 1e30 and max at -1e30, so the first Add replaces
            /// every bound. The int argument is not read and only selects this overload.
            /// </summary>
            public PackedBBox(int dummy) {
                vmin = new float[3];
                vmax = new float[3];

                vmin[0] = vmin[1] = vmin[2] = 1e30f;
                vmax[0] = vmax[1] = vmax[2] = -1e30f;
            }

            /// <summary>
            /// Copy with fresh arrays, so buildTreeSplit can move one bound of each child box
            /// without changing the parent box; a plain struct copy would share the vmin and vmax
            /// arrays.
            /// </summary>
            public PackedBBox(ref PackedBBox bbox) {
                vmin = new float[3];
                vmax = new float[3];

                vmin[0] = bbox.vmin[0];
                vmin[1] = bbox.vmin[1];
                vmin[2] = bbox.vmin[2];

                vmax[0] = bbox.vmax[0];
                vmax[1] = bbox.vmax[1];
                vmax[2] = bbox.vmax[2];
            }
            /// <summary>
            /// Slab test. Per axis the sign of invdir decides which bound is entered first, giving
            /// an entry/exit pair; the pairs are intersected across x, y and z, and the box is
            /// missed as soon as they stop overlapping. On a hit t0 and t1 are replaced by the box
            /// interval itself, not clamped to the incoming range, so t0 can come back negative
            /// when the origin is inside the box. Example: box x in [2, 4], origin x 0 and invdir x
            /// 1 give tmin 2 and tmax 4 on that axis.
            /// </summary>
            public bool Intersection(ref PackedRay ray, ref float t0, ref float t1) {
                float tmin, tmax, tymin, tymax;

                if (ray.invdir[0] >= 0) {
                    tmin = (vmin[0] - ray.org[0]) * ray.invdir[0];
                    tmax = (vmax[0] - ray.org[0]) * ray.invdir[0];
                } else {
                    tmin = (vmax[0] - ray.org[0]) * ray.invdir[0];
                    tmax = (vmin[0] - ray.org[0]) * ray.invdir[0];
                }

                if (ray.invdir[1] >= 0) {
                    tymin = (vmin[1] - ray.org[1]) * ray.invdir[1];
                    tymax = (vmax[1] - ray.org[1]) * ray.invdir[1];
                } else {
                    tymin = (vmax[1] - ray.org[1]) * ray.invdir[1];
                    tymax = (vmin[1] - ray.org[1]) * ray.invdir[1];
                }

                // The x and y intervals do not overlap, so no point of the ray lies inside both
                // slabs at once.
                if (tmin > tymax || tymin > tmax)
                    return false;

                if (tymin > tmin)
                    tmin = tymin;

                if (tymax < tmax)
                    tmax = tymax;

                float tzmin, tzmax;

                if (ray.invdir[2] >= 0) {
                    tzmin = (vmin[2] - ray.org[2]) * ray.invdir[2];
                    tzmax = (vmax[2] - ray.org[2]) * ray.invdir[2];
                } else {
                    tzmin = (vmax[2] - ray.org[2]) * ray.invdir[2];
                    tzmax = (vmin[2] - ray.org[2]) * ray.invdir[2];
                }

                if (tmin > tzmax || tzmin > tmax)
                    return false;
                if (tzmin > tmin)
                    tmin = tzmin;
                if (tzmax < tmax)
                    tmax = tzmax;

                // Reports a hit only when the box interval overlaps the caller's [t0, t1]; the
                // queries pass 0 as t0, which rejects boxes lying wholly behind the origin.
                if (tmin < t1 && tmax > t0) {
                    t0 = tmin;
                    t1 = tmax;
                    return true;
                } else
                    return false;
            }
            /// <summary>
            /// Returns the box to the empty state of the int constructor in place, keeping the same
            /// arrays.
            /// </summary>
            public void Reset() {
                vmin[0] = vmin[1] = vmin[2] = 1e30f;
                vmax[0] = vmax[1] = vmax[2] = -1e30f;
            }

            /// <summary>
            /// Grows the box to enclose the three positions; Compile calls it on the root box,
            /// starting from the empty state, once per accepted triangle.
            /// </summary>
            public void Add(ref PackedVertex p1, ref PackedVertex p2, ref PackedVertex p3) {
                for (int i = 0; i < 3; i++) {
                    if (p1.pos[i] < vmin[i])
                        vmin[i] = p1.pos[i];
                    if (p2.pos[i] < vmin[i])
                        vmin[i] = p2.pos[i];
                    if (p3.pos[i] < vmin[i])
                        vmin[i] = p3.pos[i];

                    if (p1.pos[i] > vmax[i])
                        vmax[i] = p1.pos[i];
                    if (p2.pos[i] > vmax[i])
                        vmax[i] = p2.pos[i];
                    if (p3.pos[i] > vmax[i])
                        vmax[i] = p3.pos[i];
                }
            }

            /// <summary>
            /// Ties go to the later axis because x must be strictly larger than both others and y
            /// strictly larger than z; for a cube the result is 2.
            /// </summary>
            public int LargestAxis() {
                float fdistx = vmax[0] - vmin[0];
                float fdisty = vmax[1] - vmin[1];
                float fdistz = vmax[2] - vmin[2];

                if (fdistx > fdisty && fdistx > fdistz)
                    return 0;
                if (fdisty > fdistz)
                    return 1;
                return 2;
            }

            /// <summary>
            /// Midpoint along one axis, used by buildTreeSplit as the split coordinate. Example:
            /// vmin 2 and vmax 6 give 4.
            /// </summary>
            public float Center(int axis) {
                return (vmax[axis] + vmin[axis]) * 0.5f;
            }
        }

        /// <summary>
        /// Per-triangle record in input order: indices into the packed vertex array, a material
        /// index, the face normal and an object number. Hit results read their attributes through
        /// it, and the nearest-hit tie-break reads its normal.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 16)]
        private struct PackedTriangle {
            public UInt32 v1;
            public UInt32 v2;
            public UInt32 v3;
            public UInt32 mat;
            public float nrm_x;
            public float nrm_y;
            public float nrm_z;
            public UInt32 objID;
            public PackedTriangle(UInt32 idx1, UInt32 idx2, UInt32 idx3, UInt32 matID, Vector3 nrm, UInt32 id) {
                v1 = idx1;
                v2 = idx2;
                v3 = idx3;
                mat = matID;
                nrm_x = (float)nrm.x;
                nrm_y = (float)nrm.y;
                nrm_z = (float)nrm.z;
                objID = id;
            }
        }

        /// <summary>
        /// Projection form of a triangle for fast ray tests. Its plane is divided by the largest
        /// normal component so it reads p[axis] + nu*p[U] + nv*p[V] = nd, and bnu, bnv, cnu and cnv
        /// solve the 2D barycentric weights in the U/V projection relative to the first vertex at
        /// (au, av).
        /// </summary>
        private struct AccelTriangle {
            float nu, nv, nd;
            uint axis;
            float bnu, bnv, au;
            public UInt16 transparent;
            public UInt16 alphaTextured;
            float cnu, cnv, av;
            /// <summary>
            /// Holds the index of the triangle's PackedTriangle record, which is how a hit leads
            /// back to its vertices and material.
            /// </summary>
            public UInt32 user; // user data

            /// <summary>
            /// Requires a triangle of nonzero area, since the normal is divided by its length and
            /// the barycentric set-up by a 2D determinant; Compile skips faces whose edges or cross
            /// product fall below 1e-5 before they get here. The normal c is e2 x e1.
            /// </summary>
            public AccelTriangle(ref PackedVertex v1, ref PackedVertex v2, ref PackedVertex v3, UInt32 userData, bool usesTransparency, bool hasAlphaTexture) {
                float[] e1 = new float[3];
                float[] e2 = new float[3];
                float[] c = new float[3];
                // tmp variables

                e1[0] = v2.pos[0] - v1.pos[0];
                e1[1] = v2.pos[1] - v1.pos[1];
                e1[2] = v2.pos[2] - v1.pos[2];
                e2[0] = v3.pos[0] - v1.pos[0];
                e2[1] = v3.pos[1] - v1.pos[1];
                e2[2] = v3.pos[2] - v1.pos[2];
                c[0] = e2[1] * e1[2] - e2[2] * e1[1];
                c[1] = e2[2] * e1[0] - e2[0] * e1[2];
                c[2] = e2[0] * e1[1] - e2[1] * e1[0];
                float dist = (float)Math.Sqrt(c[0] * c[0] + c[1] * c[1] + c[2] * c[2]);
                c[0] /= dist;
                c[1] /= dist;
                c[2] /= dist;
                axis = 2;

                // axis becomes the normal component of largest magnitude, ties falling to the
                // later axis; dropping that axis projects the triangle onto the plane where it
                // appears largest.
                float absx = Math.Abs(c[0]);
                float absy = Math.Abs(c[1]);
                float absz = Math.Abs(c[2]);
                if (absx > absy && absx > absz) axis = 0;
                else if (absy > absz) axis = 1;
                // longest axis

                int U = s_mod3[axis + 1];
                // s_mod3 gives the two axes after axis in cyclic order: axis 0 uses U 1 and V 2,
                // axis 1 uses U 2 and V 0, axis 2 uses U 0 and V 1.
                int V = s_mod3[axis + 2];
                // Dividing by c[axis] makes the dominant axis coefficient 1; as the largest
                // component of a unit vector its magnitude is at least about 0.577.
                float tmp = 1.0f / c[axis];
                this.nu = c[U] * tmp;
                this.nv = c[V] * tmp;
                // nd is the plane offset c·v1 scaled the same way, so any point on the plane
                // satisfies p[axis] + nu*p[U] + nv*p[V] = nd.
                this.nd = (c[0] * v1.pos[0] + c[1] * v1.pos[1] + c[2] * v1.pos[2]) * tmp;
                // plane coeqs

                float denom_inv = 1.0f / (e2[U] * e1[V] - e2[V] * e1[U]);
                // Cramer's rule on hu = u*e1[U] + v*e2[U] and hv = u*e1[V] + v*e2[V], so u is the
                // weight of the second vertex and v of the third. Example: vertices (0,0,0),
                // (1,0,0), (0,1,0) give axis 2, U 0, V 1, a denominator of -1, bnu 0, bnv 1, cnu 0
                // and cnv 1.
                bnu = e2[U] * denom_inv;
                bnv = -e2[V] * denom_inv;
                cnu = e1[V] * denom_inv;
                cnv = -e1[U] * denom_inv;
                // au and av anchor the projection at the first vertex, so hu and hv in the tests
                // are offsets from it.
                au = v1.pos[U];
                av = v1.pos[V];
                // u, v calculation

                if (hasAlphaTexture)
                    alphaTextured = 1;
                else
                    alphaTextured = 0;
                // flag if this triangle has an alpha-textured material

                if (usesTransparency || hasAlphaTexture)
                    transparent = 1;
                else
                    transparent = 0;
                // flag if this triangle uses transparency

                user = userData;
            }

            /// <summary>
            /// Closest-hit test against the current best distance t: accepts only 0 &lt;= t1 &lt;=
            /// t and on success overwrites u, v, t and userData, leaving them untouched on a miss.
            /// With the example triangle, a ray from (0.25, 0.25, 1) toward -z, ignoring
            /// PackedRay's epsilon clamp, gives t1 1, hu and hv 0.25, u 0.25 and v 0.25, and 0.5
            /// &lt;= 1, so it hits.
            /// </summary>
            public bool Intersection(ref PackedRay ray, ref float u, ref float v, ref float t, ref UInt32 userData) {
                // d*n = p
                int U = s_mod3[axis + 1];
                int V = s_mod3[axis + 2];
                float nom;
                // nd - org.n = d.nt
                nom = 1.0f / (ray.dir[axis] + nu * ray.dir[U] + nv * ray.dir[V]);
                // Substitutes org + t*dir into the normalised plane equation and solves for t.
                float t1 = (nd - ray.org[axis] - nu * ray.org[U] - nv * ray.org[V]) * nom;

                //t
                if (t1 < 0 || t1 > t) return false;

                // Hit point projected onto U and V, relative to the first vertex.
                float hu = ray.org[U] + t1 * ray.dir[U] - au;
                float hv = ray.org[V] + t1 * ray.dir[V] - av;

                // u and v must each be non-negative and sum to at most 1 for the point to lie
                // inside the triangle; points on an edge count as inside.
                float tmpu = hv * bnu + hu * bnv;
                if (tmpu < 0) return (false);

                float tmpv = hu * cnu + hv * cnv;
                if (tmpv < 0) return (false);

                if (tmpu + tmpv > 1) return (false);

                u = tmpu;
                v = tmpv;


                t = t1;

                userData = user;
                return (true);
            }


            /// <summary>
            /// Same test as Intersection but bounded by a fixed maxDist and reporting only u and v;
            /// here v may go down to -m_fEpsilon while u must still be non-negative.
            /// </summary>
            public bool Intersects(ref PackedRay ray, float maxDist, ref float u, ref float v) {
                // d*n = p
                int U = s_mod3[axis + 1];
                int V = s_mod3[axis + 2];
                float nom;
                // nd - org.n = d.nt
                nom = 1.0f / (ray.dir[axis] + nu * ray.dir[U] + nv * ray.dir[V]);
                float t1 = (nd - ray.org[axis] - nu * ray.org[U] - nv * ray.org[V]) * nom;

                //t
                if (t1 < 0 || t1 > maxDist) return false;

                float hu = ray.org[U] + t1 * ray.dir[U] - au;
                float hv = ray.org[V] + t1 * ray.dir[V] - av;

                float tmpu = hv * bnu + hu * bnv;
                if (tmpu < 0) return (false);

                float tmpv = hu * cnu + hv * cnv;
                if (tmpv < -m_fEpsilon) return (false);

                if (tmpu + tmpv > 1) return (false);

                u = tmpu;
                v = tmpv;

                return (true);
            }
        }

        /// <summary>
        /// Build-time entry per triangle: its box, box centre and the index of its PackedTriangle
        /// record. buildTreeSplit reorders the array of these in place, and the final order becomes
        /// the order of the acceleration triangle list.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 40)]
        private struct TempTriangle {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public float[] vmin;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public float[] vmax;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
            public float[] center;
            public int triaID;

            public TempTriangle(ref PackedVertex p1, ref PackedVertex p2, ref PackedVertex p3, int ID) {
                vmin = new float[3];
                vmax = new float[3];
                center = new float[3];

                vmin[0] = vmax[0] = p1.pos[0];
                vmin[1] = vmax[1] = p1.pos[1];
                vmin[2] = vmax[2] = p1.pos[2];

                for (int i = 0; i < 3; i++) {
                    if (p2.pos[i] < vmin[i])
                        vmin[i] = p2.pos[i];
                    if (p3.pos[i] < vmin[i])
                        vmin[i] = p3.pos[i];

                    if (p2.pos[i] > vmax[i])
                        vmax[i] = p2.pos[i];
                    if (p3.pos[i] > vmax[i])
                        vmax[i] = p3.pos[i];
                }

                // A box that is flat on an axis, such as for a triangle lying in a z = const
                // plane, is widened by m_fEpsilon on each side, giving it an extent of 0.0001
                // instead of zero.
                for (int i = 0; i < 3; i++) {
                    if (Math.Abs(vmax[i] - vmin[i]) < m_fEpsilon) {
                        vmin[i] -= m_fEpsilon;
                        vmax[i] += m_fEpsilon;
                    }
                }

                center[0] = (vmax[0] + vmin[0]) * 0.5f;
                center[1] = (vmax[1] + vmin[1]) * 0.5f;
                center[2] = (vmax[2] + vmin[2]) * 0.5f;

                triaID = ID;
            }
        }

        /// <summary>
        /// Leaves have axis 3 and name the range [trias, trias + triaCount) of the acceleration
        /// triangle list; inner nodes have axis 0 to 2, with children at leftChild and leftChild +
        /// 1. splitPlanes[0] is the highest extent of the left child's triangles on that axis and
        /// splitPlanes[1] the lowest extent of the right child's, so the children may overlap or
        /// leave a gap.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TreeNode {
            public int axis; // -1 = not valid, 0-2 axis, 3 = mailbox
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.R4)]
            public float[] splitPlanes;
            public int leftChild;

            // leaf only data
            public int trias; // start of index list
            public int triaCount; // number of triangles

            public TreeNode(int axis) {
                this.axis = axis;
                this.splitPlanes = new float[2];
                leftChild = 0;
                trias = 0;
                triaCount = 0;
            }
        }

        /// <summary>
        /// Per-thread stack of deferred nodes with their entry and exit distances. Queries push
        /// with a pre-increment, so slot 0 is never filled and 64 slots hold 63 entries; at most
        /// one entry per tree level of the current path is pending, and buildTreeSplit stops at
        /// MAX_LEVEL 32.
        /// </summary>
        private struct TreeStack {
            public int[] NodeStack;
            public float[] NearStack;
            public float[] FarStack;

            public TreeStack(int cnt) {
                NodeStack = new int[cnt];
                NearStack = new float[cnt];
                FarStack = new float[cnt];
            }
        }

        #endregion

        /// <summary>
        /// Depth limit of buildTreeSplit: a node at this level stays a leaf however many triangles
        /// it holds.
        /// </summary>
        private const int MAX_LEVEL = 32;
        /// <summary>
        /// A node with this many triangles or fewer is not split further.
        /// </summary>
        private const int OT_LEAF_SIZE = 2;

        /// <summary>
        /// Maps axis + 1 and axis + 2 to the next two axes modulo 3 without a division; five
        /// entries cover axis values up to 2.
        /// </summary>
        private static readonly int[] s_mod3 = { 0, 1, 2, 0, 1 };

        /// <summary>
        /// Filled by Intersection on a hit: position, normalised interpolated vertex normal,
        /// interpolated texture coordinate, the stored face normal in fnrm, the material and the
        /// object number. Fields keep their old values on a miss.
        /// </summary>
        public struct IntersectionResult {
            public float pos_x;
            public float pos_y;
            public float pos_z;
            public float nrm_x;
            public float nrm_y;
            public float nrm_z;
            public float tex_x;
            public float tex_y;
            public float fnrm_x;
            public float fnrm_y;
            public float fnrm_z;
            public IMaterial mat;
            public UInt32 objID; // which object was hit
        }
        
        /// <summary>
        /// Shared tolerance: the smallest magnitude a ray direction component keeps, the padding
        /// for flat triangle boxes, the squared length below which a vertex normal counts as
        /// missing, the window for judging two hits equally near and the step by which a hit point
        /// is pulled back toward the origin.
        /// </summary>
        private const float m_fEpsilon = 0.00005f; // used to define an EPSILON
        /// <summary>
        /// Box around every accepted triangle; each query first clips the ray to it and starts
        /// traversal at the root with that interval.
        /// </summary>
        private PackedBBox m_pAccelBBox; // bbox root tree

        /// <summary>
        /// Summed in Compile's first pass to size the arrays; m_nTriaCount is then reset and
        /// recounted, ending as the number of triangles that passed the degenerate-face checks.
        /// </summary>
        private int m_nTriaCount;
        private int m_nVertexCount;

        /// <summary>
        /// One material per accepted display list, indexed by PackedTriangle.mat; stays null after
        /// the triangle-list Compile.
        /// </summary>
        private List<IMaterial> m_pMaterialList;
        private PackedVertex[] m_pPVertexList; // packed vertex list
        private PackedTriangle[] m_pPTriaList; // packed triangle list
        /// <summary>
        /// Exists only during Compile: buildTreeSplit partitions it, and it is set to null once the
        /// acceleration list has been built from it.
        /// </summary>
        private TempTriangle[] m_pTempList;
        

        /// <summary>
        /// Kept in tree order, so every leaf range is contiguous; indices into it are what the
        /// shadow query returns and what IntersectsTriangle takes.
        /// </summary>
        private AccelTriangle[] m_triaList; // acceleration triangle list
        private TreeNode[] m_Tree; // the tree itself

        /// <summary>
        /// While building, m_nTreeNodeCount is the array capacity and m_nAllocatedTreeNodeCount the
        /// number of nodes in use; after building the array is trimmed and the two are equal.
        /// </summary>
        private int m_nTreeNodeCount; // number of tree nodes
        private int m_nAllocatedTreeNodeCount; // number of allocated tree nodes

        /// <summary>
        /// One stack per thread index, created by Compile; a query's threadID selects which one it
        /// overwrites.
        /// </summary>
        private TreeStack[] m_TreeStack; // tree stack


        /// <summary>
        /// Runs two passes over the display lists with the same filter (faces present, at least
        /// three vertices, scene node visible): the first sums counts to size the arrays, the
        /// second transforms and packs vertices and builds per-triangle records. The two filters
        /// must match, or the vertex offsets of the second pass would run past the arrays sized by
        /// the first. threadCount sets how many traversal stacks exist, and later queries index
        /// them by threadID.
        /// </summary>
        public void Compile(IDisplayListList drawableObjects, int threadCount) {
            // Disposes the materials stored by an earlier Compile before the counts restart at
            // zero.
            Clear();

            m_pAccelBBox = new PackedBBox(0);

            int displayListCount = 0;

            foreach (IDisplayList displayList in drawableObjects) {
                if (displayList.FaceCount != 0 && displayList.VertexCount >= 3 && displayList.SceneNode.Visible) {
                    m_nTriaCount += displayList.FaceCount;
                    m_nVertexCount += displayList.VertexCount;
                    displayListCount++;
                }
            }

            // With no faces the root box stays empty, so every later query's box test misses and
            // returns before touching the tree or the stacks.
            if (m_nTriaCount == 0)
                return;

            // Capacity only; one material is added per accepted display list at the end of its
            // face loop.
            m_pMaterialList = new List<IMaterial>(displayListCount);

            m_pPVertexList = new PackedVertex[m_nVertexCount];
            m_pPTriaList = new PackedTriangle[m_nTriaCount];
            m_pTempList = new TempTriangle[m_nTriaCount];
            

            int startVertexIndex = 0;
            // Reset so it counts only triangles that pass the degenerate checks; the arrays keep
            // the first-pass size, and their tail stays unused when faces are skipped.
            m_nTriaCount = 0;
            UInt32 materialCount = 0;
            // prepare data for raytracing
            // calculate face normals

            Vector3 a = new Vector3();
            Vector3 b = new Vector3();
            Vector3 norm = new Vector3();

            Vertex displayListVertex;

            foreach (IDisplayList displayList in drawableObjects) {
                if (displayList.FaceCount != 0 && displayList.VertexCount >= 3 && displayList.SceneNode.Visible) {
                    for (int j = 0; j < displayList.VertexCount; j++) {
                        displayListVertex = displayList.Vertices.GetItem(j);
                        // Transforms the fetched vertex with its scene node's world transform and
                        // texture matrix before packing, so the packed data of every display list
                        // shares one coordinate space.
                        displayListVertex.Transform(displayList.SceneNode.WorldTransform, displayList.SceneNode.TextureTransform.Matrix);

                        m_pPVertexList[startVertexIndex + j] = new PackedVertex(ref displayListVertex);
                    }

                    for (int j = 0; j < displayList.FaceCount; j++) {
                        int idx1 = 0;
                        int idx2 = 0;
                        int idx3 = 0;

                        displayList.GetFace(j, ref idx1, ref idx2, ref idx3);

                        // Face indices are local to the display list; adding startVertexIndex maps
                        // them into the shared packed vertex array.
                        idx1 += startVertexIndex;
                        idx2 += startVertexIndex;
                        idx3 += startVertexIndex;

                        a.x = m_pPVertexList[idx2].pos[0] - m_pPVertexList[idx1].pos[0];
                        a.y = m_pPVertexList[idx2].pos[1] - m_pPVertexList[idx1].pos[1];
                        a.z = m_pPVertexList[idx2].pos[2] - m_pPVertexList[idx1].pos[2];

                        // The face is skipped when Normalize returns less than 1e-5 for either
                        // edge or for the cross product below, so faces of near-zero area never
                        // reach the tree or AccelTriangle's set-up.
                        if (a.Normalize() < 1e-5)
                            continue;

                        b.x = m_pPVertexList[idx3].pos[0] - m_pPVertexList[idx1].pos[0];
                        b.y = m_pPVertexList[idx3].pos[1] - m_pPVertexList[idx1].pos[1];
                        b.z = m_pPVertexList[idx3].pos[2] - m_pPVertexList[idx1].pos[2];

                        if (b.Normalize() < 1e-5)
                            continue;

                        // Cross product of the two unit edges; its length is the sine of the angle
                        // between them, so nearly parallel edges fail the next check.
                        norm.x = a.y * b.z - a.z * b.y;
                        norm.y = a.z * b.x - a.x * b.z;
                        norm.z = a.x * b.y - a.y * b.x;

                        if (norm.Normalize() < 1e-5)
                            continue;

                        // The cross product above only screens out degenerate faces; the normal
                        // used from here on is norm after GetFaceNormal(j, norm) and the transform
                        // by the inverse of the world matrix.
                        displayList.GetFaceNormal(j, norm); // call per wrapper
                        norm.TransformNormal(displayList.SceneNode.WorldTransform.InverseMatrix);

                        // A vertex normal with squared length below m_fEpsilon counts as missing
                        // and takes the face normal. This runs before the flip checks, so a
                        // filled-in normal has a positive dot product with norm and is never
                        // flipped.
                        if ((m_pPVertexList[idx1].nrm[0] * m_pPVertexList[idx1].nrm[0]
                            + m_pPVertexList[idx1].nrm[1] * m_pPVertexList[idx1].nrm[1]
                            + m_pPVertexList[idx1].nrm[2] * m_pPVertexList[idx1].nrm[2]) < m_fEpsilon) {
                            m_pPVertexList[idx1].nrm[0] = (float)norm.x;
                            m_pPVertexList[idx1].nrm[1] = (float)norm.y;
                            m_pPVertexList[idx1].nrm[2] = (float)norm.z;
                        }

                        if ((m_pPVertexList[idx2].nrm[0] * m_pPVertexList[idx2].nrm[0]
                            + m_pPVertexList[idx2].nrm[1] * m_pPVertexList[idx2].nrm[1]
                            + m_pPVertexList[idx2].nrm[2] * m_pPVertexList[idx2].nrm[2]) < m_fEpsilon) {
                            m_pPVertexList[idx2].nrm[0] = (float)norm.x;
                            m_pPVertexList[idx2].nrm[1] = (float)norm.y;
                            m_pPVertexList[idx2].nrm[2] = (float)norm.z;
                        }

                        if ((m_pPVertexList[idx3].nrm[0] * m_pPVertexList[idx3].nrm[0]
                            + m_pPVertexList[idx3].nrm[1] * m_pPVertexList[idx3].nrm[1]
                            + m_pPVertexList[idx3].nrm[2] * m_pPVertexList[idx3].nrm[2]) < m_fEpsilon) {
                            m_pPVertexList[idx3].nrm[0] = (float)norm.x;
                            m_pPVertexList[idx3].nrm[1] = (float)norm.y;
                            m_pPVertexList[idx3].nrm[2] = (float)norm.z;
                        }

                        // A vertex normal pointing away from the face normal is negated. A vertex
                        // shared by several faces is checked again for each of them, against each
                        // face's normal in turn.
                        if (m_pPVertexList[idx1].nrm[0] * norm.x
                            + m_pPVertexList[idx1].nrm[1] * norm.y
                            + m_pPVertexList[idx1].nrm[2] * norm.z < 0) { // normals
                            m_pPVertexList[idx1].nrm[0] = -m_pPVertexList[idx1].nrm[0];
                            m_pPVertexList[idx1].nrm[1] = -m_pPVertexList[idx1].nrm[1];
                            m_pPVertexList[idx1].nrm[2] = -m_pPVertexList[idx1].nrm[2];
                        }

                        if (m_pPVertexList[idx2].nrm[0] * norm.x
                            + m_pPVertexList[idx2].nrm[1] * norm.y
                            + m_pPVertexList[idx2].nrm[2] * norm.z < 0) { // normals
                            m_pPVertexList[idx2].nrm[0] = -m_pPVertexList[idx2].nrm[0];
                            m_pPVertexList[idx2].nrm[1] = -m_pPVertexList[idx2].nrm[1];
                            m_pPVertexList[idx2].nrm[2] = -m_pPVertexList[idx2].nrm[2];
                        }

                        if (m_pPVertexList[idx3].nrm[0] * norm.x
                            + m_pPVertexList[idx3].nrm[1] * norm.y
                            + m_pPVertexList[idx3].nrm[2] * norm.z < 0) { // normals
                            m_pPVertexList[idx3].nrm[0] = -m_pPVertexList[idx3].nrm[0];
                            m_pPVertexList[idx3].nrm[1] = -m_pPVertexList[idx3].nrm[1];
                            m_pPVertexList[idx3].nrm[2] = -m_pPVertexList[idx3].nrm[2];
                        }

                        // mat is the list count before this display list's material is added at
                        // the end of its loop, so it equals the index that material will get;
                        // objID carries the same running count of accepted display lists.
                        m_pPTriaList[m_nTriaCount] = new PackedTriangle((uint)idx1,
                            (uint)idx2,
                            (uint)idx3,
                            (uint)m_pMaterialList.Count,
                            norm,
                            materialCount);

                        // The ID is the slot just written in m_pPTriaList, which is how
                        // partitioned entries find their vertices again.
                        m_pTempList[m_nTriaCount] = new TempTriangle(ref m_pPVertexList[idx1],
                            ref m_pPVertexList[idx2],
                            ref m_pPVertexList[idx3],
                            m_nTriaCount);

                        // Only accepted triangles grow the root box, so skipped faces do not
                        // enlarge it.
                        m_pAccelBBox.Add(ref m_pPVertexList[idx1], ref m_pPVertexList[idx2], ref m_pPVertexList[idx3]);

                        m_nTriaCount++;
                    }

                    // Clear later passes each material stored here to
                    // SceneManager.DisposeMaterial.
                    m_pMaterialList.Add(displayList.Material.Clone(false));

                    // Advances by the full vertex count, including vertices used only by skipped
                    // faces, so the next display list's indices stay aligned.
                    startVertexIndex += displayList.VertexCount;
                    materialCount++;
                }
            }

            m_nAllocatedTreeNodeCount = 1;
            // Initial capacity equals the triangle count, but at least one, and allocTreeNode grows
            // it as needed. The root is node 0.
            m_nTreeNodeCount = Math.Max(m_nTriaCount, 1);
            m_Tree = new TreeNode[m_nTreeNodeCount];
            m_Tree[0] = new TreeNode(3); // start building
            m_Tree[0].trias = 0;
            m_Tree[0].triaCount = m_nTriaCount;
            // Partitions m_pTempList and allocates nodes; it has to run before the acceleration
            // list is built, because that list copies m_pTempList's final order.
            buildTreeSplit(0, ref m_pAccelBBox, 0);

            m_triaList = new AccelTriangle[m_nTriaCount];
            for (int i = 0; i < m_nTriaCount; i++) {
                // Entry i follows the partitioned order of m_pTempList, so leaf ranges index this
                // list directly, while user keeps the original triangle index for attribute
                // lookup. A material with Transparency above 0.01 marks the triangle transparent,
                // and a base texture with an alpha channel marks it both alpha-textured and
                // transparent.
                m_triaList[i] = new AccelTriangle(ref m_pPVertexList[m_pPTriaList[m_pTempList[i].triaID].v1],
                    ref m_pPVertexList[m_pPTriaList[m_pTempList[i].triaID].v2],
                    ref m_pPVertexList[m_pPTriaList[m_pTempList[i].triaID].v3],
                    (uint)m_pTempList[i].triaID,
                    (m_pMaterialList[(int)m_pPTriaList[m_pTempList[i].triaID].mat].Transparency > 0.01) ? true : false,
                    (m_pMaterialList[(int)m_pPTriaList[m_pTempList[i].triaID].mat].BaseTexture != null && m_pMaterialList[(int)m_pPTriaList[m_pTempList[i].triaID].mat].BaseTexture.AlphaChannel) ? true : false);
            }
            m_pTempList = null;

            // Trims the node array to the nodes actually allocated; allocTreeNode grew its
            // capacity during building.
            Array.Resize<TreeNode>(ref m_Tree, m_nAllocatedTreeNodeCount);
            m_nTreeNodeCount = m_nAllocatedTreeNodeCount;

            // Each stack gets 64 slots; TreeStack explains how many pushes that allows.
            m_TreeStack = new TreeStack[threadCount];
            for (int i = 0; i < threadCount; i++) {
                m_TreeStack[i] = new TreeStack(64);
            }
        }

        /// <summary>
        /// Same pipeline for a plain triangle list: each triangle gets three vertices of its own
        /// with no transform, every triangle uses material index 0, and objID is the triangle's
        /// index among kept triangles. No material list is built, and a single traversal stack is
        /// created, so queries on this build must use threadID 0.
        /// </summary>
        public void Compile(VertexTriangle3List trias) {
            Clear();

            m_pAccelBBox = new PackedBBox(0);

            this.m_nTriaCount = trias.Count;
            // Three vertices per input triangle, none shared.
            this.m_nVertexCount = trias.Count * 3;

            if (m_nTriaCount == 0)
                return;

            m_pPVertexList = new PackedVertex[m_nVertexCount];
            m_pPTriaList = new PackedTriangle[m_nTriaCount];
            m_pTempList = new TempTriangle[m_nTriaCount];
            

            m_nTriaCount = 0;

            Vector3 a = new Vector3();
            Vector3 b = new Vector3();
            Vector3 norm = new Vector3();

            int idx1, idx2, idx3;
            for (int i = 0; i < trias.Count; i++) {
                // Slots follow the kept-triangle count rather than i, so a skipped triangle's
                // three slots are overwritten by the next one and the kept vertices stay packed at
                // the front.
                idx1 = m_nTriaCount * 3;
                idx2 = m_nTriaCount * 3 + 1;
                idx3 = m_nTriaCount * 3 + 2;

                m_pPVertexList[idx1] = new PackedVertex(trias[i].p1);
                m_pPVertexList[idx2] = new PackedVertex(trias[i].p2);
                m_pPVertexList[idx3] = new PackedVertex(trias[i].p3);

                a.x = m_pPVertexList[idx2].pos[0] - m_pPVertexList[idx1].pos[0];
                a.y = m_pPVertexList[idx2].pos[1] - m_pPVertexList[idx1].pos[1];
                a.z = m_pPVertexList[idx2].pos[2] - m_pPVertexList[idx1].pos[2];

                if (a.Normalize() < 1e-5)
                    continue;

                b.x = m_pPVertexList[idx3].pos[0] - m_pPVertexList[idx1].pos[0];
                b.y = m_pPVertexList[idx3].pos[1] - m_pPVertexList[idx1].pos[1];
                b.z = m_pPVertexList[idx3].pos[2] - m_pPVertexList[idx1].pos[2];

                if (b.Normalize() < 1e-5)
                    continue;

                norm.x = a.y * b.z - a.z * b.y;
                norm.y = a.z * b.x - a.x * b.z;
                norm.z = a.x * b.y - a.y * b.x;

                if (norm.Normalize() < 1e-5)
                    continue;

                // Same normal repair as the display-list overload, but with the cross-product
                // normal used directly.
                if ((m_pPVertexList[idx1].nrm[0] * m_pPVertexList[idx1].nrm[0]
                    + m_pPVertexList[idx1].nrm[1] * m_pPVertexList[idx1].nrm[1]
                    + m_pPVertexList[idx1].nrm[2] * m_pPVertexList[idx1].nrm[2]) < m_fEpsilon) {
                    m_pPVertexList[idx1].nrm[0] = (float)norm.x;
                    m_pPVertexList[idx1].nrm[1] = (float)norm.y;
                    m_pPVertexList[idx1].nrm[2] = (float)norm.z;
                }

                if ((m_pPVertexList[idx2].nrm[0] * m_pPVertexList[idx2].nrm[0]
                    + m_pPVertexList[idx2].nrm[1] * m_pPVertexList[idx2].nrm[1]
                    + m_pPVertexList[idx2].nrm[2] * m_pPVertexList[idx2].nrm[2]) < m_fEpsilon) {
                    m_pPVertexList[idx2].nrm[0] = (float)norm.x;
                    m_pPVertexList[idx2].nrm[1] = (float)norm.y;
                    m_pPVertexList[idx2].nrm[2] = (float)norm.z;
                }

                if ((m_pPVertexList[idx3].nrm[0] * m_pPVertexList[idx3].nrm[0]
                    + m_pPVertexList[idx3].nrm[1] * m_pPVertexList[idx3].nrm[1]
                    + m_pPVertexList[idx3].nrm[2] * m_pPVertexList[idx3].nrm[2]) < m_fEpsilon) {
                    m_pPVertexList[idx3].nrm[0] = (float)norm.x;
                    m_pPVertexList[idx3].nrm[1] = (float)norm.y;
                    m_pPVertexList[idx3].nrm[2] = (float)norm.z;
                }

                if (m_pPVertexList[idx1].nrm[0] * norm.x
                    + m_pPVertexList[idx1].nrm[1] * norm.y
                    + m_pPVertexList[idx1].nrm[2] * norm.z < 0) { // normals
                    m_pPVertexList[idx1].nrm[0] = -m_pPVertexList[idx1].nrm[0];
                    m_pPVertexList[idx1].nrm[1] = -m_pPVertexList[idx1].nrm[1];
                    m_pPVertexList[idx1].nrm[2] = -m_pPVertexList[idx1].nrm[2];
                }

                if (m_pPVertexList[idx2].nrm[0] * norm.x
                    + m_pPVertexList[idx2].nrm[1] * norm.y
                    + m_pPVertexList[idx2].nrm[2] * norm.z < 0) { // normals
                    m_pPVertexList[idx2].nrm[0] = -m_pPVertexList[idx2].nrm[0];
                    m_pPVertexList[idx2].nrm[1] = -m_pPVertexList[idx2].nrm[1];
                    m_pPVertexList[idx2].nrm[2] = -m_pPVertexList[idx2].nrm[2];
                }

                if (m_pPVertexList[idx3].nrm[0] * norm.x
                    + m_pPVertexList[idx3].nrm[1] * norm.y
                    + m_pPVertexList[idx3].nrm[2] * norm.z < 0) { // normals
                    m_pPVertexList[idx3].nrm[0] = -m_pPVertexList[idx3].nrm[0];
                    m_pPVertexList[idx3].nrm[1] = -m_pPVertexList[idx3].nrm[1];
                    m_pPVertexList[idx3].nrm[2] = -m_pPVertexList[idx3].nrm[2];
                }


                m_pPTriaList[m_nTriaCount] = new PackedTriangle((uint)idx1,
                    (uint)idx2,
                    (uint)idx3,
                    0,
                    norm,
                    (uint)m_nTriaCount);

                m_pTempList[m_nTriaCount] = new TempTriangle(ref m_pPVertexList[idx1],
                    ref m_pPVertexList[idx2],
                    ref m_pPVertexList[idx3],
                    m_nTriaCount);

                m_pAccelBBox.Add(ref m_pPVertexList[idx1], ref m_pPVertexList[idx2], ref m_pPVertexList[idx3]);

                m_nTriaCount++;
            }

            m_nAllocatedTreeNodeCount = 1;
            m_nTreeNodeCount = Math.Max(m_nTriaCount, 1);
            m_Tree = new TreeNode[m_nTreeNodeCount];
            m_Tree[0] = new TreeNode(3); // start building
            m_Tree[0].trias = 0;
            m_Tree[0].triaCount = m_nTriaCount;
            buildTreeSplit(0, ref m_pAccelBBox, 0);

            m_triaList = new AccelTriangle[m_nTriaCount];
            for (int i = 0; i < m_nTriaCount; i++) {
                // Both flags are false, so the shadow query never treats these triangles as
                // transparent and never reads the material list, which is null in this mode.
                m_triaList[i] = new AccelTriangle(ref m_pPVertexList[m_pPTriaList[m_pTempList[i].triaID].v1],
                    ref m_pPVertexList[m_pPTriaList[m_pTempList[i].triaID].v2],
                    ref m_pPVertexList[m_pPTriaList[m_pTempList[i].triaID].v3],
                    (uint)m_pTempList[i].triaID,
                    false,
                    false);
            }
            m_pTempList = null;
            
            Array.Resize<TreeNode>(ref m_Tree, m_nAllocatedTreeNodeCount);
            m_nTreeNodeCount = m_nAllocatedTreeNodeCount;
            m_TreeStack = new TreeStack[1];
            m_TreeStack[0] = new TreeStack(64);
        }

        /// <summary>
        /// Nearest-hit query. The packed ray is clipped to the root box, then the tree is walked:
        /// at each inner node the child reached first is visited, and the other is pushed with its
        /// distance range when the ray spans both. Each leaf tests all its triangles against the
        /// best distance so far; traversal does not stop at the first hit but continues until the
        /// stack is empty. On a hit, its receives interpolated attributes of the winning triangle.
        /// </summary>
        public bool Intersection(Ray r, ref IntersectionResult its, int threadID) {
            // extract data from ray
            PackedRay iRay = new PackedRay(r);

            // visit tree
            float fEnterDist = 0;
            // Initial search range; when the box test succeeds it replaces both bounds with the
            // root box interval.
            float fExitDist = 1.0e30f;
            // Ray-Box test.

            if (m_pAccelBBox.Intersection(ref iRay, ref fEnterDist, ref fExitDist) == false)
                return false;

            // initial traverse step
            float u = 0;
            float v = 0;

            // Best distance so far; only hits nearer than this, plus the small tolerance below,
            // are accepted.
            float t = 1.0e10f;
            bool hit = false;
            UInt32 userData = 0;

            int uStackPos = 0;
            // Scratch arrays of this thread's stack; two concurrent calls with the same threadID
            // would write the same arrays.
            int[] uStackNode = m_TreeStack[threadID].NodeStack;
            float[] fStackNear = m_TreeStack[threadID].NearStack;
            float[] fStackFar = m_TreeStack[threadID].FarStack;

            int nodeNum = 0;

            while (true) {
                // find leaf
                while (m_Tree[nodeNum].axis != 3) {
                    // The clipped interval is empty, so the ray misses this node; as the node is
                    // no leaf, nothing is tested and the next stacked node is popped.
                    if (fExitDist < fEnterDist)
                        break;

                    int nAxis = m_Tree[nodeNum].axis;
                    // childs: 1 x far, 1 x near
                    float pFar = (m_Tree[nodeNum].splitPlanes[iRay.near[nAxis]] - iRay.org[nAxis]) * iRay.invdir[nAxis];
                    float pNear = (m_Tree[nodeNum].splitPlanes[iRay.near[nAxis] ^ 1] - iRay.org[nAxis]) * iRay.invdir[nAxis];

                    // The ray's interval lies wholly in the gap between the two children, so
                    // neither is visited.
                    if (fEnterDist > pFar && fExitDist < pNear)
                        break;

                    // traverse node s.t. min entry is first traversed
                    if (fExitDist < pNear) { // far only
                        // The ray ends before the second child begins, so only the first child
                        // (leftChild + near) is visited, with the exit clipped to pFar.
                        fExitDist = fExitDist <= pFar ? fExitDist : pFar;
                        nodeNum = m_Tree[nodeNum].leftChild + iRay.near[nAxis];
                    } else if (fEnterDist > pFar) { // near only
                        // The ray starts after the first child ends, so only the second child is
                        // visited, with the entry raised to pNear.
                        fEnterDist = fEnterDist > pNear ? fEnterDist : pNear;
                        nodeNum = m_Tree[nodeNum].leftChild + (iRay.near[nAxis] ^ 1);
                    } else { // near+far
                        // Both children overlap the interval: the second is saved with [max(enter,
                        // pNear), exit] and the first is entered with the exit clipped to pFar, so
                        // nearer geometry is tested first.
                        uStackPos++;
                        uStackNode[uStackPos] = m_Tree[nodeNum].leftChild + (iRay.near[nAxis] ^ 1);
                        fStackNear[uStackPos] = fEnterDist >= pNear ? fEnterDist : pNear;
                        fStackFar[uStackPos] = fExitDist;
                        fExitDist = fExitDist < pFar ? fExitDist : pFar;
                        nodeNum = m_Tree[nodeNum].leftChild + iRay.near[nAxis];
                    }
                }

                // clost to far/traverse stack node
                if ((m_Tree[nodeNum].axis == 3) && (m_Tree[nodeNum].triaCount > 0)) {
                    for (int i = 0; i < m_Tree[nodeNum].triaCount; i++) {
                        float tmpU = 0;
                        float tmpV = 0;
                        // The limit for this triangle lies slightly past the current best, so a
                        // hit at nearly the same distance still comes back and can go through the
                        // tie-break below.
                        float tmpt = t + m_fEpsilon;
                        UInt32 tmpuser = 0;

                        if (m_triaList[m_Tree[nodeNum].trias + i].Intersection(ref iRay, ref tmpU, ref tmpV, ref tmpt, ref tmpuser)) {
                            // Two hits judged equally near by Util.NearEqual, as at a shared edge
                            // or coincident faces: a negative dot product of face normal and ray
                            // direction means the triangle faces the ray. The current hit is kept
                            // only when it faces the ray and the new one does not; otherwise the
                            // new hit replaces it, even if it lies up to m_fEpsilon farther.
                            if (hit && Util.NearEqual(tmpt, t, m_fEpsilon)) {

                                bool rayDirInCurrentTriaDir = m_pPTriaList[userData].nrm_x * r.direction.x + m_pPTriaList[userData].nrm_y * r.direction.y + m_pPTriaList[userData].nrm_z * r.direction.z < 0;
                                bool rayDirInNewTriaDir = m_pPTriaList[tmpuser].nrm_x * r.direction.x + m_pPTriaList[tmpuser].nrm_y * r.direction.y + m_pPTriaList[tmpuser].nrm_z * r.direction.z < 0;
                                // if both are visible, continue
                                // if current is visible but new tria is invisible, continue
                                // if current is invisible and new tria is visible, drop through

                                if (rayDirInCurrentTriaDir && !rayDirInNewTriaDir)
                                    continue;
                            }

                            hit = true;
                            u = tmpU;
                            v = tmpV;
                            t = tmpt;
                            userData = tmpuser;
                        }
                    }
                }

                // Pops the most recently pushed node with its saved interval; the loop ends when
                // only the unused slot 0 remains.
                if (uStackPos > 0) {
                    // pull next node from stack
                    nodeNum = uStackNode[uStackPos];
                    fEnterDist = fStackNear[uStackPos];
                    fExitDist = fStackFar[uStackPos];

                    uStackPos--;
                    continue;
                }
                break;
            }

            if (hit) {
                // Pulls the reported point back toward the origin by m_fEpsilon along the ray, so
                // it lies slightly on the ray's side of the surface.
                t -= m_fEpsilon;
                its.pos_x = iRay.org[0] + iRay.dir[0] * t;
                its.pos_y = iRay.org[1] + iRay.dir[1] * t;
                its.pos_z = iRay.org[2] + iRay.dir[2] * t;

                UInt32 v1 = m_pPTriaList[userData].v1;
                UInt32 v2 = m_pPTriaList[userData].v2;
                UInt32 v3 = m_pPTriaList[userData].v3;

                // Vertex normals are blended with the barycentric weights, u for the second vertex
                // and v for the third, then renormalised, since a blend of unit vectors can be
                // shorter than unit length.
                its.nrm_x = m_pPVertexList[v1].nrm[0] + (m_pPVertexList[v2].nrm[0] - m_pPVertexList[v1].nrm[0]) * u + (m_pPVertexList[v3].nrm[0] - m_pPVertexList[v1].nrm[0]) * v;
                its.nrm_y = m_pPVertexList[v1].nrm[1] + (m_pPVertexList[v2].nrm[1] - m_pPVertexList[v1].nrm[1]) * u + (m_pPVertexList[v3].nrm[1] - m_pPVertexList[v1].nrm[1]) * v;
                its.nrm_z = m_pPVertexList[v1].nrm[2] + (m_pPVertexList[v2].nrm[2] - m_pPVertexList[v1].nrm[2]) * u + (m_pPVertexList[v3].nrm[2] - m_pPVertexList[v1].nrm[2]) * v;
                float dist = 1.0f / (float)Math.Sqrt(its.nrm_x * its.nrm_x + its.nrm_y * its.nrm_y + its.nrm_z * its.nrm_z);
                its.nrm_x = its.nrm_x * dist;
                its.nrm_y = its.nrm_y * dist;
                its.nrm_z = its.nrm_z * dist;

                its.tex_x = m_pPVertexList[v1].tex[0] + (m_pPVertexList[v2].tex[0] - m_pPVertexList[v1].tex[0]) * u + (m_pPVertexList[v3].tex[0] - m_pPVertexList[v1].tex[0]) * v;
                its.tex_y = m_pPVertexList[v1].tex[1] + (m_pPVertexList[v2].tex[1] - m_pPVertexList[v1].tex[1]) * u + (m_pPVertexList[v3].tex[1] - m_pPVertexList[v1].tex[1]) * v;

                // The material is null for a build from a plain triangle list, which has no
                // material list.
                its.mat = m_pMaterialList != null ? m_pMaterialList[(int)m_pPTriaList[userData].mat] : null;
                its.fnrm_x = m_pPTriaList[userData].nrm_x;
                its.fnrm_y = m_pPTriaList[userData].nrm_y;
                its.fnrm_z = m_pPTriaList[userData].nrm_z;
                its.objID = m_pPTriaList[userData].objID;
            }

            return hit;
        }

        /// <summary>
        /// Shadow query with partial transparency. Traversal matches Intersection, but every
        /// triangle within maxDist is tested, and the first opaque one met in traversal order ends
        /// the query, returning its index in the acceleration list; the shadow factors may already
        /// have been scaled by transparent hits met before it. A transparent hit scales shadowR,
        /// shadowG and shadowB by its transmission and the walk goes on, so -1 means no opaque
        /// blocker. Each triangle sits in one leaf only, so none attenuates twice.
        /// </summary>
        public int Intersects(Ray r, float maxDist, ref double shadowR, ref double shadowG, ref double shadowB, Color4 tempColor, int threadID) {
            // extract data from ray
            PackedRay iRay = new PackedRay(r);

            // visit tree
            float fEnterDist = 0;
            // Traversal starts with an exit of 1e10; each triangle test is further bounded by
            // maxDist.
            float fExitDist = 1.0e10f;
            // Ray-Box test.

            if (m_pAccelBBox.Intersection(ref iRay, ref fEnterDist, ref fExitDist) == false)
                return -1;

            // initial traverse step
            uint uStackPos = 0;
            int[] uStackNode = m_TreeStack[threadID].NodeStack;
            float[] fStackNear = m_TreeStack[threadID].NearStack;
            float[] fStackFar = m_TreeStack[threadID].FarStack;

            int nodeNum = 0;

            while (true) {
                // find leaf
                while (m_Tree[nodeNum].axis != 3) {
                    if (fExitDist < fEnterDist)
                        break;

                    int nAxis = m_Tree[nodeNum].axis;
                    // childs: 1 x far, 1 x near
                    float pFar = (m_Tree[nodeNum].splitPlanes[iRay.near[nAxis]] - iRay.org[nAxis]) * iRay.invdir[nAxis];
                    float pNear = (m_Tree[nodeNum].splitPlanes[iRay.near[nAxis] ^ 1] - iRay.org[nAxis]) * iRay.invdir[nAxis];

                    if (fEnterDist > pFar && fExitDist < pNear)
                        break;

                    // traverse node s.t. min entry is first traversed
                    if (fExitDist < pNear) { // far only
                        fExitDist = fExitDist < pFar ? fExitDist : pFar;
                        nodeNum = m_Tree[nodeNum].leftChild + iRay.near[nAxis];
                    } else if (fEnterDist > pFar) { // near only
                        fEnterDist = fEnterDist > pNear ? fEnterDist : pNear;
                        nodeNum = m_Tree[nodeNum].leftChild + (iRay.near[nAxis] ^ 1);
                    } else { // near+far
                        uStackPos++;
                        uStackNode[uStackPos] = m_Tree[nodeNum].leftChild + (iRay.near[nAxis] ^ 1);
                        fStackNear[uStackPos] = fEnterDist > pNear ? fEnterDist : pNear;
                        fStackFar[uStackPos] = fExitDist;
                        fExitDist = fExitDist < pFar ? fExitDist : pFar;
                        nodeNum = m_Tree[nodeNum].leftChild + iRay.near[nAxis];
                    }
                }

                // clost to far/traverse stack node
                if ((m_Tree[nodeNum].axis == 3) && (m_Tree[nodeNum].triaCount > 0)) {
                    for (int i = 0; i < m_Tree[nodeNum].triaCount; i++) {
                        float tmpU = 0;
                        float tmpV = 0;

                        if (m_triaList[m_Tree[nodeNum].trias + i].Intersects(ref iRay, maxDist, ref tmpU, ref tmpV)) {
                            // An opaque hit blocks the light fully, so the query returns at once.
                            if (m_triaList[m_Tree[nodeNum].trias + i].transparent == 0)
                                return m_Tree[nodeNum].trias + i;

                            UInt32 userData = m_triaList[m_Tree[nodeNum].trias + i].user;
                            // Only the display-list build marks triangles transparent, so the
                            // material list exists whenever this line is reached.
                            IMaterial mat = m_pMaterialList[(int)m_pPTriaList[userData].mat];

                            double mat_diffuse_r = mat.BaseColor.r;
                            double mat_diffuse_g = mat.BaseColor.g;
                            double mat_diffuse_b = mat.BaseColor.b;
                            double mat_diffuse_a = mat.BaseColor.a;

                            if (mat.BaseTexture != null) {
                                double texcoordU;
                                double texcoordV;

                                // For reflection-mapped materials the texel is chosen from the ray
                                // direction, with z and x mapped from [-1, 1] to [0, 1]; otherwise
                                // the hit's barycentric weights interpolate the vertex texture
                                // coordinates.
                                if (mat.ReflectionMap) {
                                    texcoordU = r.direction.z / 2 + 0.5;
                                    texcoordV = r.direction.x / 2 + 0.5;
                                } else {
                                    UInt32 v1 = m_pPTriaList[userData].v1;
                                    UInt32 v2 = m_pPTriaList[userData].v2;
                                    UInt32 v3 = m_pPTriaList[userData].v3;

                                    texcoordU = m_pPVertexList[v1].tex[0] + (m_pPVertexList[v2].tex[0] - m_pPVertexList[v1].tex[0]) * tmpU + (m_pPVertexList[v3].tex[0] - m_pPVertexList[v1].tex[0]) * tmpV;
                                    texcoordV = m_pPVertexList[v1].tex[1] + (m_pPVertexList[v2].tex[1] - m_pPVertexList[v1].tex[1]) * tmpU + (m_pPVertexList[v3].tex[1] - m_pPVertexList[v1].tex[1]) * tmpV;
                                }

                                // tempColor is the caller's scratch colour and is overwritten by
                                // each texture lookup.
                                mat.BaseTexture.GetTexel(texcoordU, texcoordV, true, tempColor);

                                // Modulation blends the base colour toward white by 1 - TextureMix
                                // and multiplies by the texel: mix 1 gives base times texel, mix 0
                                // the texel alone. Without modulation the texel replaces the base
                                // colour, alpha included.
                                if (mat.TextureModulation) {
                                    mat_diffuse_r = (mat_diffuse_r * (1 * mat.TextureMix) + (1 - mat.TextureMix)) * tempColor.r;
                                    mat_diffuse_g = (mat_diffuse_g * (1 * mat.TextureMix) + (1 - mat.TextureMix)) * tempColor.g;
                                    mat_diffuse_b = (mat_diffuse_b * (1 * mat.TextureMix) + (1 - mat.TextureMix)) * tempColor.b;
                                    mat_diffuse_a = tempColor.a;
                                } else {
                                    mat_diffuse_r = tempColor.r;
                                    mat_diffuse_g = tempColor.g;
                                    mat_diffuse_b = tempColor.b;
                                    mat_diffuse_a = tempColor.a;
                                }
                            }

                            // Transmission factor p = 1 - alpha + Transparency, clamped to [0, 1],
                            // with values above 0.99 snapped to 1.
                            double pseudoInvertedTransparency = 1 - mat_diffuse_a + mat.Transparency;
                            if (pseudoInvertedTransparency > 0.99)
                                pseudoInvertedTransparency = 1;
                            else if (pseudoInvertedTransparency < 0)
                                pseudoInvertedTransparency = 0;

                            // The colour is lifted toward white as p rises, and the shadow is
                            // scaled by p times that colour. Example: alpha 1, Transparency 0.5
                            // and red 0.2 give p 0.5, filtered red 0.6 and shadowR scaled by 0.3;
                            // p 1 leaves the shadow unchanged and p 0 zeroes it.
                            mat_diffuse_r = pseudoInvertedTransparency + mat_diffuse_r * (1 - pseudoInvertedTransparency);
                            mat_diffuse_g = pseudoInvertedTransparency + mat_diffuse_g * (1 - pseudoInvertedTransparency);
                            mat_diffuse_b = pseudoInvertedTransparency + mat_diffuse_b * (1 - pseudoInvertedTransparency);

                            shadowR = shadowR * pseudoInvertedTransparency * mat_diffuse_r;
                            shadowG = shadowG * pseudoInvertedTransparency * mat_diffuse_g;
                            shadowB = shadowB * pseudoInvertedTransparency * mat_diffuse_b;
                        }
                    }
                }

                if (uStackPos > 0) {
                    // pull next node from stack
                    nodeNum = uStackNode[uStackPos];
                    fEnterDist = fStackNear[uStackPos];
                    fExitDist = fStackFar[uStackPos];

                    uStackPos--;
                    continue;
                }
                break;
            }

            return -1;
        }

        /// <summary>
        /// Any-hit query: same traversal, with no transparency handling, returning true on the
        /// first triangle hit met in traversal order.
        /// </summary>
        public bool Intersects(Ray r, int threadID) {
            // extract data from ray
            PackedRay iRay = new PackedRay(r);

            // visit tree
            float fEnterDist = 0;
            float fExitDist = 1.0e10f;
            // Ray-Box test.

            if (m_pAccelBBox.Intersection(ref iRay, ref fEnterDist, ref fExitDist) == false)
                return false;

            // initial traverse step
            uint uStackPos = 0;
            int[] uStackNode = m_TreeStack[threadID].NodeStack;
            float[] fStackNear = m_TreeStack[threadID].NearStack;
            float[] fStackFar= m_TreeStack[threadID].FarStack;

            int nodeNum = 0;

            while (true) {
                // find leaf
                while (m_Tree[nodeNum].axis != 3) {
                    if (fExitDist < fEnterDist)
                        break;

                    int nAxis = m_Tree[nodeNum].axis;
                    // childs: 1 x far, 1 x near
                    float pFar = (m_Tree[nodeNum].splitPlanes[iRay.near[nAxis]] - iRay.org[nAxis]) * iRay.invdir[nAxis];
                    float pNear = (m_Tree[nodeNum].splitPlanes[iRay.near[nAxis] ^ 1] - iRay.org[nAxis]) * iRay.invdir[nAxis];

                    if (fEnterDist > pFar && fExitDist < pNear)
                        break;

                    // traverse node s.t. min entry is first traversed
                    if (fExitDist < pNear) {// far only
                        fExitDist = fExitDist < pFar ? fExitDist : pFar;
                        nodeNum = m_Tree[nodeNum].leftChild + iRay.near[nAxis];
                    } else if (fEnterDist > pFar) {// near only
                        fEnterDist = fEnterDist > pNear ? fEnterDist : pNear;
                        nodeNum = m_Tree[nodeNum].leftChild + (iRay.near[nAxis] ^ 1);
                    } else {// near+far
                        uStackPos++;
                        uStackNode[uStackPos] = m_Tree[nodeNum].leftChild + (iRay.near[nAxis] ^ 1);
                        fStackNear[uStackPos] = fEnterDist > pNear ? fEnterDist : pNear;
                        fStackFar[uStackPos] = fExitDist;
                        fExitDist = fExitDist < pFar ? fExitDist : pFar;
                        nodeNum = m_Tree[nodeNum].leftChild + iRay.near[nAxis];
                    }
                }

                // clost to far/traverse stack node
                if ((m_Tree[nodeNum].axis == 3) && (m_Tree[nodeNum].triaCount > 0)) {
                    for (int i = 0; i < m_Tree[nodeNum].triaCount; i++) {
                        float tmpU = 0;
                        float tmpV = 0;

                        // The triangle test is bounded only by 1e30, so any hit in front of the
                        // origin counts.
                        if (m_triaList[m_Tree[nodeNum].trias + i].Intersects(ref iRay, 1.0e30f, ref tmpU, ref tmpV))
                            return true;
                    }
                }

                if (uStackPos > 0) {
                    // pull next node from stack
                    nodeNum = uStackNode[uStackPos];
                    fEnterDist = fStackNear[uStackPos];
                    fExitDist = fStackFar[uStackPos];

                    uStackPos--;
                    continue;
                }
                break;
            }

            return false;
        }

        /// <summary>
        /// Tests one entry of the acceleration list, such as an index returned by the shadow query;
        /// ID is a position in that list, not an original triangle index.
        /// </summary>
        public bool IntersectsTriangle(Ray r, float maxDist, int ID) {
            PackedRay iRay = new PackedRay(r);

            float u = 0, v = 0;

            return m_triaList[ID].Intersects(ref iRay, maxDist, ref u, ref v);
        }

        /// <summary>
        /// Passes every stored material to SceneManager.DisposeMaterial, then drops the packed
        /// arrays, the tree and the counts. Compile calls it first, so a rebuild disposes the
        /// previous build's materials.
        /// </summary>
        public void Clear() {
            if (m_pMaterialList != null) {
                foreach (IMaterial mat in m_pMaterialList) {
                    SceneManager.DisposeMaterial(mat);
                }
                m_pMaterialList.Clear();
            }
            m_pMaterialList = null;

            m_pPVertexList = null;
            m_pPTriaList = null;
            m_Tree = null;

            m_nTriaCount = 0;
            m_nVertexCount = 0;
            m_nTreeNodeCount = 0;
            m_nAllocatedTreeNodeCount = 0;
        }

        /// <summary>
        /// Splits the leaf nodeNum at the centre of bbox along its largest axis by partitioning the
        /// leaf's range of m_pTempList in place: box centres below the split go left, the rest
        /// right. It records per side the real extent of the triangles there, creates up to two
        /// leaf children in adjacent slots, turns nodeNum into an inner node and recurses into each
        /// non-empty child with a box clipped to the split.
        /// </summary>
        private void buildTreeSplit(int nodeNum, ref PackedBBox bbox, int level) {
            if (level == MAX_LEVEL)
                return;

            if (m_Tree[nodeNum].triaCount <= OT_LEAF_SIZE)
                return;

            // Example: bbox x [0, 10], y [0, 4], z [0, 2] gives axis 0 and split 5, so the left
            // box covers x [0, 5] and the right box x [5, 10].
            int maxAxis = bbox.LargestAxis();
            float thickness = bbox.Center(maxAxis);

            // split bbox
            PackedBBox leftBBox = new PackedBBox(ref bbox);
            PackedBBox rightBBox = new PackedBBox(ref bbox);
            leftBBox.vmax[maxAxis] = thickness;
            rightBBox.vmin[maxAxis] = thickness;

            // newEntryBound starts at the low edge and grows to the largest vmax of left-side
            // triangles; newExitBound starts at the high edge and shrinks to the smallest vmin of
            // right-side triangles. Triangles straddling the split push these past it, so each
            // stored plane covers all triangles of its child.
            float newEntryBound = leftBBox.vmin[maxAxis];
            float newExitBound = rightBBox.vmax[maxAxis];

            int leftNumTrias = 0;
            int rightNumTrias = 0;

            int i = m_Tree[nodeNum].trias;
            // high is the last index of the node's range; i and high sweep toward each other.
            int high = m_Tree[nodeNum].trias + (m_Tree[nodeNum].triaCount - 1);

            // sort
            while (i <= high) {
                // get values to compare
                while ((i <= high) && (m_pTempList[i].center[maxAxis] < thickness)) {
                    float t = m_pTempList[i].vmax[maxAxis];
                    if (t > newEntryBound)
                        newEntryBound = t;
                    leftNumTrias++;
                    i++;
                }
                while ((i <= high) && (m_pTempList[high].center[maxAxis] >= thickness)) {
                    float t = m_pTempList[high].vmin[maxAxis];
                    if (t < newExitBound)
                        newExitBound = t;
                    rightNumTrias++;
                    high--;
                }

                // Both scans stopped on misplaced entries, so they are swapped and the scans
                // resume, counting them on their new sides. Example: centres 7, 2, 8, 1 with split
                // 5 become 1, 2, 8, 7, giving two left and two right.
                if (i < high) {
                    TempTriangle tmp = m_pTempList[i];
                    m_pTempList[i] = m_pTempList[high];
                    m_pTempList[high] = tmp;
                }
            }

            // create leaf nodes, if necessary
            int curLeftChild = 0;

            // empty node as right node - create leaf to make one child valid
            if (leftNumTrias > 0) {
                // The left leaf starts at the node's range start and takes leftNumTrias entries.
                curLeftChild = allocTreeNode();
                m_Tree[curLeftChild].axis = 3;
                m_Tree[curLeftChild].triaCount = leftNumTrias;
                m_Tree[curLeftChild].trias = m_Tree[nodeNum].trias;
            } else if (leftNumTrias == 0) {
                // With no left triangles the left plane is set 1000 units below the box, so the
                // traversal cases send rays only into the right child.
                newEntryBound = bbox.vmin[maxAxis] - 1000.0f;
            }

            // Shrinks the left box to the left triangles' real extent when that lies below the
            // split; the box is never widened past the split.
            if (newEntryBound < leftBBox.vmax[maxAxis])
                leftBBox.vmax[maxAxis] = newEntryBound;

            // empty node as left node - create leaf to make two children valid
            if (rightNumTrias > 0) {
                int tmpNode = allocTreeNode();
                m_Tree[tmpNode].axis = 3;
                m_Tree[tmpNode].triaCount = rightNumTrias;
                m_Tree[tmpNode].trias = m_Tree[nodeNum].trias + leftNumTrias;

                // With no left child, curLeftChild is set one below the right leaf so that leaf
                // still sits at leftChild + 1; the slot below belongs to another node and is kept
                // out of reach by the left plane set 1000 units below.
                if (leftNumTrias == 0)
                    curLeftChild = tmpNode - 1;
            } else if (rightNumTrias == 0) {
                // With no right triangles the right plane goes 1000 units above the box, so
                // traversal never enters the right slot.
                newExitBound = bbox.vmax[maxAxis] + 1000.0f;
            }

            if (newExitBound > rightBBox.vmin[maxAxis])
                rightBBox.vmin[maxAxis] = newExitBound;

            // create new node
            m_Tree[nodeNum].axis = maxAxis;
            m_Tree[nodeNum].leftChild = curLeftChild;
            m_Tree[nodeNum].splitPlanes[0] = newEntryBound;
            m_Tree[nodeNum].splitPlanes[1] = newExitBound;

            // Recursion uses the clipped child boxes, so each level splits a smaller box even when
            // every triangle landed on one side, and MAX_LEVEL ends such runs.
            if(leftNumTrias != 0)
                buildTreeSplit(curLeftChild, ref leftBBox, level + 1);
            if(rightNumTrias != 0)
                buildTreeSplit(curLeftChild + 1, ref rightBBox, level + 1);
        }

        /// <summary>
        /// Appends a fresh leaf node and returns its index, growing the capacity by a quarter, at
        /// least one, when the array is full: 8 becomes 10, and 1 becomes 2.
        /// </summary>
        private int allocTreeNode() {
            if (m_nAllocatedTreeNodeCount >= m_nTreeNodeCount) {
                m_nTreeNodeCount += Math.Max(m_nTreeNodeCount >> 2, 1);
                Array.Resize<TreeNode>(ref m_Tree, m_nTreeNodeCount);
            }
            m_Tree[m_nAllocatedTreeNodeCount] = new TreeNode(3);
            m_nAllocatedTreeNodeCount++;
            return m_nAllocatedTreeNodeCount - 1;
        }
    }
}
