/*
 * Reads quantities from building-model elements (rooms, stories and supports) and turns them into
 * report rows, and also defines a serializable property set that writes nothing to a dialog. Each
 * node's GetQuantities casts the element, returns early on a type mismatch, fills fields such as
 * name, length, height, area and volume, and appends labelled text lines through
 * AppendElementInfo. CreateElementInfo then packs those same fields into one AnyBaseInformation
 * row and adds it to the caller's list. So CreateElementInfo reports whatever the most recent
 * GetQuantities call left in the fields, or the defaults if GetQuantities was never called. The
 * room node also collects per-layer and per-wall entries and appends them to its row.
 */
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Quantities;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace NodeBindings
{
  #region  BaseProperties

  /// <summary>
  /// A BaseProperties subtype whose constructors all defer to the base and whose dialog copy does
  /// nothing.
  /// </summary>
  [Serializable]
  class UnimplementedProperties : BaseProperties
  {
    #region Constructors
    public UnimplementedProperties(Type baseObjectType, int subType)
      : base(baseObjectType, subType)
    { }

    public UnimplementedProperties(BaseProperties source)
      : base(source)
    { }

    /// <summary>
    /// Has the constructor signature that runtime serialization uses to rebuild an instance. All
    /// reading is left to the base.
    /// </summary>
    public UnimplementedProperties(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {}
    #endregion Constructors

    /// <summary>
    /// Writes nothing, so destination keeps whatever values it already had.
    /// </summary>
    public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination)
    {
    }

    public override object Clone()
    {
      // Uses the copy constructor so the clone keeps the runtime type UnimplementedProperties
      // rather than a base type.
      return new UnimplementedProperties(this);
    }
  }
  #endregion
}

namespace ConcreteQuantityNodes
{
  #region RoomQuantityNode
  /// <summary>
  /// Passes BRoom and BStory to the base. The story node passes BStory and BBuilding the same way.
  /// </summary>
  class RoomQuantityNode : QuantityNode, IQuantityNode
  {
    /// <summary>
    /// These strings are cached by GetQuantities and read again by CreateElementInfo. Only
    /// roomName, storyName and buildingName are read there.
    /// </summary>
    private string layerName = string.Empty;
    private string roomName = string.Empty;
    private string storyName = string.Empty;
    private string buildingName = string.Empty;
    /// <summary>
    /// A flat list that grows by five entries per floor layer and four per matching wall segment.
    /// CreateElementInfo appends all of it after the fixed columns.
    /// </summary>
    private AnyBaseInformation classLayerResults = new AnyBaseInformation();

    public RoomQuantityNode()
      : base(typeof(Brivelin.CyAEC.Model.BRoom), typeof(Brivelin.CyAEC.Model.BStory))
    {
      this.name = Brivelin.CyAEC.ResourceHelper.GetString("strRoomSingular");
    }
    #region RoomQuantityNode Members

    public override string GetName(IBaseObject element)
    {
      BRoom broom1 = element as BRoom;
      // Any element that is not a BRoom falls back to the base naming.
      return broom1 != null ? broom1.Props.ObjectName : base.GetName(element);
    }

    public override string AreaExpression
    {
      get { return ResourceHelper.GetString("strFloorArea"); }
    }

