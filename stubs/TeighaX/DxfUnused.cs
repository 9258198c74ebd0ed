// Stand-in for the TeighaX COM server: the interface members no caller uses. Implementing an
// interface forces them; each throws NotImplementedException. Generated from the interfaces.
using System;
using System.Collections;

namespace TeighaX
{
    partial class QualenixHostAppClass
    {
        /// <summary>
        /// This stub throws NotImplementedException, unlike the ActiveX automation API it imitates,
        /// where the call shows a file dialog and returns the chosen name through the ref
        /// arguments.
        /// </summary>
        public void BrowseForOpenFileName(string rootFolder, string fileFilter, ref bool bOk, ref string FileName) => throw new NotImplementedException();
        public void AuditDatabase(AcadDocument pDoc, bool bFixErrors) => throw new NotImplementedException();
        public void OriginalFileType(AcadDocument pDoc, ref object FileType) => throw new NotImplementedException();
        /// <summary>
        /// Recover always throws in this stub, while the real automation API opens and repairs the
        /// named drawing and returns it as a document.
        /// </summary>
        public AcadDocument Recover(string FileName, object Password) => throw new NotImplementedException();
        public void PageObjects(AcadDocument doc) => throw new NotImplementedException();
    }

    partial class QualenixBagFilerClass
    {
        public void BufferToObject(IAcadObject pObj, object ResType, object ResValue) => throw new NotImplementedException();
    }

    partial class DxfApplication
    {
        public object ListArx() => throw new NotImplementedException();
        public void LoadArx(string Name) => throw new NotImplementedException();
        public void UnloadArx(string Name) => throw new NotImplementedException();
        /// <summary>
        /// Update throws here instead of refreshing the application window as the real API does.
        /// </summary>
        public void Update() => throw new NotImplementedException();
        public void Zoom(int Type, ref object vParams) => throw new NotImplementedException();
        public void LoadDVB(string Name) => throw new NotImplementedException();
        public void UnloadDVB(string Name) => throw new NotImplementedException();
        public void Eval(string Expression) => throw new NotImplementedException();
        public void RunMacro(string MacroPath) => throw new NotImplementedException();
        /// <summary>
        /// Every zoom member of this class throws NotImplementedException, whereas the real API
        /// changes the active viewport's view (ZoomExtents fits it to the drawing extents).
        /// </summary>
        public void ZoomExtents() => throw new NotImplementedException();
        public void ZoomAll() => throw new NotImplementedException();
        public void ZoomCenter(object Center, double Magnify) => throw new NotImplementedException();
        public void ZoomScaled(double scale, AcZoomScaleType ScaleType) => throw new NotImplementedException();
        public void ZoomWindow(object LowerLeft, object UpperRight) => throw new NotImplementedException();
        public void ZoomPickWindow() => throw new NotImplementedException();
        public object GetAcadState() => throw new NotImplementedException();
        public void ZoomPrevious() => throw new NotImplementedException();
    }

    partial class DxfDocument
    {
        public object CopyObjects(object Objects, object Owner, ref object IdPairs) => throw new NotImplementedException();
        /// <summary>
        /// HandleToObject throws in this stub, unlike the real API, which returns the database
        /// object that has the given handle string.
        /// </summary>
        public object HandleToObject(string Handle) => throw new NotImplementedException();
        public object ObjectIdToObject(int ObjectID) => throw new NotImplementedException();
    }

    partial class DxfObject
    {
        /// <summary>
        /// Every member of this class throws NotImplementedException on get, set or call. The real
        /// API answers each one: Handle gives the object's handle string, ObjectName its class name
        /// and OwnerID its owner's id.
        /// </summary>
        public object Document { get => throw new NotImplementedException(); }
        public int OwnerID { get => throw new NotImplementedException(); }
        public bool HasExtensionDictionary { get => throw new NotImplementedException(); }
        public IAcadDatabase Database { get => throw new NotImplementedException(); }
        public object Application { get => throw new NotImplementedException(); }
        public string ObjectName { get => throw new NotImplementedException(); }
        public string Handle { get => throw new NotImplementedException(); }
        public void GetXData(string AppName, out object XDataType, out object XDataValue) => throw new NotImplementedException();
        public void SetXData(object XDataType, object XDataValue) => throw new NotImplementedException();
        /// <summary>
        /// Delete and Erase throw here, while the real API removes the object from its database.
        /// </summary>
        public void Delete() => throw new NotImplementedException();
        public IAcadDictionary GetExtensionDictionary() => throw new NotImplementedException();
        public void Erase() => throw new NotImplementedException();
    }

