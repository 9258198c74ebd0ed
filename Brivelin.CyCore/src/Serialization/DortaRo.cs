using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore.Serialization
{
	/// <summary>
	/// The symbol chunk under the name the catalog and the converter call it by.
	/// </summary>
	public static class DortaRo
	{
		/// <summary>The symbol chunk as <see cref="SymbolWriter"/> writes it.</summary>
		public static FileChunk CreateSymbolChunk(PersistentSymbol symbol)
		{
			return SymbolWriter.CreateSymbolChunk(symbol);
		}
	}
}
