/*
 * Turns planing settings into an NC node tree. The public fields and the locPt-backed properties
 * hold the settings, and New_CNC copies them as named parameters onto a node called "Planing".
 * That node gets one child, CNC_DIFF_1, which holds up to four bricks picked by iSides. The
 * bricks' sizes and offsets are expression strings over those parameters, not numbers. Any
 * exception is logged and yields null instead of a node.
 */
namespace FenviVan.MiviLio.NcStruct.CAM.Planing
{
    /// <summary>
    /// Summary description for PlaningStruct.
    /// </summary>

    #region Planing
    public class ParaPlaning : Brivelin.CyNcStruct.CAM.CncBasePara
	{
        /// <summary>
        /// iTimberSizing is emitted as "Di"; any non-zero value zeroes the x offset of every side
        /// brick.
        /// </summary>
        public int iTimberSizing = 0;
        /// <summary>
        /// RL is emitted as "RL"; here the mirror expression is 1 when RL is 0, the reverse of the
        /// profile and slot nodes, which pass &amp;RL itself.
        /// </summary>
        public int RL = 0;

        public Brivelin.CyNcStruct.eRefPageTyp refPage = Brivelin.CyNcStruct.eRefPageTyp.eEdge;
        /// <summary>
        /// iSides picks sides by its decimal digits: 1 adds the top brick, 2 the front, 3 the left
        /// and 4 the back. So 13 yields top and left, and 1234 yields all four. A value in none of
        /// the exclusion lists, such as 0, 5 or 21, adds all four.
        /// </summary>
        public int iSides = 1;
        public double dPlaningLength = 0.500;

        #region Definition through Properties
        /// <summary>
        /// Length, crossY and crossZ read and write the inherited locPt coordinates directly,
        /// without checks.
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

        public Brivelin.CyNcStruct.NcNode New_CNC()
        {
            try
            {
                Brivelin.CyNcStruct.NcNode nc = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nc.Name = "Planing";

                // These names are the ones the expression strings reference with a leading
                // ampersand, so renaming one means editing every expression that uses it.
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("RL", (double)RL));
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Sei", (double)iSides));
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("L", dPlaningLength));
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Di", iTimberSizing));
                // T is a fixed 0.002, not a field; every brick offset adds or subtracts it.
                nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("T", 0.002));

                nc.Typ = 1400;
                nc.RefPageTyp = refPage;

                // dif1 gets nc as its constructor argument but only joins nc.Clients at the end,
                // after its solids and parameters are set.
                Brivelin.CyNcStruct.NcNode dif1 = new Brivelin.CyNcStruct.NcNode(nc);
                dif1.Name = "CNC_DIFF_1";

