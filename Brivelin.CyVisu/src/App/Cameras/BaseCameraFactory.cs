/*
 * Reports the name BaseCamera and makes CameraNode instances, passing itself to each one as its
 * creator.
 */
using Brivelin.CyVisu.Public;

namespace App.Cameras {
  internal class BaseCameraFactory: SceneNodeFactory {
    public override string Name { get { return "BaseCamera"; } }
    public override ISceneNode CreateNode() {
      return new CameraNode(this);
    }
  }
}
