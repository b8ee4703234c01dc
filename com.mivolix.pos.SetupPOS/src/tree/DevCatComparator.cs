/*
 * Groups POS device entries by device category. GetLeaf builds a path of vendor group, localized
 * device type and logical name, and the inherited Compare sorts those paths. The constructor's
 * priority table puts the localized MIVOLIX group before Other at level 0 and orders device types
 * at level 1 by the Devices list.
 */
using System;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.tree
{
	internal class DevCatComparator:TreeComparator
	{
		internal DevCatComparator()
		{
            // Localize the column data in advance.
            Localize localize = Localize.Instance;
			try
			{
                // Compare scans each list in order, so at the first level a MIVOLIX path matches
                // at index 0 and sorts ahead of an Other path.
                m_aastrPriority = new string[][]{new string[]{localize.GetString("MIVOLIX"), localize.GetString("Other")}, TreeComparator.Devices};
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
			finally
			{
                localize.Release();
			}
		}
		
		internal override TreePath GetLeaf(Entry objEntry)
		{
			ImageHelper imageHelper = ImageHelper.Instance;
			TreePath objTreePath = new TreePath();
			string deviceType = objEntry["ServiceObject.Type"];
					
			// Localize the column data in advance.
            Localize localize = Localize.Instance;
			
			string strDeviceType = null;
			
			try
			{
				strDeviceType = localize.GetString(deviceType);
				
				// Supported entries use the device type's icon directly. Other entries fall back
				// to None.png when no image with that name exists.
				if (objEntry.IsSupportedDevice)
				{
					objTreePath.AddNode(localize.GetString("MIVOLIX"), "pos.png");
					objTreePath.AddNode(strDeviceType, deviceType + ".png");
				}
				else
				{
					objTreePath.AddNode(localize.GetString("Other"), "None.png");
					if (imageHelper.ImageExists(deviceType + ".png"))
						objTreePath.AddNode(strDeviceType, deviceType + ".png");
					else
					{
						objTreePath.AddNode(strDeviceType, "None.png");
					}
				}
			}
			catch (SetupPOSException e)
			{
				// If a lookup fails, the entry is filed under Other with a NotSupported level so
				// it still gets a place in the tree.
				Log.Warn(e);
				
				objTreePath.AddNode(localize.GetString("Other"), "None.png");
				objTreePath.AddNode(localize.GetString("NotSupported"), "None.png");
			}
			finally
			{
				imageHelper.Release();
                localize.Release();
			}
					
			// The logical name leaf is added outside the try, so every path ends with it.
			// Unsupported types without their own icon use ldn.png.
			string strLogicalName = objEntry["LogicalName.Name"];
				
			if (objEntry.IsSupportedDevice)
				objTreePath.AddNode(strLogicalName, deviceType + ".png");
			else
			{
				if (imageHelper.ImageExists(deviceType + ".png"))
					objTreePath.AddNode(strLogicalName, deviceType + ".png");
				else
					objTreePath.AddNode(strLogicalName, "ldn.png");
			}
			
			return objTreePath;
		}
		
		/* End DevCatComparator */
	}
}
