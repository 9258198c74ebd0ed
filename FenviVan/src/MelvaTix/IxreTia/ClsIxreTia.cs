/*
 * Declares the enums for roof construction settings (eaves, tie pieces, laths, sections, hall
 * purlins, rotation and direction reference points, finish surfaces, trapezoid profile source) and
 * the ISheetProfileData interface. Most enums count from zero in declaration order. Several add
 * second names that share a value, so eEavesType.ET_VERTICAL equals eVertikal (1); converting such
 * a value to text yields only one of its names. The adjust-point enums number different meanings
 * alike, so eEavesHeightAdjustPoint.eAdjustAtRidge and eRidgeHeightAdjustPoint.eAdjustAtEave are
 * both 0, and values must not be cast from one to another.
 */
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.FlatRoof;
using FenviVan.MelvaTix.Elements.Common;

using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Tools;

using Brivelin.PrilaZo;
using System.Windows.Forms;

namespace FenviVan.MelvaTix.IxreTia
{
    #region "Enums"    

    public enum eEavesType
    {
        eParallel = 0,
        eVertikal,
        eVertikalTop,
        // Names of the RoofConsEx battens form (007), in the order of its list.
        ET_PARALLEL = eParallel, ET_VERTICAL = eVertikal, ET_VERTICAL_TOP = eVertikalTop
    }

    public enum eTiePieceType
    {
        eCollarBeam = 0,
        eRidgeStraps       
    }
    
    /// <summary>
    /// Middle equals eBelow (0) and Inside equals eAbove (1), so a switch cannot list both names of
    /// one value as separate cases.
    /// </summary>
    public enum eTiePieceLocation
    {
        eBelow = 0,
        eAbove,
        eBetween,
        eFree,
        // Names of the RoofConsEx profile preview (007): the tie pieces it clips against the purlins (above, below).
        Inside = eAbove, Middle = eBelow
    }

    public enum eTiePieceAlignment
    {
        eLeft = 0,
        eRight,
        eMiddle,
        eDoubleSided
    }

    public enum eLathLocation
    {
        eFlat = 0,
        eOnEdge,
        // Names of the RoofConsEx battens form (007): its two choices in order (flat, on edge).
        LOC_INTERNAL = eFlat, LOC_EXTERNAL = eOnEdge
    }

    public enum eSectionType
    {
        eLeft = 0,
        eRight,
        // Names of the RoofConsEx profile preview (007).
        Left = eLeft, Right = eRight
    }

    public enum eHallPurlinTyp
    {
        coupling = 0,
        aligning,
        between        
    }

    public enum eRotationPoint
    {
        eEave = 0,
        eInferiorPurlin,
        eRoofOutSide,
        eCentrePurlin,
        eRidgePurlin,
        eRidge
    }

    public enum eDirectionLineRefPoint
    {
        ePrevCreaseIntersectPoint = 0,
        eWallPoint,
        eEavePoint
    }

    internal enum eFinishRoofSurfaceTyp
    {
        claddingArea = 0,
        outsideArea,
        livingArea
    }
    
    #region "PurlinAdjustPoints"

    public enum eEavesHeightAdjustPoint
    {
        eAdjustAtRidge = 0,
        eAdjustAtInferiorPurlin,
        eAdjustAtHeightAboutWall,
        eChangeSupportHeight,
        eChangeProjection
    }

    public enum eRidgeHeightAdjustPoint
    {
        eAdjustAtEave = 0,
        eAdjustAtInferiorPurlin,
        eAdjustAtHeightAboutWall,
        eChangeSupportHeight,
        eAdjustAtCentrePurlin
    }

    public enum eCentrePurGroundDisAdjustPoint
    {
        eAdjustAtRidge = 0,
        eAdjustAtInferiorPurlin,
        eAdjustAtHeightAboutWall,
        eAdjustAtEave,
        eAdjustAtRidgePurlin,
        eSuppHeightVariable
    }

    public enum eCentrePurSuppHeightAdjustPoint
    {
        eAdjustAtRidge = 0,
        eAdjustAtInferiorPurlin,
        eAdjustAtHeightAboutWall,
        eAdjustAtEave,
        eAdjustAtRidgePurlin,
        eGroundDistanceVariable

    }
    
    #endregion

    public enum eTrapezProfileTyp
    {
        simpleParameter,
        fromLibrary
    }
    #endregion

    #region "Interfaces"
    /// <summary>
    /// Read-only profile data: a width, a ledge height and a Create flag, with
    /// CreateCrossSectionPoly returning the cross-section as a Poly2.
    /// </summary>
    public interface ISheetProfileData
    {
        bool Create { get; }
        double ElementWidth { get; }   
        double LedgeHeight { get; }    

        Poly2 CreateCrossSectionPoly();
    }
    #endregion
}
