using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS;
using com.mivolix.pos.SetupPOS.dynamic;
using com.mivolix.pos.SetupPOS.dynamic.events;
using com.mivolix.pos.SetupPOS.dynamic.ui;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using Microsoft.Win32;
using Xunit;

// SetupPOS runs from its folder out/SetupPOS, with the POS configuration file named in the
// registry; the tests do the same on a configuration file of their own and restore the registry.
public sealed class SetupPOSFixture : IDisposable
{
    static readonly string[] Keys = { @"SOFTWARE\POSfor.NET", @"SOFTWARE\Wow6432Node\POSfor.NET" };
    readonly Dictionary<string, object> saved = new Dictionary<string, object>();
    readonly string oldDirectory = Directory.GetCurrentDirectory();
    readonly byte[] oldSettings;
    public readonly string ConfigPath = Path.Combine(Path.GetTempPath(), "SetupPOS.Tests.Configuration.xml");

    public SetupPOSFixture()
    {
        string folder = Path.Combine(Path.GetDirectoryName(typeof(SetupPOSFixture).Assembly.Location), "..", "SetupPOS");
        Directory.SetCurrentDirectory(folder);
        oldSettings = File.ReadAllBytes("SetupPOS.properties");
        File.WriteAllText(ConfigPath, "<?xml version=\"1.0\"?>\n<PointOfServiceConfig Version=\"1.0\">\n</PointOfServiceConfig>\n");
        foreach (string key in Keys)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                saved[key] = k.GetValue("Configuration");
                k.SetValue("Configuration", ConfigPath);
            }
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key + @"\ControlAssemblies"))
            {
                saved[key + "|ca"] = k.GetValue(TraceValueName);
            }
        }
    }

    // the ControlAssemblies value name the code holds (util/Constants.cs)
    public static string TraceValueName
    {
        get
        {
            return (string)typeof(EntryManager).Assembly.GetType("com.mivolix.pos.SetupPOS.util.Constants")
                .GetField("REGISTRY_VALUE", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }
    }

    public void Dispose()
    {
        foreach (string key in Keys)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                if (saved[key] != null) k.SetValue("Configuration", saved[key]); else k.DeleteValue("Configuration", false);
            }
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key + @"\ControlAssemblies"))
            {
                if (saved[key + "|ca"] != null) k.SetValue(TraceValueName, saved[key + "|ca"]); else k.DeleteValue(TraceValueName, false);
            }
        }
        File.Delete(ConfigPath);
        File.WriteAllBytes("SetupPOS.properties", oldSettings);
        Directory.SetCurrentDirectory(oldDirectory);
    }

    // SetupPOS's main window, its components created once as SetupPOS.Main does
    static bool created;
    internal static MainFrame Frame
    {
        get
        {
            if (!created) MainFrame.Instance.CreateComponents();
            created = true;
            return MainFrame.Instance;
        }
    }

    internal static Entry Printer(string name)
    {
        Entry entry = new Entry();
        entry["ServiceObject.Type"] = "PosPrinter";
        entry["ServiceObject.Name"] = "TM-m30II_MltFont";
        entry["LogicalName.Name"] = name;
        entry["Device.HardwarePath"] = "TM-m30II_MltFont";
        entry["PhysicalDevice"] = "TM-m30II_MltFont";
        entry["PortName"] = "a&b\"c";
        return entry;
    }

    // A device definition of the resource assembly, read into parent; the pages that it and its
    // actions load are shown in panels as the Add dialog shows them.
    internal static void Load(string definition, UIParent parent)
    {
        UIParent.PageEvent += (sender, args) =>
        {
            if (args.UIParent != parent || args.Type != PageEventArgs.EVENT_PAGE_LOAD) return;
            UIPage page = (UIPage)parent.Children[args.Index];
            page.Show(new Panel());
            page.Initialize();
        };
        AssemblyHelper helper = new AssemblyHelper("Mivolix.opos.tm.setup.xml.dll");
        DynamicUIParser.Parse(helper.GetEntryInputStream("SetupXML.SetupXML." + definition), parent);
        parent.FirePageEvent(PageEventArgs.EVENT_PAGE_LOAD, 0);
    }
}

