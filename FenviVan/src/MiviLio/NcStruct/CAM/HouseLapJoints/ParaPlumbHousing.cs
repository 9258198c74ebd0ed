/*
 * Builds a plumb housing NC node of type 305 whose geometry sits in a child node, CNC_DIFF_1,
 * which is flagged as a boolean difference and added to the parent's Clients. The parent holds the
 * user values as NcPara entries. The child holds expression parameters that derive its own H, B,
 * T, E and IW from them, and its SolidParallelo is placed by those. The child's solid is set up
 * before the parent's parameters exist, and only formula strings are stored at that point.
 * Exceptions are logged and return null.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.HouseLapJoints
{
    //Parameterclass
    //Para.RL
    //Para.H Zapfenhöhe Höhe des Zapfens
    //Para.B Zapfenbreite
    //Para.iEdge 1 =links,  2 = rechts 
    //Para.Wi Kippwinkel
    //Para.iForm 1= horizontal 2= vertikal Kippachse Keiles: parallel zur Zapfenhöhe oder parallel zur Breite
    //Para.Arf Ausrissfrei
    //Para.IW von IW


    public class ParaPlumbHousing : ParaBaseHouseLapJoints
    {
        #region Parameters
        public double dHeight = 40 / 1000.0;
        public double dAngle = 30;
        public double dInnerAngle = 90;
        public int iEdge = 1;
        public int iForm = 0;

        #endregion
        //Parameterkopierer für normale Abbundnode
        public NcNode New_CNC()
        {
            try
            {
                //NcNode
                NcNode nCNC = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nCNC.Name = "PlumbHousing";

                //NcNode //Parameters für Differenzsolid 
                NcNode clientCNC = new NcNode(nCNC);
                clientCNC.Name = "CNC_DIFF_1";


                //Differenz-Solids
                NcStruct.Solids.SolidParallelo solid = new NcStruct.Solids.SolidParallelo(clientCNC, "PARA", "&DSize", "&B", "&H", "&IW");
                solid.Movements.Add(new NcMovementRotationGRAD("0", "90", "90"));
                // For the z offset, T 0 gives 0, and any other T gives -0.5*DSize+T: for example,
                // DSize 0.2 and T 0.04 give -0.06.
                solid.Movements.Add(new NcMovementTranslation("0.5*TAN(90-&IW)*&H", "0.5*&H", "-0.5*&DSize*(&T!=0)+&T"));
                // Only E 2, 3 or 4 adds an edge offset, so the default E 1 keeps the base
                // placement. With IW 90, TAN(0) is 0 and COS(0) is 1, so E 2 moves x by -B, E 3
                // moves x by -B and y by -H, and E 4 moves y by -H.
                solid.Movements.Add(new NcMovementTranslation("(-&B/COS(90-&IW))*(&E==2)", "0", "0"));
                solid.Movements.Add(new NcMovementTranslation("(-&B/COS(90-&IW)-&H*TAN(90-&IW))*(&E==3)", "-&H*(&E==3)", "0"));
                solid.Movements.Add(new NcMovementTranslation("(-&H*TAN(90-&IW))*(&E==4)", "-&H*(&E==4)", "0"));


                clientCNC.Solids.Add(solid);
                //ABBUND NCNODE//

                //NcPara
                nCNC.Parameter.Add(new NcPara("H", dHeight, null));
                nCNC.Parameter.Add(new NcPara("B", dWidth, null));
                nCNC.Parameter.Add(new NcPara("E", iEdge, null));
                nCNC.Parameter.Add(new NcPara("W", dAngle, null));
                nCNC.Parameter.Add(new NcPara("IW", dInnerAngle, null));
                nCNC.Parameter.Add(new NcPara("T", dDepth, null));
                nCNC.Parameter.Add(new NcPara("F", iForm, null));
                nCNC.Parameter.Add(new NcPara("Arf", splinterFree, null));
                nCNC.Typ = 305;
                nCNC.RefPageTyp = refPage;

                #region Differenz-NcNode //Parameters werden übergeben
                //Parameters für Differenzsolid 
                clientCNC.Parameter.Add(new NcPara("H", 0, "&DSize*(&H==0)+&H"));
                clientCNC.Parameter.Add(new NcPara("B", 0, "&DSize*(&B==0)+&B"));
                clientCNC.Parameter.Add(new NcPara("T", 0, "&T"));
                clientCNC.Parameter.Add(new NcPara("E", 0, "&E"));
                clientCNC.Parameter.Add(new NcPara("IW", 0, "&IW"));

                // The whole child is turned by -W about z and then shifted half the beam width in
                // y; this is the only place the parent's W is used.
                clientCNC.Movements.Add(new NcMovementRotationGRAD("0", "0", "-&W"));
                clientCNC.Movements.Add(new NcMovementTranslation("0", "-&WY*0.5", "0"));
                clientCNC.BooleanOperation = eBooleanOperation.Difference;
                nCNC.Clients.Add(clientCNC);
                #endregion
                return nCNC;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return null;
            }
        }
    }
}
