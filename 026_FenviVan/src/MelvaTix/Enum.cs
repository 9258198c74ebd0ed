using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.Elements;

using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix
{
    /// <summary>
    /// Nine anchor positions, listed row by row from top to bottom and left to right in each row.
    /// </summary>
    public enum eTextLocation
    {
        eTopLeft,
        eTopCenter,
        eTopRight,
        eCenterLeft,
        eCenterCenter,
        eCenterRight,
        eBottomLeft,
        eBottomCenter,
        eBottomRight
    }

    /// <summary>
    /// Tags that tell an event's receiver which request or notification the arguments carry.
    /// </summary>
    public enum eAECEventArgsDescription
    {
        eNothing,
        eBeforeConstructGeometrie,

        eAddCustomTask,

        eInsertedRep2D,

        eRoofStyleCncJointsAutomatic,

        eCheckRennotraCarpentryPlugInExist,

        eTimberListOutputSelection,
        eMachineListOutputSelection,

        eGetCurrentPositionNumber,

        eGetTimberDetailsRestrict,

        eGetIgnoreWallClipping,

        eCheckObjectType,

        eCheckObjectForPosNumbers,

        eCheckRoofeditorPlugInExist,

        eRoofExCreateRoofStructureTimbers,

        // The roof pages tell the roof extension that the verge details or the rafters changed.
        VergeDetailsChanged,

        RafterChanged,

        // The timber construction page asks the roof extension about the roof it edits.
        eAECEventArgs_MustBeRoof,

        // The start wizard tells the roof's listeners that it inserted the roof it built.
        typeBaseCommand_Element_Insert,

        // The roof construction (016) tells the roof's listeners that it inserted a roof (drawn or
        // imported), as the start wizard does; its section page and roof tool send the roof
        // extension commands named by their sender string (the projection changed, is the
        // extension there), as the timber parts do.
        eAdd = typeBaseCommand_Element_Insert, InsertBaseObject = typeBaseCommand_Element_Insert,
        TileCornerOrInvalidProjectionChanged = eRoofExCreateRoofStructureTimbers,
        CheckRoofConsExPlugin = eRoofExCreateRoofStructureTimbers,
    }
}
