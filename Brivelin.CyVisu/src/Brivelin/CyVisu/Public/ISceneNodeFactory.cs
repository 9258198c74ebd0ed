namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// Description of ISceneNodeFactory.
	/// </summary>
	public interface ISceneNodeFactory
	{
		/// <summary>
		/// Name lets callers tell node factories apart.
		/// </summary>
		string Name { get; }
		
		ISceneNode CreateNode();
	}
}
