using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ResManager = NORREFEN.SelraTor.Controls.ResourceManager;
using SkinLabel = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Label;
using SkinButton = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ActionButton;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Base of the popups that PopupWindow shows: a header with image and two headlines, the content
    /// area, and a bottom bar with the buttons that MessageBoxButtons names.
    /// </summary>
    public class PopupForm : Form
    {
        private const int HeaderHeight = 80;
        private const int BottomHeight = 70;
        private const int ButtonWidth = 120;

        private MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
        private bool showSingleOkButton = true;

        public PopupForm()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            AutoScaleMode = AutoScaleMode.None;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            KeyPreview = true;
            BackColor = ResManager.DrawingSettings.Popup.BackColor;
            ForeColor = ResManager.DrawingSettings.Popup.ForeColor;
            Font = ResManager.DrawingSettings.Popup.Font;
            ClientSize = new Size(600, 300);

            PanelHeader = new System.Windows.Forms.Panel { Dock = DockStyle.Top, Height = HeaderHeight, BackColor = Color.Transparent, Name = "PanelHeader" };
            PanelHeaderImage = new System.Windows.Forms.Panel { Location = new Point(10, 8), Size = new Size(64, 64), BackColor = Color.Transparent, BackgroundImageLayout = ImageLayout.Center, Name = "PanelHeaderImage" };
            LabelHeadline1 = new SkinLabel { Location = new Point(84, 8), Size = new Size(500, 36), Font = ResManager.DrawingSettings.Popup.FontHeadline1, ForeColor = ResManager.DrawingSettings.Popup.ForeColor, ForeColorOutline = ResManager.DrawingSettings.Popup.ForeColorOutline, ShowValue = false, Name = "LabelHeadline1" };
            LabelHeadline2 = new SkinLabel { Location = new Point(88, 44), Size = new Size(500, 28), Font = ResManager.DrawingSettings.Popup.FontHeadline2, ForeColor = ResManager.DrawingSettings.Popup.ForeColor, ForeColorOutline = ResManager.DrawingSettings.Popup.ForeColorOutline, ShowValue = false, Name = "LabelHeadline2" };
            PanelHeader.Controls.AddRange(new Control[] { PanelHeaderImage, LabelHeadline1, LabelHeadline2 });

            PanelBottom = new System.Windows.Forms.Panel { Dock = DockStyle.Bottom, Height = BottomHeight, BackColor = Color.Transparent, Name = "PanelBottom" };

            Controls.Add(PanelHeader);
            Controls.Add(PanelBottom);
            CreateButtons();
        }

        [Browsable(false)] public System.Windows.Forms.Panel PanelHeader { get; }
        [Browsable(false)] public System.Windows.Forms.Panel PanelHeaderImage { get; }
        [Browsable(false)] public System.Windows.Forms.Panel PanelBottom { get; }
        [Browsable(false)] public SkinLabel LabelHeadline1 { get; }
        [Browsable(false)] public SkinLabel LabelHeadline2 { get; }

        public virtual string Headline1
        {
            get => LabelHeadline1.PreText;
            set => LabelHeadline1.PreText = value;
        }

        public virtual string Headline2
        {
            get => LabelHeadline2.PreText;
            set => LabelHeadline2.PreText = value;
        }

        /// <summary>The image in the header.</summary>
        public Image HeaderImage
        {
            get => PanelHeaderImage.BackgroundImage;
            set => PanelHeaderImage.BackgroundImage = value;
        }

        /// <summary>Shows or hides the header image.</summary>
        public bool ShowBackgroundImage
        {
            get => PanelHeaderImage.Visible;
            set => PanelHeaderImage.Visible = value;
        }

        /// <summary>The buttons of the bottom bar.</summary>
        public MessageBoxButtons MessageBoxButtons
        {
            get => messageBoxButtons;
            set { messageBoxButtons = value; CreateButtons(); }
        }

        /// <summary>With MessageBoxButtons.OK: whether the single OK button is shown at all.</summary>
        public bool ShowSingleOkButton
        {
            get => showSingleOkButton;
            set { showSingleOkButton = value; CreateButtons(); }
        }

        /// <summary>A popup that cannot close refuses Close and keeps its place.</summary>
        [Browsable(false)] public bool CanClose { get; set; } = true;
        [Browsable(false)] public bool FormIsClosing { get; private set; }
        [Browsable(false)] public bool FormIsClosed { get; private set; }

        /// <summary>Shift from the centred position.</summary>
        public Point LocationOffset { get; set; }

        private void CreateButtons()
        {
            PanelBottom.Controls.Clear();

            DialogResult[] results;
            switch (messageBoxButtons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: results = showSingleOkButton ? new[] { DialogResult.OK } : new DialogResult[0]; break;
            }

            int left = (ClientSize.Width - results.Length * ButtonWidth - (results.Length - 1) * 10) / 2;
            foreach (var result in results)
            {
                var button = new SkinButton { Caption = result.ToString(), Size = new Size(ButtonWidth, 50), Location = new Point(left, 10), Name = "Button" + result, Tag = result, Anchor = AnchorStyles.Top };
                if (result == DialogResult.OK)
                    button.Click += ButtonOK_Click;
                else
                    button.Click += Button_Click;
                PanelBottom.Controls.Add(button);
                left += ButtonWidth + 10;
            }
        }

        protected virtual void ButtonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void Button_Click(object sender, EventArgs e)
        {
            DialogResult = (DialogResult)((Control)sender).Tag;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && CanClose)
            {
                DialogResult = DialogResult.Cancel;
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!CanClose && DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
            FormIsClosing = !e.Cancel;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            FormIsClosed = true;
            FormIsClosing = false;
            base.OnFormClosed(e);
        }

        protected override void OnShown(EventArgs e)
        {
            FormIsClosed = false;
            base.OnShown(e);
            Opacity = 1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(ResManager.DrawingSettings.Popup.Line, ResManager.DrawingSettings.Popup.BorderWidth))
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
