using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Diagnostics;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;

namespace Brivelin.CyCore {
	/// <summary>
	/// This class inherits from ViewMapCollList to provide
    /// view specific functionality.
	/// </summary>
	[Serializable]
	public abstract class ViewMan : ViewMapCollList, ISerializable, IDeserializationCallback, ICloneable {
		/// <summary>
		/// Written as ViewManVersion on save; the deserializing constructor reads ViewManKey only
		/// when the stored version is at least 2.
		/// </summary>
		const int CurrentVersion = 3;

		// Member Variables
        /// <summary>
        /// MEMBER: Defines the document this view man belongs to.
        /// </summary>
        protected Document document;

        /// <summary>
        /// MEMBER: Defines the view manager Guid.
        /// </summary>
        protected Guid viewManGuid;

        /// <summary>
        /// MEMBER: Defines the visibilities belonging to this view manager.
        /// </summary>
        protected Visibility viewVisibilities;
        
        /// <summary>
        /// MEMBER: Defines the visibility before last <see cref="AdjustVisibility"/> is called.
        /// </summary>
        protected Visibility lastVisibilities;
        
        /// <summary>
        /// MEMBER: Stores the flags for views
        /// </summary>
        private uint viewManFlags;
        /// <summary>
        /// Version of the stored data; it decides which optional fields the deserializing
        /// constructor reads.
        /// </summary>
        private int viewManVersion;

        /// <summary>
        /// MEMBER: Defines whether the view manager is frozen or not.
        /// A frozen view manager does not update any of its views when some other event would
        /// normally require redraw or recalc.
        /// </summary>
        private bool isFrozen;

        //
        //  INSTANCE INITIALIZERS
        //
        private Guid viewManKey = Guid.Empty;

        //
        //  CONSTRUCTORS
        //
        /// <summary>
        /// Initializes a new instance of <b>ViewMan</b>.
        /// </summary>
        /// <param name="doc">The document this view man belongs to.</param>
        protected ViewMan(Document doc) {
            // Set before any view map is added, so this list never holds the same view map twice.
            IsUnique = true;

            document = doc;
            
            // Each new manager gets its own identity; the copy constructor keeps the source's.
            viewManGuid = Guid.NewGuid();
            viewVisibilities = new Visibility();
            lastVisibilities = new Visibility();

            // A manager created in memory is always at the current data version.
            this.ViewManVersion = CurrentVersion;
        }

        /// <summary>
        /// Initializes a new instance of <b>ViewMan</b>.
        /// </summary>
        /// <param name="source">The source to construct this instance from.</param>
        protected ViewMan(ViewMan source) {
            // The copy starts with no view maps; only the settings are copied from the source.
            IsUnique = true;
            
            document = source.document;
            
            viewManGuid = source.viewManGuid;
            // The visibilities are cloned so that changes to the copy do not alter the source's
            // settings.
            viewVisibilities = (Visibility)source.viewVisibilities.Clone();
            lastVisibilities = (Visibility)source.lastVisibilities.Clone();
            
            viewManFlags = source.viewManFlags;
            viewManVersion = source.viewManVersion;
            viewManKey = source.viewManKey;
        }

        /// <summary>
        /// Constructor that is called when de-serializing object
        /// </summary>
        /// <param name="info">Serialization Info Structure</param>
        /// <param name="context">Streaming Context</param>
        protected ViewMan(SerializationInfo info, StreamingContext context) {
            // The uniqueness flag is not saved, so it is set again here.
            IsUnique = true;

			// The document and lastVisibilities are not saved, so they stay null here.
			// OnDeserializationFinished fills lastVisibilities later.
			viewManGuid = (Guid)info.GetValue("ViewManGuid", typeof(Guid));
			viewVisibilities = (Visibility)info.GetValue("ViewVisibilities", typeof(Visibility));
			viewManFlags = (uint)info.GetValue("ViewManFlags", typeof(uint));
			{
				Brivelin.PrilaZo.Serialization.SerializationContext loader = context.Context as Brivelin.PrilaZo.Serialization.SerializationContext;
				// ViewManVersion is read only under the document loader, and only for files newer
				// than major 0, minor 1; otherwise it is taken as 0.
				if((loader != null) && (loader.CurrentLoader is Brivelin.CyCore.Serialization.DocumentLoader)) {
					if(loader.FileVersionLow > 1 || loader.FileVersionHigh > 0) {
						viewManVersion = (int)info.GetValue("ViewManVersion", typeof(int));
					} else viewManVersion = 0;
				} else viewManVersion = 0;
			}

            // A key that is missing or cannot be read is logged and falls back to Guid.Empty, so
            // it does not stop loading.
            try {
                if (viewManVersion >= 2) {
                    viewManKey = (Guid)info.GetValue("ViewManKey", typeof(Guid));
                }
            } catch (Exception ex) {
                Brivelin.PrilaZo.Logging.Log(this, "Deserialzation constructor.", ex, Brivelin.PrilaZo.LoggingType.Debug);
                viewManKey = Guid.Empty;
            }
        }