[CollectionDefinition("SetupPOS")]
public class SetupPOSCollection : ICollectionFixture<SetupPOSFixture> { }

[Collection("SetupPOS")]
public class ConfigurationFileTests
{
    readonly SetupPOSFixture fixture;
    public ConfigurationFileTests(SetupPOSFixture fixture) { this.fixture = fixture; }

    [Fact]
    public void SaveRestoreExportImport_KeepTheDevice()
    {
        EntryManager manager = EntryManager.Instance;
        Entry entry = SetupPOSFixture.Printer("RoundTrip");
        manager.AddEntry(entry);
        manager.Update();
        string xml = File.ReadAllText(fixture.ConfigPath);
        Assert.Contains("<ServiceObject Type=\"PosPrinter\" Name=\"TM-m30II_MltFont\">", xml);
        Assert.Contains("<LogicalName Name=\"RoundTrip\" />", xml);
        Assert.Contains("<Property Name=\"PortName\" Value=\"a&amp;b&quot;c\" />", xml);

        // restore drops what was not saved and reads back what was
        manager.DeleteEntry(entry);
        manager.Restore();
        Entry restored = manager.GetEntry("RoundTrip");
        Assert.Equal("a&b\"c", restored["PortName"]);
        Assert.Equal("TM-m30II_MltFont", restored["Device.HardwarePath"]);

        string exported = Path.GetTempFileName();
        try
        {
            manager.Export(exported);
            Assert.Single(manager.Peek(exported));   // the name is taken
            manager.DeleteEntry(restored);
            Assert.Empty(manager.Peek(exported));
            manager.Import(exported);
            Assert.Equal("PosPrinter", manager.GetEntry("RoundTrip")["ServiceObject.Type"]);
            Assert.Single(manager.Import(exported));   // a taken name is not imported twice
        }
        finally
        {
            File.Delete(exported);
            manager.DeleteEntry("RoundTrip");
            manager.Update();
        }
    }
    // File › Save on the seed, as install.sh puts it in place: SetupPOS lists every device under the maker, and the
    // file it writes names the same service objects and logical names, which PosExplorer looks the devices up by.
    [Fact]
    public void Seed_LoadsWholeAndSavesTheSameServiceObjectsAndLogicalNames()
    {
        string seed = Path.Combine(Path.GetDirectoryName(typeof(SetupPOSFixture).Assembly.Location), "..", "..", "mivolix", "Configuration.xml");
        string empty = File.ReadAllText(fixture.ConfigPath), ports = Path.GetFullPath("PCSConfig.ports");
        bool hadPorts = File.Exists(ports);
        List<string> devices = Devices(seed);
        MainFrame frame = SetupPOSFixture.Frame;
        File.Copy(seed, fixture.ConfigPath, true);
        EntryManager manager = EntryManager.Instance;
        try
        {
            manager.Restore();
            Assert.Equal(devices.Count, manager.GetEntries().Length);
            Assert.All(manager.GetEntries(), e => Assert.True(e.IsSupportedDevice, e["ServiceObject.Name"] + " filed under Other"));
            Assert.EndsWith("Other.xml", new Entry { [EntryManager.PROP_SERVICEOBJECT_NAME] = "SomeOtherMaker" }.ResourceName);

            typeof(MainFrame).GetMethod("Save", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frame, null);
            Assert.Equal(devices, Devices(fixture.ConfigPath));
            manager.Restore();
            Assert.Equal(devices.Count, manager.GetEntries().Length);
        }
        finally
        {
            File.WriteAllText(fixture.ConfigPath, empty);
            manager.Restore();
            if (!hadPorts) File.Delete(ports);
        }
    }

