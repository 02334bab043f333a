/*
 * Plain data for a cutter: H, Diameter and Z, all defaulting to zero.
 */
using System.Windows.Forms;
using System.Windows;

namespace Repetrel
{
    public class NCCutterInfo
    {
        public int H;
        public float Diameter = 0;
        public float Z = 0;

    }
}
