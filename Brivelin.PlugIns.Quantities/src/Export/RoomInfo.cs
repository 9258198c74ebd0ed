/*
 * Takes a one-time snapshot of a room's quantities: floor, WoFlV and DIN 277 areas with their
 * formulas, the contour and DIN 277 volumes, the boundary type, the room type text and the object
 * name. The constructor reads every value from the room once. After that the properties only
 * return or overwrite the stored fields, so later changes to the room are not seen. The formula
 * getters turn a null formula into an empty string. SubstractionAreaWoFlV is worked out on each
 * read from the stored areas. WallArea is not filled by the constructor and stays 0 until it is
 * set.
 */
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyAEC;

namespace Brivelin.PlugIns.Quantities.Export
{
    public class RoomInfo
    {
        private double floorArea = 0.0;

        private string areaFormula;
		
		private double areaWoFlV = 0.0;

		private string areaFormulaWoFlV;

        private string roomName;

		/// <summary>
		/// The constructor never fills wallArea; it stays 0 unless the WallArea setter is called.
		/// </summary>
		private double wallArea = 0.0;

		/// <summary>
		/// The Bottom default is overwritten in the constructor by the room's own AreaProps.Bounds.
		/// </summary>
		private RoomAreaProperties.BoundaryType roomBound=RoomAreaProperties.BoundaryType.Bottom;
		
		private string roomType;

        private double volume = 0.0;

        private double areaDin277 = 0.0;

        private string areaFormulaDin277;

        private double volumeDin277 = 0.0;

        private string volumeFormulaDin277;

		public RoomInfo(BRoom room)
		{
			// Each Get*Result may return null; the matching fields then stay at 0 and their
			// formula getters give an empty string.
			AreaResult ar = room.GetAreaResult(new object[] {BRoom.AreaType.Floor});
			if (ar != null)
			{
				this.floorArea = ar.Area;
				this.areaFormula = ar.Formula;
			}
			// The contour volume is taken as a plain number, without a null check and without a
			// formula, unlike the area results around it.
			this.volume = room.GetVolume(new object[] { BRoom.VolumeType.Contour});
			// The DIN 277 area and its formula come from the FloorWoFlV area result, while
			// areaWoFlV further down comes from FloorWoFlVWoV.
			ar = room.GetAreaResult(new object[] { BRoom.AreaType.FloorWoFlV });
			if (ar != null)
			{
				this.areaDin277 = ar.Area;
                this.areaFormulaDin277 = ar.Formula;
			}
            this.volumeDin277 = room.GetVolume(new object[] { BRoom.VolumeType.DIN277});
            // The DIN 277 volume number and its formula come from two separate calls with the same
            // volume type; only the formula depends on the result not being null.
            Brivelin.CyCore.Quantities.VolumeResult vr = room.GetVolumeResult(new object[] { BRoom.VolumeType.DIN277});
            if (vr != null)
            {
                this.volumeFormulaDin277 = vr.Formula;
            }
			// The category is found from the room's area type entry, and its LocalizedName option
			// supplies the room type text that is set near the end.
			CyConfigCategory cacategory = AECManager.AecTables.FindCategory(room.AreaProps.AreaTypeEntry);
			// A room whose area type has no category gets an empty room type.
			CyConfigOption option = (cacategory != null) ? cacategory.Options["LocalizedName"] : null;
			this.roomBound = room.AreaProps.Bounds;
            ar = room.GetAreaResult(new object[] {BRoom.AreaType.FloorWoFlVWoV});
			if (ar != null)
			{
				RoomAreaProperties prop = room.Properties.GetTypedObject(typeof(RoomAreaProperties)) as RoomAreaProperties;
				// The WoFlV area is scaled by the contribution factor, 1.0 if the room has no
				// RoomAreaProperties. Example: 20 m² at 0.5 gives 10 m² and formula "(…) * 0.5".
				this.areaWoFlV = ar.Area * ((prop!=null)? prop.ContributionFactor:1.0);
				// Without RoomAreaProperties the area is still set but the formula stays null.
				if (prop != null)
				{
                    if (prop.ContributionFactor == 1.0)
					{
						this.areaFormulaWoFlV = ar.Formula;
					}
					else
					{
                        // The brackets make a formula that is a sum get multiplied as a whole, not
                        // only in its last term.
                        this.areaFormulaWoFlV = "(" + ar.Formula + ") * " + prop.ContributionFactor;
					}
				}
			} 
			// The option's value is turned into text with ToString, so RoomType holds its text
			// form.
			this.roomType = (option != null) ? option.Value.ToString() : string.Empty;
			this.roomName = room.Props.ObjectName;
        }

        public string AreaFormulaDin277
        {
            get { if (this.areaFormulaDin277 == null) { return string.Empty; } return this.areaFormulaDin277; }
            set { this.areaFormulaDin277 = value; }
        }

		public string AreaFormulaWoFlV
		{
			get { if (this.areaFormulaWoFlV == null) { return string.Empty; } return this.areaFormulaWoFlV; }
			set { this.areaFormulaWoFlV = value; }
		}
        
		public string AreaFormulaFloor
        {
            get { if (this.areaFormula == null) { return string.Empty; } return this.areaFormula; }
            set { this.areaFormula = value; }
        }

		public double AreaWoFlV
		{
			get { return this.areaWoFlV; }
			set { this.areaWoFlV = value; }
		}

        public double AreaDin277
        {
            get { return this.areaDin277; }
            set { this.areaDin277 = value; }
        }

        public double VolumeDin277
        {
            get { return this.volumeDin277; }
            set { this.volumeDin277 = value; }
        }

        public double VolumeContour
        {
            get { return this.volume; }
            set { this.volume = value; }
        }

        public double AreaFloor
        {
            get { return this.floorArea; }
            set { this.floorArea = value; }
        }

		/// <summary>
		/// Floor area minus the weighted WoFlV area, e.g. 20 − 10 = 10 m².
		/// </summary>
		public double SubstractionAreaWoFlV
		{
            // Reads the floor area field and the AreaWoFlV property, and both return the stored
            // values, so the setters of AreaFloor or AreaWoFlV change this result too.
            get { return this.floorArea-this.AreaWoFlV; }
		}

		public string Name
		{
			get { return this.roomName; }
			set { this.roomName = value; }
		}

 		public string RoomType
		{
			get { return this.roomType; }
			set { this.roomType = value; }
		}

		public double WallArea
		{
			get { return this.wallArea; }
			set { this.wallArea = value; }
		}

		public RoomAreaProperties.BoundaryType Bounds
		{
			get { return this.roomBound; }
			set { this.roomBound = value; }
		}

        public string VolumeFormulaDin277
        {
            get {
                if (this.volumeFormulaDin277 == null)
                {
                    return string.Empty;
                }
                // Formulas longer than 1750 characters are cut to 1750.
                if (this.volumeFormulaDin277.Length > 1750)
                {
                    // Only the returned text is shortened and the field keeps the whole formula.
                    // Example: a stored 2000-character formula is read back as its first 1750
                    // characters.
                    return this.volumeFormulaDin277.Substring(0, 1750);
                }
                return this.volumeFormulaDin277; 
            }
            set { this.volumeFormulaDin277 = value; }
        }
    }
}
