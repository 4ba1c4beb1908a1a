using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MindFusion.Diagramming;
using NORREFEN.Examples.ModeOneHost;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditorMain;
using Xunit;

namespace NORREFEN.Tests.StructureEditor
{
    /// <summary>
    /// The views of an open configuration (A1 and A2 feed each other, A1 feeds A3 in the container
    /// Box): the overview grid of the List view, the printing of the diagram, and the notes.
    /// </summary>
    public class StructureEditorViewTests : EditorTestBase
    {
        public StructureEditorViewTests()
        {
            OpenProject(EditorSession.Project());
        }

        private UltraGrid Overview => (UltraGrid)EditorSession.Field(form.ActiveEditor, "grid2");

        private UltraGridColumn Column(string key) => Overview.DisplayLayout.Bands[0].Columns[key];

        /// <summary>Clicks one of the editor's view buttons in its navigation bar.</summary>
        private void ShowView(string view)
        {
            var bar = (Control)EditorSession.Field(form.ActiveEditor, "navigationBar");
            Descendants(bar).OfType<Button>().Single(b => b.Text == view).PerformClick();
            Application.DoEvents();
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var c in Descendants(child)) yield return c;
            }
        }

        /// <summary>Clicks a ribbon tool and returns what the command threw (null when it ran through).</summary>
        private Exception Run(string key)
        {
            var tool = EditorSession.Toolbars(form).Tools[key];
            try
            {
                EditorSession.Call(form, "HandleToolClick", EditorSession.Toolbars(form), new ToolClickEventArgs(tool, null));
                return null;
            }
            catch (TargetInvocationException ex)
            {
                return ex.InnerException;
            }
            finally
            {
                Application.DoEvents();
            }
        }

        /// <summary>Types a filter into the overview's filter row, as the user does.</summary>
        private void Filter(string column, string text)
        {
            var filterRow = (UltraGridRow)typeof(UltraGridBase).GetField("filterRow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Overview);
            filterRow.Cells[Column(column)].Value = text;
            Application.DoEvents();
        }

        private string[] ShownNames() =>
            Overview.Rows.GetAllNonGroupByRows().Where(r => !r.IsFilteredOut).Select(r => (string)r.Cells["Name"].Value).OrderBy(n => n).ToArray();

        [Fact]
        public void TheOverviewIsGroupedCollapsedExpandedAndMerged()
        {
            ShowView("List");
            Assert.True(form.ActiveEditor.IsListView);

            // Grouped by container, as the column header's "group by" does: Expand and Collapse
            // open and close every group.
            var band = Overview.DisplayLayout.Bands[0];
            typeof(UltraGridBase).GetMethod("ChangeSort", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Overview, new object[] { band, new List<UltraGridColumn> { Column("Container") }, Column("Container"), false, true });
            var groups = Overview.Rows.Cast<UltraGridGroupByRow>().ToList();
            Assert.Equal(2, groups.Count);
            Assert.Null(Run("mnu_OverviewExpand"));
            Assert.All(groups, g => Assert.True(g.Expanded));
            Assert.Null(Run("mnu_OverviewCollapse"));
            Assert.All(groups, g => Assert.False(g.Expanded));
            Assert.Null(Run("mnu_OverviewExpand"));

            // Sorted by client, each cell is drawn on its own; the merge toggle draws the equal
            // clients of A1, A2 and A3 as one cell, and back.
            Column("Client").SortIndicator = SortIndicator.Ascending;
            var toggle = (StateButtonTool)EditorSession.Toolbars(form).Tools["q3793687899"];
            var separate = Snapshot();
            Assert.False(form.ActiveEditor.IsOverviewMergedCells);
            foreach (var merged in new[] { true, false })
            {
                toggle.Checked = merged;
                Assert.Null(Run("mnu_OverviewMergeCells"));
                Assert.Equal(merged, form.ActiveEditor.IsOverviewMergedCells);
                Assert.Equal(!merged, Snapshot().SequenceEqual(separate));
            }
        }

        private byte[] Snapshot()
        {
            Overview.Refresh();
            using (var bitmap = new Bitmap(Overview.Width, Overview.Height))
            using (var stream = new MemoryStream())
            {
                Overview.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        [Fact]
        public void TheOverviewFilterShowsOnTheRibbonAndIsCleared()
        {
            ShowView("List");
            var button = EditorSession.Toolbars(form).Tools["u3866604640"];

            Filter("Name", "A");
            Assert.Equal(new[] { "A1", "A2", "A3" }, ShownNames());
            Assert.True(form.ActiveEditor.IsOverviewFilterActive);
            Assert.Equal(Color.FromArgb(100, Color.Red), button.SharedProps.AppearancesLarge.Appearance.BackColor);

            Assert.Null(Run("mnu_OverviewClearFilter"));
            Assert.Equal(new[] { "A1", "A2", "A3", "Boiler room", "Box" }, ShownNames());
            Assert.False(form.ActiveEditor.IsOverviewFilterActive);
            Assert.Equal(Color.Transparent, button.SharedProps.AppearancesSmall.Appearance.BackColor);
        }

        [Fact]
        public void TheOverviewIsPrintedAsTheGridShowsIt()
        {
            ShowView("List");
            var inked = new List<long>();
            foreach (var filter in new[] { "", "A" })
            {
                Filter("Name", filter);
                using (var preview = new PreviewWatcher(landscape: true))
                {
                    Assert.Null(Run("mnu_OverviewPrint"));
                    var document = Assert.IsType<UltraGridPrintDocument>(preview.Document);
                    Assert.Same(Overview, document.Grid);
                    Assert.Empty(preview.Others);
                    inked.Add(Assert.Single(preview.Pages));
                }
            }
            // The filtered grid prints fewer rows.
            Assert.True(inked[1] < inked[0]);
        }

        /// <summary>
        /// The export's save dialog is given the file filter the code holds, a hidden string that is
        /// no valid filter: the command stops there, before the dialog and the exporter.
        /// </summary>
        [Fact]
        public void TheOverviewExportStopsAtItsHiddenFileFilter()
        {
            ShowView("List");
            var xlsx = Path.Combine(folder, "overview.xlsx");
            using (var watcher = new DialogWatcher { SaveAs = xlsx })
            {
                var export = Run("mnu_OverviewExport");
                Assert.IsType<ArgumentException>(export);
                Assert.Equal("set_Filter", new StackTrace(export).GetFrame(0).GetMethod().Name);
                Assert.Empty(watcher.Seen);
            }
            Assert.False(File.Exists(xlsx));
        }

        [Fact]
        public void TheDiagramIsPreviewedAndPrinted()
        {
            using (var preview = new PreviewWatcher(landscape: false))
            {
                Assert.Null(Run("mnu_ConfigurationPrintPreview"));
                Assert.NotNull(preview.Document);
                Assert.Empty(preview.Others);
                Assert.True(Assert.Single(preview.Pages) > 0);
                Assert.Equal(0, preview.OutsideMargins);
            }

            // Print sends the same document to the printer; this machine has none, and Mono's
            // PrintDocument.Print refuses before the first page.
            var print = Run("mnu_Print");
            Assert.IsType<InvalidPrinterException>(print);
            Assert.Contains(new StackTrace(print).GetFrames(), f => f.GetMethod()?.Name == "Print" && f.GetMethod().DeclaringType == typeof(DiagramView));
        }

        /// <summary>
        /// The notes box is WPF's RichTextBox in an ElementHost. Mono has neither, so the editor is
        /// made without it and each notes command ends where it calls its RichtextBox method.
        /// </summary>
        [Fact]
        public void NotesCommandsReachTheRichtextBox()
        {
            ShowView("Notes");
            Assert.True(form.ActiveEditor.IsNotesView);
            var load = Assert.ThrowsAny<TypeLoadException>(() => typeof(DesignBlockNode).Assembly.GetType("NORREFEN.SelraTor.Design.RichtextBox", true));
            Assert.Contains("WindowsFormsIntegration", load.Message);
            Assert.Null(EditorSession.Field(form.ActiveEditor, "NotesBox"));

            var handler = typeof(FrmStructureEditor).GetMethod("HandleToolClick", BindingFlags.Instance | BindingFlags.NonPublic);
            var il = handler.GetMethodBody().GetILAsByteArray();
            var commands = new Dictionary<string, string>
            {
                ["com_CutNote"] = "DoCut", ["com_CopyNote"] = "DoCopy", ["mnu_PasteNote"] = "DoPaste",
                ["mnu_Undo"] = "DoUndo", ["mnu_Redo"] = "DoRedo",
                ["mnu_Bold"] = "SetFontStyleBold", ["mnu_Italic"] = "SetFontStyleItalic", ["mnu_Underline"] = "SetFontStyleUnderline",
                ["mnu_Bullets"] = "DoBullets", ["mnu_Numbering"] = "DoNumbering",
                ["mnu_IndentIncrease"] = "DoIndentIncrease", ["mnu_IndentDecrease"] = "DoIndentDecrease",
                ["mnu_TextColor"] = "SetTextForeColor", ["mnu_TextBackColor"] = "SetTextBackColor",
            };
            foreach (var command in commands)
            {
                // The command stops at the call of the box's method (the instruction the
                // exception points at).
                var stop = Run(command.Key);
                Assert.IsType<NullReferenceException>(stop);
                var frame = new StackTrace(stop).GetFrame(0);
                Assert.Equal(handler.Name, frame.GetMethod().Name);
                var called = handler.Module.ResolveMethod(BitConverter.ToInt32(il, frame.GetILOffset() + 1));
                Assert.Equal("RichtextBox." + command.Value, called.DeclaringType.Name + "." + called.Name);
            }

            // The alignments pass WPF's TextAlignment, which Mono cannot load.
            foreach (var key in new[] { "mnu_AlignLeft", "mnu_AlignCenter", "mnu_AlignRight", "mnu_AlignJustify" })
            {
                var stop = Run(key);
                Assert.IsType<FileNotFoundException>(stop);
                Assert.Contains("PresentationCore", stop.Message);
            }
        }

        /// <summary>
        /// Answers the print preview dialog: it prints the dialog's document page by page onto
        /// bitmaps, as a preview print controller does (Mono's PrintDocument.Print needs an
        /// installed printer), counts the ink on each page, and closes the dialog and the message
        /// Mono's preview shows when it finds no printer.
        /// </summary>
        private sealed class PreviewWatcher : IDisposable
        {
            private readonly Timer timer = new Timer { Interval = 50 };
            private readonly bool landscape;

            public PrintDocument Document { get; private set; }

            /// <summary>The dark pixels of each page.</summary>
            public readonly List<long> Pages = new List<long>();

            /// <summary>Other dialogs that were closed (Mono's no-printer message aside) and printing errors.</summary>
            public readonly List<string> Others = new List<string>();

            /// <summary>The dark pixels printed outside the margins.</summary>
            public long OutsideMargins { get; private set; }

            /// <param name="landscape">The orientation the command sets (Mono's page settings tell it only with a printer).</param>
            public PreviewWatcher(bool landscape)
            {
                this.landscape = landscape;
                timer.Tick += OnTick;
                timer.Start();
            }

            private void OnTick(object sender, EventArgs e)
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (dialog is PrintPreviewDialog preview)
                {
                    if (Document == null)
                    {
                        Document = preview.Document;
                        try
                        {
                            Print(Document);
                        }
                        catch (Exception ex)
                        {
                            Others.Add(ex.ToString());
                        }
                    }
                    preview.Close();
                }
                else if (dialog != null)
                {
                    if (dialog.GetType().FullName != "System.Windows.Forms.MessageBox+MessageBoxForm")
                        Others.Add(dialog.GetType().Name + ": " + dialog.Text);
                    dialog.Close();
                }
            }

            private void Print(PrintDocument document)
            {
                void Raise(string name, EventArgs args) =>
                    typeof(PrintDocument).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(document, new object[] { args });

                var page = landscape ? new Rectangle(0, 0, 1169, 827) : new Rectangle(0, 0, 827, 1169);
                var margins = Rectangle.Inflate(page, -100, -100);
                Raise("OnBeginPrint", new PrintEventArgs());
                PrintPageEventArgs args;
                do
                {
                    using (var bitmap = new Bitmap(page.Width, page.Height))
                    {
                        using (var graphics = Graphics.FromImage(bitmap))
                        {
                            graphics.Clear(Color.White);
                            args = new PrintPageEventArgs(graphics, margins, page, document.DefaultPageSettings);
                            Raise("OnPrintPage", args);
                        }
                        var data = bitmap.LockBits(page, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                        var pixels = new int[page.Width * page.Height];
                        System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                        bitmap.UnlockBits(data);
                        long ink = 0;
                        for (var i = 0; i < pixels.Length; i++)
                        {
                            if (Color.FromArgb(pixels[i]).GetBrightness() > 0.9f) continue;
                            ink++;
                            if (!margins.Contains(i % page.Width, i / page.Width)) OutsideMargins++;
                        }
                        Pages.Add(ink);
                    }
                }
                while (args.HasMorePages && Pages.Count < 20);
                Raise("OnEndPrint", new PrintEventArgs());
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
