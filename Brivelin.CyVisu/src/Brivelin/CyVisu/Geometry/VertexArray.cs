using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Geometry
{
    /// <summary>
    /// class VertexArray
    /// </summary>
    public class VertexArray
    {
        private float[] _vertices = null;
        private float[] _normals = null;
        private float[] _texcoords = null;
        private int _vertexCount = 0;
        private int _reserved = 0;

        /// <summary>
        /// clones the vertex array
        /// </summary>
        /// <returns></returns>
        public VertexArray Clone()
        {
            VertexArray clone = new VertexArray();
            if(_vertices != null)
                clone._vertices = (float[])_vertices.Clone();
            if(_normals != null)
                clone._normals = (float[])_normals.Clone();
            if(_texcoords != null)
                clone._texcoords = (float[])_texcoords.Clone();
            clone._vertexCount = _vertexCount;
            clone._reserved = _reserved;
            return clone;
        }

        /// <summary>
        /// Gets an item at the specified index
        /// </summary>
        public Vertex GetItem(int index)
        {
            // No bounds check against Count; indices between Count and the capacity return stale
            // or zero data.
            Vertex retVal;
            retVal.x = _vertices[index*3];
            retVal.y = _vertices[index*3+1];
            retVal.z = _vertices[index*3+2];
            retVal.nx = _normals[index*3];
            retVal.ny = _normals[index*3+1];
            retVal.nz = _normals[index*3+2];
            retVal.u = _texcoords[index*2];
            retVal.v = _texcoords[index*2+1];
            return retVal;
        }
        /// <summary>
        /// Sets an item at the specified index
        /// </summary>
        public void PutItem(int index, ref Vertex vtx)
        {
            // update position
            _vertices[index*3] = (float)vtx.x;
            _vertices[index*3+1] = (float)vtx.y;
            _vertices[index*3+2] = (float)vtx.z;
            // update normal
            _normals[index*3] = (float)vtx.nx;
            _normals[index*3+1] = (float)vtx.ny;
            _normals[index*3+2] = (float)vtx.nz;
            // update texture coordinates
            _texcoords[index*2] = (float)vtx.u;
            _texcoords[index*2+1] = (float)vtx.v;
        }

        /// <summary>
        /// resizes the array buffer to the given amount of vertices
        /// </summary>
        /// <param name="count">count in items</param>
        private void ResizeBuffer(int count)
        {
            // Capacity 0 allocates new arrays without copying anything; count 0 releases
            // everything.
            if(count == _reserved)
                return;
            if(_reserved == 0)
            {
                _vertices = new float[count*3];
                _normals = new float[count*3];
                _texcoords = new float[count*2];
                _reserved = count;
                return;
            }
            if(count == 0)
            {
                Clear();
                return;
            }

            float[] newVertices = new float[count*3];
            float[] newNormals = new float[count*3];
            float[] newTexCoords = new float[count*2];
            
            // copy old items only if new array bigger than old
            if(_vertexCount > 0)
            {
                // When shrinking, the vertices beyond the new capacity are discarded and Count is
                // reduced.
                if(_vertexCount <= count)
                {
                    System.Array.Copy(_vertices,newVertices, _vertexCount * 3);
                    System.Array.Copy(_normals,newNormals, _vertexCount * 3);
                    System.Array.Copy(_texcoords,newTexCoords, _vertexCount * 2);
                }
                // otherwise copy as much as we can and set the amount of vertices to
                // the new size
                else
                {
                    System.Array.Copy(_vertices,newVertices, count * 3);
                    System.Array.Copy(_normals,newNormals, count * 3);
                    System.Array.Copy(_texcoords,newTexCoords, count * 2);
                    
                    _vertexCount = count;
                }
            }
            
            _vertices = newVertices;
            _normals = newNormals;
            _texcoords = newTexCoords;
            
            _reserved = count;
        }
        /// <summary>
        /// resizes array buffer automatically
        /// </summary>
        private void AutoResizeBuffer()
        {
            int newSize = 0;
            // Growth: +64 up to 256, then +256 steps up to 1024, then +25%. Example: 1280 grows to
            // 1600.
            if(_reserved > 1024)
                newSize = _reserved/4;
            else
                if(_reserved > 256)
                    newSize = 256;
                else
                    newSize = 64;
            ResizeBuffer(_reserved+newSize);
        }
        
        /// <summary>
        /// Gets the number of vertices
        /// </summary>
        public int Count
        {
            get { return _vertexCount; }
        }

        /// <summary>
        /// adds a vertex to the array
        /// </summary>
        /// <param name="vtx">vertex to add</param>
        /// <returns>index of vertex</returns>
        public int Add(ref Vertex vtx)
        {
            if(_vertexCount == _reserved)
                AutoResizeBuffer();
            PutItem(_vertexCount, ref vtx);
            _vertexCount++;
            return (_vertexCount-1);
        }

        /// <summary>
        /// inserts vertex into array
        /// </summary>
        /// <param name="idx">index of new vertex</param>
        /// <param name="vtx">new vertex</param>
        public void Insert(int idx, ref Vertex vtx)
        {
            if(idx < 0 || idx > _vertexCount)
                throw new BaseArgumentOutOfRangeException("idx");

            if(_vertexCount >= _reserved)
                AutoResizeBuffer();

            // move
            if(idx < _vertexCount)
            {
                // Array.Copy handles overlapping ranges within one array correctly, so the shift
                // to the right loses nothing.
                System.Array.Copy(_vertices,idx*3,_vertices,(idx+1)*3,(_vertexCount-idx)*3);
                System.Array.Copy(_normals,idx*3,_normals,(idx+1)*3,(_vertexCount-idx)*3);
                System.Array.Copy(_texcoords,idx*2,_texcoords,(idx+1)*2,(_vertexCount-idx)*2);
            }
            PutItem(idx, ref vtx);
            _vertexCount++;
        }

        /// <summary>
        /// removes all vertices but doesn't free memory
        /// </summary>
        public void Reset()
        {
            // Keeps the capacity, so a refill needs no new arrays.
            _vertexCount = 0;
        }
        /// <summary>
        /// clears the array
        /// </summary>
        public void Clear()
        {
            _vertices = null;
            _normals = null;
            _texcoords = null;
            _reserved = 0;
            _vertexCount = 0;
        }

        
        /// <summary>
        /// The same order as Vertex.CompareTo: position, texture, normal, each with tolerance Eps0.
        /// </summary>
        private int Compare(int idx1, int idx2)
        {
            double dx;
            // compare position
            for(int i = 0; i < 3; i++)
            {
                dx = _vertices[idx1*3+i] - _vertices[idx2*3+i];
                if (dx < -Vertex.Eps0)
                    return -1;
                else if (dx > Vertex.Eps0)
                    return 1;
            }
            // compare texture coordinates
            for(int i = 0; i < 2; i++)
            {
                dx = _texcoords[idx1*2+i] - _texcoords[idx2*2+i];
                if (dx < -Vertex.Eps0)
                    return -1;
                else if (dx > Vertex.Eps0)
                    return 1;
            }
            // compare normal
            for(int i = 0; i < 3; i++)
            {
                dx = _normals[idx1*3+i] - _normals[idx2*3+i];
                if (dx < -Vertex.Eps0)
                    return -1;
                else if (dx > Vertex.Eps0)
                    return 1;
            }
            return 0;
        }
        
        /// <summary>
        /// vertex compare function
        /// </summary>
        private int Compare(int idx1, ref Vertex vtx)
        {
            double dx;
            // compare position
            dx = _vertices[idx1*3+0] - vtx.x;
            if (dx < -Vertex.Eps0)
                return -1;
            else if (dx > Vertex.Eps0)
                return 1;
            dx = _vertices[idx1*3+1] - vtx.y;
            if (dx < -Vertex.Eps0)
                return -1;
            else if (dx > Vertex.Eps0)
                return 1;
            dx = _vertices[idx1*3+2] - vtx.z;
            if (dx < -Vertex.Eps0)
                return -1;
            else if (dx > Vertex.Eps0)
                return 1;
            // compare texture coordinates
            dx = _texcoords[idx1*2+0] - vtx.u;
            if (dx < -Vertex.Eps0)
                return -1;
            else if (dx > Vertex.Eps0)
                return 1;
            dx = _texcoords[idx1*2+1] - vtx.v;
            if (dx < -Vertex.Eps0)
                return -1;
            else if (dx > Vertex.Eps0)
                return 1;
            // compare normal
            dx = _normals[idx1*3+0] - vtx.nx;
            if (dx < -Vertex.Eps0)
                return -1;
            else if (dx > Vertex.Eps0)
                return 1;
            dx = _normals[idx1*3+1] - vtx.ny;
            if (dx < -Vertex.Eps0)
                return -1;
            else if (dx > Vertex.Eps0)
                return 1;
            dx = _normals[idx1*3+2] - vtx.nz;
            if (dx < -Vertex.Eps0)
                return -1;
            else if (dx > Vertex.Eps0)
                return 1;
            return 0;
        }
        
        /// <summary>
        /// sorts the vertices recursively using quick sort
        /// </summary>
        /// <param name="start">start index</param>
        /// <param name="end">end index</param>
        private void qSort(int start, int end)
        {
            int l = start, r = end;
            // Pivot copied by value from the middle, because the swaps overwrite its slot.
            Vertex element = GetItem((start+end)/2);
            do
            {
                // The pivot stops both scans, so l and r do not leave the range.
                while(Compare(l, ref element) < 0)
                    l++;
                while(Compare(r, ref element) > 0)
                    r--;
                if(l <= r)
                {
                    // swap elements
                    Vertex el1 = GetItem(l), el2 = GetItem(r);
                    PutItem(l, ref el2);
                    PutItem(r, ref el1);
                    l++; r--;
                }
            } while(l <= r);
            if(start < r)
                qSort(start, r);
            if(l < end)
                qSort(l, end);
        }
        /// <summary>
        /// sorts the vertex array
        /// </summary>
        public void Sort()
        {
            if(_vertexCount > 1)
                qSort(0, _vertexCount-1);
        }

        /// <summary>
        /// gets the index of vertex
        /// </summary>
        public int IndexOf(ref Vertex vtx, double eps0)
        {
            // Linear search; returns the first match within eps0 in all eight components, or -1.
            for(int i = 0; i < _vertexCount; i++)
            {
                if (!(  _vertices[i*3]+eps0 < vtx.x ||vtx.x+eps0 < _vertices[i*3] ||
                        _vertices[i*3+1]+eps0 < vtx.y || vtx.y+eps0 < _vertices[i*3+1] ||
                        _vertices[i*3+2]+eps0 < vtx.z || vtx.z+eps0 < _vertices[i*3+2] ||
                        _normals[i*3]+eps0 < vtx.nx || vtx.nx+eps0 < _normals[i*3] ||
                        _normals[i*3+1]+eps0 < vtx.ny || vtx.ny+eps0 < _normals[i*3+1] ||
                        _normals[i*3+2]+eps0 < vtx.nz || vtx.nz+eps0 < _normals[i*3+2] ||
                        _texcoords[i*2]+eps0 < vtx.u || vtx.u+eps0 < _texcoords[i*2] ||
                        _texcoords[i*2+1]+eps0 < vtx.v || vtx.v+eps0 < _texcoords[i*2+1] ))
                return i;
            }
            return -1;
        }
        /// <summary>
        /// gets the index of vertex position
        /// </summary>
        public int IndexOf(Vector3 vtx, double eps0)
        {
            for(int i = 0; i < _vertexCount; i++)
            {
                if (!(  _vertices[i*3]+eps0 < vtx.x ||vtx.x+eps0 < _vertices[i*3] ||
                    _vertices[i*3+1]+eps0 < vtx.y || vtx.y+eps0 < _vertices[i*3+1] ||
                    _vertices[i*3+2]+eps0 < vtx.z || vtx.z+eps0 < _vertices[i*3+2]))
                return i;
            }
            return -1;
        }

        /// <summary>
        /// get index of vertex in a sorted array (binary search)
        /// </summary>
        /// <param name="vtx">the vertex to look for</param>
        /// <returns>the index, otherwise ~index of next smaller element</returns>
        public int IndexOfSorted(ref Vertex vtx)
        {
            // Lower-bound search; with an empty array ~0 is returned without reading any
            // element. Requires an array sorted with Compare.
            int low = 0, high = _vertexCount;
            while(low < high)
            {
                int mid = (low+high) >> 1;
                int cmp = Compare(mid, ref vtx);
                if(cmp >= 0)
                    high = mid;
                else
                    low = mid+1;
            }
            if(low < _vertexCount && Compare(low, ref vtx) == 0)
                return low;
            else // not found
                return ~low;
        }
        /// <summary>
        /// gets the index of vertex position in a sorted array (binary search)
        /// </summary>
        /// <param name="vtx">the vertex to look for</param>
        /// <returns>the index, otherwise ~index of next smaller element</returns>
        public int IndexOfSorted(Vector3 vtx, double eps0)
        {
            // Compares position only, so the array must be sorted by position; with equal
            // positions any of them can be found.
            int low = 0, high = _vertexCount-1;
            while(low <= high)
            {
                int mid = (low + high) >> 1;
                Vertex v = GetItem(mid);
                int cmp = v.CompareTo(vtx,eps0);
                if(cmp == 0)
                    return mid;
                else if(cmp < 0)
                    low = mid + 1;
                else // cmp > 0
                    high = mid - 1;
            }
            return ~low;
        }

        /// <summary>
        /// removes double entries assuming that the array is sorted
        /// </summary>
        public void UniqueSorted()
        {
            // Sorting is a precondition: only runs of consecutive equal vertices are collapsed,
            // each to its first element.
            VertexArray loadArray = new VertexArray();
            for(int i = 0; i < _vertexCount; i++)
            {
                // add the vertex to the load array
                Vertex vtx = GetItem(i);
                loadArray.Add(ref vtx);
                // advance the index of this array if necessary
                for(int j = i+1; j < _vertexCount; j++)
                {
                    // Compared against the first of the run, not the neighbor; a chain of slowly
                    // drifting values is therefore split after Eps0.
                    if(Compare(i,j) != 0)
                        break;
                    i++;
                }
            }
            // clear the own array and assign loaded one
            Clear();
            // The new arrays take ownership; the capacity is that of the reloaded array.
            this._vertices = loadArray._vertices;
            this._normals = loadArray._normals;
            this._texcoords = loadArray._texcoords;
            this._vertexCount = loadArray._vertexCount;
            this._reserved = loadArray._reserved;
        }

        /// <summary>
        /// Gets the nearest vertex to the specified position
        /// </summary>
        /// <param name="vtx">a position</param>
        /// <returns>index of nearest vertex or -1 if non was found</returns>
        public int NearestVertex(Vector3 vtx)
        {
            double dist, vx, vy, vz, pos;
            int retVal = -1;
            // Squared distances are compared; returns -1 only for an empty array.
            dist = 1e30;
            for(int i = 0; i < _vertexCount; i++)
            {
                vx = vtx.x - _vertices[i*3];
                vy = vtx.y - _vertices[i*3+1];
                vz = vtx.z - _vertices[i*3+2];
                pos = vx*vx+vy*vy+vz*vz;
                if(pos < dist)
                {
                    retVal = i;
                    dist = pos;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the vertices array
        /// </summary>
        public float[] Vertices
        {
            // Returns the internal array, which can be larger than Count*3 and is null after
            // Clear.
            get { return _vertices; }
        }
        /// <summary>
        /// Gets the normals array
        /// </summary>
        public float[] Normals
        {
            get { return _normals; }
        }
        /// <summary>
        /// Gets the texture coordinates array
        /// </summary>
        public float[] TexCoords
        {
            get { return _texcoords; }
        }
    }
}
