// Replaces the program's own Repetrel.utils.Common, which no file held. It sits in the Utils
// folder because a utils folder would be the same folder on Windows.
using System.Drawing;

namespace Repetrel.utils
{
    public static class Common
    {
        /// <summary>
        /// The size the text takes in the font when its lines wrap at width (in pixels); a width
        /// of 0 or less means no wrapping.
        /// </summary>
        public static SizeF MeasureString(string text, Font font, float width)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                if (width <= 0)
                    return g.MeasureString(text, font);
                return g.MeasureString(text, font, (int)width);
            }
        }
    }
}
