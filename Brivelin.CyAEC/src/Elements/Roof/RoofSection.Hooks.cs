using System;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The steps a roof section's editors call after its creases changed (FenviVan's section does
	/// them): a plain section keeps its creases as they were entered, and the roof kernel lays
	/// them out (see CreateCyRoofSection), so it has nothing to compute.
	/// </summary>
	public partial class RoofSection
	{
		/// <summary>
		/// A roof of the section's roof with this section alone; a plain section belongs to no roof
		/// element it could be cloned from, and gives null.
		/// </summary>
		public virtual RoofSection CreateClonedSectionWithOneSectionRoof()
		{
			return null;
		}

		/// <summary>
		/// Puts the dormer on the section's element; a plain section has no element of its own.
		/// </summary>
		public virtual void AddDormer(BaseDormer dormer)
		{
		}

		/// <summary>
		/// Sets up the creases' own values from their heights before the section is computed; a
		/// plain crease derives its eaves height from its height, with nothing to set up.
		/// </summary>
		public virtual void InitCreasesOfSection()
		{
		}

		/// <summary>
		/// Lays each crease out from the one below it; the creases of a plain section start where
		/// they were entered.
		/// </summary>
		public virtual void CalcCreases()
		{
		}
	}
}
