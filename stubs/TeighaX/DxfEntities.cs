// Stand-in for the TeighaX COM server: the drawing entities of the engine (line, point, polyline,
// lightweight polyline, circle, arc, ellipse, text, multiline text, solid, spline, block
// reference, hatch, rotated and aligned dimension). Each entity writes and reads its own DXF
// group codes; points are double[3] (x, y, z) in world coordinates, angles are radians but for a
// single-line text's rotation, which is in degrees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TeighaX
{
    /// <summary>
    /// Properties common to all entities (layer, line type and weight, colour, visibility) and
    /// the group codes they use: 8, 6, 62, 420, 370, 48, 60, 67.
    /// </summary>
    internal abstract partial class DxfEntity : DxfObject, IAcadEntity
    {
        internal DxfBlock Block;
        internal int Aci = 256;
        internal int? Rgb;
        private string layer = "0";
        private string lineType = "ByLayer";

        protected DxfEntity(DxfDocument doc) : base(doc)
        {
            Lineweight = AcLineWeight.acLnWtByLayer;
            LinetypeScale = 1.0;
            Visible = true;
        }

        /// <summary>The layer must exist in the drawing.</summary>
        public string Layer
        {
            get { return layer; }
            set { layer = (Doc.LayerTable.Find(value) ?? throw DxfApplication.Fail("Key not found: layer " + value)).Name; }
        }

        /// <summary>The line type must exist in the drawing (ByLayer and ByBlock always do).</summary>
        public string Linetype
        {
            get { return lineType; }
            set { lineType = (Doc.LineTypeTable.Find(value) ?? throw DxfApplication.Fail("Key not found: line type " + value)).Name; }
        }

        public double LinetypeScale { get; set; }
        public AcLineWeight Lineweight { get; set; }
        public bool Visible { get; set; }

        /// <summary>Colour index; setting it drops an RGB colour.</summary>
        public ACAD_COLOR color
        {
            get { return (ACAD_COLOR)Aci; }
            set { Aci = (int)value; Rgb = null; }
        }

        /// <summary>
        /// A new colour object each time. ByLayer gives the RGB of the layer's colour, ByBlock
        /// white. Setting an RGB colour keeps the nearest colour index for older DXF releases.
        /// </summary>
        public IAcadAcCmColor TrueColor
        {
            get
            {
                DxfColor c = new DxfColor { Aci = Aci };
                DxfLayer l = Doc.LayerTable.Find(layer);
                if (Rgb.HasValue)
                    c.SetRGB(Rgb.Value >> 16 & 0xFF, Rgb.Value >> 8 & 0xFF, Rgb.Value & 0xFF);
                else if (Aci == 256)
                    c.Rgb = l == null ? 0xFFFFFF : l.Rgb ?? DxfColor.AciToRgb(l.Aci);
                else
                {
                    c.ColorMethod = Aci == 0 ? AcColorMethod.acColorMethodByBlock : AcColorMethod.acColorMethodByACI;
                    c.Rgb = DxfColor.AciToRgb(Aci == 0 ? 7 : Aci);
                }
                return c;
            }
            set
            {
                if (value == null)
                    return;
                DxfColor c = value as DxfColor;
                switch (value.ColorMethod)
                {
                    case AcColorMethod.acColorMethodByRGB:
                        Rgb = value.Red << 16 | value.Green << 8 | value.Blue;
                        Aci = NearestAci(Rgb.Value);
                        break;
                    case AcColorMethod.acColorMethodByACI:
                        color = (ACAD_COLOR)(c != null ? c.Aci : NearestAci(value.Red << 16 | value.Green << 8 | value.Blue));
                        break;
                    case AcColorMethod.acColorMethodByBlock:
                        color = ACAD_COLOR.acByBlock;
                        break;
                    default:
                        color = ACAD_COLOR.acByLayer;
                        break;
                }
            }
        }

        private static int NearestAci(int rgb)
        {
            Func<int, int> distance = aci =>
            {
                int other = DxfColor.AciToRgb(aci);
                int dr = (rgb >> 16 & 0xFF) - (other >> 16 & 0xFF), dg = (rgb >> 8 & 0xFF) - (other >> 8 & 0xFF), db = (rgb & 0xFF) - (other & 0xFF);
                return dr * dr + dg * dg + db * db;
            };
            return Enumerable.Range(1, 255).OrderBy(distance).First();
        }

        /// <summary>The DXF entity type (LINE, ARC, ...).</summary>
        internal abstract string DxfName { get; }

        internal void Write(DxfOut o)
        {
            o.Add(0, DxfName);
            o.Add(5, ObjectID.ToString("X"));
            o.Sub("AcDbEntity");
            if (Block != null && Block == Doc.Paper)
                o.Add(67, 1);
            o.Add(8, layer);
            if (!string.Equals(lineType, "ByLayer", StringComparison.OrdinalIgnoreCase))
                o.Add(6, lineType);
            if (Aci != 256)
                o.Add(62, Aci);
            if (o.Version >= 1015 && Lineweight != AcLineWeight.acLnWtByLayer)
                o.Add(370, (int)Lineweight);
            if (o.Version >= 1018 && Rgb.HasValue)
                o.Add(420, Rgb.Value);
            if (LinetypeScale != 1.0)
                o.Add(48, LinetypeScale);
            if (!Visible)
                o.Add(60, 1);
            WriteData(o);
        }

        internal abstract void WriteData(DxfOut o);

        /// <summary>Reads a common group code; false for a code the entity itself reads.</summary>
        internal bool ReadCommon(int code, string v)
        {
            switch (code)
            {
                case 8: layer = Doc.LayerTable.Get(v).Name; return true;
                case 6: lineType = v; return true;
                case 62: Aci = Math.Abs(Int(v)); return true;
                case 420: Rgb = Int(v) & 0xFFFFFF; return true;
                case 370: Lineweight = (AcLineWeight)Int(v); return true;
                case 48: LinetypeScale = Num(v); return true;
                case 60: Visible = Int(v) == 0; return true;
                default: return false;
            }
        }

        internal abstract void Read(int code, string v);

        /// <summary>Reads the records that belong to the entity (vertices, attributes).</summary>
        internal virtual void ReadTail(DxfIn r) { }

        /// <summary>Completes the entity after reading; false drops it.</summary>
        internal virtual bool AfterRead() { return true; }

        internal static double[] Point(object value)
        {
            double[] p = value as double[];
            if (p == null || p.Length < 2)
                throw DxfApplication.Fail("Invalid point: a double array of x, y, z is expected.");
            return new[] { p[0], p[1], p.Length > 2 ? p[2] : 0.0 };
        }

        internal static double[] Points(object value, int dimension)
        {
            double[] p = value as double[];
            if (p == null || p.Length % dimension != 0)
                throw DxfApplication.Fail("Invalid point list: a double array of " + dimension + " values per point is expected.");
            return (double[])p.Clone();
        }

        /// <summary>Sets p[0..2] from codes first, first + 10 and first + 20.</summary>
        internal static bool Pt(double[] p, int code, int first, string v)
        {
            int k = code - first;
            if (k != 0 && k != 10 && k != 20)
                return false;
            p[k / 10] = Num(v);
            return true;
        }

        internal static double Num(string v)
        {
            return double.Parse(v.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        internal static int Int(string v)
        {
            return (int)Num(v);
        }

        internal static double Deg(double radians) { return radians * 180.0 / Math.PI; }
        internal static double Rad(double degrees) { return degrees * Math.PI / 180.0; }

        internal static bool IsZAxis(double[] n)
        {
            return n[0] == 0 && n[1] == 0 && n[2] == 1;
        }

        /// <summary>X and Y axis of an object coordinate system (the arbitrary axis algorithm).</summary>
        private static double[][] Axes(double[] n)
        {
            double len = Math.Sqrt(n[0] * n[0] + n[1] * n[1] + n[2] * n[2]);
            double[] z = { n[0] / len, n[1] / len, n[2] / len };
            double[] x = Math.Abs(z[0]) < 1.0 / 64 && Math.Abs(z[1]) < 1.0 / 64 ? Cross(new[] { 0.0, 1, 0 }, z) : Cross(new[] { 0.0, 0, 1 }, z);
            double lx = Math.Sqrt(x[0] * x[0] + x[1] * x[1] + x[2] * x[2]);
            x = new[] { x[0] / lx, x[1] / lx, x[2] / lx };
            return new[] { x, Cross(z, x), z };
        }

        internal static double[] Cross(double[] a, double[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }

        /// <summary>World coordinates of a point given in the object coordinates of normal n.</summary>
        internal static double[] ToWcs(double[] p, double[] n)
        {
            if (IsZAxis(n))
                return (double[])p.Clone();
            double[][] a = Axes(n);
            return Enumerable.Range(0, 3).Select(i => p[0] * a[0][i] + p[1] * a[1][i] + p[2] * a[2][i]).ToArray();
        }

        internal static double[] ToOcs(double[] p, double[] n)
        {
            if (IsZAxis(n))
                return (double[])p.Clone();
            return Axes(n).Select(axis => p[0] * axis[0] + p[1] * axis[1] + p[2] * axis[2]).ToArray();
        }
    }

    internal partial class DxfLine : DxfEntity, IAcadLine
    {
        private double[] start = new double[3], end = new double[3];

        internal DxfLine(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "LINE"; } }
        public object StartPoint { get { return start.Clone(); } set { start = Point(value); } }
        public object EndPoint { get { return end.Clone(); } set { end = Point(value); } }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbLine");
            o.Point(10, start);
            o.Point(11, end);
        }

        internal override void Read(int code, string v)
        {
            if (!Pt(start, code, 10, v))
                Pt(end, code, 11, v);
        }
    }

    internal partial class DxfPoint : DxfEntity, IAcadPoint
    {
        private double[] point = new double[3];

        internal DxfPoint(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "POINT"; } }
        public object Coordinates { get { return point.Clone(); } set { point = Point(value); } }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbPoint");
            o.Point(10, point);
        }

        internal override void Read(int code, string v)
        {
            Pt(point, code, 10, v);
        }
    }

    /// <summary>
    /// A polyline of vertices (POLYLINE with VERTEX records and SEQEND); Coordinates holds x, y,
    /// z per vertex. Meshes and polyface meshes are not read.
    /// </summary>
    internal partial class DxfPolyline : DxfEntity, IAcadPolyline
    {
        internal double[] Vertices = new double[0];
        private int flags;

        internal DxfPolyline(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "POLYLINE"; } }
        public object Coordinates { get { return Vertices.Clone(); } set { Vertices = Points(value, 3); } }

        public bool Closed
        {
            get { return (flags & 1) != 0; }
            set { flags = value ? flags | 1 : flags & ~1; }
        }

        internal override void WriteData(DxfOut o)
        {
            double elevation = Vertices.Length > 2 ? Vertices[2] : 0.0;
            o.Sub("AcDb2dPolyline");
            o.Add(66, 1);
            o.Point(10, new[] { 0.0, 0.0, elevation });
            o.Add(70, flags & 1);
            for (int i = 0; i + 2 < Vertices.Length; i += 3)
            {
                o.Add(0, "VERTEX");
                o.Add(5, Doc.NewId().ToString("X"));
                o.Sub("AcDbEntity");
                o.Add(8, Layer);
                o.Sub("AcDbVertex");
                o.Sub("AcDb2dVertex");
                o.Point(10, new[] { Vertices[i], Vertices[i + 1], elevation });
            }
            o.Add(0, "SEQEND");
            o.Add(5, Doc.NewId().ToString("X"));
            o.Sub("AcDbEntity");
            o.Add(8, Layer);
        }

        private double elevation;

        internal override void Read(int code, string v)
        {
            if (code == 70)
                flags = Int(v);
            else if (code == 30)
                elevation = Num(v);
        }

        /// <summary>Reads VERTEX records up to SEQEND; spline frame points (flag 16) are left out.</summary>
        internal override void ReadTail(DxfIn r)
        {
            List<double> points = new List<double>();
            while (r.Next())
            {
                if (r.Code != 0 || (r.Value != "VERTEX" && r.Value != "SEQEND"))
                {
                    r.Back();
                    break;
                }
                bool vertex = r.Value == "VERTEX";
                double[] p = { 0, 0, 0 };
                int vertexFlags = 0;
                foreach (KeyValuePair<int, string> pair in DxfIn.Record(r))
                    if (pair.Key == 70)
                        vertexFlags = Int(pair.Value);
                    else
                        Pt(p, pair.Key, 10, pair.Value);
                if (!vertex)
                    break;
                if ((vertexFlags & 16) == 0)
                    points.AddRange((flags & 8) != 0 ? p : new[] { p[0], p[1], elevation });
            }
            Vertices = points.ToArray();
        }

        internal override bool AfterRead()
        {
            // Polygon meshes (flag 16) and polyface meshes (flag 64) are dropped after reading,
            // while the real engine keeps them as entities of the drawing.
            return (flags & (16 | 64)) == 0;
        }
    }

    /// <summary>A lightweight polyline; Coordinates holds x, y per vertex.</summary>
    internal partial class DxfLWPolyline : DxfEntity, IAcadLWPolyline
    {
        private readonly List<double> vertices = new List<double>();
        private int flags;
        private double elevation;

        internal DxfLWPolyline(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "LWPOLYLINE"; } }

        public object Coordinates
        {
            get { return vertices.ToArray(); }
            set { vertices.Clear(); vertices.AddRange(Points(value, 2)); }
        }

        public bool Closed
        {
            get { return (flags & 1) != 0; }
            set { flags = value ? flags | 1 : flags & ~1; }
        }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbPolyline");
            o.Add(90, vertices.Count / 2);
            o.Add(70, flags);
            if (elevation != 0)
                o.Add(38, elevation);
            for (int i = 0; i + 1 < vertices.Count; i += 2)
            {
                o.Add(10, vertices[i]);
                o.Add(20, vertices[i + 1]);
            }
        }

        internal override void Read(int code, string v)
        {
            switch (code)
            {
                case 70: flags = Int(v); break;
                case 38: elevation = Num(v); break;
                case 10: vertices.Add(Num(v)); vertices.Add(0); break;
                case 20: if (vertices.Count > 0) vertices[vertices.Count - 1] = Num(v); break;
            }
        }
    }

    /// <summary>Circle and arc: the centre is stored in the object coordinates of the normal.</summary>
    internal abstract partial class DxfCircular : DxfEntity
    {
        protected double[] center = new double[3], normal = { 0, 0, 1 };

        protected DxfCircular(DxfDocument doc) : base(doc) { }

        public object Center { get { return ToWcs(center, normal); } set { center = ToOcs(Point(value), normal); } }
        public double Radius { get; set; }

        public object Normal
        {
            get { return normal.Clone(); }
            set { double[] wcs = ToWcs(center, normal); normal = Point(value); center = ToOcs(wcs, normal); }
        }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbCircle");
            o.Point(10, center);
            o.Add(40, Radius);
            if (!IsZAxis(normal))
                o.Point(210, normal);
        }

        internal override void Read(int code, string v)
        {
            if (code == 40)
                Radius = Num(v);
            else if (!Pt(center, code, 10, v))
                Pt(normal, code, 210, v);
        }
    }

    internal partial class DxfCircle : DxfCircular, IAcadCircle
    {
        internal DxfCircle(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "CIRCLE"; } }
    }

    /// <summary>A circular arc, counter-clockwise from StartAngle to EndAngle about its normal.</summary>
    internal partial class DxfArc : DxfCircular, IAcadArc
    {
        internal DxfArc(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "ARC"; } }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public object StartPoint { get { return At(StartAngle); } }
        public object EndPoint { get { return At(EndAngle); } }

        private double[] At(double angle)
        {
            return ToWcs(new[] { center[0] + Radius * Math.Cos(angle), center[1] + Radius * Math.Sin(angle), center[2] }, normal);
        }

        internal override void WriteData(DxfOut o)
        {
            base.WriteData(o);
            o.Sub("AcDbArc");
            o.Add(50, Deg(StartAngle));
            o.Add(51, Deg(EndAngle));
        }

        internal override void Read(int code, string v)
        {
            if (code == 50)
                StartAngle = Rad(Num(v));
            else if (code == 51)
                EndAngle = Rad(Num(v));
            else
                base.Read(code, v);
        }
    }

    /// <summary>
    /// An ellipse or elliptical arc: centre, major axis (relative to the centre) and the ratio of
    /// the minor to the major axis, all in world coordinates; start and end are parameters.
    /// </summary>
    internal partial class DxfEllipse : DxfEntity, IAcadEllipse
    {
        private double[] center = new double[3], major = { 1, 0, 0 }, normal = { 0, 0, 1 };
        private double ratio = 1.0, startParameter, endParameter = 2 * Math.PI;

        internal DxfEllipse(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "ELLIPSE"; } }
        public object Center { get { return center.Clone(); } set { center = Point(value); } }
        public object Normal { get { return normal.Clone(); } set { normal = Point(value); } }
        public double MajorRadius { get { return Math.Sqrt(major.Sum(c => c * c)); } set { double f = value / MajorRadius; major = major.Select(c => c * f).ToArray(); } }
        public double MinorRadius { get { return ratio * MajorRadius; } set { ratio = value / MajorRadius; } }

        /// <summary>Angle from the major axis to the start point.</summary>
        public double StartAngle { get { return Angle(startParameter); } set { startParameter = Parameter(value); } }
        public double EndAngle { get { return Angle(endParameter); } set { endParameter = Parameter(value); } }
        public object StartPoint { get { return At(startParameter); } }
        public object EndPoint { get { return At(endParameter); } }

        private double Angle(double parameter)
        {
            double angle = Math.Atan2(ratio * Math.Sin(parameter), Math.Cos(parameter));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        private double Parameter(double angle)
        {
            double parameter = Math.Atan2(Math.Sin(angle) / ratio, Math.Cos(angle));
            return parameter < 0 ? parameter + 2 * Math.PI : parameter;
        }

        private double[] At(double parameter)
        {
            double[] minor = Cross(normal, major).Select(c => c * ratio / Math.Sqrt(normal.Sum(n => n * n))).ToArray();
            return Enumerable.Range(0, 3).Select(i => center[i] + Math.Cos(parameter) * major[i] + Math.Sin(parameter) * minor[i]).ToArray();
        }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbEllipse");
            o.Point(10, center);
            o.Point(11, major);
            o.Point(210, normal);
            o.Add(40, ratio);
            o.Add(41, startParameter);
            o.Add(42, endParameter);
        }

        internal override void Read(int code, string v)
        {
            switch (code)
            {
                case 40: ratio = Num(v); break;
                case 41: startParameter = Num(v); break;
                case 42: endParameter = Num(v); break;
                default:
                    if (!Pt(center, code, 10, v) && !Pt(major, code, 11, v))
                        Pt(normal, code, 210, v);
                    break;
            }
        }
    }

    /// <summary>
    /// A single-line text. The justification is stored as horizontal (72) and vertical (73)
    /// mode; the alignment point is used by every justification but left on the baseline. The
    /// rotation is in degrees, as DXF stores it (50).
    /// </summary>
    internal partial class DxfText : DxfEntity, IAcadText
    {
        private double[] insertion = new double[3], alignment = new double[3], normal = { 0, 0, 1 };
        private int horizontal, vertical;

        internal DxfText(DxfDocument doc) : base(doc)
        {
            ScaleFactor = 1.0;
            TextString = string.Empty;
        }

        internal override string DxfName { get { return "TEXT"; } }
        public string TextString { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Rotation is held in degrees, as DXF group 50 stores it. The AutoCAD ActiveX Text object
        /// takes radians, so a caller that passes radians has them written out as if they were
        /// degrees.
        /// </summary>
        public double Rotation { get; set; }

        /// <summary>Width factor of the characters.</summary>
        public double ScaleFactor { get; set; }

        public object InsertionPoint { get { return ToWcs(insertion, normal); } set { insertion = ToOcs(Point(value), normal); } }
        public object TextAlignmentPoint { get { return ToWcs(alignment, normal); } set { alignment = ToOcs(Point(value), normal); } }

        public AcAlignment Alignment
        {
            get { return (AcAlignment)(vertical == 0 || horizontal > 2 ? horizontal : 6 + (3 - vertical) * 3 + horizontal); }
            set
            {
                int a = (int)value;
                horizontal = a < 6 ? a : (a - 6) % 3;
                vertical = a < 6 ? 0 : 3 - (a - 6) / 3;
            }
        }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbText");
            o.Point(10, insertion);
            o.Add(40, Height);
            o.Add(1, TextString);
            if (Rotation != 0)
                o.Add(50, Rotation);
            if (ScaleFactor != 1.0)
                o.Add(41, ScaleFactor);
            if (horizontal != 0)
                o.Add(72, horizontal);
            if (horizontal != 0 || vertical != 0)
                o.Point(11, alignment);
            if (!IsZAxis(normal))
                o.Point(210, normal);
            o.Sub("AcDbText");
            if (vertical != 0)
                o.Add(73, vertical);
        }

        internal override void Read(int code, string v)
        {
            switch (code)
            {
                case 1: TextString = v; break;
                case 40: Height = Num(v); break;
                case 41: ScaleFactor = Num(v); break;
                case 50: Rotation = Num(v); break;
                case 72: horizontal = Int(v); break;
                case 73: vertical = Int(v); break;
                default:
                    if (!Pt(insertion, code, 10, v) && !Pt(alignment, code, 11, v))
                        Pt(normal, code, 210, v);
                    break;
            }
        }
    }

    /// <summary>
    /// A multiline text; texts longer than 250 characters are split into 3 groups before the
    /// last (1). A direction vector (11) read from a file gives the rotation.
    /// </summary>
    internal partial class DxfMText : DxfEntity, IAcadMText
    {
        private double[] insertion = new double[3], direction;
        private string chunks = string.Empty;

        internal DxfMText(DxfDocument doc) : base(doc)
        {
            Height = 2.5;
            AttachmentPoint = AcAttachmentPoint.acAttachmentPointTopLeft;
            TextString = string.Empty;
        }

        internal override string DxfName { get { return "MTEXT"; } }
        public string TextString { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public AcAttachmentPoint AttachmentPoint { get; set; }
        internal double Width;
        public object InsertionPoint { get { return insertion.Clone(); } set { insertion = Point(value); } }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbMText");
            o.Point(10, insertion);
            o.Add(40, Height);
            o.Add(41, Width);
            o.Add(71, (int)AttachmentPoint);
            o.Add(72, 1);
            string text = TextString ?? string.Empty;
            for (; text.Length > 250; text = text.Substring(250))
                o.Add(3, text.Substring(0, 250));
            o.Add(1, text);
            if (Rotation != 0)
                o.Add(50, Deg(Rotation));
        }

        internal override void Read(int code, string v)
        {
            switch (code)
            {
                case 3: chunks += v; break;
                case 1: TextString = chunks + v; break;
                case 40: Height = Num(v); break;
                case 41: Width = Num(v); break;
                case 71: AttachmentPoint = (AcAttachmentPoint)Int(v); break;
                case 50: Rotation = Rad(Num(v)); break;
                default:
                    if (!Pt(insertion, code, 10, v) && code % 10 == 1 && code >= 11 && code <= 31)
                        Pt(direction = direction ?? new double[3], code, 11, v);
                    break;
            }
        }

        internal override bool AfterRead()
        {
            if (direction != null)
                Rotation = Math.Atan2(direction[1], direction[0]);
            return true;
        }
    }

    /// <summary>A filled triangle or quadrilateral; a triangle repeats its third corner.</summary>
    internal partial class DxfSolid : DxfEntity, IAcadSolid
    {
        private double[][] corners = { new double[3], new double[3], new double[3], null };
        private double[] normal = { 0, 0, 1 };

        internal DxfSolid(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "SOLID"; } }

        /// <summary>The four corners in stored order (x, y, z each).</summary>
        public object Coordinates
        {
            get { return corners.SelectMany(c => ToWcs(c, normal)).ToArray(); }
            set
            {
                double[] p = Points(value, 3);
                if (p.Length != 9 && p.Length != 12)
                    throw DxfApplication.Fail("A solid has three or four corners.");
                corners = Enumerable.Range(0, 4).Select(i => ToOcs(p.Skip(Math.Min(i, p.Length / 3 - 1) * 3).Take(3).ToArray(), normal)).ToArray();
            }
        }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbTrace");
            for (int i = 0; i < 4; i++)
                o.Point(10 + i, corners[i]);
            if (!IsZAxis(normal))
                o.Point(210, normal);
        }

        internal override void Read(int code, string v)
        {
            int i = code % 10;
            if (code >= 10 && code <= 33 && i <= 3)
                Pt(corners[i] = corners[i] ?? new double[3], code, 10 + i, v);
            else
                Pt(normal, code, 210, v);
        }

        internal override bool AfterRead()
        {
            corners[3] = corners[3] ?? (double[])corners[2].Clone();
            return true;
        }
    }

    /// <summary>A spline: degree, knots and control points; fit points are kept as read.</summary>
    internal partial class DxfSpline : DxfEntity, IAcadSpline
    {
        private readonly List<double> knots = new List<double>();
        private readonly List<double[]> control = new List<double[]>(), fit = new List<double[]>();
        private int flags, degree = 3;

        internal DxfSpline(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "SPLINE"; } }
        public bool Closed { get { return (flags & 1) != 0; } }

        public object ControlPoints
        {
            get { return control.SelectMany(p => p).ToArray(); }
            set
            {
                double[] p = Points(value, 3);
                control.Clear();
                for (int i = 0; i < p.Length; i += 3)
                    control.Add(new[] { p[i], p[i + 1], p[i + 2] });
            }
        }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbSpline");
            o.Add(70, flags);
            o.Add(71, degree);
            o.Add(72, knots.Count);
            o.Add(73, control.Count);
            o.Add(74, fit.Count);
            knots.ForEach(k => o.Add(40, k));
            control.ForEach(p => o.Point(10, p));
            fit.ForEach(p => o.Point(11, p));
        }

        internal override void Read(int code, string v)
        {
            switch (code)
            {
                case 70: flags = Int(v); break;
                case 71: degree = Int(v); break;
                case 40: knots.Add(Num(v)); break;
                case 10: control.Add(new[] { Num(v), 0, 0 }); break;
                case 11: fit.Add(new[] { Num(v), 0, 0 }); break;
                case 20: case 30: if (control.Count > 0) control[control.Count - 1][code / 10 - 1] = Num(v); break;
                case 21: case 31: if (fit.Count > 0) fit[fit.Count - 1][code / 10 - 1] = Num(v); break;
            }
        }
    }

    /// <summary>A block reference; attributes that follow it in a file are skipped.</summary>
    internal partial class DxfInsert : DxfEntity, IAcadBlockReference
    {
        private double[] insertion = new double[3], normal = { 0, 0, 1 };
        private bool attributes;

        internal DxfInsert(DxfDocument doc) : base(doc)
        {
            XScaleFactor = YScaleFactor = ZScaleFactor = 1.0;
        }

        internal override string DxfName { get { return "INSERT"; } }
        public string Name { get; set; }
        public double XScaleFactor { get; set; }
        public double YScaleFactor { get; set; }
        public double ZScaleFactor { get; set; }
        public double Rotation { get; set; }
        public object InsertionPoint { get { return ToWcs(insertion, normal); } set { insertion = ToOcs(Point(value), normal); } }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbBlockReference");
            o.Add(2, Name);
            o.Point(10, insertion);
            if (XScaleFactor != 1.0) o.Add(41, XScaleFactor);
            if (YScaleFactor != 1.0) o.Add(42, YScaleFactor);
            if (ZScaleFactor != 1.0) o.Add(43, ZScaleFactor);
            if (Rotation != 0) o.Add(50, Deg(Rotation));
            if (!IsZAxis(normal)) o.Point(210, normal);
        }

        internal override void Read(int code, string v)
        {
            switch (code)
            {
                case 2: Name = v; break;
                case 41: XScaleFactor = Num(v); break;
                case 42: YScaleFactor = Num(v); break;
                case 43: ZScaleFactor = Num(v); break;
                case 50: Rotation = Rad(Num(v)); break;
                case 66: attributes = Int(v) == 1; break;
                default:
                    if (!Pt(insertion, code, 10, v))
                        Pt(normal, code, 210, v);
                    break;
            }
        }

        internal override void ReadTail(DxfIn r)
        {
            while (attributes && r.Next())
            {
                string name = r.Value;
                if (r.Code != 0 || (name != "ATTRIB" && name != "SEQEND"))
                {
                    r.Back();
                    break;
                }
                // Each ATTRIB record up to SEQEND is read and thrown away, so a block reference
                // loaded here has no attributes, unlike one loaded by the real engine.
                DxfIn.Record(r);
                if (name == "SEQEND")
                    break;
            }
        }
    }

    /// <summary>
    /// A hatch bounded by polylines of the drawing (each loop one closed polyline). Patterns
    /// LINE, NET and DOTS are written with their definition lines, SOLID as a solid fill. Hatches
    /// are written only; a file's hatches are not read.
    /// </summary>
    internal partial class DxfHatch : DxfEntity, IAcadHatch
    {
        private readonly List<KeyValuePair<bool, DxfEntity[]>> loops = new List<KeyValuePair<bool, DxfEntity[]>>();
        internal bool Associative;

        internal DxfHatch(DxfDocument doc) : base(doc)
        {
            PatternScale = 1.0;
        }

        internal override string DxfName { get { return "HATCH"; } }
        public string PatternName { get; internal set; }
        public double PatternAngle { get; set; }
        public double PatternScale { get; set; }

        public void AppendOuterLoop(object ObjectArray) { loops.Add(new KeyValuePair<bool, DxfEntity[]>(true, Boundary(ObjectArray))); }
        public void AppendInnerLoop(object ObjectArray) { loops.Add(new KeyValuePair<bool, DxfEntity[]>(false, Boundary(ObjectArray))); }

        /// <summary>The boundary: polylines of this drawing, given as an array or one entity.</summary>
        private DxfEntity[] Boundary(object objects)
        {
            DxfEntity[] entities = (objects as object[] ?? new[] { objects }).Select(e => e as DxfEntity).ToArray();
            // Only polylines of this drawing are accepted as loop objects. AutoCAD ActiveX also
            // accepts lines, arcs, circles, ellipses and splines in a hatch loop, and those fail
            // here.
            if (entities.Any(e => e == null || e.Doc != Doc || !(e is DxfPolyline || e is DxfLWPolyline)))
                throw DxfApplication.Fail("Invalid hatch boundary: closed polylines of the drawing are expected.");
            return entities;
        }

        /// <summary>Lines of a predefined pattern: angle, base x, y, offset x, y, dashes.</summary>
        private static readonly Dictionary<string, double[][]> patterns = new Dictionary<string, double[][]>(StringComparer.OrdinalIgnoreCase)
        {
            { "LINE", new[] { new[] { 0, 0, 0, 0, 0.125 } } },
            { "NET", new[] { new[] { 0, 0, 0, 0, 0.125 }, new[] { 90, 0, 0, 0, 0.125 } } },
            { "DOTS", new[] { new[] { 0, 0, 0, 0.03125, 0.0625, 0, -0.0625 } } },
        };

        internal override void WriteData(DxfOut o)
        {
            bool solid = string.Equals(PatternName, "SOLID", StringComparison.OrdinalIgnoreCase);
            o.Sub("AcDbHatch");
            o.Point(10, new double[3]);
            o.Point(210, new double[] { 0, 0, 1 });
            o.Add(2, PatternName);
            o.Add(70, solid ? 1 : 0);
            o.Add(71, Associative ? 1 : 0);
            o.Add(91, loops.Count);
            foreach (KeyValuePair<bool, DxfEntity[]> loop in loops)
            {
                List<double> xy = new List<double>();
                foreach (DxfEntity e in loop.Value)
                {
                    DxfPolyline polyline = e as DxfPolyline;
                    double[] c = (double[])(polyline != null ? polyline.Coordinates : ((DxfLWPolyline)e).Coordinates);
                    int step = polyline != null ? 3 : 2;
                    for (int i = 0; i + 1 < c.Length; i += step)
                        xy.AddRange(new[] { c[i], c[i + 1] });
                }
                o.Add(92, loop.Key ? 3 : 2);
                o.Add(72, 0);
                o.Add(73, 1);
                o.Add(93, xy.Count / 2);
                for (int i = 0; i < xy.Count; i += 2)
                {
                    o.Add(10, xy[i]);
                    o.Add(20, xy[i + 1]);
                }
                o.Add(97, Associative ? loop.Value.Length : 0);
                if (Associative)
                    foreach (DxfEntity e in loop.Value)
                        o.Add(330, e.ObjectID.ToString("X"));
            }
            o.Add(75, 0);
            o.Add(76, 1);
            if (!solid)
            {
                double[][] lines;
                patterns.TryGetValue(PatternName ?? string.Empty, out lines);
                lines = lines ?? new double[0][];
                o.Add(52, Deg(PatternAngle));
                o.Add(41, PatternScale);
                o.Add(77, 0);
                o.Add(78, lines.Length);
                foreach (double[] line in lines)
                {
                    double angle = Rad(line[0]) + PatternAngle, cos = Math.Cos(angle), sin = Math.Sin(angle);
                    double baseCos = Math.Cos(PatternAngle), baseSin = Math.Sin(PatternAngle), s = PatternScale;
                    o.Add(53, Deg(angle));
                    o.Add(43, s * (line[1] * baseCos - line[2] * baseSin));
                    o.Add(44, s * (line[1] * baseSin + line[2] * baseCos));
                    o.Add(45, s * (line[3] * cos - line[4] * sin));
                    o.Add(46, s * (line[3] * sin + line[4] * cos));
                    o.Add(79, line.Length - 5);
                    for (int i = 5; i < line.Length; i++)
                        o.Add(49, s * line[i]);
                }
            }
            o.Add(98, 0);
        }

        /// <summary>
        /// Every hatch group code is ignored in this stub, so no pattern or boundary loops are
        /// taken from a file, whereas the real engine loads hatches.
        /// </summary>
        internal override void Read(int code, string v) { }
    }

    /// <summary>
    /// A linear dimension: definition points 13 and 14 (extension lines), 10 (dimension line)
    /// and 11 (text). Its sizes come from overrides, from its dimension style, from the header
    /// of the drawing, or the defaults, in this order.
    /// </summary>
    internal abstract partial class DxfDimension : DxfEntity, IAcadDimension
    {
        private double[] definition = new double[3], text = new double[3], first = new double[3], second = new double[3];
        private string block, style = "Standard", measurement;
        protected double rotation;
        private int pending = -1;
        private bool dimensionStyleData;
        private readonly Dictionary<int, string> overrides = new Dictionary<int, string>();

        protected DxfDimension(DxfDocument doc) : base(doc) { }

        internal override string DxfName { get { return "DIMENSION"; } }

        private string Variable(int code, string name)
        {
            string value;
            Dictionary<int, string> styleCodes;
            if (overrides.TryGetValue(code, out value))
                return value;
            if (Doc.DimStyles.TryGetValue(style, out styleCodes) && styleCodes.TryGetValue(code, out value))
                return value;
            return name != null && Doc.Header.TryGetValue(name, out value) ? value : null;
        }

        private double Size(int code, string name, double standard)
        {
            string value = Variable(code, name);
            return value == null ? standard : Num(value);
        }

        public double ScaleFactor { get { return Size(40, "$DIMSCALE", 1.0); } set { overrides[40] = value.ToString("R", CultureInfo.InvariantCulture); } }
        public double ArrowheadSize { get { return Size(41, "$DIMASZ", 0.18); } set { overrides[41] = value.ToString("R", CultureInfo.InvariantCulture); } }
        public double ExtensionLineOffset { get { return Size(42, "$DIMEXO", 0.0625); } set { overrides[42] = value.ToString("R", CultureInfo.InvariantCulture); } }
        public double ExtensionLineExtend { get { return Size(44, "$DIMEXE", 0.18); } set { overrides[44] = value.ToString("R", CultureInfo.InvariantCulture); } }
        public double DimensionLineExtend { get { return Size(46, "$DIMDLE", 0.0); } set { overrides[46] = value.ToString("R", CultureInfo.InvariantCulture); } }
        public double TextHeight { get { return Size(140, "$DIMTXT", 0.18); } set { overrides[140] = value.ToString("R", CultureInfo.InvariantCulture); } }

        /// <summary>
        /// The first arrowhead: DIMBLK1 when separate arrowheads are on (DIMSAH), else DIMBLK;
        /// the block is named (R12) or referenced by handle (later releases).
        /// </summary>
        public AcDimArrowheadType Arrowhead1Type
        {
            get
            {
                bool separate = Size(173, "$DIMSAH", 0) != 0;
                string name = separate ? Variable(6, "$DIMBLK1") : Variable(5, "$DIMBLK");
                string handle = separate ? Variable(343, null) : Variable(342, null);
                if (handle != null && !Doc.BlockRecords.TryGetValue(handle, out name))
                    name = null;
                name = (name ?? string.Empty).TrimStart('_').ToUpperInvariant();
                if (name.Length == 0 || name == "CLOSEDFILLED")
                    return AcDimArrowheadType.acArrowDefault;
                AcDimArrowheadType type;
                return Enum.TryParse("acArrow" + name, true, out type) && name != "DEFAULT" && name != "USERDEFINED" ? type : AcDimArrowheadType.acArrowUserDefined;
            }
            // Setting the arrowhead always throws NotImplementedException in this stub. The
            // ActiveX dimension lets Arrowhead1Type be set; here only the getter works.
            set { throw new NotImplementedException(); }
        }

        protected abstract int Kind { get; }

        internal override void WriteData(DxfOut o)
        {
            o.Sub("AcDbDimension");
            if (block != null)
                o.Add(2, block);
            o.Point(10, definition);
            o.Point(11, text);
            o.Add(70, Kind);
            if (measurement != null)
                o.Add(1, measurement);
            o.Add(3, style);
            o.Sub("AcDbAlignedDimension");
            o.Point(13, first);
            o.Point(14, second);
            if (Kind == 0)
            {
                o.Add(50, Deg(rotation));
                o.Sub("AcDbRotatedDimension");
            }
        }

        /// <summary>Also reads the style overrides of the ACAD DSTYLE extended data.</summary>
        internal override void Read(int code, string v)
        {
            if (code >= 1000)
            {
                if (code == 1000 && v == "DSTYLE")
                    dimensionStyleData = true;
                else if (dimensionStyleData && code == 1070 && pending < 0)
                    pending = Int(v);
                else if (dimensionStyleData && pending >= 0 && code != 1002)
                {
                    overrides[pending] = v;
                    pending = -1;
                }
                return;
            }
            switch (code)
            {
                case 1: measurement = v; break;
                case 2: block = v; break;
                case 3: style = v; break;
                case 50: rotation = Rad(Num(v)); break;
                default:
                    if (!Pt(definition, code, 10, v) && !Pt(text, code, 11, v) && !Pt(first, code, 13, v))
                        Pt(second, code, 14, v);
                    break;
            }
        }
    }

    internal partial class DxfDimRotated : DxfDimension, IAcadDimRotated
    {
        internal DxfDimRotated(DxfDocument doc) : base(doc) { }

        protected override int Kind { get { return 0; } }

        public double Rotation { get { return rotation; } set { rotation = value; } }
    }

    internal partial class DxfDimAligned : DxfDimension, IAcadDimAligned
    {
        internal DxfDimAligned(DxfDocument doc) : base(doc) { }

        protected override int Kind { get { return 1; } }
    }
}
