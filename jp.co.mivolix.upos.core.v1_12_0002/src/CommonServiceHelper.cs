// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/CommonServiceHelper.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Threading;
	using System.Text;
	using System.Windows.Forms;
	using Microsoft.PointOfService;
	using Microsoft.PointOfService.BasicServiceObjects;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.pos.comm.v4_0001;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.upos.core.v1_12_0002.stat;
	// The statistics object is core v1_14_0001T1's CommonStatistics, which the device XMLs name.
	using BaseStatistics = jp.co.mivolix.upos.core.v1_14_0001T1.stat.BaseStatistics;
	using StatisticsDataStruct = jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsDataStruct;
	using StatisticsFactory = jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsFactory;
	using jp.co.mivolix.upos.core.v1_12_0002.firm;
	
	/// <summary>
	/// <p>Common processing for a device service.</p>
	/// </summary>
	public class CommonServiceHelper
	{
	/// <summary>
	/// Check Health helper class.
	/// </summary>
		protected BaseCheckHealth m_objHealth;

	/// <summary>
	/// The owner of the default dialog, held so that it outlives the dialog: under Mono, ShowDialog makes the
	/// active form the dialog's owner, and a collected owner form takes the dialog's window away.
	/// </summary>
		protected Form m_objHealthOwner;
		
	/// <summary>
	/// The CheckHealth Method that can be executed is stored.
	/// </summary>
		protected int m_iSupportCheckHealth;

	/// <summary>
	/// The HealthText property is stored.
	/// </summary>
		protected string m_strCheckHealthText = "";

	/// <summary>
	/// The title of the dialog is stored. 
	/// </summary>
		protected internal string m_strCategoryName = "";
		
	/// <summary>
	/// The Interactive Used with CheckHealth is a title of the dialog. 
	/// </summary>
		protected string m_strHealthTitle;
		
	/// <summary>
	/// The Interactive Used with CheckHealth is the message of the dialog. 
	/// </summary>
		protected string m_strHealthMessage;
		
	/// <summary>
	/// The Interactive Used with CheckHealth is whether the button of the dialog is displayed. 
	/// </summary>
		protected bool m_bHealthButton;
		
	/// <summary>
	/// The Interactive Used with CheckHealth is a caption of the button of the dialog. 
	/// </summary>
		protected string m_strHealthButtonLabel;
		
		//---- CheckHealth END
		
		//---- Reset/Retrieve/UpdateStatistics BEGIN

		//---- Common Statistics
	
	/// <summary>
	/// A mark indicating whether Statistics is supported
	/// </summary>
		protected bool m_bCapSupportStatistics = false;
		
	/// <summary>
	/// A mark indicating whether statistics can be updated
	/// </summary>
		protected bool m_bCapUpdateStatistics = false;
		
	/// <summary>
	/// A Statistics module
	/// </summary>
		protected internal BaseStatistics m_objStatistics;

	/// <summary>
	/// A Statistics Interface
	/// </summary>
		protected StatisticsDataStruct m_objStatisticsStruct;

	/// <summary>
	/// The UPOS version of the device.
	/// </summary>
		protected string m_strUPOSVersion = "";

	/// <summary>
	/// The file name the statistics are saved to.
	/// </summary>
		protected string m_strSaveFileName = "";

		//---- Reset/Retrieve/UpdateStatistics END


		//---- Begin to update the firmware
		
	/// <summary>
	/// A variable for exclusively processing the firmware.
	/// </summary>
		protected internal object m_objWaitFirmwareProcessStop = new object();
		
	/// <summary>
	/// A Firmware interface variable
	/// </summary>
		protected internal BaseFirmware m_objFirmware = null;
		
	/// <summary>
	/// A Firmware Initialize StructObject.
	/// </summary>
		protected internal FirmwareInitStruct m_objFirmwareInitStruct = null;
		
		/// <summary>
		/// A Log output control Structure
		/// </summary>
		protected internal firm.FirmwareLogStruct m_objFirmwareLogStruct = null;
		
	/// <summary>
	/// Indicates whether to command to realize offline.
	/// </summary>
		protected internal bool m_bOfflineCommandExecute = false;

		//---- The beginning of firmware updating is over.
		
	
	/// <summary>
	/// CommonProperties for Firmware support
	/// </summary>
		private Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objCommonProperties;

	/// <summary>
	/// The year the development started.
	/// </summary>
		public int m_iDevelopmentStart = 2003;
		
		
		/// <summary>
		/// <p>Constructor.</p>
		/// </summary>
		/// <param name="objCommonProperties">Common properties of the service</param>
		public CommonServiceHelper(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objCommonProperties)
		{
			this.m_objCommonProperties = objCommonProperties;
		}
		
		
		/// <summary>
		/// <p>Decide the format of the message returned when the CheckHealth method is called.</p>
		/// </summary>
		/// <returns>Message string</returns>
		public virtual string GetCheckHealthText()
		{
			return m_strCheckHealthText;
		}
		
		
		/// <summary>
		/// Initialize an object that manages UPOS common property.
		/// </summary>
		/// <returns>Initialized object or null</returns>
		/// <param name="objBaseProperties">A property for a UPOS device</param>
		public virtual UPOSEntry CreateUPOSEntry(BaseConfigProperties objBaseProperties)
		{
			UPOSEntry upos = new UPOSEntry();
			try
			{
				upos.CreateEntry(objBaseProperties);
			}
			catch(Exception)
			{
				// A failed entry creation is reported only by returning null, and the category and
				// version keep their previous values.
				upos = null;
			}
			
			if (upos != null)
			{
				try
				{
					// The category name is used as the key for all statistics and firmware log
					// calls, and it stays empty when the entry cannot be read.
					m_strCategoryName = upos.GetStringValue("deviceCategory");
					m_strUPOSVersion = upos.GetStringValue("jposVersion");
				}
				catch (Exception)
				{
				}
			}
			
			return upos;
		}
		
		
		/// <summary>
		/// <p>By setting this value, the necessity of generation of a possible CheckHealth method call and dialog is decided.</p>
		/// </summary>
		/// <param name="iLevel">The health diagnosis method implemented is a logical sum of the following.
		/// <di>
		/// <item> 1 : Internal</item>
		/// <item> 2 : External</item>
		/// <item> 4 : Interactive</item>
		/// </di>
		/// </param>
		/// <overloads>
		/// <seealso  cref="CheckHealth"/>
		/// </overloads>
		public virtual void SetSupportCheckHealth(int iLevel)
		{
			m_iSupportCheckHealth = iLevel;
		}
		
		
		/// <summary>
		/// <p>Decides whether In Use the CheckHealth method.</p>
		/// </summary>
		/// <returns>true: CheckHealth Yes/No false: CheckHealth Yes</returns>
		/// <overloads>
		/// <seealso  cref="CheckHealth"/>
		/// </overloads>
		public virtual bool IsHealthMode()
		{
			if (m_objHealth == null)
				return false;
			
			
			return true;
		}
		
		
		/// <summary>
		/// <p>A dialog for the CheckHealth method.</p>
		/// </summary>
		/// <returns>Dialog for the CheckHealth method</returns>
		/// <overloads>
		/// <seealso  cref="CheckHealth"/>
		/// </overloads>
		public virtual BaseCheckHealth GetHealthDialog()
		{
			return m_objHealth;
		}
		
		
		/// <summary>
		/// <p>Dialog for the CheckHealth method</p>
		/// </summary>
		/// <param name="objDlg">Dialog for the CheckHealth method</param>
		/// <overloads>
		/// <seealso  cref="CheckHealth"/>
		/// </overloads>
		public virtual void SetHealthDialog(BaseCheckHealth objDlg)
		{
			m_objHealth = objDlg;
		}
		
		
		/// <summary>
		/// <p>Performs Health On Device.</p>
		/// </summary>
		/// <param name="level">A value that represents the Health On Device method forwarded To the UPOS device. 1 Internal Health diagnosis, 2 External health diagnosis, 3 The interactive health diagnosis.</param>
		/// <param name="cb">This class is a class for the processing when it is called. If the level parameter is interactive and callcheckhealth processing is the processing from the interactive dialog, call the EndDialog method with the onDialogClosed method. conversely, the callcheckhealth process is called with the CheckHealth method in the case of the internal or external process.</param>
		/// <param name="cbInternal">This process is the health diagnosis process on the internal side of the device, and when it is called, this process is executed. This process is an internal clsAction class. Device-specific processing must be written here.</param>
		/// <param name="cbExternal">This process is the health diagnosis process on the external side of the device, and when it is called, this process is executed. This process is an external clsAction class. Device-specific processing must be written here.</param>
		/// <overloads>
		/// <seealso  cref="IsHealthMode"/>
		/// <seealso  cref="GetHealthDialog"/>
		/// <seealso  cref="SetHealthDialog"/>
		/// <seealso  cref="ConfigCheckHealthDialog"/>
		/// <seealso  cref="SetSupportCheckHealth"/>
		/// </overloads>
		public virtual void CheckHealth(int level, CheckHealthCallback cb, CheckHealthCallback cbInternal, CheckHealthCallback cbExternal)
		{
			CheckHealth(level, cb, cbInternal, cbExternal, null);
		}


		/// <summary>
		/// Executes a device diagnosis.
		/// </summary>
		/// <param name="level">Diagnosis or diagnosis Health On Device To Send To The Upos DeviceDiagnosis level.
		/// <p>1 Internal health diagnosis</p>
		/// <p>2 External health diagnosis</p>
		/// <p>3 Interactive health diagnosis</p></param>
		/// <param name="cb">This Class Is A Class That performs processing When The Health On Device Method Will Be Called.</param>
		/// <param name="cbInternal">When the health diagnosis Internal Processing Is called, This Class executes. Write Device Specific Processing Here.</param>
		/// <param name="cbExternal">Health diagnosis on the external side of the device When This Class Executes When Called.Write Device Specific Processing Here.</param>
		/// <param name="cbInteractive">The processing in the dialog box of the health diagnosis this class.Write Device Specific Processing Here.</param>
		/// <overloads>
		/// <seealso  cref="IsHealthMode"/>
		/// <seealso  cref="GetHealthDialog"/>
		/// <seealso  cref="SetHealthDialog"/>
		/// <seealso  cref="ConfigCheckHealthDialog"/>
		/// <seealso  cref="SetSupportCheckHealth"/>
		/// </overloads>
		public virtual void CheckHealth(int level, CheckHealthCallback cb, 
			CheckHealthCallback cbInternal, CheckHealthCallback cbExternal, CheckHealthCallbackInteractive cbInteractive)
		{
			// The level is 1, 2 or 3, while the support mask uses bits 1, 2 and 4, so level 3 is
			// tested against SERVICE_CH_INTERACTIVE and not against the value 3.
			switch (level)
			{
				case 1 : 
					// Both the support bit and a callback are required; either one missing is
					// reported as not supported, not as a parameter error.
					if (((m_iSupportCheckHealth & ServiceConst.SERVICE_CH_INTERNAL) == 0) ||
						(cbInternal == null))
						throw new PosControlException(UPOSErrorStringConst.ERROR_STR_NOTSUPPORTED, ErrorCode.Illegal, 1003);

					try
					{
						cbInternal.DoCheckHealthInternal();
						m_strCheckHealthText = "Internal HCheck:Successful";
					}
					catch (PosControlException exp)
					{
						// The health text is recorded before the exception is rethrown, so the
						// failure text stays readable after the call fails.
						m_strCheckHealthText = "Internal HCheck: Error - " + exp.Message;
						throw exp;
					}

					break;

				case 2 : 
					if (((m_iSupportCheckHealth & ServiceConst.SERVICE_CH_EXTERNAL) == 0) || 
						(cbExternal == null))
						throw new PosControlException(UPOSErrorStringConst.ERROR_STR_NOTSUPPORTED, ErrorCode.Illegal, 1003);
					
					try
					{
						cbExternal.DoCheckHealthExternal();
						m_strCheckHealthText = "External HCheck:Successful";
					}
					catch (PosControlException exp)
					{
						m_strCheckHealthText = "External HCheck: Error - " + exp.Message;
						throw exp;
					}
					
					break;

				case 3 : 
					if ((m_iSupportCheckHealth & ServiceConst.SERVICE_CH_INTERACTIVE) == 0)
						throw new PosControlException(UPOSErrorStringConst.ERROR_STR_NOTSUPPORTED, ErrorCode.Illegal, 1003);

					// The extended interactive step runs before the dialog is created; an
					// exception it throws ends the call with no dialog shown and the health text
					// left unchanged.
					if (cbInteractive != null)
						cbInteractive.CheckExtendInteractive();

					CreateCheckHealthDialog(cb);
					
					if (m_objHealth == null)
						throw new PosControlException(UPOSErrorStringConst.ERROR_STR_NOTSUPPORTED, ErrorCode.Illegal, 1003);
					
					m_objHealth.SetTitle(m_strHealthTitle);
					m_objHealth.SetMessage(m_strHealthMessage);
					
					m_objHealth.SetActionButtonVisible(m_bHealthButton);
					m_objHealth.SetActionButtonText(m_strHealthButtonLabel);
					
					m_objHealth.ShowHealthDialog();
					
					// The dialog reports its failure through GetException rather than by throwing,
					// so the result must be checked after ShowHealthDialog returns.
					PosControlException exception = (PosControlException)m_objHealth.GetException();
					if (exception != null)
					{
						// The dialog is destroyed and cleared on both the error path and the
						// success path, so each interactive check builds a fresh dialog and
						// callback in CreateCheckHealthDialog.
						DestroyCheckHealthDialog(m_objHealth);
						m_objHealth = null;

						m_strCheckHealthText = "Interactive HCheck: Error - " + exception.Message;
						throw exception;
					}
					else
					{
						// The result string is read before the dialog is destroyed, because
						// m_objHealth is null after that.
						m_strCheckHealthText = "Interactive HCheck: " + m_objHealth.GetResultString();
					}
					DestroyCheckHealthDialog(m_objHealth);
					m_objHealth = null;
					break;

				default : 
					// Any other level, including 0 and 4, is a parameter error rather than a
					// not-supported error.
					throw new PosControlException(UPOSErrorStringConst.ERROR_STR_PARAM, ErrorCode.Illegal, 1004);
			}
		}
		
		
		/// <summary>
		/// <p>Create A CheckHealth Dialog.</p>
		/// </summary>
		/// <param name="cb">This Class Is A Class That performs processing When The Health On Device Method Will Be Called.When the dialog box is cancelled or OK button or executive button is pressed, processing implemented by the class of the client side is called.</param>
		protected virtual void CreateCheckHealthDialog(CheckHealthCallback cb)
		{
			// An injected dialog set through SetHealthDialog is reused; a default dialog is built
			// only when none is present.
			if (m_objHealth == null)
			{
				m_objHealthOwner = new Form();
				m_objHealth = new CommonCheckHealthDialog(m_objHealthOwner);
			}
			m_objHealth.AddActionCallback(cb);
		}
		
		
		/// <summary>
		/// <p>Close the CheckHealth dialog.</p>
		/// </summary>
		/// <param name="dlgHealth">CheckHealth dialog</param>
		protected virtual void DestroyCheckHealthDialog(BaseCheckHealth dlgHealth)
		{
			dlgHealth.RemoveActionCallback();
			dlgHealth.DestroyDialog();
		}
		
		
		/// <summary>
		/// <p>Configure the CheckHealth dialog.</p>
		/// </summary>
		/// <param name="strTitle">Title of the dialog</param>
		/// <param name="strMessage">Message of the dialog</param>
		/// <param name="bCommandButton">Whether to display the button of the dialog</param>
		/// <param name="strCommandButtonLabel">Caption of the button</param>
		/// <overloads>
		/// <seealso  cref="CheckHealth"/>
		/// </overloads>
		public virtual void ConfigCheckHealthDialog(string strTitle, string strMessage, bool bCommandButton, string strCommandButtonLabel)
		{
			m_strHealthTitle = strTitle;
			m_strHealthMessage = strMessage;
			m_bHealthButton = bCommandButton;
			m_strHealthButtonLabel = strCommandButtonLabel;
		}
		
		
		/// <summary>
		/// <p>Set the ability of Statistics.</p>
		/// </summary>
		/// <param name="bCapSupportStatistics">Whether statistics is supported</param>
		/// <param name="bCapUpdateStatistics">Whether statistics can be updated</param>
		public virtual void SetCapability(bool bCapSupportStatistics, bool bCapUpdateStatistics)
		{
			this.m_bCapSupportStatistics = bCapSupportStatistics;
			this.m_bCapUpdateStatistics = bCapUpdateStatistics;
		}
		
		
		/// <summary>
		/// <p>Clear campaign statistics.</p>
		/// </summary>
		/// <param name="strStatisticsBuffer">Input XML format character string</param>
		/// <overloads>
		/// <seealso  cref="RetrieveStatistics(string)"/>
		/// </overloads>
		public virtual void ResetStatistics(string strStatisticsBuffer)
		{
			if (!m_bCapSupportStatistics)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_INCAPABLE, ErrorCode.Illegal, 1003);
			if (!m_bCapUpdateStatistics)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_INCAPABLE, ErrorCode.Illegal, 1003);
			if (strStatisticsBuffer == null)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_PARAM, ErrorCode.Illegal, 1004);
			
			// The capability and null-buffer checks run first, so a caller without statistics
			// support still gets the proper error even when no statistics instance exists; with no
			// instance the call then does nothing.
			if (m_objStatistics == null)
				return ;
			
			m_objStatistics.ResetStatistics(m_strCategoryName, strStatisticsBuffer);
		}
		
		
		/// <summary>
		/// <p>Get campaign statistics.</p>
		/// </summary>
		/// <param name="strStatisticsBuffer">Input XML format character string</param>
		/// <returns>Acquired campaign statistic (XML format character string)</returns>
		/// <overloads>
		/// <seealso  cref="ResetStatistics(string)"/>
		/// </overloads>
		public virtual string RetrieveStatistics(string strStatisticsBuffer)
		{
			if (!m_bCapSupportStatistics)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_INCAPABLE, ErrorCode.Illegal, 1003);
			if (strStatisticsBuffer == null)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_PARAM, ErrorCode.Illegal, 1004);
			
			// When there is no statistics instance, an empty string is returned instead of an
			// error.
			if (m_objStatistics == null)
				return "";
			
			return m_objStatistics.RetrieveStatistics(m_strCategoryName, strStatisticsBuffer);
		}
		
		
		/// <summary>
		/// <p>Update the campaign statistics.</p>
		/// </summary>
		/// <param name="strStatisticsBuffer">Input XML format character string</param>
		/// <overloads>
		/// <seealso  cref="ResetStatistics(string)"/>
		/// </overloads>
		public virtual void UpdateStatistics(string strStatisticsBuffer)
		{
			if (!m_bCapSupportStatistics)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_INCAPABLE, ErrorCode.Illegal, 1003);
			if (!m_bCapUpdateStatistics)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_INCAPABLE, ErrorCode.Illegal, 1003);
			if (strStatisticsBuffer == null)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_PARAM, ErrorCode.Illegal, 1004);
			
			if (m_objStatistics == null)
				return ;
			
			m_objStatistics.UpdateStatistics(m_strCategoryName, strStatisticsBuffer);
		}
		
		/// <summary>
		/// Create an instance of Statistics.
		/// </summary>
		/// <param name="objPortControl">An object that controls the port</param>
		public void CreateStatisticsInstance(BasePortControl objPortControl)
		{
			// CreateDataStruct must be called first; without a data struct no statistics instance
			// is created, and every later statistics call then does nothing.
			if (m_objStatisticsStruct == null)
			{
				return;
			}

			// Set Folder and File name for Statistics
			m_strSaveFileName = StatisticsFactory.GetSaveFileName(m_strCategoryName, m_objStatisticsStruct);

			// Create instance
			m_objStatistics = StatisticsFactory.CreateInstance(m_strSaveFileName, m_strCategoryName, m_objStatisticsStruct, objPortControl);
		}

		/// <summary>
		/// Create an instance of StatisticDataStruct.
		/// </summary>
		/// <param name="strClassName">The name of the class (interface)</param>
		/// <param name="strAssemName">Assembly name of a class</param>
		/// <param name="strSerialNumber">Serial number</param>
		/// <param name="strFirmwareVersion">Firmware version</param>
		/// <param name="iPortType">Port type</param>
		/// <param name="strPhysicalDeviceName">Physical device name</param>
		public void CreateDataStruct(string strClassName, string strAssemName, string strSerialNumber,
			string strFirmwareVersion, int iPortType, string strPhysicalDeviceName)
		{
			if (m_objStatisticsStruct != null)
			{
				m_objStatisticsStruct = null;
			}

			m_objStatisticsStruct = new StatisticsDataStruct();

			m_objStatisticsStruct.SetClassName(strClassName);
			m_objStatisticsStruct.SetAssemName(strAssemName);
			m_objStatisticsStruct.SetPhysicalName(strPhysicalDeviceName);
			// The version comes from CreateUPOSEntry, so that must run first or an empty string is
			// stored.
			m_objStatisticsStruct.SetUPOSVersion(m_strUPOSVersion);
			m_objStatisticsStruct.SetSerialNumber(strSerialNumber);
			m_objStatisticsStruct.SetFirmwareVersion(strFirmwareVersion);
			m_objStatisticsStruct.SetPortType(iPortType);
		}

		/// <summary>
		/// Delete an instance of Statistics.
		/// </summary>
		public void DeleteStatisticsInstance()
		{
			// Delete Instance
			StatisticsFactory.DeleteInstance(m_strSaveFileName);

			// Delete Struct
			m_objStatisticsStruct = null;
		}

		/// <summary>
		/// Save the statistics.
		/// </summary>
		/// <param name="bRelease">Whether to update the save time of the statistics</param>
		public void SaveStatisticsData(bool bRelease)
		{
			if (m_objStatistics == null)
			{
				return;
			}

			m_objStatistics.SaveStatisticsData(m_strCategoryName, bRelease);
		}

		/// <summary>
		/// Count the numerical data.
		/// </summary>
		/// <param name="iStatisticsID">jp.co.mivolix.upos.core.stat ID category name</param>
		/// <param name="iValue">Value</param>
		public void CountData(int iStatisticsID, int iValue)
		{
			if (m_objStatistics == null)
			{
				return;
			}

			m_objStatistics.CountData(m_strCategoryName, iStatisticsID, iValue);
		}

		/// <summary>
		/// Acquire statistics.
		/// </summary>
		/// <param name="strSysName">System item name (code value)</param>
		/// <returns>Value from variable corresponding to the system item</returns>
		public string GetStatisticsData(string strSysName)
		{
			if (m_objStatistics == null)
			{
				return "";
			}

			return m_objStatistics.GetStatisticsData(m_strCategoryName, strSysName);
		}

		/// <summary>
		/// Output the campaign statistics.
		/// </summary>
		/// <param name="objPrintStruct">Output the campaign statistics Structure</param>
		public void SetPrintData(StatisticsPrintStruct objPrintStruct)
		{
			if (m_objStatistics == null || objPrintStruct == null)
			{
				return;
			}

			// This core's counts, handed on in the statistics core's print structure.
			v1_14_0001T1.stat.StatisticsPrintStruct objCounts = new v1_14_0001T1.stat.StatisticsPrintStruct(objPrintStruct.GetStationIndex());
			objCounts.SetCharPrintedCount(objPrintStruct.GetCharPrintedCount());
			objCounts.SetLinePrintedCount(objPrintStruct.GetLinePrintedCount());
			objCounts.SetLineFeedCount(objPrintStruct.GetLineFeedCount());
			objCounts.SetRecPaperCutCount(objPrintStruct.GetRecPaperCutCount());
			objCounts.SetStampFireCount(objPrintStruct.GetStampFireCount());
			objCounts.SetBarCodePrintedCount(objPrintStruct.GetBarCodePrintedCount());
			m_objStatistics.SetPrintData(objCounts);
		}

		/// <summary>
		/// Initialize the campaign statistics.
		/// </summary>
		/// <param name="iStatisticsID">jp.co.mivolix.upos.core.stat ID category name</param>
		/// <param name="strValue">Character string</param>
		public void SetStringData(int iStatisticsID, string strValue)
		{
			if (m_objStatistics == null)
			{
				return;
			}

			m_objStatistics.SetData(m_strCategoryName, iStatisticsID, strValue);
		}

		/// <summary>
		/// Change the substance value of the campaign statistics.
		/// </summary>
		/// <param name="iStatisticsID">jp.co.mivolix.upos.core.stat ID category name</param>
		/// <param name="strItemName">Item name</param>
		/// <param name="strValue">Value</param>
		public void UpdateStatisticsProperty(int iStatisticsID, string strItemName, string strValue)
		{
			if (m_objStatistics == null)
			{
				return;
			}

			m_objStatistics.UpdateItemProperty(m_strCategoryName, iStatisticsID, strItemName, strValue);
		}

		/// <summary>
		/// Notify the start or end of the initializing.
		/// </summary>
		/// <param name="bStart">Whether the start or end of the initializing</param>
		/// <param name="iResetCounter">number</param>
		public void NotifyInitialization(bool bStart, int iResetCounter)
		{
			if (m_objStatistics == null)
			{
				return;
			}

			m_objStatistics.NotifyInitialization(bStart, iResetCounter);
		}

		/// <summary>
		/// Check the character string of the argument of RetrieveStatistics/ResetStatistics method.
		/// </summary>
		/// <param name="strStatisticsString">Character string of the statistics category name</param>
		/// <returns>Whether it is a character string that can be used in the statistics category name</returns>
		public bool CheckStatisticsString(string strStatisticsString)
		{
			if (strStatisticsString == null)
			{
				return false;
			}

			// A comma at index 0 is not rejected, because the test is greater than zero rather
			// than not equal to -1; "a,b" fails while ",a" passes.
			if (strStatisticsString.IndexOf(",") > 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check the character string of the argument of RetrieveStatistics/ResetStatistics method.
		/// </summary>
		/// <param name="astrStatisticsString">Character string array of the statistics category name</param>
		/// <returns>Whether it is a character string that can be used in the statistics category name</returns>
		public bool CheckStatisticsString(String[] astrStatisticsString)
		{
			if (astrStatisticsString == null)
			{
				return false;
			}

			bool bRet = true;
			// An empty array passes the check. A null element returns false, and a null entry in
			// the Statistic array throws on .Name.
			for (int i = 0; i < astrStatisticsString.Length; i++)
			{
				bRet = CheckStatisticsString(astrStatisticsString[i]);
				if (!bRet)
				{
					break;
				}
			}
			return bRet;
		}

		/// <summary>
		/// Check the character string of the argument of RetrieveStatistics/ResetStatistics method.
		/// </summary>
		/// <param name="aobjStatistics">Character string array of the statistics category name</param>
		/// <returns>Whether it is a character string that can be used in the statistics category name</returns>
		public bool CheckStatisticsString(Statistic[] aobjStatistics)
		{
			if (aobjStatistics == null)
			{
				return false;
			}

			bool bRet = true;
			for (int i = 0; i < aobjStatistics.Length; i++)
			{
				bRet = CheckStatisticsString(aobjStatistics[i].Name);
				if (!bRet)
				{
					break;
				}
			}
			return bRet;
		}

		/// <summary>
		/// Acquire the serial number of the device.
		/// </summary>
		/// <returns>Serial number of the device</returns>
		public string GetDeviceSerialNumber()
		{
			if (m_objStatisticsStruct == null)
			{
				return null;
			}

			return m_objStatisticsStruct.GetSerialNumber();
		}
		
		/// <summary>
		/// Count the number of key position switching operations.
		/// </summary>
		/// <param name="iKeyPosition">Value of the key position</param>
		public virtual void CountLockPositionChange(int iKeyPosition)
		{
			if (m_objStatistics == null)
			{
				return;
			}

			m_objStatistics.CountLockPositionChange(m_strCategoryName, iKeyPosition);
		}

		/// <summary>
		/// Decide whether to automatically acquire the information regarding the device.
		/// </summary>
		/// <param name="bGetDeviceDataFlag">Whether to automatically acquire the information regarding the device</param>
		public void SetGetDeviceDataFlag(bool bGetDeviceDataFlag)
		{
			if (m_objStatistics == null)
			{
				return;
			}

			m_objStatistics.SetGetDeviceDataFlag(bGetDeviceDataFlag);
		}
		
		
		/// <summary>
		/// <p>Because it is a firmware update possible device, the firmware is updated.</p>
		/// </summary>
		/// <param name="firmwareFileName">A firmware file name with a full path</param>
		/// <exception cref="PosControlException">
		/// <para>When the following exception is thrown</para>
		/// <para>ErrorCodeConst.CONTROLBASE_ILLEGAL The information of a specified file isn't it or a firmware update can operate.</para>
		/// <para>ErrorCodeConst.CONTROLBASE_INCAPABLE Firmware updating isn't supported.</para>
		/// <para>ErrorCodeConst.CONTROLBASE_FAILURE Temporarily, since an unclassified error occurs, it cannot process.</para>
		/// </exception>
		/// <overloads>
		/// <seealso  cref="CompareFirmwareVersion(string)"/>
		/// </overloads>
		public virtual void UpdateFirmware(string firmwareFileName)
		{
			// Update and compare both lock this same object, so they never run at the same time on
			// one helper.
			lock (this)
			{
				// Check a parameter.
				if (firmwareFileName == null || firmwareFileName.Equals(""))
				{
					throw new PosControlException(UPOSErrorStringConst.ERROR_STR_PARAM, ErrorCode.Illegal, 1004);
				}
				// Execute a capability check.
				if (m_objCommonProperties == null || !m_objCommonProperties.CapUpdateFirmware)
				{
					throw new PosControlException(UPOSErrorStringConst.ERROR_STR_INCAPABLE, ErrorCode.Illegal, 1003);
				}
				// When the firmware instance is missing, the call fails with the Success code and
				// -1 even though the capability flag is set.
				if (m_objFirmware == null)
				{
					throw new PosControlException("updateFirmware", ErrorCode.Success, -1);
				}
				// Update a firmware.
				try
				{
					m_objFirmware.UpdateFirmware(firmwareFileName);
				}
				catch (PosControlException e)
				{
					throw e;
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException("updateFirmware", ErrorCode.Success, -1, e);
				}
			}
		}
		
		
		/// <summary>
		/// <p>The version of firmware is ranked.</p>
		/// </summary>
		/// <param name="firmwareFileName">A firmware file name with a full path</param>
		/// <returns>Comparison result (Older/Same/Newer/Different/Unknown)</returns>
		/// <exception cref="PosControlException">
		/// <para>When the following exception is thrown</para>
		/// <para>ErrorCodeConst.CONTROLBASE_ILLEGAL The information of a specified file isn't it or a firmware update can operate.</para>
		/// <para>ErrorCodeConst.CONTROLBASE_INCAPABLE Firmware rankings aren't supported.</para>
		/// <para>ErrorCodeConst.CONTROLBASE_FAILURE Temporarily, since an unclassified error occurs, it cannot process.</para>
		/// </exception>
		/// <overloads>
		/// <seealso  cref="UpdateFirmware(string)"/>
		/// </overloads>
		public virtual CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			lock (this)
			{
				// Check a parameter.
				if (firmwareFileName == null || firmwareFileName.Equals(""))
				{
					throw new PosControlException(UPOSErrorStringConst.ERROR_STR_PARAM_1, ErrorCode.Illegal, 1004);
				}
				// Execute a capability check.
				if (m_objCommonProperties == null || !m_objCommonProperties.CapCompareFirmwareVersion)
				{
					throw new PosControlException(UPOSErrorStringConst.ERROR_STR_INCAPABLE, ErrorCode.Illegal, 1003);
				}
				if (m_objFirmware == null)
				{
					throw new PosControlException("compareFirmwareVersion", ErrorCode.Success, -1);
				}
				try
				{
					// The firmware codes 1 to 4 map to Older, Same, Newer and Different; any other
					// code is reported as Unknown rather than raised as an error.
					switch (m_objFirmware.CompareFirmware(firmwareFileName))
					{
						case 1:
							return CompareFirmwareResult.Older;
						
						case 2:
							return CompareFirmwareResult.Same;
						
						case 3:
							return CompareFirmwareResult.Newer;
						
						case 4:
							return CompareFirmwareResult.Different;

						default:
							return CompareFirmwareResult.Unknown;
					}
				}
				catch (PosControlException e)
				{
					throw e;
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException("compareFirmwareVersion", ErrorCode.Success, -1, e);
				}
			}
		}
		
		
		/// <summary>
		/// <p>Generate an instance and initialize it.</p>
		/// </summary>
		/// <param name="strClassName">The name of the class (interface) to be executed</param>
		/// <param name="strAssemName">Assembly name of a class</param>
		/// <exception cref="PosControlException">
		/// <para>When the following exception is thrown</para>
		/// <para>ErrorCodeConst.CONTROLBASE_FAILURE For an unclassified failure</para>
		/// <para>ErrorCodeConst.CONTROLBASE_EXTENDED Access to an unauthorized class</para>
		/// <para>ErrorCodeConst.CONTROLBASE_ILLEGAL Invalid entry</para>
		/// </exception>
		protected internal virtual void InitializeFirmwareInstance(string strClassName, string strAssemName)
		{
			bool initFirmwareResult = true;

			// CreateFirmwareInitStruct has to run before this method, otherwise it fails with
			// NoService.
			if (m_objFirmwareInitStruct == null)
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_NOCREATES_INSTANCE, ErrorCode.NoService);
			
			try
			{
				CreateFirmwareInstance(strClassName, strAssemName);
				initFirmwareResult = m_objFirmware.InitializeFirmware(m_objFirmwareInitStruct);
			}
			catch (PosControlException e)
			{
				// The instance is released on failure so that m_objFirmware never refers to a
				// half-initialised object.
				FinalizeFirmwareInstance();
				throw e;
			}
			catch (IllegalParameterException e)
			{
				FinalizeFirmwareInstance();
				throw new PosControlException("InitializeFirmwareInstance", ErrorCode.Success, -1, e);
			}
			
			// A false result means the firmware update function cannot be used with this
			// connection form, so both capability flags are turned off and the instance is
			// released; later UpdateFirmware and CompareFirmwareVersion calls then report
			// incapable.
			if (!initFirmwareResult)
			{
				// If the capa flag for firmware update is true, set it to false after destroying the corresponding instance
				// because the firmware update function cannot be used with the connection form.
				if (m_objCommonProperties != null)
				{
					m_objCommonProperties.CapCompareFirmwareVersion = false;
					m_objCommonProperties.CapUpdateFirmware = false;
				}
				FinalizeFirmwareInstance();
			}
		}
		
		
		/// <summary>
		/// <p>Destroy an instance.</p>
		/// </summary>
		protected internal virtual void FinalizeFirmwareInstance()
		{
			if (m_objFirmware != null)
			{
				m_objFirmware.FinalizeFirmware();
				DeleteFirmwareInstance();
			}
		}
		
		
		/// <summary>
		/// <p>Create variables used by the Firmware class.</p>
		/// </summary>
		/// <param name="objPortInitStruct">Information that was submitted during device opening process</param>
		/// <param name="objNotifyProcess">A class inheriting BaseNotifyFirmProcess</param>
		/// <param name="objFirmEventListener">A class inheriting BaseFirmEventListener</param>
		/// <param name="bNotifyAllProgressEvent">Whether to send all firmware update progress notifications.</param>
		/// <param name="iFirmProgressRange">Firmware update progress range</param>
		protected internal virtual void CreateFirmwareInitStruct(PortInitStruct objPortInitStruct, BaseNotifyFirmProcess objNotifyProcess,
			BaseFirmEventListener objFirmEventListener, bool bNotifyAllProgressEvent, int iFirmProgressRange)
		{
			m_objFirmwareInitStruct = new FirmwareInitStruct();
			m_objFirmwareInitStruct.SetFirmProgressRange(iFirmProgressRange);
			m_objFirmwareInitStruct.SetNotifyAllProgressEvent(bNotifyAllProgressEvent);
			m_objFirmwareInitStruct.SetNotifyProcess(objNotifyProcess);
			m_objFirmwareInitStruct.SetFirmEventListener(objFirmEventListener);
			// The log struct is captured when this is called, so CreateFirmwareLogStruct has to
			// come before this method for logging to be configured.
			m_objFirmwareInitStruct.SetLogStruct(m_objFirmwareLogStruct);
			m_objFirmwareInitStruct.SetPortInitStruct(objPortInitStruct);
		}
		
		/// <summary>
		/// <p>Log output of an instance was initialized.</p>
		/// </summary>
		/// <param name="strLogFileName">Name of log file</param>
		/// <param name="iLogFileSize">Size of log file</param>
		protected internal virtual void CreateFirmwareLogStruct(string strLogFileName, int iLogFileSize)
		{
			m_objFirmwareLogStruct = new FirmwareLogStruct();
			m_objFirmwareLogStruct.SetDeviceCategory(m_strCategoryName);
			m_objFirmwareLogStruct.SetLogFileName(strLogFileName);
			m_objFirmwareLogStruct.SetLogFileSize(iLogFileSize);
			
			if (m_objCommonProperties != null)
			{
				m_objFirmwareLogStruct.SetDeviceName(m_objCommonProperties.DeviceName);
				m_objFirmwareLogStruct.SetServiceVersion(m_objCommonProperties.ServiceObjectVersion);
			}
		}
		
		/// <summary>
		/// <p>Generate an instance of the Firmware class.</p>
		/// </summary>
		/// <param name="strClassName">The name of the class (interface) to be executed</param>
		/// <param name="strAssemName">Assembly name of a class</param>
		/// <exception cref="PosControlException">
		///	<para>When the following exception is thrown</para>
		/// <para>ErrorCodeConst.CONTROLBASE_FAILURE Occurs in an unclassified failure</para>
		/// <para>ErrorCodeConst.CONTROLBASE_EXTENDED Access to an unauthorized class</para>
		/// <para>ErrorCodeConst.CONTROLBASE_ILLEGAL Invalid entry</para>
		/// </exception>
		protected internal virtual void CreateFirmwareInstance(string strClassName, string strAssemName)
		{
			try
			{
				// Type.GetType resolves only the name as given, and strAssemName is not used; a
				// name that cannot be resolved gives null, which CreateInstance rejects, and that
				// surfaces as the instance-creation error.
				m_objFirmware = (BaseFirmware) Activator.CreateInstance(Type.GetType(strClassName));
			}
			catch (Exception e)
			{
				throw new PosControlException(UPOSErrorStringConst.ERROR_STR_NOCREATES_INSTANCE, ErrorCode.Success, 1004, e);
			}
		}
		
		
		/// <summary>
		/// <p>Destroy an instance of the Firmware class.</p>
		/// </summary>
		protected internal virtual void DeleteFirmwareInstance()
		{
			// The log and init structs are released together with the instance, so the next
			// initialisation has to rebuild them, log struct first.
			m_objFirmware = null;
			m_objFirmwareLogStruct = null;
			m_objFirmwareInitStruct = null;
		}
		
		
		/// <summary>
		/// <p>Stop the Firmware class.</p>
		/// </summary>
		protected internal virtual void SuspendRecoverFromFirmwareProcess()
		{
			if (m_objFirmware == null)
				return ;
			
			// This loop has no limit; it polls every 10 ms until the firmware reports that it is
			// suspended.
			while (true)
			{
				m_objFirmware.SuspendRecoverFromFirmwareProcess();

				if (m_objFirmware.IsSuspendRecoverFromFirmwareProcess())
				{
					break;
				}

				//---- Stop for a short time to go away from Wait
				lock (m_objWaitFirmwareProcessStop)
				{
					try
					{
						// The wait uses the dedicated lock object, so a Pulse on
						// m_objWaitFirmwareProcessStop can end the 10 ms pause early.
						System.Threading.Monitor.Wait(m_objWaitFirmwareProcessStop, System.TimeSpan.FromMilliseconds(10));
					}
					catch (ThreadInterruptedException)
					{
						//Ignore, Continue on Rumtime.
					}
				}
			}
		}
		
		/// <summary>
		/// Create device explanation.
		/// </summary>
		/// <param name="strDeviceDesc">device specifications (BaseConfigProperties:: getDescription)</param>
		/// <param name="strUpdated">Final Update Date (this::m_iDevelopedEnd Field)</param>
		/// <returns>Device Description</returns>
		public virtual string CreateDeviceDescription(string strDeviceDesc,
			string strUpdated)
		{
			// The marker text is case-sensitive, and only the first occurrence counts; everything
			// up to and including it is dropped and the remainder is trimmed.
			string MIVOLIX_STRING = "MIVOLIX";
			string strDevDesc = strDeviceDesc;

			// Cut from the entry for "MIVOLIX"
			int index = strDeviceDesc.IndexOf(MIVOLIX_STRING);
			if (index != -1)
			{
				// Example: "MIVOLIX POSPrinter TM" becomes "POSPrinter TM" here and "Printer TM"
				// after the replacement below.
				strDevDesc = strDeviceDesc.Substring(index + MIVOLIX_STRING.Length);
				strDevDesc = strDevDesc.Trim();
			}

			// if there is an entry for "POSPrinter" then replace with "Printer"
			if (strDevDesc.IndexOf("POSPrinter") != -1)
			{
				strDevDesc = strDevDesc.Replace("POSPrinter", "Printer");
			}

			System.Text.StringBuilder buff = new System.Text.StringBuilder();
			buff.Append(strDevDesc);

			// Append according to the formatting rule of the UPOS device description.
			buff.Append(" Service Driver, Copyright(c) Ixvomex Mivolix Corporation ");
			buff.Append(Convert.ToString(m_iDevelopmentStart));

			// A range is appended only when the year differs from the start year and is greater
			// than it; a value equal to or earlier than the start year leaves only the start year.
			// With a start of 2003, "2023" gives "2003-2023" and "2003" gives "2003".
			if (!strUpdated.Equals(Convert.ToString(m_iDevelopmentStart)))
			{
				// int.Parse throws FormatException for text that is not an integer, and a null
				// strUpdated throws before this point on Equals.
				if (int.Parse(strUpdated) > m_iDevelopmentStart)
				{
					buff.Append("-");
					buff.Append(strUpdated);
				}
			}

			return buff.ToString();
		}
		
		/// <summary>
		/// Set the switch that controls command execution exceptions that may cause errors in offline state.
		/// </summary>
		/// <param name="bOfflineCommandExecute">     Switch that controls command execution exceptions that may cause errors in offline state. </param>
		public virtual void SetOfflineCommandExecute(bool bOfflineCommandExecute)
		{
			this.m_bOfflineCommandExecute = bOfflineCommandExecute;
		}
	}
}
