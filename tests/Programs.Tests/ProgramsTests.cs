using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.PointOfService;
using Shared.Tests;
using Xunit;

// The maker name CheckHealthTest looks for, so that the service object below is listed.
[assembly: PosAssembly("IXVOMEX MIVOLIX")]

namespace Programs.Tests
{
    /// <summary>A service object for the discovery test: found by PosExplorer, never created.</summary>
    [ServiceObject(DeviceType.PosPrinter, "TestPrinter", "Printer of the tests", 1, 14)]
    public class TestPrinterService
    {
    }

    /// <summary>
    /// Points the POS for .NET registry values (both views, as install.sh writes them) at a new
    /// temporary folder, holding the configuration file and the service object assemblies, and
    /// puts the old values back on Dispose.
    /// </summary>
    sealed class PosSetup : IDisposable
    {
        private readonly PosRegistry m_registry;

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pos-" + Guid.NewGuid().ToString("N"));

        public PosSetup(string configuration)
        {
            Directory.CreateDirectory(Folder);
            string file = Path.Combine(Folder, "Configuration.xml");
            if (configuration != null)
            {
                File.WriteAllText(file, configuration);
            }
            m_registry = new PosRegistry("Tests", Folder, file);
        }

        public void Dispose()
        {
            m_registry.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    public class ProgramsTests
    {
        private static TreeView DeviceTree(Form form)
        {
            return form.Controls.OfType<TreeView>().Single();
        }

        [Fact]
        public void CheckHealthTestShowsAnEmptyTreeWithoutServiceObjects()
        {
            using (new PosSetup(null))
            using (var form = new CheckHealthTest.MainForm())
            {
                Assert.Empty(DeviceTree(form).Nodes);
            }
        }

        [Fact]
        public void CheckHealthTestListsAConfiguredServiceObjectUnderItsType()
        {
            using (var pos = new PosSetup(
                "<PointOfServiceConfig Version=\"1.0\">\n" +
                "\t<ServiceObject Type=\"PosPrinter\" Name=\"TestPrinter\">\n" +
                "\t\t<Device HardwarePath=\"\" Enabled=\"yes\">\n" +
                "\t\t\t<LogicalName Name=\"Receipt1\" />\n" +
                "\t\t</Device>\n" +
                "\t</ServiceObject>\n" +
                "</PointOfServiceConfig>\n"))
            {
                File.Copy(typeof(TestPrinterService).Assembly.Location, Path.Combine(pos.Folder, "TestServiceObjects.dll"));
                using (var form = new CheckHealthTest.MainForm())
                {
                    TreeNode type = Assert.Single(DeviceTree(form).Nodes.Cast<TreeNode>());
                    Assert.Equal(DeviceType.PosPrinter, type.Text);
                    Assert.Equal("Receipt1", Assert.Single(type.Nodes.Cast<TreeNode>()).Text);
                }
            }
        }

        [Fact]
        public void ImprimirFailsAndSaysSoForAPrinterThatIsNotConfigured()
        {
            using (new PosSetup(null))
            {
                var printer = new VelleLio.Printer.Mivolix();
                Assert.False(printer.Imprimir("NoSuchPrinter", "<Documento><Linea>Ticket</Linea></Documento>"));
                Assert.Equal("No se encontro la impresora", printer.Mensaje);
            }
        }
    }
}
