using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_14_0001m.firm;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.image;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr {
	/// <summary>
	/// Receipt Printer control class
	/// Receipt Printer-specific features are implemented.
	/// </summary>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService,
		CheckHealthCallback, CheckHealthCallbackInteractive,
		BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState {

		#region Virtual Method

		#region Event firing method

		/// <summary>
		/// Raise direct I/O event to the client
		/// </summary>
		/// <param name="abyData">Input data</param>
		protected virtual void FireResponseEvent(byte[] abyData) {
			//Check if OpenDevice() is executing
			if (m_objPrinterInit.CheckInitializeProgress(m_iResetCounter) != 2) {
		        // Returns unless the initialization progress reported for the current reset
		        // counter is exactly 2, so no response data reaches the client while OpenDevice is
		        // still running.
		        return;
		    }

			//Note: Comparison for not firing undesired events (previous value of output data)
	        if ((m_lDirectIOOutputTime + m_iXMLDirectIOEventTimeout) < (System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond)) {
	            // Events are only forwarded while the last DirectIO output is recent: once the
	            // output time plus the XML timeout (both in milliseconds) is earlier than now, the
	            // data is dropped. For example, output at 10,000 ms with a 3,000 ms timeout stops
	            // forwarding after 13,000 ms.
	            return;
	        }
			//No event is fired for the selected slip
	        if ( m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1120 ) {
		        return;
		    }

	        bool bMethodFlag = false;
		    // Bit 524288 (0x80000) of the other-function flags forces event delivery whatever the
		    // XML output-complete type is.
		    if ((m_objPrinterInit.GetOtherFunction() & 524288) != 0) {
				bMethodFlag = true;
		    } else {
				// Without that flag, events are fired unless the XML output-complete type is 2.
				if (m_iXmlOutputCompleteType != 2) {
					bMethodFlag = true;
				}
			}
			if (bMethodFlag) {
				// Each byte becomes its own DirectIO event with the byte in the numeric data
				// field, so an n-byte response queues n events in order. An empty array queues
				// none.
				for (int j = 0; j < abyData.Length; j++) {
					DirectIOEventArgs args = new DirectIOEventArgs(0, 0, abyData[j]);
					QueueEvent(args);
				}
			}
		}

		/// <summary>
		/// Reflect error information in property and raise error event to the client
		/// </summary>
		/// <param name="iState">Error state</param>
		/// <param name="iLevel">Error level</param>
		/// <param name="strErrorString">Message for errors</param>
		protected virtual void SetErrorEventProperties(int iState, int iLevel, String strErrorString) {
			// State, error level and error string are set under one lock so a reader of
			// m_objProperties never sees a mix of old and new error values.
			lock (m_objProperties) {
				CommonProperties.State = (ControlState)(iState);
				m_objProperties.SetErrorLevel(iLevel);
				m_objProperties.SetErrorString(strErrorString);
			}
		}

		#endregion

		/// <summary>
		/// Existence of the specified station is checked.
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : The specified station is not mounted.</para>
		/// </exception>
		protected virtual void ConfirmStation(int iStationIndex) {
			if (GetCapPresent(iStationIndex) == false) {
				// Error code 1003 is the extended code this class uses for unsupported features.
				throw new PosControlException("The specified station is not mounted.", ErrorCode.Illegal, 1003);
			}
		}

		#region Method to set the amount of received rows when cutting to paper

		/// <summary>
		/// Set receipt character information (substituting for property reference)
		/// </summary>
		protected virtual void SetJrnCharcterFontInfo() {
		}

		/// <summary>
		/// Set receipt text information (substituting for property reference)
		/// </summary>
		protected virtual void SetRecCharcterFontInfo() {
		}

		/// <summary>
		/// Set slip text information (substituting for property reference)
		/// </summary>
		protected virtual void SetSlpCharcterFontInfo() {
		}

		/// <summary>
		/// Update the amount of received rows when cutting to paper
		/// </summary>
		protected virtual void UpdateRecLinesToPaperCut() {
			// -1 is what gets stored when no line spacing is available, so the property can show
			// that the cut distance is unknown.
			int iLinesToCut = -1;
			// Index 0 is the receipt station in the station setting and capability arrays.
			int iIndex = 0; ///< (for receipt station)

			int iLineSpacing = m_aobjStationSetting[iIndex].GetLineSpacing();
			// A station line spacing of 0 falls back to the receipt line spacing from XML. If that
			// is also 0, the value stays at -1.
			if (iLineSpacing == 0) {
				iLineSpacing = m_iXmlRecLineSpacing;
			}

			// Account for paper cut
			if (iLineSpacing != 0) {
				int iCutPos = m_objCapStruct.GetDistanceHeadToCutter(iIndex);
				// Rounds up so the paper is always fed past the cutter. For example, a 100-dot cut
				// distance with 30-dot spacing gives 3 remainder 10, so 4 lines.
				iLinesToCut = iCutPos / iLineSpacing;
				// Round up number
				if (iCutPos % iLineSpacing != 0) {
					iLinesToCut++;
				}
				// Character height of setting font
				int iFontIndex = m_aobjStationSetting[iIndex].GetFontIndex();
				CharacterInformationStruct objChar = m_objCapStruct.GetFontInfo(iFontIndex, iIndex);
				if (objChar != null) {
					// Character height is used as a divisor without a zero check, so font info
					// must report a positive height.
					int linesToFeed = iCutPos / objChar.GetHeight();
					// Round up number
					if (iCutPos % objChar.GetHeight() != 0) {
						linesToFeed++;
					}
					// When the line spacing is smaller than the glyph height, each line takes at
					// least one character height. The count based on character height then
					// replaces the one based on spacing.
					if (iLineSpacing < objChar.GetHeight()) {
						iLinesToCut = linesToFeed;
					}
				}
			}
			// Update prop.
			m_objProperties.SetRecLinesToPaperCut(iLinesToCut);
		}

		#endregion

		#region Method to set the maximum number of characters and maximum number of lines at the time of sideways

		/// <summary>
		/// Set the maximum number of characters at the time of sideways
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		protected virtual void UpdateSidewaysMaxChars(int iStationIndex) {
			// Update maximum number of characters
			int iMaxChars = 0;
			int iCharWidth = m_aobjStationSetting[iStationIndex].GetCurrentCharWidth();
			// Rotated text runs along the page length, so the maximum page height is divided by
			// the character width. The current character width must not be 0.
			iMaxChars = GetMaxPageHeight(iStationIndex, false) / iCharWidth;

			if (!GetCapLeft90(iStationIndex)) {
				// Stations without left-90 rotation report 0. The slip branch below can still set
				// a value when only right-90 is supported.
				iMaxChars = 0;
			}
			//Update the maximum number of characters at the time of 90 ° rotation for a slip station
            if (GetCapLeft90(iStationIndex) || GetCapRight90(iStationIndex)) {
				// Station indexes 1 and 3 are the slip stations that get their own rotated-font
				// calculation.
				if (iStationIndex == 1 || iStationIndex == 3) {
					if (m_bIsSlipRotateFontType) {
                        int nDot = 1;
						if (m_iSlipRotateFontType == 1) {
                            // With rotated font type 1, font 1's width is used and the height is
                            // doubled before dividing. For example, 1,000 dots of page height with
                            // a 24-dot font gives 1000*2/24 = 83 characters.
                            nDot = 2;
							iCharWidth = m_objCapStruct.GetFontInfo(1, iStationIndex).GetWidth();
						} else {
							iCharWidth = m_objCapStruct.GetFontInfo(0, iStationIndex).GetWidth();
						}
                        // The multiplication happens before the division, so the doubled value is
                        // not cut short by integer division first.
                        iMaxChars =  GetMaxPageHeight(iStationIndex, false) * nDot / iCharWidth ;
					}
				}
			}
			m_objProperties.SetStnSidewaysMaxChars(iMaxChars, iStationIndex);
		}

		/// <summary>
		/// Set the maximum number of lines at the time of 90 ° rotation
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		protected virtual void UpdateSidewaysMaxLines(int iStationIndex) {
			int iMaxLines = 0;
			int iLineSpacing = m_objProperties.GetStnLineSpacing(iStationIndex);
			int iLineWidth = m_objProperties.GetStnLineWidth(iStationIndex);
			int iCharHeight = m_aobjStationSetting[iStationIndex].GetCurrentCharHeight();
			int iBaseLineDots = m_objCapStruct.GetBaseLineDots(iStationIndex);
			// Line spacing is raised to at least the character height, which also keeps the
			// divisor nonzero when the character height is positive.
			if (iLineSpacing < iCharHeight) {
				iLineSpacing = iCharHeight;
			}
			// The baseline dots are taken off the line width and the result is rounded up. For
			// example, a width of 512 with a 24-dot baseline and 30-dot spacing gives 488/30 = 16
			// remainder 8, so 17 lines.
			if ((iLineWidth-iBaseLineDots) % iLineSpacing != 0) {
				iMaxLines = (iLineWidth-iBaseLineDots) / iLineSpacing + 1;
			} else {
				iMaxLines = (iLineWidth-iBaseLineDots) / iLineSpacing;
			}
			// This is cleared only when left-90 is not supported, matching UpdateSidewaysMaxChars.
			if (!GetCapLeft90(iStationIndex))	{
				iMaxLines = 0;
			}
			m_objProperties.SetStnSidewaysMaxLines(iMaxLines, iStationIndex);
		}

		#endregion

        #region Method to check the state monitoring state

        /// <summary>
		/// Verify the state of the object.
		/// </summary>
		/// <remarks>
		/// Determine whether the methods listed below are executable.
		/// If it is not executable, throw PosControlException.
		/// Determination content:
		///  1. Method API should be executed.
		/// </remarks>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Open not yet.</para>
		/// </exception>
		protected virtual void CheckOpen() {
			// First flag: whether a claim is required. Second flag: whether DeviceEnabled is
			// required.
			VerifyState(false, false);
		}

		/// <summary>
		/// Verify the state of the object.
		/// </summary>
		/// <remarks>
		/// Determine whether the methods listed below are executable.
		/// If it is not executable, throw PosControlException.
		/// Determination content:
		///  1. Method API should be executed.
		/// </remarks>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Open not yet, Claim not yet.</para>
		/// </exception>
		protected virtual void CheckOpenClaim() {
			VerifyState(true, false);
		}

		/// <summary>
		/// Verify the state of the object.
		/// </summary>
		/// <remarks>
		/// Determine whether the methods listed below are executable.
		/// If it is not executable, throw PosControlException.
		/// Determination content:
		///  1. Method API should be executed.
		/// </remarks>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Open not yet, Claim not yet, DeviceEnable is 0.</para>
		/// </exception>
		protected virtual void CheckOpenClaimEnable() {
			VerifyState(true, true);
		}

		#endregion
		
		#region Method to acquire correspondence table of internal character set

		/// <summary>
		/// The definition value of the specified internal character set is acquired.
		/// </summary>
		/// <param name="iCharacterSet">Character set</param>
		/// <returns>If there is no character set in Hashtable, -1 is restored. If there is a character set, the internal number constant is restored.</returns>
		protected virtual int GetInternalCharConst(int iCharacterSet) {
			int iInternalCharConst = -1;
			// A table that does not exist yet and a character set that is not in it both give -1,
			// so callers must treat -1 as "no mapping".
			if (m_objInternalCharList == null) {				// If NULL
				return iInternalCharConst;
			}
			if (m_objInternalCharList.ContainsKey(iCharacterSet) == false) {	// When there is no character set
				return iInternalCharConst;
			}else{												// When there is a character set
				return (int)(m_objInternalCharList[iCharacterSet]);
			}
		}

		/// <summary>
		/// Specified character set and internal character set are added to Hashtable.
		/// </summary>
		/// <param name="iCharacterSet">Character set</param>
		/// <param name="iInternalConst">Internal character set</param>
		protected virtual void AddInternalCharList(int iCharacterSet, int iInternalConst) {
			if (m_objInternalCharList == null) {				// If NULL
				m_objInternalCharList = new Hashtable(0);
			}
			// Only the first value stored for a character set is kept. Adding the same key again
			// is ignored, which avoids the exception Hashtable.Add throws on duplicate keys.
			if (m_objInternalCharList[iCharacterSet] == null) {	//If specified element is initialized
				m_objInternalCharList.Add(iCharacterSet, iInternalConst);
		}
		}

		/// <summary>
		/// Internal character set corresponding table is created. Add correspondence table to Hashtable.
		/// </summary>
		protected virtual void SetInternalCharList() {
			// Fixed character-set to internal-constant pairs. Since duplicates are skipped,
			// entries added earlier by a subclass take priority over these.
			AddInternalCharList(863, 1);
			AddInternalCharList(865, 9);
			AddInternalCharList(932, 8);
			AddInternalCharList(936, 15);
			AddInternalCharList(949, 13);
		}

		/// <summary>
		/// Internal character set corresponding table is deleted. Initialize Hashtable.
		/// </summary>
		protected virtual void ClearInternalCharList() {
			if (m_objInternalCharList != null) {	// When not NULL
				m_objInternalCharList.Clear();			// Delete all elements
				// After clearing, the table is set to null, and a later AddInternalCharList
				// creates it again.
				m_objInternalCharList = null;			// Initialize Hashtable
		    }
		}

		#endregion

		#region Open, Close, Claim, Release method

		/// <summary>
		/// Create object for communication using Service Object.
		/// Load into memory the value set in the service setting file 
		/// or OPOS hardware file, required to use the Service Object. 
		/// In order to make the Service Object standby for printing or 
		/// drawer open requests from the other applications, run this method.
		/// </summary>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.NoService : Designation LogicalDevice is not set in xml.</para>
		/// <para>Error code of the initialization : Initialization is unsuccessful.</para>
		/// </exception>
		public override void Open() {
			// Open, Close, Claim, Release, DirectIO and the print methods all lock this instance,
			// so these calls run one at a time.
			lock (this) {
				base.Open();

				m_strLogicalName = GetConfigurationProperty("LogicalName");

				//(Re)Generate the class that is holding infrequently used process
				if (m_objServiceHelper != null) {
					// The development-start value is saved before the helper might be replaced, so
					// it is carried over when the service is reopened.
					m_iDevelopmentStartTmp = m_objServiceHelper.m_iDevelopmentStart;
				}
				//(Re)Generate the class that is holding infrequently used process
				if (m_objServiceHelper == null) {
					m_objServiceHelper = new CommonServiceHelper(CommonProperties);
				}
				m_objServiceHelper.m_iDevelopmentStart = m_iDevelopmentStartTmp;

				//If the class for image command exchange is not created
				if (m_objImageCommandControl == null) {
					//Generate the class for image command exchange
					m_objImageCommandControl = new ImageCommandControl();
				}

				//Read the information from UPOSEntry.xml
				m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
				// Without a UPOSEntry entry nothing below can be configured. The base open is
				// undone so the control is not left half open.
				if (m_objEntry == null) {
					base.Close();
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}

				// The order matters: settings first, then the port, Unicode, command and property
				// objects that depend on them. The extended-font values are applied both before
				// and after the firmware and command setup. Any failure closes the base again.
				try {
					//Work area initialization process
					InitializeServiceSetting();
					//Various class initializations
					InitializeClassSetting();
					//Generate communication port object
					CreateCommInstance();
					//Generate the class for Unicode conversion
					InitializeUnicodeControl();
					//Generate the command control class
					CreateCommandInstance();
					//Initialize Property class
					InitializeProperties();
					//Set Property class by extended font value
					InitializeCommonPropertiesByExtentionFont();
					//Initialization for firmware update
					InitializeFirmware();
					//Command system initialization
					InitializeUsingCommand();
					//Set Property class by extended font value
					InitializePropertiesByExtentionFont();
				} catch (PosControlException e) {
					base.Close();
					throw e;
				}

				//Check health settings
				m_objServiceHelper.SetSupportCheckHealth(7);
				//Collaboration setting of ChechHealth GUI part
				m_objServiceHelper.ConfigCheckHealthDialog("POSPrinter Service", "Click [Print] button.", true, "Print");

				//Basic station value setting
				ResetDefaultStation();

				try {
					string strSoVersion = m_objXMLDeviceInfo.GetValue("POSPrinterVersion", "ServiceObjectVersion");
					// The version string is split by position: 1 digit for major, 3 for minor, and
					// the rest for build. For example, "1140001" gives 1.140.1. A shorter string
					// throws, and the open is then undone.
					CommonProperties.ServiceObjectVersion = new Version(int.Parse(strSoVersion.Substring(0, 1)), int.Parse(strSoVersion.Substring(1, 3)), int.Parse(strSoVersion.Substring(4)));

					String strDescription = m_objEntry.GetStringValue("DeviceDesc");
					String strUpdateYear = m_objXMLDeviceInfo.GetValue("POSPrinterVersion", "UpdatedYear");
					CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(strDescription, strUpdateYear);
				} catch (Exception e) {
					base.Close();
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}

				// The state is set to Idle only after every step above has succeeded.
				CommonProperties.State = ControlState.Idle;

				// Error event
				ErrorEvent += new DeviceErrorEventHandler(FireErrorEvent);

				//Set the device path with the port name defined in UPOSEntry if serial; if USB, set to "USB"
				if (m_objPortInitStruct.GetPortType() == 2) {
					// Port type 2 is reported as "USB". Every other type reports its configured
					// port name.
					DevicePath = "USB";
				}
				else {
					DevicePath = m_objPortInitStruct.GetPortName();
				}
			}
		}

		/// <summary>
		/// The Service Object is invalidated. The settable values of 
		/// the properties are initialized. The communication object 
		/// is also released.
		/// </summary>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Open not yet.</para>
		/// </exception>
		public override void Close() {
			lock (this) {
				//If Open is not executed
				CheckOpen();
				//If it has been acquired by Claim
				if (Claimed) {
					// A claimed device is released first so the port and the device lock are freed
					// before the instances they use are deleted.
					Release();
				}
				//Shutdown of additional processing modules
				jp.co.mivolix.uposcommon.apm.NativeAdditionalProcessingModule.Terminate();
				//Delete PageModeCommandControl instance
				DeletePageModeInstance();
				//Delete SetBitmapCommandCreator instance
				DeleteSetBitmapInstance();
				//Delete ImageCommandStruct instance
				DeleteImageCommandStruct();
				//Delete ImageDataStruct instance
				DeleteImageDataStruct();
				//Delete the class for Unicode conversion
				DeleteUnicodeControl();
				//Delete the command control class
				DeleteCommandInstance();
				//Item deletion for firmware update
				DeleteFirmware();
				//Delete Prop instance
				DeletePropInstance();
				//Delete communication port object
				DeleteCommInstance();
				//Delete instance
				DeleteOtherInstance();
				//The base instance is closed.
				base.Close();
				//Error event release
				ErrorEvent -= new DeviceErrorEventHandler(FireErrorEvent);
			}
		}

		/// <summary>
		/// Exclusive access right of printer is acquired.
		/// Enables output by client.
		/// </summary>
		/// <param name="iTimeout">Timeout</param>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : Parameter is illegal.</para>
		/// <para>Error code of the port : Opening or claiming the port is unsuccessful.</para>
		/// </exception>
		public override void Claim(int iTimeout) {
			lock (this) {
				//If Open is not executed
				CheckOpen();
				//If there is error in parameter
				if ((iTimeout != -1) && (iTimeout < 0)) {
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				//If it has been acquired by Claim
				if (Claimed) {
					// Claiming an already claimed device returns without reopening the port.
					return;
				}
				// Microsoft.PointOfService process
				base.Claim(iTimeout);
				try {
					//Port opening
					OpenPort();

					//Claim the printer
					ClaimDevice();
				} catch (Exception e) {
					// If opening the port or claiming the device fails, the base claim is undone
					// so the control does not stay claimed without a port.
					base.Release();
					throw e;
				}
			}
		}

		/// <summary>
		/// Exclusive access right of printer is released.
		/// Output from client is stopped.
		/// </summary>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Claim not yet.</para>
		/// </exception>
		public override void Release() {
			lock (this) {
				//If Open is not executed
				CheckOpen();
				//If it has not been acquired by Claim
				if (!Claimed) {
					// Unlike Claim, calling Release while not claimed throws instead of returning.
					throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal, 0);
				}
				//If DeviceEnable is True
				if (base.DeviceEnabled) {
					//Check for the presence of queue
					if (m_objDataQueue != null) {
						//Delete all queues
						m_objDataQueue.RemoveAll(true);
					}
					//All printer's lock is unlocked
					ClearAllPrinterLocks();
					//Change communication control to DISABLE
					DisableDevice();

					base.DeviceEnabled = false;

				}
				//Normal end process of driver should be put here
				ReleaseDevice();
				//Release port
				ClosePort();
				//Release the printer
				base.Release();
			}
		}

		#endregion

		#region ClearOutput method

		protected override void ClearOutputImpl() {
			//Deletion of queue
			if (m_objDataQueue != null) {
				m_objDataQueue.RemoveAll(true);
			}
			// The error response flag is reset.
            lock (m_objWaitErrorResponse) {
				// Setting the response to 12 and pulsing wakes any thread waiting for an error
				// response, so it does not keep blocking on output that has just been discarded.
				m_iErrorResponse = 12;
				Monitor.Pulse(m_objWaitErrorResponse);
            }
			//Clear of buffering data
			ClearBufferingData();
			//If a response event to next ClearOutput()/ResetStatistics() only is not created and it is neutralized
			m_bCreateResponseCommand = false;

			//Update Property class specified item
			if (m_objDataQueue == null ||
				(m_objDataQueue != null && m_objDataQueue.IsEmpty())) {	// When queue is empty or queue object does not exist
				lock (m_objProperties) {
					m_objProperties.SetState(2);
				}
                if (m_objConfirmState != null) {
                    m_objConfirmState.SetAsyncOutput(false);
                }
			} else {
				lock (m_objProperties) {
					m_objProperties.SetState(3);
				}
			}
			// The error level and error string are reset after every clear.
			m_objProperties.SetErrorLevel(1);
			m_objProperties.SetErrorString("");

			//All printer's lock is unlocked
			ClearAllPrinterLocks();
		}

		/// <summary>
		/// All printer's lock is unlocked.
		/// </summary>
		protected virtual void ClearAllPrinterLocks() {
		}

		#endregion

		#region CheckHealth Method and CheckHealthText Property

		/// <summary>
		/// Run the item of self diagnosis on the printer unit and exam the result.
		/// </summary>
		/// <param name="level">Checking level</param>
		/// <returns>Print results of diagnosis</returns>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Open not yet, Claim not yet, DeviceEnable is 0.</para>
		/// <para>ErrorCode.Illegal : Level except the range.</para>
		/// </exception>
		public override string CheckHealth(HealthCheckLevel level) {
			//If Open, Claim is not executed or DeviceENable is False ... Exception
			CheckOpenClaimEnable();

			//If the level is not supported
			if ((7 & (int)level) == 0) {
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}
			try {
				m_objServiceHelper.CheckHealth((int)level, this, this, this, this);
			} catch (PosControlException e) {
				throw e;
			} finally {
				// The text is copied in finally, so CheckHealthText shows the helper's result even
				// when the check throws.
				m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
			}

			return m_objProperties.GetCheckHealthText();
		}

		/// <summary>
		/// Results of self diagnosis execution are acquired by CheckHealth method
		/// </summary>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Open not yet.</para>
		/// </exception>
		public override string CheckHealthText {
			get {
				//If Open is not executed
				CheckOpen();

				return m_objProperties.GetCheckHealthText();
			}
		}

		#endregion

		#region DirectIO method

		/// <summary>
		/// Interface for dedicated control command
		/// </summary>
		/// <param name="command">Command classification</param>
		/// <param name="data">Integer parameter</param>
		/// <param name="obj">Object parameter</param>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Open not yet, Claim not yet, DeviceEnable is 0.</para>
		/// <para>ErrorCode.Illegal : Parameter is illegal.</para>
		/// <para>ErrorCode.Illegal : Function is not supported.</para>
		/// </exception>
		protected override void DirectIO(int command, ref int data, ref Object obj) {
			lock (this) {
				//Determine whether Open has been executed or not. And determine whether or not it has been claimed or whether DeviceEnable is TRUE or not.
				//If it is FALSE, the exception occurs.
				CheckOpenClaimEnable();

				// Every command needs a non-null object, including those that only use the integer
				// data.
				if (obj == null) {
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
				}

                switch (command) {
					case 100:
	                    if (!(obj is byte[])) {
			        throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
		            }
					// The output time is recorded before sending, which starts the window in which
					// FireResponseEvent forwards replies.
					m_lDirectIOOutputTime = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
					// Command 100 sends the bytes to the current station. Command 101 uses the
					// overload without a station and then refreshes the device properties.
					SendOutputCommand(m_objPrinterSetting.GetStation(), (byte[])obj, 1, true, false);
					break;

					case 101:
			        if (!(obj is byte[])) {
				        throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
	                }
					m_lDirectIOOutputTime = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
	                SendOutputCommand((byte[])obj, 1, false, false);
	                m_objDeviceSetting.UpdateProperties(null);
					break;

	                case 110:
	                    SetPanelSwitch(data);
		                break;

			        case 120:
				        RecoverError();
					    break;

	                case 200:
		                ExecuteFlashBitmap(data, obj);
			            break;

	                case 201:
		                ExecuteFlashBitmapColor(data, obj);
			            break;

	                case 3:
		                SetCode128Type(data);
			            break;

	                case 2:
		                SetBinaryConversionType(data);
			            break;

	                case 1:
		                // Command 1 returns the supported-function value through data.
		                data = GetSupportFunction();
			            break;

	                case 121:
		                ExecuteHardwareReset();
			            break;

	                // Command -92196 blocks the calling thread while the state is Busy, checking
	                // every 100 ms. The lock object is local, so nothing else can pulse it; the
	                // wait always ends by timeout. This runs while holding the instance lock.
	                case -92196:
		                object lockObject = new object();
		                lock(lockObject) {
                            while (State == ControlState.Busy) {
                                try {
                                    // Wait 100ms
                                    Monitor.Wait(lockObject, new TimeSpan(TimeSpan.TicksPerMillisecond * 100));
                                } catch (Exception) {
				        }
                    }
                }
                    break;

	                case 210:
		                DeleteNVImage(data);
			            break;

	                //Slip Paper Type Selection Settings
                    case 2000:
		                SelectSlipPaperType(data);
			            break;

		            case 400:
		            case 401:
		            case 402:
		            case 403:
		                ExecuteLabelCommand(command, data, obj);
			            break;

		            case 300:
			            SetSlipStation(data);
						break;

					case 800:
						RingBuzzerWithTime(data);
						break;

                    case 310:
                    case 500:
                    case 501:
                    case 600:
                    case 610:
			            // These commands are recognized but always rejected as unsupported.
			            throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);

	                case 1900:
						int[] i0 = new int[1];
						GetOfflineCondition(i0);
						// Command 1900 returns the offline condition through data.
						data = i0[0];
			            break;

					default:
			            throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
                }
			}
		}

		/// <summary>
		/// The port is reset and the power state is notified to the client.
		/// </summary>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : When Open not yet, Claim not yet, DeviceEnable is 0.</para>
		/// <para>ErrorCode.Illegal : Function is not supported by the interface.</para>
		/// </exception>
		protected virtual void ExecuteHardwareReset() {
			CheckOpenClaimEnable();
			// Only port types 1, 2, 3 and 5 can be reset. Any other type throws as unsupported.
			if (m_iXmlPortType == 3 || m_iXmlPortType == 5
					|| m_iXmlPortType == 2 || m_iXmlPortType == 1) {
				try {
					m_objPort.ResetPort();
				} catch (CommControlException e) {
					throw m_objUPOSExceptionCreator.CreatePosControlException(e);
				}
				try {
					// The slip selection goes back to -1 after a reset. Failures here are ignored
					// so the property update and power event still happen.
					m_objConfirmState.SetSlipSelect(-1);
				} catch (Exception) {
				}
				//The state of the device should be updated
				m_objDeviceSetting.UpdateProperties(null);
				//Response notification
				m_objResponseAnalyzer.FirePowerEvent(new NotifyPrinterResponse(NotifyPrinterResponse));
			}else{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}
		}
		#endregion

		#region PrintBarCode Method

		/// <summary>
		/// Print barcode on receipt
		/// </summary>
		/// <param name="station">Print station</param>
		/// <param name="data">Barcode data to be printed</param>
		/// <param name="symbology">Barcode symbol type</param>
		/// <param name="height">Barcode height (number of dots)</param>
		/// <param name="width">Barcode width</param>
		/// <param name="alignment">Barcode position</param>
		/// <param name="textPosition">HRI character position</param>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal : Parameter is illegally set.</para>
		/// <para>ErrorCode.Illegal : Described function is not supported.</para>
		/// <para>Error code of the barcode creation : The barcode command cannot be created.</para>
		/// </exception>
		protected override void PrintBarCode(PrinterStation station, String data, BarCodeSymbology symbology, int height, int width, Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition) {
			lock (this) {
				int csStation = (int)station;
				int csSymbology = (int)symbology;
				int csAlignment = (int)alignment;
				int csTextPosition = (int)textPosition;

				// An OpenDevice is confirmed.
				CheckOpenClaimEnable();
				// We perform during initialization.
				if (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false") {
					// An OpenDevice is confirmed.
					CheckInitialized();
				}

				// Check the state of the printer.
				int iPrinterIndex = GetStationIndex(csStation);
				// Verification of the bar code commands permission
				if (csStation == 1) {
					// Station value 1 is rejected for barcodes.
					throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				if (!GetCapBarCode(iPrinterIndex)) {
					throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
				}
				// Confirmation of the bar code commands permission of the page mode
				if (m_aobjPageMode[iPrinterIndex]!=null && m_aobjPageMode[iPrinterIndex].IsPageMode() && !CheckPageModePrintBarcode(iPrinterIndex)) {
					throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
				}

				// Check the validity of the specified parameter.
				int lParamHeight = height;
				int lParamWidth = width;
				int lParamAlignment = csAlignment;
				CheckPrintBarCodeParameter(iPrinterIndex, data, csSymbology, lParamHeight, lParamWidth, lParamAlignment, csTextPosition);

				// Unit conversion
				int iMapMode = m_objProperties.GetMapMode();
				// Map mode 1 values are used unchanged. Other map modes are converted to dots:
				// height with the Y resolution, width and alignment with the X resolution. Only
				// positive values are converted, so negative alignment constants pass through
				// unchanged.
				if (iMapMode != 1) {
					if (lParamHeight > 0) {
						lParamHeight = jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iPrinterIndex));
					}
					if (lParamWidth > 0) {
						lParamWidth = jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iPrinterIndex));
					}
					if (lParamAlignment > 0) {
						lParamAlignment = jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnitConversion.ConvertMapToDot(csAlignment, iMapMode, m_objCapStruct.GetPrintDpiX(iPrinterIndex));
					}
				}

				// Convert the encoding of the bar code
				byte [] abyData = null;
				try {
					abyData = ConvertBarCodeData(data, csSymbology);
				} catch (PosControlException) {
					// Any conversion failure is reported as an illegal data parameter.
					throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				// Output if the bar code instruction of the PageMode setting is allowed 
				if (m_aobjPageMode[iPrinterIndex]!=null && m_aobjPageMode[iPrinterIndex].IsPageMode()) {
					// In page mode the rotation comes from the page-mode direction and alignment
					// is passed as 0 to the creator. Alignment is given to
					// ExecutePageModePrintBarcode instead.
					BaseBarCodeCommandCreator objBarcode = CreateBarCodeInstance(iPrinterIndex, lParamHeight, lParamWidth, 0, csTextPosition, GetRotateModeFromPageModeDirection(iPrinterIndex));
					PrinterCommonProperties objProp = m_objProperties;
					objBarcode.SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iPrinterIndex));
					objBarcode.SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iPrinterIndex));
					objBarcode.SetPrintAreaX(objProp.GetStnLineWidth(iPrinterIndex));
					objBarcode.SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iPrinterIndex));
					//HRI Print area X
					if (csTextPosition != (int)BarCodeTextPosition.None) {
						// The HRI area width is the default character width times the number of
						// characters in data. For example, 12 characters at 12 dots each gives 144
						// dots.
						objBarcode.SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iPrinterIndex) * data.Length);
						objBarcode.SetHRIFontSizeY(objProp.GetStnLineHeight(iPrinterIndex));
					} else {
						objBarcode.SetHRIFontSizeX(0);
						objBarcode.SetHRIFontSizeY(0);
					}
					ExecutePageModePrintBarcode(iPrinterIndex, csSymbology, lParamAlignment, abyData, objBarcode);
					return;
				}

				int rotateMode = 1;
				bool bRotate90 = false;
				bool bOnlyAddBuf = false;
				bool bTrnBufferingPrint = false;

				//Fix regardless of the presence or absence of the rotation command (including NORMAL) 
				rotateMode = m_objProperties.GetRotateSpecial();

				if (m_aobjRotatePrint[iPrinterIndex]!=null && m_aobjRotatePrint[iPrinterIndex].IsRotateBarcode()) {
					rotateMode = m_aobjRotatePrint[iPrinterIndex].GetMode();
					if (m_aobjRotatePrint[iPrinterIndex].IsRotate90()) {
						bRotate90 = true;
					}
				}

				// Acquire RotateMode that proper to the present station etc.
				rotateMode = CheckRotatePrint(iPrinterIndex, rotateMode, false, false, true);

				// A rotation other than 1 without 90° rotation builds the command as buffer data
				// only. The mode is then set to 1, because the rotation is already in the command.
				if (bRotate90 == false && rotateMode != 1) {
					bOnlyAddBuf = true;
				}

				// Transaction buffering does not apply to 90° output.
				if (bRotate90 == false && m_aobjTransactionPrint[iPrinterIndex] != null) {
					bTrnBufferingPrint = true;
				}

				// From the bar code instruction instance, the instruction column is acquired by the method.
				// The creator of the instruction of the barcode.
				BarCodeCommandStruct objBarCodeCommand = null;
				try {
					BaseBarCodeCommandCreator objBarcode = CreateBarCodeInstance(iPrinterIndex, lParamHeight, lParamWidth, lParamAlignment, csTextPosition, rotateMode);
					PrinterCommonProperties objProp = m_objProperties;
					objBarcode.SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iPrinterIndex));
					objBarcode.SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iPrinterIndex));
					// For 90° output the printable area is swapped: the X axis uses the page
					// height and the Y axis uses the line width.
					if (bRotate90) {
						objBarcode.SetPrintAreaX(m_objCapStruct.GetMaxPageHeight(iPrinterIndex));
						objBarcode.SetPrintAreaY(objProp.GetStnLineWidth(iPrinterIndex));
					} else {
						objBarcode.SetPrintAreaX(objProp.GetStnLineWidth(iPrinterIndex));
						objBarcode.SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iPrinterIndex));
					}
					//HRI Print area X
					if (csTextPosition != (int)BarCodeTextPosition.None) {
						objBarcode.SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iPrinterIndex) * data.Length);
						objBarcode.SetHRIFontSizeY(objProp.GetStnLineHeight(iPrinterIndex));
					} else {
						objBarcode.SetHRIFontSizeX(0);
						objBarcode.SetHRIFontSizeY(0);
					}

					objBarCodeCommand = objBarcode.CreateBarCodeCommand(csSymbology, abyData, bOnlyAddBuf);

					if (bOnlyAddBuf) {
						rotateMode = 1;
					}
				} catch (PrintBarCodeException e) {
					throw new PosControlException(e.GetMessage(), ErrorCode.Illegal, e.GetErrorCode(), e);
				} catch (IllegalParameterException e) {
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}

				if (bRotate90) {
					//Default printing if the printing instruction is in Page mode setting and setting is allowed even at the time of a 90 ° rotation command
					PrintSidewayBarCode(iPrinterIndex, objBarCodeCommand,rotateMode);
				} else {
					// Retrun PrintBarCode if the instruction of the printing.
					PrintNormalBarCode(iPrinterIndex, objBarCodeCommand.GetCommand(), rotateMode, bTrnBufferingPrint);

					// Statistical information update processing
					jp.co.mivolix.upos.core.v1_14_0001m.stat.StatisticsPrintStruct objStats = new jp.co.mivolix.upos.core.v1_14_0001m.stat.StatisticsPrintStruct(iPrinterIndex);
					objStats.SetCharPrintedCount(objBarCodeCommand.GetHeight(),
												objBarCodeCommand.GetWidth(),
												m_objCapStruct.GetDefaultCharHeight(iPrinterIndex),
												m_objCapStruct.GetDefaultCharWidth(iPrinterIndex), 
												m_objPrinterSetting.GetLineSpacing());
					objStats.SetBarCodePrintedCount(1);
					// Inside a transaction, statistics are buffered with the transaction instead
					// of being sent at once.
					if (!bTrnBufferingPrint) {
						m_objServiceHelper.SetPrintData(objStats);
					} else {
						// Buffering of statistical information update
						m_aobjTransactionPrint[iPrinterIndex].IncrementPrintData(objStats);	
					}
					objStats = null;
				}
			}
		}
		#endregion

		#region PrintBitmap Method

		/// <summary>
		/// The graphic image file corresponding in nv which was created with the tool accompanied by a driver is printed. 
		/// Or graphic image file in Windows format can be printed.
		/// </summary>
		/// <param name="station">Print station</param>
		/// <param name="fileName">Graphic image file name</param>
		/// <param name="width">Bitmap width</param>
		/// <param name="alignment">Bitmap position</param>
		/// <exception cref="PosControlException">
		/// <para>ErrorCode.Illegal    : Parameter is illegal.</para>
		/// <para>ErrorCode.Illegal    : When the printer isn’t capable of doing this.</para>
		/// <para>ErrorCode.Illegal    : The printer state is illegal.</para>
		/// </exception>
		protected override void PrintBitmap(PrinterStation station, String fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment) {
			lock (this) {
				int csStation = (int)station;
				int csWidth = (int)width;
				int csAlignment = (int)alignment;

				CheckOpenClaimEnable();
		
				int iPrinterIndex = GetStationIndex(csStation);

				// Station value 1 is rejected for bitmaps, as it is for barcodes.
				if (csStation == 1) {
					throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				// Confirmation of the bitmap commands permission
				if (!GetCapBitmap(iPrinterIndex)) {
					throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
				}
				// Confirmation of the bitmap commands permission of the page mode
				if (m_aobjPageMode[iPrinterIndex]!=null && m_aobjPageMode[iPrinterIndex].IsPageMode() && !CheckPageModePrintBitmap(iPrinterIndex)) {
					throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
				}

				// Check the validity of the specified parameter.
				if (fileName == null || fileName.Length == 0) {
					throw new PosControlException("The file type is different.", ErrorCode.Illegal, 1004);
				}
				// With gradation type 1, 90° bitmap rotation and page mode are both rejected as an
				// illegal printer state.
				if (m_iGradationType == 1) {
					if ((m_aobjRotatePrint[iPrinterIndex]!=null && m_aobjRotatePrint[iPrinterIndex].IsRotate90()) && m_aobjRotatePrint[iPrinterIndex].IsRotateBitmap()) {
						throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
					}
					if (m_aobjPageMode[iPrinterIndex] != null && m_aobjPageMode[iPrinterIndex].IsPageMode()) {
						throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
					}
				}

				int paramWidth = csWidth;
				int paramAlignment = csAlignment;
				CheckBitmapParameter(iPrinterIndex, paramWidth, paramAlignment, false);

				// Unit conversion
				int iMapMode = m_objProperties.GetMapMode();
				int iDotPerInch = m_objCapStruct.GetPrintDpiX(iPrinterIndex);
				// For 90° bitmap rotation, or page-mode directions 2 and 4, the Y resolution is
				// used for the conversion because the bitmap width then runs along the Y axis.
				if (m_aobjRotatePrint[iPrinterIndex] != null && m_aobjRotatePrint[iPrinterIndex].IsRotate90() && m_aobjRotatePrint[iPrinterIndex].IsRotateBitmap()) {
					iDotPerInch = m_objCapStruct.GetPrintDpiY(iPrinterIndex);
				}
				// PageModeset
				bool bPageMode = false;
				if (m_aobjPageMode[iPrinterIndex]!=null && m_aobjPageMode[iPrinterIndex].IsPageMode()) {
					bPageMode = true;
					int iDirection = m_objProperties.GetPageModePrintDirection(iPrinterIndex);
					if (iDirection == 4 || iDirection == 2) {
						iDotPerInch = m_objCapStruct.GetPrintDpiY(iPrinterIndex);
					}
				}

				if (iMapMode != 1) {
					if (paramWidth > 0) {
						paramWidth = jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnitConversion.ConvertMapToDot(csWidth, iMapMode, iDotPerInch);
					}
					if (paramAlignment > 0) {
						paramAlignment = jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnitConversion.ConvertMapToDot(csAlignment, iMapMode, iDotPerInch);
					}
				}
				// This conversion starts again from the original width with the X resolution and
				// overwrites the width converted just above.
				if (iMapMode != 1) {
				if (paramWidth > 0) {
						paramWidth = jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnitConversion.ConvertMapToDot(csWidth, iMapMode, m_objCapStruct.GetPrintDpiX(iPrinterIndex));
					}
				}

				// Processing in the PageMode setting
				if (bPageMode) {
					ExecutePageModePrintFileBitmap(iPrinterIndex, fileName, paramWidth, paramAlignment);
					return;
				}

				int rotateMode = 1;
				bool bRotate90 = false;
				bool bTrnBufferingPrint = false;

				if (m_aobjRotatePrint[iPrinterIndex]!=null && m_aobjRotatePrint[iPrinterIndex].IsRotateBitmap()) {
					rotateMode = m_aobjRotatePrint[iPrinterIndex].GetMode();
					if (m_aobjRotatePrint[iPrinterIndex].IsRotate90()) {
						bRotate90 = true;
					}
				}

				// Acquire RotateMode that proper to the present station etc.
				rotateMode = CheckRotatePrint(iPrinterIndex, rotateMode, false, true, false);

				if (bRotate90 == false && m_aobjTransactionPrint[iPrinterIndex] != null) {
					bTrnBufferingPrint = true;
				}

				// The image print command is acquired.
				BasePrintBitmap objBitmap = (BasePrintBitmap)(new jp.co.mivolix.upos.core.v1_14_0001m.pntr.image.ImageControlFactory().CreatePrintBitmap(m_objXMLDeviceInfo));
				// Only gradation-capable bitmap objects get the gradation type.
				if (objBitmap is BaseBitmapGradation) {
					((BaseBitmapGradation)objBitmap).SetGradationType(m_iGradationType);
				}

				byte[] abyData = GetPrintBitmapCommand(iPrinterIndex, ImageDataType.FileName, fileName, null, Opos.PointOfService.PrintBitmapType.SPACE_INVALID, paramWidth, paramAlignment, objBitmap, rotateMode);
 
				// It returns the PrintBitmap in the instruction of the printing.
				if (bRotate90) {
					// Do 90 degrees rotation print
					PrintSidewayBitmap(iPrinterIndex, objBitmap, rotateMode);
					return;
				}
				// Default printing
				try {
					PrintNormalBitmap(iPrinterIndex, abyData, rotateMode, bTrnBufferingPrint);
					// Statistical information update processing
					if (!bTrnBufferingPrint) {
						//  Send data request
						m_objServiceHelper.SetPrintData(m_objPrintStruct);
			} else {
						m_aobjTransactionPrint[iPrinterIndex].IncrementPrintData(m_objPrintStruct);
					}
				} catch(PosControlException e) {
					throw e;
				} finally {
					// The print statistics are cleared in every case, so the next print starts
					// without old counts.
					m_objPrintStruct = null;
				}
			}
		}

		#endregion

		#endregion
	}
}