        //
        //  PROPERTIES
        //

        /// <summary>
        /// GPROPERTY: First view in the collection
        /// </summary>
        public IView View {
            get {
                // Null when no view map is attached; the first view map stands for the manager.
                return (this.Count > 0) ? this[0].View : null;
            }
        }
        /// <summary>
        /// GPROPERTY: Gets the view map.
        /// </summary>
        public IViewMap ViewMap {
            get {
                return (this.Count > 0) ? this[0] : null;
            }
        }

        /// <summary>
        /// GPROPERTY: Get the view manager's Guid
        /// </summary>
        public Guid ViewManGuid {
            get {
                return viewManGuid;
            }
        }

        /// <summary>
        /// Gets or sets the view manager's document.
        /// </summary>
        public Document ViewManDoc { 
            get {
                return this.document;
            }
            set {
                // A null value is ignored, so the manager always keeps its last document.
                if(value != null) this.document = value;
            } 
        }//end ManDoc

        /// <summary>
        /// Gets or sets the key of this view manager.
        /// </summary>
        public Guid ViewManKey { 
            get {
                return viewManKey; 
            }
            set {
                viewManKey = value;
            }
        }//end GetManKey

        /// <summary>
        /// Returns the view specific visibilities.
        /// </summary>
        public Visibility ViewVisibilities {
			get {
				return viewVisibilities;
			}
        }

        /// <summary>
        /// Gets whether this viewman prefers view specific objects compared to shared foils.
        /// </summary>
        public virtual bool PrefersViewSpecific { get { return false; } }

        /// <summary>
        /// Gets or sets the version of values stored in the serialize data.
        /// </summary>
        protected int ViewManVersion {
            get {
                return viewManVersion;
            }
            set {
                viewManVersion = value;
            }
        }
        //end ViewManVersion

        /// <summary>
        /// Gets whether the view manager is frozen.
        /// </summary>
        public bool IsFrozen {
            get {
                return isFrozen;
            }
        }

