/*
 * Loads a CNC G-code program into two editors, cuts it into one milling operation per tool change,
 * colors its text by word type, and draws its moves as OpenGL line pairs. LoadFile(string) strips
 * line numbers and fills the editors. It then splits the text at M6 and M17 lines into
 * ToolpathStrings and subroutinesStrings, builds a MillToolAction per operation, and appends
 * parsed lines to previewArray1. Add3DVectorsToGL reads previewArray1 inside one
 * GL.Begin(Lines)/GL.End pair, and each helper it calls emits vertex pairs while moving the shared
 * LastGcodeX/Y/Z position and reading the G92 offsets. FindPreviewArrayLimits measures the part
 * for AutoDam, which, like AutoScaffold, rewrites GCODEText and the editor text with generated
 * G-code.
 */
using System;
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using Ionic.Zip;
using System.Threading;
using System.Xml.Serialization;
using System.Xml;
using FastColoredTextBoxNS;
using Utils;
using CustomTools;
using Boolean = System.Boolean;

namespace Repetrel
{
    /// <summary>
    /// Holds one CNC program as text, its split into tool operations and subroutines, its parsed
    /// preview list, and the running position and bounds used while drawing it.
    /// </summary>
    [Serializable]
    public class CNCActionObject : ActionObject
    {
        [XmlIgnore]
        public ProgressBar FileProcessingProgressBar;

        public Boolean isZebra = false;
        /// <summary>
        /// Layer count: displayGcodeList sets it to the number of lines containing M790, and
        /// PreAnalyzeGcode sets it to the number of M790 occurrences in the text.
        /// </summary>
        public Int32 NumberOfLayers = 0;

        public Int32 filamentVisualization = 1;
        public float layerHeight = 0.3f;
        public float widthOverHeight = 1.4f;
        [System.Xml.Serialization.XmlIgnore]
        public List<GCodeShort> previewArray0;
        /// <summary>
        /// The one preview list the code below reads: CreatePreviewArray appends one parsed entry
        /// per text line, and drawing, bounds finding, getMeshPoints and AddPreview walk it in
        /// order. It is left out of XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<GCodeShort> previewArray1;
        [System.Xml.Serialization.XmlIgnore]
        public List<GCodeShort> previewArray2;

        /// <summary>
        /// Colored view of the program; LoadFile clears and fills it and needs it set, and
        /// colorizeGCode recolors it.
        /// </summary>
        public FastColoredTextBox RTBGCodeEditor;
        /// <summary>
        /// Returns one x, y, z triple per preview entry in list order, blank and comment lines
        /// included, so it reads whatever coordinates those entries hold. A null previewArray1
        /// makes the foreach throw.
        /// </summary>
        public List<float[]> getMeshPoints()
        {
            List<float[]> returnList = new List<float[]>();
            foreach (GCodeShort gc in previewArray1)
            {
                returnList.Add(new float[3] { gc.x, gc.y, gc.z });
            }
            return returnList;
        }
        [XmlIgnore]
        public StringBuilder workingStringBuilder;

        /// <summary>
        /// Current tool position while drawing, already multiplied by scaleX/Y/Z and without
        /// offsets. Add3DVectorsToGL resets it to 0 at the start of each pass, and every drawing
        /// helper moves it. FindPreviewArrayLimits also writes it, with unscaled values.
        /// </summary>
        public float LastGcodeX = 0;
        public float LastGcodeY = 0;
        public float LastGcodeZ = 0;
        /// <summary>
        /// The bounds start inverted (max 0, min 350 or 300), so the first point tested replaces
        /// both: a single point at X 120 leaves XmaxLimit and XminLimit at 120.
        /// DrawLineForGCodeMove only widens them; FindPreviewArrayLimits resets and recomputes
        /// them.
        /// </summary>
        public float XmaxLimit = 0;
        public float XminLimit = 350;
        public float YmaxLimit = 0;
        public float YminLimit = 300;
        /// <summary>
        /// Center and span of the bounds, set only by FindPreviewArrayLimits and used by AutoDam to
        /// place its circles.
        /// </summary>
        float XCenter = 0;
        float Xdelta = 0;
        float YCenter = 0;
        float Ydelta = 0;
        public List<string> subroutines;
        /// <summary>
        /// Filled by LoadFile with each block that ends in an M17 line, that line included.
        /// </summary>
        public List<string> subroutinesStrings = new List<string>();
        /// <summary>
        /// Text of each tool operation from LoadFile; entry 0 is whatever came before the first M6
        /// line.
        /// </summary>
        public List<string> ToolpathStrings = new List<string>();
        /// <summary>
        /// One MillToolAction per ToolpathStrings entry that has at least two lines, rebuilt on
        /// every load.
        /// </summary>
        public List<MillToolAction> ToolPaths = new List<MillToolAction>();
        private bool disposed = false;

        /// <summary>
        /// subroutines, the preview lists and workingStringBuilder start null, so
        /// CreatePreviewArray creates previewArray1 on first use.
        /// </summary>
        public CNCActionObject()
        {
            actionType = ActionType.CNCFile;
        }

        /// <summary>
        /// Copies by reflection every public instance property the new object can write, then
        /// actionType. Fields declared in this class, such as ToolpathStrings, ToolPaths,
        /// previewArray1 and the position and bound values, are not properties and are not copied,
        /// so the clone starts with empty lists.
        /// </summary>
        public override ActionObject Clone()
        {
            CNCActionObject returnObject = new CNCActionObject();
            System.Reflection.PropertyInfo[] siArray = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (System.Reflection.PropertyInfo PI in siArray)
            {
                String name = PI.Name;
                object value = this.GetType().GetProperty(name).GetValue(this, null);
                System.Reflection.PropertyInfo PIcheck = returnObject.GetType().GetProperty(name);
                // Read-only properties and any name the new object lacks are skipped. Because both
                // objects have the same type, the PropertyInfo read from this object also sets the
                // value on the clone.
                if ((PIcheck != null) && (PIcheck.CanWrite))
                {
                    this.GetType().GetProperty(name).SetValue(returnObject, value);
                }
            }
            returnObject.actionType = this.actionType;
            return returnObject;
        }

