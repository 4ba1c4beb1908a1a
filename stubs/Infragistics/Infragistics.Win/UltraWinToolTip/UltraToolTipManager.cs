// Stand-in for the Infragistics WinForms controls: UltraToolTipManager and UltraToolTipInfo
// (Infragistics.Win.UltraWinToolTip), shown through the framework's ToolTip (one per title and icon).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
            ToolTipImage = toolTipImage;
            ToolTipTitle = toolTipTitle;
            Enabled = enabled;
        }

        public string ToolTipText { get; set; }
        public ToolTipImage ToolTipImage { get; set; }
        public string ToolTipTitle { get; set; }
        public DefaultableBoolean Enabled { get; set; }
    }

    public class UltraToolTipManager : Component, ISupportInitialize
    {
        readonly Dictionary<string, ToolTip> tips = new Dictionary<string, ToolTip>();
        int autoPopDelay = 5000;

        public UltraToolTipManager() { }

        public UltraToolTipManager(IContainer container) : this() { container?.Add(this); }

        public int AutoPopDelay
        {
            get => autoPopDelay;
            set { autoPopDelay = value; foreach (var t in tips.Values) t.AutoPopDelay = value; }
        }

        /// <summary>
        /// In this stub the value is only stored and nothing here reads it; each tip is attached
        /// straight to its control by SetUltraToolTip, whereas Infragistics works through the
        /// containing control.
        /// </summary>
        public Control ContainingControl { get; set; }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            foreach (var t in tips.Values) t.SetToolTip(control, null);
            if (info == null || info.Enabled == DefaultableBoolean.False || string.IsNullOrEmpty(info.ToolTipText)) return;
            ToolTipIcon icon = info.ToolTipImage == ToolTipImage.Info ? ToolTipIcon.Info
                : info.ToolTipImage == ToolTipImage.Warning ? ToolTipIcon.Warning
                : info.ToolTipImage == ToolTipImage.Error ? ToolTipIcon.Error : ToolTipIcon.None;
            string key = (info.ToolTipTitle ?? "") + "\n" + icon;
            if (!tips.TryGetValue(key, out ToolTip tip))
                tips[key] = tip = new ToolTip { ToolTipTitle = info.ToolTipTitle ?? "", ToolTipIcon = icon, AutoPopDelay = autoPopDelay };
            tip.SetToolTip(control, info.ToolTipText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var t in tips.Values) t.Dispose();
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
