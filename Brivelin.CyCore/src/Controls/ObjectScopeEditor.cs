using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.ComponentModel.Design;

namespace Brivelin.CyCore.Controls
{
    /// <summary>
    /// A control to choose the scope of objects of a foil.
    /// </summary>
    [ToolboxItem(true)]
    public class ObjectScopeEditor : UserControl
    {
        /// <summary>
        /// The border style of this control.
        /// </summary>
        private const Border3DStyle BorderStyle3D = Border3DStyle.Etched;
        Document document;
        BFoil ownerFoil;
        ObjectScopeType scopeType;
        FoilSelectionList foilSelectionList;
        /// <summary>
        /// This is the caller's list itself, not a copy, and UpdateObjectList rewrites it in place.
        /// </summary>
        BaseObjectCollList scopeObjectList;
        /// <summary>
        /// While this is set, the option-set and foil-list handlers ignore their events.
        /// </summary>
        bool updating;
        private FoilSelectionListBox foilSelectionListBox;
        private UltraOptionSet optChooseTarget;
        private Label lblDescription;

        /// <summary>
        /// Occurs when the value of the property <see cref="Selection"/> is changed.
        /// </summary>
        public new event EventHandler SelectionChanged;
        /// <summary>
        /// Creates a new instance of the class <see cref="ObjectScopeEditor"/>.
        /// </summary>
        public ObjectScopeEditor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handels the drawing of the <see cref="ObjectScopeEditor"/> instance because the inherited 
        /// <see cref="UserControl"/> cannot draw its border style.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> which contains the arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rectangle = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
            ControlPaint.DrawBorder3D(e.Graphics, rectangle, BorderStyle3D);
        }
        /// <summary>
        /// Initializes this instance with an <see cref="Document"/> and an owner <see cref="BFoil"/> thats collect 
        /// the scope of the user.
        /// </summary>
        /// <param name="document">The document which holds the foils.</param>
        /// <param name="ownerFoil">The owner foil.</param>
        public void Initialize(Document document, BFoil ownerFoil)
        {
            // The document is required, but ownerFoil may be null.
            if (document == null)
            {
                throw new BaseArgumentNullException("document");
            }
            this.document = document;
            this.ownerFoil = ownerFoil;
            scopeType = ObjectScopeType.OwnerFoil;
            // Initialize must run before Selection is set, because UpdateProperties and
            // UpdateObjectList use this list.
            foilSelectionList = document.GetFoilSelectionList(false);
        }
        /// <summary>
        /// The selected scope in this editor.
        /// </summary>
        [Browsable(false)]
        public BaseObjectCollList Selection
        {
            get { return scopeObjectList; }
            set
            {
                // The reference is stored, so later edits in this editor change the caller's list
                // directly. A null value is stored but leaves the controls as they are.
                scopeObjectList = value;
                if (value == null)
                {
                    return;
                }
                UpdateProperties();
                UpdateControls();
            }
        }

