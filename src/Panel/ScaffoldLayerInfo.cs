/*
 * Holds one scaffold layer's perimeter and infill paths and builds a detour along a skirt outline
 * from where the previous layer ended to where this one starts. GetFirstMovePoint and
 * GetLastMovePoint pick path endpoints. GenerateAvoidPoints uses FindNearestPoint to locate both
 * ends on the skirt, then appends the stretch between them to AvoidPoints, flattened to LayerZ.
 */
using Repetrel.ZalnotraActionObject;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repetrel.Panel
{
    public class ScaffoldLayerInfo
    {
        public int LayerIndex;
        public float LayerHeight;
        public float LayerZ;
        public int LayerToolIndex;
        public List<List<Point3D>> Perimeters = new List<List<Point3D>>();
        public List<List<Point3D>> Infills = new List<List<Point3D>>();
        public List<Point3D> AvoidPoints = new List<Point3D>();

        /// <summary>
        /// The start is the first point of the first perimeter, falling back to the first infill
        /// point, and null when both lists are empty.
        /// </summary>
        public Point3D GetFirstMovePoint()
        {
            if (Perimeters.Count > 0)
            {
                return Perimeters.First().First();
            }
            else if(Infills.Count>0) return Infills.First().First();
            return null;
        }
        public Point3D GetLastMovePoint()
        {
            if (Infills.Count > 0)
            {
                return Infills.Last().Last();
            }
            else if (Perimeters.Count > 0)
            {
                return Perimeters.Last().Last();
            }
            return null;
        }
        /// <summary>
        /// Linear scan by 2D distance. The strict comparison keeps the earliest index on ties, and
        /// an empty list returns 0.
        /// </summary>
        public int FindNearestPoint(Point3D pt, List<Point3D> Points)
        {
            int index = 0;
            double mindist = float.MaxValue;
            int loop = 0;
            foreach(Point3D ptf in Points)
            {
                double distf = Point3D.Distance2D(pt, ptf);
                if(mindist >distf )
                {
                    index = loop;
                    mindist = distf;
                }
                loop++;
            }
            return index;
        }
        public void GenerateAvoidPoints(Point3D LastPoint, List<Point3D> SkirtPoints, SCAFFOLDSHAPETYPE type)
        {
            Point3D pt1 = GetFirstMovePoint();
            // Points under 0.1 apart in XY need no detour, so nothing is added.
            if (Point3D.Distance2D(LastPoint, pt1) < 0.1) return;
            if (SkirtPoints.Count() == 0)
            {
            }
            else
            {
                int index1 = FindNearestPoint(LastPoint, SkirtPoints);
                int index2 = FindNearestPoint(pt1, SkirtPoints);
                AvoidPoints.Add(new Point3D(LastPoint.X, LastPoint.Y, LayerZ));
                // Walks the skirt indices from the end nearest LastPoint toward the one nearest
                // the new start, inclusive; e.g. index1 5 and index2 2 add skirt points 5, 4, 3
                // and 2 after LastPoint.
                if (index1 > index2)
                {
                    for (int loop = index1; loop >= index2; loop--)
                    {
                        Point3D ptf = SkirtPoints.ElementAt(loop);
                        AvoidPoints.Add(new Point3D(ptf.X, ptf.Y, LayerZ));
                    }
                }
                else
                {
                    for (int loop = index1; loop <= index2; loop++)
                    {
                        Point3D ptf = SkirtPoints.ElementAt(loop);
                        AvoidPoints.Add(new Point3D(ptf.X, ptf.Y, LayerZ));
                    }
                }
            }
        }
    }
}
