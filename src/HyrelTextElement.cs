/*
 * Lays out a text note as a GDI+ glyph outline that is positioned, scaled and rotated in drawing
 * space, and writes the note to a DXF Text entity. ResamplePoints builds the outline at the origin
 * and picks an anchor on its bounds from Align and VAlign. It maps every point so the anchor lands
 * on Position with Y flipped, rotates the points about Position, and stores them in Path.
 * SaveToDxfActionObject maps the Align and VAlign pair onto a DXF text alignment and writes
 * RichText as the value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Repetrel
{
    public class HyrelTextElement : ZalnotraElement
    {
        [System.ComponentModel.DisplayName("Text")]
        [System.ComponentModel.Category("Shape Information")]
        public String Text { get; set; }

        [System.ComponentModel.DisplayName("Align")]
        [System.ComponentModel.Category("Shape Information")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.EnumConverter))]
        public StringAlignment Align { get; set; }

        /// <summary>
        ///  StringAlignment 0为左/上对齐,1为水平垂直显示在中央,2为右/下对齐。
        /// </summary>
        [System.ComponentModel.DisplayName("Vertical Align")]
        [System.ComponentModel.Category("Shape Information")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.EnumConverter))]
        public int VAlign { get; set; }
        /// <summary>
        /// Only the DXF export reads this markup form; the outline comes from Text.
        /// </summary>
        public string RichText;
        [System.ComponentModel.DisplayName("Font")]
        [System.ComponentModel.Category("Shape Information")]
        public String Font { get; set; }

        [System.ComponentModel.DisplayName("Font Size")]
        [System.ComponentModel.Category("Shape Information")]
        public float FontSize { get; set; }

        [System.ComponentModel.DisplayName("Position")]
        [System.ComponentModel.Category("Shape Information")]
        [System.ComponentModel.TypeConverter(typeof(Point3DConverter))]
        public Point3D Position { get; set; }

        [System.ComponentModel.DisplayName("Font Style")]
        [System.ComponentModel.Category("Shape Information")]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.EnumConverter))]
        public FontStyle FontStyle { get; set; }
        [System.ComponentModel.DisplayName("Rotation")]
        [System.ComponentModel.Category("Shape Information")]
        public float Rotation { get; set; }


        /// <summary>
        /// Resample points
        /// </summary>
        public override void ResamplePoints()
        {
            Moves3D.Clear();
            FontFamily fm = null;
            try
            {
                // A name the FontFamily constructor cannot find throws, and the outline then falls
                // back to Calibri.
                fm = new FontFamily(Font);
            }
            catch
            {
                fm = new FontFamily("Calibri");
            }
            // Text must not be null. An empty Text returns before Path.Reset, so the previous
            // outline stays in place.
            if (Text.Length == 0) return;
            bool isSpecialca = false;
            string layoutText = Text;
            //takecare of notes with -,_,. ch characters
            if (Text == "-" || Text == "_" || Text == "." || Text == "~")
            {
                // A lone dash, underscore, dot or tilde has bounds that make the alignment offsets
                // off, so a marker character is appended to a copy used only for the vertical bounds.
                layoutText = Text + "#";// just add a ch as mark
                isSpecialca = true;
            }
            GraphicsPath g = new GraphicsPath();
            StringFormat sf = new StringFormat();
            sf.Alignment = this.Align; // horizontal
            // Laid out at the origin with horizontal alignment only; the vertical choice is made
            // through the anchor below.
            g.AddString(layoutText, fm, (int)FontStyle, FontSize, new PointF(0, 0), sf);
            //aferr screated a regular graphics path, it is necessary move the path to yoou right origin
            PointF np = new PointF();//new origin
            RectangleF rangeRect = g.GetBounds();
            // The rebuilt path keeps its own X and Width, so the horizontal anchor ignores the
            // marker. Y and Height come from the marked layout.
            if (isSpecialca)
            {
                float markY = rangeRect.Y;
                float markHeight = rangeRect.Height;
                g.Reset();
                g.AddString(Text, fm, (int)FontStyle, FontSize, new PointF(0, 0), sf);
                rangeRect = g.GetBounds();
                rangeRect.Y = markY;
                rangeRect.Height = markHeight;
            }
            // Points and types are read together after any rebuild, so they stay the same length
            // for the GraphicsPath constructor.
            PointF[] pl = g.PathPoints;
            byte[] typel = g.PathTypes;
            // No outline points means nothing to draw; returning here also leaves Path untouched.
            if (pl.Length == 0) return;
            // Takes the left, center or right edge of the bounds; X 2 and Width 40 with Center
            // give 22.
            switch (Align)
            {
                case StringAlignment.Near:
                    np.X = rangeRect.X;
                    break;
                case StringAlignment.Center:
                    np.X = rangeRect.X + rangeRect.Width / 2;
                    break;
                case StringAlignment.Far:
                    np.X = rangeRect.X + rangeRect.Width;
                    break;
            }
            // 0, 1 and 2 take the top, middle or bottom of the bounds in GDI's downward Y. Any
            // other VAlign leaves np.Y at 0, the layout origin.
            switch (VAlign)
            {
                case (int)0:
                    np.Y = rangeRect.Y;
                    break;
                case (int)1:
                    np.Y = rangeRect.Height / 2 + rangeRect.Y;
                    break;
                case (int)2:
                    np.Y = rangeRect.Height + rangeRect.Y;
                    break;
            }
            float scaleMetalnote = 1.4515399f;// how many times this note is bigger than metal note in graphis
            float minx = 100000;
            float miny = 100000;
            float maxx = -100000;
            float maxy = -100000;
            // The anchor moves to Position. With np at (22,10), the point (32,4) becomes Position
            // plus (14.515, 8.709).
            for (int i = 0; i < pl.Length; i++)
            {
                pl[i].X = (float)((pl[i].X - np.X) * scaleMetalnote + Position.X); // move graphicsPath's orign to note's default position 
                pl[i].Y = (float)((-pl[i].Y + np.Y) * scaleMetalnote + Position.Y);// -Y,+Y
                minx = minx < pl[i].X ? minx : pl[i].X;
                maxx = maxx > pl[i].X ? maxx : pl[i].X;
                miny = miny < pl[i].Y ? miny : pl[i].Y;
                maxy = maxy > pl[i].Y ? maxy : pl[i].Y;
            }
            ///////////////////////////////////////////////////////////////////////////////////
            //Difference in postion, need to rotate it something.
            float rotx = (float)Position.X;
            float roty = (float)Position.Y;
            Matrix transform = new Matrix();
            // Without rotation the matrix stays identity, and TransformPoints leaves pl as it is.
            if (Rotation != 0)
                transform.RotateAt(Rotation, new PointF(rotx, roty), MatrixOrder.Append);
            g.Transform(transform);
            transform.TransformPoints(pl);
            Path.Reset();
            // Path is replaced by a new object built from the moved points; the start and end
            // points are then taken from its first and last points.
            Path = new GraphicsPath(pl, typel);
            startPoint.FromPointF(Path.PathPoints[0]);
            endPoint.FromPointF(Path.PathPoints[Path.PointCount - 1]);
            UpdateRange();

        }
        public override bool SaveToDxfActionObject(string filename)
        {
            // Each call makes a fresh document holding only this note.
            netDxf.DxfDocument dDoc = new netDxf.DxfDocument();
            netDxf.Entities.Text tx = new netDxf.Entities.Text();
            tx.Value = this.RichText; //the text can have a markup language description of the text
            tx.Color = new netDxf.AciColor(this.LineColor);
            tx.IsVisible = this.Visible;
            if (this.Font != null && this.Font != "")
                tx.Style.FontFamilyName = this.Font;
            tx.Height = FontSize;
            tx.Rotation = Rotation;
            tx.Position = new netDxf.Vector3((double)this.Position.X, (double)this.Position.Y, (double)this.Position.Z);

            // Rows follow VAlign and columns follow Align. Far, and any Align value other than
            // Near or Center, give the right column; a VAlign outside 0 to 2 keeps the default
            // alignment.
            switch (VAlign)
            {
                case (int)0:
                    if (Align == StringAlignment.Near)
                        tx.Alignment = netDxf.Entities.TextAlignment.TopLeft;
                    else if (Align == StringAlignment.Center)
                        tx.Alignment = netDxf.Entities.TextAlignment.TopCenter;
                    else tx.Alignment = netDxf.Entities.TextAlignment.TopRight;
                    break;
                case (int)1:
                    if (Align == StringAlignment.Near)
                        tx.Alignment = netDxf.Entities.TextAlignment.MiddleLeft;
                    else if (Align == StringAlignment.Center)
                        tx.Alignment = netDxf.Entities.TextAlignment.MiddleCenter;
                    else tx.Alignment = netDxf.Entities.TextAlignment.MiddleRight;
                    break;
                case (int)2:
                    if (Align == StringAlignment.Near)
                        tx.Alignment = netDxf.Entities.TextAlignment.BottomLeft;
                    else if (Align == StringAlignment.Center)
                        tx.Alignment = netDxf.Entities.TextAlignment.BottomCenter;
                    else tx.Alignment = netDxf.Entities.TextAlignment.BottomRight;
                    break;
            }
            // Combined styles such as Bold with Italic match no case and keep the default style.
            switch (this.FontStyle)
            {
                case FontStyle.Regular:
                    tx.Style.FontStyle = netDxf.Tables.FontStyle.Regular;
                    break;
                case FontStyle.Bold:
                    tx.Style.FontStyle = netDxf.Tables.FontStyle.Bold;
                    break;
                case FontStyle.Italic:
                    tx.Style.FontStyle = netDxf.Tables.FontStyle.Italic;
                    break;
            }
            dDoc.AddEntity(tx);
            dDoc.Save(filename);

            // Always true when Save completes; errors come back as exceptions.
            return true;
        }
    }



}
