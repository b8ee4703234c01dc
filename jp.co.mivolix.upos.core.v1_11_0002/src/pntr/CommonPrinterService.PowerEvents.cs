// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonPrinterService.Output.cs: core v1_11_0002's pieces of the printer service lack these members; the other methods of that piece stand in its .Output, .PrintOverrides and .CutAndInsertion pieces.
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using StatisticsPrintStruct = jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct;
using PrinterCommonProperties = jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using Opos.PointOfService;

#region UnifiedPOS
using Microsoft.PointOfService;
#endregion

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// Pos Printer Device Common Service Class
	/// </summary>
	public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic, BaseAccessToService,
		CheckHealthCallback, CheckHealthCallbackInteractive,
		jp.co.mivolix.uposcommon.util.BaseConfigProperties,
		jp.co.mivolix.upos.core.v1_11_0002.firm.BaseNotifyFirmProcess,
		jp.co.mivolix.upos.core.v1_11_0002.firm.BaseFirmEventListener,
		global::Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		/// <summary>
		/// power off information is reported
		/// </summary>
		/// <param name="objEvent">Event data</param>
		protected virtual void NotifyPowerEvent(PrinterResponseEvent objEvent)
		{
			string strUposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
			int iPowerStatus = objEvent.GetResponseInt();
			switch (iPowerStatus)
			{
				// 2002 Power off
				case 2002:

					// Delete the buffer of the output stream
					ClearWritingData(true);

					try
					{
						m_objConfirmState.SetSlipSelect(-1);
					}
					catch (System.Exception)
					{
						// Continue processing
					}

					// Execute the process of updating the DevicePropertyStruct internal status
					m_objDeviceSetting.UpdateProperties(null);

					// Set printer setting
					// Set the Unicode character set depending on the Kanji mode setting
					if(m_objPrinterSetting != null)
					{
						m_objPrinterSetting.ResetCharacterSettingForUnicode();
						int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(2);
						switch (iDeviceSetting)
						{
							case 2:
								m_objPrinterSetting.SetInternationalCharForUnicode(8);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							case 4:
							case 16:			// Power On Auto Matching
								if(m_bXMLDefalutICSMatchingUnicodeModule)
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
								}
								else
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(15);
								}
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							default:
								m_objPrinterSetting.SetInternationalCharForUnicode(0);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
						}
					}

					m_objServiceHelper.SaveStatisticsData(true);
					break;

				// Power on
				case 1:
					// Delete the buffer of the output stream
					ClearWritingData(true);

					// In case of power on the automatic melody response completion status absconded
					m_bMelodyStop = true;

					// Reset initial information when power on
					if(m_objPrinterInit != null)
					{
						try
						{
							m_objConfirmState.SetSlipSelect(-1);
						}
						catch (System.Exception)
						{
							// Continue processing
						}

						// The reset counter from this event becomes the baseline that
						// NotifyInitComplete compares against.
						m_iResetCounter = objEvent.GetResetCounter();
						SetInitInformation();

						// Execute the process of updating the DevicePropertyStruct internal status
						if(m_objDeviceSetting != null)
						{
							m_objDeviceSetting.UpdateProperties(null);
						}

						// Set printer setting
						// Set the Unicode character set depending on the Kanji mode setting
						if(m_objPrinterSetting != null)
						{
							m_objPrinterSetting.ResetCharacterSettingForUnicode();
							int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(2);
							switch (iDeviceSetting)
							{
								case 2:
									m_objPrinterSetting.SetInternationalCharForUnicode(8);
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
								case 4:
								case 16:			// Power On Auto Matching
									if(m_bXMLDefalutICSMatchingUnicodeModule)
									{
										m_objPrinterSetting.SetInternationalCharForUnicode(0);
									}
									else
									{
										m_objPrinterSetting.SetInternationalCharForUnicode(15);
									}
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
								default:
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
							}
						}

						m_objPrinterInit.InitializeDevice(m_iResetCounter);

						if(m_objPrinterInit != null)
						{
							// If initialization has not reached state 2, it is still in progress.
							// The service is marked uninitialized (in the "false" version mode)
							// and initialization start is recorded until NotifyInitComplete runs.
							if(m_objPrinterInit.CheckInitializeProgress(m_iResetCounter) != 2)
							{
								if(strUposVersion == "false")
								{
									this.m_bInitialized = false;
								}
								// Set the start information of initialization processing in the statistics information
								m_objServiceHelper.NotifyInitialization(true, m_iResetCounter);

								m_objConfirmState.StartInitialize(m_iResetCounter);
							}
						}
					}
					break;

				// 2001 Online
				case 2001:
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Response status GS r * response processing
		/// </summary>
		/// <param name="iState">Response Status</param>
		/// <param name="abyResponse">Response data</param>
		protected virtual void ConvertGSResponse(
			int		iState			/* response status */,
			byte[]	abyResponse		/* response data */
			)
		{
			switch(iState)
			{
				case 35:

					// Clear write spool
					ClearWritingData(true);

					int iOtherFunction = m_objPrinterInit.GetOtherFunction();
					// After a type-35 response the error is cleared automatically only when bit
					// 0x2000 is set and bit 0x4000 is not.
					if((iOtherFunction & 0x4000) == 0 && (iOtherFunction & 0x2000) != 0)
					{
						this.CancelErrorCondition();
					}
					break;

				// Command error notification
				case 36:
					this.CancelErrorCondition();
					m_bCancelSlip = false;
					m_bClearError = false;
					break;

				// Offline command response
				case 37:

					if(m_bOfflineCommandExecute)
					{
						m_bCancelSlip = false;
						m_bClearError = false;
					}

					if(m_objConfirmState == null)
					{
						break;
					}

					m_objConfirmState.SetClear(false);
					break;

				// Text string response
				case 114:
					m_abyResponseData = abyResponse;
					break;
				// Download free size response
				case 49:
				case 50:
					int iCounter = 0;
					int iCounter10Y = 0;

					// The digits are read from the second-to-last byte back to index 2, as decimal
					// ASCII. For example, the bytes 0x37 0x31 0x31 0x32 0x35 0x00 give the digits
					// "125", so the free size is 125. The first two bytes and the last byte are
					// not part of the number.
					for(int i = abyResponse.Length - 2; i > 1; i--)
					{
						iCounter = (int)(iCounter + (abyResponse[i] - 0x30) * Math.Pow(10, iCounter10Y));

						iCounter10Y++;
					}
					m_iDownloadFreeSize = iCounter;
					break;

				default:
					break;
			}
		}

		// ****************************************************************
		// Private method
		// ****************************************************************

		/// <summary>
		/// Remove data from the output buffer
		/// </summary>
		/// <param name="bFlag">true:Also remove data that is blocked by OS</param>
		protected virtual void ClearWritingData(
			bool	bFlag
			)
		{
			int iMode = 1;

			if( bFlag == true )
			{
				iMode |= 2;
			}

			try
			{
				// Mode 1 removes buffered output, and adding 2 also removes data held by the OS. A
				// station of -1 applies the removal to all stations.
				m_objPort.RemoveData(iMode, -1, m_objOutputToPrinter);
			}
			catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException)
			{
				// No exception occurs with current logic
				// If an exception occurs "RemoveData" has been called again before returning "PORT_DONE"
			}
		}

		/// <summary>
		/// Get the command creator on the specified station
		/// </summary>
		/// <param name="iStationIndex">Station to be controlled on service</param>
		/// <returns>Command creator</returns>
		public virtual BaseCommandCreator GetCommandCreator(
			int		iStationIndex				//[in] Station to be controlled on service
			)
		{
			// -1 means no station is set, and it maps to station 0's creator. Any other index must
			// be within the creator array.
			if(iStationIndex != -1)
			{
				return m_aobjCommandSetter[iStationIndex];
			}
			else
			{
				// Return the first station's creator if the station is not set
				return m_aobjCommandSetter[0];
			}
		}

		/// <summary>
		/// Set in error event information (error level/error code)
		/// </summary>
		/// <param name="iStation">Place where an error occurred</param>
		/// <param name="iError">Error type</param>
		/// <param name="strErrorString">Supplementary information of error</param>
		public virtual void SetErrorEventInformation(int iStation, int iError, string strErrorString)
		{
			PrinterCommonProperties objProperties = m_objProperties;
			// The error station, level and string are set under the properties lock, so a reader
			// never sees a partly updated error.
			lock(objProperties)
			{
				this.CommonProperties.State = ControlState.Error;
				m_objProperties.SetErrorStation(iStation);
				m_objProperties.SetErrorLevel(iError);
				m_objProperties.SetErrorString(strErrorString);
			}
		}
	}
}
