using System;
using System.Runtime.InteropServices;

namespace TeighaX
{
    #region Enums

    /// <summary> 
    /// Enumerator of 3D polyline types. 
    /// </summary>
    [Guid("9982B429-7462-4490-92CA-83D01C66F340")] 
    public enum Ac3DPolylineType 
    { 
        /// <summary>
        /// The polyline type below uses 1 for a fit curve and 2 and 3 for splines. Here the splines
        /// are 1 and 2, so the two types cannot be converted into each other by casting the number.
        /// </summary>
        acSimple3DPoly = 0,
        acQuadSpline3DPoly = 1,
        acCubicSpline3DPoly = 2,
    }

    /// <summary> 
    /// Enumerator of ARX demand load options. 
    /// </summary>
    [Guid("7FD68BE6-2499-4FCE-AFA6-B976ED6DA1EC")] 
    public enum AcARXDemandLoad 
    { 
        /// <summary>
        /// 0 turns demand loading off. The member name is spelt this way, and it has to match the
        /// engine's interface, so it is used as it stands.
        /// </summary>
        acDemanLoadDisable = 0,
        acDemandLoadOnObjectDetect = 1,
        acDemandLoadCmdInvoke = 2,
    }

    /// <summary> 
    /// Enumerator of active space. 
    /// </summary>
    [Guid("68F18A63-5CD0-42FD-9567-793B3841F114")] 
    public enum AcActiveSpace 
    { 
        /// <summary>
        /// Paper space is 0, so the default value of this type selects paper space, not model
        /// space.
        /// </summary>
        acPaperSpace = 0,
        acModelSpace = 1,
    }

    /// <summary>
    /// Enumerator of alignment point acquisition types used for acquiring alignment points,
    /// eg. automatic and shift to acquire. 
    /// </summary>
    [Guid("1675D09E-E2DC-4BDA-B623-205F9E0194F7")] 
    public enum AcAlignmentPointAcquisition 
    { 
        acAlignPntAcquisitionAutomatic = 0,
        acAlignPntAcquisitionShiftToAcquire = 1,
	} 

    /// <summary> 
    /// Enumerator of angle units. 
    /// </summary>
    [Guid("F75708C8-AFF5-4BA9-ACA1-E8B293C2FCA0")] 
    public enum AcAngleUnits 
    { 
        acDegrees = 0,
        acDegreeMinuteSeconds = 1,
        acGrads = 2,
		acRadians = 3,
	}

    /// <summary> 
    /// Enumerator of attribute mode. 
    /// </summary>
    [Guid("205932D1-83AC-4A26-9200-DF51A69CA4A4")] 
    public enum AcAttributeMode 
    { 
        /// <summary>
        /// The normal mode is 0, and each other mode is one bit. For example, invisible plus
        /// constant is 1 | 2 = 3. Testing for the normal mode with a bitwise AND always gives zero,
        /// so compare for equality instead.
        /// </summary>
        acAttributeModeNormal = 0,
        acAttributeModeInvisible = 1,
        acAttributeModeConstant = 2,
        acAttributeModeVerify = 4,
        acAttributeModePreset = 8,
        acAttributeModeLockPosition = 16,
		acAttributeModeMultipleLine = 32,
	}

    /// <summary> 
    /// Enumerator of block connection type. 
    /// </summary>
    [Guid("BED01FB4-1876-45A4-A35D-F928133826A4")] 
    public enum AcBlockConnectionType 
    { 
        acConnectExtents = 0,
		acConnectBase = 1,
	}

    /// <summary> 
    /// Enumerator of block scaling types. 
    /// </summary>
    [Guid("2BAD8566-EB8A-44B0-A656-77656D0E01AA")] 
    public enum AcBlockScaling 
    { 
        acAny = 0,
		acUniform = 1,
	}

    /// <summary> 
    /// Enumerator of boolean operation types. 
    /// </summary>
    [Guid("DBB8D7DD-AD97-4044-9DEB-F1EC0E045812")] 
    public enum AcBooleanType 
    { 
        acUnion = 0,
        acIntersection = 1,
        acSubtraction = 2,
    }

