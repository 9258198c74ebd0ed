namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Summary description for UniqueIntObjectComboBox.
	/// </summary>
  public class UniqueIntObjectComboBox : UniqueObjectComboBox<int>
  {
    /// <summary>
    /// Initializes a new <see cref="UniqueIntObjectComboBox"/> instance.
    /// </summary>
    public UniqueIntObjectComboBox() : base()
    {
    }
  }
}
