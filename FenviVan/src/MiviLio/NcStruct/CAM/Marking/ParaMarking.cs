/*
 * Builds an NC node for a marking made of one or two line solids of length WY. Each line is turned
 * 90 about x, angled by Wi about z, shifted by half WY in y and mirrored by RL. A second, united
 * line is added when the mark distance is positive, offset in x by D divided by cos(Wi). Any
 * exception is logged and yields null.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.PrilaZo;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Marking
{
    public class ParaMarking : CncBasePara
    {
        public eRefPageTyp refPage = eRefPageTyp.eExternal6Sides;
        public int RL;
        /// <summary>
        /// Exported as D; values at or below 0.00001, including zero and negatives, give a single
        /// line.
        /// </summary>
        public double dDouMarkDis = 0.1;
        /// <summary>
        /// Exported as Wi, the z rotation of both lines and the angle in the second line's offset.
        /// </summary>
        public double dAngle = 20;

        /// <summary>
        /// Length, crossY and crossZ map directly onto the inherited locPt coordinates.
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
                node.Name = "Marking";

                node.Parameter.Add(new NcPara("RL", RL));
                node.Parameter.Add(new NcPara("D", dDouMarkDis));
                node.Parameter.Add(new NcPara("Wi", dAngle));

                node.Typ = 600;
                node.RefPageTyp = refPage;

                // The line's length is the formula &WY, so it follows whatever WY resolves to
                // rather than a value set here.
                SolidLine sd1 = new SolidLine(node, "LINE", "&WY");
                sd1.Movements.Add(new NcMovementRotationGRAD("90", "0", "0"));
                sd1.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Wi"));
                sd1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                sd1.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));

                node.Solids.Add(sd1);

                if (dDouMarkDis > 0.00001)
                {
                    SolidLine sd2 = new SolidLine(node, "LINE", "&WY");
                    sd2.Movements.Add(new NcMovementRotationGRAD("90", "0", "0"));
                    sd2.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Wi"));
                    // The x offset is D/cos(Wi) so it grows with the angle; with Wi 0 it equals D
                    // exactly.
                    sd2.Movements.Add(new NcMovementTranslation("-(&D/cos(&Wi))", "-0.5*&WY", "0"));
                    sd2.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                    // United so both lines form one marking solid.
                    sd2.BooleanOperation = eBooleanOperation.eUnite;
                    node.Solids.Add(sd2);
                }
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
