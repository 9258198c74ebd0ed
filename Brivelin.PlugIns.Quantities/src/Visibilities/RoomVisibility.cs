/*
 * Controls how rooms are shown for one room area kind or one room volume kind. Each instance
 * passes the base a sub-type index, a localized subtype name and a quantity type. It also fills
 * two lists of element types: walls, ceilings, roof parts, dormers and chimneys are drawn
 * transparent, while mesh objects, floors and internal claddings are hidden. All four constructors
 * (by area kind, by volume kind, by copy and by deserialization) add those types again. Params
 * reports the kind that matches the quantity type.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.PlugIns.Quantities;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Graphics3D;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Roof;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    [Serializable]
    public class RoomVisibility : QuantitiesVisibility
    {
        BRoom.AreaType areaType;
        BRoom.VolumeType volumeType;

        /// <summary>
        /// The sub-type index is the area kind's numeric value, so each area kind gets its own
        /// index.
        /// </summary>
        public RoomVisibility(BRoom.AreaType areaType)
            : base(typeof(BRoom), (int)areaType, 1, QuantitiesType.Area)
        {
            this.areaType = areaType;
            subTypeName = ResourceHelper.GetString(String.Format("str{0}", areaType));
            // Only the BRUTTO and UTTO resource strings carry a placeholder, which is filled with
            // the split height formatted with one decimal in the current UI culture. For example,
            // 1.5 becomes "1.5" or "1,5" depending on the culture.
            if (areaType == BRoom.AreaType.BRUTTO || areaType == BRoom.AreaType.UTTO)
            {
                subTypeName = String.Format(subTypeName, BRoom.SplitHeightDIN277.ToString("F1", Application.CurrentCulture));
            }
            // Area quantities are drawn in top and 3D views. The volume constructor does not set
            // these flags.
            this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;

            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        /// <summary>
        /// Volume indices come after every area index: the number of AreaType values plus the
        /// volume kind. For example, with three area kinds, volume kind 0 gets index 3. Here
        /// areaType keeps its default value.
        /// </summary>
        public RoomVisibility(BRoom.VolumeType volumeType)
            : base(typeof(BRoom), Enum.GetValues(typeof(BRoom.AreaType)).Length + (int)volumeType, 1, QuantitiesType.Volume)
        {
            this.volumeType = volumeType;
            subTypeName = ResourceHelper.GetString(String.Format("str{0}", volumeType));

            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        public RoomVisibility(RoomVisibility source) : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }

            // Both kinds are copied, because only one was set at construction and Params picks the
            // right one through QuantitiesType.
            areaType = source.areaType;
            volumeType = source.volumeType;
            
            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        protected RoomVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys must match the ones written in GetObjectData.
            areaType = (BRoom.AreaType)info.GetValue("AreaType", typeof(BRoom.AreaType));
            volumeType = (BRoom.VolumeType)info.GetValue("VolumeType", typeof(BRoom.VolumeType));

            InitializeObjectsToBeTransparent();
            InitializeObjectsToBeInvisible();
        }

        public override object[] Params
        {
            get
            {
                // Returns a one-element array holding the kind that built this instance. For
                // Length it returns null.
                if (QuantitiesType == QuantitiesType.Area)
                    return new object[] { areaType };
                if (QuantitiesType == QuantitiesType.Volume)
                    return new object[] { volumeType };
                return null;
            }
        }

        public override object Clone()
        {
            // Clones through the copy constructor, which also rebuilds the type lists.
            return new RoomVisibility(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Both kinds are written, even the unused one, so the deserialization constructor can
            // always read both keys.
            info.AddValue("AreaType", areaType);
            info.AddValue("VolumeType", volumeType);
        }

        private void InitializeObjectsToBeTransparent()
        {
            this.objectsToBeTransparent.Add(typeof(BaseWall));
            this.objectsToBeTransparent.Add(typeof(BaseCeiling));
            this.objectsToBeTransparent.Add(typeof(BaseRoof));
            this.objectsToBeTransparent.Add(typeof(BaseRoofShape));
            this.objectsToBeTransparent.Add(typeof(BaseDormer));
            this.objectsToBeTransparent.Add(typeof(BaseDormerShape));
            this.objectsToBeTransparent.Add(typeof(BaseChimney));
        }

        private void InitializeObjectsToBeInvisible()
        {
            this.objectsToBeInvisible.Add(typeof(BMeshObject));
            this.objectsToBeInvisible.Add(typeof(BaseFloor));
            this.objectsToBeInvisible.Add(typeof(BaseInternalCladding));
        }

    }

}
