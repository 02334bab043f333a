/*
 * Declares the shared enumerations and event delegate signatures of the Repetrel namespace,
 * covering action kinds, tree node kinds and icons, drilling and profile modes, slicer choice,
 * undo entries and position, layer and analyzer callbacks. Every enum member has an explicit
 * number, and several enums give one number to more than one name. TreeNodeType alone uses
 * power-of-two values that combine into masks.
 */
using System;
using System.ComponentModel;

namespace Repetrel
{
    /// <summary>
    /// Values run 0 to 28 with an explicit number on each name, so reordering the names leaves each
    /// value unchanged, while renumbering changes what a cast integer means.
    /// </summary>
    [Serializable]
    public enum ActionType
    {
        Text = 0,
        DXFFile = 1,
        DXFPath = 2,
        DrillGroup = 3,
        DrillFile = 4,
        Gcode = 5,
        Pcode = 6,
        Group = 7,
        STLFile = 8,
        STEPFIle = 9,
        Project = 10,
        Gerber = 11,
        GerberAperature = 12,
        PLYFile = 13,
        Picture = 14,
        TextMessage = 15,
        Email = 16,
        Shell = 17,
        PickPlace = 18,
        BitMap = 19,
        ToolAction = 20,
        HPGL = 21,
        SVG = 22,
        SVGFolder = 23,
        CNCFile = 24,
        PocketMill = 25,
        PointCloud = 26,
        HyBitmap = 27,
        Scaffold = 28
    }

    /// <summary>
    /// Inside, CW and Clockwise all equal 0, and Outside and CCW both equal 1. A comparison cannot
    /// tell Inside from CW, and ToString returns one of the aliased names for each value.
    /// </summary>
    public enum DirectionType
    {
        Inside = 0,
        Outside = 1,
        CW = 0,
        Clockwise = 0,
        CCW = 1
    }

    /// <summary>
    /// Values are positions 0 to 6, not the G-code numbers in the names; for example (int)G81 is 2,
    /// not 81.
    /// </summary>
    public enum DrillMode
    {
        G02 = 0,
        G03 = 1,
        G81 = 2,
        G83 = 3,
        G84 = 4,
        G12 = 5,
        G13 = 6
    }

    public enum FontFunctionType
    {
        Font = 0,
        Serial = 1,
        SMS = 2,
        CMD = 3
    }

    public enum GCODEFILETYPE
    {
        NORMAL = 0,
        NC = 1,
        RASTER = 2,
        BITMAP = 3,
        PCD = 4
    }

    /// <summary>
    /// The Description strings are lowercase labels that can only be read through
    /// DescriptionAttribute by reflection; ToString still returns the member name, such as
    /// "BridgeInFill".
    /// </summary>
    [Serializable]
    public enum GcodeShortType
    {
        [Description("perimeter")]
        Perimeter = 0,
        [Description("skirt")]
        Skirt = 1,
        [Description("brim")]
        Brim = 2,
        [Description("infill")]
        Infill = 3,
        [Description("bridge infill")]
        BridgeInFill = 4,
        [Description("fiber")]
        Fiber = 5,
        [Description("support")]
        Support = 6,
        [Description("travel")]
        Travel = 7,
        [Description("none")]
        None = 8
    }

    public enum ZalnotraElementType
    {
        Layer = 0,
        Group = 1,
        Point = 2,
        Line = 3,
        MLine = 4,
        PolyLine = 5,
        LwPolyline = 6,
        Rectangle = 7,
        Circle = 8,
        Arc = 9,
        Ellipse = 10,
        BezierSpline = 11,
        Text = 12,
        MText = 13,
        Hatch = 14,
        Solid = 15,
        WipeOut = 16,
        Drill = 17
    }

    public enum InFillMode
    {
        Auto = 0,
        Manual = 1
    }

    public delegate void OnAnalyzerChange();
    public delegate void OnLayerChange(int LayerValue);
    /// <summary>
    /// Receives the GCode object together with the coordinates, while OnPosChangeFast takes four
    /// bare floats, including e, and no code object.
    /// </summary>
    public delegate void OnPosChange(Utils.GCode code, float x, float y, float z);
    public delegate void OnPosChangeFast(float x, float y, float z, float e);
    public delegate void OnSimpleEvent(object sender, EventArgs e);

    /// <summary>
    /// Marked Serializable like ActionType and GcodeShortType, which the other enums here are not.
    /// </summary>
    [Serializable]
    public enum PICKPLACETYPE
    {
        PCB_CENTERS = 0,
        PCB_SOURCES = 1
    }