        //
        //  VMETHODS
        //
        /// <summary> 
        /// This method checks desired visibilities against last visibilities and adjust  
        /// database objects accordingly.
        /// </summary>
        public virtual void AdjustVisibility() {
            // Holds back redraws while objects are removed and added, and remembers whether
            // updates were on, so only the state found on entry is restored.
            bool prevEnabled = this.Disable(false);
            // rebuild all items
            if(lastVisibilities != null && viewVisibilities != null) {
                //
                // Get the list of objects being removed from the view
                BaseObjectCollList baseObjectsRemove = new BaseObjectCollList();
                // Foils excluded now but not before must be removed.
                foreach(BaseObject baseObject in viewVisibilities.ExcludedFoils) {
                    if(!lastVisibilities.ExcludedFoils.Contains(baseObject)) {
                        baseObjectsRemove.Add(baseObject);
                    }
                }

                //
                // Get the list of objects being added to the view
                BaseObjectCollList baseObjectsAdd = new BaseObjectCollList();
                // Foils excluded before but not now must be shown again.
                foreach(BaseObject baseObject in lastVisibilities.ExcludedFoils) {
                    if(!viewVisibilities.ExcludedFoils.Contains(baseObject)) {
                        baseObjectsAdd.Add(baseObject);
                    }
                }

                // All removals are done before the additions, so a re-shown object is not taken
                // out again later in the same pass.
                foreach(BaseObject baseObject in baseObjectsRemove) {
                    baseObject.RemoveRepresentation(this, true);
                }

                foreach(BaseObject baseObject in baseObjectsAdd) {
                    this.InsertRepresentation(baseObject);
                }
                //
                // Now take care of removal of types and subtypes
                // 

                // Get types to remove.
                TypeList removalTypes = new TypeList();

                // Get types to add back.
                TypeList additionTypes = new TypeList();   //ONLY for base types -- additions of sub types are handled automatically.

                // First process changes in base types.
                foreach(Type type in viewVisibilities.ExcludedBaseObjectTypes) {
                    // Types that are newly excluded must have their objects removed.
                    if(!lastVisibilities.ExcludedBaseObjectTypes.Contains(type)) {
                        removalTypes.Add(type);
                    }
                }

                // Types that are no longer excluded must have their objects put back.
                foreach(Type type in lastVisibilities.ExcludedBaseObjectTypes) {
                    if(!viewVisibilities.ExcludedBaseObjectTypes.Contains(type)) {
                        additionTypes.Add(type);
                    }
                }

                // Next process sub types. If the change results in the removal of a base type, we do NOT want to put
                // that type in additionTypes in some cirmumstances or we would probably end up doing a changelevel on 
                // that object rather than complete removal.

                VisibilitySubType lastSubType;
                // Collects types whose sub type flags were added, dropped or changed; these are
                // removed and put back again.
                TypeList unchangedTypeList = new TypeList(1);    

                foreach(VisibilitySubType subType in viewVisibilities.ExcludedSubTypes) {
                    //
                    // If lastVisibilities does not contain a subtype on this type, then a change at the 
                    // base level has occurred and we have nothing to do here as the whole object will be removed and added back.
                    lastSubType = lastVisibilities.ExcludedSubTypes.GetVisibilitySubType(subType.BaseObjectType);
                    // A sub type that is new, or whose flags changed, is added to the list.
                    if(lastSubType == null || !lastSubType.HasEqualFlags(subType)) {
                        unchangedTypeList.Add(subType.BaseObjectType);
                    }
                }

                foreach(VisibilitySubType subType in lastVisibilities.ExcludedSubTypes) {
                    VisibilitySubType newSubType = viewVisibilities.ExcludedSubTypes.GetVisibilitySubType(subType.BaseObjectType);
                    // A sub type that was dropped, or whose flags changed, is added unless the
                    // first loop already listed it.
                    if(newSubType == null || (!newSubType.HasEqualFlags(subType) && !unchangedTypeList.Contains(subType.BaseObjectType))) {
                        unchangedTypeList.Add(subType.BaseObjectType);
                    }
                }

                // Add in the loop above the candidates for redo'ing both changelevels.
                removalTypes.AddRange(unchangedTypeList);
                // The changed sub types go into both lists, so their objects are removed and then
                // inserted again with the new flags.
                additionTypes.AddRange(unchangedTypeList);

                //
                //  Now go on and remove/insert all the objects from/in this(the current) view.
                // 
                if (removalTypes.Count > 0 || additionTypes.Count > 0) {
                    // Nothing is walked when no type changed, so a change that only affects foils
                    // costs one pass over the foil lists.
                    BGroup group = this.document.DocumentGroup;
                    foreach(BaseObject baseObject in group.BaseObjectList) {
                        // Text labels are removed first and inserted last, in every pass, so they
                        // are drawn again on top of the changed objects.
                        this.RemoveTypes(textLabelTypes, baseObject);
                        this.RemoveTypes(removalTypes, baseObject);
                        this.UpdateTypes(unchangedTypeList, baseObject);
                        this.InsertTypes(additionTypes, baseObject);
                        this.InsertTypes(textLabelTypes, baseObject);
                    }
                }
            }
			else {
				// Without both visibility sets there is no difference to work out, so every object
				// is rebuilt.
				RemoveAllObjects(true);
				InsertAllObjects();
			}
			if(viewVisibilities != null) {
				// The clone becomes the reference for the next call, so later changes to the
				// settings are compared against this state.
				lastVisibilities = (Visibility)viewVisibilities.Clone();
			}
			if(prevEnabled) {
				Enable(true);
			}

            //
            // Raise the document level event for changed visibility.
            DocumentManager docManager = Application.DocManager as DocumentManager;
            if(docManager != null) {
                // Raised even when nothing changed, and it passes the first view, which is null
                // when no view map is attached.
                docManager.OnViewVisibilityChanged(new ViewEventArgs(this.View));
            }
        }



        //end AdjustVisibility

        /// <summary>
        /// Checks the visibility of a baseObject.
        /// </summary>
        /// <param name="baseObject">BaseObject to check.</param>
        /// <returns>True if object is visible, False if it is not.</returns>
        public virtual bool IsObjectVisible(BaseObject baseObject) {
            if(baseObject is BFoil) {
                if(baseObject is BView) {
                    BView view = baseObject as BView;
                    // A view object decides for itself whether it is visible in this manager.
                    return view.IsVisibleIn(this);
                } else if(baseObject is BFoilInternal) {  // interior parts of foil
                    // Inner parts of a foil are always shown; their visibility follows the foil
                    // that holds them.
                    return true;
                } else {
                    return ViewVisibilities.IsObjectVisible(baseObject);
                }
            }

            return ViewVisibilities.IsObjectVisible(baseObject);
        }//end IsObjectVisible

