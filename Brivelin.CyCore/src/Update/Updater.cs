/*
 * Drives the user-facing side of updates, add-ons, plug-ins and news, owned by the main MDI
 * window. Each public entry point except ShowNews returns at once when UpdateManager is
 * unavailable, reads UpdateManager state, and shows a CommonInfoDialog or an informational message
 * box. Confirming a search dialog hands off to PrepareDownloads, which checks free space through
 * NotEnoughDownloadSpaceAvailable before starting the confirmed downloads. The startup and status
 * paths can also install the component the dialog selected, and ShowUpdateStatus closes the main
 * form when UpdateManager asks for a shutdown.
 */
using System;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Update;

namespace Brivelin.CyCore.Update
{
  public static class Updater
  {
    /// <summary>
    /// Performs no search of its own and relies on whatever NewUpdatesAvailable already reports;
    /// nothing is shown when there is nothing to offer, apart from the tray check at the end.
    /// </summary>
    public static void ShowUpdatesOnStartup( )
    {
      if( !UpdateManager.IsAvailable )
        return;

      if( UpdateManager.NewUpdatesAvailable )
      {
        CommonInfoDialog updateDlg = new CommonInfoDialog( CommonInfoDialog.DialogScenario.NewUpdatesAvailable );
        if( updateDlg.ShowDialog( Application.MDIWindow ) == System.Windows.Forms.DialogResult.OK )
          PrepareDownloads( );
        updateDlg.Dispose( );
      }
      if( UpdateManager.Options.ShowDownloadedUpdatesOnStartup && UpdateManager.NewDownloadsInstallable )
      {
        CommonInfoDialog installDlg = new CommonInfoDialog( CommonInfoDialog.DialogScenario.NewDownloadsInstallable );
        // Installs only when the user pressed OK and the dialog chose a component; OK with an
        // empty id just closes the dialog.
        if( installDlg.ShowDialog( Application.MDIWindow ) == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty( installDlg.InstallNowId ))
          UpdateManager.InstallComponent( installDlg.InstallNowId );
        installDlg.Dispose( );
      }
      // Runs whether or not either dialog appeared.
      UpdateManager.ShowUpdateTrayIfNecessary( );
    }

