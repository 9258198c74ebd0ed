/*
 * Models a roof dragg element that hangs under a roof crease. A flat outline (rectangle, trapezium
 * or triangle) is built in the crease's local frame from a start distance, an end distance and an
 * overhang, optionally snapped to tile rows. It is then moved into global space and swept into a
 * thin solid. ComputeOverhang fills the overhang and tile row values in the properties,
 * GetContourPoly turns them into the outline, and ConstructSolidGeometry makes the solid plus the
 * closed polygon aoa used for the top view. The two CreateAndInsert paths turn picked points into
 * crease-local x distances and attach a new element to the crease: one waits for dialog approval,
 * the other inserts at once and refreshes the roof shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof.Section;
using FenviVan.MelvaTix.Tools;

namespace FenviVan.MelvaTix.Elements.Roof
{
    [Serializable]
    public class BaseRoofDragg : AECRoofPartialElement, ISerializable, ICloneable
    {
        /// <summary>
        /// Global-space outline closed by repeating its first point. Only ConstructSolidGeometry
        /// fills it, and Insert2DRep draws nothing while it has no points. GetObjectData writes
        /// nothing of this class's own, so after loading it stays empty until the geometry is
        /// rebuilt.
        /// </summary>
        private Poly3 aoa = new Poly3();
        public BaseRoofDragg(Document doc, RoofDraggMainProperties props)
            : base(doc)
        {
            // DraggProps finds these properties by type in objectProps, so every member that reads
            // DraggProps depends on this entry.
            objectProps.Add(props);
        }

        public BaseRoofDragg(BaseRoofDragg src)
            : base(src)
        {
            if (src.aoa != null)
            {
                // The outline is cloned so the copy and the source do not share one Poly3; both
                // Clone and CloneUndo build their copies through this constructor.
                aoa = src.aoa.Clone() as Poly3;
            }
        }

        /// <summary>
        /// Restores no field of its own; aoa starts as the empty Poly3 from the field initializer.
        /// </summary>
        public BaseRoofDragg(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            // Pushes the dragg property materials into the visualization materials once references
            // are restored.
            DraggProps.Materials.UpdateVisuMaterials(visualizationMaterials);
        }

        public override void OnReconstructSolidGeometry()
        {
            base.OnReconstructSolidGeometry();
        }

        public override void OnDeserializationFinished()
        {
            base.OnDeserializationFinished();
            // Solids are rebuilt only when loading left none; when solids already exist, aoa is
            // not rebuilt here.
            if (this.Solids == null || this.Solids.Count < 1)
            {
                ConstructSolidGeometry();
            }
        }

        public RoofDraggMainProperties DraggProps
        {
            get { return objectProps.GetTypedObject(typeof(RoofDraggMainProperties)) as RoofDraggMainProperties; }
        }

        public override object Clone()
        {
            BaseRoofDragg clone = new BaseRoofDragg(this);
            // A copy meant as a new element gets its own guid, whereas CloneUndo assigns none for
            // its undo snapshot.
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        public override object CloneUndo()
        {
            return new BaseRoofDragg(this);
        }

        protected override void InitializeUpdateUndo()
        {
            // Inside a roof shape a change rebuilds the whole shape (see UpdateModified), so the
            // shape rather than this element is recorded in a repeatable undo entry; outside a
            // shape the base handling applies.
            BaseRoofShape shape = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
            if (shape != null)
            {
                if (objectDocument != null && objectDocument.DocUndoManager != null)
                {
                    string undoText = ResourceHelper.GetString("mnuSelectChangeRoofDragging");
                    objectDocument.DocUndoManager.OpenEntry(UndoManager.UndoType.CreateRepeated, undoText);
                    objectDocument.DocUndoManager.AddElement(shape);
                }
            }
            else
            {
                base.InitializeUpdateUndo();
            }
        }

        public override IList PreparePageDialog(CyDialogPageArgs args)
        {
            args.PageDialog.Text = ResourceHelper.GetString("strRoofDragg");
            IList pages = AddDialogPages(args);
            // Turns off the dialog's data, defaults and preview event handling after the pages are
            // added.
            args.PageDialog.DataEventHandling = PageEventHandlingType.None;
            args.PageDialog.DefaultsEventHandling = PageEventHandlingType.None;
            args.PageDialog.PreviewEventHandling = PageEventHandlingType.None;
            return pages;
        }

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            try
            {
                BaseObjectEventDescription eDesc = eventArgs.Description;
                // A child update within a roof shape replaces the whole roof in the document; a
                // standalone element only rebuilds its own solid.
                if (eDesc == BaseObjectEventDescription.ChildUpdate)
                {
                    BaseRoofShape shape = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                    if (shape != null)
                    {
                        shape.ReplaceRoofInDocument(true, null);
                    }
                    else
                    {
                        ConstructSolidGeometry();
                    }
                }

                base.UpdateModified(eventArgs);
            }
            catch (Exception e)
            {
                // Exceptions are swallowed and only their stack trace is logged at debug level, so
                // callers never see an error.
                Logging.Log(null, e.StackTrace, LoggingType.Debug);
            }
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            AECProperties props = this.BaseProps;
            // Skips the refresh when BaseProps is missing or has no materials.
            if (props != null && props.Materials.Count > 0)
            {
                BaseProps.Materials.UpdateVisuMaterials(visualizationMaterials);
            }
        }

        public override void ConstructSolidGeometry()
        {
            try
            {
                // The old visual and solids are dropped first, so an outline with too few points
                // leaves no geometry behind.
                if (visualizationObject != null)
                {
                    DisposeVisualizationObject(false);
                }

                ClearSolidGeometry();

                RoofDraggMainProperties draggProps = DraggProps;
                BaseRoofCrease creaseElement = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                // The outline comes in crease-local 2D coordinates with depths divided by
                // cos(pitch), since inPitch is true. Fewer than three points give no area and no
                // solid. A non-null outline also means creaseElement was found, because
                // GetContourPoly returns null without a crease.
                Poly2 draggPoly = GetContourPoly(draggProps, creaseElement, true);
                if (draggPoly != null && draggPoly.Points.Count > 2)
                {
                    Matrix34 matrix = creaseElement.GetGlobalMatrix();
                    if (matrix == null)
                    {
                        return;
                    }
                    // The element's transformation takes over the crease's global matrix.
                    this.Transformation.Matrix.CopyValuesFrom(matrix);
                    // Lifts the outline to z = 0 and moves each point into global space in place.
                    Poly3 draggPoly3 = new Poly3(draggPoly, 0);
                    foreach (Vector3 v in draggPoly3.Points)
                    {
                        v.CopyValuesFrom(matrix.MultPoint(v));
                    }
                    // aoa and draggPoly3 become separate copies of the global outline. aoa is
                    // closed by appending its first point for drawing, while draggPoly3 stays open
                    // and has its point order reversed before the sweep.
                    aoa = new Poly3(draggPoly3);
                    draggPoly3 = new Poly3(aoa);
                    aoa.Points.Add(aoa.Points[0]);
                    draggPoly3.Revert();
                    // The outline is swept by the vector (0, 0, 0.01) to give the element a thin
                    // solid body.
                    Vector3 v3 = new Vector3(0, 0, 0.01);
                    Solid solid = null;

                    solid = new Solid();
                    solid.Sweep(draggPoly3, v3);
                    solids.Add(solid);
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Debug);
            }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // Nothing is drawn without a solid or an outline. Only the top view shows the element,
            // as a solid, selectable filled polygon.
            if (solids == null || solids.Count < 1)
            {
                return;
            }

            if (aoa.PointCount < 1)
            {
                return;
            }

            if (viewMan != null && viewMan is ViewManTopView)
            {
                viewMan.InsertPoly3(this, aoa, new LineProperties(), new FillProperties(), V2DObjectBehaviorFlags.Solid | V2DObjectBehaviorFlags.Selectable);
            }
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            // Without a solid the 3D view gets nothing.
            if (solids == null || solids.Count < 1)
            {
                return;
            }
            base.Insert3DRep(viewMan);
        }

        public override ISceneNode GetVisualizationObject()
        {
            ISceneNode visuObject = base.GetVisualizationObject();
            // Every scene node returned from here is set transparent.
            visuObject.Transparent = true;
            return visuObject;
        }

        public override void InitDelegates(TreeMutationReason reason)
        {
            // When the roof-as-root setup handles the delegates, the base setup is skipped.
            if (BaseRoofShape.InitDelegatesWithRoofAsRoot(true, this, reason))
            {
                return;
            }
            base.InitDelegates(reason);
        }

        /// <summary>
        /// Erzeugt ein neues Dachelement, fügt es ein und gibt true zurück.
        /// Wird false zurückgegeben, tritt ein Fehler auf
        /// </summary>
        public static bool CreateAndInsert(ToolMulti3D theTool, BaseRoofSurface surface,
            RoofDraggMainProperties properties)
        {
            // View managers are disabled for the whole call; when reset is true, the finally block
            // re-enables them on every exit, including failures.
            Document doc = theTool.Document;
            bool reset = RennotraUtils.GetDisableAllViewMans(doc);
            try
            {
                BFoil foil = theTool.FoilRef;
                string undoText = theTool.UndoTextRef;

                RoofDraggMainProperties newProps = properties.Clone() as RoofDraggMainProperties;
                BaseRoofCrease parentCrease = surface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                // The picked global points are moved into the crease's local frame with the
                // inverse of its matrix, so that their x values can serve as distances.
                Matrix34 matrix = parentCrease.CreaseProperties.Data.GetMatrix();
                Matrix34 inverse = Matrix34.Invert(matrix);
                Vector3 p1 = inverse.MultPoint(theTool.P1);
                Vector3 p2 = inverse.MultPoint(theTool.P2);
                Vector3 p3 = inverse.MultPoint(theTool.P3);

                // The third pick gives the start distance and the first pick the end distance.
                newProps.DisToStart = p3.x;
                newProps.DisToEnd = p1.x;

                BaseRoofDragg newDragg = new BaseRoofDragg(doc, newProps);

                if (newDragg != null)
                {
                    // Wird für undo benötigt wenn das Dachelement erzeugt wird
                    newDragg.multiTool3D = theTool;

                    // Parent is assigned before the dialog opens. The element joins the crease
                    // tree through InsertBough only when the dialog returns OK; otherwise it is
                    // disposed and false is returned.
                    newDragg.Parent = parentCrease;

                    if (DialogResult.OK == newDragg.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window))
                    {
                        // The crease's delegates are set up for an insertion before the new bough
                        // is added.
                        parentCrease.InitDelegates(TreeMutationReason.Insert);
                        parentCrease.InsertBough(newDragg);
                        return true;
                    }
                    else
                    {
                        newDragg.Dispose();
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any failure logs the stack trace and returns false, leaving nothing inserted by
                // this path.
                Logging.Log(null, ex.StackTrace, LoggingType.Debug);
                return false;
            }
            finally
            {
                if (reset)
                {
                    doc.EnableAllViewMans(true);
                }
            }
        }

        public static bool CreateAndInsert(Vector3 refLineP1, Vector3 refLineP2, Vector3 pointOverhang, Document doc, BFoil foil, string undoText, BaseRoofSurface surface, RoofDraggMainProperties properties)
        {
            // Same flow without a tool or dialog: insertion happens at once, and the view managers
            // are re-enabled in finally when reset is true.
            bool reset = RennotraUtils.GetDisableAllViewMans(doc);
            try
            {
                RoofDraggMainProperties newProps = properties.Clone() as RoofDraggMainProperties;
                BaseRoofCrease parentCrease = surface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                Matrix34 matrix = parentCrease.CreaseProperties.Data.GetMatrix();
                Matrix34 inverse = Matrix34.Invert(matrix);
                Vector3 p1 = inverse.MultPoint(refLineP1);
                Vector3 p2 = inverse.MultPoint(refLineP2);
                Vector3 p3 = inverse.MultPoint(pointOverhang);

                // Reference points closer than 0.001 in crease space are rejected, so a near-zero
                // line creates nothing; for example, p1 (1, 0, 0) and p2 (1.0005, 0, 0) return
                // false.
                if (p1.GetDistanceTo(p2) < 0.001)
                {
                    return false;
                }

                // Here the reference line's two ends give start and end, in that order.
                newProps.DisToStart = p1.x;
                newProps.DisToEnd = p2.x;

                BaseRoofDragg newDragg = new BaseRoofDragg(doc, newProps);
                
                if (newDragg != null)
                {
                    // Wird für undo benötigt wenn das Dachelement erzeugt wird
                    newDragg.multiTool3D = null;
                    // No tool is recorded on an element created this way.
                    newDragg.Parent = parentCrease;

                    parentCrease.InitDelegates(TreeMutationReason.Insert);
                    parentCrease.InsertBough(newDragg);
                    
                    BaseRoofShape shape = parentCrease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                    // After insertion the enclosing roof shape's tree is updated without recording
                    // undo.
                    shape.UpdateTree(Document.UndoMode.None, null, false, true, false);

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Debug);
                return false;
            }
            finally
            {
                if (reset)
                {
                    doc.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Snaps pos to the nearest tile axis. A match within 0.0001 is returned as it is, and a
        /// tie goes to the lower axis. Example: axes 0, 30, 60 and pos 44 give 30; pos 46 gives 60.
        /// If no axis lies above pos, the axis below is
        /// returned. The loops assume the axis distances are in ascending order.
        /// </summary>
        public static double NextTileRow(BaseRoofTileSeperate tileSep, double pos)
        {
            double eps = 0.0001;

            // Neue Ziegelreihe wird am nächsten anliegenden Ziegel gesetzt
            double prevPos = 0.0;
            double nextPos = 0.0;
            DoubleCollection distances = tileSep.TileProperties.GetAxisDists();
            // First pass: remember the last axis below pos and stop at the first axis that is not
            // below it.
            foreach (DoubleObject item in distances)
            {
                if (Util.Abs(item.Value - pos) < eps)
                {
                    return item.Value; // wenn der element richtig ist
                }
                else if (item.Value < pos)
                {
                    prevPos = item.Value; // previous position
                    continue;
                }
                break;
            }
            // Second pass: take the first axis above pos.
            foreach (DoubleObject item in distances)
            {
                if (Util.Abs(item.Value - pos) < eps)
                {
                    return item.Value;
                }
                else if (item.Value > pos)
                {
                    nextPos = item.Value; // next position
                    break;
                }
            }
            // When no axis lies above, nextPos stays 0, the check fails and prevPos is returned.
            // When none lies below, prevPos stays 0, so axes 30 and 60 with pos 10 give 0 because
            // 10 is not more than 20. An empty axis list gives 0.
            if (nextPos > pos && pos - prevPos > nextPos - pos)
            {
                return nextPos;
            }
            return prevPos;
        }

        /// <summary>
        /// Fills Overhang, CountTileRows and TempFirstDistance in draggProps from the crease's
        /// battens, so that the overhang fits whole tile rows.
        /// </summary>
        public static void ComputeOverhang(Crease parentCrease, RoofDraggMainProperties draggProps, eChangeType change)
        {
            // TempFirstDistance starts as FirstDistance and keeps that value unless the non-circa
            // branch replaces it.
            draggProps.TempFirstDistance = draggProps.FirstDistance;
            // Without battens there are no rows to fit, so the overhang is taken unchanged from
            // CircaOverhang.
            if (!parentCrease.Battens.CreateBattens)
            {
                draggProps.Overhang = draggProps.CircaOverhang;
                return;
            }
            // pitch holds the cosine of the crease pitch and converts between horizontal and slope
            // lengths.
            double pitch = Util.Cos(parentCrease.Pitch);
            double firstAxis = parentCrease.Battens.GetDistanceEavespointToSecendBatten();
            double firstLatDist = parentCrease.Battens.FirstLathingDistance;

            // The extra overhang beyond the crease's own overhang is converted to slope length.
            // heightDifference adds firstAxis and contourDist1 subtracts it again below, so
            // contourDist1 equals this slope length.
            double circaDistance = draggProps.CircaOverhang - parentCrease.Overhang;
            double overhangDifference = circaDistance / pitch;
            double heightDifference = overhangDifference + firstAxis;

            // Circa mode rounds the extra slope length to whole lathing distances, or keeps the
            // row count when the user changed it, and derives a horizontal overhang of crease
            // overhang + count × LathingDistance × cos. Example: crease overhang 0.5,
            // CircaOverhang 0.9, pitch 60° and LathingDistance 0.35 give 0.8 / 0.35 ≈ 2.29, count
            // 2 and Overhang 0.5 + 0.35 × 2 × 0.5 = 0.85.
            if (draggProps.IsCircaOverhang)
            {
                double located = heightDifference;
                double contourDist1 = located - firstAxis;

                // Tile-Count
                int tileCount = Convert(contourDist1 / parentCrease.Battens.LathingDistance);
                if (change == eChangeType.TileRowCount)
                {
                    tileCount = draggProps.CountTileRows;
                }
                draggProps.CountTileRows = tileCount;
                double tileHeight = parentCrease.Battens.LathingDistance * tileCount;
                tileHeight += firstAxis;
                double contourDist2 = parentCrease.Overhang / pitch - firstAxis;
                draggProps.Overhang = (contourDist2 + tileHeight) * pitch;
                draggProps.TempFirstDistance = draggProps.FirstDistance;
            }
            else
            {
                // Otherwise the count is the truncated quotient plus one, and TempFirstDistance
                // gets heightDifference minus that many lathing distances. With the numbers above
                // and firstAxis 0.3, this gives count 3 and 1.1 − 1.05 = 0.05.
                double located = heightDifference;
                double contourDist1 = located - firstAxis;

                // Tile-Count
                int tileCount = (int)(contourDist1 / parentCrease.Battens.LathingDistance) + 1;
                if (change == eChangeType.TileRowCount)
                {
                    tileCount = draggProps.CountTileRows;
                }
                draggProps.CountTileRows = tileCount;
                double diff = heightDifference - tileCount * parentCrease.Battens.LathingDistance;

                draggProps.TempFirstDistance = diff;
            }
        }

        /// <summary>
        /// Rounds to whichever of (int)value and (int)value + 1 is nearer, with a tie going to the
        /// first: 2.29 gives 2, 2.6 gives 3 and 2.5 gives 2. The cast truncates toward zero, so for
        /// negative values both candidates lie at or above value, and -2.7 gives -2.
        /// </summary>
        private static int Convert(double value)
        {
            int pred = (int)value;
            int next = pred + 1;
            double diffLow = Util.Abs(pred - value);
            double diffHight = Util.Abs(next - value);
            if (diffLow < diffHight)
            {
                return pred;
            }
            if (diffLow > diffHight)
            {
                return next;
            }
            return pred;
        }
        
        /// <summary>
        /// Builds the outline in crease-local 2D coordinates. x runs between the start and end
        /// distances, with points at y = 0 and at negative y down to the overhang depth. Returns
        /// null when there is no crease or on any exception.
        /// </summary>
        public static Poly2 GetContourPoly(RoofDraggMainProperties props, BaseRoofCrease creaseElement, bool inPitch)
        {
            try
            {
                if (creaseElement == null)
                {
                    return null;
                }

                Poly2 resultPoly = new Poly2();
                double dis1 = props.DisToStart;
                double dis2 = props.DisToEnd;
                // Only the first tile separation found under the crease is used for snapping;
                // without one, the distances are used as given.
                BaseObjectCollList tileSepList = creaseElement.FindChildren(typeof(BaseRoofTileSeperate), true);
                if (tileSepList.Count > 0)
                {
                    BaseRoofTileSeperate tileSep = tileSepList[0] as BaseRoofTileSeperate;
                    if (tileSep != null)
                    {
                        // Side offsets are added after snapping; for example, DisToStart 44 on
                        // axes 0, 30 and 60 with DisTileRowLeft 5 gives 35.
                        if (props.IsTileRowLeft)
                        {
                            dis1 = NextTileRow(tileSep, props.DisToStart);
                            dis1 += props.DisTileRowLeft;
                        }
                        if (props.IsTileRowRight)
                        {
                            dis2 = NextTileRow(tileSep, props.DisToEnd);
                            dis2 += props.DisTileRowRight;
                        }
                    }
                }

                double overhang = 0;
                // In circa mode Overhang holds the value fitted by ComputeOverhang; otherwise
                // CircaOverhang is used directly.
                if (props.IsCircaOverhang)
                {
                    overhang = props.Overhang;
                }
                else
                {
                    overhang = props.CircaOverhang;
                }
                double division = 1;
                double overhangCrease = overhang;
                // In pitch, depths are divided by cos(pitch) to turn horizontal overhang into
                // slope length: 0.85 at 60° becomes 1.7.
                if (inPitch)
                {
                    double pitch = creaseElement.CreaseProperties.Data.Pitch;
                    division = 1 / Util.Cos(pitch);
                }
                double sideDistance = dis2 - dis1;
                // When the span is narrower than two side insets, DraggDistSide is cut to half the
                // span and written back into props, so the change persists. Example: span 0.4 and
                // DraggDistSide 0.5 give 0.2.
                if (sideDistance < props.DraggDistSide * 2)
                {
                    double overallDist = (props.DraggDistSide * 2);
                    double portion = (1 / overallDist) * props.DraggDistSide;
                    props.DraggDistSide = sideDistance * portion;
                }

                switch (props.DraggType)
                {
                    // Unknown types fall back to the rectangle: the span at y = 0 and the same
                    // span at full depth.
                    case eDraggType.rectangle:
                    default:
                        resultPoly.Points.Add(new Vector2(dis1, 0));
                        resultPoly.Points.Add(new Vector2(dis2, 0));
                        resultPoly.Points.Add(new Vector2(dis2, -overhangCrease * division));
                        resultPoly.Points.Add(new Vector2(dis1, -overhangCrease * division));
                        break;

                    // The trapezium's sides stop DraggDistFront short of full depth, and its far
                    // edge is inset by DraggDistSide from each end, giving six points.
                    case eDraggType.trapezium:
                        resultPoly.Points.Add(new Vector2(dis1, 0));
                        resultPoly.Points.Add(new Vector2(dis2, 0));
                        resultPoly.Points.Add(new Vector2(dis2, (-overhangCrease + props.DraggDistFront) * division));
                        resultPoly.Points.Add(new Vector2(dis2 - props.DraggDistSide, -overhangCrease * division));
                        resultPoly.Points.Add(new Vector2(dis1 + props.DraggDistSide, -overhangCrease * division));
                        resultPoly.Points.Add(new Vector2(dis1, (-overhangCrease + props.DraggDistFront) * division));
                        break;

                    // The triangle's apex sits at full depth, midway between the two distances.
                    case eDraggType.triangle:
                        resultPoly.Points.Add(new Vector2(dis1, 0));
                        resultPoly.Points.Add(new Vector2(dis2, 0));
                        resultPoly.Points.Add(new Vector2(dis1 + sideDistance / 2, -overhangCrease * division));
                        break;
                }
                // Repeated points are dropped; they occur in the trapezium when DraggDistFront or
                // DraggDistSide is 0.
                resultPoly.RemoveDuplicates();

                return resultPoly;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Debug);
                return null;
            }
        }

        /// <summary>
        /// Returns true when TransformObj is among the requested modifications, and false
        /// otherwise.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            if (FlagSet.AnyFlagsSet(modification, Modifications.TransformObj))
            {
                return true;
            }
            return false;
        }
    }
} 
