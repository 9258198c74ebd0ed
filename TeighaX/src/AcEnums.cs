namespace TeighaX
{
    /// <summary>
    /// Colour index of an entity (AutoCAD Color Index). 0 and 256 are the logical colours: the
    /// entity takes the colour of its block reference or of its layer.
    /// </summary>
    public enum ACAD_COLOR
    {
        acByBlock = 0,
        acByLayer = 256,
    }

    /// <summary>
    /// Colour index as the colour object and the preferences carry it; same numbering as
    /// ACAD_COLOR.
    /// </summary>
    public enum AcColor
    {
        acByBlock = 0,
        acByLayer = 256,
    }

    /// <summary>
    /// Line weight in hundredths of a millimetre (acLnWt025 is 0.25 mm); the negative values are
    /// the logical weights. The type library names this type ACAD_LWEIGHT.
    /// </summary>
    public enum AcLineWeight
    {
        acLnWtByLwDefault = -3,
        acLnWtByBlock = -2,
        acLnWtByLayer = -1,
        acLnWt000 = 0,
        acLnWt013 = 13,
        acLnWt018 = 18,
        acLnWt025 = 25,
        acLnWt035 = 35,
        acLnWt050 = 50,
        acLnWt070 = 70,
        acLnWt100 = 100,
        acLnWt140 = 140,
        acLnWt200 = 200,
    }

    /// <summary>
    /// Justification of a single-line text. The first six are the horizontal modes on the
    /// baseline; the other nine combine top, middle or bottom with left, center or right.
    /// </summary>
    public enum AcAlignment
    {
        acAlignmentLeft = 0,
        acAlignmentCenter = 1,
        acAlignmentRight = 2,
        acAlignmentAligned = 3,
        acAlignmentMiddle = 4,
        acAlignmentFit = 5,
        acAlignmentTopLeft = 6,
        acAlignmentTopCenter = 7,
        acAlignmentTopRight = 8,
        acAlignmentMiddleLeft = 9,
        acAlignmentMiddleCenter = 10,
        acAlignmentMiddleRight = 11,
        acAlignmentBottomLeft = 12,
        acAlignmentBottomCenter = 13,
        acAlignmentBottomRight = 14,
    }

    /// <summary>
    /// Corner or side of a multiline text that lies on its insertion point, numbered row by row
    /// from the top left.
    /// </summary>
    public enum AcAttachmentPoint
    {
        acAttachmentPointTopLeft = 1,
        acAttachmentPointTopCenter = 2,
        acAttachmentPointTopRight = 3,
        acAttachmentPointMiddleLeft = 4,
        acAttachmentPointMiddleCenter = 5,
        acAttachmentPointMiddleRight = 6,
        acAttachmentPointBottomLeft = 7,
        acAttachmentPointBottomCenter = 8,
        acAttachmentPointBottomRight = 9,
    }

    /// <summary>
    /// Arrowhead block of a dimension line; acArrowDefault is the closed filled arrow.
    /// </summary>
    public enum AcDimArrowheadType
    {
        acArrowDefault = 0,
        acArrowClosedBlank = 1,
        acArrowClosed = 2,
        acArrowDot = 3,
        acArrowArchTick = 4,
        acArrowOblique = 5,
        acArrowOpen = 6,
        acArrowOrigin = 7,
        acArrowOrigin2 = 8,
        acArrowOpen90 = 9,
        acArrowOpen30 = 10,
        acArrowDotSmall = 11,
        acArrowDotBlank = 12,
        acArrowSmall = 13,
        acArrowBoxBlank = 14,
        acArrowBoxFilled = 15,
        acArrowDatumBlank = 16,
        acArrowDatumFilled = 17,
        acArrowIntegral = 18,
        acArrowNone = 19,
        acArrowUserDefined = 20,
    }

    /// <summary>Decimal places of dimension values.</summary>
    public enum AcDimPrecision { }

    /// <summary>Unit format of dimension values.</summary>
    public enum AcDimUnits { }

    /// <summary>Alignment of a table cell's content.</summary>
    public enum AcCellAlignment { }

    /// <summary>Properties of a table cell.</summary>
    public enum AcCellProperty { }

    /// <summary>Drawing units of inserted blocks.</summary>
    public enum AcInsertUnits { }

    /// <summary>Standard plot scales.</summary>
    public enum AcPlotScale { }

    /// <summary>Pen widths of ISO hatch patterns.</summary>
    public enum AcISOPenWidth { }
}
