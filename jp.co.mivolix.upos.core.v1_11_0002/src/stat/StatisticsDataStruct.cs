using System;

using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.stat {
	/// <summary>
	/// Statistic Contents Class
	/// </summary>
	/// <since>1.10</since>
	public class StatisticsDataStruct 
	{
		/*----- Instance variables -----*/
		#region Class instance variables
		/// <summary>
		/// Statistic class name.
		/// </summary>
		protected	string		m_strStatisticsClassName	 = "";

		/// <summary>
		/// Assembly name.
		/// </summary>
		protected	string		m_strAssemName				 = "";

		/// <summary>
		/// Device name.
		/// </summary>
		protected	string		m_strPhysicalDeviceName		 = "";
			
		/// <summary>
		/// UPOS Version.
		/// </summary>
		protected	string		m_strUPOSVersion			 = "";

		/// <summary>
		/// CommDevice Internet type.
		/// </summary>
		protected	int			m_iPortType					 = -1; 
		#endregion

		#region Device information
		/// <summary>
		/// Serial Number.
		/// </summary>
		protected	string		m_strSerialNumber			 = "";
		
		/// <summary>
		/// Name of Manufacturer.
		/// </summary>
		protected	string		m_strManufacturerName		 = "";
		
		/// <summary>
		/// Manucfaturing date.
		/// </summary>
		protected	string		m_strManufacturerDate		 = "";
		
		/// <summary>
		/// Firmware Version.
		/// </summary>
		protected	string		m_strFirmwareVersion		 = "";
		
		/// <summary>
		/// Revision of Unit.
		/// </summary>
		protected	string		m_strDeviceRivision			 = "";
		
		/// <summary>
		/// Interface name.
		/// </summary>
		protected	string		m_strInterfaceName			 = "";
		#endregion

		/// <summary>
		/// Operate Directory Path.
		/// </summary>
		protected	string		m_strDirectoryPath			 = "";


		/*----- StatisticsStruct Method -----*/
		#region Accessor
		/// <summary>
		/// Acquire the class name.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Name of Class
		/// </returns>
		public virtual string GetClassName() {
			// Returns an empty string until a non-empty name has been set.
			return m_strStatisticsClassName;
		}
	
		/// <summary>
		/// Set up the class name.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strClassName">
		///         Name of Device Class
		/// </param>
		public virtual void SetClassName(string strClassName) {
			// Null or empty input is ignored and the previous value is kept, so these setters can
			// never clear a field back to empty; the same rule holds for every setter below that
			// tests Length.
			if (strClassName != null && strClassName.Length > 0) {
				m_strStatisticsClassName = strClassName;
			}
		}

		/// <summary>
		/// Acquire the ASSEMBLY name.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Name of Assembly
		/// </returns>
		public virtual string GetAssemName() {
			return m_strAssemName;
		}
	
		/// <summary>
		/// Set up the ASSEMBLY NAME.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strAssemName">
		///         Name of Assembly
		/// </param>
		public virtual void SetAssemName(string strAssemName) {
			if (strAssemName != null && strAssemName.Length > 0) {
				m_strAssemName = strAssemName;
			}
		}

		/// <summary>
		/// Acquire the physical device name.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Physical device name
		/// </returns>
		public virtual string GetPhysicalName() {
			return m_strPhysicalDeviceName;
		}
	
		/// <summary>
		/// Set up the physical device name.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strPhysicalName">
		///         Physical device name.
		/// </param>
		public virtual void SetPhysicalName(string strPhysicalName) {
			// Unlike the class, assembly, maker and date setters, this value is cut at the first
			// null character before it is stored.
			if (strPhysicalName != null && strPhysicalName.Length > 0) {
				m_strPhysicalDeviceName = this.RemoveNullCharactor(strPhysicalName);
			}
		}

		/// <summary>
		/// Acquire the serial number.
		/// The null character is eliminated.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Serial number.
		/// </returns>
		public virtual string GetSerialNumber() {
			return m_strSerialNumber;
		}
	
		/// <summary>
		/// Set up the serial number.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strSerialNumber">
		///         serial number
		/// </param>
		public virtual void SetSerialNumber(string strSerialNumber) {
			if (strSerialNumber != null && strSerialNumber.Length > 0) {
				m_strSerialNumber = this.RemoveNullCharactor(strSerialNumber);
			}
		}

		/// <summary>
		/// Acquire the maker name.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Maker name
		/// </returns>
		public virtual string GetManufacturerName() {
			return m_strManufacturerName;
		}
	
		/// <summary>
		/// Set up the maker name.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strManufacturerName">
		///         Maker name.
		/// </param>
		public virtual void SetManufacturerName(string strManufacturerName) {
			if (strManufacturerName != null && strManufacturerName.Length > 0) {
				// Stored as given, without null-character removal.
				m_strManufacturerName = strManufacturerName;
			}
		}

		/// <summary>
		/// Acquire the date of manufacture.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Manufacturer date 
		/// </returns>
		public virtual string GetManufacturerDate() {
			return m_strManufacturerDate;
		}
	
		/// <summary>
		/// Set up the date of manufacture.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strManufacturerDate">
		///         Manufacturer date 
		/// </param>
		public virtual void SetManufacturerDate(string strManufacturerDate) {
			if (strManufacturerDate != null && strManufacturerDate.Length > 0) {
				// Stored as given, without null-character removal.
				m_strManufacturerDate = strManufacturerDate;
			}
		}

		/// <summary>
		/// Acquire firmware version.
		/// The null character is eliminated.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Firmware version.
		/// </returns>
		public virtual string GetFirmwareVersion() {
			return m_strFirmwareVersion;
		}
	
		/// <summary>
		/// Set up the firmware version.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strFirmwareVersion">
		///         Firmware version
		/// </param>
		public virtual void SetFirmwareVersion(string strFirmwareVersion) {
			if (strFirmwareVersion != null && strFirmwareVersion.Length > 0) {
				m_strFirmwareVersion = this.RemoveNullCharactor(strFirmwareVersion);
			}
		}

		/// <summary>
		/// Acquire the device revision.
		/// The null character is eliminated.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Device revision.
		/// </returns>
		public virtual string GetDeviceRivision() {
			return m_strDeviceRivision;
		}
	
		/// <summary>
		/// Set up the device revision.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strDeviceRivision">
		///         Device revision.
		/// </param>
		public virtual void SetDeviceRivision(string strDeviceRivision) {
			if (strDeviceRivision != null && strDeviceRivision.Length > 0) {
				m_strDeviceRivision = this.RemoveNullCharactor(strDeviceRivision);
			}
		}

		/// <summary>
		/// Acquire the interface type.
		/// The null character is eliminated.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Interface type
		/// </returns>
		public virtual string GetInterfaceName() {
			return m_strInterfaceName;
		}
	
		/// <summary>
		/// Set up the interface type.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strInterfaceName">
		///         Interface type
		/// </param>
		public virtual void SetInterfaceName(string strInterfaceName) {
			if (strInterfaceName != null && strInterfaceName.Length > 0) {
				m_strInterfaceName = RemoveNullCharactor(strInterfaceName);
			}
		}

		/// <summary>
		/// Acquire the port type.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Port type
		/// </returns>
		public virtual int GetPortType() {
			return m_iPortType;
		}
	
		/// <summary>
		/// Set up the port type.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="iPortType">
		///         Port type
		/// </param>
		public virtual void SetPortType(int iPortType) {
			// -1 is the "not set" value the field starts with, so passing -1 leaves both the port
			// type and the interface name unchanged.
			if (iPortType != -1) {
				m_iPortType = iPortType;
				// iPortType is used directly as an index into DVS_STR_PORT_NAME, so any value
				// other than -1 must be a valid index there or the lookup throws; the interface
				// name is overwritten each time the port type is set.
				this.SetInterfaceName(StatisticsParserConst.DVS_STR_PORT_NAME[iPortType]);
			}
		}

		/// <summary>
		/// The UPOS version is acquired.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="bAppend">
		///         true : Minor version appendage
		///         false: No minor version appendage
		/// </param>
		/// <returns>
		///         UPOS version
		/// </returns>
		public virtual string GetUPOSVersion(bool bAppend) {
			string strTransitVersion = m_strUPOSVersion;
			if (bAppend) {
				// Appends a fixed ".0" minor part to whatever is stored, so a stored "1.11" is
				// returned as "1.11.0"; an empty stored value gives ".0".
				strTransitVersion = strTransitVersion + ".0";
			}
			return strTransitVersion;
		}
	
		/// <summary>
		/// Set up the UPOS version.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strUPOSVersion">
		///         UPOS version
		/// </param>
		public virtual void SetUPOSVersion(string strUPOSVersion) {
			// No null or empty check here: null is stored as is, and GetUPOSVersion(true) then
			// returns ".0", because concatenating null yields an empty string.
			m_strUPOSVersion = strUPOSVersion;
		}

		/// <summary>
		/// Acquire operate directory path.
		/// </summary>
		/// <since>1.10</since>
		/// <returns>
		///         Operate directory path
		/// </returns>
		public virtual string GetDirecoryPath() {
			return m_strDirectoryPath;
		}
	
		/// <summary>
		/// Set up operate directory path.
		/// </summary>
		/// <since>1.10</since>
		/// <param name="strPath">
		///         Operate directory path
		/// </param>
		public virtual void SetDirectoryPath(string strPath) {
			// Stored without any check, so null or empty replaces the current path.
			m_strDirectoryPath = strPath;
		}
		#endregion

		/// <summary>
		/// NULL LETTER TO LACK AND IT REMOVES
		/// </summary>
		/// <param name="strTrans">Before conversion String</param>
		/// <returns></returns>
		/// <since>1.10</since>
		protected virtual string RemoveNullCharactor(string strTrans){
			// Transmission information Transition
			string	strTransitValue	= "";

			// Works on the byte form of the string, so the cut point is a byte offset and not a
			// character index of the input.
			ByteArray	byteArray	= new ByteArray(strTrans);
			byte[]		bytes		= byteArray.GetBytes();
			int			iIndex		= 0;
			// Stops at the first zero byte; iIndex is then the count of bytes before it. For bytes
			// 41 42 00 43 the result has length 2.
			for(iIndex = 0; iIndex < bytes.Length; iIndex++){
				//NULL LETTER IS FOUND OUT
				if (bytes[iIndex] == 0){
					break;
				}
			}

			// The char buffer is sized to the full byte count, but only the first iIndex
			// characters become the string, so everything from the first zero byte onward is
			// dropped; with no zero byte, iIndex equals bytes.Length and every byte is kept.
			char[]	bychs = new char[bytes.Length];
			// Each byte is widened to one char, so the result holds one character per byte from
			// ByteArray.GetBytes rather than a decoded multi-byte string.
			bytes.CopyTo(bychs, 0);
			strTransitValue = new string(bychs, 0, iIndex);
			
			return strTransitValue;
		}
	}
}
