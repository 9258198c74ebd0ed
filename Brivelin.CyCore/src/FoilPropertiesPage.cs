namespace Brivelin.CyCore
{
    #region Using directives

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Serialization;
    using Brivelin.PrilaZo.Attributes;

    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo2D;

    using Brivelin.CyCore.Collections;

    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Controls;
    
    #endregion

    /// <summary>
    /// Dialog page that edits the name and level of a foil.
    /// </summary>
    public class FoilPropertiesPage : CyUserDialogPage
	{
        #region Constructor/destructor

        public FoilPropertiesPage()
        {
            InitializeComponent();
            // An edit marks the data changed, so OK takes the page's values (see OnFinishingDialogPage).
            txtName.TextChanged += OnDialogPageChanging;
            numLevel.ValueChanged += OnDialogPageChanging;
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
		
			base.Dispose(disposing);
		}

        #endregion

        #region Private methods

        /// <summary>
        /// Updates <see cref="CyUserDialogPage.Data"/> from controls
        /// or controls from <see cref="CyUserDialogPage.Data"/>
        /// </summary>
        /// <param name="updateDialogData">Specifies if the
        /// <see cref="CyUserDialogPage.Data"/> or controls will be updated
        /// </param>
        /// <returns>Result of the update operation</returns>
        protected override UpdateDialogDataResult
            UpdateDialogData(bool updateDialogData)
		{
            // Re-entry guard: setting control values below can raise change events that call back
            // into this method, so a nested call returns NoUpdates instead of copying half-updated
            // values back.
            if (updatingDialogData)
                return UpdateDialogDataResult.NoUpdates;

            // Data is only acted on when it is a FoilProperties; any other object, or null, gives
            // InvalidData and neither the controls nor the data are touched.
            FoilProperties foilProps = this.Data as FoilProperties;
            if (foilProps == null)
                return UpdateDialogDataResult.InvalidData;

            // The flag must be cleared on every path that sets it; an exception between here and
            // the reset would leave later calls returning NoUpdates.
            updatingDialogData = true;

            UpdateDialogDataResult retVal;

            // true copies controls into the data object; false loads the controls from the data
            // object.
            if (updateDialogData)
            {
                foilProps.ObjectName = this.txtName.Text;
                // The editor value is converted to double; its range is limited to -10000 through
                // 10000 by InitializeComponent.
                foilProps.Level = (double) this.numLevel.Value;
                // After writing to the data object the page reports SearchObjectMembers rather
                // than ObjectDataUpdated.
                retVal = UpdateDialogDataResult.SearchObjectMembers;
            }
            else
            {
                // The result is set before the controls are written, so the value returned does
                // not depend on any event the control writes raise.
                retVal = UpdateDialogDataResult.ObjectDataUpdated;
                this.txtName.Text = foilProps.ObjectName;
                // A level outside the editor's -10000 to 10000 range reaches the editor unchanged
                // here; how it is handled is left to the editor.
                numLevel.Value = foilProps.Level;
            }

            // Cleared only after both fields are written so that change events from either control
            // are still suppressed.
            updatingDialogData = false;

            return retVal;
        }

        #endregion

        #region Initialization Code

          /// <summary>
          /// Designer-generated layout; text and positions come from the page's resources, so edits
          /// made here by hand may be overwritten by the designer.
          /// </summary>
          private void InitializeComponent()
          {
              System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoilPropertiesPage));
              this.label1 = new System.Windows.Forms.Label();
              this.numLevel = new Brivelin.CyGUI.Controls.NumericEditor();
              this.lblLevel = new System.Windows.Forms.Label();
              this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
              ((System.ComponentModel.ISupportInitialize)(this.numLevel)).BeginInit();
              ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
              ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
              this.SuspendLayout();
              // 
              // label1
              // 
              resources.ApplyResources(this.label1, "label1");
              this.label1.Name = "label1";
              // 
              // numLevel
              // 
              this.numLevel.BackColor = System.Drawing.Color.Transparent;
              resources.ApplyResources(this.numLevel, "numLevel");
              this.numLevel.MaxValue = 10000;
              this.numLevel.MinValue = -10000;
              this.numLevel.Name = "numLevel";
              this.numLevel.Value = 1D;
              this.numLevel.ValueType = Brivelin.CyGUI.Controls.NumericValueType.DoublePoint;
              // 
              // lblLevel
              // 
              resources.ApplyResources(this.lblLevel, "lblLevel");
              this.lblLevel.Name = "lblLevel";
              // 
              // txtName
              // 
              resources.ApplyResources(this.txtName, "edtName");
              this.txtName.Name = "edtName";
              // 
              // FoilPropertiesPage
              // 
              this.Controls.Add(this.label1);
              this.Controls.Add(this.numLevel);
              this.Controls.Add(this.lblLevel);
              this.Controls.Add(this.txtName);
              this.Name = "FoilPropertiesPage";
              resources.ApplyResources(this, "$this");
              ((System.ComponentModel.ISupportInitialize)(this.numLevel)).EndInit();
              ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
              ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
              this.ResumeLayout(false);
              this.PerformLayout();

        }

        #endregion

        #region Private data members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private NumericEditor numLevel;
        private Label lblLevel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;

        #endregion
    }

    #region FoilSelectionList

    /// <summary>
    /// List for selectable <see cref="BFoil"/>s.
    /// </summary>
    public class FoilSelectionList
    {
        #region Constructors

        /// <summary>
        /// Creates a new foil selection list.
        /// </summary>
        public FoilSelectionList()
        {
            // The two lists run in parallel: foils[i] and selectionFlags[i] describe the same
            // entry, so every add and remove must touch both.
            foils = new System.Collections.Generic.List<BFoil>();
            selectionFlags = new System.Collections.Generic.List<Boolean>();
        }

        /// <summary>
        /// Creates a new foil selection list as a clone of the given foil selection list.
        /// </summary>
        /// <param name="source">Source foil selection list. May not be <b>null</b>.</param>
        public FoilSelectionList(FoilSelectionList source)
        {
            // Copies the list but not the foil objects, so the clone and the source refer to the
            // same BFoil instances while their selection flags change independently.
            foils = new System.Collections.Generic.List<BFoil>(source.foils.Count);
            for (int i = 0; i < source.foils.Count; i++)
                foils.Add(source.foils[i]);
            selectionFlags = new System.Collections.Generic.List<bool>(source.selectionFlags.Count);
            for (int i = 0; i < source.selectionFlags.Count; i++)
                selectionFlags.Add(source.selectionFlags[i]);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Number of elements.
        /// </summary>
        public int Count
        { get { return foils.Count; } }

        /// <summary>
        /// Number of selected elements.
        /// </summary>
        public int SelectionCount
        {
            get
            {
                // Counts by scanning, so each read costs time in proportion to Count; with an
                // empty list it returns 0.
                int retVal = 0;
                for (int i = 0; i < selectionFlags.Count; i++)
                    if (selectionFlags[i])
                        retVal++;
                return retVal;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Adds a foil object to the list and returns the index.
        /// </summary>
        /// <param name="foil">The foil object to add.</param>
        /// <returns>The 0-based list index at which the foil object vas added.</returns>
        public int Add(BFoil foil)
        {
            // Duplicates and null are accepted; a foil added twice occupies two indices, and
            // IndexOf-based lookups only ever reach the first.
            foils.Add(foil);
            // New entries start selected.
            selectionFlags.Add(true);
            return (foils.Count - 1);
        }

        /// <summary>
        /// Determines whether or not the list contains a specific value.
        /// </summary>
        /// <param name="foil">The foil object to locate.</param>
        /// <returns><b>true</b> if foil is found in the list; otherwise, <b>false</b>. </returns>
        public bool Contains(BFoil foil)
        {
            return foils.Contains(foil);
        }

        /// <summary>
        /// Removes a foil object from the list.
        /// </summary>
        /// <param name="foil">The foil object to remove.
        /// The value can be <b>null</b>.</param>
        public void Remove(BFoil foil)
        {
            // Only the first occurrence is removed; for a foil added twice the later entry stays
            // in the list.
            int index = foils.IndexOf(foil);
            if (index >= 0)
            {
                foils.RemoveAt(index);
                selectionFlags.RemoveAt(index);
            }
        }

        /// <summary>
        /// Returns the foil object with a specific index.
        /// </summary>
        /// <param name="index">The 0-based index.</param>
        /// <returns>The foil object at <i>index</i>.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> was less than 0 or greater than
        /// <see cref="Count"/> - 1.</exception>
        public BFoil GetFoil(int index)
        {
            // Bounds are checked here so the caller gets the library's own out-of-range exception
            // instead of the one List throws.
            if ((index < 0) || (index >= foils.Count))
                throw new BaseArgumentOutOfRangeException("index");
            return foils[index];
        }

        /// <summary>
        /// Determines if an object is selected.
        /// </summary>
        /// <param name="index">The 0-based index of the foil object.</param>
        /// <returns><b>true</b> if the foil object is selected, <b>false</b> otherwise.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> was less than 0 or greater than
        /// <see cref="Count"/> - 1.</exception>
        public bool IsSelected(int index)
        {
            if ((index < 0) || (index >= selectionFlags.Count))
                throw new BaseArgumentOutOfRangeException("index");
            return selectionFlags[index];
        }

        /// <summary>
        /// Determines if an object is selected.
        /// </summary>
        /// <param name="foil">The foil object contained in the list.</param>
        /// <returns><b>true</b> if the foil object is selected, <b>false</b> otherwise.</returns>
        public bool IsSelected(BFoil foil)
        {
            int index = foils.IndexOf(foil);
            // A foil not in the list is reported as unselected rather than raising an exception.
            return ((index < 0) ? false : IsSelected(index));
        }

        /// <summary>
        /// Changes the selection state of an object.
        /// </summary>
        /// <param name="index">The 0-based index of the foil object or -1 to determine that all
        /// object should have the same selection state <i>selected</i></param>
        /// <param name="selected">If <b>true</b> the foil object will be selected, otherwise not.</param>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> was less than 0 or greater than
        /// <see cref="Count"/> - 1.</exception>
        public void SetSelected(int index, bool selected)
        {
            // -1 is the sentinel for "all entries"; any other negative index fails the range check
            // below.
            if (index == -1)
            {
                // On an empty list this loop does nothing and no exception is raised.
                for (int i = 0; i < selectionFlags.Count; i++)
                    selectionFlags[i] = selected;
            }
            else
            {
                if ((index < 0) || (index >= selectionFlags.Count))
                    throw new BaseArgumentOutOfRangeException("index");
                selectionFlags[index] = selected;
            }
        }

        /// <summary>
        /// Changes the selection state of a foil object.
        /// </summary>
        /// <param name="foil">The foil object contained in the list.
        /// Has to be unequal to <b>null</b>.</param>
        /// <param name="selected">If <b>true</b> the foil object will be selected, otherwise not.</param>
        public void SetSelected(BFoil foil, bool selected)
        {
            // A foil not in the list is ignored silently, unlike the index overload, which throws.
            int index = foils.IndexOf(foil);
            if (index >= 0)
                SetSelected(index, selected);
        }

        /// <summary>
        /// Inverts the current selection.
        /// </summary>
        public void InvertSelection()
        {
            // Each flag is flipped; for example three entries true, false, true become false,
            // true, false.
            for (int i = 0; i < selectionFlags.Count; i++)
                selectionFlags[i] = !selectionFlags[i];
        }

        #endregion

        #region Private data members

        private readonly System.Collections.Generic.List<BFoil> foils;
        private readonly System.Collections.Generic.List<Boolean> selectionFlags;

        #endregion
    }
    #endregion

    #region FoilSelectionListBox

    /// <summary>
    /// Class for list box that can show and select foils.
    /// <para>The foils themselves have fixed data types <see cref="BFoil"/>. The list of foils
    /// is stored in the <see cref="FoilSelection"/> property.
    /// </para>
    /// </summary>
    [ToolboxItem(true)]
    public class FoilSelectionListBox : CheckedListBox
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public FoilSelectionListBox()
        {
            // A single click toggles the check box instead of first selecting the row.
            this.CheckOnClick = true;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Occurs when the checked-state of an item changed.
        /// </summary>
        [Description("Occurs when the checked-state of an item changed.")]
        [Category("FoilSelectionListBox")]
        public event EventHandler FoilSelectionChanged;

        /// <summary>
        /// Object that holds the list of foils and the selection state.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FoilSelectionList FoilSelection
        {
            get
            {
                return foilSelection;
            }
            set
            {
                // Null only clears the items; the previous FoilSelection is kept and is still
                // returned by the getter.
                if (value == null)
                {
                    Items.Clear();
                    return;
                }

                this.foilSelection = value;
                // Suppresses HandleItemCheck while items are rebuilt so that loading the list
                // neither writes back into the selection nor raises FoilSelectionChanged.
                handleItemCheck = true;
                RefreshList();
                handleItemCheck = false;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Selects all foils.
        /// </summary>
        public void SelectAll()
        {
            // Requires FoilSelection to have been set; with no list assigned this call fails on a
            // null reference.
            foilSelection.SetSelected(-1, true);
            handleItemCheck = true;
            RefreshList();
            handleItemCheck = false;
            // Raised once after the whole refresh, not once per item.
            FireFoilSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Deselects all foils.
        /// </summary>
        public void SelectNone()
        {
            foilSelection.SetSelected(-1, false);
            handleItemCheck = true;
            RefreshList();
            handleItemCheck = false;
            FireFoilSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Inverts the current selection.
        /// </summary>
        public void SelectionInvert()
        {
            // Inverts the model first and then rebuilds the items so the check boxes show the new
            // state.
            foilSelection.InvertSelection();
            handleItemCheck = true;
            RefreshList();
            handleItemCheck = false;
            FireFoilSelectionChanged(EventArgs.Empty);
        }

        #endregion

        #region Base class event handling

        /// <summary>
        /// Overridden <see cref="CheckedListBox.OnItemCheck"/>. 
        /// </summary>
        /// <param name="ice">An <see cref="ItemCheckEventArgs"/> that contains the event data.</param>
        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);

            // Only user check changes are passed on; changes made by RefreshList are skipped
            // because the flag is set around it.
            if (!this.handleItemCheck)
                HandleItemCheck(ice);
        }

        #endregion

        #region Protected methods
        /// <summary>
        /// Routine that raises the foil selection changed event.
        /// <para>It is invoked when a the selection state of a foil changes.
        /// The method also allows derived classes to handle the event 
        /// without attaching a delegate using the inheritance mechanism.</para>
        /// <para>Derived classes must call the base implementation to notify all clients!</para>
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void FireFoilSelectionChanged(EventArgs e)
        {
            // The delegate is read twice, so a handler removed from another thread between the
            // test and the call is not guarded against.
            if (FoilSelectionChanged != null)
                FoilSelectionChanged(this, e);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Refreshes the content from <see cref="FoilSelection"/>.
        /// </summary>
        private void RefreshList()
        {
            Items.Clear();
            for (int i = 0; i < this.foilSelection.Count; i++)
            {
                BFoil foil = foilSelection.GetFoil(i);

                // Null foils are skipped, so after a null entry the item index and the
                // foilSelection index no longer match; HandleItemCheck maps the item index back
                // to the foilSelection index.
                if (foil != null)
                    Items.Add(foil.NameExtended, 
                        foilSelection.IsSelected(i));
            }
        }

        private void HandleItemCheck(ItemCheckEventArgs ice)
        {
            // NewValue is the state the item is about to take; CheckedListBox raises ItemCheck
            // before the state changes.
            int modelIndex = ModelIndexOf(ice.Index);
            if (modelIndex >= 0)
                foilSelection.SetSelected(modelIndex, ice.NewValue == CheckState.Checked);
            // The ItemCheckEventArgs is passed as the event data, so handlers can cast it to read
            // the item index and the new state.
            FireFoilSelectionChanged(ice);
        }

        private int ModelIndexOf(int itemIndex)
        {
            int item = -1;
            for (int i = 0; i < foilSelection.Count; i++)
                if (foilSelection.GetFoil(i) != null && ++item == itemIndex)
                    return i;
            return -1;
        }

        #endregion

        #region Private data members

        private FoilSelectionList foilSelection;
        private bool handleItemCheck;

        #endregion
    }
    #endregion

    #region FoilUpdateResult class
    /// <summary>
    /// Stores the result of a foil update operation.
    /// </summary>
    [Serializable]
    public class FoilUpdateResult : ICloneable, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Creates a new update result instance.
        /// </summary>
        /// <param name="enableViewMans">Set to <b>true</b>
        /// if all view mans should become visible.</param>
        public FoilUpdateResult(bool enableViewMans)
        {
            // The update reason defaults to ObjectChanged and can be changed later through
            // UpdateReason.
            this.enableAllViewMans = enableViewMans;
            this.updateReason = BaseObjectEventDescription.ObjectChanged;
        }

        /// <summary>
        /// Creates a clone of the given <b>FoilUpdateResult</b> instance.
        /// </summary>
        /// <param name="source">The source object.</param>
        /// <exception cref="ArgumentNullException">The <i>source</i> parameter was <b>null</b>.</exception>
        public FoilUpdateResult(FoilUpdateResult source)
        {
            if (source == null)
                throw new BaseArgumentNullException("source");
            this.enableAllViewMans = source.enableAllViewMans;
            this.updateReason = source.updateReason;
        }

        /// <summary>
        /// Deserializes an instance.
        /// </summary>
        /// <param name="info">The serialization info holding the data.</param>
        /// <param name="context">Not used</param>
        protected FoilUpdateResult(SerializationInfo info,
            StreamingContext context)
        {
            // enableAllViewMans must be present; a missing entry makes GetBoolean throw and
            // deserialization fail.
            enableAllViewMans = info.GetBoolean("enableAllViewMans");
            try
            {
                // Streams holding only the first member have no update reason, so a member count
                // of 1 falls back to ObjectChanged.
                if (info.MemberCount > 1)
                    updateReason = (BaseObjectEventDescription) info.GetInt32("updateReason");
                else
                    updateReason = BaseObjectEventDescription.ObjectChanged;
            }
            catch
            {
                // An unreadable update reason is replaced with ObjectChanged instead of failing
                // the whole deserialization.
                updateReason = BaseObjectEventDescription.ObjectChanged;
            }
        }

        #endregion

        #region ICloneable Members
        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        /// <returns>A reference to the cloned object.</returns>
        public virtual object Clone()
        {
            return new FoilUpdateResult(this);
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// Implements the ISerializable interface. Serializes the object data
        /// into the provided <b>SerializationInfo</b> instance.
        /// </summary>
        /// <param name="info">The serialization info object.</param>
        /// <param name="context">The serialization context object.</param>
        public virtual void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("enableAllViewMans", enableAllViewMans);
            // The enum is stored as itself but read back with GetInt32; the deserializing
            // constructor relies on that conversion and catches its failure.
            info.AddValue("updateReason", updateReason);
        }
        #endregion

        /// <summary>
        /// Read/write. <b>true</b> if all view mans should become visible.
        /// </summary>
        public bool EnableAllViewMans
        {
            get
            {
                return this.enableAllViewMans;
            }
            set
            {
                this.enableAllViewMans = value;
            }
        }

        /// <summary>
        /// Read/write. The reason for the update.
        /// </summary>
        public BaseObjectEventDescription UpdateReason
        {
            get
            {
                return this.updateReason;
            }
            set
            {
                this.updateReason = value;
            }
        }

        /// <summary>
        /// Copy values of this instance to another.
        /// </summary>
        /// <param name="destination">Destination instance. May not be <b>null</b>.</param>
        /// <exception cref="BaseArgumentNullException"><i>destination</i> was <b>null</b></exception>
        public void CopyValuesTo(FoilUpdateResult destination)
        {
            if (Object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");

            // Copying onto itself is a no-op.
            if (Object.ReferenceEquals(destination, this))
                return; // Copy to self?

            // Routed through CopyValuesFrom so that a derived class overriding it also copies its
            // own fields.
            destination.CopyValuesFrom(this);
        }

        /// <summary>
        /// Copy values of another instance to this one.
        /// </summary>
        /// <param name="source">Source instance. May not be <b>null</b>.</param>
        /// <exception cref="BaseArgumentNullException"><i>source</i> was <b>null</b></exception>
        public virtual void CopyValuesFrom(FoilUpdateResult source)
        {
            if (Object.ReferenceEquals(source, null))
                throw new BaseArgumentNullException("source");

            if (Object.ReferenceEquals(source, this))
                return; // Copy to self?
            
            this.enableAllViewMans = source.enableAllViewMans;
            this.updateReason = source.updateReason;
        }

        /// <summary>
        /// <b>true</b> if all view mans should become visible.
        /// </summary>
        private bool enableAllViewMans;

        /// <summary>
        /// Holds the reason for the update.
        /// </summary>
        private BaseObjectEventDescription updateReason;
    }
    #endregion
}
