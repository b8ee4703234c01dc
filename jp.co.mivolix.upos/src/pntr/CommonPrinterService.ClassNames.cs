namespace jp.co.mivolix.upos.pntr
{
	using System;
	using System.Threading;
	using Microsoft.Win32;
	using Microsoft.PointOfService;
	using Opos.PointOfService.BasicShimServiceObjects;
	using UPOSException = Microsoft.PointOfService.PosControlException;
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	using ThreadInterruptedException = System.Threading.ThreadInterruptedException;
	using ThreadStateException = System.Threading.ThreadStateException;
	using jp.co.mivolix.upos.pntr.state;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.upos.firm;
using BaseCheckHealth = jp.co.mivolix.upos.core.v1_14_0001T1.BaseCheckHealth;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;

	//********************************************************************
	// Printer service
	//********************************************************************
	/// <summary>Class the packages for the UnifiedPOS standards printer device in the JavaPOS standard and passes it to the Application Layer.
	/// </summary>
	/// <remarks>
	/// CommonPrinterService framework
	/// This class is the framework common to the printer device Service Object.
	/// When creating devices other than the (Thermal Receipt Printer),It is necessary to make Service Object, inheriting this class, according to each device.
	/// </remarks>
	public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic, jp.co.mivolix.upos.pntr.io.BaseAccessToService, CheckHealthCallback,
		jp.co.mivolix.uposcommon.util.BaseConfigProperties, jp.co.mivolix.upos.firm.BaseNotifyFirmProcess, jp.co.mivolix.upos.firm.BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		#region Create XML
		///<summary>Class name obtainment process (Communication).
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void GetIOClassName()
		{
			try
			{
				m_strXmlResAnalyzeClass		= m_objXMLDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");			// ResponseAnalyzer
				m_strXmlResAnalyzeClassAssem= m_objXMLDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");	// ResponseAnalyzerAssem

				if (m_iXmlOutputCompleteType == 2)
				{
					// End printing
					m_strXmlOutputClass			= m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutput");					// EndPrintOutput
					m_strXmlOutputClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutputAssem");				// EndPrintOutputAssem
					m_strXmlAsyncThreadClass	= m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThread");				// EndPrintAsyncThread
					m_strXmlAsyncThreadClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThreadAssem");		// EndPrintAsyncThreadAssem
				}
				else
				{
					// Transmission completion
					m_strXmlOutputClass			= m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitOutput");					// TransmitOutput
					m_strXmlOutputClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitOutputAssem");				// TransmitOutputAssem
					m_strXmlAsyncThreadClass	= m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitAsyncThread");				// TransmitAsyncThread
					m_strXmlAsyncThreadClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitAsyncThreadAssem");		// TransmitAsyncThreadAssem
				}
				m_strXmlExceptionClass = null;
				if (m_iXmlJposCompatible == 0)
				{
					//Exception generation class
					if (m_iXmlOutputErrorOption == 0)
					{
						m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposException");				// UposException
						m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");	// UposExceptionAssem
					}
					else
					{
						m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionOption");			// UposExceptionOption
						m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionOptionAssem");	// UposExceptionOptionAssem
					}
				}
				else
				{
					//Exception generation class
					if (m_iXmlOutputErrorOption == 0)
					{
						m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposException");					// OposException
						m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionAssem");	// OposExceptionAssem
					}
					else
					{
						m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionOption");			// OposExceptionOption
						m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionOptionAssem");	// OposExceptionOptionAssem
					}
				}
				if (m_strXmlResAnalyzeClass.Length == 0)
				{
					throw new UPOSException("The information is not described in XML.", ErrorCode.NoService);
				}
				if (m_strXmlOutputClass.Length == 0)
				{
					throw new UPOSException("The information is not described in XML.", ErrorCode.NoService);
				}
				if (m_strXmlAsyncThreadClass.Length == 0)
				{
					throw new UPOSException("The information is not described in XML.", ErrorCode.NoService);
				}
				if (m_strXmlExceptionClass.Length == 0)
				{
					throw new UPOSException("The information is not described in XML.", ErrorCode.NoService);
				}
				try
				{
					m_objUPOSExceptionCreator = (BaseUPOSExceptionCreator)CreateInstance(m_strXmlExceptionClass, m_strXmlExceptionClassAssem);	// Create instance of <i> m_strXmlExceptionClass</i> name of UPOSExceptionCreator
				}
				catch (System.Exception)
				{

				}
				if (m_objUPOSExceptionCreator == null)
				{
					m_objUPOSExceptionCreator = new CommonUPOSExceptionCreator();
				}
			}
			catch (UPOSException UposE)
			{
				throw UposE;
			}
			catch (System.Exception Ex)
			{
				throw new UPOSException("GetIOClassName", (ErrorCode)(-1), Ex);
			}
		}

		///<summary>Class name obtainment process (Initialization).
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void GetInitClassName()
		{
			try
			{
				m_strXmlInitClass		= m_objXMLDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");		// PrinterInitialization
				m_strXmlInitClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");	// PrinterInitializationAssem
				if (m_strXmlInitClass.Length == 0)
				{
					throw new UPOSException("The information is not described in XML.", ErrorCode.NoService);
				}
			}
			catch (UPOSException UposE)
			{
				throw UposE;
			}
			catch (System.Exception Ex)
			{
				throw new UPOSException("GetInitClassName", (ErrorCode)(-1), Ex);
			}
		}
		///<summary>Class name obtainment process (State).
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void GetStateClassName()
		{
		}
		///<summary>Class name obtainment process (Command).
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void GetCommandClassName()
		{
			const int STATION_RECEIPT = 0;
			const int STATION_SLIP = 1;
			const int STATION_JOURNAL = 2;

			try
			{
				m_strXmlCmdSetClass		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "CommandSetter");				// CommandSetter
				m_strXmlNormalClass		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "NormalCommandCreator");			// NormalCommandCreator
				m_strXmlTransClass		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "TransactionCommandCreator");	// TransactionCommandCreator
				m_strXmlRotateClass		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RotateCommandCreator");			// RotateCommandCreator
				m_strXmlPageModeClass	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "PageModeCommandCreator");			// PageModeCommandCreator
				if (m_strXmlCmdSetClass.Length == 0 || m_strXmlNormalClass.Length == 0 ||
					m_strXmlTransClass.Length == 0 || m_strXmlRotateClass.Length == 0)
				{
					m_strXmlCmdSetClass = null;
					m_strXmlNormalClass = null;
					m_strXmlTransClass = null;
					m_strXmlRotateClass = null;
				}
				else
				{
					m_strXmlCmdSetClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "CommandSetterAssem");				// CommandSetterAssem
					m_strXmlNormalClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "NormalCommandCreatorAssem");		// NormalCommandCreatorAssem
					m_strXmlTransClassAssem		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "TransactionCommandCreatorAssem");	// TransactionCommandCreatorAssem
					m_strXmlRotateClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RotateCommandCreatorAssem");		// RotateCommandCreatorAssem
					m_strXmlPageModeClassAssem	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "PageModeCommandCreatorAssem");		// PageModeCommandCreatorAssem
				}
			}
			catch (System.Exception Ex)
			{
				throw new UPOSException("GetCommandClassName All", (ErrorCode)(-1), Ex);
			}
			if (m_strXmlCmdSetClass == null)
			{
				try
				{
					m_astrXmlCmdSetClass[STATION_JOURNAL]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnCommandSetter");				// JrnCommandSetter
					m_astrXmlNormalClass[STATION_JOURNAL]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnNormalCommandCreator");			// JrnNormalCommandCreator
					m_astrXmlTransClass[STATION_JOURNAL]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnTransactionCommandCreator");	// JrnTransactionCommandCreator
					m_astrXmlRotateClass[STATION_JOURNAL]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnRotateCommandCreator");			// JrnRotateCommandCreator
					m_astrXmlPageModeClass[STATION_JOURNAL]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnPageModeCommandCreator");		// JrnPageModeCommandCreator
					if (m_astrXmlCmdSetClass[STATION_JOURNAL].Length == 0 || m_astrXmlNormalClass[STATION_JOURNAL].Length == 0 ||
						m_astrXmlTransClass[STATION_JOURNAL].Length == 0 || m_astrXmlRotateClass[STATION_JOURNAL].Length == 0 ||
						m_astrXmlPageModeClass[STATION_JOURNAL].Length == 0)
					{
						m_astrXmlCmdSetClass[STATION_JOURNAL] = "";
						m_astrXmlNormalClass[STATION_JOURNAL] = "";
						m_astrXmlTransClass[STATION_JOURNAL] = "";
						m_astrXmlRotateClass[STATION_JOURNAL] = "";
						m_astrXmlPageModeClass[STATION_JOURNAL] = "";
					}
				}
				catch (System.Exception UposEx)
				{
					throw new UPOSException("GetCommandClassName Journal", (ErrorCode)(-1), UposEx);
				}
				try
				{
					m_astrXmlCmdSetClass[STATION_RECEIPT]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecCommandSetter");				// RecCommandSetter
					m_astrXmlNormalClass[STATION_RECEIPT]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecNormalCommandCreator");			// RecNormalCommandCreator
					m_astrXmlTransClass[STATION_RECEIPT]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecTransactionCommandCreator");	// RecTransactionCommandCreator
					m_astrXmlRotateClass[STATION_RECEIPT]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecRotateCommandCreator");			// RecRotateCommandCreator
					m_astrXmlPageModeClass[STATION_RECEIPT]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecPageModeCommandCreator");		// RecPageModeCommandCreator
					if (m_astrXmlCmdSetClass[STATION_RECEIPT].Length == 0 || m_astrXmlNormalClass[STATION_RECEIPT].Length == 0 ||
						m_astrXmlTransClass[STATION_RECEIPT].Length == 0 || m_astrXmlRotateClass[STATION_RECEIPT].Length == 0 ||
						m_astrXmlPageModeClass[STATION_RECEIPT].Length == 0)
					{
						m_astrXmlCmdSetClass[STATION_RECEIPT] = "";
						m_astrXmlNormalClass[STATION_RECEIPT] = "";
						m_astrXmlTransClass[STATION_RECEIPT] = "";
						m_astrXmlRotateClass[STATION_RECEIPT] = "";
						m_astrXmlPageModeClass[STATION_RECEIPT] = "";
					}
				}
				catch (System.Exception UposEx)
				{
					throw new UPOSException("GetCommandClassName Receipt", (ErrorCode)(-1), UposEx);
				}
				try
				{
					m_astrXmlCmdSetClass[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpCommandSetter");				// SlpCommandSetter
					m_astrXmlNormalClass[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpNormalCommandCreator");			// SlpNormalCommandCreator
					m_astrXmlTransClass[STATION_SLIP]			= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpTransactionCommandCreator");	// SlpTransactionCommandCreator
					m_astrXmlRotateClass[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpRotateCommandCreator");			// SlpRotateCommandCreator
					m_astrXmlPageModeClass[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpPageModeCommandCreator");		// SlpPageModeCommandCreator
					if (m_astrXmlCmdSetClass[STATION_SLIP].Length == 0 || m_astrXmlNormalClass[STATION_SLIP].Length == 0 ||
						m_astrXmlTransClass[STATION_SLIP].Length == 0 || m_astrXmlRotateClass[STATION_SLIP].Length == 0 ||
						m_astrXmlPageModeClass[STATION_SLIP].Length == 0)
					{
						m_astrXmlCmdSetClass[STATION_SLIP] = "";
						m_astrXmlNormalClass[STATION_SLIP] = "";
						m_astrXmlTransClass[STATION_SLIP] = "";
						m_astrXmlRotateClass[STATION_SLIP] = "";
						m_astrXmlPageModeClass[STATION_SLIP] = "";
					}
				}
				catch (System.Exception UposEx)
				{
					throw new UPOSException("GetCommandClassName Slip", (ErrorCode)(-1), UposEx);
				}
				if (m_astrXmlCmdSetClass[STATION_JOURNAL] == null && m_astrXmlCmdSetClass[STATION_RECEIPT] == null && m_astrXmlCmdSetClass[STATION_SLIP] == null)
				{
					throw new UPOSException("The information is not described in XML.", ErrorCode.NoService);
				}
				if (m_astrXmlCmdSetClass[STATION_JOURNAL].Length == 0 && m_astrXmlCmdSetClass[STATION_RECEIPT].Length == 0 &&
					m_astrXmlCmdSetClass[STATION_SLIP].Length == 0)
				{
					throw new UPOSException("The information is not described in XML.", ErrorCode.NoService);
				}
						
#if	!__JPOS_COMMON_CLASS_EXCLUDE__
				try
				{
					m_astrXmlCmdSetClassAssem[STATION_JOURNAL]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnCommandSetterAssem");				// JrnCommandSetterAssem
					m_astrXmlNormalClassAssem[STATION_JOURNAL]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnNormalCommandCreatorAssem");		// JrnNormalCommandCreatorAssem
					m_astrXmlTransClassAssem[STATION_JOURNAL]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnTransactionCommandCreatorAssem");	// JrnTransactionCommandCreatorAssem
					m_astrXmlRotateClassAssem[STATION_JOURNAL]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnRotateCommandCreatorAssem");		// JrnRotateCommandCreatorAssem
					m_astrXmlPageModeClassAssem[STATION_JOURNAL]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnPageModeCommandCreatorAssem");		// JrnPageModeCommandCreatorAssem
					
					m_astrXmlCmdSetClassAssem[STATION_RECEIPT]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecCommandSetterAssem");				// RecCommandSetterAssem
					m_astrXmlNormalClassAssem[STATION_RECEIPT]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecNormalCommandCreatorAssem");		// RecNormalCommandCreatorAssem
					m_astrXmlTransClassAssem[STATION_RECEIPT]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecTransactionCommandCreatorAssem");	// RecTransactionCommandCreatorAssem
					m_astrXmlRotateClassAssem[STATION_RECEIPT]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecRotateCommandCreatorAssem");		// RecRotateCommandCreatorAssem
					m_astrXmlPageModeClassAssem[STATION_RECEIPT]	= m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecPageModeCommandCreatorAssem");		// RecPageModeCommandCreatorAssem
					
					m_astrXmlCmdSetClassAssem[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpCommandSetterAssem");				// SlpCommandSetterAssem
					m_astrXmlNormalClassAssem[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpNormalCommandCreatorAssem");		// SlpNormalCommandCreatorAssem
					m_astrXmlTransClassAssem[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpTransactionCommandCreatorAssem");	// SlpTransactionCommandCreatorAssem
					m_astrXmlRotateClassAssem[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpRotateCommandCreatorAssem");		// SlpRotateCommandCreatorAssem
					m_astrXmlPageModeClassAssem[STATION_SLIP]		= m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpPageModeCommandCreatorAssem");		// SlpPageModeCommandCreatorAssem
				}
				catch (IllegalParameterException)
				{
				}
#endif // #if	!__JPOS_COMMON_CLASS_EXCLUDE__
			}
		}
		///<summary>Class name obtainment process (Image).
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void GetImageClassName()
		{
		}
		///<summary>Class name obtainment process (Barcode).
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void GetBarCodeClassName()
		{
		}

		///<summary>Class name obtainment process (Statistics).
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void GetStatisticsClassName()
		{
			try
			{
				m_strXmlStatisticsClass		= m_objXMLDeviceInfo.GetValue("Common", "Statistics");
				m_strXmlStatisticsClassAssem = m_objXMLDeviceInfo.GetValue("Common", "StatisticsAssem");
				if (m_strXmlStatisticsClass.Length == 0)
				{
					throw new UPOSException("The information is not described in XML.", ErrorCode.NoService);
				}
			}
			catch (UPOSException UposE)
			{
				throw UposE;
			}
			catch (System.Exception Ex)
			{
				throw new UPOSException("GetStatisticsClassName", (ErrorCode)(-1), Ex);
			}
		}

		///<summary>Class name obtainment process (Firmware).
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void GetFirmwareClassName()
		{
			try
			{
				m_strXmlFirmwareClass = m_objXMLDeviceInfo.GetValue("Common", "Firmware");
				m_strXmlFirmwareClassAssem = m_objXMLDeviceInfo.GetValue("Common", "FirmwareAssem");
			}
			catch (System.Exception Ex)
			{
				throw new UPOSException("GetFirmwareClassName", (ErrorCode)(-1), Ex);
			}
			if (m_strXmlFirmwareClass.Length == 0)
			{
				m_bCapFirmwareSupport = false;
			}
		}
		#endregion

		#region Comm
		///<summary>Create communication instance.
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void CreateCommInstance()
		{
			try
			{
				m_objPortInitStruct = CommHelper.GetIoStruct(m_objEntry);
				m_objPort = jp.co.mivolix.pos.comm.v3_0001.PortControlFactory.CreateInstance(m_objPortInitStruct);
			}
			catch (System.Exception Ex)
			{
				throw new UPOSException("The information is not described in XML.", ErrorCode.NoService, Ex);
			}
			if (m_objPort == null)
			{
				throw new UPOSException("Could not create an instance.", ErrorCode.NoService);
			}
		}
		
		///<summary>Delete communication instance.
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void DeleteCommInstance()
		{
			if (m_objPort != null)
			{
				jp.co.mivolix.pos.comm.v3_0001.PortControlFactory.DeleteInstance(m_objPortInitStruct);
			}
			m_objPort = null;	
			m_objPortInitStruct = null;	
		}
		#endregion

		#region Entry
		///<summary>Create UPOSEntry instance.
		///</summary>
		///<param name="objProperties">Properties information.</param>
		///<remarks>This is an internal method.</remarks>
		protected void CreateUPOSEntry(BaseConfigProperties objProperties)
		{
			m_objEntry = new UPOSEntry();
			try
			{
				m_objEntry.CreateEntry(objProperties);
			}
			catch (IllegalParameterException)
			{
				m_objEntry = null;
			}
		}
		#endregion	

		#region Command
		///<summary>Obtains the downloaded image data.
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual byte[] GetDownloadImageData()
		{
			System.IO.MemoryStream WorkOutput = new System.IO.MemoryStream();
			int iStationIndex;

			// Make command buffer for image file data.
			for (iStationIndex = 0; iStationIndex < m_aobjSetBitmap.Length; iStationIndex++)
			{											
				if (m_aobjSetBitmap[iStationIndex] != null)
				{
					byte[] yCommand_Select = m_aobjCommandSetter[iStationIndex].GetCommandSelectSettingSheet(iStationIndex);
					// Bit image setting
					int iType;
					for(int iIndex=1; iIndex<=20; iIndex++)
					{
						try
						{
							iType = m_aobjSetBitmap[iStationIndex].GetImageCommandType(iIndex);
							if (iType == 257 || iType == 289 || iType == 290)
							{
								// For normal logo print
								WorkOutput.Write(yCommand_Select, 0, yCommand_Select.Length);
								byte[] yCommand_NormalLogo = m_aobjSetBitmap[iStationIndex].GetSettingCommand(iIndex);
								WorkOutput.Write(yCommand_NormalLogo, 0, yCommand_NormalLogo.Length);
							}
						}
						catch(System.Exception)
						{
							// ignore
						}
					}					
				}
			}	
			return WorkOutput.ToArray();
		}
		
		///<summary>EnableErrorcode management variable.
		///</summary>
		///<param name="iState">Error Event.</param>
		///<remarks>This is an internal method.</remarks>
		///<remarks>This method is mainly used within the UpdateState method.</remarks>
		protected virtual void SetErrorCount(int iState)
		{
			int iErrorState = m_objDeviceSetting.GetErrorState();

			switch(iState)
			{
				case 5004 :
					if (!m_objProperties.GetCoverOpen() && (iErrorState & 1) == 0)
					{
						m_objServiceHelper.CountData(2006, 1);
						m_objDeviceSetting.SetErrorState(1);
					}
					break;
				case 5002 :
					if ((iErrorState & 2) == 0)
					{
						m_objServiceHelper.CountData(2009, 1);
						m_objDeviceSetting.SetErrorState(2);
					}
					break;
				case 5003 :
					if (m_objProperties.GetCoverOpen())
					{
						m_bClearError = true;
					}
					else
					{
						if ((iErrorState & 4) == 0)
						{
							m_objServiceHelper.CountData(2003, 1);
							m_objDeviceSetting.SetErrorState(4);
						}
					}
					break;
				case 5001 :
					if ((iErrorState & 8) == 0)
					{
						m_objServiceHelper.CountData(2010, 1);
						m_objDeviceSetting.SetErrorState(8);
					}
					break;
				case 0 :
					if (iErrorState != 0)
					{
						m_objDeviceSetting.SetErrorState(0);
					}
					break;
				default :
					break;
			}
		}

		///<summary>Sets the panel switch enabled or disabled.
		///</summary>
		///<param name="iData">Panel switch setting (0: disable, 1: enable)</param>
		///<remarks>This is an internal method.</remarks>
		protected virtual void SetPanelSwitch(int iData)
		{

			if ((iData != 0) && (iData != 1)) {
				throw new UPOSException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			bool pSw = true;
			byte[] ybCmd = null;
			if (iData == 0)
			{
				pSw = false;
			}
			ybCmd = m_aobjCommandSetter[0].GetCommandPanelSwitch(pSw);
			if (ybCmd.Length != 0)
			{
				SendOutputCommand(m_objPrinterSetting.GetStation(), ybCmd, true, true);
			}
			else
			{
				throw new UPOSException("The 1st parameter is illegal.", ErrorCode.Illegal);
			}
			
		}

		/// <summary>Sets the station instance of the Slip unit.
		/// </summary>
		/// <param name="iData">Station instance PTR_SS_*** (POS value)</param>
		/// <remarks>This is an internal method.</remarks>
		/// <remarks>This method is only valid in the case of D1T (KC4).</remarks>
		protected virtual void SetSlipStation(int iData)
		{
			const int STATION_SLIP = 1;

			// Check to see if the slip function is supported or not.
			if ((m_objPrinterInit.GetSlipFunction() & 2) != 2) {
				throw new UPOSException("Function is not supported.", ErrorCode.Illegal, 1003);
			}
			
			// Check to see if the parameter is legitimate or not.
			if ((iData != 0) && (iData != 1)) {
				throw new UPOSException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// In the event of page mode printing.
			if (m_aobjPageMode[STATION_SLIP] != null && m_aobjPageMode[STATION_SLIP].IsPageMode()) {
				throw new UPOSException("Under pagemode printing.", ErrorCode.Illegal, 1005);
			}

			// Check the state of the printer.
			if (m_objProperties.GetSlpPrintSide() != 0) {
				throw new UPOSException("The printer state is illegal.", ErrorCode.Illegal, 1005);
			}

			int iSide = 1;
			if (iData == 1) {
				iSide = 3;
			}

			// In the event of rotation printing.
			if (m_aobjRotatePrint[STATION_SLIP] != null && m_aobjRotatePrint[STATION_SLIP].GetStartSetting().GetSlipSelection() != iSide) {
				throw new UPOSException("The printer state is illegal.", ErrorCode.Illegal, 1005);
			}

			// In the event of the transaction printing.
			if (m_aobjTransactionPrint[STATION_SLIP] != null && m_aobjTransactionPrint[STATION_SLIP].GetStartSetting().GetSlipSelection() != iSide) {
				// Duplicated usage
				throw new UPOSException("The printer state is illegal.", ErrorCode.Illegal, 1005);
			}

			m_iCurrentSlipIndex = iSide;
			try {
				m_objConfirmState.SelectSlipInstance(m_iCurrentSlipIndex);
				m_objPrinterSetting.SetSlipSelection(m_iCurrentSlipIndex);
				m_objProperties.SetSlipSelection(m_iCurrentSlipIndex);
			} catch(System.Exception) {
				// ignore
			}

		}

		/// <summary>Sets the type of the barcode of CODE128.
		/// </summary>
		/// <param name="iData">Auto conversion: PTR_BCT_CODEA/PTR_BCT_CODEB/PTR_BCT_CODEC</param>
		/// <remarks>In the event of auto conversion, the printer conducts automatic conversion from CODEA->, CODEB, and CODEC into CODEA, CODEB, or CODEC.
		/// However, if it is necessary to set data by manual in the case of automatic conversion, it may be specified by manual in the data side.</remarks>
		/// <remarks>This is an internal method.</remarks>
		protected virtual void SetCode128Type(int iData)
		{
			if (iData != 0 && iData != 1 && iData != 2)
			{
				throw new UPOSException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			
			try
			{
				// The printer type characteristic determination is made here.
				CheckBarCodeType(m_objPrinterSetting.GetStation(), 110);	// CODE128
			}
			catch (UPOSException UposE)
			{
				throw new UPOSException("Function is not supported.", ErrorCode.Illegal, 1003, UposE);
			}

			m_iCode128Type = iData;
		}

		/// <summary>Sets the bit image binary conversion method.
		/// </summary>
		/// <param name="iData">Binary conversion method(POS value)</param>
		/// <remarks>This is an internal method.</remarks>
		protected virtual void SetBinaryConversionType(int iData)
		{
			if (iData != 0 && iData != 1 && iData != 2)
			{
				throw new UPOSException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			m_iBinaryConversion = iData;
		}
		#endregion
		
		#region BaseXxxxx
		/// <summary>Gets the BaseConfirmState class common to the Service.
		/// </summary>
		/// <returns>BaseConfirmState class</returns>
		public virtual jp.co.mivolix.upos.pntr.state.BaseConfirmState GetConfirmState()
		{
			return m_objConfirmState;
		}

		/// <summary>Gets the service class of BaseConfirmState.
		/// </summary>
		/// <returns>BaseConfirmState class</returns>
		public virtual jp.co.mivolix.upos.pntr.state.BaseConfirmState GetConfirmStateCommon()
		{
			return m_objConfirmState;
		}

		/// <summary>Gets the service class of BasePrinterSetting.
		/// </summary>
		/// <returns>BasePrinterSetting class</returns>
		public virtual jp.co.mivolix.upos.pntr.prop.BasePrinterSetting GetPrinterSetting() 
		{ 
			return m_objDeviceSetting; 
		}
		#endregion

		#region Charcter Font Information
		/// <summary>Sets font information of the printing target station.
		/// </summary>
		protected virtual void SetCharcterFontInfo(int iStationIndex)
		{
			const int STATION_RECEIPT = 0;
			const int STATION_SLIP = 1;
			const int STATION_JOURNAL = 2;

			switch (iStationIndex)
			{
				case STATION_RECEIPT:
					this.SetRecCharcterFontInfo();
					break;
				case STATION_SLIP:
					this.SetSlpCharcterFontInfo();
					break;
				case STATION_JOURNAL:
					this.SetJrnCharcterFontInfo();
					break;
				default :
					break;
			}
		}

		#endregion
		#region PrinterSetting
		/// <summary>Station information is re-obtained with using station index.
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		protected virtual void SetPrinterSetting(int iStationIndex) 
		{ 
			m_objPrinterSetting.SetStationSettingObject(iStationIndex, m_aobjStationSetting[iStationIndex]); 
		}
		#endregion
		#region ImageCommand
		/// <summary>Deletes the command structure of images.
		/// </summary>
		/// <remarks>This is an internal method.</remarks>
		protected virtual void DeleteImageCommandStruct()
		{
			const int STATION_RECEIPT = 0;
			const int STATION_SLIP = 1;

			if (m_objImageCommandControl != null)
			{
				m_objImageCommandControl.SetStationIndex(STATION_RECEIPT);
				m_objImageCommandControl.SetImageCommandInfo(null);

				m_objImageCommandControl.SetStationIndex(STATION_SLIP);
				m_objImageCommandControl.SetImageCommandInfo(null);
			}
			m_objImageCommandControl = null;
		}
		#endregion

		#region Barcode Setting
		/// <summary>Initializes the barcode setting
		/// </summary>
		protected virtual void InitializeBarCodeSetting()
		{
			SetBarCodeList();
		}
		#endregion

		#region Statistics
		/// <summary>Initializes the statistical information class.
		/// </summary>
		/// <remarks>This is an internal method.</remarks>
		protected virtual void InitializeStatistics() 
		{
			if (m_bXmlSupportStats) 
			{
				m_objServiceHelper.SetCapability(m_bXmlSupportStats, m_bXmlSupportStats);
				m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass, m_strXmlStatisticsClassAssem, m_objPrinterInit.GetSerialNo(), m_objPrinterInit.GetFirmVersion(), m_objPortInitStruct.GetPortType(), m_strPhysicalDeviceName);
				m_objServiceHelper.CreateStatisticsInstance(m_objPort);
				m_objServiceHelper.CountData(1012, m_iClaimErrorCount);
			}
			m_iClaimErrorCount = 0;
		}
		///<summary>Clears the statistical class.
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void DeleteStatistics()
		{
			m_objServiceHelper.SaveStatisticsData(true);
			m_objServiceHelper.DeleteStatisticsInstance();
		}
		#endregion

		/// <summary>Initializes information management class in the device used for the CONFIRM_STATE method of BaseConfirmState.
		/// </summary>
		/// <remarks>This is an internal method.</remarks>
		protected virtual void DeviceStatusUpdate()
		{
			int iBitFlags;

			iBitFlags = 152;

			int iCartridgeNotify = m_objProperties.GetCartridgeNotify();

			//************************************************ 1. Monitor Power Supply Voltage
			if (1 == m_objProperties.GetPowerNotify())
			{
				iBitFlags |= 1;
				
			}

			//************************************************* 2. Cartridge state
			if (iCartridgeNotify == 1)
			{
				iBitFlags |= 2;
			}
			
			if ((m_objPrinterInit.GetOtherFunction() & 0x2000000) == 0x2000000)
			{
				// Support
				iBitFlags |= 4;
			}

			// Slip station present
			if (GetCapPresent(1))
			{
				iBitFlags |= 32;
			}

			if ((m_objPrinterInit.GetOtherFunction() & 64) == 64)
			{
				// Support
				iBitFlags |= 64;
			}

			if ((m_objPrinterInit.GetOtherFunction() & 256) == 256)
			{
				// Support
				iBitFlags |= 256;
			}
			try
			{
				((jp.co.mivolix.upos.pntr.state.BaseConfirmState)m_objConfirmState).AddStateListener(new jp.co.mivolix.upos.pntr.state.UpdateState(UpdateState),
																			    iBitFlags, true);
			}
			catch(IllegalParameterException e)
			{
				throw new UPOSException(e.GetMessage(), (ErrorCode)(-1), 0, e);
			}
			
			FireFlagWhenIdleEvent(m_objProperties.GetFlagWhenIdle());
			
			// Make the first status monitoring
			if (!m_bInitNotifyStatusUpdate)
			{
				m_objConfirmState.NotifyStatusUpdate(new jp.co.mivolix.upos.pntr.state.UpdateState(UpdateState));
				m_bInitNotifyStatusUpdate = true;
			}

			InitializeImageSetting();
			m_bStatusUpdateDone = true;
		}
		
		///<summary>Resumes the thread monitoring the print result.
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void EnableDevice()
		{
			string sVersion;
			const string POS_VALUE_UPOSCOMPATIBLE_1600 = "false";
			const string POS_VALUE_UPOSCOMPATIBLE_LATEST = "true";

			if (!m_bStatusUpdateDone)
			{
				int iBitFlags;
				iBitFlags = 152;
				int iCartridgeNotify = m_objProperties.GetCartridgeNotify();

				//************************************************ 1. Monitor Power Supply Voltage
				if (1 == m_objProperties.GetPowerNotify())
				{
					iBitFlags |= 1;
				}

				//************************************************* 2. Cartridge state
				if (iCartridgeNotify == 1)
				{
					iBitFlags |= 2;
				}
				
				if ((m_objPrinterInit.GetOtherFunction() & 0x2000000) == 0x2000000)
				{
					// Support
					iBitFlags |= 4;
				}

				// Slip station present
				if (GetCapPresent(1))
				{
					iBitFlags |= 32;
				}

				if ((m_objPrinterInit.GetOtherFunction() & 64) == 64)
				{
					// Support
					iBitFlags |= 64;
				}

				if ((m_objPrinterInit.GetOtherFunction() & 256) == 256)
				{
					// Support
					iBitFlags |= 256;
				}
				try
				{
					((jp.co.mivolix.upos.pntr.state.BaseConfirmState)m_objConfirmState).AddStateListener(new jp.co.mivolix.upos.pntr.state.UpdateState(UpdateState), 
																					iBitFlags, true);
				}
				catch(IllegalParameterException e)
				{
					throw new UPOSException(e.GetMessage(), (ErrorCode)(-1), 0, e);
				}

				FireFlagWhenIdleEvent(m_objProperties.GetFlagWhenIdle());
				
				// Make the first status monitoring
				if (!m_bInitNotifyStatusUpdate)
				{
					m_objConfirmState.NotifyStatusUpdate(new jp.co.mivolix.upos.pntr.state.UpdateState(UpdateState));
					m_bInitNotifyStatusUpdate = true;
				}
			}
			
			sVersion = CommonProperties.GetUposVersion();
			if (sVersion == POS_VALUE_UPOSCOMPATIBLE_1600) // "false"
			{
				m_objAsyncThread.ResumeThread();
				if (!m_bInitialized)
				{
					UpdateProperties();
					UpdateUsingCommand();
					InitializeImageSetting();
					InitializeBarCodeSetting();
					InitializeStatistics();
				}
			}
			else if (sVersion == POS_VALUE_UPOSCOMPATIBLE_LATEST) // "true"
			{
				m_objAsyncThread.ResumeThread();
			}
		}	
		///<summary>Stops the print results monitoring thread and initializes the CONFIRM_STATE event.
		///</summary>
		///<remarks>This is an internal method.</remarks>
		protected virtual void DisableDevice()
		{
			string sVersion;
			const string POS_VALUE_UPOSCOMPATIBLE_LATEST = "true";

			sVersion = CommonProperties.GetUposVersion();
			m_bStatusUpdateDone = false;
			
			try
			{
				m_objConfirmState.RemoveStateListener(new jp.co.mivolix.upos.pntr.state.UpdateState(UpdateState));
			}
			catch(IllegalParameterException e)
			{
				if (sVersion == POS_VALUE_UPOSCOMPATIBLE_LATEST) // "true"
				{
					throw new UPOSException(e.GetMessage(), (ErrorCode)(-1), 0, e);
				}
			}

			m_objProperties.SetPowerState(2000);
			m_objAsyncThread.SuspendThread();

			long dwTimer = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;

			Object oSyncObject = new Object();
			lock(oSyncObject)
			{
				while ((dwTimer + m_lXmlTransmitTimeout*2) >= System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond)
				{
					if (m_objAsyncThread.IsSuspend())
					{
						break;
					}
					if (m_objDataQueue.GetProcessingCount() == 0)
					{
						break;
					}
					try
					{
						Monitor.Wait(oSyncObject, new System.TimeSpan(25*System.TimeSpan.TicksPerMillisecond));
					}
					catch(ThreadInterruptedException)
					{
						// ignore
					}

				}
			}

			// Unblock the wait of ANALYZE
			lock(m_objWaitErrorResponse)
			{
				// Cancel the monitoring of the error response
				m_iErrorResponse = 11;
				Monitor.Pulse(m_objWaitErrorResponse);
			}
			
		}

		/// <summary>Runs the interactive health check with the given dialog.
		/// </summary>
		/// <param name="dlg">Check health dialog</param>
		public void ActionCheckHealthInteractive(BaseCheckHealth dlg)
		{
			DoCheckHealthInteractive(dlg);
		}
	}
}
