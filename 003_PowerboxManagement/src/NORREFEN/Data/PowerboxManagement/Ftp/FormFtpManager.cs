using NORREFEN.Data.PowerboxManagement.Ftp.Helpers;
using NORREFEN.Helper.GUI;
using NORREFEN.Helper.GUI.Dialogs;
using NORREFEN.SelraTor.Data.PBXCommon.Dialogs;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace NORREFEN.Data.PowerboxManagement.Ftp
{
    public partial class FormFtpManager : Form
    {
        private string[] files;
        private Thread _workerThread;
        private bool _isBusy;
        private Dictionary<string, Image> _fileIcons = new Dictionary<string, Image>();
        private PopupMenuTool contextMenu;
        public string DeviceAddress { get; set; }

        public FormFtpManager()
        {
            InitializeComponent();

            AssignDynamicElements();
        }

        private void AssignDynamicElements()
        {
            // The popup menu is defined in the designer by its key, and it is looked up here so
            // its dropdown event can refresh the button states.
            contextMenu = utm.Tools["RightClickMenu"] as PopupMenuTool;
            contextMenu.BeforeToolDropdown += contextMenu_BeforeToolDropdown;
        }

        private void contextMenu_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            EnableOrDisableContextMenuButtons();
        }

        private void EnableOrDisableContextMenuButtons()
        {
            // The states are recomputed each time the menu drops down, so they always reflect the
            // selection at that moment.
            bool hasSelection = GetSelectedItemValues().Count > 0;

            contextMenu.Tools["ButtonToolDeleteFiles"].SharedProps.Enabled = hasSelection;
            contextMenu.Tools["ButtonToolDownloadFiles"].SharedProps.Enabled = hasSelection;
            // Upload depends only on a successful listing, while Delete and Download also need at
            // least one selected item.
            contextMenu.Tools["ButtonToolUploadFiles"].SharedProps.Enabled = (files != null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // The cached icon images are disposed together with the form, after the list view
                // items that show them have been cleared.
                ClearCachedIcons();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears the listview and releases the cached file icons
        /// </summary>
        private void ClearCachedIcons()
        {
            if (ultraListView != null)
                ultraListView.Items.Clear();

            // Nothing is disposed twice, because the dictionary is emptied right after its images
            // are disposed.
            if (_fileIcons == null)
                return;

            foreach (var icon in _fileIcons.Values)
                icon.Dispose();

            _fileIcons.Clear();
        }

        private void FormFtpManager_Load(object sender, EventArgs e)
        {
            // Even the first listing runs on a worker thread, so a slow device does not block the
            // dialog from opening.
            RunInBackground(RefreshFiles);
        }

        private void FormFtpManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_workerThread != null)
            {
                // Closing while idle goes ahead without a prompt. While a task is running, only a
                // Yes answer stops the thread; any other answer keeps the dialog open.
                if (!_isBusy || CustomMessageBox.Show(WindowType.Question, HeaderImage.Question,
                    FtpLocalization.X_IS_STILL_RUNNING_DO_YOU_WANT_TO_CANCEL + Environment.NewLine + FtpLocalization.ARE_YOU_SURE_Q) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Aborting ends the worker wherever it is, so an upload, download or delete
                    // can stop part way through the list.
                    _workerThread.Abort();
                    _workerThread = null;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void ultraListView_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            EnableOrDisableContextMenuButtons();
        }

        private void utm_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ButtonToolDeleteFiles":
                    DeleteElement();
                    break;
                case "ButtonToolDownloadFiles":
                    DownloadFile();
                    break;
                case "ButtonToolUploadFiles":
                    UploadFile();
                    break;
            }
        }

        #region Buttons Events

        /// <summary>
        /// Opens a browser window in order to allow the user to select a file(s) and then uploads them on a background thread
        /// </summary>
        private void UploadFile()
        {
            if (files != null)
            {
                OpenFileDialog fDialog = null;
                try
                {
                    fDialog = new OpenFileDialog();

                    fDialog.Filter = "All files (*.*)|*.*";
                    fDialog.Multiselect = true;
                    if (fDialog.ShowDialog() == DialogResult.OK)
                    {
                        var chosenFileNames = fDialog.FileNames;

                        // The check covers the whole selection before any prompt is shown. One
                        // name over 12 characters cancels the entire upload, for example
                        // "firmware.conf" at 13 characters.
                        if (!AreFileNamesValid(chosenFileNames))
                        {
                            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Information, "File names must not be longer than 12 characters.");
                            return;
                        }

                        var selectedFileNames = new List<string>();

                        string newFile;
                        bool fileExists;

                        for (int i = 0; i < chosenFileNames.Length; i++)
                        {
                            newFile = chosenFileNames[i];
                            // Only the bare file name is compared with the device listing, because
                            // the local path has no meaning on the device.
                            var fileNameToCheck = Path.GetFileName(newFile);

                            fileExists = files.Contains(fileNameToCheck);
                            if (fileExists)
                            {
                                var result = CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, String.Format(FtpLocalization.FILE_EXISTS_OVERWRITE, fileNameToCheck, Environment.NewLine));
                                // Cancel abandons the whole upload, including files already
                                // accepted. No skips just this file.
                                if (result == DialogResult.Cancel)
                                    return;
                                if (result == DialogResult.Yes)
                                {
                                    selectedFileNames.Add(newFile);
                                }
                            }
                            else
                            {
                                selectedFileNames.Add(newFile);
                            }
                        }

                        // If every file was declined, no background thread is started.
                        if (selectedFileNames.Count == 0)
                            return;

                        RunInBackground(() =>
                        {
                            StartLongTask();
                            UploadFiles(selectedFileNames);
                            ListFiles();
                            EndLongTask();
                        });
                    }
                }
                finally
                {
                    if (fDialog != null)
                        fDialog.Dispose();
                }
            }
        }

        /// <summary>
        /// Asks for a confirmation, then tries to delete the selected file(s) on a background thread
        /// </summary>
        private void DeleteElement()
        {
            if (files != null)
            {
                if (CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, Localization.ARE_YOU_SURE_Q) == DialogResult.Yes)
                {
                    // The selection is captured on the UI thread before the worker starts, because
                    // the worker later clears and rebuilds the list view.
                    var removedItems = GetSelectedItemValues();

                    RunInBackground(() =>
                    {
                        StartLongTask();
                        DeleteFiles(removedItems);
                        ListFiles();
                        EndLongTask();
                    });
                }
            }
        }

        /// <summary>
        /// Asks for a local folder, then attempts to download the selected files into it on a background thread
        /// </summary>
        private void DownloadFile()
        {
            if (files != null)
            {
                string selectedPath;

                using (var folderDialog = new VistaFolderBrowserDialog())
                {
                    var dResult = ((CommonDialog)folderDialog).ShowDialog();
                    if (dResult != DialogResult.OK)
                        return;
                    selectedPath = folderDialog.SelectedPath;
                }

                var filesToDownload = new List<string>();

                foreach (var item in GetSelectedItemValues())
                {
                    // The device file name is used unchanged as the local file name inside the
                    // chosen folder.
                    var combinedPath = Path.Combine(selectedPath, item);
                    if (File.Exists(combinedPath))
                    {
                        var prompt = CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, string.Format(Localization.ORIGINAL_LOCAL_ITEM_EXISTS_OVERWRITE, combinedPath, Environment.NewLine));
                        // Cancel aborts the whole download, while No skips only this file and
                        // keeps the others.
                        if (prompt == DialogResult.Cancel)
                            return;
                        if (prompt == DialogResult.Yes)
                            filesToDownload.Add(item);
                    }
                    else
                    {
                        filesToDownload.Add(item);
                    }
                }

                if (filesToDownload.Count == 0)
                    return;

                RunInBackground(() =>
                {
                    StartLongTask();
                    DownloadFiles(selectedPath, filesToDownload);
                    // The device listing is refreshed after a download as well, so the view and
                    // the cached file names match the device again.
                    ListFiles();
                    EndLongTask();
                });
            }
        }

        /// <summary>
        /// Attempt to refresh the items in the ListView
        /// </summary>
        private void RefreshFiles()
        {
            StartLongTask();

            ListFiles();

            EndLongTask();
        }
        #endregion

        #region Background methods
        /// <summary>
        /// Runs the given action on a new thread
        /// </summary>
        /// <param name="action">Action to run</param>
        private void RunInBackground(Action action)
        {
            // Each call replaces the stored thread reference, so only the most recent worker can
            // be aborted when the form closes.
            _workerThread = new Thread(() => action());
            _workerThread.Start();
        }

        /// <summary>
        /// Attempt to upload a list of selected files, then shows the files that could not be uploaded
        /// </summary>
        /// <param name="fileNames">List of files to upload</param>
        private void UploadFiles(List<string> fileNames)
        {
            string failedFiles = string.Empty;

            foreach (var file in fileNames)
            {
                try
                {
                    string displayFilename = Path.GetFileName(file);

                    // The upload is stored on the device under the bare file name, and the full
                    // local path is read as the source.
                    var result = FtpFileManagement.UploadFile(DeviceAddress, FtpLocalization.ACTION_LIST, displayFilename, file);

                    // A false result and an exception are treated the same way: the file is added
                    // to the failure report and the loop continues with the next file.
                    if (result == false)
                        failedFiles += file + Environment.NewLine;
                }
                catch
                {
                    failedFiles += file + Environment.NewLine;
                }
            }

            if (!String.IsNullOrEmpty(failedFiles))
            {
                // The report is shown once, after every file has been tried, and it is marshalled
                // to the UI thread because this method runs on the worker.
                this.Invoke((System.Windows.Forms.MethodInvoker)delegate()
                {
                    CustomMessageBox.Show(WindowType.OkError, HeaderImage.Error, String.Format(FtpLocalization.THE_FOLLOWING_FILE_S_HAVE_NOT_BEEN_ADDED_TO_DEVICE, Environment.NewLine, failedFiles));
                });
            }
        }

        /// <summary>
        /// Attempt to remove a list of selected files, then shows the files that could not be removed
        /// </summary>
        /// <param name="fileNames">List of files to remove</param>
        private void DeleteFiles(List<string> fileNames)
        {
            string failedFiles = string.Empty;

            foreach (var file in fileNames)
            {
                try
                {
                    var result = FtpFileManagement.DeleteFile(DeviceAddress, FtpLocalization.ACTION_LIST, file);

                    if (result == false)
                        failedFiles += file + Environment.NewLine;
                }
                catch
                {
                    failedFiles += file + Environment.NewLine;
                }
            }

            if (!String.IsNullOrEmpty(failedFiles))
            {
                this.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                {
                    CustomMessageBox.Show(WindowType.OkError, HeaderImage.Error, String.Format(FtpLocalization.THE_FOLLOWING_FILE_S_HAVE_NOT_BEEN_DELETED, Environment.NewLine, failedFiles));
                });
            }
        }

        /// <summary>
        /// Attempt to download a list of selected files, then shows the files that could not be downloaded
        /// </summary>
        /// <param name="downloadLocation">Local folder receiving the files</param>
        /// <param name="fileNames">List of files to download</param>
        private void DownloadFiles(string downloadLocation, List<string> fileNames)
        {
            string failedFiles = string.Empty;

            foreach (var file in fileNames)
            {
                try
                {
                    var result = FtpFileManagement.DownloadFile(DeviceAddress, FtpLocalization.ACTION_LIST, file, Path.Combine(downloadLocation, file));

                    if (result == false)
                        failedFiles += file + Environment.NewLine;
                }
                catch
                {
                    failedFiles += file + Environment.NewLine;
                }
            }

            if (!String.IsNullOrEmpty(failedFiles))
            {
                this.Invoke((System.Windows.Forms.MethodInvoker)delegate()
                {
                    CustomMessageBox.Show(WindowType.OkError, HeaderImage.Error, String.Format(FtpLocalization.THE_FOLLOWING_FILE_S_HAVE_NOT_BEEN_DOWNLOADED, Environment.NewLine, failedFiles));
                });
            }
        }

        /// <summary>
        /// Attempt to get a list of files from the device
        /// </summary>
        private void ListFiles()
        {
            string[] list;

            // The list is fetched on the worker thread and only the UI update is marshalled. A
            // null result means the listing failed; it leaves Upload, Delete and Download doing
            // nothing until a later listing succeeds.
            files = FtpFileManagement.ListFiles(DeviceAddress, FtpLocalization.ACTION_LIST);

            // Invoke blocks the worker until the list is rebuilt, so EndLongTask runs only after
            // the new items are shown.
            this.Invoke((System.Windows.Forms.MethodInvoker)delegate()
            {
                ultraListView.Items.Clear();

                // The list view has already been cleared at this point, so a failed listing leaves
                // it empty rather than showing stale entries.
                if (files == null)
                {
                    CustomMessageBox.Show(WindowType.OkError, HeaderImage.Error, FtpLocalization.CURRENTLY_NO_FILES_TO_SHOW);
                    return;
                }

                list = files;
                // BeginUpdate and EndUpdate wrap the loop so the view repaints once instead of
                // once per item.
                ultraListView.BeginUpdate();

                for (int i = 0; i < list.Length; i++)
                {
                    var currentFilename = list[i];

                    UltraListViewItem item = new UltraListViewItem();
                    item.Appearance.Image = GetFileImage(currentFilename);
                    item.Value = currentFilename;
                    ultraListView.Items.Add(item);
                }

                ultraListView.EndUpdate();
                // Selection was lost when the items were cleared, so the menu states are
                // recomputed against the new list.
                EnableOrDisableContextMenuButtons();
            });
        }
        #endregion

        #region Miscellaneous methods

        /// <summary>
        /// Shows/Hides the Status Bar on the lower bottom part of the dialog
        /// </summary>
        /// <param name="isVisible">Determine if the control should be visible</param>
        private void SetStatusBarVisibility(bool isVisible)
        {
            // StartLongTask and EndLongTask are called from the worker thread, so the change is
            // re-posted to the UI thread when needed.
            if (this.InvokeRequired)
            {
                this.Invoke((System.Windows.Forms.MethodInvoker)delegate() { SetStatusBarVisibility(isVisible); });
            }
            else
            {
                uaiActivityIndicator.Visible = isVisible;
            }
        }

        /// <summary>
        /// Enables or disables the context menu by setting its Shared Property Enabled
        /// </summary>
        /// <param name="state">State used to set the appropriate Shared Property Enabled</param>
        private void SetToolsEnabledState(bool state)
        {
            if (this.InvokeRequired)
                this.Invoke((System.Windows.Forms.MethodInvoker)delegate() { SetToolsEnabledState(state); });
            else
            {
                // Disabling the popup menu as a whole blocks its buttons during a task,
                // independent of each button's own enabled state.
                contextMenu.SharedProps.Enabled = state;
            }
        }

        /// <summary>
        /// Stores the busy state, switches the context menu and shows or hides the activity indicator accordingly
        /// </summary>
        /// <param name="isBusy">Determine if a long task is running</param>
        private void SetBusyState(bool isBusy)
        {
            // The flag is set before the UI is updated, so the closing prompt sees the busy state
            // as soon as a task begins.
            _isBusy = isBusy;
            SetToolsEnabledState(!isBusy);
            SetStatusBarVisibility(isBusy);
        }

        /// <summary>
        /// Starts a long task by showing the activity indicator and disabling the appropriate controls
        /// </summary>
        private void StartLongTask()
        {
            SetBusyState(true);
        }

        /// <summary>
        /// Stops a long task by hiding the activity indicator and enabling the appropriate controls
        /// </summary>
        private void EndLongTask()
        {
            SetBusyState(false);
        }

        /// <summary>
        /// Verifies that none of the given file names is longer than 12 characters
        /// </summary>
        /// <param name="fileNames">Paths of the files to check</param>
        /// <returns>True if all file names are short enough</returns>
        private static bool AreFileNamesValid(string[] fileNames)
        {
            foreach (var fileName in fileNames)
            {
                // The limit applies to the name with its extension and without the folder path.
                if (Path.GetFileName(fileName).Length > 12)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Retrieve the string values from the selected items and return the typecast result
        /// </summary>
        /// <returns>List of selected items as a string list, empty list if no items selected</returns>
        private List<String> GetSelectedItemValues()
        {
            List<String> result;

            // Item values are always set to the file name string in ListFiles, so the cast to
            // String holds for every item.
            result = ultraListView.SelectedItems.Cast<UltraListViewItem>().Select(x => x.Value).Cast<String>().ToList();

            return result;
        }

        /// <summary>
        /// Attempt to get the icon depending on the extension of the given filename
        /// </summary>
        /// <param name="fileName">filename to enquire about</param>
        /// <returns>Icon of the given file, or a plain document icon if it could not be retrieved</returns>
        private Image GetFileImage(string fileName)
        {
            Image result;
            var currentExtension = Path.GetExtension(fileName);

            // Icons are cached per extension, so every file of one type shares a single Image and
            // the shell is queried once per extension, not once per file. Files without an
            // extension all share the empty-extension entry.
            if (_fileIcons.ContainsKey(currentExtension))
            {
                result = _fileIcons[currentExtension];
                return result;
            }

            // The plain document image is the fallback whenever the shell returns no icon or
            // throws, and it is cached under this extension like a real icon.
            result = FtpManagerImages.document_plain_16;
            try
            {
                ShellNative.SHFILEINFO shfilInfo;
                IntPtr hIcon;
                System.Drawing.Icon ico;

                // Query the small icon associated with the file type
                shfilInfo = new ShellNative.SHFILEINFO();
                hIcon = ShellNative.SHGetFileInfo(fileName, ShellNative.NormalAttribute, ref shfilInfo, (uint)System.Runtime.InteropServices.Marshal.SizeOf(shfilInfo), ShellNative.IconFlag | 0x000000111);

                // A zero return means the shell found no information, so the fallback image is
                // kept.
                if (hIcon != IntPtr.Zero)
                {
                    // The bitmap is copied out of the icon so the Icon object can be disposed
                    // straight away, while the cached Image stays usable.
                    ico = System.Drawing.Icon.FromHandle(shfilInfo.IconHandle);
                    try
                    {
                        // Get bitmap from icon
                        result = ico.ToBitmap();
                    }
                    finally
                    {
                        if (ico != null)
                            ico.Dispose();
                    }
                }
            }
            catch
            {
                // Do nothing
            }

            // This line is reached only on a cache miss, so Add never sees a duplicate key.
            _fileIcons.Add(currentExtension, result);
            return result;
        }
        #endregion
    }
}
