/*
 * Defines the Zalnotra drawing enumerations: file kinds, boundary markers of a nested file layout,
 * hatch edge kinds, line types and widths, object kinds, text alignment and vertex roles. Several
 * of them carry Description text for display, which differs from the member name in places.
 */
using System.ComponentModel;

namespace Repetrel.ZalnotraActionObject
{
    public enum ZALNOTRA_FILETYPE
    {
        ZALNOTRA = 0,
        DXF = 1,
        STL = 2,
        PLT = 3,
        GCODE = 4,
        GREBER = 5,
        PDF = 6
    }

    /// <summary>
    /// The layout nests document, file, layer, group and object levels, each with its own start and
    /// end marker. All ten markers differ from one another and from FILE_MARK and FILE_VERION.
    /// </summary>
    internal enum ZALNOTRA_FILE_STRUCTURE
    {
        FILE_MARK = 0x7654,
        FILE_VERION = 1,
        FILE_DOC_START = 0x111111,
        FILE_DOC_END = 0xFFFFFF,
        FILE_FILE_START = 0x222222,
        FILE_FILE_END = 0xEEEEEE,
        FILE_LAYER_START = 0x333333,
        FILE_LAYER_END = 0xDDDDDD,
        FILE_GROUP_START = 0x444444,
        FILE_GROUP_END = 0xCCCCCC,
        FILE_OBJECT_START = 0x555555,
        FILE_OBJECT_END = 0xBBBBBB
    }

    public enum ZALNOTRA_HATCHEDGETYPE
    {
        Polyline = 0,
        Line = 1,
        Arc = 2,
        Ellipse = 3,
        Spline = 4
    }

    /// <summary>
    /// The description and the name differ for Dash, whose description is "Dashed", so text from
    /// DescriptionAttribute will not match ToString for that member.
    /// </summary>
    public enum ZALNOTRA_LINETYPE
    {
        [Description("Continues")]
        Continues = 0,
        [Description("Dashed")]
        Dash = 1,
        [Description("Dot")]
        Dot = 2,
        [Description("DashDot")]
        DashDot = 3,
        [Description("DashDotDot")]
        DashDotDot = 4,
        [Description("Custome")]
        Custom = 5
    }

    /// <summary>
    /// Values are hundredths of a millimetre, as the descriptions show. For example, W25 is 25 and
    /// reads "0.25mm", so the width in mm is the value divided by 100, and W0 is a hairline.
    /// </summary>
    public enum ZALNOTRA_LINEWIDTH
    {
        [Description("0.00mm(hairline)")]
        W0 = 0,
        [Description("0.05mm")]
        W5 = 5,
        [Description("0.09mm")]
        W9 = 9,
        [Description("0.13mm")]
        W13 = 13,
        [Description("0.15mm")]
        W15 = 15,
        [Description("0.18mm")]
        W18 = 18,
        [Description("0.20mm")]
        W20 = 20,
        [Description("0.25mm")]
        W25 = 25,
        [Description("0.30mm")]
        W30 = 30,
        [Description("0.35mm")]
        W35 = 35,
        [Description("0.40mm")]
        W40 = 40,
        [Description("0.50mm")]
        W50 = 50,
        [Description("0.53mm")]
        W53 = 53,
        [Description("0.60mm")]
        W60 = 60,
        [Description("0.70mm")]
        W70 = 70,
        [Description("0.80mm")]
        W80 = 80,
        [Description("0.90mm")]
        W90 = 90,
        [Description("1.00mm")]
        W100 = 100
    }

    /// <summary>
    /// Numbering differs from Repetrel.ZalnotraElementType (LINE is 6 here, Line is 3 there), so
    /// casting between the two does not map kinds.
    /// </summary>
    public enum ZALNOTRA_OBJECTTYPE
    {
        DOC = 0,
        FILE = 1,
        LAYER = 2,
        GROUP = 3,
        OBJECT = 4,
        POINT = 5,
        LINE = 6,
        MLINE = 7,
        POLYLINE = 8,
        LWPOLYLINE = 9,
        CIRCLE = 10,
        ARC = 11,
        ELLIPSE = 12,
        SOLID = 13,
        WIPEOUT = 14,
        HATCH = 15,
        SPLINE = 16,
        TEXT = 17,
        MTEXT = 18
    }

    /// <summary>
    /// Both alignment enums order their values 0, 1, 2 from start through middle to end, so one
    /// number means the matching position on either axis.
    /// </summary>
    public enum ZALNOTRA_TEXT_ALIGN
    {
        LEFT = 0,
        CENTER = 1,
        RIGHT = 2
    }

    public enum ZALNOTRA_TEXT_VALIGN
    {
        TOP = 0,
        MIDDLE = 1,
        BOTTOM = 2
    }

    /// <summary>
    /// VERTEX_START is 0, so an unset vertex role reads as a start vertex.
    /// </summary>
    public enum ZALNOTRA_VERTEX_TYPE
    {
        VERTEX_START = 0,
        VERTEX_NORMAL = 1,
        VERTEX_CLOSE = 2
    }
}
