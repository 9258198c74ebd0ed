/*
 * Represents a measurement as a document object that has a 2D representation only. The object
 * draws the polyline, arrowheads at both ends of an open polyline, small squares at the vertices
 * between segments, and text labels. The constructor keeps the polyline, the measuring type and
 * the property objects; Insert2DRep turns them into 2D polys, an arc and text each time a 2D view
 * manager asks for them. Labels show the projected length, the area of a closed polygon, or an
 * angle for the other types. Text size comes from a Graphics of the view's form and is used to
 * offset each label beside the line. Move, rotate, mirror, transform and 3D insertion have empty
 * bodies.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Measuring
{
    public class BMeasuring : BaseObject
    {
        private readonly MeasuringType m_Type;
        /// <summary>
        /// First two polyline points; their projected direction orients and offsets the labels.
        /// </summary>
        private readonly Vector3 m_P1, m_P2;
        private readonly Poly3 m_Poly;

        public BMeasuring
            (
                Document doc, bool viewSpecific,
                Poly3 poly,
                MeasuringType measuringType,
                MeasuringProperties properties
            ) : base (doc)
        {
            m_Type = measuringType;
            if (poly.PointCount > 1)
                m_P1 = poly[0];
            m_P2 = poly[1];
            m_Poly = poly;

            // Without properties a new MeasuringProperties is used; otherwise the clone of the
            // given one is stored. Props and TextProps later find these entries by type.
            if (properties == null)
                objectProps.Add (new MeasuringProperties());
            else
                objectProps.Add
                ((MeasuringProperties)properties.Clone());

            // Text settings are added as a second entry; Insert2DRep overwrites their Text and
            // Angle on each call.
            objectProps.Add (new TextProperties(typeof(BMeasuring), 0));

            objectViewSpecific = viewSpecific;
            DrawingPriority    = 20;
        }

        #region Overrides of BaseObject

        public override object Clone()
        {
            return null;
        }

        public override bool IsMutableBy(Modifications modification)
        {
            return false;
        }

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
        }

        public override void Move(Vector3 translation, bool createUndoEntry)
        {
        }

        public override void Rotate
            (
                Vector3 center,
                Vector3 axis, double angle,
                bool createUndoEntry
            )
        {
        }

        public override void Mirror
            (
                Vector3 center,
                Vector3 axis,
                bool createUndoEntry
            )
        {
        }

        public override void Mirror(Plane plane, bool createUndoEntry)
        {
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // Nothing is emitted for a view whose form is hidden.
            if (!viewMan.ViewMap.ViewForm.Visible)
                return;

            // Props returns null when no MeasuringProperties entry exists; the method then draws
            // nothing.
            MeasuringProperties measuringProps = Props;
            if (measuringProps == null)
                return;

            // Closed is cleared only for the projection, so p2a is an open 2D polyline of the same
            // points. The original flag is restored at once and kept in closed for the rest of the
            // method.
            bool closed = m_Poly.Closed;
            m_Poly.Closed = false;
            Poly2 p2a = new Poly2 (viewMan.WCtoViewManC (m_Poly));
            m_Poly.Closed = closed;
            viewMan.InsertPoly2
            (
                this, p2a,
                measuringProps.LineProps, measuringProps.FillProps,
                V2DObjectBehaviorFlags.Visible |
                V2DObjectBehaviorFlags.Selectable
            );

            // One Line3 is built per consecutive pair of points, so n points give n-1 lines. This
            // code needs at least two points, because the last line is read right after the loop.
            List<Line3> lines = new List<Line3>();
            for (int i = 0;  i < m_Poly.Points.Count - 1; i++)
                lines.Add (new Line3 (m_Poly.Points[i], m_Poly.Points[i + 1]));

            // End arrowhead in view-manager units. The point named tip lies 0.2 back from the last
            // point along the segment, and the wings lie 0.1 to either side of it. Example: a
            // segment along +x ending at (5,0) gives tip (4.8,0) and wings (4.8,0.1) and
            // (4.8,-0.1), filled as a triangle with (5,0).
            Line3 l = lines[lines.Count - 1];

            Vector2 v = new Vector2 (viewMan.WCtoViewManC (l.p1));
            Vector2 w = new Vector2 (viewMan.WCtoViewManC (l.p2));
            Vector2 diffNorm = w.SubtractNormalized (v);
            Vector2 diffNegYOffs = diffNorm.Inverted();
            Vector2 diffPerp1 = diffNorm.Perpendiculared();
            Vector2 diffPerp2 = diffNorm.PerpendicularedRight();

            Vector2 tip = w.AddedToPoint (0.2, diffNegYOffs);
            Vector2 lowerWing = tip.AddedToPoint (0.1, diffPerp1);
            Vector2 upperWing = tip.AddedToPoint (0.1, diffPerp2);
            if (!closed)
            {
                Poly2 flip = new Poly2();
                flip.Closed = true;
                flip.Points.Add (w);
                flip.Points.Add (lowerWing);
                flip.Points.Add (upperWing);
                viewMan.InsertPoly2
                (
                    this, flip,
                    measuringProps.LineProps, measuringProps.FillProps,
                    V2DObjectBehaviorFlags.Visible |
                    V2DObjectBehaviorFlags.Selectable
                );
            }

            // Squares mark the end of each line except the last one for an open polyline. A closed
            // polyline also gets a square at its final point.
            int limit = closed ? lines.Count : lines.Count - 1;
            for (int i = 0; i < limit; i++)
            {
                l = lines[i];

                w = new Vector2 (viewMan.WCtoViewManC (l.p2));

                Poly2 flip = new Poly2();
                // Square 0.2 wide, centred on the vertex, in view-manager units.
                flip.Points.Add (w + new Vector2 (0.1, 0.1));
                flip.Points.Add (w + new Vector2 (0.1, -0.1));
                flip.Points.Add (w + new Vector2 (-0.1, -0.1));
                flip.Points.Add (w + new Vector2 (-0.1, 0.1));
                flip.Closed = true;
                viewMan.InsertPoly2
                (
                    this, flip,
                    measuringProps.LineProps, measuringProps.FillProps,
                    V2DObjectBehaviorFlags.Visible |
                    V2DObjectBehaviorFlags.Selectable
                );
            }

            // Start arrowhead mirrors the end one: its base lies 0.2 forward from the first point,
            // toward the second.
            if (!closed)
            {
                l = lines[0];
                v = new Vector2 (viewMan.WCtoViewManC (l.p1));
                w = new Vector2 (viewMan.WCtoViewManC (l.p2));

                diffNorm = w.SubtractNormalized (v);

                diffPerp1 = diffNorm.Perpendiculared();
                diffPerp2 = diffNorm.PerpendicularedRight();

                tip = v.AddedToPoint (0.2, diffNorm);
                lowerWing = tip.AddedToPoint (0.1, diffPerp2);
                upperWing = tip.AddedToPoint (0.1, diffPerp1);
                Poly2 flip = new Poly2();
                flip.Closed = true;
                flip.Points.Add (v);
                flip.Points.Add (lowerWing);
                flip.Points.Add (upperWing);
                viewMan.InsertPoly2
                (
                    this, flip,
                    measuringProps.LineProps, measuringProps.FillProps,
                    V2DObjectBehaviorFlags.Visible |
                    V2DObjectBehaviorFlags.Selectable
                );
            }

            // Label frame: v0 and w0 are P1 and P2 projected, dir is their unit direction, a is
            // its reverse and off1 is perpendicular to it. The label anchor cv is the segment
            // midpoint for two points, otherwise the projected polyline centre.
            Vector2 cv, v0 = new Vector2 (viewMan.WCtoViewManC (m_P1));
            Vector2 w0 = new Vector2 (viewMan.WCtoViewManC (m_P2));
            
            Vector2 dir = w0.SubtractNormalized (v0);
            Vector2 a = dir.Inverted();
            Vector2 off1 = dir.Perpendiculared();
            if (m_Poly.PointCount == 2)
                cv = v0.MidPoint (w0);
            else
                cv = new Vector2 (viewMan.WCtoViewManC (m_Poly.GetCenter()));

            TextProperties textProps = TextProps;
            if (textProps == null)
                return;

            // Length text uses the unit at index 1 when set. Otherwise it falls back to three
            // decimals with "m", e.g. 2.5 becomes "2.500 m".
            Unit unit = Application.Settings.Unit.Units[1];
            if (unit != null)
                textProps.Text = unit.FormatValue (p2a.Length, true);
            else
                textProps.Text = String.Format
                (
                    "{0:F3} {1}", p2a.Length,
                    "m"
                );

            // For LinePoint and Distance the text follows the P1→P2 direction. When that direction
            // points toward negative x, the angle is turned by half a turn, and mirrored records
            // this so the offsets below change sign.
            bool mirrored = false;
            if (m_Type == MeasuringType.LinePoint || m_Type == MeasuringType.Distance)
            {
                textProps.Angle = w0.Subtracted (v0).Angle;
                if (dir.x < 0.0)
                {
                    mirrored = true;
                    textProps.Angle += System.Math.PI;
                }
            }

            // Views that are not Forms get no labels; the geometry above has already been
            // inserted.
            Form form = viewMan.View as Form;
            if (form == null)
                return;
                
            Graphics g = form.CreateGraphics();
            try
            {
                double width = 0.0, height = 0.0;
                // The Angle type gets no length label. No label is drawn either when GetTextBoxDIN
                // returns false.
                if (m_Type != MeasuringType.Angle &&
                    V2DText.GetTextBoxDIN
                    (
                        g, textProps.Font, textProps.Text,
                        ref width, ref height
                    ))
                {
                    // Text sizes are scaled by viewMan.Scale. The label moves half its height
                    // along a and its full width along off1, with both signs flipped when
                    // mirrored. Polygon labels move along the axes instead: down by half the
                    // height and up by the width.
                    double factor = viewMan.Scale;
                    if (mirrored)
                    {
                        cv = cv.AddedToPoint
                            (factor * (-0.5 * height), a);
                        cv = cv.AddedToPoint
                            (factor * -width, off1);
                    }
                    else if (m_Type == MeasuringType.Polygon)
                    {
                        cv.x -= factor * 0.5 * height;
                        cv.y += factor * width;
                    }
                    else
                    {
                        cv = cv.AddedToPoint
                            (factor * (0.5 * height), a);
                        cv = cv.AddedToPoint
                            (factor * width, off1);
                    }

                    Vector3 pos = viewMan.ViewManCtoWC (cv);
                    viewMan.InsertText
                    (
                        this, pos, textProps.Text, textProps.Font,
                        width, height, textProps.Angle,
                        textProps.Color, textProps.LineCount,
                        V2DObjectBehaviorFlags.Visible |
                        V2DObjectBehaviorFlags.Selectable
                    );
                    if (m_Type == MeasuringType.Polygon)
                    {
                        if (closed)
                        {
                            // The area label of a closed polygon sits one scaled text width below
                            // the length label, which cancels the earlier +width shift in y. Its
                            // text uses the unit at index 10, or falls back to three decimals with
                            // "m²".
                            cv.y -= factor * width;
                            pos = viewMan.ViewManCtoWC (cv);

                            unit = Application.Settings.Unit.Units[10];
                            if (unit != null)
                                textProps.Text = unit.FormatValue (p2a.Area, true);
                            else
                                textProps.Text = String.Format
                                (
                                    "{0:F3} {1}",
                                    p2a.Area,
                                    "m²"
                                );

                            viewMan.InsertText
                            (
                                this, pos, textProps.Text, textProps.Font,
                                width, height, textProps.Angle,
                                textProps.Color, textProps.LineCount,
                                V2DObjectBehaviorFlags.Visible |
                                V2DObjectBehaviorFlags.Selectable
                            );
                        }
                    }
                }

                // Distance, LinePoint and Angle types get a second label that shows an angle.
                if (m_Type != MeasuringType.Polygon)
                {
                    if (m_Type == MeasuringType.Angle)
                    {
                        // The two legs run from the vertex Points[1] to Points[0] and to
                        // Points[2]. Both are extended at their far ends by legCut, which is minus
                        // a quarter of the first leg's length. The label anchor is the midpoint of
                        // the two moved ends in view-manager coordinates.
                        l = new Line3 (m_Poly.Points[1], m_Poly.Points[0]);
                        Line3 l2 = new Line3
                            (m_Poly.Points[1], m_Poly.Points[2]);

                        double legCut = -l.Length * 0.25;
                        l.Extend (0.0, legCut);
                        l2.Extend (0.0, legCut);

                        cv = new Vector2
                            (
                                viewMan.WCtoViewManC (l.p2).MidPoint
                                (viewMan.WCtoViewManC (l2.p2))
                            );

                        // The arc radius is a quarter of the first projected leg. In a
                        // ViewManSection the two leg ends are passed to the arc in swapped order.
                        double arcRadius =
                            p2a.Points[1].GetDistanceTo (p2a.Points[0]) * 0.25; 
                        Arc3 arc = new Arc3
                            (
                                m_Poly.Points[1], arcRadius, arcRadius,
                                viewMan is ViewManSection ? l2.p2 : l.p2,
                                viewMan is ViewManSection ? l.p2 : l2.p2,
                                viewMan.ViewPlane.Normal, 2.0*Math.PI
                            );
                        viewMan.InsertArc3
                            (
                                this, arc, 20, measuringProps.LineProps,
                                FillProperties.Empty,
                                V2DObjectBehaviorFlags.Visible |
                                V2DObjectBehaviorFlags.Selectable
                            );

                        Line2 l21 = new Line2 (p2a.Points[1], p2a.Points[0]);
                        Line2 l22 = new Line2 (p2a.Points[1], p2a.Points[2]);

                        // The angle is measured from the leg toward Points[0] to the leg toward
                        // Points[2] and wrapped into 0..2π. Example: leg angles 350° and 10° give
                        // -340°, which becomes 20° and is printed as "20.0 °".
                        double angleDiff = l22.Angle - l21.Angle;
                        if (angleDiff < 0.0)
                            angleDiff += 2.0 * System.Math.PI;

                        textProps.Text = String.Format
                        (
                            "{0:F1} {1}",
                            Util.RadiansToDegrees (angleDiff),
                            "°"
                        );
                    }
                    else
                    {
                        // Non-angle types show the text direction in degrees at the segment
                        // midpoint, including the added half turn when the direction is mirrored.
                        cv = v0.MidPoint (w0);
                        textProps.Text = String.Format
                        (
                            "{0:F1} {1}",
                            Util.RadiansToDegrees (textProps.Angle),
                            "°"
                        );
                    }

                    // The size is reset and measured again for the new text. This label moves only
                    // half its height along a, with no width shift.
                    width = 0.0;
                    height = 0.0;
                    if (V2DText.GetTextBoxDIN
                    (
                        g, textProps.Font, textProps.Text,
                        ref width, ref height
                    ))
                    {
                        double factor = viewMan.Scale;
                        if (mirrored)
                            cv = cv.AddedToPoint
                                (factor * (-0.5 * height), a);
                        else
                            cv = cv.AddedToPoint
                                (factor * (0.5 * height), a);

                        Vector3 pos = viewMan.ViewManCtoWC (cv);
                        viewMan.InsertText
                        (
                            this, pos, textProps.Text, textProps.Font,
                            width, height, textProps.Angle,
                            textProps.Color, textProps.LineCount,
                            V2DObjectBehaviorFlags.Visible |
                            V2DObjectBehaviorFlags.Selectable
                        );
                    }
                }
            }
            finally
            {
                // The Graphics from CreateGraphics is released even when measuring or inserting
                // text throws.
                g.Dispose();
            }
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }

        public override object CloneUndo()
        {
            return null;
        }

        #endregion

        public MeasuringProperties Props
        {
            get
            {
                return objectProps.GetTypedObject
                    (typeof(MeasuringProperties)) as MeasuringProperties; }
        }

        public TextProperties TextProps
        {
            get
            {
                return objectProps.GetTypedObject
                (typeof(TextProperties)) as TextProperties; }
        }

        public MeasuringType Type
        {
            get { return m_Type; }
        }

        public Vector3 P1
        {
            get { return m_P1;}
        }

        public Vector3 P2
        {
            get { return m_P2;}
        }
    }
}
