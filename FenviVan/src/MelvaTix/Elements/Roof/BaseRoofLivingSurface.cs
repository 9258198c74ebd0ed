/*
 * Defines the living-area finish element of a roof surface, built by
 * BaseRoofSurfacePlate.setFinishedRoofSurfaceDataList from the intersection of the source surface
 * with the roof outline. It inherits its construction, copying, serialization and solid geometry
 * from BaseRoofSurfacePlate. It differs from that class only in drawing its solids green and in
 * exposing its properties as RoofLivingSurfaceProperties. Clone gives the copy a new object GUID,
 * while CloneUndo keeps the GUID so undo and redo can match the element again.
 */
namespace FenviVan.MelvaTix.Elements.Roof
{
    #region Using directives

    using System;
    using System.Runtime.Serialization;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyMath.Collections;
    using Brivelin.CySolid;
    using Brivelin.PrilaZo;
    using Brivelin.CyVisu;
    using Brivelin.CyVisu.Public;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyRoof;
    using FenviVan.MelvaTix.IxreTia;
    using FenviVan.MelvaTix.Elements.Common;

    #endregion

    /// <summary>
    /// Summary description for BaseRoofLivingSurface.
    /// </summary>
    [Serializable]
    public class BaseRoofLivingSurface : BaseRoofSurfacePlate, IAECTreeElement, ISerializable, ICustomTaskProvider
    {
        #region Constructors

        /// <summary>
        /// Constructor for BaseRoofLivingSurface
        /// </summary>
        /// <param name="doc">configuration document</param>
        /// <param name="props">configuration properties</param>
        /// <param name="surPoly">plate polygon</param>
        public BaseRoofLivingSurface(Document doc, RoofLivingSurfaceProperties props, CyRoofSurface surPoly)
            : base(doc, props, surPoly)
        {
        }

        /// <summary>
        /// Copy constructor for BaseRoofLivingSurface
        /// </summary>
        /// <param name="src">BaseRoofLivingSurface from which to initialize the object</param>
        public BaseRoofLivingSurface(BaseRoofLivingSurface src) : base(src)
        {
        }

        /// <summary>
        /// Creation from deserialized data
        /// </summary>
        /// <param name="info">deserialized object data</param>
        /// <param name="context">undo/redo context</param>
        public BaseRoofLivingSurface(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Converts object data to serialized data 
        /// </summary>
        /// <param name="info">serialized object data</param>
        /// <param name="context">undo/redo context</param>
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // No fields of its own are added, so the base data alone restores the element through
            // the deserializing constructor.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Standard interface Clone method
        /// </summary>
        /// <returns>Clone</returns>
        public override object Clone()
        {
            // A fresh GUID makes the clone a separate element; keeping the source GUID would make
            // both answer to the same identity.
            BaseRoofLivingSurface clone = new BaseRoofLivingSurface(this);
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        /// <summary>
        /// Standard interface UnDo/ReDo Clone method
        /// </summary>
        public override object CloneUndo()
        {
            // The GUID is deliberately kept here, unlike Clone, because the undo copy must stand
            // for the same element.
            return new BaseRoofLivingSurface(this);
        }
        #endregion

        public override ISceneNode GetVisualizationObject()
        {
            // The node is built once and cached in visualizationObject, so later calls return the
            // same node until something such as ConstructSolidGeometry disposes it and sets it to
            // null.
            if (visualizationObject == null && this.Solids != null)
            {
                IGroupNode groupNode = SceneManager.CreateGroupNode();
                (groupNode as ISceneNode).GUID = this.ObjectGuid;
                foreach (Solid solid in solids)
                {
                    ISceneNode vis = solid.VisualizationObject(this.VisualizationMaterials);
                    if (vis.Material != null)
                    {
                        // Color4(0, 1, 0) colours living-area solids green, opaque and untextured,
                        // which tells them apart from the white plates drawn by the base class.
                        vis.Material.BaseColor = new Brivelin.CyVisu.Color4(0, 1, 0);
                        vis.Material.BaseTexture = null;
                        vis.Material.Transparency = 0;
                    }
                    (groupNode as ISceneNode).AddChild(vis);
                }
                // LockDispose is set on the cached node so it outlives a single insertion into a
                // view.
                visualizationObject = groupNode as ISceneNode;
                (groupNode as ISceneNode).Selectable = true;
                (groupNode as ISceneNode).LockDispose = true;
            }

            return visualizationObject;
        }

        #region Properties
        public RoofLivingSurfaceProperties LivingSurfaceProperties
        {
            get
            {
                // Returns null if the stored properties are not a RoofLivingSurfaceProperties.
                return this.objectProps.GetTypedObject(typeof(RoofLivingSurfaceProperties)) as RoofLivingSurfaceProperties;
            }
        }
        #endregion
    }
}
