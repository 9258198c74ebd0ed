using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The rafters of a crease: their cross section, the greatest distance between two of them
	/// and how their foot is cut (two cuts with their angles and the depth of the head).
	/// </summary>
	[Serializable]
	public class RafterProperties : ICloneable, ISerializable
	{
		#region Members

		private double width = 0.08;
		private double height = 0.18;
		private double maxDistance = 0.9;
		private double headDistance;
		private double angle;
		private eRafterCutType cutType1 = eRafterCutType.eRafter_cutVertical;
		private eRafterCutType cutType2 = eRafterCutType.eRafter_cutNone;
		private double cutAngle1;
		private double cutAngle2;
		[NonSerialized]
		private object tag;

		#endregion

		#region Constructors

		public RafterProperties()
		{
		}

		public RafterProperties(RafterProperties source)
		{
			width = source.width;
			height = source.height;
			maxDistance = source.maxDistance;
			headDistance = source.headDistance;
			angle = source.angle;
			cutType1 = source.cutType1;
			cutType2 = source.cutType2;
			cutAngle1 = source.cutAngle1;
			cutAngle2 = source.cutAngle2;
			tag = source.tag;
		}

		protected RafterProperties(SerializationInfo info, StreamingContext context)
		{
			width = info.GetDouble("Width");
			height = info.GetDouble("Height");
			maxDistance = info.GetDouble("MaxDistance");
			headDistance = info.GetDouble("HeadDistance");
			angle = info.GetDouble("Angle");
			cutType1 = (eRafterCutType)info.GetInt32("CutType1");
			cutType2 = (eRafterCutType)info.GetInt32("CutType2");
			cutAngle1 = info.GetDouble("CutAngle1");
			cutAngle2 = info.GetDouble("CutAngle2");
		}

		#endregion

		#region Properties

		public double Width
		{
			get { return width; }
			set { width = value; }
		}

		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// The greatest distance between the axes of two rafters; the division of a crease puts
		/// no two rafters further apart.
		/// </summary>
		public double MaxDistance
		{
			get { return maxDistance; }
			set { maxDistance = value; }
		}

		/// <summary>
		/// Depth of the rafter head left above the second cut at the foot.
		/// </summary>
		public double HeadDistance
		{
			get { return headDistance; }
			set { headDistance = value; }
		}

		/// <summary>
		/// Angle of the eaves section, in degrees.
		/// </summary>
		public double Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		public eRafterCutType CutType1
		{
			get { return cutType1; }
			set { cutType1 = value; }
		}

		public eRafterCutType CutType2
		{
			get { return cutType2; }
			set { cutType2 = value; }
		}

		/// <summary>
		/// Angle of the first cut, in degrees (for an angled cut).
		/// </summary>
		public double CutAngle1
		{
			get { return cutAngle1; }
			set { cutAngle1 = value; }
		}

		/// <summary>
		/// Angle of the second cut, in degrees (for an angled cut).
		/// </summary>
		public double CutAngle2
		{
			get { return cutAngle2; }
			set { cutAngle2 = value; }
		}

		/// <summary>
		/// The dialog page that edits the rafters (not stored).
		/// </summary>
		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		#endregion

		#region Methods

		public virtual object Clone()
		{
			return new RafterProperties(this);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Width", width);
			info.AddValue("Height", height);
			info.AddValue("MaxDistance", maxDistance);
			info.AddValue("HeadDistance", headDistance);
			info.AddValue("Angle", angle);
			info.AddValue("CutType1", (int)cutType1);
			info.AddValue("CutType2", (int)cutType2);
			info.AddValue("CutAngle1", cutAngle1);
			info.AddValue("CutAngle2", cutAngle2);
		}

		#endregion
	}
}
