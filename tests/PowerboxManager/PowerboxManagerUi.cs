using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using NORREFEN.SelraTor.PowerboxManager;
using NORREFEN.Tests.PowerboxDevice;

namespace NORREFEN.Tests.PowerboxManager
{
    /// <summary>
    /// Drives the Powerbox Manager's windows in the tests: points its settings at the stand-in
    /// devices, clicks tools as the toolbars do, waits while the window keeps working, and answers
    /// the modal dialogs from a timer.
    /// </summary>
    internal static class PowerboxManagerUi
    {
        /// <summary>
        /// Points the cluster and the discovery of the plug-in at the stand-in on this machine.
        /// </summary>
        public static void UseStandIn(StandInDevices devices)
        {
            var settings = NORREFEN.SelraTor.PowerboxManager.Properties.Settings.Default;
            settings.VccPort = devices.VccPort;
            settings.BroadcastAddress = StandInDevices.BroadcastAddress.ToString();
            settings.DiscoveryGroup = IPAddress.Loopback.ToString();
            settings.DiscoveryPort = devices.DiscoveryPort;
        }

        /// <summary>
        /// Opens the main window as the plug-in's Main does once the licence check has passed.
        /// </summary>
        public static FrmClusterManager OpenMainWindow()
        {
            FrmClusterManager.LicenseToUsePlugin = true;
            FrmClusterManager.LicenseSecurityLevel = 0;
            var form = new FrmClusterManager();
            form.Show();
            Pump(() => form.IsHandleCreated);
            return form;
        }

        /// <summary>
        /// Starts the devices and opens the main window on them; returns the tile of the one
        /// device once it stands.
        /// </summary>
        public static ClientInformationControl OpenOneTile(StandInDevices devices, out FrmClusterManager form)
        {
            devices.Start();
            UseStandIn(devices);
            var window = form = OpenMainWindow();
            Xunit.Assert.True(Pump(() => Tiles(window).Count == 1));
            return Tiles(window)[0];
        }

        /// <summary>
        /// Stops the devices first and lets the window take the replies still on their way, then
        /// closes it.
        /// </summary>
        public static void CloseAfterDevices(Form form, StandInDevices devices)
        {
            devices.Dispose();
            if (form == null)
                return;
            Pump(() => false, 500);
            form.Dispose();
            Pump(() => false, 200);
        }

        public static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Clicks the tool of the key on the owner's toolbars manager, as a click on its button or
        /// menu item does.
        /// </summary>
        public static void Click(object owner, string key)
        {
            var manager = Field<UltraToolbarsManager>(owner, "ultraToolbarsManager");
            var click = typeof(UltraToolbarsManager).GetMethod("Click", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(ToolBase) }, null);
            click.Invoke(manager, new object[] { manager.Tools[key] });
        }

        public static List<ClientInformationControl> Tiles(FrmClusterManager form)
        {
            return Field<FlowLayoutPanel>(form, "layoutPanel").Controls.OfType<ClientInformationControl>().ToList();
        }

        public static string Label(ClientInformationControl tile, string name)
        {
            return Field<Control>(tile, name).Text;
        }

        /// <summary>
        /// Keeps the window's messages flowing until the condition holds; false after the time.
        /// </summary>
        public static bool Pump(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Lets the given action handle the first open form of the type (a modal dialog) once it
        /// shows (and is ready); the timer runs inside the dialog's own message loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().LastOrDefault(x => x.Visible && (ready == null || ready(x)));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next file dialog (the framework's own window under Mono) with the path.
        /// </summary>
        public static void AnswerFileDialog(string path)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.GetType().Name == "DialogForm");
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                var dialog = (FileDialog)form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form)
                    ?? throw new MissingFieldException("DialogForm", "owner");
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next folder dialog (the framework's own window under Mono) with the folder.
        /// </summary>
        public static void AnswerFolderDialog(string folder)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.GetType().Name == "DialogForm");
                var dialog = form?.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as FolderBrowserDialog;
                if (dialog == null)
                    return;
                timer.Stop();
                timer.Dispose();
                typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, folder);
                ((Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box with the button of the result and returns its text.
        /// </summary>
        public static void AnswerMessageBox(DialogResult result, List<string> texts = null)
        {
            WhenShown<NORREFEN.Helper.GUI.FrmMessageBox>(box =>
            {
                if (texts != null)
                    texts.Add(string.Join(" ", box.Controls.Find("labelMessage", true).Select(x => x.Text)));
                box.DialogResult = result;
            });
        }
    }
}
