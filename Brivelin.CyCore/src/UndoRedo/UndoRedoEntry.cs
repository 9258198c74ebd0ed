/*
 * Records one undoable step as two parallel stacks plus a type, a description and a data payload,
 * and replays it in either direction against the manager's document. AddElement fills objStack and
 * clonedStack together, storing a guid, the live object, or a detached clone depending on the
 * type. UndoRedo pops both stacks together and looks each object up again in the document by guid.
 * It then either acts on each object at once or gathers it into lists that a single document call
 * handles after the loop. DeleteAllReferencedEntries and ChangeAffectedObjects rewrite the stacks
 * in place and keep their order.
 */
#region Namespace and using declarations

using System ;
using System.Collections ;
using System.Collections.Generic ;

using Brivelin.PrilaZo ;
using Brivelin.CyMath ;
using Brivelin.CyMath.Collections ;

using Brivelin.CyCore.Collections ;

#endregion

namespace Brivelin.CyCore.UndoRedo
{
	/// <summary>
	/// Summary description for UndoRedoEntry.
	/// </summary>
	public class UndoRedoEntry
	{
		/// <summary>
		/// Supplies the Document that UndoRedo works on; it is read when the step is replayed, not
		/// when it is recorded.
		/// </summary>
		private readonly UndoManager			undoManager	;
		/// <summary>
		/// Kept in step with objStack, so the nth entry of each belongs to the same object;
		/// UndoRedo finds the live object through this stack's entry, not objStack's.
		/// </summary>
		private readonly Stack					clonedStack	;
		/// <summary>
		/// Holds Guid values for the transform-like types and BaseObject references otherwise; code
		/// here unboxes any non-BaseObject entry as Guid.
		/// </summary>
		private readonly Stack					objStack	;
		private readonly UndoManager.UndoType	type		;
		private readonly string					description ;
		/// <summary>
		/// Type-specific payload that UndoRedo reads through as-casts: a Vector3 or Vector3List for
		/// moves, rotation or mirror event data, a Matrix4, one reshape record or a list of them,
		/// foil-change data, or dropped-material data. A payload of any other type makes those
		/// cases skip their work.
		/// </summary>
		private readonly object					data		;												   

		#region Constructors

		public UndoRedoEntry( UndoManager undoManager, UndoManager.UndoType type, string desc, object data )
		{
			// Only the manager is required; desc and data may be null, and data is not checked
			// against the type.
			if (	undoManager == null	)
				throw	new	BaseArgumentNullException( "undoManager" )	;

			this.undoManager	=	undoManager ;

			this.type			=	type ;
			this.description	=	desc ;
			this.data			=	data ;

			// Both stacks start empty, so UndoRedo has nothing to replay until AddElement has been
			// called.
			this.clonedStack	=	new Stack() ;
			this.objStack		=	new Stack() ;
		}

		#endregion

		#region Miscellaneous methods

		/// <summary>
		/// Gets the distinct foils of the objects on the object stack.
		/// </summary>
		BaseObjectCollList GetObjectFoils()
		{
			// Initialize result list
			BaseObjectCollList result = new BaseObjectCollList( 1 ) ;

			// Guid entries fail the as-cast and are skipped; UndoRedo calls this only for the
			// Changed type, whose entries are objects.
			foreach( object o in this.objStack )
			{
				BaseObject bo = o as BaseObject ;
				if ( bo != null && bo.Foil != null )
				{
					// The linear Contains keeps each foil once, so three objects on two foils give
					// a two-item list.
					if ( !result.Contains( bo.Foil ) )
						result.Add( bo.Foil ) ;
				}
			}
			return	result ;
		}

		/// <summary>
		/// Puts the recorded group back into its foil around its members, as GroupObjects would
		/// group them, so that this entry and the one of the opposite step keep holding the group
		/// in the foil (a new group would be left there by the next step).
		/// </summary>
		static void	RegroupObjects( Document document, BGroup group )
		{
			foreach( BaseObject member in group.BaseObjectList )
				member.ContainingGroup	=	group ;
			document.Insert( group, document.FindBaseObjectByGuid( group.FoilGuid ) as BFoil, Document.UndoMode.None ) ;
			document.SelectObject( group, true ) ;
		}

