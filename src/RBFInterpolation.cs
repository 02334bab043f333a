using System;
using System.Collections.Generic;

namespace Repetrel
{
    /// <summary>
    /// A smooth height surface z(x, y) through probed points: a thin-plate spline, the sum of
    /// r² ln r about each point plus a plane, solved so that it meets every point exactly.
    /// </summary>
    public class RBFInterpolation
    {
        int count;
        List<Point3D> points;
        double[] weights;

        public RBFInterpolation(int count, List<Point3D> points)
        {
            this.count = Math.Min(count, points.Count);
            this.points = points;
        }

        static double Kernel(double r2)
        {
            return r2 <= 0 ? 0 : 0.5 * r2 * Math.Log(r2);
        }

        /// <summary>
        /// Solves for the weights of the points and of the plane. Points all on one line leave
        /// the plane undetermined; the surface is then flat at their mean height.
        /// </summary>
        public void calculate()
        {
            int n = count + 3;
            double[,] a = new double[n, n + 1];
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < count; j++)
                {
                    double dx = points[i].X - points[j].X, dy = points[i].Y - points[j].Y;
                    a[i, j] = Kernel(dx * dx + dy * dy);
                }
                a[i, count] = a[count, i] = 1;
                a[i, count + 1] = a[count + 1, i] = points[i].X;
                a[i, count + 2] = a[count + 2, i] = points[i].Y;
                a[i, n] = points[i].Z;
            }
            weights = Solve(a, n);
            if (weights == null)
            {
                weights = new double[n];
                double sum = 0;
                for (int i = 0; i < count; i++) sum += points[i].Z;
                weights[count] = count > 0 ? sum / count : 0;
            }
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting on the augmented matrix; null when it
        /// is singular.
        /// </summary>
        static double[] Solve(double[,] a, int n)
        {
            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < n; row++)
                    if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col])) pivot = row;
                if (Math.Abs(a[pivot, col]) < 1e-12) return null;
                for (int k = 0; k <= n; k++)
                {
                    double t = a[col, k]; a[col, k] = a[pivot, k]; a[pivot, k] = t;
                }
                for (int row = 0; row < n; row++)
                {
                    if (row == col || a[row, col] == 0) continue;
                    double f = a[row, col] / a[col, col];
                    for (int k = col; k <= n; k++) a[row, k] -= f * a[col, k];
                }
            }
            double[] x = new double[n];
            for (int i = 0; i < n; i++) x[i] = a[i, n] / a[i, i];
            return x;
        }

        /// <summary>
        /// The surface height at (x, y); calculate must have run.
        /// </summary>
        public double GetZ(double x, double y)
        {
            double z = weights[count] + weights[count + 1] * x + weights[count + 2] * y;
            for (int i = 0; i < count; i++)
            {
                double dx = x - points[i].X, dy = y - points[i].Y;
                z += weights[i] * Kernel(dx * dx + dy * dy);
            }
            return z;
        }

        /// <summary>
        /// HSV to RGB: hue in degrees (any value, taken round the circle), saturation and value
        /// from 0 to 1. A hue that is not a number counts as 0.
        /// </summary>
        public static void HsvToRgb(double h, double S, double V, out int r, out int g, out int b)
        {
            if (double.IsNaN(h) || double.IsInfinity(h)) h = 0;
            h = ((h % 360) + 360) % 360;
            double c = V * S;
            double x = c * (1 - Math.Abs((h / 60) % 2 - 1));
            double m = V - c;
            double rr, gg, bb;
            if (h < 60) { rr = c; gg = x; bb = 0; }
            else if (h < 120) { rr = x; gg = c; bb = 0; }
            else if (h < 180) { rr = 0; gg = c; bb = x; }
            else if (h < 240) { rr = 0; gg = x; bb = c; }
            else if (h < 300) { rr = x; gg = 0; bb = c; }
            else { rr = c; gg = 0; bb = x; }
            r = Clamp((rr + m) * 255);
            g = Clamp((gg + m) * 255);
            b = Clamp((bb + m) * 255);
        }

        static int Clamp(double v)
        {
            return (int)Math.Max(0, Math.Min(255, Math.Round(v)));
        }
    }
}