        /// <summary>
        /// Returns a collection of the foils that the user should be allowed to select.
        /// </summary>
        /// <returns>A BaseObjectCollList containing selectable foils.</returns>
        /// <remarks>By default, this method asks the document for its selectable foils.
        /// Inheriting classes may override this to change behaviour as needed.</remarks>
        public virtual BaseObjectCollList GetSelectableFoils() {
            return this.document.GetSelectableFoils();
        }//end GetSelectableFoils

        /// <summary>
        /// Removes view map from collection and automatically removes any doc views that depended on this.
        /// </summary>
        /// <param name="viewMap">Frame to remove</param>
		public new virtual void Remove(IViewMap viewMap) {
			base.Remove(viewMap);
			// When the last view map goes, the manager takes itself out of the document.
			if (Count==0) {
                document.RemoveViewMan(this);
            }
        }

        /// <summary>
        /// This method updates all views attached to this collection.
        /// </summary>
        /// <param name="reason">A ViewUpdateReason holding  
        /// the update reason.</param>
        /// <param name="viewMap">A IViewMap holding  
        /// the ViewMap which need updated.</param>
        public virtual void UpdateAllViews(ViewUpdateReason reason, IViewMap viewMap) {
            foreach(IViewMap viewMapInList in this) {
                viewMapInList.UpdateView(reason, viewMap);
            }
        }

        /// <summary>
        /// This method finds all objects currently in the cache, and attempts to insert their cache representations into the view manager's views.
        /// </summary>
        public virtual void InsertAllObjects() {
            BGroup group = document.DocumentGroup;
            foreach(BaseObject baseObject in group.BaseObjectList) {
                InsertRepresentation(baseObject);
            }//NEXT
        }//END InsertAllObjects

        /// <summary>
		/// This method finds all objects currently in the cache, and attempts to 
		/// remove their cache representations from the view manager's views.
		/// </summary>
		public virtual void RemoveAllObjects(bool updateOnly) {
			BGroup group = document.DocumentGroup;
			foreach(BaseObject baseObject in group.BaseObjectList) {
                // Passes updateOnly through to each object.
                baseObject.RemoveRepresentation(this, updateOnly);
			}//NEXT
		}//END RemoveAllObjects

        /// <summary>
        /// Changes the drawing priority for a given item.
        /// </summary>
        /// <param name="baseObject">The baseObject to change.</param>
        /// <param name="priority">The new priority.</param>
        public virtual void ChangeBaseObjectDrawingPriority(BaseObject baseObject, int priority) {
        }//end ChangeBaseObjectDrawingPriority 

