/*
 * Checks that PropertyGridEx offers more properties as the user level rises. VisibleProperties
 * hosts a grid at one level, selects an object and counts the distinct property names across the
 * grid's tabs. The single test calls it once per level on the screen's TemperatureEx1 control and
 * requires the counts to climb strictly from Beginner to Developer.
 */
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms.PropertyGridInternal;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Examples.ScreenDesigner;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using Xunit;

namespace NORREFEN.Tests.ScreenDesigner
{
    public class DesignerTests
    {
        /// <summary>Properties the grid shows for the object at the user level (all tabs it offers).</summary>
        private static int VisibleProperties(ControlUserModes level, object selected)
        {
            using (var grid = new PropertyGridEx(level, true) { Dock = DockStyle.Fill })
            using (var form = Ui.Show(grid))
            {
                grid.SelectedObject = selected;
                // DoEvents runs the pending window messages before the tabs are queried. Distinct
                // counts a property once even when several tabs list it, so the result is a count
                // of names, not of tab entries.
                Application.DoEvents();
                // The standard Properties tab is left out: the grid asks for its removal, which
                // Mono's PropertyGrid does not carry out.
                return grid.PropertyTabs.Cast<PropertyTab>().Where(tab => !(tab is PropertiesTab))
                    .SelectMany(tab => tab.GetProperties(selected).Cast<PropertyDescriptor>().Select(p => p.Name))
                    .Distinct().Count();
            }
        }

        [Fact]
        public void PropertyGridExShowsMorePropertiesAtEachHigherUserLevel()
        {
            var screen = ScreenExample.BuildScreen();
            var temperature = screen.Controls["TemperatureEx1"];

            int beginner = VisibleProperties(ControlUserModes.Beginner, temperature);
            int intermediate = VisibleProperties(ControlUserModes.Intermediate, temperature);
            int expert = VisibleProperties(ControlUserModes.Expert, temperature);
            int developer = VisibleProperties(ControlUserModes.Developer, temperature);

            // Requiring more than zero at Beginner stops the chain from passing with an empty grid
            // at the lowest level. Each later assertion prints both counts when it fails.
            Assert.True(beginner > 0);
            Assert.True(beginner < intermediate, $"{beginner} < {intermediate}");
            Assert.True(intermediate < expert, $"{intermediate} < {expert}");
            Assert.True(expert < developer, $"{expert} < {developer}");
        }
    }
}
