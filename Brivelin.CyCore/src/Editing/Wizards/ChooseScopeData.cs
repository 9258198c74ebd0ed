/*
 * Holds one wizard page's choice of scope: the active foil, all foils, or the chosen foils. It
 * also keeps the document, a foil selection list and the objects found in that scope.
 * CollectResultingObjects finds the ChooseTypeData in the same dialog data collection and builds
 * an ObjectTypeFilter from its object types. It then walks the foils of the chosen scope, gathers
 * the matching objects, and replaces or drops dialog fellow objects whose parent dialog object is
 * also listed. Copies get a new foil selection list and a cloned result list but share the
 * document, and AddWizardPages binds a new ChooseScopePage to this instance.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Editing.Wizards
{
	/// <summary>
	/// Dialog data class that provides the dialog with all required data.
	/// This class represents the data of the dialog page
	/// that allows to choose the scope of foils to be filtered.
	/// </summary>
	public class ChooseScopeData : CyDialogData, ICyWizardPageProvider
	{
		#region private member variables

		private Document m_document;
		private ChooseScopeType m_scopeType;
		private FoilSelectionList m_foilSelection;
		private BaseObjectCollList m_resultingObjects;

		#endregion

		#region constructors

		public ChooseScopeData(Document doc)
		{
			m_document = doc;
			// ActiveFoil is the starting scope; the numeric value 0 is also the first option item
			// on ChooseScopePage.
			m_scopeType = ChooseScopeType.ActiveFoil;
			// Without a document an empty FoilSelectionList is used, so the ChosenFoils scope
			// collects nothing.
			if (doc != null)
				m_foilSelection = doc.GetFoilSelectionList(true);
			else
				m_foilSelection = new FoilSelectionList();
			m_resultingObjects = new BaseObjectCollList();
		}

		public ChooseScopeData(ChooseScopeData source)
			: base(source)
		{
			m_document = source.m_document;
			m_scopeType = source.m_scopeType;
			m_foilSelection = new FoilSelectionList(source.m_foilSelection);
			m_resultingObjects = source.m_resultingObjects.Clone() as BaseObjectCollList;
		}

		#endregion

		#region public properties

		public Document Document
		{
			get { return m_document; }
		}

		public ChooseScopeType ScopeType
		{
			get { return m_scopeType; }
			set { m_scopeType = value; }
		}

		public FoilSelectionList FoilSelection
		{
			get { return m_foilSelection; }
		}

		public BaseObjectCollList ResultingObjects
		{
			get { return m_resultingObjects; }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Returns true only if at least one object is left after collecting and the fellow-object
		/// pass. When no ChooseTypeData is present it returns false and leaves the list empty.
		/// ChooseScopePage treats false as a reason to warn and mark the data as not validated.
		/// </summary>
		public bool CollectResultingObjects()
		{
			// reset all previously generated settings
			m_resultingObjects.Clear();

			// retrieve the 'type' dialog data object in the dialog data collection
			ChooseTypeData data = FindChooseTypeData();
			// There is no type filter without the type page's data, so nothing is collected.
			if (data == null)
				return false;

			// query the selected applicabilities from the ChooseTypeData
			ObjectTypeFilter filter = new ObjectTypeFilter(data.ObjectTypes);

			switch (m_scopeType)
			{
				case ChooseScopeType.AllFoils:
					{
						m_resultingObjects.Clear();
						if (m_document != null)
						{
							foreach (BaseObject bo in m_document.DocumentGroup.BaseObjectList)
							{
								BFoil foil = bo as BFoil;
								if (foil != null)
								{
									// Foils that are not selectable are skipped unless they are
									// BView instances.
									if (foil.IsSelectable || foil is BView)
									{
										AddContainedObjects(foil, filter, m_resultingObjects);
									}
								}
							}
						}
					}
					break;
				case ChooseScopeType.ChosenFoils:
					{
						m_resultingObjects.Clear();
						for (int i = 0; i < m_foilSelection.Count; i++)
						{
							// Only entries marked as selected in the foil selection list take
							// part.
							if (m_foilSelection.IsSelected(i))
							{
								AddContainedObjects(m_foilSelection.GetFoil(i), filter, m_resultingObjects);
							}
						}
					}
					break;
				case ChooseScopeType.ActiveFoil:
				// Any unknown enum value falls back to the active foil of the application.
				default:
					{
						m_resultingObjects.Clear();
						BFoil foil = Application.ActiveFoil;
						AddContainedObjects(foil, filter, m_resultingObjects);
					}
					break;
			}

			// exclude foil dialog objects if foil is in applicability list
			BaseObjectCollList removeObjects = null;
			// For each fellow object whose parent dialog object is an IBaseObject, there are two
			// cases. If the parent is already listed, the fellow is marked for removal; otherwise
			// the fellow is replaced in place by its parent. Example: [d1, d2] with a shared
			// unlisted parent P. At i=0, d1 becomes P; at i=1, P is now contained, so d2 is
			// marked. The result is [P].
			for (int i = 0; i < m_resultingObjects.Count; i++)
			{
				ICyDialogFellowObject df = m_resultingObjects[i] as ICyDialogFellowObject;
				if (df != null)
				{
					if (df.ParentDialogObject != null)
					{
						IBaseObject foil = df.ParentDialogObject as IBaseObject;
						if (foil != null)
						{
							if (m_resultingObjects.Contains(foil))
							{
								if (removeObjects == null)
									removeObjects = new BaseObjectCollList();
								removeObjects.Add(df as IBaseObject);
							}
							else
							{
								m_resultingObjects[i] = foil;
							}
						}
					}
				}
			}
			// Removal is deferred to here so that indices stay valid while the loop above runs.
			if (removeObjects != null)
			{
				foreach (IBaseObject foil in removeObjects)
					m_resultingObjects.Remove(foil);
			}
			
			// has collection resulting objects?
			return (m_resultingObjects.Count > 0);
		}

		#endregion

		#region implementation of abstract CyDialogData

		/// <summary>
		/// Throws for a null destination or one that is not ChooseScopeData, and does nothing when
		/// copying onto itself. The document reference is shared, while the selection and result
		/// lists are rebuilt.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			// check arguments
			if (object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			// check references
			if (object.ReferenceEquals(destination, this))
				return;

			// check the parameter type
			ChooseScopeData typedDestination = destination as ChooseScopeData;
			if (typedDestination == null)
				throw new BaseArgumentException("Parameter has not type 'ChooseScopeData'.", "destination");

			// replace the previous and the new data
			typedDestination.m_document = m_document;
			typedDestination.m_scopeType = m_scopeType;
			typedDestination.m_foilSelection = new FoilSelectionList(m_foilSelection);
			typedDestination.m_resultingObjects = m_resultingObjects.Clone() as BaseObjectCollList;
		}

		#region ICyWizardPageProvider interface implementation

		/// <summary>
		/// Returns false without adding a page when args is null.
		/// </summary>
		public bool AddWizardPages(CyWizardPageArgs args)
		{
			if (args == null)
				return false;

			ChooseScopePage chooseScopePage = new ChooseScopePage();
			// Binding the page to this instance lets its UpdateDialogData read and write ScopeType
			// here.
			chooseScopePage.SetDataReference(this);
			args.WizardDialog.AddWizardPage(chooseScopePage);
			
			return true;
		}
		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			return new ChooseScopeData(this);
		}

		#endregion 

		#endregion

		#region private methods

		/// <summary>
		/// Returns the first ChooseTypeData among DialogDataObjects, or null when the collection is
		/// null or holds none.
		/// </summary>
		private ChooseTypeData FindChooseTypeData()
		{
			if (DialogDataObjects != null)
			{
				foreach (object dialogData in DialogDataObjects)
				{
					if (dialogData is ChooseTypeData)
						return dialogData as ChooseTypeData;
				}
			}

			return null;
		}

		/// <summary>
		/// Adds each object of the foil's list that passes the filter, or all of them when the
		/// filter is null. The cast throws InvalidCastException for any IBaseObject that is not a
		/// BaseObject.
		/// </summary>
		private static void AddContainedObjects(BFoil foil, ObjectTypeFilter filter, BaseObjectCollList destination)
		{
			foreach (IBaseObject iBaseObject in foil.BaseObjectList)
			{
				BaseObject baseObject = (BaseObject)iBaseObject;
				if (filter != null)
				{
					if (filter.Matches(baseObject))
					{
						destination.Add(baseObject);
					}
				}
				else
				{
					destination.Add(baseObject);
				}
			}
		}

		#endregion

		/// <summary>
		/// The values 0, 1 and 2 match the DataValue of the three option items on ChooseScopePage,
		/// which casts between int and this enum, so reordering the members changes what each
		/// option means.
		/// </summary>
		public enum ChooseScopeType
		{
			ActiveFoil,
			AllFoils,
			ChosenFoils
		}

		
	}
}
