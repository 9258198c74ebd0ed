/*
 * Models a text placed in a document as a document object. Its insertion point lives in the
 * transformation, and its font, content, alignment and angle live in a TextProperties entry of the
 * object data. The two rectangle fields hold the text's size without view scale; construction,
 * OnAppliedData and deserialization set them, and GetPoly2D, AddToggleOffsets and GetScaledSize
 * multiply them by the 2D view scale when the text is not marked Scaled. Applying dialog data runs
 * in two steps: ApplyDataToObject snapshots the current alignment into the change args' Tag, and
 * OnAppliedData later compares that snapshot with the new alignment and shifts the insertion
 * point. Texts are drawn only in 2D, in the top view unless view-specific, and refuse axis
 * rotation and mirroring.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Attributes;

using Brivelin.CyGUI.Drawing;

using Brivelin.CyCore.Graphics2D;

namespace Brivelin.CyCore.Text
{
	[Serializable, ClassVersion(1)]
	public class BText :
		BaseObject,
		IGrapics2DElement,
		IToggleOffsetProvider
	{
		#region Attributes
		/// <summary>
		/// Text box height in world units without view scale; it starts at 0.1, is set by
		/// TextProperties.UpdateWorldDimensions, and is written to and read from the serialized
		/// data.
		/// </summary>
		protected double rectHeight;
		/// <summary>
		/// Text box width, kept the same way as the height; GetPoly2D, AddToggleOffsets and
		/// GetScaledSize multiply it by the 2D view scale for texts not marked Scaled.
		/// </summary>
		protected double rectWidth;
		#endregion

		#region Construction
		//--------------------------------------------------------------------------
		private BText(Document doc, IView view, bool viewSpecific, Vector3 pos, TextProperties properties, bool addPropertiesToData)
			: base(doc)
		{
			this.ObjectVersion = 1;
			this.objectViewSpecific = viewSpecific;
			// The 0.1 defaults remain only if UpdateWorldDimensions leaves its ref arguments
			// unchanged.
			this.rectHeight = 0.1;
			this.rectWidth = 0.1;

			// Sizes come from the passed properties, not from object data, so they are set even
			// when the internal constructor adds no properties.
			properties.UpdateWorldDimensions(view, ref this.rectHeight, ref this.rectWidth);

			// add copy of properties to object data
			if (addPropertiesToData)
			{
				// The stored entry is the instance returned by properties.Clone(), not the
				// caller's own object.
				TextProperties tp = (TextProperties)properties.Clone();
				this.objectProps.Add(tp);
			}

			// The internal constructor passes null here, leaving the transformation where it
			// starts; it also adds no properties, so TextProps stays null until the caller adds a
			// TextProperties entry.
			if (pos != null)
			{
				this.transformation.MoveTo(pos);
			}
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public BText(Document doc, IView view, bool viewSpecific, Vector3 pos, TextProperties properties)
			: this (doc, view, viewSpecific, pos, properties, true)
		{}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		internal BText(Document doc, IView view, bool viewSpecific, TextProperties properties)
			: this(doc, view, viewSpecific, null, properties, false)
		{}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		/// <summary>
		/// Clone construction
		/// </summary>
		/// <param name="source">Clone source object</param>
		public BText(BText source)
			: base(source)
		{
			// Only the box sizes are copied here; the rest, including the id, comes from the base
			// clone constructor. Clone then replaces the id, while CloneUndo keeps it.
			this.rectHeight = source.RectHeight;
			this.rectWidth = source.RectWidth;
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		protected BText(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// < v1
			if (this.ObjectVersion < 1)
			{
				// Data stored before version 1 kept the insertion point as a separate Position
				// value, which is moved into the transformation here.
				Vector3 position		= (Vector3)info.GetValue("Position", typeof(Vector3));
				this.transformation.MoveTo(position);
			}

			// Both sizes are read for every version, so data lacking these entries fails here with
			// the exception SerializationInfo.GetValue raises for a missing name.
			this.rectHeight			= (double)info.GetValue("RectHeight", typeof(double));
			this.rectWidth			= (double)info.GetValue("RectWidth", typeof(double));
		}
		//--------------------------------------------------------------------------
		#endregion

		#region Operations
		#region Modification
		//--------------------------------------------------------------------------
		/// <summary>
		/// Determines if the object i mutable by a specific modification or not
		/// </summary>
		/// <param name="modification">Modification type</param>
		/// <returns>True if the object is already mutable by the specified modification, otherwise false</returns>
		public override bool IsMutableBy(Modifications modification)
		{
			// rotation of texts (only in x, y and z direction) & mirror by axes and planes not allowed
			if (FlagSet.AnyFlagsSet(modification,
				Modifications.RotateX |
				Modifications.RotateY |
				Modifications.RotateZ |
				Modifications.MirrorByAxis |
				Modifications.MirrorByPlane))
			{
				// Any one of these five flags blocks the modification, even when combined with
				// other flags; for example, RotateZ together with any other flag still returns
				// false.
				return false;
			}

			// Every other modification is allowed, including a rotation not requested through
			// these three axis flags.
			return true;
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		/// <summary>
		/// Delete the object
		/// </summary>
		/// <param name="createUndoEntry">True, iff an undo entry shall be created</param>
		public override void Delete(bool createUndoEntry)
		{
			base.Delete(createUndoEntry);

			// The font is disposed only when no undo entry is made; with an undo entry it stays
			// alive on this object.
			if (!createUndoEntry)
			{
				TextProperties tp = this.TextProps;
				if (tp != null && tp.Font != null)
				{
					tp.Font.Dispose();
				}
			}
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		/// <summary>
		/// Update modified object
		/// </summary>
		/// <param name="eventArgs">Event args of modification</param>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		/// <summary>
		/// Called when params have been applied to the object
		/// </summary>
		/// <param name="eventArgs">Event args</param>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// The base handler runs before TextProps is read below.
			base.OnAppliedData (eventArgs);

			TextProperties tp = this.TextProps;
			// Without text properties there is no font, size or alignment to update, so nothing
			// changes.
			if (tp == null)
			{
				return;
			}

			// The font is rebuilt and the box sizes recomputed before GetScaledSize runs below, so
			// the alignment shift uses the new text's size rather than the old one.
			tp.CreateFontObject();
			tp.UpdateWorldDimensions(Application.ActiveView, ref this.rectHeight, ref this.rectWidth);

			// Move object if data alignment was changed
			BText.AfterApplyMoveData bfaData = null;
			// The snapshot arrives through the Tag set by ApplyDataToObject; a Tag of any other
			// type, or no Tag at all, yields null and skips the shift.
			if (eventArgs != null && eventArgs.EventArgs != null && eventArgs.EventArgs.Tag != null)
			{
				bfaData = eventArgs.EventArgs.Tag as BText.AfterApplyMoveData;
			}
			if (bfaData != null)
			{
				if (tp.TextData.HAlign != bfaData.oldHAlign || tp.TextData.VAlign != bfaData.oldVAlign)
				{
					double ah;
					double w;
					// GetScaledSize returns height first and width second, both with the view scale applied
					// for unscaled texts. This keeps the shift in the same units as the drawn box.
					this.GetScaledSize(out ah, out w);

					// Shifts default to zero, so a change to or from an alignment not handled
					// below, such as Right or Bottom, leaves that axis unmoved.
					double mvx = 0;
					double mvy = 0;

					// In this table the horizontal anchors sit at 0, 0.5 w and 1.0 w for Simple,
					// Centered and Left, and the shift is the new anchor minus the old one; e.g. w
					// = 4 going from Centered to Simple gives mvx = -0.5 * 4 = -2.
					if (tp.TextData.HAlign != bfaData.oldHAlign)
					{
						if (tp.TextData.HAlign == HAlignment.Simple)
						{
							if (bfaData.oldHAlign == HAlignment.Centered)
							{
								mvx = -0.5 * w;
							}
							else if (bfaData.oldHAlign == HAlignment.Left)
							{
								mvx = -1.0 * w;
							}
						}
						else if (tp.TextData.HAlign == HAlignment.Centered)
						{
							if (bfaData.oldHAlign == HAlignment.Simple)
							{
								mvx = 0.5 * w;
							}
							else if (bfaData.oldHAlign == HAlignment.Left)
							{
								mvx = -0.5 * w;
							}
						}
						else if (tp.TextData.HAlign == HAlignment.Left)
						{
							if (bfaData.oldHAlign == HAlignment.Simple)
							{
								mvx = 1.0 * w;
							}
							else if (bfaData.oldHAlign == HAlignment.Centered)
							{
								mvx = 0.5 * w;
							}
						}
					}

					// The vertical anchors sit at 0, -0.5 ah and -1.0 ah for Simple, Centered and
					// Top, again taken as new minus old; e.g. ah = 2 going from Simple to Top
					// gives mvy = -2.
					if (tp.TextData.VAlign != bfaData.oldVAlign)
					{
						if (tp.TextData.VAlign == VAlignment.Simple)
						{
							if (bfaData.oldVAlign == VAlignment.Centered)
							{
								mvy = 0.5 * ah;
							}
							else if (bfaData.oldVAlign == VAlignment.Top)
							{
								mvy = 1.0 * ah;
							}
						}
						else if (tp.TextData.VAlign == VAlignment.Centered)
						{
							if (bfaData.oldVAlign == VAlignment.Simple)
							{
								mvy = -0.5 * ah;
							}
							else if (bfaData.oldVAlign == VAlignment.Top)
							{
								mvy = 0.5 * ah;
							}
						}
						else if (tp.TextData.VAlign == VAlignment.Top)
						{
							if (bfaData.oldVAlign == VAlignment.Simple)
							{
								mvy = -1.0 * ah;
							}
							else if (bfaData.oldVAlign == VAlignment.Centered)
							{
								mvy = -0.5 * ah;
							}
						}
					}

					// The shift is applied along x and y exactly as computed, without turning it
					// by the text angle.
					this.transformation.Move(mvx, mvy);
				}
			}
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			// The base rotates the transformation before the text angle is updated.
			base.Rotate(center, axis, angle, createUndoEntry);

			TextProperties textProps = this.TextProps;
			if (textProps != null)
			{
				Vector3 tmpVtr = new Vector3();
				Vector3 tmpQtr = new Vector3();
				Vector3 tmpScale = new Vector3();
				Vector3 tmpShear = new Vector3();

				// Decompose transformation matrix of object reference
				//
				Matrix4.Decompose(this.transformation.Matrix, tmpVtr, tmpQtr, tmpScale, tmpShear);

				// The text angle is accumulated with the rotation angle passed in, counter-clockwise
				// as the transformation turns the text's place.
				textProps.Angle += angle;
			}
		}
		//--------------------------------------------------------------------------
		#endregion // Modification

		#region 2D Graphics
		//--------------------------------------------------------------------------
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Texts that are not view-specific appear only in the top view; view-specific ones are
			// inserted into whichever 2D view manager calls this.
			if (!this.IsViewSpecific && !(viewMan is ViewManTopView))
			{
				return;
			}

			TextProperties textProps = this.TextProps;
			if (textProps != null)
			{
				// The insertion point is the transformation origin, and the box sizes are passed
				// unscaled alongside the text properties.
				viewMan.InsertText(this, this.transformation.Matrix.Origin, textProps, this.rectHeight, this.rectWidth, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable);
			}
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			// 3d does not display texts 
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			// In the top view the outline is built here and placed in world coordinates; all other
			// views use the base outline.
			if (viewMan is ViewManTopView)
			{
				// The box starts with its top-left corner at the origin and extends right by the
				// width and down by the height.
				Poly2 poly2 = new Poly2();
				poly2.Points.Add(new Vector2(0, 0));
				poly2.Points.Add(new Vector2(  0, -this.rectHeight));
				poly2.Points.Add(new Vector2(  this.rectWidth, -this.rectHeight));
				poly2.Points.Add(new Vector2(  this.rectWidth,  0));
				poly2.Closed = true;

				TextProperties textProps = this.TextProps;
				if (textProps != null)
				{
					// Unscaled texts grow with the view scale; e.g. a 0.2 by 0.05 box at scale 50
					// becomes 10 by 2.5.
					if (!textProps.TextData.Scaled)
					{
						poly2.Scale(viewMan.Scale, viewMan.Scale);
					}

					// The size is read after scaling, so the alignment shifts below match the
					// drawn box.
					BBox2 bbox = poly2.GetBBox();

					// Centered moves the box left by half its width and Right moves it left by all
					// of it; with the 10 by 2.5 box, Centered shifts x by -5.
					if (textProps.TextData.HAlign == HAlignment.Centered)
					{
						poly2.Translate(-0.5 * bbox.Width, 0);
					}
					else if (textProps.TextData.HAlign == HAlignment.Right)
					{
						poly2.Translate(-bbox.Width, 0);
					}

					// Vertical Centered lifts the box by half its height and Bottom lifts it by
					// all of it, which puts the lower edge on the insertion point; with height
					// 2.5, Centered shifts y by 1.25.
					if (textProps.TextData.VAlign == VAlignment.Centered)
					{
						poly2.Translate(0, 0.5 * bbox.Height);
					}
					else if (textProps.TextData.VAlign == VAlignment.Bottom)
					{
						poly2.Translate(0, bbox.Height);
					}

					// Rotation comes after the alignment shifts and before the final move, so the
					// box turns about the insertion point.
					poly2.Rotate(textProps.Angle);
				}

				// Only x and y of the insertion point are used; z plays no part in the 2D outline.
				Vector3 pos = this.transformation.Matrix.Origin;
				poly2.Translate(pos.x, pos.y);

				return poly2;
			}

			return base.GetPoly2D (viewMan);
		}
		#endregion // 2D Graphics

		//--------------------------------------------------------------------------
		public override object Clone()
		{
			// The copy gets a fresh id, so it counts as a separate object.
			BText ret = new BText(this);
			ret.objectGuid = Guid.NewGuid();
			return ret;
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public override object CloneUndo()
		{
			return new BText(this); // undo object has same id
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public override string GetTypeName(TypeNameCase nameCase)
		{
			// Each listed case returns its resource string; any other name case falls through to
			// the base.
			switch (nameCase)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strText");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strTexts");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strTextGenitive");
			}

			return base.GetTypeName(nameCase);
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public override bool ApplyDataToObject(System.Collections.IList dataObjects, CyDialogChangeEventArgs eventArgs)
		{
			// The args are created when missing, so there is always a Tag to carry the alignment
			// snapshot; any Tag already set is overwritten.
			if (eventArgs == null)
			{
				eventArgs = new CyDialogChangeEventArgs();
			}
			// The snapshot is taken before the base applies the data, so it holds the alignment in
			// effect before the change; it is null when no text properties exist.
			eventArgs.Tag = this.BuildAfterApplyMoveData();

			return base.ApplyDataToObject(dataObjects, eventArgs);
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs)
		{
			if (eventArgs == null)
			{
				eventArgs = new CyDialogChangeEventArgs();
			}
			// Same snapshot step as the list overload, here for a single dialog data object.
			eventArgs.Tag = this.BuildAfterApplyMoveData();

			return base.ApplyDataToObject(data, eventArgs);
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The version is set before the base writes its data, so a reload takes the version-1
			// path and never looks for Position.
			this.ObjectVersion = 1;

			base.GetObjectData (info, context);

			// Sizes are stored unscaled, matching what the deserialization constructor reads back.
			info.AddValue("RectHeight", this.rectHeight);
			info.AddValue("RectWidth", this.rectWidth);
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		#region IToggleOffsetProvider Members

		public virtual bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
		{
			// Returns false without adding anything when there are no text properties, no active
			// view manager, or a box height or width of zero or less.
			TextProperties textProps = this.TextProps;
			if (textProps == null)
			{
				return false;
			}

			if (this.rectHeight > 0 && this.rectWidth > 0)
			{
				// The active view manager is required even for scaled texts, because it decides
				// the plane the offsets lie in.
				ViewMan viewMan = Application.ActiveViewMan;
				if (viewMan == null)
				{
					return false;
				}

				// the rect width and height are without scale !!!
				//
				double wid = this.rectWidth;
				double ht = this.rectHeight;
				// For unscaled texts, wid and ht become the drawn size, so the offsets land on the
				// visible box.
				if (!textProps.TextData.Scaled)
				{
					// When the active view is not 2D, a scale of 50 is assumed. GetScaledSize uses the same
					// fallback, so both agree.
					double scale = 50.0;
					ViewMan2D viewMan2D = Application.ActiveViewMan as ViewMan2D;
					if (viewMan2D != null)
					{
						scale = viewMan2D.Scale;
					}
					wid = wid * scale;
					ht = ht * scale;
				}

				// toggle offset can only be inserted into sections and topview
				//
				bool is3d = (viewMan is ViewManSection) ? true : false;

				// toggle offset on boundary
				//
				if (textProps.TextData.HAlign == HAlignment.Simple && textProps.TextData.VAlign == VAlignment.Simple)
				{
					// Here the box spans x from -wid to 0 and y from 0 to ht; with wid 10 and ht
					// 2.5 the center lands at (-5, 1.25).
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.5, is3d, textProps.Angle);	// center
				}
				else if (textProps.TextData.HAlign == HAlignment.Centered && textProps.TextData.VAlign == VAlignment.Simple)
				{
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  0.5, is3d, textProps.Angle);	// center
				}
				else if (textProps.TextData.HAlign == HAlignment.Left && textProps.TextData.VAlign == VAlignment.Simple)
				{
					// Here the box spans x from 0 to wid and y from 0 to ht.
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht *  1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.5, is3d, textProps.Angle);	// center
				}
				else if (textProps.TextData.HAlign == HAlignment.Left && textProps.TextData.VAlign == VAlignment.Centered)
				{
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.0, is3d, textProps.Angle);	// center
				}
				else if (textProps.TextData.HAlign == HAlignment.Left && textProps.TextData.VAlign == VAlignment.Top)
				{
					// Here the box spans x from 0 to wid and y from -ht to 0.
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  1.0, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht * -0.5, is3d, textProps.Angle);	// center
				}
				else if (textProps.TextData.HAlign == HAlignment.Centered && textProps.TextData.VAlign == VAlignment.Top)
				{
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -0.5, is3d, textProps.Angle);	// center
				}
				else if (textProps.TextData.HAlign == HAlignment.Simple && textProps.TextData.VAlign == VAlignment.Top)
				{
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht * -1.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht * -0.5, is3d, textProps.Angle);	// center
				}
				else if (textProps.TextData.HAlign == HAlignment.Simple && textProps.TextData.VAlign == VAlignment.Centered)
				{
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -1.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.0, is3d, textProps.Angle);	// center
				}
				else if (textProps.TextData.HAlign == HAlignment.Centered && textProps.TextData.VAlign == VAlignment.Centered)
				{
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht * -0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.0, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid * -0.5, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.0, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.5, is3d, textProps.Angle);
					this.Add_TextToggleOffset(toggleOffsets, wid *  0.5, ht *  0.0, is3d, textProps.Angle);
				}

				// True only means the box had a positive size, even when no alignment pair
				// matched.
				return true;
			}

			return false;
		}

		//--------------------------------------------------------------------------
		private void Add_TextToggleOffset(Vector3List toggleOffsets, double x, double y, bool is3d, double angle)
		{
			// The offset is turned about the insertion point by the text angle, so the points
			// follow the rotated box.
			Vector2 pos = new Vector2(x, y);
			pos.Rotate(angle);

			// For sections the rotated y is stored as z and y is set to 0.
			if (is3d)
			{
				toggleOffsets.Add(new Vector3(pos.x, 0, pos.y));
			}
			else
			{
				toggleOffsets.Add(new Vector3(pos.x, pos.y, 0));
			}
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public virtual void TransformToggleOffset(Vector3 toggleOffset)
		{
		}
		//--------------------------------------------------------------------------
		#endregion
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public void RotateInViewPlane(Vector3 center, double angle)
		{
		}
		//--------------------------------------------------------------------------
		#endregion // Operations

		#region Access
		//--------------------------------------------------------------------------
		[AssignableProperty(typeof(ResourceHelper), "strTextProperties", AssignablePropertyType.Any)]
		public TextProperties TextProps
		{
			get
			{
				// Returns null when the object data holds no TextProperties entry; every method in
				// this class that uses it checks for that.
				return this.objectProps.GetTypedObject(typeof(TextProperties)) as TextProperties;
			}
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public double RectHeight
		{
			get
			{
				return this.rectHeight;
			}
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		public double RectWidth
		{
			get
			{
				return this.rectWidth;
			}
		}
		//--------------------------------------------------------------------------

		#region Private helpers
		//--------------------------------------------------------------------------
		private AfterApplyMoveData BuildAfterApplyMoveData()
		{
			// Captures only the two alignments before new data is applied; a null result when
			// there are no properties makes OnAppliedData skip the shift.
			TextProperties textProps = this.TextProps;
			if (textProps == null)
			{
				return null;
			}

			AfterApplyMoveData ret = new AfterApplyMoveData();
			ret.oldHAlign = textProps.TextData.HAlign;
			ret.oldVAlign = textProps.TextData.VAlign;

			return ret;
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		private void GetScaledSize(out double h, out double w)
		{
			// The out values are set unscaled first, so they hold the raw sizes on the early
			// return.
			h = this.rectHeight;
			w = this.rectWidth;

			TextProperties textProps = this.TextProps;
			if (textProps == null || textProps.TextData == null)
			{
				return;
			}

			// Unscaled texts are multiplied by the active 2D view scale, or by 50 when no 2D view
			// manager is active; e.g. width 0.2 and height 0.05 at scale 100 give w = 20 and h =
			// 5.
			if (!textProps.TextData.Scaled)
			{
				double scale = 50.0;
				ViewMan2D viewMan2D = Application.ActiveViewMan as ViewMan2D;
				if (viewMan2D != null)
				{
					scale = viewMan2D.Scale;
				}

				h = h * scale;
				w = w * scale;
			}
		}
		//--------------------------------------------------------------------------

		//--------------------------------------------------------------------------
		/// <summary>
		/// Helper class for apply data operations.
		/// Saves the old alignment settings to determine if a move is required.
		/// </summary>
		private class AfterApplyMoveData
		{
			/// <summary>
			/// Alignment in effect before the apply, compared with the new one in OnAppliedData.
			/// </summary>
			internal HAlignment oldHAlign;
			internal VAlignment oldVAlign;
		}
		//--------------------------------------------------------------------------
		#endregion
		#endregion // Access
	}
}
