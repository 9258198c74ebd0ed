/*
 * Holds the shared input values for birdmouth machining parameters. In ParaBirdmouth it turns them
 * into an NC node with named parameters and one brick solid, whose sizes and movements are
 * expressions over those parameters. Length, crossY and crossZ read and write the x, y and z of
 * the inherited locPt.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
	public class ParaBaseBirdmouth : CncBasePara
	{
		public double Length
		{
			set 
			{
				locPt.x = value;
			}
			get
			{
				return locPt.x;
			}
		}

		public double crossY
		{
			set 
			{
				locPt.y = value;
			}
			get
			{
				return locPt.y;
			}
		}
		
		public double crossZ 
		{
			set 
			{
				locPt.z = value;
			}
			get
			{
				return locPt.z;
			}
		}

		public ParaBaseBirdmouth()
		{
		}

		/////////////////////////////////////////////////////////////////////////////////////////////
		// Variablen
		public int		RL				= 0;
		/// <summary>
		/// These integer values, like RL, are passed unchanged as NC parameter values by the
		/// subclasses that use them.
		/// </summary>
		public int		withDill		= 0;
		public int		splinterFree	= 0;
		public int      reliefCut		= 0;

		public double	purlinWidth		= 0.0;

		public eRefPageTyp refPage		= eRefPageTyp.BOTTOM;
	}


	public class ParaBirdmouth : ParaBaseBirdmouth
	{

		/// <summary>
		/// Builds the node; on any exception it logs and returns null, so callers must check the
		/// result.
		/// </summary>
		public NcNode New_CNC()
		{
			try
			{
				NcNode mainNode = CncBase.New_CNC();
				mainNode.Name		= "Birdmouth";
				mainNode.Parameter.Add( new NcPara("RL",    RL,    null) );
				mainNode.Parameter.Add( new NcPara("Nei",   angle, null) );
				mainNode.Parameter.Add( new NcPara("Tie",   depth, null) );
				mainNode.Parameter.Add( new NcPara("Boh",   withDill,  null) );
				mainNode.Parameter.Add( new NcPara("PfB",   purlinWidth,  null) );
				mainNode.Parameter.Add( new NcPara("Arf",   splinterFree,  null) );

				mainNode.Typ = 200;
				mainNode.RefPageTyp = refPage;
				//----------------------------------------
				SolidBrick mainSolid = new SolidBrick( mainNode, "BRICK", "&DSIZE*(&PfB==0)+&PfB","&DSIZE","&DSIZE");
				// The brick's first size is PfB when nonzero and DSIZE otherwise: with PfB 0.12
				// the term &DSIZE*(&PfB==0) is 0 and the size is 0.12. This shift moves it by half
				// that size along the first axis and down by half DSIZE. It is then turned by
				// -Nei, raised by Tie and mirrored by RL.
				mainSolid.Movements.Add( new Brivelin.CyNcStruct.NcMovementTranslation("0.5*(&DSIZE*(&PfB==0)+&PfB)", "0", "-0.5*&DSIZE") );
				mainSolid.Movements.Add( new Brivelin.CyNcStruct.NcMovementRotationGRAD("0", "-&Nei", "0") );
				mainSolid.Movements.Add( new Brivelin.CyNcStruct.NcMovementTranslation("0", "0", "&Tie") );
				mainSolid.Movements.Add( new Brivelin.CyNcStruct.NcMovementMirrow("&RL", "0", "0") );	
				
				mainNode.Solids.Add( mainSolid );
				return mainNode;
			}
			catch (System.Exception ex)
			{
				Brivelin.PrilaZo.Logging.Log(this, ex);
				return null;
			}
		}

		public double angle = 38.0;
		public double depth = 0.03;

	}
}
