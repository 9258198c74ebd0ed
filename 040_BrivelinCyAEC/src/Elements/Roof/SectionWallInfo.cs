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

		public SectionWallInfo()
		{
		}

		public SectionWallInfo(SectionWallInfo source)
		{
			if (source != null)
			{
				wallGuid = source.wallGuid;
				create = source.create;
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
	}
}
