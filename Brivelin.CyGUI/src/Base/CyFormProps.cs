using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Base
{
  /// <summary>
  /// This class represents dialog properties 
  /// to be used by CyDialog and CyForm classes.
  /// </summary>
  [Serializable()]
  public class CyFormProps:
    ICyFormProps
	, ISerializable
  {
  #region Private Attributes

    /// <summary>
    /// Location of form when Normal.X
    /// </summary>
    private int   _normalLeft;

    /// <summary>
    /// Location of form when Normal.Y
    /// </summary>
    private int   _normalTop;

    /// <summary>
    /// Window Width when form is normal.
    /// </summary>
    private int   _normalWidth;

    /// <summary>
    /// Window Height when form is normal.
    /// </summary>
    private int   _normalHeight;

    /// <summary>
    /// Window X when form was iconized.
    /// </summary>
    private int   _iconizedLeft;

    /// <summary>
    /// Window Y when form was iconized.
    /// </summary>
    private int   _iconizedTop;

    /// <summary>
    /// The system window state at the time of saving. Used to
    /// determine if the form should have been maximized when
    /// it was last saved.
    /// </summary>
    private FormWindowState _windowState;

    /// <summary>
    /// Whether the form is visible.
    /// </summary>
    private bool _visible;

    /// <summary>
    /// This is a shared, mutable instance, so any change made through it is seen by every user of
    /// Empty.
    /// </summary>
    public static CyFormProps Empty = new CyFormProps();
    #endregion

    /// <summary>
    /// Constructs a CyFormProps object using the default values for the settings.
    /// </summary>
    public CyFormProps()
    {
      this._normalLeft   = 0;
      this._normalTop    = 0;
      this._normalWidth  = 0;
      this._normalHeight = 0;
      this._iconizedLeft = 0;
      this._iconizedTop  = 0;
      this._windowState  = FormWindowState.Normal;
      this._visible      = true;
    }

    /// <summary>
    /// Constructs a CyFormProps object from another instance.
    /// </summary>
    public CyFormProps
    (
      CyFormProps source
    )
    {
      this._normalLeft   = source._normalLeft;
      this._normalTop    = source._normalTop;
      this._normalWidth  = source._normalWidth;
      this._normalHeight = source._normalHeight;
      this._iconizedLeft = source._iconizedLeft;
      this._iconizedTop  = source._iconizedTop;
      this._windowState  = source._windowState;
      this._visible      = source._visible;
    }

    /// <summary>
    /// Deserialize a CyFormProps object from the specified
    /// serialization data.
    /// </summary>
    protected CyFormProps
    (
      SerializationInfo info,
      StreamingContext context
    )
    {
      this._normalLeft   = info.GetInt32("formNormalLeft");
      this._normalTop    = info.GetInt32("formNormalTop");
      this._normalWidth  = info.GetInt32("formNormalWidth");
      this._normalHeight = info.GetInt32("formNormalHeight");
      this._iconizedLeft = info.GetInt32("formIconizedLeft");
      this._iconizedTop  = info.GetInt32("formIconizedTop");
      this._windowState  = (FormWindowState)info.GetValue("formState", typeof(FormWindowState));
      // Visible defaults to true when the data holds only the seven older members.
      this._visible      = true;
      try
      {
        // The eighth member, "visible", is read only when more than seven members were stored. A
        // read failure is logged and Visible stays true.
        if (info.MemberCount > 7)
        {
          this._visible = info.GetBoolean("visible");
        }
      }
      catch (Exception e)
      {
        Logging.Log(this, "Deserialization constructor", e, LoggingType.Error);
      }

      return;
    }

    /// <summary>
    /// Fill in the SerializationInfo object with this object 
    /// data - will be passed to the final serializer.
    /// </summary>
    public virtual void
    GetObjectData
    (
      SerializationInfo info,
      StreamingContext context
    )
    {
      info.AddValue("formNormalLeft",   this._normalLeft);
      info.AddValue("formNormalTop",    this._normalTop);
      info.AddValue("formNormalWidth",  this._normalWidth);
      info.AddValue("formNormalHeight", this._normalHeight);
      info.AddValue("formIconizedLeft", this._iconizedLeft);
      info.AddValue("formIconizedTop",  this._iconizedTop);
      info.AddValue("formState",        this._windowState);
      info.AddValue("visible",          this._visible);
    }
    #region Properties

    /// <summary>
    /// Gets or sets the current window state -- default is normal
    /// </summary>
    public int
    WindowState
    {
      get
      {
        return (int)this._windowState;
      }

      set
      {
        this._windowState = (FormWindowState)value;
      }
    }

    /// <summary>
    /// Gets or sets the iconized Top position of the form object
    /// </summary>
    public int
    IconizedTop
    {
      get
      {
        return this._iconizedTop;
      }

      set
      {
        this._iconizedTop = value;
      }
    }

    /// <summary>
    /// Gets or sets the iconized Left position of the form object
    /// </summary>
    public int
    IconizedLeft
    {
      get
      {
        return this._iconizedLeft;
      }

      set
      {
        this._iconizedLeft = value;
      }
    }

    /// <summary>
    /// Gets or sets the Top position of the form object
    /// </summary>
    public int
    NormalTop
    {
      get
      {
        return this._normalTop;
      }

      set
      {
        this._normalTop = value;
      }
    }

    /// <summary>
    /// Gets or sets the Left position of the form object
    /// </summary>
    public int
    NormalLeft
    {
      get
      {
        return this._normalLeft;
      }

      set
      {
        this._normalLeft = value;
      }
    }

    /// <summary>
    /// Gets or sets the Width of the form object
    /// </summary>
    public int
    NormalWidth
    {
      get
      {
        return this._normalWidth;
      }

      set
      {
        this._normalWidth = value;
      }
    }

    /// <summary>
    /// Gets or sets the Height of the form object
    /// </summary>
    public int
    NormalHeight
    {
      get
      {
        return this._normalHeight;
      }

      set
      {
        this._normalHeight = value;
      }
    }

    /// <summary>
    /// Gets or sets whether the form is visible.
    /// </summary>
    public
    bool
    Visible
    {
      get
      {
        return this._visible;
      }

      set
      {
        this._visible = value;
      }
    }
    #endregion

    /// <summary>
    /// Copies the settings of this object to the destination.
    /// </summary>
    public
    void
    CopyValuesTo
    (
      CyFormProps destination
    )
    {
      if (Object.ReferenceEquals(destination, null))
      {
        throw new BaseArgumentNullException("destination");
      }

      if (Object.ReferenceEquals(destination, this))
      {
        return;
      }

      destination._normalLeft   = this._normalLeft;
      destination._normalTop    = this._normalTop;
      destination._normalWidth  = this._normalWidth;
      destination._normalHeight = this._normalHeight;
      destination._iconizedLeft = this._iconizedLeft;
      destination._iconizedTop  = this._iconizedTop;
      destination._windowState  = this._windowState;
      destination._visible      = this._visible;
    }

    /// <summary>
    /// Copies the settings of the source into this object.
    /// </summary>
    public
    void
    CopyValuesFrom
    (
      CyFormProps source
    )
    {
      if (Object.ReferenceEquals(source, null))
      {
        throw new BaseArgumentNullException("source");
      }

      if (Object.ReferenceEquals(source, this))
      {
        return;
      }

      // This delegates to CopyValuesTo so that the field list is kept in one place.
      source.CopyValuesTo(this);
    }

    /// <summary>
    /// Minimum height of a normal form.
    /// </summary>
    private const int normalBuffer = 100;
    private const int widthBuffer = 100;
    private const int xBuffer = 10;
    private const int yBuffer = 10;

    /// <summary>
    /// Ensures a minimum size and moves the form into the validation area
    /// when it lies outside of it.
    /// </summary>
    public
    void
    Validate
    (
      Rectangle validationArea
    )
    {
      // A maximized form is not checked; its saved size and position are left as stored.
      if (this._windowState == FormWindowState.Maximized)
      {
        return;
      }

      if (this._windowState == FormWindowState.Normal)
      {
        // Only a normal form gets the minimum size: a width and height of 0 become 100 by 100.
        this._normalHeight = Util.Max(this._normalHeight, normalBuffer);
        this._normalWidth = Util.Max(this._normalWidth, widthBuffer);
      }

      // An empty area means only the size check applies and the position is not moved.
      if (validationArea == Rectangle.Empty)
      {
        return;
      }

      Point pt;
      if (this._windowState == FormWindowState.Minimized)
      {
        // The test point is 10 pixels inside the top-left corner. A form at (-5,-5) tests (5,5)
        // and stays in an area starting at 0, while a form at (-20,0) tests (-10,10) and is moved
        // to the area's corner.
        pt = new Point(this._iconizedLeft + xBuffer, this._iconizedTop + yBuffer);
      }
      else
      {
        pt = new Point(this._normalLeft + xBuffer, this._normalTop + yBuffer);
      }
      
      if (!validationArea.Contains(pt))
      {
        if (this._windowState == FormWindowState.Minimized)
        {
          this._iconizedLeft = validationArea.Left;
          this._iconizedTop = validationArea.Top;
        }
        else
        {
          this._normalLeft = validationArea.Left;
          this._normalTop = validationArea.Top;
        }
      }
    }
    /// <summary>
    /// Returns a hash code for these settings.
    /// </summary>
    public override int
    GetHashCode()
    {
      // XOR of the fields, with _visible left out. Forms that differ only in visibility therefore
      // share a hash code, which is still consistent with Equals.
      return this._normalLeft ^ this._normalTop ^ 
        this._normalWidth ^ this._normalHeight ^ 
        this._iconizedLeft ^ this._iconizedTop ^ 
        (int)this._windowState;
    }

    /// <summary>
    /// Compares this object with another. The result specifies whether the
    /// settings of the two objects are equal.
    /// </summary>
    public override bool
    Equals
    (
      object obj
    )
    {
      if (obj == null)
      {
        return false;
      }

      CyFormProps settings = obj as CyFormProps;
      return (settings != (CyFormProps)null) &&
        (
          (settings._normalLeft == this._normalLeft)  &&
          (settings._normalTop == this._normalTop)    &&
          (settings._normalTop == this._normalTop)    &&
          (settings._normalWidth == this._normalWidth)  &&
          (settings._normalHeight == this._normalHeight) &&
          (settings._iconizedLeft == this._iconizedLeft) &&
          (settings._iconizedTop == this._iconizedTop)  &&
          (settings._windowState == this._windowState) &&
          (settings._visible == this._visible)
        );
    }

    /// <summary>
    /// Compares two CyFormProps objects. The result specifies whether the
    /// values of the two objects are equal.
    /// </summary>
    public static bool
    operator
    ==
    (
      CyFormProps formProps1,
      CyFormProps formProps2
    )
    {
      // Reference checks come first, so two nulls are equal and Equals is never called on null.
      if (Object.ReferenceEquals(formProps1, formProps2))
      {
        return true;
      }

      if (Object.ReferenceEquals(formProps1, null) ||
        Object.ReferenceEquals(formProps2, null))
      {
        return false;
      }

      return formProps1.Equals(formProps2);      
    }

    /// <summary>
    /// Compares two CyFormProps objects. The result specifies whether the
    /// values of the two objects are unequal.
    /// </summary>
    public static bool
    operator
    !=
    (
      CyFormProps formProps1,
      CyFormProps formProps2
    )
    {
      return !(formProps1 == formProps2);
    }
  }
}
