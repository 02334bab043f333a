/*
 * Tracks an axis-aligned 3D bounding box as minimum corner x1, y1, z1 and maximum corner x2, y2,
 * z2. A new box starts inverted, with minima at float.MaxValue and maxima at float.MinValue, so
 * the first point added sets both corners. FromPoints, AppedPoints, Union and Transfrom grow or
 * refit the corners, and the getters derive sizes, centre and a 2D rectangle from them.
 */
using System;
using OpenTK;



namespace Repetrel
{


    public class Rect3D
    {
        public Point3D LeftFrontTop
        {
            get { return new Point3D(x1, y1, z1); }
        }
        public Point3D RightBackBottom
        {
            get { return new Point3D(x2, y2, z2); }
        }

        public System.Drawing.RectangleF  Rect
        {
            get { return new System.Drawing.RectangleF(x1, y1, x2 - x1, y2 - y1); }
        }

        public Point3D Center
        {
            get { return new Point3D((x1 + x2) * 0.5f, (y1 + y2) * 0.5f, (z1 + z2) * 0.5f); }
        }
        public float   Width
        {
            get { return x2 - x1; }
        }

        public float Depth
        {
            get { return y2 - y1; }
        }

        public float Height
        {
            get { return z2 - z1; }
        }
        public float MinZ
        {
            get { return z1; }
        }

        /// <summary>
        /// Inverted sentinel corners; Union treats a box still holding them as empty.
        /// </summary>
        public Rect3D()
        {
            x1 = y1 = z1 = float.MaxValue;
            x2 = y2 = z2 = Single.MinValue;
        }
        public Rect3D(Point3D[] pts)
        {
            FromPoints(pts);
        }

        public void Offset(float x, float y, float z)
        {
            x1 += x;
            x2 += x;
            y1 += y;
            y2 += y;
            z1 += z;
            z2 += z;
        }

        /// <summary>
        /// Skips an empty box and otherwise widens this box to cover both of its corners.
        /// </summary>
        public void Union(Rect3D rc3d)
        {
            if (rc3d.x1 == float.MaxValue && rc3d.x2 == Single.MinValue)
                return;
            x1 = Math.Min(x1, rc3d.LeftFrontTop.X);
            y1 = Math.Min(y1, rc3d.LeftFrontTop.Y);
            z1 = Math.Min(z1, rc3d.LeftFrontTop.Z);

            x1 = Math.Min(x1, rc3d.RightBackBottom.X);
            y1 = Math.Min(y1, rc3d.RightBackBottom.Y);
            z1 = Math.Min(z1, rc3d.RightBackBottom.Z);

            x2 = Math.Max(x2, rc3d.LeftFrontTop.X);
            y2 = Math.Max(y2, rc3d.LeftFrontTop.Y);
            z2 = Math.Max(z2, rc3d.LeftFrontTop.Z);

            x2 = Math.Max(x2, rc3d.RightBackBottom.X);
            y2 = Math.Max(y2, rc3d.RightBackBottom.Y);
            z2 = Math.Max(z2, rc3d.RightBackBottom.Z);
        }

        /// <summary>
        /// Resets the corners before fitting. An empty array leaves the sentinels in place, so
        /// Width becomes float.MinValue - float.MaxValue, which overflows to negative infinity. A
        /// null array throws.
        /// </summary>
        public void FromPoints( Point3D[]pts)
        {
            x1 = y1 = z1 = float.MaxValue;
            x2 = y2 = z2 = Single.MinValue;
            foreach (Point3D pt in pts)
            {
                x1 = Math.Min(x1, pt.X);
                y1 = Math.Min(y1, pt.Y);
                z1 = Math.Min(z1, pt.Z);

                x2 = Math.Max(x2, pt.X);
                y2 = Math.Max(y2, pt.Y);
                z2 = Math.Max(z2, pt.Z);
            }         
        }

        /// <summary>
        /// Widens the current box without resetting it, so earlier points still count.
        /// </summary>
        public void AppedPoints(Point3D[] pts)
        {

            foreach (Point3D pt in pts)
            {
                x1 = Math.Min(x1, pt.X);
                y1 = Math.Min(y1, pt.Y);
                z1 = Math.Min(z1, pt.Z);

                x2 = Math.Max(x2, pt.X);
                y2 = Math.Max(y2, pt.Y);
                z2 = Math.Max(z2, pt.Z);
            }
        }
        /// <summary>
        /// Transforms all eight corners and refits a box around them. Under rotation the result is
        /// larger than the rotated box itself; for example, a unit square turned 45 degrees becomes
        /// about 1.414 wide.
        /// </summary>
        public void Transfrom(Matrix4 matrix)
        {
            Point3D[] pts = new Point3D[8];
            pts[0] = new Point3D( this.x1, this.y1, this.z1);
            pts[1] = new Point3D( this.x1, this.y2, this.z1);
            pts[2] = new Point3D( this.x2, this.y2, this.z1);
            pts[3] = new Point3D( this.x2, this.y1, this.z1);
            pts[4] = new Point3D( this.x1, this.y1, this.z2);
            pts[5] = new Point3D( this.x1, this.y2, this.z2);
            pts[6] = new Point3D( this.x2, this.y2, this.z2);
            pts[7] = new Point3D( this.x2, this.y1, this.z2);

            x1 = y1 = z1 = float.MaxValue;
            x2 = y2 = z2 = Single.MinValue;

            foreach (Point3D pt in pts)
            {
                Point3D ptedit = pt.TransForm(matrix);
                x1 = Math.Min(x1, ptedit.X);
                y1 = Math.Min(y1, ptedit.Y);
                z1 = Math.Min(z1, ptedit.Z);

                x2 = Math.Max(x2, ptedit.X);
                y2 = Math.Max(y2, ptedit.Y);
                z2 = Math.Max(z2, ptedit.Z);
            }
        }


        /// <summary>
        /// Once any point has been added, the 1 fields hold minima and the 2 fields hold maxima.
        /// </summary>
        private  float x1, y1, x2, y2 ,z1, z2;
    }

}
