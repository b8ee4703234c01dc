using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	/// <summary>
	/// Summary for the category matching table
	/// </summary>
	public class StatisticsCategory
	{
		/// <summary>
		/// Define the category name array.
		/// </summary>
		protected string[] m_astrCategoryName = new string[1];

		/// <summary>
		/// Define the category group name array.
		/// </summary>
		protected string[] m_astrCategoryGroupName = new string[1];

		/// <summary>
		/// Initialize a new instance of the <see cref="StatisticsCategory"/> class. 
		/// </summary>
		/// <param name="strDeviceName">
		/// Device name
		/// </param>
		public StatisticsCategory(string strDeviceName)
		{

			// Start with one empty entry so lookups work, and name-to-group falls back to the name
			// itself, when no table file can be read.
			m_astrCategoryName[0] = "";
			m_astrCategoryGroupName[0] = "";

			// Try the per-device file first; if it fails, fall back to the common statistics.xml
			// under the same folder.
			string strFileName = StatisticsParserConst.DVS_STR_SETTING_PATH + "/" + strDeviceName + ".xml";

			try
			{

				// device.xml
				EditTable(strFileName, StatisticsParserConst.DVS_STR_DEVICE_NODE_NAME);

			}
			catch (Microsoft.PointOfService.PosControlException)
			{
				strFileName = StatisticsParserConst.DVS_STR_SETTING_PATH + "/" + StatisticsParserConst.DVS_STR_COMMON_PROPERTIES_FILENAME;
				try
				{
					// If the common file also fails, the one-entry empty table stays in place and
					// the constructor does not throw.
					EditTable(strFileName, StatisticsParserConst.DVS_STR_NODE_NAME);
				}
				catch (Microsoft.PointOfService.PosControlException)
				{
				}
			}
		}

		/// <summary>
		/// Put together a category matching table from a file. 
		/// </summary>
		/// <param name="strFileName">
		/// File name of the base
		/// </param>
		/// <param name="strNodeName">
		/// name of root node
		/// </param>
		protected virtual void EditTable(string strFileName, string strNodeName)
		{
			StatisticsParser objParser = new StatisticsParser(1);
			objParser.ParseFile(strFileName);
			objParser.ReadRootNode(strNodeName);
			objParser.MoveChildNode("CategoryGroup");
			int iNodesCount = objParser.GetNodesCount();
			// With no CategoryGroup nodes the old table is kept, so the arrays never become
			// zero-length.
			if (iNodesCount == 0)
			{
				return;
			}
			m_astrCategoryName = new string[iNodesCount];
			m_astrCategoryGroupName = new string[iNodesCount];
			int index = 0;
			// Each node fills one slot, with its Name attribute as the category and its Value
			// attribute as the group.
			while (objParser.HasMoreNodes())
			{
				m_astrCategoryName[index] = objParser.GetCurrentAttributeValue(
					StatisticsParserConst.DVS_STR_ATR_STD_KEY).ToString();
				m_astrCategoryGroupName[index] = objParser.GetCurrentAttributeValue(
					StatisticsParserConst.DVS_STR_ATR_STD_VALUE).ToString();
				++index;
			}
			objParser.BackParentNode();
		}

		/// <summary>
		///  Get Category group name matching a category name. 
		/// </summary>
		/// <param name="strCategory">
		/// category
		/// </param>
		/// <returns>
		/// category group name
		/// </returns>
		public virtual string GetCategoryGroup(string strCategory)
		{
			// An unknown category maps to itself. With no match the input string is returned
			// unchanged.
			string strCategoryGroup = strCategory;
			int pos;
			for (pos = 0; pos < m_astrCategoryName.Length; pos++)
			{
				// The first match wins if a category name appears more than once.
				if (m_astrCategoryName[pos].Equals(strCategory))
				{
					strCategoryGroup = m_astrCategoryGroupName[pos];
					break;
				}
			}
			return strCategoryGroup;
		}

		/// <summary>
		/// Get the category name array matching a category group name. 
		/// </summary>
		/// <param name="strCategoryGroup">
		/// Category group name
		/// </param>
		/// <returns>
		/// Category name array 
		/// </returns>
		public virtual string[] GetCategories(string strCategoryGroup)
		{
			string[] astrCategory = new string[] { "" };
			int iCategoryCount = GetCategoryCount(strCategoryGroup);
			// A group with no categories returns a one-element array that holds the group name, so
			// callers always get at least one entry.
			if (iCategoryCount == 0)
			{
				astrCategory = new string[1];
				astrCategory[0] = strCategoryGroup;
			}
			else
			{
				astrCategory = new string[iCategoryCount];
				int iIndex = 0;
				for (int pos = 0; pos < m_astrCategoryGroupName.Length; pos++)
				{
					if (m_astrCategoryGroupName[pos].Equals(strCategoryGroup))
					{
						astrCategory[iIndex] = m_astrCategoryName[pos];
						iIndex++;
					}
				}
			}
			return astrCategory;
		}

		/// <summary>
		/// Get a number of categories of the specification group.
		/// </summary>
		/// <param name="strCategoryGroup">
		/// Category group name
		/// </param>
		/// <returns>
		/// Category count
		/// </returns>
		protected virtual int GetCategoryCount(string strCategoryGroup)
		{
			int iCategoryCount = 0;
			// The name and group arrays are always sized together, so using the name array's
			// length is safe for indexing the group array.
			for (int pos = 0; pos < m_astrCategoryName.Length; pos++)
			{
				if (m_astrCategoryGroupName[pos].Equals(strCategoryGroup))
				{
					iCategoryCount++;
				}
			}
			return iCategoryCount;
		}

	}
}
