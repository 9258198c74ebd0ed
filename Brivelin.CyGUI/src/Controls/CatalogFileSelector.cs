using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// A button that shows the chosen catalog file and drops down the catalog of its category; a double click on
    /// a file there chooses it and raises <see cref="FileChanged"/>.
    /// </summary>
    public class CatalogFileSelector : DropDownSplitButton
    {
        private CatalogFileSelectionControl selectionControl;
        private CatalogCategoryType category = CatalogCategoryType.Objects;
        private IFileTypeCategory fileTypeCategory;
        private string file = string.Empty;

        public event FileChangedEventHandler FileChanged;

        public CatalogFileSelector()
        {
            textFormatFlags = TextFormatFlags.EndEllipsis;
        }

        [Category("Behavior"), DefaultValue(typeof(CatalogCategoryType), "Objects")]
        public CatalogCategoryType Category
        {
            get { return category; }
            set
            {
                category = value;
                if (selectionControl != null)
                    selectionControl.Category = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFileTypeCategory FileTypeCategory
        {
            get { return fileTypeCategory; }
            set
            {
                fileTypeCategory = value;
                if (selectionControl != null)
                    selectionControl.CategoryListView.FileTypeCategory = value;
            }
        }

        /// <summary>
        /// The chosen file (full path), or empty; the button shows its name.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string File
        {
            get { return file; }
            set
            {
                file = value ?? string.Empty;
                Text = file.Length > 0 ? Path.GetFileNameWithoutExtension(file) : string.Empty;
            }
        }

        protected override void ShowDropDown()
        {
            if (ControlContainer == null)
            {
                selectionControl = new CatalogFileSelectionControl();
                selectionControl.Size = new Size(Math.Max(Width, 320), 400);
                selectionControl.Category = category;
                if (fileTypeCategory != null)
                    selectionControl.CategoryListView.FileTypeCategory = fileTypeCategory;
                selectionControl.CategoryListView.ItemDoubleClick += OnItemDoubleClick;
                ControlContainer = new DropDownControlContainer(selectionControl);
            }
            base.ShowDropDown();
        }

        private void OnItemDoubleClick(object sender, CatalogItemEventArgs e)
        {
            if (e.Item == null || e.Item.IsDir)
                return;
            File = e.Item.FileName;
            ControlContainer.Close();
            if (FileChanged != null)
                FileChanged(this, new FileChangedEventArgs(file, selectionControl.UseObjectSize));
        }
    }
}
