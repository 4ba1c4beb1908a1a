/*
 * Provides a drop-down editor with a vertical track bar for a numeric property of a control. The
 * constructor reads the property's current value by reflection, clamps it into the given minimum
 * and maximum, and shows itself through the editor service. Each scroll updates the label and
 * Value, converts the position back to the property's own numeric type and writes it to the
 * control by reflection, so the control changes while the thumb is dragged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor
{
    public class TrackBarValue : System.Windows.Forms.UserControl
    {
        private readonly IWindowsFormsEditorService _service;
        private readonly PropertyDescriptor _property;
        private readonly object _component;
        /// <summary>
        /// Value read at construction; its runtime type decides both whether it seeds Value and
        /// which type scroll writes back.
        /// </summary>
        private readonly object _usedat;

        public int Value { get; private set; }

        private TrackBar _trackbar;
        private Label _lbl;

        public TrackBarValue(IWindowsFormsEditorService service, Control control, PropertyDescriptor property, string caption, int minimum, int maximum)
        {
            _service = service;
            _property = property;

            _component = control;

            PropertyInfo pinfo = _component.GetType().GetProperty(_property.Name, BindingFlags.Instance | BindingFlags.Public);
            if (pinfo != null && pinfo.CanRead)
            {
                _usedat = pinfo.GetValue(control, null);
            }
            // Only these eight types are recognized; any other type, or a missing or unreadable
            // property, leaves Value at 0 before clamping.
            bool numeric = (_usedat is byte || _usedat is sbyte || _usedat is short || _usedat is ushort || _usedat is int || _usedat is uint || _usedat is float || _usedat is double);

            this.InitializeComponent();

            // Replaces the 0 to 360 range set in InitializeComponent with the caller's range.
            _trackbar.Maximum = maximum;
            _trackbar.Minimum = minimum;

            if (numeric)
            {
                // Float and double are rounded to the nearest whole number.
                Value = Convert.ToInt32(_usedat, CultureInfo.InvariantCulture);
            }
            // Example: with minimum 0 and maximum 100, a stored 250 becomes 100 and -5 becomes 0.
            if (Value > maximum)
            {
                Value = maximum;
            }
            if (Value < minimum)
            {
                Value = minimum;
            }

            _trackbar.Value = this.Value;
            _lbl.Text = caption + Value.ToString(CultureInfo.CurrentCulture);

            // The drop-down is shown from inside the constructor, so scroll changes are applied
            // while this call is running.
            service.DropDownControl(this);
        }

        private void InitializeComponent()
        {
            _trackbar = new TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this._trackbar)).BeginInit();

            this.SuspendLayout();
            // 
            // Thumb
            // 
            _trackbar.Orientation = System.Windows.Forms.Orientation.Vertical;
            _trackbar.Location = new Point(12, 30);
            _trackbar.Name = "_thumb";
            _trackbar.Size = new Size(50, 110);
            _trackbar.SetRange(1, 20);
            _trackbar.TickFrequency = 20;
            _trackbar.Maximum = 360;
            _trackbar.Minimum = 0;
            _trackbar.Value = this.Value;
            _trackbar.Scroll += new EventHandler(_thumb_Scroll);

            _lbl = new Label();
            _lbl.BackColor = System.Drawing.Color.LightGray;
            _lbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _lbl.Dock = System.Windows.Forms.DockStyle.Top;
            _lbl.Name = "_lbl";
            _lbl.Size = new Size(0, 24);
            _lbl.ForeColor = System.Drawing.Color.Black;
            _lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _lbl.Text = "Value:" + Value.ToString(CultureInfo.CurrentCulture);

            this.Controls.Add(_lbl);
            this.Controls.Add(_trackbar);
            this.BackColor = Color.White;
            this.Name = "TrackBarValue";
            this.DoubleBuffered = true;
            this.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._trackbar)).EndInit();
            this.ResumeLayout(false);
        }

        void _thumb_Scroll(object sender, EventArgs e)
        {
            // Keeps the label up to its last colon and replaces the number after it, e.g.
            // "Value:45" becomes "Value:60".
            _lbl.Text = _lbl.Text.Substring(0, _lbl.Text.LastIndexOf(':')) + ":" + _trackbar.Value.ToString(CultureInfo.CurrentCulture);
            Value = _trackbar.Value;

            object val = null;
            bool _byte = _usedat is byte;
            string v = null;

            // Each branch boxes the position as the property's exact type, because reflection
            // SetValue does not convert between numeric types.
            if (_byte) // byte
            {
                v = this.Value.ToString();
                val = byte.Parse(v, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (_usedat is sbyte) // sbyte
            {
                v = this.Value.ToString();
                val = sbyte.Parse(v, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (_usedat is short)
            {
                v = this.Value.ToString();
                val = short.Parse(v, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (_usedat is ushort)
            {
                v = this.Value.ToString();
                val = ushort.Parse(v, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (_usedat is int)
            {
                v = this.Value.ToString();
                val = int.Parse(v, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (_usedat is uint)
            {
                v = this.Value.ToString();
                val = uint.Parse(v, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (_usedat is float)
            {
                v = this.Value.ToString();
                val = float.Parse(v, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            else if (_usedat is double)
            {
                v = this.Value.ToString();
                val = double.Parse(v, NumberStyles.Any, CultureInfo.InvariantCulture);
            }

            // An unrecognized property type yields no value, so nothing is written.
            if (val == null)
            {
                return;
            }

            PropertyInfo pinfo = _component.GetType().GetProperty(_property.Name, BindingFlags.Instance | BindingFlags.Public);
            if (pinfo != null)
            {
                if (pinfo.CanWrite)
                {
                    // Any exception from the setter is ignored; the label and Value still show the
                    // new position.
                    try
                    {
                        pinfo.SetValue(_component, val, null);
                    }
                    catch {}
                }
            }
        }
    }
}
