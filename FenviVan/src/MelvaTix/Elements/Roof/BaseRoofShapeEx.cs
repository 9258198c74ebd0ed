/*
 * Extends the base roof shape with the steps that tie cladding surfaces, wind zones, timber
 * structure, chimneys and views to the roof's creases. ConstructSolidGeometryEx drives a rebuild
 * in this order: AssignCladdingSurfacesToCreases fills two temporary surface lists on every
 * crease, the roof structure and solids are built, and CreateWindZoneElements then pairs wind zone
 * children with the surfaces in each crease's local list. GetSurfaces later reads each crease's
 * global list. Both readers depend on those lists having been filled by the latest rebuild. Other
 * overrides each handle one concern: transparency per section, locating the crease under a point,
 * chimney clipping, and copying default crease settings into the sections and creases.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CySolid;
using Brivelin.CyVisu.Public;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.IxreTia;
using Polygon3 = Brivelin.CyMath.Geo3D.Poly3;



namespace FenviVan.MelvaTix.Elements.Roof
{
  /// <summary>
  /// Serializable roof shape with a streaming constructor. Its GetObjectData adds nothing of its
  /// own, so all persisted state passes through the base class.
  /// </summary>
  [Serializable]
  public class BaseRoofShapeEx : BaseRoofShape, IAECTreeElement, IReshapeable, ICloneable
  {   
    #region Constructors 


    /// <summary>
    /// Same as the next constructor with createShapeStructure set to true.
    /// </summary>
    public BaseRoofShapeEx(Document doc, BStory story, Polygon3 inputPolygon, RoofShapeProperties props) : this(doc, story, inputPolygon, props, true)
    {
    }


    public BaseRoofShapeEx(Document doc, BStory story, Polygon3 inputPolygon, RoofShapeProperties props, bool createShapeStructure) : base(doc, story, inputPolygon, props, createShapeStructure)
    {
    }


    public BaseRoofShapeEx(Document doc, BStory story, RoofShapeProperties props) : base(doc, story, props)
    {
    }


    /// <summary>
    /// Copy constructor that Clone relies on to duplicate the roof.
    /// </summary>
    public BaseRoofShapeEx(BaseRoofShape source) : base(source)
    {
    }
    public BaseRoofShapeEx(RoofShapeProperties properties, BaseRoofShapeEx source) : base(properties, source)
    {
    }


    public BaseRoofShapeEx(RoofShapeProperties properties, bool createVisuMats) : base(properties, createVisuMats)
    {
    }


    /// <summary>
    /// Deserialization constructor. It reads only what the base class wrote, which matches
    /// GetObjectData writing nothing extra.
    /// </summary>
    protected BaseRoofShapeEx(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }


    #endregion
    #region Methods 


    /// <summary>
    /// Produces an independent copy that is not tied to the source by identity.
    /// </summary>
    public override object Clone()
    {
      BaseRoofShapeEx caseEx = new BaseRoofShapeEx(this);
      // The copy constructor carries over the source identity. A new Guid stops the clone from
      // matching guid comparisons such as the crease and section lookups in this class.
      caseEx.objectGuid = Guid.NewGuid();
      return caseEx;
    }


    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }


    /// <summary>
    /// Rebuilds the surface lists on the given creases from the current cladding structures. A
    /// crease receives a surface when that surface's crease data refers back to the crease's
    /// ObjectGuid. The work is creases × surfaces. For example, 2 creases and 4 surfaces split two
    /// per crease leave each crease with 2 entries.
    /// </summary>
    internal void AssignCladdingSurfacesToCreases(BaseObjectCollList creases)
    {
      // Both lists are emptied on every crease before anything is added. A crease with no matching
      // surface, or a missing cladding structure, therefore ends up with an empty list instead of
      // stale surfaces from an earlier rebuild.
      foreach (IBaseObject @base in creases)
      {
        BaseRoofCrease baseRoofCrease = (BaseRoofCrease)@base;
        baseRoofCrease.TempLocalTopCladdingSurfaceList.Clear();
        baseRoofCrease.TempGlobalTopCladdingSurfaceList.Clear();
      }
      // Bottom cladding surfaces go into the local list, which CreateWindZoneElements pairs with
      // wind zone elements.
      CyRoofStyle roofShapeStructure = RoofCladdingBottom;
      if (roofShapeStructure != null)
      {
        Poly3List roofPolygons = roofShapeStructure.GetRoofPolygons();
        // The explicit enumerator with disposal in finally behaves like a foreach over the
        // creases.
        IIBaseObjectEnumerator enumerator = creases.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            BaseRoofCrease baseCrease = (BaseRoofCrease)enumerator.Current;
            foreach (Polygon3 polygon3 in roofPolygons)
            {
              CyRoofSurface cyRoofSurface = (CyRoofSurface)polygon3;
              Crease creaseIn = cyRoofSurface.Crease.CreaseDataReference as Crease;
              // The Contains check keeps a surface from being added twice to the same crease.
              if (baseCrease.ObjectGuid == creaseIn.BaseObjectReference && !baseCrease.TempLocalTopCladdingSurfaceList.Contains(cyRoofSurface))
              {
                baseCrease.TempLocalTopCladdingSurfaceList.Add(cyRoofSurface);
              }
            }
          }
        }
        finally
        {
          if (enumerator is IDisposable)
            ((IDisposable)enumerator).Dispose();
        }
      }
      // Top cladding surfaces go into the global list, which GetSurfaces returns.
      roofShapeStructure = RoofCladdingTop;
      if (roofShapeStructure != null)
      {
        Poly3List roofPolygons = roofShapeStructure.GetRoofPolygons();
        IIBaseObjectEnumerator enumerator2 = creases.GetEnumerator();
        try
        {
          while (enumerator2.MoveNext())
          {
            BaseRoofCrease baseCrease = (BaseRoofCrease)enumerator2.Current;
            foreach (Polygon3 polygon3 in roofPolygons)
            {
              CyRoofSurface cyRoofSurface = (CyRoofSurface)polygon3;
              Crease creaseIn = cyRoofSurface.Crease.CreaseDataReference as Crease;
              if (baseCrease.ObjectGuid == creaseIn.BaseObjectReference && !baseCrease.TempGlobalTopCladdingSurfaceList.Contains(cyRoofSurface))
              {
                baseCrease.TempGlobalTopCladdingSurfaceList.Add(cyRoofSurface);
              }
            }
          }
        }
        finally
        {
          if (enumerator2 is IDisposable)
            ((IDisposable)enumerator2).Dispose();
        }
      }
    }


    /// <summary>
    /// Keeps a crease's wind zone children in step with its local surface list, pairing by index.
    /// For example, 3 surfaces and 1 existing element reuse element 0 and create two new ones. With
    /// 1 surface and 3 existing elements, element 0 is reused and elements 1 and 2 are removed.
    /// Only the reused or created elements are returned.
    /// </summary>
    public BaseObjectCollList CreateWindZoneElements(BaseRoofCrease creaseEle, RoofWindZoneProperties windProps)
    {
      try
      {
        BaseObjectCollList baseObjectCollList = new BaseObjectCollList();
        BaseObjectCollList baseObjectCollList2 = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(creaseEle, typeof(RoofWindZoneElement), false);
        // Verge creases get no pairing and return an empty list. The removal loop below still
        // drops children at indices from the surface count upward.
        if (!creaseEle.CreaseProperties.Data.IsVerge)
        {
          for (int i = 0; i < creaseEle.TempLocalTopCladdingSurfaceList.Count; i++)
          {
            CyRoofSurface cyRoofSurface = creaseEle.TempLocalTopCladdingSurfaceList[i] as CyRoofSurface;
            // On the first curved surface the method returns the elements gathered so far. The
            // removal loop is skipped in that case.
            if (cyRoofSurface.IsCurved)
            {
              return baseObjectCollList;
            }
            if (i < baseObjectCollList2.Count)
            {
              RoofWindZoneElement roofWindZoneElement = baseObjectCollList2[i] as RoofWindZoneElement;
              roofWindZoneElement.RoofSurface = cyRoofSurface;
              // Elements marked Automatic take the current default values. Others keep their own
              // settings and only receive the new surface.
              if (roofWindZoneElement.WindProperties.Automatic)
              {
                roofWindZoneElement.WindProperties.CopyValuesFrom(windProps);
              }
              baseObjectCollList.Add(roofWindZoneElement);
            }
            else
            {
              // Each new element gets its own clone of the properties, so later edits to one
              // element do not reach the others or the shared defaults.
              RoofWindZoneElement roofWindZoneElement2 = new RoofWindZoneElement(creaseEle.Document, windProps.Clone() as RoofWindZoneProperties, cyRoofSurface);
              creaseEle.AddChildElement(roofWindZoneElement2, false);
              baseObjectCollList.Add(roofWindZoneElement2);
            }
          }
        }
        for (int i = creaseEle.TempLocalTopCladdingSurfaceList.Count; i < baseObjectCollList2.Count; i++)
        {
          creaseEle.RemoveChildElement(baseObjectCollList2[i] as AECElement, false);
        }
        return baseObjectCollList;
      }
      catch
      {
        // Any failure returns an empty list, so the caller processes no zones for this crease.
        return new BaseObjectCollList();
      }
    }


    /// <summary>
    /// Rebuilds the wind zones for the whole roof. It needs the local surface lists already filled
    /// by AssignCladdingSurfacesToCreases. A missing bottom cladding raises an exception, which is
    /// logged.
    /// </summary>
    public void CreateWindZoneElements()
    {
      try
      {
        // Uses registered default properties when they exist. Otherwise it falls back to fresh
        // properties for the same element type.
        RoofWindZoneProperties roofWindZoneProperties = (RoofWindZoneProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(RoofWindZoneElement), 0, typeof(RoofWindZoneProperties));
        if (roofWindZoneProperties == null)
        {
          roofWindZoneProperties = new RoofWindZoneProperties(typeof(RoofWindZoneElement), 0);
        }
        // MaxH is the top of the bottom cladding in global height. For example, a local maximum of
        // 6.5 on a level at 3.0 gives 9.5.
        roofWindZoneProperties.MaxH = RoofCladdingBottom.Max.z + GetLevelZ();
        Poly3List roofPolygons = RoofCladdingBottom.GetRoofPolygons();
        // Nothing is created unless the wind zone element type is registered.
        if (Brivelin.CyCore.Application.GetRegisteredBaseObjectName(typeof(RoofWindZoneElement)) != null)
        {
          BaseObjectCollList baseObjectCollList = FindChildren(typeof(BaseRoofCrease), true);
          BaseObjectCollList baseObjectCollList2 = new BaseObjectCollList();
          foreach (IBaseObject baseObject in baseObjectCollList)
          {
            BaseRoofCrease creaseEle = (BaseRoofCrease)baseObject;
            baseObjectCollList2.AddRange(CreateWindZoneElements(creaseEle, roofWindZoneProperties));
          }
          // Three separate passes run, and each finishes over every collected element before the
          // next starts: zone creation, then normals, then level and solids. All passes receive
          // the full set of roof polygons.
          foreach (IBaseObject baseObject2 in baseObjectCollList2)
          {
            RoofWindZoneElement roofWindZoneElement = (RoofWindZoneElement)baseObject2;
            roofWindZoneElement.WindZoneCreate(roofPolygons);
          }
          foreach (IBaseObject baseObject3 in baseObjectCollList2)
          {
            RoofWindZoneElement roofWindZoneElement2 = (RoofWindZoneElement)baseObject3;
            roofWindZoneElement2.UpdateNormals(roofPolygons);
          }
          foreach (IBaseObject baseObject4 in baseObjectCollList2)
          {
            RoofWindZoneElement roofWindZoneElement3 = (RoofWindZoneElement)baseObject4;
            roofWindZoneElement3.InitLevelZ(GetLevelZ());
            roofWindZoneElement3.ConstructSolidGeometry();
          }
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
      }
    }


    /// <summary>
    /// Pushes the default crease's settings into sections and creases, unless the roof is free
    /// timberwork. The base copy runs in both cases.
    /// </summary>
    public override void CopySectionPropertiesToTheRoofShapeStructure(RoofShapeProperties p)
    {
      if (!p.IsFreeTimberWork)
      {
        Crease creaseIn = p.DefaultCrease as Crease;
        // A collar beam is created only when the default crease uses the ridge dunnage component.
        bool createCollarBeam = creaseIn.IsComponentUsed(RoofComponentType.ConstructRidgeDunnage);
        BaseObjectCollList baseObjectCollList = FindChildren(typeof(BaseRoofSection), true);
        foreach (IBaseObject baseObject in baseObjectCollList)
        {
          BaseRoofSection baseRoofSection = (BaseRoofSection)baseObject;
          if (baseRoofSection.SectionProperties.Data.InferiorPurlin != null)
          {
            baseRoofSection.SectionProperties.Data.InferiorPurlin.ToCreate = creaseIn.ParentSection.InferiorPurlin.ToCreate;
          }
          // This crease pass sits inside the section loop, so it runs once per section. Every
          // value comes from the default crease, so each repeat writes the same values.
          BaseObjectCollList baseObjectCollList2 = FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape));
          for (int i = 0; i < baseObjectCollList2.Count; i++)
          {
            BaseRoofCrease baseRoofCrease = baseObjectCollList2[i] as BaseRoofCrease;
            Crease creaseIn2 = baseRoofCrease.CreaseProperties.Data;
            if (creaseIn2.IsVerge)
            {
              // Verge creases carry no tie pieces.
              creaseIn2.TiePieces.Clear();
            }
            else
            {
              if (creaseIn2.Purlins != null)
              {
                for (int j = 0; j < creaseIn2.Purlins.Count; j++)
                {
                  TemplatePurlin templatePurlin = creaseIn2.Purlins[j];
                  if (templatePurlin != null)
                  {
                    // Purlins are switched on or off as a group, depending on whether the default
                    // crease uses the purlin type.
                    templatePurlin.ToCreate = creaseIn.IsComponentUsed(RoofComponentType.PurlinType);
                  }
                }
              }
              // Only the first tie piece is configured. One is created when the crease has none.
              TiePiece tiePiece = null;
              if (creaseIn2.TiePieces.Count < 1)
              {
                tiePiece = new TiePiece(creaseIn2, eTiePieceType.eCollarBeam);
                creaseIn2.TiePieces.Add(tiePiece);
              }
              else
              {
                tiePiece = creaseIn2.TiePieces[0];
              }
              tiePiece.Create = createCollarBeam;
              // Maps collar beam position to alignment: eLeft to eLeft, eRight to eRight,
              // eOnBaseLine to eDoubleSided, and any other value to eMiddle.
              eCollarBeamPos collarBeamOpt = creaseIn.CollarBeamOpt;
              if (collarBeamOpt != eCollarBeamPos.eLeft)
              {
                if (collarBeamOpt != eCollarBeamPos.eRight)
                {
                  if (collarBeamOpt != eCollarBeamPos.eOnBaseLine)
                  {
                    tiePiece.Alignment = eTiePieceAlignment.eMiddle;
                  }
                  else
                  {
                    tiePiece.Alignment = eTiePieceAlignment.eDoubleSided;
                  }
                }
                else
                {
                  tiePiece.Alignment = eTiePieceAlignment.eRight;
                }
              }
              else
              {
                tiePiece.Alignment = eTiePieceAlignment.eLeft;
              }
              // Location, lap depth and purlin index are fixed. Support height and cross-section
              // come from the default crease, with Width from GetWoodDimension(…, false) and
              // Height from GetWoodDimension(…, true).
              tiePiece.Location = eTiePieceLocation.eFree;
              tiePiece.LapDepth = 0.0;
              tiePiece.PurlinIndex = 0;
              tiePiece.SupportHeight = creaseIn.CollarBeamHeightBE;
              tiePiece.Width = creaseIn.GetWoodDimension(RoofComponentType.ConstructRidgeDunnage, false);
              tiePiece.Height = creaseIn.GetWoodDimension(RoofComponentType.ConstructRidgeDunnage, true);
            }
          }
        }
      }
      base.CopySectionPropertiesToTheRoofShapeStructure(p);
    }


    /// <summary>
    /// Makes transparent the sheet cladding of the single section whose guid matches the given
    /// section's BaseObjectReference. All other cladding is set opaque. A null section, or one that
    /// is not an IxreTia.Section, therefore turns every cladding area opaque.
    /// </summary>
    public override bool SetTransparent(RoofSection section)
    {
      IxreTia.Section section2 = section as IxreTia.Section;
      BaseObjectCollList baseObjectCollList = FindChildren(typeof(SheetCladdingAreaElement), true);
      foreach (IBaseObject baseObject in baseObjectCollList)
      {
        SheetCladdingAreaElement sheetCladdingAreaElement = (SheetCladdingAreaElement)baseObject;
        bool transparent = false;
        BaseRoofSection baseRoofSection = sheetCladdingAreaElement.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
        if (section2 != null && baseRoofSection != null)
        {
          transparent = (baseRoofSection.ObjectGuid == section2.BaseObjectReference);
        }
        foreach (IAECElement aecelement in sheetCladdingAreaElement.Children)
        {
          AECElement aecelement2 = (AECElement)aecelement;
          if (aecelement2 is SheetBaseElement)
          {
            // Only SheetBaseElement children whose visualization object already exists are
            // changed.
            ISceneNode visualizationObject = aecelement2.GetVisualizationObject();
            if (visualizationObject != null)
            {
              visualizationObject.Transparent = transparent;
            }
          }
        }
      }
      return base.SetTransparent(section);
    }


    /// <summary>
    /// Returns the crease data of the first non-dormer crease with a surface containing pos. It
    /// also writes a height into pos.z. Returns null when no crease matches or an error is logged.
    /// </summary>
    public override RoofCrease GetRoofCreaseAtPos(Vector3 pos)
    {
      RoofCrease result;
      try
      {
        BaseObjectCollList baseObjectCollList = FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormer));
        double levelZ = GetLevelZ();
        foreach (IBaseObject baseObject in baseObjectCollList)
        {
          BaseRoofCrease baseRoofCrease = (BaseRoofCrease)baseObject;
          BaseRoofSurface baseRoofSurface = baseRoofCrease.IsPosInside(pos);
          if (baseRoofSurface != null)
          {
            Plane polygonPlane = baseRoofSurface.RoofSurface.GetPolygonPlane();
            // For a sloped surface, z is recalculated on the surface plane offset by the build-up.
            // A vertical plane (normal z near zero) keeps the incoming z.
            if (!Util.NearZero(polygonPlane.Normal.z))
            {
              double buildUpHeight = 0.0;
              Crease crease = baseRoofCrease.CreaseProperties.Data;
              if (crease.HallPurlins.CreateHallPurlin)
              {
                // TypVarValue 0 or 1 adds the purlin height. The roof distance is added for any
                // hall purlin type.
                switch (crease.HallPurlins.TypVarValue)
                {
                  case 0:
                  case 1:
                    buildUpHeight += crease.HallPurlins.PurlinHeight;
                    break;
                }
                buildUpHeight += crease.HallPurlins.RoofDistance;
              }
              ISheetProfileData currentSheetProfileData = crease.CurrentSheetProfileData;
              if (currentSheetProfileData != null && currentSheetProfileData.Create)
              {
                buildUpHeight += currentSheetProfileData.LedgeHeight;
              }
              // For example, purlin height 0.12 plus roof distance 0.05 plus ledge height 0.035
              // shifts the plane's D by 0.205 before the height is read.
              polygonPlane.D += buildUpHeight;
              pos.z = polygonPlane.GetZHeightAt(pos.x, pos.y);
            }
            // Adding the level height turns the local height into a global one in both cases.
            pos.z += levelZ;
            result = baseRoofCrease.CreaseProperties.Data;
            return result;
          }
        }
        result = null;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
        result = null;
      }
      return result;
    }


    /// <summary>
    /// Insert two dimensional representation to the builder tree. (view: front,...)
    /// </summary>
    /// <param name="viewMan">The viewMan object that comprises the builder tree and the view specifications</param>
    /// <param name="lineProperties">Object which comprises information about the line style</param>
    /// <param name="fillProperties">Object which comprises information about the fill style</param>
    public override void InsertSolid2DRep(ViewMan2D viewMan, LineProperties lineProperties, FillProperties fillProperties)
    {
      if (!IsInvisibleByMutator())
      {
        BConstructionalElementInsertSolid2DRep(viewMan, lineProperties, fillProperties);
      }
    }


    /// <summary>
    /// Insert two dimensional representation to the builder tree. (view: plan, ...)
    /// </summary>
    /// <param name="viewMan">The viewMan object that comprises the builder tree and the view specifications</param>
    public override void Insert2DRep(ViewMan2D viewMan)
    {
      // In top views, a dashed line is drawn along each section's reference edge on top of the
      // base plan representation.
      base.Insert2DRep(viewMan);
      ViewManTopView viewManTopView = viewMan as ViewManTopView;
      if (viewManTopView != null)
      {
        RoofShapeProperties shapeProps = ShapeProps;
        LineProperties lineProperties = new LineProperties();
        FillProperties fillProperties = new FillProperties();
        lineProperties.LineColor = Color.DarkSeaGreen;
        lineProperties.PenStyle = PenStyle.Dashed;
        foreach (RoofSection roofSection in shapeProps.RoofSections)
        {
          viewMan.InsertLineSegment(this, roofSection.ReferenceEdge.p1, roofSection.ReferenceEdge.p2, lineProperties, (V2DObjectBehaviorFlags)7);
        }
      }
    }


    /// <summary>
    /// Insert a volume representation to the Builder3D tree.
    /// </summary>
    /// <param name="viewMan">The viewMan object that comprises the builder tree</param>
    public override void Insert3DRep(ViewMan3D viewMan)
    {
      // The base 3D representation is skipped entirely when the default crease creates
      // trapezoidal, corrugated or standing seam cladding.
      RoofShapeProperties shapeProps = ShapeProps;
      Crease defaultCrease = shapeProps.DefaultCrease as Crease;
      TrapezProfileData trapezCladding = defaultCrease.TrapezCladding;
      if (trapezCladding.Create || defaultCrease.CorrugatedSheetCladding.Create || defaultCrease.StandingSeamCladding.Create)
      {
        return;
      }
      base.Insert3DRep(viewMan);
    }


    protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
    {
      base.OnBaseObjectNotification(eventArgs);
    }


    /// <summary>
    /// After the base update, a roof that is not inside a merge group removes parentless elements
    /// from its foil. Any exception here is ignored.
    /// </summary>
    public override void FinalizeUpdate(bool initializeResult)
    {
      base.FinalizeUpdate(initializeResult);
      try
      {
        BaseRoofMergeGroup baseRoofMergeGroup = FindParent(typeof(BaseRoofMergeGroup)) as BaseRoofMergeGroup;
        if (baseRoofMergeGroup == null)
        {
          RemoveParentlessElementsFromFoil(Document, Foil);
        }
      }
      catch
      {
      }
    }


    /// <summary>
    /// Removal happens only when the reference is present. Adding is unconditional.
    /// </summary>
    public override void SetReferenceToChimney(BaseChimney ch, bool remove)
    {
      if (remove)
      {
        if (HasReferenceTo(ch))
        {
          RemoveReferenceTo(ch);
        }
      }
      else
      {
        AddReferenceTo(ch);
      }
    }


    /// <summary>
    /// Finds chimneys that overlap a non-verge roof surface and reattaches them. On true,
    /// solidsToClipp is the shape's own TempChimneyClippSolidList object, not a copy. On false,
    /// both out lists are empty.
    /// </summary>
    public override bool GetAssignedChimneys(bool newAssign, out List<BaseChimney> chimList, out List<Solid> solidsToClipp)
    {
      chimList = new List<BaseChimney>();
      solidsToClipp = new List<Solid>();
      try
      {
        // The cached chimney list is read again from the foil when it is empty or a new assignment
        // is requested.
        if (m_RefChimneyList == null || newAssign)
        {
          ReadTGChimneysFromFoil(ref m_RefChimneyList);
        }
        if (m_RefChimneyList == null || m_RefChimneyList.Count < 1)
        {
          return false;
        }
        BaseObjectCollList baseObjectCollList = FindChildren(typeof(BaseRoofSurface), true);
        foreach (BaseChimney baseChimney in m_RefChimneyList)
        {
          Poly2 chimneyProfile = BaseRoofSurface.ConvertRoofChimney2Poly2(baseChimney);
          foreach (IBaseObject baseObject in baseObjectCollList)
          {
            BaseRoofSurface baseRoofSurface = (BaseRoofSurface)baseObject;
            if (!baseRoofSurface.ParentCreaseElement.CreaseProperties.Data.IsVerge)
            {
              Poly2 poly = new Poly2(baseRoofSurface.RoofSurface);
              // A chimney overlapping several surfaces is added once per surface, so it can
              // appear, and be reattached, more than once. Nothing is collected while
              // TempChimneyClippSolidList is null.
              if (poly.IsAnyPointInside(chimneyProfile) && TempChimneyClippSolidList != null)
              {
                chimList.Add(baseChimney);
              }
            }
          }
        }
        if (chimList.Count > 0)
        {
          foreach (BaseChimney baseChimney2 in chimList)
          {
            ReAttachReferenceTo(baseChimney2);
          }
          solidsToClipp = TempChimneyClippSolidList;
          return true;
        }
        return false;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
      }
      return false;
    }


    /// <summary>
    /// Returns the top cladding surfaces stored in the creases' global lists. These are only
    /// current after AssignCladdingSurfacesToCreases. Returns null if an error is logged.
    /// </summary>
    public override Poly3List GetSurfaces(RoofStyleBaseProperties.RoofSurfaceFlags surfaceFlags)
    {
      Poly3List result;
      try
      {
        BaseObjectCollList baseObjectCollList;
        // OnlyVisible narrows the crease search by passing BaseDormer as the extra FindChildren
        // argument.
        if (FlagSet.AnyFlagsSet(surfaceFlags, RoofStyleBaseProperties.RoofSurfaceFlags.OnlyVisible))
        {
          baseObjectCollList = FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormer));
        }
        else
        {
          baseObjectCollList = FindChildren(typeof(BaseRoofCrease), true);
        }
        Poly3List poly3List = new Poly3List();
        Matrix34 m = null;
        // With converToGlobal, each surface is cloned and raised by the level height. For example,
        // a vertex at local z 4.2 on a level at 3.0 ends at 7.2. Without the flag, the creases'
        // own surface objects are returned.
        if (FlagSet.AnyFlagsSet(surfaceFlags, RoofStyleBaseProperties.RoofSurfaceFlags.converToGlobal))
        {
          m = Matrix34.Translation(0.0, 0.0, GetLevelZ());
        }
        foreach (IBaseObject baseObject in baseObjectCollList)
        {
          BaseRoofCrease baseRoofCrease = (BaseRoofCrease)baseObject;
          if (baseRoofCrease.TempGlobalTopCladdingSurfaceList != null)
          {
            foreach (Polygon3 polygon3 in baseRoofCrease.TempGlobalTopCladdingSurfaceList)
            {
              CyRoofSurface cyRoofSurface = (CyRoofSurface)polygon3;
              if (m == null)
              {
                poly3List.Add(cyRoofSurface);
              }
              else
              {
                poly3List.Add(AECRoofSurface.SurfacePolyCloneFrom(cyRoofSurface, m));
              }
            }
          }
        }
        result = poly3List;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
        result = null;
      }
      return result;
    }


    public override void OnReconstructSolidGeometry()
    {
      // Reconstruction on this class always rebuilds the surfaces.
      RebuildSurfaces(true);
    }


    /// <summary>
    /// This calls the base reconstruction rather than this class's override, so
    /// RebuildSurfaces(true) is not run while a deserialized roof is being finished. Its roof
    /// windows, read without their crease, first stand on the crease under them again (as the
    /// roof window tool puts them), so that reconstruction places them on it. The rafters
    /// that reconstruction laid anew (the dormers', built as free timberwork) are then cut at the
    /// roof's edges, as the roof structure's build cut them before the roof was saved.
    /// </summary>
    public override void OnDeserializationFinished()
    {
      base.OnDeserializationFinished();
      foreach (IBaseObject roofWindow in FindChildren(typeof(BaseRoofWindow), false))
        ((BaseRoofWindow)roofWindow).OnParentChanged();
      base.OnReconstructSolidGeometry();
      RoofStructureAutomatic roofStructureAutomatic = new RoofStructureAutomatic(this);
      foreach (IBaseObject crease in FindChildren(typeof(BaseRoofCrease), true))
        roofStructureAutomatic.CutRafters((BaseRoofCrease)crease);
    }


    /// <summary>
    /// Full rebuild sequence. Cladding surfaces are assigned to creases before anything else
    /// because the wind zones and GetSurfaces read those lists. Exceptions are logged, and cleanup
    /// still runs.
    /// </summary>
    public override void ConstructSolidGeometryEx(bool calcStaticalStructure, bool calcTimberDetails, bool showProgress)
    {
      try
      {
        try
        {
          BaseObjectCollList creases = FindChildren(typeof(BaseRoofCrease), true);
          AssignCladdingSurfacesToCreases(creases);
          int progressCounterMax;
          BaseObjectCollList baseObjectCollList;
          PrepareSolidGeometry(calcTimberDetails, showProgress, out progressCounterMax, out baseObjectCollList);
          WithRoofStructure = false;
          RoofStructureAutomatic roofStructureAutomatic = new RoofStructureAutomatic(this);
          // With statical calculation, the automatic roof structure builds the timber. Otherwise,
          // dormers and then sections are built individually.
          if (calcStaticalStructure)
          {
            if (progressDialog != null)
            {
              progressDialog.OverallMaximum = progressCounterMax;
              progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressRafters");
            }
            WithRoofStructure = false;
            roofStructureAutomatic.CreateRoofStructure();
          }
          else
          {
            BaseObjectCollList baseObjectCollList2 = FindChildren(typeof(BaseDormerShape), true);
            foreach (IBaseObject baseObject in baseObjectCollList2)
            {
              BaseDormerShape baseDormerShape = (BaseDormerShape)baseObject;
              // Dormers are built while this roof's IsFreeTimberWork flag is temporarily true. The
              // previous value is put back after each dormer.
              bool isFreeTimberWork = ShapeProps.IsFreeTimberWork;
              ShapeProps.IsFreeTimberWork = true;
              baseDormerShape.ConstructSolidGeometry();
              ShapeProps.IsFreeTimberWork = isFreeTimberWork;
            }
            foreach (IBaseObject baseObject2 in baseObjectCollList)
            {
              BaseRoofSection baseRoofSection = (BaseRoofSection)baseObject2;
              baseRoofSection.ConstructSolidGeometry();
            }
          }
          // Solids are created only when both top and bottom cladding structures exist.
          if (RoofCladdingTop != null && RoofCladdingBottom != null)
          {
            AECRoofElementCreateSolids();
          }
          // The statical structure is initialized only for free timberwork with statical
          // calculation. CNC joints are requested only when timber details are also wanted.
          if (calcStaticalStructure && ShapeProps.IsFreeTimberWork)
          {
            roofStructureAutomatic.InitRoofStaticalStructure(progressDialog);
            if (calcTimberDetails)
            {
              AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(roofStructureAutomatic, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic));
            }
          }
          CreateWindZoneElements();
          UpdateChildrenAfterRebuild();
        }
        catch (Exception ex)
        {
          Logging.Log(this, ex);
        }
      }
      finally
      {
        // The finally block always clears the NC level list and closes the progress dialog, so a
        // failed rebuild leaves no dialog open.
        NcTree.GenLevelListClear();
        if (progressDialog != null)
        {
          progressDialog.Close();
          progressDialog = null;
        }
      }
    }


    /// <summary>
    /// Gathers every descendant that implements IBarNcBaseElement and hangs its bough under a new
    /// tree root. Returns an empty tree on error.
    /// </summary>
    public override NcTree CreateRoofStructureTree()
    {
      NcTree result;
      try
      {
        NcTree ncTree = new NcTree();
        BaseObjectCollList baseObjectCollList = FindChildren(null, true, null);
        foreach (object obj in baseObjectCollList)
        {
          IBarNcBaseElement barNcBaseElement = obj as IBarNcBaseElement;
          if (barNcBaseElement != null)
          {
            ncTree.Root.InsertBough(barNcBaseElement.Bough);
          }
        }
        result = ncTree;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
        result = new NcTree();
      }
      return result;
    }


    public override void ApplyDataToRoofShape(RoofShapeProperties p)
    {
      try
      {
        // A null p returns here, before the base call at the end is reached.
        if (p == null)
        {
          return;
        }
        RoofShapeProperties shapeProps = ShapeProps;
        try
        {
          // Materials are copied by index wherever both entries are AECMaterial. A failure in this
          // loop is swallowed, so the crease and hall settings are still copied.
          for (int i = 0; i < p.Materials.Count; i++)
          {
            AECMaterial aecmaterial = shapeProps.Materials[i] as AECMaterial;
            AECMaterial aecmaterial2 = p.Materials[i] as AECMaterial;
            if (!(aecmaterial2 == null) && !(aecmaterial == null))
            {
              aecmaterial.CopyValuesFrom(aecmaterial2);
            }
          }
        }
        catch
        {
        }
        shapeProps.DefaultCrease.CopyValuesFrom(p.DefaultCrease);
        shapeProps.IsHallConstruction = p.IsHallConstruction;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
      }
      // Reached even when the crease copy throws, because that exception is logged and not
      // rethrown.
      base.ApplyDataToRoofShape(p);
    }


    /// <summary>
    /// Returns the visualization object
    /// </summary>
    /// <returns></returns>
    public ISceneNode GetPreviewVisualizationObject()
    {
      // Discards the current scene node and clears the field. The returned value is read from the
      // visualizationObject field, so it relies on GetVisualizationObject storing its new node
      // there.
      DisposeVisualizationObject(false);
      visualizationObject = null;
      GetVisualizationObject();
      return visualizationObject;
    }
    #endregion
  }
}
