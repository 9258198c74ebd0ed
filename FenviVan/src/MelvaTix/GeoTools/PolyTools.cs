/*
 * Offers two polygon helpers. One tests whether a 2D point lies on any edge of a polygon,
 * including the closing edge. The other removes duplicate and collinear points from a 3D polygon,
 * changing it in place.
 */
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace FenviVan.MelvaTix.GeoTools
{
    public class PolyTools
    {
#region Methoden
        /// <summary>
        /// Test der Point is on polygon edge
        /// </summary>
        /// <param name="ply">polygon</param>
        /// <param name="point">point</param>
        /// <returns></returns>
        public static bool Poly2IsPointOnBorder(Poly2 ply, Vector2 point)
        {
            // The last index pairs with index 0 so the closing edge is tested too. An empty
            // polygon returns false.
            for (int i = 0; i < ply.Points.Count; ++i)
            {
                if (i == (ply.Points.Count - 1))
                {
                    if (point.OnLineSegment(ply.Points[i], ply.Points[0]))
                        return true;
                }
                else
                {
                    if (point.OnLineSegment(ply.Points[i], ply.Points[i + 1]))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Polygon alle nohentige punkte (doppelte, colinneare)
        /// </summary>
        /// <param name="ply"></param>
        public static void RemoveUnnecessaryPoints(Poly3 ply, double tolDoublePts, double tolInLine)
        {
            List<Hlp> hlpL = new List<Hlp>();
            Vector3List delPoints = new Vector3List();

            int endInd = ply.Points.Count - 1;           // number of points
            // Polygons with fewer than three points are left unchanged.
            if (endInd < 2) // (simples path)
                return;

            for (int i = 0; i < ply.Points.Count; i++)       // approach BorderLine
            {
                int pnext = i + 1;                                  // choosing next point
                if (pnext > endInd) // if is last Border point 
                {
                    pnext = 0;
                }
                Hlp hlp = new Hlp(ply.Points[pnext] - ply.Points[i]);
                // When an edge is shorter than tolDoublePts, its end point is marked for deletion.
                // Longer edges are normalized to unit vectors so that their directions can be
                // compared.
                if (hlp.len < tolDoublePts)
                {
                    delPoints.Add(ply[pnext]);
                }
                else
                {
                    hlp.v3.x /= hlp.len;
                    hlp.v3.y /= hlp.len;
                    hlp.v3.z /= hlp.len;
                    hlpL.Add(hlp);
                }
            }

            // Once duplicates are removed, the list of unit edges is rebuilt from the remaining
            // points, so that entry i again matches the edge starting at point i.
            if (delPoints.Count > 0)
            {
                foreach (Vector3 v in delPoints)
                    ply.Points.Remove(v);
                endInd = ply.Points.Count - 1;
                delPoints.Clear();
                hlpL.Clear();

                for (int i = 0; i < ply.Points.Count; i++)       // approach BorderLine
                {
                    int pnext = i + 1;                                  // choosing next point
                    if (pnext > endInd) // if is last Border point 
                    {
                        pnext = 0;
                    }
                    Hlp hlp = new Hlp(ply.Points[pnext] - ply.Points[i]);
                    hlp.v3.x /= hlp.len;
                    hlp.v3.y /= hlp.len;
                    hlp.v3.z /= hlp.len;
                    hlpL.Add(hlp);
                }
            }
            for (int i = 0; i < ply.Points.Count; i++)       // approach BorderLine
            {
                int pnext = i + 1;                                  // choosing next point
                if (pnext > endInd) // if is last Border point 
                {
                    pnext = 0;
                }

                // When two consecutive unit edges match within tolInLine, the point they share is
                // collinear and is marked. For the points (0,0), (1,0), (2,0), (2,2), (0,2), the
                // edges around (1,0) both equal (1,0), so that point is removed.
                if (hlpL[i].v3.NearEqual(hlpL[pnext].v3, tolInLine))
                {
                    delPoints.Add(ply.Points[pnext]);
                }
            }
            foreach (Vector3 v in delPoints)
                ply.Points.Remove(v);
        }
#endregion
        #region Hilfsklasse
        /// <summary>
        /// Holds an edge vector and the length it had at construction. The vector is later
        /// normalized in place, while len keeps the original length.
        /// </summary>
        class Hlp
        {
            public Vector3 v3;
            public double len;
            public Hlp(Vector3 v)
            {
                v3 = v;
                len = v.Length;
            }
        }
#endregion
    }

}
