/*
 * Opens the battens dialog for a picked roof surface and, on OK, writes the batten and eaves-board
 * values onto the live creases and rebuilds the roof. The flow matches the hall purlin tool,
 * including recording undo through ToolInsertHallPurlins.RecordRoof with a copy taken before the
 * dialog. The single-crease mode also accepts a crease that belongs to a dormer. In that case the
 * dialog edits the dormer's properties, while the undo copy, the buffer and the rebuild belong to
 * the roof that contains the dormer. In whole-roof mode, every crease that is not a verge gets the
 * default crease's values but keeps its own ProjectionAbout.
 */
using System;
using Brivelin.CyCore.Tools;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyCore.Collections;
using DortaRo.Common.Tools.Roof;
using Brivelin.CyRoof;

namespace Brivelin.PlugIns.RoofConsEx.Tools
{
    public class ToolInsertRoofBattens : Brivelin.CyCore.Tools.Tool
    {
        public string statusText = "TODO !";
        public ToolInsertRoofBattens(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode) :
            base(doc, foil, undoText, cursor, exclusiveMode)
        {

        }

        /// <summary>
        /// Exceptions from any branch, including those thrown by RefreshRoofShape, end up in the
        /// empty catch at the bottom.
        /// </summary>
        public override void OnDataReceived(Tool.Result result)
        {
            base.OnDataReceived(result);
            try
            {
                ToolSelectRoofSurfaces tool = this.resultingObject as ToolSelectRoofSurfaces;
                if (tool != null)
                {
                    switch (tool.CntMaxFaces)
                    {
                        case 1:
                            // The surface is climbed to crease, section and element as in the
                            // purlin tool. The indices count direct children only.
                            BaseRoofSurface IroofSurface = ((Poly3W)tool.CurrRoofSurface).Tag as BaseRoofSurface;
                            BaseRoofCrease roofCrease = IroofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                            BaseRoofSection roofSection = roofCrease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                            AECRoofElement roofElement = roofSection.FindParent(typeof(AECRoofElement)) as AECRoofElement;

                            Brivelin.CyCore.Collections.BaseObjectCollList roofCreases = roofSection.FindChildren(typeof(BaseRoofCrease), false);
                            Brivelin.CyCore.Collections.BaseObjectCollList roofSections = roofElement.FindChildren(typeof(BaseRoofSection), false);

                            int crInde = roofCreases.IndexOf(roofCrease);
                            int seInde = roofSections.IndexOf(roofSection);

                            // Plain roof path; it breaks out of the case at its end, so the dormer
                            // path below runs only when the element is not a BaseRoofShape.
                            BaseRoofShape roofShape = roofElement as BaseRoofShape;
                            if (roofShape != null)
                            {
                                if (roofShape.ShapeProps.TheRoofBuffer == null)
                                    roofShape.ShapeProps.TheRoofBuffer = roofShape.CloneWithChildren(null, true, null, true) as BaseRoofShape;

                                // The roof's copy is taken before the dialog writes its values into it; RecordRoof records it on OK.
                                Brivelin.CyCore.UndoRedo.UndoRedoEntry before = new Brivelin.CyCore.UndoRedo.UndoRedoEntry(document.DocUndoManager, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Modified, undoText, null);
                                before.AddElement(roofShape);
                                // Unlike the purlin dialog, this one also gets the picked surface
                                // itself.
                                bool isOk = RoofProfile.RoofBattensForm.ShowBattensDialog(IroofSurface, roofShape.ShapeProps, seInde, crInde);
                                if (isOk)
                                {
                                    ToolInsertHallPurlins.RecordRoof(document, roofShape, before, undoText);
                                    // The accepted values are read from the shape properties at
                                    // the picked section and crease positions.
                                    Crease creaseProps = (roofShape.ShapeProps.RoofSections[seInde] as RoofSection).RoofCreases[crInde] as Crease;

                                    roofCrease.CreaseProperties.Data.Battens.CopyValues(creaseProps.Battens);
                                    // The eaves-board values are copied along with the battens
                                    // from the same crease.
                                    roofCrease.CreaseProperties.Data.EavesBoard.CopyValues(creaseProps.EavesBoard);
                                    RefreshRoofShape(roofElement);
                                }
                                break;
                            }
                            // Dormer path: the picked element is a dormer, and its enclosing roof
                            // is looked up next.
                            BaseDormerShape dormerShape = roofElement as BaseDormerShape;
                            // roofShape is reused here and holds the roof that contains the
                            // dormer, or null when the element is not a dormer.
                            roofShape = dormerShape != null ? dormerShape.FindParent(typeof(BaseRoofShape)) as BaseRoofShape : null;
                            if (dormerShape != null)
                            {
                                // The buffer and the undo copy are taken from the enclosing roof,
                                // not from the dormer.
                                if (roofShape.ShapeProps.TheRoofBuffer == null)
                                    roofShape.ShapeProps.TheRoofBuffer = roofShape.CloneWithChildren(null, true, null, true) as BaseRoofShape;

                                DormerShapeProperties dorProps = dormerShape.DormerProperties as DormerShapeProperties;
                                Brivelin.CyCore.UndoRedo.UndoRedoEntry before = new Brivelin.CyCore.UndoRedo.UndoRedoEntry(document.DocUndoManager, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Modified, undoText, null);
                                before.AddElement(roofShape);
                                // The dialog edits the dormer's own properties, and seInde and
                                // crInde count the dormer's sections and creases because
                                // roofElement is the dormer.
                                bool isOk = RoofProfile.RoofBattensForm.ShowBattensDialog(IroofSurface, dorProps, seInde, crInde);
                                if (isOk)
                                {
                                    ToolInsertHallPurlins.RecordRoof(document, roofShape, before, undoText);
                                    // The accepted crease is read from the dormer's properties,
                                    // where the dialog wrote it.
                                    Crease creaseProps = (dorProps.RoofSections[seInde] as RoofSection).RoofCreases[crInde] as Crease;

                                    roofCrease.CreaseProperties.Data.Battens.CopyValues(creaseProps.Battens);
                                    roofCrease.CreaseProperties.Data.EavesBoard.CopyValues(creaseProps.EavesBoard);
                                    // The enclosing roof is rebuilt, not the dormer alone.
                                    RefreshRoofShape(roofElement.FindParent(typeof(BaseRoofShape)) as AECRoofElement);
                                }
                                break;
                            }
                            // The element is neither a roof nor a dormer, so nothing happens.
                            break;
                        case 99999:
                            BaseRoofSurface roofSurface = ((Poly3W)tool.CurrRoofSurface).Tag as BaseRoofSurface;
                            BaseRoofCrease crease = roofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                            // Here the crease goes straight to its BaseRoofShape, without the
                            // section and element steps the single-crease case uses.
                            BaseRoofShape shape = crease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

                            if (shape != null)
                            {
                                shape.ShapeProps.TheRoofBuffer = null;
                                Brivelin.CyCore.UndoRedo.UndoRedoEntry before = new Brivelin.CyCore.UndoRedo.UndoRedoEntry(document.DocUndoManager, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Modified, undoText, null);
                                before.AddElement(shape);
                                // With -1 and 0, the accepted values come back in the first crease
                                // of DefaultSection below.
                                bool isOk = RoofProfile.RoofBattensForm.ShowBattensDialog(roofSurface, shape.ShapeProps, -1, 0);
                                if (isOk)
                                {
                                    ToolInsertHallPurlins.RecordRoof(document, shape, before, undoText);
                                    Crease creaseProps = (((RoofSection)shape.ShapeProps.DefaultSection)).RoofCreases[0] as Crease;

                                    //get all objects within the roof element and copy the props
                                    Brivelin.CyCore.Collections.BaseObjectCollList objList = shape.FindChildren(typeof(BaseRoofCrease), true);
                                    foreach (IBaseObject i in objList)
                                    {
                                        crease = (BaseRoofCrease)i;
                                        if (!((RoofCrease)crease.CreaseProperties.Data).IsVerge)
                                        {
                                            // ProjectionAbout is saved and put back, so each
                                            // crease keeps its own value while the rest of the
                                            // battens is overwritten. For example, a crease with
                                            // 0.3 still has 0.3 after the copy, whatever the
                                            // default crease holds.
                                            double projAbout = crease.CreaseProperties.Data.Battens.ProjectionAbout;
                                            crease.CreaseProperties.Data.Battens.CopyValues(creaseProps.Battens);
                                            crease.CreaseProperties.Data.Battens.ProjectionAbout = projAbout;
                                            // Unlike the battens, the eaves board is copied whole.
                                            crease.CreaseProperties.Data.EavesBoard.CopyValues(creaseProps.EavesBoard);
                                        }
                                    }
                                    shape.ShapeProps.ClearBuffer();
                                    RefreshRoofShape(shape);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same rebuild as in the purlin tool, but with no catch: errors go up to OnDataReceived,
        /// while finally still turns the views back on if this call turned them off.
        /// </summary>
        private void RefreshRoofShape(AECRoofElement roofElement)
        {
            bool vmanDisabled = false;
            try
            {
                vmanDisabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.SDL_2);
                BaseRoofShape roofShape = roofElement as BaseRoofShape;
                if (roofShape != null)
                {
                    roofShape.ShapeProps.ClearBuffer();
                    roofShape.CopySectionPropertiesToTheRoofShapeStructure(roofShape.ShapeProps);
                }
                roofElement.UpdateTree(Document.UndoMode.AddToTree, null, false, true, false);
            }
            finally
            {
                if (vmanDisabled) this.document.EnableAllViewMans(true);
            }
        }
    }
}