    /// <summary> 
    /// Enumerator of cell content layout. 
    /// </summary>
    [Guid("744EE34D-73AE-4F6E-96ED-7D299692DBA4")] 
    public enum AcCellContentLayout 
    { 
        /// <summary>
        /// These values are powers of two, but the layouts exclude one another. The names give no
        /// sign that they may be combined.
        /// </summary>
        acCellContentLayoutFlow = 1,
        acCellContentLayoutStackedHorizontal = 2,
        acCellContentLayoutStackedVertical = 4,
    }

    /// <summary> 
    /// Enumerator of cell content type. 
    /// </summary>
    [Guid("E30975B6-C2EA-4E0B-9BC6-751CF037BE63")] 
    public enum AcCellContentType 
    { 
        /// <summary>
        /// The block type is 4, not 3. The values are powers of two after the unknown type, so 3
        /// names no member.
        /// </summary>
        acCellContentTypeUnknown = 0,
        acCellContentTypeValue = 1,
        acCellContentTypeField = 2,
        acCellContentTypeBlock = 4,
    }

    /// <summary> 
    /// Enumerator of cell edge mask. 
    /// </summary>
    [Guid("DC9B65F4-F072-4485-A52B-640C0D51D349")] 
    public enum AcCellEdgeMask 
    { 
        /// <summary>
        /// Each edge holds its own bit, so edges combine with bitwise OR. For example, top plus
        /// bottom is 1 | 4 = 5. Zero means no edge, and no member has that value.
        /// </summary>
        acTopMask = 1,
        acRightMask = 2,
        acBottomMask = 4,
        acLeftMask = 8,
    }

    /// <summary> 
    /// Enumerator of cell margin. 
    /// </summary>
    [Guid("0503E70A-A795-43D8-8C5E-FCA7CCB43F4C")] 
    public enum AcCellMargin 
    { 
        /// <summary>
        /// The four sides are powers of two, and the spacing values take 16 and 32. A mask that
        /// covers every side is 1 | 2 | 4 | 8 = 15, and a mask of all six values is 63.
        /// </summary>
        acCellMarginTop = 1,
        acCellMarginLeft = 2,
        acCellMarginBottom = 4,
        acCellMarginRight = 8,
        acCellMarginHorzSpacing = 16,
        acCellMarginVertSpacing = 32,
    }

    /// <summary> 
    /// Enumerator of cell option. 
    /// </summary>
    [Guid("551283B3-B3B9-4BE7-8E1A-770668AC70E5")] 
    public enum AcCellOption 
    { 
        kCellOptionNone = 0,
        kInheritCellFormat = 1,
    }

    /// <summary> 
    /// Enumerator of cell state. 
    /// </summary>
    [Guid("31FD6B6C-90C7-4363-96BA-C54B0820EDF3")] 
    public enum AcCellState 
    { 
        /// <summary>
        /// These states are bit flags that can be combined. For example, content locked plus format
        /// locked is 1 | 4 = 5. The none state, 0, holds no flag.
        /// </summary>
        acCellStateNone = 0,
        acCellStateContentLocked = 1,
        acCellStateContentReadOnly = 2,
        acCellStateFormatLocked = 4,
        acCellStateFormatReadOnly = 8,
        acCellStateLinked = 16,
        acCellStateContentModified = 32,
        acCellStateFormatModified = 64,
    }

    /// <summary> 
    /// Enumerator of cell type. 
    /// </summary>
    [Guid("E232F97D-13E7-43DF-8C18-DE2FA697A419")] 
    public enum AcCellType 
    { 
        acUnknownCell = 0,
        acTextCell = 1,
        acBlockCell = 2,
    }

    /// <summary> 
    /// Enumerator of color method. 
    /// </summary>
    [Guid("53CE44EA-AF2C-45B1-A750-CBFB1D8D6BB1")] 
    public enum AcColorMethod 
    { 
        /// <summary>
        /// Values start at 192, not 0, so a zero or a small ordinal cast to this type names no
        /// member.
        /// </summary>
        acColorMethodByLayer = 192,
        acColorMethodByBlock = 193,
        acColorMethodByRGB = 194,
        acColorMethodByACI = 195,
        acColorMethodForeground = 197,
    }

    /// <summary> 
    /// Enumerator of coordinate system. 
    /// </summary>
    [Guid("61C7D4B8-4B34-4D5F-9CAD-E42E3CE97C57")] 
    public enum AcCoordinateSystem 
    { 
        acWorld = 0,
        acUCS = 1,
        acDisplayDCS = 2,
        acPaperSpaceDCS = 3,
        acOCS = 4,
    }

