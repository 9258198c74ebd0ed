/*
 * Merges two selected roof shapes into one roof merge group when a selection result arrives.
 * OnDataReceived takes the first two roofs from a ToolSelectRoofs result and passes them to
 * ConflateRoofShape. That method builds the new group from clones: either a fresh group holding
 * both shapes, or a copy of the one existing group plus a clone of the other shape. Only when the
 * group's surfaces rebuild does it record the originals in an undo entry, remove them and insert
 * the new group. View managers are suspended for the whole edit and restored in a finally block.
 */
#region using

using System;
using System.Text;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.PrilaZo;
using DortaRo.Common.Tools.Roof;

#endregion

namespace Brivelin.PlugIns.RoofConsEx.Tools
{
    public class ToolRoofConflate : Tool
    {
        public string statusText = "TODO !";
        
        public ToolRoofConflate(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        /// <summary>
        /// Acts only when the result object is a ToolSelectRoofs. roofList must hold at least two
        /// entries; otherwise the indexing throws and only the exception's stack trace is logged.
        /// </summary>
        public override void OnDataReceived(Result result)
        {
            base.OnDataReceived(result);
            try
            {
                ToolSelectRoofs tool = this.resultingObject as ToolSelectRoofs;
                if (tool != null)
                {
                    ConflateRoofShape(tool.roofList[0], tool.roofList[1]);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

       /// <summary>
       /// Returns false only when an exception is thrown. When both shapes already sit in merge
       /// groups, no branch runs and it returns true without changes. When RebuildSurfaces fails,
       /// nothing is inserted or removed.
       /// </summary>
       private bool ConflateRoofShape(BaseRoofShape shape1, BaseRoofShape shape2)
        { 
            // Suspends view managers while the tree is edited. The flag records whether this call
            // disabled them, so the finally block re-enables them only in that case, and also
            // after an exception.
            bool disabledViewMans = Document.DisableAllViewMans(ViewManEnableToggleFlags.overView);
            try
            {
                // The two lookups decide among three cases: neither shape is grouped, exactly one
                // is grouped, or both are grouped, which falls through every branch.
                BaseRoofMergeGroup mergeGroup1 = shape1.FindParent(typeof(BaseRoofMergeGroup)) as BaseRoofMergeGroup;
                BaseRoofMergeGroup mergeGroup2 = shape2.FindParent(typeof(BaseRoofMergeGroup)) as BaseRoofMergeGroup;
                BaseRoofMergeGroup mergeGroup = null;
                if (mergeGroup1 == null && mergeGroup2 == null)
                {
                    // Both shapes are cloned with their children. The originals stay in the
                    // document until the rebuild succeeds, so a failed rebuild leaves them
                    // untouched.
                    BaseRoofShape cloneShape1 = shape1.CloneWithChildren(null, true) as BaseRoofShape;
                    BaseRoofShape cloneShape2 = shape2.CloneWithChildren(null, true) as BaseRoofShape;

                    mergeGroup = new BaseRoofMergeGroup(Document, shape1.ParentStory);
                    // Setting the lowest bit marks each clone as a merge-group member before it
                    // joins the group.
                    cloneShape1.ShapeProps.IsMergeGroupElement |= 1;
                    cloneShape2.ShapeProps.IsMergeGroupElement |= 1;
                    mergeGroup.AddChildElement(cloneShape1);
                    mergeGroup.AddChildElement(cloneShape2);
                    // Rebuilds the group's surfaces from its children; everything after this runs
                    // only when that succeeds.
                    if (mergeGroup.RebuildSurfaces(true, true))
                    {
                        undoText = ResourceHelper.GetString("strAddRoofToConflateGroup");
                        // One undo entry captures both original shapes before they are removed
                        // from the document.
                        Document.DocUndoManager.OpenEntry(UndoManager.UndoType.toolUsedUndo, undoText);
                        Document.DocUndoManager.AddElement(shape1);
                        Document.DocUndoManager.AddElement(shape2);
                        Document.DocUndoManager.CloseEntry();

                        shape1.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                        shape2.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

                        // Solid geometry is built and an add-element undo entry attached before
                        // the group is inserted under the tool's foil.
                        mergeGroup.ConstructSolidGeometryEx(true);
                        mergeGroup.AddUndoEntry(Document.UndoMode.undoAndRedo, UndoManager.UndoType.addElement);
                        mergeGroup.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
                        AECManager.EnableClipping();
                        AECManager.ChangeElement(shape1);
                    }
                }
                else if (mergeGroup1 != null && mergeGroup2 == null || mergeGroup1 == null && mergeGroup2 != null)
                {
                    if (mergeGroup1 != null)
                    {
                        BaseRoofShape cloneShape2 = shape2.CloneWithChildren(null, true) as BaseRoofShape;

                        cloneShape2.ShapeProps.IsMergeGroupElement |= 1;

                        mergeGroup = mergeGroup1.CloneWithChildren(null, true) as BaseRoofMergeGroup;

                        mergeGroup.AddChildElement(cloneShape2);
                        if (mergeGroup.RebuildSurfaces(true, true))
                        {
                            undoText = ResourceHelper.GetString("strAddRoofToConflateGroup");
                            Document.DocUndoManager.OpenEntry(UndoManager.UndoType.toolUsedUndo, undoText);
                            // The old group and the ungrouped shape are recorded and removed, and
                            // the rebuilt copy takes the old group's place in the document.
                            Document.DocUndoManager.AddElement(mergeGroup1);
                            Document.DocUndoManager.AddElement(shape2);
                            Document.DocUndoManager.CloseEntry();

                            shape2.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                            mergeGroup1.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

                            mergeGroup.ConstructSolidGeometryEx(true);
                            mergeGroup.AddUndoEntry(Document.UndoMode.undoAndRedo, UndoManager.UndoType.addElement);
                            mergeGroup.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
                            AECManager.EnableClipping();
                            AECManager.ChangeElement(shape2);
                        }
                    }
                    else if (mergeGroup2 != null)
                    {
                        // Mirror of the case above with the roles swapped: shape2's group is
                        // copied and shape1 is cloned into it.
                        BaseRoofShape cloneShape1 = shape1.CloneWithChildren(null, true) as BaseRoofShape;

                        cloneShape1.ShapeProps.IsMergeGroupElement |= 1;


                        mergeGroup = mergeGroup2.CloneWithChildren(null, true) as BaseRoofMergeGroup;

                        mergeGroup.AddChildElement(cloneShape1);
                        if (mergeGroup.RebuildSurfaces(true, true))
                        {
                            undoText = ResourceHelper.GetString("strAddRoofToConflateGroup");
                            Document.DocUndoManager.OpenEntry(UndoManager.UndoType.toolUsedUndo, undoText);
                            Document.DocUndoManager.AddElement(mergeGroup2);
                            Document.DocUndoManager.AddElement(shape1);
                            Document.DocUndoManager.CloseEntry();

                            shape1.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                            mergeGroup2.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

                            mergeGroup.ConstructSolidGeometryEx(true);
                            mergeGroup.AddUndoEntry(Document.UndoMode.undoAndRedo, UndoManager.UndoType.addElement);
                            mergeGroup.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
                            AECManager.EnableClipping();
                            AECManager.ChangeElement(shape1);
                        }
                    }  
                }
              
                return true;
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged; the view managers are still restored by the
                // finally block.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
            finally
            {
                if (disabledViewMans)
                    Document.EnableAllViewMans(true);
            }
        }
    }
}
