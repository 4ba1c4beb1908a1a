/*
 * Tests the touch popups of the screen designer through their own buttons. The PIN pad tests label
 * the digit keys by reflection, because Press finds each key by its caption. They then enter digit
 * strings and read the popup's DialogResult to see whether the PIN matched the hash the popup was
 * built with. The skin tests change the static SkinManager and restore it in finally blocks, so
 * other tests see the original skin. The remaining tests cover a list tapped after its rows shrink
 * to fit, and a message box closed from a timer while it waits.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Controls.Skins;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard;
using Xunit;
using MessageBox = NORREFEN.SelraTor.ScreenDesigner.Controls.MessageBox;

namespace NORREFEN.Tests.ScreenDesigner
{
    public class PopupTests
    {
        /// <summary>
        /// The position in this array is the digit: entry 0 names the zero key's private field and
        /// entry 9 the nine key's.
        /// </summary>
        private static readonly string[] DigitFields = { "buttonZero", "buttonOne", "buttonTwo", "buttonThree", "buttonFour", "buttonFive", "buttonSix", "buttonSeven", "buttonEight", "buttonNine" };

        /// <summary>
        /// The key captions are hidden strings (placeholders in this build), so each digit key gets
        /// the digit that its field name states before it is pressed.
        /// </summary>
        private static void LabelKeys(PopupPassword popup)
        {
            for (int digit = 0; digit < DigitFields.Length; digit++)
            {
                // The keys are private instance fields of PopupPassword, hence the NonPublic and
                // Instance binding flags. A wrong name gives null, and the next statement then
                // throws.
                var field = typeof(PopupPassword).GetField(DigitFields[digit], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                ((ActionButton)field.GetValue(popup)).Caption = digit.ToString();
            }
        }

        private static void Press(PopupPassword popup, string digits)
        {
            foreach (char digit in digits)
            {
                // First throws when no button has the caption, so LabelKeys must have run on this
                // popup before any Press.
                var button = popup.Controls.OfType<ActionButton>().First(b => b.Caption == digit.ToString());
                // The point passed is the middle of the key.
                Ui.Click(button, new Point(button.Width / 2, button.Height / 2));
            }
        }

        [Fact]
        public void PopupPasswordAcceptsTheRightPinAndRefusesAWrongOne()
        {
            // The popup is built from the hash of the right PIN 4711, not from the PIN itself.
            string hash = NORREFEN.SelraTor.Data.Convert.ToMD5Hash("4711");

            using (var popup = new PopupPassword(hash))
            {
                LabelKeys(popup);
                popup.Show();
                Application.DoEvents();
                Press(popup, "4712");
                // Four wrong digits leave the result at None; the popup does not close with a
                // failure result.
                Assert.Equal(DialogResult.None, popup.DialogResult);
            }

            // The second attempt gets a new popup, so it starts with no digits entered.
            using (var popup = new PopupPassword(hash))
            {
                LabelKeys(popup);
                popup.Show();
                Application.DoEvents();
                Press(popup, "4711");
                Assert.Equal(DialogResult.OK, popup.DialogResult);
            }
        }

        [Fact]
        public void PopupPasswordDeleteKeyTakesBackTheLastDigit()
        {
            using (var popup = new PopupPassword(NORREFEN.SelraTor.Data.Convert.ToMD5Hash("4711")))
            {
                LabelKeys(popup);
                popup.Show();
                Application.DoEvents();
                Press(popup, "4712");
                // The delete key is also a private field, read by reflection. It must be visible
                // once digits have been entered.
                var delete = (ActionButton)typeof(PopupPassword).GetField("buttonDelete", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(popup);
                Assert.True(delete.Visible);
                Ui.Click(delete, new Point(delete.Width / 2, delete.Height / 2));
                Assert.Equal(DialogResult.None, popup.DialogResult);
                // Worked through: 4712, then delete leaves 471, and pressing 1 makes 4711, which
                // matches and sets OK.
                Press(popup, "1");
                Assert.Equal(DialogResult.OK, popup.DialogResult);
            }
        }

        [Fact]
        public void PopupSkinSwitchesTheSkin()
        {
            // ActiveSkin and the Skins list are static, so the original skin is saved here and
            // restored in finally even when an assertion fails.
            var standard = SkinManager.ActiveSkin;
            var green = new Skin("Green", Color.FromArgb(0, 160, 60));
            SkinManager.Skins.Add(green);
            try
            {
                using (var popup = new PopupSkin())
                {
                    popup.Show();
                    Application.DoEvents();
                    var list = popup.Controls.OfType<NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ListView>().Single();
                    // The list's item index equals the skin's position in SkinManager.Skins, so
                    // this selects the green skin.
                    list.SelectedItemIndex = SkinManager.Skins.IndexOf(green);
                    var ok = popup.PanelBottom.Controls["ButtonOK"];
                    Ui.Click(ok, new Point(ok.Width / 2, ok.Height / 2));

                    Assert.Equal(DialogResult.OK, popup.DialogResult);
                    Assert.Same(green, SkinManager.ActiveSkin);
                    // Applying the skin must also update the shared drawing colours, so Active1
                    // has to equal the skin's active colour.
                    Assert.Equal(green.ActiveColor, DrawingSettings.General.Active1);
                }
            }
            finally
            {
                SkinManager.SetSkin(standard);
                // Removing the added skin leaves the list as other tests expect it.
                SkinManager.Skins.Remove(green);
            }
        }

        [Fact]
        public void PopupSkinClosesOnOkWhenOnlyDefaultSkinsExist()
        {
            // With no skin added and nothing selected, OK must still close the popup and leave the
            // active skin unchanged.
            var active = SkinManager.ActiveSkin;
            using (var popup = new PopupSkin())
            {
                popup.Show();
                Application.DoEvents();
                var ok = popup.PanelBottom.Controls["ButtonOK"];
                Ui.Click(ok, new Point(ok.Width / 2, ok.Height / 2));

                Assert.Equal(DialogResult.OK, popup.DialogResult);
                Assert.Same(active, SkinManager.ActiveSkin);
            }
        }

        [Fact]
        public void PopupListTapSelectsAfterADragOnceAllRowsFit()
        {
            // Five rows 40 high in a list 100 high need 200 pixels, so the list can scroll at
            // first. Audio is off for clicks.
            var list = new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ListView { Size = new Size(200, 100), ItemSize = new Size(200, 40), PlayAudioOnClick = false };
            for (int i = 0; i < 5; i++)
                list.Items.Add(new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ListViewItem(null, null));
            using (var form = Ui.Show(list))
            {
                // OnMouseDown, OnMouseMove and OnMouseUp are protected Control methods, so they
                // are invoked by reflection with a left-button event at x 100 and the given y.
                Action<string, int> mouse = (name, y) => typeof(Control).GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null)
                    .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, y, 0) });
                // A press at 80, a move to 50 and a release there make a drag of 30 pixels.
                mouse("OnMouseDown", 80);
                mouse("OnMouseMove", 50);
                mouse("OnMouseUp", 50);

                // Removing three rows leaves two, 80 pixels high, which fit in the list's 100
                // pixels.
                list.Items.RemoveRange(2, 3);
                Ui.Click(list, new Point(100, 60));

                // Index 1 is y 60 divided by 40-pixel rows, with no scroll offset left over from
                // the drag.
                Assert.Equal(1, list.SelectedItemIndex);
            }
        }

        [Fact]
        public void MessageBoxAndPopupWindowOpenAndClose()
        {
            using (var owner = Ui.Show(new System.Windows.Forms.Label { Text = "owner" }))
            {
                bool wasVisible = false;
                // A WinForms Timer ticks on the UI thread, so its tick runs from the message loop
                // while MessageBox.Show waits.
                var timer = new Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    // Stopping the timer first makes the tick act only once.
                    timer.Stop();
                    wasVisible = PopupWindow.Visible;
                    PopupWindow.Close();
                };
                timer.Start();

                // Show returns only after the popup has been closed from the tick, and closing it
                // that way must yield Cancel, not OK.
                var result = MessageBox.Show(owner, "Text", "Headline", MessageBoxButtons.OKCancel);

                Assert.True(wasVisible);
                Assert.Equal(DialogResult.Cancel, result);
                Assert.False(PopupWindow.Visible);
                timer.Dispose();
            }
        }
    }
}
