using System;
using System.Drawing;
using System.IO;
using System.Threading;
using Opos.PointOfService.BasicShimServiceObjects;
using Microsoft.PointOfService;

using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.firm;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.upos.pntr.init;
using jp.co.mivolix.upos.pntr.init.preInit;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.pntr.nv;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;

namespace jp.co.mivolix.upos.pntr
{
	/// <summary>
	/// POS for .NET PrinterService.
	/// </summary>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic
                                               ,BaseAccessToService
											   ,CheckHealthCallback
											   ,BaseConfigProperties
											   ,BaseNotifyFirmProcess
											   ,BaseFirmEventListener
											   ,global::Service.jp.co.mivolix.upos.BaseGetConfirmState
{
		/************************/
		/*Service initialization*/
		/************************/

		#region Overridden processing (to actual device)

		#region Close

		/// <summary>
		/// Cancel the device claim.
		/// </summary>
		protected virtual void ReleaseRecoverError()
		{
			if (m_objConfirmState != null)
			{
				int iErrorCode = m_objConfirmState.GetPrinterPropStruct().GetErrorState();
				// Only error states 5002 and 5003 are recovered before release; a failed recovery
				// does not stop the release.
				if (iErrorCode == 5002 || iErrorCode == 5003)
				{
					try
					{
						this.RecoverError();
					}
					catch (PosControlException)
					{
						//Processing is continued even with the failed report.
					}
				}
			}
		}

		#endregion

		#region Open

		/// <summary>
		/// Start port communication.
		/// </summary>
		protected virtual void OpenPort()
		{
			try
			{
				m_objPort.OpenPort();
			}
			catch (CommControlException e)
			{
                // The claim error count is raised before the exception is converted, so every
                // failed port open is counted.
                ++m_iClaimErrorCount;

				throw m_objUPOSExceptionCreator.CreatePosControlException(e);
			}
		}

		/// <summary>
		/// Stop port communication.
		/// </summary>
		protected virtual void ClosePort()
		{
			//Change so that it does not issue an exception with EndSessionService.
			try
			{
				m_objPort.ClosePort();
			}
			catch (CommControlException)
			{
			}

            // The port reservation is released even if closing fails, and neither step throws, so
            // close-time callers never see an exception.
            try
            {
                // Release the port.
                m_objPort.DeletePortReserveObject(this);
            }
            catch (CommControlException)
            { 
                // Do Nothing
            }
		}

        /// <summary>
        /// Generate an device access object.
        /// </summary>
        protected virtual void InitializeDevice()
        {
			// The order matters. The response objects must exist before InitializePrinter uses
			// m_objPrinterInit and m_objResponseAnalyzer.
			CreateResponseInstance();	//Response analysis

			InitializePrinter();		//Initialization process

			// The output thread and queue are created only when GetUposVersion returns "true".
			if (jp.co.mivolix.upos.CommonProperties.GetUposVersion() == "true")
			{
				CreateOutputInstance();		//Print object generation
			}
		}
		
		/// <summary>
		/// Generate an object for print result analysis.
		/// </summary>
		protected virtual void CreateResponseInstance()
		{
			try
			{
			// Generate a printer status management object.
				m_objConfirmState = (BasePrinterState)PrinterStateFactory.CreateInstance(
																m_objEntry,
																m_strPhysicalDeviceName);

				// Each factory result is checked for null so that a missing class becomes
				// NoService instead of a null reference later.
				if (m_objConfirmState == null)
				{
					throw new PosControlException("Could not create an instance."
						, ErrorCode.NoService);
				}

				// Create an output response analysis object.
				m_objResponseAnalyzer = ResponseAnalyzerFactory.CreateInstance(m_objPort
						, m_strXmlResAnalyzeClass, m_strXmlResAnalyzeClassAssem);
				if (m_objResponseAnalyzer == null)
				{
					throw new PosControlException("Could not create an instance."
						, ErrorCode.NoService);
				}
				// The analyzer reports into the state object, so the state object must be created
				// first.
				m_objResponseAnalyzer.SetStateAnalyze((BaseStateAnalyzer)m_objConfirmState);

				// Generate an initialization object.
				m_objPrinterInit = PrinterInitializeFactory.CreateInstance(m_objPort
						, m_strXmlInitClass, m_strXmlInitClassAssem);
				if (m_objPrinterInit == null)
				{
					throw new PosControlException("Could not create an instance."
						, ErrorCode.NoService);
				}

				// Generate printer capabilities.
				PrinterStateCapStruct objStatusCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();

				// Configure printer capabilities.
				m_objConfirmState.SetPrinterCapStruct(objStatusCapStruct);
			}
			catch (IllegalParameterException e)
			{
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
			}
		}

		/// <summary>
		/// Delete the object for printing.
		/// </summary>
		protected virtual void DeleteResponseInstance()
		{
			//Printer initialization object release.
			if (m_objPrinterInit != null)
			{
				// Removal passes a new delegate over the same method; delegate equality matches it
				// with the one added in InitializePrinter.
				m_objPrinterInit.RemovePrinterInitializeListener(
									new NotifyInitComplete(NotifyInitComplete));
				PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}

			//Result analysis object release.
			if (m_objResponseAnalyzer != null)
			{
				m_objResponseAnalyzer.RemovePrinterResponseListener(
									new NotifyPrinterResponse(NotifyPrinterResponse));
				ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				m_objResponseAnalyzer = null;
			}

			// Destroy the printer management object.
			if (m_objConfirmState != null)
			{
				PrinterStateFactory.DeleteInstance(m_objConfirmState);
				m_objConfirmState = null;

				// Initialize status while processing
				m_iCurrentSlipIndex = 1;
			}
		}
		
		/// <summary>
		/// Printer initialization processing.
		/// </summary>
		protected virtual void InitializePrinter()
		{
			string strUposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			// Set initialize information.
			try
			{
				this.SetInitInformation();

				// InitializeDevice on the init object runs only when GetUposVersion returns
				// "true"; otherwise only the settings and listeners are set up.
				if (strUposVersion == "true")
				{
					m_objPrinterInit.InitializeDevice();
				}
				m_objResponseAnalyzer.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), true);
				m_objPrinterInit.AddPrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
			}
			catch (PosControlException e)
			{
				// The claim error count is raised before the status checks, so it counts the
				// failure even when a status check below throws a different exception.
				++m_iClaimErrorCount;

				// Confirm the printer status.
				// Always detect the error Device_powerOff even if execution is with printer power OFF.
				try
				{
					// -1 asks for a full condition check, so a powered-off printer is reported as
					// an error rather than as a plain initialization failure.
					m_objConfirmState.ConfirmCondition(-1);
				}
				catch (IllegalParameterException ioe)
				{
					throw new PosControlException(ioe.GetMessage(), (ErrorCode)(-1), ioe);
				}
				catch (PrinterStateException pse)
				{
					// Error codes -2 and 2004 are not raised from here; the original exception is
					// thrown at the end of this block instead.
					if ((pse.GetErrorCode() != -2)&&(pse.GetErrorCode() != 2004))
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(pse,false);
					}
				}

