/*
 * Turns a set of 2D segments into connected polylines. CreateCoordIndexes puts both ends of each
 * segment into planeCoords, shifted by the parent's coordOrigin, and stores the segment as an edge
 * in indexes. The sorting passes order the points by x and then y, snap near-equal coordinates and
 * merge coincident points, so segments that touch within coarseTolerance share one index.
 * FindPolyLines builds a sorted adjacency table from the edges, and FindHidden walks that table,
 * using up each edge it follows and folding straight steps in the same direction into one. The
 * resulting hPolyLine objects keep the coordOrigin shift and carry the tag of their start point.
 */
using System;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.HiddenLine;

using HiddenLineCore;

namespace Brivelin.CyMath.HiddenLine
{
    // Nested in HiddenLineParts, the hidden-line engine's internal classes used by HiddenLine.
    partial class HiddenLineParts
    {
    ///<summary>
    /// Complex of something - lines, or planes, or ...
    ///</summary>
    internal class CComplex
    {
        /// <summary>
        /// Supplies the tolerance, coarseTolerance and coordOrigin values used by the methods
        /// below.
        /// </summary>
        private HiddenLine parent;
        /// <summary>
        /// Input segments; each one adds two points and one edge in CreateCoordIndexes, and its tag
        /// goes with both endpoints.
        /// </summary>
        public CListSegment segs;

        /// <summary>
        /// Endpoint coordinates. After SortHiddenPlaneCoords they are ordered by x then y, snapped,
        /// and free of duplicates.
        /// </summary>
        private Vector2List planeCoords;
        /// <summary>
        /// Edges as index pairs into planeCoords, renumbered after each reordering so they keep
        /// naming the same points.
        /// </summary>
        private CListEdge indexes;

        // constructors -------------------------------------
        public CComplex(HiddenLine parent)
        {
            this.parent = parent;
            segs = new CListSegment(10);
        }

        #region spocet pruseciku na stejne pseudosouradnici