                // The top brick is skipped for the seven combinations without digit 1. Its third
                // size repeats the same exclusions on &Sei, so that size is also zero whenever Sei
                // holds one of them.
                if (iSides != 2 && iSides != 3 && iSides != 4 &&
                    iSides != 23 && iSides != 24 && iSides != 34 && iSides != 234)
                {
                    Brivelin.CyNcStruct.Solids.SolidBrick TopCut = new Brivelin.CyNcStruct.Solids.SolidBrick(dif1,
                                                                                                             "BRICK", "&DSIZE*20", "&DSIZE",
                                                                                                             "&DSize*(&Sei!=2)*(&Sei!=3)*(&Sei!=4)*(&Sei!=23)*(&Sei!=24)*(&Sei!=34)*(&Sei!=234)");
                    // The x shift is L-10*DSize only when L is non-zero and Di is 0, and 0
                    // otherwise. For DSize 1, L 0.5 and Di 0 it is -9.5.
                    TopCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("(-10*&DSize+&L)*(&L!=0)*(&Di==0)",
                                                                                       "0", "&HZ+0.5*&DSize-&T"));
                    TopCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("(&RL==0)", "0", "0"));
                    dif1.Solids.Add(TopCut);
                }
                if (iSides != 1 && iSides != 2 && iSides != 4 &&
                    iSides != 12 && iSides != 14 && iSides != 24 && iSides != 124)
                {
                    Brivelin.CyNcStruct.Solids.SolidBrick LeftCut = new Brivelin.CyNcStruct.Solids.SolidBrick(dif1,
                                                                                                              "BRICK", "&DSIZE*20", "&DSIZE",
                                                                                                              "&DSize*(&Sei!=1)*(&Sei!=2)*(&Sei!=4)*(&Sei!=12)*(&Sei!=14)*(&Sei!=24)*(&Sei!=124)");
                    LeftCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("(-10*&DSize+&L)*(&L!=0)*(&Di==0)", "0",
                                                                                        "-0.5*&DSize+&T"));
                    LeftCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("(&RL==0)", "0", "0"));
                    // The top brick keeps the default boolean operation, while the left, back and
                    // front bricks are set to SCHNITT.
                    LeftCut.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.SCHNITT;
                    dif1.Solids.Add(LeftCut);
                }
                if (iSides != 1 && iSides != 2 && iSides != 3 &&
                    iSides != 13 && iSides != 12 && iSides != 23 && iSides != 123)
                {
                    Brivelin.CyNcStruct.Solids.SolidBrick BackCut = new Brivelin.CyNcStruct.Solids.SolidBrick(dif1,
                                                                                                              "BRICK", "&DSIZE*20", "&DSIZE",
                                                                                                              "&DSize*(&Sei!=1)*(&Sei!=2)*(&Sei!=3)*(&Sei!=13)*(&Sei!=12)*(&Sei!=23)*(&Sei!=123)");
                    BackCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("(-10*&DSize+&L)*(&L!=0)*(&Di==0)",
                                                                                        "-0.5*&WY-0.5*&DSize+&T", "0.5*&HZ"));
                    BackCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("(&RL==0)", "0", "0"));
                    BackCut.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.SCHNITT;
                    dif1.Solids.Add(BackCut);
                }
                if (iSides != 1 && iSides != 3 && iSides != 4 &&
                    iSides != 13 && iSides != 14 && iSides != 34 && iSides != 134)
                {
                    // The front brick's y offset is the back brick's negated: for WY 0.2 and DSize
                    // 1 they are 0.598 and -0.598.
                    Brivelin.CyNcStruct.Solids.SolidBrick FrontCut = new Brivelin.CyNcStruct.Solids.SolidBrick(dif1,
                                                                                                               "BRICK", "&DSIZE*20", "&DSIZE",
                                                                                                               "&DSize*(&Sei!=1)*(&Sei!=3)*(&Sei!=4)*(&Sei!=13)*(&Sei!=14)*(&Sei!=34)*(&Sei!=134)");
                    FrontCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("(-10*&DSize+&L)*(&L!=0)*(&Di==0)",
                                                                                         "0.5*&WY+0.5*&DSize-&T", "0.5*&HZ"));
                    FrontCut.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("(&RL==0)", "0", "0"));
                    FrontCut.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.SCHNITT;
                    dif1.Solids.Add(FrontCut);
                }


                // dif1 declares each name it reads with value 0 and an expression naming the same
                // parameter. HZ and WY are declared here even though nc gets neither in this
                // method.
                dif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("RL", 0, "&RL"));
                dif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Sei", 0, "&Sei"));
                dif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("L", 0, "&L"));
                dif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("T", 0, "&T"));
                dif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("Di", 0, "&Di"));

                dif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("HZ", 0, "&HZ"));
                dif1.Parameter.Add(new Brivelin.CyNcStruct.NcPara("WY", 0, "&WY"));
                // The whole difference node is combined with DIFFERENZ.
                dif1.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.DIFFERENZ;

                nc.Clients.Add(dif1);

                return nc;
            }
            catch (System.Exception ex)
            {
				// On failure the exception is logged with this instance and null is returned, so
				// callers must check for null before using the node.
				Brivelin.PrilaZo.Logging.Log(this, ex);
				return null;
            }
        }
	}
    #endregion
}
