/*
 * Shows and edits a symbol chunk in a 2D view. ReadChunk loads a symbol from a chunk,
 * btnOpenSymbolFile_Click loads one from a file through a registered symbol loader, and WriteChunk
 * turns the current symbol back into a chunk. m_bSymbolValid records that the page's Load handler
 * has run. Before that, ReadChunk only caches the symbol, and Load adds its objects to the view.
 * ReadChunk, WriteChunk and the open-file handler log exceptions rather than let them escape.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyGUI;
using Brivelin.PrilaZo.IO;

using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Serialization;

namespace Brivelin.CyCatalog.ChunkData
{
  #region SymbolChunkPage
  public class SymbolChunkPage : ChunkDataPage
  {
    #region Constructors
    public SymbolChunkPage()
      :base(BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL, ResourceHelper.GetString("strChunkSymbolDescription"))
    {
      InitializeComponent();
    }
    #endregion

    #region ChunkDataPage members
    #region ChunkDataPageTemplate overrides
    public override void Initialize()
    {
    }
    public override void ReadChunk(FileChunk fileChunk)
    {
      if(fileChunk == null)
        return;

      try
      {
        // Once the page has loaded, the old symbol's objects are removed before the new ones are
        // added below.
        if(m_symbol != null && m_bSymbolValid)
          // just clear out the view
          m_view2DControl1.ClearView();

        // load the symbol, cache off the xform and get the V2DObjects
        m_symbol = SymbolLoader.ReadSymbolChunk(fileChunk);
        if(m_symbol == null)
          return;

        V2DObjectList v2DObjects = m_symbol.V2DObjects;

        // set the transformation so the local view will display the objects correctly
        if(m_symbol.Transformation != null && m_symbol.Transformation != Matrix4.identityMatrix)
          v2DObjects.Transform(m_symbol.Transformation);

        if(m_bSymbolValid)
          m_view2DControl1.Add(v2DObjects, true);
      }
      catch(Exception ex)
      {
        Brivelin.PrilaZo.Logging.Log(this, "ReadChunk", ex.Message, Brivelin.PrilaZo.LoggingType.Error);
      }
    }
    public override FileChunk WriteChunk()
    {
      try
      {
        // No symbol, or one with no objects, yields null, and so does a failure while creating the
        // chunk.
        if(m_symbol != null && m_symbol.V2DObjects != null && m_symbol.V2DObjects.Count > 0)
          return DortaRo.CreateSymbolChunk(m_symbol);
      }
      catch(Exception ex)
      {
        Brivelin.PrilaZo.Logging.Log(this, "WriteChunk", ex.Message, Brivelin.PrilaZo.LoggingType.Error);
      }

      return null;
    }
    #endregion
    #endregion
    #region Events
    /// <summary>
    /// Lets the user load a symbol from a file and shows it in the view.
    /// </summary>
    private void btnOpenSymbolFile_Click(object sender, System.EventArgs e)
    {
      try
      {
        // The registry entry for the symbol file type supplies the loaders that the dialog offers.
        IORegister register = IOManager.IORegistry[CyFileType.Symbol];

        CyOpenFileDialog dlg = new CyOpenFileDialog(CyFileType.Symbol, register.Loaders);
        if(DialogResult.OK == dlg.ShowDialog())
        {
          // If the chosen loader is not a SymbolLoader, the handler ends without touching the
          // symbol or the view.
          SymbolLoader symbolLoader = dlg.ChosenLoader as SymbolLoader;
          if(symbolLoader != null)
          {
            // A symbol that does not load leaves the current one, which the view then shows again.
            PersistentSymbol symbol = symbolLoader.LoadSymbol(dlg.ChosenFile);
            if(symbol != null)
              m_symbol = symbol;
            if(m_view2DControl1 != null)
              m_view2DControl1.ClearView();
            if(m_symbol != null && m_symbol.V2DObjects != null && m_symbol.V2DObjects.Count > 0 &&
              m_view2DControl1 != null)
            {
              m_view2DControl1.Add(m_symbol.V2DObjects, true);
            }
          }
        }
      }
      catch(Exception ex)
      {
        Brivelin.PrilaZo.Logging.Log(this, "btnOpenSymbolFile_Click", ex.Message, Brivelin.PrilaZo.LoggingType.Error);
      }
    }
    /// <summary>
    /// Event handler for the page load; shows the current symbol.
    /// </summary>
    private void ChunkDataPage_Load(object sender, System.EventArgs e)
    {
      m_view2DControl1.ClearView();
      if(m_symbol != null && m_symbol.V2DObjects != null && m_symbol.V2DObjects.Count > 0)
        m_view2DControl1.Add(m_symbol.V2DObjects, true);

      // From here on, ReadChunk refreshes the view itself.
      m_bSymbolValid = true;
    }
    #endregion
    #region WinForms Designer Generated Code
    #region Data Members
    Button m_btnOpenSymbolFile;
    View2DControl m_view2DControl1;

    PersistentSymbol m_symbol;

    // this is a flag to indicate that the page has been loaded at least once.  it can just be loaded the first 
    // time.    After that, the view needs to be cleared, the chunk loaded, and the V2D objects added to the view.
    bool m_bSymbolValid = false;
    #endregion
    private void InitializeComponent()
    {
      System.Resources.ResourceManager cRes = new System.Resources.ResourceManager(typeof(SymbolChunkPage));
      this.m_view2DControl1 = new View2DControl();
      this.m_btnOpenSymbolFile = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // view2DControl1
      // 
      this.m_view2DControl1.AccessibleDescription = cRes.GetString("view2DControl1.AccessibleDescription");
      this.m_view2DControl1.AccessibleName = cRes.GetString("view2DControl1.AccessibleName");
      this.m_view2DControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(cRes.GetObject("view2DControl1.Anchor")));
      this.m_view2DControl1.AutoScroll = ((bool)(cRes.GetObject("view2DControl1.AutoScroll")));
      this.m_view2DControl1.AutoScrollMargin = ((System.Drawing.Size)(cRes.GetObject("view2DControl1.AutoScrollMargin")));
      this.m_view2DControl1.AutoScrollMinSize = ((System.Drawing.Size)(cRes.GetObject("view2DControl1.AutoScrollMinSize")));
      this.m_view2DControl1.BackColor = System.Drawing.Color.White;
      this.m_view2DControl1.BackgroundImage = ((System.Drawing.Image)(cRes.GetObject("view2DControl1.BackgroundImage")));
      this.m_view2DControl1.Dock = ((System.Windows.Forms.DockStyle)(cRes.GetObject("view2DControl1.Dock")));
      this.m_view2DControl1.Enabled = ((bool)(cRes.GetObject("view2DControl1.Enabled")));
      this.m_view2DControl1.Font = ((System.Drawing.Font)(cRes.GetObject("view2DControl1.Font")));
      this.m_view2DControl1.ImeMode = ((System.Windows.Forms.ImeMode)(cRes.GetObject("view2DControl1.ImeMode")));
      this.m_view2DControl1.Location = ((System.Drawing.Point)(cRes.GetObject("view2DControl1.Location")));
      this.m_view2DControl1.Name = "view2DControl1";
      this.m_view2DControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(cRes.GetObject("view2DControl1.RightToLeft")));
      this.m_view2DControl1.Size = ((System.Drawing.Size)(cRes.GetObject("view2DControl1.Size")));
      this.m_view2DControl1.TabIndex = ((int)(cRes.GetObject("view2DControl1.TabIndex")));
      this.m_view2DControl1.Visible = ((bool)(cRes.GetObject("view2DControl1.Visible")));
      // 
      // btnOpenSymbolFile
      // 
      this.m_btnOpenSymbolFile.AccessibleDescription = cRes.GetString("btnOpenSymbolFile.AccessibleDescription");
      this.m_btnOpenSymbolFile.AccessibleName = cRes.GetString("btnOpenSymbolFile.AccessibleName");
      this.m_btnOpenSymbolFile.Anchor = ((System.Windows.Forms.AnchorStyles)(cRes.GetObject("btnOpenSymbolFile.Anchor")));
      this.m_btnOpenSymbolFile.AutoSize = ((bool)(cRes.GetObject("btnOpenSymbolFile.AutoSize")));
      this.m_btnOpenSymbolFile.BackgroundImage = ((System.Drawing.Image)(cRes.GetObject("btnOpenSymbolFile.BackgroundImage")));
      this.m_btnOpenSymbolFile.Dock = ((System.Windows.Forms.DockStyle)(cRes.GetObject("btnOpenSymbolFile.Dock")));
      this.m_btnOpenSymbolFile.Enabled = ((bool)(cRes.GetObject("btnOpenSymbolFile.Enabled")));
      this.m_btnOpenSymbolFile.Font = ((System.Drawing.Font)(cRes.GetObject("btnOpenSymbolFile.Font")));
      this.m_btnOpenSymbolFile.ImeMode = ((System.Windows.Forms.ImeMode)(cRes.GetObject("btnOpenSymbolFile.ImeMode")));
      this.m_btnOpenSymbolFile.Location = ((System.Drawing.Point)(cRes.GetObject("btnOpenSymbolFile.Location")));
      this.m_btnOpenSymbolFile.Name = "btnOpenSymbolFile";
      this.m_btnOpenSymbolFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(cRes.GetObject("btnOpenSymbolFile.RightToLeft")));
      this.m_btnOpenSymbolFile.Size = ((System.Drawing.Size)(cRes.GetObject("btnOpenSymbolFile.Size")));
      this.m_btnOpenSymbolFile.TabIndex = ((int)(cRes.GetObject("btnOpenSymbolFile.TabIndex")));
      this.m_btnOpenSymbolFile.Text = cRes.GetString("btnOpenSymbolFile.Text");
      this.m_btnOpenSymbolFile.Visible = ((bool)(cRes.GetObject("btnOpenSymbolFile.Visible")));
      this.m_btnOpenSymbolFile.Click += new System.EventHandler(this.btnOpenSymbolFile_Click);
      // 
      // SymbolChunkPage
      // 
      this.AccessibleDescription = cRes.GetString("$this.AccessibleDescription");
      this.AccessibleName = cRes.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(cRes.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(cRes.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(cRes.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(cRes.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.m_btnOpenSymbolFile);
      this.Controls.Add(this.m_view2DControl1);
      this.Enabled = ((bool)(cRes.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(cRes.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(cRes.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(cRes.GetObject("$this.Location")));
      this.Name = "SymbolChunkPage";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(cRes.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(cRes.GetObject("$this.Size")));
      this.Load += new System.EventHandler(this.ChunkDataPage_Load);
      this.ResumeLayout(false);

    }
    #endregion
  }
  #endregion
}
