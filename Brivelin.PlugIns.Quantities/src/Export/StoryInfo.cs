/*
 * Captures a story's name, area and volume, with their formula texts, once at construction, and
 * sums areas and volumes over a room list that the caller fills. The room area totals are split by
 * boundary type, while the net volume counts every room.
 */
using System.Collections.Generic;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.Quantities;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.Quantities.Export
{
    public class StoryInfo
	{
		private string storyName;
		
		private string areaFormula="";
		
		private double storyArea = 0.0;
		
		private List<RoomInfo> roomList=new List<RoomInfo>();

        private readonly double volume=0;
		
        private string volumeFormula;

        public StoryInfo(BStory story)
		{
			// An empty argument array is passed; a null result leaves the area at 0 and the
			// formula empty.
			AreaResult ar = story.GetAreaResult(new object[] { });
			this.storyName = story.Props.ObjectName;
			this.areaFormula = (ar!=null && ar.Formula!=null)? ar.Formula:string.Empty;
			this.storyArea = (ar != null) ? ar.Area : 0.0;
            Brivelin.CyCore.Quantities.VolumeResult vR = story.GetVolumeResult(new object[] {});
		    // Without a volume solid, the volume stays 0 and the formula is empty; volume is
		    // readonly, so only this constructor sets it.
		    if (vR != null && vR.Solid != null)
			{
				this.volume = vR.Solid.Volume();
                this.volumeFormula = (vR.Formula != null) ? vR.Formula : string.Empty;
			}
            else
            {
                this.volumeFormula = string.Empty;
            }
		}

        public string Name
		{
			get { return this.storyName; }
			set { this.storyName = value; }
		}

		public string AreaFormula
		{
			get { return this.areaFormula; }
			set { this.areaFormula = value; }
		}

		public double Area
		{
			get { return this.storyArea; }
			set { this.storyArea = value; }
		}

		public List<RoomInfo> RoomListDin277
		{
			get { return this.roomList; }
			set { this.roomList = value; }
		}

		/// <summary>
		/// SumA, SumB and SumC add the AreaDin277 of rooms whose boundary type is Bottom,
		/// WallSurface and WallAxis respectively; rooms of any other type count in none of them.
		/// </summary>
		public double SumA
		{
			get
			{
                double sum = 0;
				foreach (RoomInfo ri in roomList)
				{
                    if (ri.Bounds == RoomAreaProperties.BoundaryType.Bottom)
                    {
                        sum += ri.AreaDin277;
                    }
				}
				return sum;
			}
		}

		public double SumB
		{
			get
			{
                double sum = 0;
				foreach (RoomInfo ri in roomList)
				{
                    if (ri.Bounds == RoomAreaProperties.BoundaryType.WallSurface)
                        sum += ri.AreaDin277;
				}
				return sum;
			}
		}

		public double SumC
		{
			get
			{
                double sum = 0;
				foreach (RoomInfo ri in roomList)
				{
                    if (ri.Bounds == RoomAreaProperties.BoundaryType.WallAxis)
                        sum += ri.AreaDin277;
				}
				return sum;
			}
        }

        public double Volume
		{
            get { return this.volume; }
        }

        public string VolumeFormula
        {
            get
            {
                // Longer formulas are cut to 1750 characters on read: a 2000-character formula
                // returns its first 1750, while the stored text stays whole.
                if (this.volumeFormula.Length > 1750)
                {
                    return this.volumeFormula.Substring(0,1750);
                }
                return this.volumeFormula; 
            }
            set { this.volumeFormula = value; }
        }

        /// <summary>
        /// Unlike the area sums, this adds every room's VolumeDin277 regardless of boundary type;
        /// an empty list gives 0.
        /// </summary>
        public double NetRoomVolume
        {
            get
            {
                double vol = 0;
                foreach (RoomInfo ri in roomList)
                {
                    vol += ri.VolumeDin277;
                }
                return vol;
            }
        }

	}
}
