/*
 * Groups POS device entries by how they connect. GetLeaf turns an entry into a tree path: a port
 * root, then the interface, then for USB a port-name type, then the port name, then the logical
 * name. The inherited Compare sorts these paths level by level. The constructor fills the
 * per-level priority table with the same localized strings that GetLeaf writes, so those names are
 * ordered by their position in the table rather than alphabetically.
 */
using System;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.tree
{
	internal class ConnectionComparator:TreeComparator
	{
		private const string DEVICE_NAME = "0";
		private const string PORT_NAME = "1";
		
		internal ConnectionComparator()
		{
            // Localize the column data in advance.
            Localize localize = Localize.Instance;
			try
			{
				// Level 0 holds the root, level 1 the interface order and level 2 the USB
				// port-name type order, with PORT_NAME_TYPE_4 ahead of types 0 and 1. For example,
				// localized Serial is listed before USB, so a serial entry sorts above a USB one.
				m_aastrPriority = new string[][]{new string[]{localize.GetString("port")}, new string[]{localize.GetString("Serial"), localize.GetString("Parallel"), localize.GetString("USB"), localize.GetString("Keyboard"), localize.GetString("Ethernet"), localize.GetString("Wireless"), localize.GetString("Bluetooth"), localize.GetString("Unknown")}, new string[]{localize.GetString("PORT_NAME_TYPE_4"), localize.GetString("PORT_NAME_TYPE_0"), localize.GetString("PORT_NAME_TYPE_1")}};
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
			finally
			{
                // Release sits in finally so the instance from Localize.Instance is given back
                // even when a lookup throws.
                localize.Release();
			}
		}
		
		internal override TreePath GetLeaf(Entry objEntry)
		{
			TreePath objTreePath = new TreePath();
			
			// Localize the column data in advance.
            Localize localize = Localize.Instance;
			
			ImageHelper imageHelper = ImageHelper.Instance;
			
			// Only supported devices get nodes. Any other entry returns an empty path, which
			// Compare places before any non-empty path because it has fewer levels.
			if (objEntry.IsSupportedDevice)
			{
				try
				{
					objTreePath.AddNode(localize.GetString("port"), "port.png");

                    // These values build every node after the root. The interface name is kept raw
                    // so it can be matched against the non-localized list in IsValidInterface.
                    string connectionStr = objEntry["PortInterfaceName"];
                    string portName = objEntry["PortName"];
					string deviceType = objEntry["ServiceObject.Type"];
				    string logicalName = objEntry["LogicalName.Name"];
					
					if (IsValidInterface(connectionStr))
					{
						if ("USB".Equals(connectionStr))
						{
							string portNameType = objEntry["PortNameType"];
							
							objTreePath.AddNode(localize.GetString(connectionStr), "USB.png");
							// Port-name types "0" and "1" add a labelled level plus the port name.
							// Any other value adds only the PORT_NAME_TYPE_4 label, so that path
							// is one level shorter.
							if ("0".Equals(portNameType))
							{
								objTreePath.AddNode(localize.GetString("PORT_NAME_TYPE_0"), "USB.png");
								objTreePath.AddNode(portName, "USB.png");
							}
							else if ("1".Equals(portNameType))
							{
								objTreePath.AddNode(localize.GetString("PORT_NAME_TYPE_1"), "USB.png");
								objTreePath.AddNode(portName, "USB.png");
							}
							else
							{
								objTreePath.AddNode(localize.GetString("PORT_NAME_TYPE_4"), "USB.png");
							}
						}
						else if ("Ethernet".Equals(connectionStr))
						{
							objTreePath.AddNode(localize.GetString("Ethernet"), "WiredNetwork.png");
							objTreePath.AddNode(portName, "WiredNetwork.png");
						}
						else if ("Wireless".Equals(connectionStr))
						{
							objTreePath.AddNode(localize.GetString("Wireless"), "WirelessNetwork.png");
							objTreePath.AddNode(portName, "WirelessNetwork.png");
						}
						else if ("Bluetooth".Equals(connectionStr))
						{
							objTreePath.AddNode(localize.GetString("Bluetooth"), "Bluetooth.png");
							objTreePath.AddNode(portName, "Bluetooth.png");
						}
						else if ("Keyboard".Equals(connectionStr))
						{
							// Keyboard connections have no port level, so the logical name becomes
							// the third node.
							objTreePath.AddNode(localize.GetString(connectionStr), connectionStr + ".png");
						}
						else
						{
							// The valid interfaces left here are Serial and Parallel, which use an
							// icon named after the interface.
							objTreePath.AddNode(localize.GetString(connectionStr), connectionStr + ".png");
							objTreePath.AddNode(portName, connectionStr + ".png");
						}

					    if (objEntry.IsSupportedDevice)
							objTreePath.AddNode(logicalName, deviceType + ".png");
					    else
					    {
						    if (imageHelper.ImageExists(deviceType + ".png"))
							    objTreePath.AddNode(logicalName, deviceType + ".png");
						    else
							    objTreePath.AddNode(logicalName, "None.png");
					    }
					}
					else
					{
						// Interfaces not in m_astrInterfaces, including "Unknown", show the raw
						// interface string and a localized NotSupported level before the logical
						// name.
						objTreePath.AddNode(connectionStr, "None.png");
						objTreePath.AddNode(localize.GetString("NotSupported"), "None.png");

					    if (objEntry.IsSupportedDevice)
							objTreePath.AddNode(logicalName, deviceType + ".png");
					    else
					    {
						    if (imageHelper.ImageExists(deviceType + ".png"))
							    objTreePath.AddNode(logicalName, deviceType + ".png");
						    else
							    objTreePath.AddNode(logicalName, "None.png");
					    }
					}
				}
				catch (SetupPOSException e)
				{
					Log.Warn(e);
				}
				finally
				{
					imageHelper.Release();
                    localize.Release();
				}
			}
			
			return objTreePath;
		}
		
		
		/* End ConnectionComparator */
	}
}
