using System;

namespace NineRays.Decompiler
{
	internal class NotDecompile : Attribute
	{
		public NotDecompile()
		{
		}
	}
}

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// These are anchor points on a member's cross-section. The numeric values are fixed and
	/// eCenter is 0.
	/// </summary>
	public enum eAxisPosture
	{
		eCenter = 0,
		eTopLeft = 1,
		eTopMiddle = 2,
		eTopRight = 3,
		eBottomLeft = 4,
		eBottomMiddle = 5,
		eBottomRight = 6,
		eLeftMiddle = 7,
		eRightMiddle = 8,
		eCenterBottom = eBottomMiddle,
		// the roof's timber parts: Mitte the centre, O1 and ePostureOfCutTopFace the middle of the top face
		Mitte = eCenter, O1 = eTopMiddle, ePostureOfCutTopFace = eTopMiddle,
		// The names the beams of FenviVan use: the centre of the section (its axis), the middle of its top (a hip or valley on its roof edge), the middle of its base.
		centralAxis = eCenter, Horizontal = eCenter, eHorizontal = eCenter, aisYPosM = eCenter, Undefined = eCenter, FromDir = eCenter,
		AP_XLZ = eTopMiddle, MidOfBase = eBottomMiddle, Bottom = eBottomMiddle,
		// Names of the RoofConsEx bars: the centre, the middle of the top, a bar laid on the picked plane (middle of its base).
		apCenter = eCenter, apTopbottom = eTopMiddle, alignment = eBottomMiddle
	}

	/// <summary>
	/// This is how a child solid is combined with its parent's solid. eNothing (0) means no
	/// combining.
	/// </summary>
	public enum eBooleanOperation
	{
		eNothing = 0,
		eDifference = 1,
		eUnion = 2,
		eIntersection = 3,
		eAddNode = 4,

		// The names the NC parts of FenviVan use for the same operations.
		SUBTRACT = eDifference,
		SUBTR = eDifference,
		Difference = eDifference,
		DIFFERENZ = eDifference,
		eBooleanDifference = eDifference,
		eBoolDifference = eDifference,
		eSubtraction = eDifference,
		eUnite = eUnion,
		eBooleanUnion = eUnion,
		Join = eUnion,
		INTERSECT = eIntersection,
		SCHNITT = eIntersection,
		ePart = eIntersection,
		// Names of the roof elements (FenviVan's MelvaTix)
		eSub = eDifference
	}

	public enum eNcGenLevelType
	{
		eSolidsNoGenerate = 0,
		eChangeParameter = 1,
		// Names of the roof elements (FenviVan's MelvaTix): the roof restricts the parts whose solids are not generated
		SetUserString = eSolidsNoGenerate
	}

	internal enum eNcGenlevelResult
	{
		eAbort = 0,
		eContinue = 1,
	}

	/// <summary>
	/// eNULL is -1, so that no reference face is separate from eCenter at 0.
	/// </summary>
	public enum eRefPageTyp
	{
		eNULL = -1,
		eCenter = 0,
		eLeft = 1,
		eBottom = 2,
		eRight = 3,
		eTop = 4,
		eFront = 5,
		eBack = 6,

		// The names the NC parts of FenviVan use for the same pages.
		ZERO = eCenter,
		BOTTOM = eBottom,
		eUpper = eTop,
		Side = eLeft,
		eRefBotFL = eBottom,
		OFFSET_BOTTOM_MIDPOINT = eBottom,
		// No fixed page: the feature takes the page of the edge or outer face it is put on.
		eEdge = eNULL,
		eExternal6Sides = eNULL,
		// Names of the roof elements (FenviVan's MelvaTix)
		CrossSectionRef = eFront, ePlatte = eTop, eUnterEndeEnum = eBottom,
		// the roof's timber parts: the page of the axis, the top face of the piece
		Axe = eCenter, PIECE_TOP = eTop,
		// the face of the neighbour purlin that a purlin is cut against: the right one (ONEPAGE) when the
		// purlin lies right of it, the left one (TWOPAGE) when it lies left
		ONEPAGE = eRight, TWOPAGE = eLeft,
		// The names the beams of FenviVan use: the four long sides (the table side the top), the beam's own frame.
		LeftSide = eLeft, Rightside = eRight, BottomSide = eBottom, TableSide = eTop, TOP = eTop, NONE = eNULL,
		Orig = eCenter, ePos = eCenter, eMax = eCenter, eRefPageTypx = eCenter,
		// The roof statics (FenviVan): the beam's own frame, not turned, the origin on the axis (Y_XZ); the
		// bottom face, not turned, z into the beam (XY_Z); the frame the rafters are cut against the side
		// faces of a hip or valley in, y across its width (eGable)
		eRPT_NormalNotRotatedY_XZ = eNULL, eRPT_NormalNotRotatedXY_Z = eBottom, eGable = eCenter,
		// Names of the RoofConsEx bars: the bar's own frame (its outline box), the right side.
		skip = eCenter, frame = eCenter, rptOutline = eCenter, RECHT = eRight
	}
}
