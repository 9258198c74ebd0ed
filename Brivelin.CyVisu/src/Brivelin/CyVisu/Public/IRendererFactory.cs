namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// Description of IRendererFactory.
	/// </summary>
	public interface IRendererFactory
	{
		/// <summary>
		/// Name lets callers tell renderer factories apart when they pick one.
		/// </summary>
		string Name { get; }
		
		IRenderer CreateRenderer();
	}
}
