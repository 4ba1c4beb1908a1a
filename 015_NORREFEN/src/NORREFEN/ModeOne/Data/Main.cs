/*
 * Plugs a structure editor into a host main window as a module. Initialize reads license
 * parameters from the host, and only when they mark the module as licensed does it pass further
 * settings to the editor's license class and register an explorer-bar item, a file association, an
 * open-file entry and a data-exchange handler. Clicking that item or receiving a matching
 * open-file request calls ShowEditor, which creates the editor form once as an MDI child and
 * reuses it until it closes. Enter and Leave handlers toggle the editor's visibility, closing the
 * form clears the cached reference, and Unregister and Dispose detach from the host and close the
 * form.
 */
using SelraTor.StructureEditorMain;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using NORREFEN.ModeOne.Data;
using NORREFEN.SelraTor.Data;
using UltraWinExplorerBar = Infragistics.Win.UltraWinExplorerBar;

namespace NORREFEN.ModeOne.Data
{
    /// <summary>
    /// Main module which is instanstiate dynamically
    /// </summary>
    public class Main : IModeOneModule, IDisposable
    {
        #region globalvariables

        /// <summary>
        /// The single editor window; null until first shown and reset to null when it closes, so
        /// ShowEditor knows to build a new one.
        /// </summary>
        private NORREFEN.SelraTor.StructureEditorMain.FrmStructureEditor frmMain = null;
        /// <summary>
        /// Assembly version string, appended to Name to form the explorer-bar item key that the
        /// click handler matches.
        /// </summary>
        private readonly string _version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Host reference stored by Initialize and cleared by Unregister; every registration goes
        /// through it.
        /// </summary>
        private IModeOneMain Main_modone;

        #endregion

        #region imodeonemoduleproperties
        /// <summary>
        /// Name of module shown in statusbar and explorerbar
        /// </summary>
        public string Name
        {
            // Also used as the program name matched in OnDataExchange and as part of the item key.
            get { return EditorResources.ExplorerBarItemOpenText; }
        }
        #endregion

        #region imodeonemodulemembers

