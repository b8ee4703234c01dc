using com.mivolix.pos.SetupPOS;
using com.mivolix.pos.SetupPOS.dynamic;
using Xunit;

[Collection("SetupPOS")]
public class T81DrawerDefinitionTests
{
    public T81DrawerDefinitionTests(SetupPOSFixture fixture) { }

    [Fact]
    public void AddWizard_FillsTheT81DrawerEntryAndFilesItUnderTheMaker()
    {
        Entry entry = new Entry();
        UIParent parent = new UIParent(entry);
        SetupPOSFixture.Load("AddEntry.xml", parent);
        parent.IDManager.GetObject("category").Select("CashDrawer");
        parent.IDManager.GetObject("model").Select("Standard(TM-T81_203)");

        Assert.Equal("Standard(TM-T81_203)", entry["ServiceObject.Name"]);
        Assert.Equal("TM-T81_203", entry["PhysicalDevice"]);
        Assert.Equal("TM-T81_203", entry["PhysicalPrinterName"]);
        Assert.Equal("mivolix/xml/TM-T81_203.xml", entry["ConfigurationFile"]);
        Assert.True(entry.IsSupportedDevice);

        // a model looked at and left takes its properties along
        parent.IDManager.GetObject("category").Select("PosPrinter");
        parent.IDManager.GetObject("model").Select("TM-P20");
        Assert.Equal("TM-P20", entry["PhysicalPrinterName"]);
        Assert.Null(entry["PinNumber"]);
        parent.Unload();
    }
}
