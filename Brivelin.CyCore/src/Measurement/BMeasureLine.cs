/*
 * Represents one measured segment, from point1 to point2, that belongs to a BMeasure parent. It
 * draws an offset axis, guide lines and end symbols into 2D view managers, and supplies two child
 * texts: text 0 shows the planar length and text 1 shows the stored height. The parent is held
 * both as a reference and as a GUID. After deserialization the reference is null until
 * OnReconstructReferences or Insert2DRep looks it up by GUID. Insert2DRep computes the offset axis
 * points, passes them to InsertAxis, InsertGuideLines and InsertMargins, and caches textPosition
 * and autoTextAngle, which GetAutoPosition and GetAutoAngle later return. The line follows its
 * parent: a parent ObjectMoved event rebuilds its 2D representation, while its own rotate, mirror
 * and transform calls do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.V2D;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>
    /// A line of a measure object.
    /// </summary>
    [Serializable]
    [CyUtil.Attributes.ClassVersion(3)]
    public class BMeasureLine : BaseObject, IChildObject, IBaseObject, ICloneable, IComparable, CyCore.Text.IChildTextProvider
    {
        #region Constants

        /// <summary>
        /// 120 degrees in radian.
        /// </summary>
        private const double Deg120 = Math.PI / 3 * 2;

        /// <summary>
        /// -60 degrees in radian.
        /// </summary>
        private const double DegMinus60 = -Math.PI / 3;

        /// <summary>
        /// Undefined value of a double.
        /// </summary>
        private const double UndefinedValue = -4711;

        #endregion

        #region Instance Variables

        /// <summary>
        /// The parent of this measure line (must be of type BMeasure).
        /// </summary>
        private BMeasure parentMeasure = null;

        /// <summary>
        /// The parent guid (serialized).
        /// </summary>
        private Guid parentGuid;

        /// <summary>
        /// The start point.
        /// </summary>
        private readonly Vector3 point1;

        /// <summary>
        /// The end point.
        /// </summary>
        private readonly Vector3 point2;

        /// <summary>
        /// The text anchor position, or null if not yet calculated.
        /// </summary>
        private Vector3 textPosition = null;

        /// <summary>
        /// Rect width of first measure text.
        /// </summary>
        private double rectWidth = 0;

        /// <summary>
        /// The height value shown by the second measure text.
        /// </summary>
        private double height = 0;

        /// <summary>
        /// Auto text angle. Undefined if this value is UndefinedValue.
        /// </summary>
        private double autoTextAngle = UndefinedValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a measure line.
        /// </summary>
        public BMeasureLine(BMeasure measure, IView view, Vector3 pt1,
            Vector3 pt2, double height, MeasureProperties properties)
            : base(measure.Document)
        {
            // Version 3 matches the ClassVersion attribute. The deserialization constructor reads
            // the "height" entry only when ObjectVersion is at least 3, so this number decides
            // whether height is restored.
            this.ObjectVersion = 3;
            this.parentMeasure = measure;
            this.point1 = pt1;
            this.point2 = pt2;
            this.height = height;
            // The angle normalization below acts on this clone, which is the object added to
            // objectProps and later returned by OwnProps.
            MeasureProperties propertiesClone = (MeasureProperties)properties.Clone();
            this.objectProps.Add(propertiesClone);

            // Negative text angles are shifted by PI first. Then angles in (PI/2, PI] get another
            // PI. For example, -PI/4 becomes 3PI/4 and then 7PI/4; -PI becomes 0; -PI/2 becomes
            // PI/2 and stays there because the second test needs more than PI/2.
            if (propertiesClone.TextProps.Angle < 0)
                propertiesClone.TextProps.Angle = Math.PI + propertiesClone.TextProps.Angle;
            if (
                 (propertiesClone.TextProps.Angle > Math.PI / 2) &&
                 (propertiesClone.TextProps.Angle <= Math.PI)
               )
                propertiesClone.TextProps.Angle += Math.PI;

            // The view-specific flag is taken from the parent. Insert2DRep checks it against each
            // view manager's preference.
            this.objectViewSpecific = this.parentMeasure.IsViewSpecific;

            // Calculate text position(s) and size(s).
            this.UpdateTextLayout(view);

            // Both constructors that build a usable line set the same drawing priority.
            drawingPriority = 12;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public BMeasureLine(BMeasureLine source)
            : base(source)
        {
            // The copy shares the parent reference instead of cloning the parent.
            this.parentMeasure = source.parentMeasure;
            // The GUID is read from the source's parent, or from the stored GUID if there is none.
            // Text position and rect width are not copied and keep their defaults.
            this.parentGuid = source.parentMeasure != null ? source.parentMeasure.ObjectGuid : source.parentGuid;
            this.height = source.height;
            // The points are cloned because Move translates point1 and point2 in place. A shared
            // instance would move the source line along with the copy.
            this.point1 = (Vector3)source.point1.Clone();
            this.point2 = (Vector3)source.point2.Clone();

            // autoTextAngle is not copied either and stays at UndefinedValue. GetAutoAngle
            // therefore falls back to the parent's text angle until the copy's Insert2DRep runs.
            drawingPriority = 12;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        protected BMeasureLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The parent reference cannot be serialized. It stays null until
            // OnReconstructReferences or Insert2DRep resolves parentGuid.
            this.parentMeasure = null;
            // This may be Guid.Empty, which GetObjectData writes for a line without a parent.
            this.parentGuid = (Guid)info.GetValue("ParentGuid", typeof(Guid));
            this.point1 = (Vector3)info.GetValue("P1", typeof(Vector3));
            this.point2 = (Vector3)info.GetValue("P2", typeof(Vector3));

            // Streams from versions below 3 have no height entry, so height keeps its default of
            // 0.
            if (this.ObjectVersion >= 3)
            {
                // If the entry is missing or cannot be read as a double, the exception is caught
                // and height falls back to 0.
                try
                {
                    this.height = info.GetDouble("height");
                }
                catch
                {
                    this.height = 0;
                }
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        public override object Clone()
        {
            // Unlike CloneUndo, which returns the bare copy, Clone assigns a fresh GUID so the
            // clone is a separate document object.
            BMeasureLine clone = new BMeasureLine(this);
            clone.objectGuid = System.Guid.NewGuid();
            return clone;
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Serializes this object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // A parentless line is written with Guid.Empty, which OnReconstructReferences treats
            // as "no parent". Otherwise the parent's current GUID is written, not the stored
            // parentGuid field.
            if (this.parentMeasure == null)
            {
                info.AddValue("ParentGuid", System.Guid.Empty);
            }
            else
            {
                info.AddValue("ParentGuid", this.parentMeasure.ObjectGuid);
            }

            info.AddValue("P1", this.point1);
            info.AddValue("P2", this.point2);
            // height is always written, matching the version 3 read in the deserialization
            // constructor.
            info.AddValue("height", this.height);
        }

        #endregion

        #region IChildObject Members

        /// <summary>
        /// Gets the parent object.
        /// </summary>
        public IBaseObject Parent
        {
            get { return this.parentMeasure; }
        }

        #endregion

        #region IChildTextProvider Members

        /// <summary>
        /// Gets the automatic text anchor position.
        /// </summary>
        public Vector3 GetAutoPosition(int childTextIndex)
        {
            // textPosition is set by Insert2DRep to the midpoint of the offset axis. Before the
            // first insertion, the midpoint of the unshifted points is used. The text index is
            // ignored, so both texts get the same anchor here.
            if (this.textPosition != null)
            {
                return this.textPosition;
            }
            return this.point1.MidPoint(this.point2);
        }

        /// <summary>
        /// Gets automatic text.
        /// </summary>
        /// <param name="childTextIndex"></param>
        /// <returns></returns>
        public string GetAutoText(int childTextIndex)
        {
            // Get value string.
            double value = 0;
            // Index 0 shows the length of the planar distance vector that BMeasure computes for
            // the two points. Index 1 shows the stored height. Any other index formats 0.
            switch (childTextIndex)
            {
                case 0:
                    value = BMeasure.GetPlanarMeasureDistanceVector(this, this.point1, this.point2).Length;
                    break;
                case 1:
                    value = this.height;
                    break;
            }
            // Formatting uses the line's own cloned properties (OwnProps), not the parent's Props.
            return this.OwnProps.GetFormatedText(value);
        }

        /// <summary>
        /// Gets child text angle automatic value in rad.
        /// </summary>
        /// <returns></returns>
        public double GetAutoAngle(int childTextIndex)
        {
            // A cached angle from Insert2DRep takes priority. UndefinedValue marks that no view
            // has drawn this line yet.
            if (this.autoTextAngle != UndefinedValue)
            {
                return this.autoTextAngle;
            }

            double angle = 0;

            // Without a parent the angle is 0.
            if (this.parentMeasure != null)
            {
                angle = this.Props.TextProps.Angle;

                // The parent's angle is folded toward the range around zero. For example, 7PI/4
                // becomes -PI/4, -3PI/4 becomes PI/4, PI becomes 0, and 5PI/4 becomes PI/4.
                // Exactly 3PI/2 ends at -PI/2, because only the first branch applies.
                if (angle >= 3 * Math.PI/2 && angle <= Math.PI * 2)
                    angle -= Math.PI*2;
                else if (angle < -Math.PI / 2 || Util.NearEqual(angle, -Math.PI / 2))
                    angle += Math.PI;
                else if (angle > Math.PI / 2)		// Parallel measure lines
                    angle -= Math.PI;
            }

            return angle;
        }

        /// <summary>
        /// Gets automatic horizontal text alignment.
        /// </summary>
        /// <returns></returns>
        public HAlignment GetAutoHAlign(int childTextIndex)
        {
            // Both child texts are always centered horizontally.
            return HAlignment.Center;
        }

        /// <summary>
        /// Gets automatic vertical text alignment.
        /// </summary>
        /// <returns></returns>
        public VAlignment GetAutoVAlign(int childTextIndex)
        {
            // Center is the result when there is no parent, and for text 0 when the behavior is
            // neither Top nor Bottom.
            VAlignment align = VAlignment.Center;
            MeasureProperties p = this.Props;
            if (p != null)
            {
                switch (childTextIndex)
                {
                    // With Top, text 0 sits below its anchor; with Bottom, it sits on its
                    // baseline.
                    case 0:
                        if (p.TextBehavior == TextBehavior.Top)
                        {
                            align = VAlignment.Top;
                        }
                        if (p.TextBehavior == TextBehavior.Bottom)
                        {
                            align = VAlignment.Baseline;
                        }
                        break;
                    // Text 1 normally sits on its baseline. With Bottom it flips to Top, so the
                    // two texts swap sides compared with text 0.
                    case 1:
                        align = VAlignment.Baseline;
                        if (p.TextBehavior == TextBehavior.Bottom)
                        {
                            align = VAlignment.Top;
                        }
                        break;
                }
            }
            return align;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Sets the parent.
        /// </summary>
        /// <param name="measure"></param>
        public void SetParent(BMeasure measure)
        {
            // A null argument is ignored and the previous parent is kept.
            if (measure == null)
            {
                return;
            }
            this.parentMeasure = measure;
            // The GUID is kept in step with the reference. The main constructor does not set it,
            // so a new line reports Guid.Empty from ParentGuid until this is called.
            this.parentGuid = this.parentMeasure.ObjectGuid;
        }

        /// <summary>
        /// Disconnects a measure line (called when measure object is removed from document).
        /// </summary>
        public void Disconnect()
        {
            // Only the reference registration is removed. The parentMeasure field itself keeps its
            // value.
            this.RemoveReferenceTo(this.parentMeasure);
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Updates the rect width and the position of the second measure text.
        /// </summary>
        private void UpdateTextLayout(IView view)
        {
            // In the shown code this is called only from the main constructor. It silently does
            // nothing without a parent, without parent properties, or when the view is not 2D.
            if (this.parentMeasure == null)
            {
                return;
            }
            MeasureProperties p = this.Props;
            if (p == null)
            {
                return;
            }
            ViewMan2D vm = view.ViewMap.ViewMan as ViewMan2D;
            if (vm == null)
            {
                return;
            }

            // Line vector [p1, p2].
            Brivelin.CyMath.Vector2 p1 = new Brivelin.CyMath.Vector2(vm.WCtoViewManC(this.point1));
            Brivelin.CyMath.Vector2 p2 = new Brivelin.CyMath.Vector2(vm.WCtoViewManC(this.point2));

            // Guide vector.
            Brivelin.CyMath.Vector2 guideVector = p2.SubtractNormalized(p1);
            if (this.parentMeasure.OnLeftSide)
            {
                guideVector.Perpendicular();
            }
            else
            {
                guideVector.PerpendicularRight();
            }
            p1 = p1.AddedToPoint(this.parentMeasure.Distance, guideVector);
            p2 = p2.AddedToPoint(this.parentMeasure.Distance, guideVector);
            // The shifted points are converted back to world coordinates, and their midpoint
            // becomes the text centre.
            Brivelin.CyMath.Vector3 wp1 = vm.ViewManCtoWC(p1);
            Brivelin.CyMath.Vector3 wp2 = vm.ViewManCtoWC(p2);

            // Find text position.
            Brivelin.CyMath.Vector3 center = wp1.MidPoint(wp2);

            // Text 0 is built only to measure its width for rectWidth.
            BMeasureText mt1 = new BMeasureText(this.Document, this,
                view, p.TextProps, 0);

            // rectWidth is stored in view-manager units because InsertAxis uses it as a gap length
            // there. Unscaled text widths are multiplied by the view scale; scaled ones are taken
            // as they are.
            if (p.TextProps.TextData.Scaled)
                this.rectWidth = mt1.RectWidth;
            else
                this.rectWidth = vm.Scale * mt1.RectWidth;

            // We need also the height of 1. measure text.
            if (this.height > 0)
            {
                BMeasureText mt2 = new BMeasureText(this.Document, this,
                    view, p.TextProps,
                    1);
                // For Middle, text 1 is pushed off the axis to the perpendicular-right side by
                // scale times its own rect height, whichever side the parent is on.
                if (p.TextBehavior == TextBehavior.Middle)
                {
                    Brivelin.CyMath.Vector2 center2 = new Brivelin.CyMath.Vector2(vm.WCtoViewManC(center));
                    Brivelin.CyMath.Vector2 v1 = new Brivelin.CyMath.Vector2(vm.WCtoViewManC(wp1));
                    Brivelin.CyMath.Vector2 v2 = new Brivelin.CyMath.Vector2(vm.WCtoViewManC(wp2));
                    // This direction is recomputed from the already shifted points, so it is
                    // parallel to the original axis.
                    guideVector = v2.SubtractNormalized(v1).PerpendicularedRight();

                    // Calculate position.
                    center = vm.ViewManCtoWC(center2.AddedToPoint3(
                        vm.Scale * mt2.RectHeight,
                        guideVector));
                }
                // The transformation is reset first so that MoveTo places text 1 exactly at
                // center, not relative to an earlier position. For behaviors other than Middle,
                // center is the midpoint of the offset axis.
                mt2.Transformation.Reset();
                mt2.Transformation.MoveTo(center);
            }
        }

        /// <summary>
        /// Inserts the axis of the measure line to the view manager. It
        /// ignores the measured obstacles.
        /// </summary>
        private void InsertAxis(ViewMan2D viewMan, Vector3 p1, Vector3 p2)
        {
            // Called from Insert2DRep with the offset axis points in world coordinates. Any null
            // input or missing parent draws nothing.
            if ((viewMan == null) || (this.parentMeasure == null) || (p1 == null) || (p2 == null))
            {
                return;
            }
            MeasureProperties p = this.Props;
            if (p == null)
            {
                return;
            }
            // A section view manager gets the NoClip insert variants; any other 2D view manager
            // uses the normal inserts.
            ViewManSection vms = viewMan as ViewManSection;

            // Local copies are made so the extensions below change only the points drawn here.
            Vector3 wp1 = new Vector3(p1);
            Vector3 wp2 = new Vector3(p2);
            Vector3 direction = wp2 - wp1;
            direction.Normalize();
            Brivelin.CyMath.Vector2 mp1 = new Brivelin.CyMath.Vector2(viewMan.WCtoViewManC(p1));
            Brivelin.CyMath.Vector2 mp2 = new Brivelin.CyMath.Vector2(viewMan.WCtoViewManC(p2));
            Brivelin.CyMath.Vector2 mdirection = mp2.SubtractNormalized(mp1);
            Brivelin.CyMath.Vector2 center = mp1.MidPoint(mp2);

            // Extensions apply only at the outer ends of the parent's chain. The first line in
            // Lines is extended before p1 and the last line after p2, so a single line gets both.
            // The length is in world units along the world direction.
            if (p.UseExtensionLength)
            {
                if (this.parentMeasure.Lines.IndexOf(this) == 0)
                {
                    wp1 += p.ExtensionLength * direction.Inverted();
                }
                if (this.parentMeasure.Lines.IndexOf(this) == this.parentMeasure.Lines.Count - 1)
                {
                    wp2 += p.ExtensionLength * direction;
                }
            }

            // For Middle, the axis is split around the midpoint of the unextended points. Each
            // half stops (0.5·rectWidth + 0.1) from the centre, leaving a gap for text 0. For
            // example, rectWidth 3 leaves a gap of 3.2 view-manager units.
            if (p.TextBehavior == TextBehavior.Middle)
            {
                Vector3 wpm1 = viewMan.ViewManCtoWC(center.AddedToPoint3(
                    (0.5 * this.rectWidth) + 0.1, mdirection.Inverted()));
                Vector3 wpm2 = viewMan.ViewManCtoWC(center.AddedToPoint3(
                    (0.5 * this.rectWidth) + 0.1, mdirection));
                if (this.parentMeasure.LinesBounded)
                {
                    if (vms != null)
                    {
                        vms.InsertLineSegmentNoClip(this, wp1, wpm1,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                        vms.InsertLineSegmentNoClip(this, wpm2, wp2,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                    }
                    else
                    {
                        viewMan.InsertLineSegment(this, wp1, wpm1,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                        viewMan.InsertLineSegment(this, wpm2, wp2,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                    }
                }
                else
                {
                    if (vms != null)
                    {
                        vms.InsertLineSegmentNoClip(this, wp1, wpm1,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                        vms.InsertLineSegmentNoClip(this, wpm2, wp2,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                    }
                    else
                    {
                        viewMan.InsertLineSegment(this, wp1, wpm1,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                        viewMan.InsertLineSegment(this, wpm2, wp2,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                    }
                }
            }
            else
            {
                if (this.parentMeasure.LinesBounded)
                {
                    if (vms != null)
                    {
                        vms.InsertLineSegmentNoClip(this, wp1, wp2,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                    }
                    else
                    {
                        viewMan.InsertLineSegment(this, wp1, wp2,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                    }
                }
                else
                {
                    if (vms != null)
                    {
                        vms.InsertLineSegmentNoClip(this, wp1, wp2,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                    }
                    else
                    {
                        viewMan.InsertLineSegment(this, wp1, wp2,
                            p.LineProps, V2DObjectBehaviorFlags.Visible);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the guide lines of the measure line to the view manager.
        /// </summary>
        private void InsertGuideLines(ViewMan2D viewMan, Vector3 p1, Vector3 p2)
        {
            // The guide lines cross the axis at each offset endpoint, perpendicular to it. The
            // inputs are the offset world points from Insert2DRep.
            if ((viewMan == null) || (this.parentMeasure == null) || (p1 == null) || (p2 == null))
            {
                return;
            }

            MeasureProperties p = this.Props;
            if (p == null)
            {
                return;
            }
            ViewManSection vms = viewMan as ViewManSection;

            Brivelin.CyMath.Vector2 mp1 = new Brivelin.CyMath.Vector2(viewMan.WCtoViewManC(p1));
            Brivelin.CyMath.Vector2 mp2 = new Brivelin.CyMath.Vector2(viewMan.WCtoViewManC(p2));
            Brivelin.CyMath.Vector2 mdirection = mp2.SubtractNormalized(mp1);
            // mdirection1 and mdirection2 are the two opposite perpendiculars to the axis in
            // view-manager coordinates.
            Brivelin.CyMath.Vector2 mdirection1 = mdirection.Perpendiculared();
            Brivelin.CyMath.Vector2 mdirection2 = mdirection.PerpendicularedRight();

            // By default both ends reach half of GuideLength from the axis point in opposite
            // directions, so each guide is GuideLength long and centred on the axis.
            double guideLength = 0.5 * p.GuideLength;
            double guideOffset = 0.5 * p.GuideLength;

            // With a guide offset, the end along mdirection1 is stretched toward the measured
            // point. It reaches the distance from the offset p1 to point1 minus GuideOffset,
            // clamped at 0. For example, distance 10 and GuideOffset 2 give 8, while GuideOffset
            // 12 gives 0. The same length is used at both ends.
            if (p.UseGuideOffset)
            {
                guideOffset = Util.Max(0, p1.GetDistanceTo(this.point1) - p.GuideOffset);
                // On the left side the axis was shifted the other way, so both signs flip and each
                // end moves to the opposite perpendicular.
                if (this.parentMeasure.OnLeftSide)
                {
                    guideLength *= -1;
                    guideOffset *= -1;
                }
            }

            // The first guide is drawn at p1 with guide line properties.
            Brivelin.CyMath.Vector2 mp1_1 = mp1.AddedToPoint(guideOffset, mdirection1);
            Brivelin.CyMath.Vector2 mp1_2 = mp1.AddedToPoint(guideLength, mdirection2);

            if (vms != null)
            {
                vms.InsertLineSegmentNoClip(this, mp1_1, mp1_2,
                    p.GuideLineProps, V2DObjectBehaviorFlags.Visible);
            }
            else
            {
                viewMan.InsertLineSegment(this, mp1_1, mp1_2,
                    p.GuideLineProps, V2DObjectBehaviorFlags.Visible);
            }

            // The second guide mirrors the first at p2 using the same lengths.
            Brivelin.CyMath.Vector2 mp2_1 = mp2.AddedToPoint(guideOffset, mdirection1);
            Brivelin.CyMath.Vector2 mp2_2 = mp2.AddedToPoint(guideLength, mdirection2);

            if (vms != null)
            {
                vms.InsertLineSegmentNoClip(this, mp2_1, mp2_2,
                    p.GuideLineProps, V2DObjectBehaviorFlags.Visible);
            }
            else
            {
                viewMan.InsertLineSegment(this, mp2_1, mp2_2,
                    p.GuideLineProps, V2DObjectBehaviorFlags.Visible);
            }
        }

        /// <summary>
        /// Inserts the margins of the measure object to a view manager.
        /// </summary>
        private void InsertMargins(ViewMan2D viewMan, Vector3 p1, Vector3 p2)
        {
            // Draws the end symbol at both axis endpoints according to MarginStyle. Cross and
            // Circle return early. Every other style falls through to the arrow drawing below.
            if ((viewMan == null) || (this.parentMeasure == null) || (p1 == null) || (p2 == null))
            {
                return;
            }
            MeasureProperties p = this.Props;
            if (p == null)
            {
                return;
            }
            ViewManSection vms = viewMan as ViewManSection;

            // Fill applies to circles and to closed arrows only.
            bool filled = p.FillMarginSymbol;

            Brivelin.CyMath.Vector2 mp1 = new Brivelin.CyMath.Vector2(viewMan.WCtoViewManC(p1));
            Brivelin.CyMath.Vector2 mp2 = new Brivelin.CyMath.Vector2(viewMan.WCtoViewManC(p2));
            Brivelin.CyMath.Vector2 mdirection = mp2.SubtractNormalized(mp1);

            if (p.MarginStyle == MarginStyle.Cross)
            {
                // mq lies half GuideLength along the axis and half GuideLength across it, so mmdir
                // is the diagonal. With both halves equal it is 45° to the axis, and the cross
                // stroke is MarginLength long, centred on the endpoint.
                Brivelin.CyMath.Vector2 mq = mp1.AddedToPoint(0.5 * p.GuideLength, mdirection);
                mq = mq.AddedToPoint(0.5 * p.GuideLength, mdirection.Perpendiculared());
                Brivelin.CyMath.Vector2 mmdir = mq.SubtractNormalized(mp1);

                Brivelin.CyMath.Vector2 mp11 = mp1.AddedToPoint(0.5 * p.MarginLength, mmdir);
                Brivelin.CyMath.Vector2 mp12 = mp1.AddedToPoint(0.5 * p.MarginLength, mmdir.Inverted());
                if (vms != null)
                {
                    vms.InsertLineSegmentNoClip(this, mp11, mp12,
                        p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
                }
                else
                {
                    viewMan.InsertLineSegment(this, mp11, mp12,
                        p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
                }

                Brivelin.CyMath.Vector2 mq2 = mp2.AddedToPoint(0.5 * p.GuideLength, mdirection);
                mq2 = mq2.AddedToPoint(0.5 * p.GuideLength, mdirection.Perpendiculared());
                Brivelin.CyMath.Vector2 mp2_dir = mq2.SubtractNormalized(mp2);

                Brivelin.CyMath.Vector2 mp21 = mp2.AddedToPoint(0.5 * p.MarginLength, mp2_dir);
                Brivelin.CyMath.Vector2 mp22 = mp2.AddedToPoint(0.5 * p.MarginLength, mp2_dir.Inverted());
                if (vms != null)
                {
                    vms.InsertLineSegmentNoClip(this, mp21, mp22,
                        p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
                }
                else
                {
                    viewMan.InsertLineSegment(this, mp21, mp22,
                        p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
                }
                // Both cross strokes are drawn, so the arrow code below is skipped.
                return;
            }

            if (p.MarginStyle == MarginStyle.Circle)
            {
                // Each end gets a circle with diameter MarginLength, approximated by a 16-point
                // polygon and filled black or left empty.
                Circle2 c = new Circle2(mp1, 0.5 * p.MarginLength);
                Poly2 poly = c.Discretize(16);
                if (vms != null)
                {
                    vms.InsertPoly2NoClip(this, poly, p.MarginLineProps,
                        filled ?
                        FillProperties.DefaultBlack : FillProperties.Empty,
                        V2DObjectBehaviorFlags.Visible);
                }
                else
                {
                    viewMan.InsertPoly2(this, poly, p.MarginLineProps,
                        filled ?
                        FillProperties.DefaultBlack : FillProperties.Empty,
                        V2DObjectBehaviorFlags.Visible);
                }
                Circle2 c2 = new Circle2(mp2, 0.5 * p.MarginLength);
                Poly2 poly2 = c2.Discretize(16);
                if (vms != null)
                {
                    vms.InsertPoly2NoClip(this, poly2, p.MarginLineProps,
                        filled ?
                        FillProperties.DefaultBlack : FillProperties.Empty,
                        V2DObjectBehaviorFlags.Visible);
                }
                else
                {
                    viewMan.InsertPoly2(this, poly2, p.MarginLineProps,
                        filled ?
                        FillProperties.DefaultBlack : FillProperties.Empty,
                        V2DObjectBehaviorFlags.Visible);
                }
                return;
            }

            // side1 and side2 are the perpendiculars used for the arrow barbs.
            Brivelin.CyMath.Vector2 side1 = mdirection.Perpendiculared();
            Brivelin.CyMath.Vector2 side2 = side1.Inverted();

            // A zero margin length gives nothing to draw for arrow styles.
            if (Util.NearZero(p.MarginLength))
            {
                return;
            }

            // The arrow tip is the endpoint. The base lies MarginLength inward along the axis, and
            // the barbs spread 0.33·MarginLength to each side. For example, MarginLength 3 puts
            // the base 3 units in and the barb ends 0.99 units off the axis.
            Brivelin.CyMath.Vector2 mp_1 = mp1.AddedToPoint(p.MarginLength, mdirection);
            Brivelin.CyMath.Vector2 mp1_1 = mp_1.AddedToPoint(0.33 * p.MarginLength, side1);
            Brivelin.CyMath.Vector2 mp1_2 = mp_1.AddedToPoint(0.33 * p.MarginLength, side2);

            // A closed arrow adds a base segment and, if filled, a black triangle without outline
            // under it.
            if (p.MarginStyle == MarginStyle.ArrowClosed)
            {
                if (filled)
                {
                    Poly2 poly = new Poly2(3, true);
                    poly.Points.Add(mp1);
                    poly.Points.Add(mp1_1);
                    poly.Points.Add(mp1_2);
                    if (vms != null)
                    {
                        vms.InsertPoly2NoClip(this, poly, LineProperties.Empty,
                            FillProperties.DefaultBlack,
                            V2DObjectBehaviorFlags.Visible);
                    }
                    else
                    {
                        viewMan.InsertPoly2(this, poly, LineProperties.Empty,
                            FillProperties.DefaultBlack,
                            V2DObjectBehaviorFlags.Visible);
                    }
                }
                if (vms != null)
                {
                    vms.InsertLineSegmentNoClip(this, mp1_1, mp1_2,
                        p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
                }
                else
                {
                    viewMan.InsertLineSegment(this, mp1_1, mp1_2,
                        p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
                }
            }
            // The two barb lines from the tip are drawn for every style that reaches this point,
            // so an unlisted style gives an open arrow.
            if (vms != null)
            {
                vms.InsertLineSegmentNoClip(this, mp1, mp1_1,
                    p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
            }
            else
            {
                viewMan.InsertLineSegment(this, mp1, mp1_1, p.MarginLineProps,
                    V2DObjectBehaviorFlags.Visible);
            }
            if (vms != null)
            {
                vms.InsertLineSegmentNoClip(this, mp1, mp1_2, p.MarginLineProps,
                    V2DObjectBehaviorFlags.Visible);
            }
            else
            {
                viewMan.InsertLineSegment(this, mp1, mp1_2, p.MarginLineProps,
                    V2DObjectBehaviorFlags.Visible);
            }

            // The base of the second arrow lies MarginLength back toward p1, so both arrows point
            // outward.
            Brivelin.CyMath.Vector2 mq_2 = mp2.AddedToPoint(p.MarginLength, mdirection.Inverted());
            Brivelin.CyMath.Vector2 mp2_1 = mq_2.AddedToPoint(0.33 * p.MarginLength, side1);
            Brivelin.CyMath.Vector2 mp2_2 = mq_2.AddedToPoint(0.33 * p.MarginLength, side2);
            if (p.MarginStyle == MarginStyle.ArrowClosed)
            {
                if (filled)
                {
                    Poly2 poly2 = new Poly2(3, true);
                    poly2.Points.Add(mp2);
                    poly2.Points.Add(mp2_1);
                    poly2.Points.Add(mp2_2);
                    if (vms != null)
                    {
                        vms.InsertPoly2NoClip(this, poly2, LineProperties.Empty,
                            FillProperties.DefaultBlack,
                            V2DObjectBehaviorFlags.Visible);
                    }
                    else
                    {
                        viewMan.InsertPoly2(this, poly2, LineProperties.Empty,
                            FillProperties.DefaultBlack,
                            V2DObjectBehaviorFlags.Visible);
                    }
                }
                if (vms != null)
                {
                    vms.InsertLineSegmentNoClip(this, mp2_1, mp2_2,
                        p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
                }
                else
                {
                    viewMan.InsertLineSegment(this, mp2_1, mp2_2,
                        p.MarginLineProps, V2DObjectBehaviorFlags.Visible);
                }
            }
            if (vms != null)
            {
                vms.InsertLineSegmentNoClip(this, mp2, mp2_1, p.MarginLineProps,
                    V2DObjectBehaviorFlags.Visible);
            }
            else
            {
                viewMan.InsertLineSegment(this, mp2, mp2_1, p.MarginLineProps,
                    V2DObjectBehaviorFlags.Visible);
            }
            if (vms != null)
            {
                vms.InsertLineSegmentNoClip(this, mp2, mp2_2, p.MarginLineProps,
                    V2DObjectBehaviorFlags.Visible);
            }
            else
            {
                viewMan.InsertLineSegment(this, mp2, mp2_2, p.MarginLineProps,
                    V2DObjectBehaviorFlags.Visible);
            }
        }
        #endregion

        #region CyDotNet.CG.WinApp.CG.CyDocument.BaseObject Members

        /// <summary>
        /// Determines if this object is mutable by the specified modification reason.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            // A line without a parent cannot be modified. Otherwise the parent decides.
            if (this.parentMeasure == null)
            {
                return false;
            }
            // Note: Line cannot be moved itself.
            return this.parentMeasure.IsMutableBy(modification);
        }

        #endregion

        #region CyDotNet.CG.WinApp.CG.CyDocument.VBaseObject Members

        /// <summary>
        /// Is called when an observer of this object's parent state has been changed.
        /// </summary>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            // Only events sent by this line's own parent are handled, and of those only
            // ObjectMoved.
            if (object.ReferenceEquals(this.parentMeasure, eventArgs.Sender))
            {
                switch (eventArgs.Description)
                {
                    case BaseObjectEventDescription.ObjectMoved:
                        // View managers are disabled around the remove, notify and insert
                        // sequence. They are re-enabled afterwards only if this call reported that
                        // it disabled them.
                        bool saveDisabling = Document.
                            DisableAllViewMans(this.ViewManUpdateFlags);
                        try
                        {
                            // The line is removed first because Insert2DRep returns early while
                            // the line is still in the view dictionary. Re-inserting then rebuilds
                            // the geometry from the parent's new state.
                            this.Document.ViewManRemove((BaseObject)this, false);
                            // The parent's move is passed on as this line's own ObjectMoved event,
                            // with the same translation data when it is a Vector3.
                            this.FireBaseObjectModifiedEvent(
                                BaseObjectEventDescription.ObjectMoved, 
                                eventArgs.Data as Vector3, true);
                            this.Document.ViewManInsert((BaseObject)this, false);
                        }
                        finally
                        {
                            if (saveDisabling)
                            {
                                this.Document.EnableAllViewMans(true);
                            }
                        }
                        break;
                }
                return;
            }
        }

        /// <summary>
        /// Moves this object by the specified translation.
        /// </summary>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            // The undo entry is recorded before the points change, so it captures the old state.
            if (createUndoEntry)
            {
                this.Document.DocUndoManager.AddElement(this);
            }
            // Both points are translated in place. References previously obtained from P1 and P2
            // see the new values.
            this.point1.Translate(translation);
            this.point2.Translate(translation);
        }

        /// <summary>
        /// Rotates this object by the specified angle around the specified rotation
        /// axis by the specifed rotation center.
        /// </summary>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Mirrors this object by the specified mirroring axis by the specifed
        /// mirroring center.
        /// </summary>
        public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Mirrors this object by the specified mirroring plane.
        /// </summary>
        public override void Mirror(Plane plane, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Transforms this object by the specified matrix.
        /// </summary>
        /// <param name="matrix">Transformation matrix.</param>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
        }

        #region Inserting or Changing the 2D Representation in the View Manager

        /// <summary>
        /// Inserts this object into the specified 2D view manager.
        /// Use VBaseObject.FindV2D() to determine if this object is already
        /// present in the specified view.
        /// </summary>
        /// <param name="viewMan">2D view manager.</param>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // After deserialization the parent is looked up lazily by GUID. If it is not found,
            // nothing is drawn.
            if (this.parentMeasure == null)
            {
                this.parentMeasure = (BMeasure)this.Document.FindBaseObjectByGuid(this.parentGuid);
            }
            if (this.parentMeasure == null)
            {
                return;
            }
            // The parent's view-specific flag must match the view manager's preference, in either
            // direction.
            if (
                (viewMan.PrefersViewSpecific && !this.parentMeasure.IsViewSpecific) ||
                (!viewMan.PrefersViewSpecific && this.parentMeasure.IsViewSpecific)
               )
            {
                return;
            }
            if (!viewMan.ViewVisibilities.IsObjectVisible(this.parentMeasure))
            {
                return;
            }
            // Nothing is drawn without a foil, and a line already present in this view manager is
            // not inserted twice.
            if ((this.objectFoil == null) || viewMan.ObjectV2DDictionary.ContainsKey(this))
            {
                return;
            }

            Brivelin.CyMath. Vector2 mp1 = new Brivelin.CyMath.Vector2(viewMan.WCtoViewManC(this.point1));
            Brivelin.CyMath. Vector2 mp2 = new Brivelin.CyMath.Vector2(viewMan.WCtoViewManC(this.point2));
            // If both points project onto the same spot there is no direction. Nothing is drawn,
            // and the cached angle and position stay as they were.
            if (mp1.NearEqual(mp2))
            {
                return;
            }
            // Guide vector.
            Brivelin.CyMath.Vector2 guideVector = mp2.SubtractNormalized(mp1);

            // The text angle is cached from the unturned axis direction, before the perpendicular
            // turn below.
            this.autoTextAngle = GetMeasureTextAngle(guideVector);


            if (this.parentMeasure.OnLeftSide)
            {
                guideVector.Perpendicular();
            }
            else
            {
                guideVector.PerpendicularRight();
            }
            mp1 = mp1.AddedToPoint(this.parentMeasure.Distance, guideVector);
            mp2 = mp2.AddedToPoint(this.parentMeasure.Distance, guideVector);
            Vector3 wp1 = viewMan.ViewManCtoWC(mp1);
            Vector3 wp2 = viewMan.ViewManCtoWC(mp2);
            // The midpoint of the offset axis is cached in world coordinates for GetAutoPosition.
            this.textPosition = wp1.MidPoint(wp2);

            // All three parts receive the same offset world points. The axis is inserted first,
            // then the guides, then the end symbols.
            this.InsertAxis(viewMan, wp1, wp2);
            this.InsertGuideLines(viewMan, wp1, wp2);
            this.InsertMargins(viewMan, wp1, wp2);
        }

        /// <summary>
        /// Inserts this object into the specified 3D view manager.
        /// Use VBaseObject.FindV2D() to determine if this object is already
        /// present in the specified view.
        /// </summary>
        /// <param name="viewMan">3D view manager.</param>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }
        #endregion

        /// <summary>
        ///  Gets the "convenient" poly2.
        /// </summary>
        public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            // Only top views with a parent get the line's own shape. That shape is the offset axis
            // in view-plane coordinates, as a two-point polygon without extensions or a text gap.
            // Other cases use the base implementation.
            if (
                (viewMan is ViewManTopView) && (parentMeasure != null))
            {
                // The inverse view-plane matrix maps the world points into the plane's 2D
                // coordinates.
                Matrix4 matrix = viewMan.ViewPlane.CreateInverseMatrix();
                Brivelin.CyMath.Vector2 mp1 = new Brivelin.CyMath.Vector2(this.point1.Transformed(matrix));
                Brivelin.CyMath.Vector2 mp2 = new Brivelin.CyMath.Vector2(this.point2.Transformed(matrix));
                Brivelin.CyMath.Vector2 mdirection = mp2.SubtractNormalized(mp1);
                if (this.parentMeasure.OnLeftSide)
                {
                    mdirection.Perpendicular();
                }
                else
                {
                    mdirection.PerpendicularRight();
                }
                mp1 = mp1.AddedToPoint(this.parentMeasure.Distance, mdirection);
                mp2 = mp2.AddedToPoint(this.parentMeasure.Distance, mdirection);
                Brivelin.CyMath.Geo2D.Poly2 poly = new Poly2();
                poly.Points.Add(mp1);
                poly.Points.Add(mp2);
                return poly;
            }
            return base.GetPoly2D(viewMan);
        }
        #endregion
        #region CyDotNet.CG.WinApp.CG.CyDocument.BaseObject Members
        /// <summary>
        /// Gets or sets the highlight state of this object.
        /// </summary>
        public override bool IsHighlighted
        {
            get 
            {
                // A line reads as highlighted when either it or its parent is highlighted. The
                // setter changes only the line's own state, so after setting false the getter can
                // still return true.
                if (this.parentMeasure != null)
                {
                    return (this.parentMeasure.IsHighlighted || base.IsHighlighted);
                }
                else
                {
                    return base.IsHighlighted;
                }
            }
            set
            {
                base.IsHighlighted = value;
            }
        }
        #endregion

        #region Notification & Events

        /// <summary>
        /// Processes base object notifications.
        /// </summary>
        /// <param name="eventArgs"></param>
        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            // The base handling runs first. Both undo changes and removal from the document then
            // detach the line from its parent and remove it without an undo entry.
            base.OnBaseObjectNotification(eventArgs);
            switch (eventArgs.Description)
            {
                case BaseObjectEventDescription.ObjectUndoChanged:
                    this.RemoveReferenceTo(this.parentMeasure);
                    this.Document.Remove(this, Document.UndoMode.None);
                    break;
                case BaseObjectEventDescription.ObjectDocRemoved:
                    this.RemoveReferenceTo(this.parentMeasure);
                    this.Document.Remove(this, Document.UndoMode.None);
                    break;
            }
        }

        #endregion

        #region IUndoable Members

        /// <summary>
        /// Gets a clone exclusivly for creating an undo entry.
        /// </summary>
        /// <returns></returns>
        public override object CloneUndo()
        {
            // Unlike Clone, no new GUID is assigned here, and parent, height and points are copied
            // by the copy constructor.
            return new BMeasureLine(this);
        }

        #endregion

        #region  INamedTreeObject Members

        /// <summary>
        /// Is called, when references to other BaseObject instances should be restored.
        /// Restores the parent measure from its GUID and registers this line with it.
        /// </summary>
        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            // An empty GUID means the line was saved without a parent.
            if (this.parentGuid == Guid.Empty)
            {
                parentMeasure = null;
                return;
            }
            // The as cast yields null for a missing or non-BMeasure object, and then the line is
            // not registered.
            parentMeasure = this.objectDocument.FindBaseObjectByGuid(this.parentGuid) as BMeasure;
            if (parentMeasure != null)
            {
                // InsertAxis uses the line's position in Lines to choose the first and last line,
                // and that position comes from the order of these Add calls.
                parentMeasure.Lines.Add(this);
            }
        }

        #endregion

        #region IBaseObject Members

        /// <summary>
        /// Is called when this entity has been deserialized.
        /// </summary>
        public override void OnDeserializationFinished()
        {
            base.OnDeserializationFinished();
            this.point1.NearEqual(this.point2);
        }
        #endregion

        #region  ISupportsDialogPageCreation Members

        /// <summary>
        /// Called when a dialog page will be created, so that this entity is able
        /// to add it's own pages to the dialog page args before dialog execution.
        /// </summary>
        /// <param name="args">The dialog args of a CyPageDialog.</param>
        /// <returns>Dialog pages created by this instance.</returns>
        public override System.Collections.IList PreparePageDialog(CyDialogPageArgs args)
        {
            // Without a page dialog there is nothing to prepare, and null is returned.
            if (args.PageDialog == null)
            {
                return null;
            }

            // The dialog title comes from the "strMeasure" resource. Event handling is set after
            // the pages have been added.
            args.PageDialog.Text = ResourceHelper.GetString("strMeasure");
            System.Collections.IList obj = AddDialogPages(args);
            args.PageDialog.DataEventHandling = PageEventHandlingType.All;
            return obj;
        }
        #endregion

        /// <summary>
        /// Gets the GUID of the parent object.
        /// </summary>
        public Guid ParentGuid
        {
            // This reflects the last SetParent, copy or deserialized value. It is Guid.Empty for a
            // line built by the main constructor until SetParent is called.
            get { return parentGuid; }
        }

        /// <summary>
        /// Gets the first (start) point (in world coordinates).
        /// </summary>
        public Vector3 P1
        {
            // The stored instance is returned, not a copy. Changing it changes the line.
            get { return point1; }
        }

        /// <summary>
        /// Gets the second (end) point (in world coordinates).
        /// </summary>
        public Vector3 P2
        {
            get { return point2; }
        }

        /// <summary>
        /// Gets the parent properties (if parent exists), otherwise null.
        /// </summary>
        public MeasureProperties Props
        {
            get
            {
                // These are the parent's shared properties, not the line's own clone. Drawing
                // methods and GetAutoVAlign treat a null result as "nothing to do".
                if (this.parentMeasure != null)
                {
                    return this.parentMeasure.Props;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets own measure properties or null.
        /// </summary>
        public MeasureProperties OwnProps
        {
            get
            {
                // This returns the properties cloned in the main constructor. In the shown code it
                // is used only to format the text values.
                return this.objectProps.GetTypedObject(typeof(MeasureProperties)) as MeasureProperties;
            }
        }

        /// <summary>
        /// Setting the height does not recompute the text layout or redraw.
        /// </summary>
        internal double Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Folds a direction angle, in radians, so that text is not drawn upside down. Angles above
        /// 120° lose 180° and angles below -60° gain 180°. For example, 150° becomes -30°, -90°
        /// becomes 90°, and 100° stays unchanged.
        /// </summary>
        public static double GetMeasureTextAngle(Brivelin.CyMath.Vector2 direction)
        {
            System.Double result = direction.Angle;

            if (result > BMeasureLine.Deg120)
                result -= Math.PI;
            else if (result < BMeasureLine.DegMinus60)
                result += Math.PI;

            return result;
        }
    }
}
