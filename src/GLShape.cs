using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using Utils;

namespace Repetrel
{
    /// <summary>
    /// Simple shapes drawn in the current OpenGL context.
    /// </summary>
    public static class GLShape
    {
        /// <summary>
        /// A circle of the given radius around (x, y) at height 0, as a loop of segments lines.
        /// </summary>
        public static void DrawCircle(Color color, float x, float y, float radius, int segments)
        {
            GLUtils.SetGLMaterialColor(color, true);
            GL.Begin(PrimitiveType.LineLoop);
            for (int i = 0; i < segments; i++)
            {
                double a = 2 * Math.PI * i / segments;
                GL.Vertex3(x + radius * Math.Cos(a), y + radius * Math.Sin(a), 0);
            }
            GL.End();
            GLUtils.SetShineOffToGL();
        }
    }
}
