namespace Brivelin.CyCore{using Brivelin.CyMath;public enum ApplicationToolbars{MainMenubar,Standard,What,How,Window,PlugIn,View3D,Modification,PlugInMenubar,Taskbar,SimplePlugIn,
// Name of the RoofConsEx plug-in (007): the main window's toolbar.
WindoesMainToolbar=Standard,
// Name of the roof construction's toolbar.
Misc=Standard}public enum BaseObjectEventDescription{ObjectChanged,ObjectDeleted,ObjectDocInserted,ObjectDocRemoved,ObjectReferenceAdded,ObjectReferenceRemoved,ObjectMoved,ObjectRotated,ObjectMirrored,ObjectTransformed,ObjectReshaped,ObjectMaterialDropped,ObjectUndoInserted,ObjectUndoRemoved,ObjectUndoChanged,ObjectUndoMaterialDropped,ObjectReferenceDetached,ObjectReferenceReAttached,ObjectAutoUpdated,ObjectFinalizedUpdate,ObjectFinalizedTransform,ObjectFinalizedReshape,
// Names the project tree uses: inserted, changed, swapped back by undo (the sender replaced by
// the object in the data), removed and inserted again by undo.
Add=ObjectDocInserted,Change=ObjectChanged,ReplaceAll=ObjectUndoChanged,Delete=ObjectUndoRemoved,Undelete=ObjectUndoInserted,
// Names of the plan sheet: put back by undo, removed, removed by undo.
Inserted=ObjectUndoInserted,Removed=ObjectDocRemoved,CascadeRemoved=ObjectUndoRemoved,
// Names of the surface editor.
ChildInserted=ObjectReferenceAdded,HierarchyChanged=ObjectChanged,Move=ObjectMoved,Rotate=ObjectRotated,
// Names of the opening constructions: a part put into or taken out of its construction view
// (by a tool or by undo), a part placed by picked points or moved, a part reshaped or scaled.
InsertedChild=ObjectDocInserted,InsertedChildDirectly=ObjectUndoInserted,RemovedChild=ObjectDocRemoved,RemovedChildDirectly=ObjectUndoRemoved,
PointedTranslated=ObjectDocInserted,Translated=ObjectMoved,PointedScaled=ObjectReshaped,Scaled=ObjectTransformed,
// Names of the beams and beam tools (FenviVan): changes the document hands on, and some the beams only
// tell each other (a name, a group, a line style, the properties not yet taken over, before a move).
PropertiesChanged=ObjectChanged,ObjectModified=ObjectChanged,Modify=ObjectChanged,eModify=ObjectChanged,Aggregation=ObjectChanged,
InActiveDocument=ObjectDocRemoved,GeometryChanged=ObjectTransformed,Geometric=ObjectTransformed,ReferenceMoved=ObjectMoved,Dropped=ObjectMoved,ePostMove=ObjectMoved,
TransformChanged=ObjectFinalizedTransform,RowAdded=ObjectReferenceAdded,ParentSet=ObjectReferenceAdded,RowDeleted=ObjectReferenceRemoved,Segregation=ObjectReferenceRemoved,
ObjectCreationFinished=ObjectDocInserted,Added=ObjectDocInserted,AggregationCompleted=ObjectFinalizedUpdate,ChildDataModified=ObjectAutoUpdated,CreationCanceled=ObjectUndoRemoved,
eMutation=ObjectReshaped,
NameChanged=200,UncommittedProps=201,InGroupAdded=202,InGroupRemoved=203,LineTypeChanged=204,LineWidthChanged=205,ePreMove=206,
		// Names of the roof elements (026 MelvaTix)
		ChangeCoordinates = ObjectTransformed, ChangeCoordinatesAdd = ObjectFinalizedTransform, ChangeGeometry = ObjectReshaped, Changed = ObjectChanged, ChildUpdate = ObjectChanged, Deleted = ObjectDeleted, Detach = ObjectReferenceDetached, Moved = ObjectMoved, RemoveReference = ObjectReferenceRemoved, Reshaped = ObjectReshaped, Update = ObjectAutoUpdated,
		// Names of the RoofConsEx NC elements (007): a partner element added, changed, removed or being removed, an association changed.
		PartnerAdded = ObjectReferenceAdded, PartnerChanged = ObjectAutoUpdated, PartnerRemoved = ObjectReferenceRemoved, PartnerRemoving = ObjectReferenceDetached, AssociationChanged = ObjectReferenceReAttached
}public enum BoundsIntersectionType{None,Intersection,Enclosure}[System.Flags]public enum CustomViewManFlags{None=0x0000,BaseObjectView=0x0001}[System.Flags]public enum BaseObjectFlags:uint{ComplexRepresentation2D=0x00000001}}
