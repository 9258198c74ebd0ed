/*
 * Draws a child text as a label: the text, an optional frame (base line, rounded box or rectangle)
 * and a leader line to an attachment point. The text is built from the label properties and, when
 * enabled, from the parent's item text and description. The attachment point follows every parent
 * transformation together with the text, can be moved through the IReshapeable members, and is
 * saved with the object. Drawing happens only in top views unless the label is view-specific.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using HAlignment = Brivelin.CyGUI.Drawing.HAlignment;
using VAlignment = Brivelin.CyGUI.Drawing.VAlignment;

namespace Brivelin.CyCore.Text
{
	/// <summary>
	/// Built without ChildTextProperties, so the inherited BuildText returns early and
	/// BuildTextLabel produces the text instead.
	/// </summary>
	[Serializable]
	public class BChildTextLabel : BChildText, IReshapeable
	{
		#region Fields
		/// <summary>
		/// The leader line's anchor in world coordinates. Every read uses index 0.
		/// </summary>
		private readonly Poly3 attachmentPoints;
		#endregion

		#region Constructors
		public BChildTextLabel(Document doc, BaseObject parentObject, IView view, bool viewSpecific, TextProperties properties, ChildTextLabelProperties labelProperties, Vector3 pos)
			: base(doc, parentObject, view, viewSpecific, properties, true, null, 0, 0)
		{
			attachmentPoints = new Poly3();
			// The given position becomes the first attachment point.
			attachmentPoints.Points.Add(new Vector3(pos));

			// Placed first in objectProps. If no label properties are given, TextLabelProps is
			// null and BuildTextLabel and Insert2DRep do nothing.
			if (labelProperties != null)
				objectProps.Insert(0, (ChildTextLabelProperties)labelProperties.Clone());

			// build text
			BuildTextLabel();
		}

		// copy - constructor - clones everything (but not the parent) except guid
		public BChildTextLabel(BChildTextLabel source)
			: base(source)
		{
			// The copy gets its own Poly3 instance instead of sharing the source's.
			attachmentPoints = new Poly3(source.attachmentPoints);
		}

		// deserialization
		protected BChildTextLabel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			attachmentPoints = (Poly3)info.GetValue("attachmentPoints", typeof(Poly3));
		}
		#endregion

		/// <summary>
		/// Checks weather this object may be modified with the specific Modification.
		/// <seealso cref="Modifications"/>
		/// </summary>
		/// <param name="modification">modification wish</param>
		/// <returns>true, if modification may be applied</returns>
		public override bool IsMutableBy(Modifications modification)
		{
			// Any modification with a rotation flag is refused and every other is allowed,
			// including Delete.
			if (FlagSet.AnyFlagsSet(modification, Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ))
				return false;

			return true;
		}

		#region Base events
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// Rebuilds the label text once the base has applied the data.
			base.OnAppliedData(eventArgs);

			// build text
			BuildTextLabel();
		}
		#endregion

		#region Parent events
		protected override void OnParentChanged(BaseObjectEventArgs eventArgs)
		{
			base.OnParentTransformed(eventArgs);

			// Rebuilds the label text from the current parent and properties.
			BuildTextLabel();
		}

		protected override void OnParentTransformed(BaseObjectEventArgs eventArgs)
		{
			// After the base moves the text, the attachment point gets the same translation,
			// rotation, mirror or matrix, so the leader keeps its place relative to the parent.
			base.OnParentTransformed(eventArgs);

			switch (eventArgs.Description)
			{
				case BaseObjectEventDescription.ObjectMoved:
					attachmentPoints.Translate(eventArgs.Data as Vector3);
					break;

				case BaseObjectEventDescription.ObjectRotated:
					BaseObjectEventDataRotated rotData = eventArgs.Data as BaseObjectEventDataRotated;
					if (rotData != null)
						attachmentPoints.Rotate(rotData.Center, rotData.Axis, rotData.Angle);
					break;

				case BaseObjectEventDescription.ObjectMirrored:
					BaseObjectEventDataMirrored mirrorData = eventArgs.Data as BaseObjectEventDataMirrored;
					if (mirrorData != null)
					{
						// Mirrors across the plane through Center whose normal is the normalized
						// Axis.
						Matrix4 mirror = Matrix4.Mirror(new Plane(mirrorData.Axis.Normalized(), mirrorData.Center));
						attachmentPoints.Transform(mirror);
					}
					break;

				case BaseObjectEventDescription.ObjectTransformed:
					Matrix4 tm = eventArgs.Data as Matrix4;
					if (tm != null)
						attachmentPoints.Transform(tm);
					break;
			}
		}
		#endregion

		#region Copy-Stuff
		public override object Clone()
		{
			BChildTextLabel clone = new BChildTextLabel(this);
			clone.objectGuid = Guid.NewGuid();
			// Unlike the base Clone, the clone here also loses its parent through the setter.
			clone.Parent = null;
			return clone; // bisher noch kein deep.Clone
		}

		public override object CloneUndo()
		{
			// Keeps guid and parent, as the base CloneUndo does.
			return new BChildTextLabel(this);
		}
		#endregion

		public override string GetTypeName(TypeNameCase nameCase)
		{
			TypeNameCase caseType = nameCase;
			// Names come from resources for the three cases; any other case falls back to the
			// base.
			switch (caseType)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strChildTextLabelSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strChildTextLabelPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strChildTextLabelGenitive");
				default:
					return base.GetTypeName(nameCase);
			}
		}

		#region Serialization
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Read back under the same key by the deserialization constructor.
			info.AddValue("attachmentPoints", attachmentPoints);
		}
		#endregion

		#region Drawing2DD

		/// <summary>
		/// Should be called by the <see cref="ViewMan2D"/> in order to insert 2D-Representations
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Not drawn in other views unless view-specific, nor where the parent is hidden.
			if (!IsViewSpecific && !(viewMan is ViewManTopView))
				return;

			if (Parent != null && !viewMan.IsObjectVisible(Parent))
				return;

			// Section view managers get the NoClip insert calls; the others get the plain ones.
			ViewManSection bDgDrawObjectProvider = (viewMan as ViewManSection);

			ChildTextLabelProperties lblProps = TextLabelProps;
			TextProperties txtProps = TextProps;
			if (lblProps == null || txtProps == null)
				return;

			// origin is the text's anchor and stays fixed. labelPos is moved below to the frame's
			// lower-left corner.
			Vector3 absPos = transformation.ExtractTranslate();
			Vector3 labelPos = (Vector3)absPos.Clone();
			Vector3 origin = (Vector3)absPos.Clone();

			Vector3 labelOrigin = viewMan.ViewManCtoWC(Vector3.zeroVector);
			Vector3 xDir = viewMan.ViewManCtoWC(Vector3.unitX);
			Vector3 yDir = viewMan.ViewManCtoWC(Vector3.unitY);
			// vx and vy are the view's x and y unit directions in world coordinates, found as
			// differences of mapped points.
			Vector3 vy = yDir - labelOrigin;
			Vector3 vx = xDir - labelOrigin;

			if (vy == null || vx == null)
				return;

			double height = rectHeight;
			double width = rectWidth;
			// Unscaled text sizes are multiplied by the view scale; for example, width 20 at scale
			// 50 gives 1000.
			if (!txtProps.TextData.Scaled)
			{
				height *= viewMan.Scale;
				width *= viewMan.Scale;
			}

			// With width 4, centered text moves labelPos 2 back along vx and right-aligned text
			// moves it 4. Vertical centering and baseline alignment shift along vy in the same
			// way.
			if (txtProps.TextData.HAlign == HAlignment.hCenter)
				labelPos -= vx * (0.5 * width);
			else if (txtProps.TextData.HAlign == HAlignment.hRight)
				labelPos -= vx * width;

			if (txtProps.TextData.VAlign == VAlignment.vCenter)
				labelPos -= vy * (0.5 * height);
			else if (txtProps.TextData.VAlign == VAlignment.vBase)
				labelPos -= vy * height;

			// frame around text
			Poly3 polyLbl = null;
			switch (lblProps.LabelType)
			{
				case ChildTextLabelType.BaseLine:
					if (bDgDrawObjectProvider != null)
						bDgDrawObjectProvider.InsertLineSegmentNoClip(this, labelPos, labelPos + vx * width, lblProps.LineProps, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible);
					else
						viewMan.InsertLineSegment(this, labelPos, labelPos + vx * width, lblProps.LineProps, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible);
					break;
				case ChildTextLabelType.RoundBoxItemText:
					// Recomputes the box size with the item text passed to UpdateWorldDimensions,
					// then scales it like the text.
					double boxHeight = height;
					double boxWidth = width;
					txtProps.UpdateWorldDimensions(viewMan[0].View, ref boxHeight, ref boxWidth, lblProps.ItemText);
					if (!txtProps.TextData.Scaled)
					{
						boxHeight *= viewMan.Scale;
						boxWidth *= viewMan.Scale;
					}
					polyLbl = PolyRoundBox(labelPos, vy, vx, boxWidth, boxHeight);
					break;
				case ChildTextLabelType.RoundBox:
					polyLbl = PolyRoundBox(labelPos, vy, vx, width, height);
					break;
				case ChildTextLabelType.Rect:
					polyLbl = PolyRect(labelPos, vy, vx, width, height);
					break;
				case ChildTextLabelType.PlainText:
					break;
			}

			if (polyLbl != null)
			{
				// An attachment point inside the frame means no leader. For frames other than
				// Rect, the leader ends at the frame vertex nearest origin; for Rect it ends at
				// origin.
				if (polyLbl.IsPointInside(attachmentPoints[0], true, true))
					absPos = null;
				else if (lblProps.LabelType != ChildTextLabelType.Rect)
					absPos = polyLbl.Points.GetNearestPoint(origin);
			}

			// The leader is skipped when its ends nearly coincide. It is drawn one level below the
			// label and the text one level above.
			if (absPos != null && !absPos.NearEqual(attachmentPoints[0]))
			{
				if (bDgDrawObjectProvider != null)
					bDgDrawObjectProvider.InsertLineSegmentNoClip(this, attachmentPoints[0], absPos, lblProps.LineProps, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible, drawingPriority - 1);
				else
					viewMan.InsertLineSegment(this, attachmentPoints[0], absPos, lblProps.LineProps, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible, drawingPriority - 1);
			}

			if (polyLbl != null)
			{
				if (bDgDrawObjectProvider != null)
					bDgDrawObjectProvider.InsertPoly3NoClip(this, polyLbl, lblProps.LineProps, lblProps.FillProps, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible);
				else
					viewMan.InsertPoly3(this, polyLbl, lblProps.LineProps, lblProps.FillProps, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible);
			}

			// text
			viewMan.InsertText(this, origin, txtProps, rectHeight, rectWidth, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible, drawingPriority + 1);
		}
		#endregion

		#region IReshapeable Members

		public override void Reshape(BaseObjectEventDataReshaped reshapeData,
									 bool createUndoEntry)
		{
			base.Reshape(reshapeData, createUndoEntry);
			// A Vector3 in newGeo is copied into the existing first attachment point; other
			// geometry types are ignored.
			if (reshapeData != null && reshapeData.newGeo != null)
			{
				Vector3 geo3 = reshapeData.newGeo as Vector3;
				if (geo3 != null && attachmentPoints != null && attachmentPoints.PointCount > 0)
					attachmentPoints[0].CopyValuesFrom(geo3);
			}
		}

		public bool IsModifiableBy(ReshapeModifications modification)
		{
			// Only point translation is allowed, which moves the point returned by GeometricData.
			if ((modification & ReshapeModifications.PointTranslation) == ReshapeModifications.PointTranslation)
				return true;
			return false;
		}

		/// <summary>
		/// Reutrns the geometric shape data of the shape modifier.
		/// </summary>
		/// <returns>geometric shape data</returns>
		public IGeo3D GeometricData
		{
			get
			{
				// Null when there is no attachment point.
				if (attachmentPoints != null && attachmentPoints.PointCount > 0)
					return new Vector3(attachmentPoints[0]);
				return null;
			}
		}

		public Plane ReshapePlane
		{
			get { return null; }
		}
		#endregion

		#region Properties
		[AssignableProperty(typeof(ResourceHelper), "strCommonProps")]
		public ChildTextLabelProperties TextLabelProps
		{
			get { return objectProps.GetTypedObject(typeof(ChildTextLabelProperties)) as ChildTextLabelProperties; }
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Builds the text, then recomputes rectHeight and rectWidth for the active view, which
		/// Insert2DRep uses.
		/// </summary>
		private void BuildTextLabel()
		{
			ChildTextLabelProperties lblProps = TextLabelProps;
			TextProperties txtProps = TextProps;
			if (txtProps == null || lblProps == null)
				return;

			BuildTextLabelText(Parent, lblProps, txtProps);
			txtProps.UpdateWorldDimensions(Application.ActiveView, ref rectHeight, ref rectWidth);
		}

		/// <summary>
		/// FreeItemText wins and uses ItemText as is. Otherwise the parts are the item text (the
		/// parent's when AutoItemText is set and the parent is an IItemTextProvider), a separator
		/// only when text precedes it, and the description. For example, "A1", " - " and "Door"
		/// give "A1 - Door".
		/// </summary>
		internal static void BuildTextLabelText(BaseObject parent, ChildTextLabelProperties lblProps, TextProperties txtProps)
		{
			IItemTextProvider itemParent = parent as IItemTextProvider;

			if (txtProps == null || lblProps == null)
				return;

			if (lblProps.FreeItemText)
			{
				txtProps.Text = lblProps.ItemText;
				return;
			}

			string text = string.Empty;
			if (lblProps.ShowItemText)
			{
				if (lblProps.AutoItemText && itemParent != null)
					text += itemParent.ItemText;
				else
					text += lblProps.ItemText;
			}

			if (lblProps.ShowSeparator && !string.IsNullOrEmpty(text))
				text += lblProps.Separator;

			if (lblProps.ShowItemDescription)
			{
				// Unlike ItemText, this uses parent without a type check.
				if (lblProps.AutoItemDescription && parent != null)
					text += parent.ItemDescription;
				else
					text += lblProps.ItemDescription;
			}

			txtProps.Text = text;
		}

		/// <summary>
		/// Returns null for a near-zero width or height. The arcs, each discretized with 12, are
		/// centered at half height, 0.3*height in from each end, and mapped along vx and vy. Points
		/// at half width on the bottom and top join them into a closed outline. For example, height
		/// 1 and width 4 give centers at 0.3 and 3.7.
		/// </summary>
		private static Poly3 PolyRoundBox(Vector3 pos, Vector3 vy, Vector3 vx, double width, double height)
		{
			if (Util.NearZero(width) || Util.NearZero(height))
				return null;

			double radius = 0.3 * height;

			Vector3 center = pos + vy * (0.5 * height) + vx * (radius);
			Vector3 center1 = pos + vx * (width - radius) + vy * (0.5 * height);
			Arc2 arc = new Arc2(0.5 * height, 0.5 * height, 0.0, Math.PI * 0.5, Math.PI);
			Arc2 arc1 = new Arc2(0.5 * height, 0.5 * height, 0.0, Math.PI * 1.5, Math.PI);
			Poly2 polyArc = arc.Discretize(false, 12);
			Poly2 polyArc1 = arc1.Discretize(false, 12);

			Poly3 poly3 = new Poly3();

			foreach (Vector2 v in polyArc.Points)
				poly3.Points.Add(center + vx * v.x + vy * v.y);
			poly3.Points.Add(pos + vx * (0.5 * width));
			foreach (Vector2 v in polyArc1.Points)
				poly3.Points.Add(center1 + vx * v.x + vy * v.y);
			poly3.Points.Add(pos + vy * height + vx * (0.5 * width));
			poly3.Closed = true;

			return poly3;
		}

		/// <summary>
		/// Builds a closed rectangle of width along vx and height along vy starting at pos. It has
		/// no near-zero check.
		/// </summary>
		private static Poly3 PolyRect(Vector3 pos, Vector3 vy, Vector3 vx, double width, double height)
		{
			Poly3 poly3 = new Poly3();
			poly3.Closed = true;
			poly3.Points.Add((Vector3)pos.Clone());
			poly3.Points.Add(pos + vx * width);
			poly3.Points.Add(pos + vy * height + vx * width);
			poly3.Points.Add(pos + vy * height);

			return poly3;
		}
		#endregion
	}
}