    // Devices of two types may share a logical name; selecting one in the tree (under its type's branch) shows that
    // device, not the first other device of the same type.
    [Fact]
    public void SharedLogicalName_SelectsTheDeviceUnderTheSelectedBranch()
    {
        EntryManager manager = EntryManager.Instance;
        Entry other = SetupPOSFixture.Printer("Other");
        Entry printer = SetupPOSFixture.Printer("Shared");
        printer["Device.HardwarePath"] = "TM-m30II_MltFont(2)";
        Entry drawer = SetupPOSFixture.Printer("Shared");
        drawer["ServiceObject.Type"] = "CashDrawer";
        Entry[] entries = { other, printer, drawer };
        foreach (Entry entry in entries) manager.AddEntry(entry);
        try
        {
            // as MainFrame.Display does for the selected leaf
            manager.device_check = "PosPrinter";
            manager.device_Duplicate = manager.Check_DuplicateEntry("Shared");
            Assert.Same(printer, manager.GetEntry("Shared"));
        }
        finally
        {
            manager.device_Duplicate = false;
            foreach (Entry entry in entries) manager.DeleteEntry(entry);
        }
    }

    // "type service-object logical-name" of every device of a configuration file
    static List<string> Devices(string path)
    {
        var doc = new System.Xml.XmlDocument();
        doc.Load(path);
        var devices = new List<string>();
        foreach (System.Xml.XmlElement name in doc.SelectNodes("//ServiceObject/Device/LogicalName"))
        {
            var so = (System.Xml.XmlElement)name.ParentNode.ParentNode;
            devices.Add(so.GetAttribute("Type") + " " + so.GetAttribute("Name") + " " + name.GetAttribute("Name"));
        }
        devices.Sort(StringComparer.Ordinal);
        return devices;
    }
}


[Collection("SetupPOS")]
public class DefinitionTests
{
    public DefinitionTests(SetupPOSFixture fixture) { }

    [Fact]
    public void EveryShippedDefinition_ParsesAgainstTheSchema()
    {
        AssemblyHelper helper = new AssemblyHelper("Mivolix.opos.tm.setup.xml.dll");
        int count = 0;
        foreach (string name in helper.Entries())
        {
            if (!name.StartsWith("SetupXML.SetupXML.")) continue;
            UIParent parent = new UIParent(new Entry());
            DynamicUIParser.Parse(helper.GetEntryInputStream(name), parent);
            Assert.IsType<UIPage>(parent.Children[0]);
            count++;
        }
        Assert.True(count > 10);
        // Every page a definition loads is shipped.
        var names = new List<string>(helper.Entries());
        foreach (string name in names)
        {
            if (!name.StartsWith("SetupXML.SetupXML.")) continue;
            string text = new StreamReader(helper.GetEntryInputStream(name)).ReadToEnd();
            foreach (System.Text.RegularExpressions.Match load in System.Text.RegularExpressions.Regex.Matches(text, "<load value=\"([^\"]+)\""))
            {
                Assert.Contains("SetupXML.SetupXML." + load.Groups[1].Value, names);
            }
        }
        UIParent bad = new UIParent(new Entry());
        Assert.Throws<SetupPOSException>(() => DynamicUIParser.Parse(
            new MemoryStream(Encoding.UTF8.GetBytes("<xmlroot><page colour=\"red\"/></xmlroot>")), bad));
    }

