#region Using Directives


#endregion

namespace Brivelin.CyCatalog.ProducerCatalog
{
/// <summary>
/// Base class for the filters of the ProducerCatalog
/// </summary>
public abstract class ProducerCatalogFilter
{
	#region Constructors
	/// <summary>
	/// Constructor for the ProducerCatalogFilter class
	/// </summary>
	/// <param name="id">id of the current filter</param>
	/// <param name="Searchstring">string, that searches
  /// the current filter</param>
	public ProducerCatalogFilter(string id, string Searchstring)
	{
		// Both values are stored unchecked; passing null replaces the empty-string defaults.
		this.SearchString = Searchstring;
		this.ID = id;
	}
	#endregion

	#region Properties
	/// <summary>
	/// Id for filtering
	/// </summary>
	public string ID
	{
		get
		{
			return id;
		}
		set
		{
      // Setters accept null as well, so callers must not assume ID or SearchString is non-empty.
      id = value;
		}
	}
	/// <summary>
	/// Filter string
	/// </summary>
	public string SearchString
	{
		get
		{
			return filter;
		}
		set
		{
      filter = value;
		}
	}
	#endregion

	#region Data
	/// <summary>
	/// Filter id
	/// </summary>
	private string id = string.Empty;
	/// <summary>
	/// Filter string
	/// </summary>
	private string filter = string.Empty;

  #endregion
}
}