    /// <summary> 
    /// Enumerator of dimension arc length symbol placement. 
    /// </summary>
    [Guid("47BF0743-B932-4B56-994D-1B6BA68E12BD")] 
    public enum AcDimArcLengthSymbol 
    { 
        acSymInFront = 0,
        acSymAbove = 1,
        acSymNone = 2,
    }

    /// <summary> 
    /// Enumerator of dimension center type. 
    /// </summary>
    [Guid("17E86384-BC3D-4A45-8260-58828AEBA5AD")] 
    public enum AcDimCenterType 
    { 
        acCenterMark = 0,
        acCenterLine = 1,
        acCenterNone = 2,
    }

    /// <summary> 
    /// Enumerator of dimension fit. 
    /// </summary>
    [Guid("6DB8F235-907F-4E15-9625-9F988F1DE727")] 
    public enum AcDimFit 
    { 
        acTextAndArrows = 0,
        acArrowsOnly = 1,
        acTextOnly = 2,
        acBestFit = 3,
    }

    /// <summary> 
    /// Enumerator of dimension fraction type. 
    /// </summary>
    [Guid("FDEAEA0C-622D-433A-B8E0-98BD94064B3D")] 
    public enum AcDimFractionType 
    { 
        acHorizontal = 0,
        acDiagonal = 1,
        acNotStacked = 2,
    }

    /// <summary> 
    /// Enumerator of dimension horizontal justification. 
    /// </summary>
    [Guid("E7B7E62C-E424-493B-84A5-596863FCCF26")] 
    public enum AcDimHorizontalJustification 
    { 
        acHorzCentered = 0,
        acFirstExtensionLine = 1,
        acSecondExtensionLine = 2,
        acOverFirstExtension = 3,
        acOverSecondExtension = 4,
    }

    /// <summary> 
    /// Enumerator of dimension linear units. 
    /// </summary>
    [Guid("1306DD68-24DD-4624-BF56-A667F2320CC8")] 
    public enum AcDimLUnits 
    { 
        /// <summary>
        /// There is no member with value 0, so default(AcDimLUnits) names no unit. The numbers
        /// start at 1.
        /// </summary>
        acDimLScientific = 1,
        acDimLDecimal = 2,
        acDimLEngineering = 3,
        acDimLArchitectural = 4,
        acDimLFractional = 5,
        acDimLWindowsDesktop = 6,
    }

    /// <summary> 
    /// Enumerator of dimension text movement. 
    /// </summary>
    [Guid("D51A4A79-833A-4CE9-BE27-2FDA039DCE12")] 
    public enum AcDimTextMovement 
    { 
        acDimLineWithText = 0,
        acMoveTextAddLeader = 1,
        acMoveTextNoLeader = 2,
    }

    /// <summary> 
    /// Enumerator of dimension tolerance justification. 
    /// </summary>
    [Guid("80F1C29F-8669-419B-9A0C-521D82A6B6B5")] 
    public enum AcDimToleranceJustify 
    { 
        acTolBottom = 0,
        acTolMiddle = 1,
        acTolTop = 2,
    }

    /// <summary> 
    /// Enumerator of dimension tolerance method. 
    /// </summary>
    [Guid("2F40054F-BDDD-4919-A2EB-FDD3FA8EAF59")] 
    public enum AcDimToleranceMethod 
    { 
        acTolNone = 0,
        acTolSymmetrical = 1,
        acTolDeviation = 2,
        acTolLimits = 3,
        acTolBasic = 4,
    }

    /// <summary> 
    /// Enumerator of dimension vertical justification. 
    /// </summary>
    [Guid("DD35BB1F-1530-4214-953E-F51E45CA1930")] 
    public enum AcDimVerticalJustification 
    { 
        acVertCentered = 0,
        acAbove = 1,
        acOutside = 2,
        acJIS = 3,
        acUnder = 4,
    }

    /// <summary> 
    /// Enumerator of drawing area shortcut menu command mode. 
    /// </summary>
    [Guid("AD5D1272-8D9D-4235-BDC6-FF0CED05BBAD")] 
    public enum AcDrawingAreaSCMCommand 
    { 
        acEnter = 0,
        acEnableSCMOptions = 1,
        acEnableSCM = 2,
    }

