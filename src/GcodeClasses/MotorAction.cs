/*
 * Holds a command string, a status starting at READY, a last point and a private GCodeShort.
 */
namespace Repetrel.GcodeClasses
{
    public class MotorAction
    {
        public string Command = "";

        public MOTORSTATUS MotorStatus = MOTORSTATUS.READY;

        public Point3D LastPoint = new Point3D();

        private GCodeShort GcodeShort = new GCodeShort();

    }
}
