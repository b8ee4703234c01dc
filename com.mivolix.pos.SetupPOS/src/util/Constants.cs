using System;
using System.Collections;
using com.mivolix.pos.SetupPOS.prop;

namespace com.mivolix.pos.SetupPOS.util
{
	internal class Constants
	{
		// Default value
		internal const string	DEFAULT_LOCALE					= "en-US";

		// Time format
		internal const string	FORMAT_TIME						= "yyyy-MM-dd '@' HH:mm:ss";

		// PropertyName(Used at CC)
		internal const string	ALIAS							= "LogicalName.Name";
		internal const string	SERVICE_OBJECT_TYPE				= "ServiceObject.Type";
		internal const string	SERVICE_OBJECT_NAME				= "ServiceObject.Name";
		internal const string	PARENT_DEVICE					= "PhysicalPrinterName";
		internal const string	PORT_INTERFACE_NAME				= "PortInterfaceName";
		internal const string	PORTNAME						= "PortName";
		internal const string	PORT_NAME_TYPE					= "PortNameType";
		internal const string	AUTOSCALING						= "AutoScaling";
		internal const string	PAPERSIZE						= "RecPaperSize";

		// Type of PortName
		internal const string	SERIAL							= "Serial";
		internal const string	PARALLEL						= "Parallel";
		internal const string	USB								= "USB";
		internal const string	ETHERNET						= "Ethernet";
		internal const string	WIRELESS						= "Wireless";
		internal const string	KEYBOARD						= "Keyboard";
		internal const string	BLUETOOTH						= "Bluetooth";

		// Invalid value
		internal const int	DYNAMIC_INVALID_VALUE			= -1;

		// Folder & file
		internal const string	FOLDER_SETUPXML					= "SetupXML.SetupXML.";
		/// <summary>
		/// Built on the folder prefix, so this name reads as a dotted resource path rather than a
		/// file system path.
		/// </summary>
		internal const string	CHANGE_LDN_FILE					= FOLDER_SETUPXML + "ChangeLDNDialog.xml";

		// Registry
		internal const string		REGISTRY_SUBKEY					= "SOFTWARE\\POSfor.NET\\ControlAssemblies";
		/// <summary>
		/// The same subkey under the 32-bit view used by the registry redirection on 64-bit
		/// Windows.
		/// </summary>
		internal const string		REGISTRY_SUBKEY_WOW6432NODE		= "SOFTWARE\\Wow6432Node\\POSfor.NET\\ControlAssemblies";
		internal const string		REGISTRY_VALUE					= "EPSONSOs";
		internal const string		TRACE_FOOTER					= "\\trace";

		// ePURAS
		internal const string	EPURAS_EPURASSUPPORT			= "EPurasSupport";
		internal const string	EPURAS_LOGICALPORTINTERFACENAME	= "LogicalPortInterfaceName";
		internal const string	EPURAS_LOGICALPORTNAME			= "LogicalPortName";
		internal const string	EPURAS_TRUE						= "TRUE";
		internal const int		EPURAS_PORT_SERIAL				= 0;

		internal const string	CORE_VERSION					= "CoreVersion";

		// Devices
		internal const string	LINEDISPLAY						= "LineDisplay";
		internal const string	CASHDRAWER						= "CashDrawer";
		// Mode
		internal const string	CREATE_PORT						= "CreatePort";
		internal const string 	LOGICALPORTNAME_OBJECT 			= "logicalportname";
		internal const string 	PHYSICAL_DEVICE 				= "PhysicalDevice";
	}

	// The Locale comparator class to sort by specify Locale string.
	public class LocaleComparator : IComparer
	{
		// Locale strings
		internal string	m_strDefaultString		= "";
		internal string	m_strDefaultLanguage	= "";
		internal string	m_strDefaultCountry		= "";

		// Constracter
		public LocaleComparator(string strDefaultLocale)
		{
			// Only one or two parts are kept; a locale with more hyphen-separated parts leaves all
			// three fields empty, so StartsWith and EndsWith then match every string and Compare
			// ranks non-empty entries as equal.
			string[] strLoclaes = strDefaultLocale.Split('-');
			switch (strLoclaes.Length)
			{
				// With no country part the country stays empty, so every string ends with it and
				// the country rules below never separate two entries.
				case 1:
					m_strDefaultLanguage	= strLoclaes[0];
					m_strDefaultString		= m_strDefaultLanguage;
					break;
				case 2:
					m_strDefaultLanguage	= strLoclaes[0];
					m_strDefaultCountry		= strLoclaes[1];
					m_strDefaultString		= m_strDefaultLanguage + "-" + m_strDefaultCountry;
					break;
				default:
					break;
			}
		}

