using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
  /// <summary>
  /// Summary description for NumericDropDown.
  /// </summary>
  [ToolboxItem(true)]
  public class NumericDropDown : Brivelin.CyGUI.Controls.DropDownSplitButton
  {
    #region Member Data
    private TrackBar    _popupTrackBar  = null;
    #endregion // Member Data

    #region Events/Event Handlers

    /// <summary>
    /// Occurs when the popup control is opening.
    /// </summary>
    [Description("Occurs when the popup control is opening.")]
    public event EventHandler PopupOpening;

    /// <summary>
    /// Occurs after the popup control has been closed.
    /// </summary>
    [Description("Occurs after the popup control has been closed.")]
    public event EventHandler PopupClosed;
    
    #endregion // Events/Event Handlers

    #region Construction/Destruction

    /// <summary>
    /// Initializes a new <see cref="NumericDropDown"/> instance.
    /// </summary>
    public NumericDropDown() : base()
    {
      InitializeComponent();
    }
    
    #endregion // Construction/Destruction

    /// <summary>
    /// Creates the track bar popup on first use and shows the drop down.
    /// </summary>
    protected override void ShowDropDown()
    {
      // get ready to display ...

      if (this.ControlContainer == null)
      {
        // Made only once, the first time the drop-down opens; before that the TrackBar property
        // returns null.
        _popupTrackBar = new TrackBar();
	      _popupTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
	      _popupTrackBar.Size = new System.Drawing.Size(16, 80);
        // default to 0-100 values
        _popupTrackBar.Minimum = 0;
        _popupTrackBar.Maximum = 100;
        _popupTrackBar.TickFrequency = 5;
        _popupTrackBar.LargeChange = 5;
        _popupTrackBar.SmallChange = 1;
        // Events are hooked only when the container is made, so they are attached once.
        this.ControlContainer = new DropDownControlContainer(_popupTrackBar);
        if (this.ControlContainer != null)
        {
          this.ControlContainer.Opening += new System.ComponentModel.CancelEventHandler(ControlContainer_Opening);
          this.ControlContainer.Closed += new ToolStripDropDownClosedEventHandler(ControlContainer_Closed);
        }
      }

      base.ShowDropDown();
    }

    /// <summary>
    /// Raises the click event.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      // get ready to display ...

      if (!this.isDropDownVisible)
      {
        ShowDropDown();
      }
    }
    
    /// <summary>
    /// Gets the track bar.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TrackBar TrackBar
    {
      get
      { return _popupTrackBar; }
    }

    private void ControlContainer_Opening(object sender, EventArgs e)
    {
      if (this.PopupOpening != null)
      {
        // Raised with null event args, so handlers must not use e.
        this.PopupOpening(this, null);
      }
    }

    private void ControlContainer_Closed(object sender, EventArgs e)
    {
      if (this.PopupClosed != null)
      {
        this.PopupClosed(this, null);
      }
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericDropDown));
      this.SuspendLayout();
      this.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.FlatAppearance.BorderSize = 0;
      this.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
      this.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this, "$this");
      this.ShowArrow = false;
      this.SplitButton = false;
      this.SplitSectionWidth = 12;
      this.ResumeLayout(false);
    }
    #endregion
    
  }
}
