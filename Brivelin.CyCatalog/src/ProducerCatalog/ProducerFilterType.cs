/*
 * Members are the single bits 1, 2 and 4, so OR-combinations stay distinct.
 */
namespace Brivelin.CyCatalog.ProducerCatalog
{
	public enum ProducerFilterType
	{
		TextPhrase = 1 << 0,
		LowerPostalCode = 1 << 1,
		UpperPostalCode = 1 << 2
	}
}
