// PackerPos and PackerRect, moved here unchanged from ProjectComposer.Delegates.cs so that RectPacker,
// which places them, compiles before the ProjectComposer pieces do.
namespace Repetrel
{
    /// <summary>
    /// Integer points and rectangles that a packer places: PackerPos is a point, and PackerRect
    /// adds a width, a height and the object it stands for, with tests for holding a point or a
    /// rectangle and for overlap.
    /// </summary>
    public class PackerPos {
        public int x;
        public int y;

        public PackerPos() { }

        public PackerPos(int _x, int _y) {
            x = _x;
            y = _y;
        }

        public bool isEqual(PackerPos obj) {
            return ((x == obj.x) && (y == obj.y));
        }
    }

    public class PackerRect : PackerPos {
        public int w;
        public int h;
        public object obj;

        public PackerRect(int _x, int _y, int _w, int _h, object _obj) {
            x = _x;
            y = _y;
            w = _w;
            h = _h;
            obj = _obj;
        }

        public bool containsPoint(PackerPos p) {
            return (p.x >= x) && (p.y >= y) && (p.x < (x + w)) && (p.y < (y + h));
        }

        public bool containsRect(PackerRect r) {
            return (r.x >= x) && (r.y >= y) && ((r.x + r.w) <= (x + w)) && ((r.y + r.h) <= (y + h));
        }

        /// <summary>
        /// Edges are half-open, so rectangles that only touch do not intersect, and one of zero
        /// width or height intersects nothing.
        /// </summary>
        public bool intersects(PackerRect r) {
            return (w > 0) && (h > 0) && (r.w > 0) && (r.h > 0) && ((r.x + r.w) > x) && (r.x < (x + w)) &&
                   ((r.y + r.h) > y) && (r.y < (y + h));
        }

        /// <summary>
        /// True when one of a's sides is longer than both of b's: 5x2 against 4x4 is true, and 4x4
        /// against 5x2 is false.
        /// </summary>
        public static bool greater(PackerRect a, PackerRect b) {
            return ((a.w > b.w) && (a.w > b.h)) || ((a.h > b.w) && (a.h > b.h));
        }
    }
}
