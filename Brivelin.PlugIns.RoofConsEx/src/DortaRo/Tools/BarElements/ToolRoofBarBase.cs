/*
 * Serves as the shared base for tools that insert bars and rafters on a selected roof surface.
 * When the roof-surface selection tool returns, OnDataReceived records four things: the surface as
 * the current element, its owning shape, and a copy of its outline raised to the shape's level. It
 * then calls the overridable SetReferencePlane with no point. InsertBar inserts a bar and attaches
 * it under the recorded shape. InsertRafter turns the picked bar into a rafter beam under the
 * surface and rebuilds the crease around it, with an undo entry. Both disable the perspective view
 * managers while working, re-enable them in finally, and return null on every path.
 */
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;

using Brivelin.CyRoof;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct;

using Brivelin.CyCore.Cursors;
using DortaRo.Elements.BarElements;
using DortaRo.Elements.BarTools;
using Brivelin.CyCore.UndoRedo;

using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Roof;

using Brivelin.CyAEC.Elements;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyAEC.Elements.Roof;




namespace DortaRo.Tools.BarElements
{
    // The class DortaRo.DortaRo hides its namespace here; the qualified names below mean the namespace.
    using DortaRo = global::DortaRo;
    public class ToolRoofBarBase : BarToolBase

    {
         #region Fields
        /// <summary>
        /// The shape that owns the selected surface; InsertBar attaches new bars to it, and
        /// InsertRafter toggles its timber-work flag.
        /// </summary>
        protected BaseRoofShape         currRoofShape;
        /// <summary>
        /// The selected surface's outline, shifted by the shape's level z, so it lies at document
        /// height.
        /// </summary>
        protected Poly3                 currSurfacePoly;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Contructor
        /// </summary>
        public ToolRoofBarBase(Document doc, BFoil foil, string undoText, Cursor cursor, 
            Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProps)
            : base(doc, foil, undoText, cursor, exclusiveMode, barProps)
        {
            UniversalCursor3D.CursorFlags = 0;
            UniversalCursor3D.CursorFlags = DortaRo.Common.Tools.Cursor3dUniversalFlags.crosswire;
        }
        #endregion Constructors


#region Public Members
        /// <summary>
        /// The base handles the result first. The plane, surface and element are then cleared, so a
        /// result from any other tool leaves no surface selected. Exceptions are swallowed, which
        /// leaves the cleared state in place.
        /// </summary>
        public override void OnDataReceived(Tool.Result result)
        {
            base.OnDataReceived(result);
            try
            {
                Referenceplane  = null;
                currentRoofSurface = null;
                currAecElement  = null;

                DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces toolSelectSurface = resultingObject as DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces ;
                if (toolSelectSurface != null)
                {
                    // The polygon returned by the selection tool carries its roof surface in Tag.
                    BaseRoofSurface roofSurface = (toolSelectSurface.CurrRoofSurface as Poly3W).Tag as BaseRoofSurface ;

                    BaseRoofCrease roofCrease = roofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease ;
                    BaseRoofSection roofSection = roofCrease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection ;
                    BaseRoofShape shape = roofSurface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape  ;


                    if (roofSurface != null)
                    {
                        currAecElement = roofSurface;
                        currRoofShape = roofSurface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        currSurfacePoly = new Poly3(roofSurface.RoofSurface);
                        // Lifts the copy by the shape's level. For example, an outline at z 0 in a
                        // shape at level 3.0 ends up at z 3.0.
                        currSurfacePoly.Translate(0, 0, currRoofShape.GetLevelZ());
                        UniversalCursor3D.CursorFlags = 0;
                        UniversalCursor3D.CursorFlags = DortaRo.Common.Tools.Cursor3dUniversalFlags.crosswire;
                        // Passes no point, so an override must build the plane from the recorded
                        // surface alone.
                        this.SetReferencePlane(null);
                    }
                }
            }
            catch
            {
            }


        }