    partial class DxfColor
    {
        /// <summary>
        /// ColorIndex and EntityColor throw on both get and set in this stub, unlike the real color
        /// object, which stores and returns the value.
        /// </summary>
        public AcColor ColorIndex { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string BookName { get => throw new NotImplementedException(); }
        public string ColorName { get => throw new NotImplementedException(); }
        public int EntityColor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public void SetNames(string ColorName, string BookName) => throw new NotImplementedException();
        public void Delete() => throw new NotImplementedException();
        public void SetColorBookColor(string BookName, string ColorName) => throw new NotImplementedException();
    }

    partial class DxfEntity
    {
        public int EntityType { get => throw new NotImplementedException(); }
        public string EntityName { get => throw new NotImplementedException(); }
        public string Material { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public IAcadHyperlinks Hyperlinks { get => throw new NotImplementedException(); }
        public string PlotStyleName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object ArrayPolar(int NumberOfObjects, double AngleToFill, object CenterPoint) => throw new NotImplementedException();
        public object ArrayRectangular(int NumberOfRows, int NumberOfColumns, int NumberOfLevels, double DistBetweenRows, double DistBetweenCols, double DistBetweenLevels) => throw new NotImplementedException();
        public void Highlight(bool HighlightFlag) => throw new NotImplementedException();
        public object Copy() => throw new NotImplementedException();
        public void Move(object FromPoint, object ToPoint) => throw new NotImplementedException();
        public void Rotate(object BasePoint, double RotationAngle) => throw new NotImplementedException();
        public void Rotate3D(object Point1, object Point2, double RotationAngle) => throw new NotImplementedException();
        public object Mirror(object Point1, object Point2) => throw new NotImplementedException();
        public object Mirror3D(object Point1, object Point2, object point3) => throw new NotImplementedException();
        public void ScaleEntity(object BasePoint, double ScaleFactor) => throw new NotImplementedException();
        public void TransformBy(object TransformationMatrix) => throw new NotImplementedException();
        public void Update() => throw new NotImplementedException();
        /// <summary>
        /// GetBoundingBox throws in this stub rather than filling MinPoint and MaxPoint with the
        /// entity's extent corners as the real API does.
        /// </summary>
        public void GetBoundingBox(out object MinPoint, out object MaxPoint) => throw new NotImplementedException();
        /// <summary>
        /// IntersectWith throws in this stub, while the real API returns the intersection points
        /// with the other object as an array of coordinates.
        /// </summary>
        public object IntersectWith(object IntersectObject, AcExtendOption option) => throw new NotImplementedException();
    }

