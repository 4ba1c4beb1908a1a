/*
 * Shows a designer screen beside an Expert-level property grid and drives it from three buttons.
 * The constructor builds the screen through ScreenExample and routes clicks on its top-level
 * controls to the grid. It binds the screen's connections last. SetValues, SaveAndLoad and
 * ExportXml then all act on that one screen instance and report through Log, which writes both to
 * the text box and to the console.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Controls;

namespace NORREFEN.Examples.ScreenDesigner
{
    /// <summary>The screen beside a PropertyGridEx (Expert level); a click on a control shows its properties.</summary>
    public class FrmScreenDesigner : Form
    {
        private readonly NORREFENForm screen;
        private readonly PropertyGridEx propertyGrid;
        private readonly TextBox log;

        public FrmScreenDesigner()
        {
            Text = "Screen designer example";
            Size = new Size(1420, 640);

            screen = ScreenExample.BuildScreen();
            screen.Dock = DockStyle.Fill;

            propertyGrid = new PropertyGridEx(ControlUserModes.Expert, false) { Dock = DockStyle.Right, Width = 340 };
            propertyGrid.SelectedObject = screen;
            // Only the direct children of the screen are wired, so a click on a control nested
            // inside one of them, such as a tab page, leaves the selection unchanged.
            foreach (Control control in screen.Controls)
                control.Click += (sender, e) => propertyGrid.SelectedObject = sender;

            log = new TextBox { Dock = DockStyle.Bottom, Height = 110, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            buttons.Controls.Add(MakeButton("Set values", (s, e) => SetValues()));
            buttons.Controls.Add(MakeButton("Save / load", (s, e) => SaveAndLoad()));
            buttons.Controls.Add(MakeButton("Export XML", (s, e) => ExportXml()));

            // Windows Forms docks from the last-added control back. The button strip therefore
            // takes the full top width, then the log the bottom and the grid the right, and the
            // screen fills what is left.
            Controls.Add(screen);
            Controls.Add(propertyGrid);
            Controls.Add(log);
            Controls.Add(buttons);

            // Connect names each connection "ControlName.Index", counting from 0, which is the
            // form of the strings SetValues pushes, for example "OnOff1.0". Run it before any
            // values are set.
            ScreenExample.Connect(screen);
        }

        public NORREFENForm Screen => screen;

        private static Button MakeButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        public void Log(string line)
        {
            log.AppendText(line + Environment.NewLine);
            // The console copy is what the --run mode of Program leaves behind once the window
            // closes.
            Console.WriteLine(line);
        }

        public void SetValues()
        {
            ScreenExample.SetDemoValues(screen);
            Log("Values set: OnOff1.0 = true, TemperatureEx1.0 = 21.5, SensorBar1.1 = 42");
        }

        public void SaveAndLoad()
        {
            // The same file in the temp folder is overwritten on every call.
            string file = Path.Combine(Path.GetTempPath(), "Demo.usd");
            ScreenExample.Save(screen, file);
            var loaded = ScreenExample.Load(file);
            int count = 0;
            foreach (var item in loaded.Items)
                count++;
            Log("Saved " + file + " and loaded back " + count + " controls.");
        }

        public void ExportXml()
        {
            string file = Path.Combine(Path.GetTempPath(), "Demo.xml");
            var document = ScreenExample.Export(screen);
            document.Save(file);
            // If the root or its Elements node is missing, the null count concatenates as an empty
            // string, giving a message such as "with  elements".
            Log("Exported " + file + ": " + document.DocumentElement?.Name + " with "
                + document.DocumentElement?["Elements"]?.ChildNodes.Count + " elements and " + (document.DocumentElement?["APPEARANCE"] != null ? "the APPEARANCE section." : "no APPEARANCE section."));
        }
    }
}
