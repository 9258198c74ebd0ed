/*
 * Options panel for ExtendWallTool with a length field and an OK button. Editing the length moves
 * the tool's WallPoint2 along its extend direction from the start point. OK finishes the tool and
 * pops it from the document's tool stack.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class ToolExtendWallControl : ToolOptionsControl
    {
        private System.Windows.Forms.Label lblLength;
        private Brivelin.CyGUI.Controls.NumericEditor edtLength;
        private System.Windows.Forms.Button btnOk;

        /// <summary>
        /// Without a parent tool every handler here does nothing, because ParentToolAsInputWallTool
        /// is null.
        /// </summary>
        public ToolExtendWallControl()
            : this(null)
        {

        }

        public ToolExtendWallControl(ExtendWallTool parentTool)
            : base(parentTool)
        {
            InitializeComponent();
        }


        public double CurrentLength
        {
            set
            {
                edtLength.Value = value;
            }
        }


        private ExtendWallTool ParentToolAsInputWallTool
        {
            get
            {
                return ParentTool as ExtendWallTool;
            }
        }


        private void edtLength_ValueChanging(object sender, System.EventArgs e)
        {
            // Both while typing and after a commit, the end point is start plus length times
            // direction; for example, start (0,0,0), direction (1,0,0) and length 2.5 give
            // (2.5,0,0).
            if (ParentToolAsInputWallTool != null)
                ParentToolAsInputWallTool.WallPoint2 = ParentToolAsInputWallTool.WallStartPoint + edtLength.Value * ParentToolAsInputWallTool.ExtendDirection;
        }


        private void edtLength_ValueChanged(object sender, System.EventArgs e)
        {
            if (ParentToolAsInputWallTool != null)
                ParentToolAsInputWallTool.WallPoint2 = ParentToolAsInputWallTool.WallStartPoint + edtLength.Value * ParentToolAsInputWallTool.ExtendDirection;
        }


        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (ParentToolAsInputWallTool != null)
            {
                Tool.Result result = ParentToolAsInputWallTool.Finish(false);
                ToolStack toolStack = ParentTool.Document.ToolStack;
                // The tool is popped only when Finish reports neither Cancel nor NoOperation, so
                // an unsuccessful finish leaves it active.
                if (toolStack != null && result != Tool.Result.Cancel && result != Tool.Result.NoOperation)
                    toolStack.Pop(result);
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolExtendWallControl));
            this.lblLength = new System.Windows.Forms.Label();
            this.edtLength = new Brivelin.CyGUI.Controls.NumericEditor();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.edtLength)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLength
            // 
            resources.ApplyResources(this.lblLength, "lblLength");
            this.lblLength.Name = "lblLength";
            // 
            // edtLength
            // 
            this.edtLength.BackColor = System.Drawing.Color.Transparent;
            this.edtLength.LabelVisibility = Brivelin.CyGUI.Controls.LabelVisibility.Hidden;
            resources.ApplyResources(this.edtLength, "edtLength");
            this.edtLength.Name = "edtLength";
            this.edtLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.edtLength.ValueChanging += new System.EventHandler(this.edtLength_ValueChanging);
            this.edtLength.ValueChanged += new System.EventHandler(this.edtLength_ValueChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ToolExtendWallControl
            // 
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.edtLength);
            this.Controls.Add(this.lblLength);
            this.Name = "ToolExtendWallControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.edtLength)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
