using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Class encapsulating an object that is selected.  Additional
	/// information about the selection can be provided through this class (e.g. part, phase)
	/// </summary>
	public class Selection: IComparable
	{
		/// <summary>
		/// Distance of selected object from picker
		/// </summary>
		private double distance;

		/// <summary>
		/// The selected object
		/// </summary>
		private BaseObject selected;

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="baseObject">
		///		The associated base base object
		///	</param>
		/// <param name="distance">
		///		The distance from the picker
		///	</param>
		public Selection(BaseObject baseObject, double distance)
		{
			this.selected = baseObject;
			this.distance = distance;
		}

		/// <summary>
		///		Gets or sets the distance of the selected object from the picker.
		/// </summary>
		public double Distance
		{
			get
			{
				return this.distance;
			}
			set
			{
				this.distance = value;
			}
		}

		/// <summary>
		///		Gets or sets the object that has been selected.
		/// </summary>
		public BaseObject SelectedObject
		{
			get
			{
				return this.selected;
			}
			set
			{
				this.selected = value;
			}
		}


        #region IComparable Members

        /// <summary>
        /// Compares this instance to a specified object and returns an indication
        /// of their relative values.
        /// </summary>
        /// <param name="obj">
        /// An object to compare, or null.
        /// </param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and value.
        /// </returns>
		public int CompareTo(object obj)
		{
			if (obj is Selection)
			{
				Selection select=(Selection)obj;
				// Ascending distance, so sorting puts the nearest object first. Per
				// Double.CompareTo, NaN sorts before every number.
				return this.distance.CompareTo(select.distance);
			}
			// Null and any other type throw here rather than comparing.
			throw new BaseArgumentException("object is not a Selection-instance");
		}

        #endregion
    }

	/// <summary>
	/// A collection of <see cref="Selection"/> objects
	/// </summary>
	public class SelectionList: SelectionCollList
	{
		/// <summary>
		/// This saves where the selection process started from in world coordinates
		/// </summary>
		protected Vector3 bangPoint;

		/// <summary>
		/// Indicates the ViewMap which was selected from
		/// </summary>
		protected IViewMapGeo viewMap;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SelectionList()
        {
		}

        /// <summary>
        /// Constructor the sets teh starting point
        /// </summary>
        /// <param name="point">Starting point in world coordinates</param>
        /// <param name="viewMapGeo">ViewMap which was the source of the selection</param>
        public SelectionList(Vector3 point,IViewMapGeo viewMapGeo)
        {
            // This constructor stores the given vector itself. The BangPoint setter stores a copy
            // instead.
            this.bangPoint = point;
            this.viewMap = viewMapGeo;
        }

		/// <summary>
		/// Gets or sets the beginning point
		/// </summary>
		public Vector3 BangPoint
		{
			get 
			{
				return this.bangPoint;
			}
			set
			{
				if (value!=null)
				{
					// Storing a copy keeps later changes to the caller's vector from moving the
					// start point.
					this.bangPoint = new Vector3(value);
				}
				else
				{
					this.bangPoint = null;
				}
			}
		}
        
        /// <summary>
        /// Gets or sets the view map
        /// </summary>
		public IViewMapGeo ViewMap
		{
			get 
			{
				return this.viewMap; 
			}
			set 
			{
				this.viewMap = value; 
			}
		}

		/// <summary>
		/// Returns whether this base object instance is in this list.
		/// </summary>
		public bool Contains(IBaseObject baseObject)
		{
			// This is a linear scan by reference identity, so an equal but separate object is not
			// found.
			foreach (Selection select in this)
			{
				if (object.ReferenceEquals(select.SelectedObject, baseObject) == true)
				{
					return true;
				}
			}
			return false;
		}
	}
}
