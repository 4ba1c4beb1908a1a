// Stand-in for the Infragistics WinForms controls: the embeddable editors that grid cells use
// (EmbeddableEditorBase, EditorWithMask, CheckEditor). Each editor takes its data type, mask and
// format from its owner's settings; it formats values for display, parses typed text back into the
// data type, and makes the plain WinForms control that edits a value in place.
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>The owner that hands an editor its settings.</summary>
    public abstract class EmbeddableEditorOwnerBase
    {
        internal abstract Type DataType { get; }
        internal abstract string Format { get; }
        internal abstract IFormatProvider FormatProvider { get; }
        internal abstract string MaskInput { get; }
    }

    public abstract class EmbeddableEditorBase
    {
        protected EmbeddableEditorBase(EmbeddableEditorOwnerBase defaultOwner) { DefaultOwner = defaultOwner; }

        internal EmbeddableEditorOwnerBase DefaultOwner { get; }

        internal Type DataType => DefaultOwner?.DataType;

        internal IFormatProvider Provider => DefaultOwner?.FormatProvider ?? CultureInfo.CurrentCulture;

        /// <summary>The text shown for a value.</summary>
        internal virtual string GetText(object value)
        {
            if (value == null || value is DBNull) return "";
            string format = DefaultOwner?.Format;
            if (!string.IsNullOrEmpty(format) && value is IFormattable f)
            {
                try { return f.ToString(format, Provider); }
                catch (FormatException) { }
            }
            return Convert.ToString(value, Provider);
        }

        /// <summary>Converts edited text (or a value) to the editor's data type; false when it does not fit.</summary>
        internal virtual bool TryConvert(object input, out object value)
        {
            value = input;
            Type type = DataType;
            if (type == null || input == null) return true;
            if (type.IsInstanceOfType(input)) return true;
            try
            {
                if (input is string s)
                {
                    s = s.Trim();
                    if (s.Length == 0) { value = null; return true; }
                    if (IsNumeric(type))
                        s = s.Replace(" ", "");
                    input = s;
                }
                value = Convert.ChangeType(input, type, Provider);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                value = null;
                return false;
            }
        }

        internal static bool IsNumeric(Type t) =>
            t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(uint) || t == typeof(ulong)
            || t == typeof(ushort) || t == typeof(sbyte) || t == typeof(float) || t == typeof(double) || t == typeof(decimal);

        /// <summary>Makes the control that edits a value in place.</summary>
        internal abstract Control CreateEditControl(object value);

        /// <summary>Reads the edited value back from a control made by CreateEditControl.</summary>
        internal abstract object GetEditedValue(Control control);
    }

    /// <summary>A text editor that takes only the characters its input mask allows.</summary>
    public class EditorWithMask : EmbeddableEditorBase
    {
        public EditorWithMask(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

        internal override Control CreateEditControl(object value)
        {
            var box = new TextBox { Text = GetText(value), BorderStyle = BorderStyle.None };
            string mask = DefaultOwner?.MaskInput;
            if (!string.IsNullOrEmpty(mask))
            {
                box.MaxLength = mask.Replace("{", "").Replace("}", "").Length;
                box.KeyPress += (s, e) =>
                {
                    if (!char.IsControl(e.KeyChar) && !Allows(mask, e.KeyChar))
                        e.Handled = true;
                };
            }
            return box;
        }

        /// <summary>Whether the mask has a place for the character: 'n'/'#'/'9' digits (and a sign for numbers),
        /// '.'/',' the decimal separator, 'a'/'&amp;' any letter or digit, other characters as they stand.</summary>
        bool Allows(string mask, char c)
        {
            if (char.IsDigit(c)) return mask.IndexOfAny(new[] { 'n', '#', '9', 'a', 'A', '&' }) >= 0;
            if (c == '-' || c == '+') return IsNumeric(DataType) || mask.IndexOf(c) >= 0;
            string sep = NumberFormatInfo.GetInstance(Provider).NumberDecimalSeparator;
            if (sep.IndexOf(c) >= 0 || c == '.' || c == ',') return mask.IndexOf('.') >= 0 || mask.IndexOf(',') >= 0;
            if (char.IsLetter(c)) return mask.IndexOfAny(new[] { 'a', 'A', '&', 'C', 'c' }) >= 0;
            return mask.IndexOf(c) >= 0;
        }

        internal override object GetEditedValue(Control control)
        {
            string text = control.Text;
            var sep = NumberFormatInfo.GetInstance(Provider).NumberDecimalSeparator;
            if (IsNumeric(DataType) && sep != "." && text.Contains(".") && !text.Contains(sep))
                text = text.Replace(".", sep);
            return TryConvert(text, out object v) ? v : throw new FormatException(text);
        }
    }

    /// <summary>A check box editor for boolean values.</summary>
    public class CheckEditor : EmbeddableEditorBase
    {
        public CheckEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

        internal static bool IsChecked(object value)
        {
            if (value is bool b) return b;
            if (value == null || value is DBNull) return false;
            if (bool.TryParse(value.ToString(), out b)) return b;
            return double.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out double d) && d != 0;
        }

        internal override string GetText(object value) => IsChecked(value).ToString();

        internal override bool TryConvert(object input, out object value)
        {
            bool b = IsChecked(input);
            value = DataType == null || DataType == typeof(bool) ? (object)b : Convert.ChangeType(b, DataType);
            return true;
        }

        internal override Control CreateEditControl(object value) =>
            new CheckBox { Checked = IsChecked(value), CheckAlign = System.Drawing.ContentAlignment.MiddleCenter };

        internal override object GetEditedValue(Control control)
        {
            TryConvert(((CheckBox)control).Checked, out object v);
            return v;
        }
    }
}