		// Compare method for IComparer
		// Comparing according to DefaultLocale.
		// Locale is sorted by the nearness of DefaultLocale.
		// ex)DefaultLocale: ja-JP   sort: ja-JP > ja > de-DE > ...
		// ex)DefaultLocale: de      sort: de > de-DE ja > ...
		public virtual int Compare(object objFirst, object objSecond)
		{
			// Both items must be strings; any other type throws InvalidCastException, and a null
			// item throws on the Equals call below.
			string strFirst		= (string)objFirst;
			string strSecond	= (string)objSecond;

			// ex) "ja-JP" == "ja-JP"
			if (strFirst.Equals(strSecond))
			{
				return 0;
			}

			// Equals DefaultLocale ("strDefaultString")
			// ex) DefaultLocale = "ja-JP", strFirst = "ja-JP"
			if (strFirst.Equals(m_strDefaultString))
			{
				// An exact match with the whole default locale outranks every other entry, e.g.
				// with "ja-JP" it sorts before "ja".
				return -1;
			}
			if (strSecond.Equals(m_strDefaultString))
			{
				return 1;
			}

			// Exists a same language is within DefaultLocale.
			if (strFirst.StartsWith(m_strDefaultLanguage) && strSecond.StartsWith(m_strDefaultLanguage))
			{
				// return -1 if Equals DefaultLanguage ("strDefaultLanguage")
				if (strFirst.Equals(m_strDefaultLanguage))
				{
					// Within the default language the bare language code comes first, e.g. "ja"
					// before "ja-JP" when the default is "ja-JP".
					return -1;
				}
				if (strSecond.Equals(m_strDefaultLanguage))
				{
					return 1;
				}
				// return -1 if starts with DefaultLanguage ("strDefaultLanguage")
				// ex)DefaultLocale = "ja", strFirst = "ja-JP"
				if (strFirst.StartsWith(m_strDefaultLanguage))
				{
					// Both items passed the StartsWith test above, so two variants such as
					// "ja-JP" and "ja-XX" rank as equal.
					return 0;
				}
				if (strSecond.StartsWith(m_strDefaultLanguage))
				{
					return 1;
				}
			}
			// others
			else
			{
				// Only one of the two shares the default language, and that one sorts first
				// whatever its country.
				if (strFirst.StartsWith(m_strDefaultLanguage))
				{
					return -1;
				}
				if (strSecond.StartsWith(m_strDefaultLanguage))
				{
					return 1;
				}

				// Exists a same country is within DefaultLocale
				if (strFirst.EndsWith(m_strDefaultCountry) && strSecond.EndsWith(m_strDefaultCountry))
				{
					// return -1 if Equals DefaultCountry ("strDefaultCountry")
					if (strFirst.Equals(m_strDefaultCountry))
					{
						// Matches only when an entry is exactly the country code, e.g. "JP" with
						// default "ja-JP".
						return -1;
					}
					if (strSecond.Equals(m_strDefaultCountry))
					{
						return 1;
					}
					// return -1 if ends with DefaultCountry ("strDefaultCountry")
					// ex)DefaultLocale = "JP", strFirst = "ja-JP"
					if (strFirst.EndsWith(m_strDefaultCountry))
					{
						// As above, both entries end with the default country here, so they rank
						// as equal.
						return 0;
					}
					if (strSecond.EndsWith(m_strDefaultCountry))
					{
						return 1;
					}
				}
				// others
				else
				{
					// A prefix or suffix match on the raw text, not on parts, so "jav" starts with
					// "ja" and counts as the same language.
					if (strFirst.EndsWith(m_strDefaultCountry))
					{
						return -1;
					}
					if (strSecond.EndsWith(m_strDefaultCountry))
					{
						return 1;
					}
				}
			}

			// others
			return 0;
		}
	}
}
