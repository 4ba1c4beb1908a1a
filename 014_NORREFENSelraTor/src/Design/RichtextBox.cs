using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using NORREFEN.Helper.GUI;

namespace NORREFEN.SelraTor.Design
{
    /// <summary>
    /// RichtextBox that uses WPF's RichTextBox as it's basis.
    /// </summary>
    public class RichtextBox : UserControl
    {
        //double array to copy for font size.
        private static readonly double[] s_fontSizes = {
						8.0, 9.0, 10.0, 11.0, 12.0, 14.0, 16.0, 18.0, 20.0, 22.0, 24.0, 26.0, 28.0, 36.0, 48.0, 72.0        };

        /// <summary>
        /// Windows Forms host for the WPF editor; it fills the space left below the toolbar.
        /// </summary>
        private ElementHost m_elementHost;
        /// <summary>
        /// The WPF editor that holds the document; every formatting, clipboard and history action
        /// goes through it or its Selection.
        /// </summary>
        private System.Windows.Controls.RichTextBox m_richTextBox;
        private ToolStrip m_toolStrip;
        private ToolStripButton m_openLoadToolStripButton;
        private ToolStripButton m_openSaveToolStripButton;
        private ToolStripSeparator m_editingSeparatorToolStripSeparator;
        private ToolStripSeparator m_choiceFontSeparatorToolStripSeparator;
        private ToolStripSeparator m_formattingSeparatorToolStripSeparator;
        private ToolStripSeparator m_alignSeparatorToolStripSeparator;
        private ToolStripSeparator m_clipboardSeparatorToolStripSeparator;
        /// <summary>
        /// Bound to the system font families, so each item is a WPF FontFamily that can be applied
        /// directly as the FontFamily property of the selection.
        /// </summary>
        private ToolStripComboBox cmbFont;
        /// <summary>
        /// Bound to s_fontSizes, so SelectedItem is a boxed double, which is the type the FontSize
        /// property of the selection takes.
        /// </summary>
        private ToolStripComboBox cmbFontSize;
        private ToolStripButton m_boldToolStripButton;
        private ToolStripButton m_italicToolStripButton;
        private ToolStripButton m_underlineToolStripButton;
        private ToolStripButton m_alignLeftToolStripButton;
        private ToolStripButton m_alignCenterToolStripButton;
        private ToolStripButton m_alignRightToolStripButton;
        private ToolStripButton m_cutToolStripButton;
        private ToolStripButton m_copyToolStripButton;
        private ToolStripButton m_pasteToolStripButton;
        private ToolStripButton m_undoToolStripButton;
        private ToolStripButton m_alignJustifyToolStripButton;
        private ToolStripButton m_bulletsToolStripButton;
        private ToolStripButton m_numberingToolStripButton;
        private ToolStripSeparator m_listsSeparatorToolStripSeparator;
        private ToolStripButton m_indentDecreaseToolStripButton;
        private ToolStripButton m_indentIncreaseToolStripButton;
        private ToolStripButton m_redoToolStripButton;

        //Boolean values for each control, all default to true.
        //Any Script or component that uses this control can then decide exactly
        //what buttons to show or hide based on what the component then wants.
        private bool m_showToolbar = true;

        /// <summary>
        /// Occurs when the RTF is changed
        /// </summary>
        [Description("Occurs when the RTF is changed")]
        [Category("Behavior")]
        public event EventHandler RtfChanged;

        /// <summary>
        /// Occurs when the selctionof text has changed
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when the selction of text has changed")]
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Initializes a new instance of the RichtextBox class
        /// </summary>
        public RichtextBox()
        {
            #region Set the control basics based on the default control state
            // Creates every child control before the WPF editor is configured, because the lines
            // below need m_richTextBox and the combo boxes to exist.
            InitializeComponent();
            // Layout of the toolbar is held back while the combo boxes get their data sources, and
            // is released once at the end of the constructor.
            m_toolStrip.SuspendLayout();
            //Set the properties
            var style = new System.Windows.Style(typeof(System.Windows.Documents.Paragraph));
            // A Paragraph style with zero margin, stored under the Paragraph type key, applies to
            // every paragraph without an explicit style, so consecutive lines stack without the
            // default paragraph spacing.
            style.Setters.Add(new Setter(Paragraph.MarginProperty, new Thickness(0)));
            m_richTextBox.Resources.Add(typeof(System.Windows.Documents.Paragraph), style);
            m_richTextBox.Padding = new Thickness(5);
            // Only the top border is drawn, giving a single line between the toolbar and the text
            // area.
            m_richTextBox.BorderThickness = new System.Windows.Thickness(0, 1, 0, 0);
            // With AcceptsTab set, Tab inserts a tab character instead of moving focus to the next
            // control.
            m_richTextBox.AcceptsTab = true;
            m_richTextBox.AcceptsReturn = true;
            m_richTextBox.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            m_richTextBox.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            m_richTextBox.SpellCheck.IsEnabled = false;
            m_richTextBox.IsInactiveSelectionHighlightEnabled = true;
            // The font list comes from the fonts installed on the machine, so its contents vary
            // between systems.
            cmbFont.ComboBox.DataSource = System.Windows.Media.Fonts.SystemFontFamilies;
            cmbFontSize.ComboBox.DataSource = s_fontSizes;

            // The editor events are hooked only after setup, so the handlers never run against a
            // half-configured control.
            m_richTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(M_RichTextBox_TextChanged);
            m_richTextBox.SelectionChanged += new System.Windows.RoutedEventHandler(M_RichTextBox_SelectionChanged);
            m_toolStrip.ResumeLayout();
            #endregion
        }

