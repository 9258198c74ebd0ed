/*
 * Designer half of the RoofStructureManuell control. InitializeComponent builds one group box
 * holding three checkboxes, a button and a label, and takes all texts, sizes and positions from
 * the class's resources. Layout is suspended while the children are added and resumed afterwards,
 * and Dispose releases the designer container.
 */
namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    using System.Windows.Forms;
    using System.Drawing;

    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Sketches;
    using Brivelin.CyVisu;
    using Brivelin.CyGUI.Controls;

    using FenviVan.MelvaTix.Elements.Roof;
    using FenviVan.MelvaTix.DortaRo.RoofWindZone;

    public partial class RoofStructureManuell
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal releases the container; the finalizer path passes false and
            // skips managed objects.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base call runs last, so the container goes before the control and its children
            // are torn down.
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofStructureManuell));
            this.boxComment = new Infragistics.Win.Misc.UltraGroupBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btRemoveManuelFrooze = new System.Windows.Forms.Button();
            this.lbComment = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.boxComment)).BeginInit();
            this.boxComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // boxComment
            // 
            this.boxComment.Controls.Add(this.checkBox3);
            this.boxComment.Controls.Add(this.checkBox2);
            this.boxComment.Controls.Add(this.checkBox1);
            this.boxComment.Controls.Add(this.btRemoveManuelFrooze);
            this.boxComment.Controls.Add(this.lbComment);
            resources.ApplyResources(this.boxComment, "boxComment");
            this.boxComment.Name = "boxComment";
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // btRemoveManuelFrooze
            // 
            resources.ApplyResources(this.btRemoveManuelFrooze, "btRemoveManuelFrooze");
            this.btRemoveManuelFrooze.Name = "btRemoveManuelFrooze";
            this.btRemoveManuelFrooze.UseVisualStyleBackColor = true;
            // 
            // lbComment
            // 
            resources.ApplyResources(this.lbComment, "lbComment");
            this.lbComment.Name = "lbComment";
            // 
            // RoofStructureManuell
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.boxComment);
            this.Name = "RoofStructureManuell";
            ((System.ComponentModel.ISupportInitialize)(this.boxComment)).EndInit();
            this.boxComment.ResumeLayout(false);
            this.boxComment.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The group box is the control's only direct child; the other five fields sit inside it.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox boxComment;
        private System.Windows.Forms.Button btRemoveManuelFrooze;
        private System.Windows.Forms.Label lbComment;
        private CheckBox checkBox3;
        private CheckBox checkBox2;
        private CheckBox checkBox1;
    }
}
