using System;
using System.Drawing;
using System.IO;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Update;


namespace Brivelin.CyCore.Update
{
  /// <summary>
  /// Item which can placed in a CommonInfoListBox.
  /// </summary>
  public class CommonInfoListBoxItem : IDisposable
  {
    #region Static Members

    /// <summary>
    /// String representing the version prefix.
    /// </summary>
    private static readonly string version = ResourceHelper.GetString("strVersion") + " ";

    #endregion


    #region Private Members

    /// <summary>
    /// The item image.
    /// </summary>
    private Image itemImage;

    /// <summary>
    /// Indicating whether item was selected and checked.
    /// </summary>
    private bool itemChecked;

    /// <summary>
    /// The information stored by this item.
    /// </summary>
    private readonly ICommonInfo commonInfo;

    /// <summary>
    /// The image for the tooltip.
    /// </summary>
    private Image toolTipImage;

    /// <summary>
    /// The file for the tooltip.
    /// </summary>
    private string toolTipFile;

    /// <summary>
    /// Indicating whether the download was suspended.
    /// </summary>
    private bool suspendedDownload;

    /// <summary>
    /// Object disposed.
    /// </summary>
    private bool disposed;

    #endregion  // Private Members


    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="commonInfo">the information oject</param>
    public CommonInfoListBoxItem(ICommonInfo commonInfo)
    {
      if (commonInfo == null)
        throw new BaseArgumentNullException("commonInfo");

      this.commonInfo = commonInfo;

      // Any type not listed here, including plain updates, gets the update icon.
      switch (commonInfo.InfoType)
      {
        case CommonInfoType.AddOn:
          itemImage = ResourceHelper.LoadBitmap("imgAddOn32");
          break;
        case CommonInfoType.News:
          itemImage = ResourceHelper.LoadBitmap("imgNews32");
          break;
        case CommonInfoType.PlugIn:
          itemImage = ResourceHelper.LoadBitmap("imgPlugIn32");
          break;
        default:
          itemImage = ResourceHelper.LoadBitmap("imgUpdate32");
          break;
      }
    }

    #endregion  // Constructor


    #region Dispose

    /// <summary>
    /// Core dispose function.
    /// </summary>
    /// <param name="disposing">should all resources be cleaned up</param>
    private void Dispose(bool disposing)
    {
      try
      {
        if (!disposed)
        {
          if (disposing)
          {
            // Dispose all managed objects
            if (itemImage != null)
              itemImage.Dispose();
            // Images handed to the setters belong to the item and are disposed with it.
            if (toolTipImage != null)
              toolTipImage.Dispose();

            // Delete temporary file
            try
            {
              // File.Exists returns false for a null path, so an unset tooltip file is skipped.
              if (File.Exists(toolTipFile))
              {
                File.Delete(toolTipFile);
              }
            }
            catch (Exception e)
            {
              // A failed delete is logged and does not stop disposal.
              Logging.Log(this, e);
            }
          }
        }
      }
      finally
      {
        // Mark as disposed
        disposed = true;
      }
    }

    /// <summary>
    /// Releases all resources used by this object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
    }
    #endregion  // Dispose


    #region Public Attributes

    /// <summary>
    /// The image of the item.
    /// </summary>
    public Image ItemImage
    {
      get { return itemImage; }
      set
      {
        // The setter disposes the previous image, so callers must not go on using it after
        // assigning a new one.
        if (itemImage != null)
          itemImage.Dispose();
        itemImage = value;
      }
    }

    /// <summary>
    /// The name of the item.
    /// </summary>
    public string ItemName
    {
      get
      {
        return commonInfo.Name;
      }
    }

    /// <summary>
    /// The description of the item.
    /// </summary>
    public string ItemDescription
    {
      get
      {
        return commonInfo.Description;
      }
    }

    /// <summary>
    /// Indicates whether the current item has any version information at all.
    /// </summary>
    public bool HasVersion
    {
      get
      {
        // Only news entries have no version.
        if (commonInfo != null &&
            commonInfo.InfoType != CommonInfoType.News)
        {
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// The version of the item.
    /// </summary>
    public string ItemVersion
    {
      get
      {
        UpdateInfo ui = commonInfo as UpdateInfo;
        if (ui != null)
        {
          // Only UpdateInfo entries carry a version; all others get an empty string.
          return version + ui.Version;
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// The image for the tooltip.
    /// </summary>
    public Image ToolTipImage
    {
      get { return toolTipImage; }
      set
      {
        if (toolTipImage != null && toolTipImage != value)
          toolTipImage.Dispose();
        toolTipImage = value;
      }
    }

    /// <summary>
    /// The file temporarelly used between composing and downloading time.
    /// </summary>
    public string ToolTipFile
    {
      get { return toolTipFile; }
      set { toolTipFile = value; }
    }

    /// <summary>
    /// Indicating whether the plug-in was checked.
    /// </summary>
    public bool ItemChecked
    {
      get
      {
        return itemChecked;
      }
      set
      {
        itemChecked = value;
      }
    }

    /// <summary>
    /// The information this plug-in stands for.
    /// </summary>
    public ICommonInfo CommonInfo
    {
      get { return commonInfo; }
    }

    /// <summary>
    /// Indicating whether the download was suspended.
    /// </summary>
    public bool SuspendedDownload
    {
      get { return suspendedDownload; }
      set { suspendedDownload = value; }
    }

    #endregion  // Public Attributes
  }
}
