using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Measuring
{
	/// <summary>
	/// Quick measurement of a distance between two points (<see cref="MeasuringType.Distance"/>),
	/// or from a line to a point, measured square to the line (<see cref="MeasuringType.LinePoint"/>:
	/// the first click snaps to a line, the cursor then moves the start point along it). Each
	/// finished measurement replaces the previous one unless the properties make it permanent;
	/// the tool then waits for the next measurement.
	/// </summary>
	public class MeasuringTool : ToolTwoPoints
	{
		private readonly MeasuringType type;
		private readonly MeasuringProperties properties;
		private Line3 snapLine;
		private Vector3 direction;

		public MeasuringTool(Document doc, BFoil foil, MeasuringType type)
			: base(doc, foil, ResourceHelper.GetString("strMeasuring"), new CursorMeasuring(null), ExclusiveMode.Exclusive)
		{
			this.type = type;
			this.restrictToWorkingPlane = false;
			this.restrictToStartViewMap = true;
			this.cursor.Tool = this;
			properties = Application.BaseProps.FindBaseProperties(typeof(BMeasuring), 0) as MeasuringProperties;
			if (properties == null) properties = new MeasuringProperties();
			Application.DocManager.DocumentWriting += OnDocumentWriting;
		}

		public MeasuringType Type { get { return type; } }

		/// <summary>For <see cref="MeasuringType.LinePoint"/>: the line the first click snapped to.</summary>
		public Line3 SnapLine { get { return snapLine; } }

		/// <summary>For <see cref="MeasuringType.LinePoint"/>: the direction square to <see cref="SnapLine"/> in the drawing plane.</summary>
		public Vector3 Direction { get { return direction; } }

		private void OnDocumentWriting(DocumentCancelEventArgs e)
		{
			Measuring.RemoveExistingMeasuring(document, startViewMap, foil);
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			if (Count == 0 && type == MeasuringType.LinePoint)
			{
				// The first point of a line measurement must lie on a line.
				snapLine = null;
				foreach (SnapData snap in SnapInfo)
				{
					if (snap.SnapLineWC != null) { snapLine = new Line3(snap.SnapLineWC); break; }
				}
				if (snapLine == null) return Tool.Result.GoOn;
				Vector3 along = snapLine.p2 - snapLine.p1;
				direction = new Vector3(-along.y, along.x, 0.0);
				direction.Normalize();
			}

			Tool.Result result = base.TransferPoint(point);
			if (result != Tool.Result.Done) return result;

			Poly3 poly = new Poly3();
			poly.Points.Add(new Vector3(StartPoint));
			poly.Points.Add(new Vector3(point));
			if (!properties.Permanent) Measuring.RemoveExistingMeasuring(document, startViewMap, foil);
			BMeasuring measuring = new BMeasuring(document, true, poly, type, properties);
			document.InsertExclusively(measuring, startViewMap, Document.UndoMode.None);
			count = 0;
			snapLine = null;
			return Tool.Result.GoOn;
		}

		public override void OnDeactivate(Tool.Result result)
		{
			Application.DocManager.DocumentWriting -= OnDocumentWriting;
			if (!properties.Permanent) Measuring.RemoveExistingMeasuring(document, startViewMap, foil);
			base.OnDeactivate(result);
		}
	}
}
