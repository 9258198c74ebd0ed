using Brivelin.CyNcStruct;

namespace FenviVan.MelvaTix.Elements.Beams
{
	/// <summary>
	/// Subtypes under which the beams' properties are kept in the application's base properties.
	/// </summary>
	public enum eSTyp
	{
		/// <summary>The properties of every free beam (the subtype of eNcBeamTypes.FreeTimber).</summary>
		all = eNcBeamTypes.FreeTimber
	}

	/// <summary>
	/// The preset subtypes the beams look their defaults up with.
	/// </summary>
	public sealed class ePresets
	{
		private ePresets()
		{
		}

		/// <summary>The properties the user set as defaults (the first subtype).</summary>
		public const int UserDefined = 0;
	}

	/// <summary>
	/// The reference page a mutation of a beam's section is measured from.
	/// </summary>
	public enum eMutationReferenceType
	{
		/// <summary>No side of its own: the beam's own frame.</summary>
		eNone = eRefPageTyp.eCenter
	}
}
