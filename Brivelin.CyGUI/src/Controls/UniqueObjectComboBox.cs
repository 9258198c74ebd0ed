using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
  /// <summary>
  /// Summary description for UniqueObjectComboBox.
  /// </summary>
  [ToolboxItem(true)]
	public class UniqueObjectComboBox<T> : ComboBox
	{
    #region Public Items

    /// <summary>
    /// Gets the selected identifier.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public T SelectedIdentifier
    {
      get
      {
        if (SelectedIndex >= 0)
        {
          IUniqueObject<T> uo = this.SelectedItem as IUniqueObject<T>;
          if (uo != null)
          {
            return uo.Identifier;
          }
        }

        // With no selection or a non-IUniqueObject item, returns default(T), which for int is 0
        // and cannot be told apart from a real identifier 0.
        return default(T);
      }
    }

    /// <summary>
    /// Gets or sets the selected object. Make sure the type is known and specified.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IUniqueObject<T> SelectedObject
    {
      get
      {
        if (SelectedIndex >= 0)
        {
          return SelectedItem as IUniqueObject<T>;
        }

        return null;
      }
      set
      {
        foreach (var item in this.Items)
        {
          IUniqueObject<T> ido = item as IUniqueObject<T>;
          if (ido != null)
          {
            if (value != null)
            {
              // Matches by Identifier.Equals, so the combo can select a different instance with
              // the same id than the one passed in.
              if (value.Identifier.Equals(ido.Identifier))
              {
                this.SelectedItem = ido;
                return;
              }
            }
          }
        }

        // Reached for a null value or no matching id, and clears the selection.
        this.SelectedIndex = -1;
      }
    }

    #endregion // Public Items

    #region Construction/Destruction

    /// <summary>
    /// Initializes a new <see cref="UniqueObjectComboBox{T}"/> instance.
    /// </summary>
    public UniqueObjectComboBox()
    {
    }

    #endregion // Construction/Destruction
  }
}
