/*
 * Builds an NC node for a chamfer along a processing length. A parent node named Chamfer holds the
 * numeric settings. One child node holds subtracting solids that cut a 45-degree bevel on each
 * enabled long edge of a section of width WY and height HZ. The four edge flags choose which edges
 * get a long brick, and the feed mode adds either two cylinders or two tilted bricks at the ends
 * of a shortened span. The child reads every value through &-prefixed expressions, so the
 * parameter names on the parent and the names used in those expressions must stay in step.
 */
using System;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;
using FenviVan.MiviLio.NcStruct;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.LengthProcessing
{
    ///<summary>
    ///ParaChamfer.
    ///</summary> 
    public class ParaChamfer : ParaBaseLengthProcessing
    { 
        /// <summary>
        /// Flag for the edge at Y=+0.5*WY, Z=-0.5*HZ+T. Only the value 1 adds solids; any other
        /// value leaves this edge uncut. The flag is passed on as Eck12.
        /// </summary>
        public int iEdge12=1;

        /// <summary>
        /// Flag for the edge at Y=-0.5*WY, Z=-0.5*HZ+T. Only 1 enables it; it is passed on as
        /// Eck23.
        /// </summary>
        public int iEdge23=1;

        /// <summary>
        /// Flag for the edge at Y=-0.5*WY, Z=+0.5*HZ-T. Only 1 enables it; it is passed on as
        /// Eck34.
        /// </summary>
        public int iEdge34=1;

        /// <summary>
        /// Flag for the edge at Y=+0.5*WY, Z=+0.5*HZ-T. Only 1 enables it; it is passed on as
        /// Eck41.
        /// </summary>
        public int iEdge41=1;

        /// <summary>
        /// With 0, the span is shortened by 2*T and its ends get cylinders. With 1, the span is
        /// shortened by 2*T*cos(45°) and its ends get tilted bricks. Any other value keeps the full
        /// length and adds only the long bricks.
        /// </summary>
        public int iFeed=1;//0 gerade 1 gebogen

        ///<summary>
        ///NC-Knoten.
        ///</summary> 
        public Brivelin.CyNcStruct.NcNode New_CNC()
        {
            // Any exception while building the tree is logged and turns into a null return, so
            // callers must check the result for null.
            try
            {
                // The node comes from CncBase.New_CNC. Everything below is attached to it, and it
                // is the value returned.
                NcNode Client = CncBase.New_CNC();
                Client.Name = "Chamfer";

                // Lae is derived from the full length. For L=100 and T=5, feed 0 gives 100-10=90,
                // and feed 1 gives 100-2*5*0.7071≈92.93. Other feed values leave it at 100.
                double HLaeng = base.dProcessingLength;
                if (this.iFeed == 0) HLaeng -= (2.0 * this.dDepth);//gerade
                if (this.iFeed == 1) HLaeng -= (2.0 * this.dDepth * Math.Cos(Math.PI / 4.0));//gebogen               

                // These are plain numbers on the parent. Each name must match an & expression used
                // by the child parameters or the solids, such as &L, &Lae and &T.
                Client.Parameter.Add(new NcPara("RL", (double)this.RL));
                Client.Parameter.Add(new NcPara("Eck12", (double)this.iEdge12));
                Client.Parameter.Add(new NcPara("Eck23", (double)this.iEdge23));
                Client.Parameter.Add(new NcPara("Eck34", (double)this.iEdge34));
                Client.Parameter.Add(new NcPara("Eck41", (double)this.iEdge41));
                // Both lengths are passed because the long bricks are placed at 0.5*L but are Lae
                // long, and the end solids sit at offsets derived from Lae.
                Client.Parameter.Add(new NcPara("L", base.dProcessingLength));
                Client.Parameter.Add(new NcPara("Lae", HLaeng));
                Client.Parameter.Add(new NcPara("T", this.dDepth));
                Client.Parameter.Add(new NcPara("Eint", (double)this.iFeed));

                Client.Typ = 1502;


                // The child is created under Client and collects all cutting solids. It gets its
                // parameters and SUBTRACT mode after the solids and is added to Client.Clients
                // last.
                NcNode cncDiffChamfer = new NcNode((NcBaseNode)Client);
                cncDiffChamfer.Name = "CNC_DIFF_1";

                // Edge 12 lies on the +Y side and the -Z side, moved inward by T.
                if (this.iEdge12 == 1)//Oben
                {
                    // The brick length is &Lae when L is non-zero. When L is 0, the (&L==0) term
                    // adds 20*DSIZE, so the brick becomes 20*DSIZE+Lae long.
                    SolidBrick BrickOben = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*20*(&L==0)+&Lae", "&DSIZE", "&DSize");
                    // The movements are added in this order: tilt 45° about X, move to the middle
                    // of the length at 0.5*L, shift by half of DSize split into Y and Z by sin and
                    // cos of 45, then place on the edge.
                    BrickOben.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                    BrickOben.Movements.Add(new NcMovementTranslation("0.5*&L", "0", "0"));
                    BrickOben.Movements.Add(new NcMovementTranslation("0", "(0.5*&DSize)*sin(45)", "-(0.5*&DSize)*cos(45)"));
                    BrickOben.Movements.Add(new NcMovementTranslation("0", "0.5*&WY", "-0.5*&HZ+&T"));
                    // The X term of this mirror is the expression (&RL==0), which ties the
                    // reflection to the RL setting. Every solid in this method ends with the same
                    // mirror.
                    BrickOben.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                    BrickOben.BooleanOperation = eBooleanOperation.SUBTRACT;
                    cncDiffChamfer.Solids.Add(BrickOben);

                    // End solids are added only for a length above 0.00001. A zero or negative
                    // length leaves just the long brick.
                    if (this.iFeed == 0 && base.dProcessingLength > 0.00001)
                    {
                        // This is the start cylinder, placed at X=&T. Since Lae=L-2T, the pair of
                        // cylinders sits at T and L-T; for L=100 and T=5 that is 5 and 95.
                        SolidZylinder ZylOben = new SolidZylinder((NcBaseNode)Client, "ZYLINDER", "&DSize", "&T", "8");
                        ZylOben.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                        ZylOben.Movements.Add(new NcMovementTranslation("&T", "&T*sin(45)", "-&T*cos(45)"));
                        ZylOben.Movements.Add(new NcMovementTranslation("0", "0.5*&WY", "-0.5*&HZ+&T"));
                        ZylOben.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));

                        ZylOben.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(ZylOben);


                        // This is the end cylinder, set Lae further along X than the first one.
                        SolidZylinder ZylOben2 = new SolidZylinder((NcBaseNode)Client, "ZYLINDER", "&DSize", "&T", "8");
                        ZylOben2.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                        ZylOben2.Movements.Add(new NcMovementTranslation("&T+&Lae", "&T*sin(45)", "-&T*cos(45)"));
                        ZylOben2.Movements.Add(new NcMovementTranslation("0", "0.5*&WY", "-0.5*&HZ+&T"));
                        ZylOben2.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));

                        ZylOben2.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(ZylOben2);
                    }


                    // For the curved feed, the two ends are closed with small bricks instead of
                    // cylinders, again only for a positive length.
                    if (this.iFeed == 1 && base.dProcessingLength > 0.00001)
                    {
                        // The brick measures DSIZE*cos(45) by DSIZE by DSize*cos(45). It is
                        // shifted, turned 45° about Y, shifted back and then turned -45° about X,
                        // so it is tilted in two axes before being placed on the edge.
                        SolidBrick BrickOben2 = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*cos(45)", "&DSIZE", "&DSize*cos(45)");
                        BrickOben2.Movements.Add(new NcMovementTranslation("0", "-&DSize*0.5", "0"));
                        BrickOben2.Movements.Add(new NcMovementRotationGRAD("0", "45", "0"));
                        BrickOben2.Movements.Add(new NcMovementTranslation("0", "&DSize*0.5", "-&DSize*0.5"));
                        BrickOben2.Movements.Add(new NcMovementRotationGRAD("-45", "0", "0"));
                        // The start brick sits at T*cos(45), and its partner sits at
                        // T*cos(45)+Lae, which equals L-T*cos(45). For L=100 and T=5 these are
                        // about 3.54 and 96.46.
                        BrickOben2.Movements.Add(new NcMovementTranslation("&T*cos(45)", "0.5*&WY", "-0.5*&HZ+&T"));
                        BrickOben2.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        BrickOben2.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(BrickOben2);

                        SolidBrick BrickOben2a = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*cos(45)", "&DSIZE", "&DSize*cos(45)");
                        BrickOben2a.Movements.Add(new NcMovementTranslation("0", "-&DSize*0.5", "0"));
                        BrickOben2a.Movements.Add(new NcMovementRotationGRAD("0", "45", "0"));
                        BrickOben2a.Movements.Add(new NcMovementTranslation("0", "&DSize*0.5", "-&DSize*0.5"));
                        BrickOben2a.Movements.Add(new NcMovementRotationGRAD("-45", "0", "0"));
                        // This is the end brick, identical to the previous one except for the Lae
                        // offset along X.
                        BrickOben2a.Movements.Add(new NcMovementTranslation("&T*cos(45)+&Lae", "0.5*&WY", "-0.5*&HZ+&T"));
                        BrickOben2a.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        BrickOben2a.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(BrickOben2a);
                    }
                }

                // Edge 23 follows the edge 12 pattern on the -Y side. The long brick keeps its 45°
                // tilt, but its Y offsets change sign.
                if (this.iEdge23 == 1)
                {
                    SolidBrick Brick2 = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*20*(&L==0)+&Lae", "&DSIZE", "&DSize");
                    Brick2.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                    Brick2.Movements.Add(new NcMovementTranslation("0.5*&L", "0", "0"));
                    // The Y part of the half-DSize shift is negated here, which puts the brick on
                    // the -Y side.
                    Brick2.Movements.Add(new NcMovementTranslation("0", "-(0.5*&DSize)*sin(45)", "-(0.5*&DSize)*cos(45)"));
                    Brick2.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "-0.5*&HZ+&T"));
                    Brick2.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                    Brick2.BooleanOperation = eBooleanOperation.SUBTRACT;
                    cncDiffChamfer.Solids.Add(Brick2);

                    if (this.iFeed == 0 && base.dProcessingLength > 0.00001)
                    {
                        SolidZylinder Zyl2 = new SolidZylinder((NcBaseNode)Client, "ZYLINDER", "&DSize", "&T", "8");
                        // On this edge the end cylinders turn -45° about X, the opposite of edge
                        // 12.
                        Zyl2.Movements.Add(new NcMovementRotationGRAD("-45", "0", "0"));
                        Zyl2.Movements.Add(new NcMovementTranslation("&T", "-&T*sin(45)", "-&T*cos(45)"));
                        Zyl2.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "-0.5*&HZ+&T"));
                        Zyl2.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Zyl2.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Zyl2);

                        SolidZylinder Zyl2a = new SolidZylinder((NcBaseNode)Client, "ZYLINDER", "&DSize", "&T", "8");
                        Zyl2a.Movements.Add(new NcMovementRotationGRAD("-45", "0", "0"));
                        Zyl2a.Movements.Add(new NcMovementTranslation("&T+&Lae", "-&T*sin(45)", "-&T*cos(45)"));
                        Zyl2a.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "-0.5*&HZ+&T"));
                        Zyl2a.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Zyl2a.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Zyl2a);
                    }

                    // These are the curved-feed end bricks for edge 23, placed at T*cos(45) and
                    // T*cos(45)+Lae on the -Y side.
                    if (this.iFeed == 1 && base.dProcessingLength > 0.00001)
                    {
                        SolidBrick Brick2b = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*cos(45)", "&DSIZE", "&DSize*cos(45)");
                        Brick2b.Movements.Add(new NcMovementTranslation("0", "-&DSize*0.5", "0"));
                        Brick2b.Movements.Add(new NcMovementRotationGRAD("0", "45", "0"));
                        Brick2b.Movements.Add(new NcMovementTranslation("0", "&DSize*0.5", "-&DSize*0.5"));
                        // The final X rotation is +45° here, against -45° at edge 12.
                        Brick2b.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                        Brick2b.Movements.Add(new NcMovementTranslation("&T*cos(45)", "-0.5*&WY", "-0.5*&HZ+&T"));
                        Brick2b.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Brick2b.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Brick2b);

                        SolidBrick Brick2a = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*cos(45)", "&DSIZE", "&DSize*cos(45)");
                        Brick2a.Movements.Add(new NcMovementTranslation("0", "-&DSize*0.5", "0"));
                        Brick2a.Movements.Add(new NcMovementRotationGRAD("0", "45", "0"));
                        Brick2a.Movements.Add(new NcMovementTranslation("0", "&DSize*0.5", "-&DSize*0.5"));
                        Brick2a.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                        Brick2a.Movements.Add(new NcMovementTranslation("&T*cos(45)+&Lae", "-0.5*&WY", "-0.5*&HZ+&T"));
                        Brick2a.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Brick2a.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Brick2a);
                    }
                }

                // Edge 34 lies on the -Y side and the +Z side. Both Y and Z offsets are negated
                // relative to edge 12, and Z is placed at 0.5*HZ-T.
                if (this.iEdge34 == 1)
                {
                    SolidBrick Brick3 = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*20*(&L==0)+&Lae", "&DSIZE", "&DSize");
                    Brick3.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                    Brick3.Movements.Add(new NcMovementTranslation("0.5*&L", "0", "0"));
                    // The Z part of the half-DSize shift is positive here, moving the brick toward
                    // +Z.
                    Brick3.Movements.Add(new NcMovementTranslation("0", "-(0.5*&DSize)*sin(45)", "(0.5*&DSize)*cos(45)"));
                    Brick3.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0.5*&HZ-&T"));
                    Brick3.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                    Brick3.BooleanOperation = eBooleanOperation.SUBTRACT;
                    cncDiffChamfer.Solids.Add(Brick3);

                    // These are the straight-feed end cylinders for edge 34, with a +45° X
                    // rotation and a positive Z offset.
                    if (this.iFeed == 0 && base.dProcessingLength > 0.00001)
                    {
                        SolidZylinder Zyl3 = new SolidZylinder((NcBaseNode)Client, "ZYLINDER", "&DSize", "&T", "8");
                        Zyl3.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                        Zyl3.Movements.Add(new NcMovementTranslation("&T", "-&T*sin(45)", "&T*cos(45)"));
                        Zyl3.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0.5*&HZ-&T"));
                        Zyl3.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Zyl3.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Zyl3);

                        SolidZylinder Zyl3a = new SolidZylinder((NcBaseNode)Client, "ZYLINDER", "&DSize", "&T", "8");
                        Zyl3a.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                        Zyl3a.Movements.Add(new NcMovementTranslation("&T+&Lae", "-&T*sin(45)", "&T*cos(45)"));
                        Zyl3a.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0.5*&HZ-&T"));
                        Zyl3a.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Zyl3a.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Zyl3a);
                    }

                    // These are the curved-feed end bricks for edge 34 at the same two X positions
                    // as on the other edges.
                    if (this.iFeed == 1 && base.dProcessingLength > 0.00001)
                    {
                        SolidBrick Brick3b = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*cos(45)", "&DSIZE", "&DSize*cos(45)");
                        Brick3b.Movements.Add(new NcMovementTranslation("0", "-&DSize*0.5", "0"));
                        Brick3b.Movements.Add(new NcMovementRotationGRAD("0", "45", "0"));
                        Brick3b.Movements.Add(new NcMovementTranslation("0", "&DSize*0.5", "-&DSize*0.5"));
                        // The X rotation is 135° here, compared with -45° at edge 12 and 45° at
                        // edge 23, which orients the end brick for this corner.
                        Brick3b.Movements.Add(new NcMovementRotationGRAD("135", "0", "0"));
                        Brick3b.Movements.Add(new NcMovementTranslation("&T*cos(45)", "-0.5*&WY", "0.5*&HZ-&T"));
                        Brick3b.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Brick3b.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Brick3b);

                        SolidBrick Brick3a = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*cos(45)", "&DSIZE", "&DSize*cos(45)");
                        Brick3a.Movements.Add(new NcMovementTranslation("0", "-&DSize*0.5", "0"));
                        Brick3a.Movements.Add(new NcMovementRotationGRAD("0", "45", "0"));
                        Brick3a.Movements.Add(new NcMovementTranslation("0", "&DSize*0.5", "-&DSize*0.5"));
                        Brick3a.Movements.Add(new NcMovementRotationGRAD("135", "0", "0"));
                        Brick3a.Movements.Add(new NcMovementTranslation("&T*cos(45)+&Lae", "-0.5*&WY", "0.5*&HZ-&T"));
                        Brick3a.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Brick3a.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Brick3a);
                    }
                }


                // Edge 41 lies on the +Y side and the +Z side at Y=0.5*WY and Z=0.5*HZ-T.
                if (this.iEdge41 == 1)
                {
                    SolidBrick Brick4 = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*20*(&L==0)+&Lae", "&DSIZE", "&DSize");
                    Brick4.Movements.Add(new NcMovementRotationGRAD("45", "0", "0"));
                    Brick4.Movements.Add(new NcMovementTranslation("0.5*&L", "0", "0"));
                    // Both the Y and Z parts of the half-DSize shift are positive on this edge.
                    Brick4.Movements.Add(new NcMovementTranslation("0", "(0.5*&DSize)*sin(45)", "(0.5*&DSize)*cos(45)"));
                    Brick4.Movements.Add(new NcMovementTranslation("0", "0.5*&WY", "0.5*&HZ-&T"));
                    Brick4.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                    Brick4.BooleanOperation = eBooleanOperation.SUBTRACT;
                    cncDiffChamfer.Solids.Add(Brick4);

                    if (this.iFeed == 0 && base.dProcessingLength > 0.00001)
                    {
                        SolidZylinder Zyl4 = new SolidZylinder((NcBaseNode)Client, "ZYLINDER", "&DSize", "&T", "8");
                        // The end cylinders of edge 41 turn -45° about X, like edge 23.
                        Zyl4.Movements.Add(new NcMovementRotationGRAD("-45", "0", "0"));
                        Zyl4.Movements.Add(new NcMovementTranslation("&T", "&T*sin(45)", "&T*cos(45)"));
                        Zyl4.Movements.Add(new NcMovementTranslation("0", "0.5*&WY", "0.5*&HZ-&T"));
                        Zyl4.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Zyl4.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Zyl4);

                        SolidZylinder Zyl4a = new SolidZylinder((NcBaseNode)Client, "ZYLINDER", "&DSize", "&T", "8");
                        Zyl4a.Movements.Add(new NcMovementRotationGRAD("-45", "0", "0"));
                        Zyl4a.Movements.Add(new NcMovementTranslation("&T+&Lae", "&T*sin(45)", "&T*cos(45)"));
                        Zyl4a.Movements.Add(new NcMovementTranslation("0", "0.5*&WY", "0.5*&HZ-&T"));
                        Zyl4a.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Zyl4a.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Zyl4a);
                    }

                    // These are the curved-feed end bricks for edge 41.
                    if (this.iFeed == 1 && base.dProcessingLength > 0.00001)
                    {
                        SolidBrick Brick4b = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*cos(45)", "&DSIZE", "&DSize*cos(45)");
                        Brick4b.Movements.Add(new NcMovementTranslation("0", "-&DSize*0.5", "0"));
                        Brick4b.Movements.Add(new NcMovementRotationGRAD("0", "45", "0"));
                        Brick4b.Movements.Add(new NcMovementTranslation("0", "&DSize*0.5", "-&DSize*0.5"));
                        // The X rotation is -135° here, the counterpart of the 135° used at edge
                        // 34.
                        Brick4b.Movements.Add(new NcMovementRotationGRAD("-135", "0", "0"));
                        Brick4b.Movements.Add(new NcMovementTranslation("&T*cos(45)", "0.5*&WY", "0.5*&HZ-&T"));
                        Brick4b.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Brick4b.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Brick4b);

                        SolidBrick Brick4a = new SolidBrick((NcBaseNode)cncDiffChamfer, "BRICK", "&DSIZE*cos(45)", "&DSIZE", "&DSize*cos(45)");
                        Brick4a.Movements.Add(new NcMovementTranslation("0", "-&DSize*0.5", "0"));
                        Brick4a.Movements.Add(new NcMovementRotationGRAD("0", "45", "0"));
                        Brick4a.Movements.Add(new NcMovementTranslation("0", "&DSize*0.5", "-&DSize*0.5"));
                        Brick4a.Movements.Add(new NcMovementRotationGRAD("-135", "0", "0"));
                        Brick4a.Movements.Add(new NcMovementTranslation("&T*cos(45)+&Lae", "0.5*&WY", "0.5*&HZ-&T"));
                        Brick4a.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                        Brick4a.BooleanOperation = eBooleanOperation.SUBTRACT;
                        cncDiffChamfer.Solids.Add(Brick4a);
                    }
                }

                // Each child parameter defaults to 0.0 and takes its value from the same-named &
                // expression. HZ and WY are bound the same way, though this method does not add
                // them to Client.
                cncDiffChamfer.Parameter.Add(new NcPara("RL", 0.0, "&RL"));
                cncDiffChamfer.Parameter.Add(new NcPara("Eck12", 0.0, "&Eck12"));
                cncDiffChamfer.Parameter.Add(new NcPara("Eck23", 0.0, "&Eck23"));
                cncDiffChamfer.Parameter.Add(new NcPara("Eck34", 0.0, "&Eck34"));
                cncDiffChamfer.Parameter.Add(new NcPara("Eck41", 0.0, "&Eck41"));
                cncDiffChamfer.Parameter.Add(new NcPara("L", 0.0, "&L"));
                cncDiffChamfer.Parameter.Add(new NcPara("Lae", 0.0, "&Lae"));
                cncDiffChamfer.Parameter.Add(new NcPara("T", 0.0, "&T"));
                cncDiffChamfer.Parameter.Add(new NcPara("Eint", 0.0, "&Eint"));
                cncDiffChamfer.Parameter.Add(new NcPara("HZ", 0.0, "&HZ"));
                cncDiffChamfer.Parameter.Add(new NcPara("WY", 0.0, "&WY"));

                // The child as a whole is marked SUBTRACT, in addition to each of its solids.
                cncDiffChamfer.BooleanOperation = eBooleanOperation.SUBTRACT;
                // The child is attached only after all solids and parameters are set, and the
                // filled parent node is returned.
                Client.Clients.Add((NcBaseObj)cncDiffChamfer);
                return Client;
            }
            catch (System.Exception ex) { Brivelin.PrilaZo.Logging.Log(this, ex); return null; }         
        }
    }
}
