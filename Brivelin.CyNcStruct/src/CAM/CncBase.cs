/*
 * Builds the node trees for saw-type CNC operations on a beam and places them on it. Each New_*
 * factory starts from CncBase.New_CNC, which supplies the WY and HZ parameters and the difference
 * operation. The factory then adds its own named parameters and a solid whose sizes and movements
 * are expressions that reference those parameters with a leading &. The parameter classes carry
 * the input values, with locPt as the placement point. The CNC_PlaceSaw overloads let the beam
 * compute a parameter object, pick the factory by the object's runtime type, and pass the node and
 * locPt to beam.CNC_PlaceMachineOperation; failures are logged and reported as null.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Solids;
using System.Windows.Forms;
using Brivelin.PrilaZo;

namespace Brivelin.CyNcStruct.CAM
{
    /// <summary>
    /// Die Grundklasse fuer CNC 
    /// definiert die Parameter und Boolsche Operation
    /// </summary>
    public class CncBase
    {
        /// <summary>
        /// Returns a fresh node on every call, so no two operations share a parameter list. WY and
        /// HZ start at 0.0 with expression strings attached, and the solids added later refer to
        /// them as &amp;WY and &amp;HZ. The parent is marked for a boolean difference.
        /// </summary>
        static public NcNode New_CNC()
        {
            NcNode new_node = new NcNode();
            new_node.Parameter.Add(new NcPara("WY", 0.0, "&GetWY(0.01)"));
            new_node.Parameter.Add(new NcPara("HZ", 0.0, "&GetHZ(0.02)"));
            new_node.BooleanOperation = eBooleanOperation.eDifference;

            return new_node;
        }
    }

    /// <summary>
    /// Entnommen aus NcNode.cs
    /// Wird gebraucht fuer Parameterberechnung der ueberbesetzten Funktionen:
    ///   NcNode.CNC_PlaceSaw () ;
    ///   NcNode.CNC_PlaceMachineOperation () ;
    /// Die Berechnung muss fuer jede CNC-Operation seperat erfolgen wird aber dort aufgerufen   
    /// </summary>
    public class CncBasePara
    {
        /// <summary>
        /// Placement point handed to CNC_PlaceMachineOperation. Several parameter classes map
        /// Length, crossY and crossZ onto its x, y and z.
        /// </summary>
        public Vector3 locPt            = new Vector3();

        /// <summary>
        /// Stays null unless the internal constructor sets it. CNC_PlaceSawValleyHipRidge logs a
        /// set value as an error and places nothing.
        /// </summary>
        private string strError         = null ;

        public CncBasePara() 
        { 
        }
        internal CncBasePara(string error)
        {
            this.strError = error;
        }
        public string Error { get { return (strError); } }
    }

    /// <summary>
    /// Die Klasse liefert die CNC-Operationen SAWCUT, V-CUT
    /// statisches Winkel + Hoehentyp (unebenes Dach)
    /// Volleben im Wasserlot
    /// </summary>
    public class CncSaws : CncBase
    {
        /// <summary>
        /// Chooses the V-cut form passed to NcnParaBothCut. eV_Auto takes the value of automatic,
        /// so the two names compare equal.
        /// </summary>
        public enum eVCutTyp
        {
            automatic   = 0,        // under 90 Degree is concave, over, it is convex
            concave     = 1,        // from side you can see a "v"
            convex      = 2,        // from from side you can see a "^"
            eV_Auto     = automatic,
        }

        /// <summary>
        /// Parameter fuer den Box Suaschnitt
        /// </summary>
        public class ParaSawCut : ParaBaseSaw
        {
            /// <summary>
            /// Only Length shares locPt (its x). crossZ and crossY here are plain fields that leave
            /// locPt alone; New_SawCut stores them as Qm1 and Qm2.
            /// </summary>
            public double Length { get { return (locPt.x); } set { locPt.x = value; } }

            // skew angle of the cross
            public double angle     = 90;

            // bevel angle of the cross
            public double bevel     = 90;
            public double crossZ;
            public double crossY;
        }

        /// <summary>
        /// eucklisch Absparnut in zwei Stufen
        /// </summary>
        public class ParaVCut : ParaBaseSaw
        {
            /// <summary>
            /// Length, crossY and crossZ are views on locPt, so setting them moves the point later
            /// passed to CNC_PlaceMachineOperation.
            /// </summary>
            public double Length { get { return (locPt.x); } set { locPt.x = value; } }
            public double crossY { get { return (locPt.y); } set { locPt.y = value; } }
            public double crossZ { get { return (locPt.z); } set { locPt.z = value; } }

            /// <summary>
            /// The right pair anR/piR and the left pair anL/piL reach the V-cut solid as WR/NR and
            /// WL/NL.
            /// </summary>
            public double anR               = 60;
            public double piR               = 45;

            public double anL               = 60;
            public double piL               = 45;

            public eRefPageTyp refPage      = eRefPageTyp.eBottom;
        }

        /// <summary>
        /// With nothing, CNC_PlaceSaw returns null without logging. valley and hipRidge choose
        /// New_Valley_Cut or New_Hip_Ridge_Cut.
        /// </summary>
        public enum eValleyRidgeCutTyp
        {
            nothing	    = 0,
            valley	    = 1,
            hipRidge	= 2
        }

        /// <summary>
        /// Kehlschnitt/Gratglesch als ein Parameter Typ
        /// </summary>
        public class ParaValleyRidgeCut : ParaBaseSaw
        {
            public double Length { get { return (locPt.x); } set { locPt.x = value; } }
            public double crossY { get { return (locPt.y); } set { locPt.y = value; } }
            public double angle1            = 30;
            public double angle2            = 30;
            /// <summary>
            /// The default evaluates to 0.17. It is stored as Hoe and sets the trapezium's z
            /// position to HZ-Hoe.
            /// </summary>
            public double height            = 170*0.001;
            /// <summary>
            /// Stored as Ber. The solid is shifted along x by Ber*15*DSIZE, which is half of the
            /// 30*DSIZE trapezium length: range 0 gives no shift, range 1 gives 15*DSIZE.
            /// </summary>
            public int range                = 0;
            public int reliefCut;
            public eRefPageTyp refPage      = eRefPageTyp.eTop;
            public eValleyRidgeCutTyp typ;
        } ;


        /// <summary>
        /// Die Parameter Klasse fuer konvexe Kibbhoelzer.
        /// </summary>
        public class ParaSawConvexProfile : ParaSawProfile
        {
            /// <summary>
            /// Die Erzeugung von CNC-Maschinen-Operation "konvexe Aushobelung"
            /// Die Methode benutzt Parameter: RL, R, Abs, Tie
            /// </summary>
            /// <returns>Der/Die Parent-Node von CNC-Operation</returns>
            public NcNode New_CNC()
            {
                // Any exception during construction is logged with this parameter set and turned
                // into null, so callers must check the result.
                try
                {
                    NcNode parent = CncBase.New_CNC();
                    parent.Name = "ConvexProfile";

                    // The child is created with the parent and is also added to parent.Clients
                    // below. Inside the child, the cylinder is subtracted from the brick.
                    NcNode node = new NcNode(parent);
                    node.Name = "CNC_DIFF_1";
                    SolidBrick sol_diff = new SolidBrick(node, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                    sol_diff.Movements.Add(new NcMovementTranslation("0.5*&DSize", "0", "-0.5*&DSIZE"));
                    node.Solids.Add(sol_diff);

                    // The size expression doubles &Radius, which the child defines as &R; the
                    // default dRadius of 0.1 therefore gives 0.2.
                    SolidCylinder sol_cyl = new SolidCylinder(node, "CYLINDER", "&DSize", "&Radius*2", "0", "0", "36");
                    sol_cyl.Movements.Add(new NcMovementRotationGRAD("0", "0", "90"));
                    sol_cyl.BooleanOperation = eBooleanOperation.eDifference;
                    node.Solids.Add(sol_cyl);

                    // These parameters go onto the parent so that the child's expressions &R,
                    // &Abs, &Tie and &RL resolve against them.
                    parent.Parameter.Add(new NcPara("RL", this.RL, null));
                    parent.Parameter.Add(new NcPara("R", dRadius, null));
                    parent.Parameter.Add(new NcPara("Abs", dBackCut, null));
                    parent.Parameter.Add(new NcPara("Tie", dDepth, null));
                    parent.Typ = NcNode.Type.CNC_CONVEXPROFILE;
                    parent.RefPageTyp = refPage;

                    node.Parameter.Add(new NcPara("Radius", 0.0, "&R"));
                    // With the defaults R=0.1, Abs=0.03 and Tie=0.02, the child moves by (-0.13,
                    // 0, 0.12). The mirror that follows takes &RL as its first argument.
                    node.Movements.Add(new NcMovementTranslation("-&R-&Abs", "0", "+&R+&Tie"));
                    node.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                    node.BooleanOperation = eBooleanOperation.eDifference;
                    parent.Clients.Add(node);

                    return (parent);
                }
                catch (System.Exception ex)
                {
                    Logging.Log(this, ex);
                    return (null);
                }
            }
        }

        /// <summary>
        /// The parameter class Machine Saw Profile
        /// </summary>
        public class ParaSawProfile : CncBasePara
        {
            /// <summary>
            /// This RL is separate from ParaBaseSaw.RL because the class derives straight from
            /// CncBasePara. CNC_PlaceSaw(CncBasePara, NcNode) therefore matches none of its
            /// branches for profile parameters and returns null.
            /// </summary>
            public int RL;
            public double Length { get { return (locPt.x); } set { locPt.x = value; } }
            public double crossY { get { return (locPt.y); } set { locPt.y = value; } }
            public double crossZ { get { return (locPt.z); } set { locPt.z = value; } }

            public eRefPageTyp refPage  = eRefPageTyp.eTop;
            /// <summary>
            /// These defaults become Tie, Abs and R in ParaSawConvexProfile.New_CNC.
            /// </summary>
            public double dDepth        = 0.02;
            public double dBackCut      = 0.03;
            public double dRadius       = 0.1;
        }

        #region + statischen Funktionen ... public static

        /// <summary>
        /// Die Erzeugung von CNC-Maschinen-Operation "Sage Schnitt"
        /// </summary>
        /// <param name="para">Parameter Satz</param>
        /// <returns>Der/Die Parent-Node von CNC-Operation</returns>
        static public NcNode New_SawCut(ParaSawCut para)
        {
            // Starting from New_CNC gives the solid access to &WY and &HZ in its final
            // translation.
            NcNode parent = CncBase.New_CNC();
            parent.Name = "CNC_SawCut";

            // The parameters are stored under the names the movements below reference. RL is cast
            // to double first.
            parent.Parameter.Add(new NcPara("Win", para.angle, null));
            parent.Parameter.Add(new NcPara("Nei", para.bevel, null));
            parent.Parameter.Add(new NcPara("Qm1", para.crossZ, null));
            parent.Parameter.Add(new NcPara("Qm2", para.crossY, null));
            parent.Parameter.Add(new NcPara("RL", (double)(para.RL), null));
            parent.Typ = NcNode.Type.CNC_SAWCUT;

            // Movements apply in list order. The brick is shifted by half its size, turned through
            // fixed 90-degree rotations with Nei and Win in between, mirrored by RL and then moved
            // into the cross section. Reordering them changes the resulting cut, because rotations
            // do not commute.
            SolidBrick sol = new SolidBrick(parent, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
            sol.Movements.Add(new NcMovementTranslation("-0.5*&DSize", "0", "0"));
            sol.Movements.Add(new NcMovementRotationGRAD("0", "0", "90"));
            sol.Movements.Add(new NcMovementRotationGRAD("0", "0", "-&Nei"));
            sol.Movements.Add(new NcMovementRotationGRAD("0", "90", "0"));
            sol.Movements.Add(new NcMovementRotationGRAD("0", "&Win", "0"));
            sol.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
            // The y offset is -0.5*WY plus Qm2, and the z offset is 0.5*HZ minus Qm1. For example,
            // WY=0.12 and Qm2=0.02 give a y shift of -0.04.
            sol.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY+&Qm2", "0.5*&HZ-&Qm1"));
            parent.Solids.Add(sol);

            return (parent);
        }

        /// <summary>
        /// Die Erzeugung von CNC-Maschinen-Operation "eucklisch Absparnut in zwei Stufen"
        /// </summary>
        /// <param name="para">Parameter Satz</param>
        /// <returns>Der/Die Parent-Node von CNC-Operation</returns>
        static public NcNode New_V_Cut(ParaVCut para)
        {
            NcNode parent = CncBase.New_CNC();
            parent.Name = "CNC_VCut";

            parent.Parameter.Add(new NcPara("RL", (double)(para.RL), null));
            parent.Parameter.Add(new NcPara("WR", para.anR, null));
            parent.Parameter.Add(new NcPara("NR", para.piR, null));
            parent.Parameter.Add(new NcPara("WL", para.anL, null));
            parent.Parameter.Add(new NcPara("NL", para.piL, null));

            parent.Typ = NcNode.Type.CNC_VCUT;
            parent.RefPageTyp = para.refPage;

            SolidVCut sol = new SolidVCut(parent, "V-CUT", "&DSIZE", "&DSIZE", "&DSIZE", "&WR", "&NR", "&WL", "&NL");
            // The mirror's first argument is the comparison (&RL==0), while New_SawCut passes &RL
            // itself, so the two factories turn RL into different mirror inputs.
            sol.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
            // Places the V-cut at -0.5*WY in y and at HZ in z.
            sol.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "&HZ"));
            parent.Solids.Add(sol);

            return (parent);
        }

        /// <summary>
        /// Die Erzeugung von CNC-Maschinen-Operation "Kehlsmieth"
        /// </summary>
        /// <param name="para">Parameter Satz</param>
        /// <returns>Der/Die Parent-Node von CNC-Operation</returns>
        static public NcNode New_Valley_Cut(ParaValleyRidgeCut para)
        {
            NcNode parent = CncBase.New_CNC();
            parent.Name = "CNC_ValleyCut";

            parent.Parameter.Add(new NcPara("Wi1", para.angle1, null));
            parent.Parameter.Add(new NcPara("Wi2", para.angle2, null));
            parent.Parameter.Add(new NcPara("Hoe", para.height, null));
            // range and reliefCut are ints, stored as Ber and Fr.
            parent.Parameter.Add(new NcPara("Ber", para.range, null));
            parent.Parameter.Add(new NcPara("Fr", para.reliefCut, null));

            parent.Typ = NcNode.Type.CNC_VALLEYCUT;
            parent.RefPageTyp = para.refPage;

            // Valley and hip-ridge trees match except for name, Typ and the sign of the trapezium
            // angles: here they are -&Wi2 and -&Wi1.
            SolidTrapezium sol = new SolidTrapezium(parent, "ValleyCut", "30*&DSIZE", "&DSize", "&DSize", "-&Wi2", "-&Wi1");
            sol.Movements.AddTranslation("&Ber*15*&DSIZE", "-0.5*&WY", "&HZ-&Hoe");
            parent.Solids.Add(sol);

            return (parent);
        }

        /// <summary>
        /// Die Erzeugung von CNC-Maschinen-Operation "Gratgsterich"
        /// </summary>
        /// <param name="para">Parameter Satz</param>
        /// <returns>Der/Die Parent-Node von CNC-Operation</returns>
        static public NcNode New_Hip_Ridge_Cut(ParaValleyRidgeCut para)
        {
            NcNode parent = CncBase.New_CNC();
            parent.Name = "CNC_HipRideCut";

            parent.Parameter.Add(new NcPara("Wi1", para.angle1, null));
            parent.Parameter.Add(new NcPara("Wi2", para.angle2, null));
            parent.Parameter.Add(new NcPara("Hoe", para.height, null));
            parent.Parameter.Add(new NcPara("Ber", para.range, null));
            parent.Parameter.Add(new NcPara("Fr", para.reliefCut, null));

            parent.Typ = NcNode.Type.CNC_HIPRIDGECUT;
            parent.RefPageTyp = para.refPage;

            // These are the positive counterparts of the angles in New_Valley_Cut. The translation
            // is the same as there.
            SolidTrapezium sol = new SolidTrapezium(parent, "RidgeCut", "30*&DSIZE", "&DSize", "&DSize", "&Wi2", "&Wi1");
            sol.Movements.AddTranslation("&Ber*15*&DSIZE", "-0.5*&WY", "&HZ-&Hoe");
            parent.Solids.Add(sol);

            return (parent);
        }


        /// <summary>
        /// Returns null in three cases: a null beam, a null result from NCN_ParaValleyHipRidge, or
        /// a result with Error set (which is logged). Otherwise it returns whatever CNC_PlaceSaw
        /// gives.
        /// </summary>
        static public NcNode CNC_PlaceSawValleyHipRidge(NcNode beam, Vector3 RefPoint, PlanePN Target1, PlanePN Target2)
        {
            try
            {
                if (beam == null)
                {
                    return (null);
                }

                CncBasePara para = beam.NCN_ParaValleyHipRidge(RefPoint, Target1, Target2);

                if(para != null)
                {
                    if (para.Error != null)
                    {
                        Logging.Log(beam, para.Error, LoggingType.eError);
                        return ( null ) ;
                    }

                    return CncSaws.CNC_PlaceSaw(para, beam);
                }
                return (null);
            }
            catch (System.Exception ex)
            {
                // Only the stack trace is logged, not the exception message.
                Logging.Log(beam, ex.StackTrace, LoggingType.eError);
                return (null);
            }
        }

        /// <summary>
        /// The function gets back one of three parameter type:
        ///  - CncSaws.ParaSawCut
        ///  - CncSaws.ParaVCut
        ///  - CncSaws.ParaValleyRidgeCut
        /// </summary>
        /// <param name="beam">The affected beam</param>
        /// <param name="basePara">The parameter</param>
        static public NcNode CNC_PlaceSaw(CncBasePara basePara, NcNode beam)
        {
            try
            {
                // check the parameter
                if (beam == null)
                {
                    return (null);
                }

                // Dispatch goes by runtime type. The three saw classes are siblings under
                // ParaBaseSaw, so at most one branch matches; any other type, and null, reach the
                // final return null.
                if (basePara is CncSaws.ParaSawCut)
                {
                    CncSaws.ParaSawCut para = basePara as CncSaws.ParaSawCut;
                    NcNode cutNode = New_SawCut(para);
                    // If the factory gives null, execution falls through to the final return null.
                    if (cutNode != null)
                        return (beam.CNC_PlaceMachineOperation(cutNode, para.locPt));
                }
                else if (basePara is CncSaws.ParaVCut)
                {
                    CncSaws.ParaVCut para = basePara as CncSaws.ParaVCut;
                    NcNode cutNode = New_V_Cut(para);
                    if (cutNode != null)
                        return (beam.CNC_PlaceMachineOperation(cutNode, para.locPt));
                }
                else if (basePara is CncSaws.ParaValleyRidgeCut)
                {
                    CncSaws.ParaValleyRidgeCut para = basePara as CncSaws.ParaValleyRidgeCut;
                    NcNode cutNode = null;
                    // nothing, and any value not listed, go to default.
                    switch (para.typ)
                    {
                        case CncSaws.eValleyRidgeCutTyp.valley:

                            cutNode = New_Valley_Cut(para);
                            break;

                        case CncSaws.eValleyRidgeCutTyp.hipRidge:

                            cutNode = New_Hip_Ridge_Cut(para);
                            break;
                        default:
                            return (null);  /* NO Error! */
                    }
                    // Both remaining cases assign cutNode, so placement always receives a node
                    // here.
                    return (beam.CNC_PlaceMachineOperation(cutNode, para.locPt));
                }
                return (null);
            }
            catch (System.Exception ex)
            {
                Logging.Log(beam, ex.StackTrace, LoggingType.eError);
                return (null);
            }
        }


        /// <summary>
        /// Die Wrapper-Funktion fuer das Plazieren von Sagen
        /// </summary>
        /// <param name="beam">Balken fuer Bearbeitung</param>
        /// <param name="refPoint">Das Referenzpunkt</param>
        /// <param name="cut1">Die Ebene des ersten Schnitts</param>
        /// <param name="cut2">Die Ebene des zweiten Schnitts</param>
        /// <param name="distance">Der Abstand vom Schnitt1 zur Oberflaeche</param>
        /// <param name="addCut">wenn true - bei Wiederholung wird der neuer Schnitt zum vorher erzeugten zugefuegt</param>
        /// <param name="typ">Der Typ: Gerade, konkaver oder konvexer Schnitt</param>
        static public NcNode CNC_PlaceSaw(NcNode beam, Vector3 refPoint, PlanePN cut1, PlanePN cut2, double distance, bool addCut, CncSaws.eVCutTyp typ)
        {
            try
            {
                // check the parameter
                if (beam == null)
                {
                    return (null);
                }
                // The beam receives a new Vector3 built from refPoint, not refPoint itself.
                Vector3 vRef = new Vector3(refPoint);
                CncBasePara para = beam.NcnParaBothCut(vRef, cut1, cut2, distance, typ);
                if (para != null)
                {
                    // When addCut is false, NcnReverseAllOldFlags runs for side RL before the new
                    // cut is placed, and only for ParaBaseSaw results. When addCut is true,
                    // nothing is reset.
                    if (addCut == false)
                    {
                        CncSaws.ParaBaseSaw para2 = para as CncSaws.ParaBaseSaw;
                        if (para2 != null)
                        {
                            beam.NcnReverseAllOldFlags(para2.RL);
                        }
                    }

                    return CncSaws.CNC_PlaceSaw(para, beam);
                }

                return (null);
            }
            catch (System.Exception ex)
            {
                Logging.Log(beam, ex.StackTrace, LoggingType.eError);
                return (null);
            }
        }

        /// <summary>
        /// Same steps as the overload above, with the V-cut type fixed to eVCutTyp.automatic.
        /// </summary>
        static public NcNode CNC_PlaceSaw(NcNode beam, Vector3 refPoint, PlanePN cut1, PlanePN cut2, double distance, bool addCut)
        {
            try
            {
                // check the parameter
                if (beam == null)
                {
                    return (null);
                }

                CncBasePara para = beam.NcnParaBothCut(new Vector3(refPoint), cut1, cut2, distance, eVCutTyp.automatic);
                if (para != null)
                {
                    if (addCut == false)
                    {
                        CncSaws.ParaBaseSaw para2 = para as CncSaws.ParaBaseSaw;
                        if (para2 != null)
                        {
                            beam.NcnReverseAllOldFlags(para2.RL);
                        }
                    }

                    return CncSaws.CNC_PlaceSaw(para, beam);
                }

                return (null);
            }
            catch (System.Exception ex)
            {
                Logging.Log(beam, ex.StackTrace, LoggingType.eError);
                return (null);
            }
        }
        #endregion

        /// <summary>
        /// Basisparameter der Saegeschnitte mit der Seite RL
        /// </summary>
        public class ParaBaseSaw : CncBasePara
        {
            /// <summary>
            /// Side value that every saw factory stores as RL. It is also passed to
            /// NcnReverseAllOldFlags when a cut is not added to earlier ones.
            /// </summary>
            public int RL;

            /// <summary>
            /// Der Konstruktor
            /// </summary>
            public ParaBaseSaw()
            {
            }
        }
    }
}
