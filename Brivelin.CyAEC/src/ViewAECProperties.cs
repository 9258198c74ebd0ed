using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// The building elements' display settings of one view: kept in the properties of the view's
	/// foil, copied to a plan sheet's viewport from the view it shows. The element families add
	/// the settings they draw by.
	/// </summary>
	[Serializable]
	public class ViewAECProperties : BaseProperties, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// Settings of the views of objects of the given type (e.g. a 2D view, a plan viewport).
		/// </summary>
		public ViewAECProperties(Type viewObjectType)
			: base(viewObjectType, 0)
		{
		}

		public ViewAECProperties(ViewAECProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected ViewAECProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "RoofDrawing")
					roofDrawing = (RoofDrawingSettings)entry.Value;
			}
		}

		/// <summary>
		/// Copies the settings into other view settings; any other destination throws.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null)
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			if (!(destination is ViewAECProperties))
				throw new BaseArgumentException("Parameter has not type 'ViewAECProperties'.", "destination");
			((ViewAECProperties) destination).objectName = objectName;
			((ViewAECProperties) destination).roofDrawing = roofDrawing.Copy();
		}

		public override object Clone()
		{
			return new ViewAECProperties(this);
		}

		/// <summary>
		/// Reads the name of the settings; false without a category.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			if (eventArgs == null || eventArgs.ConfigCategory == null)
				return false;
			Brivelin.PrilaZo.Configuration.CyConfigOption option = eventArgs.ConfigCategory.Options["Name"];
			objectName = option != null && option.Value != null ? (string) option.Value : string.Empty;
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			if (eventArgs == null || eventArgs.ConfigCategory == null)
				return false;
			eventArgs.ConfigCategory.Options["Name", true].Value = objectName;
			return true;
		}
	
		#region Roofs

		/// <summary>
		/// How the view draws roofs: cut at a height, their surfaces, lines in the pitch, the
		/// edges above the cut and isobars (lines of equal height).
		/// </summary>
		[Serializable]
		private class RoofDrawingSettings
		{
			public bool RoofsCutDraw = true;
			public double RoofsCutHeight = 1.0;
			public bool RoofUseReplacementDraw;
			public LineProperties RoofSurfaceLineProps = new LineProperties();
			public FillProperties RoofSurfaceFillProps = new FillProperties();
			public bool WithLinesInRoofPitch;
			public double RoofPitchLineDistance = 0.5;
			public LineProperties RoofPitchLineProps = new LineProperties();
			public bool RoofEdgesAboutCutDraw = true;
			public LineProperties RoofEdgesAboutCutLineProps = new LineProperties(LineStyle.Solid);
			public bool RoofIsobaricDraw;
			public double RoofIsobaricHeight1 = 1.0;
			public LineProperties RoofIsobaricLineProps1 = new LineProperties();
			public double RoofIsobaricHeight2 = 2.0;
			public LineProperties RoofIsobaricLineProps2 = new LineProperties();

			public RoofDrawingSettings Copy()
			{
				RoofDrawingSettings copy = (RoofDrawingSettings)MemberwiseClone();
				copy.RoofSurfaceLineProps = new LineProperties(RoofSurfaceLineProps);
				copy.RoofSurfaceFillProps = new FillProperties(RoofSurfaceFillProps);
				copy.RoofPitchLineProps = new LineProperties(RoofPitchLineProps);
				copy.RoofEdgesAboutCutLineProps = new LineProperties(RoofEdgesAboutCutLineProps);
				copy.RoofIsobaricLineProps1 = new LineProperties(RoofIsobaricLineProps1);
				copy.RoofIsobaricLineProps2 = new LineProperties(RoofIsobaricLineProps2);
				return copy;
			}
		}

		private RoofDrawingSettings roofDrawing = new RoofDrawingSettings();

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("RoofDrawing", roofDrawing);
		}

		public bool RoofsCutDraw { get { return roofDrawing.RoofsCutDraw; } set { roofDrawing.RoofsCutDraw = value; } }
		/// <summary>The height above the story's level the roofs are cut at.</summary>
		public double RoofsCutHeight { get { return roofDrawing.RoofsCutHeight; } set { roofDrawing.RoofsCutHeight = value; } }
		/// <summary>True to draw roofs from their sections and surfaces instead of their solids.</summary>
		public bool RoofUseReplacementDraw { get { return roofDrawing.RoofUseReplacementDraw; } set { roofDrawing.RoofUseReplacementDraw = value; } }
		public LineProperties RoofSurfaceLineProps { get { return roofDrawing.RoofSurfaceLineProps; } set { roofDrawing.RoofSurfaceLineProps = value; } }
		public FillProperties RoofSurfaceFillProps { get { return roofDrawing.RoofSurfaceFillProps; } set { roofDrawing.RoofSurfaceFillProps = value; } }
		public bool WithLinesInRoofPitch { get { return roofDrawing.WithLinesInRoofPitch; } set { roofDrawing.WithLinesInRoofPitch = value; } }
		public double RoofPitchLineDistance { get { return roofDrawing.RoofPitchLineDistance; } set { roofDrawing.RoofPitchLineDistance = value; } }
		public LineProperties RoofPitchLineProps { get { return roofDrawing.RoofPitchLineProps; } set { roofDrawing.RoofPitchLineProps = value; } }
		public bool RoofEdgesAboutCutDraw { get { return roofDrawing.RoofEdgesAboutCutDraw; } set { roofDrawing.RoofEdgesAboutCutDraw = value; } }
		public LineProperties RoofEdgesAboutCutLineProps { get { return roofDrawing.RoofEdgesAboutCutLineProps; } set { roofDrawing.RoofEdgesAboutCutLineProps = value; } }
		public bool RoofIsobaricDraw { get { return roofDrawing.RoofIsobaricDraw; } set { roofDrawing.RoofIsobaricDraw = value; } }
		public double RoofIsobaricHeight1 { get { return roofDrawing.RoofIsobaricHeight1; } set { roofDrawing.RoofIsobaricHeight1 = value; } }
		public LineProperties RoofIsobaricLineProps1 { get { return roofDrawing.RoofIsobaricLineProps1; } set { roofDrawing.RoofIsobaricLineProps1 = value; } }
		public double RoofIsobaricHeight2 { get { return roofDrawing.RoofIsobaricHeight2; } set { roofDrawing.RoofIsobaricHeight2 = value; } }
		public LineProperties RoofIsobaricLineProps2 { get { return roofDrawing.RoofIsobaricLineProps2; } set { roofDrawing.RoofIsobaricLineProps2 = value; } }

		#endregion
	}
}
