/*
 * Holds the target side of the assign-properties wizard: where to look for targets, the foil
 * selection, optional options data created by the source object, and the list of collected
 * targets. CollectTargetObjects finds the ChooseSourcePropsData among the dialog data objects to
 * learn the source object. It then gathers objects whose type equals or derives from the source's
 * type, removes the source, and redirects fellow and child objects to their parents. If the source
 * implements IChooseTargetOptionsProvider, it creates the options data and also filters the final
 * list.
 */
namespace Brivelin.CyCore.Editing.AssignProperties
{
	using System;
	using System.Collections.Generic;

	using Brivelin.CyCore.Collections;
	using Brivelin.CyGUI.Base;
	using Brivelin.PrilaZo;

	public class ChooseTargetData : CyDialogData, ICyWizardPageProvider
	{
		#region ChooseTargetType Enumeration
		public enum ChooseTargetType
		{
			ActiveFoil,
			AllFoils,
			ChosenFoils,
			SelectObjects
		} 
		#endregion

		#region Private Data Members
		private ChooseTargetType targetType;
		private FoilSelectionList foilSelection;
		private BaseObjectCollList collAssignTargets;
		/// <summary>
		/// Set only in the constructors; null when the source object does not provide options.
		/// </summary>
		private readonly CyDialogData optionsData;
		private bool propsAssigned;
		private bool utilizeAvailableTargetObjects;
		#endregion

		#region Public ChooseTargetData(sourceObject)
		public ChooseTargetData(IBaseObject sourceObject)
		{
			this.targetType = ChooseTargetType.ActiveFoil;
			if (sourceObject != null && sourceObject.Document != null)
			{
				this.foilSelection = sourceObject.Document.GetFoilSelectionList(true);
			}
			else
			{
				this.foilSelection = new FoilSelectionList();
			}
			this.collAssignTargets = new BaseObjectCollList();

			IChooseTargetOptionsProvider opsProvider = sourceObject as IChooseTargetOptionsProvider;
			if (opsProvider != null)
			{
				this.optionsData = opsProvider.CreateOptionsData();
			}
		}
		#endregion

		#region Public ChooseTargetData(source)
		public ChooseTargetData(ChooseTargetData source)
			: base(source)
		{
			this.targetType = source.targetType;
			this.foilSelection = new FoilSelectionList(source.foilSelection);
			this.collAssignTargets = (source.collAssignTargets.Clone() as BaseObjectCollList);
			// The options data is cloned, so the copy's options do not share state with the
			// source's.
			this.optionsData = (source.optionsData != null ? (CyDialogData)source.optionsData.Clone() : null);
			this.propsAssigned = source.propsAssigned;
			this.utilizeAvailableTargetObjects = source.utilizeAvailableTargetObjects;
		}
		#endregion

		#region ICyWizardPageProvider Members
		public bool AddWizardPages(CyWizardPageArgs args)
		{
			if (args == null)
			{
				return false;
			}
			ChooseTargetPage page = new ChooseTargetPage();
			page.SetDataReference(this);
			args.WizardDialog.AddWizardPage(page);
			return true;
		} 
		#endregion

		#region Public Properties
		public ChooseTargetType TargetType
		{
			get
			{
				return this.targetType;
			}
			set
			{
				this.targetType = value;
			}
		}
		public FoilSelectionList FoilSelection
		{
			get
			{
				return this.foilSelection;
			}
		}
		public BaseObjectCollList TargetObjects
		{
			get
			{
				return this.collAssignTargets;
			}
		}
		public CyDialogData OptionsData
		{
			get
			{
				return this.optionsData;
			}
		}
		#endregion

		#region Internal Properties
		internal ChooseSourcePropsData PropsData
		{
			get
			{
				return this.GetSourcePropsData();
			}
		}
		internal bool PropsAssigned
		{
			get { return this.propsAssigned; }
			set { this.propsAssigned = value; }
		}

		/// <summary>
		/// Set when the user left the wizard through "Select Objects": the targets are then
		/// picked on screen, and the wizard opens again afterwards.
		/// </summary>
		public bool UtilizeAvailableTargetObjects
		{
			get { return this.utilizeAvailableTargetObjects; }
			set { this.utilizeAvailableTargetObjects = value; }
		}
		#endregion