        /// <summary>
        /// opening event routine
        /// </summary>
        /// <param name="frmMain"></param>
        /// <returns></returns>
        public bool Initialize(IModeOneMain frmMain)
        {

            // A null host fails at once, before any state is stored.
            if (frmMain == null)
                throw new ArgumentException(Module.t<string>(3182264581u), Module.u<string>(1686959546u));

            Main_modone = frmMain;
            // Declared outside the try so the finally block can overwrite it even when a license
            // check returns false early.
            string Parameters = String.Empty;
            bool ret = false;
            try
            {
                // Ordinal comparer plus upper-cased keys below make lookups case-insensitive in
                // effect while values keep their case.
                Dictionary<string, string> dx = new Dictionary<string, string>(StringComparer.Ordinal);

                Parameters = NORREFEN.SelraTor.Data.Cryptography.GetStringFromSecureString(Main_modone.GetLicenseParameters());

                if (!string.IsNullOrWhiteSpace(Parameters))
                {
                    // Expected format is KEY:VALUE pairs separated by '|'; for example
                    // "a:1|b:x:y|c" yields only A -> "1", because "b:x:y" splits into three parts
                    // and "c" into one, and both are skipped.
                    string[] ComponentParams = Parameters.Split('|');

                    // Load Component data
                    for (int i = 0; i < ComponentParams.Length; i++)
                    {
                        string[] ParamSettings = ComponentParams[i].Split(':');
                        if (ParamSettings.Length != 2)
                            continue;
                        // A repeated key is overwritten, so the last pair wins.
                        dx[ParamSettings[0].ToUpperInvariant()] = ParamSettings[1];
                    }
                }

                // Without the required key nothing is registered and the module reports failure.
                if (dx.Count == 0 || !dx.ContainsKey(Module.u<string>(3703987791u)))
                    return false;

                bool licensed;
                // The value must parse as a boolean and be true; otherwise the module stays
                // unregistered.
                if (!bool.TryParse(dx[Module.r<string>(2339461739u)].ToString(), out licensed) || !licensed)
                    return false;

                NORREFEN.SelraTor.StructureEditor.ApplicationLicense.__n93814347edf129e926b64810(true);

                string m;
                // This setting is applied only when it parses as a byte (0 to 255); other values
                // are silently ignored.
                if (dx.TryGetValue(Module.u<string>(476742599u), out m) && byte.TryParse(m, out byte t))
                    NORREFEN.SelraTor.StructureEditor.ApplicationLicense.__n1309a81d5310f4a5197476bc(t);

                string s;
                if (dx.TryGetValue(Module.q<string>(1743021977u), out s))
                    NORREFEN.SelraTor.StructureEditor.ApplicationLicense.__nb407d3d52925dfe0409da5c1(s);

                string p;
                if (dx.TryGetValue(Module.u<string>(1544464703u), out p))
                    NORREFEN.SelraTor.StructureEditor.ApplicationLicense.__n2fd4f3b14f8708234abedc80(p);

                // The host's explorer bar is cast to the Infragistics control to reach its events
                // and groups.
                UltraWinExplorerBar.UltraExplorerBar sx = Main_modone.ExplorerBar as UltraWinExplorerBar.UltraExplorerBar;

                sx.ItemClick += new UltraWinExplorerBar.ItemClickEventHandler(OnExplorerBarItemClick);

                UltraWinExplorerBar.UltraExplorerBarGroup ga;
                // Reuses an existing group with the same key so several modules can share it;
                // otherwise creates it.
                if (sx.Groups.Exists(EditorResources.ExplorerBarGroup))
                {
                    ga = sx.Groups[EditorResources.ExplorerBarGroup];
                }
                else
                {
                    ga = new UltraWinExplorerBar.UltraExplorerBarGroup();

                    ga.Key = EditorResources.ExplorerBarGroup;
                    ga.Text = EditorResources.ExplorerBarGroup;
                    Main_modone.ExplorerBar.AddGroup(ref ga, 7000);
                }

                UltraWinExplorerBar.UltraExplorerBarItem item = new UltraWinExplorerBar.UltraExplorerBarItem();
                item.Key = string.Concat(Name, _version);
                item.Text = Name;
                item.Settings.AppearancesSmall.Appearance.Image = EditorResources.Design;
                item.Settings.AppearancesLarge.Appearance.Image = EditorResources.Design;
                Main_modone.ExplorerBar.AddItem(item, ga, 1000);

                try
                {
                    // Any failure to register the file association is swallowed so the rest of the
                    // registration still happens.
                    Main_modone.AssociateFileExtension(Module.v<string>(1458830682u), Module.u<string>(2162601835u), Application.ExecutablePath, 0, new string[] { Module.q<string>(3107340453u) });
                }
                catch
                {

                }

                Main_modone.OpenFileObjects.Add(new OpenFileObject(EditorResources.Design, Name, Name, Module.v<string>(2588061509u), String.Concat(Module.r<string>(717966223u), Name, Module.t<string>(3688068118u))));

                // Subscribed last, so open-file requests are only handled once the module is fully
                // registered.
                Main_modone.DataExchange += new System.EventHandler<ModeOneDataEventArgs>(OnDataExchange);

                ret = true;
            }
            finally
            {
                // Dispose the data in memory
                NORREFEN.SelraTor.Data.Cryptography.OverwriteString(Parameters);
            }
            // True only when every step above ran; an exception propagates after the finally block
            // has run.
            return ret;
        }

        /// <summary>
        /// handling the event data from modeonemain
        /// </summary>
        /// <param name="sender">calling object</param>
        /// <param name="e">ModeOneDataEventArgs</param>
        private void OnDataExchange(object sender, ModeOneDataEventArgs e)
        {

            var eventData = e.EventData as OpenFileObject;

            if (eventData != null)
            {
                // Both the program name and the extension are compared case-insensitively.
                if (string.Compare(eventData.Program, Name, ignoreCase: true) == 0 &&
                    string.Compare(eventData.Extension, Module.u<string>(2423512641u), ignoreCase: true) == 0)
                {
                    ShowEditor();
                    // Guards the call in case the editor could not be created.
                    if (frmMain != null)
                        frmMain.OpenFile(eventData.FileName);
                }
            }
        }

