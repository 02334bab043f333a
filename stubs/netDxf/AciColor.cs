// Replaces AciColor of the netDxf library (namespace netDxf): a DXF colour, an AutoCAD Color
// Index (group 62) with an optional 24-bit true colour (group 420).
using System;
using System.Drawing;

namespace netDxf
{
    public class AciColor
    {
        internal const short ByBlockIndex = 0;
        internal const short ByLayerIndex = 256;

        private static readonly Color[] palette = BuildPalette();

        internal short Index;
        // 0xRRGGBB, or -1 when the colour is the palette entry of Index.
        internal int TrueColor = -1;
        // For ByLayer and ByBlock: the colour shown, set by the reader from the entity's layer.
        internal Color? Resolved;

        public AciColor(Color color)
        {
            Index = Nearest(color);
            Color p = palette[Index];
            if (p.R != color.R || p.G != color.G || p.B != color.B)
                TrueColor = (color.R << 16) | (color.G << 8) | color.B;
        }

        internal AciColor(short index, int trueColor)
        {
            Index = index;
            TrueColor = trueColor;
        }

        internal static AciColor ByLayer
        {
            get { return new AciColor(ByLayerIndex, -1); }
        }

        // A true colour read without an index takes the nearest palette index.
        internal static AciColor FromTrueColor(int rgb)
        {
            return new AciColor(Color.FromArgb((rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255));
        }

        internal bool IsByLayerOrBlock
        {
            get { return Index == ByLayerIndex || Index == ByBlockIndex; }
        }

        public Color ToColor()
        {
            if (IsByLayerOrBlock)
                return Resolved ?? palette[7];
            if (TrueColor >= 0)
                return Color.FromArgb((TrueColor >> 16) & 255, (TrueColor >> 8) & 255, TrueColor & 255);
            return palette[Index];
        }

        internal static short Nearest(Color color)
        {
            short best = 1;
            int bestDistance = int.MaxValue;
            for (short i = 1; i < 256; i++)
            {
                int dr = palette[i].R - color.R, dg = palette[i].G - color.G, db = palette[i].B - color.B;
                int distance = dr * dr + dg * dg + db * db;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = i;
                }
            }
            return best;
        }

        // Index 1-9 are the named colours; 10-249 run through 24 hues in 15 degree steps, each with
        // five brightness levels, full and half saturation alternating; 250-255 are greys.
        private static Color[] BuildPalette()
        {
            Color[] p = new Color[256];
            p[0] = Color.FromArgb(0, 0, 0);
            p[1] = Color.FromArgb(255, 0, 0);
            p[2] = Color.FromArgb(255, 255, 0);
            p[3] = Color.FromArgb(0, 255, 0);
            p[4] = Color.FromArgb(0, 255, 255);
            p[5] = Color.FromArgb(0, 0, 255);
            p[6] = Color.FromArgb(255, 0, 255);
            p[7] = Color.FromArgb(255, 255, 255);
            p[8] = Color.FromArgb(128, 128, 128);
            p[9] = Color.FromArgb(192, 192, 192);
            int[] levels = { 255, 204, 153, 127, 76 };
            for (int i = 10; i < 250; i++)
            {
                int k = i - 10;
                double hue = (k / 10) * 15.0;
                int max = levels[(k % 10) / 2];
                int min = (k % 2 == 1) ? max / 2 : 0;
                p[i] = FromHue(hue, max, min);
            }
            for (int i = 250; i < 256; i++)
            {
                int g = (int)(51 + (i - 250) * 204.0 / 5);
                p[i] = Color.FromArgb(g, g, g);
            }
            return p;
        }

        private static Color FromHue(double hue, int max, int min)
        {
            Func<double, int> ramp = f => (int)(min + (max - min) * f);
            if (hue < 60) return Color.FromArgb(max, ramp(hue / 60), min);
            if (hue < 120) return Color.FromArgb(ramp((120 - hue) / 60), max, min);
            if (hue < 180) return Color.FromArgb(min, max, ramp((hue - 120) / 60));
            if (hue < 240) return Color.FromArgb(min, ramp((240 - hue) / 60), max);
            if (hue < 300) return Color.FromArgb(ramp((hue - 240) / 60), min, max);
            return Color.FromArgb(max, min, ramp((360 - hue) / 60));
        }
    }
}
