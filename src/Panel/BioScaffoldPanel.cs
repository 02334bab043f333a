/*
 * Turns the panel's settings into a layered scaffold path made of a skirt, perimeters and infill,
 * previews it with OpenGL and writes it out as G-code. UpdateScaffold is the hub. It reads the
 * spinners and the ProjectComposer's zebra and bias controls, builds a skirt with
 * MakeSpiralSquareSkirt or MakeSpiralRoundSkirt, insets the outline into perimeters and fills the
 * rest through GenerateScaffold. All of this is stored in ScaffoldSkirt and ScaffoldLayerInfos
 * around an origin at the scaffold centre. Draw3D and create3DGcodeFromMoves3d only read those
 * lists, so UpdateScaffold must run first; CreateAutoScaffoldGcodeFromMoves forces that, then uses
 * FirstGcodeX/Y/Z to place each repeat copy under a G54 offset. Most entry points return early
 * while projectComposer is null, and the control event handlers rebuild and redraw after each
 * change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;

using HyrelPrinterControls;
using Utils;
using AForge.Imaging;
using Net3dBool;
using OpenTK.Graphics.OpenGL;

namespace Repetrel.Panel
{
  /// <summary>
  /// Control to handle the placement of Scaffold Objects 
  /// </summary>
  public partial class BioScaffoldPanel : UserControl
  {
    #region Constructors
    public BioScaffoldPanel()
    {
      InitializeComponent();
      // Tags the shared action object so the rest of the program treats its moves as a scaffold.
      this.actionObject.actionType = ActionType.Scaffold;
      // Selecting index 0 raises SelectedIndexChanged, but both combo handlers reach
      // UpdateScaffold only to return at once, because projectComposer is still null inside the
      // constructor.
      this.cmbScaffoldShapeType.SelectedIndex = 0;
      this.cmbScaffoldFillType.SelectedIndex = 0;
      // Caps the perimeter count so the inset walls cannot cross in the middle: the smaller
      // half-extent divided by the line interval, minus 2, but never below 1. Here
      // IntervalLineByLine still holds its field default of 0.35, not the spinner value. With the
      // default half-extents of 10 and 10 that gives 10 / 0.35 − 2 ≈ 26.57.
      this.NUDScaffoldPerimeterTimes.Maximum = Math.Max(decimal.One, (decimal)((int)Math.Min(this.NUDScaffoldLinesX.Value, this.NUDScaffoldLinesY.Value) / this.IntervalLineByLine) - 2);
    }
    #endregion

    #region Fields
    /// <summary>
    /// The point where the next addMoveToList segment starts. UpdateScaffold also resets it to the
    /// first point of each perimeter it builds.
    /// </summary>
    private float LastGcodeX, LastGcodeY, LastGcodeZ;
    /// <summary>
    /// The first point of the printed path, relative to the scaffold centre. UpdateScaffold takes
    /// it from the first skirt point, else from the first perimeter point, else from the first
    /// infill point. G-code generation subtracts it so that this point lands on the G54 origin for
    /// the first copy.
    /// </summary>
    private float FirstGcodeX, FirstGcodeY, FirstGcodeZ;
    /// <summary>
    /// Tolerance added to the loop bounds in make_one_period and GenerateGyroid, so float rounding
    /// neither drops nor doubles the last sample at the end of a range.
    /// </summary>
    private const double EPSILON = 1e-12;
    #endregion


    #region Properties
    /// <summary>
    /// The cast only works while the combo items stay in the order Rectangle, Circle, Gcode File,
    /// matching the enum values; cbScaffoldShapeType_SelectedIndexChanged also tests the raw index
    /// 2 for the G-code case.
    /// </summary>
    public SCAFFOLDSHAPETYPE ScaffoldShapeType
    {
      get
      {
        return (SCAFFOLDSHAPETYPE)this.cmbScaffoldShapeType.SelectedIndex;
      }
    }

    /// <summary>
    /// Same index-to-enum rule as the shape type: the fill combo's item order must match the infill
    /// enum.
    /// </summary>
    public SCAFFOLDINFILLTYPE ScaffoldInfillType
    {
      get
      {
        return (SCAFFOLDINFILLTYPE)this.cmbScaffoldFillType.SelectedIndex;
      }
    }

    /// <summary>
    /// Whether the scaffold preview is shown; setting it refreshes the 3D view.
    /// </summary>
    public bool IsPreview
    {
      get { return cbScaffoldPreview.Checked; }
      set
      {
        // Changing Checked raises CBPreviewScaffold_CheckedChanged, which rebuilds the scaffold,
        // so the redraw below sees fresh geometry. If the value is unchanged, only the redraw
        // happens.
        cbScaffoldPreview.Checked = value;
        Refresh3DView();
      }
    }
    #endregion

    #region Local Variables
    /// <summary>
    /// UpdateScaffold overwrites both on every rebuild: SkirtGap from the Gap spinner,
    /// SkirtInterval from the skirt Interval spinner.
    /// </summary>
    public float SkirtInterval = 1.0f, SkirtGap = 5.0f;
    public ActionObject actionObject = new ActionObject();

    /// <summary>
    /// Overall size of the infill boundary of the most recent layer built, measured from its scaled
    /// outline points.
    /// </summary>
    public float ScaffoldWidth = 0f, ScaffoldHeight = 0f;

    /// <summary>
    /// Per-line feed-rate ramp, switched on in CreateAutoScaffoldGcodeFromMoves by a
    /// CORNER_V_CONTROL bias with EnableType "LINE". create3DGcodeFromMoves3d starts each layer at
    /// LineStartFeadRate, adds LineDeltaFeadRate per move and stops at LineEndFeadRate.
    /// </summary>
    bool IsLineFeadRate = false;
    float LineStartFeadRate = 0f, LineDeltaFeadRate = 0f, LineEndFeadRate = 0f;
    /// <summary>
    /// Makes sure only the first rapid move of a G-code run carries H1.
    /// CreateAutoScaffoldGcodeFromMoves clears it before generating, and the first writer, either
    /// GetG21CodeForSkirt or create3DGcodeFromMoves3d, sets it.
    /// </summary>
    private bool IsInsertedHParam = false;

    /// <summary>
    /// Last point of the innermost perimeter of the most recently built layer.
    /// </summary>
    public Point3D ScaffoldLayerEndPoint = new Point3D();
    /// <summary>
    /// One entry per built layer, each holding perimeters, infill, avoid points, Z, layer height
    /// and tool index. Draw3D and the G-code writer walk it in order.
    /// </summary>
    public List<ScaffoldLayerInfo> ScaffoldLayerInfos = new List<ScaffoldLayerInfo>();
    public List<List<Point3D>> ScaffoldPerimeters = new List<List<Point3D>>();
    /// <summary>
    /// Skirt path around the origin at Z 0. The G-code writer adds the layer-0 Z and the copy
    /// offset when emitting it.
    /// </summary>
    public List<Point3D> ScaffoldSkirt = new List<Point3D>();
    public List<List<Point3D>> ScaffoldInfill = new List<List<Point3D>>();
    /// <summary>
    /// Centre-to-centre spacing of printed lines. It is used both to inset each perimeter and as
    /// the infill row spacing, and it comes from the line-space spinner or, when the density box is
    /// checked, from GetScaffoldIntervalFromDensity.
    /// </summary>
    public float IntervalLineByLine = 0.35f;

    public ProjectComposer projectComposer = null;
    private SafeLoader SafeLoader = new SafeLoader();

    /// <summary>
    /// While false, Settings_ValueChanged returns before recomputing or rebuilding anything.
    /// </summary>
    public bool IsUpdateSettingValues = true;
    #endregion
    /// <summary>
    /// Conversion factor for the gyroid math: scale_ divides by it, which multiplies by 10, and
    /// unscale multiplies by it.
    /// </summary>
    public double SCALING_FACTOR = 0.1;
    #region Functions
    /// <summary>
    /// Refresh 3d scene after recalculating scaffold preview
    /// </summary>
    public void Refresh3DView()
    {
      // Before a ProjectComposer is attached there is no scene to redraw.
      if (this.projectComposer == null) return;
      this.projectComposer.RequestReDraw3D();
    }

    /// <summary>
    /// Create spiral Skirt along the corners of the square scaffold 
    /// </summary>
    /// <param name="rc"></param>
    /// <param name="Gap"></param>
    /// <param name="Interval"></param>
    /// <param name="times"></param>
    public void MakeSpiralSquareSkirt(RectangleF rc, float Gap, float Interval, int times, int StartIndex = 1)   //Create square skirt
    {
      // Builds the skirt as rectangular rings around rc that spiral outward while being built.
      // Each ring's closing leg runs out by Interval to the next ring's side instead of returning
      // to its own start. The list is reversed at the end, so the printed skirt starts at the
      // outermost corner and spirals inward, finishing beside the scaffold.
      ScaffoldSkirt.Clear();

      // rc is centred on the origin when UpdateScaffold calls this, so Center is normally (0, 0).
      Point3D Center = new Point3D((rc.Left + rc.Right) * 0.5f, (rc.Top + rc.Bottom) * 0.5f, 0f);
      float halfstep = ((rc.Width > rc.Height) ? rc.Width : rc.Height) / 2;
      float st = halfstep + Gap;
      float rwd = rc.Width * 0.5f;
      // wd and ht are the half-sizes of the current ring, that is the outline plus the gap. rwd
      // and rht are the start offset along the first edge of a ring, which begins at the outline's
      // own half-size.
      float wd = rwd + Gap;
      float rht = rc.Height * 0.5f;
      float ht = rht + Gap;
      Point3D p = new Point3D();
      float addValue = Interval;
      for (int i = 0; i < times; i++)
      {
        if (i > 0) addValue = Interval;

        // StartIndex picks the side the spiral starts on: 0 the left edge, 1 the top edge, 2 the
        // right edge and 3 the bottom edge. Each case walks the other three corners in the same
        // turning direction.
        switch (StartIndex)
        {
          // Example with rc 20 by 20, Gap 1, Interval 0.5 and times 2. The first ring adds
          // (−11,−10), (−11,11), (11,11) and (11,−11). rht becomes 10.5 and then 11 while wd grows
          // to 11.5, and the connector (−11.5,−11) lies on the next ring's left edge. The second
          // ring then closes at the corner (−11.5,−11.5).
          case 0:
            // Bottom - stop
            if (times == 1)
              ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y - ht, 0f));
            else
              ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y - rht, 0f));

            ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y + ht, 0f));
            ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y + ht, 0f));
            ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y - ht, 0f));


            // Only on the first ring, this shifts the start offset along the edge, so that after
            // the Interval added below it equals the previous ring's half-size. The connector then
            // meets the new ring exactly at the level where the old one ended.
            if (i == 0) rht += Gap - Interval;
            // With a single loop there is no next ring, so the loop closes on its own starting
            // corner and gives a plain five-point rectangle.
            if (i < times - 1 && times != 1)
            {
              wd += addValue;
              rwd += addValue;
              ht += addValue;
              rht += addValue;
              ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y - rht, 0f));
            }
            else
              ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y - ht, 0f));
            break;
          case 1:
            //Left - stop
            if (times == 1)
              ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y + ht, 0f));
            else
              ScaffoldSkirt.Add(new Point3D(Center.X - rwd, Center.Y + ht, 0f));

            ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y + ht, 0f));
            ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y - ht, 0f));
            ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y - ht, 0f));


            if (i == 0) rwd += Gap - Interval;
            if (i < times - 1 && times != 1)
            {
              wd += addValue;
              rwd += addValue;
              ht += addValue;
              rht += addValue;
              ScaffoldSkirt.Add(new Point3D(Center.X - rwd, Center.Y + ht, 0f));
            }
            else
              ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y + ht, 0f));
            break;
          case 2:
            // Top - stop
            if (times == 1)
              ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y + ht, 0f));
            else
              ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y + rht, 0f));

            ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y - ht, 0f));
            ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y - ht, 0f));
            ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y + ht, 0f));


            if (i == 0) rht += Gap - Interval;
            if (i < times - 1 && times != 1)
            {
              wd += addValue;
              rwd += addValue;
              ht += addValue;
              rht += addValue;
              ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y + rht, 0f));
            }
            else
              ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y + ht, 0f));
            break;

          case 3:
            // Right - stop
            if (times == 1)
              ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y - ht, 0f));
            else
              ScaffoldSkirt.Add(new Point3D(Center.X + rwd, Center.Y - ht, 0f));

            ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y - ht, 0f));
            ScaffoldSkirt.Add(new Point3D(Center.X - wd, Center.Y + ht, 0f));
            ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y + ht, 0f));


            if (i == 0) rwd += Gap - Interval;
            if (i < times - 1 && times != 1)
            {
              wd += addValue;
              rwd += addValue;
              ht += addValue;
              rht += addValue;
              ScaffoldSkirt.Add(new Point3D(Center.X + rwd, Center.Y - rht, 0f));
            }
            else
              ScaffoldSkirt.Add(new Point3D(Center.X + wd, Center.Y - ht, 0f));
            break;

        }
      }

      // Reversal makes the path begin at the outermost ring and end on the innermost start point
      // next to the scaffold.
      ScaffoldSkirt.Reverse();
    }

    /// <summary>
    /// Used only for circle outlines on layer 0. It replaces the point-by-point skirt with one
    /// rapid move to the skirt start and a single G2.1 line. Because the skirt is built and rotated
    /// around the origin, the negated start point is the vector from that start back to the skirt
    /// centre.
    /// </summary>
    public string GetG21CodeForSkirt(float Z, Point3D FirstPoint)
    {
      // An empty skirt, for example when the skirt count is zero, produces no lines at all.
      if (ScaffoldSkirt.Count == 0) return "";

      Point3D p = ScaffoldSkirt[0];
      string res = "";

      float width = (float)this.NUDScaffoldLinesX.Value;
      float height = (float)this.NUDScaffoldLinesY.Value;

      float w = width * 2;
      float h = height * 2;

      float gap = (float)this.NUDScaffoldSkirtSpace.Value;
      // Cast from the spinner; a count of 1 switches the spacing parameter to 0 in the G2.1 line
      // below.
      int skirtTimes = (int)this.NUDScaffoldSkirtTimes.Value;

      Point3D Center = new Point3D(width + w / 2, height + h / 2, 0);
      string h1Code = "";

      // Claims the one-per-run H1 flag if no earlier move has taken it.
      if (IsInsertedHParam == false)
      {
        h1Code = "H1";
        IsInsertedHParam = true;
      }

      // Emits one rapid move to p shifted by FirstPoint, as the other moves are, followed by one
      // G2.1 line. That line carries I/J as the negated coordinates of p, P as the ring spacing
      // (0 for a single loop) and L as the loop count. Example: p = (−11, 0) with FirstPoint
      // (11, 0) gives G0 X0.00 Y0.00 and G2.1 I11.00 J0.00.
      res = string.Format(CultureInfo.InvariantCulture, "G0 X{0} Y{1} Z{2} {3}\n", (p.X + FirstPoint.X).ToString("0.00", CultureInfo.InvariantCulture), (p.Y + FirstPoint.Y).ToString("0.00", CultureInfo.InvariantCulture), Z, h1Code);
      res += string.Format(CultureInfo.InvariantCulture, "G2.1 I{0} J{1} P{2} L{3} R0", (-p.X).ToString("0.00", CultureInfo.InvariantCulture), (-p.Y).ToString("0.00", CultureInfo.InvariantCulture), skirtTimes == 1 ? 0 : gap, skirtTimes);

      return res;
    }

    /// <summary>
    /// Create spiral skirt around circular Scaffold 
    /// </summary>
    /// <param name="rc"></param>
    /// <param name="Gap"></param>
    /// <param name="Interval"></param>
    /// <param name="times"></param>
    public void MakeSpiralRoundSkirt(RectangleF rc, float Gap, float Interval, int times)   //Create spiral round skirt
    {
      // Builds a round skirt as a continuous spiral. Each 2° sample adds Interval/180 to the
      // radius, so every loop of 181 samples widens by slightly more than Interval. Example: rc 20
      // wide, Gap 1, Interval 0.5 gives a first radius of about 11.003 and about 11.503 after one
      // loop.
      ScaffoldSkirt.Clear();

      Point3D Center = new Point3D((rc.Left + rc.Right) / 2, (rc.Top + rc.Bottom) / 2, 0f);
      float Radius = ((rc.Width > rc.Height) ? rc.Width : rc.Height) / 2 + Gap;
      int step = 2;   // per two degree
      // A single loop gets no radial growth, so its 0° and 360° samples coincide and the loop
      // closes.
      if (times == 1) Interval = 0.0f;
      for (int j = 0; j < times; j++)
      {
        float spriralE = Interval / 360.0f * step;
        for (int i = 0; i <= 360; i += step)
        {
          Radius += spriralE;
          float angle = (float)(i * Math.PI / 180);
          // Negating cos and sin starts each loop at the left side of the centre (angle 0 maps to
          // −X) and runs clockwise in a Y-up frame.
          float x = -(float)(Radius * Math.Cos(angle)) + Center.X;
          float y = -(float)(Radius * Math.Sin(angle)) + Center.Y;
          ScaffoldSkirt.Add(new Point3D(x, y, 0f));
        }
      }
      // As with the square skirt, reversal makes printing start on the outermost loop and end on
      // the innermost loop beside the scaffold.
      ScaffoldSkirt.Reverse();
    }


    /// <summary>
    ///  Applies the attached Scaffold Properties, ColorType and Infill Data to 
    ///  the scaffold as whole  
    /// </summary>
    public void UpdateScaffold(bool isForce = false)
    {
      // Everything below needs the composer's controls; without them nothing is rebuilt and the
      // previous lists stay as they were.
      if (this.projectComposer == null) return;

      // Rebuilding is skipped while the preview is off, unless the caller forces it, as G-code
      // generation does.
      if (!cbScaffoldPreview.Checked && !isForce) return;
      // Layers per cycle for each of the five zebra heads, read from the composer. The array order
      // is the head order used by GetZebraLayerToolIndex.
      int[] ZebraTools = new int[5];

      bool IsFirstTimeForSkirtAnlge = false;

      // All preview and path lists are emptied first, so an early return below leaves an empty
      // scaffold rather than a stale one.
      ScaffoldLayerInfos.Clear();
      ScaffoldPerimeters.Clear();
      ScaffoldSkirt.Clear();
      ScaffoldInfill.Clear();

      actionObject.Moves3D.Clear();

      GC.Collect();
      GC.WaitForPendingFinalizers();

      ZebraTools[0] = (int)this.projectComposer.NudZebraHead1LayersPerCycl.Value;
      ZebraTools[1] = (int)this.projectComposer.NudZebraHead2LayersPerCycl.Value;
      ZebraTools[2] = (int)this.projectComposer.NudZebraHead3LayersPerCycl.Value;
      ZebraTools[3] = (int)this.projectComposer.NudZebraHead4LayersPerCycl.Value;
      ZebraTools[4] = (int)this.projectComposer.NudZebraHead5LayersPerCycl.Value;

      // In zebra mode with every head set to zero layers there is nothing to cycle through.
      // Returning here also keeps GetZebraLayerToolIndex from taking a modulo by zero.
      if (cbScaffoldZebraMode.Checked && ZebraTools[0] == 0 && ZebraTools[1] == 0 && ZebraTools[2] == 0 && ZebraTools[3] == 0 && ZebraTools[4] == 0)
        return;

      // Despite the names, these are half-extents: the spinners hold half the scaffold length per
      // axis, and rc spans −CenterX..CenterX. Example: 10 and 10 give a 20 by 20 outline around
      // the origin.
      float CenterX = (float)(float)this.NUDScaffoldLinesX.Value, CenterY = (float)(float)this.NUDScaffoldLinesY.Value;
      float width = CenterX * 2;
      float height = CenterY * 2;
      float rotateAngle = 0;

      GraphicsPath path = new GraphicsPath();
      // The outline is built around the origin. The scaffold centre is applied later, by
      // GL.Translate in Draw3D and by the G54 offset in the G-code.
      RectangleF rc = new RectangleF(-CenterX, -CenterY, width, height);

      SkirtGap = (float)(float)this.NudScaffoldSkirtGap.Value;
      SkirtInterval = (float)(float)this.NUDScaffoldSkirtSpace.Value;
      int SkirtTimes = (int)this.NUDScaffoldSkirtTimes.Value;

      switch ((SCAFFOLDSHAPETYPE)this.cmbScaffoldShapeType.SelectedIndex)
      {
        case SCAFFOLDSHAPETYPE.RECT:
          path.AddRectangle(rc);
          int startIndex = 0;
          // Selects which rectangle side the square skirt starts on for each fill. Aligned
          // rectilinear and honeycomb start on the bottom side (3), the others on the left side
          // (0).
          switch(ScaffoldInfillType)
          {
            case SCAFFOLDINFILLTYPE.RECTLINER:
              startIndex = 0;
              break;
            case SCAFFOLDINFILLTYPE.ALIGNED_RECTLINER:
              startIndex = 3;
              break;
            case SCAFFOLDINFILLTYPE.WAVE:
              startIndex = 0;
              break;
            case SCAFFOLDINFILLTYPE.GYROID:
              startIndex = 0;
              break;
            case SCAFFOLDINFILLTYPE.HONEYCOMB:
              startIndex = 3;
              break;
          }
          // With a skirt count of zero, a single loop at a fixed gap of 5 is still built. The
          // avoid-jump pass below can use it, and it is cleared at the end of this method.
          MakeSpiralSquareSkirt(rc, SkirtTimes == 0 ? 5.0f : SkirtGap, SkirtInterval, SkirtTimes == 0 ? 1 : SkirtTimes, startIndex); //Create Skirt
          break;
        case SCAFFOLDSHAPETYPE.CIRCLE:
          path.AddEllipse(new RectangleF(-CenterX, -CenterY, width, height));
          // Flattening turns the ellipse's Bézier curves into straight segments, so PathPoints
          // becomes a polygon the infill code can clip against.
          path.Flatten();
          MakeSpiralRoundSkirt(rc, SkirtTimes == 0 ? 5.0f : SkirtGap, SkirtInterval, SkirtTimes == 0 ? 1 : SkirtTimes);       //Create Skirt
          break;
        // The G-code shape has no built-in outline here; its outline comes from the selected
        // action object further down.
        case SCAFFOLDSHAPETYPE.GCODE:
          break;
      }

      // The first skirt point takes precedence as the path start. The perimeter and infill
      // branches below fill FirstGcode only when this did not.
      if (SkirtTimes > 0 && this.ScaffoldSkirt.Count > 0)
      {
        IsFirstTimeForSkirtAnlge = true;
        FirstGcodeX = this.ScaffoldSkirt.First().X;
        FirstGcodeY = this.ScaffoldSkirt.First().Y;
        FirstGcodeZ = this.ScaffoldSkirt.First().Z;
      }

      List<PointF> Points = new List<PointF>();
      ActionObject selectedAO = this.projectComposer.GetSelectedActionObject();
      if (this.ScaffoldShapeType != SCAFFOLDSHAPETYPE.GCODE)
      {
        var bound = path.GetBounds();
        // A zero-sized outline produces no layers. The skirt built above is left in place.
        if (bound.Width == 0 || bound.Height == 0) return;

        foreach (PointF p in path.PathPoints)
        {
          Points.Add(new PointF(p.X, p.Y));
        }
      }
      else
      {
        if (selectedAO == null) return;
        // For a G-code outline the half-extents come from the selected object's bounds, so
        // perimeter scaling below is relative to that object's size.
        CenterX = (selectedAO.XMax - selectedAO.XMin) * 0.5f;
        CenterY = (selectedAO.YMax - selectedAO.YMin) * 0.5f;
        Points = selectedAO.GetOutline(0);

        if (Points == null || Points.Count == 0)
        {
          MessageBox.Show("There is no enough Information to make the scaffold in this Gcode file.\nCan't make the Scaffold with this Gcode you choose.\nPlease choose the another one.");
          return;
        }
      }

      float StartZ = (float)(float)this.NUDScaffoldStartZ.Value;
      if (cbScaffoldZebraMode.Checked)
      {
        StartZ = (float)(float)this.projectComposer.NudZebraZStart.Value;
      }
      // Without bias overrides, layers are NUDScaffoldLayerHeight apart and have no upper Z limit.
      float LayerHeight = (float)(float)this.NUDScaffoldLayerHeight.Value;
      float EndZ = float.MaxValue;
      bool IsInit_COPYBias = false;
      int tmpHeadsel = (int)projectComposer.NudHeadIndex.Value;    // Initialize first selected Head  
      // Takes the first enabled layer-height bias and uses its Delta as the layer height and its
      // Maximum as the Z limit. An EnableType of "LAYER" also switches on growing layer steps
      // further down.
      foreach (BIASItemCtrl ctrl in projectComposer.biasItemCtrlList)
      {
        if (ctrl.EnableType == "NORMAL")
        {
          continue;
        }
        if (ctrl.Function != BIAS_FUNCTIONTYPE.LAYERHEIGHTCONTROL)
        {
          continue;
        }
        if (ctrl.EnableType == "LAYER")
          IsInit_COPYBias = true;

        if (ctrl.Function == BIAS_FUNCTIONTYPE.LAYERHEIGHTCONTROL)
        {
          StartZ = ctrl.Start;
          LayerHeight = ctrl.Delta;
          EndZ = ctrl.Maximum;
          break;
        }


      }

      float ControlLayer = 0.0f;
      // Outside zebra mode the layer count comes straight from the layers spinner.
      int LoopCount = (int)NUDScaffoldZLayers.Value;
      int sumOfZebras = 0;
      if (cbScaffoldZebraMode.Checked)
      {
        EndZ = (float)(float)this.projectComposer.NudZebraZEnd.Value;
        if (EndZ == 0)
          EndZ = float.MaxValue;

        LayerHeight = (float)(float)this.projectComposer.NudZebraCycleLayerZ.Value;

        // In zebra mode, one cycle is the sum of all head layer counts and the cycle repeats
        // NudZebraCycleRepeatTimes times. Example: heads 2, 1, 0, 0, 0 with 3 repeats gives 9
        // layers; round trip doubles that to 18, with a cycle of 6.
        foreach (int layerForOneColor in ZebraTools)
        {
          sumOfZebras += layerForOneColor;
        }
        LoopCount = sumOfZebras * (int)this.projectComposer.NudZebraCycleRepeatTimes.Value;
        if (this.projectComposer.cbZebraRoundTripGcode.Checked)
        {
          LoopCount *= 2;
          sumOfZebras *= 2;
        }
      }

      ControlLayer = 0.0f;

      int i = 0;
      List<Point3D> points3D = new List<Point3D>();

      float zStep = LayerHeight;

      // The density path ignores the line-space spinner. In GetScaffoldIntervalFromDensity the
      // size arguments cancel out, so passing half-extents here rather than full sizes does not
      // change the result.
      IntervalLineByLine = (float)(float)NudScaffoldXYLineSpace.Value;
      if (this.chkScaffoldDensity.Checked)
      {
        IntervalLineByLine = GetScaffoldIntervalFromDensity((float)(float)NUDScaffoldDensity.Value, (float)(float)NudScaffoldNozzleDiameter.Value, (float)(float)this.NUDScaffoldLinesX.Value, (float)(float)this.NUDScaffoldLinesY.Value);
      }

      for (i = 0; i < LoopCount; i++)
      {
        // For a G-code outline each layer takes its own outline. A layer with none is skipped
        // entirely: no layer info is added and Z does not advance.
        if (this.ScaffoldShapeType == SCAFFOLDSHAPETYPE.GCODE)
        {
          if(Points!=null)Points.Clear();
          Points = selectedAO.GetOutline(i);
          if (Points == null || Points.Count == 0)
            continue;
        }

        ScaffoldLayerInfo info = new ScaffoldLayerInfo();
        if (cbScaffoldZebraMode.Checked)
        {
          // In zebra mode the head follows the cycle position; otherwise every layer uses the head
          // chosen in the composer.
          info.LayerToolIndex = GetZebraLayerToolIndex(i, sumOfZebras, ZebraTools);
        }
        else
          info.LayerToolIndex = tmpHeadsel;
        float xScale = 1.0f, yScale = 1f;
        int numPerimeterst = (int)this.NUDScaffoldPerimeterTimes.Value;
        // Each perimeter k is the outline scaled about the origin so that its half-extent shrinks
        // by k intervals. Example: half-width 10, interval 0.5, k = 2 gives xScale 0.9 and a
        // half-width of 9. This is an exact inset for rectangles but only proportional for other
        // shapes.
        for (int k = 0; k < numPerimeterst; k++)
        {
          xScale = (CenterX - IntervalLineByLine * k) / CenterX;
          yScale = (CenterY - IntervalLineByLine * k) / CenterY;
          List<Point3D> tmpPoints = new List<Point3D>();
          bool IsFirstPoint = true;

          foreach (PointF p in Points)
          {
            Point3D pt = new Point3D();
            pt.X = (float)(p.X * xScale);
            pt.Y = (float)(p.Y * yScale);
            pt.Z = ControlLayer;

            // Resets the start of the move chain to the first point of each perimeter.
            if (IsFirstPoint)
            {
              LastGcodeX = pt.X;
              LastGcodeY = pt.Y;
              LastGcodeZ = ControlLayer;
              IsFirstPoint = false;
            }

            tmpPoints.Add(pt);
          }
          info.Perimeters.Add(tmpPoints);

        }
        if (info.Perimeters.Count > 0)
        {
          ScaffoldLayerEndPoint = info.Perimeters.Last().Last();

          // Falls back to the first perimeter point as the path start when no skirt supplied one.
          if (!IsFirstTimeForSkirtAnlge)
          {
            IsFirstTimeForSkirtAnlge = true;
            FirstGcodeX = info.Perimeters.First().First().X;
            FirstGcodeY = info.Perimeters.First().First().Y;
            FirstGcodeZ = info.Perimeters.First().First().Z;
          }

        }

        // The infill boundary sits one more interval inside the innermost perimeter. Example: one
        // perimeter, half-width 10 and interval 0.5 give a scale of 0.95.
        xScale = (CenterX - IntervalLineByLine * numPerimeterst) / CenterX;
        yScale = (CenterY - IntervalLineByLine * numPerimeterst) / CenterY;
        points3D.Clear();

        // Despite their names, XMin and YMin end up holding the largest coordinates and XMax and
        // YMax the smallest, because of the starting values and comparisons below. The differences
        // taken afterwards are therefore positive sizes.
        float XMin = float.MinValue, YMin = float.MinValue;
        float XMax = float.MaxValue, YMax = float.MaxValue;

        foreach (PointF p in Points)
        {
          Point3D pt = new Point3D();

          pt.X = (float)(p.X) * xScale;
          pt.Y = (float)(p.Y) * yScale;
          XMin = (XMin > pt.X) ? XMin : pt.X;
          YMin = (YMin > pt.Y) ? YMin : pt.Y;

          XMax = (XMax < pt.X) ? XMax : pt.X;
          YMax = (YMax < pt.Y) ? YMax : pt.Y;

          points3D.Add(pt);
        }

        ScaffoldWidth = XMin - XMax;
        ScaffoldHeight = YMin - YMax;

        List<Point3D> infill = null;
        // Fewer than four points cannot enclose any infill. Appending the first point closes the
        // polygon, which the intersection and point-in-polygon helpers rely on to test the closing
        // edge.
        if (points3D.Count > 3)
        {
          points3D.Add(points3D.First());
          // In zebra round-trip mode the index is halved, so each layer and its reversed copy
          // share the same infill orientation.
          infill = GenerateScaffold(this.ScaffoldInfillType, points3D, IntervalLineByLine, (cbScaffoldZebraMode.Checked && projectComposer.cbZebraRoundTripGcode.Checked) ? i / 2 : i, ControlLayer, rotateAngle);
          if (infill != null && infill.Count > 0)
          {
            info.Infills.Add(infill);
            if (!IsFirstTimeForSkirtAnlge)
            {
              IsFirstTimeForSkirtAnlge = true;
              FirstGcodeX = infill.First().X;
              FirstGcodeY = infill.First().Y;
              FirstGcodeZ = infill.First().Z;
            }            
          }
        }

        info.LayerHeight = LayerHeight;
        info.LayerZ = ControlLayer;
        info.LayerIndex = i;

        // Rotates each perimeter so that it starts at the vertex nearest the infill start and
        // closes it. Only layers with infill are rotated.
        if (info.Infills.Count > 0 && info.Infills.First().Count > 0)
          SortPerimeterPoints(ref info.Perimeters, info.Infills.First().First());

        ScaffoldLayerInfos.Add(info);


        // A LAYER bias outside zebra mode makes the step grow with the layer index. With a height
        // of 0.2 the layers land at 0, 0.2, 0.6 and 1.2, instead of being evenly spaced.
        if (cbScaffoldZebraMode.Checked == false && IsInit_COPYBias)
        {
          zStep = (i + 1) * LayerHeight;
        }
        else
          zStep = LayerHeight;

        ControlLayer += zStep;

        // Stops once the next layer would rise above the limit; the layer just stored was still at
        // or below it.
        if (ControlLayer > EndZ)
        {
          break;
        }

        // Round trip: every built layer gets a reversed copy one step higher. The copy consumes
        // the next loop index, so the total layer count stays as computed above.
        if (cbScaffoldZebraMode.Checked && this.projectComposer.cbZebraRoundTripGcode.Checked)
        {
          if (infill != null)
          {
            i++;
            ScaffoldLayerInfo infoCopy = new ScaffoldLayerInfo();
            List<Point3D> infillCopy = new List<Point3D>();

            // The infill is copied back to front at the raised Z, so the copy retraces the
            // previous layer's path in the opposite direction.
            for (int j = infill.Count - 1; j >= 0; j--)
            {
              Point3D point = new Point3D();
              point.X = infill[j].X;
              point.Y = infill[j].Y;
              point.Z = ControlLayer;
              infillCopy.Add(point);
            }

            foreach (List<Point3D> perimeter in info.Perimeters)
            {
              List<Point3D> perimeterCopy = new List<Point3D>();
              for (int j = perimeter.Count - 1; j >= 0; j--)
              {
                perimeterCopy.Add(new Point3D(perimeter[j].X, perimeter[j].Y, ControlLayer));
              }
              infoCopy.Perimeters.Add(perimeterCopy);
            }

            infoCopy.Infills.Add(infillCopy);
            infoCopy.LayerZ = ControlLayer;
            infoCopy.LayerHeight = zStep;
            infoCopy.LayerIndex = i;
            infoCopy.LayerToolIndex = info.LayerToolIndex;
            ScaffoldLayerInfos.Add(infoCopy);

            ControlLayer += zStep;

            if (!IsFirstTimeForSkirtAnlge)
            {
              IsFirstTimeForSkirtAnlge = true;
              FirstGcodeX = info.Infills.First().First().X;
              FirstGcodeY = info.Infills.First().First().Y;
              FirstGcodeZ = info.Infills.First().First().Z;
            }

            if (ControlLayer > EndZ)
            {
              break;
            }
          }
        }
      }

      //Skirt Angle Adjusting for the first layer
      if (cmbScaffoldShapeType.SelectedIndex == (int)SCAFFOLDSHAPETYPE.CIRCLE)
        // Enable this funtion only for circle scaffold and Skirt times is bigger than 0
        if (SkirtTimes > 0)
        {
          ScaffoldLayerInfo firstinfo = ScaffoldLayerInfos.ElementAt(0);
          Point3D firstpt = new Point3D();
          // If the first layer has neither perimeters nor infill, the method returns here,
          // skipping the avoid-jump pass and the zero-count skirt clearing below.
          if (firstinfo.Perimeters.Count > 0)
            firstpt = firstinfo.Perimeters[0][0];
          else if (firstinfo.Infills.Count > 0)
            firstpt = firstinfo.Infills[0][0];
          else return;

          double angle = firstpt.X == 0 ? Math.PI / 2 : Math.Atan(firstpt.Y / firstpt.X);
          if (angle < 0) angle += Math.PI;
          double angle_degree = angle * 180 / Math.PI;

          float SoS = (float)Math.Cos(angle);
          float STh = (float)Math.Sin(angle);

          for (int j = 0; j < this.ScaffoldSkirt.Count; j++)
          {
            float x = this.ScaffoldSkirt[j].X;
            float y = this.ScaffoldSkirt[j].Y;

            // Standard 2D rotation by the computed angle, applied in place to the skirt points.
            this.ScaffoldSkirt[j].X = SoS * x - STh * y;
            this.ScaffoldSkirt[j].Y = STh * x + SoS * y;
          }
        }

      // Every layer after the first gets avoid points generated from the previous layer's last
      // move point, together with the skirt and shape. Draw3D and the G-code writer emit a layer's
      // AvoidPoints before its perimeters.
      if (this.cbScaffoldAvoidInternelJumpMode.Checked)
      {
        Point3D lastpt = null;
        foreach (ScaffoldLayerInfo tmpInfo in this.ScaffoldLayerInfos)
        {
          if (lastpt != null)
          {
            tmpInfo.GenerateAvoidPoints(lastpt, this.ScaffoldSkirt, this.ScaffoldShapeType);
          }
          lastpt = tmpInfo.GetLastMovePoint();
        }
      }

      // Removes the placeholder skirt built for a zero skirt count, after the avoid pass has used
      // it.
      if (SkirtTimes == 0)
        this.ScaffoldSkirt.Clear();

      GC.Collect();
      GC.WaitForPendingFinalizers();
    }

    /// <summary>
    /// Rotates each perimeter loop to start at the vertex nearest FirstPoint, then appends its new
    /// first point to close it. Example: [A, B, C, D] with C nearest becomes [C, D, A, B, C]. When
    /// the nearest index is 0 or none is found, the list is only closed.
    /// </summary>
    public void SortPerimeterPoints(ref List<List<Point3D>> Perimeters, Point3D FirstPoint)
    {
      double Dist = double.MaxValue;
      int index = -1;
      List<Point3D> tmpList = new List<Point3D>();
      foreach (List<Point3D> p in Perimeters)
      {
        int Count = p.Count;
        for (int i = 0; i < Count; i++)
        {
          double dist = Point3D.Distance(p[i], FirstPoint);
          if (Dist > dist)
          {
            index = i;
            Dist = dist;
          }
        }
        // Appending the wrapped tail and then removing the first Count entries rotates the list in
        // place, without a second buffer.
        if (index > 0)
        {
          for (int i = 0; i < Count; i++)
          {
            if (i + index < Count)
              p.Add(p[i + index]);
            else
            {
              p.Add(p[i + index - Count]);
            }
          }
          p.RemoveRange(0, Count);
        }
        p.Add(p.First());
      }
    }

    /// <summary>
    /// Density percentage from a line interval: 100 × (1 − Interval / 2 / √(w·h)), clamped to
    /// 0..100. Example: interval 2 with w = h = 10 gives 90. The spinner's minimum interval counts
    /// as 100%, and a zero area returns 0.
    /// </summary>
    public float GetScaffoldDensityFromInterval(float Interval, float w, float h, float filamentDiameter = 0.75f)
    {
      if (Interval == (float)this.NudScaffoldXYLineSpace.Minimum)
        return 100;

      float density = 100;

      float Value = (float)Math.Sqrt(w * h);

      if (Value == 0) return 0;

      float ValueState = Interval * 0.5f / Value;

      density = (1.0f - ValueState) * 100;

      if (density > 100)
        density = 100;

      if (density < 0)
        density = 0;

      return density;
    }

    /// <summary>
    /// Line interval from a density percentage. The average size appears in both factors and
    /// cancels, leaving Diameter × 2 × (200 − Density) / 100. Example: density 80 with a 1 mm
    /// nozzle gives 2.4 mm. A density of 0 returns float.MaxValue.
    /// </summary>
    public float GetScaffoldIntervalFromDensity(float Density, float Diameter, float w, float h)
    {
      if (Density == 0)
        return float.MaxValue;

      float AveValue = (w + h) / 2;

      float baseValue = Diameter * 2 / AveValue;

      float Interval = baseValue * AveValue * (200 - Density) * 0.01f;

      return Interval;
    }

    /// <summary>
    /// Computes the outline's bounds, then calls the generator for the chosen fill. With round trip
    /// on, it reorders the result so a layer begins where the previous one ended. Rectilinear does
    /// this by mirroring; the other fills do it by reversing odd layers.
    /// </summary>
    private List<Point3D> GenerateScaffold(SCAFFOLDINFILLTYPE Infill, List<Point3D> Points, float lineSpace, int LayerIndex, float LayerZ, float Angle = 0.0f)
    {
      PointF Center = new PointF();
      List<Point3D> list = new List<Point3D>();
      int index = 0;
      float XMin, YMin;
      XMin = YMin = float.MaxValue;
      float XMax, YMax;
      XMax = YMax = float.MinValue;
      foreach (Point3D pt in Points)
      {
        XMin = Math.Min(XMin, pt.X);
        YMin = Math.Min(YMin, pt.Y);
        XMax = Math.Max(XMax, pt.X);
        YMax = Math.Max(YMax, pt.Y);
      }

      float w = XMax - XMin;
      float h = YMax - YMin;
      Center.X = (XMax + XMin) / 2;
      Center.Y = (YMax + YMin) / 2;

      // Segs is the number of parts the connector between two infill rows is split into; every
      // shape uses 5, giving 4 boundary-following points per connector.
      int Segs = 0;
      switch ((SCAFFOLDSHAPETYPE)this.cmbScaffoldShapeType.SelectedIndex)
      {
        case SCAFFOLDSHAPETYPE.CIRCLE:
          Segs = 5;
          break;
        case SCAFFOLDSHAPETYPE.RECT:
          Segs = 5;
          break;
        case SCAFFOLDSHAPETYPE.GCODE:
          Segs = 5;
          break;
      }

      switch (Infill)
      {
        case SCAFFOLDINFILLTYPE.RECTLINER:
          // Plain rectilinear alternates 0° rows on even layers and 90° rows on odd layers, giving
          // a crosshatch.
          list = GenerateRectLinear(Points, new RectangleF(XMin, YMin, w, h), lineSpace, LayerZ, Segs, (LayerIndex % 2 == 0) ? 0 : 90);
          if (!cbScaffoldRT.Checked)
            break;
          // Compares on which side of the centre the previous layer's infill ended with where this
          // layer starts, per axis. Negating an axis mirrors about the origin, which is the
          // scaffold centre for rectangle and circle outlines.
          if(LayerIndex>0)
          {
            Point3D lastPt = ScaffoldLayerInfos[LayerIndex - 1].Infills.Last().Last();
            Point3D startPt = list.First();
            bool flipX = false;
            bool flipY = false;
            if (lastPt.X < Center.X)
            {
              if (startPt.X < Center.X) flipX = false; else flipX = true;
            }
            else
            {
              if (startPt.X > Center.X) flipX = false; else flipX = true;
            }

            if (lastPt.Y < Center.Y)
            {
              if (startPt.Y < Center.Y) flipY = false; else flipY = true;
            }
            else
            {
              if (startPt.Y > Center.Y) flipY = false; else flipY = true;
            }

            for (int i=0;i<list.Count;i++)
            {
              if (flipX) list[i].X *= -1;
              if (flipY) list[i].Y *= -1;
            }

          }                        
          break;
        case SCAFFOLDINFILLTYPE.ALIGNED_RECTLINER:
          // Aligned rectilinear keeps every layer at 45°; round trip then reverses odd layers so
          // they retrace the even ones.
          list = GenerateRectLinear(Points, new RectangleF(XMin, YMin, w, h), lineSpace, LayerZ, Segs, 45);
          if (!cbScaffoldRT.Checked)
            break;
          if (LayerIndex % 2 == 1) list.Reverse();
          break;
        case SCAFFOLDINFILLTYPE.WAVE:
          list = GenerateWave(Points, new RectangleF(XMin, YMin, w, h), lineSpace, LayerZ, Segs, 0);
          if (!cbScaffoldRT.Checked)
            break;
          if (LayerIndex % 2 == 1) list.Reverse();
          break;
        case SCAFFOLDINFILLTYPE.GYROID:
          list = GenerateGyroid(Points, new RectangleF(XMin, YMin, w, h), LayerZ, lineSpace, Segs);
          if (!cbScaffoldRT.Checked)
            break;
          if (LayerIndex % 2 == 1) list.Reverse();
          break;
        case SCAFFOLDINFILLTYPE.HONEYCOMB:
          // Honeycomb rows are rotated 30°; the size argument after it is not used inside the
          // generator.
          list = GenerateHoneycomb(Points, new RectangleF(XMin, YMin, w, h), lineSpace, LayerZ, Segs, 30, 0.3f);
          if (!cbScaffoldRT.Checked)
            break;
          if (LayerIndex % 2 == 1) list.Reverse();
          break;
      }
      return list;
    }

    /// <summary>
    /// Fills the polygon with parallel rows Angle degrees off the X axis, interval apart. Each row
    /// is clipped against the polygon, and the rows are joined in a zigzag with connectors that
    /// follow the boundary.
    /// </summary>
    private List<Point3D> GenerateRectLinear(List<Point3D> Points, RectangleF Bound, float interval, float LayerZ, int Segs, float Angle = 30)
    {
      List<Point3D> list = new List<Point3D>();
      // Centres the leftover space. Example: height 10 with interval 3 leaves 1, so rows begin 0.5
      // in from the top and fall at 0.5, 3.5, 6.5 and 9.5.
      float start = Bound.Height % interval / 2;

      int sign = 1;

      double ctheta = Angle * Math.PI / 180;
      float cosctheta = (float)Math.Cos(ctheta);
      float sinctheta = (float)Math.Sin(ctheta);
      float X1, X2;

      float cline1 = Bound.Top + start, cline2 = Bound.Bottom;
      X1 = Bound.Left; X2 = Bound.Right;

      // Projects two opposite bound corners onto the row normal to get the range of row offsets
      // that can touch the bounds.
      X1 = cosctheta * Bound.Left - sinctheta * (Bound.Top + start);
      cline1 = sinctheta * Bound.Left + cosctheta * (Bound.Top + start);
      X2 = cosctheta * Bound.Right - sinctheta * (Bound.Bottom + start);
      cline2 = sinctheta * Bound.Right + cosctheta * (Bound.Bottom + start);

      float Min = cline1 < cline2 ? cline1 : cline2;
      float Max = cline1 < cline2 ? cline2 : cline1;



      for (float current = Min; current <= Max; current += interval)
      {
        PointF ptf1 = new PointF();
        PointF ptf2 = new PointF();
        // Each row is a very long line at perpendicular offset current, running along (cos, sin),
        // so it always spans the whole polygon.
        ptf1.X = cosctheta * (Bound.Left - 100000) - sinctheta * current;
        ptf2.X = cosctheta * (Bound.Right + 100000) - sinctheta * current;
        ptf1.Y = sinctheta * (Bound.Left - 100000) + cosctheta * current;
        ptf2.Y = sinctheta * (Bound.Right + 100000) + cosctheta * current;
        // ForceRemove is off here, so hits close to a polygon vertex are kept for rows.
        List<Point3D> Points2 = GetInteractionPolygonAndLine(Points, ptf1, ptf2, LayerZ, false);
        // Alternating the sort direction makes every other row run backward, producing one
        // continuous zigzag. sign flips even for rows with no hits, so the alternation follows row
        // position.
        if (sign == 1)
        {
          if (Math.Abs(Angle) <= 45) Points2.Sort((Point3D a, Point3D b) => { return a.X < b.X ? -1 : 1; });
          else Points2.Sort((Point3D a, Point3D b) => { return a.Y < b.Y ? -1 : 1; });
        }
        else
        {
          if (Math.Abs(Angle) <= 45) Points2.Sort((Point3D a, Point3D b) => { return a.X < b.X ? 1 : -1; });
          else Points2.Sort((Point3D a, Point3D b) => { return a.Y < b.Y ? 1 : -1; });

        }
        sign *= -1;
        if (Points2.Count == 0)
          continue;

        if (list.Count > 0)
        {
          Point3D ptEnd = list.Last();
          Point3D ptStart = Points2.First();
          // k2 is the slope perpendicular to the straight jump from the last row's end to the next
          // row's start.
          float k2 = -1 / ((ptEnd.Y - ptStart.Y) / (ptEnd.X - ptStart.X));
          int NumCross = Segs;

          // Samples the jump at fractions 1/Segs … (Segs−1)/Segs. Through each sample it casts a
          // perpendicular line and keeps the polygon hit nearest that sample, so the connector
          // hugs the outline rather than crossing open infill.
          for (float index = 1.0f; index < NumCross; index++)
          {
            float tmpx = (ptEnd.X - (ptEnd.X - ptStart.X) * (index / NumCross));
            float tmpy = (ptEnd.Y - (ptEnd.Y - ptStart.Y) * (index / NumCross));
            float d2 = tmpy - k2 * tmpx;
            ptf1.X = tmpx - Bound.Width * 2;
            ptf1.Y = k2 * ptf1.X + d2;
            ptf2.X = tmpx + Bound.Width * 2;
            ptf2.Y = k2 * ptf2.X + d2;
            List<Point3D> Points3 = GetInteractionPolygonAndLine(Points, ptf1, ptf2, LayerZ);
            Points3.Sort((Point3D aa, Point3D bb) => { return ((aa.X - tmpx) * (aa.X - tmpx) + (aa.Y - tmpy) * (aa.Y - tmpy)) < ((bb.X - tmpx) * (bb.X - tmpx) + (bb.Y - tmpy) * (bb.Y - tmpy)) ? -1 : 1; });
            if (Points3.Count > 1)
              list.Add(Points3.ElementAt(0));
          }
        }
        list.AddRange(Points2);

      }

      return list;
    }

    /// <summary>
    /// Wave infill: one sampled sine curve is shifted to each row offset, rotated, and kept only
    /// where the samples fall inside the polygon. Rows are joined with the same zigzag sort and
    /// boundary connectors as the rectilinear fill.
    /// </summary>
    private List<Point3D> GenerateWave(List<Point3D> Points, RectangleF Bound, float interval, float LayerZ, int Segs, float Angle = 0)
    {
      float start = Bound.Height % interval / 2;

      List<Point3D> result = new List<Point3D>();
      int sign = 1;

      double ctheta = Angle * Math.PI / 180;
      float cosctheta = (float)Math.Cos(ctheta);
      float sinctheta = (float)Math.Sin(ctheta);
      List<PointF> rotatedPoints = new List<PointF>();
      float X1, X2;

      float cline1 = Bound.Top + start, cline2 = Bound.Bottom;
      X1 = Bound.Left; X2 = Bound.Right;
      X1 = cosctheta * Bound.Left - sinctheta * (Bound.Top + start);
      cline1 = sinctheta * Bound.Left + cosctheta * (Bound.Top + start);
      X2 = cosctheta * Bound.Right - sinctheta * (Bound.Bottom + start);
      cline2 = sinctheta * Bound.Right + cosctheta * (Bound.Bottom + start);

      float maxsize = Bound.Width > Bound.Height ? Bound.Width : Bound.Height;
      // Amplitude is 0.45 × interval, so neighbouring rows one interval apart keep a 0.1 ×
      // interval gap at their peaks. The period is 2π × interval / 2.5, about 2.5 mm for an
      // interval of 1.
      for (float x = 0; x < maxsize * 2; x += 0.1f)
      {
        PointF p = new PointF();
        p.X = x;
        p.Y = (float)(interval * 0.45f * Math.Sin(1f / interval * 2.5f * x));
        rotatedPoints.Add(p);
      }

      for (float index = cline1; index <= cline2; index += interval)
      {
        List<Point3D> points = new List<Point3D>();
        foreach (PointF p in rotatedPoints)
        {
          Point3D pt = new Point3D();
          // Shifts the curve left by half the larger size before rotating, so the sample run spans
          // the bounds.
          pt.X = cosctheta * (p.X + Bound.Left - maxsize * 0.5f) - sinctheta * (p.Y + index);
          pt.Y = sinctheta * (p.X + Bound.Left - maxsize * 0.5f) + cosctheta * (p.Y + index);
          pt.Z = LayerZ;
          if (IsInPolygon(Points, pt.ToPointF()))
          {
            points.Add(pt);
          }
        }

        if (sign == 1)
        {
          if (Angle <= 45) points.Sort((Point3D a, Point3D b) => { return a.X < b.X ? -1 : 1; });
          else points.Sort((Point3D a, Point3D b) => { return a.Y < b.Y ? -1 : 1; });
        }
        else
        {
          if (Angle <= 45) points.Sort((Point3D a, Point3D b) => { return a.X < b.X ? 1 : -1; });
          else points.Sort((Point3D a, Point3D b) => { return a.Y < b.Y ? 1 : -1; });
        }
        sign *= -1;

        if (points.Count == 0)
          continue;

        if (result.Count > 0)
        {
          Point3D ptEnd = result.Last();
          Point3D ptStart = points.First();
          float k2 = -1 / ((ptEnd.Y - ptStart.Y) / (ptEnd.X - ptStart.X));
          float NumCross = Segs;

          PointF ptf1 = new PointF();
          PointF ptf2 = new PointF();

          for (float crossIndex = 1.0f; crossIndex < NumCross; crossIndex++)
          {
            float tmpx = (ptEnd.X - (ptEnd.X - ptStart.X) * (crossIndex / NumCross));
            float tmpy = (ptEnd.Y - (ptEnd.Y - ptStart.Y) * (crossIndex / NumCross));
            float d2 = tmpy - k2 * tmpx;

            ptf1.X = tmpx - Bound.Width * 2;
            ptf1.Y = k2 * ptf1.X + d2;
            ptf2.X = tmpx + Bound.Width * 2;
            ptf2.Y = k2 * ptf2.X + d2;
            List<Point3D> Points3 = GetInteractionPolygonAndLine(Points, ptf1, ptf2, LayerZ, true);
            Points3.Sort((Point3D aa, Point3D bb) => { return ((aa.X - tmpx) * (aa.X - tmpx) + (aa.Y - tmpy) * (aa.Y - tmpy)) < ((bb.X - tmpx) * (bb.X - tmpx) + (bb.Y - tmpy) * (bb.Y - tmpy)) ? -1 : 1; });
            if (Points3.Count > 1)
              result.Add(Points3.ElementAt(0));
          }
        }
        result.AddRange(points);

      }
      return result;
    }

    /// <summary>
    /// Z component of the 2D cross product; make_one_period uses its magnitude, which is twice the
    /// area of a triangle, to test whether a curve segment is flat enough.
    /// </summary>
    public double cross2(PointF pt1, PointF pt2)
    {
      return pt1.X * pt2.Y - pt1.Y * pt2.X;
    }

    /// <summary>
    /// Samples one gyroid wave with adaptive density. It starts at quarter-period steps up to
    /// max(2π, width), then repeatedly inserts the midpoint of any pair whose midpoint leaves the
    /// chord by more than the tolerance. It stops when a pass adds nothing.
    /// </summary>
    private List<PointF> make_one_period(double width, double scaleFactor, double z_cos, double z_sin, bool vertical, bool flip, double tolerance)
    {
      List<PointF> one_period = new List<PointF>();
      double delta_angle = Math.PI / 2;
      double total_angle = Math.Max(2 * Math.PI, width);

      for (double angle = 0; angle < total_angle - EPSILON; angle += delta_angle)
      {
        one_period.Add(new PointF((float)angle, (float)f(angle, z_sin, z_cos, vertical, flip)));
      }
      one_period.Add(new PointF((float)total_angle, (float)f(total_angle, z_sin, z_cos, vertical, flip)));

      while (true)
      {
        int currentCount = one_period.Count;
        // Only the pairs present at the start of the pass are tested, because new midpoints are
        // appended at the end. The sort afterwards puts them back in X order for the next pass.
        for (int i = 1; i < currentCount; i++)
        {
          PointF first = one_period[i - 1];
          PointF second = one_period[i];

          double x = first.X + (second.X - first.X) / 2;
          double y = f(x, z_sin, z_cos, vertical, flip);
          PointF to_check = new PointF((float)x, (float)y);

          if (Math.Abs(cross2(new PointF(to_check.X - first.X, to_check.Y - first.Y),
                                    new PointF(to_check.X - second.X, to_check.Y - second.Y))) > tolerance * tolerance)
          {
            one_period.Add(to_check);
          }
        }

        if (currentCount == one_period.Count) // no more points added
        {
          break;
        }
        else
        {
          one_period.Sort((PointF a, PointF b) => { return a.X < b.X ? -1 : 1; });
        }
      }

      return one_period;
    }

    /// <summary>
    /// Returns the wave's second coordinate at position x for the slice whose angle has sine z_sin
    /// and cosine z_cos. It sums the arcsines of a/l and c/l, with l the length of (a, b), plus
    /// π/2, or π when vertical. inv adds π to x when the relevant trig value is negative, and flip
    /// shifts c's phase by π to give the mirrored wave.
    /// </summary>
    private static double f(double x, double z_sin, double z_cos, bool vertical, bool flip)
    {
      if (vertical)
      {
        var inv = (z_cos < 0 ? Math.PI : 0) + Math.PI;
        double a = Math.Sin(x + inv), b = -z_cos;
        double c = z_sin * Math.Cos(x + inv + (flip ? Math.PI : 0));
        double l = Math.Sqrt(a * a + b * b);
        return Math.Asin(a / l) + Math.Asin(c / l) + Math.PI;
      }
      else
      {
        var inv = z_sin < 0 ? Math.PI : 0;
        double a = Math.Cos(x + inv), b = -z_sin;
        double c = z_cos * Math.Sin(x + inv + (flip ? 0 : Math.PI));
        double l = Math.Sqrt(a * a + b * b);
        return Math.Asin(a / l) + Math.Asin(c / l) + Math.PI / 2;
      }
    }

    /// <summary>
    /// Note the argument order: bounds first, value last.
    /// </summary>
    public double clamp(double min, double max, double value)
    {
      if (min > value)
        return min;
      if (max < value)
        return max;
      return value;
    }

    /// <summary>
    /// Makes one row of the gyroid: it shifts the sampled period by offset, clamps the result to
    /// 0..height, swaps axes for vertical rows and scales to millimetres. Example: a point with y
    /// 2.0, offset π and height 5 becomes 5 before scaling.
    /// </summary>
    private List<PointF> make_wave(List<PointF> one_period, double width, double height, double offset, double scaleFactor, double z_cos, double z_sin, bool vertical, bool flip)
    {
      List<PointF> one_period_ = one_period;
      double width_ = one_period_.Last().X;
      bool flip_ = false;

      List<PointF> wave = new List<PointF>(one_period_.Count);
      foreach (PointF point in one_period_)
      {
        PointF pt = new PointF(point.X, point.Y);
        pt.Y += (float)offset;
        pt.Y = (float)clamp(0, height, pt.Y);
        if (vertical)
        {
          float buf = pt.Y;
          pt.Y = pt.X;
          pt.X = buf;
        }
        wave.Add(new PointF((float)(pt.X * scaleFactor), (float)(pt.Y * scaleFactor)));
      }

      return wave;
    }

    public double unscale(double v) { return v * SCALING_FACTOR; }
    public double scale_(double val) { return val / SCALING_FACTOR; }


    /// <summary>
    /// Gyroid infill in a scaled wave space. It picks horizontal or vertical rows from the layer
    /// angle, builds a normal and a flipped period, and lays rows π apart. The normal row runs
    /// forward and the flipped row runs backward, and each point is kept only if it lies inside the
    /// polygon.
    /// </summary>
    private List<Point3D> GenerateGyroid(List<Point3D> Points, RectangleF Bound, float LayerZ, float interval, int Segs)
    {
      List<Point3D> polylines = new List<Point3D>();

      // Multiplying by 0.1 and then scaling by 1/0.1 leaves z numerically equal to LayerZ.
      double z = scale_(LayerZ * 0.1f); // to scale
      if (interval == 100)
        interval = 95;
      // Example: an interval of 1 gives density 0.005, a scale factor of 0.05 / 0.244 ≈ 0.205 and
      // a tolerance of 0.0025 / 0.0205 ≈ 0.12.
      double density = interval * 0.005;

      double area_w = 2.44;
      double line_w_min = 0.2;
      double support_fill_line_width = 0.1;
      double gyroid_fill_line_width = Math.Max(0.0, support_fill_line_width * area_w);
      double infill_multiplier = Math.PI;
      double fillAngle = Math.PI / 2;

      double scaleFactor = scale_(density) / gyroid_fill_line_width;
      double tolerance = Math.Min(density / 2, line_w_min) / unscale(scaleFactor);

      double one_period_xx = (scale_(density) / gyroid_fill_line_width);
      double w = Bound.Width / one_period_xx + 1;
      double h = Bound.Height / one_period_xx + 1;

      double rotate_fill_angle = z / (scaleFactor);

      double z_sin = Math.Sin(rotate_fill_angle);
      double z_cos = Math.Cos(rotate_fill_angle);

      // When the slice is closer to the cosine phase, rows run vertically; width and height then
      // swap so the same row loop works in both orientations.
      bool endsWithVerticalLine = Math.Abs(z_sin) <= Math.Abs(z_cos);

      double start_offset_y = 0;
      double end_offset_y = h;
      bool flip_first = true;
      if (endsWithVerticalLine)
      {
        flip_first = false;
        start_offset_y = -infill_multiplier;
        end_offset_y = w - fillAngle;

        //swap width and height
        double buf = w;
        w = h;
        h = buf;
      }

      List<PointF> one_period = make_one_period(w, scaleFactor, z_cos, z_sin, endsWithVerticalLine, flip_first, tolerance);

      flip_first = !flip_first;
      List<PointF> one_period_flip = make_one_period(w, scaleFactor, z_cos, z_sin, endsWithVerticalLine, flip_first, tolerance);

      // Places the wave grid at minus half the bound size, that is around the origin, rather than
      // at the bound's own corner.
      Point3D offset = new Point3D(-(float)Bound.Width * 0.5f, -(float)Bound.Height * 0.5f, LayerZ);

      List<PointF> points;

      double step = Math.PI;

      for (double y = start_offset_y; y < end_offset_y + EPSILON; y += step)
      {
        points = make_wave(one_period, w, h, y, scaleFactor, z_cos, z_sin, endsWithVerticalLine, flip_first);

        foreach (PointF pt in points)
        {
          Point3D p = new Point3D(pt.X + offset.X, pt.Y + offset.Y, LayerZ);
          if (IsInPolygon(Points, p.ToPointF()))
          {
            polylines.Add(p);
          }
        }

        y += step;

        if (y < end_offset_y + EPSILON)
        {
          points = make_wave(one_period_flip, w, h, y, scaleFactor, z_cos, z_sin, endsWithVerticalLine, flip_first);
          // Sorting the flipped row in descending order makes it run back along the row, so
          // consecutive rows form a zigzag.
          if (endsWithVerticalLine)
            points.Sort((PointF a, PointF b) => { return a.Y > b.Y ? -1 : 1; });
          else
            points.Sort((PointF a, PointF b) => { return a.X > b.X ? -1 : 1; });

          foreach (PointF pt in points)
          {
            Point3D p = new Point3D(pt.X + offset.X, pt.Y + offset.Y, LayerZ);

            if (IsInPolygon(Points, p.ToPointF()))
            {
              polylines.Add(p);
            }
          }
        }

      }

      return polylines;
    }

    /// <summary>
    /// Returns five points of one half-hexagon step: a flat run, a slanted rise to depth size/2 −
    /// gap, another flat run and a slant back. The step's X length is 3 × size/√3, equal to the
    /// stepX used by GenerateHoneycomb, so consecutive steps join. Example: size 1, gap 0.2 gives
    /// (0,−0.2), (0.577,−0.2), (0.866,−0.3), (1.443,−0.3), (1.732,−0.2).
    /// </summary>
    public PointF[] SegemntHoneyComb(float x, bool UpDown, float size, float gap = 0.75f)
    {
      float cy = size * 0.5f; // y cordinates
      // 4 × (size/2/√3) = 2·size/√3; iferror below is half of that, the hexagon side length for a
      // flat-to-flat height of size.
      float cx = (float)(4 * (size / 2 / 1.732f));
      PointF[] p = new PointF[5];

      float iferror = cx * 0.5f;
      if (UpDown)
      {
        p[0].X = x;
        p[0].Y = -gap;
        p[1].X = x + iferror;
        p[1].Y = -gap;
        p[2].X = p[1].X + iferror / 2;
        p[2].Y = gap - cy;
        p[3].X = p[2].X + iferror;
        p[3].Y = p[2].Y;
        p[4].X = p[3].X + iferror / 2;
        p[4].Y = -gap;
      }
      else
      {
        p[0].X = x;
        p[0].Y = gap;
        p[1].X = x + iferror;
        p[1].Y = gap;
        p[2].X = p[1].X + iferror / 2;
        p[2].Y = -gap + cy;
        p[3].X = p[2].X + iferror;
        p[3].Y = p[2].Y;
        p[4].X = p[3].X + iferror / 2;
        p[4].Y = gap;
      }

      return p;
    }

    /// <summary>
    /// Standalone form of the connector logic in the infill generators. It returns up to step−1
    /// polygon points, each the hit nearest a sample on the segment ptFirst–ptSecond along a
    /// perpendicular line, and accepts a sample even when only one hit exists.
    /// </summary>
    public List<Point3D> GetPointsLineByLine(List<Point3D> Points, Point3D ptFirst, Point3D ptSecond, float LayerZ, int step = 5)
    {
      PointF ptf1 = new PointF();
      PointF ptf2 = new PointF();
      float LayerHeight = ptFirst.Z;

      float k1 = (ptFirst.Y - ptSecond.Y) / (ptFirst.X - ptSecond.X);
      float k2 = -1 / k1;
      List<Point3D> ptFinal = new List<Point3D>();
      for (float index = 1.0f; index < step; index++)
      {
        float tmpx = (ptFirst.X - (ptFirst.X - ptSecond.X) * (index / step));
        float tmpy = (ptFirst.Y - (ptFirst.Y - ptSecond.Y) * (index / step));
        float d2 = tmpy - k2 * tmpx;
        ptf1.X = tmpx - 10000;
        ptf1.Y = k2 * ptf1.X + d2;
        ptf2.X = tmpx + 10000;
        ptf2.Y = k2 * ptf2.X + d2;

        List<Point3D> Points3 = GetInteractionPolygonAndLine(Points, ptf1, ptf2, LayerZ, true);
        Points3.Sort((Point3D aa, Point3D bb) => { return ((aa.X - tmpx) * (aa.X - tmpx) + (aa.Y - tmpy) * (aa.Y - tmpy)) < ((bb.X - tmpx) * (bb.X - tmpx) + (bb.Y - tmpy) * (bb.Y - tmpy)) ? -1 : 1; });
        if (Points3.Count > 0)
          ptFinal.Add(Points3.ElementAt(0));
      }

      return ptFinal;
    }

    /// <summary>
    /// Generate Honey comb on Scaffold according to the Scaffold properties
    /// </summary>
    /// <param name="Points">Polygon Points</param>
    /// <param name="Bound">Bound of the polygon</param>
    /// <param name="interval">X-Y Line Space</param>
    /// <param name="LayerZ">Layer height</param>
    /// <param name="Segs">Number of Segments</param>
    /// <param name="Angle">Angle for Honeycomb</param>
    /// <param name="filameterDiameter">Diameter of filament</param>
    /// <returns></returns>
    private List<Point3D> GenerateHoneycomb(List<Point3D> Points, RectangleF Bound, float interval, float LayerZ, int Segs, float Angle = 0, float filameterDiameter = 0.75f)
    {
      // Honeycomb infill: a row is a strip of half-hexagons out along one side and back along the
      // mirrored side, repeated every interval and rotated by Angle. It is clipped to the polygon
      // with boundary points added wherever the path crosses the outline.
      float start = Bound.Height % interval / 2;

      List<Point3D> result = new List<Point3D>();
      int sign = 1;

      double ctheta = Angle * Math.PI / 180;
      float cosctheta = (float)Math.Cos(ctheta);
      float sinctheta = (float)Math.Sin(ctheta);
      float X1, X2;

      float cline1 = Bound.Top + start, cline2 = Bound.Bottom;
      X1 = Bound.Left; X2 = Bound.Right;

      X1 = cosctheta * Bound.Left - sinctheta * (Bound.Top + start);
      cline1 = sinctheta * Bound.Left + cosctheta * (Bound.Top + start);
      X2 = cosctheta * Bound.Right - sinctheta * (Bound.Bottom + start);
      cline2 = sinctheta * Bound.Right + cosctheta * (Bound.Bottom + start);

      float maxSize = ((Bound.Width > Bound.Height) ? Bound.Width : Bound.Height) * 2;
      float interval2 = interval * 1.5f;
      float stepX = (float)(4 * (interval / 2 / 1.732f)) * 1.5f;
      List<PointF> positive = new List<PointF>();
      List<PointF> negative = new List<PointF>();

      List<PointF> points = new List<PointF>();

      for (float x = 0; x < maxSize; x += stepX)
      {
        positive.AddRange(SegemntHoneyComb(x, true, interval, 0.2f));
        negative.AddRange(SegemntHoneyComb(x, false, interval, 0.2f));
      }
      // The mirrored strip is reversed, so each row runs out along one zigzag and back along the
      // other, closing a line of cells.
      negative.Reverse();
      points.AddRange(positive);
      points.AddRange(negative);

      List<Point3D> crossing = new List<Point3D>();

      for (float index = cline1; index <= cline2; index += interval)
      {
        List<Point3D> points2 = new List<Point3D>();
        PointF prep = new PointF();
        foreach (PointF p in points)
        {
          PointF ptCurrent = new PointF();
          ptCurrent.X = cosctheta * (p.X + Bound.Left - Bound.Width * 0.5f) - sinctheta * (p.Y + index);
          ptCurrent.Y = sinctheta * (p.X + Bound.Left - Bound.Width * 0.5f) + cosctheta * (p.Y + index);

          if (IsInPolygon(Points, ptCurrent))
          {
            // A PointF with both coordinates zero counts as empty, which marks the first point of
            // a row as having no predecessor.
            if (!prep.IsEmpty)
            {
              // On each inside/outside transition, the exact crossing of the outline is inserted,
              // so the clipped path meets the boundary instead of stopping at the last inside
              // sample.
              if (!IsInPolygon(Points, prep))
              {
                crossing = GetInteractionPolygonAndLine(Points, prep, ptCurrent, LayerZ, true);
                if (crossing.Count > 0)
                  points2.Add(crossing.ElementAt(0));
              }
            }
            points2.Add(new Point3D(ptCurrent.X, ptCurrent.Y, LayerZ));
          }
          else
          {
            if (!prep.IsEmpty)
            {
              if (IsInPolygon(Points, prep))
              {
                crossing = GetInteractionPolygonAndLine(Points, prep, ptCurrent, LayerZ, true);
                if (crossing.Count > 0)
                  points2.Add(crossing.ElementAt(0));
              }
            }
          }
          prep = ptCurrent;
        }

        if (points2.Count == 0)
          continue;

        if (result.Count > 0)
        {
          Point3D ptEnd = result.Last();
          Point3D ptStart = points2.First();
          float k2 = -1 / ((ptEnd.Y - ptStart.Y) / (ptEnd.X - ptStart.X));
          int NumCross = Segs;

          PointF ptf1 = new PointF();
          PointF ptf2 = new PointF();

          for (float tmpIndex = 1.0f; tmpIndex < NumCross; tmpIndex++)
          {
            float tmpx = (ptEnd.X - (ptEnd.X - ptStart.X) * (tmpIndex / NumCross));
            float tmpy = (ptEnd.Y - (ptEnd.Y - ptStart.Y) * (tmpIndex / NumCross));
            float d2 = tmpy - k2 * tmpx;

            ptf1.X = tmpx - Bound.Width * 2;
            ptf1.Y = k2 * ptf1.X + d2;
            ptf2.X = tmpx + Bound.Width * 2;
            ptf2.Y = k2 * ptf2.X + d2;

            List<Point3D> Points3 = GetInteractionPolygonAndLine(Points, ptf1, ptf2, LayerZ);

            Points3.Sort((Point3D aa, Point3D bb) => { return ((aa.X - tmpx) * (aa.X - tmpx) + (aa.Y - tmpy) * (aa.Y - tmpy)) < ((bb.X - tmpx) * (bb.X - tmpx) + (bb.Y - tmpy) * (bb.Y - tmpy)) ? -1 : 1; });
            if (Points3.Count > 1)
              result.Add(Points3.ElementAt(0));
          }
        }
        result.AddRange(points2);
      }
      return result;
    }

    /// <summary>
    /// Check if there is corssing point between the line segment and polygon 
    /// The polygon is provided using Point3D list.
    /// </summary>
    /// <param name="Points">Polygon Points</param>
    /// <param name="pt1">First point of the line segment</param>
    /// <param name="pt2">Second point of the line segment</param>
    /// <param name="LayerZ">Layer Height</param>
    /// <param name="ForceRemove">Flag to control whether force removing the same point  </param>
    /// <returns></returns>
    public List<Point3D> GetInteractionPolygonAndLine(List<Point3D> Points, PointF pt1, PointF pt2, float LayerZ, bool ForceRemove = true)
    {
      // PointF.Empty marks that no edge has started yet; the first vertex only seeds prePoint.
      PointF prePoint = PointF.Empty;

      List<Point3D> results = new List<Point3D>();
      foreach (Point3D pt in Points)
      {
        if (prePoint == PointF.Empty)
        {
          prePoint = pt.ToPointF();
          continue;
        }
        // Tests each polygon edge, from the previous vertex to this one, against the segment
        // pt1–pt2. The polygon must be closed, with its first point repeated at the end, for the
        // closing edge to be tested.
        PointF interPoint = FindLineIntersection(prePoint, pt.ToPointF(), pt1, pt2);
        prePoint = pt.ToPointF();

        // reject empty !!!
        if (interPoint == PointF.Empty)
          continue;
        if (float.IsNaN(interPoint.X) || float.IsNaN(interPoint.Y))
          continue;

        // remove some bad points
        // this code presumes closed polygon 
        if (ForceRemove && (Math.Abs(prePoint.X - interPoint.X) < 0.05 || Math.Abs(prePoint.Y - interPoint.Y) < 0.05))
        {
          continue; // remove BAD points
        }

        results.Add(new Point3D(interPoint.X, interPoint.Y, LayerZ));
      }

      return results;
    }


    /// <summary>
    /// Finds the intersection between two lines.
    /// Returns an empty PointF if there is no intersection.
    /// </summary>
    /// <param name="start1">Starting location of the first line</param>
    /// <param name="end1">Ending location of the first line</param>
    /// <param name="start2">Starting location of the second line</param>
    /// <param name="end2">Ending location of the second line</param>
    public static PointF FindLineIntersection(PointF start1, PointF end1, PointF start2, PointF end2)
    {
      // Cross product of the two directions; zero means the segments are parallel or collinear.
      float denominator = ((end1.X - start1.X) * (end2.Y - start2.Y)) - ((end1.Y - start1.Y) * (end2.X - start2.X));

      //  AB & CD are parallel 
      if (denominator == 0)
        return PointF.Empty;

      float numerator = ((start1.Y - start2.Y) * (end2.X - start2.X)) - ((start1.X - start2.X) * (end2.Y - start2.Y));
      float r = numerator / denominator;

      numerator = ((start1.Y - start2.Y) * (end1.X - start1.X)) - ((start1.X - start2.X) * (end1.Y - start1.Y));
      float s = numerator / denominator;

      // r is the position along the first segment and s the position along the second; both must
      // be in 0..1 for the segments themselves to meet. Example: (0,0)–(2,0) against (1,−1)–(1,1)
      // gives r = s = 0.5 and the point (1,0).
      if ((r < 0 || r > 1) || (s < 0 || s > 1))
      {
        return PointF.Empty;
      }

      return new PointF() { X = start1.X + (r * (end1.X - start1.X)), Y = start1.Y + (r * (end1.Y - start1.Y)) };
    }

    /// <summary>
    /// Return whether point is in the polygon by ray casting
    /// The polygon is provided using Point3D list.
    /// </summary>
    /// <param name="polygon">Polygon as Point3D list collection</param>
    /// <param name="point">Point to be tested</param>
    /// <returns></returns>
    public static bool IsInPolygon(List<Point3D> polygon, PointF point)
    {
      bool inside = false;

      // Make sure the Polyhgon is closed
      var previous = polygon.Last();

      // Even-odd ray casting toward −X. previous starts at the last vertex, so the closing edge is
      // tested even for an open list. Exact vertex matches, and points on a horizontal edge
      // running left to right, count as inside.
      foreach (var current in polygon)
      {
        // Check for a corner touch
        if (current.X == point.X && current.Y == point.Y)
          return true;
        // When the current y = the point y and prevoius y = point y and the point
        // is between the 2 x points, the point is on one of the sides and returns true;

        if (current.Y == previous.Y && point.Y == previous.Y && previous.X <= point.X && point.X <= current.X) // along perimeter and between the two points
          return true;
        // The half-open straddle test counts a ray through a vertex once rather than twice.
        if ((current.Y < point.Y && previous.Y >= point.Y) || previous.Y < point.Y && current.Y >= point.Y)
          if (current.X + (point.Y - current.Y) / (previous.Y - current.Y) *
            (previous.X - current.X) <= point.X)
            inside = !inside;

        previous = current;
      }

      return inside;
    }

    /// <summary>
    /// Get Z-sequenced color index 
    /// </summary>
    /// <param name="LayerIndex"></param>
    /// <param name="ZebraLayersForOneCycle"></param>
    /// <param name="ZebraTools"></param>
    /// <returns></returns>
    private int GetZebraLayerToolIndex(int LayerIndex, int ZebraLayersForOneCycle, int[] ZebraTools)
    {
      int toolIndex = 0;

      // The position within one cycle picks the head: the first head whose running total of layers
      // exceeds it, skipping heads with zero layers. Example: counts 2, 0, 3, 0, 0 and layer 7
      // give position 2 and head 2. In round-trip mode every count is doubled to match the doubled
      // cycle.
      int sequenceIndex = LayerIndex % ZebraLayersForOneCycle;
      int sum = 0;

      foreach (int layers in ZebraTools)
      {
        int layersHead = projectComposer.cbZebraRoundTripGcode.Checked ? layers * 2 : layers;
        if (layersHead == 0)
        {
          toolIndex++;
          continue;
        }

        sum += (layersHead);

        if ((sequenceIndex) < (sum))
        {
          break;
        }
        else
          toolIndex++;
      }

      return toolIndex;
    }


    public Color GetGradientColor(Color Original, int level, int index)
    {
      // Shades a colour from full strength at index 0 down to 30% at index level−1 in equal steps.
      // Example: R 200 with level 5 steps by 35 and reaches 60 at index 4. Fewer than two levels
      // keep the original colour.
      if (level < 2)
        return Original;

      int R = Original.R, G = Original.G, B = Original.B;

      float deltaR, deltaG, deltaB;
      float backRate = 0.3f;
      float cutR = R * backRate, cutG = G * backRate, cutB = B * backRate;
      deltaR = (R - cutR) / (level - 1);
      deltaG = (G - cutG) / (level - 1);
      deltaB = (B - cutB) / (level - 1);
      R = (int)Math.Floor(R - deltaR * index);
      G = (int)Math.Floor(G - deltaG * index);
      B = (int)Math.Floor(B - deltaB * index);

      return Color.FromArgb(Original.A, R, G, B);
    }


    /// <summary>
    /// Draw the scaffold preview (skirt, perimeters and infill) at every
    /// repeat position around the scaffold center.
    /// </summary>
    public void Draw3D()
    {
      // Draws nothing without a composer or while the preview is off, even if layers exist.
      if (this.projectComposer == null) return;
      if (!this.cbScaffoldPreview.Checked)
        return;

      int rows = (int)this.projectComposer.NUDRepeatNumberX.Value;
      int cols = (int)this.projectComposer.NUDRepeatNumberY.Value;
      float offsetx = (float)(float)this.projectComposer.NUDXRepeatOffset.Value;
      float offsety = (float)(float)this.projectComposer.NUDYRepeatOffset.Value;
      float X = 0, Y = 0;

      PointF center =new PointF((float)(float)this.NUDScaffoldCenterX.Value, (float)(float)this.NUDScaffoldCenterY.Value);
      Color colorCenter = Color.Yellow;
      // Without repeat preview only the copy at the scaffold centre is drawn.
      if (!this.projectComposer.CBRepeatPreview.Checked)
      {
        rows = 1;
        cols = 1;
      }

      float tmpLayerBase = (float)(float)this.NUDScaffoldStartZ.Value;
      float tmpLayerHeight = (float)(float)this.NUDScaffoldLayerHeight.Value;
      float tmpEnd = float.MaxValue;
      bool IsInit_COPYBias = false;
      int InitColorMode = 0;
      int LoopCount = (int)this.NUDScaffoldZLayers.Value;
      int[] ZebraTools = new int[5];
      int sumOfZebras = 0;

      colorCenter = Color.Yellow;
      float layerBand = (float)(float)this.NUDScaffoldLayerHeight.Value;


      if (!cbScaffoldZebraMode.Checked)
      {
        // The first enabled COPY layer-height bias sets the drawing base, step and Z limit. The
        // first enabled colouring bias with a non-black colour sets the colour: a COPY bias shades
        // per repeat copy (mode 16), any other shades per layer (mode 1).
        foreach (BIASItemCtrl ctrl in projectComposer.biasItemCtrlList)
        {
          if (ctrl.EnableType == "NORMAL")
          {
            continue;
          }
          switch (ctrl.Function)
          {
            case BIAS_FUNCTIONTYPE.LAYERHEIGHTCONTROL:
              if (IsInit_COPYBias) break;
              if (ctrl.EnableType != "COPY") break;

              IsInit_COPYBias = true;
              tmpLayerBase = ctrl.Start;
              tmpLayerHeight = ctrl.Delta;
              if (ctrl.Maximum != 0.0f)
                tmpEnd = ctrl.Maximum;
              break;
            // Coloring 
            case BIAS_FUNCTIONTYPE.TEMP_CONTROL:
            case BIAS_FUNCTIONTYPE.SPEED_CONTROL:
            case BIAS_FUNCTIONTYPE.FAN_CONTROL:
            case BIAS_FUNCTIONTYPE.CORNER_V_CONTROL:
              if (InitColorMode != 0) break;
              if (ctrl.BIASColor == Color.Black) break;
              colorCenter = ctrl.BIASColor;
              if (ctrl.EnableType == "COPY")
                InitColorMode = 16;    // Use gradient color from top to bottom of layer
              else
                InitColorMode = 1;
              break;
          }
        }
      }
      else
      {
        // In zebra mode the base and limit come from the zebra settings, and an end of 0 means no
        // limit.
        tmpLayerBase = (float)(float)this.projectComposer.NudZebraZStart.Value;
        tmpEnd = (float)(float)this.projectComposer.NudZebraZEnd.Value;

        if (tmpEnd == 0)
          tmpEnd = float.MaxValue;

        layerBand = (float)(float)this.projectComposer.NudZebraCycleLayerZ.Value;

        ZebraTools[0] = (int)this.projectComposer.NudZebraHead1LayersPerCycl.Value;
        ZebraTools[1] = (int)this.projectComposer.NudZebraHead2LayersPerCycl.Value;
        ZebraTools[2] = (int)this.projectComposer.NudZebraHead3LayersPerCycl.Value;
        ZebraTools[3] = (int)this.projectComposer.NudZebraHead4LayersPerCycl.Value;
        ZebraTools[4] = (int)this.projectComposer.NudZebraHead5LayersPerCycl.Value;

        sumOfZebras = 0;

        foreach (int layerForOneColor in ZebraTools)
        {
          sumOfZebras += (layerForOneColor);
        }

        if (this.projectComposer.cbZebraRoundTripGcode.Checked) sumOfZebras *= 2;
        LoopCount = sumOfZebras * (int)this.projectComposer.NudZebraCycleRepeatTimes.Value;
      }

      float ControlLayer = 0;

      int indexOfRepeat = 0;
      int total = rows * cols;

      for (int row = 0; row < rows; row++)
      {
        X = center.X + row * offsetx;
        for (int col = 0; col < cols; col++)
        {
          Y = center.Y + col * offsety;
          ControlLayer = tmpLayerBase;
          float factor = 1;
          // With a COPY bias each copy's layer Z values are multiplied by its copy number.
          // Example: a layer at 0.4 draws at 1.2 above the base on the third copy.
          if (IsInit_COPYBias)
          {
            factor = indexOfRepeat + 1;
            ControlLayer = tmpLayerBase;
          }

          if (!cbScaffoldZebraMode.Checked)
          {
            if (InitColorMode == 16)
            {
              Utils.GLUtils.SetGLMaterialColor(GetGradientColor(colorCenter, total, indexOfRepeat), false);
            }
          }
          GL.PushMatrix();
          GL.Translate(X, Y, 0f);
          // In line mode every two Vertex3 calls make one segment, so each segment below emits
          // both of its ends.
          GL.Begin(BeginMode.Lines);
          float preZ = -1.0f;
          int idColors = 0;

          bool isFirst = true;

          Point3D prept = new Point3D();
          if (ScaffoldLayerInfos.Count > 0)
          {
            // The skirt takes the filament colour of the first layer's head when the composer has
            // one for that index.
            if (projectComposer.HeadFilamentColors != null)
              if (projectComposer.HeadFilamentColors.Length > this.ScaffoldLayerInfos[0].LayerToolIndex)
                colorCenter = projectComposer.HeadFilamentColors[this.ScaffoldLayerInfos[0].LayerToolIndex];
            Utils.GLUtils.SetGLMaterialColor(colorCenter, false);
          }
          isFirst = true;

          foreach (Point3D endPt in this.ScaffoldSkirt)
          {
            if (isFirst)
            {
              isFirst = false;
              prept = endPt;
            }
            else
            {
              GL.Vertex3(prept.X, prept.Y, prept.Z * factor + tmpLayerBase);
              GL.Vertex3(endPt.X, endPt.Y, endPt.Z * factor + tmpLayerBase);
              prept = endPt;
            }
          }

          idColors = 0;
          foreach (ScaffoldLayerInfo info in ScaffoldLayerInfos)
          {

            if (!cbScaffoldZebraMode.Checked && InitColorMode == 1)
              Utils.GLUtils.SetGLMaterialColor(GetGradientColor(colorCenter, LoopCount, idColors), false);
            else if (cbScaffoldZebraMode.Checked)
            {
              if (projectComposer.HeadFilamentColors != null)
                if (projectComposer.HeadFilamentColors.Length > info.LayerToolIndex)
                  colorCenter = projectComposer.HeadFilamentColors[info.LayerToolIndex];
              Utils.GLUtils.SetGLMaterialColor(colorCenter, false);
            }


            isFirst = true;

            foreach (Point3D endPt in info.AvoidPoints)
            {
              if (isFirst)
              {
                // The first avoid point only switches to the fixed orange colour and seeds prept;
                // drawing starts from the second point.
                Utils.GLUtils.SetGLMaterialColor(Color.FromArgb(255, 160, 0), false);
                preZ = endPt.Z;
                isFirst = false;
                prept = endPt;
              }
              else
              {
                GL.Vertex3(prept.X, prept.Y, endPt.Z * factor + tmpLayerBase);
                GL.Vertex3(endPt.X, endPt.Y, endPt.Z * factor + tmpLayerBase);

                prept = endPt;

                preZ = endPt.Z;
                isFirst = false;
              }

            }

            foreach (List<Point3D> ptf in info.Perimeters)
            {
              isFirst = true;
              foreach (Point3D p in ptf)
              {
                if (isFirst)
                {
                  // The first point of each path draws the travel from the previous point: a
                  // vertical leg when Z changes, then the horizontal move. It is red when
                  // continuous flow is on, because that travel extrudes, and gray otherwise.
                  if (cbScaffoldContinueMode.Checked)
                  {
                    Utils.GLUtils.SetGLMaterialColor(Color.Red, false);
                  }
                  else
                    Utils.GLUtils.SetGLMaterialColor(Color.Gray, false);
                  if (prept.Z != p.Z)
                  {
                    GL.Vertex3(prept.X, prept.Y, prept.Z * factor + tmpLayerBase);
                    GL.Vertex3(prept.X, prept.Y, p.Z * factor + tmpLayerBase);
                  }
                  GL.Vertex3(prept.X, prept.Y, p.Z * factor + tmpLayerBase);
                  GL.Vertex3(p.X, p.Y, p.Z * factor + tmpLayerBase);

                  isFirst = false;
                  prept = p;
                  preZ = p.Z;
                }
                else
                {
                  // Segments whose end rises above the Z limit are skipped without advancing
                  // prept, so the next drawn segment starts from the last drawn point.
                  if (p.Z * factor + tmpLayerBase > tmpEnd ||
                      p.Z * factor + tmpLayerBase > tmpEnd)
                    continue;

                  Utils.GLUtils.SetGLMaterialColor(colorCenter, false);

                  GL.Vertex3(prept.X, prept.Y, prept.Z * factor + tmpLayerBase);
                  GL.Vertex3(p.X, p.Y, p.Z * factor + tmpLayerBase);
                  prept = p;
                  preZ = p.Z;
                }
              }
            }

            foreach (List<Point3D> ptf in info.Infills)
            {
              isFirst = true;
              foreach (Point3D p in ptf)
              {
                if (isFirst)
                {
                  if (cbScaffoldContinueMode.Checked)
                  {
                    Utils.GLUtils.SetGLMaterialColor(Color.Red, false);
                  }
                  else
                    Utils.GLUtils.SetGLMaterialColor(Color.Gray, false);
                  if (prept.Z != p.Z)
                  {
                    GL.Vertex3(prept.X, prept.Y, prept.Z * factor + tmpLayerBase);
                    GL.Vertex3(prept.X, prept.Y, p.Z * factor + tmpLayerBase);
                  }
                  GL.Vertex3(prept.X, prept.Y, p.Z * factor + tmpLayerBase);
                  GL.Vertex3(p.X, p.Y, p.Z * factor + tmpLayerBase);
                  preZ = p.Z;
                  isFirst = false;
                  prept = p;
                }
                else
                {

                  if (p.Z * factor + tmpLayerBase > tmpEnd ||
                       p.Z * factor + tmpLayerBase > tmpEnd)
                    continue;
                  Utils.GLUtils.SetGLMaterialColor(colorCenter, false);
                  GL.Vertex3(prept.X, prept.Y, prept.Z * factor + tmpLayerBase);
                  GL.Vertex3(p.X, p.Y, p.Z * factor + tmpLayerBase);
                  preZ = p.Z;
                  prept = p;
                }
              }

            }

            idColors++;
          }
          GL.End();
          GL.PopMatrix();
          indexOfRepeat++;

        }
      }

      // Called once after all copies are drawn.
      Utils.GLUtils.SetShineOffToGL();

    }
    #endregion

    #region Gcode Generation

    /// <summary>
    /// Writes G-code for a single copy, ignoring the repeat settings.
    /// </summary>
    public void CreateAutoScaffoldGcodeActionObjectsFromMoves()
    {
      CreateAutoScaffoldGcodeFromMoves(false);
    }

    /// <summary>
    /// Writes the full program. It starts with temperatures and a header recipe, then tool select,
    /// layer height and optional M660. It then rebuilds the scaffold, sets a G54 origin and emits
    /// each repeat copy with its bias lines through create3DGcodeFromMoves3d. It ends with unprime,
    /// Z clearance, homing, a footer recipe and program end, and the text goes to the composer's
    /// tree view.
    /// </summary>
    public void CreateAutoScaffoldGcodeFromMoves(bool IsRepeat = true)
    {


      float interval = (float)(float)this.NudScaffoldXYLineSpace.Value;
      float x = (float)(float)this.NUDScaffoldLinesX.Value;
      float y = (float)(float)this.NUDScaffoldLinesY.Value;
      float z = (float)(float)this.NUDScaffoldLayerHeight.Value;
      float num = (float)(float)this.NUDScaffoldZLayers.Value;
      float zUpClear = (float)(float)this.projectComposer.NudZUpClear.Value;
      string name = this.txtScaffoldName.Text.Trim();
      if (name == "") name = "AutoScaffold";
      int headIndex = (int)projectComposer.NudHeadIndex.Value;       // Start with the first head selected on Scaffold Panel UI
      int tmpHeadIndex = (int)projectComposer.NudHeadIndex.Value;
      StringBuilder tmp = new StringBuilder();
      string tmpRecipe = "";
      actionObject.ZUPCLEAR = (int)this.projectComposer.NudZUpClear.Value;
      actionObject.FEEDRATE = (int)this.projectComposer.NudFeedRate.Value;
      if (this.projectComposer.HeadTemp > 0)
      {
        // Head temperature line, written only for a positive set temperature.
        tmp.AppendLine(String.Format("M104 S{0} T{1}", this.projectComposer.HeadTemp.ToString("0.0", CultureInfo.InvariantCulture), this.projectComposer.HeadIndex));
      }
      if (this.projectComposer.BedTemp > 0)
      {
        tmp.AppendLine("M104 S" + this.projectComposer.BedTemp.ToString("0.0", CultureInfo.InvariantCulture) + " T91");
      }

      // Outside zebra mode the pre-recipe file is used when present. In zebra mode a commented
      // header naming the zebra header recipe file is written, followed by that file's content.
      if (this.cbScaffoldZebraMode.Checked == false)
      {
        if (File.Exists(this.projectComposer.PreRecipeForGcode))
        {
          tmpRecipe = System.IO.File.ReadAllText(this.projectComposer.PreRecipeForGcode);
        }
      }
      else
      {
        if (this.projectComposer.ZebraHeaderRecipeFilePath != null)
        {
          if (File.Exists(this.projectComposer.ZebraHeaderRecipeFilePath))
          {
            tmp.Append(";Start of Auto Generater Gcode " + "\n");
            tmp.Append(";File Name" + "\n");
            tmp.Append(";Zebra Extrusion auto created code" + "\n");
            tmp.Append(";RecipeName" + "\n");
            tmp.Append(";" + this.projectComposer.ZebraHeaderRecipeFilePath + "\n" + ";" + "\n");
            System.IO.StreamReader sr = new System.IO.StreamReader(this.projectComposer.ZebraHeaderRecipeFilePath);

            tmp.Append(sr.ReadToEnd());
            sr.Close();
          }
        }
      }
      tmp.Append(tmpRecipe);
      tmp.Append("N1;syncronize motion line counter" + "\n" + "T" + tmpHeadIndex.ToString() + " " + "\n");
      tmp.Append("M756 S" + z.ToString(CultureInfo.InvariantCulture) + "; Set Layer height for Calculations" + "\n");
      if (this.cbScaffoldAddM660ToGcode.Checked) tmp.Append("M660 H1 Z" + this.NudScaffoldM660HeadOffset.Value.ToString(CultureInfo.InvariantCulture) + " ;prepare Head offset" + "\n");
      // Clears the H1 flag so the first rapid move of this program gets it.
      this.IsInsertedHParam = false;

      tmp.Append(";specify head here if more than 1 head, use M104 Txx Sxxx " + "\n");
      Point3D OffsetPt = new Point3D();
      // Rebuilds the layers even with the preview off, before FirstGcodeX/Y are read.
      UpdateScaffold(true);
      // The G54 origin is the scaffold centre plus the path start. Example: centre (100,100) and
      // first skirt point (−11,−10) give G54 X89.00 Y90.00.
      OffsetPt.X = (float)(float)this.NUDScaffoldCenterX.Value + FirstGcodeX;
      OffsetPt.Y = (float)(float)this.NUDScaffoldCenterY.Value + FirstGcodeY;

      if (this.cbScaffoldAddG28Code.Checked)
      {
        tmp.AppendLine("G28 X0 Y0; home x and y");
      }

      if (!OffsetPt.IsZero()) 
      tmp.AppendLine("G54 X" + OffsetPt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + OffsetPt.Y.ToString("0.00", CultureInfo.InvariantCulture));


      int xNum = (int)this.projectComposer.NUDRepeatNumberX.Value;
      int yNum = (int)this.projectComposer.NUDRepeatNumberY.Value;
      float offsetx = (float)(float)this.projectComposer.NUDXRepeatOffset.Value;
      float offsety = (float)(float)this.projectComposer.NUDYRepeatOffset.Value;
      float X = 0, Y = 0, Z = 0;
      PointF Center = new PointF(0, 0);

      // Repeats apply only when both the repeat preview box is checked and the caller asks for
      // them.
      if (!this.projectComposer.CBRepeatPreview.Checked || !IsRepeat)
      {
        xNum = 1;
        yNum = 1;
      }

      int idx = 0;
      float feedRate = this.actionObject.FEEDRATE;

      float tmpLayerBase = (float)(float)this.NUDScaffoldStartZ.Value;

      float ControlDelta = 0.0f, ControlMax = 0.0f, layerFactor = 1.0f;
      bool initBias = false;
      IsLineFeadRate = false;
      // X and Y here are copy offsets from the G54 origin. Example: the second copy in X with a 30
      // mm offset starts its path at X 30.
      for (int i = 0; i < xNum; i++)
      {
        X = Center.X + i * offsetx;
        for (int j = 0; j < yNum; j++)
        {
          initBias = false;
          tmp.AppendLine(string.Format(";Scaffold Index #{0}", idx));

          // Bias lines are emitted per copy, using the copy index. ControlMax, layerFactor and
          // feedRate carry over to later copies unless a bias resets them.
          foreach (BIASItemCtrl ctrl in projectComposer.biasItemCtrlList)
          {
            string bias = ctrl.GetGCode(idx, true);
            if (ctrl.EnableType.ToUpper() == "NORMAL")
            {
              continue;
            }
            switch (ctrl.Function)
            {
              case BIAS_FUNCTIONTYPE.TEMP_CONTROL:
              case BIAS_FUNCTIONTYPE.SPEED_CONTROL:
              case BIAS_FUNCTIONTYPE.FAN_CONTROL:
              case BIAS_FUNCTIONTYPE.BRIGHTNESS_CONTROL:
              case BIAS_FUNCTIONTYPE.DWELL_COMMAND:
              case BIAS_FUNCTIONTYPE.AREA_M666:
              case BIAS_FUNCTIONTYPE.AREA_M669:
                if (bias.Length == 0) break;
                tmp.AppendLine(bias);
                break;
              // Only the first enabled layer-height bias counts per copy. A COPY bias also
              // multiplies every layer Z by the copy number and caps Z at its Maximum.
              case BIAS_FUNCTIONTYPE.LAYERHEIGHTCONTROL:
                {
                  if (initBias) break;
                  tmpLayerBase = ctrl.Start;
                  if (ctrl.EnableType == "COPY")
                  {
                    ControlDelta = ctrl.Delta;
                    ControlMax = ctrl.Maximum;
                    layerFactor = idx + 1;
                  }
                  initBias = true;
                }
                break;
              case BIAS_FUNCTIONTYPE.CORNER_V_CONTROL:
                // A LINE bias turns on the per-move feed-rate ramp; a zero delta leaves it off,
                // and a zero Maximum means no ceiling.
                if (ctrl.EnableType == "LINE")
                {
                  IsLineFeadRate = true;
                  LineStartFeadRate = ctrl.Start;
                  LineEndFeadRate = ctrl.Maximum == 0 ? float.MaxValue : ctrl.Maximum;
                  LineDeltaFeadRate = ctrl.Delta;
                  if (LineDeltaFeadRate == 0f) IsLineFeadRate = false;
                }
                else
                {
                  if (bias.Length == 0) break;
                  // Other corner-speed biases give a code whose text after the first character is
                  // read as the feed rate for this copy and emitted as a G1 line.
                  feedRate = float.Parse(bias.Substring(1), CultureInfo.InvariantCulture);
                  tmp.AppendLine(("G1 " + bias));
                }
                break;
            }
          }

          Y = Center.Y + j * offsety;
          Z = tmpLayerBase;

          // Subtracting the path start makes each copy's first point land exactly at its copy
          // offset in G54 coordinates, at the base Z.
          tmp.Append(this.create3DGcodeFromMoves3d(OffsetPt,
            new Point3D(X - FirstGcodeX, Y - FirstGcodeY, Z - FirstGcodeZ), layerFactor, ControlMax, feedRate));
          idx++;
        }
      }

      // Unprime line built from the five M721 spinners.
      tmp.AppendLine("M721 S" + this.NudScaffoldM721S.Value.ToString("0", CultureInfo.InvariantCulture) + " E" + this.NudScaffoldM721E.Value.ToString("0", CultureInfo.InvariantCulture) + " P" + this.NudScaffoldM721P.Value.ToString("0", CultureInfo.InvariantCulture) + " I" + this.NudScaffoldM721I.Value.ToString("0", CultureInfo.InvariantCulture) + " T" + this.NudScaffoldM721T.Value.ToString(CultureInfo.InvariantCulture) + " ; Unprime");
      tmp.AppendLine(string.Format("G4 S1; wait for unprime"));
      tmp.AppendLine(string.Format("G0 Z{0}", this.projectComposer.NudZUpClear.Value.ToString("0", CultureInfo.InvariantCulture)));

      Z = (float)(float)this.projectComposer.NudZUpClear.Value;

      // Z is homed only when the composer's sensor check says a Z sensor is present. Without one
      // the bed is lowered 5 mm relative and the home line is left commented. With no check
      // assigned, neither branch runs.
      if (projectComposer.ZHomeSensorEnabled != null)
      {
        if (projectComposer.ZHomeSensorEnabled.Invoke() == true)
        {
          tmp.Append("G28 Z0  ; home Z axis\n");
        }
        else
        {
          tmp.Append("G91;\n");
          tmp.Append("G1 Z5.0; Drop bed 5mm for extra clearance\n");
          tmp.Append("G90; absolute\n");
          tmp.Append(";G28 Z0  ; home Z axis; commented out because no z-axis sensor on this printer\n");
        }
      }
      tmp.Append("G28 X0 Y0  ; home X axis\n");

      string tmpPostRecipe = "";
      // Footer mirrors the header: the zebra footer recipe in zebra mode, otherwise the
      // post-recipe file when present.
      if (this.cbScaffoldZebraMode.Checked)
      {
        if (this.projectComposer.ZebraFooterRecipeFilePath != null)
        {
          if (File.Exists(this.projectComposer.ZebraFooterRecipeFilePath))
          {
            tmp.Append(";RecipeName" + "\n");
            tmp.Append(";" + this.projectComposer.ZebraFooterRecipeFilePath + "\n" + ";" + "\n");
            System.IO.StreamReader sr = new System.IO.StreamReader(this.projectComposer.ZebraFooterRecipeFilePath);

            tmp.Append(sr.ReadToEnd());
            sr.Close();
          }
        }
      }
      else
      {
        if (File.Exists(this.projectComposer.PostRecipeForGcode))
        {
          tmpPostRecipe = System.IO.File.ReadAllText(this.projectComposer.PostRecipeForGcode);
          tmp.AppendLine();
          tmp.Append(tmpPostRecipe);
        }
      }
      tmp.Append("\n" + "M5 T10 ;TurnMotorOff all motors" + "\n");
      tmp.Append("M30; End ofprogram" + "\n");

      projectComposer.newGCodeandAdd2Treeview(tmp.ToString());
    }

    public string create3DGcodeFromMoves3d(Point3D G54Offset = null, Point3D FirstPoint = null,
                                           float RateZ = 1, float EndZ = 0f, float FeedRate = 1500)
    {
      // An end of 0 means no Z limit, so callers can leave it at its default.
      if (EndZ == 0.0f)
        EndZ = float.MaxValue;

      if (G54Offset == null) G54Offset = new Point3D();
      if (FirstPoint == null) FirstPoint = new Point3D();

      StringBuilder result = new StringBuilder();
      Int32 head = actionObject.GetHeadAddress();
      var last = new Point3D(0, 0, 0);
      float z, deltaZ, exter;
      z = 0f;
      float tmpEnd;
      // Several of the locals declared here are not read again below.
      float layerTime = 60f / this.actionObject.FEEDRATE;
      var totalTimeEstimate = actionObject.Moves3D.Count * 2;
      float timePerMove = 0;
      int numMovesPerHeightCalc = 0;
      float stepsPerMm = 0;
      float totalTime = 0;
      float totalDistance = 0;

      // Despite its name, this holds the zebra start temperature, which grows by the delta on each
      // later layer.
      float headIndex = (float)(float)this.projectComposer.NudZebraStartTemp.Value;
      float headDeltaTemp = (float)(float)this.projectComposer.NudZebraDeltaTemp.Value;

      float tmpFeadRate = 0.0f;

      int preHead = -1;

      // In continuous-flow mode travel moves also carry E1, so extrusion does not stop between
      // paths.
      string E1Command = this.cbScaffoldContinueMode.Checked ? "E1 " : "";

      foreach (ScaffoldLayerInfo info in ScaffoldLayerInfos)
      {
        // Layers whose final Z would exceed the limit are left out, and the counter below does not
        // advance for them.
        if (info.LayerZ * RateZ + FirstPoint.Z > EndZ)
          continue;
        result.AppendLine(String.Format(";announce new layer <{0}>", numMovesPerHeightCalc));
        // A tool change is written only when the head differs from the previous layer's.
        if (preHead != info.LayerToolIndex)
        {
          result.AppendLine(String.Format("T{0}", info.LayerToolIndex));
        }
        preHead = info.LayerToolIndex;

        result.AppendLine(";---");
        result.AppendLine(String.Format(CultureInfo.InvariantCulture, "M756 S{0}", info.LayerHeight));
        result.AppendLine("M790 ;execute any new layer actions"); // lets the controller run its layer-change actions
        if (cbScaffoldZebraMode.Checked)
        {
          // A start temperature of 0 disables stepping. Example: start 200 with delta 1 gives 200,
          // 201, 202 on successive layers.
          if (headIndex != 0f)
          {
            if (numMovesPerHeightCalc == 0)
              result.AppendLine("M104 S" + headIndex.ToString(CultureInfo.InvariantCulture) + " ;adjust temperature incrementally");
            else
            {
              if (headDeltaTemp != 0f)
              {
                headIndex += headDeltaTemp;
                result.AppendLine("M104 S" + headIndex.ToString(CultureInfo.InvariantCulture) + " ;adjust temperature incrementally");
              }
            }
          }
        }

        // Per-layer bias codes starting with M are copied through, and codes starting with F
        // change the feed rate for this layer.
        foreach (BIASItemCtrl ctrl in projectComposer.biasItemCtrlList)
        {
          string tmp = ctrl.GetGCode(numMovesPerHeightCalc, false);
          if (tmp.Length == 0)
            continue;
          switch (tmp.ElementAt(0))
          {
            case 'M':
              result.AppendLine(tmp);
              break;
            case 'F':
              FeedRate = float.Parse(tmp.Substring(1), CultureInfo.InvariantCulture);
              break;
          }

        }
        // The ramp restarts at its start rate on every layer.
        tmpFeadRate = IsLineFeadRate ? LineStartFeadRate : FeedRate;

        result.AppendLine(";---");

        bool isFirst = true;
        Point3D pt = new Point3D();

        // Layer 0 of each copy prints the skirt first and moves to its Z; later layers only lift Z
        // with a G1.
        if (info.LayerIndex == 0)
        {
          float zVal = info.LayerZ * RateZ + FirstPoint.Z;
          // Circles emit the skirt as one G2.1 command; other shapes emit it point by point.
          if (this.cmbScaffoldShapeType.SelectedIndex == (int)SCAFFOLDSHAPETYPE.CIRCLE)
          {
            result.AppendLine(GetG21CodeForSkirt(zVal, FirstPoint) + "; Skirt");
          }
          else
          {
            isFirst = true;

            foreach (Point3D endPt in ScaffoldSkirt)
            {
              pt.X = endPt.X + FirstPoint.X;
              pt.Y = endPt.Y + FirstPoint.Y;
              pt.Z = endPt.Z * RateZ + FirstPoint.Z;


              // The first skirt point is a rapid G0 move at the layer Z, with H1 if this is the
              // program's first move; the remaining points extrude with E1.
              if (IsInsertedHParam == false)
              {
                string h1Code = "H1";
                IsInsertedHParam = true;
                result.AppendLine(string.Format(CultureInfo.InvariantCulture, "G0 X{0} Y{1} Z{2} {3}\n;---", pt.X.ToString("0.00", CultureInfo.InvariantCulture), pt.Y.ToString("0.00", CultureInfo.InvariantCulture), zVal, h1Code));
                result.AppendLine("G1 F" + FeedRate.ToString("#", CultureInfo.InvariantCulture));
                isFirst = false;
              }
              else if (isFirst)
              {
                result.AppendLine(string.Format(CultureInfo.InvariantCulture, "G0 X{0} Y{1} Z{2}", pt.X.ToString("0.00", CultureInfo.InvariantCulture), pt.Y.ToString("0.00", CultureInfo.InvariantCulture), zVal));
                result.AppendLine("G1 F" + FeedRate.ToString("#", CultureInfo.InvariantCulture));
                isFirst = false;
              }
              else
              {
                result.AppendLine("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " E1" + " ; skirt");
              }

            }
          }


        }
        else
          result.AppendLine(String.Format("G1 Z{0} {1}F{2} ; move to next layer ({3})", ((info.LayerZ * RateZ) + FirstPoint.Z).ToString("0.###", CultureInfo.InvariantCulture), E1Command, tmpFeadRate.ToString("#", CultureInfo.InvariantCulture), numMovesPerHeightCalc));

        isFirst = true;
        // Avoid points are written as moves that extrude only in continuous-flow mode.
        foreach (Point3D endPt in info.AvoidPoints)
        {
          pt.X = endPt.X + FirstPoint.X;
          pt.Y = endPt.Y + FirstPoint.Y;
          pt.Z = endPt.Z * RateZ + FirstPoint.Z;
          if (isFirst)
          {
            result.AppendLine("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + E1Command + " ; move to first Avoid internel Jupm point");
            result.AppendLine("G1 F" + FeedRate.ToString("#", CultureInfo.InvariantCulture));
          }
          else
            result.AppendLine("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + E1Command + " ; Avoid internel Jupm point");
          isFirst = false;
        }

        bool once = false;
        float cc = 0.0f;

        foreach (List<Point3D> ptf in info.Perimeters)
        {
          isFirst = true;
          foreach (Point3D endPt in ptf)
          {
            pt.X = endPt.X + FirstPoint.X;
            pt.Y = endPt.Y + FirstPoint.Y;
            pt.Z = endPt.Z * RateZ + FirstPoint.Z;

            // If no move has carried H1 yet, the first perimeter point becomes the program's first
            // rapid move, and once makes the next path's first move extrude.
            if (IsInsertedHParam == false)
            {
              IsInsertedHParam = true;
              result.AppendLine("G0 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " Z" + pt.Z.ToString("0.00", CultureInfo.InvariantCulture) + " H1");
              result.AppendLine("G1 F" + FeedRate.ToString("#", CultureInfo.InvariantCulture));
              once = true;
              isFirst = false;
            }
            else
            {
              if (isFirst)
              {
                // With the ramp off, each path restarts at the layer feed rate. With the ramp on,
                // F is only appended to a move when the ramped rate differs from the last one
                // written.
                if (!IsLineFeadRate)
                {
                  cc = FeedRate;
                  result.AppendLine("G1 F" + FeedRate.ToString("#", CultureInfo.InvariantCulture));
                }
                if (once)
                  result.AppendLine(("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + "E1" + " ; move to first perimeter point"));
                else
                  result.AppendLine(String.Format(CultureInfo.InvariantCulture, "G1 X{0} Y{1} {2} ; move to first perimeter point", pt.X, pt.Y, E1Command));
                isFirst = false;
                once = false;
              }
              else
              {
                if (IsLineFeadRate)
                {
                  if (cc != tmpFeadRate)
                  {
                    cc = tmpFeadRate;
                    result.AppendLine(("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + "E1" + " F" + tmpFeadRate.ToString("#", CultureInfo.InvariantCulture) + " ; perimeter"));
                  }
                  else
                    result.AppendLine(("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + "E1" + "; perimeter"));
                }
                else
                  result.AppendLine(("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + "E1" + " ; perimeter"));
              }

              // The ramp advances after every perimeter point except an H1 rapid move, and is
              // capped at its end rate. Example: start 600, delta 10 and end 650 reach 650 after
              // five points.
              if (IsLineFeadRate)
              {
                tmpFeadRate += LineDeltaFeadRate;
                if (tmpFeadRate > LineEndFeadRate)
                {
                  tmpFeadRate = LineEndFeadRate;
                }
              }
            }


          }
        }

        // Infill follows the same rules as the perimeters, except that the ramp advances only on
        // points after each path's first.
        foreach (List<Point3D> ptf in info.Infills)
        {
          isFirst = true;
          foreach (Point3D endPt in ptf)
          {
            pt.X = endPt.X + FirstPoint.X;
            pt.Y = endPt.Y + FirstPoint.Y;
            pt.Z = endPt.Z * RateZ + FirstPoint.Z;

            if (IsInsertedHParam == false)
            {
              IsInsertedHParam = true;
              result.AppendLine("G0 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " Z" + pt.Z.ToString("0.00", CultureInfo.InvariantCulture) + " H1");
              result.AppendLine("G1 F" + FeedRate.ToString("#", CultureInfo.InvariantCulture));
              once = true;
              isFirst = false;
            }
            else if (isFirst)
            {
              if (!IsLineFeadRate)
              {
                cc = FeedRate;
                result.AppendLine("G1 F" + FeedRate.ToString("#", CultureInfo.InvariantCulture));
              }
              if (once)
                result.AppendLine("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + "E1" + "; move to first infill point");
              else
                result.AppendLine("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + E1Command + "; move to first infill point");
              isFirst = false;
              once = false;
            }
            else
            {
              if (IsLineFeadRate)
              {
                if (cc != tmpFeadRate)
                {
                  cc = tmpFeadRate;
                  result.AppendLine("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + "E1" + " F" + tmpFeadRate.ToString("#", CultureInfo.InvariantCulture) + "; infill");
                }
                else
                  result.AppendLine("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + "E1" + "; infill");
              }
              else
                result.AppendLine("G1 X" + pt.X.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + pt.Y.ToString("0.00", CultureInfo.InvariantCulture) + " " + "E1" + " ; infill");

              if (IsLineFeadRate)
              {
                tmpFeadRate += LineDeltaFeadRate;
                if (tmpFeadRate > LineEndFeadRate)
                {
                  tmpFeadRate = LineEndFeadRate;
                }
              }
            }

          }
        }

        // Counts emitted layers; it numbers the layer announcements and is the layer argument
        // passed to the bias controls.
        numMovesPerHeightCalc++;
      }

      return result.ToString();
    }
    #endregion

    #region Events

    private void buttonAutoCreateScaffoldGCode_Click(object sender, EventArgs e)
    {
      // The button honours the repeat settings.
      CreateAutoScaffoldGcodeFromMoves();
    }

    /// <summary>
    /// Update Scaffold preview when Settings ( Nums, center point ) are changed 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Settings_ValueChanged(object sender, EventArgs e)
    {
      // Only numeric spinners are wired to this handler, so the cast holds.
      NumericUpDown NUD = (NumericUpDown)sender;
      if (!IsUpdateSettingValues) return;
      if (
          NUD.Name == "NUDScaffoldLinesX" || NUD.Name == "NUDScaffoldLinesY" || NUD.Name == "NudScaffoldXYLineSpace")
      {
        IntervalLineByLine = (float)this.NudScaffoldXYLineSpace.Value;
        if (this.chkScaffoldDensity.Checked)
          IntervalLineByLine = GetScaffoldIntervalFromDensity((float)(float)this.NUDScaffoldDensity.Value, (float)(float)this.NudScaffoldNozzleDiameter.Value, (float)(float)this.NUDScaffoldLinesX.Value * 2, (float)(float)this.NUDScaffoldLinesY.Value * 2);

        NUDScaffoldPerimeterTimes.Maximum = Math.Max(decimal.One, (decimal)((int)Math.Min(this.NUDScaffoldLinesX.Value, this.NUDScaffoldLinesY.Value) / this.IntervalLineByLine) - 2);
      }

      IsUpdateSettingValues = true;
      // Rebuilds only while the preview is on, then redraws.
      UpdateScaffold();
      Refresh3DView();
    }

    /// <summary>
    /// Set scaffold's bed center click event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void button19_Click(object sender, EventArgs e)
    {
      // Setting the centre spinners raises their ValueChanged handlers, which rebuild before this
      // redraw.
      PointF Center = new PointF(projectComposer.bedWidth / 2, projectComposer.bedDepth / 2);
      this.NUDScaffoldCenterX.Value = (decimal)Center.X;
      this.NUDScaffoldCenterY.Value = (decimal)Center.Y;
      Refresh3DView();
    }
    /// <summary>
    /// Set scaffold's current location click event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void button20_Click(object sender, EventArgs e)
    {
      // Copies the printer's current XY position into the centre spinners.
      this.NUDScaffoldCenterX.Value = (decimal)this.projectComposer.CurrentXAbsolutePosition;
      this.NUDScaffoldCenterY.Value = (decimal)this.projectComposer.CurrentYAbsolutePosition;
      Refresh3DView();
    }

    /// <summary>
    /// Preview toggle changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CBPreviewScaffold_CheckedChanged(object sender, EventArgs e)
    {
      if (this.projectComposer == null) return;
      // Turning the preview on pushes the GUI into the action object and rebuilds. Turning it off
      // only redraws, and Draw3D then skips the scaffold.
      if (cbScaffoldPreview.Checked)
      {
        this.projectComposer.writeGUIToActionObject(this.actionObject);
        this.UpdateScaffold();
      }
      Refresh3DView();
    }


    private void NUDM660HeadOffset_MouseDoubleClick(object sender, MouseEventArgs e)
    {

    }

    private void NUDM660HeadOffset_MouseDown(object sender, MouseEventArgs e)
    {
      // A right click captures the current Z position as the M660 head offset and beeps to
      // confirm.
      if (e.Button == System.Windows.Forms.MouseButtons.Right)
      {
        this.NudScaffoldM660HeadOffset.Value = (decimal)this.projectComposer.CurrentZAbsolutePosition;
        System.Media.SystemSounds.Asterisk.Play();
      }
    }

    private void cbScaffoldFillType_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Raises the minimum line spacing for fills that need room between lines: 0.2 for
      // rectilinear and wave, 0.35 for gyroid and 0.45 for honeycomb. A current spacing below the
      // new minimum is raised to it, which fires Settings_ValueChanged.
      switch ((SCAFFOLDINFILLTYPE)this.cmbScaffoldFillType.SelectedIndex)
      {
        case SCAFFOLDINFILLTYPE.RECTLINER:
        case SCAFFOLDINFILLTYPE.ALIGNED_RECTLINER:
          this.NudScaffoldXYLineSpace.Minimum = (decimal)0.2f;
          break;
        case SCAFFOLDINFILLTYPE.WAVE:
          this.NudScaffoldXYLineSpace.Minimum = (decimal)0.2f;
          break;
        case SCAFFOLDINFILLTYPE.GYROID:
          this.NudScaffoldXYLineSpace.Minimum = (decimal)0.35f;
          break;
        case SCAFFOLDINFILLTYPE.HONEYCOMB:
          this.NudScaffoldXYLineSpace.Minimum = (decimal)0.45f;
          break;
      }

      UpdateScaffold();
      Refresh3DView();
    }

    private void cbScaffoldShapeType_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.projectComposer == null) return;
      ActionObject selectedAO = this.projectComposer.GetSelectedActionObject();
      // The Gcode File outline needs a selected G-code object; otherwise only the message is shown
      // and nothing is rebuilt, while the combo keeps its new selection.
      if (this.cmbScaffoldShapeType.SelectedIndex == 2 &&
          (selectedAO == null || (selectedAO.actionType != ActionType.Gcode)))
      {
        MessageBox.Show("Please choose the Gcode Object.");
      }
      else
      {
        UpdateScaffold();
        Refresh3DView();
      }
    }

    private void cmbScaffoldDensity_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Converts the density into a line spacing and writes it into the spacing spinner through
      // the SafeLoader, then rebuilds.
      float density = (float)(float)this.NUDScaffoldDensity.Value;
      float space = GetScaffoldIntervalFromDensity(density, (float)(float)this.NudScaffoldNozzleDiameter.Value, (float)(float)this.NUDScaffoldLinesX.Value * 2, (float)(float)this.NUDScaffoldLinesY.Value * 2);
      this.SafeLoader.Load(this.NudScaffoldXYLineSpace, space.ToString());

      UpdateScaffold();
      Refresh3DView();
    }

    private void chkScaffoldLineSpace_CheckedChanged(object sender, EventArgs e)
    {
      // The two boxes are kept mutually exclusive. Setting the other box fires its handler once,
      // and its write-back finds no change, so the handlers stop after one round but rebuild
      // twice.
      chkScaffoldDensity.Checked = !chkScaffoldLineSpace.Checked;
      this.NUDScaffoldDensity.Enabled = this.chkScaffoldDensity.Checked;
      this.NudScaffoldXYLineSpace.Enabled = this.chkScaffoldLineSpace.Checked;
      UpdateScaffold();
      Refresh3DView();
    }

    private void chkScaffoldDensity_CheckedChanged(object sender, EventArgs e)
    {
      // Mirror of the line-space handler: density and line spacing are never both active.
      chkScaffoldLineSpace.Checked = !chkScaffoldDensity.Checked;
      this.NUDScaffoldDensity.Enabled = this.chkScaffoldDensity.Checked;
      this.NudScaffoldXYLineSpace.Enabled = this.chkScaffoldLineSpace.Checked;
      UpdateScaffold();
      Refresh3DView();
    }

    private void chkButton_CheckedChanged(object sender, EventArgs e)
    {
      if (this.projectComposer == null) return;
      CheckBox cb = (CheckBox)sender;
      if (cb.Name == this.cbScaffoldZebraMode.Name)
      {
        // Turning zebra mode on opens the composer's zebra parameter tab so its settings can be
        // filled in.
        if (this.cbScaffoldZebraMode.Checked)
          this.projectComposer.tabControlActionObjectProperties.SelectedTab = this.projectComposer.TPZebraPrintPrams;
      }
      UpdateScaffold();
      Refresh3DView();
    }

    private void cbScaffoldRT_CheckedChanged(object sender, EventArgs e)
    {
      if (this.projectComposer == null) return;
      UpdateScaffold();
      Refresh3DView();
    }
    #endregion

    #region Helper Functions Scaffold Preview 

    /// <summary>
    /// Convenience overload for a Point3D.
    /// </summary>
    public void addMoveToList(Point3D pt)
    {
      addMoveToList(pt.X, pt.Y, pt.Z);
    }

    /// <summary>
    /// Create Scaffold start and end point coords and store 
    /// </summary>
    /// <param name="Xend">End point X-coord</param>
    /// <param name="Yend">End point Y-coord</param>
    /// <param name="Zend">End point Z-coord</param>
    public void addMoveToList(float Xend, float Yend, float Zend)
    {
      // Each call adds the segment from the previous end point to the new one and makes the new
      // point the next start. The list is cleared whenever UpdateScaffold rebuilds.
      BeginEndMove3D bem = new BeginEndMove3D();

      Point3D pt1 = new Point3D(LastGcodeX, LastGcodeY, LastGcodeZ);
      Point3D pt2 = new Point3D(Xend, Yend, Zend);

      LastGcodeX = Xend;
      LastGcodeY = Yend;
      LastGcodeZ = Zend;

      bem.start = pt1;
      bem.end = pt2;

      actionObject.Moves3D.Add(bem);
    }
    #endregion

  }
}
