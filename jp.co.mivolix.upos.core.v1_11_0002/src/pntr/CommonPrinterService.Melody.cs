using System;
using System.Drawing;
using System.Threading;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr {
	///* **************************************************************************** */
	///**
	// *  This class is a common class of the POS printers.
	// */
	///* **************************************************************************** */
	public abstract partial class CommonPrinterService : 
		Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic, 
		jp.co.mivolix.upos.core.v1_11_0002.pntr.io.BaseAccessToServiceForOfflineCommand,
		jp.co.mivolix.upos.core.v1_11_0002.pntr.io.BaseAccessToService,
		CheckHealthCallback,
		jp.co.mivolix.uposcommon.util.BaseConfigProperties,
		jp.co.mivolix.upos.core.v1_11_0002.firm.BaseNotifyFirmProcess,
		jp.co.mivolix.upos.core.v1_11_0002.firm.BaseFirmEventListener, 
		Service.jp.co.mivolix.upos.BaseGetConfirmState {

		///* **************************************************************************** */
		///* Constant definition area                                                     */
		///* **************************************************************************** */
		///**
		//*   Value that is related to the type of image data
		//*/
		public enum ImageDataType
		{
			///<param name="">Image file</param>
			FileName,

			///<param name="">Image object</param>
			BitmapObject
		}


		///* **************************************************************************** */
		///* Process area                                                                 */
		///* **************************************************************************** */
		/// <summary>A method that sounds a simple melody</summary>
		/// <param name="iData">Value corresponding to the melody</param>
		/// <param name="obj">"Number of times,Interval(ms)" string</param>
		protected void SoundMeldy(int iData, Object obj)
		{
			int                                 iDevice = 0; //(int) station unit factor
			jp.co.mivolix.upos.core.v1_11_0002.pntr.io.OutputDataStruct
				objOutputDataStruct1 = null; //(OutputDataStruct) Hold the output data and the identification information.
			byte[]                              abyData = new byte[0];

			//"XML Reading result check of the simple tune sounding type"When unsupported
			if (m_iMelodyParameter == null)
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}

			// Check the parameter(iData)
			int pos;
			for (pos = 0; pos < m_iMelodyParameter.Length; pos++)
			{
				//The 1st element is the melody code
				if (m_iMelodyParameter[pos][0] == iData)
				{
					break;
				}
				if(pos == m_iMelodyParameter.Length - 1)
				{
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
			}

			// Checking the parameter(aDate)
			if (!(obj is System.String))
			{
				throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			string          strDrive = (string)obj;                                                                                           // Drive
			int[]           aiOutData = new int[2];                                                                                                 // Play parameter
			long            lTimeout = 0;                                                                                                           // Timeout
			int             iConstant = 0;                                                                                                          // Sound melody constant

			// Parsing melody parameters
			aiOutData = MelodyParameterAnalyze(strDrive);

			// Play timeout response waiting time calculation
			for (pos = 0; pos < m_iMelodyParameter.Length; pos++)
			{
				if (m_iMelodyParameter[pos][0] == iData)
				{
					iConstant = m_iMelodyParameter[pos][1];                     // Acquisition sound melody constant
					lTimeout = m_iMelodyParameter[pos][2] * aiOutData[0];
					long lwork = lTimeout / 10;
					if (lwork < 1000)
					{
						lwork = 1000;
					}
					lTimeout += lwork;
					break;
				}
			}

			// Simple melody sounding command creation
			abyData = m_aobjCommandSetter[iDevice].GetSoundMelodyCommand(iConstant, aiOutData[0], aiOutData[1]);

			bool bt = this.m_objProperties.GetAsyncMode();
			if (bt)
			{
				throw new PosControlException("Under asynchronous output.", ErrorCode.Illegal, 1005);
			}

			// Data setting of the structure of output transmission of the data
			objOutputDataStruct1 = new jp.co.mivolix.upos.core.v1_11_0002.pntr.io.OutputDataStruct();
			jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting ps = this.m_objPrinterSetting.GetPrinterSetting(iDevice);		// Current printer setting
			jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting ps2
				= (jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting)ps.Clone();										// Clone

			objOutputDataStruct1.SetDataInformation(
				abyData,                     // Data, etc to use
				ps,       // Printer setting
				ps2,      // Cloned printer setting
				true);

			// Melody stop flag reset
			m_bMelodyStop = false;

			// Send data
			SendOutputData(
				objOutputDataStruct1,       // Data, etc to use 
				1,                          // A print buffer ?
				false,                      // For double-sided Receipt
				true,                       // For single printing ?
				false);                     // Clear error

			// Play stop event waiting.
			WaitMelodyStopEvent(lTimeout);


			// State confirmation
			try
			{
				m_objConfirmState.ConfirmCondition(-1);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException cie)
			{
				throw new PosControlException("checkDeviceCondition", (ErrorCode)(-1), cie);
			}
			catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException pse)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
			}
		}

		/// <summary>A method to parse the melody parameters</summary>
		/// <param name="strParam">"Parameter"</param>
		/// <returns>Array of decimal conversion results</returns>
		protected int[] MelodyParameterAnalyze(string strParam)
		{
			//Analysis of the parameters
			string[] astrParam;
			int[] aiOutData;
			astrParam = strParam.Split(',');
			if (astrParam.Length != 2)
			{
				//When the analysis results are dissenting parameter with the number of 2
				throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// Decimal conversion
			astrParam = strParam.Split(new char[] { ',' }, 2);
			aiOutData = new int [astrParam.Length];
			for (int i = 0; i < aiOutData.Length; i++)
			{
				try
				{
					aiOutData[i] = System.Int32.Parse(astrParam[i]);
				}
				catch (System.Exception sve)
				{
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004, sve);
				}
			}

			// Rang check (number of times)
			if (aiOutData[0] < 1 || aiOutData[0] > 255)
			{
				//If it is outside the range of 1 to 255, Rang deviation
				throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// Range check (ms)
			if (aiOutData[1] < 100 || aiOutData[1] > 60000)
			{
				//If it is outside the range of 100 to 60,000, Rang deviation
				throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// Check the time unit (ms)
			if (aiOutData[1] % 100 != 0)
			{
				//If it is outside the time units(ms),  sort truncation
				aiOutData[1] = aiOutData[1] - (aiOutData[1] % 100);
			}

			return aiOutData;
		}

		/// <summary>A method that waits for a melody stop event (MelodyStopFirmEvent)</summary>
		/// <param name="lTimeout">The timeout (TimeOut)</param>
		protected void WaitMelodyStopEvent(long lTimeout)
		{
			long wait_time;
			object syncObject = new object();                                       // Synchronization lock object

			lock (syncObject)
			{
				wait_time = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;      // Check start time acquisition (millisecond)
				while (true)
				{
					if (m_bMelodyStop == true)
					{
						break;  // End the loop if the normal response
					}

					// Confirm not receive the event status within the specified time
					if ((wait_time + lTimeout) <= (System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond))
					{
						//The time to complete the process were not within the given period of time out error
						throw new PosControlException(
							"Could not complete processing within the specified period.", ErrorCode.Failure, 1007);
					}
					try
					{
						m_objConfirmState.ConfirmOffline();
					}
					catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException pse)
					{
						// Release the occurrence of offline
						if (pse.GetErrorCode() == 2002)
						{
							//Offline error
							PosControlException pce = m_objUPOSExceptionCreator.CreatePosControlException(pse,
								true);
							throw pce;
						}
							// Recovery after power outage, if there is a need to retry sound of the simple melody re-
						else if (pse.GetErrorCode() == 5010)
						{
							//After power outage recovery
							PosControlException pce = m_objUPOSExceptionCreator.CreatePosControlException(
								111,
								5009,
								"The printer power was restored.", null);
							throw pce;
						}
					}

					// Wait of 50ms
					try
					{
						System.Threading.Monitor.Wait(syncObject, 50);
					}
					catch (System.Exception) { }
				}
			}
		}

		/// <summary>A function that returns the file name of the device configuration that corresponds to each printer classes
		/// </summary>
		/// <returns>The file name of the device configuration information</returns>
		protected string GetDeviceInfoFileName()
		{
			int iPrinterType = 1;

			//The code table setting confirmation.
			if (m_objPrinterInit != null)
			{
				//If the printer class corresponds
				iPrinterType = (int)m_objPrinterInit.GetDeviceSetting(2);
			}
			else
			{
				switch (m_iXmlTwoByteCharacter)
				{
					case 1:
						iPrinterType = 2;
						break;
					case 2:
						iPrinterType = 8;
						break;
					case 3:
						iPrinterType = 4;
						break;
					case 4:
						iPrinterType = 16;
						break;
					default:
						iPrinterType = 1;
						break;
				}
			}

			//File name is set in the device property Division  
			//Physical device name  + Type of code table + Variable
			string strFileName = m_strPhysicalDeviceName;

			switch (iPrinterType)
			{
				case 1:
					strFileName += "_ank";
					break;
				case 2:
					strFileName += "_jpn";
					break;
				case 4:
					strFileName += "_tc";
					break;
				case 8:
				case 16:
					strFileName += "_sc";
					break;
				default:
					strFileName += "_ank";
					break;
			}

			strFileName += ".txt";

			return strFileName;
		}

		/// <summary>A method that sets the printing font of the Receipt rotatable slip</summary>
		/// <param name="iFontType">Font type</param>
		protected void SetSlipRotateFontType(int iFontType)
		{
			// Confirm support
			if (m_bIsSlipRotateFontType == false)
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}

			// Confirm during rotation print
			if (m_aobjRotatePrint[1] != null)
			{
				throw new PosControlException("Under rotation printing.", ErrorCode.Illegal, 1005);
			}

			//////////////
			// Set station
			int iDevice = 1;
			if (m_objPrinterSetting.GetSlipSelection() != -1)
			{
				iDevice = m_objPrinterSetting.GetSlipSelection();
			}

			if (iFontType == 0)
			{
				m_aobjStationSetting[iDevice].SetCurrentCharWidth(6);
			}
			else if (iFontType == 1)
			{
				m_aobjStationSetting[iDevice].SetCurrentCharWidth(9);
			}
			else
			{
				throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// Character setting
			m_iSlipRotateFontType = iFontType;

			// Update unidirectionally of the number of characters
			UpdateSidewaysMaxChars(iDevice);
		}

		/// <summary>A special feature (out of the spec) to set the barcode type
		/// <para>If this method is not called by SetBitmap's 2nd argument is the Symbology value of the barcode type.</para>
		/// </summary>
		/// <param name="iSymbology">barcode type</param>
		public void SetBarCodeSymbology(int iSymbology)
		{
			m_iBarCodeSymbology = iSymbology;
		}

		/// <summary>Barcode UPOS standard type to determine degree of
		/// <para>WIDTH_INCREASE, LINE_FEED_AMOUNT to parameters handled</para>
		/// </summary>
		/// <param name="iSymbology">barcode type</param>
		/// <returns></returns>
		protected int GetBarCodeType(int iSymbology)
		{
			int iType = 0;

			// Determine the type of barcode symbology
			if ((UInt32)iSymbology >> 16 == 0xC9)
			{
				iType = 4;
				return iType;
			}

			switch (iSymbology)
			{
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				case 106:
				case 107:
				case 108:
				case 109:
				case 110:
				case 111:
				case 112:
				case 113:
				case 114:
				case 115:
				case 116:
				case 117:
				case 118:
				case 119:
				case 120:
				{
					iType = 1;
					break;
				}
				case 123:
				{
					iType = 1;
					break;
				}
				case 201:
				{
					iType = 2;
					break;
				}
				case 202:
				case 501:
				case 502:
				case 503:
					iType = 2;
					break;
				case 504:
				case 505:
					iType = 2;
					break;

				case 131:
				case 132:
				case 506:
				case 507:
					iType = 1;
					break;

				case 508:
				case 509:
				case 510:
					iType = 2;
					break;

				default:
				{
					iType = 99;
					break;
				}
			}
			return iType;
		}

		/// <summary>A method that requests the release of the error state.</summary>
		public virtual void CancelError()
		{
			//Instruction execution prompts
			m_bClearError = true;
		}

		/// <summary>A method to set the type of each paper printing</summary>
		/// <param name="iType">Printing paper type</param>
		protected virtual void SelectSlipPaperType(int iType)
		{
			// Confirm support
			if (m_bSelectSlipPaperFunc == false)
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}

			// Check the print side of the slip
			if (m_objProperties.GetSlpPrintSide() != 0)
			{
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
			}

			// Type confirmation of Slip printing paper
			switch (iType)
			{
				case 1:
				case 2:
					break;
				default:
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			m_iSlipPaperType = iType;
		}
	}
}
