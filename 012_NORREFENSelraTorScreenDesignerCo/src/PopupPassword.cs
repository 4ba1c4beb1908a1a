/*
 * Provides a numeric keypad popup that unlocks only when the typed digits hash to a stored MD5
 * value. Digits arrive from the on-screen buttons or from keyboard keys routed through
 * ProcessCmdKey, and both paths go through DigitButton_Click, which appends the digit, extends the
 * label text and compares hashes after every press. ButtonDelete_Click removes the last digit and
 * hides itself once nothing is left. A static flag, toggled by the OnOff control, decides whether
 * the buttons animate, and it is shared by every instance of the popup.
 */
using StandardResources = global::SelraTor.ScreenDesigner.ControlsStandard.Properties.Resources;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public class PopupPassword : NORREFEN.SelraTor.ScreenDesigner.Controls.PopupForm
    {
        /// <summary>
        /// Expected hash; set only by the public constructor, so a popup built through the private
        /// constructor alone keeps null here, and string.Compare treats null as less than any
        /// string, so no entry can match.
        /// </summary>
        private readonly string passwordHash;
        /// <summary>
        /// Digits typed so far, in order; null until the first digit is appended.
        /// </summary>
        private string enteredPassword;
        private OnOff onOffPressedState;
        private ActionButton buttonOne;
        private ActionButton buttonTwo;
        private ActionButton buttonThree;
        private ActionButton buttonSix;
        private ActionButton buttonFive;
        private ActionButton buttonFour;
        private ActionButton buttonNine;
        private ActionButton buttonEight;
        private ActionButton buttonSeven;
        private ActionButton buttonZero;
        private ActionButton buttonDelete;
        private Label labelPassword;
        /// <summary>
        /// Writing this updates the shared static flag, sets UseAnimation on every ActionButton
        /// among the direct child controls, and mirrors the value onto the toggle so its image
        /// stays in step.
        /// </summary>
        public bool RepresentPressedState {
            get {
                return representPressedState;
            }
            set {
                representPressedState = value;
                foreach (System.Windows.Forms.Control control in this.Controls) {
                    ActionButton button = control as ActionButton;
                    if (button != null) {
                        button.UseAnimation = representPressedState;
                    }
                }
                // Guard so the setter does not fail while onOffPressedState has not been created
                // yet.
                if (onOffPressedState != null) {
                    onOffPressedState.Value = representPressedState;
                }
            }
        }
        /// <summary>
        /// Builds and skins the controls; the public constructor chains here, so the UI exists
        /// before the hash is stored.
        /// </summary>
        private PopupPassword() {
            InitializeComponent();
            HeaderImage = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetMergedImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Lock_Background, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Lock_Color, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.InactiveIcon, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Active1, System.Drawing.Point.Empty, false);
            ShowSingleOkButton = false;
            MessageBoxButtons = System.Windows.Forms.MessageBoxButtons.OK;
            // Clears the text InitializeComponent gave the label, so the popup opens with no
            // masked input shown.
            labelPassword.PreText = string.Empty;
            buttonOne.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonOne.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonOne.ImageSurface = null;
            buttonOne.PlayAlwaysClickSound = true;
            buttonTwo.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonTwo.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonTwo.ImageSurface = null;
            buttonTwo.PlayAlwaysClickSound = true;
            buttonThree.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonThree.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonThree.ImageSurface = null;
            buttonThree.PlayAlwaysClickSound = true;
            buttonFour.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonFour.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonFour.ImageSurface = null;
            buttonFour.PlayAlwaysClickSound = true;
            buttonFive.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonFive.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonFive.ImageSurface = null;
            buttonFive.PlayAlwaysClickSound = true;
            buttonSix.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonSix.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonSix.ImageSurface = null;
            buttonSix.PlayAlwaysClickSound = true;
            buttonSeven.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonSeven.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonSeven.ImageSurface = null;
            buttonSeven.PlayAlwaysClickSound = true;
            buttonEight.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonEight.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonEight.ImageSurface = null;
            buttonEight.PlayAlwaysClickSound = true;
            buttonNine.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonNine.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonNine.ImageSurface = null;
            buttonNine.PlayAlwaysClickSound = true;
            buttonZero.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonZero.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            buttonZero.ImageSurface = null;
            buttonZero.PlayAlwaysClickSound = true;
            buttonDelete.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal;
            buttonDelete.ImageFramePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed;
            // Only the delete key gets a surface icon; the digit keys show their captions on a
            // bare circle.
            buttonDelete.ImageSurface = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Delete_48x48;
            buttonDelete.ImageSurfacePressed = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Delete_48x48;
            buttonDelete.PlayAlwaysClickSound = true;
            // The toggle's on and off images merge the lock highlight over the pressed or normal
            // circle, so it looks like the other keys.
            onOffPressedState.ImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetMergedImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CirclePressed, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Lock_Highlight, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active, System.Drawing.Point.Empty, false);
            onOffPressedState.ImageOff = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetMergedImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CircleNormal, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Lock_Highlight, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor, System.Drawing.Point.Empty, true);
            onOffPressedState.PlayAlwaysClickSound = true;
            // Reapplies the stored static flag to the freshly built buttons, overriding the
            // UseAnimation = true set in InitializeComponent, so a choice made in an earlier popup
            // carries over.
            RepresentPressedState = representPressedState;
        }
        public PopupPassword(string passwordMD5Hash) : this() {
            passwordHash = passwordMD5Hash;
        }
        /// <summary>
        /// Each digit key, on the main row or the number pad, calls the click handler with the
        /// matching button as sender, so the caption parse yields that digit. The key is forwarded
        /// to the base class afterwards in every case, and its result is returned.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
            switch (keyData) {
            case System.Windows.Forms.Keys.Back:
            case System.Windows.Forms.Keys.Delete:
                ButtonDelete_Click(buttonZero, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D0:
            case System.Windows.Forms.Keys.NumPad0:
                DigitButton_Click(buttonZero, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D1:
            case System.Windows.Forms.Keys.NumPad1:
                DigitButton_Click(buttonOne, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D2:
            case System.Windows.Forms.Keys.NumPad2:
                DigitButton_Click(buttonTwo, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D3:
            case System.Windows.Forms.Keys.NumPad3:
                DigitButton_Click(buttonThree, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D4:
            case System.Windows.Forms.Keys.NumPad4:
                DigitButton_Click(buttonFour, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D5:
            case System.Windows.Forms.Keys.NumPad5:
                DigitButton_Click(buttonFive, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D6:
            case System.Windows.Forms.Keys.NumPad6:
                DigitButton_Click(buttonSix, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D7:
            case System.Windows.Forms.Keys.NumPad7:
                DigitButton_Click(buttonSeven, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D8:
            case System.Windows.Forms.Keys.NumPad8:
                DigitButton_Click(buttonEight, System.EventArgs.Empty);
                break;
            case System.Windows.Forms.Keys.D9:
            case System.Windows.Forms.Keys.NumPad9:
                DigitButton_Click(buttonNine, System.EventArgs.Empty);
                break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Inverts the toggle's current Value and pushes the result through the property, which
        /// updates the buttons and writes it back to the toggle.
        /// </summary>
        private void OnOffPressedState_Click(object sender, System.EventArgs e) {
            RepresentPressedState = !onOffPressedState.Value;
        }
        private void ButtonDelete_Click(object sender, System.EventArgs e) {
            // On an empty entry nothing is trimmed; only the delete button's visibility is
            // recomputed.
            if (!string.IsNullOrEmpty(enteredPassword)) {
                enteredPassword = enteredPassword.Substring(0, enteredPassword.Length - 1);
                // Trims one character from the label in step with the digit just removed, so the
                // label length keeps tracking the number of digits.
                labelPassword.PreText = labelPassword.PreText.Substring(0, labelPassword.PreText.Length - 1);
            }
            buttonDelete.Visible = !string.IsNullOrEmpty(enteredPassword);
        }
        private void DigitButton_Click(object sender, System.EventArgs e) {
            ActionButton button = sender as ActionButton;
            if (button == null) {
                return;
            }
            int digit;
            // A caption that does not parse appends nothing, but the visibility update and hash
            // check below still run.
            if (int.TryParse(button.Caption, out digit)) {
                enteredPassword += digit.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Appends the same string InitializeComponent first assigned to the label, once
                // per digit.
                labelPassword.PreText += global::Module.an<string>(2631493153u);
            }
            buttonDelete.Visible = !string.IsNullOrEmpty(enteredPassword);
            // The check runs after every press with no length limit, so the dialog succeeds as
            // soon as the whole entry matches. For example, with a stored hash of 1234, pressing
            // 1, 2, 3, 4 succeeds on the fourth press, but 9, 1, 2, 3, 4 never does unless the 9
            // is deleted. The comparison ignores case, so upper- and lower-case hex digests both
            // match.
            if (string.Compare(passwordHash, NORREFEN.SelraTor.Data.Convert.ToMD5Hash(enteredPassword), System.StringComparison.OrdinalIgnoreCase) != 0) {
                return;
            }
            // Clears the entry and the label before reporting success, so the digits are not left
            // on the form.
            enteredPassword = labelPassword.PreText = string.Empty;
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        protected override void Dispose(bool disposing) {
            if (!this.IsDisposed && disposing) {
                // Walks backwards because setting Parent to null removes the control from
                // Controls, which would shift the indices of a forward loop.
                for (int index = this.Controls.Count - 1; index >= 0; index--) {
                    System.Windows.Forms.Control control = this.Controls[index];
                    control.Parent = null;
                    control.Dispose();
                }
                this.Controls.Clear();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out a 3×3 grid of 84-pixel keys at 90-pixel spacing (x 58, 148, 238; y 173, 263,
        /// 353), with the toggle, zero and delete on the bottom row at y 443. Every digit key
        /// shares DigitButton_Click, and delete starts hidden until a digit exists.
        /// </summary>
        private void InitializeComponent() {
            buttonOne = new ActionButton();
            buttonTwo = new ActionButton();
            buttonThree = new ActionButton();
            buttonSix = new ActionButton();
            buttonFive = new ActionButton();
            buttonFour = new ActionButton();
            buttonNine = new ActionButton();
            buttonEight = new ActionButton();
            buttonSeven = new ActionButton();
            buttonZero = new ActionButton();
            buttonDelete = new ActionButton();
            onOffPressedState = new OnOff();
            labelPassword = new Label();
            this.SuspendLayout();
            PanelHeaderImage.Location = new System.Drawing.Point(12, 4);
            // labelPassword
            labelPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            labelPassword.BackColor = System.Drawing.Color.Transparent;
            labelPassword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            labelPassword.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            labelPassword.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            labelPassword.Location = new System.Drawing.Point(12, 136);
            labelPassword.Name = global::Module.ao<string>(3667378351u);
            labelPassword.PreText = global::Module.an<string>(2631493153u);
            labelPassword.ShowValue = false;
            labelPassword.Size = new System.Drawing.Size(351, 32);
            labelPassword.TabIndex = 45;
            labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // buttonOne
            buttonOne.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonOne.BackColor = System.Drawing.Color.Transparent;
            buttonOne.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonOne.Caption = global::Module.aq<string>(549101368u);
            buttonOne.UseAnimation = true;
            buttonOne.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonOne.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonOne.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonOne.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonOne.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonOne.Location = new System.Drawing.Point(58, 173);
            buttonOne.Name = global::Module.aq<string>(1924796699u);
            buttonOne.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonOne.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonOne.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonOne.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonOne.Size = new System.Drawing.Size(84, 84);
            buttonOne.TabIndex = 33;
            buttonOne.UseFramePressedSkinColor = true;
            buttonOne.UseFrameSkinColor = true;
            buttonOne.UseNineSlice = false;
            buttonOne.UseSurfacePressedSkinColor = true;
            buttonOne.UseSurfaceSkinColor = true;
            buttonOne.Click += new System.EventHandler(DigitButton_Click);
            // buttonTwo
            buttonTwo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonTwo.BackColor = System.Drawing.Color.Transparent;
            buttonTwo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonTwo.Caption = global::Module.ao<string>(1236455027u);
            buttonTwo.UseAnimation = true;
            buttonTwo.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonTwo.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonTwo.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonTwo.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonTwo.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonTwo.Location = new System.Drawing.Point(148, 173);
            buttonTwo.Name = global::Module.an<string>(757293564u);
            buttonTwo.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonTwo.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonTwo.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonTwo.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonTwo.Size = new System.Drawing.Size(84, 84);
            buttonTwo.TabIndex = 34;
            buttonTwo.UseFramePressedSkinColor = true;
            buttonTwo.UseFrameSkinColor = true;
            buttonTwo.UseNineSlice = false;
            buttonTwo.UseSurfacePressedSkinColor = true;
            buttonTwo.UseSurfaceSkinColor = true;
            buttonTwo.Click += new System.EventHandler(DigitButton_Click);
            // buttonThree
            buttonThree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonThree.BackColor = System.Drawing.Color.Transparent;
            buttonThree.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonThree.Caption = global::Module.an<string>(3661414753u);
            buttonThree.UseAnimation = true;
            buttonThree.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonThree.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonThree.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonThree.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonThree.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonThree.Location = new System.Drawing.Point(238, 173);
            buttonThree.Name = global::Module.am<string>(3783144051u);
            buttonThree.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonThree.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonThree.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonThree.Size = new System.Drawing.Size(84, 84);
            buttonThree.TabIndex = 35;
            buttonThree.UseFramePressedSkinColor = true;
            buttonThree.UseFrameSkinColor = true;
            buttonThree.UseNineSlice = false;
            buttonThree.UseSurfacePressedSkinColor = true;
            buttonThree.UseSurfaceSkinColor = true;
            buttonThree.Click += new System.EventHandler(DigitButton_Click);
            // buttonFour
            buttonFour.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonFour.BackColor = System.Drawing.Color.Transparent;
            buttonFour.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonFour.Caption = global::Module.am<string>(1516113362u);
            buttonFour.UseAnimation = true;
            buttonFour.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonFour.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonFour.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonFour.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonFour.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonFour.Location = new System.Drawing.Point(58, 263);
            buttonFour.Name = global::Module.an<string>(1127761698u);
            buttonFour.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonFour.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonFour.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonFour.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonFour.Size = new System.Drawing.Size(84, 84);
            buttonFour.TabIndex = 36;
            buttonFour.UseFramePressedSkinColor = true;
            buttonFour.UseFrameSkinColor = true;
            buttonFour.UseNineSlice = false;
            buttonFour.UseSurfacePressedSkinColor = true;
            buttonFour.UseSurfaceSkinColor = true;
            buttonFour.Click += new System.EventHandler(DigitButton_Click);
            // buttonFive
            buttonFive.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonFive.BackColor = System.Drawing.Color.Transparent;
            buttonFive.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonFive.Caption = global::Module.am<string>(1301452259u);
            buttonFive.UseAnimation = true;
            buttonFive.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonFive.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonFive.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonFive.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonFive.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonFive.Location = new System.Drawing.Point(148, 263);
            buttonFive.Name = global::Module.ap<string>(51243606u);
            buttonFive.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonFive.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonFive.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonFive.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonFive.Size = new System.Drawing.Size(84, 84);
            buttonFive.TabIndex = 37;
            buttonFive.UseFramePressedSkinColor = true;
            buttonFive.UseFrameSkinColor = true;
            buttonFive.UseNineSlice = false;
            buttonFive.UseSurfacePressedSkinColor = true;
            buttonFive.UseSurfaceSkinColor = true;
            buttonFive.Click += new System.EventHandler(DigitButton_Click);
            // buttonSix
            buttonSix.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonSix.BackColor = System.Drawing.Color.Transparent;
            buttonSix.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonSix.Caption = global::Module.an<string>(3589066034u);
            buttonSix.UseAnimation = true;
            buttonSix.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonSix.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonSix.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonSix.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonSix.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonSix.Location = new System.Drawing.Point(238, 263);
            buttonSix.Name = global::Module.aq<string>(297516802u);
            buttonSix.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonSix.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonSix.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonSix.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonSix.Size = new System.Drawing.Size(84, 84);
            buttonSix.TabIndex = 38;
            buttonSix.UseFramePressedSkinColor = true;
            buttonSix.UseFrameSkinColor = true;
            buttonSix.UseNineSlice = false;
            buttonSix.UseSurfacePressedSkinColor = true;
            buttonSix.UseSurfaceSkinColor = true;
            buttonSix.Click += new System.EventHandler(DigitButton_Click);
            // buttonSeven
            buttonSeven.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonSeven.BackColor = System.Drawing.Color.Transparent;
            buttonSeven.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonSeven.Caption = global::Module.an<string>(283074165u);
            buttonSeven.UseAnimation = true;
            buttonSeven.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonSeven.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonSeven.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonSeven.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonSeven.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonSeven.Location = new System.Drawing.Point(58, 353);
            buttonSeven.Name = global::Module.am<string>(3123453943u);
            buttonSeven.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonSeven.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonSeven.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonSeven.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonSeven.Size = new System.Drawing.Size(84, 84);
            buttonSeven.TabIndex = 39;
            buttonSeven.UseFramePressedSkinColor = true;
            buttonSeven.UseFrameSkinColor = true;
            buttonSeven.UseNineSlice = false;
            buttonSeven.UseSurfacePressedSkinColor = true;
            buttonSeven.UseSurfaceSkinColor = true;
            buttonSeven.Click += new System.EventHandler(DigitButton_Click);
            // buttonEight
            buttonEight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonEight.BackColor = System.Drawing.Color.Transparent;
            buttonEight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonEight.Caption = global::Module.am<string>(856423254u);
            buttonEight.UseAnimation = true;
            buttonEight.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonEight.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonEight.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonEight.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonEight.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonEight.Location = new System.Drawing.Point(148, 353);
            buttonEight.Name = global::Module.ap<string>(4126724389u);
            buttonEight.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonEight.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonEight.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonEight.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonEight.Size = new System.Drawing.Size(84, 84);
            buttonEight.TabIndex = 40;
            buttonEight.UseFramePressedSkinColor = true;
            buttonEight.UseFrameSkinColor = true;
            buttonEight.UseNineSlice = false;
            buttonEight.UseSurfacePressedSkinColor = true;
            buttonEight.UseSurfaceSkinColor = true;
            buttonEight.Click += new System.EventHandler(DigitButton_Click);
            // buttonNine
            buttonNine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonNine.BackColor = System.Drawing.Color.Transparent;
            buttonNine.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonNine.Caption = global::Module.ao<string>(2320453108u);
            buttonNine.UseAnimation = true;
            buttonNine.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonNine.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonNine.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonNine.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonNine.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonNine.Location = new System.Drawing.Point(238, 353);
            buttonNine.Name = global::Module.ap<string>(179891618u);
            buttonNine.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonNine.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonNine.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonNine.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonNine.Size = new System.Drawing.Size(84, 84);
            buttonNine.TabIndex = 41;
            buttonNine.UseFramePressedSkinColor = true;
            buttonNine.UseFrameSkinColor = true;
            buttonNine.UseNineSlice = false;
            buttonNine.UseSurfacePressedSkinColor = true;
            buttonNine.UseSurfaceSkinColor = true;
            buttonNine.Click += new System.EventHandler(DigitButton_Click);
            // buttonZero
            buttonZero.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonZero.BackColor = System.Drawing.Color.Transparent;
            buttonZero.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonZero.Caption = global::Module.aq<string>(1640175536u);
            buttonZero.UseAnimation = true;
            buttonZero.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonZero.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonZero.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonZero.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonZero.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonZero.Location = new System.Drawing.Point(148, 443);
            buttonZero.Name = global::Module.ap<string>(4191048395u);
            buttonZero.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonZero.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonZero.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Active;
            buttonZero.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonZero.Size = new System.Drawing.Size(84, 84);
            buttonZero.TabIndex = 42;
            buttonZero.UseFramePressedSkinColor = true;
            buttonZero.UseFrameSkinColor = true;
            buttonZero.UseNineSlice = false;
            buttonZero.UseSurfacePressedSkinColor = true;
            buttonZero.UseSurfaceSkinColor = true;
            buttonZero.Click += new System.EventHandler(DigitButton_Click);
            // buttonDelete
            buttonDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonDelete.BackColor = System.Drawing.Color.Transparent;
            buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            buttonDelete.Caption = string.Empty;
            buttonDelete.UseAnimation = true;
            buttonDelete.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            buttonDelete.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonDelete.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            buttonDelete.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            buttonDelete.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            buttonDelete.Location = new System.Drawing.Point(238, 443);
            buttonDelete.Name = global::Module.am<string>(4196759458u);
            buttonDelete.OverrideFramePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ErrorIconColor;
            buttonDelete.OverrideFrameSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Inactive;
            buttonDelete.OverrideSurfacePressedSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ErrorIconColor;
            buttonDelete.OverrideSurfaceSkinColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            buttonDelete.Size = new System.Drawing.Size(84, 84);
            buttonDelete.TabIndex = 43;
            buttonDelete.UseFramePressedSkinColor = true;
            buttonDelete.UseFrameSkinColor = true;
            buttonDelete.UseNineSlice = false;
            buttonDelete.UseSurfacePressedSkinColor = true;
            buttonDelete.UseSurfaceSkinColor = true;
            buttonDelete.Visible = false;
            buttonDelete.Click += new System.EventHandler(ButtonDelete_Click);
            // onOffPressedState
            onOffPressedState.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            onOffPressedState.BackColor = System.Drawing.Color.Transparent;
            onOffPressedState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            onOffPressedState.Caption = string.Empty;
            onOffPressedState.Font = NORREFEN.SelraTor.ScreenDesigner.Controls.Functions.Clone(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.Font, 28f);
            onOffPressedState.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColor;
            onOffPressedState.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            onOffPressedState.ForeColorOutline = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutline;
            onOffPressedState.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            onOffPressedState.Location = new System.Drawing.Point(58, 443);
            onOffPressedState.Name = global::Module.an<string>(716347391u);
            onOffPressedState.Size = new System.Drawing.Size(84, 84);
            onOffPressedState.TabIndex = 44;
            onOffPressedState.UseActiveSkinColor = false;
            onOffPressedState.UseInactiveSkinColor = false;
            onOffPressedState.Click += new System.EventHandler(OnOffPressedState_Click);
            // PopupPassword
            this.ClientSize = new System.Drawing.Size(380, 575);
            this.Controls.Add(labelPassword);
            this.Controls.Add(buttonOne);
            this.Controls.Add(buttonTwo);
            this.Controls.Add(buttonThree);
            this.Controls.Add(buttonFour);
            this.Controls.Add(buttonFive);
            this.Controls.Add(buttonSix);
            this.Controls.Add(buttonSeven);
            this.Controls.Add(buttonEight);
            this.Controls.Add(buttonNine);
            this.Controls.Add(buttonZero);
            this.Controls.Add(buttonDelete);
            this.Controls.Add(onOffPressedState);
            Headline1 = StandardResources.PopupPasswordHeadline1;
            Headline2 = StandardResources.PopupPasswordHeadline2;
            this.Name = global::Module.ap<string>(2953672802u);
            this.Controls.SetChildIndex(labelPassword, 0);
            this.Controls.SetChildIndex(buttonOne, 0);
            this.Controls.SetChildIndex(buttonTwo, 0);
            this.Controls.SetChildIndex(buttonThree, 0);
            this.Controls.SetChildIndex(buttonFour, 0);
            this.Controls.SetChildIndex(buttonFive, 0);
            this.Controls.SetChildIndex(buttonSix, 0);
            this.Controls.SetChildIndex(buttonSeven, 0);
            this.Controls.SetChildIndex(buttonEight, 0);
            this.Controls.SetChildIndex(buttonNine, 0);
            this.Controls.SetChildIndex(buttonZero, 0);
            this.Controls.SetChildIndex(buttonDelete, 0);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Static, so every PopupPassword reads and writes the same value; it starts true, meaning
        /// animated buttons.
        /// </summary>
        private static bool representPressedState = true;
    }
}
