/*
 * Declares the enumerations and event delegate types of the G-code editor namespace: motor run
 * state, mouse and key action kinds, parse modes, and signatures for offset reset and for sending
 * selected text.
 */
using System;

namespace Repetrel.GcodeClasses
{
    public delegate void ContentChangedEvent();

    /// <summary>
    /// READY is 0, so an unset field starts as READY.
    /// </summary>
    public enum MOTORSTATUS
    {
        READY = 0,
        RUNNING = 1,
        END = 2
    }

    public enum MOUSEKEY_ACTION
    {
        ACTION_NONE = 0,
        ACTION_MOUSEDOWN = 1,
        ACTION_MOUSEMOVE = 2,
        ACTION_MOUSEUP = 3,
        ACTION_KEYDOWN = 4
    }

    public enum PARSE_MODE
    {
        GCODE = 0,
        POINTCLOUD = 1,
        OTHER = 2
    }

    public delegate void RequestResetOffsetEvent(object sender, EventArgs e);
    /// <summary>
    /// These share names and signatures with the delegates in Repetrel but are distinct types.
    /// </summary>
    public delegate void SendSelectedTextToPrint(object sender, GcodeEditorEventArgs e);
    public delegate void SendSelectedTextToPrintWithoutStartingJob(object sender, GcodeEditorEventArgs e);
}
