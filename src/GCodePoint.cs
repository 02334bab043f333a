/*
 * Plain data holders with no behaviour: a GCodeShort paired with a 2D position, a 3D point with
 * layer, tool and several numeric values, and a segment between two 3D points with its distance,
 * layer and tool.
 */
using OpenTK;
namespace Repetrel
{
    public class GCodePosition
    {
        public GCodeShort GS;
        public float X = 0;
        public float Y = 0;
    }
    public class GCodePoint
    {
        public float e = 0;
        public float dist = 0;
        public float d = 0;
        public float f = 0;
        public Vector3 p;
        public int fline;
        public short layer;
        public char toolNumber;
        public int element;
    }

    public class GCodeTravel
    {

        public Vector3 p1;
        public Vector3 p2;
        public float dist;
        public int fline;
        public short layer;
        public char toolNumber;

    }
}