		#region Public Methods
		public bool CollectTargetObjects()
		{
			ChooseSourcePropsData props = this.GetSourcePropsData();
			// With no source props data or no source object there is nothing to match against, and
			// the target list is left as it was.
			if (props == null || props.SourceObject == null)
			{
				return false;
			}
			// Targets must have the source's runtime type or a subclass of it, so objects of a
			// base class of the source are not collected.
			Type type = props.SourceObject.GetType();

			// For SelectObjects no case matches, so the existing list is kept and only the
			// filtering below applies.
			switch (this.targetType)
			{
				case ChooseTargetType.ActiveFoil:
					this.collAssignTargets.Clear();
					BFoil activeFoil = Application.ActiveFoil;
					this.AddBaseObjectsFromFoil(activeFoil, type);
					break;
				case ChooseTargetType.AllFoils:
					this.collAssignTargets.Clear();
					Document doc = Application.ActiveDocument;
					if (doc != null)
					{
						// Foils that are not selectable are skipped unless they are BView
						// instances.
						foreach (BaseObject obj in doc.DocumentGroup.BaseObjectList)
						{
							BFoil foil = obj as BFoil;
							if (foil != null)
							{
								if (foil.IsSelectable || foil is BView)
								{
									this.AddBaseObjectsFromFoil(foil, type);
								}
							}
						}
					}
					break;
				case ChooseTargetType.ChosenFoils:
					this.collAssignTargets.Clear();
					for (int index = 0; index < this.foilSelection.Count; index++)
					{
						if (this.foilSelection.IsSelected(index))
						{
							this.AddBaseObjectsFromFoil(this.foilSelection.GetFoil(index), type);
						}
					}
					break;
				// ChooseTargetType.SelectObjects:
				// No operation necessary. Objects are selected with the cross-hair cursor.
			}

			// always remove the source object from the target object list
			if (this.collAssignTargets.Contains(props.SourceObject))
			{
				this.collAssignTargets.Remove(props.SourceObject);
			}

			// filter out/correct invalid target types:
			BaseObjectCollList lstDelete=null;

			// Entries are replaced in place and deletions are only queued in lstDelete, so the
			// indexes stay valid during the loop.
			for (int index = 0; index < this.collAssignTargets.Count; index++)
			{
				// return an fellowobject's fellowobjects' parent
				ICyDialogFellowObject fellowobject = this.collAssignTargets[index] as ICyDialogFellowObject;
				// Example: if a fellow object and its parent dialog object are both listed, the
				// fellow is queued for deletion; if only the fellow is listed and the parent's
				// type matches the source type, the entry is replaced by the parent.
				if (fellowobject != null && fellowobject.ParentDialogObject != null)
				{
					IBaseObject parentFellowObject = fellowobject.ParentDialogObject as IBaseObject;
					if (parentFellowObject == null)
					{
						// A parent dialog object that is not an IBaseObject ends the processing of
						// this entry, so the child check below is skipped too.
						continue;
					}
					if (this.collAssignTargets.Contains(parentFellowObject))
					{
						if (lstDelete == null)
						{
							lstDelete = new BaseObjectCollList();
						}
						lstDelete.Add(fellowobject as IBaseObject);
					}
					else
					{
						Type fellowObjectType = parentFellowObject.GetType();
						if (fellowObjectType.Equals(type) || fellowObjectType.IsSubclassOf(type))
						{
							this.collAssignTargets[index] = parentFellowObject;
						}
					}
				}

				// Reads the entry again because the fellow step may just have replaced it with its
				// parent.
				IChildObject child = this.collAssignTargets[index] as IChildObject;
				if (child != null && child.Parent != null)
				{
					Type childType = this.collAssignTargets[index].GetType();
					// InternalDict maps a child type to a parent type; only a parent of exactly
					// that type, not a subclass, redirects the child.
					if (Application.InternalDict.ContainsKey(childType))
					{
						Type parentType = Application.InternalDict[childType];
						IBaseObject parent = child.Parent;
						if (parent != null && parent.GetType() == parentType)
						{
							// the parent is also selected for assigning properties, so the assigning 
							// of properties is progressed through the parent object, not the child object.
							if (this.collAssignTargets.Contains(parent))
							{
								if (lstDelete == null)
								{
									lstDelete = new BaseObjectCollList();
								}
								lstDelete.Add(child);
							}
							else
							{
								// Example: for two children of one unlisted parent, the first
								// entry becomes the parent, and the second then finds the parent
								// listed and is queued for deletion, so one parent entry remains.
								this.collAssignTargets[index] = parent;
							}
						}
					}
				}
			}
			if (lstDelete != null)
			{
				foreach (IBaseObject obj in lstDelete)
				{
					this.collAssignTargets.Remove(obj);
				}
			}

			IChooseTargetOptionsProvider provider = props.SourceObject as IChooseTargetOptionsProvider;
			if (provider != null)
			{
				// The provider may reduce the list further according to the current options data.
				provider.FilterTargetObjects(this.collAssignTargets, this.optionsData);
			}

			// True only when at least one target remains after all filtering.
			return this.collAssignTargets.Count > 0;
		} 
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (Object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			if (Object.ReferenceEquals(destination, this))
			{
				return;
			}

			ChooseTargetData target = destination as ChooseTargetData;
			if(target == null)
			{
				throw new BaseArgumentException("Parameter has not type 'ChooseTargetData'.", "destination");
			}

			target.targetType = this.targetType;
			target.foilSelection = new FoilSelectionList(this.foilSelection);
			target.collAssignTargets = (this.collAssignTargets.Clone() as BaseObjectCollList);
			// optionsData is readonly, so values are copied into the target's existing instance;
			// when either side has no options data, the target's options stay unchanged.
			if (this.optionsData != null && target.optionsData != null)
			{
				target.optionsData.CopyValuesFrom(this.optionsData);
			}
			target.propsAssigned = this.propsAssigned;
			target.utilizeAvailableTargetObjects = this.utilizeAvailableTargetObjects;
		}
		/// <summary>
		/// Creates an identical copy of this instance.
		/// </summary>
		/// <returns>The new copy.</returns>		
		public override object Clone()
		{
			return new ChooseTargetData(this);
		} 
		#endregion

		#region Private Methods
		/// <summary>
		/// Returns the first ChooseSourcePropsData found, or null when there is none or
		/// DialogDataObjects is null.
		/// </summary>
		private ChooseSourcePropsData GetSourcePropsData()
		{
			if (this.DialogDataObjects != null)
			{
				foreach (object obj in this.DialogDataObjects)
				{
					if (obj is ChooseSourcePropsData)
					{
						return obj as ChooseSourcePropsData;
					}
				}
			}
			return null;
		}
		private void AddBaseObjectsFromFoil(BFoil activeFoil, Type type)
		{
			if (activeFoil != null)
			{
				foreach (IBaseObject obj in activeFoil.BaseObjectList)
				{
					Type objType = obj.GetType();
					// The same exact-or-subclass test that CollectTargetObjects uses for parents
					// of fellow objects.
					if (objType.Equals(type) || objType.IsSubclassOf(type))
					{
						this.collAssignTargets.Add(obj);
					}
				}
			}
		} 
		#endregion
	}
}
