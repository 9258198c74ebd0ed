using System;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The wall under a roof section (the front and side walls of a dormer): the wall element it
	/// was made as, and whether the section makes one.
	/// </summary>
	[Serializable]
	public class SectionWallInfo
	{
		private Guid wallGuid = Guid.Empty;
		private bool create = true;
		private eSupportingPoint supportingPointType = eSupportingPoint.Top;

		public SectionWallInfo()
		{
		}

		public SectionWallInfo(SectionWallInfo source)
		{
			if (source != null)
			{
				wallGuid = source.wallGuid;
				create = source.create;
				supportingPointType = source.supportingPointType;
			}
		}

		/// <summary>
		/// The wall element made for the section, or Guid.Empty.
		/// </summary>
		public Guid WallGuid
		{
			get { return wallGuid; }
			set { wallGuid = value; }
		}

		/// <summary>
		/// True when the section makes a wall under it.
		/// </summary>
		public bool Create
		{
			get { return create; }
			set { create = value; }
		}

		/// <summary>
		/// Where the wall under the section carries it: at the section's eaves on top of the wall
		/// or at the wall's bottom (the dormer wall page's choice for the front wall).
		/// </summary>
		public eSupportingPoint SupportingPointType
		{
			get { return supportingPointType; }
			set { supportingPointType = value; }
		}
	}

	/// <summary>
	/// Where a wall carries the roof section above it.
	/// </summary>
	public enum eSupportingPoint
	{
		Top,
		Bottom
	}
}
