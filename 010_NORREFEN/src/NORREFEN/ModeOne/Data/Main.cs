namespace NORREFEN.ModeOne.Data
{
   using NORREFEN.Helper.GUI;
   using NORREFEN.SelraTor.Data;
   using Infragistics.Win.UltraWinExplorerBar;
   using System;
   using System.Collections.Generic;
   using System.Threading;
   using System.Windows.Forms;
   using NORREFEN.SelraTor.PowerboxManager;
   using UiResources = NORREFEN.SelraTor.PowerboxManager.Properties.Resources;

   /// <summary>
   /// Host module that gates the power box management window behind the license parameters and
   /// registers one explorer-bar item per plugin version.
   /// </summary>
   public class Main : IModeOneModule
   {
      #region Fields

      /// <summary>
      /// The error handling initialized identifier - do not change
      /// </summary>
      private const string cErrorHandlingInitialized = "PBXPlugins.ErrorHandlingInitialized";

      /// <summary>
      /// The plugin's main form
      /// </summary>
      private FrmClusterManager mainForm;

      /// <summary>
      /// The MODEone main
      /// </summary>
      private IModeOneMain modeOneMain;

      /// <summary>
      /// the plugin's assembly version
      /// </summary>
      private readonly string vsInternalPluginVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

      /// <summary>
      /// the plugin's name shown in the bar
      /// </summary>
      private readonly string vsInternalPluginName = UiResources.ExplorerBarItemOpenText;
      #endregion Fields

      #region Event Handlers

      /// <summary>
      /// Handles ThreadException
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="ThreadExceptionEventArgs"/> instance containing the event data.</param>
      private void OnThreadException(object sender, ThreadExceptionEventArgs e)
      {
         // Shown in a message box instead of letting the exception end the message loop.
         ShowException(e.Exception);
      }

      /// <summary>
      /// Handles the UnhandledException event of the CurrentDomain control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="UnhandledExceptionEventArgs"/> instance containing the event data.</param>
      private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
      {
         // ExceptionObject may be a non-Exception object; the cast then yields null and
         // ShowException shows no details.
         ShowException(e.ExceptionObject as Exception);
      }

      #endregion Event Handlers

      #region Methods

      /// <summary>
      /// checks if given AppDomain initialized with error handling
      /// </summary>
      /// <returns></returns>
      private bool IsErrorHandlingInitialized()
      {
         try
         {
            // The flag lives in the AppDomain so every plugin instance loaded in the same domain
            // sees it, not just this object.
            object value = System.AppDomain.CurrentDomain.GetData(SR.PluginsErrorHandlingInitialized);
            // Any missing or non-bool value counts as not initialized.
            if (value is bool)
            {
               return (bool)value;
            }
         }
         catch
         {
            // NOP - no initialization found or settle during startup
         }

         // Reached when the flag is unset, not a bool, or reading it threw.
         return false;
      }

      /// <summary>
      /// Sets the error handling initialized state to true/false
      /// </summary>
      /// <param name="state"></param>
      private void SetErrorHandlingInitialized(bool state)
      {
         try
         {
            // Failures are swallowed, so the flag can stay false and a later call would attach the
            // handlers a second time.
            System.AppDomain.CurrentDomain.SetData(SR.PluginsErrorHandlingInitialized, state);
         }
         catch
         {
            // NOP - no initialization found or settle during startup
         }
      }

      /// <summary>
      /// Initializes the error handling(if not already done).
      /// </summary>
      private void InitErrorHandling()
      {
         // check if the application already have attached global event handler
         if (!this.IsErrorHandlingInitialized())
         {
            // handlers for Winforms
            Application.ThreadException += this.OnThreadException;

            // handlers for the rest
            AppDomain.CurrentDomain.UnhandledException += this.OnUnhandledException;

            // save information that current process has attached our error handling code
            this.SetErrorHandlingInitialized(true);
         }
      }

      /// <summary>
      /// Removes the error handlers if they are registered.
      /// </summary>
      private void UnregisterErrorHandling()
      {
         // check if the application already have attached global event handler
         if (this.IsErrorHandlingInitialized())
         {
            // handlers for Winforms
            Application.ThreadException -= this.OnThreadException;

            // handlers for the rest
            AppDomain.CurrentDomain.UnhandledException -= this.OnUnhandledException;

            // save information that current process has not attached our error handling code
            this.SetErrorHandlingInitialized(false);
         }
      }

      /// <summary>
      /// Shows the exception to the user in a defined way with additional debugging information
      /// </summary>
      /// <param name="ex">The ex.</param>
      private void ShowException(Exception ex)
      {
         // Stays null when there is no exception, which also turns off the two detail flags passed
         // below.
         string message = default;
         if (ex != null)
         {
            message = ex.ToString();
         }

         // The two trailing flags are true only when there is a message to show.
         CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, SR.ErrorInDLL, message, message != null, message != null);
      }

      #endregion Methods

      #region Implementation of IModeOneModule

      /// <summary>
      /// Gets the MODEone main.
      /// </summary>
      /// <value>
      /// The MODEone main.
      /// </value>
      public IModeOneMain FrmMain
      {
         get
         {
            // Null until Initialize has passed all license checks.
            return this.modeOneMain;
         }
      }

      /// <summary>
      /// Gets the name to fit into the bar
      /// </summary>
      /// <returns>The name.</returns>
      public string Name
      {
         get
         {
            // Same text as the explorer-bar item, so the module name and the bar entry always
            // match.
            return UiResources.ExplorerBarItemOpenText;
         }
      }

      /// <summary>
      /// Initializes this instance: evaluates the license parameters and
      /// adds the plugin's item to the explorer bar.
      /// </summary>
      /// <returns>
      /// <c>true</c> if successful, <c>false</c> otherwise
      /// </returns>
      public bool Initialize(IModeOneMain frmMain)
      {
         // All exits after the null check run the finally block, so the plain-text license string
         // is overwritten on every path.
         Dictionary<string, string> parameters;
         bool usage;
         UltraExplorerBarGroup group;
         UltraExplorerBarItem item;
         string[] entries;
         string[] pair;
         byte securityLevel;
         // Rejected before error handling is attached, so a null host leaves the process
         // unchanged.
         if (frmMain == null)
         {
            return false;
         }

         this.InitErrorHandling();

         string licenseParameters = string.Empty;
         try
         {
            // The secure string is converted to plain text only for parsing; the copy is wiped in
            // finally.
            licenseParameters = Cryptography.GetStringFromSecureString(frmMain.GetLicenseParameters());

            parameters = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(licenseParameters))
            {
               // Format is "key:value|key:value"; e.g.
               // "License.FeatUsage:true|License.FeatSecurityLevel:3" gives two entries.
               entries = licenseParameters.Split('|');
               for (int i = 0; i < entries.Length; i++)
               {
                  // Entries without exactly one colon, such as empty ones or values containing
                  // ':', are skipped.
                  pair = entries[i].Split(':');
                  if (pair.Length == 2)
                  {
                     // Keys are upper-cased, and a later duplicate overwrites an earlier one.
                     parameters[pair[0].ToUpperInvariant()] = pair[1];
                  }
               }
            }

            // No parsable pair at all means no license, and the plugin adds no bar item.
            if (string.IsNullOrEmpty(licenseParameters) || parameters.Count == 0)
            {
               return false;
            }

            // Lookup uses SR.FeatUsage unchanged against upper-cased keys, so it matches only if
            // that key is already upper case.
            if (!parameters.ContainsKey(SR.FeatUsage))
            {
               return false;
            }

            // Only a value bool.TryParse reads as true enables the plugin; any other text disables
            // it.
            if (!bool.TryParse(parameters[SR.FeatUsage].ToString(), out usage) || !usage)
            {
               FrmClusterManager.LicenseToUsePlugin = false;
               return false;
            }

            FrmClusterManager.LicenseToUsePlugin = true;
            // A missing or non-byte level (outside 0-255) leaves the previous security level
            // untouched.
            if (parameters.ContainsKey(SR.FeatSecurityLevel))
            {
               if (byte.TryParse(parameters[SR.FeatSecurityLevel].ToString(), out securityLevel))
               {
                  FrmClusterManager.LicenseSecurityLevel = securityLevel;
               }
            }

            // Stored only on success, so Unregister detaches from the bar only when a handler was
            // attached.
            this.modeOneMain = frmMain;
            this.modeOneMain.ExplorerBar.ItemClick += this.OnItemClick;

            // The group is shared with other plugins; it is created only once and reused
            // afterwards.
            if (!this.modeOneMain.ExplorerBar.Groups.Exists(UiResources.ExplorerBarGroup))
            {
               group = new UltraExplorerBarGroup();
               group.Key = UiResources.ExplorerBarGroup;
               group.Text = UiResources.ExplorerBarGroup;
               // 7000 and 4800 are the ordering values handed to the host for group and item
               // placement.
               this.modeOneMain.ExplorerBar.AddGroup(ref group, 7000);
            }
            else
            {
               group = this.modeOneMain.ExplorerBar.Groups[UiResources.ExplorerBarGroup];
            }

            item = new UltraExplorerBarItem();
            // The version is part of the key so several loaded versions of this plugin get
            // distinct items and each click handler reacts only to its own.
            item.Key = UiResources.ExplorerBarItemOpenText + this.vsInternalPluginVersion;
            item.Text = this.vsInternalPluginName;

            item.Settings.AppearancesLarge.Appearance.Image = UiResources.PowerboxManager_32x32;
            this.modeOneMain.ExplorerBar.AddItem(item, group, 4800);
            return true;
         }
         finally
         {
            // Runs even when parsing throws, so the decoded license text does not stay readable in
            // memory.
            Cryptography.OverwriteString(licenseParameters);
         }
      }

      /// <summary>
      /// Creates the plugin's main form and adds it to the main window
      /// </summary>
      private void CreateView()
      {
         // show wait cursor
         Cursor.Current = Cursors.WaitCursor;

         // create a new instance if none is open,
         // otherwise bring the open instance into focus
         if (this.mainForm == null || this.mainForm.IsDisposed)
         {
            // A closed form is disposed, so a new one is created instead of reusing it.
            this.mainForm = new FrmClusterManager();
            // The host main object must be a Form for the MDI parent cast to succeed.
            this.mainForm.MdiParent = (Form)this.FrmMain;
            this.mainForm.StartPosition = FormStartPosition.CenterParent;
            this.mainForm.WindowState = FormWindowState.Maximized;
            this.mainForm.Show();
         }
         else
         {
            // Reuses the open window so at most one power box window exists per module.
            this.mainForm.BringToFront();
         }

         // return to default cursor
         Cursor.Current = Cursors.Default;
      }

      /// <summary>
      /// Unregisters the specified MODEone main.
      /// </summary>
      /// <remarks>
      /// Removes the event handlers
      /// </remarks>
      public void Unregister()
      {
         // Clears the shared AppDomain flag, so handlers another instance attached are then
         // treated as removed.
         this.UnregisterErrorHandling();

         // detach the item click handler
         if (this.modeOneMain != null)
         {
            if (this.modeOneMain.ExplorerBar != null)
            {
               this.modeOneMain.ExplorerBar.ItemClick -= this.OnItemClick;
            }
         }
      }
      #endregion Implementation of IModeOneModule

      #region Implementation of events

      /// <summary>
      /// Called when form is closed - for cleanup
      /// </summary>
      private void OnFormClosing(object sender, FormClosingEventArgs e)
      {
         // cancel if disposed
         if (this.mainForm == null)
         {
            // Nothing to dispose; this also guards against a second closing call.
            return;
         }

         this.mainForm.Dispose();
         this.mainForm = null;
      }

      /// <summary>
      /// Called when [item is clicked].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="ItemEventArgs"/> instance containing the event data.</param>
      private void OnItemClick(object sender, ItemEventArgs e)
      {
         // check item key
         if (string.Compare(e.Item.Key, UiResources.ExplorerBarItemOpenText + this.vsInternalPluginVersion, StringComparison.OrdinalIgnoreCase) == 0)
         {
            // Keys are compared ignoring case, matching the key built in Initialize.
            this.CreateView();
         }
      }
      #endregion Implementation of events
   }
}
