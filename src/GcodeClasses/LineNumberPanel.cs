/*
 * Draws a column of line numbers. Each paint fills a dark background and writes PageLines
 * right-aligned numbers starting at StartLineNumber + 1, highlighting the row for
 * CurrentLineNumber. The panel holds no text of its own. Its position fields are public and do not
 * repaint when changed, so the caller must invalidate the panel after setting them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Repetrel.GcodeClasses
{
    public class LineNumberPanel:UserControl
    {
        Color LineNumberSelectBackColor=Color.FromArgb(192,64,0);
        Color LineNumberBackColor=Color.FromArgb(30,30,30);
        Color LineNumberSelectForeColor=Color.White;
        Color LineNumberForeColor=Color.FromArgb(118,255,255);

        /// <summary>
        /// Rows are drawn at multiples of this height; for example, row 3 starts at 3 × 14.95 =
        /// 44.85 px.
        /// </summary>
        public float LineHeight=14.95f;
        /// <summary>
        /// The constructor overwrites this default with a value computed from the panel height.
        /// </summary>
        public int PageLines=29;

        Font LineNumberFont = new Font("Arial", 8f);

        public int StartLineNumber = 0;
        /// <summary>
        /// Absolute zero-based index of the highlighted line, compared against StartLineNumber to
        /// find its visible row.
        /// </summary>
        public int CurrentLineNumber=0;   //current row index corresponding to the line No.

        private System.ComponentModel.IContainer components = null;

        public LineNumberPanel()
        {
            // All drawing happens in the Paint handler into an off-screen buffer, skipping the
            // separate background erase, which keeps frequent repaints from flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint| ControlStyles.OptimizedDoubleBuffer,true);
            InitializeComponent();
            // InitializeComponent sets the height to 432, so this gives floor(432 / 14.95) = 28
            // rows. The count is computed only here, so a resize does not change it.
            PageLines =(int)Math.Floor(this.Height / LineHeight);
        }

        private void LineNumberPanel_Paint(object sender, PaintEventArgs e)
        {
            //draw panel background;
            SolidBrush b0=new SolidBrush(LineNumberBackColor);
            SolidBrush b1 = new SolidBrush(LineNumberSelectBackColor);
            SolidBrush t1 = new SolidBrush(LineNumberSelectForeColor);

            e.Graphics.FillRectangle(b0,0,0,Width,Height);

            SolidBrush b = new SolidBrush(LineNumberForeColor);

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;

            float lineH = LineHeight;
            for (int line = 0; line < PageLines; line++)
            {
                // The text rectangle is 5 px narrower than the panel, so right-aligned numbers
                // keep a margin, while r1 spans the full width for the highlight bar.
                RectangleF r = new RectangleF(0, LineHeight * line, Width-5, lineH);
                RectangleF r1 = new RectangleF(0, LineHeight * line, Width, lineH);
                // The highlighted row is the current line's offset from the first visible line.
                // With StartLineNumber 100 and CurrentLineNumber 103, row 3 is highlighted and
                // shows 104. When the current line is off screen, no row matches.
                if (line == CurrentLineNumber-StartLineNumber)
                {
                    e.Graphics.FillRectangle(b1, r1);
                    // Adding 1 makes the displayed numbers one-based while the indices stay
                    // zero-based.
                    e.Graphics.DrawString((line+StartLineNumber+1).ToString(), LineNumberFont, t1, r,sf);
                }
                else
                {
                    e.Graphics.DrawString((line+StartLineNumber+1).ToString(), LineNumberFont, b, r,sf);
                }

            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "LineNumberPanel";
            this.Size = new Size(30, 432);
            this.ResumeLayout(false);
            this.Paint += new PaintEventHandler(this.LineNumberPanel_Paint);
        }
    }
}
