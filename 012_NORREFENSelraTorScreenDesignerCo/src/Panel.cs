using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Represents a panel.
    /// </summary>
    [Converter]
    [Designer(typeof(ControlDesigner))]
    [Category("Container")]
    [ToolboxVisible(true)]
    [ToolboxBitmap(typeof(Panel), "Panel.ico")]
    [Serializable]
    public class Panel : NORREFEN.SelraTor.ScreenDesigner.Controls.Panel, IControlInterface, ISecurityLevel
    {
        private int mSecurityLevel;

        /// <summary>
        /// The connection properties of this control.
        /// </summary>
        protected ConnectionPropertyCollection mConnectionProperties;

        /// <summary>
        /// Occurs when the value of a data connection changes.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        ///<summary>
        ///Raises the <see cref="ControlValueChanged"/> event.
        ///</summary>
        protected virtual void OnControlValueChanged(string connectionString, object value)
        {
            // No event is raised for a blank or whitespace connection string, so unbound default
            // entries, whose string is empty, never notify listeners.
            if (ControlValueChanged == null || string.IsNullOrWhiteSpace(connectionString)) return;
            ControlValueChanged(this, new SelraTorEventArgs(connectionString, value));
        }

        /// <summary>
        /// Gets the background image displayed in the control.
        /// </summary>
        [ControlUserMode(ControlUserModes.Hide)]
        [Converter("ImageDefault"), Browsable(true)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Gets or sets the background image layout as defined in the <see cref="T:System.Windows.Forms.ImageLayout"/> enumeration.
        /// </summary>
        [ControlUserMode(ControlUserModes.Hide)]
        [Browsable(true)]
        [DefaultValue(typeof(ImageLayout), "None")]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        /// <summary>
        /// Gets or sets the security level of control instance.
        /// </summary>
        [Category("Security")]
        [Description("Get or sets the security level of control instance.")]
        [ControlUserMode(ControlUserModes.General)]
        [DefaultValue(typeof(Int32), "0")]
        public int SecurityLevel
        {
            get { return mSecurityLevel; }
            set
            {
                // Assigning the current value returns early and leaves the field unchanged.
                bool comparison = mSecurityLevel == value;

                if (comparison) return;

                mSecurityLevel = value;
            }
        }

        /// <summary>
        /// Gets the drag drop wizard of this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string DragDropWizard { get { return null; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="Panel"/> class.
        /// </summary>
        public Panel()
        {
            // Defaults are applied in the constructor, so they already hold before the designer or
            // serializer sets any properties.
            SetEmptyDefaultValues();
        }

        /// <summary>
        /// Sets the design or test mode of the control.
        /// </summary>
        /// <param name="isTestMode">True for test mode.</param>
        public virtual void SetDesignAndTestMode(bool isTestMode)
        {
        }

        /// <summary>
        /// Sets the value of a connection string.
        /// </summary>
        /// <param name="e">The event args containing connection string and value.</param>
        public virtual void SetValue(object sender, SelraTorEventArgs e)
        {
            if (!this.HasConnections()) return;
            if (!this.HasValue(e)) return;
            // Only boolean values are applied; other types are ignored without error, because both
            // slots accept only Boolean.
            if (!(e.Value is Boolean)) return;

            // The field is checked again here because HasConnections and HasValue do not read it
            // directly.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0) return;

            for (int i = 0; i < mConnectionProperties.Count; i++)
            {
                ConnectionProperty property = mConnectionProperties[i];

                // Input entries send values out rather than receive them, so they never drive
                // Enabled or Visible.
                if (property.IsInput) continue;

                // Connection strings match without regard to case, and every output slot bound to
                // the same string is applied, so one value can drive both slots.
                if (string.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0) continue;

                // The position in the collection, not ControlElement, picks the target: slot 0
                // sets Visible and slot 1 sets Enabled, as GetConnectionProperties builds them.
                // Reordering or inserting entries changes which property a value drives.
                if (i == 0)
                {
                    Visible = (bool)e.Value;
                    continue;
                }

                if (i == 1)
                {
                    Enabled = (bool)e.Value;
                    continue;
                }
            }
        }

        /// <summary>
        /// Resets the control to its default values.
        /// </summary>
        public virtual void Reset()
        {

        }

        /// <summary>
        /// Gets the connection properties.
        /// </summary>
        [Browsable(false)]
        [Editor(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            // Reading this property can create and store the default collection, so even a plain
            // read changes the field.
            get { return GetConnectionProperties(); }
            set { mConnectionProperties = value; }
        }

        /// <summary>
        /// Gets a list of connection properties.
        /// </summary>
        public virtual ConnectionPropertyCollection GetConnectionProperties()
        {
            // An empty collection is treated like null and rebuilt with the two default entries. A
            // collection cleared to zero items therefore comes back with two fresh unbound entries
            // on the next read.
            bool isNull = mConnectionProperties == null || mConnectionProperties.Count == 0;

            if (!isNull) return mConnectionProperties;

            mConnectionProperties = new ConnectionPropertyCollection();

            ConnectionProperty property = new ConnectionProperty();

            property.ConnectionString = string.Empty;
            property.Description = "Defines the visibility of the panel.";
            // ControlElement uses the runtime type name, so a subclass gets entries prefixed with
            // its own name, such as "Derived\Visible".
            property.ControlElement = GetType().Name + "\\Visible";
            property.IsInput = false;
            property.SupportedDataTypes.Add(SelraTorDataType.Boolean);

            mConnectionProperties.Add(property);

            property = new ConnectionProperty();

            property.ConnectionString = string.Empty;
            property.Description = "Defines the visibility of the panel.";
            property.ControlElement = GetType().Name + "\\Enabled";
            property.IsInput = false;
            property.SupportedDataTypes.Add(SelraTorDataType.Boolean);

            mConnectionProperties.Add(property);

            return mConnectionProperties;
        }

        /// <summary>
        /// Clears all connections of this element.
        /// </summary>
        public virtual void ClearConnections()
        {
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        /// <summary>
        /// Sets a connection to the specific connection properties.
        /// </summary>
        /// <param name="property">The target connection property.</param>
        /// <param name="parameter">The new connection string with its <see cref="T:System.Type"/>.</param>
        public virtual void SetConnectionParameters(ConnectionProperty property, DragDropItem parameter)
        {
            // A null property or parameter is ignored rather than raising an exception.
            bool isNull = property == null || parameter == null;

            if (isNull) return;

            property.SetParameters(parameter);
        }

        ///<summary>
        ///Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        ///</summary>
        ///<param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return early and do not touch the base a second time.
            if (IsDisposed) return;
            if (!disposing)
            {
                base.Dispose(disposing); return;
            }

            // Dropping the handlers on a managed dispose releases references held by subscribers.
            // The finalizer path skips this and only calls the base.
            ControlValueChanged = null;

            base.Dispose(disposing);
        }

        private void SetEmptyDefaultValues()
        {
            // Layout is suspended while size, font and colors are set together.
            // ResumeLayout(false) then skips an immediate layout pass.
            SuspendLayout();

            BackColor = DrawingSettings.General.BackColor;
            BackgroundImageLayout = DrawingSettings.General.BackgroundImageLayout;
            Font = DrawingSettings.General.FontRegular;
            Name = "Panel";
            // The default size of 180 by 100 pixels is the footprint of a newly placed panel.
            Size = new Size(180, 100);

            ResumeLayout(false);
        }
    }
}
