/*
 * Implements a WinForms control for viewing and editing G-code. The text is held as a list of
 * ASCII byte arrays, one per row, and the control paints it itself with syntax colours, a
 * line-number gutter and a Win32 caret. Keys, mouse and menus move a cursor (row, col) and an
 * anchor (selRow, selCol); the span between them is the selection that copy, delete, comment,
 * convert and send commands act on. The main edits (typing, pasting, deleting, backspace, line
 * replace) push Undo entries onto a Content object and then call Changed, which either updates the
 * owner's view at once or arms a countdown that the one-second timer turns into a
 * RequestUpdateVisualInformation call. ReadFile loads rows and fills the owner's layer table,
 * which the layer, head, perimeter and split commands then search by row index. Most edit and
 * navigation paths read or write parentObject without a null check, so the owner must be assigned
 * before the user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Repetrel;



namespace Repetrel.GcodeClasses
{
    /// <summary>
    /// Owns the row buffer and the cursor/anchor pair; the nested Undo and Content classes read and
    /// write these fields directly, including the backing fields _row, _col, _topRow and _topCol.
    /// </summary>
    public class GcodeEditor : UserControl
    {
        #region Global Members
        /// <summary>
        /// Owner queried for action type, layer table, head status, status label, offsets and file
        /// watcher. AppendLine, Clear, the Text setter and Changed skip it when it is null;
        /// InsertChar, InsertString, DeleteSelection, DeleteChar, Backspace, ReplaceLine and most
        /// menu commands use it directly, so it must be set first.
        /// </summary>
        public ActionObject parentObject=null;
        [Browsable(false)]
        public int LayerCounter {get; set;}
        [Browsable(false)]
        public double printTime { get; set; }

        int ToolTipTimer = 0;
        bool showToolTips = true;
        /// <summary>
        /// Last pointer position over the panel, in pixels, updated on every mouse move.
        /// </summary>
        private Point LastMouseLocation = new Point(0,0);

        /// <summary>
        /// Size in pixels of one monospace cell. editor_Paint recomputes both values at the start
        /// of every paint. The caret, hit testing, scrolling and drawing all convert between
        /// rows/columns and pixels with them.
        /// </summary>
        private float fontHeight,fontWidth;
        /// <summary>
        /// Path that saveDocument writes to. When it is empty or contains 'TEMP.' (in any case),
        /// saving goes through the Save As dialog. ReadFile and a confirmed Save As replace it.
        /// </summary>
        public string FilePath { get; set; } =  "";
        
        /// <summary>
        /// Signature of RequestFindReplace: the currently selected text, and true for a find or
        /// false for a replace.
        /// </summary>
        public delegate void SimpleIntelegate(string sz, bool FindReplace);
        /// <summary>
        /// Search text and case flag reused by F3 and by the Find Next and Find Previous menu
        /// items. This class only reads them, so the host keeps them current.
        /// </summary>
        public string FindString = "";
        public bool FindMatchCase = false;

        /// <summary>
        /// Called by ProcessFindReplace without a null check; the host must assign it before
        /// Ctrl+F, Ctrl+R, the Find button or the Find and Replace menu items are used.
        /// </summary>
        public SimpleIntelegate RequestFindReplace;

        public double regularMoveLength = 0, rapidMoveLength = 0;

        /// <summary>
        /// Raised by the context menu with the selected text and the cursor row.
        /// </summary>
        public event SendSelectedTextToPrint SendTextToPrint;

        /// <summary>
        /// Raised with the selected text, or with the whole document for the "send all" item,
        /// together with the cursor row.
        /// </summary>
        public event SendSelectedTextToPrintWithoutStartingJob SendTextToPrintWithoutStartingJob;


        // ContentChanged event handler
        public event ContentChangedEvent contentChangedEvent = null;

        // RequestOffsetReset event handler
        public event RequestResetOffsetEvent requestResetEvent = null;



        // Content (text, selection etc.) - supports undo
        private Content cur = null;

        public bool ProcessAfterFileLoad = false;
        /// <summary>
        /// In OTHER mode, Changed and ChangedUgently return at once and no view update is
        /// scheduled.
        /// </summary>
        public PARSE_MODE ParseMode = PARSE_MODE.GCODE;
        /// <summary>
        /// Number of timer ticks left before timer_Tick asks the host to rebuild its view; 0 means
        /// nothing is pending. Changed sets it to 1, 2 or 4 depending on the row count.
        /// </summary>
        private int changedCounter = 0;
        #region variables
        /// <summary>
        /// Cursor position as zero-based row and column. The Undo class writes _row and _col
        /// directly, which bypasses the row setter.
        /// </summary>
        public int _row = 0;
        public int _col = 0;
        /// <summary>
        /// Anchor of the selection. When it equals the cursor, hasSelection is false. Columns may
        /// lie past the end of their row; code that cuts text clamps them with Math.Min first.
        /// </summary>
        public int selCol = 0;

        public int selRow = 0;

        /// <summary>
        /// PositionShowCursor reads it only as a reason to repaint. Edit commands decide whether
        /// something is selected through hasSelection, which compares positions.
        /// </summary>
        private bool hasSel = false;    // true if there is a selection
        /// <summary>
        /// True only around the Ctrl+A call to PositionShowCursor, so that moving the cursor to the
        /// end does not pull the anchor at 0,0 onto the cursor.
        /// </summary>
        private bool forceSel = false;
        /// <summary>
        /// First visible row and column. The topRow and topCol setters keep the scroll bars in
        /// step; Content.ToActive writes these fields directly.
        /// </summary>
        private int _topRow = 0;
        private int _topCol = 0;
        /// <summary>
        /// Length of the longest row seen. Through MaxCol it sets the horizontal scroll range.
        /// Edits that shorten rows never lower it; only the Text setter and ReadFile reset it to 1.
        /// </summary>
        private int maxCol = 10;
        /// <summary>
        /// Insert-key mode. When true, a typed character replaces the one under the cursor, and the
        /// caret is created a full cell wide.
        /// </summary>
        private bool _overwrite = false;

        /// <summary>
        /// Raised by the MaxLayer setter, and only when the value actually changes.
        /// </summary>
        public event EventHandler MaxLayerChanged;
        
        #endregion


        #region properties

        /// <summary>
        /// Both values are recomputed in editor_Paint. Until the first paint, PositionShowCursor
        /// scrolls with the default of 10.
        /// </summary>
        private int rowsVisible = 10;   // Rows visible, depend on control height and font height
        private int colsVisible = 10;   // Cols visible, depend on control width and font width
       
        /// <summary>
        /// Variables used for drawing
        /// </summary>
        private Font drawFont = new Font(FontFamily.GenericMonospace, 12, GraphicsUnit.Pixel);
        private SolidBrush numberBrush = new SolidBrush(Color.Yellow);
        private SolidBrush whiteBrush = new SolidBrush(Color.White);
        private Brush commandBrush = Brushes.DarkBlue;
        /// <summary>
        /// Colour of the comment part, from the first ';' to the end of the row.
        /// </summary>
        private Brush commentBrush = Brushes.OliveDrab;
        /// <summary>
        /// Colour of letters in the argument part, for example X and Y in ' X10 Y5'. Digits, signs
        /// and spaces use whiteBrush.
        /// </summary>
        private Brush paramTypeBrush = Brushes.Yellow;
        /// <summary>
        /// Gutter background for every row except the cursor row, which DrawRow paints dark orange.
        /// </summary>
        private Brush linesBgColor = new SolidBrush(Color.FromArgb(30,30,30));
        private Brush linesBgAltColor = new SolidBrush(Color.FromArgb(70,70,70));
        /// <summary>
        /// Colour of line numbers outside the cursor row.
        /// </summary>
        private Brush linesTextColor = new SolidBrush(Color.FromArgb(150,255, 255));
        /// <summary>
        /// Text-area stripes chosen by the 1-based line number: even numbers get backBrush, odd
        /// numbers evenBackBrush.
        /// </summary>
        private Brush backBrush = Brushes.Black;
        private Brush evenBackBrush = new SolidBrush(Color.FromArgb(5,5,5));
        /// <summary>
        /// Colour for rows that start with '@'. Such rows are drawn whole, with no split into
        /// command, arguments and comment.
        /// </summary>
        private Brush hostBrush = Brushes.SeaGreen;
        /// <summary>
        /// Fill behind selected characters; selectionTextColor is the colour those characters are
        /// drawn in.
        /// </summary>
        private Brush selectionBrush = new SolidBrush(Color.FromArgb(0,97,255));
        private Brush selectionTextColor = Brushes.White;
        private Pen cursorBrush = Pens.Black;
        /// <summary>
        /// Set on Enter and cleared on Leave. PositionCursor moves the caret only while it is true.
        /// </summary>
        private bool hasFocus = false;
        /// <summary>
        /// Width in pixels of the line-number gutter, recomputed each paint from the number of
        /// digits in the row total. Every text x coordinate is offset by it.
        /// </summary>
        private int linesWidth = 100;    // width of line count area
        /// <summary>
        /// While true, MouseDown and drag selection are ignored. It starts true and is set again
        /// when the pointer leaves the panel or when text is loaded with a mouse button held.
        /// MouseUp clears it, and so does entering the panel with no button down, so a press that
        /// began elsewhere does not move the cursor.
        /// </summary>
        private bool ignoreMouseDown = true;
        private bool blink = true;
        /// <summary>
        /// When false, Changed returns early unless called with bForce. The toolbar refresh button
        /// toggles it.
        /// </summary>
        public bool IsRefreshGcode = true;
        /// <summary>
        /// The document: one ASCII byte array per row, with no line terminators. Most code indexes
        /// gcodeBytesList[row] directly, so it expects at least one row; Clear guarantees that by
        /// appending an empty one. UpdateBufferList and Content.ToActive replace the list object
        /// itself.
        /// </summary>
        public List<byte[]> gcodeBytesList = new List<byte[]>();
        private string lastHelpCommand = "";
        /// <summary>
        /// Set when ShowToolTip shows a tip and cleared when it hides one.
        /// </summary>
        private bool IsShowToolTip = false;

        /// <summary>
        /// Raises MaxLayerChanged for any subscribers.
        /// </summary>
        protected void OnMaxLayerChanged(EventArgs e)
        {
            if (MaxLayerChanged != null)
                MaxLayerChanged(this, e);
        }

        /// <summary>
        /// Called by the row setter on every change of cursor row. It checks _row against the row
        /// count and returns.
        /// </summary>
        public void UpdateLayerInfo()
        {
           
            if (_row < 0 || _row >= gcodeBytesList.Count) return;
        }
        /// <summary>
        /// The layer commands in this class read parentObject.ListLayerInfos, not this field.
        /// </summary>
        public List<LayerInfo> ListLayerInfos;
        /// <summary>
        /// Plain wrapper over _col with no clamping. Callers either keep the value within the row
        /// or rely on the Math.Min clamps applied before text is cut.
        /// </summary>
        public int col {
            get
            {
                return _col;

            }
            set{
                _col = value;
            }
        }
        /// <summary>
        /// Each assignment also calls UpdateLayerInfo. The Undo class writes _row to set the row
        /// without it.
        /// </summary>
        public int row
        {
            get
            {
                return _row;
            }
            set
            {
                _row = value;
                UpdateLayerInfo();
            }
        }
        /// <summary>
        /// Clamps the value into 0..Count-1 (an empty list yields -1 and then 0) and copies it into
        /// the vertical scroll bar. That raises scrollRows_ValueChanged, which sets topRow again to
        /// the same value. With 50 rows, assigning 60 gives 49.
        /// </summary>
        private int topRow
        {
            get { return _topRow; }
            set
            {
                _topRow = value;
                if (_topRow >= gcodeBytesList.Count) _topRow = gcodeBytesList.Count - 1;
                if(_topRow <0) _topRow=0;
                scrollRows.Value = _topRow;
            }
        }

        /// <summary>
        /// Stores the layer count and raises MaxLayerChanged only when it differs from the stored
        /// value, so assigning the same number twice raises one event.
        /// </summary>
        public int MaxLayer
        {
            get{
                return _maxLayer;
            }
            set
            {
                if (value != _maxLayer)
                {
                    _maxLayer = value;
                    OnMaxLayerChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Sets the horizontal scroll maximum to maxCol - colsVisible + 2, never below 0. A longest
        /// row of 120 characters with 80 visible columns gives a maximum of 42. Assigning the
        /// current value returns early without touching the bar.
        /// </summary>
        private int MaxCol {
            get { return maxCol; }
            set {
                if (value == maxCol) return;
                maxCol = value;
                scrollColumns.Maximum = Math.Max(0,maxCol-colsVisible+2);
            }
        }

        /// <summary>
        /// Raises the scroll bar maximum first when needed, so assigning Value never exceeds it,
        /// then syncs the bar.
        /// </summary>
        private int topCol {
            get { return _topCol; }
            set
            {
                _topCol = value;
                if (_topCol > scrollColumns.Maximum) scrollColumns.Maximum = _topCol;
                scrollColumns.Value = _topCol;
            }
        }
       
        /// <summary>
        /// Recreates the caret on every change so its width follows the mode.
        /// </summary>
        private bool overwrite {
            get{return _overwrite;}
            set{
                _overwrite = value;
                CreateCursor();
            }
        }

        // are there characters selected
        public bool hasSelection {
            // Compares positions rather than hasSel: a selection exists exactly when cursor and
            // anchor differ in row or column.
            get{
             return (row != selRow || col != selCol);
            }}

        #endregion
        #endregion


        /// <summary>
        /// Backing value for MaxLayer.
        /// </summary>
        int _maxLayer = 0;
        

        //Boolean to track file type
        public bool IsM30Code = false;
        //For total estimated print time
        public double printingTime = 0;
        
        /// <summary>
        /// Append a line to end of the text
        /// </summary>
        /// <param name="l"></param>
        public void AppendLine(string l, bool changed=true)
        {
            // Encoding.ASCII turns any character above 127 into '?', so rows hold only 7-bit text.
            gcodeBytesList.Add(Encoding.ASCII.GetBytes(l));
            // Widens the horizontal scroll range when this row is the longest so far.
            MaxCol = Math.Max(maxCol, l.Length);
            // Keeps the vertical scroll range equal to the row count.
            scrollRows.Maximum = gcodeBytesList.Count;
           
            // A non-move repaint: PositionShowCursor puts the anchor on the cursor, so any
            // selection is dropped.
            PositionShowCursor(true);
            // AddLastText passes false for each line and reports the change once after the whole
            // block.
            if (changed)
            {
                
                if(parentObject != null)
                    parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;

                Changed();
               
                 }
        }

        /// <summary>
        /// Convert array back to string
        /// </summary>
        public override string Text
        {
            // Joins the rows with Environment.NewLine after each one, so the result always ends
            // with a newline: rows 'a', 'b' give "a\r\nb\r\n" on Windows.
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte[] ln in gcodeBytesList) sb.AppendLine(Encoding.ASCII.GetString(ln));
                return sb.ToString();
            }
            set
            {
                // When text is loaded while a mouse button is down, mouse input stays ignored
                // until the button is released, so the press does not start a selection in the new
                // text.
                ignoreMouseDown = Control.MouseButtons != MouseButtons.None;
                // Loading replaces the history, so edits made to the previous text can no longer
                // be undone.
                cur.ClearUndo();
                // CRLF and lone CR become LF before splitting, so text ending in a newline yields
                // a final empty row: "G1\n" gives the rows 'G1' and ''.
                string[] lines = value.Replace("\r\n", "\n").Replace('\r','\n').Split(new char[] { '\n' });  // convert \r\n and \r to \n and split \n
                // Clear leaves one empty row and calls Changed; the list is emptied again on the
                // next line so that row does not precede the loaded ones.
                Clear();	// remove selection, clear gcodeBytesList	
                gcodeBytesList.Clear();
                // Reset so that the MaxCol assignments in the loop measure only the new rows.
                // Writing the field directly does not touch the scroll bar; the loop's MaxCol
                // assignments do.
                maxCol = 1;
                int gcounter = 0;
                if (lines.Length == 0) lines = new[] { "" };
                byte[] bl ;
                foreach (string l in lines)
                {
                    bl = Encoding.ASCII.GetBytes(l);
                    gcodeBytesList.Add(bl);
                    // insert into gcodeBytesList
                    MaxCol = Math.Max(maxCol, l.Length);
                }
                // Set before the chained assignment below, whose topRow setter writes the scroll
                // bar value.
                scrollRows.Maximum = gcodeBytesList.Count();
                // The chain assigns right to left: selCol, selRow, row, col, topCol and topRow all
                // become 0.
                topRow = topCol = col = row = selRow = selCol = 0;
                LayerCounter = gcounter;
               
                // Makes the next PositionShowCursor repaint.
                hasSel = true;
                editor.Focus();
                
                // The caret is created here, but PositionCursor moves it only once the panel has
                // focus.
                CreateCursor();
                PositionShowCursor(true);

                if (parentObject != null)
                {
                    // More than one row is treated as a loaded document (Read); a single line is
                    // treated as an edit.
                    if (lines.Count() > 1)
                        parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Read;
                    else
                        parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
                }


                // Schedules the owner's view update for the new text, subject to Changed's checks.
                Changed();
            }
        }


        /// <summary>
        /// Builds the designer controls, creates the undo holder, attaches the wheel handler and
        /// starts the timer.
        /// </summary>
        public GcodeEditor()
        {
            // Must run first: Content, the wheel handler and the timer refer to controls created
            // here.
            InitializeComponent();
            // Content keeps the undo and redo stacks for this editor.
            cur = new Content(this);
            //Make sure resizes dont cause screwed up drawing
            editor.Dock = DockStyle.Fill;

           
            // Font height as a first estimate; editor_Paint replaces it with a measured value
            // before anything is drawn.
            fontHeight = drawFont.Height;

            // InitializeComponent does not subscribe to MouseWheel, so the handler is attached
            // here.
            editor.MouseWheel += MouseWheelHandler;
            fontHeight = drawFont.Height;

            // Starts the one-second tick that drives the delayed refresh in timer_Tick.
            timer.Start();
        }


        #region Methods

        /// <summary>
        /// Parameterless method that only empties the row list and runs a full collection, waiting
        /// for finalizers. It does not call the base Dispose; the components container is released
        /// through the Dispose(bool) override.
        /// </summary>
        public void Dispose()
        {
            gcodeBytesList.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Focusing the panel raises its Enter event, which creates the caret.
        /// </summary>
        public  void setFocus()
        {
            editor.Focus();
           
        }
        /// <summary>
        /// Clear text area
        /// </summary>
        public void Clear()
        {
            
                // Afterwards exactly one empty row exists, so code that indexes
                // gcodeBytesList[row] still finds a row.
                gcodeBytesList.Clear();
                // Only the cursor and view are zeroed here; AppendLine's PositionShowCursor(true)
                // then puts the anchor on the cursor.
                topRow = topCol = col = row = 0;
                hasSel = true;
                // AppendLine with its default argument also marks the owner as edited and calls
                // Changed.
                AppendLine("");  // empty line so this is not empty
                PositionShowCursor(true);
                 if(parentObject != null)
                     parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;

            Changed();
          }
        /// <summary>
        /// Paints one row at pixel y: striped background, selection band, coloured characters one
        /// cell at a time, and finally the gutter number. line arrives 1-based. x is the horizontal
        /// scroll shift (-fontWidth * topCol), so characters left of topCol land under the gutter
        /// and are covered when the gutter is painted last.
        /// </summary>
        void DrawRow(Graphics g, int line, string text, float x, float y)
        {
            float selStartX = 0, selEndX = 0;
            // The stripe is picked from the 1-based line number before it is made zero-based
            // below.
            g.FillRectangle(((line & 1) == 0 ? backBrush : evenBackBrush), linesWidth, y, editor.Width - linesWidth, fontHeight);
            string linenr = line.ToString();
            line--; // adjust to 0 base;
            int selstart = -1, selend = -1;
            // Every row between cursor and anchor, in either order, gets a selection band.
            if (line >= Math.Min(row, selRow) && line <= Math.Max(row, selRow)) {
                // Cursor before anchor gives columns col..selCol, otherwise selCol..col. These
                // columns matter only on the first and last rows. Example: cursor at row 2 column
                // 3, anchor at row 4 column 1 selects row 2 from column 3, all of row 3, and
                // column 0 of row 4.
                if(row<selRow || (row == selRow && col < selCol)) {selstart = col; selend = selCol;}
                else {selstart = selCol; selend = col;}
                // Check if row is start or endline
                if(line > Math.Min(row,selRow)) {
                    // Rows after the first start the band at the gutter edge and are selected from
                    // column 0.
                    selstart = 0; selStartX = linesWidth;
                } else selStartX = linesWidth + selstart * fontWidth + x;
                // Rows before the last extend the band to the panel edge; selend 10000 makes every
                // character on the row count as selected.
                if(line < Math.Max(row,selRow)) {
                    selEndX = editor.Width;
                    selend = 10000;
                } else selEndX = linesWidth + selend * fontWidth + x;
                g.FillRectangle(selectionBrush,selStartX,y,selEndX-selStartX,fontHeight);
            }
            string comment = "";
            
            string command = "";
            string args = "";
            
            float k = linesWidth + x;
            int chatPos = 0;
            // A row starting with '@' is drawn wholly in hostBrush and then emptied, so none of
            // the command, argument or comment handling below applies to it.
            if (text.StartsWith("@"))
            {   // Host command
                for (int i = 0; i < text.Length; i++)
                {
                    g.DrawString(text[i].ToString(), drawFont, (chatPos < selstart || chatPos >= selend ? hostBrush : selectionTextColor), k, y); chatPos++; k += fontWidth;
                }
                text = "";
            }
            // Everything from the first ';' onward is the comment part, drawn last in
            // commentBrush.
            int pos = text.IndexOf(';');
            if (pos != -1)
            {
                comment = text.Substring(pos);
                text = text.Substring(0, pos);
            }
            // The command is the text up to the first space, and args is the rest including that
            // space; a row with no space is all command. 'G1 X10 ;move' splits into 'G1', ' X10 '
            // and ';move'.
            pos = text.IndexOf(' ');
            if (pos == -1)
            {
                command = text;
                args = "";
            }
            else
            {
                args = text.Substring(pos);
                command = text.Substring(0, pos);
            }
            if (command.Length > 0)
            {
                // Command colour by first letter: G cyan, M magenta, T green, anything else cyan.
                // A new brush is created for each row drawn.
                SolidBrush commandBrush = new SolidBrush(Color.Cyan);
                switch (command[0])
                {
                    case 'G':
                        commandBrush.Color = Color.FromArgb(0, 255, 255);
                        break;
                    case 'M':
                        commandBrush.Color = Color.FromArgb(255, 0, 255);
                        break;
                    case 'T':
                        commandBrush.Color = Color.FromArgb(0, 255, 0);
                        break;

                }
                // Drawing one character per fixed-width cell keeps the columns aligned with the
                // caret arithmetic. chatPos counts the column for the selection colour test.
                for (int i = 0; i < command.Length; i++)
                {
                    g.DrawString(command[i].ToString(), drawFont, (chatPos < selstart || chatPos >= selend ? commandBrush : selectionTextColor), k, y);
                    k += fontWidth; chatPos++;
                }
            }
            if (args.Length > 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    char c = args[i];
                    // Letters in the argument part get paramTypeBrush; every other character is
                    // white.
                    if (c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z') g.DrawString(c.ToString(), drawFont, (chatPos < selstart || chatPos >= selend ? paramTypeBrush : selectionTextColor), k, y);
                    else g.DrawString(c.ToString(), drawFont, (chatPos < selstart || chatPos >= selend ? whiteBrush : selectionTextColor), k, y);
                    k += fontWidth; chatPos++;
                }
            }
            if (comment.Length > 0)
            {
                for (int i = 0; i < comment.Length; i++)
                {
                    g.DrawString(comment[i].ToString(), drawFont, (chatPos < selstart || chatPos >= selend ? commentBrush : selectionTextColor), k, y);
                    k += fontWidth; chatPos++;
                }
            }


            // draw line number
            if ((line == row) && (gcodeBytesList.Count > 0))
            {
                // The cursor row's number sits on dark orange. Numbers are right-aligned 3 px
                // inside the gutter edge.
                g.FillRectangle(Brushes.DarkOrange, 0, y, linesWidth, fontHeight);
                g.DrawString(linenr, drawFont, whiteBrush, linesWidth - 3 - fontWidth * linenr.Length, y);
            }
            else 
            {
                g.FillRectangle(linesBgColor, 0, y, linesWidth, fontHeight);
                g.DrawString(linenr, drawFont, linesTextColor, linesWidth - 3 - fontWidth * linenr.Length, y);
            }
           
            // Called after each row, so the caret ends at the cursor position whenever the panel
            // has focus.
            PositionCursor();
        }

        /// <summary>
        /// Win32 caret functions applied to the panel handle. A thread has one caret at a time, so
        /// CreateCursor replaces it and HideCursor destroys it when focus leaves.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "CreateCaret")]
        private static extern bool CreateCaret(IntPtr hWnd, int hBitmap, int nWidth, int nHeight);

        [DllImport("User32.dll", EntryPoint = "SetCaretPos")]
        private static extern bool SetCaretPos(int x, int y);

        [DllImport("User32.dll", EntryPoint = "DestroyCaret")]
        private static extern bool DestroyCaret();

        [DllImport("User32.dll", EntryPoint = "ShowCaret")]
        private static extern bool ShowCaret(IntPtr hWnd);

        [DllImport("User32.dll", EntryPoint = "HideCaret")]
        private static extern bool HideCaret(IntPtr hWnd);

       
        /// <summary>
        /// Creates a caret 1 px wide in insert mode or one cell wide in overwrite mode, shows it
        /// and moves it to the cursor. Called on focus, click, load and mode change.
        /// </summary>
        private void CreateCursor()
        {
            CreateCaret(editor.Handle, 0, overwrite ? (int)fontWidth : 1, (int)fontHeight);
            ShowCaret(editor.Handle);
            PositionCursor();
        }

        /// <summary>
        /// Hides and destroys the caret when the panel loses focus or ShowCaret(false) is called.
        /// </summary>
        private void HideCursor()
        {HideCaret(editor.Handle); DestroyCaret();
        }
        /// <summary>
        /// Converts row and column to panel pixels relative to the scrolled view. With fontWidth 8,
        /// linesWidth 38, col 5 and topCol 0, x = 38 + 40 + 1 = 79.
        /// </summary>
        private void PositionCursor()
        {
            // Without focus there is no caret to move.
            if (!hasFocus) return;
            int x = (int)(linesWidth+(col-topCol)*fontWidth+1);
            int y = (int)((row - topRow) * fontHeight);
            SetCaretPos(x, y);
        }
        /// <summary>
        /// Main paint routine for the text area
        /// </summary>
        private void editor_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Measures ten M's to get the cell width, truncates the average and adds 1: a width of
            // 72.4 px gives 8 px cells.
            SizeF tsize = g.MeasureString("MMMMMMMMMM", drawFont);
            fontWidth = ((int)(tsize.Width/10))+1;
            fontHeight = (int)Math.Ceiling(tsize.Height);
            // The gutter width follows the digit count of the row total: 1234 rows with 8 px cells
            // give 4 * 8 + 6 = 38 px.
            string linenr = gcodeBytesList.Count.ToString();
            linesWidth = (int)((fontWidth) * linenr.Length + 6);

            // Ceiling counts a partly visible last row or column as visible.
            rowsVisible = (int)Math.Ceiling(editor.Height / (double)fontHeight);
            colsVisible = (int)Math.Ceiling((editor.Width - linesWidth) / (double)fontWidth);
            
            int i;int to = rowsVisible;
            // Stops at the last row so the loop never indexes past the list.
            if (topRow + to >= gcodeBytesList.Count) to = gcodeBytesList.Count - topRow;
            for (i = 0; i < to; i++)
            {
                // DrawRow takes the 1-based number; the x argument shifts text left by the
                // horizontal scroll.
                DrawRow(g, topRow + i + 1, Encoding.ASCII.GetString( gcodeBytesList[topRow + i]) , -fontWidth * topCol, i * fontHeight);
            }
            
            // Every repaint also asks the host to redraw its 3D view.
            RequestRedraw3D?.Invoke();
        }
        /// <summary>
        /// Move cursor a line down
        /// </summary>
        void CursorDown()
        {
            // Stays on the last row. The column is kept even when the new row is shorter; edits
            // clamp it later.
            if (row < gcodeBytesList.Count - 1)
            {
                row++;
                PositionShowCursor();
            }
        }

        /// <summary>
        /// Moves the view and cursor down one screen less one row, keeping one row of overlap. With
        /// 40 visible rows and the cursor on row 10 of 100, topRow grows by 39 and the cursor goes
        /// to row 49. Near the end it jumps to the end of the last row instead.
        /// </summary>
        void CursorPageDown()
        {
            if (row + rowsVisible < gcodeBytesList.Count)
            {
                // The topRow setter clamps the result to the last row.
                topRow += rowsVisible - 1;
                row += rowsVisible - 1;
                PositionShowCursor();
            }
            else
            {
                row = gcodeBytesList.Count - 1;
                col = gcodeBytesList[row].Length;
                PositionShowCursor();
            }
        }

        /// <summary>
        /// Clamps the line into 0..Count-1, puts the cursor at column 0, scrolls it into view and
        /// focuses the panel. As a move, it collapses the selection unless Shift alone is held.
        /// </summary>
        void goLine(int line)
        {
            if (line >= gcodeBytesList.Count)
                line = gcodeBytesList.Count - 1;
            row = (line < 0 ? 0 : line);
            col = 0;
            PositionShowCursor();
            editor.Invalidate();
            editor.Focus();
        }

        /// <summary>
        /// Moves the cursor to a layer in the owner's table. The index is clamped into range, and
        /// an empty table sends the cursor to 0,0. Unless BedCode is true, the cursor lands three
        /// rows after the layer's StartLine.
        /// </summary>
        void goLayer(int index,bool BedCode = false)
        {
            int startRow = 0,endRow=0;
            int count = parentObject.ListLayerInfos.Count;
            if (count == 0)
            {
                row = 0;
                col = 0;
            }
            else
            {
                
                // An index past the end selects the last layer; a negative index selects the
                // first.
                if (index >= parentObject.ListLayerInfos.Count)
                    index = parentObject.ListLayerInfos.Count - 1;
                if (index < 0)
                    index = 0;

                LayerInfo info = parentObject.ListLayerInfos[index];
                // StartLine is the row of the layer marker that ReadFile recorded.
                row = info.StartLine;
                 
                // Without BedCode the cursor goes three rows past the marker row.
                if (!BedCode)
                    row = row+3;


            }
            PositionShowCursor();
            editor.Focus();
        }

        // Page up
        void CursorPageUp()
        {
            // Mirror of CursorPageDown: moves up one screen less one row and clamps at the top.
            // When the view already starts at row 0, the cursor goes to 0,0.
            if (topRow > 0)
            {
                topRow -= rowsVisible - 1;
                row -= rowsVisible - 1;
                if (topRow < 0) topRow = 0;
                // Going above the first row also resets the column.
                if (row < 0) { row = 0; col = 0; }
                PositionShowCursor();
            }
            else
            {
                row = col = 0;
                PositionShowCursor();
            }
        }

        /// <summary>
        /// Adjust display to contain the cursor
        /// </summary>
        void PositionShowCursor()
        {
            // Treated as a move, so Shift alone keeps the anchor and extends the selection.
            PositionShowCursor(false, true);
        }

        /// <summary>
        /// Scrolls so the cursor stays within the visible rows and columns, then settles the
        /// selection. A move with Shift alone keeps the anchor; any other move, or a call with
        /// moved false, puts the anchor on the cursor unless forceSel is set. The panel is
        /// invalidated in every case.
        /// </summary>
        void PositionShowCursor(bool repaint,bool moved=false)
        {
            // Keeps the scroll range in step with edits that add or remove rows.
            scrollRows.Maximum = gcodeBytesList.Count();
            repaint |= hasSel;//need repaint if selection
            if (row < topRow)
            {
                topRow = row;
                repaint = true;
            }
            else if (row > topRow + rowsVisible - 2)
            {
                // Cursor below the view: scroll so it sits on the second-to-last visible row. With
                // rowsVisible 30 and the cursor on row 100, topRow becomes 72.
                topRow = row - rowsVisible + 2;
                repaint = true;
            }
            if (col < topCol)
            {
                topCol = col;
                repaint = true;
            }
            else if (col > topCol + colsVisible - 2)
            {
                // Same rule for columns: column 90 with 40 visible columns gives topCol 52.
                topCol = col - colsVisible + 2;
                repaint = true;
            }
            if (moved)
            {
                // Only Shift on its own counts; Ctrl+Shift or other combinations drop the
                // selection.
                if (ModifierKeys == Keys.Shift)
                {
                    repaint = hasSel = true;
                }
                else
                {
                    // forceSel lets Ctrl+A move the cursor to the end without pulling the anchor
                    // away from 0,0.
                    if(!forceSel) {
                        selCol = col;
                        selRow = row;
                        hasSel = false;
                    }
                }
            } else
            {
                // Non-move calls, such as after edits and loads, always clear the selection.
                selCol =col;selRow = row;
                hasSel = false;
                
            }
            // Without a repaint request the caret is moved right away. The invalidate below
            // applies either way, and DrawRow repositions the caret during paint.
            if (repaint)
            {
            }
            else PositionCursor();

          
                editor.Invalidate();
            

        }

        /// <summary>
        /// Stops at row 0; the column is kept.
        /// </summary>
        void CursorUp()
        {
            if (row > 0)
            {
                row--;
                PositionShowCursor();
            }
        }

        void CursorEnd()
        {
            // Column equal to the row length means after the last character.
            col = gcodeBytesList[row].Length;
            PositionShowCursor();
        }

        /// <summary>
        /// Ctrl+End. goLine takes the cursor to column 0 of the last row. With Shift held, the
        /// previous cursor position becomes the anchor, so the span from there is selected.
        /// </summary>
        void CursorLastEnd()
        {
            int rowTemp = row;
            int colTemp = col;
            if (gcodeBytesList.Count == 0)
            {
                row = 0;
                col = 0;
            }
            else
            {
                row = gcodeBytesList.Count - 1;
                col = gcodeBytesList[row].Length;
                
            }
            goLine(row);
            // goLine has already applied its own Shift rule; this replaces the anchor with the
            // position the cursor had before the jump.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                selRow = rowTemp;
                selCol = colTemp;
            }
            editor.Invalidate();
        }

        /// <summary>
        /// Ctrl+Home: cursor to 0,0; with Shift, the previous cursor position becomes the anchor.
        /// </summary>
        void CursorFirstStart()
        {
            int rowTemp = row;
            int colTemp = col;
            row = 0;
            col = 0;
            goLine(0);
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                selRow = rowTemp;
                selCol = colTemp;
            }
            editor.Invalidate();
        }

        void CursorStart()
        {
            // Start of the current row; the selection follows the Shift rule in
            // PositionShowCursor.
            col = 0;
            PositionShowCursor();
        }

        /// <summary>
        /// Returns false only at row 0, column 0. At column 0 of a later row it wraps to the end of
        /// the previous row.
        /// </summary>
        bool CursorLeft()
        {
            if (col > 0)
            {
                col--;
                PositionShowCursor();
            }
            else
            {
                if (row == 0)
                    return false;
                CursorUp();
                CursorEnd();
            }
            return true;
        }

        /// <summary>
        /// At the end of a row it wraps to column 0 of the next row. On the last row CursorDown
        /// does nothing, so the cursor goes to column 0 of that same row.
        /// </summary>
        void CursorRight()
        {
            if (col < gcodeBytesList[row].Length)
            {
                col++;
                PositionShowCursor();
            }
            else
            {
                CursorDown();
                CursorStart();
            }
        }
        /// <summary>
        /// Insert single character
        /// </summary>
        /// <param name="c"></param>
        void InsertChar(char c)
        {
            // The undo entry records the text that the character replaces, taken before the
            // selection is deleted: the selection, or in overwrite mode the character under the
            // cursor.
            bool overwriteChar = overwrite && !hasSelection && col < GetLineText(row).Length;
            string replaced = overwriteChar ? GetLineText(row).Substring(col, 1) : GetSelectedString();
            // The stored span is cursor to anchor, or in overwrite mode the single overwritten
            // column. Undo deletes c and puts back the replaced text; redo deletes the span and
            // types c again.
            cur.AddUndo(new Undo(UndoAction.ReplaceSelection, c.ToString(), replaced, col, row, overwriteChar ? col + 1 : selCol, selRow));
            // recordUndo is false because the entry above already covers the removed selection.
            if (hasSelection) DeleteSelection(false, false);
            if (gcodeBytesList.Count > 0)
            {
                string s = Encoding.ASCII.GetString(gcodeBytesList[row]);
                // After vertical moves the cursor may sit past the row end, so it is clamped
                // before the splice.
                if (col > s.Length)
                    col = s.Length;
                // Overwrite replaces the character under the cursor. At the end of the row, or
                // over a selection, it inserts, as insert mode does.
                if (overwriteChar)
                    gcodeBytesList[row] = Encoding.ASCII.GetBytes(s.Substring(0, col) + c + s.Substring(col + 1));
                else
                    gcodeBytesList[row] = Encoding.ASCII.GetBytes(s.Substring(0, col) + c + s.Substring(col));
            }
            else
            {
                // With an empty list a new row holding only c is created; col 0 becomes 1 below.
                gcodeBytesList.Add( Encoding.ASCII.GetBytes(c.ToString()));
                col = 0;
            }
            // The cursor ends just after the typed or overwritten character.
            col++;
            // A non-move repaint: the anchor follows the cursor, so nothing stays selected after
            // typing.
            PositionShowCursor(true, false);
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
           
            Changed();
        }

        /// <summary>
        /// Replaces the selection with s, which may span lines. The current row is split at the
        /// cursor: the first piece of s joins the left part, the last piece joins the right part,
        /// and middle pieces become whole rows. One undo entry covers the whole paste. Row 'G1 X5'
        /// with the cursor at column 3 and s = "A\nB" becomes 'G1 A' followed by 'BX5', with the
        /// cursor at column 1 of the new row.
        /// </summary>
        public void InsertString(string s)
        {
            // Recorded before the deletion, so the entry holds the selected text and the original
            // cursor-to-anchor span.
            cur.AddUndo(new Undo(UndoAction.ReplaceSelection, s, GetSelectedString(), col, row, selCol, selRow));
            if (hasSelection) DeleteSelection(false, false);
            // CRLF and lone CR are reduced to LF so every line break in s splits exactly once.
            s = s.Replace("\r\n", "\n");
            s = s.Replace('\r', '\n');
            string[] lines = s.Split(new char[] { '\n' });
            string l = "";
            if (gcodeBytesList.Count > 0)
                l = Encoding.ASCII.GetString(gcodeBytesList[row]);
            if (col > l.Length)
                col = l.Length;
            lines[0] = l.Substring(0, col) + lines[0];
            // Read after lines[0] has received the left part. For one-line text it therefore
            // already includes the prefix (column 3 plus 'AB' gives column 5); for multi-line text
            // it is the length of the last piece.
            int p = lines[lines.Length - 1].Length;
            lines[lines.Length - 1] = lines[lines.Length - 1] + l.Substring(col);
            col = p;
            if (gcodeBytesList.Count > 0)
            {
                gcodeBytesList[row] = Encoding.ASCII.GetBytes(lines[0]);
            }
            else
            {
                gcodeBytesList.Add(Encoding.ASCII.GetBytes( lines[0]));
            }
            // Pieces after the first are inserted below the cursor row in their original order.
            string[] lines2 = new string[lines.Length - 1];
            for (int i = 1; i < lines.Length; i++)
            {
                lines2[i - 1] = lines[i];
            }
            for(int i=0;i < lines2.Length;i++)
                gcodeBytesList.Insert(row + 1 + i, Encoding.ASCII.GetBytes(lines2[i]));


            // The cursor moves down by the number of line breaks in s.
            row += lines.Length - 1;
            // Scrolls the new cursor position into view.
            PositionShowCursor(true, true);

            //Request the parent to update the status from Edit to Read
            parentObject.UpdateGcodeStatus = (lines.Count() > 1 ? UpdateGcodeStatus.Read : UpdateGcodeStatus.Edit);
            Changed();
        }

        /// <summary>
        /// Select all text
        /// </summary>
        public void SelectAll()
        {
           

            // goLine moves to 0,0 and collapses the selection; the anchor is then put at the end
            // of the last row, which selects everything.
            row = col = 0;
            goLine(row);
            selRow = gcodeBytesList.Count - 1;
            selCol = gcodeBytesList[selRow].Length;
            editor.Invalidate();
            // Lets the host redraw its 3D view for the new selection.
            RequestRedraw3D?.Invoke();
        }
        /// <summary>
        /// Selects whole rows startRow..endRow: the cursor goes to column 0 of startRow and the
        /// anchor to the end of endRow. Indices past the end are clamped to the last row.
        /// </summary>
        public void SelectRange(int startRow, int endRow,bool focus=true)
        {
            if (startRow >= gcodeBytesList.Count)
                startRow = gcodeBytesList.Count - 1;
            if (endRow >= gcodeBytesList.Count)
                endRow = gcodeBytesList.Count - 1;

            row = startRow;
            col = 0;
            // focus false skips scrolling, so the selection may lie outside the visible rows.
            if (focus)
            {
                PositionShowCursor(true, true);
            }
            // Set after PositionShowCursor, which would otherwise move the anchor onto the cursor.
            selRow = endRow;
            selCol = gcodeBytesList[endRow].Length;
            editor.Invalidate();
            RequestRedraw3D?.Invoke();
        }
        /// <summary>
        /// Deselect all
        /// </summary>
        public void DeSelect()
        {
            // Putting the anchor on the cursor empties the selection.
            selRow = row;
            selCol = col;
            PositionShowCursor(true, true);
            RequestRedraw3D?.Invoke();
        }

        /// <summary>
        /// Returns selected text
        /// </summary>
        /// <returns></returns>
        public string GetSelectedString()
        {
            // Returns the text between cursor and anchor in document order, with rows joined by
            // CRLF and no trailing newline. Columns are clamped to their row lengths. For rows
            // 'ABCD' and 'EFG', a selection from row 0 column 2 to row 1 column 1 gives "CD\r\nE".
            int firstRow = row, firstCol = col;
            int lastRow = selRow, lastCol = selCol;
            // An empty list yields an empty string before any row is indexed.
            if (gcodeBytesList.Count == 0) return "";
            // Orders the two ends so that first is the earlier position.
            if (row > selRow || (row == selRow && col > selCol))
            {
                firstRow = selRow; firstCol = selCol;
                lastRow = row; lastCol = col;
            }
            firstCol = Math.Min(firstCol, gcodeBytesList[firstRow].Length);
            lastCol = Math.Min(lastCol, gcodeBytesList[lastRow].Length);
            int i;
            StringBuilder sb = new StringBuilder();
            for (i = firstRow; i <= lastRow; i++)
            {
                string l = Encoding.ASCII.GetString(gcodeBytesList[i]);
                
                // The last row is cut on the right first. For a one-row selection the left cut
                // then works on the shortened string and still yields the span: 'ABCD' with
                // columns 1..3 gives 'BC'.
                if (i == lastRow)
                {
                    lastCol = Math.Min(lastCol, l.Length);
                    l = l.Substring(0, lastCol);
                }
                else
                    l += "\r\n";
                // The CRLF is appended before the left cut, so that cut never removes it.
                if (i == firstRow)
                {
                    firstCol = Math.Min(l.Length, firstCol);
                    l = l.Substring(firstCol);
                }

                sb.Append(l);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Delete current selection. An edit that replaces the selection and records its own undo
        /// entry passes recordUndo false, so one edit is one undo step.
        /// </summary>
        /// <returns></returns>
        public void DeleteSelection(bool redraw, bool recordUndo = true)
        {
            // Removes the text between cursor and anchor by joining the left part of the first row
            // with the right part of the last row and dropping the rows in between. Cursor and
            // anchor both end at the start of the removed span.
            int firstRow = row, firstCol = col;
            int lastRow = selRow, lastCol = selCol;
            if (row > selRow || (row == selRow && col > selCol))
            {
                firstRow = selRow; firstCol = selCol;
                lastRow = row; lastCol = col;
            }
            // Clamped so Substring does not run past short rows.
            firstCol = Math.Min(firstCol, gcodeBytesList[firstRow].Length);
            lastCol = Math.Min(lastCol, gcodeBytesList[lastRow].Length);
            // The entry's new text is empty and its old text is the removed text, over the
            // original span.
            if (recordUndo) cur.AddUndo(new Undo(UndoAction.ReplaceSelection, "", GetSelectedString(), col, row, selCol, selRow));
            // Rows 'G1 X1' and 'G1 Y2' with first (row 0, column 3) and last (row 1, column 3)
            // become the single row 'G1 Y2'.
            gcodeBytesList[firstRow] = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(gcodeBytesList[firstRow]).Substring(0, firstCol) + Encoding.ASCII.GetString(gcodeBytesList[lastRow]).Substring(lastCol));
            // Removes rows firstRow+1..lastRow, including the last row, whose tail has just been
            // joined onto firstRow.
            if (lastRow > firstRow) gcodeBytesList.RemoveRange(firstRow + 1, lastRow - firstRow);
            selRow = row = firstRow; selCol = col = firstCol;
            if (gcodeBytesList.Count == 0) Clear();
            // Callers that insert right after the deletion pass false and repaint afterwards.
            if (redraw) PositionShowCursor(true);
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
           
            Changed();
        }

        /// <summary>
        /// Delete character
        /// </summary>
        /// <returns></returns>
        public void DeleteChar()
        {
            // Deletes the character after the cursor. At the end of a row, the next row is joined
            // onto it. At the end of the last row nothing happens.
            string l = Encoding.ASCII.GetString( gcodeBytesList[row]);
            if (col > l.Length)
                col = l.Length;
            //Merge with next line, if at end of line
            if (l.Length == col)
            {
                if (row == gcodeBytesList.Count - 1)
                    return;
                // Merge line with next
                gcodeBytesList[row] = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(gcodeBytesList[row]) + Encoding.ASCII.GetString(gcodeBytesList[row + 1]));
                gcodeBytesList.RemoveAt(row+1);
                // Undo puts '\n' back at the join point, splitting the row again; redo deletes
                // from that point to the start of the following row.
                cur.AddUndo(new Undo(UndoAction.ReplaceSelection, "", "\n", col, row, 0, row+1));// row+1 because the row was consumed
            }
            else
            {
                // Recorded before the cut, while l still holds the character.
                cur.AddUndo(new Undo(UndoAction.ReplaceSelection, "", l.Substring(col, 1), col, row, col + 1, row));
                //Cut out character
                gcodeBytesList[row] = Encoding.ASCII.GetBytes(l.Substring(0, col) + l.Substring(col + 1));
            }
            editor.Invalidate();
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
           
            Changed();
        }

        /// <summary>
        /// Deletes the character before the cursor. At column 0 the row is joined onto the end of
        /// the previous one and the cursor moves to the join point. At 0,0 nothing happens.
        /// </summary>
        public void Backspace()
        {
           
            string s = Encoding.ASCII.GetString( gcodeBytesList[row]);
            // When the column lies past the row end, this press only clamps it; the next press
            // deletes.
            if (col > s.Length)
                col = s.Length;
            else if (col == 0)
            {
                if (row == 0)
                    return;
                // The undo span runs from the join point on the previous row to column 0 of this
                // row and holds '\n'.
                cur.AddUndo(new Undo(UndoAction.ReplaceSelection, "", "\n", col, row, gcodeBytesList[row - 1].Length, row - 1));
                // The cursor column becomes the previous row's old length: a previous row 'G28'
                // puts the cursor at column 3.
                col = gcodeBytesList[row - 1].Length;
                // Merge lines
                gcodeBytesList[row - 1] = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(gcodeBytesList[row - 1]) + Encoding.ASCII.GetString(gcodeBytesList[row]));
                gcodeBytesList.RemoveAt(row);
                row--;
            }
            else
            {
                cur.AddUndo(new Undo(UndoAction.ReplaceSelection, "", s.Substring(col - 1, 1), col, row, col - 1, row));
                gcodeBytesList[row] = Encoding.ASCII.GetBytes(s.Substring(0, col - 1) + s.Substring(col));
                // Moves back over the deleted character; col is at least 1 here, so it does not
                // wrap to the previous row.
                CursorLeft();
            }
            PositionShowCursor(true, false);
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
          
            Changed();
        }

        #endregion

        /// <summary>
        /// Focusing the panel raises Enter, which creates the caret.
        /// </summary>
        private void editor_Click(object sender, EventArgs e)
        {
            if (!editor.Focused) editor.Focus();
        }

        /// <summary>
        /// Handles navigation, editing and Ctrl shortcuts; printable characters arrive through
        /// RepetierEditor_KeyPress. Setting SuppressKeyPress on handled keys keeps the same
        /// keystroke from also reaching KeyPress.
        /// </summary>
        private void RepetierEditor_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Arrow keys go through PositionShowCursor as moves, so holding Shift alone
                // extends the selection.
                case Keys.Down:
                    CursorDown();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.Up:
                    CursorUp();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.Left:
                    CursorLeft();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.Right:
                    CursorRight();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.End:
                    // With Ctrl, End and Home jump to the document ends; without Ctrl they stay
                    // within the row.
                    if ((ModifierKeys & Keys.Control) != 0)
                    {
                        CursorLastEnd();
                    }
                    else CursorEnd();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.Home:
                    if ((ModifierKeys & Keys.Control) != 0)
                    {
                        CursorFirstStart();
                    }
                    else CursorStart();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.PageDown:
                    CursorPageDown();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.PageUp:
                    CursorPageUp();
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                // Enter goes through InsertString, so the row split replaces any selection and is
                // one undo step.
                case Keys.Enter:
                    InsertString("\n");
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                // Delete and Backspace remove the selection when there is one, otherwise a single
                // character.
                case Keys.Delete:
                    if (hasSelection)
                    {
                        DeleteSelection(true);
                    }
                    else
                    {
                        DeleteChar();
                    }
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.Back:
                    if (hasSelection)
                    {
                        DeleteSelection(true);
                    }
                    else
                    {
                        Backspace();
                    }
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.Insert:
                    // Insert toggles overwrite mode; the event is not marked handled.
                    overwrite = !overwrite;
                    break;
                case Keys.A:
                    if (e.Control)
                    {
                        // Ctrl+A puts the anchor at 0,0 and the cursor at the end of the last row.
                        // forceSel stops PositionShowCursor from moving the anchor back onto the
                        // cursor.
                        selCol = 0; selRow = 0; row = Math.Max(0, gcodeBytesList.Count - 1); col = gcodeBytesList[row].Length;
                        forceSel = true;
                        PositionShowCursor(true, true);
                        forceSel = false;
                        hasSel = true;
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.C:
                    if (e.Control)
                    {
                        // With an empty selection nothing is copied and the clipboard keeps its
                        // content.
                        if (hasSelection)
                            Clipboard.SetText(GetSelectedString());
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.V:
                    if (e.Control)
                    {
                        // The paste replaces any selection. An empty clipboard gives an empty
                        // insert, which still records an undo entry.
                        InsertString(Clipboard.GetText());
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.X:
                    if (e.Control)
                    {
                        if (hasSelection)
                        {
                            Clipboard.SetText(GetSelectedString());
                            DeleteSelection(true);
                        }
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.Z:
                    if (e.Control)
                    {
                        // Ctrl+Z and Ctrl+Y walk the Content stacks.
                        cur.Undo();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.Y:
                    if (e.Control)
                    {
                        cur.Redo();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.F:
                    if (e.Control)
                    {
                        // Ctrl+F asks the host to open find, Ctrl+R replace; both go through
                        // RequestFindReplace with the selected text.
                        ProcessFindReplace();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.G:
                    if (e.Control)
                    {
                        ShowGotoForm();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.R:
                    if (e.Control)
                    {
                        ProcessFindReplace(false);
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                // Ctrl with the '/' key toggles a leading ';' on each selected row.
                case Keys.OemQuestion:
                    if (e.Control)
                    {
                        CommentOutSelection();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.D:
                    if (e.Control)
                    {
                        DeSelect();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.O:
                    if (e.Control)
                    {
                        openDocument();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.S:
                    if (e.Control)
                    {
                        //Save document with shift, save as document.
                        if (e.Shift)
                            saveAsDocument();
                        else
                            saveDocument();
                        e.Handled = e.SuppressKeyPress = true;
                    }
                    break;

                // Numeric keypad plus and minus resize the font here; the main-keyboard keys are
                // handled on key release in editor_KeyUp.
                case Keys.Add:
                    {
                        if (e.Control)
                        {
                            fontChange(true);
                        }
                        break;
                    }
                case Keys.Subtract:
                    {
                        if (e.Control)
                        {
                            fontChange(false);
                        }
                        break;
                    }
                // Ctrl+F5 marks the owner as edited and calls Changed, which applies its usual
                // checks.
                case Keys.F5:
                    {
                        if (e.Control)
                        {
                            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
                          
                            Changed();
                            e.Handled = e.SuppressKeyPress = true;
                        }
                    }
                    break;
                // F3 repeats the last search forward from the cursor. With no search text IndexOf
                // returns null and nothing moves.
                case Keys.F3:
                    {
                        IndexOf(FindString, FindMatchCase);
                        e.Handled = e.SuppressKeyPress = true;

                    }
                    break;
                // Ctrl+L, Ctrl+K and Ctrl+J go to the current, next and previous layer.
                case Keys.L:
                    {
                        if(e.Control)
                        currentLayerToolStripMenuItem_Click(this, null);
                    } break;
                case Keys.K :
                        {
                            if(e.Control)
                        nextLayerToolStripMenuItem_Click(this, null);
                    }
                    break;
                 case Keys.J:
                    {
                        if(e.Control)
                        previousLayerToolStripMenuItem_Click(this, null);
                   }
                    break;
                 // Ctrl+M, Ctrl+[ and Ctrl+] select the current, previous and next perimeter
                 // block.
                 case Keys.M:
                    {
                        if(e.Control)
                        selectCurrentPerimeterToolStripMenuItem_Click(this, null);
                    }
                    break;
                 case Keys.OemOpenBrackets :
                    {
                        if(e.Control)
                        selectPreviousPerimeterToolStripMenuItem_Click(this, null);
                   }
                    break;
                 case Keys.OemCloseBrackets :
                    {
                        if(e.Control)
                        selectNextPerimeterToolStripMenuItem_Click(this, null);
                   }
                    break;
                 case Keys.I:
                    {
                        if(e.Control)
                        splitGcodeToolStripMenuItem_Click(this, null);
                    }
                    break;
                 // Ctrl+Shift+B converts fiber back to perimeter and Ctrl+B the other way. Shift
                 // is tested first because Ctrl alone would also match the second test.
                 case Keys.B:
                    {
                        if(e.Control && e.Shift)
                        convertFiberToPerimeterToolStripMenuItem_Click(this, null);
                        else if(e.Control)
                        convertPerimeterToFiberToolStripMenuItem_Click(this, null);
                    }
                    break;
                 
                 
            }
        }

        /// <summary>
        /// Dragging the scroll bar moves only the view; the cursor stays where it was.
        /// </summary>
        private void scrollRows_ValueChanged(object sender, EventArgs e)
        {
            topRow = scrollRows.Value;
            editor.Invalidate();
        }

        /// <summary>
        /// Each wheel event moves the view five rows whatever the size of the delta; the topRow
        /// setter clamps at both ends.
        /// </summary>
        private void MouseWheelHandler(object sender, MouseEventArgs e)
        {
            if (e.Delta != 0)
            {
                if (e.Delta > 0) topRow -= 5; else topRow += 5;
                editor.Invalidate();
            }

        }

        /// <summary>
        /// Horizontal bar drag: the view scrolls and the cursor stays put.
        /// </summary>
        private void scrollColumns_ValueChanged(object sender, EventArgs e)
        {
            topCol = scrollColumns.Value;
            editor.Invalidate();
        }

        private void toolNew_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Focus gained: the caret is created and PositionCursor starts moving it.
        /// </summary>
        private void RepetierEditor_Enter(object sender, EventArgs e)
        {
            hasFocus = true;
            CreateCursor();
        }

        /// <summary>
        /// Focus lost: the caret is hidden and destroyed, because a thread holds only one.
        /// </summary>
        private void RepetierEditor_Leave(object sender, EventArgs e)
        {
            hasFocus = false;HideCursor();
        }
        /// <summary>
        /// Host callbacks. RequestSaveAs is called after a confirmed Save As,
        /// RequestUpdateVisualInformation when the edit countdown ends, and RequestRedraw3D after
        /// paints and selection changes.
        /// </summary>
        public simpleDelegate RequestSaveAs;
        public simpleDelegate RequestLayersChanged;
        public simpleDelegate RequestUpdateVisualInformation;
        public simpleDelegate RequestRedraw3D;

        /// <summary>
        /// Runs once a second. Each tick decrements changedCounter, and the tick that brings it to
        /// 0 asks the host to rebuild its view. A counter of 1 fires at the next tick; larger files
        /// start at 2 or 4, and every edit sets the counter back to its starting value, so
        /// continued typing there postpones the rebuild.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            blink = !blink;
            
            if (changedCounter > 0)
            {
                changedCounter--;
                if (changedCounter == 0)
                {

                    RequestUpdateVisualInformation?.Invoke();
                    Console.WriteLine("You need to refresh Gcode arrays.");
                }
            }
        }

        /// <summary>
        /// Inserts characters with code 32 or above; control characters such as Enter and Backspace
        /// are left to KeyDown. Every key press is marked handled.
        /// </summary>
        private void RepetierEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar >= 32)
            {
                InsertChar(e.KeyChar);
            }
            e.Handled = true;
        }

        private void splitContainer_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            return;
        }

       

        public bool ValidateG2G3Code(GCodeShort GS)
        {
            // GS.LineNumber is the arc's zero-based row, so the scan begins on the row above it.
            int first = GS.LineNumber - 1;
            GS.parse(PARSE_MODE.GCODE);
            float lastX=0,lastY=0;
            bool bfoundX = false, bfoundY = false;
            while (!(bfoundY && bfoundX))
            {
                // If no X or Y is found down to row 0, that coordinate of the start stays 0.
                if (first < 0) break;
                GCodeShort s = new GCodeShort(gcodeBytesList[first]);

                // X and Y may come from different rows: the nearest X and the nearest Y are taken
                // separately.
                if (s.hasX && !bfoundX) { lastX = s.x; bfoundX = true; }
                if (s.hasY && !bfoundY) { lastY = s.y; bfoundY = true; }

                first--;

            }


            

            // Example: start (0,0), I 5, J 0 and end (10,0) give r 5, centre (5,0) and an end
            // distance of 5, so the arc passes.
            float r = (float)Math.Sqrt(GS.i * GS.i + GS.j * GS.j);
            float cx = lastX + GS.i;
            float cy = lastY + GS.j;

            float tempx = cx - GS.x;
            float tempy = cy - GS.y;

            float r1 = (float)Math.Sqrt(tempx * tempx + tempy * tempy);
            // The tolerance is absolute, not relative to the radius.
            if (Math.Abs(r1-r)>0.002)
            {
                // Adding 1 turns the zero-based row into the number shown in the gutter.
                parentObject.GcodeStatus.Text = "G2G3 calculation error on line " + (GS.LineNumber + 1);
                return false;
            }else
            {
                parentObject.GcodeStatus.Text = "";
                return true;
            }
               


        }

        /// <summary>
        /// After a click, recreates the caret and inspects the cursor row. Rows whose parsed
        /// command is 2 or 3 go to ValidateG2G3Code; any other row clears the owner's status text.
        /// </summary>
        private void editor_MouseClick(object sender, MouseEventArgs e)
        {
            if (gcodeBytesList.Count == 0) return;
            string z = GetSelectedString();

            CreateCursor();
            GCodeShort GS = new GCodeShort(gcodeBytesList[row]);
            GS.parse(PARSE_MODE.GCODE);
            // Stores the zero-based row for ValidateG2G3Code's upward scan and its message.
            GS.LineNumber = row;
            if(GS.compressedCommand ==2 || GS.compressedCommand == 3)
            {
                ValidateG2G3Code(GS); 
                
            }else
            {
                if (parentObject.GcodeStatus!=null)
                    parentObject.GcodeStatus.Text = "";
            }


            editor.Invalidate();
        }

        /// <summary>
        /// Puts the cursor on the clicked character. With Shift, only the cursor moves, so the span
        /// from the anchor is selected; otherwise cursor and anchor move together and the selection
        /// is emptied. Right clicks are left for the context menu.
        /// </summary>
        private void editor_MouseDown(object sender, MouseEventArgs e)
        {
            if (ignoreMouseDown) return;
            if (gcodeBytesList.Count == 0) return;
            if (e.Button == MouseButtons.Right) return; // Allow right click to open context menu
            Focus();
            if ((ModifierKeys & Keys.Shift) != 0)
            {
                // The row is topRow plus y divided by the cell height, clamped to existing rows.
                // The column rounds to the nearest cell boundary and is kept between topCol and
                // the row length: fontWidth 8, linesWidth 38 and x 81 give 5.375, rounded to 5.
                row = Math.Max(0, Math.Min(gcodeBytesList.Count - 1, topRow + (int)(e.Y / fontHeight)));
                col = Math.Max(topCol, Math.Min(gcodeBytesList[row].Length, topCol + (int)Math.Round((e.X - linesWidth) / fontWidth)));
            }
            else
            {
                selRow = row = Math.Max(0, Math.Min(gcodeBytesList.Count - 1, topRow + (int)(e.Y / fontHeight)));
                selCol = col = Math.Max(topCol, Math.Min(gcodeBytesList[row].Length, topCol + (int)Math.Round((e.X - linesWidth) / fontWidth)));
            }
            // Only the caret moves here; editor_MouseClick invalidates the panel after the button
            // is released.
            PositionCursor();

        }

        /// <summary>
        /// With no button down it drives the hover tooltip. Dragging with the left button moves the
        /// cursor while the anchor stays, which selects. Within three rows of the top or bottom
        /// edge the view scrolls one row per move event.
        /// </summary>
        private void editor_MouseMove(object sender, MouseEventArgs e)
        {
            if (gcodeBytesList.Count == 0) return;
            LastMouseLocation = new Point(e.X,e.Y); 
            if (e.Button == MouseButtons.None)
            {
                ShowToolTip(e.X, e.Y);
            }else{
            if (ignoreMouseDown) return;
                if (e.Button ==MouseButtons.Left) {
                    row = Math.Max(0,Math.Min(gcodeBytesList.Count-1,topRow+(int)(e.Y/fontHeight)));
                    col = Math.Max(topCol,Math.Min(gcodeBytesList[row].Length,topCol+(int)Math.Round((e.X-linesWidth)/fontWidth)));
                    // Scrolls up when the pointer is within three rows of the top and rows remain
                    // above.
                    if(row<topRow+3 && topRow>0) topRow--;
                    // Scrolls down when the pointer is near the bottom edge and rows remain below.
                    if(row>topRow-4+rowsVisible && topRow+rowsVisible-3 < gcodeBytesList.Count) topRow++;
                    hasSel = true;
                    editor.Invalidate();
                    PositionCursor();
                }
            }
    
        }


        /// <summary>
        /// Requests a view update without the action-type and IsRefreshGcode checks of Changed. A
        /// zebra G-code owner updates at once; any other owner gets a one-tick countdown. A Gcode
        /// action type is taken to mean the owner is a GcodeActionObject, which the cast relies on.
        /// </summary>
        public void ChangedUgently()
        {
            if (ParseMode == PARSE_MODE.OTHER) return;
            if (parentObject.actionType == ActionType.Gcode
                && ((GcodeActionObject)parentObject).isZebra)
            parentObject.UpdateVisualGcode(false);
            else
                changedCounter = 1 ;
        }
        /// <summary>
        /// Called after every edit. Nothing happens without an owner, for DXF, SVG, Gerber, STEP or
        /// STL owners or the default action type, in OTHER parse mode, or when real-time refresh is
        /// off and bForce is false. Otherwise a zebra G-code owner updates at once and any other
        /// owner gets a countdown for timer_Tick.
        /// </summary>
        public void Changed(bool bForce=false)
        {
            if (parentObject == null) return;
           
            if ((
                parentObject.actionType == ActionType.DXFFile ||
                parentObject.actionType == ActionType.SVG ||
                parentObject.actionType == default(ActionType) ||
                parentObject.actionType == ActionType.Gerber  ||
                     parentObject.actionType == ActionType.STEPFIle
                  ) || parentObject.actionType == ActionType.STLFile)
                return;
            if (ParseMode == PARSE_MODE.OTHER) return;
            if (!bForce) if (!IsRefreshGcode) return;

            if (parentObject.actionType == ActionType.Gcode
                && ((GcodeActionObject)parentObject).isZebra)
                parentObject.UpdateVisualGcode(false);
            else
            {
                // Countdown by size: under 1000 rows 1 tick, under 10000 rows 2 ticks, otherwise
                // 4; a 25000-row file waits four ticks.
                if (gcodeBytesList.Count < 1000)
                    changedCounter = 1;
                else if (gcodeBytesList.Count < 10000)
                    changedCounter = 2;
                else
                    changedCounter = 4;
            }
                

        }

        /// <summary>
        /// Attached to the control's own SizeChanged. Places the panel beside the vertical bar and
        /// above the horizontal bar, then refreshes the column scroll range using colsVisible from
        /// the last paint.
        /// </summary>
        private void editor_SizeChanged(object sender, EventArgs e)
        {
            editor.Width = this.Width - scrollRows.Width;

            editor.Height = this.Height - scrollColumns.Height - toolStrip1.Height;
            scrollColumns.Width = editor.Width;
            scrollRows.Height = editor.Height;
            // The horizontal bar is placed below the panel, offset by the toolbar height.
            scrollColumns.Location = new Point(0, editor.Height + toolStrip1.Height);
            scrollRows.Location = new Point(editor.Width, editor.Location.Y);
            scrollColumns.Maximum = Math.Max(0, maxCol - colsVisible + 2);

        }

        /// <summary>
        /// Same result as the Text getter: every row followed by a newline.
        /// </summary>
        public string getContent()
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte[] ln in gcodeBytesList) sb.AppendLine(Encoding.ASCII.GetString(ln));
            return sb.ToString();
        }

        /// <summary>
        /// Goes through the Text setter, so the undo history is cleared and the owner's status is
        /// set.
        /// </summary>
        public void setContent(string text)
        {
            this.Text = text;
        }

        /// <summary>
        /// Releasing a button allows mouse selection again, including after a load made while a
        /// button was held.
        /// </summary>
        private void editor_MouseUp(object sender, MouseEventArgs e)
        {
            ignoreMouseDown = false;
        }

        /// <summary>
        /// Ctrl with the main-keyboard plus and minus keys changes the font size when the key is
        /// released.
        /// </summary>
        private void editor_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Oemplus:
                    {
                        if (e.Control)
                        {
                            fontChange(true);
                        }
                        break;
                    }
                case Keys.OemMinus:
                    {
                        if (e.Control)
                        {
                            fontChange(false);
                        }
                        break;
                    }



            }
        }

        /// <summary>
        /// Marks every key, including arrows and Tab, as an input key so KeyDown receives it
        /// instead of focus navigation.
        /// </summary>
        private void editor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            e.IsInputKey = true;
        }

        /// <summary>
        /// Entering with no button pressed allows clicks again; entering during a drag that began
        /// elsewhere keeps them ignored.
        /// </summary>
        private void editor_MouseEnter(object sender, EventArgs e)
        {
            if (Control.MouseButtons == MouseButtons.None) ignoreMouseDown = false;
        }

        /// <summary>
        /// Leaving blocks mouse input until the pointer returns with the buttons up.
        /// </summary>
        private void editor_MouseLeave(object sender, EventArgs e)
        {
            ignoreMouseDown = true;
        }

      
        /// <summary>
        /// Returns the showToolTips flag.
        /// </summary>
        public bool ShowToolTips()
        {
            if (!showToolTips)
                return false;
            else
                return true;
        }
        
        /// <summary>
        /// Hover help chosen by modifier keys. Shift looks up the word under the pointer in
        /// getDecriptionFromString, Ctrl shows whether the head named on the row is installed, and
        /// no modifier hides the tip. The local row and col hide the cursor fields, so hovering
        /// never moves the cursor.
        /// </summary>
        public void ShowToolTip(float x, float y)
        {

            if (gcodeBytesList.Count == 0) return;
             // Same pixel-to-cell conversion as in editor_MouseDown.
             int row = Math.Max(0, Math.Min(gcodeBytesList.Count - 1, topRow + (int)(y / fontHeight)));
             int col = Math.Max(topCol, Math.Min(gcodeBytesList[row].Length, topCol + (int)Math.Round((x - linesWidth) / fontWidth)));
            
            if ((ModifierKeys & Keys.Shift) != 0)
            {
                // Any exception in the word scan or lookup is caught and ignored, leaving the tip
                // as it was.
                try
                {

                    string word = Encoding.ASCII.GetString(gcodeBytesList[row]);
                    bool beginsWithSpace = false;
                    bool endsWithSpace = false;
                    int index = col;
                    int endOfWord = col;
                    // Grows index to the left and endOfWord to the right of the hovered column
                    // until each reaches a space or the row edge. The text looked up runs from the
                    // row start to endOfWord, so help appears only when the hovered word is the
                    // first on the row: hovering 'G1' in 'G1 X5' looks up 'G1'.
                    while (true)
                    {
                        if (index == 0)
                        { beginsWithSpace = true; }

                        if (index < word.Length && word[index] == ' ') { beginsWithSpace = true; }
                        if (endOfWord == word.Length) { endsWithSpace = true; }

                        else if (word[endOfWord] == ' ') { endsWithSpace = true; }


                        if (beginsWithSpace && endsWithSpace)
                        {

                            break;
                        }


                        if (!beginsWithSpace)
                            index--;
                        if (!endsWithSpace)
                            endOfWord++;

                    }

                    // When the hovered word does not start at column 0, the current tip is hidden
                    // first.
                    if (index != 0)
                    {
                       
                        toolTip.Hide(this);
                    }
                    word = word.Substring(0, endOfWord);
                    word = getDecriptionFromString(word);
                    
                   

                     Console.WriteLine("Show TooTip = " + word);
                     // Shows the tip 10 px right of and 60 px below the pointer, and only when the
                     // text differs from the one already attached to the control.
                     if (word.Length > 0 && toolTip.GetToolTip(this) != word)
                     {


                         toolTip.ShowAlways = true;


                         toolTip.Show(word, this, (int)(x) + 10, (int)y + 60);
                         IsShowToolTip = true;
                     }
                    
                }
                catch { }
            }
            else if ((ModifierKeys & Keys.Control) != 0)
            {
                // Ctrl: the row is parsed, and if it names a head the owner is asked for its
                // status; -1 means not installed, and any other value is shown as a HeadType.
                GCodeShort gs = new GCodeShort(gcodeBytesList[row]);
                if (gs.hasHeadNumber)
                {
                    int devIndex = gs.HeadIndex;
                    int headStatus = parentObject.RequestHeadStatus(gs.HeadIndex);

                    string msg="";
                    if (headStatus == -1)
                    { msg = string.Format("Head {0} is not installed.",devIndex);

                    }else
                    {
                        msg = string.Format("Head {0}({1}) is installed .", devIndex, (HeadType)headStatus);
                    }
                    toolTip.ShowAlways = true;

                    toolTip.Show(msg,this,(int)(x) + 10, (int)y + 60 );
                    IsShowToolTip = true;
                }
            }
            else
            {
                // No modifier: the tip is hidden.
                toolTip.Hide(this);
                IsShowToolTip = false;
            }
        }

        /// <summary>
        /// Maps an exact, case-sensitive token such as 'G1', 'M104' or 'T12' to a help text. Most
        /// texts begin with the token itself. Any string not listed, including a token with
        /// arguments attached, returns an empty string, which ShowToolTip treats as no tip.
        /// </summary>
        public static string getDecriptionFromString(String HoveredWord)
        {
            string tip_String = "";
            switch (HoveredWord)
            {
             #region HASH COMMANDS
                
                #region H Commands

                // H codes: H0 describes the Z home offset, and H1 to H19 each describe the Z
                // offset of the same number.
                case "H0":
                    tip_String = HoveredWord + "  Sets Home position for ZAxis offset\nUse great caution when using this!!";
                    break;
                case "H1":
                    tip_String = HoveredWord + "  Use ZAxis offset 1 as defined by M660 H1 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H2":
                    tip_String = HoveredWord + "  Use ZAxis offset 2 as defined by M660 H2 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H3":
                    tip_String = HoveredWord + "  Use ZAxis offset 3 as defined by M660 H3 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H4":
                    tip_String = HoveredWord + "  Use ZAxis offset 4 as defined by M660 H4 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H5":
                    tip_String = HoveredWord + "  Use ZAxis offset 5 as defined by M660 H5 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H6":
                    tip_String = HoveredWord + "  Use ZAxis offset 6 as defined by M660 H6 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H7":
                    tip_String = HoveredWord + "  Use ZAxis offset 7 as defined by M660 H7 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H8":
                    tip_String = HoveredWord + "  Use ZAxis offset 8 as defined by M660 H8 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H9":
                    tip_String = HoveredWord + "  Use ZAxis offset 9 as defined by M660 H9 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H10":
                    tip_String = HoveredWord + "  Use ZAxis offset 10 as defined by M660 H10 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H11":
                    tip_String = HoveredWord + "  Use ZAxis offset 11 as defined by M660 H11 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H12":
                    tip_String = HoveredWord + "  Use ZAxis offset 12 as defined by M660 H12 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H13":
                    tip_String = HoveredWord + "  Use ZAxis offset 13 as defined by M660 H13 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H14":
                    tip_String = HoveredWord + "  Use ZAxis offset 14 as defined by M660 H14 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H15":
                    tip_String = HoveredWord + "  Use ZAxis offset 15 as defined by M660 H15 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H16":
                    tip_String = HoveredWord + "  Use ZAxis offset 16 as defined by M660 H16 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H17":
                    tip_String = HoveredWord + "  Use ZAxis offset 17 as defined by M660 H17 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H18":
                    tip_String = HoveredWord + "  Use ZAxis offset 18 as defined by M660 H18 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                case "H19":
                    tip_String = HoveredWord + "  Use ZAxis offset 19 as defined by M660 H19 Zxx.xxx Code\n will be added to actual Z move requested\nSo tip of tool will be at the actual Z height requested";
                    break;
                
        #endregion
                
                #region T Commands

                // T codes select heads and tools; T5 to T8 reuse the T0 text.
                case "T0":
                    tip_String = HoveredWord + "  Sets the first head on the left side of yoke as current default head";
                    break;

                case "T1":
                    tip_String = HoveredWord + "  Sets the second head from left side of yoke as current default head";
                    break;

                case "T2":
                    tip_String = HoveredWord + "  Sets the third head from left side of yoke as current default head";
                    break;

                case "T3":
                    tip_String = HoveredWord + "  Sets the fourth head from left side of yoke as current default head";
                    break;

                case "T4":
                    tip_String = HoveredWord + "  Sets the fifth head from left side of yoke as current default head";
                    break;

                case "T5":
                    tip_String = HoveredWord + "  Sets the first head on the left side of yoke as current default head";
                    break;

                case "T6":
                    tip_String = HoveredWord + "  Sets the first head on the left side of yoke as current default head";
                    break;

                case "T7":
                    tip_String = HoveredWord + "  Sets the first head on the left side of yoke as current default head";
                    break;

                case "T8":
                    tip_String = HoveredWord + "  Sets the first head on the left side of yoke as current default head";
                    break;
                // T10 to T16 select heads on the first yoke.
                case "T10":
                    tip_String = HoveredWord + "  Selects ALL HEADS on YOKE 1 as current default head";
                    break;
                case "T11":
                    tip_String = HoveredWord + "  Selects HEAD 1 (from left side) on YOKE 1 as current default head";
                    break;
                case "T12":
                    tip_String = HoveredWord + "  Selects HEAD 2 (from left side) on YOKE 1 as current default head";
                    break;
                case "T13":
                    tip_String = HoveredWord + "  Selects HEAD 3 (from left side) on YOKE 1 as current default head";
                    break;
                case "T14":
                    tip_String = HoveredWord + "  Selects HEAD 4 (from left side) on YOKE 1 as current default head";
                    break;
                case "T15":
                    tip_String = HoveredWord + "  Selects HEAD 5 (from left side) on YOKE 1 as current default head";
                    break;
                case "T16":
                    tip_String = HoveredWord + "  Selects HEAD 6 (from left side) on YOKE 1 as current default head";
                    break;

                case "T91":
                    tip_String = HoveredWord + "  Selects HOTBED Controller as cutarget for this command";
                    break;
                case "T26":
                    tip_String = HoveredWord + "  Selects 3phase Spindle tool as Default head";
                    break;


                case "T41":
                    tip_String = HoveredWord + "  Selects CO2 Laser as Default head";
                    break;


        #endregion
                
                #region G Commands

            // G codes: rapid and feed moves, arcs, dwell, units, homing, probing, fixture offsets
            // and canned cycles.
            case "G0":
                    tip_String = HoveredWord + "  Move Rapid to XYZ location";


                    break;
                case "G1":
                    tip_String = HoveredWord + "  at controlled feed rate  Farg\nIf no Farg is declared it will use the Last Farg for default";
                    break;
                // G2 and G3 rows are also checked by ValidateG2G3Code when clicked.
                case "G2":
                    tip_String = HoveredWord + "  Arc move CW  arc center is defined as I and J, XY designated final position at end of move\nIf Z is defined and it will be the final target z\nIf S is defined it will be the number of line segments that make up the arc\nIf P is defined it will specify the pitch of the circular interpolation for cutting threads";
                    break;
                case "G3":
                    tip_String = HoveredWord + "  Arc move CCW  arc center is defined as I and J, XY designated final position at end of move\nIf Z is defined and it will be the final target z\nIf S is defined it will be the number of line segments that make up the arc\nIf P is defined it will specify the pitch of the circular interpolation for cutting threads";
                    break;
                case "G4":
                    tip_String = HoveredWord + "  Programmable wait, Sarg is in seconds, Parg if in Milliseconds";
                    break;
                case "G8":
                    tip_String = HoveredWord + "  UNLOCK Motors, they will lock automatically on any move after this";
                    break;
                // G8, G10 and G11 share one text.
                case "G10":
                    tip_String = HoveredWord + "  UNLOCK Motors, they will lock automatically on any move after this";
                    break;
                case "G11":
                    tip_String = HoveredWord + "  UNLOCK Motors, they will lock automatically on any move after this";
                    break;
                case "G12":
                    tip_String = HoveredWord + "  CIRCULAR BORE CW, I=initial diameter for rough cut\n J is Final Diameter of bore\nDis the tool diameter used to calculate the offset path\n Warg will make a continous spiral from IDiameter to Jdiameter(minus tool radius) then make one final pass at full desired diameter\n";
                    break;
                case "G13":
                    tip_String = HoveredWord + "  CIRCULAR BORE CCW, I=initial diameter for rough cut\n J is Final Diameter of bore\nDis the tool diameter used to calculate the offset path";
                    break;
                case "G20":
                    tip_String = HoveredWord + "  Set units to Inches";
                    break;
                case "G21":
                    tip_String = HoveredWord + "  Set units to Millimeters";
                    break;
                case "G28":
                    tip_String = HoveredWord + "  home axis, responds to individual axis if args are passed\n X0Y0 homes only x and y not Z";
                    break;
                case "G29":
                    tip_String = HoveredWord + " special exercise move";
                    break;
                // The G38 text lists the probe pin numbers and probe types the command accepts.
                case "G38":
                    tip_String = HoveredWord + " G38 H1 D1 I1 P0 Z-8 T12 F50;Normally open Sensor Pin A3 on Head\n G38 H1 D1 I0 P0 Z-8 T12 F50;Normally closed Sensor Pin A3 on Head\nG38[X,Y,Z,A,B,C < relativeDist >] < P probe#  <T probeHead>> \n[F feedrate] <D probeType> [I initState] [H toolIndex]\nif X,Y,Z,A,B,C are present, then relative, coordinated move of those axes\nif argF, the temporary feedrate change for this move only (note, rate must be\nnoRamp rate for each axis.  noRamp rate used if argF not spec'd\nargP selects which pins to look at for the probe:\n0 : No direct connect probe; canbus based probe one  *** must specify probeHead via T arg\n1 : Limit1 pin on X axis connector or W_RTD1 (sys30)\n2 : Limit2 pin on X axis connector or W_RTD2 (sys30)\n3 : Fault  pin on X axis connector\n4 : Home   pin on X axis connector\n 5 : unused\n6,7,8,9 : Limit1,Limit2,Fault,Home pin on Y axis connector\n10 : unused\n11,12,13,14 : Limit1,Limit2,Fault,Home pin on Z axis connector\n15 : unused\n16,17,18,19 : Limit1,Limit2,Fault,Home pin on A axis connector\n20 : unused\n 21,22,23,24 : Limit1,Limit2,Fault,Home pin on B axis connector\n25 : unused\n26,27,28,29 : Limit1,Limit2,Fault,Home pin on C axis connector\nARG_D  (same as M630)\n0 = PROBE_TYPE_NONE\n1 = PROBE_TYPE_CONTACT\n2 = PROBE_TYPE_BLTOUCH\n3 = PROBE_TYPE_HC_SR04\n4 = PROBE_TYPE_IGAGING\nARG_I - initial state of contact probe";
                    break;
                case "G53":
                    tip_String = HoveredWord + "  set fixture offsets OFF";
                    break;
                // G54 to G59 share one text.
                case "G54":
                    tip_String = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G55":
                    tip_String = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G56":
                    tip_String = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G57":
                    tip_String = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G58":
                    tip_String = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G59":
                    tip_String = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G70":
                    tip_String = HoveredWord + "  Bolt Hole Circle";
                    break;
                case "G71":
                    tip_String = HoveredWord + "  Bolt Hole Arc";
                    break;
                case "G73":
                    tip_String = HoveredWord + "  High-Speed Peck Drilling Canned Cycle";
                    break;
                case "G74":
                    tip_String = HoveredWord + "  Reverse Tap Canned Cycle";
                    break;
                case "G76":
                    tip_String = HoveredWord + "  Fine Boring Canned Cycle";
                    break;
                case "G77":
                    tip_String = HoveredWord + "  Back Bore Canned Cycle";
                    break;
                case "G80":
                    tip_String = HoveredWord + "  Canned Cycle Cancel";
                    break;
                case "G81":
                    tip_String = HoveredWord + "  Drill Canned Cycle";
                    break;
                case "G82":
                    tip_String = HoveredWord + "  Spot Drill Canned Cycle";
                    break;
                // G83 and G84 texts are multi-line and include worked examples for the operator.
                case "G83":
                    tip_String = HoveredWord + "  Normal Peck Drilling Canned Cycle\n"+
    "G83 I2 Z - 5.0 P - 2 F300; example line of code for drilling operation\n" +
    "Tool length is set to Z axis position at TOP of part, so drilling DOWN into part is NEGATIVE Z VALUE\n" +
    "I2 initial plane is 2mm above top surface of part, clearance above part for safe travels\n" +
    "Z - 5.0   Drill 5mm deep BELOW the surface of the part\n" +
    "P - 2     Drill 2mm deep, then raise up the head for chip relief, then repeat the drill cycle, -2mm deeper\n" +
    "Q2        chip relief set to 2mm reverse before plunging drill again, if not set, it retracts all the way to the I plane for chip relief\n" +
    "F300      Drill 300mm per minute feedrate\n";
                    break;
                case "G84":
                    tip_String = HoveredWord + "  Tapping Canned Cycle\n"+
            "I=Initial Z clearance Z=final depth\n"+
            "F=Feedrate in mm/min\n"+
            "W=selnoid blow/wash time at end of peck in ms\n"+
            "S=which switch to active wash blow\n"+
            "S1=Spindle Coolant\n"+
            "S2=Flood Coolant\n"+
            "S3=Arm Light\n"+
            "S4=Response Switch LED\n"+
            "S5=Chamber Fan\n"+
            "S6=Laser Xhair\n"+
            "S7=Vacuum\n" +
            "S8=Air Assist\n" +
            "S9=Ultimus\n" +
            "P=Peck depth increment\n"+
            "Q=Retract amount after peck for chip ejection\n"+
            "ABC=1 to select tapping axis\n"+
            "set thread pitch in settings\n"+
            "you will need to set the Rotary axis Pulses per Unit\n"+
            "to set the PITCH of the thread. assuming 1000pulse per revolution:\n"+
            "M92 A2500    ;M2x.4\n"+
            "M92 A2222.22 ;M2.5x.45\n"+
            "M92 A2000    ;M3x.5\n"+
            "M92 A1428.57 ;M4x.7\n"+
            "M92 A1250    ;M5x.8\n"+
            "M92 A1000    ;M6x1 \n";
                    break;
                case "G85":
                    tip_String = HoveredWord + "  Boring Canned Cycle";
                    break;
                case "G90":
                    tip_String = HoveredWord + "  absolute coordintates";
                    break;
                case "G91":
                    tip_String = HoveredWord + "  Relative moves";
                    break;
                case "G92":
                    tip_String = HoveredWord + "  Sets G92 offsets, NEVER set Z offset with this";
                    break;
                case "G93":
                    tip_String = HoveredWord + "  Clear G92 offsets";
                    break;
                case "G101":
                    tip_String = HoveredWord + "  raster move (laser)";
                    break;
                #endregion
                
                #region Miscellaneous (M)
                
                #region Alphabetical
                // M codes, in mostly ascending order. The M0 text lists the keyword actions that
                // may follow the semicolon.
                case "M0":
                    tip_String = HoveredWord + "Programmable Stop, will pause the program until either job is killed or the PLAY button is pressed\nThe text AFTER the SEMICOLON  <;>  can be used to message the operator \nM0;SAY change tool and press start\nwill speak the words <change tool and press start>\n\nM0;PICTURE c:\\documents\\pictureOfCutter.jpg\nWill display the picture located in file c:\\documents\\pictureOfCutter.jpg\n\nM0;VIDEO c:\\documents\\videoOfloadingPart.mp3\nWill play the Video located in file c:\\documents\\pictureOfCutter\n\nM0;SEND paused for remote processingWill send <paused for remote processing> to the AUX COM PORT if it is open\n\nM0;SHELL FireFox.exe\nWill ask the windows operating system to start FireFox.exe\n\nThere can be more than one command after the M0, for instance \nM0;Say Hello;PICTURE c:\\documents\\pictureOfCutter.jpg;SEND Job Paused\nwill pause and say hello and show the picture and send a message to the AUX com port if open";
                    break;
                case "M1":
                    tip_String = HoveredWord + " Sleep";
                    break;
                case "M3":
                    tip_String = HoveredWord + " Spindle On, Clockwise (CNC specific)";
                    break;
                case "M4":
                    tip_String = HoveredWord + " Spindle On, Counter-Clockwise (CNC specific)";
                    break;
                case "M5":
                    tip_String = HoveredWord + " Spindle Off (CNC specific)";
                    break;
                case "M6":
                    tip_String = HoveredWord + " Tool Change();";
                    break;
                case "M7:":
                    tip_String = HoveredWord + " Mist Coolant On (CNC specific)";
                    break;
                case "M8":
                    tip_String = HoveredWord + " Flood Coolant On (CNC specific)";
                    break;
                case "M9":
                    tip_String = HoveredWord + " Coolant Off (CNC specific)";
                    break;
                case "M10":
                    tip_String = HoveredWord + " Vacuum On (CNC specific)";
                    break;
                case "M11":
                    tip_String = HoveredWord + " Vacuum Off (CNC specific)";
                    break;
                case "M17":
                    tip_String = HoveredWord + " enable the holding torque on stepping motors";
                    break;
                case "M18":
                    tip_String = HoveredWord + " releases the holding torque on stepping motors";
                    break;
                case "M30":
                    tip_String = HoveredWord + " notify end of program";
                    break;

                case "M40":
                    tip_String = HoveredWord + " Eject Part";
                    break;
                case "M41":
                    tip_String = HoveredWord + " set spindle to LOW speed range";
                    break;
                case "M42":
                    tip_String = HoveredWord + " set spindle to HIGH speed range";
                    break;
                case "M43":
                    tip_String = HoveredWord + " Stand by on material exhausted";
                    break;
                case "M44":
                    tip_String = HoveredWord + " Spindle Coolant On";
                    break;
                case "M45":
                    tip_String = HoveredWord + " Spindle Coolant Off";
                    break;
                case "M69":
                    tip_String = HoveredWord + " used for high speed com test";
                    break;
                case "M80":
                    tip_String = HoveredWord + " ATX Power On";
                    break;
                case "M81":
                    tip_String = HoveredWord + " ATX Power Off";
                    break;
                case "M82":
                    tip_String = HoveredWord + " set extruder to absolute mode";
                    break;
                case "M83":
                    tip_String = HoveredWord + " set extruder to relative mode";
                    break;
                case "M84":
                    tip_String = HoveredWord + " releases the holding torque on stepping motors";
                    break;
                case "M91":
                    tip_String = HoveredWord + " Set axis_MaxTravel in mm";
                    break;
                case "M92":
                    tip_String = HoveredWord + " Set axis_steps_per_unit";
                    break;
                case "M93":
                    tip_String = HoveredWord + " Set home sensor polarity";
                    break;
                case "M94":
                    tip_String = HoveredWord + " Set Motor direction polarity";
                    break;
                case "M95":
                    tip_String = HoveredWord + " sets stall sensor polarity (uses X, Y, Z, A, B, C)";
                    break;
                case "M96":
                    tip_String = HoveredWord + " sets the enable bit polarity (uses X, Y, Z, A, B, C)";
                    break;
                case "M97":
                    tip_String = HoveredWord + " sets the step bit polarity (uses X, Y, Z, A, B, C)";
                    break;
                case "M98":
                    tip_String = HoveredWord + " sets limit1 sensor polarity (uses X, Y, Z, A, B, C)";
                    break;
                case "M99":
                    tip_String = HoveredWord + " sets limit2 sensor polarity (uses X, Y, Z, A, B, C)";
                    break;
                case "M101":
                    tip_String = HoveredWord + " turn on extuder, set rate and cont extrude";
                    break;
                case "M102":
                    tip_String = HoveredWord + " turn on extuder, set rate and cont reverse extrude";
                    break;
                case "M103":
                    tip_String = HoveredWord + " turn extruder off";
                    break;
                case "M104":
                    tip_String = HoveredWord + " Set Head temperature to Sarg (deg C)";
                    break;
                case "M105":
                    tip_String = HoveredWord + " get Head temperature\n Targ is head address";
                    break;
                case "M106":
                    tip_String = HoveredWord + " Set Head Fan Speed to Sarg (0-100%)\n"+
"Also used to assign a output\n"+
"ASuch as Clinch or Leds to be ON\n" +
"When ever head is dispensing material\n" +
"Due to a Gcode move with Valid E argument\n";
                    break;
                case "M107":
                    tip_String = HoveredWord + " Turn Fan off\nTarg is head address";
                    break;
                case "M109":
                    tip_String = HoveredWord + " Set Head temperature to Sarg \nWait for head to get to temperature";
                    break;
                case "M115":
                    tip_String = HoveredWord + " READ Motion Controller firmware revision level we are using";
                    break;
                case "M140":
                    tip_String = HoveredWord + " Set bed temperature";
                    break;
                case "M141":
                    tip_String = HoveredWord + " set chamber temperature (uses S)";
                    break;
                case "M142":
                    tip_String = HoveredWord + " set the holding pressure on build platform, ie vacuum hold down";
                    break;
                case "M143":
                    tip_String = HoveredWord + " Maximum hot-end temperature";
                    break;
                case "M160":
                    tip_String = HoveredWord + " Number of mixed materials";
                    break;
                case "M190":
                    tip_String = HoveredWord + " wait for hotbed to reach temp (uses S)";
                    break;
                case "M191":
                    tip_String = HoveredWord + " wait for chamber to reach temp (uses S)";
                    break;
                case "M200":
                    tip_String = HoveredWord + " Set filament diameter or volume";
                    break;
                case "M201":
                    tip_String = HoveredWord + " Set max printing acceleration";
                    break;
                case "M202":
                    tip_String = HoveredWord + " Set max travel acceleration";
                    break;
                case "M203":
                    tip_String = HoveredWord + " Sets the Maximum G0/Rapid velocity UNIT/MIN (and Homing/Accel ramp)";
                    break;
                case "M204":
                    tip_String = HoveredWord + " set no ramp speed, no acceleration below this point";
                    break;
                case "M205":
                    tip_String = HoveredWord + " set home speed";
                    break;
                case "M206":
                    tip_String = HoveredWord + " Sets the homing routine hysteresis location (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M207":
                    tip_String = HoveredWord + " calibrate z axis by detecting z max length";
                    break;
                case "M208":
                    tip_String = HoveredWord + " Sets the acceleration constant (uses X, Y, Z, A, B, C)";
                    break;
                case "M209":
                    tip_String = HoveredWord + " Sets the minimum axis speed (UNITS/MIN) (uses X, Y, Z, A, B, C)";
                    break;
                case "M210":
                    tip_String = HoveredWord + " Sets the maximum axis speed (UNITS/MIN) (uses X, Y, Z, A, B, C)";
                    break;
                case "M211":
                    tip_String = HoveredWord + " Sets the machine minimum pulse rate limit (uses S)";
                    break;
                case "M212":
                    tip_String = HoveredWord + " Sets the machine maximum pulse rate limit (uses S)";
                    break;
                case "M213":
                    tip_String = HoveredWord + " sets the per motor/axis installation status (uses X,Y,Z,A,B,C)";
                    break;
                case "M214":
                    tip_String = HoveredWord + " sets the per motor/axis type (linear/rotary) (uses X,Y,Z,A,B,C)";
                    break;
                case "M215":
                    tip_String = HoveredWord + " Sets the homing routine start location (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M216":
                    tip_String = HoveredWord + " Sets the homing routine end location (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M217":
                    tip_String = HoveredWord + " sets the max deceleration rate (for abort) (mm/sec/sec)  (uses X, Y, Z, A, B, C)";
                    break;
                case "M218":
                    tip_String = HoveredWord + " set the fixture offsets  (uses O, X, Y, Z, A, B, C)";
                    break;
                case "M219":
                    tip_String = HoveredWord + " set the draft mode error tolerance (uses S)";
                    break;
                case "M220":
                    tip_String = HoveredWord + " set speed factor override percentage -- DEAD";
                    break;
                case "M221":
                    tip_String = HoveredWord + " execute immediate the change in fudge factor. AddCommandToQue(SINGLE_STEP);   return;//set extrude factor override percentage";
                    break;
                case "M222":
                    tip_String = HoveredWord + " set the centripetal accelleration radius (uses S)";
                    break;
                case "M223":
                    tip_String = HoveredWord + " Sets the re-homing speed (UNITS/MIN) (uses X, Y, Z, A, B, C)";
                    break;
                case "M226":
                    tip_String = HoveredWord + " Gcode Initiated Pause -- SHELL";
                    break;
                case "M227":
                    tip_String = HoveredWord + " enable auto extruder unprime and prime (uses S)";
                    break;
                case "M228":
                    tip_String = HoveredWord + " Disable Automatic Reverse and Prime";
                    break;
                case "M229":
                    tip_String = HoveredWord + " extrusion control (uses E, P, S)";
                    break;
                case "M230":
                    tip_String = HoveredWord + " Disable / Enable Wait for Temperature Change";
                    break;
                case "M231":
                    tip_String = HoveredWord + " set motion feedrate override percentage (uses S)";
                    break;
                case "M232":
                    tip_String = HoveredWord + " set motion override percentage (uses S)";
                    break;
                case "M233":
                    tip_String = HoveredWord + " set homing pop-off distance (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M234":
                    tip_String = HoveredWord + " set motor position (absolute) (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M235":
                    tip_String = HoveredWord + " set rotary axis plane and offset (uses S, P, A, Y, Z)";
                    break;
                case "M236":
                    tip_String = HoveredWord + " write device type and revision to flash (option bytes) (uses T, S, I, P)";
                    break;
                // M600 to M612 describe the HSS outputs, one per number.
                case "M600":
                    tip_String = HoveredWord + " disable all HSS outputs";
                    break;
                case "M601":
                    tip_String = HoveredWord + " enable HSS out1";
                    break;
                case "M602":
                    tip_String = HoveredWord + " enable HSS out2";
                    break;
                case "M603":
                    tip_String = HoveredWord + " enable HSS out3";
                    break;
                case "M604":
                    tip_String = HoveredWord + " enable HSS out4";
                    break;
                case "M605":
                    tip_String = HoveredWord + " enable HSS out5";
                    break;
                case "M606":
                    tip_String = HoveredWord + " enable HSS out6";
                    break;
                case "M607":
                    tip_String = HoveredWord + " enable HSS out7";
                    break;
                case "M608":
                    tip_String = HoveredWord + " enable HSS out8";
                    break;
                case "M609":
                    tip_String = HoveredWord + " enable HSS out9";
                    break;
                case "M610":
                    tip_String = HoveredWord + " enable HSS out10";
                    break;
                case "M611":
                    tip_String = HoveredWord + " enable HSS out11";
                    break;
                case "M612":
                    tip_String = HoveredWord + " enable HSS out12";
                    break;
                case "M620":
                    tip_String = HoveredWord + " M620  Enable Laser on head address Targ";
                    break;
               
                case "M621":
                    tip_String = HoveredWord + " M621  Set Laser power to Parg  0-100%";
                    break;
                case "M622":
                    tip_String = HoveredWord + " Laser raster mode control (uses O, S, D, P, I)";
                    break;
                case "M623":
                    tip_String = HoveredWord + " Laser pulse (one-shot) mode control (uses P, D)";
                    break;
                case "M660":
                    tip_String = HoveredWord + " set tool length and diameter";
                    break;
                case "M670":
                    tip_String = HoveredWord + " turn on DD light with Duty Sarg";
                    break;
                case "M671":
                    tip_String = HoveredWord + " turn on hotbed danger backlight with duty  Sarg";
                    break;
                case "M672":
                    tip_String = HoveredWord + " attaches the DDlight to one of the sensor status";
                    break;
                case "M673":
                    tip_String = HoveredWord + " ContinueToNextStep(); return;//turns light on with code syncronized the gcode execution.";
                    break;
                case "M674":
                    tip_String = HoveredWord + " sets it in TURBO MODE";
                    break;
                case "M675":
                    tip_String = HoveredWord + " sets the response light hss pwm";
                    break;
                case "M680":
                    tip_String = HoveredWord + " sets the z axis home offsets only use if you are sure.";
                    break;
                case "M681":
                    tip_String = HoveredWord + " sets the z axis home offsets only use if you are sure.";
                    break;
                case "M682":
                    tip_String = HoveredWord + " Calibrate Z axis sensor locations";
                    break;
                case "M683":
                    tip_String = HoveredWord + " set the headroom for the normal serial rx buffer (uses S)";
                    break;
                case "M701":
                    tip_String = HoveredWord + " set auto status update rate and page selection (uses S, P, E)";
                    break;
                case "M702":
                    tip_String = HoveredWord + " turn fan on based on temperature (ie, motor cooling) (uses S, P)";
                    break;
                case "M703":
                    tip_String = HoveredWord + " Clones a head to another head (M703 T15 S12)\n Tells Head 15 to listen to all commands to Head 12\n and to turn on material flow, or clinch valve/LED\n When the head 12 is dispensing material\n Due to a GCode move with a E argument\n";
                    break;
                case "M704":
                    tip_String = HoveredWord + " remove device to Group (uses S, P)";
                    break;
                case "M705":
                    tip_String = HoveredWord + " reset HH (uses P)";
                    break;
                case "M706":
                    tip_String = HoveredWord + " sync HH (uses P)";
                    break;
                case "M707":
                    tip_String = HoveredWord + " STOP HH (uses P)";
                    break;
                case "M708":
                    tip_String = HoveredWord + " pause HH (uses P)";
                    break;
                case "M709":
                    tip_String = HoveredWord + " resume device (from pause or stop) (uses T)";
                    break;
                case "M710":
                    tip_String = HoveredWord + " enable/disable RTD1 (uses S, P)";
                    break;
                case "M711":
                    tip_String = HoveredWord + " enable/disable RTD2 (uses S, P)";
                    break;
                case "M712":
                    tip_String = HoveredWord + " enable/disable RTD3 (uses S, P)";
                    break;
                case "M713":
                    tip_String = HoveredWord + " set default P value for missing argP";
                    break;
                case "M714":
                    tip_String = HoveredWord + " update devicePosition alias table";
                    break;
                case "M715":
                    tip_String = HoveredWord + " set LED display selection";
                    break;
                case "M716":
                    tip_String = HoveredWord + " register HH (uses P)";
                    break;
                case "M717":
                    tip_String = HoveredWord + " force send of outgoing mail";
                    break;
                case "M718":
                    tip_String = HoveredWord + " set auto status update rate and page selection for Hotbed (uses S, E)";
                    break;
                case "M719":
                    tip_String = HoveredWord + " set Motion Controller status reporting rate in 100ms increments\n" +
                    "Example:\n" +
                    "M719 S1;report 10 times a second";
                    break;
                case "M720":
                    tip_String = HoveredWord + " direct MAIN extrusion control (uses P, F, E, S)";
                    break;
                case "M721":
                    tip_String = HoveredWord + " direct UNPRIME extrusion control (uses P, F, E, S)";
                    break;
                case "M722":
                    tip_String = HoveredWord + " direct PRIME extrusion control (uses P, F, E, S)";
                    break;
                case "M723":
                    tip_String = HoveredWord + " MANUAL extrusion control (uses P, F, E, S)";
                    break;
                case "M724":
                    tip_String = HoveredWord + " direct DWELL (no stepping) extrusion control (uses P, F, E, S)";
                    break;
                case "M725":
                    tip_String = HoveredWord + " set the Tobin Factors for controlling the heater switch (uses T, P, E, S)";
                    break;
                case "M726":
                    tip_String = HoveredWord + " set the Tobin Factors for controlling the fan switch (uses T, P, E, S)";
                    break;
                case "M727":
                    tip_String = HoveredWord + " set LED override values and mask (uses T, S, P)";
                    break;
                case "M728":
                    tip_String = HoveredWord + " set motor current boost control (uses T, S)";
                    break;
                case "M729":
                    tip_String = HoveredWord + " set motor microsteps control (uses T, S)";
                    break;
                case "M730":
                    tip_String = HoveredWord + " set not to exceed temp for motor (uses T, S)";
                    break;
                case "M731":
                    tip_String = HoveredWord + " set not to exceed temp for heater (uses T, S)";
                    break;
                case "M732":
                    tip_String = HoveredWord + " set maximum step rate for motor (microsteps/sec) (uses T, F)";
                    break;
                case "M733":
                    tip_String = HoveredWord + " set maximum allowable RTD temperature delta (uses T, S)";
                    break;
                case "M734":
                    tip_String = HoveredWord + " set HH error reporting rate for redundant error codes (uses T, F)";
                    break;
                case "M735":
                    tip_String = HoveredWord + " fill the incoming page data buffer with S (uses S)";
                    break;
                case "M736":
                    tip_String = HoveredWord + " fill the outgoing page data buffer with S (uses S)";
                    break;
                case "M737":
                    tip_String = HoveredWord + " erase flash page in selected (physical) device (uses T, I, P)";
                    break;
                case "M738":
                    tip_String = HoveredWord + " transfer data page from (physical) device to incoming buffer (uses T, I, P, S)";
                    break;
                case "M739":
                    tip_String = HoveredWord + " transfer data page from incoming to outgoing buffer";
                    break;
                case "M740":
                    tip_String = HoveredWord + " transfer data page from outgoing buffer to (physical) device (uses T, I, P, S)";
                    break;
                case "M741":
                    tip_String = HoveredWord + " transfer incoming page related data from the device to the to host (uses S)";
                    break;
                case "M742":
                    tip_String = HoveredWord + " transfer data page in ASCII text from host to outgoing buffer (uses S, P, comment) <-- can't go in queue because of needing comment";
                    break;
                case "M743":
                    tip_String = HoveredWord + " transfer generally (read only) device info from inbox to host (uses T, S)";
                    break;
                case "M744":
                    tip_String = HoveredWord + " transfer alias list from device to inbox (uses T)";
                    break;
                case "M745":
                    tip_String = HoveredWord + " force HH to invert polarity of direction pin (uses P)";
                    break;
                case "M746":
                    tip_String = HoveredWord + " start the bootloader for the selected physical device (uses T)";
                    break;
                case "M747":
                    tip_String = HoveredWord + " prepare device for download (uses P)";
                    break;
                case "M748":
                    tip_String = HoveredWord + " process next line of intel hex format bootloader data (uses P, comment) <-- can't go in queue because of needing comment";
                    break;
                case "M749":
                    tip_String = HoveredWord + " exit the device bootloader";
                    break;
                case "M750":
                    tip_String = HoveredWord + " unlock flash for erase/write access for the selected physical device (uses T)";
                    break;
                case "M751":
                    tip_String = HoveredWord + " lock flash to prevent erase/write access for the selected physical device (uses T)";
                    break;
                case "M752":
                    tip_String = HoveredWord + " write hardware type to flash (option bytes) using device bootloader (uses S)";
                    break;
                case "M753":
                    tip_String = HoveredWord + " write hardware revision to flash (option bytes) using device bootloader (uses  S)";
                    break;
                case "M754":
                    tip_String = HoveredWord + " write hardware key to flash (option bytes) using device bootloader (uses S)";
                    break;
                case "M755":
                    tip_String = HoveredWord + " set extruder heater pwm (uses T, S)";
                    break;
                case "M756":
                    tip_String = HoveredWord + " set layer height (mm) (uses S)";
                    break;
                case "M757":
                    tip_String = HoveredWord + " set layer/path weight (mm) (uses S)";
                    break;
                case "M758":
                    tip_String = HoveredWord + " set extrusion step to volume conversion (steps per nL) (uses T, S)";
                    break;
                case "M759":
                    tip_String = HoveredWord + " enable temperature calibration (uses T, S)";
                    break;
                case "M760":
                    tip_String = HoveredWord + " disable temperature calibration";
                    break;
                case "M761":
                    tip_String = HoveredWord + " transfer system info in ASCII text from main board to host (uses S, P)";
                    break;
                case "M762":
                    tip_String = HoveredWord + " transfer system info in ASCII text from host to main board (uses S, P, comment)";
                    break;
                case "M763":
                    tip_String = HoveredWord + " clear error on selected device(s) (uses T)";
                    break;
                case "M766":
                    tip_String = HoveredWord + " start the system bootloader process";
                    break;
                case "M767":
                    tip_String = HoveredWord + " prepare system  for download (uses P)";
                    break;
                case "M768":
                    tip_String = HoveredWord + " process next line of intel hex format of system bootloader data (uses P, comment) <-- can't go in queue because of needing comment";
                    break;
                case "M769":
                    tip_String = HoveredWord + " exit the system bootloader";
                    break;
                case "M770":
                    tip_String = HoveredWord + " leave system bootloader and jump to application main()";
                    break;
                case "M771":
                    tip_String = HoveredWord + " load laser image data controls (scale, offset, max)";
                    break;
                case "M772":
                    tip_String = HoveredWord + " reset metrics for new job";
                    break;
                case "M773":
                    tip_String = HoveredWord + " send motion metrics to host";
                    break;
                case "M774":
                    tip_String = HoveredWord + " send queue metrics to host";
                    break;
                case "M775":
                    tip_String = HoveredWord + " send current status/queue values to host";
                    break;
                case "M776":
                    tip_String = HoveredWord + " send cmd/motionQ usage histograms to host";
                    break;
                case "M777":
                    tip_String = HoveredWord + " send and/or erase the crash log (uses S, E, D)";
                    break;
                case "M778":
                    tip_String = HoveredWord + " enable slice time measurement (uses I, S)";
                    break;
                case "M779":
                    tip_String = HoveredWord + " dump slice time measurements";
                    break;
                case "M780":
                    tip_String = HoveredWord + " enable/disable auto XYZABC position reporting";
                    break;
                case "M781":
                    tip_String = HoveredWord + " write hardware type to flash (option bytes) (uses T, D, O, P)";
                    break;
                case "M782":
                    tip_String = HoveredWord + " enable/disable 'print air' feature (uses S)";
                    break;

                case "M790":
                    tip_String = HoveredWord + " notify when layer is 4";
                    break;
                case "M791":
                    tip_String = HoveredWord + " take a picture, add to que so it can fire at the right time";
                    break;
                // The M792 text describes the keyword actions with examples, in the same form as
                // M0.
                case "M792":
                    tip_String = HoveredWord + " Executes an ACTION based on a KEY WORD immediately after the semicolon,\n"+
                        " SAY PIC VID SEND BEEP SHELL, are the Keywords\n\n" + 
                        " M792 ;SAY Turn on pump now\n the computer will speak the words     Turn on pump now\n\n" +
                        " M792 ;PIC C:\\testPicture.png\n will show the picture from the file C:\\testPicture.png\n\n" +
                        " M792 ;VID C:\\TestMovie.MP4\n Will prepare to play the video from C:\\TestMovie.MP4\n\n" +
                        " M792 ;SEND mission acomplished\n will send the test  mission acomplished  to the Auxillary port if it is connected\n\n"+
                        " M792 ;BEEP\n will play the beep sound on the computer\n\n"+
                        " M792 ;SHELL launchMissle.exe\n will try to start the program    launchMissle.exe\n\n"+
                        " There can be more than one command after the M792, for instance \n" +
                        " M792;Say Hello;PICTURE c:\\documents\\pictureOfCutter.jpg;SEND Job Paused\n will say hello and show the picture and send a message to the AUX com port if open";
                    break;
                case "M793":
                    tip_String = HoveredWord + " Not Implemented";
                    break;
                case "M794":
                    tip_String = HoveredWord + " Not Implemented";
                    break;
                case "M795":
                    tip_String = HoveredWord + " sets jogvalueValueInUnits (uses S)";
                    break;

                case "M796":
                    tip_String = HoveredWord + " DEBUG: kill return OK's bakc to repetier for testing flow control";
                    break;
                case "M797":
                    tip_String = HoveredWord + " enable/disable debug reporting strings ' > GB: ' (uses S)";
                    break;
                case "M798":
                    tip_String = HoveredWord + " dump strings to host (debug MCODE) -- warning, must reset after using this MCODE (uses T)";
                    break;
                case "M799":
                    tip_String = HoveredWord + " get PLL and Clock status for 407";
                    break;
                case "M868":
                    tip_String = HoveredWord + " Move table up";
                    break;
                case "M869":
                    tip_String = HoveredWord + " Move table down";
                    break;

                case "M960":
                    // M960 is the one entry whose text does not begin with the token.
                    tip_String = "rectangluar pocket mill";
                    break;


                #endregion
                #endregion
 #endregion
                // Any string not listed gets no help text.
                default:
                    tip_String = "";
                    break;
            }
            return tip_String;
        }
        /// <summary>
        /// Toggles a leading ';' on every row from the first to the last selected row, whole rows
        /// regardless of the selected columns. A row starting with ';' loses it, any other row
        /// gains one, and empty rows are skipped: ';G1 X5' becomes 'G1 X5' and 'G1 X5' becomes ';G1
        /// X5'.
        /// </summary>
        public void CommentOutSelection()
        {
            if (gcodeBytesList.Count == 0) return;
            int firstRow = row, firstCol = col;
            int lastRow = selRow, lastCol = selCol;
            // Orders the two ends so the loop runs downward.
            if (row > selRow || (row == selRow && col > selCol))
            {
                firstRow = selRow; firstCol = selCol;
                lastRow = row; lastCol = col;
            }
            for(int i=firstRow;i<= lastRow; i++){
                if (gcodeBytesList[i] == null) continue;
                if (gcodeBytesList[i].Length == 0)
                    continue;
                string s = Encoding.ASCII.GetString(gcodeBytesList[i]);
               if(!s.StartsWith(";"))
                   gcodeBytesList[i] = Encoding.ASCII.GetBytes( ";" + s);
               else                    
               gcodeBytesList[i] = Encoding.ASCII.GetBytes( s.Substring(1) ); 
            }
               
            
            
            editor.Invalidate();
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
           
            Changed();  
        }
        /// <summary>
        /// Replaces the specified line
        /// </summary>
        /// <param name="sz"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public bool ReplaceLine(string sz, int line,bool redraw=true)
        {
            // GetLineText tolerates a row past the end, but the assignment below indexes the list,
            // so line must name an existing row.
            string cutText = GetLineText(line);
                
             // Replaces the whole row line with sz and puts both cursor and anchor at its column
             // 0. The undo entry holds the row's old text.
             cur.AddUndo(new Undo(UndoAction.ReplaceSelection, sz, cutText, 0, line, cutText.Length,line));
             gcodeBytesList[line] = Encoding.ASCII.GetBytes(sz);
           
            // Cursor and anchor both go to column 0 of the replaced row.
            selRow = row = line;
            selCol = col = 0;

                if (redraw)
                    PositionShowCursor(true, true);
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
           
            Changed();
            // Always returns true.
            return true;

        }

        /// <summary>
        ///  diffrent from Replace method in that this finds the first instance of the sz
        /// and selects the text 
        /// </summary>
        /// <param name="sz"></param>
        /// <param name="bCase"></param>
        /// <returns></returns>
        public Position IndexOf(string szfind, bool bCase, int startline = -1)
        {
            // A null or empty search returns null and moves nothing.
            if (szfind == null || szfind.Length == 0) return null;
            Position p = new Position();

            // convert options
           RegexOptions options = bCase ? RegexOptions.None : RegexOptions.IgnoreCase;
            // total number of lines to search
            int maxpos = gcodeBytesList.Count();
            // startpos in line
           int u = 0;
            // By default the search starts at the cursor. After a hit the cursor sits at the end
            // of the match, so the next call finds the following one.
            if (startline == -1)
            {
                startline = row;
                u = col;
            }
            bool found = false;
            int szlen = szfind.Length;
            
                string line;
                                
                for (int i = startline; i < maxpos; i++)
                {
                    // read next line
                    line = Encoding.ASCII.GetString( gcodeBytesList[i]);
                    // Only the start row is searched from column u; every later row is searched
                    // from column 0.
                    if (i != startline) u = 0;
                    // perform search on line. pos is what we found.
                    int pos = -1;
                    
                    // The case-insensitive search compares with the current culture's rules.
                    if (bCase)
                        pos = line.IndexOf(szfind, u);
                    else
                        pos = line.IndexOf(szfind, u, StringComparison.CurrentCultureIgnoreCase);

                    if (pos != -1)
                    {                        
                        if ((i == startline) && (pos < u)) continue;
                        // log first occurence and abort search
                        p.Line = i; p.Offset = pos; found = true;
                        break;
                    }
                }

                // return null if nothing found  
                if (!found) return null;

                
                // goLine scrolls to the row and collapses the selection; the match is then
                // selected with the anchor at its start and the cursor at its end. 'X10' found at
                // column 3 selects columns 3 to 6.
                goLine(p.Line);
                selRow = p.Line;
                selCol = p.Offset;
                row = p.Line;
                col = p.Offset + szfind.Length;
                
                editor.Invalidate();
                return p;

            
        }

        /// <summary>
        /// Backward counterpart of IndexOf. It starts at the anchor, which is the start of the
        /// match after a find, searches each earlier row from its end, and selects the nearest
        /// match before the start point, returning its position or null.
        /// </summary>
        public Position LastIndexOf(string szfind, bool bCase, int startline = -1)
        {
            if (szfind == null || szfind.Length == 0) return null;
            Position p = new Position();
            int firstRow = row, firstCol = col;
            int lastRow = selRow, lastCol = selCol;
          
           
            // convert options
           RegexOptions options = bCase ? RegexOptions.None : RegexOptions.IgnoreCase;
            // total number of lines to search
            int maxpos = gcodeBytesList.Count();
            // startpos in line
            int startCol = 0;
            // The default start is the anchor, so repeating the call steps back through earlier
            // matches.
            if (startline == -1)
            {
                startline = selRow;
                startCol = selCol;
            }
           

            bool found = false;
            string line;
            for (int i = startline; i >= 0; i--)
                {
                    // read next line
                    line = Encoding.ASCII.GetString(gcodeBytesList[i]);
                    
                    // Rows above the start row are searched from their end.
                    if (i != startline) startCol = line.Length;
                    // perform search on line. pos is what we found.
                    int pos = -1;
                    if (bCase)
                        pos = line.LastIndexOf(szfind, startCol);
                    else
                        pos = line.LastIndexOf(szfind, startCol, StringComparison.CurrentCultureIgnoreCase);

                    if (pos >= 0)
                    {                       

                        // On the start row, a match beginning at or after the anchor column is
                        // skipped and the search moves to the row above.
                        if ((i == startline) && (pos >= startCol))
                            continue;
                        // log first occurence and abort search
                        p.Line = i; p.Offset = pos; found = true;
                        break;

                    }
                }
                // return null if nothing found
                if (!found) return null;

                // select found position
                // make sure it end up in the view
                goLine(p.Line);
                // Selected like IndexOf: anchor at the match start, cursor at its end.
                selRow = p.Line;
                selCol = p.Offset;
                row = p.Line;
                col = p.Offset + szfind.Length;

                // update display
                editor.Invalidate();
                return p;
            
        }

        /// <summary>
        /// Loads a file row by row and builds the owner's layer table along the way. Blank lines
        /// are not stored, so row indices, LayerInfo.StartLine and LayerInfo.EndLine count only
        /// non-empty lines and can differ from line positions in the file. An exception's
        /// message goes to the owner's error messages, leaving whatever was read up to that point.
        /// </summary>
        public void ReadFile(String filename,bool bUpdate=true)
        {

            // Assigned before reading, so FilePath changes even when the read fails.
            FilePath = filename;

            try
            {
                String line;
                // Reads the file as ASCII, one row per line.
                StreamReader file = new System.IO.StreamReader(filename, System.Text.Encoding.ASCII );

                //Setup the editor for new data
                cur.ClearUndo();
                // The previous document is discarded before reading begins.
                gcodeBytesList.Clear();
                GC.Collect();
                GC.SuppressFinalize(this);
                int counter = 0;
                maxCol = 1;
                
                int gCounter = 0;
                // The owner's layer table is rebuilt from scratch; layers, below, refers to the
                // same list.
                parentObject.ListLayerInfos.Clear();
                int layerID = 0;
                LayerInfo info = new LayerInfo();
                // firstFound keeps the first layer marker at LayerID 0; each later marker adds
                // one.
                bool firstFound=true;
                bool bTrash=false;
                // Head index of the most recent T row, copied into each layer while its rows are
                // read; '\0' until a T row appears.
                char HeadID = '\0';
               
                List<LayerInfo> layers = parentObject.ListLayerInfos;
                layers.Clear();
                //Read the file line at a time, adding the lines to the list 'slowly'
                float prg = 0;
                parentObject.RequestUpdateProgress(0);
                while ((line = file.ReadLine()) != null)
                {
                    // At each multiple of 10000 stored rows the reported progress steps up by one,
                    // wrapping from 99 to 0.
                    if (counter % 10000 == 0) { parentObject.RequestUpdateProgress((int)prg); prg++; if (prg >= 100) prg = 0; }//Update progress status. 
                    // Skipped before anything else, so counter does not advance for empty lines.
                    if (line == null || line.Length == 0) continue;
                    // Any row starting with M30 marks the file as M30-terminated.
                    if(line.StartsWith("M30"))
                        IsM30Code = true;

                    // A layer starts at a row containing this comment after its first character,
                    // for example 'M790 ;execute any new layer actions'. A row that begins with
                    // the comment does not count.
                    if (line.IndexOf(";execute any new layer actions") > 0)
                    {
                        GCodeShort gs = new GCodeShort(line);
                        if (!firstFound)
                        {
                            layerID++;
                        }
                        firstFound = false;
                       
                        LayerInfo lastLayerInfo = new LayerInfo();
                        lastLayerInfo.LayerID = layerID;
                        // counter equals the index this row will have once it is added below.
                        lastLayerInfo.StartLine = counter;
                        // Index is the layer's position in the table, used by next and previous
                        // navigation. LayerID keeps counting markers, so the two differ once a
                        // layer has been removed.
                        lastLayerInfo.Index = layers.Count;
                        layers.Add(lastLayerInfo);
                        info = lastLayerInfo;
                        // A new layer ends any end-of-print section.
                        bTrash = false;



                    }
                    if (layers.Count != 0)
                    {
                        // After these end-of-print rows, later rows no longer extend the current
                        // layer until the next marker.
                        if (line.StartsWith("M107 ; disable fan")
                            || line.StartsWith("; Filament-specific end gcode "))
                        {
                            bTrash = true;    
                        }
                        int LayerIndex = layers.Count - 1;

                        GCodeShort gs = new GCodeShort(line);

                        // A nozzle-cleaning row discards the layer being built. Rows after it, up
                        // to the next marker, then extend the previous layer.
                        if (line.StartsWith(";CLEAN THE NOZZLE NOW"))
                        {
                            layers.RemoveAt(LayerIndex);
                        }
                        else if (!bTrash)
                        {
                            // EndLine moves to each non-comment row, so a layer ends at its last
                            // command rather than at trailing comments.
                            if (!gs.IsCommentLine)
                                layers[LayerIndex].EndLine = counter;
                            // A row whose parsed command is 11 and that carries S sets the layer's
                            // LayerStep; the last such row wins.
                            if (gs.compressedCommand == 11 && gs.hasS)
                                layers[LayerIndex].LayerStep = gs.s;
                            // The layer's height is the Z of its last row that carries Z.
                            if (gs.hasZ)
                            {
                                    layers[LayerIndex].LayerHeight = gs.z;
                                    
                            }

                            gs.layer = (short)layers[LayerIndex].LayerID;

                            // Every row of the layer rewrites HeadID, so the head in force at the
                            // layer's last row wins.
                            layers[LayerIndex].HeadID = HeadID;

                        }
                    }

                    // gCounter counts ';announce new layer' rows. It becomes LastLayerToDisplay
                    // and, when non-zero, marks the file as a normal G-code file.
                    if (line.StartsWith(";announce new layer")) gCounter++;
                   
                    // Slicer summary comments feed the owner's filament and time figures;
                    // GetParamFromText extracts the value after the label.
                    if (line.StartsWith("; filament used [mm] = "))
                        parentObject.FilamentUsedMM = Utils.Convertion.ToFloat( parentObject.GetParamFromText(line));
                    if (line.StartsWith("; filament used [cm3] = "))
                        parentObject.FilamentUsedCM3 = Utils.Convertion.ToFloat(parentObject.GetParamFromText(line));
                    if (line.StartsWith("; filament used [g] = "))
                        parentObject.FilamentUsedG = Utils.Convertion.ToFloat(parentObject.GetParamFromText(line));
                    if (line.StartsWith("; estimated printing time (normal mode)") )
                        parentObject.EstiematedPrintTime = Utils.Convertion.ToTimeSpan(parentObject.GetParamFromText(line));
                    if (line.StartsWith("; layer_height"))
                        parentObject.LayerHeight = Utils.Convertion.ToFloat(parentObject.GetParamFromText(line));
                    // A row starting with T marks the head it selects as used and as the head of
                    // the layer rows that follow. For "T12 ..." the number 12 is parsed, and
                    // convertToHeadIndex maps it to an index into headsUsed.
                    if(line[0] == 'T')
                    {
                        // ds[0] is the first token, such as 'T12'. A T row whose token is not a
                        // plain number after the T is ignored.
                        string[] ds = line.Split(' ');
                        int index;
                        if(int.TryParse(ds[0].Substring(1), out index))
                        {
                            index = GCodeShort.convertToHeadIndex(index);
                            parentObject.headsUsed[index] = true;
                            HeadID = (char)index;
                        }
                    }
                 
                    // Widens the horizontal scroll range for long rows.
                    MaxCol = Math.Max(maxCol, line.Length);
                    gcodeBytesList.Add(Encoding.ASCII.GetBytes(line));
                    line = null;
                   
                    counter++;
                }

                // Closed on the success path once the whole file has been read.
                file.Close();
                parentObject.RequestUpdateProgress(0);

                if (gCounter > 0)
                    parentObject.GcodeFileType = GCODEFILETYPE.NORMAL;
                // The scroll range follows the new row count.
                scrollRows.Maximum = gcodeBytesList.Count;

                parentObject.LastLayerToDisplay = gCounter;
                hasSel = true;
                editor.Focus();

                CreateCursor();
                PositionShowCursor(true);

                // Marks the owner as holding freshly read text.
                parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Read;

                //Inform the 3D potion we changed.
                if (bUpdate)
                    ChangedUgently();

            }
            catch (Exception ex)
            {
                // Errors, such as a missing file, go to the owner's error callback instead of
                // propagating.
                parentObject.RequireUpdateErrorMessages?.Invoke(ex.Message);
            }

        }

        /// <summary>
        /// Installs a row list built elsewhere after emptying the current one. The given list
        /// object itself becomes the document, so later changes made through either reference are
        /// shared.
        /// </summary>
        public void UpdateBufferList(List<byte[]> buf,bool bUpdate = false)
        {
            gcodeBytesList.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            gcodeBytesList = buf;
            PositionShowCursor();
            if (bUpdate)
                ChangedUgently();
        }
        /// <summary>
        /// Writes each row followed by a newline, replacing the file. The owner's file watcher is
        /// switched off around the write whenever the folder it watches exists, so the write raises
        /// no watcher events.
        /// </summary>
        public void WriteFile(String filepath)
        {
            if(Directory.Exists(parentObject.fileSystemWatcher.Path))
                parentObject.fileSystemWatcher.EnableRaisingEvents = false;
            // FileShare.ReadWrite lets other readers keep the file open during the write.
            using (var stream = File.Open(filepath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                using (var bufferedStream = new BufferedStream(stream))
                {
                    using (StreamWriter filewriter = new StreamWriter(bufferedStream))
                    {
                        foreach (byte[] ln in gcodeBytesList)
                        {
                            // StreamWriter defaults to UTF-8 without a byte order mark, which
                            // writes ASCII rows byte for byte.
                            filewriter.WriteLine(Encoding.ASCII.GetString(ln));
                        }
                    }
                }
            }

            if (Directory.Exists(parentObject.fileSystemWatcher.Path))
                parentObject.fileSystemWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Shows an open dialog for .gcode files and loads the chosen file with ReadFile.
        /// </summary>
        public void openDocument()
        {
            OpenFileDialog openfiledlg = new OpenFileDialog();

            openfiledlg.Filter = "G-Code Files(*.gcode)|*.gcode";
            openfiledlg.RestoreDirectory = true;

            if (openfiledlg.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(openfiledlg.FileName))
                {
                    FilePath = openfiledlg.FileName;
                    ReadFile(openfiledlg.FileName);

                }
                else
                {
                    MessageBox.Show("This file is not exist.");
                }


            }
            openfiledlg.Dispose();

        }

        /// <summary>
        /// True when 'G54' occurs before any ';', that is, outside the comment: 'G54 X1 ;note' is
        /// true and '; G54 here' is false.
        /// </summary>
        public bool IsG54Line(byte[] line)
        {
            string s = Encoding.ASCII.GetString(line);
            int index = s.IndexOf("G54");
            int indexComment = s.IndexOf(";");
            if (index == -1) return false;
            else if (indexComment == -1) return true;
            else if (index > indexComment) return false;
            else return true;

        }
        /// <summary>
        /// Keeps only the last G54 row. Whenever another G54 row is found, the previous one is
        /// removed and the loop steps back one so the shifted row is not skipped. G54 rows at 2, 5
        /// and 9 leave only the one from row 9, which ends up at row 7.
        /// </summary>
        public void optimizeGcode()
        {
            int prevG54 = -1;
            for (int i = 0; i < gcodeBytesList.Count; i++)
            {
                if (IsG54Line(gcodeBytesList[i]))
                {
                    if (prevG54 >= 0)
                    {
                        gcodeBytesList.RemoveAt(prevG54);
                        prevG54 = i - 1;
                        i--;
                    }
                    else
                    {
                        prevG54 = i;
                    }
                }
            }



            PositionShowCursor(true);
        }

        /// <summary>
        /// Rotates numbered copies in a GcodeBackup folder beside the file. For n from the folder's
        /// file count (at most numberOfBackupsDeep) down to 1, copy n-1 is moved to copy n, then
        /// the file is copied to the last destination computed. With an empty folder the copy gets
        /// the plain name; with one file already there it goes to the name with 1 appended.
        /// </summary>
        public void MakeBackupbeforeOverwritingFile(string fileName, int numberOfBackupsDeep)
        {
            if (!File.Exists(fileName))
            {
                MessageBox.Show("Error, file not found");
                return;
            }
            string dir = string.Copy(fileName);
            FileInfo fInfo = new FileInfo(fileName);
            dir = fInfo.DirectoryName;
            string convertFileTo = fInfo.Name;
            string destDir = dir + "\\GcodeBackup\\";

            // The backup folder is created on first use.
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }
            DirectoryInfo dirInfo = new DirectoryInfo(destDir);
            //if the save dir already contains gcodes, then we will rename them to systemFilename.gcode1,systemFilename.gcode2, ect until all are moved up by one 
            int NumberOfFiles = dirInfo.GetFiles().Length;
            string destFilename = destDir + "\\" + convertFileTo;
            string sourceFilename = destDir;
            // The number of files in the folder, capped at the requested depth, sets how many
            // moves are tried.
            if (NumberOfFiles > numberOfBackupsDeep) NumberOfFiles = numberOfBackupsDeep;
            for (int backupFileCount = NumberOfFiles; backupFileCount > 0; backupFileCount--)
            {
                //lets copy all of the .gocde## to the next highest number, overwritting any that are already there

                destFilename = destDir + "\\" + convertFileTo + backupFileCount.ToString();
                sourceFilename = destDir + "\\" + convertFileTo + (backupFileCount - 1).ToString();

                if (File.Exists(destFilename)) File.Delete(destFilename);
                if (File.Exists(sourceFilename))
                {
                    File.Move(sourceFilename, destFilename);
                }
            }

            if (File.Exists(fileName))
                File.Copy(fileName, destFilename);

        }

        /// <summary>
        /// Writes to FilePath, or shows Save As when there is no path or it contains 'TEMP.' in any
        /// case. Paths ending in 'nc.gcode' get a backup before being overwritten.
        /// </summary>
        public void saveDocument()
        {
            string tempName = "TEMP.";
            if (FilePath == null || FilePath.Length == 0 || FilePath.ToUpper().IndexOf(tempName) >= 0)
            {
                saveAsDocument();
            }
            else
            
            {
                // An upper-cased copy is used for the suffix test and is the path passed to the
                // backup; WriteFile receives the original path.
                string filename = FilePath.ToUpper();
                if (filename.EndsWith("NC.GCODE"))
                {
                    //generate a backup first
                    MakeBackupbeforeOverwritingFile(filename,20);
                }
                WriteFile(FilePath);
            }
        }
        /// <summary>
        /// Shows a save dialog whose filter and suggested name follow the current path's suffix or,
        /// with no path, the owner's action or file type. On OK it writes the file, adopts the new
        /// path and calls RequestSaveAs. Returns true only when the dialog was confirmed.
        /// </summary>
        public bool saveAsDocument(bool bUSB=false)
        {
            bool bReturn = false;
            SaveFileDialog savefiledialog = new SaveFileDialog();

            // bUSB starts the dialog at the root of the first ready removable drive, if there is
            // one.
            if (bUSB)
            {
                var rDrives = from drive in DriveInfo.GetDrives()//Get All Drives on Sysytem
                              where drive.IsReady && drive.DriveType == DriveType.Removable//Include only ready & removable drives

                              select drive;
                if (rDrives.Count() > 0)
                {
                    DriveInfo drv = rDrives.ElementAt(0);
                    savefiledialog.InitialDirectory = drv.RootDirectory.FullName; ;
                }


            }
            string filename = Path.GetFileName(FilePath);
            // With no current file name the filter comes from the owner's action type: nc.gcode
            // for DXF, SVG, Gerber or the default type, raster.gcode for bitmaps, plain gcode
            // otherwise.
            if (filename == "")
            {

                if (parentObject.actionType == ActionType.DXFFile ||
                    parentObject.actionType == ActionType.SVG ||
                    parentObject.actionType == default(ActionType) ||
                    parentObject.actionType == ActionType.Gerber)
                {
                    savefiledialog.Filter = "G-NC Code Files(*.nc.gcode)|*.nc.gcode";
                }else if(parentObject.actionType == ActionType.HyBitmap)
                {
                    savefiledialog.Filter = "G-Raster Code Files(*.raster.gcode)|*.raster.gcode";
                }
                else
                    savefiledialog.Filter = "GCode Files(*.gcode)|*.gcode";
            }
            else
            {
                if (FilePath != null && (FilePath.ToLower().EndsWith("nc.gcode") || parentObject.GcodeFileType == GCODEFILETYPE.NC))
                {
                    savefiledialog.Filter = "G-NC Code Files(*.nc.gcode)|*.nc.gcode";
                    // Drops the last 9 characters, the length of '.nc.gcode', so the dialog can
                    // add the extension again: 'part.nc.gcode' suggests 'part'.
                    savefiledialog.FileName = filename.Substring(0, filename.Length - 9);
                }
                else if (FilePath != null && (FilePath.ToLower().EndsWith("raster.gcode"))) 
                {
                    savefiledialog.Filter = "G-Raster Code Files(*.raster.gcode)|*.raster.gcode";
                    // 13 characters is the length of '.raster.gcode'.
                    savefiledialog.FileName = filename.Substring(0, filename.Length - 13);
                }
                else if (FilePath != null && ( FilePath.ToLower().EndsWith(".gcode") || parentObject.GcodeFileType == GCODEFILETYPE.NORMAL))
                {
                    // 6 characters is the length of '.gcode'.
                    savefiledialog.FileName = filename.Substring(0, filename.Length - 6);
                    savefiledialog.Filter = "G-Code Files(*.gcode)|*.gcode";
                }
                else if (FilePath != null && ( FilePath.ToLower().EndsWith(".pcd") || parentObject.GcodeFileType == GCODEFILETYPE.PCD))
                {
                    // 4 characters is the length of '.pcd'.
                    savefiledialog.FileName = filename.Substring(0, filename.Length - 4);
                    savefiledialog.Filter = "Point Cloud G-Code Files(*.pcd)|*.pcd";
                }
                else
                {
                    if (FilePath == null || FilePath == "")
                    {
                        if (parentObject.GcodeFileType == GCODEFILETYPE.NC)
                            savefiledialog.Filter = "G-NC Code Files(*.gcode)|*.nc.gcode";
                        else if (parentObject.GcodeFileType == GCODEFILETYPE.RASTER)
                            savefiledialog.Filter = "G-Raster Code Files(*.raster.gcode)|*.raster.gcode";

                        else if (parentObject.GcodeFileType == GCODEFILETYPE.PCD)
                            savefiledialog.Filter = "Point Cloud Files(*.pcd)|*.pcd";

                    }
                    else
                        savefiledialog.Filter = "G-Code Files(*.gcode)|*.gcode";
                }
            }

           
            
            if (savefiledialog.ShowDialog() == DialogResult.OK)
            {
                // The backup is of the current file, not of the chosen target, and is made only
                // when the current path ends in nc.gcode.
                if (FilePath.ToUpper().EndsWith("NC.GCODE"))
                {
                    //generate a backup first
                    MakeBackupbeforeOverwritingFile(FilePath, 20);
                }
                // A name carrying the nc.gcode suffix twice loses one copy:
                // 'part.nc.gcode.nc.gcode' becomes 'part.nc.gcode'.
                if (savefiledialog.FileName.ToUpper().EndsWith(".NC.GCODE.NC.GCODE"))
                {
                    savefiledialog.FileName = savefiledialog.FileName.Substring(0, savefiledialog.FileName.Length - 9);
                }
                WriteFile(savefiledialog.FileName);
                bReturn = true;
                 // The chosen path becomes the document path for later plain saves.
                 FilePath = savefiledialog.FileName;
                RequestSaveAs?.Invoke();
            }
            else
            {
                bReturn = false;
            }
            savefiledialog.Dispose();
            return bReturn;
        }

        public void GotoFirstLine()
        {

            goLine(0);

        }
        public void GotoLastLine()
        {

            // goLine clamps, so an empty list still gives row 0.
            goLine(gcodeBytesList.Count - 1);
        }
        public void Goto(int line)
        {
            goLine(line);
        }
        /// <summary>
        /// Replaces on the row of the next match after the selection start, then selects the
        /// following match. Returns false when nothing is found.
        /// </summary>
        public bool Replace(string szfind, string szReplace, bool bCase)
        {
            
            // convert options
            RegexOptions options = bCase ? RegexOptions.None : RegexOptions.IgnoreCase;
            
            // Pulls the cursor back toward the anchor so that a match that is already selected is
            // found again.
            if (row > selRow) row = selRow;
            if (col > selCol) col = selCol;
            // IndexOf selects the match and leaves the cursor at its end.
            Position p = IndexOf(szfind, bCase);
            // if we have a match
            if (p == null) return false;
            // read line
            string line;
            // IndexOf finds the row with a plain string search. Regex.Replace then treats szfind
            // as a pattern and replaces every match on that row, not only the one found, and
            // characters such as '.' or '(' keep their regex meaning. The cursor then goes past
            // the replacement, within the changed row, and the IndexOf that follows selects the
            // next match after it.
            line = Encoding.ASCII.GetString (gcodeBytesList.ElementAt<byte[]>(p.Line));
            
                // replace match
                line = Regex.Replace(line, szfind, szReplace, options);
                // change buffer

                gcodeBytesList[p.Line] = Encoding.ASCII.GetBytes(line);
                // The cursor goes past the replacement but stays within the row: 'X10' at column 3
                // replaced by 'X20.5' puts it at column 8.
                col = Math.Min(p.Offset + szReplace.Length, line.Length);
            // Re-Index      
                IndexOf(szfind, bCase);
              
                // True whenever IndexOf found a match.
                return true;
            
        }

        /// <summary>
        /// Runs Regex.Replace on every row with szfind as a pattern, counts the rows whose text
        /// changed, and reports that count in a message box. With pattern 'X1' and replacement
        /// 'X2', 'G1 X10' becomes 'G1 X20' and counts as one row.
        /// </summary>
        public int ReplaceAll(string szfind, string szReplace, bool bCase)
        {
            // convert options
            RegexOptions options = bCase ? RegexOptions.None : RegexOptions.IgnoreCase;
            String line;
            int count=0,cl=0;
            // replace in all lines
            for (int i = 0; i < gcodeBytesList.Count; i++)
            {
                line = Encoding.ASCII.GetString( gcodeBytesList[cl]);
             
                string replaced =  Regex.Replace(line, szfind, szReplace, options);
                if(line!=replaced)
                    count++;
                gcodeBytesList[cl] = Encoding.ASCII.GetBytes( replaced );
                cl++;
            }
               
            
            editor.Invalidate();
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
           
            Changed();
            // The count is of rows, not of individual matches.
            MessageBox.Show(string.Format("{0} lines have been replaced.",count));
            return count;
        }

        #region delegates
        /// <summary>
        /// Callback type for handing a list of file paths to the host.
        /// </summary>
        public delegate void listParamDelegate(string[] listparam);
        #endregion
        public delegate void simpleDelegate();

        /// <summary>
        /// Receives the two file paths written by the split command.
        /// </summary>
        public listParamDelegate RequestOpenFiles;

        /// <summary>
        /// Public wrapper over goLayer; layer is a position in the owner's table.
        /// </summary>
        public void GotoLayer(int layer,bool MovePrintBedInGcode)
        {
            goLayer(layer,MovePrintBedInGcode);
        }
        /// <summary>
        /// Copies and deletes only when something is selected; the deletion is undoable.
        /// </summary>
        public void Cut()
        {
            if (hasSelection)
            {
                Clipboard.SetText(GetSelectedString());
                DeleteSelection(true);
            }
        }
        /// <summary>
        /// Leaves the clipboard unchanged when nothing is selected.
        /// </summary>
        public void Copy()
        {
            if (hasSelection)
                Clipboard.SetText(GetSelectedString());
        }
        /// <summary>
        /// Replaces the selection with the clipboard text as one undo step.
        /// </summary>
        public void Paste()
        {
            InsertString(Clipboard.GetText());
        }
        public void UndoEdit()
        {
            cur.Undo();
        }
        public void RedoEdit()
        {
            cur.Redo();
        }
        /// <summary>
        /// Returns an empty string for a row at or past the end.
        /// </summary>
        public string GetLineText(int line)
        {
            if (line >= gcodeBytesList.Count) return "";
            return Encoding.ASCII.GetString(gcodeBytesList[line]);
        }

        /// <summary>
        /// In an empty editor the command is appended; otherwise it replaces the whole cursor row
        /// rather than inserting a new one.
        /// </summary>
        public void InsertCommand(string cmd)
        {
            if (gcodeBytesList.Count == 0)
                AppendLine(cmd);
            else
                ReplaceLine(cmd, row);
        }       



        /// <summary>
        /// Hands the selected text to the host as the search seed; IsFindReplace is true for find
        /// and false for replace.
        /// </summary>
        public void ProcessFindReplace(bool IsFindReplace=true)
        {
            string sel = GetSelectedString();
            RequestFindReplace(sel,IsFindReplace);
        }
        /// <summary>
        /// The dialog gets Count - 1 as MaxLines, and its 1-based answer is turned back into a row
        /// index by subtracting 1.
        /// </summary>
        private void ShowGotoForm()
        {
            if (gcodeBytesList.Count == 0) return;
            FormGoto gdlg = new FormGoto();
            gdlg.MaxLines = gcodeBytesList.Count - 1;
            if (gdlg.ShowDialog() == DialogResult.OK)
            {
                goLine(gdlg.Line - 1);
            }
            gdlg.Dispose();
        }
        /// <summary>
        /// Collapses the selection at the cursor, then puts the anchor at the end of the last row.
        /// </summary>
        public void SelectionFromCurorToEnd()
        {
            if (gcodeBytesList.Count == 0) return;
            DeSelect();
            selRow = gcodeBytesList.Count - 1;
            selCol = gcodeBytesList[selRow].Length;
            editor.Invalidate();
        }

        /// <summary>
        /// Changes the selection as a side effect, then returns the text from the cursor to the end
        /// with no trailing newline.
        /// </summary>
        public string GetSelectedPosToEnd()
        {
            SelectionFromCurorToEnd();
            return GetSelectedString();
        }

        /// <summary>
        /// Appends the lines at the end without touching the cursor row. Each AppendLine still
        /// scrolls to the cursor and collapses the selection, and one Changed covers the whole
        /// block.
        /// </summary>
        public void AddLastText(string sz)
        {            
            string[] cow = sz.Replace("\r\n", "\n").Replace('\r', '\n').Split(new char[] { '\n' });  // convert \r\n and \r to \n and split \n           
            if (cow.Length == 0) cow = new[] { "" };
            foreach (string l in cow) AppendLine(l,false);
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
            
            Changed(); 
        }


        /// <summary>
        /// Public overload that shows or removes the caret; the Win32 ShowCaret above is a separate
        /// method taking a handle.
        /// </summary>
        public void ShowCaret(bool visible)
        {
            if (visible) CreateCursor();
            else HideCursor();
        }

        #region Delegates And Events

        /// <summary>
        /// Selects the layer around the selection by its text markers. It searches up from the
        /// first selected row for a ';announce new layer' row and down from the last selected row
        /// for the next such row or the filament end comment, then selects from the start marker to
        /// the row before the end marker. A message box appears when either marker is missing.
        /// </summary>
        public void LayerSelect()
        {
            int firstRow = row, firstCol = col;
            int lastRow = selRow, lastCol = selCol;
            int LayerCounterStart = 0;
            int LayerCounterEnd = 0;
            if (row > selRow || (row == selRow && col > selCol))
            {
                firstRow = selRow; firstCol = selCol;
                lastRow = row; lastCol = col;
            }
            int firstSearch = firstRow;
            int lastSearch = lastRow;
            bool bLayerStartFound = false;
            bool bLayerEndFound = false;
            int total = gcodeBytesList.Count();
            while (true)
            {

                string GCodeLine;
                if (!bLayerStartFound)
                {
                    // The upward search includes the first selected row, so a selection starting
                    // on a marker starts the layer there.
                    GCodeLine = Encoding.ASCII.GetString(gcodeBytesList.ElementAt(firstSearch));
                    if (GCodeLine.StartsWith(";announce new layer"))
                    {
                        bLayerStartFound = true;
                    }
                }
                if (!bLayerEndFound)
                {
                    // The downward search includes the last selected row; if that row is a marker,
                    // the selection ends one row above it.
                    GCodeLine = Encoding.ASCII.GetString(gcodeBytesList.ElementAt(lastSearch));
                    if (GCodeLine.StartsWith(";announce new layer") || GCodeLine.StartsWith("; Filament-specific end gcode"))
                    {
                        bLayerEndFound = true;
                    }
                }
                if ((bLayerStartFound && bLayerEndFound)) break;
                if (!bLayerStartFound)
                {
                    if (firstSearch - 1 < 0)
                        break;
                    else
                        firstSearch--;
                }
                if (!bLayerEndFound)
                {
                    if (lastSearch + 1 < total)
                        lastSearch++;
                    else
                        break;

                }

            }

            if ((bLayerStartFound && bLayerEndFound))
            {
                // Steps back off the end marker so that row stays with the next layer.
                lastSearch--;
                goLine(firstSearch);
                row = firstSearch;
                col = 0;
               
                selRow = lastSearch;
                selCol = gcodeBytesList[lastSearch].Length;
                Invalidate();
            }
            else
            {
                MessageBox.Show("Can't find Layer.");
            }
        }


        /// <summary>
        /// Removes one leading ';' from each row between cursor and anchor and leaves other rows
        /// alone: ';;G1' becomes ';G1'.
        /// </summary>
        public void UnCommentOutSelection()
        {
            if (gcodeBytesList.Count == 0) return;
            int firstRow = row, firstCol = col;
            int lastRow = selRow, lastCol = selCol;
            if (row > selRow || (row == selRow && col > selCol))
            {
                firstRow = selRow; firstCol = selCol;
                lastRow = row; lastCol = col;
            }
        
            for (int i = firstRow; i <= lastRow; i++)
            {
                if (gcodeBytesList[i] == null) continue;
                if (gcodeBytesList[i].Length == 0)
                    continue;
                string s = Encoding.ASCII.GetString(gcodeBytesList[i]);
                if (s.StartsWith(";"))
                    gcodeBytesList[i] = Encoding.ASCII.GetBytes(s.Remove(0, 1));
            }
            

            editor.Invalidate(); 
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
           
            Changed();
        }

        #endregion


        /// <summary>
        /// Changes the font size by one unit and keeps it within 5..30; a step that would leave
        /// that range does nothing. Cell sizes are measured again at the next paint, so 29 plus one
        /// gives 30 and a further step is refused.
        /// </summary>
        public void fontChange(bool IsIncrement)
        {
            float nSize = this.drawFont.Size;
            int a = 1;
            if (!IsIncrement) a = -1;
            nSize += a;
            if (nSize < 5 || nSize > 30) return;
            drawFont = new Font(drawFont.Name, nSize, drawFont.Style, drawFont.Unit, drawFont.GdiCharSet, drawFont.GdiVerticalFont);
            editor.Invalidate();
        }


        


        /// <summary>
        /// Gives two undo steps: the deletion and the insert each record their own entry.
        /// </summary>
        public void ReplaceSelectedString(string szReplace)
        {
            DeleteSelection(false);
            InsertString(szReplace);
        }
        #region CONTEXTMENU//


        #region "File Options"
        /// <summary>
        /// Empties the document through the Text setter, leaving one empty row and no undo history.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Text = "";
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openDocument();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveDocument();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveAsDocument();
        }

        private void saveAsUsbToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveAsDocument(true);
        }
        #endregion

        #region "Edit options"
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Paste();
        }

        #region "Layer options"
        /// <summary>
        /// Selects the rows of the table layer that contains the cursor row, from StartLine to
        /// EndLine. Nothing happens when the row lies outside every layer.
        /// </summary>
        public void layerSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
         LayerInfo LI = GetLayerFromSelectionPos(row);
            if (LI == null)
                return;
            SelectRange(LI.StartLine, LI.EndLine);
        }

        /// <summary>
        /// Selects the layer after the one containing the earlier selection end. With Shift, the
        /// search starts from the later end and the selection runs from the cursor row to the end
        /// of that next layer. Nothing happens on the last layer or outside all layers.
        /// </summary>
        public void layerNextSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {

            int firstRow = 0, lastRow=0;
            int firstCol = 0, lastCol=0;

            // Ends are ordered by row only; columns do not matter for layer selection.
            if (row < selRow)
            {  firstRow = row; firstCol = col;
                lastRow = selRow; lastCol = selCol;
            }else
            {
                firstRow = selRow; firstCol = selCol;
                lastRow = row; lastCol = col;
            }

            int searchRow = firstRow;

            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                searchRow = lastRow;
            }

            LayerInfo info = GetLayerFromSelectionPos(searchRow);

            if (info == null)
                return;
            int searchIndex = info.Index+1;
            if (!(parentObject.ListLayerInfos.Count > searchIndex))
                return;


            info = parentObject.ListLayerInfos[searchIndex];
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                firstRow = row;
            }
            else
            {
                firstRow = info.StartLine;
            }
                lastRow = info.EndLine;

            SelectRange(firstRow, lastRow);




        }
        /// <summary>
        /// Selects the layer before the one containing the first selected row. The new range starts
        /// at that layer's StartLine; with Shift it ends at the later end of the current selection,
        /// otherwise at the layer's EndLine.
        /// </summary>
        public void layerPrevSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int firstRow = 0, lastRow=0;
            int firstCol = 0, lastCol=0;

            if (row < selRow)
            {
                firstRow = row; firstCol = col;
                lastRow = selRow; lastCol = selCol;
            }
            else
            {
                firstRow = selRow; firstCol = selCol;
                lastRow = row; lastCol = col;
            }
            int searchRow = firstRow;
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                searchRow = firstRow;
            }

            LayerInfo LI = GetLayerFromSelectionPos(searchRow);

            if (LI == null)
                return;

            // Nothing happens on the first layer.
            int searchIndex = LI.Index - 1;

            if (searchIndex < 0)
                return;


            LI = parentObject.ListLayerInfos[searchIndex];

            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                firstRow = LI.StartLine;
            }
            else
            {
                firstRow = LI.StartLine;
                lastRow = LI.EndLine;
            }


            SelectRange(firstRow, lastRow);

        }
        /// <summary>
        /// Selects the run of consecutive table layers that share the cursor layer's head.
        /// </summary>
        public void headTypeSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectHeadRangeFromCurrentLine(row);

        }

        /// <summary>
        /// Starting at the layer that contains line, walks the owner's table up and down while
        /// neighbouring layers have the same HeadID, then selects from the first such layer's
        /// StartLine to the last one's EndLine. direction 1 or -1, used by the next and previous
        /// head commands, also scrolls to the result and, with Shift, keeps one end at the current
        /// cursor or anchor row.
        /// </summary>
        public void selectHeadRangeFromCurrentLine(int line,int direction = 0)
        {
            LayerInfo info = GetLayerFromSelectionPos(line);

            if (info == null)
                return;
            int thisHT = info.HeadID;

            int foundIndexAbove =0;
            int foundIndexBelow = 0;

            int searchIndex = info.Index;

            bool bObove = false;
            bool bBelow =false;
            while (true)
            {
                //check obove you current line 
                if(!bObove)
                {
                    // foundIndexAbove and foundIndexBelow count matching layers on each side. On
                    // meeting a different head the count steps back one, so searchIndex -
                    // foundIndexAbove and searchIndex + foundIndexBelow index the outermost
                    // matching layers. Reaching either end of the table also stops the walk.
                    if (searchIndex - foundIndexAbove - 1 < 0)
                        bObove = true;
                    else if (parentObject.ListLayerInfos[searchIndex - foundIndexAbove].HeadID != thisHT)
                    {
                        foundIndexAbove--;
                        bObove = true;
                    }
                    else
                    {
                        if (searchIndex - foundIndexAbove - 1 < 0)
                            bObove = true;
                        else
                        foundIndexAbove++;
                    }
                }

                // now look below the current line
                if (!bBelow)
                {
                    if ((searchIndex + foundIndexBelow + 1 >= parentObject.ListLayerInfos.Count))
                    {
                        bBelow = true;
                    }
                    else if (parentObject.ListLayerInfos[searchIndex + foundIndexBelow].HeadID != thisHT)
                    {
                        foundIndexBelow--;
                        bBelow = true;
                    }
                    else
                    {
                        if ((searchIndex + foundIndexBelow + 1 >= parentObject.ListLayerInfos.Count))
                        {
                            bBelow = true;
                        }
                        else
                        foundIndexBelow++;
                    }
                }

                if (bObove & bBelow) break;
            }

            int startLine=0;
            int endLine=0;
            bool bFocus = false;
            // Converts the outermost matching layers into a row range.
            startLine = parentObject.ListLayerInfos[searchIndex - foundIndexAbove].StartLine;
            endLine = parentObject.ListLayerInfos[searchIndex + foundIndexBelow].EndLine;
            // direction 0 only selects; 1 and -1 also scroll to the selection start.
            switch (direction)
            {
                case 0:
                    break;
                case 1:
                    if ((Control.ModifierKeys & Keys.Shift) != 0)
                    {
                        // Shift with direction 1 keeps the cursor row as the start, extending the
                        // selection downward.
                        startLine = row;
                        endLine = parentObject.ListLayerInfos[searchIndex + foundIndexBelow].EndLine;
                    }
                        bFocus = true;
                    break;
                case -1:
                    if ((Control.ModifierKeys & Keys.Shift) != 0)
                    {
                        startLine = parentObject.ListLayerInfos[searchIndex - foundIndexAbove].StartLine;
                        // Shift with direction -1 keeps the anchor row as the end, extending the
                        // selection upward.
                        endLine = selRow;
                    }
                    bFocus = true;
                    break;
            }
            SelectRange(startLine, endLine,bFocus);
        }

        /// <summary>
        /// Skips forward past the layers that share the current layer's head and selects the head
        /// run that starts at the layer reached. Outside any layer the walk starts at layer 0 and
        /// compares against head -1. The owner's table must not be empty, since its first entry is
        /// indexed.
        /// </summary>
        public void headTypeNextSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int firstRow = 0, lastRow=0;
            int firstCol = 0, lastCol=0;
            if (row < selRow)
            {
                firstRow = row; firstCol = col;
                lastRow = selRow; lastCol = selCol;
            }
            else
            {
                firstRow = selRow; firstCol = selCol;
                lastRow = row; lastCol = col;
            }
            int searchRow = firstRow;
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                searchRow = firstRow;
            }

            LayerInfo info = GetLayerFromSelectionPos(searchRow);
            int HeadId = -1;
            int searchIndex = 0;
            if (info==null)
                HeadId = -1;
            else
            {
                HeadId =info.HeadID;
                searchIndex= info.Index;
            }
            int layerSteps = HeadId;

            int foundIndex = 0;
            while (true)
            {
                if (searchIndex + foundIndex + 1 >= parentObject.ListLayerInfos.Count )
                {
                    break;
                }
                if (parentObject.ListLayerInfos[searchIndex + foundIndex].HeadID != HeadId)
                {
                    break;
                }
                {
                    if (searchIndex + foundIndex + 1 >= parentObject.ListLayerInfos.Count)
                    {
                        break;
                    }
                    foundIndex++;
                }
            }
            // searchIndex is reused to hold a row number, the first row of the layer found.
            searchIndex = parentObject.ListLayerInfos[searchIndex + foundIndex].StartLine;

            selectHeadRangeFromCurrentLine(searchIndex,1);




        }
        /// <summary>
        /// Walks back from the cursor's layer while layers share its head, stops at the first layer
        /// above with a different head or at the first layer, and selects the head run containing
        /// it with direction -1.
        /// </summary>
        public void headTypePrevSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {

            LayerInfo info = GetLayerFromSelectionPos(row);
            int HeadId = -1;
            int searchIndex = 0;
            if (info == null)
                HeadId = -1;
            else
            {
                HeadId = info.HeadID;
                searchIndex = info.Index;
            }
            int layerSteps = HeadId;

            int foundIndex = 0;
            while (true)
            {
                if (searchIndex - foundIndex+1 < 0)
                {
                    break;
                }
                if (parentObject.ListLayerInfos[searchIndex - foundIndex].HeadID != HeadId)
                {
                    break;
                }
              {
                    if (searchIndex - foundIndex - 1 < 0)
                    {
                        break;
                    }
                    foundIndex++;
                }
            }
            searchIndex = parentObject.ListLayerInfos[searchIndex - foundIndex].StartLine;
            selectHeadRangeFromCurrentLine(searchIndex, - 1);

        }


        /// <summary>
        /// Renames 'perimeter' to 'fiber' in the selected rows.
        /// </summary>
        public void layerConvertPerimeterToFiberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            convertFeatureInLine(GcodeShortType.Perimeter, GcodeShortType.Fiber);
        }

        public void headTypeConvertPerimeterToFiberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            convertFeatureInLine(GcodeShortType.Perimeter, GcodeShortType.Fiber);

        }


        #endregion

        #region "Search options"
        private void fontIncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fontChange(true);
        }
        private void fontDecToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fontChange(false);
        }
        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessFindReplace();
        }

        /// <summary>
        /// Repeats FindString forward from the cursor.
        /// </summary>
        private void findNextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IndexOf(FindString, FindMatchCase);
          
        }

        /// <summary>
        /// Searches FindString backward from the anchor.
        /// </summary>
        private void findPrevToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LastIndexOf(FindString, FindMatchCase);
        }

        private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessFindReplace(false);
        }

        private void gotoLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowGotoForm();
        }

        /// <summary>
        /// With nothing selected it still records an empty undo entry and reports a change.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelection(true);
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll();
        }
        #endregion
        #endregion


        #endregion
        #region Buttons

        
            #region "File options"
            private void toolStripButtonOpen_Click(object sender, EventArgs e)
            {
                openDocument();
            }

            private void toolStripButtonSave_Click(object sender, EventArgs e)
            {
                saveDocument();
            }
            #endregion
            #region "Edit options"
            private void toolStripButtonCut_Click(object sender, EventArgs e)
            {
                Cut();
            }

            private void toolStripButtonCopy_Click(object sender, EventArgs e)
            {
                Copy();
            }

            private void toolStripButtonPaste_Click(object sender, EventArgs e)
            {
                Paste();
            }

            #region "Search options"
            private void toolStripButtonSearch_Click(object sender, EventArgs e)
            {
                ProcessFindReplace();
            }
            #endregion
            #endregion

        

        private void toolStripButtonComment_Click(object sender, EventArgs e)
        {
            CommentOutSelection();
        }

        /// <summary>
        /// Toggles real-time refresh. While it is off, Changed ignores edits until it is switched
        /// back on or a forced refresh is requested; the icon shows the state.
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            if (!IsRefreshGcode)
            {
                IsRefreshGcode = true;
                toolStripButtonRefresh.Image = Repetrel.Properties.Resources.moterrun_32x32;
            }
            else
            {
                toolStripButtonRefresh.Image = Repetrel.Properties.Resources.moterstop_32x32;
                //stop refreshing Gcode.
                IsRefreshGcode = false;

            }

        }
        #endregion

        #region Toolstrip Menu

        /// <summary>
        /// Strips a leading N word from every row that starts with 'N': the text up to and
        /// including the first space is removed, and a row with no space becomes empty. 'N120 G1
        /// X5' becomes 'G1 X5'.
        /// </summary>
        public void RemoveLineNumber()
        {
            for (int i = 0; i < gcodeBytesList.Count; i++)
            {
                string s = Encoding.ASCII.GetString(gcodeBytesList[i]);
                if(s.StartsWith("N"))
                {
                    int r_index = s.IndexOf(" ");
                    if (r_index >= 0)
                    {
                        s = s.Substring(r_index+1);
                    }else
                        s = "";
                    gcodeBytesList[i] = Encoding.ASCII.GetBytes(s);

                }
            }
            editor.Invalidate();
        }

        

        private void toolStripMenuItemRemoveLineNumber_Click(object sender, EventArgs e)
        {
            RemoveLineNumber();

        }
       
        /// <summary>
        /// Passes the selected text and the cursor row to SendTextToPrint subscribers.
        /// </summary>
        private void toolStripMenuItemSendToPrint_Click(object sender, EventArgs e)
        {
            if (SendTextToPrint != null)
            {
                SendTextToPrint(this, new GcodeEditorEventArgs(GetSelectedString(), row));
            }
                
        }

        private void toolStripMenuItemSendTextToPrintWithoutJob_Click(object sender, EventArgs e)
        {
            if (SendTextToPrintWithoutStartingJob != null)
            {
                SendTextToPrintWithoutStartingJob(this, new GcodeEditorEventArgs(GetSelectedString(), row));
            }
        }

        /// <summary>
        /// Sends the whole document, with a newline after every row, instead of the selection.
        /// </summary>
        private void toolStripMenuItemSendAllTextToPrintWithoutJob_Click(object sender, EventArgs e)
        {
            if (SendTextToPrintWithoutStartingJob != null)
            {
                SendTextToPrintWithoutStartingJob(this, new GcodeEditorEventArgs(Text, row));
            }
        }
        private void editor_MouseHover(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Inserts 'G54 X.. Y..' below the cursor row from the owner's current X and Y offsets,
        /// with two decimals and a '.' separator in any culture: offsets 12.5 and -3 give 'G54
        /// X12.50 Y-3.00'. requestResetEvent is then raised with the owner as sender.
        /// </summary>
        private void toolStripMenuItemInsertTo54_Click(object sender, EventArgs e)//insert to 54
        {
            float xOffsetvisualG54 = parentObject.visual.G54OffsetX;
            float yOffsetvisualG54 = parentObject.visual.G54OffsetY;
            float zOffsetvisualG54 = parentObject.visual.G54OffsetZ;
            byte[] g54 = Encoding.ASCII.GetBytes("G54 X" + parentObject.xOffset.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + parentObject.yOffset.ToString("0.00", CultureInfo.InvariantCulture));
            gcodeBytesList.Insert(row + 1, g54);

            PositionShowCursor(true);
            if (requestResetEvent != null) requestResetEvent(parentObject, new EventArgs());
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
            ChangedUgently();
        }

        /// <summary>
        /// Adds the owner's offsets to the first G54 row found outside a comment, or to zero when
        /// there is none. The result is written back to that row or inserted below the cursor. 'G54
        /// X10 Y5' with offsets 2 and -1 becomes 'G54 X12.00 Y4.00'; the rewritten row carries only
        /// X and Y.
        /// </summary>
        private void toolStripMenuItemApplyToG54_Click(object sender, EventArgs e)//add to G54
        {

            float x = 0;
            float y = 0;
            float z = 0;
            int pg54 = -1;
            for (int i = 0; i < gcodeBytesList.Count; i++)
            {
                if (IsG54Line(gcodeBytesList[i]))
                {
                    GCodeShort gs = new GCodeShort(gcodeBytesList[i]);
                    if (gs.hasX) x = gs.x;
                    if (gs.hasY) y = gs.y;
                    if (gs.hasZ) z = gs.z;
                    pg54 = i;
                    break;
                }
            }
            x += parentObject.xOffset;
            y += parentObject.yOffset;
            z += parentObject.zOffset;
                // Without a G54 row, the offsets alone are inserted after the cursor row.
                if (pg54 == -1)
                {
                    byte[] g54 = Encoding.ASCII.GetBytes("G54 X" + x.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + y.ToString("0.00", CultureInfo.InvariantCulture));
                    gcodeBytesList.Insert(row + 1, g54);
                }
                else
                {
                    gcodeBytesList[pg54] = Encoding.ASCII.GetBytes("G54 X" + x.ToString("0.00", CultureInfo.InvariantCulture) + " Y" + y.ToString("0.00", CultureInfo.InvariantCulture));
                }


                PositionShowCursor(true);
                // Raised with the owner as sender once the offsets are in the G-code.
                if (requestResetEvent != null) requestResetEvent(parentObject, new EventArgs());
                parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
                ChangedUgently();


            

        }
        #endregion
        #region Layer Select CONTEXT MENU

        #region Selection funcitons
        /// <summary>
        /// Linear search of the owner's table for the first layer whose StartLine..EndLine contains
        /// the row. Returns null when none does, for example for rows before the first marker.
        /// </summary>
        public LayerInfo GetLayerFromSelectionPos(int line)
        {
            foreach (LayerInfo LI in parentObject.ListLayerInfos)
            {
                if (LI.StartLine <= line && LI.EndLine >= line)
                {
                    return LI;
                }
            }
            return null;
        }

        #endregion
        #endregion
        #region SHEET LAYER CONTEXT MENU FUNCTIONS


        /// <summary>
        /// Ctrl+L: moves to the StartLine of the cursor's layer (BedCode true, so without the
        /// three-row skip), or to the first row when the cursor lies outside every layer.
        /// </summary>
        private void currentLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayerInfo LI = GetLayerFromSelectionPos(row);
            if (LI == null)
            {GotoFirstLine();
            }
            else
                GotoLayer(LI.Index,true);
        }

        /// <summary>
        /// Ctrl+K: moves to the next layer's StartLine. On the last layer nothing moves; outside
        /// every layer the cursor goes to the first row.
        /// </summary>
        private void nextLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (parentObject.ListLayerInfos.Count == 0)
                GotoFirstLine();
            int maxCount = parentObject.ListLayerInfos.Count;
            LayerInfo LI = GetLayerFromSelectionPos(row);
            if (LI == null)
            {
                GotoFirstLine();
            }
            else
            {
                if (LI.Index + 1 < maxCount)
                {
                    GotoLayer(LI.Index + 1,true);
                }
            }
        }

        /// <summary>
        /// Ctrl+J: moves to the previous table entry when the current layer's LayerID is above 0;
        /// outside every layer the cursor goes to the first row.
        /// </summary>
        private void previousLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (parentObject.ListLayerInfos.Count == 0)
                GotoFirstLine();
            int maxCount = parentObject.ListLayerInfos.Count;
            LayerInfo LI = GetLayerFromSelectionPos(row);
            if (LI == null)
            {
                GotoFirstLine();
            }
            else
            {
                if (LI.LayerID - 1 >= 0)
                {
                    GotoLayer(LI.Index-1,true);
                }
            }
        }

        /// <summary>
        /// Selects from the start of the layer after the cursor's layer to the end of the document.
        /// </summary>
        private void selectFromLineToEndToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (parentObject.ListLayerInfos.Count == 0)
                GotoFirstLine();
            int maxCount = parentObject.ListLayerInfos.Count;
            LayerInfo LI = GetLayerFromSelectionPos(row);

            if (LI == null)
                return;
            if (LI.Index + 1 < maxCount)
            {
                row = parentObject.ListLayerInfos[LI.Index + 1].StartLine;
                col = 0;
                // PositionShowCursor runs before the anchor is set, since it would otherwise
                // collapse the selection.
                PositionShowCursor();
                selRow = gcodeBytesList.Count - 1;
                selCol = gcodeBytesList[gcodeBytesList.Count - 1].Length;
                editor.Invalidate();
            }

        }

        private void splitGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
           // Writes two files beside the owner's file. _01 holds the rows before the next layer's
           // start; _02 holds the rows from there up to and including the last layer's EndLine.
           // Rows after it go to neither file. Existing files with those names are overwritten.
           // Requires two or more layers and a cursor inside a layer that is not the last. Both
           // paths are then handed to RequestOpenFiles.
           int maxCount = parentObject.ListLayerInfos.Count;
            // Fewer than two layers: nothing to split.
            if (!(maxCount>1))
                return;
            LayerInfo LI = GetLayerFromSelectionPos(row);
           
            if (LI == null)
            return;
            if(!(LI.Index+1 < maxCount))return;
                // Paths come from the owner's fullFileName, not from this editor's FilePath.
                string path=Path.GetDirectoryName(parentObject.fullFileName);
                string actionFilename =Path.GetFileName(parentObject.fullFileName) ;
                
                string extension = Path.GetExtension(parentObject.fullFileName);
            // 'part.gcode' gives the base 'part', so the outputs are 'part_01.gcode' and
            // 'part_02.gcode'.
            actionFilename = actionFilename.Substring(0, actionFilename.Length - extension.Length);
                
                string savefileName = path + "\\" + actionFilename + "_01.gcode";
                
                string savefileName2 = path + "\\" + actionFilename + "_02.gcode";

                LayerInfo LIStart = parentObject.ListLayerInfos[LI.Index + 1];
                LayerInfo LIEnd = parentObject.ListLayerInfos[maxCount - 1];


                int i = 0;
                StringBuilder sb = new StringBuilder();

                StringBuilder sb2 = new StringBuilder();

                foreach (byte[] line in gcodeBytesList)
                {
                    // i counts the rows taken and equals the row index, since rows are read in
                    // order.
                    if (i < LIStart.StartLine)
                    {
                        sb.AppendLine(Encoding.ASCII.GetString( line));
                        i++;
                    }
                    else
                    {
                        if (i <= LIEnd.EndLine)
                        {
                            sb2.AppendLine(Encoding.ASCII.GetString( line));
                            i++;
                        }else
                        {
                            break;
                        }
                    }
                }
                // WriteAllText without an encoding writes UTF-8 without a byte order mark.
                File.WriteAllText(savefileName, sb.ToString());
                File.WriteAllText(savefileName2, sb2.ToString());
           


                string[] files = new string[2];
                files[0] = savefileName;
                files[1] = savefileName2;
                if (RequestOpenFiles != null)
                    RequestOpenFiles(files);
        }
        #endregion

        #region PERIMETER SEGMENT SELECTION FUNCTIONS
        /// <summary>
        /// Finds the block of consecutive rows of the given type around current and returns it as
        /// Point(first, last). If current is not of that type and carries neither '; perimeter' nor
        /// the '; move to first &lt;type&gt;' comment, a message is shown and (-1,-1) returned. The
        /// upward walk includes a '; move to first' row and stops there; the downward walk stops
        /// before one.
        /// </summary>
        private Point GetRangeOfSegment(int current, GcodeShortType type)
        {
            Point returnValue = new Point(-1, -1);
            
            if (current >= gcodeBytesList.Count)
                return returnValue;
            GCodeShort m=new GCodeShort(gcodeBytesList[current]);
            if(m.Type != type)
            {
                // IndexOf > 0 means the marker appears after the first character, as a trailing
                // comment.
                if (!(m.Text.IndexOf("; perimeter") > 0))
                {
                    if (!(m.Text.IndexOf("; move to first " + type.ToString().ToLower()) > 0))
                    { 
                        MessageBox.Show("This line is not " + type.ToString() + ".");
                        return returnValue;
                    }
                }
            }
            returnValue.X = current;
            returnValue.Y = current;
            bool reachNext = false;
            bool reachPre = false;
            // Grows the range one row at a time in both directions until each side is closed.
            while (!(reachNext && reachPre))
            {
                if (returnValue.X - 1 < 0)
                    reachPre = true;

                if (returnValue.Y + 1 >= gcodeBytesList.Count)
                    reachNext = true;

                int pre = returnValue.X - 1;
                int next = returnValue.Y + 1;
                if (!reachPre)
                {
                    m = new GCodeShort(gcodeBytesList[pre]);
                    m.parse(PARSE_MODE.GCODE);
                    if (m.Type != type)
                    {
                        reachPre = true;
                    }
                    else
                    {
                        if (m.Text.IndexOf("; move to first") > 0) 
                            reachPre = true;
                        // A '; move to first' row is taken into the range as its top and ends the
                        // upward walk.
                        returnValue.X = pre;
                    }
                }
                if (!reachNext)
                {
                    m = new GCodeShort(gcodeBytesList[next]);
                    m.parse(PARSE_MODE.GCODE);
                    if (m.Type != type)
                    {
                        reachNext = true;
                    }
                    else
                    {
                        // Going down, such a row is left out because it opens the next block. If
                        // rows 10 to 15 are perimeter rows with markers on 10 and 15, starting at
                        // 12 gives (10,14).
                        if (m.Text.IndexOf("; move to first") > 0) reachNext = true;
                        else
                        returnValue.Y = next;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Selects whole rows start..end: the cursor goes to column 0 of start and the anchor to
        /// the end of end. Negative bounds from a failed range lookup do nothing. gotoCursor false
        /// leaves the view where it is.
        /// </summary>
        private void selectSegemnt(int start,int end,bool gotoCursor=true)
        {
            if (start < 0 || end < 0)
                return;
            row = start;
            col = 0;
            if(gotoCursor)
                PositionShowCursor(true,false);
            selRow = end;
            selCol  = gcodeBytesList[end].Length;

            editor.Invalidate();
            RequestRedraw3D?.Invoke();

        }

        /// <summary>
        /// Ctrl+M: selects the perimeter block under the cursor without scrolling.
        /// </summary>
        public void selectCurrentPerimeterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Point range = GetRangeOfSegment(row, GcodeShortType.Perimeter);
            selectSegemnt(range.X, range.Y,false);
            RequestRedraw3D?.Invoke();
        }


        /// <summary>
        /// Ctrl+]: looks below the cursor, or with Shift below the anchor, for the next '; move to
        /// first perimeter' row and selects its block. With Shift the selection runs from the
        /// cursor through that block.
        /// </summary>
        public void selectNextPerimeterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int newSelectedRow = row;
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                newSelectedRow = selRow;
            }
            if (newSelectedRow + 1 >= gcodeBytesList.Count)
                return;
            int foundIndex = 1;
         
            bool foundNext = false;
            while (true)
            {
                if (newSelectedRow + foundIndex >= gcodeBytesList.Count)
                {
                    break;
                }
                string m = Encoding.ASCII.GetString(gcodeBytesList[newSelectedRow + foundIndex]);
                // The marker must follow the first character of the row, as in a trailing comment.
                if(m.IndexOf("; move to first "+ GcodeShortType.Perimeter.ToString().ToLower())>0)
                {
                    foundNext = true;
                    break;
                }else
                {
                    foundIndex++;
                }
            }

            //Check if we can search for next peremiter
            if (!foundNext)
                return;

            newSelectedRow+= foundIndex;
            Point range = GetRangeOfSegment(newSelectedRow, GcodeShortType.Perimeter);

            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                selectSegemnt(row, range.Y, true);
            }
            else
            {
                selectSegemnt(newSelectedRow, range.Y, true);
            }
            RequestRedraw3D?.Invoke();
        }
        /// <summary>
        /// Ctrl+[: walks upward and selects the first perimeter block above. With Shift the search
        /// starts one row higher and the selection runs from that block's start to the current
        /// anchor row.
        /// </summary>
        public void selectPreviousPerimeterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int newSelectedRow = row;
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                newSelectedRow = row - 1;
            }
            if (newSelectedRow - 1 < 0)
                return;
            int foundIndex = 1;

            bool foundPrevious = false;
           GCodeShort m;
            bool bStartChecking = false;
            // When the start row is a perimeter row, the walk first passes its own block's marker
            // before looking for another perimeter row.
            m = new GCodeShort(gcodeBytesList[newSelectedRow]);
            if (m.Type == GcodeShortType.Perimeter)
                bStartChecking = true;
            while (true)
            {
                if (newSelectedRow - foundIndex  < 0)
                {
                    break;
                }
                m = new GCodeShort(gcodeBytesList[newSelectedRow - foundIndex]);
                if (bStartChecking)
                {
                    if (m.Text.IndexOf("; move to first " + GcodeShortType.Perimeter.ToString().ToLower()) > 0)
                    {
                        bStartChecking = false;
                    }
                }else 
                if(!bStartChecking)
                {
                    if(m.Type == GcodeShortType.Perimeter)
                    {
                        foundPrevious = true;
                        break;
                    }
                }
                foundIndex++;

            }

            //Check if we can search for previous peremiter
            if (!foundPrevious)
                return;

            // Moves to the perimeter row found; GetRangeOfSegment then widens it to its block.
            newSelectedRow -= foundIndex;
            Point range = GetRangeOfSegment(newSelectedRow, GcodeShortType.Perimeter);
            //if we press shift key while selecting this command,
            //we will select following lines after the end of the final selected peremiter line
            //ie. ;move to first perimeter G0X 
            if ((Control.ModifierKeys & Keys.Shift) != 0)
                selectSegemnt(range.X,selRow, true);
            else
                selectSegemnt(range.X, range.Y, true);

            RequestRedraw3D?.Invoke();
        }


        #endregion

        

        /// <summary>
        /// Replaces every lower-case occurrence of the old type name with the new one in each row
        /// from the first to the last selected row, so '; perimeter' becomes '; fiber'. The match
        /// is case-sensitive and also hits the name inside longer words. The owner is updated
        /// through ChangedUgently.
        /// </summary>
        public void convertFeatureInLine(GcodeShortType oldType, GcodeShortType newTYpe)
        {
            int firstRow = row;
            int lastRow = selRow;

            if (row > selRow)
            {
                firstRow = selRow;
                lastRow = row;
            }
            string oldTypeString = oldType.ToString().ToLower();
            string newTypeString = newTYpe.ToString().ToLower();
            for (int line = firstRow; line <= lastRow; line++)
            {
                string textLine = Encoding.ASCII.GetString(gcodeBytesList[line]);
                gcodeBytesList[line] = Encoding.ASCII.GetBytes( textLine.Replace(oldTypeString, newTypeString) );
            }

            editor.Invalidate();
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
            
            ChangedUgently();
            RequestRedraw3D?.Invoke();
        }
        /// <summary>
        /// Ctrl+B: perimeter to fiber on the selected rows; an empty editor is left alone.
        /// </summary>
        public void convertPerimeterToFiberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gcodeBytesList.Count == 0) return;
            convertFeatureInLine(GcodeShortType.Perimeter, GcodeShortType.Fiber);
        }

        public void convertFiberToPerimeterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gcodeBytesList.Count == 0) return;
            convertFeatureInLine(GcodeShortType.Fiber , GcodeShortType.Perimeter);
        }



        /// <summary>
        /// Rewrites the cursor row from the owner's head status. The parsed row's Text is set to
        /// 'T&lt;n&gt; ;  &lt;head type&gt;' or 'T&lt;n&gt; ;  Not Installed', and its text bytes
        /// replace the row. Rows without a head number are left alone.
        /// </summary>
        private void toolStripMenuItemAddHeadType_Click(object sender, EventArgs e)
        {
            if (gcodeBytesList.Count == 0) return;
            GCodeShort gs = new GCodeShort(gcodeBytesList[row]);
            if (!gs.hasHeadNumber) return;


            int devIndex = gs.HEADINDEX;
            int headStat = parentObject.RequestHeadStatus(devIndex);
            if (headStat > -1)
            {
                HeadType ht = (HeadType)headStat;
                gs.Text = string.Format("T{0} ;  {1}", gs.tool, ht);
            }else
            {
                gs.Text = string.Format("T{0} ;  Not Installed", gs.tool);
            }
            gcodeBytesList[row] = gs.text;
            editor.Invalidate();
        }

        private void commentOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommentOutSelection();
        }

        private void uncommentOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnCommentOutSelection();
        }

        /// <summary>
        /// Forces a refresh: bForce skips the IsRefreshGcode check, while the action-type and
        /// parse-mode checks in Changed still apply.
        /// </summary>
        private void refreshGcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
           
            Changed(true);  
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for designer components; the timer, tooltip and context menu are registered in
        /// it and disposed with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToUSBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commentOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLayerSelect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        /// <summary>
        /// One-second tick that drives the delayed refresh.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRefreshGcode;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// The drawing surface. All painting, keyboard and mouse handlers are attached to it.
        /// </summary>
        private DoubleBufferPanel editor;
        private System.Windows.Forms.VScrollBar scrollRows;
        private System.Windows.Forms.HScrollBar scrollColumns;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonSearch;
        private System.Windows.Forms.ToolStripButton toolStripButtonCut;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButtonComment;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveLineNumber;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSendToPrint;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSendTextToPrintWithoutJob;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSendAllTextToPrintWithoutJob;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddToG54;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemInsertTo54;
        private System.Windows.Forms.ToolStripMenuItem currentLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previousLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectCurrentLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectFromLineToEndToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSplitGcode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPerimeter;
        private System.Windows.Forms.ToolStripMenuItem selectCurrentPerimeterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectNextPerimeterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectPreviousPerimeterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertPerimeterToFiberToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertFiberToPerimeterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEdit;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem fontIncreaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontDecreaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findNextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findPreviousToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repleaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goToLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddHeadType;

        /// <summary>
        /// Disposes the components container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu tree, toolbar, scroll bars and drawing panel, and wires each
        /// menu item, button and panel event to its handler. The mouse wheel is attached in the
        /// constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GcodeEditor));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToUSBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.fontIncreaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDecreaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findPreviousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repleaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goToLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSplitGcode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLayerSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.currentLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectCurrentLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectFromLineToEndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPerimeter = new System.Windows.Forms.ToolStripMenuItem();
            this.selectCurrentPerimeterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectPreviousPerimeterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectNextPerimeterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertPerimeterToFiberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertFiberToPerimeterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAddToG54 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInsertTo54 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRefreshGcode = new System.Windows.Forms.ToolStripMenuItem();
            this.commentOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddHeadType = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveLineNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSendToPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSendTextToPrintWithoutJob = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSendAllTextToPrintWithoutJob = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.scrollRows = new System.Windows.Forms.VScrollBar();
            this.scrollColumns = new System.Windows.Forms.HScrollBar();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonComment = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.editor = new DoubleBufferPanel();
            this.contextMenuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.saveToUSBToolStripMenuItem,
            this.toolStripMenuItemEdit,
            this.toolStripMenuItemSplitGcode,
            this.toolStripSeparator1,
            this.toolStripMenuItemLayerSelect,
            this.toolStripMenuItemPerimeter,
            this.toolStripSeparator4,
            this.toolStripMenuItemAddToG54,
            this.toolStripMenuItemInsertTo54,
            this.toolStripSeparator3,
            this.toolStripMenuItemRefreshGcode,
            this.commentOutToolStripMenuItem,
            this.toolStripMenuItemAddHeadType,
            this.toolStripMenuItemRemoveLineNumber,
            this.toolStripSeparator7,
            this.toolStripMenuItemSendToPrint,
            this.toolStripMenuItemSendTextToPrintWithoutJob,
            this.toolStripMenuItemSendAllTextToPrintWithoutJob});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(547, 712);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = Repetrel.Properties.Resources.new_32x32;
            this.newToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(546, 38);
            this.newToolStripMenuItem.Text = "New  (Ctrl+N)";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = Repetrel.Properties.Resources.open_32x32;
            this.openToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(546, 38);
            this.openToolStripMenuItem.Text = "Open  (Ctrl+O)";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = Repetrel.Properties.Resources.save_32x32;
            this.saveToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(546, 38);
            this.saveToolStripMenuItem.Text = "Save  (Ctrl+S)";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = Repetrel.Properties.Resources.saveas_32x32;
            this.saveAsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(546, 38);
            this.saveAsToolStripMenuItem.Text = "Save As  (Ctrl+Shift+S)";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // saveToUSBToolStripMenuItem
            // 
            this.saveToUSBToolStripMenuItem.Image = Repetrel.Properties.Resources.saveusb_32x32;
            this.saveToUSBToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToUSBToolStripMenuItem.Name = "saveToUSBToolStripMenuItem";
            this.saveToUSBToolStripMenuItem.Size = new System.Drawing.Size(546, 38);
            this.saveToUSBToolStripMenuItem.Text = "Save to USB";
            this.saveToUSBToolStripMenuItem.Click += new System.EventHandler(this.saveAsUsbToolStripMenuItem_Click);
            // 
            // toolStripMenuItemEdit
            // 
            this.toolStripMenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator9,
            this.fontIncreaseToolStripMenuItem,
            this.fontDecreaseToolStripMenuItem,
            this.toolStripSeparator10,
            this.findToolStripMenuItem,
            this.findNextToolStripMenuItem,
            this.findPreviousToolStripMenuItem,
            this.repleaceToolStripMenuItem,
            this.goToLineToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.toolStripSeparator11,
            this.deleteToolStripMenuItem});
            this.toolStripMenuItemEdit.Image = Repetrel.Properties.Resources.edit_32x32;
            this.toolStripMenuItemEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemEdit.Name = "toolStripMenuItemEdit";
            this.toolStripMenuItemEdit.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemEdit.Text = "Edit";
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = Repetrel.Properties.Resources.cut_32x32;
            this.cutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.cutToolStripMenuItem.Text = "Cut  (Ctrl+X)";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonCut_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = Repetrel.Properties.Resources.copy_32x32;
            this.copyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.copyToolStripMenuItem.Text = "Copy  (Ctrl+C)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = Repetrel.Properties.Resources.paste_32x32;
            this.pasteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.pasteToolStripMenuItem.Text = "Paste  (Ctrl+V)";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(289, 6);
            // 
            // fontIncreaseToolStripMenuItem
            // 
            this.fontIncreaseToolStripMenuItem.Image = Repetrel.Properties.Resources.fontinc_32x32;
            this.fontIncreaseToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fontIncreaseToolStripMenuItem.Name = "fontIncreaseToolStripMenuItem";
            this.fontIncreaseToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.fontIncreaseToolStripMenuItem.Text = "Font Increase (Ctrl++)";
            this.fontIncreaseToolStripMenuItem.Click += new System.EventHandler(this.fontIncToolStripMenuItem_Click);
            // 
            // fontDecreaseToolStripMenuItem
            // 
            this.fontDecreaseToolStripMenuItem.Image = Repetrel.Properties.Resources.fontdec_32x32;
            this.fontDecreaseToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fontDecreaseToolStripMenuItem.Name = "fontDecreaseToolStripMenuItem";
            this.fontDecreaseToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.fontDecreaseToolStripMenuItem.Text = "Font Decrease (Ctrl +-)";
            this.fontDecreaseToolStripMenuItem.Click += new System.EventHandler(this.fontDecToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(289, 6);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Image = Repetrel.Properties.Resources.find_32x32;
            this.findToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.findToolStripMenuItem.Text = "Find";
            this.findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // findNextToolStripMenuItem
            // 
            this.findNextToolStripMenuItem.Image = Repetrel.Properties.Resources.findnext_32x32;
            this.findNextToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.findNextToolStripMenuItem.Name = "findNextToolStripMenuItem";
            this.findNextToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.findNextToolStripMenuItem.Text = "Find Next";
            this.findNextToolStripMenuItem.Click += new System.EventHandler(this.findNextToolStripMenuItem_Click);
            // 
            // findPreviousToolStripMenuItem
            // 
            this.findPreviousToolStripMenuItem.Image = Repetrel.Properties.Resources.findprevious_32x32;
            this.findPreviousToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.findPreviousToolStripMenuItem.Name = "findPreviousToolStripMenuItem";
            this.findPreviousToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.findPreviousToolStripMenuItem.Text = "Find Previous";
            this.findPreviousToolStripMenuItem.Click += new System.EventHandler(this.findPrevToolStripMenuItem_Click);
            // 
            // repleaceToolStripMenuItem
            // 
            this.repleaceToolStripMenuItem.Image = Repetrel.Properties.Resources.replace_32x32;
            this.repleaceToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.repleaceToolStripMenuItem.Name = "repleaceToolStripMenuItem";
            this.repleaceToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.repleaceToolStripMenuItem.Text = "Replace";
            this.repleaceToolStripMenuItem.Click += new System.EventHandler(this.replaceToolStripMenuItem_Click);
            // 
            // goToLineToolStripMenuItem
            // 
            this.goToLineToolStripMenuItem.Image = Repetrel.Properties.Resources.goto_32x32;
            this.goToLineToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.goToLineToolStripMenuItem.Name = "goToLineToolStripMenuItem";
            this.goToLineToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.goToLineToolStripMenuItem.Text = "Go to Line";
            this.goToLineToolStripMenuItem.Click += new System.EventHandler(this.gotoLineToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Image = Repetrel.Properties.Resources.selectall_32x32;
            this.selectAllToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(289, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = Repetrel.Properties.Resources.remove_32x32;
            this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(292, 42);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSplitGcode
            // 
            this.toolStripMenuItemSplitGcode.Image = Repetrel.Properties.Resources.split_32x32;
            this.toolStripMenuItemSplitGcode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemSplitGcode.Name = "toolStripMenuItemSplitGcode";
            this.toolStripMenuItemSplitGcode.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemSplitGcode.Text = "Split Gcode  (Ctrl+I)";
            this.toolStripMenuItemSplitGcode.Click += new System.EventHandler(this.splitGcodeToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(543, 6);
            // 
            // toolStripMenuItemLayerSelect
            // 
            this.toolStripMenuItemLayerSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentLayerToolStripMenuItem,
            this.nextLayerToolStripMenuItem,
            this.previousLayerToolStripMenuItem,
            this.selectCurrentLayerToolStripMenuItem,
            this.selectFromLineToEndToolStripMenuItem});
            this.toolStripMenuItemLayerSelect.Image = Repetrel.Properties.Resources.layersel_32x32;
            this.toolStripMenuItemLayerSelect.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemLayerSelect.Name = "toolStripMenuItemLayerSelect";
            this.toolStripMenuItemLayerSelect.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemLayerSelect.Text = "Select Layer ";
            // 
            // currentLayerToolStripMenuItem
            // 
            this.currentLayerToolStripMenuItem.Name = "currentLayerToolStripMenuItem";
            this.currentLayerToolStripMenuItem.Size = new System.Drawing.Size(340, 30);
            this.currentLayerToolStripMenuItem.Text = "Goto Current Layer  (Ctrl+L)";
            this.currentLayerToolStripMenuItem.Click += new System.EventHandler(this.currentLayerToolStripMenuItem_Click);
            // 
            // nextLayerToolStripMenuItem
            // 
            this.nextLayerToolStripMenuItem.Name = "nextLayerToolStripMenuItem";
            this.nextLayerToolStripMenuItem.Size = new System.Drawing.Size(340, 30);
            this.nextLayerToolStripMenuItem.Text = "Goto Next Layer  (Ctrl+K)";
            this.nextLayerToolStripMenuItem.Click += new System.EventHandler(this.nextLayerToolStripMenuItem_Click);
            // 
            // previousLayerToolStripMenuItem
            // 
            this.previousLayerToolStripMenuItem.Name = "previousLayerToolStripMenuItem";
            this.previousLayerToolStripMenuItem.Size = new System.Drawing.Size(340, 30);
            this.previousLayerToolStripMenuItem.Text = "Goto Previous Layer  (Ctrl+J)";
            this.previousLayerToolStripMenuItem.Click += new System.EventHandler(this.previousLayerToolStripMenuItem_Click);
            // 
            // selectCurrentLayerToolStripMenuItem
            // 
            this.selectCurrentLayerToolStripMenuItem.Name = "selectCurrentLayerToolStripMenuItem";
            this.selectCurrentLayerToolStripMenuItem.Size = new System.Drawing.Size(340, 30);
            this.selectCurrentLayerToolStripMenuItem.Text = "Select Current Layer";
            this.selectCurrentLayerToolStripMenuItem.Click += new System.EventHandler(this.layerSelectToolStripMenuItem_Click);
            // 
            // selectFromLineToEndToolStripMenuItem
            // 
            this.selectFromLineToEndToolStripMenuItem.Name = "selectFromLineToEndToolStripMenuItem";
            this.selectFromLineToEndToolStripMenuItem.Size = new System.Drawing.Size(340, 30);
            this.selectFromLineToEndToolStripMenuItem.Text = "Select From Next Layer  to End";
            this.selectFromLineToEndToolStripMenuItem.Click += new System.EventHandler(this.selectFromLineToEndToolStripMenuItem_Click);
            // 
            // toolStripMenuItemPerimeter
            // 
            this.toolStripMenuItemPerimeter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectCurrentPerimeterToolStripMenuItem,
            this.selectPreviousPerimeterToolStripMenuItem,
            this.selectNextPerimeterToolStripMenuItem,
            this.convertPerimeterToFiberToolStripMenuItem,
            this.convertFiberToPerimeterToolStripMenuItem});
            this.toolStripMenuItemPerimeter.Image = Repetrel.Properties.Resources.perimeter_32x32;
            this.toolStripMenuItemPerimeter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemPerimeter.Name = "toolStripMenuItemPerimeter";
            this.toolStripMenuItemPerimeter.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemPerimeter.Text = "Select Perimeter";
            // 
            // selectCurrentPerimeterToolStripMenuItem
            // 
            this.selectCurrentPerimeterToolStripMenuItem.Name = "selectCurrentPerimeterToolStripMenuItem";
            this.selectCurrentPerimeterToolStripMenuItem.Size = new System.Drawing.Size(435, 30);
            this.selectCurrentPerimeterToolStripMenuItem.Text = "Select Current Perimeter  (Ctrl+M)";
            this.selectCurrentPerimeterToolStripMenuItem.Click += new System.EventHandler(this.selectCurrentPerimeterToolStripMenuItem_Click);
            // 
            // selectPreviousPerimeterToolStripMenuItem
            // 
            this.selectPreviousPerimeterToolStripMenuItem.Name = "selectPreviousPerimeterToolStripMenuItem";
            this.selectPreviousPerimeterToolStripMenuItem.Size = new System.Drawing.Size(435, 30);
            this.selectPreviousPerimeterToolStripMenuItem.Text = "Select Previous Perimeter   (Ctrl+[)";
            this.selectPreviousPerimeterToolStripMenuItem.Click += new System.EventHandler(this.selectPreviousPerimeterToolStripMenuItem_Click);
            // 
            // selectNextPerimeterToolStripMenuItem
            // 
            this.selectNextPerimeterToolStripMenuItem.Name = "selectNextPerimeterToolStripMenuItem";
            this.selectNextPerimeterToolStripMenuItem.Size = new System.Drawing.Size(435, 30);
            this.selectNextPerimeterToolStripMenuItem.Text = "Select Next Perimeter  (Ctrl+])";
            this.selectNextPerimeterToolStripMenuItem.Click += new System.EventHandler(this.selectNextPerimeterToolStripMenuItem_Click);
            // 
            // convertPerimeterToFiberToolStripMenuItem
            // 
            this.convertPerimeterToFiberToolStripMenuItem.Name = "convertPerimeterToFiberToolStripMenuItem";
            this.convertPerimeterToFiberToolStripMenuItem.Size = new System.Drawing.Size(435, 30);
            this.convertPerimeterToFiberToolStripMenuItem.Text = "Convert Perimeter To Fiber  (Ctrl+B)";
            this.convertPerimeterToFiberToolStripMenuItem.Click += new System.EventHandler(this.convertPerimeterToFiberToolStripMenuItem_Click);
            // 
            // convertFiberToPerimeterToolStripMenuItem
            // 
            this.convertFiberToPerimeterToolStripMenuItem.Name = "convertFiberToPerimeterToolStripMenuItem";
            this.convertFiberToPerimeterToolStripMenuItem.Size = new System.Drawing.Size(435, 30);
            this.convertFiberToPerimeterToolStripMenuItem.Text = "Convert Fiber To perimeter  (Ctrl+Shift+B)";
            this.convertFiberToPerimeterToolStripMenuItem.Click += new System.EventHandler(this.convertFiberToPerimeterToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(543, 6);
            // 
            // toolStripMenuItemAddToG54
            // 
            this.toolStripMenuItemAddToG54.Image = Repetrel.Properties.Resources.g54_32x32;
            this.toolStripMenuItemAddToG54.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemAddToG54.Name = "toolStripMenuItemAddToG54";
            this.toolStripMenuItemAddToG54.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemAddToG54.Text = "Apply To G54 Offset";
            this.toolStripMenuItemAddToG54.Click += new System.EventHandler(this.toolStripMenuItemApplyToG54_Click);
            // 
            // toolStripMenuItemInsertTo54
            // 
            this.toolStripMenuItemInsertTo54.Image = Repetrel.Properties.Resources.g54_32x32;
            this.toolStripMenuItemInsertTo54.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemInsertTo54.Name = "toolStripMenuItemInsertTo54";
            this.toolStripMenuItemInsertTo54.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemInsertTo54.Text = "Insert To G54 Offset";
            this.toolStripMenuItemInsertTo54.Click += new System.EventHandler(this.toolStripMenuItemInsertTo54_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(543, 6);
            // 
            // toolStripMenuItemRefreshGcode
            // 
            this.toolStripMenuItemRefreshGcode.Image = Repetrel.Properties.Resources.refresh_32x32;
            this.toolStripMenuItemRefreshGcode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemRefreshGcode.Name = "toolStripMenuItemRefreshGcode";
            this.toolStripMenuItemRefreshGcode.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemRefreshGcode.Text = "Refresh GCode";
            this.toolStripMenuItemRefreshGcode.Click += new System.EventHandler(this.refreshGcodeToolStripMenuItem_Click);
            // 
            // commentOutToolStripMenuItem
            // 
            this.commentOutToolStripMenuItem.Image = Repetrel.Properties.Resources.comment_32x32;
            this.commentOutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.commentOutToolStripMenuItem.Name = "commentOutToolStripMenuItem";
            this.commentOutToolStripMenuItem.Size = new System.Drawing.Size(546, 38);
            this.commentOutToolStripMenuItem.Text = "Comment Out";
            this.commentOutToolStripMenuItem.Click += new System.EventHandler(this.commentOutToolStripMenuItem_Click);
            // 
            // toolStripMenuItemAddHeadType
            // 
            this.toolStripMenuItemAddHeadType.Name = "toolStripMenuItemAddHeadType";
            this.toolStripMenuItemAddHeadType.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemAddHeadType.Text = "Add Head Type for Tx";
            this.toolStripMenuItemAddHeadType.Click += new System.EventHandler(this.toolStripMenuItemAddHeadType_Click);
            // 
            // toolStripMenuItemRemoveLineNumber
            // 
            this.toolStripMenuItemRemoveLineNumber.Name = "toolStripMenuItemRemoveLineNumber";
            this.toolStripMenuItemRemoveLineNumber.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemRemoveLineNumber.Text = "Remove off Line Number";
            this.toolStripMenuItemRemoveLineNumber.Click += new System.EventHandler(this.toolStripMenuItemRemoveLineNumber_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(543, 6);
            // 
            // toolStripMenuItemSendToPrint
            // 
            this.toolStripMenuItemSendToPrint.Name = "toolStripMenuItemSendToPrint";
            this.toolStripMenuItemSendToPrint.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemSendToPrint.Text = "Send Selected text to print";
            this.toolStripMenuItemSendToPrint.Click += new System.EventHandler(this.toolStripMenuItemSendToPrint_Click);
            // 
            // toolStripMenuItemSendTextToPrintWithoutJob
            // 
            this.toolStripMenuItemSendTextToPrintWithoutJob.Name = "toolStripMenuItemSendTextToPrintWithoutJob";
            this.toolStripMenuItemSendTextToPrintWithoutJob.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemSendTextToPrintWithoutJob.Text = "Send Selected Text to print without starting Job";
            this.toolStripMenuItemSendTextToPrintWithoutJob.Click += new System.EventHandler(this.toolStripMenuItemSendTextToPrintWithoutJob_Click);
            // 
            // toolStripMenuItemSendAllTextToPrintWithoutJob
            // 
            this.toolStripMenuItemSendAllTextToPrintWithoutJob.Name = "toolStripMenuItemSendAllTextToPrintWithoutJob";
            this.toolStripMenuItemSendAllTextToPrintWithoutJob.Size = new System.Drawing.Size(546, 38);
            this.toolStripMenuItemSendAllTextToPrintWithoutJob.Text = "Send All Text from Editor To print without starting job";
            this.toolStripMenuItemSendAllTextToPrintWithoutJob.Click += new System.EventHandler(this.toolStripMenuItemSendAllTextToPrintWithoutJob_Click);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 100;
            this.toolTip.ReshowDelay = 100;
            // 
            // scrollRows
            // 
            this.scrollRows.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollRows.Location = new System.Drawing.Point(783, 25);
            this.scrollRows.Name = "scrollRows";
            this.scrollRows.Size = new System.Drawing.Size(17, 408);
            this.scrollRows.TabIndex = 8;
            this.scrollRows.ValueChanged += new System.EventHandler(this.scrollRows_ValueChanged);
            // 
            // scrollColumns
            // 
            this.scrollColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollColumns.Location = new System.Drawing.Point(0, 433);
            this.scrollColumns.Name = "scrollColumns";
            this.scrollColumns.Size = new System.Drawing.Size(783, 17);
            this.scrollColumns.TabIndex = 9;
            this.scrollColumns.ValueChanged += new System.EventHandler(this.scrollColumns_ValueChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripSeparator5,
            this.toolStripButtonCut,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripSeparator6,
            this.toolStripButtonSearch,
            this.toolStripButtonComment,
            this.toolStripButtonRefresh});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 39);
            this.toolStrip1.TabIndex = 11;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpen.Image = Repetrel.Properties.Resources.open_32x32;
            this.toolStripButtonOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonOpen.Text = "toolStripButton1";
            this.toolStripButtonOpen.ToolTipText = "Open";
            this.toolStripButtonOpen.Click += new System.EventHandler(this.toolStripButtonOpen_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Image = Repetrel.Properties.Resources.save_32x32;
            this.toolStripButtonSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonSave.Text = "toolStripButton2";
            this.toolStripButtonSave.ToolTipText = "Save";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonCut
            // 
            this.toolStripButtonCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCut.Image = Repetrel.Properties.Resources.cut_32x32;
            this.toolStripButtonCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonCut.Text = "toolStripButton5";
            this.toolStripButtonCut.ToolTipText = "Cut";
            this.toolStripButtonCut.Click += new System.EventHandler(this.toolStripButtonCut_Click);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = Repetrel.Properties.Resources.copy_32x32;
            this.toolStripButtonCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonCopy.Text = "toolStripButton4";
            this.toolStripButtonCopy.ToolTipText = "Copy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Image = Repetrel.Properties.Resources.paste_32x32;
            this.toolStripButtonPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonPaste.Text = "toolStripButton6";
            this.toolStripButtonPaste.ToolTipText = "Paste";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonSearch
            // 
            this.toolStripButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearch.Image = Repetrel.Properties.Resources.find_32x32;
            this.toolStripButtonSearch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSearch.Name = "toolStripButtonSearch";
            this.toolStripButtonSearch.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonSearch.Text = "toolStripButton3";
            this.toolStripButtonSearch.ToolTipText = "Find";
            this.toolStripButtonSearch.Click += new System.EventHandler(this.toolStripButtonSearch_Click);
            // 
            // toolStripButtonComment
            // 
            this.toolStripButtonComment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonComment.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonComment.Image")));
            this.toolStripButtonComment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonComment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonComment.Name = "toolStripButtonComment";
            this.toolStripButtonComment.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonComment.Text = "toolStripButton7";
            this.toolStripButtonComment.ToolTipText = "Comment/Uncomment";
            this.toolStripButtonComment.Click += new System.EventHandler(this.toolStripButtonComment_Click);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Image = Repetrel.Properties.Resources.moterrun_32x32;
            this.toolStripButtonRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonRefresh.Text = "toolStripButton8";
            this.toolStripButtonRefresh.ToolTipText = "Realtime Refresh option";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // editor
            // 
            this.editor.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.editor.ContextMenuStrip = this.contextMenuStrip;
            this.editor.Location = new System.Drawing.Point(0, 39);
            this.editor.Name = "editor";
            this.editor.Size = new System.Drawing.Size(800, 411);
            this.editor.TabIndex = 7;
            this.editor.Text = "doubleBufferPanel1";
            this.SizeChanged += new System.EventHandler(this.editor_SizeChanged);
            this.editor.Click += new System.EventHandler(this.editor_Click);
            this.editor.Paint += new System.Windows.Forms.PaintEventHandler(this.editor_Paint);
            this.editor.Enter += new System.EventHandler(this.RepetierEditor_Enter);
            this.editor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RepetierEditor_KeyDown);
            this.editor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RepetierEditor_KeyPress);
            this.editor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.editor_KeyUp);
            this.editor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.editor_MouseClick);
            this.editor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.editor_MouseDown);
            this.editor.MouseEnter += new System.EventHandler(this.editor_MouseEnter);
            this.editor.MouseLeave += new System.EventHandler(this.editor_MouseLeave);
            this.editor.MouseHover += new System.EventHandler(this.editor_MouseHover);
            this.editor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.editor_MouseMove);
            this.editor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.editor_MouseUp);
            this.editor.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.editor_PreviewKeyDown);
            // 
            // GcodeEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.scrollColumns);
            this.Controls.Add(this.scrollRows);
            this.Controls.Add(this.editor);
            this.Controls.Add(this.toolStrip1);
            this.Name = "GcodeEditor";
            this.Size = new System.Drawing.Size(800, 450);
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Undo

        /// <summary>
        /// Only one kind of edit is recorded: replacing a span with new text. Inserts and deletes
        /// are the cases where one side is empty.
        /// </summary>
        public enum UndoAction
        {
            ReplaceSelection = 1
        }

        /// <summary>
        /// One reversible edit. The span from (col,row) to (selCol,selRow), in either order, held
        /// oldtext before the edit, and text was then placed at the start of that span. UndoAction
        /// removes text and restores oldtext; RedoAction removes oldtext and puts text back.
        /// Positions are absolute, so entries only match the rows they name when replayed in stack
        /// order.
        /// </summary>
        public class Undo
        {
            private int col;
            private int row;
            private int selCol;
            private int selRow;
            /// <summary>
            /// New text placed by the edit; empty for deletions.
            /// </summary>
            private string text;
            /// <summary>
            /// Text the edit removed; empty for plain inserts.
            /// </summary>
            private string oldtext;
            private GcodeEditor.UndoAction action;

            /// <summary>
            /// Arguments in order: action, new text, old text, cursor column and row, anchor column
            /// and row.
            /// </summary>
            public Undo(GcodeEditor.UndoAction act, string t, string ot, int c, int r, int sc, int sr)
            {
                action = act;
                text = t;
                oldtext = ot;
                col = c;
                row = r;
                selCol = sc;
                selRow = sr;
            }

            /// <summary>
            /// Removes the span from (cstart,rstart) to (cend,rend) the way the editor's
            /// DeleteSelection does, but without clamping, undo recording or change notification.
            /// Cursor and anchor end at the span start.
            /// </summary>
            public void DeleteSelection(GcodeEditor e, int cstart, int rstart, int cend, int rend)
            {
                e.gcodeBytesList[rstart] = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(e.gcodeBytesList[rstart]).Substring(0, cstart) + Encoding.ASCII.GetString(e.gcodeBytesList[rend]).Substring(cend));
                if (rend > rstart) e.gcodeBytesList.RemoveRange(rstart + 1, rend - rstart);
                e.selRow = e.row = rstart;
                e.selCol = e.col = cstart;
                if (e.gcodeBytesList.Count == 0) e.Clear();
            }

            /// <summary>
            /// Inserts s at the start of this entry's span, splitting the row as the editor's
            /// InsertString does. It writes _row and _col directly and leaves the cursor after the
            /// inserted text.
            /// </summary>
            private void InsertString(GcodeEditor e, string s)
            {
                int firstRow = row, firstCol = col;
                int lastRow = selRow, lastCol = selCol;
                if (row > selRow || (row == selRow && col > selCol))
                {
                    firstRow = selRow; firstCol = selCol;
                    lastRow = row; lastCol = col;
                }
                e._row = firstRow;
                e._col = firstCol;
                s = s.Replace("\r\n", "\n");
                s = s.Replace('\r', '\n');
                string[] lines = s.Split(new char[] { '\n' });
                // e.row equals firstRow here, because _row was just set.
                string l = Encoding.ASCII.GetString(e.gcodeBytesList[e.row]);
                if (e.col > l.Length)
                    e.col = l.Length;
                lines[0] = l.Substring(0, e.col) + lines[0];
                int p = lines[lines.Length - 1].Length;
                lines[lines.Length - 1] = lines[lines.Length - 1] + l.Substring(e.col);
                e.col = p;
                e.gcodeBytesList[firstRow] = Encoding.ASCII.GetBytes(lines[0]);
                string[] lines2 = new string[lines.Length - 1];
                for (int i = 1; i < lines.Length; i++)
                {
                    lines2[i - 1] = lines[i];
                }
                if (lines.Length > 1)
                {
                    for (int i = 0; i < lines2.Length; i++)
                        e.gcodeBytesList.Insert(e.row + 1 + i, Encoding.ASCII.GetBytes(lines2[i]));
                }
                // The cursor moves down by the number of line breaks in s.
                e.row += lines.Length - 1;
            }

            /// <summary>
            /// Computes, without changing anything, where s would end if inserted at the start of
            /// this entry's span. The row is the start row plus the line breaks in s; the column is
            /// prefix plus s for one line, otherwise the last piece's length. Starting at column 4
            /// of row 2, 'AB' ends at column 6 of row 2 and "A\nBC" at column 2 of row 3.
            /// </summary>
            private void EndPos(GcodeEditor e, string s, out int cpos, out int rpos)
            {
                int firstRow = row, firstCol = col;
                int lastRow = selRow, lastCol = selCol;
                if (row > selRow || (row == selRow && col > selCol))
                {
                    firstRow = selRow; firstCol = selCol;
                    lastRow = row; lastCol = col;
                }
                s = s.Replace("\r\n", "\n");
                s = s.Replace('\r', '\n');
                string[] lines = s.Split(new char[] { '\n' });
                string l = Encoding.ASCII.GetString(e.gcodeBytesList[firstRow]);
                if (firstCol > l.Length)
                    firstCol = l.Length;
                lines[0] = l.Substring(0, firstCol) + lines[0];
                if (lines.Length == 1)
                    cpos = lines[0].Length;
                else
                    cpos = lines[lines.Length - 1].Length;
                rpos = firstRow + lines.Length - 1;
            }

            /// <summary>
            /// Reverses the edit. The inserted text runs from the span start to EndPos(text), so
            /// that range is deleted, oldtext is reinserted at the span start, and the cursor
            /// returns to its recorded place. Typing 'X' at column 3 records text 'X' and empty
            /// oldtext; undo deletes columns 3..4 and inserts nothing.
            /// </summary>
            public void UndoAction(GcodeEditor e)
            {
                int firstRow = row, firstCol = col;
                int lastRow = selRow, lastCol = selCol;
                if (row > selRow || (row == selRow && col > selCol))
                {
                    firstRow = selRow; firstCol = selCol;
                    lastRow = row; lastCol = col;
                }
                int cend, rend;
                EndPos(e, text, out cend, out rend);
                DeleteSelection(e, firstCol, firstRow, cend, rend);
                InsertString(e, oldtext);
                // Restores the recorded cursor; PositionShowCursor(true,false) then puts the
                // anchor on it.
                e.row = row;
                e.col = col;
                e.PositionShowCursor(true, false);
                e.parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Edit;
                // Without force, so the usual checks in Changed apply, IsRefreshGcode included.
                e.Changed(false);
            }

            /// <summary>
            /// Reapplies the edit: cursor and anchor are placed on the recorded span, the span is
            /// deleted, text is inserted at its start, and the cursor goes to the end of the
            /// insert, or to the span start when text is empty.
            /// </summary>
            public void RedoAction(GcodeEditor e)
            {
                int firstRow = row, firstCol = col;
                int lastRow = selRow, lastCol = selCol;
                if (row > selRow || (row == selRow && col > selCol))
                {
                    firstRow = selRow; firstCol = selCol;
                    lastRow = row; lastCol = col;
                }
                // Writes the backing fields directly, bypassing the row setter.
                e._row = row;
                e._col = col;
                e.selCol = selCol;
                e.selRow = selRow;
                DeleteSelection(e, firstCol, firstRow, lastCol, lastRow);
                InsertString(e, text);
                if (text.Length == 0)
                {
                    e.row = firstRow;
                    e.col = firstCol;
                }
                else
                {
                    int cpos, rpos;
                    EndPos(e, text, out cpos, out rpos);
                    e.row = rpos;
                    e.col = cpos;
                }
                e.PositionShowCursor(true, false);
                // Redo marks the owner's status as Read, while undo marks it Edit.
                e.parentObject.UpdateGcodeStatus = UpdateGcodeStatus.Read;
                e.Changed(false);
            }
        }

        /// <summary>
        /// Holds the editor's undo and redo stacks and a saved copy of its view state. The stacks
        /// are linked lists used through AddFirst and RemoveFirst. At most 100 undo entries are
        /// kept, the oldest dropped first, and any new edit clears the redo stack.
        /// </summary>
        public class Content
        {
            /// <summary>
            /// Separate row list used by the Text property and handed to the editor by ToActive.
            /// </summary>
            public List<byte[]> textArray;
            private bool hasSel;
            private int col = 0;
            private int row = 0;
            private int selCol = 0;
            private int selRow = 0;
            private int topRow = 0;
            private int topCol = 0;
            /// <summary>
            /// Newest entry first in both lists.
            /// </summary>
            private LinkedList<GcodeEditor.Undo> undo = new LinkedList<GcodeEditor.Undo>();
            private LinkedList<GcodeEditor.Undo> redo = new LinkedList<GcodeEditor.Undo>();
            /// <summary>
            /// The editor whose fields undo, redo, FromActive and ToActive operate on.
            /// </summary>
            private GcodeEditor editor = null;

            public Content(GcodeEditor e)
            {
                textArray = new List<byte[]>();
                editor = e;
            }

            /// <summary>
            /// Same split and join rules as the editor's Text, applied to textArray; setting it
            /// resets the stored positions.
            /// </summary>
            public string Text
            {
                get
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (byte[] ln in textArray) sb.AppendLine(Encoding.ASCII.GetString(ln));
                    return sb.ToString();
                }
                set
                {
                    string[] lines = value.Replace("\r\n", "\n").Replace('\r', '\n').Split(new char[] { '\n' });
                    textArray.Clear();
                    if (lines.Length == 0) lines = new[] { "" };
                    foreach (string l in lines)
                    {
                        textArray.Add(Encoding.ASCII.GetBytes(l));
                    }
                    row = col = topRow = topCol = selRow = selCol = 0;
                }
            }

            /// <summary>
            /// Zeroes the stored positions and clears the stored selection flag.
            /// </summary>
            public void ResetPos()
            {
                col = row = selCol = selRow = topCol = topRow = 0;
                hasSel = false;
            }

            /// <summary>
            /// Snapshot of the editor's cursor, anchor, scroll position and selection flag; the
            /// rows themselves are not taken.
            /// </summary>
            public void FromActive()
            {
                col = editor._col;
                row = editor._row;
                selCol = editor.selCol;
                selRow = editor.selRow;
                topCol = editor.topCol;
                topRow = editor.topRow;
                hasSel = editor.hasSel;
            }

            /// <summary>
            /// Makes this Content the editor's active one. textArray becomes the editor's row list
            /// (the same list object), the stored positions are restored, and the view is
            /// repainted.
            /// </summary>
            public void ToActive()
            {
                editor.gcodeBytesList = textArray;
                editor._col = col;
                editor._row = row;
                editor._topRow = topRow;
                editor._topCol = topCol;
                editor.selCol = selCol;
                editor.selRow = selRow;
                editor.hasSel = hasSel;
                editor.cur = this;
                editor.PositionShowCursor(true, false);
                UpdateUndoButtons();
            }

            public void UpdateUndoButtons()
            {
            }

            /// <summary>
            /// Empties both stacks; the Text setter and ReadFile call it when new text is loaded.
            /// </summary>
            public void ClearUndo()
            {
                undo.Clear();
                redo.Clear();
                UpdateUndoButtons();
            }

            /// <summary>
            /// Moves the newest entry to the redo stack before applying it, so a following Redo
            /// applies the same entry again.
            /// </summary>
            public void Undo()
            {
                if (undo.Count > 0)
                {
                    GcodeEditor.Undo u = undo.First.Value;
                    undo.RemoveFirst();
                    redo.AddFirst(u);
                    u.UndoAction(editor);
                }
                UpdateUndoButtons();
            }

            /// <summary>
            /// Moves the newest redo entry back onto the undo stack and reapplies it.
            /// </summary>
            public void Redo()
            {
                if (redo.Count > 0)
                {
                    GcodeEditor.Undo u = redo.First.Value;
                    redo.RemoveFirst();
                    undo.AddFirst(u);
                    u.RedoAction(editor);
                }
                UpdateUndoButtons();
            }

            /// <summary>
            /// New entries go on the front; beyond 100 the oldest is dropped. Clearing redo means
            /// that a new edit made after an undo discards the undone steps.
            /// </summary>
            public void AddUndo(GcodeEditor.Undo u)
            {
                undo.AddFirst(u);
                if (undo.Count > 100) undo.RemoveLast();
                redo.Clear();
                UpdateUndoButtons();
            }
        }

        #endregion
    }
}
