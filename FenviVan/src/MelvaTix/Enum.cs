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

        // The start wizard tells the roof's listeners that it inserted the roof it built.
        typeBaseCommand_Element_Insert,

        // A bar of RoofConsEx asks for its line style in a section.
        LineStyleRequest,

        // The roof extension (RoofConsEx, 007) takes the commands the roof pages, tools and timber
        // parts send it, named by the sender string, under the one description the timber parts
        // send (AECNcNodeElement): the roof pages tell it that the verge details or the rafters
        // changed, the timber construction page asks it about the roof it edits, its own tools ask
        // whether it is there.
        CommandAEC = eRoofExCreateRoofStructureTimbers,
        VergeDetailsChanged = CommandAEC, RafterChanged = CommandAEC, eAECEventArgs_MustBeRoof = CommandAEC,
        SideDrivenMember = CommandAEC, AECEvents_OnCheckRoofConsExPluginInstalled = CommandAEC,

        // The roof construction (016) tells the roof's listeners that it inserted a roof (drawn or
        // imported), as the start wizard does; its section page and roof tool send the roof
        // extension commands named by their sender string (the projection changed, is the
        // extension there), as the timber parts do.
        eAdd = typeBaseCommand_Element_Insert, InsertBaseObject = typeBaseCommand_Element_Insert,
        TileCornerOrInvalidProjectionChanged = eRoofExCreateRoofStructureTimbers,
        CheckRoofConsExPlugin = eRoofExCreateRoofStructureTimbers
    }
}
