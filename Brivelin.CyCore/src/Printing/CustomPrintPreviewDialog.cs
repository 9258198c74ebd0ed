/*
 * Shows a sizable dialog without buttons whose whole client area is a print preview control,
 * titled from a resource string; callers pass the document to preview through Document.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Printing
{
	public class CustomPrintPreviewDialog : CyDialog
  {
    private PrintPreviewControl printPreviewControl;
    private System.ComponentModel.Container components = null;
    
    public CustomPrintPreviewDialog() : base(DialogCreateFlags.NoButtons | DialogCreateFlags.Sizeable)
    {
      this.InitializeComponent();
      
      // Set after InitializeComponent, which clears Text to an empty string.
      this.Text = ResourceHelper.GetString("strPrintPreview");
    }
    
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null) 
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.printPreviewControl = new PrintPreviewControl();
      this.SuspendLayout();

      this.printPreviewControl.AutoZoom = false ;
      this.printPreviewControl.Dock = DockStyle.Fill;
      this.printPreviewControl.Location = new System.Drawing.Point(0, 0);
      this.printPreviewControl.Name = "printPreviewControl";
      this.printPreviewControl.Size = new System.Drawing.Size(560, 674);
      this.printPreviewControl.TabIndex = 0;
      this.printPreviewControl.Zoom = 0.1 ;

      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(596, 674);
      this.Controls.Add(this.printPreviewControl);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Name = "CustomPrintPreviewDialog";
      this.Text = "";
      this.Load += new EventHandler(this.OnDialogLoad);
      
      this.Controls.SetChildIndex(this.printPreviewControl , 0);
      this.ResumeLayout(false);
    }

    void OnPreviewClick(object sender, EventArgs e)
    {
      if ((ModifierKeys & Keys.Shift) == 0)
        this.printPreviewControl.Zoom *= 2;
      else
        this.printPreviewControl.Zoom /= 2;
    }

    void OnDialogLoad(object sender, EventArgs e)
    {
      // Until load the preview uses a fixed zoom of 0.1; switching AutoZoom on here lets the
      // control fit the pages to the dialog's size.
      this.printPreviewControl.AutoZoom = true ;
    }


    public PrintDocument Document
    {
      get { return (PrintDocument) this.printPreviewControl.Document; }
      set 
      { 
        this.printPreviewControl.Document = value; 
      }
    }
  }
}