    /// <summary>
    /// Returns without changing any state when the element is not a BRoom.
    /// </summary>
    public override void GetQuantities(IBaseObject element)
    {
      #region Local vars
      BRoom broom1 = element as BRoom;
      if (broom1 == null)
        return;
     
      int count;
      double thickness, layerVolume;
      IAECMaterial material;
      BaseLayer layer;
      #endregion Local vars

      //Initialize
      this.name = this.GetName(element);
      buildingName = broom1.Building.Props.ObjectName;
      storyName = broom1.Story.Props.ObjectName;
      // roomName takes the name just set from GetName, so it matches the identifier shown in the
      // rows.
      roomName = name;

      if (broom1.Contour.IsRectangle)
        broom1.Contour.GetBBox();
      this.length = broom1.GetLength();

      //Floor Area
      AreaResult areaResult = broom1.GetAreaResult(BRoom.AreaType.Floor);
      // Reset before the optional lookup. Without it, a missing area result would leave the
      // previous element's area in place.
      area = 0;
      if (areaResult != null)
        area = areaResult.Area;

      //Room Volume
      volume = broom1.GetVolume();
      height = broom1.Story.Height;

      count = broom1.Floor.Layout.Layers.Count;

      double totalVolume = 0;
      // Starts a bracket only when there is more than one layer. For thicknesses 0.05 and 0.20 the
      // loop builds "(0.05 + 0.20) x ". A single 0.10 layer gives "0.10 x ".
      string multiplyByLayerThk = count > 1 ? "(" : "";

      //Columns
      string layerDetail = $"{roomName} ({buildingName} / {storyName})";
      AppendElementInfo(ResourceHelper.GetString("strIdentifier"), layerDetail);
      AppendElementInfo(ResourceHelper.GetString("strOutline"), this.CreateUnitFromValue(this.length, UnitType.Length, true));
      AppendAreaAndVolumeInfo(2);
      AppendElementInfo(broom1.Floor.ItemDescription, string.Empty);
      AppendAreaAndVolumeInfo(1);

      // Cleared here so repeated calls on the same node do not pile up old layer and wall entries.
      classLayerResults.FeatureList.Clear();
      AnyBaseInformation classLayersInformation;
      for (int index = 0; index < count; index++)
      {
        layer = broom1.Floor.Layout.Layers[index];
        material = layer.Material;
        thickness = layer.Width;
        layerName = layer.Name;
        // Every layer uses the whole floor area. With an area of 20 and a width of 0.05 the layer
        // volume is 1.0, and totalVolume sums these values.
        layerVolume = area * thickness;
        totalVolume += layerVolume;

        classLayersInformation = new AnyBaseInformation();
        string strLayerInfo = layerName + " / " + material.Name;
        strLayerInfo += " (" + ResourceHelper.GetString("strThickness") + " = ";
        strLayerInfo += this.CreateUnitFromValue(thickness, UnitType.Length, true);
        strLayerInfo += " / ";
        strLayerInfo += ResourceHelper.GetString("strVolume") + " = ";
        strLayerInfo += CreateUnitFromValue(layerVolume, Brivelin.PrilaZo.UnitType.Volume, true) + ")";
        AppendElementInfo("", strLayerInfo);

        multiplyByLayerThk += thickness.ToString("0.00");
        // Adds a closing ") x " after the last of several layers and " + " between them.
        multiplyByLayerThk += count == 1 ? " x " : (index < (count - 1)) ? " + " : ") x ";

        // Five entries per layer, in this order: "Floor", layer name, material name, thickness,
        // volume. The order matters to anything reading the flat row.
        classLayersInformation.FeatureList.Add("Floor");
        classLayersInformation.FeatureList.Add(layerName);
        classLayersInformation.FeatureList.Add(material.Name);
        classLayersInformation.FeatureList.Add(CreateUnitFromValue(thickness, UnitType.Length, this.addUnit));
        classLayersInformation.FeatureList.Add(CreateUnitFromValue(layerVolume, Brivelin.PrilaZo.UnitType.Volume, this.addUnit));
        this.classLayerResults.FeatureList.AddRange(classLayersInformation.FeatureList);
      }

      #region Wall
      BaseObjectCollList allWalls = broom1.GetWalls();
      WallSegmentList wallSegments;
      double totalSegmentArea = 0;
      AppendElementInfo(ResourceHelper.GetString("strWalls"), "");
      int propIndex = 0;

      foreach (BaseWall baseWall in allWalls)
      {
        // Gives the 1-based position of the wall among the document GUIDs. IndexOf returns -1 when
        // the GUID is absent, which gives 0, so that wall is skipped. A GUID at index 2 is
        // labelled with 3.
        propIndex = 1 + Brivelin.PlugIns.QuantitySurvey.QuantitySurvey.documentGuids.IndexOf(baseWall.ObjectGuid);
        if (propIndex >= 1)
        {
          wallSegments = baseWall.GetRoomSegments();
          foreach (WallSegment wallSegment in wallSegments)
          {
            // Keeps only the segments of this wall whose Reference is this room object.
            if (wallSegment.Reference == broom1)
            {
              double totalArea = wallSegment.GetArea(false, true);
              double wallLength = wallSegment.Length;
              // Accumulated across all walls, and used only for the closing total line.
              totalSegmentArea += totalArea;

              string row = string.Format(ResourceHelper.GetString("strWall"), (object)propIndex);

              classLayersInformation = new AnyBaseInformation();
              classLayersInformation.FeatureList.Add(row);
              classLayersInformation.FeatureList.Add(CreateUnitFromValue(wallLength, UnitType.Length, this.addUnit));
              // Area divided by length. An area of 12 over a length of 4 gives 3. A zero length
              // makes this infinite or NaN.
              double thk = totalArea / wallLength;
              classLayersInformation.FeatureList.Add(CreateUnitFromValue(thk, UnitType.Length, this.addUnit));
              classLayersInformation.FeatureList.Add(CreateUnitFromValue(totalArea, UnitType.Area, this.addUnit));
              string strWallInfo = row + ": ";
              strWallInfo += ResourceHelper.GetString("strLength") + " ";
              strWallInfo += this.CreateUnitFromValue(wallLength, UnitType.Length, true);
              strWallInfo += " / ";
              strWallInfo += ResourceHelper.GetString("strArea") + " ";
              strWallInfo += this.CreateUnitFromValue(totalArea, UnitType.Area, true);
              AppendElementInfo("", strWallInfo);
              this.classLayerResults.FeatureList.AddRange(classLayersInformation.FeatureList);
            }
          }
        }
      }
      // The total line is written only when at least one matching segment had a positive area.
      if (totalSegmentArea > 0)
      {
        string strTotalWallArea = ResourceHelper.GetString("strTotalArea") + " ";
        strTotalWallArea += CreateUnitFromValue(totalSegmentArea, UnitType.Area, true);
        AppendElementInfo("", strTotalWallArea);
      }
      #endregion Wall
    }

