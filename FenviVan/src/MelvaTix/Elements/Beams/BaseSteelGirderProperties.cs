 namespace FenviVan.MelvaTix.Elements.Beams
{
  using System;
  using System.Drawing;
  using System.Drawing.Text;
  using System.Windows.Forms;

  using Brivelin.CyAEC;
  using Brivelin.CyCore;
  using Brivelin.CyGUI;
  using Brivelin.CyGUI.Base;
  using Brivelin.CyNcStruct;
  using Brivelin.CyNcStruct.Solids;
  using Brivelin.CyMath;
  using Brivelin.PrilaZo;
  using Brivelin.PrilaZo.Configuration;


  using FenviVan.MelvaTix.Elements.Common;
  using ResourceHelper = Brivelin.CyAEC.ResourceHelper;

  /// <summary>
  /// Base class to instantiate dialog pages for parameters of steel girder. 
  /// </summary>    
  [Serializable]
  public class BaseSteelGirderProperties : AECNcNodeElementProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
  {
    #region values
    /// <summary>
    /// the series
    /// </summary>
    private string m_series = "HEA";
    /// <summary>
    /// Defaults for a new instance; ReadDefaults falls back to "96x100" for the size, not this
    /// value.
    /// </summary>
    private string m_size = "100";
    /// <summary>
    /// Width and height are in the same units as the profile geometry, used as half sizes in
    /// GetCrosssectionInfo.
    /// </summary>
    private double m_width = 0.100;
    private double m_height = 0.0960;
    #endregion


    #region construction / destruction

    /// <summary>
    /// overloaded constructor
    /// </summary>
    public BaseSteelGirderProperties(Type baseObjectType, int subType, bool createDefaultMaterials)
      : base(baseObjectType, subType, createDefaultMaterials)
    {
      //...every object needs a default material, so create one
      if (createDefaultMaterials)
      {
        this.CreateDefaultMaterials();
      }
    }

    /// <summary>
    /// the copy constructor must be public for ICloneable
    /// and needed for undo/redo management
    /// </summary>
    public BaseSteelGirderProperties(BaseSteelGirderProperties source)
      : base(source)
    {
      (this as CyDialogData).CopyValuesFrom(source);
      // The girder's node tree is cloned as well, so the copy does not share geometry with the
      // source.
      if (source.Parent != null)
      {
        BaseSteelGirder girder_source = source.Parent as BaseSteelGirder;
        if (girder_source != null)
        {
          // This assumes the new instance's Parent is also a BaseSteelGirder whenever the source's
          // was.
          BaseSteelGirder girder_dest = this.Parent as BaseSteelGirder;
          girder_dest.Bough = girder_source.Bough.Clone() as NcNode;
        }
      }
    }

    /// <summary>
    /// constructor for deserialization
    /// </summary>
    protected BaseSteelGirderProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
      this.m_series = (string)info.GetValue("Series", typeof(string));
      this.m_size = (string)info.GetValue("Size", typeof(string));
      // The keys "width" and "height" are lowercase, unlike "Series" and "Size", and must match
      // GetObjectData.
      this.m_width = (double)info.GetValue("width", typeof(double));
      this.m_height = (double)info.GetValue("height", typeof(double));
    }


    /// <summary>
    /// It is important for the serialization to register named types in this method
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("Series", this.m_series);
      info.AddValue("Size", this.m_size);
      info.AddValue("width", this.m_width);
      info.AddValue("height", this.m_height);
    }

    #endregion

    #region public implementation

    #region  ICloneable Members

    /// <summary>
    /// returns a deep copy of this
    /// </summary>
    public override object Clone()
    {
      return new BaseSteelGirderProperties(this);
    }

    #endregion

    #region ICyReadableWritable Members
    private static void Clone(BaseSteelGirderProperties destination, BaseSteelGirderProperties source)
    {
      destination.m_series = source.m_series;
      destination.m_size = source.m_size;
      destination.m_height = source.m_height;
      destination.m_width = source.m_width;
    }
    /// <summary>
    /// Copy from the data from this instance to the dialog instances which was specified by the parameter destination.
    /// </summary>
    /// <param name="destination">specifies the destination instance. destination must be type of <see cref="BaseSteelGirderProperties"/></param>
    public override void CopyValuesTo(CyDialogData destination)
    {
      if (ReferenceEquals(destination, null))
        throw new BaseArgumentNullException("destination");
      if (ReferenceEquals(destination, this))
        return;

      // A destination of the wrong type yields null and leads to the argument exception below.
      BaseSteelGirderProperties destProperties = destination as BaseSteelGirderProperties;
      if (destProperties == null)
        throw new BaseArgumentException("Parameter has not type 'BaseSteelGirderProperties'.", "destination");
      base.CopyValuesTo(destination);
      BaseSteelGirderProperties.Clone(destProperties, this);
    }
    /// <summary>
    /// Copy the dialog data from the dialog instance, which was specified by the parameter source, to this instance.
    /// </summary>
    /// <param name="source">specifies the source instance. source must be type of <see cref="BaseSteelGirderProperties"/></param>
    public override void CopyValuesFrom(CyDialogData source)
    {
      if (ReferenceEquals(source, null))
        throw new BaseArgumentNullException("source");
      if (ReferenceEquals(source, this))
        return;

      BaseSteelGirderProperties srcProperties = (source as BaseSteelGirderProperties);
      if (srcProperties == null)
        throw new BaseArgumentException("Parameter has not type 'BaseSteelGirderProperties'.", "source");
      base.CopyValuesFrom(source);
      BaseSteelGirderProperties.Clone(this, srcProperties);
    }

    #endregion

    #region ICyDialogPageProvider Members

    /// <summary>
    /// Put the dialog pages to display the properties into the given CyDialogPageList
    /// </summary>
    /// <param name="args">The args which should have the instances added</param>
    /// <returns>true for success</returns>
    public bool AddDialogPages(CyDialogPageArgs args)
    {
      AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
      this.FireAddingDialogPages(eventArgs);
      this.FireAddedDialogPages(eventArgs);
      return true;
    }

    #endregion

    #region ICyDialogDefaultsProvider Members

    /// <summary>
    /// Read the defaults of the properties stored from the configuration store
    /// </summary>
    /// <param name="eventArgs">The CyDialogDefaultsEventArgs instance containing the event data.</param>
    /// <returns>true for success</returns>
    public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
    {
      base.ReadDefaults(eventArgs);

      bool bReturn = true;
      CyConfigCategory category = eventArgs.ConfigCategory;
      if (!ReferenceEquals(category, null))
      {
        // A missing option or a null value falls back to the built-in series.
        CyConfigOption option = category.Options["Series"];
        if (option != null && option.Value != null)
        {
          this.m_series = (string)option.Value;
        }
        else
        {
          this.m_series = "HEA";
        }

        option = category.Options["Size"];
        if (option != null && option.Value != null)
        {
          this.m_size = (string)option.Value;
        }
        else
        {
          this.m_size = "96x100";
        }

        // Looks up a user material stored for this item name and subtype; if none exists, the
        // default steel material is used. It replaces the current materials.
        Brivelin.CyAEC.Materials.AECMaterial m = AECManager.UserMaterials[category.ItemName, this.BaseObjectSubType, 0];
        if (m == null)
        {
          m = AECManager.MaterialDatabase.CreateMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatSteel"), false, true);
        }
        if (m != null)
        {
          this.materials.DisposeVisuMaterials();
          this.materials.Clear();
          this.materials.Add(m);
        }
      }
      else
        bReturn = false;

      // Ensures at least one material exists even when no config category was given, since
      // WriteDefaults uses materials[0].
      if (this.materials.Count == 0)
      {
        this.CreateDefaultMaterials();
      }
      return bReturn;
    }
    /// <summary>
    /// Write the defaults to the configuration store
    /// </summary>
    /// <param name="eventArgs">The CyDialogDefaultsEventArgs instance containing the event data.</param>
    /// <returns>true for success</returns>
    public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
    {
      base.WriteDefaults(eventArgs);

      bool bReturn = true;
      CyConfigCategory category = eventArgs.ConfigCategory;
      if (!ReferenceEquals(category, null))
      {
        // The second argument presumably creates the option if it is missing.
        CyConfigOption option = category.Options["Series", true];
        if (option != null)
        {
          option.Value = this.m_series;
        }

        option = category.Options["Size", true];
        if (option != null)
        {
          option.Value = this.m_size;
        }

        // Stores the first material as this item's user material and saves the material store at
        // once.
        AECManager.UserMaterials.Add(new Brivelin.CyAEC.Materials.AECMaterialContainerElement(category.ItemName, this.BaseObjectSubType, 0, this.materials[0] as Brivelin.CyAEC.Materials.AECMaterial));
        Brivelin.CyAEC.AECManager.UserMaterials.Write();
      }
      else
        bReturn = false;

      return bReturn;
    }

    #endregion
    private void OnSelectRoofCrease(System.Object sender, Brivelin.Preview.IObjectPickedEventArgs args)
    {
    } 
    private void OnSelectRoofSection(System.Object sender, Brivelin.Preview.IObjectPickedEventArgs args)
    {
    }

    /// <summary>
    /// Get the crosssection references and the local matrix.
    /// Crosssection references are:
    ///        0, 1, 2, 3, 4 Top left, top right, bottom left, bottom right, center
    ///        5, 6, 7, 8    Left center, top center, right center, bottom center
    /// </summary>
    /// <param name="refPoint"></param>
    /// <param name="localAxisMatrix"></param>
    /// <returns></returns>
    public override bool GetCrosssectionInfo(out int refPoint, out Matrix34 localAxisMatrix)
    {
      // With -1 and a null matrix, every failure path returns false.
      refPoint = -1;
      localAxisMatrix = null;
      try
      {
        NcNode node = this.Bough;
        // Only a SolidPolyAlongSpline as the first solid can yield a reference point; other solids
        // return false.
        SolidPolyAlongSpline sol = node.Solids[0] as SolidPolyAlongSpline;
        if (sol != null)
        {
          // Tolerance of 0.1 mm if lengths are in metres; the origin must lie within it of a
          // corner, an edge centre or the centre.
          double eps = 1.0E-4;
          Vector3 vOrigin = sol.Matrix.Origin;

          // For the 0.100 x 0.0960 default, the corners are at y = ±0.05 and z = ±0.048.
          double dHalfWidth = 0.5 * this.Width;
          double dHalfHeight = 0.5 * this.Height;

          // These checks overwrite each other in sequence, so if several could match, the last
          // match wins.
          if (Util.NearEqual(vOrigin.y, 0.0, eps) && Util.NearEqual(vOrigin.z, 0.0, eps)) refPoint = 0;
          if (Util.NearEqual(vOrigin.y, -dHalfWidth, eps) && Util.NearEqual(vOrigin.z, -dHalfHeight, eps)) refPoint = 2;
          if (Util.NearEqual(vOrigin.y, dHalfWidth, eps) && Util.NearEqual(vOrigin.z, -dHalfHeight, eps)) refPoint = 1;
          if (Util.NearEqual(vOrigin.y, dHalfWidth, eps) && Util.NearEqual(vOrigin.z, dHalfHeight, eps)) refPoint = 4;
          if (Util.NearEqual(vOrigin.y, -dHalfWidth, eps) && Util.NearEqual(vOrigin.z, dHalfHeight, eps)) refPoint = 3;
          if (Util.NearEqual(vOrigin.y, 0, eps) && Util.NearEqual(vOrigin.z, -dHalfHeight, eps)) refPoint = 5;
          if (Util.NearEqual(vOrigin.y, dHalfWidth, eps) && Util.NearEqual(vOrigin.z, 0, eps)) refPoint = 8;
          if (Util.NearEqual(vOrigin.y, 0, eps) && Util.NearEqual(vOrigin.z, dHalfHeight, eps)) refPoint = 7;
          if (Util.NearEqual(vOrigin.y, -dHalfWidth, eps) && Util.NearEqual(vOrigin.z, 0, eps)) refPoint = 6;

          // Only the y/z offset of the solid is returned; x is always 0.
          localAxisMatrix = Matrix34.Translation(0, vOrigin.y, vOrigin.z);
          return refPoint >= 0;
        }
        return false;
      }
      catch (Exception e)
      {
        // Exceptions such as a node without solids are logged and reported as false.
        Logging.Log(this, e.StackTrace, LoggingType.Error);
        return false;
      }
    }
    #endregion //implementation
    #region Events
    #endregion //Events
    #region Properties
    public string Series
    {
      get { return this.m_series; }
      set { this.m_series = value; }
    }

    public string Size
    {
      get { return this.m_size; }
      set { this.m_size = value; }
    }
    #endregion //Properties
    #region Virtual functions
    /// <summary>
    /// Creates a default material and complete these properties with it.
    /// </summary>
    /// 
    public override void CreateDefaultMaterials()
    {
      // Existing visual materials are disposed before clearing so they are released and not just
      // dropped.
      if (this.materials.Count > 0)
      {
        this.materials.DisposeVisuMaterials();
        this.materials.Clear();
      }

      string strMaterial = ResourceHelper.GetString("aecMatSteel");
      Brivelin.CyAEC.Materials.AECMaterial m = Brivelin.CyAEC.AECManager.MaterialDatabase.CreateMaterial(strMaterial, false, true);

      if (m != null)
      {
        this.materials.Add(m);
      }
    }
    #endregion //Virtual functions
  }
}
