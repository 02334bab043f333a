// Replaces the program's own Hpgl.Instructions classes, which no file held: the instructions of an
// HPGL plot file that HPGLActionObject draws.
using System.Globalization;

namespace Hpgl.Instructions
{
    /// <summary>
    /// One instruction of a plot. ToString gives it back in HPGL.
    /// </summary>
    public interface IInstruction
    {
    }

    /// <summary>
    /// Lifts the pen: the moves after it do not draw.
    /// </summary>
    public class PenUp : IInstruction
    {
        public override string ToString()
        {
            return "PU;";
        }
    }

    /// <summary>
    /// Lowers the pen: the moves after it draw.
    /// </summary>
    public class PenDown : IInstruction
    {
        public override string ToString()
        {
            return "PD;";
        }
    }

    /// <summary>
    /// Moves the pen to (X, Y), in plotter units (40 to the millimetre).
    /// </summary>
    public class PlotAbsolute : IInstruction
    {
        public double X { get; private set; }
        public double Y { get; private set; }

        public PlotAbsolute(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return "PA" + X.ToString(CultureInfo.InvariantCulture) + "," + Y.ToString(CultureInfo.InvariantCulture) + ";";
        }
    }
}