    /// <summary>
    /// Builds one row of type name, identifier, height, area and volume, followed by every layer
    /// and wall entry. Its length therefore varies per room.
    /// </summary>
    public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
    {
      AnyBaseInformation detInfo = new AnyBaseInformation();
      detInfo.FeatureList.Add(this.Type.Name);
      string layerDetail = $"{roomName} ({buildingName} / {storyName})";
      detInfo.FeatureList.Add(layerDetail);
      detInfo.FeatureList.Add(CreateUnitFromValue(this.height, UnitType.Length, this.addUnit));
      detInfo.FeatureList.Add(CreateUnitFromValue(this.area, Brivelin.PrilaZo.UnitType.Area, this.addUnit));
      detInfo.FeatureList.Add(CreateUnitFromValue(this.volume, Brivelin.PrilaZo.UnitType.Volume, this.addUnit));
      detInfo.FeatureList.AddRange(this.classLayerResults.FeatureList);
     
      detInfList.Add(detInfo);
    }
    #endregion RoomQuantityNode Members
  }
  #endregion RoomQuantityNode

  #region StoryQuantityNode
  /// <summary>
  /// Registers wall, room, support and ceiling child types, and holds lists for rooms, walls and
  /// supports.
  /// </summary>
  class StoryQuantityNode : QuantityNode, IQuantityNode
  {
    private readonly List<RoomQuantityNode> roomArray;
    private readonly List<WallQuantityElement> walls;
    private readonly List<SupportQuantityNode> supports;

    #region StoryQuantityNode Members

