/*
 * Tests the screen model built by ScreenExample: saving and loading, XML export, value binding,
 * and how several standard controls respond to input. The save and load tests compare the stored
 * control items by name, type and simple property values; the export tests check element names
 * under the root. The binding tests address a control entry with a connection string of the form
 * name dot entry number, passed to ScreenExample.SetValue, and then check the control's state or
 * drawing. The other tests each build one control, place a point on it or set a property, and
 * check the resulting value, event or image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Examples.ScreenDesigner;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using Xunit;

namespace NORREFEN.Tests.ScreenDesigner
{
    public class ScreenTests
    {
        [Fact]
        public void ScreenIsSavedLoadedBackEqualAndExportedToXml()
        {
            // A new folder under the temp path, with a GUID in its name, keeps runs apart. The
            // finally block deletes it together with its contents.
            string folder = Path.Combine(Path.GetTempPath(), "h012b-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var screen = ScreenExample.BuildScreen();
                ScreenExample.Connect(screen);
                string file = Path.Combine(folder, "Demo.usd");

                var saved = ScreenExample.Save(screen, file);
                var loaded = ScreenExample.Load(file);

                // Both lists are sorted by name, so the comparison does not depend on the order in
                // which items were stored or read.
                var savedItems = saved.Items.OrderBy(i => i.GetName()).ToList();
                var loadedItems = loaded.Items.OrderBy(i => i.GetName()).ToList();
                // The loaded file must hold nine items.
                Assert.Equal(9, loadedItems.Count);
                Assert.Equal(savedItems.Select(i => i.GetName()), loadedItems.Select(i => i.GetName()));
                Assert.Equal(savedItems.Select(i => i.AssemblyQualifiedName), loadedItems.Select(i => i.AssemblyQualifiedName));
                foreach (var pair in savedItems.Zip(loadedItems, (a, b) => new { a, b }))
                {
                    Assert.Equal(pair.a.PropertyList.Count, pair.b.PropertyList.Count);
                    // Only string and value-type properties are compared by value. Other values
                    // are checked only through the PropertyList counts above.
                    foreach (var key in pair.a.PropertyList.Keys)
                        if (pair.a.PropertyList[key] is string || pair.a.PropertyList[key] is ValueType)
                            Assert.Equal(pair.a.PropertyList[key], pair.b.PropertyList[key]);
                }

                // Export takes the live screen, not the loaded file. Its root must be Screen,
                // carrying the screen's ID Demo.
                var xml = ScreenExample.Export(screen);
                Assert.Equal("Screen", xml.DocumentElement.Name);
                Assert.Equal("Demo", xml.DocumentElement.GetAttribute("ScreenID"));
                var elements = xml.DocumentElement["Elements"].ChildNodes.Cast<System.Xml.XmlNode>().Select(n => n.Name).ToList();
                Assert.Contains("ActionButton", elements);
                Assert.Contains("TemperatureEx", elements);
                Assert.Contains("TabControlItem", elements);
                // The ?. makes a missing APPEARANCE element end in a failed NotNull rather than a
                // NullReferenceException.
                Assert.NotNull(xml.DocumentElement["APPEARANCE"]?["TemperatureEx"]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheExportListsTheSubControlsOfACompositeOnlyInsideIt()
        {
            var screen = ScreenExample.BuildScreen();
            // A RaffstoreEx is added to the example screen. Its element must appear among the
            // direct children of Elements, and no Slider may appear there.
            screen.Controls.Add(new RaffstoreEx { Name = "RaffstoreEx1", Location = new Point(12, 240) });

            var elements = ScreenExample.Export(screen).DocumentElement["Elements"].ChildNodes.Cast<System.Xml.XmlNode>().Select(n => n.Name).ToList();

            Assert.Contains("RaffstoreEx", elements);
            Assert.DoesNotContain("Slider", elements);
        }

        [Fact]
        public void HeadlinesWithAGradientLineAreDrawn()
        {
            // Each of the two gradient styles must yield a non-null WebImage.
            foreach (var style in new[] { LineStyle.GradientLeft, LineStyle.GradientRight })
                using (var headline = new Headline { Caption = "Heating", LineStyle = style, Width = 300 })
                    Assert.NotNull(headline.WebImage);
        }

        [Fact]
        public void AnUncompressedScreenFileLoadsToo()
        {
            string file = Path.GetTempFileName();
            try
            {
                var screen = ScreenExample.BuildScreen();
                // The controls list is written with a plain BinaryFormatter straight to the file,
                // so Deserialize meets an uncompressed stream and must still read it.
                var saved = new NORREFENFormCtrls(NORREFENFormCtrls.CreateControlsList(screen, false));
                using (var stream = File.Create(file))
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, saved);

                var loaded = NORREFENFormCtrls.Deserialize(file);

                // Names are compared after sorting, since the order may differ.
                Assert.Equal(saved.Items.Select(i => i.GetName()).OrderBy(n => n), loaded.Items.Select(i => i.GetName()).OrderBy(n => n));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ALayerKeepsItsSkinColourSettingThroughSaveAndLoad()
        {
            string file = Path.GetTempFileName();
            try
            {
                var screen = ScreenExample.BuildScreen();
                var multiView = new MultiView { Name = "MultiView1" };
                // The loaded layer's two skin-colour flags must both come back false.
                multiView.Items.Add(new Layer(0, null, null, false));
                screen.Controls.Add(multiView);

                ScreenExample.Save(screen, file);
                // Single also checks that exactly one loaded item is named MultiView1.
                var loaded = ScreenExample.Load(file).Items.Single(i => i.GetName() == "MultiView1");

                // The layers come back in the item's Items property as a LayerCollection that must
                // hold exactly one layer.
                var layer = ((LayerCollection)loaded.PropertyList["Items"]).Single();
                Assert.False(layer.UseActiveSkinColor);
                Assert.False(layer.UseInactiveSkinColor);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SetValueChangesWhatTheControlShows()
        {
            var screen = ScreenExample.BuildScreen();
            // A StateButton is added beside the example controls, before Connect, so its binding
            // can be driven too.
            var stateButton = new StateButton { Name = "StateButton1", Location = new Point(12, 300) };
            screen.Controls.Add(stateButton);
            ScreenExample.Connect(screen);
            using (var form = Ui.Show(screen))
            {
                // OnOff and StateButton show their state as one of two images (blank art here), so their
                // state is read; TemperatureEx and SensorBar draw the value, so their picture is compared.
                var onOff = (OnOff)screen.Controls["OnOff1"];
                var drawn = new Control[] { screen.Controls["TemperatureEx1"], screen.Controls["SensorBar1"] };
                // The results of Ui.Render for both drawn controls are taken before any value is
                // set.
                var before = drawn.Select(Ui.Render).ToList();
                Assert.False(onOff.Value);
                Assert.False(stateButton.Value);

                ScreenExample.SetDemoValues(screen);
                // Entry 0 of StateButton1 carries its state, so sending true must switch it on.
                ScreenExample.SetValue(screen, "StateButton1.0", true);

                Assert.True(onOff.Value);
                Assert.True(stateButton.Value);
                // The failure message names the control for which the assertion fails.
                for (int i = 0; i < drawn.Length; i++)
                    Assert.False(Ui.Same(before[i], Ui.Render(drawn[i])), drawn[i].Name + " shows no change");
            }
        }

        [Fact]
        public void SetValueDrivesOnlyTheEntryItIsBoundTo()
        {
            var screen = ScreenExample.BuildScreen();
            var panel = new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Panel { Name = "Panel1", Location = new Point(700, 300) };
            screen.Controls.Add(panel);
            ScreenExample.Connect(screen);
            using (var form = Ui.Show(screen))
            {
                // A caption leaves the on/off state as it is.
                var onOff = (OnOff)screen.Controls["OnOff1"];
                // A caption string sent to entry 1 must not be taken as a state, so Value stays
                // false.
                ScreenExample.SetValue(screen, "OnOff1.1", "Kitchen");
                Assert.False(onOff.Value);
                ScreenExample.SetValue(screen, "OnOff1.0", true);
                // After the state is set through entry 0, a new caption must leave it true.
                ScreenExample.SetValue(screen, "OnOff1.1", "Living room");
                Assert.True(onOff.Value);

                // The panel's entry 0 is Visible and entry 1 is Enabled.
                ScreenExample.SetValue(screen, "Panel1.1", false);
                Assert.False(panel.Enabled);
                Assert.True(panel.Visible);
                ScreenExample.SetValue(screen, "Panel1.0", false);
                Assert.False(panel.Visible);
            }
        }

        [Fact]
        public void AScrollableSizeSetWithAutoScrollOffIsKept()
        {
            var control = new NORREFEN.SelraTor.ScreenDesigner.Controls.ScrollableControl { Size = new Size(200, 150), AutoScroll = true };
            using (var form = Ui.Show(control))
            {
                // AutoScroll is switched off before the size is set, and the size set by hand must
                // then stay exactly as given.
                control.AutoScroll = false;
                control.ScrollableSize = new Size(200, 600);

                Assert.Equal(new Size(200, 600), control.ScrollableSize);
                // 600 exceeds the control's 150-pixel height, so the vertical bar must show.
                Assert.True(control.VerticalScrollBar.Visible);

                // Growing the size while the bar is already needed lets the end be reached.
                control.ScrollableSize = new Size(200, 900);
                // Asking for position 900 is expected to stop at 750, which is the 900-pixel size
                // less the 150-pixel height. This shows the end is reachable after the size grows.
                control.ScrollPosition = new Point(0, 900);
                Assert.Equal(750, control.ScrollPosition.Y);
            }
        }

        [Fact]
        public void AGrayImageKeepsItsMiddleTones()
        {
            using (var image = new Bitmap(1, 1))
            {
                // A mid gray of 100 must stay within 10 of 100 in the red channel, so the
                // conversion pushes it neither toward black nor toward white.
                image.SetPixel(0, 0, Color.FromArgb(100, 100, 100));
                using (var gray = (Bitmap)image.GetImageGray())
                    Assert.InRange(gray.GetPixel(0, 0).R, 90, 110);
            }
        }

        [Fact]
        public void ASoundFileHeldOpenElsewhereStillLoads()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Four known bytes are written so the read-back can be compared exactly.
                File.WriteAllBytes(file, new byte[] { 82, 73, 70, 70 });
                // Another stream holds the file open for reading and writing, with ReadWrite
                // sharing, while GetByteArray reads it. The same four bytes must come back.
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    Assert.Equal(new byte[] { 82, 73, 70, 70 }, Sound.GetByteArray(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void APageClickOnTheScrollBarRaisesValueChanged()
        {
            var bar = new NORREFEN.SelraTor.ScreenDesigner.Controls.ScrollBar { Size = new Size(200, 14) };
            int changed = 0;
            bar.ValueChanged += (s, e) => changed++;
            using (var form = Ui.Show(bar))
            {
                // The point is x 150, y 7 on a 200 by 14 bar whose value is 0. The test expects
                // the value to move to 10 and ValueChanged to fire exactly once.
                Ui.Click(bar, new Point(150, 7));

                Assert.Equal(10, bar.Value);
                Assert.Equal(1, changed);
            }
        }

        [Fact]
        public void ClickRaisesControlValueChangedWithTheNewValue()
        {
            var screen = ScreenExample.BuildScreen();
            ScreenExample.Connect(screen);
            using (var form = Ui.Show(screen))
            {
                var sent = new List<SelraTorEventArgs>();
                var actionButton = (ActionButton)screen.Controls["ActionButton1"];
                var onOff = (OnOff)screen.Controls["OnOff1"];
                // Both handlers add to one list, so the events of either control are collected
                // together.
                actionButton.ControlValueChanged += (s, e) => sent.Add(e);
                onOff.ControlValueChanged += (s, e) => sent.Add(e);

                Ui.Click(actionButton, new Point(actionButton.Width / 2, actionButton.Height / 2));
                // The action button must send both a true and a false value under its own
                // connection string.
                Assert.Contains(sent, e => e.ConnectionString.StartsWith("ActionButton1.") && Equals(e.Value, true));
                Assert.Contains(sent, e => e.ConnectionString.StartsWith("ActionButton1.") && Equals(e.Value, false));

                // Clearing the list keeps the action button's events out of the on/off check.
                sent.Clear();
                Ui.Click(onOff, new Point(onOff.Width / 2, onOff.Height / 2));
                Assert.Contains(sent, e => e.ConnectionString.StartsWith("OnOff1.") && Equals(e.Value, true));
            }
        }

        [Fact]
        public void DateSelectorTakesTheTwentyNinthOfFebruaryInAnyYear()
        {
            var calendar = new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.MonthCalendar { Size = new Size(280, 320), SelectedDateTime = new DateTime(2025, 2, 1) };
            // The start date is the first of February in a year without a 29 February, yet the
            // selection must become February 29. Worked: rows are (320 - 76) / 6, about 40.7
            // pixels high, so the fifth row spans about y 239 to 280, and y 259 falls inside it.
            using (var form = Ui.Show(calendar))
            {
                // Day 1 sits in the first column, so day 29 is the first cell of the fifth row
                // (header 76 pixels, rows (320 - 76) / 6 high).
                Ui.Click(calendar, new Point(20, 259));

                Assert.Equal(2, calendar.SelectedDateTime.Month);
                Assert.Equal(29, calendar.SelectedDateTime.Day);
            }
        }

        [Fact]
        public void ExpanderTogglesWhenItsButtonIsClicked()
        {
            var expander = new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Expander { Size = new Size(300, 200) };
            using (var form = Ui.Show(expander))
            {
                // ToggleButtonRectangle is read only after the expander has gone through Ui.Render
                // once.
                Ui.Render(expander).Dispose();
                var button = expander.ToggleButtonRectangle;
                Ui.Click(expander, new Point(button.X + button.Width / 2, button.Y + button.Height / 2));

                // One toggle must leave Expanded false.
                Assert.False(expander.Expanded);
            }
        }

        [Fact]
        public void OverviewChartDrawsASplineWithOneHistorySample()
        {
            var chart = new OverviewChart { Size = new Size(400, 240) };
            var series = new OverviewChartSeries("Outside", Color.Red);
            chart.Series.Add(series);
            // The series holds one history sample, the edge case for drawing a spline.
            // Record.Exception returns null when the call throws nothing.
            series.SetValues(5, 1, double.NaN);

            // The paint draws the single sample's series without throwing.
            Assert.Null(Record.Exception(() => Ui.Render(chart).Dispose()));
        }
    }
}
