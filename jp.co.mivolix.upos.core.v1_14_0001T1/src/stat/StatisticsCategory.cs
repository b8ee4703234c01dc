/*
 * Loads a table that maps statistics category names to category-group names from an XML file and
 * answers lookups on it. The constructor reads a device-specific file under root node "Device",
 * then falls back to a shared file under "Statistics". EditTable fills two parallel arrays from
 * the "CategoryGroup" child nodes. Lookups that find no match return the name they were given.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	/// <summary> 
	/// 統計カテゴリグループの設定ファイル（xml）を読み込み、
	/// 各カテゴリグループに所属する統計カテゴリを管理します。
	/// カテゴリグループ：“Statistics”“Device” 
	/// </summary>
	public class StatisticsCategory
	{
		/// <summary>
		/// Parallel arrays: entry i of the category names pairs with entry i of the group names.
		/// Each starts as one empty-string entry, which stays if no file loads.
		/// </summary>
		protected string[] m_astrCategoryName = new string[1];
		protected string[] m_astrCategoryGroupName = new string[1];

		/// <summary> デバイスが所属するカテゴリグループの情報を読み込みます。
		/// </summary>
		/// <param name="strDeviceName">デバイス名称</param>
		public StatisticsCategory(string strDeviceName)
		{
			m_astrCategoryName[0] = "";
			m_astrCategoryGroupName[0] = "";

			string strFileName =
				"/mivolix/xml/stat/" + strDeviceName + ".xml";
			// Only PosControlException triggers the fallback. If the shared file also fails, the
			// error is dropped and the table keeps its single empty entry.
			try
			{
				EditTable(strFileName, "Device");
			}
			catch(PosControlException)
			{
				strFileName = 
					"/mivolix/xml/stat/statistics.xml";
				try
				{
					EditTable(strFileName, "Statistics");
				}
				catch(PosControlException)
				{
				}
			}
		}
        
		///<summary> カテゴリグループ情報を読み込み、管理テーブルを作成します
		/// </summary>
		virtual protected void  EditTable(string strFileName, string strNodeName)
		{
			StatisticsParser objXMLParser = new StatisticsParser(1);
			objXMLParser.ParseFile(strFileName);
			objXMLParser.ReadRootNode(strNodeName);

			//カテゴリ数の確認
			objXMLParser.MoveChildNode("CategoryGroup");
			int iNodeCount = objXMLParser.GetNodesCount();
			// With no CategoryGroup nodes the arrays keep their previous contents.
			if (iNodeCount == 0)
			{
				return ;
			}

			//カテゴリ情報を取得
			m_astrCategoryName = new string[iNodeCount];
			m_astrCategoryGroupName = new string[iNodeCount];
			int iIndex = 0;
			while (objXMLParser.HasMoreNodes())
			{
				m_astrCategoryName[iIndex] = objXMLParser.GetCurrentAttributeValue("Name").ToString();
				m_astrCategoryGroupName[iIndex] =objXMLParser.GetCurrentAttributeValue("Value").ToString();
				iIndex++;
			}
			//親に戻る
			objXMLParser.BackParentNode();
		}
		
		///<summary> カテゴリ名称からカテゴリグループ名称を取得します。
		/// </summary>
		virtual public string GetCategoryGroup(string strCategory)
		{
			for (int iCount = 0; iCount < m_astrCategoryName.Length; iCount++)
			{
				if (m_astrCategoryName[iCount].Equals(strCategory))
				{
					return m_astrCategoryGroupName[iCount];
				}
			}
			// An unlisted category counts as its own group: with table {A→G}, "A" gives "G" and
			// "B" gives "B".
			return strCategory;
		}
        
		///<summary> 指定したカテゴリグループへの所属するカテゴリを返します
		/// </summary>
		virtual public string[] GetCategories(string strCategoryGroup)
		{
			string[] categories = new string[1];
			int categoryNum = GetCategoryCount(strCategoryGroup);
			if (categoryNum == 0)
			{
				// No member was found, so the group name alone comes back as a one-element array;
				// an unlisted "B" passed through GetCategoryGroup and then here yields ["B"].
				categories = new string[1];
				categories[0] = strCategoryGroup;
			}
			else
			{
				categories = new string[categoryNum];
				int iIndex = 0;
				for (int iCount = 0; iCount < m_astrCategoryGroupName.Length; iCount++)
				{
					if (m_astrCategoryGroupName[iCount].Equals(strCategoryGroup))
					{
						categories[iIndex++] = m_astrCategoryName[iCount];
					}
				}
			}
			return categories;
		}
        
		///<summary> 指定したカテゴリグループへの所属をするカテゴリ数を返します
		/// </summary>
		virtual protected int GetCategoryCount(string strCategoryGroup)
		{
			int iGroupCount = 0;
			for (int iCount = 0; iCount < m_astrCategoryName.Length; iCount++)
			{
				if (m_astrCategoryGroupName[iCount].Equals(strCategoryGroup))
				{
					iGroupCount++;
				}
			}
			return iGroupCount;
		}
	}
}
