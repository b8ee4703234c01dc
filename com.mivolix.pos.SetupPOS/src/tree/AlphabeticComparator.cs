/*
 * Builds a two-level tree path for each device entry. The top node is a localized group, MIVOLIX
 * with pos.png for supported devices and Other with None.png for the rest. The leaf is labelled
 * with the entry's logical name and carries an icon named after its service-object type.
 */
using System;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.tree
{
	/// <summary>
	/// Places each device under one of two top-level nodes, MIVOLIX or Other, and the localized
	/// names define their priority order.
	/// </summary>
	internal class AlphabeticComparator : TreeComparator
	{
		//--------------------------------------------
		internal AlphabeticComparator() 
		{
			Localize objTranslate = Localize.Instance;
			try 
			{
				// The two localized group names form the only row of the priority table.
				m_aastrPriority = new string[][] 
					{new string[] { objTranslate.GetString("MIVOLIX"),
					objTranslate.GetString("Other") } 
					};
			}
			catch (SetupPOSException e) 
			{
				// If a lookup throws, m_aastrPriority is not assigned here, but construction still
				// completes.
				Log.Warn(e);
			}
			finally 
			{
				// The singleton is released in finally, so it is returned even when a lookup
				// fails.
				objTranslate.Release();
			}
		}

		//--------------------------------------------
		internal  override TreePath GetLeaf(Entry objEntry) 
		{
			TreePath objTP = new TreePath();
			Localize objTranslate = Localize.Instance;
			ImageHelper objImageHelper = ImageHelper.Instance;
			try 
			{
				//top level node must exists
				if (objEntry.IsSupportedDevice == true) 
				{
					objTP.AddNode(objTranslate.GetString("MIVOLIX"), @"pos.png");
				}
				else 
				{
					objTP.AddNode(objTranslate.GetString("Other"), @"None.png");
				}
				string strUILabel = objEntry["LogicalName.Name"];
				string strServiceObjectType = objEntry["ServiceObject.Type"];
				if (objEntry.IsSupportedDevice == true) 
				{
					objTP.AddNode(strUILabel, strServiceObjectType + @".png");
				}
				else 
				{
					// Supported devices always use the type's image. Other devices use it only if
					// it exists. For example, a type X with no X.png shows ldn.png.
					if (objImageHelper.ImageExists(strServiceObjectType + @".png") == true) 
					{
						objTP.AddNode(strUILabel, strServiceObjectType + @".png");
					} 
					else 
					{
						objTP.AddNode(strUILabel, @"ldn.png");
					} 
				}
			}
			catch (SetupPOSException e) 
			{
				// The path built so far is still returned, possibly with only the top node.
				Log.Warn(e);
			}
			finally 
			{
				objTranslate.Release();
				objImageHelper.Release();
			}
			return objTP;
		}
	}
}
