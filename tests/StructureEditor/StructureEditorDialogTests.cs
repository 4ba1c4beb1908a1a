/*
 * Drives the structure editor's modal dialogs on the project opened in the constructor, then
 * checks the model, the editor's grids and its undo and changed state. Private controls and
 * handlers are reached by reflection through EditorSession.Field and EditorSession.Call. While a
 * menu click or handler call is blocked in a dialog's modal loop, a nested Answers helper polls on
 * a Windows Forms timer. It answers each dialog from its queue of steps, records the dialogs it
 * handled in Seen and records message-box texts in Messages. Tests read Seen and Messages after
 * disposing the helper, which stops its timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MindFusion.Diagramming;
using NORREFEN.Examples.ModeOneHost;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Database;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditorMain;
using NORREFEN.Tests.Database;
using Xunit;

namespace NORREFEN.Tests.StructureEditor
{
    /// <summary>
    /// The editor's dialogs on an open configuration (client Server1 with the blocks A1, A2 and,
    /// in the container Box, A3): clients and their logging database, the project details with
    /// the users, and the statistics.
    /// </summary>
    public class StructureEditorDialogTests : EditorTestBase
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from a freshly opened
        /// project.
        /// </summary>
        public StructureEditorDialogTests()
        {
            OpenProject(EditorSession.Project());
        }

        /// <summary>
        /// Runs before the base teardown after every test, so it follows the call with 0 that the
        /// project-details test makes on the same license member.
        /// </summary>
        public override void Dispose()
        {
            ApplicationLicense.__n1309a81d5310f4a5197476bc(10);
            base.Dispose();
        }

        /// <summary>
        /// Read anew on each use, so it always refers to the form's current active editor.
        /// </summary>
        private ConfigEditor Editor => form.ActiveEditor;

        private SelraTorElements Elements => EditorSession.Elements(Editor);

        private Diagram Diagram => Editor.ActiveDiagram;

        /// <summary>
        /// Single throws when no block or more than one block has the name.
        /// </summary>
        private SelraTorFunctionBlock Block(string name) => Elements.ElementFunctionBlocks.Single(b => b.Name == name);

        /// <summary>
        /// Reads a non-public member by name; the cast throws InvalidCastException when T does not
        /// match the member's value.
        /// </summary>
        private static T Field<T>(object target, string name) => (T)EditorSession.Field(target, name);

        /// <summary>
        /// The handler is queued with BeginInvoke, so the Answers step returns true and is dequeued
        /// before the handler runs. If it ran inline, a dialog it opens would nest inside the timer
        /// tick, and the step would still be at the head of the queue for that dialog.
        /// </summary>
        private static Action Later(Form dialog, string handler) =>
            () => dialog.BeginInvoke((Action)(() => EditorSession.Call(dialog, handler, dialog, EventArgs.Empty)));

        /// <summary>Opens the diagram's context menu (right click) and clicks an entry of it.</summary>
        private void ClickContextMenu(string item, string subItem = null)
        {
            // The menu belongs to the editor's private diagram view and is read from the view
            // rather than built here.
            var view = Field<Control>(Editor, "diagramView");
            var menu = view.ContextMenuStrip;
            // Showing the menu raises its Opening event before the entry's Enabled state is
            // checked.
            menu.Show(view, new System.Drawing.Point(10, 10));
            // Top-level entries are looked up by their Name key, while sub-entries are matched by
            // their Text.
            var entry = (ToolStripMenuItem)menu.Items[item];
            Assert.True(entry.Enabled, item + " is disabled");
            // A click that opens a modal dialog blocks here until an Answers timer closes it, so
            // callers wrap this in an Answers scope.
            if (subItem == null) entry.PerformClick();
            else entry.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == subItem).PerformClick();
            menu.Close();
            // Pumps pending messages, including actions queued with BeginInvoke, before the test
            // asserts.
            Application.DoEvents();
        }

        /// <summary>Double-clicks the row of a client in the List view's client table.</summary>
        private static void DoubleClickClientRow(UltraGrid grid, string client)
        {
            // Matches the row whose bound DataRow holds the client name in any column. Single
            // fails when no row or several rows match.
            var row = grid.Rows.Cast<UltraGridRow>().Single(r => (r.ListObject as DataRowView)?.Row.ItemArray.Contains(client) == true);
            // The event arguments need the row's display position, which comes from
            // UltraGridBase's non-public DisplayIndexOf.
            var index = (int)typeof(UltraGridBase).GetMethod("DisplayIndexOf", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, new object[] { row });
            // Calls the grid's double-click handler directly on column 0 of that row, with a
            // left-button mouse event whose click count is 2.
            EditorSession.Call(grid, "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs(0, index, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)));
        }

        [Fact]
        public void BlocksAreAssignedToAClientOfACompatibleType()
        {
            // With the catalogue targeting Server, the MiniServer client is an incompatible choice
            // for its blocks.
            Elements.ElementFunctionBlockCatalogues.Single().TargetClientType = TargetClientTypes.Server;
            var server2 = Elements.AddClient("Server2", ClientTypes.Server);
            Elements.AddClient("Mini", ClientTypes.MiniServer);
            // Only A1 and A2 are selected, so A3 must keep Server1.
            foreach (var name in new[] { "A1", "A2" })
                Diagram.Nodes.OfType<DesignBlockNode>().Single(n => n.DesignBlock.Name == name).Selected = true;

            // An Answers scope with no steps only records message boxes; any other modal dialog is
            // cancelled and recorded as unexpected.
            using (var answers = new Answers())
            {
                ClickContextMenu("clientMenuItem", "Server2");
                Assert.Empty(answers.Messages);
            }
            Assert.Same(server2, Block("A1").Client);
            Assert.Same(server2, Block("A2").Client);
            Assert.Equal("Server1", Block("A3").Client.Name);
            Assert.True(Editor.CanUndo);

            // The catalogue is not made for a mini server: the blocks keep their client.
            using (var answers = new Answers())
            {
                ClickContextMenu("clientMenuItem", "Mini");
                // The refusal shows exactly one message box.
                Assert.Single(answers.Messages);
            }
            Assert.Same(server2, Block("A1").Client);

            // The entry without a client clears the assignment.
            ClickContextMenu("clientMenuItem", "(None)");
            Assert.Null(Block("A1").Client);
        }

        /// <summary>Selects the connector's cell and shows its logged data; returns the rows shown.</summary>
        private string[] ShowLoggedData(SelraTorConnector connector, List<string> messages)
        {
            // The array is cast to object so it reaches the handler as one argument instead of
            // being taken as the params array itself.
            EditorSession.Call(Editor, "SelectConnectorCells", (object)new[] { connector });
            // Stays null unless the dialog's grid is bound to a DataTable. Because the
            // DataGridForm must open on every call, a null result means the grid showed no table.
            string[] shown = null;
            using (var answers = new Answers(dialog =>
            {
                if (dialog.GetType().Name != "DataGridForm") return false;
                var data = Field<UltraGrid>(dialog, "gridCatalogues").DataSource as DataTable;
                // Each row's Value column is cast to string, so a non-string value throws inside
                // the timer tick.
                shown = data?.Rows.Cast<DataRow>().Select(r => (string)r["Value"]).ToArray();
                // The dialog is closed only after the step has returned true and been recorded.
                dialog.BeginInvoke((Action)(() => dialog.CancelButton.PerformClick()));
                return true;
            }))
            {
                ClickContextMenu("loggedDataMenuItem");
                messages.AddRange(answers.Messages);
                Assert.Equal(new[] { "DataGridForm" }, answers.Seen);
            }
            // Clears the selection so the next call selects only its own connector.
            EditorSession.Call(Editor, "DeselectAllConnectors");
            return shown;
        }

        [Fact]
        public void AClientIsEditedWithItsDatabaseAndAConnectorsLoggedDataIsShown()
        {
            // The catalogue's target client type is set the same way as in the assignment test.
            Elements.ElementFunctionBlockCatalogues.Single().TargetClientType = TargetClientTypes.Server;
            // The false argument selects the output connector named Out rather than an input.
            var temperature = Block("A1")["Out", false];
            var messages = new List<string>();

            // Without a database the client's data cannot be shown.
            Assert.Null(ShowLoggedData(temperature, messages));
            Assert.Single(messages);

            using (var server = new StandInSqlServer())
            {
                // The List view's client table: the client's row opens the client dialog, whose
                // database button opens the connection dialog (SQL Server only).
                Editor.SelectTabNodes(true);
                var grid = Field<UltraGrid>(Editor, "grid2");
                // A fresh name per run, such as SelraTorLog3f2a9c1b: "SelraTorLog" followed by the
                // first 8 hex digits of a new GUID.
                var database = "SelraTorLog" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string[] types = null;
                // The steps run in order; the client dialog appears twice, before and after the
                // connection dialog it opens.
                using (var answers = new Answers(
                    dialog =>
                    {
                        if (dialog.GetType().Name != "ClientEditForm") return false;
                        Field<Control>(dialog, "textClientName").Text = "Boiler";
                        Field<Control>(dialog, "textDescription").Text = "Logs the boiler";
                        // The connect handler opens the connection dialog, so it must be queued
                        // with Later to let this step be dequeued first.
                        Later(dialog, "btn_Connect_Click")();
                        return true;
                    },
                    dialog =>
                    {
                        if (dialog.GetType().Name != "DatabaseConnectionForm") return false;
                        // Records the offered database types; a single entry is expected
                        // afterwards.
                        types = Field<ComboBox>(dialog, "databaseTypeComboBox").Items.Cast<object>().Select(i => i.ToString()).ToArray();
                        Field<Control>(dialog, "serverTextEditor").Text = server.DataSource;
                        Field<Control>(dialog, "databaseTextEditor").Text = database;
                        Field<Control>(dialog, "usernameTextEditor").Text = server.Login;
                        Field<Control>(dialog, "passwordTextEditor").Text = server.Password;
                        Later(dialog, "okButton_Click")();
                        return true;
                    },
                    dialog =>
                    {
                        if (dialog.GetType().Name != "ClientEditForm") return false;
                        // The same client dialog, seen again once the connection dialog has
                        // closed, is matched by this third step and confirmed.
                        Later(dialog, "button_Ok_Click")();
                        return true;
                    }))
                {
                    DoubleClickClientRow(grid, "Server1");
                    Assert.Equal(new[] { "ClientEditForm", "DatabaseConnectionForm", "ClientEditForm" }, answers.Seen);
                    Assert.Empty(answers.Messages);
                }
                Assert.Single(types);
                var client = Block("A1").Client;
                Assert.Equal("Boiler", client.Name);
                Assert.Equal("Logs the boiler", client.Description);
                Assert.Equal(DatabaseTypes.MSSQL, client.DatabaseInformation.DatabaseType);
                Assert.Equal(server.DataSource, client.DatabaseInformation.DataSource);
                Assert.Equal(database, client.DatabaseInformation.Database);
                // The client grid must show the new name, not only the model.
                Assert.Contains(grid.Rows.Cast<UltraGridRow>(), r => (r.ListObject as DataRowView)?.Row.ItemArray.Contains("Boiler") == true);
                Assert.True(Editor.CanUndo);

                // The logging runtime makes the database and logs; the editor shows the newest first.
                Functions.CreateDatabase(client.DatabaseInformation);
                Functions.CreateStoredProcedures(client.DatabaseInformation);
                // A2's value "7" is written between the two A1 values so the result proves that
                // only the selected connector's rows are shown.
                LoggingDatabaseTests.WriteLog(temperature, "20.5");
                LoggingDatabaseTests.WriteLog(Block("A2")["Out", false], "7");
                LoggingDatabaseTests.WriteLog(temperature, "21");
                // Drops the message recorded earlier without a database, so only new messages
                // count.
                messages.Clear();
                // Newest first: "21" was written last, so it comes before "20.5".
                Assert.Equal(new[] { "21", "20.5" }, ShowLoggedData(temperature, messages));
                Assert.Empty(messages);

                // Without a communication group nothing is asked.
                Elements.CommunicationGroup = string.Empty;
                Assert.Null(ShowLoggedData(temperature, messages));
                Assert.Single(messages);
            }
        }

        /// <summary>Fills in the client dialog and presses OK (or Cancel when name is null).</summary>
        private static Func<Form, bool> ClientDialog(string name, int type = 0) => dialog =>
        {
            if (dialog.GetType().Name != "ClientEditForm") return false;
            if (name == null)
            {
                dialog.DialogResult = DialogResult.Cancel;
                return true;
            }
            Field<Control>(dialog, "textClientName").Text = name;
            // The enum value is used as the combo's SelectedIndex, so the test relies on the combo
            // listing the client types in the enum's order.
            EditorSession.Field(dialog, "comboClientType").GetType().GetProperty("SelectedIndex").SetValue(EditorSession.Field(dialog, "comboClientType"), type);
            Later(dialog, "button_Ok_Click")();
            return true;
        };

        [Fact]
        public void TheClientDialogRejectsTakenNamesAndTypesTheBlocksCannotRunOn()
        {
            Elements.ElementFunctionBlockCatalogues.Single().TargetClientType = TargetClientTypes.Server;
            Editor.SelectTabNodes(true);
            var grid = Field<UltraGrid>(Editor, "grid2");
            var server1 = Block("A1").Client;

            // The client grid's new-client tool: a name taken in any case is refused.
            var tools = Field<Infragistics.Win.UltraWinToolbars.UltraToolbarsManager>(Editor, "DiagramToolbars");
            // "SERVER1" differs from Server1 only in case and is refused with one message. The
            // next client dialog is answered with Server2.
            using (var answers = new Answers(ClientDialog("SERVER1"), ClientDialog("Server2")))
            {
                // Invokes the editor's toolbar handler directly with the ToolButtonClientNew tool.
                EditorSession.Call(Editor, "HandleGridToolClick", tools, new Infragistics.Win.UltraWinToolbars.ToolClickEventArgs(tools.Tools["ToolButtonClientNew"], null));
                Assert.Equal(new[] { "ClientEditForm", "ClientEditForm" }, answers.Seen);
                Assert.Single(answers.Messages);
            }
            // The refused name adds no client, and the new one comes after Server1.
            Assert.Equal(new[] { "Server1", "Server2" }, Elements.ElementClients.Select(c => c.Name));
            Assert.Contains(grid.Rows.Cast<UltraGridRow>(), r => (r.ListObject as DataRowView)?.Row.ItemArray.Contains("Server2") == true);

            // Editing Server1: another client's name, then a type its blocks cannot run on, are
            // refused; cancelling leaves the client as it was.
            using (var answers = new Answers(ClientDialog("server2"), ClientDialog("Server1", (int)ClientTypes.MiniServer), ClientDialog(null)))
            {
                DoubleClickClientRow(grid, "Server1");
                Assert.Equal(new[] { "ClientEditForm", "ClientEditForm", "ClientEditForm" }, answers.Seen);
                // One message for each refused attempt.
                Assert.Equal(2, answers.Messages.Count);
            }
            Assert.Equal("Server1", server1.Name);
            Assert.Equal(ClientTypes.Server, server1.ClientType);
        }

        [Fact]
        public void ProjectDetailsAreEditedAndTheUsersShownInDeveloperModeOnly()
        {
            // Captured once, so the later asserts check that the dialog updated this same object.
            var information = Elements.Information;
            var users = new List<string>();
            Func<Form, bool> details(string title) => dialog =>
            {
                if (dialog.GetType().Name != "ProjectDetailsDialog") return false;
                Field<Control>(dialog, "_tedtTitle").Text = title;
                // The surrounding spaces are trimmed when the dialog is saved, so the model holds
                // "Example Plant".
                Field<Control>(dialog, "_tedtCustomerName").Text = "  Example Plant  ";
                // The header (a click on it) first, then OK once the user list is closed.
                dialog.BeginInvoke((Action)(() =>
                {
                    EditorSession.Call(dialog, "Header_Click", dialog, EventArgs.Empty);
                    EditorSession.Call(dialog, "OK_Click", dialog, EventArgs.Empty);
                }));
                return true;
            };
            Func<Form, bool> userList = dialog =>
            {
                if (dialog.GetType().Name != "UserListForm") return false;
                // Collects the shown user names before the list is cancelled.
                users.AddRange(Field<ListView>(dialog, "userListView").Items.Cast<ListViewItem>().Select(i => i.Text));
                dialog.BeginInvoke((Action)(() => dialog.CancelButton.PerformClick()));
                return true;
            };

            // Outside developer mode the header shows no users.
            Editor.IsChanged = false;
            using (var answers = new Answers(details("Boiler house")))
            {
                EditorSession.Click(form, "mnu_ProjectInformation");
                Assert.Equal(new[] { "ProjectDetailsDialog" }, answers.Seen);
            }
            Assert.Equal("Boiler house", information.Title);
            Assert.Equal("Example Plant", information.Customer.Name);
            Assert.True(Editor.IsChanged);

            // In developer mode it lists the users who saved the file.
            ApplicationLicense.__n1309a81d5310f4a5197476bc(0);
            using (var answers = new Answers(details("Boiler house 2"), userList))
            {
                EditorSession.Click(form, "mnu_ProjectInformation");
                Assert.Equal(new[] { "ProjectDetailsDialog", "UserListForm" }, answers.Seen);
            }
            // The list holds only the current Windows user name.
            Assert.Equal(new[] { Environment.UserName }, users);
            Assert.Equal("Boiler house 2", information.Title);
        }

        [Fact]
        public void BlockStatisticsAndTheElementOverviewCountTheConfiguration()
        {
            DataRow[] stats = null;
            using (var answers = new Answers(dialog =>
            {
                if (dialog.GetType().Name != "BlockStatsForm") return false;
                // Copies the rows out of the dialog's private statistics table before the dialog
                // closes.
                stats = Field<DataTable>(dialog, "statsTable").Rows.Cast<DataRow>().ToArray();
                dialog.BeginInvoke((Action)(() => dialog.CancelButton.PerformClick()));
                return true;
            }))
            {
                EditorSession.Click(form, "com_DesignStatistics");
                Assert.Equal(new[] { "BlockStatsForm" }, answers.Seen);
            }
            // The blocks of the diagram shown, also those in its container (A3), with their links.
            var adder = Assert.Single(stats);
            Assert.Equal("Adder", adder["Catalogue"]);
            // A1, A2 and A3 are counted, including the block inside the container Box.
            Assert.Equal(3, adder["Number of Entries"]);
            Assert.Equal(6, adder["Number of Links"]);

            var labels = new Dictionary<string, string>();
            using (var answers = new Answers(dialog =>
            {
                if (dialog.GetType().Name != "ElementOverviewForm") return false;
                // Every label's text is copied inside the step, while the dialog is still open.
                foreach (var name in new[] { "lblBuildModel", "lblStatisticsFunctionBlocks", "lblStatisticsContainers", "lblStatisticsClients", "lblStatisticsLayers", "lblStatisticsTextLabels", "lblStatisticsVariables", "lblStatisticsFunctionBlockCatalogues" })
                    labels[name] = Field<Control>(dialog, name).Text;
                dialog.BeginInvoke((Action)(() => dialog.CancelButton.PerformClick()));
                return true;
            }))
            {
                EditorSession.Click(form, "com_ElementOverview");
                Assert.Equal(new[] { "ElementOverviewForm" }, answers.Seen);
            }
            Assert.StartsWith("Licensed to: ", labels["lblBuildModel"]);
            Assert.Contains(", Test.", labels["lblBuildModel"]);
            Assert.Contains("File Version: " + Elements.FileVersion, labels["lblBuildModel"]);
            // Counts are shown as text, so they are compared as strings.
            Assert.Equal("3", labels["lblStatisticsFunctionBlocks"]);
            // The root container and Box.
            Assert.Equal("2", labels["lblStatisticsContainers"]);
            Assert.Equal("1", labels["lblStatisticsClients"]);
            Assert.Equal("1", labels["lblStatisticsLayers"]);
            Assert.Equal("1", labels["lblStatisticsTextLabels"]);
            Assert.Equal("1", labels["lblStatisticsFunctionBlockCatalogues"]);
            Assert.Equal("3", labels["lblStatisticsVariables"]);
        }

        /// <summary>
        /// Answers the modal dialogs in turn: each step fills in and closes the newest dialog when
        /// it is the one the step expects; message boxes are closed and their texts kept.
        /// </summary>
        private sealed class Answers : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread through whichever message loop is
            /// running. Its ticks therefore keep arriving while a modal dialog's loop blocks the
            /// test.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 50 };
            /// <summary>
            /// Consumed front to back; a step is removed only after it accepts a dialog.
            /// </summary>
            private readonly Queue<Func<Form, bool>> steps;
            public readonly List<string> Seen = new List<string>();
            public readonly List<string> Messages = new List<string>();

            public Answers(params Func<Form, bool>[] steps)
            {
                this.steps = new Queue<Func<Form, bool>>(steps);
                timer.Tick += OnTick;
                timer.Start();
            }

            private void OnTick(object sender, EventArgs e)
            {
                // The last visible modal form in Application.OpenForms is taken as the newest
                // dialog, so with nested dialogs the innermost one is answered first.
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (dialog == null) return;
                if (dialog is FrmMessageBox)
                {
                    // Texts from all nested controls are joined with " | " so a test can check a
                    // message as one string.
                    Messages.Add(string.Join(" | ", Texts(dialog)));
                    dialog.DialogResult = DialogResult.OK;
                }
                else if (steps.Count > 0 && steps.Peek()(dialog))
                {
                    Seen.Add(dialog.GetType().Name);
                    steps.Dequeue();
                }
                else if (steps.Count == 0)
                {
                    // A dialog that no step expects (one left open after an error) is cancelled.
                    Seen.Add("unexpected " + dialog.GetType().Name);
                    dialog.DialogResult = DialogResult.Cancel;
                }
            }

            /// <summary>
            /// Depth first: a control's own text comes before its children's texts, and empty texts
            /// are skipped.
            /// </summary>
            private static IEnumerable<string> Texts(Control control)
            {
                foreach (Control child in control.Controls)
                {
                    if (!string.IsNullOrEmpty(child.Text)) yield return child.Text;
                    foreach (var text in Texts(child)) yield return text;
                }
            }

            /// <summary>
            /// Steps still in the queue are dropped without failing, so tests check Seen to see
            /// which dialogs were answered.
            /// </summary>
            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
