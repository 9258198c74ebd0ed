using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Measurement
{
	/// <summary>
	/// 3D preview of distances or edge lengths using one reusable group node.
	/// </summary>
	public class CursorMeasure3D : Cursor
	{
		#region Constructor

		public CursorMeasure3D(Tool tool)
			: base(tool)
		{
			// LockDispose keeps the node alive across redraws and views.
			visuObject = SceneManager.CreateGroupNode();
			visuObject.LockDispose = true;
		}
		#endregion


		#region Cursor functionality

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap3D viewMap3D = viewMap as ViewMap3D;
			if (viewMap3D == null) return;
			MeasureTool3D measureTool = Tool as MeasureTool3D;
			if (measureTool == null) return;
			//Hack for malloc fail!!!
			// Problem was, that if you start drawing a 3D measurement in a ViewMan (opened window),
			// then you switch to another 3D window, the previous crashed because it ran into
			// need for disposal of the quasi-3D-transform-matrix .. no idea, too complicated  to
			// trace the reference and disposal troubles here -- so a cheap symptomatic hack was to do this!
			if (viewMap.ViewMan != measureTool.StartViewMan) return;

			if (visuObject == null) return;
			// Cleared every frame so only the current preview remains.
			visuObject.Measures.Clear();
			// Edge mode shows only the first snapped line with world coordinates.
			if (measureTool.EdgeMode)
			{
				SnapInfo snapInfo = measureTool.LastSnapInfo;
				if (snapInfo != null && snapInfo.Count > 0)
				{
					for (int i = 0; i < snapInfo.Count; i++)
					{
						if (snapInfo[i].Type == SnapData.SnapType.Line && snapInfo[i].SnapLineWC != null)
						{
							Measurement3D measureMent = new Measurement3D();
							measureMent.Node1 = visuObject;
							measureMent.Node2 = visuObject;
							measureMent.Label = "";
							// Factor is the presentation value of one unit, converting lengths
							// into the display unit of Units[1].
							measureMent.Factor = GlobalConfig.Units[(int)UnitType.Length].GetPresentationValue(1.0);

							Vector3 pos1 = new Vector3(snapInfo[i].SnapLineWC.p1);
							Vector3 pos2 = new Vector3(snapInfo[i].SnapLineWC.p2);

							measureMent.Position1.CopyValuesFrom(pos1);
							measureMent.Position2.CopyValuesFrom(pos2);
							visuObject.Measures.Add(measureMent);
							break;
						}
					}
				}
			}
			else
			{
				//Tool end - preview
				if (measureTool.Count == 0)
				{
					Measurement3D measureMent = new Measurement3D();
					measureMent.Node1 = visuObject;
					measureMent.Node2 = visuObject;
					measureMent.Label = "";
					measureMent.Factor = GlobalConfig.Units[(int)UnitType.Length].GetPresentationValue(1.0);

					Vector3 pos1 = new Vector3(point);
					Vector3 pos2 = new Vector3(point);

					measureMent.Position1.CopyValuesFrom(pos1);
					measureMent.Position2.CopyValuesFrom(pos2);
					visuObject.Measures.Add(measureMent);
				}
				else
				{
					// First point placed: from P1 to the cursor.
					Measurement3D measureMent = new Measurement3D();
					measureMent.Node1 = visuObject;
					measureMent.Node2 = visuObject;
					measureMent.Label = "";
					measureMent.Factor = GlobalConfig.Units[(int)UnitType.Length].GetPresentationValue(1.0);

					Vector3 pos1 = new Vector3(measureTool.P1);
					Vector3 pos2 = new Vector3(point);

					measureMent.Position1.CopyValuesFrom(pos1);
					measureMent.Position2.CopyValuesFrom(pos2);
					visuObject.Measures.Add(measureMent);
				}
			}
			viewMap3D.AddVisuObject(visuObject);
		}
		#endregion
	}
}
