using System;
using System.IO;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon.util.XML;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommHelper;
using Xunit;

namespace Common.Tests
{
    /// <summary>The device XML as the services read it: XMLParser, BaseXMLDeviceInfo and CommHelper.</summary>
    public class XMLParserTests
    {
        private static string File(string strName)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(XMLParserTests).Assembly.Location), strName);
        }

        private static BaseXMLDeviceInfo Load(string strDevice)
        {
            XMLParser.ExecuteParser(File("CommonTests.device.xml"));
            return new XMLParser().GetDeviceInfo(strDevice);
        }

        [Fact]
        public void CommHelperBuildsThePortStructFromTheDeviceXml()
        {
            // "Ether" is not a function of the device, so its WIN_ form is read; TcpPort is only
            // directly under the device.
            NetInitStruct objStruct = (NetInitStruct)CommHelper.GetIoStruct(Load("TestPrinter"));

            Assert.Equal("127.0.0.1", objStruct.GetPortName());
            Assert.Equal(9100, objStruct.GetTcpPort());
        }

        [Fact]
        public void ValuesOfFunctionsAndOfTheDevice()
        {
            BaseXMLDeviceInfo objInfo = Load("TestPrinter");

            Assert.Equal("TestPrinter", objInfo.GetDeviceName());
            Assert.Equal("test.ResponseAnalyzer", objInfo.GetValue("PrinterIO", "ResponseAnalyzer"));
            Assert.Equal("Ether", objInfo.GetValue("PortInterfaceName"));
            Assert.Equal("", objInfo.GetValue("PrinterIO", "EndPrintOutput"));
            Assert.Equal("", objInfo.GetValue("PrinterState", "StateMain"));
            Assert.Equal("", objInfo.GetValue("PrinterIO"));
            Assert.True(objInfo.IsFunction("WIN_Ether"));
            Assert.False(objInfo.IsFunction("Ether"));
            Assert.False(objInfo.IsFunction("TcpPort"));
        }

        [Fact]
        public void LoadDeviceTreeServesGetValueOfTheParser()
        {
            XMLParser objParser = new XMLParser();
            Assert.Throws<XMLParserException>(() => objParser.GetValue("DisplayIO", "DisplayPortControl"));

            XMLParser.ExecuteParser(File("CommonTests.device.xml"));
            objParser.LoadDeviceTree("TestDisplay");

            Assert.Equal("test.DisplayPortControl", objParser.GetValue("DisplayIO", "DisplayPortControl"));
        }

        [Fact]
        public void UnknownDevicesAndUnreadableFilesThrow()
        {
            XMLParser.ExecuteParser(File("CommonTests.device.xml"));

            Assert.Throws<XMLParserException>(() => new XMLParser().GetDeviceInfo("NoSuchDevice"));
            Assert.Throws<XMLParserException>(() => XMLParser.ExecuteParser(File("CommonTests.malformed.xml")));
            Assert.Throws<XMLParserException>(() => XMLParser.ExecuteParser(File("CommonTests.missing.xml")));
            // A failed parse leaves the devices of the files parsed before.
            Assert.Equal("TestPrinter", new XMLParser().GetDeviceInfo("TestPrinter").GetDeviceName());
        }
    }
}
