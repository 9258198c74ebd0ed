/*
 * Represents a surface plate on the outer side of a roof. Construction, serialization and storage
 * are delegated to the base class. This class adds cloning, a scene node built lazily from its
 * solids and tinted blue, and typed access to its properties. The scene node is cached in
 * visualizationObject, so later calls return the same node while that field stays set.
 */
using System;
using System.Runtime.Serialization;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTabControl;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;

using Brivelin.CyCore;

using Brivelin.CyGUI;

using Brivelin.CyMath;

using Brivelin.CyNcStruct;

using Brivelin.CyRoof;

using Brivelin.CySolid;

using Brivelin.PrilaZo;

using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace FenviVan.MelvaTix.Elements.Roof
{
    /// <summary>
    /// Basis-Objekt für Flächen auf der Außenseite eines Daches
    /// </summary>
    [Serializable]
    public class BaseRoofOuterSurface: BaseRoofSurfacePlate, IAECTreeElement, ISerializable, ICustomTaskProvider
    {
        // Konstruktoren
        public BaseRoofOuterSurface(Document doc, RoofOuterSurfaceProperties props,
            CyRoofSurface surPoly) : base(doc, props, surPoly) { }
        public BaseRoofOuterSurface(BaseRoofOuterSurface src) : base(src) { }
        public BaseRoofOuterSurface(SerializationInfo info, StreamingContext context) :
            base(info, context) { }

        // AECObject-Umimplementierungen
        // Serialisierung
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // No fields of its own are written, so the deserializing constructor only needs the
            // base data.
            base.GetObjectData(info, context);
        }
        // Cloning
        public override object Clone()
        {
            BaseRoofOuterSurface ros = new BaseRoofOuterSurface(this);
            // Unlike CloneUndo, Clone assigns a fresh GUID so the copy is a separate object.
            ros.objectGuid = Guid.NewGuid();
            return ros;
        }
        public override object CloneUndo()
        {
            return new BaseRoofOuterSurface(this);
        }
        // SceneManager-Aufruf für VisualizationObject
        public override ISceneNode GetVisualizationObject()
        {
            // The group is built at most once and only when Solids is non-null; otherwise the
            // current field value, possibly null, is returned.
            if(visualizationObject == null && Solids != null)
            {
                IGroupNode gr = SceneManager.CreateGroupNode();
                gr.GUID = this.ObjectGuid;
                foreach(Solid sol in solids)
                {
                    ISceneNode visObj = sol.VisualizationObject(base.VisualizationMaterials);
                    // Nodes without a material are added unchanged, keeping their original look.
                    if(visObj.Material != null)
                    {
                        // blaue Farbe für äußere Dachflächen
                        visObj.Material.BaseColor =
                            new Color4(0.0, 0.0, 1.0);
                        visObj.Material.BaseTexture = null;
                        visObj.Material.Transparency = 0.0;
                    }
                    gr.AddChild(visObj);
                }
                visualizationObject = gr;
                gr.Selectable = true;
                gr.LockDispose = true;
            }
            return visualizationObject;
        }

        // Zugriff auf OuterSurfaceProperties
        public RoofOuterSurfaceProperties OuterSurfaceProperties
        {
            // The "as" cast yields null if the stored object is not a RoofOuterSurfaceProperties.
            get { return objectProps.GetTypedObject(typeof(RoofOuterSurfaceProperties))
                as RoofOuterSurfaceProperties; }
        }
    }
}
