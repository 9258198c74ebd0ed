using System;

using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.PrilaZo;

using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.IxreTia;

namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
	/// <summary>
	/// The automatic CNC joints of the roofs' timber: when a roof asks for its joints
	/// (eRoofStyleCncJointsAutomatic with its statical structure) the structure places them, and
	/// each seat cut it asks for (a ParaBirdmouthEvent) is placed on the rafter as a birdmouth
	/// over the top face of its supporting beam. The placed node is handed back in returnedData.
	/// </summary>
	public static class AutoBirdmouths
	{
		/// <summary>
		/// Listens to the roofs' events; a second call changes nothing.
		/// </summary>
		public static void Register()
		{
			AECEvents.OnInsertObject -= OnInsertObject;
			AECEvents.OnInsertObject += OnInsertObject;
			AECEvents.OnPlaceCnc -= OnPlaceCnc;
			AECEvents.OnPlaceCnc += OnPlaceCnc;
		}

		private static void OnInsertObject(object sender, AECEventArgs args)
		{
			RoofStaticalStructure structure = args.data as RoofStaticalStructure;
			if (args.description == eAECEventArgsDescription.eRoofStyleCncJointsAutomatic && structure != null)
				structure.PlaceCncJointsAutomatic();
		}

		private static void OnPlaceCnc(object sender, AECEventArgs args)
		{
			ParaBirdmouthEvent para = args.data as ParaBirdmouthEvent;
			if (para == null || para.birdMouthElement == null || para.supportingElement1 == null)
				return;
			try
			{
				NcNode placed = PlaceBirdmouth(para.birdMouthElement.Bough, para.supportingElement1.Bough);
				if (placed != null)
				{
					if (para.isAutoCnc)
						placed.Attributes.Add(CncParaEvents.CreateAutoNcAttribute());
					args.returnedData = placed;
				}
			}
			catch (Exception ex)
			{
				Logging.Log(sender, ex);
			}
		}

		/// <summary>
		/// The seat cut of the beam on the top face of the support, placed on the beam's bottom
		/// page: its plumb face at the support's lower edge of the top face, its seat level on
		/// that face and as long as the face is wide along the beam. Null when the top face does
		/// not reach into the beam under its axis.
		/// </summary>
		public static NcNode PlaceBirdmouth(NcNode beam, NcNode support)
		{
			ParaBirdmouth para = CreateBirdmouth(beam, support);
			if (para == null)
				return null;
			return beam.CNC_PlaceMachineOperation(para.New_CNC(), para.locPt);
		}

		/// <summary>
		/// The parameters of the seat cut of the beam on the support (see PlaceBirdmouth).
		/// </summary>
		public static ParaBirdmouth CreateBirdmouth(NcNode beam, NcNode support)
		{
			NcPage bottom = new NcPage(beam, eRefPageTyp.eBottom, true);
			Matrix34 toBeam = bottom.matrixInvers;
			NcPage top = new NcPage(support, eRefPageTyp.eTop, true);
			// the two long edges of the support's top face where they cross the beam's middle
			Vector3 p1 = CrossMiddle(toBeam, top.matrix.MultPoint(new Vector3(0.0, 0.5 * top.sizeY, 0.0)), top.matrix.MultNormalNotNormalize(Vector3.unitX));
			Vector3 p2 = CrossMiddle(toBeam, top.matrix.MultPoint(new Vector3(0.0, -0.5 * top.sizeY, 0.0)), top.matrix.MultNormalNotNormalize(Vector3.unitX));
			if (p1 == null || p2 == null)
				return null;
			Vector3 plumb = p1.x < p2.x ? p1 : p2;
			if (plumb.z <= 0.0)
				return null;
			ParaBirdmouth para = new ParaBirdmouth();
			// along the beam as its machinings are placed, from the origin of the beam's node
			para.Length = Matrix34.Invert(beam.ComputeGlobalMatrix()).MultPoint(bottom.matrix.MultPoint(plumb)).x;
			para.depth = plumb.z;
			para.purlinWidth = p1.GetDistanceTo(p2);
			// the beam's slope against the level seat, as the beam rises along its axis
			Vector3 axis = bottom.matrix.MultNormal(Vector3.unitX);
			para.angle = Math.Asin(Math.Max(-1.0, Math.Min(1.0, axis.z))) * 180.0 / Math.PI;
			para.refPage = eRefPageTyp.eBottom;
			return para;
		}

		// The point where the line crosses the plane y = 0 of the beam's page; null when it runs
		// along it.
		private static Vector3 CrossMiddle(Matrix34 toBeam, Vector3 org, Vector3 dir)
		{
			Vector3 a = toBeam.MultPoint(org);
			Vector3 b = toBeam.MultNormalNotNormalize(dir);
			if (Math.Abs(b.y) < 1e-9)
				return null;
			return a + b * (-a.y / b.y);
		}
	}
}
