namespace jp.co.mivolix.upos.core.v1_11_0002.stat {
	//------------------------------------------------------------------------------
	/// <summary> Class ItemProperty </summary>
	/// <remarks>
	/// ItemProperty class
	/// </remarks>
	//------------------------------------------------------------------------------
	public class ItemProperty
	{
		// System Name
		protected string m_strSystemName;
		// Index
		protected int m_iIndex;
		// Category
		protected string m_strCategory;
		// User Name
		protected string m_strUserName;
		// Identification Name
		protected string m_strID;
		// Group
		protected string m_strGroup;
		// Data Type
		protected int m_iDataType;
		// Define
		protected string m_strDefine;
		// Countup Value
		protected string m_strCount;
		// Read Command
		protected string m_strReadCommand;
		// Update Command
		protected string m_strUpdateCommand;
		// Reset Command
		protected string m_strResetCommand;
		// Default Value
		protected string m_strDefaultValue;
		// Failed Value
		protected string m_strFailedValue;
		// Use capability
		protected bool m_bSurely;
		
		// Status capability retrieve
		protected bool m_bRetrieve = true;
		// Status capability update
		protected bool m_bUpdate = true;
		// Status capability reset
		protected bool m_bReset = true;
		// Save to XML file
		protected bool m_bSaveXML = true;
		// Status integer value
		protected int[] m_aiValue = new int[3];
		// Status character string value
		protected string[] m_astrValue = new string[3] {"", "", ""};
		// Status long value
		protected long[] m_alValue = new long[3];

