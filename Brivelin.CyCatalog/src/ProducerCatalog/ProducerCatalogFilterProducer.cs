#region Using Directives

using System;

#endregion

namespace Brivelin.CyCatalog.ProducerCatalog
{
/// <summary>
/// Producer class for the Producer ProducerCatalogFilter 
/// </summary>
public class ProducerCatalogFilterProducer : ProducerCatalogFilter
{
	#region Constructor
	/// <summary>
	/// Constructor of the ProducerCatalogFilterProducer
	/// </summary>
	public ProducerCatalogFilterProducer(string id, string searchString) : base(id, searchString)
	{
		lowerPostalCode = string.Empty;
		upperPostalCode = string.Empty;

	}
	#endregion

	#region Properties
	/// <summary>
	/// Postalcode, which is the lowest possible for a producer
	/// </summary>
	public string LowerPostalCode
	{
		get
		{
			return lowerPostalCode;
		}
		set
		{
			lowerPostalCode = value;
      // Left-pads with zeros to at least five characters so codes compare in order as strings,
      // e.g. "123" becomes "00123". Longer values are kept unchanged; null throws here.
      while (lowerPostalCode.Length < 5)
      {
        lowerPostalCode = lowerPostalCode.Insert(0, "0");
      }
    }
	}
	/// <summary>
	/// Upper postalcode; maximum, which is allowed from a producer
	/// </summary>
	public string UpperPostalCode
	{
		get
		{
			return upperPostalCode;
		}
		set
		{
			upperPostalCode = value;
      // Same padding as LowerPostalCode, e.g. "8" becomes "00008", so both bounds have equal
      // width.
      while (upperPostalCode.Length < 5)
      {
        upperPostalCode = upperPostalCode.Insert(0, "0");
      }
		}
	}
	/// <summary>
	/// Producer type filter
	/// </summary>
	public ProducerFilterType Type
	{
		get
		{
			return type;
		}
		set
		{
      type = value;
		}
	}
	#endregion

	#region Data
	/// <summary>
	/// Postalcode, which is the lowest possible
	/// </summary>
	private string lowerPostalCode;
	/// <summary>
	/// Upper postalcode; maximum, which is allowed..
	/// </summary>
	private string upperPostalCode;
	/// <summary>
	/// Producer type filter
	/// </summary>
	private ProducerFilterType type;
	#endregion
}
}