    public static void SearchAndShowUpdates( )
    {
      if( !UpdateManager.IsAvailable )
        return;

      // Passes false here and in SearchAndShowPlugIns, while SearchAndShowAddOns passes true.
      UpdateManager.CheckForUpdates( false );
      if( UpdateManager.NewUpdatesAvailable )
      {
        CommonInfoDialog dlg = new CommonInfoDialog( CommonInfoDialog.DialogScenario.NewUpdatesAvailable );
        if( dlg.ShowDialog( Application.MDIWindow ) == System.Windows.Forms.DialogResult.OK )
          PrepareDownloads( );
        dlg.Dispose( );
      }
      else
      {
        // The message box gives feedback for an explicit search that found nothing, unlike the
        // silent startup path.
        System.Windows.Forms.MessageBox.Show( Application.MDIWindow, ResourceHelper.GetString("msgNoUpdatesAvailable"), ResourceHelper.GetString("strUpdateManager"),
          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
      }
    }

    public static void SearchAndShowAddOns( )
    {
      if( !UpdateManager.IsAvailable )
        return;

      UpdateManager.CheckForUpdates( true );
      if( UpdateManager.NewAddOnsAvailable )
      {
        CommonInfoDialog dlg = new CommonInfoDialog( CommonInfoDialog.DialogScenario.NewAddOnsAvailable );
        if( dlg.ShowDialog( Application.MDIWindow ) == System.Windows.Forms.DialogResult.OK )
          PrepareDownloads( );
        dlg.Dispose( );
      }
      else
      {
        System.Windows.Forms.MessageBox.Show( Application.MDIWindow, ResourceHelper.GetString("msgNoAddOnsAvailable"), ResourceHelper.GetString("strUpdateManager"),
          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
      }
    }

    public static void SearchAndShowPlugIns( )
    {
      if( !UpdateManager.IsAvailable )
        return;

      UpdateManager.CheckForUpdates( false );
      if( UpdateManager.NewPlugInsAvailable )
      {
        CommonInfoDialog dlg = new CommonInfoDialog( CommonInfoDialog.DialogScenario.NewPlugInsAvailable );
        if( dlg.ShowDialog( Application.MDIWindow ) == System.Windows.Forms.DialogResult.OK )
          PrepareDownloads( );
        dlg.Dispose( );
      }
      else
      {
        System.Windows.Forms.MessageBox.Show( Application.MDIWindow, ResourceHelper.GetString("msgNoPlugInsAvailable"), ResourceHelper.GetString("strUpdateManager"),
          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
      }
    }

    public static void ShowUpdateStatus( )
    {
      if( !UpdateManager.IsAvailable )
        return;

      // Validation runs before the flags below are read, so they reflect its result.
      UpdateManager.ValidateInstallation( );
      bool showedDialog = false;
      // Both flags are read before any dialog opens, so installing from the first dialog does not
      // suppress the second; only ShutDownApp does.
      bool newDownloadsInstallable = UpdateManager.NewDownloadsInstallable;
      bool anyDownloadsInProgress = UpdateManager.AnyDownloadsInProgress;

      if( newDownloadsInstallable )
      {
        showedDialog = true;
        CommonInfoDialog installDlg = new CommonInfoDialog( CommonInfoDialog.DialogScenario.NewDownloadsInstallable );
        if( installDlg.ShowDialog( Application.MDIWindow ) == System.Windows.Forms.DialogResult.OK )
        {
          if( !string.IsNullOrEmpty( installDlg.InstallNowId ) )
            UpdateManager.InstallComponent( installDlg.InstallNowId );

          // When the install requires the application to exit, the main form is closed right away.
          if( UpdateManager.ShutDownApp )
            Application.MDIForm.Close( );
        }
        installDlg.Dispose( );
      }
      // The progress dialog is skipped once a shutdown has been requested, since the main form is
      // already closing.
      if( anyDownloadsInProgress && !UpdateManager.ShutDownApp )
      {
        showedDialog = true;
        CommonInfoDialog infoDlg = new CommonInfoDialog( CommonInfoDialog.DialogScenario.ShowUpdateStatus );
        if( infoDlg.ShowDialog( Application.MDIWindow ) == System.Windows.Forms.DialogResult.OK )
        {
          if( !string.IsNullOrEmpty( infoDlg.InstallNowId ) )
            UpdateManager.InstallComponent( infoDlg.InstallNowId );

          if( UpdateManager.ShutDownApp )
            Application.MDIForm.Close( );
        }
        infoDlg.Dispose( );
      }
      // Reached without a dialog only when nothing was installable and no download was running.
      if( !showedDialog )
      {
        System.Windows.Forms.MessageBox.Show( Application.MDIWindow, ResourceHelper.GetString("msgNoUpdateStatusAvailable"), ResourceHelper.GetString("strUpdateManager"),
          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
      }
    }

    /// <summary>
    /// When NewsAvailable is false this returns silently even for a manual request; the "no news"
    /// box appears only when GetNextNews returns null and onStartup is false.
    /// </summary>
    public static void ShowNews( bool onStartup )
    {
      if( !UpdateManager.NewsAvailable )
        return;

      NewsInfo news = UpdateManager.GetNextNews( );
      if( news != null )
      {
        NewsInfoDialog dialog = new NewsInfoDialog( );
        dialog.News = news;
        dialog.ShowDialog( Application.MDIWindow );
        // The checkbox state and show time are written back to the item before the status is
        // persisted and the date is remembered.
        news.DontShowAgain = dialog.DontShowAgain;
        news.LastShown = DateTime.Now;
        UpdateManager.WriteNewsStatus( );
        UpdateManager.Options.RememberLastNewsShownDate( );
        dialog.Dispose( );
      }
      else
      {
        if( !onStartup )
        {
          System.Windows.Forms.MessageBox.Show( Application.MDIWindow, ResourceHelper.GetString("msgNoNewsAvailable"), ResourceHelper.GetString("strUpdateManager"),
           System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
        }
      }
    }

    /// <summary>
    /// The size is computed once, and the loop rechecks it against the current download path.
    /// Picking a folder that is still too small, or cancelling the folder browser, repeats the
    /// prompt. Cancel on the message box resets the confirmed components and returns without
    /// downloading anything.
    /// </summary>
    static void PrepareDownloads( )
    {
      long downSize = UpdateManager.GetConfirmedDownloadSize( );

      bool downPathChanged = false;
      while( NotEnoughDownloadSpaceAvailable( downSize ))
      {
        if( System.Windows.Forms.MessageBox.Show( Application.MDIWindow, ResourceHelper.GetString("msgNotEnoughDiscspace"), ResourceHelper.GetString("strUpdateManager"),
          System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation ) == System.Windows.Forms.DialogResult.OK )
        {
          System.Windows.Forms.FolderBrowserDialog dlgBrowse = new System.Windows.Forms.FolderBrowserDialog( );
          dlgBrowse.SelectedPath = Environment.GetFolderPath( Environment.SpecialFolder.MyComputer );
          if( dlgBrowse.ShowDialog( ) == System.Windows.Forms.DialogResult.OK )
          {
            UpdateManager.Options.DownloadPath = dlgBrowse.SelectedPath;
            downPathChanged = true;
          }
          dlgBrowse.Dispose( );
        }
        else
        {
          UpdateManager.ResetConfirmedComponents( );
          return;
        }
      }
      // The confirmed components are told about the new path only if the user actually picked one.
      if( downPathChanged )
        UpdateManager.UpdateConfirmedDownloadPath( );

      UpdateManager.DownloadConfirmedComponents( );
    }

    /// <summary>
    /// Returns false when the drive cannot be resolved (the exception is logged), so an unreadable
    /// path lets the download go ahead instead of trapping the loop.
    /// </summary>
    static bool NotEnoughDownloadSpaceAvailable( long downSize )
    {
      System.IO.DriveInfo drive = null;
      try
      {
        drive = new System.IO.DriveInfo( System.IO.Path.GetPathRoot( UpdateManager.Options.DownloadPath ));
      }
      catch( Exception e )
      {
        Logging.Log( null, e );
      }
      // For example, a 500 MB download against 200 MB free gives true, which triggers the prompt.
      return ( drive != null && downSize > drive.AvailableFreeSpace );
    }
  }
}
