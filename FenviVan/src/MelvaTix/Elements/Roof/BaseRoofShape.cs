/*
 * Models a roof as one section per outline edge, each holding creases, surfaces and dormers, and
 * turns that tree into computed roof geometry, layers, solids and timber structure. Section data
 * is copied into the Roof model by CopyValuesTo, computed by RebuildSurfaces into surfaces and
 * cladding and double-roof layers, and then PrepareSolidGeometry and ConstructSolidGeometryEx
 * build solids, beams, chimney holes and window and panel placements. Dialog edits go to a deep
 * clone held in ShapeProps.TheRoofBuffer, which RebuildTree later swaps in through ReplaceRoof.
 * Moves and other transforms take the tree out of the document, change the section edges, rebuild
 * and put the tree back. Static members convert old roofs once a document has loaded and find roof
 * parts that have lost their roof.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using static Brivelin.CyMath.Util;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;

using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof.Cladding;

using Application = Brivelin.CyCore.Application;

namespace FenviVan.MelvaTix.Elements.Roof
{
    [Serializable] public partial class BaseRoofShape : BaseRoof, IAECTreeElement, IReshapeable
    {
        /// <summary>
        /// Chimneys from every story and foil of the current building, with duplicates at the same
        /// XY position removed. Null until they are first collected.
        /// </summary>
        internal BaseObjectCollList chimneys;
        /// <summary>
        /// Cleared whenever the roof layers are reinitialised.
        /// </summary>
        internal CyRoofStyle cachedRoofLayer;

        /// <summary>
        /// Lower double-roof layer. ComputeDoubleRoofLayers sets it from the creases that have a
        /// double roof or are verges, and points each such crease's data at its layer crease
        /// through DoubleRoofCreaseReferenceBottom. It is reset to null at the start of every
        /// computation, so it can be null even on a roof that had a double roof before.
        /// </summary>
        protected CyRoofStyle roofDoubleLayerBottom;
        /// <summary>
        /// Shared by PrepareSolidGeometry, which creates and shows it only when progress is asked
        /// for, and ConstructSolidGeometryEx, which updates it and always closes and clears it in
        /// its finally block. Outside one solid construction with progress it is null, and every
        /// use checks for that.
        /// </summary>
        protected CyProgressDialog progressDialog;
        /// <summary>
        /// Outline contours of the parent story, captured during solid preparation.
        /// </summary>
        protected Poly2List tempOutLineConturs;

        /// <summary>
        /// Old roofs waiting to be converted when the document has finished loading. Null when none
        /// are pending.
        /// </summary>
        private static List<BaseRoof> roofsToConvert;

        /// <summary>
        /// Same as the five-argument constructor with createShapeStructure set to true, so sections
        /// and default creases are always built from the outline.
        /// </summary>
        public BaseRoofShape(Document doc, BStory story, Poly3 inputPolygon, RoofShapeProperties props)
          : this(doc, story, inputPolygon, props, true)
        {
        }

        /// <summary>
        /// Builds a roof from a 3D outline: the outline is closed, flattened to XY and made
        /// counter-clockwise, and with createShapeStructure true one section holding one default
        /// crease is created per edge. A clone of props is stored, not the caller's object. With
        /// createShapeStructure false the roof gets properties and materials but no sections, and
        /// the caller must add them.
        /// </summary>
        public BaseRoofShape(Document doc, BStory story, Poly3 inputPolygon, RoofShapeProperties props, bool createShapeStructure)
          : base(doc, story, null, null)
        {
            // An empty outline returns straight after the base constructor. No properties,
            // materials or sections are added, so the roof has no RoofProps.
            if (inputPolygon.EdgeCount == 0)
            {
                return;
            }

            drawingPriority = AECManager.wallDrawingPriority + 1;

            double m = story.CurrentFoil.WorkingPlane.PlanePoint.z;
            double n = story.Foil.WorkingPlane.PlanePoint.z;

            // From here on the outline is a ring, so an edge runs from the last point back to the
            // first and counts as a section edge in CreateShapeStructure.
            inputPolygon.Closed = true;
            // A closed outline given with its first point repeated at the end would produce a
            // zero-length last edge, so the duplicate is dropped.
            if (inputPolygon.Points[0].Equals(inputPolygon.Points[inputPolygon.Points.Count - 1]))
            {
                inputPolygon.Points.RemoveAt(inputPolygon.Points.Count - 1);
            }

            double og = inputPolygon.Points[0].z;

            // Only the XY projection goes on. The sections below are created from this 2D polygon,
            // so the heights of the input points do not reach the section edges.
            Poly2 ppp = inputPolygon.Flatten(AxisType.XY);

            // verlaessliche Eingabe pruefen und Windung verifizieren

            if (ppp.Winding == WindingRule.CW)
            {
                // The sections are built in counter-clockwise order. A clockwise input outline is
                // reversed first, so every reference edge runs the same way round the roof.
                ppp.Points.Reverse();
            }

            // The clone is added to objectProps. RoofProps and ShapeProps find it there by type,
            // and CreateShapeStructure reads it through RoofProps.
            RoofShapeProperties _Props = props.Clone() as RoofShapeProperties;
            objectProps.Add(_Props);

            // Visual and base materials are set up here, before any section exists. The
            // properties-only constructor further down clones the visual materials too but does
            // not call InitMaterials.
            CloneAndUpdateVisuMaterials();

            // base materials handling

            InitMaterials();

            if (createShapeStructure)
            {
                // This must come after the properties are added above. CreateShapeStructure
                // returns without creating anything when RoofProps is not shape properties. A
                // closed square of side 10 gives four sections with one crease each.
                CreateShapeStructure(new Poly3(ppp));
            }
        }

        /// <summary>
        /// Stores the given properties object itself, not a clone, and creates no sections.
        /// ConvertIntoShapeStructure uses this form and adds the converted sections and dormers
        /// afterwards. Unlike the outline constructor, it also sets ParentStory directly.
        /// </summary>
        public BaseRoofShape(Document doc, BStory story, RoofShapeProperties props)
          : base(doc, story, null, null)
        {
            drawingPriority = AECManager.wallDrawingPriority + 1;
            objectProps.Add(props);
            ParentStory = story;
            CloneAndUpdateVisuMaterials();
        }

        /// <summary>
        /// Copy constructor used by Clone, which then gives the copy a new GUID. All copying is
        /// done in the base class.
        /// </summary>
        public BaseRoofShape(BaseRoofShape source)
          : base(source)
        {
        }

        /// <summary>
        /// Builds only from the properties and passes true to the base, which the next constructor
        /// names createVisuMats. Nothing is taken from the roof given as the second argument.
        /// </summary>
        public BaseRoofShape(RoofShapeProperties properties, BaseRoofShape source)
          : base(properties, true)
        {
        }

        /// <summary>
        /// NewRoof uses this form. With createVisuMats false, the new roof then receives its
        /// sections from the source roof through ReplaceRoof.
        /// </summary>
        public BaseRoofShape(RoofShapeProperties properties, bool createVisuMats)
          : base(properties, createVisuMats)
        {
        }

        /// <summary>
        /// Deserialization constructor. All stored state is restored by the base class, and the
        /// surfaces are reassigned later in OnDeserializationFinished.
        /// </summary>
        protected BaseRoofShape(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }

        //
        // IRoof interface methods and properties
        //

        public override Poly3List GetSurfaces(RoofStyleBaseProperties.RoofSurfaceFlags surfaceFlags)
        {
            // Collects the current surface polygon of every roof surface element below the roof.
            // IncludeDormerSurface switches the child search to the form that also names
            // BaseDormer, and IncludePlaneElementHeight returns lifted copies instead of the live
            // surfaces.
            try
            {
                BaseObjectCollList childList;

                if (FlagSet.AnyFlagsSet(surfaceFlags, RoofStyleBaseProperties.RoofSurfaceFlags.IncludeDormerSurface))
                {
                    childList = FindChildren(typeof(BaseRoofSurface), true, typeof(BaseDormer));
                }
                else
                {
                    childList = FindChildren(typeof(BaseRoofSurface), true);
                }

                Poly3List surfaceList = new Poly3List();

                // Without IncludePlaneElementHeight the list holds the children's own surface
                // objects, so changing them changes the roof. With the flag each surface is copied
                // and moved up by the level height: a level at 2.8 lifts a point at z 1.0 to 3.8.
                Matrix34 matTrans = null;
                if (FlagSet.AnyFlagsSet(surfaceFlags, RoofStyleBaseProperties.RoofSurfaceFlags.IncludePlaneElementHeight))
                {
                    matTrans = Matrix34.Translation(0, 0, GetLevelZ());
                }

                // Children whose surface has not been computed are skipped, so the list can be
                // shorter than the number of surface elements.
                foreach (BaseRoofSurface obj in childList)
                {
                    if (obj.RoofSurface != null)
                    {
                        if (matTrans == null)
                        {
                            surfaceList.Add(obj.RoofSurface);
                        }
                        else
                        {
                            surfaceList.Add(AECRoofSurface.SurfacePolyCloneFrom(obj.RoofSurface, matTrans));
                        }
                    }
                }

                return surfaceList;
            }
            catch (Exception e)
            {
                // On any failure the error is logged and null is returned, not an empty list, so
                // callers have to test for null.
                Logging.Log(this, e);
                return null;
            }
        }

        public override RoofCrease GetRoofCreaseAtPos(Vector3 pos)
        {
            // Finds the first crease, in child order, whose surface contains pos. It writes pos.z
            // as an absolute height on that surface and returns the crease data, or null when no
            // crease contains the position.
            try
            {
                BaseObjectCollList childList = FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormer));

                double z = GetLevelZ();

                foreach (BaseRoofCrease obj in childList)
                {
                    BaseRoofSurface surface = obj.IsPosInside(pos);
                    if (surface != null)
                    {
                        // On a sloped surface pos.z is read from its plane at pos.x, pos.y. On a
                        // vertical surface, whose normal z is near zero, the given z is kept. The
                        // level is added in both cases: plane z = 0.5·x, pos x 2 and level 3 give
                        // 1 + 3 = 4.
                        Plane plane = surface.RoofSurface.GetPolygonPlane();
                        if (!Util.NearZero(plane.Normal.z))
                        {
                            pos.z = plane.GetZHeightAt(pos.x, pos.y);
                        }
                        pos.z += z;
                        return obj.CreaseProperties.Data;
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return null;
            }
        }

        // method InitDelegatesWithRoofAsRoot
        public static bool InitDelegatesWithRoofAsRoot(bool maybeGroup, AECElement theElement, TreeMutationReason reason)
        {
            // Delegates are routed only for elements below a roof. Otherwise false is returned and
            // the caller falls back to its own handling.
            AECElement theRoof = theElement.FindParent(typeof(BaseRoofShape)) as AECElement;

            // Returns false when the element has no roof shape above it, so InitDelegates and
            // other callers use their own delegate setup.
            if (theRoof == null)
            {
                return false;
            }

            // Inside a merge group the group takes rebuilds, so the merged roofs are recomputed
            // together. Updates, update data and transform handling still go to the roof.
            if (maybeGroup)
            {
                BaseRoofMergeGroup theGroup = theRoof.FindParent(typeof(BaseRoofMergeGroup)) as BaseRoofMergeGroup;
                if (theGroup != null)
                {
                    // Every listed reason shares the default branch. Only RemoveElement is handled
                    // differently, and the list of cases only documents which reasons are
                    // expected.
                    switch (reason)
                    {
                        // Removal is never routed through the roof.
                        case TreeMutationReason.RemoveElement:
                            {
                                return false;
                            }

                        case TreeMutationReason.MoveElement:
                        case TreeMutationReason.RotateElement:
                        case TreeMutationReason.MirrorElement:
                        case TreeMutationReason.ScaleElement:
                        case TreeMutationReason.TransformElement:
                        case TreeMutationReason.ReshapeElement:
                        case TreeMutationReason.AddElement:
                        case TreeMutationReason.ChangeElement:
                        default:
                            {
                                theElement.Tree.SetUndoEntryDelegate = theElement;
                                theElement.Tree.SetUpdateDelegates = theRoof;
                                theElement.Tree.SetRebuildDelegates = theGroup;
                                theElement.Tree.SetGetUpdateDataDelegate = theRoof;
                                theElement.Tree.SetTransformedTreeDelegate = theRoof;
                                return true;
                            }
                    }
                }
            }

            // Reached without a merge group, or when maybeGroup is false. The roof then takes
            // updates, rebuilds, update data and the transformed-tree callback, and only the undo
            // entry stays with the element.
            switch (reason)
            {
                case TreeMutationReason.RemoveElement:
                    {
                        return false;
                    }

                case TreeMutationReason.MoveElement:
                case TreeMutationReason.RotateElement:
                case TreeMutationReason.MirrorElement:
                case TreeMutationReason.ScaleElement:
                case TreeMutationReason.TransformElement:
                case TreeMutationReason.ReshapeElement:
                case TreeMutationReason.AddElement:
                case TreeMutationReason.ChangeElement:
                default:
                    {
                        theElement.Tree.SetUndoEntryDelegate = theElement;
                        theElement.Tree.SetUpdateDelegates = theRoof;
                        theElement.Tree.SetRebuildDelegates = theRoof;
                        theElement.Tree.SetGetUpdateDataDelegate = theRoof;
                        theElement.Tree.SetTransformedTreeDelegate = theRoof;
                        return true;
                    }
            }
        }

        // method InitDelegates
        public override void InitDelegates(TreeMutationReason reason)
        {
            // Passing true lets a roof inside a merge group hand its rebuilds to the group. When
            // the helper declines, because no roof was found above or the reason is a removal, the
            // base delegate setup runs.
            if (InitDelegatesWithRoofAsRoot(true, this, reason))
            {
                return;
            }

            base.InitDelegates(reason);
        }

        // method GetUpdateData
        public override object GetUpdateData(TreeMutationReason reason)
        {
            // The roof is its own update data. RebuildTree accepts a BaseRoofShape as data and
            // reads the dialog buffer from its ShapeProps.
            return this;
        }

        /// <summary>
        /// Returns false for roof windows, beam areas, angle/valley beams and valley boards, and
        /// for their subclasses, because is matches derived types. Any other sender, including
        /// null, returns true. RebuildTree recomputes roof surfaces only when this returns true.
        /// </summary>
        internal static bool IsRoofRebuildRequired(AECElement srcElement)
        {
            if (srcElement is BaseRoofWindow)
            {
                return false;
            }
            if (srcElement is FenviVan.MelvaTix.Elements.Beams.BaseBeamArea)
            {
                return false;
            }
            if (srcElement is BeamAngleValley)
            {
                return false;
            }
            if (srcElement is BeamValleyBoard)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The list is emptied first so that the update refills it instead of adding to old
        /// entries. ShapeProps must be set, or this throws.
        /// </summary>
        public void UpdateVisuMaterials()
        {
            visualizationMaterials.Clear();

            ShapeProps.Materials.CloneOrInstantiateVisuMaterials();
            ShapeProps.Materials.UpdateVisuMaterials(visualizationMaterials);
        }

        /// <summary>
        /// Rebuilds the roof in a fixed order: an optional beam-area rebuild, surfaces or a
        /// buffered replacement roof, solids with the statical structure, and then the dormer
        /// walls. Each stage advances the overall bar twice. Errors are logged and not passed on.
        /// </summary>
        public virtual void RebuildTree(AECElement sender, object data)
        {
            // A beam area passed as data rebuilds its own tree before the roof is rebuilt.
            FenviVan.MelvaTix.Elements.Beams.BaseBeamArea treeArea = data as FenviVan.MelvaTix.Elements.Beams.BaseBeamArea;
            if (treeArea != null)
            {
                treeArea.RebuildTree(null, null);
            }

            CyProgressDialog theDialog = null;
            // Clipping stays disabled for the whole rebuild and is enabled again only if this call
            // disabled it.
            bool releaseDisable = AECManager.DisableClipping();

            // The cached dormer surfaces refer to the old roof, so they are discarded before the
            // roof changes.
            DormerToolBase.ClearRoofSurfaceBuffer();

            try
            {
                // Roof windows, beam areas, angle/valley beams and valley boards do not trigger a
                // surface recompute. In those cases only the solids and dormer walls are rebuilt.
                bool roofExists = IsRoofRebuildRequired(sender);

                // Counted once only to decide whether to show the dialog, and not used afterwards.
                BaseObjectCollList roofCreaseList = FindChildren(typeof(BaseRoofCrease), true);

                theDialog = new CyProgressDialog();
                theDialog.Text = ResourceHelper.GetString("strRoofStructureProgressTitle");
                theDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
                theDialog.ShowBothBars = false;

                // The progress dialog is shown only for a real roof rebuild with more than 10
                // creases, or whenever the carpentry plugin is present. It is still created and
                // updated in every other case.
                if (roofExists && roofCreaseList.Count > 10 || RoofUtils.TestExistCarpentryPlugin(this))
                {
                    theDialog.Show(Application.MDIWindow);
                }

                int progressCounterMax = 8;
                theDialog.OverallMaximum = progressCounterMax;

                // A buffer is found only when data is a BaseRoofShape with shape properties. Any
                // other data, such as the beam area handled above, leads to the plain surface
                // recompute.
                BaseRoofShape roofBuffer = null;

                BaseRoofShape dlgRoof = data as BaseRoofShape;
                if (dlgRoof != null && dlgRoof.ShapeProps != null)
                {
                    roofBuffer = dlgRoof.ShapeProps.TheRoofBuffer;
                }

                // A buffered roof, the copy edited in the dialog, replaces the sections. The
                // buffer is cleared afterwards so that it is applied only once.
                if (roofBuffer != null)
                {
                    theDialog.OverallText = ResourceHelper.GetString("strProgressComputeRoofstyle");
                    theDialog.OverallValue++;

                    // roofExists becomes the compute flag, so a sender that needs no surface
                    // recompute, such as a roof window, still gets the new sections but no
                    // recomputed surfaces.
                    ReplaceRoof(roofBuffer, roofExists);
                    dlgRoof.ShapeProps.TheRoofBuffer = null;

                    theDialog.OverallValue++;
                }
                else
                {
                    theDialog.OverallText = ResourceHelper.GetString("strProgressComputeRoofstyle");
                    theDialog.OverallValue++;

                    if (roofExists)
                    {
                        ComputeRoofSurfaces();
                    }
                    theDialog.OverallValue++;
                }

                // The answer becomes the calcTimberDetails argument below. False makes
                // PrepareSolidGeometry limit NC generation to the restricted level list.
                bool restrictPosNumber = RoofUtils.AskTimberDetailsRestrict(this);

                // Rebuild the underlying tree before solid construction
                theDialog.OverallText = ResourceHelper.GetString("strProgressRoofInsertComponents");
                theDialog.OverallValue++;

                // The statical structure is always computed here. Progress is passed as false
                // because this method already shows its own dialog.
                ConstructSolidGeometryEx(true, restrictPosNumber, false);
                theDialog.OverallValue++;

                // We have to update any walls that are inserted into dormers
                theDialog.OverallText = ResourceHelper.GetString("strProgressRoofUpdateDormerWalls");
                theDialog.OverallValue++;

                UpdateRoofDormerWalls();
                theDialog.OverallValue++;
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed. The finally block still closes the dialog and
                // enables clipping only if this call disabled it.
                Logging.Log(this, e);
            }
            finally
            {
                if (theDialog != null)
                {
                    theDialog.Close();
                    theDialog = null;
                }

                if (releaseDisable)
                {
                    AECManager.EnableClipping();
                }
            }
        }

        public override void TransformedTree()
        {
            // After the base handling, asks the tree which element rebuilds for transforms and
            // then looks that element up among this roof's parents.
            base.TransformedTree();

            AECElement rebuildEle = Tree.GetRebuildElement(TreeMutationReason.TransformElement) as AECElement;
            if (rebuildEle != null)
            {
                rebuildEle = FindParent(rebuildEle) as AECElement;
                // The rebuild is repeated here only when the rebuild element found above is some
                // parent, not this roof. The tree is taken out of the document before the rebuild
                // and put back into the same foil.
                if (rebuildEle != null && !rebuildEle.Equals(this))
                {
                    // Remove the tree from the document
                    BFoil theFoil = Foil;
                    // The foil is read before removal because the tree must go back into the same
                    // foil.
                    Tree.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

                    // Rebuild the underlying tree before insertion
                    Tree.RebuildTree(null);

                    // Reinsert the tree back into the document
                    Tree.InsertTreeToDocument(TreeArgs.defaultTreeArgs, theFoil);
                }
            }
        }

        public static void ReroutePropertiesDialog(ReroutePropertiesDialogEventArgs e)
        {
            // Finds the first selected object of a sheet, cladding area, coupling purlin area or
            // plain roof surface type that lies under a roof shape, and opens that roof's dialog
            // instead. e.called tells the caller whether a roof was found, even when the dialog
            // itself failed.
            BaseRoofShape theRoof = null;

            try
            {
                foreach (BaseObject obj in e.SelectedObjects)
                {
                    AECElement theElement = null;
                    // BaseRoofSurface is matched by exact type, so its subclasses are not
                    // rerouted. The other three types are matched with is and include subclasses.
                    if (obj is FenviVan.MelvaTix.Elements.Roof.Cladding.SheetBaseElement || obj is FenviVan.MelvaTix.Elements.Roof.Cladding.SheetCladdingAreaElement || obj is FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlinArea || obj.GetType() == typeof(BaseRoofSurface))
                    {
                        theElement = obj as AECElement;
                    }

                    if (theElement != null)
                    {
                        theRoof = theElement.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                    }

                    if (theRoof != null)
                    {
                        break;
                    }
                }

                if (theRoof != null)
                {
                    RoofShapeProperties props = theRoof.ShapeProps;

                    // show the dialog to input the props, if an error occurs, go on with the old props
                    e.DialogResult = theRoof.ShowDialog(Application.MDIWindow);
                    if (e.DialogResult == DialogResult.OK)
                    {
                        // Only an OK result reports the roof as changed. Cancel or any other
                        // result leaves the list empty.
                        e.ChangedObjects.Add(theRoof);
                    }
                }
            }
            catch
            {
                // On any failure nothing is reported as changed and the result is forced to
                // Cancel, so the caller applies no change.
                e.ChangedObjects.Clear();
                e.DialogResult = DialogResult.Cancel;
            }
            finally
            {
                e.called = (theRoof != null);
            }
        }

        /// <summary>
        /// True when no crease outside dormer shapes has a fixed width above 0.0001. One fixed
        /// crease is enough to make it false. Setting true clears every fixed width to 0. Setting
        /// false freezes each crease at its current SectionWidth, so a crease 4.2 wide gets
        /// FixWidth 4.2. The getter returns false after an error.
        /// </summary>
        public bool SectionWidthAutomatic
        {
            get
            {
                try
                {
                    BaseObjectCollList creaseList = FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape));
                    foreach (BaseRoofCrease crease in creaseList)
                    {
                        if (crease.CreaseProperties.Data.FixWidth > 0.0001)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                    return false;
                }
            }
            set
            {
                try
                {
                    BaseObjectCollList creaseList = FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape));
                    foreach (BaseRoofCrease crease in creaseList)
                    {
                        if (value)
                        {
                            crease.CreaseProperties.Data.FixWidth = 0;
                        }
                        else
                        {
                            crease.CreaseProperties.Data.FixWidth = crease.CreaseProperties.Data.SectionWidth;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                }
            }
        }

        private bool ComputeRoofSurfaces()
        {
            try
            {
                // The result is that of the last RebuildSurfaces call. When the first pass fails,
                // no second pass runs and false is returned.
                bool isUpdated = false;

                BaseObjectCollList draggList = FindChildren(typeof(BaseRoofDragg), true);
                BaseObjectCollList roofTiceList = FindChildren(typeof(BaseRoofTileSeperate), true);

                // When the roof has both draggs and separate tile elements, it is computed twice.
                // The first pass skips the cladding layers. The tile layer distances are then
                // taken from each crease's first surface, and the second pass builds all layers
                // with those distances.
                if (draggList.Count > 0 && roofTiceList.Count > 0)
                {
                    if (RebuildSurfaces(false))
                    {
                        foreach (BaseRoofTileSeperate roofTile in roofTiceList)
                        {
                            BaseRoofCrease crease = roofTile.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                            if (crease != null)
                            {
                                // Crossing creases are updated before the layer distances are read
                                // from the crease's surfaces.
                                crease.UpdateCrossingCreases();
                                BaseObjectCollList roofSurface = crease.FindChildren(typeof(BaseRoofSurface), false);
                                if (roofSurface.Count > 0)
                                {
                                    // Only the first surface of the crease is used to set the
                                    // layer distances.
                                    roofTile.TileProperties.InitLayerDistances(roofSurface[0] as BaseRoofSurface);
                                }
                            }
                        }

                        isUpdated = RebuildSurfaces(true);
                    }
                }
                else
                {
                    isUpdated = RebuildSurfaces(true);
                }

                return isUpdated;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
        }

        private void ReattachRoofWindows()
        {
            // Makes this roof the parent of every roof window in Openings and lets each window
            // react. ReplaceRoof calls it after the sections have been replaced. Other openings
            // are skipped.
            try
            {
                foreach (BaseOpening op in Openings)
                {
                    BaseRoofWindow roofWindow = op as BaseRoofWindow;
                    if (roofWindow != null)
                    {
                        roofWindow.Parent = this;
                        roofWindow.OnParentChanged();
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void ReattachRoofPanels()
        {
            // Gives every direct roof panel child this roof as parent again and lets it react.
            // Panels deeper in the tree are not visited.
            try
            {
                foreach (IAECElement ele in Children)
                {
                    AECElement child = ele as AECElement;
                    BaseRoofPanel roofPanel = child as BaseRoofPanel;
                    if (roofPanel != null)
                    {
                        roofPanel.Parent = this;
                        roofPanel.OnParentChanged();
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        public bool ReplaceRoof(BaseRoofShape src, bool compute)
        {
            // Replaces this roof's sections with deep clones of src's sections, relinks them and
            // copies dormer wall links. With compute true it also recomputes surfaces and
            // reattaches windows and panels. Returns false only after an exception or a failed
            // computation.
            try
            {
                // Replacing a roof with itself only recomputes, when asked to.
                if (src != null && !Equals(src))
                {
                    // Existing sections are removed before the clones are added. Both lists are
                    // taken from direct children only, so sections keep their order.
                    BaseObjectCollList sections = FindChildren(typeof(BaseRoofSection), false);
                    foreach (BaseRoofSection sec in sections)
                    {
                        // Sections are removed without undo entries. ReplaceRoof itself records no
                        // undo, which is left to the caller.
                        RemoveChildElement(sec, false);
                    }

                    BaseObjectCollList sections2 = src.FindChildren(typeof(BaseRoofSection), false);
                    foreach (BaseRoofSection sec2 in sections2)
                    {
                        // Each source section is cloned with all its children, so its creases and
                        // dormers come along into this roof.
                        BaseRoofSection sec3 = sec2.CloneWithChildren(null, true, null, true) as BaseRoofSection;
                        AddChildElement(sec3, false);
                    }

                    // This has to run after the clones are added. Sections are matched by index,
                    // and the source sections are relinked to their own parent and opposite
                    // sections.
                    ReconnectClonedSections(this, src);
                    // Dormer shapes are paired by position in the recursive lists of both roofs,
                    // so the clones must keep the order of src.
                    src.CopyDormerDataTo(this);

                    if (compute)
                    {
                        bool isUpdated = ComputeRoofSurfaces();
                        // Windows and panels are reattached only after the surfaces have been
                        // recomputed, so they are placed on the new creases.
                        ReattachRoofWindows();
                        ReattachRoofPanels();
                        return isUpdated;
                    }

                    return true;
                }
                else if (compute)
                {
                    return ComputeRoofSurfaces();
                }

                return true;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
        }

        public bool Replace(BaseRoofShape newRoof)
        {
            try
            {
                // Null is turned into an exception that the catch below logs, so the method
                // returns false instead of throwing.
                if (newRoof == null)
                {
                    throw new BaseArgumentNullException();
                }

                // Surfaces are always recomputed, and solids are then rebuilt with the statical
                // structure and without progress. The result of ReplaceRoof is not checked, so
                // true means only that nothing threw.
                ReplaceRoof(newRoof, true);

                ConstructSolidGeometryEx(true, false);

                return true;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
        }

        private bool UpdateRoofDormerWalls()
        {
            // Updates every wall found at any depth below the roof. Clipping stays disabled during
            // the updates and is enabled again only if this call disabled it.
            bool release = AECManager.DisableClipping();
            try
            {
                BaseObjectCollList wallList = FindChildren(typeof(BaseWall), true);
                if (wallList.Count > 0)
                {
                    foreach (BaseWall obj in wallList)
                    {
                        try
                        {
                            // Update one wall
                            AECManager.UpdateOneWall(obj, false);
                        }
                        catch (Exception e)
                        {
                            Logging.Log(this, e);
                        }
                    }
                }

                return wallList.Count > 0;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
            finally
            {
                if (release)
                {
                    AECManager.EnableClipping();
                }
            }
        }

        public bool ReplaceRoofInDocument(bool computeRoofsurfaces, BFoil foil)
        {
            // Rebuilds the roof while its tree is out of the document: remove, optionally compute
            // surfaces, construct solids, reinsert into the foil, update dormer walls. A roof
            // inside a merge group hands all of this to the group and returns the group's result.
            DormerToolBase.ClearRoofSurfaceBuffer();

            CyProgressDialog pgDialog = null;
            bool releaseDisable = AECManager.DisableClipping();
            bool disableAllViewMans = false;
            try
            {
                BaseRoofMergeGroup theGroup = Parent as BaseRoofMergeGroup;
                if (theGroup != null)
                {
                    BaseRoofMergeGroup.DocumentReplaceParameter param = new BaseRoofMergeGroup.DocumentReplaceParameter();
                    // A null oldRoof is passed to the group together with the caller's compute
                    // flag.
                    param.oldRoof = null;
                    param.computeSurfaces = computeRoofsurfaces;
                    return theGroup.ReplaceRoofInDocument(param);
                }

                // Without a foil argument, the roof's own foil is looked up by FoilGuid. When no
                // foil has that GUID, myfoil stays null and is passed on as it is.
                BFoil myfoil = foil;
                if (foil == null)
                {
                    myfoil = Document.FindBaseObjectByGuid(FoilGuid) as BFoil;
                }

                pgDialog = new CyProgressDialog();
                pgDialog.Text = ResourceHelper.GetString("strRoofStructureProgressTitle");
                pgDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
                pgDialog.ShowBothBars = false;
                pgDialog.Show(Application.MDIWindow);

                // 9 steps, plus 2 for surface computation: 11 with computation and 9 without.
                int progressCounterMax = 9;
                if (computeRoofsurfaces)
                {
                    progressCounterMax += 2;
                }
                pgDialog.OverallMaximum = progressCounterMax;

                // The returned flag is kept so that the finally block enables the views again only
                // when it is true.
                disableAllViewMans = RennotraUtils.GetDisableAllViewMans(Document);
                pgDialog.OverallValue++;

                // Remove the tree from the document
                RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                pgDialog.OverallValue++;

                // Will also rebuild the tree and underlying tree
                if (computeRoofsurfaces)
                {
                    pgDialog.OverallText = ResourceHelper.GetString("strProgressComputeRoofstyle");
                    pgDialog.OverallValue++;
                    ComputeRoofSurfaces();
                    pgDialog.OverallValue++;
                }

                pgDialog.OverallText = ResourceHelper.GetString("strRoofMergeProgressConstructSolidGeometry");
                pgDialog.OverallValue++;
                ConstructSolidGeometryEx(true, false);
                pgDialog.OverallValue++;

                // Reinsert the tree back into the document
                pgDialog.OverallText = ResourceHelper.GetString("strProgressRoofInsertComponents");
                pgDialog.OverallValue++;
                InsertTreeToDocument(TreeArgs.defaultTreeArgs, myfoil, true);
                pgDialog.OverallValue++;

                pgDialog.OverallText = ResourceHelper.GetString("strProgressRoofUpdateDormerWalls");
                pgDialog.OverallValue++;
                UpdateRoofDormerWalls();
                pgDialog.OverallValue++;

                pgDialog.OverallValue++;

                return true;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
            finally
            {
                if (pgDialog != null)
                {
                    pgDialog.Close();
                    pgDialog = null;
                }

                if (disableAllViewMans)
                {
                    Document.EnableAllViewMans(true);
                }

                if (releaseDisable)
                {
                    AECManager.EnableClipping();
                }
            }
        }

        /// <summary>
        /// Linear search by GUID. searchInExtensionsTo is passed as FindChildren's recursive flag,
        /// so true also looks below the direct section children. Returns null when no section
        /// matches.
        /// </summary>
        public BaseRoofSection FindRoofSection(Guid sectionReference, bool searchInExtensionsTo)
        {
            BaseObjectCollList children = FindChildren(typeof(BaseRoofSection), searchInExtensionsTo);
            foreach (BaseRoofSection sec in children)
            {
                if (sec.ObjectGuid == sectionReference)
                {
                    return sec;
                }
            }
            return null;
        }

        public BaseRoofSection FindRoofSection(Guid sectionReference)
        {
            // Direct children only. ChangeRoofSection, ChangeRoofShapeStructure and
            // FindRoofSectionOf all look sections up through this overload.
            BaseObjectCollList children = FindChildren(typeof(BaseRoofSection), false);
            foreach (BaseRoofSection sec in children)
            {
                if (sec.ObjectGuid == sectionReference)
                {
                    return sec;
                }
            }
            return null;
        }

        public BaseRoofCrease FindRoofCrease(Guid creaseReference)
        {
            // Searches creases at every depth, dormer creases included, by their key. Returns null
            // when no crease matches.
            BaseObjectCollList children = FindChildren(typeof(BaseRoofCrease), true);
            return children.GetByKey(creaseReference) as BaseRoofCrease;
        }

        public int FindRoofSectionIndex(BaseRoofSection sec)
        {
            // The position in direct child order, which is the same order that GeometricData,
            // Reshape and CopyValuesTo use.
            BaseObjectCollList children = FindChildren(typeof(BaseRoofSection), false);
            return children.IndexOf(sec);
        }

        public override bool ChangeRoofSection(RoofSection section, RoofSection newData)
        {
            // Only the application's own Section type is handled, and any other RoofSection gives
            // false. When no section carries the reference, the call on the missing section ends
            // in the catch block and also gives false.
            try
            {
                FenviVan.MelvaTix.IxreTia.Section secData = section as FenviVan.MelvaTix.IxreTia.Section;
                if (secData != null)
                {
                    BaseRoofSection sec = FindRoofSection(secData.BaseObjectReference);
                    return sec.ChangeSectionShapeStructure(newData as FenviVan.MelvaTix.IxreTia.Section);
                }
                return false;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
        }

        public override CyRoofStyle CreateLayer(RoofSolidHelpElement helpEle)
        {
            // if we are in a merge group, we have to call the group, becaus roofs will be clipped
            BaseRoofMergeGroup theGroup = Parent as BaseRoofMergeGroup;
            // In a merge group the group builds the layer, so that the grouped roofs are clipped
            // against each other. When the group returns null, this roof builds its own layer.
            if (theGroup != null)
            {
                CyRoofStyle roof = theGroup.CreateLayer(this, helpEle);
                if (roof != null)
                {
                    return roof;
                }
            }

            return base.CreateLayer(helpEle);
        }

        internal bool ChangeRoofSectionShapeStructure(FenviVan.MelvaTix.IxreTia.Section a)
        {
            // Finds the child section named by the data's BaseObjectReference and applies the data
            // to it. A missing section or any other failure is logged and gives false.
            try
            {
                BaseRoofSection sec = FindRoofSection(a.BaseObjectReference);
                return sec.ChangeSectionShapeStructure(a);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
        }

        public bool ChangeRoofShapeStructure(FenviVan.MelvaTix.IxreTia.Section sectionData1, FenviVan.MelvaTix.IxreTia.Section sectionData2)
        {
            // Applies up to two section changes found by their references. Either argument may be
            // null, and its section lookup then takes the reference value the variable starts
            // with. Returns true when at least one of the two changes succeeded.
            try
            {
                Guid sectionGuid1 = Guid.Empty;
                Guid sectionGuid2 = Guid.Empty;
                if (sectionData1 != null)
                {
                    sectionGuid1 = sectionData1.BaseObjectReference;
                }
                if (sectionData2 != null)
                {
                    sectionGuid2 = sectionData2.BaseObjectReference;
                }

                BaseRoofSection sec1 = FindRoofSection(sectionGuid1);
                bool ret1 = false;
                if (sec1 != null)
                {
                    ret1 = sec1.ChangeSectionShapeStructure(sectionData1);
                }
                BaseRoofSection sec2 = FindRoofSection(sectionGuid2);
                bool ret2 = false;
                if (sec2 != null)
                {
                    ret2 = sec2.ChangeSectionShapeStructure(sectionData2);
                }

                if (ret1 == false && ret2 == false)
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
        }

        protected void CreateShapeStructure(Poly3 ply)
        {
            // Creates one section per long enough edge of ply, added in edge order. Each section
            // gets one crease whose values are copied from the default crease. When RoofProps is
            // not shape properties, nothing is created.
            try
            {
                // Umbau auf RoofShapeProperty

                RoofShapeProperties _TheRoofShapeProperty = RoofProps as RoofShapeProperties;

                if (_TheRoofShapeProperty == null)
                {
                    return;
                }

                FenviVan.MelvaTix.IxreTia.Section defSection = _TheRoofShapeProperty.DefaultSection;
                FenviVan.MelvaTix.IxreTia.Crease _TheDefaultCrease = _TheRoofShapeProperty.DefaultCrease as FenviVan.MelvaTix.IxreTia.Crease;
                // The default section's creases are computed once, before it serves as the
                // template passed to every new section below.
                defSection.CalcCreases();

                for (int i = 0; i < ply.EdgeCount; i++)
                {
                    Line3 _LN = ply.GetEdge(i);

                    // Edges of 0.0001 or shorter are skipped, so a degenerate outline yields fewer
                    // sections than it has points.
                    if (_LN.Length > 0.0001)
                    {
                        // The section's reference edge is edge i of the outline, so section order
                        // follows the outline order that GeometricData and Reshape later rely on.
                        RoofSectionProperties _RoofSectionProperty = new RoofSectionProperties(typeof(BaseRoofSection), _LN, 0, defSection);

                        BaseRoofSection sec = new BaseRoofSection(Document, _RoofSectionProperty);
                        AddChildElement(sec, false);

                        FenviVan.MelvaTix.IxreTia.Crease crease = new FenviVan.MelvaTix.IxreTia.Crease(_RoofSectionProperty.Data);

                        // The crease is built from the new section's data and then takes its
                        // values from the default crease, so every section starts with the same
                        // crease settings.
                        crease.CopyValuesFrom(_TheDefaultCrease);
                        crease.OnReconstructReferences();

                        sec.AddNewCrease(crease);
                    }
                }

                // Called once, after every section and its default crease exist.
                _TheRoofShapeProperty.ClearBuffer();
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        public static AECRoofSurface PickRoofSurface(List<AECRoofSurface> surfaceList, Ray viewRay, ref Vector3 outInterPt)
        {
            // Intersects the view ray with each surface's plane and keeps the hits that fall
            // inside the surface's XY outline. It returns the nearest of them and sets outInterPt
            // to its hit point. It returns null when nothing is hit, and also after a logged
            // failure.
            try
            {
                RayXYZ viewRayToUse = new RayXYZ(false, viewRay.origin, viewRay.direction);
                DoubleCollection lamListInit = new DoubleCollection();
                List<AECRoofSurface> pickedSurfaces = new List<AECRoofSurface>();

                foreach (AECRoofSurface aec in surfaceList)
                {
                    CyRoofSurface surface = aec.RoofSurface;
                    if (surface == null)
                    {
                        continue; // with foreach loop
                    }

                    // The plane runs through the first point of the surface. The surface must have
                    // at least one point.
                    PlanePN pln = new PlanePN(surface.Points[0], surface.GetPolygonPlane().Normal);
                    double lam = viewRayToUse.GetLambdaInterSection(pln);
                    // 1e100 or more marks a ray that does not hit the plane, for example one
                    // running parallel to it.
                    if (lam >= 1e100)
                    {
                        continue;
                    }

                    // The hit point is origin + direction · lambda. With origin (0,0,10),
                    // direction (0,0,-1) and lambda 4, the point is (0,0,6).
                    Vector3 p = viewRayToUse.Org + viewRayToUse.Dir * lam;
                    Poly2 ply2 = new Poly2();
                    foreach (Vector3 ply3 in surface.Points)
                    {
                        ply2.Points.Add(new Vector2(ply3.x, ply3.y));
                    }

                    // The hit is tested against the surface projected onto XY, so a surface seen
                    // edge-on from above is never picked.
                    if (ply2.IsPointInside(new Vector2(p.x, p.y), true, false))
                    {
                        lamListInit.Add(lam);
                        pickedSurfaces.Add(aec);
                    }
                }

                // A single hit is returned directly, with no comparison.
                if (pickedSurfaces.Count == 1)
                {
                    outInterPt = viewRayToUse.Org + viewRayToUse.Dir * lamListInit[0].Value;
                    return pickedSurfaces[0];
                }
                else if (pickedSurfaces.Count > 1)
                {
                    AECRoofSurface ptrSurface = null;
                    // With several hits, the smallest lambda wins, which is the surface nearest
                    // the ray origin. outInterPt is left unchanged when nothing is hit.
                    double minLamda = 1e100;

                    for (int i = 0; i < pickedSurfaces.Count; i++)
                    {
                        if (lamListInit[i].Value < minLamda)
                        {
                            minLamda = lamListInit[i].Value;
                            outInterPt = viewRayToUse.Org + viewRayToUse.Dir * minLamda;
                            ptrSurface = pickedSurfaces[i];
                        }
                    }

                    return ptrSurface;
                }

                return null;
            }
            catch (Exception e)
            {
                // Errors are logged with no owner element, because the method is static.
                Logging.Log(null, e);
                return null;
            }
        }

        public static AECRoofSurface PickRoofSurfaceGlobal(List<CyRoofSurface> surfaceList, Ray viewRay, ref Vector3 outInterPt)
        {
            // Works like PickRoofSurface but on raw roof surfaces. The element is read from each
            // picked surface's Tag. A picked surface that is not a Poly3W makes the cast throw,
            // and the whole pick is logged and returns null.
            try
            {
                RayXYZ viewRayToUse = new RayXYZ(false, viewRay.origin, viewRay.direction);
                DoubleCollection lamListInit = new DoubleCollection();
                List<CyRoofSurface> pickedSurfaces = new List<CyRoofSurface>();

                foreach (CyRoofSurface surface in surfaceList)
                {
                    if (surface == null)
                    {
                        continue;  // with foreach loop
                    }

                    // A surface with no points throws at Points[0], which ends the whole pick in
                    // the catch block.
                    PlanePN pln = new PlanePN(surface.Points[0], surface.GetPolygonPlane().Normal);
                    double lam = viewRayToUse.GetLambdaInterSection(pln);
                    if (lam >= 1e100)
                    {
                        continue;  // with foreach loop
                    }

                    Vector3 p = viewRayToUse.Org + viewRayToUse.Dir * lam;
                    Poly2 ply2 = new Poly2();
                    foreach (Vector3 ply3 in surface.Points)
                    {
                        ply2.Points.Add(new Vector2(ply3.x, ply3.y));
                    }

                    if (ply2.IsPointInside(new Vector2(p.x, p.y), true, false))
                    {
                        lamListInit.Add(lam);
                        pickedSurfaces.Add(surface);
                    }
                }

                if (pickedSurfaces.Count == 1)
                {
                    outInterPt = viewRayToUse.Org + viewRayToUse.Dir * lamListInit[0].Value;
                    // The surface's Tag must hold the AECRoofSurface. Any other tag gives a null
                    // result even though the surface was hit.
                    return ((Poly3W)pickedSurfaces[0]).Tag as AECRoofSurface;
                }
                else if (pickedSurfaces.Count > 1)
                {
                    AECRoofSurface ptrSurface = null;
                    double minLamda = 1e100;

                    for (int i = 0; i < pickedSurfaces.Count; i++)
                    {
                        if (lamListInit[i].Value < minLamda)
                        {
                            minLamda = lamListInit[i].Value;
                            outInterPt = viewRayToUse.Org + viewRayToUse.Dir * minLamda;
                            ptrSurface = ((Poly3W)pickedSurfaces[i]).Tag as AECRoofSurface;
                        }
                    }

                    return ptrSurface;
                }

                return null;
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
                return null;
            }
        }

        public static bool UpdateRoof(BaseRoofShape roofOld, BaseRoofShape roofNew)
        {
            try
            {
                // InitializeUpdate must run before the buffer is set, and FinalizeUpdate(true)
                // after it. Only in that order does the update see the new roof in the buffer.
                DormerToolBase.ClearRoofSurfaceBuffer();
                roofOld.InitializeUpdate();
                // The new roof is passed through the buffer so that RebuildTree (via
                // FinalizeUpdate) calls ReplaceRoof. The finally block clears the buffer even when
                // the update throws, and exceptions are not caught here.
                roofOld.ShapeProps.TheRoofBuffer = roofNew;
                roofOld.FinalizeUpdate(true);
                return true;
            }
            finally
            {
                if (roofOld != null && roofOld.ShapeProps != null)
                {
                    roofOld.ShapeProps.TheRoofBuffer = null;
                }
            }
        }

        //
        // IBaseObject
        //
        #region "IBaseObject Object Methods"

        public override object Clone()
        {
            // The copy gets a new GUID, so it never shares its identity with this roof.
            BaseRoofShape clone = new BaseRoofShape(this);
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        /// <summary>
        /// Replaces this roof's identity GUID with g.
        /// </summary>
        public void SetObjectGuid(Guid g)
        {
            objectGuid = g;
        }

        private static void AssignCreaseGuids(BaseRoofSection clonedRoofSection, FenviVan.MelvaTix.IxreTia.Section sec)
        {
            // Sets each crease in sec's data to refer to the cloned crease at the same index. Any
            // exception is logged and stops the remaining pairs.
            try
            {
                BaseObjectCollList crss = clonedRoofSection.FindChildren(typeof(BaseRoofCrease), false);
                // Creases are paired by index with the first-level crease children of the cloned
                // section.
                for (int i = 0; i < sec.RoofCreases.Count; i++)
                {
                    FenviVan.MelvaTix.IxreTia.Crease cr = sec.RoofCreases[i] as FenviVan.MelvaTix.IxreTia.Crease;
                    BaseRoofCrease cls = crss[i] as BaseRoofCrease;
                    // Pairs where either side is missing are skipped.
                    if (cr != null && cls != null)
                    {
                        cr.BaseObjectReference = cls.ObjectGuid;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
        }

        private static void UpdateSectionGuidsFromClone(AECElement srcRoof, FenviVan.MelvaTix.IxreTia.Section secData1, FenviVan.MelvaTix.IxreTia.Section secData2, AECElement clonedRoof)
        {
            // Walks the source and the clone in parallel and redirects secData1 and secData2 from
            // a source section to its clone counterpart, together with their creases. It then
            // recurses into the dormers, paired by index, because dormers hold sections too.
            BaseObjectCollList src = srcRoof.FindChildren(typeof(BaseRoofSection), false); 
            BaseObjectCollList dst = clonedRoof.FindChildren(typeof(BaseRoofSection), false); 
            // Source and clone sections are paired by index. The clone must have at least as many
            // sections as the source.
            for (int i = 0; i < src.Count; i++)
            {
                BaseRoofSection _src = src[i] as BaseRoofSection;
                BaseRoofSection _dst = dst[i] as BaseRoofSection;
                if (_src != null && _dst != null)
                {
                    // If secData1 referred to the third source section, it now refers to the third
                    // clone section, and its creases refer to that section's creases.
                    if (secData1 != null && secData1.BaseObjectReference == _src.ObjectGuid)
                    {
                        secData1.BaseObjectReference = _dst.ObjectGuid;
                        AssignCreaseGuids(_dst, secData1);
                    }

                    if (secData2 != null && secData2.BaseObjectReference == _src.ObjectGuid)
                    {
                        secData2.BaseObjectReference = _dst.ObjectGuid;
                        AssignCreaseGuids(_dst, secData2);
                    }

                    BaseObjectCollList srcDormers = _src.FindChildren(typeof(BaseDormerShape), false);
                    BaseObjectCollList dstDormers = _dst.FindChildren(typeof(BaseDormerShape), false);
                    for (int j = 0; j < srcDormers.Count; j++)
                    {
                        AECElement srcDormer = srcDormers[j] as AECElement;
                        AECElement dstDormer = dstDormers[j] as AECElement;
                        UpdateSectionGuidsFromClone(srcDormer, secData1, secData2, dstDormer);
                    }
                }
            }
        }

        public static void GetSectionGuidsFromClonedRoof(BaseRoofShape roof, FenviVan.MelvaTix.IxreTia.Section secData1, FenviVan.MelvaTix.IxreTia.Section secData2, BaseRoofShape clonedRoof)
        {
            // secData1 and secData2 are changed in place, so afterwards they refer to sections and
            // creases of clonedRoof.
            UpdateSectionGuidsFromClone(roof, secData1, secData2, clonedRoof);
        }

        private static BaseRoofSection FindRoofSectionOf(AECRoofElement roof, Guid g)
        {
            // Only roof shapes and dormer shapes can be searched by section GUID. Any other roof
            // element gives null, and the opposite link is then not rebuilt.
            if (roof is BaseRoofShape)
            {
                return ((BaseRoofShape)roof).FindRoofSection(g);
            }
            else if (roof is BaseDormerShape)
            {
                return ((BaseDormerShape)roof).FindRoofSection(g);
            }
            return null;
        }

        internal static void ReconnectClonedSections(AECRoofElement src, AECRoofElement dst)
        {
            // Ties the section data of src back to src's own elements. The opposite-section links
            // are rebuilt by index from dst, and dormers are handled the same way. Every pair is
            // wrapped in its own try, so one bad section is logged and the rest go on.
            try
            {
                BaseObjectCollList srcSections = src.FindChildren(typeof(BaseRoofSection), false);
                BaseObjectCollList dstSections = dst.FindChildren(typeof(BaseRoofSection), false);

                // Sections are paired by position, so both lists must have the same order. A
                // missing entry in either list skips that pair.
                for (int i = 0; i < dstSections.Count; i++)
                {
                    try
                    {
                        BaseRoofSection srcSec = srcSections[i] as BaseRoofSection;
                        BaseRoofSection dstSec = dstSections[i] as BaseRoofSection;
                        if (srcSec == null || dstSec == null)
                        {
                            continue;
                        }

                        srcSec.Parent = src;

                        RoofSectionProperties propsSrc = srcSec.SectionProperties;
                        FenviVan.MelvaTix.IxreTia.Section secSrc = propsSrc.Data;

                        // Update the section to have the true parent:
                        secSrc.BaseObjectReference = srcSec.ObjectGuid;
                        // The opposite links are cleared and then rebuilt from the destination
                        // roof's opposite section, mapped back by index, so the source never
                        // points into the clone.
                        secSrc.OppositeSection = null;
                        secSrc.OppoSection = null;
                        secSrc.ParentObject = src;
                        secSrc.SetParents();

                        RoofSectionProperties props = dstSec.SectionProperties;
                        if (props.Data.OppositeSection != null)
                        {
                            FenviVan.MelvaTix.IxreTia.Section srcOppos = props.Data.OppositeSection as FenviVan.MelvaTix.IxreTia.Section;
                            if (srcOppos != null)
                            {
                                // The opposite section is found in dst by GUID, its index in dst
                                // is taken, and the src section at that index becomes the new
                                // opposite. If dst section 1 is opposite dst section 3, src
                                // section 1 gets src section 3.
                                BaseRoofSection oppositeSection = FindRoofSectionOf(dst, srcOppos.BaseObjectReference);
                                int itemIndex = dstSections.IndexOf(oppositeSection);
                                if (itemIndex >= 0)
                                {
                                    BaseRoofSection sec = srcSections[itemIndex] as BaseRoofSection;
                                    if (sec != null)
                                    {
                                        propsSrc.Data.OppositeSection = sec.SectionProperties.Data;
                                    }
                                }
                            }
                        }

                        BaseObjectCollList srcCreases = srcSec.FindChildren(typeof(BaseRoofCrease), false);
                        foreach (BaseRoofCrease srcCrease in srcCreases)
                        {
                            try
                            {
                                FenviVan.MelvaTix.IxreTia.Crease crease = srcCrease.CreaseProperties.Data;
                                // The crease height is reset from its cut point height before the
                                // crease is relinked.
                                crease.Height = crease.GetCutPointHeight;
                                crease.BaseObjectReference = srcCrease.ObjectGuid;
                                crease.ParentSection = secSrc;
                            }
                            catch (Exception e)
                            {
                                Logging.Log(dst, e);
                            }
                        }

                        // Dormers are handled only when the destination is a full roof shape.
                        // Dormers within dormers are not followed. Dormers are also paired by
                        // index.
                        if (dst is BaseRoofShape)
                        {
                            BaseObjectCollList srcDormers = srcSec.FindChildren(typeof(BaseDormerShape), false);
                            BaseObjectCollList dstDormers = dstSec.FindChildren(typeof(BaseDormerShape), false);

                            for (int j = 0; j < srcDormers.Count; j++)
                            {
                                BaseDormerShape srcDormer = srcDormers[j] as BaseDormerShape;
                                BaseDormerShape dstDormer = dstDormers[j] as BaseDormerShape;

                                if (srcDormer != null)
                                {
                                    // Update the dormer to point back to us:
                                    srcDormer.ParentSection = srcSec.SectionProperties.Data;

                                    // The recursion keeps the same direction as this call, with
                                    // the source dormer first, so the dormer's own sections are
                                    // relinked to itself.
                                    ReconnectClonedSections(srcDormer, dstDormer);

                                    DormerShapeProperties _DS_Src = srcDormer.DormerProperties as DormerShapeProperties;
                                    if (_DS_Src != null)
                                    {
                                        // The dormer's properties buffer is cleared after its
                                        // sections have been relinked.
                                        _DS_Src.ClearBuffer();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Log(dst, e);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(dst, e);
            }
        }

        public override AECElement CloneWithChildren(TypeList types, bool recursive, Type recursiveStop, bool guidsBeOver)
        {
            // The types and recursion arguments are ignored, so the clone always includes all
            // children.
            BaseRoofShape clone = base.CloneWithChildren(null, true, recursiveStop, guidsBeOver) as BaseRoofShape;
            // The clone receives this roof's document, story and its own copy of the visual
            // materials before its sections are relinked.
            clone.Document = Document;
            clone.ParentStory = ParentStory;
            clone.CloneAndUpdateVisuMaterials();
            if (clone.ShapeProps != null)
            {
                // The clone must not carry the dialog buffer, or applying the clone would replace
                // it with a stale roof.
                clone.ShapeProps.TheRoofBuffer = null;
            }

            // The clone's section data is first tied to the clone's crease children and copied
            // into its Roof, and Roof is then emptied. The parameterless RebuildSurfaces rebuilds
            // an empty Roof, unless the clone is marked as a dialog copy.
            clone.RoofsectionsSetParent();
            clone.CopyValuesTo(clone.Roof);
            clone.Roof.Clear();

            // The order is intentional: src = clone and dst = this, so the clone's section data is
            // relinked to the clone itself.
            ReconnectClonedSections(clone, this);
            CopyDormerDataTo(clone);

            return clone;
        }

        private void CopyDormerDataTo(BaseRoofShape clone)
        {
            // Both lists are recursive, so dormers inside dormers are paired too. The clone must
            // keep the same order as this roof.
            BaseObjectCollList dormCloneList = clone.FindChildren(typeof(BaseDormerShape), true);
            BaseObjectCollList dormList = FindChildren(typeof(BaseDormerShape), true);

            // Dormers are matched by position in the recursive child lists. One that fails to
            // match is logged and skipped.
            for (int i = 0; i < dormList.Count; i++)
            {
                try
                {
                    BaseDormerShape dormer = dormList[i] as BaseDormerShape;
                    BaseDormerShape dormerClone = dormCloneList[i] as BaseDormerShape;

                    // The clone dormer takes its section wall links from the matching dormer of
                    // this roof. A clone with fewer dormers ends in the catch block for the extra
                    // entries.
                    dormerClone.RelinkSectionWalls(dormer);
                }
                catch (Exception e)
                {
                    Logging.Log(null, e);
                }
            }
        }

        #endregion

        //
        // IReshapeable
        //
        #region "IReshapeable Implementations"

        public bool IsModifiableBy(ReshapeModifications modification)
        {
            // Moving individual corners in X or Y is refused, so any other reshape keeps the
            // one-point-per-section pairing that Reshape relies on.
            if (FlagSet.AnyFlagsSet(modification, ReshapeModifications.PositionX | ReshapeModifications.PositionY))
            {
                return false;
            }
            return true;
        }

        public IGeo3D GeometricData
        {
            get
            {
                Poly3 ply = new Poly3();

                BaseObjectCollList childList = FindChildren(typeof(BaseRoofSection), false);

                foreach (BaseObject childEle in childList)
                {
                    BaseRoofSection seg = childEle as BaseRoofSection;
                    if (seg != null)
                    {
                        // Only p1 of each reference edge is taken, so the reshape polygon has one
                        // corner per section, in child order. Reshape writes the corners back in
                        // that same order.
                        ply.Points.Add(new Vector3(seg.SectionProperties.Data.ReferenceEdge.p1));
                    }
                }
                ply.Closed = true;

                return ply;
            }
        }

        public Plane ReshapePlane
        {
            get
            {
                return new Plane(Vector3.unitZ, Vector3.zeroVector);
            }
        }

        #endregion

        public override IList PreparePageDialog(CyDialogPageArgs args)
        {
            // The dialog opens only if changing existing position numbers is allowed. Edits go to
            // a full clone, which RebuildTree applies later.
            if (RennotraUtils.AskForChangeExistPosNumbers(Document))
            {
                ShapeProps.TheRoofBuffer = CloneWithChildren(null, true, null, true) as BaseRoofShape;
                // Marking the buffer as a dialog copy stops the parameterless RebuildSurfaces from
                // computing it. OnAppliedData clears the flag again.
                ShapeProps.isCopyForClampingUse = true;
                // A dialog closed without OK leaves no copy behind, else the next rebuild (of a
                // reshape, a roof window) puts the stale copy in place of the roof.
                if (args.PageDialog != null)
                    args.PageDialog.FinishedDialog += OnPageDialogFinished;

                return base.PreparePageDialog(args);
            }
            return null;
        }

        /// <summary>
        /// The handler detaches itself first, so it runs only once per dialog.
        /// </summary>
        private void OnPageDialogFinished(object sender, CyFinishDialogEventArgs e)
        {
            ((CyBaseDialog)sender).FinishedDialog -= OnPageDialogFinished;
            if (e.Result != DialogResult.OK)
            {
                ShapeProps.TheRoofBuffer = null;
                ShapeProps.isCopyForClampingUse = false;
            }
        }

        /// <summary>
        /// Each data section in p is matched to a child section by its BaseObjectReference. A
        /// RoofSection that is not the application's Section type makes the explicit cast throw.
        /// </summary>
        public virtual void CopySectionPropertiesToTheRoofShapeStructure(RoofShapeProperties p)
        {
            // Each section's creases, parents, crease values and height must be set up before its
            // shape structure is changed.
            foreach (RoofSection secBase in p.RoofSections)
            {
                FenviVan.MelvaTix.IxreTia.Section sec = (FenviVan.MelvaTix.IxreTia.Section)secBase;

                // Set all creases of the section
                sec.InitCreasesOfSection();
                sec.SetParents();
                sec.CalcCreases();
                sec.InitUfHeight();
                ChangeRoofSectionShapeStructure(sec);
            }
        }

        public virtual void ApplyDataToRoofShape(RoofShapeProperties p)
        {
            // A null p does nothing. Any failure while the sections are applied is logged and
            // stops the rest.
            try
            {
                if (p == null)
                {
                    return;
                }

                // Je nach Kennzeichnung des Dialoges werden die Aenderungen am Dachobjekt effectiv gemacht.
                CopySectionPropertiesToTheRoofShapeStructure(p);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        internal void ApplyDataToRoofBuffer(RoofShapeProperties a)
        {
            // Dialog edits go to the buffered clone, not to this roof. The buffer is applied later
            // by RebuildTree. Without a buffer, nothing is applied.
            if (a == null || a.TheRoofBuffer == null)
            {
                return;
            }

            // The sections are looked up in the buffer, so the section data in a must refer to the
            // buffer's sections.
            a.TheRoofBuffer.ApplyDataToRoofShape(a);
            // The default crease's sheet cladding is copied to all non-dormer creases of the
            // buffer.
            a.TheRoofBuffer.CopySheetCladdings(a.DefaultCrease as FenviVan.MelvaTix.IxreTia.Crease);
        }

        public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs)
        {
            // Data that is not shape properties turns into null, and ApplyDataToRoofBuffer ignores
            // it. The base handling runs in every case.
            ApplyDataToRoofBuffer(data as RoofShapeProperties);
            return base.ApplyDataToObject(data, eventArgs);
        }

        public override bool ApplyDataToObject(IList dataObjects, CyDialogChangeEventArgs eventArgs)
        {
            // Only the first shape properties object in the list is applied. Any later ones reach
            // only the base handling.
            RoofShapeProperties p = null;
            foreach (object d in dataObjects)
            {
                p = d as RoofShapeProperties;
                if (p != null)
                {
                    break;
                }
            }

            ApplyDataToRoofBuffer(p);
            return base.ApplyDataToObject(dataObjects, eventArgs);
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            // The dialog-copy flag is cleared on this roof and on every shape properties object in
            // the applied data. Without that, a later parameterless RebuildSurfaces on those
            // properties would skip the rebuild.
            base.OnAppliedData(eventArgs);
            ShapeProps.isCopyForClampingUse = false;
            if (eventArgs.DataObjects != null)
            {
                RoofShapeProperties p = null;
                foreach (object d in eventArgs.DataObjects)
                {
                    p = d as RoofShapeProperties;
                    if (p != null)
                    {
                        p.isCopyForClampingUse = false;
                    }
                }
            }
        }

        public override object CloneUndo()
        {
            // The undo snapshot is a full deep clone that CloneWithChildren has already relinked,
            // so restoring it brings back sections, creases and dormers.
            return CloneWithChildren(null, true, null, true) as BaseRoofShape;
        }

        //
        // IBaseObject Object Methods
        //
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        // method ClearOutsideCollars
        public override void ClearOutsideCollars(ref RayXYZArray collars)
        {
            // Keeps only the collars whose two end points both lie inside the roof outline.
            BaseObjectCollList childList = FindChildren(typeof(BaseRoofSection), false);

            Poly3 ply3 = new Poly3();

            foreach (BaseObject childEle in childList)
            {
                BaseRoofSection seg = childEle as BaseRoofSection;
                ply3.Points.Add(seg.SectionProperties.Data.ReferenceEdge.p1);
            }

            // With fewer than three corners there is no area, and the collars are left as they
            // are.
            if (ply3.Points.Count < 3)
            {
                return;
            }

            // The collars in a 10 × 10 square: one from (1,1) to (9,1) is kept, one ending at
            // (11,1) is dropped. The caller's array is replaced by this new one.
            RayXYZArray findCollars = new RayXYZArray();
            foreach (RayXYZ ray in collars.Rays)
            {
                // Only collars with both ends inside the outline are kept. The outline is taken
                // from the first point of each section.
                bool org = !ply3.IsPointInside(ray.Org);
                bool end = !ply3.IsPointInside(ray.End);

                if (!org && !end)
                {
                    findCollars.Add(ray);
                }
            }

            collars = findCollars;
        }

        // method ClipPurlins
        public override void ClippPurlins(RayXYZArray purlins)
        {
            try
            {
                // The section reference edges, taken as 2D lines in section order, are the lines
                // the base class clips the purlins against.
                Line2List ln2l = new Line2List();

                BaseObjectCollList childList = FindChildren(typeof(BaseRoofSection), false);

                foreach (BaseObject childEle in childList)
                {
                    BaseRoofSection seg = childEle as BaseRoofSection;
                    Line2 l2 = new Line2(seg.SectionProperties.Data.ReferenceEdge);
                    ln2l.Add(l2);
                }

                base.ClippPurlins(ln2l, purlins);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        //
        // IInverseSolid Object Methods
        //
        #region "IInverseSolid Methods"

        public override Solid CreateInverseRoofSolid(bool withDormers, bool toTop, CyRoofStyle roofLayer, int matID)
        {
            try
            {   
                // The base solid covers all dormer types. Each dormer is then visited: with a base
                // polygon, its inverse dormer solid is cut out (toTop) or added. Without one, a
                // solid of only its dormer elements is added. With withDormers false nothing is
                // changed.
                Solid solid = base.CreateInverseRoofSolid(toTop, roofLayer, eRoofSolidDormerType.All, matID, matID);

                BaseObjectCollList dormers = FindChildren(typeof(BaseDormerShape), true);
                foreach (BaseDormerShape child in dormers)
                {
                    // The base polygon is cut at 1 below the lowest point of the layer.
                    Poly3List dormerPolyList = child.GetBasePolygon(roofLayer, roofLayer.Min.z - 1);
                    if (withDormers && dormerPolyList != null)
                    {
                        Solid inverse = child.CreateInverseDormerSolid(dormerPolyList, roofLayer, matID);
                        if (inverse != null)
                        {
                            // Towards the top, dormer volume is cut out of the inverse solid.
                            // Otherwise it is added to it.
                            if (toTop)
                            {
                                solid.Difference(inverse);
                            }
                            else
                            {
                                solid.Union(inverse);
                            }
                        }
                    }
                    else if (withDormers && dormerPolyList == null)
                    {
                        // The layer limits are widened by 1 for the dormer solid and then put
                        // back, so the shared layer is left unchanged.
                        roofLayer.Min.z--;
                        // For the dormer call, Min.z 0 and Max.z 5 become -1 and 6, and then go
                        // back to 0 and 5.
                        roofLayer.Max.z++;

                        Solid inverse = child.CreateInverseRoofSolid(toTop, roofLayer, eRoofSolidDormerType.OnlyDormerElements, matID, matID);

                        roofLayer.Min.z++;
                        roofLayer.Max.z--;
                        
                        if (inverse != null)
                        {
                            solid.Union(inverse);
                        }
                    }
                }

                return solid;
            }
            catch (Exception e)
            {
                // A failure is logged and gives null instead of a partial solid.
                Logging.Log(this, e);
            }
            return null;
        }

        #endregion

        public override int AddChildElement(IAECElement childElement, bool undoRedo)
        {
            // Add roof window to parent crease
            if ( childElement is BaseRoofWindow )
            {
                // Roof windows are refused with -1 when their crease belongs to another roof, or
                // when they lie within 0.005 in XY of a window that is already a direct child.
                // Other children go straight to the base.
                BaseRoofWindow childAsRFWindow = childElement as BaseRoofWindow;

                // Check if window isn't nullpointer
                if ( childAsRFWindow != null )
                {
                    try
                    {
                        // Check if window is added to another roof
                        if ( !childAsRFWindow.ParentRoofCrease.ParentRoof.Equals( this ) )
                        {
                            Trace.WriteLine("WARNING: wrong parent roof");
                            return -1;
                        }
                        
                        BaseObjectCollList roofwinList = FindChildren( typeof( BaseRoofWindow ), false );
                        
                        // Check if there are not more than one window at same pos
                        if ( roofwinList.Count > 0 )
                        {
                            // Get pos of this new added roof window
                            Vector2 newRoofPos = new Vector2( childAsRFWindow.Transformation.Matrix.Origin );

                            // Loop through all already added roof windows
                            foreach( BaseRoofWindow roofwindow in roofwinList)
                            {
                                // Get pos of current roof wind
                                Vector2 posWindow = new Vector2( roofwindow.Transformation.Matrix.Origin );
                                
                                // Reject a window placed at the position of an existing one
                                if ( posWindow.GetDistanceTo( newRoofPos ) < 0.005 )
                                {
                                    return -1;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure during these checks is logged and the window is still added
                        // below.
                        Logging.Log(this, e);
                    }
                }
            }

            int retVal = base.AddChildElement(childElement, undoRedo);
            // Sections added as children are given this roof as parent, their own GUID as
            // reference, and their dormers' parent section.
            RoofSectionSetValues(childElement, this);
            return retVal;
        }

        internal static void RoofSectionSetValues(IAECElement componentEle, AECElement componentParent)
        {
            try
            {
                // Anything that is not a section is ignored. For a section, its data gets the
                // parent, its own GUID and parent links, and each direct dormer is pointed at the
                // section data.
                BaseRoofSection seg = componentEle as BaseRoofSection;
                if (seg != null)
                {
                    FenviVan.MelvaTix.IxreTia.Section secData = seg.SectionProperties.Data;
                    secData.ParentObject = componentParent;

                    secData.BaseObjectReference = seg.ObjectGuid;
                    secData.SetParents();

                    BaseObjectCollList childList = seg.FindChildren(typeof(BaseDormerShape), false);
                    foreach (BaseDormerShape dormer in childList)
                    {
                        dormer.ParentSection = seg.SectionProperties.Data;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
        }

        // method Insert2DRep
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            try
            {
                // Top views draw the roof either through replacement drawing or as solids with the
                // roof surface line and fill settings. Without AEC view properties, plain surfaces
                // are inserted. Section views always get the solid representation with default
                // properties.
                if (viewMan != null)
                {
                    if (viewMan is ViewManTopView)
                    {
                        ViewMap2D root = null;
                        // The first non-null view map gives the AEC properties. With none, the
                        // active view map of the application is used.
                        foreach (ViewMap2D view in (ViewMapCollList)viewMan)
                        {
                            if (view != null)
                            {
                                root = view;
                                break;
                            }
                        }

                        ViewAECProperties vaec = null;

                        try
                        {
                            if (root != null)
                            {
                                vaec = root.ViewFoil.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
                            }
                            else
                            {
                                vaec = Application.ActiveViewMap.ViewFoil.Properties.GetTypedObject(typeof(ViewAECProperties)) as ViewAECProperties;
                            }
                        }
                        catch (Exception e)
                        {
                            Logging.Log(this, e);
                        }

                        if (vaec != null)
                        {
                            if (viewMan.ViewVisibilities.IsObjectSubTypeVisible(this, typeVisi.BaseObjectVisibility) && vaec.RoofUseReplacementDraw)
                            {
                                RoofReplacementDraw replacementDraw = new RoofReplacementDraw(this);
                                replacementDraw.ReplaceElement(viewMan, vaec);
                                replacementDraw.DrawCrossIsobaricsLayer(viewMan, vaec);
                            }
                            else
                            {
                                InsertSolid2DRep(viewMan, vaec.RoofSurfaceLineProps, vaec.RoofSurfaceFillProps);
                            }
                        }
                        else
                        {
                            // Fallback when no AEC view properties could be read: each computed
                            // surface is inserted with default line and fill. Holes are inserted
                            // only when they come from a dormer and have at least three points.
                            BaseObjectCollList surfaces = FindChildren(typeof(BaseRoofSurface), true, typeof(BaseDormer));
                            foreach (BaseRoofSurface surf in surfaces)
                            {
                                CyRoofSurface poly = surf.RoofSurface;
                                if (poly != null)
                                {
                                    viewMan.InsertPoly3Ex(this, new Poly3Ex(poly), new LineProperties(), new FillProperties(), V2DObjectBehaviorFlags.AllFlags);

                                    if (poly.Holes != null)
                                    {
                                        foreach (Poly3 hole in poly.Holes)
                                        {
                                            if (hole.Points.Count >= 3)
                                            {
                                                CyRoofSurface roofSurf = hole as CyRoofSurface;
                                                if (roofSurf != null && roofSurf.IsFromDormer)
                                                {
                                                    viewMan.InsertPoly3Ex(this, new Poly3Ex(hole), new LineProperties(), new FillProperties(), V2DObjectBehaviorFlags.AllFlags);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (viewMan is ViewManSection)
                    {
                        // Section views are handled on their own. A view manager that is both top
                        // and section view gets both representations.
                        InsertSolid2DRep(viewMan, LineProperties.Default, FillProperties.Default);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            base.Insert3DRep(viewMan);
        }

        public override bool IsMutableBy(Modifications modification)
        {
            // A roof accepts only copying, X/Y moves and global material changes.
            if (FlagSet.AnyFlagsSet(modification, Modifications.CreatedCopy))
            {
                return true;
            }

            if (FlagSet.AnyFlagsSet(modification, Modifications.PositionX | Modifications.PositionY))
            {
                return true;
            }

            if (FlagSet.AnyFlagsSet(modification, Modifications.GlobalMaterialIDChanged))
            {
                return true;
            }

            return false;
        }

        private void TransformSections(Matrix4 matTrans)
        {
            // Applies the matrix to every section reference edge, moves each dormer with its
            // section and transforms all NC node beams. Nothing is rebuilt here. Callers do that
            // afterwards, while the tree is out of the document.
            try
            {
                // The buffer and chimneys are refreshed before the edges move, so the rebuild that
                // follows uses current data.
                ShapeProps.ClearBuffer();
                CollectChimneys();

                BaseObjectCollList childList = FindChildren(typeof(BaseRoofSection), false);
                foreach (BaseRoofSection seg in childList)
                {
                    seg.SectionProperties.Data.ReferenceEdge.Transform(matTrans);

                    BaseObjectCollList dormerList = seg.FindChildren(typeof(BaseDormerShape), false);
                    foreach (BaseDormerShape dormer in dormerList)
                    {
                        dormer.SetSectionCoordinates(seg);
                    }
                }

                // Every descendant is scanned, because beams can be nested anywhere. Only
                // AECNcNodeElements are transformed.
                BaseObjectCollList providedPurlinList = FindChildren(null, true);
                foreach (BaseObject baseObj in providedPurlinList)
                {
                    if (baseObj is FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement)
                    {
                        ((FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement)baseObj).TransformCoordinates(matTrans);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            // base.Move runs while the tree is still in the document. Removal, the section
            // transform, the rebuild and reinsertion follow.
            base.Move(translation, createUndoEntry);

            BFoil theFoil = Foil;
            RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

            // Moves are applied in XY only. Z is handled by base.Move and the level.
            TransformSections(Matrix4.Translation(translation.x, translation.y, 0));

            // A translation of (2,3,1) moves every section edge by (2,3,0). The roof itself is the
            // sender, so its surfaces are recomputed.
            RebuildTree(this, null);

            InsertTreeToDocument(TreeArgs.defaultTreeArgs, theFoil, true);
        }

        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            // The rotation is applied in full 3D to the edges and beams. Unlike Move, no base
            // transform runs first.
            Matrix4 matTrans = Matrix4.Rotation(center, axis, angle);

            BFoil theFoil = Foil;
            RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

            TransformSections(matTrans);

            // Rebuild the underlying tree before solid construction
            RebuildTree(this, null);

            // Reinsert the tree back into the document
            InsertTreeToDocument(TreeArgs.defaultTreeArgs, theFoil, true);
        }

        public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
        {
            // The undo snapshot is taken before any section changes.
            if (createUndoEntry)
            {
                Document.DocUndoManager.AddElement(this);
            }

            Matrix4 mat = new Matrix4();
            mat.InitMirrored(center, axis);

            // The mirror works on the corner ring taken from p1 of each section, in child order.
            // With four sections, the polygon has four points.
            Poly3 ply3 = new Poly3();

            BaseObjectCollList childList = FindChildren(typeof(BaseRoofSection), false);
            foreach (BaseObject childEle in childList)
            {
                BaseRoofSection seg = childEle as BaseRoofSection;
                ply3.Points.Add(new Vector3(seg.SectionProperties.Data.ReferenceEdge.p1));
            }

            ply3.Closed = true;

            ply3.Transform(mat);

            // Mirroring turns a CCW outline into CW. Resetting the winding keeps section reference
            // edges running the same way round as before the mirror.
            ply3.Winding = WindingRule.CCW;

            // The mirror reverses the order of the sides round the outline: the sections after
            // the first are hung behind it the other way round (off the document until the update
            // below puts them back in that order), so that they follow the new outline. Reading it
            // from the last point then gives the k-th section points (k-1, k), wrapping at the
            // ends: the mirror of its own side. With four sections that is 0: 3→0, 3: 0→1,
            // 2: 1→2, 1: 2→3.
            for (int i = childList.Count - 1; i > 0; i--)
            {
                RemoveChildElement((BaseRoofSection)childList[i], false);
                AddChildElement((BaseRoofSection)childList[i], false);
            }
            childList = FindChildren(typeof(BaseRoofSection), false);

            int _ind = ply3.PointCount - 1;
            int sectionCount = 0;

            foreach (BaseObject childEle in childList)
            {
                BaseRoofSection seg = childEle as BaseRoofSection;

                // Stops if the transformed polygon has fewer points than there are sections, so
                // the index never runs past the point list.
                if (sectionCount >= ply3.PointCount) 
                { 
                    break; 
                }

                int _ind1 = _ind + 1;
                if (_ind1 >= ply3.PointCount) 
                { 
                    _ind1 = 0; 
                }

                seg.SectionProperties.Data.ReferenceEdge.p1.CopyValuesFrom(ply3.Points[_ind]);
                seg.SectionProperties.Data.ReferenceEdge.p2.CopyValuesFrom(ply3.Points[_ind1]);

                _ind++;
                if (_ind >= ply3.PointCount) 
                { 
                    _ind = 0; 
                }

                sectionCount++;

                BaseObjectCollList dormerList = seg.FindChildren(typeof(BaseDormerShape), false);
                foreach (BaseDormerShape dormer in dormerList)
                {
                    // The edge now starts at the mirror of its old end: the dormer's place along
                    // it is the edge's length less its old place and its width.
                    dormer.DormerProperties.LocalPosition.x = seg.SectionProperties.Data.ReferenceEdge.Length - dormer.DormerProperties.LocalPosition.x - dormer.DormerProperties.Width;
                    dormer.SetSectionCoordinates(seg);
                }
            }

            // All descendants are scanned, and only NC node beams are mirrored, with the same
            // matrix as the outline.
            BaseObjectCollList providedPurlinList = FindChildren(null, true);
            foreach (BaseObject baseObj in providedPurlinList)
            {
                if (baseObj is FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement)
                {
                    ((FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement)baseObj).TransformCoordinates(mat);
                }
            }

            // The delegates are set up before the surfaces and solids are rebuilt, so UpdateTree
            // routes the change through this roof.
            InitDelegates(TreeMutationReason.ChangeElement);
            
            // Unlike Move, Rotate and Transform, the tree stays in the document. Surfaces and
            // solids are rebuilt directly and then announced through UpdateTree.
            RebuildSurfaces(true);
            ConstructSolidGeometryEx(true, false);

            object data = GetUpdateData(TreeMutationReason.ChangeElement);
            UpdateTree(Document.UndoMode.AddEntry, data, false, true, false);
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            // Same steps as Rotate with a caller-given matrix: out of the document, transform the
            // sections and beams, rebuild with this roof as sender, back into the same foil.
            BFoil theFoil = Foil;
            RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

            TransformSections(matrix);

            // Rebuild the underlying tree before solid construction
            RebuildTree(this, null);

            // Reinsert the tree back into the document
            InsertTreeToDocument(TreeArgs.defaultTreeArgs, theFoil, true);
        }

        public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
        {
            // The base reshape runs even when the new geometry is then rejected.
            base.Reshape(reshapeData, createUndoEntry);

            Poly3 newgem = reshapeData.newGeo as Poly3;
            if (newgem == null)
            {
                return;
            }

            BaseObjectCollList sections = FindChildren(typeof(BaseRoofSection), false);
            // The new geometry is applied only when it has exactly one point per section. Any
            // other count leaves the sections untouched, because points and sections are paired by
            // index.
            if (newgem.PointCount != sections.Count)
            {
                return;
            }

            for (int i = 0; i < sections.Count; i++)
            {
                BaseRoofSection sec = sections[i] as BaseRoofSection;
                if (sec != null)
                {
                    // Section i runs from point i to point i+1, and the modulo closes the ring.
                    // With 4 points, section 3 runs from point 3 back to point 0.
                    int i2 = (i + 1) % newgem.PointCount;
                    sec.SectionProperties.Data.ReferenceEdge.p1.CopyValuesFrom(newgem.Points[i]);
                    sec.SectionProperties.Data.ReferenceEdge.p2.CopyValuesFrom(newgem.Points[i2]);
                }
            }

            // The roof is passed as its own update data, as GetUpdateData does.
            UpdateTree(Document.UndoMode.AddEntry, this, false, true, false);
        }

        // method FireBaseObjectModifiedEventObjectChanged
        public void FireBaseObjectModifiedEventObjectChanged()
        {
            // Announces this roof as changed, without data.
            FireBaseObjectModifiedEvent(BaseObjectEventDescription.Changed, null, true);
        }

        // method CallUpdateModifiedObjectChanged
        public void CallUpdateModifiedObjectChanged(BaseRoofShape roofBuffer)
        {
            // Call our update mehtod
            UpdateModified(new BaseObjectEventArgs(this, BaseObjectEventDescription.Changed, roofBuffer));
        }

        public void InsertRoofWindow(Document doc, BFoil foil, BaseRoofWindow window, string undoText)
        {
            // Records the undo entry, takes the tree out of the document, adds the window,
            // rebuilds surfaces and solids with progress and puts the tree back into foil. A
            // window that AddChildElement refuses is not added, and the rebuild still runs.
            bool disableAllViewMans = RennotraUtils.GetDisableAllViewMans(doc);
            try
            {
                Document.DocUndoManager.AddOneEntry(UndoManager.UndoType.AddObject, this, undoText);
                RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

                AddChildElement(window, false);

                RebuildSurfaces(true);
                ConstructSolidGeometryEx(true, true);

                InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
            finally
            {
                if (disableAllViewMans)
                {
                    doc.EnableAllViewMans(true);
                }
            }
        }

        public void SetAngelAndValleyReferences()
        {
            // A fresh statical structure is built for each call, so no state is kept between
            // calls.
            RoofStaticalStructure roofStaticalStructure = new RoofStaticalStructure(this);
            roofStaticalStructure.AngelAndValleySetReferences();
        }

        #region "IBaseObject Object Methods"
        public override string GetTypeName(TypeNameCase nameCase)
        {
            // Every name case returns the same localized string, with no case conversion.
            switch (nameCase)
            {
                default:
                case TypeNameCase.Default:
                case TypeNameCase.UpperCase:
                case TypeNameCase.LowerCase:
                return ResourceHelper.GetString("strBaseRoofShape");
            }
        }
        #endregion

        internal void CalcRoofEdgeInfos()
        {
            // Edge information is computed for the roof and for each cladding layer that exists.
            // Missing layers are skipped, and any failure is logged.
            try
            {
                if (Roof != null)
                {
                    CalcRoofEdgeInfo ceInfo = new CalcRoofEdgeInfo(Roof);
                    ceInfo.Calc();
                }
                if (RoofCladdingBottom != null)
                {
                    CalcRoofEdgeInfo ceInfo = new CalcRoofEdgeInfo(RoofCladdingBottom);
                    ceInfo.Calc();
                }
                if (RoofCladdingTop != null)
                {
                    CalcRoofEdgeInfo ceInfo = new CalcRoofEdgeInfo(RoofCladdingTop);
                    ceInfo.Calc();
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            // A failure in the base handling is logged and ends the method, with no roof-specific
            // handling.
            try
            {
                base.UpdateModified(eventArgs);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return;
            }

            try
            {
                // Only events sent by a roof shape are handled. The dormer roof-surface buffer is
                // cleared first, because the roof is about to change.
                if (eventArgs.Sender is BaseRoofShape)
                {
                    DormerToolBase.ClearRoofSurfaceBuffer();

                    switch (eventArgs.Description)
                    {
                        case BaseObjectEventDescription.Changed:
                            {
                                // Views are disabled while replacing, and enabled again only if
                                // this call disabled them.
                                bool disableAllViewMans = Document.DisableAllViewMans(ViewManEnableToggleFlags.VisibleOnly | ViewManEnableToggleFlags.Refresh);

                                // Only Changed events with a roof as data trigger a replacement.
                                // CallUpdateModifiedObjectChanged sends exactly such an event.
                                BaseRoofShape newRoof = eventArgs.Data as BaseRoofShape;
                                if (newRoof != null)
                                {
                                    bool releaseDisable = AECManager.DisableClipping();
                                    Replace(eventArgs.Data as BaseRoofShape);
                                    // Clipping is enabled again only if this call disabled it.
                                    if (releaseDisable)
                                    {
                                        AECManager.EnableClipping();
                                    }
                                    // The element change is announced whether or not Replace
                                    // succeeded.
                                    AECManager.ChangeElement(this, false);
                                }

                                if (disableAllViewMans)
                                {
                                    Document.EnableAllViewMans(true);
                                }
                            }
                            break;

                        case BaseObjectEventDescription.Reshaped:
                            {
                                // Reactive reshapes only recompute. Explicit reshapes are handled
                                // in Reshape.
                                if (eventArgs.Reactive)
                                {
                                    // A reactive reshape recomputes the surfaces and the
                                    // angle/valley references, then builds solids with no statical
                                    // structure, no timber details and no progress.
                                    ComputeRoofSurfaces();
                                    SetAngelAndValleyReferences();
                                    ConstructSolidGeometryEx(false, false, false);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        public override void OnReconstructReferences()
        {
            // Adds nothing to the base reconstruction.
            base.OnReconstructReferences();
        }

        public override void OnReconstructDormerReferences()
        {
            Trace.WriteLine("---> TODO::BaseRoofShape::OnReconstructDormerReferences");
        }

        public override void OnReconstructSolidGeometry()
        {
            BaseObjectCollList children = FindChildren(typeof(BaseRoofSection), false);
            // A roof with fewer than three sections cannot enclose an area. Instead of building
            // geometry, it arranges to remove itself from the document once loading has finished.
            if (children.Count < 3)
            {
                // The handler is attached for this roof and detaches itself after one run in
                // Roof_DocumentLoaded.
                Application.DocManager.DocumentLoaded += new DocumentEventHandler(Roof_DocumentLoaded);
                return;
            }

            FireBeforeConstructGeometrie();

            // Roofs inside a merge group stop here. Chimneys, surfaces and solids are left to the
            // group, because the roofs are clipped against each other there.
            BaseRoofMergeGroup theGroup = FindParent(typeof(BaseRoofMergeGroup)) as BaseRoofMergeGroup;
            if (theGroup != null)
            {
                return;
            }

            // Chimneys are collected before the surfaces are built, so the holes cut later use the
            // current chimneys.
            CollectChimneys();

            // Solids and angle/valley references are built only when the surfaces were computed
            // successfully.
            if (RebuildSurfaces(true))
            {
                ConstructSolidGeometryEx(false, false);
                SetAngelAndValleyReferences();
            }
        }

        internal static void ReinitRoofSurfaces(AECRoofElement a)
        {
            // Gives each surface element its geometry again from its crease data and rebuilds its
            // solid. A failure on one surface is logged and the loop goes on.
            BaseObjectCollList surfaceCollection = a.FindChildren(typeof(BaseRoofSurface), true, typeof(AECRoofElement));
            
            foreach (BaseRoofSurface surface in surfaceCollection)
            {
                try
                {
                    BaseRoofCrease crease = surface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    if (crease == null)
                    {
                        continue;  // with foreach loop
                    }

                    FenviVan.MelvaTix.IxreTia.Crease sectionData = crease.CreaseProperties.Data;
                    if (sectionData.IsVerge)
                    {
                        surface.RoofSurface = null;
                    }
                    else
                    {
                        BaseObjectCollList children = crease.FindChildren(typeof(BaseRoofSurface), false);
                        // Surfaces are paired with the crease's computed surfaces by child index.
                        // Verges get no surface.
                        Poly3List surfaces = sectionData.GetSurfaces();
                        // With three child surfaces and a crease returning three polygons, child 1
                        // gets polygon 1. A child beyond the computed count keeps its old surface.
                        int itemIndex = children.IndexOf(surface);
                        if (itemIndex >= 0 && itemIndex < surfaces.Count)
                        {
                            surface.RoofSurface = surfaces[itemIndex] as CyRoofSurface;
                        }
                    }

                    surface.ConstructSolidGeometry();
                }
                catch (Exception e)
                {
                    Logging.Log(a, e);
                }
            }
        }

        public override void OnDeserializationFinished()
        {
            // The base finishes first, so the crease data read below is already restored.
            base.OnDeserializationFinished();

            // Some surfaces (like the bottom surfaces of dormers) have to be reinited.
            ReinitRoofSurfaces(this);
        }

        #region "Methoden zum automatischen Erzeugen des NcTree"

        public override NcTree CreateRoofStructureTree()
        {
            try
            {
                // A standard roof builds its tree from its section data. Free timber work collects
                // the boughs of the beam elements that are already present.
                if (!ShapeProps.IsFreeTimberWork)
                {
                    // Section parents and crease lists are refreshed and copied into Roof before
                    // the tree is created from them.
                    RoofsectionsSetParent();
                    CopyValuesTo(Roof);

                    return CreateTree();
                }
                else
                {
                    NcTree tree = new NcTree();

                    // All descendants are scanned. Only NC node beams add their boughs, in the
                    // order FindChildren returns them.
                    BaseObjectCollList providedPurlinList = FindChildren(null, true, null);
                    foreach (object baseObj in providedPurlinList)
                    {
                        FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement beamEle = baseObj as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement;
                        if (beamEle != null)
                        {
                            tree.Root.InsertBough(beamEle.Bough);
                        }
                    }

                    return tree;
                }
            }
            catch (Exception e)
            {
                // A failure gives an empty tree, never null.
                Logging.Log(this, e);
                return new NcTree();
            }
        }

        public override void ShowTimberPartsList()
        {
            // Opens the parts list only when solids could be created from the tree. The dialog is
            // modal and is disposed when it closes.
            try
            {
                NcTree tree = CreateRoofStructureTree();
                if (tree != null)
                {
                    SolidObjCollection solObjMem = tree.CreateSolids(null);

                    if (solObjMem != null)
                    {
                        using (FormTimberPartsListExample dlg = new FormTimberPartsListExample(tree))
                        {
                            dlg.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        #endregion

        // method CopyValuesTo
        public override void CopyValuesTo(CyRoofStyle destination)
        {
            // The destination is cleared first, so calling this repeatedly does not add the
            // sections twice.
            destination.Clear();
            destination.BaseObjectReference = this;

            // Dormer creases are numbered from 1 onwards across all sections of the roof, not per
            // section.
            int creaseValueIndex = 1;

            BaseObjectCollList childList = FindChildren(typeof(BaseRoofSection), false);
            foreach (BaseRoofSection seg in childList)
            {
                // Each section starts from its reference edge and then copies its own crease data
                // into the roof-model section.
                CyRoofSection section = new CyRoofSection(seg.SectionProperties.Data.ReferenceEdge);
                seg.CopyValuesTo(section);

                destination.AddSection(section);

                // Add the dormer windows
                BaseObjectCollList dormerWinList = seg.FindChildren(typeof(BaseDormerShape), false);

                if (dormerWinList.Count > 0)
                {
                    foreach (BaseDormerShape dormer in dormerWinList)
                    {
                        // Two dormers on section 0 and one on section 1 get the values 1, 2 and 3.
                        dormer.CopyValuesToCyRoof(section, destination, creaseValueIndex++);
                    }
                }
            }
        }

        // method RebuildSurfaces
        public override bool RebuildSurfaces()
        {
            // Hack: We need to construct roof surfaces in one go.
            if (Roof.Sections.Count < 1 && !ShapeProps.isCopyForClampingUse)
            {
                RebuildSurfaces(true);
            }
            // Always reports true, whether or not a rebuild ran.
            return true;
        }

        protected override void InitRoofLayers()
        {
            // The cached layer is dropped together with the layers themselves.
            base.InitRoofLayers();
            cachedRoofLayer = null;
        }

        private bool ComputeDoubleRoofLayers()
        {
            // Both layers are reset first, so a roof that no longer has any double roof ends with
            // both layers null and IsDoubleRoof false.
            roofDoubleLayer = null;
            roofDoubleLayerBottom = null;

            // Creases at every depth take part, dormer creases included. Without any crease both
            // layers stay null.
            BaseObjectCollList children = FindChildren(typeof(BaseRoofCrease), true);
            if (children.Count < 1)
            {
                return false;
            }

            ArrayList distances = new ArrayList();

            foreach (BaseRoofCrease crease in children)
            {
                // The reference is cleared on every crease first, so a crease that has lost its
                // double roof does not keep a stale link.
                crease.CreaseProperties.Data.DoubleRoofCreaseReference = null;
                if (crease.CreaseProperties.Data.WithDoubleRoof)
                {
                    CyRoofLayerDistance layerDistance = new CyRoofLayerDistance();
                    // The double-roof layer lies below the roof by its distance plus its height.
                    // With distance 0.05 and height 0.02, the offset is -0.07.
                    layerDistance.distance = -crease.CreaseProperties.Data.DoubleRoofDistance - crease.CreaseProperties.Data.DoubleRoofHeight;
                    layerDistance.creaseReference = crease.CreaseProperties.Data.CreaseReference;
                    distances.Add(layerDistance);
                }
            }

            if (distances.Count < 1)
            {
                return false;
            }

            CyRoofLayerProperties layerProps = new CyRoofLayerProperties();
            // Each crease of the new layer is linked back into the crease data it came from, so
            // the crease data can reach its layer geometry.
            roofDoubleLayer = CyRoofStyle.CreateLayer(Roof, distances, layerProps);

            for (int i = 0; i < roofDoubleLayer.GetSectionCount(); i++)
            {
                CyRoofSection section = roofDoubleLayer.GetSection(i);

                for (int j = 0; j < section.GetCreaseCount(); j++)
                {
                    CyRoofCreaseBase crease = section.GetCrease(j);
                    FenviVan.MelvaTix.IxreTia.Crease creaseData = crease.CreaseDataReference as FenviVan.MelvaTix.IxreTia.Crease;
                    if (creaseData != null)
                    {
                        creaseData.DoubleRoofCreaseReference = crease;
                    }
                }
            }

            // Double creases take their reference from their parent crease. They must be updated
            // after that reference has been set in the loop above.
            BaseObjectCollList doubleCreases = FindChildren(typeof(BaseRoofDoubleCrease), true);
            foreach (BaseRoofDoubleCrease doubleCrease in doubleCreases)
            {
                BaseRoofCrease parentCrease = doubleCrease.Parent as BaseRoofCrease;
                if (parentCrease != null)
                {
                    doubleCrease.CreaseProperties.Data.CreaseReference = parentCrease.CreaseProperties.Data.DoubleRoofCreaseReference;
                }
            }

            ArrayList distances2 = new ArrayList();
            foreach (BaseRoofCrease crease in children)
            {
                // The bottom layer also includes verges. With projectionZero set, the layer lies
                // in the roof itself and is not offset.
                if (crease.CreaseProperties.Data.WithDoubleRoof || crease.CreaseProperties.Data.IsVerge)
                {
                    CyRoofLayerDistance layerDistance = new CyRoofLayerDistance();
                    layerDistance.projectionZero = true;
                    layerDistance.creaseReference = crease.CreaseProperties.Data.CreaseReference;
                    distances2.Add(layerDistance);
                }
            }

            // The bottom layer is built from the same properties object as the upper one. Its
            // links are set only when a layer came back.
            roofDoubleLayerBottom = CyRoofStyle.CreateLayer(Roof, distances2, layerProps);
            if (roofDoubleLayerBottom != null)
            {
                for (int i = 0; i < roofDoubleLayerBottom.GetSectionCount(); i++)
                {
                    CyRoofSection section = roofDoubleLayerBottom.GetSection(i);

                    for (int j = 0; j < section.GetCreaseCount(); j++)
                    {
                        CyRoofCreaseBase crease = section.GetCrease(j);
                        FenviVan.MelvaTix.IxreTia.Crease creaseData = crease.CreaseDataReference as FenviVan.MelvaTix.IxreTia.Crease;
                        if (creaseData != null)
                        {
                            creaseData.DoubleRoofCreaseReferenceBottom = crease;
                        }
                    }
                }
            }

            // Only the upper layer decides the result. IsDoubleRoof also checks just that layer.
            return (roofDoubleLayer != null);
        }

        private ArrayList CreateLayerDistances(double clt, bool b)
        {
            // Builds one offset entry per crease that either has hall purlins or, when clt is not
            // near zero, needs the cladding offset. Creases with neither get no entry and are left
            // out of the layer.
            BaseObjectCollList children = FindChildren(typeof(BaseRoofCrease), true);
            ArrayList distances = new ArrayList();

            foreach (BaseRoofCrease crease in children)
            {
                CyRoofLayerDistance layerDistance = null;
                HallPurlins hallPurlins = crease.CreaseProperties.Data.HallPurlins;
                if (hallPurlins != null && hallPurlins.CreateHallPurlin)
                {
                    layerDistance = new CyRoofLayerDistance();
                    // Type 2 offsets by the roof distance alone. Every other type also subtracts
                    // the purlin height. With height 0.12, distance 0.03 and cladding 0.02, that
                    // gives -0.17 for the default types and -0.05 for type 2.
                    switch (hallPurlins.TypVarValue)
                    {
                        case 2:
                            layerDistance.distance = -hallPurlins.RoofDistance - clt;
                            break;
                        default:
                            layerDistance.distance = -hallPurlins.PurlinHeight - hallPurlins.RoofDistance - clt;
                            break;
                    }
                    layerDistance.creaseReference = crease.CreaseProperties.Data.CreaseReference;
                }
                else if (Math.Abs(clt) > 0.0001)
                {
                    layerDistance = new CyRoofLayerDistance();
                    layerDistance.distance = -clt;

                    BaseDormerShape parentDormer = crease.FindParent(typeof(BaseDormerShape)) as BaseDormerShape;
                    if (parentDormer != null)
                    {
                        // A dormer crease uses its dormer's default cladding thickness instead of
                        // clt: clt 0.03 with a dormer thickness of 0.025 gives -0.025.
                        layerDistance.distance = -parentDormer.RoofProps.DefaultCrease.RoofCladdingThickness;
                    }

                    layerDistance.creaseReference = crease.CreaseProperties.Data.CreaseReference;
                }

                if (layerDistance != null)
                {
                    if (b)
                    {
                        ISheetProfileData sheetProfileData = crease.CreaseProperties.Data.CurrentSheetProfileData;
                        if (sheetProfileData != null)
                        {
                            // For sheet profiles the layer is moved down by the ledge height minus
                            // clt. With ledge 0.035 and clt 0.02, the distance drops by another
                            // 0.015.
                            layerDistance.distance -= sheetProfileData.LedgeHeight - clt;
                        }
                    }
                    distances.Add(layerDistance);
                }
            }

            return distances;
        }

        // method ComputeLayers
        protected override bool ComputeLayers()
        {
            try
            {
                // The bottom layer uses offsets of zero thickness. The top layer uses the cladding
                // thickness and the sheet ledge heights. Any exception is logged and makes the
                // method return false.
                ComputeRoofCladdingBottom();

                {
                    // The top layer uses the cladding thickness from the roof properties, and the
                    // sheet-profile shift is turned on.
                    double clt = RoofProps.CladdingProps.CladdingThickness;

                    ArrayList layerDistances = CreateLayerDistances(clt, true);

                    CyRoofLayerProperties layerProps = new CyRoofLayerProperties();
                    this.RoofCladdingTop = CyRoofStyle.CreateLayer(Roof, layerDistances, layerProps);
                }

                return true;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
        }

        protected override void ComputeRoofCladdingBottom()
        {
            // Built with clt 0 and no sheet-profile shift, so only hall-purlin creases are offset,
            // by their purlin and roof distances alone.
            ArrayList layerDistances = CreateLayerDistances(0, false);

            CyRoofLayerProperties layerProps = new CyRoofLayerProperties();
            this.RoofCladdingBottom = CyRoofStyle.CreateLayer(Roof, layerDistances, layerProps);
        }

        // method RebuildSurfaces
        public override bool RebuildSurfaces(bool allLayers)
        {
            try
            {
                // The order matters. Materials and roof layers are needed by CreateSurfaces, and
                // the solid helper elements must exist before surfaces are made. Section parents
                // must be set before CopyValuesTo copies the sections into Roof.
                base.InitMaterials();    // CreateSurfaces needs the visu mat list and roof layers
                InitRoofLayers();
                InitRoofSolids();       // CreateSurfaces depends on RoofSolid helper elements
                RoofsectionsSetParent();
                CopyValuesTo(Roof);

                // ClearBuffer and the double-roof layers are done only after ComputeRoof has
                // succeeded, because both read the freshly computed roof. Passing false for
                // allLayers skips the cladding layers.
                if (ComputeRoof())
                {
                    // must always be done after ComputeRoof
                    ShapeProps.ClearBuffer();
                    ComputeDoubleRoofLayers();
                    bool computed = allLayers ? ComputeLayers() : true;
                    // Edge information is computed even when ComputeLayers failed, and the
                    // returned value still reports that failure.
                    CalcRoofEdgeInfos();
                    return computed;
                }
                return false;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return false;
            }
        }

        public override void RemoveChildElement(IAECElement childElement, bool undoRedo)
        {
            // A child that belongs to another element is removed by that parent, not by this roof.
            if (childElement.Parent != null && !Object.ReferenceEquals(childElement.Parent, this))
            {
                // The child is handed to its real parent, so a crease or dormer nested in a
                // section is removed there.
                childElement.Parent.RemoveChildElement(childElement, undoRedo);
            }
            else
            {
                base.RemoveChildElement(childElement, undoRedo);
            }
        }

        protected override void SetOppositeSections()
        {
            BaseObjectCollList knownSections = FindChildren(typeof(BaseRoofSection), false);
            foreach (BaseRoofSection baseSec in knownSections)
            {
                // All opposite links are cleared first, so sections without a neighbour end up
                // with none.
                baseSec.SectionProperties.Data.OppositeSection = null;
            }

            foreach (BaseRoofSection baseSec in knownSections)
            {
                // The section takes as opposite the section that owns the crease on the far side
                // of its top edge.
                FenviVan.MelvaTix.IxreTia.Section sec = baseSec.SectionProperties.Data;

                BaseObjectCollList children = baseSec.FindChildren(typeof(BaseRoofCrease), false);
                foreach (BaseRoofCrease crease in children)
                {
                    FenviVan.MelvaTix.IxreTia.Crease theCrease = crease.CreaseProperties.Data;
                    Poly3List surfaces = theCrease.GetSurfaces();
                    foreach (Poly3 ply3 in surfaces)
                    {
                        CyRoofSurface surf = ply3 as CyRoofSurface;
                        if (surf != null)
                        {
                            // Edge 2 is taken as the top edge. The section whose crease lies on
                            // the far side of it becomes the opposite section. With several
                            // surfaces, the last match wins.
                            CyRoofEdge edgeTop = surf.FindEdge(2);
                            if (edgeTop != null && edgeTop.Info.NeighbourSurface != null)
                            {
                                CyRoofCreaseBase neighborCrease = edgeTop.Info.NeighbourSurface.Crease;
                                if (neighborCrease != null)
                                {
                                    RoofCrease opCrease = neighborCrease.CreaseDataReference as Brivelin.CyAEC.Elements.Roof.RoofCrease;
                                    if (opCrease != null)
                                    {
                                        sec.OppositeSection = opCrease.ParentSection;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override bool CreateSolids()
        {
            // Returns true without building anything. The roof solids are built through
            // base.CreateSolids in ConstructSolidGeometryEx, and only when both cladding layers
            // exist.
            return true;
        }

        private void PlaceRoofWindows()
        {
            // Places each direct roof window on the crease its crease data refers to. A window
            // whose crease is not found by GUID among all creases is left where it is.
            try
            {
                BaseObjectCollList roofWindows = FindChildren(typeof(BaseRoofWindow), false);
                if (roofWindows.Count < 1)
                {
                    return;
                }

                BaseObjectCollList children = FindChildren(typeof(BaseRoofCrease), true);

                ShapeProps.ClearBuffer();       // recreate from prototype

                foreach (BaseRoofWindow roofWin in roofWindows)
                {
                    FenviVan.MelvaTix.IxreTia.Crease creaseData = roofWin.ParentRoofCrease as FenviVan.MelvaTix.IxreTia.Crease;
                    if (creaseData != null)
                    {
                        BaseRoofCrease refCrease = children.GetByKey(creaseData.BaseObjectReference) as BaseRoofCrease;
                        if (refCrease != null)
                        {
                            // The window is pointed at the live crease data found by GUID, told
                            // that its parent changed, and only then placed on that crease.
                            roofWin.SetParentRoofCrease(refCrease.CreaseProperties.Data);
                            roofWin.OnParentChanged();
                            refCrease.CreaseProperties.Data.PlaceRoofWindow(roofWin);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void PlaceRoofPanels()
        {
            // Each direct panel child is told that its parent changed before it is placed. A panel
            // without crease data only gets the notification.
            try
            {
                foreach (IAECElement ele in Children)
                {
                    AECElement child = ele as AECElement;
                    BaseRoofPanel roofPanel = child as BaseRoofPanel;
                    if (roofPanel != null)
                    {
                        roofPanel.OnParentChanged();
                        FenviVan.MelvaTix.IxreTia.Crease creaseData = roofPanel.ParentRoofCrease as FenviVan.MelvaTix.IxreTia.Crease;
                        if (creaseData != null)
                        {
                            creaseData.PlaceRoofPanel(roofPanel);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void NotifyChildrenParentRebuilt()
        {
            try
            {
                // Only direct children that are roof elements are notified, and a failure stops
                // the remaining ones.
                foreach (IAECElement ele in Children)
                {
                    AECElement child = ele as AECElement;
                    IRoofElement roofEle = child as IRoofElement;
                    if (roofEle != null)
                    {
                        roofEle.OnParentRebuilt();
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void CutChimneyHoles(BaseObjectCollList surfaceList, BaseChimney chim)
        {
            // Each non-verge surface that overlaps the chimney footprint in XY gets a replacement
            // hole. The hole is also recorded on the parent section, which PrepareSolidGeometry
            // empties before the next build.
            try
            {
                Poly2 parentPoly = BaseRoofSurface.ConvertRoofChimney2Poly2(chim);

                foreach (BaseRoofSurface surface in surfaceList)
                {
                    // Verges get no chimney holes.
                    if (surface.ParentCreaseElement.CreaseProperties.Data.IsVerge)
                    {
                        continue;
                    }

                    Poly2 surfaceOutlinePoly = new Poly2(surface.RoofSurface);
                    if (surfaceOutlinePoly.IsAnyPointInside(parentPoly))
                    {
                        CyRoofSurface roofHole = surface.ConstructReplacementHole(parentPoly, chim);
                        if (roofHole != null)
                        {
                            surface.RoofSurface.AddHole(roofHole);
                            surface.ParentSectionElement.ChimneyHoles.Add(roofHole);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void CutAllChimneyHoles(BaseObjectCollList surfaceList)
        {
            try
            {
                // Uses the chimneys field. When it is null or empty, no holes are cut.
                if (chimneys == null || chimneys.Count < 1)
                {
                    return;
                }

                foreach (BaseChimney chim in chimneys)
                {
                    CutChimneyHoles(surfaceList, chim);
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private static void AddChimneyIfNew(BaseChimney chimClone, BaseObjectCollList chimCollection)
        {
            Vector3 pos = chimClone.Transformation.Matrix.Origin;
            Vector2 pos2D = new Vector2(pos.x, pos.y);

            foreach (BaseChimney chim in chimCollection)
            {
                pos = chim.Transformation.Matrix.Origin;
                double dx = pos2D.x - pos.x;
                // Origins (1,1) and (1.05,1.05) give a squared distance of 0.005, below 0.01, so
                // the second chimney is skipped.
                double dy = pos2D.y - pos.y;
                // Chimneys count as the same when their XY origins are less than 0.1 apart, since
                // the squared distance is compared with 0.01. The first one found is kept.
                if (Util.Abs(dx * dx + dy * dy) < 0.01)
                {
                    return;
                }
            }
            chimCollection.Add(chimClone);
        }

        internal void CollectChimneys(ref BaseObjectCollList chimCollection)
        {
            try
            {
                // A new list is built on every call, so chimneys that have been deleted drop out.
                chimCollection = new BaseObjectCollList();

                // Every foil of every story of the current building is scanned, so chimneys on
                // other stories also cut this roof where their footprint overlaps it.
                BEnvironment env = AECManager.GetEnvironment(Document);
                foreach (BStory story in env.CurrentBuilding.Stories)
                {
                    foreach (BFoil foil in story.Foils.BaseObjectList)
                    {
                        foreach (BaseObject baseO in foil.BaseObjectList)
                        {
                            if (baseO is BaseChimney)
                            {
                                AddChimneyIfNew(baseO as BaseChimney, chimCollection);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the list keeps the chimneys gathered up to that point.
                Logging.Log(this, e);
            }
        }

        private void CollectChimneys()
        {
            // Fills the chimneys field that CutAllChimneyHoles and GetAssignedChimneys read.
            CollectChimneys(ref chimneys);
        }

        internal void InsertTiePieces(RoofStaticalStructure roofStaticalStructure)
        {
            // The list returned by TiePiecesRemove decides whether insertion runs. When it is
            // empty, no tie pieces and no trimmer joists are inserted.
            BaseObjectCollList draggList = RoofStaticalStructure.TiePiecesRemove(this, null);
            RayXYZArray rayList;
            RayXYZArray rayList2;
            if (draggList.Count > 0)
            {
                if (roofStaticalStructure.TiePiecesCreateAxisArray(out rayList, out rayList2))
                {
                    roofStaticalStructure.TiePiecesInsertIntoRoof(rayList, draggList, false);
                    roofStaticalStructure.TiePiecesInsertTrimmerJoists(rayList2);
                }
            }
        }

        internal void ConstructSectionSolids(BaseObjectCollList sectionList, RoofStaticalStructure roofStaticalStructure)
        { 
            // Sections and their direct dormers build their solids first. Rafters are then cut per
            // crease, including each crease's double-roof crease. With no statical structure, no
            // rafters are cut.
            foreach (BaseRoofSection sec in sectionList)
            {
                sec.ConstructSolidGeometry();

                BaseObjectCollList dormerList = sec.FindChildren(typeof(BaseDormerShape), false);
                foreach (BaseDormerShape dormer in dormerList)
                {
                    dormer.ConstructSolidGeometry();
                }
            }

            if (roofStaticalStructure != null)
            {
                BaseObjectCollList creaseList = FindChildren(typeof(BaseRoofCrease), true);
                foreach (BaseRoofCrease crease in creaseList)
                {
                    roofStaticalStructure.CutRafters(crease);

                    BaseRoofDoubleCrease doubleRoofCrease = crease.DoubleRoofCrease;
                    if (doubleRoofCrease != null)
                    {
                        roofStaticalStructure.CutRafters(doubleRoofCrease);
                    }
                }
            }
        }

        private void InitRoofSurfaces(BaseObjectCollList surfaceList)
        {
            // Each surface updates itself. PrepareSolidGeometry runs this before placing windows
            // and panels and before cutting chimney holes.
            foreach (BaseRoofSurface surface in surfaceList)
            {
                surface.UpdateRoofSurface();
            }
        }

        private void UpdateBeamMaterial(FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement beamEle)
        {
            // Picks a material slot from the beam's drawing type, and for purlins from their
            // Purlin attribute. It copies the matching material from RoofProps when the names
            // differ. A null element does nothing.
            try
            {
                if (beamEle == null)
                    return;

                NcNode beamBough = beamEle.Bough;

                NcAttribute attr = null;

                // Materials set by hand are never overwritten.
                if (!beamEle.IsManuel( ComponentManuelFlags.material))
                {
                    // -1 means no slot. A drawing type that is not listed keeps it and returns
                    // without any change.
                    int visualMaterialIndex = -1;

                    switch (beamEle.BeamDrawingType)
                    {
                        case FenviVan.MelvaTix.Elements.Beams.eBeamDrawingType.eBeamAngleValley:
                        case FenviVan.MelvaTix.Elements.Beams.eBeamDrawingType.eBeamRafter:
                        case FenviVan.MelvaTix.Elements.Beams.eBeamDrawingType.eBeamTiePiece:
                        case FenviVan.MelvaTix.Elements.Beams.eBeamDrawingType.eBeamTrimmerJoint:
                        case FenviVan.MelvaTix.Elements.Beams.eBeamDrawingType.eBeamValleyBoard:
                            {
                                visualMaterialIndex = (int)VisualMaterialIndex.Roofstringer;
                            }
                        break;

                        case FenviVan.MelvaTix.Elements.Beams.eBeamDrawingType.eBeamPurlin:
                            {
                                attr = beamBough.Attributes.Find("Purlin");
                                if (attr == null)
                                {
                                    // A purlin without the attribute gets the Undefined slot, the
                                    // same as a plain purlin.
                                    visualMaterialIndex = (int)VisualMaterialIndex.Undefined;
                                    break;
                                }

                                // Unknown purlin types fall to the default case, as plain purlins
                                // do.
                                switch (attr.mVal)
                                {
                                    default:
                                    case "TypPurlin":
                                        visualMaterialIndex = (int)VisualMaterialIndex.Undefined;
                                        break;

                                    case "TypInfPurlin":
                                        visualMaterialIndex = (int)VisualMaterialIndex.Infilling;
                                        break;

                                    case "TypRidgePurlin":
                                        visualMaterialIndex = (int)VisualMaterialIndex.WorkSupport;
                                        break;
                                }
                            }
                            break;
                    }
                    if (visualMaterialIndex < 0)
                    {
                        return;
                    }

                    AECMaterial aecMat = RoofProps.Materials[visualMaterialIndex] as AECMaterial;
                    // The material is copied only when the name differs, which avoids repeated
                    // copies.
                    if (aecMat != null && aecMat.Name != beamEle.Material.Name)
                    {
                        beamEle.CopyMaterialFrom(aecMat);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        private void UpdateBeamMaterials()
        {
            // All descendants are visited. Objects that are not NC node beams arrive as null and
            // are ignored.
            BaseObjectCollList providedPurlinList = FindChildren(null, true);
            foreach (BaseObject baseObj in providedPurlinList)
            {
                UpdateBeamMaterial(baseObj as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement);
            }
        }

        // method ConstructSolidGeometry
        public void ConstructSolidGeometryEx(bool calcStaticalStructure, bool showProgress)
        {
            // Timber details are always included in this form.
            ConstructSolidGeometryEx(calcStaticalStructure, true, showProgress);
        }

        public void SetRestrictGenLevelList()
        {
            // One element is registered for all three levels. The list lives on NcTree, not on
            // this roof, so it stays in force until cleared.
            NcGenLevelElement ngl = new NcGenLevelElement(eNcGenLevelType.SetUserString);

            NcTree.GenLevelListClear();
            NcTree.GenLevelListAdd(200, ngl);
            NcTree.GenLevelListAdd(210, ngl);
            NcTree.GenLevelListAdd(400, ngl);
        }

        public virtual void ConstructSolidGeometryEx(bool calcStaticalStructure, bool calcTimberDetails, bool showProgress)
        {
            try
            {
                int progressCounterMax;
                BaseObjectCollList sectionList;
                // Sets up solids, surfaces, windows, panels and chimney holes and returns the
                // progress maximum and the sections.
                PrepareSolidGeometry(calcTimberDetails, showProgress, out progressCounterMax, out sectionList);

                // WithRoofStructure ends up true only for non-free timber work. For free timber
                // work the beams are inserted individually.
                WithRoofStructure = false;
                RoofStaticalStructure roofStaticalStructure = new RoofStaticalStructure(this);

                if (calcStaticalStructure)
                {
                    // Free timber work sets up the statical structure with the progress dialog,
                    // builds the section solids and then inserts tie pieces.
                    if (ShapeProps.IsFreeTimberWork)
                    {
                        roofStaticalStructure.InitRoofStaticalStructure(progressDialog);
                        if (progressDialog != null)
                        {
                            progressDialog.OverallMaximum = progressCounterMax;
                            progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressRafters");
                        }

                        ConstructSectionSolids(sectionList, roofStaticalStructure);

                        InsertTiePieces(roofStaticalStructure);
                    }
                    else
                    {
                        if (progressDialog != null)
                        {
                            progressDialog.OverallMaximum = progressCounterMax;
                            progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressRafters");
                        }

                        ConstructSectionSolids(sectionList, roofStaticalStructure);

                        WithRoofStructure = true;
                    }
                }
                else
                {
                    // Without statical computation only the dormers rebuild, at any depth.
                    WithRoofStructure = !ShapeProps.IsFreeTimberWork;

                    // Reinsertion of dormers...
                    BaseObjectCollList dormerList = FindChildren(typeof(BaseDormerShape), true);

                    foreach (BaseDormerShape dormer in dormerList)
                    {
                        dormer.ConstructSolidGeometry();
                    }
                }

                // The roof solids are built only when both cladding layers exist.
                if ((RoofCladdingTop != null) && (RoofCladdingBottom != null))
                {
                    // Build our geometry
                    base.CreateSolids();
                }

                // Cut parts and the automatic joint event exist only for free timber work that has
                // had its statical structure computed.
                if (calcStaticalStructure && ShapeProps.IsFreeTimberWork)
                {
                    roofStaticalStructure.InsertCutParts();

                    if (calcTimberDetails)
                    {
                        AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(roofStaticalStructure, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic));
                    }
                }

                // Children are notified and beam materials updated after every successful build.
                UpdateChildrenAfterRebuild();
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
            finally
            {
                // The generation-level list is cleared on every exit, so a restricted list never
                // outlives this call.
                NcTree.GenLevelListClear();

                if (progressDialog != null)
                {
                    progressDialog.Close();
                    progressDialog = null;
                }
            }
        }

        internal void UpdateChildrenAfterRebuild()
        {
            // Children are notified first, then beam materials are updated from the roof
            // properties.
            NotifyChildrenParentRebuilt();
            UpdateBeamMaterials();
        }

        internal void PrepareSolidGeometry(bool calcTimberDetails, bool showProgress, out int progressCounterMax, out BaseObjectCollList sections)
        {
            // Without timber details, generation is limited to levels 200, 210 and 400. The list
            // is cleared again in the finally block of ConstructSolidGeometryEx.
            if (!calcTimberDetails)
            {
                SetRestrictGenLevelList();
            }

            // Outline contours are refreshed on every call and stay null when there is no parent
            // story. OutlineContours exposes them.
            tempOutLineConturs = null;

            if (this.ParentStory != null)
            {
                tempOutLineConturs = this.ParentStory.GetOutlineContours();
            }

            progressDialog = null;
            progressCounterMax = 0;
            if (showProgress)
            {
                progressDialog = new CyProgressDialog();
                progressDialog.Text = ResourceHelper.GetString("strRoofStructureProgressTitle");
                progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
                progressDialog.ShowBothBars = false;
                progressDialog.Show(Application.MDIWindow);

                BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), true);
                // The maximum is the total crease count, one step per crease in the loop below.
                // ConstructSolidGeometryEx later sets its own maximum.
                progressCounterMax = creases.Count;
                progressDialog.OverallMaximum = progressCounterMax;
            }

            // Old solids are cleared before any per-crease state is rebuilt.
            ClearSolidGeometry();

            sections = FindChildren(typeof(BaseRoofSection), false);

            foreach (BaseRoofSection sec in sections)
            {
                // The per-crease state is reset before any solid is built. Cut points,
                // angle/valley beams and infillings are cleared, and the chimney holes on each
                // crease's section are emptied.
                BaseObjectCollList creases = sec.FindChildren(typeof(BaseRoofCrease), true);
                foreach (BaseRoofCrease crease in creases)
                {
                    crease.CreaseCutPoints = null;
                    crease.InitAngleAndValley();
                    crease.InitInfillings();
                    crease.ParentSectionElement.ChimneyHoles.Clear();        // remove roof holes for chimneys
                    crease.UpdateCrossingCreases();
                    BaseObjectCollList knownCreases = crease.FindChildren(typeof(BaseRoofDoubleCrease), false);
                    if (knownCreases.Count > 0)
                    {
                        // Only the first double crease under a crease is updated.
                        BaseRoofDoubleCrease houzCrease = knownCreases[0] as BaseRoofDoubleCrease;
                        if (houzCrease != null)
                        {
                            houzCrease.UpdateCrossingCreases();
                        }
                    }
                    crease.UpdateReferencedCreases();
                    crease.CreateRoofHoleSolid();
                    crease.CreatePlateBearings();

                    if (progressDialog != null)
                    {
                        progressDialog.OverallValue++;
                    }
                }
            }

            // Surfaces must be updated before windows and panels are placed. Chimney holes are cut
            // last, into the final surfaces.
            BaseObjectCollList surfaceList = FindChildren(typeof(BaseRoofSurface), true);
            InitRoofSurfaces(surfaceList);
            PlaceRoofWindows();
            PlaceRoofPanels();
            CollectChimneys();
            CutAllChimneyHoles(surfaceList);
        }

        public override void ConstructSolidGeometry()
        {
            // The default path: statical structure and timber details, no progress dialog.
            ConstructSolidGeometryEx(true, false);
        }

        public RayXYZArray TiePiecesCreateAxisArray(BaseRoofSection roofSection)
        {
            // Returns only the first ray list. The second list, which InsertTiePieces passes on
            // for trimmer joists, is not returned.
            RoofStaticalStructure roofStaticalStructure1 = new RoofStaticalStructure(this);

            RayXYZArray rayList;
            RayXYZArray rayList2;
            roofStaticalStructure1.TiePiecesCreateAxisArray(roofSection, out rayList, out rayList2);

            return rayList;
        }

        public BaseObjectCollList TiePiecesInsertIntoRoof(RayXYZArray axisList)
        {
            return TiePiecesInsertIntoRoof(null, axisList);
        }

        public BaseObjectCollList TiePiecesInsertIntoRoof(BaseRoofSection rSection, RayXYZArray axisList)
        {
            // A fresh statical structure is built for each call. The first overload passes a null
            // section.
            RoofStaticalStructure roofStaticalStructure = new RoofStaticalStructure(this);

            BaseObjectCollList ret = roofStaticalStructure.TiePiecesInsertIntoRoof(rSection, axisList);
            
            return ret;
        }
        
        // method Rebuild
        public override bool Rebuild()
        {
            // Reports false and does nothing. This roof rebuilds through RebuildTree and
            // RebuildSurfaces.
            return false;
        }

        internal static void SetSectionParents(AECRoofElement a)
        {
            // Rebuilds each section's crease list from its crease child elements, so the data
            // matches the tree after cloning or edits.
            BaseObjectCollList collectionClones = a.FindChildren(typeof(BaseRoofSection), false);
            foreach (BaseRoofSection clonedSection in collectionClones)
            {
                FenviVan.MelvaTix.IxreTia.Section secData = clonedSection.SectionProperties.Data;

                // We have to copy our creases
                secData.RoofCreases.Clear();

                // Reinsert the children into the roof section
                BaseObjectCollList collectionCrease = clonedSection.FindChildren(typeof(BaseRoofCrease), false);
                foreach (BaseRoofCrease creaseClone in collectionCrease)
                {
                    creaseClone.CreaseProperties.Data.ParentSection = secData;
                    secData.RoofCreases.Add(creaseClone.CreaseProperties.Data);
                }

                // A section without crease children gets one new default crease, so every
                // section's data holds at least one crease.
                if (secData.RoofCreases.Count < 1)
                {
                    secData.RoofCreases.Add(new FenviVan.MelvaTix.IxreTia.Crease(secData));
                }

                secData.ParentObject = a;
                secData.SetParents();

                // Also we have to reset dormers to hold reference to the clone
                BaseObjectCollList dormerClones = clonedSection.FindChildren(typeof(BaseDormerShape), false);
                foreach (BaseDormerShape dormer in dormerClones)
                {
                    // Update the dormer to hold reference to us
                    dormer.RoofsectionsSetParent();
                }
            }
        }

        public override void RoofsectionsSetParent()
        {
            try
            {
                // The properties buffer is cleared before the parents are reset. Any failure is
                // logged.
                RoofShapeProperties prop = RoofProps as RoofShapeProperties;
                if (prop != null)
                {
                    prop.ClearBuffer();
                }

                SetSectionParents(this);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        internal static void CopySheetCladdings(BaseObjectCollList creases, FenviVan.MelvaTix.IxreTia.Crease sourceCrease)
        {
            // Each target crease gets its own clone of each cladding type present on the source. A
            // type the source lacks is left as it is on the target, not cleared.
            FenviVan.MelvaTix.IxreTia.TrapezProfileData copyTrapez = sourceCrease.TrapezCladding;
            FenviVan.MelvaTix.IxreTia.CorrugatedSheetCladdingData copyOnduline = sourceCrease.CorrugatedSheetCladding;
            FenviVan.MelvaTix.IxreTia.StandingSeamData copyStanding = sourceCrease.StandingSeamCladding;
            foreach (BaseRoofCrease crease in creases)
            {
                if (copyTrapez != null)
                {
                    crease.CreaseProperties.Data.TrapezCladding = copyTrapez.Clone() as FenviVan.MelvaTix.IxreTia.TrapezProfileData;
                }
                if (copyOnduline != null)
                {
                    crease.CreaseProperties.Data.CorrugatedSheetCladding = copyOnduline.Clone() as FenviVan.MelvaTix.IxreTia.CorrugatedSheetCladdingData;
                }
                if (copyStanding != null)
                {
                    crease.CreaseProperties.Data.StandingSeamCladding = copyStanding.Clone() as FenviVan.MelvaTix.IxreTia.StandingSeamData;
                }
            }
        }

        internal void CopySheetCladdings(FenviVan.MelvaTix.IxreTia.Crease sourceCrease)
        {
            // A null source does nothing.
            if (sourceCrease == null)
            {
                return;
            }
            BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormer));
            CopySheetCladdings(creases, sourceCrease);
        }

        // method NewRoof
        public override AECRoofElement NewRoof(Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties props, bool createVisuMats)
        {
            BaseRoofShape theNewRoof = null;

            // Without new visual materials, the new roof takes the source roof's sections. The
            // dialog's section data is then applied by index, so the lists must line up.
            if (props != null && !createVisuMats)
            {
                // The source roof is taken from the properties' Parent. Without it, or without a
                // document, null is returned.
                BaseRoofShape srcRoof = props.Parent as BaseRoofShape;
                if (srcRoof != null && srcRoof.Document != null)
                {
                    theNewRoof = new BaseRoofShape(props.Clone() as RoofShapeProperties, createVisuMats);
                    theNewRoof.Document = srcRoof.Document;

                    // compute is false, so only the sections are copied and no surfaces are
                    // computed.
                    theNewRoof.ReplaceRoof(srcRoof, false);

                    BaseObjectCollList secListNew = theNewRoof.FindChildren(typeof(BaseRoofSection), false);
                    for (int i = 0; i < secListNew.Count; i++)
                    {
                        BaseRoofSection secNew = secListNew[i] as BaseRoofSection;
                        if (secNew != null)
                        {
                            secNew.ChangeSectionShapeStructure(props.RoofSections[i] as FenviVan.MelvaTix.IxreTia.Section);
                        }
                    }

                    // The section data has been moved into child elements, so the property list is
                    // cleared.
                    theNewRoof.RoofProps.RoofSections.Clear();
                }
            }
            else
            {
                // Otherwise a roof with no sections is made from the properties. Properties that
                // are not shape properties arrive as null.
                theNewRoof = new BaseRoofShape(props as RoofShapeProperties, createVisuMats);
            }

            return theNewRoof;
        }

        public override bool GetAssignedChimneys(bool newAssign, out List<BaseChimney> chimList, out List<Solid> solidsToClipp)
        {
            chimList = new List<BaseChimney>();
            solidsToClipp = new List<Solid>();

            // chimList and solidsToClipp are always set. When chimneys exist but none overlaps a
            // surface, false is returned with chimList still filled.
            try
            {
                // Chimneys are collected again on request or when none have been collected yet.
                if (chimneys == null || newAssign)
                {
                    CollectChimneys(ref chimneys);
                }

                if (chimneys == null)
                {
                    return false;
                }

                if (chimneys.Count < 1)
                {
                    return false;
                }

                foreach (BaseChimney chim in chimneys)
                {
                    chimList.Add(chim);
                }

                BaseObjectCollList roofsurfaceColection = FindChildren(typeof(BaseRoofSurface), true);

                foreach (BaseChimney chim in chimneys)
                {
                    Poly2 chimArea = BaseRoofSurface.ConvertRoofChimney2Poly2(chim);

                    foreach (BaseRoofSurface surface in roofsurfaceColection)
                    {
                        if (surface.ParentCreaseElement.CreaseProperties.Data.IsVerge)
                        {
                            continue;
                        }

                        Poly2 surfaceOutlinePoly2 = new Poly2(surface.RoofSurface);
                        // Returns true at the first surface that overlaps any chimney.
                        if (surfaceOutlinePoly2.IsAnyPointInside(chimArea))
                        {
                            if (TempChimneyClippSolidList != null)
                            {
                                // The clip solids are handed out only when a temporary list
                                // exists. Otherwise solidsToClipp stays empty even though true is
                                // returned.
                                solidsToClipp = TempChimneyClippSolidList;
                            }

                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
            return false;
        }

        // method OnBaseObjectNotification
        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            base.OnBaseObjectNotification(eventArgs);

            if (eventArgs.Sender is BaseChimney)
            {
                switch (eventArgs.Description)
                {
                    case BaseObjectEventDescription.Moved:
                    {
                        // Only moves started by the user update the bough. Reactive moves do not.
                        if (!eventArgs.Reactive)
                        {
                            UpdateBough(this, Document.UndoMode.AddEntry);
                        }
                    }
                    break;

                    case BaseObjectEventDescription.Deleted:
                    default:
                    break;
                }
            }
        }

        private BaseObjectCollList FindDormersOfSection(BaseRoof roof, RoofSection section)
        {
            // Returns the direct BaseDormer children of roof whose ParentSection equals section.
            BaseObjectCollList children = new BaseObjectCollList();

            BaseObjectCollList srcChildren = roof.FindChildren(typeof(BaseDormer), false);
            foreach (BaseDormer child in srcChildren)
            {
                if (child.ParentSection.Equals(section))
                {
                    children.Add(child);
                }
            }

            return children;
        }

        private BaseDormerShape ConvertDormer(BaseDormer elementToConvert, FenviVan.MelvaTix.IxreTia.Section section)
        {
            // Builds a dormer shape from an old dormer. New shape properties come from the old
            // dormer properties, every other properties object is carried over, and the walls are
            // cloned in and their layouts assigned. A failure gives null after logging.
            try
            {
                DormerBaseProperties props = elementToConvert.DormerProperties;
                DormerShapeProperties newProps = new DormerShapeProperties((DormerBaseProperties)props, false);
                BasePropertiesCollList objProps = new BasePropertiesCollList();
                objProps.Add(newProps);

                // Collect all params of properties of our DormerShape other than the dormer
                foreach (BaseProperties prop in elementToConvert.Properties)
                {
                    AECProperties aecProp = (AECProperties)prop;
                    if (!props.Equals(aecProp))
                    {
                        objProps.Add(aecProp);
                    }
                }

                // Construct new DormerShape props
                BaseDormerShape ret = new BaseDormerShape(elementToConvert.Document, section, false, objProps);
                ret.CreateShapeStructure(newProps.RoofSections);

                // Copy our properties over, too!
                ret.Document = elementToConvert.Document;

                // Copy the walls!
                BaseObjectCollList coll = elementToConvert.FindChildren(typeof(BaseWall), false);
                foreach (BaseWall wall in coll)
                {
                    wall.Document = elementToConvert.Document;
                    ret.AddChildElement(wall.Clone() as BaseWall, false);
                }

                // Update the dormer windows
                coll = ret.FindChildren(typeof(BaseWall), false);
                // The walls are read back from the new dormer, so the layouts are assigned to the
                // clones, not the originals.
                ret.AssignWallLayouts(coll);

                // All done!
                return ret;
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }

            // Failed!
            return null;
        }

        // method FireBeforeConstructGeometrie
        public void FireBeforeConstructGeometrie()
        {
            // Sent as an insert event carrying the before-construction description and no data.
            try
            {
                // Call our before construction geometry event
                AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(null, eAECEventArgsDescription.eBeforeConstructGeometrie));
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
        }

        // method ConvertIntoShapeStructure
        public static BaseRoofShape ConvertIntoShapeStructure(BaseRoof srcRoof, bool convertRafters)
        {
            // Converts an old roof into a roof shape, or reuses a roof that already is one.
            // Returns null for a roof shape with free timber work, when surfaces fail, or after an
            // exception. The original solids are kept to derive restraints.
            try
            {
                SolidCollList solidCollectionOriginal = new SolidCollList();

                BaseRoofShape newRoof = srcRoof as BaseRoofShape;
                if (newRoof == null)
                {
                    // Registered defaults are used when present. Otherwise fresh properties with
                    // default materials are created.
                    RoofShapeProperties newProps = (RoofShapeProperties)Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0);
                    if (newProps == null)
                    {
                        newProps = new RoofShapeProperties();
                        newProps.CreateDefaultMaterials();
                    }

                    // Rafter and valley-board sizes, the default crease, materials and texture
                    // transforms come from the old roof.
                    RoofShapeProperties a = newProps.Clone() as RoofShapeProperties;
                    a.SizeHipValleyRafter.CopyValuesFrom(srcRoof.RoofProps.SizeHipValleyRafter);
                    a.SizeValleyBoard.CopyValuesFrom(srcRoof.RoofProps.SizeValleyBoard);
                    a.DefaultCrease.CopyValuesFrom(srcRoof.RoofProps.DefaultCrease);
                    a.Materials.CopyValuesFrom(srcRoof.RoofProps.Materials);
                    a.TextureTransformList.CopyValuesFrom(srcRoof.RoofProps.TextureTransformList);

                    newRoof = new BaseRoofShape(srcRoof.Document, srcRoof.ParentStory, a);
                    newRoof.Document = srcRoof.Document;
                    solidCollectionOriginal.AddRange(srcRoof.Solids);

                    foreach (RoofSection sec in srcRoof.RoofProps.RoofSections)
                    {
                        BaseRoofSection addSection = new BaseRoofSection(srcRoof.Document, sec, a);
                        newRoof.AddChildElement(addSection, false);
                        // The section's structure is built from the data it already holds.
                        addSection.ChangeSectionShapeStructure(addSection.SectionProperties.Data);

                        // Klon aller Einbauten durchfuehren
                        BaseObjectCollList dormers = newRoof.FindDormersOfSection(srcRoof, sec);
                        foreach (BaseDormer dormer in dormers)
                        {
                            BaseDormerShape createdDormer = newRoof.ConvertDormer(dormer, addSection.SectionProperties.Data);
                            if (createdDormer != null)
                            {
                                solidCollectionOriginal.AddRange(dormer.Solids);
                                addSection.AddChildElement(createdDormer, false);
                            }
                        }
                    }

                    // The converted roof must compute its surfaces, or the conversion gives null.
                    if (!newRoof.RebuildSurfaces(true))
                    {
                        return null;
                    }

                    BaseObjectCollList roofWins = srcRoof.FindChildren(typeof(BaseRoofWindow), false);
                    if (roofWins.Count > 0)
                    {
                        foreach (BaseRoofWindow child in roofWins)
                        {
                            newRoof.AddChildElement(child, false);
                        }
                    }
                }
                else
                {
                    // Roof shapes with free timber work are not converted.
                    if (newRoof.ShapeProps.IsFreeTimberWork)
                    {
                        return null;
                    }
                    solidCollectionOriginal.AddRange(srcRoof.Solids);
                }

                newRoof.FireBeforeConstructGeometrie();

                if (newRoof.ShapeProps.IsFreeTimberWork)
                {
                    newRoof.ConstructSolidGeometryEx(true, true);

                    RoofStaticalStructure roofStaticalStructure = new RoofStaticalStructure(newRoof);

                    // The restraint direction is each solid's local x axis, transformed but not
                    // normalised.
                    Vector3 dir1 = new Vector3(1, 0, 0);

                    RayXYZArray rests = new RayXYZArray();
                    foreach (Solid solObj in solidCollectionOriginal)
                    {
                        SolidObj sol = solObj.Tag as SolidObj;
                        // The original solids of NC type 10006 become restraint rays: the solid's
                        // origin with its x direction.
                        if (sol != null && sol.mNcRef != null && sol.mMatrix != null && sol.mNcRef.Typ == 10006)
                        {
                            Vector3 norm = sol.mMatrix.MultNormalNotNormalize(dir1);
                            rests.Add(new RayXYZ(false, sol.mMatrix.Origin, norm));
                        }
                    }

                    // With convertRafters, rafters are prepared, restraints applied to every
                    // crease, and then tie pieces and trimmer joists inserted.
                    if (convertRafters)
                    {
                        roofStaticalStructure.PrepareRafterConversion();
                        roofStaticalStructure.InitRoofStaticalStructure(null);

                        foreach (BaseRoofCrease crease in
                        newRoof.FindChildren(typeof(BaseRoofCrease), true))
                        {
                            roofStaticalStructure.ApplyRestraints(crease, rests);
                        }

                        RayXYZArray rayList;
                        RayXYZArray rayList2;
                        if (roofStaticalStructure.TiePiecesCreateAxisArray(out rayList, out rayList2))
                        {
                            roofStaticalStructure.TiePiecesInsertIntoRoof(rayList);
                            roofStaticalStructure.TiePiecesInsertTrimmerJoists(rayList2);
                        }
                    }
                }
                else
                {
                    newRoof.ConstructSolidGeometryEx(true, true);
                }

                return newRoof;
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
            return null;
        }

        // method FindParentlessElements
        public static BaseObjectCollList FindParentlessElements(BFoil foil)
        {
            // Exact types only, so subclasses of these beam and dormer types are not matched.
            Type[] listtype = {
                typeof(BeamAngleValley),
                typeof(BeamPurlin),
                typeof(BeamRafter),
                typeof(BeamDoubleRafter),
                typeof(BeamValleyBoard),
                typeof(BeamTrimmerJoint),
                typeof(BeamTiePiece),
                typeof(BaseDormerShape),

                typeof(FenviVan.MelvaTix.Elements.Beams.CorrugatedSheetElement),
                typeof(FenviVan.MelvaTix.Elements.Beams.StandingSeamElement),
                typeof(FenviVan.MelvaTix.Elements.Beams.TrapezoidaleElement)
            };

            try
            {
                // A null foil gives an empty list.
                if (foil == null)
                {
                    return new BaseObjectCollList();
                }

                BaseObjectCollList col = new BaseObjectCollList();

                foreach (BaseObject obj in foil.BaseObjectList)
                {
                    AECRoofPartialElement roofSubElement = obj as AECRoofPartialElement;
                    // Roof partial elements with no roof parent are collected. Beams of the listed
                    // types with no roof parent are also collected, unless they were marked as
                    // copied.
                    if (roofSubElement != null && roofSubElement.FindParent(typeof(BaseRoofShape)) == null)
                    {
                        col.Add(obj);
                    }

                    Type type = obj.GetType();
                    for (int i = 0; i < listtype.Length; i++)
                    {
                        if (type == listtype[i])
                        {
                            AECElement aecObj = obj as AECElement;
                            if (aecObj != null && aecObj.FindParent(typeof(BaseRoofShape)) == null)
                            {
                                FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement nodeElement = aecObj as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement;
                                if (nodeElement == null || 
                                    !nodeElement.IsManuel(ComponentManuelFlags.copied))
                                {
                                    col.Add(obj);
                                }
                            }
                        }
                    }
                }

                return col;
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
            return new BaseObjectCollList();
        }

        public static void RemoveParentlessElementsFromFoil(Document doc, BFoil foil)
        {
            try
            {
                // The user is informed once. Each found element is then taken out of the document
                // with views disabled, and each failure is logged while the rest go on.
                BaseObjectCollList col = FindParentlessElements(foil);
                if (col.Count > 0)
                {
                    string strParentlessGUIDList2 = ResourceHelper.GetString("removeParentlessRoofElements");

                    MessageBox.Show(strParentlessGUIDList2, null, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    bool disableAllViewMans = doc.DisableAllViewMans(ViewManEnableToggleFlags.AsIs | ViewManEnableToggleFlags.Refresh);
                    foreach (BaseObject obj in col)
                    {
                        try
                        {
                            AECElement aecObj = obj as AECElement;
                            if (aecObj != null)
                            {
                                aecObj.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                            }
                        }
                        catch (Exception e)
                        {
                            Logging.Log(null, e);
                        }
                    }
                    // Views are enabled again only if this call disabled them.
                    if (disableAllViewMans)
                    {
                        doc.EnableAllViewMans(true);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
        }

        // method Add_DocumentLoaded_ToConvert
        public static void Add_DocumentLoaded_ToConvert(object sender)
        {
            try
            {
                // Only plain BaseRoof objects are queued, not subclasses. The load handler is
                // registered once, when the queue is created.
                if (sender.GetType() == typeof(BaseRoof))
                {
                    // The queue's existence decides whether the handler is attached, so it is
                    // attached once per queue.
                    if (roofsToConvert == null)
                    {
                        roofsToConvert = new List<BaseRoof>();
                        Application.DocManager.DocumentLoaded += new DocumentEventHandler(DocumentLoaded_To_ConvertFrom);
                    }
                    roofsToConvert.Add(sender as BaseRoof);
                }
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
        }

        private static void DocumentLoaded_To_ConvertFrom(DocumentEventArgs e)
        {
            // Each queued roof is converted with rafters and, when conversion succeeds, replaced
            // in its foil. A roof whose conversion fails stays as it is.
            bool isNoPaint = false;

            try
            {
                isNoPaint = e.Document.DisableAllViewMans(ViewManEnableToggleFlags.AsIs | ViewManEnableToggleFlags.Refresh);

                if (roofsToConvert != null)
                {
                    foreach (BaseRoof roof in roofsToConvert)
                    {
                        // Convert the roofstyle to roofStructure
                        BaseRoofShape roofNew = BaseRoofShape.ConvertIntoShapeStructure(roof, true);
                        if (roofNew != null)
                        {
                            // The foil is read before the old roof is removed, so the new roof
                            // goes into the same foil.
                            BFoil foil = roof.Foil;
                            roofNew.Document.Remove(roof);
                            roofNew.Document.Insert(roofNew, foil);
                        }
                    }

                    // The queue and the handler are removed after one run, so each loaded document
                    // converts only its own roofs.
                    roofsToConvert = null;
                    Application.DocManager.DocumentLoaded -= new DocumentEventHandler(DocumentLoaded_To_ConvertFrom);
                }
            }
            catch (Exception e1)
            {
                Logging.Log(null, e1);
            }
            finally
            {
                if (isNoPaint == true)
                {
                    e.Document.EnableAllViewMans(true);
                }
            }
        }

        private void Roof_DocumentLoaded(DocumentEventArgs e)
        {
            // The roof removes itself once the document has loaded, with views disabled during the
            // removal.
            bool isNoPaint = false;
            try
            {
                isNoPaint = e.Document.DisableAllViewMans(ViewManEnableToggleFlags.AsIs | ViewManEnableToggleFlags.Refresh);
                
                // loeschen da keine Kinder
                e.Document.Remove(this);
            }
            catch (Exception ee)
            {
                Logging.Log(null, ee);
            }
            finally
            {
                // The handler is removed in every case, so the removal runs only once.
                Application.DocManager.DocumentLoaded -= new DocumentEventHandler(Roof_DocumentLoaded);

                if (isNoPaint == true)
                {
                    e.Document.EnableAllViewMans(true);
                }
            }
        }

        public bool IsDoubleRoof
        {
            get
            {
                return (roofDoubleLayer != null);
            }
        }

        public override RoofStyleBaseProperties RoofProps
        {
            get
            {
                // The first roof-style properties object wins.
                foreach (BaseProperties prop in objectProps)
                {
                    if (prop is RoofStyleBaseProperties)
                    {
                        return prop as RoofStyleBaseProperties;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Null whenever RoofProps is missing or is not shape properties.
        /// </summary>
        public RoofShapeProperties ShapeProps
        {
            get
            {
                return RoofProps as RoofShapeProperties;
            }
        }

        /// <summary>
        /// Read-only access to the lower double-roof layer. It is null until
        /// ComputeDoubleRoofLayers builds it.
        /// </summary>
        public CyRoofStyle RoofDoubleLayerBottom
        {
            get
            {
                return roofDoubleLayerBottom;
            }
        }

        /// <summary>
        /// The contours captured by the last PrepareSolidGeometry.
        /// </summary>
        internal Poly2List OutlineContours
        {
            get
            {
                return tempOutLineConturs;
            }
        }

        /// <summary>
        /// Non-null only while a solid construction with progress is running.
        /// </summary>
        internal CyProgressDialog CurrentProgressDialog
        {
            get
            {
                return progressDialog;
            }
        }
    }
}
