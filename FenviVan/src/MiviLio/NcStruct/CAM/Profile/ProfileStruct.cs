/*
 * Builds NC node trees for three profile cuts that share the fields of ParaBaseProfile. Each
 * New_CNC starts from CncBase.New_CNC, stores fields as named parameters, and sets a type code and
 * reference side. It then attaches solids whose sizes and offsets are expression strings over
 * those parameters. The complex profile puts one SolidComplexProfile straight on the node. The
 * concave and convex profiles put bricks and a cylinder into a child CNC_DIFF_1, which is shifted,
 * mirrored by RL and combined with DIFFERENZ. Exceptions are logged and give null.
 */
using System;
using Brivelin.CyNcStruct;

using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Profile
{

	#region Base Profile
	/// <summary>
	/// Holds the settings the profile kinds share; it has no New_CNC, so each subclass builds its
	/// own node.
	/// </summary>
	public class ParaBaseProfile : Brivelin.CyNcStruct.CAM.CncBasePara
	{
		public Brivelin.CyNcStruct.eRefPageTyp refPage = Brivelin.CyNcStruct.eRefPageTyp.eEdge;
        /// <summary>
        /// The concave and convex nodes emit dDepth as "Tie", dBackCut as "Abs" and dRadius as "R".
        /// RL is passed as the mirror expression itself.
        /// </summary>
        public double dDepth = 0.020;
        public double dBackCut = 0.030;
        public double dRadius = 0.100;
        public int RL = 0;

        #region Definition through Properties
        /// <summary>
        /// These properties read and write the inherited locPt coordinates directly, without
        /// checks.
        /// </summary>
        public double Length
        {
            get { return locPt.x; }
            set { locPt.x = value; }
        }
        public double crossY
        {
            get { return locPt.y; }
            set { locPt.y = value; }
        }
        public double crossZ
        {
            get { return locPt.z; }
            set { locPt.z = value; }
        }
        #endregion
    }
    #endregion

    #region Complex Profile
    public class ParaComplexProfile : ParaBaseProfile
	{
		public int iPreMill = 0;

        public double dAngle = 120;
        public double dStrtngDepth = 0.020;
        public double dMaxDepth = 0.040;
        public double dMinDepth = 0.010;
        public double dEndDepth = 0.030;
        public double dEndDepthLength = 0.250;
        public int splinterFree = 0;
        public int iDevide = 0;

		public Brivelin.CyNcStruct.NcNode New_CNC()
		{
			try
			{
				Brivelin.CyNcStruct.NcNode nc = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
				nc.Name = "ComplexProfile";

                nc.Parameter.Add(new NcPara("RL", (double)RL));
                nc.Parameter.Add(new NcPara("Wi", dAngle));
                nc.Parameter.Add(new NcPara("TA", dStrtngDepth));
                nc.Parameter.Add(new NcPara("MaxT", dMaxDepth));
                nc.Parameter.Add(new NcPara("MinT", dMinDepth));
                nc.Parameter.Add(new NcPara("TE", dEndDepth));
                nc.Parameter.Add(new NcPara("ETL", dEndDepthLength));
                nc.Parameter.Add(new NcPara("VOR", iPreMill));
                nc.Parameter.Add(new NcPara("Arf", splinterFree));
                nc.Parameter.Add(new NcPara("AUFT", iDevide));

                nc.Typ = 902;
				nc.RefPageTyp = refPage;

				// The solid receives DSize, ETL, TE, MinT, MaxT, TA and Wi as expressions, plus a
				// fixed "16". Its movements are listed as a -90 rotation about the first axis, a
				// TA lift in z and a mirror by &RL. It is combined with DIFFERENZ on nc itself
				// rather than on a child node.
				SolidComplexProfile ComplexProf = new SolidComplexProfile(nc, "COMPLEXPROF", "&DSize", "&ETL", "&TE", "&MinT", "&MaxT", "&TA", "&Wi", "16");
				ComplexProf.Movements.Add(new Brivelin.CyNcStruct.NcMovementRotationGRAD("-90", "0", "0"));
                ComplexProf.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("0", "0", "&TA"));
                ComplexProf.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("&RL", "0", "0"));
				ComplexProf.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.DIFFERENZ;
				nc.Solids.Add(ComplexProf);
				return nc;
			}
			catch (System.Exception ex)
			{
				// On failure the exception is logged and null is returned.
				Brivelin.PrilaZo.Logging.Log(this, ex);
				return null;
			}
		}
    }
	#endregion

	#region Concave Profile
	public class ParaConcaveProfile : ParaBaseProfile
	{
		public Brivelin.CyNcStruct.NcNode New_CNC()
		{
            try
            {
                Brivelin.CyNcStruct.NcNode nc = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nc.Name = "ConcaveProfile";

                // NcDif1 carries the translation and mirror shared by the four solids below.
                Brivelin.CyNcStruct.NcNode NcDif1 = new Brivelin.CyNcStruct.NcNode(nc);
                NcDif1.Name = "CNC_DIFF_1";

                // All three bricks are DSIZE cubes: the right cut keeps the default operation, the
                // back cut is DIFFERENZ and the top cut is SCHNITT.
                Brivelin.CyNcStruct.Solids.SolidBrick CuboidRightCut = new Brivelin.CyNcStruct.Solids.SolidBrick(NcDif1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                CuboidRightCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("0.5*&DSize", "0", "-0.5*&DSIZE"));
                NcDif1.Solids.Add(CuboidRightCut);

                Brivelin.CyNcStruct.Solids.SolidBrick CuboidBackCut = new Brivelin.CyNcStruct.Solids.SolidBrick(NcDif1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                CuboidBackCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("-0.5*&DSize", "0", "0.5*&DSIZE"));
                // This second shift equals the cylinder's: with the default R 0.100 and Abs 0.030,
                // both are (0.13, 0, -0.13).
                CuboidBackCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("&Radius+&Absatz", "0", "-&Radius-&Absatz"));
                CuboidBackCut.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.DIFFERENZ;
                NcDif1.Solids.Add(CuboidBackCut);

                Brivelin.CyNcStruct.Solids.SolidBrick CuboidTopCut = new Brivelin.CyNcStruct.Solids.SolidBrick(NcDif1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                CuboidTopCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("0.5*&DSize", "0", "0"));
                // This adds Radius+2*Absatz in x (0.16 with the defaults), which NcDif1's own x
                // shift of -R-2*Abs cancels.
                CuboidTopCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("&Radius+2*&Absatz", "0", "0"));
                CuboidTopCut.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.SCHNITT;
                NcDif1.Solids.Add(CuboidTopCut);

                // The cylinder takes its radius from the child-level Radius, which is bound to &R;
                // "32" is passed as-is.
                SolidZylinder CircleFix = new SolidZylinder(NcDif1, "ZYLINDER", "&DSize", "&Radius", "32");
                CircleFix.Movements.Add(new Brivelin.CyNcStruct.NcMovementRotationGRAD("90", "0", "0"));
                CircleFix.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("&Radius+&Absatz", "0", "-&Radius-&Absatz"));
                CircleFix.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.SCHNITT;
                NcDif1.Solids.Add(CircleFix);

                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("RL", RL));
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("R", dRadius));
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Abs", dBackCut));
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Tie", dDepth));

                nc.Typ = 900;
                nc.RefPageTyp = refPage;

                // The solids read Radius and Absatz, declared here from &R and &Abs, while
                // NcDif1's own movements read R, Abs and Tie directly.
                NcDif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Radius", 0, "&R"));
                NcDif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Absatz", 0, "&Abs"));
                // With R 0.100, Abs 0.030 and Tie 0.020 this shift is (-0.16, 0, 0.15). Summed
                // with the cylinder's (0.13, 0, -0.13), it gives (-0.03, 0, 0.02), which is (-Abs,
                // 0, Tie).
                NcDif1.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("-&R-2*&Abs", "0", "&R+&Abs+&Tie"));
                NcDif1.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("&RL", "0", "0"));
                NcDif1.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.DIFFERENZ;
                nc.Clients.Add(NcDif1);

                return nc;
            }
            catch (Exception ex)
            {
                Brivelin.PrilaZo.Logging.Log(this, ex);
                return null;
            }
		}
	}
    #endregion

    #region Convex Profile
    public class ParaConvexProfile : ParaBaseProfile
	{
		public Brivelin.CyNcStruct.NcNode New_CNC()
		{
			try
			{
				Brivelin.CyNcStruct.NcNode nc = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
				nc.Name = "ConvexProfile";

				Brivelin.CyNcStruct.NcNode NcDif1 = new Brivelin.CyNcStruct.NcNode(nc);
				NcDif1.Name = "CNC_DIFF_1";

				Brivelin.CyNcStruct.Solids.SolidBrick CuboidRightCut = new Brivelin.CyNcStruct.Solids.SolidBrick(NcDif1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
				CuboidRightCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("0.5*&DSize", "0", "-0.5*&DSIZE"));
				NcDif1.Solids.Add(CuboidRightCut);

				// Unlike the concave cut, this cylinder has no translation of its own and is
				// combined with DIFFERENZ. NcDif1 declares only Radius, since no solid here reads
				// Absatz.
				SolidZylinder CircleFix = new SolidZylinder(NcDif1, "ZYLINDER", "&DSize", "&Radius", "32");
				CircleFix.Movements.Add(new Brivelin.CyNcStruct.NcMovementRotationGRAD("90", "0", "0"));
				CircleFix.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.DIFFERENZ;
				NcDif1.Solids.Add(CircleFix);

				nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("RL", RL));
				nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("R", dRadius));
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Abs", dBackCut));
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Tie", dDepth));

				nc.Typ = 901;
				nc.RefPageTyp = refPage;

				NcDif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Radius", 0, "&R"));
                // With the defaults this is (-0.13, 0, 0.12): -R-Abs in x and R+Tie in z, so Abs
                // enters once here, not twice as in the concave node.
                NcDif1.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("-&R-&Abs", "0", "+&R+&Tie"));
				NcDif1.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("&RL", "0", "0"));
				NcDif1.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.DIFFERENZ;
				nc.Clients.Add(NcDif1);

				return nc;
			}
			catch (Exception ex)
			{
				Brivelin.PrilaZo.Logging.Log(this, ex);
				return null;
			}
		}
	}
    #endregion

}
