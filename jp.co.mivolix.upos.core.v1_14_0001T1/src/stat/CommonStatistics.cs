/*
 * Keeps per-category device statistics in an XML save file and serves the retrieve, update and
 * reset requests against them, polling the printer for the counters that the device itself keeps.
 * Each full request locks the instance and then the StatisticsProperty store. It reads the save
 * file (seeding an install date when that read throws), pulls device-kept values through
 * ReadAllDeviceData, applies its change, folds pending counts with EditSaveData and writes the
 * file back. Device reads send commands through the port control and wait for
 * NotifyPrinterResponse, which hands the reply over in m_abyResponseData while m_bSendFlag is set.
 * Counting calls such as CountData and SetPrintData change only the in-memory store until the next
 * full request writes it out.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat {
	/// <summary>
	/// Most public members return quietly while m_objProperty is null, which is the state before
	/// Open and after Close; GetStatisticsData does not check this.
	/// </summary>
	public class CommonStatistics:BaseStatistics {
		/// <summary>
		/// Passed to WritePort as the transmit timeout after a cast to int; 1000 unless a subclass
		/// changes it.
		/// </summary>
		protected long m_lTransmitTimeout = 1000;
		/// <summary>
		/// Set only when Open receives a non-null port control; without one no analyzer is created
		/// and device reads stay off unless SetGetDeviceDataFlag turns them on.
		/// </summary>
		protected BasePortControl m_objPortControl;

		protected pntr.init.BasePrinterInitialization m_objInitialize;
		/// <summary>
		/// Built in CreateInstance from the PrinterIO settings of the device XML; its listener
		/// feeds NotifyPrinterResponse, and DeleteInstance unregisters it and releases the factory
		/// instance for the port.
		/// </summary>
		protected pntr.io.BasePrinterResponseAnalyzer m_objAnalyzer;

		protected StatisticsDataStruct m_objDataStruct;
		/// <summary>
		/// Holds every item value and its metadata, and is also the lock shared by all reads and
		/// writes of statistics, so the instance must stay the same while a request runs.
		/// </summary>
		protected StatisticsProperty m_objProperty;
		/// <summary>
		/// Save file name without extension; ReadData and WriteData append ".xml" and place the
		/// file under m_strXMLDirectory.
		/// </summary>
		protected string m_strSaveFileName;
		protected string m_strXMLDirectory;

		/// <summary>
		/// Reply passed from the listener thread to GetDeviceData; WaitResponse sets it to null
		/// before each wait and polls until it is set again.
		/// </summary>
		protected byte[] m_abyResponseData;

		/// <summary>
		/// Counter behind GetOutputID; each command written gets the next value, so the first is 1.
		/// </summary>
		protected volatile int m_iOutputID;
		/// <summary>
		/// Set after a successful WritePort and cleared once a well-formed reply is captured, so
		/// replies that arrive while no command is outstanding are not kept.
		/// </summary>
		protected volatile bool m_bSendFlag;
		/// <summary>
		/// Last power state reported with response type 8; device reads run, and waits continue,
		/// only while it equals 2001.
		/// </summary>
		protected volatile int m_iPowerState = 2001;
		/// <summary>
		/// Highest reset counter accepted by NotifyInitialization; an end notice clears
		/// m_bInitialize only if its counter is at least this value.
		/// </summary>
		protected volatile int m_iResetCounter;
		/// <summary>
		/// True between an accepted start notice and its end notice; while set, ReadAllDeviceData
		/// skips the device and WaitResponse stops at once.
		/// </summary>
		protected volatile bool m_bInitialize;
		/// <summary>
		/// Enables device reads; set in CreateInstance when a port control is given, or through
		/// SetGetDeviceDataFlag, and clearing it makes WaitResponse return at its next check.
		/// </summary>
		protected bool m_bGetDeviceDataFlag;

		public CommonStatistics()
			: base() {

		}

		/// <summary>
		/// Hands the category and the device data struct to the store before values are read or
		/// saved; does nothing before Open.
		/// </summary>
		protected virtual void SetCommonProperties(string strCategory) {
			if (m_objProperty == null) {
				return;
			}
			m_objProperty.SetCommonProperties(strCategory,m_objDataStruct);
		}

		/// <summary>
		/// Pre-increments, so IDs run 1, 2, 3 and so on for the life of the instance.
		/// </summary>
		protected virtual int GetOutputID() {
			m_iOutputID ++;
			return m_iOutputID;
		}

		/// <summary>
		/// Runs under the instance lock, so Open and Close cannot interleave with a statistics
		/// request in progress.
		/// </summary>
		public virtual void Open(StatisticsDataStruct objDataStruct, BasePortControl objPortControl
															, string[] strCategories, string strSaveFileName) {
			lock(this) {
				CreateInstance(objDataStruct,objPortControl,strCategories,strSaveFileName);
			}
		}

		public virtual void Close() {
			lock(this) {
				DeleteInstance();
			}
		}

		/// <summary>
		/// An empty buffer resets every resettable item of the category and of "Common"; a comma
		/// list is validated first, so a bad list throws before the save file is read.
		/// </summary>
		public virtual void ResetStatistics(string strCategory, string statisticsBuffer) {
			lock(this) {
				if (m_objProperty == null) {
					return;
				}
				ArrayList objArrayList = m_objProperty.GetCategoryUserNames(strCategory);
				ArrayList objParamList = null;
				if (statisticsBuffer.Length == 0) {
					objParamList = new ArrayList(0);
				}
				else {
					objParamList = Split(statisticsBuffer, ",");
				}
				CheckResetParameter(strCategory, objArrayList, objParamList);
				lock(m_objProperty) {
					try {
						ReadData();
					}
					catch (PosControlException) {
						EditInstallDate(strCategory);
					}					
					// Order matters: the file is loaded, common properties are applied, and
					// device-kept values are refreshed before the reset, so the reset acts on
					// current totals.
					SetCommonProperties(strCategory);
					ReadAllDeviceData(false);
					ItemProperty objItemProperty = null;
					string strCategoryName = "";
					string strSystemName = "";
					IEnumerator ie = m_objProperty.GetPropElements();
					while (ie.MoveNext()) {
						objItemProperty = (ItemProperty)ie.Current;
						// Items of the "Common" category are processed together with the requested
						// one.
						if (objItemProperty.GetCategory().Equals(strCategory) || objItemProperty.GetCategory().Equals("Common")) {
							if (SelectResetStatistics(strCategory, objItemProperty.GetUserName(), objParamList) && objItemProperty.GetCapReset() ) {
								strCategoryName = objItemProperty.GetCategory();
								strSystemName = objItemProperty.GetSystemName();
								
								// Types 12, 13 and 11 are read through ConvertInteger, ConvertLong
								// and ConvertString; each branch moves the values into slots 1 and
								// 2, and any other type is left unchanged.
								switch (objItemProperty.GetDataType()) {
								// Slot 1 is set from slot 0 and then given slot 2's value through
								// CountData, slot 2 is then set from slot 1, and slot 0 is
								// cleared.
								case 12:
									int iValue1 = objItemProperty.ConvertInteger(0);
									m_objProperty.SetData(1, strCategoryName, strSystemName, iValue1);
									int iValue2 = objItemProperty.ConvertInteger(2);
									m_objProperty.CountData(1, strCategoryName, strSystemName, iValue2);
									int iValue3 = objItemProperty.ConvertInteger(1);
									m_objProperty.SetData(2, strCategoryName, strSystemName, iValue3);
									m_objProperty.Clear(0, strCategoryName, strSystemName);
									break;
								// Strings are not combined: slot 1 takes slot 0, slot 2 takes slot
								// 1, and slot 0 is cleared.
								case 11:
									m_objProperty.SetData(1, strCategoryName, strSystemName, objItemProperty.ConvertString(0));
									m_objProperty.SetData(2, strCategoryName, strSystemName, objItemProperty.ConvertString(1));
									m_objProperty.Clear(0, strCategoryName, strSystemName);
									break;
								case 13:
									long lValue1 = objItemProperty.ConvertLong(0);
									m_objProperty.SetData(1, strCategoryName, strSystemName, lValue1);
									long lValue2 = objItemProperty.ConvertLong(2);
									m_objProperty.CountData(1, strCategoryName, strSystemName, lValue2);
									long lValue3 = objItemProperty.ConvertLong(1);
									m_objProperty.SetData(2, strCategoryName, strSystemName, lValue3);
									m_objProperty.Clear(0, strCategoryName, strSystemName);
									break;
								}
							}
						}
					}
					// Folding and writing happen after the reset, so the file receives the reset
					// values.
					EditSaveData();
					WriteData();
				}
			}
		}

		/// <summary>
		/// Acquire the value of the specified statistics name in XML format.
		/// </summary>
		public virtual string RetrieveStatistics(string strCategory, string statisticsBuffer) {
			lock(this) {
				if (m_objProperty == null) {
					return "";
				}
				string strResult = null;
				ArrayList vStatisticsNames = m_objProperty.GetCategoryUserNames(strCategory);
				ArrayList objParamList = null;
				if (statisticsBuffer.Length == 0) {
					objParamList = new ArrayList(0);
				}
				else {
					objParamList = Split(statisticsBuffer, ",");
				}
				// Checking comes before the file is read, so a name unknown to the category throws
				// without touching the save data.
				CheckRetrieveParameter(strCategory, vStatisticsNames, objParamList);
				lock(m_objProperty) {
					try {
						ReadData();
					}
					catch(PosControlException) {
						EditInstallDate(strCategory);
					}
					SetCommonProperties(strCategory);
					ReadAllDeviceData(false);
					// The XML is built after device values are refreshed but before EditSaveData
					// clears slot 0.
					strResult = SerializeUPOSXML(strCategory, vStatisticsNames, objParamList);
					EditSaveData();
					WriteData();
				}
				return strResult;
			}
		}


		/// <summary>
		/// Update the specified Statistics.
		/// </summary>
		public virtual void UpdateStatistics(string strCategory, string statisticsBuffer) {
			lock(this) {
				if (m_objProperty == null) {
					return;
				}
				ArrayList vStatisticsNames = m_objProperty.GetCategoryUserNames(strCategory);
				ArrayList vParam = Split(statisticsBuffer, ",");
				CheckUpdateParameter(strCategory, vStatisticsNames, vParam);
				lock(m_objProperty) {
					try {
						ReadData();
					}
					catch (PosControlException) {
						EditInstallDate(strCategory);
					}
					SetCommonProperties(strCategory);
					ReadAllDeviceData(false);
					IEnumerator ie = m_objProperty.GetPropElements();
					while (ie.MoveNext()) {
						ItemProperty objItemProperty = (ItemProperty)ie.Current;
						if (objItemProperty.GetCategory().Equals(strCategory) || objItemProperty.GetCategory().Equals("Common")) {
							string strUserName = objItemProperty.GetUserName();
							string strSystemName = m_objProperty.ConvertSystemName(strCategory, strUserName);
							string strEntryValue = GetEntryValue(strCategory, strUserName, vParam);
							if (SelectUpdateStatistics(strCategory, strUserName, vParam) && objItemProperty.GetCapUpdate()) {
								// For const ID 1011 the stored value is 60 times the given one, so
								// 5 is stored as 300; GetStatisticsData divides by 60 when reading
								// it back.
								if (int.Parse(m_objProperty.GetConstID(objItemProperty.GetCategory(), objItemProperty.GetSystemName())) == 1011) {
									strEntryValue = (new System.Text.StringBuilder((long.Parse(strEntryValue) * 60).ToString())).ToString();
								}
								// Slots 1 and 2 are cleared so the new slot-0 value is the only
								// amount that EditSaveData carries into slot 2.
								m_objProperty.Clear(1, objItemProperty.GetCategory(), objItemProperty.GetSystemName());
								m_objProperty.Clear(2, objItemProperty.GetCategory(), objItemProperty.GetSystemName());
								m_objProperty.SetData(0, objItemProperty.GetCategory(), objItemProperty.GetSystemName(), strEntryValue);
							}
						}
					}
					EditSaveData();
					WriteData();
				}
			}
		}

		/// <summary>
		/// Output statistics data of specified category to file.
		/// </summary>
		public virtual void SaveStatisticsData(string strCategory, bool bRelease) {
			lock(this) {
				if (m_objProperty == null) {
					return;
				}
				lock(m_objProperty) {
					try {
						ReadData();
					}
					catch (PosControlException) {
						EditInstallDate(strCategory);
					}
					SetCommonProperties(strCategory);
					try {
						ReadAllDeviceData(bRelease);
						EditSaveData();
						WriteData();
					}
					catch (PosControlException) {
						return;
					}
				}
			}
		}

		/// <summary>
		/// Adds Value to a specified Statistics which is not counted by the device.
		/// </summary>
		public virtual void CountData(string strCategory, int iStatisticsID, int iValue) {
			if (m_objProperty == null) {
				return;
			}
			lock (m_objProperty) {
				bool bReset = false;
				// ID -2001 asks for a reset of item 2001 instead of a count: slots 1 and 2 are
				// cleared and slot 0 is set to "-1".
				if (iStatisticsID < 0) {
					if (iStatisticsID == -2001) {
						iStatisticsID = 2001;
						bReset = true;
					}
				}
				string strSystemName = m_objProperty.GetSystemName(iStatisticsID);
				// Only type 12 items that are not counted at "Device" are counted here; all others
				// are skipped without error.
				if (m_objProperty.GetDataType(strCategory, strSystemName) != 12) {
					return;
				}
				if (m_objProperty.GetCountAt(strCategory, strSystemName).Equals("Device")) {
					return;
				}
				if (!bReset) {
					m_objProperty.CountData(0, strCategory, strSystemName, iValue);
				}
				else {
					m_objProperty.Clear(1, strCategory, strSystemName);
					m_objProperty.Clear(2, strCategory, strSystemName);
					m_objProperty.SetData(0, strCategory, strSystemName, "-1");
				}
			}
		}

		/// <summary>
		/// Sets the value of a Statistics at the Statistics data type "Saved report string.".
		/// </summary>
		public virtual void SetData(string strCategory, int iStatisticsID, string strValue) {
			if (m_objProperty == null) {
				return;
			}
			lock (m_objProperty) {
				string strSystemName = m_objProperty.GetSystemName(iStatisticsID);
				if (m_objProperty.GetDataType(strCategory, strSystemName) != 11) {
					return;
				}
				m_objProperty.SetData(0, strCategory, strSystemName, strValue);
			}
		}

		/// <summary>
		/// The station index picks which counters receive the character, line, feed and cut counts;
		/// an index other than 0, 1 or 2 adds none of these, while the 2001 and 2021 counters are
		/// passed to CountData for every non-null struct.
		/// </summary>
		public virtual void SetPrintData(StatisticsPrintStruct objPrintStruct) {
			if (objPrintStruct == null) {
				return;
			}

			string strPrinterCategory = "POSPrinter";
			
			switch (objPrintStruct.GetStationIndex()) {
			case 2:
				CountData(strPrinterCategory, 2004, objPrintStruct.GetCharPrintedCount());
				CountData(strPrinterCategory, 2005, objPrintStruct.GetLinePrintedCount());
				break;
			case 0:
				CountData(strPrinterCategory, 2013, objPrintStruct.GetCharPrintedCount());
				CountData(strPrinterCategory, 2014, objPrintStruct.GetLinePrintedCount());
				CountData(strPrinterCategory, 2015, objPrintStruct.GetLineFeedCount());
				CountData(strPrinterCategory, 2008, objPrintStruct.GetRecPaperCutCount());
				break;
			case 1:
				CountData(strPrinterCategory, 2017, objPrintStruct.GetCharPrintedCount());
				CountData(strPrinterCategory, 2018, objPrintStruct.GetLinePrintedCount());
				CountData(strPrinterCategory, 2019, objPrintStruct.GetLineFeedCount());
				break;
			}
			CountData(strPrinterCategory, 2001, objPrintStruct.GetBarCodePrintedCount());
			CountData(strPrinterCategory, 2021, objPrintStruct.GetStampFireCount());
		}

		/// <summary>
		/// Updates the Category and specific kind of reading values and writing by the Statistics aid attribute.
		/// </summary>
		public virtual void UpdateItemProperty(string strCategory, int iStatisticsID, string strItemName, string strValue) {
			if (m_objProperty == null) {
				return;
			}
			lock (m_objProperty) {
				string strSystemName = m_objProperty.GetSystemName(iStatisticsID);
				m_objProperty.UpdateItemProperty(strCategory, strSystemName, strItemName, strValue);
			}
		}

		/// <summary>
		/// Notifies the start of the Statistics.
		/// </summary>
		public virtual void NotifyInitialization(bool bStart, int iResetCounter) {
			if (bStart) {
				if (m_iResetCounter < iResetCounter) {
					m_iResetCounter = iResetCounter;
					m_bInitialize = true;
				}
			}else {
				if (m_iResetCounter <= iResetCounter) {
					m_bInitialize = false;
				}
			}
		}

		/// <summary>
		/// Gets the value of the specified item.
		/// </summary>
		protected virtual string GetEntryValue(string strCategory, string strParaUserName, ArrayList vParams) {
			string strSystemName = m_objProperty.ConvertSystemName(strCategory, strParaUserName);
			IEnumerator ie = vParams.GetEnumerator();
			string strKey = "";
			string strValue = "";
			string strParam = "";
			while (ie.MoveNext()) {
				strParam = (string)ie.Current;
				if (strParam.Substring(0, 1).Equals("=")) {
					return strParam.Substring(1);
				}
				else {
					// Splits on every "=", so only the first two fields of an entry are used.
					string[] objFields = strParam.Split("=".ToCharArray());
					strKey = objFields[0];
					strValue = objFields[1];
				}
				if (strKey.Equals("U_")) {
					if (m_objProperty.GetDefine(strCategory, strSystemName).Equals("UPOS")) {
						return strValue;
					}
				}else if (strKey.Equals("M_")) {
					if (m_objProperty.GetDefine(strCategory, strSystemName).Equals("Vendor")) {
						return strValue;
					}
				}else if (strParaUserName.Equals(strKey)) {
					return strValue;
				}
			}
			// With no match, the value of the last parsed entry is returned; UpdateStatistics uses
			// the result only when SelectUpdateStatistics, which applies the same matching,
			// returns true.
			return strValue;
		}


		/// <summary>
		/// Read the Statistics Information File.
		/// </summary>
		protected virtual void ReadData() {
			string strFileName = Path.Combine( m_strXMLDirectory, m_strSaveFileName + ".xml");
			lock(m_objProperty) {
				m_objProperty.ReadSaveData(strFileName);
			}
		}

		/// <summary>
		/// Writes the Statistics Information File.
		/// </summary>
		protected virtual void WriteData() {
			string strFileName = Path.Combine(m_strXMLDirectory, m_strSaveFileName + ".xml");
			lock(m_objProperty) {
				m_objProperty.WriteSaveData(strFileName);
			}
		}

		/// <summary>
		/// A delegate function to be called when a PrinterResponseListener has occurred.
		/// </summary>
		public virtual void NotifyPrinterResponse(pntr.io.PrinterResponseEvent objEvent) {
			int iResponseType = objEvent.GetResponseType();
			switch (iResponseType) {
			case 8:
				m_iPowerState = objEvent.GetResponseInt();
				break;
			case 512:
				byte[] abyData = objEvent.GetResponseByteArray();
				// The maintenance-counter format is tested first, then the printer ID format; a
				// reply that fails both is dropped and the waiter keeps polling.
				if (m_bSendFlag && CheckMaintenanceData(abyData)) {
					m_abyResponseData = objEvent.GetResponseByteArray();
					m_bSendFlag = false;
				}else if(m_bSendFlag && CheckPrinterIDData(abyData)) {
					m_abyResponseData = objEvent.GetResponseByteArray();
					m_bSendFlag = false;
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		///	Generates an instance.
		/// </summary>
		protected virtual void CreateInstance(StatisticsDataStruct objDataStruct, BasePortControl objPortControl
																						, string[] strCategories, string strSaveFileName) {
			try {
				m_objDataStruct = objDataStruct;
				if (objPortControl != null) {
					m_objPortControl = objPortControl;
					XMLParser objXmlParser = new XMLParser();
					objXmlParser.LoadDeviceTree(m_objDataStruct.GetPhysicalName());
					BaseXMLDeviceInfo objDeviceInfo = objXmlParser.GetDeviceInfo(m_objDataStruct.GetPhysicalName());
					string strAnalyzer = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
					string strAnalyzerAssem = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem"); 
					m_objAnalyzer = ResponseAnalyzerFactory.CreateInstance(m_objPortControl, strAnalyzer, strAnalyzerAssem);
					m_bGetDeviceDataFlag = true;
				}
				m_strSaveFileName = strSaveFileName;
				m_objProperty = new StatisticsProperty();
				m_objProperty.ReadStatisticsProperties(strCategories, m_objDataStruct.GetPhysicalName());
				// An empty directory path in the data struct selects the service temporary path
				// for "Statistics".
				if (m_objDataStruct.GetDirecoryPath().Equals("")) {
					string ss_svcsv_tmpdir = null;
					ss_svcsv_tmpdir = XMLParser.GetServiceTemporaryPath("Statistics");
					m_strXMLDirectory = ss_svcsv_tmpdir;
				} else {
					m_strXMLDirectory = m_objDataStruct.GetDirecoryPath();
				}
				FileInfo objDirectory = new FileInfo(m_strXMLDirectory);
				// Creates the save directory if it does not exist; a SecurityException is ignored
				// here.
				try {
					Directory.CreateDirectory(objDirectory.FullName);
				} catch (System.Security.SecurityException) { }
				if (m_objAnalyzer != null) {
					// The listener is registered for response types 8 and 512 only, the two cases
					// NotifyPrinterResponse handles.
					m_objAnalyzer.AddPrinterResponseListener(new pntr.io.NotifyPrinterResponse(NotifyPrinterResponse), 8 | 512, false);
				}
				// Records the power-on start time in the store once the store exists.
				StartHoursPoweredCount();
			}catch(Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		///  Deletes an instance.
		/// </summary>
		protected virtual void DeleteInstance() {
			m_objProperty.DeleteConvertList();
			m_objProperty = null;
			if (m_objAnalyzer != null) {
				m_objAnalyzer.RemovePrinterResponseListener(new pntr.io.NotifyPrinterResponse(NotifyPrinterResponse));
				ResponseAnalyzerFactory.DeleteInstance(m_objPortControl);
			}
		}

		/// <summary>
		/// Checks if the data acquired by reading the maintenance counter is in the correct format.
		/// </summary>
		protected virtual bool CheckMaintenanceData(byte[] abyData) {
			if(abyData[0] != '_') {
				return false;
			}
			if (abyData.Length > 12) {
				return false;
			}
			bool bCheck = true;
			for (int i = 1; i < abyData.Length - 1; i++) {
				if (abyData[i] < '0' || abyData[i] > '9') {
					bCheck = false;
					break;
				}
			}
			return bCheck;
		}

		/// <summary>
		/// Checks the format of Printer type and model name.
		/// </summary>
		protected virtual bool CheckPrinterIDData(byte[] abyData) {
			if (abyData[0] != '_') {
				return false;
			}
			bool bCheck = true;
			for (int i = 1; i < abyData.Length - 1; i++) {
				if (abyData[i] < '!' || abyData[i] > 0x7F) {
					bCheck = false;
					break;
				}
			}
			return bCheck;
		}

		/// <summary>
		/// Creates printer commands.
		/// </summary>
		protected virtual byte[] CreateCommand(string strCommandData) {
			char[] chToken = new char[] { '-' };
			string[] strData = strCommandData.Split(chToken);
			int[] strCommand = new int[3];
			for (int i = 0; i < strData.Length; i++) {
				if (i < strCommand.Length) {
					// A non-numeric field makes int.Parse throw FormatException.
					strCommand[i] = int.Parse(strData[i]);
				}
			}
			byte[] abyCommand = null;
			// A first field other than 1 or 2 returns null, and GetDeviceData then skips that
			// entry.
			if (strCommand[0] == 1) {
				abyCommand = new byte[] { 0x1B, 0x3D, 0x01, 0x1D, 0x49, Convert.ToByte(strCommand[1]) };
			}else if (strCommand[0] == 2) {
				abyCommand = new byte[] { 0x1B, 0x3D, 0x01, 0x1D, 0x67, 0x32, 0x00, Convert.ToByte(strCommand[2]), 0x00 };
			}
			return abyCommand;
		}

		/// <summary>
		/// Gets the value of the specified item.
		/// </summary>
		public virtual string GetStatisticsData(string strCategory, string strSysName) {
			string strValue = m_objProperty.GetStatisticsData(strCategory, strSysName);
			if (strValue.Length <= 0) {
				strValue = m_objProperty.GetDefaultValue(strCategory, strSysName);
			}
			if (int.Parse(m_objProperty.GetConstID(strCategory, strSysName)) == 1011) {
				strValue = (long.Parse(strValue) / 60).ToString();
			}
			return strValue;
		}

		/// <summary>
		/// Gets the value of Statistics to the device.
		/// </summary>
		protected virtual string GetDeviceData(string strCategory, string strName) {
			string strOtherData = "";
			int iData = 0;
			string strCommand = m_objProperty.GetReadCommand(strCategory, strName);
			char[] chToken = new char[] { ',' };
			string[] strData = strCommand.Split(chToken);
			int iOutputID = 0;
			int iCommandType = 2;
			for (int i = 0; i < strData.Length; i++) {
				string strCommandData = strData[i];
				iCommandType = GetCommandType(strCommandData);
				byte[] abyCommand = CreateCommand(strCommandData);
				if (abyCommand != null) {
					iOutputID = GetOutputID();
					WriteData(abyCommand, iOutputID);
					// Waits up to 3000 ms; on timeout m_abyResponseData stays null and the entry
					// adds nothing.
					WaitResponse(3000);
					if (m_abyResponseData != null) {
						char[] charData = new char[m_abyResponseData.Length ];
						m_abyResponseData.CopyTo(charData, 0);
						// Drops the first and last bytes of the reply, so '_', '1', '2', '3' plus
						// a final byte give "123"; replies whose text does not parse as an int are
						// ignored.
						string strBuffer = new string(charData, 1, m_abyResponseData.Length - 2);
						int iTryParse = 0;
						if (int.TryParse(strBuffer, out iTryParse)) {
							if (iCommandType == 2) {
								int iCounter = int.Parse(strBuffer);
								iData += iCounter;
							}else {
								strOtherData = strBuffer;
							}
						}
					}
				}
			}
			// iCommandType here is the type of the last entry, and m_abyResponseData is the last
			// reply, so the sum is returned only when that entry was type 2 and was answered;
			// otherwise the result is the text reply or "".
			if (m_abyResponseData != null && iCommandType == 2) {
				strOtherData = iData.ToString();
			}
			return strOtherData;
		}

		/// <summary>
		/// Gets the command type.
		/// </summary>
		protected virtual int GetCommandType(string strCommandData) {
			char[] chToken = new char[] { '-' };
			string[] strData = strCommandData.Split(chToken);
			int[] strCommand = new int[3];
			for (int i = 0; i < strData.Length; i++) {
				if (i < strCommand.Length) {
					strCommand[i] = int.Parse(strData[i]);
				}
			}
			return strCommand[0];
		}

		/// <summary>
		/// Sets the send flag only after WritePort succeeds; on CommControlException it asks the
		/// port to remove the queued data for this output ID with option 3, and a second failure is
		/// ignored.
		/// </summary>
		protected virtual void WriteData(byte[] abyCommand, int iOutputID) {
			//Write the data.
			try {
				m_objPortControl.WritePort(abyCommand, abyCommand.Length, iOutputID, 1, (int)m_lTransmitTimeout, this);
				m_bSendFlag = true;
			} catch(CommControlException ) {
				int iIoOption = 3;
				try {
					m_objPortControl.RemoveData(iIoOption, iOutputID, this);
				}catch (CommControlException) {
				}
			}
		}

		/// <summary>
		/// Clears the previous reply, then polls until a reply arrives, the power state leaves
		/// 2001, initialization starts, device reads are switched off, or the deadline passes; 3000
		/// ms gives 30,000,000 ticks.
		/// </summary>
		protected virtual void WaitResponse(long lTimeout) {
			m_abyResponseData = null;
			long lExpirationTime = System.DateTime.Now.Ticks + lTimeout * 10000;
			//lock object for wait 
			object objThreadLock = new object();
			// 250,000 ticks is 25 ms; objThreadLock is local, so no other thread can pulse it, and
			// each Monitor.Wait returns after this interval.
			TimeSpan tsInterval = new TimeSpan(250000);
			lock (objThreadLock) {
				while (m_abyResponseData == null) {
					// Breaks out with the reply still null, so GetDeviceData adds nothing for this
					// entry.
					if (m_iPowerState != 2001 || m_bInitialize) {
						break;
					}
					if (!m_bGetDeviceDataFlag) {
						return;
					}
					try {
						//Waiting for the response notification.
						Monitor.Wait(objThreadLock,tsInterval);
					}catch (ThreadInterruptedException ) {
					}
					if (lExpirationTime - System.DateTime.Now.Ticks <= 0) {
						return;
					}
				}
			}
		}

		/// <summary>
		/// Splits on the token characters and trims each part, so "a, b ,c" gives "a", "b" and "c";
		/// a null buffer throws PosControlException with extended code 1004.
		/// </summary>
		protected virtual ArrayList Split(string statisticsBuffer, string strToken) {
			ArrayList vBufferList = new ArrayList(0);
			if (statisticsBuffer == null) {
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																			, 1004);
			}
			if (statisticsBuffer.Length < 0) {
				return vBufferList;
			}
			string[] strBufferList = statisticsBuffer.Split(strToken.ToCharArray());
			string strBufferParam = "";
			for (int i = 0; i < strBufferList.Length; i++) {
				strBufferParam = strBufferList[i].Trim();
				vBufferList.Add(strBufferParam);
			}
			return vBufferList;
		}

        /// <summary>
        /// Builds the retrieve reply as a UPOSStat document; each CreateElement is paired with the
        /// AppendNode or AppendText of the same number, which brackets the elements from the
        /// UPOSStat root (1) down to text holders (5).
        /// </summary>
        protected virtual string SerializeUPOSXML(String strCategory, ArrayList vNames, ArrayList vParams) {
            int iRoot = 5;
            StatisticsParser objParser = new StatisticsParser(3);
            objParser.CreateEmptyDocument(iRoot);
            
            objParser.CreateElement(1, "UPOSStat");
            objParser.SetAttribute(1, "version", m_objDataStruct.GetUPOSVersion(true));
            objParser.SetAttribute(1, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            objParser.SetAttribute(1, "xmlns", "http://www.nrf-arts.org/UnifiedPOS/namespace/");
            objParser.SetAttribute(1, "schemaLocation", "http://www.nrf-arts.org/UnifiedPOS/namespace/ UPOSStat.xsd"
                                                                                , "xsi", "http://www.w3.org/2001/XMLSchema-instance");
            
            // The layout comes from the OutputSequence section of the statistics property file,
            // not from the save file.
            string strPropFileName = m_objProperty.GetPropFileName();
            StatisticsParser objPrpParser = new StatisticsParser(1);
            objPrpParser.ParseFile(strPropFileName);
            objPrpParser.ReadRootNode("Statistics");
            
            objPrpParser.MoveChildNode("OutputSequence");		// Read XML element "OutputSequence" from XML file.
            
            string strName = "";
            string strEntryValue = "";
            
            // Each sequence node gives the group element name in its "Name" attribute and the
            // layout kind in its "Value" attribute; "Node" selects the nested layout.
            while (objPrpParser.HasMoreNodes()) {
                string strElementType = objPrpParser.GetCurrentAttributeValue("Name");
                string strParaType = objPrpParser.GetCurrentAttributeValue("Value");
                
                // Labels default to "Name" and "Value"; child elements named "Name" or "Value"
                // override them with their own "Value" attribute.
                string strParaName = new System.Text.StringBuilder("Name").ToString();
                string strParaValue = new System.Text.StringBuilder("Value").ToString();
                
                while (objPrpParser.HasMoreNodeElements()) {//Read each element from each "OutputElement".
                    if (objPrpParser.GetCurrentAttributeValue("Name").Equals("Name")) {
                        strParaName = objPrpParser.GetCurrentAttributeValue("Value");
                    }
                    if (objPrpParser.GetCurrentAttributeValue("Name").Equals("Value")) {
                        strParaValue = objPrpParser.GetCurrentAttributeValue("Value");
                    }
                }
                
                string strSysName = "";
                string strConvertData = "";
                string strValue = "";
                string strSavedDefaultValue = "";
                // A group element is written for every sequence node, even when no statistic
                // belongs to it.
                objParser.CreateElement(2, strElementType);
                IEnumerator ie = vNames.GetEnumerator();
                while (ie.MoveNext()) {
                    strName = (string)ie.Current;
                    strSysName = m_objProperty.ConvertSystemName(strCategory, strName);
                    strEntryValue = "";
                    // Only names of the node's group that pass the retrieve filter are written;
                    // the value is filled only when the item is retrievable and otherwise stays
                    // empty.
                    if (m_objProperty.GetGroup(strCategory, strSysName).Equals(strElementType) && SelectRetrieveStatistics(strCategory, strName, vParams)) {
                        if (m_objProperty.GetCapRetrieve(strCategory, strSysName)) {
                            strEntryValue = GetStatisticsData(strCategory, strSysName);
                        }
                        if (strParaType.Equals("Node")) {
                            // The item's define selects which attribute of the sequence node names
                            // the wrapper element.
                            strConvertData = m_objProperty.GetDefine(strCategory, strSysName);
                            strValue = objPrpParser.GetCurrentAttributeValue(strConvertData);
                            objParser.CreateElement(3, strValue);
                            // A non-empty attribute named after the system name switches from
                            // child elements to attributes, with that attribute's text used as the
                            // value attribute's name.
                            strSavedDefaultValue = objPrpParser.GetCurrentAttributeValue(strSysName);
                            if (strSavedDefaultValue.Length == 0) {
                                objParser.CreateElement(4, strParaName);
                                objParser.CreateElement(5, "Key");
                                objParser.SetText(5, strName);
                                objParser.AppendText(5);
                                objParser.AppendNode(4);
                                objParser.CreateElement(4, strParaValue);
                                objParser.CreateElement(5, "Value");
                                objParser.SetText(5, strEntryValue);
                                objParser.AppendText(5);
                                objParser.AppendNode(4);
                            }else {
                                objParser.CreateElement(4, strParaName);
                                objParser.SetAttribute(4, "Key", strName);
                                objParser.SetAttribute(4, strSavedDefaultValue, strEntryValue);
                                objParser.AppendNode(4);
                            }
                            objParser.AppendNode(3);
                        }else {
                            objParser.CreateElement(3, strName);
                            strSavedDefaultValue = objPrpParser.GetCurrentAttributeValue(strSysName);
                            if (strSavedDefaultValue.Length == 0) {
                                objParser.CreateElement(4, "Text");
                                objParser.SetText(4, strEntryValue);
                                objParser.AppendText(4);
                            } else {
                                objParser.SetAttribute(3, strSavedDefaultValue, strEntryValue);
                            }
                            objParser.AppendNode(3);
                        }
                    }
                }
                objParser.AppendNode(2);
            }
            objParser.AppendNode(1);
            
            // Empty Value elements are written with an explicit end tag.
            return (objParser.Serialize("UTF-8")).Replace("<Value/>\n", "<Value></Value>\n");
        }

		/// <summary>
		/// Checks the current value of the parameters for validity.
		/// </summary>
		protected virtual void CheckRetrieveParameter(string strCategory, ArrayList vNames, ArrayList vParams) {
			if (vParams.Count < 1) {
				return;
			}
			string strParam = "";
			IEnumerator ie = vParams.GetEnumerator();
			while (ie.MoveNext()) {
				strParam = (string)ie.Current;
				if (!strParam.Equals("U_") && !strParam.Equals("M_")) {
					if (vNames.IndexOf(strParam) < 0) {
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																			, 1004);
					}
				}
			}
		}

		/// <summary>
		/// Rules: listed names must exist and be resettable (extended code 299 otherwise), "U_" and
		/// "M_" may each appear once, a UPOS-defined name cannot be combined with "U_" nor a
		/// Vendor-defined one with "M_", and no name may repeat; "U_,U_" fails with 1004.
		/// </summary>
		protected virtual void CheckResetParameter(string strCategory, ArrayList vNames, ArrayList vParams) {
			int iCountUPOS = 0;
			int iCountVendor = 0;
			if (vParams.Count < 1) {
				return;
			}
			string strParam = "";
			string strSysName = "";
			IEnumerator ie = vParams.GetEnumerator();
			while (ie.MoveNext()) {
				strParam = (string)ie.Current;
				if (strParam.Equals("U_") || strParam.Equals("M_")) {
					if (strParam.Equals("U_")) {
						iCountUPOS ++;
					}
					if (strParam.Equals("M_")) {
						iCountVendor ++;
					}
				}else {
					if (vNames.IndexOf(strParam) < 0) {
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																			, 1004);
					}
					strSysName = m_objProperty.ConvertSystemName(strCategory, strParam);
					if (!m_objProperty.GetCapReset(strCategory, strSysName)) {
						throw new PosControlException("The specified value is not resettable.", ErrorCode.Extended
																			, 299);
					}
				}
			}
			if (iCountUPOS > 1) {
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																			, 1004);
			}
			if (iCountVendor > 1) {
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																			, 1004);
			}
			// The second pass runs only after the counts are known, because the combination checks
			// depend on them.
			int iFirst = 0;
			int iLast = 0;
			ie = vParams.GetEnumerator();
			while (ie.MoveNext()) {
				strParam = (string)ie.Current;
				if (!strParam.Equals("U_") && !strParam.Equals("M_")) {
					strSysName = m_objProperty.ConvertSystemName(strCategory, strParam);
					if (m_objProperty.GetDefine(strCategory, strSysName).Equals("UPOS")) {
						if (iCountUPOS > 0) {
							throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																						, 1004);
						}
					}
					if (m_objProperty.GetDefine(strCategory, strSysName).Equals("Vendor")) {
						if (iCountVendor > 0) {
							throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																						, 1004);
						}
					}
					iFirst = vParams.IndexOf(strParam);
					iLast = vParams.LastIndexOf(strParam);
					if (iFirst != iLast) {
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																					, 1004);
					}
				}
			}
		}

		/// <summary>
		/// An empty list is rejected; each entry must be "key=value" or "=value", named keys must
		/// exist and be updatable, and every value must be ASCII and suit the item's type.
		/// </summary>
		protected virtual void CheckUpdateParameter(string strCategory, ArrayList vNames, ArrayList vParams) {
			int iCountUPOS = 0;
			int iCountVendor = 0;
			int iCountNull = 0;
			ArrayList savedParams = new ArrayList(10);
			if (vParams.Count < 1) {
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																		, 1004);
			}
			string strParams = "";
			string strParam = "";
			string strValue = "";
			string strSysName = "";
			int Chk_DataType = 0;
			int convertValue = 12;
			IEnumerator ie = vParams.GetEnumerator();
			while (ie.MoveNext()) {
				strParams = (string)ie.Current;
				strParam = "";
				strValue = "";
				convertValue = 12;
				// An entry starting with "=" is the unnamed form, counted in iCountNull and
				// applied to every item.
				if (strParams.Substring(0, 1).Equals("=")) {
					strParam = "";
					strValue = strParams.Substring(1);
					strValue = strValue.Trim();
				}else {
					string[] objFields = strParams.Split("=".ToCharArray());
					// Exactly one "=" is allowed in a named entry, so "a=1=2" is rejected.
					if (objFields.Length != 2) {
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																				, 1004);
					}
					strParam = objFields[0].Trim();
					strValue = objFields[1].Trim();
				}
				if (!strParam.Equals("U_") && !strParam.Equals("M_") && !strParam.Equals("")) {
					if (vNames.IndexOf(strParam) < 0) {
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																					, 1004);
					}
					strSysName = m_objProperty.ConvertSystemName(strCategory, strParam);
					if (!m_objProperty.GetCapUpdate(strCategory, strSysName)) {
						throw new PosControlException("The specified value is not updatable.", ErrorCode.Extended
																					, 299);
					}
					convertValue = m_objProperty.GetDataType(strCategory, strSysName);
					savedParams.Add(strParam);
				}else {
					if (strParam.Equals("U_")) {
						iCountUPOS ++;
					}
					if (strParam.Equals("M_")) {
						iCountVendor ++;
					}
					if (strParam.Equals("")) {
						iCountNull ++;
					}
				}

				CheckValue(strValue);

				// Type 12, type 13 and the unnamed or U_/M_ forms (convertValue stays 12) need a
				// non-negative integer: "-5" fails, and "abc" fails as a FormatException.
				if (convertValue == 12 || convertValue == 13) {
					Chk_DataType = 0;
					try {
						Chk_DataType = int.Parse(strValue);
					}catch(FormatException ) {
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																				, 1004);
					}catch (OverflowException ex) {
						// On overflow the value is rejected only when a '-' appears after the
						// first character; otherwise it counts as int.MaxValue and passes the sign
						// check.
						if (strValue.IndexOf("-") > 0) {
							throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																					, 1004, ex);
						}else {
							Chk_DataType = int.MaxValue;
						}
					}
					if (Chk_DataType < 0) {
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																				, 1004);
					}
				}else if (convertValue == 11 && strValue.Length < 1) {
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																			, 1004);
				}
			}
			if (iCountUPOS > 1) {
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																		, 1004);
			}
			if (iCountVendor > 1) {
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																		, 1004);
			}
			if (iCountNull > 1) {
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																		, 1004);
			}
			int iFirst = 0;
			int iLast = 0;
			// The second pass rejects a UPOS-defined name combined with "U_" or "=", a
			// Vendor-defined name combined with "M_" or "=", and a name listed twice.
			ie = vParams.GetEnumerator();
			while (ie.MoveNext()) {
				strParams = (string)ie.Current;
				strParam = "";
				strValue = "";
				if (strParams.Substring(0, 1).Equals("=")) {
					strParam = "";
					strValue = strParams.Substring(0, 1);
				}else {
					string[] objFields = strParams.Split("=".ToCharArray());
					strParam = objFields[0].Trim();
					strValue = objFields[1].Trim();
				}
				if (!strParam.Equals("U_") && !strParam.Equals("M_") && !strParam.Equals("")) {
					strSysName = m_objProperty.ConvertSystemName(strCategory, strParam);
					if (m_objProperty.GetDefine(strCategory, strSysName).Equals("UPOS")) {
						if (iCountUPOS > 0 || iCountNull > 0) {
							throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																					, 1004);
						}
					}
					if (m_objProperty.GetDefine(strCategory, strSysName).Equals("Vendor")) {
						if (iCountVendor > 0 || iCountNull > 0) {
							throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																					, 1004);
						}
					}
					iFirst = savedParams.IndexOf(strParam);
					iLast = savedParams.LastIndexOf(strParam);
					if (iFirst != iLast) {
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																					, 1004);
					}
				}
			}
		}


		/// <summary>
		/// Checks if the character is ASCII Code or not.
		/// </summary>
		protected virtual void CheckValue(string strValue) {
			char[] strWork = strValue.ToCharArray();
			for (int i = 0; i < strWork.Length; i++) {
				if (strWork[i] <= 0x00 || strWork[i] > 0x7f) {
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal
																			, 1004);
				}
			}
		}

		/// <summary>
		/// Selects valid items for reset_statistics method.
		/// </summary>
		protected virtual bool SelectResetStatistics(string strCategory, string strName, ArrayList vParams) {
			if (vParams.Count <= 0) {
				return true;
			}
			string strDefine = m_objProperty.GetDefine(strCategory, m_objProperty.ConvertSystemName(strCategory, strName));
			if (vParams.IndexOf("U_") >= 0 && strDefine.Equals("UPOS")) {
				return true;
			}
			if (vParams.IndexOf("M_") >= 0 && strDefine.Equals("Vendor")) {
				return true;
			}
			if (vParams.IndexOf(strName) >= 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Selects valid items for retrieve_statistics method.
		/// </summary>
		protected virtual bool SelectRetrieveStatistics(string strCategory, string strUserName, ArrayList vParams) {
			string strName = m_objProperty.ConvertSystemName(strCategory, strUserName);
			if (vParams.Count <= 0) {
				return true;
			}
			if (m_objProperty.GetSurely(strCategory, strName)) {
				return true;
			}
			string strDefine = m_objProperty.GetDefine(strCategory, strName);
			if (vParams.IndexOf("U_") >= 0 && strDefine.Equals("UPOS")) {
				return true;
			}
			if (vParams.IndexOf("M_") >= 0 && strDefine.Equals("Vendor")) {
				return true;
			}
			if (vParams.IndexOf(strUserName) >= 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// An unnamed "=value" entry selects every item; otherwise the first entry matching by
		/// "U_", "M_" or exact name selects it.
		/// </summary>
		protected virtual bool SelectUpdateStatistics(string strCategory, string strParaUserName, ArrayList vParams) {
			string strSystemName = m_objProperty.ConvertSystemName(strCategory, strParaUserName);
			IEnumerator ie = vParams.GetEnumerator();
			string strKey = "";
			string strValue = "";
			string strParam = "";
			while (ie.MoveNext()) {
				strParam = (string)ie.Current;
				strKey = "";
				if (strParam.Substring(0, 1).Equals("=")) {
					return true;
				}
				else {
					string[] objFields = strParam.Split("=".ToCharArray());
					strKey = objFields[0].Trim();
					strValue = objFields[1].Trim();
				}
				if (strKey.Equals("U_")) {
					if (m_objProperty.GetDefine(strCategory, strSystemName).Equals("UPOS")) {
						return true;
					}
				}else if (strKey.Equals("M_")) {
					if (m_objProperty.GetDefine(strCategory, strSystemName).Equals("Vendor")) {
						return true;
					}
				}else if (strParaUserName.Equals(strKey)) {
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Edit the saved data to be written.
		/// </summary>
		protected virtual void EditSaveData() {
			string strCategoryName = "";
			string strSystemName = "";
			IEnumerator strIE = m_objProperty.GetPropElements();
			while (strIE.MoveNext()) {
				ItemProperty strProp = (ItemProperty)strIE.Current;
				strCategoryName = strProp.GetCategory();
				strSystemName = strProp.GetSystemName();
				switch (strProp.GetDataType()) {
				case 12:
					m_objProperty.CountData(2, strCategoryName, strSystemName, strProp.ConvertInteger(0));
					m_objProperty.Clear(0, strCategoryName, strSystemName);
					break;
				case 11:
					m_objProperty.SetData(2, strCategoryName, strSystemName, strProp.ConvertString(0));
					break;
				case 13:
					m_objProperty.CountData(2, strCategoryName, strSystemName, strProp.ConvertLong(0));
					m_objProperty.Clear(0, strCategoryName, strSystemName);
					break;
				}
			}
		}

		/// <summary>
		/// Handles only items counted at "Device"; each gets a slot-0 value taken from the device
		/// when possible and from its slot-2 value otherwise, then slot 2 is cleared.
		/// </summary>
		protected virtual void ReadAllDeviceData(bool bRelease) {
			ItemProperty objItem = null;
			long lMinute = 0;
			IEnumerator ie = m_objProperty.GetPropElements();
			while (ie.MoveNext()) {
				objItem = (ItemProperty)ie.Current;
				if (objItem.GetCountAt().Equals("Device")) {
					string strValue = "";
					if (!bRelease) {
						// Device access needs power state 2001, no initialization in progress, and
						// device reads switched on.
						if (m_iPowerState == 2001 && !m_bInitialize && m_bGetDeviceDataFlag) {
							strValue = GetDeviceData(objItem.GetCategory(), objItem.GetSystemName());
						}
						// Re-checked after the read because the wait may end through a power or
						// initialization change; the stored slot-2 value is then used instead of
						// the device reply.
						if (m_iPowerState == 2001 && !m_bInitialize && m_bGetDeviceDataFlag) {
							if (strValue != "") {
								if (int.Parse(m_objProperty.GetConstID(objItem.GetCategory(), objItem.GetSystemName())) 
									== 1011) {
									// Const ID 1011 values from the device are stored times 60, so
									// "4" becomes "240".
									lMinute = long.Parse(strValue) * 60;
									strValue = lMinute.ToString();
								}
								m_objProperty.SetData(0, objItem.GetCategory(), objItem.GetSystemName(), strValue);
							}else {
								m_objProperty.SetData(0, objItem.GetCategory(), objItem.GetSystemName(), objItem.ConvertString(2));
							}
						}else {
							m_objProperty.SetData(0, objItem.GetCategory(), objItem.GetSystemName(), objItem.ConvertString(2));
						}
					}else {
						m_objProperty.SetData(0, objItem.GetCategory(), objItem.GetSystemName(), objItem.ConvertString(2));
					}
					// Clearing slot 2 lets EditSaveData rebuild it from the slot-0 value set above
					// instead of the old total.
					m_objProperty.Clear(2, objItem.GetCategory(), objItem.GetSystemName());
				}
			}
		}

		/// <summary>
		/// Edit to initialize the installed dates when there is not a Installed time.
		/// </summary>
		protected virtual void EditInstallDate(string strCategory) {
			string strValue = m_objProperty.GetInstallDate();
			string strSystemName = m_objProperty.GetSystemName(1010);
			m_objProperty.SetData(0, strCategory, strSystemName, strValue);
		}

		/// <summary>
		/// Save the PowerOnTime.
		/// </summary>
		protected virtual void StartHoursPoweredCount() {
			m_objProperty.SetStartTime();
		}

		/// <summary>
		/// Counts only real changes: the same position returns at once, a new one is recorded and
		/// adds 1 to item 9001, provided it is type 12 and not counted at "Device".
		/// </summary>
		public virtual void CountLockPositionChange(string strCategory, int iKeyPosition) {
			if (m_objProperty == null) {
				return;
			}
			lock (m_objProperty) {
				if (iKeyPosition == m_objProperty.GetKeyPosition()) {
					return;
				}
				m_objProperty.SetKeyPosition(iKeyPosition);
				string strSysName = m_objProperty.GetSystemName(9001);
				if (m_objProperty.GetDataType(strCategory, strSysName) != 12) {
					return;
				}
				if (m_objProperty.GetCountAt(strCategory, strSysName).Equals("Device")) {
					return;
				}
				m_objProperty.CountData(0, strCategory, strSysName, 1);
			}
		}

		/// <summary>
		/// Turns device reads on or off; while off, ReadAllDeviceData uses stored values and
		/// WaitResponse returns at its next check.
		/// </summary>
		public virtual void SetGetDeviceDataFlag(bool bGetDeviceDataFlag) {
			m_bGetDeviceDataFlag = bGetDeviceDataFlag;
		}
	}
}