    /// <summary> 
    /// Enumerator of drawing area shortcut menu default mode. 
    /// </summary>
    [Guid("3A6A1F72-402B-4090-9912-50A5442CC3F5")] 
    public enum AcDrawingAreaSCMDefault 
    { 
        acRepeatLastCommand = 0,
        acSCM = 1,
    }

    /// <summary> 
    /// Enumerator of drawing area shortcut menu edit mode. 
    /// </summary>
    [Guid("CBE9C956-4106-492A-8B7E-8155A9D914EC")] 
    public enum AcDrawingAreaSCMEdit 
    { 
        acEdRepeatLastCommand = 0,
        acEdSCM = 1,
    }

    /// <summary> 
    /// Enumerator of table direction. 
    /// </summary>
    [Guid("0B5FE688-65ED-4995-A88A-E437D997E339")] 
    public enum AcDrawingDirection 
    { 
        /// <summary>
        /// Numbering starts at 1, so default(AcDrawingDirection) is 0 and names no direction. The
        /// by-style value, 5, defers the direction to the style.
        /// </summary>
        acLeftToRight = 1,
        acRightToLeft = 2,
        acTopToBottom = 3,
        acBottomToTop = 4,
		acByStyle = 5,
	}

    /// <summary> 
    /// Describes whether the dynamic block reference property displays angular, distance, 
    /// or area values when its value is retrieved through the user interface.
    /// </summary>
    [Guid("B8897DD1-A236-4C6C-BFDA-8042D89230E2")] 
    public enum AcDynamicBlockReferencePropertyUnitsType 
    { 
        acNoUnits = 0,
        acAngular = 1,
        acDistance = 2,
		acArea = 3,
	}

    /// <summary> 
    /// Enumerator of extend option. 
    /// </summary>
    [Guid("474E636B-0B52-462C-90DF-0247DAE6E6D9")] 
    public enum AcExtendOption 
    { 
        acExtendNone = 0,
        acExtendThisEntity = 1,
        acExtendOtherEntity = 2,
		acExtendBoth = 3,
	}

    /// <summary> 
    /// Enumerator of format option. 
    /// </summary>
    [Guid("16A98E2E-8183-4F0B-9841-87AC0AC36714")] 
    public enum AcFormatOption 
    { 
        /// <summary>
        /// The options are bits and can be combined. For example, for editing with maximum
        /// precision is 1 | 4 = 5.
        /// </summary>
        kFormatOptionNone = 0,
        acForEditing = 1,
        acForExpression = 2,
        acUseMaximumPrecision = 4,
        acIgnoreMtextFormat = 8,
    }

    /// <summary> 
    /// Enumerator of grid line style. 
    /// </summary>
    [Guid("7550F235-6262-4954-8E9E-3EA4629D3B70")] 
    public enum AcGridLineStyle 
    { 
        /// <summary>
        /// There is no member with value 0, so the default value of this type names no line style.
        /// </summary>
        acGridLineStyleSingle = 1,
        acGridLineStyleDouble = 2,
    }

    /// <summary> 
    /// Enumerator of grid line type. 
    /// </summary>
    [Guid("1DBEABCC-4851-4A31-8DC6-48357FD5F225")] 
    public enum AcGridLineType 
    { 
        /// <summary>
        /// The invalid line is 0, and each real line has its own bit. For example, the outer border
        /// is 1 | 4 | 8 | 32 = 45, and adding the inside lines (2 | 16) gives 63.
        /// </summary>
        acInvalidGridLine = 0,
        acHorzTop = 1,
        acHorzInside = 2,
        acHorzBottom = 4,
        acVertLeft = 8,
        acVertInside = 16,
        acVertRight = 32,
    }

    /// <summary> 
    /// Enumerator of hatch object type. 
    /// </summary>
    [Guid("5396E021-C255-462E-84CA-6CA37D40231C")] 
    public enum AcHatchObjectType 
    { 
        acHatchObject = 0,
        acGradientObject = 1,
    }

    /// <summary> 
    /// Enumerator of hatch style. 
    /// </summary>
    [Guid("5DFD54EF-9CFC-4CA7-BAB1-A459839A4A82")] 
    public enum AcHatchStyle 
    { 
        acHatchStyleNormal = 0,
        acHatchStyleOuter = 1,
        acHatchStyleIgnore = 2,
    }

