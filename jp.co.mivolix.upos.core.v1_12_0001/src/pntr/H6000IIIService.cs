using System;
using System.Drawing;
using Microsoft.PointOfService;
using Opos.PointOfService;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0001.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using System.Threading;
using jp.co.mivolix.upos.core.v1_12_0002.ej.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using AsyncThread = jp.co.mivolix.upos.core.v1_12_0002.pntr.io.AsyncThread;
using BarCodeCommandStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BarCodeCommandStruct;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
    /// <summary>
    /// Printer service object for the TM-H6000III.
    /// </summary>
    /// <since>Ver.1.8.0000</since>
    [ServiceObject(DeviceType.PosPrinter, "TM-H6000III", "MIVOLIX TM-H6000III", 1, 12)]
    public class H6000IIIService : H6000IIService, BaseAccessToServiceEJ
    {
		/// <summary>
		///  is Executing WriteEJ
		/// </summary>
		protected bool m_IsWriteToEJ = false;

        #region Property

		protected PrinterLock m_PrinterLock;

        /// <summary>
        /// <para>Printing width for the slip station = Number of horizontal printing dots</para> 
        /// </summary>
        /// <returns>Printing width (int)</returns>
        public override int SlpLineWidth
        {
            get
            {
                CheckOpenClaimEnable();

                int iPaperWidth = m_objPrinterSetting.GetSlipSelection();
				// When the slip selection in the printer setting is not the slip station, the base
				// width is used. The property-based width below applies only to the slip station
				// itself.
				if (iPaperWidth != MivolixPrintCommon.m_iSlipStation)
                {
                    return base.SlpLineWidth;
                }

                iPaperWidth = m_objProperties.GetSlipSelection();
                ConfirmStation(1);

                int iWidth = m_objProperties.GetStnLineWidth(iPaperWidth);
                int iMapMode = m_objProperties.GetMapMode();
                if (iMapMode != (int)MapMode.MODE_DOTS)
                {
                    // In map modes other than dots, the dot width is converted using 127 as the
                    // third argument.
                    iWidth = UnitConversion.ConvertDotToMap(iWidth, iMapMode, 127);
                }

                return iWidth;
            }
        }

		#endregion Property
        #region Method

        #region Public

        /// <summary>
		/// init
        /// </summary>
        public H6000IIIService()
        {
            CommonProperties.ServiceObjectDescription = "TM-H6000III Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2001-2017";
            CommonProperties.DeviceDescription = "MIVOLIX TM-H6000III Printer";
            CommonProperties.DeviceName = "TM-H6000III";
            
            m_objServiceHelper.m_iDevelopmentStart = 2005;
        }

        #endregion Public
        #region Protected

			#region CommonService

		/// <summary>
		/// <para>Claim device.</para>
		/// </summary>
		protected override void ClaimDevice()
		{
			base.ClaimDevice();
			// The lock instance is tied to the port, so every service object on the same port
			// shares one lock. ReleaseDevice deletes it before the base release.
			m_PrinterLock = PrinterLockFactory.CreateInstance(this.m_objPort);
		}

		/// <summary>
		/// <para>Release device.</para>
		/// </summary>
		protected override void ReleaseDevice()
		{
			// The per-port lock is deleted before the base release.
			PrinterLockFactory.DeleteInstance(this.m_objPort);
			base.ReleaseDevice();
		}

			#endregion CommonService

			#region PrinterService

				#region Thread

		/// <summary>
		///  <para> Create output instance </para> </<para> OutputToPrinter generation </para><para> Set the maximum size of synchronized data to be processed simultaneously</para><para> AsyncDataQueue generation</para> <para> AsyncThread generation</para> 
		/// </summary>
		protected override void CreateOutputInstance()
		{
            // This is already built. Creating it again would start a second async thread over the
            // same port.
            if (m_objAsyncThread != null)
            {
                return;
            }

            //==========================================================
            // OutputToPrinter generation
            //==========================================================
            m_objOutputToPrinter = OutputToPrinterFactory.CreateInstance(m_objPort, m_strXmlOutputClass, m_strXmlOutputClassAssem);
            if (m_objOutputToPrinter == null)
            {
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }
            // Buffer clear is enabled only when bit 0x00004000 of the other-function setting is
            // set.
            m_objOutputToPrinter.SetSupportedBufferClear((m_objPrinterInit.GetOtherFunction() & 0x00004000) == 0x00004000);
            m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);
            m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);

            //==========================================================
            // Set the maximum size of synchronized data to be processed simultaneously
            //==========================================================
            m_objDataQueue = new AsyncDataQueue();
            if (m_objDataQueue == null)
            {
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }
            m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);

            //==========================================================
            // AsyncThread generation
            //==========================================================
            m_objAsyncThread = (AsyncThread)CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);
            if (m_objAsyncThread == null)
            {
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }
            m_objAsyncThread.SetInstance(m_objOutputToPrinter, this, null, m_objDataQueue);
            // The thread is started and then suspended at once. It only begins processing when
            // EnableDevice calls ResumeThread.
            m_objAsyncThread.Start();
            m_objAsyncThread.SuspendThread();
		}

		/// <summary>
		///  <para> Output instance </para> </<para> Stop thread </para></<para> Release OutputToPrinter instance</para><para> Release AsyncDataQueue instance</para> <para> Release AsyncThread instance</para> 
		/// </summary>
		protected override void DeleteOutputInstance()
		{
			//==========================================================
			// AsyncDataQueue Instance Release
			//==========================================================
			if (m_objDataQueue != null) {
			    // The queue is emptied first so the async thread has no further data to pick up
			    // while it is winding down.
			    m_objDataQueue.RemoveAll(true);
			    m_objDataQueue = null;
            }

			//==========================================================
			// AsyncThread Instance Release
			//==========================================================
			if (m_objAsyncThread != null) {
			    long lStartTime = (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond);
				// The wait object is local, so nothing else pulses it. Monitor.Wait here acts only
				// as a timed sleep.
				object objSync = new object();

                lock (objSync)
			    {
			        // Waits up to twice the transmit timeout for the service to go Idle before
			        // stopping the async thread. With a timeout of 5000 ms that is at most 10000
			        // ms. A TimeSpan of 250000 ticks is a 25 ms poll.
			        while (lStartTime + m_lXmlTransmitTimeout*2
			               >= DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond)
			        {
						if (this.CommonProperties.State == ControlState.Idle) 
						{   
							break;
						}
						try 
						{
							Monitor.Wait(objSync, new TimeSpan(250000));
						}
						catch (ThreadInterruptedException)
						{}
                    }
			    }
			    // The thread is stopped even if the wait ran out before Idle was reached.
			    m_objAsyncThread.StopThread();
			    m_objAsyncThread = null;
            }

			//==========================================================
			// OutputToPrinter Instance Release
			//==========================================================
			if (m_objOutputToPrinter != null) 
			{
			    m_objOutputToPrinter.DeleteService();
			    OutputToPrinterFactory.DeleteInstance(m_objPort);
            }

			// Runs whether or not the instances existed, so leftover writing data is always
			// cleared.
			ClearWritingData(true);
		}

				#endregion Thread

				#region TransactionPrint

		/// <summary>
		/// <para>Executes printing as directed by the control parameter.</para>
		/// </summary>
		/// <param name="iStationIndex">Station</param>
		/// <param name="iControl">control</param>
		/// <param name="bAsyncMode">Success False: Transmit on the starting thread side Succeeded True: Async thread transmits</param>
		protected override void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
		{
			switch(iControl)
			{
			    case MivolixTransactionPrintCommon.START_TRANSACTION:
			        // A transaction cannot start while the station is in 90-degree rotation.
			        if(m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotate90())
			        {
			            //Rotation Print
			            throw new PosControlException("Under rotation printing.", ErrorCode.Illegal, 1005);
			        }
			    
			        // The slot is cleared first, so a failed creation leaves no half-set
			        // transaction behind.
			        m_aobjTransactionPrint[iStationIndex] = null;			    
			        try
			        {
			            m_aobjTransactionPrint[iStationIndex] = (BaseTransactionPrint)CreateInstance(m_astrXmlTransClass[iStationIndex], m_astrXmlTransClassAssem[iStationIndex]);			        
			            m_aobjTransactionPrint[iStationIndex].SetMode(MivolixTransactionPrintCommon.START_TRANSACTION);
			            m_aobjTransactionPrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
			            m_aobjTransactionPrint[iStationIndex].SetPrintSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
			        }
			        catch(PrinterCommandException e)
			        {
			            throw new PosControlException( e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
			        }
			        catch(IllegalParameterException e)
			        {
			            throw new PosControlException( e.Message , (ErrorCode)(-1), e);
			        }
			        catch(Exception e)
			        {
			            throw new PosControlException( e.Message , (ErrorCode)(-1), e);
			        }
			        break;
			        
			    case MivolixTransactionPrintCommon.NORMAL_PRINT:
					// NORMAL_PRINT without a started transaction does nothing.
					if (m_aobjTransactionPrint [iStationIndex] == null) 
					{
						break;
					}

			        // Rotation printing
					if (m_aobjRotatePrint [iStationIndex] != null && m_aobjRotatePrint [iStationIndex].IsRotate90()) 
			        {
			            // Rotation Print(Orthogonal→Horizontal→Orthogonal)
			            int iRotateModeEnd = m_aobjRotatePrint[iStationIndex].GetMode();

						// Rotation is ended and then restored to the saved mode, so the buffered
						// data is closed out in normal orientation. Sideways printing resumes
						// afterwards.
						this.ExecuteRotatePrint(iStationIndex, OposPrnConst.ROTATE_PRINT_NORMAL, bAsyncMode);
						this.ExecuteRotatePrint(iStationIndex, iRotateModeEnd, bAsyncMode);
			        }

					// A pending line feed is added to the buffer once and then cleared, so it is
					// not sent again.
					if (m_bAppendLF) 
					{
						byte[] abyLFCode = new byte[1];
						abyLFCode [0] = MivolixPrintCommon.LF;
						m_aobjTransactionPrint [iStationIndex].AppendData (abyLFCode);
						m_bAppendLF = false;
					}

			        //Get the print data from the print buffer
					byte[] abyData = m_aobjTransactionPrint[iStationIndex].GetData();
					// An empty buffer sends nothing. The transaction is still flushed and dropped
					// below.
					if (abyData != null && abyData.Length > 0)
			        {
			            BasePrinterSetting objPrinterSettingStart = m_aobjTransactionPrint[iStationIndex].GetStartSetting();
			            BasePrinterSetting objPrinterSetting = m_aobjTransactionPrint[iStationIndex].GetPrintSetting();
			            OutputDataStruct objData = new OutputDataStruct();
				    
			            objData.SetDataInformation(abyData, objPrinterSettingStart, objPrinterSetting, true);
				    
			            try
			            {
			                // The statistics print object is set
			                m_objPrintStruct = m_aobjTransactionPrint[iStationIndex].GetStatisticsPrintStruct();

			                // Send output
			                SendOutputData(objData, bAsyncMode, true, false);

			                //Sets the print data in print object.
			                m_objServiceHelper.SetPrintData(m_objPrintStruct);
			            }
			            catch(PosControlException e)
			            {
			                throw e;
			            }
			            finally
			            {
			                // Statistics Printing Object Release
			                m_objPrintStruct = null;
			            }
			        }
			        // Clear Transaction Print
					m_aobjTransactionPrint[iStationIndex].FlushData();
    				// The transaction always ends here, whether or not data was sent, so the next
    				// NORMAL_PRINT without a START does nothing.
    				m_aobjTransactionPrint[iStationIndex] = null;
			        break;
					
				default:
					break;
			}
		}

				#endregion TransactionPrint

				#region DirectIO

        /// <summary>
        /// Change output destination and parameter value of the Device Native Mode command (thread-safe)
        /// </summary>
        /// <param name="command">Entered command</param>
        /// <param name="data">Execution result or parameter</param>
        /// <param name="obj">Execution result or parameter</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
			// Everything is under lock(this), so the EJ flag set for command 100 cannot mix with
			// another locked output call.
			lock (this) 
			{
				CheckOpenClaimEnable();

				switch (command) 
				{
					case 100:
						// Command 100 marks the base DirectIO output for the electronic journal.
						// The flag is cleared after the call, but only when the call returns
						// normally.
						this.m_IsWriteToEJ = true;
						break;
					default:
						break;
				}
				base.DirectIO(command, ref data, ref obj);
				// If base.DirectIO throws, this line is skipped.
				this.m_IsWriteToEJ = false;
			}
        }

				#endregion DirectIO

				#region PrintBarCode

		/// <summary>
		///<para> Print BarCode </para> 
		/// </summary>
		/// <param name="station">Barcode print station</param>
		/// <param name="data">Barcode data</param>
		/// <param name="symbology">Barcode system</param>
		/// <param name="height">barcode height</param>
		/// <param name="width">Barcode width</param>
		/// <param name="alignment">Edge position</param>
		/// <param name="textPosition">HRI data position</param>
		protected override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition)
		{
			lock (this) 
			{
				// Only receipt barcodes are marked for the journal.
				if (station == PrinterStation.Receipt)
				{
					this.m_IsWriteToEJ = true;
				}

				try
				{
				int iStation = (int)station;
				int iStationIndex;
				int iSymbology = (int)symbology;
				int iHeight;
				int iWidth;
				int iAlignment = (int)alignment;
				int iTextPosition = (int)textPosition;
				
				
				byte[] abyData;
				BaseBarCodeCommandCreator objCmdCreator;
				BarCodeCommandStruct objCmdStruct;
				int iRotateMode;
				bool bSideways;
				bool bCheckMode;
				bool bFlush;
				
				//==========================================================
				// PrintBarCode command processing
				//==========================================================
				CheckOpenClaimEnable();			
                string strVer = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
				// The initialization check runs only when the UPOS version string is "false", the
				// same string EnableDevice tests.
				if (strVer == "false")
				{
					CheckInitialized();		
				}
				
				iStationIndex = GetStationIndex( iStation );
				
				// Barcodes are refused on the journal station with extended code 1004.
				if (iStation == MivolixPrintCommon.m_iJournalStation)
				{
					throw new PosControlException( "\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				
				if (!GetCapBarCode(iStationIndex))
				{
					throw new PosControlException( "There is no function.", ErrorCode.Illegal, 1003);
				}
				
				if( m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() )
				{
					if( !CheckPageModePrintBarcode(iStationIndex) )
					{
						throw new PosControlException( "There is no function.", ErrorCode.Illegal, 1003);
					}
				}
				
				iHeight   = height;
				iWidth    = width;
				iAlignment= (int)alignment;
				
				CheckPrintBarCodeParameter(iStationIndex, data, iSymbology, 
					iHeight, iWidth, iAlignment,
					iTextPosition );
				
				int iMapMode = m_objProperties.GetMapMode();
				
				// Only positive height, width and alignment are converted to dots. Zero and
				// negative values keep their meaning as given.
				if( iMapMode != (int)MapMode.MODE_DOTS )
				{
					if( iHeight > 0 )
					{
						iHeight = UnitConversion.ConvertMapToDot( height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
					}
					if( iWidth  > 0 )
					{
						iWidth = UnitConversion.ConvertMapToDot( width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
					if( iAlignment > 0 )
					{
						iAlignment = UnitConversion.ConvertMapToDot( iAlignment, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
				}
				
				try
				{
					abyData = ConvertBarCodeData( data, iSymbology );
				}
				catch(PosControlException)
				{
					// Any conversion failure is reported as an illegal data parameter, extended
					// code 1004.
					throw new PosControlException( "\"data\" parameter is illegal.", ErrorCode.Illegal, 1004 );
				}
				
				if( m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() )
				{
					objCmdCreator = CreateBarCodeInstance( iStationIndex, iHeight,
						iWidth, 0, iTextPosition,
						GetRotateModeFromPageModeDirection( iStationIndex ) );
					ExecutePageModePrintBarcode( iStationIndex, iSymbology, iAlignment, abyData, objCmdCreator );
					
					// Page mode returns early, and the finally block below clears the EJ flag.
					return;
				}
				
				//==========================================================
				// Rotation printing processing
				//==========================================================
				iRotateMode = OposPrnConst.ROTATE_PRINT_NORMAL;
				bSideways=false;
				bCheckMode=false;
				bFlush = false;
				
				iRotateMode  = m_objProperties.GetRotateSpecial();
				if( m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBarcode() )
				{
					iRotateMode  = m_aobjRotatePrint[iStationIndex].GetMode();
					if( m_aobjRotatePrint[iStationIndex].IsRotate90() )
					{
						bSideways = true;
					}
				}
				
				// The rotate mode may be adjusted here. A mode that is not normal and not sideways
				// turns on check mode in the command creator.
				iRotateMode = CheckRotatePrint( iStationIndex, iRotateMode, false, false , true);
				
				if( !bSideways && iRotateMode!=OposPrnConst.ROTATE_PRINT_NORMAL)
				{
					bCheckMode = true;
				}
				
				// When a transaction is open and the barcode is not sideways, the barcode goes
				// into the transaction buffer. Its statistics are added to the transaction rather
				// than recorded now.
				if( !bSideways && m_aobjTransactionPrint[iStationIndex] != null )
				{
					bFlush = true;
				}
				
				objCmdStruct = null;
				try
				{
					objCmdCreator = CreateBarCodeInstance( iStationIndex, iHeight,
						iWidth, iAlignment, iTextPosition,
						iRotateMode);
					objCmdStruct  = objCmdCreator.CreateBarCodeCommand(iSymbology,  abyData,  bCheckMode);
					// Check mode applies the rotation inside the barcode command itself, so the
					// surrounding print runs as normal.
					if( bCheckMode )
					{
						iRotateMode  = OposPrnConst.ROTATE_PRINT_NORMAL;
					}
				}
				catch(PrintBarCodeException e)
				{
					throw new PosControlException(e.GetMessage(), ErrorCode.Illegal, e.GetErrorCode(), e);
				}
				catch(IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}
				
				//Set the barcode commands
				if (bSideways)
				{
					// Rotation printing barcode
					PrintSidewayBarCode( iStationIndex, objCmdStruct, iRotateMode );
				}
				else // Normal barcode
				{
					// The statistics print object is set
					StatisticsPrintStruct objPrintStruct = new StatisticsPrintStruct( iStationIndex );
					objPrintStruct.SetCharPrintedCount(
						objCmdStruct.GetHeight(), objCmdStruct.GetWidth(),
						m_objCapStruct.GetDefaultCharHeight( iStationIndex ),
						m_objCapStruct.GetDefaultCharWidth( iStationIndex ),
						m_objPrinterSetting.GetLineSpacing());
					objPrintStruct.SetBarCodePrintedCount( 1 );
					// A clone is kept for SendOutputData to attach to journal output. The original
					// goes to statistics.
					m_objPrintStruct = (StatisticsPrintStruct)objPrintStruct.Clone();

					PrintNormalBarCode( iStationIndex, objCmdStruct.GetCommand(),
						iRotateMode, bFlush );

					// Statistics print
					if( !bFlush )
					{
						m_objServiceHelper.SetPrintData( objPrintStruct );
					}
					else 
					{
						m_aobjTransactionPrint[iStationIndex].IncrementPrintData( objPrintStruct );
					}
					objPrintStruct = null;
				}
				}
				finally
				{
				// The flag is cleared on every exit, including exceptions and early returns.
				this.m_IsWriteToEJ = false;
				}
			}
		}

				#endregion PrintBarCode

				#region Bitmap

        /// <summary>
        /// <para>Sets the specified bitmap data as the bitmap data in the specified bitmap number and the specified print station.</para>
        /// </summary>
        /// <param name="bitmapNumber">Bitmap number</param>
        /// <param name="station">Printing bitmap station</param>
        /// <param name="fileName">Bitmap file name</param>
        /// <param name="width">Bitmap printing width</param>
        /// <param name="alignment">Bitmap line edge</param>
		protected override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
		{
			lock (this) 
			{
				// The flag is set and cleared only for the receipt, so a flag already raised by
				// someone else is not cleared for other stations.
				if (station == PrinterStation.Receipt)
				{
					this.m_IsWriteToEJ = true;
				}
				base.SetBitmap (bitmapNumber, station, fileName, width, alignment);
				if (station == PrinterStation.Receipt)
				{
					this.m_IsWriteToEJ = false;
				}
			}
		}

        /// <summary>
        /// <para>Prints the specified station using the bitmap as the specified logical width and logical edge.</para>
        /// </summary>
        /// <param name="station">Print station</param>
        /// <param name="strFileName">Bitmap file name</param>
        /// <param name="width">Logical width</param>
        /// <param name="alignment">Logical edge</param>
		protected override void PrintBitmap(PrinterStation station, string strFileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
		{
			lock (this) 
			{
				if (station == PrinterStation.Receipt)
				{
					this.m_IsWriteToEJ = true;
				}
				base.PrintBitmap (station, strFileName, width, alignment);
				// The flag is cleared for every station, including ones that never set it.
				this.m_IsWriteToEJ = false;
			}
		}

        /// <summary>
        /// <para>Print on the specified station using the memory bitmap data format specified with the specified logical behavior and logical width.</para>
        /// </summary>
        /// <param name="station">print station</param>
        /// <param name="data">Memory bitmap data</param>
        /// <param name="type">Memory bitmap data format</param>
        /// <param name="width">logical width</param>
        /// <param name="alignment">logical edge</param>
		protected override void PrintMemoryBitmap(PrinterStation station, byte[] data, Opos.PointOfService.PrintBitmapType type, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
		{
			lock (this) 
			{
				if (station == PrinterStation.Receipt)
				{
					this.m_IsWriteToEJ = true;
				}
				base.PrintMemoryBitmap (station, data, type, width, alignment);
				this.m_IsWriteToEJ = false;
			}
		}

				#endregion

				#region PrintNormal

        /// <summary>
        /// <para>Print the specified station as normal text.</para>
        /// </summary>
        /// <param name="station">Print station</param>
        /// <param name="strData">Print data</param>
		public override void PrintNormal(PrinterStation station, string strData)
		{
			if (station == PrinterStation.Receipt)
			{
				this.m_IsWriteToEJ = true;
			}
			base.PrintNormal(station, strData);
			this.m_IsWriteToEJ = false;
		}

        /// <summary>
        /// PrintNormal loop processing
        /// </summary>
        /// <param name="station">Print station</param>
        /// <param name="strData">Print data</param>
		public override void PrintImmediate(PrinterStation station, string strData)
		{
			if (station == PrinterStation.Receipt)
			{
				this.m_IsWriteToEJ = true;
			}
			base.PrintImmediate(station, strData);
			this.m_IsWriteToEJ = false;
		}

        /// <summary>
        /// <para>Simultaneous printing of document.</para>
        /// <para>For receipt and Journal, if neither of them are supported, prints them in turn from Journal.</para>
        /// </summary>
        /// <param name="stations">Print to station</param>
        /// <param name="strData1">Journal First data</param>
        /// <param name="strData2">Receipt Second data</param>
		public override void PrintTwoNormal(PrinterStation stations, string strData1, string strData2)
		{
			// Only TwoReceiptJournal sets the flag. Receipt-only or other combinations are not
			// marked.
			if(stations==PrinterStation.TwoReceiptJournal)
			{
				this.m_IsWriteToEJ = true;
			}
			base.PrintTwoNormal(stations, strData1, strData2);
			if(stations==PrinterStation.TwoReceiptJournal)
			{
				this.m_IsWriteToEJ = false;
			}
		}

        /// <summary>
        /// <para>Rotation printing of the specified station.</para>
        /// </summary>
        /// <param name="station">Specified print station</param>
        /// <param name="rotation">Rotation</param>
		public override void RotatePrint(PrinterStation station, PrintRotation rotation)
		{
			// Only ending rotation on the receipt (Normal) is marked, since that is the call that
			// sends the rotated data.
			if (station == PrinterStation.Receipt && rotation == PrintRotation.Normal)
			{
				this.m_IsWriteToEJ = true;
			}
			base.RotatePrint (station, rotation);
			if (station == PrinterStation.Receipt && rotation == PrintRotation.Normal)
			{
				this.m_IsWriteToEJ = false;
			}
		}

				#endregion PrintNormal

				#region TransactionPrint

		/// <summary>
		/// <para>Transaction print to the specified printing station.</para>
		/// </summary>
		/// <param name="station">Specified printing station</param>
		/// <param name="control">Transaction control</param>
		public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
		{
			// Only the Normal control on the receipt, which sends the buffered transaction, is
			// marked for the journal.
			if (station == PrinterStation.Receipt && control ==PrinterTransactionControl.Normal)
			{
				this.m_IsWriteToEJ = true;
			}
			base.TransactionPrint (station, control);
			if (station == PrinterStation.Receipt && control ==PrinterTransactionControl.Normal)
			{
				this.m_IsWriteToEJ = false;
			}
		}

				#endregion TransactionPrint

				#region PageModePrint

        /// <summary>
        /// <para>Print page mode to specified station.</para>
        /// </summary>
        /// <param name="objControl">print</param>
		public override void PageModePrint(PageModePrintControl objControl)
		{
			//Only the receipt station is EJ written
			if (objControl == PageModePrintControl.Normal || 
				(objControl == PageModePrintControl.PrintSave && m_objProperties.GetPageModeStation() == 2))
			{
				this.m_IsWriteToEJ = true;
			}

			base.PageModePrint (objControl);

			if (objControl == PageModePrintControl.Normal || 
				(objControl == PageModePrintControl.PrintSave && m_objProperties.GetPageModeStation() == 2))
			{
				this.m_IsWriteToEJ = false;
			}
		}
					
				#endregion PageModePrint

			#endregion PrinterService

			#region BasePrinterService

		/// <summary>
		///<para> Get command generation instance </para><para> Execute sequential print command</para> 
		/// </summary>
		/// <param name="iStationIndex">Station</param>
		/// <param name="objCommandSetter">Raster Command Setter</param>
		/// <returns>Command generation instance</returns>
		public virtual BaseCommandCreator GetCommandCreator(int iStationIndex, BaseCommandSetter objCommandSetter)
		{
			// The setter is installed only for the length of InitializeRecUsingCommand. It runs
			// against a fresh capability struct, so the commands are sent without changing the
			// live struct, which is then restored. If the call throws, the live struct is not
			// restored.
			if (m_aobjCommandSetter[iStationIndex] == null)
			{
				//==========================================================
				// Record the current property structure
				//==========================================================
				DeviceCapabilityStruct objTmpCapStruct = m_objCapStruct;
				
				//==========================================================
				// Create a new structure
				//==========================================================
				m_objCapStruct = new DeviceCapabilityStruct();
				
				//==========================================================
				// Import Raster Command Setter
				//==========================================================
				m_aobjCommandSetter[iStationIndex] = objCommandSetter;
				
				//==========================================================
				// Using commands, initialize(print position setting command immediately Sent)
				//==========================================================
				InitializeRecUsingCommand();
				
				//==========================================================
				// Raster Command Setter Empty
				//==========================================================
				m_aobjCommandSetter[iStationIndex] = null;
				
				
				//==========================================================
				// Discard the new structure and recover it to an existing structure
				//==========================================================
				m_objCapStruct = objTmpCapStruct;
				
				return objCommandSetter;
			}
			else
			{
				// When a setter is already present, the base creator is used and the argument is
				// ignored.
				return GetCommandCreator(iStationIndex);
			}
		}

			#endregion BasePrinterService
		
			#region Initialize *

		/// <summary>
		/// Reception property correction
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			base.InitializeReceiptProperties();
			int iStationIndex = MivolixPrintCommon.m_iRecStationIndex;
			
            // Sets the receipt sideways maximum to 138 characters.
            m_objProperties.SetStnSidewaysMaxChars(138, iStationIndex);

			// A 58 mm receipt gets a page area 360 dots wide. Other sizes get 512 dots. The height
			// is 1662 in both cases, matching MaxPageHeight.
			if (m_iXmlRecPaperSize == 58)
			{
				m_objProperties.SetPageModeArea(new Size(360,1662), iStationIndex);
			}
			else
			{
				m_objProperties.SetPageModeArea(new Size(512,1662), iStationIndex);
			}

			//Reflect the XML Receipt setting value CharactorsPerLine
			if (!"".Equals(m_strXmlRecCharactersPerLine))
			{
				// This throws FormatException if the XML value is not an integer. An empty string
				// skips the override.
				int iCharPerLine = Int32.Parse(m_strXmlRecCharactersPerLine);
				m_objProperties.SetStnLineChars(iCharPerLine, iStationIndex);
				
				this.SetLineChars(iStationIndex, iCharPerLine);
			}
			
			//Reflect the XML Receipt setting value LineSpacing
			if (-1 != m_iXmlRecLineSpacing)
			{
				int iLineSpacing = m_iXmlRecLineSpacing;
				m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
				
				this.SetLineSpacing(iStationIndex, iLineSpacing, false);
			}
		}

		/// <summary>
		/// Slip property correction
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			base.InitializeSlipProperties();
			int iStationIndex = MivolixPrintCommon.m_iSlipStationIndex;
			
			
			// Both slip page-mode area slots are 270x704. Slot 0 is applied now.
			m_aobjSlpPageModeArea[0] = new Size(270,704);
			m_aobjSlpPageModeArea[1] = new Size(270,704);
			m_objProperties.SetPageModeArea(m_aobjSlpPageModeArea[0], iStationIndex);
			
			//Reflect the XML Slip setting value CharactorsPerLine
			if (!"".Equals(m_strXmlSlipCharactersPerLine))
			{
				int iCharPerLine = Int32.Parse(m_strXmlSlipCharactersPerLine);
				m_objProperties.SetStnLineChars(iCharPerLine, iStationIndex);
				
				this.SetLineChars(iStationIndex, iCharPerLine);
			}
			
			//Reflect the XML Slip setting value LineSpacing
			if (-1 != m_iXmlSlipLineSpacing)
			{
				int iLineSpacing = m_iXmlSlipLineSpacing;
				m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
				
				this.SetLineSpacing(iStationIndex, iLineSpacing, false);
			}
		}

		/// <summary>
		/// Initializes the validation print information.
		/// </summary>
		protected override void InitializeValidationProperties()
		{
			base.InitializeValidationProperties();
			int iStationIndex = MivolixPrintCommon.m_iVStationIndex;
			
			//Reflect the XML Slip setting value CharactorsPerLine
			if (!"".Equals(m_strXmlSlipCharactersPerLine))
			{
				int iCharPerLine = Int32.Parse(m_strXmlSlipCharactersPerLine);
				m_objProperties.SetStnLineChars(iCharPerLine, iStationIndex);
				
				this.SetLineChars(iStationIndex, iCharPerLine);
			}
			
			//Reflect the XML Slip setting value LineSpacing
			if (-1 != m_iXmlSlipLineSpacing)
			{
				int iLineSpacing = m_iXmlSlipLineSpacing;
				m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
				
				this.SetLineSpacing(iStationIndex, iLineSpacing, false);
			}
		}

		/// <summary>
		/// Multi Print Command, Initialize by Using command
		/// </summary>
		protected override void InitializeRecUsingCommand()
		{
			base.InitializeRecUsingCommand();
			int iStationIndex = MivolixPrintCommon.m_iRecStationIndex;

			// Matches the 1662 height used for the receipt page-mode area.
			m_objCapStruct.SetMaxPageHeight( 1662, iStationIndex );
		}

			#endregion Initialize *

			#region Update *

		/// <summary>
		/// <para>Update each print position temporarily.</para>
		/// </summary>
		protected override void UpdateProperties()
		{
			base.UpdateProperties();
			this.UpdateRecLinesToPaperCut();
			this.UpdateSidewaysMaxLines(1);
		}

		/// <summary>
		/// <para>Sets the barcode format property.</para>
		/// <remarks>
		/// <para>Initialize the three tones of Code 128 and UPC, EAN, JAN.</para>
		/// </remarks>
		/// </summary>
		protected override void SetBarCodeList()
		{
			base.SetBarCodeList();
			int iIndex = MivolixPrintCommon.m_iRecStationIndex;
			this.AddBarCodeList(iIndex, 201 );
		}

		/// <summary>
		/// Execute Specified State Change Process
		/// </summary>
		/// <param name="iState">State</param>
		protected override void UpdateSpecifics(int iState)
		{
			switch (iState)
			{
			    // On state 5, the slip selection is reset to its default and a slip cancel is
			    // flagged. Failures are ignored so that the state update continues.
			    case 5:
			        try
			        {
			            //Change Slip position to the default setting.
			            m_objConfirmState.SetSlipSelect(1114);
			            m_objProperties.SetSlpPrintSide(0);
			            m_bCancelSlip = true;
			        }
			        catch(System.Exception)
			        {}
			        break;
			        
			    default:
			        base.UpdateSpecifics(iState);
			        break;
			}
		}			

		/// <summary>
		/// Get the printer response data to be executed when the GS command is executed
		/// </summary>
		/// <param name="iState">Current state value</param>
		/// <param name="abyResponse">response</param>
		protected override void ConvertGSResponse(int iState, byte[] abyResponse)
		{			
			switch (iState)
			{
			    case 78:
			        // The flagged slip cancel clears the error condition once, on the next
			        // state-78 response.
			        if (m_bCancelSlip == true)
			        {
			            CancelErrorCondition();
			            m_bCancelSlip = false;
			        }
			        break;
			        
			    default:
			        base.ConvertGSResponse(iState, abyResponse);
			        break;
			}
		}

			#endregion Update *

			#region EnableDevice
		/// <summary>
		/// <para>Device permission</para>
		/// </summary>
		protected override void EnableDevice()
		{
		    string ver = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
			// Listeners are added only until the status update has been done, so repeated enables
			// do not register duplicates.
			if (!m_bStatusUpdateDone) 
			{ 
				// Base mask 152 is the cover, drawer and cancel-key bits. The optional bits are
				// ORed in below.
				int iStatus = 152; // Always status monitoring(cover option to open/close:On,Drawer error:On,cancel key:On) 
				int iCartridgeNotifyType = m_objProperties.GetCartridgeNotify();
				
				// Always status monitoring(return to power success:On)
				if (MivolixStateConst.OPOS_PN_ENABLED == m_objProperties.GetPowerNotify()) 
				{ 
					iStatus |= 1; // Receives notifications of power state changes
				}
				
				// Always status monitoring(pre cartridge change:On)
				if (MivolixStateConst.OPOS_PN_ENABLED == iCartridgeNotifyType) 
				{ 
					iStatus |= 2; 
				}
				if ((m_objPrinterInit.GetOtherFunction() & 33554432 ) == 33554432) // Always status monitoring(paper feed key:On)
				{ 
					iStatus |= 4;
				}
				if (GetCapPresent(1))  // Model with Presenter [Not supported]
				{ 
					// Always status monitoring(return automatically from presenter:Off)
					iStatus |= 32; 
				}
				if ((m_objPrinterInit.GetOtherFunction() & 64 ) == 64) // Always status monitoring(paper jam:On)
				{ 
					iStatus |= 64; // Paper jam status
				}
				if ((m_objPrinterInit.GetOtherFunction() & 256) == 256) // Always status monitoring(communication error:On)
				{ 
					iStatus |= 256; 
				}

				try
				{
					((BaseConfirmState)m_objConfirmState).AddStateListener(new UpdateState(this.UpdateState), iStatus,
						2);
				}
				catch(IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
				}

				//Set the state that is using FlagWhenIdle.
				FireFlagWhenIdleEvent( m_objProperties.GetFlagWhenIdle());
				
				//State monitoring update request(current status)
				m_objConfirmState.NotifyStatusUpdate(new UpdateState(this.UpdateState));
			}

		    // In the "false" version path the first enable also runs the one-time property
		    // updates. The "true" path updates only validation.
		    if (ver.Equals("false"))
		    {
				//[XML settings] Async thread start
				m_objAsyncThread.ResumeThread();
		    
			    if (!m_bInitialized) //On DeviceEnable First Time
			    {
			        //Each print position property temporarily updated
			        UpdateProperties();
			    
			        //Update printer individual properties
			        UpdateUsingCommand();
			    
			        int iSlipFunction = m_objPrinterInit.GetSlipFunction();
			        // Bit 2 of the slip function enables validation, so only then are validation
			        // properties updated.
			        if ( ( iSlipFunction & 2 ) != 0 )
			        {
			            //Each print position property temporarily updated
			            UpdateValidationProperties();
			        }
                    this.InitializeImageSetting();
                    this.InitializeBarCodeSetting();
                    this.InitializeStatistics();
			    }
		    }
		    else if (ver.Equals("true"))
		    {
		        int iSlipFunction = m_objPrinterInit.GetSlipFunction();
		        if ((iSlipFunction & 2) != 0)
		        {
		            //Each print position property temporarily updated
		            UpdateValidationProperties();
		        }

			    //[XML settings] Async thread start
			    m_objAsyncThread.ResumeThread();
		    }
		}
			#endregion EnableDevice

			#region (Method for PB)

		/// <summary>
		/// Transmits state monitoring statistics to PrintServiceHelper
		/// </summary>
		/// <param name="objPrintStruct">Print count structure</param>
		public void SetStatisticsPrintData(StatisticsPrintStruct objPrintStruct)
		{
			m_objServiceHelper.SetPrintData(objPrintStruct);
		}

			#endregion Method for PB
			#region ConfigurationFile
		/// <summary>
		/// <para>XML definition application</para>
		/// <para>XML definition Change default class when </para>
		/// </summary>
		protected override void GetIOClassName()
		{
			base.GetIOClassName();
			m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO","EndPrintOutput");
			m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO","EndPrintOutputAssem");
			m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO","EndPrintAsyncThread");
			m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThreadAssem");
        }
			#endregion ConfigurationFile

			#region Templete Method

				#region SendOutputData Exclusionary control

		/// <summary>
		/// <para>Send output data.</para>
		/// </summary>
		/// <param name="outputData">Output objects</param>
		/// <param name="iTransmitType">Send type</param>
		/// <param name="bAsync">Asynchronous indicators</param>
		/// <param name="bFlow">Distribution of free/token</param>
		/// <param name="bImmediate">Send to printer immediately</param>
		protected override void SendOutputData(OutputDataStruct outputData, int iTransmitType, bool bAsync, bool bFlow, bool bImmediate )
		{
			// The shared port lock is taken before any data is sent. If another service object
			// holds it, the call fails with Busy and nothing is queued. Otherwise the lock count
			// is raised once for each send.
			int lockCount = m_PrinterLock.TestLock(this);
			if (lockCount == PrinterLock.PRINTER_LOCK_OTHER)
			{
				throw new PosControlException("Printer is being used by another process.", ErrorCode.Busy, 0);
			}
			m_PrinterLock.IncrementLockCount(this);

			// Only output sent while the EJ flag is set carries the flag and the current
			// statistics struct. Other output leaves the data struct as it was built.
			if (this.m_IsWriteToEJ)
			{
				outputData.SetWriteToEJ(this.m_IsWriteToEJ);
				outputData.SetStatisticsPrintStruct(m_objPrintStruct);
			}

			try 
			{
				//base send
				base.SendOutputData (outputData, iTransmitType, bAsync, bFlow, bImmediate);
			}
			catch (Exception)
			{
				if (bAsync && (m_PrinterLock.TestLock(this) == PrinterLock.PRINTER_LOCK_SELF))
				{
					m_PrinterLock.DecrementLockCount(this);
				}
				throw;
			}
			finally
			{
				// A synchronous send releases its count here. An asynchronous send keeps its count
				// until FireOposEvent sees the matching OutputCompleteEvent, so the port stays
				// locked while queued data is still being written.
				if (!bAsync && (m_PrinterLock.TestLock(this) == PrinterLock.PRINTER_LOCK_SELF))
				{
					m_PrinterLock.DecrementLockCount(this);
				}

			}
		}	
				#endregion SendOutputData Exclusionary control
				#region Event Exclusionary control

		/// <summary>
		/// <para>Generate a OPOS event. </para>
		/// <remarks>
		/// <para>It decreases the lock counter in this object under the OutputCompleteEvent.</para>
		/// </remarks>
		/// </summary>
		/// <param name="event_Renamed">OPOS event object</param>
		public override void FireOposEvent(object event_Renamed)
		{
			base.FireOposEvent (event_Renamed);
			
			if( event_Renamed is OutputCompleteEventArgs )
			{
				// This is the second half of the async lock pairing. Each OutputCompleteEvent
				// removes one count, and only if this object still holds the lock.
				if( this.m_PrinterLock.TestLock(this) == PrinterLock.PRINTER_LOCK_SELF )
				{
					this.m_PrinterLock.DecrementLockCount(this);
				}
			}
		}

		/// <summary>
		/// <para>It waits for the error event.</para>
		/// </summary>
		public override void WaitErrorEventResponse() 
		{			
			base.WaitErrorEventResponse();

			// On a Clear error response, queued output is discarded and no OutputCompleteEvent
			// will arrive for it. Every count this object still holds is therefore released here.
			if( this.m_iErrorResponse == OposErrorResponseConst.OPOS_ER_CLEAR)
			{
				while( this.m_PrinterLock.TestLock(this) == PrinterLock.PRINTER_LOCK_SELF )
				{
					this.m_PrinterLock.DecrementLockCount(this);
				}
			}
		}
				#endregion Event Exclusionary control

				#region ClearPrintLock

		/// <summary>
		/// <para>Clear all locks in logic.</para>
		/// </summary>
		protected override void ClearAllPrinterLocks()
		{
			// Counts are removed one at a time until this object no longer holds the lock, however
			// many sends were pending.
			while( this.m_PrinterLock.TestLock(this) == PrinterLock.PRINTER_LOCK_SELF )
			{
				this.m_PrinterLock.DecrementLockCount(this);
			}
		}
				#endregion ClearPrintLock

			#endregion Templete Method

			#region Utility

		/// <summary>
		/// <para>Updates temporarily properties of the printing position status in validation.</para>
		/// </summary>
		protected void UpdateValidationProperties()
		{
			this.UpdateSidewaysMaxLines(MivolixPrintCommon.m_iVStationIndex);
			this.UpdateSlpMaxLines();
		}
    
			#endregion Utility

        #endregion Protected
        #endregion Method
    }
}
