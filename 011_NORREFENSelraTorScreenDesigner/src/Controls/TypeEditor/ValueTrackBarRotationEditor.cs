/*
 * Configures the shared track-bar drop-down editor for values from 0 to 360 with its own caption.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor
{
    public sealed class ValueTrackBarRotationEditor : ValueTrackBarBaseEditor
    {
        protected sealed override int Minimum => 0;

        protected sealed override int Maximum => 360;

        protected sealed override string Caption {
            get {
                return global::Module.ai<string>(474256613u);
            }
        }
    }
}
