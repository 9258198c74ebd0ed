// Stand-in for the TeighaX COM server: reading and writing drawings as ASCII DXF (pairs of lines,
// a group code and its value). Written: HEADER ($ACADVER, $HANDSEED), TABLES (LTYPE, LAYER and,
// from R13 on, BLOCK_RECORD), BLOCKS, ENTITIES. Read: header variables, layers, line types,
// dimension styles, blocks and the entities of DxfEntities.cs; other entities are skipped. Texts
// are UTF-8 from release 2007 on, before that ASCII with \U+XXXX for other characters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TeighaX
{
    /// <summary>
    /// Group-code output, to DXF text or, for the bag filer, to lists of codes and values (a
    /// point then is one double[3] under its first code).
    /// </summary>
    internal sealed class DxfOut
    {
        private readonly TextWriter text;
        internal readonly List<short> Codes = new List<short>();
        internal readonly List<object> Values = new List<object>();
        /// <summary>The release as the number of its $ACADVER (1015 for AC1015).</summary>
        internal readonly int Version;

        internal DxfOut(TextWriter text, int version)
        {
            this.text = text;
            Version = version;
        }

        internal DxfOut() : this(null, 1027) { }

        internal void Add(int code, object value)
        {
            if (text == null)
            {
                Codes.Add((short)code);
                Values.Add(value);
                return;
            }
            string s = value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (Version < 1021)
                s = string.Concat(s.Select(c => c > 126 ? "\\U+" + ((int)c).ToString("X4") : c.ToString()));
            text.Write(code.ToString(CultureInfo.InvariantCulture).PadLeft(3) + "\r\n" + s + "\r\n");
        }

        internal void Point(int code, double[] p)
        {
            if (text == null)
            {
                Add(code, p.Clone());
                return;
            }
            for (int i = 0; i < 3; i++)
                Add(code + 10 * i, p[i]);
        }

        /// <summary>A subclass marker; R12 files have none.</summary>
        internal void Sub(string name)
        {
            if (Version > 1009)
                Add(100, name);
        }
    }

    /// <summary>Group-code input: the pairs of a DXF text, comments (999) left out.</summary>
    internal sealed class DxfIn
    {
        private readonly string[] lines;
        private int next;
        internal int Code;
        internal string Value;

        internal DxfIn(string text)
        {
            lines = text.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        }

        internal bool Next()
        {
            do
            {
                if (next + 1 >= lines.Length)
                    return false;
                if (!int.TryParse(lines[next].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out Code))
                    throw DxfApplication.Fail("Invalid DXF: no group code in line " + (next + 1) + ".");
                Value = lines[next + 1];
                next += 2;
            } while (Code == 999);
            return true;
        }

        /// <summary>Steps back one pair, so that the next Next reads it again.</summary>
        internal void Back()
        {
            next -= 2;
        }

        /// <summary>The pairs up to the next code 0, which is left to be read next.</summary>
        internal static List<KeyValuePair<int, string>> Record(DxfIn r)
        {
            List<KeyValuePair<int, string>> pairs = new List<KeyValuePair<int, string>>();
            while (r.Next())
            {
                if (r.Code == 0)
                {
                    r.Back();
                    break;
                }
                pairs.Add(new KeyValuePair<int, string>(r.Code, r.Value));
            }
            return pairs;
        }
    }

    internal static class DxfFile
    {
        private static readonly string[] versions = { "AC1009", "AC1012", "AC1014", "AC1015", "AC1018", "AC1021", "AC1024", "AC1027" };
        private static readonly AcSaveAsType[] types =
        {
            AcSaveAsType.acR12_dxf, AcSaveAsType.acR13_dxf, AcSaveAsType.acR14_dxf, AcSaveAsType.ac2000_dxf,
            AcSaveAsType.ac2004_dxf, AcSaveAsType.ac2007_dxf, AcSaveAsType.ac2010_dxf, AcSaveAsType.ac2013_dxf
        };

        /// <summary>$ACADVER of a DXF save type (R9 and R10 are written as R12); null for DWG,
        /// templates and unknown types.</summary>
        internal static string Version(AcSaveAsType type)
        {
            if (type == AcSaveAsType.acR09_dxf || type == AcSaveAsType.acR10_dxf)
                return versions[0];
            int i = Array.IndexOf(types, type);
            return i < 0 ? null : versions[i];
        }

        /// <summary>
        /// Only the HEADER, TABLES, BLOCKS and ENTITIES sections are written, and the header holds
        /// just a few variables; TeighaX writes a complete header and, for R13 and later, CLASSES
        /// and OBJECTS sections as well.
        /// </summary>
        internal static byte[] Write(DxfDocument doc, string version)
        {
            int release = int.Parse(version.Substring(2), CultureInfo.InvariantCulture);
            StringWriter body = new StringWriter(CultureInfo.InvariantCulture);
            DxfOut o = new DxfOut(body, release);
            o.Add(0, "SECTION");
            o.Add(2, "TABLES");
            Table(o, "LTYPE", "AcDbLinetypeTableRecord",
                  doc.LineTypeTable.Items.Where(l => release > 1009 || !l.Name.StartsWith("By", StringComparison.OrdinalIgnoreCase)),
                  l =>
                  {
                      o.Add(2, l.Name);
                      // Table record flags are always written as 0 here, so states such as a
                      // frozen or locked layer are not saved, unlike TeighaX, which writes a
                      // record's flags from its properties.
                      o.Add(70, 0);
                      o.Add(3, l.Description);
                      o.Add(72, 65);
                      o.Add(73, l.Dashes.Length);
                      o.Add(40, l.PatternLength);
                      foreach (double dash in l.Dashes)
                      {
                          o.Add(49, dash);
                          if (release > 1009)
                              o.Add(74, 0);
                      }
                  });
            Table(o, "LAYER", "AcDbLayerTableRecord", doc.LayerTable.Items, l =>
            {
                o.Add(2, l.Name);
                o.Add(70, 0);
                o.Add(62, l.Aci);
                if (release >= 1018 && l.Rgb.HasValue)
                    o.Add(420, l.Rgb.Value);
                o.Add(6, l.LineType);
            });
            if (release > 1009)
                Table(o, "BLOCK_RECORD", "AcDbBlockTableRecord", doc.BlockTable.Items, b => o.Add(2, b.Name));
            o.Add(0, "ENDSEC");

            o.Add(0, "SECTION");
            o.Add(2, "BLOCKS");
            foreach (DxfBlock block in doc.BlockTable.Items)
            {
                bool layout = block == doc.Model || block == doc.Paper;
                if (layout && release <= 1009)
                    continue;
                o.Add(0, "BLOCK");
                o.Add(5, block.ObjectID.ToString("X"));
                o.Sub("AcDbEntity");
                o.Add(8, "0");
                o.Sub("AcDbBlockBegin");
                o.Add(2, block.Name);
                o.Add(70, 0);
                o.Point(10, (double[])block.Origin);
                o.Add(3, block.Name);
                o.Add(1, string.Empty);
                if (!layout)
                    block.Entities.ForEach(e => e.Write(o));
                o.Add(0, "ENDBLK");
                o.Add(5, doc.NewId().ToString("X"));
                o.Sub("AcDbEntity");
                o.Add(8, "0");
                o.Sub("AcDbBlockEnd");
            }
            o.Add(0, "ENDSEC");

            o.Add(0, "SECTION");
            o.Add(2, "ENTITIES");
            doc.Model.Entities.Concat(doc.Paper.Entities).ToList().ForEach(e => e.Write(o));
            o.Add(0, "ENDSEC");
            o.Add(0, "EOF");

            StringWriter file = new StringWriter(CultureInfo.InvariantCulture);
            DxfOut header = new DxfOut(file, release);
            header.Add(0, "SECTION");
            header.Add(2, "HEADER");
            header.Add(9, "$ACADVER");
            header.Add(1, version);
            header.Add(9, "$HANDSEED");
            header.Add(5, doc.NewId().ToString("X"));
            if (release <= 1009)
            {
                header.Add(9, "$HANDLING");
                header.Add(70, 1);
            }
            if (release < 1021)
            {
                header.Add(9, "$DWGCODEPAGE");
                header.Add(3, "ANSI_1252");
            }
            header.Add(0, "ENDSEC");
            file.Write(body.ToString());
            return (release >= 1021 ? new UTF8Encoding(false) : Encoding.ASCII).GetBytes(file.ToString());
        }

        private static void Table<T>(DxfOut o, string name, string recordClass, IEnumerable<T> items, Action<T> record) where T : DxfObject
        {
            List<T> list = items.ToList();
            o.Add(0, "TABLE");
            o.Add(2, name);
            o.Add(5, (list.Count > 0 ? list[0].Doc.NewId() : 0).ToString("X"));
            o.Sub("AcDbSymbolTable");
            o.Add(70, list.Count);
            foreach (T item in list)
            {
                o.Add(0, name);
                o.Add(5, item.ObjectID.ToString("X"));
                o.Sub("AcDbSymbolTableRecord");
                o.Sub(recordClass);
                record(item);
            }
            o.Add(0, "ENDTAB");
        }

        /// <summary>Reads an ASCII DXF file into an empty document.</summary>
        internal static void Read(DxfDocument doc, byte[] data)
        {
            string start = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 22));
            // Binary DXF is refused here, unlike TeighaX, which reads binary DXF files as well as
            // ASCII ones.
            if (start.StartsWith("AutoCAD Binary DXF", StringComparison.Ordinal))
                throw DxfApplication.Fail("Binary DXF files are not supported.");
            // Drawings that start with a DWG version string are rejected in this stub, whereas
            // TeighaX opens DWG files directly.
            if (start.StartsWith("AC10", StringComparison.Ordinal) || start.StartsWith("AC1.", StringComparison.Ordinal))
                throw DxfApplication.Fail("DWG files are not supported: this engine reads DXF only.");
            string text = Encoding.GetEncoding(28591).GetString(data);
            Match version = Regex.Match(text, @"\$ACADVER\s*\r?\n\s*1\s*\r?\n\s*(AC\d{4})");
            if (version.Success && string.CompareOrdinal(version.Groups[1].Value, "AC1021") >= 0)
                text = Encoding.UTF8.GetString(data);
            text = Regex.Replace(text, @"\\U\+([0-9A-Fa-f]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            int found = version.Success ? Array.IndexOf(versions, version.Groups[1].Value) : -1;
            doc.Format = found >= 0 ? types[found] : version.Success && string.CompareOrdinal(version.Groups[1].Value, "AC1027") > 0 ? AcSaveAsType.ac2013_dxf : AcSaveAsType.acR12_dxf;

            DxfIn r = new DxfIn(text);
            if (!r.Next() || r.Code != 0)
                throw DxfApplication.Fail("Not a DXF file.");
            r.Back();
            while (r.Next())
            {
                if (r.Code != 0 || r.Value != "SECTION")
                {
                    if (r.Code == 0 && r.Value == "EOF")
                        break;
                    continue;
                }
                r.Next();
                switch (r.Value)
                {
                    case "HEADER": ReadHeader(doc, r); break;
                    case "TABLES": ReadTables(doc, r); break;
                    case "BLOCKS": ReadBlocks(doc, r); break;
                    case "ENTITIES": ReadEntities(doc, r, doc.Model, "ENDSEC"); break;
                }
            }
        }

        private static void ReadHeader(DxfDocument doc, DxfIn r)
        {
            string name = null;
            while (r.Next() && r.Code != 0)
            {
                if (r.Code == 9)
                    name = r.Value.Trim();
                else if (name != null && !doc.Header.ContainsKey(name))
                    doc.Header[name] = r.Value.Trim();
            }
        }

        private static void ReadTables(DxfDocument doc, DxfIn r)
        {
            while (r.Next())
            {
                if (r.Code != 0)
                    continue;
                string kind = r.Value;
                if (kind == "ENDSEC")
                    return;
                List<KeyValuePair<int, string>> record = DxfIn.Record(r);
                Dictionary<int, string> codes = new Dictionary<int, string>();
                record.ForEach(p => { if (!codes.ContainsKey(p.Key)) codes[p.Key] = p.Value; });
                string name;
                if (kind == "TABLE" || !codes.TryGetValue(2, out name))
                    continue;
                switch (kind)
                {
                    case "LAYER":
                        DxfLayer layer = doc.LayerTable.Get(name);
                        string value;
                        if (codes.TryGetValue(62, out value)) layer.Aci = Math.Abs(DxfEntity.Int(value));
                        if (codes.TryGetValue(420, out value)) layer.Rgb = DxfEntity.Int(value) & 0xFFFFFF;
                        if (codes.TryGetValue(6, out value)) layer.LineType = value;
                        break;
                    case "LTYPE":
                        DxfLineType lineType = doc.LineTypeTable.Find(name) ?? (DxfLineType)doc.LineTypeTable.Add(name);
                        lineType.Description = codes.ContainsKey(3) ? codes[3] : string.Empty;
                        lineType.PatternLength = codes.ContainsKey(40) ? DxfEntity.Num(codes[40]) : 0;
                        lineType.Dashes = record.Where(p => p.Key == 49).Select(p => DxfEntity.Num(p.Value)).ToArray();
                        break;
                    case "DIMSTYLE":
                        doc.DimStyles[name] = codes;
                        break;
                    case "BLOCK_RECORD":
                        if (codes.ContainsKey(5))
                            doc.BlockRecords[codes[5].Trim()] = name;
                        break;
                }
            }
        }

        private static void ReadBlocks(DxfDocument doc, DxfIn r)
        {
            while (r.Next())
            {
                if (r.Code != 0)
                    continue;
                if (r.Value == "ENDSEC")
                    return;
                if (r.Value != "BLOCK")
                    continue;
                string name = null;
                double[] origin = new double[3];
                foreach (KeyValuePair<int, string> pair in DxfIn.Record(r))
                    if (pair.Key == 2)
                        name = pair.Value;
                    else
                        DxfEntity.Pt(origin, pair.Key, 10, pair.Value);
                DxfBlock block = name == null ? null : doc.BlockTable.Find(name) ?? doc.BlockTable.AddBlock(name, origin);
                ReadEntities(doc, r, block, "ENDBLK");
            }
        }

        /// <summary>
        /// Reads entities up to the end record (ENDBLK or ENDSEC) into the block; entities marked
        /// as paper space (67) go to paper space.
        /// </summary>
        private static void ReadEntities(DxfDocument doc, DxfIn r, DxfBlock block, string end)
        {
            while (r.Next())
            {
                if (r.Code != 0)
                    continue;
                string kind = r.Value;
                if (kind == end || kind == "ENDSEC")
                {
                    if (kind != end)
                        r.Back();
                    else
                        DxfIn.Record(r);
                    return;
                }
                List<KeyValuePair<int, string>> record = DxfIn.Record(r);
                DxfEntity entity = Create(doc, kind, record);
                if (entity == null)
                    continue;
                bool paper = false;
                foreach (KeyValuePair<int, string> pair in record)
                    if (pair.Key == 67)
                        paper = DxfEntity.Int(pair.Value) == 1;
                    else if (!entity.ReadCommon(pair.Key, pair.Value))
                        entity.Read(pair.Key, pair.Value);
                entity.ReadTail(r);
                if (block != null && entity.AfterRead())
                    (paper && block == doc.Model ? doc.Paper : block).Append(entity);
            }
        }

        /// <summary>
        /// A new entity of a DXF type; null for types not read. A dimension's type comes from its
        /// code 70 (0 rotated, 1 aligned).
        /// </summary>
        private static DxfEntity Create(DxfDocument doc, string kind, List<KeyValuePair<int, string>> record)
        {
            // Only the listed entity types become objects, and every other record is dropped when
            // reading; TeighaX loads the other entity types of a drawing too, for example hatches
            // and attribute definitions.
            switch (kind)
            {
                case "LINE": return new DxfLine(doc);
                case "POINT": return new DxfPoint(doc);
                case "POLYLINE": return new DxfPolyline(doc);
                case "LWPOLYLINE": return new DxfLWPolyline(doc);
                case "CIRCLE": return new DxfCircle(doc);
                case "ARC": return new DxfArc(doc);
                case "ELLIPSE": return new DxfEllipse(doc);
                case "TEXT": return new DxfText(doc);
                case "MTEXT": return new DxfMText(doc);
                case "SOLID": return new DxfSolid(doc);
                case "SPLINE": return new DxfSpline(doc);
                case "INSERT": return new DxfInsert(doc);
                case "DIMENSION":
                    int type = record.Where(p => p.Key == 70).Select(p => DxfEntity.Int(p.Value) & 7).FirstOrDefault();
                    // Dimensions other than rotated and aligned give null and are dropped in this
                    // stub, while TeighaX also reads angular, radial, diametric and ordinate
                    // dimensions.
                    return type == 0 ? new DxfDimRotated(doc) : type == 1 ? (DxfEntity)new DxfDimAligned(doc) : null;
                default: return null;
            }
        }
    }
}
