/*
 * Pairs a file name with a scene node loaded eagerly from a separate path at construction, plus a
 * freely settable reference count.
 */
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;

namespace SceneCache
{
	internal class CachedSceneNode : ICachedSceneNode
	{
		private readonly string _fileName;
		private readonly ISceneNode _sceneNode;

		public CachedSceneNode(string fileName, string filePath)
		{
			_fileName = fileName;
			_sceneNode = SceneManager.LoadSceneNode(filePath);
		}

		public string FileName
		{
			get { return _fileName; }
		}

		public ISceneNode SceneNode
		{
			get { return _sceneNode; }
		}

		public int ReferenceCount { get; set; }
	}
}
