// Stand-in for the TeighaX COM server (the drawing file engine behind the interfaces of
// TeighaX): host application, application, documents, layers, line types, blocks, colours
// and the bag filer, as managed classes. There is no COM here, so QualenixHostAppClass and
// QualenixBagFilerClass are these classes (their COM declarations in 015 are left to TEIGHAX_COM
// builds). Drawings are read and written as ASCII DXF (DxfFile.cs); DWG and binary DXF fail as an
// unsupported format. Members no caller uses throw NotImplementedException (DxfUnused.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace TeighaX
{
    /// <summary>The engine's host object: creating it starts the application.</summary>
    public partial class QualenixHostAppClass : QualenixHostApp
    {
        private readonly DxfApplication application = new DxfApplication();

        public AcadApplication Application { get { return application; } }
    }

    /// <summary>
    /// Dumps an object as DXF group codes: ResType gets a short[] of codes, ResValue an object[]
    /// of values (a point is one double[3] under its first code, e.g. 13 for x, y, z).
    /// </summary>
    public partial class QualenixBagFilerClass : QualenixBagFiler
    {
        public void ObjectToBuffer(IAcadObject pObj, ref object ResType, ref object ResValue)
        {
            DxfEntity entity = pObj as DxfEntity;
            if (entity == null)
                throw DxfApplication.Fail("The object cannot be filed.");
            DxfOut bag = new DxfOut();
            entity.Write(bag);
            ResType = bag.Codes.ToArray();
            ResValue = bag.Values.ToArray();
        }
    }

    /// <summary>The drawing engine application: its documents and colour objects.</summary>
    internal partial class DxfApplication : AcadApplication
    {
        private readonly DxfDocuments documents;

        internal DxfApplication()
        {
            documents = new DxfDocuments(this);
        }

        public IAcadDocuments Documents { get { return documents; } }

        /// <summary>Only the colour object ("TeighaX.AcadAcCmColor") can be created.</summary>
        public object GetInterfaceObject(string ProgID)
        {
            if (string.Equals(ProgID, "TeighaX.AcadAcCmColor", StringComparison.OrdinalIgnoreCase))
                return new DxfColor();
            throw Fail("Problem in loading application: " + ProgID);
        }

        public void Quit()
        {
            documents.Close();
        }

        /// <summary>The error a COM call of the engine reports (E_FAIL with a message).</summary>
        internal static COMException Fail(string message)
        {
            return new COMException(message, unchecked((int)0x80004005));
        }
    }

    /// <summary>The open documents of the application.</summary>
    internal partial class DxfDocuments : IAcadDocuments
    {
        private readonly DxfApplication application;
        private readonly List<DxfDocument> open = new List<DxfDocument>();

        internal DxfDocuments(DxfApplication application)
        {
            this.application = application;
        }

        public AcadApplication Application { get { return application; } }

        /// <summary>A new, empty drawing; a template name is not supported and is ignored.</summary>
        public AcadDocument Add(object TemplateName)
        {
            DxfDocument doc = new DxfDocument(this);
            open.Add(doc);
            return doc;
        }

        /// <summary>
        /// Reads an ASCII DXF file. DWG and binary DXF are not supported and fail, as does a file
        /// that is not DXF. ReadOnly and Password change nothing here.
        /// </summary>
        public AcadDocument Open(string Name, object ReadOnly, object Password)
        {
            if (!File.Exists(Name))
                throw DxfApplication.Fail("File not found: " + Name);
            DxfDocument doc = new DxfDocument(this);
            DxfFile.Read(doc, File.ReadAllBytes(Name));
            doc.FullName = Name;
            open.Add(doc);
            return doc;
        }

        public void Close()
        {
            foreach (DxfDocument doc in open.ToArray())
                doc.Close(null, null);
        }

        internal void Remove(DxfDocument doc)
        {
            open.Remove(doc);
        }
    }

    /// <summary>
    /// An open drawing: layers, line types and blocks (model space and paper space among them).
    /// The document is its own database.
    /// </summary>
    internal partial class DxfDocument : AcadDocument
    {
        private readonly DxfDocuments documents;
        private int lastId;
        internal readonly DxfLayers LayerTable;
        internal readonly DxfLineTypes LineTypeTable;
        internal readonly DxfBlocks BlockTable;
        internal readonly DxfBlock Model;
        internal readonly DxfBlock Paper;
        /// <summary>Header variables of a read file ($DIMASZ, ...), first value of each.</summary>
        internal readonly Dictionary<string, string> Header = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Dimension styles of a read file: name to their group codes and values.</summary>
        internal readonly Dictionary<string, Dictionary<int, string>> DimStyles = new Dictionary<string, Dictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Block record handles of a read file to block names (dimension arrowheads).</summary>
        internal readonly Dictionary<string, string> BlockRecords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal AcSaveAsType Format = AcSaveAsType.ac2000_dxf;
        internal string FullName;

        internal DxfDocument(DxfDocuments documents)
        {
            this.documents = documents;
            LayerTable = new DxfLayers(this);
            LineTypeTable = new DxfLineTypes(this);
            BlockTable = new DxfBlocks(this);
            LayerTable.Add("0");
            LineTypeTable.Add("ByBlock");
            LineTypeTable.Add("ByLayer");
            LineTypeTable.Add("Continuous").Description = "Solid line";
            Model = BlockTable.AddBlock("*Model_Space", new double[3]);
            Paper = BlockTable.AddBlock("*Paper_Space", new double[3]);
        }

        internal int NewId()
        {
            return ++lastId;
        }

        public IAcadDatabase Database { get { return this; } }
        public IAcadBlock ModelSpace { get { return Model; } }
        public IAcadBlocks Blocks { get { return BlockTable; } }
        public IAcadLayers Layers { get { return LayerTable; } }
        public IAcadLineTypes Linetypes { get { return LineTypeTable; } }

        /// <summary>
        /// Writes the drawing as ASCII DXF of the release SaveAsType names (a boxed AcSaveAsType;
        /// missing keeps the current format). DWG and template formats are not supported.
        /// </summary>
        public void SaveAs(string FullFileName, object SaveAsType, object vSecurityParams)
        {
            AcSaveAsType type = SaveAsType is AcSaveAsType || SaveAsType is int ? (AcSaveAsType)(int)SaveAsType : Format;
            string version = DxfFile.Version(type);
            if (version == null)
                throw DxfApplication.Fail("Unsupported file format " + type + ": this engine writes DXF only.");
            File.WriteAllBytes(FullFileName, DxfFile.Write(this, version));
            Format = type;
            FullName = FullFileName;
        }

        /// <summary>Closes the drawing without saving it.</summary>
        public void Close(object SaveChanges, object FileName)
        {
            documents.Remove(this);
        }
    }

    /// <summary>Base of the named table entries and tables: an object id of the document.</summary>
    internal abstract partial class DxfObject : IAcadObject
    {
        internal readonly DxfDocument Doc;

        protected DxfObject(DxfDocument doc)
        {
            Doc = doc;
            ObjectID = doc.NewId();
        }

        public int ObjectID { get; private set; }
    }

    /// <summary>A table of named records; names compare without case.</summary>
    internal abstract partial class DxfTable<T> : DxfObject, IEnumerable where T : DxfObject
    {
        internal readonly List<T> Items = new List<T>();

        protected DxfTable(DxfDocument doc) : base(doc) { }

        internal abstract string NameOf(T item);

        internal T Find(string name)
        {
            return Items.Find(item => string.Equals(NameOf(item), name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return Items.ToArray().GetEnumerator();
        }
    }

    internal partial class DxfLayers : DxfTable<DxfLayer>, IAcadLayers
    {
        internal DxfLayers(DxfDocument doc) : base(doc) { }

        internal override string NameOf(DxfLayer item) { return item.Name; }

        /// <summary>Adds a layer, or returns the one of that name.</summary>
        public IAcadLayer Add(string Name)
        {
            return Get(Name);
        }

        internal DxfLayer Get(string name)
        {
            DxfLayer layer = Find(name);
            if (layer == null)
                Items.Add(layer = new DxfLayer(Doc, name));
            return layer;
        }
    }

    /// <summary>A layer: colour index 7 (white) and continuous lines unless a file says else.</summary>
    internal partial class DxfLayer : DxfObject, IAcadLayer
    {
        internal int Aci = 7;
        internal int? Rgb;
        internal string LineType = "Continuous";

        internal DxfLayer(DxfDocument doc, string name) : base(doc)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    internal partial class DxfLineTypes : DxfTable<DxfLineType>, IAcadLineTypes
    {
        internal DxfLineTypes(DxfDocument doc) : base(doc) { }

        internal override string NameOf(DxfLineType item) { return item.Name; }

        /// <summary>Adds a line type without dashes; a name already used fails.</summary>
        public IAcadLineType Add(string Name)
        {
            if (Find(Name) != null)
                throw DxfApplication.Fail("Duplicate record name: " + Name);
            DxfLineType lineType = new DxfLineType(Doc, Name);
            Items.Add(lineType);
            return lineType;
        }
    }

    /// <summary>A line type and its dash pattern (positive dash, negative gap, 0 dot).</summary>
    internal partial class DxfLineType : DxfObject, IQualenixLineType
    {
        internal double[] Dashes = new double[0];

        internal DxfLineType(DxfDocument doc, string name) : base(doc)
        {
            Name = name;
            Description = string.Empty;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public double PatternLength { get; set; }

        public int NumDashes
        {
            get { return Dashes.Length; }
            set { Array.Resize(ref Dashes, value); }
        }

        public void set_DashLengthAt(int Index, double pVal)
        {
            if (Index < 0 || Index >= Dashes.Length)
                throw DxfApplication.Fail("Dash index out of range: " + Index);
            Dashes[Index] = pVal;
        }
    }

    internal partial class DxfBlocks : DxfTable<DxfBlock>, IAcadBlocks
    {
        internal DxfBlocks(DxfDocument doc) : base(doc) { }

        internal override string NameOf(DxfBlock item) { return item.Name; }

        /// <summary>Adds an empty block with its base point; a name already used fails.</summary>
        public IAcadBlock Add(object InsertionPoint, string Name)
        {
            if (Find(Name) != null)
                throw DxfApplication.Fail("Duplicate record name: " + Name);
            return AddBlock(Name, DxfEntity.Point(InsertionPoint));
        }

        internal DxfBlock AddBlock(string name, double[] origin)
        {
            DxfBlock block = new DxfBlock(Doc, name, origin);
            Items.Add(block);
            return block;
        }
    }

    /// <summary>A block definition: base point and entities in drawing order.</summary>
    internal partial class DxfBlock : DxfObject, IAcadBlock
    {
        internal readonly List<DxfEntity> Entities = new List<DxfEntity>();
        private double[] origin;

        internal DxfBlock(DxfDocument doc, string name, double[] origin) : base(doc)
        {
            Name = name;
            this.origin = origin;
        }

        public string Name { get; set; }
        public int Count { get { return Entities.Count; } }

        public object Origin
        {
            get { return origin.Clone(); }
            set { origin = DxfEntity.Point(value); }
        }

        public IEnumerator GetEnumerator()
        {
            return Entities.ToArray().GetEnumerator();
        }

        internal T Append<T>(T entity) where T : DxfEntity
        {
            entity.Block = this;
            Entities.Add(entity);
            return entity;
        }

        public IAcadLine AddLine(object StartPoint, object EndPoint)
        {
            return Append(new DxfLine(Doc) { StartPoint = StartPoint, EndPoint = EndPoint });
        }

        public IAcadPoint AddPoint(object Point)
        {
            return Append(new DxfPoint(Doc) { Coordinates = Point });
        }

        public IAcadPolyline AddPolyline(object VerticesList)
        {
            return Append(new DxfPolyline(Doc) { Coordinates = VerticesList });
        }

        public IAcadMText AddMText(object InsertionPoint, double Width, string Text)
        {
            return Append(new DxfMText(Doc) { InsertionPoint = InsertionPoint, Width = Width, TextString = Text });
        }

        /// <summary>PatternType 1 is a predefined pattern such as LINE, NET, DOTS or SOLID.</summary>
        public IAcadHatch AddHatch(int PatternType, string PatternName, bool Associativity, object HatchObjectType)
        {
            return Append(new DxfHatch(Doc) { PatternName = PatternName, Associative = Associativity });
        }

        /// <summary>Inserts a block of the drawing; Rotation is in radians.</summary>
        public IAcadBlockReference InsertBlock(object InsertionPoint, string Name, double Xscale, double Yscale, double Zscale, double Rotation, object Password)
        {
            DxfBlock block = Doc.BlockTable.Find(Name);
            if (block == null)
                throw DxfApplication.Fail("Block not found: " + Name);
            return Append(new DxfInsert(Doc)
            {
                Name = block.Name, InsertionPoint = InsertionPoint, XScaleFactor = Xscale, YScaleFactor = Yscale,
                ZScaleFactor = Zscale, Rotation = Rotation
            });
        }
    }

    /// <summary>
    /// A colour: by layer, by block, a colour index (ACI) or RGB. Red, Green and Blue give the
    /// RGB value, for an index the one of the standard palette.
    /// </summary>
    internal partial class DxfColor : IAcadAcCmColor
    {
        internal int Aci = 256;
        internal int Rgb = 0xFFFFFF;

        public AcColorMethod ColorMethod { get; set; } = AcColorMethod.acColorMethodByLayer;

        public void SetRGB(int Red, int Green, int Blue)
        {
            ColorMethod = AcColorMethod.acColorMethodByRGB;
            Rgb = (Red & 0xFF) << 16 | (Green & 0xFF) << 8 | (Blue & 0xFF);
        }

        public int Red { get { return Rgb >> 16 & 0xFF; } }
        public int Green { get { return Rgb >> 8 & 0xFF; } }
        public int Blue { get { return Rgb & 0xFF; } }

        /// <summary>
        /// RGB of a colour index: 1-7 are red, yellow, green, cyan, blue, magenta and white, 8
        /// and 9 greys, 10-249 24 hues in steps of 15 degrees with five shades each in full and
        /// half saturation, 250-255 greys from dark to white.
        /// </summary>
        internal static int AciToRgb(int aci)
        {
            int[] basic = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
            aci = Math.Abs(aci);
            if (aci < 10)
                return basic[aci];
            if (aci >= 250)
            {
                int grey = 51 + (Math.Min(aci, 255) - 250) * 204 / 5;
                return grey << 16 | grey << 8 | grey;
            }
            double hue = (aci / 10 - 1) * 15.0, value = new[] { 1.0, 0.65, 0.5, 0.3, 0.15 }[aci % 10 / 2];
            double saturation = aci % 2 == 0 ? 1.0 : 0.5;
            Func<double, int> channel = n =>
            {
                double k = (n + hue / 60.0) % 6.0;
                return (int)Math.Round(255 * value * (1 - saturation * Math.Max(0, Math.Min(Math.Min(k, 4 - k), 1))));
            };
            return channel(5) << 16 | channel(3) << 8 | channel(1);
        }
    }
}