    partial class DxfLayer
    {
        public string Material { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool Used { get => throw new NotImplementedException(); }
        public string Description { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcLineWeight Lineweight { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string PlotStyleName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ViewportDefault { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool Plottable { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// The layer flags (Lock, LayerOn, Freeze, Plottable) throw on get and set in this stub,
        /// unlike the real layer, where they read and change its state.
        /// </summary>
        public bool Lock { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string Linetype { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool LayerOn { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool Freeze { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public IAcadAcCmColor TrueColor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcColor color { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }

    partial class DxfLine
    {
        public double Angle { get => throw new NotImplementedException(); }
        /// <summary>
        /// Length, Angle and Delta throw here, while the real line object computes them from its
        /// start and end points.
        /// </summary>
        public double Length { get => throw new NotImplementedException(); }
        public object Delta { get => throw new NotImplementedException(); }
        public double Thickness { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Offset(double Distance) => throw new NotImplementedException();
    }

    partial class DxfPoint
    {
        public double Thickness { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }

    partial class DxfPolyline
    {
        public double Length { get => throw new NotImplementedException(); }
        /// <summary>
        /// The vertex indexer throws on get and set in this stub, unlike the real API, where it
        /// reads or replaces the coordinate at Index.
        /// </summary>
        public object this[int Index] { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Area { get => throw new NotImplementedException(); }
        public bool LinetypeGeneration { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcPolylineType Type { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Elevation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ConstantWidth { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Thickness { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// AppendVertex throws here instead of adding a vertex to the end as the real polyline
        /// does.
        /// </summary>
        public void AppendVertex(object vertex) => throw new NotImplementedException();
        public object Explode() => throw new NotImplementedException();
        public double GetBulge(int Index) => throw new NotImplementedException();
        public void SetBulge(int Index, double bulge) => throw new NotImplementedException();
        public void GetWidth(int Index, out double StartWidth, ref double EndWidth) => throw new NotImplementedException();
        public void SetWidth(int Index, double StartWidth, double EndWidth) => throw new NotImplementedException();
        public object Offset(double Distance) => throw new NotImplementedException();
    }

    partial class DxfLWPolyline
    {
        public double Length { get => throw new NotImplementedException(); }
        public bool LinetypeGeneration { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object this[int Index] { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Area { get => throw new NotImplementedException(); }
        public double Elevation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ConstantWidth { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Thickness { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// AddVertex throws in this stub, unlike the real lightweight polyline, which inserts the
        /// vertex before position Index.
        /// </summary>
        public void AddVertex(int Index, object vertex) => throw new NotImplementedException();
        public object Explode() => throw new NotImplementedException();
        public double GetBulge(int Index) => throw new NotImplementedException();
        public void SetBulge(int Index, double bulge) => throw new NotImplementedException();
        public void GetWidth(int Index, out double StartWidth, out double EndWidth) => throw new NotImplementedException();
        public void SetWidth(int Index, double StartWidth, double EndWidth) => throw new NotImplementedException();
        public object Offset(double Distance) => throw new NotImplementedException();
    }

    partial class DxfEllipse
    {
        /// <summary>
        /// Area throws in this stub, while the real ellipse object computes and returns its
        /// enclosed area.
        /// </summary>
        public double Area { get => throw new NotImplementedException(); }
        public object MinorAxis { get => throw new NotImplementedException(); }
        public object MajorAxis { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double EndParameter { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double StartParameter { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double RadiusRatio { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Offset(double Distance) => throw new NotImplementedException();
    }

    partial class DxfText
    {
        public bool UpsideDown { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcHorizontalAlignment HorizontalAlignment { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public int TextGenerationFlag { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcVerticalAlignment VerticalAlignment { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Thickness { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ObliqueAngle { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool Backward { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string StyleName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string FieldCode() => throw new NotImplementedException();
    }

    partial class DxfSolid
    {
        public object this[int Index] { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Thickness { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }

    partial class DxfSpline
    {
        public object Weights { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Knots { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Area { get => throw new NotImplementedException(); }
        public double FitTolerance { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object EndTangent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object StartTangent { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool IsPeriodic { get => throw new NotImplementedException(); }
        public bool IsRational { get => throw new NotImplementedException(); }
        public bool IsPlanar { get => throw new NotImplementedException(); }
        public int Degree { get => throw new NotImplementedException(); }
        public object FitPoints { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public int NumberOfFitPoints { get => throw new NotImplementedException(); }
        /// <summary>
        /// NumberOfControlPoints and the control and fit point accessors throw here, unlike the
        /// real spline object, which reports and edits its defining points.
        /// </summary>
        public int NumberOfControlPoints { get => throw new NotImplementedException(); }
        public void SetControlPoint(int Index, object controlPoint) => throw new NotImplementedException();
        public object GetControlPoint(int Index) => throw new NotImplementedException();
        public void SetFitPoint(int Index, object fitPoint) => throw new NotImplementedException();
        public object GetFitPoint(int Index) => throw new NotImplementedException();
        public void SetWeight(int Index, double weight) => throw new NotImplementedException();
        public double GetWeight(int Index) => throw new NotImplementedException();
        public void AddFitPoint(int Index, object fitPoint) => throw new NotImplementedException();
        public void DeleteFitPoint(int Index) => throw new NotImplementedException();
        public void ElevateOrder(int Order) => throw new NotImplementedException();
        public object Offset(double Distance) => throw new NotImplementedException();
        public void PurgeFitData() => throw new NotImplementedException();
        public void Reverse() => throw new NotImplementedException();
    }

    partial class DxfInsert
    {
        public double InsUnitsFactor { get => throw new NotImplementedException(); }
        public string InsUnits { get => throw new NotImplementedException(); }
        public double ZEffectiveScaleFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double YEffectiveScaleFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double XEffectiveScaleFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool IsDynamicBlock { get => throw new NotImplementedException(); }
        public string EffectiveName { get => throw new NotImplementedException(); }
        public bool HasAttributes { get => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Explode() => throw new NotImplementedException();
        /// <summary>
        /// GetAttributes throws in this stub, while the real block reference returns an array of
        /// its attribute references.
        /// </summary>
        public object GetAttributes() => throw new NotImplementedException();
        public object GetConstantAttributes() => throw new NotImplementedException();
        public object GetDynamicBlockProperties() => throw new NotImplementedException();
        public void ResetBlock() => throw new NotImplementedException();
        public void ConvertToAnonymousBlock() => throw new NotImplementedException();
        public void ConvertToStaticBlock(string newBlockName) => throw new NotImplementedException();
    }

    partial class DxfHatch
    {
        public object Origin { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Area { get => throw new NotImplementedException(); }
        public AcHatchObjectType HatchObjectType { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string GradientName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool GradientCentered { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double GradientAngle { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public IAcadAcCmColor GradientColor2 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public IAcadAcCmColor GradientColor1 { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcHatchStyle HatchStyle { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AssociativeHatch { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Elevation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool PatternDouble { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcISOPenWidth ISOPenWidth { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double PatternSpace { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcPatternType PatternType { get => throw new NotImplementedException(); }
        /// <summary>
        /// NumberOfLoops throws here, unlike the real hatch, which returns how many boundary loops
        /// it holds.
        /// </summary>
        public int NumberOfLoops { get => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public void SetPattern(int PatternType, string PatternName) => throw new NotImplementedException();
        public void InsertLoopAt(int Index, AcLoopType LoopType, object ObjectArray) => throw new NotImplementedException();
        public void GetLoopAt(int Index, out object ObjectArray) => throw new NotImplementedException();
        public void Evaluate() => throw new NotImplementedException();
    }

    partial class DxfDimension
    {
        public ACAD_COLOR TextFillColor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool TextFill { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ToleranceSuppressTrailingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ToleranceSuppressLeadingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool SuppressTrailingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool SuppressLeadingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string TextStyle { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ToleranceUpperLimit { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimToleranceJustify ToleranceJustification { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimToleranceMethod ToleranceDisplay { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimTextMovement TextMovement { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ToleranceLowerLimit { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ToleranceHeightScale { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimPrecision TolerancePrecision { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimVerticalJustification VerticalTextPosition { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string TextSuffix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string TextPrefix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double TextGap { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DecimalSeparator { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ACAD_COLOR TextColor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string StyleName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string TextOverride { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double TextRotation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object TextPosition { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Rotation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Normal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }

    partial class DxfLayers
    {
        /// <summary>
        /// Count throws in this stub, while the real collection returns the number of layers.
        /// </summary>
        public int Count { get => throw new NotImplementedException(); }
        /// <summary>
        /// Item throws in this stub rather than returning the layer found by index or name as the
        /// real collection does.
        /// </summary>
        public IAcadLayer Item(object Index) => throw new NotImplementedException();
        public void GenerateUsageData() => throw new NotImplementedException();
    }

    partial class DxfLineTypes
    {
        public int Count { get => throw new NotImplementedException(); }
        public IAcadLineType Item(object Index) => throw new NotImplementedException();
        public void Load(string Name, string FileName) => throw new NotImplementedException();
    }

    partial class DxfBlocks
    {
        public int Count { get => throw new NotImplementedException(); }
        public IAcadBlock Item(object Index) => throw new NotImplementedException();
    }

    partial class DxfCircle
    {
        public double Thickness { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Area { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Circumference { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double Diameter { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object Offset(double Distance) => throw new NotImplementedException();
    }

    partial class DxfArc
    {
        public double Area { get => throw new NotImplementedException(); }
        public double Thickness { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ArcLength { get => throw new NotImplementedException(); }
        public double TotalAngle { get => throw new NotImplementedException(); }
        public object Offset(double Distance) => throw new NotImplementedException();
    }

    partial class DxfDimRotated
    {
        public double AltSubUnitsFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string AltSubUnitsSuffix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double SubUnitsFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string SubUnitsSuffix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimConstrDesc { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimConstrValue { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimConstrExpression { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimConstrName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimConstrReference { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimConstrForm { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ExtLineFixedLen { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ExtLineFixedLenSuppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string ExtLine2Linetype { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string ExtLine1Linetype { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimensionLinetype { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string Arrowhead2Block { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string Arrowhead1Block { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// Measurement throws in this stub, unlike the real dimension object, which returns the
        /// measured distance.
        /// </summary>
        public double Measurement { get => throw new NotImplementedException(); }
        public AcDimArrowheadType Arrowhead2Type { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcLineWeight DimensionLineWeight { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ToleranceSuppressZeroInches { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ToleranceSuppressZeroFeet { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool SuppressZeroInches { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool SuppressZeroFeet { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltToleranceSuppressZeroInches { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltToleranceSuppressZeroFeet { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltToleranceSuppressTrailingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltToleranceSuppressLeadingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltSuppressZeroInches { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltSuppressZeroFeet { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltSuppressTrailingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltSuppressLeadingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool TextOutsideAlign { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ForceLineInside { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool TextInside { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool TextInsideAlign { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimLineInside { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ExtLine2Suppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ExtLine1Suppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimLine2Suppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimLine1Suppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double RoundDistance { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcLineWeight ExtensionLineWeight { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimLUnits UnitsFormat { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double LinearScaleFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimHorizontalJustification HorizontalTextPosition { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimFractionType FractionFormat { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimFit Fit { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimPrecision PrimaryUnitsPrecision { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ACAD_COLOR ExtensionLineColor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ACAD_COLOR DimensionLineColor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string AltTextSuffix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string AltTextPrefix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimUnits AltUnitsFormat { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimPrecision AltTolerancePrecision { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double AltRoundDistance { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double AltUnitsScale { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimPrecision AltUnitsPrecision { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltUnits { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }

    partial class DxfDimAligned
    {
        public double AltSubUnitsFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string AltSubUnitsSuffix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double SubUnitsFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string SubUnitsSuffix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimConstrDesc { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimConstrValue { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimConstrExpression { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimConstrName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimConstrReference { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimConstrForm { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double ExtLineFixedLen { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ExtLineFixedLenSuppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string ExtLine2Linetype { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string ExtLine1Linetype { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string DimensionLinetype { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string Arrowhead2Block { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string Arrowhead1Block { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// As in the rotated dimension, Measurement and every other member of this class throw
        /// NotImplementedException instead of reading or setting the dimension's properties.
        /// </summary>
        public double Measurement { get => throw new NotImplementedException(); }
        public AcDimArrowheadType Arrowhead2Type { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcLineWeight DimensionLineWeight { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ToleranceSuppressZeroInches { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ToleranceSuppressZeroFeet { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool SuppressZeroInches { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool SuppressZeroFeet { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltToleranceSuppressZeroInches { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltToleranceSuppressZeroFeet { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltToleranceSuppressTrailingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltToleranceSuppressLeadingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltSuppressZeroInches { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltSuppressZeroFeet { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltSuppressTrailingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltSuppressLeadingZeros { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool TextOutsideAlign { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ForceLineInside { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool TextInside { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool TextInsideAlign { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimLineInside { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ExtLine2Suppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool ExtLine1Suppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimLine2Suppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool DimLine1Suppress { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double RoundDistance { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcLineWeight ExtensionLineWeight { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimLUnits UnitsFormat { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double LinearScaleFactor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimHorizontalJustification HorizontalTextPosition { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimFractionType FractionFormat { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimFit Fit { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimPrecision PrimaryUnitsPrecision { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ACAD_COLOR ExtensionLineColor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ACAD_COLOR DimensionLineColor { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string AltTextSuffix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string AltTextPrefix { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimUnits AltUnitsFormat { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimPrecision AltTolerancePrecision { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double AltRoundDistance { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public double AltUnitsScale { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public AcDimPrecision AltUnitsPrecision { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AltUnits { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object ExtLine2Point { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public object ExtLine1Point { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    }
}
