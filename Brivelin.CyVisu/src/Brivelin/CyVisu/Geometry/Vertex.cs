using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Geometry
{
    /// <summary>
    /// struct Vertex
    /// </summary>
    public struct Vertex
    {
        /// <summary>
        /// the epsilon for the vertex comparison
        /// </summary>
        public const double Eps0 = 1e-5;

        /// <summary>
        /// the vertices position x-component
        /// </summary>
        public double x;
        /// <summary>
        /// the vertices position y-component
        /// </summary>
        public double y;
        /// <summary>
        /// the vertices position z-component
        /// </summary>
        public double z;
        /// <summary>
        /// the vertices normal x-component
        /// </summary>
        public double nx;
        /// <summary>
        /// the vertices normal y-component
        /// </summary>
        public double ny;
        /// <summary>
        /// the vertices normal z-component
        /// </summary>
        public double nz;
        /// <summary>
        /// the vertices texture u-component
        /// </summary>
        public double u;
        /// <summary>
        /// the vertices texture v-component
        /// </summary>
        public double v;

        /// <summary>
        /// checks if the normal is valid
        /// </summary>
        public bool ValidNormal
        {
            get
            {
                // A normal counts as valid if its length is not zero; no normalization is
                // required.
                double nL = Math.Sqrt(nx*nx + ny*ny + nz*nz);
                return (nL > Double.Epsilon);
            }
        }

        /// <summary>
        /// sets the normal
        /// </summary>
        /// <param name="newX">new x value</param>
        /// <param name="newY">new y value</param>
        /// <param name="newZ">new z value</param>
        public void SetNormal(float newX, float newY, float newZ)
        {
            // The floats are stored as doubles and normalized; a zero normal stays unchanged at
            // zero.
            nx = newX;
            ny = newY;
            nz = newZ;
            double nL = Math.Sqrt(nx*nx + ny*ny + nz*nz);
            if(nL > Double.Epsilon)
            {
                nx /= nL;
                ny /= nL;
                nz /= nL;
            }
        }
        /// <summary>
        /// compares vertices
        /// </summary>
        /// <param name="vtx">the vertex to compare to</param>
        /// <param name="eps0">epsilon</param>
        /// <returns>if smaller -1, if greater 1, if equal 0</returns>
        public int CompareTo(ref Vertex vtx, double eps0)
        {
            // Lexicographic order with tolerance: position, then texture, then normal. Values
            // within eps0 count as equal, so this equality is not transitive (0 ≈ 0.8e-5 ≈ 1.6e-5,
            // but 0 differs from 1.6e-5).
            if(x + eps0 < vtx.x)
                return -1;
            if(vtx.x + eps0 < x)
                return 1;
            if(y + eps0 < vtx.y)
                return -1;
            if(vtx.y + eps0 < y)
                return 1;
            if(z + eps0 < vtx.z)
                return -1;
            if(vtx.z + eps0 < z)
                return 1;
            if(u + eps0 < vtx.u)
                return -1;
            if(vtx.u + eps0 < u)
                return 1;
            if(v + eps0 < vtx.v)
                return -1;
            if(vtx.v + eps0 < v)
                return 1;
            if(nx + eps0 < vtx.nx)
                return -1;
            if(vtx.nx + eps0 < nx)
                return 1;
            if(ny + eps0 < vtx.ny)
                return -1;
            if(vtx.ny + eps0 < ny)
                return 1;
            if(nz + eps0 < vtx.nz)
                return -1;
            if(vtx.nz + eps0 < nz)
                return 1;
            return 0;
        }
        /// <summary>
        /// compares only the positions of vertices
        /// </summary>
        /// <param name="pos">the position to compare to</param>
        /// <param name="eps0">the epsilon</param>
        /// <returns>if smaller -1, if greater 1, if equal 0</returns>
        public int CompareTo(Vector3 pos, double eps0)
        {
            if(x + eps0 < pos.x)
                return -1;
            if(pos.x + eps0 < x)
                return 1;
            if(y + eps0 < pos.y)
                return -1;
            if(pos.y + eps0 < y)
                return 1;
            if(z + eps0 < pos.z)
                return -1;
            if(pos.z + eps0 < z)
                return 1;
            return 0;
        }
        /// <summary>
        /// transforms the vertex
        /// </summary>
        /// <param name="trans">the transformation to apply</param>
        /// <param name="texTrans">the texture transformation to apply</param>
        public void Transform(Transform3D trans, Matrix4 texTrans)
        {
            if(trans == null)
                throw new BaseArgumentNullException("Vertex.Transform(ITransform)");

            Matrix4 m = trans.Matrix;
            Matrix4 im = trans.InverseMatrix;

            // transform the vertex position
            double newX = x * m[0,0] + y * m[1,0] + z * m[2,0] + 1.0 * m[3,0];
            double newY = x * m[0,1] + y * m[1,1] + z * m[2,1] + 1.0 * m[3,1];
            double newZ = x * m[0,2] + y * m[1,2] + z * m[2,2] + 1.0 * m[3,2];
            double newW = x * m[0,3] + y * m[1,3] + z * m[2,3] + 1.0 * m[3,3];
            
            x = newX / newW;
            y = newY / newW;
            z = newZ / newW;

            // transform the normal
            // use the inverse transpose of the transformation
            newX = nx * im[0,0] + ny * im[0,1] + nz * im[0,2];
            newY = nx * im[1,0] + ny * im[1,1] + nz * im[1,2];
            newZ = nx * im[2,0] + ny * im[2,1] + nz * im[2,2];

            double len = Math.Sqrt(newX*newX + newY*newY + newZ*newZ);
            // A normal that degenerates to zero length keeps its old value.
            if(len > Double.Epsilon)
            {
                nx = newX / len;
                ny = newY / len;
                nz = newZ / len;
            }

            // transform texture coordinates
            if(texTrans != null)
            {
                m = texTrans;
                // u and v are treated as a point with z = 1, so row 2 and row 3 of the matrix both
                // go into the result.
                newX = u * m[0,0] + v * m[1,0] + 1.0 * m[2,0] + 1.0 * m[3,0];
                newY = u * m[0,1] + v * m[1,1] + 1.0 * m[2,1] + 1.0 * m[3,1];
                newW = u * m[0,3] + v * m[1,3] + 1.0 * m[2,3] + 1.0 * m[3,3];
                
                u = newX / newW;
                v = newY / newW;
            }
        }
        /// <summary>
        /// tranforms the vertex
        /// </summary>
        /// <param name="trans">the transformation to apply</param>
        /// <param name="invTrans">the inversete of the trans matrix for normal transformations</param>
        /// <param name="texTrans">the texture transformation to apply</param>
        public void Transform(Matrix4 trans, Matrix4 invTrans, Matrix4 texTrans)
        {
            // transform the vertex position
            double newX = x * trans[0,0] + y * trans[1,0] + z * trans[2,0] + 1.0 * trans[3,0];
            double newY = x * trans[0,1] + y * trans[1,1] + z * trans[2,1] + 1.0 * trans[3,1];
            double newZ = x * trans[0,2] + y * trans[1,2] + z * trans[2,2] + 1.0 * trans[3,2];
            double newW = x * trans[0,3] + y * trans[1,3] + z * trans[2,3] + 1.0 * trans[3,3];
            
            x = newX / newW;
            y = newY / newW;
            z = newZ / newW;

            // transform the normal
            // use the inverse transpose of the transformation
            newX = nx * invTrans[0,0] + ny * invTrans[0,1] + nz * invTrans[0,2];
            newY = nx * invTrans[1,0] + ny * invTrans[1,1] + nz * invTrans[1,2];
            newZ = nx * invTrans[2,0] + ny * invTrans[2,1] + nz * invTrans[2,2];

            double len = Math.Sqrt(newX*newX + newY*newY + newZ*newZ);
            if(len > Double.Epsilon)
            {
                nx = newX / len;
                ny = newY / len;
                nz = newZ / len;
            }

            // transform texture coordinates
            if(texTrans != null)
            {
                newX = u * texTrans[0,0] + v * texTrans[1,0] + 1.0 * texTrans[2,0] + 1.0 * texTrans[3,0];
                newY = u * texTrans[0,1] + v * texTrans[1,1] + 1.0 * texTrans[2,1] + 1.0 * texTrans[3,1];
                newW = u * texTrans[0,3] + v * texTrans[1,3] + 1.0 * texTrans[2,3] + 1.0 * texTrans[3,3];
                
                u = newX / newW;
                v = newY / newW;
            }
        }
        /// <summary>
        /// gets the hashcode
        /// </summary>
        public override int GetHashCode()
        {
            // == applies a tolerance that is not transitive, so no value-based hash can agree
            // with it; all vertices share one hash so that equal vertices hash equally.
            return 0;
        }
        /// <summary>
        /// checks if object equals this instance
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is Vertex)
            {
                Vertex o = (Vertex)obj;
                return (CompareTo(ref o, Eps0) == 0);
            }
            return false;
        }
        /// <summary>
        /// operator equals
        /// </summary>
        public static bool operator == (Vertex vl, Vertex vr)
        {
            return (vl.CompareTo(ref vr, Eps0) == 0);
        }
        /// <summary>
        /// operatory not equals
        /// </summary>
        public static bool operator != (Vertex vl, Vertex vr)
        {
            return (vl.CompareTo(ref vr, Eps0) != 0);
        }
    }
}
