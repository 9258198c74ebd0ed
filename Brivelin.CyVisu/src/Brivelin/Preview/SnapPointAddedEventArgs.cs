/*
 * Wraps the scene node picked when a snap point is added, together with that point's position, for
 * event handlers. The position is also exposed as three separate doubles, each of which falls back
 * to 0 when no position was supplied.
 */
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using System;
using System.Runtime.InteropServices;

namespace Brivelin.Preview
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so COM clients reach
    /// these members only through ISnapPointAddedEventArgs.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SnapPointAddedEventArgs : EventArgs, ISnapPointAddedEventArgs
    {
        private ISceneNode pickedNode;
        private Vector3 position;

        // constructors
        public SnapPointAddedEventArgs(ISceneNode node, Vector3 pos)
        {
            pickedNode = node;
            position = pos;
        }

        // accessors
        public ISceneNode PickedNode
        {
            get
            {
                return pickedNode;
            }
        }

        public Vector3 Position
        {
            get
            {
                return position;
            }
        }

        public double PositionX
        {
            get
            {
                // The constructor accepts a null position, so each coordinate getter checks for it
                // and returns 0 instead of throwing.
                if (position != null)
                {
                    return position.x;
                }

                return 0;
            }
        }

        public double PositionY
        {
            get
            {
                if (position != null)
                {
                    return position.y;
                }

                return 0;
            }
        }

        public double PositionZ
        {
            get
            {
                if (position != null)
                {
                    return position.z;
                }

                return 0;
            }
        }
    }
}
