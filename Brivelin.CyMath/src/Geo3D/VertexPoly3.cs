/*
 * Stores a list of vertices with a closed flag and a tag for a 3D polygon. The default constructor
 * starts an empty closed polygon, and the list constructor keeps the caller's list. The copy
 * constructor and Clone build a new list with a new Vertex3 per vertex, while the tag object is
 * shared.
 */
using System;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// A 3D polygon of vertices (points with normals and texture coordinates).
    /// </summary>
    [Serializable]
    public class VertexPoly3 : ICloneable
    {
        private Vertex3List points;

        public VertexPoly3()
        {
            points = new Vertex3List();
            Closed = true;
        }

        public VertexPoly3(Vertex3List points, bool closed)
        {
            // The list is shared, not copied, so later edits to it change this polygon too.
            this.points = points;
            Closed = closed;
        }

        public VertexPoly3(VertexPoly3 poly)
        {
            points = new Vertex3List();
            foreach (Vertex3 v in poly.points)
            {
                points.Add(new Vertex3(v));
            }
            Closed = poly.Closed;
            Tag = poly.Tag;
        }

        public Vertex3List Points
        {
            get { return points; }
        }

        public int PointCount
        {
            get { return points.Count; }
        }

        public bool Closed { get; set; }

        public object Tag { get; set; }

        public object Clone()
        {
            return new VertexPoly3(this);
        }
    }
}