				// Confirm ASB status.
				int iLastASB = m_objPrinterInit.GetLastASB();
				int iLastInkASB = m_objPrinterInit.GetLastInkASB();
				// int.MinValue means no ASB was received, so there is nothing to analyze.
				if (iLastASB != int.MinValue)
				{
					try
					{
						m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
					}
					catch (PrinterStateException  pse)
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(pse,false);
					}
				}

				//Re-issue the exception.
				throw e;
			}

			//Check the printer status.
			try
			{
				if (strUposVersion == "true")
				{
					PrinterStateCapStruct objPrinterCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
					m_objConfirmState.SetPrinterCapStruct(objPrinterCapStruct);
				}
			}
			catch (IllegalParameterException e)
			{
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1)
					, e);
			}
		}

		/// <summary>
		/// Set the initialization information for the printer.
		/// </summary>
		protected virtual void SetInitInformation(
											)
		{
			m_objPrinterInit.SetInitializeTimeout(m_iXmlInitializeResponseTimeout);			//Set the initialization response timeout.
			m_objPrinterInit.SetInitializeThreadTime(m_iXmlInitThreadTime);						//Set the initialization confirmation cycle.
			m_objPrinterInit.CheckDetailInformation(m_bXmlSupportStats);	//Set status detailed information check flag

			// Set NV memory handling.
			if (m_bXmlUsedNVRAM)
			{
				m_objPrinterInit.SetNVImageSetting(m_strLogicalName, m_iXmlNVRAMLevel);
			}

			//Set the printer setting.
			m_objPrinterInit.SetDeviceSetting(7
					, m_iXmlMemorySwitch);	//Set the memory switch value.
			m_objPrinterInit.SetDeviceSetting(13
					, m_iXmlOutputBufferSize);//Set the send buffer size.

			//Generate initialization command data to be transmitted when the printer is initialized.
			MemoryStream objMemStream = new MemoryStream();
			// An IOException while building the stream is swallowed, and whatever was written up
			// to that point is still sent.
			try
			{
				//Set the initialization command.
				if (m_abyInitializeCommand != null)
				{
					byte[] command = m_abyInitializeCommand;
					objMemStream.Write(command, 0, command.Length);
				}

				//Set the overlap image data (DLL memory).
				byte[] abyAllData = this.GetDownloadImageData();						//Get overlapped image download data.
				// Image download data is added after the init command, so the init command runs
				// before the images load.
				objMemStream.Write(abyAllData, 0, abyAllData.Length);						//Set the overlapped image download data.

                //Set the back eject of Slip.
                if (GetCapPresent(1))	//Slip support?
				{
					byte[] abyCommand = m_aobjCommandSetter[1].GetCommandSlipReverseEject(m_bXmlSlpReverseEject);
					objMemStream.Write(abyCommand, 0, abyCommand.Length);					//Set the back eject command.
				}
			}
			catch (System.IO.IOException)
			{
			}
			//Set the initialization command.
			m_objPrinterInit.SetPrinterSetting(objMemStream.ToArray());

			//Set the null data transmission size.
			if (m_objDeviceSetting != null)
			{
				//Set the null data transmission size.
				m_objPrinterInit.SetNullDataSize(m_objDeviceSetting.GetTransmitImageSize(), false);

				// Clear the null data transmission size.
				m_objDeviceSetting.ClearTransmitImageSize();
			}
			else
			{
				// With no device setting object, 128 is used as the null data size; the second
				// argument differs from the configured case.
				m_objPrinterInit.SetNullDataSize(128, true);
			}
		}

		/// <summary>
		/// Delete the printer initialization information.
		/// </summary>
		protected virtual void DeleteInitInformation()
		{
			if (m_objPrinterInit != null)
			{
				//NV memory handling
				m_objPrinterInit.SetNVImageSetting("", 0);

				//Clear the printer settings.
				m_objPrinterInit.SetPrinterSetting(new byte[0]);

				// -1 clears each listed device setting. The numbers cleared here differ from the
				// ones SetInitInformation sets.
				int iClearValue = -1;
				m_objPrinterInit.SetDeviceSetting(6
													, iClearValue);
				m_objPrinterInit.SetDeviceSetting(1
													, iClearValue);
				m_objPrinterInit.SetDeviceSetting(2
													, iClearValue);
				m_objPrinterInit.SetDeviceSetting(3
													, iClearValue);
			}
		}
		
		/// <summary>
		/// Generate an object for data transmission to the printer (outputs in the background).
		/// </summary>
		protected virtual void CreateOutputInstance()
		{
			try
			{
				// Create a data transmission object.
                m_objOutputToPrinter = (BaseOutputToPrinter)this.CreateInstance(m_strXmlOutputClass, m_strXmlOutputClassAssem);
				if (m_objOutputToPrinter == null)
				{
					throw new PosControlException("Could not create an instance."
						, (ErrorCode)(-1));
				}

				// Bit 16384 of the other-function flags tells whether the printer supports
				// clearing its buffer.
				m_objOutputToPrinter.SetSupportedBufferClear((m_objPrinterInit.GetOtherFunction() & 16384) == 16384);
				// Analyzing result objects are listeners.
				m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);
				m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);
				// Generate a queue object.
				m_objDataQueue = new AsyncDataQueue();
				// The null check on the new queue can never be true; a constructor never returns
				// null.
				if (m_objDataQueue == null)
				{
					throw new PosControlException("Could not create an instance."
						, (ErrorCode)(-1));
				}

				// Specify the maximum number of processing cases for queues.
				m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);

				// Create a data transmission thread.
				m_objAsyncThread = (AsyncThread)this.CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);
				if (m_objAsyncThread == null)
				{
					throw new PosControlException("Could not create an instance."
						, (ErrorCode)(-1));
				}

				// Set up the thread startup.
				m_objAsyncThread.SetInstance(m_objOutputToPrinter
						,this
						,null	//pntrConvertWait is not used.
						,m_objDataQueue);
				m_objAsyncThread.Start();
				// The thread is started and then suspended at once, so it exists and is ready but
				// sends nothing until it is resumed elsewhere.
				m_objAsyncThread.SuspendThread();
			}
			catch (Exception e)
			{
				// Every failure, including a PosControlException thrown above, is wrapped again
				// with error code -1.
				throw new PosControlException(e.Message
					, (ErrorCode)(-1), e);
			}
		}

		/// <summary>
		/// Delete an object for data transmission to the printer (outputs in the background).
		/// </summary>
		protected virtual void DeleteOutputInstance()
		{
			// Remove the data from the print queue.
			if (m_objDataQueue != null)
			{
                m_objDataQueue.RemoveAll(true);
				m_objDataQueue = null;
			}

			// Data transmission thread processing is also stopped.
			if (m_objAsyncThread != null)
			{
				// Monitor one print timeout period of the DLL as the timeout value.
				long lExitTime = (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) + (m_lXmlTransmitTimeout * 2);

                // The lock object is local and never shared, so Monitor.Wait here acts only as a
                // 25 ms sleep. No other thread can pulse it, and the loop ends only on Idle state
                // or the deadline.
                object objlock = new object();
                lock (objlock)
                {
                    //Continue looping until 1 print timeout period has passed.
                    while (lExitTime >= (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond))
                    {
                        // Continues to wait until the method reports that transmission is complete.
                        if (CommonProperties.State == ControlState.Idle)
                        {
                            break;
                        }
                        else
                		{
				            try
				            {
						        Monitor.Wait(objlock, new TimeSpan(TimeSpan.TicksPerMillisecond * 25));
				            }
				            catch (ThreadInterruptedException)
				            {
                                //The decision is continued, determined to have a timeout.
				            }
                		}
	                }
                }
                // Release the thread.
				m_objAsyncThread.StopThread();
				// The queue was emptied and dropped before the thread is stopped, so the thread
				// must not be resumed after this point.
				m_objAsyncThread =  (AsyncThread)null;
			}

			// Delete a data transmission object.
			if (m_objOutputToPrinter != null)
			{
				m_objOutputToPrinter.Close();
				m_objOutputToPrinter =  (BaseOutputToPrinter)null;
			}

			// De-instantiate communications end.
			ClearWritingData(true);
		}
		#endregion

		#region Image

        #region Drawing Common
		/// <summary>
        /// Timing that loads models or images.
		/// * When overriding in the derived class, it does not call this method.
		/// </summary>
		protected virtual void InitializeImageSetting()
		{
			m_objImageControlFactory = new ImageControlFactory();

			CreateSetBitmapInstance();

			CreateImageDataStruct();

			//NV memory handling
			if (m_bXmlUsedNVRAM)
			{
				// The NV image control is created only when NVRAM use is enabled in the
				// configuration.
				m_objNVControl = NVImage.GetInstance(m_strLogicalName,m_iXmlNVRAMLevel);
			}

			CreateImageCommandStruct();
		}

		/// <summary>
		/// Generate a causal value bitmap object.
		/// </summary>
		protected virtual void CreateSetBitmapInstance()
		{
			// Generate a bitmap object.
			if (GetCapBitmap(0) && (m_aobjSetBitmap[0] == null))
			{
					m_aobjSetBitmap[0] = m_objImageControlFactory.CreateSetBitmap(m_objXMLDeviceInfo);
			}
			if (GetCapBitmap(1) && (m_aobjSetBitmap[1] == null))
			{
				m_aobjSetBitmap[1] = m_objImageControlFactory.CreateSetBitmap(m_objXMLDeviceInfo);
			}
		}

		/// <summary>
		/// Delete a causal value bitmap object.
		/// </summary>
		protected virtual void DeleteSetBitmapInstance()
		{
			//Release all bitmap objects.
			for (int i = m_aobjSetBitmap.Length,j = 0;j < i;j++)
			{
				m_aobjSetBitmap[j] = null;
			}

			//Release the NV memory handling object.
			if (m_objNVControl != null)
			{
				m_objNVControl = null;
			}
		}

		/// <summary>
		/// Generate a causal value printing data structure.
		/// </summary>
		protected virtual void CreateImageDataStruct()
		{
			int iIndex = 0;
			int iDpiX =1;
			int iDpiY =1;
			//Receipt
			if (GetCapBitmap(0))
			{
				iIndex = 0;
				// Generate information for overlapping images.
				if (m_aobjImageDataStruct[iIndex] == null)
				{
					m_aobjImageDataStruct[iIndex] = new ImageDataStruct(GetLineWidth(iIndex, false));
				}
				m_aobjImageDataStruct[iIndex].SetReduceMode(this.m_iXmlHalftone);			//Halftone setting
				m_aobjImageDataStruct[iIndex].SetAdjustingWithDMA(false);					//Alignment method setting
				// Size Setting
				m_aobjImageDataStruct[iIndex].SetMaxPaperWidth(GetLineWidth(iIndex, false));
				// Color Setting
				if (m_bXmlTwoColor != true)
				{
					m_aobjImageDataStruct[iIndex].SetColor(new int[]{0});
				}
				else
				{
					m_aobjImageDataStruct[iIndex].SetColor(new int[]{0, m_rgbXmlCustom1Color});
            	}
				// Resolution setting
				iDpiX = this.m_objCapStruct.GetPrintDpiX(iIndex);
				iDpiY= this.m_objCapStruct.GetPrintDpiY(iIndex);
				// The ratio is set only when the resolutions differ; e.g. 180 x 360 dpi gives
				// 360/180 = 2.0.
				if (iDpiX != iDpiY)
				{
					m_aobjImageDataStruct[iIndex].SetDPIRatio( (float)iDpiY / (float)iDpiX);
				}
			}
			
			// Slip
			if (GetCapBitmap(1))
			{
				iIndex = 1;
				// Generate information for overlapping images.
				if (m_aobjImageDataStruct[iIndex] == null)
				{
					m_aobjImageDataStruct[iIndex] = new ImageDataStruct(GetLineWidth(iIndex, false));
				}
				m_aobjImageDataStruct[iIndex].SetReduceMode(this.m_iXmlHalftone);			//Halftone setting
				m_aobjImageDataStruct[iIndex].SetAdjustingWithDMA(false);					//Alignment method setting
				// Size Setting
				m_aobjImageDataStruct[iIndex].SetMaxPaperWidth(GetLineWidth(iIndex, false));
				// Color Setting
				m_aobjImageDataStruct[iIndex].SetColor(new int[]{0});
				// Resolution setting
				iDpiX = this.m_objCapStruct.GetPrintDpiX(iIndex);
				iDpiY= this.m_objCapStruct.GetPrintDpiY(iIndex);
				if (iDpiX != iDpiY)
				{
					m_aobjImageDataStruct[iIndex].SetDPIRatio( (float)iDpiY / (float)iDpiX);
				}
			}
		}

		/// <summary>
		/// Delete the causal value printing data structure.
		/// </summary>
		protected virtual void DeleteImageDataStruct()
		{
			//Release all bitmap objects.
			for (int i = m_aobjImageDataStruct.Length,j = 0;j < i;j++)
			{
				m_aobjImageDataStruct[j] = null;
			}
		}
        #endregion

		#endregion

		/// <summary>
		/// Claim console processing.
		/// </summary>
		protected virtual void ClaimDevice()
		{
			BasePrinterInitialization objOldInitialize = null;
			try
			{
				string strUposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
				// In "false" mode the pre-initialization object stands in for m_objPrinterInit
				// while properties and commands are updated, and the original is then put back.
				if (strUposVersion == "false")
				{
					//Initialize printer
					this.InitializeDevice();

					// Back up the preliminary initialization class
					objOldInitialize = m_objPrinterInit;

					// Create a pre-initialization class
					m_objPrinterPreInit = new PrinterPreInitialization(this);

					// Switch to the class that performs the actual initialization
					m_objPrinterInit = m_objPrinterPreInit;

					//Update the UPOS property of the printer capability and printer status.
					UpdateProperties();

					// Update the command used by the currently set UPOS property.
					UpdateUsingCommand();

					// Return the printer initialization class
					m_objPrinterInit = objOldInitialize;
				}
				else if (strUposVersion == "true")
				{
					//Initialize printer
					this.InitializeDevice();

					//Update the UPOS property of the printer capability and printer status.
					UpdateProperties();

					// Update the command used by the currently set UPOS property.
					UpdateUsingCommand();

					// Create settings for overlap / logo / logo image printing
					InitializeImageSetting();

					//Generate objects related to setting information.
					InitializeBarCodeSetting();

					// Processing related to UDM content
                    InitializeStatistics();
				}
			}
			catch (Exception e)
			{
				// After execution, set the printer initialization class
				if (jp.co.mivolix.upos.CommonProperties.GetUposVersion() == "false")
				{
					// The original initializer is put back before cleanup, so release works on the
					// right object.
					m_objPrinterInit = objOldInitialize;
				}
				// Device claim has failed, so run device claim cancel processing.
				ReleaseDevice();
				this.ClosePort();
				throw e;
			}
		}

		/// <summary>
		/// Delete the command object.
		/// </summary>
		protected virtual void DeleteCommandInstance()
		{
			m_objCapStruct = (BasePrinterModel.PrinterStruct)null;

			// Release the command object.
			for (int i = m_aobjCommandSetter.Length,j = 0;j < i;j++)
			{
				m_aobjCommandSetter[j] = (CommandStruct)null;
            }
    	}

		/// <summary>
		/// Delete all existing UPOS attribute objects.
		/// </summary>
		protected virtual void DeletePropInstance()
		{
			m_objPrinterSetting = null;
			m_objDeviceSetting = (BasePrinterModel.DeviceSetting)null;
			for (int i = m_aobjStationSetting.Length,j = 0;j < i;j++)
			{
				m_aobjStationSetting[j] = (BasePrinterModel.StationSetting)null;
            }

			// UPOS all property values are deleted.
			if (m_objProperties != null)
			{
				m_objProperties.Reset();
            }
		}

		/// <summary>
		/// Release any other existing non-UPOS attribute objects.
		/// </summary>
		protected virtual void DeleteOtherInstance()
		{
			// XmlParser object is released.
			m_objXMLParser = null;

			// Release the object of the device configuration information generated by XmlParser.
			m_objXMLDeviceInfo = (BasePrinterModel.XmlDeviceInfoStruct)null;

			// Set the exception object creation object.
			m_objUPOSExceptionCreator = null;

			// Release the methods corresponding to the common error handler.
			m_objServiceHelper = null;
		}
		
		#endregion

		#region Properties setting
		/// <summary>
		/// Create an UPOS attribute common object.
		/// </summary>
		protected virtual void InitializeProperties()
		{
			SetInternalCharList();

			// Set the common properties
			InitializeCommonProperties();

			// Set the journal station properties
			InitializeJournalProperties();

			// Set the receipt station property
			InitializeReceiptProperties();

			// Set the slip station properties
			InitializeSlipProperties();

			// Statistical support (emphasis on back compatibility)
			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			// Both statistics capabilities follow the single SupportStatistics setting.
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);

			// Firmware support
			m_objProperties.SetCapCompareFirmwareVersion(m_bCapFirmwareSupport);
			m_objProperties.SetCapUpdateFirmware(m_bCapFirmwareSupport);

			// Firmware support
			CommonProperties.CapCompareFirmwareVersion = m_bCapFirmwareSupport;
			CommonProperties.CapUpdateFirmware = m_bCapFirmwareSupport;
		}
		#endregion

		#region PageMode settings
		#region Station common

		/// <summary>
		/// Page mode initialization processing (for each station).
		/// </summary>
		/// <param name="iStationIndex">Station index designation</param>
		protected virtual void InitializePageModeStation(int iStationIndex)
		{
			// Page mode objects are created only for stations that report the page mode
			// capability.
			if (m_objProperties.GetCapStnPageMode(iStationIndex))
			{
				BasePageMode objPageModeOperator = null;
				objPageModeOperator = CreatePageModeInstance(m_astrXmlPageModeClass[iStationIndex]
                                                            ,m_astrXmlPageModeClassAssem[iStationIndex]);
				try
				{
					// Station number setting
					objPageModeOperator.InitializePageModeInstance(iStationIndex, m_objProperties);

					// Set up the command generation object.
					objPageModeOperator.SetCommandCreator(((CommandStruct)m_aobjCommandSetter[iStationIndex]));

					// Set up printer capabilities.
                	objPageModeOperator.SetDeviceCapability(m_objCapStruct);

					// Set image generation object
					objPageModeOperator.SetImageInstance(m_aobjSetBitmap[iStationIndex]);

					// Set print service
					try
					{
						objPageModeOperator.SetPrinterService(this);
					}
					catch (IllegalParameterException e)
					{
						// This inner catch already converts an IllegalParameterException, so the
						// outer catch handles only exceptions from the earlier steps.
						throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
					}

					// Emphasis is set only for the slip station, index 1.
					if (iStationIndex == 1)
					{ 
						objPageModeOperator.SetEmphasis(m_iSlipEmphasis);
					}
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1)
						, e);
				}
				// The object is stored only after every setup step succeeds, so a failure leaves
				// the slot null.
				m_aobjPageMode[iStationIndex] = objPageModeOperator;
			}
		}

		/// <summary>
		/// Generate a page mode object.
		/// </summary>
		/// <param name="strClassName">Model name</param>
		/// <param name="strAssemblyName">Assembly name</param>
		/// <returns>Object of each station of page mode.</returns>
		protected virtual BasePageMode CreatePageModeInstance(string strClassName, string strAssemblyName)
		{
			BasePageMode objPageModeOperator = null;

			try
			{
				objPageModeOperator = (BasePageMode)CreateInstance(strClassName, strAssemblyName);
			}
			catch (Exception e)
			{
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
			return objPageModeOperator;
		}
		#endregion

		#region Instances of release (page mode related)
		/// <summary>
		/// Release the object (page mode related).
		/// </summary>
		protected virtual void DeletePageModeInstance()
		{
			// Stations are released in the order journal, receipt, slip.
			DeletePageModeInstance(2);
			DeletePageModeInstance(0);
			DeletePageModeInstance(1);
		}

		/// <summary>
		/// Delete page mode instance (per station).
		/// </summary>
		/// <param name="iStationIndex"></param>
		protected virtual void DeletePageModeInstance(int iStationIndex)
		{
			if (m_aobjPageMode[iStationIndex] != null)
			{
				m_aobjPageMode[iStationIndex].DeleteInstance();	//Release processing with page mode object
				m_aobjPageMode[iStationIndex] = null;		//Page mode release
			}
		}
		#endregion
		#endregion
		
		//////////////////////////////////////////////////////////////
		//Service internally

		#region From service file settings
		/// <summary>
		/// Set the service values.
		/// </summary>
		protected virtual void InitializeServiceSetting()
		{
			//Set the default values.
			this.m_iXmlPortType = 0;	//Connection.
			this.m_iXmlInitializeResponseTimeout = 1000;			//Printer initialization confirmation processing timeout.
			this.m_iXmlMemorySwitch = 0;						//Memory switch.
			this.m_iXmlOutputErrorOption = 0;						//Behavior at the time of device claim (whether to recover the error).
			this.m_iXmlOutputCompleteType = 2;						//Print process return value.
			this.m_iXmlAsyncProcessingSize  = 2;							//Queue cases.
			this.m_iXmlTwoByteCharacter = 0;						//Two bytes character.
			this.m_iXmlRecPaperSize = 80;							//Expected value for the paper in the receipt station.
			this.m_bXmlTwoColor = false;							//Specify two color drawing.
			this.m_rgbXmlCustom1Color = 0;	//For a printer with two color printing in the Custom1 color.
			this.m_iXmlHalftone = 0;								//Tone processing method.
			this.m_strXmlRecCharactersPerLine = "";		//Whether the printer can print at 1.5 fonts (character string). Separated by commas.
			this.m_strXmlSlipCharactersPerLine = "";		//Whether the printer can print at 1.5 fonts (character string). Separated by commas.
			this.m_bXmlUsedNVRAM = false;							//Use NVRAM.
			this.m_iXmlNVRAMLevel = 1;								//NVRAM update level.
			this.m_bXmlSlpReverseEject = false;					//Use of slip back eject.
			this.m_bXmlUsedInterCharacterSet = false;				//Terminal deletion retrieval
			this.m_lXmlTransmitTimeout = 30000;					//Transmission timeout.
			this.m_bXmlSupportStats = false;				//Statistics support
			this.m_iXmlInitThreadTime = 1000;	//Timing of issuing initialization request
			this.m_bXmlSupportFirmware = false;				//Firmware Support
			this.m_iXmlFirmProgressRange = 10;	//Percentage value to report
			this.m_bXmlFirmRecordLog = true;			//Log creation
			this.m_bXmlFirmNotifyAllProgressEvents = true;	//Output of progression report
			this.m_strXmlFirmLogFileName = "Firmware.log";		//Log file name
			this.m_iXmlFirmLogFileSize = 1000;		//Log file size
			this.m_bXmlSupportBuzzer = false;					//Support of buzzer.


			// Minimum barcode element values are reset to 0 before reading, so any station missing
			// from the configuration stays 0.
			Array.Clear(this.m_aiBarcodeMinimumModuleElement, 0, this.m_aiBarcodeMinimumModuleElement.Length);

			//Set the unique settings of the service (the setting value acquisition method is different).

            #region Set the common settings of the service.

			try
			{	//Response waiting time of direct IO.
				this.m_iXMLDirectIOEventTimeout = m_objEntry.GetIntValue("DirectIOEventTimeout");
			}
			catch (Exception)
			{
				//Do not issue exception even if it is not listed.
			}

			try
			{	//Setting file file name
				// ConfigurationFile, PhysicalPrinterName and PortType are required; if any is
				// missing, the service fails with NoService. All other keys are optional.
				this.m_strXmlConfigFile = m_objEntry.GetStringValue("ConfigurationFile");
			}
			catch (Exception)
			{
				//Exception is issued if not listed.
				throw new PosControlException("The information is not described in XML."
												, ErrorCode.NoService);
			}

			try
			{	//Device name
				this.m_strPhysicalDeviceName = m_objEntry.GetStringValue("PhysicalPrinterName");
			}
			catch (Exception)
			{
				//Exception is issued if not listed.
				throw new PosControlException("The information is not described in XML."
					, ErrorCode.NoService);
			}

			try
			{	//PortType of the name.
				this.m_iXmlPortType = m_objEntry.GetIntValue("PortType");
			}
			catch (Exception)
			{
				//Exception is issued if not listed.
				throw new PosControlException("The information is not described in XML."
					, ErrorCode.NoService);
			}
			// Port types 3 and 5 turn the buzzer on regardless of the SupportBuzzer setting, and
			// the flag is never turned off here.
			if (this.m_iXmlPortType == 3 
				|| this.m_iXmlPortType == 5)
			{	//When the port is USB or Bluetooth, make the buzzer valid.
				this.m_bSupportBuzzer = true;
			}

			try
			{	//Response timeout.
				this.m_iXmlInitializeResponseTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Memory SW.
				this.m_iXmlMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Error option.
				this.m_iXmlOutputErrorOption = m_objEntry.GetIntValue("OutputErrorOption");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Print process return value.
				this.m_iXmlOutputCompleteType = m_objEntry.GetIntValue("OutputCompleteType");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}

			// The queue size is read only when OutputCompleteType is 2; any other type forces a
			// queue of one job.
			if (this.m_iXmlOutputCompleteType == 2)
			{	//Queue cases.
				try
				{
					this.m_iXmlAsyncProcessingSize = m_objEntry.GetIntValue("AsyncProcessingSize");
				}
				catch (Exception)
				{	//Behave as if there is a value set even if it is not listed.
					//Set the default value.
					m_iXmlAsyncProcessingSize = 2;
				}
				
			}
			else
			{
				// Non-queued output types always use a queue of exactly one job.
				m_iXmlAsyncProcessingSize = 1;
			}


			try
			{	//2-byte character syncret.
				this.m_iXmlTwoByteCharacter = m_objEntry.GetIntValue("TwoByteCharacter");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Expected paper width in the receipt station.
				this.m_iXmlRecPaperSize = m_objEntry.GetIntValue("RecPaperSize");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//2-color printing support.
				this.m_bXmlTwoColor = m_objEntry.GetBooleanValue("TwoColor");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			if (m_bXmlTwoColor == true)
			{
            	try
            	{	//Red color in the two-color printing specification.
						string strColor = m_objEntry.GetStringValue("Custom1Color");
						// Custom1Color must carry a two-character prefix such as "0x"; the rest is
						// parsed as hex, e.g. "0xFF0000" gives 0xFF0000. Any parse failure or a
						// missing key falls back to 0xff0000.
						this.m_rgbXmlCustom1Color = int.Parse(strColor.Substring("0x".Length)
															,System.Globalization.NumberStyles.AllowHexSpecifier);
            	}
            	catch (Exception)
            	{
					this.m_rgbXmlCustom1Color = 0xff0000;	//red
            	}
			}
			else
			{
				this.m_rgbXmlCustom1Color = 0;
			}
			try
			{	//Reduction method.
				this.m_iXmlHalftone = m_objEntry.GetIntValue("Halftone");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{
                //One-and-a-half-character support
				this.m_strXmlRecCharactersPerLine = m_objEntry.GetStringValue("RecCharactersPerLine");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{
				this.m_strXmlSlipCharactersPerLine = m_objEntry.GetStringValue("SlipCharactersPerLine");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Receipt station line pitch.
				this.m_iXmlRecLineSpacing = m_objEntry.GetIntValue("RecLineSpacing");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Slip station line pitch.
				this.m_iXmlSlipLineSpacing = m_objEntry.GetIntValue("SlipLineSpacing");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//NV memory update
				this.m_bXmlUsedNVRAM = m_objEntry.GetBooleanValue("UsedNVRAM");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			if (m_bXmlUsedNVRAM == true)
			{
				try
				{	//Level of NV operation
					this.m_iXmlNVRAMLevel = m_objEntry.GetIntValue("NVRAMControlLevel");
				}
				catch (Exception)
				{
					//Behave as if there is a value set even if it is not listed.
					//Set the default value.
					m_iXmlNVRAMLevel = 1;
				}
			}
			else
			{
				m_iXmlNVRAMLevel = 1;
			}

			try
			{	//Back-eject command
				this.m_bXmlSlpReverseEject = m_objEntry.GetBooleanValue("SlpReverseEject");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Step reimbursement for an end of file deletion
				this.m_bXmlUsedInterCharacterSet = m_objEntry.GetBooleanValue("UsedInterCharacterSet");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Transmission timeout
				this.m_lXmlTransmitTimeout = m_objEntry.GetLongValue("PrinterTransmitTimeout");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Statistics support
				this.m_bXmlSupportStats = m_objEntry.GetBooleanValue("SupportStatistics");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Timing for sending initialization status requests
				this.m_iXmlInitThreadTime = m_objEntry.GetIntValue("InitializeThreadTime");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			// If POSPrinterSlpClampTime is missing, DefaultSlpClampTime is tried; if both are
			// missing, the earlier value stays.
			try
			{	// Slip bill clamp time in the printer
				this.m_iXmlSlipClampTime = m_objEntry.GetIntValue("POSPrinterSlpClampTime");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				try
				{	// Default for when the slip bill clamp captime value is not output from the driver
					this.m_iXmlSlipClampTime = m_objEntry.GetIntValue("DefaultSlpClampTime");
				}
				catch (Exception)
				{
					//Do not issue an exception even if it is not listed.
				}
			}
			try
			{	// Firmware Support
				this.m_bXmlSupportFirmware = m_objEntry.GetBooleanValue("SupportFirmware");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_bXmlSupportFirmware = false;
			}
			// The capability flag follows the configuration and is published in
			// InitializeProperties.
			m_bCapFirmwareSupport = m_bXmlSupportFirmware;
			try
			{	// Percentage display
				this.m_iXmlFirmProgressRange = m_objEntry.GetIntValue("FirmProgressRange");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_iXmlFirmProgressRange = 10;
			}
			try
			{	// Log creation
				this.m_bXmlFirmRecordLog = m_objEntry.GetBooleanValue("FirmRecordLog");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_bXmlFirmRecordLog = true;
			}
			try
			{	// Output of progression report
				this.m_bXmlFirmNotifyAllProgressEvents = m_objEntry.GetBooleanValue("FirmNotifyAllProgressEvents");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_bXmlFirmNotifyAllProgressEvents = true;
			}
			try
			{	// Log file name
				this.m_strXmlFirmLogFileName = m_objEntry.GetStringValue("FirmLogFileName");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_strXmlFirmLogFileName = "Firmware.log";
			}
			try
			{	// Log file size
				this.m_iXmlFirmLogFileSize = m_objEntry.GetIntValue("FirmLogFileSize");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_iXmlFirmLogFileSize = 1000;
			}
			try
			{	//Size of sending buffer
				this.m_iXmlOutputBufferSize = m_objEntry.GetIntValue("OutputBufferSize");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			try
			{	//Support of buzzer
				this.m_bXmlSupportBuzzer = m_objEntry.GetBooleanValue("SupportBuzzer");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
			}
			// SupportBuzzer can only enable the buzzer; false leaves a port-type enable in place.
			if (m_bXmlSupportBuzzer == true)
			{	//When buzzer support is specified, make the buzzer valid.
				this.m_bSupportBuzzer = true;
			}

			// The array is indexed by station: 0 receipt, 1 slip, 2 journal.
			int iIndex = 2;
			try
			{	// Barcode minimum element settings
				this.m_aiBarcodeMinimumModuleElement[iIndex] = m_objEntry.GetIntValue("JrnBarcodeMinimumModuleElement");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_aiBarcodeMinimumModuleElement[iIndex] = 0;
			}
			iIndex = 0;
			try
			{	// Barcode minimum element settings
				this.m_aiBarcodeMinimumModuleElement[iIndex] = m_objEntry.GetIntValue("RecBarcodeMinimumModuleElement");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_aiBarcodeMinimumModuleElement[iIndex] = 0;
			}
			iIndex = 1;
			try
			{	// Barcode minimum element settings
				this.m_aiBarcodeMinimumModuleElement[iIndex] = m_objEntry.GetIntValue("SlpBarcodeMinimumModuleElement");
			}
			catch (Exception)
			{
				//Do not issue an exception even if it is not listed.
				m_aiBarcodeMinimumModuleElement[iIndex] = 0;
			}

			#endregion
		}

		/// <summary>
		/// Generate an object for device setting information and return value.
		/// </summary>
		protected virtual void InitializeClassSetting()
		{
			try
			{
				// The parser and the device info are built only once and then reused on later
				// calls until DeleteOtherInstance clears them.
				if (m_objXMLParser == null)
				{
					//Execute only when Parser object is not created.(Performance improvment)
					XMLParser.ExecuteParser(this.m_strXmlConfigFile);
					//Generate a Parser object.
					this.m_objXMLParser = new XMLParser();
					//Generate device structure in the Parser.
					this.m_objXMLParser.LoadDeviceTree(this.m_strPhysicalDeviceName);
				}

				// Get the information for the specified device name.
				if (m_objXMLDeviceInfo == null)
				{
					this.m_objXMLDeviceInfo = m_objXMLParser.GetDeviceInfo(this.m_strPhysicalDeviceName);
				}

				// Generate a printing message generation object.
				GetIOClassName();

				// Generate a printer initialization object.
				GetInitClassName();

				// Generate a print response acquisition object.
				GetStateClassName();
					
				// Generate a command creation object.
				GetCommandClassName();

				// Generate an image generation and print data structure generation object.
				GetImageClassName();

				// Generate a barcode object.
				GetBarCodeClassName();

				// Statistics support related
                GetStatisticsClassName();

				// Firmware support
				GetFirmwareClassName();
			}
			catch(PosControlException e)
			{
				// PosControlException passes through unchanged; only other exceptions become
				// NoService.
				throw e;
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML."
					, ErrorCode.NoService, 0 , e);
			}
		}
		#endregion
	}
}
