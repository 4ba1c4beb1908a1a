using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using NORREFEN.Examples.ModeOneHost;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditorMain;
using NORREFEN.Tests.StructureEditorDiagramming;

namespace NORREFEN.Tests.StructureEditor
{
    /// <summary>
    /// What the Structure Editor tests share: a configuration made with 009's model, the host
    /// window that the plug-in opens the editor in (behind the licence check), the ribbon clicks,
    /// and a watcher that answers the modal dialogs the commands open.
    /// </summary>
    internal static class EditorSession
    {
        /// <summary>
        /// A client, two catalogue blocks linked both ways, a container holding a third block fed
        /// from the first, a layer holding the first two blocks, and a text label.
        /// </summary>
        internal static SelraTorElements Project()
        {
            var elements = DiagramModel.Project();
            elements.AddLayer("Plant", "Heating").AddDesignBlocks(elements.GetDesignBlockByName("A1"), elements.GetDesignBlockByName("A2"));
            return elements;
        }

        /// <summary>Writes the project to a .cfg file in the folder.</summary>
        internal static string WriteProject(string folder, string name = "plant.cfg")
        {
            var path = Path.Combine(folder, name);
            SelraTorElements.SaveFile(Project(), path);
            return path;
        }

        /// <summary>
        /// The plug-in's explorer item opens the editor in the host. The host hands no licence, so
        /// Initialize declines; the test then takes the licence setters the check calls and opens
        /// the editor the way the explorer item does.
        /// </summary>
        internal static FrmStructureEditor OpenEditor(FrmModeOneHost host, NORREFEN.ModeOne.Data.IModeOneModule plugin)
        {
            savedDockState = File.Exists(DockState) ? File.ReadAllBytes(DockState) : null;
            Assert(!plugin.Initialize(host), "the plug-in must decline without a licence");
            ApplicationLicense.__n93814347edf129e926b64810(true);
            ApplicationLicense.__nb407d3d52925dfe0409da5c1("Test");
            host.Show();
            using (var watcher = new DialogWatcher())
            {
                plugin.GetType().GetMethod("ShowEditor", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
                Application.DoEvents();
                Assert(watcher.Texts.Count == 0, "the editor showed: " + string.Join("; ", watcher.Texts));
            }
            return (FrmStructureEditor)plugin.GetType().GetField("frmMain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(plugin);
        }

        /// <summary>
        /// Takes the licence back, and puts back the dock layout that the editor writes under the
        /// local application data folder when it closes (removing the folders it made).
        /// </summary>
        /// <summary>
        /// The plug-in's module class. Other plug-ins of the suite have a class of the same full
        /// name, so it is taken from the plug-in's assembly, as the host finds it.
        /// </summary>
        internal static NORREFEN.ModeOne.Data.IModeOneModule NewPlugin() =>
            (NORREFEN.ModeOne.Data.IModeOneModule)Activator.CreateInstance(typeof(FrmStructureEditor).Assembly.GetType("NORREFEN.ModeOne.Data.Main", true));

        internal static void EndSession()
        {
            ApplicationLicense.__n93814347edf129e926b64810(false);
            if (savedDockState != null)
            {
                File.WriteAllBytes(DockState, savedDockState);
                return;
            }
            if (File.Exists(DockState))
                File.Delete(DockState);
            for (var dir = Path.GetDirectoryName(DockState); dir != LocalData && Directory.Exists(dir) && !Directory.EnumerateFileSystemEntries(dir).Any(); dir = Path.GetDirectoryName(dir))
                Directory.Delete(dir);
        }

        private static readonly string LocalData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        private static readonly string DockState = Path.Combine(LocalData, "NORREFEN", "StructureEditor", "DockState.bin");

        private static byte[] savedDockState;

        private static void Assert(bool condition, string message)
        {
            if (!condition) throw new InvalidOperationException(message);
        }

        internal static UltraToolbarsManager Toolbars(FrmStructureEditor form) =>
            (UltraToolbarsManager)Field(form, "toolbarsManager");

        internal static UltraTabControl Tabs(FrmStructureEditor form) => (UltraTabControl)Field(form, "documentTabs");

        internal static object Field(object target, string name) =>
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        internal static object Call(object target, string name, params object[] args) =>
            target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);

        /// <summary>Clicks a ribbon tool: the toolbars manager hands the click to HandleToolClick.</summary>
        internal static void Click(FrmStructureEditor form, string key)
        {
            var tool = Toolbars(form).Tools[key];
            try
            {
                Call(form, "HandleToolClick", Toolbars(form), new ToolClickEventArgs(tool, null));
            }
            catch (TargetInvocationException ex)
            {
                throw new InvalidOperationException(ex.InnerException.ToString());
            }
            Application.DoEvents();
        }

        /// <summary>A static member of an internal class of the plug-in (its settings and resources).</summary>
        internal static object Internal(string type, string member)
        {
            var t = typeof(FrmStructureEditor).Assembly.GetType("NORREFEN.SelraTor.StructureEditorMain." + type);
            return t.GetProperty(member, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }

        /// <summary>The plug-in's user settings (Properties.Settings.Default).</summary>
        internal static object Settings => Internal("Properties.Settings", "Default");

        internal static object Setting(string name) => Settings.GetType().GetProperty(name).GetValue(Settings);

        internal static void Setting(string name, object value) => Settings.GetType().GetProperty(name).SetValue(Settings, value);

        internal static SelraTorElements Elements(ConfigEditor editor) => (SelraTorElements)Field(editor, "elements");
    }

    /// <summary>
    /// What every editor test class does: a host window in a temporary folder with the editor
    /// opened in it from the plug-in, closed again and the folder removed after each test.
    /// </summary>
    public abstract class EditorTestBase : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "se-" + Guid.NewGuid().ToString("N"));
        protected readonly FrmModeOneHost host;
        protected readonly NORREFEN.ModeOne.Data.IModeOneModule plugin = EditorSession.NewPlugin();
        protected readonly FrmStructureEditor form;

