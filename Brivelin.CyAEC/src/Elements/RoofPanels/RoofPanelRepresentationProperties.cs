/*
 * Holds how a roof panel's outline is drawn in the plan: a line style, by default width 1.0 and
 * black, and a fill, by default solid white. The copy constructor, CopyValuesTo and serialization
 * each carry both objects. Copying builds new line and fill objects from the source's.
 */
using System;
using Brivelin.CyCore;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// How a roof panel is shown in the plan: the line and filling of its outline.
	/// </summary>
	[Serializable]
	public class RoofPanelRepresentationProperties : AECProperties, ICyDialogPageProvider
	{
		private LineProperties lineProps = new LineProperties(1.0f, Color.Black);
		private FillProperties fillProps = new FillProperties(FillStyle.Solid, Color.White);

		public RoofPanelRepresentationProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		public RoofPanelRepresentationProperties(RoofPanelRepresentationProperties source)
			: base(source)
		{
			lineProps = new LineProperties(source.lineProps);
			fillProps = new FillProperties(source.fillProps);
		}

		protected RoofPanelRepresentationProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the keys GetObjectData writes, so the names on both sides must stay equal.
			lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			fillProps = (FillProperties)info.GetValue("FillProps", typeof(FillProperties));
		}

		public LineProperties LineProps
		{
			// There is no setter, so callers change the returned object in place.
			get { return lineProps; }
		}

		public FillProperties FillProps
		{
			get { return fillProps; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			RoofPanelRepresentationProperties props = destination as RoofPanelRepresentationProperties;
			if (props != null)
			{
				// New objects rather than shared references, so editing one panel's style leaves
				// the other's alone.
				props.lineProps = new LineProperties(lineProps);
				props.fillProps = new FillProperties(fillProps);
			}
		}

		public override object Clone()
		{
			return new RoofPanelRepresentationProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("LineProps", lineProps);
			info.AddValue("FillProps", fillProps);
		}
	}
}
