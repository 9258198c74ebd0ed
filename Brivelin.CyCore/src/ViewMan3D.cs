/*
 * Keeps a Document's 3-D views in step with its objects by mapping each BaseObject to the
 * ISceneNode that shows it. InsertRepresentation passes each visible object to its own Insert3DRep
 * together with this manager. InsertVisualizationObject records a node and adds it to every
 * ViewMap3D the manager enumerates, and RemoveBaseObject drops the node from the mapping and from
 * those maps. Selection sets the Selected flag on the node the object reports for itself. Clone
 * copies the mapping and assigns a new Guid.
 */
using System;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
	/// <summary>
	/// This class defines the Document's supervisor for 3D ViewMaps.
	/// </summary>
	[Serializable()]
	public class ViewMan3D : ViewManGeo
	{
        /// <summary>
        /// A key mapping is kept extra 
        /// </summary>
        protected BaseObjectISceneNodeDictionary baseObjISceneNodeDict = new BaseObjectISceneNodeDictionary();

		/// <summary>
		/// Constructor for ViewMan3D
		/// </summary>
		public ViewMan3D(Document doc) : base(doc)
		{
		}

        /// <summary>
        /// Copy constructor for ViewMan3D. 
        /// </summary>
        public ViewMan3D(ViewMan3D source)
            : base(source)
        {
            // The mapping is copied, so removals from the clone leave the source's mapping alone.
            baseObjISceneNodeDict = (BaseObjectISceneNodeDictionary)source.baseObjISceneNodeDict.Clone();
        }

        /// <summary>
        /// The mapping is not read from the serialization data. It starts as a fresh dictionary
        /// from the field initializer, which runs in this constructor as in every other.
        /// </summary>
        protected ViewMan3D(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region ViewManGeo Members

        /// <summary>
        /// The older Engine2D produced objects which were fed 
        /// to the system, directly.
        /// </summary>
        public override void InsertRepresentation(BaseObject baseObject)
		{
            // Objects that IsObjectVisible rejects are skipped without any notice.
            if (IsObjectVisible(baseObject))
                baseObject.Insert3DRep(this);
		}

        public override void RemoveBaseObject(BaseObject baseObject, bool updateOnly)
		{
            // Only a non-null result leads to removal, so an object without a node is left alone.
            ISceneNode node = baseObjISceneNodeDict[baseObject];

            if (node != null)
            {
                baseObjISceneNodeDict.Remove(baseObject);

                ViewMap3D viewMap;
                foreach (IViewMap view in this)
                {
                    // Every map this manager enumerates is cast to ViewMap3D, which matches what
                    // CreateViewMap builds. A map of any other type raises an InvalidCastException
                    // here.
                    viewMap = (ViewMap3D)view;
                    viewMap.RemoveVisuObject(node, updateOnly);
                }
            }
		}

        public override bool Disable(bool accumulateUpdates)
		{
			// Returns true only when this call switched the manager from enabled to disabled. A
			// nested caller that gets false knows it must not call Enable itself.
			bool flowThrough = false;
			if (viewManagerEnabled == true)
			{
				viewManagerEnabled = false;
				flowThrough = true;
			}
			return flowThrough;
		}

		public override void Enable(bool immediateUpdate)
		{
			if (viewManagerEnabled == false)
			{
				viewManagerEnabled = true;
				// Views are refreshed only on an actual switch from disabled to enabled, and only
				// when immediateUpdate is true.
				if (immediateUpdate == true) UpdateAllViews(ViewUpdateReason.InvalidateView, null);
			}
		}

        /// <summary>
        /// This method creates a 3D ViewMap 
        /// </summary>
        public override IViewMap CreateViewMap(IView view)
        {
            if (view == null)
                throw new BaseArgumentNullException("view");

            return new ViewMap3D(view, this);
        }

        public override void SelectObject(BaseObject baseObject)
		{
            // Both type checks run independently, so an object that is of both types has its
            // Selected flag set through each path.
            BConstructionalElement cElem = baseObject as BConstructionalElement;
            if (cElem != null)
            {
                ISceneNode sceneNode = cElem.GetVisualizationObject();
                if (sceneNode != null) sceneNode.Selected = true;
            }

			BVisuObject visuObject = baseObject as BVisuObject;
			if (visuObject != null)
			{
				ISceneNode sceneNode = visuObject.GetVisualizationObject();
				if (sceneNode != null) sceneNode.Selected = true;
			}
		}

        public override void DeselectObject(BaseObject baseObject)
		{
            BConstructionalElement cElem = baseObject as BConstructionalElement;
            if (cElem != null)
            {
                ISceneNode sceneNode = cElem.GetVisualizationObject();
                if (sceneNode != null) sceneNode.Selected = false;
            }

			BVisuObject visuObject = baseObject as BVisuObject;
			if (visuObject != null)
			{
				ISceneNode sceneNode = visuObject.GetVisualizationObject();
				if (sceneNode != null) sceneNode.Selected = false;
			}
		}		
        #endregion // ViewManGeo Members

        #region Public Methods

        /// <summary>
        /// Inserts a visual representation for a BaseObject instance.
        /// </summary>
        /// <param name="baseObject">The BaseObject</param>
        /// <param name="visuObject">The visual object</param>
        public virtual void InsertVisualizationObject(BaseObject baseObject, ISceneNode visuObject)
        {
            if (baseObject == null)
                throw new ArgumentNullException("baseObject");
            if (visuObject == null)
                throw new ArgumentNullException("visuObject");

            // The key check makes a repeated insert a no-op: the first node stays mapped and no
            // view receives a second node.
            if (baseObjISceneNodeDict.IndexOfKey(baseObject) < 0)
            {
                baseObjISceneNodeDict.Add(baseObject, visuObject);

                ViewMap3D viewMap;
                foreach (IViewMap view in this)
                {
                    viewMap = (ViewMap3D)view;
                    viewMap.AddVisuObject(visuObject);
                }
            }
        }

        /// <summary>
        /// Retrieves the visual object associated with the BaseObject instance.
        /// </summary>
        /// <param name="baseObject">The respective BaseObject instance</param>
        /// <returns>The visual object instance</returns>
        public virtual ISceneNode GetCursoringObject(BaseObject baseObject)
        {
            if (baseObject == null)
                throw new BaseArgumentNullException("baseObject");

            ISceneNode node = baseObjISceneNodeDict[baseObject];
            if (node != null)
            {
                // Returns node.Clone() cast to ISceneNode. The stored node itself is never handed
                // out, and null comes back when no node is mapped.
                return node.Clone() as ISceneNode;
            }
            return null;
        }
        #endregion // Public Methods

        #region ICloneable Members

        public override object Clone()
        {
            ViewMan3D clone = new ViewMan3D(this);
            // The clone gets its own Guid, so it is not confused with its source.
            clone.viewManGuid = Guid.NewGuid();
            return clone;
        }
        #endregion // ICloneable Members
    }
}
