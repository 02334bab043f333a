/*
 * Holds one milling tool's settings, such as size, depths, feed, speed, units and tool change
 * point, together with the XY drill centers it works on. The constructor marks the object as a
 * tool action.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Repetrel
{
    [System.Serializable]
    public class MillToolAction : ActionObject
    {
        public string ToolDescription;
        public float diameter;
        public float length;
        public int toolNumber;
        public float zDepth;
        public float Zclear;
        public float zFeedRate;
        /// <summary>
        /// Defaults are 10000 for RPM, metric units, and a tool change point of (0, 200).
        /// </summary>
        public float RPM = 10000;
        public bool metric = true;
        public List<PointF> drillCenters = new List<PointF>();
        public PointF ToolChangeLocationXY = new PointF(0, 200);
        public bool okToDrawCircles = true;

        public MillToolAction()
        {
            this.actionType = ActionType.ToolAction;
        }
        public void DrillProperties()
        {
        }
        public void sortDrillCenters()
        {
        }
        public string generateGCode(int drillMotorYokePosition, float offsetX, float offsetY, float offsetZ, bool IsInspector)
        {
            return "";
        }
        public void Add3DVectorsToGL(bool AllDrillSelected)
        {
        }
        public void AddCrossHairsToGL(float xOffset, float yOffset, bool AllDrillSelected)
        {
        }
    }
}
