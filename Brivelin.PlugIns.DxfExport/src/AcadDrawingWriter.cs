/*
 * Exports a list of 2D view objects to a DXF or DWG drawing through the TeighaX automation
 * interfaces. Write creates a new document, defines four dashed line types, then walks the objects
 * in order, switching to a layer named after each object's foil. WriteV2DObject dispatches each
 * object by type to lines, mesh blocks, hatched polylines, points or multiline text. The current
 * document and layer are held in fields that all the writing helpers share, so they only mean
 * something during a Write call. Scales, colours, text base height and file format come from
 * ExportData or BatchExportData, and ExportData wins when both are set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Xml;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using TeighaX;
using HatchStyle = System.Drawing.Drawing2D.HatchStyle;
using Vector2 = Brivelin.CyMath.Vector2;
using Vector3 = Brivelin.CyMath.Vector3;

namespace Brivelin.PlugIns.DxfExport
{
    public class AcadDrawingWriter : IGraphics2DWriter, IWriter
    {
        /// <summary>
        /// MText inline format codes. They are spliced into text strings by ModifySpecialCharacters
        /// to switch font, height, stacking and alignment for a run of characters.
        /// </summary>
        private const string MTextAlignment = "\\A";
        private const string MTextFont = "\\f";
        private const string MTextHeight = "\\H";
        private const string MTextStacking = "\\S";
        /// <summary>
        /// Line type names assigned to exported entities by GetLineType. AddLineTypes defines the
        /// four ISO names in each new document when they are not already there.
        /// </summary>
        private const string LineTypeContinuous = "CONTINUOUS";
        private const string LineTypeDashDot = "ACAD_ISO10W100";
        private const string LineTypeDash = "ACAD_ISO02W100";
        private const string LineTypeDot = "ACAD_ISO07W100";
        private const string LineTypeDashDotDot = "ACAD_ISO12W100";

        /// <summary>
        /// Built once in the constructor and handed out unchanged through
        /// IWriter.SupportedFileTypes.
        /// </summary>
        private readonly FileTypeDescriptionList m_supportedFileTypes;
        private readonly WriterOptions m_options;
        /// <summary>
        /// At most one of these two export contexts is normally set. Each property below checks
        /// m_exportData first and falls back to m_batchExportData.
        /// </summary>
        private AcadExportData m_exportData;
        private BatchExportData m_batchExportData;
        /// <summary>
        /// Created at the start of Write and closed in its finally block. Every helper that reads
        /// it returns early when it is null.
        /// </summary>
        private IAcadDocument m_acadDoc;
        /// <summary>
        /// The layer that every entity written for the current foil is put on. Write replaces it
        /// whenever the foil changes.
        /// </summary>
        private IAcadLayer m_boundaryLayer;

        /// <summary>
        /// Registers one file type description. Extension slots 0 and 1 are assigned directly, so
        /// the description is created with a count of 2.
        /// </summary>
        public AcadDrawingWriter()
        {
            m_supportedFileTypes = new FileTypeDescriptionList(1);
            m_supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strAcadFileDescription"), 2));
            m_supportedFileTypes[0].Extensions[0] = ".dxf";
            m_supportedFileTypes[0].Extensions[1] = ".dwg";
        }

        string IWriter.Name
        {
            get { return "DXF/DWG File Writer"; }
        }

        FileTypeDescriptionList IWriter.SupportedFileTypes
        {
            get { return m_supportedFileTypes; }
        }

        WriterOptions IWriter.WriterOptions
        {
            get { return m_options; }
        }

        /// <summary>
        /// Writes all eligible objects into a new document and saves it as fileName in the format
        /// chosen by FileType. It returns false if the document cannot be created or if anything
        /// outside the per-object loop throws. A failure while writing one object is logged and
        /// skipped, so the remaining objects are still written. Lines, meshes and polygons read
        /// ExportOptions.ScaleLineType, so ExportData or BatchExportData must be set before
        /// calling.
        /// </summary>
        public virtual bool Write(V2DObjectList v2dObjects, string fileName)
        {
            try
            {
                m_acadDoc = DxfExport.TeighaApp.Documents.Add(null);
                if (m_acadDoc == null)
                    return false;
                // Must run before any object is written, because entities refer to these line
                // types by name.
                AddLineTypes(m_acadDoc);

                // Remembers the foil of the previous object. A run of consecutive objects on the
                // same foil then skips the layer lookup, which is only repeated when the foil
                // changes.
                BFoil curFoil = null;
                foreach (V2DObject v2dObj in v2dObjects)
                {
                    // Hidden objects, objects drawn only when selected, and objects without an
                    // owner produce nothing.
                    if (v2dObj == null || !v2dObj.Visible || v2dObj.DrawSelectedOnly || v2dObj.Owner == null)
                        continue;
                    // The foil is taken from the owner's Foil property. If that is null, the owner
                    // itself is used when it is a BFoil. Objects with neither are skipped.
                    BFoil foil = v2dObj.Owner.Foil;
                    if (foil == null)
                        foil = v2dObj.Owner as BFoil;
                    if (foil == null)
                        continue;

                    if (!ReferenceEquals(curFoil, foil))
                    {
                        string foilName = foil.NameExtended;
                        // Layer names have the characters in ErrorTextList replaced by
                        // underscores. For example, "A/B:C" becomes "A_B_C".
                        foilName = ModifyIllegalCharacters(foilName, FileType);

                        m_boundaryLayer = null;
                        // The lookup ignores case, so two foils whose names differ only in case
                        // share one layer. A new layer is added only when no match exists.
                        foreach (IAcadLayer layer in m_acadDoc.Layers)
                        {
                            if (string.Compare(layer.Name, foilName, true) == 0)
                            {
                                m_boundaryLayer = layer;
                                break;
                            }
                        }
                        if (m_boundaryLayer == null)
                            m_boundaryLayer = m_acadDoc.Layers.Add(foilName);
                        curFoil = foil;
                    }

                    // This inner catch keeps one bad object from aborting the whole export. The
                    // exception is only logged at debug level.
                    try { WriteV2DObject(v2dObj); }
                    catch (Exception e) { Brivelin.PrilaZo.Logging.Log(this, "Write", e, LoggingType.Debug); }
                }

                m_acadDoc.SaveAs(fileName, AcSaveAsType, Type.Missing);

                return true;
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, "Write", e, LoggingType.Debug);
                return false;
            }
            finally
            {
                // Runs on success as well, so the document is always closed after SaveAs. It is
                // also closed when an exception is caught.
                if (m_acadDoc != null)
                    m_acadDoc.Close();
            }
        }

        private ExportOptions ExportOptions
        {
            get
            {
                if (m_exportData != null) return m_exportData.ExportOptions;
                if (m_batchExportData != null) return m_batchExportData.ExportOptions;
                return null;
            }
        }

        /// <summary>
        /// A plain cast. It relies on AcadFileType values matching AcSaveAsType values one to one.
        /// </summary>
        private AcSaveAsType AcSaveAsType
        {
            get { return (AcSaveAsType)FileType; }
        }

        private AcadFileType FileType
        {
            get
            {
                if (m_exportData != null) return m_exportData.FileType;
                if (m_batchExportData != null) return m_batchExportData.FileType;
                // With no export data set, the format falls back to R14 DXF.
                return AcadFileType.AcR14_dxf;
            }
        }

        private bool ExportColors
        {
            get
            {
                if (ExportOptions == null) return false;
                return ExportOptions.ExportColors;
            }
        }

        /// <summary>
        /// Multiplier for text that is not scaled, used in CalculateTextHeightAndWidth. It comes
        /// from the single-export view scale, then the batch's current view manager, then
        /// ViewMan2D.DefaultScale.
        /// </summary>
        private double TextHeightBase
        {
            get
            {
                if (m_exportData != null) return m_exportData.ViewManScale;
                if (m_batchExportData != null && m_batchExportData.CurrentViewMan != null)
                    return m_batchExportData.CurrentViewMan.Scale;
                return ViewMan2D.DefaultScale;
            }
        }

        private ViewMan2D ViewMan2D
        {
            get
            {
                if (m_exportData != null) return m_exportData.ViewMan2D;
                if (m_batchExportData != null) return m_batchExportData.CurrentViewMan;
                return null;
            }
        }

        public AcadExportData ExportData
        {
            set { m_exportData = value; }
        }

        public BatchExportData BatchExportData
        {
            set { m_batchExportData = value; }
        }

        #region Private Methods

        /// <summary>
        /// Dispatches on the runtime type of the object. Each branch creates entities in model
        /// space on m_boundaryLayer, or inside a block for meshes. Colour is always set to ByLayer
        /// first and then overridden with an RGB true colour only when ExportColors is on.
        /// </summary>
        private void WriteV2DObject(V2DObject v2dObj)
        {
            if (m_acadDoc == null || m_boundaryLayer == null || v2dObj == null)
                return;

            V2DLine line = v2dObj as V2DLine;
            if (line != null)
            {
                WriteLineObject(line.Line, line.LineProps);
            }

            V2DMeshObject meshObj = v2dObj as V2DMeshObject;
            if (meshObj != null)
            {
                // A mesh becomes a named block holding all its lines, plus one insertion of that
                // block at the origin. Meshes drawn with LineStyle.None produce nothing.
                if (meshObj.LineProps.LineStyle != LineStyle.None)
                {
                    // The block name starts from the owner's tooltip text. GetBlockName makes it
                    // unique with a numbered suffix, and the illegal-character pass is applied
                    // again to the final name.
                    string blockName = ModifyIllegalCharacters(meshObj.Owner.GetToolTipInfoObjectText(), FileType);
                    blockName = GetBlockName(m_acadDoc, blockName);
                    blockName = ModifyIllegalCharacters(blockName, FileType);
                    IAcadBlock meshBlock = m_acadDoc.Database.Blocks.Add(GetAcadPoint(Vector3.zeroVector), blockName);
                    AcLineWeight lineWeight = GetAcLineWeight(meshObj.LineProps.Width);
                    foreach (Line2 meshLine in meshObj.MeshLines)
                    {
                        IAcadLine line1 = meshBlock.AddLine(GetAcadPoint(meshLine.p1), GetAcadPoint(meshLine.p2));
                        line1.Lineweight = lineWeight;
                        line1.Linetype = GetLineType(meshObj.LineProps.PenStyle);
                        line1.LinetypeScale = ExportOptions.ScaleLineType;
                        line1.color = ACAD_COLOR.acByLayer;
                        if (ExportColors)
                            line1.TrueColor = GetAcadAcCmColor(meshObj.LineProps.LineColor);
                        line1.Layer = m_boundaryLayer.Name;
                    }
                    // Inserts the block at the origin with unit scale on all three axes and zero
                    // rotation, so the lines keep the coordinates they were given in the block.
                    m_acadDoc.ModelSpace.InsertBlock(GetAcadPoint(Vector3.zeroVector), meshBlock.Name, 1.0, 1.0, 1.0, 0.0, null);
                }
                return;
            }

            V2DPolygon polygon = v2dObj as V2DPolygon;
            if (polygon != null)
            {
                WritePoly2ExObject(polygon.Poly, polygon.LineProps, polygon.FillProps);
                return;
            }

            V2DPoint point = v2dObj as V2DPoint;
            if (point != null)
            {
                IAcadPoint acadPoint = m_acadDoc.ModelSpace.AddPoint(GetAcadPoint(point.Point));
                acadPoint.color = ACAD_COLOR.acByLayer;
                if (ExportColors)
                    acadPoint.TrueColor = GetAcadAcCmColor(point.MarkerProps.MarkerColor);
                acadPoint.Layer = m_boundaryLayer.Name;
                return;
            }

            V2DText text = v2dObj as V2DText;
            if (text != null && !string.IsNullOrEmpty(text.Text))
            {
                // Height and width are in drawing units and already include the view scale and the
                // font line-spacing correction. See CalculateTextHeightAndWidth.
                double height, width;
                CalculateTextHeightAndWidth(text, TextHeightBase, out height, out width);

                Vector2 insertionPoint = new Vector2(text.Position);
                // Pulls the insertion point inward from the aligned edge by 0.2 times the text
                // height. For example, with a height of 10 and left alignment, the point moves 2
                // units right before rotation. Centre and middle alignment leave that axis
                // unshifted.
                Vector2 shift = new Vector2();
                if (text.HAlign == HAlignment.left)
                    shift.x += 0.2 * height;
                else if (text.HAlign == HAlignment.right)
                    shift.x -= 0.2 * height;
                if (text.VAlign == VAlignment.top)
                    shift.y -= 0.2 * height;
                else if (text.VAlign == VAlignment.bottom)
                    shift.y += 0.2 * height;

                // The offset is rotated by the text angle so it stays along the text's own axes.
                shift.Rotate(text.Angle);
                insertionPoint += shift;

                // The view used to expand the text comes from the text's Tag, or else from the
                // first view of the current view manager. Without either, the raw text is written
                // unexpanded.
                IView view = text.Tag as IView;
                if (view == null && ViewMan2D != null)
                    view = ViewMan2D[0].View;
                string outputText;
                if (view != null)
                    outputText = V2DText.GetOutputText(text.Text, view.Document, view);
                else
                    outputText = text.Text;

                // The MText is first created with the plain expanded text. TextString is replaced
                // further down with the formatted version once height and attachment point are
                // set.
                IAcadMText acadMText = m_acadDoc.ModelSpace.AddMText(GetAcadPoint(insertionPoint), width, outputText);
                acadMText.color = ACAD_COLOR.acByLayer;
                if (ExportColors)
                    acadMText.TrueColor = GetAcadAcCmColor(text.FontColor);
                acadMText.Height = height;
                acadMText.AttachmentPoint = GetAcTextHAlignmentAcTextVAlignment(text.HAlign, text.VAlign);

                // Wraps the text in font, bold, italic and charset codes and applies any size,
                // superscript or subscript runs from the text modifier.
                acadMText.TextString = ModifySpecialCharacters(outputText, text.TheFont, text.TextModifier);

                acadMText.Rotation = text.Angle;
                acadMText.Layer = m_boundaryLayer.Name;
                return;
            }

            // A multiline object is written as independent line entities that all share the
            // object's line properties.
            V2DMultiLines lines = v2dObj as V2DMultiLines;
            if (lines != null)
            {
                foreach (Line2 line2 in lines.Lines)
                    WriteLineObject(line2, lines.LineProps);
                return;
            }

            V2DPolyList polyList = v2dObj as V2DPolyList;
            if (polyList != null)
            {
                foreach (Poly2Ex poly2Ex in polyList.PolyList)
                    WritePoly2ExObject(poly2Ex, polyList.LineProps, polyList.FillProps);
                return;
            }
        }

        /// <summary>
        /// Adds one model-space line with weight, line type, line type scale, layer and optional
        /// true colour taken from lineProp. Nothing is written when the style is LineStyle.None or
        /// any input is null.
        /// </summary>
        private void WriteLineObject(Line2 line, LineProperties lineProp)
        {
            if (m_acadDoc == null || m_boundaryLayer == null || line == null || lineProp == null)
                return;

            if (lineProp.LineStyle != LineStyle.None)
            {
                IAcadLine acadLine = m_acadDoc.ModelSpace.AddLine(GetAcadPoint(line.p1), GetAcadPoint(line.p2));
                acadLine.Lineweight = GetAcLineWeight(lineProp.Width);
                acadLine.Linetype = GetLineType(lineProp.PenStyle);
                acadLine.LinetypeScale = ExportOptions.ScaleLineType;
                acadLine.color = ACAD_COLOR.acByLayer;
                if (ExportColors)
                    acadLine.TrueColor = GetAcadAcCmColor(lineProp.LineColor);
                acadLine.Layer = m_boundaryLayer.Name;
            }
        }

        /// <summary>
        /// Writes every contour of the polygon as a polyline and, when filled, one hatch that uses
        /// those polylines as boundaries. Contour 0 becomes the outer loop and each later contour
        /// an inner loop, so holes must follow the outer contour.
        /// </summary>
        private void WritePoly2ExObject(Poly2Ex poly2Ex, LineProperties lineProp, FillProperties fillProp)
        {
            if (m_acadDoc == null || m_boundaryLayer == null || poly2Ex == null || lineProp == null)
                return;

            // The hatch is created before the loops exist. Its boundary is appended contour by
            // contour inside the loop below.
            IAcadHatch acadHatch = null;
            if (fillProp.FillStyle != FillStyle.None)
            {
                acadHatch = m_acadDoc.ModelSpace.AddHatch(1, GetPatternName(fillProp), true, null);
                SetPatternProperties(acadHatch, fillProp, ExportOptions);
                acadHatch.color = ACAD_COLOR.acByLayer;
                if (ExportColors)
                    acadHatch.TrueColor = GetAcadAcCmColor(fillProp.FillColor);
                acadHatch.Layer = m_boundaryLayer.Name;
            }

            for (int i = 0; i < poly2Ex.ContourCount; i++)
            {
                IAcadPolyline polyLine = null;
                if (lineProp.LineStyle != LineStyle.None)
                {
                    polyLine = m_acadDoc.ModelSpace.AddPolyline(GetAcadPoint(poly2Ex.Contours[i]));
                    polyLine.Closed = poly2Ex.Contours[0].Closed;
                    polyLine.Lineweight = GetAcLineWeight(lineProp.Width);
                    polyLine.Linetype = GetLineType(lineProp.PenStyle);
                    polyLine.LinetypeScale = ExportOptions.ScaleLineType;
                    polyLine.color = ACAD_COLOR.acByLayer;
                    if (ExportColors)
                        polyLine.TrueColor = GetAcadAcCmColor(lineProp.LineColor);
                    polyLine.Layer = m_boundaryLayer.Name;
                }

                if (acadHatch != null)
                {
                    // When the outline is not drawn, the hatch still needs a boundary object. An
                    // invisible, closed, zero-weight polyline is created just for that purpose.
                    if (polyLine == null)
                    {
                        polyLine = m_acadDoc.ModelSpace.AddPolyline(GetAcadPoint(poly2Ex.Contours[i]));
                        polyLine.Closed = true;
                        polyLine.Lineweight = AcLineWeight.acLnWt000;
                        polyLine.Visible = false;
                        polyLine.Layer = m_boundaryLayer.Name;
                    }

                    if (i == 0)
                        acadHatch.AppendOuterLoop(polyLine);
                    else
                        acadHatch.AppendInnerLoop(polyLine);
                }
            }
        }

        /// <summary>
        /// Automation calls take points as an object wrapping a double array of x, y, z. 2D points
        /// get z = 0.
        /// </summary>
        private static object GetAcadPoint(Vector2 point)
        {
            double[] points = new double[3];
            points[0] = point.x;
            points[1] = point.y;
            points[2] = 0.0;
            return points;
        }

        private static object GetAcadPoint(Vector3 point)
        {
            double[] points = new double[3];
            points[0] = point.x;
            points[1] = point.y;
            points[2] = point.z;
            return points;
        }

        /// <summary>
        /// Flattens the polygon into consecutive x, y, 0 triples. A closed polygon repeats its
        /// first point at the end. For example, 4 closed points give 5 vertices, or 15 doubles.
        /// </summary>
        private static object GetAcadPoint(Poly2 poly)
        {
            int pointCount = poly.PointCount;
            if (poly.Closed)
                pointCount++;
            double[] points = new double[pointCount*3];
            int j = 0;
            for (int i = 0; i < poly.PointCount; i++)
            {
                points[j++] = poly.Points[i].x;
                points[j++] = poly.Points[i].y;
                points[j++] = 0.0;
            }
            if (poly.Closed)
            {
                points[j++] = poly.Points[0].x;
                points[j++] = poly.Points[0].y;
                points[j] = 0.0;
            }
            return points;
        }

        /// <summary>
        /// Creates a colour object through the application and sets it by RGB. The alpha channel of
        /// the source colour is not used.
        /// </summary>
        private static IAcadAcCmColor GetAcadAcCmColor(System.Drawing.Color color)
        {
            IAcadAcCmColor acColor = DxfExport.TeighaApp.GetInterfaceObject("TeighaX.AcadAcCmColor") as IAcadAcCmColor;
            if (acColor != null)
            {
                acColor.ColorMethod = AcColorMethod.acColorMethodByRGB;
                acColor.SetRGB(color.R, color.G, color.B);
            }
            return acColor;
        }

        /// <summary>
        /// Returns blockName if it is free, otherwise the first free name of the form "name (n)"
        /// counting from 1. For example, if "Mesh" and "Mesh (1)" exist, the result is "Mesh (2)".
        /// The comparison ignores case.
        /// </summary>
        private static string GetBlockName(IAcadDocument acadDoc, string blockName)
        {
            string name = blockName;
            int index = 1;
            while (IsBlockExisting(acadDoc, name))
                name = string.Format("{0} ({1})", blockName, index++);
            return name; 
        }

        private static bool IsBlockExisting(IAcadDocument acadDoc, string blockName)
        {
            foreach (IAcadBlock block in acadDoc.Database.Blocks)
            {
                if (string.Compare(block.Name, blockName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps a fill to a hatch pattern name. Solid fills give "SOLID". Hatches give "LINE",
        /// "NET" or "DOTS" by family, with "LINE" for any hatch style not listed. No fill, a null
        /// fill or any other fill style gives an empty string.
        /// </summary>
        private static string GetPatternName(FillProperties fillProp)
        {
            if (fillProp == null)
                return string.Empty;

            switch (fillProp.FillStyle)
            {
                case FillStyle.None:
                    return string.Empty;
                case FillStyle.Solid:
                    return "SOLID";
                case FillStyle.Hatch:
                    switch (fillProp.HatchStyle)
                    {
                        case HatchStyle.Horizontal:
                        case HatchStyle.Vertical:
                        case HatchStyle.LightVertical:
                        case HatchStyle.LightHorizontal:
                        case HatchStyle.NarrowVertical:
                        case HatchStyle.NarrowHorizontal:
                        case HatchStyle.DarkVertical:
                        case HatchStyle.DarkHorizontal:
                        case HatchStyle.DashedHorizontal:
                        case HatchStyle.DashedVertical:
                        case HatchStyle.SmallConfetti:
                        case HatchStyle.LargeConfetti:
                        case HatchStyle.ZigZag:
                        case HatchStyle.Wave:
                        case HatchStyle.DiagonalBrick:
                        case HatchStyle.HorizontalBrick:
                        case HatchStyle.Weave:
                        case HatchStyle.Plaid:
                        case HatchStyle.Divot:
                        case HatchStyle.DottedGrid:
                        case HatchStyle.DottedDiamond:
                        case HatchStyle.Shingle:
                        case HatchStyle.Trellis:
                        case HatchStyle.Sphere:
                        case HatchStyle.SmallCheckerBoard:
                        case HatchStyle.LargeCheckerBoard:
                            return "LINE";
                        case HatchStyle.ForwardDiagonal:
                        case HatchStyle.BackwardDiagonal:
                        case HatchStyle.LightDownwardDiagonal:
                        case HatchStyle.LightUpwardDiagonal:
                        case HatchStyle.DarkDownwardDiagonal:
                        case HatchStyle.DarkUpwardDiagonal:
                        case HatchStyle.WideDownwardDiagonal:
                        case HatchStyle.WideUpwardDiagonal:
                        case HatchStyle.DashedDownwardDiagonal:
                        case HatchStyle.DashedUpwardDiagonal:
                            return "LINE";
                        case HatchStyle.Cross:
                        case HatchStyle.DiagonalCross:
                        case HatchStyle.SmallGrid:
                        case HatchStyle.OutlinedDiamond:
                            return "NET";
                        case HatchStyle.Percent05:
                        case HatchStyle.Percent10:
                        case HatchStyle.Percent20:
                        case HatchStyle.Percent25:
                        case HatchStyle.Percent30:
                        case HatchStyle.Percent40:
                        case HatchStyle.Percent50:
                        case HatchStyle.Percent60:
                        case HatchStyle.Percent70:
                        case HatchStyle.Percent75:
                        case HatchStyle.Percent80:
                        case HatchStyle.Percent90:
                            return "DOTS";
                        default:
                            return "LINE";
                    }
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets angle and scale for hatch patterns only; solid and non-hatch fills return early.
        /// Angles are in radians. Normal-density styles use ScaleNormal and light or dark variants
        /// use ScaleSmall.
        /// </summary>
        private static void SetPatternProperties(IAcadHatch acadHatch, FillProperties fillProp, ExportOptions exportOptions)
        {
            if (fillProp == null)
                return;

            if (fillProp.FillStyle != FillStyle.Hatch)
                return;

            if (string.Compare(acadHatch.PatternName, "SOLID", true) == 0)
                return;

            switch (fillProp.HatchStyle)
            {
                case HatchStyle.Horizontal:
                    acadHatch.PatternAngle = 0.0;
                    acadHatch.PatternScale = exportOptions.ScaleNormal;
                    break;
                case HatchStyle.LightHorizontal:
                case HatchStyle.DarkHorizontal:
                    acadHatch.PatternAngle = 0.0;
                    acadHatch.PatternScale = exportOptions.ScaleSmall;
                    break;
                case HatchStyle.Vertical:
                    acadHatch.PatternAngle = Math.PI/2.0;
                    acadHatch.PatternScale = exportOptions.ScaleNormal;
                    break;
                case HatchStyle.LightVertical:
                case HatchStyle.DarkVertical:
                    acadHatch.PatternAngle = Math.PI/2.0;
                    acadHatch.PatternScale = exportOptions.ScaleSmall;
                    break;
                case HatchStyle.ForwardDiagonal:
                    acadHatch.PatternAngle = 3.0*Math.PI/4.0;
                    acadHatch.PatternScale = exportOptions.ScaleNormal;
                    break;
                case HatchStyle.LightDownwardDiagonal:
                case HatchStyle.DarkDownwardDiagonal:
                    acadHatch.PatternAngle = 3.0*Math.PI/4.0;
                    acadHatch.PatternScale = exportOptions.ScaleSmall;
                    break;
                case HatchStyle.BackwardDiagonal:
                    acadHatch.PatternAngle = Math.PI/4.0;
                    acadHatch.PatternScale = exportOptions.ScaleNormal;
                    break;
                case HatchStyle.LightUpwardDiagonal:
                case HatchStyle.DarkUpwardDiagonal:
                    acadHatch.PatternAngle = Math.PI/4.0;
                    acadHatch.PatternScale = exportOptions.ScaleSmall;
                    break;
                case HatchStyle.Cross:
                    acadHatch.PatternAngle = 0.0;
                    acadHatch.PatternScale = exportOptions.ScaleNormal;
                    break;
                case HatchStyle.SmallGrid:
                    acadHatch.PatternAngle = 0.0;
                    acadHatch.PatternScale = exportOptions.ScaleSmall;
                    break;
                case HatchStyle.DiagonalCross:
                case HatchStyle.OutlinedDiamond:
                    acadHatch.PatternAngle = Math.PI/4.0;
                    acadHatch.PatternScale = exportOptions.ScaleNormal;
                    break;
                // The percent styles only change the scale, leaving the pattern angle at its
                // default. Higher percentages divide ScaleNormal by a larger number, so the dots
                // pack more densely. For example, Percent50 uses ScaleNormal / 5.
                case HatchStyle.Percent05:
                    acadHatch.PatternScale = 1.5*exportOptions.ScaleNormal;
                    break;
                case HatchStyle.Percent10:
                    acadHatch.PatternScale = exportOptions.ScaleNormal;
                    break;
                case HatchStyle.Percent20:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/2.0;
                    break;
                case HatchStyle.Percent25:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/2.5;
                    break;
                case HatchStyle.Percent30:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/3.0;
                    break;
                case HatchStyle.Percent40:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/4.0;
                    break;
                case HatchStyle.Percent50:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/5.0;
                    break;
                case HatchStyle.Percent60:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/6.0;
                    break;
                case HatchStyle.Percent70:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/7.0;
                    break;
                case HatchStyle.Percent75:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/7.5;
                    break;
                case HatchStyle.Percent80:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/8.0;
                    break;
                case HatchStyle.Percent90:
                    acadHatch.PatternScale = exportOptions.ScaleNormal/9.0;
                    break;
                // Every hatch style not named above, including all the other "LINE" mappings, gets
                // a 45 degree angle at normal scale.
                default:
                    acadHatch.PatternAngle = Math.PI/4.0;
                    acadHatch.PatternScale = exportOptions.ScaleNormal;
                    break;
            }
        }

        /// <summary>
        /// Builds the final MText string. The whole text is wrapped in one group that sets font
        /// name, bold, italic and GDI charset. Each modification range is then replaced by a
        /// formatted run, and a stacking reset is prepended when any subscript was written. An
        /// empty or null text returns an empty string.
        /// </summary>
        private static string ModifySpecialCharacters(string text, System.Drawing.Font font, V2DTextModifier modifier)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            const string newTextTemplate = "{{{0}{1}|b{2}|i{3}|c{4}|p34;{5}}}";

            // Change font, bold, italic, charset
            string newText = string.Format(newTextTemplate, MTextFont,
                                           font.Name, font.Bold ? 1 : 0, font.Italic ? 1 : 0, font.GdiCharSet, text);

            if (modifier != null)
            {
                bool needNextLineReset = false;
                // The position of the text inside the wrapper. Modification indices are relative
                // to the plain text, so they are offset by this value.
                int basePos = newText.IndexOf(text);
                List<ModifyItem> changeOperations = new List<ModifyItem>(1);
                foreach (V2DTextModification m in modifier.Modifications)
                {
                    ModifyItem modifyItem = new ModifyItem();
                    modifyItem.Index = basePos + m.StartIndex;
                    // EndIndex is inclusive. For example, StartIndex 2 and EndIndex 4 give a
                    // length of 3 starting at basePos + 2.
                    modifyItem.Length = m.EndIndex - m.StartIndex + 1;
                    if (modifyItem.Index < newText.Length)
                    {
                        modifyItem.OldText = newText.Substring(modifyItem.Index, modifyItem.Length);
                        switch (m.ModificationType)
                        {
                            case V2DTextModificationType.Size:
                                // XmlConvert formats the scale with the invariant culture, so the
                                // height factor always uses a dot as the decimal separator, for
                                // example "\H0.5x;abc" for a scale of 0.5.
                                modifyItem.NewText = string.Format("{0}{1}x;{2}",
                                                                   MTextHeight,
                                                                   XmlConvert.ToString(m.Scale), modifyItem.OldText);
                                break;
                            case V2DTextModificationType.Superscript:
                                // A scale of about 1 writes only the stacking code. Any other
                                // scale also sets a relative height in front of the stacked text.
                                if (Util.NearEqual(m.Scale, 1.0))
                                    modifyItem.NewText = string.Format("{0}{1}^;",
                                                                       MTextStacking, modifyItem.OldText);
                                else
                                    modifyItem.NewText = string.Format("{0}{1}x;{2}{3}^;",
                                                                       MTextHeight,
                                                                       XmlConvert.ToString(m.Scale),
                                                                       MTextStacking, modifyItem.OldText);
                                break;
                            case V2DTextModificationType.Subscript:
                                if (Util.NearEqual(m.Scale, 1.0))
                                    modifyItem.NewText = string.Format("{0}^{1};",
                                                                       MTextStacking, modifyItem.OldText);
                                else
                                    modifyItem.NewText = string.Format("{0}{1}x;{2}^{3};",
                                                                       MTextHeight,
                                                                       XmlConvert.ToString(m.Scale),
                                                                       MTextStacking, modifyItem.OldText);
                                // Set only by subscripts, it causes the alignment code with value
                                // 1 to be added in front of the whole string after all
                                // replacements.
                                needNextLineReset = true;
                                break;
                        }
                        changeOperations.Add(modifyItem);
                    }
                }
                // Replacements are applied from the last index to the first, so the growing string
                // keeps the indices computed before any replacement valid for the runs still to do.
                changeOperations.Sort(delegate(ModifyItem a, ModifyItem b) { return b.Index.CompareTo(a.Index); });
                for (int i = 0; i < changeOperations.Count; i++)
                {
                    int index = changeOperations[i].Index;
                    int length = changeOperations[i].Length;
                    newText = string.Format("{0}{1}{2}", newText.Substring(0, index), changeOperations[i].NewText,
                                            newText.Substring(index + length, newText.Length - (index + length)));
                }

                if (needNextLineReset)
                    newText = string.Format("{0}1{1}", MTextAlignment, newText);
            }
            return newText;
        }

        /// <summary>
        /// Combines the two alignments into one of the nine MText attachment points. Any
        /// combination not covered falls back to top left.
        /// </summary>
        private static AcAttachmentPoint GetAcTextHAlignmentAcTextVAlignment(HAlignment hAlignment,
                                                                             VAlignment vAlignment)
        {
            if (hAlignment == HAlignment.center && vAlignment == VAlignment.top)
                return AcAttachmentPoint.acAttachmentPointTopCenter;
            if (hAlignment == HAlignment.left && vAlignment == VAlignment.top)
                return AcAttachmentPoint.acAttachmentPointTopLeft;
            if (hAlignment == HAlignment.right && vAlignment == VAlignment.top)
                return AcAttachmentPoint.acAttachmentPointTopRight;
            if (hAlignment == HAlignment.center && vAlignment == VAlignment.middle)
                return AcAttachmentPoint.acAttachmentPointMiddleCenter;
            if (hAlignment == HAlignment.left && vAlignment == VAlignment.middle)
                return AcAttachmentPoint.acAttachmentPointMiddleLeft;
            if (hAlignment == HAlignment.right && vAlignment == VAlignment.middle)
                return AcAttachmentPoint.acAttachmentPointMiddleRight;
            if (hAlignment == HAlignment.center && vAlignment == VAlignment.bottom)
                return AcAttachmentPoint.acAttachmentPointBottomCenter;
            if (hAlignment == HAlignment.left && vAlignment == VAlignment.bottom)
                return AcAttachmentPoint.acAttachmentPointBottomLeft;
            if (hAlignment == HAlignment.right && vAlignment == VAlignment.bottom)
                return AcAttachmentPoint.acAttachmentPointBottomRight;
            return AcAttachmentPoint.acAttachmentPointTopLeft;
        }

        /// <summary>
        /// Starts from the world size of the text and takes the height per line when there are
        /// several lines. Unscaled text is multiplied by the base height. The height is then
        /// divided by the font's line-spacing factor and the width widened by 10% for scaled text
        /// or 30% otherwise. For example, a world height of 6 over 3 lines gives 2; with a factor
        /// of 1.2 the result is about 1.67.
        /// </summary>
        private static void CalculateTextHeightAndWidth(V2DText text, double baseTextHeight, out double textHeight, out double textWidth)
        {
            textHeight = text.WorldHeight;
            textWidth = text.WorldWidth;
            if (text.LineCount > 1)
                textHeight /= text.LineCount;
            if (!text.Scaled)
            {
                textHeight *= baseTextHeight;
                textWidth *= baseTextHeight;
            }
            double factor = GetLineSpacingFactor(text.TheFont);
            textHeight /= factor;
            if (text.Scaled)
                textWidth *= 1.1;
            else
                textWidth *= 1.3;
        }

        /// <summary>
        /// Ratio of the font family's line spacing to its cell ascent, both in design units. For
        /// example, spacing 1200 and ascent 1000 give 1.2. A null font gives 1.0, leaving the
        /// height unchanged.
        /// </summary>
        private static double GetLineSpacingFactor(System.Drawing.Font font)
        {
            if (font == null)
                return 1.0;

            int lineSpacing = font.FontFamily.GetLineSpacing(font.Style);
            int cellAscent = font.FontFamily.GetCellAscent(font.Style);
            return lineSpacing/(double) cellAscent;
        }

        /// <summary>
        /// Characters replaced in layer and block names before they are used.
        /// </summary>
        private readonly static string[] ErrorTextList = new string[] { "<", ">", "/", @"\", ":", ";", "?", ",", "*", "|", "=", "\'" };
        private readonly static char ReplaceTextif = '_';
        /// <summary>
        /// Each listed character found in the text is replaced with '_' at every occurrence. The
        /// loop repeats until IndexOf finds no more, so the output contains none of them.
        /// </summary>
        private static string ModifyIllegalCharacters(string text, AcadFileType acadFileType)
        {
            int index;
            foreach(string error in ErrorTextList)
            {
                index = text.IndexOf(error);
                while(index >=0)
                {
                    text = text.Replace(text[index], ReplaceTextif);
                    index = text.IndexOf(error);
                }
            }
            return text;
            
        }

        /// <summary>
        /// Only the exact float widths listed map to a fixed line weight. Any other width, such as
        /// 0.3f, gets the default weight.
        /// </summary>
        private static AcLineWeight GetAcLineWeight(float width)
        {
            if (width == 0.01f)
                return AcLineWeight.acLnWt000;
            if (width == 0.13f)
                return AcLineWeight.acLnWt013;
            if (width == 0.18f)
                return AcLineWeight.acLnWt018;
            if (width == 0.25f)
                return AcLineWeight.acLnWt025;
            if (width == 0.35f)
                return AcLineWeight.acLnWt035;
            if (width == 0.5f)
                return AcLineWeight.acLnWt050;
            if (width == 0.7f)
                return AcLineWeight.acLnWt070;
            if (width == 1f)
                return AcLineWeight.acLnWt100;
            if (width == 1.4f)
                return AcLineWeight.acLnWt140;
            if (width == 2f)
                return AcLineWeight.acLnWt200;
            return AcLineWeight.acLnWtByLwDefault;
        }

        /// <summary>
        /// Defines the four ISO dashed line types when a name is missing, using a case-insensitive
        /// check. Positive lengths are dashes, negative ones are gaps and 0 is a dot. PatternLength
        /// is the sum of the absolute lengths: 12 + 3 + 0 + 3 = 18 for dash-dot, 15 for dash, 3 for
        /// dot and 21 for dash-dot-dot.
        /// </summary>
        private static void AddLineTypes(IAcadDocument acadDoc)
        {
            if (acadDoc == null)
                return;
            if (!IsLineTypeExisting(acadDoc, LineTypeDashDot))
            {
                IQualenixLineType qualenixLineType =
                    acadDoc.Database.Linetypes.Add(LineTypeDashDot) as IQualenixLineType;
                if (qualenixLineType != null)
                {
                    qualenixLineType.Description = ResourceHelper.GetString("strPenStyleDashDot");
                    qualenixLineType.NumDashes = 4;
                    qualenixLineType.PatternLength = 18.0;
                    qualenixLineType.set_DashLengthAt(0, 12.0);
                    qualenixLineType.set_DashLengthAt(1, -3.0);
                    qualenixLineType.set_DashLengthAt(2, 0.0);
                    qualenixLineType.set_DashLengthAt(3, -3.0);
                }
            }
            if (!IsLineTypeExisting(acadDoc, LineTypeDash))
            {
                IQualenixLineType qualenixLineType =
                    acadDoc.Database.Linetypes.Add(LineTypeDash) as IQualenixLineType;
                if (qualenixLineType != null)
                {
                    qualenixLineType.Description = ResourceHelper.GetString("strPenStyleDash");
                    qualenixLineType.NumDashes = 2;
                    qualenixLineType.PatternLength = 15;
                    qualenixLineType.set_DashLengthAt(0, 12.0);
                    qualenixLineType.set_DashLengthAt(1, -3.0);
                }
            }
            if (!IsLineTypeExisting(acadDoc, LineTypeDot))
            {
                IQualenixLineType qualenixLineType =
                    acadDoc.Database.Linetypes.Add(LineTypeDot) as IQualenixLineType;
                if (qualenixLineType != null)
                {
                    qualenixLineType.Description = ResourceHelper.GetString("strPenStyleDot");
                    qualenixLineType.NumDashes = 2;
                    qualenixLineType.PatternLength = 3;
                    qualenixLineType.set_DashLengthAt(0, 0.0);
                    qualenixLineType.set_DashLengthAt(1, -3.0);
                }
            }
            if (!IsLineTypeExisting(acadDoc, LineTypeDashDotDot))
            {
                IQualenixLineType qualenixLineType =
                    acadDoc.Database.Linetypes.Add(LineTypeDashDotDot) as IQualenixLineType;
                if (qualenixLineType != null)
                {
                    qualenixLineType.Description = ResourceHelper.GetString("strPenStyleDashDotDot");
                    qualenixLineType.NumDashes = 6;
                    qualenixLineType.PatternLength = 21.0;
                    qualenixLineType.set_DashLengthAt(0, 12.0);
                    qualenixLineType.set_DashLengthAt(1, -3.0);
                    qualenixLineType.set_DashLengthAt(2, 0.0);
                    qualenixLineType.set_DashLengthAt(3, -3.0);
                    qualenixLineType.set_DashLengthAt(4, 0.0);
                    qualenixLineType.set_DashLengthAt(5, -3.0);
                }
            }
        }

        /// <summary>
        /// Pen styles other than the four dashed ones, including Solid, map to CONTINUOUS.
        /// </summary>
        private static string GetLineType(PenStyle penStyle)
        {
            switch (penStyle)
            {
                case PenStyle.Solid:
                    return LineTypeContinuous;
                case PenStyle.DashDot:
                    return LineTypeDashDot;
                case PenStyle.Dash:
                    return LineTypeDash;
                case PenStyle.Dot:
                    return LineTypeDot;
                case PenStyle.DashDotDot:
                    return LineTypeDashDotDot;
            }
            return LineTypeContinuous;
        }

        private static bool IsLineTypeExisting(IAcadDocument acadDoc, string name)
        {
            if (acadDoc == null)
                return false;
            foreach (IAcadLineType lineType in acadDoc.Database.Linetypes)
            {
                if (string.Compare(lineType.Name, name, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// One pending replacement in ModifySpecialCharacters. Index and Length locate the span in
        /// the wrapped string, OldText is the span copied before any replacement, and NewText is
        /// what replaces it.
        /// </summary>
        internal class ModifyItem
        {
            public int Index;
            public int Length;
            public string OldText;
            public string NewText;
        }
    }
}
