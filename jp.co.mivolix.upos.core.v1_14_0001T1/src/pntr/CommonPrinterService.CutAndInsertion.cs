/*
 * Implements the printer service's UPOS calls for cutting, mark feed, insertion and removal,
 * validation, logos, page mode, statistics and firmware, plus the firmware-recovery callbacks and
 * small utilities. Many public methods lock the service, run CheckOpenClaimEnable, and reject the
 * call while m_BarCodeImageStruct is set before checking their own arguments. Output paths build
 * the command bytes together with a start and an end BasePrinterSetting. They hand the result to
 * SendOutputData, or to AddTransactionData when the station has a transaction object.
 * ProcessStartOfFirm closes the port and stops device polling; ProcessEndOfFirm reopens the port,
 * restarts polling and reinitializes the printer once.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Service.jp.co.mivolix.upos;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{

    /// <summary>
	/// This class defines method that UPOS I/F and Method that are in common with Compatible and Original implemented. 
    /// Such as updateFirmware method or pageModePrint. 
	/// </summary>
	///--------------------------------------------------------------------------------------
	public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
        #region Method of UPOS standard property

        ///------------------------------------------------------------------------------
		/// <param name="iPercentage"></param>
		/// <remarks>
		/// Send paper cut data to printer.
		/// </remarks>
		///------------------------------------------------------------------------------
		public override void  CutPaper(int iPercentage)
		{
			// Locking on the service instance serializes this call with the other methods here
			// that lock on this.
			lock(this)
			{				
				CheckOpenClaimEnable();
				
				// Capability is checked before the percentage, so an out-of-range value on a
				// printer without a cutter reports the missing function rather than the bad
				// parameter.
				if(!CapRecPaperCut)
				{
					throw new PosControlException("There is no function.", 
						ErrorCode.Illegal, 1003); 
				}
			
				if (iPercentage < 0 || iPercentage > 100)
				{
					throw new PosControlException("Parameter is illegal.", 
						ErrorCode.Illegal, 1004); 
				}
				
				// The cut always targets the receipt station, whatever station is currently
				// selected.
				int iStationIndex = GetStationIndex((int)PrinterStation.Receipt);

				// [Boundary test] PageMode Printing
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
				{
					// Reached when the receipt station holds a page-mode object that is still in
					// page mode; a null entry is treated as not in page mode.
					throw new PosControlException("Under pagemode printing.", 
						ErrorCode.Illegal, 1005); 
				}

				//Check of Image output
                if(m_BarCodeImageStruct != null)
                {
                    // A pending bar code image output blocks the cut, and it is reported with the
                    // same state error as page mode.
                    throw new PosControlException("The printer state is illegal.",
                        ErrorCode.Illegal, 1005);
                } 

				// Zero passes all the checks above but sends nothing. It returns before the
				// rotation check, so CutPaper(0) succeeds even while rotation printing is set.
				if(iPercentage == 0)
				{
					return;		//Mode W: Do Nothing
				}

				// [Boundary test] Under rotation printing
				int iRotationPrint = m_objPrinterSetting.GetStationSettingObject(iStationIndex).GetRotationMode();
				// Any rotation value in the inclusive range from Right90 to Left90 rejects the
				// cut; values outside that range fall through.
				if (iRotationPrint >= (int)PrintRotation.Right90 && iRotationPrint <= (int)PrintRotation.Left90)
				{
					throw new PosControlException("Under rotation printing.", 
						ErrorCode.Illegal, 1005); 
				}
			
				// The command bytes come from the receipt station's command setter, which receives
				// the percentage unchanged.
				byte[] btData = m_aobjCommandSetter[iStationIndex].GetCommandCutter(iPercentage);
				
				BasePrinterSetting objCurrentSetting = 
					m_objPrinterSetting.GetPrinterSetting(iStationIndex);

                // The clone is taken before SetBuffer(true) is applied to the live setting, so the
                // end setting sent with the cut keeps the buffer flag the station had before this
                // call.
                BasePrinterSetting objCutSetting = (BasePrinterSetting)objCurrentSetting.Clone();

				objCurrentSetting.SetBuffer(true);

				// TransactionMode Printing
				if (m_aobjTransactionPrint[iStationIndex] == null)
				{
					// Without a transaction object the cut is sent at once, honoring AsyncMode,
					// and is counted directly through the service helper.
					OutputDataStruct objOutputData = new OutputDataStruct();
					objOutputData.SetDataInformation(btData, objCurrentSetting, objCutSetting, true);
					SendOutputData(objOutputData, AsyncMode, true, false);

                    //Add Count.
                    m_objServiceHelper.CountData(2008, 1);
                    
				}
				else
				{
					// In transaction mode the cut is queued with the other transaction data. Its
					// count travels in a new StatisticsPrintStruct assigned to m_objPrintStruct,
					// replacing any struct held there.
					m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
					m_objPrintStruct.SetRecPaperCutCount(1);
					AddTransactionData(iStationIndex, btData, objCurrentSetting, objCutSetting);
				}
			}
		}
		
		/// <summary>
		/// Only validates: after the open/claim/enable check, the station confirmation and the
		/// both-sides capability check, it returns without sending anything to the printer.
		/// </summary>
		public override void  ChangePrintSide(PrinterSide side)
		{
			lock(this)
			{
                CheckOpenClaimEnable();

				// ConfirmStation runs before the capability test, so a failure there is reported
				// first.
				ConfirmStation(1);					
				
				if( (! CapSlpBothSidesPrint))
				{
					throw new PosControlException("There is no function.",
						ErrorCode.Illegal, 1003); 
				} 
				
			}
		}
		
		/// <summary>
		/// Validates the feed type and the capability, then returns without output; no command is
		/// built for any of the accepted types.
		/// </summary>
		public override void  MarkFeed(PrinterMarkFeeds type)
		{
			lock(this)
			{		
				int iType = (int)type;
                CheckOpenClaimEnable();

                //Check of Image output
                if(m_BarCodeImageStruct != null)
                {
                    throw new PosControlException("The printer state is illegal.", 
                        ErrorCode.Illegal, 1005);
                } 

				// Only the four single PrinterMarkFeeds values pass. A combination of flags is
				// rejected as an illegal parameter even if each flag is supported.
				if(iType != (int)PrinterMarkFeeds.ToCurrentTopOfForm && iType != (int)PrinterMarkFeeds.ToCutter
					&& iType != (int)PrinterMarkFeeds.ToNextTopOfForm && iType != (int)PrinterMarkFeeds.ToTakeup)
				{
					throw new PosControlException("Parameter is illegal.",
						ErrorCode.Illegal, 1004); 
				}

				// The chosen flag must also be set in the CapRecMarkFeed bitmask. For example, if
				// the capability lists only ToCutter, a ToTakeup request fails here with the
				// no-function error.
				if(((int)CapRecMarkFeed & iType) == 0)
				{
					throw new PosControlException("There is no function.",
						ErrorCode.Illegal, 1003); 
				} 
			
				//Mode W: Do Nothing
			}
		}
		
		/// <summary>
		/// Like EndInsertion, BeginRemoval and EndRemoval, this only runs the open/claim/enable,
		/// initialization and station checks; it sends no insertion command.
		/// </summary>
		public override void  BeginInsertion(int iTimeout)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
                // In compatible mode the initialization check is skipped, so an uninitialized
                // printer whose cached status shows an error still passes here.
                if (! m_bCompatibleMode)
                {
				    CheckInitialized();
                }

				// The timeout must be FOREVER or non-negative; for example, -5 fails while 0 is
				// accepted.
				if (iTimeout != ConstPOSPrinter.FOREVER && iTimeout < 0)
				{
					throw new PosControlException("Parameter is illegal.", 
						ErrorCode.Illegal, 1004); 
				}

				// [Boundary test] Image
				if (m_BarCodeImageStruct != null)
				{
					throw new PosControlException("The printer state is illegal.", 
						ErrorCode.Illegal, 1005); 
				}

				// ConfirmStation(1) is the last check, so parameter and image errors take
				// precedence over it.
				ConfirmStation(1);
			}
		}

		public override void  EndInsertion()
		{
			lock(this)
			{
				CheckOpenClaimEnable();

                if (! m_bCompatibleMode)
                {
				    CheckInitialized();
                }

				ConfirmStation(1);
			}
		}

		public override void  BeginRemoval(int iTimeout)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
                if (! m_bCompatibleMode)
                {
				    CheckInitialized();
                }

				// Same timeout rule as BeginInsertion: any negative value other than FOREVER is
				// rejected.
				if (iTimeout != ConstPOSPrinter.FOREVER && iTimeout < 0)
				{
					throw new PosControlException("Parameter is illegal.", 
						ErrorCode.Illegal, 1004); 
				}

				ConfirmStation(1);
			}
		}

		public override void  EndRemoval()
		{
			lock(this)
			{
				CheckOpenClaimEnable();
                if (! m_bCompatibleMode)
                {
				    CheckInitialized();
                }

				ConfirmStation(1);
			}
		}

		/// <summary>
		/// Checks whether strData could be printed on the station by running it through a freshly
		/// created escape-sequence analyzer; nothing is sent to the printer.
		/// </summary>
		public override void  ValidateData(PrinterStation station, string strData)
		{
			lock(this)
			{
				int iStation = (int)station;

				CheckOpenClaimEnable();

				int iStationIndex = GetStationIndex(iStation);
				
				if(strData == null)
				{
					throw new PosControlException("The 2nd parameter is illegal.", 
						ErrorCode.Illegal, 1004); 
				}

				// [Boundary test] Image
				if (m_BarCodeImageStruct != null)
				{
					throw new PosControlException("The printer state is illegal.", 
						ErrorCode.Illegal, 1005); 
				}

				string strMessage = strData;

				// For CharacterSet 254 or 255 the string is first decoded by ConvertStringToBytes
				// using m_iBinaryConversion. A decoding failure becomes an illegal
				// second-parameter error.
				if (CharacterSet == 254
					|| CharacterSet == 255)
				{
					byte[] data = null;
					try
					{
						data = ConvertStringToBytes(strData, m_iBinaryConversion);
					}
					catch(PosControlException)
					{
						throw new PosControlException("The 2nd parameter is illegal.", 
							ErrorCode.Illegal, 1004); 
					}

					// Each byte is widened to a char with the same 0-255 code, so the analyzer
					// sees one char per byte; for example, byte 0xE9 becomes char U+00E9.
					char[] printData = new char[data.Length];
					for (int i = 0; i < printData.Length; i++)
					{
						printData[i] = (char)(data[i] & 0xFF);
					}
					strMessage = new string(printData);
				}

				// Line-end replacement happens after any binary decoding, so CR and LF produced by
				// the decoding also go through ReplaceCRLF.
				strMessage = ReplaceCRLF(strMessage);

				try
				{
					// The analyzer class name is configured per station. The escape-sequence
					// searches below look at the original strData, not the converted strMessage.
					string strClassName = m_astrXmlNormalClass[iStationIndex];
					// When the data holds neither the centered nor the right-aligned escape
					// sequence, _thermal is removed from the class name, so a different analyzer
					// class is loaded for such data.
					if(strData.IndexOf("\u001B|cA") == -1
						&& strData.IndexOf("\u001B|rA") == -1
						&& strClassName.IndexOf("_thermal") != -1)
					{
						strClassName = strClassName.Replace("_thermal", "");
					}
					
					// A new analyzer is created by reflection on every call from the configured
					// class and assembly names, so no analyzer state carries over between
					// validations.
					BaseAnalyzeESCSequence analyze = (BaseAnalyzeESCSequence)CreateInstance(
						strClassName, m_astrXmlNormalClassAssem[iStationIndex]);
					
					// The analyzer is given the command setter, the capabilities, the optional
					// bitmap instance, this service and the station setting before ValidateData is
					// called on it.
					analyze.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					analyze.SetDeviceCapability(m_objCapStruct);
					if (m_aobjSetBitmap[iStationIndex] != null)
					{
						analyze.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
					}
					analyze.SetPrinterService(this);
					BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
					analyze.SetDevicePrintersetting(objPrinterSetting);

					analyze.ValidateData(strMessage, m_objProperties, objPrinterSetting);

					// The setting reference is cleared only after a successful validation; if an
					// exception is thrown, the analyzer instance is simply dropped.
					analyze.SetDevicePrintersetting(null);
				}
				catch (PrinterCommandException ex)
				{
					// Printer command failures keep their own error code and extended code; any
					// other exception is wrapped with error code -1.
					throw new PosControlException(ex.GetMessage(), (ErrorCode)ex.GetErrorCode(), ex.GetErrorCodeExtended());
				}
				catch (Exception ex)
				{
					throw new PosControlException(ex.Message, (ErrorCode)(-1), ex);
				}
			}
		}

			
		/// <summary>
		/// Stores the processed logo text in the command setter of each configured station rather
		/// than printing it.
		/// </summary>
		public override void  SetLogo(PrinterLogoLocation location, string strData)
		{
			lock(this)
			{
				int iLocation = (int)location;

				CheckOpenClaimEnable();
				
                // Only locations from Top to Bottom inclusive are accepted.
                if ((iLocation < (int)PrinterLogoLocation.Top || iLocation > (int)PrinterLogoLocation.Bottom))
				{
					throw new PosControlException("The 1st parameter is illegal.", 
						ErrorCode.Illegal, 1004); 
				}
				
				// A null logo is rejected, and so is one that itself contains the top or bottom
				// logo escape sequence, so a logo cannot refer to a logo.
				if(strData == null ||
                    (strData.IndexOf("\u001B|tL") != -1) ||
                    (strData.IndexOf("\u001B|bL") != -1))
				{
					throw new PosControlException("The 2nd parameter is illegal.", 
						ErrorCode.Illegal, 1004); 
				}

				// [Boundary test] Image
				if (m_BarCodeImageStruct != null)
				{
					throw new PosControlException("The printer state is illegal.", 
						ErrorCode.Illegal, 1005); 
				}

				string strMessage = strData;

				if (CharacterSet == 254
					|| CharacterSet == 255)
				{
					byte[] data = null;
					try
					{
						data = ConvertStringToBytes(strData, m_iBinaryConversion);
					}
					catch(PosControlException)
					{
						throw new PosControlException("The 2nd parameter is illegal.", 
							ErrorCode.Illegal, 1004); 
					}

					char[] printData = new char[data.Length];
					for (int i = 0; i < printData.Length; i++)
					{
						printData[i] = (char)(data[i] & 0xFF);
					}
					strMessage = new string(printData);
				}

				strMessage = ReplaceCRLF(strMessage);
				// Unlike ValidateData, the logo text also goes through ReplaceCharacter after the
				// line-end replacement.
				strMessage = ReplaceCharacter(strMessage);

				int iStationCount = m_aobjCommandSetter.Length;
				// Stations without a command setter are skipped. If one setter rejects the logo,
				// setters at lower indexes keep the new logo and the higher ones are not updated.
				for(int iIndex = 0 ; iIndex < iStationCount ; iIndex++) 
				{
					if (m_aobjCommandSetter[iIndex] != null)
					{
						try
						{
							m_aobjCommandSetter[iIndex].SetLogo(iLocation, strMessage);
						}
						catch(IllegalParameterException ex)
						{
							throw new PosControlException(ex.GetMessage(), (ErrorCode)(-1),  ex);
						}
					}
				}
			}
		}
		#endregion
		#region Method of UPOS exact property

		///------------------------------------------------------------------------------
		/// <remarks>
		///Initialize Page Mode Area.
		/// </remarks>
		///------------------------------------------------------------------------------
		public override void  ClearPrintArea()
		{
			// This method takes no lock; the open/claim/enable check runs before the
			// PageModeStation lookup.
			CheckOpenClaimEnable();
            
			// get page mode station
			int iStation = 0;
            iStation = m_objProperties.GetPageModeStation();
            // A PageModeStation of 0 is rejected before any station index is looked up.
            if (iStation == 0)
            {
                throw new PosControlException("Invalid value is set to the PageModeStation property.",
                    ErrorCode.Illegal, 1005); 
            }
            int iStationIndex = GetStationIndex(iStation);
			// With no page-mode object for the station there is nothing to clear, and the call
			// returns quietly even if a bar code image is pending.
			if (m_aobjPageMode[iStationIndex] == null)
			{
				return;
			}

			//Check of Image output
			if(m_BarCodeImageStruct != null)
			{
                CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.",
					ErrorCode.Illegal, 1005);
			} 
            
            try
			{
				m_aobjPageMode[iStationIndex].ClearPrintArea(m_objProperties);
			}
			catch (PrinterCommandException ex)
			{
				// Both failure kinds are wrapped with error code -1 and a message naming the
				// original exception type.
				throw new PosControlException("clearPrintArea: Throw PrinterCommandException.", 
					(ErrorCode)(-1), ex);
			}
            catch (IllegalParameterException ex)
            {
                throw new PosControlException("clearPrintArea: Throw IllegalParameterException.",
                    (ErrorCode)(-1), ex);
            }
		}

		///------------------------------------------------------------------------------
		/// <param name="objControl"></param>
		/// <remarks>
		/// Control PageMode.
		/// Throw Service Exception if object is invalid.
		/// </remarks>
		///------------------------------------------------------------------------------
		public override void  PageModePrint(PageModePrintControl objControl)
		{
            // The station is read before the try block so the journal flag can be set up front;
            // the finally block resets m_IsWriteToEJ on every path.
            int iStation = 0;
            iStation = m_objProperties.GetPageModeStation();

            //Make StatisticsLogStructure.
            if (m_bEJSupported && iStation == (int)PrinterStation.Receipt)
            {
                // The journal write flag is raised only for the receipt station, only when EJ
                // support is on, and only for the duration of this call.
                m_IsWriteToEJ = true;
            }
             
            try
            {
                CheckOpenClaimEnable();

                if (!m_bCompatibleMode)
                {
                    CheckInitialized();
                }

                // Confirm  PageModeStation
                if (iStation == 0)
                {
                    throw new PosControlException("Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal, 1005); 
                }

                int iStationIndex = GetStationIndex(iStation);

                // Page-mode capability is queried by station index, not by station number.
                if (!m_objProperties.GetCapStnPageMode(iStationIndex))
                {
                    throw new PosControlException("Station that was specified with the PageModeStation property " +
                        "is not supporting this function.",
                        ErrorCode.Illegal, 1003);
                }

                // [Boundary test] Image
                if (m_BarCodeImageStruct != null)
                {
                    throw new PosControlException("The printer state is illegal.",
                        ErrorCode.Illegal, 1005);
                }

                // The async flag is read once here and passed to PrintPageMode for both Normal and
                // PrintSave.
                bool bAsyncMode = m_objProperties.GetAsyncMode();

                switch (objControl)
                {
                    // Normal and PrintSave both require active page mode and print the accumulated
                    // page before SetMode is applied below.
                    case PageModePrintControl.Normal:
                        if (m_aobjPageMode[iStationIndex] == null || !m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            throw new PosControlException("Not pagemode printing.",
                                ErrorCode.Illegal, 1005);
                        }
                        PrintPageMode(iStationIndex, bAsyncMode);
                        break;
                    // Cancel requires active page mode but prints nothing; the mode change itself
                    // is left to SetMode.
                    case PageModePrintControl.Cancel:
                        if (m_aobjPageMode[iStationIndex] == null || !m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            throw new PosControlException("Not pagemode printing.",
                                ErrorCode.Illegal, 1005);
                        }
                        break;
                    case PageModePrintControl.PrintSave:
                        if (m_aobjPageMode[iStationIndex] == null || !m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            throw new PosControlException("Not pagemode printing.",
                                ErrorCode.Illegal, 1005);
                        }
                        PrintPageMode(iStationIndex, bAsyncMode);
                        break;
                    // Entering page mode while already in it does nothing; otherwise entry is
                    // refused while the station has a rotation-print object.
                    case PageModePrintControl.PageMode:
                        if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            return;
                        }
                        else
                        {
                            if (m_aobjRotatePrint[iStationIndex] != null)
                            {
                                throw new PosControlException("Under rotation printing.",
                                    ErrorCode.Illegal, 1005);
                            }
                        }
                        break;
                    default:
                        throw new PosControlException("Parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                }

                // The page-mode object is created lazily. Its start setting is the station setting
                // at the moment page mode is first entered, and PrintPageMode later uses it as the
                // start setting of the output.
                if (m_aobjPageMode[iStationIndex] == null)
                {
                    InitializePageModeStation(iStationIndex);
                    m_aobjPageMode[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                }

                try
                {
                    // SetMode receives the raw enum value, and any failure here is wrapped with
                    // error code -1.
                    m_aobjPageMode[iStationIndex].SetMode((int)objControl, m_objProperties);
                }
                catch (Exception ex)
                {
                    throw new PosControlException("pageModePrint: setMode.", 
                        (ErrorCode)(-1), ex);
                }

                // When the mode change leaves the station outside page mode, the instance is
                // deleted, so the checks above see a null entry as not in page mode.
                if (!m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    DeletePageModeInstance(iStationIndex);
                }
            }
            finally
            {
                //Make StatisticsLogStructure
                m_IsWriteToEJ = false;
            }
		}


        /// <summary>
        /// Send page-mode data.
        /// </summary>
        /// <param name="iStationIndex">Station index to print</param>
        /// <param name="bAsyncMode">Asynchronous flag</param>
        protected virtual void PrintPageMode(int iStationIndex, bool bAsyncMode)
		{
            // [Boundary test] Image
            if (m_BarCodeImageStruct != null)
            {
                // Image output blocks printing. The open/claim/enable check is repeated first so
                // that its error, if any, is the one reported.
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }

            // The output buffer holds the page-mode data, followed when needed by commands that
            // bring the printer to the live station setting.
            ByteArray objByteArray = new ByteArray();

            // page-mode data
            objByteArray.Append(
                m_aobjPageMode[iStationIndex].GetPageModeData(m_objProperties));

			// appended commands
			BasePrinterSetting objStartSetting = 
				m_aobjPageMode[iStationIndex].GetStartSetting();
			// The end setting is the station's live setting, while the start setting is the
			// snapshot taken when page mode began.
			BasePrinterSetting objEndSetting = 
				m_objPrinterSetting.GetPrinterSetting(iStationIndex);

			// The start setting is marked as buffered and the end setting as not buffered before
			// either one is handed to the output path.
			objStartSetting.SetBuffer(true);
			objEndSetting.SetBuffer(false);

			// The flag word is the independent properties ORed with the bits where the page-mode
			// end setting differs from the live setting. If both give 0, nothing is appended;
			// otherwise GetAppendedCommand builds commands for the flagged properties from
			// objEndSetting.
			long lPropertyFlag = m_objPrinterSetting.GetIndependentProperties();
            lPropertyFlag |= m_aobjPageMode[iStationIndex].GetEndSetting().CompareProperties(objEndSetting);
			if (lPropertyFlag != 0)
			{
				objByteArray.Append(
                    m_aobjCommandSetter[iStationIndex].GetAppendedCommand(lPropertyFlag, objEndSetting));
			}

			// statistic information
			m_objPrintStruct = m_aobjPageMode[iStationIndex].GetStatisticsPrintStruct();

            // TransactionMode Printing
			if (m_aobjTransactionPrint[iStationIndex] != null)
			{
                // In transaction mode the bytes are queued and m_objPrintStruct is left holding
                // the page-mode statistics.
                AddTransactionData(iStationIndex, objByteArray.GetBytes(), objStartSetting, objEndSetting);
			}
			else
			{
                OutputDataStruct objOutputData = new OutputDataStruct();
                objOutputData.SetDataInformation(objByteArray.GetBytes(), objStartSetting, objEndSetting, true);

				// To print data
                try
                {
					// SetPrintedData runs only after a successful send; the statistics struct is
					// cleared in either case, so a later print does not reuse it.
					SendOutputData(objOutputData, bAsyncMode, true, false);

                    // Number of printing and setting of accumulation process
                    SetPrintedData(m_objPrintStruct);
                }
                finally
                {
				    m_objPrintStruct = null;
                }
			}
		}

		#endregion
		#region Method of UPOS exact statistics

		/// <summary>
		/// Each of the statistics methods locks, runs the open/claim/enable and image-output
		/// checks, then passes the statistics string to the service helper.
		/// </summary>
		protected override void  ResetStatistics(string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();

				//Check of Image output
				if(m_BarCodeImageStruct != null)
				{
					throw new PosControlException("The printer state is illegal.",
						ErrorCode.Illegal, 1005);
				} 

                m_objServiceHelper.ResetStatistics(statistics);
			}
		}
		
		protected override void  RetrieveStatistics(ref string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();

				//Check of Image output
				if(m_BarCodeImageStruct != null)
				{
					throw new PosControlException("The printer state is illegal.",
						ErrorCode.Illegal, 1005);
				} 

                // The caller's string is replaced only after the helper returns, so it stays
                // unchanged if the helper throws.
                string strStatistics = m_objServiceHelper.RetrieveStatistics(statistics);

                statistics = strStatistics;
			}
		}
		
        protected override void UpdateStatistics(string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();

				//Check of Image output
				if(m_BarCodeImageStruct != null)
				{
					throw new PosControlException("The printer state is illegal.",
						ErrorCode.Illegal, 1005);
				} 

                m_objServiceHelper.UpdateStatistics(statistics); 
			}
		}
		#endregion	
		#region Method of UPOS  original firmware

        /// <summary>
        /// After the usual state checks the update is delegated to the service helper, whose
        /// firmware instance InitializeFirmware creates.
        /// </summary>
        public override void UpdateFirmware(string strFirmwareFilePath)
		{
            lock (this)
            {
                CheckOpenClaimEnable();

                // [Boundary test] Image
                if (m_BarCodeImageStruct != null)
                {
                    throw new PosControlException("The printer state is illegal.",
                        ErrorCode.Illegal, 1005);
                }

                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// Compare firmware between equipment side and PC side.
        /// </summary>
        /// <param name="strFirmwareFilePath">Firmware file path</param>
        /// <param name="result">Comparison result of firmware</param>
        protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                // [Boundary test] Image
                if (m_BarCodeImageStruct != null)
                {
                    throw new PosControlException("The printer state is illegal.", 
                        ErrorCode.Illegal, 1005);
                }

                // The helper's comparison result is cast to int for the ref parameter.
                result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
            }
        }

        #endregion

        #region Interface of BaseAccessToService

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Initialize extension font.
        /// </summary>
        ///------------------------------------------------------------------------------
        protected virtual void InitializeCommonPropertiesByExtentionFont()
        {
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Initialize extension font.
        /// </summary>
        ///------------------------------------------------------------------------------
        protected virtual void InitializePropertiesByExtentionFont()
        {
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Set Extended Font Type.
        /// </summary>
        /// <param name="iPrintingType">Extended Font Type</param>
        ///------------------------------------------------------------------------------
        protected virtual void SetBitmapPrintingType(int iPrintingType)
        {
            // Only 0 and 1 pass; any other value throws and leaves m_iGradationType unchanged.
            if(iPrintingType < 0 || iPrintingType > 1)
            {
                throw new PosControlException("The 2nd parameter is illegal.", 
                    ErrorCode.Illegal, 1004); 
            }

            // consistency check : none
            // Decides a grayscale type.
            m_iGradationType = iPrintingType;
        }
        #endregion

        #region Interface of BaseConfigProperties

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Getter of property value.
        /// </summary>
        /// <param name="strPropertyName">Property name</param>
        /// <returns>Prproperty value</returns>
        ///------------------------------------------------------------------------------
        public virtual string GetPropertyValue(string strPropertyName)
        {
            // Two names are answered from the ServiceObjectAttribute on this class; every other
            // name falls through to the base configuration lookup.
            string strValue = "";
            switch(strPropertyName)
            {
                case "deviceCategory":
                    strValue = GetServiceObjectAttribute().Type.ToString();
                    break;
                case "jposVersion":
                    // The version is built as major.minor; for example, major 1 and minor 14 give
                    // 1.14.
                    strValue = GetServiceObjectAttribute().UposVersionMajor.ToString();
                    strValue += "." ;
                    strValue += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;
                default:
                    strValue =  base.GetConfigurationProperty(strPropertyName);
                    break;
            }
            return strValue;
        }
        #endregion

        #region Method of the BaseNotifyFirmProcessPrinterService
        protected Microsoft.PointOfService.ServiceObjectAttribute GetServiceObjectAttribute()
        {
            // Inherited attributes are included. The first ServiceObjectAttribute found is
            // returned, and null is returned when the type carries none.
            object[] attributes = GetType().GetCustomAttributes(true);
            Microsoft.PointOfService.ServiceObjectAttribute uposAttribute = null;
            foreach (object attr in attributes) 
            {
                if(attr is ServiceObjectAttribute)
                {
                    uposAttribute = (ServiceObjectAttribute)attr;
                    break;
                }
            }
            return uposAttribute;
        }

        ///------------------------------------------------------------------------------
		/// <summary>
        /// Initialize firmware.
		/// </summary>
		///------------------------------------------------------------------------------
        protected virtual void InitializeFirmware()
        {
            // Firmware support is set up only when comparing or updating firmware is a capability;
            // otherwise the helper gets no firmware instance.
            bool bCapCompareFW = m_objProperties.GetCapCompareFirmwareVersion();
            bool bCapUpdateFirmware = m_objProperties.GetCapUpdateFirmware();

            if (bCapCompareFW == true || bCapUpdateFirmware == true)
            {
                if (m_bXmlFirmRecordLog == true)
                {
                    // A firmware log is created only when the XML configuration enables it, and
                    // before the init struct and the instance.
                    m_objServiceHelper.CreateFirmwareLogStruct(m_strXmlFirmLogFileName, m_iXmlFirmLogFileSize);
                }
                // The service itself is passed in both callback positions, together with the
                // port's init struct and the progress-event settings. The firmware instance is
                // created afterwards from the configured class and assembly.
                m_objServiceHelper.CreateFirmwareInitStruct(m_objPort.GetPortInitStruct(), this, this, m_bXmlFirmNotifyAllProgressEvents, m_iXmlFirmProgressRange);
                m_objServiceHelper.InitializeFirmwareInstance(m_strXmlFirmwareClass, m_strXmlFirmwareClassAssem);
            }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Delete firmware instance.
        /// </summary>
        ///------------------------------------------------------------------------------
        protected virtual void DeleteFirmware()
        {
            m_objServiceHelper.FinalizeFirmwareInstance();
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Starts firmware process by printer.
        /// </summary>
        ///------------------------------------------------------------------------------
		public virtual void ProcessStartOfFirm()
		{
            // The open count check and the port close happen under the port object's lock, keeping
            // them consistent with other code that locks the same port.
            lock (m_objPort)
            {
                //Check a number of communication port.
                if (m_objPort.GetOpenCounter() > 1)
                {
                    // Any open count above 1 fails the call before polling is stopped or the port
                    // is closed.
                    throw new PosControlException("The same communication port is using another.",
                        ErrorCode.Illegal, 1005); 
                }

                // stop getDevice
                m_objServiceHelper.SetGetDeviceDataFlag(false);

                // port close
                try
                {
                    // Device-data polling is turned off before the port closes, and a
                    // communication error on close is ignored so the firmware process still
                    // starts.
                    m_objPort.ClosePort(this);
                }
                catch (jp.co.mivolix.pos.comm.v4_0001.CommControlException)
                {
                }            
            }
            // to confirm firmware update
            m_bFirstInitializeFirmwareRecovery = true;
            // The recovery flag is set before the confirm state enters firmware mode;
            // ProcessEndOfFirm uses it to decide whether to reinitialize the printer.
            m_objConfirmState.StartFirmwareProcess();              
            m_objConfirmState.StartFirmwareUpdate();

		}

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Ends firmware process by printer.
        /// </summary>
        ///------------------------------------------------------------------------------
		public virtual void ProcessEndOfFirm()
		{
            // Reverses ProcessStartOfFirm: it leaves the firmware update state, reopens the port
            // if needed, then restarts polling.
            m_objConfirmState.EndFirmwareUpdate();

            lock (m_objPort)
            {

                // The port is reopened only when its open count is 0; an open failure is reported
                // as a Failure with extended code 0.
                if (m_objPort.GetOpenCounter() == 0)
                {
                    // Open port
                    try
                    {
                        m_objPort.OpenPort(this);
                    }
                    catch (jp.co.mivolix.pos.comm.v4_0001.CommControlException ex)
                    {
                        throw new PosControlException("The error occurred during recovery of firmware processing.",
                            ErrorCode.Failure, 0, ex);
                    }
                }            
            }

			// start getDevice
			m_objServiceHelper.SetGetDeviceDataFlag(true);
			
			// initialize input of getDevice
			if(m_bFirstInitializeFirmwareRecovery == true)
			{
			    // Reinitialization runs once per firmware cycle. The flag is cleared after a
			    // successful InitializeDevice, and InitializeErrorFromFirmwareRecover clears it on
			    // the failure paths.
			    try
			    {
				    // recover the setting of state transition
				    m_objConfirmState.EndFirmwareProcess();

				    // to initialize printer
				    m_objPrinterInit.InitializeDevice();

				    m_bFirstInitializeFirmwareRecovery = false;
			    }
			    catch (PosControlException e)
			    {
				    // When initialization fails, the printer state is checked for a more specific
				    // error. An IllegalParameterException, or a PrinterStateException with a code
				    // other than -2 and 2004, ends recovery and throws at once.
				    try
				    {
					    // to confirm printer state
					    m_objConfirmState.ConfirmCondition(-1);
				    }
				    catch (IllegalParameterException ie)
				    {
					    // output system error
					    InitializeErrorFromFirmwareRecover();		// err0010

					    throw new PosControlException(ie.GetMessage(), (ErrorCode)(-1), ie);

				    }
				    catch (PrinterStateException pse)
				    {
					    if ((pse.GetErrorCode() != -2) && 
						    (pse.GetErrorCode() != 2004))
					    {
						    // output system error
						    InitializeErrorFromFirmwareRecover();		// err0020

						    // to generate an error
						    throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
					    }
				    }

				    // The cached ASB values are analyzed only when the main ASB is not
				    // Int32.MinValue, and a PrinterStateException from that analysis replaces the
				    // original error. If nothing more specific is found, the original exception is
				    // rethrown after the error handling.
				    int iLastASB = m_objPrinterInit.GetLastASB();
				    int iLastInkASB = m_objPrinterInit.GetLastInkASB();

				    if (iLastASB != System.Int32.MinValue)
				    {
					    try
					    {
						    // to analyze printer state
						    m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
					    }
					    catch (PrinterStateException pse)
					    {
						    // output system error
						    InitializeErrorFromFirmwareRecover();		// err0030

						    throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
					    }
				    }

				    // output system error
				    InitializeErrorFromFirmwareRecover();		// err0040

				    // to generate an error
				    throw e;
			    }
            }
		}

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Ends the initialization process when fails to compare or update the firmware.
        /// </summary>
        ///------------------------------------------------------------------------------
		protected virtual void InitializeErrorFromFirmwareRecover()
		{
			// The power event is raised while the confirm state is in firmware-process mode, which
			// ends afterwards. Clearing the recovery flag keeps a later ProcessEndOfFirm from
			// retrying initialization.
			m_objConfirmState.StartFirmwareProcess();

			// initialize - inner valuable
			m_bFirstInitializeFirmwareRecovery  = false;

			// output system error
			m_objResponseAnalyzer.FirePowerEvent(
				new NotifyPrinterResponse(NotifyPrinterResponse));

			m_objConfirmState.EndFirmwareProcess();
		}

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Send event of firm process in progress.
        /// </summary>
        /// <param name="objEvent">Firm process in progress event</param>
        ///------------------------------------------------------------------------------
        public virtual void FirmProgressEventOccurred(FirmProgressEvent objEvent)
        {
			// notify Status update event
            Microsoft.PointOfService.StatusUpdateEventArgs e = new Microsoft.PointOfService.StatusUpdateEventArgs(
                objEvent.GetProgress());
            // The firmware progress value becomes the status code of a StatusUpdateEventArgs
            // queued through QueueEvent.
            QueueEvent(e);
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Send event of a result of going into Firmware.
        /// </summary>
        /// <param name="objEvent">Event of a process result of firm</param>
        ///------------------------------------------------------------------------------
        public virtual void FirmProcessEndEventOccurred(FirmProcessEndEvent objEvent)
        {
			// notify Status update event
            Microsoft.PointOfService.StatusUpdateEventArgs e = new Microsoft.PointOfService.StatusUpdateEventArgs(
                objEvent.GetResult());
            // The firmware result value is queued the same way as progress, as the status code of
            // a status update.
            QueueEvent(e);
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Sends error event of Firmware.
        /// </summary>
        /// <param name="objEvent">Event of a process result of firm</param>
        ///------------------------------------------------------------------------------
        public virtual void FirmProcessErrorEventOccurred(FirmProcessErrorEvent objEvent)
        {
        }
        #endregion
           
        #region interface of BaseGetConfirmState
        /// <summary>
        /// Confirm printer state
        /// </summary>
        /// <remarks>Procedures:
        /// 1. Confirm printer state
        /// </remarks>
        public virtual void CheckDeviceCondition()
        {
            try
            {
                // With offline command execution enabled, ConfirmCondition gets the extra true
                // argument; both branches pass -1.
                if (m_bOfflineCommandExecute)
                {
                    m_objConfirmState.ConfirmCondition(-1, true);
                }
                else
                {
                    m_objConfirmState.ConfirmCondition(-1);
                }
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
            {
                // Parameter errors are wrapped with code -1; printer-state errors are converted by
                // the exception creator.
                throw new PosControlException("CheckDeviceCondition", 
                    (ErrorCode)(-1), ex);
            }
            catch (PrinterStateException ex)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(ex, false);
            }

            // The busy check runs only after the condition check passes, so a device-state error
            // is reported before Busy.
            if (m_objProperties.GetState() == (int)ControlState.Busy)
            {
                throw new PosControlException("Under asynchronous output.", 
                    ErrorCode.Busy);
            }

        }

        #endregion

		#region Method of unicode conversion table

		///------------------------------------------------------------------------------
		/// <summary>
		/// Initialize a UnicodeCharacterControl object.
		/// </summary>
		///------------------------------------------------------------------------------
		protected virtual void InitializeUnicodeControl()
		{
            // The new control is assigned before initialization, and an IllegalParameterException
            // from InitializeInstance is swallowed, so the field stays non-null even when
            // initialization failed.
            m_objUnicodeCharacterControl = new UnicodeCharacterControl();
            try
            {
                m_objUnicodeCharacterControl.InitializeInstance(m_objEntry);
            }
            catch (IllegalParameterException)
            {
            }
		}

		///------------------------------------------------------------------------------
		/// <summary>
		/// Delete a UnicodeCharacterControl object.
		/// </summary>
		///------------------------------------------------------------------------------
		protected virtual void DeleteUnicodeControl()
		{
            // DeleteInstance is called before the field is cleared, so the field must be non-null
            // when this method runs.
            m_objUnicodeCharacterControl.DeleteInstance();
			m_objUnicodeCharacterControl = null;
		}
		#endregion

		#region Method of Utility

        /// <summary>
        /// Checks whether the printer has been initialized.
        /// </summary>
        /// <remarks>
        /// If it has not been initialized and the cached ASB shows an error,
        /// the ASB is analyzed and an exception is thrown.
        ///</remarks>
        protected void CheckInitialized()
        {
            // The check applies only when the service flag or the port's PH initialization reports
            // not initialized; if both report initialized, it returns at once.
            if (!m_bInitialized || !m_objPort.IsPHInitialized())
            {
                int asb = m_objPrinterInit.GetLastASB();
                int ASBInk = m_objPrinterInit.GetLastInkASB();

                // An uninitialized printer is reported only when the cached ASB or ink ASB is
                // nonzero; with both zero the call returns without error.
                if ((asb != 0) || (ASBInk != 0))
                {
                    // Analyze the condition of the ASB.
                    try
                    {
                        // A detailed printer-state error from the ASB analysis takes precedence;
                        // if the analysis throws nothing, the generic not-initialized Failure
                        // follows.
                        m_objConfirmState.CheckDetailsOfASB(asb, ASBInk);
                    }
                    catch (PrinterStateException e)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                    }

                    //Not been initialized.
                    throw new PosControlException("It is not initialized.", 
                        ErrorCode.Failure); 
                }
            }
        }

		/// <summary>
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// Call GetConnectedPortName method of referenced port class.
		/// If error occurred at this method, Set the error code, 
		/// and throw PosControlException.
		/// </remarks>
		public virtual string GetConnectedPortName()
		{
			try
			{
				// Communication errors are converted to PosControlException by the exception
				// creator.
				return  m_objPort.GetConnectedPortName();
			}
			catch (jp.co.mivolix.pos.comm.v4_0001.CommControlException e)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(e);
			}
		}

		///------------------------------------------------------------------------------
		/// <summary>
		/// Specify the time to sound the buzzer.
		/// </summary>
		/// <param name="iData">The sound time of Buzzer (for intermittent sound, total time of sound)</param>
		///------------------------------------------------------------------------------
		protected virtual void RingBuzzerWithTime(int iData)
		{
            // Buzzer support is checked before the duration.
            if (!m_bSupportBuzzer)
			{
				throw new PosControlException(
					"Function is not supported.",
					ErrorCode.Illegal,
                    1003);
			}

			if(iData < 0)
			{
				throw new PosControlException(
					"The 2nd parameter is illegal.",
					ErrorCode.Illegal,
                    1004);
			}
			// The duration is capped at 510 and halved, and that half is sent as both timing
			// bytes; for example, 600 becomes 510 and then 255, while 7 becomes 3.
			int iCount = iData;
			if(iCount > 510)
			{
				iCount = 510;
			}
			iCount = iCount / 2;

			// Buzzer ON 
			byte[] buzzer = {
								ESCPOSConst.ESC, 
								ESCPOSConst.LOW_p,  
								1,
								(byte)iCount, 
								(byte)iCount
							};
			try
			{
				// The buzzer flag in the confirm state is set before sending and cleared in
				// finally, so it is reset even when sending or sleeping fails.
				m_objConfirmState.SetBuzzer(true);
				// The command goes to the station returned by GetStation.
				SendOutputCommand(m_objPrinterSetting.GetStation(), buzzer, 2, true, false);
				// The thread sleeps twice the halved value in milliseconds, so a request of 600
				// sleeps 510 ms and a request of 7 sleeps 6 ms.
				System.Threading.Thread.Sleep(iCount * 2);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				m_objConfirmState.SetBuzzer(false);
			}
		}

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Resets DefaultStation.
        /// </summary>
        ///------------------------------------------------------------------------------
        protected virtual void ResetDefaultStation()
        {
            // Decide DefaultStation with Capability 
            if (GetCapPresent(0))
            {
                // Capability index 0 is chosen first, then 2, then 1; if none is present, 0 is
                // used anyway.
                m_iLastSelectStation = 0;
            }
            else if (GetCapPresent(2))
            {
                m_iLastSelectStation = 2;
            }
            else if (GetCapPresent(1))
            {
                m_iLastSelectStation = 1;
            }
            else
            {
                m_iLastSelectStation = 0;
            }
        }

		#endregion Method of Utility
    }
}
