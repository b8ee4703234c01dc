using System;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.init;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
	/// <summary>
	/// TM-T88III Print Service
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-T88III" , "MIVOLIX TM-T88III" , 1, 12)]
	public class T88IIIService : T88IIService
	{
		#region 構築・消滅 (Constructor/Destructor)
		/// <summary>
		/// Default Constructor
		/// </summary>
		public T88IIIService()
			: base()
		{
			base.CommonProperties.ServiceObjectDescription = "TM-T88III Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2001-2017";
			base.CommonProperties.DeviceDescription = "MIVOLIX TM-T88III Printer";
			base.CommonProperties.DeviceName = "TM-T88III";
		}
		#endregion 構築・消滅 (Constructor/Destructor)

		#region protected

		/// <summary>
		///Establish the property value of CharacterSet. 
		/// </summary>
		protected override void SetCharacterSetProperties(int iKanjiType)
		{
			PrinterCommonProperties objProperty = m_objProperties;

			switch (iKanjiType)
			{
				case 1:
					objProperty.SetCharacterSetList(
						new int[] {
							255, 437, 850, 852, 858, 860, 863, 865, 866,
							997, 999, 1252
						});

					break;

				case 2:
					objProperty.SetCharacterSetList(
						new int[] {
							255, 437, 850, 852, 858, 860, 863, 865, 866,
							932, 997, 999, 1252
						});

					break;

				case 4:
					objProperty.SetCharacterSetList(
						new int[] {
							255, 437, 850, 852, 858, 860, 863, 865, 866,
							950, 997, 999, 1252
						});

					break;

				case 8:
					objProperty.SetCharacterSetList(
						new int[] {
							255, 437, 850, 852, 858, 860, 863, 865, 866,
							936, 997, 999, 1252
						});

					break;

				case 16:
					objProperty.SetCharacterSetList(
						new int[] {
							255, 437, 850, 852, 858, 860, 863, 865, 866,
							936, 997, 999, 1252
						});

					// Type 16 has the same list as type 8 and differs only by this support flag
					// bit.
					m_iSupportFunction |= 16;
					break;

				// Types 3 and other values leave the character set list as the base class set it.
				case 3:
					break;

				default:
					break;
			}

			// -1 means no XML default code page; the current character set is then kept.
			if (m_iXmlDefaultCodePage != -1)
			{//XML設定が存在する場合

				bool bFindFlag = false;
				for (int i = 0; i < objProperty.GetCharacterSetList().Length; ++i)
				{
					if (m_iXmlDefaultCodePage == objProperty.GetCharacterSetList()[i])
					{
						bFindFlag = true;
						break;
					}
				}
				if (bFindFlag)
				{//正常の場合

					//XML Establish the character set based on the setting.
					objProperty.SetCharacterSet(m_iXmlDefaultCodePage);

				}
				else
				{//異常の場合

					//Fall back to the default character set.
					objProperty.SetCharacterSet(997);
				}

			}

		}


		/// <summary>
		///Update various properties values from a printer device
		/// </summary>
		protected override void UpdateProperties()
		{
			int iStation = 0;	//Receipt station

			//Obtain character set
			int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);

			// This must run before the settings are cloned below so the chosen character set is
			// copied into m_objDeviceSetting.
			SetCharacterSetProperties(iKanjiType);

			//font information
			int iDP = (int)m_objPrinterInit.GetDeviceSetting(3);
			// The low 16 bits hold the paper width times 100, so 5800 gives 58 and 8000 gives 80.
			int iPaperSize = (iDP & 0x0000FFFF) / 100;

			SetCharInfo(iPaperSize);

			//Number of lines of sideways printing
			UpdateSidewaysMaxLines(iStation);

			//Settings which depend on Printer
			long lOptionFlag = 1280L;

			m_objPrinterSetting.SetIndependentProperties( lOptionFlag );
			//Print buffer copy
			m_objPrinterSetting.SetBuffer(false);		//Print buffer copy
			m_objPrinterSetting.SetFontTypeface(0);	//fonttype
			m_objPrinterSetting.SetFontTypefaceName("");	//font type name
			m_objPrinterSetting.SetIncludeEscSequence(0x00);	//Use the escape sequence mode

			m_objPrinterSetting.SetStation(iStation);

			// Copy the printer's initial properties to the device-specific properties.
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();

			//The initialization handler is activated when processing is complete.
			m_objDeviceSetting.UpdateProperties(null);

			// Clear the Unicode setting.
			m_objPrinterSetting.ResetCharacterSettingForUnicode();
		
		}


		/// <summary>
		/// Set character properties for each printer type
		/// </summary>
		/// <param name="PaperSize">Paper width</param>
		protected virtual void SetCharInfo(int PaperSize)
		{
			int iStation = 0;	//Receipt station

			// Only exactly 58 selects the narrow layout; any other width, including 0 from an
			// unset value, uses the 80 mm values.
			if (PaperSize == 58)
			{
				// A line-chars value outside the supported pair is replaced with the narrower
				// default so it always belongs to the list set below.
				switch (m_objProperties.GetStnLineChars(iStation))
				{
					case 30: // Case of 30 characters. No processing is done for these cases.
					case 40: // Case of 40 characters. No processing is done for these cases.
						break;
					default: // Other cases. Set correctly updated default value because it is different from firmware value.
						m_objProperties.SetStnLineChars(30, iStation);
						break;
				}
				m_objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStation);

				m_objProperties.SetStnLineWidth(360, iStation);
				m_objProperties.SetStnSidewaysMaxLines(12, iStation);
				// 360 dots matches the line width set above; 831 is the page mode height used for
				// both paper widths.
				m_objProperties.SetPageModeArea(new Size(360, 831), iStation);
			}
			else	//80mm and 76mm and 69mm
			{
				switch (m_objProperties.GetStnLineChars(iStation))
				{
					case 42: // Case of 42 characters. No processing is done for these cases.
					case 56: // Case of 56 characters. No processing is done for these cases.
						break;
					default: // Other cases. Set correctly updated default value because it is different from firmware value.
						m_objProperties.SetStnLineChars(42, iStation);
						break;
				}
				m_objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStation);

				m_objProperties.SetStnLineWidth(512, iStation);
				m_objProperties.SetStnSidewaysMaxLines(17, iStation);
				m_objProperties.SetPageModeArea(new Size(512, 831), iStation);
			}

		}


		/// <summary>
		/// Unicode to binary character code conversion for each model.
		///   Note this implementation supports only the following conversion patterns.
		///   (In the following, Unicode is always represented as UTF-16.)
		///  (1) binaryConversion = '1',  characterSet = 932: Shift_JIS = [MS_Kanji] and CP932 
		///  (3) binaryConversion = '1',  characterSet = 936: GB 2312-80 = [EUC_CN] and GB18030-2000 = [GB18030] 
		/// </summary>
		/// <param name="strData">string ready for conversion</param>
		/// <param name="iBinaryConversion">Binary conversion property</param>
		/// <returns>Character string after conversion to byte array</returns>
		protected override byte[] ConvertStringToBytes(string strData, int iBinaryConversion)
		{
			// Only code page 936 takes the local path; every other character set keeps the base
			// conversion.
			if (base.CharacterSet != 936)
			{
				return base.ConvertStringToBytes(strData, iBinaryConversion);
			}

			byte[] printData = null;

			switch (iBinaryConversion)
			{
				case 1:
				case 2:
					printData = base.ConvertStringToBytes(strData, iBinaryConversion);
					break;

				// Binary conversion values other than 1 and 2 encode the text directly with the
				// printer-side character set, which may be 18030 rather than the 936 the caller
				// sees.
				default:
					System.Text.Encoding encEncoding = System.Text.Encoding.GetEncoding(
						ByteArray.GetCodePageString(
						ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet()))
						);

					try
					{
						// Convert data to a byte array.
						printData = encEncoding.GetBytes(strData);
					}
					catch (Exception)
					{
						// If an error occurs, fall back to the default encoding.
						System.Text.Encoding enc = System.Text.Encoding.Default;
						// Encoding.Default is the system ANSI code page, so the fallback bytes may
						// differ from what the printer expects for Chinese text.
						printData = enc.GetBytes(strData);
					}
					break;
			}
			return printData;
		}

		/// <summary>
		///   Initializes the common property.
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			base.InitializeCommonProperties();

			m_objProperties.SetCapCharacterSet(997);
			// Support of the uppercase and lowercase characters mapping setting.
			m_objProperties.SetCapMapCharacterSet(true);
		}


		/// <summary>
		/// Support status initialization of the print image bit image, line the horizontal line, ruled line. (use printer function)
		/// </summary>
		protected override void InitializeRecUsingCommand()
		{
			base.InitializeRecUsingCommand();

			int iStation = 0;	//Receipt station
			m_objCapStruct.SetStrikeThrough( true, iStation );				// Strikethrough printing is supported.
		}


		/// <summary>
		///The character set of this Service is one of character set, and code page setting to an OS, 
		///Make Get the equivalent of encoding method Windows .Net Encoding class has, when it sends print data.
		///T88IIIService needs some unusual handling of Chinese characters in particular. 
		///The Encoding class of Windows did not support the GB18030-2000 standard at the time of version 1.6 of the ESE. 
		///The GB18030-2000 standard is thus supported by adjusting the set character so that it matches the later provided class.
		/// </summary>
		public override int CharacterSet
		{
			get
			{
				return base.CharacterSet;
			}
			set 
			{
				base.CharacterSet = value;
				// Let the machine know that a special processing for GB18030-2000 is needed. 
				if (value == 936)
				{
					// The printer-side setting becomes 18030 only when the device reports
					// double-byte type 16, or, with no device yet, when the XML two-byte setting
					// is 4; otherwise 936 is sent unchanged.
					int iDeviceCharacterSetting = value;
					if (m_objPrinterInit != null)
					{
						int iTwoByteCharacter = (int)m_objPrinterInit.GetDeviceSetting(2);
						if (iTwoByteCharacter == 16)
						{
							iDeviceCharacterSetting = 18030;
						}
					}
					else if (m_iXmlTwoByteCharacter == 4)
					{
						iDeviceCharacterSetting = 18030;
					}
					m_objPrinterSetting.SetCharacterSet(iDeviceCharacterSetting);
				}

			}
		}

		/// <summary>
		///   Initializes the statistics.
		/// </summary>
		protected override void InitializeStatistics()
		{
			if (m_bXmlSupportStats)
			{
				m_objServiceHelper.SetCapability(m_bXmlSupportStats, m_bXmlSupportStats);

				// Create a statistics data structure.
				m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
								m_strXmlStatisticsClassAssem,
								m_objPrinterInit.GetSerialNo(), m_objPrinterInit.GetFirmVersion(),
								m_objPortInitStruct.GetPortType(), m_strPhysicalDeviceName);

				// Create a statistics data instance.
				m_objServiceHelper.CreateStatisticsInstance(m_objPort);

				//Count errors when claim retries
				m_objServiceHelper.CountData(1012, m_iClaimErrorCount);

				//Confirmed for CheckOpenClaimEnable that statistics function succeeded
				m_iCheckError = 1;
			}
			// The claim error count is cleared even when statistics are off, so counts never carry
			// over to a later initialization.
			m_iClaimErrorCount = 0;
		}


		/// <summary>
		///Checks whether Claim is possible and throws when it is not.
		/// </summary>
		protected override void CheckOpenClaimEnable()
		{
			base.CheckOpenClaimEnable();
	
			if (m_iCheckError == 2)
			{//Enter after diagnosis if Retry

				System.DateTime dt = System.DateTime.Now;

				// Ticks divided by TicksPerMillisecond converts the current time to milliseconds,
				// the same unit as m_lStartTimeForCheck, so the difference is compared against
				// m_lDelayTime in milliseconds.
				if (dt.Ticks / TimeSpan.TicksPerMillisecond - m_lStartTimeForCheck >= m_lDelayTime)
				{//After the delay time

					//The confirmation time handler is destroyed and exited
					m_iCheckError = 3;

					//Count the statistics failure
					m_objServiceHelper.CountData(-2001, 1);

					//Claim is made impossible
					throw new PosControlException("", ErrorCode.Extended, 0);
				}

			}
			else if (m_iCheckError == 3)
			{//変更前がRetry30分後の場合
				//Claim is made impossible
				throw new PosControlException("", ErrorCode.Extended, 0);
			}


			//If the change before is check error and Retry
			if (m_iCheckError == 0 || m_iCheckError == 2)
			{
				//The status changes only when Bar Code Printed Count losses.
				//In essence, this must only be effected before performing the BarCodeValid process, since every time decremented, BarCodeValid is executed in CheckHealth.
				int iValue = 0;
				try
				{
					// Get the bar code printed count.
					string strValue = m_objServiceHelper.GetStatisticsData("BarcodePrintedCount");
					// A non-numeric or null value makes int.Parse throw, and the empty catch below
					// leaves m_iCheckError unchanged, so state 0 or 2 is checked again on the next
					// call.
					iValue = int.Parse(strValue);
					if (iValue < 0)
					{	//The number of issues loss is every once The value in printing the bar code lower limit value. 
						//Since told, the statistics information was invalidated. 
						//For this reason, the same processing as the result result that Claim was executed is performed. 

						//----------------------------------------
						//Confirmation time handler is set
						m_lDelayTime = 0;		//Because there is no retry for check, the delay is 0
						// With m_lDelayTime at 0 and state 3, every later CheckOpenClaimEnable
						// call throws in the state 3 branch without waiting for a retry period.
						m_iCheckError = 3;	//Exit when it goes into a Timeout state.

						m_lStartTimeForCheck = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

						//Claim is made impossible
						throw new PosControlException("", ErrorCode.Extended, 0);
					}
					else	//The premise for being in this place already exists that it is failure or if there is untested.
					{		//Since statistics information may be gained when called from Open, an ST Check Error could occur under this circumstance due to an unintended error.
						// State 2 is left unchanged here, so a pending retry still runs out
						// through the delay check above.
						if (m_iCheckError == 0)
						{
							m_iCheckError = 1;
						}
					}

				}
				catch (System.Exception)
				{
					// Only parse and lookup failures reach this catch; the PosControlException
					// thrown above for a negative count also lands here, so it does not block the
					// claim.
					;
				}

			}

		}


		/// <summary>
		///notice of the initialization completion
		/// </summary>
		/// <param name="objEvent">Event notification object</param>
		public override void NotifyInitComplete(PrinterInitializeEvent objEvent)
		{
			// GetUposVersion returns a string here, and the device is enabled only when it equals
			// "false".
			if (jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion() == "false")
			{
				// Only for when not at the UPOS web site mode. 
				if (m_bDuringDeviceEnabled)
				{
                    try {
						//UWP need to have Claim processing not caused by error flow when reserve period. 
						// An Exception has guarded by try~cache.
					    
						EnableDevice();
	                }
					catch (PosControlException) {} 
					// The flag is cleared even when EnableDevice throws, so a failed enable is not
					// retried on the next notification.
					m_bDuringDeviceEnabled = false;
				}

				m_bInitialized = true;
			}

			//Reflect Printer Status, reconstruct the statistic information database when the product serial number is not the same
			if (m_bXmlSupportStats)
			{
				// 通The confirmation that the Confirm method is used for the reflection at the UDM is unnecessary.
				m_objServiceHelper.NotifyInitialization(false, objEvent.GetResetCount());
				m_objServiceHelper.SaveStatisticsData(false);

				// Recreate the statistics information database when serial number is changed. 
				if ((m_objPrinterInit.GetSerialNo() != null)
					&& (m_objPrinterInit.GetSerialNo().Length != 0)
					&& (m_objServiceHelper.GetDeviceSerialNumber() != null)
					&& (m_objServiceHelper.GetDeviceSerialNumber().Length != 0)
					&& (m_objServiceHelper.GetDeviceSerialNumber() != m_objPrinterInit.GetSerialNo()))
				{
					// 現The existing statistical information database is discarded and a new one is event.
					m_objServiceHelper.DeleteStatisticsInstance();
					m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,m_strXmlStatisticsClassAssem,
						m_objPrinterInit.GetSerialNo(), m_objPrinterInit.GetFirmVersion(),
						m_objPortInitStruct.GetPortType(), m_strPhysicalDeviceName);
					m_objServiceHelper.CreateStatisticsInstance(m_objPort);

					// After creating a new database for statistical information,
					// mark the statistical information check as succeeded.
					m_iCheckError = 1;
				}
			}
			// This runs on every notification, whether or not statistics are supported.
			m_objConfirmState.EndInitialize(objEvent.GetResetCount());

		}
		#endregion protected
	}
}
