/*
 * Loads product-specific captions, links, texts, images and an icon from a "version.resources"
 * file and exposes them through static read-only properties. Initialize reads the whole file once
 * and copies each recognised key into its field. Keys it does not know are ignored, and fields
 * whose key is absent keep their earlier value, which is null before the first call. ReadOpen,
 * ReadValue and ReadClose share one open reader for ad-hoc lookups by name and must be called in
 * that order. Both paths find the file through VersionResourceFile.
 */
#region Using directives

using System;
using System.IO;
using System.Resources;
using System.Collections;
using System.Drawing;

#endregion

namespace Brivelin.PrilaZo {
  public sealed class VersionResources {
    #region Private fields

    // Resource reader
    private static IResourceReader _reader = null;

    // Internal version resources
    private static string _caption = null;
    /// <summary>
    /// Like the other resource fields, this stays null until Initialize meets its key, so callers
    /// of the matching property should expect null.
    /// </summary>
    private static Icon _appIcon = null;
    private static Image _imgBackground = null;
    private static Image _imgSplash = null;
    private static Image _imgAboutPageIcon = null;
    private static Image _imgAboutPageLogo = null;
    private static string _aboutDialogCaption = null;
    private static string _aboutPageCaption = null;
    private static string _aboutPageHomepageLink = null;
    private static string _aboutPageMailToLink = null;
    private static string _supportPageHtml = null;
    private static string _supportPageCaption = null;
    private static string _supportMailAddress = null;
    private static string _licenseBuyOnlineText = null;
    private static string _licenseBuyOnlineURL = null;
    private static string _copyrightText = null;
    private static string _trainingVideosUrl = null;

    #endregion // Private fields

    public static void Initialize() {
      // Read all build-specific version resources from the version resource file:
      IResourceReader resourceReader = new ResourceReader(VersionResourceFile);

      // A fresh enumerator walks every entry of the file once, in file order; if a key occurs
      // twice, the later value wins.
      IDictionaryEnumerator resEnum = resourceReader.GetEnumerator();

      while (resEnum.MoveNext()) {
        // Two-argument string.Compare is case-sensitive, so a key that differs only in letter case
        // matches no branch and is skipped.
        if (string.Compare((string)resEnum.Key, "strCaption") == 0) {
          _caption = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "icoAppIcon") == 0) {
          // Image and icon entries use 'as', so a value of another type leaves the field null,
          // while string entries use a direct cast and throw if the value is not a string.
          _appIcon = resEnum.Value as Icon;
        }
        else if (string.Compare((string)resEnum.Key, "imgBackground") == 0) {
          _imgBackground = resEnum.Value as Image;
        }
        else if (string.Compare((string)resEnum.Key, "imgSplash") == 0) {
          _imgSplash = resEnum.Value as Image;
        }
        else if (string.Compare((string)resEnum.Key, "imgAboutPageIcon") == 0) {
          _imgAboutPageIcon = resEnum.Value as Image;
        }
        else if (string.Compare((string)resEnum.Key, "imgAboutPageLogo") == 0) {
          _imgAboutPageLogo = resEnum.Value as Image;
        }
        else if (string.Compare((string)resEnum.Key, "strAboutDialogCaption") == 0) {
          _aboutDialogCaption = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strAboutPageCaption") == 0) {
          _aboutPageCaption = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strAboutPageHomepageLink") == 0) {
          _aboutPageHomepageLink = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strAboutPageMailToLink") == 0) {
          _aboutPageMailToLink = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strSupportMailAddress") == 0) {
          _supportMailAddress = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strSupportPageCaption") == 0) {
          _supportPageCaption = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strSupportPageHtml") == 0) {
          _supportPageHtml = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strLicenseBuyOnlineText") == 0) {
          _licenseBuyOnlineText = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strLicenseBuyOnlineURL") == 0) {
          _licenseBuyOnlineURL = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strCopyrightText") == 0) {
          _copyrightText = (string)resEnum.Value;
        }
        else if (string.Compare((string)resEnum.Key, "strTrainingVideosUrl") == 0) {
          _trainingVideosUrl = (string)resEnum.Value;
        }
      }

      // Releases the file once every entry has been copied; the loaded objects remain referenced
      // by the static fields.
      resourceReader.Close();
      resourceReader.Dispose();
    }

    /// <summary>
    /// Only one shared reader is held at a time: an already open one is closed before the file is
    /// opened again.
    /// </summary>
    public static void ReadOpen() {
      if (_reader != null) {
        ReadClose();
      }

      _reader = new ResourceReader(VersionResourceFile);
    }

