using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.PrilaZo;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.Drilling
{
    //Parameterclass
    //Para.Boh
    //Para.LT
    //Para.Arf
    public class ParaSimpleDrilling : ParaBaseDrilling
    {
        public int splinterFree = 0;

        //Parameterkopierer für normale Abbundnode
        public NcNode New_CNC()
        {
            try
            {
                //NC-Knoten erstellen
                NcNode nCNC = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nCNC.Name = "SimpleDrilling";

                //NC-Parameter erstellen
                nCNC.Parameter.Add(new NcPara("Boh", dDrillDia,null));
                nCNC.Parameter.Add(new NcPara("LT", dDepth, null));
                // splinterFree is written under the name Arf.
                nCNC.Parameter.Add(new NcPara("Arf", splinterFree, null));
                nCNC.Typ = 400;
                nCNC.RefPageTyp = refPage;

                // Cylinder length is DSize and radius is half the drill diameter Boh; "8" is
                // passed as the last argument.
                NcStruct.Solids.SolidZylinder zylinder = new NcStruct.Solids.SolidZylinder(nCNC,"ZYLINDER", "&DSize","0.5*&Boh","8");
                // Centres the cylinder across the beam width and offsets it by depth; when LT is 0
                // the factor (&LT!=0) drops the depth shift to 0, so the hole stays centred on
                // DSize.
                zylinder.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "(-0.5*&DSize+&LT)*(&LT!=0)"));
                nCNC.Solids.Add(zylinder);

                return nCNC;
            }
            catch (System.Exception ex) { Logging.Log(this, ex); return null; }
        }
    }
}