		/// <summary>
		/// Rebuilds the stack without entries for pObj, matched by ObjectGuid. Entries are copied
		/// top first and pushed back bottom first, so the surviving order is kept. Any
		/// entry that is neither a BaseObject nor a Guid makes the unboxing cast throw.
		/// </summary>
		static void	RemoveEntriesOf( Stack pStack, IBaseObject pObj, out bool isEmpty )
		{
			object [ ]	a	=	new	object [ pStack.Count ] ;
			pStack.CopyTo( a, 0 ) ;
			Array.Reverse( a ) ;
			pStack.Clear() ;
			foreach( object o in a )
			{
				BaseObject bo	=	o as BaseObject ;
				if (bo != null)
				{
					if (bo.ObjectGuid != pObj.ObjectGuid)
						pStack.Push (bo);
				}
				else
				{
					Guid	guid	=	(Guid)o ;
					if (guid != pObj.ObjectGuid)
						pStack.Push (guid);
				}
			}
			// The out flag lets DeleteAllReferencedEntries tell whether the whole entry became
			// empty.
			isEmpty	=	pStack.Count == 0 ;
		}

		public void	Clear( bool disposing, bool isUndo )
		{
			// Empties both stacks together, so their counts stay equal and the entry has nothing
			// left to replay.
			this.clonedStack.Clear() ;
			this.objStack.Clear() ;
		}

		public void	DeleteAllReferencedEntries( BaseObject obj, out bool empty ) 
		{
			bool	empty1	;
			// Both stacks are filtered by the same guid, so a guid-based pair is removed from each
			// stack and the two stay aligned.
			RemoveEntriesOf( this.objStack,		obj, out empty1	);

			bool	empty2	;
			RemoveEntriesOf( this.clonedStack,	obj, out empty2	);

			// Reports empty only when neither stack has anything left.
			empty	=	empty1 && empty2 ;
		}

		/// <summary>
		/// Swaps every BaseObject in objStack whose ObjectGuid matches one of affectedObjects for
		/// that affected instance and leaves clonedStack untouched; null or empty input changes
		/// nothing.
		/// </summary>
		public void	ChangeAffectedObjects( BaseObjectCollList affectedObjects ) 
		{

			if (	affectedObjects == null || affectedObjects.Count == 0	)
				return ;

			// Get the content of the ObjStack
			Array objStackArray = Array.CreateInstance ( typeof ( Object ), objStack.Count )	;
			// Stack.CopyTo writes top first, so objStackArray[0] is the top entry.
			objStack.CopyTo ( objStackArray, 0 )	;
			objStack.Clear () ;

			ArrayList	objsToPush	=	new ArrayList ()	;
			foreach( object o in objStackArray )
			{
				BaseObject bo = o as BaseObject;
				if (bo != null)
				{
					foreach( BaseObject affectedObject in affectedObjects )
					{
						if (bo.ObjectGuid == affectedObject.ObjectGuid)
						{
							// Replace the object
							bo	=	affectedObject	;
							// If affectedObjects holds two objects with the same guid, the first
							// match wins.
							break;
						}
					}
					objsToPush.Add (bo);
				}
				else
				{
					Guid guid = (Guid) o;
					// Guid.Empty entries are dropped from objStack here.
					if (guid != Guid.Empty)
						objsToPush.Add (guid);
				}
			}

			// Now push the components onto the ObjStack
			for (int j = objsToPush.Count-1 ; j >=0 ; j--)
			{
				// Walking objsToPush from its end pushes the old bottom first, which restores the
				// order: a stack of C (top), B, A gives the array C, B, A, pushes A, B, C, and
				// leaves C on top again.
				if (objsToPush[j] is BaseObject)
					objStack.Push (objsToPush[j]);
				else if (objsToPush[j] != null && objsToPush[j] is Guid)
				{
					Guid guid = (Guid) objsToPush[j];
					if (guid !=  Guid.Empty )
						objStack.Push (guid)	;
				}
			}
		}

