using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Size of a cut-out: a recess of its depth into a wall from the wall's left face, e.g. a
	/// niche; with AutoHeight it reaches up to the top of the wall.
	/// </summary>
	[Serializable]
	public class BaseCutOutProperties : OpeningDimensionProperties
	{
		private double depth = 0.1;
		private bool autoHeight;

		public BaseCutOutProperties()
			: base(typeof(BaseCutOut), (int)CutOutType.Default, 1.0, 2.0, 0.0)
		{
		}

		public BaseCutOutProperties(BaseCutOutProperties source)
			: base(source)
		{
			depth = source.depth;
			autoHeight = source.autoHeight;
		}

		protected BaseCutOutProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			depth = info.GetDouble("Depth");
			autoHeight = info.GetBoolean("AutoHeight");
		}

		/// <summary>
		/// How deep the cut-out reaches into the wall.
		/// </summary>
		public double Depth
		{
			get { return depth; }
			set
			{
				if (value <= 0.0)
					throw new BaseArgumentOutOfRangeException("value", value, "A cut-out must be deeper than zero.");
				depth = value;
			}
		}

		public bool AutoHeight
		{
			get { return autoHeight; }
			set { autoHeight = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			BaseCutOutProperties props = (BaseCutOutProperties)destination;
			props.depth = depth;
			props.autoHeight = autoHeight;
		}

		public override object Clone()
		{
			return new BaseCutOutProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Depth", depth);
			info.AddValue("AutoHeight", autoHeight);
		}
	}
}
