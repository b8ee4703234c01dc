using System;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class T88II_Initialization : AbstractPrinterInitialization
	{
		protected int m_iSetPowerReporting = -1;

		public T88II_Initialization ()
		{
		}
		/**
		 * <p>Initialize to secure the member variable in the object.</p>
		 * 
		 * @param iPortType Port type
		 */
		protected override void InitializeObject ( int iPortType )
		{
			// Start with all optional functions on; port type and firmware ID then remove what the
			// device lacks.
			m_iOtherFunction |= 0x80000;
			m_iOtherFunction |= 0x100000;
			m_iOtherFunction |= 0x200000;
			m_iOtherFunction |= 0x2000;
			m_iOtherFunction |= 0x4000;
			m_iOtherFunction |= 0x400000;
			m_abyGSISupportFunction = new byte[]
				{ 1, 2, 3, 69, 112, 113 };
			m_abyDLEEOTSupportFunction = new byte[][] { new byte[] { 0x01 }, new byte[] { 0x02 }, new byte[] { 0x03 }, new byte[] { 0x04 } };

			m_abySettingCommand = new byte[][] { new byte[] { 0x1D, 0x50, 0xb4, 0xb4, 0x1b, 0x63, 0x33, 0x00, 0x1b, 0x63, 0x34, 0x00 } };
			m_iDeviceRecPaperSize = 0;
			if ( iPortType == 1 ||
			    iPortType == 3 ||
			    iPortType == 5 )
			{
				m_abyOfflineResponseSetting = new byte[]{ 0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,
					0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00,
					0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00 };
				// Port types 1, 3 and 5 get responses turned off and lose the 0x2000 and 0x4000
				// functions.
				m_iOtherFunction &= ~0x2000;
				m_iOtherFunction &= ~0x4000;
			}
			else
			{
				m_abyOfflineResponseSetting = new byte[]{ 0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01,//Send OnLine/Offline response
				                                         0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01,//Print permission stop request with error
				                                         0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01 };//Print permission stop request without error
			}
			// 1 means power reporting is to be turned on. -1 means no change is needed, and
			// UpdateFactorySetting then skips it.
			m_iSetPowerReporting = 1;
		}
		/**
		 * <p>Generate the command to set DIP SW.</p>
		 * 
		 * @param iSetting A setting value 
		 */
		protected override void SetMemorySwitchSetting ( int iSetting )
		{
			m_iDefaultMemSwitch = 0;
		}
		/**
		 * <p>Issue the request acquiring the detailed information of the printer.</p>
		 * 
		 * @param bFlag Flag passed on to the base class; it also selects the supported GS I functions. 
		 */
		public override void CheckDetailInformation ( bool bFlag )
		{
			base.CheckDetailInformation ( bFlag );
			if ( bFlag )
			{
				m_abyGSISupportFunction = new byte[]
					{ 1,
					2,
					3,
					65,
					66,
					67,
					68,
					69,
					112,
				113 };
			}
			else
			{
				m_abyGSISupportFunction = new byte[]
					{ 1,
					2,
					3,
					69,
					112,
				113 };
			}
		}
		/**
		 * <p>Judge the version of firmware from an ID. </p>
		 * <p>Change a supported function and the default setting in the version. </p>
		 * 
		 */
		protected override void AnalyzeFirmwareVersionByID ()
		{
			// Firmware below 68 has no offline response or power reporting. Below 43, paper width
			// is fixed at 80 mm (8000), so function 112 is not queried.
			if ( m_iFirmID < 68 )
			{
				m_iOtherFunction &= ~0x80000;
				m_iOtherFunction &= ~0x200000;
				m_iOtherFunction &= ~0x2000;
				m_iOtherFunction &= ~0x4000;
				m_abyOfflineResponseSetting = new byte[0];
				m_iSetPowerReporting = -1;
				if ( m_iPortType == 0 )
				{
					m_iOtherFunction &= ~0x400000;
				}
			}
			if ( m_iFirmID < 43 )
			{
				m_iDeviceRecPaperSize = 8000;
			}
		}
		/**
		 * <p>Request the specific function of the printer. </p>
		 * <p>It corresponds to OnlineOffline because 112 and 113 are added. </p>
		 *
		 * @param iFunctionType The function type of the printer 
		 * 
		 * @return The data type 
		 */
		protected override int CheckPrinterFuncResType ( int iFunctionType )
		{
			int remData = -1;
			
			switch ( iFunctionType )
			{
			// Addition because it corresponds to 5.8 cm of T88II
			case 112:
				// Each case returns 8 only when there is a value left to find out; -1 means do not
				// query.
				if ( m_iDeviceRecPaperSize == 0 )
				{
					remData = 8;
				}
				break;
			case 113:
				if ( m_iSetPowerReporting != -1 )
				{
					remData = 8;
				}
				break;
			default:  // Object which alone is already acquired by family object
				remData = base.CheckPrinterFuncResType ( iFunctionType );
				break;
			}
			return remData;
		}
		/**
		 * <p>Analyze the specific function of the printer. </p>
		 * 
		 * @param iFunctionType It is function information though acquire 
		 * @param abyData Data of acquisition result 
		 * @exception Microsoft.PointOfService.PosControlException 
		 * It is noticed to the application it is a thing that it stops the printer because of the abnormality in the printer that a response doesn't return though the function information is requested.
		 */
		protected override void AnalyzePrinterFunction ( int iFunctionType, byte[] abyData )
		{
			try
			{
				switch ( iFunctionType )
				{
				// Addition because it corresponds to 5.8 cm of T88II
				case 112:
					// A response of 0x31 means the printer is set to 58 mm; any other value is
					// treated as 80 mm.
					if ( abyData [ 1 ] == 0x31 )// Only when it establishes it is 5.8 cm. 
					{
						m_iDeviceRecPaperSize = 5800;
					}
					else
					{
						m_iDeviceRecPaperSize = 8000;
					}
					break;
				case 113:
					// If the printer already matches the wanted power-reporting state, clear the
					// request so no rewrite is done.
					if ( abyData [ 1 ] == 0x31 )
					{
						if ( m_iSetPowerReporting == 1 )
						{
							m_iSetPowerReporting = -1;
						}
					}
					else
					{
						if ( m_iSetPowerReporting == 0 )
						{
							m_iSetPowerReporting = -1;
						}
					}
					break;
				default:  // Object which alone is already acquired by family object
					base.AnalyzePrinterFunction ( iFunctionType, abyData );
					break;
				}
			}
			catch ( PosControlException eptrce )
			{
				throw eptrce;
			}
			catch ( Exception e )
			{
				// A short or missing reply shows up as an index error here and is reported as no
				// response from the device.
				throw new PosControlException ( "No response from the device.", Microsoft.PointOfService.ErrorCode.Failure, 0, e );
			}
		}
		/**
		 * <p>Update setting information requiring to transmit an initial command etc. and the thing not been reflected in setting concerning specific function. </p>
		 * <p> OnlineOfflineResponse is corrected only when there is a difference of the setting value at acquisition of setting information. </p>
		 */
		protected override void UpdateFactorySetting ()
		{
			// Nothing is written unless power reporting or an explicit paper size needs changing.
			if ( m_iSetPowerReporting == -1 &&
			    m_iReceiptPaperSize == -1 )
			{
				return;
			}
			byte[] changeOnlineStart = new byte[] { 0x1c, 0x7c, 0x7f, 0x00, 0x01, 0xfe, 0x80, 0x00, 0x00 };
			// The device ID goes into byte 3 of both framing commands. The last byte of the
			// response type holds the power-reporting choice, and bit 0 holds 58 mm width.
			changeOnlineStart [ 3 ] = (byte)m_iDeviceID;
			byte[] changeOnlineResponseType = new byte[] { 0x1D, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42 };
			byte[] changeOnlineFinish = new byte[] { 0x1C, 0x7C, 0x7F, 0x00, 0x02, 0xfd, 0x01, 0x00, 0x00 };
			changeOnlineFinish [ 3 ] = (byte)m_iDeviceID;
			if ( m_iSetPowerReporting == 0 )
			{
				changeOnlineResponseType [ changeOnlineResponseType.Length - 1 ] = 0x40;
			}
			int iSetData = m_iReceiptPaperSize;
			if ( m_iReceiptPaperSize == -1 )
			{
				iSetData = m_iDeviceRecPaperSize;
			}
			if ( iSetData == 5800 )
			{
				changeOnlineResponseType [ changeOnlineResponseType.Length - 1 ] |= 0x01;
			}
			lock ( m_lockResponse )
			{
				System.IO.MemoryStream comStream = new System.IO.MemoryStream ();
				try
				{
					byte[] element = changeOnlineStart;
					comStream.Write ( element, 0, element.Length );
					element = changeOnlineResponseType;
					comStream.Write ( element, 0, element.Length );
					element = changeOnlineFinish;
					comStream.Write ( element, 0, element.Length );
				}
				catch ( System.IO.IOException )
				{
				}
				// abandon now offline time because the signal received changes OnlineOfflineResponse
				m_lOfflineTime = 0;
				// Wait for restart usefulness OnlineOffline change response after an OnlineOffline change because OnlineOffline is restarted to the printer
				m_bWaitingOnline = true;
				OutputData ( comStream.ToArray (), true );
				WaitDeviceReset ();
			}
			m_iSetPowerReporting = -1;
		}
		/**
		 * <p>Confirm whether a value which concerns paper width comes from a result after an initial command and device specific command transmit. </p>
		 * <p>It is executed when the setting value reflects in the printer is acquired. </p>
		 * 
		 */
		protected override void DecidePrinterSetting ()
		{
			if ( m_iReceiptPaperSize != -1 )
			{
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
		}
		
		/**
		 * <p>It overrides it to the processing to forcibly register device specificity ASB request from the table reflecting Table 3-1 of the manual functional specifications. </p>
		 * 
		 */
		protected override void InitializeASBInformation ()
		{
			try
			{
				base.InitializeASBInformation ();
				// ASB OFFline of T88II
				m_PrinterStateCapStruct.SetASB_Offline ( 0x08000000 );
				//end ASB OFFline of T88II
				// ASB Cover open of T88II
				m_PrinterStateCapStruct.SetASB_Cover ( 0x20000000 );
				// end ASB Cover open of T88II
				//ASB Paper feed button of T88II
				m_PrinterStateCapStruct.SetASB_PaperFeed ( 0x40000000 );
				//end ASB Paper feed button of T88II
				
				//ASB cutter error of T88II
				m_PrinterStateCapStruct.SetASB_Autocutter ( 0x00080000 );
				//end ASB cutter error of T88II
				
				// Error ASB of T88II unrecoverable
				m_PrinterStateCapStruct.SetASB_UnRecoverable ( 0x00200000 );
				// end Error ASB of T88II unrecoverable
				
				//ASB of T88II recoverable
				m_PrinterStateCapStruct.SetASB_Automatically ( 0x00400000 );
				//end ASB of T88II recoverable
				
				// Near end ASB of T88II
				m_PrinterStateCapStruct.SetASB_RecNearEnd ( 0x00000200 );
				// end Near end ASB of T88II
				
				// Paper end ASB of T88II
				m_PrinterStateCapStruct.SetASB_RecEnd ( 0x00000800 );
				// end Paper end ASB of T88II
			}
			catch ( IllegalParameterException )
			{
			}
		}
	}
}