		/// <summary>
		/// Replays the step: isUndo true reverses it and false reapplies it. Returns the objects
		/// collected by GetUndoRedoObjects, which only the material, texture and default cases
		/// fill, or null when the manager has no document.
		/// </summary>
		public BaseObjectCollList	UndoRedo( bool isUndo ) 
		{
			Document		document	=	undoManager.Document ;

			if (	document == null	)
				return	null ;

			// Get the All Collection
			BaseObjectCollList	allCollection	=	new BaseObjectCollList( objStack.Count ) ;

			// Read once because the loop pops objStack and its Count shrinks.
			int	opStackCount	=	objStack.Count ;
			// Indexes the reshape list and guards the move and reshape list cases. It starts at
			// the last index because the first pop returns the last object added, and it is also
			// decremented for objects no longer in the document so later objects keep their index.
			int	reverseCounter	=	opStackCount - 1 ;

			BaseObject		obj			=	null ;
			BaseObject		clone		=	null ;
			BaseObject		realObj		;

			BaseObjectCollList		objList		=	null ;
			BaseObjectCollList		cloneList	=	null ;
			BaseObjectCollList		objs		=	null ;
			BaseObjectCollList		clones		=	null ;
			Vector3List				vectors		=	null ;

			BaseObjectEventDataRotated			data_rotation	=	null ;
			BaseObjectEventDataMirrored			data_mirror		=	null ;
			Matrix4								data_transform	=	null ;
			List < BaseObjectEventDataReshaped>	data_reshape	=	null ;
			BaseObjectEventDataChangedFoil		data_changedFoil=	null ;

			// Allocates only the collector this type needs; the rest stay null and are used only
			// by their own case.
			switch ( type )
			{					
				case	UndoManager.UndoType.Inserted	:
					clones		=	new	BaseObjectCollList( opStackCount ) ;
					break	;

				case	UndoManager.UndoType.Deleted	:
					cloneList	=	new	BaseObjectCollList( opStackCount ) ;
					break	;

				case	UndoManager.UndoType.Moved	:
					objList		=	new BaseObjectCollList( opStackCount ) ;
					vectors		=	new Vector3List() ;
					break	;

				case	UndoManager.UndoType.Rotated	:
					objList		=	new BaseObjectCollList( opStackCount ) ;
					data_rotation	=	data as BaseObjectEventDataRotated ;
					break	;

				case	UndoManager.UndoType.Mirrored	:
					objList		=	new BaseObjectCollList( opStackCount ) ;
					data_mirror		=	data as BaseObjectEventDataMirrored ;
					break	;

				case	UndoManager.UndoType.Reshaped	:
					objList		=	new BaseObjectCollList( opStackCount ) ;
					data_reshape	=	new List <BaseObjectEventDataReshaped> () ;
					break	;

				case	UndoManager.UndoType.Transformed	:
					objList		=	new BaseObjectCollList( opStackCount ) ;
					data_transform	=	data as Matrix4 ;
					break	;

				case	UndoManager.UndoType.ChangedFoil:
					objs		=	new BaseObjectCollList( 1)	;
					data_changedFoil	=	data as BaseObjectEventDataChangedFoil;
					break;
			}

			BaseObjectCollList	replacedObjects	=	null ;

			// View managers stay disabled for the whole replay and are re-enabled in finally only
			// if this call disabled them, so an exception inside still restores them.
			bool one_disabled = document.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags);
			try
			{
				// For Changed, the foils of the recorded objects go to the document before
				// anything is replaced, and FinalizeUndoReplaceObjects closes this after the loop.
				if (	this.type == UndoManager.UndoType.Changed	)
				{
					BaseObjectCollList	newObjects	=	GetObjectFoils() ;                      
					replacedObjects	=	document.InitializeUndoReplaceObjects( newObjects ) ;
				}

				UndoRedoData undoRedoData = new UndoRedoData( isUndo, this ) ;

				// The document is notified before any object changes.
				document.DocUndoRedo( undoRedoData ) ;

				// Each pass pops one entry from each stack, so both are empty after the loop;
				// clonedStack must hold at least as many entries as objStack or Pop throws
				// InvalidOperationException.
				for (int i = 0 ; i < opStackCount ; i++ ) 
				{
					if (	type == UndoManager.UndoType.Moved		||
							type == UndoManager.UndoType.Rotated	||
							type == UndoManager.UndoType.Mirrored	||
							type == UndoManager.UndoType.Reshaped	||
							type == UndoManager.UndoType.Transformed||
							type == UndoManager.UndoType.ChangedFoil
						)
					{
						// The objStack guid is popped only to keep the stacks aligned; the lookup
						// uses the clonedStack guid, which AddElement pushed equal to it.
						Guid pop_guid_obj = (Guid)objStack.Pop ();
						Guid guid = (Guid) clonedStack.Pop ();
						realObj	=	document.FindBaseObjectByGuid( guid ) as BaseObject ;
						// Objects deleted from the document since the step was recorded are
						// skipped.
						if (realObj == null)	{ reverseCounter --; continue; }
					}
					else
					{
						obj		=	(BaseObject) objStack.Pop () ;
						clone	=	(BaseObject) clonedStack.Pop () ;
						// realObj is null if the object no longer exists in the document; the
						// Inserted and default cases check for that.
						realObj	=	document.FindBaseObjectByGuid( clone.ObjectGuid ) as BaseObject ;
					}

					switch ( type )
					{
						case UndoManager.UndoType.Inserted:
							// Inserted objects are gathered here and removed together after the
							// loop.
							if (	realObj != null	)
								clones.Add( realObj ) ;
							break;

						case UndoManager.UndoType.Deleted :
							cloneList.Add (obj);
							break;

						// Undo ungroups the recorded group, and redo rebuilds it from the clone
						// captured when the step was recorded.
						case UndoManager.UndoType.GroupObjects:
							if( obj is BGroup )
							{
								BGroup	group	=	obj as BGroup ;
								if( isUndo )
									document.UngroupObjects( group, true, Document.UndoMode.None ) ;
								else
									RegroupObjects( document, clone as BGroup ) ;
							}
							break;

						// The mirror image of GroupObjects: undo regroups and redo ungroups.
						case UndoManager.UndoType.UngroupObjects:
							if( obj is BGroup )
							{
								BGroup	group	=	obj as BGroup ;
								if( isUndo )
									RegroupObjects( document, group ) ;
								else
									document.UngroupObjects( clone as BGroup, true, Document.UndoMode.None ) ;
							}
							break;

						case UndoManager.UndoType.MaterialDropped :
							if (	data != null && data is BaseObjectEventDroppedMaterial	)
							{
								document.UndoReplaceMaterialOnBaseObject( realObj, data as BaseObjectEventDroppedMaterial, isUndo );
								// For this type AddElement pushed the object itself as the clone;
								// on undo its references are reattached.
								if ( isUndo ) clone.ReAttachReferences();
								clone.GetUndoRedoObjects( allCollection );
							}
							break;

						case UndoManager.UndoType.TextureDropped :
							if (	data != null && data is BaseObjectEventDroppedMaterial	)
							{
								document.UndoReplaceTextureOnBaseObject( realObj, data as BaseObjectEventDroppedMaterial, isUndo );
								if ( isUndo ) clone.ReAttachReferences();
								clone.GetUndoRedoObjects( allCollection );
							}
							break;

						case UndoManager.UndoType.Moved :
						{
							// A single Vector3 moves each object at once by the same delta,
							// inverted on undo; a Vector3List instead collects objects and vectors
							// for one MoveObjects call after the loop.
							Vector3		deltaMove	=	data as Vector3 ;

							if (	deltaMove != null	)
							{
								if ( isUndo )
									document.MoveObject( realObj, deltaMove.Inverted(), false ) ;
								else
									document.MoveObject( realObj, deltaMove, false ) ;
							}
							else
							{
								Vector3List	moves	=	data as Vector3List ;

								if (	moves != null && reverseCounter >= 0	)
								{
									objList.Add ( realObj ) ;

									// moves is indexed by the pop position i.
									if ( isUndo )
										vectors.Add ( moves[ i ].Inverted() ) ;
									else
										vectors.Add ( moves[ i ]  ) ;

									reverseCounter --;
								}
							}
							break;
						}

						case UndoManager.UndoType.Rotated :

							// Objects are only collected here; the rotation itself runs once for
							// all of them after the loop.
							if (	data_rotation != null	)
							{
								if (	isUndo	)
									 realObj.ReAttachReferences();
								objList.Add ( realObj ) ;
							}
							break;

							case UndoManager.UndoType.Mirrored:

							if (	data_mirror != null	)
							{
								objList.Add ( realObj ) ;
								if (	isUndo	)
									realObj.ReAttachReferences();
							}
							break;

						case UndoManager.UndoType.Transformed:
							
							if ( data_transform != null )
							{
								objList.Add ( realObj );
								if ( isUndo )	realObj.ReAttachReferences();
							}
							break;

						case UndoManager.UndoType.Reshaped :

							if (	data != null	)
							{
								BaseObjectEventDataReshaped	dataReshaped	=	data as BaseObjectEventDataReshaped ;

								if (	dataReshaped != null	)
								{
									// Undo builds a second record from newGeo then oldGeo and
									// reshapes with it, while redo reuses the stored record.
									if ( isUndo )
									{
										BaseObjectEventDataReshaped tempHolder = new BaseObjectEventDataReshaped (dataReshaped.newGeo, dataReshaped.oldGeo);
										document.ReshapeObject( realObj, tempHolder, false ) ;
									}
									else
										document.ReshapeObject( realObj, dataReshaped, false ) ;
								}
								else
								{
									List <BaseObjectEventDataReshaped>	dataReshapedList	=	data as List <BaseObjectEventDataReshaped> ;

									if (	dataReshapedList != null && reverseCounter >= 0	)
									{
										objList.Add ( realObj ) ;

										if ( isUndo )
										{
											// reverseCounter pairs this object with its own list
											// entry: with three objects, the first pop, which is
											// the last object added, takes dataReshapedList[2].
											BaseObjectEventDataReshaped tempHolder = new BaseObjectEventDataReshaped (dataReshapedList[reverseCounter].newGeo, dataReshapedList[reverseCounter].oldGeo);
											data_reshape.Add ( tempHolder ) ;
										}
										else
											data_reshape.Add ( dataReshapedList[ reverseCounter ] ) ;

										reverseCounter --;
									}
								}
							}
							break;
						
						case UndoManager.UndoType.ChangedFoil:

							// objs is cleared and reused, so each object's foil change is a
							// separate ChangeObjectFoil call.
							if (	data_changedFoil != null && objs != null && realObj != null)
							{
								objs.Clear () ;
								objs.Add( realObj ) ;
							
								// Undo targets the foil found by oldFoilGuid and redo the one
								// found by newFoilGuid; if the lookup fails, a null foil is passed
								// on.
								BFoil bFoil = document.FindBaseObjectByGuid( isUndo? data_changedFoil.oldFoilGuid : data_changedFoil.newFoilGuid ) as BFoil ; 

								document.ChangeObjectFoil( objs , bFoil, false ) ;
							} 

							break;
					
						default :
							// Used for Changed and any type without its own case: the live object
							// is swapped with the stored clone, and on undo the clone's
							// references, detached in AddElement, are reattached.
							if (realObj != null)
							{
								document.UndoChangeReplaceObject( realObj, clone );

								if (isUndo)
									clone.ReAttachReferences();
							}

							// The clone's objects are collected even when the live object was not
							// found.
							clone.GetUndoRedoObjects( allCollection ) ;
							break ;
					}
				}

				// Batch step for the types that only collected objects in the loop.
				switch ( type )
				{
					case UndoManager.UndoType.Inserted:
						document.UndoRemove( clones ) ;
						break;

					case UndoManager.UndoType.Deleted:						
						document.ReInsertDeletedObjects ( cloneList ) ;										
						break ;

					case UndoManager.UndoType.Changed:
						if (	replacedObjects != null	)
							document.FinalizeUndoReplaceObjects( replacedObjects ) ;
						break ;

					case UndoManager.UndoType.Moved :
						// objList was filled in pop order; reversing it restores the order in
						// which the objects were added.
						objList.Reverse () ;
						document.MoveObjects ( objList, vectors, false ) ;
						break ;
										
					case UndoManager.UndoType.Rotated:
						objList.Reverse () ;
						if (data_rotation != null)
						{
							if (isUndo)
								document.RotateObjects(objList, data_rotation.Center, data_rotation.Axis, -1*data_rotation.Angle, false);
							else
								document.RotateObjects(objList, data_rotation.Center, data_rotation.Axis, data_rotation.Angle, false);
						}
						break;

					case UndoManager.UndoType.Mirrored:
						objList.Reverse () ;
						if (data_mirror != null)
						{
							// The same call serves undo and redo, since mirroring twice in the
							// same way gives back the original.
							document.MirrorObjects(objList, data_mirror.Center, data_mirror.Axis, false);
						}
						break;

					case UndoManager.UndoType.Transformed:
						objList.Reverse () ;
						if ( data_transform != null )
						{
							if (isUndo)
								document.TransformObjects ( objList, data_transform.Inverse() , false);
							else
								document.TransformObjects( objList, data_transform, false ) ;
						}
						break;

					case UndoManager.UndoType.Reshaped :
						// Not reversed: objList and data_reshape were filled in the same pop
						// order, so they stay paired.
						document.ReshapeObjects ( objList, data_reshape, false ) ;
						break;
				}
			}
			finally
			{
				if ( one_disabled )
					document.EnableAllViewMans(true);
			}

