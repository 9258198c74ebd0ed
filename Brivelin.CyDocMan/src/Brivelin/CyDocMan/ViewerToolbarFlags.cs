/*
 * Declares a bit-flag enum whose only named value, None, equals zero.
 */
using System;

namespace Brivelin.CyDocMan
{
    [Flags]
    public enum ViewerToolbarFlags
    {
        None = 0
    }
}