        /// <summary>
        /// Lets the user pick a .cnc, .gcode or any file, opening in the folder stored under
        /// "GCODEDirectory" when that folder still exists, and passes the path to LoadFile(string).
        /// Nothing happens without GcodeEditor or when the dialog is not confirmed.
        /// </summary>
        public void LoadFile()
        {
            if (GcodeEditor == null)
            {
                MessageBox.Show("No target RichTextBoxSelected, please click on destination Text box and then retry");
                return;
            }
            OpenFileDialog OpenDialog = new OpenFileDialog();
            { //open stl or GCODE file to load

                string PathNameForDirectory = RegMemory.GetLastdirectoryUsed("GCODEDirectory");

                if (Directory.Exists(PathNameForDirectory))
                {
                    OpenDialog.InitialDirectory = PathNameForDirectory;
                }

                OpenDialog.Filter = "text files (*.cnc)|*.CNC|text files (*.gcode)|*.gcode|All files (*.*)|*.*";
                DialogResult result = OpenDialog.ShowDialog(); // Show the dialog.
                if (result != DialogResult.OK) // Test result.
                {
                    return;
                }
            }

            LoadFile(OpenDialog.FileName);

            OpenDialog.Dispose();
        }
        /// <summary>
        /// Conver string to bytes.
        /// </summary>
        /// <param name="str">string to convert</param>
        /// <returns></returns>
        private byte[] GetBytes(string str)
        {
            // Copies the string's UTF-16 code units as raw memory, two bytes per character: "AB"
            // gives four bytes, which on a little-endian machine are 0x41, 0x00, 0x42, 0x00.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        public void ImportDravaviaCNCFile(string fileName)
        {
        }

        /// <summary>
        /// Needs at least two characters. The text is upper-cased first because both passes test
        /// only capital letters, so "g1 x5" is colored like "G1 X5". Line numbers are colored
        /// before the other words.
        /// </summary>
        public void colorizeGCode(FastColoredTextBox boxToColorize)
        {

            if (boxToColorize.Text.Length < 2) return; //nothing to do, will generate errors
            boxToColorize.SelectionStart = 0;
            boxToColorize.Text = boxToColorize.Text.ToUpper();

            colorizeLineNumbers(boxToColorize);
            colorizeXYZParamters(boxToColorize);

        }
        /// <summary>
        /// Only the first character of each line is tested: after any N handling the while loop
        /// runs to the next '\n', and the for step then lands on the next line's first character. A
        /// leading N and up to eight following digits, colons, spaces or dots turn white, so "N120
        /// G1" colors "N120 " (five characters). The eight steps count attempts, so the span stops
        /// at the first other character.
        /// </summary>
        public void colorizeLineNumbers(FastColoredTextBox ColorizeBox)
        {
            if (ColorizeBox.Text.Length < 1) return; //nothing to do, will generate errors
            string gcodeTextToAnalyze = ColorizeBox.Text;
            int indexInsideGcode;
            if (gcodeTextToAnalyze.Length < 1) return;
            for (indexInsideGcode = 0; indexInsideGcode < gcodeTextToAnalyze.Length; indexInsideGcode++)  //move through the material properties looking for key words and parameters
            {
                ColorizeBox.SelectionStart = indexInsideGcode;
                if (gcodeTextToAnalyze[indexInsideGcode] == 'N') //found an assignment to the line number
                {
                    ColorizeBox.SelectionStart = indexInsideGcode++;
                    for (int j = 0; j < 8; j++) //look for 8 numeric parameters right after the N command
                    {

                        if (indexInsideGcode >= gcodeTextToAnalyze.Length) break; //end of info in this property section
                        // The range test '/' < c < ';' accepts '0' to '9' and ':'.
                        if (((gcodeTextToAnalyze[indexInsideGcode] > '/' & gcodeTextToAnalyze[indexInsideGcode] < ';') || gcodeTextToAnalyze[indexInsideGcode] == ' ') || gcodeTextToAnalyze[indexInsideGcode] == '.') indexInsideGcode++;
                    }
                    ColorizeBox.SelectionLength = indexInsideGcode - ColorizeBox.SelectionStart;
                    ColorizeBox.SelectionColor = Color.White;
                }

                while (indexInsideGcode < gcodeTextToAnalyze.Length) //look for the end of the line
                {


                    if (gcodeTextToAnalyze[indexInsideGcode] == '\n') //found a new parameter line
                    {
                        break;
                    }
                    indexInsideGcode++;
                }// Processing done for this linenothing more to do
            }//end of for(inGcode

        }
        public void colorizeXYZParamters(FastColoredTextBox ColorizeBox)
        {
            String StringToPrint = "";

            float coolingDuration=0;
            int j;
            int InSidePropertyLength = ColorizeBox.Text.Length;
            int indexInsideGcode = 0;

            string gcodeTextToAnalyze = ColorizeBox.Text;
            if (gcodeTextToAnalyze.Length < 1) return;
            for (int i = 0; i < gcodeTextToAnalyze.Length; i++)  //move through the material properties looking for key words and parameters
            {
                while (true) //this is just a break until  function
                {

                    ColorizeBox.SelectionStart = i;
                    // Returns once a word has run to the end of the text.
                    if (i >= InSidePropertyLength) return; //no point in making changes this tight in the loop since it loops 10's of millions of times
                    if (gcodeTextToAnalyze[i] == ')' || gcodeTextToAnalyze[i] == '(')//found a comment, look for end of command
                    {
                        i++;
                        while (gcodeTextToAnalyze[i] != '\n')
                        {
                            i++;
                            if (i > gcodeTextToAnalyze.Length - 1)
                            {
                                break;
                            }
                        }

                        // The span ends before the '\n', which the next while pass rejects, so the
                        // for loop moves past it.
                        ColorizeBox.SelectionLength = i - ColorizeBox.SelectionStart;
                        ColorizeBox.SelectionColor = Color.Fuchsia;
                    }
                    else if (gcodeTextToAnalyze[i] == 'X' || gcodeTextToAnalyze[i] == 'Y' || gcodeTextToAnalyze[i] == 'Z' || gcodeTextToAnalyze[i] == 'I' || gcodeTextToAnalyze[i] == 'J') //found a number assignment
                    {
                        ColorizeBox.SelectionStart = i;
                        ColorizeBox.SelectionLength = 1;
                        ColorizeBox.SelectionColor = Color.Red;
                        i++;
                        if (i == gcodeTextToAnalyze.Length) return;
                        ColorizeBox.SelectionStart = i;
                        for (j = 0; j < 8; j++) //look for 8 numeric parameters right after the axis letter
                        {

                            // Example: after the X in "X-12.5 Y", the characters '-', '1', '2',
                            // '.', '5' and the space are taken, and the two remaining steps meet
                            // 'Y'. So "-12.5 " turns cyan and the loop resumes at 'Y'.
                            if (((gcodeTextToAnalyze[i] > '/' & gcodeTextToAnalyze[i] < ';') || gcodeTextToAnalyze[i] == ' ' || gcodeTextToAnalyze[i] == '.') || gcodeTextToAnalyze[i] == '-') i++;
                            if (i == gcodeTextToAnalyze.Length) return;
                        }
                        ColorizeBox.SelectionLength = i - ColorizeBox.SelectionStart;
                        ColorizeBox.SelectionColor = Color.Cyan;
                    }
                    else if (gcodeTextToAnalyze[i] == 'G') //found a number assignment
                    {
                        ColorizeBox.SelectionStart = i;
                        i++;
                        for (j = 0; j < 5; j++) //look for 5 numeric parameters right after the g command
                        {

                            // Unlike the axis branch, no minus sign is accepted here, nor in the
                            // M, S, T and F branches below.
                            if (((gcodeTextToAnalyze[i] > '/' & gcodeTextToAnalyze[i] < ';') || gcodeTextToAnalyze[i] == ' ') || gcodeTextToAnalyze[i] == '.') i++;
                            if (i == gcodeTextToAnalyze.Length) return;
                        }
                        ColorizeBox.SelectionLength = i - ColorizeBox.SelectionStart;
                        ColorizeBox.SelectionColor = Color.Yellow;
                    }

                    else if (gcodeTextToAnalyze[i] == 'M' || gcodeTextToAnalyze[i] == 'S' || gcodeTextToAnalyze[i] == 'T') //found a number assignment
                    {
                        ColorizeBox.SelectionStart = i;
                        i++;
                        if (i == gcodeTextToAnalyze.Length) return;
                        for (j = 0; j < 5; j++) //look for 5 numeric parameters right after the command
                        {

                            if (((gcodeTextToAnalyze[i] > '/' & gcodeTextToAnalyze[i] < ';') || gcodeTextToAnalyze[i] == ' ') || gcodeTextToAnalyze[i] == '.') i++;
                            if (i == gcodeTextToAnalyze.Length) return;

                        }
                        ColorizeBox.SelectionLength = i - ColorizeBox.SelectionStart;
                        ColorizeBox.SelectionColor = Color.Lime;
                    }
                    else if (gcodeTextToAnalyze[i] == 'F') //found a number assignment
                    {
                        ColorizeBox.SelectionStart = i;
                        i++;
                        if (i == gcodeTextToAnalyze.Length) return;
                        for (j = 0; j < 6; j++) //look for 6 numeric parameters right after the f command
                        {

                            if (((gcodeTextToAnalyze[i] > '/' & gcodeTextToAnalyze[i] < ';') || gcodeTextToAnalyze[i] == ' ') || gcodeTextToAnalyze[i] == '.') i++;
                            if (i == gcodeTextToAnalyze.Length) return;

                        }
                        ColorizeBox.SelectionLength = i - ColorizeBox.SelectionStart;
                        ColorizeBox.SelectionColor = Color.Lime;
                    }

                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Trims the line, which also drops a trailing '\r', then skips any leading run of N,
        /// digits and spaces: "N0010 G1 X5" gives "G1 X5", and "N10 N20 G0" gives "G0". A line made
        /// only of those characters, or an empty line, gives "". Unlike StripLineNumberFromGcode,
        /// it also removes leading digits that have no N.
        /// </summary>
        public string StripOffLineNumber(string InputGcodeString)
        {
            string returnString = InputGcodeString;
            InputGcodeString = InputGcodeString.Trim();
            int index = 0;
            int length = InputGcodeString.Length;
            Boolean found = false;
            while (!found)
            {
                if (index == length)
                {
                    return ("");
                }
                switch (InputGcodeString[index])
                {
                    case 'N':
                        index++;
                        break;
                    case '0':
                        index++;
                        break;
                    case '1':
                        index++;
                        break;
                    case '2':
                        index++;
                        break;
                    case '3':
                        index++;
                        break;
                    case '4':
                        index++;
                        break;
                    case '5':
                        index++;
                        break;
                    case '6':
                        index++;
                        break;
                    case '7':
                        index++;
                        break;
                    case '8':
                        index++;
                        break;
                    case '9':
                        index++;
                        break;
                    case ' ':
                        index++;
                        break;
                    default:
                        found = true;
                        break;
                }
            }

            return (InputGcodeString.Substring(index));
        }
        /// <summary>
        /// Load File
        /// </summary>
        /// <param name="fileName">File Name.</param>
        public void LoadFile(string fileName)
        {
            // Blocks the calling thread for half a second before anything else. With GcodeEditor
            // set and the file present, it clears the previous split and reads the whole file. It
            // then strips line numbers and rebuilds the editor text, preview entries, colors and
            // ToolPaths in that order. RTBGCodeEditor is required as well.
            Thread.Sleep(500);
            if (GcodeEditor==null)
            {
                MessageBox.Show("No target RichTextBoxSelected, please click on destination Text box and then retry");
                return;
            }

            if (!File.Exists(fileName)) return;
            if (ToolPaths != null) ToolPaths.Clear();
            if (ToolpathStrings != null) ToolpathStrings.Clear();
            if (subroutinesStrings != null) subroutinesStrings.Clear();

            RTBGCodeEditor.Clear();
            string fullGCode = ProgramSettings.loadGCodeArray(fileName);
            StringBuilder GcodeStringBuilder = new StringBuilder();
            StringBuilder toolPathStringBuilder = new StringBuilder();

            // Splitting on '\n' alone leaves '\r' on CRLF lines; the trim in StripOffLineNumber
            // removes it.
            string[] delimiterLines = fullGCode.Split(new Char[] { '\n' });

            Int32 toolNumber = 0;
            String StrippedCommand = "";
            
            // Splits the program into tool operations. Each line starting with M6 closes the text
            // gathered so far, so the text before the first M6 becomes entry 0 and every later
            // entry begins with its M6 line; the text after the last M6 is the last entry.
            foreach (string sourceGCode in delimiterLines)
            {
                StrippedCommand = StripOffLineNumber(sourceGCode);
                // StartsWith also matches M60 to M69 and any longer code beginning with M6, so
                // those lines open an operation too.
                if (StrippedCommand.StartsWith("M6"))
                {
                    ToolpathStrings.Add(toolPathStringBuilder.ToString());
                    toolPathStringBuilder.Clear();
                }
                
                // An M17 line closes a subroutine: the text gathered since the last split, plus
                // the M17 line, moves to subroutinesStrings and leaves the current operation. The
                // M17 line itself is not added to the editor text, and "M170" would match as well.
                if (StrippedCommand.StartsWith("M17")) //subroutine end
                {
                    toolPathStringBuilder.Append(StrippedCommand+"\n");
                    subroutinesStrings.Add(toolPathStringBuilder.ToString());
                    toolPathStringBuilder.Clear();
                }
                else
                {
                    toolPathStringBuilder.Append(StrippedCommand+"\n");
                    GcodeStringBuilder.Append(StrippedCommand + "\n");
                }

            } // end of foreach loop
            // Adds the text after the last M6. Every processed line adds a '\n', so even a
            // trailing empty line makes this non-empty.
            if (toolPathStringBuilder.Length > 0) ToolpathStrings.Add(toolPathStringBuilder.ToString());


            // The editor text has line numbers and M17 lines removed and one '\n' per remaining
            // source line. CreatePreviewArray appends to previewArray1 and does not clear it
            // first.
            RTBGCodeEditor.AppendText(GcodeStringBuilder.ToString());
            RTBGCodeEditor.SelectionStart = 0;
            GcodeEditor.Text = GcodeStringBuilder.ToString();
            CreatePreviewArray(GcodeEditor.Text);
            // Coloring runs after the text is set, since it reads and rewrites the box's own text.
            colorizeGCode(RTBGCodeEditor);
            string ParamValueString = "";
            int openParenIndex = 0;

            ToolPaths = new List<MillToolAction>();
            foreach (string toolPath in ToolpathStrings)
            {
                MillToolAction newMillToolAction = new MillToolAction();
                newMillToolAction.GCODEText = toolPath;
                newMillToolAction.GcodeEditor.Clear();
                newMillToolAction.GcodeEditor.AppendLine(toolPath, true);
                newMillToolAction.text = "Mill Operation";
                //scan the toolpath for a description and a Tool number
                string[] delimiterLinesInGcode = toolPath.Split(new Char[] { '\n' });
                // Skips blocks of fewer than two lines: when the program's first line is M6, entry
                // 0 is "", which splits into one element and gets no MillToolAction.
                if (delimiterLinesInGcode.Length < 2) continue;

                // Only blocks opening with an M6 line get a description and tool number; the block
                // before the first M6 keeps the text "Mill Operation" and the default tool number.
                if (delimiterLinesInGcode[0].StartsWith("M6"))
                {
                    // The description runs from the first '(' on the M6 line to its end,
                    // parenthesis included: "M6 T3 (FLAT 6MM)" gives "(FLAT 6MM)".
                    openParenIndex = delimiterLinesInGcode[0].IndexOf("(");
                    if (openParenIndex >= 0)
                    {
                        newMillToolAction.text = newMillToolAction.ToolDescription = delimiterLinesInGcode[0].Substring(openParenIndex);
                    }


                    // The tool number comes from the first 'T' in this operation's text that a
                    // digit follows, so the T of a word such as "FLAT" in a comment is passed over.
                    // It uses one or two characters, and the second is kept only if it is a digit:
                    // "T12 M6" gives 12 and "T5 M6" gives 5.
                    Match toolWord = Regex.Match(toolPath, @"T\s*\d");
                    openParenIndex = toolWord.Success ? toolWord.Index : -1;
                    if (openParenIndex >= 0)
                    {
                        // Trim drops the spaces that \s* allowed, so "T 7" reads as 7, and a
                        // following '\n' is cut off by the digit check below.
                        ParamValueString = toolPath.Substring(openParenIndex + 1).Trim();
                        if (ParamValueString.Length > 1)
                        {
                            ParamValueString = ParamValueString.Substring(0, 2);
                            if ((ParamValueString[1] < '0') || (ParamValueString[1] > '9'))
                            {
                                ParamValueString = ParamValueString.Substring(0, 1);
                            }
                        }
                        newMillToolAction.toolNumber = Convert.ToInt32(ParamValueString);
                    }
                }
                // Blocks that do not start with M6 are still added, with only the default text and
                // tool number.
                ToolPaths.Add(newMillToolAction);
            }

        }
        /// <summary>
        /// Removes a leading N and the digits right after it, nothing else: "N10 G1" gives " G1"
        /// with the space kept, and a line without a leading N comes back unchanged.
        /// </summary>
        public string StripLineNumberFromGcode(string GcodeLine)
        {
            int j = 0;

            if (GcodeLine.StartsWith("N"))
            { //we have line numbers to deal with, get rid of them
                j++;
                while ((j < GcodeLine.Length) && (GcodeLine[j] >= '0') & (GcodeLine[j] <= '9'))
                {
                    j++;
                }
            }
            return GcodeLine.Substring(j);
        }
        /// <summary>
        /// Takes either a file path or program text: 500 characters or fewer is opened as a file,
        /// and anything longer is split as text. Each line's ASCII bytes are appended to
        /// GcodeEditor.gcodeBytesList, and the number of lines containing M790 becomes
        /// NumberOfLayers and LastLayerToDisplay.
        /// </summary>
        public void displayGcodeList(string fileName)
        {
            GCodeShort tempGcode = new GCodeShort(";");
            char CurrentToolIndex = '\x0'; //Current Tool starts out as tool 0;

            // MyGcodeList now refers to the editor's own list, so adding here fills that list.
            // Nothing is cleared, so a second call adds after the first call's lines.
            MyGcodeList = GcodeEditor.gcodeBytesList;

            Int16 LayerIndex = 0; //Start layer at 0;
            if (fileName.Length <= 500) //really short packages look like a file
            {
                FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamReader sr = new StreamReader(fs);
                String line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    string GTemp = line;
                    // The line-number stripping only affects the parsed copy; the stored bytes
                    // come from the raw line.
                    GTemp = StripLineNumberFromGcode(GTemp);
                    tempGcode = new GCodeShort(GTemp);
                    if (GTemp.Contains("M790")) LayerIndex++;
                    tempGcode.layer = LayerIndex;
                    if (GTemp.StartsWith("T"))
                    {
                        CurrentToolIndex = tempGcode.HEADINDEX;
                    }
                    tempGcode.HEADINDEX = CurrentToolIndex;

                    // Encoding.ASCII turns each non-ASCII character into '?'.
                    MyGcodeList.Add(Encoding.ASCII.GetBytes(line));

                }//WHILE LINE != NULL
                sr.Close();
            }
            else
            {
                // In the text branch, lines are not stripped of line numbers and keep any '\r'.
                string[] delimiterLines = fileName.Split(new Char[] { '\n' });

                foreach (string line in delimiterLines)
                {
                    string GTemp = line;
                    tempGcode = new GCodeShort(GTemp);
                    if (GTemp.Contains("M790")) LayerIndex++;
                    tempGcode.layer = LayerIndex;
                    if (GTemp.StartsWith("T"))
                    {
                        CurrentToolIndex = tempGcode.HEADINDEX;
                    }
                    tempGcode.HEADINDEX = CurrentToolIndex;
                    MyGcodeList.Add(Encoding.ASCII.GetBytes(line));
                }

            }

            // Example: three lines containing M790 give 3 for both fields.
            NumberOfLayers = LastLayerToDisplay = LayerIndex; //This is the last layer to display since we are loading the entire file
        }
        /// <summary>
        /// Adds one parsed GCodeShort per '\n'-separated line, blank lines included, after any
        /// entries already there; previewArray1 is created only when null.
        /// </summary>
        public void CreatePreviewArray(string GcodeTextToAddToPreview)
        {
            string[] delimiterLines = GcodeTextToAddToPreview.Split(new Char[] { '\n' });
            if (previewArray1 == null) previewArray1 = new List<GCodeShort>();
            foreach (string line in delimiterLines)
            {
                previewArray1.Add(new GCodeShort(line));
            }
        }

        /// <summary>
        /// Adds previewArray1's entries to the caller's list after what it already holds; does
        /// nothing when no preview exists yet.
        /// </summary>
        public void AddPreview(List<GCodeShort> WorkingPreviewArray)
        {
            if (previewArray1==null) return;
                WorkingPreviewArray.AddRange(previewArray1);
        }

        /// <summary>
        /// Draws with the extra flag set to false.
        /// </summary>
        public void Add3DVectorsToGL(int firstLayerToDisplay, int LastLayerTodisplay, Color[] HeadFilamentColors)
        {
            Add3DVectorsToGL(firstLayerToDisplay, LastLayerTodisplay, HeadFilamentColors, false);
        }
        /// <summary>
        /// The drawing offset is xOffset/yOffset/zOffset plus the active work offset. Any shift
        /// that case 8 added to G92Offsetx/y/z is replaced whenever this runs again, which happens
        /// on every work-offset change.
        /// </summary>
        public void setG92Offsets()
        {
            G92Offsetx = xOffset + CurrentG54_9OffsetX;
            G92Offsety = yOffset + CurrentG54_9OffsetY;
            G92Offsetz = zOffset + CurrentG54_9OffsetZ;
        }

        /// <summary>
        /// Draws previewArray1 as line pairs in one GL.Begin(Lines)/GL.End block, so each helper
        /// called below must emit vertices in pairs. The position, work offset and G92 offset are
        /// reset first and then carried from entry to entry. Entries outside the shown layers do
        /// not move the position, so the first drawn move starts from 0 or from wherever the last
        /// drawn entry ended.
        /// </summary>
        public void Add3DVectorsToGL(int firstLayerToDisplay, int LastLayerTodisplay, Color[] HeadFilamentColors, Boolean UseG54Offset)
        {
            if (supressed) return; //do not render this part if this Preview is suppressed
            int CirleCount = 0;
            int index = 0; //load red fillament into extruder 
            // Starts with head 0's color; a selected object uses entry 8 instead, so the color
            // array then needs at least nine entries.
            Color FilamentColor = HeadFilamentColors[index];
            if (isSelected == true) { FilamentColor = HeadFilamentColors[8]; }
            CurrentG54_9OffsetX = CurrentG54_9OffsetY = CurrentG54_9OffsetZ = 0; // each pass starts with no work offset
            setG92Offsets();
            LastGcodeX = LastGcodeY = LastGcodeZ = 0; // each pass starts from the origin
            Utils.GLUtils.SetGLMaterialColor(FilamentColor, true);



            GL.Begin(PrimitiveType.Lines);
            
            // GL.End is still called before bailing out, so Begin and End stay paired.
            if (previewArray1 == null) { GL.End(); return; }//bail out if we have no array

            foreach (GCodeShort GS in previewArray1)
            {
                // Only heads 0 to 3 change the color; for a higher head index the previous color
                // stays, though index still records the new head.
                if (GS.HEADINDEX != index)
                {
                    index = GS.HEADINDEX;
                    if (index < 4)
                    {
                        FilamentColor = HeadFilamentColors[index];
                        Utils.GLUtils.SetGLMaterialColor(FilamentColor, true);
                    }
                }


                // Entries below firstLayerToDisplay - 1 are skipped, so one layer under the range
                // is drawn too: first 5 and last 8 draw layers 4 to 8. The break assumes layers
                // only rise through the list. When first equals last, only that single layer is
                // drawn.
                if (GS.layer < (firstLayerToDisplay - 1)) continue;
                if (GS.layer > LastLayerTodisplay)
                {
                    break;
                }
                if (firstLayerToDisplay == LastLayerTodisplay)
                {
                    if (GS.layer != LastLayerTodisplay) continue;
                }


                // compressedCommand values come from GCodeShort. Values 50 and 1 draw straight
                // lines in gray and red, 2 and 3 draw arcs, and 8 shifts the offset. Values 12 and
                // 13 draw circles, 22 marks a drill point, 53 to 59 change the work offset, and
                // the remaining listed values do nothing.
                switch (GS.compressedCommand)
                {
                    case 50:
                        DrawLineForGCodeMove(GS, Color.DimGray);
                        break;
                    case 1:
                        DrawLineForGCodeMove(GS, Color.Red);
                        break;

                    case 2:
                    case 3: //G2 //G3
                        AddG2_G3VectorsToGL(GS);

                        CirleCount++;
                        // After drawing, the position is set to the programmed end point, and Z
                        // changes here because the arc segments move only X and Y.
                        if (GS.hasX) LastGcodeX = GS.x * scaleX;
                        if (GS.hasY) LastGcodeY = GS.y * scaleY;
                        if (GS.hasZ) LastGcodeZ = GS.z * scaleZ;
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                    case 6:
                        break;
                    case 7:
                        break;
                    case 8:
                        // Offset from the last position: each axis adds the negated difference
                        // from the scaled new coordinate to the offset in force, and the last
                        // position takes the new coordinates, so the next move starts where the tool is.
                        if (GS.hasX) G92Offsetx += -1.0f * (GS.x * scaleX - LastGcodeX);
                        if (GS.hasY) G92Offsety += -1.0f * (GS.y * scaleY - LastGcodeY);
                        if (GS.hasZ) G92Offsetz += -1.0f * (GS.z * scaleZ - LastGcodeZ);
                        // Example at scale 1: LastGcodeX 10 and X0 on this line add 10 to
                        // G92Offsetx and set LastGcodeX to 0, so the next vertex still lands at 0
                        // + 10 = 10.
                        if (GS.hasX) LastGcodeX = GS.x * scaleX;
                        if (GS.hasY) LastGcodeY = GS.y * scaleY;
                        if (GS.hasZ) LastGcodeZ = GS.z * scaleZ;
                        break;
                    case 9:
                        break;
                    case (12):
                    case (13):
                        // The circle is centered on the current position with GS.i as its
                        // diameter.
                        DrawCirle(GS, LastGcodeX, LastGcodeY, GS.i, Color.Fuchsia);
                        break;

                    case 53:
                        // Only the active offset is cleared; the stored G54 to G59 values stay for
                        // later selection.
                        CurrentG54_9OffsetX = 0.0f;
                        CurrentG54_9OffsetY = 0.0f;
                        CurrentG54_9OffsetZ = 0.0f;
                        setG92Offsets();
                        break;


                    case 54:
                        // Axes given on the line overwrite the stored offset, and omitted axes
                        // keep their earlier stored value; that offset then becomes active.
                        // Offsets are used unscaled, unlike positions. The G55 to G59 cases below
                        // follow the same steps.
                        if (GS.hasX) G54OffsetX = GS.x;
                        if (GS.hasY) G54OffsetY = GS.y;
                        if (GS.hasZ) G54OffsetZ = GS.z;
                        CurrentG54_9OffsetX = G54OffsetX;
                        CurrentG54_9OffsetY = G54OffsetY;
                        CurrentG54_9OffsetZ = G54OffsetZ;
                        setG92Offsets();
                        break;
                    case 55:
                        if (GS.hasX) G55OffsetX = GS.x;
                        if (GS.hasY) G55OffsetY = GS.y;
                        if (GS.hasZ) G55OffsetZ = GS.z;
                        CurrentG54_9OffsetX = G55OffsetX;
                        CurrentG54_9OffsetY = G55OffsetY;
                        CurrentG54_9OffsetZ = G55OffsetZ;
                        setG92Offsets();
                        break;
                    case 56:
                        if (GS.hasX) G56OffsetX = GS.x;
                        if (GS.hasY) G56OffsetY = GS.y;
                        if (GS.hasZ) G56OffsetZ = GS.z;
                        CurrentG54_9OffsetX = G56OffsetX;
                        CurrentG54_9OffsetY = G56OffsetY;
                        CurrentG54_9OffsetZ = G56OffsetZ;
                        setG92Offsets();
                        break;
                    case 57:
                        if (GS.hasX) G57OffsetX = GS.x;
                        if (GS.hasY) G57OffsetY = GS.y;
                        if (GS.hasZ) G57OffsetZ = GS.z;
                        CurrentG54_9OffsetX = G57OffsetX;
                        CurrentG54_9OffsetY = G57OffsetY;
                        CurrentG54_9OffsetZ = G57OffsetZ;
                        setG92Offsets();
                        break;
                    case 58:
                        if (GS.hasX) G58OffsetX = GS.x;
                        if (GS.hasY) G58OffsetY = GS.y;
                        if (GS.hasZ) G58OffsetZ = GS.z;
                        CurrentG54_9OffsetX = G58OffsetX;
                        CurrentG54_9OffsetY = G58OffsetY;
                        CurrentG54_9OffsetZ = G58OffsetZ;
                        setG92Offsets();
                        break;
                    case 59:
                        if (GS.hasX) G59OffsetX = GS.x;
                        if (GS.hasY) G59OffsetY = GS.y;
                        if (GS.hasZ) G59OffsetZ = GS.z;
                        CurrentG54_9OffsetX = G59OffsetX;
                        CurrentG54_9OffsetY = G59OffsetY;
                        CurrentG54_9OffsetZ = G59OffsetZ;
                        setG92Offsets();
                        break;
                    case 22:
                        // Only X and Y move. The cross is drawn at the line's own unscaled Z, and
                        // the ring has diameter 4, so its radius is 2 × scaleX.
                        if (GS.hasX) LastGcodeX = GS.x * scaleX;
                        if (GS.hasY) LastGcodeY = GS.y * scaleY;
                        DrawCrossHairsForDrillPoint(GS, 2.0f, Color.Fuchsia);
                        DrawCirle(GS, LastGcodeX, LastGcodeY, 4, Color.Fuchsia);
                        break;
                    case 10:
                        break;
                    case 11:
                        break;
                    case 14:
                        break;
                    case 15:
                        break;
                    case 16:
                        break;
                    case 17:
                        break;
                    case 18:
                        break;
                    case 19:
                        break;
                    case 20:
                        break;
                    case 21:
                        break;
                    case 51:
                        break;
                    case 52:
                        break;

                }

            }

            GL.End();
        }
        /// <summary>
        /// Emits 36 line pairs at 10° steps. The first joins the current position to the 0° point
        /// on the circle, and the rest run from each point to the next up to 350°, where
        /// LastGcodeX/Y are left. LastGcodeZ is not changed, and only scaleX scales the radius.
        /// </summary>
        public void DrawCirle(GCodeShort GS, float ArcCenterX, float ArcCenterY, float Diameter, System.Drawing.Color LineColor)
        {
            float Radius = Diameter / 2.0f;
            Radius *= scaleX;  //scaling test
            // Degrees per radian, about 57.296.
            float Rad2Deg = 360.0f / (2.0f * 3.1415926f);
            float StartAngle = 0;
            float inAngle = 0;
            float ArcFormerX;
            float ArcFormerY;
            float AngleIncrement = 10;
            int AngleCount = (360 / (int)AngleIncrement);

            for (int i = AngleCount, j = 0; j < i; j++)
            {
                inAngle = (float)StartAngle / Rad2Deg;
                ArcFormerX = Radius * (float)(Math.Cos(inAngle));
                ArcFormerY = Radius * (float)Math.Sin(inAngle);
                GL.Vertex3(LastGcodeX + G92Offsetx, LastGcodeY + G92Offsety, LastGcodeZ + G92Offsetz);

                LastGcodeX = ArcCenterX + ArcFormerX;
                LastGcodeY = ArcCenterY + ArcFormerY;
                GL.Vertex3(LastGcodeX + G92Offsetx, LastGcodeY + G92Offsety, LastGcodeZ + G92Offsetz);


                StartAngle += AngleIncrement;
                StartAngle = StartAngle % 360;
            }
        }
        /// <summary>
        /// Draws two lines of length 2 × HairLength crossing at the current X/Y plus offsets;
        /// unlike X and Y, Z is the line's own unscaled value plus the offset.
        /// </summary>
        public void DrawCrossHairsForDrillPoint(GCodeShort GS, float HairLength, System.Drawing.Color LineColor)
        {
            float HairCenterX = LastGcodeX + G92Offsetx;
            float HairCenterY = LastGcodeY + G92Offsety;
            float HairCenterZ = GS.z + G92Offsetz;
            GL.Color3(LineColor);

            //horizontal hair, then vertical hair
            GL.Vertex3(HairCenterX - HairLength, HairCenterY, HairCenterZ);
            GL.Vertex3(HairCenterX + HairLength, HairCenterY, HairCenterZ);
            GL.Vertex3(HairCenterX, HairCenterY - HairLength, HairCenterZ);
            GL.Vertex3(HairCenterX, HairCenterY + HairLength, HairCenterZ);


        }

        /// <summary>
        /// Draws one line pair from the current position to the new one, with each axis missing on
        /// the line keeping its old value. The bounds then grow to include the new scaled position,
        /// without offsets.
        /// </summary>
        public void DrawLineForGCodeMove(GCodeShort GS, System.Drawing.Color LineColor)
        {
            GL.Color3(LineColor);
            GL.Vertex3(LastGcodeX + G92Offsetx, LastGcodeY + G92Offsety, LastGcodeZ + G92Offsetz);
            if (GS.hasX) LastGcodeX = GS.x * scaleX;
            if (GS.hasY) LastGcodeY = GS.y * scaleY;
            if (GS.hasZ) LastGcodeZ = GS.z * scaleZ;
            GL.Vertex3(LastGcodeX + G92Offsetx, LastGcodeY + G92Offsety, LastGcodeZ + G92Offsetz);
            if (GS.hasX) LastGcodeX = GS.x * scaleX;
            if (GS.hasY) LastGcodeY = GS.y * scaleY;
            if (GS.hasZ) LastGcodeZ = GS.z * scaleZ;
            if (LastGcodeX > XmaxLimit) XmaxLimit = LastGcodeX;
            if (LastGcodeX < XminLimit) XminLimit = LastGcodeX;

            if (LastGcodeY > YmaxLimit) YmaxLimit = LastGcodeY;
            if (LastGcodeY < YminLimit) YminLimit = LastGcodeY;

        }

        /// <summary>
        /// Approximates an arc with line pairs. The center is the current position plus the scaled
        /// I/J, and the radius is the length of I/J. Angles run from the center to the start and
        /// end points and are kept in 0 to 360 degrees. Case 2 travels a negative angle and case 3
        /// a positive one; equal start and end points give a full positive 360.
        /// </summary>
        public void AddG2_G3VectorsToGL(GCodeShort GS)
        {
            float Rad2Deg = 360.0f / (2.0f * 3.1415926f);
            float PI2 = (2.0f * 3.1415926f);
            float EndAngleRads = 0;
            float StartAngle = 0;
            float Radius = 0;
            float ArcFormerX=0;
            float ArcFormerY=0;
            float SegmentsInArc = 0;
            float EndAngle = 0;
            float ArcDistance = 0;
            float AngleIncrement = 10; //these are in degrees
            float StartAngleRads=0;
            float ArcCenterX=LastGcodeX;
            float ArcCenterY=LastGcodeY;
            float EndX = LastGcodeX;
            float EndY = LastGcodeY;
            float ICenter = 0;
            float JCenter = 0;
            int SegmentCount = 0;
            float inAngle = 0;

            if (GS.hasX) EndX = GS.x * scaleX;
            if (GS.hasY) EndY = GS.y * scaleY;
            if (GS.hasI) ICenter = GS.i * scaleX;
            if (GS.hasJ) JCenter = GS.j * scaleY;
            // Example: I 3 and J 4 at scale 1 give radius 5.
            Radius = (float)Math.Sqrt((ICenter * ICenter) + (JCenter * JCenter));


            float tempX;
            float tempY;
            tempX = LastGcodeX + ICenter;
            tempY = LastGcodeY + JCenter;

            // Negated, I/J points from the center back to the start, which gives the start angle.
            JCenter *= -1;
            ICenter *= -1;



            StartAngleRads = (float)Math.Atan2(JCenter, ICenter);  //this is flipped to handle the JCenter
            StartAngle = StartAngleRads * Rad2Deg;
            if (StartAngle < 0.0f)
            {
                StartAngle += 360.0f;
            }
            if ((LastGcodeX == EndX) && (LastGcodeY == EndY))
            {
                EndAngle = StartAngle;
                ArcDistance = 360.0f;
            }
            else
            {

                float ArcDistance1 = EndX - tempX;
                float ArcDistance2 = EndY - tempY;

                EndAngleRads = (float)Math.Atan2(ArcDistance2, ArcDistance1);
                EndAngle = EndAngleRads * Rad2Deg;
                if (EndAngle < 0.0f)
                {
                    EndAngle += 360.0f;
                }

                if (GS.compressedCommand == 2)
                {
                    // Example: start 90° and end 0° give -90, which stays; start 0° and end 90°
                    // give 90, which becomes -270, the long way round.
                    ArcDistance = EndAngle - StartAngle;

                    if (ArcDistance > 0.0f)
                    {
                        ArcDistance -= 360.0f;
                    }
                }
                if (GS.compressedCommand == 3)
                {
                    ArcDistance = EndAngle - StartAngle;

                    // Example: start 90° and end 0° give -90, which becomes 270. So case 3 travels
                    // from 0 up to just under 360 degrees, and case 2 from just above -360 up to
                    // 0.
                    if (ArcDistance < 0.0f)
                    {
                        ArcDistance += 360.0f;
                    }
                }

            }

            //now build full circle or arc
            float circumferenceOfArc = Math.Abs(Radius * ArcDistance);
            // The segment count is |Radius × ArcDistance| / 20, capped at 100; below 20 it
            // switches to one segment per 10°. Radius 10 over 90° gives 900 / 20 = 45, and radius
            // 50 over 360° gives 900, capped to 100. Radius 2 over 90° gives 9, then 90 / 10 = 9.
            circumferenceOfArc /= 20.0f;
            SegmentsInArc = (int)circumferenceOfArc;


            if (SegmentsInArc > 100) SegmentsInArc = 100;

            if (SegmentsInArc < 20)
            {
                SegmentsInArc = (int)Math.Abs((ArcDistance) / 10.0f);
            }

            // Fewer than two segments, as with radius 1 over 15° (0, then 1), draw one straight
            // line to the end point instead.
            if (SegmentsInArc < 2)
            {
                GL.Vertex3(LastGcodeX + G92Offsetx, LastGcodeY + G92Offsety, LastGcodeZ + G92Offsetz);
                if (GS.hasX) LastGcodeX = GS.x * scaleX;
                if (GS.hasY) LastGcodeY = GS.y * scaleY;
                if (GS.hasZ) LastGcodeZ = GS.z * scaleZ;
                GL.Vertex3(LastGcodeX + G92Offsetx, LastGcodeY + G92Offsety, LastGcodeZ + G92Offsetz);
                return;
            }
            AngleIncrement = ArcDistance / SegmentsInArc;

            // The first vertex pair runs from the current position to the first step, and the last
            // step lands at StartAngle + ArcDistance, the end angle.
            float workingAngle = StartAngle + AngleIncrement;
            for (SegmentCount = 0; SegmentCount < SegmentsInArc; SegmentCount++)
            {
                inAngle = (float)workingAngle / Rad2Deg;
                ArcFormerX = Radius * (float)(Math.Cos(inAngle));
                ArcFormerY = Radius * (float)(Math.Sin(inAngle));
                GL.Vertex3(LastGcodeX + G92Offsetx, LastGcodeY + G92Offsety, LastGcodeZ + G92Offsetz);

                // Points are placed around the center (tempX, tempY); an axis absent on the line
                // is left where it was.
                if (GS.hasX) LastGcodeX = tempX + ArcFormerX;
                if (GS.hasY) LastGcodeY = tempY + ArcFormerY;

                GL.Vertex3(LastGcodeX + G92Offsetx, LastGcodeY + G92Offsety, LastGcodeZ + G92Offsetz);
                workingAngle += AngleIncrement;
                // C# keeps the sign in %, so clockwise angles stay negative; cosine and sine give
                // the same points either way.
                workingAngle %= 360.0f;
            }

        }
        /// <summary>
        /// Counts every literal M790 in the text, including ones inside comments or longer codes
        /// such as M7900, and a line holding two counts twice; displayGcodeList counts lines
        /// instead.
        /// </summary>
        public void PreAnalyzeGcode(string GCodeTextToAnalyze)
        {
            Regex mRegEx = new Regex(@"M790");

            NumberOfLayers = mRegEx.Matches(GCodeTextToAnalyze).Count;

        }
        /// <summary>
        /// Measures the part from extruding straight moves only (compressedCommand 1 with an E
        /// word), using unscaled coordinates. The position only updates on those moves, so such a
        /// move without X takes the X of the previous one counted. Lists under three entries leave
        /// all bounds and the center unchanged, and previewArray1 must not be null.
        /// </summary>
        public void FindPreviewArrayLimits()
        {
            if (previewArray1.Count < 3) return;
            XmaxLimit = 0;
            XminLimit = 350;
            YmaxLimit = 0;
            YminLimit = 300;
            foreach (GCodeShort c1 in previewArray1)  //analyze the move for bounds
            {
                if (c1.compressedCommand == 1)
                {
                    if (c1.hasE) //is an extrusion move, get limits on layer
                    {
                        if (c1.hasX) LastGcodeX = c1.x;
                        if (c1.hasY) LastGcodeY = c1.y;
                        if (c1.hasZ) LastGcodeZ = c1.z;
                        if (LastGcodeX > XmaxLimit) XmaxLimit = LastGcodeX;
                        if (LastGcodeX < XminLimit) XminLimit = LastGcodeX;

                        if (LastGcodeY > YmaxLimit) YmaxLimit = LastGcodeY;
                        if (LastGcodeY < YminLimit) YminLimit = LastGcodeY;
                    }
                }
            }

            // Bounds are rounded to whole units before the center is taken: X from 20.4 to 80.6
            // rounds to 20 and 81, giving XCenter 50.5 and Xdelta 61.
            XmaxLimit = (float)Math.Round(XmaxLimit, 0);
            YmaxLimit = (float)Math.Round(YmaxLimit, 0);
            XminLimit = (float)Math.Round(XminLimit, 0);
            YminLimit = (float)Math.Round(YminLimit, 0);
            XCenter = (XmaxLimit + XminLimit) / 2.0f;
            Xdelta = XmaxLimit - XminLimit;
            YCenter = (YmaxLimit + YminLimit) / 2.0f;
            Ydelta = YmaxLimit - YminLimit;

        }

        /// <summary>
        /// Replaces every M790 in GCODEText with a block that begins with M790 itself. Each layer
        /// marker stays and is followed by two circles around the part, an M0 line and a switch to
        /// T1. Both circles center on (XCenter, YCenter): with XCenter 100 and Xdelta 60, xPos is
        /// 60. The outer circle starts at 45 with I 55 (radius 55), and the inner starts at 60 with
        /// I 40 (radius 40). Each G2 ends where it starts, so the arc helper draws full circles.
        /// </summary>
        public void AutoDam(float DamClearance) //possible memory leak, bad Gcode if repeatedly pushed.
        {
            FindPreviewArrayLimits();  //we have to find the bounds to make the cut out

            float xPos = XCenter - (Xdelta / 2.0f) - 10;

            String NewText = "M790 ;announce new layer\n";
            NewText += ";insert AutoDam for laser sinter\n";
            NewText += "T0 ;select abs head position 0\n";
            // Numbers are written with the invariant culture, so the decimal mark is '.'.
            NewText += "G0 X" + (xPos - 20).ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " ;go to start position\n";
            NewText += "G1 E.1 X" + (xPos - 15).ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " ;go to start positionof first circle\n";
            NewText += "G2 E.1 X" + (xPos - 15).ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " I" + (Xdelta / 2.0f + 25).ToString(CultureInfo.InvariantCulture) + " J0 ;make outer circle\n";
            NewText += "G1 E.1 X" + xPos.ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " ;go to start positionof first circle\n";
            NewText += "G2 E.1 X" + xPos.ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " I" + (Xdelta / 2.0f + 10).ToString(CultureInfo.InvariantCulture) + " J0 ;make inner circle\n";
            NewText += "G0 X0 Y0 ;get out of the way so we can add more material\n";
            NewText += "M0 T200000 ;Add material Now \n";
            NewText += "G0 X" + XCenter.ToString(CultureInfo.InvariantCulture) + " Y" + YCenter.ToString(CultureInfo.InvariantCulture) + " ;go to start position\n";
             NewText += "T1 ;select Laser in head position 1\n";


            StringBuilder mgCodeStringBuilder = new StringBuilder();
            mgCodeStringBuilder.Append(GCODEText);
            mgCodeStringBuilder.Replace("M790", NewText);
            // Only results under 20,000,000 characters are written back; displayGcodeList, given
            // more than 500 characters, treats them as text and appends the new lines to the byte
            // list.
            if (mgCodeStringBuilder.Length < 20000000)
            {
                GCODEText = GcodeEditor.Text = mgCodeStringBuilder.ToString();

                displayGcodeList(GCODEText); // update the LCD preview memory

            }
        }

        /// <summary>
        /// Appends a skirt, a cross-hatched block and a closing sequence to the end of GCODEText.
        /// The hatch spans ScaffoldDeltaX by ScaffoldDeltaY around the bed center, each span cut
        /// down to a whole number of line spacings: 25 with spacing 2 gives 12 passes and a span of
        /// 24.
        /// </summary>
        public void AutoScaffold(float ScaffoldDeltaX, float ScaffoldDeltaY, float ScaffoldDeltaZ,
            PointF BedCenter, float ScaffoldLayerHeight, float ScaffoldLineSpace) //possible memory leak, bad Gcode if repeatedly pushed.
        {
            int numberOfPassesX = (int)(ScaffoldDeltaX / ScaffoldLineSpace);
            int numberOfPassesY = (int)(ScaffoldDeltaY / ScaffoldLineSpace);
            // The layer count truncates too: depth 2 with layer height 0.5 gives 4.
            int numberOfLayers = (int)(ScaffoldDeltaZ / ScaffoldLayerHeight);
            ScaffoldDeltaX = (numberOfPassesX * ScaffoldLineSpace);
            ScaffoldDeltaY = (numberOfPassesY * ScaffoldLineSpace);
            int headnumber = ToolPosition + 10; //skirt is on tool number+10


            // YPos..YPos2 are written as X coordinates and centered on bedWidth / 2, and
            // XPos..XPos2 are written as Y and centered on bedDepth / 2. Example: bedWidth 200 and
            // span 24 give X from 88 to 112.
            float YPos = bedWidth / 2.0f - (ScaffoldDeltaX / 2.0f);
            float YPos2 = bedWidth / 2.0f + (ScaffoldDeltaX / 2.0f);
            float XPos = bedDepth / 2.0f - (ScaffoldDeltaY / 2.0f);
            float XPos2 = bedDepth / 2.0f + (ScaffoldDeltaY / 2.0f);
            float CZHeight = ScaffoldLayerHeight;
            StringBuilder GcodeStringBuilder = new StringBuilder();

            GcodeStringBuilder.Append(GCODEText);

            // headnumber selects the head for the temperature line, and LASERPOWER is written as
            // its S value with up to three decimals.
            GcodeStringBuilder.Append(String.Format("M109 T{0} S{1:0.###} ;set Head Temp\n", headnumber, LASERPOWER));



            GcodeStringBuilder.Append("M790 ;announce new layer\n");
            GcodeStringBuilder.Append("M756 S" + ScaffoldLayerHeight.ToString(CultureInfo.InvariantCulture) + "; Set Layer height for Calculations\n");

            GcodeStringBuilder.Append(";insert skirt\n");
            GcodeStringBuilder.Append(";specify head here if more than 1 head, use M104 Txx Sxxx \n");
            //go to start of skirt
            GcodeStringBuilder.Append("G0 X" + (YPos - 11).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos - 11).ToString(CultureInfo.InvariantCulture) + " ;go to start position\n");
            GcodeStringBuilder.Append("G1 Z" + ScaffoldLayerHeight.ToString(CultureInfo.InvariantCulture) + " ;Move to first layer Z height\n");
            GcodeStringBuilder.Append("G1 E1.0 F" + FEEDRATE.ToString() +  " X" + (YPos2 + 11).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos - 11).ToString(CultureInfo.InvariantCulture) + " ;start printing skirt.\n");
            GcodeStringBuilder.Append("G1 E1.0 X" + (YPos2 + 11).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos2 + 11).ToString(CultureInfo.InvariantCulture) + " ;skirt\n");
            GcodeStringBuilder.Append("G1 E1.0 X" + (YPos - 11).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos2 + 11).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
            GcodeStringBuilder.Append("G1 E1.0 X" + (YPos - 11).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos - 11).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
            GcodeStringBuilder.Append("G1 E1.0 X" + (YPos - 10).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos - 10).ToString(CultureInfo.InvariantCulture) + " ;Next internal skirt.\n");
            GcodeStringBuilder.Append("G1 E1.0 X" + (YPos2 + 10).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos - 10).ToString(CultureInfo.InvariantCulture) + " ;start printing skirt.\n");
            GcodeStringBuilder.Append("G1 E1.0 X" + (YPos2 + 10).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos2 + 10).ToString(CultureInfo.InvariantCulture) + " ;skirt\n");
            GcodeStringBuilder.Append("G1 E1.0 X" + (YPos - 10).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos2 + 10).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
            GcodeStringBuilder.Append("G1 E1.0 X" + (YPos - 10).ToString(CultureInfo.InvariantCulture) + " Y" + (XPos - 10).ToString(CultureInfo.InvariantCulture) + " ;skirt.\n");
            //go to start of scaffold
            GcodeStringBuilder.Append("G1 E1.0 X" + YPos.ToString(CultureInfo.InvariantCulture) + " Y" + XPos.ToString(CultureInfo.InvariantCulture) + " ;start of Scaffold\n");
            

            // ZPos and YStartPos carry the Y and X coordinates of the current hatch line; they are
            // reset to the start corner after each pair of layers.
            float ZPos = XPos;
            float YStartPos = YPos;
            int jY;
            int jX;

            // Each loop writes two layers, one with lines along one axis and one with lines along
            // the other. So Z rises by 2 × ScaffoldLayerHeight per loop, and i counts both, giving
            // numberOfLayers layers (one more when it is odd).
            for (int i = 0; i < numberOfLayers; i += 2)
            {
                // Each layer starts with M790, so displayGcodeList and PreAnalyzeGcode count these
                // layers.
                GcodeStringBuilder.Append("M790 ;announce new layer Z=" + CZHeight.ToString() + " \n");
                GcodeStringBuilder.Append("G1 Z" + CZHeight.ToString(CultureInfo.InvariantCulture) + ";Go to layer Z position\n");

                // Each pass here draws two lines along X, stepping Y up by one spacing before
                // each, so the first layer covers 2 × (numberOfPassesY / 2) spacings; 12 passes
                // give 6 loops.
                for (jY = 0; jY < (numberOfPassesY / 2); jY++)
                {
                    GcodeStringBuilder.Append("G1 E1.0 F" + FEEDRATE.ToString() + " X" + YPos2.ToString(CultureInfo.InvariantCulture) + " Y" + ZPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                    ZPos += ScaffoldLineSpace; ;
                    GcodeStringBuilder.Append("G1 E1.0 X" + YPos2.ToString(CultureInfo.InvariantCulture) + " Y" + ZPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                    GcodeStringBuilder.Append("G1 E1.0 X" + YPos.ToString(CultureInfo.InvariantCulture) + " Y" + ZPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                    ZPos += ScaffoldLineSpace; ;
                    GcodeStringBuilder.Append("G1 E1.0 X" + YPos.ToString(CultureInfo.InvariantCulture) + " Y" + ZPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                }

                GcodeStringBuilder.Append("G1 E1.0 X" + YPos2.ToString(CultureInfo.InvariantCulture) + " Y" + ZPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                CZHeight += ScaffoldLayerHeight;
                GcodeStringBuilder.Append("M790 ;announce new layer Z=" + CZHeight.ToString() + " \n");
                GcodeStringBuilder.Append("G1 Z" + CZHeight.ToString(CultureInfo.InvariantCulture) + ";Go to layer Z position\n");

                YStartPos = YPos2;
                // The second layer draws lines along Y, stepping X down from YPos2 by one spacing
                // before each line.
                for (jX = 0; jX < (numberOfPassesX / 2); jX++)
                {
                    GcodeStringBuilder.Append("G1 E1.0 F" + FEEDRATE.ToString() + " Y" + XPos.ToString(CultureInfo.InvariantCulture) + " X" + YStartPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                    YStartPos -= ScaffoldLineSpace; ;
                    GcodeStringBuilder.Append("G1 E1.0 Y" + XPos.ToString(CultureInfo.InvariantCulture) + " X" + YStartPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                    GcodeStringBuilder.Append("G1 E1.0 Y" + XPos2.ToString(CultureInfo.InvariantCulture) + " X" + YStartPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                    YStartPos -= ScaffoldLineSpace; ;
                    GcodeStringBuilder.Append("G1 E1.0 Y" + XPos2.ToString(CultureInfo.InvariantCulture) + " X" + YStartPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                }
                ZPos = XPos;
                YStartPos = YPos;
                // Returns to the start corner so the next pair of layers begins at the same place.
                GcodeStringBuilder.Append("G1 E1.0 X" + YStartPos.ToString(CultureInfo.InvariantCulture) + " Y" + ZPos.ToString(CultureInfo.InvariantCulture) + "; Go to layer Z position\n");
                CZHeight += ScaffoldLayerHeight;
            }
            
            GcodeStringBuilder.Append("G91;\n"); //to relative
            GcodeStringBuilder.Append("G1 Z5.0; Drop bed 5mm for extra clearance\n");
            GcodeStringBuilder.Append("G90; absolute\n");

            GcodeStringBuilder.Append("G28 X0 Y0  ; home X axis\n");
            GcodeStringBuilder.Append("G92 X0 Y0; confirm we are at zero\n");
            GcodeStringBuilder.Append("M84; disable motors\n");

            GcodeStringBuilder.Append("M30; End ofprogram\n");


            // Only results under 20,000,000 characters are written back, and unlike AutoDam the
            // byte list is not refreshed here.
            if (GcodeStringBuilder.Length < 20000000)
            {
                GCODEText = GcodeEditor.Text = GcodeStringBuilder.ToString();
            }
        }
    }//end of inline class declaration
}//end of Nameplace
