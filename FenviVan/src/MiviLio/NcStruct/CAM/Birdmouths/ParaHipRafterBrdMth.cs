/*
 * Builds the NC node for a hip rafter birdmouth as a subtractive child node holding two
 * parallelepipeds. The second one is offset by a purlin-width term and marked subtractive within
 * the child. The child's own parameters are expressions over the main node's. Its movement list
 * places the cut by depth, purlin angle, location, bevel and side.
 */
using System;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;

using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
	public class ParaHipRafterBrdMth : ParaBaseBirdmouth
	{
		public double	bevel			= 30;
		public double	angle			= 45;
		public double	purlinAngle		= 90;
		public double	hipHeight		= 0.220;
		public double	verticalDepth	= 0.190;

		public int		location		= 0;
		
		public NcNode New_CNC()
		{
			try
			{
				NcNode mainNode = CncBase.New_CNC();
				mainNode.Name		= "HipRafterBrdMth";
				//------------------------------------------------
				NcNode subNode = new NcNode( mainNode );
				subNode.Name = "CNC_DIFF_1";

				SolidParallelo solid	= new SolidParallelo( subNode, "PARA",
				                                              "&L",
				                                              "&L",
				                                              "&L",
				                                              "&Wi");

				solid.Movements.Add( new NcMovementTranslation("0.5*&L", "(&L*0.5)/tan(&Wi)", "0.5*&L") );
				solid.Movements.Add( new NcMovementRotationGRAD("0", "-90", "90-0.5*&Wi") );

				subNode.Solids.Add( solid );


				// The first size is &L2 only when B is nonzero, so with PfB 0 this solid has zero
				// size; L2 is 0.1 longer than L.
				SolidParallelo solid2	= new SolidParallelo( subNode, "PARA",
				                                              "&L2*(&B!=0)",
				                                              "&L2",
				                                              "&L2",
				                                              "&Wi");

				solid2.Movements.Add( new NcMovementTranslation("0.5*&L2", "(&L2*0.5)/tan(&Wi)", "0.5*&L2") );
				solid2.Movements.Add( new NcMovementRotationGRAD("0", "-90", "90-0.5*&Wi") );
				solid2.Movements.Add( new NcMovementTranslation("&B/COS(90-0.5*&Wi)", "0", "0") );
				// Marked subtractive, unlike the first solid.
				solid2.BooleanOperation = eBooleanOperation.SUBTR;

				subNode.Solids.Add( solid2 );

				//------------------------------------------------
				mainNode.Parameter.Add( new NcPara("RL",    RL,    null) );
				mainNode.Parameter.Add( new NcPara("Loc",	location, null) );
				mainNode.Parameter.Add( new NcPara("Nei",	bevel, null) );
				mainNode.Parameter.Add( new NcPara("Grw",	angle, null) );
				mainNode.Parameter.Add( new NcPara("Hgl",	hipHeight, null) );
				mainNode.Parameter.Add( new NcPara("Obh",	verticalDepth, null) );
				mainNode.Parameter.Add( new NcPara("PfB",	purlinWidth,  null) );
				mainNode.Parameter.Add( new NcPara("PfW",	purlinAngle, null));
				mainNode.Parameter.Add( new NcPara("Fre",	reliefCut,  null) );
				mainNode.Parameter.Add( new NcPara("Arf",	splinterFree,  null) );

				mainNode.Typ = 2031;
				mainNode.RefPageTyp = refPage;				

				//-------------------------------------------------
				subNode.Parameter.Add( new NcPara("L",	0, "&DSIZE") );
				subNode.Parameter.Add( new NcPara("L2",	0, "&DSIZE+0.1") );
				subNode.Parameter.Add( new NcPara("B",	0, "&PfB") );
				subNode.Parameter.Add( new NcPara("Wi",	0, "&PfW") );
				subNode.Parameter.Add( new NcPara("Grw",0, "&GrW") );

				// The movements run from depth through the purlin-angle turn (with PfW 90 it is
				// Grw - 45), the Loc mirror, the bevel and the two RL mirrors, ending with the
				// shift by -0.5*WY and HGl. Reordering them changes where the cut lands.
				subNode.Movements.Add( new NcMovementTranslation("0", "0","-&Obh") );
				subNode.Movements.Add( new NcMovementRotationGRAD("0" ,"0", "&Grw-0.5*&PfW") );
				subNode.Movements.Add( new NcMovementMirrow("0", "&Loc==0", "0") );
				subNode.Movements.Add( new NcMovementRotationGRAD("0" , "-&Nei", "0") );
				subNode.Movements.Add( new NcMovementMirrow("&RL", "0", "0") );	
				subNode.Movements.Add( new NcMovementMirrow("0", "&RL", "0") );	
				subNode.Movements.Add( new NcMovementTranslation("0" , "-0.5*&WY", "&HGl") );

				subNode.BooleanOperation = eBooleanOperation.SUBTR;

				mainNode.Clients.Add( subNode );

				return mainNode;
			}
			catch(Exception ee)
			{
				// On failure the exception is logged and null is returned, so callers must check
				// the result.
				Logging.Log( this, ee );
				return null;
			}
		}
	}
}
