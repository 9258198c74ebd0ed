namespace Brivelin.CyApp
{
	// Helpers the main window creates and holds for its lifetime; no other member of the program
	// calls into them.

	/// <summary>Handler of the default window messages of the main window.</summary>
	internal sealed class DefaultWindowHandler
	{
	}

	/// <summary>Cache of the context menus built for the views.</summary>
	internal sealed class CacheContextMenu
	{
	}

	/// <summary>Properties of the docked catalog.</summary>
	internal sealed class CatalogProperties
	{
	}
}
