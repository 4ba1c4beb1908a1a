/*
 * Shows a popup in which the user picks one of the skins from SkinManager.Skins and applies it on
 * OK. The constructor lays out a skin list and a hidden fallback label, and sizes them from the
 * dialog size set by InitializeDialog. OnLoad fills the list and preselects the active skin. Each
 * list row carries pre-rendered active and inactive bitmaps and the Skin itself as its Tag.
 * Changing the selection only recolours the header icon as a preview; ButtonOK_Click is the one
 * place that calls SkinManager.SetSkin.
 */
using StandardResources = global::SelraTor.ScreenDesigner.ControlsStandard.Properties.Resources;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Linq;
    using System.Windows.Forms;

    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Events;

    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Controls.Skins;

    
    public class PopupSkin : PopupForm
    {
        #region Private_ - Class level private declarations

        /// <summary>
        /// Height of each list row. The constructor also uses it to place the instruction label:
        /// its top is PanelHeader.Height + 150 + 20.
        /// </summary>
        private const int ItemHeight = 150;
        
         [NonSerialized]
         private readonly ListView webSkins;
         [NonSerialized]
         private readonly Label lableSkinInstructions;

        /// <summary>
        /// This font is static, so every PopupSkin instance shares the same 16-point clone. It is
        /// used for the list, the label and the skin names drawn into the row bitmaps.
        /// </summary>
        private static readonly Font WebFontSkin = Functions.Clone(DrawingSettings.General.FontRegular, 16f);
        #endregion

         #region Public_ - Class level public declarations

        [Category("Appearance"),
         Description("Gets the web font of temperature."),
         Serialization, 
         EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false)]
        public Font WebFontSkinName
        {
            // Returns the shared static font, which GetSkinImage passes when it draws each skin
            // name.
            get { return WebFontSkin; }
        }

        #endregion

        #region ▪----- (CONSTRUCTOR) PopupSkin	--

        /// <summary>
        /// Both controls are created before InitializeDialog runs. The layout code after that call
        /// reads Width, Height and the panel heights that depend on the client size
        /// InitializeDialog sets.
        /// </summary>
        public PopupSkin()
        {

            //// webSkin listBox
            webSkins = new ListView { BackColor = Color.Transparent };
            
            //// lableSkinInstructions label
            lableSkinInstructions = new Label();
            lableSkinInstructions.BackColor = Color.Transparent;

            ////
            //// PopupListBoxSkins
            ////
            InitializeDialog();                            // CALL InitializeDialog

            //// WebSkins - FontListBox
            webSkins.Name = PopupControlNames.PopupSkin_webSkins;
            // The list starts just inside the left border, directly below the header panel.
            webSkins.Location = new Point(DrawingSettings.Popup.BorderWidth, PanelHeader.Height);
            // Rows span the width between the two borders, so the row bitmaps from GetSkinImage
            // fill the list exactly.
            webSkins.ItemSize = new Size(Width - 2 * DrawingSettings.Popup.BorderWidth, ItemHeight);
            // The list fills the vertical space between the header and bottom panels.
            webSkins.Size = new Size(webSkins.ItemSize.Width, Height - PanelHeader.Height - PanelBottom.Height);
            webSkins.Font = WebFontSkin;

            // Event handlers
            webSkins.SelectedIndexChanged += WebSkins_SelectedIndexChanged;

            //// lable- GeneralLabelFont
            lableSkinInstructions.Name = PopupControlNames.PopupSkin_labelSkinInstructions;
            // Places the label 20 pixels below where the first row would end.
            lableSkinInstructions.Location = new Point(DrawingSettings.Popup.BorderWidth, PanelHeader.Height + ItemHeight + 20);
            lableSkinInstructions.Size = new Size(Width - 2 * DrawingSettings.Popup.BorderWidth, 60);
            lableSkinInstructions.ShowValue = false;

            lableSkinInstructions.Font = WebFontSkin;
            lableSkinInstructions.ForeColor = DrawingSettings.Popup.ForeColor;
            lableSkinInstructions.ForeColorOutline = DrawingSettings.Popup.ForeColorOutline;
            // This text only becomes visible when FillSkinsList leaves the list empty.
            lableSkinInstructions.PreText = StandardResources.PopupSkinNoSkinsAvaiable;

            lableSkinInstructions.TextAlign = ContentAlignment.MiddleCenter;
            lableSkinInstructions.Visible = false;

            this.Controls.AddRange(new Control[] { this.webSkins, this.lableSkinInstructions });

            // Update header image
            SetHeaderImage(SkinManager.ActiveSkin);
         
        }
        #endregion

        #region ▪----- (OVERRIDE)	OnLoad	--
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Fill popup and pre-select active skin
            FillSkinsList();

            // The indexes line up because FillSkinsList adds items in the same order as
            // SkinManager.Skins. With no active skin, the first row is selected.
            webSkins.SelectedItemIndex = SkinManager.ActiveSkin == null ? 0 : SkinManager.Skins.ToList().IndexOf(SkinManager.ActiveSkin);

        }
        #endregion

        #region ▪----- (OVERRIDE)	ButtonOK_Click	--

        
        protected override void ButtonOK_Click(object sender, EventArgs e)
        {
            // The finally block makes sure the base OK handling still runs if SetSkin throws.
            try
            {
                // The Tag was set to the Skin in FillSkinsList; with "as", a non-Skin tag would
                // pass null to SetSkin.
                var item = webSkins.SelectedItem;
                if (item != null)
                    SkinManager.SetSkin(item.Tag as Skin);
            }
            finally
            {
                base.ButtonOK_Click(sender, e);
            }
        }
        #endregion

        #region ▪----- (EVENT_CALLBACK)	WebSkins_SelectedIndexChanged	--

        /// <summary>
        /// Previews the highlighted skin in the header icon without applying it. Only OK applies
        /// the skin.
        /// </summary>
        private void WebSkins_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            var item = webSkins.SelectedItem;

            if (item != null)
            {
                // Update header image
                SetHeaderImage(item.Tag as Skin);
            }
         
        }
        #endregion

        #region ▪----- (PRIVATE_METHOD)	SetHeaderImage	--

        private void SetHeaderImage(Skin skin)
        {
            // A null skin leaves HeaderImage unchanged.
            bool notSelected = skin == null;

            if (!notSelected)
            {
                // Merges the skin background and colour icons into the header image, passing the
                // skin's ActiveColor together with the general replace colour.
                HeaderImage = Drawing.GetMergedImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Skin_Background, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Skin_Color, DrawingSettings.General.Replace, DrawingSettings.Popup.InactiveIcon, skin.ActiveColor, Point.Empty, false);
            }
        }

        #endregion

        #region ▪----- (PRIVATE_METHOD)	FillSkinsList	--

        /// <summary>
        /// Fill popup with the selectable skins
        /// </summary>
        private void FillSkinsList()
        {
            // The finally block runs even after the early return, so visibility and buttons are
            // set on every path.
            try
            {
                // Check if only standard skins are available 
                var allStandad = SkinManager.Skins.All(x => x.IsDefault);

                // Init
                webSkins.Items.Clear();

                // Nothing to choose from
                if (allStandad)
                    return;

                // Fill list
                var items = new List<ListViewItem>();

                // Each skin gets an active and an inactive bitmap plus itself as Tag. This keeps
                // row order identical to SkinManager.Skins.
                foreach (var skin in SkinManager.Skins)
                    items.Add(new ListViewItem(GetSkinImage(skin, true), GetSkinImage(skin, false), skin));

                webSkins.Items.AddRange(items);
            }
            finally
            {
                // An empty list happens when every skin is default, and also when there are no
                // skins at all, since All returns true on an empty sequence. In that case the list
                // is swapped for the instruction label and only OK is offered.
                if (webSkins.Items.Count == 0)
                {
                    webSkins.Visible = false;
                    lableSkinInstructions.Visible = true;

                    MessageBoxButtons = MessageBoxButtons.OK;
                }
                else
                {
                    // With at least one skin shown, the user can cancel without changing the skin.
                    MessageBoxButtons = MessageBoxButtons.OKCancel;
                }
            }
        }
        #endregion

        #region ▪----- (PRIVATE_METHOD ) GetSkinImage	--
        
        /// <summary>
        /// Renders one row as a bitmap the size of ItemSize. The active variant draws the name in
        /// the skin's ActiveColor with the active outline and a glowing circle; the inactive
        /// variant uses the popup fore colour and a plain circle.
        /// </summary>
        private Image GetSkinImage(Skin skin, bool active)
        {
            var bitmap = new Bitmap(webSkins.ItemSize.Width, webSkins.ItemSize.Height, PixelFormat.Format32bppPArgb);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // Initialize
                graphics.SmoothingMode = DrawingSettings.General.DrawingMode;

                // With ItemHeight 150 this rectangle spans y 20 to 135. The name is drawn at its
                // bottom edge and the circle at its top, leaving 15 pixels above the separator.
                Rectangle textRect = new Rectangle(0, 20, bitmap.Width, bitmap.Height - 35);
                
                #region Draw - > Text + Circle
                
                // Draw text
                var colorFore = active ? skin.ActiveColor : DrawingSettings.Popup.ForeColor;
                var colorOutline = active ? DrawingSettings.Popup.ForeColorOutlineActive : DrawingSettings.Popup.ForeColorOutline;


                // Draw skin name
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                Drawing.DrawStringOutline(graphics, skin.Name, WebFontSkinName, colorFore, colorOutline, ContentAlignment.BottomCenter, textRect, false);


                // Draw color circle
                var imgNormal = active ? NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleGlow : NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
                // Recolours the circle image with the skin's ActiveColor so each row shows its
                // skin colour.
                var img_ = Drawing.GetColorSubstitution(imgNormal, DrawingSettings.General.Replace, skin.ActiveColor, false);
                Drawing.DrawImage(graphics, img_, textRect, ContentAlignment.TopCenter);
                #endregion

                #region Draw--> Line

                // No separator line below the last skin
                if (SkinManager.Skins.ToList().IndexOf(skin) < SkinManager.Skins.Count() - 1)
                {
                    // IndexOf enumerates SkinManager.Skins again for every bitmap, so the rows are
                    // compared by their position in that sequence.
                    using (var separatorPen = new Pen(DrawingSettings.Popup.Line, 1))
                    {
                        // Switches off the general drawing mode so the separator lines are drawn
                        // with default smoothing.
                        graphics.SmoothingMode = SmoothingMode.Default;
                        // The bottom pixel row gets the line colour, and the row above it gets a
                        // darker version at alpha 100. Together they form a two-pixel separator.
                        graphics.DrawLine(separatorPen, 0, bitmap.Height - 1, bitmap.Width, bitmap.Height - 1);
                        separatorPen.Color = Color.FromArgb(100, ControlPaint.Dark(separatorPen.Color));
                        graphics.DrawLine(separatorPen, 0, bitmap.Height - 2, bitmap.Width, bitmap.Height - 2);
                    }
                }
                #endregion
            }

          return bitmap;
        }
        #endregion

        #region ▪----- (PRIVATE_CLASS_METHOD)	(InitializeDialog)	--

        private void InitializeDialog()
        {
            // The constructor derives the list and label geometry from this fixed 380 by 645
            // client size.
            ClientSize = new Size(380, 645);
            PanelHeaderImage.Location = new Point(5, 6);

            // Set texts
            Headline1 = StandardResources.PopupSkinHeadline1;
            Headline2 = StandardResources.PopupSkinHeadline2;
            Name = PopupControlNames.PopupSkin;
        }
        #endregion

        #region ▪----- (OVERRIDE)	(Dispose)	--

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check keeps a repeated call from disposing the child controls again.
            if (!IsDisposed && disposing == true)
            {
                // Unsubscribe event handlers
                webSkins.SelectedIndexChanged -= WebSkins_SelectedIndexChanged;

                // Free other resources.
                webSkins.Dispose();
                // Both controls are still in Controls, so the loop below visits them again along
                // with any controls the base form added.
                lableSkinInstructions.Dispose();

                // remove and dispose all controls that have been added to the control collection...
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    var control = Controls[i];

                    control.Parent = null;
                    control.Dispose();
                }
                // remove the rest 
                Controls.Clear();
            }

            // Call base class version
            base.Dispose(disposing);
        }
        #endregion
    }
}
