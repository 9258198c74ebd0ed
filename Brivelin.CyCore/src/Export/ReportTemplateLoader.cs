/*
 * Declares a loader for report template files with a single supported type, the ".lst" extension,
 * whose description comes from resources.
 */
using System.Text;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI;
using System.Windows.Forms;

namespace Brivelin.CyCore.Export
{
  public class ReportTemplateLoader : ILoader
  {
    private readonly FileTypeDescriptionList mSupportedTypes;


    public ReportTemplateLoader()
    {
      // A capacity of 1 fits the one entry added below.
      mSupportedTypes = new FileTypeDescriptionList( 1 );
      mSupportedTypes.Add(
        new FileTypeDescription( ResourceHelper.GetString( "strTemplateReportFileDescription" ), ".lst" ) );
    }


    #region ILoader Members

    public virtual string Name
    {
      get
      {
        return "Report Template Loader";
      }
    }


    public virtual FileTypeDescriptionList SupportedFileTypes
    {
      get
      {
        return mSupportedTypes;
      }
    }
    #endregion
  }
}
