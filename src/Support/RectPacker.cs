// Replaces the program's own RectPacker, which no file held: it packs the parts' footprints onto
// the bed for ProjectComposer.TreeMenus.cs (Autoposition).
using System;
using System.Collections.Generic;

namespace Repetrel
{
    /// <summary>
    /// Packs rectangles without overlap into an area that starts at w by h and grows as needed.
    /// Every placed rectangle is in vRects, its x and y set to its spot; w and h are then the
    /// size of the packed block.
    /// </summary>
    public class RectPacker
    {
        public int w;
        public int h;
        public List<PackerRect> vRects = new List<PackerRect>();

        public RectPacker(int width, int height)
        {
            w = width;
            h = height;
        }

        /// <summary>
        /// Places rect at the free spot that keeps the packed area smallest, growing w and h but
        /// never past maxWidth by maxHeight. The spots tried are the origin and the right and top
        /// neighbours of the rectangles already placed, each also pushed to the edge of the area.
        /// False, and rect left out, when no spot fits.
        /// </summary>
        public bool addAtEmptySpotAutoGrow(PackerRect rect, int maxWidth, int maxHeight)
        {
            var spots = new List<PackerPos> { new PackerPos(0, 0) };
            foreach (PackerRect r in vRects)
            {
                spots.Add(new PackerPos(r.x + r.w, r.y));
                spots.Add(new PackerPos(r.x, r.y + r.h));
                spots.Add(new PackerPos(r.x + r.w, 0));
                spots.Add(new PackerPos(0, r.y + r.h));
            }

            PackerPos best = null;
            long bestArea = long.MaxValue;
            int bestSide = int.MaxValue;
            foreach (PackerPos spot in spots)
            {
                if (spot.x + rect.w > maxWidth || spot.y + rect.h > maxHeight) continue;
                var trial = new PackerRect(spot.x, spot.y, rect.w, rect.h, null);
                if (vRects.Exists(r => r.intersects(trial))) continue;
                int newW = Math.Max(w, spot.x + rect.w);
                int newH = Math.Max(h, spot.y + rect.h);
                long area = (long)newW * newH;
                int side = Math.Max(newW, newH);
                if (area < bestArea || (area == bestArea && side < bestSide)
                    || (area == bestArea && side == bestSide && (spot.y < best.y || (spot.y == best.y && spot.x < best.x))))
                {
                    best = spot;
                    bestArea = area;
                    bestSide = side;
                }
            }
            if (best == null) return false;

            rect.x = best.x;
            rect.y = best.y;
            vRects.Add(rect);
            w = Math.Max(w, rect.x + rect.w);
            h = Math.Max(h, rect.y + rect.h);
            return true;
        }
    }
}
