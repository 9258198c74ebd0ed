/*
 * Keeps the links between mutator objects and the target objects they affect. It walks a document
 * in two levels: each entry of the document group's object list is cast to BFoil, and each object
 * inside it is tested for IMutatorTarget or IMutatorObject. Adding links a mutator to each target
 * in its scope, and removing unlinks it from every target. The update method runs the same scope
 * test over lists the caller supplies, and the two collectors return lists that stay null when
 * nothing matches. The class keeps no state, and its private constructor leaves only the static
 * methods usable.
 */
using System;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore
{
	public sealed class Mutation
	{
		private Mutation() {}

		/// <summary>
		/// Links a mutator to each target for which mutatorObject.IsObjectInScope returns true; a
		/// null mutator, or one with no document, returns silently.
		/// </summary>
		public static void AddMutatorReferences(IMutatorObject mutatorObject)
		{
			if ( object.ReferenceEquals( mutatorObject, null ) ) return;
			Document doc = mutatorObject.Document;
			if ( doc == null ) return;

			BFoil bf;
			BaseObject bo;

			foreach ( IBaseObject ibo in doc.DocumentGroup.BaseObjectList )
			{
				bf = (BFoil)ibo;
				if ( bf != null )
				{
					foreach(IBaseObject ibo2 in bf.BaseObjectList)
					{
						bo = (BaseObject)ibo2;
						IMutatorTarget mt = bo as IMutatorTarget;
						if ( mt != null )
						{
							if ( mutatorObject.IsObjectInScope( mt ) )
								mt.AddMutatorReference( mutatorObject );
						}
					}
				}
			}
		}

		/// <summary>
		/// Calls RemoveMutatorReference on every target found, in scope or not, so a mutator whose
		/// scope changed after it was added is still unlinked.
		/// </summary>
		public static void RemoveMutatorReferences(IMutatorObject mutatorObject)
		{
			if ( object.ReferenceEquals( mutatorObject, null ) ) return;
			Document doc = mutatorObject.Document;
			if ( doc == null ) return;

			BFoil bf;
			BaseObject bo;

			foreach ( IBaseObject ibo in doc.DocumentGroup.BaseObjectList )
			{
				bf = (BFoil)ibo;
				if ( bf != null )
				{
					foreach(IBaseObject ibo2 in bf.BaseObjectList)
					{
						bo = (BaseObject)ibo2;
						IMutatorTarget mt = bo as IMutatorTarget;
						if ( mt != null )
						{
							mt.RemoveMutatorReference( mutatorObject );
						}
					}
				}
			}
		}

		/// <summary>
		/// Works on the given lists rather than on a document: each mutator is tested against each
		/// target, so 3 mutators and 4 targets mean 12 scope checks, and entries of mutatorTargets
		/// that are not IMutatorTarget are skipped.
		/// </summary>
		public static void UpdateMutatorReferences( BaseObjectCollList mutatorObjects, BaseObjectCollList mutatorTargets )
		{
			if ( mutatorObjects == null || mutatorTargets == null ) return;

			foreach ( IMutatorObject mo in mutatorObjects )
			{
				foreach ( IBaseObject ibo in mutatorTargets )
				{
					IMutatorTarget mt = ibo as IMutatorTarget;
					if ( mt != null )
					{
						if ( mo.IsObjectInScope( mt ) ) 
							mt.AddMutatorReference( mo );
					}
				}
			}
		}

		/// <summary>
		/// iterates through document and collects mutatorObjects
		/// </summary>
		public static BaseObjectCollList CollectMutatorObjects(Document document)
		{
			if ( document == null ) return null;

			BaseObjectCollList boCollList = null;

			foreach ( IBaseObject ibo in document.DocumentGroup.BaseObjectList )
			{
				BFoil bf = (BFoil)ibo;
				if ( bf != null )
				{
					foreach ( IBaseObject ibo2 in bf.BaseObjectList )
					{
						BaseObject bo = (BaseObject)ibo2;
						IMutatorObject mo = bo as IMutatorObject;
						if ( mo != null )
						{
							// The list is created only on the first match, so a document with no
							// mutators yields null, not an empty list.
							if ( boCollList == null ) boCollList = new BaseObjectCollList();
							boCollList.Add( mo );
						}
					}
				}
			}

			return boCollList;
		}

		/// <summary>
		/// returns list of mutator targets ("consumers") that have mutatorObject in their list of mutator "producers"
		/// </summary>
		public static BaseObjectCollList CollectMutatorTargets(IMutatorObject mutatorObject)
		{
			if ( object.ReferenceEquals( mutatorObject, null ) ) return null;
			Document doc = mutatorObject.Document;
			if ( doc == null ) return null;

			BaseObjectCollList boCollList = null;

			foreach ( IBaseObject ibo in doc.DocumentGroup.BaseObjectList )
			{
				BFoil bf = (BFoil)ibo;
				if ( bf != null )
				{
					foreach ( IBaseObject ibo2 in bf.BaseObjectList )
					{
						BaseObject bo = (BaseObject)ibo2;
						IMutatorTarget mt = bo as IMutatorTarget;
						if ( mt != null )
						{
							// Targets without a reference list cannot hold this mutator and are
							// skipped.
							if ( mt.MutatorReferences != null )
							{
								if ( mt.MutatorReferences.Contains( mutatorObject ) )
								{
									// Created lazily, as in CollectMutatorObjects, so callers must
									// handle a null result.
									if ( boCollList == null ) boCollList = new BaseObjectCollList();
									boCollList.Add( mt );
								}
							}
						}
					}
				}
			}

			return boCollList;
		}
	}
}
