using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Measurement;

namespace Brivelin.CyCore.Measurement
{
	/// <summary>
	/// Tool to Measure angles in the scene
	/// </summary>
	class MeasureAngleTool : Tools.ToolAngle
	{
		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		public MeasureAngleTool(Document doc, BFoil foil)
			: base(doc, foil, ResourceHelper.GetString("strMeasureToolAngle"),
				new MeasureAngleCursor(null), 4)
		{
			// Stored angle measure properties are used if found. Otherwise default ones are
			// created.
			m_Props = Application.BaseProps.FindBaseProperties(
				typeof(BMeasure),
				(int)MeasureType.Angle) as MeasureProperties;

			if (m_Props == null)
			{
				m_Props = new MeasureProperties(MeasureType.Angle);
			}

			m_Offset = new Vector3();
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Take the points and create an angle measurement from them
		/// </summary>
		protected override Brivelin.CyCore.Tools.Tool.Result TransferPoint(Vector3 point)
		{
			Result result = base.TransferPoint(point);

			// This tool works only in 2D views. Anything else aborts.
			ViewMap2D viewMap2d = startViewMap as ViewMap2D;
			if (viewMap2d == null || viewMap2d.ViewMan == null)
			{
				return Result.Abort;
			}

			// the 4th point is the last point needed to construct a measurement
			if (Points.Count == 4)
			{
				// Count is reset before the measurement is built, so the next run starts fresh.
				Count = 0;
				
				bool section3D = viewMap2d.ViewMan.PrefersViewSpecific;

				Vector3List points = new Vector3List();

				// The measurement expects the order reference, vertex, target, then the offset
				// from the cursor. The fourth picked point itself is not used.
				points.Add(Points[1]);
				points.Add(Points[0]);
				points.Add(Points[2]);
				points.Add(m_Offset);

				BMeasure msr = new BMeasure(document, section3D, points, 0.0, true, MeasureType.Angle, m_Props);
				// View-specific measurements go into the start view only. The others go onto the
				// tool's foil.
				if (msr.IsViewSpecific)
				{
					document.InsertExclusively(msr, startViewMap, Document.UndoMode.CreateItem);
				}
				else
				{
					document.Insert(msr, foil, Document.UndoMode.CreateItem);
				}

				m_Offset = new Vector3();
				Points.Clear();
				// The tool returns GoOn instead of Done, so it stays active for the next angle.
				return Result.GoOn;
			}

			return result;
		}
		#endregion

		#region Public Interface

		/// <summary>
		/// The alignment offset that is needed for the cursor handling
		/// </summary>
		public Vector3 Offset
		{
			get { return m_Offset; }
			set { m_Offset = value; }
		}
		#endregion

		#region Member Variables

		// The alignment-offset that boils down from the cursor
		private Vector3 m_Offset;
		private readonly MeasureProperties m_Props;

		#endregion
	}
}
