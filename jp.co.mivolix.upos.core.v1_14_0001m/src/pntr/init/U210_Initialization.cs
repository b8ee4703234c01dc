/*
 * Abstract base for a printer family. It presets a 7600 paper size, colour value 1 and fixed
 * command tables, forces the default memory-switch mode to 0, and narrows the supported-function
 * list after the base detail check. Function checking goes to the base's divided variant. The
 * status setup assigns this family's bits but omits the cover and feed-button bits that T90 sets.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init {
	using Microsoft.PointOfService;
	using jp.co.mivolix.uposcommon;

	public abstract class U210_Initialization : AbstractPrinterInitialization {

		public U210_Initialization() {
		}

		//----------------------------------------
		// Initialize
		//----------------------------------------
		/***************************************
		 * Initialize Object.
		 * @Param iPortType : Port Type.
		 ***************************************/
		protected override void InitializeObject(int iPortType) {
			m_abyGSISupportFunction = new byte[] {0x01, 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45};
			m_iReceiptPaperSize = 7600;
			m_iColorSetting = 1;
			m_abyASBCommand = new byte[] {0x1D, 0x61, 0xFF};
			// The first entry is an empty array, so the single-byte values sit at indexes 1 to 4.
			m_abyDLEEOTSupportFunction = new byte [][] { new byte[] {}, new byte[] {0x01}, new byte[] {0x02}, new byte[] {0x03},
											new byte[] {0x04}};
			m_abySettingCommand = new byte[][] {new byte[] {0x1B, 0x63, 0x34, 0x00, 0x1B, 0x63, 0x34, 0x00 }};
		}

		//----------------------------------------
		// Memory Switch Setting
		//----------------------------------------
		protected override void SetMemorySwitchSetting(int iSetting) {
			// The argument is ignored and the mode is always 0 here; U220_Initialization overrides
			// this to store the argument again.
			m_iDefaultMemSwitch = 0;
		}

		//----------------------------------------
		// Printer HW Information (Acquire)
		//----------------------------------------
		/***************************************
		 * Check the Printer Function in detail.
		 * @Param bFlag : Is printing style automatically set? (true:Yes / false:No)
		 ***************************************/
		public override void CheckDetailInformation(bool bFlag) {
			base.CheckDetailInformation(bFlag);
			// Without the flag, entries 0x41 to 0x44 are dropped.
			if (bFlag) {
				m_abyGSISupportFunction = new byte[] {0x01, 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45};
			} else {
				m_abyGSISupportFunction = new byte[] {0x01, 0x02, 0x03, 0x45};
			}
		}

		//----------------------------------------
		// PrinterResponse Analysis
		//----------------------------------------
		/***************************************
		 * Analyze printer function information.
		 * (In case of Other_Original)
		 ***************************************/
		protected override void CheckPrinterFunction() {
			// Uses the base's divided function check in place of the standard one.
			base.CheckPrinterFunctionDivided();
		}

		//----------------------------------------
		// InformationAll Status
		//----------------------------------------
		protected override void InitializeASBInformation() {
			try {
				// As with the other models, an IllegalParameterException from one setter silently
				// skips the setters after it.
				base.InitializeASBInformation();
	
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);
				m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
				m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x400000);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x200);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x800);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException){}
		}
	}
}
