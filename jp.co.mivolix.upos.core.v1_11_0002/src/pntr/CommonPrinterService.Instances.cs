using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Text;
using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using Opos.PointOfService.BasicShimServiceObjects;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;
using XposConst = jp.co.mivolix.upos.core.v1_11_0002.pntr.PosPrinterConst;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// Class that package the most basic processing of POS for..NET.　
	/// The class in which inheriting
	/// <c>Type</c> is carried out.
	/// </summary>
	public abstract partial class CommonPrinterService
		: PosPrinterShimBasic,
		  BaseAccessToServiceForOfflineCommand,
		  io.BaseAccessToService,
		  CheckHealthCallback,
		  BaseConfigProperties,
		  firm.BaseNotifyFirmProcess,
		  firm.BaseFirmEventListener,
		  Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		/// <summary>
		/// Try to set the line height
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <param name="iLineHeight">Line heigit</param>
		protected virtual void SetLineHeight(int iStationIndex, int iLineHeight)
		{
			// Only positive heights are accepted. This base version validates the value and stores
			// nothing.
			if( iLineHeight <= 0 )
			{
				throw new PosControlException(
							"Parameter is illegal.",
							ErrorCode.Illegal,
							1004
						);
			}
		}

		/// <summary>
		/// Trying to get a Line Spacing ( feed pitch) 
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <returns>Line spacing</returns>
		protected virtual int GetLineSpacing(int iStationIndex)
		{
			int iResult = m_objProperties.GetStnLineSpacing(iStationIndex);
			return iResult;
		}

		/// <summary>
		/// Trying to set a Line Spacing ( feed pitch) 
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <param name="iLineSpacing">Line spacing</param>
		protected virtual void SetLineSpacing(int iStationIndex, int iLineSpacing)
		{
			SetLineSpacing(iStationIndex, iLineSpacing, true);
		}

		/// <summary>
		/// Trying to set a Line Spacing ( feed pitch) 
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <param name="iLineSpacing">Line spacing</param>
		/// <param name="performCheck">Check capacity if True, not check if False </param>
		protected virtual void SetLineSpacing(int iStationIndex, int iLineSpacing, bool performCheck)
		{
			if(performCheck)
			{
				#region 範囲チェック

				int iMax = 0;

				if( iLineSpacing < m_objCapStruct.GetLineSpacingMin(iStationIndex) )
				{
					throw new PosControlException(
								"Parameter is illegal.",
								ErrorCode.Illegal,
								1004
							);
				}

				iMax = m_objCapStruct.GetLineSpacingMax(iStationIndex);

				// Values above the maximum are clamped rather than rejected, while values below
				// the minimum throw. For example, with a range of 24 to 255, 300 is stored as 255
				// and 10 throws.
				if( iLineSpacing > iMax )
				{
					iLineSpacing = iMax;
				}
				#endregion
			}
			// The value is stored in the properties and in the station setting, and then pushed to
			// the printer, so all three stay in step.
			m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);

			m_aobjStationSetting[iStationIndex].SetLineSpacing(iLineSpacing);
			SetPrinterSetting(iStationIndex);
		}

		/// <summary>
		/// Trying to get the effective printing width
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <param name="bConvert">Execution flag.</param>
		/// <returns>valid print width</returns>
		protected virtual int GetLineWidth(int iStationIndex, bool bConvert)
		{
			int iResult = m_objProperties.GetStnLineWidth(iStationIndex);
			if( bConvert )
			{
				int iMapMode = m_objProperties.GetMapMode();
				// Dot-based values pass through unchanged. Other map modes are converted using the
				// station's horizontal DPI.
				if( iMapMode != XposConst.PTR_MM_DOTS )
				{
					int iDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
					iResult = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(iResult, iMapMode, iDpiX);
				}
			}
			return iResult;
		}

		/// <summary>
		/// Trying to get the page height max
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <param name="bConvert">Execution flag.</param>
		/// <returns>page height max</returns>
		protected virtual int GetMaxPageHeight(int iStationIndex, bool bConvert)
		{
			int iResult = m_objCapStruct.GetMaxPageHeight(iStationIndex);
			if( bConvert )
			{
				int iMapMode = m_objProperties.GetMapMode();
				if( iMapMode != XposConst.PTR_MM_DOTS )
				{
					int iDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);
					iResult = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(iResult, iMapMode, iDpiY);
				}
			}
			return iResult;
		}

		/// <summary>
		/// Get Nearend for each station
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <returns> The value of printing the near end or not</returns>
		protected virtual bool GetNearEnd(int iStationIndex)
		{
			return m_objProperties.GetStnNearEnd(iStationIndex);
		}

		/// <summary>
		/// Get printable columns at 90 degrees rotation
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <returns> value SidewaysMaxChars</returns>
		protected virtual int GetSidewaysMaxChars(int iStationIndex)
		{
			return m_objProperties.GetStnSidewaysMaxChars(iStationIndex);
		}

		/// <summary>
		/// Get printed lines when rotated 90 degrees
		/// </summary>
		/// <param name="iStationIndex">Index of a station</param>
		/// <returns> value SidewaysMaxLines</returns>
		protected virtual int GetSidewaysMaxLines(int iStationIndex)
		{
			// Without Left90 rotation capability the line count reports 0, whatever the stored
			// property holds.
			if( GetCapLeft90(iStationIndex) == false )
			{
				return 0;
			}
			return m_objProperties.GetStnSidewaysMaxLines(iStationIndex);
		}

		/// <summary>
		/// Generates the Rotation list.
		/// </summary>
		/// <param name="aiRotationList">Rotation List</param>
		/// <returns>RotationList new enough to convert to an array</returns>
		protected virtual Rotation[] ConvertArrayToRotationList(int[] aiRotationList)
		{
			Rotation[] objRotationList = new Rotation[aiRotationList.Length];

			for(int iLoop = 0; iLoop < aiRotationList.Length; iLoop++)
			{
				// Values that match no Rotation member leave that element at its default, Normal,
				// because enum arrays start zeroed.
				switch( aiRotationList[iLoop] )
				{
					case (int)Rotation.Normal:
						objRotationList[iLoop] = Rotation.Normal;
						break;
					case (int)Rotation.Left90:
						objRotationList[iLoop] = Rotation.Left90;
						break;
					case (int)Rotation.Right90:
						objRotationList[iLoop] = Rotation.Right90;
						break;
					case (int)Rotation.Rotate180:
						objRotationList[iLoop] = Rotation.Rotate180;
						break;
				}
			}
			return objRotationList;
		}

		/// <summary>
		/// Create an instance from the character stringClass name.
		/// </summary>
		/// <param name="strClassName">Create Class Name</param>
		/// <param name="strAssemName">Create Class Assembly</param>
		protected virtual object CreateInstance(String strClassName, String strAssemName)
		{
			object objResult = null;
			if(( strAssemName == null ) || (strAssemName.Equals("")))
			{
				// With no assembly name, the class name must resolve through Type.GetType;
				// otherwise objType is null and the next line throws.
				Type objType = Type.GetType(strClassName);
				System.Reflection.ConstructorInfo[] cons = objType.GetConstructors();
				System.Reflection.ParameterInfo[] parms = cons[0].GetParameters();
				Type[] types = new Type[parms.Length];
				for (int i = 0; i < parms.Length; i++)
				{
					types[i] = parms[i].ParameterType;
				}
				// This uses the first constructor's parameter types to look it up, but invokes it
				// with no arguments. It therefore only succeeds when that constructor takes no
				// parameters.
				objResult = objType.GetConstructor(types).Invoke(new object[0]);
			}
			else
			{
				ObjectHandle objCreator = null;
				objCreator = Activator.CreateInstance(strAssemName, strClassName);
				// Activator returns a handle, so the object is unwrapped before being returned.
				object obj = objCreator.Unwrap();
				objResult = obj;
			}
			return objResult;
		}
		/// <summary>
		/// Release the equipment( Release processing)Carry out
		/// </summary>
		protected virtual void ReleaseDevice()
		{
			ReleaseRecoverError();

			// Firmware recovery is suspended before the response and output instances it might use
			// are deleted.
			m_objServiceHelper.SuspendRecoverFromFirmwareProcess();

			DeleteStatistics();
			DeleteOutputInstance();
			DeleteInitInformation();
			DeleteResponseInstance();

			ClearBufferingData();
			// Under the "false" version the device must be re-initialized on the next claim.
			if(jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion() == "false")
			{
				m_bInitialized = false;
			}
		}

		/// <summary>
		/// Release the error in off-line error status when release the exclusive control.
		/// </summary>
		protected virtual void ReleaseRecoverError()
		{
			if( m_objConfirmState != null )
			{
				int iErrorState = m_objConfirmState.GetPrinterPropStruct().GetErrorState();
				// Only these two error states trigger recovery on release. A failed recovery is
				// ignored so that the release can continue.
				if( ( 5002 == iErrorState )
				 || ( 5003 == iErrorState )
				 )
				{
					try
					{
						RecoverError();
					}
					catch(PosControlException)
					{
						/* Do nothing */
					}
				}
			}
		}
		/// <summary>
		/// Open the printer port.
		/// </summary>
		protected virtual void OpenPort()
		{
			try
			{
				if( m_objPort is jp.co.mivolix.pos.comm.v3_0001.PortControl_USBSerialCompatible )
				{
					((jp.co.mivolix.pos.comm.v3_0001.PortControl_USBSerialCompatible)m_objPort).SetUSBSerialMode(m_bUSBSerialCompatible);
				}
				m_objPort.OpenPort();
			}
			catch( jp.co.mivolix.pos.comm.v3_0001.CommControlException e )
			{
				m_iClaimErrorCount++;
				// Each port open failure counts toward m_iClaimErrorCount before it is converted
				// into a POS exception.
				throw m_objUPOSExceptionCreator.CreatePosControlException(e);
			}
		}
		/// <summary>
		/// Close the printer port.
		/// </summary>
		protected virtual void ClosePort()
		{
			try
			{
				// Close and reservation removal are attempted independently, so a failure in one
				// does not skip the other.
				m_objPort.ClosePort();
			}catch(jp.co.mivolix.pos.comm.v3_0001.CommControlException)
			{
				/* Do nothing */
			}
			try
			{
				m_objPort.DeletePortReserveObject(this);
			}catch(jp.co.mivolix.pos.comm.v3_0001.CommControlException)
			{
				/* Do nothing */
			}
		}

		/// <summary>
		/// Perform initial processing-related device.
		/// </summary>
		protected virtual void InitializeDevice()
		{
			CreateResponseInstance();
			InitializePrinter();
			if(jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion() == "true")
			{
				// Output instances need the response analyzer and initializer created above, so
				// the order here matters.
				CreateOutputInstance();
			}
		}

		/// <summary>
		/// Create an instance of response.
		/// </summary>
		protected virtual void CreateResponseInstance()
		{
			try
			{
				m_objConfirmState = (state.BasePrinterState)state.PrinterStateFactory.CreateInstance(m_objEntry, m_strPhysicalDeviceName, m_bOfflineCommandExecute);
				if( m_objConfirmState == null )
				{
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0);
				}

				// The response analyzer is bound to the state object right after both exist. The
				// capability struct from the initializer is then handed to the state object.
				m_objConfirmState.SetUsbSerialMode(m_bUSBSerialCompatible);

				m_objResponseAnalyzer = io.ResponseAnalyzerFactory.CreateInstance(m_objPort, m_strXmlResAnalyzeClass, m_strXmlResAnalyzeClassAssem, m_bOfflineCommandExecute);
				if( m_objResponseAnalyzer == null )
				{
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0);
				}

				m_objResponseAnalyzer.SetStateAnalyze((BaseStateAnalyzer)m_objConfirmState);

				if( m_objPort is jp.co.mivolix.pos.comm.v3_0001.PortControl_USBSerialCompatible )
				{
					((jp.co.mivolix.pos.comm.v3_0001.PortControl_USBSerialCompatible)m_objPort).EndorseFontMode = m_bEndorseFont;
				}
				m_objPrinterInit = init.PrinterInitializeFactory.CreateInstance(m_objPort, m_strXmlInitClass, m_strXmlInitClassAssem, m_bOfflineCommandExecute);
				if( m_objPrinterInit == null )
				{
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0);
				}

				state.PrinterStateCapStruct objCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
				m_objConfirmState.SetPrinterCapStruct(objCapStruct);
			}
			catch( IllegalParameterException e )
			{
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
			}
		}

		/// <summary>
		/// To discard the instance of response.
		/// </summary>
		protected virtual void DeleteResponseInstance()
		{
			// Printer Initialization Class Instance Disposal
			if( m_objPrinterInit != null)
			{
				// Listeners are removed before the factories discard instances keyed by the port.
				m_objPrinterInit.RemovePrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
				init.PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}
			// Response class instance discard
			if( m_objResponseAnalyzer != null )
			{
				if(jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion() == "true")
				{
					m_objResponseAnalyzer.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
				}
				io.ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				m_objResponseAnalyzer = null;
			}

			// Printer State Processing Class Instance Disposal
			if( m_objConfirmState != null )
			{
				state.PrinterStateFactory.DeleteInstance(m_objConfirmState);
				m_objConfirmState = null;

				// The current slip index resets to 1 whenever the state object is discarded.
				m_iCurrentSlipIndex = 1;
			}
		}

		/// <summary>
		/// printer initialize.
		/// </summary>
		protected virtual void InitializePrinter()
		{
			string strUposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
			try
			{
				SetInitInformation();
				if(strUposVersion == "true")
				{
					m_objPrinterInit.InitializeDevice();
				}
				// The response listener is registered before the init-complete listener.
				m_objResponseAnalyzer.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), true);
				
				//The printer initialization will be stop and the state gets control from this to continue improvement
				m_objPrinterInit.AddPrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
			}
			catch( PosControlException e )
			{
				m_iClaimErrorCount++;
				//When receiving an error, perform status acquisition.
				try
				{
					// After an initialization error, status is queried once. Error codes -2 and
					// 2004 are tolerated here and the code falls through to the ASB check. Any
					// other code is converted and thrown, except code 201 in offline-command mode,
					// which rethrows the original error.
					m_objConfirmState.ConfirmCondition(-1);
				}
				catch(IllegalParameterException ile)
				{
					throw new PosControlException(ile.GetMessage(), (ErrorCode)(-1), ile);
				}
				catch(state.PrinterStateException pse)
				{
					if( (pse.GetErrorCode() != -2) && (pse.GetErrorCode() != 2004) )
					{
						if( m_bOfflineCommandExecute && (pse.GetErrorCode() == 201) )
						{
							throw e;
						}
						throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
					}
				}

				//If you get the ASB, ASB details should be confirmed.
				int iLastASB = m_objPrinterInit.GetLastASB();
				int iLastInkASB = m_objPrinterInit.GetLastInkASB();
				// int.MinValue marks that no ASB was received, so the details check is skipped.
				if( iLastASB != int.MinValue )
				{
					try
					{
						m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
					}
					catch(state.PrinterStateException pse)
					{
						if( m_bOfflineCommandExecute && (pse.GetErrorCode() == 201) )
						{
							throw e;
						}
						throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
					}
				}
				// If status checks raise nothing more specific, the original initialization error
				// propagates.
				throw e;
			}

			try
			{
				if(strUposVersion == "true")
				{
					state.PrinterStateCapStruct objCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
					m_objConfirmState.SetPrinterCapStruct(objCapStruct);
				}
			}
			catch( IllegalParameterException e )
			{
				throw new PosControlException( e.GetMessage(), (ErrorCode)(-1), e );
			}

		}

		/// <summary>
		/// Initial information acquisition process
		/// </summary>
		protected virtual void SetInitInformation()
		{
			// The response waiting time of firmware
			m_objPrinterInit.SetInitializeTimeout(m_iXmlInitializeResponseTimeout);

			// Recovery time of printer
			m_objPrinterInit.SetInitializeThreadTime(m_iXmlInitThreadTime);

			// Presence or absence of statistics information to acquire
			m_objPrinterInit.CheckDetailInformation(m_bXmlSupportStats);
			
			if( m_bXmlUsedNVRAM )
			{
				m_objPrinterInit.SetNVImageSetting(m_strLogicalName, m_iXmlNVRAMLevel);
			}
			// Switch information class sets the print format content
			m_objPrinterInit.SetDeviceSetting(7, m_iXmlMemorySwitch);
			// Set the value of the printing buffer
			m_objPrinterInit.SetDeviceSetting(13, m_iXmlOutputBufferSize);

			// Make a command setting the initial 
			System.IO.MemoryStream stmInitCommand = new System.IO.MemoryStream();
			try
			{
				if( m_abyInitializeCommand != null )
				{
					byte[] abyCommands = m_abyInitializeCommand;
					// The init command is assembled in this order: configured initialize bytes,
					// then downloaded-image data, then slip reverse-eject if a slip station is
					// present.
					stmInitCommand.Write(abyCommands, 0, abyCommands.Length);
				}

				// Make a command saves the downloaded image information
				byte[] abyDowImageManageData = GetDownloadImageData();
			
				stmInitCommand.Write(abyDowImageManageData, 0, abyDowImageManageData.Length);

				// Once again transfer the slip direction
				if( GetCapPresent(1) != false)
				{
					byte[] abyCommands = m_aobjCommandSetter[1].GetCommandSlipReverseEject(m_bXmlSlpReverseEject);
					stmInitCommand.Write(abyCommands, 0, abyCommands.Length);
				}
			}
			catch(System.IO.IOException)
			{ // Ignore the error of stream.
			}
			// Make the settings set
			m_objPrinterInit.SetPrinterSetting(stmInitCommand.ToArray());

			// Set to be transferred a portion of the image is not recorded by the print command
			if( m_objDeviceSetting != null )
			{
				// The pending transmit image size is handed over once and then cleared. Without a
				// device setting, 128 is used with the flag set to true.
				m_objPrinterInit.SetNullDataSize(m_objDeviceSetting.GetTransmitImageSize(), false);
				m_objDeviceSetting.ClearTransmitImageSize();
			}
			else
			{
				m_objPrinterInit.SetNullDataSize(128, true);
			}
		}

		/// <summary>
		/// To discard the initial information acquisition
		/// </summary>
		protected virtual void DeleteInitInformation()
		{
			if( m_objPrinterInit != null )
			{
				// Invalidate the setting of NV image
				m_objPrinterInit.SetNVImageSetting("",0);
				// Disabled printer initial setting of printers
				m_objPrinterInit.SetPrinterSetting(new byte[0]);
				// ONLINE, the core printer and power state,
				// to invalidate the settings of the print paper sensor.
				int iOnline = -1;
				// -1 disables these device settings on release.
				m_objPrinterInit.SetDeviceSetting( 6, iOnline );
				m_objPrinterInit.SetDeviceSetting( 1, iOnline );
				m_objPrinterInit.SetDeviceSetting( 2, iOnline );
				m_objPrinterInit.SetDeviceSetting( 3, iOnline );
			}
		}

		/// <summary>
		/// Create an output instance.
		/// </summary>
		protected virtual void CreateOutputInstance()
		{
			try
			{
				StringBuilder strbClassName = new StringBuilder(m_strXmlOutputClass);
				if(m_bOfflineCommandExecute)
				{
					// In offline-command mode, the output class name gains the suffix
					// "ForOfflineCommand", so that class must exist alongside the base one.
					strbClassName.Append("ForOfflineCommand");
				}
				m_objOutputToPrinter = (io.BaseOutputToPrinter)this.CreateInstance(strbClassName.ToString(), m_strXmlOutputClassAssem);
				strbClassName = null;

				if( m_objOutputToPrinter == null )
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}

				// Bit value 16384 of the other-function flags enables buffer clearing.
				m_objOutputToPrinter.SetSupportedBufferClear((m_objPrinterInit.GetOtherFunction() & 16384) == 16384);
				m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);

				m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);

				m_objDataQueue = new io.AsyncDataQueue();
				if( m_objDataQueue == null )
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}
				m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);

				m_objAsyncThread = (io.AsyncThread)CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);
				
				if( m_objAsyncThread == null )
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}

				m_objAsyncThread.SetInstance(m_objOutputToPrinter, this, null, m_objDataQueue);
				m_objAsyncThread.Start();
				// The thread is started and immediately suspended, so no output is sent until
				// something resumes it.
				m_objAsyncThread.SuspendThread();
			}
			catch(System.Exception e)
			{
				// Every failure in this method, including the PosControlExceptions thrown above,
				// is rewrapped with error code -1.
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
		}

		/// <summary>
		/// To discard an output instance.
		/// </summary>
		protected virtual void DeleteOutputInstance()
		{
			if(m_objDataQueue != null)
			{
				// The queue is emptied before the thread is stopped, so the thread has no queued
				// data left to send after this point.
				m_objDataQueue.RemoveAll(true);
				m_objDataQueue = null;
			}

			// Wait for twice the response waiting time of data sent
			if(m_objAsyncThread != null)
			{
				long lStartTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				// The lock object is local, so it only serves to let Monitor.Wait act as an
				// interruptible 25 ms sleep. No other thread can pulse it.
				Object objLock = new Object();
				lock(objLock)
				{
					// The wait is bounded by twice m_lXmlTransmitTimeout in milliseconds, and it
					// ends early once the control state returns to Idle. For example, a 3000 ms
					// timeout allows up to 6000 ms of polling before the thread is stopped anyway.
					while( lStartTime + (m_lXmlTransmitTimeout*2) >= (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) )
					{
						if( CommonProperties.State == ControlState.Idle)
						{
							// Wateing ends status if the idle state
							break;
						}
						try
						{
							// Period of the 0.025 second
							System.Threading.Monitor.Wait(objLock, new TimeSpan(25 * TimeSpan.TicksPerMillisecond));
						}
						catch(System.Threading.ThreadInterruptedException)
						{
						}
					}
				}
				// The thread is stopped only after the wait, whether the state reached Idle or the
				// timeout ran out.
				m_objAsyncThread.StopThread();
				m_objAsyncThread = null;
			}
			if( m_objOutputToPrinter != null )
			{
				m_objOutputToPrinter.Close();
				m_objOutputToPrinter = null;
			}

			ClearWritingData(true);
		}

		/// <summary>
		/// Initialize the image control
		/// </summary>
		protected virtual void InitializeImageSetting()
		{
			// Image Control class Factory creates an instance
			m_objImageControlFactory = new image.ImageControlFactory();

			//-- Create the Set Bitmap  instance
			CreateSetBitmapInstance();

			//-- Create the Image Data Struct instance
			CreateImageDataStruct();

			// The image control class instance to create
			if( m_bXmlUsedNVRAM )
			{
				m_objNVControl = nv.NVImage.GetInstance(m_strLogicalName, m_iXmlNVRAMLevel);
			}

			CreateImageCommandStruct();
		}
		/// <summary>
		/// Create an instance of a self-Sensitive instance.
		/// </summary>
		protected virtual void CreateSetBitmapInstance()
		{
			//-- Self-Sensitive instance creation related to the receipt is exist
			if( GetCapBitmap(0) != false)
			{
				if( m_aobjSetBitmap[0] == null )
				{
					m_aobjSetBitmap[0] 
						= this.m_objImageControlFactory.CreateSetBitmap(this.m_objXMLDeviceInfo);
				}
			}

			//-- Self-Sensitive instance creation related to the slip is exist
			if( GetCapBitmap(1) != false)
			{
				if( m_aobjSetBitmap[1] == null )
				{
					m_aobjSetBitmap[1] 
						= this.m_objImageControlFactory.CreateSetBitmap(this.m_objXMLDeviceInfo);
				}
			}
		}

		/// <summary>
		/// Discard instance of a self-Sensitive instance.
		/// </summary>
		protected virtual void DeleteSetBitmapInstance()
		{
			// Set Bitmap class discard
			int iLength = m_aobjSetBitmap.Length;
			for( int iLoop = 0; iLoop < iLength; iLoop++ )
			{
				m_aobjSetBitmap[iLoop] = null;
			}
			if( m_objNVControl != null )
			{
				m_objNVControl = null;
			}
		}

		/// <summary>
		/// Create an instance of image information struct.
		/// </summary>
		protected virtual void CreateImageDataStruct()
		{
			int iStationIndex = 0;
			// Both DPI values start equal at 1, so no ratio is applied unless a station supplies
			// its own values.
			int iDpiX   = 1;
			int iDpiY   = 1;

			if( GetCapBitmap(0) != false)
			{
				//-- Create a image information struct related to receipt

				//	Receipts are printed on the print-width specified standards.
				iStationIndex = 0;
				if( m_aobjImageDataStruct[iStationIndex] == null )
				{
					m_aobjImageDataStruct[iStationIndex]
						 = new image.ImageDataStruct(GetLineWidth(iStationIndex, false));
				}

				//	Reduced image information of Set Bitmap
				m_aobjImageDataStruct[iStationIndex].SetReduceMode(m_iXmlHalftone);
				//	Finely honed to match the DMA be performed not
				m_aobjImageDataStruct[iStationIndex].SetAdjustingWithDMA(false);
				//	In case of expansion l information of Set Bitmap,
				// is fixed at the receipt can not be saved. Transfer the maximum printable width of devices
				m_aobjImageDataStruct[iStationIndex].SetMaxPaperWidth(GetLineWidth(iStationIndex, false));

				//	Set the color information
				if( m_bXmlTwoColor == false )
				{
					// When printing monochrome
					m_aobjImageDataStruct[iStationIndex].SetColor(new int[1]);
				}
				else
				{
					// When printing from two colors
					m_aobjImageDataStruct[iStationIndex].SetColor(new int[2] {0,m_rgbXmlCustom1Color});
				}

				//	DPI acquisition
				iDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
				iDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);

				//	Adapt to the difference in the scaling DPI
				if( iDpiX != iDpiY )
				{
					// When horizontal and vertical DPI differ, images are scaled by their ratio.
					// For example, 180 by 360 DPI gives a ratio of 2.0.
					m_aobjImageDataStruct[iStationIndex].SetDPIRatio(iDpiY / (float)iDpiX);
				}
			}

			if( GetCapBitmap(1) != false)
			{
				//-- Create an instance of gem information related to slip
				iStationIndex = 1;
				if( m_aobjImageDataStruct[iStationIndex] == null )
				{
					m_aobjImageDataStruct[iStationIndex]
						= new image.ImageDataStruct(GetLineWidth(iStationIndex, false));
				}
			
				//-- Setting the image information related to slip
				//	Reduced image information of 
				m_aobjImageDataStruct[iStationIndex].SetReduceMode(m_iXmlHalftone);
				//	Finely honed to match the DMA be performed not.
				m_aobjImageDataStruct[iStationIndex].SetAdjustingWithDMA(false);
				//	Transfer the maximum printable width of the instrument,
				// Specification is fixed as the valid print width of printing to receive the dropped below information will not be saved in the slip.
				m_aobjImageDataStruct[iStationIndex].SetMaxPaperWidth(GetLineWidth(iStationIndex, false));
				//	Set the color information
				m_aobjImageDataStruct[iStationIndex].SetColor(new int[1]);
				//	DPI acquisition
				iDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
				iDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);
				//	Adapt to the difference in the scaling DPI
				if( iDpiX != iDpiY )
				{
					m_aobjImageDataStruct[iStationIndex].SetDPIRatio(iDpiY / (float)iDpiX);
				}
			}
		}

		/// <summary>
		/// Discard instance of image information struct.
		/// </summary>
		protected virtual void DeleteImageDataStruct()
		{
			int iLength = m_aobjImageDataStruct.Length;
			for( int iLoop = 0; iLoop < iLength; iLoop++ )
			{
				m_aobjImageDataStruct[iLoop] = null;
			}
		}

		/// <summary>
		/// Claim the equipment( Initialization）Carry out
		/// </summary>
		protected virtual void ClaimDevice()
		{
			init.BasePrinterInitialization objStockPrinterInit = null;
			try
			{
				string strUposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
				if(strUposVersion == "false")
				{
					InitializeDevice();
					objStockPrinterInit = m_objPrinterInit;
					m_objPrinterPreInit = new init.preInit.PrinterPreInitialization(this);
					// While UpdateProperties and UpdateUsingCommand run, m_objPrinterInit
					// temporarily points to the pre-initialization object, and the real instance
					// is kept in objStockPrinterInit. The swap must be undone before leaving, and
					// the catch block restores it as well.
					m_objPrinterInit = m_objPrinterPreInit;
					UpdateProperties();
					UpdateUsingCommand();
					m_objPrinterInit = objStockPrinterInit;
				}
				else if(strUposVersion == "true")
				{
					// The "true" path builds image, barcode and statistics state as well. The
					// "false" path builds none of these. Any other version string does nothing.
					InitializeDevice();
					UpdateProperties();
					UpdateUsingCommand();
					InitializeImageSetting();
					InitializeBarCodeSetting();
					InitializeStatistics();
				}
			}
			catch( Exception e )
			{
				string strUposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
				if(strUposVersion == "false")
				{
					// This restores the real initializer before ReleaseDevice runs, so teardown
					// acts on the stored instance and not on the pre-initialization object.
					m_objPrinterInit = objStockPrinterInit;
				}
				// On any failure the partial claim is undone: instances are released and the port
				// is closed before the original exception is rethrown.
				ReleaseDevice();
				ClosePort();
				throw e;
			}
		}

		/// <summary>
		/// To discard command-related instances.
		/// </summary>
		protected virtual void DeleteCommandInstance()
		{
			m_objCapStruct = null;
			int iLength = m_aobjCommandSetter.Length;
			for( int iLoop = 0; iLoop < iLength; iLoop++ )
			{
				m_aobjCommandSetter[iLoop] = null;
			}
		}

		/// <summary>
		/// To discard properties related instance.
		/// </summary>
		protected virtual void DeletePropInstance()
		{
			m_objPrinterSetting = null;
			m_objDeviceSetting  = null;

			int iLength = m_aobjStationSetting.Length;
			for( int iLoop = 0; iLoop < iLength; iLoop++ )
			{
				m_aobjStationSetting[iLoop] = null;
			}
			if( m_objProperties != null )
			{
				m_objProperties.Reset();
			}
		}

		/// <summary>
		/// To discard an instance of other.
		/// </summary>
		protected virtual void DeleteOtherInstance()
		{
			m_objXMLParser         = null;
			m_objXMLDeviceInfo     = null;
			m_objUPOSExceptionCreator = null;
			m_objServiceHelper        = null;
		}

		/// <summary>
		/// the Initialize all  Properties.
		/// </summary>
		protected virtual void InitializeProperties()
		{
			SetInternalCharList();

			InitializeCommonProperties();
			InitializeJournalProperties();

			InitializeReceiptProperties();
			InitializeSlipProperties();

			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);

			m_objProperties.SetCapCompareFirmwareVersion(m_bCapFirmwareSupport);
			m_objProperties.SetCapUpdateFirmware(m_bCapFirmwareSupport);

			// Not to be called is because the specification of UPOS Common CS,
			// consider that there was an implementation error CapStatisticsReporting/CapUpdateStatistics,
			// to maintain the compatibility with the previous version of CCobject
			CommonProperties.CapCompareFirmwareVersion = m_bCapFirmwareSupport;
			// These are set on the common properties as well as the service properties, to keep
			// the older behaviour of both reporting the same value.
			CommonProperties.CapUpdateFirmware = m_bCapFirmwareSupport;
		}

		/// <summary>
		/// Initialize the page mode(printing station)
		/// </summary>
		/// <param name="iStationIndex">List index of a printing station</param>
		protected virtual void InitializePageModeStation( int iStationIndex)
		{
			// Make only when the page mode supported
			if( m_objProperties.GetCapStnPageMode( iStationIndex ) )
			{
				cmd.BasePageMode objInstance = null;

				//	Create an instance
				objInstance = CreatePageModeInstance(
											m_astrXmlPageModeClass[iStationIndex],
											m_astrXmlPageModeClassAssem[iStationIndex]
										);
				try
				{
					// To initialize the page mode instance
					objInstance.InitializePageModeInstance(iStationIndex, this.m_objProperties);
					// Command Create Instance
					objInstance.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					// Printing function holds the structural material
					objInstance.SetDeviceCapability(m_objCapStruct);
					// Image Control Class Instance
					objInstance.SetImageInstance(m_aobjSetBitmap[iStationIndex]);

					// Printer Service to OPOS is added to the Class
					try
					{
						objInstance.SetPrinterService(this);
					}
					catch(IllegalParameterException e)
					{
						throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
					}
					// Emphasis is applied only to the slip station, index 1.
					if( iStationIndex == 1 )
					{
						// Concentration of slip
						objInstance.SetEmphasis(m_iSlipEmphasis);
					}
				}
				catch(IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}
				// The instance is stored only after every setter has succeeded, so a failure
				// leaves the slot unchanged.
				m_aobjPageMode[iStationIndex] = objInstance;
			}
		}

		/// <summary>
		/// Create an instance of page mode
		/// </summary>
		/// <param name="strClassName">Class Name Create</param>
		/// <param name="strAssemblyName">Create Class Assembly</param>
		/// <returns>The created page mode</returns>
		protected virtual cmd.BasePageMode CreatePageModeInstance(
							String strClassName,
							String strAssemblyName
						)
		{
			cmd.BasePageMode objInstance = null;
			try
			{
				// Create Page class instance
				objInstance = (cmd.BasePageMode)this.CreateInstance(strClassName, strAssemblyName);
			}
			catch(System.Exception e)
			{
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
			return objInstance;
		}
		/// <summary>
		/// Discards the instance of page mode
		/// </summary>
		protected virtual void DeletePageModeInstance()
		{
			// Stations are released in the order 2, 0, then 1.
			DeletePageModeInstance( 2 );
			DeletePageModeInstance( 0 );
			DeletePageModeInstance( 1 );
		}

		/// <summary>
		/// Discard the instance of page mode
		/// </summary>
		/// <param name="iStationIndex">List index of a printing station</param>
		protected virtual void DeletePageModeInstance( int iStationIndex )
		{
			if( m_aobjPageMode[iStationIndex] != null )
			{
				// Discard the instance
				m_aobjPageMode[iStationIndex].DeleteInstance();

				// Figure the page mode instance delete
				m_aobjPageMode[iStationIndex] = null;
			}
		}
	}
}
