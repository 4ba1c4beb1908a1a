// Stand-in for the Infragistics WinForms controls: DefaultEditorOwner and its settings, which hand an
// embeddable editor (EditorWithMask, CheckEditor) its data type, mask and format.
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
    public class DefaultEditorOwnerSettings
    {
        public Type DataType { get; set; }
        public string Format { get; set; }
        public IFormatProvider FormatProvider { get; set; }
        public string MaskInput { get; set; }
    }

    public class DefaultEditorOwner : EmbeddableEditorOwnerBase
    {
        readonly DefaultEditorOwnerSettings settings;

        public DefaultEditorOwner(DefaultEditorOwnerSettings settings) { this.settings = settings ?? new DefaultEditorOwnerSettings(); }

        internal override Type DataType => settings.DataType;
        internal override string Format => settings.Format;
        internal override IFormatProvider FormatProvider => settings.FormatProvider;
        internal override string MaskInput => settings.MaskInput;
    }
}
