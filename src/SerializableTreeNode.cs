/*
 * Holds a serializable snapshot of one tree node: its action type, file paths, label, and its
 * action object's settings packed into fixed arrays by slot. The constructor that takes an
 * ActionObjectTreeNode packs the settings through storeSerializableData. getActionObject and
 * getActionObjectTreeNode build a new live object of the matching type and unpack the settings
 * onto it through setSerializableData. Packing and unpacking must use the same slot for each
 * setting, or saved values come back in the wrong fields. children and nextNode link the snapshots
 * into a tree for SerializableTreeCollection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Repetrel
{
    [Serializable]
    public class SerializableTreeNode
    {
        public ActionType actionType;
        public List<SerializableTreeNode> children = new List<SerializableTreeNode>();
        /// <summary>
        /// Set only when the live node has a following sibling; that sibling's own children are not
        /// stored here, so its list stays empty.
        /// </summary>
        public SerializableTreeNode nextNode = null;

		//serializable options

		
		public string hotHeadSettings = "";
        /// <summary>
        /// Starts as the action object's full path. SerializableTreeCollection moves that path into
        /// originalFullFileName and replaces it with the project-folder path, which is the path
        /// that rebuilding later loads from.
        /// </summary>
        public string fileName = null;
        public string originalFullFileName = null;
		public string text = null;
        /// <summary>
        /// Slots 0 to 6 hold ShowEdges, ShowFaces, SUPPRESSED, Coolant, CBGenerateONLYDrillCode,
        /// CBTrackVectorOn4thAxis and RepeatePreview; the other slots stay false.
        /// </summary>
        public bool[] storedBooleans = new bool[10];

		/// <summary>
		/// Slots 0 to 34 hold numeric settings as floats, enums and ints included, and slots 35 to
		/// 39 stay zero. A float holds whole numbers exactly only up to 16,777,216, so larger ones,
		/// such as a big serial number, come back rounded.
		/// </summary>
		public float[] storedVariables = new float[40];

        /// <summary>
        /// Slots 0 to 8 hold RECIPEPRINT, RECIPEPRINTER, RECIPEHEAD1 to RECIPEHEAD5,
        /// PRERECIPEFORGCODE and POSTRECIPEFORGCODE.
        /// </summary>
        public string[] storedPrinterSettings = new string[9]; //this is for printer settings as strings

        //below is for storage of TextToSMS strings
        public string SMSNUMBER = "";

		/// <summary>
		/// Slots 0 and 1 hold the face and edge colors as ARGB ints, and slots 2 to 5 hold
		/// DrillMode, InFill, RepeatXNum and RepeatYNum; slots 6 to 9 stay zero.
		/// </summary>
		public int[] storedInts = new int[10];

		public Color color = Color.White;



        public SerializableTreeNode()
        { }

        /// <summary>
        /// Makes a snapshot for a bare file: "C:\parts\bracket.stl" gives the text "bracket". The
        /// stored arrays keep their defaults, so a rebuild applies zeros and nulls, such as a
        /// scaleX of 0 and a FaceColor of FromArgb(0), which is transparent black.
        /// </summary>
        public SerializableTreeNode(String _fileName, ActionType _actionType)
        {
            actionType = _actionType;
            text = Path.GetFileNameWithoutExtension(_fileName);
            setFileName(_fileName);
        }

        /// <summary>
        /// Makes a snapshot of a live node. The label always ends up as the tree node's Text,
        /// replacing the action object's TEXT read above. A node with no action object becomes
        /// Project and keeps default arrays. A TextMessage node must carry an SMSActionObject, or
        /// the cast or the SMSNumber read throws.
        /// </summary>
        public SerializableTreeNode(ActionObjectTreeNode actionObjectTreeNode)
        {
            if (actionObjectTreeNode.ACTIONOBJECT != null)
            {
                fileName = actionObjectTreeNode.ACTIONOBJECT.fullFileName;
                text = actionObjectTreeNode.ACTIONOBJECT.TEXT;
                color = actionObjectTreeNode.ACTIONOBJECT.COLOR;
                actionType = actionObjectTreeNode.ACTIONOBJECT.actionType; //initializer.
                storeSerializableData(actionObjectTreeNode.ACTIONOBJECT);
            }
            else
            {
                actionType = ActionType.Project;
            }
            text = actionObjectTreeNode.Text;

            if (actionObjectTreeNode.TREENODETYPE == TreeNodeType.TextMessage)
            {
                SMSNUMBER = ((SMSActionObject)actionObjectTreeNode.ACTIONOBJECT).SMSNumber;
            }
        }

        public string getFileName()
        {
            return fileName;
        }
        public void setFileName(string _fileName)
        {
            fileName = _fileName;
        }

        public List<SerializableTreeNode> getChildren()
        {
            return children;
        }

        public SerializableTreeNode getNextNode() { return nextNode; }
        public void setNextNode(SerializableTreeNode node) { nextNode = node; }

        /// <summary>
        /// Builds the action object for this node, with its stored booleans and numbers set.
        /// </summary>
        /// <returns></returns>
        public ActionObject getActionObject()
        {
            // CNCFile breaks out of the switch, and types with no case here, such as TextMessage,
            // Email or Shell, also reach the final return null; callers must allow for a null
            // result.
            switch (this.actionType)
            {
                case ActionType.Project:
                    ProjectActionObject projObj = new ProjectActionObject();
                    projObj.TEXT = this.text;
                    string newName;
                    // The empty check comes first because Substring(0, Length - 1) on an empty
                    // string would throw. A stored name loses its last character before the
                    // extension is added, so "D:\p\Job\" becomes "D:\p\Job.hyproj". An empty name
                    // gives the default project folder plus the text, such as "Job.hyproj" for the
                    // text "Job".
                    if (this.fileName == "" || this.fileName == null)
                        newName = Utils.Constants.PRINT_PATH_PROJECTDEFAULTFOLDERPATH + "\\" + this.text + ".hyproj";
                    else
                        newName = fileName.Substring(0, fileName.Length - 1) + ".hyproj";
                    projObj.FULLFILENAME = newName;
                    this.setSerializableData(projObj);
                    return projObj;
                case ActionType.CNCFile:
                    break;
                case ActionType.DrillFile:
                    DrillActionObject drillObject = new DrillActionObject();
                    drillObject.TEXT = this.text;
                    // The file is loaded and the stored settings are applied before sortDrillPath
                    // and CreatePathPoints run, so both methods see the restored values;
                    // FULLFILENAME is set last.
                    drillObject.LoadFile(this.fileName);
					this.setSerializableData(drillObject);
					drillObject.sortDrillPath();
                    drillObject.CreatePathPoints();
                    drillObject.FULLFILENAME = this.fileName;
                    return drillObject;
                case ActionType.DrillGroup:
                    // A drill group gets only its label and path; its stored settings are not
                    // applied here or in getActionObjectTreeNode.
                    DrillActionGroup drillGroup = new DrillActionGroup();
                    drillGroup.TEXT = this.text;
                    drillGroup.FULLFILENAME = this.fileName;
                    return drillGroup;
                case ActionType.DXFFile:
                    DXFActionObject DXFObject = new DXFActionObject();
                    DXFObject.TEXT = this.text;
                    DXFObject.FULLFILENAME = this.fileName;
                    this.setSerializableData(DXFObject);
                    return DXFObject;
                case ActionType.Gcode:
                    GcodeActionObject gcodeObj = new GcodeActionObject(GCODEFILETYPE.NC);
                    
                    gcodeObj.TEXT = this.text;
                    this.setSerializableData(gcodeObj);
                    gcodeObj.FULLFILENAME = this.fileName;
                    return gcodeObj;
                case ActionType.PLYFile:
                    PLYActionObject plyObj = new PLYActionObject();
                    plyObj.TEXT = this.text;
                    plyObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(plyObj);
                    plyObj.FULLFILENAME = this.fileName;
                    return plyObj;
                case ActionType.STLFile:
                    STLActionObject stlObj = new STLActionObject();
                    stlObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(stlObj);
                    return stlObj;
                case ActionType.Text:
                    FontActionObject fontObj = new FontActionObject();
                    // When fileName is not an existing file, it is treated as a folder prefix:
                    // "C:\txt\" with the text "Hello" gives "C:\txt\Hello.hytxt". File.Exists
                    // returns false for null, so a null fileName gives just "Hello.hytxt".
                    if (!File.Exists(this.fileName))
                        fontObj.FULLFILENAME = this.fileName + this.text + ".hytxt";
                    else
                        fontObj.FULLFILENAME = this.fileName;
                    fontObj.TEXT = this.text;
                    fontObj.LoadFile(fontObj.FULLFILENAME, false);
                    this.setSerializableData(fontObj);
                    return fontObj;
                case ActionType.HyBitmap:
                    HyBitmapActionObject hyBmpObj = new HyBitmapActionObject();
                    hyBmpObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(hyBmpObj);
                    return hyBmpObj;
				case ActionType.PointCloud:
                    PointCloudActionObject pcObj = new PointCloudActionObject();
                    pcObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(pcObj);
                    return pcObj;
				// SVG and SVGFolder both rebuild as an SvgActionObject.
				case ActionType.SVG:
				case ActionType.SVGFolder:
					SvgActionObject svgObj = new SvgActionObject();
					svgObj.FULLFILENAME = this.fileName;
					this.setSerializableData(svgObj);
					return svgObj;
				case ActionType.Gerber:
					GerberActionObject gerberObj = new GerberActionObject();
					gerberObj.FULLFILENAME = this.fileName;
					this.setSerializableData(gerberObj);
					return gerberObj;
				case ActionType.PickPlace:
					PickPlaceActionObject pickPlaceObj = new PickPlaceActionObject();
					pickPlaceObj.FULLFILENAME = this.fileName;
					this.setSerializableData(pickPlaceObj);
					return pickPlaceObj;
				case ActionType.STEPFIle:
					StepActionObject stepObj = new StepActionObject();
					stepObj.FULLFILENAME = this.fileName;
					this.setSerializableData(stepObj);
					return stepObj;
			}
			return null;
        }


        /// <summary>
        /// Same mapping as getActionObject, but wrapped in tree nodes. This one also handles
        /// Project and TextMessage.
        /// </summary>
        public ActionObjectTreeNode getActionObjectTreeNode()
        {
            // Unlike getActionObject, the Text case loads fileName as it is, with no .hytxt
            // fallback. Project gives a label-only node. CNCFile and types with no case give null,
            // and the collection's loaders skip those entries.
            switch (this.actionType)
            {
                case ActionType.CNCFile:
                    break;
                case ActionType.DrillFile:
                    DrillActionObject drillObject = new DrillActionObject();
                    drillObject.TEXT = this.text;
                    drillObject.LoadFile(this.fileName);
					this.setSerializableData(drillObject);
					drillObject.sortDrillPath();
                    drillObject.CreatePathPoints();
                    drillObject.FULLFILENAME = this.fileName;
                    return new ActionObjectTreeNode(drillObject);
                case ActionType.DrillGroup:
                    DrillActionGroup drillGroup = new DrillActionGroup();
                    drillGroup.TEXT = this.text;
                    drillGroup.FULLFILENAME = this.fileName;
                    return new ActionObjectTreeNode(drillGroup);
                case ActionType.DXFFile:
                    DXFActionObject DXFObject = new DXFActionObject();
                    DXFObject.TEXT = this.text;
                    DXFObject.FULLFILENAME = this.fileName;
                    this.setSerializableData(DXFObject);
                    return new ActionObjectTreeNode(DXFObject);
                case ActionType.Gcode:
                    GcodeActionObject gcodeObj = new GcodeActionObject(GCODEFILETYPE.NC);
                    gcodeObj.TEXT = this.text;
                    this.setSerializableData(gcodeObj);
                    gcodeObj.FULLFILENAME = this.fileName;
                    return new ActionObjectTreeNode(gcodeObj);
                case ActionType.PLYFile:
                    PLYActionObject plyObj = new PLYActionObject();
                    plyObj.TEXT = this.text;
                    plyObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(plyObj);
                    plyObj.FULLFILENAME = this.fileName;
                    return new ActionObjectTreeNode(plyObj);
                case ActionType.STLFile:
                    STLActionObject stlObj = new STLActionObject();
                    stlObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(stlObj);
                    return new ActionObjectTreeNode(stlObj);
                case ActionType.Text:
                    FontActionObject fontObj = new FontActionObject();
                    fontObj.TEXT = this.text;
                    fontObj.FULLFILENAME = this.fileName;
                    fontObj.LoadFile(fontObj.FULLFILENAME, false);
                    this.setSerializableData(fontObj);
                    return new ActionObjectTreeNode(fontObj);
                case ActionType.Project:
                    // Built from the label alone, so the node has no action object;
                    // SerializableTreeCollection reads that null as a project node.
                    ActionObjectTreeNode node = new ActionObjectTreeNode((string)this.text);
                    node.TREENODETYPE = TreeNodeType.Project;
                    return node;
                case ActionType.TextMessage:
                    // Only the SMS number is restored, and it also becomes the node's label; no
                    // stored settings are applied.
                    SMSActionObject smsObj = new SMSActionObject();
                    smsObj.SMSNumber = SMSNUMBER;
                    ActionObjectTreeNode atn = new ActionObjectTreeNode((ActionObject)smsObj);
                    atn.Text = SMSNUMBER;
                    return atn;
                case ActionType.HyBitmap:
                    HyBitmapActionObject hyBmpObj = new HyBitmapActionObject();
                    hyBmpObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(hyBmpObj);
                    return new ActionObjectTreeNode(hyBmpObj);
				case ActionType.PointCloud:
                    PointCloudActionObject pcObj = new PointCloudActionObject();
                    pcObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(pcObj);
                    return new ActionObjectTreeNode(pcObj);
                case ActionType.SVG:
                case ActionType.SVGFolder:
                    SvgActionObject svgObj = new SvgActionObject();
                    svgObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(svgObj);
                    return new ActionObjectTreeNode(svgObj);
                case ActionType.Gerber:
                    GerberActionObject gerberObj = new GerberActionObject();
                    gerberObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(gerberObj);
                    return new ActionObjectTreeNode(gerberObj);
                case ActionType.PickPlace:
                    PickPlaceActionObject pickPlaceObj = new PickPlaceActionObject();
                    pickPlaceObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(pickPlaceObj);
                    return new ActionObjectTreeNode(pickPlaceObj);
                case ActionType.STEPFIle:
                    StepActionObject stepObj = new StepActionObject();
                    stepObj.FULLFILENAME = this.fileName;
                    this.setSerializableData(stepObj);
                    return new ActionObjectTreeNode(stepObj);
            }
            return null;
        }


        /// <summary>
        /// Unpacks the arrays onto actionObject using the slot layout that storeSerializableData
        /// writes. Casting a float slot to int truncates toward zero, which is exact for the whole
        /// numbers that were stored. The Length checks let an array shorter than the full layout
        /// skip the later settings instead of throwing. Float slots 0 to 24, boolean slots 0 to 2,
        /// int slots 0 to 1 and string slots 0 to 6 are read with no check, so they must exist.
        /// </summary>
        private void setSerializableData(ActionObject actionObject)
		{
			actionObject.xOffset = storedVariables[0];
			actionObject.yOffset = storedVariables[1];
			actionObject.zOffset = storedVariables[2];
			actionObject.scaleX = storedVariables[3];
			actionObject.scaleY = storedVariables[4];
			actionObject.scaleZ = storedVariables[5];
			actionObject.rotationX = storedVariables[6];
			actionObject.rotationY = storedVariables[7];
			actionObject.rotationZ = storedVariables[8];
			actionObject.ToolChangeLocationX = storedVariables[9];
			actionObject.ToolChangeLocationY = storedVariables[10];
			actionObject.ToolChangeLocationZ = storedVariables[11];
			actionObject.ToolPosition = (int)storedVariables[12];
			actionObject.FEEDRATE = (int)storedVariables[13];
			actionObject.LASERPOWER = (int)storedVariables[14];
			actionObject.ZDOWN = storedVariables[15];
			actionObject.ZUPCLEAR = storedVariables[16];
			actionObject.ToolDiameter = storedVariables[17];
			// Enums are read through int, so a stored 2.0f becomes HeadType value 2.
			actionObject.HeadTypeIndex = (HeadType)(int)storedVariables[18];
			actionObject.lineNum = storedVariables[19];
			actionObject.lineSpace = storedVariables[20];
			actionObject.FontFunctionIndex = (FontFunctionType)(int)storedVariables[21];
			actionObject._SerialNumber = (int)storedVariables[22];
			actionObject.OVERLAP = storedVariables[23];
			actionObject.ZStep = storedVariables[24];

            if (storedVariables.Length > 25)
                actionObject.DPmm = (int)storedVariables[25];

            if (storedVariables.Length > 26)
                actionObject.ContrastLevel = (int)storedVariables[26];
            if (storedVariables.Length > 27)
                actionObject.GammaLevel = (int)storedVariables[27];
            // ZStep was already set from slot 24; when slot 28 is present it overwrites that
            // value, and on save both slots hold the same number.
            if (storedVariables.Length > 28)
                actionObject.ZStep = (float)storedVariables[28];
            if (storedVariables.Length > 29)
                actionObject.ZQStep = (float)storedVariables[29];
            if (storedVariables.Length > 30)
                actionObject.ZPOS = (float)storedVariables[30];
            if (storedVariables.Length > 31)
                actionObject.ToolOffset = (float)storedVariables[31];
            if (storedVariables.Length > 32)
                actionObject.Pitch = (float)storedVariables[32];
            if (storedVariables.Length > 33)
                actionObject.RepeatXOffset = (float)storedVariables[33];
            if (storedVariables.Length > 34)
                actionObject.RepeatYOffset = (float)storedVariables[34];

            
            actionObject.ShowEdges = storedBooleans[0];
            actionObject.ShowFaces = storedBooleans[1];
            actionObject.SUPPRESSED = storedBooleans[2];

            if (storedBooleans.Length > 3)
                actionObject.Coolant = storedBooleans[3];
            if (storedBooleans.Length > 4)
                actionObject.CBGenerateONLYDrillCode = storedBooleans[4];
            if(storedBooleans.Length>5)
                actionObject.CBTrackVectorOn4thAxis = storedBooleans[5];

            if(storedBooleans.Length > 6)
                actionObject.RepeatePreview = storedBooleans[6];

            // FromArgb rebuilds the exact ARGB value that ToArgb saved; a named color comes back
            // with the same value but without its name.
            actionObject.FaceColor = Color.FromArgb(storedInts[0]);
            actionObject.EdgeColor = Color.FromArgb(storedInts[1]);

			if (storedInts.Length > 2)
				actionObject.DrillMode = (DrillMode)(int)storedInts[2];
			if (storedInts.Length > 3)
				actionObject.InFill = (InFillMode)(int)storedInts[3];
			if (storedInts.Length > 4)
				actionObject.RepeatXNum = (int)storedInts[4];
			if (storedInts.Length > 5)
				actionObject.RepeatYNum = (int)storedInts[5];


			actionObject.RECIPEPRINT = storedPrinterSettings[0];
            actionObject.RECIPEPRINTER = storedPrinterSettings[1];
            actionObject.RECIPEHEAD1 = storedPrinterSettings[2];
            actionObject.RECIPEHEAD2 = storedPrinterSettings[3];
            actionObject.RECIPEHEAD3 = storedPrinterSettings[4];
            actionObject.RECIPEHEAD4 = storedPrinterSettings[5];
            actionObject.RECIPEHEAD5 = storedPrinterSettings[6];

			if (storedPrinterSettings.Length > 7)
				actionObject.PRERECIPEFORGCODE = storedPrinterSettings[7];
			if (storedPrinterSettings.Length > 8)
				actionObject.POSTRECIPEFORGCODE = storedPrinterSettings[8];
		}
        /// <summary>
        /// Packs actionObject's settings into the arrays before serializing. No slot write has a
        /// Length check, so the arrays need at least 35 floats, 7 booleans, 6 ints and 9 strings,
        /// as the field initializers provide.
        /// </summary>
        private void storeSerializableData(ActionObject actionObject)
        {
            this.storedVariables[0] = (float)actionObject.xOffset;
            this.storedVariables[1] = (float)actionObject.yOffset;
            this.storedVariables[2] = (float)actionObject.zOffset;
            this.storedVariables[3] = (float)actionObject.scaleX;
            this.storedVariables[4] = (float)actionObject.scaleY;
            this.storedVariables[5] = (float)actionObject.scaleZ;
            this.storedVariables[6] = (float)actionObject.rotationX;
            this.storedVariables[7] = (float)actionObject.rotationY;
            this.storedVariables[8] = (float)actionObject.rotationZ;
            this.storedVariables[9] = (float)actionObject.ToolChangeLocationX;
            this.storedVariables[10] = (float)actionObject.ToolChangeLocationY;
            this.storedVariables[11] = (float)actionObject.ToolChangeLocationZ;
            this.storedVariables[12] = (float)actionObject.ToolPosition;
            this.storedVariables[13] = (float)actionObject.FEEDRATE;
            this.storedVariables[14] = (float)actionObject.LASERPOWER;
            this.storedVariables[15] = (float)actionObject.ZDOWN;
            this.storedVariables[16] = (float)actionObject.ZUPCLEAR;
            this.storedVariables[17] = (float)actionObject.ToolDiameter;
            // Enum values are stored as their int value, widened to float.
            this.storedVariables[18] = (int)actionObject.HeadTypeIndex;
            this.storedVariables[19] = (float)actionObject.lineNum;
            this.storedVariables[20] = (float)actionObject.lineSpace;
            this.storedVariables[21] = (int)actionObject.FontFunctionIndex;
            this.storedVariables[22] = (int)actionObject._SerialNumber;
            this.storedVariables[23] = (float)actionObject.OVERLAP;
            this.storedVariables[24] = (float)actionObject.ZStep;

            this.storedVariables[25] = (float)actionObject.DPmm;

            this.storedVariables[26] = (float)actionObject.ContrastLevel;
            this.storedVariables[27] = (float)actionObject.GammaLevel;
            // ZStep is written to both slot 24 and slot 28, so either read in setSerializableData
            // gets it back.
            this.storedVariables[28] = (float)actionObject.ZStep;
            this.storedVariables[29] = (float)actionObject.ZQStep;
            this.storedVariables[30] = (float)actionObject.ZPOS;
            this.storedVariables[31] = (float)actionObject.ToolOffset;
            this.storedVariables[32] = (float)actionObject.Pitch;
            this.storedVariables[33] = (float)actionObject.RepeatXOffset;
            this.storedVariables[34] = (float)actionObject.RepeatYOffset;


			this.storedBooleans[0] = actionObject.ShowEdges;
            this.storedBooleans[1] = actionObject.ShowFaces;
            this.storedBooleans[2] = actionObject.SUPPRESSED;
            this.storedBooleans[3] = actionObject.Coolant;

            this.storedBooleans[4] = actionObject.CBGenerateONLYDrillCode;
            this.storedBooleans[5] = actionObject.CBTrackVectorOn4thAxis;
            this.storedBooleans[6] = actionObject.RepeatePreview;




			// ToArgb packs alpha, red, green and blue into one int; opaque white, for example,
			// becomes -1.
			this.storedInts[0] = actionObject.FaceColor.ToArgb();
            this.storedInts[1] = actionObject.EdgeColor.ToArgb();

            this.storedInts[2] = (int)actionObject.DrillMode;
            this.storedInts[3] = (int)actionObject.InFill;
			this.storedInts[4] = (int)actionObject.RepeatXNum;
			this.storedInts[5] = (int)actionObject.RepeatYNum;


			this.storedPrinterSettings[0] = actionObject.RECIPEPRINT;
            this.storedPrinterSettings[1] = actionObject.RECIPEPRINTER;
            this.storedPrinterSettings[2] = actionObject.RECIPEHEAD1;
            this.storedPrinterSettings[3] = actionObject.RECIPEHEAD2;
            this.storedPrinterSettings[4] = actionObject.RECIPEHEAD3;
            this.storedPrinterSettings[5] = actionObject.RECIPEHEAD4;
            this.storedPrinterSettings[6] = actionObject.RECIPEHEAD5;
            this.storedPrinterSettings[7] = actionObject.PRERECIPEFORGCODE;
            this.storedPrinterSettings[8] = actionObject.POSTRECIPEFORGCODE;


		}

	}
}
