using Brivelin.CyCore.Serialization;

namespace Brivelin.CyApp
{
	// Part files: objects kept for reuse, stored like a symbol (the symbol chunks and their preview),
	// registered by the main window for CyFileType.Part.

	/// <summary>Loads part files.</summary>
	internal sealed class Loader : SymbolLoader
	{
	}

	/// <summary>Writes part files.</summary>
	internal sealed class Writer : SymbolWriter
	{
		public override string Name
		{
			get { return "BriveLin Part Writer"; }
		}
	}
}
