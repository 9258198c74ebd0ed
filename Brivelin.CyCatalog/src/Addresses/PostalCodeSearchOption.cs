namespace Brivelin.CyCatalog.Addresses
{
	/// <summary>
	/// Chooses which postal code limits a search applies.
	/// </summary>
	public enum PostalCodeSearchOption
	{
		/// <summary>Search for all postal codes excluding limits.</summary>
		All,
		/// <summary>Search for postal codes that begin within the lower limit and up.</summary>
		LowerLimit,
		/// <summary>Search for postal codes that begin within the upper limit and down.</summary>
		UpperLimit,
		/// <summary>Search for postal codes that begin within the range.</summary>
		LowerUpperLimit,
		None = All
	}
}
