/*
 * A user control that shows a details-mode list view and lays a real ComboBox over the second cell
 * of each row, moving each box to follow its cell. AddItem builds the row and its combo, adds the
 * combo to this control's own Controls, stores it in the subitem's Tag and places it through
 * ResizeComboBoxes. Scrolling, the mouse wheel, resizing and column width changes all re-run that
 * placement for every row, while user column resizing is cancelled. Combo selection, typed text
 * and check toggles are all passed on through the public ItemChanged delegate. DropDownStyle takes
 * effect only for combos created after it is set.
 */
namespace Brivelin.CyGUI.Controls.ComboListView {
    using System.Windows.Forms;
    using System.Drawing;

    using Borders;
    using System;
    using System.Collections.Generic;


    /// <summary>
    /// ComboListViewControl
    /// </summary>
    public class ComboListViewControl : UserControl {
        /// <summary>
        /// Added to the combo height to size the one-pixel-wide row image; in details view the
        /// small image height sets the row height, so rows become tall enough to hold a combo.
        /// </summary>
        const int PADDING = 6;

        /// <summary>
        /// A public delegate field, not an event. The sender is the ComboBox for selection and text
        /// changes, or the list view for check changes.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public EventHandler ItemChanged;
        /// <summary>
        /// Width given to combo columns by AutoResizeHeader. It starts at a default ComboBox width
        /// and only grows, when a comboText measures wider.
        /// </summary>
        int width;
        ComboBoxStyle dropDownStyle;
        private System.ComponentModel.IContainer components = null;

        private ComboListView comboListView;

        /// <summary>
        /// Constructor
        /// </summary>
        public ComboListViewControl() {
            InitializeComponent();
            // The ImageList is registered with this container so that Dispose releases it.
            components = new System.ComponentModel.Container();
            // A temporary ComboBox is used only to read the default height and width, then
            // disposed.
            ComboBox comboBoxCheck = new ComboBox();
            ImageList imgList = new ImageList(components);
            imgList.ImageSize = new Size(1, comboBoxCheck.Height + PADDING - 1);
            imgList.TransparentColor = Color.Transparent;
            comboListView.SmallImageList = imgList;
            comboListView.View = View.Details;
            width = comboBoxCheck.Width;
            comboBoxCheck.Dispose();
            dropDownStyle = ComboBoxStyle.DropDown;

            // Scrolling moves the rows under the overlaid combos, so each scroll step must
            // reposition them.
            comboListView.Scroll += ResizeComboBoxes;
            comboListView.MouseWheel += ResizeComboBoxes;
        }

        /// <summary>
        /// Add Item to ListView and put combo box into second column
        /// </summary>
        /// <param name="text">Item tag</param>
        /// <param name="comboText">Combo Tag</param>
        /// <param name="list">List that combo box will contain</param>
        /// <param name="isChecked">If Item tag is check box</param>
        public void AddItem(string text, string comboText, List<string> list, bool isChecked) {
            ListViewItem listItem = new ListViewItem(text);

            // The empty subitem forms the second cell whose bounds the combo covers.
            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
            listItem.SubItems.Add(subItem);


            listItem.Checked = isChecked;
            comboListView.Items.Add(listItem);

            ComboBox comboBox = new ComboBox();

            comboBox.DropDownStyle = dropDownStyle;
            foreach (string listText in list) {
                comboBox.Items.Add(listText);
            }

            // In DropDown style any text is allowed. Other styles go through SelectedItem, so a
            // comboText not in the list leaves nothing selected.
            if (DropDownStyle == ComboBoxStyle.DropDown) {
                comboBox.Text = comboText;
            } else {
                comboBox.SelectedItem = comboText;
            }

            comboBox.SelectedValueChanged += OnItemChanged;
            comboBox.TextUpdate += ComboBoxTextChanged;

            // The Tag is how ResizeComboBoxes finds the combo, and how AutoResizeHeader detects
            // combo columns on the first row.
            subItem.Tag = comboBox;

            SizeF textSize = TextRenderer.MeasureText(comboText, comboBox.Font);
            // The combo's parent is this control, not the list view. ResizeComboBoxes therefore
            // offsets its bounds by the list view position and brings it to the front.
            Controls.Add(comboBox);

            // Example: width 100 and a comboText measuring 140 sets width to 140; a shorter text
            // leaves it unchanged.
            if (textSize.Width > width) {
                width = (int)textSize.Width;
            }
            ResizeComboBoxes(listItem);
        }

        /// <summary>
        /// Create Column and add it to view
        /// </summary>
        /// <param name="columnName">Column Name</param>
        public void CreateColumn(string columnName) {
            ColumnHeader header = new ColumnHeader();
            header.Text = columnName;

            comboListView.Columns.Add(header);
        }

        /// <summary>
        /// Example: Width 400, two columns, a 17-pixel scrollbar and a widest column of 150, which
        /// is below 400/2, gives each column (400-17)/2-2 = 189. If the widest column is not below
        /// the even share, or there are no items, any leftover space goes to the last column
        /// instead.
        /// </summary>
        public void AutoResizeHeader() {
            int maxWidthAll = 0;
            int columnsWidth = 0;

            foreach (ColumnHeader header in comboListView.Columns) {
                if (comboListView.Items.Count > 0) {
                    // Only the first row is checked, so combo columns are assumed to be the same
                    // on every row.
                    if (header.Index < comboListView.Items[0].SubItems.Count &&
                        comboListView.Items[0].SubItems[header.Index].Tag !=
                        null) {
                        header.Width = width;
                    } else {
                        header.AutoResize(ColumnHeaderAutoResizeStyle.
                                                    ColumnContent);
                    }
                    if (maxWidthAll < header.Width) {
                        maxWidthAll = header.Width;
                    }
                }
                columnsWidth += header.Width;
            }
            if (maxWidthAll > 0 &&
                maxWidthAll < Width / comboListView.Columns.Count) {
                maxWidthAll = (Width - SystemInformation.VerticalScrollBarWidth) /
                              comboListView.Columns.Count - 2;
                foreach (ColumnHeader headerAll in comboListView.Columns) {
                    headerAll.Width = maxWidthAll;
                }
            } else {
                int remainedWidth = Width - SystemInformation.VerticalScrollBarWidth -
                                    columnsWidth - 2;
                if (remainedWidth > 0) {
                    comboListView.Columns[comboListView.Columns.Count - 1].Width +=
                        remainedWidth;
                }
            }
        }

