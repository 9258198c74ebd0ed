using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Controls;
using System.ComponentModel.Design;

namespace Brivelin.CyCore.Controls
{
    /// <summary>
    /// A <see cref="DropDownSplitButton"/> which has a drop-down list which 
    /// allows the user to choose the the scope of the target object for a specified foil:<br/>
    /// - the owner foil<br/>
    /// - all foils<br/>
    /// - a subset of all foils
    /// </summary>
    [ToolboxItem(true)]
    public class ObjectScopeSelector : DropDownSplitButton
    {
        private Document document;
        private BFoil ownerFoil;
        /// <summary>
        /// This is created on the first ShowDropDown with the document and owner foil known at that
        /// time. A later Initialize does not reach an existing editor.
        /// </summary>
        private ObjectScopeEditor objectScopeEditor;
        // because this selector is first initialized in the method ShowDropDown
        // we must save the expected value in the following field
        private readonly BaseObjectCollList selection = new BaseObjectCollList();
        private EventHandler selectionChanged;

        /// <summary>
        /// Occurs when the user changed the values of the property <see cref="Selection"/>.
        /// </summary>
        [Description("Occurs when the user changed the values of the property 'Selection'.")]
        public event EventHandler SelectionChanged
        {
            add { selectionChanged += value; }
            remove { selectionChanged -= value; }
        }
        /// <summary>
        /// Creates a new instance of the class ObjectScopeSelector.
        /// </summary>
        public ObjectScopeSelector()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Initializes the drop-down control with the current values before it is going to be shown.
        /// </summary>
        protected override void ShowDropDown()
        {
            if (ControlContainer == null)
            {
                objectScopeEditor = new ObjectScopeEditor();
                objectScopeEditor.Initialize(document, ownerFoil);
                objectScopeEditor.KeyDown += OnDropDownKeyDown;
                objectScopeEditor.SelectionChanged += OnDropDownSelectionChanged;
                ControlContainer = new DropDownControlContainer(objectScopeEditor);
            }
            // The editor stores this list by reference and rebuilds it in place, Tag included. The
            // changed scope is therefore already in selection when OnDropDownSelectionChanged
            // runs.
            objectScopeEditor.Selection = selection;
            base.ShowDropDown();
        }
        /// <summary>
        /// Initializes this instance with an <see cref="Document"/> and an owner <see cref="BFoil"/> which collect 
        /// the scope of the user.
        /// </summary>
        /// <param name="document">The document which holds the foils.</param>
        /// <param name="ownerFoil">The owner foil.</param>
        public void Initialize(Document document, BFoil ownerFoil)
        {
            if (document == null)
            {
                // The document is required, but ownerFoil may be null.
                throw new BaseArgumentNullException("document");
            }
            this.document = document;
            this.ownerFoil = ownerFoil;
        }
        /// <summary>
        /// The selected scope in list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BaseObjectCollList Selection
        {
            get { return selection; }
            set
            {
                if (value != null)
                {
                    // The Tag is copied along with the items, so a scope type chosen in the editor
                    // survives. A null value keeps the current selection.
                    selection.Clear();
                    selection.AddRange(value);
                    selection.Tag = value.Tag;
                }
                UpdateText();
            }
        }
        /// <summary>
        /// Handels the event of the dropdown by changing the item which was chosen by the user 
        /// and then raises the event SelectionChanged.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The arguments.</param>
        private void OnDropDownSelectionChanged(object sender, EventArgs e)
        {
            UpdateText();
            if (selectionChanged != null)
            {
                // The event is raised with this selector as sender and null arguments.
                selectionChanged(this, null);
            }
        }
        /// <summary>
        /// Handels the key-down event of the dropdown by checking if the user wants to close the dropdown.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">
        /// A KeyEventArgs that holds the arguments of the event.
        /// </param>
        private void OnDropDownKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes the drop-down; any other key is ignored.
                controlContainer.Close();
            }
        }
        /// <summary>
        /// Sets/Updates the text of the button with the selected scope.
        /// </summary>
        private void UpdateText()
        {
            if (selection == null)
            {
                Enabled = false;
                Text = String.Empty;
            }
            else
            {
                Enabled = true;
                // A scope type in Tag decides the text directly. A value outside the three cases
                // leaves the text unchanged.
                if (selection.Tag is ObjectScopeType)
                {
                    switch ((ObjectScopeType)selection.Tag)
                    {
                        case ObjectScopeType.OwnerFoil:
                            Text = ResourceHelper.GetString("strObjectScopeOneFoil");
                            break;
                        case ObjectScopeType.AllFoils:
                            Text = ResourceHelper.GetString("strObjectScopeAllFoils");
                            break;
                        case ObjectScopeType.ChosenFoils:
                            Text = ResourceHelper.GetString("strObjectScopeChosenFoils");
                            break;
                    }
                    return;
                }
                // Without a tag, the text is derived from the foils. A single entry that is the
                // owner foil means one foil. Initialize must have run, because the all-foils check
                // asks the document for its foil count; for example, 4 of 4 foils shows all foils.
                if (selection.Count == 1 && (Object.ReferenceEquals(ownerFoil, selection[0])))
                {
                    Text = ResourceHelper.GetString("strObjectScopeOneFoil");
                }
                else if (selection.Count == document.GetFoilSelectionListCount(false))
                {
                    Text = ResourceHelper.GetString("strObjectScopeAllFoils");
                }
                else
                {
                    Text = ResourceHelper.GetString("strObjectScopeChosenFoils");
                }
            }
        }
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ObjectScopeSelector));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            SplitButton = false;
            ResumeLayout(false);
        }
    }
}
