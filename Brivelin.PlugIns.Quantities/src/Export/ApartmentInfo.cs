using System.Collections.Generic;

namespace Brivelin.PlugIns.Quantities.Export
{
	#region ApartmentInfo
	/// <summary>
	/// A class describing an apartment unit consisting of rooms.
	/// </summary>
	public class ApartmentInfo
	{
		/// <summary>
		/// Constructs an apartment info object.
		/// </summary>
		/// <param name="name">The name of the apartment.</param>
		/// <param name="sheds">the number of sheds.</param>
		/// <param name="garages">the number of garages.</param>
		public ApartmentInfo( string name, int sheds, int garages, int apartmentsCount, string buildingName, bool isEnclosed )
		{
			_name = name;
			_garages = garages;
			_sheds = sheds;
			_roomInfoList = new List<RoomInfo>();
			// The two counts and the enclosed flag are stored as given; nothing here checks them
			// for range.
			_apartmentsCount = apartmentsCount;
			_buildingName = buildingName;
			_isEnclosed = isEnclosed;
		}

		/// <summary>
		/// Gets or sets the roomlist of this apartment.
		/// </summary>
		public List<RoomInfo> RoomList
		{
			get { return _roomInfoList; }
			// The setter accepts any list, including null, which would make AreaSum throw.
			set { _roomInfoList = value; }
		}

		/// <summary>
		/// Gets or sets the name of the apartment.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Gets or sets the number of sheds.
		/// </summary>
		public int Sheds
		{
			get { return _sheds; }
			set { _sheds = value; }
		}

		/// <summary>
		/// Gets or sets the number of garages in this apartment.
		/// </summary>
		public int Garages
		{
			get { return _garages; }
			set { _garages = value; }
		}

		/// <summary>
		/// Gets or sets the number of apartments in this apartment.
		/// </summary>
		public int ApartmentsCount
		{
			get { return _apartmentsCount; }
			set { _apartmentsCount = value; }
		}

		/// <summary>
		/// Gets or sets the building name.
		/// </summary>
		public string BuildingName
		{
			get
			{
				return _buildingName;
			}

			set
			{
				_buildingName  = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the apartment is enclosed.
		/// </summary>
		public bool IsEnclosed
		{
			get
			{
				return _isEnclosed;
			}

			set
			{
				_isEnclosed = value;
			}
		}

		/// <summary>
		/// Calculates the sum of the room areas in this apartment info.
		/// </summary>
		public double AreaSum
		{
			get
			{
				double sum = 0;

				foreach (RoomInfo ri in _roomInfoList)
				{
					// The sum covers AreaWoFlV only; an empty room list yields 0.
					sum += ri.AreaWoFlV;
				}

				return sum;
			}
		}

		private List<RoomInfo> _roomInfoList = new List<RoomInfo>();

		private string _name;
		private int _garages;
		private int _sheds;
		private int _apartmentsCount;
		private string _buildingName;
		private bool _isEnclosed;
	}
	#endregion
}
