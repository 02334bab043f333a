// Replaces the outside library GerberLibrary (static class Gerber, BoardSide, BoardLayer,
// BoardFileType, BoardRenderColorSet, GerberParserState) as src/GerberActionObject.cs uses it:
// file type detection, side and layer from the file name, draw order and layer colours.
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;

namespace GerberLibrary
{
    public enum BoardFileType
    {
        Gerber,
        Drill,
        Unsupported
    }

    public enum BoardSide
    {
        Unknown,
        Top,
        Bottom,
        Both
    }

    public enum BoardLayer
    {
        Unknown,
        Copper,
        Silk,
        SolderMask,
        Paste,
        Drill,
        Outline,
        Mill
    }

    public class GerberParserState
    {
        /// <summary>
        /// For outline layers: centre-line pieces whose ends meet are joined into one polyline.
        /// </summary>
        public bool PreCombinePolygons;
    }

    [Serializable]
    public class BoardRenderColorSet
    {
        public Color GetDefaultColor(BoardLayer layer, BoardSide side)
        {
            switch (layer)
            {
                case BoardLayer.Copper: return side == BoardSide.Bottom ? Color.RoyalBlue : Color.OrangeRed;
                case BoardLayer.Silk: return Color.White;
                case BoardLayer.SolderMask: return side == BoardSide.Bottom ? Color.DarkGreen : Color.LimeGreen;
                case BoardLayer.Paste: return Color.Silver;
                case BoardLayer.Drill: return Color.Gray;
                default: return Color.Yellow;
            }
        }
    }

    public static class Gerber
    {
        /// <summary>When set, the readers also write what they skip to the console.</summary>
        public static bool ExtremelyVerbose = false;

        /// <summary>
        /// Gerber when the text holds RS-274X parameters (%FS, %MO or %AD), Drill when it has an
        /// Excellon header (M48, METRIC/INCH or a tool such as T01C0.8), otherwise Unsupported.
        /// </summary>
        public static BoardFileType FindFileTypeFromStream(StreamReader reader, string filename)
        {
            string text = reader.ReadToEnd();
            if (text.Contains("%FS") || text.Contains("%MO") || text.Contains("%AD"))
                return BoardFileType.Gerber;
            if (Regex.IsMatch(text, @"^\s*(M48|METRIC|INCH|T\d+.*C[\d.]+)", RegexOptions.Multiline))
                return BoardFileType.Drill;
            return BoardFileType.Unsupported;
        }

        static readonly (string ending, BoardSide side, BoardLayer layer)[] Endings =
        {
            (".gtl", BoardSide.Top, BoardLayer.Copper), (".gbl", BoardSide.Bottom, BoardLayer.Copper),
            (".gto", BoardSide.Top, BoardLayer.Silk), (".gbo", BoardSide.Bottom, BoardLayer.Silk),
            (".gts", BoardSide.Top, BoardLayer.SolderMask), (".gbs", BoardSide.Bottom, BoardLayer.SolderMask),
            (".gtp", BoardSide.Top, BoardLayer.Paste), (".gbp", BoardSide.Bottom, BoardLayer.Paste),
            (".gko", BoardSide.Both, BoardLayer.Outline), (".gm1", BoardSide.Both, BoardLayer.Mill), (".gml", BoardSide.Both, BoardLayer.Mill),
            (".drl", BoardSide.Both, BoardLayer.Drill), (".txt", BoardSide.Both, BoardLayer.Drill), (".xln", BoardSide.Both, BoardLayer.Drill),
            ("-f_cu.gbr", BoardSide.Top, BoardLayer.Copper), ("-b_cu.gbr", BoardSide.Bottom, BoardLayer.Copper),
            ("-f_silks.gbr", BoardSide.Top, BoardLayer.Silk), ("-b_silks.gbr", BoardSide.Bottom, BoardLayer.Silk),
            ("-f_mask.gbr", BoardSide.Top, BoardLayer.SolderMask), ("-b_mask.gbr", BoardSide.Bottom, BoardLayer.SolderMask),
            ("-f_paste.gbr", BoardSide.Top, BoardLayer.Paste), ("-b_paste.gbr", BoardSide.Bottom, BoardLayer.Paste),
            ("-edge_cuts.gbr", BoardSide.Both, BoardLayer.Outline)
        };

        /// <summary>Side and layer from the end of the file name; both Unknown when none fits.</summary>
        public static void DetermineBoardSideAndLayer(string filename, ref BoardSide side, ref BoardLayer layer)
        {
            string name = filename.ToLowerInvariant();
            side = BoardSide.Unknown;
            layer = BoardLayer.Unknown;
            foreach (var e in Endings)
                if (name.EndsWith(e.ending, StringComparison.Ordinal))
                {
                    side = e.side;
                    layer = e.layer;
                    return;
                }
        }

        /// <summary>
        /// Draw order from below the board to above it: bottom silk, mask, paste and copper,
        /// then top copper, paste, mask and silk, then the layers of both sides.
        /// </summary>
        public static int GetDefaultSortOrder(BoardSide side, BoardLayer layer)
        {
            int depth = layer == BoardLayer.Copper ? 1 : layer == BoardLayer.Paste ? 2 : layer == BoardLayer.SolderMask ? 3 : layer == BoardLayer.Silk ? 4 : 0;
            switch (side)
            {
                case BoardSide.Bottom: return 10 - depth;
                case BoardSide.Top: return 10 + depth;
                default: return 20 + (int)layer;
            }
        }
    }
}
