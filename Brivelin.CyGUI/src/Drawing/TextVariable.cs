namespace Brivelin.CyGUI.Drawing
{
  /// <summary>
  /// A text variable.
  /// </summary>
  public abstract class TextVariable
  {
    /// <summary>
    /// Instantiates the variable with the given key and display name.
    /// </summary>
    /// <param name="key">The internal key.</param>
    /// <param name="name">The localized display name.</param>
    public TextVariable(string key, string name)
    {
      // The key is what marks the variable inside a text and must be unique among variables; the
      // name is only for display.
      internalKey = key;
      localizedName = name;
    }


    /// <summary>
    /// The internally used key. Used to mark a variable within a text (replacement before textual output). Each variable has a unique key.
    /// </summary>
    public string Key
    {
      get
      {
        return internalKey;
      }
    }


    /// <summary>
    /// The localized (displayed) key.
    /// </summary>
    public string Name
    {
      get
      {
        return localizedName;
      }
    }


    /// <summary>
    /// Retrieves the value of the variable. The default implementation returns just the <see cref="Key"/>.
    /// </summary>
    /// <param name="args">Contains arguments to parse this variable. The arguments must be derived from <see cref="TextVariableArgs"/>.</param>
    /// <returns>The value as <see cref="string"/>.</returns>
    public virtual string GetValue(TextVariableArgs args)
    {
      // Without an override the placeholder resolves to its own key, so the marker text stays
      // unchanged in the output.
      return internalKey;
    }


    /// <summary>
    /// The internally used key.
    /// </summary>
    protected string internalKey;

    /// <summary>
    /// The localized (displayed) key
    /// </summary>
    protected string localizedName;
  }
}
