using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Controls;
using System.ComponentModel.Design;

namespace Brivelin.CyCore.Controls
{
    /// <summary>
    /// A <see cref="CyButton"/> which has a drop-down list which allows the user to choose the 
    /// the type of the objects from a given set of <see cref="Categories.Category"/>.
    /// </summary>
    [ToolboxItem(true)]
    public class ObjectTypeSelector : DropDownSplitButton
    {
        // because this selector is first initialized in the method ShowDropDown
        // we must save the expected value in the following field
        private readonly TypeList selection = new TypeList();
        /// <summary>
        /// This is created on the first ShowDropDown and stays null until then.
        /// </summary>
        private ObjectTypeEditor objectTypeEditor;
        // The types which can be selected in the editor.
        private Categories supportedCategories;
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
        /// Creates a new instance of the class ObjectTypeSelector.
        /// </summary>
        public ObjectTypeSelector()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Initializes the drop-down control with the current values before it is going to be shown.
        /// </summary>
        protected override void ShowDropDown()
        {
            // The editor and its container are built once, on the first drop-down, and reused
            // afterwards. supportedCategories is copied into the editor only at that point, so a
            // later SupportedCategories value does not reach an existing editor.
            if (ControlContainer == null)
            {
                objectTypeEditor = new ObjectTypeEditor();
                objectTypeEditor.SupportedCategories = supportedCategories;
                objectTypeEditor.KeyDown += OnDropDownKeyDown;
                objectTypeEditor.SelectionChanged += OnDropDownSelectionChanged;
                ControlContainer = new DropDownControlContainer(objectTypeEditor);
            }
            // The stored selection is pushed into the editor on every drop-down. Changes made
            // through Selection or ExcludedTypes while the drop-down is closed therefore appear
            // the next time it opens.
            objectTypeEditor.Selection = selection;
            base.ShowDropDown();
        }
        /// <summary>
        /// The selected types in list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TypeList Selection
        {
            get { return selection; }
            set
            {
                // A null value keeps the current selection and only refreshes the text. Otherwise
                // the items are copied, so the caller's list is not shared.
                if (value != null && !ReferenceEquals(value, selection))
                {
                    selection.Clear();
                    selection.AddRange(value);
                }
                UpdateText();
            }
        }
        /// <summary>
        /// Specifies which categories/types are supported by this instance.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Categories SupportedCategories
        {
            set { supportedCategories = value; }
        }
        /// <summary>
        /// Gets/Sets the exclused object-types from the supported types.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TypeList ExcludedTypes
        {
            set
            {
                // The selection is rebuilt from all supported types, or from all application
                // categories when none are set, minus the excluded ones. With supported A, B, C
                // and B excluded, the selection becomes A, C.
                selection.Clear();
                if (supportedCategories != null)
                {
                    supportedCategories.FillTypeList(selection);
                }
                else
                {
                    Application.Categories.FillTypeList(selection);
                }
                if (value == null)
                {
                    // A null list excludes nothing, leaving every supported type selected.
                    UpdateText();
                    return;
                }
                foreach (Type type in value)
                {
                    selection.Remove(type);
                }
                UpdateText();
            }
        }
        /// <summary>
        /// Sets the exluded types in the supplied object.
        /// </summary>
        /// <param name="exludedTypes">Receives the excluded types of this instance.</param>
        public void GetExcludedTypes(TypeList exludedTypes)
        {
            // This is the reverse of ExcludedTypes, and the caller's list is cleared first. With
            // supported A, B, C and A selected, the list receives B, C.
            exludedTypes.Clear();
            if (supportedCategories != null)
            {
                supportedCategories.FillTypeList(exludedTypes);
            }
            else
            {
                Application.Categories.FillTypeList(exludedTypes);
            }
            foreach (Type type in selection)
            {
                exludedTypes.Remove(type);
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
                // The event is raised with this selector as sender and null arguments, not with
                // the editor's.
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
        /// Sets/Updates the text of the button with the selected types.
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
                if (selection.Count == 0)
                {
                    Text = ResourceHelper.GetString("strObjectTypesNone");
                }
                else if (selection.Count == (supportedCategories != null ? supportedCategories.GetTypeCount() : Application.Categories.GetTypeCount()))
                {
                    Text = ResourceHelper.GetString("strObjectTypesAll");
                }
                else
                {
                    Text = ResourceHelper.GetString("strObjectTypesChosen");
                }
            }
        }
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ObjectTypeSelector));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            SplitButton = false;
            ResumeLayout(false);
        }
    }
}
