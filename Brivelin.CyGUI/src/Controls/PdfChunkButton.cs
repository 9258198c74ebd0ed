/*
 * Lets the user open a PDF held in memory: the assigned file chunk's bytes are written to a new
 * temporary .pdf file, which is then handed to the shell to open. PdfChunk ties the control's
 * Enabled state to whether a chunk is set, and the click handler writes and opens the file,
 * logging any failure.
 */
namespace Brivelin.CyGUI.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.IO;

	public class PdfChunkButton : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Chunk whose ChunkData bytes are written out on each click. Null means there is nothing
		/// to show.
		/// </summary>
		private Brivelin.PrilaZo.IO.FileChunk _chunk;

		//-------------------------------------------------------------------------
		public PdfChunkButton()
		{
			// InitializeComponent sets Enabled from the resources, so the disabling must come
			// after it.
			InitializeComponent();
			// The button stays disabled until a chunk is assigned through PdfChunk.
			this.Enabled=false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		//-------------------------------------------------------------------------
		#region public Properties
		[DefaultValue(null)]
		public Brivelin.PrilaZo.IO.FileChunk PdfChunk
		{
			get{ return _chunk; }
			// Assigning null disables the control again.
			set{ _chunk=value; Enabled=(_chunk!=null);}
		}
		#endregion

		//-------------------------------------------------------------------------
		#region event handlers
		private void btnPdf_Click(object sender, System.EventArgs e)
		{
			if( _chunk != null )
			{
				try
				{
					// The .pdf extension lets the shell open the file with the registered PDF
					// handler. FileMode.Create overwrites any file already at that path.
					string path = System.IO.Path.ChangeExtension( System.IO.Path.GetTempFileName(), ".pdf" );
					System.IO.FileStream file = new System.IO.FileStream( path, System.IO.FileMode.Create );
					try
					{
						file.Write( _chunk.ChunkData, 0, _chunk.ChunkData.Length );
					}
					finally
					{
						// Closing in finally releases the file before the shell opens it. If Write
						// throws, the outer catch logs the error and the file is not opened.
						file.Close();
					}
					// Only failures to open the file are shown to the user. Write failures are
					// only logged.
					try
					{
						System.Diagnostics.Process.Start(path);
					}
					catch( Exception exc )
					{
						Logging.Log( this, exc );
						MessageBox.Show(exc.Message);
					}
				}
				catch( Exception exc )
				{
					Logging.Log( this, exc );
				}
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Infragistics.Win.Misc.UltraButton btnPdf;

        private System.Windows.Forms.ToolTip btnPdfToolTip;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PdfChunkButton));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.btnPdf = new Infragistics.Win.Misc.UltraButton();
            this.btnPdfToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnPdf
            // 
            this.btnPdf.AccessibleDescription = resources.GetString("btnPdf.AccessibleDescription");
            this.btnPdf.AccessibleName = resources.GetString("btnPdf.AccessibleName");
            this.btnPdf.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnPdf.Anchor")));
            appearance1.Image = resources.GetObject("appearance1.Image");
            this.btnPdf.Appearance = appearance1;
            this.btnPdf.AutoSize = ((bool)(resources.GetObject("btnPdf.AutoSize")));
            this.btnPdf.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPdf.BackgroundImage")));
            this.btnPdf.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPButton;
            this.btnPdf.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnPdf.Dock")));
            this.btnPdf.Enabled = ((bool)(resources.GetObject("btnPdf.Enabled")));
            this.btnPdf.Font = ((System.Drawing.Font)(resources.GetObject("btnPdf.Font")));
            this.btnPdf.ImageSize = new System.Drawing.Size(32, 32);
            this.btnPdf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPdf.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnPdf.ImeMode")));
            this.btnPdf.Location = ((System.Drawing.Point)(resources.GetObject("btnPdf.Location")));
            this.btnPdf.Name = "btnPdf";
            this.btnPdf.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnPdf.RightToLeft")));
            this.btnPdf.Size = ((System.Drawing.Size)(resources.GetObject("btnPdf.Size")));
            this.btnPdf.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnPdf.TabIndex = ((int)(resources.GetObject("btnPdf.TabIndex")));
            this.btnPdf.Text = resources.GetString("btnPdf.Text");
            this.btnPdfToolTip.SetToolTip(this.btnPdf, resources.GetString("btnPdf.ToolTip"));
            this.btnPdf.Visible = ((bool)(resources.GetObject("btnPdf.Visible")));
            this.btnPdf.Click += new System.EventHandler(this.btnPdf_Click);
            // 
            // PdfChunkButton
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.btnPdf);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PdfChunkButton";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.btnPdfToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);
        }
        #endregion
	}
}
