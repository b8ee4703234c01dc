using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	/// <summary> XMLタグ "Itm" に相当
	/// </summary>
	public class ItemProperty
	{
		/// <summary>
		/// Describes one statistics item. Its value is kept in one of three arrays, chosen by
		/// m_iDataType.
		/// </summary>
		protected string m_strSystemName;
		protected int m_iIndex;
		protected string m_strCategory;
		protected string m_strUserName;
		protected string m_strID;
		protected string m_strGroup;
		protected int m_iDataType;
		protected string m_strDefine;
		protected string m_strCount;
		protected bool m_bRetrieve = true;
		protected bool m_bUpdate = true;
		protected bool m_bReset = true;
		protected bool m_bSaveXML = true;
		protected string m_strReadCommand;
		protected string m_strUpdateCommand;
		protected string m_strResetCommand;
		protected string m_strDefaultValue;
		protected string m_strFailedValue;
		protected bool m_bSurely;
		/// <summary>
		/// Each value array has three slots, indexed by iKind (current / start / before start). Any
		/// iKind outside 0..2 throws IndexOutOfRangeException.
		/// </summary>
		protected int[] m_aiValue = new int[3];
		/// <summary>
		/// String slots start as "" rather than null, so ConvertString and the Int parse in
		/// ConvertInteger see an empty string before the first SetData.
		/// </summary>
		protected string[] m_astrValue = new String[3] {"", "", ""};
		protected long[] m_alValue = new long[3];

		/// <summary>
		/// アイテムプロパティのコンストラクタ。
		/// </summary>
		/// <param name="iIndex">アイテムインデックス</param>
		/// <param name="strSystemName">システム名称</param>
		/// <param name="strUserName"> ユーザ名称</param>
		/// <param name="strCategory">カテゴリ名称</param>
		public ItemProperty(int iIndex, String strSystemName, String strUserName, String strCategory)
		{
			m_iIndex		= iIndex;
			m_strSystemName  = strSystemName;
			m_strUserName= strUserName;
			m_strCategory= strCategory;
			m_strGroup = "Equipment";
			// 11 = String, 12 = Numeric (int), 13 = Hours (long). Every SetData/CountData/Convert
			// switch depends on these three codes.
			m_iDataType  = 11;	// String
			m_strDefine = "UPOS";
			m_strCount = "Service";
		}

		/// <summary> システム名称を返します。
		/// </summary>
		virtual public String GetSystemName()
		{
			return m_strSystemName;
		}
        
		/// <summary> アイテムインデックスを返します。
		/// </summary>
		virtual public int GetIndex()
		{
			return m_iIndex;
		}
        
		/// <summary> カテゴリ名称を返します。
		/// </summary>
		virtual public String GetCategory()
		{
			return m_strCategory;
		}
        
		/// <summary> ユーザ名称を返します。
		/// </summary>
		virtual public String GetUserName()
		{
			return m_strUserName;
		}
        
		/// <summary> ID名称を返します。
		/// </summary>
		virtual public String GetConstID()
		{
			return m_strID;
		}
        
		/// <summary> Group属性を返します。
		/// </summary>
		virtual public String GetGroup()
		{
			return m_strGroup;
		}
        
		/// <summary> アイテムのデータ型を返します。
		/// </summary>
		virtual public int GetDataType()
		{
			return m_iDataType;
		}
        
		/// <summary> Define属性を返します。
		/// </summary>
		virtual public String GetDefine()
		{
			return m_strDefine;
		}
        
		/// <summary> CountAt属性を返します。
		/// </summary>
		virtual public String GetCountAt()
		{
			return m_strCount;
		}
        
		/// <summary> 取得可能性を返します。
		/// </summary>
		virtual public bool GetCapRetrieve()
		{
			return m_bRetrieve;
		}
        
		/// <summary> 更新可能性を返します。
		/// </summary>
		virtual public bool GetCapUpdate()
		{
			return m_bUpdate;
		}
        
		/// <summary> リセット可能性を返します。
		/// </summary>
		virtual public bool GetCapReset()
		{
			return m_bReset;
		}
        
		/// <summary> XML保存可否を返します。
		/// </summary>
		virtual public bool GetSaveXML()
		{
			return m_bSaveXML;
		}
        
		/// <summary> ReadReq属性を返します。
		/// </summary>
		virtual public String GetReadCommand()
		{
			return m_strReadCommand;
		}
        
		/// <summary> UpdateReq属性を返します。
		/// </summary>
		virtual public String GetUpdateCommand()
		{
			return m_strUpdateCommand;
		}
        
		/// <summary> ResetReq属性を返します。
		/// </summary>
		virtual public String GetResetCommand()
		{
			return m_strResetCommand;
		}
        
		/// <summary> DefaultValue属性を返します。
		/// </summary>
		virtual public String GetDefaultValue()
		{
			return m_strDefaultValue;
		}
        
		/// <summary> FailedValue属性を返します。
		/// </summary>
		virtual public String GetFailedValue()
		{
			return m_strFailedValue;
		}
        
		/// <summary> IS Surely属性を返します。
		/// </summary>
		virtual public bool GetSurely()
		{
			return m_bSurely;
		}

		/// <summary> プロパティを設定します。
		/// </summary>
		/// <param name="iKey">キー</param>
		/// <param name="strValue">値</param>
		virtual public void SetProperties(int iKey, String strValue)
		{
			// Keys 101..115 map item attributes read from configuration. Unknown keys are ignored.
			switch(iKey)
			{
				case 101:	// ID
					m_strID = strValue;
					break;
				case 102:	// Group
					m_strGroup = strValue;
					break;
				// Any DataType text other than the three exact, case-sensitive names leaves the
				// current type unchanged (String by default).
				case 103:	// DataType
					if (strValue.Equals("String"))
					{
						m_iDataType =  11;
					}
					else if (strValue.Equals("Numeric"))
					{
						m_iDataType =  12;
					}
					else if (strValue.Equals("Hours"))
					{
						m_iDataType =  13;
					}
					break;
				case 104:	// Define
					m_strDefine = strValue;
					break;
				case 110:	// DefaultValue
					m_strDefaultValue = strValue;
					break;
				case 111:	// FailedValue
					m_strFailedValue = strValue;
					break;
				case 105:	// CountAt
					m_strCount = strValue;
					break;
				case 106:	// Retrieve
					// Only "true", in any letter case, gives true; any other text gives false. A
					// null strValue throws here.
					m_bRetrieve = strValue.ToLower().Equals("true");
					break;
				case 107:	// Update
					m_bUpdate = strValue.ToLower().Equals("true");
					break;
				case 108:	// Reset
					m_bReset = strValue.ToLower().Equals("true");
					break;
				case 109:	// SaveXML
					m_bSaveXML = strValue.ToLower().Equals("true");
					break;
				case 112:	// ReadReq
					m_strReadCommand = strValue;
					break;
				case 113:	// UpdateReq
					m_strUpdateCommand = strValue;
					break;
				case 114:	// ResetReq
					m_strResetCommand = strValue;
					break;
				case 115:	// IsSurely
					m_bSurely = strValue.ToLower().Equals("true");
					break;
				default:
					break;
			}
		}

		/// <summary> 保持するデータをString形式で設定します。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		/// <param name="strValue">値</param>
		virtual public void SetData(int iKind, String strValue)
		{
			// A data type outside 11..13 stores nothing.
			switch(m_iDataType)
			{
				case 11:	// String
					m_astrValue[iKind] = strValue;
					break;
				case 12:	// Numeric
					try
					{
						// Int32.Parse throws OverflowException beyond int range, so that catch,
						// not ReviseValue, sets the clamped maximum. A value below Int32.MinValue
						// is also stored as Int32.MaxValue.
						long l = System.Int32.Parse(strValue);
						m_aiValue[iKind] = ReviseValue(l);
					}
					catch(System.FormatException)
					{
						// Unparsable text counts as 0 instead of failing the caller. A null string
						// throws ArgumentNullException, which is not caught.
						m_aiValue[iKind] = 0;
					}
					catch(System.OverflowException)
					{
						m_aiValue[iKind] = System.Int32.MaxValue;
					}
					break;
				case 13:	// Hours
					try
					{
						m_alValue[iKind] = System.Int64.Parse(strValue);
					}
					catch(System.FormatException)
					{
						m_alValue[iKind] = 0L;
					}
					catch(System.OverflowException)
					{
						m_alValue[iKind] = System.Int64.MaxValue;
					}
					break;
			}
		}

		/// <summary> 保持するデータをInteger形式に設定します。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		/// <param name="iValue">値</param>
		virtual public void SetData(int iKind, int iValue)
		{
			switch(m_iDataType)
			{
				case 11:	// String
					m_astrValue[iKind] = System.Convert.ToString(iValue);
					break;
				case 12:	// Numeric
					m_aiValue[iKind] = iValue;
					break;
				case 13:	// Hours
					m_alValue[iKind] = iValue;
					break;
			}
		}

		/// <summary> 保持するデータをLong形式に設定します。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		/// <param name="lValue">値</param>
		virtual public void SetData(int iKind, long lValue)
		{
			switch(m_iDataType)
			{
				case 11:	// String
					m_astrValue[iKind] = System.Convert.ToString(lValue);
					break;
				case 12:	// Numeric
					m_aiValue[iKind] = ReviseValue(lValue);
					break;
				case 13:	// Hours
					m_alValue[iKind] = lValue;
					break;
			}
		}

		/// <summary> 保持するデータをInteger形式で加算します。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		/// <param name="iValue">値</param>
		virtual public void CountData(int iKind, int iValue)
		{
			switch(m_iDataType)
			{
				case 11:	// String
					// For String items, counting replaces the text with the increment itself; it
					// does not add.
					m_astrValue[iKind] = System.Convert.ToString(iValue);
					break;
				case 12:	// Numeric
					// The add is done in long, so ReviseValue clamps the sum into int range.
					m_aiValue[iKind] = ReviseValue((long)m_aiValue[iKind] + iValue);
					break;
				case 13:	// Hours
					m_alValue[iKind] += iValue;
					break;
			}
		}

		/// <summary> 保持するデータをLong形式で加算します。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		/// <param name="lValue">値</param>
		virtual public void CountData(int iKind, long lValue)
		{
			switch(m_iDataType)
			{
				case 11:	// String
					m_astrValue[iKind] = System.Convert.ToString(lValue);
					break;
				case 12:	// Numeric
					// The increment is clamped to int first, and the sum is done in long before
					// the second clamp.
					long lData = ReviseValue(lValue);
					m_aiValue[iKind] = ReviseValue(m_aiValue[iKind] + lData);
					break;
				case 13:	// Hours
					m_alValue[iKind] += lValue;
					break;
			}
		}

		/// <summary> 保持するデータをInteger形式で取得します。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		virtual public int ConvertInteger(int iKind)
		{
			int iValue = 0;
			
			switch(m_iDataType)
			{
				case 11:	// String
					try
					{
						iValue = System.Int32.Parse(m_astrValue[iKind]);
					}
					catch(System.FormatException)
					{
						iValue = 0;
					}
						//値がintの範囲外の場合、オーバーフロー
					catch(System.OverflowException)
					{
						iValue = System.Int32.MaxValue;
					}
					break;
				case 12:	// Numeric
					iValue = m_aiValue[iKind];
					break;
				case 13:	// Hours
					// The cast truncates; hours beyond int range come back with only their low 32
					// bits, not clamped.
					iValue = (int)m_alValue[iKind];
					break;
			}
			return iValue;
		}

		/// <summary> 保持するデータをString形式で取得します。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		virtual public String ConvertString(int iKind)
		{
			String val = "";
			switch(m_iDataType)
			{
				case 11:	// String
					val = m_astrValue[iKind];
					break;
				case 12:	// Numeric
					val = m_aiValue[iKind].ToString();
					break;
				case 13:	// Hours
					val = m_alValue[iKind].ToString();
					break;
			}
			return val;
		}

		/// <summary> 保持するデータをLong形式で取得します。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		virtual public long ConvertLong(int iKind)
		{
			long lValue = 0L;
			
			switch(m_iDataType)
			{
				case 11:	// String
					try
					{
						lValue = System.Int64.Parse(m_astrValue[iKind]);
					}
					catch(System.FormatException)
					{
						lValue = 0L;
					}
					catch(System.OverflowException)
					{
						lValue = System.Int64.MaxValue;
					}
					break;
				case 12:	// Numeric
					lValue = m_aiValue[iKind];
					break;
				case 13:	// Hours
					lValue = m_alValue[iKind];
					break;
			}
			return lValue;
		}

		/// <summary> 保持するデータをクリアします。
		/// </summary>
		/// <param name="iKind">現在／開始／開始前</param>
		virtual public void Clear(int iKind)
		{
			switch(m_iDataType)
			{
				case 11:	// String
					m_astrValue[iKind] = (new System.Text.StringBuilder("")).ToString();
					break;
				case 12:	// Numeric
					m_aiValue[iKind] = 0;
					break;
				case 13:	// Hours
					m_alValue[iKind] = 0L;
					break;
			}
		}

		/// <summary> Longの値をIntの値に置き換えします。
		/// </summary>
		/// <param name="lValue">Longの値</param>
		virtual protected int ReviseValue(long lValue)
		{
			// Clamps to the int range: 3000000000 gives 2147483647, and -3000000000 gives
			// -2147483648.
			int iValue = 0;
			
			if (lValue >= System.Int32.MaxValue)
			{
				iValue = System.Int32.MaxValue;
			}
			else if (lValue <= System.Int32.MinValue)
			{
				iValue = System.Int32.MinValue;
			}
			else
			{
				iValue = (int)lValue;
			}
			return iValue;
		}
	}
}