        /// <summary>
        /// Inserts a temporary bar and reads its geometry into rafter beam properties, then removes
        /// the bar. Next, it records the crease for undo and takes the crease tree out of the
        /// document. It adds a new rafter under the current surface and rebuilds and cuts the
        /// crease's solids. Last, it reinserts the crease tree on the foil.
        /// </summary>
        protected AECElement InsertRafter(bool lenXEditable, BasePropertiesCollList propsExList)
        {
            bool oldEnableState = false;

            try
            {

                // The finally block re-enables the views only when this call reports true.
                oldEnableState = document.DisableAllViewMans(ViewManEnableToggleFlags.TManPerspective);

                BaseRoofCrease roofCrease = currAecElement.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (roofCrease == null)
                    return null;


                // The crease's rafter cross-section is written into the bar properties before
                // insertion, so the temporary bar gets the same height and width.
                mBarProps.Height = (roofCrease.CreaseProperties.Data as RoofCrease).Rafter.Height;
                mBarProps.Width = (roofCrease.CreaseProperties.Data as RoofCrease).Rafter.Width;

                // Calling base.InsertBar goes to BarToolBase, not to this class's override, so the
                // temporary bar is not attached to the roof shape.
                BarBaseElement barEle = base.InsertBar(lenXEditable, propsExList) as BarBaseElement;



                if (barEle != null)
                {

                    // Uses the stored default rafter properties when any exist; otherwise it
                    // creates simple beam properties for the rafter type.
                    BaseNcBeamProperties props = Application.BaseProps.FindBaseProperties(typeof(BeamRafter), 0, typeof(BaseNcBeamProperties)) as BaseNcBeamProperties;
                    if (props == null)
                    {
                        props = new BaseNcBeamProperties(typeof(BeamRafter), eNcBeamTypes.BeamSimple, true);
                    }

                    // Combines those defaults with the temporary bar's geometry, and then copies
                    // its axis posture.
                    props = new BaseNcBeamProperties(props, barEle.Bough);

					props.AxisPosture					= barEle.BarProperties.AxisPosture;



                    Vector3 org = barEle.Bough.Matrix.Origin;
                    Vector3 orgBase = (props.Bough as NcBaseObj).Matrix.Origin;

                    document.Remove(barEle);

                    // The undo entry captures the crease while its tree is still in the document,
                    // before the removal on the next line.
                    TreeUndoEntry undoEntry = new TreeUndoEntry(document, UndoManager.UndoType.Remove, undoText);
                    undoEntry.AddUndoElement(roofCrease);
                    undoEntry.CloseEntry();

                    roofCrease.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);


                    BeamRafter sub2 = new BeamRafter(document, props);


                    // The rafter becomes a child of the selected surface, not of the shape.
                    currAecElement.AddChildElement(sub2, false);

                    // The flag is forced on only for the rebuild. It is restored after the inner
                    // try, even when the rebuild throws.
                    bool oldIsFortimberWork = currRoofShape.ShapeProps.IsFreeTimberWork;
                    try
                    {

                        currRoofShape.ShapeProps.IsFreeTimberWork = true;

                        // Rebuilds the crease solid first, then cuts its rafters with the
                        // automatic structure, and only then builds the new rafter's own solid.
                        roofCrease.ConstructSolidGeometry();
                        RoofStructureAutomatic roofStruct = new RoofStructureAutomatic(currRoofShape);
                        roofStruct.CutRafters(roofCrease);


                        sub2.ConstructSolidGeometry();
                    }
                    catch
                    {
                    }
                    currRoofShape.ShapeProps.IsFreeTimberWork = oldIsFortimberWork;

                    // Reinserting the crease tree puts the rebuilt crease, with its new rafter,
                    // back into the document.
                    roofCrease.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);



                }
                return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (oldEnableState)
                {
                    document.EnableAllViewMans(true);
                }



            }
        }

        /// <summary>
        /// Attaches the inserted bar under the current roof shape, and attaches nothing when the
        /// base returns no bar element. It returns null on every path.
        /// </summary>
        protected override AECElement InsertBar(bool lenXEditable, BasePropertiesCollList propsExList)
        {
            bool oldEnableState = false;

            try
            {
                oldEnableState = document.DisableAllViewMans(ViewManEnableToggleFlags.TManPerspective);

                BarBaseElement barEle = base.InsertBar(lenXEditable, propsExList) as BarBaseElement;
                if (barEle != null)
                {
                    currRoofShape.AddChildElement(barEle, false);
                }
                return null;

            }
            catch
            {
                return null;
            }
            finally
            {
                if (oldEnableState)
                {
                    document.EnableAllViewMans(true);
                }
            }
        } 
#endregion Public Members
    }
}
