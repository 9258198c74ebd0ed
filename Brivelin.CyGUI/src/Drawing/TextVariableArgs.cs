namespace Brivelin.CyGUI.Drawing
{
  /// <summary>
  /// The base class for passing arguments used to obtain the value of a <see cref="TextVariable"/>.
  /// </summary>
  public abstract class TextVariableArgs
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public TextVariableArgs()
    {
    }
  }
}
