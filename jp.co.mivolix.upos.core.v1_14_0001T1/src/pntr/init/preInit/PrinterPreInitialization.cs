/*
 * Answers a printer's capability queries from configuration values instead of from the device.
 * Each supported getter reads one or more keys through the BaseConfigProperties object given to
 * the constructor, writes the decoded flags or numbers into the inherited m_objDeviceInfo, and
 * then returns, in most cases through the base class's getter. A key whose read throws leaves the
 * getter's local default, usually an empty string, so that feature is simply not set. The
 * remaining overrides, including the setters, initialization, Close, listener methods and some
 * getters such as GetSerialNo, throw IllegalParameterException(-1, ""), except
 * SetInitializeObjectByUposEntry, which does nothing.
 */
using System;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.preInit
{
	public class PrinterPreInitialization:AbstractPrinterInitialization
	{
		/// <summary>
		/// Source of every configuration value read here; the constructor sets it and no method in
		/// this class reassigns it.
		/// </summary>
		protected jp.co.mivolix.uposcommon.util.BaseConfigProperties m_objService = null;
		
		/// <summary>
		/// Firmware version (Preliminary initialization) Name of setting key
		/// </summary>
		/// <summary>
		/// Firmware version
		/// </summary>
		public const System.String PREINIT_FIRM_VERSION = "preFirmVersion";
		
		/// <summary>
		/// Structure of sheet expected Ston being complied with advance standard corresponding to (Preliminary initialization)
        /// Structure of Machine fodll (Preliminary initialization)
		/// </summary>
        public const System.String PREINIT_FUNC_ORCB = "preORCBFunction";

		/// <summary>
        /// Manager structure type 'We entered' 
		/// </summary>
		public const System.String PREINIT_FUNC_ENDORSE = "preEndorseFunction";

		/// <summary>
		/// Confirmation printer function type (Preliminary initialization)
		/// </summary>
		public const System.String PREINIT_FUNC_VALIDATION = "preValidationFunction";

		/// <summary>
		/// MICR compatible function setting (preprocessing)
		/// </summary>
		public const System.String PREINIT_FUNC_MICR = "preMICRFunction";

		/// <summary>
		/// Cutter function setting (preprocessing)
		/// </summary>
		public const System.String PREINIT_FUNC_CUTTER = "preCutterFunction";
		
		/// <summary>
		/// Multi-language function setting（pre-initialization）
		/// </summary>
		public const System.String PREINIT_FONT_MULTILANG = "preMultiLanguageFont";
		
		/// <summary>
		/// Everything this object reports comes from service; if it is null, each property read
		/// throws inside its try block and the getter falls back to its default.
		/// </summary>
		public PrinterPreInitialization(BaseConfigProperties service):base()
		{
			m_objService = service;
		}
		
		/// <summary>
		/// Rejects the call, so this object can't be given a port; the other overrides below that
		/// throw the same way mark the operations it does not support.
		/// </summary>
		public override void  SetPortControl(BasePortControl port)
		{
			throw new IllegalParameterException(-1, "");
		}
		public override void  SetInitializeTimeout(long lTimeout)
		{
			throw new IllegalParameterException(-1, "");
		}
		public override void  SetInitializeThreadTime(long lTime)
		{
			throw new IllegalParameterException(-1, "");
		}
		/// <summary> Option relating to the transmission paper function identifier you acquire. 
		/// 
		/// </summary>
		public override int GetSlipFunction()
		{
			System.String strSlipFunction = "";
			System.String strEndorse = "";
			System.String strMicr = "";


			// Clears only the top bit that marks an unset value, e.g. 0x80000000 becomes 0; flags
			// added by an earlier call are not cleared, so repeated calls keep them.
			m_objDeviceInfo.RemoveSlipFunction(unchecked((int) 0x80000000));

			try
			{
				strSlipFunction = m_objService.GetPropertyValue(PREINIT_FUNC_VALIDATION);
			}
			catch
			{
			}
			try
			{
				strEndorse = m_objService.GetPropertyValue(PREINIT_FUNC_ENDORSE);
			}
			catch
			{
			}

			try
			{
				strMicr = m_objService.GetPropertyValue(PREINIT_FUNC_MICR);
			}
			catch
			{
			}

			// Each key counts only when its value is exactly "1"; with the validation and MICR
			// keys set the result is 0 | 2 | 8 = 10, and the endorse key adds
			// PTR_FUNC_REVERSEPRINT (4).
			if (strSlipFunction.Equals("1"))
			{
				m_objDeviceInfo.AddSlipFunction(PrinterInitializeConst.PTR_FUNC_VALIDATION);
			}
			if (strEndorse.Equals("1"))
			{
				m_objDeviceInfo.AddSlipFunction(PrinterInitializeConst.PTR_FUNC_REVERSEPRINT);
			}
			if (strMicr.Equals("1"))
			{
				m_objDeviceInfo.AddSlipFunction(PrinterInitializeConst.PTR_FUNC_MICR);
			}
			
			return base.GetSlipFunction();
		}
		
		/// <summary> Color setting acquisition
		/// </summary>
		public override void  SetColorSetting(int iColorSetting)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		/// <summary> Color setting acquisition
		/// </summary>
		public override int GetColorSetting()
		{
			// Starts from the primary color alone (1) on each call, so a missing or non-"1"
			// TwoColor key yields 1, and "1" yields 1 | 2 = 3.
			m_objDeviceInfo.SetColorSetting(PrinterInitializeConst.PTR_COLOR_PRIMARY);
			System.String strColorSetting = "";
			
			try
			{
				strColorSetting = m_objService.GetPropertyValue("TwoColor");
			}
			catch
			{
			}
			
			if (strColorSetting.Equals("1"))
			{
				m_objDeviceInfo.SetColorSetting(PrinterInitializeConst.PTR_COLOR_PRIMARY|PrinterInitializeConst.PTR_COLOR_CUSTOM1);
			}

			return base.GetColorSetting();
		}
		
		/// <summary> Language setting acquisition
		/// </summary>
		public override int GetLanguageType()
		{
			// Defaults to "0", which the switch sends to PTR_FONT_ANK (1), as it does a failed
			// read or any unknown code.
			System.String strLangType = "0";
			 
			try
			{
				strLangType = m_objService.GetPropertyValue("TwoByteCharacter");
			}
			catch
			{
			}
			// The codes don't follow the bit order: "2" maps to PTR_FONT_SIMPLIFIED (8) and "3" to
			// PTR_FONT_TRADITIONAL (4); SetLanguageType replaces the value, so only one flag is
			// set here.
			switch (strLangType)
			{
				case "1": 
					m_objDeviceInfo.SetLanguageType(PrinterInitializeConst.PTR_FONT_JAPANESE);
					break;

				case "2":
					m_objDeviceInfo.SetLanguageType(PrinterInitializeConst.PTR_FONT_SIMPLIFIED);
					break;

				case "3": 
					m_objDeviceInfo.SetLanguageType(PrinterInitializeConst.PTR_FONT_TRADITIONAL);
					break;

				case "4": 
					m_objDeviceInfo.SetLanguageType(PrinterInitializeConst.PTR_FONT_GB18030);
					break;

				case "5":
					m_objDeviceInfo.SetLanguageType(PrinterInitializeConst.PTR_FONT_SOUTHASIA);
					break;

				default: 
					m_objDeviceInfo.SetLanguageType(PrinterInitializeConst.PTR_FONT_ANK);
					break;
				
			}
            return base.GetLanguageType();
		}
		
		
		/// <summary> Language setting acquisition
		/// </summary>
		public override void  SetLanguageType(int iLanguageType)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		/// <summary> Seat setting paper width acquisition
		/// </summary>
		public override int GetReceiptPaperSize()
		{
			System.String strPrinterWidth = "";
			
			try
			{
				strPrinterWidth = m_objService.GetPropertyValue("RecPaperSize");
				// The value is scaled by 100, e.g. "80" stores 8000; if the key is missing or not
				// an integer, the read or Parse throws before the set, so the stored size keeps
				// its previous value.
				m_objDeviceInfo.SetReceiptPaperSize(System.Int32.Parse(strPrinterWidth) * 100);
			}
			catch
			{
			}
			
			return base.GetReceiptPaperSize();
		}
		
		/// <summary> Set the seat setting paper width
		/// </summary>
		public override void  SetReceiptPaperSize(int iReceiptPaperSize)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		/// <summary> Set the printer's automatic save location
		/// </summary>
		public override void  SetAutoPowerOff(int iPowerOff)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		/// <summary> The printer ID information is acquired.
		/// This FirmVersion pulled in 0.00.
		/// </summary>
		public override int GetFirmID()
		{
			// The parse result is discarded: it only makes the call throw FormatException when the
			// version text is not a number, and the ID is returned unchanged from m_objDeviceInfo.
			float.Parse(GetFirmVersion());
			
			return m_objDeviceInfo.GetFirmID();
		}
		
		/// <summary> Get firmware version
		/// </summary>
		public override System.String GetFirmVersion()
		{
			try
			{
				// A failed read leaves whatever version was stored before; the "0.00" default
				// applies only if that is still null.
				m_objDeviceInfo.SetFirmVersion(m_objService.GetPropertyValue(PREINIT_FIRM_VERSION));
			}
			catch
			{
			}
			
			// Setting a default value if no version is described
			if (m_objDeviceInfo.GetFirmVersion() == null)
			{
				m_objDeviceInfo.SetFirmVersion("0.00");
			}
			
			return base.GetFirmVersion();
		}
		
		/// <summary> Get serial number
		/// </summary>
		public override System.String GetSerialNo()
		{
			// Throws instead of reading configuration, so this object reports no serial number.
			throw new IllegalParameterException(-1, "");
		}
		
		
		/// <summary> Optional features you acquire. 
		/// </summary>
		public override int GetOtherFunction()
		{
			// As in GetSlipFunction, only the top unset-marker bit is cleared, so flags from
			// earlier calls remain.
			m_objDeviceInfo.RemoveOtherFunction(unchecked((int) 0x80000000));
			
			System.String strOrcb = ""; 
			System.String strSheetType = "";
            System.String strCutter = "";
			System.String strPeeler = "";
			
			
			try
			{
                strOrcb = m_objService.GetPropertyValue(PREINIT_FUNC_ORCB);
			}
			catch
			{
			}

			try
			{
				strSheetType = m_objService.GetPropertyValue("RecPaperType");
			}
			catch
			{
			}
            try
            {
                strCutter = m_objService.GetPropertyValue(PREINIT_FUNC_CUTTER);
            }
            catch
            {
            }

			try
			{
				strPeeler = m_objService.GetPropertyValue("Peeler");
			}
			catch
			{
			}
			
			if (strOrcb.Equals("1"))
			{
				m_objDeviceInfo.AddOtherFunction(PrinterInitializeConst.PTR_FUNC_OCRB);
			}

			// RecPaperType adds at most one of label (256) or black mark (512), and any other
			// value adds neither; e.g. "2" with Cutter "1" gives 512 | 4096 = 4608.
			switch (strSheetType)
			{
				
				case "1":  //label 
					m_objDeviceInfo.AddOtherFunction(PrinterInitializeConst.PTR_FUNC_LABEL);
					break;
				
				case "2":  //Black Mark
					m_objDeviceInfo.AddOtherFunction(PrinterInitializeConst.PTR_FUNC_BLACKMARK);
					break;
				
			}

            if (strCutter.Equals("1"))
            {
                m_objDeviceInfo.AddOtherFunction(PrinterInitializeConst.PTR_FUNC_CUTTER);
            }
			if (strPeeler.Equals("1"))
			{
				m_objDeviceInfo.AddOtherFunction(PrinterInitializeConst.PTR_FUNC_PEELER);
			}
			return base.GetOtherFunction();
		}
		
		public override void  SetAsyncMode(bool bAsync)
		{
			throw new IllegalParameterException(-1, "");
		}
		public override int GetLastASB()
		{
			throw new IllegalParameterException(-1, "");
		}
		public override int GetLastInkASB()
		{
			throw new IllegalParameterException(-1, "");
		}
		
		
		public override PrinterStateCapStruct GetPrinterStateCapStruct()
		{
			throw new IllegalParameterException(-1, "");
		}

		public override int GetNullDataSize()
		{
			throw new IllegalParameterException(-1, "");
		}
		
		
		public override void  SetNullDataSize(int iDataSize, bool bClaim)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		public override void  Close()
		{
			throw new IllegalParameterException(-1, "");
		}
		public override void  InitializeDevice()
		{
			throw new IllegalParameterException(-1, "");
		}
		public override void  InitializeDevice(int iResetCounter, bool bPowerReset)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		public override int GetResetCounter()
		{
			throw new IllegalParameterException(-1, "");
		}
		
		public override void  CheckDetailInformation(bool bFlag)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		public override void  SetDeviceSetting(int iID, System.Object objSetting)
		{
			throw new IllegalParameterException(-1, "");
		}
		/// <summary> Get printer status
		/// </summary>
		public override System.Object GetDeviceSetting(int iID)
		{
			// Answers only the U375 and two-way Kanji settings from configuration, each as a boxed
			// int 1 when the key holds "1" and 0 otherwise; every other ID goes to the base class.
			System.Object obj = null;
			switch (iID)
			{
				
				case PrinterInitializeConst.PTR_SET_ID_U375_COMPATIBLE:  //TM-U375Compatible mode of BEL <>
					System.String strU375Setting = "";
					
					try
					{
						strU375Setting = m_objService.GetPropertyValue("U375Compatible");
					}
					catch
					{
					}
					
					if (strU375Setting.Equals("1"))
					{
						obj = 1;
					}
					else
					{
						obj = 0;
					}
					
					break;
				
				
				// Read from its own KanjiTwoWaysPrint key, which no entry need hold: a missing key gives 0.
				case PrinterInitializeConst.PTR_SET_ID_KANJI_TWOWAYS_PRINT:  //Double-byte character two-way print
					System.String strAddTwowayPrint = "";
					
					try
					{
						strAddTwowayPrint = m_objService.GetPropertyValue("KanjiTwoWaysPrint") ?? "";
					}
					catch
					{
					}
					
					if (strAddTwowayPrint.Equals("1"))
					{
						obj = 1;
					}
					else
					{
						obj = 0;
					}
					
					break;
				
				
				default: 
                    obj = base.GetDeviceSetting(iID);
					break;
				
			}
			
			return obj;
		}
		
		public override void  SetMemorySwitch(int iMemoryNo, byte[] abySetting)
		{
			throw new IllegalParameterException(-1, "");
		}
		public override void  SetMemorySwitch(int iMemoryNo, int iSwitchNo, bool bOn)
		{
			throw new IllegalParameterException(-1, "");
		}

		public override int CheckInitializeProgress(int iResetCounter)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		public override void  SetNVImageSetting(System.String strLogicalName, int iLevel)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		public override void  Initialize(int iResetCounter)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		public override void  AddPrinterInitializeListener(NotifyInitComplete objListener)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		public override void  RemovePrinterInitializeListener(NotifyInitComplete objListener)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		protected override void  InitializeObject(int iPortType)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		protected override void  SetMemorySwitchSetting(int iSetting)
		{
			throw new IllegalParameterException(-1, "");
		}
		
		protected override void  InitializeOfflineCommandExecuteSetting()
		{
			throw new IllegalParameterException(-1, "");
		}
		/// <summary>
		/// The one override here that neither reads configuration nor throws: the UPOS entry is
		/// ignored, and all settings come from the service given to the constructor.
		/// </summary>
		public override void  SetInitializeObjectByUposEntry(UPOSEntry objEntry)
		{
		}
	}
}
