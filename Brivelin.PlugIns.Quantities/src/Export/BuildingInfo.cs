using System.Collections.Generic;

namespace Brivelin.PlugIns.Quantities.Export
{
	#region BuildingInfo

	/// <summary>
	/// A class describing a building.
	/// </summary>
	public class BuildingInfo
	{
		/// <summary>
		/// Constructs a building info object.
		/// </summary>
		/// <param name="name">The name of this building.</param>
		/// <param name="areaFormula">The area formula for the building.</param>
		/// <param name="area">the area of the building.</param>
		public BuildingInfo(string name, string areaFormula, double area)
		{
			_name = name;
			_areaFormula = areaFormula;
			_area = area;
		}

		/// <summary>
		/// Gets or sets the name of the building.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Gets or sets the area formula.
		/// </summary>
		public string AreaFormula
		{
			get { return _areaFormula; }
			set { _areaFormula = value; }
		}

		/// <summary>
		/// Gets or sets the building area.
		/// </summary>
		public double Area
		{
			get { return _area; }
			set { _area = value; }
		}

		/// <summary>
		/// Gets or sets the list of stories.
		/// </summary>
		public List<StoryInfo> StoryList
		{
			get { return _storyList; }
			set { _storyList = value; }
		}

		/// <summary>
		/// Gets the story area sum.
		/// </summary>
		public double StoryAreaSum
		{
			get
			{
				double result = 0;

				// StoryList must not be null; setting it to null makes every sum property here
				// throw.
				foreach (StoryInfo si in StoryList)
				{
					// StoryAreaSum adds the stories' own Area values and is independent of the
					// building's Area field set in the constructor.
					result += si.Area;
				}

				return result;
			}
		}

		/// <summary>
		/// Gets the sum-A.
		/// </summary>
		public double SumA
		{
			get
			{
				double result = 0;

				foreach (StoryInfo si in _storyList)
				{
					result += si.SumA;
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the sum-B of the building.
		/// </summary>
		public double SumB
		{
			get
			{
				double result = 0;

				foreach (StoryInfo si in _storyList)
				{
					result += si.SumB;
				}

				return result;
			}
		}

		/// <summary>
		/// Gets the sum-C of the building.
		/// </summary>
		public double SumC
		{
			get
			{
				double result = 0;

				foreach (StoryInfo si in _storyList)
				{
					result += si.SumC;
				}

				return result;
			}
		}

		/// <summary>
		/// Gets the sum of volumes of all sub objects in this object.
		/// </summary>
		public double SumVolume
		{
			get
			{
				double result = 0;

				foreach (StoryInfo si in _storyList)
				{
					result += si.Volume;
				}

				return result;
			}
		}

		/// <summary>
		/// Gets the net room volume sum.
		/// </summary>
		public double SumVolumeNet
		{
			get
			{
				double result = 0;

				foreach (StoryInfo si in StoryList)
				{
					// The net volume adds the stories' NetRoomVolume, while SumVolume adds their
					// Volume; the two may differ.
					result += si.NetRoomVolume;
				}

				return result;
			}
		}

		private string _name;
		private string _areaFormula;
		private double _area;
		private List<StoryInfo> _storyList = new List<StoryInfo>();
	}
	#endregion
}
