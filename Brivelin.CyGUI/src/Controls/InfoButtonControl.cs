/*
 * Shows an image button that switches to a second, mouse-over image while the pointer is over it,
 * and shows a message box with the control's Text when that image is clicked. The two picture
 * boxes overlap: the enter handler shows pictureBoxMover and hides pictureBox, and the leave
 * handler reverses this. The same Text also feeds the tooltip that is set on each mouse enter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Summary description for InfoButton.
	/// </summary>
	public class InfoButtonControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ToolTip tt;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.PictureBox pictureBoxMover;

		public InfoButtonControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Created outside components and with no hover delay, so Dispose releases it
			// separately.
			tt = new ToolTip();
			tt.AutomaticDelay = 0;
		} // InfoButtonControl

		private void InfoButtonControl_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show(Text);
		} // InfoButtonControl_Click


		#region Overridden Properties
		[Browsable(true)]
		[Description("The main text that will appear in the MessageBox shown after clicking the button.")]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		} // Text
		#endregion // Overridden properties


		/// <summary>
		/// Write-only; the image goes to the normal picture box and cannot be read back.
		/// </summary>
		public Image ButtonImage
		{
			set { pictureBox.Image = value; }
		} // ButtonImage


		public Image ButtonImageMouseOver
		{
			set { pictureBoxMover.Image = value; }
		} // ButtonImageMouseOver


		#region Events
		private void InfoButtonControl_MouseEnter(object sender, System.EventArgs e)
		{
			pictureBoxMover.Visible = true;
			pictureBox.Visible = false;
			
			// The tooltip text is refreshed on every entry, so a changed Text shows up without
			// extra calls.
			tt.SetToolTip(pictureBoxMover, this.Text);
		} // InfoButtonControl_MouseEnter

		private void InfoButtonControl_MouseLeave(object sender, System.EventArgs e)
		{
			pictureBoxMover.Visible = false;
			pictureBox.Visible = true;
		} // InfoButtonControl_MouseLeave
		#endregion


		#region Destruction
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent here never assigns components, so this check guards against
				// a null field.
				if(components != null)
				{
					components.Dispose();
				}
				if(tt != null)
				{
					tt.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoButtonControl));
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.pictureBoxMover = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMover)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabStop = false;
			this.pictureBox.MouseEnter += new System.EventHandler(this.InfoButtonControl_MouseEnter);
			this.pictureBox.MouseHover += new System.EventHandler(this.InfoButtonControl_MouseLeave);
			// 
			// pictureBoxMover
			// 
			resources.ApplyResources(this.pictureBoxMover, "pictureBoxMover");
			this.pictureBoxMover.Name = "pictureBoxMover";
			this.pictureBoxMover.TabStop = false;
			this.pictureBoxMover.Click += new System.EventHandler(this.InfoButtonControl_Click);
			this.pictureBoxMover.MouseEnter += new System.EventHandler(this.InfoButtonControl_MouseEnter);
			this.pictureBoxMover.MouseLeave += new System.EventHandler(this.InfoButtonControl_MouseLeave);
			// 
			// InfoButtonControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.pictureBoxMover);
			this.Controls.Add(this.pictureBox);
			this.Name = "InfoButtonControl";
			this.MouseEnter += new System.EventHandler(this.InfoButtonControl_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.InfoButtonControl_MouseLeave);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMover)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	} // class InfoButtonControl
} // namespace Brivelin.CyGUI.Controls