    public enum ProfileOptionType
    {
        Inset = 0,
        Midset = 1,
        Outset = 2
    }

    /// <summary>
    /// Because OFF takes 0, each profile option sits one above its ProfileOptionType counterpart:
    /// Inset 0 maps to INSET 1 and Outset 2 to OUTSET 3, so a cast between the two enums needs a +1
    /// or -1.
    /// </summary>
    public enum ProfileStatus
    {
        OFF = 0,
        INSET = 1,
        MIDSET = 2,
        OUTSET = 3
    }

    public delegate void RequestSplitSTLJob(object sender, EventArgs e);
    /// <summary>
    /// These delegates share names and signatures with those in Repetrel.GcodeClasses but are
    /// separate types. A method can bind to either one, but an instance of one cannot be assigned
    /// to the other.
    /// </summary>
    public delegate void SendSelectedTextToPrint(object sender, Repetrel.GcodeClasses.GcodeEditorEventArgs e);
    public delegate void SendSelectedTextToPrintWithoutStartingJob(object sender, Repetrel.GcodeClasses.GcodeEditorEventArgs e);

    public enum SlicerMethod
    {
        Slic3r = 0,
        Plusa = 1
    }

    /// <summary>
    /// Values step by two from 0 to 24, and several names share one value. All DXF geometry kinds
    /// are 0, Drl and DrlGroup are 4, and TextMessage and EMail are both 20.
    /// </summary>
    public enum TreeNodeIconIndex
    {
        DXF = 0,
        DXFPath = 0,
        Text = 2,
        Drl = 4,
        DrlGroup = 4,
        Camera = 6,
        Gcode = 8,
        STL = 10,
        CNC = 12,
        Project = 14,
        Gerber = 16,
        GerberAperature = 18,
        TextMessage = 20,
        Shell = 22,
        PickPlace = 24,
        EMail = 20,
        Line = 0,
        PolyLine = 0,
        Rectangle = 0,
        Circle = 0,
        Arc = 0,
        BezierSpline = 0
    }

    /// <summary>
    /// Each kind is a distinct power of two, so values can be OR-ed into masks; ContourPath,
    /// Workable and ShowedInScreen are such masks. None is int.MaxValue with all 31 low bits set,
    /// so it overlaps every other member under bitwise AND.
    /// </summary>
    public enum TreeNodeType
    {
        Text = 1,
        DXF = 2,
        DXFPath = 4,
        Drl = 8,
        DrlGroup = 16,
        Photo = 32,
        GCode = 64,
        PCode = 128,
        Group = 256,
        STL = 512,
        STEP = 1024,
        CNC = 2048,
        Project = 4096,
        Pause = 8192,
        Com = 16384,
        PLY = 32768,
        Gerber = 65536,
        GerberAperature = 131072,
        TextMessage = 262144,
        Shell = 524288,
        PickPlace = 1048576,
        EMail = 2097152,
        MillToolPath = 4194304,
        HPGL = 8388608,
        SVG = 16777216,
        SVGFolder = 33554432,
        BezierSpline = 67108864,
        PointCloud = 134217728,
        HyBMP = 268435456,
        /// <summary>
        /// ContourPath is 64 | 128 = 192, and Workable is 512 | 32768 | 1024 = 34304.
        /// </summary>
        ContourPath = GCode | PCode,
        Workable = STL | PLY | STEP,
        /// <summary>
        /// Pause, Com and BezierSpline are left out, so masking any of those three with
        /// ShowedInScreen yields 0.
        /// </summary>
        ShowedInScreen = Text | DXF | DXFPath | Drl | DrlGroup | Photo | GCode | PCode | Group | STL | STEP | CNC | Project | PLY
            | Gerber | GerberAperature | TextMessage | Shell | PickPlace | EMail | MillToolPath | HPGL | SVG | SVGFolder | PointCloud | HyBMP,
        None = int.MaxValue
    }

    /// <summary>
    /// ADD is 0, the default of an unset field of this type.
    /// </summary>
    public enum UndoRedoType
    {
        ADD = 0,
        REMOVE = 1,
        POSITION = 2,
        PARAM = 3
    }

    /// <summary>
    /// None is 0, so a field of this type that is never assigned reads as None.
    /// </summary>
    public enum UpdateGcodeStatus
    {
        None = 0,
        Read = 1,
        Edit = 2
    }
}
