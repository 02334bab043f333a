/*
 * Loads an image file, makes greyscale or Canny-edge versions of it, and draws it into WinForms
 * views through a rotate and scale transform or as an OpenGL textured quad. It also turns the
 * image into laser raster G-code, in which every pixel becomes one printable character. loadFile
 * fills workingBitMap and OutPutBitMap, and the drawing, border and G-code methods read those
 * bitmaps afterwards, so it must run first. Placement and size come from xOffset, yOffset, the
 * pixel pitch and the scale values, which are used here but not declared here. generateGCode puts
 * the recipe text, headers and raster rows together and writes the result into the shared G-code
 * editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.IO;
using System.Globalization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Drawing.Imaging;
using AForge;
using System.Drawing.Drawing2D;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Point = System.Drawing.Point;
using PointF = System.Drawing.PointF;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace Repetrel
{
    /// <summary>
    /// An action object that carries a bitmap. It keeps the loaded image, the version prepared for
    /// output, the transform points of the last screen render and the tool and DXF lists used for
    /// this action.
    /// </summary>
    [Serializable]
    public class BitmapActionObject : ActionObject
    {
        private static readonly System.Drawing.ImageConverter _imageConverter = new System.Drawing.ImageConverter();
        Bitmap gImage1;
        BitmapData gbitmapdata;
        /// <summary>
        /// The three destination corners (upper-left, upper-right, lower-left) from the last
        /// RotateMagnifyandCropImage call. They are public so callers can see where the image was
        /// drawn.
        /// </summary>
        public PointF[] pts;
        PointF oldlineStart, oldlineEnd, LineStart, LineEnd;

        /// <summary>
        /// Recreated as a new 640x120 bitmap on every RotateMagnifyandCropImage call. It receives
        /// the same transformed drawing as the picture box.
        /// </summary>
        public Image CapturedRoiImage;
        public Image ReaderWorkingImage;

        bool TexturesInitialised = false;
        float rotation = 0.0f;
        float Scale = 1.0f;
        uint[] gtexture = { 0 };
        public int textureID = 0; 

        private polyline thePolyLine = null;
        public PointF dxfObjectCenter = new PointF();

        private ZalnotraElement workingDXFElement = new ZalnotraElement();

        public PointF[] moves = new PointF[0];

        bool sizeChanged = false;

        public float CurrentHoleSize = 0;
        public int NextToolNumber = 1;
        
        public List<DrillActionGroup> toolList = new List<DrillActionGroup>();
        public int dxfListIndex = 0;
        /// <summary>
        /// Tags the object as a bitmap action, so code that handles ActionObject values can tell it
        /// apart from other action types.
        /// </summary>
        public BitmapActionObject()
        { actionType = ActionType.BitMap; }

        /// <summary>
        /// Always encodes as PNG, whatever format the source had. ToArray copies the encoded bytes
        /// out before the using block disposes the stream.
        /// </summary>
        public static byte[] CopyImageToByteArray(Image theImage)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                theImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The file is read into memory first, so the image is built from a MemoryStream and not
        /// from the file itself. That stream is not disposed, because GDI+ needs the stream behind
        /// Image.FromStream to stay open for as long as the image exists.
        /// </summary>
        public void loadFile(string BitMapFileName)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(BitMapFileName));

            workingBitMap = (Bitmap)System.Drawing.Image.FromStream(stream);

            // Greyscale wins over Canny: if both flags are set, only greyscale is applied.
            // grayBitMap is assigned here only on this branch, and RenderBitmapScaled draws
            // nothing while it is null.
            if (ApplyGreyScale)
            {
                grayBitMap = MakeGrayscale3(workingBitMap);
                OutPutBitMap = grayBitMap;
            }
            else if (ApplyCanny)
            {
                OutPutBitMap = CannyConversion(workingBitMap);
            }
            else
            {
                // With neither conversion, OutPutBitMap gets its own Bitmap object, separate from
                // workingBitMap.
                OutPutBitMap = (Bitmap)workingBitMap.Clone();
            }
        }

        /// <summary>
        /// Builds four cutting moves at ZDOWN around the image's physical size. The path goes from
        /// (xOffset, yOffset) along X, then up Y, back along X, and down to the start. For example,
        /// a 200x100 pixel image with a 0.1 mm pitch gives a 20 x 10 mm rectangle. scaleX and
        /// scaleY are not applied here. If there is no output bitmap, the move list is left empty.
        /// </summary>
        public void GenerateBorderMoves()
        {
            Moves3D.Clear();

            if (OutPutBitMap == null) return;
            
            float width = OutPutBitMap.Width * PixelPitchXinMM;
            float height = OutPutBitMap.Height * PixelPitchYinMM;

            Moves3D.Clear();

            BeginEndMove3D move1 = new BeginEndMove3D();
            BeginEndMove3D move2 = new BeginEndMove3D();
            BeginEndMove3D move3 = new BeginEndMove3D();
            BeginEndMove3D move4 = new BeginEndMove3D();

            move1.start.Z = ZDOWN;
            move1.end.Z = ZDOWN;
            move1.start.X = xOffset;
            move1.start.Y = yOffset;
            move1.end.X = xOffset + width;
            move1.end.Y = yOffset + 0.0f;
            Moves3D.Add(move1);

            move2.start.Z = ZDOWN;
            move2.end.Z = ZDOWN;
            move2.start.X = xOffset + width;
            move2.start.Y = yOffset + 0.0f;
            move2.end.X = xOffset + width;
            move2.end.Y = yOffset + height;
            Moves3D.Add(move2);

           
            move3.start.Z = ZDOWN;
            move3.end.Z = ZDOWN;
            move3.start.X = xOffset + width;
            move3.start.Y = yOffset + height;
            move3.end.X = xOffset + 0.0f;
            move3.end.Y = yOffset + height;
            Moves3D.Add(move3);

            move4.start.Z = ZDOWN;
            move4.end.Z = ZDOWN;
            move4.start.X = xOffset + 0.0f;
            move4.start.Y = yOffset + height;
            move4.end.X =  xOffset + 0.0f;
            move4.end.Y =  yOffset + 0.0f;
            Moves3D.Add(move4);
        }
        /// <summary>
        /// Each output channel becomes 0.3R + 0.59G + 0.11B, and alpha is kept. Pure red (255,0,0)
        /// gives about 76 in all three channels. The caller owns the returned bitmap; only the
        /// Graphics object is disposed here.
        /// </summary>
        public static Bitmap MakeGrayscale3(Bitmap original)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);

            //get a graphics object from the new image
            Graphics g = Graphics.FromImage(newBitmap);

            //create the grayscale ColorMatrix
            ColorMatrix colorMatrix = new ColorMatrix(
              new float[][] 
                    {
                        new float[] {.3f, .3f, .3f, 0, 0},
                        new float[] {.59f, .59f, .59f, 0, 0},
                        new float[] {.11f, .11f, .11f, 0, 0},
                        new float[] {0, 0, 0, 1, 0},
                        new float[] {0, 0, 0, 0, 1}
                    });

            //create some image attributes
            ImageAttributes attributes = new ImageAttributes();

            //set the color matrix attribute
            attributes.SetColorMatrix(colorMatrix);

            //draw the original image on the new image
            //using the grayscale color matrix
            g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
               0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

            //dispose the Graphics object
            g.Dispose();
            return newBitmap;
        }

        /// <summary>
        /// ColorMatrix works on channels scaled to 0..1. The -1 diagonal plus the bottom row of 1s
        /// maps each colour channel c to 1 - c and keeps alpha, so a channel value of 200 becomes
        /// 55. It inverts colour images too, not only grey ones.
        /// </summary>
        public static Bitmap InvertGreyScale(Bitmap original)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);

            //get a graphics object from the new image
            Graphics g = Graphics.FromImage(newBitmap);

            //create the inverting ColorMatrix
            ColorMatrix colorMatrix = new ColorMatrix(
              new float[][] 
                    {
                          new float[]{-1, 0f, 0f, 0f, 0f},
                          new float[]{0f, -1, 0f, 0f, 0f},
                          new float[]{0f, 0f, -1, 0f, 0f},
                          new float[]{0f, 0f, 0f, 1f, 0f},
                          new float[]{1f, 1, 1, 0, 1}
                    });

            //create some image attributes
            ImageAttributes attributes = new ImageAttributes();

            //set the color matrix attribute
            attributes.SetColorMatrix(colorMatrix);

            //draw the original image on the new image
            //using the inverting color matrix
            g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
               0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

            //dispose the Graphics object
            g.Dispose();
            return newBitmap;
        }

        /// <summary>
        /// Works on a clone so the caller's bitmap is untouched; the clone is disposed once the
        /// grey copy exists. The grey conversion uses the BT.709 luma weights. Canny then runs in
        /// place with a low threshold of 0 and a high threshold of 70, and the returned bitmap
        /// holds the edge map.
        /// </summary>
        public Bitmap CannyConversion(Bitmap ImagetoConvert)
        {
                    Bitmap actualImage = (Bitmap)ImagetoConvert.Clone();

                    // create filter 
                    AForge.Imaging.Filters.Grayscale ftrGray;
                    ftrGray = new AForge.Imaging.Filters.Grayscale(0.2125, 0.7154, 0.0721);

                    Bitmap actualGrey = ftrGray.Apply(actualImage);
                    actualImage.Dispose();

                    // create filter 
                    AForge.Imaging.Filters.CannyEdgeDetector edgeDetector;
                    edgeDetector = new AForge.Imaging.Filters.CannyEdgeDetector(0, 70);
                    // apply the filter 
                    edgeDetector.ApplyInPlace(actualGrey);

            return actualGrey;

        }

        public void generateGCodeFromDxfObjectList(List<ZalnotraElement> SourceList, RichTextBox targetRTB)
        {
            ;
        }

        /// <summary>
        /// The rotation centre comes from workingBitMap, but the image drawn is grayBitMap. The two
        /// have the same size, so for a 640x480 image the rotation is about (320,240).
        /// </summary>
        public void RenderBitmapScaled(PictureBox targetPictureBox, bool ApplyCanny)
        {
            

            if (grayBitMap == null) return;

            int worldX = (int)(xOffset * 10);
            int worldY = (int)(yOffset * 10);

            Point cosv2 = new Point(workingBitMap.Width / 2, workingBitMap.Height / 2);

            

            RotateMagnifyandCropImage(grayBitMap, targetPictureBox, rotationZ, cosv2, scaleX, scaleY,
              new Point(0,0), ApplyCanny);

        }

        /// <summary>
        /// The matrix steps are appended, so they apply in this order: rotate about RotateCenter,
        /// shift by -ROIOffset, then scale. The three transformed corners tell DrawImage which
        /// parallelogram to map the image onto. For example, a 100x50 image with angle 0, offset 0
        /// and magnification 2 gives corners (0,0), (200,0) and (0,100).
        /// </summary>
        private void RotateMagnifyandCropImage(Image InputImage, PictureBox OutputPictureBox, float RotateAngle,
    Point RotateCenter, float MagX, float MagY, Point ROIOffset, bool ApplyCanny)
        {

            // A new picture-box-sized bitmap replaces the box's Image on every call, so nothing
            // from the previous frame is left on screen.
            Image offscreenImage = new Bitmap(OutputPictureBox.Width, OutputPictureBox.Height);
            CapturedRoiImage = new Bitmap(640, 120);
            // Multiplying ROIOffset by -1 moves the region of interest's origin to 0,0 in the
            // output.
            float negativeOnezoomReference = -1.0f;

            OutputPictureBox.Image = offscreenImage;

            Graphics rasterGraphics = Graphics.FromImage(OutputPictureBox.Image);

            Graphics Printergraphics = Graphics.FromImage(CapturedRoiImage);

            // create matrix to rotate the original image
            Matrix matrix = new Matrix();

            matrix.RotateAt(RotateAngle, RotateCenter, MatrixOrder.Append);

            matrix.Translate(negativeOnezoomReference * ROIOffset.X, negativeOnezoomReference * ROIOffset.Y, MatrixOrder.Append);

            matrix.Scale(MagX, MagY, MatrixOrder.Append);

            Point[] dstPara = new Point[3];
            dstPara[0] = new Point(0, 0);
            dstPara[1] = new Point(InputImage.Width, 0);
            dstPara[2] = new Point(0, InputImage.Height);

            GraphicsPath gPath = new GraphicsPath();
            gPath.AddPolygon(dstPara);
            gPath.Transform(matrix);

            // Draw the distorted image
            pts = gPath.PathPoints;

            rasterGraphics.DrawImage(InputImage, pts);
            Printergraphics.DrawImage(InputImage, pts);
            Printergraphics.Dispose();
            gPath.Dispose();
            rasterGraphics.Dispose();
            // Refresh repaints the box at once, so the new image shows without waiting for a later
            // paint.
            OutputPictureBox.Refresh();
        }

        /// <summary>
        /// Converts mm to screen units: a bed position is multiplied by hRate or vRate and then
        /// shifted by topleft. For example, xOffset 10, hRate 2 and topleft.X 5 give X = 25. A 500
        /// px wide image at DPmm 10 and scaleX 1 is 50 mm, which is 100 screen units wide.
        /// workingBitMap is drawn here, not OutPutBitMap.
        /// </summary>
        public override void Add2DVectorsToGDI(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
        {
            float dpm = DPmm;

            RectangleF workingRect;
            workingRect = new RectangleF();
            workingRect.X = xOffset * hRate + topleft.X;
            // Screen Y grows downward while bed Y grows upward. The top edge is therefore the bed
            // height minus the offset minus the scaled image height in mm (pixels / DPmm times
            // scaleY), then converted with vRate.
            workingRect.Y = (bedHeight - yOffset - workingBitMap.Height / dpm * scaleY) * vRate + topleft.Y;
            workingRect.Width = workingBitMap.Width / dpm * hRate * scaleX;
            workingRect.Height = workingBitMap.Height / dpm * vRate * scaleY;

            g.DrawImage(workingBitMap, workingRect);

        }

        public void Add3DVectorsToGL()
        {
            if (supressed) return;
        }
        /// <summary>
        /// image is an OpenGL texture name, for example one returned by LoadTexture. Both the
        /// projection and the modelview matrices are pushed, so the 800x600 orthographic setup
        /// lasts only for this quad. With the origin at the bottom-left, the texture fills a
        /// 256x256 square in that corner.
        /// </summary>
        public static void DrawImage(int image)
        {
            // We need to lock the projection matrix as we can only 
            // change one matrix mode at a time. 
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Ortho(0.0, 800.0, 0.0, 600.0, -1, 1);

            // Now switch back to our ModelView matrix stuff 
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();

            GL.Disable(EnableCap.Lighting);

            // Make sure we draw textures 
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, image);

            // Draw our image 
            GL.Begin(PrimitiveType.Quads);
            GL.TexCoord2(0, 0); GL.Vertex3(0, 0, 0);  //0
            GL.TexCoord2(1, 0); GL.Vertex3(256, 0, 0); //1
            GL.TexCoord2(1, 1); GL.Vertex3(256, 256, 0); //2
            GL.TexCoord2(0, 1); GL.Vertex3(0, 256, 0); //3
            GL.End();

            GL.Disable(EnableCap.Texture2D);

            // Restore the MatrixMode to what it was for safety 
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
        }

        public void Create3DVectors()
        {
           
        }

        public void Create3DVectorForLine(ZalnotraElement workObject)
        {
        }
        /// <summary>
        /// Writes the bed size to static fields shared by all instances. Note the argument order:
        /// height, width, depth.
        /// </summary>
        public static void setBedSize(float height, float width, float depth)
        {
            bedDepth = depth;
            bedHeight = height;
            bedWidth = width;
         
        }


        /// <summary>
        /// The text is put together in a fixed order: pre-recipe, common header, bitmap header, one
        /// raster row per image line, post-recipe, then an end marker naming the source file.
        /// </summary>
        public void generateGCode()
        {
            // Write out text code for this object and overwrite the current gcode editor.

            StringBuilder workBuilder = new StringBuilder();

            workBuilder.Append(ClearTextAndReadRecipe(PRERECIPEFORGCODE));
            // Create header Gcode
            workBuilder.Append(this.CreateGcodeHeader());
            workBuilder.Append(this.GenerateBitMapHeaders());

            // Create core Gcode

            workBuilder.Append(this.CreateGCodeFromBitmap());

            //Create ending Gcode if appropriate
            workBuilder.Append(LastTextReadReceipe(POSTRECIPEFORGCODE));

            // Write out generated gcodetext

            workBuilder.Append(";End of Gcode from image file:" + fullFileName + " <\n");

            GcodeEditor.Text = workBuilder.ToString();
        }

        /// <summary>
        /// The lines starting with ';' are G-code comments; several image fields are left blank.
        /// The dpmm values are the inverse of the pixel pitch, so a 0.1 mm pitch gives 10. The M624
        /// numbers are formatted with the invariant culture, so they always use '.' as the decimal
        /// separator, whatever the PC's locale.
        /// </summary>
        public string GenerateBitMapHeaders()
        {
            StringBuilder workBuilder = new StringBuilder();

            workBuilder.Append(";Start of Gcode from BitMap object " + fullFileName + " \n");
            workBuilder.Append(";image id:          \n");
            workBuilder.Append(";image size:        \n");
            workBuilder.Append(";image start:       \n");
            workBuilder.Append(";image start:       \n");
            workBuilder.Append(";image width:       \n");
            workBuilder.Append(";image height:      \n");
            workBuilder.Append(";image dpmx:        \n");
            workBuilder.Append(";image dpmy:        \n");
            workBuilder.Append(";image numColPal:   \n");
            workBuilder.Append(";image numImpCol:   \n");
            workBuilder.Append(";image bits/pix:    \n");
            workBuilder.Append(";image bytes/line   \n");
            // The 60-123 range matches the encoding in CreateGCodeFromBitmap: a 0..63 level plus
            // an offset of 60.
            workBuilder.Append(";formatMode:       CHARACTER: $ - RANGE 60-123\n");
            workBuilder.Append(";directChar:       $ \n");
            workBuilder.Append(";offsetChar:       <\n");
            workBuilder.Append(";modeScaleFactor:  0.250000\n");
            workBuilder.Append(";raster feedrate:  " + FEEDRATE + "\n");
            workBuilder.Append(";invertValues:     0\n");
            workBuilder.Append(";x_origin:         \n");
            workBuilder.Append(";y_origin:         \n");
            workBuilder.Append(";x_dpmm:           " + ((1 / PixelPitchXinMM).ToString()) + "\n");
            workBuilder.Append(";y_dpmm:           " + ((1 / PixelPitchYinMM).ToString()) + "\n");
            workBuilder.Append(";gridPitch:        0\n");
            workBuilder.Append(";laserOff:         0x00\n");
            workBuilder.Append(";--------------------------------------------------------------------------------;\n");
            workBuilder.Append("G90 ; absolute\n");
            workBuilder.Append("G21; metric\n");
            workBuilder.Append("G53 ; clear all fixture offsets\n");
            workBuilder.Append("M620 T" + GetHeadAddress() + " E1 F" + PWMFrequency.ToString() + " D0; enable laser\n");
            workBuilder.Append("M622 F" + FEEDRATE + " S1.00 D63; setup raster controls\n");
            workBuilder.Append("M624 X" + xOffset.ToString(CultureInfo.InvariantCulture) + " Y" + yOffset.ToString(CultureInfo.InvariantCulture) + " I" + PixelPitchXinMM.ToString(CultureInfo.InvariantCulture) + " J" + PixelPitchYinMM.ToString(CultureInfo.InvariantCulture) + " ; setup image\n\n");
            return workBuilder.ToString();

        }

        /// <summary>
        /// Appends to the editor's existing text and adds a newline.
        /// </summary>
        public void InsertText(string TextToInsert)
        {
            GcodeEditor.AddLastText(TextToInsert+"\n");

            
        }
        /// <summary>
        /// Writes one raster line per bitmap row, starting from the top row (row 0). Each line is
        /// "$", then one character per pixel from left to right, then "~" and a newline. Returns an
        /// empty string when there is no output bitmap.
        /// </summary>
        public string CreateGCodeFromBitmap()
        {
            float headHeight = 0;
            
            StringBuilder workBuilder = new StringBuilder();
            if (OutPutBitMap == null) return "";

            oldlineEnd.X = 0; oldlineEnd.Y = 0;
            oldlineStart.X = 0; oldlineStart.Y = 0;
            int count = Moves3D.Count * 2;
            int start = 0;
            int end = 0;

           int ToolAdress = GetHeadAddress();
            
            float dpmy = PixelPitchYinMM;

            float startY = yOffset;
            float currentY = startY;
            float startX = xOffset;
            float MaxX = OutPutBitMap.Width * PixelPitchXinMM;
            MaxX *= scaleX;
            MaxX += xOffset;
            float MaxY = OutPutBitMap.Height * 0.1f;
            MaxY *= scaleY;
            MaxY += yOffset;
            int maxY = OutPutBitMap.Height;
            int maxX = OutPutBitMap.Width;
            int counter = 0;
            Color thisPixel;

            byte output = 0;
            byte offset = 60;

            

            for (int i = 0; i < maxY; i++)
            {
                workBuilder.Append("$");
                counter = 0;
                for (int j = 0; j < maxX; j++)
                {

                  thisPixel = OutPutBitMap.GetPixel(j, i);
                       // Luma with weights 0.21/0.71/0.071, truncated to a byte. Dividing by 4
                       // gives 0..63, and adding 60 gives 60..123. Black becomes 60 ('<'). Grey
                       // 128 gives 126, then 31, then 91 ('['). White gives 252, then 63, then 123
                       // ('{').
                       output = (byte)((0.21 * thisPixel.R) + (0.71 * thisPixel.G) + (0.071 * thisPixel.B));
                       output =(byte)(output / 4);
                       output = (byte)(output + offset);
                        workBuilder.Append((char)output ); // Bitst / pixel =  8  and also Treshold is set at 60 .. range  60 - 123 

                    counter++;

                }
                workBuilder.Append("~\n");                

            }

            return workBuilder.ToString();


        }
        /// <summary>
        /// ImageConverter returns the encoded image file bytes, not raw pixel data.
        /// </summary>
        public static byte[] ImageToByte(Image img)
        {
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }
        /// <summary>
        /// Returns null when bitmap is null.
        /// </summary>
        public byte[] ConvertBitMapToByteArray(Bitmap bitmap)
        {


            byte[] result = null;
            if (bitmap != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // Saving uses the bitmap's original format. A bitmap created in memory has
                    // a RawFormat with no encoder, so it is saved as PNG instead.
                    bitmap.Save(stream, bitmap.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : bitmap.RawFormat);


                    result = stream.ToArray();

                }
            }

            return result;
        }


        /// <summary>
        /// Copies the image, then walks the rectangle in pixelateSize steps. Each block is filled
        /// with the colour of its centre pixel; the while loops pull that sample back inside the
        /// image near the right and bottom edges. For example, with size 4 the block at (8,8)
        /// samples (10,10). Blocks are clipped at the image edges. pixelateSize must be at least 1,
        /// because at 0 the loops never advance.
        /// </summary>
        private static Bitmap Pixelate(Bitmap image, Rectangle rectangle, int pixelateSize)
        {
            Bitmap pixeltedBitmap = new Bitmap(image.Width, image.Height);

            using (Graphics graphics = Graphics.FromImage(pixeltedBitmap))
            {
                graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            }

            for (int xx = rectangle.X; xx < (rectangle.X + rectangle.Width) && xx < image.Width; xx += pixelateSize)
            {
                for (int yy = rectangle.Y; yy < (rectangle.Y + rectangle.Height) && yy < image.Height; yy += pixelateSize)
                {
                    int offsetX = pixelateSize / 2;
                    int offsetY = pixelateSize / 2;

                    while (xx + offsetX >= image.Width)
                        offsetX--;
                    while (yy + offsetY >= image.Height)
                        offsetY--;

                    Color pixel = pixeltedBitmap.GetPixel(xx + offsetX, yy + offsetY);

                    for (int x = xx; (x < (xx + pixelateSize) && x < image.Width); x++)
                        for (int y = yy; (y < (yy + pixelateSize) && y < image.Height); y++)
                            pixeltedBitmap.SetPixel(x, y, pixel);
                }
            }

            return pixeltedBitmap;
        }

        /// <summary>
        /// Uploads a copy of workingBitMap as a new OpenGL texture and returns its name for use
        /// with DrawImage.
        /// </summary>
        public int LoadTexture()
        {
            Bitmap textimg2 = (Bitmap)workingBitMap.Clone();
            GL.Hint(HintTarget.PerspectiveCorrectionHint, HintMode.Nicest);
            
            
            int texture;
            GL.GenTextures(1, out texture);
            
            GL.BindTexture(TextureTarget.Texture2D, texture);
            // Format32bppArgb lies in memory as B,G,R,A bytes on little-endian machines, which is
            // why the upload below states Bgra.
            BitmapData bmp_data = textimg2.LockBits(new Rectangle(0, 0, textimg2.Width, textimg2.Height),
                                                    ImageLockMode.ReadOnly,
                                                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            GL.TexImage2D(TextureTarget.Texture2D,
                          0,
                          PixelInternalFormat.Rgba,
                          bmp_data.Width,
                          bmp_data.Height,
                          0,
                          OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                          PixelType.UnsignedByte,
                          bmp_data.Scan0);

            // TexImage2D has already copied the pixels into GL by the time it returns, so the bits
            // can be unlocked straight away.
            textimg2.UnlockBits(bmp_data);

            GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureMagFilter,
                            (int)TextureMagFilter.Linear);

            // No mipmaps are built. A Linear minification filter is needed, because the default
            // filter expects mipmaps and the texture would be incomplete without them.
            GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureMinFilter,
                            (int)TextureMinFilter.Linear);

            GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureWrapS,
                            (int)TextureWrapMode.Repeat);

            GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureWrapT,
                            (int)TextureWrapMode.Repeat);

            return texture;
        }

        public void MapTexture()
        {
        }

       

        private void InitialiseTexture()
        {
        }

        private void openGLControl_OpenGLInitialized(object sender, EventArgs e)
        {
        }

        private void openGLControl_Resized(object sender, EventArgs e)
        {
        }

    }
}
