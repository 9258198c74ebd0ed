using System;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;

using Infragistics.Win.UltraWinTabControl;

using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;

using Brivelin.PlugIns.RoofConsEx;

namespace DortaRo.Elements.BarElements {
  /// <summary>
  /// basic beam properties
  /// </summary>
  [Serializable]
  public class BarBaseProperties : BarNcBaseProperties, IBarNcBaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider {
    /// <summary>
    /// creates an instant of this class and sets
    /// the default values of the object with axis orientation 'default'.
    /// </summary>
    /// <param name="baseObjectType">base object type</param>
    /// <param name="subType">sub type</param>
    /// <param name="createDefaultMaterials">create default materials</param>
    public BarBaseProperties(System.Type baseObjectType, int subType, bool createDefaultMaterials)
      : base(baseObjectType, subType, createDefaultMaterials) {
    }

    /// <summary>
    /// creates an instant of this class and copies the properties from source
    /// </summary>
    /// <param name="source">source object</param>
    public BarBaseProperties(BarBaseProperties source)
      : base(source) {
    }

    /// <summary>
    /// creates an instant of this class and copies the properties from source 
    /// copies the properties from source
    /// </summary>
    /// <param name="source">source object</param>
    public BarBaseProperties(BarBaseProperties source, NcNode ncNode)
      : base(source, ncNode) {
    }

    // serialization support!!!
    /// <summary>
    /// method to get the serialization information
    /// </summary>
    /// <param name="info">serialization information</param>
    /// <param name="context">serialization context</param>
    protected BarBaseProperties(System.Runtime.Serialization.SerializationInfo info,
                                System.Runtime.Serialization.StreamingContext context)
      : base(info, context) {
    }

    /// <summary>
    /// method to put the serialization information
    /// </summary>
    /// <param name="info">serialization information</param>
    /// <param name="context">serialization context</param>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                       System.Runtime.Serialization.StreamingContext context) {
      // No fields of their own are added here; everything is stored by the base.
      base.GetObjectData(info, context);
    }

    #region main object type specific methods
    /// <summary>
    /// method to clone this object
    /// </summary>
    /// <returns>cloned object</returns>
    public override object Clone() {
      // Copy construction runs the base copy, which clones the node, so the clone does not share
      // geometry with this object.
      return new BarBaseProperties(this);
    }
    #endregion

    #region operation overloading specific methods
    /// <summary>
    /// These hooks are empty, so this class copies nothing beyond what the base copies.
    /// </summary>
    private static void CopyValues(BarBaseProperties a, BarBaseProperties b, bool copyRef) {
    }
    private static void CopyValues(BarBaseProperties a, BarBaseProperties b) {
    }
    #endregion

    #region ICyDialogData
    /// <summary>
    /// Copies the data of this to destination.
    /// </summary>
    /// <param name="destination">The data where to copy the data to.</param>
    /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown, if destination is null.</exception>
    /// <exception cref="Brivelin.CyUtil.BaseArgumentException">Thrown, if destination has not type 'BarBaseProperties'.</exception>
    public override void CopyValuesTo(CyDialogData destination) {
      // Checks first, then the base copy, then this class's own copy, matching the order in the
      // base class.
      if (object.ReferenceEquals(destination, null))
        throw new BaseArgumentNullException("destination");
      if (object.ReferenceEquals(destination, this))
        return;

      // The target must be a BarBaseProperties; a plain BarNcBaseProperties is rejected here even
      // though the base would accept it.
      BarBaseProperties dp = (destination as BarBaseProperties);
      if (dp == null)
        throw new BaseArgumentException(
                "Parameter has not type 'BarBaseProperties'.", "destination");

      base.CopyValuesTo(destination);
      BarBaseProperties.CopyValues(dp, this);
    }

    /// <summary>
    /// Copies the data from source to this.
    /// </summary>
    /// <param name="source">The data to copy from.</param>
    /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown, if source is null.</exception>
    /// <exception cref="Brivelin.CyUtil.BaseArgumentException">Thrown, if destination has not type 'BarBaseProperties'.</exception>
    public override void CopyValuesFrom(CyDialogData source) {
      if (object.ReferenceEquals(source, null))
        throw new BaseArgumentNullException("source");
      if (object.ReferenceEquals(source, this))
        return;

      // Same type rule for the source: a BarNcBaseProperties that is not a BarBaseProperties is
      // rejected.
      BarBaseProperties sp = (source as BarBaseProperties);
      if (sp == null)
        throw new BaseArgumentException(
                "Parameter has not type 'BarBaseProperties'.", "source");

      base.CopyValuesFrom(source);
      BarBaseProperties.CopyValues(this, sp);
    }
    #endregion

    #region ICyDialogPageProvider methods

    // pages

    /// <summary>
    /// The method AddDialogPages to add external pages.
    /// This method is called from the main page from this class.
    /// </summary>
    /// <param name="args">Dialog page args.</param>
    /// <returns>Result.</returns>
    public bool AddDialogPages(CyDialogPageArgs args) {
      // Both events are raised with the same arguments, so handlers of the "adding" event can put
      // pages in before "added" handlers see the final set.
      AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
      base.FireAddingDialogPages(eventArgs);
      base.FireAddedDialogPages(eventArgs);
      // Always reports success, whether or not any page was added.
      return true;
    }
    #endregion
  }//BarBaseProperties
}//DortaRo.Elements