    /// <summary>
    /// Each call starts a new enumerator, so every lookup rescans the file from the start and
    /// returns the first entry whose key matches exactly. For example,
    /// ReadValue&lt;int&gt;("strCaption", 0) finds a string, the cast throws, the exception is
    /// logged, and 0 is returned.
    /// </summary>
    public static TValue ReadValue<TValue>(string name, TValue defaultValue) {
      // Guards against use before ReadOpen or after ReadClose, when the shared reader is null.
      if (_reader == null) {
        throw new BaseInvalidOperationException("Call 'ReadOpen' before using the 'ReadValue' method.");
      }

      try {
        IDictionaryEnumerator resEnum = _reader.GetEnumerator();

        while (resEnum.MoveNext()) {
          if (string.Compare((string)resEnum.Key, name) == 0) {
            return (TValue)resEnum.Value;
          }
        }
      }
      catch (System.Exception ex) {
        Logging.Log(null, "ReadValue", ex, LoggingType.ExceptionCaught);
      }

      // Reached both when no key matches and after a caught failure, so callers cannot tell the
      // two cases apart.
      return defaultValue;
    }

    public static void ReadClose() {
      if (_reader != null) {
        _reader.Close();
        _reader.Dispose();
        // Clearing the reference makes a repeated ReadClose a no-op and makes ReadValue throw
        // until ReadOpen is called again.
        _reader = null;
      }
    }

    #region Auto properties

    /// <summary>
    /// Shared caption string (non-specific).
    /// </summary>
    public static string Caption {
      get {
        // Every property getter returns the stored field directly; nothing is loaded lazily, so
        // Initialize must run first.
        return _caption;
      }
    }

    /// <summary>
    /// Support e-mail address.
    /// </summary>
    public static string SupportMailAddress {
      get {
        return _supportMailAddress;
      }
    }

    /// <summary>
    /// Non-build specific version resources
    /// </summary>
    public static string AboutDialogCaption {
      get {
        return _aboutDialogCaption;
      }
    }

    public static string AboutPageCaption {
      get {
        return _aboutPageCaption;
      }
    }

    public static string CopyrightText {
      get {
        return _copyrightText;
      }
    }

    public static string AboutPageHomepageLink {
      get {
        return _aboutPageHomepageLink;
      }
    }

    public static string AboutPageMailToLink {
      get {
        return _aboutPageMailToLink;
      }
    }

    public static string SupportPageCaption {
      get {
        return _supportPageCaption;
      }
    }

    public static string SupportPageHtml {
      get {
        return _supportPageHtml;
      }
    }

    public static string TrainingVideosUrl {
      get {
        return _trainingVideosUrl;
      }
    }

    public static string LicenseBuyOnlineText {
      get {
        return _licenseBuyOnlineText;
      }
    }

    public static string LicenseBuyOnlineURL {
      get {
        return _licenseBuyOnlineURL;
      }
    }

    #region Images

    /// <summary>
    /// Background image.
    /// </summary>
    public static Image Background {
      // The same image instance is handed to every caller, so disposing it in one place affects
      // all later users.
      get {
        return _imgBackground;
      }
    }

    /// <summary>
    /// Splash screen image.
    /// </summary>
    public static Image Splash {
      get {
        return _imgSplash;
      }
    }

    /// <summary>
    /// About Page Icon.
    /// </summary>
    public static Image AboutPageIcon {
      get {
        return _imgAboutPageIcon;
      }
    }

    /// <summary>
    /// About Page Logo.
    /// </summary>
    public static Image AboutPageLogo {
      get {
        return _imgAboutPageLogo;
      }
    }

    /// <summary>
    /// Product application icon/logo.
    /// </summary>
    public static Icon AppIcon {
      get {
        return _appIcon;
      }
    }

    #endregion // Images

    #endregion // Auto properties

    #region Private methods and properties

    /// <summary>
    /// Get the filename of the generated resource file containing the version specific resources.
    /// </summary>
    private static string VersionResourceFile {
      get {
        // The culture-specific copy is preferred when it exists.
        string versionResourceFile = Path.Combine(GlobalConfig.AppCulturePath, "version.resources");

        // Fall back to the application data folder.
        if (!File.Exists(versionResourceFile)) {
          // This fallback path is returned without checking that it exists; if it is missing too,
          // the ResourceReader constructor in Initialize or ReadOpen throws.
          versionResourceFile = Path.Combine(GlobalConfig.AppDataPath, "version.resources");
        }

        return versionResourceFile;
      }
    }

    #endregion // Private methods and properties
  }
}
