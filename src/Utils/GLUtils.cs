// Replaces the program's own Utils.GLUtils, which no file held: material colour and shine through
// OpenTK's GL, and the angle of a point.
using System;
using System.Drawing;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace Utils
{
    public static class GLUtils
    {
        /// <summary>
        /// Makes the colour the current material. With shine the front face also emits the colour,
        /// so lines show it whatever the lighting; without shine the emission is a dark grey.
        /// SetShineOffToGL ends a shining colour.
        /// </summary>
        public static void SetGLMaterialColor(Color color, bool shine = true)
        {
            Color4 c = new Color4(color.R, color.G, color.B, color.A);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, c);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, c);
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, new float[] { 1, 1, 1, 1 });
            GL.Material(MaterialFace.Front, MaterialParameter.Shininess, new float[] { 100 });
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, shine ? c : new Color4((byte)10, (byte)10, (byte)10, (byte)255));
        }

        /// <summary>
        /// Sets the emission back to the dark grey, so later geometry is not drawn in the colour
        /// of the last shining material.
        /// </summary>
        public static void SetShineOffToGL()
        {
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, new Color4((byte)10, (byte)10, (byte)10, (byte)255));
        }

        /// <summary>
        /// The angle of (x, y) seen from the origin, counter-clockwise from +X: [0, 360) degrees,
        /// or [0, 2π) radians when deg is false. The origin gives 0.
        /// </summary>
        public static float AngleFromPoint(float x, float y, bool deg)
        {
            double a = Math.Atan2(y, x);
            if (a < 0) a += 2 * Math.PI;
            return (float)(deg ? a * 180.0 / Math.PI : a);
        }
    }
}
