/*
 * Holds the composer control's shared state and wires it up when the control is built. Bed size
 * comes from the print settings, and the form's numeric, check-box and combo controls are placed
 * at fixed positions in arrays. The constructor has a fixed order. InitializeComponent runs first,
 * then the G-code editors are docked and the control arrays are filled. Next comes a registry
 * lookup, which can end construction early, and then the sub-panels get a reference back to this
 * composer and the five bias controls get their hooks. Last, folder write access is tested, and
 * only if it passes are parameters and settings loaded from disk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Utils;
using System.Threading;
using Microsoft.Win32;
using OpenTK;
using Repetrel.GcodeClasses;



using PTCModuleLib;
using HyrelPrinterControls;
using HyrelSilcer;

namespace Repetrel
{
    public partial class ProjectComposer : System.Windows.Forms.UserControl
    {
        public event SendSelectedTextToPrint SendTextToPrint;
        public event SendSelectedTextToPrintWithoutStartingJob SendTextToPrintWithoutStartingJob;
        public event RequestSplitSTLJob requestSplitStlJob;
        public event OnSimpleEvent eventSelectedActionObject;

        /// <summary>
        /// Static, so one value is shared by every ProjectComposer instance. The getter and setter
        /// pass straight through to _writeOffsets with no checks.
        /// </summary>
        public static bool writeOffsets
        {
            get
            {
                return _writeOffsets;
            }
            set
            {
                _writeOffsets = value;
            }
        }

        /// <summary>
        /// Only Cartesian mode uses BedWidth; any other mode reports BedDiameter. For example, a
        /// non-Cartesian bed with a 300 diameter gives bedWidth 300 and bedDepth 300, so a round
        /// bed is treated as a square of its diameter.
        /// </summary>
        public float bedWidth
        {
            get
            {
                return (PrintSettingsInfo.Mode == PrintMode.Cartesian) ? PrintSettingsInfo.BedWidth : PrintSettingsInfo.BedDiameter;

            }
        }

        /// <summary>
        /// Uses the same mode rule as bedWidth, so in every non-Cartesian mode both properties
        /// return the same diameter.
        /// </summary>
        public float bedDepth
        {
            get
            {
                return (PrintSettingsInfo.Mode == PrintMode.Cartesian) ? PrintSettingsInfo.BedDepth : PrintSettingsInfo.BedDiameter;

            }
        }

        public float bedHeight
        {
            get { return PrintSettingsInfo.BedHeight; }
        }

        /// <summary>
        /// Reads and writes the InstallationPath field directly. A value set after construction
        /// does not repeat the write-access test, which the constructor ran once against the
        /// initial path.
        /// </summary>
        public string InstallPath
        {
            get { return this.InstallationPath; }
            set { this.InstallationPath = value; }
        }

        public OperationMode Mode { get; set; }

        /// <summary>
        /// A null value is still stored. The setter only writes a trace line for it, so readers of
        /// this property must handle null themselves.
        /// </summary>
        public ActionObject WORKINGACTIONOBJECT
        {
            get
            {
                return _workingActionObject;
            }
            set
            {
                if (value == null)
                {
                    Trace.WriteLine("null alert");
                }
                _workingActionObject = value;
            }
        }

        /// <summary>
        /// Reports false when a file can't be created in the folder or its access-control list
        /// can't be read (UnauthorizedAccessException), and true where the platform has no such
        /// lists. Any other exception, for example for a missing folder, reaches the caller. The
        /// returned DirectorySecurity itself is not examined.
        /// </summary>
        private bool hasWriteAccessToFolder(string folderPath)
        {
            try
            {
                // Reading the access list needs only read rights, so a file is created and removed.
                using (File.Create(Path.Combine(folderPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose)) { }
                DirectorySecurity security = Directory.GetAccessControl(folderPath);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (PlatformNotSupportedException)
            {
                // Mono has no access-control lists to read; the folder is then taken as writable.
                return true;
            }
        }

        /// <summary>
        /// Puts the numeric controls at fixed positions, so the index is the key that identifies
        /// each control. Slots 0 to 34 of ParameterNuds are filled and slots 35 to 99 stay null, so
        /// any loop over the array must skip null entries.
        /// </summary>
        public void InitializeParamterNudArray()
        {
            ParameterNuds[0] = NudZUpClear;
            ParameterNuds[1] = NudZDown;
            ParameterNuds[2] = NudFeedRate;
            ParameterNuds[3] = NudDiameter;
            ParameterNuds[4] = NudPercentOverlap;
            ParameterNuds[5] = NudPower;
            ParameterNuds[6] = NudPulsesPerRevolutionOn4thAxis;
            ParameterNuds[7] = NudZStep;
            ParameterNuds[8] = NUDStartLayerforSettingG1Speed;
            ParameterNuds[9] = NudUniformPrintSpeed;
            ParameterNuds[10] = NUDFeedRateHigh;
            ParameterNuds[11] = NUDX1Center;
            ParameterNuds[12] = NUDY1Center;
            ParameterNuds[13] = NUDX2Width;
            ParameterNuds[14] = NUDY2Height;
            ParameterNuds[15] = NUDZStart;
            ParameterNuds[16] = NUMNumberOfZSteps;
            ParameterNuds[17] = NUDRaftToolNumber;
            ParameterNuds[18] = NUDFlowRateStart;
            ParameterNuds[19] = NUDDeltaFlow;
            ParameterNuds[20] = NUMZRapidClearance;
            ParameterNuds[21] = NUMStartAngle;
            ParameterNuds[22] = NUDSweepAngle;
            ParameterNuds[23] = NUDRaftGridSpace;
            ParameterNuds[24] = NUDAutoDamHead;
            ParameterNuds[25] = NUDAutoDamNextHead;
            ParameterNuds[26] = NUDAutoDamClearance;
            ParameterNuds[27] = NUDDPmm;
            ParameterNuds[28] = NUDPreFireTime;
            ParameterNuds[29] = NUDRasterFeedRate;
            ParameterNuds[30] = NudToolOffset;
            ParameterNuds[31] = NudZQStep;
            ParameterNuds[32] = NudZPos;
            ParameterNuds[33] = NudPitch;
            ParameterNuds[34] = NudHeadIndex;

            // These panel controls exist only after InitializeComponent has built
            // panelBioScaffold, which is why the constructor calls this method after it. Not every
            // slot of ParameterDefaultNuds is assigned, and the unassigned ones, including all
            // past 53, hold null.
            ParameterDefaultNuds[0] = panelBioScaffold.NUDScaffoldLinesX;
            ParameterDefaultNuds[1] = panelBioScaffold.NUDScaffoldLinesY;

            ParameterDefaultNuds[3] = panelBioScaffold.NUDScaffoldZLayers;
            ParameterDefaultNuds[4] = panelBioScaffold.NUDScaffoldLayerHeight;


            ParameterDefaultNuds[5] = panelBioScaffold.NudScaffoldXYLineSpace;
            ParameterDefaultNuds[6] = panelBioScaffold.NUDScaffoldCenterX;
            ParameterDefaultNuds[7] = panelBioScaffold.NUDScaffoldCenterY;
            ParameterDefaultNuds[8] = panelBioScaffold.NudScaffoldM660HeadOffset;
            ParameterDefaultNuds[9] = NUDRepeatNumberX;
            ParameterDefaultNuds[10] = NUDRepeatNumberY;
            ParameterDefaultNuds[11] = NUDXRepeatOffset;
            ParameterDefaultNuds[12] = NUDYRepeatOffset;
            ParameterDefaultNuds[13] = panelBioScaffold.NUDScaffoldSkirtTimes;
            ParameterDefaultNuds[14] = NudZebraHead1LayersPerCycl;
            ParameterDefaultNuds[15] = NudZebraHead2LayersPerCycl;
            ParameterDefaultNuds[16] = NudZebraHead3LayersPerCycl;
            ParameterDefaultNuds[17] = NudZebraHead4LayersPerCycl;
            ParameterDefaultNuds[18] = NudZebraCycleRepeatTimes;
            ParameterDefaultNuds[19] = NudZebraCycleLayerZ;
            ParameterDefaultNuds[20] = NudZebraAutoLeadINStartX;
            ParameterDefaultNuds[21] = NudZebraAutoLeadINStartY;
            ParameterDefaultNuds[22] = NudZebraZStart;
            ParameterDefaultNuds[23] = NudZebraZEnd;
            ParameterDefaultNuds[24] = NudZebraStartTemp;
            ParameterDefaultNuds[25] = NudZebraDeltaTemp;
            // Slots 26 to 33 come from panelProbe rather than panelBioScaffold, so both panels
            // must be built before this runs.
            ParameterDefaultNuds[26] = panelProbe.NUDProbeScanStartX;
            ParameterDefaultNuds[27] = panelProbe.NUDProbeScanCenterY;

            ParameterDefaultNuds[28] = panelProbe.NUDProbeScanStopX;
            ParameterDefaultNuds[29] = panelProbe.NUDProbeScanStopY;

            ParameterDefaultNuds[30] = panelProbe.NUDProbeIncrementX;
            ParameterDefaultNuds[31] = panelProbe.NUDProbeIncrementY;

            ParameterDefaultNuds[32] = panelProbe.NUDProbeDwellTime;
            ParameterDefaultNuds[33] = panelProbe.NUDReadsPerXYLocation;

            ParameterDefaultNuds[34] = panelBioScaffold.NUDScaffoldPerimeterTimes;
            ParameterDefaultNuds[35] = panelBioScaffold.NUDScaffoldDensity;
            ParameterDefaultNuds[36] = NudZebraHead5LayersPerCycl;
            ParameterDefaultNuds[37] = panelBioScaffold.NUDScaffoldStartZ;
            ParameterDefaultNuds[38] = panelBioScaffold.NUDScaffoldSkirtSpace;

            ParameterDefaultNuds[39] = panelBioScaffold.NudScaffoldSkirtGap;
            ParameterDefaultNuds[40] = panelBioScaffold.NudScaffoldNozzleDiameter;
            ParameterDefaultNuds[41] = panelBioScaffold.NudScaffoldM721S;
            ParameterDefaultNuds[42] = panelBioScaffold.NudScaffoldM721E;
            ParameterDefaultNuds[43] = panelBioScaffold.NudScaffoldM721P;
            ParameterDefaultNuds[44] = panelBioScaffold.NudScaffoldM721I;
            ParameterDefaultNuds[45] = panelBioScaffold.NudScaffoldM721T;

            // The pocket controls take slots 46 to 53, the last ones this method fills.
            ParameterDefaultNuds[46] = NUDPocketCenterX;
            ParameterDefaultNuds[47] = NUDPocketCenterY;
            ParameterDefaultNuds[48] = NUDPocketDeltaX;
            ParameterDefaultNuds[49] = NUDPocketZStart;
            ParameterDefaultNuds[50] = NUDPocketDeltaY;
            ParameterDefaultNuds[51] = NUDPocketZFinal;
            ParameterDefaultNuds[52] = NUDPocketZFinal;
            ParameterDefaultNuds[53] = NUDPocketZIncrement;
        }

        /// <summary>
        /// Also fills the two combo-box arrays. Check boxes take slots 0 to 12 of 120, parameter
        /// combos take 0 to 5 of 30, and slicer-setting combos take 0 to 6 of 10. Every later slot
        /// stays null.
        /// </summary>
        public void InitializeCheckBoxArray()
        {
            ParameterCheckBoxes[0] = cbGenerateONLYDrillCode;
            ParameterCheckBoxes[1] = cbCoolant;
            ParameterCheckBoxes[2] = cbTrackVectorOn4thAxis;
            ParameterCheckBoxes[3] = CBOffsetOnly;
            ParameterCheckBoxes[4] = cbDirection;
            ParameterCheckBoxes[5] = panelBioScaffold.cbScaffoldAddM660ToGcode;
            ParameterCheckBoxes[6] = cbZebraRoundTripGcode;
            ParameterCheckBoxes[7] = panelBioScaffold.chkScaffoldDensity;
            ParameterCheckBoxes[8] = panelBioScaffold.chkScaffoldLineSpace;
            ParameterCheckBoxes[9] = panelBioScaffold.cbScaffoldAvoidInternelJumpMode;
            ParameterCheckBoxes[10] = panelBioScaffold.cbScaffoldContinueMode;
            ParameterCheckBoxes[11] = panelBioScaffold.cbScaffoldRT;
            ParameterCheckBoxes[12] = panelBioScaffold.cbScaffoldAddG28Code;

            ParameterComboBoxes[0] = cmbHeadType;
            ParameterComboBoxes[1] = cmbHeadIndexPosition;
            ParameterComboBoxes[2] = cmbDrillMode;
            ParameterComboBoxes[3] = cmbInFill;
            ParameterComboBoxes[4] = panelBioScaffold.cmbScaffoldShapeType;
            ParameterComboBoxes[5] = panelBioScaffold.cmbScaffoldFillType;

            // Slot 0 holds the print settings, slot 1 the printer settings, and slots 2 to 6 one
            // filament combo each, in head order 1 to 5.
            SlicSettingsComboBoxes[0] = panelPrusaSlicerConfig.comboSlicePrintSettings;
            SlicSettingsComboBoxes[1] = panelPrusaSlicerConfig.comboSlicePrinterSettings;
            SlicSettingsComboBoxes[2] = panelPrusaSlicerConfig.comboSliceFilamentSettings1;
            SlicSettingsComboBoxes[3] = panelPrusaSlicerConfig.comboSliceFilamentSettings2;
            SlicSettingsComboBoxes[4] = panelPrusaSlicerConfig.comboSliceFilamentSettings3;
            SlicSettingsComboBoxes[5] = panelPrusaSlicerConfig.comboSliceFilamentSettings4;
            SlicSettingsComboBoxes[6] = panelPrusaSlicerConfig.comboSliceFilamentSettings5;
        }

        public string pcbCentersCSVFileName = "";
        public string PartsSourceCSVFileName = "";

        /// <summary>
        /// The arrays are larger than the positions actually filled. Their sizes are fixed here and
        /// never grow, so adding a control beyond a size (for example slot 100 of ParameterNuds)
        /// would throw IndexOutOfRangeException.
        /// </summary>
        public NumericUpDown[] ParameterNuds = new NumericUpDown[100];
        public NumericUpDown[] ParameterDefaultNuds = new NumericUpDown[100];
        public CheckBox[] ParameterCheckBoxes = new CheckBox[120];
        public ComboBox[] ParameterComboBoxes = new ComboBox[30];
        public ComboBox[] SlicSettingsComboBoxes = new ComboBox[10];


        public List<string> subroutinesStrings = new List<string>();
        public List<string> ToolpathStrings = new List<string>();
        public List<MillToolAction> ToolPaths = new List<MillToolAction>();

        /// <summary>
        /// These three color arrays start as null, so any reader must test for null until they are
        /// assigned.
        /// </summary>
        public Color[] HeadFilamentColors = null;
        public Color[] FeatureColors = null;
        public Color[] HeadStlColors = null;

        public bool BootDebugMode = true;
        public string CurrentPart = "";
        public string currentPartDirectory = "";
        public string LastCSVFileLoaded = "";
        public ActionObject ScaffoldPreviewObject = new ActionObject();


        #region Process Input/Execution Control/Gui Controls
        public int SelectedPickPlacePartIndex = 0;

        #endregion Process Input/Execution Control/Gui Controls

        #region Project Control and Gui Controls
        public int MaxNumberOfLayersToPrint = 0;
        private bool IsUpdatingLatherSettingFromActionObject = true;
        public SafeLoader SafeLoad = new SafeLoader();
        private bool findNextSuccess = false;
        private string findNextTextBoxStorage = "";
        public bool printGcodeFirstHalf = false;
        public bool printGcodeSecondHalf = false;
        public int PrintAfterSlice = 0;
        public bool SimpleMode = false;
        public string PrintRecipeName = "", PrinterRecipeName = "";
        public string Head1RecipeName = "", Head2RecipeName = "", Head3RecipeName = "", Head4RecipeName = "", Head5RecipeName = "";
        public string PreRecipeForGcode = "";
        public string PostRecipeForGcode = "";
        public float CurrentZebraTemperature = 0;
        private ActionObjectTreeNode lastNode = null;
        private bool autosizeFailed = false;
        #endregion Project Control and Gui Controls

        #region Live Print Control Variables
        public int LayerNumber = 0;
        public int headIndex = 0;
        public int Cyclecounter = 0;
        public int numberOFCycles = 0;
        /// <summary>
        /// The = 0f initializer applies only to ActualLayerHeight. DesiredLayerheight is still 0,
        /// because that is the default for a float field.
        /// </summary>
        public float DesiredLayerheight, ActualLayerHeight = 0f;
        public float LineStartX = 0f;
        public float LineStartY = 0f;
        public float circleStartX = 0;

        public float CircleRadius = 0f;
        public float ZebraZStart = 0f;
        public float ZebraZEnd = 0f;

        public float currentLayerHeight = 0.2f;
        public float XoffsetToFromManualJog = 0;
        public float YoffsetToFromManualJog = 0;
        public float ZoffsetToFromManualJog = 0;
        public float AoffsetToFromManualJog = 0;
        public float BoffsetToFromManualJog = 0;
        public float CoffsetToFromManualJog = 0;

        /// <summary>
        /// Equals 180 divided by pi, about 57.2958. Multiplying radians by it gives degrees; for
        /// example, pi/2 times 57.2958 gives 90.
        /// </summary>
        private float DegreesPerRadian = (float)(180.0f / Math.PI);

        public float CurrentXAbsolutePosition = 0;
        public float CurrentYAbsolutePosition = 0;
        public float CurrentZAbsolutePosition = 0;
        public float CurrentAAbsolutePosition = 0f;
        public float CurrentBAbsolutePosition = 0f;
        public float CurrentCAbsolutePosition = 0f;
        public float CurrentFValue = 0;

        public float ToolChangeLocationX = 0;
        public float ToolChangeLocationY = 0;
        public float ToolChangeLocationZ = 0;

        public bool ShowFixtures = false;

        public string ZebraHeaderRecipeFilePath = "";
        public string ZebraFooterRecipeFilePath = "";

        public PrintSettingsInformation PrintSettingsInfo = new PrintSettingsInformation();

        public ObjectVisualizationSettingInfo VisualizationSetting = new ObjectVisualizationSettingInfo(true, 1.1f, 1d, 0.2f, 0.1f, 0.7f, 0.2f, 1f, 0.8f, 4f, 4f, 20f);

        public ActionObjectHistory actionObjectHistory = new ActionObjectHistory();

        #endregion Live Print Control Variables

        #region Points for Various Tools
        /// <summary>
        /// The 32 points trace the outline of a 16-by-16 square centred on the origin, with corners
        /// at plus and minus 8 and a spacing of 2. The path runs from (-8, 8) down the left side,
        /// right along the bottom, up the right side, and back left along the top. It stops at (-6,
        /// 8), one step before the start, so the first point is not repeated at the end.
        /// </summary>
        public PointF[] cornerDrillPoints = new PointF[]{new PointF(){X = -8, Y = 8},
                                                        new PointF(){X = -8, Y = 6},
                                                        new PointF(){X = -8, Y = 4},
                                                        new PointF(){X = -8, Y = 2},
                                                        new PointF(){X = -8, Y = 0},
                                                        new PointF(){X = -8, Y = -2},
                                                        new PointF(){X = -8, Y = -4},
                                                        new PointF(){X = -8, Y = -6},
                                                        new PointF(){X = -8, Y = -8},

                                                        new PointF(){X = -6, Y = -8},
                                                        new PointF(){X = -4, Y = -8},
                                                        new PointF(){X = -2, Y = -8},
                                                        new PointF(){X = 0, Y = -8},
                                                        new PointF(){X = 2, Y = -8},
                                                        new PointF(){X = 4, Y = -8},
                                                        new PointF(){X = 6, Y = -8},
                                                        new PointF(){X = 8, Y = -8},

                                                        new PointF(){X = 8, Y = -8},
                                                        new PointF(){X = 8, Y = -6},
                                                        new PointF(){X = 8, Y = -4},
                                                        new PointF(){X = 8, Y = -2},
                                                        new PointF(){X = 8, Y = 0},
                                                        new PointF(){X = 8, Y = 2}, 
                                                        new PointF(){X = 8, Y = 4}, 
                                                        new PointF(){X = 8, Y = 6}, 
                                                        new PointF(){X = 8, Y = 8},

                                                        new PointF(){X = 6, Y = 8},
                                                        new PointF(){X = 4, Y = 8},
                                                        new PointF(){X = 2, Y = 8},
                                                        new PointF(){X = 0, Y = 8},
                                                        new PointF(){X = -2, Y = 8},
                                                        new PointF(){X = -4, Y = 8},
                                                        new PointF(){X = -6, Y = 8}}; 

        #region Gcode Visualization
        public string SubroutineForExtrusion = "";
        public string SubroutineInReverseForExtrusionReturnTrip = "";
        public List<GcodeEditor> fctbList = new List<GcodeEditor>();
        public List<PropertyGrid> PropertiesGridList = new List<PropertyGrid>();
        public List<TreeView> ElementsTreeViewsList = new List<TreeView>();

        #endregion

        /// <summary>
        /// Starts empty. Unlike cornerDrillPoints it is a growable list, not a fixed array.
        /// </summary>
        public List<PointF> FixtureDrillPoints = new List<PointF>();

        #endregion Points for Various Tools

        public float MouseDownLocation;

        public string Slic3rExecutablePath = "";
        public DataTable DT_PickandPlacePCBData = new DataTable();
        public DataTable DT_PickandPlaceFeederData = new DataTable();
        public DataTable DT_DrillData = new DataTable();
        public double TotalProjectPrintTime = 0;
        public double RegularMoveLength = 0;
        public double RapidMovingLength = 0;
        public int NumberOfLinesToPrint = 0;

        public Utils.STLTriangle[] triList2 = new Utils.STLTriangle[1];
        public bool runanimationONGCode = false;

        public string firstSTLObjecTFileName = "";

        public bool updateslicerRecipeComboBoxes = false;


        #region Advanced Sample Control For Machine Learning

        public bool updating = false;
        public string filamentFolder = "";
        public string printFolder = "";
        public string printerFolder = "";

        /// <summary>
        /// The first three strings hold the same 13 characters (the ten digits, plus, minus and the
        /// decimal point), the third in a different order. A membership test such as IndexOf gives
        /// the same answer for each of them. ValidKeyCodeLetters holds 14 upper-case letters only,
        /// so a lower-case letter is not a member.
        /// </summary>
        public string ValidFeedrateNumbers = "0123456789+-.";
        public string ValidNumberstarterCharacters = "0123456789+-.";
        public string ValidNumberCharacters = "-+0123456789.";
        public string ValidKeyCodeLetters = "XYZWMGFESIJTPN";

        public bool Stl2GcodeconversionSaveFileDialogIsOpen = false;

        public string GcodeAutoLoadFileName = "";
        public string TargetGcodeFileNameFromSlicerOutput = "";
        public string TargeSTLFileNameFromOpenScadOutput = "";
        public string NameOfLastActionObjectAddedToTreeView = "";
        public string FirstActionObjectInList = "";
        public string NameOfLastActionElementAddedToTreeView = "";
        public string FirstActionElementInList = "";
        public string LastFileConvertedOutputName = "";
        /// <summary>
        /// Found by going up two folder levels from the executable, for example from
        /// D:\Tools\App\bin\x.exe to D:\Tools\App\WorkScript.py. This is a field initializer, so it
        /// is evaluated before the constructor body runs.
        /// </summary>
        public string FreeCadScriptFileNameforConvertingStepFiles = Path.Combine(Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName, "WorkScript.py");

        /// <summary>
        /// Objects are kept in separate linked lists by kind: one for every object to slice, one
        /// each for STL and PLY objects, and one for G-code, DXF and text objects to print.
        /// </summary>
        public LinkedList<ActionObject> ALLActionObjectsToSlice = new LinkedList<ActionObject>();
        public LinkedList<STLActionObject> STLActionActionObjectsToSlice = new LinkedList<STLActionObject>();
        public LinkedList<PLYActionObject> PLYActionActionObjectsToSlice = new LinkedList<PLYActionObject>();
        public LinkedList<ActionObject> GCodeDXFTextActionActionObjectsToPrint = new LinkedList<ActionObject>();

        public int numberofTrianglesinAllMeshescombined = 0;
        public int numberOfLinesOfGCodeToPrint = 0;


        private ActionObjectTreeNode dragNode = null;
        private ActionObjectTreeNode tempDropNode = null;
        /// <summary>
        /// A separate Windows Forms timer created here. It is not the same object as the designer's
        /// timer1 or timerGcodeUpdate, which the constructor starts.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        #endregion

        #region Freestyling 
        public List<float[]> DxfFontObjectPathPoints = new List<float[]>();
        /// <summary>
        /// Points to the same folder as the script path above, two levels up from the executable,
        /// for example D:\Tools\App for D:\Tools\App\bin\x.exe.
        /// </summary>
        public string WorkingDirectory = Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName;



        #endregion

        #region ViewControl 2D

        public float viewingScrollScalar = 1;
        public float mouseDownXOffset = 0;
        public float mouseDownYOffset = 0;
        public float mouseMoveDeltaX = 0;
        public float mouseMoveDeltaY = 0;

        /// <summary>
        /// Set by a field initializer, so it already holds this value when the constructor passes
        /// it to hasWriteAccessToFolder.
        /// </summary>
        public string InstallationPath = Utils.Constants.InstallationPath;

        /// <summary>
        /// Goes up three levels from the executable and adds a Windows-style backslash and a folder
        /// name. For example, D:\Tools\App\bin\x.exe gives D:\Tools\RepetrelProjects.
        /// </summary>
        public string InstallationProjectsPath = Directory.GetParent(Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName).FullName + "\\RepetrelProjects";


        private OpenFileDialog OFD = new OpenFileDialog();

        #endregion
        private bool writeSTLBinary = true;
        public int lastSelectedIndex = 0;
        public bool UpdatingActionObjectFlag = false;

        ZalnotraElement workingDXFObject = new ZalnotraElement();

        #region Laser Specific Variables
        public float DefaultMagnification = 1f;
        public int DefaultCutPower = 100;
        public float defaultCutSpeed = 700f;
        #endregion Laser Specific Variables

        public string CurrentJobName = "";
        public bool multipleSelect = false;
        public bool clicked = false;

        public double scaleX = 1;
        public double scaleY = 1;
        public double mainScale = 1;

        public List<ZalnotraElement> DxfObjectList = new List<ZalnotraElement>();
        public List<ZalnotraElement> SortedDxfObjectList = new List<ZalnotraElement>();
        public List<ZalnotraElement> WorkDxfObjectList = new List<ZalnotraElement>();

        public int dxfListIndex = 0;

        public bool recalcJobPreview = false;
        public bool onCanvas = false;
        private Rectangle highlightedRegion = new Rectangle(0, 0, 0, 0);

        public int NumberOfLayers = 0;
        public int filamentVisualization = 1;
        public float layerHeight = 0.3f;
        public float widthOverHeight = 1.4f;


        public int numberOfLayersTall = 0;
        public float LastGcodeX = 0;
        public float LastGcodeY = 0;
        public float LastGcodeZ = 0;

        /// <summary>
        /// Each max starts at 0 and each min at 300 or 350, so every max starts below its min.
        /// These six values do not describe a valid range until they are assigned.
        /// </summary>
        public float XmaxLimit = 0f;
        public float XminLimit = 350;
        public float YmaxLimit = 0;
        public float YminLimit = 300f;
        public float ZmaxLimit = 0;
        public float ZminLimit = 300f;
        private Color LastColorSet = Color.Fuchsia;

        ActionObject actionObjectForCopy = null;

        public bool keepCtrlFormWithinBorders = true;
        public bool IsPBoxVisible = true;

        public int ROIAdjustedX = 0;
        public int ROIAdjustedY = 0;
        Pen redPen = new Pen(Color.Red);

        private ActionObject fontObject = new ActionObject();
        private Font defaultFont = new Font("Times New Roman", 125, FontStyle.Regular);
        private FontDialog fontDialog = new FontDialog();
        private int i = 0;
        Image scratchPad = new Bitmap(600, 400);


        public int MaxPrinntingGcodeLines = 0;
        public DrillActionObject workingDrillActionObject = new DrillActionObject();


        public float mouseXOffset = 0f;
        public float mouseYOffset = 0f;


        #region constants & statics
        private float nestedObjectsDeltaOffsetX = 0;
        private float nestedObjectsDeltaOffsetY = 0;
        private float nestedObjectsDeltaOffsetZ = 0;

        private float nestedObjectsDeltaRotateX = 0;
        private float nestedObjectsDeltaRotateY = 0;
        private float nestedObjectsDeltaRotateZ = 0;

        private float nestedObjectsDeltaScaleX = 0;
        private float nestedObjectsDeltaScaleY = 0;
        private float nestedObjectsDeltaScaleZ = 0;

        public bool firstSync = true;
        public List<ActionObjectTreeNode> typeNodeList = new List<ActionObjectTreeNode>();
        public List<ActionObjectTreeNode> STLnodesList = new List<ActionObjectTreeNode>();
        #endregion

        public GcodeEditor FCTBGCODEEditor = new GcodeEditor();
        public GcodeEditor rtbZebraCode = null;
        /// <summary>
        /// Only the GcodeEditor of a new ActionObject is kept. The ActionObject itself is not
        /// stored in any field.
        /// </summary>
        public GcodeEditor RTBRawText = new ActionObject().GcodeEditor;
        /// <summary>
        /// Created with GCODEFILETYPE.NC. Its editor becomes rtbZebraCode in the constructor.
        /// </summary>
        public GcodeActionObject ZebraGcodeActionObject = new GcodeActionObject(GCODEFILETYPE.NC);



        private ActionObjectTreeNode DownDropNode = null;


        private bool IsUpdateGcodeVisual = false;
        private bool IsUpdatingGcodeVisual = false;
        private bool IsSelectEventStop = false;

        /// <summary>
        /// Sized to exactly five, and the constructor fills every slot. The foreach that attaches
        /// the hooks therefore meets no null entry.
        /// </summary>
        public BIASItemCtrl[] biasItemCtrlList = new BIASItemCtrl[5];

        public SliceParam sliceParams = new SliceParam();
        public SLASliceParam slaSliceParams = new SLASliceParam();


        int runCount = 0;


        public float PoloarArmOffsetX = 0f;
        public float PoloarArmOffsetY = 0f;

        float LastCartesionFeedRate = 0;
        float LastPolarFeedRate = 0;
        float LastDiscRotationA = 0;
        float LastArmRotationB = 0;

        private IContainer components = null;

        public ProjectComposer()
        {
            // Must run first. Every designer control used below, including those copied into the
            // parameter arrays, is null until it has run.
            InitializeComponent();
            // The Zebra tab shows the editor owned by ZebraGcodeActionObject, so rtbZebraCode and
            // that object share one editor instance.
            rtbZebraCode = ZebraGcodeActionObject.GcodeEditor;
            rtbZebraCode.Dock = DockStyle.Fill;
            ZebraGcodeActionObject.isZebra = true;
            TPZebraCode.Controls.Add(rtbZebraCode);
            // The raw-text editor is given ParseMode OTHER and linked to this composer's
            // find-and-replace routine and both send-to-print handlers before it is shown.
            RTBRawText.Dock = DockStyle.Fill;
            TPRawText.Controls.Add(RTBRawText);
            RTBRawText.ParseMode = PARSE_MODE.OTHER;
            RTBRawText.RequestFindReplace = FindRelpaceStringInGcodeEditor;
            RTBRawText.SendTextToPrint += GcodeEditor_SendTextToPrint;
            RTBRawText.SendTextToPrintWithoutStartingJob += GcodeEditor_SendTextToPrintWithoutStartingJob;
            // Filling the arrays relies on the controls created by InitializeComponent above.
            // Running these two calls earlier would store null in every slot.
            InitializeParamterNudArray();
            InitializeCheckBoxArray();
            // Recent-file entries filled without a handler open through this composer.
            Utils.RegMemory.OpenRecentFile = OpenRecentFileHandler;
            this.ClientSize = new Size(292, 273);
            this.Text = "Pen Cap App";
            ((TreeView)treeViewActionObjects).DrawMode = TreeViewDrawMode.OwnerDrawText;
            timer1.Enabled = true;

            // The root "Main" project node is added before the registry check. The tree therefore
            // holds it even when the constructor returns early below.
            ProjectActionObject mainProject = new ProjectActionObject();
            mainProject.TEXT = "Main";
            addNode(TreeNodeType.Project, mainProject, "Main", ((TreeView)treeViewActionObjects).Nodes, "");

            // When Custom.BaseKey is null the constructor stops here. printerKey stays unset,
            // timerGcodeUpdate is not started, the panels get no back-reference, the bias controls
            // get no handlers, and no parameters are loaded.
            repetierKey = Custom.BaseKey;
            if (repetierKey == null)
                return;
            // The printer subkey is opened writable because CreateSubKey is later called on it to
            // open or create the Hydra subkey.
            printerKey = repetierKey.OpenSubKey("printer", true);
            timerGcodeUpdate.Start();

            // Each sub-panel gets a reference back to this composer. Only then can panel code
            // reached through this class, such as panelBioScaffold.UpdateScaffold, use it.
            panelPrusaSlicerConfig.projectComposer = this;
            panelSLASlicerConfig.projectComposer = this;
            panelText.projectComposer = this;
            panelOffset.projectComposer = this;
            panelFindReplace.projectComposer = this;
            panelNcHelperArcSpiral.projectComposer = this;
            panelPolarPrintSimulate.projectComposer = this;
            panelEZMold.projectComposer = this;
            panelBioScaffold.projectComposer = this;
            panelProbe.projectComposer = this;

            biasItemCtrlList[0] = biasItemCtrl1;
            biasItemCtrlList[1] = biasItemCtrl2;
            biasItemCtrlList[2] = biasItemCtrl3;
            biasItemCtrlList[3] = biasItemCtrl4;
            biasItemCtrlList[4] = biasItemCtrl5;

            // Every bias control gets the same change handler. Each one also gets
            // GetPopulatedHeadCommandList as the delegate it calls to request a head command list.
            foreach (BIASItemCtrl biasItem in biasItemCtrlList)
            {
                biasItem.ChangedValueEvent += BiasItem_ChangedValues;
                biasItem.RquestHeadCommandList = GetPopulatedHeadCommandList;
            }

            // When the folder test fails, only a message box is shown. The parameter folder is not
            // created, and no parameters, composer settings or slicer configurations are loaded.
            if (!hasWriteAccessToFolder(InstallationPath))
            {
                MessageBox.Show("You Do NOT have permission to write to " + InstallationPath + "\n Please RUN REPETREL as ADMINISTRATOR");
            }
            else
            {
                // On first run, the folder and a Default.txt written by SaveParameters are
                // created. This means the default file name read from the registry below names an
                // existing file.
                if (!Directory.Exists(Constants.PRINT_PATH_PARAMETERS))
                {
                    Directory.CreateDirectory(Constants.PRINT_PATH_PARAMETERS);
                }
                if (!File.Exists(Constants.PRINT_PATH_PARAMETERS + "\\Default.txt"))
                    SaveParameters(Constants.PRINT_PATH_PARAMETERS + "\\Default.txt");

                // CreateSubKey opens Hydra if it exists and creates it otherwise. When
                // PrinterParameter is not stored, GetValue falls back to "Default.txt", the file
                // made just above. Note that LoadParameters gets only a file name here, while
                // SaveParameters was given a full path.
                RegistryKey hydraKey = printerKey.CreateSubKey("Hydra");
                LoadParameters(hydraKey.GetValue("PrinterParameter", "Default.txt").ToString());
                LoadProjectComposerSettings(null);
                panelPrusaSlicerConfig.InitSlicerConfiguration();
                panelSLASlicerConfig.InitSlicerConfiguration();
            }
        }

        /// <summary>
        /// Rebuilds only while the scaffold preview box is checked. It calls UpdateScaffold(false)
        /// and then redraws the 3D view, so unchecked changes cost nothing until the preview is
        /// turned on.
        /// </summary>
        private void BiasItem_ChangedValues(object sender, EventArgs e)
        {
            if (panelBioScaffold.cbScaffoldPreview.Checked)
            {
                panelBioScaffold.UpdateScaffold(false);
                panelBioScaffold.Refresh3DView();
            }
        }

        /// <summary>
        /// Without a subscriber to RequestPopulatedHeadCommandList this returns a new empty list
        /// rather than null. With a subscriber it passes on whatever that handler returns.
        /// </summary>
        private List<string> GetPopulatedHeadCommandList()
        {
            List<string> headCommands = new List<string>();
            if (RequestPopulatedHeadCommandList != null)
            {
                headCommands = RequestPopulatedHeadCommandList();
            }
            return headCommands;
        }

    }
}