        /// <summary>
        /// Freezes out all updates.
        /// </summary>
        /// <returns>Returns true when freeze toggle caused a change of the state.</returns>
        public bool Freeze() {
            // Freezing twice raises the change only once; the result says whether the state
            // changed.
            if(!this.isFrozen) {
                this.isFrozen = true;
                this.FrozenStateChanged(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Un Freezes out all updates.
        /// </summary>
        /// <returns>Returns true when un-freeze toggle caused a change of the state.</returns>
        public bool UnFreeze() {
            if(this.isFrozen) {
                this.isFrozen = false;
                this.FrozenStateChanged(false);
                return true;
            }
            return false;
        }

        //	*****************************************************************************

        /// <summary>
        /// Adds the fields associated with this
        /// instance to the SerializationInfo for
        /// persistance (serialization) sake.
        /// </summary>
        /// <param name="info">Serialization Info Structure</param>
        /// <param name="context">Streaming Context</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Saving always writes the current version, so the loader reads every field written
			// here.
			ViewManVersion = CurrentVersion;

			info.AddValue("ViewManGuid", viewManGuid);
			info.AddValue("ViewVisibilities", viewVisibilities);
			info.AddValue("ViewManFlags", viewManFlags);
			info.AddValue("ViewManVersion", viewManVersion);
            info.AddValue("ViewManKey", viewManKey);
        }
        //	*****************************************************************************

        public virtual void OnDeserializationFinished() {
            this.viewVisibilities.OnDeserializationFinished(this.ViewManDoc);
            // Taken after the foils are resolved against the document, so the first
            // AdjustVisibility compares with the loaded state.
            this.lastVisibilities = (Visibility)this.viewVisibilities.Clone();
        }

        public virtual void OnDeserialization(object sender) {
        }

        //  *****************************************************************************

        //
        //  PROTECTED METHODS
        //
        protected virtual void FrozenStateChanged(bool toFrozen) {}

        //
        //  PRIVATE METHODS
        //
        private void RemoveTypes(TypeList removalTypeList, BaseObject bo) {
            // A null object or a null list does nothing.
            if(bo == null || removalTypeList == null) return;

            BFoil foil = bo as BFoil;
            if(foil != null) {
                // A foil is never matched itself; only its children are checked, recursively.
                foreach(BaseObject boFoil in foil.BaseObjectList) {
                    RemoveTypes(removalTypeList, boFoil);
                }
            } else {
                Type sysType = bo.GetType();
                // Matches the exact runtime type; derived types are matched only when they are
                // listed themselves.
                if(removalTypeList.Contains(sysType)) {
                    bo.RemoveRepresentation(this, true);
                }
            }
        }

        private void UpdateTypes(TypeList unchangedTypeList, BaseObject bo) {
            // Objects that are hidden are skipped, and so are all the children of a hidden foil.
            if(bo == null || unchangedTypeList == null || !this.IsObjectVisible(bo)) return;

            BFoil foil = bo as BFoil;
            if(foil != null) {
                foreach(BaseObject boFoil in foil.BaseObjectList) {
                    this.UpdateTypes(unchangedTypeList, boFoil);
                }
            } else {
                Type sysType = bo.GetType();
                if(unchangedTypeList.Contains(sysType)) {
                    bo.UpdateRepresentation(this);
                }
            }
        }

        private void InsertTypes(TypeList AddTypeList, BaseObject bo) {
            // A hidden foil keeps all its children out of the view, even children of a type that
            // was just re-enabled.
            if(bo == null || AddTypeList == null || !this.IsObjectVisible(bo)) return;

            BFoil foil = bo as BFoil;
            if(foil != null) {
                foreach(BaseObject boFoil in foil.BaseObjectList) {
                    this.InsertTypes(AddTypeList, boFoil);
                }
            } else {
                Type sysType = bo.GetType();
                if(AddTypeList.Contains(sysType)) {
                    this.InsertRepresentation(bo);
                }
            }
        }

        /// <summary>
        /// Creates the list of text label child types that are removed and re-inserted when visibility changes.
        /// </summary>
        /// <returns>The list of text label child types.</returns>
        private static TypeList CreateTextLabelTypes() {
            // Room for two entries; only the two text child types are listed.
            TypeList types = new TypeList(2);
            types.Add(typeof(BChildText));
            types.Add(typeof(BChildTextLabel));

            return types;
        }

        //
        //  STATIC FIELDS
        //
        private static readonly TypeList textLabelTypes = CreateTextLabelTypes(); // Remove text label children.

        /// <summary>
        /// Sets default ViewManEnableToggle behaviour.
        /// </summary>
        public static readonly ViewManEnableToggleFlags DefaultViewManUpdateFlags = ViewManEnableToggleFlags.WaitCursor | ViewManEnableToggleFlags.AccumulateUpdates;

        /// <summary>
        /// This method removes the visibility exclusion of this foil.
        /// </summary>
        /// <param name="foil">BFoil to remove the visibility for.</param>
        public virtual void VisibilityFoilRemoved(BFoil foil) {
            // Only removes the exclusion; the view is not rebuilt until AdjustVisibility runs.
            if(foil != null && this.viewVisibilities != null) {
                if(this.viewVisibilities.ExcludedFoils.Contains(foil)) {
                    this.viewVisibilities.ExcludedFoils.Remove(foil);
                }
            }
        }

        /// <summary>
        /// Creates a view map from a given view.
        /// </summary>
        /// <param name="view">The view to base the map on.</param>
        /// <returns>A IViewMap.</returns>
        public abstract IViewMap CreateViewMap(IView view);

        public abstract void RemoveBaseObject(BaseObject baseObject, bool updateOnly);
        public abstract void InsertRepresentation(BaseObject baseObject);
        public abstract void SelectObject(BaseObject baseObject);
        public abstract void DeselectObject(BaseObject baseObject);
        /// <summary>
        /// Returns whether updates were on before the call, so the caller restores only what it
        /// turned off.
        /// </summary>
        public abstract bool Disable(bool accumulateUpdates);
        public abstract void Enable(bool immediateUpdate);

        public new abstract object Clone();

        /// <summary>
        /// The view maps this manager draws into (the manager is their list).
        /// </summary>
        public ViewMapCollList ViewMaps {
            get { return this; }
        }
    }//end class ViewMan
}