        protected EditorTestBase()
        {
            Directory.CreateDirectory(folder);
            EditorSession.Setting("RecentFiles", new StringCollection());
            host = new FrmModeOneHost(folder);
            form = EditorSession.OpenEditor(host, plugin);
        }

        /// <summary>Saves the configuration in the folder as plant.cfg and opens it in the editor.</summary>
        protected void OpenProject(SelraTorElements elements)
        {
            var path = Path.Combine(folder, "plant.cfg");
            SelraTorElements.SaveFile(elements, path);
            EditorSession.Call(form, "OpenFile", path);
        }

        public virtual void Dispose()
        {
            foreach (var tab in EditorSession.Tabs(form).Tabs)
                if (tab.Tag is ConfigEditor editor) editor.IsChanged = false;
            ((IDisposable)plugin).Dispose();
            host.Dispose();
            EditorSession.EndSession();
            EditorSession.Setting("RecentFiles", new StringCollection());
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while a command runs: it types passwords into the
    /// password dialog and closes message boxes, and records what it saw.
    /// </summary>
    internal sealed class DialogWatcher : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly Queue<string> passwords;
        public readonly List<string> Seen = new List<string>();

        /// <summary>The texts of the message boxes that were closed.</summary>
        public readonly List<string> Texts = new List<string>();

        public DialogWatcher(params string[] passwords)
        {
            this.passwords = new Queue<string>(passwords);
            timer.Tick += OnTick;
            timer.Start();
        }

        /// <summary>Fills in and closes any other dialog of the editor (its options, for example).</summary>
        public Func<Form, bool> OtherDialog { get; set; }

        /// <summary>The file name typed into the save dialog.</summary>
        public string SaveAs { get; set; }

        /// <summary>The answer given to message boxes (default: the first button).</summary>
        public DialogResult MessageAnswer { get; set; } = DialogResult.None;

        private bool waitingForPasswordCheck;

        /// <summary>
        /// Answers the newest open dialog only. After a password is typed the watcher waits for the
        /// dialog's verdict (a message box or the dialog closing) before it types the next one.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (form == null) return;
            if (form is FrmPassword)
            {
                if (waitingForPasswordCheck) return;
                Seen.Add("password");
                var text = passwords.Count > 0 ? passwords.Dequeue() : null;
                if (text == null)
                {
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
                ((Control)EditorSession.Field(form, "textPassword")).Text = text;
                ((Control)EditorSession.Field(form, "textConfirm")).Text = text;
                waitingForPasswordCheck = true;
                form.BeginInvoke((Action)(() =>
                {
                    EditorSession.Call(form, "OnButtonOkClick", form, EventArgs.Empty);
                    waitingForPasswordCheck = false;
                }));
            }
            else if (SaveAs != null && form.Controls.OfType<Button>().Any(b => b.Text == "Save"))
            {
                // The framework's save dialog: the file name goes into its editable combo box.
                Seen.Add("save");
                form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = SaveAs;
                var save = form.Controls.OfType<Button>().First(b => b.Text == "Save");
                form.BeginInvoke((Action)(() => save.PerformClick()));
                SaveAs = null;
            }
            else if (OtherDialog != null && OtherDialog(form))
            {
                Seen.Add(form.GetType().Name);
                OtherDialog = null;
            }
            else if (form is FrmMessageBox)
            {
                Seen.Add("message");
                Texts.Add(string.Join(" | ", Descendants(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
                form.DialogResult = MessageAnswer == DialogResult.None ? DialogResult.OK : MessageAnswer;
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var c in Descendants(child)) yield return c;
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
