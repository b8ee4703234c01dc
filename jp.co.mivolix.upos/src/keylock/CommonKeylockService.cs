using System;
using System.Reflection;
using System.Threading;
using Opos.PointOfService.BasicShimServiceObjects;

using Microsoft.PointOfService;
using jp.co.mivolix.upos.keylock.io;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_14_0001T1;

namespace jp.co.mivolix.upos.keylock
{
	/// <summary>
	/// Common Base class of the Keylock
	/// </summary>
	public abstract class CommonKeylockService : KeylockShimBasic, CheckHealthCallback, BaseConfigProperties
	{
		/// <summary>
		/// Hook-driver
		/// </summary>
		protected BaseKeylockHookDriver m_objKeylockHook;
		/// <summary>
		///Class of XMLParser
		/// </summary>
		protected XMLParser m_objXmlParser;
		/// <summary>
		///Name of Hook-driver
		/// </summary>
		protected String m_strHookDriverName = "";
		/// <summary>
		///Assembly of Hook-driver
		/// </summary>
		protected String m_strHookDriverNameAssem = "";
		/// <summary>
		///Support the Statistics
		/// </summary>
		protected bool m_bSupportStatistics;
		/// <summary>
		///Name of Statistics class
		/// </summary>
		protected String m_strStatisticsClassName;
		/// <summary>
		///Name of Statistics assembly
		/// </summary>
		protected String m_strStatisticsAssemblyName;
		/// <summary>
		///Counter of receive error
		/// </summary>
		protected int m_iCommErrorCount;
		/// <summary>
		///First time of event
		/// </summary>
		protected bool m_bFirstStatusEvent = true;
		/// <summary>
		///ScanCode Data
		/// </summary>
		protected byte[] m_abyScanCode = new byte[0];
		/// <summary>
		///KeyPositionMap Data
		/// </summary>
		protected int[] m_aiKeyPositionMap = new int[0];
		/// <summary>
		///DeviceKeyPosition Data
		/// </summary>
		protected int[] m_aiDeviceKeyPosition = new int[0];
		/// <summary>
		///DeviceKeyPositionMap Data
		/// </summary>
		protected int[] m_aiDeviceKeyPositionMap = new int[0];
		/// <summary>
		///COM port name of device
		/// </summary>
		protected String m_strPortName = "";
		/// <summary>
		///Object of Helper
		/// </summary>
		protected CommonServiceHelper m_objServiceHelper;
		/// <summary>
		///Object of Property operation
		/// </summary>
		protected CommonProperties m_objProperties;
		/// <summary>
		///Object of UPOSEntry
		/// </summary>
		protected UPOSEntry m_objEntry;
		/// <summary>
		///Object of Event for Keylock data
		/// </summary>
		protected KeylockDataListener m_objKeylockEvent;

		/// <summary>
		/// CommonKeylockService class constructor
		/// </summary>
		public CommonKeylockService()
			: base()
		{
			m_objProperties = new KeylockProperties(CommonProperties);
			m_objKeylockEvent = new KeylockDataListener(KeylockDataOccurred);
			m_objServiceHelper = new CommonServiceHelper(CommonProperties);
		}

		/// <summary>
		/// Initialize device-config
		/// </summary>
		protected abstract void InitializeDeviceConfig();
		/// <summary>
		/// Initialize device-properties
		/// </summary>
		protected abstract void InitializeDeviceProperties();
		/// <summary>
		/// Device's processing of Checkhealth
		/// </summary>
		protected virtual void DoCheckHealthInteractive(BaseCheckHealth dlg)
		{
		}

		/// <summary>
		/// Synchronize by * monitoring
		/// * The CapStatisticsReporting property .
		/// </summary>
		/// <since>1.7.0</since>
		public override bool CapStatisticsReporting
		{
			get
			{
				CheckOpen();
				return m_objProperties.GetCapStatisticsReporting();
			}
		}

		/// <summary>
		/// Synchronize by * monitoring
		/// * The CapUpdateStatistics property .
		/// </summary>
		/// <since>1.7.0</since>
		public override bool CapUpdateStatistics
		{
			get
			{
				CheckOpen();
				return m_objProperties.GetCapUpdateStatistics();
			}
		}

