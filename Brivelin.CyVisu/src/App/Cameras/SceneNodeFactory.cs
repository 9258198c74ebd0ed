/*
 * Reports the name SceneNode and makes plain SceneNode instances, passing itself as their creator.
 */
using Brivelin.CyVisu.Public;

namespace App.Cameras {
  internal class SceneNodeFactory: ISceneNodeFactory {
    public virtual string Name { get { return "SceneNode"; } }
    public virtual ISceneNode CreateNode() {
      return new SceneNode(this);
    }
  }
}