    /// <summary> 
    /// Enumerator of helix constrain type. 
    /// </summary>
    [Guid("5826E4F6-CBFF-48D9-BFBF-51F7A14BF2AD")] 
    public enum AcHelixConstrainType 
    { 
        acTurnHeight = 0,
        acTurns = 1,
        acHeight = 2,
    }

    /// <summary> 
    /// Enumerator of helix twist type. 
    /// </summary>
    [Guid("F20F20D8-2317-4537-86DA-471B5AAD4BD3")] 
    public enum AcHelixTwistType 
    { 
        /// <summary>
        /// Counterclockwise is 0, so it is the default value of this type.
        /// </summary>
        acCCW = 0,
        acCW = 1,
    }

    /// <summary> 
    /// Enumerator of horizontal alignment. 
    /// </summary>
    [Guid("5EE61ABF-514D-4B07-BCE7-ECF7BDB4AB4D")] 
    public enum AcHorizontalAlignment 
    { 
        acHorizontalAlignmentLeft = 0,
        acHorizontalAlignmentCenter = 1,
        acHorizontalAlignmentRight = 2,
        acHorizontalAlignmentAligned = 3,
        acHorizontalAlignmentMiddle = 4,
        acHorizontalAlignmentFit = 5,
    }

    /// <summary> 
    /// Enumerator of keyboard accelerator preference. 
    /// </summary>
    [Guid("194701E8-F98F-4CC6-8056-2E39DC327D0E")] 
    public enum AcKeyboardAccelerator 
    { 
        acPreferenceClassic = 0,
        acPreferenceCustom = 1,
    }

    /// <summary> 
    /// Enumerator of keyboard priority. 
    /// </summary>
    [Guid("33D1800A-0588-4A5A-AAF0-1A97EEFD7C5F")] 
    public enum AcKeyboardPriority 
    { 
        acKeyboardRunningObjSnap = 0,
        acKeyboardEntry = 1,
        acKeyboardEntryExceptScripts = 2,
    }

    /// <summary> 
    /// Enumerator of leader type. 
    /// </summary>
    [Guid("6677D131-2B4B-47AC-9C09-2B644A70C05D")] 
    public enum AcLeaderType 
    { 
        acLineNoArrow = 0,
        acSplineNoArrow = 1,
        acLineWithArrow = 2,
        acSplineWithArrow = 3,
    }

    /// <summary> 
    /// Enumerator of line spacing style. 
    /// </summary>
    [Guid("A1279DA9-EC78-4D18-B032-038E0D1910AB")] 
    public enum AcLineSpacingStyle 
    { 
        /// <summary>
        /// There is no member with value 0, so the default value of this type names no spacing
        /// style.
        /// </summary>
        acLineSpacingStyleAtLeast = 1,
        acLineSpacingStyleExactly = 2,
    }

    /// <summary> 
    /// Enumerator of lofted surface normal type. 
    /// </summary>
    [Guid("5E91E661-7667-44F7-907E-E45D0E5DFEA5")] 
    public enum AcLoftedSurfaceNormalType 
    { 
        acRuled = 0,
        acSmooth = 1,
        acFirstNormal = 2,
        acLastNormal = 3,
        acEndsNormal = 4,
        acAllNormal = 5,
        acUseDraftAngles = 6,
    }

    /// <summary> 
    /// Enumerator of hatch loop type. 
    /// </summary>
    [Guid("34353453-B94D-4075-91F7-8738B09C708B")] 
    public enum AcLoopType 
    { 
        /// <summary>
        /// The default type is 0, and the other types are single bits. For example, an external
        /// polyline loop is 1 | 2 = 3.
        /// </summary>
        acHatchLoopTypeDefault = 0,
        acHatchLoopTypeExternal = 1,
        acHatchLoopTypePolyline = 2,
        acHatchLoopTypeDerived = 4,
        acHatchLoopTypeTextbox = 8,
    }

    /// <summary> 
    /// Enumerator of multileader content type. 
    /// </summary>
    [Guid("F9485D28-B4FF-486E-B2F1-93F779B48E45")] 
    public enum AcMLeaderContentType 
    { 
        acNoneContent = 0,
        acBlockContent = 1,
        acMTextContent = 2,
    }

    /// <summary> 
    /// Enumerator of multileader type. 
    /// </summary>
    [Guid("63FCF466-5EFC-4B12-980A-9E0BD37E6F63")] 
    public enum AcMLeaderType 
    { 
        acStraightLeader = 1,
        acSplineLeader = 2,
        /// <summary>
        /// The invisible leader is listed last but holds 0. The straight leader is 1, so the
        /// default value of this type is the invisible leader.
        /// </summary>
        acInVisibleLeader = 0,
    }

