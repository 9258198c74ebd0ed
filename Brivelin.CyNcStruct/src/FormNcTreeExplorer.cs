/*
 * Shows an NcTree in a TreeView through an NcTreeView helper that wraps the form's control. The
 * with* properties only forward to that helper, and the tree is filled in the Load handler. Flags
 * set after construction and before the form loads are therefore already in place when
 * FillTreeView runs.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

namespace Brivelin.CyNcStruct
{
    public class FormNcTreeExplorer : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TreeView treeView;
        private System.ComponentModel.Container components = null;
        private NcTree      refTree;
        private NcTreeView  tView;

        internal System.Windows.Forms.TreeView dw
        {
            get { return this.treeView; }
            set { this.treeView = value; }
        }

        /// <summary>
        /// These flags live in tView rather than in the form, so they are only usable after the
        /// constructor has created it.
        /// </summary>
        public bool withParameter
        {
            get { return (tView.withParameter); }
            set { tView.withParameter = value; }
        }
        public bool withMovements
        {
            get { return (tView.withMovements); }
            set { tView.withMovements = value; } 
        }
        public bool withAttributs
        {
            get { return (tView.withAttributs); }
            set { tView.withAttributs = value; } 
        }
        public bool withSolids
        {
            get { return (tView.withSolids); } 
            set { tView.withSolids = value; } 
        }
        public bool withMachineNumber
        {
            get { return (tView.withMachineNumber); } 
            set { tView.withMachineNumber = value; }
        }
        public bool withLayerNumber
        {
            get { return (tView.withLayerNumber); }
            set { tView.withLayerNumber = value; }
        }
        public bool withJoints
        {
            get { return (tView.withJoints); }
            set { tView.withJoints = value; }
        }
        public bool withRootNode
        {
            get { return (tView.withRootNode); }
            set { tView.withRootNode = value; }
        }

        public FormNcTreeExplorer(NcTree tree)
        {
            // InitializeComponent must run first, because NcTreeView is handed the treeView
            // control that it creates.
            InitializeComponent();
            refTree = tree;
            tView = new NcTreeView(treeView, refTree);
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode fuer die Designerunterstuetzung. Der Inhalt der
        /// Methode darf nicht mit dem Code-Editor geaendert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNcTreeExplorer));
            this.treeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.Name = "treeView";
            // 
            // FormNcTreeExplorer
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.treeView);
            this.Name = "FormNcTreeExplorer";
            this.Load += new System.EventHandler(this.FormNcTreeExplorer_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void FormNcTreeExplorer_Load(object sender, System.EventArgs e)
        {
            // Filling waits for Load, so option flags set between construction and showing the
            // form are already in place.
            tView.FillTreeView();
        }
    }
}
