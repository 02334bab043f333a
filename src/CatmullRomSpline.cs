/*
 * Builds Catmull-Rom splines through control points. Generate slides a four-point window along the
 * input and samples PointOnCurve numPoints times in each window, at t = 0, 1/n, …, (n-1)/n. Each
 * window yields the curve between its two middle points.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL; 

namespace Repetrel
{
    public static class CatmullRomSpline
    {
        public static PointF[] Generate( PointF[] points, int numPoints )
        {
            if( points.Length < 4 )
                throw new System.ArgumentException("CatmullRomSpline requires at least 4 points","points");

            List<PointF> output = new List<PointF>( );
            // Each window i gives the curve from points[i+1] to points[i+2]. For 5 points and
            // numPoints 4 there are windows 0 and 1, which give 8 samples, plus the end point, so
            // 9 points in all.
            for( int i = 0 ; i < points.Length - 3 ; i++ )
            {
                for( int j = 0 ; j < numPoints ; j++ )
                    output.Add(
                        PointOnCurve( points[ i ], points[ i + 1 ], points[ i + 2 ], points[ i + 3 ],
                            ( 1f / (float)numPoints ) * (float)j ) );
            }

            // The samples stop before t = 1, so the final curve end, which is the second-to-last
            // input point, is added once here. The first and last inputs only shape the curve and
            // are never reached.
            output.Add( points[ points.Length - 2 ] );

            return output.ToArray( );
        }

        public static PointF PointOnCurve( PointF p0, PointF p1, PointF p2, PointF p3, float t )
        {
            PointF result = new PointF( );
            float t2 = t*t;
            float t3 = t2*t;
            // At t = 0 this reduces to 0.5 * 2 * p1 = p1, and at t = 1 the coefficients sum to p2.
            result.X = 0.5f*( ( 2.0f*p1.X ) + ( -p0.X + p2.X )*t + ( 2.0f*p0.X - 5.0f*p1.X + 4.0f*p2.X - p3.X )*t2 +
                              ( -p0.X + 3.0f*p1.X - 3.0f*p2.X + p3.X )*t3 );
            result.Y = 0.5f*( ( 2.0f*p1.Y ) + ( -p0.Y + p2.Y )*t + ( 2.0f*p0.Y - 5.0f*p1.Y + 4.0f*p2.Y - p3.Y )*t2 +
                              ( -p0.Y + 3.0f*p1.Y - 3.0f*p2.Y + p3.Y )*t3 );

            return result;
        }
    }
}
