/*
 * Shows the custom message box modally for each window type. A WinForms timer keeps ticking on the
 * UI thread inside the modal message loop of Show. Each tick looks for the open box, records its
 * answer buttons, its message label and whether the details box is visible, and then clicks the
 * requested answer. The test then checks that Show returned exactly that answer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using Xunit;

namespace NORREFEN.Tests.ModeOneData
{
    public class CustomMessageBoxTests
    {
        [Theory]
        [InlineData(WindowType.YesNoCancel, "Yes No Cancel", DialogResult.No)]
        [InlineData(WindowType.Question, "Yes No Cancel", DialogResult.Cancel)]
        [InlineData(WindowType.YesNo, "Yes No", DialogResult.Yes)]
        [InlineData(WindowType.OkCancel, "OK Cancel", DialogResult.Cancel)]
        [InlineData(WindowType.Error, "OK", DialogResult.OK)]
        public void TheBoxShowsItsButtonsAndReturnsTheOneClicked(WindowType windowType, string buttons, DialogResult click)
        {
            string shownButtons = null;
            string shownMessage = null;
            bool detailsShown = true;
            int ticks = 0;
            // This Forms timer ticks only while the UI thread pumps messages, which the modal Show
            // does. 100 ticks at 100 ms gives the ten-second limit.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                FrmMessageBox box = Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault();
                // The form may not be open or visible yet on an early tick.
                if (box == null || !box.Visible)
                {
                    // Never leave a test blocked: give up after ten seconds.
                    if (++ticks > 100)
                        timer.Stop();
                    return;
                }
                // The timer is stopped before clicking, so the handler does not run again while
                // the box closes.
                timer.Stop();
                List<Control> controls = AllControls(box);
                // Only buttons that carry a DialogResult count as answers. Sorting them by Left
                // gives their order on screen, for example "Yes No Cancel".
                List<Button> answers = controls.OfType<Button>().Where(b => b.DialogResult != DialogResult.None).OrderBy(b => b.Left).ToList();
                shownButtons = string.Join(" ", answers.Select(b => b.Text));
                shownMessage = controls.OfType<Label>().Select(l => l.Text).FirstOrDefault();
                // detailsShown starts as true, so the assertion on it fails if the handler never
                // ran.
                detailsShown = controls.OfType<TextBox>().Single().Visible;
                answers.Single(b => b.DialogResult == click).PerformClick();
            };
            timer.Start();

            DialogResult result = CustomMessageBox.Show(windowType, HeaderImage.Question, "Overwrite the file?", "C:\\cfg\\a.cfg", false, true);
            timer.Dispose();

            Assert.Equal(click, result);
            Assert.Equal(buttons, shownButtons);
            Assert.Equal("Overwrite the file?", shownMessage);
            Assert.False(detailsShown);
        }

        /// <summary>
        /// Collects every control under the parent, depth-first, with each parent placed before its
        /// children.
        /// </summary>
        private static List<Control> AllControls(Control parent)
        {
            List<Control> list = new List<Control>();
            foreach (Control child in parent.Controls)
            {
                list.Add(child);
                list.AddRange(AllControls(child));
            }
            return list;
        }
    }
}