    [Fact]
    public void AddWizard_FillsWhatTheServiceObjectReads()
    {
        EntryManager.Instance.AddEntry(SetupPOSFixture.Printer("TM-m30II_MltFont"));
        try
        {
            Entry entry = new Entry();
            UIParent parent = new UIParent(entry);
            SetupPOSFixture.Load("AddEntry.xml", parent);
            Assert.Equal("PosPrinter", entry["ServiceObject.Type"]);
            Assert.Equal("TM-m30II_MltFont", entry["PhysicalDevice"]);
            Assert.Equal("mivolix/xml/TM-m30II_MltFont.xml", entry["ConfigurationFile"]);
            Assert.Equal("TM-m30II_MltFont2", entry["LogicalName.Name"]);
            Assert.Equal("TM-m30II_MltFont(2)", entry["Device.HardwarePath"]);
            Assert.Equal("Ethernet", entry["PortInterfaceName"]);
            Assert.Equal("3", entry["PortType"]);
            Assert.True(parent.IDManager.Contains("ethernet"));

            parent.IDManager.GetObject("portInterface").Select("Serial");
            Assert.Equal("0", entry["PortType"]);
            Assert.True(parent.IDManager.Contains("serial"));
            Assert.False(parent.IDManager.Contains("ethernet"));

            parent.IDManager.GetObject("category").Select("CashDrawer");
            Assert.Equal("Standard(v1_14_0001T1)", entry["ServiceObject.Name"]);
            Assert.Equal("Standard", entry["LogicalName.Name"]);
            parent.Unload();
        }
        finally
        {
            EntryManager.Instance.DeleteEntry("TM-m30II_MltFont");
        }
    }
}

[Collection("SetupPOS")]
public class LogicalNameTests
{
    public LogicalNameTests(SetupPOSFixture fixture) { }

    static TextBox FindTextBox(Control control)
    {
        foreach (Control child in control.Controls)
        {
            TextBox box = child as TextBox ?? FindTextBox(child);
            if (box != null) return box;
        }
        return null;
    }

    [Fact]
    public void PastedName_MustBeNewAndNotEmpty()
    {
        Entry original = SetupPOSFixture.Printer("Taken");
        EntryManager.Instance.AddEntry(original);
        try
        {
            Entry copy = original.Clone();
            copy["LogicalName.Name"] = null;
            UIParent parent = new UIParent(copy);
            var messages = new List<EntryValidationArgs>();
            UIParent.EntryValidateEvent += (sender, args) => { if (sender == parent) messages.Add(args); };
            Panel panel = new Panel();
            UIParent.PageEvent += (sender, args) => { if (args.UIParent == parent) ((UIPage)parent.Children[0]).Show(panel); };
            AssemblyHelper helper = new AssemblyHelper("Mivolix.opos.tm.setup.xml.dll");
            DynamicUIParser.Parse(helper.GetEntryInputStream("SetupXML.SetupXML.ChangeLDNDialog.xml"), parent);
            parent.FirePageEvent(PageEventArgs.EVENT_PAGE_LOAD, 0);
            TextBox box = FindTextBox(panel);

            box.Text = "Fresh";
            Assert.Equal(EntryValidationArgs.EVENT_ENTRY_VALID, messages[messages.Count - 1].Type);
            Assert.Equal("Fresh", copy["LogicalName.Name"]);
            Assert.Equal("TM-m30II_MltFont(2)", copy["Device.HardwarePath"]);

            box.Text = "Taken";
            Assert.Equal(EntryValidationArgs.EVENT_ENTRY_INVALID, messages[messages.Count - 1].Type);
            Assert.Equal("This logical device name already exists.", messages[messages.Count - 1].Message);
            Assert.Equal("Fresh", copy["LogicalName.Name"]);

            box.Text = "";
            Assert.Equal("Name should not be left blank.", messages[messages.Count - 1].Message);
            parent.Unload();
        }
        finally
        {
            EntryManager.Instance.DeleteEntry(original);
        }
    }