        /// <summary>
        /// Handvels the 'ValueChanged' event of the 'Option Sets'.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void OnOptObjectScopeValueChanged(object sender, EventArgs e)
        {
            // These events come from UpdateControls filling the controls, not from the user.
            if (updating)
            {
                return;
            }
            // The option items carry the data values 0 to 2 and are cast straight to
            // ObjectScopeType. Their order must match the enum's numbers.
            scopeType = (ObjectScopeType)optChooseTarget.Value;
            UpdateObjectList();
            UpdateControls();
        }
        /// <summary>
        /// Handels the 'FoilSelectionChanged' event of the contained foil-selection list-box.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void OnFoilSelectionChanged(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }
            UpdateObjectList();
        }
        /// <summary>
        /// Updates the selected properties from the attached <see cref="Selection"/> in this instance.
        /// </summary>
        private void UpdateProperties()
        {
            foilSelectionList.SetSelected(-1, false);
            foreach (BFoil foil in scopeObjectList)
            {
                foilSelectionList.SetSelected(foil, true);
            }
            // A scope type stored in Tag by UpdateObjectList takes precedence over deriving the
            // scope from the foils.
            if (scopeObjectList.Tag is ObjectScopeType)
            {
                scopeType = (ObjectScopeType)scopeObjectList.Tag;
            }
            else
            {
                // Without a tag, the scope is derived from the foils. One selected foil that is
                // the owner gives OwnerFoil, and all foils selected gives AllFoils. Anything else,
                // including none, gives ChosenFoils; for example 2 of 3 foils gives ChosenFoils. A
                // single foil that is the owner is OwnerFoil, even when it is the only foil.
                Int32 selectionCount = foilSelectionList.SelectionCount;
                BFoil selectionOwnerFoil = null;
                if (selectionCount == 1)
                {
                    for (Int32 index = 0; index < foilSelectionList.Count; index++)
                    {
                        if (foilSelectionList.IsSelected(index))
                        {
                            selectionOwnerFoil = foilSelectionList.GetFoil(index);
                            break;
                        }
                    }
                }
                if (selectionCount == 1 && Object.ReferenceEquals(ownerFoil, selectionOwnerFoil))
                {
                    scopeType = ObjectScopeType.OwnerFoil;
                }
                else if (foilSelectionList.SelectionCount == foilSelectionList.Count)
                {
                    scopeType = ObjectScopeType.AllFoils;
                }
                else
                {
                    scopeType = ObjectScopeType.ChosenFoils;
                }
            }
            foilSelectionListBox.Enabled = scopeType == ObjectScopeType.ChosenFoils;
        }
        /// <summary>
        /// Updates the <see cref="Selection"/> of this instance and fires the <see cref="SelectionChanged"/> event
        /// for updating clients.
        /// </summary>
        private void UpdateObjectList()
        {
            // The list is rebuilt in place and the scope type is stored in Tag, so a selector can
            // show the scope without counting foils.
            scopeObjectList.Clear();
            scopeObjectList.Tag = scopeType;
            switch (scopeType)
            {
                case ObjectScopeType.OwnerFoil:
                    foilSelectionList.SetSelected(-1, false);
                    if (ownerFoil != null)
                    {
                        foilSelectionList.SetSelected(ownerFoil, true);
                        scopeObjectList.Add(ownerFoil);
                    }
                    break;
                case ObjectScopeType.AllFoils:
                    foilSelectionList.SetSelected(-1, true);
                    for (Int32 index = 0; index < foilSelectionList.Count; index++)
                    {
                        scopeObjectList.Add(foilSelectionList.GetFoil(index));
                    }
                    break;
                case ObjectScopeType.ChosenFoils:
                    // ChosenFoils keeps the user's current check marks and copies only the checked
                    // foils.
                    for (Int32 index = 0; index < foilSelectionList.Count; index++)
                    {
                        if (foilSelectionList.IsSelected(index))
                        {
                            scopeObjectList.Add(foilSelectionList.GetFoil(index));
                        }
                    }
                    break;
            }
            foilSelectionListBox.Enabled = scopeType == ObjectScopeType.ChosenFoils;
            // The event is raised with null arguments after the list and Tag are complete.
            if (SelectionChanged != null)
            {
                SelectionChanged(this, null);
            }
        }
        /// <summary>
        /// Updates the contained controls with the current values from this instance.
        /// </summary>
        private void UpdateControls()
        {
            // The flag is raised around the assignments, so any change event they raise does not
            // rebuild the list from half-set controls.
            updating = true;
            foilSelectionListBox.FoilSelection = foilSelectionList;
            optChooseTarget.Value = (Int32)scopeType;
            updating = false;
        }
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ValueListItem valueListItem1 = new ValueListItem();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ObjectScopeEditor));
            ValueListItem valueListItem2 = new ValueListItem();
            ValueListItem valueListItem3 = new ValueListItem();
            optChooseTarget = new UltraOptionSet();
            lblDescription = new Label();
            foilSelectionListBox = new FoilSelectionListBox();
            ((ISupportInitialize)optChooseTarget).BeginInit();
            SuspendLayout();
            // optChooseTarget
            optChooseTarget.BorderStyle = UIElementBorderStyle.None;
            valueListItem1.DataValue = 0;
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = 1;
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem3.DataValue = 2;
            resources.ApplyResources(valueListItem3, "valueListItem3");
            optChooseTarget.Items.AddRange(new ValueListItem[] {
                valueListItem1,
                valueListItem2,
                valueListItem3});
            optChooseTarget.ItemSpacingVertical = 2;
            resources.ApplyResources(optChooseTarget, "optChooseTarget");
            optChooseTarget.Name = "optChooseTarget";
            optChooseTarget.TextIndentation = 2;
            optChooseTarget.ValueChanged += OnOptObjectScopeValueChanged;
            // lblDescription
            resources.ApplyResources(lblDescription, "lblDescription");
            lblDescription.Name = "lblDescription";
            // foilSelectionListBox
            foilSelectionListBox.CheckOnClick = true;
            foilSelectionListBox.FormattingEnabled = true;
            resources.ApplyResources(foilSelectionListBox, "foilSelectionListBox");
            foilSelectionListBox.Name = "foilSelectionListBox";
            foilSelectionListBox.FoilSelectionChanged += OnFoilSelectionChanged;
            // ObjectScopeEditor
            Controls.Add(foilSelectionListBox);
            Controls.Add(optChooseTarget);
            Controls.Add(lblDescription);
            Name = "ObjectScopeEditor";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)optChooseTarget).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