		/// <summary>
		/// Synchronize by * monitoring
		/// * The DeviceEnabled property .
		/// </summary>
		/// <returns>device-enable state</returns>
		public override bool DeviceEnabled
		{
			get
			{
				CheckOpen();
				return base.DeviceEnabled;
			}
			set
			{
				lock (this)
				{
					CheckOpen();

					// Nothing is done if the same value as the current state is specified.
					if (base.DeviceEnabled == value) {
						return;
					}

					if (value)
					{// Device permission

						// First time of event
						m_bFirstStatusEvent = true;

						try
						{
							// Acquire the present KeyPosition value.
							GetDeviceCurrentKeyPosition();

							// Enable the hook driver.
							EnableHookDriver();
						}
						catch (PosControlException ex)
						{
							// * "1012" Count communication errors.
							m_iCommErrorCount++;
							throw ex;
						}

						InitializeStatistics();

						// Errors counted on earlier failed enables are only recorded once
						// statistics exist, which is after InitializeStatistics; the count is then
						// cleared.
						if (m_iCommErrorCount != 0)
						{// Count of receive error
							m_objServiceHelper.CountData(1012, m_iCommErrorCount);
							m_iCommErrorCount = 0;
						}

						// From here, the device will be enabled.
						base.DeviceEnabled = true;

						// Fire KeylockEvent if success to permit device.
						FireKeylockEvent();

					}
					else
					{// Prohibition of device

						// From here, the device will be disenabled.
						base.DeviceEnabled = false;


						// Disable the hook driver.
						DisableHookDriver();

						// Delete the statistics instance if success to inhibit device.
						DeleteStatistics();

					}
				}//lock (this)
			}
		}

		/// <summary>
		/// Synchronize by * monitoring
		/// * The CheckHealthText property .
		/// </summary>
		/// <since>1.7.0</since>
		public override String CheckHealthText
		{
			get
			{
				CheckOpen();
				return m_objProperties.GetCheckHealthText();
			}
		}

		/// <summary>
		/// Synchronize by * monitoring
		/// * The KeyPosition property lock state .
		/// </summary>
		/// <returns>Lock position of key</returns>
		public override int KeyPosition
		{
			get
			{
				CheckOpenEnable();
				return ((KeylockProperties)m_objProperties).GetKeyPosition();
			}
		}

		/// <summary>
		/// Synchronize by * monitoring
		/// * The PositionCount property total number of key position .
		/// </summary>
		/// <returns>Number of key position</returns>
		public override int PositionCount
		{
			get
			{
				CheckOpen();
				return ((KeylockProperties)m_objProperties).GetPositionCount();
			}
		}

		/// <summary>
		/// Synchronize by * monitoring
		/// * The CapKeylockType property key lock unit type .
		/// </summary>
		/// <returns>
		/// KEYLOCK_TYPE_OFF : Unsupported mechanical key equipment
		/// KEYLOCK_TYPE_ON : Supports mechanical key equipment
		/// </returns>
		public override Microsoft.PointOfService.KeylockType CapKeylockType
		{
			get
			{
				CheckOpen();
				return (Microsoft.PointOfService.KeylockType)((KeylockProperties)m_objProperties).GetCapkeylockType();
			}
		}

		/// <summary>
		/// Synchronize by * monitoring
		/// * The ElectronicKeyValue property .
		/// </summary>
		/// <since>1.7.0</since>
		public override byte[] ElectronicKeyValue
		{
			get
			{
				CheckOpen();

				byte[] defElectronicKeyValue = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };//electronicKeyValue default
				byte[] tmpElectronicKeyValue;//Objects for comparison
				byte[] listElectronicKeyValue;//It acquires it per 1bite.

				tmpElectronicKeyValue = defElectronicKeyValue;
				listElectronicKeyValue = ((KeylockProperties)m_objProperties).GetElectronicKeyValue();

				//Check the byte count.
				if (listElectronicKeyValue.Length == tmpElectronicKeyValue.Length)
				{
					//Check the values themselves.
					for (int intCount = 0; intCount < listElectronicKeyValue.Length; intCount++)
					{
						if (listElectronicKeyValue[intCount] != tmpElectronicKeyValue[intCount])
						{
							//Illegal after checking.
							throw new PosControlException("Value is illegal.", ErrorCode.Illegal, 1004, null);
						}
					}
				}

				return listElectronicKeyValue;
			}
		}