    /// <summary> 
    /// Enumerator of multiline justification. 
    /// </summary>
    [Guid("8A696ED2-AB85-4B11-9FC9-9BB8FEC6E1FD")] 
    public enum AcMLineJustification 
    { 
        acTop = 0,
        acZero = 1,
        acBottom = 2,
    }

    /// <summary> 
    /// Enumerator of merge cell style option. 
    /// </summary>
    [Guid("59A80F38-77CB-40F2-8885-598EF46ABBF4")] 
    public enum AcMergeCellStyleOption 
    { 
        /// <summary>
        /// The duplicate-handling values 1, 2 and 4 sit on separate bits. Each can be combined with
        /// the ignore-new-styles bit, 8; for example, 1 | 8 = 9.
        /// </summary>
        acMergeCellStyleNone = 0,
        acMergeCellStyleCopyDuplicates = 1,
        acMergeCellStyleOverwriteDuplicates = 2,
        acMergeCellStyleConvertDuplicatesToOverrides = 4,
        acMergeCellStyleIgnoreNewStyles = 8,
    }

    /// <summary> 
    /// Enumerator of OLE plot quality. 
    /// </summary>
    [Guid("6A5340BC-BB94-4E10-A75D-84047FECE4E9")] 
    public enum AcOlePlotQuality 
    { 
        acOPQMonochrome = 0,
        acOPQLowGraphics = 1,
        acOPQHighGraphics = 2,
    }

    /// <summary> 
    /// Enumerator of OLE quality. 
    /// </summary>
    [Guid("373EFE4D-1859-4F56-BE5E-3D6B20E21B62")] 
    public enum AcOleQuality 
    { 
        acOQLineArt = 0,
        acOQText = 1,
        acOQGraphics = 2,
        acOQPhoto = 3,
        acOQHighPhoto = 4,
    }

    /// <summary> 
    /// Enumerator of OLE type. 
    /// </summary>
    [Guid("B4306ECF-B215-4081-A1C3-D2D25FE89C3A")] 
    public enum AcOleType 
    { 
        /// <summary>
        /// Numbering starts at 1, so 0 names no OLE type.
        /// </summary>
        acOTLink = 1,
        acOTEmbedded = 2,
        acOTStatic = 3,
    }

    /// <summary> 
    /// Enumerator of parse option. 
    /// </summary>
    [Guid("9FC60923-37E7-43F5-98CF-254FDE3FBFBC")] 
    public enum AcParseOption 
    { 
        acParseOptionNone = 0,
        acSetDefaultFormat = 1,
        acPreserveMtextFormat = 2,
    }

    /// <summary> 
    /// Enumerator of hatch pattern type. 
    /// </summary>
    [Guid("05A1334B-E506-4FD1-9524-8B2C74DC4E4F")] 
    public enum AcPatternType 
    { 
        acHatchPatternTypeUserDefined = 0,
        acHatchPatternTypePreDefined = 1,
        acHatchPatternTypeCustomDefined = 2,
    }

    /// <summary> 
    /// Enumerator of plot paper units. 
    /// </summary>
    [Guid("18677D21-72A9-47BC-A9F8-5926D59059DD")] 
    public enum AcPlotPaperUnits 
    { 
        acInches = 0,
        acMillimeters = 1,
        acPixels = 2,
    }

    /// <summary> 
    /// Enumerator of plot policy. 
    /// </summary>
    [Guid("694B1649-D11E-4308-A377-EE9224C14703")] 
    public enum AcPlotPolicy 
    { 
        acPolicyNamed = 0,
        acPolicyLegacy = 1,
    }

    /// <summary> 
    /// Enumerator of plot rotation. 
    /// </summary>
    [Guid("41CCC9F2-17A1-4A94-B68C-593B63AC278A")] 
    public enum AcPlotRotation 
    { 
        /// <summary>
        /// Each step is one quarter turn, so the rotation in degrees is the value times 90. For
        /// example, the value 3 gives 270 degrees.
        /// </summary>
        ac0degrees = 0,
        ac90degrees = 1,
        ac180degrees = 2,
        ac270degrees = 3,
    }

