// Replaces Grayscale of the AForge.NET imaging library (namespace AForge.Imaging.Filters): turns a
// colour bitmap into an 8-bit grey-scale one, each grey level the weighted sum of red, green and
// blue.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Imaging.Filters
{
    public class Grayscale
    {
        private readonly double redCoefficient, greenCoefficient, blueCoefficient;

        public Grayscale(double cr, double cg, double cb)
        {
            redCoefficient = cr;
            greenCoefficient = cg;
            blueCoefficient = cb;
        }

        /// <summary>
        /// Returns a new Format8bppIndexed bitmap with a grey palette (index i is grey i); the
        /// source is left as it is.
        /// </summary>
        public Bitmap Apply(Bitmap image)
        {
            int width = image.Width, height = image.Height;
            Rectangle rect = new Rectangle(0, 0, width, height);
            Bitmap result = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            ColorPalette palette = result.Palette;
            for (int i = 0; i < 256; i++)
                palette.Entries[i] = Color.FromArgb(i, i, i);
            result.Palette = palette;

            BitmapData source = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[source.Stride * height];
            Marshal.Copy(source.Scan0, pixels, 0, pixels.Length);
            int sourceStride = source.Stride;
            image.UnlockBits(source);

            BitmapData target = result.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            byte[] grey = new byte[target.Stride * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int o = y * sourceStride + x * 4;
                    double level = redCoefficient * pixels[o + 2] + greenCoefficient * pixels[o + 1] + blueCoefficient * pixels[o];
                    grey[y * target.Stride + x] = (byte)Math.Max(0, Math.Min(255, Math.Round(level)));
                }
            }
            Marshal.Copy(grey, 0, target.Scan0, grey.Length);
            result.UnlockBits(target);
            return result;
        }
    }
}
