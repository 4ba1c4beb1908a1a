using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Examples.ModeOneHost;
using Xunit;

namespace NORREFEN.Tests.ModeOneHostExample
{
    public class ModeOneHostTests
    {
        /// <summary>
        /// The host loads the plug-in assemblies that stand beside it (the test's output folder holds every
        /// plug-in built with the suite). It hands no licence, so every plug-in found declines, and the host
        /// shows each with its name and the reason.
        /// </summary>
        [Fact]
        public void TheHostFindsThePluginsAndEachDeclinesWithoutALicence()
        {
            string folder = Path.GetDirectoryName(typeof(FrmModeOneHost).Assembly.Location);
            using (FrmModeOneHost host = new FrmModeOneHost(folder))
            {
                var plugins = host.LoadPlugins();

                Assert.Contains(plugins, p => p.AssemblyFile == "NORREFEN.SelraTor.WebPortal.dll" && p.Name == "Webportal");
                Assert.Contains(plugins, p => p.AssemblyFile == "NORREFEN.SelraTor.StructureEditorMain.dll" && p.TypeName == "NORREFEN.ModeOne.Data.Main");
                Assert.All(plugins, p => Assert.True(p.State == PluginState.Declined, p.AssemblyFile + ": " + p.Details));
                Assert.Equal(0, host.ExplorerBar.Groups.Count);

                ListView list = host.Controls.OfType<ListView>().Single();
                Assert.Equal(plugins.Count, list.Items.Count);
                foreach (ListViewItem row in list.Items)
                {
                    Assert.False(string.IsNullOrEmpty(row.SubItems[0].Text));
                    Assert.Equal("Declined", row.SubItems[2].Text);
                    Assert.Contains("no licence", row.SubItems[3].Text);
                }
            }
        }
    }
}
