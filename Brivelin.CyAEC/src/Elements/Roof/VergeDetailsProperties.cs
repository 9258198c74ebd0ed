using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The verges of a roof: how far the purlins run out visibly (below -0.01 they always show
	/// their full length), the distances of the verge rafter from the verge line and from the
	/// wall, and how the purlin heads are cut.
	/// </summary>
	[Serializable]
	public class VergeDetailsProperties : ICloneable, ISerializable
	{
		#region Members

		private double visibleLength = -1.0;
		private double distanceRafterVergeLine;
		private double distanceRafterWall;
		private PurlinHeadType headType = PurlinHeadType.defaultHead;

		#endregion

		#region Constructors

		public VergeDetailsProperties()
		{
		}

		public VergeDetailsProperties(VergeDetailsProperties source)
		{
			visibleLength = source.visibleLength;
			distanceRafterVergeLine = source.distanceRafterVergeLine;
			distanceRafterWall = source.distanceRafterWall;
			headType = source.headType;
		}

		protected VergeDetailsProperties(SerializationInfo info, StreamingContext context)
		{
			visibleLength = info.GetDouble("VisibleLength");
			distanceRafterVergeLine = info.GetDouble("DistanceRafterVergeLine");
			distanceRafterWall = info.GetDouble("DistanceRafterWall");
			headType = (PurlinHeadType)info.GetInt32("HeadType");
		}

		#endregion

		#region Properties

		/// <summary>
		/// The length the purlins show beyond the verge; below -0.01 they show their full length.
		/// </summary>
		public double VisibleLength
		{
			get { return visibleLength; }
			set { visibleLength = value; }
		}

		public double DistanceRafterVergeLine
		{
			get { return distanceRafterVergeLine; }
			set { distanceRafterVergeLine = value; }
		}

		public double DistanceRafterWall
		{
			get { return distanceRafterWall; }
			set { distanceRafterWall = value; }
		}

		public PurlinHeadType HeadType
		{
			get { return headType; }
			set { headType = value; }
		}

		#endregion

		#region Methods

		public object Clone()
		{
			return new VergeDetailsProperties(this);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("VisibleLength", visibleLength);
			info.AddValue("DistanceRafterVergeLine", distanceRafterVergeLine);
			info.AddValue("DistanceRafterWall", distanceRafterWall);
			info.AddValue("HeadType", (int)headType);
		}

		#endregion
	}
}
