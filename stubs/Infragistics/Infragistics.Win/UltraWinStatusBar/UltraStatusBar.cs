// Stand-in for the Infragistics WinForms controls: UltraStatusBar and UltraStatusPanel
// (Infragistics.Win.UltraWinStatusBar), the framework's StatusStrip with one label or progress bar per
// panel, switching between them as the panel's Style changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelStyle { Text, Progress }

    public enum PanelSizingMode { Default, Fixed, Automatic, Spring }

    public class ProgressBarInfo
    {
        readonly ToolStripProgressBar bar;

        internal ProgressBarInfo(ToolStripProgressBar bar) { this.bar = bar; }

        public int Minimum { get => bar.Minimum; set => bar.Minimum = value; }

        public int Maximum { get => bar.Maximum; set => bar.Maximum = value; }

        public int Value { get => bar.Value; set => bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value)); }

        public Infragistics.Win.UltraWinProgressBar.ProgressBarStyle Style { get; set; }
    }

    public class UltraStatusPanel : IDisposable
    {
        internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel();
        internal readonly ToolStripProgressBar Bar = new ToolStripProgressBar { Visible = false };
        PanelStyle style;
        PanelSizingMode sizingMode;
        bool visible = true;
        Infragistics.Win.Appearance appearance;

        public UltraStatusPanel()
        {
            ProgressBarInfo = new ProgressBarInfo(Bar);
        }

        public string Key { get; set; }

        public string Text { get => Label.Text; set => Label.Text = value; }

        public ProgressBarInfo ProgressBarInfo { get; }

        public bool Disposed { get; private set; }

        public PanelStyle Style { get => style; set { style = value; Show(); } }

        public PanelSizingMode SizingMode
        {
            get => sizingMode;
            set
            {
                sizingMode = value;
                Label.AutoSize = value != PanelSizingMode.Fixed && value != PanelSizingMode.Default;
                Label.Spring = value == PanelSizingMode.Spring;
            }
        }

        public int Width
        {
            get => Label.Width;
            set { Label.AutoSize = false; Label.Width = value; Bar.Width = value; }
        }

        public bool Visible { get => visible; set { visible = value; Show(); } }

        public Infragistics.Win.Appearance Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new Infragistics.Win.Appearance();
                    // This stub's handler copies only the text alignment to the label; the
                    // library's status panel also uses the appearance's colours, font and image
                    // when it draws.
                    appearance.Changed += (s, e) => Label.TextAlign = appearance.GetTextAlign(System.Drawing.ContentAlignment.MiddleLeft);
                }
                return appearance;
            }
        }

        void Show()
        {
            Label.Visible = visible && style == PanelStyle.Text;
            Bar.Visible = visible && style == PanelStyle.Progress;
        }

        public void Dispose()
        {
            Disposed = true;
            Label.Dispose();
            Bar.Dispose();
        }
    }

    public class StatusPanelsCollection : IEnumerable<UltraStatusPanel>
    {
        readonly UltraStatusBar owner;
        readonly List<UltraStatusPanel> panels = new List<UltraStatusPanel>();

        internal StatusPanelsCollection(UltraStatusBar owner) { this.owner = owner; }

        public int Count => panels.Count;

        public UltraStatusPanel this[int index] => panels[index];

        public UltraStatusPanel this[string key] => panels.Find(p => p.Key == key) ?? throw new ArgumentException("No panel with key " + key);

        public bool Exists(string key) => panels.Exists(p => p.Key == key);

        public UltraStatusPanel Add(UltraStatusPanel panel)
        {
            panels.Add(panel);
            owner.Items.Add(panel.Label);
            owner.Items.Add(panel.Bar);
            return panel;
        }

        public UltraStatusPanel Add(string key) => Add(new UltraStatusPanel { Key = key });

        public void Remove(UltraStatusPanel panel)
        {
            if (!panels.Remove(panel)) return;
            owner.Items.Remove(panel.Label);
            owner.Items.Remove(panel.Bar);
        }

        public IEnumerator<UltraStatusPanel> GetEnumerator() => panels.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => panels.GetEnumerator();
    }

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        public UltraStatusBar() { Panels = new StatusPanelsCollection(this); }

        public StatusPanelsCollection Panels { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var p in Panels) p.Dispose();
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
