using System;
using System.Drawing;
using System.IO;
using System.Text;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001m.check;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001m.check.scan;
using NotifyPrinterResponse = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.NotifyPrinterResponse;
using PrinterResponseEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.PrinterResponseEvent;
using BaseConfirmState = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.BaseConfirmState;
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	/// <summary> Class which operates the image-scanner part control.</summary>
	/// <version>	1.14.0001 </version>
	public class ScanningControl:BaseScanningControl, BaseScanProcess
	{
		public event ScanCompleteHandler ScanComplete;     // Scan Complete Event
		
		public event ScanErrorHandler ScanError;           // Scan Error Event
		
		// Result values of a data output
		private const int SEND_RESULT_EXCEPTION = 2;                                                            // The earliest result type
		private const int SEND_RESULT_FAILURE = 3;                                                              // Output failed
		
		// Responses to a scan error event
		private const int ERROR_RESPONSE_CONTINUE = 2;                                                          // Input is continued
		private const int ERROR_RESPONSE_RETRY = 3;                                                             // Input is retried
		
		// Error locus of a scan error event
		private const int ERROR_LOCUS_INPUT = 1;
		
		// Error codes notified by a scan error event
		private const int SCAN_ERROR_CANCELED = -1;
		private const int SCAN_ERROR_POWEROFF = 4;
		private const int SCAN_ERROR_TIMEOUT = 101;
		private const int SCAN_ERROR_RECEIVE = 102;
		
		// Check mode of an overhead inserter
		private const int CHECK_MODE_APS = 1;
		
		// Priority used for the printer state confirmation
		private const int CONFIRM_PRIORITY = 5;
		
		// Printer state error code when no sheet is inserted
		private const int STATE_ERROR_NOT_INSERTED = 1;
		
		// Color settings
		private const int COLOR_MONOCHROME = 1;
		private const int COLOR_GRAYSCALE = 2;
		
		// Format settings
		private const int FORMAT_DPI300 = 2;
		private const int FORMAT_DPI600 = 3;
		private const int FORMAT_DPI200X300 = 4;
		
		// Printer response types
		private const int RESPONSE_STATUS = 8;
		private const int RESPONSE_INFORMATION = 64;
		private const int RESPONSE_SCAN_INFORMATION = 1024;
		private const int RESPONSE_SCAN_DATA = 2048;
		private const int RESPONSE_ERROR = 8192;
		private const int RESPONSE_COMM_ERROR = 65536;
		
		// Input error value of a printer response
		private const int INPUT_ERROR_OCCURRED = 1;
		
		// Status values which stop a scan
		private const int STATUS_OFFLINE = 1;
		private const int STATUS_POWER_OFF = 2002;
		
		// Printer status management class
		protected BaseCheckState m_objState;                                                                    // Device status management class
		
		// Scan image data analyzing class
		protected CommonPacketAnalyzer m_objAnalyzer = null;                                                    // A scan image data analyzing class
		
		// Communication port class
		protected BasePortControl m_objPort = null;                                                             // A port class
		
		// Other member variables
		protected ScanCapStruct m_objCapStruct = null;                                                          // The capacity managerial structure of a scan
		
		protected ScanProcessThread m_objThread = null;                                                         // The thread which performs scan processing
		
		protected bool m_bPreScanExec = false;                                                                  // Is PreScan carried out?
		
		protected object m_objWriteLock = null;                                                                 // Object which exclusive control of print data output specifies
		
		protected object m_objWriteWait = null;                                                                 // Object which the result notice of print data output waits for
		
		protected object m_objWaitInfo = null;                                                                  // Object which the response packet wait of Get Infomation waits for
		
		protected int m_iOutputResult;                                                                          // The earliest result type
		
		protected volatile bool m_bOutputResult = false;                                                        // The data output of a completion flag (asynchronous mode)
		
		protected int m_iWaitInfoType = 0;                                                                      // Type value of a Scan Infomation response to wait
		
		protected byte[] m_abyInfoData = null;                                                                  // The earliest Scan Information data
		
		protected bool m_bPortExclusive = false;                                                                // The flag which shows whether the port is exclusive with the Scan
		
		// The information for the scan setting used for scan processing
		protected ScanSettingStruct m_objCurrentSetting = null;                                                 // The set content currently set up with SetScanSetting
		protected ScanSettingStruct m_objScanningSetting = null;                                                // The set content used at scan processing
		
		protected byte[] m_abySelectPrinter = new byte[]{0x1B, 0x3D, 0x01};                                     // Code which chooses the output place
		
		protected byte[] m_abyResponseACK = new byte[]{0x06};                                                   // Response for continuation
		
		protected byte[] m_abyResponseNAK = new byte[]{0x15};                                                   // Response when the negative response is carried out
		
		protected byte[] m_abyResponseCAN = new byte[]{0x18};                                                   // Response when stopping an image in a halfway
		
		protected byte[] m_abyCancelInsert = new byte[]{0x10, 0x05, 0x03};                                      // Cancel order at the time of check insertion authorization work
		
		protected byte[] m_abyCancelInsertCard = new byte[]{0x10, 0x14, 0x08, 0x01, 0x03, 0x14, 0x01, 0x06,	   // Cancel order at the time of A card insertion authorization work
			0x02,	0x08};
		
		protected int m_iFreeMemorySize = 0;                                                                    // Free capacity of the hand claw memory
		
		protected int m_iDefaultID = 1;                                                                         // The number of file names at the time of Scan(MIVOLIX Standard Storage only)
		
		protected bool m_bPowerOFF = false;                                                                     // The error generation flag under scanning
		
		protected bool m_bReadStart = false;                                                                    // The flag which shows scan data reception started
		
		protected bool m_bReceiveError = false;                                                                 // The flag which shows a port error was notified
		
		protected int m_iClampTime = 0;                                                                         // The insertion waiting time
		
		protected internal volatile bool m_bPreScanCancel = false;                                              // when flag on,not prepare response to wait for prepare complete.
		
		protected String m_strStorageList = "";                                                                 // Storage Name List aquired by UpdateStorageList
		
		/// <summary> Acquires the capacity information on a scan.</summary>
		/// <returns> The capacity information on a scan </returns>
		public virtual ScanCapStruct GetCapStruct()
		{
			return (ScanCapStruct)m_objCapStruct.Clone();
		}
		
		/// <summary> Acquires the free capacity of the content memory(IMT).</summary>
		/// <returns> The free capacity of the content memory(IMT) </returns>
		/// <seealso cref="#UpdateFreeMemorySize">
		/// </seealso>
		public virtual int GetFreeMemorySize()
		{
			return m_iFreeMemorySize;
		}
		
		/// <summary> Acquires the list of the names of the storage contents.</summary>
		/// <returns> The list of the names of the storage contents </returns>
		/// <seealso cref="#UpdateStorageList">
		/// </seealso>
		public virtual String GetStorageList()
		{
			return m_strStorageList;
		}
		
		/// <summary> Acquires a boolean whether scan processing is performed.</summary>
		/// <returns> A boolean whether scan processing is performed </returns>
		public virtual bool IsScanning()
		{
			lock (this)
			{
				// Both the public calls here and the thread rely on this flag to refuse a new
				// operation while a scan runs.
				return m_objThread.IsScanning();
			}
		}
		
		/// <summary> Specifies the waiting time from the insertion of a slip to start of image input.</summary>
		/// <param name="iTime">The waiting time from the insertion of a slip to start of image
		/// input </param>
		public virtual void  SetClampTime(int iTime)
		{
			int iTimeTemp = iTime;
			if (iTimeTemp < 0)
			{
				iTimeTemp = 0;
			}
			
			m_iClampTime = iTimeTemp;
		}
		
		/// <summary> get NotityPrinterResponse Handler</summary>
		/// <returns>NotifyPrinterResponse Handler</returns>
		public virtual NotifyPrinterResponse GetPrinterResponseHandler()
		{
			return new NotifyPrinterResponse(NotifyPrinterResponse);
		}
		
		/// <summary> if flag on,interrupt wait for prepare complete. </summary>
		/// <param name="value">Priority attribute.</param>
		public virtual void  SetPreScanCancel(bool value)
		{
			// The pulse wakes WaitInformationResponse so that the cancel takes effect before its
			// timeout ends.
			lock (m_objWaitInfo)
			{
				m_bPreScanCancel = value;
				System.Threading.Monitor.Pulse(m_objWaitInfo);
			}
			return;
		}
		
		/// <summary> Generates a instance of a Scanning control class.</summary>
		/// <param name="objPort">Port class </param>
		/// <param name="objState">A printer status management class </param>
		/// <param name="objCapStruct">Capacity information on a scan </param>
		public virtual void  InitializeInstance(BasePortControl objPort, BaseCheckState objState, ScanCapStruct objCapStruct)
		{
			m_objCapStruct = (ScanCapStruct)objCapStruct.Clone();
			m_objCurrentSetting = new ScanSettingStruct();
			
			if (m_objCapStruct.GetSupportStorage())
			{
				// Models with storage use 0xFFFF as the ID of a plain scan, and the others use 1.
				m_iDefaultID = 0xFFFF;
			}
			else
			{
				m_iDefaultID = 1;
			}
			
			if (m_objCapStruct.GetSupportBinary())
			{
				m_objAnalyzer = new BinaryPacketAnalyzer();
			}
			else
			{
				m_objAnalyzer = new AsciiPacketAnalyzer();
			}
			
			m_objWriteLock = new Object();
			m_objWriteWait = new Object();
			m_objWaitInfo = new Object();
			
			//// The attribute declaration of arguments
			m_objState = objState;
			m_objPort = objPort;
			
			//// The port is added to a port event
			m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);
			m_objPort.PortEvent += new CommPortOccurred(CommPortOccurred);
			
			//// A scan thread class is generated
			m_objThread = new ScanProcessThread();
			m_objThread.InitializeThread(this);
			
			//// A scan thread is started
			m_objThread.StartThread();
		}
		
		/// <summary> Delete an instance of a Scanning control class.</summary>
		public virtual void  DeleteInstance()
		{
			//// A scan thread class is deleted
			m_objThread.StopThread();
			m_objThread = null;
			
			//// The port is deleted from a port event
			m_objPort.PortEvent -= new CommPortOccurred(CommPortOccurred);
			m_objPort.SendEvent -= new CommSendOccurred(CommSendOccurred);
			m_objPort = null;
			
			//// It disconnects on the attribute declaration of each argument at null.
			m_objState = null;
			
			m_objAnalyzer.DeleteInstance();
			m_objAnalyzer = null;
			
			m_objWriteLock = null;
			m_objWriteWait = null;
			m_objWaitInfo = null;
		}
		
		#region Interface ISscan
		
		/// <summary> Output the packet data to the printer</summary>
		/// <param name="abyData">Data to be sent</param>
		/// <param name="bFlow">Is input to be processed continuously?</param>
		/// <param name="bExclusive">Is the exclusion of the port necessary?</param>
		public virtual void  Output(byte[] abyData, bool bFlow, bool bExclusive)
		{
			lock (this)
			{
				//// Whether scanner scan processing is carried out is checked
				CheckScanning();
				
				//// Output data to a port
				OutputData(abyData, bFlow, bExclusive);
			}
		}
		
		/// <summary> Start processing scan.</summary>
		/// <exception cref="ScanException">ScanException Some error occurred</exception>
		public virtual void  Scan()
		{
			lock (this)
			{
				//// Whether scanner scan processing is carried out is checked
				CheckScanning();
				
				//// The error is already sent at the time of M_objCurrentSetting = objSetting.Clone();.  Cloning
				ScanSettingStruct objSettingLocal = (ScanSettingStruct)m_objCurrentSetting.Clone();
				
				//// Meaning of Storage not to carry out is assumed
				objSettingLocal.SetStorage(false);
				objSettingLocal.SetID(m_iDefaultID);
				
				//// A thread is started and scan processing is started
				m_objThread.StartScan(objSettingLocal);
			}
		}
		
		/// <summary> Carry out prescan processing.</summary>
		/// <param name="iSlipSide">The orientation of the inserted check </param>
		/// <exception cref="ScanException">ScanException Some error occurred </exception>
		public virtual void  PreScan(int iSlipSide)
		{
			lock (this)
			{
				//// Whether scanner scan processing is carried out is checked
				CheckScanning();
				
				//// A check is selected
				int iSlipSideLocal = iSlipSide;
				if (iSlipSideLocal != UposConst.PTR_SS_SLIP_FACEUP && iSlipSideLocal != UposConst.PTR_SS_SLIP_FACEDOWN)
				{
					iSlipSideLocal = UposConst.PTR_SS_SLIP_FACEUP;
				}
				
				//// A check is sent out until halfway and it stops
				SelectActiveSheet(3);
				
				//// The information for [prescanning] is acquired
				try
				{
					PreScanImage();
					
					//// A check is again sent out and it stops in a front end
					SelectActiveSheet(iSlipSideLocal);
				}
				catch (ScanException e)
				{
					//// Reset processing of an exception is carried out
					m_objScanningSetting = (ScanSettingStruct)m_objCurrentSetting.Clone();
					m_objScanningSetting.SetType(UposConst.PTR_SS_SLIP);
					m_objThread.ResumeThread();
					throw e;
				}
				
				//// Prescan preservation
				m_bPreScanExec = true;
			}
		}
		
		/// <summary> Carry out scan processing and store an image.</summary>
		/// <param name="iID">The number for storages </param>
		/// <exception cref="ScanException">ScanException Some error occurred </exception>
		public virtual void  Store(int iID)
		{
			lock (this)
			{
				//// Whether scanner scan processing is carried out is checked
				CheckScanning();
				
				//// The error is already sent at the time of M_objCurrentSetting = objSetting.Clone();.  Cloning
				ScanSettingStruct objSettingLocal = (ScanSettingStruct)m_objCurrentSetting.Clone();
				
				objSettingLocal.SetStorage(true);
				objSettingLocal.SetID(iID);
				
				//// A thread is started and scan processing is started
				m_objThread.StartScan(objSettingLocal);
			}
		}
		
		/// <summary> A content image is read and scan processing is carried out.</summary>
		/// <param name="iID">The number for storages</param>
		/// <exception cref="ScanException">ScanException Some error occurred</exception>
		public virtual void  Retrieve(int iID)
		{
			lock (this)
			{
				//// Whether scanner scan processing is carried out is checked
				CheckScanning();
				
				ScanSettingStruct objSettingLocal = new ScanSettingStruct();
				
				objSettingLocal.SetID(iID);
				objSettingLocal.SetType(UposConst.PTR_SS_CONTENT);
				
				//// Default: SIDE_1
				objSettingLocal.SetSide(0);
				
				//// A thread is started and scan processing is started
				m_objThread.StartScan(objSettingLocal);
			}
		}
		
		/// <summary> Acquisition ->The capacity information on the content memory of a
		/// printer is set up through SetFreeMemorySize.</summary>
		/// <exception cref="ScanException">ScanException Some error occurred</exception>
		public virtual void  UpdateFreeMemorySize()
		{
			lock (this)
			{
				//// Whether scanner scan processing is carried out is checked
				CheckScanning();
				
				//// Free capacity of the content memory(IMT) is acquired
				byte[] abyData = new byte[]{0x1D, 0x28, 0x47, 0x02, 0x00, 0x47, 0x30};
				InitializeWaitInformation(2);
				
				OutputData(abyData, true, false);
				
				byte[] abyMemoryInfo = WaitInformationResponse(10000);
				
				if (abyMemoryInfo == null)
				{
					throw new ScanException(ScanException.TIMEOUT_ERROR);
				}
				
				// The reply must have at least 4 bytes and type 'A' at index 1. Bytes 2 up to the
				// one before last are decimal digits, and the final byte is excluded.
				if (abyMemoryInfo.Length < 4 || abyMemoryInfo[1] != 0x41)
				{
					throw new ScanException(ScanException.FAILURE, "Failed to obtain the information.");
				}
				
				int iFreeMemory = 0;
				int iSize = abyMemoryInfo.Length - 1;
				// Each byte adds its low nibble as the next decimal digit. For example, digits
				// 0x31 0x32 0x38 give 128. Long replies can overflow int silently.
				for (int ii = 2; ii < iSize; ii++)
				{
					iFreeMemory *= 10;
					iFreeMemory += abyMemoryInfo[ii] & 0x0F;
				}
				
				m_iFreeMemorySize = iFreeMemory;
			}
		}
		
		/// <summary> Acquisition ->The list character string of the names of the storage contents is
		/// set up through SetStorageList. Each name is divided by a comma.</summary>
		/// <exception cref="ScanException">ScanException Some error occurred </exception>
		public virtual void  UpdateStorageList()
		{
			lock (this)
			{
				//// Whether scanner scan processing is carried out is checked
				CheckScanning();
				
				//// The name of each content image is acquired repeatedly
				MemoryStream objBuf = new MemoryStream();
				
				ScanException excep = null;
				int iDataSize = 0;
				bool bLoop = true;
				byte[] abyAnswer = null;
				byte[] abyReturn = new byte[]{0x1D, 0x28, 0x47, 0x04, 0x00, 0x46, 0x30, 0x49, 0x44};
				
				// Blocks are requested repeatedly, and each block after the first is requested by
				// sending ACK. A timeout or short reply switches the closing byte to CAN.
				while (bLoop)
				{
					InitializeWaitInformation(3);
					
					OutputData(abyReturn, true, true);
					
					abyAnswer = WaitInformationResponse(10000);
					
					if (abyAnswer == null)
					{
						excep = new ScanException(ScanException.TIMEOUT_ERROR);
						abyReturn = m_abyResponseCAN;
						break;
					}
					
					if (abyAnswer.Length < 4)
					{
						excep = new ScanException(ScanException.FAILURE, "Failed to obtain the information.");
						abyReturn = m_abyResponseCAN;
						break;
					}
					
					// The payload is bytes 3 up to the one before last, so 4 bytes of framing are
					// removed from each block. For example, a 10-byte block gives 6 bytes.
					iDataSize = abyAnswer.Length - 4;
					objBuf.Write(abyAnswer, 3, iDataSize);
					
					// The byte at index 2 set to 0x40 marks the last block.
					if (abyAnswer[2] == 0x40)
					{
						//// When it is the last block, it stops.
						bLoop = false;
					}
					
					abyReturn = m_abyResponseACK;
				}
				
				//// Communication is ended
				OutputData(abyReturn, true, false);
				
				if (excep != null)
				{
					throw excep;
				}
				
				//// It converts a format for output of the mngr class
				byte[] abyFirst = objBuf.ToArray();
				
				char[] arrChars = new char[abyFirst.Length];
				new ASCIIEncoding().GetDecoder().GetChars(abyFirst, 0, abyFirst.Length, arrChars, 0);
				
				String strContents = new System.String(arrChars);
				
				// Names are separated by 0x1F on the wire. These become commas, and one trailing
				// comma is then removed, so an empty list stays "".
				strContents = strContents.Replace((char) 0x1F, ',');

				if (strContents.EndsWith(","))
				{
					strContents = strContents.Substring(0, (strContents.Length - 1) - (0));
				}
				
				m_strStorageList = strContents;
			}
		}
		
		/// <summary> Stop scan processing.</summary>
		public virtual void  Cancel()
		{
			lock (this)
			{
				//// It confirms whether scanner scan processing has been carried out.
				if (m_objThread.IsScanning())
				{
					//// The scan demand thread is stopped
					m_objThread.CancelScan();
				}
			}
		}
		
		/// <summary> Reset a scanning control class.</summary>
		public virtual void  ResetScanProcess()
		{
			lock (this)
			{
				//// Scanner scan processing is checked.
				if (m_objThread.IsScanning())
				{
					return ;
				}
				
				m_objScanningSetting = null;
				m_objAnalyzer.Reset();
				m_bPreScanExec = false;

            }
		}
		
		/// <summary> Specify the waiting time till a printer starts scan data transmission.</summary>
		/// <param name="iFirstBlock">Waiting time till a printer starts transmission. </param>
		/// <param name="iPacket">Maximum waiting time of packet waiting. </param>
		public virtual void  SetReadTimeout(int iFirstBlock, int iPacket)
		{
			m_objThread.SetTimeout(iFirstBlock, iPacket);
		}
		
		/// <summary> Set up the content used for the following scan processing.</summary>
		/// <param name="objSetting">A setting scan content </param>
		public virtual void  SetScanSetting(ScanSettingStruct objSetting)
		{
			lock (this)
			{
				m_objCurrentSetting = (ScanSettingStruct)objSetting.Clone();
			}
		}
		
		/// <summary> Receive a response notified from the printer and hand it to the scan processing.</summary>
		/// <param name="printerResponseEvent">The response event of the printer </param>
		public virtual void  NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
		{
			int iResponseType = printerResponseEvent.GetResponseType();
			
			//// Scan data packet
			if (iResponseType == RESPONSE_SCAN_DATA && m_objThread.IsScanning())
			{
				bool bError = false;
				if (printerResponseEvent.GetInputError() == INPUT_ERROR_OCCURRED)
				{
					bError = true;
				}
				m_objThread.SetPacketData(printerResponseEvent.GetResponseByteArray(), bError);
				m_bReceiveError = false;
				return ;
			}
			
			//// Response for Get Infomation
			if (iResponseType == RESPONSE_SCAN_INFORMATION || iResponseType == RESPONSE_INFORMATION)
			{
				if (m_objThread.IsScanning() && m_bReadStart && printerResponseEvent.GetInputError() == INPUT_ERROR_OCCURRED)
				{
					m_objThread.SetPacketData(null, true);
				}
				m_bReceiveError = false;
				AnalyzeScanInformationData(printerResponseEvent.GetResponseByteArray());
				return ;
			}
			
			if (iResponseType == RESPONSE_STATUS && m_objThread.IsScanning() && m_bReadStart)
			{
				//// The scan is stopped when the printer is turned off
				int iStatus = printerResponseEvent.GetResponseInt();
				// Offline or power-off during the read cancels the scan. m_bPowerOFF makes cancel
				// and end processing report the error instead of sending CAN.
				if (iStatus == STATUS_OFFLINE || iStatus == STATUS_POWER_OFF)
				{
					m_bPowerOFF = true;
					m_objThread.CancelScan();
					return ;
				}
			}
			else if (iResponseType == RESPONSE_ERROR)
			{
				if (m_objThread.IsScanning() && m_bReadStart && printerResponseEvent.GetInputError() == INPUT_ERROR_OCCURRED)
				{
					m_objThread.SetPacketData(null, true);
				}
				m_bReceiveError = false;
				return ;
			}
			else if (iResponseType == RESPONSE_COMM_ERROR && m_objThread.IsScanning() && m_bReceiveError)
			{
				//// A port error is notified as a receive error
				m_objThread.SetPacketData(null, true);
				m_bReceiveError = false;
			}
		}
		
		/// <summary> Receive the result of a data output.</summary>
		/// <param name="commSendEvent">The result event of a data output </param>
		public virtual void  CommSendOccurred(CommSendEvent commSendEvent)
		{
			lock (m_objWriteWait)
			{
				// The result type and flag are written under the same monitor that WaitOutput
				// waits on, so the waiter sees both values together.
				m_iOutputResult = commSendEvent.GetType();
				m_bOutputResult = true;
				System.Threading.Monitor.Pulse(m_objWriteWait);
			}
		}
		
		/// <summary> Receive a port event.</summary>
		/// <param name="commPortEvent">The port event </param>
		public virtual void  CommPortOccurred(CommPortEvent commPortEvent)
		{
			m_bReceiveError = true;
		}
		
		/// <summary> Pretreatment required to carry out scan processing is carried out.  Based on
		/// contents specified with objSetting, a scanner scan setting demand, Prescan, The
		/// demand of scan demand is carried out in order.</summary>
		/// <param name="objSetting">A setting scan content </param>
		/// <exception cref="ScanException">ScanException Some error occurred </exception>
		public virtual void  StartScanProcess(ScanSettingStruct objSetting)
		{
			m_bReceiveError = false;

			byte[] abyData = null;
			m_objScanningSetting = objSetting;
			int iScanType = objSetting.GetType();
			
			// The order is format, setting or retrieve, sheet positioning, feasibility check,
			// optional prescan, and then the scan request last. The request must follow everything
			// the printer needs to be ready.
			abyData = CreateReceiveFormatCommand();
			OutputData(abyData, true, true);
			
			if (iScanType == UposConst.PTR_SS_CONTENT)
			{
				abyData = CreateRetrieveCommand(objSetting);
			}
			else
			{
				abyData = CreateSettingCommand(objSetting);
				OutputData(abyData, true, true);
				abyData = CreateScanCommand(objSetting);
			}
			
			m_objAnalyzer.InitializeAnalyzer(objSetting);
			
			//// Scanner state distinction
			//// -> Send and, in the case of binary, are the response which arrived in
			////    advance before confirming a status actually.
			switch (iScanType)
			{
				
				case UposConst.PTR_SS_SLIP: 
					SelectActiveSheet(3);
					break;
				
				case UposConst.PTR_SS_DOCUMENT: 
					SelectActiveSheet(4);
					break;
				}
			
			//// Condition distinction in insertion/being [ which is able to scan ]
			CheckScanFeasible(objSetting);
			
			//// processing of a prescan is performed.
			if (iScanType == UposConst.PTR_SS_SLIP)
			{
				if (objSetting.GetPreScan())
				{
					//// PreScanImage need checkPreScanCancel cancel wait.
					PreScanImage();
				}
			}
			
			//// A scan demand is carried out
			OutputData(abyData, true, true);
			
			// Set only after the scan request is out. Status, error and port-error responses
			// before this point are not handed to the thread as receive errors.
			m_bReadStart = true;
		}
		
		/// <summary> Acquire the data packet read from a printer, and carries out sequential
		/// processing.  It will send on ACK/CAN according to the resultant for data
		/// acquisition if it judges as the last block, it will acquire image data
		/// and a setup result, and will notify a user of it by carrying out an
		/// event.</summary>
		/// <param name="abyData">Data packet </param>
		/// <returns> Success=1, Retry=2, Failure=0
		/// </returns>
		public virtual int ReceiveDataPacket(byte[] abyData)
		{
			int iFuncResult = 0;
			int iReturn = 1;
			byte[] abyReturn = m_abyResponseACK;
			
			//// A data packet is successively analyzed with a data analysis class.
			iFuncResult = m_objAnalyzer.AnalyzePacketData(abyData);
			
			switch (iFuncResult)
			{
				
				case ScanConst.CHECK_ANALYZE_ERROR: 
					
					//// In the case of error(retry judging) , while sending out a
					//// response for continuation, it notifies a data inquiry of
					//// an error by an event.  Retry judges whether it might retry
					//// (setting).
					if (NotifyError(m_objAnalyzer.GetResult()) == ERROR_RESPONSE_CONTINUE)
					{
						iReturn = 1;
					}
					else
					{
						iReturn = 2;
					}
					break;
				
				
				case ScanConst.CHECK_ANALYZE_NEXT: 
					
					//// If it is an intermediate part block, while sending out a
					//// response for continuation, it will be equal to waiting for
					//// data arrivals next time.
					iReturn = 1;
					break;
				
				
				case ScanConst.CHECK_ANALYZE_END: 
					
					//// At the time of the reception group, a complete sense response is
					//// sent out, and image data is acquired at the same time a setup
					//// result is acquired.
					//// Scan end is notified to a user by an event.
					//// It is assumed that the response was already received also to a
					//// binary described at the time of prescan.
					iReturn = 0;
					// On the final block CAN is sent instead of ACK. NotifyScanEnd runs once,
					// after the send.
					abyReturn = m_abyResponseCAN;
					break;
				
				
				default: 
					
					//// * Though it does not come, CASE statement is carried out to
					//// assignment's processing in order to attach for the time being
					//// and smooth operation at the time of the future change.
					iReturn = 0;
					break;
				}
			
			//// A response for continuation (ACK) is sent out.
			//// Error consumption is carried out by the timeout.
			if (iReturn != 2)
			{
				try
				{
					OutputData(abyReturn, false, true);
				}
				catch (ScanException)
				{
				}
			}
			
			//// ** Consideration about the timing of this area sends out an item at last
			////    sendout of a continuation response as [ when sense is /OK].
			if (iReturn == 0)
			{
				//// scan end of setting time
				NotifyScanEnd(m_objAnalyzer.GetImageData());
			}
			
			return iReturn;
		}
		
		/// <summary> Acquire the data packet read from a printer, and carries out sequential
		/// processing.  It will send on ACK/CAN according to the resultant for data
		/// acquisition if it judges as the last block, it will acquire image data
		/// and a setup result, and will notify a user of it by carrying out an
		/// event.</summary>
		/// <returns> Success=1, Retry=2, Failure=0 </returns>
		public virtual int ReceiveErrorPacket()
		{
			//// In the case of error(retry judging) , while sending out a
			//// response for continuation, it notifies a data inquiry of
			//// an error by an event.  Retry judges whether it might retry
			//// (setting).
			int iReturn = 2;

			// Only a RETRY answer from the event handler sends NAK and continues. Any other
			// answer, or a failed NAK, returns 2 and cancels the scan.
			if (NotifyError(SCAN_ERROR_RECEIVE) == ERROR_RESPONSE_RETRY)
			{
				try
				{
					OutputData(m_abyResponseNAK, false, true);
					iReturn = 1;
				}
				catch (ScanException)
				{
				}
			}
			return iReturn;
		}
		
		/// <summary> Response=A cancel request is received when and carries out cancel processing
		/// of the addition set as the time or an output image.</summary>
		public virtual void  CancelScanProcess()
		{
			m_bPreScanExec = false;
			if (m_bPowerOFF)
			{
				NotifyError(SCAN_ERROR_POWEROFF);
			}
			else
			{
				try
				{
					OutputData(m_abyResponseCAN, false, true);
					
					byte[] abyCommand = m_abyCancelInsert;
					
					// Before data reception has started, a document scan is cancelled with the
					// card variant of the insert-cancel command.
					if (m_objScanningSetting != null && !m_bReadStart)
					{
						//// Distinction of A card/check while observation is canceled
						if (m_objScanningSetting.GetType() == UposConst.PTR_SS_DOCUMENT)
						{
							abyCommand = m_abyCancelInsertCard;
						}
					}

					OutputData(abyCommand, false, true);
				}
				catch (ScanException)
				{
				}
			}
		}
		
		/// <summary> It sends off and it ends to an issue at the last of scan processing
		/// (acquisition of the response for ERR_IMD a continuous response after
		/// reception of image data).</summary>
		public virtual void  EndScanProcess()
		{
			m_bReadStart = false;

			// After a power-off no feed command is sent. Only exclusion is released and the flag
			// is reset for the next scan.
			if (m_bPowerOFF)
			{
				if (m_bPortExclusive)
				{
					ExclusivePort(false);
				}
				m_bPowerOFF = false;
				return ;
			}
			
			if (m_objScanningSetting == null)
			{
				return ;
			}
			
			int iScanType = m_objScanningSetting.GetType();
			
			//// Transportation of a check sheet is ended
			if (iScanType == UposConst.PTR_SS_SLIP || iScanType == UposConst.PTR_SS_DOCUMENT)
			{
				SelectActiveSheet(UposConst.PTR_S_UNKNOWN);
			}
			else if (m_bPortExclusive)
			{
				ExclusivePort(false);
			}
		}
		
		/// <summary> It notifies at the time of reception timeout.  Reception timeout generates a
		/// fault event and notifies a user.</summary>
		public virtual void  NotifyReceiveTimeout()
		{
			NotifyError(SCAN_ERROR_TIMEOUT);
		}
		
		/// <summary> It notifies at the time of cancellation.</summary>
		public virtual void  NotifyCanceled()
		{
			//// It is used as emergency stop.
			NotifyError(SCAN_ERROR_CANCELED);
		}
		
		#endregion
		
		/// <summary> It confirms whether scanner scan processing has been carried out.</summary>
		/// <exception cref="ScanException">Throws when scan processing is carried out </exception>
		protected virtual void  CheckScanning()
		{
			if (m_objThread.IsScanning())
			{
				throw new ScanException(ScanException.IN_PROCESS, "Under scanning.");
			}
		}
		
		/// <summary> Output the packet data to the printer</summary>
		/// <param name="abyData">Data to be sent</param>
		/// <param name="bFlow">Is input to be processed continuously?</param>
		/// <param name="bNeedExclusive">Is the exclusion of the port necessary?</param>
		/// <exception cref="ScanException">
		/// * When port output processing caused an exception
		/// * When a state(ResultCode != Success) was answered, when SendEvent is
		/// generated
		/// </exception>
		protected virtual void  OutputData(byte[] abyData, bool bFlow, bool bNeedExclusive)
		{
			lock (m_objWriteLock)
			{
				bool bResetExclusive = false;
				byte[] abyOutput = abyData;
				
				////  When port exclusion isn't obtained.
				if (!m_bPortExclusive)
				{
					//// -> It adds printer selection which is necessary in order to control
					////    scanner functions behind.
					abyOutput = new byte[m_abySelectPrinter.Length + abyData.Length];
					Array.Copy(m_abySelectPrinter, 0, abyOutput, 0, m_abySelectPrinter.Length);
					Array.Copy(abyData, 0, abyOutput, m_abySelectPrinter.Length, abyData.Length);
				}
				
				//// If it is not exclusive yet whenever exclusive control is necessary, its
				//// port will be exclusive relation.
				if (!m_bPortExclusive & bNeedExclusive)
				{
					ExclusivePort(bNeedExclusive);
					bResetExclusive = true;
				}
				
				//// Waiting [ How long ] the value at the time of writing Second it becomes
				//// is a value.
				//// (1 second when 0 is specified in 100ms units)
				int iWaitTime = 1;
				
				//// It notifies recovery to the busy by an event at the time of writing in
				//// non-flow mode.
				if (!bFlow)
				{
					iWaitTime = 100;
				}
				
				//// A transmission result is prepared.
				m_iOutputResult = SEND_RESULT_EXCEPTION;
				m_bOutputResult = false;
				
				try
				{
					//// A port is output given
					try
					{
						m_objPort.WritePort(abyOutput, abyOutput.Length, 0, iWaitTime, this);
						
						//// It waits till a response by the communication result event at the
						//// OnPortEvent after that reaches.
					}
					catch (CommControlException ec)
					{
						throw new ScanException(ScanException.ERROR, ec);
					}
					
					if (WaitOutput(10000) == SEND_RESULT_FAILURE)
					{
						//// If i/o error occurs
						throw new ScanException(ScanException.IO_ERROR);
					}
					
					//// In the case of the processing after the exclusion of an issue
					//// processing only not being exclusive since before, it releases also
					//// exclusive control.
					if (m_bPortExclusive && !bNeedExclusive)
					{
						ExclusivePort(bNeedExclusive);
					}
				}
				catch (ScanException ec2)
				{
					//// If only exist exclusive control here and exception generating, it will
					//// cancel exclusive control.
					if (bResetExclusive)
					{
						//// Even if it falls, it doesn't mind.
						try
						{
							ExclusivePort(false);
						}
						catch (ScanException)
						{
						}
					}
					
					throw ec2;
				}
			}
		}
		
		/// <summary> Wait till an addition result is notified of through OutputData the asynchronous
		/// demand of data output.</summary>
		/// <returns> Result type value </returns>
		protected virtual int WaitOutput(int iTimeout)
		{
			int iResult = 0;
			// Deadline is computed once in milliseconds so that spurious wakeups or interrupts
			// only shorten the next wait and never extend the total beyond iTimeout. If the
			// deadline passes with no send event, the result stays at SEND_RESULT_EXCEPTION as
			// prepared by OutputData.
			long lWaitEnd = (System.DateTime.Now.Ticks - DateTime.MinValue.Ticks) / 10000 + iTimeout;
			
			long lWaitTemp = 0;
			
			lock (m_objWriteWait)
			{
				// The flag is checked before every wait, so a CommSendOccurred pulse that arrives
				// before this thread enters the monitor is not lost.
				while (!m_bOutputResult)
				{
					//// Remaining time measurement
					lWaitTemp = lWaitEnd - ((System.DateTime.Now.Ticks - DateTime.MinValue.Ticks) / 10000);
					if (lWaitTemp <= 0)
					{
						break;
					}
					try
					{
						System.Threading.Monitor.Wait(m_objWriteWait, System.TimeSpan.FromMilliseconds(lWaitTemp));
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
				
				iResult = m_iOutputResult;
			}
			
			return iResult;
		}
		
		/// <summary> It exclusively resolves with ExclusivePort by OpenOrClaim and the Close method.</summary>
		/// <param name="bExclusive">If it is TRUE, it will become exclusive, otherwise, will let
		/// exclusion pass.
		/// </param>
		/// <exception cref="ScanException">
		/// * It is raised when a port operation is unusual.
		/// * Though are likely [ attribute processing / HardwareError as other mistakes in
		/// operation in 02/5070 ] in respect of the present specification, Most of is
		/// registered in the column of CommSendEvent.
		/// * It doesn't exist in the column of the event in CommPortEvent since shown in
		/// FALSE from ExclusivePort, too.
		/// </exception>
		protected virtual void  ExclusivePort(bool bExclusive)
		{
			try
			{
				m_objPort.ExclusivePort(bExclusive, this);
			}
			catch (CommControlException e)
			{
				throw new ScanException(ScanException.ERROR, e);
			}
			
			// The flag changes only after the port call succeeds, so on failure it keeps
			// reflecting the port's actual state.
			m_bPortExclusive = bExclusive;
		}
		
		/// <summary> processing of the response for Get Infomation is performed and applicable
		/// processing is carried out if a packet corresponds.</summary>
		/// <param name="abyData">Add response packet The utility class reference</param>
		protected virtual void  AnalyzeScanInformationData(byte[] abyData)
		{
			lock (m_objWaitInfo)
			{
				byte byType = 0;
				int iSS = 1;
				// The value set by InitializeWaitInformation selects which response byte is
				// accepted. 1 is prescan, 2 is free memory, 3 is the storage list and 4 is
				// condition. Any other value, including 0 after a match, ignores all packets.
				switch (m_iWaitInfoType)
				{
					
					case 4: 
						//// Response for condition ':'
						byType = (byte) ':';
						break;
					
					case 1: 
						//// Response for prescan '@'
						byType = (byte) '@';
						break;
					
					case 2: 
						//// The amount of a flash memory 'A'
						byType = (byte) 'A';
						break;
					
					case 3: 
						//// The attribution name of a content 'v'
						byType = (byte) 'v';
						break;
					}
				
				//// A response packet is checked.
				if (byType != 0)
				{
					// The type byte sits at index 1. Packets of another type are dropped, so an
					// unrelated information response never completes the wait.
					if (abyData.Length > iSS)
					{
						if (abyData[iSS] == byType)
						{
							//// Reception data is saved and it is made to finish waiting
							//// for reception.
							m_abyInfoData = abyData;
							// The wait type is cleared once a packet is accepted, so a second
							// matching packet cannot overwrite the saved data before the waiter
							// reads it.
							m_iWaitInfoType = 0;
							System.Threading.Monitor.Pulse(m_objWaitInfo);
						}
					}
				}
			}
		}
		
		/// <summary> The standby object of Get Infomation is initialized.</summary>
		/// <param name="iWaitType">Type value of a Scan Infomation response to wait </param>
		protected virtual void  InitializeWaitInformation(int iWaitType)
		{
			// The stored data is cleared before the request goes out. A reply that arrives between
			// output and wait is therefore kept rather than discarded.
			lock (m_objWaitInfo)
			{
				m_abyInfoData = null;
				m_iWaitInfoType = iWaitType;
			}
		}
		
		/// <summary> It waits till a response for Get Infomation is carried out time designated lTimeout
		/// and it arrives.</summary>
		/// <param name="lTimeout">Timeout interval with which it wants to wait for a response </param>
		/// <returns> The addition response packet when responded, null when halfway though time out
		/// </returns>
		protected virtual byte[] WaitInformationResponse(long lTimeout)
		{
			// This overload turns every ScanException, including a prescan cancel, into null.
			// Callers then tell a cancel from a timeout by reading m_bPreScanCancel.
			try
			{
				return WaitInformationResponse(lTimeout, null);
			}
			catch (ScanException)
			{
			}
			return null;
		}
		
		/// <summary> It waits till a response for Get Infomation is carried out time designated lTimeout
		/// and it arrives.</summary>
		/// <param name="lTimeout">Timeout interval with which it wants to wait for a response </param>
		/// <param name="objState">Devicestate container class(Only if it is not in use, it will be
		/// Null) </param>
		/// <returns> The addition response packet when responded, null when halfway though time out </returns>
		/// <throws>  ScanException </throws>
		protected virtual byte[] WaitInformationResponse(long lTimeout, BaseCheckState objState)
		{
			byte[] abyReturn = null;
			
			//// End time calculation
			long lWaitEnd = ((System.DateTime.Now.Ticks - DateTime.MinValue.Ticks) / 10000) + lTimeout;
			
			long lWaitTemp = lTimeout;
			
			lock (m_objWaitInfo)
			{
				while (m_abyInfoData == null)
				{
					//// Remaining time measurement
					lWaitTemp = lWaitEnd - ((System.DateTime.Now.Ticks - DateTime.MinValue.Ticks) / 10000);
					
					//// Timeout processing
					if (lWaitTemp < 50)
					{
						break;
					}
					
					//// Cancel processing of a prescan
					if (m_bPreScanCancel)
					{
						if (objState != null && objState.GetCheckMode() == CHECK_MODE_APS)
						{
							//// At the time of an overhead inserter
							throw new ScanException(ScanException.PRESCANCANCEL);
						}
						//// At the time of the past inserter etc.
						throw new ScanException(ScanException.CANCELED, "Canceled by Pullout");
					}
					
					//// Taking in period processing
					if (objState != null)
					{
						//// PrinterState confirmation
						try
						{
							objState.ConfirmCondition(CONFIRM_PRIORITY);
						}
						catch (jp.co.mivolix.uposcommon.IllegalParameterException)
						{
						}
						catch (PrinterStateException ec)
						{
							throw new ScanException(ScanException.PRINTER_ERROR, ec);
						}
						
						//// Waiting time for shortening for arrival confirmation of a response
						lWaitTemp = 100;
					}
					
					try
					{
						System.Threading.Monitor.Wait(m_objWaitInfo, System.TimeSpan.FromMilliseconds(lWaitTemp));
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
				
				abyReturn = m_abyInfoData;
			}
			
			return abyReturn;
		}
		
		/// <summary> Carry out scanjob end processing .</summary>
		/// <param name="objImageData">The scan image data at the time of a success </param>
		protected virtual void  NotifyScanEnd(ScanImageDataStruct objImageData)
		{
			ScanImageDataStruct[] aryImageData = new ScanImageDataStruct[1];
			aryImageData[0] = objImageData;
			
			ScanCompleteEvent objEvent = new ScanCompleteEvent(this, aryImageData);
			
			if (ScanComplete != null)
			{
				ScanComplete(objEvent);
			}
			
			m_bPreScanExec = false;
		}
		
		/// <summary> Carry out scan error notice processing.</summary>
		/// <param name="iError">Error code </param>
		/// <returns> Return response value
		/// </returns>
		protected virtual int NotifyError(int iError)
		{
			ScanErrorEvent objEvent = null;
			objEvent = new ScanErrorEvent(this, iError, ERROR_LOCUS_INPUT);
			
			if (ScanError != null)
			{
				ScanError(objEvent);
			}
			
			return objEvent.GetErrorResponse();
		}
		
		/// <summary> The environmental condition in which scan processing is available is
		/// confirmed.</summary>
		/// <param name="objSetting">A setting scan content </param>
		/// <exception cref="ScanException">ScanException Some error occurred</exception>
		protected virtual void CheckScanFeasible(ScanSettingStruct objSetting)
		{
			int iScanType = objSetting.GetType();
			byte bCondition = 0;
			
			switch (iScanType)
			{
				
				case UposConst.PTR_SS_SLIP: 
					bCondition = 0x04;
					break;
				
				case UposConst.PTR_SS_DOCUMENT: 
					bCondition = 0x08;
					break;
				
				default: 
					return ;
				}
			
			byte[] abyAnswer = null;
			byte[] abyCondition = new byte[]{0x1D, 0x28, 0x47, 0x02, 0x00, 0x20, 0x30};
			
			InitializeWaitInformation(4);
			
			OutputData(abyCondition, true, true);
            try
            {
                abyAnswer = WaitInformationResponse(10000, m_objState);
            }
            catch (ScanException e) 
            { 
                //// When no sheet is inserted
                if (e.GetErrorCode() == ScanException.PRINTER_ERROR && ((PrinterStateException)e.GetThrowable()).GetErrorCode() == STATE_ERROR_NOT_INSERTED)
                {
                    String strMessage = null;
                    if (iScanType == UposConst.PTR_SS_SLIP)
                    {
                        strMessage = "Check paper is not inserted.";
                    }
                    else
                    {
                        strMessage = "Card is not inserted.";
                    }
                    throw new ScanException(ScanException.PRESCANCANCEL, strMessage);
                }
                throw e;
            }
            if (abyAnswer == null)
            {
                throw new ScanException(ScanException.TIMEOUT_ERROR);
            }
            // The condition byte is at index 2. Any bit in the mask for the scan type (0x04 slip,
            // 0x08 document) refuses the scan. A reply shorter than 3 bytes throws
            // IndexOutOfRangeException.
            if ((abyAnswer[2] & bCondition) != 0)
            {
                throw new ScanException(ScanException.IN_PROCESS, "Scanning cannot be executed under the current condition.");
            }
		}
		
		/// <summary> As a set-up of waiting for insertion, it will send [ which passes through ] a sheet to
		/// in front.</summary>
		/// <param name="iSheet">type of a check </param>
		protected virtual void  SelectActiveSheet(int iSheet)
		{
			bool bNeedExclusive = false;
			byte[] abyCommand = new byte[]{0x1D, 0x28, 0x47, 0x02, 0x00, 0x50, 0x02};
			
			switch (iSheet)
			{
				
				case UposConst.PTR_S_UNKNOWN: 
					//// Consideration about return for the original place (held only
					//// according to insertion), starting setting request (order before
					//// N series, or specification)
					abyCommand[6] = 0x02;
					break;
				
				case UposConst.PTR_S_SLIPONE: 
					//// To front
					abyCommand[5] = 0x30;
					abyCommand[6] = 0x04;
					break;
				
				case UposConst.PTR_S_SLIPTWO: 
					//// To fullness
					abyCommand[5] = 0x30;
					abyCommand[6] = 0x44;
					break;
				
				case 3: 
					// It is carried out for sending out the document fullness until
					// what kind of condition even at the time of insertion after prescanning
					// and prespecification carries out prescanning, prescanning has not been carried out, or is made inserting with a prescan when specification
					byte[] tmpArray1 = new byte[]{0x1B, 0x4A, 0x00, 0x1B, 0x66, 0x00, ((byte) (m_iClampTime / 100)), 0x1B, 0x63, 0x30, 0x04, 0x1D, 0x28, 0x47, 0x02, 0x00, 0x50, 0x20};
					abyCommand = tmpArray1;
					// Cases 3 and 4 send multi-command sequences that need the port held
					// exclusively, so no other output can interleave.
					bNeedExclusive = true;
					break;
				
				case 4: 
					// It is carried out for not being in the time of after [ while sending out a fullness document ] prescanning(taking in a sheet).
					byte[] tmpArray2 = new byte[]{0x1B, 0x4A, 0x00, 0x1D, 0x28, 0x47, 0x02, 0x00, 0x50, 0x10, 0x1D, 0x28, 0x47, 0x02, 0x00, 0x53, 0x30};
					abyCommand = tmpArray2;
					bNeedExclusive = true;
					break;
				}
			
			OutputData(abyCommand, true, bNeedExclusive);
		}
		
		/// <summary> processing which carries out prescanning is performed.</summary>
		/// <exception cref="ScanException">Throws when an error occurs (setting) </exception>
		protected virtual void  PreScanImage()
		{
			byte[] abyAnswer = null;
			
			byte[] abyCondition = new byte[]{0x1D, 0x28, 0x47, 0x02, 0x00, 0x43, 0x30};
			
			InitializeWaitInformation(1);
			
			OutputData(abyCondition, true, true);
			
			abyAnswer = WaitInformationResponse(10000);
			
			if (abyAnswer == null)
			{
				// A null answer with the cancel flag set means the wait was cut short by
				// SetPreScanCancel. The flag is cleared so the next prescan can wait normally.
				if (m_bPreScanCancel)
				{
					m_bPreScanCancel = false;
					throw new ScanException(ScanException.PRESCANCANCEL);
				}
				throw new ScanException(ScanException.TIMEOUT_ERROR);
			}
			
			// If Length is exactly 5, the first test is false and abyAnswer[5] is read past the
			// end, which throws IndexOutOfRangeException instead of ScanException.
			if (abyAnswer.Length < 5 || abyAnswer[5] != 0x40)
			{
				throw new ScanException(ScanException.FAILURE, "Failed prescanning.");
			}
		}
		
		/// <summary> Create a receive format setting demand of scan data data.</summary>
		/// <returns> The command data of a scanner
		/// </returns>
		protected virtual byte[] CreateReceiveFormatCommand()
		{
			//// <1C> <28> <67> <02> <00> <3C> <31 - ON/30 - 002>
			byte[] abyCommand = new byte[]{0x1C, 0x28, 0x67, 0x02, 0x00, 0x3C, 0x31};
			if (m_objCapStruct.GetSupportBinary())
			{
				//// For Binary
				abyCommand[6] = 0x30;
			}
			return abyCommand;
		}
		
		/// <summary> Create the command data of a scan area and a filter area from objSetting.</summary>
		/// <param name="objSetting">Setting value class </param>
		/// <returns> The command data of a scanner
		/// </returns>
		protected virtual byte[] CreateAreaSettingCommand(ScanSettingStruct objSetting)
		{
			//// A scan area and a filter area are set up at only an intermediate macro.
			if (m_objScanningSetting.GetType() != UposConst.PTR_SS_SLIP)
			{
				return new byte[0];
			}

			ByteArray objByteArray = new ByteArray();
			Rectangle r1 = Rectangle.Empty;
			byte[] abyCommand = null;
			
			//// <1C><28><67><05><00><29><__><__><__><__>
			//// The scan area
			abyCommand = new byte[]{0x1C, 0x28, 0x67, 0x05, 0x00, 0x29, 0x00, 0x00, 0x00, 0x00};
			
			r1 = objSetting.GetReadArea();
			
			if (r1 != Rectangle.Empty)
			{
				//// When a scan area is set up, rewrite a send format.
				abyCommand[6] = (byte) (r1.X & 0xFF);
				abyCommand[7] = (byte) (r1.Y & 0xFF);
				abyCommand[8] = (byte) ((r1.X + r1.Width) & 0xFF);
				abyCommand[9] = (byte) ((r1.Y + r1.Height) & 0xFF);
			}
			
			//// It adds to a send format to a command line......
			objByteArray.Append(abyCommand);
			
			//// <1C><28><67><02><00><38><ON/OFF>
			//// The command for filter area effectiveness/invalid [ transmission ]
			abyCommand = new byte[]{0x1C, 0x28, 0x67, 0x02, 0x00, 0x38, 0x00};
			
			objByteArray.Append(abyCommand);
			
			Rectangle[] ary = null;
			
			//// <1C><28><67><06><00><39><XX><__><__><__><__>
			//// Command transmission of each filter area
			ary = objSetting.GetFilterAreas();
			
			if (ary != null)
			{
				for (int i = 0, len = ary.Length; i < len; i++)
				{
					// An empty filter entry is skipped, but its index still counts. Entry i is
					// sent as filter number i+1, so numbers stay tied to array positions.
					if (ary[i] == Rectangle.Empty)
						continue;

					abyCommand = new byte[]{0x1C, 0x28, 0x67, 0x06, 0x00, 0x39, 0x00, 0x00, 0x00, 0x00, 0x00};
					abyCommand[6] = (byte) ((i + 1) & 0xFF);
					abyCommand[7] = (byte) (ary[i].X & 0xFF);
					abyCommand[8] = (byte) (ary[i].Y & 0xFF);
					abyCommand[9] = (byte) ((ary[i].X + ary[i].Width) & 0xFF);
					abyCommand[10] = (byte) ((ary[i].Y + ary[i].Height) & 0xFF);
					
					objByteArray.Append(abyCommand);
				}
			}
			
			return objByteArray.GetBytes();
		}
		
		/// <summary> Create the command data of a scan state from objSetting.</summary>
		/// <param name="objSetting">Setting value class </param>
		/// <returns> The command data of a scanner
		/// </returns>
		protected virtual byte[] CreateSettingCommand(ScanSettingStruct objSetting)
		{
			ByteArray objByteArray = new ByteArray();

            int iColor = objSetting.GetColor();
            int iFormat = objSetting.GetFormat();
			int iThreshold = objSetting.GetThreshold();
			bool bSharp = objSetting.GetSharpness();
			
			//// Scan unit selection(check/A card) setting
			objByteArray.Append(CreateSelectScanUnitCommand(objSetting));
			
			//// ** It was easier than making a similar subroutine.
			objByteArray.Append(CreateAreaSettingCommand(objSetting));
			
			//// scan resolution/gradation setting
			byte[] abyCommand = new byte[]{0x1C, 0x28, 0x67, 0x03, 0x00, 0x32, 0x30, 0x30};
			
            switch (iFormat)
            {
                case FORMAT_DPI300:
                    abyCommand[7] = 0x31;
                    break;
                case FORMAT_DPI600:
                    if (iColor == COLOR_MONOCHROME)
                    {
                        abyCommand[6] = 0x31;
                        abyCommand[7] = 0x30;
                    }
                    else
                    {
                        abyCommand[7] = 0x32;
                    }
                    break;
                case FORMAT_DPI200X300:
                    abyCommand[6] = 0x32;
                    abyCommand[7] = 0x31;
                    break;
            }
			
			objByteArray.Append(abyCommand);

			// Parsed as (not prescanned OR not monochrome) OR sharpness. The parameter command is
			// skipped only for a prescanned monochrome scan without sharpness.
			if ((!m_bPreScanExec || !(iColor == COLOR_MONOCHROME)) | bSharp)
			{
				//// Intensity/horizontal contour setting
				//// > When a prescan isn't carried out in the case of binary
				byte[] abyParameter = new byte[]{0x1C, 0x28, 0x67, 0x05, 0x00, 0x28, 0x30, 0x01, 0x31, 0x00};
                //// Gradation for gray scale
                if (iColor == COLOR_GRAYSCALE)
                {
                    abyParameter[7] = 0x08;
                }
                //// Horizontal contour intensification
                if (bSharp)
                {
                    abyParameter[8] = 0x32;
                }

				// Only the low 8 bits of the threshold are sent.
				abyParameter[9] = (byte) (iThreshold & 0xFF);
				objByteArray.Append(abyParameter);
			}
			
			return objByteArray.GetBytes();
		}
		
		/// <summary> Create start (background setup and/or foreground) command of scan from
		/// objSetting data.</summary>
		/// <param name="objSetting">Setting value class </param>
		/// <returns> The command data of a scanner
		/// </returns>
		protected virtual byte[] CreateScanCommand(ScanSettingStruct objSetting)
		{
			//// <1D><28><47><05><00><41><01><__><00-0031><__>
			byte[] abyCommand = new byte[]{0x1D, 0x28, 0x47, 0x05, 0x00, 0x41, 0x01, 0x00, 0x30, 0x30};
			
			int iID = objSetting.GetID();
			
			//// Makes Storage effective.
			if (objSetting.GetStorage())
			{
				abyCommand[8] = 0x31;
			}
			
			// The ID is sent little-endian in two bytes. For example, 0x1234 gives 0x34 then 0x12.
			// Bits above 16 are dropped, and the default 0xFFFF fits exactly.
			abyCommand[6] = (byte) (iID & 0xFF);
			abyCommand[7] = (byte) ((iID & 0xFF00) >> 8);
			
			return abyCommand;
		}

		/// <summary> Create the command data which reads a stored image from objSetting.</summary>
		/// <param name="objSetting">Setting value class </param>
		/// <returns> The command data of a scanner
		/// </returns>
		protected virtual byte[] CreateRetrieveCommand(ScanSettingStruct objSetting)
		{
			//// <1D><28><47><03><00><42><__><__>
			byte[] abyCommand = new byte[]{0x1D, 0x28, 0x47, 0x03, 0x00, 0x42, 0x01, 0x00};
			
			int iID = objSetting.GetID();
			
			abyCommand[6] = (byte) (iID & 0xFF);
			abyCommand[7] = (byte) ((iID & 0xFF00) >> 8);
			
			return abyCommand;
		}
		
		/// <summary> Create the command data of Scan Unit (check/A card) from objSetting.</summary>
		/// <param name="objSetting">Setting value class </param>
		/// <returns> The command data of a scanner
		/// </returns>
		protected virtual byte[] CreateSelectScanUnitCommand(ScanSettingStruct objSetting)
		{
			if (!m_objCapStruct.GetSupportCard())
			{
				return new byte[0];
			}

			//// Selection (check/A card) of a scan unit (2) 
			byte[] abyCommand = new byte[]{0x1C, 0x28, 0x67, 0x02, 0x00, 0x20, 0x30};
			
			if (objSetting.GetType() == UposConst.PTR_SS_DOCUMENT)
			{
				abyCommand[6] = 0x31;
			}
			
			return abyCommand;
		}
	}
}
