/*
 * Holds state for one extruder: an id set by the constructor, plus public fields for temperature,
 * extrusion values, a retracted flag, and a material name and colour, defaulting to zero, false,
 * "ABS" and fuchsia.
 */
using System.Drawing;

namespace Repetrel
{
    public class ExtruderData
    {
        public int id;
        public float temperature = 0;
        public float e = 0;
        public float emax = 0;
        public float lastE = 0;
        public float eOffset = 0;
        public bool retracted = false;
        public Color MaterialColor = Color.Fuchsia;
        public string Material = "ABS";
        public ExtruderData(int _id)
        {
            id = _id;
        }
    }
}
