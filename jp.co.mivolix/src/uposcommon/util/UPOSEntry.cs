namespace jp.co.mivolix.uposcommon.util
{
	using System;
	using System.Runtime;
	using System.Text;
	using System.Collections;
	using System.IO;
	using System.Reflection;
	using jp.co.mivolix.uposcommon.util;

	/// <summary>
	/// This class discloses UPOS related interfaces.
	/// </summary>
	public class UPOSEntry
	{
		/// <summary>
		/// Base information for all response.<br>
		/// </summary>
		protected BaseConfigProperties m_objEntry = null;

		/// <summary>
		/// Constructor. <br>
		/// Initialize member variables.
		/// </summary>
		public UPOSEntry()
		{
		}

		/// <summary>
		/// Transparency of the object "UPOSEntry".<br>
		/// Handling confirms whether the response may be performed.<br>
		/// </summary>
		/// <exception cref="UPOSEntryException">(ErrorCode:4) - ENTRY_ERROR_NOT_ENTRY<br>
		///     No select entry.
		/// </exception>
		protected virtual void CheckEntry()
		{
			// Typed getters call this after validating the name, so an empty name is reported
			// before a missing entry.
			if(m_objEntry == null)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_NOT_ENTRY, "No select entry.");
			}
        }


        /// <summary>
		/// Entry information(BaseConfigProperties) is created.<br>
		/// Entry information selection
		/// </summary>
		/// <param name="objService">[IN] Inheritance Class Of BaseConfigProperties</param>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):objService is null.
		/// </exception>
		public virtual void CreateEntry(BaseConfigProperties objService)
		{
			if(objService == null)
			{
				// A null argument leaves any previously selected entry in place.
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}
			// Replaces the current entry; all later getters read from this object.
			m_objEntry = objService;
		}

		/// <summary>
		/// Gets the number of the property which selected entry information provides.<br>
		/// </summary>
		/// <returns>Number of property</returns>
		/// <exception cref="UPOSEntryException">(ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual int GetPropertyCount()
		{
			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			// The base class always reports zero once an entry is selected.
			return 0;
		}
		
		/// <summary>
		/// Gets the names of the property which selected entry information provides.<br>
		/// </summary>
		/// <returns>String Array of property name</returns>
		/// <exception cref="UPOSEntryException">(ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual String[] GetPropertyNames()
		{
			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			// Only sub class processing.
			return new String[0];
		}
		
		/// <summary> Getting property value.</summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value( Can narrow table with inheritance object. )</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual System.Object GetValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			// Only deviceCategory is rewritten; every other value is returned as the entry gives
			// it.
			string strUpdateVal = m_objEntry.GetPropertyValue(strPropertyName);
			// Comparisons are case-sensitive. Example: "PosPrinter" becomes "POSPrinter", "Msr"
			// becomes "MSR", "PinPad" becomes "PINPad", and "msr" stays unchanged. A null value
			// for this name throws NullReferenceException.
			if(strPropertyName.Equals("deviceCategory") == true)
			{
				if ( strUpdateVal.StartsWith("Pos") == true)
				{
					// Replace changes every occurrence of "Pos", not only the prefix.
					strUpdateVal = strUpdateVal.Replace("Pos","POS");
				}
				else if ( strUpdateVal.Equals("Micr") == true
					 || strUpdateVal.Equals("Msr") == true
					 || strUpdateVal.Equals("Cat") == true)
				{
					strUpdateVal = strUpdateVal.ToUpper();
				}
				else if ( strUpdateVal.Equals("PinPad") == true)
				{
					strUpdateVal = "PINPad";
				}
			}
			
			return strUpdateVal;
		}
		
		/// <summary>
		/// Gets the string type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual System.String GetStringValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
                throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			String strVal = "";

			try
			{
				// Every failure from GetValue, including a null value or an exception from an
				// override, is rethrown with ENTRY_ERROR_PARAM; the original code is lost, the
				// message kept.
				strVal = GetValue(strPropertyName).ToString();
			}
			catch(System.Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}

			return strVal;
		}
		
		/// <summary>
		/// Gets the integer type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual int GetIntValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			int iVal = 0;

			try
			{
				// Convert.ToInt32 uses the current culture, allows surrounding white space and a
				// sign, and rejects decimals, so "3.0" or a value beyond Int32 becomes
				// ENTRY_ERROR_PARAM.
				iVal = Convert.ToInt32(GetStringValue(strPropertyName));
			}
			catch(Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}

			return iVal;
		}
		
		/// <summary>
		/// Gets the long type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual long GetLongValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			long lVal = 0L;

			try
			{
				// Same parsing rules as GetIntValue, with the Int64 range.
				lVal = Convert.ToInt64(GetStringValue(strPropertyName));
			}
			catch(Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}

			return lVal;
		}
		
		/// <summary>
		/// Gets the double type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual double GetDoubleValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			double dVal = 0;

			try
			{
				// Parsing follows the current thread culture, so "1.5" can fail or be read as 15
				// where the comma is the decimal separator.
				dVal = Convert.ToDouble(GetStringValue(strPropertyName));
			}
			catch(Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}

			return dVal;
		}
		
		/// <summary>
		/// Gets the float type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual float GetFloatValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			float fVal = 0;

			try
			{
				// Same culture dependence as GetDoubleValue.
				fVal = Convert.ToSingle(GetStringValue(strPropertyName));
			}
			catch(Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}

			return fVal;
		}

		/// <summary>
		/// Gets the short type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual short GetShortValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			short sVal = 0;

			try
			{
				// Accepts -32768 to 32767; "40000" becomes ENTRY_ERROR_PARAM.
				sVal = Convert.ToInt16(GetStringValue(strPropertyName));
			}
			catch(Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}

			return sVal;
		}

		/// <summary>
		/// Gets the boolean type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual bool GetBooleanValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			bool blOut = false;
			bool f_result = false;

			try
			{
				// "true" and "false" match in any letter case; anything else falls through to the
				// numeric parse in finally.
				String strVal = (GetStringValue(strPropertyName)).ToLower();

				if(strVal.Equals("true") == true)
				{
					f_result = true;
					blOut = true;
				}
				else if(strVal.Equals("false") == true)
				{
					f_result = true;
					blOut = false;
				}
			}
			catch(Exception)
			{

			}
			finally
			{
				// Reached both for unmatched text and for a failed string read. Examples: "TRUE"
				// is true, "0" false, "2" true, "yes" throws ENTRY_ERROR_PARAM.
				if(f_result == false)
				{
					try
					{
						int iVal = GetIntValue(strPropertyName);
						blOut = (iVal != 0);
					}
					catch(Exception e)
					{
						throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
					}
				}
			}
			return blOut;
		}

		/// <summary>
		/// Gets the character type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual char GetCharValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			char cOut = (char)0;

			try
			{
				char[] strVal = (GetStringValue(strPropertyName)).ToCharArray();
				// An empty value yields '\0'; longer values keep only the first character, so
				// "abc" gives 'a'.
				if(strVal.Length != 0)
				{
					cOut = strVal[0];
				}
			}
			catch(Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}
			return cOut;
		}
		
		/// <summary>
		/// Gets the byte(colored code) type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual byte GetByteValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			byte byVal = 0;

			try
			{
                // Accepts decimal 0 to 255 only; "256" or "0xFF" becomes ENTRY_ERROR_PARAM.
                byVal = Convert.ToByte(GetStringValue(strPropertyName));
			}
			catch(Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}

			return byVal;
		}

		/// <summary>
		/// Gets the URI type value of the property value which selected entry information provides.<br>
		/// </summary>
		/// <param name="strPropertyName">[IN] Property name</param>
		/// <returns>Setting value</returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):strPropertyName is null or empty(length = 0).</exception>
		/// <exception cref="UPOSEntryException">(ErrorCode:1):ENTRY_ERROR_PARAM<br>
		/// Parsing error.<br>
		/// (ErrorCode:3):ENTRY_ERROR_NOT_LOAD<br>
		/// Information have not been loaded.<br>
		/// (ErrorCode:4):ENTRY_ERROR_NOT_ENTRY<br>
		/// Information have not been selected entry.
		/// </exception>
		public virtual System.Uri GetUriValue(System.String strPropertyName)
		{
			if( string.IsNullOrEmpty(strPropertyName) == true)
			{
				throw new IllegalParameterException(UPOSEntryConst.ENTRY_ERROR_PARAM);
			}

			// Transparency of entry is confirmed. (Exception)
			CheckEntry();

			Uri oUriCn = null;
			
			try
			{
				// A relative path is not an absolute URI and raises UriFormatException, rethrown
				// as ENTRY_ERROR_PARAM.
				oUriCn = new Uri(GetStringValue(strPropertyName));
			}
			catch(Exception e)
			{
				throw new UPOSEntryException(UPOSEntryConst.ENTRY_ERROR_PARAM, e.Message);
			}

			return oUriCn;
		}
		
		/// <summary>
		/// It updates on information by the setting parameter of each Coordination app component that comes under the specification of the host device.<br>
		/// </summary>
		/// <returns>
		/// New value table (key:Device name(string) value:Device setting value(string))
		/// </returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):Consistency strPropertyName not acquired.</exception>
		public virtual System.Collections.Hashtable UpdateEntry()
		{
			// Device name that selects entry
			// Product name is omitted.
            string strFileName = "jp.co.mivolix.uposcommon.Resources." + GetStringValue("PhysicalDevice") + ".txt";

			//Read-only file stream.
			StreamReader objReader = new StreamReader(
                										Assembly.GetExecutingAssembly().GetManifestResourceStream(strFileName),
                										System.Text.Encoding.UTF8);
			// The resource name comes from PhysicalDevice, e.g. "X" gives
			// "jp.co.mivolix.uposcommon.Resources.X.txt", and must match an embedded resource
			// exactly. With no match the stream is null, the StreamReader constructor throws
			// ArgumentNullException, and it propagates.
			String strLimitStr = objReader.ReadToEnd();

            String[] strSeparate = { "\r\n" };
			// Lines split only on CRLF, so an LF-only file is one line. The loop skips the last
			// element, which is empty when the text ends with CRLF; otherwise the final line is
			// ignored. Each earlier line needs '=': a line without one, even a blank one, throws
			// ArgumentOutOfRangeException, and a repeated key throws ArgumentException. Only the
			// first '=' splits, so "a=b=c" maps "a" to "b=c", untrimmed.
			String[] strAllLine = strLimitStr.Split(strSeparate, StringSplitOptions.None);

			//Create table of new property value.
			Hashtable objPropertyHash = new Hashtable(0);

			// Setting information line.
			for (int i = 0; i < strAllLine.Length - 1; i++)
			{
				// Device difference property = setting value
				int iIndex = strAllLine[i].IndexOf("=");

				// Get Device name and Device setting value.
				objPropertyHash.Add(strAllLine[i].Substring(0, iIndex), strAllLine[i].Substring(iIndex+1));
			}

			return objPropertyHash;
		}
		
		/// <summary>
		/// It updates on information by the setting parameter of each Coordination app component that comes under the specification of the host device.<br>
		/// </summary>
		/// <returns>
		/// New value table (key:Device name(string) value:Device setting value(string))
		/// </returns>
		/// <exception cref="IllegalParameterException">(ErrorCode:1):Consistency strPropertyName not acquired.</exception>
		public virtual System.Collections.Hashtable UpdateEntryForHydra()
		{
			// Device name that selects entry
			// Product name is omitted.
			
			try
			{
				// Same parsing as UpdateEntry but keyed by PhysicalPrinterName. Any failure,
				// including no entry, a missing resource or a malformed line, returns null instead
				// of throwing, so callers must test for null.
				String strFileName = "jp.co.mivolix.uposcommon.Resources." + GetStringValue("PhysicalPrinterName") + ".txt";

				//Read-only file stream.
				StreamReader objReader = new StreamReader(
					Assembly.GetExecutingAssembly().GetManifestResourceStream(strFileName),
					System.Text.Encoding.UTF8);
				String strLimitStr = objReader.ReadToEnd();

				String[] strSeparate = { "\r\n" };
				String[] strAllLine = strLimitStr.Split(strSeparate, StringSplitOptions.None);

				//Create table of new property value.
				Hashtable objPropertyHash = new Hashtable(0);

				// Setting information line.
				for (int i = 0; i < strAllLine.Length - 1; i++)
				{
					// Device difference property = setting value
					int iIndex = strAllLine[i].IndexOf("=");

					// Get Device name and Device setting value.
					objPropertyHash.Add(strAllLine[i].Substring(0, iIndex), strAllLine[i].Substring(iIndex+1));
				}

				return objPropertyHash;
			}
			catch(Exception)
			{
				return null;
			}			
		}
	}
}
