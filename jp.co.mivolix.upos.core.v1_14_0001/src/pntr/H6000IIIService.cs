using System;
using System.Threading;
using System.Drawing;

using Microsoft.PointOfService;
using Opos.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_12_0002.ej.cmd;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using AsyncThread = jp.co.mivolix.upos.core.v1_12_0002.pntr.io.AsyncThread;


namespace jp.co.mivolix.upos.core.v1_14_0001.pntr
{
	/// <summary>
	/// <para>This class provides details of TM-H6000III.</para>
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-H6000III", "MIVOLIX TM-H6000III", 1, 14)] //1.14
	public class H6000IIIService : H6000IIService, BaseAccessToServiceEJ, BaseAccessToService
	{
// ########################################
// MSPOS Methods
// ----------------------------------------
		#region Protected Fields

		/// <summary>
		/// <para>The determination of whether or not it outputs EJ.</para>
		/// </summary>
		protected bool m_IsWriteToEJ = false;
		
		/// <summary>
		/// <para>PrinterLock instance.</para>
		/// </summary>
		protected PrinterLock m_PrinterLock;
		#endregion

		#region Public Properties

		/// <summary>
		/// <para>Getting Receipt Station print width(characters.). (Slip Printer)</para>
		/// </summary>
		/// <value>
		/// <para>Receipt Station print width</para>
		/// </value>
		/// <exception cref="PosControlException">
		/// <para>No enabled.</para>
		/// </exception>
		public override int SlpLineWidth 
		{ 
			get 
			{
				//Exception check.
				//Check Open, Claim and an enable after Claim.
				CheckOpenClaimEnable();

				//Slip selected?
				int iSlipType = m_objPrinterSetting.GetSlipSelection();

				// when not the selection 4
				if (iSlipType != 4)
				{
					//Return the saved value.
					return base.SlpLineWidth;
				}

				// when slip selection
				iSlipType = m_objProperties.GetSlipSelection();

				//Station check
				ConfirmStation(1);

				int iLineWidth = m_objProperties.GetStnLineWidth(iSlipType);

				//Mapping mode?
				int iMapMode = m_objProperties.GetMapMode();

				if (iMapMode != PrinterConst.PTR_MM_DOTS)
				{
					//Convert to mapping unit.
					//mm/10, inches/1000 are truncated(if the figure after the decimal point exists).
					iLineWidth = UnitConversion.ConvertDotToMap(iLineWidth, iMapMode, 127);
				}
				return iLineWidth;
			}
		}
		#endregion

		#region Constructors and Destructor

		/// <summary>
		/// <para>Constructor.</para>
		/// </summary>
		/// <returns>None</returns>
		public H6000IIIService() 
		{
			//Description of ServiceObject.
		 	base.CommonProperties.ServiceObjectDescription = "TM-H6000III Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2001-2023"; //1.14

			//Description of Device.
			base.CommonProperties.DeviceDescription = "MIVOLIX TM-H6000III Printer";
			//Device name 
			base.CommonProperties.DeviceName = "TM-H6000III";

			//Set the start-tiem of the development.
			m_objServiceHelper.m_iDevelopmentStart = 2005; //Year.
		}
		#endregion

		#region Base Methods
//-------- Implementation of subroutine of the base class --------^
		
		/// <summary>
		/// <para>Executes output of device.<para>
		/// <para>If HasExclusiveControl == false &amp;&amp;EventCallback == null or HasExclusiveControl == false, claims device. If please claim successfully, set a Claimed property to true and generate StatusUpdateEvent. SpecificationVersion 1.014</para>
		/// </summary>
		protected override void ClaimDevice() 
		{
			// The base claim has to succeed before the lock is created. If it throws, no
			// PrinterLock instance exists for this port.
			base.ClaimDevice();

			// Create the PrinterLock instance
			m_PrinterLock = PrinterLockFactory.CreateInstance(m_objPort);
		}

		/// <summary>
		/// <para>The implementation device releasing process.</para>
		/// <para>If claimed, releases device. If please release successfully, eliminate StatusUpdateEvent and set a Claimed property to false. </para>
		/// </summary>
		protected override void ReleaseDevice()
		{
			// Delete the PrinterLock instance
			PrinterLockFactory.DeleteInstance(m_objPort);

			// The lock is deleted before the base release runs. ReleaseDevice undoes ClaimDevice
			// in the reverse order.
			base.ReleaseDevice();
		}

		/// <summary>
		/// <para>The implementation process of creation of an instance of device control.</para>
		/// <para>Create a required instrance for device control.<para>
		/// </summary>
		/// <exception cref="PosControlException">Failed to create the instance.</exception>
		protected override void CreateOutputInstance()
		{
			// The whole output chain is built only once. While a worker thread exists, later calls
			// change nothing.
			if (m_objAsyncThread == null)
			{
				//Create to IO class in the output data.
				m_objOutputToPrinter = OutputToPrinterFactory.CreateInstance(m_objPort, m_strXmlOutputClass, m_strXmlOutputClassAssem);	
				//Exception check
				if (m_objOutputToPrinter == null)
				{
					// ErrorCode -1 is outside the defined ErrorCode values. It marks a failure to
					// build an internal object, not a device error.
					throw new PosControlException("Could not create an instance.", 
												  (ErrorCode)(-1));
				}

				// Set SupportedBufferClear
				m_objOutputToPrinter.SetSupportedBufferClear((m_objPrinterInit.GetOtherFunction() & 16384) == 16384);

				//Initialize IO class in the output data.
				m_objOutputToPrinter.Open(m_objPort, //Communication port client instance
										  this,		 //Communication device control instance
										  m_objResponseAnalyzer);	//Communication response analyzer

				//Set the Exception generation class.
				m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);

				//Create the buffer area for asynchronous output.
				m_objDataQueue = new AsyncDataQueue();
	
				//Exception check
				if (m_objDataQueue == null)
				{
					throw new PosControlException("Could not create an instance.", 
												  (ErrorCode)(-1));
				}
		
				//Set the maximum buffer size during asynchronous output execution.
				m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);

				// ********************************
				//Create for thread control instance.
				// --------------------------------
				//Create the instance.
				m_objAsyncThread = (AsyncThread)CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);

				//Exception check
				if (m_objAsyncThread == null)
				{
					throw new PosControlException("Could not create an instance.", 
												  (ErrorCode)(-1));
				}