    /// <summary> 
    /// Enumerator of plot type. 
    /// </summary>
    [Guid("F81903C8-1E1F-4F20-8768-6F51AD95DD45")] 
    public enum AcPlotType 
    { 
        acDisplay = 0,
        acExtents = 1,
        acLimits = 2,
        acView = 3,
        acWindow = 4,
        acLayout = 5,
    }

    /// <summary> 
    /// Enumerator of polyline type. 
    /// </summary>
    [Guid("EEE75B80-3102-42C6-8C7A-A5CC5924C494")] 
    public enum AcPolylineType 
    { 
        acSimplePoly = 0,
        acFitCurvePoly = 1,
        acQuadSplinePoly = 2,
        acCubicSplinePoly = 3,
    }

    /// <summary> 
    /// Enumerator of polymesh type. 
    /// </summary>
    [Guid("7DB7D4B6-A1CC-4757-93FE-1187D6315FEB")] 
    public enum AcPolymeshType 
    { 
        acSimpleMesh = 0,
        /// <summary>
        /// The numbers skip from 0 to 5, 6 and 8, so the values are not consecutive and must not be
        /// used as an index or a loop bound. A value such as 1 or 7 cast to this type names no
        /// member.
        /// </summary>
        acQuadSurfaceMesh = 5,
        acCubicSurfaceMesh = 6,
        acBezierSurfaceMesh = 8,
    }

    /// <summary> 
    /// Enumerator of predefined block type. 
    /// </summary>
    [Guid("74EA2A4F-F083-406B-B475-DFE0009CD828")] 
    public enum AcPredefBlockType 
    { 
        acBlockImperial = 0,
        acBlockSlot = 1,
        acBlockCircle = 2,
        acBlockBox = 3,
        acBlockHexagon = 4,
        acBlockTriangle = 5,
        acBlockUserDefined = 6,
    }

    /// <summary> 
    /// Enumerator of preview mode. 
    /// </summary>
    [Guid("3C095FAC-EDC6-4E40-A855-0959888D4D43")] 
    public enum AcPreviewMode 
    { 
        acPartialPreview = 0,
        acFullPreview = 1,
    }

    /// <summary> 
    /// Enumerator of printer spool alert. 
    /// </summary>
    [Guid("56430654-A157-406B-8ED2-D47F11DE80A7")] 
    public enum AcPrinterSpoolAlert 
    { 
        acPrinterAlwaysAlert = 0,
        acPrinterAlertOnce = 1,
        acPrinterNeverAlertLogOnce = 2,
        acPrinterNeverAlert = 3,
    }

    /// <summary> 
    /// Enumerator of proxy image display. 
    /// </summary>
    [Guid("C1F243AF-4C50-42FA-9DC4-47CF8251192F")] 
    public enum AcProxyImage 
    { 
        acProxyNotShow = 0,
        acProxyShow = 1,
        acProxyBoundingBox = 2,
    }

    /// <summary>
    /// Enumerator of regeneration types.
    /// </summary>
    [Guid("71AA9CCF-B2DC-4B95-B956-0C66273CC109")] 
    public enum AcRegenType 
    { 
        acActiveViewport = 0,
		acAllViewports = 1,
	}

    /// <summary>
    /// Enumerator of angle formating types that pertain to multileader objects.
    /// </summary>
    [Guid("8DF16ABF-D635-4245-B4AB-641D78E6CB8A")] 
    public enum AcRotationAngle 
    { 
        /// <summary>
        /// -1 is the only negative value in these lists. It stands for an angle that is not one of
        /// the four quarter turns, so code that indexes by this value must handle it first.
        /// </summary>
        acDegreesUnknown = -1,
        /// <summary>
        /// As in the plot rotation, each value is a quarter turn, so 2 gives 180 degrees.
        /// </summary>
        acDegrees000 = 0,
        acDegrees090 = 1,
        acDegrees180 = 2,
        acDegrees270 = 3,
	}

    /// <summary> 
    /// Enumerator of table row type. 
    /// </summary>
    [Guid("6ECFD379-D70C-4AE9-A497-A1C7EBF6EC2B")] 
    public enum AcRowType 
    { 
        /// <summary>
        /// The row types are powers of two, so the header row is 4 and 3 names no member.
        /// </summary>
        acUnknownRow = 0,
        acDataRow = 1,
        acTitleRow = 2,
        acHeaderRow = 4,
    }

    #endregion
}
