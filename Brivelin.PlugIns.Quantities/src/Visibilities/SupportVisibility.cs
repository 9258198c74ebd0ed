using System;
using System.Runtime.Serialization;

using Brivelin.PlugIns.Quantities;
using Brivelin.CyAEC.Elements;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    [Serializable]
    public class SupportVisibility : QuantitiesVisibility
    {
        BaseSupport.SupportAreaType areaType;

        /// <summary>
        /// ContactArea gets index 0 and every other area kind gets 1. If a kind is neither
        /// ContactArea nor SurfaceArea, the subtype name and drawing flags stay as the base set
        /// them.
        /// </summary>
        public SupportVisibility(BaseSupport.SupportAreaType areaType)
            : base(typeof(BaseSupport), areaType == BaseSupport.SupportAreaType.ContactArea ? 0 : 1, 0, QuantitiesType.Area)
        {
            this.areaType = areaType;
            if(areaType == BaseSupport.SupportAreaType.ContactArea)
            {
                subTypeName = ResourceHelper.GetString("strContactArea");
                this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            }
            else if(areaType == BaseSupport.SupportAreaType.SurfaceArea)
            {
                subTypeName = ResourceHelper.GetString("strSurfaceArea");
                // The surface area is shown in sections and 3D views rather than in top views.
                this.drawingFlags = DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
            }

            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        /// <summary>
        /// The volume case always uses index 2, after both area indices. Here areaType keeps its
        /// default value.
        /// </summary>
        public SupportVisibility()
            : base(typeof(BaseSupport), 2, 0, QuantitiesType.Volume)
        {
            subTypeName = ResourceHelper.GetString("strVolume");

            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        public SupportVisibility(SupportVisibility source) : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }

            // Only the area kind needs copying; the quantity type comes through the base.
            areaType = source.areaType;
           
            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        protected SupportVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key "AreaType" must match the one written in GetObjectData.
            areaType = (BaseSupport.SupportAreaType)info.GetValue("AreaType", typeof(BaseSupport.SupportAreaType));
           
            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        public override object[] Params
        {
            get
            {
                // Volume instances return null, because their areaType was never chosen.
                if (QuantitiesType == QuantitiesType.Area)
                    return new object[] { areaType };
                return null;
            }
        }

        public override object Clone()
        {
            return new SupportVisibility(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Always written, even for volume instances, so deserialization can read it.
            info.AddValue("AreaType", areaType);
        }

        private void InitializeObjectsToBeTransparent()
        {
            this.objectsToBeTransparent.Add(typeof(BaseWall));
            this.objectsToBeTransparent.Add(typeof(BaseCeiling));
        }

        private void InitializeObjectsToBeInvisible()
        {
            // The supports themselves are hidden, together with floors, while walls and ceilings
            // are kept visible but transparent.
            this.objectsToBeInvisible.Add(typeof(BaseSupport));
            this.objectsToBeInvisible.Add(typeof(BaseFloor));
        }
    }
}
