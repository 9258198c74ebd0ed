/*
 * Marks an address as the planner's; with no fields of its own, its copy and serialization
 * constructors only forward to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// Address of the project's planner.
	/// </summary>
	[Serializable]
	public class ProjectPlannerAdressData : ProjectAdressData
	{
		public ProjectPlannerAdressData()
		{
		}

		public ProjectPlannerAdressData(ProjectPlannerAdressData source)
			: base(source)
		{
		}

		protected ProjectPlannerAdressData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			// The copy keeps the planner type.
			return new ProjectPlannerAdressData(this);
		}
	}
}
