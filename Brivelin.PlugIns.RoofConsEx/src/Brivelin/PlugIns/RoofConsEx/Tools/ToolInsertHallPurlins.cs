/*
 * Opens the hall purlin dialog for a roof picked with the surface selection tool, then writes the
 * accepted values onto the live crease objects and rebuilds the roof. OnDataReceived climbs from
 * the picked surface to its crease, section and roof element and works out where they sit among
 * their siblings. It hands those positions to the dialog, which edits the shape's properties. Only
 * on OK does RecordRoof log the copy taken before the dialog as the undo state. The values are
 * then copied from the properties onto the creases, and RefreshRoofShape rebuilds the geometry
 * with the views turned off. RecordRoof is internal static, so the battens tool records its roof
 * through it too.
 */
using System;
using DortaRo.Common.Tools.Roof;
using Brivelin.CyCore.Tools;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Collections;
using Brivelin.CyRoof;

namespace Brivelin.PlugIns.RoofConsEx.Tools
{
    public class ToolInsertHallPurlins:Brivelin.CyCore.Tools.Tool
    {
        public string statusText = "TODO !";
        public ToolInsertHallPurlins(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode):
            base(doc,foil,undoText,cursor,exclusiveMode)
        {
            
        }

        /// <summary>
        /// Runs when the sub-tool returns. Any exception thrown on the way, such as a null parent
        /// in the chain, is swallowed by the empty catch and leaves the roof untouched.
        /// </summary>
        public override void OnDataReceived(Result result)
        {
            base.OnDataReceived(result);
            try
            {
                // Only a ToolSelectRoofSurfaces result is handled; any other resulting object
                // makes the call do nothing.
                ToolSelectRoofSurfaces tool = this.resultingObject as ToolSelectRoofSurfaces;
                if (tool != null)
                {
                    // CntMaxFaces picks the mode: 1 edits the one crease that was picked, 99999
                    // edits every crease of the roof, and any other value does nothing.
                    switch (tool.CntMaxFaces)
                    {
                        case 1:
                            // The picked polygon's Tag holds the roof surface, and each FindParent
                            // climbs one level: surface, crease, section, roof element.
                            BaseRoofSurface IroofSurface = ((Poly3W)tool.CurrRoofSurface).Tag as BaseRoofSurface;
                            BaseRoofCrease roofCrease = IroofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                            BaseRoofSection roofSection = roofCrease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                            AECRoofElement roofElement = roofSection.FindParent(typeof(AECRoofElement)) as AECRoofElement;
                            Brivelin.CyCore.Collections.BaseObjectCollList roofCreases = roofSection.FindChildren(typeof(BaseRoofCrease),false);
                            Brivelin.CyCore.Collections.BaseObjectCollList roofSections = roofElement.FindChildren(typeof(BaseRoofSection),false);
                            // These are positions among direct children only (FindChildren with
                            // false), and they address
                            // ShapeProps.RoofSections[seInde].RoofCreases[crInde] after the
                            // dialog. For example, the third crease of the second section gives
                            // crInde 2 and seInde 1.
                            int crInde = roofCreases.IndexOf(roofCrease);
                            int seInde = roofSections.IndexOf(roofSection);
                            BaseRoofShape roofShape = roofElement as BaseRoofShape;
                            if (roofShape != null)
                            {
                                // The buffer is filled only when it is empty, so a buffer left
                                // from an earlier edit is kept. The whole-roof case clears it
                                // instead.
                                if (roofShape.ShapeProps.TheRoofBuffer == null)
                                    roofShape.ShapeProps.TheRoofBuffer = roofShape.CloneWithChildren(null, true, null, true) as BaseRoofShape;
                                // The roof's copy is taken before the dialog writes its values into it; RecordRoof records it on OK.
                                Brivelin.CyCore.UndoRedo.UndoRedoEntry before = new Brivelin.CyCore.UndoRedo.UndoRedoEntry(document.DocUndoManager, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Modified, undoText, null);
                                before.AddElement(roofShape);
                                // Returns true on OK, and the dialog's values are then in
                                // roofShape.ShapeProps.
                                bool isOk = RoofProfile.HallPurlinsForm.CallHallPurlinDialog(roofShape.ShapeProps, seInde, crInde);
                                if (isOk)
                                {
                                    RecordRoof(document, roofShape, before, undoText);
                                    // Reads the crease the dialog edited from the properties tree,
                                    // at the same section and crease positions.
                                    Crease creaseProps = (roofShape.ShapeProps.RoofSections[seInde] as Brivelin.CyAEC.Elements.Roof.RoofSection).RoofCreases[crInde] as Crease;

                                    // Copies onto the crease's live data, which RefreshRoofShape
                                    // then builds from.
                                    roofCrease.CreaseProperties.Data.HallPurlins.CopyValues(creaseProps.HallPurlins);
                                    RefreshRoofShape(roofElement);
                                }
                            }
                            break;
                        case 99999:
                            BaseRoofSurface roofSurface = ((Poly3W)tool.CurrRoofSurface).Tag as BaseRoofSurface;
                            BaseRoofCrease crease = roofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                            BaseRoofSection section = crease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                            AECRoofElement element = section.FindParent(typeof(AECRoofElement)) as AECRoofElement;
                            BaseRoofShape shape = element as BaseRoofShape;
                            if (shape != null)
                            {
                                // Unlike the single-crease case, the buffer is dropped here before
                                // the dialog rather than filled.
                                shape.ShapeProps.TheRoofBuffer = null;
                                Brivelin.CyCore.UndoRedo.UndoRedoEntry before = new Brivelin.CyCore.UndoRedo.UndoRedoEntry(document.DocUndoManager, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Modified, undoText, null);
                                before.AddElement(shape);
                                // With section -1 and crease 0, the accepted values are read back
                                // from the first crease of DefaultSection below, not from a chosen
                                // section.
                                bool isOk = RoofProfile.HallPurlinsForm.CallHallPurlinDialog(shape.ShapeProps, -1, 0);
                                if (isOk)
                                {
                                    RecordRoof(document, shape, before, undoText);
                                    Crease creaseProps = (((RoofSection)shape.ShapeProps.DefaultSection)).RoofCreases[0] as Crease;

                                    //get all objects within the roof element and copy the props
                                    Brivelin.CyCore.Collections.BaseObjectCollList objList = element.FindChildren(typeof(BaseRoofCrease), true);
                                    foreach (IBaseObject i in objList)
                                    {
                                        crease = (BaseRoofCrease)i;
                                        // Verge creases are skipped and keep their own purlin
                                        // values.
                                        if (!((RoofCrease)crease.CreaseProperties.Data).IsVerge)
                                        {
                                            crease.CreaseProperties.Data.HallPurlins.CopyValues(creaseProps.HallPurlins);
                                        }
                                    }
                                    shape.ShapeProps.ClearBuffer();
                                    RefreshRoofShape(element);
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

        // Records the roof with the copy taken before the dialog wrote into it (in place of the copy
        // AddElement takes); only OK records, as a recording empties the Redo list, which a Cancel keeps.
        // The battens tool records its roof with it too.
        internal static void RecordRoof(Brivelin.CyCore.Document document, BaseObject roof, Brivelin.CyCore.UndoRedo.UndoRedoEntry before, string undoText)
        {
            // A new entry is opened, and AddElement pushes a copy of the roof as it is after the
            // dialog. When AddElement reports success, that copy is popped and before's copy is
            // pushed in its place, so Undo goes back to the pre-dialog state. Because before's
            // copy is popped, each before entry can feed only one recording. If AddElement returns
            // false, no swap happens, but the entry is still closed.
            document.DocUndoManager.OpenEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Modified, undoText);
            if (document.DocUndoManager.AddElement(roof))
            {
                document.DocUndoManager.CurrentEntry.ClonedObjStack.Pop();
                document.DocUndoManager.CurrentEntry.ClonedObjStack.Push(before.ClonedObjStack.Pop());
            }
            document.DocUndoManager.CloseEntry();
        }

        /// <summary>
        /// Turns off the views, copies the section properties into the shape's structure and
        /// updates the element tree. Errors are swallowed, and the views are turned back on only if
        /// this call turned them off.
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
                // UpdateTree also runs for an element that is not a BaseRoofShape, which skips
                // only the property copy.
                roofElement.UpdateTree(Document.UndoMode.AddToTree, null, false, true, false);
            }
            catch { }
            finally
            {
                if (vmanDisabled) this.document.EnableAllViewMans(true);
            }
        }
    }
}
