// Replaces CannyEdgeDetector of the AForge.NET imaging library (namespace AForge.Imaging.Filters):
// Canny edge detection on an 8-bit grey-scale bitmap, in place. Steps: Gaussian blur (sigma 1.4,
// 5x5), Sobel gradient, non-maximum suppression across the gradient, then hysteresis: a pixel whose
// gradient reaches the high threshold is an edge, and so is one above the low threshold that
// touches an edge. Edges become 255, the rest 0. Thresholds are in grey levels: a sharp step from 0
// to 255 has a gradient of 255.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Imaging.Filters
{
    public class CannyEdgeDetector
    {
        private const double Sigma = 1.4;
        private const int Radius = 2;

        private readonly byte lowThreshold, highThreshold;

        public CannyEdgeDetector(byte lowThreshold, byte highThreshold)
        {
            this.lowThreshold = lowThreshold;
            this.highThreshold = highThreshold;
        }

        public void ApplyInPlace(Bitmap image)
        {
            if (image.PixelFormat != PixelFormat.Format8bppIndexed)
                throw new ArgumentException("The image must be 8-bit grey-scale (Format8bppIndexed).");
            int width = image.Width, height = image.Height;
            BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
            int stride = data.Stride;
            byte[] pixels = new byte[stride * height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);

            float[] blurred = Blur(pixels, stride, width, height);
            float[] magnitude = new float[width * height];
            byte[] sector = new byte[width * height];
            for (int y = 1; y < height - 1; y++)
            {
                for (int x = 1; x < width - 1; x++)
                {
                    int i = y * width + x;
                    float gx = (blurred[i - width + 1] + 2 * blurred[i + 1] + blurred[i + width + 1])
                             - (blurred[i - width - 1] + 2 * blurred[i - 1] + blurred[i + width - 1]);
                    float gy = (blurred[i + width - 1] + 2 * blurred[i + width] + blurred[i + width + 1])
                             - (blurred[i - width - 1] + 2 * blurred[i - width] + blurred[i - width + 1]);
                    magnitude[i] = (float)Math.Sqrt(gx * gx + gy * gy) / 4;
                    double angle = Math.Atan2(gy, gx) * 180 / Math.PI;
                    if (angle < 0) angle += 180;
                    sector[i] = (byte)(angle < 22.5 || angle >= 157.5 ? 0 : angle < 67.5 ? 1 : angle < 112.5 ? 2 : 3);
                }
            }

            // Neighbour offsets along the gradient for the sectors 0, 45, 90 and 135 degrees
            // (y grows downwards, as gy does).
            int[] along = { 1, width + 1, width, width - 1 };
            float[] thin = new float[width * height];
            for (int y = 1; y < height - 1; y++)
            {
                for (int x = 1; x < width - 1; x++)
                {
                    int i = y * width + x;
                    int d = along[sector[i]];
                    // Of two equal pixels across the edge only the one before it along the
                    // gradient is kept, so a step stays one pixel wide.
                    if (magnitude[i] >= magnitude[i + d] && magnitude[i] > magnitude[i - d])
                        thin[i] = magnitude[i];
                }
            }

            byte[] edges = new byte[width * height];
            Stack<int> pending = new Stack<int>();
            for (int i = 0; i < thin.Length; i++)
            {
                if (thin[i] >= highThreshold && thin[i] > 0 && edges[i] == 0)
                {
                    edges[i] = 255;
                    pending.Push(i);
                }
                while (pending.Count > 0)
                {
                    int p = pending.Pop();
                    int px = p % width, py = p / width;
                    for (int ny = Math.Max(1, py - 1); ny <= Math.Min(height - 2, py + 1); ny++)
                    {
                        for (int nx = Math.Max(1, px - 1); nx <= Math.Min(width - 2, px + 1); nx++)
                        {
                            int n = ny * width + nx;
                            if (edges[n] == 0 && thin[n] > lowThreshold)
                            {
                                edges[n] = 255;
                                pending.Push(n);
                            }
                        }
                    }
                }
            }

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                    pixels[y * stride + x] = edges[y * width + x];
            }
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            image.UnlockBits(data);
        }

        // Separable Gaussian; beyond the border the edge pixels repeat.
        private static float[] Blur(byte[] pixels, int stride, int width, int height)
        {
            float[] kernel = new float[2 * Radius + 1];
            float sum = 0;
            for (int k = -Radius; k <= Radius; k++)
            {
                kernel[k + Radius] = (float)Math.Exp(-(k * k) / (2 * Sigma * Sigma));
                sum += kernel[k + Radius];
            }
            for (int k = 0; k < kernel.Length; k++) kernel[k] /= sum;

            float[] rows = new float[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    float v = 0;
                    for (int k = -Radius; k <= Radius; k++)
                        v += kernel[k + Radius] * pixels[y * stride + Math.Min(width - 1, Math.Max(0, x + k))];
                    rows[y * width + x] = v;
                }
            }
            float[] result = new float[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    float v = 0;
                    for (int k = -Radius; k <= Radius; k++)
                        v += kernel[k + Radius] * rows[Math.Min(height - 1, Math.Max(0, y + k)) * width + x];
                    result[y * width + x] = v;
                }
            }
            return result;
        }
    }
}
