/*
 * Lays out a text note as a GDI+ glyph outline that is placed, scaled and rotated in drawing
 * space, and writes the note to a DXF MText entity. ResamplePoints builds the outline at the
 * origin and picks an anchor on its bounds from Align and VAlign. It maps every point so the
 * anchor lands on Position with Y flipped, rotates the points about Position, and stores the
 * result in Path along with the start point, end point and range. SaveToDxfActionObject maps the
 * same Align and VAlign pair onto an MText attachment point and writes RichText, not Text, as the
 * entity value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Repetrel
{
    public class HyrelMTextElement : ZalnotraElement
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
        /// Markup form of the note. Only the DXF export reads it; the outline is built from Text.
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


        [System.ComponentModel.DisplayName("Width")]
        [System.ComponentModel.Category("Shape Information")]
        public float Width { get; set; }

        /// <summary>
        /// Resample points
        /// </summary>
        public override void ResamplePoints()
        {
            Moves3D.Clear();
            string rtxt = RichTextStripper.StripRichTextFormat(Text);
            FontFamily fm = null;
            try
            {
                // The FontFamily constructor throws when the name cannot be found, and any failure
                // falls back to Calibri.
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
                // A lone dash, underscore, dot or tilde is laid out with a marker character so its
                // bounds work for alignment; the outline itself is then built from Text alone.
                layoutText = Text + "#";// just add a ch as mark
                isSpecialca = true;
            }
            string[] sl = Text.Split('\n');
            GraphicsPath g = new GraphicsPath();
            Path.Reset();
            StringFormat sf = new StringFormat();
            sf.Alignment = this.Align; // horizontal
            PointF np = new PointF();//new origin
            // The outline is laid out at the origin with horizontal alignment only; VAlign is
            // applied later through the anchor.
            g.AddString(layoutText, fm, (int)FontStyle, FontSize, new PointF(0, 0), sf);
            //aferr screated a regular graphics path, it is necessary move the path to yoou right origin
            PointF[] pl = g.PathPoints;
            // The anchor point is taken from the bounds of the laid-out glyphs, marker included,
            // not the layout box.
            RectangleF rangrRect = g.GetBounds();
            // The rebuilt outline replaces pl, but rangrRect keeps the bounds of the marked
            // layout. g now holds the Text-only path, whose PathTypes line up with pl.
            if (isSpecialca)
            {
                g.Reset();
                g.AddString(Text, fm, (int)FontStyle, FontSize, new PointF(0, 0), sf);
                pl = g.PathPoints;
            }
            // Horizontal anchor on the bounds: the left, middle or right edge. Bounds X 2 and
            // Width 40 with Center give 22.
            switch (Align)
            {
                case StringAlignment.Near:
                    np.X = rangrRect.X;
                    break;
                case StringAlignment.Center:
                    np.X = rangrRect.X + rangrRect.Width / 2;
                    break;
                case StringAlignment.Far:
                    np.X = rangrRect.X + rangrRect.Width;
                    break;
            }
            // VAlign 0, 1 and 2 take the top, middle or bottom of the bounds in GDI's downward Y.
            // Any other value leaves np.Y at 0.
            switch (VAlign)
            {
                case (int)0:
                    np.Y = rangrRect.Y;
                    break;
                case (int)1:
                    np.Y = rangrRect.Height / 2 + rangrRect.Y;
                    break;
                case (int)2:
                    np.Y = rangrRect.Height + rangrRect.Y;
                    break;
            }
            float scaleMetalnote = 1.4515399f;// how many times this note is bigger than metal note in graphis
            // Shifts each point by the anchor, scales it, flips Y so up is positive, and moves it
            // to Position. With np at (22,10), the point (32,4) lands at Position plus (14.515,
            // 8.709), and the anchor itself lands exactly on Position.
            for (int i = 0; i < pl.Length; i++)
            {
                pl[i].X = (float)((pl[i].X - np.X) * scaleMetalnote + Position.X); // move graphicsPath's orign to note's default position 
                pl[i].Y = (float)((-pl[i].Y + np.Y) * scaleMetalnote + Position.Y);// -Y,+Y
            }
            ///////////////////////////////////////////////////////////////////////////////////
            //Difference in postion, need to rotate it something.
            float rotx = (float)Position.X;
            float roty = (float)Position.Y;
            Matrix transform = new Matrix();
            // The matrix stays identity when Rotation is 0, so TransformPoints then leaves pl
            // unchanged.
            if (Rotation != 0)
                transform.RotateAt(Rotation, new PointF(rotx, roty), MatrixOrder.Append);
            transform.TransformPoints(pl);
            Path.Reset();
            // A string that yields no outline points ends here, with Path reset and empty.
            if (pl.Length == 0) return;
            // pl and g.PathTypes come from the same AddString call, so their lengths match as the
            // GraphicsPath constructor requires. The new path replaces the old object instead of
            // refilling it.
            Path = new GraphicsPath(pl, g.PathTypes);
            startPoint.FromPointF(Path.PathPoints[0]);
            endPoint.FromPointF(Path.PathPoints[Path.PointCount - 1]);
            UpdateRange();

        }
        public override bool SaveToDxfActionObject(string filename)
        {
            // A new document is made on each call, so the saved file holds only this note.
            netDxf.DxfDocument dDoc = new netDxf.DxfDocument();
            netDxf.Entities.MText tx = new netDxf.Entities.MText();
            tx.Value = this.RichText; //the text can have a markup language description of the text
            tx.Color = new netDxf.AciColor(this.LineColor);
            tx.IsVisible = this.Visible;
            // A null or empty Font leaves the style's default font family.
            if (this.Font != null && this.Font != "")
                tx.Style.FontFamilyName = this.Font;
            tx.Height = FontSize;
            tx.Position = new netDxf.Vector3((double)this.Position.X, (double)this.Position.Y, (double)this.Position.Z);
            tx.RectangleWidth = Width;
            tx.Rotation = this.Rotation;
            // Rows follow VAlign (0 top, 1 middle, 2 bottom) and columns follow Align; any Align
            // other than Near or Center is treated as right. Other VAlign values keep the entity's
            // default attachment point.
            switch (VAlign)
            {
                case (int)0:
                    if (Align == StringAlignment.Near)
                        tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.TopLeft;
                    else if (Align == StringAlignment.Center)
                        tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.TopCenter;
                    else tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.TopRight;
                    break;
                case (int)1:
                    if (Align == StringAlignment.Near)
                        tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.MiddleLeft;
                    else if (Align == StringAlignment.Center)
                        tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.MiddleCenter;
                    else tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.MiddleRight;
                    break;
                case (int)2:
                    if (Align == StringAlignment.Near)
                        tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.BottomLeft;
                    else if (Align == StringAlignment.Center)
                        tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.BottomCenter;
                    else tx.AttachmentPoint = netDxf.Entities.MTextAttachmentPoint.BottomRight;
                    break;
            }
            // Only exact Regular, Bold or Italic values are mapped. Combined flags such as Bold
            // with Italic, or Underline, match no case and keep the style's default.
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

            // Always true once Save returns; failures come back as exceptions.
            return true;
        }
    }


}
