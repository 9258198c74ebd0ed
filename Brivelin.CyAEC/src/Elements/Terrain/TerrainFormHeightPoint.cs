using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.Text;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// A height point: the terrain surface passes through it at its height.
	/// </summary>
	[Serializable]
	public class TerrainFormHeightPoint : BaseTerrainShaper, IChildTextProvider
	{
		public TerrainFormHeightPoint(Document doc, TerrainFormHeightPointProperties properties)
			: base(doc, properties)
		{
		}

		public TerrainFormHeightPoint(TerrainFormHeightPoint source)
			: base(source)
		{
		}

		protected TerrainFormHeightPoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public TerrainFormHeightPointProperties Props
		{
			get { return (TerrainFormHeightPointProperties) ElementProps; }
		}

		/// <summary>Radius of the cross marking the point in the plan.</summary>
		private const double markRadius = 0.25;

		[NonSerialized]
		private BHeightPointText label;

		/// <summary>
		/// The label showing the point's height; inserted and removed with the point.
		/// </summary>
		public BHeightPointText Label
		{
			get { return label; }
			set { label = value; }
		}

		public override void GetExtent(out double minX, out double minY, out double maxX, out double maxY)
		{
			minX = maxX = Props.Point.x;
			minY = maxY = Props.Point.y;
		}

		/// <summary>
		/// A height point does not shape the terrain: the surface passes through it.
		/// </summary>
		public override double GetWeight(double x, double y)
		{
			return 0.0;
		}

		public override Poly3 GetOutline()
		{
			Poly3 outline = new Poly3();
			outline.Closed = true;
			int n = Math.Max(Props.Segments, 4);
			for (int i = 0; i < n; i++)
			{
				double a = 2.0 * Math.PI * i / n;
				outline.Points.Add(new Vector3(Props.Point.x + Math.Cos(a) * markRadius, Props.Point.y + Math.Sin(a) * markRadius, 0.0));
			}
			return outline;
		}

		protected override void Translate(Vector3 translation)
		{
			Props.Point.x += translation.x;
			Props.Point.y += translation.y;
		}

		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			if (label != null && label.Foil == null && objectFoil != null)
				objectDocument.Insert(label, objectFoil, Document.UndoMode.None);
		}

		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			if (label != null && label.Foil != null)
				objectDocument.Remove(label, Document.UndoMode.None);
		}

		/// <summary>
		/// A pasted or copied height point (Paste, Copy by point, Multiple copy) takes a label as
		/// the height point tool gives one, which FinalizeInsert inserts with it; not when its
		/// source's label is copied with it (that copy becomes its label, BHeightPointText).
		/// </summary>
		public override bool PrepareForPasting(Document document, BFoil foil, Brivelin.CyCore.Collections.BaseObjectCollList copyObjects, Brivelin.CyCore.Collections.BaseObjectCollList pasteObjects)
		{
			bool success = base.PrepareForPasting(document, foil, copyObjects, pasteObjects);
			IBaseObject source = copyObjects[pasteObjects.IndexOf(this)];
			foreach (IBaseObject copied in copyObjects)
				if (copied is BHeightPointText && ReferenceEquals(((BHeightPointText)copied).Parent, source))
					return success;
			if (success)
				new BHeightPointText(document, this, Application.ActiveView, Props.TextProps);
			return success;
		}

		#region IChildTextProvider

		public string GetAutoText(int childTextIndex)
		{
			return Props.TextProps != null ? Props.TextProps.Text : null;
		}

		public Vector3 GetAutoPosition(int childTextIndex)
		{
			return new Vector3(Props.Point.x + markRadius, Props.Point.y + markRadius, 0.0);
		}

		public double GetAutoAngle(int childTextIndex)
		{
			return 0.0;
		}

		public HAlignment GetAutoHAlign(int childTextIndex)
		{
			return HAlignment.Left;
		}

		public VAlignment GetAutoVAlign(int childTextIndex)
		{
			return VAlignment.Bottom;
		}

		#endregion

		public override object Clone()
		{
			TerrainFormHeightPoint clone = new TerrainFormHeightPoint(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new TerrainFormHeightPoint(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return ResourceHelper.GetString("strTerrainFormHeightPoint");
		}
	}
}
