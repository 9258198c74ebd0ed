/*
 * Lets the user change the display name and preview picture of a catalog folder. On opening, the
 * current name and picture are read from the folder's ".path" file, or failing that its ".dir"
 * file. Edits in the text box and picture box are kept in previewName and previewImage, and
 * UpdateDialogData copies those fields into the controls. On OK, OnFinishingDialog writes them
 * back to the ".path" file, creating it if absent. With Folder empty nothing is loaded, and the
 * saved file name is just ".path".
 */
#region Using Directives

using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo;


#endregion

namespace Brivelin.CyCatalog
{
public class EditFolderDialog : CyDialog
{
#region Constructors and Destructors

public EditFolderDialog () : base (DialogCreateFlags.DisableStatusBar)
{
  InitializeComponent();
}

/// <summary>
/// previewImage is a bitmap the dialog loads or clones itself, so it is disposed here and cleared.
/// </summary>
protected override void Dispose (bool disposing)
{
  if (disposing)
  {
    if (components != null)
      components.Dispose();

    if (previewImage != null)
    {
      previewImage.Dispose();
      previewImage = null;
    }
  }
  base.Dispose (disposing);
}

#endregion

/// <summary>
/// Folder path without extension; ".path" and ".dir" are appended to it, e.g. "C:\Cat\Tools" gives
/// "C:\Cat\Tools.path".
/// </summary>
public string Folder
{
  set { folder = value; }
  get { return folder; }
}

#region Methods

/// <summary>
/// The typed name lives only in previewName until OnFinishingDialog saves it.
/// </summary>
private void OnNameChanged(object sender, EventArgs e)
{
  previewName = txtName.Text;
}

private void OnPictureClicked(object sender, EventArgs e)
{
  CyOpenFileDialog dialog = new CyOpenFileDialog(CyFileType.ImageFile);
  if (dialog.ShowDialog(this) == DialogResult.OK)
  {
    string absolutePath;
    // A relative choice is resolved against the default paths registered for image files.
    if (PathListItem.IsRelativePath(dialog.ChosenFile))
      absolutePath =
        IOManager.IORegistry[CyFileType.ImageFile].DefaultPaths.GetAbsolutePath(dialog.ChosenFile);
    else
      absolutePath = dialog.ChosenFile;
    // The old bitmap is dropped before loading, so a chosen file that does not exist leaves the
    // preview empty rather than keeping the previous picture.
    if (previewImage != null)
    {
      previewImage.Dispose();
      previewImage = null;
    }
    if (!string.IsNullOrEmpty(absolutePath) && File.Exists(absolutePath))
    {
      previewImage = new Bitmap(absolutePath);
    }
    // Passing false pushes previewName and previewImage into the controls.
    UpdateDialogData(false);
  }
}

protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
{
  if (!string.IsNullOrEmpty(folder))
  {
    PreviewInfo previewInfo = null;
    // The ".path" file takes priority; the ".dir" file is only read when no ".path" file exists.
    string pathFile = this.pathFile;
    if (File.Exists(pathFile)) // is set folder -> read preview from .path-file
      previewInfo = PathFile.CreatePreviewInfo(pathFile);
    else
    {
      string dirPath = folder + ".dir";
      if (File.Exists(dirPath))
        previewInfo = DirFile.CreatePreviewInfo(dirPath);
    }
    if (previewInfo != null)
    {
      previewName = previewInfo.Name;
      if (previewInfo.Image != null)
        previewImage = (Image)previewInfo.Image.Clone();
      previewInfo.Dispose();
    }
  }
  base.OnInitDialog(sender, e);
}

/// <summary>
/// With true this only reports ChangesMade, since the event handlers already keep the fields
/// current; with false it fills the controls from the fields.
/// </summary>
protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
{
  // The flag turns a nested call made while the controls are being set into a no-op.
  if (updatingDialogData)
    return UpdateDialogDataResult.NoChange;
  updatingDialogData = true;
  UpdateDialogDataResult result;
  if (updateDialogData)
  {
    result = UpdateDialogDataResult.ChangesMade;
  }
  else
  {
    txtName.Text = previewName;
    picPreview.Image = previewImage;
    picPreview.Refresh();
    result = UpdateDialogDataResult.ControlsUpdated;
  }
  updatingDialogData = false;
  return result;
}

protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
{
  base.OnFinishingDialog(sender, e);

  // Nothing is written unless the dialog was confirmed with OK.
  if (e.Result != DialogResult.OK)
    return;

  try
  {
    string path = this.pathFile;
    if (File.Exists(path))
    {
      PathFile pathFile = new PathFile();
      if (pathFile.Read(path))
      {
        pathFile.Name = previewName;
        // Without a picture the stored one is kept, since the file cannot be written without one.
        if (previewImage != null)
          pathFile.Image = (Image)previewImage.Clone();
        // The existing file is renamed to ".old" so Write creates a fresh file, and the old copy
        // is deleted only after Write returns; if Write throws, the ".old" file stays on disk.
        string tempPath = Path.ChangeExtension(path, ".old");
        File.Move(path, tempPath);
        pathFile.Write(path);
        File.Delete(tempPath);
      }
      pathFile.Dispose();
    }
    else
    {
      // With no ".path" file yet, a new one is created from the name and a clone of the picture,
      // or null if none was chosen.
      PathFile pathFile = new PathFile(previewName, previewImage != null ? (Image)previewImage.Clone() : null);
      pathFile.Write(path);
      pathFile.Dispose();
    }
  }
  catch (Exception ex)
  {
    // Any failure while saving is logged against the ".path" file name rather than thrown to the
    // caller.
    Logging.Log(this, new BaseInvalidOperationException(this.pathFile, ex));
  }
}
#endregion

#region Properties

private string pathFile
{
  get{ return folder + ".path"; }
}

#endregion

#region Component Designer generated code

private void InitializeComponent ()
{
  System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFolderDialog));
  this.grpName = new System.Windows.Forms.GroupBox();
  this.grpImage = new System.Windows.Forms.GroupBox();
  this.lblHint = new System.Windows.Forms.Label();
  this.picPreview = new System.Windows.Forms.PictureBox();
  this.txtName = new System.Windows.Forms.TextBox();
  this.grpName.SuspendLayout();
  this.grpImage.SuspendLayout();
  ((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
  this.SuspendLayout();
  // 
  // grpName
  // 
  this.grpName.Controls.Add(this.txtName);
  resources.ApplyResources(this.grpName, "grpName");
  this.grpName.Name = "grpName";
  this.grpName.TabStop = false;
  // 
  // grpImage
  // 
  this.grpImage.Controls.Add(this.lblHint);
  this.grpImage.Controls.Add(this.picPreview);
  resources.ApplyResources(this.grpImage, "grpImage");
  this.grpImage.Name = "grpImage";
  this.grpImage.TabStop = false;
  // 
  // lblHint
  // 
  resources.ApplyResources(this.lblHint, "lblHint");
  this.lblHint.Name = "lblHint";
  // 
  // picPreview
  // 
  resources.ApplyResources(this.picPreview, "picPreview");
  this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
  this.picPreview.Cursor = System.Windows.Forms.Cursors.Hand;
  this.picPreview.Name = "picPreview";
  this.picPreview.TabStop = false;
  this.picPreview.Click += new System.EventHandler(this.OnPictureClicked);
  // 
  // txtName
  // 
  resources.ApplyResources(this.txtName, "txtName");
  this.txtName.Name = "txtName";
  this.txtName.TextChanged += new System.EventHandler(this.OnNameChanged);
  // 
  // EditFolderDialog
  // 
  resources.ApplyResources(this, "$this");
  this.Controls.Add(this.grpImage);
  this.Controls.Add(this.grpName);
  this.Cursor = System.Windows.Forms.Cursors.Default;
  this.Name = "EditFolderDialog";
  this.Controls.SetChildIndex(this.grpName, 0);
  this.Controls.SetChildIndex(this.grpImage, 0);
  this.grpName.ResumeLayout(false);
  this.grpName.PerformLayout();
  this.grpImage.ResumeLayout(false);
  ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
  this.ResumeLayout(false);

}

#endregion

#region Data

private string folder;
private string previewName = String.Empty;
private Image previewImage;

private GroupBox grpName;
private GroupBox grpImage;
private PictureBox picPreview;
private TextBox txtName;
private Label lblHint;
private System.ComponentModel.IContainer components;
#endregion
}
}
