using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win.UltraWinTree;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using System.ComponentModel.Design;

namespace Brivelin.CyCore.Controls
{
    /// <summary>
    /// A control to edit the selection of the types in the object-tree.
    /// </summary>
    [ToolboxItem(true)]
    public class ObjectTypeEditor : UserControl
    {
        /// <summary>
        /// The border style of this control.
        /// </summary>
        private const Border3DStyle BorderStyle3D = Border3DStyle.Etched;

        private CategoriesTree categoriesTree;
        private Button btnSelectNothing;
        private Button btnInvertSelection;
        private Button btnSelectAll;

        /// <summary>
        /// Occurs when the value of the property <see cref="Selection"/> is changed.
        /// </summary>
        public new event EventHandler SelectionChanged;

        /// <summary>
        /// Creates a new instance of the class <see cref="ObjectTypeEditor"/>.
        /// </summary>
        public ObjectTypeEditor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handels the drawing of the <see cref="ObjectTypeEditor"/> instance because the inherited 
        /// <see cref="UserControl"/> cannot draw its border style.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> which contains the arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The border is drawn after the base paint and over the full control size, so it sits
            // on the outermost pixels.
            base.OnPaint(e);
            Rectangle rectangle = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
            ControlPaint.DrawBorder3D(e.Graphics, rectangle, BorderStyle3D);
        }
        /// <summary>
        /// The selected types in the list.
        /// </summary>
        [Browsable(false)]
        public TypeList Selection
        {
            // This control keeps no type list of its own. Both accessors go straight to the tree's
            // CheckedTypes.
            get { return categoriesTree.CheckedTypes; }
            set { categoriesTree.CheckedTypes = value; }
        }
        /// <summary>
        /// Specifies which categories/types are supported by this instance.
        /// </summary>
        public Categories SupportedCategories
        {
            // This property is write-only and is forwarded to the tree at once, so it should be
            // set before the user works with the tree.
            set { categoriesTree.SupportedCategories = value; }
        }
        /// <summary>
        /// Handels the change of the value of the property <see cref="Selection"/>.
        /// </summary>
        /// <param name="sender">Passed on to the handlers of <see cref="SelectionChanged"/>.</param>
        /// <param name="e">Passed on to the handlers of <see cref="SelectionChanged"/>.</param>
        private void OnCheckedTypesChanged(object sender, EventArgs e)
        {
            // The tree's sender is passed on unchanged, so handlers receive the CategoriesTree and
            // not this control.
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }
        /// <summary>
        /// Handels the 'Click' event of the 'Select All' button by executing the method 
        /// <see cref="ObjectTree.SelectAll()"/> of the categories-tree.
        /// </summary>
        /// <param name="sender"><b>Not used.</b></param>
        /// <param name="e"><b>Not used.</b></param>
        private void OnButtonSelectAllClick(object sender, EventArgs e)
        {
            categoriesTree.SelectAll();
        }
        /// <summary>
        /// Handels the 'Click' event of the 'Select None' button by executing the method 
        /// <see cref="ObjectTree.SelectNone()"/> of the categories-tree.
        /// </summary>
        /// <param name="sender"><b>Not used.</b></param>
        /// <param name="e"><b>Not used.</b></param>
        private void OnButtonSelectNoneClick(object sender, EventArgs e)
        {
            categoriesTree.SelectNone();
        }
        /// <summary>
        /// Handels the 'Click' event of the 'Invert Selection' button by executing the method 
        /// <see cref="ObjectTree.SelectionInvert()"/> of the categories-tree.
        /// </summary>
        /// <param name="sender"><b>Not used.</b></param>
        /// <param name="e"><b>Not used.</b></param>
        private void OnButtonInvertSelectionClick(object sender, EventArgs e)
        {
            categoriesTree.SelectionInvert();
        }
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ObjectTypeEditor));
            btnSelectNothing = new Button();
            btnInvertSelection = new Button();
            btnSelectAll = new Button();
            categoriesTree = new CategoriesTree();
            SuspendLayout();
            // btnSelectNothing
            resources.ApplyResources(btnSelectNothing, "btnSelectNothing");
            btnSelectNothing.Name = "btnSelectNothing";
            btnSelectNothing.Click += OnButtonSelectNoneClick;
            // btnInvertSelection
            resources.ApplyResources(btnInvertSelection, "btnInvertSelection");
            btnInvertSelection.Name = "btnInvertSelection";
            btnInvertSelection.Click += OnButtonInvertSelectionClick;
            // btnSelectAll
            resources.ApplyResources(btnSelectAll, "btnSelectAll");
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Click += OnButtonSelectAllClick;
            // categoriesTree
            categoriesTree.ExtendedCheckBoxes = true;
            resources.ApplyResources(categoriesTree, "categoriesTree");
            categoriesTree.Name = "categoriesTree";
            categoriesTree.CheckedTypesChanged += OnCheckedTypesChanged;
            // ObjectTypeEditor
            Controls.Add(btnSelectNothing);
            Controls.Add(btnInvertSelection);
            Controls.Add(btnSelectAll);
            Controls.Add(categoriesTree);
            Name = "ObjectTypeEditor";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
        }
    }
}
