/*
 * Builds an NC machining node for a groove. The public fields are copied into named node
 * parameters, and a child subtraction node holds up to two brick solids whose placement is written
 * as formula strings that refer to those parameters with '&'. New_CNC starts from
 * CncBase.New_CNC(), adds the parameters, type 700 and the reference page, then builds the child.
 * The child re-exports the parent names and also WY and HZ, which this method never adds to the
 * parent node. Any exception is logged and yields null.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;
using Brivelin.PrilaZo;

namespace FenviVan.MiviLio.NcStruct.CAM.BlockingGroove
{
    public class ParaBlockingGroove : CncBasePara
    {
        public eRefPageTyp refPage = eRefPageTyp.eExternal6Sides;
        public int RL;
        /// <summary>
        /// Exported as NBs; only the value 1 adds the first brick, and any other value omits it.
        /// </summary>
        public int iGrvSide = 1;
        /// <summary>
        /// Exported as NGs; only the value 1 adds the second brick.
        /// </summary>
        public int iGrvOpp = 1;
        /// <summary>
        /// Exported as Wi and used negated as the rotation about z of both bricks.
        /// </summary>
        public double dAngle = 25;
        public double dBevel;
        public double dDepth = 0.015;
        public double dWidth = 0.020;

        /// <summary>
        /// Length, crossY and crossZ read and write the x, y and z of the inherited locPt, so
        /// setting them moves the operation's location point.
        /// </summary>
        public double Length
        {
            get { return this.locPt.x; }
            set { this.locPt.x = value; }
        }

        public double crossY
        {
            get { return this.locPt.y; }
            set { this.locPt.y = value; }
        }

        public double crossZ
        {
            get { return this.locPt.z; }
            set { this.locPt.z = value; }
        }

        public NcNode New_CNC()
        {
            try
            {
                NcNode node = CncBase.New_CNC(); // machining NC-Node
                node.Name = "BlockingGroove";

                node.Parameter.Add(new NcPara("RL", RL));
                node.Parameter.Add(new NcPara("NBs", iGrvSide));
                node.Parameter.Add(new NcPara("NGs", iGrvOpp));
                node.Parameter.Add(new NcPara("Wi", dAngle));
                node.Parameter.Add(new NcPara("Nei", dBevel));
                node.Parameter.Add(new NcPara("T", dDepth));
                node.Parameter.Add(new NcPara("B", dWidth));

                node.Typ = 700;
                node.RefPageTyp = refPage;

                // The child is constructed against the parent and also attached to node.Clients
                // below; without that Add the bricks would not be part of the returned tree.
                NcNode nBoolean1 = new NcNode(node);
                nBoolean1.Name = "CNC_DIFF_1";

                if (iGrvSide == 1)
                {
                    // Movements apply in list order. The brick is shifted half its width in x and
                    // half DSIZE down in z, mirrored by RL, tilted by Nei about y and turned by
                    // -Wi about z. It is then moved by half WY in y and by T in z. Putting the
                    // rotations after the first shift makes them turn the already offset brick.
                    SolidBrick bk1 = new SolidBrick(nBoolean1, "BRICK", "&B", "&DSIZE", "&DSIZE");
                    bk1.Movements.Add(new NcMovementTranslation("-0.5*&B", "0", "-0.5*&DSize"));
                    bk1.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                    bk1.Movements.Add(new NcMovementRotationGRAD("0", "&Nei", "0"));
                    bk1.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Wi*-1"));
                    bk1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "&T"));
                    // (&NBs==0) evaluates to 1 or 0, so the brick drops a full DSize only when NBs
                    // is 0; with DSize 1 and NBs 0 the shift is -1, otherwise 0.
                    bk1.Movements.Add(new NcMovementTranslation("0", "0", "-&DSize*(&NBs==0)"));
                    nBoolean1.Solids.Add(bk1);
                }
                if (iGrvOpp == 1)
                {
                    SolidBrick bk2 = new SolidBrick(nBoolean1, "BRICK", "&B", "&DSIZE", "&DSIZE");
                    // The second brick starts half DSize up instead of down and tilts by -Nei. It
                    // is lifted by HZ before the z rotation and lowered by T, mirroring the first
                    // brick about the piece's height.
                    bk2.Movements.Add(new NcMovementTranslation("-0.5*&B", "0", "0.5*&DSize"));
                    bk2.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                    bk2.Movements.Add(new NcMovementRotationGRAD("0", "-&Nei", "0"));
                    bk2.Movements.Add(new NcMovementTranslation("0", "0", "&HZ"));
                    bk2.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Wi*-1"));
                    bk2.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "-&T"));
                    bk2.Movements.Add(new NcMovementTranslation("0", "0", "&DSize*(&NGs==0)"));
                    // Uniting it with the first brick lets both cuts be removed by the single
                    // subtraction of the child.
                    bk2.BooleanOperation = eBooleanOperation.eUnite;
                    nBoolean1.Solids.Add(bk2);
                }

                // Each child parameter has literal 0 and a formula naming a parameter, so the
                // names the brick formulas use are declared on the child itself.
                nBoolean1.Parameter.Add(new NcPara("RL", 0, "&RL"));
                nBoolean1.Parameter.Add(new NcPara("NBs", 0, "&NBs"));
                nBoolean1.Parameter.Add(new NcPara("NGs", 0, "&NGs"));
                nBoolean1.Parameter.Add(new NcPara("Wi", 0, "&Wi"));
                nBoolean1.Parameter.Add(new NcPara("Nei", 0, "&Nei"));
                nBoolean1.Parameter.Add(new NcPara("T", 0, "&T"));
                nBoolean1.Parameter.Add(new NcPara("B", 0, "&B"));
                nBoolean1.Parameter.Add(new NcPara("WY", 0, "&WY"));
                nBoolean1.Parameter.Add(new NcPara("HZ", 0, "&HZ"));
                // If neither flag is 1, the child is added with no solids.
                nBoolean1.BooleanOperation = eBooleanOperation.eSubtraction;
                node.Clients.Add(nBoolean1);
                return node;
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and yields null.
                Brivelin.PrilaZo.Logging.Log(this, ex);
                return null;
            }
        }
    }
}