    public StoryQuantityNode()
      : base(typeof(Brivelin.CyAEC.Model.BStory), typeof(Brivelin.CyAEC.Model.BBuilding))
    {
      this.childTypes.Add(typeof(WallQuantityElement));
      this.childTypes.Add(typeof(RoomQuantityNode));
      this.childTypes.Add(typeof(SupportQuantityNode));
      this.childTypes.Add(typeof(CeilingQuantity));

      // The lists start empty. Walls and Supports return these same instances rather than copies.
      this.roomArray = new List<RoomQuantityNode>();
      this.walls = new List<WallQuantityElement>();
      this.supports = new List<SupportQuantityNode>();
    }

    public double GetWallsArea(WallAreaType areaType)
    {
      return 0;
    }

    public List<WallQuantityElement> Walls
    {
      get
      {
        return this.walls;
      }
    }

    public List<SupportQuantityNode> Supports
    {
      get
      {
        return this.supports;
      }
    }

    public override void GetQuantities(IBaseObject element)
    {
      BStory broom1 = element as BStory;
      if (broom1 == null)
        return;

      // The base runs before this method overwrites name.
      base.GetQuantities(element);


      this.name = broom1.Props.ObjectName;
      // Appends the building, for example "Story 2 (Building A)".
      this.name = this.name + " (" + broom1.Building.Props.ObjectName + ")";


      AreaResult areaResult = broom1.GetAreaResult();
      height = broom1.Height;


      area = areaResult.Area;
      volume = broom1.GetVolume();

      AnyBaseInformation detInfo = new AnyBaseInformation();
      AppendElementInfo(ResourceHelper.GetString("strIdentifier"), this.name);
      AppendElementInfo(ResourceHelper.GetString("strStoryHeight"), this.CreateUnitFromValue(height, UnitType.Length, true));
      AppendElementInfo(ResourceHelper.GetString("strArea"), this.CreateUnitFromValue(area, UnitType.Area, true));
      AppendElementInfo(ResourceHelper.GetString("strVolume"), this.CreateUnitFromValue(volume, UnitType.Volume, true));
    }

    /// <summary>
    /// Five entries: type name, "story (building)" name, height, area, volume.
    /// </summary>
    public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
    {
      AnyBaseInformation detInfo = new AnyBaseInformation();
      detInfo.FeatureList.Add(this.Type.Name);
      detInfo.FeatureList.Add(this.name);
      detInfo.FeatureList.Add(this.CreateUnitFromValue(this.height, UnitType.Length, this.addUnit));
      detInfo.FeatureList.Add(this.CreateUnitFromValue(this.area, Brivelin.PrilaZo.UnitType.Area, this.addUnit));
      detInfo.FeatureList.Add(this.CreateUnitFromValue(this.volume, Brivelin.PrilaZo.UnitType.Volume, this.addUnit));

      detInfList.Add(detInfo);
    }
    #endregion StoryQuantityNode Members
  }
  #endregion StoryQuantityNode

  #region SupportQuantityNode
  /// <summary>
  /// Derives from QuantityElement rather than QuantityNode but still implements IQuantityNode. Its
  /// AreaExpression and LengthExpression label the lateral area and the outline.
  /// </summary>
  class SupportQuantityNode : QuantityElement, IQuantityNode
  {
    private string supportType;
    /// <summary>
    /// Holds volume divided by height, which is reported as the cross-section area.
    /// </summary>
    private double densityVolumeValue;

    public SupportQuantityNode()
      : base(typeof(Brivelin.CyAEC.Elements.BaseSupport), typeof(Brivelin.CyAEC.Model.BStory))
    {
      this.name = Brivelin.CyAEC.ResourceHelper.GetString("strSupportSingular");
    }

    #region SupportQuantityNode Members

    public override string AreaExpression
    {
      get { return ResourceHelper.GetString("strLateralArea"); }
    }
    public override string LengthExpression
    {
      get { return ResourceHelper.GetString("strOutline"); }
    }