				//Set the required instance.
				m_objAsyncThread.SetInstance(m_objOutputToPrinter, //Communication class instance in the output data.
											 this,		 //Communication device control instance.
											 null,		 //No additional tread instance.
											 m_objDataQueue);	//Instance of data output buffer for asynchronous output.

				//Start the thread.
				m_objAsyncThread.Start();

				//Standby for device usage.
				m_objAsyncThread.SuspendThread();
			}
		}

		/// <summary>
		/// <para>Deletes the instances of device output.</para>
		/// </summary>
		protected override void DeleteOutputInstance()
		{
			// The queue is emptied before the thread is stopped, so the worker gets no further
			// jobs while it winds down.
			if (m_objDataQueue != null)
			{
				//Delete the data in the asynchronous output buffer.
				m_objDataQueue.RemoveAll(true);

				//Clear the area
				m_objDataQueue = null;
			}

			//Exist the thread instance?
			if (m_objAsyncThread != null)
			{
				//Standby until the device state is not "Busy" for double timeout time.
				long lNow = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				// This is a local object that nothing else can pulse, so Monitor.Wait only serves
				// as a 25 ms sleep between polls of State.
				Object objThreadWait = new Object();

				//Monitor the work thread.
				lock (objThreadWait)
				{
					// The wait ends after twice the transmit timeout in milliseconds, even if the
					// device never goes Idle. For example, a 5000 ms timeout gives up after about
					// 10 s and stops the thread anyway.
					while ((lNow + m_lXmlTransmitTimeout * 2) >=
						   (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond))
					{
						//Not busy?
						if (base.CommonProperties.State == ControlState.Idle)
						{
							// Once the device is Idle, no asynchronous job is running, so the
							// thread can be stopped at once.
							break;
						}

						try
						{
							//Monitor the work thread.
							//Quit the waiting state 25 msec later even if there is no notice.
							Monitor.Wait(objThreadWait, new TimeSpan(25/*msec*/ * 1000/*usec*/ * 10/*100nsec*/));
						}
						catch (ThreadInterruptedException)
						{
							//Even if generated, ignore it.
						}
					}
				}
			
				//End the thread.
				m_objAsyncThread.StopThread();

				//Clear the area
				m_objAsyncThread = null;
			}

			//Confirming to release the communication.
			if (m_objOutputToPrinter != null)
			{
				//Release of the output data.
				m_objOutputToPrinter.DeleteService();

				//Delete the instance.
				OutputToPrinterFactory.DeleteInstance(m_objPort);
			}

			//Initialize of device control variables.
			ClearWritingData(true);

		}
		
		/// <summary>
		/// <para>Executed transaction print.</para>
		/// </summary>
		/// <param name="iStationIndex">Station index.</param>
		/// <param name="iControl">Transaction process.</param>
		/// <param name="bAsyncMode">Async mode.</param>
		/// <exception cref="PosControlException">
		/// <para>Execution failure. (other)</para>
		/// </exception>
		protected override void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
		{
			switch (iControl)
			{
				// Any control value other than TRANSACTION or NORMAL falls to the default case and
				// is ignored.
				case PrinterConst.PTR_TP_TRANSACTION:	//Start transaction print.
					//In rotation printing?
					if ((m_aobjRotatePrint[iStationIndex] != null) && (m_aobjRotatePrint[iStationIndex].IsRotate90()))
					{
						// A transaction cannot start while 90-degree rotation is active on this
						// station. Extended error 1005 reports this.
						throw new PosControlException("Under rotation printing.",
													  ErrorCode.Illegal, 1005);
					}
					// Any earlier transaction on this station is dropped without being printed.
					// Its buffered data is discarded.
					m_aobjTransactionPrint[iStationIndex] = null;
					try
					{
						//Create the instance.
						m_aobjTransactionPrint[iStationIndex] = (BaseTransactionPrint)CreateInstance(m_astrXmlTransClass[iStationIndex], 
																									 m_astrXmlTransClassAssem[iStationIndex]);
						//Initialize the created instance.
						m_aobjTransactionPrint[iStationIndex].SetMode(PrinterConst.PTR_TP_TRANSACTION);
						// The start setting and the print setting are both taken from the current
						// printer setting. The buffered data is later replayed from this starting
						// state.
						m_aobjTransactionPrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
						m_aobjTransactionPrint[iStationIndex].SetPrintSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
					}
					catch (PrinterCommandException e)
					{
						// The command exception's error code and extended code are passed through
						// unchanged. Other failures are reported as -1.
						throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
					}
					catch (IllegalParameterException e)
					{
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
					catch (Exception e)
					{
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
					break;

				case PrinterConst.PTR_TP_NORMAL:	//Finish the transaction print.

					// PTR_TP_NORMAL with no open transaction does nothing, so ending twice is
					// harmless.
					if (m_aobjTransactionPrint[iStationIndex] != null)
					{
						//In rotation printing?
						if ((m_aobjRotatePrint[iStationIndex] != null)
						 && (m_aobjRotatePrint[iStationIndex].IsRotate90()))
						{
							//Store the current role.
							int bufMode = m_aobjRotatePrint[iStationIndex].GetMode();
							//Stop the rotation.
							ExecuteRotatePrint(iStationIndex, PrinterConst.PTR_RP_NORMAL, bAsyncMode);
							//裁断後のために格納しておいた回転を戻す
							ExecuteRotatePrint(iStationIndex, bufMode, bAsyncMode);
						}

						//LF has not been received after data reception? 
						if (m_bAppendLF)
						{
							//Add the LF.
							m_aobjTransactionPrint[iStationIndex].AppendData(new byte[] { Constant.LF } );
							//Clear the flag
							m_bAppendLF = false;
						}
					
						//Get the printing data.
						byte[] data = m_aobjTransactionPrint[iStationIndex].GetData();
						// An empty transaction sends nothing and adds no statistics, but the
						// transaction is still flushed and cleared below.
						if (data != null && data.Length != 0)
						{

							//Initialize the printer setting information.
							BasePrinterSetting objStartSetting =
								m_aobjTransactionPrint[iStationIndex].GetStartSetting();
							BasePrinterSetting objPrintSetting =
								m_aobjTransactionPrint[iStationIndex].GetPrintSetting();

							//Initialize of data output structure.
							OutputDataStruct outputData = new OutputDataStruct();
							outputData.SetDataInformation(data,	//Output data.
														  objStartSetting,//Starting behavior desired with initializing command in the setting information.
														  objPrintSetting,//Starting behavior desired with initializing command in the setting information.
														  true);	//Command process of UPOS.

							try
							{
								//Get the statistics print structure.
								m_objPrintStruct = m_aobjTransactionPrint[iStationIndex].GetStatisticsPrintStruct();
								//Send the output data.
								SendOutputData(outputData, bAsyncMode, true, false);
								//Taking a statistics.
								m_objServiceHelper.SetPrintData(m_objPrintStruct);
							}
							catch (PosControlException e)
							{
								// The statistics are recorded only after a successful send. The
								// finally block clears m_objPrintStruct whether or not the send
								// succeeds.
								throw e;
							}
							finally
							{
								//Clear the statistics print structure.
								m_objPrintStruct = null;
							}
						}
						//Release of the transaction.
						m_aobjTransactionPrint[iStationIndex].FlushData();

						//Release of the instance
						m_aobjTransactionPrint[iStationIndex] = null;
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// <para>Issued directive method．</para>
		/// </summary>
		/// <param name="command">Extended directives.</param>
		/// <param name="data">The second argument specified in the DirectIO method.</param>
		/// <param name="obj">The third argument specified in the DirectIO method.</param>
		/// <exception cref="PosControlException">
		/// <para>Not claimed, not enabled.</para>
		/// <para>Failure(other) SpecificationVersion1.001</para>
		/// </exception>
		protected override void DirectIO(int command, ref int data, ref Object obj)
		{
						
			// The lock keeps the EJ flag set and cleared within a single DirectIO call. The Print*
			// overrides use the same pattern, so marking stays per call.
			lock(this)
			{
				//Exception Check
				//Check Open, Claim and Enable after claim.
				CheckOpenClaimEnable();
				//Command of writing to EJ?
				if(command == 100)
				{
					// Only DirectIO command 100 is marked for the EJ. The flag is cleared again
					// after the base call, but only if that call returns normally.
					m_IsWriteToEJ = true;
				}

				base.DirectIO(command, ref data, ref obj);

				//restore
				m_IsWriteToEJ = false;
			}

		}
			
		/// <summary>
		/// <para>Print bar code.</para>
		/// </summary>
		/// <param name="station">Print station.</param>
		/// <param name="data">Bar code character strings oto be printed.</param>
		/// <param name="symbology">Bar code type.</param>
		/// <param name="height">Height.</param>
		/// <param name="width">Width.</param>
		/// <param name="alignment">Alignment.</param>
		/// <param name="textPosition">Letter location.</param>
		/// <exception cref="PosControlException">
		/// <para>Station is Journal.</para>
		/// <para>Not claimed, not enabled.</para>
		/// <para>Execution failure. (printing failure or others)</para>
		/// <para>illegal printer state. (framing error or others)</para>
		/// </exception>
		protected override void PrintBarCode(PrinterStation station,
											 string data,
											 BarCodeSymbology symbology,
											 int height,
											 int width,
											 BarCodeAlignment alignment,
											 BarCodeTextPosition textPosition)
		{
			lock(this)
			{
				//Set flag 
				if(station == PrinterStation.Receipt)
				{
					// Only receipt output is marked for the EJ. A journal or slip barcode is sent
					// unmarked.
					m_IsWriteToEJ = true;
				}

				try
				{
				//Set parameter.
				uint tempStation = (uint)station;
				uint tempSymbology = (uint)symbology;
				uint tempAlignment = (uint)alignment;
				uint tempTextPosition = (uint)textPosition;
				//Temporary parameter needed for writing
				//Why:Parameter designators are continued to confirm of the parameter after conversion of mapping mode.

				//Open and claim
				CheckOpenClaimEnable();
				//Is initialized? (UPOS 1.12)
				if (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false")
				{
					// This check runs only when the version flag is "false", the same branch
					// EnableDevice uses for its one-time initialisation.
					CheckInitialized();
				}

				//Station Index get.
				int iStationIndex = GetStationIndex((int)tempStation);

				//Station check
				if (station == PrinterStation.Journal)
				{
					//Set the exception code to 1004,"Station is Journal".
					throw new PosControlException("\"station\" parameter is illegal.", 
												  ErrorCode.Illegal,
												  1004);
				}

				//check that printer has function of Bar Code.
				if (!GetCapBarCode(iStationIndex))
				{
					//When Printer doesn't have function of Bar Code.
					//Set the exception code to 1003,"There is no corresponding function".
					throw new PosControlException("There is no function.", 
												  ErrorCode.Illegal,
												  1003);
				}

				//Page Mode and cannot print barcode on page mode, and normal.
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() && !CheckPageModePrintBarcode(iStationIndex))
				{
					//When Printer doesn't have function of Bar Code.
					//Set the exception code to 1003,"There is no corresponding function".
					throw new PosControlException("There is no function.", 
												  ErrorCode.Illegal,
												  1003);
				}

				//Arranged by the parameter variables, the description is simplified. 
				int iHeight = height;//Height
				int iWidth = width;//Width
				int iAlignment = (int)tempAlignment;//Alignment

				//Imput parameter check
				CheckPrintBarCodeParameter(iStationIndex, data, (int)tempSymbology,
										   iHeight, iWidth, iAlignment, (int)tempTextPosition);

				//Mapping mode?
				int iMapMode = m_objProperties.GetMapMode();

				if (iMapMode != PrinterConst.PTR_MM_DOTS)
				{
					//Mapping to the barcode height.(In case there is the entry) 
					if (iHeight > 0)
					{
						// Height and width are converted from map units to dots using the Y and X
						// resolution respectively. A value of zero or less is passed through
						// unchanged.
						iHeight = UnitConversion.ConvertMapToDot(height, iMapMode,
							m_objCapStruct.GetPrintDpiY(iStationIndex));
					}

					//Mapping to the barcode width.(In case there is the entry)
					if (iWidth > 0)
					{
						iWidth = UnitConversion.ConvertMapToDot(width, iMapMode,
							m_objCapStruct.GetPrintDpiX(iStationIndex));
					}

					//Mapping to the barcode width.
					if (iAlignment > 0)
					{
						// Alignment values above zero are treated as a map-unit offset and
						// converted with the X resolution. Zero and negative values keep their
						// meaning.
						iAlignment =
							UnitConversion.ConvertMapToDot(iAlignment, iMapMode,
							m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
				}
			
				//Special calculation for bar code data to send.
				byte[] abyData = null;
				try
				{
					// A conversion failure is reported as an illegal data parameter with extended
					// code 1004, whatever the underlying cause.
					abyData = ConvertBarCodeData(data,	//barcode data character strings 
																(int)tempSymbology);	//Barcode type.
				}
				//Convert is failure?
				catch (PosControlException)
				{
					//parameter is wrong.
					throw new PosControlException("\"data\" parameter is illegal.", 
												  ErrorCode.Illegal,
												  1004);				
				}

				//In Page Mode?
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
				{
					// In page mode the rotation comes from the page-mode direction, and alignment
					// is applied by ExecutePageModePrintBarcode, not by the creator.
					BaseBarCodeCommandCreator objCommandCreator =
						CreateBarCodeInstance(iStationIndex, iHeight, iWidth, 0, (int)tempTextPosition,
											  GetRotateModeFromPageModeDirection(iStationIndex));
					ExecutePageModePrintBarcode(iStationIndex, (int)tempSymbology, iAlignment, abyData, objCommandCreator);
					// The page-mode path returns early, without recording barcode statistics; the
					// finally block below clears m_IsWriteToEJ.
					return;
				}

				int iRotate = PrinterConst.PTR_RP_NORMAL;
				bool bSidewaysFlag = false;//Printed with sideways?
				bool bForceCreaterotate = false;//Print after creating normal.
				bool bPrintTrans = false;//The printer contrloler is transaction?
				// バーコード回転印刷判定
				iRotate = m_objProperties.GetRotateSpecial();	// 設定取得
				// 回転印刷されているか？
				if (m_aobjRotatePrint[iStationIndex] != null
				    && m_aobjRotatePrint[iStationIndex].IsRotateBarcode()) // バーコードだけ回転する印刷モードか？
				{
					// When only barcodes are rotated, the station's current rotation mode takes
					// the place of the RotateSpecial setting.
					iRotate = m_aobjRotatePrint[iStationIndex].GetMode();// 印刷モードを取得
					if (m_aobjRotatePrint[iStationIndex].IsRotate90())
					{
						bSidewaysFlag = true;
					}
				}
				// バーコードの印刷方向に左右反転印刷の向きがあり、バーコードだけ回転印刷されているときにバーコードを通常印刷させる
				iRotate = CheckRotatePrint(iStationIndex, iRotate, false, false, true);
				// A rotation that isn't sideways is built as a normal-direction command, and
				// iRotate is then reset to NORMAL. This stops the rotation from being applied
				// twice.
				if (!bSidewaysFlag && iRotate != PrinterConst.PTR_RP_NORMAL)
				{
					bForceCreaterotate = true; // 通常印刷向きで作成して印刷
				}
				
				// Sideways barcodes never join a transaction. Only normal-direction barcodes are
				// buffered into an open transaction.
				if (!bSidewaysFlag && m_aobjTransactionPrint[iStationIndex] != null)
				{
					bPrintTrans = true;
				}
	
				//Create to command.
				BarCodeCommandStruct objCmdStruct = null; //Clear 
				
				try 
				{ 
					//Create the instance.
					objCmdStruct =
						CreateBarCodeInstance(iStationIndex, iHeight, iWidth, iAlignment, (int)tempTextPosition, iRotate)
							.CreateBarCodeCommand((int)tempSymbology, 
												  abyData,
												  bForceCreaterotate);

					//通常印刷向きで作成したはずなので印刷時は回転向きを選ばないようにする
					if (bForceCreaterotate)
					{
						iRotate = PrinterConst.PTR_RP_NORMAL;
					}
				}
				catch (PrintBarCodeException e) 
				{
					//Set the command in the barcode printing output ones.
					//Set the exception error code thrown by creating the barcode command.
					throw new PosControlException(e.GetMessage(), 
												  ErrorCode.Illegal,
												  e.GetErrorCode(), e);
				}
				catch (IllegalParameterException e) 
				{ 					
					//Set the command in the barcode printing output ones.
					//Set Exception. 
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}
			
				if (bSidewaysFlag)
				{
					PrintSidewayBarCode(iStationIndex, objCmdStruct, iRotate);
				}
				else
				{
					//Sturct management of post-printing statistics data.
					StatisticsPrintStruct objPrtStruct = 
						new StatisticsPrintStruct(iStationIndex);
					// The barcode's height and width are counted as a number of default-size
					// characters for the statistics, using the current line spacing.
					objPrtStruct.SetCharPrintedCount(objCmdStruct.GetHeight(),
													 objCmdStruct.GetWidth(),
													 m_objCapStruct.GetDefaultCharHeight(iStationIndex),
													 m_objCapStruct.GetDefaultCharWidth(iStationIndex),
													 m_objPrinterSetting.GetLineSpacing());
					objPrtStruct.SetBarCodePrintedCount(1);
					// The clone is the one attached to the EJ output in SendOutputData. The
					// original is recorded below, once printing has been done.
					m_objPrintStruct = (StatisticsPrintStruct)objPrtStruct.Clone();

					//Print barcode data.
					PrintNormalBarCode(iStationIndex,	//Station index.
									   objCmdStruct.GetCommand(), //Barcode printing command structure.
									   iRotate,			//Rotate
									   bPrintTrans);	//Transaction print?

					//Transaction Management or statistical management?
					if (!bPrintTrans)
					{
						// Outside a transaction, the statistics are recorded at once. Inside one,
						// they are added to the transaction and recorded when it is sent.
						m_objServiceHelper.SetPrintData(objPrtStruct);
					}
					else
					{
						m_aobjTransactionPrint[iStationIndex].IncrementPrintData(objPrtStruct);
					}

					objPrtStruct = null;
				}
				}
				finally
				{
				//restore
				m_IsWriteToEJ = false;
				}
			}
		}

		/// <summary>
		/// <para>Saves the bitmap data on the memory and output it to the click-specified stage</para>
		/// </summary>
		/// <param name="bitmapNumber">Logo identifier. </param>
		/// <param name="station">Bitmap data output stage. </param>
		/// <param name="fileName">Defined bitmap file name. </param>
		/// <param name="width">Printing width. Except "1" designation, it returns an error. </param>
		/// <param name="alignment">Alignment. </param>
		protected override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, PrinterBitmapWidth width, PrinterBitmapAlignment alignment) {
			// It exclusively controls it per station.
			lock(this)
			{
				// Output destination Station is Ej.
				if(station == PrinterStation.Receipt)
				{
					m_IsWriteToEJ = true;
				}
			
				// The flag is cleared again only for receipt output, and only when the base call
				// returns normally.
				base.SetBitmap(bitmapNumber, station, fileName, width, alignment);
						
				// Output destination Station is Ej.
				if(station == PrinterStation.Receipt)
				{
					m_IsWriteToEJ = false;
				}
			}
		}
		
		/// <summary>
		/// <para>Print the bitmap on the file.</para>
		/// </summary>
		/// <param name="station">Print station.</param>
		/// <param name="strFileName">Bitmap path.</param>
		/// <param name="width">width.</param>
		/// <param name="alignment">Alignment.</param>
		/// <exception cref="PosControlException">
		/// <para>Arguments error.</para>
		/// <para>Not claimed, not enabled.</para>
		/// <para>Execution failure.(printing failure or others)</para>
		/// </exception>
		protected override void PrintBitmap(PrinterStation station,
											string strFileName,
											PrinterBitmapWidth width,
											PrinterBitmapAlignment alignment) 
		{
									
			lock(this)
			{
				// Output destination Station is Ej.
				if(station == PrinterStation.Receipt)
				{
					m_IsWriteToEJ = true;
				}
			
				base.PrintBitmap(station, strFileName, width, alignment);
				
				//Restore
				m_IsWriteToEJ = false;
			}
			
		}

		/// <summary>
		/// <para>Prints bitmap generated on the memory.</para>
		/// </summary>
		/// <param name="station">Print station.</param>
		/// <param name="data">Sign switch. (1:Array of SetBitmap function/2:Array of CreateBitmap method)</param>
		/// <param name="type">Data.</param>
		/// <param name="width">Print width.</param>
		/// <param name="alignment">Alignment.</param>
		protected override void PrintMemoryBitmap(PrinterStation station,
												  byte[] data, PrintBitmapType type, 
												  PrinterBitmapWidth width, 
												  PrinterBitmapAlignment alignment) 
		{
			//When exclusivity control of the station. 
			lock(this)
			{
				// Output destination Station is Ej.
				if(station == PrinterStation.Receipt)
				{
					m_IsWriteToEJ = true;
				}
			
				base.PrintMemoryBitmap(station, data, type, width, alignment);
				
				//Restore
				m_IsWriteToEJ = false;
			}
		}

		/// <summary>
		/// <para>Execute NORMAL printing. (receipt station and journal)</para>
		/// </summary>
		/// <param name="station">Print station.(receipt station or journal)</param>
		/// <param name="strData">Print data.</param>
		/// <exception cref="PosControlException">
		/// <para>Not claimed, not enabled.</para>
		/// <para>Execution failure. (printing failure or others) </para>
		/// <para>illegal printer state. (no paper or others.)</para>
		/// </exception>
		public override void PrintNormal(PrinterStation station, string strData)
		{
			// Output destination Station is Ej.
			if(station == PrinterStation.Receipt)
			{
				m_IsWriteToEJ = true;
			}
			
			base.PrintNormal(station, strData);
			
			//Restore
			m_IsWriteToEJ = false;
		}

		/// <summary>
		/// <para>Execute Immediate printing. (receipt station and journal)</para>
		/// </summary> 
		/// <param name="station">Print station.</param>
		/// <param name="strData">Print data.</param>
		/// <exception cref="PosControlException">
		/// <para>Not claimed, not enabled.</para>
		/// <para>Execution failure. (printing failure or others) </para>
		/// <para>illegal printer state. (no paper or others.)</para>
		/// </exception>
		public override void PrintImmediate(PrinterStation station, string strData)
		{

			// Output destination Station is Ej.
			if(station == PrinterStation.Receipt)
			{
				m_IsWriteToEJ = true;
			}
			
			base.PrintImmediate(station,strData);
			
			//Restore
			m_IsWriteToEJ = false;

		}

		/// <summary>
		/// <para>Prints data on both--two Receipt Station or journal and receipt station one by one. evenif either side stage is receipt station. The character string which has been beginning is printed first in the receipt station.</para>
		/// </summary> 
		/// <param name="stations">Combination of printing stage to be objected.</param>
		/// <param name="strData1">Print data of first stage.</param>
		/// <param name="strData2">Print data of second stage.</param>
		/// <exception cref="PosControlException">
		/// <para>Not claimed, not enabled.</para>
		/// <para>Execution failure. (printing failure or others) </para>
		/// <para>illegal printer state. (no paper or others.)</para>
		/// </exception>
		public override void  PrintTwoNormal(PrinterStation stations,
										   string strData1,
										   string strData2)
		{
			// Only TwoReceiptJournal is marked. Other station pairs are sent unmarked.
			if(stations == PrinterStation.TwoReceiptJournal)
			{
				m_IsWriteToEJ = true;
			}

			base.PrintTwoNormal(stations, strData1, strData2);
			
			//Restore
			if(stations == PrinterStation.TwoReceiptJournal)
			{
				m_IsWriteToEJ = false;
			}
		}
		
		/// <summary>
		/// <para>Rotation prints 90° bending left and right printing. (receipt station only)</para>
		/// </summary>
		/// <param name="station">Print station.(receipt station only)</param>
		/// <param name="rotation">Degree of rotation.</param>
		/// <exception cref="PosControlException">
		/// <para>Not claimed, not enabled.</para>
		/// <para>Execution failure. (printing failure or others) </para>
		/// <para>cover open. </para>
		/// <para>Illegal printer state. (no paper, cutter error or others.)</para>
		/// </exception>
		public override void RotatePrint(PrinterStation station, PrintRotation rotation)
		{
			// Only ending rotation on the receipt (Normal) is marked, because that is when the
			// buffered rotated output is sent.
			if (station == PrinterStation.Receipt && rotation == PrintRotation.Normal)
			{
				m_IsWriteToEJ = true;
			}
	
			base.RotatePrint(station, rotation);

			if (station == PrinterStation.Receipt && rotation == PrintRotation.Normal)
			{
				m_IsWriteToEJ = false;
			}

		}

		/// <summary>
		/// <para>"Start transaction print."  or "Execute the print transaction in the buffer."</para>
		/// </summary> 
		/// <param name="station">Print station. (receipt station, journal, or both stages)</param>
		/// <param name="control">Transaction control.</param>
		/// <exception cref="PosControlException">
		/// <para>Execution failure. (printing failure or others) </para>
		/// <para>cover open. </para>
		/// <para>Illegal printer state. (no paper, cutter error or others.)</para>
		/// <para>Station is both stages Receipt station and journal. (only "Start transaction print.")</para>
		/// <para>Rotation print with printer controler transaction printing.</para>
		/// </exception>
		public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
		{
			// Only ending a receipt transaction is marked, because that is when its buffered data
			// is sent.
			if (station == PrinterStation.Receipt && control == PrinterTransactionControl.Normal)
			{
				m_IsWriteToEJ = true;
			}

			base.TransactionPrint(station, control);

			if (station == PrinterStation.Receipt && control == PrinterTransactionControl.Normal)
			{
				m_IsWriteToEJ = false;
			}
		}

		/// <summary>
		/// <para> Print page mode.</para>
		/// </summary>
		/// <param name="objControl">print instruction.</param>
		/// <remarks>
		/// <para> print instruction described below.</para>
		/// <list type="bullet">
		///		<listheader>
		///			<term>print instruction</term>
		///		</listheader>
		///		<item>
		///			<term>PTR_PM_NORMAL</term>
		///		</item>
		///		<item>
		///			<term>PTR_PM_PRINT_SAVE</term>
		///		</item>
		/// </list>
		/// </remarks>
		/// <exception cref="PosControlException">
		/// <para> Execute page mode.</para>
		/// <para> Error occurs processing of begins and ends printing except page mode.</para>
		/// <para> Error occurs retention of print data, print data size, setting for printer.</para>
		/// <para> Failed in failure overflow.</para>
		/// <para> Terminate instrction refers to "x" other than defined value.</para>
		/// </exception>
		public override void PageModePrint(PageModePrintControl objControl)
		{
			// PrintSave is marked only when the page-mode station is the receipt. Normal is always
			// marked, whatever the station.
			if (objControl == PageModePrintControl.Normal || (objControl == PageModePrintControl.PrintSave && m_objProperties.GetPageModeStation() == (int)PrinterStation.Receipt))
			{
				m_IsWriteToEJ = true;
			}

			base.PageModePrint(objControl);

			if (objControl == PageModePrintControl.Normal || (objControl == PageModePrintControl.PrintSave && m_objProperties.GetPageModeStation() == (int)PrinterStation.Receipt))
			{
				m_IsWriteToEJ = false;
			}
		}

		#endregion
//########################################
//TM Methods
//----------------------------------------
		#region Public  Methods

		/// <summary>
		/// <para>Gets the command creation class.</para>
		/// </summary>
		/// <param name="iStationIndex">Index of print station.</param>
		/// <param name="objCommandSetter">Command setter.</param>
		public virtual BaseCommandCreator GetCommandCreator(int iStationIndex, BaseCommandSetter objCommandSetter)
		{
			// With no setter yet, the capabilities are computed with the given setter into a
			// temporary capability struct. The setter and m_objCapStruct are both restored
			// afterwards, and the caller's setter is returned.
			if (m_aobjCommandSetter[iStationIndex] == null)
			{
				//Backup the normal object.
				DeviceCapabilityStruct objTemp = m_objCapStruct;
				//(1)Create a new instance of the setter.(Then, initialize "base.Init()")
				//Since the "GetCommandCreator()" with no argument is a normal comamnd,
				//a dedicated instance isn't created.
				m_objCapStruct = new DeviceCapabilityStruct();
				// InitializeRecUsingCommand reads this slot, so the setter must be in place before
				// that call. It is cleared afterwards so later calls use the normal creator.
				m_aobjCommandSetter[iStationIndex] = objCommandSetter;
				//(2)Since it information not dependent on the printer rank can be applied
				//Apply Device Capability della to all ranks of printer.
				InitializeRecUsingCommand();
				//(3)Initialize the instance of the cleared setter in preparation for the next new instance.
				m_aobjCommandSetter[iStationIndex] = null;
				//(4)Restore the normal object.
				m_objCapStruct = objTemp;
				//Return.
				return objCommandSetter;
			}
			//Return the current command creation class.
			return GetCommandCreator(iStationIndex);
		}

		#endregion  Base Methods

//########################################
//Protected methods
//----------------------------------------
		#region Protected Methods
		
		/// <summary>
		/// <para>Initializes the receipt properties.</para>
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			//Base process
			base.InitializeReceiptProperties();

			//Sideways station.
			int iRecStation = 0; //Index of receipt station
			//Max number of Characters per line in sideways print.
			m_objProperties.SetStnSidewaysMaxChars(138, iRecStation);

			// setting paper size (58mm)
			if (m_iXmlRecPaperSize == PaperSize.SIZE58) {
				// A 58 mm roll uses a narrower page-mode area. Every other paper size gets the
				// wider area, with the same height of 1662.
				m_objProperties.SetPageModeArea(new Size(360, 1662), iRecStation);
			} else {
				m_objProperties.SetPageModeArea(new Size(512, 1662), iRecStation);
			}
			// An empty string keeps the base character count. Any other value must parse as an
			// integer, or Int32.Parse throws a FormatException.
			if (!m_strXmlRecCharactersPerLine.Equals(""))
			{
				int iChars = Int32.Parse(m_strXmlRecCharactersPerLine);
				m_objProperties.SetStnLineChars(iChars, iRecStation);
				SetLineChars(iRecStation, iChars);
			}

			// -1 means no line spacing is configured, so the base value stays.
			if (m_iXmlRecLineSpacing != -1)
			{
				int iLineSpacing = m_iXmlRecLineSpacing;
				m_objProperties.SetStnLineSpacing(iLineSpacing, iRecStation);
				SetLineSpacing(iRecStation, iLineSpacing, false);
			}
		}

		/// <summary>
		/// <para>Initializes the Slip properties.</para>
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			//Base process
			base.InitializeSlipProperties();

			//Slip station
			int iStation = 1;//Index of slip station

			//Page Mode
			m_aobjSlpPageModeArea[0] = new Size(270, 704);
			// Both slip page-mode entries get the same size, and only entry 0 is applied to the
			// station.
			m_aobjSlpPageModeArea[1] = new Size(270, 704);
			m_objProperties.SetPageModeArea(m_aobjSlpPageModeArea[0], iStation);

			if (!m_strXmlSlipCharactersPerLine.Equals(""))
			{
				int iChars = Int32.Parse(m_strXmlSlipCharactersPerLine);
				m_objProperties.SetStnLineChars(iChars, iStation);
				SetLineChars(iStation, iChars);
			}

			if (m_iXmlSlipLineSpacing != -1)
			{
				int iLineSpacing = m_iXmlSlipLineSpacing;
				m_objProperties.SetStnLineSpacing(iLineSpacing, iStation);
				SetLineSpacing(iStation, iLineSpacing, false);
			}
		}

		/// <summary>
		///<para> Initialize the Validation properties.</para>
		/// </summary>
		protected override void InitializeValidationProperties()
		{
			//Base process
			base.InitializeValidationProperties();

			//Validation Station
			int iStation = 3;    //StationIndex値でバリデーションはエラーになるので直接指定する

			// Validation reuses the slip's characters-per-line and line-spacing settings. Index 3
			// is written directly, not obtained through a station-index lookup.
			if (!m_strXmlSlipCharactersPerLine.Equals(""))
			{
				int iChars = Int32.Parse(m_strXmlSlipCharactersPerLine);
				m_objProperties.SetStnLineChars(iChars, iStation);
				SetLineChars(iStation, iChars);
			}
			if (m_iXmlSlipLineSpacing != -1)
			{
				int iLineSpacing = m_iXmlSlipLineSpacing;
				m_objProperties.SetStnLineSpacing(iLineSpacing, iStation);
				SetLineSpacing(iStation, iLineSpacing, false);
			}
		}

		/// <summary>
		/// <para>Initializes the receipt capabilities using command.</para>
		/// </summary>
		protected override void InitializeRecUsingCommand()
		{
			//Base process
			base.InitializeRecUsingCommand();

			//Receipt station
			int iRecStation = 0; //Index of receipt station
			// The maximum page height matches the page-mode area height of 1662 set in
			// InitializeReceiptProperties.
			m_objCapStruct.SetMaxPageHeight(1662,iRecStation);
		}

		/// <summary>
		/// <para>Updates the properties.</para>
		/// </summary>
		protected override void UpdateProperties() 
		{
			//Base call
			base.UpdateProperties();

			//Max. num. of lines to continue the Cutter until Receipt/Sideways print stop.
			UpdateRecLinesToPaperCut();

			//Max. num. of lines to start Station change printing with Sideways.
			UpdateSidewaysMaxLines(1);
		}

		/// <summary>
		/// <para>Gets bar code list.</para>
		/// </summary>
		protected override void SetBarCodeList()
		{
			//Base call
			base.SetBarCodeList();

			//Set Index of receipt station.
			int iStationIndex = 0;//Index of receipt station

			//Add the bar code type.
			AddBarCodeList(iStationIndex, 201);
		}

		/// <summary>
		///<para> Updates the device specifieds.</para>
		/// </summary>
		/// <param name="iState">Current state.</param>
		protected override void UpdateSpecifics(int iState) 
		{
			// State 5 skips the base handling. Any exception while switching slip selection is
			// swallowed, so m_bCancelSlip may stay unset.
			if (iState == 5)
			{
				try
				{
				//Transition to the printing enable state for skipping state. 
				m_objConfirmState.SetSlipSelect(1114);
				//Failed to begin slip printing.
				m_objProperties.SetSlpPrintSide(0);
				m_bCancelSlip = true;
				}
				catch(Exception)
				{
				}
			}
			else
			{
				base.UpdateSpecifics(iState);
			}

		}

		/// <summary>
		/// <para>Converts the GS a command response.</para>
		/// </summary>
		/// <param name="iState">Current state.</param>
		/// <param name="abyResponse">Response of GS a.</param>
		protected override void ConvertGSResponse(int iState, byte[] abyResponse)
		{
			
			if (iState == 78)
			{
				// Cancel the slip
				if (m_bCancelSlip == true)
				{
					// The slip cancel set in UpdateSpecifics is done once, on the next state-78
					// response, and then the flag is cleared.
					CancelErrorCondition();
					m_bCancelSlip = false;
				}
			}
			else
			{
				base.ConvertGSResponse(iState, abyResponse);
			}
		}

		/// <summary>
		/// <para>Perform the device-Enabled processing.</para>
		/// <para>Start event reception(asynchronous read) and update the status. If not AutoDisable,DataEvent can occur.</para>
		/// </summary>
		protected override void EnableDevice()
		{
			//UPOS version.
			string strVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			
			//Update of the flag of Status Event.
			if (m_bStatusUpdateDone == false)
			{
				// 152 is the base set of notification bits. The bits below are ORed on according
				// to the device's reported functions.
				int iEnableFlag = 152;        //Status notification flag.

				//Being active flag of Cartrindge detection sensor .
				int iCartridgeNotify = m_objProperties.GetCartridgeNotify();

				//Is notification permission shown? 
				if (m_objProperties.GetPowerNotify() == 1)
				{
					iEnableFlag |= 1;    //Cover
				}

				//Does it notify of shortage of the cartridge?
				if (iCartridgeNotify == 1)
				{
					iEnableFlag |= 2; //Cardridge
				}

				//Support for shortage of paper state in Receipt Station?
				if ((m_objPrinterInit.GetOtherFunction() & 33554432) == 33554432)
				{
					iEnableFlag |= 4; //Receipt
				}

				//Present
				if (GetCapPresent(1))
				{
					iEnableFlag |= 32;
				}

				//Supported for printer mechanism lever open flag?
				if ((m_objPrinterInit.GetOtherFunction() & 64) == 64)
				{
					iEnableFlag |= 64;   //Other
				}

				// Is the tear bar supported?
				if ( (m_objPrinterInit.GetOtherFunction() & 256) == 256)
				{
					iEnableFlag |= 256;  	//Reciept Tear bar
				}

				//Updated the status.
				try
				{
					m_objConfirmState.AddStateListener(new UpdateState(UpdateState), iEnableFlag, 
																		   2);
				}
				catch (IllegalParameterException e)
				{
					//Reporting the exception.
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
				}

				//Set the status value of FlagWhenIdle.
				FireFlagWhenIdleEvent(m_objProperties.GetFlagWhenIdle());

				//Status check.
				m_objConfirmState.NotifyStatusUpdate(new UpdateState(UpdateState));
			}

			//UPOS 1.012
			if (strVersion == "false")
			{
				//Enter of the standby state for device usage.
				m_objAsyncThread.ResumeThread();
				
				//When not the re-execution.
				if (!m_bInitialized)
				{
					//Update of Properties.(except with the restrictions.)
					UpdateProperties();

					//Update of parameter of the state non-device specifications.
					UpdateUsingCommand(); 

					//Exist Validation features?
					if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
					{
						//The update of Validation properties. (except with the restrictions.)
						UpdateValidationProperties();
					}

					//Image setting initial.
					InitializeImageSetting();

					//Bar code initialization.
					InitializeBarCodeSetting();

					//Statistical information initialization. 
					InitializeStatistics();
				}
			}
			//UPOS 1.4 
			else if (strVersion == "true")
			{
				//Exist Validation features?
				if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
				{
					//Update of Valildation properties.
					UpdateValidationProperties();
				}

				//Enter of the standby state for device usage.
				m_objAsyncThread.ResumeThread();
			}
		}

		/// <summary>
		/// <para>Setter of Statistics Print Data. (For Transaction Print Controller)</para>
		/// </summary>
		/// <param name="objPrintStruct">Statistic print data.</param>
		public void SetStatisticsPrintData(
			StatisticsPrintStruct objPrintStruct)
		{
			// This is called from the transaction-print controller, so statistics are recorded
			// only when it sends, not when data is buffered.
			m_objServiceHelper.SetPrintData(objPrintStruct);
		}

		/// <summary>
		/// <para>Gets the class name of I/O. </para>
		/// </summary>
		/// <exception cref="PosControlException">Failed in instance creation.</exception>
		protected override void GetIOClassName()
		{
			//Instance of base I/O setting class.
			base.GetIOClassName();

			//Get the class name of I/O class in the output data.
			//End Print output class.
			m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutput");
			m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutputAssem");
			//End Print ayncthread class.
			m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThread");
			m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThreadAssem");

		}

		/// <summary>
		/// <para>Replacement of basic output processing in I/O class.</para>
		/// <para>(I/O print output, 5 arguments.)</para>
		/// </summary>
		/// <param name="outputData">Output data.</param>
		/// <param name="iTransmitType">Sending method.</param>
		/// <param name="bAsync">Differentiate between asynchronous/synchronous output is specified.</param>
		/// <param name="bFlow">Differentiate between Has Backtrack check/NoBacktrack is specified.</param>
		/// <param name="bImmediate">Difference between Temporary printing and NonTemporary printing is specified.</param>
		/// <exception cref="PosControlException">
		/// <para>Error occurs sending process.</para>
		/// </exception>
		protected override void SendOutputData(OutputDataStruct outputData, int iTransmitType, 
											   bool bAsync, bool bFlow, bool bImmediate)
		{
			// Confirm PrinterLock (locked by another)
			if (m_PrinterLock.TestLock(this) == 2)
			{
				// TestLock returning 2 means another holder owns the shared printer lock; the job
				// is refused as Busy before anything is queued, and the lock count is left
				// untouched.
				throw new PosControlException("Printer is being used by another process.", 
					ErrorCode.Busy, 0);
			}
			// Every send adds one to this instance's lock count. A synchronous send takes it back
			// in the finally block below. An asynchronous send keeps it until FireOposEvent sees
			// the matching OutputCompleteEvent.
			m_PrinterLock.IncrementLockCount(this);

			//In case of printing EJ.
			if (m_IsWriteToEJ)
			{
				// The EJ flag and the statistics structure are attached only when an EJ-marked
				// call is in progress. Other output is sent without them.
				outputData.SetWriteToEJ(m_IsWriteToEJ);
				outputData.SetStatisticsPrintStruct(m_objPrintStruct);
			}

			// The lock count is already raised at this point, so a send that throws must still
			// reach the finally block. Otherwise a synchronous failure would leave the printer
			// locked for every other process.
			try
			{
				//Print the output data.
				base.SendOutputData(outputData, iTransmitType, bAsync, bFlow, bImmediate);
			}
			catch (Exception)
			{
				// No OutputCompleteEvent follows a failed asynchronous send, so its count is
				// released here.
				if (bAsync && (m_PrinterLock.TestLock(this) == 1))
				{
					m_PrinterLock.DecrementLockCount(this);
				}
				//Enum error occurrence.
				throw;
			}
			finally
			{
				//Synchronous output? (locked by own)
				if ((!bAsync) && (m_PrinterLock.TestLock(this) == 1))
				{
					// Decrement LockCount
					m_PrinterLock.DecrementLockCount(this);
				}
			}
		}

		/// <summary>
		/// <para>Replacement of event report process.</para>
		/// </summary>
		/// <param name="event_Renamed">Generated event.</param>
		public override void FireOposEvent(Object event_Renamed)
		{
			// The base handler runs first. The asynchronous send's count is released only after
			// the completion event has been handled.
			base.FireOposEvent(event_Renamed);

			// Is OutputCompleteEvent?
			if (event_Renamed is OutputCompleteEventArgs)
			{
				// Lock has been done?.
				if (m_PrinterLock.TestLock(this) == 1)
				{
					// Decrement LockCount.
					m_PrinterLock.DecrementLockCount(this);
				}
			}
		}

		/// <summary>
		/// <para>Method wait for Error event response.</para>
		/// </summary>
		public override void WaitErrorEventResponse()
		{
			base.WaitErrorEventResponse();

			// On PTR_ER_CLEAR the queued asynchronous jobs will never produce
			// OutputCompleteEvents, so every count this instance holds is dropped here.
			if (m_iErrorResponse == OposPOSPrinter.PTR_ER_CLEAR)
			{
				// Release all printer Lock
				while (m_PrinterLock.TestLock(this) == 1)
				{
					// Decrement LockCount
					m_PrinterLock.DecrementLockCount(this);
				}
			}
		}

		/// <summary>
		/// <para>This function clears all locks in the Printer.</para>
		/// </summary>
		protected override void ClearAllPrinterLocks()
		{
			// Release all printer Lock 
			while (m_PrinterLock.TestLock(this) == 1)
			{
				// Decrement LockCount
				m_PrinterLock.DecrementLockCount(this);
			}
		}

		/// <summary>
		/// <para>Update the Validation Property.</para>
		/// </summary>
		protected void UpdateValidationProperties()
		{
			//Max. num. of lines to continue the station change until the Validation print stops.
			UpdateSidewaysMaxLines(3);

			//The maximum number of columns for target place and source place at station change print of validation station
			UpdateSlpMaxLines();
		}
		#endregion Protected methods
	}
}
