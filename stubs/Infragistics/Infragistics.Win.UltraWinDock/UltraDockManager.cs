// Stand-in for Infragistics.Win.UltraWinDock.UltraDockManager (not in the repository, served by no
// registry), written from the Structure Editor's calls: docked side panes that can be closed and
// reopened, and their layout written to a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>A docked pane holding one control; a closed pane hides its control.</summary>
    public class DockableControlPane
    {
        public DockableControlPane(string key, string text, Control control)
        {
            Key = key;
            Text = text;
            Control = control;
        }

        public string Key { get; }

        public string Text { get; set; }

        public Control Control { get; }

        public bool Closed
        {
            get { return Control == null || !Control.Visible; }
            set { if (Control != null) Control.Visible = !value; }
        }
    }

    public class DockableControlPanesCollection : IEnumerable<DockableControlPane>
    {
        private readonly List<DockableControlPane> panes = new List<DockableControlPane>();

        public int Count => panes.Count;

        public DockableControlPane this[int index] => panes[index];

        public DockableControlPane this[string key] => panes.Find(p => p.Key == key) ?? throw new ArgumentException("No pane with key " + key);

        public bool Exists(string key) => panes.Exists(p => p.Key == key);

        public DockableControlPane Add(DockableControlPane pane)
        {
            panes.Add(pane);
            return pane;
        }

        public IEnumerator<DockableControlPane> GetEnumerator() => panes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraDockManager : Component
    {
        public UltraDockManager() { }

        public UltraDockManager(IContainer container) { container?.Add(this); }

        public Control HostControl { get; set; }

        public DockableControlPanesCollection ControlPanes { get; } = new DockableControlPanesCollection();

        /// <summary>Writes each pane's key and closed state to the file.</summary>
        public void SaveAsBinary(string fileName)
        {
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write(ControlPanes.Count);
                foreach (var pane in ControlPanes)
                {
                    writer.Write(pane.Key ?? string.Empty);
                    writer.Write(pane.Closed);
                }
            }
        }
    }
}
