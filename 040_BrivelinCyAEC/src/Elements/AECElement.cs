using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Base of every building element (walls, openings, roofs, terrain, rooms, ...): a document
	/// object on a story foil that builds its geometry from its AECProperties.
	/// </summary>
	[Serializable]
	public abstract class AECElement : BConstructionalElement, IAECElement
	{
		#region Constructors

		protected AECElement(Document doc)
			: base(doc)
		{
		}

		/// <summary>
		/// Copies an element. The source is taken as an object so that the elements' parameterless
		/// constructors, which call base(null), reach the document constructor.
		/// </summary>
		protected AECElement(object source)
			: base((AECElement)source)
		{
		}

		protected AECElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The story whose foil holds the element, or null.
		/// </summary>
		public BStory ParentStory
		{
			get
			{
				if (objectDocument == null || objectFoil == null)
					return null;
				return AECManager.GetStoryFromFoil(objectDocument, objectFoil);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds the element's geometry from its properties. Elements override this.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
		}

		/// <summary>
		/// Rebuilds the element and what depends on it.
		/// </summary>
		public void Rebuild()
		{
			Rebuild(false);
		}

		/// <summary>
		/// Builds the geometry again and shows the new representation in the views.
		/// </summary>
		/// <param name="onlyThis">True to rebuild this element only, not the elements depending on it.</param>
		public virtual void Rebuild(bool onlyThis)
		{
			bool inDocument = objectDocument != null && objectFoil != null;
			if (inDocument)
				objectDocument.ViewManRemove(this, true);
			ConstructSolidGeometry();
			if (inDocument)
				objectDocument.ViewManInsert(this, true);
		}

		/// <summary>
		/// Tells the element's listeners that it changed and shows it anew.
		/// </summary>
		/// <param name="reactive">True when the listeners should react as quickly as possible.</param>
		public void FireChangedEvent(bool reactive)
		{
			FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectChanged, null, reactive);
			if (objectDocument != null && objectFoil != null)
			{
				objectDocument.ViewManRemove(this, true);
				objectDocument.ViewManInsert(this, true);
			}
		}

		#endregion

		#region Update lock

		[NonSerialized]
		private int updateLocks;
		/// <summary>True when a rebuild was asked for while the element was locked.</summary>
		[NonSerialized]
		protected bool rebuildPending;

		/// <summary>
		/// Holds back rebuilds of the element while many objects it depends on are inserted;
		/// each call needs an UnlockUpdate.
		/// </summary>
		public void LockUpdate()
		{
			updateLocks++;
		}

		/// <summary>
		/// Ends a LockUpdate; the last one rebuilds the element if that was asked for meanwhile.
		/// </summary>
		public void UnlockUpdate()
		{
			if (updateLocks == 0)
				return;
			updateLocks--;
			if (updateLocks == 0 && rebuildPending)
			{
				rebuildPending = false;
				Rebuild(false);
			}
		}

		/// <summary>
		/// True between LockUpdate and its UnlockUpdate.
		/// </summary>
		public bool IsUpdateLocked
		{
			get { return updateLocks > 0; }
		}

		#endregion
	
		#region Materials

		/// <summary>
		/// Gives the element the base material its solids are shown with, when the scene manager
		/// has one (not before the program's start has set it up).
		/// </summary>
		protected void AddBaseMaterial()
		{
			Brivelin.CyVisu.Public.IMaterial material = Brivelin.CyVisu.Public.SceneManager.CreateBaseMaterial();
			if (material == null)
				return;
			material.LockDispose = true;
			visualizationMaterials.Add(material);
		}

		#endregion

		#region Model and visualization

		/// <summary>
		/// The elements the element holds; none unless the element overrides this.
		/// </summary>
		public virtual System.Collections.IList Children
		{
			get { return new System.Collections.ArrayList(); }
		}

		/// <summary>
		/// Called on each element of a building after a new story was inserted into it.
		/// Elements that refer to objects of other stories override this.
		/// </summary>
		/// <param name="story">The new story.</param>
		public virtual void AfterNewStoryInserted(BStory story)
		{
		}

		/// <summary>
		/// Builds the visualization object anew from the solid and the current materials, without
		/// computing the solid again.
		/// </summary>
		public void UpdateVisualizationObject()
		{
			visualizationObject = CreateVisualizationObject();
		}

		#endregion
	}
}
