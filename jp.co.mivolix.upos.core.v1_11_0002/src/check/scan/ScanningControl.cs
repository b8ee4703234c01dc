namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	using System;
	using System.Drawing;
	using System.Text;
	using System.Threading;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	using jp.co.mivolix.pos.comm.v2_0002;
	using jp.co.mivolix.pos.comm.v3_0001;
	using CommSendEvent = jp.co.mivolix.pos.comm.v3_0001.CommSendEvent;
	using CommPortEvent = jp.co.mivolix.pos.comm.v3_0001.CommPortEvent;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
	using PrinterConst = jp.co.mivolix.upos.core.v1_11_0002.pntr.PrinterConst;

	/// <summary>
	///  <p>This class implements specific process of the scanning for the check scanners</p>
	///  <p>The object of this class is generated in ScanningControl.</p>
	/// </summary>
	public class ScanningControl : BaseScanningControl, BaseScanProcess
	{
		private ScanCompleteHandler   ScanCompleteEvent;
		private ScanErrorHandler      ScanErrorEvent;
		
		//----------------------------------------------------------------------
		//  Property Sharing Object
		//----------------------------------------------------------------------
		
		/// <summary> Object of the BaseCheckState class </summary>
		protected BaseCheckState m_objState = null;
		
		/// <summary> Object of the CommonPacketAnalyzer class </summary>
		protected CommonPacketAnalyzer m_objAnalyzer = null;
		
		/// <summary> Object of the BasePortControl class </summary>
		protected BasePortControl m_objPort = null;
		
		/// <summary> Object of the ScanCapStruct class </summary>
		protected ScanCapStruct m_objCapStruct = null;
		
		/// <summary> Object of the ScanProcessThread class </summary>
		protected ScanProcessThread m_objThread = null;
		
		/// <summary> Preliminary reading exec flag </summary>
		protected internal volatile bool m_bPreScanCancel = false;
		
		/// <summary> Begin prescan execution </summary>
		protected bool           m_bPreScanExec = false;
		
		/// <summary> Object of sync of print outputs </summary>
		protected object         m_objWriteLock = null;
		
		/// <summary> Object of sync of print output result confirmation </summary>
		protected object         m_objWriteWait = null;
		
		/// <summary> Object of sync of print output response confirmation </summary>
		/// <remarks> also use when executing preliminary reading </remarks>
		protected object         m_objWaitInfo = null;
		
		/// <summary> Print output result </summary>
		protected int            m_iOutputResult = 0;
		
		/// <summary> Print output flag </summary>
		protected volatile bool   m_bOutputResult;
		
		/// <summary> Type of the waiting printer information </summary>
		protected int            m_iWaitInfoType;
		
		/// <summary> Arrival data of the printer information </summary>
		protected byte[]        m_abyInfoData = null;
		
		/// <summary> Character string to select carefully print </summary>
		protected byte[]        m_abySelectPrinter = new byte[]{0x1B, 0x3D, 0x01};
		
		/// <summary> Character string to output ACK</summary>
		protected byte[]        m_abyResponseACK = new byte[]{0x06};
		
		/// <summary> Character string to output NAK</summary>
		protected byte[]        m_abyResponseNAK = new byte[]{0x15};
		
		/// <summary> Character string to output CAN</summary>
		protected byte[]        m_abyResponseCAN = new byte[]{0x18};
		
		/// <summary> Character string to cancel paper feed</summary>
		protected byte[]        m_abyCancelInsert = new byte[]{0x10, 0x05, 0x03};
		
		/// <summary> Character string to cancel card feed</summary>
		protected byte[]        m_abyCancelInsertCard = new byte[]{0x10, 0x14, 0x08, 0x01, 0x03, 0x14, 0x01, 0x06, 0x02, 0x08};
		
		/// <summary> Port exculsive </summary>
		protected bool           m_bPortExclusive = false; 
		
		//----------------------------------------------------------------------
		//  Property
		//----------------------------------------------------------------------
		
		/// <summary> Scan setting value </summary>
		protected ScanSettingStruct m_objCurrentSetting = null;
		
		/// <summary> Current scanning setting value </summary>
		protected ScanSettingStruct m_objScanningSetting = null;
		
		/// <summary> Saving capacity of the scanner </summary>
		protected int             m_iFreeMemorySize = 0;  
		
		/// <summary> Saving overwritable flame list </summary>
		protected string          m_strStorageList = "";  
		
		/// <summary> Flag of confirm blackout </summary>
		protected bool            m_bPowerOFF = false;
		
		/// <summary> Reading Start flag </summary>
		protected bool            m_bReadStart = false;
		
		/// <summary> Received error </summary>
		protected bool            m_bReceiveError = false;
		
		/// <summary> Default ID </summary>
		protected int             m_iDefaultID = ScanConst.STORAGE_ID_DEFAULT;
		
		/// <summary> The added amount of time when waiting for the wait information </summary>
		protected int             m_iClampTime = 0;
		
		//----------------------------------------------------------------------
		//  Event
		//----------------------------------------------------------------------

		/// <summary>
		/// End event of scanning 
		/// <para>Occur at the time of the print transmission end processing of scanner. </para>
		/// </summary>
		public event ScanCompleteHandler ScanComplete
		{
			add
            {
                lock(this)
                { 
                    ScanCompleteEvent += value;
                }
            }
			remove
            {
                lock(this)
                { 
					ScanCompleteEvent -= value;
                }
            }
		}
		
		
		/// <summary>
		/// Abnormal event of scanning
		/// <para>Occur at the time of the error processing of scanner. </para>
		/// </summary>
		public event ScanErrorHandler ScanError
		{
			add
            {
                lock(this)
                { 
                    ScanErrorEvent += value;
                }
            }
			remove
            {
                lock(this)
                { 
					ScanErrorEvent -= value;
                }
            }
		}
		

		//----------------------------------------------------------------------
		//  Method
		//----------------------------------------------------------------------

		/// <summary>
		/// Cloning the value of the ScanCapStruct type that have aquired at initialization
		/// </summary>
		/// <returns> Clone value of the ScanCapStruct type</returns>
		public virtual ScanCapStruct GetCapStruct()
        {
			return (ScanCapStruct)m_objCapStruct.Clone();
        }
	
		/// <summary>
		/// Return saving capacity
		/// <para>Return the value that have been aqruired by using UpdateFreeMemorySize method. </para>
		/// </summary>
		/// <returns> Saving amount</returns>
		public virtual int GetFreeMemorySize()
        {
			return m_iFreeMemorySize;
        }

		/// <summary>
		/// Return saving overwritable list
		/// <para>Returns the value that it have been obtained with the UpdateStorageList method. </para>
		/// </summary>
		/// <returns> Character string of the storage list (Char unit is comma)</returns>
		public virtual string GetStorageList()
        {
			return m_strStorageList;
        }

        /// <summary> 
        /// Is it during the scan processing? 
        /// </summary> 
        /// <returns> Status of the scan processing</returns>
        public virtual bool IsScanning()
        { 
			lock(this)
			{
				// Every public operation calls CheckScanning and refuses with ERR_CODE_ILLEGAL
				// while the thread is scanning.
				return m_objThread.IsScanning();
			}
        }
	
		/// <summary>
		/// Setting Time clamp
		/// </summary>
		/// <param name="iTime"> Setting time </param>
		public virtual void SetClampTime(int iTime)
        {
			int iSetTime = iTime;
			// Negative clamp times are raised to 0.
			if (iSetTime < 0)
			{
				iSetTime = 0;
			}
			m_iClampTime = iSetTime;
			
        }
	
		/// <summary> 
		/// Return NotifyPrinterResponse class instance
		/// </summary> 
		/// <returns> NotifyPrinterResponse class instance </returns>
		public virtual NotifyPrinterResponse GetPrinterResponseHandler()
        { 
            return new NotifyPrinterResponse(NotifyPrinterResponse);
        }
        
        /// <summary>
		/// Setting of the processing cancellation
		/// </summary>
		/// <param name="value"> Cancellation flag</param>
		public virtual void SetPreScanCancel(bool value) 
        {
			// Locks the wait object so that WaitInformationResponse, waiting on the same object,
			// wakes at once and sees the new flag.
			lock(m_objWaitInfo)
			{
				m_bPreScanCancel = value;
				Monitor.Pulse(m_objWaitInfo);
			}
        }
        
        /// <summary>
		/// Initialize method
		/// <para>This initialize process is executed at the open processing.</para>
		/// </summary>
		/// <param name="objPort"> Object of the BasePortControl class</param>
		/// <param name="objState"> Object of the BaseCheckState class</param>
		/// <param name="objCapStruct"> Object of the ScanCapStruct class</param>
		public virtual void InitializeInstance(BasePortControl objPort, BaseCheckState objState, ScanCapStruct objCapStruct)
        {
			// Cloned so that later changes by the caller do not reach this object.
			m_objCapStruct = (ScanCapStruct)objCapStruct.Clone();

			// Initial setting value 
			m_objCurrentSetting = new ScanSettingStruct();

			if (m_objCapStruct.GetSupportStorage())
			{
				m_iDefaultID = ScanConst.STORAGE_ID_OVER_WRITE;
			}
			else
			{
				m_iDefaultID = ScanConst.STORAGE_ID_DEFAULT;
			}
			
			if (m_objCapStruct.GetSupportBinary())
			{
				// Object generation of the BinaryPacketAnalyzer class
				m_objAnalyzer = new BinaryPacketAnalyzer();
			}
			else
			{
				// Object generation of the AsciiPacketAnalyzer class
				m_objAnalyzer = new AsciiPacketAnalyzer();
			}

			m_objWriteLock = new System.Object();
			m_objWriteWait = new System.Object();
			m_objWaitInfo = new System.Object();

			m_objState = objState;
			m_objPort = objPort;
			// Both handlers must be attached before the thread starts, or early send results and
			// port errors would be lost.
			m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);
			m_objPort.PortEvent += new CommPortOccurred(CommPortOccurred);
			
			m_objThread = new ScanProcessThread();
			m_objThread.InitializeThread(this);
			m_objThread.StartThread();

        }

		/// <summary>
		/// Destroy method
		/// <para>This destroy process is executed at the close processing.</para>
		/// </summary>
		public virtual void DeleteInstance()
        {
            // Thread complete
			m_objThread.StopThread();
			m_objThread = null;

			// Removing a new delegate works because delegates for the same method on the same
			// object compare equal.
			m_objPort.PortEvent -= new CommPortOccurred(CommPortOccurred);
			m_objPort.SendEvent -= new CommSendOccurred(CommSendOccurred);
			m_objPort = null;
			m_objState = null;

			m_objAnalyzer.DeleteInstance();
			m_objAnalyzer = null;

			m_objWriteLock = null;
			m_objWriteWait = null;
			m_objWaitInfo = null;

        }

		/// <summary> 
		/// Output method
		/// </summary>
		/// <param name="abyData">Output data</param>
		/// <param name="bFlow">Flow control </param>
		/// <param name="bExclusive">Necessity of exclusive transportation </param>
        public virtual void Output(byte[] abyData, bool bFlow, bool bExclusive)
        {
			lock(this)
			{
				// Confirm scanning
				CheckScanning();
				
				// Output data
				OutputData(abyData, bFlow, bExclusive);
			}
        }
	
		/// <summary> 
		/// Scan method
		/// </summary>
        public virtual void Scan()
        {
			lock(this)
			{
				// Confirm scanning
				CheckScanning();

				// Generation of the scanning setting value
				ScanSettingStruct objSetting = (ScanSettingStruct)m_objCurrentSetting.Clone();
				// A plain scan does not store; with storage support it uses the overwrite id,
				// otherwise the default id.
				objSetting.SetStorage(false);
				objSetting.SetID(m_iDefaultID);

				// Generation of the scanning thread
				m_objThread.StartScan(objSetting);
			}
        }
	
		/// <summary> 
		/// Preliminary reading
		/// </summary>
		/// <param name="iSlipSide">Slip settled side</param>
        public virtual void PreScan(int iSlipSide)
        {
			lock(this)
			{
				int iSide;

				// Confirm scanning
				CheckScanning();
	
				iSide = iSlipSide;

				// Confirmation of the slip settled side
				if ((iSide != ScanConst.SLIP_SIDE_FRONT) && (iSide != ScanConst.SLIP_SIDE_BACK))
				{
					iSide = ScanConst.SLIP_SIDE_FRONT;
				}

				// Select scanning target
				SelectActiveSheet(ScanConst.SCAN_TARGET_PREPARE);
			
				try 
				{
					// Read
					PreScanImage();
						
					// Select the scanning unit return target
					SelectActiveSheet(iSide);
				}
				catch (ScanException e) 
				{
					// Generation of the scanning setting value
					m_objScanningSetting = (ScanSettingStruct)m_objCurrentSetting.Clone();
					m_objScanningSetting.SetType(ScanConst.TYPE_PAPER);
	
					// Generation of the scanning thread
					m_objThread.ResumeThread();
					 
					// Thrown
					throw e;
				}
				
				// Preliminary reading processing execution flag
				m_bPreScanExec = true;
			}
        }

	
		/// <summary> 
		/// Store method
		/// </summary>
        /// <param name="iID"> Access ID </param>
        public virtual void Store(int iID)
        {
			lock(this)
			{
				// Confirm scanning
				CheckScanning();

				// Generation of the scanning setting value
				ScanSettingStruct objSetting = (ScanSettingStruct)m_objCurrentSetting.Clone();
				objSetting.SetStorage(true);
				objSetting.SetID(iID);

				// Generation of the scanning thread
				m_objThread.StartScan(objSetting);
			}
        }
	
		/// <summary> 
		/// Retrieve method
		/// </summary> 
		/// <param name="iID"> Access ID </param>
        public virtual void Retrieve(int iID)
        {
 			lock(this)
			{
				// Confirm scanning
				CheckScanning();

				// Generation of the scanning setting value
				ScanSettingStruct objSetting = new ScanSettingStruct();
				objSetting.SetID(iID);
				objSetting.SetType(ScanConst.TYPE_RETRIEVE);
				objSetting.SetSide(0);

				// Generation of the scanning thread
				m_objThread.StartScan(objSetting);
			}
        }

	
		/// <summary> 
		/// Update the amount of hte infomation thread the scanner has saved on the scanning memory
		/// </summary>
		public virtual void UpdateFreeMemorySize()
        {
			lock(this)
			{
				// Confirm scanning
				CheckScanning();

				// Command making to get the amount of the memory
				byte[] abyCommand = new byte[] {0x1D, 0x28, 0x47, 0x02, 0x00, 0x47, 0x30};

				// Initialization  waiting information
				InitializeWaitInformation(2);
				
				// Output command
				OutputData(abyCommand, true, false);

				// Waiting arrival of the result
				byte[] abyReceiveData = WaitInformationResponse(10000);
				// A null reply means the 10-second wait ran out with nothing matched, because the
				// one-argument WaitInformationResponse swallows any ScanException.
				if (abyReceiveData == null)
				{
					throw new ScanException(ErrorConst.ERR_CODE_PARAM);
				}

				// Parameter confirmation
				if (abyReceiveData.Length < 4 || abyReceiveData[1] != 0x41)
				{
					throw new ScanException(ErrorConst.ERR_CODE_FAILURE, "Failed to obtain the information.");
				}

				// Set up the information
				int iSize = 0;
				int iChar;
				// Parses the decimal digits between the two header bytes and the trailing byte,
				// taking only the low nibble of each byte; digit bytes "1","2","8" give 128.
				for (int i = 2 ,length = abyReceiveData.Length - 1; i < length; i++)
				{
					iSize *= 10;
					iChar = abyReceiveData[i] & 0x0F;
					iSize += iChar;
				}
				
				m_iFreeMemorySize = iSize;
			}

        }
	
		/// <summary> 
		/// Update the value of the storage list the scanner has saved on the scanning memory
		/// </summary>
		public virtual void UpdateStorageList()
        {
			lock(this)
			{
				// Confirm scanning
				CheckScanning();

				// Create temporary storage area
				System.IO.MemoryStream ms = new System.IO.MemoryStream();

				// Initialize variable
				ScanException se = null;
				int iLength = 0;
				bool bContinue = true;
				byte[] abyReceiveData = null;
				byte[] abyStatusByte = new byte[] {0x1D, 0x28, 0x47, 0x04, 0x00, 0x46, 0x30, 0x49, 0x44};
				
				// Check Loop
				while (bContinue)
				{
					// Initialization  waiting information
					InitializeWaitInformation(3);

					// Output command
					OutputData(abyStatusByte, true, true);

					// Waiting arrival of the result
					abyReceiveData = WaitInformationResponse(10000);
					if (abyReceiveData == null)
					{
						se = new ScanException(ErrorConst.ERR_CODE_PARAM);
						// On failure the final write below sends CAN in place of ACK, ending the
						// transfer before the exception is thrown.
						abyStatusByte = m_abyResponseCAN;
						break;
					}
					else if (abyReceiveData.Length < 4)
					{
						// Parameter confirmation of the arrival parameter
						se = new ScanException(ErrorConst.ERR_CODE_FAILURE, "Failed to obtain the information.");
						abyStatusByte = m_abyResponseCAN;
						break;
					}
					else
					{
						// Cut the header and the footer, and enumerate required information
						iLength = abyReceiveData.Length - 4;
						// Each packet drops its first three header bytes and its last byte, so
						// only the payload collects; a four-byte reply adds nothing.
						ms.Write(abyReceiveData, 3, iLength);
						
					}

					// A packet with 0x40 at index 2 is the last one; any other value makes the
					// loop send an ACK and request the next packet.
					if (abyReceiveData[2] == 0x40)
					{
						// When it is the last packet, end
						bContinue = false;
					}
					abyStatusByte = m_abyResponseACK;
				}

				// Sent without exclusive access, so the exclusive access taken by the loop's
				// requests is released after this answer goes out.
				OutputData(abyStatusByte, true, false);

				// Exception processing
				if (se != null)
				{
					throw se;
				}
				
				byte[] abyValue = ms.ToArray();
				char[] charValue = new char[abyValue.Length];
				
				// Byte sequence -convert> Character string
				Encoding enc = new ASCIIEncoding();
				
				Decoder dec = enc.GetDecoder();
				
				dec.GetChars(abyValue, 0, abyValue.Length, charValue, 0);
				
				string strList = new string(charValue);
				
				//Replace delimiter
				strList = strList.Replace('\u001F', ',');
				if (strList.EndsWith(","))
				{
					strList = strList.Substring(0, strList.Length - 1);
				}
				
				m_strStorageList = strList;
			}
        }
	
		/// <summary> 
		/// Cancel method
		/// </summary>
        public virtual void Cancel()
        {
			lock(this)
			{
				// Cancel scanning
				if (m_objThread.IsScanning())
				{
					m_objThread.CancelScan();
				}
			}
        }
	
		/// <summary> 
		/// Re-set information, in case the cancelling of the scan process has failed to be found 
		/// </summary>
		public virtual void ResetScanProcess()
        {
			lock(this)
			{
				if (m_objThread.IsScanning())
				{
					return; 
				}

				m_objScanningSetting = null;
				m_objAnalyzer.Reset();
				m_bPreScanExec = false;
			}
        }
	
		/// <summary> 
		/// Setting Time out value of the Receive
		/// </summary> 
		/// <param name="iFirstBlock"> Time out value seconds of the first block</param> 
		/// <param name="iPacket">Interpacket</param>
		/// <remarks> A -1 is specified in time out value, it is not set </remarks>
        public virtual void SetReadTimeout(int iFirstBlock, int iPacket)
        {
			m_objThread.SetTimeout(iFirstBlock, iPacket);
        }
	
		/// <summary> 
		/// Setting method of the scan processing
		/// </summary> 
		/// <param name="objSetting"> Scan settings</param>
        public virtual void SetScanSetting(ScanSettingStruct objSetting)
        {
			lock(this)
			{
				m_objCurrentSetting = (ScanSettingStruct)objSetting.Clone();
			}
        }


		//----------------------------------------------------------------------
		//  CommEvent
		//----------------------------------------------------------------------

		/// <summary> 
		/// Printer response event method
		/// </summary> 
		/// <param name="printerResponseEvent">Object of the PrinterResponseEvent class</param>
		public virtual void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
        {
			int responseType = printerResponseEvent.GetResponseType();
			
			// Packet receipt event of the scanner
			if (responseType == PrinterResponseEvent.RESP_PACKET_RECEIVE && m_objThread.IsScanning())
			{
				bool inputError = false;

				if (printerResponseEvent.GetInputError() == PrinterConst.PTR_IE_UNRECOVERABLE_ERROR)
				{
					inputError = true;
				}
				m_objThread.SetPacketData(printerResponseEvent.GetResponseByteArray(), inputError);
				m_bReceiveError = false;
			}
			else if (responseType == PrinterResponseEvent.RESP_STATUS_NOTIFY_REQUEST ||
                     responseType == PrinterResponseEvent.RESP_STATUS)
			{
				// The parsing of the printer information
				if (m_objThread.IsScanning() && m_bReadStart &&  
					printerResponseEvent.GetInputError() == PrinterConst.PTR_IE_UNRECOVERABLE_ERROR)
				{
					m_objThread.SetPacketData(null, true);
				}
				m_bReceiveError = false;
				
				// Analyze Scanner State Information
				AnalyzeScanInformationData(printerResponseEvent.GetResponseByteArray());
			}
			else if (responseType == PrinterResponseEvent.RESP_BACKGROUND_ERROR)
			{
				// Background error event
				if (m_objThread.IsScanning() && m_bReadStart)
				{
					int iErrorCode = printerResponseEvent.GetResponseInt();
					switch (iErrorCode)
					{
						// Background error codes 1 and 2002 are treated as power loss; the scan is
						// cancelled and CancelScanProcess skips its writes.
						case   1 :
                        case 2002:
							m_bPowerOFF = true;
							m_objThread.CancelScan();
							break;
						default:
							break;
					}
				}
			}
			else if (responseType == PrinterResponseEvent.RESP_POWER_RESUME)
			{
				// Recovery from blackout
				if (m_objThread.IsScanning() && m_bReadStart && 
					printerResponseEvent.GetInputError() == PrinterConst.PTR_IE_UNRECOVERABLE_ERROR)
				{
					m_objThread.SetPacketData(null, true);
				}
				m_bReceiveError = false;
			}
			else if (responseType == PrinterResponseEvent.RESP_COMM_HARDWARE_ERROR)
			{
				// Serial communication error event
				if (m_objThread.IsScanning() && m_bReceiveError)
				{
					m_objThread.SetPacketData(null, true);
					m_bReceiveError = false;
				}
			}
        }

		/// <summary> 
		/// Data output event method
		/// </summary> 
		/// <param name="commSendEvent"> Object of the CommSendEvent class</param>
		public virtual void CommSendOccurred(CommSendEvent commSendEvent)
        {
			lock(m_objWriteWait)
			{
				// This GetType is the event's own member, read as an int result code, and not
				// object.GetType.
				m_iOutputResult = commSendEvent.GetType();
				m_bOutputResult = true;
				Monitor.Pulse(m_objWriteWait);
			}
        }

		/// <summary> 
		/// Port event method
		/// </summary> 
		/// <param name="commPortEvent"> Object of the CommPortEvent class</param>
        public virtual void CommPortOccurred(CommPortEvent commPortEvent)
        {
			m_bReceiveError = true;
        }

		//----------------------------------------------------------------------
		//  ScanningThreadEvent
		//----------------------------------------------------------------------

       /// <summary> 
		/// Start method
		/// <para>The start processing of scanning is carried out in a scanning thread.</para>
		/// </summary> 
		/// <param name="objSetting">Scan setting value</param>
        public virtual void StartScanProcess(ScanSettingStruct objSetting)
        {
			// Data of transmission 
			byte[] abyOutputData = null;
	
			// Error is cleared
			m_bReceiveError = false;
	
			// Setting a command for scanning
			m_objScanningSetting = objSetting;

			// Output Scan Instruction
			int type = objSetting.GetType();

			// Making command to exchange Raw format
			abyOutputData = CreateReceiveFormatCommand();
			// The receive format must be set before any scan or retrieve command, so replies
			// arrive in the format the analyzer expects.
			OutputData(abyOutputData, true, ScanConst.REQUIRED_EXCLUSIVE);

			// Retrieve sends no setting command and selects no sheet; it only sends the retrieve
			// command further down.
			if (type == ScanConst.TYPE_RETRIEVE)
			{
				// Creating command of the Retrieve
				abyOutputData = CreateRetrieveCommand(objSetting);
			}
			else
			{
				// Making command to set scan 
				abyOutputData = CreateSettingCommand(objSetting);
				OutputData(abyOutputData, true, ScanConst.REQUIRED_EXCLUSIVE);

				// Making command to scan
				abyOutputData = CreateScanCommand(objSetting);
			}

			// The analyzer must be set up before the start command goes out, because packets can
			// arrive as soon as it is sent.
			m_objAnalyzer.InitializeAnalyzer(objSetting);
			
			// Select scan unit
			switch (type)
			{
				case ScanConst.TYPE_PAPER:
					// Paper
					SelectActiveSheet(ScanConst.SCAN_TARGET_PREPARE);
					break;
				
				case ScanConst.TYPE_CARD:
					// Card
					SelectActiveSheet(ScanConst.SCAN_TARGET_CARD);
					break;
				
				default:
					break;
			}

			// Confirm near the function the specified type does not support
			CheckScanFeasible(objSetting);
			
			if (type == ScanConst.TYPE_PAPER && objSetting.GetPreScan())
			{
				// Read
				PreScanImage();
			}
			
			// Output a command that start scanning
			OutputData(abyOutputData, true, ScanConst.REQUIRED_EXCLUSIVE);
			 
			// Flag of the reading start is set
			m_bReadStart = true;
        }

		/// <summary> 
		/// Receive method of the data packet
		/// <para>These packages are called for the data processing which read by the scan processing.</para>
		/// </summary> 
		/// <param name="abyData"> Packet data </param>
		/// <returns>return result of the packet data analysis</returns>
        public virtual int ReceiveDataPacket(byte[] abyData)
        {
			int iResult = 0;

			// Analyze the received data
			int iType = ScanConst.PROCESS_CONTINUE;
			byte[] abyData1 = m_abyResponseACK;

			// Response packet 
			iResult = m_objAnalyzer.AnalyzePacketData(abyData);
			switch (iResult)
			{
				case CommonPacketAnalyzer.RESULT_ERR:
					// A handler response of 2 keeps the scan going after an analyzer error; any
					// other response ends it without an answer byte.
					if (NotifyError(m_objAnalyzer.GetResult()) != 2)
					{
						// ERR and end of the processing
						iType = ScanConst.PROCESS_EXIT;
					}
					break;
				
				case CommonPacketAnalyzer.RESULT_NG:
					iType = ScanConst.PROCESS_CONTINUE;
					break;

				// OK The last packet
				case CommonPacketAnalyzer.RESULT_OK:
					iType = ScanConst.PROCESS_FINISH;
					// On the last packet CAN is sent in place of ACK, and the completion event is
					// raised below, after the answer.
					abyData1 = m_abyResponseCAN;
					break;
				
				// Storage end (file information block) or an unknown packet: the scan ends
				default :
					iType = ScanConst.PROCESS_FINISH;
					break;
			}

			if (iType != ScanConst.PROCESS_EXIT)
			{
				try 
				{
					// Answer write failures are ignored so that the packet result still reaches
					// the scan thread.
					OutputData(abyData1, false, ScanConst.REQUIRED_EXCLUSIVE);
				}
				catch (ScanException) 
				{
				}
			}

			if (iType == ScanConst.PROCESS_FINISH)
			{
				NotifyScanEnd(m_objAnalyzer.GetImageData());
			}

			return iType;
        }

		/// <summary>
		/// Receive method of the error packet
		/// <para>This package is called for the data processing that read by the scan processing.</para>
		/// </summary>
		public virtual int ReceiveErrorPacket()
        {
			int iStatus = ScanConst.PROCESS_EXIT;
			// A handler response of 3 asks for a retry: NAK is sent and receiving goes on.
			// Otherwise, or if the NAK cannot be sent, the scan ends.
			if (NotifyError(102) == 3)
			{
				try 
				{
					// Send NAK
					OutputData(m_abyResponseNAK, false, ScanConst.REQUIRED_EXCLUSIVE);
					iStatus = ScanConst.PROCESS_CONTINUE;
				}
				catch (ScanException) 
				{
				}
			}
			return iStatus;
        }

	
		/// <summary>
		/// End method of the scan processing
		/// <para>Execute error processing of the receipt timeout.</para>
		/// </summary>
        public virtual void CancelScanProcess()
        {
			m_bPreScanExec = false;
			// After a power loss no bytes are sent; error 4 is reported to the handlers.
			if (m_bPowerOFF)
			{
				NotifyError(4);
				return;
			}
			try 
			{
				OutputData(m_abyResponseCAN, false, ScanConst.REQUIRED_EXCLUSIVE);
				
				int iType = ScanConst.TYPE_PAPER;
				byte[] abyCancelCommand = m_abyCancelInsert;
				
				if (m_objScanningSetting != null)
				{
					// The card insert cancel is used only before reading has started; otherwise
					// the paper insert cancel is sent.
					if (!m_bReadStart)
					{
						// Confirm cancel the insertion
						iType = m_objScanningSetting.GetType();
						if (iType == ScanConst.TYPE_CARD)
						{
							// Cancel command of the card insertion
							abyCancelCommand = m_abyCancelInsertCard;
						}
					}
				}
				
				OutputData(abyCancelCommand, false, ScanConst.REQUIRED_EXCLUSIVE);
			}
			catch (ScanException) 
			{
			}
        }
	
		/// <summary> 
		/// End method of the scan processing
		/// <para>Execute error processing of the receipt timeout.</para>
		/// </summary>
        public virtual void EndScanProcess()
        {
			m_bReadStart = false;
			// After a power loss only exclusive access is released and the flag reset; the sheet
			// is left as it was.
			if (m_bPowerOFF)
			{
                if (m_bPortExclusive)
                {
				    ExclusivePort(false);
                }
				m_bPowerOFF = false;
				return;
			}

			if (m_objScanningSetting == null)
			{
				return;
			}

			int iType = m_objScanningSetting.GetType();
			if (iType == ScanConst.TYPE_PAPER || iType == ScanConst.TYPE_CARD)
			{
				// Cancel unit selection
				SelectActiveSheet(ScanConst.SCAN_TARGET_NONE);
			}
			else if (m_bPortExclusive)
			{
				ExclusivePort(false);
			}
        }


		/// <summary> 
		/// Receive timeout method
		/// <para>Execute error processing of the receipt timeout.</para>
		/// </summary>
        public virtual void NotifyReceiveTimeout()
        {
			// Send the timeout error event of the reception
			NotifyError(101);
        }

		/// <summary> 
		/// Cancel method
		/// <para>Execute processing of the scanning cancellation. </para>
		/// </summary>
        public virtual void NotifyCanceled()
        {
			// Send the cancel event of the scanning
			NotifyError(-1);
        }
	
        /// <summary> 
		/// Confirmation method of the scanning execution
		/// </summary> 
		protected virtual void CheckScanning()
        {
			// Scanning execution confirmation
			if (m_objThread.IsScanning())
			{
				throw new ScanException(ErrorConst.ERR_CODE_ILLEGAL, "Under scanning.");
			}

		}

		/// <summary> 
		/// Output method
		/// </summary> 
		/// <param name="abyData">Output data</param>
		/// <param name="bFlow">Flow control</param>
		/// <param name="bNeedExclusive">Necessity of the exclusive communication</param>
		protected virtual void OutputData(byte[] abyData, bool bFlow, bool bNeedExclusive)
        {
			lock(m_objWriteLock)
			{
				
				byte[] abyOutput = abyData;
				
				// Exclusive processing
				bool bAppendExclusive = false;
				
				// While the port is not held exclusively, every write is prefixed with the
				// select-printer sequence; once it is held, the data goes out unchanged.
				if (!m_bPortExclusive)
				{
					abyOutput = new byte [m_abySelectPrinter.Length + abyData.Length];
					Array.Copy(m_abySelectPrinter, 0, abyOutput, 0, m_abySelectPrinter.Length);
					Array.Copy(abyData, 0, abyOutput, m_abySelectPrinter.Length, abyData.Length);
				}
				
				if (!m_bPortExclusive)
				{
					if (bNeedExclusive)
					{
						// Enable port exclusive
						ExclusivePort(bNeedExclusive);
						bAppendExclusive = true;
					}
				}
			
				int iFlow = CommonConst.COMM_FLOW_ON;
			
				if (!bFlow)
				{
					iFlow = CommonConst.COMM_FLOW_OFF;
				}
				
				// Communication set
				m_iOutputResult = 2;
				m_bOutputResult = false;

				try
				{
					try
					{
						m_objPort.WritePort(abyOutput, abyOutput.Length, 0, iFlow, this);
					}
					catch(CommControlException ecc) 
					{
						throw new ScanException(ErrorConst.ERR_CODE_SYSTEM, ecc);
					}
				
					// Waiting of the print output result
					int iOutputResult = WaitOutput(10000);
					// Only result 3 counts as a failed write; any other value, including the
					// preset 2 on timeout, is taken as success.
					if (iOutputResult == 3)
					{
						throw new ScanException(ErrorConst.ERR_CODE_RUNTIME);
					}
					else
					{
						// A write that needs no exclusive access ends any exclusive access still
						// held, so a plain write after a series of exclusive ones releases the
						// port.
						if (m_bPortExclusive && !bNeedExclusive)
						{
							// Disable port exclusive
							ExclusivePort(bNeedExclusive);
						}
					}
				}
				catch (ScanException)
				{
					// Releases exclusive access only if this call took it, so a failure does not
					// release access held by an earlier write; a failure during the release is
					// ignored so the first error is the one thrown.
					if (bAppendExclusive)
					{
						// Release the port exclusive enabled here
						try
						{
							ExclusivePort(false);
						}
						catch (ScanException)
						{
						}
					}
					throw;
				}
			}
        }	
	
		/// <summary> 
		/// Setting method of the waiting result of print
		/// </summary> 
		/// <param name="iTimeout">Timeout value</param>
		/// <returns>print waiting result</returns>
		protected virtual int WaitOutput(int iTimeout)
        {
			int iRet = 0;

			// UnexpectedTime
			long lBase;
			long lUnexpected;
			// Deadline in milliseconds, since DateTime ticks are 100 ns: ticks/10000 plus 10000
			// gives a point 10 s ahead. It is fixed once, so a wakeup with no result waits only
			// for the time left.
			lBase = (DateTime.Now.Ticks / 10000) + iTimeout;
			lUnexpected = 0;
			lock(m_objWriteWait)
			{
				// Loops on the flag and not on Pulse alone, so a send event that arrives before
				// Wait starts is still seen.
				while (!m_bOutputResult)
				{
					lUnexpected = lBase - (DateTime.Now.Ticks / 10000);
					if (lUnexpected <= 0)
					{
						break;
					}
					try
					{
						Monitor.Wait(this.m_objWriteWait, TimeSpan.FromMilliseconds(lUnexpected));
					}
					catch (ThreadInterruptedException)
					{
						// No operation
					}
				}
				// If the deadline passes, this is the value OutputData preset before the write.
				iRet = m_iOutputResult;
			}
			
			return iRet;
		}
		
		/// <summary> 
		/// Setting method of the port exclusive
		/// </summary> 
		/// <param name="bExclusive">Port exclusive</param>
		protected virtual void ExclusivePort(bool bExclusive)
        {
			try
			{
				m_objPort.ExclusivePort(bExclusive, this);
			}
			catch(CommControlException ecc) 
			{
				throw new ScanException(ErrorConst.ERR_CODE_SYSTEM, ecc);
			}

			m_bPortExclusive = bExclusive;
        }

		/// <summary> 
		/// Data arrival confirmation method of the information of the scanner
		/// </summary> 
		/// <param name="abyData">Received data</param>
		protected virtual void AnalyzeScanInformationData(byte[] abyData)
        {
			lock(this.m_objWaitInfo)
			{
				// Command byte to detect reception completion
				byte byStatusByte = 0;

				int iArrivedCheckIndex = 1; // Search address of the returned end character code

				// Each wait type is matched to the byte expected at index 1 of a status reply: 1
				// prescan, 2 free memory, 3 storage list, 4 scan feasibility. Any other value
				// accepts nothing.
				switch (this.m_iWaitInfoType)
				{
					case 4:
						byStatusByte = 0x3A;
						break;
					
					case 1:
						byStatusByte = 0x40;
						break;
					
					case 2:
						byStatusByte = 0x41;
						break;
					
					case 3:
						byStatusByte = 0x76;
						break;
					
					default:
						break;
				}
				
				if (byStatusByte != 0)
				{
					// Replies of two bytes or fewer are ignored.
					if (abyData.Length > iArrivedCheckIndex && abyData[iArrivedCheckIndex] == byStatusByte)
					{
						// Notifiation of the arrival because it is 
						m_abyInfoData = abyData;
						// Resetting the type to 0 means later status replies cannot overwrite the
						// matched data before the waiter reads it.
						this.m_iWaitInfoType = 0;
						Monitor.Pulse(m_objWaitInfo);
					}
				}
			}
        }
	
		/// <summary> 
		/// Setting method of the waiting 
		/// </summary> 
		/// <param name="iWaitType">Type to be awaited</param>
		protected virtual void InitializeWaitInformation(int iWaitType)
        {
			lock(m_objWaitInfo)
			{
				// Must run before the command is written, or a fast reply could be matched against
				// the old wait type or erased by this reset.
				m_abyInfoData = null;
				m_iWaitInfoType = iWaitType;
			}
        }

		/// <summary> 
		/// Wait method of the scanner response
		/// </summary> 
		/// <param name="lTimeout">Timeout value</param>
		/// <returns>Received data</returns>
		protected virtual byte[] WaitInformationResponse(long lTimeout)
        {
			byte[] abyData = null;
			try
			{
				abyData = WaitInformationResponse(lTimeout, null);
			}
			catch (ScanException)
			{
				// UnexpectedTime to exception
			}
			return abyData;
		}

		/// <summary> 
		/// Wait method of the scanner response
		/// </summary> 
		/// <param name="lTimeout">Timeout value</param> 
		/// <param name="objState">Object of the BaseCheckState class</param>
		/// <returns>Received data</returns>
		protected virtual byte[] WaitInformationResponse(long lTimeout, BaseCheckState objState)
        {
			byte[] abyData = null;

			// UnexpectedTime
			long lBase;
			long lUnexpected;
			lBase = (DateTime.Now.Ticks / 10000) + lTimeout;
			lUnexpected = lTimeout;

			// Timeout respectively, it confirms whether you have arrived every time
			// Error during mail wait and printer information confirmation
			lock(this.m_objWaitInfo)
			{
				while (m_abyInfoData == null)
				{
					// Re-calculation of unexpected
					lUnexpected = lBase - (DateTime.Now.Ticks / 10000);
					// Stops once less than 50 ms is left, so the total wait may end up to 50 ms
					// short of the timeout.
					if (lUnexpected < 50)
					{
						break;
					}
	
					// SetPreScanCancel pulses m_objWaitInfo, so a cancel wakes this wait at once
					// instead of after the timeout.
					if (m_bPreScanCancel)
					{
						if (objState != null && objState.GetCheckMode() == ScanConst.MODE_ENDORSE)
						{
							throw new ScanException(ErrorConst.ERR_CODE_CANCEL);
						}
						else
						{
							// Error code 2 is used as given; in endorse mode the cancel uses
							// ERR_CODE_CANCEL instead.
							throw new ScanException(2, "Canceled by Pullout");
						}
					}
					else if (objState != null)
					{
						try
						{
							objState.ConfirmCondition(PrinterState.PTR_STATE_STATUS_UPDATE);
						}
						catch (IllegalParameterException)
						{
							// No errors are handled.
						}
						catch (PrinterStateException e)
						{
							// Code 302 wraps the PrinterStateException; CheckScanFeasible depends
							// on this code to cast GetThrowable back to that type.
							throw new ScanException(302, e);
						}
						// With a state object, printer state is rechecked about every 100 ms and
						// not only once at the deadline.
						lUnexpected = 100;
					}
					
					try
					{
						Monitor.Wait(this.m_objWaitInfo, TimeSpan.FromMilliseconds(lUnexpected));
					}
					catch (ThreadInterruptedException)
					{
						// No operation
					}
				}
				
				abyData = m_abyInfoData;
			}
			return abyData;
		}

		/// <summary> 
		/// The end event issue method 
		/// </summary> 
		/// <param name="objImageData">Object of the ScanImageDataStruct class </param>
		protected virtual void NotifyScanEnd(ScanImageDataStruct objImageData)
        {
			ScanImageDataStruct[] objData = new ScanImageDataStruct[1];
			objData[0] = objImageData;
			ScanCompleteEvent scanEvent = new ScanCompleteEvent(this, objData);
						
			// The event field is read twice; if the last handler is removed between the check and
			// the call, the call throws.
			if (ScanCompleteEvent != null)
			{
				ScanCompleteEvent(scanEvent); 
			}
			
			m_bPreScanExec = false;
		}
	
		/// <summary> 
		/// The error event issue method
		/// </summary> 
		/// <param name="iError">Error code</param> 
		/// <returns>Report code of the error</returns>
		protected virtual int NotifyError(int iError)
        {
			ScanErrorEvent scanEvent = null; 
			scanEvent = new ScanErrorEvent(this, iError, ScanConst.ERR_LOCUS_OUTSIDE);

			if (ScanErrorEvent != null)
			{
				ScanErrorEvent(scanEvent); 
			}

			// If no handler is attached, the event's default response is returned.
			return scanEvent.GetErrorResponse();
        }

		/// <summary> 
		/// Near a function confirmation method the specified type does not support
		/// </summary> 
		/// <param name="objSetting">Scan settings</param>
		protected virtual void CheckScanFeasible(ScanSettingStruct objSetting)
        {
			int iType = objSetting.GetType();
			byte byFunction = 0;

			switch (iType)
			{
				case ScanConst.TYPE_PAPER:
					byFunction = 0x04;
					break;
				
				case ScanConst.TYPE_CARD:
					byFunction = 0x08;
					break;
				
				// Retrieve and any other type skip the status check.
				default:
					return;
			}
			
			byte[] abyData = null;
			
			// Command creation of the status request 
			byte[] abyStatusByte = new byte[] {0x1D, 0x28, 0x47, 0x02, 0x00, 0x20, 0x30};  //'Request condition 1
			
			// Initialization  wait information
			InitializeWaitInformation(4);
	
			// Output command
			OutputData(abyStatusByte, true, ScanConst.REQUIRED_EXCLUSIVE);
			
			try
			{
				// Waiting arrival of the status
				abyData = WaitInformationResponse(10000, m_objState);
			}
			catch (ScanException se)
			{
				if (se.GetErrorCode() == 302)
				{
					// An exception error of the PrinterStateException 
					PrinterStateException pse = (PrinterStateException)se.GetThrowable();
					if (pse.GetErrorCode() == PrinterState.PTR_STATE_NO_INSERT)
					{
						// Send out the information "Paper/Card is not inserted."
						string strInformation = null;
						if (iType == ScanConst.TYPE_PAPER)
						{
							strInformation = "Check paper is not inserted.";
						}
						else
						{
							// Card
							strInformation = "Card is not inserted.";
						}
						throw new ScanException(ErrorConst.ERR_CODE_CANCEL, strInformation);
					}
				}
				throw se;
			}
			
			// Parameter confirmation of the arrival parameter
			if (abyData == null)
			{
				throw new ScanException(ErrorConst.ERR_CODE_PARAM);
			}

			// Bit 0x04 (paper) or 0x08 (card) set in byte 2 of the status reply blocks the
			// requested scan type.
			byte byState = abyData[2];

			// Near function confirmation of the type  specified to be supported
			if ((byState & byFunction) != 0)
			{
				throw new ScanException(ErrorConst.ERR_CODE_ILLEGAL, "Scanning cannot be executed under the current condition.");
			}

		}

		/// <summary> 
		/// Selecting method of the scanning sheet
		/// </summary> 
		/// <param name="iSheet">Scanning target</param>
		protected virtual void SelectActiveSheet(int iSheet)
        {
			bool bExlusive = false;
			byte[] abyData = new byte[] {0x1D, 0x28, 0x47, 0x02, 0x00, 0x50, 0x02};

			switch (iSheet)
			{
				case ScanConst.SCAN_TARGET_NONE:
					// Select "unselected"
					abyData[6] = 0x02;
	
					break;
				
				case ScanConst.SIDE_FBONT:
					// Front
					abyData[5] = 0x30;
					abyData[6] = 0x04;
					break;
				
				case ScanConst.SIDE_BACK:
					// Back
					abyData[5] = 0x30;
					abyData[6] = 0x44;
					break;
				
				case ScanConst.SCAN_TARGET_PREPARE:
					// Prepare paper
					byte[] abyDataReading = new byte[] {0x1B, 0x4A, 0x00, 0x1B, 0x66, 0x00, 0x00, 0x1B, 0x63, 0x30, 0x04, 0x1D, 0x28, 0x47, 0x02, 0x00, 0x50, 0x20};  // PaperReady
					
					// Clamp time goes out in 100 ms units and only the low byte is kept: 2500 ms
					// becomes 25, and 30000 ms becomes 300 & 0xFF = 44.
					abyDataReading[6] = (byte)((m_iClampTime / 100) & 0xFF); // Clamp time
					
					abyData = abyDataReading;
					
					// Exclusive output
					bExlusive = ScanConst.REQUIRED_EXCLUSIVE;
					break;

				case ScanConst.SCAN_TARGET_CARD:
					// Print condition of the slip and the card
					byte[] abyDataPrint = new byte[] {0x1B, 0x4A, 0x00, 0x1D, 0x28, 0x47, 0x02, 0x00, 0x50, 0x10, 0x1D, 0x28, 0x47, 0x02, 0x00, 0x53, 0x30};  // CardReady
					abyData = abyDataPrint;
					
					// Exclusive output
					bExlusive = ScanConst.REQUIRED_EXCLUSIVE;
					break;
				
				default:
					break;
			}

			OutputData(abyData, true, bExlusive);
		}

		/// <summary> 
		/// Preliminary reading image method
		/// <para>reads thtough a scan unit.</para>
		/// </summary>
		protected virtual void PreScanImage()
        {

			// Command creation of the preliminary reading processing
			byte[] abyCommand = new byte[] {0x1D, 0x28, 0x47, 0x02, 0x00, 0x43, 0x30};  // ExePrepareImaging
			
			//Initialization  wait information
			InitializeWaitInformation(1);
		
			// Output command
			OutputData(abyCommand, true, ScanConst.REQUIRED_EXCLUSIVE);

			// Waiting arrival of the result
			byte[] abyReceiveData = WaitInformationResponse(10000);
			if (abyReceiveData == null)
			{
				// The null reply can come from a cancel because WaitInformationResponse(long)
				// turns the cancel exception into null; the flag is cleared here so the next
				// prescan is not cancelled at once.
				if(m_bPreScanCancel)
				{
					m_bPreScanCancel = false;
					throw new ScanException(ErrorConst.ERR_CODE_CANCEL);
				}
				else
				{
					throw new ScanException(ErrorConst.ERR_CODE_PARAM);
				}
			}
			
			// Parameter confirmation of the arrival parameter
			if (abyReceiveData.Length < 6 || abyReceiveData[5] != 0x40)    // Complete of the preparation to scan
			{
				throw new ScanException(ErrorConst.ERR_CODE_FAILURE, "Failed prescanning.");
			}
				
	
		}
		
		/// <summary> 
		/// Making method of the receipt format command
		/// </summary> 
		/// <returns>Output command</returns>
		protected virtual byte[] CreateReceiveFormatCommand()
        { 
			byte[] abyCommand = new byte[] {0x1C, 0x28, 0x67, 0x02, 0x00, 0x3C, 0x31};  // RawResponse

			// Byte 6 stays 0x31 (ASCII) unless binary is supported, which matches the analyzer
			// chosen in InitializeInstance.
			if (m_objCapStruct.GetSupportBinary())
			{
				// Setting Raw data Format(0:Binary, 1:ASCII)
				abyCommand[6] = 0x30;
			}

			return abyCommand;
		}

		/// <summary> 
		/// Making method of the area setting command
		/// </summary>
		/// <param name="objSetting"> Scan settings</param>
		/// <returns>Output command</returns>
		protected virtual byte[] CreateAreaSettingCommand(ScanSettingStruct objSetting)
		{
			// The type is read from m_objScanningSetting and not from the parameter;
			// StartScanProcess sets that field to the same setting before this runs.
			int iType = m_objScanningSetting.GetType();
			switch (iType)
			{
				case ScanConst.TYPE_PAPER:
					break;
				
				default:
					return  new byte[0];
			}
			
			// Get available reading area of the one-way communication
			ByteArray objArray = new ByteArray();

			// Get the value of the setting read area
			Rectangle rcReadArea = Rectangle.Empty;

			// Setting read area (x,y,wx,wy)
			byte[] abyCommand = null;
			abyCommand = new byte [] {0x1C, 0x28, 0x67, 0x05, 0x00, 0x29, 0x00, 0x00, 0x00, 0x00};  // SetReadingArea
			
			rcReadArea = objSetting.GetReadArea();
			if (rcReadArea != Rectangle.Empty)
			{
				// Each coordinate is cut to its low byte, so values of 256 and above wrap; the
				// third and fourth bytes are the right and bottom edges, X+Width and Y+Height, and
				// not the sizes.
				abyCommand[6] = (byte)(rcReadArea.X & 0xFF);
				abyCommand[7] = (byte)(rcReadArea.Y & 0xFF);
				abyCommand[8] = (byte)((rcReadArea.X + rcReadArea.Width) & 0xFF);
				abyCommand[9] = (byte)((rcReadArea.Y + rcReadArea.Height) & 0xFF);
			}
			
			objArray.Append(abyCommand);
			
			// Release read restricted area
			abyCommand = new byte [] {0x1C, 0x28, 0x67, 0x02, 0x00, 0x38, 0x00};  // CancelFilterArea
			objArray.Append(abyCommand);

			// Get restriction values of the setting
			Rectangle[] rcFilterAreas = null;
			rcFilterAreas = objSetting.GetFilterAreas();
			if (rcFilterAreas != null)
			{
				for (int i = 0, length = rcFilterAreas.Length; i < length; i++)
				{
					// Setting read restricted area (uc,x,y,wx,wy)
					if (!(rcFilterAreas[i] == Rectangle.Empty))
					{
						abyCommand = new byte [] {0x1C, 0x28, 0x67, 0x06, 0x00, 0x39, 0x00, 0x00, 0x00, 0x00, 0x00};  // SetFilterArea
						// Filter slots are numbered from 1 by position in the array; empty
						// rectangles leave their number unused, so the numbering does not close
						// up.
						abyCommand[6] = (byte)((i + 1) & 0xFF);
						abyCommand[7] = (byte)(rcFilterAreas[i].X & 0xFF);
						abyCommand[8] = (byte)(rcFilterAreas[i].Y & 0xFF);
						abyCommand[9] = (byte)((rcFilterAreas[i].X + rcFilterAreas[i].Width) & 0xFF);
						abyCommand[10] = (byte)((rcFilterAreas[i].Y + rcFilterAreas[i].Height) & 0xFF);
						objArray.Append(abyCommand);
					}
				}
			}

			return objArray.GetBytes();
		}   
		 
		/// <summary>
		/// Making method of the setting command
		/// </summary>
		/// <param name="objSetting"> Scan settings</param>
		/// <returns>Output command</returns>
		protected virtual byte[] CreateSettingCommand(ScanSettingStruct objSetting)
        {
			ByteArray objUnit = new ByteArray();

			// Color value setting(00:Black and white, 01:Color)
			int iColor = objSetting.GetColor();
			
			// Image format: (00:JPEG compression ratio level 2, 01:JPEG compression ratio level 1, 
			//                10:BMP(Binary), 11:BMP(16 Gray), 12:BMP(256 Gray))
			int iFormat = objSetting.GetFormat();

			// Threshold setting (Color 1:00,Color 2:01-FF)
			int iThreshold = objSetting.GetThreshold();

			// Presence setting of the sharpness (False:00, True:01)
			bool bSharpness = objSetting.GetSharpness();

			// Certain set of scan unit
			byte[] abyCommand1 = CreateSelectScanUnitCommand(objSetting);
			objUnit.Append(abyCommand1);
			
			// Setting of the read restricted area
			byte[] abyAreaSetting = CreateAreaSettingCommand(objSetting);
			objUnit.Append(abyAreaSetting);

			// Declaration of the number of the inch track gave
			byte[] abyCommand = new byte [] {0x1C, 0x28, 0x67, 0x03, 0x00, 0x32, 0x30, 0x30};  // SetDecodePrintNumber	1
			switch (iFormat)
			{
				case ScanConst.FORMAT_THREE:   // 3. BMP(16 Grey-scale)
					abyCommand[7] = 0x31;      // Number of print : One
					break;
				
				case ScanConst.FORMAT_FOUR:    // 4. BMP(256 Grey-scale)
					if (iColor == ScanConst.COLOR_TWO)    // Color 2
					{
						abyCommand[6] = 0x31;  // Number - Five
						abyCommand[7] = 0x30;  // Number of print : Ten
					}
					else
					{
						abyCommand[7] = 0x32;  // Number of print : Ten
					}
					break;
				
				case ScanConst.FORMAT_FIVE:     // 5. RAW(BGR)
					abyCommand[6] = 0x32;      // Number - Ten
					abyCommand[7] = 0x31;      // Number - One
					break;
				
				default:
					break;
			}

			objUnit.Append(abyCommand);

			// Command creation of the scanning image setting 
			if (!m_bPreScanExec || iColor != ScanConst.COLOR_TWO || bSharpness)
			{
				byte[] abyCommand2 = new byte [] {0x1C, 0x28, 0x67, 0x05, 0x00, 0x28, 0x30, 0x01, 0x31, 0x00};  // SetImagingSettingColor2
				if (iColor == ScanConst.COLOR_ONE)
				{
					// Coloring function ON
					abyCommand2[7] = 0x08;
				}
				
				if (bSharpness)
				{
					// Sharpness ON
					abyCommand2[8] = 0x32;
				}
				
				// Black/White threshold
				abyCommand2[9] = (byte)(iThreshold & 0xFF);
				
				objUnit.Append(abyCommand2);
			}

			return objUnit.GetBytes();
		}
	
		/// <summary>
		/// Making method of the scan command
		/// </summary> 
		/// <param name="objSetting">Scan settings</param>
		/// <returns>Output command</returns>
		protected virtual byte[] CreateScanCommand(ScanSettingStruct objSetting)
        { 
			byte[] abyCommand = new byte[] {0x1D, 0x28, 0x47, 0x05, 0x00, 0x41, 0x01, 0x00, 0x30, 0x30};  // ExeImaging
			
			int iID = objSetting.GetID();

			// Setting of the storage area
			if (objSetting.GetStorage())
			{
				// Add data to current image
				abyCommand[8] = 0x31;
			}
			else
			{
				// Retrieve data from memory or scan and return data to the send image
				abyCommand[8] = 0x30;
			}
			
			// Saving access ID
			abyCommand[6] = (byte)(iID & 0xFF);
			abyCommand[7] = (byte)((iID & 0xFF00) >> 8);
			
			return abyCommand;
		}

		/// <summary> 
		/// Making method of the retrieve command
		/// </summary> 
		/// <param name="objSetting">Scan settings</param>
		/// <returns>Output command</returns>
        protected virtual byte[] CreateRetrieveCommand(ScanSettingStruct objSetting)
        {
			byte[] abyCommand = new byte[] {0x1D, 0x28, 0x47, 0x03, 0x00, 0x42, 0x01, 0x00};  // RetrieveImage
			
			// Setting of the storage area
			int iID = objSetting.GetID();
			
			// Saving access ID
			abyCommand[6] = (byte)(iID & 0xFF);
			abyCommand[7] = (byte)((iID & 0xFF00) >> 8);
			
			return abyCommand;
        }
	
		/// <summary>
		/// Making method of the scan unit certain command
		/// </summary> 
		/// <param name="objSetting">Scan settings</param>
		/// <returns>Output command </returns>
        protected virtual byte[] CreateSelectScanUnitCommand(ScanSettingStruct objSetting)
        {
			byte[] abyCommand = new byte[]{0x1C, 0x28, 0x67, 0x02, 0x00, 0x20, 0x30};  // SetImagingMode
			
			// Only required when the card scanning is supported
			if (!m_objCapStruct.GetSupportCard())
			{
				return  new byte[0];
			}
			
			// Change it to corresponding setup value
			if (objSetting.GetType() == ScanConst.TYPE_CARD)
			{
				// Card
				abyCommand[6] = 0x31;
			}
			else
			{ 
				// PaperReady
				abyCommand[6] = 0x30;
			}
			
			return abyCommand;
        }

	}
}
