// Stand-in for the Infragistics WinForms controls: UltraTextEditor (Infragistics.Win.UltraWinEditors), a
// plain WinForms TextBox with the grey NullText shown while it is empty, and editor buttons on its right
// whose clicks raise EditorButtonClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
    public class EditorButton
    {
        string text;
        bool visible = true;
        Infragistics.Win.Appearance appearance;

        public EditorButton() { }

        internal event EventHandler Changed;

        public string Key { get; set; }

        public string Text { get => text; set { text = value; Changed?.Invoke(this, EventArgs.Empty); } }

        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(this, EventArgs.Empty); } }

        public Infragistics.Win.Appearance Appearance
        {
            get => appearance ?? (Appearance = new Infragistics.Win.Appearance());
            set
            {
                if (appearance != null) appearance.Changed -= OnAppearanceChanged;
                appearance = value;
                if (appearance != null) appearance.Changed += OnAppearanceChanged;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        void OnAppearanceChanged(object sender, EventArgs e) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class EditorButtonsCollection : IEnumerable<EditorButton>
    {
        readonly List<EditorButton> buttons = new List<EditorButton>();
        readonly Action changed;

        internal EditorButtonsCollection(Action changed) { this.changed = changed; }

        public int Count => buttons.Count;

        public EditorButton this[int index] => buttons[index];

        public EditorButton Add(EditorButton button)
        {
            buttons.Add(button);
            button.Changed += (s, e) => changed();
            changed();
            return button;
        }

        public IEnumerator<EditorButton> GetEnumerator() => buttons.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => buttons.GetEnumerator();
    }

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButton button) { Button = button; }

        public EditorButton Button { get; }
    }

    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

    public class UltraTextEditor : Control, ISupportInitialize
    {
        readonly TextBox box = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
        readonly Label nullLabel = new Label { Dock = DockStyle.Fill, ForeColor = SystemColors.GrayText, BackColor = SystemColors.Window, TextAlign = ContentAlignment.MiddleLeft };
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Padding = Padding.Empty, Margin = Padding.Empty };

        public UltraTextEditor()
        {
            ButtonsRight = new EditorButtonsCollection(ShowButtons);
            box.Controls.Add(nullLabel);
            nullLabel.Click += (s, e) => box.Focus();
            Controls.Add(box);
            Controls.Add(buttonPanel);
            box.TextChanged += (s, e) => { ShowNullText(); OnTextChanged(e); };
            box.KeyDown += (s, e) => OnKeyDown(e);
            box.KeyPress += (s, e) => OnKeyPress(e);
            box.KeyUp += (s, e) => OnKeyUp(e);
            box.GotFocus += (s, e) => ShowNullText();
            box.LostFocus += (s, e) => ShowNullText();
            Size = new Size(100, 21);
            ShowNullText();
        }

        public event EditorButtonEventHandler EditorButtonClick;

        /// <summary>The buttons shown at the right edge.</summary>
        public EditorButtonsCollection ButtonsRight { get; }

        public override string Text
        {
            get => box.Text;
            set => box.Text = value;
        }

        /// <summary>The grey text shown while the editor is empty and not focused.</summary>
        public string NullText
        {
            get => nullLabel.Text;
            set { nullLabel.Text = value; ShowNullText(); }
        }

        public int MaxLength { get => box.MaxLength; set => box.MaxLength = value; }

        public bool Multiline
        {
            get => box.Multiline;
            set { box.Multiline = value; nullLabel.TextAlign = value ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft; }
        }

        public char PasswordChar { get => box.PasswordChar; set => box.PasswordChar = value; }

        public ScrollBars Scrollbars { get => box.ScrollBars; set => box.ScrollBars = value; }

        public void Select(int start, int length) => box.Select(start, length);

        public void SelectAll() => box.SelectAll();

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            box.Focus();
        }

        void ShowNullText() => nullLabel.Visible = box.TextLength == 0 && !box.Focused && !string.IsNullOrEmpty(nullLabel.Text);

        void ShowButtons()
        {
            buttonPanel.Controls.Clear();
            foreach (var b in ButtonsRight)
            {
                if (!b.Visible) continue;
                // Only the appearance's image reaches the button in this stub, and its colours and
                // other settings are ignored. Infragistics draws the editor button with its whole
                // appearance.
                var button = new Button
                {
                    Text = b.Text,
                    Image = b.Appearance.ImageValue,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    Margin = Padding.Empty,
                    Dock = DockStyle.Fill,
                    TabStop = false,
                    UseVisualStyleBackColor = true,
                };
                var editorButton = b;
                button.Click += (s, e) => EditorButtonClick?.Invoke(this, new EditorButtonEventArgs(editorButton));
                buttonPanel.Controls.Add(button);
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
