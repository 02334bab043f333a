// Replaces the program's own SafeLoader, which no file held: it puts values from an object into
// the parameter controls, written from its calls in ProjectComposer.GuiValues.cs and BioScaffoldPanel.cs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Repetrel
{
    /// <summary>
    /// Sets a control's value without raising its change handlers, so that loading an object into
    /// the GUI does not write the half-loaded values back. A number is clamped into the control's
    /// range, and a text that does not parse leaves the control as it is. A null control is skipped.
    /// The handlers are taken off the control's event list for the moment of the assignment and put
    /// back after it; under Mono that list is keyed by the static field "&lt;Event&gt;Event" of the
    /// control class. Where no such key is found the event fires as with a plain assignment.
    /// </summary>
    public class SafeLoader
    {
        private static readonly PropertyInfo EventsProperty =
            typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic);

        public void Load(NumericUpDown control, decimal value)
        {
            if (control == null) return;
            value = Math.Max(control.Minimum, Math.Min(control.Maximum, value));
            if (control.Value != value)
                Quietly(new Control[] { control }, () => control.Value = value, "ValueChanged", "TextChanged");
        }

        /// <summary>
        /// The text is read in the current culture, then in the invariant one.
        /// </summary>
        public void Load(NumericUpDown control, string value)
        {
            decimal number;
            if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                || decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                Load(control, number);
        }

        public void Load(TrackBar control, int value)
        {
            if (control == null) return;
            value = Math.Max(control.Minimum, Math.Min(control.Maximum, value));
            if (control.Value != value)
                Quietly(new Control[] { control }, () => control.Value = value, "ValueChanged");
        }

        /// <summary>
        /// The text is "True" or "False" (any case).
        /// </summary>
        public void Load(CheckBox control, string value)
        {
            bool check;
            if (control == null || !bool.TryParse((value ?? "").Trim(), out check)) return;
            if (control.Checked != check)
                Quietly(new Control[] { control }, () => control.Checked = check, "CheckedChanged", "CheckStateChanged");
        }

        /// <summary>
        /// Checking a radio button clears the others in its container, so their handlers are held
        /// back too.
        /// </summary>
        public void Load(RadioButton control, bool value)
        {
            if (control == null || control.Checked == value) return;
            IEnumerable<Control> group = control.Parent == null
                ? new Control[] { control }
                : control.Parent.Controls.OfType<RadioButton>().Cast<Control>();
            Quietly(group, () => control.Checked = value, "CheckedChanged");
        }

        /// <summary>
        /// Selects the first item whose text is the given one, compared exactly and then ignoring
        /// case. If no item has it, the selection stays.
        /// </summary>
        public void SetSelectedIndexByString(ComboBox control, string text)
        {
            if (control == null || text == null) return;
            int index = -1;
            for (int pass = 0; pass < 2 && index < 0; pass++)
                for (int i = 0; i < control.Items.Count && index < 0; i++)
                    if (string.Equals(control.GetItemText(control.Items[i]), text,
                            pass == 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                        index = i;
            if (index >= 0 && control.SelectedIndex != index)
                Quietly(new Control[] { control }, () => control.SelectedIndex = index,
                    "SelectedIndexChanged", "SelectedValueChanged", "TextChanged");
        }

        private static void Quietly(IEnumerable<Control> controls, Action assign, params string[] events)
        {
            var held = new List<Tuple<EventHandlerList, object, Delegate>>();
            foreach (Control control in controls)
            {
                var list = (EventHandlerList)EventsProperty.GetValue(control, null);
                foreach (string name in events)
                {
                    object key = EventKey(control.GetType(), name);
                    Delegate handlers = key == null ? null : list[key];
                    if (handlers == null) continue;
                    list.RemoveHandler(key, handlers);
                    held.Add(Tuple.Create(list, key, handlers));
                }
            }
            try
            {
                assign();
            }
            finally
            {
                foreach (var h in held)
                    h.Item1.AddHandler(h.Item2, h.Item3);
            }
        }

        private static object EventKey(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name + "Event",
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null && field.FieldType == typeof(object))
                    return field.GetValue(null);
            }
            return null;
        }
    }
}
