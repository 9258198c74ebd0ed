/*
 * Groups the vertex polygon contours of one shape with a tag. The copy constructor and Clone
 * rebuild the list, copying each contour through the VertexPoly3 copy constructor. As a result,
 * contours and their vertex lists are not shared with the source, while the tag object is.
 */
using System;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// A 3D vertex polygon with holes: the first contour is the outline, the others are holes.
    /// </summary>
    [Serializable]
    public class VertexPoly3Ex : ICloneable
    {
        private VertexPoly3List contours;

        public VertexPoly3Ex()
        {
            contours = new VertexPoly3List();
        }

        public VertexPoly3Ex(VertexPoly3Ex poly)
        {
            contours = new VertexPoly3List();
            foreach (VertexPoly3 contour in poly.contours)
            {
                contours.Add(new VertexPoly3(contour));
            }
            Tag = poly.Tag;
        }

        public VertexPoly3List Contours
        {
            get { return contours; }
        }

        public int ContourCount
        {
            get { return contours.Count; }
        }

        public object Tag { get; set; }

        public object Clone()
        {
            return new VertexPoly3Ex(this);
        }
    }
}
