using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using TabControl = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.TabControl;

namespace NORREFEN.Examples.ScreenDesigner
{
    /// <summary>
    /// Joins the library as a designer and a viewer would: a screen with controls, connection
    /// strings on the controls, values pushed through IControlInterface.SetValue, and the screen
    /// saved (NORREFENFormCtrls), loaded back and exported (XmlExport).
    /// </summary>
    public static class ScreenExample
    {
        /// <summary>Builds the screen "Demo" with an ActionButton, an OnOff, a TemperatureEx, a SensorBar, a MenuList and a TabControl.</summary>
        public static NORREFENForm BuildScreen()
        {
            var screen = new NORREFENForm { Name = "Demo", ScreenId = "Demo", ScreenCaption = "Demo screen", Size = new Size(1060, 420) };

            var actionButton = new ActionButton { Name = "ActionButton1", Location = new Point(12, 12) };
            var onOff = new OnOff { Name = "OnOff1", Location = new Point(12, 60) };
            var temperature = new TemperatureEx { Name = "TemperatureEx1", Location = new Point(130, 12) };
            var sensorBar = new SensorBar { Name = "SensorBar1", Location = new Point(330, 230) };
            var menuList = new MenuList { Name = "MenuList1", Dock = DockStyle.None, Location = new Point(330, 12), Size = new Size(280, 200) };
            menuList.Items.Add(new MenuListItem { Text = "Living room" });
            menuList.Items.Add(new MenuListItem { Text = "Kitchen" });
            var tabControl = new TabControl { Name = "TabControl1", Location = new Point(630, 12), Size = new Size(280, 200) };
            tabControl.TabPages.Add(new TabControlItem { Name = "TabLight", Caption = "Light" });
            tabControl.TabPages.Add(new TabControlItem { Name = "TabHeating", Caption = "Heating" });

            screen.Controls.AddRange(new Control[] { actionButton, onOff, temperature, sensorBar, menuList, tabControl });
            return screen;
        }

        /// <summary>The controls of the screen that take values.</summary>
        public static IEnumerable<IControlInterface> InterfaceControls(Control screen)
        {
            return screen.Controls.OfType<IControlInterface>();
        }

        /// <summary>
        /// Binds every connection of every control to "ControlName.Index" (id counting from 1), as a
        /// drop of a structure connector on the control does.
        /// </summary>
        public static void Connect(Control screen)
        {
            int id = 0;
            foreach (var control in InterfaceControls(screen))
            {
                var properties = control.GetConnectionProperties();
                for (int i = 0; i < properties.Count; i++)
                {
                    var property = properties[i];
                    object dataType = property.SupportedDataTypes.Count > 0 ? property.SupportedDataTypes[0] : (object)SelraTorDataType.Unknown;
                    control.SetConnectionParameters(property, new DragDropItem(((Control)control).Name + "." + i, ++id, dataType, property.IsInput));
                }
                control.ConnectionProperties = properties;
            }
        }

        /// <summary>Hands a value to the controls bound to the connection, as the viewer's data queue does.</summary>
        public static void SetValue(Control screen, string connectionString, object value)
        {
            var e = new SelraTorEventArgs(connectionString, value);
            foreach (var control in InterfaceControls(screen))
            {
                foreach (ConnectionProperty property in control.GetConnectionProperties())
                {
                    if (string.Equals(property.ConnectionString, connectionString, System.StringComparison.OrdinalIgnoreCase))
                    {
                        control.SetValue(screen, e);
                        break;
                    }
                }
            }
        }

        /// <summary>The values of the demo: light on, 21.5 degrees, sensor at 42 %.</summary>
        public static void SetDemoValues(Control screen)
        {
            SetValue(screen, "OnOff1.0", true);
            SetValue(screen, "TemperatureEx1.0", 21.5d);
            SetValue(screen, "SensorBar1.1", 42d);
        }

        /// <summary>Saves the screen and returns what was written.</summary>
        public static NORREFENFormCtrls Save(NORREFENForm screen, string fileName)
        {
            var controls = new NORREFENFormCtrls(NORREFENFormCtrls.CreateControlsList(screen, false));
            controls.Serialize(fileName);
            return controls;
        }

        public static NORREFENFormCtrls Load(string fileName)
        {
            return NORREFENFormCtrls.Deserialize(fileName);
        }

        public static XmlDocument Export(NORREFENForm screen)
        {
            return XmlExport.CreateXML(screen.ScreenId, screen.ScreenCaption, screen.ScreenImage, screen.IntendedDevices,
                screen.ShowInNavigation, XmlExport.CreateXMLControlsCollection(screen), screen.Size);
        }
    }
}