        /// <summary>
        /// Designer-style construction: creates the controls, gives the toolbar items their icons
        /// and texts, and docks the host and the toolbar inside this control.
        /// </summary>
        private void InitializeComponent()
        {
            m_elementHost = new ElementHost();
            m_richTextBox = new System.Windows.Controls.RichTextBox();
            m_toolStrip = new ToolStrip();
            m_openLoadToolStripButton = new ToolStripButton();
            m_openSaveToolStripButton = new ToolStripButton();
            m_editingSeparatorToolStripSeparator = new ToolStripSeparator();
            m_undoToolStripButton = new ToolStripButton();
            m_redoToolStripButton = new ToolStripButton();
            m_choiceFontSeparatorToolStripSeparator = new ToolStripSeparator();
            cmbFont = new ToolStripComboBox();
            cmbFontSize = new ToolStripComboBox();
            m_formattingSeparatorToolStripSeparator = new ToolStripSeparator();
            m_boldToolStripButton = new ToolStripButton();
            m_italicToolStripButton = new ToolStripButton();
            m_underlineToolStripButton = new ToolStripButton();
            m_clipboardSeparatorToolStripSeparator = new ToolStripSeparator();
            m_copyToolStripButton = new ToolStripButton();
            m_pasteToolStripButton = new ToolStripButton();
            m_cutToolStripButton = new ToolStripButton();
            m_alignSeparatorToolStripSeparator = new ToolStripSeparator();
            m_alignLeftToolStripButton = new ToolStripButton();
            m_alignCenterToolStripButton = new ToolStripButton();
            m_alignRightToolStripButton = new ToolStripButton();
            m_alignJustifyToolStripButton = new ToolStripButton();
            m_listsSeparatorToolStripSeparator = new ToolStripSeparator();
            m_indentDecreaseToolStripButton = new ToolStripButton();
            m_indentIncreaseToolStripButton = new ToolStripButton();
            m_bulletsToolStripButton = new ToolStripButton();
            m_numberingToolStripButton = new ToolStripButton();
            m_toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_elementHost
            // 
            m_elementHost.Dock = DockStyle.Fill;
            m_elementHost.Location = new System.Drawing.Point(0, 25);
            m_elementHost.Name = "m_elementHost";
            m_elementHost.Size = new System.Drawing.Size(743, 227);
            m_elementHost.TabIndex = 0;
            m_elementHost.Child = m_richTextBox;
            // 
            // m_toolStrip
            // 
            m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            m_toolStrip.Items.AddRange(new ToolStripItem[] {
                m_openLoadToolStripButton,
                m_openSaveToolStripButton,
                m_editingSeparatorToolStripSeparator,
                m_undoToolStripButton,
                m_redoToolStripButton,
                m_choiceFontSeparatorToolStripSeparator,
                cmbFont,
                cmbFontSize,
                m_formattingSeparatorToolStripSeparator,
                m_boldToolStripButton,
                m_italicToolStripButton,
                m_underlineToolStripButton,
                m_clipboardSeparatorToolStripSeparator,
                m_copyToolStripButton,
                m_pasteToolStripButton,
                m_cutToolStripButton,
                m_alignSeparatorToolStripSeparator,
                m_alignLeftToolStripButton,
                m_alignCenterToolStripButton,
                m_alignRightToolStripButton,
                m_alignJustifyToolStripButton,
                m_listsSeparatorToolStripSeparator,
                m_indentDecreaseToolStripButton,
                m_indentIncreaseToolStripButton,
                m_bulletsToolStripButton,
                m_numberingToolStripButton});
            m_toolStrip.Location = new System.Drawing.Point(0, 0);
            m_toolStrip.Name = "m_toolStrip";
            m_toolStrip.RenderMode = ToolStripRenderMode.System;
            m_toolStrip.Size = new System.Drawing.Size(743, 25);
            m_toolStrip.TabIndex = 2;
            m_toolStrip.Text = "toolStrip";
            m_toolStrip.ItemClicked += new ToolStripItemClickedEventHandler(m_toolStrip_ItemClicked);
            // 
            // m_openLoadToolStripButton
            // 
            m_openLoadToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_openLoadToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.Open_16x16;
            m_openLoadToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_openLoadToolStripButton.Name = "m_openLoadToolStripButton";
            m_openLoadToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_openLoadToolStripButton.Text = "Open";
            // 
            // m_openSaveToolStripButton
            // 
            m_openSaveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_openSaveToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.Save_16x16;
            m_openSaveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_openSaveToolStripButton.Name = "m_openSaveToolStripButton";
            m_openSaveToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_openSaveToolStripButton.Text = "Save";
            // 
            // m_editingSeparatorToolStripSeparator
            // 
            m_editingSeparatorToolStripSeparator.Name = "m_editingSeparatorToolStripSeparator";
            m_editingSeparatorToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // m_undoToolStripButton
            // 
            m_undoToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_undoToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.Undo_16x16;
            m_undoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_undoToolStripButton.Name = "m_undoToolStripButton";
            m_undoToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_undoToolStripButton.Text = "Undo";
            // 
            // m_redoToolStripButton
            // 
            m_redoToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_redoToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.Redo_16x16;
            m_redoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_redoToolStripButton.Name = "m_redoToolStripButton";
            m_redoToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_redoToolStripButton.Text = "Redo";
            // 
            // m_choiceFontSeparatorToolStripSeparator
            // 
            m_choiceFontSeparatorToolStripSeparator.Name = "m_choiceFontSeparatorToolStripSeparator";
            m_choiceFontSeparatorToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // cmbFont
            // 
            cmbFont.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFont.DropDownWidth = 150;
            cmbFont.Name = "cmbFont";
            cmbFont.Size = new System.Drawing.Size(150, 25);
            cmbFont.Sorted = true;
            cmbFont.SelectedIndexChanged += new EventHandler(cmbFontChanged);
            // 
            // cmbFontSize
            // 
            cmbFontSize.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFontSize.DropDownWidth = 20;
            cmbFontSize.Name = "cmbFontSize";
            cmbFontSize.Size = new System.Drawing.Size(75, 25);
            cmbFontSize.SelectedIndexChanged += new EventHandler(cmbFontSizeChanged);
            // 
            // m_formattingSeparatorToolStripSeparator
            // 
            m_formattingSeparatorToolStripSeparator.Name = "m_formattingSeparatorToolStripSeparator";
            m_formattingSeparatorToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // m_boldToolStripButton
            // 
            m_boldToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_boldToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.FontBold_16x16;
            m_boldToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_boldToolStripButton.Name = "m_boldToolStripButton";
            m_boldToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_boldToolStripButton.Text = "Bold";
            // 
            // m_italicToolStripButton
            // 
            m_italicToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_italicToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.FontItalic_16x16;
            m_italicToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_italicToolStripButton.Name = "m_italicToolStripButton";
            m_italicToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_italicToolStripButton.Text = "Italic";
            // 
            // m_underlineToolStripButton
            // 
            m_underlineToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_underlineToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.FontUnderline_16x16;
            m_underlineToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_underlineToolStripButton.Name = "m_underlineToolStripButton";
            m_underlineToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_underlineToolStripButton.Text = "Underline";
            // 
            // m_clipboardSeparatorToolStripSeparator
            // 
            m_clipboardSeparatorToolStripSeparator.Name = "m_clipboardSeparatorToolStripSeparator";
            m_clipboardSeparatorToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // m_copyToolStripButton
            // 
            m_copyToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_copyToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.Copy_16x16;
            m_copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_copyToolStripButton.Name = "m_copyToolStripButton";
            m_copyToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_copyToolStripButton.Text = "Copy";
            // 
            // m_pasteToolStripButton
            // 
            m_pasteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_pasteToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.Paste_16x16;
            m_pasteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_pasteToolStripButton.Name = "m_pasteToolStripButton";
            m_pasteToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_pasteToolStripButton.Text = "Paste";
            // 
            // m_cutToolStripButton
            // 
            m_cutToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_cutToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.Cut_16x16;
            m_cutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_cutToolStripButton.Name = "m_cutToolStripButton";
            m_cutToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_cutToolStripButton.Text = "Cut";
            // 
            // m_alignSeparatorToolStripSeparator
            // 
            m_alignSeparatorToolStripSeparator.Name = "m_alignSeparatorToolStripSeparator";
            m_alignSeparatorToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // m_alignLeftToolStripButton
            // 
            m_alignLeftToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_alignLeftToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.FontAlignLeft_16x16;
            m_alignLeftToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_alignLeftToolStripButton.Name = "m_alignLeftToolStripButton";
            m_alignLeftToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_alignLeftToolStripButton.Text = "Align Left";
            // 
            // m_alignCenterToolStripButton
            // 
            m_alignCenterToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_alignCenterToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.FontAlignCenter_16x16;
            m_alignCenterToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_alignCenterToolStripButton.Name = "m_alignCenterToolStripButton";
            m_alignCenterToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_alignCenterToolStripButton.Text = "Center";
            // 
            // m_alignRightToolStripButton
            // 
            m_alignRightToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_alignRightToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.FontAlignRight_16x16;
            m_alignRightToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_alignRightToolStripButton.Name = "m_alignRightToolStripButton";
            m_alignRightToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_alignRightToolStripButton.Text = "Align Right";
            // 
            // m_alignJustifyToolStripButton
            // 
            m_alignJustifyToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_alignJustifyToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.FontAlignJustify_16x16;
            m_alignJustifyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_alignJustifyToolStripButton.Name = "m_alignJustifyToolStripButton";
            m_alignJustifyToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_alignJustifyToolStripButton.Text = "Justify";
            // 
            // m_listsSeparatorToolStripSeparator
            // 
            m_listsSeparatorToolStripSeparator.Name = "m_listsSeparatorToolStripSeparator";
            m_listsSeparatorToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // m_indentDecreaseToolStripButton
            // 
            m_indentDecreaseToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_indentDecreaseToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.IndentDecrease_16x16;
            m_indentDecreaseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_indentDecreaseToolStripButton.Name = "m_indentDecreaseToolStripButton";
            m_indentDecreaseToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_indentDecreaseToolStripButton.Text = "Decrease Indent";
            // 
            // m_indentIncreaseToolStripButton
            // 
            m_indentIncreaseToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_indentIncreaseToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.IndentIncrease_16x16;
            m_indentIncreaseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_indentIncreaseToolStripButton.Name = "m_indentIncreaseToolStripButton";
            m_indentIncreaseToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_indentIncreaseToolStripButton.Text = "Increase Indent";
            // 
            // m_bulletsToolStripButton
            // 
            m_bulletsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_bulletsToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.ListBullets_16x16;
            m_bulletsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_bulletsToolStripButton.Name = "m_bulletsToolStripButton";
            m_bulletsToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_bulletsToolStripButton.Text = "Bullets";
            // 
            // m_numberingToolStripButton
            // 
            m_numberingToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_numberingToolStripButton.Image = global::SelraTor.StructureEditor.Data.Properties.Resources.ListNumbers_16x16;
            m_numberingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_numberingToolStripButton.Name = "m_numberingToolStripButton";
            m_numberingToolStripButton.Size = new System.Drawing.Size(23, 22);
            m_numberingToolStripButton.Text = "Numbering";
            // 
            // RichtextBox
            // 
            this.Controls.Add(m_elementHost);
            this.Controls.Add(m_toolStrip);
            this.Name = "RichtextBox";
            this.Size = new System.Drawing.Size(743, 252);
            m_toolStrip.ResumeLayout(false);
            m_toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the edit toolbar is displayed
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Controls whether the editing toolbar should be displayed")]
        public bool ToolbarVisible
        {
            // Returns the stored flag rather than m_toolStrip.Visible, so the value asked for is
            // reported even while the control itself is not shown.
            get { return m_showToolbar; }
            // Hides or shows the whole strip at once; the per-button Show* flags and separator
            // states are left unchanged.
            set { m_showToolbar = m_toolStrip.Visible = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the text in the edit control can be changed or not
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Controls whether the text in the edit control can be changed or not")]
        public bool ReadOnly
        {
            // Delegates straight to the WPF editor; nothing is stored in this class.
            get { return m_richTextBox.IsReadOnly; }
            set { m_richTextBox.IsReadOnly = value; }
        }

        /// <summary>
        /// Set only while the Rtf setter replaces the document; M_RichTextBox_TextChanged checks
        /// it, so programmatic loads do not raise RtfChanged.
        /// </summary>
        private bool m_isLoading = false;

        /// <summary>
        /// Gets or sets teh RTF for the edit control
        /// </summary>
        public string Rtf
        {
            // Serializes the whole document on every read, so repeated reads in a loop each cost a
            // full RTF export.
            get
            {
                string text;
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The range spans the whole document, from its content start to its content
                    // end.
                    TextRange textRange = new TextRange(m_richTextBox.Document.ContentStart, m_richTextBox.Document.ContentEnd);
                    // A document with no text, or whose text is just one line break, is reported
                    // as an empty string instead of an RTF header with no body.
                    if (textRange.IsEmpty || textRange.Text == Environment.NewLine)
                    {
                        return string.Empty;
                    }
                    // WPF writes RTF into the stream, and the bytes are then turned into a string
                    // with the system default code page; the setter uses the same encoding to turn
                    // a string back into bytes.
                    textRange.Save(memoryStream, System.Windows.DataFormats.Rtf);
                    text = Encoding.Default.GetString(memoryStream.ToArray());
                }
                return text;
            }
            // Private: callers set content through the public Text property, which forwards here.
            private set
            {
                string text = value;
                // Setting the same RTF that the getter returns is a no-op, so the document, the
                // undo state and the selection stay untouched. For example, with an empty
                // document, setting "" matches the empty getter result and returns at once.
                if (string.Compare(value, Rtf, StringComparison.Ordinal) == 0)
                {
                    return;
                }
                // The flag is raised before the load and cleared in finally, so it is reset even
                // when Load throws on malformed input.
                m_isLoading = true;
                try
                {
                // Null, empty and whitespace-only input all become an empty string, so the load
                // below clears the document.
                if (string.IsNullOrWhiteSpace(text))
                {
                    text = string.Empty;
                }
                using (var memoryStream = new MemoryStream(Encoding.Default.GetBytes(text)))
                {
                    var textRange = new TextRange(m_richTextBox.Document.ContentStart, m_richTextBox.Document.ContentEnd);
                    // Input containing the literal marker \rtf (case-sensitive) is parsed as RTF;
                    // anything else, including the empty string, is loaded as plain text, so
                    // "Hello" becomes a one-paragraph document.
                    textRange.Load(memoryStream, text.Contains(@"\rtf") ? System.Windows.DataFormats.Rtf : System.Windows.DataFormats.Text);
                }
                // Refreshes the toolbar while m_isLoading is still set, so the buttons match the
                // new content at the caret.
                SetControlState();
                }
                finally
                {
                    m_isLoading = false;
                }
            }
        }
        /// <summary>
        /// The standard set-only text property, it sets via the Rtf Property that stores the data internally as RTF.
        /// This only makes it accessible for Set-Only.
        /// </summary>
        public string Text
        {
            // Plain strings and RTF strings are both accepted; the Rtf setter decides the format
            // by looking for the \rtf marker.
            set { Rtf = value; }
        }
        /// <summary>
        /// Each Show* flag below keeps the value last asked for, because a ToolStripItem reports
        /// Visible as false while its toolbar is hidden.
        /// </summary>
        private bool m_showSave = true;
        /// <summary>
        /// Gets or sets a value indicating whether the view the save button or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the save button or not")]
        [Category("Appearance")]
        public bool ShowSave
        {
            get { return m_showSave; }
            set
            {
                // The chained assignment sets the button and the flag to the same value, then the
                // separators are recomputed for the new button set.
                m_showSave = m_openSaveToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }

        private bool m_showOpen = true;
        /// <summary>
        /// Gets or sets a value indicating whether the open button is visible or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the open button or not")]
        [Category("Appearance")]
        public bool ShowOpen
        {
            get { return m_showOpen; }
            set
            {
                m_showOpen = m_openLoadToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        private bool m_showUndo = true;
        /// <summary>
        /// Gets or sets a value indicating whether the undo button is visible or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the undo button or not")]
        [Category("Appearance")]
        public bool ShowUndo
        {
            get { return m_showUndo; }
            set
            {
                m_showUndo = m_undoToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        private bool m_showRedo = true;
        /// <summary>
        /// Gets or sets a value indicating whether the redo button is visible or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the redo button or not")]
        [Category("Appearance")]
        public bool ShowRedo
        {
            get { return m_showRedo; }
            set
            {
                m_showRedo = m_redoToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating if we can undo again or not
        /// </summary>
        public bool CanUndo
        {
            // Read live from the WPF undo stack; the Undo button's Enabled state is refreshed from
            // the same value in updateHistoryButtons.
            get { return m_richTextBox.CanUndo; }
        }
        /// <summary>
        /// Gets a value indicating if we can redo again or not
        /// </summary>
        public bool CanRedo
        {
            get { return m_richTextBox.CanRedo; }
        }
        private bool m_showBold = true;
        /// <summary>
        /// Gets or sets a value indicating whether the edit control toolbar shows the bold button or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the bold button or not")]
        [Category("Appearance")]
        public bool ShowBold
        {
            get { return m_showBold; }
            set
            {
                m_showBold = m_boldToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the edit control text is currently bolded or not
        /// </summary>
        public bool IsBold
        {
            // Mirrors the button's check mark, which SetControlState sets from the selection, so
            // it is only as current as the last selection change or toolbar click.
            get { return m_boldToolStripButton.Checked; }
        }
        private bool m_showItalic = true;
        /// <summary>
        /// Gets or sets a value indicating whether the edit control toolbar shows the italic button or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the italic button or not")]
        [Category("Appearance")]
        public bool ShowItalic
        {
            get { return m_showItalic; }
            set
            {
                m_showItalic = m_italicToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the edit control text is in italic or not
        /// </summary>
        public bool IsItalic
        {
            get { return m_italicToolStripButton.Checked; }
        }
        private bool m_showUnderline = true;
        /// <summary>
        /// Gets or sets a value indicating whether the edit control toolbar should show the underline button or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the underline button or not")]
        [Category("Appearance")]
        public bool ShowUnderline
        {
            get { return m_showUnderline; }
            set
            {
                m_showUnderline = m_underlineToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the edit control text is currently underlined or not
        /// </summary>
        public bool IsUnderline
        {
            get { return m_underlineToolStripButton.Checked; }
        }
        private bool m_showLeft = true;
        /// <summary>
        /// Gets or sets a value indicating whether the toolbar shows the align left button or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show font alignment button for left.")]
        [Category("Appearance")]
        public bool ShowLeft
        {
            get { return m_showLeft; }
            set
            {
                m_showLeft = m_alignLeftToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the text is aligned left or not
        /// </summary>
        public bool IsAlignLeft
        {
            get { return m_alignLeftToolStripButton.Checked; }
        }
        private bool m_showRight = true;
        /// <summary>
        /// Gets or sets a value indicating whether the toolbar shows the align right button or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show font alignment button for right.")]
        [Category("Appearance")]
        public bool ShowRight
        {
            get { return m_showRight; }
            set
            {
                m_showRight = m_alignRightToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the text is aligned to the right or not
        /// </summary>
        public bool IsAlignRight
        {
            get { return m_alignRightToolStripButton.Checked; }
        }
        private bool m_showCenter = true;
        /// <summary>
        /// Gets or sets a value indicating whether the toolbar shows the align center button or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show font alignment button for center.")]
        [Category("Appearance")]
        public bool ShowCenter
        {
            get { return m_showCenter; }
            set
            {
                m_showCenter = m_alignCenterToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the text is centered or not
        /// </summary>
        public bool IsAlignCenter
        {
            get { return m_alignCenterToolStripButton.Checked; }
        }
        private bool m_showJustify = true;
        /// <summary>
        /// Gets or sets a value indicating whether the edit control shows the justify button or not
        /// </summary>
        [Description("Show font alignment button for justify.")]
        [DefaultValue(true)]
        [Category("Appearance")]
        public bool ShowJustify
        {
            get { return m_showJustify; }
            set
            {
                m_showJustify = m_alignJustifyToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the text is justified or not
        /// </summary>
        public bool IsAlignJustify
        {
            get { return m_alignJustifyToolStripButton.Checked; }
        }
        private bool m_showFont = true;
        /// <summary>
        /// Gets or sets a value indicating whether the choose font button is shown or not
        /// </summary>
        [Category("Appearance")]
        [Description("Show the font button or not")]
        [DefaultValue(true)]
        public bool ShowFont
        {
            get { return m_showFont; }
            set
            {
                m_showFont = cmbFont.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        private bool m_showFontSize = true;
        /// <summary>
        /// Gets or sets a value indicating whether the choose font size button is shown or not
        /// </summary>
        [Category("Appearance")]
        [Description("Show the font size button or not")]
        [DefaultValue(true)]
        public bool ShowFontSize
        {
            get { return m_showFontSize; }
            set
            {
                m_showFontSize = cmbFontSize.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        private bool m_showCut = true;
        /// <summary>
        /// Gets or sets a value indicating whether the cut button is visible or not
        /// </summary>
        [Description("Show the cut button or not")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowCut
        {
            get { return m_showCut; }
            set
            {
                m_showCut = m_cutToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        private bool m_showCopy = true;
        /// <summary>
        /// Gets or sets a value indicating whether the copy button is visible or not
        /// </summary>
        [Description("Show the copy button or not")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowCopy
        {
            get { return m_showCopy; }
            set
            {
                m_showCopy = m_copyToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        private bool m_showPaste = true;
        /// <summary>
        /// Gets or sets a value indicating whether the paste button is visible or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the paste button or not")]
        [Category("Appearance")]
        public bool ShowPaste
        {
            get { return m_showPaste; }
            set
            {
                m_showPaste = m_pasteToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        private bool m_showIndentation = true;
        /// <summary>
        /// Gets or sets a value indicating whether the indentation controls are visible or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the indentations button or not")]
        [Category("Appearance")]
        public bool ShowIndentations
        {
            get { return m_showIndentation; }
            // One flag drives both indent buttons, so they are always shown or hidden together.
            set { m_showIndentation = m_indentDecreaseToolStripButton.Visible = m_indentIncreaseToolStripButton.Visible = value; VerifyToolbarVisibility(); }
        }
        private bool m_showBullets = true;
        /// <summary>
        /// Gets or sets a value indicating whether the bullets button is visiblew or not
        /// </summary>
        [DefaultValue(true)]
        [Description("Show the bullet button or not")]
        [Category("Appearance")]
        public bool ShowBullets
        {
            get { return m_showBullets; }
            set
            {
                m_showBullets = m_bulletsToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indeicating whether the text is bulleted or not
        /// </summary>
        public bool IsBullets
        {
            // Checked only when the whole selection lies in a single disc-marked list; see
            // updateLists.
            get { return m_bulletsToolStripButton.Checked; }
        }
        private bool m_showNumbering = true;
        /// <summary>
        /// Gets or sets a value indicatiing whether the numbering button is visible or not
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Show the numbering button or not")]
        public bool ShowNumbering
        {
            get { return m_showNumbering; }
            set
            {
                m_showNumbering = m_numberingToolStripButton.Visible = value;
                VerifyToolbarVisibility();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the numbering button is visible or not
        /// </summary>
        public bool IsNumbering
        {
            // Mirrors the check mark that updateLists sets when the selection lies in a single
            // decimal-numbered list.
            get { return m_numberingToolStripButton.Checked; }
        }

        /// <summary>
        /// Single handler for every toolbar item: it picks the action by comparing references to
        /// the clicked item, and then refreshes the toolbar state.
        /// </summary>
        private void m_toolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The combo boxes raise their own SelectedIndexChanged events and match none of the
            // branches here, so a click on them only refreshes the toolbar.
            ToolStripItem item = e.ClickedItem;
            if (item == m_openLoadToolStripButton)
            {
                try
                {
                    // The dialog is disposed once the file is loaded or the user cancels.
                    using (var dialog = new OpenFileDialog())
                    {
                        dialog.DefaultExt = "rtf";
                        dialog.Title = "Open";
                        dialog.Filter = "Rich Text Format (*.rtf)|*.rtf|All files (*.*)|*.*";
                        // A cancelled dialog returns before the SetControlState call at the end,
                        // so nothing is refreshed.
                        if (dialog.ShowDialog() != DialogResult.OK || dialog.FileName.Length == 0)
                        {
                            return;
                        }
                        // FileShare.ReadWrite lets a file open even while another process holds it
                        // open for writing.
                        using (var fileStream = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            var textRange = new TextRange(m_richTextBox.Document.ContentStart, m_richTextBox.Document.ContentEnd);
                            // Any chosen file is parsed as RTF, whatever its extension;
                            // m_isLoading is not set here, so the load raises RtfChanged like user
                            // edits do.
                            textRange.Load(fileStream, System.Windows.DataFormats.Rtf);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from opening or parsing the file is shown in the error dialog,
                    // with the message as the summary and the full exception text as the details.
                    CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
                }
            }
            else if (item == m_openSaveToolStripButton)
            {
                try
                {
                    using (var dialog = new SaveFileDialog())
                    {
                        dialog.DefaultExt = "rtf";
                        dialog.Filter = "Rich Text Format (*.rtf)|*.rtf|Text (*.txt)|*.txt";
                        dialog.Title = "Save";
                        if (dialog.ShowDialog() != DialogResult.OK || dialog.FileName.Length == 0)
                        {
                            return;
                        }
                        // The whole document is exported, not just the selection.
                        var textRange = new TextRange(m_richTextBox.Document.ContentStart, m_richTextBox.Document.ContentEnd);
                        using (var memoryStream = new MemoryStream())
                        {
                            // Only a .rtf extension (any case) produces RTF; any other name, for
                            // example notes.txt, gets plain text.
                            bool isRtf = string.Compare(Path.GetExtension(dialog.FileName), ".rtf", StringComparison.OrdinalIgnoreCase) == 0;
                            if (isRtf)
                            {
                                textRange.Save(memoryStream, System.Windows.DataFormats.Rtf);
                            }
                            else
                            {
                                textRange.Save(memoryStream, System.Windows.DataFormats.Text);
                            }
                            // The stream position is at the end after Save, so it has to be
                            // rewound before its bytes are read out.
                            memoryStream.Seek(0L, SeekOrigin.Begin);
                            // File.Create overwrites an existing file of the same name.
                            using (var fileStream = File.Create(dialog.FileName))
                            {
                                // The buffer is sized to the whole stream, and a MemoryStream
                                // returns all of it in one Read call, so the single Write copies
                                // the full export.
                                byte[] buffer = new byte[memoryStream.Length];
                                memoryStream.Read(buffer, 0, buffer.Length);
                                fileStream.Write(buffer, 0, buffer.Length);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
                }
            }
            else if (item == m_undoToolStripButton)
            {
                DoUndo();
            }
            else if (item == m_redoToolStripButton)
            {
                DoRedo();
            }
            else if (item == m_boldToolStripButton)
            {
                SetFontStyleBold();
            }
            else if (item == m_italicToolStripButton)
            {
                SetFontStyleItalic();
            }
            else if (item == m_underlineToolStripButton)
            {
                SetFontStyleUnderline();
            }
            else if (item == m_copyToolStripButton)
            {
                DoCopy();
            }
            else if (item == m_pasteToolStripButton)
            {
                DoPaste();
            }
            else if (item == m_cutToolStripButton)
            {
                DoCut();
            }
            else if (item == m_alignLeftToolStripButton)
            {
                SetTextAlignment(System.Windows.TextAlignment.Left);
            }
            else if (item == m_alignCenterToolStripButton)
            {
                SetTextAlignment(System.Windows.TextAlignment.Center);
            }
            else if (item == m_alignRightToolStripButton)
            {
                SetTextAlignment(System.Windows.TextAlignment.Right);
            }
            else if (item == m_alignJustifyToolStripButton)
            {
                SetTextAlignment(System.Windows.TextAlignment.Justify);
            }
            else if (item == m_indentDecreaseToolStripButton)
            {
                DoIndentDecrease();
            }
            else if (item == m_indentIncreaseToolStripButton)
            {
                DoIndentIncrease();
            }
            else if (item == m_bulletsToolStripButton)
            {
                DoBullets();
            }
            else if (item == m_numberingToolStripButton)
            {
                DoNumbering();
            }
            // Runs after every handled click, so check marks and combo texts follow the change
            // that was just made.
            SetControlState();
        }
        /// <summary>
        /// Each separator is shown if at least one button in the group it introduces is visible;
        /// the Open and Save buttons have no separator of their own.
        /// </summary>
        private void VerifyToolbarVisibility()
        {
            m_editingSeparatorToolStripSeparator.Visible = (m_undoToolStripButton.Visible || m_redoToolStripButton.Visible);
            m_choiceFontSeparatorToolStripSeparator.Visible = (cmbFont.Visible || cmbFontSize.Visible);

            // The clipboard separator is visible when any of Cut, Copy or Paste is visible.
            m_clipboardSeparatorToolStripSeparator.Visible = (m_cutToolStripButton.Visible || m_pasteToolStripButton.Visible || m_copyToolStripButton.Visible) || m_pasteToolStripButton.Visible;
            m_formattingSeparatorToolStripSeparator.Visible = (m_boldToolStripButton.Visible || m_italicToolStripButton.Visible || m_underlineToolStripButton.Visible);
            m_alignSeparatorToolStripSeparator.Visible = (m_alignLeftToolStripButton.Visible || m_alignCenterToolStripButton.Visible || m_alignRightToolStripButton.Visible || m_alignJustifyToolStripButton.Visible);
            m_listsSeparatorToolStripSeparator.Visible = (m_bulletsToolStripButton.Visible || m_numberingToolStripButton.Visible || m_indentDecreaseToolStripButton.Visible || m_indentIncreaseToolStripButton.Visible);
        }
        /// <summary>
        /// Ignored while the Rtf setter is loading; otherwise it refreshes only the undo/redo
        /// buttons, because formatting check marks depend on the selection and are refreshed by the
        /// selection handler instead.
        /// </summary>
        private void M_RichTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!m_isLoading)
            {
                updateHistoryButtons();
                // The delegate is copied to a local before the null check, so a subscriber removed
                // in between cannot cause a null call.
                EventHandler rtfChanged = RtfChanged;
                if (rtfChanged != null)
                {
                    rtfChanged(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Unlike the text handler, this is not gated by m_isLoading, so SelectionChanged also
        /// reaches subscribers during programmatic loads.
        /// </summary>
        private void M_RichTextBox_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            SetControlState();
            EventHandler selectionChanged = SelectionChanged;
            if (selectionChanged != null)
            {
                selectionChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Applies the chosen family to the current selection; when nothing is selected in the
        /// combo, ApplySelectionProperty skips it.
        /// </summary>
        private void cmbFontChanged(object sender, EventArgs e)
        {
            ApplySelectionProperty(TextElement.FontFamilyProperty, cmbFont.SelectedItem);
        }
        private void cmbFontSizeChanged(object sender, EventArgs e)
        {
            ApplySelectionProperty(TextElement.FontSizeProperty, cmbFontSize.SelectedItem);
        }
        /// <summary>
        /// Indent the paragraph
        /// </summary>
        public void DoIndentIncrease()
        {
            if (m_richTextBox != null)
            {
                // EditingCommands act on the editor's selection; with only a caret, the paragraph
                // holding the caret is affected.
                System.Windows.Documents.EditingCommands.IncreaseIndentation.Execute(null, m_richTextBox);
            }
        }
        /// <summary>
        /// De-indent the paragraph
        /// </summary>
        public void DoIndentDecrease()
        {
            if (m_richTextBox != null)
            {
                System.Windows.Documents.EditingCommands.DecreaseIndentation.Execute(null, m_richTextBox);
            }
        }
        /// <summary>
        /// apply bullet list formatting.
        /// </summary>
        public void DoBullets()
        {
            if (m_richTextBox != null)
            {
                // ToggleBullets switches the selected paragraphs into or out of a bulleted list.
                System.Windows.Documents.EditingCommands.ToggleBullets.Execute(null, m_richTextBox);
            }
        }
        /// <summary>
        /// Appply numbering for the list.
        /// </summary>
        public void DoNumbering()
        {
            if (m_richTextBox != null)
            {
                System.Windows.Documents.EditingCommands.ToggleNumbering.Execute(null, m_richTextBox);
            }
        }
        /// <summary>
        /// Paste from the clipboard.
        /// </summary>
        public void DoPaste()
        {
            if (m_richTextBox == null)
            {
                return;
            }

            // Paste is the only clipboard action wrapped in a try, and any failure is reported
            // with a fixed message instead of the exception text.
            try
            {
                m_richTextBox.Paste();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("The clipboard content could not be pasted.");
            }
        }
        /// <summary>
        /// Copy to the clipboard
        /// </summary>
        public void DoCopy()
        {
            if (m_richTextBox != null)
            {
                m_richTextBox.Copy();
            }
        }
        /// <summary>
        /// Cut to the clipboard.
        /// </summary>
        public void DoCut()
        {
            if (m_richTextBox != null)
            {
                m_richTextBox.Cut();
            }
        }
        /// <summary>
        /// Set the selection alignment. 
        /// </summary>
        public void SetTextAlignment(System.Windows.TextAlignment alignment)
        {
            // The alignment is set on whole paragraphs, because TextAlignment is a Block property;
            // a selection inside one paragraph realigns the entire paragraph.
            if (m_richTextBox == null)
            {
                return;
            }
            // Each case sets exactly one alignment button as checked, so the four buttons behave
            // like a radio group even before SetControlState re-reads the selection.
            switch (alignment)
            {
                case System.Windows.TextAlignment.Left:
                    {
                        m_richTextBox.Selection.ApplyPropertyValue(System.Windows.Documents.Block.TextAlignmentProperty, System.Windows.TextAlignment.Left);
                        m_alignLeftToolStripButton.Checked = true;
                        m_alignCenterToolStripButton.Checked = false;
                        m_alignRightToolStripButton.Checked = false;
                        m_alignJustifyToolStripButton.Checked = false;
                        break;
                    }
                case System.Windows.TextAlignment.Right:
                    {
                        m_richTextBox.Selection.ApplyPropertyValue(System.Windows.Documents.Block.TextAlignmentProperty, System.Windows.TextAlignment.Right);
                        m_alignLeftToolStripButton.Checked = false;
                        m_alignCenterToolStripButton.Checked = false;
                        m_alignRightToolStripButton.Checked = true;
                        m_alignJustifyToolStripButton.Checked = false;
                        break;
                    }
                case System.Windows.TextAlignment.Center:
                    {
                        m_richTextBox.Selection.ApplyPropertyValue(System.Windows.Documents.Block.TextAlignmentProperty, System.Windows.TextAlignment.Center);
                        m_alignLeftToolStripButton.Checked = false;
                        m_alignCenterToolStripButton.Checked = true;
                        m_alignRightToolStripButton.Checked = false;
                        m_alignJustifyToolStripButton.Checked = false;
                        break;
                    }
                case System.Windows.TextAlignment.Justify:
                    {
                        m_richTextBox.Selection.ApplyPropertyValue(System.Windows.Documents.Block.TextAlignmentProperty, System.Windows.TextAlignment.Justify);
                        m_alignLeftToolStripButton.Checked = false;
                        m_alignCenterToolStripButton.Checked = false;
                        m_alignRightToolStripButton.Checked = false;
                        m_alignJustifyToolStripButton.Checked = true;
                        break;
                    }
            }
        }
        /// <summary>
        /// Set the selections text color
        /// </summary>
        /// <param name="color">The Color.X object to use, for RGB color.</param>
        public void SetTextForeColor(System.Drawing.Color color)
        {
            if (m_richTextBox == null)
            {
                return;
            }

            // The System.Drawing color is copied channel by channel, alpha included, into a WPF
            // brush; for example, Color.Red becomes ARGB (255, 255, 0, 0).
            m_richTextBox.Selection.ApplyPropertyValue(System.Windows.Documents.TextElement.ForegroundProperty, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B)));
        }
        /// <summary>
        /// Set the selections text background color
        /// </summary>
        /// <param name="color">The Color.X object to use, for RGB color.</param>
        public void SetTextBackColor(System.Drawing.Color color)
        {
            if (m_richTextBox == null)
            {
                return;
            }

            // Sets the highlight behind the selected text only, not the background of the editor.
            m_richTextBox.Selection.ApplyPropertyValue(System.Windows.Documents.TextElement.BackgroundProperty, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B)));
        }
        /// <summary>
        /// Toggles the current selections from being underlined or not
        /// </summary>
        public void SetFontStyleUnderline()
        {
            if (m_richTextBox != null)
            {
                // The underline toggles on the selection, or on text typed next when there is only
                // a caret.
                System.Windows.Documents.EditingCommands.ToggleUnderline.Execute(null, m_richTextBox);
            }
        }
        /// <summary>
        /// Toggles the current selection from being italic or not
        /// </summary>
        public void SetFontStyleItalic()
        {
            if (m_richTextBox != null)
            {
                System.Windows.Documents.EditingCommands.ToggleItalic.Execute(null, m_richTextBox);
            }
        }
        /// <summary>
        /// Toggles the current selections from being bolded or nots
        /// </summary>
        public void SetFontStyleBold()
        {
            if (m_richTextBox != null)
            {
                System.Windows.Documents.EditingCommands.ToggleBold.Execute(null, m_richTextBox);
            }
        }
        /// <summary>
        /// Perform a redo command
        /// </summary>
        public void DoRedo()
        {
            if (m_richTextBox != null)
            {
                // Redo and Undo use WPF's own history; the buttons' Enabled state comes from
                // CanRedo and CanUndo in updateHistoryButtons.
                m_richTextBox.Redo();
            }
        }
        /// <summary>
        /// Perform an undo command.
        /// </summary>
        public void DoUndo()
        {
            if (m_richTextBox != null)
            {
                m_richTextBox.Undo();
            }
        }
        /// <summary>
        /// Re-reads the selection and updates every stateful toolbar item; the Rtf setter, the
        /// toolbar click handler and the selection handler call it.
        /// </summary>
        private void SetControlState()
        {
            try
            {
                // Layout is suspended so the many item updates cause a single relayout, and the
                // finally block resumes it even if an update throws.
                m_toolStrip.SuspendLayout();
                updateHistoryButtons();
                updateCharacterFormatting();
                updateFontFace();
                updateFontSize();
                updateLists();
            }
            finally
            {
                m_toolStrip.ResumeLayout();
            }
        }
        private void updateHistoryButtons()
        {
            // Disables the history buttons when there is nothing to undo or redo.
            m_undoToolStripButton.Enabled = m_richTextBox.CanUndo;
            m_redoToolStripButton.Enabled = m_richTextBox.CanRedo;
        }
        private void updateCharacterFormatting()
        {
            // Bold, italic, underline and the four alignment buttons each get checked only when
            // the whole selection has exactly that value.
            checkEditingStatus(m_boldToolStripButton, TextElement.FontWeightProperty, FontWeights.Bold);
            checkEditingStatus(m_italicToolStripButton, TextElement.FontStyleProperty, FontStyles.Italic);
            checkEditingStatus(m_underlineToolStripButton, Inline.TextDecorationsProperty, TextDecorations.Underline);
            checkEditingStatus(m_alignLeftToolStripButton, Block.TextAlignmentProperty, TextAlignment.Left);
            checkEditingStatus(m_alignCenterToolStripButton, Block.TextAlignmentProperty, TextAlignment.Center);
            checkEditingStatus(m_alignRightToolStripButton, Block.TextAlignmentProperty, TextAlignment.Right);
            checkEditingStatus(m_alignJustifyToolStripButton, Block.TextAlignmentProperty, TextAlignment.Justify);
        }
        private void checkEditingStatus(ToolStripButton button, DependencyProperty property, object value)
        {
            // GetPropertyValue returns UnsetValue when the selection mixes values; for example, a
            // selection that is half bold leaves the Bold button unchecked.
            object propertyValue = m_richTextBox.Selection.GetPropertyValue(property);
            button.Checked = (propertyValue != DependencyProperty.UnsetValue && propertyValue != null && propertyValue.Equals(value));
        }
        private void updateLists()
        {
            // Defaults describe text outside any list: with marker style None, both list buttons
            // end up unchecked.
            System.Windows.TextMarkerStyle textMarkerStyle = System.Windows.TextMarkerStyle.None;
            bool isDisc = true;
            System.Windows.Documents.Paragraph startParagraph = m_richTextBox.Selection.Start.Paragraph;
            System.Windows.Documents.Paragraph endParagraph = m_richTextBox.Selection.End.Paragraph;
            // The marker style is read only when the selection starts and ends in items of the
            // same List; a selection spanning two lists, or one list and plain text, counts as no
            // list.
            if (startParagraph != null && startParagraph.Parent is System.Windows.Documents.ListItem && endParagraph != null && endParagraph.Parent is System.Windows.Documents.ListItem && ((System.Windows.Documents.ListItem)startParagraph.Parent).List == ((System.Windows.Documents.ListItem)endParagraph.Parent).List)
            {
                textMarkerStyle = ((System.Windows.Documents.ListItem)startParagraph.Parent).List.MarkerStyle;
                isDisc = (textMarkerStyle == System.Windows.TextMarkerStyle.Disc);
            }
            // A decimal-numbered list checks only Numbering; for example, a selection inside a 1.,
            // 2., 3. list gives isDisc false and lands here.
            if (textMarkerStyle == System.Windows.TextMarkerStyle.Decimal && !isDisc)
            {
                m_bulletsToolStripButton.Checked = false;
                m_numberingToolStripButton.Checked = true;
                return;
            }
            // A disc-marked list checks only Bullets.
            if (textMarkerStyle == System.Windows.TextMarkerStyle.Disc && isDisc)
            {
                m_bulletsToolStripButton.Checked = true;
                m_numberingToolStripButton.Checked = false;
                return;
            }
            // Any other marker style, such as Square or Circle, and any selection outside a list
            // leave both buttons unchecked.
            m_bulletsToolStripButton.Checked = false;
            m_numberingToolStripButton.Checked = false;
        }
        private void updateFontSize()
        {
            // A selection that mixes sizes gives UnsetValue and an empty size box; uniform 12
            // shows as "12".
            object propertyValue = m_richTextBox.Selection.GetPropertyValue(TextElement.FontSizeProperty);
            cmbFontSize.Text = (propertyValue == DependencyProperty.UnsetValue ? string.Empty : propertyValue.ToString());
        }
        private void updateFontFace()
        {
            // As with size, a selection that mixes families gives UnsetValue and leaves the font
            // box empty.
            object obj = m_richTextBox.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
            System.Windows.Media.FontFamily fontFamily;
            if (obj != DependencyProperty.UnsetValue)
            {
                fontFamily = (System.Windows.Media.FontFamily)obj;
            }
            else
            {
                fontFamily = null;
            }
            // The box shows the family's source name, which is the same name the bound font list
            // displays.
            cmbFont.Text = ((fontFamily != null) ? fontFamily.Source : string.Empty);
        }
        /// <summary>
        /// Central setter for the combo boxes; a null value means no item is selected, and the
        /// selection is then left unchanged.
        /// </summary>
        private void ApplySelectionProperty(DependencyProperty property, object value)
        {
            if (value != null)
            {
                m_richTextBox.Selection.ApplyPropertyValue(property, value);
            }
        }
    }
}
