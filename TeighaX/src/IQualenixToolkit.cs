/*
 * Declares integer enumerations covering display, units, rotation, plot area, dimension styling,
 * tables, sections, lofting, color methods, security parameters and export formats, with no
 * behavior of their own. A member with an explicit number keeps it. An unnumbered member is one
 * more than the member before it, so inserting or moving such a member silently renumbers the ones
 * after it. Some enums use distinct single bits that can be OR-ed into one value and tested apart;
 * others are plain sequences. No enum here carries a Flags attribute.
 */
namespace TeighaX
{
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Numbering starts at 1, so default(T) or a zero-filled field holds 0, which has no name here;
    /// the same holds for every enum below whose lowest member is not 0.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0044
    {
        acNorm = 1,
        acMin = 2,
        acMax = 3
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0045
    {
        acInches = 0,
        acMillimeters = 1,
        acPixels = 2
    }

    /// <summary>
    /// Four quarter turns are numbered 0 to 3; the table-cell rotation enum further down uses the
    /// same numbers but adds -1.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0046
    {
        ac0degrees = 0,
        ac90degrees = 1,
        ac180degrees = 2,
        ac270degrees = 3
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0047
    {
        acDisplay = 0,
        acExtents = 1,
        acLimits = 2,
        acView = 3,
        acWindow = 4,
        acLayout = 5
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0050
    {
        acLineSpacingStyleAtLeast = 1,
        acLineSpacingStyleExactly = 2
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0053
    {
        acDimLScientific = 1,
        acDimLDecimal = 2,
        acDimLEngineering = 3,
        acDimLArchitectural = 4,
        acDimLFractional = 5,
        acDimLWindowsDesktop = 6
    }

    /// <summary>
    /// Only the first member is numbered, so acCenterLine is 1 and acCenterNone is 2; a member
    /// inserted between them would shift the later ones.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0055
    {
        acCenterMark = 0,
        acCenterLine,
        acCenterNone
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0056
    {
        acTextAndArrows = 0,
        acArrowsOnly,
        acTextOnly,
        acBestFit
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0057
    {
        acHorizontal = 0,
        acDiagonal,
        acNotStacked
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0058
    {
        acSymInFront = 0,
        acSymAbove,
        acSymNone
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0059
    {
        acHorzCentered = 0,
        acFirstExtensionLine,
        acSecondExtensionLine,
        acOverFirstExtension,
        acOverSecondExtension
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0060
    {
        acVertCentered = 0,
        acAbove,
        acOutside,
        acJIS,
        acUnder
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0061
    {
        acDimLineWithText = 0,
        acMoveTextAddLeader,
        acMoveTextNoLeader
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0062
    {
        acTolNone = 0,
        acTolSymmetrical,
        acTolDeviation,
        acTolLimits,
        acTolBasic
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0063
    {
        acTolBottom = 0,
        acTolMiddle,
        acTolTop
    }

    /// <summary>
    /// The 35 members are numbered implicitly from 0 and end with acVp1ft_1ft at 34, so acVp1_100
    /// is 13 and acVp2_1 is 14; any insertion shifts every later value.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0064
    {
        acVpScaleToFit = 0,
        acVpCustomScale,
        acVp1_1,
        acVp1_2,
        acVp1_4,
        acVp1_5,
        acVp1_8,
        acVp1_10,
        acVp1_16,
        acVp1_20,
        acVp1_30,
        acVp1_40,
        acVp1_50,
        acVp1_100,
        acVp2_1,
        acVp4_1,
        acVp8_1,
        acVp10_1,
        acVp100_1,
        acVp1_128in_1ft,
        acVp1_64in_1ft,
        acVp1_32in_1ft,
        acVp1_16in_1ft,
        acVp3_32in_1ft,
        acVp1_8in_1ft,
        acVp3_16in_1ft,
        acVp1_4in_1ft,
        acVp3_8in_1ft,
        acVp1_2in_1ft,
        acVp3_4in_1ft,
        acVp1in_1ft,
        acVp1and1_2in_1ft,
        acVp3in_1ft,
        acVp6in_1ft,
        acVp1ft_1ft
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0067
    {
        acPrinterAlwaysAlert = 0,
        acPrinterAlertOnce,
        acPrinterNeverAlertLogOnce,
        acPrinterNeverAlert
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0070
    {
        acOQLineArt = 0,
        acOQText,
        acOQGraphics,
        acOQPhoto,
        acOQHighPhoto
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0073
    {
        acAlignPntAcquisitionAutomatic = 0,
        acAlignPntAcquisitionShiftToAcquire
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0075
    {
        acPolicyNamed = 0,
        acPolicyLegacy
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0077
    {
        acRepeatLastCommand = 0,
        acSCM
    }

    /// <summary>
    /// These numbers match the enum above, but it is a distinct type, so a value converts between
    /// the two only through an explicit cast.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0078
    {
        acEdRepeatLastCommand = 0,
        acEdSCM
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0079
    {
        acEnter = 0,
        acEnableSCMOptions,
        acEnableSCM
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0081
    {
        acHatchObject = 0,
        acGradientObject
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0083
    {
        acTableTopToBottom = 0,
        acTableBottomToTop
    }

    /// <summary>
    /// Values are distinct bits, so row kinds combine: acDataRow | acHeaderRow is 5, and (v &amp;
    /// acTitleRow) != 0 tests one kind. acUnknownRow is 0, so only an equality check finds it.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0085
    {
        acUnknownRow = 0,
        acDataRow = 1,
        acTitleRow = 2,
        acHeaderRow = 4
    }

    /// <summary>
    /// These are bit values like the row kinds; contrast the units enum further down, where acArea
    /// is the sequence number 3 rather than a bit.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0087
    {
        acUnitless = 0,
        acUnitDistance = 1,
        acUnitAngle = 2,
        acUnitArea = 4,
        acUnitVolume = 8
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0088
    {
        acParseOptionNone = 0,
        acSetDefaultFormat = 1,
        acPreserveMtextFormat = 2
    }

    /// <summary>
    /// Options combine as bits, so acForEditing | acUseMaximumPrecision is 5, and kFormatOptionNone
    /// is the empty set.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0089
    {
        kFormatOptionNone = 0,
        acForEditing = 1,
        acForExpression = 2,
        acUseMaximumPrecision = 4,
        acIgnoreMtextFormat = 8
    }

    /// <summary>
    /// Each of the six grid lines has its own bit, so all of them together make 0x3F;
    /// acInvalidGridLine is 0 and matches no bit.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0090
    {
        acInvalidGridLine = 0,
        acHorzTop = 1,
        acHorzInside = 2,
        acHorzBottom = 4,
        acVertLeft = 8,
        acVertInside = 0x10,
        acVertRight = 0x20
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0091
    {
        acUnknownCell = 0,
        acTextCell = 1,
        acBlockCell = 2
    }

    /// <summary>
    /// There are four edge bits, and all edges together make 15.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0092
    {
        acTopMask = 1,
        acRightMask = 2,
        acBottomMask = 4,
        acLeftMask = 8
    }

    /// <summary>
    /// This uses the same quarter-turn numbers as the rotation enum near the top, plus -1 for an
    /// unknown angle, which an int-based enum can hold. default(T) is acDegrees000, not
    /// acDegreesUnknown.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0093
    {
        acDegreesUnknown = -1,
        acDegrees000 = 0,
        acDegrees090 = 1,
        acDegrees180 = 2,
        acDegrees270 = 3
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0094
    {
        acMergeCellStyleNone = 0,
        acMergeCellStyleCopyDuplicates = 1,
        acMergeCellStyleOverwriteDuplicates = 2,
        acMergeCellStyleConvertDuplicatesToOverrides = 4,
        acMergeCellStyleIgnoreNewStyles = 8
    }

    /// <summary>
    /// acTableSelectCrossing follows the explicit 1 and is therefore 2.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0095
    {
        acTableSelectWindow = 1,
        acTableSelectCrossing
    }

    /// <summary>
    /// Counting on from 1 makes acOTEmbedded 2 and acOTStatic 3.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0096
    {
        acOTLink = 1,
        acOTEmbedded,
        acOTStatic
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0097
    {
        acOPQMonochrome = 0,
        acOPQLowGraphics,
        acOPQHighGraphics
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0099
    {
        acTop = 0,
        acZero,
        acBottom
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0100
    {
        acAny = 0,
        acUniform
    }

    /// <summary>
    /// This is a plain sequence from 0 to 3, not bits, so OR-ing members collides: acAngular |
    /// acDistance is 3, the same as acArea.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0101
    {
        acNoUnits = 0,
        acAngular,
        acDistance,
        acArea
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0102
    {
        acSectionStatePlane = 1,
        acSectionStateBoundary = 2,
        acSectionStateVolume = 4
    }

    /// <summary>
    /// Zero plus eight bits from 1 to 0x80 means every sub-item together fits one byte, 0xFF.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0103
    {
        acSectionSubItemkNone = 0,
        acSectionSubItemSectionLine = 1,
        acSectionSubItemSectionLineTop = 2,
        acSectionSubItemSectionLineBottom = 4,
        acSectionSubItemBackLine = 8,
        acSectionSubItemBackLineTop = 0x10,
        acSectionSubItemBackLineBottom = 0x20,
        acSectionSubItemVerticalLineTop = 0x40,
        acSectionSubItemVerticalLineBottom = 0x80
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0104
    {
        acSectionTypeLiveSection = 1,
        acSectionType2dSection = 2,
        acSectionType3dSection = 4
    }

    /// <summary>
    /// Source choices use bits 1 and 2 and destination choices use 0x10 to 0x40, so one value can
    /// hold both. For example, acSectionGenerationSourceSelectedObjects |
    /// acSectionGenerationDestinationReplaceBlock is 0x22.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0105
    {
        acSectionGenerationSourceAllObjects = 1,
        acSectionGenerationSourceSelectedObjects = 2,
        acSectionGenerationDestinationNewBlock = 0x10,
        acSectionGenerationDestinationReplaceBlock = 0x20,
        acSectionGenerationDestinationFile = 0x40
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0106
    {
        acTurnHeight = 0,
        acTurns = 1,
        acHeight = 2
    }

    /// <summary>
    /// The explicit values run from 0 to 6 without gaps, in declaration order.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0108
    {
        acRuled = 0,
        acSmooth = 1,
        acFirstNormal = 2,
        acLastNormal = 3,
        acEndsNormal = 4,
        acAllNormal = 5,
        acUseDraftAngles = 6
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0109
    {
        acCCW = 0,
        acCW = 1
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0110
    {
        acAttachmentHorizontal = 0,
        acAttachmentVertical
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0066_0111
    {
        acAttachmentCenter = 0,
        acAttachmentLinedCenter
    }

    /// <summary>
    /// The values 192 to 197 skip 196. Casting 196 to this type still succeeds but yields a value
    /// with no name.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0072_0001
    {
        acColorMethodByLayer = 192,
        acColorMethodByBlock = 193,
        acColorMethodByRGB = 194,
        acColorMethodByACI = 195,
        acColorMethodForeground = 197
    }

    /// <summary>
    /// The bits 1, 2, 0x10 and 0x20 leave 4 and 8 unnamed, and all four flags together make 0x33.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0186_0001
    {
        ACADSECURITYPARAMS_ENCRYPT_DATA = 1,
        ACADSECURITYPARAMS_ENCRYPT_PROPS = 2,
        ACADSECURITYPARAMS_SIGN_DATA = 0x10,
        ACADSECURITYPARAMS_ADD_TIMESTAMP = 0x20
    }

    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0186_0002
    {
        ACADSECURITYPARAMS_ALGID_RC4 = 0x6801
    }

    /// <summary>
    /// kPage is 2, counting on from kUnload.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0209_0001
    {
        kUnload = 1,
        kPage
    }

    #region DWFExport
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0211_0001
    {
        odDwfCompressedBinary = 0,
        odDwfUncompressedBinary = 1,
        odDwfAscii = 2
    }

    /// <summary>
    /// Members are not in ascending order, but every number is explicit. Reordering these lines
    /// changes no value; editing a number does.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0211_0002
    {
        odDwf_v55 = 55,
        odDwf_v42 = 42,
        odDwf_v60 = 600
    }

    /// <summary>
    /// Both values are explicit, and neither is 0, so default(T) has no name here.
    /// </summary>
    public enum __MIDL___MIDL_itf_QualenixToolkit_0001_0211_0003
    {
        odPDFv1_4 = 14,
        odPDFv1_5 = 15
    }
    #endregion DWFExport
}