			return allCollection;
		}

		/// <summary>
		/// Each call pushes exactly one entry onto each stack, which keeps them aligned for
		/// UndoRedo.
		/// </summary>
		public void	AddElement( BaseObject obj )
		{
			BaseObject	frozenClone	=	null ;

			switch( type )
			{
				case	UndoManager.UndoType.Moved		:
				case	UndoManager.UndoType.Rotated	:
				case	UndoManager.UndoType.Mirrored	:
				case	UndoManager.UndoType.Transformed:
				case	UndoManager.UndoType.Reshaped	:
				case	UndoManager.UndoType.ChangedFoil:
						// Transform-like types store only the guid on both stacks, and replay
						// finds the current object by it.
						objStack.Push( obj.ObjectGuid ) ;
						clonedStack.Push( obj.ObjectGuid ) ;
						return ;

				// These types keep the live object itself on both stacks.
				case	UndoManager.UndoType.Inserted	:
				case	UndoManager.UndoType.Deleted	:
				case	UndoManager.UndoType.MaterialDropped :
				case	UndoManager.UndoType.TextureDropped :
						break;

					// Guaranteed reversibility requires cloning
				default	:

					// Every other type stores a frozen clone on clonedStack with DrawingPriority
					// 1, detached references and the original's selection state; UndoRedo
					// reattaches its references on undo.
					frozenClone					=	(BaseObject)	obj.CloneUndo()	;
					frozenClone.DrawingPriority	=	1								;
					frozenClone.DetachReferences()								;
					frozenClone.IsSelected		=	obj.IsSelected					;
					break	;
			}

			objStack.Push( obj ) ;
			// frozenClone is still null for the four cases above, so obj is pushed onto both
			// stacks.
			clonedStack.Push( frozenClone ?? obj ) ;
		}

		/// <summary>
		/// Pushes onto any stack without touching the other one; the caller must push the matching
		/// entry onto the partner stack, because UndoRedo pops both once per objStack entry.
		/// </summary>
		public void	AddOneElement( BaseObject obj, Stack stack ) 
		{
			stack.Push ( obj );
		}

		public void	AddOneElement( Guid guid, Stack stack ) 
		{
			stack.Push ( guid ) ;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the live stack, so changes made through it affect this entry's replay.
		/// </summary>
		public Stack	ObjStack
		{
			get 
			{
				return	objStack ;
			}
		}

		public Stack	ClonedObjStack 
		{
			get 
			{
				return	this.clonedStack ;
			}
		}

		public UndoManager.UndoType	TheType
		{
			get 
			{
				return	this.type ;
			}
		}

		public string	Description 
		{
			get 
			{
				return	this.description ;
			}
		}

		public object	Data
		{
			get 
			{
				return	this.data ;
			}
		}

		#endregion
	}
}
