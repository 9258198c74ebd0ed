/*
 * Draws a measurement's text label in 2D views and keeps it in step with its owning measure,
 * whether the label hangs directly under a measure or under one of its measure lines. Insert2DRep
 * picks one of three ways to draw. A parent line or cumulative measure supplies a text modifier.
 * Angle measures place the label at the midpoint of the arc chord and return early. Anything else
 * falls back to plain text insertion at the transformation origin. After data is applied the
 * label's text settings are copied into the measure, and after deserialization the auto text at
 * index 1 can rebuild a zero line height.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Measurement
{
	#region BMeasureText

	[Serializable]
	public class BMeasureText : BChildText
	{
		#region Constructor

		/// <summary>
		/// The label takes the parent's IsViewSpecific flag and is created with no children of its
		/// own; childTextIndex tells apart the labels of one parent, and index 1 is the one read
		/// back as a number during deserialization.
		/// </summary>
		public BMeasureText(Document doc,
			BaseObject parentObject,
			IView view,
			TextProperties properties,
			int childTextIndex)
			: base(doc,
				parentObject,
				view,
				parentObject.IsViewSpecific,
				properties,
				true,
				typeof(BMeasureText),
				0/*no children*/, childTextIndex)
		{
		
		}

		/// <summary>
		/// Copy constructor shared by Clone and CloneUndo; the two differ only in what they change
		/// afterwards.
		/// </summary>
		public BMeasureText(BMeasureText source)
			: base(source)
		{
		}

		protected BMeasureText(SerializationInfo info, StreamingContext context) : base(info, context) { }


		#endregion


		#region BChildText functionality

		/// <summary>
		/// The base applies the data first, then this label's TextProps are pushed into the owning
		/// measure's TextProps, so the measure follows edits made on the label; with no reachable
		/// measure, or a measure without text properties, nothing is copied.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			//dont restore text values but tries to transfer some
			base.OnAppliedData(eventArgs);

			BMeasure measure = Measure;
			if (measure == null) return;

			MeasureProperties mProps = measure.Props;
			if (mProps != null && mProps.TextProps != null)
				mProps.TextProps.CopyValuesFrom(TextProps);


		}

		#endregion


		#region BaseObject

		/// <summary>
		/// A clone gets a fresh objectGuid and no parent, so it can be inserted elsewhere without
		/// sharing the source's identity or position in the object tree.
		/// </summary>
		public override object Clone()
		{
			BMeasureText clone = new BMeasureText(this);
			clone.objectGuid = Guid.NewGuid();
			clone.Parent = null;
			return clone;
		}

		/// <summary>
		/// Unlike Clone, the undo copy leaves the GUID and parent untouched, so the undo state
		/// still refers to the same object.
		/// </summary>
		public override object CloneUndo()
		{
			return new BMeasureText(this);
		}

		/// <summary>
		/// Singular, plural and genitive names come from resource strings; any other case is
		/// answered by the base class.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strMeasureTextSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strMeasureTextPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strMeasureTextGenitive");
				default:
					return base.GetTypeName(nameCase);
			}
		}

		#endregion


		#region Drawable

		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Labels are drawn only when view-specific or in a top view; other 2D views get
			// nothing.
			if (IsViewSpecific || viewMan is ViewManTopView)
			{
				TextProperties textProps = TextProps;
				if (textProps != null)
				{
					V2DTextModifier textModifier = null;

					BMeasureLine line = Parent as BMeasureLine;
					if (line != null)
					{
						//1. unit measure
						textModifier = line.OwnProps.TextModifier;
					}
					else
					{
						BMeasure measure = Parent as BMeasure;

						//2. cumulative measure
						if (measure is BMeasureCumulative)
						{
							BMeasureCumulative cmeasure = (BMeasureCumulative)measure;
							textModifier = cmeasure.GetAutoModifier(ChildTextIndex);
						}
						else if (measure != null)
						{
							if (measure.Type == MeasureType.Angle)
							{
								double scale = viewMan.Scale;

								//get comapre angle line
								Poly3 arcPoly = measure.GetAnlgeMeasureDrawPoly();
								// The chord from the first to the third arc point anchors the
								// label at its midpoint; the arc poly must have at least three
								// points.
								Line3 compareAngleLine = new Line3(arcPoly.Points[0], arcPoly.Points[2]);

								//get text position
								Vector2 compareAngleLineCenter = new Vector2(viewMan.WCtoViewManC(compareAngleLine.p1.MidPoint(compareAngleLine.p2)));
								Vector3 textPosition = viewMan.ViewManCtoWC(compareAngleLineCenter);
								ViewMap2D viewMap = viewMan.ViewMap as ViewMap2D;

								//should be changed to get text width and height
								textProps.Text = measure.Props.TextProps.Text;
								// Both text and size are refreshed here because rectHeight and
								// rectWidth are shared fields read again by the V2DText below.
								textProps.UpdateWorldDimensions(viewMan.View, ref rectHeight, ref rectWidth);

								//decrease y value to show over middle point
								double offset = scale * (-0.5 * rectHeight);
								textPosition.y += offset;

								//check for auto placement
								Vector3 viewManOrigin = viewMan.WCtoViewManC(transformation.Matrix.Origin);
								// With AutoPlace the label goes to the computed chord position,
								// otherwise it stays at its current origin.
								Vector2 viewManPos = (ChildTextProps.AutoPlace) ? viewMap.VD(textPosition) : new Vector2(viewManOrigin);
								// The label's world position keeps the depth it had in this view.
								Vector3 vecPos = new Vector3(viewManPos.x, viewManPos.y, viewManOrigin.z);
								// Storing the drawn position in the transformation keeps the saved
								// label where it appears on screen.
								Transformation.MoveTo(viewMan.ViewManCtoWC(vecPos));

								V2DText v2dText = new V2DText(viewManPos,
				   textProps.Text,
				   textProps.Font,
				   rectHeight,
				   rectWidth,
				   textProps.TextData.Scaled,
				   textProps.Angle,
				   textProps.Color,
				   textProps.LineCount,
				   textProps.TextData.HAlign,
				   textProps.TextData.VAlign,
				   V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable,
				   10);

								// Returning here keeps the label from being drawn a second time by
								// the modifier or plain path below.
								viewMan.InsertV2DObject(this, v2dText);
								return;
							}
						}
					}

					// The modifier path places the text at the origin and attaches the modifier
					// after construction; with no modifier the view manager inserts plain text.
					if (textModifier != null)
					{
						Vector2 textPos = new Vector2(viewMan.WCtoViewManC(transformation.Matrix.Origin));

						//should be overrided with real text height
						V2DText textObj = new V2DText(textPos,
						textProps.Text,
						textProps.Font,
						rectHeight,
						rectWidth,
						textProps.TextData.Scaled,
						textProps.Angle,
						textProps.Color,
						textProps.LineCount,
						textProps.TextData.HAlign,
						textProps.TextData.VAlign,
						V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable,
						10);
						textObj.TextModifier = textModifier;
						viewMan.InsertV2DObject(this, textObj);
					}
					else
					{
						viewMan.InsertText(this, transformation.Matrix.Origin, textProps, rectHeight, rectWidth, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
					}
				}
			}
		}

		/// <summary>
		/// Only index 1 carries the automatic value; when the line's Height is near zero it is rebuilt
		/// from the text. Commas become dots because XmlConvert parses only invariant format, so
		/// "2,5" reads as 2.5; other text throws a FormatException.
		/// </summary>
		public override void OnDeserializationFinished()
		{
			if (ChildTextIndex == 1)		//auto text is restored here
			{
				BMeasureLine line = Parent as BMeasureLine;
				if (line != null)
				{
					//restore line value
					if (CyMath.Util.NearZero(line.Height))
					{
						TextProperties tp = TextProps;
						if (tp != null && !string.IsNullOrEmpty(tp.Text))
						{
							//convert text to double to get neutral number format
							string tpTextToConvert = tp.Text.Replace(',', '.');
							line.Height = System.Xml.XmlConvert.ToDouble(tpTextToConvert);
						}
					}
				}
			}

			// The base step runs for every index, after any height has been rebuilt.
			base.OnDeserializationFinished();
		}
		#endregion


		#region Accessing

		/// <summary>
		/// Resolves the owning measure: the parent itself if it is a BMeasure, else the parent's
		/// parent when the parent is a BMeasureLine, and null in every other case.
		/// </summary>
		private BMeasure Measure
		{
			get
			{
				BMeasure measure = Parent as BMeasure;
				if (measure != null)
					return measure;

				BMeasureLine line = Parent as BMeasureLine;
				if (line != null)
					measure = line.Parent as BMeasure;

				return measure;
			}
		}
		#endregion
	}
	#endregion
}