        /// <summary>
        /// Resize combo boxes to fit into ListView
        /// </summary>
        /// <param name="item">List Item</param>
        private void ResizeComboBoxes(ListViewItem item) {
            if (item == null) {
                return;
            }
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems) {
                ComboBox box = subItem.Tag as ComboBox;
                if (box != null) {
                    Rectangle bounds = subItem.Bounds;

                    //Check if we need to resize combobox |[xxx] |
                    if (bounds.Left + comboListView.Columns[0].Width < 0) {
                        box.Visible = false;
                        return;
                    }
                    //If part of the column still visible
                    if (bounds.Left < 0) {
                        //For subcolumns | [xxxx| |
                        if (bounds.Left + comboListView.Columns[0].Width > comboListView.Width) {
                            bounds.Width = comboListView.Width;
                            bounds.X = 0;
                        } else //First subcolumn x [|]
                        {
                            bounds.Width = comboListView.Columns[0].Width + bounds.Left;
                            bounds.X = 2;
                        }
                    }
                    //Second column [x|x|
                    else if (comboListView.Columns[0].Width > comboListView.Width) {
                        bounds.Width = comboListView.Width;
                    } else //Second column
                    {
                        bounds.Width = comboListView.Columns[1].Width;
                    }
                    // A row scrolled above the top hides its combo; it reappears on a later
                    // reposition.
                    box.Visible = bounds.Top >= 0;
                    // Converts list-view cell coordinates to this control's coordinates, with
                    // small insets.
                    bounds.Y = bounds.Y + comboListView.Top + 3;
                    bounds.X = bounds.X + comboListView.Left + 2;
                    box.Bounds = bounds;
                    box.BringToFront();
                }
            }
        }

        /// <summary>
        /// ListView collection of Items
        /// </summary>
        public ListView.ListViewItemCollection Items {
            get { return comboListView.Items; }
        }

        /// <summary>
        /// Style of combobox
        /// </summary>
        public ComboBoxStyle DropDownStyle {
            get { return dropDownStyle; }
            set { dropDownStyle = value; }
        }

        /// <summary>
        /// Shows or hides check box
        /// </summary>
        public bool CheckBoxes {
            get { return comboListView.CheckBoxes; }
            set { comboListView.CheckBoxes = value; }
        }


        /// <summary>
        /// Handles both Scroll and MouseWheel, re-placing every row's combo.
        /// </summary>
        void ResizeComboBoxes(object sender, EventArgs e) {
            foreach (ListViewItem item in comboListView.Items) {
                ResizeComboBoxes(item);
            }
        }

        void ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e) {
            foreach (ListViewItem item in comboListView.Items) {
                ResizeComboBoxes(item);
            }
        }

        /// <summary>
        /// Column width changes that raise this event are cancelled, keeping the width already set.
        /// </summary>
        void ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e) {
            e.NewWidth = comboListView.Columns[e.ColumnIndex].Width;
            e.Cancel = true;
        }

        /// <summary>
        /// Check box toggles from the list view are passed on, with the list view as sender.
        /// </summary>
        void OnItemChanged(object sender, ItemCheckedEventArgs e) {
            if (ItemChanged != null) {
                ItemChanged(sender, e);
            }
        }

        void ListView_Resize(object sender, EventArgs e) {
            foreach (ListViewItem item in comboListView.Items) {
                ResizeComboBoxes(item);
            }
        }

        /// <summary>
        /// TextUpdate fires on user typing in the combo's edit field, so typed text also counts as
        /// a change.
        /// </summary>
        void ComboBoxTextChanged(object sender, EventArgs e) {
            if (ItemChanged != null) {
                ItemChanged(sender, e);
            }
        }

        /// <summary>
        /// Handles SelectedValueChanged; senders that are not ComboBoxes are ignored.
        /// </summary>
        private void OnItemChanged(object sender, EventArgs e) {
            ComboBox box = sender as ComboBox;
            if (box == null) {
                return;
            }
            if (ItemChanged != null) {
                ItemChanged(sender, e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposing the container releases the ImageList; child controls, including the
            // combos, are released by base.Dispose.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComboListViewControl));
            this.comboListView = new Brivelin.CyGUI.Controls.ComboListView.ComboListView();
            this.SuspendLayout();
            // 
            // comboListView
            // 
            resources.ApplyResources(this.comboListView, "comboListView");
            this.comboListView.GridLines = true;
            this.comboListView.Name = "comboListView";
            this.comboListView.UseCompatibleStateImageBehavior = false;
            this.comboListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.ColumnWidthChanged);
            this.comboListView.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.ColumnWidthChanging);
            this.comboListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnItemChanged);
            this.comboListView.Resize += new System.EventHandler(this.ListView_Resize);
            // 
            // ComboListViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboListView);
            this.Name = "ComboListViewControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