    public override void GetQuantities(IBaseObject element)
    {
      BaseSupport baseSupport = element as BaseSupport;
      if (baseSupport == null)
        return;

      // The base runs first. The identifier line below uses the name as the base leaves it.
      base.GetQuantities(element);

      this.supportType = baseSupport.ItemDescription;
      this.width = baseSupport.Width;
      this.depth = baseSupport.Depth;
      this.height = baseSupport.Height;
      this.length = baseSupport.GetLength();

      AppendElementInfo(ResourceHelper.GetString("strIdentifier"), this.name);

      AppendElementInfo(ResourceHelper.GetString("strSupportType"), this.supportType);
      AppendElementInfo(ResourceHelper.GetString("strWidth"), this.CreateUnitFromValue(this.width, UnitType.Length, true));
      AppendElementInfo(ResourceHelper.GetString("strDepth"), this.CreateUnitFromValue(this.depth, UnitType.Length, true));
      AppendElementInfo(ResourceHelper.GetString("strHeight"), this.CreateUnitFromValue(this.height, UnitType.Length, true));

      AreaResult areaResult = baseSupport.GetAreaResult(BaseSupport.SupportAreaType.Face1);
      // Reset so a missing Face1 result reports 0 instead of a stale value.
      this.area = 0.0;
      if (areaResult != null)
        this.area = areaResult.Area;

      // Columns take their volume from IVolumeProvider and store its formula in the static
      // QuantityNode.volumeFormula, which is shared with every node. If a column is not an
      // IVolumeProvider, volume keeps its previous value.
      if (baseSupport.SupportProps.SupportType == Brivelin.CyAEC.Elements.Support.SupportType.Column)
      {
        IVolumeProvider volumeProvider = element as IVolumeProvider;
        if (volumeProvider != null)
        {
          this.volume = volumeProvider.GetVolume();
          VolumeResult volumeResult = volumeProvider.GetVolumeResult();
          if (volumeResult != null)
            QuantityNode.volumeFormula = volumeResult.Formula;
        }
      }
      else
      {
        // A plain box volume. For example, 0.3 × 0.3 × 3 gives 0.27.
        this.volume = this.width * this.depth * this.height;
      }

      // For the box above, 0.27 / 3 gives 0.09. A height of 0 gives infinity or NaN. The value is
      // passed as raw text with a separate area unit type.
      densityVolumeValue = this.volume / this.height;
      AppendElementInfo(ResourceHelper.GetString("strCrossSectArea"), densityVolumeValue.ToString(), UnitType.Area);
      AppendElementInfo(ResourceHelper.GetString("strVolume"), this.CreateUnitFromValue(this.volume, UnitType.Volume, true));
      AppendElementInfo(ResourceHelper.GetString("strOutline"), this.CreateUnitFromValue(this.length, UnitType.Length, true));
      AppendElementInfo(ResourceHelper.GetString("strLateralArea"), this.CreateUnitFromValue(this.area, UnitType.Area, true));
    }

    /// <summary>
    /// Eight entries: type name, name, support type, width, depth, height, area, volume.
    /// </summary>
    public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
    {
      AnyBaseInformation detInfo = new AnyBaseInformation();
      detInfo.FeatureList.Add(this.Type.Name);
      detInfo.FeatureList.Add(this.name);
      detInfo.FeatureList.Add(this.supportType);
      detInfo.FeatureList.Add(this.CreateUnitFromValue(this.width, UnitType.Length, this.addUnit));
      detInfo.FeatureList.Add(this.CreateUnitFromValue(this.depth, UnitType.Length, this.addUnit));
      detInfo.FeatureList.Add(this.CreateUnitFromValue(this.height, UnitType.Length, this.addUnit));
      detInfo.FeatureList.Add(this.CreateUnitFromValue(this.area, Brivelin.PrilaZo.UnitType.Area, this.addUnit));
      detInfo.FeatureList.Add(this.CreateUnitFromValue(this.volume, UnitType.Volume, this.addUnit));

      detInfList.Add(detInfo);
    }
    #endregion SupportQuantityNode Members
  }
  #endregion SupportQuantityNode
}
