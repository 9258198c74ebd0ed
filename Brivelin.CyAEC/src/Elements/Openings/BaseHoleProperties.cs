using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Size, sill height and outline of a hole in a wall or a ceiling. The hole type is the sub
	/// type, so wall and ceiling holes keep their own defaults.
	/// </summary>
	[Serializable]
	public class BaseHoleProperties : OpeningDimensionProperties
	{
		/// <summary>
		/// The outline of a hole.
		/// </summary>
		public enum ContourType
		{
			Rectangle,
			Round,
			Polygon
		}

		private HoleType holeType;
		private ContourType contourShape = ContourType.Rectangle;

		public BaseHoleProperties(HoleType holeType)
			: base(typeof(BaseHole), (int)holeType, 0.5, 0.5, 1.0)
		{
			this.holeType = holeType;
		}

		public BaseHoleProperties(BaseHoleProperties source)
			: base(source)
		{
			holeType = source.holeType;
			contourShape = source.contourShape;
		}

		protected BaseHoleProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			holeType = (HoleType)info.GetInt32("HoleType");
			contourShape = (ContourType)info.GetInt32("ContourShape");
		}

		public HoleType HoleType
		{
			get { return holeType; }
		}

		/// <summary>
		/// The hole's outline: rectangular, round, or the polygon it was drawn with.
		/// </summary>
		public ContourType ContourShape
		{
			get { return contourShape; }
			set { contourShape = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			BaseHoleProperties props = (BaseHoleProperties)destination;
			props.holeType = holeType;
			props.contourShape = contourShape;
		}

		public override object Clone()
		{
			return new BaseHoleProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("HoleType", (int)holeType);
			info.AddValue("ContourShape", (int)contourShape);
		}
	}
}