    [Fact]
    public void D30PortTypeCheck_DropsOnlyUsbPortFiveWithoutUsi()
    {
        UIParent parent = new UIParent(SetupPOSFixture.Printer("D30"));
        string xml = "<xmlroot><page id=\"p\"><label lang=\"en_US\" value=\"p\"/>"
            + "<choice id=\"portType\"><item value=\"USB\"/><item value=\"Serial\"/></choice>"
            + "<choice id=\"ldType\"><item value=\"USB\"><action type=\"onEntry\"><add id=\"portName\">"
            + "<item value=\"5\"><action type=\"onEntry\"><add id=\"usi\"/></action></item>"
            + "<item value=\"6\"><action type=\"onEntry\"><add id=\"usi\"><item value=\"1\"/></add></action></item>"
            + "</add></action></item></choice><choice id=\"portName\"/><choice id=\"usi\"/></page></xmlroot>";
        DynamicUIParser.Parse(new MemoryStream(Encoding.UTF8.GetBytes(xml)), parent);
        var args = new List<com.mivolix.pos.SetupPOS.dynamic.data.Param>();
        foreach (string id in new[] { "portType", "ldType", "portName", "usi" })
        {
            var param = new com.mivolix.pos.SetupPOS.dynamic.data.Param();
            param.SetAttributes("type", "id");
            param.SetAttributes("value", id);
            param.UIParent = parent;
            args.Add(param);
        }
        com.mivolix.pos.SetupPOS.dynamic.util.LDNHandler.CheckAndHideLDPortType_EP_ForD30(args.ToArray());

        var usb = (com.mivolix.pos.SetupPOS.dynamic.data.Item)((UIChoice)parent.IDManager.GetObject("ldType")).GetListofItems()[0];
        var added = ((com.mivolix.pos.SetupPOS.dynamic.action.ActionAdd)usb.ListOfActions[0]).GetListAddedItems();
        Assert.Equal(new[] { "6" }, added.ToArray().Select(i => ((com.mivolix.pos.SetupPOS.dynamic.data.Item)i).Value));
    }
}

[Collection("SetupPOS")]
public class ServiceSettingTests
{
    public ServiceSettingTests(SetupPOSFixture fixture) { }

    [Fact]
    public void Tracing_SwitchesControlAssembliesToTheTraceFolder()
    {
        string key = ProcessBitness.Is64BitOperatingSystem()
            ? @"SOFTWARE\Wow6432Node\POSfor.NET\ControlAssemblies" : @"SOFTWARE\POSfor.NET\ControlAssemblies";
        _ = SetupPOSFixture.Frame;
        using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue(SetupPOSFixture.TraceValueName, @"C:\out");
        Assert.Equal(@"C:\out\trace", Apply(true, key));
        Assert.Equal(@"C:\out", Apply(false, key));
    }

    static string Apply(bool tracing, string key)
    {
        Type type = typeof(EntryManager).Assembly.GetType("com.mivolix.pos.SetupPOS.ServiceSettingDialog");
        using (Form dialog = (Form)Activator.CreateInstance(type, true))
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            ((CheckBox)type.GetField("m_objEnableTracing", flags).GetValue(dialog)).Checked = tracing;
            type.GetMethod("OKButtonClicked", flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
        }
        using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key)) return (string)k.GetValue(SetupPOSFixture.TraceValueName);
    }
}

[Collection("SetupPOS")]
public class MainFrameTests
{
    public MainFrameTests(SetupPOSFixture fixture) { }

    // Tools › Preferences › large icons: the next start still builds the tree's icons, Bluetooth's among them.
    [Fact]
    public void LargeIcons_StartWithEveryTreeIcon()
    {
        MainFrame frame = SetupPOSFixture.Frame;
        SetupPOSProps props = SetupPOSProps.Instance;
        ImageHelper images = ImageHelper.Instance;
        try
        {
            props.SetBoolean("Config.SmallIcons", false);
            images.Refresh();
            typeof(MainFrame).GetMethod("CreateTreeImageList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frame, null);
        }
        finally
        {
            props.SetBoolean("Config.SmallIcons", true);
            images.Refresh();
            images.Release();
            props.Release();
        }
    }

    // File › Exit disposes the main frame; its Disposed handler releases the helpers and the disposal returns (Mono
    // raises Disposed on every Dispose of a form, so a handler that disposes again never ends).
    [Fact]
    public void Dispose_Returns()
    {
        var frame = (MainFrame)Activator.CreateInstance(typeof(MainFrame), true);
        frame.Dispose();
        Assert.True(frame.IsDisposed);
    }
}
