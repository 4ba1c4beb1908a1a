/*
 * Helpers that put controls into an on-screen form, capture their pixels, compare captures,
 * simulate left clicks and wait for conditions. Each of them pumps the Windows Forms message queue
 * with Application.DoEvents, so pending layout, paint and timer work runs on the calling thread.
 * Tests call Show first, then Render, Click or WaitFor on the controls that were shown.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace NORREFEN.Tests.ScreenDesigner
{
    /// <summary>Shows controls in a form under Xvfb, renders them and sends them mouse presses.</summary>
    internal static class Ui
    {
        /// <summary>
        /// The form has a fixed size of 900 x 700 and sits at the screen origin, so each control
        /// keeps its own Location. The controls are added before Show, and one DoEvents lets the
        /// first layout and paint messages run. The caller disposes the returned form.
        /// </summary>
        internal static Form Show(params Control[] controls)
        {
            var form = new Form { Size = new Size(900, 700), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        internal static Bitmap Render(Control control)
        {
            Application.DoEvents();
            // Math.Max covers a control of zero size, because a Bitmap with a width or height of 0
            // throws ArgumentException. A 0 x 0 control gives a 1 x 1 image. The caller disposes
            // the bitmap.
            var bitmap = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height));
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        /// <summary>
        /// Bitmaps of different sizes are unequal at once. Otherwise the loop returns at the first
        /// pixel that differs. Two matching 320 x 240 images cost 76,800 GetPixel calls on each
        /// image.
        /// </summary>
        internal static bool Same(Bitmap a, Bitmap b)
        {
            if (a.Size != b.Size)
                return false;
            for (int y = 0; y < a.Height; y++)
                for (int x = 0; x < a.Width; x++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }

        /// <summary>A left press and release at the point, as the window messages deliver them.</summary>
        internal static void Click(Control control, Point point)
        {
            // The press has a click count of 1 and a wheel delta of 0. The same args object is
            // passed to all four handlers.
            var args = new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0);
            Invoke(control, "OnMouseDown", args);
            Invoke(control, "OnMouseUp", args);
            Invoke(control, "OnClick", (EventArgs)args);
            Invoke(control, "OnMouseClick", args);
            Application.DoEvents();
        }

        private static void Invoke(Control control, string name, EventArgs args)
        {
            // The protected handler is found by its exact parameter type. OnClick takes EventArgs
            // and the mouse handlers take MouseEventArgs, so the right type is chosen even when a
            // MouseEventArgs is passed. Invoke still dispatches virtually to an override in the
            // control's own class.
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args is MouseEventArgs && name != "OnClick" ? typeof(MouseEventArgs) : typeof(EventArgs) }, null)
                .Invoke(control, new object[] { args });
        }

        /// <summary>Pumps messages until the condition holds or the time is up.</summary>
        internal static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            // The deadline uses the local clock. Each round checks the condition, then pumps
            // messages and sleeps 20 ms, so a 15000 ms wait polls about 750 times.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (condition())
                    return true;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // A last check after the deadline counts a condition that became true during the final
            // sleep.
            return condition();
        }
    }
}
