using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// Address of the project's building site (the project's name and address).
	/// </summary>
	[Serializable]
	public class ProjectSiteAdressData : ProjectAdressData
	{
		public ProjectSiteAdressData()
		{
		}

		public ProjectSiteAdressData(ProjectSiteAdressData source)
			: base(source)
		{
		}

		protected ProjectSiteAdressData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new ProjectSiteAdressData(this);
		}
	}
}
