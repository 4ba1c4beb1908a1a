namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Data;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;

    partial class OnOff
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            mRedraw = true;
        }

        protected override void OnSkinChangeFinished(Object sender, EventArgs e)
        {
            mRedraw = true;

            base.OnSkinChangeFinished(sender, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (base.InitializeFinished == false || base.SkinChanging == true || Width <= 0 || Height <= 0)
            {
                return;
            }

            var g = e.Graphics;

            g.SmoothingMode = DrawingMode;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            if (mRedraw == true)
            {
                if (mBuffer != null)
                {
                    mBuffer.Dispose();
                }

                mBuffer = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

                using (var bufferGraphics = Graphics.FromImage(mBuffer))
                {
                    DrawControl(bufferGraphics, mValue, true);
                }
            }

            if (mBuffer != null)
            {
                if (Enabled == false)
                {
                    NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawImageDisabled(g, mBuffer);
                }
                else
                {
                    g.DrawImage(mBuffer, 0, 0, mBuffer.Width, mBuffer.Height);
                }
            }

            mRedraw = false;
        }

        private void DrawControl(Graphics graphic, Boolean drawActive, Boolean drawCaption)
        {
            if (graphic == null || Width <= 0 || Height <= 0)
            {
                return;
            }

            graphic.SmoothingMode = DrawingMode;
            graphic.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            Single offsetX = 0;
            Single offsetY = 0;

            if (mRotationAngle != 0 && mRotationAngle != 360)
            {
                offsetX = Width / 2f;
                offsetY = Height / 2f;

                graphic.TranslateTransform(offsetX, offsetY);
                graphic.RotateTransform(mRotationAngle);
            }

            Int32 drawPointX = 0;
            Int32 drawPointY = 0;
            Image buffer = null;

            if (mImageBackground != null)
            {
                if (DrawImageLeft == false && mUseNineSliceBackground == true)
                {
                    buffer = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawNineSliceImage(mImageBackground, ClientRectangle);
                }
                else
                {
                    buffer = mImageBackground.Clone() as Image;
                }

                drawPointX = 0;
                drawPointY = (Height / 2) - (buffer.Height / 2);

                if (DrawImageLeft == false)
                {
                    drawPointX = (Width / 2) - (buffer.Width / 2);
                }

                Color? backgroundColor = null;

                if (UseSkin == true && drawActive == true && mUseActiveSkinColor == true)
                {
                    backgroundColor = mUseInvertColor == false
                        ? DrawingSettings.OnOff.ActiveBackground
                        : DrawingSettings.OnOff.InactiveBackground;
                }
                else if (UseSkin == true && mUseInactiveSkinColor == true)
                {
                    backgroundColor = mUseInvertColor == false
                        ? DrawingSettings.OnOff.InactiveBackground
                        : DrawingSettings.OnOff.ActiveBackground;
                }
                else if (UseSkin == true && mUseOnlyActiveColor == true && mUseActiveSkinColor == true)
                {
                    backgroundColor = DrawingSettings.OnOff.Active;
                }

                if (backgroundColor.HasValue)
                {
                    graphic.DrawImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(buffer, DrawingSettings.General.Replace, backgroundColor.Value, false), -offsetX + drawPointX, -offsetY + drawPointY, buffer.Width, buffer.Height);
                }
                else
                {
                    graphic.DrawImage(buffer, -offsetX + drawPointX, -offsetY + drawPointY, buffer.Width, buffer.Height);
                }
            }

            if (buffer != null)
            {
                buffer.Dispose();
                buffer = null;
            }

            Color? activeColor = null;
            Color? inactiveColor = null;

            if (mUseActiveSkinColor == true)
            {
                activeColor = cOverrideActiveSkinColor ?? DrawingSettings.OnOff.Active;
            }

            if (mUseInactiveSkinColor == true)
            {
                inactiveColor = cOverrideInactiveSkinColor ?? DrawingSettings.OnOff.Inactive;
            }

            if (mUseInvertColor == true)
            {
                var temp = activeColor;
                activeColor = inactiveColor;
                inactiveColor = temp;
            }

            if (mUseOnlyActiveColor == true)
            {
                inactiveColor = activeColor;
            }

            if (drawActive == true && mImageOn != null)
            {
                if (DrawImageLeft == false && mUseNineSliceOn == true)
                {
                    buffer = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawNineSliceImage(mImageOn, ClientRectangle);
                }
                else
                {
                    buffer = mImageOn.Clone() as Image;
                }

                drawPointX = 0;

                if (DrawImageLeft == false)
                {
                    drawPointX = (Width / 2) - (buffer.Width / 2);
                    drawPointY = (Height / 2) - (buffer.Height / 2);
                }

                if (UseSkin == true && activeColor.HasValue)
                {
                    graphic.DrawImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(buffer, DrawingSettings.General.Replace, activeColor.Value, true), -offsetX + drawPointX, -offsetY + drawPointY, buffer.Width, buffer.Height);
                }
                else
                {
                    graphic.DrawImage(buffer, -offsetX + drawPointX, -offsetY + drawPointY, buffer.Width, buffer.Height);
                }
            }
            else if (drawActive == false && mImageOff != null)
            {
                if (DrawImageLeft == false && mUseNineSliceOff == true)
                {
                    buffer = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawNineSliceImage(mImageOff, ClientRectangle);
                }
                else
                {
                    buffer = mImageOff.Clone() as Image;
                }

                if (DrawImageLeft == false)
                {
                    drawPointX = (Width / 2) - (buffer.Width / 2);
                    drawPointY = (Height / 2) - (buffer.Height / 2);
                }

                if (UseSkin == true && inactiveColor.HasValue)
                {
                    graphic.DrawImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(buffer, DrawingSettings.General.Replace, inactiveColor.Value, true), -offsetX + drawPointX, -offsetY + drawPointY, buffer.Width, buffer.Height);
                }
                else
                {
                    graphic.DrawImage(buffer, -offsetX + drawPointX, -offsetY + drawPointY, buffer.Width, buffer.Height);
                }
            }

            if (buffer != null)
            {
                buffer.Dispose();
            }

            if (drawCaption == true && String.IsNullOrEmpty(mCaption) == false)
            {
                RectangleF rectangle;

                if (drawActive == true)
                {
                    rectangle = WebTextRectangleOn;
                }
                else
                {
                    rectangle = WebTextRectangleOff;
                }

                rectangle.Offset(-offsetX, -offsetY);

                Color foreColor;
                Color outlineColor;

                if (drawActive == true || mUseOnlyActiveColor == true)
                {
                    if (mUseInvertColor == false)
                    {
                        foreColor = cForeColorActive;
                        outlineColor = cForeColorOutlineActive;
                    }
                    else
                    {
                        foreColor = ForeColor;
                        outlineColor = ForeColorOutline;
                    }
                }
                else
                {
                    if (mUseInvertColor == false)
                    {
                        foreColor = ForeColor;
                        outlineColor = ForeColorOutline;
                    }
                    else
                    {
                        foreColor = cForeColorActive;
                        outlineColor = cForeColorOutlineActive;
                    }
                }

                NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphic, mCaption, Font, foreColor, outlineColor, mTextAlign, rectangle, ShowGlow);
            }

            graphic.ResetTransform();
        }
    }

    partial class OnOff
    {
        protected override void OnEnabledChanged(EventArgs e)
        {
            if (base.DesignMode == false)
            {
                base.OnEnabledChanged(e);

                mRedraw = true;
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || mMouseDown == true)
            {
                return;
            }

            mMouseDown = true;

            Boolean skipWrite;

            if (mIsTestMode == true || mConnectionProperties == null)
            {
                skipWrite = true;
            }
            else
            {
                skipWrite = mConnectionProperties.Count == 0;
            }

            if (skipWrite)
            {
                return;
            }

            var property = mConnectionProperties[mConnectionProperties.Count - 1];

            if (property.IsEmpty == true || property.IsInput == false)
            {
                return;
            }

            OnControlValueChanged(property.ConnectionString, mResendEventOnMouseUp || !mValue);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (mMouseDown == false || e.Button != MouseButtons.Left || mIsTestMode == true)
            {
                return;
            }

            mMouseDown = false;

            var playSound = false;

            try
            {
                Boolean hasConnectionProperties;
                if (mConnectionProperties == null)
                {
                    hasConnectionProperties = false;
                }
                else if ((mConnectionProperties.Count > 0) == true)
                {
                    hasConnectionProperties = true;
                }
                else
                {
                    hasConnectionProperties = false;
                }

                if (hasConnectionProperties)
                {
                    var property = mConnectionProperties[mConnectionProperties.Count - 1];

                    if (property.IsEmpty == false && property.IsInput == true)
                    {
                        if (mResendEventOnMouseUp == true)
                        {
                            OnControlValueChanged(property.ConnectionString, false);
                        }

                        playSound = true;
                    }
                }

                if (String.IsNullOrWhiteSpace(mDestinationScreen) == false)
                {
                    var screenViewer = ScreenViewer;

                    if (screenViewer != null)
                    {
                        screenViewer.SetScreenDestination(mDestinationScreen);
                    }

                    playSound = true;
                }
                else if (mUseEmptyDestinationScreen == true && playSound == false &&
                         NORREFEN.SelraTor.ScreenDesigner.DragDrop.ConnectionPropertyExtension.HasConnections(this) == false)
                {
                    var screenViewer = ScreenViewer;

                    if (screenViewer != null)
                    {
                        screenViewer.SetScreenDestination(String.Empty);
                    }

                    playSound = true;
                }
            }
            finally
            {
                if (PlayAlwaysClickSound || (PlayAudioOnClick && playSound))
                {
                    Sound.PlaySound();
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            mRedraw = true;

            base.OnResize(e);
        }
    }

    partial class OnOff
    {
        protected override void Dispose(Boolean disposing)
        {
            if (IsDisposed == true)
            {
                return;
            }
            
            if (disposing == true)
            {
                if (mImageOn != null)
                {
                    mImageOn.Dispose();
                    mImageOn = null;
                }

                if (mImageOff != null)
                {
                    mImageOff.Dispose();
                    mImageOff = null;
                }

                if (mImageBackground != null)
                {
                    mImageBackground.Dispose();
                    mImageBackground = null;
                }

                Boolean v;

                if (mBuffer != null)
                {
                    v = true;
                }
                else
                {
                    v = false;
                }

                var haveBitmap = v;

                if (haveBitmap == true)
                {
                    mBuffer.Dispose();
                    mBuffer = null;
                }

                ControlValueChanged = null;
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Name = "OnOff";
            this.Size = new System.Drawing.Size(59, 38);

            this.ForeColor = DrawingSettings.OnOff.ForeColor;
            this.ForeColorOutline = DrawingSettings.OnOff.ForeColorOutline;
            this.Font = DrawingSettings.OnOff.Font;

            this.ResumeLayout(false);
        }
    }
}
