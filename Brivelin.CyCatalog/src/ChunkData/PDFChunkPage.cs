/*
 * Edits a PDF chunk. The page either keeps the bytes of a chunk handed to ReadChunk, or, once the
 * user picks a file through the path label, WriteChunk reads that file into a new chunk. The path
 * label's text decides which source is used, so it also serves as state. Showing the document
 * writes the chunk bytes to a temp file and starts it as a process. Each temp file name is
 * recorded and deleted when the parent form closes, which is why the constructor subscribes to the
 * parent's Closed event.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Infragistics.Win.Misc;

using Brivelin.CyGUI;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCatalog.ChunkData
{
  #region PDFChunkDataPage
  public class PDFChunkPage : ChunkDataPage
  {
    /// <summary>
    /// Creates a page for a UserControl that will be embedded in the ChunkDataDlg.
    /// </summary>
    public PDFChunkPage(Form parent)
      :base(BrivelinChunkIDs.CYG_CHUNK_ID_PDF, ResourceHelper.GetString("strChunkPDFDescription"))
    {
      InitializeComponent();

      // hook up the close method so we can clean up our temp file
      if(parent != null)
        parent.Closed += new EventHandler(PDFChunkPage_Closed);
      
      // Kept so the Closed handler can unsubscribe itself; with a null parent no handler is added,
      // so the temp files are never deleted.
      m_parent = parent; // cache off our parent so we can remove the close handler
    }
    #region ChunkDataPage members
    #region ChunkDataPage overrides
    /// <summary>
    /// Initializes this page to what should be the default presentation for when a user creates a new chunk.
    /// </summary>
    public override void Initialize()
    {
    }
    public override void ReadChunk(FileChunk fileChunk)
    {
      m_fileChunk = fileChunk;
      m_btnShowPDF.Enabled = true;
      // WriteChunk compares the label against this same resource string to decide whether to keep
      // the embedded bytes.
      m_pathLabel.Text = ResourceHelper.GetString("strEmbeddedFile");
      // Clearing the flag makes the show button write this chunk's bytes to a temp file instead of
      // launching the label's path.
      m_bInitializing = false;
    }
    public override FileChunk WriteChunk()
    {
      FileChunk fileChunk = null;
      try
      {
        fileChunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PDF);
        
        // While the label still shows the embedded chunk, its bytes are kept; otherwise the path
        // label's text is taken as the file to embed; if it does not open, the catch returns null.
        if(m_fileChunk != null && m_pathLabel.Text == ResourceHelper.GetString("strEmbeddedFile"))
        {
          fileChunk.ChunkData = m_fileChunk.ChunkData;
          return fileChunk;
        }
        // Reached when no chunk was read or the user picked a file; label text that is not a
        // readable path throws, and the catch returns null.
        FileInfo fInfo = new FileInfo(m_pathLabel.Text);
        
        // read the file and save it out in the chunk
        System.IO.FileStream fileStream = fInfo.Open(FileMode.Open);
        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);
        fileChunk.ChunkData = new byte[(int)fileStream.Length];
        binaryReader.Read(fileChunk.ChunkData, 0, (int)fileStream.Length);

        fileStream.Close();
      }
      catch
      {
        return null;
      }
      finally
      {
        // Runs on every exit, including the early return above and the catch's null return, so any
        // chunk created here is closed before control leaves.
        if(fileChunk != null)
          fileChunk.Close();
      }

      return fileChunk;
    }
    #endregion 
    #endregion
    #region Events
    private void pathLabel_Click(object sender, System.EventArgs e)
    {
      System.Windows.Forms.OpenFileDialog dialog = new OpenFileDialog();
      dialog.Filter = ResourceHelper.GetString("strPDFFile");
        
      if(dialog.ShowDialog(this) == DialogResult.OK)
        m_pathLabel.Text = dialog.FileName;

      // The button is enabled even when the dialog is cancelled, and the label then keeps its
      // previous text.
      m_btnShowPDF.Enabled = true;
    }
    private void btnShowPDF_Click(object sender, System.EventArgs e)
    {
      // Before ReadChunk runs there are no chunk bytes, so the label's path is launched directly;
      // afterwards the chunk is first copied to a temp file.
      if(!m_bInitializing)
      {
        int i = 1;
        bool done = false;

        // we create a temporary file from the resource chunk and write it to the temp directory.  After the
        // Dlg closes we delete it.  we have to pick a name that doesn't already exist since showing the
        // same object chunk within multiple ObjectDlgs will result in multiple temp files
        m_tempFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CygObj.pdf");
        while(!done)
        {
          //
          // open the file, write the chunk data and return the name of the created file
          //
          try
          {
            FileInfo tmpFileInfo = new FileInfo(m_tempFileName);
            // Create truncates an existing file, so no old bytes stay past the new data.
            FileStream tmpFileStream = tmpFileInfo.Open(FileMode.Create);
            tmpFileStream.Write(m_fileChunk.ChunkData, 0, m_fileChunk.ChunkData.Length);

            tmpFileStream.Close();
            done = true;
            m_tempFileName = tmpFileStream.Name;
            m_tempFileNames.Add(m_tempFileName);
          }
          catch(Exception ex)
          {
            // Only a name that is already taken is worth retrying under another name.
            if(!File.Exists(m_tempFileName))
            {
              MessageBox.Show(ex.Message);
              return;
            }
            string nameNoExt = System.IO.Path.GetFileNameWithoutExtension(m_tempFileName);
            // Each retry appends the next counter to the current name: a failing CygObj.pdf
            // becomes CygObj1.pdf, and if that fails too, CygObj12.pdf.
            nameNoExt += (i++).ToString();
            m_tempFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_tempFileName),
              nameNoExt + System.IO.Path.GetExtension(m_tempFileName));
            continue;
          }
        }
      }

      System.Diagnostics.Process pSubProcess = new Process(); 
      // Path.Combine returns its second argument when that is rooted, so the full path taken from
      // the stream name is used unchanged.
      pSubProcess.StartInfo.FileName = m_bInitializing ? m_pathLabel.Text : System.IO.Path.Combine(System.IO.Path.GetTempPath(), m_tempFileName);
      try
      {
        pSubProcess.Start();
      }
      catch(Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Every temp file written by this page, including those from repeated clicks, is deleted.
    /// </summary>
    private void PDFChunkPage_Closed(object sender, System.EventArgs e)
    {
      // delete the temporary files created for the pdf
      foreach(string tempFileName in m_tempFileNames)
      {
        // A failed delete is logged, and the loop goes on with the remaining names.
        try
        {
          if (File.Exists(tempFileName))
            File.Delete(tempFileName);
        }
        catch (Exception ex)
        {
          Brivelin.PrilaZo.Logging.Log(this, "ReadChunk", ex.Message, Brivelin.PrilaZo.LoggingType.Error);
        }
      }

      // A new delegate for the same target and method compares equal, so it removes the handler
      // that the constructor added.
      if(m_parent != null)
        m_parent.Closed -= new EventHandler(PDFChunkPage_Closed);
    }
    #endregion
    #region WinForms Designer Generated Code
    #region Data Members
    Brivelin.CyGUI.Controls.PathLabel m_pathLabel;
    Label m_lblDocument;
    UltraButton m_btnShowPDF;

    bool m_bInitializing = true;
    FileChunk m_fileChunk;
    
    string m_tempFileName = string.Empty;
    System.Collections.Specialized.StringCollection m_tempFileNames = new System.Collections.Specialized.StringCollection();
    readonly Form m_parent;
    #endregion
    private void InitializeComponent()
    {
      System.Resources.ResourceManager cRes = new System.Resources.ResourceManager(typeof(PDFChunkPage));
      this.m_pathLabel = new Brivelin.CyGUI.Controls.PathLabel();
      this.m_lblDocument = new System.Windows.Forms.Label();
      this.m_btnShowPDF = new Infragistics.Win.Misc.UltraButton();
      this.SuspendLayout();
      // 
      // pathLabel
      // 
      this.m_pathLabel.AccessibleDescription = cRes.GetString("pathLabel.AccessibleDescription");
      this.m_pathLabel.AccessibleName = cRes.GetString("pathLabel.AccessibleName");
      this.m_pathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(cRes.GetObject("pathLabel.Anchor")));
      this.m_pathLabel.AutoSize = ((bool)(cRes.GetObject("pathLabel.AutoSize")));
      this.m_pathLabel.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.m_pathLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_pathLabel.Dock = ((System.Windows.Forms.DockStyle)(cRes.GetObject("pathLabel.Dock")));
      this.m_pathLabel.Enabled = ((bool)(cRes.GetObject("pathLabel.Enabled")));
      this.m_pathLabel.Font = ((System.Drawing.Font)(cRes.GetObject("pathLabel.Font")));
      this.m_pathLabel.Image = ((System.Drawing.Image)(cRes.GetObject("pathLabel.Image")));
      this.m_pathLabel.ImageAlign = ((System.Drawing.ContentAlignment)(cRes.GetObject("pathLabel.ImageAlign")));
      this.m_pathLabel.ImageIndex = ((int)(cRes.GetObject("pathLabel.ImageIndex")));
      this.m_pathLabel.ImeMode = ((System.Windows.Forms.ImeMode)(cRes.GetObject("pathLabel.ImeMode")));
      this.m_pathLabel.Location = ((System.Drawing.Point)(cRes.GetObject("pathLabel.Location")));
      this.m_pathLabel.Name = "pathLabel";
      this.m_pathLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(cRes.GetObject("pathLabel.RightToLeft")));
      this.m_pathLabel.Size = ((System.Drawing.Size)(cRes.GetObject("pathLabel.Size")));
      this.m_pathLabel.TabIndex = ((int)(cRes.GetObject("pathLabel.TabIndex")));
      this.m_pathLabel.Text = cRes.GetString("pathLabel.Text");
      this.m_pathLabel.TextAlign = ((System.Drawing.ContentAlignment)(cRes.GetObject("pathLabel.TextAlign")));
      this.m_pathLabel.Visible = ((bool)(cRes.GetObject("pathLabel.Visible")));
      this.m_pathLabel.Click += new System.EventHandler(this.pathLabel_Click);
      // 
      // lblDocument
      // 
      this.m_lblDocument.AccessibleDescription = cRes.GetString("lblDocument.AccessibleDescription");
      this.m_lblDocument.AccessibleName = cRes.GetString("lblDocument.AccessibleName");
      this.m_lblDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(cRes.GetObject("lblDocument.Anchor")));
      this.m_lblDocument.AutoSize = ((bool)(cRes.GetObject("lblDocument.AutoSize")));
      this.m_lblDocument.Dock = ((System.Windows.Forms.DockStyle)(cRes.GetObject("lblDocument.Dock")));
      this.m_lblDocument.Enabled = ((bool)(cRes.GetObject("lblDocument.Enabled")));
      this.m_lblDocument.Font = ((System.Drawing.Font)(cRes.GetObject("lblDocument.Font")));
      this.m_lblDocument.Image = ((System.Drawing.Image)(cRes.GetObject("lblDocument.Image")));
      this.m_lblDocument.ImageAlign = ((System.Drawing.ContentAlignment)(cRes.GetObject("lblDocument.ImageAlign")));
      this.m_lblDocument.ImageIndex = ((int)(cRes.GetObject("lblDocument.ImageIndex")));
      this.m_lblDocument.ImeMode = ((System.Windows.Forms.ImeMode)(cRes.GetObject("lblDocument.ImeMode")));
      this.m_lblDocument.Location = ((System.Drawing.Point)(cRes.GetObject("lblDocument.Location")));
      this.m_lblDocument.Name = "lblDocument";
      this.m_lblDocument.RightToLeft = ((System.Windows.Forms.RightToLeft)(cRes.GetObject("lblDocument.RightToLeft")));
      this.m_lblDocument.Size = ((System.Drawing.Size)(cRes.GetObject("lblDocument.Size")));
      this.m_lblDocument.TabIndex = ((int)(cRes.GetObject("lblDocument.TabIndex")));
      this.m_lblDocument.Text = cRes.GetString("lblDocument.Text");
      this.m_lblDocument.TextAlign = ((System.Drawing.ContentAlignment)(cRes.GetObject("lblDocument.TextAlign")));
      this.m_lblDocument.Visible = ((bool)(cRes.GetObject("lblDocument.Visible")));
      // 
      // btnShowPDF
      // 
      this.m_btnShowPDF.AccessibleDescription = cRes.GetString("btnShowPDF.AccessibleDescription");
      this.m_btnShowPDF.AccessibleName = cRes.GetString("btnShowPDF.AccessibleName");
      this.m_btnShowPDF.Anchor = ((System.Windows.Forms.AnchorStyles)(cRes.GetObject("btnShowPDF.Anchor")));
      this.m_btnShowPDF.AutoSize = ((bool)(cRes.GetObject("btnShowPDF.AutoSize")));
      this.m_btnShowPDF.BackgroundImage = ((System.Drawing.Image)(cRes.GetObject("btnShowPDF.BackgroundImage")));
      this.m_btnShowPDF.ButtonStyle = ((Infragistics.Win.UIElementButtonStyle)(14));
      this.m_btnShowPDF.Dock = ((System.Windows.Forms.DockStyle)(cRes.GetObject("btnShowPDF.Dock")));
      this.m_btnShowPDF.Enabled = ((bool)(cRes.GetObject("btnShowPDF.Enabled")));
      this.m_btnShowPDF.Font = ((System.Drawing.Font)(cRes.GetObject("btnShowPDF.Font")));
      this.m_btnShowPDF.ImeMode = ((System.Windows.Forms.ImeMode)(cRes.GetObject("btnShowPDF.ImeMode")));
      this.m_btnShowPDF.Location = ((System.Drawing.Point)(cRes.GetObject("btnShowPDF.Location")));
      this.m_btnShowPDF.Name = "btnShowPDF";
      this.m_btnShowPDF.RightToLeft = ((System.Windows.Forms.RightToLeft)(cRes.GetObject("btnShowPDF.RightToLeft")));
      this.m_btnShowPDF.Size = ((System.Drawing.Size)(cRes.GetObject("btnShowPDF.Size")));
      this.m_btnShowPDF.TabIndex = ((int)(cRes.GetObject("btnShowPDF.TabIndex")));
      this.m_btnShowPDF.Text = cRes.GetString("btnShowPDF.Text");
      this.m_btnShowPDF.Visible = ((bool)(cRes.GetObject("btnShowPDF.Visible")));
      this.m_btnShowPDF.Click += new System.EventHandler(this.btnShowPDF_Click);
      // 
      // PDFChunkPage
      // 
      this.AccessibleDescription = cRes.GetString("$this.AccessibleDescription");
      this.AccessibleName = cRes.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(cRes.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(cRes.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(cRes.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(cRes.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.m_btnShowPDF);
      this.Controls.Add(this.m_pathLabel);
      this.Controls.Add(this.m_lblDocument);
      this.Enabled = ((bool)(cRes.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(cRes.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(cRes.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(cRes.GetObject("$this.Location")));
      this.Name = "PDFChunkPage";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(cRes.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(cRes.GetObject("$this.Size")));
      this.ResumeLayout(false);

    }
    #endregion
  }
  #endregion
}
