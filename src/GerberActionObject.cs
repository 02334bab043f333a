/*
 * Loads a Gerber or Excellon drill file through GerberLibrary and turns its outlines into editable
 * polyline shapes. LoadFile copies the whole file into memory, clears both shape lists and hands
 * the stream to AddFileStream. AddFileStream detects the file type, parses it with the matching
 * loader and takes a default sort order and colour from the detected layer and side. It then adds
 * each polyline as a ZalnotraPolylineElement while widening the object's bounding box. Afterwards
 * LoadFile flags the tree view for refresh and rebuilds the path points.
 */
using GerberLibrary;
using GerberLibrary.Core;
using GerberLibrary.Core.Primitives;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Repetrel
{
	[Serializable()]
	public class GerberActionObject : ShapeActionObject
    {
		/// <summary>
		/// Parsed result of the last AddFileStream; its Side and Layer drive sortindex and COLOR.
		/// </summary>
		ParsedGerber PLS;
		public int sortindex;

		public GerberLibrary.BoardRenderColorSet Colors = new GerberLibrary.BoardRenderColorSet();

		public GerberActionObject()
		{
			this.actionType = ActionType.Gerber;
			GcodeFileType = GCODEFILETYPE.NC;
			COLOR = System.Drawing.Color.Yellow;
			ZUPCLEAR = 0;
		}

		public override ActionObject Clone()
		{
			GerberActionObject newObject = new GerberActionObject();
			// Only public instance properties are copied, and by reference. Fields such as
			// sortindex and Colors therefore start fresh on the clone, while reference-typed
			// property values are shared with the original.
			PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach (var item in properties)
			{
				string paraname = item.Name;
				object value = this.GetType().GetProperty(paraname).GetValue(this);
				PropertyInfo _property = (newObject.GetType()).GetProperty(paraname);
				// Properties that the clone cannot write are skipped instead of throwing.
				if (!(_property == null || !_property.CanWrite))
					newObject.GetType().GetProperty(paraname).SetValue(newObject, value);
			}
			newObject.actionType = this.actionType;
			return newObject;
		}
		public override bool LoadFile(string filename, bool IsReload = false)
		{
			// The base call runs even when the file is missing; in that case false is returned and
			// the existing shapes stay in place.
			base.LoadFile(filename, IsReload);

			if (File.Exists(filename) == false)
				return false;
			MemoryStream S = new MemoryStream();
			FileStream SC = File.OpenRead(filename);
			SC.CopyTo(S);
			S.Seek(0, SeekOrigin.Begin); //  Reset back to the head of the memory stream for more processing
			// Clearing first makes a reload replace the shapes rather than append to them.
			this.ShapesList.Clear();
			SortedShapesList.Clear();
			AddFileStream(S, filename);
			S.Close();

			IsUpdateTreeViewElements = true;
			UpdatePathPoints(false);

			SC.Close();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			return true;
		}

		public void AddFileStream(System.IO.MemoryStream S, string origfilename, double drillscaler = 1.0)
		{
            using (StreamReader SR = new StreamReader(S))
            {
                // Type detection reads from the stream, so the position is reset to the start
                // before a loader reads it.
                BoardFileType filetype = Gerber.FindFileTypeFromStream(SR, origfilename);

                S.Seek(0, SeekOrigin.Begin);

                if (filetype == BoardFileType.Unsupported)
                {
                    // An unsupported file adds no shapes and leaves sortindex, COLOR and the
                    // bounds untouched.
                    return;
                }
                else
                {
                    GerberParserState parserstate;
                    parserstate = new GerberParserState();
                    parserstate.PreCombinePolygons = false;

                    if (filetype == BoardFileType.Drill)
                    {
                        if (Gerber.ExtremelyVerbose) Console.WriteLine("{0}: {1}", "Log", "Drill file: " + origfilename);

                        using (StreamReader SR2 = new StreamReader(S))
                        {
                            PLS = PolyLineSet.LoadExcellonDrillFileFromStream(SR2, origfilename, false, drillscaler);
                            S.Seek(0, SeekOrigin.Begin);
                        }
                    }
                    else
                    {
                        bool IsIPC177 = false;
                        bool NeedSubtract = false;

                        BoardSide detectedSide = BoardSide.Unknown;
                        BoardLayer detectedLayer = BoardLayer.Unknown;
                        Gerber.DetermineBoardSideAndLayer(origfilename, ref detectedSide, ref detectedLayer);
                        // For outline and mill layers, which are detected from the file name,
                        // IsIPC177 and polygon pre-combining are both turned on; every other layer
                        // is parsed with both off.
                        if (detectedLayer == BoardLayer.Outline || detectedLayer == BoardLayer.Mill)
                        {
                            IsIPC177 = true;
                            NeedSubtract = true;
                        }

                        parserstate.PreCombinePolygons = NeedSubtract;

                        using (StreamReader SR2 = new StreamReader(S))
                        {
                            PLS = PolyLineSet.LoadGerberFileFromStream(SR2, origfilename, IsIPC177, false, parserstate);
                            S.Seek(0, SeekOrigin.Begin);

                            // Side and layer are assigned here only for Gerber layers; drill files
                            // keep whatever the Excellon loader sets.
                            PLS.Side = detectedSide;
                            PLS.Layer = detectedLayer;
                        }
                    }
                }
                sortindex = Gerber.GetDefaultSortOrder(PLS.Side, PLS.Layer);
                this.COLOR = Colors.GetDefaultColor(PLS.Layer, PLS.Side);
                // The bounds start inverted so that the first shape's range replaces them. If no
                // polyline has two or more vertices, they stay inverted, with XMin above XMax.
                this.YMin = this.XMin = float.MaxValue;
                this.YMax = this.XMax = float.MinValue;
                int index = 0;
                foreach (PolyLine pl in PLS.DisplayShapes)
                {
                    // Single-point polylines are skipped. Example: kept lines spanning X 2..5 and
                    // X -1..3 give XMin -1 and XMax 5.
                    if (pl.Vertices.Count > 1)
                    {
                        ZalnotraPolylineElement polyLine = new ZalnotraPolylineElement();
                        polyLine.ZalnotraShapeType = ZalnotraElementType.PolyLine;
                        polyLine.Name = ZalnotraElementType.PolyLine.ToString();
                        polyLine.actionObject = this;
                        polyLine.LineColor = pl.MyColor;
                        polyLine.Visible = true;
                        polyLine.Index = index;
                        polyLine.IsOutline = PLS.IsOutline();
                        polyLine.ControlPoints = new List<Point3D>();
                        for (int i = 0; i < pl.Vertices.Count; i++)
                        {
                            polyLine.ControlPoints.Add(new Point3D((float)pl.Vertices[i].X, (float)pl.Vertices[i].Y, 0));
                        }
                        // Control points come straight from the vertices with Z 0, and resampling
                        // and UpdateRange run before the element's range is merged into the
                        // object's.
                        polyLine.ResamplePoints();
                        polyLine.UpdateRange();
                        ShapesList.Add(polyLine);
                        this.XMin = Math.Min(this.XMin, polyLine.XMin);
                        this.YMin = Math.Min(this.YMin, polyLine.YMin);
                        this.XMax = Math.Max(this.XMax, polyLine.XMax);
                        this.YMax = Math.Max(this.YMax, polyLine.YMax);
                    }
                }
			S.Close();
            }
		}
    }
}
