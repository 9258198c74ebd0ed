using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using FenviVan.MelvaTix.Elements.Common;
namespace FenviVan.MelvaTix.Elements.Beams
{ 
    #region "enums"

    #region "eCustomTask"
    public enum eCustomTask
    {
        eChangeSuppHeight = 0,
        eChangeGroundDis    
    }
    #endregion

    #region "eDivideType"
    public enum eDivideType
    {
        between_variable = 0,
        between_invariable,
        // Names of the RoofConsEx divide page (007).
        VariableType = between_variable, InvariableType = between_invariable,
        // Name of the start wizard (039): the laths of a special cladding, spaced as between_variable
        BlackBox = between_variable
    }

    public enum eBeamOrientation
    {
        /// <summary>
        /// The @ prefix is needed because global is a C# keyword.
        /// </summary>
        @global = 0,
        right_angeled,
        vertikal_full_cut,
        vertikal_middle_cut,
        vertikal_not_cut
    }
    #endregion

    #region "eBeamPositionType"
    public enum eBeamPositionType
    {
        eTimberPartsList = 0,
        eTimberJoineryMachineList
    }
    #endregion

    #region "eBeamCutType"
    public enum eBeamCutType
    {
        CutBeam = 0,
        CutAlongBeam,
        // The trim cut is the cut across the beam.
        TrimCut = CutBeam
    }

    #endregion

    #region "eParts"
    public enum eParts
    {
        Start = 0,
        Middle,
        End,
        // Names of the RoofConsEx divide page (007): its three choices in their order (beams from the start, centred, from the end).
        Parts_Count = Start, Part_Count_fix = Middle, Parts_Axis_Measure = End
    }
    #endregion

    #region "eBeamDrawingType"
    public enum eBeamDrawingType
    {
        eBaseNcBeam = 0,
        eBeamAngleValley,
        eBeamPurlin,
        eBeamRafter,
        eBeamTiePiece,
        eBeamTrimmerJoint,
        eBeamValleyBoard,
        eBaseSteelGirder,
        ePanelElement,
        eBeamDoubleRafter
    }
    #endregion

    #region "eBeamViewType"
    /// <summary>
    /// This is a flag set, so values combine, for example 1|4 = 5 for a solid drawn without detail
    /// plus its place axis. No member has the value 0.
    /// </summary>
    [Flags]
    public enum eBeamViewType
    {
        noDetailSolid = 1,
        systemAxis = 2,
        placeAxis = 4
    }
    #endregion

    #region "eNcBeamTypes"
    public enum eNcBeamTypes
    {
        FreeTimber = 0,
        RoofBattens,
        // Names of the RoofConsEx plug-in (007): a plain rafter and a coupling purlin are free timber (subtype 0).
        BeamSimple = FreeTimber, BeamCouplingPurlin = FreeTimber
    }
    #endregion
    #endregion

    #region "enums TimberConnect"

    #region "eTrimmerLocation"
    /// <summary>
    /// unknow, with value 0, is the default for a new field.
    /// </summary>
    public enum eTrimmerLocation
    {
        unknow = 0,
        left,
        right,
        top,
        bottom
    }
    #endregion

    #endregion
}
