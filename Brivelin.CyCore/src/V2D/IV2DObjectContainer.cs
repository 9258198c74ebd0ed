/*
 * Exposes a V2DObjectList and a Matrix4 transformation, both read-only.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
	public interface IV2DObjectContainer
	{
		V2DObjectList V2DObjects
		{
			get;
		}

    Matrix4 Transformation
    {
      get;
    }
	}
}