		/// <since>1.7.0</since>
		public override void Open()
		{
			lock (this)
			{
				base.Open();

				m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);

				// Without a registry entry there is nothing to read settings from, so the base
				// open is undone before failing.
				if (m_objEntry == null)
				{
					base.Close();
					throw new PosControlException("was not found.", ErrorCode.NoService);
				}

				m_objProperties.Reset();

				m_objServiceHelper.SetSupportCheckHealth(4);

				m_objServiceHelper.ConfigCheckHealthDialog("Keylock Service", "Keyposition", false, "");

				try
				{
					//XMLParsing
					InitializeConfig();

					//Properties initial setting
					InitializeProperties();

					//Hook-driver creation
					OpenHookDriver();
				}
				catch (PosControlException ex)
				{
					//Hook-driver close
					CloseHookDriver();

					base.Close();
					throw ex;
				}
				m_objProperties.SetState((int)ControlState.Idle);
			}
		}

		/// <since>1.7.0</since>
		public override void Close()
		{
			lock (this)
			{
				CheckOpen();

				// Disabling first runs the normal disable path, which saves and deletes
				// statistics, before the hook is closed.
				if (m_objProperties.GetDeviceEnabled())
				{
					DeviceEnabled = false;
				}

				//Hook-driver close 
				CloseHookDriver();

				base.Close();
			}
		}

		/// <since>1.7.0</since>
		public override void Claim(int iTimeout)
		{
			lock (this)
			{
				CheckOpen();

				// Claim and Release always fail after the open check because this device is shared
				// and never claimed.
				throw new PosControlException("This device service is shareable device", ErrorCode.Illegal,
					0, null);
			}
		}

		/// <since>1.7.0</since>
		public override void Release()
		{
			lock (this)
			{
				CheckOpen();

				throw new PosControlException("This device service is shareable device", ErrorCode.Illegal,
					0, null);
			}
		}

		/// <since>1.7.0</since>
		protected override void DirectIO(int command, ref int data, ref object obj)
		{
			lock (this)
			{
				CheckOpen();

				// A null object is reported as an illegal parameter; every other call is reported
				// as unsupported.
				if (obj == null)
				{
					//Illegal parameter
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal,
						1004);
				}

				//UnsupportedFunction
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}
		}

		/// <since>1.7.0</since>
		public override string CheckHealth(HealthCheckLevel level)
		{
			string result;
			lock (this)
			{
				CheckOpenEnable();
				try
				{
					m_objServiceHelper.CheckHealth((int)level, this, null, null);
				}
				finally
				{
					// Text preserved
					if (level == HealthCheckLevel.Interactive)
					{
						m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
					}
				}
				result = m_objProperties.GetCheckHealthText();
			}
			return result;
		}

		/// <since>1.7.0</since>
		protected override void ResetStatistics(string statistics)
		{
			lock (this)
			{
				CheckOpenEnable();
				m_objServiceHelper.ResetStatistics(statistics);
			}
		}

		/// <since>1.7.0</since>
		protected override void RetrieveStatistics(ref string statistics)
		{
			lock (this)
			{
				CheckOpenEnable();
				statistics = m_objServiceHelper.RetrieveStatistics(statistics);
			}
		}

		/// <since>1.7.0</since>
		protected override void UpdateStatistics(string statistics)
		{
			lock (this)
			{
				CheckOpenEnable();
				m_objServiceHelper.UpdateStatistics(statistics);
			}
		}

		/// <since>1.7.0</since>
		public override void UpdateFirmware(string strFirmwareFilePath)
		{
			lock (this)
			{
				CheckOpenEnable();
				m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
			}
		}

		/// <since>1.7.0</since>
		protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
		{
			lock (this)
			{
				CheckOpenEnable();
				result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
			}
		}

		/// <since>1.7.0</since>
		public override void WaitForKeylockChange(int iKeyPosition, int iTimeout)
		{
			// The service lock is held for the whole wait, so other locked calls such as Close or
			// DeviceEnabled block until a position arrives or the timeout expires. The position
			// itself is updated by the hook event, which does not take this lock.
			lock (this)
			{
				CheckOpenEnable();

				// Position 0 means wait for any change from the position seen at entry; any other
				// value must be one listed in KeyPositionMap.
				if (iKeyPosition != 0)
				{
					if (SearchKeypositionMap(iKeyPosition) == -1)
					{
						throw new PosControlException("The 1st parameter is illegal.", ErrorCode.Illegal,
							1004, null);
					}
				}
				if (iTimeout != -1)
				{
					if (iTimeout < 0)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
							1004, null);
					}
				}

				long sTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				int iOldKeyPosition = ((KeylockProperties)m_objProperties).GetKeyPosition();
				int iNewKeyPosition = iOldKeyPosition;

				Object objForWait = new Object();
				while (true)
				{
					iNewKeyPosition = ((KeylockProperties)m_objProperties).GetKeyPosition();

					if (iKeyPosition == 0)
					{
						if (iNewKeyPosition != iOldKeyPosition)
						{
							break;
						}
					}
					else
					{
						if (iNewKeyPosition == iKeyPosition)
						{
							break;
						}
					}

					lock (objForWait)
					{
						try
						{
							// Polls every quarter second: 1000000 ticks of 100 ns is 100 ms,
							// divided by 4 gives 25 ms. Wait again, 1000000/4 = 250000 ticks = 25
							// ms, so the poll interval is 25 ms, not a notification wait; nothing
							// pulses this object.
							Monitor.Wait(objForWait, new TimeSpan(1000000 / 4));
						}
						catch (ThreadInterruptedException)
						{
						}
					}
					long eTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
					// Timeout -1 waits forever; 0 checks the position once and then throws on the
					// first pass because the elapsed time is never below zero.
					if (!(eTime - sTime < iTimeout || iTimeout == -1))
					{
						throw new PosControlException("Could not complete processing within the given amount of time.",
										ErrorCode.Timeout, 0, null);

					}

				}//end while(true)
			}
		}

		/// <since>1.7.0</since>
		public virtual void KeylockDataOccurred(KeylockDataEvent objEvent)
		{
			// Current KeyPosition
			int iKeyPosition = objEvent.GetCurrentKeyPosition();

			// The value of the KeyPosition property is updated when first time of event.
			if (m_bFirstStatusEvent)
			{
				m_bFirstStatusEvent = false;

				((KeylockProperties)m_objProperties).SetKeyPosition(iKeyPosition);
				return;
			}

			// KeyPosition changes
			if (iKeyPosition != -1)
			{
				if (iKeyPosition != ((KeylockProperties)m_objProperties).GetKeyPosition())
				{
					((KeylockProperties)m_objProperties).SetKeyPosition(iKeyPosition);
					// While a health check is running, a change is shown in the health dialog
					// instead of being queued as a status event.
					if (m_objServiceHelper.IsHealthMode())
					{
						// In health check mode
						string strText = "KeyPosition=" + iKeyPosition;
						SetHealthMessage("Complete", strText, false, 0);
					}
					else if (base.DeviceEnabled)
					{
						//Device enabled
						FireKeylockEvent();
					}
				}
			}

			//Count of the key position change
			m_objServiceHelper.CountLockPositionChange(iKeyPosition);
		}

		/// <summary>
		/// Key lock status initialization of a device is performed.
		/// </summary>
		protected virtual void GetDeviceCurrentKeyPosition()
		{
		}

		/// <summary>
		/// XMLParsing is performed.
		/// </summary>
		protected virtual void InitializeConfig()
		{
			String strData = null;
			BaseXMLDeviceInfo objDeviceInfo = null;

			String strConfigFileName = "";
			try
			{
				strConfigFileName = m_objEntry.GetStringValue("ConfigurationFile");
			}
			catch (Exception ex)
			{
				//Illegal File exist in XML
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}
			if (strConfigFileName.Length == 0)
			{
				//Non-exist file
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, null);
			}

			//SupportStatistics
			try
			{
				m_bSupportStatistics = m_objEntry.GetBooleanValue("SupportStatistics");
			}
			catch (Exception)
			{
				//Data is not defined.
			}

			//Parse XML File
			try
			{
				XMLParser.ExecuteParser(strConfigFileName);

				//XML Data
				m_objXmlParser = new XMLParser();
				m_objXmlParser.LoadDeviceTree(CommonProperties.DeviceName);
				objDeviceInfo = m_objXmlParser.GetDeviceInfo(CommonProperties.DeviceName);
			}
			catch (XMLParserException ex)
			{
				//Exception of XML parsing
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}

			//Set class name of Statistics
			try
			{
				m_strStatisticsClassName = objDeviceInfo.GetValue("Common", "Statistics");
				m_strStatisticsAssemblyName = objDeviceInfo.GetValue("Common", "StatisticsAssem");
			}
			catch (XMLParserException ex)
			{
				//Illegal value
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}

			//Dll of hook driver
			try
			{
				m_strHookDriverName = m_objXmlParser.GetValue("KeylockHookDriver", "KeylockHookDriver");
				m_strHookDriverNameAssem = m_objXmlParser.GetValue("KeylockHookDriver", "KeylockHookDriverAssem");
			}
			catch (Exception ex)
			{
				//Value is illegal.
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}

			// Acquisition of ScanCode value
			try
			{
				strData = m_objEntry.GetStringValue("ScanCode");
				if (strData != null && strData.Length > 0)
				{
					m_abyScanCode = ParseBytes(strData);
				}
				else
				{
					//Illegal value
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, null);
				}
			}
			catch (Exception ex)
			{
				//Value is illegal.
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}

			// Acquisition of KeyPositionMap value
			try
			{
				strData = m_objEntry.GetStringValue("KeyPositionMap");
				if (strData != null && strData.Length > 0)
				{
					m_aiKeyPositionMap = ParseIntegers(strData);
				}
				else
				{
					//Illegal value
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, null);
				}
			}
			catch (Exception ex)
			{
				//Value is illegal.
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}

			// Acquisition of DeviceKeyPositionMap value
			try
			{
				strData = m_objEntry.GetStringValue("DeviceKeyPositionMap");
				if (strData != null && strData.Length > 0)
				{
					m_aiDeviceKeyPositionMap = ParseIntegers(strData);
				}
				else
				{
					//Illegal value
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, null);
				}
			}
			catch (Exception ex)
			{
				//Value is illegal.
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}

			// Acquisition of DeviceKeyPosition value
			try
			{
				strData = m_objEntry.GetStringValue("DeviceKeyPosition");
				if (strData != null && strData.Length > 0)
				{
					m_aiDeviceKeyPosition = ParseIntegers(strData);
				}
				else
				{
					//Illegal value
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, null);
				}
			}
			catch (Exception ex)
			{
				//Value is illegal.
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}

			// Each scan code must have exactly one key position, and each device position exactly
			// one mapped position, since both pairs are looked up by the same index.
			if (m_abyScanCode.Length != m_aiKeyPositionMap.Length)
			{
				//Illegal value in XML
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, null);
			}

			if (m_aiDeviceKeyPosition.Length != m_aiDeviceKeyPositionMap.Length)
			{
				//Illegal value in XML
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, null);
			}

			//Service version
			string strVersion = objDeviceInfo.GetValue("KeylockVersion", "ServiceObjectVersion");
			// The version string is split by position: first character is the major part, the next
			// three the minor, the rest the build. For example "1002003" gives 1.002.003, read as
			// 1.2.3. A string shorter than five characters throws here, outside any try block, so
			// Open fails with that exception.
			CommonProperties.ServiceObjectVersion = new Version(int.Parse(strVersion.Substring(0, 1)), int.Parse(strVersion.Substring(1, 3)), int.Parse((strVersion.Substring(4))));

			//Description of Service
			String strDeviceDesc = m_objEntry.GetStringValue("DeviceDesc");
			String strYear = objDeviceInfo.GetValue("KeylockVersion", "UpdatedYear");
			CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(strDeviceDesc, strYear);

			InitializeDeviceConfig();
		}//Initial setting of XML property

		/// <summary>
		/// Initialize of the device-property
		/// </summary>
		protected virtual void InitializeProperties()
		{
			//The value in XML is applied properly.
			m_objProperties.SetCapStatisticsReporting(m_bSupportStatistics);
			m_objProperties.SetCapUpdateStatistics(m_bSupportStatistics);

			//The common attribute value
			((KeylockProperties)m_objProperties).SetPositionCount(m_aiKeyPositionMap.Length);
			InitializeDeviceProperties();
		}//Initialization of property

		/// <summary>
		/// OpenHookDriver creation processing
		/// </summary>
		protected virtual void OpenHookDriver()
		{
			KeylockIOControlInfo objIOControlInfo = null;
			try
			{
				objIOControlInfo = new KeylockIOControlInfo(m_abyScanCode, m_aiKeyPositionMap);
			}
			catch (KeylockIOException ex)
			{
				//Illegal value in XML
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
			}

			//Creation of driver object
			try
			{
				m_objKeylockHook
					= KeylockHookDriverFactory.CreateInstance(objIOControlInfo,
							m_strHookDriverName,
							m_strHookDriverNameAssem);
			}
			catch (KeylockIOException ex)
			{
				throw CreateUPOSException(ex);
			}

			//For the check for failure of acquisition
			if (m_objKeylockHook == null)
			{
				//Could not be created
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0, null);
			}

			// Registration of eventListener
			m_objKeylockHook.AddKeylockDataListener(m_objKeylockEvent);
		}//Creation of Hook-driver instance

		/// <summary>
		/// InitializeStatistics creation processing
		/// </summary>
		protected virtual void InitializeStatistics()
		{
			// Statistics are skipped only when reporting, updating and the registry setting are
			// all off.
			if (!m_objProperties.GetCapStatisticsReporting()
				&& !m_objProperties.GetCapUpdateStatistics()
				&& !m_bSupportStatistics
			)
			{
				//Not support.
				return;
			}

			// Port type
			int iType = 0;
			try
			{
				iType = m_objEntry.GetIntValue("PortType");
			}
			catch (Exception)
			{
				// A missing or unreadable PortType falls back to 4.
				iType = 4;
			}

			//Create the structure of statistical information setting and acquisition.
			m_objServiceHelper.SetCapability(m_objProperties.GetCapStatisticsReporting(), m_objProperties.GetCapUpdateStatistics());

			m_objServiceHelper.CreateDataStruct(m_strStatisticsClassName, m_strStatisticsAssemblyName, "", "", iType, CommonProperties.DeviceName);

			//Create the statistics instance.
			m_objServiceHelper.CreateStatisticsInstance(null);
		}//Creation of Statistics instance

		/// <summary>
		/// Hookdriver discarding processing
		/// </summary>
		protected virtual void CloseHookDriver()
		{
			if (m_objKeylockHook != null)
			{
				// Deletion of eventListener
				m_objKeylockHook.RemoveKeylockDataListener(m_objKeylockEvent);

				// Close and restart of hook driver
				KeylockHookDriverFactory.DeleteInstance();

				// Discard of Hook-driver instance
				m_objKeylockHook = null;
			}
		}//Deletion of Hook-driver instance

		/// <summary>
		/// DeleteStatistics discarding processing
		/// </summary>
		protected virtual void DeleteStatistics()
		{
			if (!m_objProperties.GetCapStatisticsReporting()
				&& !m_objProperties.GetCapUpdateStatistics()
				&& !m_bSupportStatistics
			)
			{
				//Not support.
				return;
			}

			//Preservation of statistics information
			m_objServiceHelper.SaveStatisticsData(true);

			//Delete the statistics instance.
			m_objServiceHelper.DeleteStatisticsInstance();
		}//Deletion of Statistics instance

		/// <summary>
		/// In the counting mode, message is set.
		/// </summary>
		/// <param name="strMessage">Display message</param>
		/// <param name="strText">Text</param>
		protected virtual void SetHealthMessage(String strMessage, String strText, bool bError, int iExtendError)
		{
			if (!m_objServiceHelper.IsHealthMode())
			{
				//Not count mode
				return;
			}

			BaseCheckHealth objDialog = m_objServiceHelper.GetHealthDialog();

			objDialog.SetMessage(strMessage);
			objDialog.SetTextField(strText);
			//Reply dialog of the end
			if (bError)
			{
				//Error
				objDialog.SetError(new PosControlException(strMessage, ErrorCode.Failure, iExtendError, null));
			}
			else
			{
				//No error
				objDialog.SetComplete();
			}
		}//Processing during health check operation

		/// <summary>
		/// Hook-driver owing to device permission,enable processing
		/// </summary>
		protected virtual void EnableHookDriver()
		{
			try
			{
				// A failed enable is counted here and, once rethrown, counted again by the
				// DeviceEnabled setter.
				m_objKeylockHook.EnableDevice(m_objKeylockEvent);
			}
			catch (KeylockIOException ex)
			{
				// Counting the number of error communication.
				m_objServiceHelper.CountData(1012, 1);
				throw CreateUPOSException(ex);
			}
		}

		/// <summary>
		/// Hook-driver owing to device permission inhibition,disable processing
		/// </summary>
		protected virtual void DisableHookDriver()
		{
			try
			{
				// Errors while disabling are ignored so that disable and Close always finish.
				m_objKeylockHook.DisableDevice(m_objKeylockEvent);
			}
			catch (KeylockIOException) { }
		}

		/// <summary>
		/// Status event issue
		/// </summary>
		protected virtual void FireKeylockEvent()
		{
			var args = new StatusUpdateEventArgs(((KeylockProperties)m_objProperties).GetKeyPosition());
			QueueEvent(args);
		}

		/// <summary>
		/// Search KeyPositionMap
		/// </summary>
		/// <param name="iKeyposition">Search character string</param>
		/// <returns>-1:Failure of search
		///			Value:Success of search</returns>
		protected virtual int SearchKeypositionMap(int iKeyposition)
		{
			int intCount = 0;
			int intLength = m_aiKeyPositionMap.Length;

			// Returns the index of the first match; a duplicated position always resolves to its
			// first index.
			for (intCount = 0; intCount < intLength; intCount++)
			{
				if (m_aiKeyPositionMap[intCount] == iKeyposition)
				{
					return intCount;
				}
			}
			return -1;
		}

		/// <summary>
		/// Transform character strings into Byte arrays
		/// </summary>
		/// <param name="strData">Transformed character string
		///						</param>
		/// <returns>Conversion result on byte pattern</returns>
		protected virtual byte[] ParseBytes(String strData)
		{
			if (strData == null || strData.Length == 0)
			{
				//Data is not defined.
				throw new PosControlException("configuration.Value is illegal.", ErrorCode.NoService, 0, null);
			}

			//Cut out a character string from transformation origin character string.
			String[] strTmpPortSetting = strData.Split(",".ToCharArray());
			byte[] abyRetByte = new byte[strTmpPortSetting.Length];

			bool bError = false;
			int intCount = 0;
			int intLength = strTmpPortSetting.Length;
			//Transformation by byte arrangement
			for (intCount = 0; intCount < intLength; intCount++)
			{
				// Exception process when data contains HEX more than 4 digits 
				// or does not start with "0x".
				if (strTmpPortSetting[intCount].Length != 4)
				{
					bError = true;
					break;
				}
				else if (!strTmpPortSetting[intCount].StartsWith("0x"))
				{
					bError = true;
					break;
				}

				// Exception process at character string transformation failure
				try
				{
					abyRetByte[intCount] = Convert.ToByte(
												strTmpPortSetting[intCount].Substring(2, strTmpPortSetting[intCount].Length - 2), 16
												);
				}
				catch (Exception)
				{
					bError = true;
					break;
				}
			}

			if (bError)
			{
				//Invalid value
				throw new PosControlException("configuration.Value is illegal.", ErrorCode.NoService, 0, null);
			}

			return abyRetByte;
		}

		/// <summary>
		/// Convert DeviceKeyPosition into KeyPosition.
		/// </summary>
		/// <param name="iDeviceKeyPosition"></param>
		/// <returns>KeyPosition
		///			Value:normal
		///			-1:error</returns>
		protected virtual int ConvertDeviceKeyPosition(int iDeviceKeyPosition)
		{
			int intRetValue = -1;
			int intCount = 0;
			int intLength = m_aiDeviceKeyPosition.Length;
			// Returns the mapped position at the index of the first matching device position, or
			// -1 when none matches.
			for (intCount = 0; intCount < intLength; intCount++)
			{
				if (m_aiDeviceKeyPosition[intCount] == iDeviceKeyPosition)
				{
					return m_aiDeviceKeyPositionMap[intCount];
				}
			}
			return intRetValue;
		}

		/// <summary>
		/// Analyze Integer column
		/// </summary>
		/// <param name="strData"></param>
		/// <returns></returns>
		protected virtual int[] ParseIntegers(String strData)
		{
			if (strData == null || strData.Length == 0)
			{
				//Data is not defined.
				throw new PosControlException("configuration.Value is illegal.", ErrorCode.NoService, 0, null);
			}

			//Cut out a character string from transformation origin character string.
			String[] strTmpPortSetting = strData.Split(",".ToCharArray());
			int[] aiTmpData = new int[strTmpPortSetting.Length];

			bool bError = false;
			int intCount = 0;
			int intLength = strTmpPortSetting.Length;
			//Transformation by byte arrangement
			for (intCount = 0; intCount < intLength; intCount++)
			{
				try
				{
					// int.Parse accepts surrounding spaces, so "1, 2, 3" gives {1, 2, 3}; any item
					// that does not parse fails the whole list.
					aiTmpData[intCount] = int.Parse(strTmpPortSetting[intCount]);
				}
				catch (Exception)
				{
					bError = true;
					break;
				}
			}

			if (bError)
			{
				//Invalid value
				throw new PosControlException("configuration.Value is illegal.", ErrorCode.NoService, 0, null);
			}

			return aiTmpData;
		}

		/// <summary>
		/// A KeylockIOException exception object is converted into a PosControlException object.
		/// </summary>
		/// <param name="orgException"></param>
		/// <returns></returns>
		protected virtual PosControlException CreateUPOSException(KeylockIOException orgException)
		{
			int eCode = orgException.GetErrorCode();
			String i18nString = orgException.Message;

			ErrorCode resultCode = ErrorCode.Success;
			int iErrorCode = 0;

			// Error codes 3 and 4 both map to 11006; code 5 keeps Success with extended code 0 and
			// the original message.
			switch (eCode)
			{
				case 7:
					resultCode = ErrorCode.Illegal;
					iErrorCode = 11002;
					i18nString = orgException.Message;
					break;

				case 6:
					resultCode = ErrorCode.Failure;
					iErrorCode = 1004;
					i18nString = "Parameter is illegal.";
					break;

				case 1:
					resultCode = ErrorCode.Failure;
					iErrorCode = 11003;
					i18nString = orgException.Message;
					break;

				case 2:
					resultCode = ErrorCode.Failure;
					iErrorCode = 11004;
					i18nString = orgException.Message;
					break;

				case 4:
					resultCode = ErrorCode.Failure;
					iErrorCode = 11006;
					i18nString = orgException.Message;
					break;

				case 3:
					resultCode = ErrorCode.Failure;
					iErrorCode = 11006;
					i18nString = orgException.Message;
					break;

				case 5:
					break;

				default:
					resultCode = ErrorCode.Failure;
					iErrorCode = 0;
					break;
			}

			return new PosControlException(i18nString, resultCode, iErrorCode, orgException);
		}

		/// <summary>
		/// Statistical counting of the key position.
		/// </summary>
		/// <param name="iKeyPosition">Key position</param>
		protected void CountLockPositionChange(int iKeyPosition)
		{
			// Nothing is counted when no statistics instance exists, such as before enabling or
			// when statistics are not supported.
			if (m_objServiceHelper == null || m_objServiceHelper.m_objStatistics == null)
			{
				//Class of helper or Statistics is not Exist.
				return;
			}

			m_objServiceHelper.m_objStatistics.CountLockPositionChange(m_objServiceHelper.m_strCategoryName, iKeyPosition);
		}

		/// <summary>
		/// Device-state check
		/// This device is closed or not
		/// </summary>
		protected virtual void CheckOpen()
		{
			VerifyState(false, false);
		}

		/// <summary>
		/// Device-state check
		/// This device is closed or not enabled
		/// </summary>
		protected virtual void CheckOpenEnable()
		{
			VerifyState(false, true);
		}

		#region JavaPOS
		/// <summary>
		/// Serviceobject property reference
		/// </summary>
		/// <param name="strPropertyName">Property name</param>
		/// <returns>Service property value</returns>
		public virtual string GetPropertyValue(string strPropertyName)
		{
			string strRetValue = "";

			switch (strPropertyName)
			{
				case "deviceCategory":
					// The category comes from the ServiceObject attribute on the concrete class;
					// without that attribute this line throws.
					strRetValue = GetServiceObjectAttribute().Type.ToString();
					break;

				case "jposVersion":
					int i = GetServiceObjectAttribute().UposVersionMajor;
					strRetValue = i.ToString();
					strRetValue += ".";
					strRetValue += GetServiceObjectAttribute().UposVersionMinor.ToString();
					break;

				default:
					//Get from the Configuration properties
					strRetValue = base.GetConfigurationProperty(strPropertyName);
					break;
			}

			return strRetValue;
		}

		/// <since>jp.co.mivolix.upos 1.9.2</since>
		protected ServiceObjectAttribute GetServiceObjectAttribute()
		{
			Type objThisType = this.GetType();
			Object[] objAryAttributes = objThisType.GetCustomAttributes(true);
			ServiceObjectAttribute objServiceObjectAttribute = null;
			foreach (Object objAttribute in objAryAttributes)
			{
				if (objAttribute is ServiceObjectAttribute)
				{
					objServiceObjectAttribute = (ServiceObjectAttribute)objAttribute;
					break;
				}
			}

			return objServiceObjectAttribute;
		}
		#endregion //JavaPOS

		#region Health checke function
		/// <summary>
		/// Manager of Healthcheck
		/// Internal
		/// </summary>
		public virtual void DoCheckHealthInternal()
		{
		}

		/// <summary>
		/// Manager of Healthcheck
		/// External
		/// </summary>
		public virtual void DoCheckHealthExternal()
		{
		}

		/// <summary>
		/// Interactive
		/// </summary>
		/// <param name="dlg"></param>
		public virtual void ActionCheckHealthInteractive(BaseCheckHealth dlg)
		{
		}

		#endregion
	}//End of class
}
