/*
 * Supplies model-specific defaults on top of AbstractPrinterInitialization. InitializeObject fills
 * the supported-function list, the receipt width, the status command and the setting-command
 * table. CheckDetailInformation runs the base check, then picks the long or the short function
 * list from its flag. InitializeASBInformation registers fixed status bit masks after the base
 * setup has run.
 */
using jp.co.mivolix.upos.core.v1_12_0002.pntr;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public abstract class U210_Initialization : AbstractPrinterInitialization 
	{
		public U210_Initialization() : base()
		{
		}

		protected override void InitializeObject(int iPortType) 
		{
			m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 
												   0x41, 0x42, 0x43, 
												   0x44, 0x45 }; 

			// Requested receipt width. U220_Initialization sends a width command only for 5800,
			// 7000 or 7600, and treats -1 as no request.
			m_iReceiptPaperSize = 7600;
			m_iColorSetting =1;

			m_abyASBCommand = new byte[] { 0x1D, 0x61,
										   0xFF };

			m_abyDLEEOTSupportFunction = new byte[][]
				{
					new byte[] { },
					new byte[] { 0x01 },
					new byte[] { 0x02 },
					new byte[] { 0x03 },
					new byte[] { 0x04 }
				};

			m_abySettingCommand = new byte[][]
				{
					new byte[] { 0x1B, 0x63, 0x34, 0x00,
								 0x1B, 0x63, 0x34, 0x00 }
				};
		}

		protected override void SetMemorySwitchSetting(int iSetting)
		{
			// Here the setting argument is ignored and the mode stays 0, so
			// CreateMemorySwitchCommand's mode-1 rewrite in U220_Initialization is not taken for
			// this class.
			m_iDefaultMemSwitch = 0;
		}

		public override void CheckDetailInformation(bool bFlag)
		{
			base.CheckDetailInformation(bFlag);
			if(bFlag)
			{
					m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03,
															0x41, 0x42, 0x43, 
															0x44, 0x45 }; 
			}
			else
			{
				m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x45 };
			}
		}

		protected override void CheckPrinterFunction()
		{
			// Uses the base class's divided function check in place of the default one.
			base.CheckPrinterFunctionDivided();
		}

		protected override void InitializeASBInformation()
		{
			try
			{
				base.InitializeASBInformation();
				// These setters run after the base setup, and any IllegalParameterException they
				// raise is swallowed.
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x00010000);
				m_PrinterStateCapStruct.SetASB_Mechanical(0x00040000);
				m_PrinterStateCapStruct.SetASB_Autocutter(0x00080000);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x00000200);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x00000800);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				// 既に判定しているので、ここでの例外は、
				// ありえません
			}		
		}

	}
}
