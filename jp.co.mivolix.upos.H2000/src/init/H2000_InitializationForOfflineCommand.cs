/*
 * Adjusts printer initialization for the offline-command variant by overriding four steps of the
 * inherited initializer. InitializeObject and CheckPrinterFunction call the base step first and
 * then overwrite the byte sequences and flags it may have set, so these values take effect.
 * InitializeASBInformation builds a fresh status capability structure and fills in power reporting
 * and the status bit masks. CheckPrinterFunction then adds extended status bits to whatever
 * structure m_PrinterStateCapStruct holds at that time. SetReceiptPaperSize keeps the chosen size
 * and writes one memory switch byte for it.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
using H2000_Initialization = jp.co.mivolix.upos.core.v1_12_0002.pntr.init.H6000_Initialization;
using PrinterStateCapStructForOfflineCommand = jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateCapStruct;

namespace jp.co.mivolix.upos.H2000.pntr.init
{
	/// <summary>
	/// H2000p̏ÑRXłB
	/// </summary>
	public class H2000_InitializationForOfflineCommand : H2000_Initialization
	{
		// --------------
		// Arbg
		// --------------
		/// <summary>
		/// EvbgNۂ킷gOt
		/// </summary>
		protected internal bool m_bFirstInitialized;

		/// <summary>
		/// RXgN^
		/// </summary>
		public H2000_InitializationForOfflineCommand()
		{
		}

		/// <summary>
		/// obҏ&nbsp;I uJD򏉊Jɏ.
		/// </summary>
		/// <param name="iPortType">
		///<c>int</c> <br>
		///p|[gC̃^Cv.
		/// OpenʂŌ߂PortType nĂ
		///</param>
		protected override void InitializeObject(int iPortType){

			// The base call runs first so the assignments below replace the values it sets instead
			// of being replaced by them.
			base.InitializeObject(iPortType);

			this.m_abyOfflineResponseSetting = new byte[]{
						0x1D, 0x28, 0x48, 0x3, 0x0, 0x31, 0x30, 0x0,		// GS ( H 3 0 1 0
						0x1D, 0x28, 0x4A, 0x2, 0x0, 0x1, 0x00,				// GS ( J 2 0 1 0 
   						0x1D, 0x28, 0x4A, 0x2, 0x0, 0x2, 0x00};				// GS ( J 2 0 2 0 
			
			// Each line clears one bit and keeps the rest: 0x6001 becomes 0x4001 after the first
			// line and 0x0001 after the second.
			m_iOtherFunction &= ~0x2000;
			m_iOtherFunction &= ~0x4000;
		}

		/// <summary>
		/// 󎚕pT[Vݒ邳܂B
		/// </summary>
		/// <param name="iReceiptPaperSize">
		///<c>int</c> <br> L󎚕pT[Vsł.
		/// </param>
		public override void SetReceiptPaperSize(int iReceiptPaperSize){
			m_iReceiptPaperSize = iReceiptPaperSize;
			
			// Byte 5 of memory switch row 7 gets 0x32 for no size change, 0x31 for S58, and 0x30
			// for every other value, including values outside the enum.
			switch(m_iReceiptPaperSize){
				case ((int)ReceiptPaperSize.REC_PAPER_NOSIZECHANGE):
					m_abyMemorySwitch[ 7 ][ 5 ] = 0x32;
					break;
				
				case ((int)ReceiptPaperSize.REC_PAPER_S58):
					m_abyMemorySwitch[ 7 ][ 5 ] = 0x31;
					break;

				default:
					m_abyMemorySwitch[ 7 ][ 5 ] = 0x30;
					break;
			}
		}	

		/// <summary>
		///  PrinterStateCapStruct ݒ肷.<br>
		/// <b><c>ExASBx~bgZbggpB</c></b>
		/// </summary>
		protected override void CheckPrinterFunction()
		{
			base.CheckPrinterFunction();
			
			m_abyExtASBCommand = new byte[]{0x1C, 0x28, 0x65, 0x2, 0x0, 0x33, 0xFF};
			
			try{
				// An IllegalParameterException from any setter skips the setters after it and is
				// swallowed, so the method still returns normally.
				m_PrinterStateCapStruct.SetExtASB_RecOffline(0x04000000);
				m_PrinterStateCapStruct.SetExtASB_SlpOffline(0x08000000);
				m_PrinterStateCapStruct.SetExtASB_OfflineExecute(0x10000000);

			} catch(IllegalParameterException){
			}
		}


		/// <summary>
		///  PrinterStateCapStruct ݒ肷.<br>
		/// <b><c>ExASBx~bgZbggpB</c></b>
		/// </summary>
		protected override void InitializeASBInformation()
		{
			if(m_PrinterStateCapStruct != null){
				m_PrinterStateCapStruct = null;
			}
			// The new structure replaces the old one, so masks set on the previous instance are
			// not carried over.
			m_PrinterStateCapStruct = new PrinterStateCapStructForOfflineCommand();
			
			try
			{
				// STANDARD and ADVANCED pass through and any other code maps to PR_NONE; if the
				// port control throws, the exception is swallowed and power reporting is left as
				// the new structure starts.
				int iRetCode = m_objPortControl.GetCapPowerStatus();

				switch (iRetCode)
				{
					case (int)PowerReported.PR_STANDARD:
						m_PrinterStateCapStruct.SetCapPowerReporting((int)PowerReported.PR_STANDARD);
						break;

					case (int)PowerReported.PR_ADVANCED:
						m_PrinterStateCapStruct.SetCapPowerReporting((int)PowerReported.PR_ADVANCED);
						break;

					default:
						m_PrinterStateCapStruct.SetCapPowerReporting((int)PowerReported.PR_NONE);
						break;
				}
			}
			catch(System.Exception){
			}


			try{
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);			// ASB Offline
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);			// ASB Cover
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);		// ASB Paper Feed Btn
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x00010000);		// ASB ON LINE CHANGE WAIT
				m_PrinterStateCapStruct.SetASB_FeedButton(0x00020000);		// ASB Feed Button
				m_PrinterStateCapStruct.SetASB_Mechanical(0x00040000);		// ASB Mechanical
				m_PrinterStateCapStruct.SetASB_Autocutter(0x00080000);		// ASB Auto Cutter
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);	// ASB Unrecoverable
				m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);	// ASB Automatically
				
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x0100);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x0400);
				
				// SlipNearEnd and TOF share mask 0x2000, so one status bit feeds both settings.
				m_PrinterStateCapStruct.SetASB_SlipNearEnd(0x2000);
				m_PrinterStateCapStruct.SetASB_TOF(0x2000);
				m_PrinterStateCapStruct.SetASB_BOF(0x4000);
				m_PrinterStateCapStruct.SetASB_SelectSlip(0x0001);
				m_PrinterStateCapStruct.SetASB_PrintableSlip(0x0002);
				m_PrinterStateCapStruct.SetASB_Ejection(0x0040);
				m_PrinterStateCapStruct.SetASB_WaitInsertion(0x0200);
				m_PrinterStateCapStruct.SetASB_WaitRemoval(0x0800);
			}
			catch(IllegalParameterException){
			}
		}
	}	// EoF
}
