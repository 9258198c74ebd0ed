/*
 * Finds where each material is used, by object identity, in the open documents and in the
 * application-wide base properties. MaterialUsageInfo pairs one IMaterial with a
 * MaterialUsageInfoEntryCollection, which its FindUsers rebuilds. MaterialUsageInfoCollection
 * builds one info per material of an IMaterialList and can run FindUsers on all of them. Each hit
 * becomes a MaterialUsageInfoEntry that holds either the using BaseObject or the using
 * BaseProperties, plus a flag for matches in the application's BaseProps. Cloning makes new info
 * and entry objects but keeps referring to the same materials, objects and properties.
 */
using System;
using System.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Diagnostics {
  /// <summary>
  /// This class provides some simple status information for an IMaterial instance
  /// </summary>
  public class MaterialUsageInfo : ICloneable {

    private IMaterial m_material;
    private MaterialUsageInfoEntryCollection m_users;

    public MaterialUsageInfo(IMaterial material) {
      m_material = material;
      m_users = new MaterialUsageInfoEntryCollection();
    }

    /// <summary>
    /// Shares the material but clones the users list, so FindUsers on the copy does not change the
    /// source's entries.
    /// </summary>
    public MaterialUsageInfo(MaterialUsageInfo source) {
      m_material = source.m_material;
      m_users = source.m_users.Clone() as MaterialUsageInfoEntryCollection;
    }

    public object Clone() {
      return new MaterialUsageInfo(this);
    }

    public IMaterial Material {
      get { return m_material; }
    }

    public MaterialUsageInfoEntryCollection Users {
      get { return m_users; }
    }

    /// <summary>
    /// Clears and refills the users list, so a second call replaces earlier results instead of
    /// appending. Matching uses ReferenceEquals, so an equal but distinct material instance is not
    /// counted. Results stay as they are until FindUsers runs again.
    /// </summary>
    public void FindUsers() {
      if (m_users == null) {
        m_users = new MaterialUsageInfoEntryCollection();
      } else {
        m_users.Clear();
      }
      foreach (Document doc in Application.DocList) {
        foreach (BFoil foil in doc.DocumentGroup.BaseObjectList) {
          foreach (BaseObject bo in foil.BaseObjectList) {
            // The BConstructionalElement and BVisuObject checks are independent, and one entry is
            // added per matching list element. An object that lists the material twice, or passes
            // both casts, therefore appears more than once.
            BConstructionalElement conElem = (bo as BConstructionalElement);
            if (conElem != null) {
              foreach (IMaterial mat in conElem.VisualizationMaterials) {
                if (object.ReferenceEquals(mat, m_material)) {
                  m_users.Add(new MaterialUsageInfoEntry(bo));
                }
              }
            }
            BVisuObject visuObj = (bo as BVisuObject);
            if (visuObj != null) {
              foreach (IMaterial mat in visuObj.VisualizationMaterials) {
                if (object.ReferenceEquals(mat, m_material)) {
                  m_users.Add(new MaterialUsageInfoEntry(bo));
                }
              }
            }
            // Properties attached to an object match through their AECMaterial's VisuMaterial.
            // They are recorded with the defaults flag false. Each material must be an
            // AECMaterial, or the cast throws InvalidCastException.
            foreach (BaseProperties basePropsp in bo.Properties) {
              AECProperties aecBasePropsp = (basePropsp as AECProperties);
              if (aecBasePropsp != null) {
                foreach (IAECMaterial mat in aecBasePropsp.Materials) {
                  AECMaterial aecMat = (AECMaterial)mat;
                  if (object.ReferenceEquals(aecMat.VisuMaterial, m_material)) {
                    m_users.Add(new MaterialUsageInfoEntry(basePropsp, false));
                  }
                }
              }
            }
          }
        }
      }
      // Application-wide base properties use the same match but are flagged true, which tells them
      // apart from per-object properties.
      foreach (BaseProperties basePropsd in (BasePropertiesCollList)Application.BaseProps) {
        AECProperties aecBasePropsd = (basePropsd as AECProperties);
        if (aecBasePropsd != null) {
          foreach (IAECMaterial mat in aecBasePropsd.Materials) {
            AECMaterial aecMat = (AECMaterial)mat;
            if (object.ReferenceEquals(aecMat.VisuMaterial, m_material)) {
              m_users.Add(new MaterialUsageInfoEntry(basePropsd, true));
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Collection of MaterialUsageInfos
  /// </summary>
  public class MaterialUsageInfoCollection : System.Collections.CollectionBase, ICloneable {
    public MaterialUsageInfoCollection() : base() {
    }

    /// <summary>
    /// Creates one info per material, in list order. Each users list stays empty until FindUsers is
    /// called.
    /// </summary>
    public MaterialUsageInfoCollection(IMaterialList materials) {
      MaterialUsageInfo info;
      foreach (IMaterial mat in materials) {
        info = new MaterialUsageInfo(mat);

        Add(info);
      }
    }

    /// <summary>
    /// Uses the copy constructor for each info, so every copy has its own users list but the same
    /// material.
    /// </summary>
    public object Clone() {
      MaterialUsageInfoCollection infos = new MaterialUsageInfoCollection();
      foreach (MaterialUsageInfo info in List) {
        infos.Add(new MaterialUsageInfo(info));
      }
      return infos;
    }

    /// <summary>
    /// Every add path, including AddRange and Add(collection), goes through this null check. In
    /// AddRange, a null element throws after the elements before it have been added.
    /// </summary>
    public void Add(MaterialUsageInfo info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      List.Add(info);
    }

    public void AddRange(MaterialUsageInfo[] infos) {
      if (infos == null) {
        throw new BaseArgumentNullException("infos");
      }
      for (int i = 0; i < infos.Length; ++i) {
        Add(infos[i]);
      }
    }

    public void Add(MaterialUsageInfoCollection infos) {
      if (infos == null) {
        throw new BaseArgumentNullException("infos");
      }
      for (int i = 0; i < infos.Count; ++i) {
        Add(infos[i]);
      }
    }

    public void Insert(int index, MaterialUsageInfo info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      List.Insert(index, info);
    }

    /// <summary>
    /// Index bounds are checked by the underlying List, which throws for an index outside
    /// 0..Count-1.
    /// </summary>
    public virtual MaterialUsageInfo this[int index] {
      get {
        return (List[index] as MaterialUsageInfo);
      }
    }

    /// <summary>
    /// Linear search that returns the first info whose material GUID matches, or null when none
    /// does.
    /// </summary>
    public virtual MaterialUsageInfo this[Guid materialGuid] {
      get {
        foreach (MaterialUsageInfo info in List) {
          if (info.Material.GUID == materialGuid) {
            return info;
          }
        }
        return null;
      }
    }

    public bool Contains(MaterialUsageInfo info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      return !(IndexOf(info) == -1);
    }

    /// <summary>
    /// Compares with ==, which is reference identity for this class, so a clone of a stored info
    /// gives -1.
    /// </summary>
    public int IndexOf(MaterialUsageInfo info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      for (int i = 0; i < Count; ++i) {
        if (this[i] == info) {
          return i;
        }
      }
      return -1;
    }

    public void Remove(MaterialUsageInfo info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      List.Remove(info);
    }

    /// <summary>
    /// Each info scans every document on its own, so the work grows with the number of materials
    /// times the number of objects.
    /// </summary>
    public void FindUsers() {
      foreach (MaterialUsageInfo info in this) {
        info.FindUsers();
      }
    }
  }

  /// <summary>
  /// One usage hit. The object constructor sets only UsingBaseObject. The properties constructor
  /// sets only UsingBaseProperties, and its defaults argument becomes DefaultBasePropertiess.
  /// </summary>
  public class MaterialUsageInfoEntry : ICloneable {
    private BaseObject m_usingBaseObject;
    private BaseProperties m_usingBaseProperties;
    private bool m_defaultBasePropertiess;

    public MaterialUsageInfoEntry(BaseObject baseObject) {
      m_usingBaseObject = baseObject;
      m_usingBaseProperties = null;
      m_defaultBasePropertiess = false;
    }

    public MaterialUsageInfoEntry(BaseProperties baseProperties, bool defaults) {
      m_usingBaseObject = null;
      m_usingBaseProperties = baseProperties;
      m_defaultBasePropertiess = defaults;
    }

    /// <summary>
    /// Copies references only, so the copy points at the same BaseObject or BaseProperties.
    /// </summary>
    public MaterialUsageInfoEntry(MaterialUsageInfoEntry source) {
      m_usingBaseObject = source.m_usingBaseObject;
      m_usingBaseProperties = source.m_usingBaseProperties;
      m_defaultBasePropertiess = source.m_defaultBasePropertiess;
    }

    public object Clone() {
      return new MaterialUsageInfoEntry(this);
    }

    public BaseObject UsingBaseObject {
      get { return m_usingBaseObject; }
    }

    public BaseProperties UsingBaseProperties {
      get { return m_usingBaseProperties; }
    }

    public bool DefaultBasePropertiess {
      get { return m_defaultBasePropertiess; }
    }
  }

  public class MaterialUsageInfoEntryCollection : System.Collections.CollectionBase, ICloneable {
    public MaterialUsageInfoEntryCollection() : base() {
    }

    /// <summary>
    /// Makes new entry objects through the copy constructor, so removing from the copy leaves the
    /// source untouched.
    /// </summary>
    public object Clone() {
      MaterialUsageInfoEntryCollection infos = new MaterialUsageInfoEntryCollection();
      foreach (MaterialUsageInfoEntry info in List) {
        infos.Add(new MaterialUsageInfoEntry(info));
      }
      return infos;
    }

    public void Add(MaterialUsageInfoEntry info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      List.Add(info);
    }

    public void AddRange(MaterialUsageInfoEntry[] infos) {
      if (infos == null) {
        throw new BaseArgumentNullException("infos");
      }
      for (int i = 0; i < infos.Length; ++i) {
        Add(infos[i]);
      }
    }

    public void Add(MaterialUsageInfoEntryCollection infos) {
      if (infos == null) {
        throw new BaseArgumentNullException("infos");
      }
      for (int i = 0; i < infos.Count; ++i) {
        Add(infos[i]);
      }
    }

    public void Insert(int index, MaterialUsageInfoEntry info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      List.Insert(index, info);
    }

    public virtual MaterialUsageInfoEntry this[int index] {
      get {
        return (List[index] as MaterialUsageInfoEntry);
      }
    }

    public bool Contains(MaterialUsageInfoEntry info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      return !(IndexOf(info) == -1);
    }

    /// <summary>
    /// Reference identity as well: an entry made with the copy constructor is not found in the
    /// source collection.
    /// </summary>
    public int IndexOf(MaterialUsageInfoEntry info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      for (int i = 0; i < Count; ++i) {
        if (this[i] == info) {
          return i;
        }
      }
      return -1;
    }

    public void Remove(MaterialUsageInfoEntry info) {
      if (info == null) {
        throw new BaseArgumentNullException("info");
      }
      List.Remove(info);
    }
  }
}
