// Stand-in for the Infragistics WinForms controls: UltraNavigationBar
// (Infragistics.Win.Misc.UltraWinNavigationBar), a bar on plain WinForms showing the path to the selected
// location as buttons (each drops down its child locations) and the action buttons on the right. Choosing
// a location raises SelectedLocationChanged; clicking an action button raises ActionButtonClicked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    public class UltraNavigationBarActionButtonSettings
    {
        public Infragistics.Win.Appearance Appearance { get; } = new Infragistics.Win.Appearance();
    }

    public class UltraNavigationBarActionButton
    {
        public UltraNavigationBarActionButton() { }

        public UltraNavigationBarActionButton(string key) { Key = key; }

        public string Key { get; set; }

        public string Text { get; set; }

        public string ToolTipText { get; set; }

        public UltraNavigationBarActionButtonSettings Settings { get; } = new UltraNavigationBarActionButtonSettings();
    }

    public class UltraNavigationBarActionButtonsCollection : IEnumerable<UltraNavigationBarActionButton>
    {
        readonly UltraNavigationBar owner;
        readonly List<UltraNavigationBarActionButton> buttons = new List<UltraNavigationBarActionButton>();

        internal UltraNavigationBarActionButtonsCollection(UltraNavigationBar owner) { this.owner = owner; }

        public int Count => buttons.Count;

        public UltraNavigationBarActionButton this[int index] => buttons[index];

        public UltraNavigationBarActionButton Add(UltraNavigationBarActionButton button)
        {
            buttons.Add(button);
            button.Settings.Appearance.Changed += (s, e) => owner.Relayout();
            owner.Relayout();
            return button;
        }

        public UltraNavigationBarActionButton Add(string key) => Add(new UltraNavigationBarActionButton(key));

        public IEnumerator<UltraNavigationBarActionButton> GetEnumerator() => buttons.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => buttons.GetEnumerator();
    }

    public class UltraNavigationBarLocation
    {
        public UltraNavigationBarLocation(string key, string text)
        {
            Key = key;
            Text = text;
            Locations = new UltraNavigationBarLocationsCollection(this);
        }

        public string Key { get; }

        public string Text { get; set; }

        public object Tag { get; set; }

        public UltraNavigationBarLocation Parent { get; internal set; }

        public UltraNavigationBarLocationsCollection Locations { get; }
    }

    public class UltraNavigationBarLocationsCollection : IEnumerable<UltraNavigationBarLocation>
    {
        readonly UltraNavigationBarLocation owner;
        readonly List<UltraNavigationBarLocation> locations = new List<UltraNavigationBarLocation>();

        internal UltraNavigationBarLocationsCollection(UltraNavigationBarLocation owner) { this.owner = owner; }

        public int Count => locations.Count;

        public UltraNavigationBarLocation this[int index] => locations[index];

        public UltraNavigationBarLocation this[string key] => locations.Find(l => l.Key == key);

        public bool Exists(string key) => locations.Exists(l => l.Key == key);

        public UltraNavigationBarLocation Add(string key, string text)
        {
            var location = new UltraNavigationBarLocation(key, text) { Parent = owner };
            locations.Add(location);
            return location;
        }

        public void Clear() => locations.Clear();

        public IEnumerator<UltraNavigationBarLocation> GetEnumerator() => locations.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => locations.GetEnumerator();
    }

    public class ActionButtonEventArgs : EventArgs
    {
        public ActionButtonEventArgs(UltraNavigationBarActionButton button) { Button = button; }

        public UltraNavigationBarActionButton Button { get; }
    }

    public delegate void ActionButtonEventHandler(object sender, ActionButtonEventArgs e);

    public class SelectedLocationChangedEventArgs : EventArgs
    {
        public SelectedLocationChangedEventArgs(UltraNavigationBarLocation selectedLocation, UltraNavigationBarLocation previousSelectedLocation)
        {
            SelectedLocation = selectedLocation;
            PreviousSelectedLocation = previousSelectedLocation;
        }

        public UltraNavigationBarLocation SelectedLocation { get; }

        public UltraNavigationBarLocation PreviousSelectedLocation { get; }
    }

    public delegate void SelectedLocationChangedEventHandler(object sender, SelectedLocationChangedEventArgs e);

    /// <summary>
    /// This stub only shows the path as buttons with drop-downs of child locations. It has no edit
    /// mode for typing a path, which the Infragistics bar offers.
    /// </summary>
    public class UltraNavigationBar : Control, ISupportInitialize
    {
        readonly FlowLayoutPanel path = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
        readonly FlowLayoutPanel actions = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
        UltraNavigationBarLocation selected;

        public UltraNavigationBar()
        {
            ActionButtons = new UltraNavigationBarActionButtonsCollection(this);
            RootLocation = new UltraNavigationBarLocation("", "");
            Controls.Add(path);
            Controls.Add(actions);
            Height = 27;
        }

        public UltraNavigationBarActionButtonsCollection ActionButtons { get; }

        public UltraNavigationBarLocation RootLocation { get; }

        public event ActionButtonEventHandler ActionButtonClicked;

        public event SelectedLocationChangedEventHandler SelectedLocationChanged;

        /// <summary>The location shown; set, it raises SelectedLocationChanged.</summary>
        public UltraNavigationBarLocation SelectedLocation
        {
            get => selected ?? RootLocation;
            set
            {
                var previous = selected;
                selected = value;
                Relayout();
                if (previous != value) SelectedLocationChanged?.Invoke(this, new SelectedLocationChangedEventArgs(value, previous));
            }
        }

        internal void Relayout()
        {
            path.SuspendLayout();
            foreach (Control c in new ArrayList(path.Controls)) { path.Controls.Remove(c); c.Dispose(); }
            var chain = new List<UltraNavigationBarLocation>();
            for (var l = SelectedLocation; l != null; l = l.Parent) chain.Insert(0, l);
            foreach (var location in chain)
            {
                var loc = location;
                var button = new Button { Text = (loc.Text ?? loc.Key) + (loc.Locations.Count > 0 ? " \u25B8" : ""), AutoSize = true, FlatStyle = FlatStyle.Flat, Margin = new Padding(0) };
                button.FlatAppearance.BorderSize = 0;
                button.Click += (s, e) =>
                {
                    if (loc.Locations.Count == 0) { SelectedLocation = loc; return; }
                    var menu = new ContextMenuStrip();
                    foreach (var child in loc.Locations)
                    {
                        var c = child;
                        menu.Items.Add(c.Text ?? c.Key, null, (s2, e2) => SelectedLocation = c);
                    }
                    menu.Show(button, new Point(0, button.Height));
                };
                path.Controls.Add(button);
            }
            path.ResumeLayout();

            actions.SuspendLayout();
            foreach (Control c in new ArrayList(actions.Controls)) { actions.Controls.Remove(c); c.Dispose(); }
            foreach (var a in ActionButtons)
            {
                var action = a;
                // Only the appearance's back colour and image reach the button in this stub. Other
                // appearance settings are ignored, whereas Infragistics draws the action button
                // with its whole appearance.
                var button = new Button { Text = a.Text ?? a.Key, AutoSize = true, Margin = new Padding(1, 0, 1, 0), UseVisualStyleBackColor = a.Settings.Appearance.BackColor.IsEmpty };
                if (!a.Settings.Appearance.BackColor.IsEmpty) button.BackColor = a.Settings.Appearance.BackColor;
                if (a.Settings.Appearance.ImageValue != null) button.Image = a.Settings.Appearance.ImageValue;
                button.Click += (s, e) => ActionButtonClicked?.Invoke(this, new ActionButtonEventArgs(action));
                actions.Controls.Add(button);
            }
            actions.ResumeLayout();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
