/*
 * Extends the framework print document so that a view map draws the pages. PrintView hooks the
 * view map's page handler to PrintPage, prints, and unhooks it again. PrintViewArea first records
 * a rectangle that stays readable through PrintArea for that one print. IsPrinting is true only
 * while Print runs. The two dialog helpers show the printer and page setup dialogs and copy
 * accepted page settings back onto the document.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Printing
{
  public class PrintDocument : System.Drawing.Printing.PrintDocument
  {
    public PrintDocument() : base()
    {
      // Pages start with zero margins until page setup supplies others.
      this.DefaultPageSettings.Margins = new Margins(0,0,0,0);
    }
    
    public void PrintView(IViewMap viewMap)
    {
      if (viewMap == null)
        throw (new BaseArgumentNullException("viewMap"));

      try
      {
        this.m_ViewMap = viewMap ;

        this.PrintPage += new PrintPageEventHandler(this.m_ViewMap.OnPrintPage) ;

        this.m_IsPrinting = true ;
        this.Print();
      }
      catch(Exception ex)
      {
        // Exceptions are logged and rethrown so the caller learns of the failure.
        Logging.Log(this, ex.Message + ex.StackTrace);
        throw;
      }
      finally
      {
        // Runs even when printing fails. Removing a new delegate for the same method detaches the
        // one added above, and the view map is then asked to invalidate its view.
        this.PrintPage -= new PrintPageEventHandler(this.m_ViewMap.OnPrintPage) ;
        this.m_IsPrinting = false ;
        this.m_ViewMap.UpdateView(ViewUpdateReason.InvalidateView, this.m_ViewMap);
        this.m_ViewMap = null ;
      }
    }

    public void PrintViewArea(IViewMap viewMap, BBox2 printArea)
    {
      if (viewMap == null)
        throw (new BaseArgumentNullException("viewMap"));
      if (printArea == null)
        throw (new BaseArgumentNullException("printArea"));

      try
      {
        // Must be set before PrintView, because it is readable through PrintArea only until the
        // finally block below. Errors from PrintView are logged here and not rethrown.
        this.m_PrintArea = printArea ;
        this.PrintView(viewMap) ;
      }
      catch(Exception ex)
      {
        Logging.Log(this, ex.Message + ex.StackTrace);
      }
      finally
      {
        this.m_PrintArea = null ;
      }
    }
    
    public bool ShowPrintDialog()
    {
      PrintDialog pd = new PrintDialog();
      pd.Document = (System.Drawing.Printing.PrintDocument) this;
      return ((pd.ShowDialog() == DialogResult.OK));
    }

    public bool ShowPageSetup(bool allowMargins)
    {
      PageSetupSettings settings = new PageSetupSettings(this);
      if (!settings.ReadDefaults(new CyDialogDefaultsEventArgs(settings, false)))
        settings.ReadDefaults(new CyDialogDefaultsEventArgs(settings));
      
      // Only an OK result copies paper size, orientation and margins onto the document.
      bool result = (settings.ShowDialog(Application.MDIWindow) == DialogResult.OK);
      if (result)
      {
        this.DefaultPageSettings.PaperSize = settings.PaperSize;
        this.DefaultPageSettings.Landscape = settings.Landscape;
        this.DefaultPageSettings.Margins = settings.Margins;

        PrinterSettings.DefaultPageSettings.PaperSize = settings.PaperSize;
        PrinterSettings.DefaultPageSettings.Landscape = settings.Landscape;
        PrinterSettings.DefaultPageSettings.Margins = settings.Margins;
      }
      return result;
    }
    
    #region properties
    
    public bool IsPrinting 
    {
      get { return this.m_IsPrinting; }
    }
    public BBox2 PrintArea
    {
      get { return m_PrintArea; }
    }
    
    #endregion
    
    #region members
    
    IViewMap m_ViewMap = null;
    bool m_IsPrinting = false;
    BBox2 m_PrintArea = null ;
    
    #endregion
  }
}
