using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using System;
using System.Windows.Forms;

namespace System.ComponentModel.Design
{
    /// <summary>
    /// Smart-tag panel whose edits go to the edited component and to every other selected control
    /// that has the same property.
    /// </summary>
    public sealed class ExpanderActionList : DesignerActionList
    {
        /// <summary>
        /// Gets or sets a value indicating whether the control is automatically resized to display its entire contents.
        /// </summary>
        /// <value>True if the control automatically resizes to display its entire contents; otherwise, False.</value>
        public bool AutoSize
        {
            get => (bool)GetProperty("AutoSize");
            set => SetProperty("AutoSize", value);
        }
        
        /// <summary>
        /// Gets or sets the expansion mode for the control.
        /// </summary>
        /// <value>A ExpansionModes.</value>
        public ExpansionModes ExpansionMode
        {
            get => (ExpansionModes)GetProperty("ExpansionMode");
            set => SetProperty("ExpansionMode", value);
        }
        
        /// <summary>
        /// Gets or sets the caption of the control.
        /// </summary>
        /// <value>A string contaning the caption of control.</value>
        public string Caption
        {
            get => (string)GetProperty("Caption");
            set => SetProperty("Caption", value);
        }

        public ExpanderActionList(IComponent component) : base(component)
        {
        }

        public object GetProperty(string propertyName)
        {
            object value;

            var prop = TypeDescriptor.GetProperties(Component)[propertyName];
            // Reading a property the component does not expose is treated as an error, so the
            // typed getters never cast null.
            if (prop == null) throw new Exception("Property \"" + propertyName + "\" cannot be found.");
            value = prop.GetValue(Component);

            return value;
        }

        public void SetProperty(string propertyName, object value)
        {
            PropertyDescriptor prop;
            PropertyDescriptor descriptor;

            // A missing property on the edited component is ignored here, whereas GetProperty
            // throws for the same case.
            prop = TypeDescriptor.GetProperties(this.Component)[propertyName];
            if (prop != null)
            {
                prop.SetValue(this.Component, value);
            }

            // Without a selection service only the edited component is changed.
            var service = GetService(typeof(ISelectionService)) as ISelectionService;
            if (service == null)
            {
                return;
            }

            // Every selected component is cast to Control here, so selecting a non-Control
            // component alongside this one throws InvalidCastException.
            foreach (Control component in service.GetSelectedComponents())
            {
                // The edited control was already set above, so it is skipped to avoid setting the
                // value twice.
                if (component == this.Component)
                {
                    continue;
                }
                // Other selected controls get the value only if they expose a property of the same
                // name; the rest are left unchanged.
                descriptor = TypeDescriptor.GetProperties(component)[propertyName];
                if (descriptor != null)
                {
                    descriptor.SetValue(component, value);
                }
            }
        }
    }
}
