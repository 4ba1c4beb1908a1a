using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Text with an outline: the fixed PreText followed, when ShowValue is set, by the value that the
    /// connection delivers.
    /// </summary>
    [ToolboxBitmap(typeof(Label), "Label.ico")]
    [Designer(typeof(ControlDesigner))]
    [Category("General")]
    [Serializable]
    public class Label : BaseSkinControl, IControlInterface
    {
        private string mPreText = string.Empty;
        private string mPostText = string.Empty;
        private string mDestinationScreen = string.Empty;
        private bool mShowValue = true;
        private ContentAlignment mTextAlign = ContentAlignment.MiddleLeft;
        [NonSerialized] private string mValue = string.Empty;
        private ConnectionPropertyCollection mConnectionProperties;

        public Label()
        {
            BackColor = Color.Transparent;
            Size = new Size(100, 30);
        }

        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        [Category("Appearance"), DefaultValue(""), ControlUserMode(ControlUserModes.Beginner)]
        public string PreText
        {
            get => mPreText;
            set { mPreText = value ?? string.Empty; Invalidate(); }
        }

        [Category("Appearance"), DefaultValue(""), ControlUserMode(ControlUserModes.Beginner)]
        public string PostText
        {
            get => mPostText;
            set { mPostText = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>The screen a click on the label goes to.</summary>
        [Category("Behavior"), DefaultValue(""), ControlUserMode(ControlUserModes.Intermediate)]
        [Editor(typeof(NORREFEN.SelraTor.ScreenDesigner.Controls.Editor.DestinationScreenEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DestinationScreen
        {
            get => mDestinationScreen;
            set => mDestinationScreen = value ?? string.Empty;
        }

        [Category("Appearance"), DefaultValue(true), ControlUserMode(ControlUserModes.Intermediate)]
        public bool ShowValue
        {
            get => mShowValue;
            set { mShowValue = value; Invalidate(); }
        }

        [Category("Appearance"), DefaultValue(ContentAlignment.MiddleLeft), ControlUserMode(ControlUserModes.Intermediate)]
        public ContentAlignment TextAlign
        {
            get => mTextAlign;
            set { mTextAlign = value; Invalidate(); }
        }

        /// <summary>The text shown: PreText and, with ShowValue, the value.</summary>
        [Browsable(false)]
        public override string Text => mShowValue ? mPreText + mValue + mPostText : mPreText + mPostText;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!string.IsNullOrWhiteSpace(mDestinationScreen))
                ScreenViewer?.SetScreenDestination(mDestinationScreen);
            if (PlayAudioOnClick)
                Sound.PlaySound();
        }

        [Browsable(false)]
        public string DragDropWizard => null;

        public ConnectionPropertyCollection ConnectionProperties
        {
            get => GetConnectionProperties();
            set => mConnectionProperties = value;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (SkinChanging || string.IsNullOrEmpty(Text))
                return;

            e.Graphics.SmoothingMode = DrawingMode;
            if (Enabled)
                Drawing.DrawStringOutline(e.Graphics, Text, Font, ForeColor, ForeColorOutline, mTextAlign, ClientRectangle, ShowGlow, true);
            else
                Drawing.DrawStringOutline(e.Graphics, Text, Font, Color.Gray, ForeColorOutline, mTextAlign, ClientRectangle, false, true);
        }

        public void SetDesignAndTestMode(bool isTestMode)
        {
        }

        public void SetValue(object sender, SelraTorEventArgs e)
        {
            if (!ConnectionPropertyExtension.HasValue(this, e))
                return;

            var properties = GetConnectionProperties();
            if (properties.Count > 0 && string.Compare(properties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0
                && !string.IsNullOrEmpty(properties[0].ConnectionString))
                return;

            mValue = System.Convert.ToString(e.Value, System.Globalization.CultureInfo.CurrentCulture);
            Invalidate();
        }

        public void Reset()
        {
            mValue = string.Empty;
            Invalidate();
        }

        public ConnectionPropertyCollection GetConnectionProperties()
        {
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
            {
                mConnectionProperties = new ConnectionPropertyCollection();
                var con = new ConnectionProperty { ConnectionString = string.Empty, IsInput = false, Description = CultureSettings.Label_GetConnectionProperties_Payload, ControlElement = GetType().Name + ".Value" };
                con.SupportedDataTypes.Add(SelraTorDataType.String);
                con.SupportedDataTypes.Add(SelraTorDataType.Int64);
                con.SupportedDataTypes.Add(SelraTorDataType.Float64);
                con.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                mConnectionProperties.Add(con);
            }

            return mConnectionProperties;
        }

        public void ClearConnections()
        {
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            if (property != null && dragDropItem != null)
                property.SetParameters(dragDropItem);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ControlValueChanged = null;
            base.Dispose(disposing);
        }
    }
}
