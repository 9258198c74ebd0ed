using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Eine Gruppe, die Abschnitte einschliesst,
    /// aber Neben- und Lukkenabschnitte nicht einschliesst.
    /// </summary>
    class PairSurfaceGroup : SurfaceGroup
    {
        // aktuelle Liste der Nachbarabschnitte, flach geordnet.
        public BaseObjectCollList mExtSections =            
            new BaseObjectCollList();

        public PairSurfaceGroup(
            BaseRoofSection s1, BaseRoofSection s2)
            : base(s1, s2)
        {
        }

        public void AddExtSection(BaseRoofSection sec)
        {
            this.mExtSections.Add(sec);
        }

        /// <summary>
        /// Berechnung einer Dachseite.
        /// Ergebnis: Sparrenpaare in rafters1 / rafters2
        /// </summary>
        protected void RafterComputeAxisArrayOneSectionEx(
            BaseRoofSection currSec, // aktuelle Dachseite die geachsert werden soll.
            ref RayXYZArray rafterRays)
        {
            // Achserung der Vorderseite dieser Surface-Gruppe-Klasse
            RafterComputeAxisArrayOneSection(currSec, ref rafterRays);

            // Achserung von Seitenabschnitten einschliesslich der Hinterseite
            if (mExtSections != null && mExtSections.Count > 0)
            {
                // Side sections are axed only when their reference edge runs in the same direction
                // as the current side's edge.
                Line3 refEdge = currSec.SectionProperties.Data.ReferenceEdge;
                Vector3 v1 = Vector3.Normalize(refEdge.p2 - refEdge.p1);

                // nun für alle Aussenabschnitte
                foreach (IBaseObject bObj in mExtSections)
                {
                    // The cast is not checked; a non-section entry in mExtSections yields null and
                    // fails on the next line.
                    BaseRoofSection sec = bObj as BaseRoofSection;
                    Line3 refEdgeEx = sec.SectionProperties.Data.ReferenceEdge;
                    Vector3 v2 = Vector3.Normalize(refEdgeEx.p2 - refEdgeEx.p1);

                    // überprüfe die Ausrichtung.
                    double a1 = v1.DotProduct(v2);
                    // A tolerance of 0.0017 on 1 - cos keeps only edges within a few degrees of
                    // parallel; antiparallel edges (dot near -1) are skipped here.
                    if (Util.Abs(1.0 - a1) > 0.0017)
                        continue;

                    // Achserung dieser Dachseite.
                    RafterComputeAxisArrayOneSection(sec, ref rafterRays);
                }
            }
        }

        /// <summary>
        /// Erzeuge Sparrenpaare aus aktuellen Surface-Gruppe-Klasse.
        /// Einzelne Sparrenseiten auf Vorderseite werden nahe an Dachkante nicht ausgegeben !
        /// </summary>
        /// <returns>
        /// Sparrenpaare.Liste
        /// Leerung Liste wenn kein Element generiert wird
        /// </returns>
        public override SparrenPairArray CreateRafterPairs()
        {
            // Rays whose origins lie within this distance count as the same rafter position, both
            // when finding an existing pair and when matching the second side.
            double pairFindTol = 0.001; // Toleranz für die Suche nach älterem Sparrenpaar
            SparrenPairArray sparrenPairArray = new SparrenPairArray();

            // generierte Ergebnisse beider Seiten
            RayXYZArray rafters1 = new RayXYZArray(), rafters2 = new RayXYZArray();

            // Berechnung beider Seiten
            RafterComputeAxisArrayOneSectionEx(mSec1, ref rafters1);
            RafterComputeAxisArrayOneSectionEx(mSec2, ref rafters2);

            // Referenz-Kanten beider Dachseiten
            Line3 refEdge = mSec1.SectionProperties.Data.ReferenceEdge;
            Line3 refEdge2 = mSec2.SectionProperties.Data.ReferenceEdge;

            // berechne Vektor der referenz-Kante der ersten Darchseite.
            Vector3 refEdgeVec1 = Vector3.Normalize(refEdge.p2 - refEdge.p1);

            // überprüfe die Liste der Sparren der     E R S T E      Dachseite !
            foreach (RayXYZ ray1 in rafters1.Rays) // Iteriere
            {
                // überprüfe die Ausrichtung gengenüber dem 1. Vektor.
                double a1 = refEdgeVec1.DotProduct(Vector3.Normalize(ray1.Dir));
                // Only rays almost perpendicular to the reference edge are rafters; |cos| above
                // 0.0017 means the ray runs along the edge and is skipped.
                if (Util.Abs(a1) > 0.0017)
                    continue;

                // ist der Eintrag existiert schon ?
                SparrenPair sparrenPair = sparrenPairArray.Find(
                    ray1.Org, // Stichpunkt auf erste Seite
                    pairFindTol); // ist das schon Bekannt ?

                // Dieses Sparrenpaar gibt es noch nicht,
                // deshalb erzeugen wir einen neuen Eintrag.
                if (sparrenPair == null)
                {
                    // The first ray at a new position opens a pair; later rays at the same origin
                    // are only appended to mRafters1 and do not search the second side again.
                    sparrenPair = new SparrenPair(
                            this, // einbettende Klasse
                            ray1.Org, // eigene Basis-Eckpunkt
                            refEdgeVec1); // Basis

                    // Berechnung der Basis-Eckpunkten für die Darstellung
                    Vector3 ekP = refEdge.PerpendicularPoint(ray1.Org);
                    // The base axis joins the foot points of the ray origin on both reference
                    // edges, so it spans from one eave to the other.
                    Vector3 ekP2 = refEdge2.PerpendicularPoint(ray1.Org);

                    sparrenPair.mBaseAxis = new RayXYZ(
                        true, ekP, ekP2);

                    sparrenPair.mRafters1.Add(ray1);
                    sparrenPairArray.Add(sparrenPair);
                }
                else
                {
                    // The continue skips second-side matching, so second-side rays are assigned
                    // only through the first ray seen at each position.
                    sparrenPair.mRafters1.Add(ray1);
                    continue; //nächster Sparren
                }

                // überprüfe die Liste der Sparren der     Z W E I T E N      Dachseite !
                // stelle fest, ob zugewiesen werden kann basierend auf Parallelität
                Vector3 pt = sparrenPair.mPlane.Point;
                // pt and pt2 lie on the pair plane's normal line; a second-side ray belongs to the
                // pair when its origin projects onto pt, i.e. lambda near zero.
                Vector3 pt2 = pt + sparrenPair.mPlane.Normal; // eine Richiung auf Dach

                foreach (RayXYZ ray2 in rafters2.Rays) // Iteriere anhand Dachgraden
                {
                    // überprüfe die Ausrichtung gengenüber dem 1. Vektor.
                    double a2 = refEdgeVec1.DotProduct(Vector3.Normalize(ray2.Dir));
                    if (Util.Abs(a2) > 0.0017)
                        continue;

                    // stelle fest ob der Vektor sich auf einer Ebene befindet 1.
                    double lambda = Vector3.GetLambdaPlumb(pt, pt2, ray2.Org);
                    if (Util.Abs(lambda) < pairFindTol)
                    {
                        sparrenPair.mRafters2.Add(ray2);
                    }
                } // Iteration für 2 Dachseite

                // Ziel: jeder Sparren zählt nur in einem Paar / einmal
                foreach (RayXYZ r2 in sparrenPair.mRafters2.Rays)
                    rafters2.Rays.Remove(r2);

            } // Iteration für 1 Dachseite

            // The list is empty when no first-side ray passes the perpendicular check.
            return sparrenPairArray;
        }

        /// <summary>
        /// Berechnung von Sparrenlinien aus 3D-Dachdaten,
        /// Mindestens eine Dachseite.
        /// Wenn die Berechnung misslinkt kommt eine Ausnahme.
        /// </summary>
        /// <returns>Sparrenpaare</returns>
        public override SparrenPairArray RafterComputeAxisArray()
        {
            // Identifiziere Transformation
            Line3 refEdge = mSec1.SectionProperties.Data.ReferenceEdge;
            Line3 refEdge2 = mSec2.SectionProperties.Data.ReferenceEdge;
            // Both sides and all side sections are moved into the frame of the first side's
            // reference edge, so the vectors of all sections share one coordinate system.
            Matrix34 abschnitMat = Matrix34.FromTwoPoints(
                new Vector3(refEdge.p1), new Vector3(refEdge.p2));
            Matrix34 abschnitMatInv = Matrix34.Invert(abschnitMat);

            // hole alle Dachdaveln, und transformiere sie in Basis-Koordinaten
            Poly3List roofSurfacesAll = new Poly3List();
            GetRoofSurfaces(abschnitMatInv, mSec1, roofSurfacesAll); // 1. Dachseite
            GetRoofSurfaces(abschnitMatInv, mSec2, roofSurfacesAll); // 2. Dachseite

            // weitere Hilfs-Dachseite
            foreach (IBaseObject bObj in mExtSections)
            {
                BaseRoofSection sec = bObj as BaseRoofSection;
                GetRoofSurfaces(abschnitMatInv, sec, roofSurfacesAll);
            }

            // hole alle Eckpunkte-Verteilung
            SparrenVektorArray svArray = CreateSeperateVectors(
                abschnitMat,
                roofSurfacesAll
                );

            // kein Daten zur Berechnung
            SparrenPairArray rafterPairs = new SparrenPairArray();
            // Only a null array returns early; an empty array runs on and yields no pairs.
            if (svArray == null)
            {
                return rafterPairs;
            }

            // Markierung aller Vektoren wann der Sparren ein Ergebnis erzeugt hat
            // überprüfe Ausrichtung der Dachseiten 
            RayXYZArray rrLine1 = new RayXYZArray();
            RayXYZArray rrLine2 = new RayXYZArray();

            // 1.Dachseite (anhand Dachseite-Konvention)
            RafterComputeAxisArrayOneSection(
                mSec1, // dachseite1 
                mSec1, // dachseite1 
                svArray, // Spazieren & Informationen aller Sparren
                ref rrLine1 // erzeugten Abstriche auf Dachseite 1
                );

            // 2.Dachseite (anhand Dachseite-Konvention)
            RafterComputeAxisArrayOneSection(
                mSec1, // dachseite1 
                mSec2, // dachseite2 
                svArray, // Spazieren & Informationen aller Sparren
                ref rrLine2 // erzeugten Abstriche auf Dachseite 2
                );

            // überprüfe Ausrichtung der Dachseiten (hilfsseiten)
            Vector3 refEdgeVec1 = Vector3.Normalize(
                new Vector3(refEdge.p2 - refEdge.p1));

            // weitere Hilfs-Dachseite
            foreach (IBaseObject bObj in mExtSections)
            {
                BaseRoofSection sec = bObj as BaseRoofSection;

                // Überprüfe Orientation von Aussenraum
                Line3 refEdgeExt = sec.SectionProperties.Data.ReferenceEdge;
                Vector3 refEdgeVecExt = Vector3.Normalize(
                    new Vector3(refEdgeExt.p2 - refEdgeExt.p1));

                // ist die Orientation gleich ?
                double orient = Vector3.DotProduct(refEdgeVec1, refEdgeVecExt);
                // Side sections whose edge points against the first side (dot below -0.1) are
                // added to the second side's rays, all others to the first.
                if (orient < -0.1)
                {
                    RafterComputeAxisArrayOneSection(
                        sec, // Die Seite die gemassert werden soll ist diese
                        sec, // der einzige Surface-Katalog ist die Seite selbst.
                        svArray,
                        ref rrLine2 // erzeuge Abschnitte auf linke Sparren.
                        );
                }
                else
                {
                    RafterComputeAxisArrayOneSection(
                        sec, // Die Seite die gemassert werden soll ist diese
                        sec, // der einzige Surface-Katalog ist die Seite selbst.
                        svArray,
                        ref rrLine1 // erzeuge Abschnitte auf rechte Sparren.
                        );
                }
            }

            // Berechne und schätze Dachlinienbasis
            Vector3 axisDir = Vector3.Normalize(
                new Vector3(refEdge.p2 - refEdge.p1)
                );

            // z-Abschnittsybene wird geprägt von Abschnittsachse gesetzt
            // in die Dachebene schauend
            // Bestätigung der Orientierung
            foreach (SparrenVektor sv in svArray)
            {
                if (sv.mPair != null)
                {
                    // The base axis runs from the foot of the pair plane point on edge 1 to its
                    // foot on edge 2.
                    Vector3 pt1 = refEdge.PerpendicularPoint(sv.mPair.mPlane.Point);
                    Vector3 pt2 = refEdge2.PerpendicularPoint(sv.mPair.mPlane.Point);
                    sv.mPair.mBaseAxis = new RayXYZ(true, pt1, pt2);
                    // The plane normal is reset to the first edge direction, so every pair plane
                    // stands across the ridge line.
                    sv.mPair.mPlane.Normal = axisDir;
                    rafterPairs.Add(sv.mPair);
                }
            }

            return rafterPairs;
        }
    }
}
