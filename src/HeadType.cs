namespace Repetrel
{
    /// <summary>
    /// The kinds of head, printer and tool a job can be made for, in the order of the head-type
    /// combo box (its SelectedIndex is cast to this type) and of the printer's head-status answer.
    /// </summary>
    public enum HeadType
    {
        ExtruderV4,
        ExtruderBallEnd1mm,
        ExtruderHompOne,
        ExtruderSlitHead,
        ExtruderSharp1mm,
        ExtruderSharp2mm,
        ExtruderSharp2mmDoc,
        ExtruderSharp1mmDoc,
        ExtruderRound1mmDoc,
        ExtruderRound2mmDoc,
        Printer_Wadsworth,
        Printer_FLASHFORGE,
        Printer_WitBoxAL,
        Printer_eDee2,
        Printer_eDee,
        Printer_eDee360,
        Printer_eDeeEtchLg,
        Printer_eDeeEtchSml,
        eDeePrinter,
        eDeePrinter360ZX,
        proDEE2,
        LaserDLP,
        Laser,
        Laser_300mw,
        UVLightPenLsat,
        LenScan1state2step1mmsAI,
        LenScan1state2step1mmspodAI,
        LenScan1state2step1mmmultiAI,
        LenScanA1,
        LenScanB1,
        Spindle,
        Spindle_HSD,
        Spindle_Makita,
        Drill,
        Boring,
        Rotary_Y,
        Rotary_ABC,
        ToolChange
    }
}
