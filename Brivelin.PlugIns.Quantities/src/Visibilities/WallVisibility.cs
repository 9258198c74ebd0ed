/*
 * Controls how walls are shown for their contact area, surface area or volume quantity. Each case
 * passes the base a sub-type index (0, 1 or 2), a localized subtype name and, for areas, drawing
 * flags. Supports, ceilings, roof parts, dormers, floors and chimneys are drawn transparent, while
 * walls and mesh objects are hidden. Every constructor, including copy and deserialization, adds
 * these types again. Params reports the WallAreaType only when the quantity type is Area. Clone
 * goes through the copy constructor.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.PlugIns.Quantities;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Graphics3D;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    [Serializable]
    public class WallVisibility : QuantitiesVisibility
    {
        WallAreaType areaType;

        public WallVisibility(WallAreaType areaType)
            : base(typeof(BaseWall), areaType == WallAreaType.ContactArea ? 0 : 1, 0, QuantitiesType.Area)
        {
            this.areaType = areaType;
            if(areaType == WallAreaType.ContactArea)
            {
                subTypeName = ResourceHelper.GetString("strContactArea");
                // The contact area is drawn in top and 3D views.
                this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            }
            else if(areaType == WallAreaType.SurfaceArea)
            {
                subTypeName = ResourceHelper.GetString("strSurfaceArea");
                // The surface area is drawn in sections and 3D views instead of top views.
                this.drawingFlags = DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
            }

            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        public WallVisibility()
            : base(typeof(BaseWall), 2, 0, QuantitiesType.Volume)
        {
            subTypeName = ResourceHelper.GetString("strVolume");

            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        public WallVisibility(WallVisibility source) : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }

            // Only the area kind needs copying here; the index and quantity type travel through
            // the base.
            areaType = source.areaType;
           
            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        protected WallVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the key written by GetObjectData. The two must stay the same.
            areaType = (WallAreaType)info.GetValue("AreaType", typeof(WallAreaType));
           
            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        public override object[] Params
        {
            get
            {
                // Returns a one-element array for area instances and null for volume instances.
                if (QuantitiesType == QuantitiesType.Area)
                    return new object[] { areaType };
                return null;
            }
        }

        public override object Clone()
        {
            return new WallVisibility(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Written for volume instances too, so the deserialization constructor always finds
            // the key.
            info.AddValue("AreaType", areaType);
        }

        private void InitializeObjectsToBeTransparent()
        {
            this.objectsToBeTransparent.Add(typeof(BaseSupport));
            this.objectsToBeTransparent.Add(typeof(BaseCeiling));
            this.objectsToBeTransparent.Add(typeof(BaseRoof));
            this.objectsToBeTransparent.Add(typeof(BaseRoofShape));
            this.objectsToBeTransparent.Add(typeof(BaseDormer));
            this.objectsToBeTransparent.Add(typeof(BaseDormerShape));
            this.objectsToBeTransparent.Add(typeof(BaseFloor));
            this.objectsToBeTransparent.Add(typeof(BaseChimney));
        }

        private void InitializeObjectsToBeInvisible()
        {
            // The walls themselves are hidden, together with mesh objects, so that the transparent
            // types around them show through.
            this.objectsToBeInvisible.Add(typeof(BaseWall));
            this.objectsToBeInvisible.Add(typeof(BMeshObject));
        }
    }
}
