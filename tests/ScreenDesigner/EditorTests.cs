/*
 * Runs the UITypeEditors of designer properties without a real property grid. EditorHost takes the
 * grid's part: it looks up the named property on an instance and hands itself to the editor as
 * both context and service provider. It records every drop-down control or dialog the editor opens
 * and lets a test callback act on it before the editor returns. The tests check each editor's
 * returned value and what it showed, and separately check that the tab page collection survives
 * the remove, clear and re-add sequence the collection editor uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NORREFEN.Examples.ScreenDesigner;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using Xunit;

namespace NORREFEN.Tests.ScreenDesigner
{
    /// <summary>The property grid's side of an edit: context of the property and the editor service.</summary>
    internal sealed class EditorHost : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
    {
        /// <summary>
        /// Optional callbacks run on the control passed to DropDownControl and on the form passed
        /// to ShowDialog. The drop-down callback's bool result is ignored.
        /// </summary>
        private readonly Func<Control, bool> dropDown;
        private readonly Func<Form, DialogResult> dialog;

        /// <summary>
        /// The property is found by name through TypeDescriptor. An unknown name gives a null
        /// PropertyDescriptor, and Edit then fails when it calls GetEditor.
        /// </summary>
        internal EditorHost(object instance, string property, Func<Control, bool> dropDown = null, Func<Form, DialogResult> dialog = null)
        {
            Instance = instance;
            PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
            this.dropDown = dropDown;
            this.dialog = dialog;
        }

        /// <summary>
        /// Every control or form the editor asked to show, in order. Tests use Single on it to
        /// check that exactly one was opened.
        /// </summary>
        public List<Control> Opened { get; } = new List<Control>();
        public bool Closed { get; private set; }

        public object Edit()
        {
            // The editor comes from the descriptor. The host is passed as both context and
            // provider, and the property's current value is the starting value, so the return is
            // whatever the editor makes of that value.
            var editor = (UITypeEditor)PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            return editor.EditValue(this, this, PropertyDescriptor.GetValue(Instance));
        }

        public IContainer Container => null;
        public object Instance { get; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public void OnComponentChanged() { }
        public bool OnComponentChanging() => true;
        /// <summary>
        /// Only IWindowsFormsEditorService is served, by the host itself; any other service type
        /// gets null.
        /// </summary>
        public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;

        public void DropDownControl(Control control)
        {
            Opened.Add(control);
            // The callback runs synchronously inside DropDownControl, so a test can act on the
            // list as a user would before the editor reads it back.
            dropDown?.Invoke(control);
        }

        /// <summary>
        /// Only records that the editor asked to close its drop-down, as it does after a list
        /// selection.
        /// </summary>
        public void CloseDropDown() => Closed = true;

        public DialogResult ShowDialog(Form dialogForm)
        {
            Opened.Add(dialogForm);
            // Without a dialog callback, every dialog is answered with Cancel.
            return dialog == null ? DialogResult.Cancel : dialog(dialogForm);
        }
    }

    public class EditorTests
    {
        [Fact]
        public void PropertyEditorsOpenOnTheirProperty()
        {
            var screen = ScreenExample.BuildScreen();
            // Desktop is set first so the flag editor has a known current value to show ticked and
            // to hand back.
            screen.IntendedDevices = Devices.Desktop;

            // FlagEnumEditor: a check list of the Devices flags, the current value ticked.
            var flags = new EditorHost(screen, nameof(NORREFENForm.IntendedDevices), control =>
            {
                var list = (CheckedListBox)control;
                Assert.Contains(list.Items.Cast<object>(), item => item.ToString().Contains("Desktop"));
                return true;
            });
            // The callback ticks nothing new, so the editor must return the value it started with,
            // Desktop.
            Assert.Equal(Devices.Desktop, flags.Edit());
            Assert.Single(flags.Opened);

            // DestinationScreenEditor: a list of the system screens; choosing one closes the list and is the new value.
            var actionButton = (ActionButton)screen.Controls["ActionButton1"];
            var destination = new EditorHost(actionButton, nameof(ActionButton.DestinationScreen), control =>
            {
                var list = (ListBox)control;
                Assert.True(list.Items.Count > 0);
                // Selecting index 0 is what the editor reacts to: it must close the list and
                // return the first SystemDestinationScreen name as a string.
                list.SelectedIndex = 0;
                return true;
            });
            object chosen = destination.Edit();
            Assert.True(destination.Closed);
            Assert.Equal(Enum.GetNames(typeof(SystemDestinationScreen))[0], chosen);

            // Track-bar editor: a track bar on the property's current value.
            var temperature = (TemperatureEx)screen.Controls["TemperatureEx1"];
            // 77 is a chosen start value. With no drop-down callback the track bar is left
            // untouched, so the editor must return 77 as a byte.
            temperature.ColorAlpha = 77;
            var alpha = new EditorHost(temperature, nameof(TemperatureEx.ColorAlpha));
            Assert.Equal((byte)77, alpha.Edit());
            Assert.IsType<NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor.TrackBarValue>(alpha.Opened.Single());

            // Collection editors: the collection form with the items of the property.
            var tabControl = (NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.TabControl)screen.Controls["TabControl1"];
            foreach (var host in new[]
            {
                new EditorHost(tabControl, nameof(NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.TabControl.TabPages), dialog: form => DialogResult.Cancel),
                new EditorHost(new MenuTile { Items = new MenuTileItemCollection { new MenuTileItem("Heating"), new MenuTileItem("Light") } }, nameof(MenuTile.Items), dialog: form => DialogResult.Cancel),
            })
            {
                var before = host.PropertyDescriptor.GetValue(host.Instance);
                host.Edit();
                var form = Assert.IsAssignableFrom<Form>(host.Opened.Single());
                // Items are summed over every ListBox anywhere in the dialog's control tree,
                // because the list may sit inside nested containers. Both collections are expected
                // to show two items.
                var listed = form.Controls.Cast<Control>().SelectMany(Descendants).OfType<ListBox>().Sum(list => list.Items.Count);
                Assert.Equal(2, listed);
                // The dialog was cancelled, so the property must still hold the same collection
                // instance, not a replacement.
                Assert.Same(before, host.PropertyDescriptor.GetValue(host.Instance));
            }
        }

        [Fact]
        public void TabPagesCanBeRemovedAndClearedAsTheCollectionEditorDoes()
        {
            using (var tabControl = new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.TabControl())
            {
                var first = new TabControlItem("First");
                var second = new TabControlItem("Second");
                tabControl.TabPages.Add(first);
                tabControl.TabPages.Add(second);

                // Removing the first page must leave exactly the second one.
                tabControl.TabPages.Remove(first);
                Assert.Same(second, tabControl.TabPages.Cast<TabControlItem>().Single());

                // The editor's OK clears the pages and adds them again.
                tabControl.TabPages.Clear();
                tabControl.TabPages.Add(first);
                tabControl.TabPages.Add(second);
                // After the pages are re-added, their order must match the order in which they
                // were added.
                Assert.Equal(new[] { first, second }, tabControl.TabPages.Cast<TabControlItem>());
            }
        }

        /// <summary>
        /// Walks the tree depth-first, yielding the control itself before each child's subtree. The
        /// recursion nests one iterator per level of depth.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control)
        {
            yield return control;
            foreach (Control child in control.Controls)
                foreach (var descendant in Descendants(child))
                    yield return descendant;
        }
    }
}
