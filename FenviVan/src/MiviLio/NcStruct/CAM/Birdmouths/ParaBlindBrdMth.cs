/*
 * Builds the NC node for a blind birdmouth from the same tilted brick as ParaBirdmouth, tagged
 * with type 210 and extra parameters for an offset depth, a return and a side location. Two
 * choices are made in C# when New_CNC runs, not in the NC expressions. A zero dDepth adds a shift
 * by &HZ-&ObH, and RL selects which Lage value shifts the brick to which side.
 */
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
	public class ParaBlindBrdMth : ParaBaseBirdmouth
	{
		public double dAngle					= 38.0;
		public double dDepth					= 0.03;
		public double dBmthDpthX				= 0.0;
		public double dReturn					= 0.03;

		public int iLocation					= 0;

		public NcNode New_CNC()
		{
			try
			{
				NcNode mainNode = CncBase.New_CNC();
				mainNode.Name		= "BlindBirdmouth";
				mainNode.Parameter.Add( new NcPara("RL",    RL,    null) );
				mainNode.Parameter.Add( new NcPara("Nei",   dAngle, null) );
				mainNode.Parameter.Add( new NcPara("Tie",   dDepth, null) );
				mainNode.Parameter.Add( new NcPara("ObH",   dBmthDpthX, null) );
				mainNode.Parameter.Add( new NcPara("PfB",   purlinWidth,  null) );
				mainNode.Parameter.Add( new NcPara("Boh",   withDill,  null) );
				mainNode.Parameter.Add( new NcPara("Rue",   dReturn, null) );
				mainNode.Parameter.Add( new NcPara("Lage",  iLocation, null) );		
				mainNode.Parameter.Add( new NcPara("Arf",   splinterFree,  null) );

				mainNode.Typ = 210;
				mainNode.RefPageTyp = refPage;
				//----------------------------------------
				SolidBrick mainSolid = new SolidBrick( mainNode, "BRICK", "&DSIZE*(&PfB==0)+&PfB","&DSIZE","&DSIZE");
				mainSolid.Movements.Add( new NcMovementTranslation("0.5*(&DSIZE*(&PfB==0)+&PfB)", "0", "-0.5*&DSIZE") );
				mainSolid.Movements.Add( new NcMovementRotationGRAD("0", "-&Nei", "0") );
				mainSolid.Movements.Add( new NcMovementTranslation("0", "0", "&Tie") );
				
				// dDepth is a double, so it is compared with a tolerance; any depth below 0.00001
				// counts as zero.
				if(dDepth<0.00001)
				{
					mainSolid.Movements.Add( new NcMovementTranslation("0", "0", "&HZ-&ObH") );
				}

				if(RL == 0)
				{
					// Only one of the two shifts is nonzero, since each is multiplied by a Lage
					// test; for a Lage other than 0 or 1 both are zero. With DSIZE 0.3, WY 0.1 and
					// Rue 0.03 the shift is 0.15 - 0.05 + 0.03 = 0.13.
					mainSolid.Movements.Add( new NcMovementTranslation("0","(0.5*&DSIZE-0.5*&WY+&Rue)*(&Lage==0)","0") );		
					mainSolid.Movements.Add( new NcMovementTranslation("0","(-0.5*&DSIZE+0.5*&WY-&Rue)*(&Lage==1)","0") );		
				}
				else
				{
					mainSolid.Movements.Add( new NcMovementTranslation("0","(0.5*&DSIZE-0.5*&WY+&Rue)*(&Lage==1)","0") );		
					mainSolid.Movements.Add( new NcMovementTranslation("0","(-0.5*&DSIZE+0.5*&WY-&Rue)*(&Lage==0)","0") );		
				}

				mainSolid.Movements.Add( new NcMovementMirrow("&RL", "0", "0") );	
				
				mainNode.Solids.Add( mainSolid );
				return mainNode;
			}
			catch (System.Exception ex)
			{
				Brivelin.PrilaZo.Logging.Log(this, ex);
				return null;
			}
		}
	}
}
