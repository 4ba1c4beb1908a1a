namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public partial class NORREFENFormCtrlItem
    {
        /// <summary>Message when no control is given.</summary>
        private const string StrDefaultErrorMessage = "The control is not set.";

        /// <summary>Message when a needed value is not set.</summary>
        private const string StrDefaultErrorMessageValueNotSet = "The value is not set.";

        /// <summary>Key of the Name property in the property list.</summary>
        private const string StrName = "Name";

        /// <summary>A parent's name followed by the names of its own parents.</summary>
        private const string StrNameValuePair = "{0}.{1}";
    }
}
