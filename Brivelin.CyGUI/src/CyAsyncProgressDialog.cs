using System;
using Brivelin.PrilaZo.Threading;

namespace Brivelin.CyGUI
{
  /// <summary>
  /// A progress dialog for work running in a background thread: its bars and texts follow the
  /// progress data of the thread (percentages), and it closes when the thread's sink reports that
  /// the thread has stopped. Register <see cref="StatusTick"/> as the listener of the sink.
  /// </summary>
  public class CyAsyncProgressDialog : CyProgressDialog
  {
    private readonly SharedProgressData progressData;

    public CyAsyncProgressDialog(IProgressDataProvider provider)
    {
      progressData = provider != null ? provider.ProgressData : null;
      SubMaximum = OverallMaximum = 100;
    }

    /// <summary>
    /// Status of the thread, called on the dialog's thread by the sink.
    /// </summary>
    public void StatusTick(StatusTickEventArgs args)
    {
      if (args != null && args.State == ThreadBaseState.Stopped)
      {
        Close();
        return;
      }
      if (progressData == null) return;
      // Steps may run past the maximum, giving more than 100 percent.
      OverallValue = Math.Min(100, Math.Max(0, progressData.OverallProgress));
      SubValue = Math.Min(100, Math.Max(0, progressData.CurrentProgress));
      if (progressData.OverallText != null) OverallText = progressData.OverallText;
      if (progressData.CurrentText != null) SubText = progressData.CurrentText;
    }
  }
}
