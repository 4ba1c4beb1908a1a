/*
 * Property-grid type editor that opens a drop-down track bar for a numeric property and returns
 * the chosen value in the property's own numeric type. Subclasses fix the range and caption
 * through Minimum, Maximum and Caption, which EditValue reads each time it builds a TrackBarValue.
 * The edited control is found whether the grid holds one control, an array of selected controls or
 * a designer action list.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public abstract class ValueTrackBarBaseEditor : UITypeEditor
    {
        /// <summary>
        /// Drop-down only when there is an instance to edit; otherwise the base UITypeEditor style
        /// applies.
        /// </summary>
        public sealed override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            if (context != null && context.Instance != null) {
                return UITypeEditorEditStyle.DropDown;
            }
            return base.GetEditStyle(context);
        }

        protected abstract int Minimum { get; }

        protected abstract int Maximum { get; }

        protected abstract string Caption { get; }

        public sealed override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // A missing context, descriptor or value ends editing with null, not with the original
            // value.
            bool invalid = context == null || context.PropertyDescriptor == null || value == null;
            if (invalid) {
                return null;
            }

            // Without the Windows Forms editor service no drop-down can be shown, so editing ends
            // with null.
            IWindowsFormsEditorService service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null) {
                return null;
            }

            Control control;
            Control instanceControl = context.Instance as Control;
            if (instanceControl != null) {
                control = instanceControl;
            }
            else {
                // With several controls selected, only the first is passed to the track bar.
                Control[] controls = context.Instance as Control[];
                if (controls != null) {
                    control = controls[0];
                }
                else {
                    control = null;
                    DesignerActionList designerActionList = context.Instance as DesignerActionList;
                    if (designerActionList != null) {
                        control = designerActionList.Component as Control;
                    }
                }
            }

            if (control == null) {
                // If no control is found, the value comes back unchanged.
                return value;
            }

            // Value is cast back to the incoming value's type, so a byte property gets a byte; the
            // track bar is disposed once the result is read.
            using (TrackBarValue trackBarValue = new TrackBarValue(service, control, context.PropertyDescriptor, this.Caption, this.Minimum, this.Maximum)) {
                if (value is byte) {
                    return (byte)trackBarValue.Value;
                }
                if (value is sbyte) {
                    return (sbyte)trackBarValue.Value;
                }
                if (value is short) {
                    return (short)trackBarValue.Value;
                }
                if (value is int) {
                    return trackBarValue.Value;
                }
                if (value is long) {
                    return (long)trackBarValue.Value;
                }
                if (value is ushort) {
                    return (ushort)trackBarValue.Value;
                }
                if (value is uint) {
                    return (uint)trackBarValue.Value;
                }
                if (value is float) {
                    return (float)trackBarValue.Value;
                }
                if (value is double) {
                    return (double)trackBarValue.Value;
                }
                // Types not listed, such as decimal or ulong, get Value without a cast.
                return trackBarValue.Value;
            }
        }

        /// <summary>
        /// No preview swatch is painted beside the value in the grid.
        /// </summary>
        public sealed override bool GetPaintValueSupported(ITypeDescriptorContext context) {
            return false;
        }

        protected ValueTrackBarBaseEditor() {
        }
    }
}
