/*
 * Declares where a beam is placed across its width (left, center, right) and its height (top,
 * center, bottom), plus a flags set of cursor parts for beam tools whose powers of two combine
 * freely, for example boxed | line = 9.
 */
using System;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    #region "tools"

    #region "enums"

    #region "PlacePos"
    public enum ePlacePosTyp
    {
        left,
        center,
        right
    }

    public enum ePlacePosHeightTyp
    {
        top,
        center,
        bottom
    }
    #endregion

    #region "CursorBeamSelectFlags"
    [Flags]
    public enum CursorBeamSelectFlags
    {        
        boxed = 1,      // beams
        boxArrow = 2,   // beams
        boxPlane = 4,   // beams
        line = 8,       // battens
        plane = 16,      // beams, battens
        cross = 32,      // battens

        systemAxis = 64,  //beams

        systemNodes = 128, //beams
        
        hipBirdMouthFree = 256, //beams

        surfaceUnderCursor = 512, //beams
    }   
    #endregion
    #endregion
    #endregion
}
