// Replaces the program's own RightClickDialog, which no file held: the node-properties dialog that
// ProjectComposer.NodeSelection.cs (lockNode) opens for a tree node's object.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Repetrel
{
    /// <summary>
    /// The caller fills the controls from the object, shows the dialog and, after OK, reads locked,
    /// show and supressed, the two colours and the controls back. The opacity track bars hold the
    /// alpha of the face and edge colours (0 to 255); the colour buttons choose the colour and
    /// keep that alpha.
    /// </summary>
    public class RightClickDialog : Form
    {
        public bool locked;
        public bool show;
        public bool supressed;
        public Color FaceColor;
        public Color EdgeColor;

        public CheckBox CBLock = new CheckBox { Text = "Locked", AutoSize = true };
        public CheckBox CBShow = new CheckBox { Text = "Visible", AutoSize = true };
        public CheckBox CBSupress = new CheckBox { Text = "Suppressed", AutoSize = true };
        public CheckBox CBShowFaces = new CheckBox { Text = "Show faces", AutoSize = true };
        public CheckBox CBShowEdges = new CheckBox { Text = "Show edges", AutoSize = true };
        public Button buttonSelectFaceColor = new Button { Text = "Face colour", AutoSize = true };
        public Button buttonSelectEdgeColor = new Button { Text = "Edge colour", AutoSize = true };
        public TrackBar trackBarFaceOpacity = new TrackBar { Minimum = 0, Maximum = 255, TickFrequency = 32, Width = 200 };
        public TrackBar trackBarEdgeOpacity = new TrackBar { Minimum = 0, Maximum = 255, TickFrequency = 32, Width = 200 };
        public TextBox textBoxInputText = new TextBox { Width = 300 };

        /// <param name="composer">The control the dialog belongs to; it takes its font.</param>
        public RightClickDialog(bool visible, bool isLocked, bool isSupressed, Control composer)
        {
            show = visible;
            locked = isLocked;
            supressed = isSupressed;
            CBShow.Checked = visible;
            CBLock.Checked = isLocked;
            CBSupress.Checked = isSupressed;
            Text = "Properties";
            if (composer != null) Font = composer.Font;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                locked = CBLock.Checked;
                show = CBShow.Checked;
                supressed = CBSupress.Checked;
            };
            buttonSelectFaceColor.Click += (s, e) => FaceColor = PickColor(FaceColor, buttonSelectFaceColor);
            buttonSelectEdgeColor.Click += (s, e) => EdgeColor = PickColor(EdgeColor, buttonSelectEdgeColor);
            trackBarFaceOpacity.ValueChanged += (s, e) =>
                buttonSelectFaceColor.BackColor = FaceColor = Color.FromArgb(trackBarFaceOpacity.Value, FaceColor);
            trackBarEdgeOpacity.ValueChanged += (s, e) =>
                buttonSelectEdgeColor.BackColor = EdgeColor = Color.FromArgb(trackBarEdgeOpacity.Value, EdgeColor);

            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            layout.Controls.AddRange(new Control[]
            {
                new Label { Text = "Name", AutoSize = true }, textBoxInputText,
                CBLock, CBShow, CBSupress, CBShowFaces, CBShowEdges,
                buttonSelectFaceColor, new Label { Text = "Face opacity", AutoSize = true }, trackBarFaceOpacity,
                buttonSelectEdgeColor, new Label { Text = "Edge opacity", AutoSize = true }, trackBarEdgeOpacity,
                ok, cancel
            });
            Controls.Add(layout);
        }

        private Color PickColor(Color current, Button button)
        {
            using (var dialog = new ColorDialog { Color = Color.FromArgb(255, current) })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    current = Color.FromArgb(current.A, dialog.Color);
            }
            button.BackColor = current;
            return current;
        }
    }
}
