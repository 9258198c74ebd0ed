/*
 * Describes a slot as a single brick. New_CNC stores the length, depth, width, RL and splinterFree
 * as parameters L, T, B, RL and Arf on a node of type 800. It then adds an L by B by DSIZE brick,
 * placed by expressions and mirrored by &RL. Exceptions are logged and give null.
 */
using Brivelin.CyNcStruct;

namespace FenviVan.MiviLio.NcStruct.CAM.Slot
{
	/// <summary>
	/// Summary description for SlotStruct.
	/// </summary>

	#region Slot
	public class ParaSlot : Brivelin.CyNcStruct.CAM.CncBasePara
	{
        public Brivelin.CyNcStruct.eRefPageTyp refPage = Brivelin.CyNcStruct.eRefPageTyp.eEdge;
        public double dMrtseLngth = 0.100;
        public double dDepth = 0.040;
        public double dWidth = 0.020;
        public int RL = 0;
        public int splinterFree = 0;

        #region Definition through Properties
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
				nc.Name = "Slot";

				nc.Parameter.Add(new Brivelin.CyNcStruct.NcPara("RL",(double)RL));
                nc.Parameter.Add(new NcPara("L", dMrtseLngth));
                nc.Parameter.Add(new NcPara("T", dDepth));
                nc.Parameter.Add(new NcPara("B", dWidth));
                nc.Parameter.Add(new NcPara("Arf", splinterFree));

				nc.Typ = 800;
				nc.RefPageTyp = refPage;

				Brivelin.CyNcStruct.Solids.SolidBrick CNC_BRICK_1 = new Brivelin.CyNcStruct.Solids.SolidBrick(nc, "BRICK", "&L", "&B", "&DSIZE");
				// The z offset is T-0.5*DSize when T is non-zero and 0 when T is 0. For DSize 1
				// and the default T 0.040 it is -0.46, and the x shift for the default length is
				// -0.05.
				CNC_BRICK_1.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("-0.5*&L", "-0.5*&WY", "(&T!=0)*-0.5*&DSize+&T"));
				CNC_BRICK_1.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("&RL", "0", "0"));
				nc.Solids.Add(CNC_BRICK_1);

				return nc;
			}
			catch (System.Exception ex)
			{
				Brivelin.PrilaZo.Logging.Log(this, ex);
				return null;
			}
		}
    }
    #endregion
}