		//------------------------------------------------------------------------------
		/// <summary> Construct </summary>
		/// <param name="iIndex">Index</param>
		/// <param name="strSystemName">System Name</param>
		/// <param name="strUserName">User Name</param>
		/// <param name="strCategory">Category</param>
		/// <remarks> 
		/// Construct
		/// </remarks>
		//------------------------------------------------------------------------------
		public ItemProperty(int iIndex, string strSystemName, string strUserName, string strCategory)
		{
			// The index is kept as given; nothing here checks it against other items.
			m_iIndex = iIndex;
			m_strSystemName = strSystemName;
			m_strUserName = strUserName;
			m_strCategory = strCategory;
			m_strGroup = "Equipment";
			// Data type codes: 11 is text, 12 is a number held as int, 13 is an hours value held
			// as long. A new item is text until SetProperties key 103 says otherwise.
			m_iDataType = 11;
			m_strDefine = "UPOS";
			// Count-up target defaults to "Service"; key 105 replaces it.
			m_strCount = "Service";
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of system it </summary>
		/// <returns> System name</returns>
		/// <remarks> 
		/// Confirmation of system it
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetSystemName()
		{
			return m_strSystemName;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of index </summary>
		/// <returns> Index </returns>
		/// <remarks> 
		/// Confirmation of index
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual int GetIndex()
		{	
			return m_iIndex;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of describing category </summary>
		/// <returns> Describing category</returns>
		/// <remarks> 
		/// Confirmation of describing category
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetCategory()
		{
			return m_strCategory;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of user name </summary>
		/// <returns> User name</returns>
		/// <remarks> 
		/// Confirmation of user name
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetUserName()
		{
			return m_strUserName;
		}

		//------------------------------------------------------------------------------
		/// <summary> Confirmation of identification id </summary>
		/// <returns> Identification id</returns>
		/// <remarks> 
		/// Confirmation of identification id
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetConstID()
		{
			return m_strID;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of group </summary>
		/// <returns> Group </returns>
		/// <remarks> 
		/// Confirmation of group
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetGroup()
		{	
			return m_strGroup;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of data type </summary>
		/// <returns> Data type</returns>
		/// <remarks> 
		/// Confirmation of data type
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual int GetDataType()
		{
			return m_iDataType;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of define </summary>
		/// <returns> Define </returns>
		/// <remarks> 
		/// Confirmation of define
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetDefine()
		{
			return m_strDefine;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of count instance </summary>
		/// <returns> Count instance </returns>
		/// <remarks> 
		/// Confirmation of count instance
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetCountAt()
		{	
			return m_strCount;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of status capability retrieve </summary>
		/// <returns> Status capability retrieve </returns>
		/// <remarks> 
		/// Confirmation of status capability retrieve
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual bool GetCapRetrieve()
		{
			return m_bRetrieve;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of status capability update </summary>
		/// <returns> Status capability update </returns>
		/// <remarks> 
		/// Confirmation of status capability update
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual bool GetCapUpdate()
		{
			return m_bUpdate;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of status capability reset </summary>
		/// <returns> Status capability reset </returns>
		/// <remarks> 
		/// Confirmation of status capability reset
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual bool GetCapReset()
		{
			return m_bReset;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of save to XML file </summary>
		/// <returns> SaveXML </returns>
		/// <remarks> 
		/// Confirmation of save to XML file
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual bool GetSaveXML()
		{
			return m_bSaveXML;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of read command </summary>
		/// <returns> Read command </returns>
		/// <remarks> 
		/// Confirmation of read command
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetReadCommand()
		{
			return m_strReadCommand;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of update command </summary>
		/// <returns> Update command </returns>
		/// <remarks> 
		/// Confirmation of update command
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetUpdateCommand()
		{
			return m_strUpdateCommand;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of reset command </summary>
		/// <returns> Reset command </returns>
		/// <remarks> 
		/// Confirmation of reset command
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetResetCommand()
		{
			return m_strResetCommand;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of default value </summary>
		/// <returns> Default value </returns>
		/// <remarks> 
		/// Confirmation of default value
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetDefaultValue()
		{
			return m_strDefaultValue;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of failed value </summary>
		/// <returns> Failed value </returns>
		/// <remarks> 
		/// Confirmation of failed value
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string GetFailedValue()
		{
			return m_strFailedValue;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Confirmation of use capability </summary>
		/// <returns> Use capability </returns>
		/// <remarks> 
		/// Confirmation of use capability
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual bool GetSurely()
		{
			return m_bSurely;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Setting of item property </summary>
		/// <param name="iKey">Detail classification</param>
		/// <param name="strValue">Status value</param>
		/// <remarks> 
		/// Setting of item property
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void  SetProperties(int iKey, string strValue)
		{
			// Keys 101 to 115 map to fields; any other key is ignored without error. A null
			// strValue throws on keys 103, 106 to 109 and 115, which call methods on it.
			switch (iKey)
			{
				case 101: 
					m_strID = strValue;
					break;
				
				case 102: 
					m_strGroup = strValue;
					break;
				
				case 103: 
					// Only the exact, case-sensitive words "String", "Numeric" and "Hours" change
					// the type; anything else leaves the current type unchanged.
					if (strValue.Equals("String"))
					{
						m_iDataType = 11;
					}
					else if (strValue.Equals("Numeric"))
					{
						m_iDataType = 12;
					}
					else if (strValue.Equals("Hours"))
					{
						m_iDataType = 13;
					}
					break;
				
				case 104: 
					m_strDefine = strValue;
					break;

                case 110:
					m_strDefaultValue = strValue;
					break;
				
				case 111:
					m_strFailedValue = strValue;
					break;
				
				case 105: 
					m_strCount = strValue;
					break;
				
				case 106: 
					// Only "true" in any letter case sets the flag; every other text, including
					// "1" or "yes", clears it.
					m_bRetrieve = strValue.ToLower().Equals("true");
					break;
				
				case 107: 
					m_bUpdate = strValue.ToLower().Equals("true");
					break;
				
				case 108: 
					m_bReset = strValue.ToLower().Equals("true");
					break;
				
				case 109: 
					m_bSaveXML = strValue.ToLower().Equals("true");
					break;
				
				case 112: 
					m_strReadCommand = strValue;
					break;
				
				case 113: 
					m_strUpdateCommand = strValue;
					break;
				
				case 114: 
					m_strResetCommand = strValue;
					break;
				
				case 115: 
					m_bSurely = strValue.ToLower().Equals("true");
					break;
			}
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Setting of data </summary>
		/// <param name="iKind">Data index</param>
		/// <param name="strValue">Data</param>
		/// <remarks> 
		/// Setting of data
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void  SetData(int iKind, string strValue)
		{
			// The stored slot depends on the current data type, so set the type before data;
			// changing the type later leaves old values in the other arrays, unseen by the
			// getters.
			switch (m_iDataType)
			{
				case 11: 
					// iKind indexes three-element arrays, so only 0, 1 and 2 are valid; others
					// throw IndexOutOfRangeException.
					m_astrValue[iKind] = strValue;
					break;
				
				case 12: 
					try
					{
						// Int32.Parse rejects anything past int range, so the OverflowException
						// branch runs before ReviseValue sees the value, and a large negative text
						// still ends as Int32.MaxValue.
						long lTemp = System.Int32.Parse(strValue);
						m_aiValue[iKind] = ReviseValue(lTemp);
					}
					catch (System.FormatException)
					{
						// Unparsable text, including an empty string, counts as zero. A null
						// string throws ArgumentNullException, which is not caught here.
						m_aiValue[iKind] = 0;
					}
					catch (System.OverflowException)
					{
						// Any out-of-range text saturates to the maximum, whatever its sign.
						m_aiValue[iKind] = System.Int32.MaxValue;
					}
					break;
				
				case 13: 
					try
					{
						m_alValue[iKind] = System.Int64.Parse(strValue);
					}
					catch (System.FormatException)
					{
						// Unparsable hours text counts as zero; out-of-range text saturates to
						// Int64.MaxValue.
						m_alValue[iKind] = 0L;
					}
					catch (System.OverflowException)
					{
						m_alValue[iKind] = System.Int64.MaxValue;
					}
					break;
				
				default: 
					break;
				
			}
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Setting of data </summary>
		/// <param name="iKind">Data index</param>
		/// <param name="iValue">Integer value</param>
		/// <remarks> 
		/// Setting of data
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void SetData(int iKind, int iValue)
		{
			switch (m_iDataType)
			{
				case 11: 
					// A text item stores the number in its decimal text form, replacing what was
					// there.
					m_astrValue[iKind] = System.Convert.ToString(iValue);
					break;
				
				case 12: 
					m_aiValue[iKind] = iValue;
					break;
				
				case 13: 
					m_alValue[iKind] = iValue;
					break;
				
				default: 
					break;
				
			}
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Setting of data </summary>
		/// <param name="iKind">Data index</param>
		/// <param name="lValue">Long value</param>
		/// <remarks> 
		/// Setting of data
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void  SetData(int iKind, long lValue)
		{
			switch (m_iDataType)
			{
				case 11: 
					m_astrValue[iKind] = System.Convert.ToString(lValue);
					break;
				
				case 12: 
					// A long is clamped to int range, e.g. 3000000000 stores 2147483647.
					m_aiValue[iKind] = ReviseValue(lValue);
					break;
				
				case 13: 
					m_alValue[iKind] = lValue;
					break;
				
				default: 
					break;
				
			}
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Up data </summary>
		/// <param name="iKind">Data index</param>
		/// <param name="iValue">Integer value</param>
		/// <remarks> 
		/// Up data
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void CountData(int iKind, int iValue)
		{
			switch (m_iDataType)
			{
				case 11: 
					// For a text item the counter is not added: the text is replaced by the count
					// value itself.
					m_astrValue[iKind] = System.Convert.ToString(iValue);
					break;
				
				case 12: 
					// The addition is done in long, so ReviseValue clamps the sum into int range.
					m_aiValue[iKind] = ReviseValue((long) m_aiValue[iKind] + iValue);
					break;
				
				case 13: 
					// Hours values add without clamping and wrap at Int64 limits.
					m_alValue[iKind] += iValue;
					break;
				
				default: 
					break;
				
			}
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Up data </summary>
		/// <param name="iKind">Data index</param>
		/// <param name="lValue">Long value</param>
		/// <remarks> 
		/// Up data
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void CountData(int iKind, long lValue)
		{
			switch (m_iDataType)
			{
				case 11: 
					m_astrValue[iKind] = System.Convert.ToString(lValue);
					break;
				
				case 12: 
					// The increment is clamped first, and the sum is done in long before the
					// second clamp.
					int iTemp = ReviseValue(lValue);
					m_aiValue[iKind] = ReviseValue((long) m_aiValue[iKind] + iTemp);
					break;
				
				case 13: 
					m_alValue[iKind] += lValue;
					break;
				
				default: 
					break;
				
			}
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Acquisition of integer value </summary>
		/// <param name="iKind">Data index</param>
		/// <returns>Integer value</returns>
		/// <remarks> 
		/// Acquisition of integer value
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual int ConvertInteger(int iKind)
		{
			int iRet = 0;
			
			switch (m_iDataType)
			{
				case 11: 
					try
					{
						// Text that is not a number reads as 0; out-of-range text reads as
						// Int32.MaxValue, even for negative text.
						iRet = System.Int32.Parse(m_astrValue[iKind]);
					}
					catch (System.FormatException)
					{
						iRet = 0;
					}
					catch (System.OverflowException)
					{
						iRet = System.Int32.MaxValue;
					}
					break;
				
				case 12: 
					iRet = m_aiValue[iKind];
					break;
				
				case 13: 
					// The cast keeps the low 32 bits, so hours above Int32.MaxValue come back as
					// wrapped or negative numbers.
					iRet = (int) m_alValue[iKind];
					break;
				
				default: 
					break;
				
			}
			
			return iRet;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Acquisition of string value </summary>
		/// <param name="iKind">Data index</param>
		/// <returns>String value</returns>
		/// <remarks> 
		/// Acquisition of string value
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual string ConvertString(int iKind)
		{
			// An unknown data type yields an empty string.
			string strRet = "";
			
			switch (m_iDataType)
			{
				case 11: 
					// May return null if SetData stored a null text.
					strRet = m_astrValue[iKind];
					break;
				
				case 12: 
					strRet = System.Convert.ToString(m_aiValue[iKind]);
					break;
				
				case 13: 
					strRet = System.Convert.ToString(m_alValue[iKind]);
					break;
				
				default: 
					break;
				
			}
			
			return strRet;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Acquisition of long value </summary>
		/// <param name="iKind">Data index</param>
		/// <returns>long value</returns>
		/// <remarks> 
		/// Acquisition of long value
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual long ConvertLong(int iKind)
		{
			// An unknown data type yields 0.
			long lRet = 0L;
			
			switch (m_iDataType)
			{
				case 11: 
					try
					{
						lRet = System.Int64.Parse(m_astrValue[iKind]);
					}
					catch (System.FormatException)
					{
						lRet = 0L;
					}
					catch (System.OverflowException)
					{
						lRet = System.Int64.MaxValue;
					}
					break;
				
				case 12: 
					lRet = m_aiValue[iKind];
					break;
				
				case 13: 
					lRet = m_alValue[iKind];
					break;
				
				default: 
					break;
				
			}
			
			return lRet;
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Clear of data </summary>
		/// <param name="iKind">Data index</param>
		/// <remarks> 
		/// Clear of data
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void Clear(int iKind)
		{
			switch (m_iDataType)
			{
				case 11: 
					// A text item clears to an empty string.
					m_astrValue[iKind] = new System.Text.StringBuilder("").ToString();
					break;
				
				case 12: 
					m_aiValue[iKind] = 0;
					break;
				
				case 13: 
					m_alValue[iKind] = 0L;
					break;
				
				default: 
					break;
				
			}
		}

        /// <summary>
        /// To be corrected because of Int the range of the value after a calculation.
        /// </summary>
        /// <param name="lValue">Value of the correction object</param>
        /// <returns>The value after it corrects</returns>
		protected virtual int ReviseValue(long lValue)
		{
			// Clamps a long into int range: 5000000000 gives 2147483647, -5000000000 gives
			// -2147483648, 42 stays 42.
			int iRet = 0;
			
			if (lValue >= System.Int32.MaxValue)
			{
				iRet = System.Int32.MaxValue;
			}
			else if (lValue <= System.Int32.MinValue)
			{
                iRet = System.Int32.MinValue;
            }
			else
			{
				iRet = (int) lValue;
			}
			
			return iRet;
		}
	}
}
