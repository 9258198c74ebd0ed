using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.PrilaZo;
namespace FenviVan.MiviLio.NcStruct.CAM.Saw
{
    /// <summary>
    /// Parameter set for a saw-cut dado; the location point doubles as the along-length and
    /// across-length measurements.
    /// </summary>
    public class ParaDadoWithSaw : CncSaws.ParaBaseSaw
    {
        public double Length
        {
            get { return this.locPt.x; }
            set { this.locPt.x = value; }
        }
        public double dBevel = 10.0;			//Bevel
        public double dDepth = 0.08;			//Depth
        public double dEndXMeas = 0.120;		//End X Measurement
        public double dEndLenMeas = 0.100;	//End Length Measurement
        public double crossY
        {
            //Across Length Measurement
            get { return this.locPt.y; }
            set { this.locPt.y = value; }
        }

        // Meas: 0 = End Measurement ,  1 = Cross Measurement
        public int iMeasurement;
        // SWLoc: 0 = End , 1 = Normal to Seg.- End Length ,2 = Normal to Seg.- Cross Length , 3 = Middle
        public int iSawBladeLoc;
        // OffCut: 0 = No , 1 = Roof Section A , 2 = Roof Section B , 3 = Both
        public int iOffcut;
        // Prepared for Other Values
        public eRefPageTyp refPage = eRefPageTyp.OFFSET_BOTTOM_MIDPOINT;

        #region New Cnc and Versioning
        public NcNode New_CNC()
        {
            try
            {
                // Parameter names below are the keys the formulas reference with an ampersand, so
                // renaming one silently breaks every formula that uses it.
                NcNode xCnc = CncBase.New_CNC();
                xCnc.Name = "DadoWithSaw";
                xCnc.Parameter.Add(new NcPara("Bem", this.iMeasurement));		//Measurement NewPara
                xCnc.Parameter.Add(new NcPara("Tie", this.dDepth));			//Depth
                xCnc.Parameter.Add(new NcPara("Nei", this.dBevel));			//Bevel
                xCnc.Parameter.Add(new NcPara("Lage", this.iSawBladeLoc));		//Cutting Pos

                xCnc.Parameter.Add(new NcPara("QmE", this.dEndXMeas));			// X Coordinate if Measurement = 0(End Measur.)
                xCnc.Parameter.Add(new NcPara("LaeE", this.dEndLenMeas));			//Along the Length
                // QmA and LaeA come from the location point, so moving the point changes the blade
                // line, not just its placement.
                xCnc.Parameter.Add(new NcPara("QmA", this.crossY));			//Across the Length
                xCnc.Parameter.Add(new NcPara("LaeA", this.Length));			//Along the Length

                xCnc.Parameter.Add(new NcPara("Kl", this.iOffcut));				//Offcut

                xCnc.Typ = 0x6D;
                xCnc.RefPageTyp = this.refPage;

                //Solid Saw
                NcNode newCncSaw = new NcNode(xCnc);
                // The child node is subtracted from the beam, so its solid is the material the saw
                // removes.
                newCncSaw.Name = "CNC_DIFF_1";

                // Brick thickness 0.006 is the blade kerf; the length comes from the child formula
                // L.
                SolidBrick solidSawBack = new SolidBrick(newCncSaw, "BRICK", "&L", "0.006", "&DSIZE");
                // With end measurement the depth is applied after the tilt, along the rotated
                // axis; otherwise it is folded into the start height as T/cos(Wix) so the vertical
                // depth still equals T.
                if (this.iMeasurement == 0)
                {
                    // Shifts half the kerf to one side by cutting position: La 0 gives +0.003, La
                    // 1 gives -0.003, any other value 0, centring the blade.
                    solidSawBack.Movements.Add(new NcMovementTranslation("0.5*&L", "0.003*(&La==0)-0.003*(&La==1)", "-0.5*&DSize"));
                    solidSawBack.Movements.Add(new NcMovementRotationGRAD("-&Wix", "0", "-&Wiz"));
                    solidSawBack.Movements.Add(new NcMovementTranslation("0", "0", "&T"));//Depth

                }
                else
                {
                    solidSawBack.Movements.Add(new NcMovementTranslation("0.5*&L", "0.003*(&La==0)-0.003*(&La==1)", "-0.5*&DSize+&T/cos(&Wix)"));
                    solidSawBack.Movements.Add(new NcMovementRotationGRAD("-&Wix", "0", "-&Wiz"));
                }
                newCncSaw.Solids.Add(solidSawBack);

                // Straight-line distance between the end and cross points, e.g. a 0.3 by 0.4
                // offset gives a blade length of 0.5.
                newCncSaw.Parameter.Add(new NcPara("L", 0.0, "SQRT((&LaeE-&LaeA)*(&LaeE-&LaeA)+(&QmE-&QmA)*(&QmE-&QmA))"));//Length of Saw Blade(mm)
                newCncSaw.Parameter.Add(new NcPara("Wix", 0.0, "&Nei"));		//Angle X
                // Divides by zero when both points share the same length position.
                newCncSaw.Parameter.Add(new NcPara("Wiz", 0.0, "atan((&QmE-&QmA)/(&LaeE-&LaeA))"));   //Angle Z
                newCncSaw.Parameter.Add(new NcPara("T", 0.0, "&Tie"));	        //Depth
                newCncSaw.Parameter.Add(new NcPara("La", 0.0, "&Lage"));		    //Cutting Position

                newCncSaw.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));

                newCncSaw.BooleanOperation = eBooleanOperation.Difference;
                xCnc.Clients.Add(newCncSaw);

                return xCnc;
            }
            catch (System.Exception ex)
            {
                // Any failure while building yields null, so callers must check the result.
                Brivelin.PrilaZo.Logging.Log(this, ex);
                return null;
            }
        }
        #endregion

    }
}
