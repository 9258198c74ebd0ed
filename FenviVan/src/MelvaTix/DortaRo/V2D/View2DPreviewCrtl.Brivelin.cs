/*
 * Creates the redraw and mouse-wheel timers inside a component container that Dispose releases
 * with the control, and wires the control's size, resize, focus and click events to their
 * handlers.
 */
namespace FenviVan.MelvaTix.DortaRo.V2D
{
    partial class View2DPreviewCrtl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(View2DPreviewCrtl));
            this.m_reDrawTimer = new System.Windows.Forms.Timer(this.components);
            this.m_mouseWheelTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // m_reDrawTimer
            // 
            this.m_reDrawTimer.Tick += new System.EventHandler(this.ReDrawTimer_Tick);
            // 
            // m_mouseWheelTimer
            // 
            this.m_mouseWheelTimer.Tick += new System.EventHandler(this.MouseWheelTimer_Tick);
            // 
            // View2DPreviewCrtl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Name = "View2DPreviewCrtl";
            this.SizeChanged += new System.EventHandler(this.SizeViewChanged);
            this.Click += new System.EventHandler(this.ERoundCtrl_Click);
            this.Enter += new System.EventHandler(this.ERoundCtrl_Enter);
            this.Leave += new System.EventHandler(this.ERoundCtrl_Leave);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ERoundCtrl_MouseClick);
            this.Resize += new System.EventHandler(this.InsertedRep2D);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer m_reDrawTimer;
        private System.Windows.Forms.Timer m_mouseWheelTimer;
    }
}
