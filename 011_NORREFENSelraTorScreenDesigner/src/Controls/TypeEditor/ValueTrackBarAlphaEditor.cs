/*
 * Configures the shared track-bar drop-down editor for values from 0 to 255 with its own caption.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor
{
    public sealed class ValueTrackBarAlphaEditor : ValueTrackBarBaseEditor
    {
        protected sealed override int Minimum => 0;

        protected sealed override int Maximum => 255;

        protected sealed override string Caption {
            get {
                return global::Module.aj<string>(2526452641u);
            }
        }
    }
}
