namespace Brivelin.CyVisu.Public;

/// <summary>
/// Contract for supplying entries to an export menu.
/// </summary>
public interface IExportMenuEntryProvider
{
	bool InsertDone();
}
