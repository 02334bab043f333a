// Replaces the program's own SliceParam (slicer library HyrelSilcer), which no file held: the print
// settings the slicer panel loads from a slicer recipe (.ini) and shows in its property grid, and
// which HyrelSlicer prints with.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace HyrelSilcer
{
    public class SliceParam
    {
        public float layer_height { get; set; } = 0.2f;
        public int perimeters { get; set; } = 2;
        public float nozzle_diameter { get; set; } = 0.4f;
        public float filament_diameter { get; set; } = 1.75f;
        /// <summary>mm/s</summary>
        public float perimeter_speed { get; set; } = 30;
        /// <summary>mm/s</summary>
        public float travel_speed { get; set; } = 120;
        /// <summary>°C of the first extruder; 0 leaves the heater alone.</summary>
        public int temperature { get; set; } = 200;

        /// <summary>
        /// Reads "key = value" lines and sets each property named like a key. Lists such as
        /// "0.4,0.4" (one value per extruder) give their first value. Unknown keys, values that do
        /// not parse (such as percentages) and a missing file change nothing.
        /// </summary>
        public void SetParams(string fileName)
        {
            if (!File.Exists(fileName)) return;
            foreach (string line in File.ReadAllLines(fileName))
            {
                int eq = line.IndexOf('=');
                if (eq <= 0 || line.TrimStart().StartsWith("#")) continue;
                PropertyInfo property = GetType().GetProperty(line.Substring(0, eq).Trim());
                string text = line.Substring(eq + 1).Split(',')[0].Trim();
                double number;
                if (property == null || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) continue;
                if (property.PropertyType == typeof(int)) property.SetValue(this, (int)Math.Round(number), null);
                else property.SetValue(this, (float)number, null);
            }
        }
    }
}
