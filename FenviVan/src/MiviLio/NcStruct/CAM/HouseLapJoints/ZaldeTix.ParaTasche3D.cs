/*
 * Builds a 3D pocket node holding one brick of width B, length L and height DSIZE. New_CNC stores
 * the house length, the width and the three angle fields as parameters. The brick's movements then
 * read these back through names such as "&Wi". On any exception it logs and returns null.
 */
using System;
using Brivelin.CyNcStruct;


namespace FenviVan.MiviLio.NcStruct.CAM.HouseLapJoints
{
    /// <summary>
    /// 3D pocket node of FenviVan
    /// </summary>
    public class ParaTasche3D : ParaBaseHouseLapJoints
    {
        /// <summary>
        /// dAngle feeds Wi, dBevel1 feeds Nei and dBevel2 feeds DWi. Both bevels start at zero.
        /// </summary>
        public double dAngle = 30.0;
        public double dBevel1;
        public double dBevel2;
        public Brivelin.CyNcStruct.NcNode New_CNC()
        {
            try
            {
                Brivelin.CyNcStruct.NcNode oNode;
                Brivelin.CyNcStruct.Solids.SolidBrick oBrick;
                //
                oNode = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                oNode.Name = "Tasche3D";
                oNode.Parameter.Add(new NcPara("L", dHouseLength));
                oNode.Parameter.Add(new NcPara("B", dWidth));
                oNode.Parameter.Add(new NcPara("Wi", dAngle));
                oNode.Parameter.Add(new NcPara("Nei", dBevel1));
                oNode.Parameter.Add(new NcPara("DWi", dBevel2));
                //
                oNode.Typ = 308;
                oNode.RefPageTyp = refPage;
                //
                oBrick = new Brivelin.CyNcStruct.Solids.SolidBrick(oNode, "BRICK", "&B", "&L", "&DSIZE");
                oBrick.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("0", "0", "-0.5*&DSize"));
                // The list holds a turn of -DWi about the third axis, then -Nei about the second,
                // then Wi about the third. With both bevels at zero, only the Wi turn (30 by
                // default) is non-zero.
                oBrick.Movements.Add(new Brivelin.CyNcStruct.NcMovementRotationGRAD("0", "0", "-&DWi"));
                oBrick.Movements.Add(new Brivelin.CyNcStruct.NcMovementRotationGRAD("0", "-&Nei", "0"));
                oBrick.Movements.Add(new Brivelin.CyNcStruct.NcMovementRotationGRAD("0", "0", "&Wi"));
                oBrick.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("0", "-&Wy*0.5", "0"));
                oNode.Solids.Add(oBrick);
                //
                return oNode;
            }
            catch (Exception Exc)
            {
                Brivelin.PrilaZo.Logging.Log(this, Exc);
                return null;
            }
        }
    }
}
