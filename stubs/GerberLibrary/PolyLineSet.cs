// Replaces the outside library GerberLibrary (PolyLineSet, ParsedGerber, and PolyLine and
// PointD in its namespaces GerberLibrary.Core and GerberLibrary.Core.Primitives) as
// src/GerberActionObject.cs uses it: a Gerber or Excellon file becomes a set of closed outlines
// in millimetres.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GerberLibrary.Core;
using GerberLibrary.Core.Primitives;

namespace GerberLibrary.Core.Primitives
{
    [Serializable]
    public struct PointD
    {
        public double X, Y;

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}

namespace GerberLibrary.Core
{
    /// <summary>
    /// An outline, closed by repeating the first vertex last. Centre lines of outline layers are
    /// closed only when they come back to their start.
    /// </summary>
    [Serializable]
    public class PolyLine
    {
        public List<PointD> Vertices = new List<PointD>();
        public Color MyColor = Color.Yellow;
    }
}

namespace GerberLibrary
{
    [Serializable]
    public class ParsedGerber
    {
        public BoardSide Side = BoardSide.Unknown;
        public BoardLayer Layer = BoardLayer.Unknown;
        public List<PolyLine> DisplayShapes = new List<PolyLine>();

        public bool IsOutline()
        {
            return Layer == BoardLayer.Outline || Layer == BoardLayer.Mill;
        }

        internal void Add(List<List<PointD>> outlines)
        {
            Color color = new BoardRenderColorSet().GetDefaultColor(Layer, Side);
            foreach (List<PointD> outline in outlines)
                DisplayShapes.Add(new PolyLine { Vertices = outline, MyColor = color });
        }
    }

    public static class PolyLineSet
    {
        /// <summary>
        /// Reads an RS-274X file. Draws become the outline of the stroked path, flashes the
        /// outline of the pad, regions their polygon. With outlineLayer set, draws are kept as
        /// centre lines instead, and state.PreCombinePolygons joins those whose ends meet. Side
        /// and layer come from the file name. With log set, skipped commands are written to the
        /// console.
        /// </summary>
        public static ParsedGerber LoadGerberFileFromStream(StreamReader reader, string originalfilename, bool outlineLayer, bool log,
            GerberParserState state)
        {
            ParsedGerber result = new ParsedGerber();
            Gerber.DetermineBoardSideAndLayer(originalfilename, ref result.Side, ref result.Layer);
            result.Add(new GerberReader(outlineLayer, log || Gerber.ExtremelyVerbose, state.PreCombinePolygons).Read(reader));
            return result;
        }

        /// <summary>
        /// Reads an Excellon drill file: every hit becomes the circle of its tool, every G85 slot
        /// the outline of the slot. Tool diameters are multiplied by drillscaler.
        /// </summary>
        public static ParsedGerber LoadExcellonDrillFileFromStream(StreamReader reader, string originalfilename, bool log, double drillscaler = 1.0)
        {
            ParsedGerber result = new ParsedGerber { Side = BoardSide.Both, Layer = BoardLayer.Drill };
            result.Add(ExcellonReader.Read(reader, log || Gerber.ExtremelyVerbose, drillscaler));
            return result;
        }
    }
}
