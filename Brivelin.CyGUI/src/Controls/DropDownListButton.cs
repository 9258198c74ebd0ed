using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// A drop down button control which has a button and a drop down list.
    /// </summary>
    [ToolboxItem(true)]
    [DefaultEvent("ListSelectionChanged")]
    public class DropDownListButton : DropDownSplitButton
    {
        #region Private Fields ([PrefixLetter]Name)

        private ListBox dropDownListBox;

        private bool removableItems = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new instance of this drop down list button.
        /// </summary>
        public DropDownListButton()
        {
            InitializeComponent();
        }
        
        #endregion

        #region Public Event Handlers

        /// <summary>
        /// Occurs when the popup control is opening.
        /// </summary>
        [Description("Occurs when the popup control is opening.")]
        public event EventHandler PopupOpening;

        /// <summary>
        /// Occurs after the popup control has been closed.
        /// </summary>
        [Description("Occurs after the popup control has been closed.")]
        public event EventHandler PopupClosed;

        /// <summary>
        /// Occurs when the selected item of the dropped listbox has changed.
        /// </summary>
        [Description("Occurs when the selected item of the dropped listbox has changed.")]
        public event EventHandler ListSelectionChanged;

        /// <summary>
        /// Occurs when an item has been removed from the listbox by the user.
        /// only triggered when return value of RemovableItems is true;
        /// </summary>
        [Description("Occurs when an item has been removed from the listbox by the user.")]
        public event EventHandler ListItemsChanged;

        #endregion

        #region Protected Method Overrides

        protected override void ShowDropDown()
        {
            // The list box and its popup container are built only on the first drop-down and
            // reused after that, so handlers are attached once and items added through ListBox
            // persist between openings.
            if (ControlContainer == null)
            {
                //悬淀窗口
                dropDownListBox = new ListBox();

                dropDownListBox.BorderStyle = BorderStyle.FixedSingle;
                // Owner drawing is needed so entries stored as KeyValuePair<string, DateTime> show
                // only their key instead of the pair's default text.
                dropDownListBox.DrawMode = DrawMode.OwnerDrawFixed;
                // The height is 9/16 of the button width, so a 160-pixel-wide button drops a 160
                // by 90 list.
                dropDownListBox.Size = new Size(this.Width, 9 * this.Width / 16);
                dropDownListBox.SelectionMode = SelectionMode.One;
                dropDownListBox.KeyDown += new KeyEventHandler(OnListBoxKeyDown);
                dropDownListBox.DrawItem += new DrawItemEventHandler(OnListBoxDrawItem);
                dropDownListBox.SelectedIndexChanged += new EventHandler(OnListBoxSelectedIndexChanged);

                
                //悬淀窗口
                ControlContainer = new DropDownControlContainer(dropDownListBox);
                if (ControlContainer != null)
                {
                    ControlContainer.Opening += new System.ComponentModel.CancelEventHandler(OnPopupOpening);
                    ControlContainer.Closed += new ToolStripDropDownClosedEventHandler(OnPopupClosed);
                }
            }
            base.ShowDropDown();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Get the drop down listbox.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListBox ListBox
        {
            get { return dropDownListBox; }
        }

        /// <summary>
        /// Gets or sets whether the drop down list item can be removed by user.
        /// </summary>
        [Category("Behaviour")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool RemovableItems
        {
            get { return removableItems; }
            set { removableItems = value; }
        }
        #endregion

        #region Private Method Members

        private void OnPopupOpening(object sender, EventArgs e)
        {
            if (PopupOpening != null)
            {
                // The events are raised with this control as sender and null arguments, not with
                // the container's own arguments.
                PopupOpening(this, null);
            }
        }
        private void OnPopupClosed(object sender, EventArgs e)
        {
            if (PopupClosed != null)
            {
                PopupClosed(this, null);
            }
        }
        private void OnListBoxDrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can be raised with index -1 for an empty list, or with a stale index while
            // items are being removed.
            if (e.Index < 0 || e.Index >= dropDownListBox.Items.Count)
                return;

            e.DrawBackground();
            string text;
            // Entries that are not KeyValuePair<string, DateTime> make the cast throw, and those
            // fall back to their own ToString text.
            try
            {
                text = ((System.Collections.Generic.KeyValuePair<string, DateTime>)dropDownListBox.Items[e.Index]).Key;
            }
            catch
            {
                text = dropDownListBox.Items[e.Index].ToString();
            }
            e.Graphics.DrawString(text, e.Font, Brushes.Black, e.Bounds);
            e.DrawFocusRectangle();
        }
        private void OnListBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Deleting is ignored entirely while RemovableItems is false, so ListItemsChanged is
            // never raised in that case.
            if (removableItems)
            {
                if (e.KeyCode == Keys.Delete && dropDownListBox.SelectedItem != null)
                {
                    dropDownListBox.Items.Remove(dropDownListBox.SelectedItem);
                    // After a removal the first entry is reselected so a further Delete still has
                    // a target; an emptied list is left with no selection.
                    if (dropDownListBox.Items.Count > 0)
                        dropDownListBox.SelectedIndex = 0;

                    if (ListItemsChanged != null)
                    {
                        ListItemsChanged(this, null);
                    }
                }
            }
        }

        private void OnListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListSelectionChanged != null)
            {
                ListSelectionChanged(this, null);
            }
        }

        /// <summary>
        /// Initialize all components on this control.
        /// </summary>
        private void InitializeComponent()
        {
            /////避免InitializeComponent() 被修改，把资源加载进来
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DropDownListButton));

            this.SuspendLayout();

            this.FlatAppearance.BorderColor = SystemColors.Control;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.FlatAppearance.MouseOverBackColor = SystemColors.Control;

            ///避免InitializeComponent() 被修改，把资源加载进来
            resources.ApplyResources(this, "$this");

            this.ResumeLayout(false);
        }

        #endregion
    }
}
