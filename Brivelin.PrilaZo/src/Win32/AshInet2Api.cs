#region Using directives

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace Brivelin.PrilaZo.Win32 {
  /// <summary>
  /// P/Invoke wrapper for ash_inet2.dll; the class only holds static members. Every call throws
  /// DllNotFoundException if the DLL cannot be loaded from the probing path.
  /// </summary>
  public sealed class AshInet2Api {
    #region Public constants

    public const int AINET_API_VERSION = 2;
    public const int AINET_FALSE = 0;
    public const int AINET_TRUE = 1;

    // Options

    public const int AINET_OP_USE_SETTINGS_DIALOG = 0x00000001;

    #endregion // Public constants

    #region "Constructor"

    private AshInet2Api() {
    }

    #endregion // Constructor

    #region "Public enums"

    /// <summary>
    /// Values are implicit from Ok = 0 and must match the native library's numbering, so inserting
    /// or reordering members changes what every returned value means.
    /// </summary>
    public enum AinetResult : int {
      Ok = 0,               // Everything is fine.
      CloseApp,             // The application should be closed.
      NothingToDo,          // Program internal.
      Error,                // General error
      Aborted,              // Operation was aborted.
      InvalidConfiguration,
      NoLangPack,           // The LanguagePack for the language could not be found.
      RestartApplication,   // The application should be restarted.
      True,
      False,
      CLOSE_WINDOW = CloseApp,
    }

    public enum AinetMenuType : int {
      Settings = 0,
      MyPelmerel,
      Help,
      PlugIn = Settings,
      Cyberd = MyPelmerel
    }

    /// <summary>
    /// Numbering must match the native IDs returned by ainet_GetMenuItemsID and passed to
    /// ainet_ProcessMenuItem.
    /// </summary>
    public enum AinetMenuID : int {
      Seperator = 0,
      SettingsServiceChannel,
      InetBuy,
      InetTellAFriend,
      InetMyPelmerel,
      TodaysOffers,
      Newsletter,
      PelmerelHomepage,
      PelmerelProducts,
      PelmerelSupport,
      PelmerelOnlineUpgrades,
      PelmerelOnlineUpdates,
      InetRegister,
      NULL_MENU_ID = Seperator,
    }

    #endregion // Public enums

    #region "Public fields"
    
    /// <summary>
    /// Predefined Win32 registry root handle values, passed as the hBaseKey argument.
    /// </summary>
    public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002);
    public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001);

    #endregion // Public fields

    #region "ASH INET2 initialize, update, shutdown..."
    
    /// <summary>
    /// Init ash_inet functions.
    /// </summary>
    /// <param name="nVersion">The version of the ash_inet functions your app uses (should always be 2).</param>
    /// <returns>AINET_TRUE if ash_inet2 has been loaded and initialized.</returns>
    [DllImport("ash_inet2.dll")]
    public static extern int ainet_Init(int nVersion);

    /// <summary>
    /// Set options.
    /// </summary>
    /// <param name="nOption">The option(s) that should be set.</param>
    /// <param name="bActivate">TRUE to activate the option, FALSE to deactivate them.</param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetOption(int nOption, int bActivate);

    /// <summary>
    /// The base folder for ash INET (executable folder).
    /// </summary>
    /// <param name="sBaseFolder">Folder where the application executable is located.</param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetBaseFolder([MarshalAs(UnmanagedType.LPWStr)]
                                                  string sBaseFolder);

    /// <summary>
    /// Set the current product id.
    /// </summary>
    /// <param name="sProduct">The product id of your application.</param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetProductID([MarshalAs(UnmanagedType.LPWStr)]
                                                 string sProduct);

    /// <summary>
    /// Set the product version.
    /// </summary>
    /// <param name="sVersion">The current product version in the form 1.0.0.0.</param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetProductVersion([MarshalAs(UnmanagedType.LPWStr)]
                                                      string sVersion);

    /// <summary>
    /// Set the product name.
    /// </summary>
    /// <param name="sName">The product name.</param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetProductName([MarshalAs(UnmanagedType.LPWStr)]
                                                   string sName);

    /// <summary>
    /// Set the product language.
    /// </summary>
    /// <param name="sLang">
    /// The current language (e.g. "en-US").
    /// </param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetProductLang([MarshalAs(UnmanagedType.LPWStr)]
                                                   string sLang);

    /// <summary>
    /// Start all checks (in the required order).
    /// </summary>
    /// <param name="hParentWnd">Handle to the parent window.</param>
    /// <returns>Result of the checks.</returns>
    [DllImport("ash_inet2.dll")]
    public static extern AinetResult ainet_StartAllChecks(
      IntPtr hParentWnd
    );

    /// <summary>
    /// Set ash INET's base registry key (usually Software\Publisher\Product\ash_inet).
    /// </summary>
    /// <param name="hBaseKey">Base key (usually HKEY_LOCAL_MACHINE).</param>
    /// <param name="sKey">The sub key.</param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetRegistryKey(
      UIntPtr hBaseKey,
      [MarshalAs(UnmanagedType.LPWStr)]
      string sKey);

    /// <summary>
    /// Set ash INET's user registry key (usually Software\Publisher\Product\ash_inet).
    /// </summary>
    /// <param name="hBaseKey">Base key (usually HKEY_CURRENT_USER).</param>
    /// <param name="sKey">The sub key.</param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetUserRegistryKey(
      UIntPtr hBaseKey,
      [MarshalAs(UnmanagedType.LPWStr)]
      string sKey);

    /// <summary>
    /// Open a web page in a browser.
    /// </summary>
    /// <param name="target">the web page url.</param>
    [DllImport("ash_inet2.dll")]
    public static extern bool ainet_OpenWebTargetInBrowser([MarshalAs(UnmanagedType.LPWStr)]
                                                           string target);

    /// <summary>
    /// Clean up after everything has been finished.
    /// </summary>
    /// <param name="hParentWnd">Handle to the parent window.</param>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_Shutdown(IntPtr hParentWnd);

    /// <summary>
    /// Destroy ash_inet proper.
    /// </summary>
    [DllImport("ash_inet2.dll")]
    public static extern void ainet_Destroy();

    #endregion // ASH INET2 initialize, update, shutdown...

    #region "ASH INET2 menu"

    /// <summary>
    /// Get the number of menu items in a specific menu group.
    /// </summary>
    /// <param name="menu">Menu identifier</param>
    /// <returns>Number of menu items</returns>
    [DllImport("ash_inet2.dll")]
    public static extern int ainet_GetMenuItemsCount(AinetMenuType menu);

    /// <summary>
    /// Return menu ID for a specific menu item
    /// </summary>
    /// <param name="menu">Menu identifier</param>
    /// <param name="nIndex">Index in the menu array</param>
    /// <returns>Menu identifier</returns>
    [DllImport("ash_inet2.dll")]
    public static extern AinetMenuID ainet_GetMenuItemsID(AinetMenuType menu, int nIndex);

    /// <summary>
    /// Return the menu item's (dynamically allocated) menu text (using LanguagePack).
    /// </summary>
    /// <param name="menu">Menu identifier</param>
    /// <param name="nIndex">Index in the menu array</param>
    /// <returns>Menu item text (must be freed with ainet_FreeString)</returns>
    [DllImport("ash_inet2.dll")]
    public static extern IntPtr ainet_GetMenuItemsText(AinetMenuType menu, int nIndex);

    /// <summary>
    /// Return the menu item's (dynamically allocated) menu text path (for images)
    /// </summary>
    /// <param name="menu">Menu identifier</param>
    /// <param name="nIndex">Index in the menu array</param>
    /// <returns>Menu item image location (must be freed with ainet_FreeString)</returns>
    [DllImport("ash_inet2.dll")]
    public static extern IntPtr ainet_GetMenuItemsImage(AinetMenuType menu, int nIndex);

    /// <summary>
    /// nID takes an AinetMenuID value cast to int.
    /// </summary>
    [DllImport("ash_inet2.dll")]
    public static extern AinetResult ainet_ProcessMenuItem(IntPtr hParentWnd, int nID);

    #endregion // ASH INET2 menu
    
    #region "Miscelleneous ASH INET2"

    /// <summary>
    /// The returned native string must be released by the caller with the matching free function.
    /// </summary>
    [DllImport("ash_inet2.dll")]
    public static extern IntPtr ainet_GetProductDisplayVersion([MarshalAs(UnmanagedType.LPWStr)]
                                                                string sVersion);

    [DllImport("ash_inet2.dll")]
    public static extern void ainet_FreeString(IntPtr sBuffer);

    [DllImport("ash_inet2.dll")]
    public static extern void ainet_FreeWideString(IntPtr sBuffer);

    [DllImport("ash_inet2.dll")]
    public static extern int ainet_InitRegistrationManager(
      [MarshalAs(UnmanagedType.LPWStr)] string sSecret,
      [MarshalAs(UnmanagedType.LPWStr)] string sKeyVersion,
      [MarshalAs(UnmanagedType.LPWStr)] string sKeyID,
      [MarshalAs(UnmanagedType.LPWStr)] string sVal1,
      [MarshalAs(UnmanagedType.LPWStr)] string sVal2,
      [MarshalAs(UnmanagedType.LPWStr)] string sVal3
    );

    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetRegisterRegistryKey(
      UIntPtr hBaseKey,
      [MarshalAs(UnmanagedType.LPWStr)]
      string sKey);

    [DllImport("ash_inet2.dll")]
    public static extern void ainet_SetSystemRegistryKey(
      UIntPtr hBaseKey,
      [MarshalAs(UnmanagedType.LPWStr)]
      string sKey);
    
    #endregion // Miscelleneous ASH INET2

    #region "'Smart' ASH INET2 methods"
    
    public static bool Initialize() {
      string productVersionShort = Application.ProductVersion;

      while (productVersionShort[productVersionShort.Length - 1] != '.') {
        productVersionShort = productVersionShort.Remove(productVersionShort.Length - 1, 1);
      }

      // Removes the trailing dot left by the loop above.
      productVersionShort = productVersionShort.Remove(productVersionShort.Length - 1);

      return Initialize(
        "YOUR_PRODUCT_ID",
        productVersionShort,
        "Pelmerel 3D CAD Professional 4",
        "YOUR_REGISTRATION_SECRET",
        "D",
        "A3P4",
        "YOUR_REGISTRATION_VALUE_1",
        "YOUR_REGISTRATION_VALUE_2",
        "YOUR_REGISTRATION_VALUE_3"
        );
    }

    public static bool Initialize(
      string productId,
      string productVersion,
      string productName,
      string secret,
      string versionShort,
      string shortName,
      string random1,
      string random2,
      string random3
      ) {
      // Configuration must follow init and come before the registration manager and the checks.
      // The return value of ainet_Init is not checked here.
      ainet_Init(AINET_API_VERSION);
      ainet_SetBaseFolder(Application.StartupPath);
      ainet_SetProductID(productId);
      ainet_SetProductVersion(productVersion);
      ainet_SetProductName(productName);
      // Culture name in the "en-US" form the library expects.
      ainet_SetProductLang(Application.CurrentCulture.Name);
      string registryKeyToken = string.Format(@"{0}\{1}\{2}\ash_inet", "Software", "Pelmerel",
        "Pelmerel 3D CAD Professional 4");
      ainet_SetRegistryKey(HKEY_LOCAL_MACHINE, registryKeyToken);
      ainet_SetUserRegistryKey(HKEY_CURRENT_USER, registryKeyToken);
      ainet_SetOption(AINET_OP_USE_SETTINGS_DIALOG, AINET_TRUE);
      // The registration key is rooted under HKEY_CURRENT_USER\Software\Microsoft rather than
      // under the product key.
      ainet_SetRegisterRegistryKey(HKEY_CURRENT_USER, @"Software\Microsoft");
      ainet_SetSystemRegistryKey(HKEY_CURRENT_USER, registryKeyToken);

      ainet_InitRegistrationManager(
        secret,
        versionShort,
        shortName,
        random1,
        random2,
        random3);

      // IntPtr.Zero means the checks run with no parent window for any dialogs they show.
      AinetResult ret = ainet_StartAllChecks(IntPtr.Zero);

      // False tells the caller to stop startup. Application.Exit and Restart only post the
      // shutdown, so the caller must return on false rather than continue. Every other result,
      // including Error and Aborted, counts as success.
      if (ret == AinetResult.CloseApp) {
        // terminate the program
        Application.Exit();

        return false;
      }
      else if (ret == AinetResult.RestartApplication) {
        // restart the application
        Application.Restart();

        return false;
      }

      return true;
    }

    #endregion // "Smart" ASH INET2 methods
  }
}
