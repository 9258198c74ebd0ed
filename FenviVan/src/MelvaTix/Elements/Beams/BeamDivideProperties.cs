 namespace FenviVan.MelvaTix.Elements.Beams
{
  using System;

  using Brivelin.PrilaZo.Configuration;
  using Brivelin.CyGUI;
  using Brivelin.CyGUI.Base;
  using Brivelin.PrilaZo;
  using Brivelin.CyCore;
  using Brivelin.CyMath;
  using Brivelin.CyNcStruct;
  using Brivelin.CyVisu.Renderer;

  using FenviVan.MelvaTix.Elements.Common;
  using FenviVan.MelvaTix.Elements.Roof;

  // the serialization attribute is needed for the undo/redo management
  [Serializable]
  /// <summary>
  /// provides the paramteter for divide purlin and rafters
  /// </summary>
  public class BeamDivideProperties : ComponentBaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
  {
    #region members
    #region dialog values

    private ParamFieldDivider paramDivider;

    /// <summary>
    /// index of the last selected RoofSection
    /// </summary>
    private int m_copyIndexToRoofSection = -1;

    /// <summary>
    /// index of last selected RoofCrease
    /// </summary>
    private int m_iCopyIndexCreaseTo = -1;

    #endregion dialog values

    #endregion members

    #region construction / destruction

    /// <summary>
    /// overloaded constructor
    /// </summary>
    public BeamDivideProperties(eDivideType sepType, Type baseObjectType, int subType)
      : base(baseObjectType, subType)
    {
      // Only the two "between" divide types are accepted here; any other value throws, so every
      // instance always holds a divider.
      switch (sepType)
      {
        case eDivideType.between_variable:
          this.paramDivider = new ParamDivideVariable();
          break;
        case eDivideType.between_invariable:
          this.paramDivider = new ParamDivideInvariable();
          break;
        default:
          throw new Exception("unkown divider");
      }
    }

    /// <summary>
    /// the copy constructor must be public for ICloneable
    /// and needed for undo/redo management
    /// </summary>
    public BeamDivideProperties(BeamDivideProperties source)
      : base(source)
    {
      (this as CyDialogData).CopyValuesFrom(source);
    }


    /// <summary>
    /// constructor for deserialization
    /// </summary>
    protected BeamDivideProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
      this.paramDivider = (ParamFieldDivider)info.GetValue("Divider", typeof(ParamFieldDivider));

      // Older saved data may lack this key; GetValue then throws and the index falls back to -1,
      // meaning no section selected.
      try
      {
        m_copyIndexToRoofSection = (int)info.GetValue("CopyIndexToRoofSection", typeof(int));
      }
      catch
      {
        m_copyIndexToRoofSection = -1;
      }

      // Same fallback as above for the crease index, so streams without "CopyIndexCrease" still
      // load.
      try
      {
        m_iCopyIndexCreaseTo = (int)info.GetValue("CopyIndexCrease", typeof(int));
      }
      catch
      {
        m_iCopyIndexCreaseTo = -1;
      }
    }

    /// <summary>
    /// It is important for the serialization to register named types in this method
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      base.GetObjectData(info, context);

      // Key names must match the deserialization constructor exactly, or the values are lost on
      // undo and reload.
      info.AddValue("Divider", this.paramDivider);
      info.AddValue("CopyIndexToRoofSection", m_copyIndexToRoofSection);
      info.AddValue("CopyIndexCrease", m_iCopyIndexCreaseTo);
    }

    #endregion construction / destruction

    #region public implementation

    #region  ICloneable Members

    /// <summary>
    /// returns the deep copy of this
    /// </summary>
    public override object Clone()
    {
      return new BeamDivideProperties(this);
    }

    #endregion

    #region ICyReadableWritable Members
    private static void Clone(BeamDivideProperties destination, BeamDivideProperties source)
    {
      // The divider is cloned rather than shared, so changing it in a dialog copy leaves the
      // source unchanged until values are copied back.
      destination.paramDivider = source.paramDivider.Clone() as ParamFieldDivider;
      destination.m_iCopyIndexCreaseTo = source.m_iCopyIndexCreaseTo;
      destination.m_copyIndexToRoofSection = source.m_copyIndexToRoofSection;
    }

    /// <summary>
    /// Copy this instance to a dialog instances
    /// </summary>
    public override void CopyValuesTo(CyDialogData destination)
    {
      if (ReferenceEquals(destination, null))
        throw new BaseArgumentNullException("destination");
      if (ReferenceEquals(destination, this))
        return;

      // A destination of the wrong type yields null and leads to the argument exception below.
      BeamDivideProperties destinationProperties = destination as BeamDivideProperties;
      if (destinationProperties == null)
        throw new BaseArgumentException("Parameter has not type 'BaseNcBeamProperties'.", "destination");
      base.CopyValuesTo(destination);
      BeamDivideProperties.Clone(destinationProperties, this);
    }
    /// <summary>
    /// Copy the dialog data from another dialog instance to this instance
    /// </summary>
    public override void CopyValuesFrom(CyDialogData source)
    {
      if (ReferenceEquals(source, null))
        throw new BaseArgumentNullException("source");
      if (ReferenceEquals(source, this))
        return;

      // Unlike CopyValuesTo, this uses "as", so a wrong type reaches the BaseArgumentException
      // below.
      BeamDivideProperties srcProperties = (source as BeamDivideProperties);
      if (srcProperties == null)
        throw new BaseArgumentException("Parameter has not type 'BaseNcBeamProperties'.", "source");
      base.CopyValuesFrom(source);
      BeamDivideProperties.Clone(this, srcProperties);
    }

    #endregion

    #region ICyDialogPageProvider Members

    /// <summary>
    /// put the dialog pages to display the properties into the given CyDialogPageList
    /// </summary>
    public bool AddDialogPages(CyDialogPageArgs args)
    {
      AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
      this.FireAddingDialogPages(eventArgs);
      this.FireAddedDialogPages(eventArgs);
      return true;
    }

    #endregion

    #region ICyReadDefaultsWriteDefaults Members

    public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
    {
      base.ReadDefaults(eventArgs);
      bool bReturn = true;
      CyConfigCategory category = eventArgs.ConfigCategory;
      if (!ReferenceEquals(category, null))
      {
        // The result reflects only the divider's read; the result of the base read is dropped.
        bReturn = this.paramDivider.ReadDefaults(eventArgs);
      }
      else
        bReturn = false;

      return bReturn;
    }

    public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
    {
      base.WriteDefaults(eventArgs);
      bool bReturn = true;
      CyConfigCategory category = eventArgs.ConfigCategory;
      if (!ReferenceEquals(category, null))
      {
        // As in ReadDefaults, only the divider's result is returned.
        bReturn = this.paramDivider.WriteDefaults(eventArgs);
      }
      else
        bReturn = false;

      return bReturn;
    }
    #endregion

    public eDivideType DivideType
    {
      // The type is taken from the divider object itself, so it changes after ChangeDividerType.
      get { return this.Divider.DivideType; }
    }

    public double AxisMeasure
    {
      get { return this.paramDivider.AxisMeasure; }
      set { this.paramDivider.AxisMeasure = value; }
    }

    /// <summary>
    /// provides the divide propertiy
    /// </summary>
    public ParamFieldDivider Divider
    {
      get { return this.paramDivider; }
    }
    /// <summary>
    /// provides the index of the last selected RoofSection
    /// </summary>
    public int RoofSectionCopyIndex
    {
      get { return m_copyIndexToRoofSection; }
      set { m_copyIndexToRoofSection = value; }
    }
    /// <summary>
    /// provides the index of last selected RoofCrease
    /// </summary>
    public int RoofCreaseCopyIndex
    {
      get { return m_iCopyIndexCreaseTo; }
      set { m_iCopyIndexCreaseTo = value; }
    }

    private void OnSelectRoofCrease(Object sender, Brivelin.Preview.IObjectPickedEventArgs args)
    {
    }
    private void OnSelectRoofSection(Object sender, Brivelin.Preview.IObjectPickedEventArgs args)
    {
    }

    /// <summary>
    /// Changes the Divider type
    /// </summary>
    /// <param name="type">the new divider type</param>
    public bool ChangeDividerType(eDivideType type)
    {
      // Returns true only when a new divider object was created; asking for the type already held
      // returns false and keeps the instance.
      bool b = false;
      switch (type)
      {
        case eDivideType.between_variable:
          if (!(this.paramDivider is ParamDivideVariable))
          {
            ParamDivideVariable div = new ParamDivideVariable();
            // The shared values are copied from the old divider into the new one so the switch
            // keeps them.
            this.paramDivider.CopyParams(div, this.paramDivider);
            this.paramDivider = div;
            b = true;
          }
          break;
        case eDivideType.between_invariable:
          if (!(this.paramDivider is ParamDivideInvariable))
          {
            ParamDivideInvariable div = new ParamDivideInvariable();
            this.paramDivider.CopyParams(div, this.paramDivider);
            this.paramDivider = div;
            b = true;
          }
          // Other divide types fall through and leave the divider unchanged, returning false.
          break;
      }

      return b;
    }

    #endregion //implementation
    #region Events
    #endregion //Events
  }
}
