using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Settings
{
	#region ViewVisibilitySettings class
	/// <summary>
	/// This class implements the CyDialogObject to create the visibility setting dialog.
	/// </summary>
	public class ViewVisibilitySettings : CyDialogObject
	{
		// class members
		private readonly ViewMan		viewManager;		// the view man
		/// <summary>
		/// Holds the foils in the order the two arrays below are indexed; FinalizeUpdate walks it
		/// again and relies on that same order.
		/// </summary>
		private readonly Collections.BaseObjectCollList			selectableFoils;		// the list of selectable foils
		private readonly ViewVisibleFoils				visibleFoils;		// the visible foil dialog data objects
		private readonly ViewVisibleCategories			visibleCategories;		// the visible categories dialog data objects
		/// <summary>
		/// Entries stay null for items that are not BFoil, so the array is only as full as the foil
		/// list is pure.
		/// </summary>
		private readonly string[]						foilNames;		// store the individual foil names
		/// <summary>
		/// Snapshot taken at construction; FinalizeUpdate compares the dialog result against it to
		/// decide whether anything changed.
		/// </summary>
		private readonly bool[]						foilVisibility;		// store the individual foils' visibility flags

		/// <summary>
		/// The class constructor.
		/// </summary>
		/// <param name="viewMan"></param>
		public ViewVisibilitySettings(ViewMan viewMan)
		{
			// input validation
			if (viewMan == null)
				throw new BaseArgumentNullException("viewMan");

			// store the view man object
			viewManager = viewMan;

			// get the visibility object
			Visibility visibility = viewMan.ViewVisibilities;
			if (visibility == null)
				throw new BaseNullReferenceException("ViewVisibilities");

			// query foil list
			selectableFoils = viewMan.GetSelectableFoils();

			// initialize foil dialog data
			foilNames = new string[selectableFoils.Count];
			// Both arrays match the foil list length, so index i in each refers to the i-th
			// selectable foil.
			foilVisibility = new bool[selectableFoils.Count];
			int index = 0;
			// The index advances for every entry, including non-foils, so positions keep lining up
			// with selectableFoils.
			foreach (IBaseObject obj in selectableFoils)
			{
				BaseObject bobj = obj as BaseObject;
				if (bobj as BFoil != null)
				{
					foilNames[index] = ((BFoil)bobj).NameExtended;
					// A foil counts as visible when it is absent from the excluded list.
					foilVisibility[index] = !visibility.ExcludedFoils.Contains(bobj);
				}
				index++;
			}

			// initialize visible categories dialog data
			System.Type type = null;
			// Type stays null for any view manager that is neither 2D nor 3D, and that null is
			// passed on to both dialog data objects.
			if (viewMan is ViewMan2D) type = typeof(BView2D);
			if (viewMan is ViewMan3D) type = typeof(BView3D);
			// The dialog data clones the excluded lists, so edits stay local until FinalizeUpdate
			// writes them back.
			visibleCategories = new ViewVisibleCategories(type, visibility.ExcludedBaseObjectTypes, visibility.ExcludedSubTypes);

			// initialize visible foils dialog data
			visibleFoils = new ViewVisibleFoils(type, (string[])foilNames.Clone(), (bool[])foilVisibility.Clone());

			// add dialog data objects
			dataObjects.Add(visibleCategories);
			// Dialog data holds clones of the snapshot arrays, so checking boxes in the dialog
			// never touches foilVisibility and the comparison in FinalizeUpdate stays meaningful.
			dataObjects.Add(visibleFoils);
		}

		/// <summary>
		/// Readonly property for access to the visible categories.
		/// </summary>
		public ViewVisibleCategories VisibleCategories { get { return visibleCategories; } }

		/// <summary>
		/// Readonly property for access to the visible foils.
		/// </summary>
		public ViewVisibleFoils VisibleFoils { get { return visibleFoils; } }

		/// <summary>
		/// Dialog event overwrite to setup the dlg title.
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			args.PageDialog.Text = ResourceHelper.GetString("strViewVisibilitySettingsDialog");
			// Automatic handling lets the page framework drive data and defaults events for the
			// registered data objects.
			args.PageDialog.DataEventHandling = PageEventHandlingType.Automatic;
			args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Automatic;
			return base.PreparePageDialog(args);
		}

		/// <summary>
		/// Dialog event overwrite to apply the visibility changes made by the user.
		/// </summary>
		/// <param name="initializeResult"></param>
		public override void FinalizeUpdate(bool initializeResult)
		{
			// invoke the base functionality
			base.FinalizeUpdate(initializeResult);


			//------------------------------
			// foil visibility
			// find out if any value has changed
			bool modifiedFoilVisibility = false;
			// Stops at the first difference; one changed flag is enough to rewrite the whole
			// excluded foil list.
			for (int i = 0; i < foilVisibility.Length; ++i)
			{
				if (foilVisibility[i] != visibleFoils.FoilVisible[i])
				{
					modifiedFoilVisibility = true;
					break;
				}
			}
			// if any value has changed we apply the modifications
			if (modifiedFoilVisibility == true)
			{
				// get the visibility object
				Visibility visibility = viewManager.ViewVisibilities;

				// adjust the visibility of the foils
				int index = 0;
				// Same iteration order as in the constructor, so FoilVisible[index] belongs to
				// this foil.
				foreach (IBaseObject obj in selectableFoils)
				{
					BaseObject bobj = obj as BaseObject;
					if (visibleFoils.FoilVisible[index] == true)
					{
						// remove foil from the excluded foils
						if (visibility.ExcludedFoils.Contains(bobj) == true) visibility.ExcludedFoils.Remove(bobj);
					}
					else
					{
						// add foil to the excluded foils (if not already added)
						if (visibility.ExcludedFoils.Contains(bobj) == false) visibility.ExcludedFoils.Add(bobj);
					}
					// Add and remove are guarded by Contains, so running this more than once never
					// duplicates or fails on an entry.
					index++;
				}
			}


			//------------------------------
			// visible categories
			// first we test if any modifications have occured
			bool modifiedVisibleCategories = false;
			// This is the live list owned by the visibility object, so clearing and refilling it
			// below changes the view directly.
			Collections.TypeList csPickerCategories = viewManager.ViewVisibilities.ExcludedBaseObjectTypes;
			// do we find equal number of categories
			if (csPickerCategories.Count != visibleCategories.ExcludedTypes.Count)
				modifiedVisibleCategories = true; // unequal number of catgories
			else
			{
				// loop through all categories and check for equal references
				for (int i = 0; i < visibleCategories.ExcludedTypes.Count; ++i)
				{
					// Order-sensitive comparison: the same types in a different order also count
					// as a change and trigger a rewrite.
					if (object.ReferenceEquals(csPickerCategories[i], visibleCategories.ExcludedTypes[i]) == false)
					{
						modifiedVisibleCategories = true;
						break;
					}
				}
			}
			// if any modification was found we apply the changes
			if (modifiedVisibleCategories == true)
			{
				// remove all categories
				csPickerCategories.Clear();
				// add new categories from excluded categories list
				foreach (System.Type type in visibleCategories.ExcludedTypes)
					csPickerCategories.Add(type);
			}

			// second we check the exclude type list
			bool modifiedSubTypes = false;
			// Live sub type list; it is only replaced when the flag comparison reports a
			// difference.
			Collections.VisibilitySubTypeList currentExcludedSubTypes = viewManager.ViewVisibilities.ExcludedSubTypes;
			// do we find equal flags in the sub types
			if (currentExcludedSubTypes.HasEqualFlagsSet(visibleCategories.ExcludedSubTypes) == false)
				modifiedSubTypes = true;
			// if any modification was found we apply the changes
			if (modifiedSubTypes == true)
			{
				// remove all sub types
				currentExcludedSubTypes.Clear();
				// add new sub types from excluded sub types list
				foreach (VisibilitySubType subType in visibleCategories.ExcludedSubTypes)
					currentExcludedSubTypes.Add(subType);
			}

			// third we adjust the visibility if one of the above values has been modified
			if ((modifiedFoilVisibility == true) ||
				(modifiedVisibleCategories == true) ||
				(modifiedSubTypes == true))
				viewManager.AdjustVisibility();
		}
	}
	#endregion


	#region ViewVisibleCategories class
	/// <summary>
	/// Class used to wrap visible production type properties.
	/// </summary>
	public class ViewVisibleCategories : BaseProperties, ICyDialogPageProvider
	{
		// class members
		private readonly Collections.TypeList excludedTypeList;			//	the excluded type list
		/// <summary>
		/// Both lists are private clones, so the dialog can edit them freely without touching the
		/// view's own lists.
		/// </summary>
		private readonly Collections.VisibilitySubTypeList excludedSubTypeList;		// the list of excluded sub types

		/// <summary>
		/// The class constructor.
		/// </summary>
		/// <param name="baseObjectType"> </param>
		/// <param name="excludedTypes">the initial list of excluded types</param>
		public ViewVisibleCategories(System.Type baseObjectType, Collections.TypeList excludedTypes, Collections.VisibilitySubTypeList excludedSubTypes)
			: base(baseObjectType, 0)
		{
			// input validation
			if (excludedTypes == null)
				throw new BaseArgumentNullException("excludedTypes");
			if (excludedSubTypes == null)
				throw new BaseArgumentNullException("excludedSubTypes");

			// clone all
			excludedTypeList = (Collections.TypeList)excludedTypes.Clone();
			// Cloned so that cancelling the dialog leaves the caller's lists untouched.
			excludedSubTypeList = (Collections.VisibilitySubTypeList)excludedSubTypes.Clone();
		}

		/// <summary>
		/// The class copy-constructor.
		/// </summary>
		/// <param name="source"></param>
		public ViewVisibleCategories(ViewVisibleCategories source)
			: base(source)
		{
			excludedTypeList = (Collections.TypeList)source.excludedTypeList.Clone();
			// Each copy gets its own lists; sharing them would let one dialog instance change
			// another.
			excludedSubTypeList = (Collections.VisibilitySubTypeList)source.excludedSubTypeList.Clone();
		}

		/// <summary>
		/// Readonly property to access the excluded types.
		/// </summary>
		public Collections.TypeList ExcludedTypes { get { return excludedTypeList; } }

		/// <summary>
		/// Readonly property to access the excluded sub types.
		/// </summary>
		public Collections.VisibilitySubTypeList ExcludedSubTypes { get { return excludedSubTypeList; } }

		/// <summary>
		/// Does a instance  copy; helper for cloning.
		/// </summary>
		/// <param name="destination"></param>
		public override void CopyValuesTo(CyDialogData destination)
		{
			ViewVisibleCategories productionTypesDestination = destination as ViewVisibleCategories;
			if (productionTypesDestination != null)
			{
				// Clears and refills the destination's existing lists rather than replacing them,
				// because the fields are readonly.
				productionTypesDestination.excludedTypeList.Clear();
				productionTypesDestination.excludedTypeList.AddRange(excludedTypeList);
				productionTypesDestination.excludedSubTypeList.Clear();
				// Sub types are copied one by one, so the destination never shares flag objects
				// with this instance.
				foreach (VisibilitySubType subType in excludedSubTypeList)
					productionTypesDestination.excludedSubTypeList.Add(new VisibilitySubType(subType));
			}
		}

		/// <summary>
		/// Implementation of the interface for dialog page registration.
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			// input validation
			if (args == null) return false;

			// create the page
			ViewVisibleCategoriesPage viewVisibilityPage = new ViewVisibleCategoriesPage();
			// The page reads and writes this object through Data, so the reference has to be set
			// before the page is shown.
			viewVisibilityPage.SetDataReference(this);
			viewVisibilityPage.ListImage = ResourceHelper.LoadBitmap("imgVisibleCategories32");
			viewVisibilityPage.TreeImage = null;

			// add the page to the page container
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(viewVisibilityPage);
			else
				args.PageContainer.PageNodes.Add(viewVisibilityPage);

			return true;
		}

		/// <summary>
		/// Object duplication.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			return new ViewVisibleCategories(this);
		}
	}
	#endregion


	#region ViewVisibleCategoriesPage class
	/// <summary>
	/// Implentation of the visible production types page.
	/// </summary>
	public class ViewVisibleCategoriesPage : CyUserDialogPage
	{
		// private class members
		private System.ComponentModel.IContainer	components;		// item container
		// gui components
		private System.Windows.Forms.GroupBox grpVisibleCategories;
		private Controls.CategoriesTree	treeVisibleCategories;
		/// <summary>
		/// Starts as the full set of types; the excluded ones are removed during init so the tree
		/// sees only the visible ones.
		/// </summary>
		private readonly Collections.TypeList			checkedTypes;			// keeper for all categories that shall be excluded
		private readonly Collections.VisibilitySubTypeList		checkedSubTypes;		// keeper for all subtypes that shall be excluded

		/// <summary>
		/// The class constructor: every category and sub type starts checked.
		/// </summary>
		public ViewVisibleCategoriesPage()
		{
			InitializeComponent();
			checkedTypes = new Collections.TypeList();
			Brivelin.CyCore.Application.Categories.FillTypeList(checkedTypes);
			checkedSubTypes = Brivelin.CyCore.Application.Categories.CreateSubTypeList();
		}

		/// <summary>
		/// Default disposing logic.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Overwite of the dialog page event to perform data initialization.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// get the dialog data
			ViewVisibleCategories viewVisibleCategories = Data as ViewVisibleCategories;
			if (viewVisibleCategories != null)
			{
				// Batches the tree changes so the control is redrawn once; the finally block
				// always ends the update.
				treeVisibleCategories.BeginTreeUpdate();
				try
				{
					// find all entries to be listed
					foreach (System.Type excludedType in viewVisibleCategories.ExcludedTypes)
						checkedTypes.Remove(excludedType);
					// pass list to the gui control
					treeVisibleCategories.CheckedTypes = checkedTypes;
					// find all check reates to be modified
					foreach (VisibilitySubType subType in (List<VisibilitySubType>)viewVisibleCategories.ExcludedSubTypes)
					{
						// Excluded sub types store excluded flags, while the tree shows visible
						// ones, so a matching entry is copied and then inverted.
						VisibilitySubType cmp = checkedSubTypes.GetVisibilitySubType(subType.BaseObjectType);
						if (cmp != null)
						{
							// pass list to the gui control
							cmp.CopyFlagValuesFrom(subType);
							cmp.SelectionInvert();
						}
					}
					treeVisibleCategories.CheckedSubTypes = checkedSubTypes;
				}
				finally
				{
					treeVisibleCategories.EndTreeUpdate();
				}
			}
			// Base init runs after the tree has been filled.
			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// Overwite of the dialog page event to perform last changes to the data referenced by the current instance.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// input validation
			if (updatingDialogData == true) return UpdateDialogDataResult.None;
			// Guards against being re-entered while the data is already being updated.
			ViewVisibleCategories csi = Data as ViewVisibleCategories;
			if (csi == null) return UpdateDialogDataResult.Cancel;
			updatingDialogData = true;

			// perform update
			UpdateDialogDataResult result;
			if (updateDialogData == false)
			{
				result = UpdateDialogDataResult.Success;
			}
			else
			{
				//------------------------------------
				// compile table of excluded production types
				// first - take all then remove the checked!
				csi.ExcludedTypes.Clear();
				// The excluded types are rebuilt as all known categories minus the checked ones,
				// so a category left unchecked ends up excluded.
				Brivelin.CyCore.Application.Categories.FillTypeList(csi.ExcludedTypes);
				foreach (System.Type type in treeVisibleCategories.CheckedTypes)
					csi.ExcludedTypes.Remove(type);

				//------------------------------------
				// compile table of excluded subtypes
				// first - remove all existing entries
				csi.ExcludedSubTypes.Clear();
				// Checked sub types hold visible flags; only those with at least one unchecked
				// flag are stored, inverted, as exclusions.
				foreach (VisibilitySubType subType in (List<VisibilitySubType>)treeVisibleCategories.CheckedSubTypes)
				{
					// take only sub types that have at least one unchecked flag
					if (subType.HasUncheckedFlags == true)
					{
						// take the current subtype and invert the selection
						VisibilitySubType cpy = new VisibilitySubType(subType.BaseObjectType, subType.Flags.Length);
						cpy.CopyFlagValuesFrom(subType);
						// After inversion the stored flags mark what is hidden, for example
						// visible {1,0,1} becomes excluded {0,1,0}.
						cpy.SelectionInvert();
						// and apply it to the data list
						csi.ExcludedSubTypes.Add(cpy);
					}
				}

				// finalize
				result = UpdateDialogDataResult.UseDialogValue;
			}

			// finalize
			updatingDialogData = false;
			return result;
		}


		/// <summary>
		///  Note: this function comes from Microsoft Windows Forms! This is the initialization of the visible categories page.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewVisibleCategoriesPage));
            this.grpVisibleCategories = new System.Windows.Forms.GroupBox();
            this.treeVisibleCategories = new CyCore.Controls.CategoriesTree();
            this.grpVisibleCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpVisibleCategories
            // 
            this.grpVisibleCategories.Controls.Add(this.treeVisibleCategories);
            resources.ApplyResources(this.grpVisibleCategories, "grpVisibleCategories");
            this.grpVisibleCategories.Name = "grpVisibleCategories";
            this.grpVisibleCategories.TabStop = false;
            // 
            // treeVisibleCategories
            // 
            this.treeVisibleCategories.ExtendedCheckBoxes = true;
            resources.ApplyResources(this.treeVisibleCategories, "treeVisibleCategories");
            this.treeVisibleCategories.Name = "treeVisibleCategories";
            this.treeVisibleCategories.CheckedTypesChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.treeVisibleCategories.ShowVisibilitySubTypes = true;
            // 
            // ViewVisibleCategoriesPage
            // 
            this.Controls.Add(this.grpVisibleCategories);
            this.Name = "ViewVisibleCategoriesPage";
            resources.ApplyResources(this, "$this");
            this.grpVisibleCategories.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
		}
	}
	#endregion


	#region ViewVisibilityFilteredFoils
	/// <summary>
	/// Class used to wrap visible foil SET properties.
	/// </summary>
	public class ViewVisibleFoils : BaseProperties, ICyDialogPageProvider
	{
		// class members
		private readonly string[]					foilNames;		// keep the foil ID references
		/// <summary>
		/// Parallel to foilNames: index i gives the visibility of foil i.
		/// </summary>
		private readonly bool[]						foilVisibility;		// keep the foil visibility

		/// <summary>
		/// The class constructor.
		/// </summary>
		public ViewVisibleFoils(System.Type baseObjectType, string[] indexedFoilName, bool[] indexedFoilVisible)
			: base(baseObjectType, 0)
		{
			// input validation
			if (indexedFoilName == null) throw new BaseArgumentNullException();
			if (indexedFoilVisible == null) throw new BaseArgumentNullException();
			// Names and flags are indexed together, so a length mismatch is rejected here instead
			// of failing later in the page.
			if (indexedFoilName.Length != indexedFoilVisible.Length) throw new BaseInvalidOperationException("indexedFoilName <--> indexedFoilVisible; array length missmatch");

			// copy array references
			foilNames = indexedFoilName;
			// These are the arrays the caller passed in, not copies; the caller hands over clones
			// so its own arrays are not changed.
			foilVisibility = indexedFoilVisible;
		}

		/// <summary>
		/// The class copy-constructor.
		/// </summary>
		/// <param name="source"></param>
		public ViewVisibleFoils(ViewVisibleFoils source)
			: base(source)
		{
			// Names are never edited, so sharing them is enough; the visibility flags get their
			// own copy.
			foilNames = source.foilNames;
			foilVisibility = new bool[source.foilVisibility.Length];
			source.foilVisibility.CopyTo(foilVisibility, 0);
		}

		/// <summary>
		/// Access the foil names.
		/// </summary>
		public string[] FoilNames { get { return foilNames; } }

		/// <summary>
		/// Provides access to the foil visibility array.
		/// </summary>
		public bool[] FoilVisible { get { return foilVisibility; } }

		/// <summary>
		/// Does a instance  copy; helper for cloning.
		/// </summary>
		/// <param name="destination"></param>
		public override void CopyValuesTo(CyDialogData destination)
		{
			ViewVisibleFoils fVisDestination = destination as ViewVisibleFoils;
			if (fVisDestination != null)
			{
				// Copies into the destination's array, which must be at least as long as this one;
				// CopyTo throws otherwise.
				foilVisibility.CopyTo(fVisDestination.foilVisibility, 0);
			}
		}

		/// <summary>
		/// Implementation of the interface for dialog page registration.
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			// input validation
			if (args == null) return false;

			// create the page
			ViewVisibleFoilsPage viewPage = new ViewVisibleFoilsPage();
			viewPage.SetDataReference(this);
			viewPage.ListImage = ResourceHelper.LoadBitmap("imgVisibleFoils32");
			viewPage.TreeImage = null;

			// add the page to the page container
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(viewPage);
			else
				args.PageContainer.PageNodes.Add(viewPage);

			return true;
		}

		/// <summary>
		/// Object duplication.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			return new ViewVisibleFoils(this);
		}
	}
	#endregion


	#region ViewVisibilityFilteredFoilsPage
	/// <summary>
	/// Implentation of the visibility page.
	/// </summary>
	public class ViewVisibleFoilsPage : CyUserDialogPage
	{
        // private class members
        private System.ComponentModel.IContainer components;		// item container
        // gui components
        private Infragistics.Win.Misc.UltraGroupBox grpVisibleFoils;
        private Infragistics.Win.Misc.UltraButton btnSelectNothing;
        private Infragistics.Win.Misc.UltraButton btnInvertSelection;
        private System.Windows.Forms.CheckedListBox lbVisibleFoils;
        private Infragistics.Win.Misc.UltraButton btnSelectAll;
        


		/// <summary>
		/// Set while the code itself changes check states, so the ItemCheck handler ignores those
		/// changes.
		/// </summary>
		private bool						updatingSelection;

		/// <summary>
		/// The class constructor.
		/// </summary>
		public ViewVisibleFoilsPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Default disposing logic.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Dialog callback to update the internal dialog data.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="e"></param>
		private void btn_SelectAllClick(object parent, EventArgs e)
		{
			// invoke logic
			updatingSelection = true;
			// The handler ignores these calls while the flag is set; a single change notice is
			// raised after the loop.
			for (int checkIndex = 0; checkIndex < lbVisibleFoils.Items.Count; ++checkIndex)
				lbVisibleFoils.SetItemChecked(checkIndex, true);
			updatingSelection = false;
			OnDialogPageChanged(this, null);
		}

		/// <summary>
		/// Dialog callback to update the internal dialog data.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="e"></param>
		private void btn_SelectNothingClick(object parent, EventArgs e)
		{
			// invoke logic
			updatingSelection = true;
			for (int checkIndex = 0; checkIndex < lbVisibleFoils.Items.Count; ++checkIndex)
				lbVisibleFoils.SetItemChecked(checkIndex, false);
			updatingSelection = false;
			OnDialogPageChanged(this, null);
		}


		/// <summary>
		/// Dialog callback to update the internal dialog data.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="e"></param>
		private void btn_InvertSelectionClick(object parent, EventArgs e)
		{
			// invoke logic
			updatingSelection = true;
			for (int checkIndex = 0; checkIndex < lbVisibleFoils.Items.Count; ++checkIndex)
			{
				if (lbVisibleFoils.GetItemChecked(checkIndex))
					lbVisibleFoils.SetItemChecked(checkIndex, false);
				else
					lbVisibleFoils.SetItemChecked(checkIndex, true);
			}
			updatingSelection = false;
			OnDialogPageChanged(this, null);
		}

		/// <summary>
		/// Dialog callback to update the internal dialog data.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="e"></param>
		private void lb_FoilItemCheckClick(object parent, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// skip if this function call was triggered by the program
			if (updatingSelection == true) return;
			// invoke logic
			updatingSelection = true;
			// ItemCheck fires before the new state is applied; setting it here again happens with
			// the flag raised so the handler is not re-entered.
			lbVisibleFoils.SetItemChecked(e.Index, (e.NewValue == System.Windows.Forms.CheckState.Checked));
			updatingSelection = false;
			OnDialogPageChanged(this, null);
		}

		/// <summary>
		/// Overwite of the dialog page event to perform data initialization and finalization.
		/// </summary>
		/// <param name="updateDialogData"></param>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// input validation
			if (updatingDialogData == true) return UpdateDialogDataResult.None;
			ViewVisibleFoils fVis = Data as ViewVisibleFoils;
			if (fVis == null) return UpdateDialogDataResult.Cancel;
			updatingDialogData = true;

			// perform update
			UpdateDialogDataResult result;
			if (updateDialogData == false)
			{
				// Filling the list raises ItemCheck for checked items; the flag keeps those from
				// being treated as user edits.
				updatingSelection = true;
				for (int i = 0; i < fVis.FoilNames.Length; ++i)
				{
					// Items are added in foil order, so list index i matches FoilVisible[i] when
					// the values are written back.
					lbVisibleFoils.Items.Add(fVis.FoilNames[i], fVis.FoilVisible[i]);
				}
				updatingSelection = false;
				// finalize
				result = UpdateDialogDataResult.Success;
			}
			else
			{
				// synchronize with data
				for (int i = 0; i < lbVisibleFoils.Items.Count; ++i)
				{
					// Writes into the data object's own array, which is a clone made in
					// ViewVisibilitySettings.
					fVis.FoilVisible[i] = lbVisibleFoils.GetItemChecked(i);
				}
				// finalize
				result = UpdateDialogDataResult.UseDialogValue;
			}

			// finalize
			updatingDialogData = false;
			return result;
		}


		

		#region Fehler beim Windows Forms-Designer

		/// <summary>
		///  Note: this function comes from Microsoft Windows Forms! This is the initialization of the visibility page.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewVisibleFoilsPage));
            this.grpVisibleFoils = new Infragistics.Win.Misc.UltraGroupBox();
            this.lbVisibleFoils = new System.Windows.Forms.CheckedListBox();
            this.btnSelectNothing = new Infragistics.Win.Misc.UltraButton();
            this.btnInvertSelection = new Infragistics.Win.Misc.UltraButton();
            this.btnSelectAll = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpVisibleFoils)).BeginInit();
            this.grpVisibleFoils.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpVisibleFoils
            // 
            this.grpVisibleFoils.Controls.Add(this.lbVisibleFoils);
            this.grpVisibleFoils.Controls.Add(this.btnSelectNothing);
            this.grpVisibleFoils.Controls.Add(this.btnInvertSelection);
            this.grpVisibleFoils.Controls.Add(this.btnSelectAll);
            resources.ApplyResources(this.grpVisibleFoils, "grpVisibleFoils");
            this.grpVisibleFoils.Name = "grpVisibleFoils";
            // 
            // lbVisibleFoils
            // 
            this.lbVisibleFoils.CheckOnClick = true;
            resources.ApplyResources(this.lbVisibleFoils, "lbVisibleFoils");
            this.lbVisibleFoils.Name = "lbVisibleFoils";
            this.lbVisibleFoils.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lb_FoilItemCheckClick);
            // 
            // btnSelectNothing
            // 
            this.btnSelectNothing.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            resources.ApplyResources(this.btnSelectNothing, "btnSelectNothing");
            this.btnSelectNothing.Name = "btnSelectNothing";
            this.btnSelectNothing.Click += new System.EventHandler(this.btn_SelectNothingClick);
            // 
            // btnInvertSelection
            // 
            this.btnInvertSelection.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
            this.btnInvertSelection.Name = "btnInvertSelection";
            this.btnInvertSelection.Click += new System.EventHandler(this.btn_InvertSelectionClick);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Click += new System.EventHandler(this.btn_SelectAllClick);
            // 
            // ViewVisibleFoilsPage
            // 
            this.Controls.Add(this.grpVisibleFoils);
            this.Name = "ViewVisibleFoilsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpVisibleFoils)).EndInit();
            this.grpVisibleFoils.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion Fehler beim Windows Forms-Designer
	}
	#endregion
}
