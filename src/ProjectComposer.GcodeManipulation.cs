/*
 * Rewrites, generates and inserts G-code text for the composer, and renders the selected bitmap
 * action object's region of interest into an image pane. The rewriting handlers take text from the
 * clipboard or the visible editor, shorten zero-padded codes, scale inch values to millimetres, or
 * turn CAM output into motion lines with optional E words, and then return the result through the
 * clipboard, RTBRawText or a paste into the editor. Quick-insert handlers build single commands
 * from menu choices, offsets or the current absolute position and pass them to
 * InsertGcodetoRTBEditor. The image path runs from many control events through takepictureROI,
 * which copies settings into the bitmap object and calls RotateMagnifyandCropImage to rotate,
 * shift and scale the working bitmap. It then optionally inverts and flips the image and keeps a
 * copy as the object's output bitmap. Shared state includes the clipboard, RTBRawText,
 * CurrentActionObject, lastNode, CapturedRoiImage, pts and ROIAdjustedX/Y.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using HyrelPrinterControls;
using Repetrel.GcodeClasses;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Utils;
using AForge.Imaging.Filters;
using FastColoredTextBoxNS;
using AForge.Imaging;
using Svg;
using System.IO;
using System.Linq;


namespace Repetrel
{
    public partial class ProjectComposer : UserControl
    {
        #region Gcode Manipulation Functions

        /// <summary>
        /// Runs the same convertNCtoGCode conversion as the pasteModifiedCNCCode and
        /// nCGCodeToZalnotraGcode menu handlers.
        /// </summary>
        private void convertTOZalnotraGcodeAndRefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            convertNCtoGCode();
        }

      

        /// <summary>
        /// Builds a test pattern and puts it in RTBRawText, replacing what was there; nothing is
        /// sent or saved. Each row starts with an M721 line that carries the dwell time as E and a
        /// P value that drops by 5 per row. The row then runs along one Y line from X0 to X50, with
        /// E1.0 segments of 1, 2, 4, 8, 16 and 14 mm separated by 1 mm moves without E.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            StringBuilder SB6 = new StringBuilder();
            // The preamble lifts to Z5, sets a G54 offset of X100 Y100, moves to X5 Y0, feeds to
            // X0 Y0 at F1500 and lowers to Z0.2; the G53 line written after the loop clears that
            // offset again.
            SB6.Append("G0 Z5.0;\n");
            SB6.Append("G54 X100 Y100; GO TO START POINT \n");
            SB6.Append("G0 X5 Y0; GO TO START POINT \n");
            SB6.Append("G1 F1500 X0 Y0; GO TO START POINT \n");
            SB6.Append("G1 Z.2;\n");
            
            int Pin = 0;
            float YHIGH = (float)NudBoardDimY.Value;
            float currY = 0;
            int DwellTime = (int)NUDDwellTime.Value;

            // Rows are 2 mm apart and stop before reaching YHIGH. With NudBoardDimY at 7, rows are
            // written at Y 0, 2, 4 and 6 with P values 0, -5, -10 and -15. A board height of 0 or
            // less writes no rows, only the preamble and the G53 line.
            while (currY < YHIGH)
            {
                SB6.Append("M721 S10000 T12"+" E"+ DwellTime.ToString() + " P" + Pin.ToString() + "\n");
 
                // The invariant culture keeps a dot as the decimal separator whatever the system
                // culture is.
                SB6.Append("G0 X0"+ " Y" + currY.ToString(CultureInfo.InvariantCulture) + "\n");

                SB6.Append("G1 X1.0 E1.0 \n");
                SB6.Append("G1 X2.0  \n");
                SB6.Append("G1 X4.0  E1.0\n");
                SB6.Append("G1 X5.0  \n");
                SB6.Append("G1 X9.0 E1.0 \n");
                SB6.Append("G1 X10.0  \n");
                SB6.Append("G1 X18.0 E1.0 \n");
                SB6.Append("G1 X19.0  \n");
                SB6.Append("G1 X35.0 E1.0 \n");
                SB6.Append("G1 X36.0  \n");
                SB6.Append("G1 X50.0 E1.0 \n");


                Pin-=5;
                currY += 2.0f;
            }
            SB6.Append("G53 ;turn off the offsets\n");

      
            
            RTBRawText.Text = SB6.ToString();

        }

      

        #endregion

        // HPGL STUFF*********************************


      

        // USed in the menu!!
        
        private void addHPGLFIleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closes the file-operations drop-down before the plot file is opened and added to the
            // tree view.
            TSBFileOperations.HideDropDown();
            openPlotandAdd2Treeview();
        }

        private void addHPGLFIleToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            // Fills the hovered item's drop-down with recent plot files from
            // RegMemory.PlotFileHistory under the "PLT" tag; the HYBMP and PCD handlers below do
            // the same with their own histories and tags.
            ToolStripMenuItem TSMI = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(TSMI, RegMemory.PlotFileHistory, "PLT");
        }

        /// ***************** BITMAP

        private void addHYBMPFIleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();
            openHyBMPandAdd2Treeview();
        }


        private void addHYBMPFIleToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            ToolStripMenuItem TSMI = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(TSMI, RegMemory.PictureFileHistory, "HYBMP");
        }

        /// ***************** PCD

        private void addPCDLFIleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TSBFileOperations.HideDropDown();
            openPCDandAdd2Treeview();
        }


        private void addPCDLFIleToolStripMenuItem_MouseOver(object sender, EventArgs e)
        {
            ToolStripMenuItem TSMI = (ToolStripMenuItem)sender;
            RegMemory.PopulateTSMIWithRecentFiles(TSMI, RegMemory.PCDFileHistory, "PCD");
        }

        private void treeViewActionObjects_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void pasteModifiedSImplyCamCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Line numbers are stripped and the codes are shortened, then the result replaces the
            // clipboard contents before the paste, so the converted text stays on the clipboard
            // afterwards.
            string clipString = Clipboard.GetText();

            StringBuilder SB10 = new StringBuilder();

            SB10.Append(stripOffLineNumbers(clipString));
            // StringBuilder.Replace swaps every occurrence anywhere in the text, comments
            // included, and only the zero-padded forms G00 to G04 are shortened; M codes such as
            // M03 are left as they are here.
            SB10.Replace("G00", "G0");
            SB10.Replace("G01", "G1");
            SB10.Replace("G02", "G2");
            SB10.Replace("G03", "G3");
            SB10.Replace("G04", "G4");

            Clipboard.SetText(SB10.ToString());
            getVisibleFCTB().Paste();
        }

        private void convertToMmAndPasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string Cliptext = Clipboard.GetText();
            // The clipboard text is split on '\n' only; each line has its number removed and is
            // scaled to millimetres, and the Trim then drops surrounding whitespace, including a
            // leftover '\r', before the line is rejoined with a bare '\n'.
            string[] GcodeLines = Cliptext.Split('\n');
            StringBuilder SB11 = new StringBuilder();
            string NewLine;
            foreach (string Line in GcodeLines)
            {
                //remove the line numbers
                NewLine = RemoveLineNumberFromString(Line);
                NewLine = convertToMmFromInch(NewLine);
                NewLine = NewLine.Trim();
                SB11.Append(NewLine + "\n");
            }

            // The code shortening runs once over the whole scaled text; the result then replaces
            // the clipboard and is pasted into the visible editor.
            SB11.Replace("G00", "G0");
            SB11.Replace("G01", "G1");
            SB11.Replace("G02", "G2");
            SB11.Replace("G03", "G3");
            SB11.Replace("G04", "G4");

            Clipboard.SetText(SB11.ToString());
            getVisibleFCTB().Paste();
        }

        public string convertToMmFromInch(string workString)
        {
            string workComment = "";

            // Only the first ';' splits the line; everything after it, later ';' characters
            // included, is kept unchanged as the comment.
            int commentpos = workString.IndexOf(';');
            if (commentpos >= 0)
            {
                workComment = workString.Substring(commentpos);
                workString = workString.Substring(0, commentpos);
            }
            string[] StringParts = workString.Split(' ');
            string OutWorkLine = "";

            // Only lines that begin with a G word are scaled; any other line is returned as it is,
            // with its comment put back.
            if (!workString.StartsWith("G")) return workString + workComment;
            float InchX = 0;
            foreach (string StringPart in StringParts)
            {
                // Runs of spaces give empty parts, which are skipped, so "G1  X2" is rebuilt with
                // single spaces.
                if (StringPart.Length < 1) continue;
                // Words are matched by their first character only and case-sensitively, so a
                // lowercase "x2" falls to the default branch and stays unscaled, as do F, E and
                // any other words.
                switch (StringPart[0])
                {
                    case 'G':
                        OutWorkLine = OutWorkLine + StringPart + " ";
                        break;
                    case 'X':
                        OutWorkLine = OutWorkLine + "X";
                        // Convert.ToSingle parses with the invariant culture and throws
                        // FormatException on a value that is not a number, such as a bare "X".
                        InchX = Convert.ToSingle(StringPart.Substring(1), CultureInfo.InvariantCulture);
                        OutWorkLine = OutWorkLine + ((25.4f * InchX)).ToString(CultureInfo.InvariantCulture) + " ";
                        break;
                    case 'Y':
                        OutWorkLine = OutWorkLine + "Y";
                        InchX = Convert.ToSingle(StringPart.Substring(1), CultureInfo.InvariantCulture);
                        OutWorkLine = OutWorkLine + ((25.4f * InchX)).ToString(CultureInfo.InvariantCulture) + " ";
                        break;
                    case 'Z':
                        OutWorkLine = OutWorkLine + "Z";
                        InchX = Convert.ToSingle(StringPart.Substring(1), CultureInfo.InvariantCulture);
                        OutWorkLine = OutWorkLine + ((25.4f * InchX)).ToString(CultureInfo.InvariantCulture) + " ";
                        break;
                    case 'I':
                        OutWorkLine = OutWorkLine + "I";
                        InchX = Convert.ToSingle(StringPart.Substring(1), CultureInfo.InvariantCulture);
                        OutWorkLine = OutWorkLine + ((25.4f * InchX)).ToString(CultureInfo.InvariantCulture) + " ";
                        break;
                    case 'J':
                        OutWorkLine = OutWorkLine + "J";
                        InchX = Convert.ToSingle(StringPart.Substring(1), CultureInfo.InvariantCulture);
                        OutWorkLine = OutWorkLine + ((25.4f * InchX)).ToString(CultureInfo.InvariantCulture) + " ";
                        break;
                    default:
                        OutWorkLine = OutWorkLine + StringPart + " ";
                        break;
                }
            }

            return OutWorkLine + workComment;
        }

        private void FCTBGCODEEditor_ToolTipNeeded(object sender, FastColoredTextBoxNS.ToolTipNeededEventArgs e)
        {
            // With a hovered word, it becomes the tooltip title and is quoted in a fixed sentence;
            // with no word under the pointer, the event arguments are left as they were.
            if (!string.IsNullOrEmpty(e.HoveredWord))
            {
                e.ToolTipTitle = e.HoveredWord;
                e.ToolTipText = "This is tooltip for '" + e.HoveredWord + "'";
            }
        }

        private void button13_Click_1(object sender, EventArgs e)
        {
            if (CurrentActionObject == null) return;


            
            if (CurrentActionObject.actionType != ActionType.BitMap) return;

            BitmapActionObject BMAO = (BitmapActionObject)CurrentActionObject;
        }
        /// <summary>
        /// Copies the pitch and target-size settings into the current bitmap action object and
        /// rebuilds its border moves. It then renders the panned, scaled and rotated region of the
        /// object's working bitmap into outputPictureBox and stores a copy as OutPutBitMap. It
        /// returns without drawing when nothing is selected or the selection is not a bitmap
        /// object. It also returns without drawing when the object has no working bitmap, but by
        /// then the settings and border moves have already been updated.
        /// </summary>
        public void takepictureROI(ImagePane outputPictureBox)
        {
            if (CurrentActionObject == null) return;



            if (CurrentActionObject.actionType != ActionType.BitMap) return;

            BitmapActionObject BMAO = (BitmapActionObject)CurrentActionObject;

            BMAO.PixelPitchXinMM = (float)NUDDotPitchX.Value;
            BMAO.PixelPitchYinMM = (float)NUDDotPitchY.Value;
            BMAO.OutputPixelWidth = (float)NUDTargetWidthInPixels.Value;
            BMAO.OutputPixelHeight = (float)NUDTargetHeightInPixels.Value;
            BMAO.GenerateBorderMoves();
  


            // The action object's scaleX and scaleY serve as the magnification for both the region
            // size and the final transform.
            float TodisplayIMagerotateAndMagnificationX = CurrentActionObject.scaleX;
            float TodisplayIMagerotateAndMagnificationY = CurrentActionObject.scaleY;
            // takes the ROI of the working bitmap and puts it in the form size of the picturebox
            if (BMAO.workingBitMap == null) return;
           

            int X = hScrollBarCapturePan.Value;
            int Y = vScrollBarCaptureTilt.Value;
            // Drawing starts from a clone, so neither the Canny step nor the Dispose after drawing
            // touches workingBitMap itself; with Canny on, the clone is disposed and replaced by
            // the filtered image.
            System.Drawing.Image ToDisplayImage = (System.Drawing.Image)BMAO.workingBitMap.Clone();
            if (CBApplyCannyToImage.Checked)
            {
                ToDisplayImage.Dispose();
                ToDisplayImage = BMAO.CannyConversion(BMAO.workingBitMap);

            }



            float constrainingFactorXinPixels = 0;
            float constrainingFactorYInPixels = 0;
            // The region is the picture box size times the magnification, and the rotation centre
            // is the region's midpoint offset by the pan and tilt scroll bars. For a 640 by 480
            // box at scale 0.5 with pan 100 and tilt 40, the region is 320 by 240 and the centre
            // is at (260, 160).
            float ROIwidth = outputPictureBox.Width * TodisplayIMagerotateAndMagnificationX;
            float ROIheight = outputPictureBox.Height * TodisplayIMagerotateAndMagnificationY;





            // The pan and tilt are also kept in the class fields ROIAdjustedX and ROIAdjustedY.
            ROIAdjustedX = X;
            ROIAdjustedY = Y;



            constrainingFactorXinPixels = ROIAdjustedX;
            constrainingFactorYInPixels = ROIAdjustedY;



            float PrimaryFinalLocationOfScaledROIX = constrainingFactorXinPixels + ROIwidth / 2.0f;
            float PrimaryFinalLocationOfScaledROIY = constrainingFactorYInPixels + ROIheight / 2.0f;



            Point FinalLocationOfScaledROI = new Point((int)PrimaryFinalLocationOfScaledROIX, (int)PrimaryFinalLocationOfScaledROIY);
            Point UL = new Point((int)constrainingFactorXinPixels, (int)constrainingFactorYInPixels);

            // The rotation angle is taken from panelOffset.XROTATE.
            float RotationAngle = panelOffset.XROTATE;

            // RotateMagnifyandCropImage gives the box a new bitmap to draw on, so the source image
            // can be disposed right after the call.
            RotateMagnifyandCropImage(ToDisplayImage, outputPictureBox, RotationAngle, FinalLocationOfScaledROI, TodisplayIMagerotateAndMagnificationX, TodisplayIMagerotateAndMagnificationY, UL);
            ToDisplayImage.Dispose();

            if (checkBoxInvertLabelImage.Checked)
            {
                // GDI+ multiplies each pixel, as a row vector, by this matrix, and the last row
                // adds a constant. As a result R, G and B each become 1 minus themselves while
                // alpha is kept, so a channel at 0.2 comes out at 0.8.
                ColorMatrix cm = new ColorMatrix(new float[][]
                {
        new float[]{-1,0,0,0,0},
        new float[]{0,-1,0,0,0},
        new float[]{0,0,-1,0,0},
        new float[]{0,0,0,1,0},
        new float[]{1,1,1,0,1}});

                Bitmap bmp = new Bitmap(outputPictureBox.Image.Width, outputPictureBox.Image.Height);
                Graphics g = Graphics.FromImage(bmp);

                ImageAttributes ia = new ImageAttributes();

                ia.SetColorMatrix(cm);
                g.DrawImage(outputPictureBox.Image, new Rectangle(0, 0, outputPictureBox.Image.Width, outputPictureBox.Image.Height),
                                   0, 0, outputPictureBox.Image.Width, outputPictureBox.Image.Height, GraphicsUnit.Pixel, ia);

                g.Dispose();

                // The inverted bitmap is put into the box before the old image is disposed, so the
                // box never holds a disposed image.
                System.Drawing.Image uninverted = outputPictureBox.Image;
                outputPictureBox.Image = bmp;
                uninverted.Dispose();

            }

            // potential conversions of output in collusion with the set nozzle direction
            // this permits them to use the nozzle to set physical directions and then reset them here

            if (comboBoxFlipXY.SelectedIndex >= 0) // no selection made otherwise
            {
                switch (comboBoxFlipXY.SelectedIndex)
                {
                    case 0: // default nothing happens
                        break;
                    case 1: // 180 degree rotation
                        outputPictureBox.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 2: // mirror flip x
                        outputPictureBox.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                        break;
                    case 3:  // 180 degrees + x -flip
                        outputPictureBox.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
                        break;
                    default:
                        break;
                }
            }

            // The stored output is a clone, so later redraws that replace and dispose the box
            // image leave OutPutBitMap intact; RequestRedraw3D is raised only when a handler is
            // attached.
            BMAO.OutPutBitMap = (Bitmap)outputPictureBox.Image.Clone();
            outputPictureBox.Refresh();
            RequestRedraw3D?.Invoke();
        }
        // will rotate the magnify then crop based on ROI



        void RotateMagnifyandCropImage(System.Drawing.Image InputImage, ImagePane OutputPictureBox, float RotateAngle, Point RotateCenter, float MagnificationX, float MagnificationY, Point ROIOffset)
        {

            // resets the picturebox image to blank





            System.Drawing.Image CompleteImage = new Bitmap((int)NUDTargetWidthInPixels.Value, (int)NUDTargetHeightInPixels.Value);

            // The box gets a fresh bitmap sized by NUDTargetWidthInPixels and
            // NUDTargetHeightInPixels, so anything drawn outside that size is cropped.
            // CapturedRoiImage is recreated at a fixed 640 by 120 and receives the same drawing.
            // Each previous image is disposed only after it has been replaced.
            CapturedRoiImage?.Dispose();
            CapturedRoiImage = new Bitmap(640, 120);



            float direction = -1.0f; // turn off the reverse logic to match up with perspective of the nozzle



            System.Drawing.Image previousImage = OutputPictureBox.Image;
            OutputPictureBox.Image = CompleteImage;
            previousImage?.Dispose();



            Graphics G = Graphics.FromImage(OutputPictureBox.Image);
            Graphics G2 = Graphics.FromImage(CapturedRoiImage);
            //Perform movement: Rotate and scale
            Matrix m = new Matrix();

            // Because each step is appended, the transform first rotates about RotateCenter, then
            // shifts by the negated ROIOffset so the region's upper-left corner moves to the
            // origin, then scales. Ignoring rotation, with ROIOffset (100, 50) and magnification
            // 2, source pixel (110, 50) moves to (10, 0) and then to (20, 0).
            m.RotateAt(RotateAngle, RotateCenter, MatrixOrder.Append);
            m.Translate(direction * ROIOffset.X, direction * ROIOffset.Y, MatrixOrder.Append);
            m.Scale(MagnificationX, MagnificationY, MatrixOrder.Append);

            //Apply transform
            GraphicsPath graphicsPath = new GraphicsPath();  //Create graphics path


            // The three corners are the image's upper-left, upper-right and lower-left, the order
            // Graphics.DrawImage expects for a parallelogram destination, so transforming these
            // three points is enough to draw the whole image rotated, shifted and scaled.
            graphicsPath.AddPolygon(new Point[] {   //Add points for path
                    new Point(0, 0),
                    new Point(InputImage.Width, 0),
                    new Point(0, InputImage.Height)});

            graphicsPath.Transform(m);                       //Transform path using matrix.
            // The transformed corners are also kept in the class field pts.
            pts = graphicsPath.PathPoints;               //Get transformed path points back


            G.DrawImage(InputImage, pts);      //Draw on gfx
            // this image captures the zoomed viewport for the saving of the captured image
            G2.DrawImage(InputImage, pts);
            G2.Dispose();


            graphicsPath.Dispose();//Clean up resources
            G.Dispose();

            OutputPictureBox.Refresh();


        }
        private void hScrollBarCapturePan_Scroll(object sender, ScrollEventArgs e)
        {
            // This handler, like the zoom, height, trackBar5 and flip handlers below, redraws the
            // region into BitMapRenderBox through takepictureROI.
            takepictureROI(BitMapRenderBox);
        }

        private void NUDTargetHeightInPixels_ValueChanged(object sender, EventArgs e)
        {
            takepictureROI(BitMapRenderBox);
        }

        private void TrackBarCaptureZoom_Scroll(object sender, EventArgs e)
        {
            takepictureROI(BitMapRenderBox);
        }

        private void trackBar5_Scroll(object sender, EventArgs e)
        {
            takepictureROI(BitMapRenderBox);
        }

        private void comboBoxFlipXY_SelectedIndexChanged(object sender, EventArgs e)
        {
            takepictureROI(BitMapRenderBox);
        }

        // allows you to invert the color of the image for engraving
        private void checkBoxInvertLabelImage_CheckedChanged(object sender, EventArgs e)
        {
            updateCurrentBitMapActionObject();
        }

        // NUDTargetWidthInPixels_ValueChanged
        private void NUDTargetWidthInPixels_ValueChanged(object sender, EventArgs e)
        {
            updateCurrentBitMapActionObject();

        }


        //updateCurrentBitMapActionObject
        public void updateCurrentBitMapActionObject()
        {
            // Only redraws into BitMapRenderBox; the control values are copied into the bitmap
            // object inside takepictureROI, so the pitch, width and invert handlers need no other
            // step.
            takepictureROI(BitMapRenderBox);
        }

        private void NUDDotPitchX_Click(object sender, EventArgs e)
        {
            updateCurrentBitMapActionObject();
        }

        private void NUDDotPitchY_Click(object sender, EventArgs e)
        {
            updateCurrentBitMapActionObject();
        }

        private void NUDPWMFrequency_Click(object sender, EventArgs e)
        {
            updateCurrentBitMapActionObject();
        }

        private void treeViewActionObjects_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Pressing Delete clears and hides the visible editor when there is one, clears
            // RTBRawText and removes the selected node, then refreshes the print buttons, the
            // used-head status and the 3D view. The node is deleted even when no editor is
            // visible.
            if (e.KeyCode == Keys.Delete)
            {
                GcodeEditor FCTBFuel = getVisibleFCTB();
                if (FCTBFuel != null)
                {
                    FCTBFuel.Clear();
                    FCTBFuel.Visible = false;
                }


                RTBRawText.Clear();
                deleteNode(treeViewActionObjects.SelectedNode);
                ConfigureEnableEzPrintButtons();

                UpdateUsedHeadStatus();

                RequestRedraw3D?.Invoke();

                // A full collection followed by a wait for pending finalizers makes the removed
                // objects' finalizable resources get released before the handler returns.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }


        }


        private void cbHeadIndexPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectIndex;
            selectIndex = cmbHeadIndexPosition.SelectedIndex;
            if (selectIndex < 0) return; // depersonfied callback
            // The chosen index is mirrored into NudHeadIndex and written as ToolPosition on every
            // selected node that carries an action object; nodes without one are skipped.
            NudHeadIndex.Value = (decimal)selectIndex;

            // update the currently selected objects with the new tool head index
            foreach (ActionObjectTreeNode aoNode in treeViewActionObjects.SelectedNodes)
            {
                if (aoNode.ACTIONOBJECT != null)
                {
                    aoNode.ACTIONOBJECT.ToolPosition = selectIndex;
                }
            }

        }
        // translate tool location index to tool address number

        public int GetHeadAddress(int ToolLocationIndex)
        {


            // Fixed table from tool location index to address: indexes 0 to 4 give 11 to 15, 5 to
            // 9 give 21 to 25, and then 10 gives 16, 11 gives 41, 12 gives 26, 13 gives 91 and 14
            // gives 92. Any other index, negative ones included, gives 11, the same as index 0.
            switch (ToolLocationIndex)
            {
                case 0:
                    return 11;

                case 1:
                    return 12;

                case 2:
                    return 13;

                case 3:
                    return 14;

                case 4:
                    return 15;

                case 5:
                    return 21;

                case 6:
                    return 22;

                case 7:
                    return 23;

                case 8:
                    return 24;

                case 9:
                    return 25;

                case 10:
                    return 16;
                case 11:
                    return 41;
                case 12:
                    return 26;
                case 13:
                    return 91;
                case 14:
                    return 92;
                default:
                    return 11;

            }
        }

      
        private void numericUpDown37_ValueChanged(object sender, EventArgs e)
        {
            // A change of this value only requests a 3D redraw.
            RequestRedraw3D?.Invoke();

        }
      

        private void pasteModifiedCNCCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            convertNCtoGCode();
        }

        private void selectedTexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            getVisibleFCTB().DeSelect();
        }

        private void allTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            getVisibleFCTB().DeSelect();
        }

        private void flatcamGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Falls back to the stored FCTBGCODEEditor when no editor is visible, and whichever
            // editor is used is kept in that field.
            FCTBGCODEEditor = getVisibleFCTB() ?? FCTBGCODEEditor;
            FCTBGCODEEditor.ReplaceAll("G00", "G0", true);
            // Every G01 gains an E.1 word, so linear moves carry an extrusion value; the other
            // replacements only shorten zero-padded G and M codes.
            FCTBGCODEEditor.ReplaceAll("G01", "G1 E.1", true);
            FCTBGCODEEditor.ReplaceAll("G02", "G2", true);
            FCTBGCODEEditor.ReplaceAll("G03", "G3", true);
            FCTBGCODEEditor.ReplaceAll("G04", "G4", true);
            FCTBGCODEEditor.ReplaceAll("M03", "M3", true);
            FCTBGCODEEditor.ReplaceAll("M05", "M5", true);
            // Only G-code action objects are written back. For "jobs\board.gcode", the text is
            // saved to "jobs\board.Repetrel.Gcode", overwriting any file already there, and the
            // object is pointed at that file and reloads it. A file name containing TOP in any
            // case colours the object red.
            if (WORKINGACTIONOBJECT.actionType == ActionType.Gcode)
            {
                string FileNamePart = Path.GetFileNameWithoutExtension(WORKINGACTIONOBJECT.fullFileName);
                string DirName = Path.GetDirectoryName(WORKINGACTIONOBJECT.fullFileName);
                string newFileName = DirName + "\\" + FileNamePart;
                newFileName = newFileName + ".Repetrel.Gcode";
                StreamWriter sw = new StreamWriter(newFileName);
                sw.Write(FCTBGCODEEditor.Text);
                sw.Close();
                WORKINGACTIONOBJECT.fullFileName = newFileName;
                //refresh the hard drive images
                ((GcodeActionObject)WORKINGACTIONOBJECT).LoadFile(WORKINGACTIONOBJECT.fullFileName, false);
             RequestControlStatusChange?.Invoke();
                if (FileNamePart.ToUpper().Contains("TOP")) WORKINGACTIONOBJECT.COLOR = System.Drawing.Color.Red;
            }

            RequestRedraw3D?.Invoke();



        }

      

        private void simplyCamGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessSimplyCamStringandPasteToRawTextBox(Clipboard.GetText(TextDataFormat.Text));
        }

        public void ProcessSimplyCamStringandPasteToRawTextBox(string SimplyCamGcode)
        {

            // The conversion already writes the clipboard and RTBRawText; this method clears
            // RTBRawText and sets both again with the same text. When no head type is selected it
            // only warns, and the converted text stays in place.
            string workString = ProcessSimplyCamGcode(SimplyCamGcode);


            RTBRawText.Clear();
            Clipboard.SetText(workString);
            RTBRawText.Text = workString;


            #region checkHead

            if (cmbHeadType.SelectedIndex < 0)
            {
                MessageBox.Show("No Tool type selected, please go to prams and select head type");
            }



            #endregion
        }

        public string ProcessSimplyCamGcode(String SimplyCamGcode)
        {
            // Converts CAM output line by line. Line numbers are stripped, '%' lines are dropped,
            // '(' comments become ';' comments, zero-padded G and M codes are shortened, and bare
            // coordinate lines get the last motion command in front. The result goes to the
            // clipboard and RTBRawText and is returned.
            string ClipString = stripOffLineNumbers(SimplyCamGcode);



            StringBuilder SB3 = new StringBuilder();

            string injectText = "";
            // A laser head needs an E word on each cutting move, so " E1.0" is appended to G1, G2,
            // G3 lines and to the bare-coordinate lines that follow them. Every other head type
            // gets nothing extra.
            if (cmbHeadType.SelectedItem != null && cmbHeadType.SelectedItem.ToString().ToUpper().Contains("LASER")) injectText = " E1.0";

            // Splitting on '\n' leaves a '\r' on each line, which the Trim below removes;
            // AppendLine then ends every output line with Environment.NewLine.
            string[] GcodeLines = ClipString.Split('\n');
            // lastCommand starts as G0, so coordinate lines before any motion code count as rapid
            // moves and get no E word; its value carries a trailing space so it can go straight in
            // front of a coordinate line.
            string lastCommand = "G0";

            SB3.Clear();

            foreach (string Line in GcodeLines)
            {



                string workLine = Line;
                workLine = workLine.Trim();
                // Lines starting with '%' are dropped entirely.
                if (workLine.StartsWith("%"))
                {
                    continue;
                }

                if (workLine.StartsWith("("))
                {
                    // its not Gcode and its a comment

                    SB3.AppendLine(";" + workLine);

                }
                else if (workLine.StartsWith(";"))
                {
                    // its not Gcode and its a comment

                    SB3.AppendLine(workLine);

                    continue;


                }
                else if (workLine.StartsWith("T"))
                {
                    // its not Gcode and its a command
                    // it emit them because the head could be a laser, plotter, vacuum etc.. 
                    SB3.AppendLine(workLine);
                    continue;

                }
                // process GO,G1 REplace (ALLOWED GCODES:   G4 DWELL, G0 RAPID, G1 Linear)

                else if (workLine.StartsWith("G00"))
                {
                    // process as G0
                    lastCommand = "G0 ";
                    // Replace works on the whole line, so any later "G00" on the same line is
                    // shortened as well.
                    SB3.AppendLine(workLine.Replace("G00", "G0"));



                }
                else if (workLine.StartsWith("G01"))
                {
                    // process as G1

                    lastCommand = "G1 ";

                    // With a laser head, "G01 X1 Y2" becomes "G1 X1 Y2 E1.0" and a following bare
                    // "X3 Y4" becomes "G1 X3 Y4 E1.0"; with any other head neither line gets an E
                    // word.
                    SB3.AppendLine(workLine.Replace("G01", "G1") + injectText);
                }


                else if (workLine.StartsWith("G02"))
                {
                    // process as G2

                    lastCommand = "G2 ";

                    SB3.AppendLine(workLine.Replace("G02", "G2") + injectText);
                }
                else if (workLine.StartsWith("G03"))
                {
                    // process as G3

                    lastCommand = "G3 ";

                    SB3.AppendLine(workLine.Replace("G03", "G3") + injectText);
                }

                else if ((workLine.StartsWith("X") || workLine.StartsWith("Y") || workLine.StartsWith("Z")))
                {

                    // Only G00 to G03 update lastCommand, so a line already written as G0 or G1
                    // goes to the final branch and leaves lastCommand as it was. A G0 prefix never
                    // gets injectText.
                    SB3.AppendLine(lastCommand + workLine + (lastCommand.StartsWith("G0") ? "" : injectText));
                }

                else if (workLine.StartsWith("G04"))
                {
                    // G04 is tested after the coordinate branch without conflict, because that
                    // branch only takes lines that start with X, Y or Z.
                    SB3.AppendLine(workLine.Replace("G04", "G4"));
                }

                else if (workLine.StartsWith("M03"))
                {
                    // M03 and M05 are tested before the general M branch so they get shortened;
                    // any other M line is copied unchanged.
                    SB3.AppendLine(workLine.Replace("M03", "M3"));


                }

                else if (workLine.StartsWith("M05"))
                {

                    SB3.AppendLine(workLine.Replace("M05", "M5"));

                }
                else if (workLine.StartsWith("M"))
                {
                    // its not Gcode and its a command

                    SB3.AppendLine(workLine);

                    continue;



                }



                else
                {
                    // Anything else, including empty lines and lines already in short form such as
                    // "G0 X5", is copied as trimmed.
                    SB3.AppendLine(workLine);
                }




            }

            Clipboard.SetText(SB3.ToString());
           
            RTBRawText.Text = SB3.ToString();
            return RTBRawText.Text;
        }
      

        private void nCGCodeToZalnotraGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            convertNCtoGCode();
        }
        public void insertPictureGcode(string PictureFileName)
        {
            // Inserts M792 with a ";PIC" comment naming the file; insertVideoGcode does the same
            // with ";VID".
            InsertGcodetoRTBEditor("M792 ;PIC " + PictureFileName);
        }
        public void insertVideoGcode(string VideoFileName)
        {
            // this inserts the following gcode into the RTB editor. M792 ;VID $media_id

            InsertGcodetoRTBEditor("M792 ;VID " + VideoFileName);
        }
        public void InsertMediaCode(string MediaFileName)
        {
            // The extension is upper-cased before matching, so "photo.jpg" gives "M792 ;PIC
            // photo.jpg" with the name as passed. An extension in neither list inserts nothing.
            string FileExt = Path.GetExtension(MediaFileName).ToUpper();

            switch (FileExt)
            {
                case ".JPG":
                case ".JPEG":
                case ".PNG":
                case ".BMP":
                case ".TIF":
                case ".TIFF":
                    InsertGcodetoRTBEditor("M792 ;PIC " + MediaFileName);
                    break;
                case ".MPEG":
                case ".MP4":
                case ".MOV":
                    InsertGcodetoRTBEditor("M792 ;VID " + MediaFileName);
                    break;
                default:
                    return;

            }


        }

        private void toolStripMenuItem76_Click(object sender, EventArgs e)
        {


            /////////////  IMAGES
            OpenFileDialog OFD = new OpenFileDialog();
            OFD.RestoreDirectory = true;
            // The dialog offers image files and MP4/MOV files; the chosen full path goes to
            // InsertMediaCode, and cancelling inserts nothing.
            OFD.Filter = "All Graphics Types|*.bmp;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All Movie Types|*.Mp4;*.mp4;*.MOV;*.mov;";
            if (OFD.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            string FileName = OFD.FileName;

            InsertMediaCode(FileName);

        }
        #region QuickSetHeadTemp

        private void TSMIQuickSetHeadTempTo180c_Click(object sender, EventArgs e)
        {
            // Each quick-set item inserts a single M104 line whose S value is the temperature
            // named by the item; the fan items below do the same with M106 and their own S values.
            InsertGcodetoRTBEditor("M104 S180;set head temp");

        }

        private void TSMIQuickSetHeadTempTo190c_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S190;set head temp");

        }

        private void TSMIQuickSetHeadTempTo200c_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S200;set head temp");

        }

        private void TSMIQuickSetHeadTempTo210c_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S210;set head temp");

        }

        private void TSMIQuickSetHeadTempTo230c_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S230;set head temp");

        }

        private void TSMIQuickSetHeadTempTo220c_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S220;set head temp");

        }
        private void TSMIQuickSetHeadTempTo240c_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M104 S240;set head temp");

        }
        #endregion
        #region FanControl
        private void TSMISetFanOFF_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S0;turn off fan");

        }
        private void TSMISetFanTo25_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S25;turn on fan");

        }
        private void TSMISetFanTo35_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S35;turn on fan");

        }
        private void TSMISetFanTo50_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S50;turn on fan");

        }
        private void TSMISetFanTo65_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S65;turn on fan");

        }
        private void TSMISetFanTo75_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S75;turn on fan");

        }
        private void TSMISetFanTo100_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M106 S100;turn on fan");

        }

        #endregion
        private void insertG54CodeFromCurrentOffsetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes the panel's X and Y offsets into a G54 line, then zeroes the panel offsets
            // and re-analyses the G-code, so the offset ends up in the code rather than on the
            // panel.
            float X = (float)panelOffset.XOFFSET;
            float Y = (float)panelOffset.YOFFSET;
            InsertGcodetoRTBEditor("G54 X" + X.ToString(CultureInfo.InvariantCulture) + " Y" + Y.ToString(CultureInfo.InvariantCulture) + ";use G54 to apply offset to where Gcode is executed");

            panelOffset.XOFFSET = 0;
            panelOffset.YOFFSET = 0;
            ReAnalyzeGcode();

        }

        private void insertG1MoveFromCurrentAbsoluteLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The G1, G0 and G83 items each write the current absolute X and Y with the invariant
            // culture, so the decimal separator is a dot; the G1 and G0 lines carry the same G54
            // comment text.
            InsertGcodetoRTBEditor("G1 X" + CurrentXAbsolutePosition.ToString(CultureInfo.InvariantCulture) + " Y" + CurrentYAbsolutePosition.ToString(CultureInfo.InvariantCulture) + ";use G54 to apply offset to where Gcode is executed");

        }

        private void insertG0MoveFromAbsoluteLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("G0 X" + CurrentXAbsolutePosition.ToString(CultureInfo.InvariantCulture) + " Y" + CurrentYAbsolutePosition.ToString(CultureInfo.InvariantCulture) + ";use G54 to apply offset to where Gcode is executed");

        }

        private void insertG83CodeFromAbsoluteLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("G83 X" + CurrentXAbsolutePosition.ToString(CultureInfo.InvariantCulture) + " Y" + CurrentYAbsolutePosition.ToString(CultureInfo.InvariantCulture) + ";Drill another Hole");

        }

        private void TSMIGrabToolHeadOffset1_Click(object sender, EventArgs e)
        {
            // Each of these items writes M660 with its own H number from 1 to 5 and the current
            // absolute Z.
            InsertGcodetoRTBEditor("M660 H1 Z" + CurrentZAbsolutePosition.ToString(CultureInfo.InvariantCulture));

        }

        private void TSMIGrabToolHeadOffset2_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M660 H2 Z" + CurrentZAbsolutePosition.ToString(CultureInfo.InvariantCulture));

        }

        private void TSMIGrabToolHeadOffset3_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M660 H3 Z" + CurrentZAbsolutePosition.ToString(CultureInfo.InvariantCulture));

        }

        private void TSMIGrabToolHeadOffset4_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M660 H4 Z" + CurrentZAbsolutePosition.ToString(CultureInfo.InvariantCulture));

        }

        private void TSMIGrabToolHeadOffset5_Click(object sender, EventArgs e)
        {
            InsertGcodetoRTBEditor("M660 H5 Z" + CurrentZAbsolutePosition.ToString(CultureInfo.InvariantCulture));

        }

        private void button13_Click_2(object sender, EventArgs e)
        {
            // Builds one G83 line per entry in listBoxDrillCenters by putting the shared cycle
            // words in front of the entry's text. With clearance 2, depth -1.6 and feed 300, an
            // entry "X10 Y20" gives "G83 I2 Z-1.6 F300 P", then the Z-step value, then " X10 Y20".
            ActionObjectTreeNode PARENTACTIONOBJECTNODE = (ActionObjectTreeNode)lastNode.Parent;

            float UpClearance = (float)NudZUpClear.Value;
            float ZDrillsDepth = (float)NudZDown.Value;
            float feedRate = (float)NudFeedRate.Value;



            string GCodeText = "G83 I" + UpClearance.ToString(CultureInfo.InvariantCulture) + " Z" + ZDrillsDepth.ToString(CultureInfo.InvariantCulture) + " F" + feedRate.ToString(CultureInfo.InvariantCulture) + " P" + NudZStep.Value.ToString(CultureInfo.InvariantCulture) + " ";
            string debugtext = "//Drill holes from DXF hole " + textBoxToolDiameter.Text + "\n";
            foreach (string DrillLocation in listBoxDrillCenters.Items)
            {
                debugtext += GCodeText + DrillLocation + "\n";
            }

            // The text goes on the clipboard before the parent is checked, so it stays there even
            // when it is not pasted; it is pasted only into the editor of a parent node of DXF
            // type.
            Clipboard.SetDataObject(debugtext);

            if (PARENTACTIONOBJECTNODE == null) return;
            if (PARENTACTIONOBJECTNODE.TREENODETYPE != TreeNodeType.DXF) return;
            PARENTACTIONOBJECTNODE.ACTIONOBJECT.GcodeEditor.Paste();
        }

        /// <summary>
        /// Returns the input with every double quote removed, so "\"12\" mm" gives "12 mm"; an
        /// empty input gives an empty string.
        /// </summary>
        public string getfirstValueFromQuotes(string workstring)
        {
            string newString = "";

            string ProcessString = workstring;
            for (int i = 0; i < ProcessString.Length; i++)
            {
                char c = ProcessString[i];
                if (c == '\"') continue;
                newString += c;

            }
            return newString;

        }
        /// <summary>
        /// Returns the text between the first double quote and the next one, so "d=\"3.2\" mm"
        /// gives "3.2". Input without a quote gives an empty string, and input with only one quote
        /// gives everything after it.
        /// </summary>
        public string getValueFromQuotes(string workstring)
        {
            string newString = "";
            string[] tempArray = workstring.Split('"');
            if (tempArray.Length > 1)
                newString = tempArray[1];
            return newString;
        }
        private void TSMIToolDiameterClick(object sender, EventArgs e)
        {

            // The menu text is an inch fraction, and the diameter becomes that fraction times 25.4
            // mm, so "3/16" gives 0.1875 × 25.4 = 4.7625. Text that is not in the list leaves
            // NudDiameter unchanged.
            ToolStripMenuItem TSMI = (ToolStripMenuItem)sender;
            string MenuItemText = TSMI.Text;
            switch (MenuItemText)
            {
                case "1/16":
                    NudDiameter.Value = 1.5875M;
                    break;
                case "1/8":
                    NudDiameter.Value = 3.175M;
                    break;
                case "3/16":
                    NudDiameter.Value = 4.7625M;
                    break;
                case "1/4":
                    NudDiameter.Value = 6.35M;
                    break;
                case "5/16":
                    NudDiameter.Value = 7.9375M;
                    break;
                case "3/8":
                    NudDiameter.Value = 9.525M;
                    break;
                case "7/16":
                    NudDiameter.Value = 11.1125M;
                    break;
                case "1/2":
                    NudDiameter.Value = 12.7M;
                    break;
                case "5/8":
                    NudDiameter.Value = 15.875M;
                    break;
                case "3/4":
                    NudDiameter.Value = 19.05M;
                    break;
                case "7/8":
                    NudDiameter.Value = 22.225M;
                    break;
                case "1":
                    NudDiameter.Value = 25.4M;
                    break;
            }
        }


        private void saveToFileToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Saves the visible editor's text to the selected node's file. Both lastNode and its
            // action object must exist; otherwise a message is shown and nothing is written.
            if (lastNode == null)
            {
                MessageBox.Show("original Gcode Object is missing, please reload");
                return;
            }

            if (lastNode.ACTIONOBJECT == null)
            {
                MessageBox.Show("original Gcode Object is missing, please reload");
                return;
            }
            string sourceFile = lastNode.ACTIONOBJECT.FULLFILENAME;
            string targetFile = sourceFile;
            // When the node's file is not on disk, a save dialog asks for the target and opens in
            // the last directory used for G-code if that directory exists; cancelling writes
            // nothing.
            if (!File.Exists(targetFile))
            {
                SaveFileDialog SFD = new SaveFileDialog();
                SFD.FileName = sourceFile;
                string LastDirectory = RegMemory.GetLastdirectoryUsed("GCODE");
                if (Directory.Exists(LastDirectory))
                    SFD.InitialDirectory = LastDirectory;
                SFD.Filter = "text files (*.gcode)|*.gcode|All files (*.*)|*.*";



                if (SFD.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    SFD.Dispose();
                    return;
                }

                targetFile = SFD.FileName;
                SFD.Dispose();
            }


            // this is the part that handles the replace of the .NC part of the file to accomodate lookup tables in caching for regeneration

            if (targetFile.ToUpper().EndsWith(".NC.GCODE"))
            {
                //Backup the current file if its necessary
                getVisibleFCTB().MakeBackupbeforeOverwritingFile(targetFile, 20);
                // For a target ending in .NC.GCODE, in any case, a backup is made and
                // ReAnalyzeGcode runs before the file is written; any other target is written with
                // no backup.
                ReAnalyzeGcode();
            }

            getVisibleFCTB().WriteFile(targetFile);


            // The written path is registered with RegMemory only after the write has been done.
            RegMemory.RegisterFileToOpen(targetFile);
        }


    }
}
