using System;
using Microsoft.PointOfService;
using System.IO;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002.ej;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
	/// <summary>
	/// Base for printer outputs that also feed the electronic journal. One lock on this instance
	/// covers each print, so jobs from the device service and from the journal never interleave on
	/// the port.
	/// </summary>
	public abstract class CommonOutputToPrinterAndEJ : CommonOutputToPrinter, LogDataPrinter
	{
		protected TransactionDataQueue m_TransactionQueue = null;
		protected AccessToEJService m_EJService = null;
		protected BaseConfirmState m_objConfirmState = null;
		protected bool m_PrinterLastUsedByEJ = false;
		protected bool m_bIsOpen = false;
		protected bool m_bUseProcessID = false;
		public CommonOutputToPrinterAndEJ ()
		{
		}
		/**
		 * <p>Set the printing state confirmation object which does the type check to the member variable. </p>
		 * <p>When there is no object for the member variable, The printing state confirmation object acquires from me_Service. </p>
		 * 
		 * @param baseConfirmState It is an argument though printing state confirms object. 
		 */
		public virtual void SetConfirmState ( BaseConfirmState baseConfirmState )
		{
			// With a service attached, its confirm state wins over the argument; the argument is
			// kept only when there is no service.
			if ( m_Service == null )
			{
				m_objConfirmState = baseConfirmState;
			}
			else
			{
				m_objConfirmState = m_Service.GetConfirmState ();
			}
		}
		/**
		 * <p>Set EJ related instance to the member variable. </p>
		 * 
		 * @param EJService It is an argument though AccessToEJService object. 
		 * @param dataQueue It is an argument though TransactionDataQueue object. 
		 * 
		 */
		public virtual void SetEJRelatedInstances ( AccessToEJService EJService, TransactionDataQueue dataQueue )
		{
			this.m_EJService = EJService;
			this.m_TransactionQueue = dataQueue;
		}
		/**
		 * <p>Monitor the output process to the printer in the stratification structure. </p>
		 * 
		 * @param dataStruct structure data of the output request received from the device service 
		 * @param fromPrinterService It is a flag to discriminate whether it is a call from Printer Service.
		 * 
		 * @exception PosControlException
		 */
		protected virtual void OutputToPrinterImp ( OutputDataStruct dataStruct, bool fromPrinterService )
		{
			lock ( this )
			{
				// The confirm state is fetched late here because the service may be attached after
				// SetConfirmState was called.
				if ( m_Service != null && m_objConfirmState == null )
				{
					m_objConfirmState = m_Service.GetConfirmState ();
				}
				//validate argument  outputData
				if ( dataStruct == null )
				{
					throw m_UPOSExceptionCreator.CreatePosControlException ( -1, "", null );
				}
				//validate openning
				if ( m_objPort == null ||
				    ( m_Service == null && fromPrinterService != false ) )
				{
					throw m_UPOSExceptionCreator.CreatePosControlException ( -1, "", null );
				}
				//get transmit type to printer
				int iTransType = dataStruct.GetTransmitType ();
				// Transmit type 2 and process-ID tracking both need response commands from the
				// printer, so they cannot run without an analyzer.
				if ( iTransType == 2 ||
				    m_bUseProcessID )
				{
					if ( m_ResponseAnalyzer == null )
					{
						throw m_UPOSExceptionCreator.CreatePosControlException ( -1, "", null );
					}
				}
				MemoryStream cmdStream = new MemoryStream ();
				MemoryStream settingStream = new MemoryStream ();
				BasePrinterSetting[] endSetting = dataStruct.GetEndSetting ();
				try
				{
					m_aiStationIndex = dataStruct.GetStationIndex ();
					// Flow type 0 skips the pre-check. Error 2004 is let through so that output
					// can still be queued while that state is reported.
					if ( dataStruct.GetFlowType () != 0 )
					{
						try
						{
							CheckError (m_aiStationIndex, false);
						}
						catch ( PosControlException pce )
						{
							PrinterStateException pse = pce.InnerException as PrinterStateException;
							if ( pse == null ||
							    pse.GetErrorCode () != 2004 )
							{
								throw pce;
							}
						}
					}
					if ( endSetting == null )
					{
						// An empty end setting still gets one slot, so CheckError can index slot
						// 0.
						m_abBecomeWaitRemoval = new bool[ 1 ];
					}
					else
					{
						m_abBecomeWaitRemoval = new bool[ endSetting.Length ];
						for ( int cnt = 0; cnt < endSetting.Length; cnt++ )
						{
							m_abBecomeWaitRemoval [ cnt ] = endSetting [ cnt ].GetBecomeWaitRemoval ();
						}
					}
					if ( dataStruct.GetAppendDeviceSelect () )
					{
						byte[] temp_data = { 0x1B, 0x3D, 0x01 };
						cmdStream.Write ( temp_data, 0, temp_data.Length );
					}
					byte[] baseCommand = null;
					if ( fromPrinterService )
					{
						baseCommand = CreateOutputData ( dataStruct );
					}
					else
					{
						byte[][] byteCommands = dataStruct.GetOutputData ();
						baseCommand = byteCommands [ 0 ];
					}
					// The transmit ID is reserved here but only committed after the port write
					// succeeds; a failed write steps it back.
					cmdStream.Write ( baseCommand, 0, baseCommand.Length );
					this.m_iTransmitID = m_iLastTransmitID + 1;
					dataStruct.SetTransmitID ( m_iTransmitID );
					byte [] buf1 = new byte[ cmdStream.Length ];
					buf1 = cmdStream.ToArray ();
					// settingStream gets the command before the response request is added, so a
					// resend from the stored data does not repeat the tracking command.
					settingStream.Write ( buf1, 0, buf1.Length );
					if ( iTransType == 2 ||
					    m_bUseProcessID )
					{
						byte[] responseCommand = GetResponseCommand ( m_iTransmitID );
						cmdStream.Write ( responseCommand, 0, responseCommand.Length );
					}
				}
				catch ( PosControlException pce )
				{
					throw pce;
				}
				catch ( Exception e )
				{
					throw m_UPOSExceptionCreator.CreatePosControlException ( -1, "", e );
				}
				long lTimeoutTime = dataStruct.GetTimeoutTime ();
				try
				{
					// asynchronous 
					if ( dataStruct.GetPortTimeout () < 0 )
					{
						// A negative port timeout means the write is queued and returns at once.
						// The stored output is replaced so the request can be sent again later.
						m_objPort.WritePort ( cmdStream.ToArray (),
						                     (int)cmdStream.Length,
						                     dataStruct.GetMaxOutputSize (),
						                     m_iTransmitID,
						                     dataStruct.GetFlowType (),
						                     -1,
						                     this );
						byte[][] temp_arr = new byte[ 1 ][];
						temp_arr [ 0 ] = settingStream.ToArray ();
						dataStruct.SetOutputData ( temp_arr );
					}
						// synchronous 
					else
					{
						m_objPort.WritePort ( cmdStream.ToArray (),
						                     (int)cmdStream.Length,
						                     dataStruct.GetMaxOutputSize (),
						                     m_iTransmitID,
						                     dataStruct.GetFlowType (),
						                     dataStruct.GetPortTimeout (),
						                     this );
					}
				}
				catch ( CommControlException o )
				{
					// Undo the reserved ID so that m_iLastTransmitID stays the last ID the port
					// accepted.
					m_iTransmitID--;
					CheckError (m_aiStationIndex, false);
					throw m_UPOSExceptionCreator.CreatePosControlException ( o );
				}
				m_iLastTransmitID = m_iTransmitID;
				bool bNoError = true;
				if ( iTransType == 1 ||
				    iTransType == 2 )
				{
					bNoError = WaitEndOfTransmit ( lTimeoutTime );
				}
				// Waiting for the print to finish also happens under process-ID tracking even if
				// the transmit wait failed, because the journal copy must not be queued before the
				// printer confirms or reports an error.
				if ( ( bNoError &&
				      iTransType == 2 ) ||
				    m_bUseProcessID )
				{
					bNoError = WaitEndOfPrint ( m_iTransmitID, lTimeoutTime );
				}
				// The wait-for-removal flags only matter during this job; clearing them stops a
				// later CheckError from skipping error 1023.
				for ( int count = 0;
				     count < m_abBecomeWaitRemoval.Length;
				     count++ )
				{
					m_abBecomeWaitRemoval [ count ] = false;
				}
				if ( endSetting != null )
				{
					for ( int i = 0;
					     i < endSetting.Length;
					     i++ )
					{
						// when end without mistake, delete character string. 
						if ( bNoError )
						{
							endSetting [ i ].ClearTransmitImageSize ();
						}
							// when there is a mistake 
						else
						{
							// because the reset transmits re-transmitting, object is left. 
							if ( !m_bSupportedClearBuffer &&
							    endSetting [ i ].GetBuffer () )
							{
								try
								{
									CheckError (m_aiStationIndex);
									continue;
								}
								catch ( PosControlException poe )
								{
									int bddemyo_umyo = (int)poe.ErrorCode;
									int extended = poe.ErrorCodeExtended;
									if ( bddemyo_umyo == ( (int)Microsoft.PointOfService.ErrorCode.NoHardware ) ||
									    extended == 5008 ||
									    extended == 5003 ||
									    extended == 5005 ||
									    extended == 5002 ||
									    extended == 5010 ||
									    extended == 5001 ||
									    extended == 204 )
									{
										endSetting [ i ].SetStation ( -1 );
									}
									else
									{
										RecoverError ( poe );
									}
									continue;
								}
							}
							// when the buffer deletion command is not supported 
							endSetting [ i ].SetStation ( -1 );
						}
					}
				}
				//return the request characteristic set by request
				if ( endSetting != null )
				{
					for ( int i = 0; i < endSetting.Length; i++ )
					{
						// This assumes m_aiStationIndex has at least as many entries as
						// endSetting.
						if ( m_Service != null )
						{
							m_Service.UpdateDeviceSetting ( m_aiStationIndex [ i ], endSetting [ i ] );
						}
					}
				}
				else if ( m_bAppendedLF )
				{
					m_Service.GetPrinterSetting ().SetBuffer ( false );
				}
				// On failure the error found by CheckError is thrown first. If none is found, 5009
				// is thrown when a power-on notice came in for this transmit ID; otherwise a 1007
				// timeout is thrown.
				if ( !bNoError )
				{
					try
					{
						CheckError (m_aiStationIndex);
					}
					catch ( PosControlException poe )
					{
						m_aiStationIndex = null;
						RecoverError ( poe );
						throw poe;
					}
					m_aiStationIndex = null;
					if ( m_iLastPowerONID == m_iTransmitID )
						throw m_UPOSExceptionCreator.CreatePosControlException ((int)Microsoft.PointOfService.ErrorCode.Failure,
						                                                        5009,
						                                                        "The printer power was restored.",
						                                                        null);
					else
						throw m_UPOSExceptionCreator.CreatePosControlException ((int)Microsoft.PointOfService.ErrorCode.Failure,
						                                                        1007,
						                                                        "It could not complete output within the specified period.",
						                                                        null);
				}
			}
		}
		public override void OutputToPrinter ( OutputDataStruct dataStruct )
		{
			// After the journal has used the printer, the saved station settings are stale.
			// Re-selecting stations 2, 1 and then 0 makes the printer settings be sent again
			// before this job.
			if ( m_PrinterLastUsedByEJ )
			{
				BasePrinterSetting[] startSetting = dataStruct.GetStartSetting ();
				//initialize character position structure within clear device 
				if ( startSetting != null && startSetting [ 0 ] != null )
				{
					startSetting [ 0 ].UpdateProperties ( null );
					startSetting [ 0 ].SetStation ( 2 );
					startSetting [ 0 ].SetStation ( 1 );
					startSetting [ 0 ].SetStation ( 0 );
				}
				if ( startSetting != null && m_aiStationIndex != null )
				{
					for ( int i = 0; i < startSetting.Length; i++ )
					{
						m_Service.UpdateDeviceSetting ( m_aiStationIndex [ i ], null );
					}
				}
			}
			// Journal copies need print-completion tracking, so process IDs are turned on only
			// when the copy will really be written.
			if ( dataStruct.GetWriteToEJ () &&
			    m_EJService != null &&
			    m_TransactionQueue != null &&
			    !m_bIgnoreWaitPrint )
			{
				m_bUseProcessID = true;
			}
			else
			{
				m_bUseProcessID = false;
			}
			OutputToPrinterImp ( dataStruct, true );
			if ( dataStruct.GetWriteToEJ () &&
			    m_EJService != null &&
			    m_TransactionQueue != null &&
			    !m_EJService.Suspended )
			{
				ByteArray byteData = new ByteArray ();
				// The journal copy starts with the same device-select command that
				// OutputToPrinterImp adds.
				byte[] replaceCommand = { 0x1B, 0x3D, 0x01 };
				byteData.Append ( replaceCommand );
				//append state change command before state value update 
				if ( m_EJService.GetEJProperties ().GetStateStruct ().GetIsTransactionStart () )
				{
					BasePrinterSetting clonePrinterSetting = null;
					// A clone is used so the live printer setting is not changed; station -1 is
					// mapped to 0 to make the property diff valid.
					clonePrinterSetting = (BasePrinterSetting)( m_Service.GetPrinterSetting ().Clone () );
					if ( clonePrinterSetting.GetStation () == -1 )
					{
						clonePrinterSetting.SetStation ( 0 );
					}
					long lAppendedPropFlag = clonePrinterSetting.CompareProperties ( null );
					if ( lAppendedPropFlag != 0 )
					{
						byteData.Append ( m_Service.GetCommandCreator ( 0 ).GetAppendedCommand ( lAppendedPropFlag, clonePrinterSetting ) );
					}
				}
				byte[][] byteArr = dataStruct.GetOutputData ();
				byte[][] replaceCmdAry = new byte[ 1 ][];
				// Cut commands are blanked in the journal copy so replaying it does not cut paper.
				// This replaces the job's output data in place.
				replaceCmdAry [ 0 ] = ReplaceCutterCommand ( byteArr [ 0 ] );
				dataStruct.SetOutputData ( replaceCmdAry );
				byte[] outputDat = CreateOutputData ( dataStruct );
				//append default output log 
				byteData.Append ( outputDat );
				StatisticsPrintStruct statPrintStruct = dataStruct.GetStatisticsPrintStruct ();
				if ( statPrintStruct != null )
				{
					statPrintStruct = (StatisticsPrintStruct)statPrintStruct.Clone ();
				}
				else
				{
					statPrintStruct = new StatisticsPrintStruct ( 0 );
				}
				OutputToEJStruct outputStruct = new OutputToEJStruct ( statPrintStruct, byteData.GetBytes (), FindDummyDataSize ( replaceCmdAry [ 0 ] ) );
				// The queue is shared with the journal writer thread, so it is offered under the
				// queue's own sync root.
				lock ( m_TransactionQueue.GetSyncRoot () )
				{
					m_TransactionQueue.Offer ( outputStruct );
				}
			}
			m_PrinterLastUsedByEJ = false;
		}

		/// <summary>
		/// Scans for the 1D 28 4C command and returns the largest 16-bit length that follows it,
		/// low byte first at index +0 and high byte first at index +1 as read here. For example,
		/// bytes 10 00 give 16.
		/// </summary>
		protected int FindDummyDataSize ( byte[] baseCommand )
		{
			byte[] confirm_command = { 0x1D, 0x28, 0x4c };
			int return_value = 0;
			int comLength = baseCommand.Length;
			int confirmLength = confirm_command.Length;
			bool isSame = true;
			// The loop only tests positions where the command and its two length bytes still fit
			// in the array.
			for ( int i = 0; i + confirmLength + 1 < comLength; ++i )
			{
				for ( int j = 0; j < confirmLength; ++j )
				{
					if ( baseCommand [ i + j ] != confirm_command [ j ] )
					{
						isSame = false;
						break;
					}
				}
				if ( isSame == true )
				{
					int lH = baseCommand [ i + confirmLength ];
					int lL = baseCommand [ i + confirmLength + 1 ];
					int min = lH + ( lL * 256 );
					if ( return_value < min )
					{
						return_value = min;
					}
					// Skip over the body of the matched command, so bytes inside it are not
					// treated as another command header.
					i = i + ( min - 1 ) + 2;
					if ( ( i + return_value ) > ( comLength - 1 ) )
					{
						return return_value;
					}
				}
				else
				{
					isSame = true;
				}
			}
			return return_value;
		}
		/** 
		 * <p>Convert a command of one dotted to the staggered cut command to debit to log information.</p>
		 * 
		 * @param baseCommand 
		 * @return converted command 
		 */
		protected byte[] ReplaceCutterCommand ( byte[] baseCommand )
		{
			byte[] command1 = m_Service.GetCommandCreator ( 0 ).GetCommandCutter ( 100 );
			byte[] retCommand;
			// The byte at position BDI in the cutter command can vary between cut forms, so it is
			// ignored when matching. Other lengths are matched twice, with byte 4 set to 105 and
			// then 109.
			if ( command1.Length == 9 )
			{
				int BDI = 5;
				retCommand = ReplaceCommand ( baseCommand, command1, BDI );
			}
			else if ( command1.Length == 10 )
			{
				int BDI = 6;
				retCommand = ReplaceCommand ( baseCommand, command1, BDI );
			}
			else
			{
				// command1 is written to directly, so whatever array GetCommandCutter returns is
				// changed.
				command1 [ 4 ] = 105;
				retCommand = ReplaceCommand ( baseCommand, command1, -1 );
				command1 [ 4 ] = 109;
				retCommand = ReplaceCommand ( baseCommand, command1, -1 );
			}
			return retCommand;
		}
		/** 
		 * <p>To replace the character sequences of two dimension arrangement.</p>
		 * 
		 * @param OriginalCommand The character sequence of the conversion target
		 * @param replaceCommand The character sequence to replace
		 * @param iBlindByte Blind byte(It is the part where the same character string may not be there) 
		 * @return converted command 
		 */
		protected byte[] ReplaceCommand ( byte[] OriginalCommand, byte[] replaceCommand, int iBlindByte )
		{
			int orgLength = OriginalCommand.Length;
			int repLength = replaceCommand.Length;
			int i = 0;
			bool isSame = true;
			// The loop tests every position where a full match fits, up to one ending at the
			// last byte. Matches are zeroed in place, so the caller's array
			// changes.
			while ( i <= ( orgLength - repLength ) )
			{
				for ( int j = i; j < i + repLength; ++j )
				{
					int index = j - i;
					if ( index != iBlindByte )
					{
						if ( ( replaceCommand [ j - i ] != OriginalCommand [ j ] ) )
						{
							isSame = false;
							break;
						}
					}
				}
				if ( !isSame )
				{
					i++;
				}
				if ( isSame )
				{
					for ( int j = i; j < i + repLength; ++j )
					{
						OriginalCommand [ j ] = 0;
					}
					i = i + repLength;
				}
				isSame = true;
			}
			return OriginalCommand;
		}
		public override void Open ( BasePortControl port, BaseAccessToService service )
		{
			// Open is reentrant. A second caller only supplies a missing service, and the port
			// stays as it was first opened.
			if ( m_bIsOpen )
			{
				if ( m_Service == null &&
				    service != null )
				{
					m_Service = service;
				}
				return;
			}
			base.Open ( port, service );
			m_bIsOpen = true;
		}
		public override void DeleteService ()
		{
			m_Service = null;
		}
		public override void Close ()
		{
			base.Close ();
			m_bIsOpen = false;
			m_objConfirmState = null;
			m_TransactionQueue = null;
			m_EJService = null;
		}
		/**
		 * <p>Transfer a request to the printer with DeviceServiceAccessor to write it in journal to the printer. </p>
		 *
		 * @param datastruct A data structure to transmit to the printer 
		 * @throws PosControlException The factor on this device in the processing though it is executed though the datastruct is null 
		 */
		public void EJOutputToPrinter ( OutputDataStruct datastruct )
		{
			try
			{
				OutputToPrinterImp ( datastruct, false );
				if ( datastruct.GetStatisticsPrintStruct () != null )
				{
					m_EJService.SetStatisticsPrintData ( datastruct.GetStatisticsPrintStruct () );
				}
				// Marks the printer as last used by the journal, so the next normal job re-sends
				// its settings.
				if ( !m_PrinterLastUsedByEJ )
				{
					m_PrinterLastUsedByEJ = true;
				}
				if ( m_Service != null )
				{
					m_Service.UpdateDeviceSetting ( 0, null );
				}
			}
			catch ( PosControlException poe )
			{
				// These extended codes are raised again as Failure with the same extended code, so
				// callers see a plain failure. The caller passes null to UpdateDeviceSetting as
				// the station-0 reset.
				if ( poe.ErrorCodeExtended == 201 ||
				    poe.ErrorCodeExtended == 202 ||
				    poe.ErrorCodeExtended == 203 ||
				    poe.ErrorCodeExtended == 211 ||
				    poe.ErrorCodeExtended == 211 ||
				    poe.ErrorCodeExtended == 213 ||
				    poe.ErrorCodeExtended == 214 ||
				    poe.ErrorCodeExtended == 215 ||
				    poe.ErrorCodeExtended == 216 ||
				    poe.ErrorCodeExtended == 5003 ||
				    poe.ErrorCodeExtended == 5002 ||
				    poe.ErrorCodeExtended == 5001 ||
				    poe.ErrorCodeExtended == 5004 )
				{
					throw new PosControlException ( poe.Message, Microsoft.PointOfService.ErrorCode.Failure, poe.ErrorCodeExtended, poe );
				}
				throw poe;
			}
		}
		/**
		 * <p>Monitor an error state at the time of the printer control. </p>
		 * <p>It is corrected only when exception handling corresponds in the case of the specific error of 
		 * GSR and finishing the error monitoring when an error occurs using TransactionQueue though ResponseAnalyzer. </p>
		 * 
		 * @param aiStationIndex Station index of the printer setting 
		 * @param bAfterQueue Flag passed on to the created exception 
		 * @throws PrinterStateException When the printer detected an error
		 */
		protected override void CheckError ( int[] aiStationIndex, bool bAfterQueue )
		{
			// This tests the field, not the argument. With no job in progress there is nothing to
			// check.
			if ( m_aiStationIndex == null )
				return;
			for ( int i = 0;
			     i < aiStationIndex.Length;
			     i++ )
			{
				try
				{
					if ( aiStationIndex [ i ] == -1 )
					{
						m_objConfirmState.ConfirmOffline ();
					}
					else
					{
						m_objConfirmState.ConfirmCondition ( aiStationIndex [ i ] );
					}
				}
				catch ( IllegalParameterException )
				{
				}
				catch ( PrinterStateException eptre )
				{
					// Error code 1 on any station but the last is skipped, so only the last
					// station can report it.
					if ( i < aiStationIndex.Length - 1 &&
					    eptre.GetErrorCode () == 1 )
					{
						continue;
					}
					// Error 1023 is ignored for a station whose end setting expects paper to be
					// waiting for removal.
					if ( eptre.GetErrorCode () == 1023 )
					{
						if ( m_abBecomeWaitRemoval != null &&
						    m_abBecomeWaitRemoval [ i ] )
						{
							continue;
						}
					}
					throw m_UPOSExceptionCreator.CreatePosControlException ( eptre, bAfterQueue );
				}
			}
		}

		/**
		 * <p>A process of restoration dealing with the recoverable error of error occurrence monitoring thread is executed. </p>
		 * <p>It corrects it in error occurrence monitoring thread when a customized error corresponds to the specific error of GSR. </p>
		 *
		 * @param orgException The true PosControlException when error occurrence monitor thread stops because of the error occurs 
		 */
		protected override void RecoverError ( Microsoft.PointOfService.PosControlException orgException )
		{
			if ( m_EJService == null )
			{
				base.RecoverError ( orgException );
				return;
			}
			// When the printer cannot run commands while offline, journal recovery is skipped
			// entirely.
			if ( !m_EJService.GetConfirmStateCommon ().GetPrinterCapStruct ().GetOfflineCommandExecuteFunction () )
			{
				return;
			}
			if ( orgException.ErrorCode == Microsoft.PointOfService.ErrorCode.Extended )
			{
				if (
                        orgException.ErrorCodeExtended == 201 ||
                        orgException.ErrorCodeExtended == 203
					)
				{
					m_EJService.CancelError ();
					return;
				}
			}
			if ( orgException.ErrorCode == Microsoft.PointOfService.ErrorCode.Failure )
			{
				if ( orgException.ErrorCodeExtended == 5003 )
				{
					m_EJService.CancelError ();
				}
			}
		}
	}
}