        /// <summary>
        /// shows the editor window or brings it to front
        /// </summary>
        private void ShowEditor()
        {

            // A form that was closed and disposed is replaced rather than reused.
            if (frmMain == null || frmMain.IsDisposed)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                frmMain = new NORREFEN.SelraTor.StructureEditorMain.FrmStructureEditor(Main_modone);
                frmMain.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                // The host must be a Form, otherwise this cast throws.
                frmMain.MdiParent = (System.Windows.Forms.Form)(object)Main_modone;
                frmMain.Leave += new System.EventHandler(OnEditorLeave);
                frmMain.FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnEditorFormClosing);
                frmMain.Show();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
                frmMain.BringToFront();



        }
        /// <summary>
        /// routine called when removing module from modeonemain
        /// </summary>
        public void Unregister()
        {
           // Handlers are removed with new delegate instances, which works because delegates
           // compare equal by target and method.
           bool hasExplorerData = false;
            if (Main_modone != null)
            {
                Main_modone.DataExchange -= new System.EventHandler<ModeOneDataEventArgs>(OnDataExchange);
                hasExplorerData = (Main_modone.ExplorerBar != null);
            }
            if (hasExplorerData)
            {
                UltraWinExplorerBar.UltraExplorerBar explorerBar = Main_modone.ExplorerBar as UltraWinExplorerBar.UltraExplorerBar;
              
                explorerBar.ItemClick -= new UltraWinExplorerBar.ItemClickEventHandler(OnExplorerBarItemClick);
              
            }
            // Explorer-bar items and the editor window are left in place; Dispose closes the
            // window.
            Main_modone = null;
        }
        #endregion

        #region IDispose implementation

        protected virtual void Dispose(bool disposing)
        {

            if (disposing && frmMain != null)
            {
                frmMain.Close();
                // Closing may have run OnEditorFormClosing, which sets the field to null, hence
                // the null-conditional call.
                frmMain?.Dispose();
                frmMain = null;
            }

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        #endregion



        #region commands

        private void OnExplorerBarItemClick(object sender, UltraWinExplorerBar.ItemEventArgs e)
        {
            // Compared without case against the key built in Initialize.
            if (string.Compare(e.Item.Key, Name + _version, StringComparison.OrdinalIgnoreCase) == 0)
            {
                ShowEditor();
            }
        }
        #endregion




        /// <summary>
        /// Leave and Enter are swapped so that only one of them is subscribed at a time.
        /// </summary>
        private void OnEditorLeave(object sender, System.EventArgs e)
        {
            if (frmMain != null)
            {
                frmMain.Leave -= new System.EventHandler(OnEditorLeave);
                // Hides the editor's parts while focus is elsewhere; OnEditorEnter shows them
                // again.
                frmMain.SetEditorVisibility(false, true);
                frmMain.Enter += new System.EventHandler(OnEditorEnter);
            }
        }

        private void OnEditorEnter(object sender, System.EventArgs e)
        {
            if (frmMain != null)
            {
                frmMain.Enter -= new System.EventHandler(OnEditorEnter);
                frmMain.SetEditorVisibility(true, true);
                frmMain.Leave += new System.EventHandler(OnEditorLeave);
            }
        }

        private void OnEditorFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {

            // When the form reports Cancel it stays open, so its handlers and the cached reference
            // are kept.
            if (frmMain == null || frmMain.IsDisposed || frmMain.Cancel)
                return;

            frmMain.Enter -= new System.EventHandler(OnEditorEnter);
            frmMain.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(OnEditorFormClosing);
            frmMain.Leave -= new System.EventHandler(OnEditorLeave);
            // Clearing the reference makes the next ShowEditor create a fresh form.
            frmMain = null;

        }



    } //end class
} //end namespace
