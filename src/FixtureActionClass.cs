/*
 * Declares an internal class with only an empty constructor; it holds no state or behavior.
 */
using System.Windows;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing.Drawing2D;
using Utils;                     

namespace Repetrel
{
    class FixtureActionClass
    {
        public FixtureActionClass() { }

    }
}
