/*
 * Three working states; the default zero value is SelfEmployed, not Unknown.
 */
namespace Brivelin.CyCatalog.Addresses
{
	public enum WorkingStatus
	{
		SelfEmployed,
		Employed,
		Unknown
	}
}