        //---------------------------------------------------
        private bool SortHiddenPlaneCoords(out int[] pOrderBack, out IntegerList pXchanges)
        {
            // Shell-sorts planeCoords by x in place. pOrderBack gives the new position of each
            // original index, and pXchanges holds the start index of each x group followed by cnt.
            // With no points it returns false and leaves both outputs null.
            pOrderBack = null;
            pXchanges = null;
            int cnt = planeCoords.Count;
            if (cnt < 1)
                return false;

            pOrderBack = new int[cnt];
            pXchanges = new IntegerList(10);

            int i, j, k;
            // Scratch entry for swaps; entries trade values through CopyValuesFrom rather than
            // swapping references.
            SortEngineForXCoords sort0 = new SortEngineForXCoords(new Vector2(), 0);
            SortEngineForXCoords[] sortList = new SortEngineForXCoords[cnt];
            for (i = 0; i < cnt; i++)
            {
                // Each entry keeps its original index n, so the position map can be built after
                // sorting.
                sortList[i] = new SortEngineForXCoords(planeCoords[i], i);
            }
            // setrideni
            for (k = cnt / 2; k > 0; k /= 2)
            {
                // Gaps run cnt/2, cnt/4, down to 1, and each pass is an insertion sort over
                // elements k apart; the final pass with gap 1 leaves the entries ordered by x.
                for (i = k; i < cnt; i++)
                {
                    for (j = i - k; j >= 0 && sortList[j].p.x > sortList[j + k].p.x; j -= k)
                    {
                        sort0.CopyValuesFrom(sortList[j]);
                        sortList[j].CopyValuesFrom(sortList[j + k]);
                        sortList[j + k].CopyValuesFrom(sort0);
                    }
                }
            }
            // prerazeni podle souradnice x + setrizeni puvodniho vektoru
            Vector2 vCompare = new Vector2(sortList[0].p);
            j = 0;
            // The boundaries start with 0 and end with cnt, so each adjacent pair is a half-open
            // range [start, end) holding one x group.
            pXchanges.Add(0);
            for (i = 0; i < cnt; i++)
            {
                planeCoords[i].CopyValuesFrom(sortList[i].p);
                // Maps original index to sorted position; the edges are renumbered with it.
                pOrderBack[sortList[i].n] = i;
                // Groups are compared with the group's first point, not the previous point, so a
                // chain of small steps cannot drift past coarseTolerance.
                if (Math.Abs(vCompare.x - sortList[i].p.x) > this.parent.coarseTolerance)
                {
                    vCompare.CopyValuesFrom(sortList[i].p);
                    pXchanges.Add(i);
                }
                // Every member of a group takes the group's first x. Example with coarseTolerance
                // 0.1 and sorted x values 0.0, 0.05, 0.08, 0.2: the first three become 0.0, 0.2
                // opens a new group at index 3, and pXchanges ends as 0, 3, 4.
                planeCoords[i].x = vCompare.x;
            }
            pXchanges.Add(cnt);
            sortList = null;
            return true;
        }
        //---------------------------------------------------
        private bool SortHiddenPlaneCoords2(int a, int b, ref Vector2List coord, ref int[] pOrderBack)
        {
            // Shell-sorts the range [a, b) by y and snaps y by the same group-first rule as the x
            // pass, but only inside that range. Results go to coord, which the caller passes as
            // planeCoords itself. pOrderBack changes only for positions in the range, and any
            // exception yields false.
            try
            {
                int cntCoords = b - a;
                // An empty range needs no work and counts as success.
                if (cntCoords < 1)
                    return true;
                int i, j, k;
                SortEngineForXCoords sort0 = new SortEngineForXCoords(new Vector2(), 0);
                SortEngineForXCoords[] sortList = new SortEngineForXCoords[cntCoords];
                for (i = 0; i < cntCoords; i++)
                {
                    // Here n is an offset inside the range, not a global index.
                    sortList[i] = new SortEngineForXCoords(planeCoords[a + i], i);
                }
                // setrideni
                for (k = cntCoords / 2; k > 0; k /= 2)
                {
                    for (i = k; i < cntCoords; i++)
                    {
                        for (j = i - k; j >= 0 && sortList[j].p.y > sortList[j + k].p.y; j -= k)
                        {
                            sort0.CopyValuesFrom(sortList[j]);
                            sortList[j].CopyValuesFrom(sortList[j + k]);
                            sortList[j + k].CopyValuesFrom(sort0);
                        }
                    }
                }
                // prerazeni podle souradnice y + setrizeni puvodniho vektoru
                Vector2 vCompare = new Vector2(sortList[0].p);
                j = 0;
                for (i = 0; i < cntCoords; i++)
                {
                    coord[a + i].CopyValuesFrom(sortList[i].p);
                    // Adding a turns the stored offset back into a global position.
                    pOrderBack[a + sortList[i].n] = a + i;
                    if (Math.Abs(vCompare.y - sortList[i].p.y) > this.parent.coarseTolerance)
                    {
                        vCompare.CopyValuesFrom(sortList[i].p);
                    }
                    // Because y is snapped only inside one x group, two points end up with
                    // identical coordinates only when both their x and their y fell into the same
                    // groups.
                    coord[a + i].y = vCompare.y;
                    pOrderBack[a + sortList[i].n] = a + i;
                }
                sortList = null;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Orders and merges the endpoints in three passes: sort by x, sort each x group by y, then
        /// collapse points whose snapped coordinates are equal. indexes is renumbered after each
        /// pass. Returns false when there are no points or a group sort fails.
        /// </summary>
        private bool SortHiddenPlaneCoords()
        {
            int[] pOrderBack = null;
            IntegerList pXchanges = null;
            if (!SortHiddenPlaneCoords(out pOrderBack, out pXchanges))
            {
                return false;
            }

            int i;
            CEdge cmp;
            // CEdge is a class, so changing cmp changes the edge held in indexes.
            for (i = 0; i < indexes.Count; i++)
            {
                cmp = indexes[i];
                cmp.n1 = pOrderBack[cmp.n1];
                cmp.n2 = pOrderBack[cmp.n2];
            }
            // From here pOrderBack maps x-sorted positions, and each group sort overwrites the
            // entries of its own range.
            for (i = 0; i < pOrderBack.Length; i++)
            {
                pOrderBack[i] = i;
            }

            for (i = 0; i < pXchanges.Count - 1; i++)
            {
                // pXchanges[i] and pXchanges[i + 1] bound one x group.
                if (!SortHiddenPlaneCoords2(pXchanges[i], pXchanges[i + 1], ref planeCoords, ref pOrderBack))
                {
                    return false;
                }
            }
            // Second renumbering, from x-sorted positions to final positions.
            for (i = 0; i < indexes.Count; i++)
            {
                cmp = indexes[i];
                cmp.n1 = pOrderBack[cmp.n1];
                cmp.n2 = pOrderBack[cmp.n2];
            }
            pXchanges = null;

            int c = 0;
            // pOrderBack is reused to map the sorted index to the merged index. Points equal in x
            // and y within coarseTolerance collapse into one point, and c counts the distinct points.
            pOrderBack[0] = 0;
            Vector2 vCompare = new Vector2(planeCoords[0]);
            Vector2List tempL = new Vector2List();
            tempL.Add(planeCoords[0]);
            for (i = 1; i < planeCoords.Count; i++)
            {
                // Snapping made coincident points exactly equal and the sorts placed them next to
                // each other, so comparing with the last kept point finds every duplicate.
                // Example: snapped points (0,0), (0,0), (0,1) map to 0, 0, 1, and tempL keeps two
                // points.
                if (Math.Abs(planeCoords[i].x - vCompare.x) > this.parent.coarseTolerance ||
                    Math.Abs(planeCoords[i].y - vCompare.y) > this.parent.coarseTolerance)
                {
                    tempL.Add(planeCoords[i]);
                    vCompare.CopyValuesFrom(planeCoords[i]);
                    c++;
                }
                pOrderBack[i] = c;
            }
            planeCoords = tempL;

            //---------------
            CListEdge _tempIndexes = new CListEdge(10);
            int v1, v2;
            foreach (CEdge temp in indexes)
            {
                v1 = pOrderBack[temp.n1];
                v2 = pOrderBack[temp.n2];
                // An edge whose two ends merged into one point is dropped, and the rest are stored
                // with the smaller index first. Duplicate edges survive here; FindPolyLines
                // filters them when it builds its adjacency rows.
                if (v1 != v2)
                {
                    if (v1 > v2)
                    {
                        _tempIndexes.Add(new CEdge(v2, v1));
                    }
                    else
                    {
                        _tempIndexes.Add(new CEdge(v1, v2));
                    }
                }
            }
            indexes = _tempIndexes;
            return true;
        }
        #endregion

        #region vyhledani vsech segmentu v komplexu
        //-------------------------------------------
        internal bool CreateCoordIndexes()
        {
            planeCoords = new Vector2List();
            indexes = new CListEdge(10);
            foreach (CSegment temp in segs)
            {
                // Both endpoints take the segment's tag, so a polyline can later report the tag of
                // its start point.
                planeCoords.Add(new Vector2(temp.p1.x + parent.coordOrigin.x, temp.p1.y + parent.coordOrigin.y, temp.tag));
                planeCoords.Add(new Vector2(temp.p2.x + parent.coordOrigin.x, temp.p2.y + parent.coordOrigin.y, temp.tag));
                // The two points just added form this segment's edge.
                indexes.Add(new CEdge(planeCoords.Count - 2, planeCoords.Count - 1));
            }
            return SortHiddenPlaneCoords();
        }
        #endregion  END vyhledani vsech segmentu v komplexu

        #region funkce pro vyhledani viditelnych primek
        // seradi koncove body segmentu podle smeru
        private void FindHidden(int aa, int ic, ref int[][] d, ref int[] c, ref int pocetNd, ref int[] pODn)
        {
            // Extends the path in pODn, whose length is pocetNd, by the edge from aa to ic. It
            // then removes that edge from both adjacency rows in d, whose lengths are in c, and
            // continues from ic along its lowest remaining neighbour until it reaches a point with
            // no edges left. Recursion depth grows with the length of the walk.
            Vector2 a, b;
            double rw;
            double sb;
            int i, j, k;

            if (pocetNd == 0)
            {
                // A new path starts with both ends of its first edge.
                pODn[pocetNd++] = aa;
                pODn[pocetNd++] = ic;
            }
            else
            {
                a = planeCoords[pODn[pocetNd - 1]] - planeCoords[pODn[pocetNd - 2]];
                // Directions are divided by their L1 length |x| + |y|, so the tests below do not
                // depend on segment length.
                rw = Math.Abs(a.x) + Math.Abs(a.y);
                a /= rw;

                b = planeCoords[ic] - planeCoords[pODn[pocetNd - 1]];
                sb = Math.Abs(b.x) + Math.Abs(b.y);
                b /= sb;
                // A nearly zero cross product and a positive dot product mean ic continues
                // straight on, so it replaces the middle point instead of being added after it.
                // Example: path (0,0), (1,0) with ic at (2,0) gives a = b = (1,0), cross 0 and dot
                // 1, so the path becomes (0,0), (2,0); ic at (1,1) gives cross 1 and is appended.
                if (Math.Abs(a.x * b.y - a.y * b.x) <= this.parent.tolerance && a.x * b.x + a.y * b.y > this.parent.tolerance)
                {
                    pODn[pocetNd - 1] = ic;
                }
                else
                {
                    pODn[pocetNd++] = ic;
                }
            }

            // Removing ic from the row of aa shifts the later entries left, so the row stays
            // sorted.
            for (i = 0; i < c[aa]; i++)
            {
                if (d[aa][i] == ic)
                {
                    for (j = i; j < c[aa]; j++)
                    {
                        // The wrap-around only fills slot c[aa] - 1, which lies outside the row
                        // once the count drops.
                        k = (j + 1) % c[aa];
                        d[aa][j] = d[aa][k];
                    }
                    break;
                }
            }
            c[aa]--;

            for (i = 0; i < c[ic]; i++)
            {
                if (d[ic][i] == aa)
                {
                    for (j = i; j < c[ic]; j++)
                    {
                        k = (j + 1) % c[ic];
                        d[ic][j] = d[ic][k];
                    }
                    break;
                }
            }
            c[ic]--;

            // The walk goes on only while ic has unused edges; otherwise the path ends at ic.
            if (c[ic] > 0)
            {
                FindHidden(ic, d[ic][0], ref d, ref c, ref pocetNd, ref pODn);
            }
        }

        public Poly2List FindPolyLines()
        {
            try
            {
                // Sorting and merging must run first, so that edge indexes refer to merged points.
                if (!this.CreateCoordIndexes())
                    return null;
                int[] c = new int[planeCoords.Count];

                // zhustovani, sejmuti prebytecnych indexu bodu
                // a take serazeni indexu podle vzestupnych velikosti
                int i = 0;
                // This pass only counts edge ends per point, duplicates included, to size the
                // adjacency rows.
                foreach (CEdge temp in indexes)
                {
                    // urceni na kolik casti je rozdelena primka, v prusecicich bodech
                    c[temp.n1]++;
                    c[temp.n2]++;
                }

                // Starting at 1 gives every row room for at least one entry.
                int maxp = 1;
                for (i = 0; i < c.Length; i++)
                {
                    maxp = Math.Max(maxp, c[i]);
                }

                int[][] d = new int[planeCoords.Count][];
                for (i = 0; i < planeCoords.Count; i++)
                {
                    d[i] = new int[maxp];
                    // Counts are reset here and rebuilt below as the number of distinct
                    // neighbours.
                    c[i] = 0;
                }

                i = 0;
                int j, k;
                int pozice, n1, n2;
                bool f;
                // Each edge inserts n2 into the row of n1 and n1 into the row of n2. Each row
                // stays ascending, and a neighbour already present is skipped, so a duplicate edge
                // counts once.
                for (; i < indexes.Count; i++)
                {
                    // pro kazdou dvojici indexu:
                    n1 = indexes[i].n1;
                    n2 = indexes[i].n2;
                    // prvni index
                    f = true;
                    // bod muze byt vstupni nebo koncovy
                    // zkouska, zda bod jso vstupni nebo koncovy - zde vstupni
                    for (j = 0; j < c[n1]; j++)
                    {
                        // pokud jiz v  poli je druhy index.. nesmi byt stejny
                        if (n2 == d[n1][j])
                        {
                            f = false;
                            break;
                        }
                        if (n2 < d[n1][j])
                        {
                            // vlozeni druheho indexu (bude s nejnizsi nebo stejnou hodnotou)
                            c[n1]++;
                            pozice = c[n1] - 1;
                            for (; pozice > j; pozice--)
                            {
                                d[n1][pozice] = d[n1][pozice - 1];
                            }
                            d[n1][j] = n2;
                            f = false;
                            break;
                        }
                    }
                    // n2 is larger than every stored neighbour, so it goes at the end of the row.
                    if (f)
                    {
                        d[n1][c[n1]++] = n2;
                    }
                    // druhy index
                    f = true;
                    // bod muze byt vstupni nebo koncovy
                    // zkouska, zda bod jso vstupni nebo koncovy - zde vstupni
                    for (j = 0; j < c[n2]; j++)
                    {
                        // pokud jiz v  poli je druhy index.. nesmi byt stejny
                        if (n1 == d[n2][j])
                        {
                            f = false;
                            break;
                        }
                        if (n1 < d[n2][j])
                        {
                            // vlozeni druheho indexu (bude s nejnizsi nebo stejnou hodnotou)
                            c[n2]++;
                            pozice = c[n2] - 1;
                            for (; pozice > j; pozice--)
                            {
                                d[n2][pozice] = d[n2][pozice - 1];
                            }
                            d[n2][j] = n1;
                            f = false;
                            break;
                        }
                    }
                    if (f)
                    {
                        d[n2][c[n2]++] = n1;
                    }
                }
                // The edge count plus one bounds the path length, since each step uses one edge
                // and adds at most one point.
                int[] pOrderNew = new int[indexes.Count + 1];
                Poly2List polyls;
                polyls = new Poly2List();
                // Any point with edges left may start a walk; FindHidden lowers c[i] as it uses up
                // edges.
                for (i = 0; i < planeCoords.Count; i++)
                {
                    for (j = 0; j < c[i]; j++)
                    {
                        pozice = 0;
                        FindHidden(i, d[i][j], ref d, ref c, ref pozice, ref pOrderNew);

                        // at je neco vykreslit
                        if (pozice > 1)
                        {
                            // The polyline takes the tag of its start point, which is one of the
                            // segment tags merged there.
                            hPolyLine temp = new hPolyLine(this.planeCoords[i].Tag);
                            for (k = 0; k < pozice; k++)
                            {
                                temp.Points.Add(new Vector2(planeCoords[pOrderNew[k]]));
                            }
                            polyls.Add(temp);
                        }
                    }
                }
                return polyls;
            }
            catch(Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }
        #endregion  END funkce pro vyhledani viditelnych primek
    }
    }
}
