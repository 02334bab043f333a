// Replaces the program's own HyrelPrinterControls.BIASItemCtrl and BIAS_FUNCTIONTYPE, which no
// file held: one row of the scaffold's gradient (bias) settings, and the G-code it gives.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace HyrelPrinterControls
{
    /// <summary>
    /// What a bias row changes. LINEAR sets nothing by itself; LAYERHEIGHTCONTROL is read by the
    /// scaffold panel from Start, Delta and Maximum; the others give a G-code line.
    /// </summary>
    public enum BIAS_FUNCTIONTYPE
    {
        LINEAR,
        TEMP_CONTROL,
        SPEED_CONTROL,
        FAN_CONTROL,
        BRIGHTNESS_CONTROL,
        DWELL_COMMAND,
        AREA_M666,
        AREA_M669,
        LAYERHEIGHTCONTROL,
        CORNER_V_CONTROL
    }

    /// <summary>
    /// One bias row: when it applies (EnableType: NORMAL is off, COPY steps once per scaffold
    /// copy, LAYER once per layer, LINE once per point of a path), what it changes (Function),
    /// for which head (Head, a head command such as "T11", picked from RquestHeadCommandList),
    /// the value at step 0 (Start), the change per step (Delta), the limit the value stops at
    /// (Maximum; 0 means none), and the colour of the scaffold preview (BIASColor; black means
    /// none). Any change made in the row raises ChangedValueEvent.
    /// </summary>
    public class BIASItemCtrl : UserControl
    {
        private static readonly string[] EnableTypes = { "NORMAL", "COPY", "LAYER", "LINE" };

        private readonly ComboBox cbEnableType = new ComboBox();
        private readonly ComboBox cbFunction = new ComboBox();
        private readonly ComboBox cbHead = new ComboBox();
        private readonly NumericUpDown nudStart = new NumericUpDown();
        private readonly NumericUpDown nudDelta = new NumericUpDown();
        private readonly NumericUpDown nudMaximum = new NumericUpDown();
        private readonly Button btnColor = new Button();
        private bool settingValues;

        public event EventHandler ChangedValueEvent;

        /// <summary>
        /// Asked for the head commands each time the head list opens.
        /// </summary>
        public Func<List<string>> RquestHeadCommandList;

        public BIASItemCtrl()
        {
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.Dock = DockStyle.Fill;
            row.WrapContents = false;

            cbEnableType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbEnableType.Items.AddRange(EnableTypes);
            cbEnableType.SelectedIndex = 0;
            cbEnableType.Width = 80;
            cbFunction.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (BIAS_FUNCTIONTYPE function in Enum.GetValues(typeof(BIAS_FUNCTIONTYPE)))
                cbFunction.Items.Add(function);
            cbFunction.SelectedIndex = 0;
            cbFunction.Width = 150;
            cbHead.Width = 80;
            cbHead.DropDown += (s, e) =>
            {
                if (RquestHeadCommandList == null) return;
                string head = cbHead.Text;
                cbHead.Items.Clear();
                foreach (string command in RquestHeadCommandList())
                    cbHead.Items.Add(command);
                cbHead.Text = head;
            };
            foreach (NumericUpDown nud in new[] { nudStart, nudDelta, nudMaximum })
            {
                nud.Minimum = -100000;
                nud.Maximum = 100000;
                nud.DecimalPlaces = 3;
                nud.Increment = 0.1m;
                nud.Width = 80;
                nud.ValueChanged += OnValueChanged;
            }
            btnColor.Width = 40;
            btnColor.Click += (s, e) =>
            {
                using (ColorDialog dialog = new ColorDialog())
                {
                    dialog.Color = BIASColor;
                    if (dialog.ShowDialog() == DialogResult.OK) BIASColor = dialog.Color;
                }
            };
            cbEnableType.SelectedIndexChanged += OnValueChanged;
            cbFunction.SelectedIndexChanged += OnValueChanged;
            cbHead.TextChanged += OnValueChanged;

            row.Controls.AddRange(new Control[] { cbEnableType, cbFunction, cbHead, nudStart, nudDelta, nudMaximum, btnColor });
            Controls.Add(row);
            Height = 30;
        }

        public string EnableType
        {
            get { return (string)cbEnableType.SelectedItem; }
            set
            {
                int index = Array.FindIndex(EnableTypes, t => string.Equals(t, value, StringComparison.OrdinalIgnoreCase));
                cbEnableType.SelectedIndex = Math.Max(index, 0);
            }
        }

        public BIAS_FUNCTIONTYPE Function
        {
            get { return (BIAS_FUNCTIONTYPE)cbFunction.SelectedItem; }
            set { cbFunction.SelectedItem = value; }
        }

        public string Head
        {
            get { return cbHead.Text; }
            set { cbHead.Text = value ?? ""; }
        }

        public float Start
        {
            get { return (float)nudStart.Value; }
            set { SetNud(nudStart, value); }
        }

        public float Delta
        {
            get { return (float)nudDelta.Value; }
            set { SetNud(nudDelta, value); }
        }

        public float Maximum
        {
            get { return (float)nudMaximum.Value; }
            set { SetNud(nudMaximum, value); }
        }

        public Color BIASColor
        {
            get { return btnColor.BackColor; }
            set
            {
                btnColor.BackColor = value;
                OnValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The row's settings on one line, without '=', as the parameter files store them:
        /// EnableType;Function;Head;Start;Delta;Maximum;colour (its name, or #RRGGBB).
        /// </summary>
        public string GetValues()
        {
            return string.Join(";", EnableType, Function, Head,
                Start.ToString(CultureInfo.InvariantCulture), Delta.ToString(CultureInfo.InvariantCulture),
                Maximum.ToString(CultureInfo.InvariantCulture), ColorTranslator.ToHtml(BIASColor));
        }

        /// <summary>
        /// Takes back settings written by GetValues; a missing part, or a number that cannot be
        /// read, leaves that setting as it is. Raises ChangedValueEvent once.
        /// </summary>
        public void SetValues(string values)
        {
            string[] parts = (values ?? "").Split(';');
            settingValues = true;
            if (parts.Length > 0 && parts[0] != "") EnableType = parts[0];
            if (parts.Length > 1 && Enum.TryParse(parts[1], out BIAS_FUNCTIONTYPE function)) Function = function;
            if (parts.Length > 2) Head = parts[2];
            if (parts.Length > 3 && TryParse(parts[3], out float start)) Start = start;
            if (parts.Length > 4 && TryParse(parts[4], out float delta)) Delta = delta;
            if (parts.Length > 5 && TryParse(parts[5], out float maximum)) Maximum = maximum;
            if (parts.Length > 6 && parts[6] != "") BIASColor = ColorTranslator.FromHtml(parts[6]);
            settingValues = false;
            ChangedValueEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The G-code line for step index: a scaffold copy when copy is true, a layer otherwise.
        /// "" when the row is off, applies to the other kind of step, or its function gives no
        /// line. The value is Start + Delta × index, held at Maximum once it gets there. The head
        /// command is added to the lines that address a head. For example TEMP_CONTROL, COPY, head
        /// "T11", Start 200, Delta 5, Maximum 210 gives "M104 S205 T11" for copy 1 and
        /// "M104 S210 T11" from copy 2 on. CORNER_V_CONTROL gives a feed rate word, e.g. "F1500".
        /// </summary>
        public string GetGCode(int index, bool copy)
        {
            if (!string.Equals(EnableType, copy ? "COPY" : "LAYER", StringComparison.OrdinalIgnoreCase))
                return "";

            float value = Start + Delta * index;
            if (Maximum != 0)
                value = Delta >= 0 ? Math.Min(value, Maximum) : Math.Max(value, Maximum);
            string v = value.ToString("0.###", CultureInfo.InvariantCulture);
            string head = Head.Trim().Length > 0 ? " " + Head.Trim() : "";

            switch (Function)
            {
                case BIAS_FUNCTIONTYPE.TEMP_CONTROL:
                    return "M104 S" + v + head;
                case BIAS_FUNCTIONTYPE.FAN_CONTROL:
                    return "M106 S" + v + head;
                case BIAS_FUNCTIONTYPE.SPEED_CONTROL:
                    return "M231 S" + v;
                case BIAS_FUNCTIONTYPE.BRIGHTNESS_CONTROL:
                    return "M621 P" + v + head;
                case BIAS_FUNCTIONTYPE.DWELL_COMMAND:
                    return "G4 S" + v;
                case BIAS_FUNCTIONTYPE.AREA_M666:
                    return "M666 S" + v + head;
                case BIAS_FUNCTIONTYPE.AREA_M669:
                    return "M669 S" + v + head;
                case BIAS_FUNCTIONTYPE.CORNER_V_CONTROL:
                    return "F" + v;
                default:
                    return "";
            }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if (!settingValues) ChangedValueEvent?.Invoke(this, EventArgs.Empty);
        }

        private static void SetNud(NumericUpDown nud, float value)
        {
            nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, (decimal)value));
        }

        private static bool TryParse(string text, out float value)
        {
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
