using System.Drawing;
using System.Windows.Forms;
using OpenTK;

namespace Repetrel
{
    /// <summary>
    /// The state of the mouse button that the 3-D view reports to the objects it draws.
    /// </summary>
    public enum MouseStatus
    {
        None = 0,
        Down = 1,
        MouseDown = 1,
        Up = 2,
        MOUSE_UP = 2
    }

    /// <summary>
    /// How G-code moves are drawn: as plain lines (File and LinesRenderMode are the line mode
    /// of files too large for more), as tube outlines, or as filled tubes.
    /// </summary>
    public enum GcodeRenderMode
    {
        lines = 0,
        File = 0,
        LinesRenderMode = 0,
        wireframe = 1,
        solid = 2
    }

    /// <summary>
    /// The view settings the composer shares with every object it draws: what is shown, the
    /// layer range, sizes for the G-code preview and the probe surface, and the mouse ray and
    /// button state of the 3-D view, which the objects use for picking and selecting.
    /// </summary>
    public class ObjectVisualizationSettingInfo
    {
        public bool BoundingBox = true;
        public float FilamentDiameter = 1.75f;
        /// <summary>
        /// Dragged objects snap to this grid in millimetres; 0 turns snapping off.
        /// </summary>
        public double GridSnap = 0;
        public float FilamentThinkness = 0.4f;
        public float DefualtLayerHeight = 0.2f;
        public float DefaultLineWidthInSimulation = 0.5f;
        public float ProbeZFloorLevel = 0;
        public float SpeedForSimulation = 1;
        public float ProbeZScaleLevel = 1;
        public float ProbeXYScaleLevel = 1;
        /// <summary>
        /// How near, in millimetres, the mouse ray must pass a G-code move to pick it.
        /// </summary>
        public float PickDistance = 1;
        public bool AutoFloor = true;
        public GcodeRenderMode RenderMode = GcodeRenderMode.lines;

        public int FirstLayerNumber = 0;
        public int LastLayerNumber = 0;
        public int MaxLayerNumber = 0;
        public bool IsSingleLayer = false;

        public Color DefaultObjectColor = Color.SteelBlue;
        public Color DefaultSelectedObjectColor = Color.Orange;
        public Color EdgeColor = Color.Black;
        public bool ShowEdges = true;
        public Color CurrentLineColorInSimulation = Color.Red;

        /// <summary>
        /// The mouse ray of the 3-D view, from the near to the far plane.
        /// </summary>
        public Vector3 EyeStartPoint, EyeEndPoint;
        public bool PickOnOff = true;
        /// <summary>
        /// Set once an object has taken the current click, so that no other object takes it.
        /// </summary>
        public bool PickObjectByMouse = false;
        /// <summary>
        /// Set while a selection rectangle is being applied to the objects.
        /// </summary>
        public bool IsNeedSelection = false;
        public MouseButtons MouseButtons = MouseButtons.None;
        public MouseStatus MouseStatus = MouseStatus.None;

        public ObjectVisualizationSettingInfo() { }

        public ObjectVisualizationSettingInfo(bool boundingBox, float filamentDiameter, double gridSnap, float filamentThinkness,
            float defualtLayerHeight, float defaultLineWidthInSimulation, float probeZFloorLevel, float speedForSimulation,
            float probeZScaleLevel, float probeXYScaleLevel, float pickDistance, float maxLayerNumber)
        {
            BoundingBox = boundingBox;
            FilamentDiameter = filamentDiameter;
            GridSnap = gridSnap;
            FilamentThinkness = filamentThinkness;
            DefualtLayerHeight = defualtLayerHeight;
            DefaultLineWidthInSimulation = defaultLineWidthInSimulation;
            ProbeZFloorLevel = probeZFloorLevel;
            SpeedForSimulation = speedForSimulation;
            ProbeZScaleLevel = probeZScaleLevel;
            ProbeXYScaleLevel = probeXYScaleLevel;
            PickDistance = pickDistance;
            MaxLayerNumber = (int)maxLayerNumber;
        }
    }
}
