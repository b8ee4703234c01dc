using System;
using Microsoft.PointOfService;
using System.Collections;
using System.Drawing.Imaging;
using System.Threading;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.firm;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
using System.Windows.Forms;

using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	/// <summary>
	/// <para>This class controls POSPrinter.</para>
	/// <para>When actual POSPrinter type is determined, class that actually controls POSPrinter inherit this class.</para>
	/// </summary>
	public abstract partial class CommonPrinterService
		 : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic 
	     , BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties
	     , BaseNotifyFirmProcess, BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		#region FireOposEvent Methods
		/// <summary>
		///	Firing event.
		/// </summary>
		/// <param name="objEvent">OPOS event class.</param>
		public virtual void FireOposEvent(object objEvent)
		{
			// OutputComplete returns the service to Idle only when no queued print data remains,
			// so a completion arriving while later jobs are queued leaves State and the
			// async-output flag unchanged.
			if(objEvent is OutputCompleteEventArgs)
			{
				if(m_objDataQueue != null)
				{
					lock(m_objDataQueue)
					{
						if(m_objDataQueue.IsEmpty())
						{
							//OPOS object
							this.SetErrorEventProperties(JposConst.JPOS_S_IDLE, OposConst.PTR_EL_NONE, "");
							
							//Confirm Printer object
							if(m_objConfirmState != null)
							{
								m_objConfirmState.SetAsyncOutput(false);
							}
						}
					}
				}
				else
				{
					//OPOS object
					this.SetErrorEventProperties(JposConst.JPOS_S_IDLE, OposConst.PTR_EL_NONE, "");
					
					//Confirm Printer object
					if(m_objConfirmState != null)
					{
						m_objConfirmState.SetAsyncOutput(false);
					}
				}

				base.QueueEvent((OutputCompleteEventArgs)objEvent);
			}
			else if (objEvent is DeviceErrorEventArgs)
			{
				// Setting m_iErrorResponse under this lock pairs with the wait in
				// WaitErrorEventResponse; FireErrorEvent and ClearOutputImpl take the same lock
				// before pulsing.
				lock(m_objWaitErrorResponse)
				{
					// With the device disabled no error event is queued, so the response is set to
					// a value other than -1 to let a waiting WaitErrorEventResponse return at once
					// instead of waiting for an answer that never comes.
					if(false == base.DeviceEnabled)
					{
						m_iErrorResponse = 11;
						base.CommonProperties.State = ControlState.Idle;
						
						//Confirm Printer object
						if(m_objConfirmState != null)
						{
							m_objConfirmState.SetAsyncOutput(false);
						}
						return;
					}
					// -1 marks a pending operator reply; it stays until FireErrorEvent stores the
					// handler's ErrorResponse or ClearOutputImpl stores Clear.
					m_iErrorResponse = -1;
				}
				base.QueueEvent((DeviceErrorEventArgs)objEvent);
			}

			//FlagWhenIdle
			this.FireFlagWhenIdleEvent(m_objProperties.GetFlagWhenIdle());
		}

		/// <summary>
		/// <para>This method blocks until there is a response.</para>
		/// </summary>
		public virtual void WaitErrorEventResponse()
		{
			bool bFlagWhenIdle;
			
			lock(m_objWaitErrorResponse)
			{
				// The loop re-checks after every wake because Monitor.Wait can return without a
				// new response; an interrupted wait simply waits again.
				while (m_iErrorResponse == -1)
				{
					try
					{
                        Monitor.Wait(m_objWaitErrorResponse);
                    }
                    catch (ThreadInterruptedException)
                    {
                        continue;
                    }
				}
				// Clear discards all queued data and may return the service to Idle; any other
				// reply only resets the processing count and leaves queued data in place.
				if (m_iErrorResponse == (int)ErrorResponse.Clear)
				{
					// The queue lock is taken while m_objWaitErrorResponse is still held.
					lock(m_objDataQueue)
					{
						m_objDataQueue.RemoveAll(true);
						m_objDataQueue.ResetProcessingCount();
					
						//OPOS object
						//To avoid repeating State of Error, other condition is necessary
						if(m_objDataQueue.IsEmpty())
						{
							this.SetErrorEventProperties(JposConst.JPOS_S_IDLE, OposConst.PTR_EL_NONE, "");

							//Confirm Printer object
							if(m_objConfirmState != null)
							{
								m_objConfirmState.SetAsyncOutput(false);

								//FlagWhenIdle
								bFlagWhenIdle = m_objProperties.GetFlagWhenIdle();
								this.FireFlagWhenIdleEvent(bFlagWhenIdle);
							}
						}
					}
				}
				else
				{
					if(m_objDataQueue != null)
					{
						m_objDataQueue.ResetProcessingCount();
					}
				}
			}
		}
		#endregion

		#region Method

	    /// <summary>
	    /// <para>PrinterSetting information is stored in DeviceSetting.</para>
	    /// </summary>
	    /// <param name="iStationIndex">An index that shows a station.</param>
	    /// <param name="printerSetting">Setting class at the time of POSPrinter open.</param>
	    public virtual void UpdateDeviceSetting(int iStationIndex, BasePrinterSetting printerSetting)
	    {
		    m_objDeviceSetting.UpdateStationProperty(printerSetting, iStationIndex);

		    //Store station information in operation.
		    m_iLastSelectStation = iStationIndex;
		    
		    if (printerSetting == null)
		    {
			    //Each properties information
			    m_objPrinterSetting.UpdateProperties(null);
		    }
		    m_objPrinterSetting.SetStation(iStationIndex);
		    
		    //Switch InternalCharset at the time of open start.
		    if (printerSetting == null)
		    {
			    try
			    {
				    int iStnLineChars = m_objProperties.GetStnLineChars(iStationIndex);
				    int[] iFont = this.GetLineCharsList(iStationIndex);
				    // The last entry of the line-chars list is treated as the largest. A request
				    // of zero, a negative one or one above that largest raises Illegal, which the
				    // catch below swallows, leaving the font unchanged.
				    if ((iStnLineChars <= 0) || (iStnLineChars > iFont[iFont.Length - 1]))
					{    
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				    }
				    int iLoop = 0;
				    int iLineChars = iStnLineChars;
				    // The first list entry not below the request is chosen. With a list of 42, 56
				    // and a request of 48, LineChars becomes 56 and the font index 1. Because the
				    // request never exceeds the last entry, the loop always breaks.
				    for (iLoop = 0; iLoop < iFont.Length; iLoop++)
				    {
					    if (iFont[iLoop] >= iStnLineChars)
					    {
						    iLineChars = iFont[iLoop];
						    break;
					    }
				    }
				    m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iLoop);
				    m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
				    this.SetCharcterFontInfo(iStationIndex);
			    }
			    catch (PosControlException)
			    { 
					//For the time of Claim is executed, it continues processing though PropertyInitializeFail occurs, 
					//To the target position, an exception is supposed to be unnecessary.
			    }
		    }
		    else
		    {
			    // Station -1 means the station stored in the setting; station 1 is replaced by the
			    // current slip selection.
			    if (iStationIndex == -1)
			    {
				    iStationIndex = printerSetting.GetStation();
			    }
			    if (iStationIndex == 1)
			    {
				    iStationIndex = m_objPrinterSetting.GetSlipSelection();
			    }
			    // A setting whose station is -1 keeps the current font index.
			    if (printerSetting.GetStation() != -1)
			    {
				    m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(printerSetting.GetFontIndex());
			    }
			    this.SetCharcterFontInfo(iStationIndex);
		    }
	    }
	    #endregion

		#region FireErrorEvent Methods
		/// <summary>
		/// <para>An event which occurs when an error generated.</para>
		/// </summary>
		// The handlers ErrorEvent keeps and FireErrorEvent calls (the field stood in none of the pieces).
		private DeviceErrorEventHandler al;

		public override event DeviceErrorEventHandler ErrorEvent 
		{
			add {this.al += value;}
			remove {this.al -= value;}
		}

		/// <summary>
	    ///	Firing Error event.<para>
	    ///	When setting the default handler, the default error processing 
	    ///	is performed by raising the event.</para>
	    /// </summary>
		/// <param name="dataSource">Event source.</param>
		/// <param name="e">Error information.</param>
		public virtual void FireErrorEvent(object dataSource, DeviceErrorEventArgs e)
		{
			// Handlers run first so that they can set e.ErrorResponse before it is stored and the
			// waiting thread is woken.
			if(this.al != null)
			{
				this.al(dataSource, e);
			}

			lock(m_objWaitErrorResponse)
			{
				m_iErrorResponse = (int)e.ErrorResponse;
				Monitor.Pulse(m_objWaitErrorResponse);
			}
		}
		#endregion

		#region StatusUpdateEvent

		protected override void PreFireEvent(StatusUpdateEventArgs e) {
			// The idle flag is cleared as the idle event is fired, so one FlagWhenIdle request
			// yields one StatusUpdate.
			if (e.Status == JposPrinterConst.PTR_SUE_IDLE) {
				m_objProperties.SetFlagWhenIdle(false);
			}
		}
		#endregion

		#region FireEvent Methods
		/// <summary>
		/// <para>Event firing at the time of change of FlagWhenIdle.</para>
		/// </summary>
		/// <param name="bFlagWhenIdle">True : Enable/False : Disable</param>
		protected virtual void FireFlagWhenIdleEvent(bool bFlagWhenIdle)
		{
			// The idle event is queued only when the flag is set, State is Idle and the device is
			// enabled.
			if (true == bFlagWhenIdle &&
				State == ControlState.Idle && 
				true == base.DeviceEnabled)
			{
				StatusUpdateEventArgs objIdleEvent = new StatusUpdateEventArgs(JposPrinterConst.PTR_SUE_IDLE);
                QueueEvent(objIdleEvent);
			}
		}

		/// <summary>
		/// <para>FireResponseEvent.</para>
		/// </summary>
		/// <param name="byData">Claiming data.</param>
		protected virtual void FireResponseEvent(byte byData)
		{
			// Responses are ignored unless CheckInitializeProgress returns 2 for the current reset
			// counter.
			if (m_objPrinterInit.CheckInitializeProgress(m_iResetCounter) != 2)
			{
				return;
			}
			// Times are in milliseconds, since a tick is 100 ns and 10000 ticks make 1 ms.
			// Responses are forwarded only within m_iXMLDirectIOEventTimeout ms of the last
			// DirectIO 100 or 101 output: sent at 5000 ms with a 3000 ms timeout, a response at
			// 8001 ms is dropped.
			if (m_lDirectIOOutputTime + m_iXMLDirectIOEventTimeout < DateTime.Now.Ticks / 10000)
			{
				//PrintDataDirectIO
				return;
			}
			// A slip selection of 1120 suppresses response events.
			if(m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1120)
			{
				//PrintDataDirectIO
				return;
			}

			bool bOutputEvent = false;
			// Bit 0x80000 of the other-function flags forces response events; without it an XML
			// output-complete type of 2 suppresses them.
			if((m_objPrinterInit.GetOtherFunction() & 
				           (0x80000)) != 0)
			{    
				bOutputEvent = true;
			}
			else 
			{
				if (m_iXmlOutputCompleteType != 2)
				{
					//PrintData:Data is sent each.	
					bOutputEvent = true;
				}
			}
			if (bOutputEvent == true)
			{
				DirectIOEventArgs objDirect = new DirectIOEventArgs(0, 0, byData);
				QueueEvent(objDirect);
			}

		}

		/// <summary>
		/// <para>FireResponseEvent.</para>
		/// </summary>
		/// <param name="abyData">Data to receive.</param>
		protected virtual void FireResponseEvent(byte[] abyData)
		{
			if (m_objPrinterInit.CheckInitializeProgress(m_iResetCounter) != 2)
			{
				return;
			}
			if (m_lDirectIOOutputTime + m_iXMLDirectIOEventTimeout < System.DateTime.Now.Ticks / 10000)
			{
				//PrintDataDirectIO
				return;
			}
			if(m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1120)
			{
				//PrintDataDirectIO
				return;
			}

			bool bOutputEvent = false;
			if((m_objPrinterInit.GetOtherFunction() & 
				(0x80000)) != 0)
			{  
				bOutputEvent = true;
			}
			else 
			{
				if (m_iXmlOutputCompleteType != 2)
				{
					//PrintData:Data is sent each.	
					bOutputEvent = true;
				}
			}
			if (bOutputEvent == true)
			{
				// Each received byte is queued as its own DirectIO event with the byte as the
				// object.
				for(int iCounter = 0 ; iCounter < abyData.Length ; iCounter ++)
				{
					DirectIOEventArgs objDirect = new DirectIOEventArgs(0, 0, abyData[iCounter]);
					QueueEvent(objDirect);
				}
			}
		}

		/// <summary>
		/// <para>Set the argument for event firing then fire an event.<br/>
		/// Fire an event if it is necessary.</para>
		/// </summary>
		/// <param name="iState">ControlState name to set in common properties.</param>
		/// <param name="iLevel">Error level to set in common properties.</param>
		/// <param name="strErrorString">Error string to set in common properties.</param>
        protected virtual void SetErrorEventProperties(int iState, int iLevel, string strErrorString)
		{
			// Holding m_objProperties keeps State, ErrorLevel and ErrorString consistent with each
			// other for readers that take the same lock.
			lock(m_objProperties)
			{
				base.CommonProperties.State = (ControlState)iState;
				m_objProperties.SetErrorLevel(iLevel);
				m_objProperties.SetErrorString(strErrorString);
			}
		}
		#endregion

		#region CheckPrinterState Methods
		/// <summary>
		/// <para>Confirm whether designated station is available or not.</para>
		/// </summary>
		/// <param name="iStationIndex">Station index.</param>
		protected virtual void ConfirmStation(int iStationIndex)
		{
			if (false == this.GetCapPresent(iStationIndex))
			{
				throw new PosControlException("The specified station is not mounted.", ErrorCode.Illegal, 1003);
			}
		}
		#endregion

		#region SetCharcterFontInfo Methods
		/// <summary>
		/// <para>Acquire font information of journal station according to CapConfigDefinition.</para>
		/// </summary>
		protected virtual void SetJrnCharcterFontInfo()
		{
		}

		/// <summary>
		/// <para>Acquire font information of receipt station according to CapConfigDefinition.</para>
		/// </summary>
		protected virtual void SetRecCharcterFontInfo()
		{
		}
		/// <summary>
		/// <para>Acquire font information of slip station according to CapConfigDefinition.</para>
		/// </summary>
		protected virtual void SetSlpCharcterFontInfo()
		{
		}
		#endregion

		#region UpdateMaxMinProperties Methods

		/// <summary>
		/// <para>Update RecLinesToPaperCut.</para>
		/// </summary>
		protected virtual void UpdateRecLinesToPaperCut()
		{
			// -1 is reported when neither the station nor the XML gives a line spacing.
			int RecLinesToPaperCut = -1;

			const int iStationIndex = 0;
			int iLineSpacing = m_aobjStationSetting[iStationIndex].GetLineSpacing();
			
			//When LineSpacing is 0, the default value read from XML is used.
			if(iLineSpacing == 0)
			{
				iLineSpacing = m_iXmlRecLineSpacing;
			}
			
			if (iLineSpacing != 0)
			{
				int iDistance = m_objCapStruct.GetDistanceHeadToCutter(iStationIndex);
				// Ceiling division: 250 dots at a spacing of 30 gives 8 remainder 10, so 9 lines.
				RecLinesToPaperCut = iDistance / iLineSpacing;
				if (iDistance % iLineSpacing != 0)
				{
					RecLinesToPaperCut ++;
				}
				int iFontIndex = m_aobjStationSetting[iStationIndex].GetFontIndex();
				CharacterInformationStruct CharInfo;
				CharInfo = m_objCapStruct.GetFontInfo(iFontIndex, iStationIndex);

				if(CharInfo != null)
				{
					int iRecLinesToPaperCut = iDistance / CharInfo.GetHeight();
					if(iDistance % CharInfo.GetHeight() != 0)
					{
						iRecLinesToPaperCut ++;
					}
					// When spacing is below the character height, height governs: 250 dots with a
					// height of 24 gives 10 remainder 10, so 11 lines.
					if(iLineSpacing < CharInfo.GetHeight())
					{
						RecLinesToPaperCut = iRecLinesToPaperCut;
					}
				}
			}
			m_objProperties.SetRecLinesToPaperCut(RecLinesToPaperCut);
		}

		/// <summary>
		/// <para>Update <OPOS Property 
		/// Xref="Mivolix.OPOS.POSPrinter.SidewaysMaxChars"/>.</para>
		/// </summary>
		/// <param name="iStationIndex">Station.</param>
		protected virtual void UpdateSidewaysMaxChars(int iStationIndex)
		{
			int SidewaysMaxChars = 0;
			int m_CharWidth = m_aobjStationSetting[iStationIndex].GetCurrentCharWidth();
			// Sideways characters run along the page height: 1600 dots of height at a width of 12
			// gives 133.
			SidewaysMaxChars
				= this.GetMaxPageHeight(iStationIndex, false) / m_CharWidth;

			//Not support, SidewaysMaxChars = 0					
			if (!GetCapLeft90(iStationIndex))
			{
				// Only CapLeft90 is checked here; the branch below can still run when only
				// CapRight90 is true and replace this zero.
				SidewaysMaxChars = 0;
			}

			//When slip font is double high and double width, SidewaysMaxChars * 2
			if (GetCapLeft90(iStationIndex) || GetCapRight90(iStationIndex))
			{
				if (iStationIndex == 1 || iStationIndex == 3)
				{
					if (this.m_bIsSlipRotateFontType == true)
					{
						int DevideNumber = 1;

						// Rotate font type 1 uses the width of font 1 and doubles the numerator:
						// 1600 * 2 / 24 gives 133. Otherwise the font 0 width is used undoubled.
						if (m_iSlipRotateFontType == 1)
						{
							m_CharWidth = m_objCapStruct.GetFontInfo(1, iStationIndex).GetWidth();
							DevideNumber = 2;
						}
						else
						{
							m_CharWidth = m_objCapStruct.GetFontInfo(0, iStationIndex).GetWidth();
						}
						SidewaysMaxChars = (this.GetMaxPageHeight(iStationIndex, false) * DevideNumber) / m_CharWidth;
					}
				}
			}
			m_objProperties.SetStnSidewaysMaxChars(SidewaysMaxChars,iStationIndex);
		}
		#region UpdateSidewaysMaxLines
		/// <summary>
		/// <para>Update <OPOS Property 
		/// Xref="Mivolix.OPOS.POSPrinter.SidewaysMaxLines"/>.</para>
		/// </summary>
		/// <param name="iStationIndex">Station.</param>
		protected virtual void UpdateSidewaysMaxLines(int iStationIndex)
		{
			int specLineSpacing = m_objProperties.GetStnLineSpacing(iStationIndex);
			int lineWidth = m_objProperties.GetStnLineWidth(iStationIndex);
			int lineHeight = m_aobjStationSetting[iStationIndex].GetCurrentCharHeight();
			int distLmarginBase = m_objCapStruct.GetBaseLineDots(iStationIndex);

			// Spacing is raised to the character height so rotated lines never overlap.
			if (specLineSpacing < lineHeight)
			{
				specLineSpacing = lineHeight;
			}
			if (((lineWidth - distLmarginBase) % specLineSpacing) != 0)
			{
				lineWidth = ((lineWidth - distLmarginBase) / specLineSpacing) + 1;
			}
			else
			{
				lineWidth = ((lineWidth - distLmarginBase) / specLineSpacing);
			}

			//Not support, SidewaysMaxLines = 0					
			if (!GetCapLeft90(iStationIndex))
			{
				lineWidth = 0;
			}

			m_objProperties.SetStnSidewaysMaxLines(lineWidth,iStationIndex);
		}
		#endregion
	#endregion

		#region Check State
		/// <summary>
		/// <para>Determine whether the object is closed or not.</para>
		/// </summary>
		protected virtual void CheckOpen()
		{
			this.VerifyState(false, false);
		}
		/// <summary>
		/// <para>Determine whether the object is open and has the exclusive use right access or not.</para>
		/// </summary>
		protected virtual void CheckOpenClaim()
		{
			this.VerifyState(true, false);
		}
		/// <summary>
		/// <para>OPOS. Determine whether the object is open or not, has the exclusive use right access or not, and validity or not.</para>
		/// </summary>
		protected virtual void CheckOpenClaimEnable()
		{
			this.VerifyState(true, true);
		}
		#endregion
		#region Character Conversion

		/// <summary>
		/// <para> It changes from the Unicode code to internal character 
		/// code and the internal map according to CapConfigDefinition" to return   </para>
		/// </summary>
		/// <param name="iCharacterSet">Unicode code</param>
		protected virtual int GetInternalCharConst(int iCharacterSet)
		{
			// -1 means the character set has no internal mapping.
			int iConst = -1;
			if (m_objInternalCharList != null &&
				m_objInternalCharList.ContainsKey(iCharacterSet))
			{    
				iConst = (int)m_objInternalCharList[iCharacterSet];
			}
			return iConst;
		}

		/// <summary>
		/// <para>Internal character list is added.</para>
		/// </summary>
		/// <param name="iCharacterSet">Character code</param>
		/// <param name="iInternalConst">Character map constructor</param>
		protected virtual void AddInternalCharList(int iCharacterSet,
			int iInternalConst)
		{
			if (null == m_objInternalCharList)
			{
				m_objInternalCharList = new Hashtable(0);
			}
			// The first mapping added for a character set wins; a later duplicate is ignored
			// rather than raising the exception Hashtable.Add would throw.
			if (m_objInternalCharList[iCharacterSet] == null)
			{
				m_objInternalCharList.Add(iCharacterSet,
					iInternalConst);
			}
		}
		
		/// <summary>
		/// <para>Internal character list is set </para>
		/// </summary>
		protected virtual void SetInternalCharList()
		{
			//Domestic character set of OPOS is corresponded to Unicode
			//Check only character map set here.
			AddInternalCharList(932, 8);
			AddInternalCharList(936, 15);
			AddInternalCharList(949, 13);
			AddInternalCharList(863, 1);
			AddInternalCharList(865, 9);
		}

		/// <summary>
		/// <para>Empty internal character list.</para>
		/// </summary>
		protected virtual void ClearInternalCharList()
		{
			if (null != m_objInternalCharList)
			{
				m_objInternalCharList.Clear();
				m_objInternalCharList = null;
			}
		}

		#endregion
		#region Implementation of UPOS method
		#region Public Method
		/// <summary>
	    ///	<para>For using the device, it is necessary to open with Open method.</para>
	    /// <para>If the initial processing fails, a PosControlException is 
	    /// occurred.</para>
	    /// </summary>
	    ///<exception cref="PosControlException">
	    /// <para>PosControlException which causes are different depends on its  
	    /// code.</para>
	    /// <para>XML description contents are wrong--the Failure</para>
	    /// <para>The device to connect is wrong.--the NoService</para>
	    /// <para>The firmware have a problem with initial process. --the Failure</para>
	    /// <para>Applying resource could not --the Failure</para></exception>
		public override void Open()
		{
			lock(this)
			{
				base.Open();
				// LogicalName saving
				this.m_strLogicalName = base.GetConfigurationProperty("LogicalName");
			
				//Receive value of devicecategory from Shim layer
				if (m_objServiceHelper != null)
				{
					// m_iDevelopmentStart is carried over whenever the helper already exists, and
					// the value last saved is reapplied after a new helper is created.
					m_iDevelopmentStartTmp = m_objServiceHelper.m_iDevelopmentStart;
				}
				if (m_objServiceHelper == null)
				{
					m_objServiceHelper = new CommonServiceHelper(this.CommonProperties);
				}
				m_objServiceHelper.m_iDevelopmentStart = m_iDevelopmentStartTmp;

				//ImageCommandControl
				if (null == m_objImageCommandControl)
				{
					m_objImageCommandControl = new ImageCommandControl();
				}
			
				// UPOSEntry creation
				m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
				// Every failure path from here calls base.Close, so a failed Open leaves the
				// service closed.
				if (null == m_objEntry)
				{
					base.Close();
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}

				// XML analysis
				try
				{
					this.InitializeServiceSetting();
				
					//Table initialization
					this.InitializeClassSetting();
				
					//Comm instance making
					this.CreateCommInstance();

					this.InitializeUnicodeControl();
				}
				catch(PosControlException e)
				{
					base.Close();
					throw e;
				}

				try
				{
					this.CreateCommandInstance();
					this.InitializeProperties();
					
					//Common device and Extention device are both supported.
					//AFter InitializeCommonProperties is called, CommonDevice overwrite Extention Device.
					//After InitializeProperties is called, Extention Device overwrite CommonDevice.
					this.InitializeCommonPropertiesByExtentionFont();

					// Firmware initialisation sits between the two font passes, so extension-font
					// properties are applied after it and after the command set is chosen.
					this.InitializeFirmware();
					this.InitializeUsingCommand();
					this.InitializePropertiesByExtentionFont();
				}
				catch(PosControlException e)
				{
					base.Close();
					throw e;
				}
				// CheckHealth default setting
				m_objServiceHelper.SetSupportCheckHealth(7);
				m_objServiceHelper.ConfigCheckHealthDialog("POSPrinter Service", "Click [Print] button.", true, "Print");

				this.ResetDefaultStation();

				// POS for .NET property setting
				try
				{
					string strServiceObjectVersion;
					string strKitchenPrinterDesc;
					string strUpdatedYear;

					//ServiceObjectVersion
					strServiceObjectVersion = this.m_objXMLDeviceInfo.GetValue("POSPrinterVersion", "ServiceObjectVersion");
					// The version string is split as one digit, three digits and the rest: a
					// string of 1012003 gives 1.12.3. A shorter or non-numeric string throws and
					// is reported through the catch below.
					this.CommonProperties.ServiceObjectVersion 
						= new Version( Convert.ToInt32(strServiceObjectVersion.Substring(0, 1))
						             , Convert.ToInt32(strServiceObjectVersion.Substring(1, 3))
						             , Convert.ToInt32(strServiceObjectVersion.Substring(4)));
        		
					//ServiceObjectDescription
					strKitchenPrinterDesc = m_objEntry.GetStringValue("DeviceDesc");
					strUpdatedYear = this.m_objXMLDeviceInfo.GetValue("POSPrinterVersion", "UpdatedYear");
					this.CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(strKitchenPrinterDesc, strUpdatedYear);
				}
				catch(Exception  e)
				{
					base.Close();
					// PropertyInitializeFailDefinition
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}

				//State
				base.CommonProperties.State = ControlState.Idle;
				
				//ErrorEvent set
				base.ErrorEvent += new DeviceErrorEventHandler(this.FireErrorEvent);

				//Update DevicePath
				if (m_objPortInitStruct.GetPortType() == 2)
				{
					//Update DevicePath
					this.DevicePath = "USB";
				}
				else
				{
					this.DevicePath = m_objPortInitStruct.GetPortName();
				}
			}
		}

	    /// <summary>
	    /// <para>After the device is available, it is necessary to close it with
	    /// Close method. </para>
	    /// </summary>
	    /// <exception cref="PosControlException">With code Failure,the 
	    /// PosControlException occurs at closed state.</exception>
		public override void Close()
		{
			lock(this)
			{
				// Release runs before any instance is deleted, while the port and command objects
				// it uses still exist.
				this.CheckOpen();
				// exclusive use right release
				if (base.Claimed)
				{
					//Common method -Release()- calls overwritten Release() of this-class.
					this.Release();
				}
				//Instance delete
				this.DeletePageModeInstance();
				this.DeleteSetBitmapInstance();
				this.DeleteImageCommandStruct();
				this.DeleteImageDataStruct();
				this.DeleteUnicodeControl();
				this.DeleteCommandInstance();
				this.DeleteFirmware();
				this.DeletePropInstance();
				this.DeleteCommInstance();
				this.DeleteOtherInstance();
				//State change
				base.Close();
				base.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(this.FireErrorEvent);
			}
		}

	    /// <summary>
	    /// <para>Claim method seek the exclusive use right to access the device. </para>
	    /// </summary>
	    /// <param name="iTimeout">timeout duration</param>
	    /// <exception cref="PosControlException">
	    /// <para>PosControlException which causes are different depends on code.</para>
	    /// <para>The access to the COM port cannot be achieved. --the Failure</para>
	    /// <para>The access to the USB port cannot be achieved. --the Failure</para></exception>
		public override void Claim(int iTimeout)
		{
			lock(this)
			{
				this.CheckOpen();

				// -1 means wait without limit; any other negative timeout is illegal.
				if (iTimeout != -1 && iTimeout < 0)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				//If it is already Claim is finished, it ends immediately.
				if (base.Claimed)
				{
					return;
				}

				//To the highest level
				base.Claim(iTimeout);

				// Exclusive use right seeking and port open
				try
				{
					// The port is opened before the device is claimed. On any failure the base
					// claim is undone, so Claimed stays false.
					OpenPort();
					ClaimDevice();
				}
				catch (Exception e)
				{
					//Temporality return
					base.Release();
					throw e;
				}
			}
		}

	    /// <summary>
	    /// <para>Release method is to release the exclusive right that was 
	    /// acquired in Claim method. </para>
	    /// </summary>
	    /// <exception cref="PosControlException">
	    /// <para>PosControlException which causes are different depends on code.</para>
	    /// <para>the processing ended without can acquire the exclusive use right.-- the Illegal</para></exception>
		public override void Release()
		{
			lock (this)
			{
				this.CheckOpen();

				if (false == base.Claimed)
				{
					throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal, 0);
				}

				// An enabled device has its queued output discarded, its locks cleared and is
				// disabled before the claim is released.
				if(base.DeviceEnabled)
				{
					if (m_objDataQueue != null)
					{
						m_objDataQueue.RemoveAll(true); 
					}
					ClearAllPrinterLocks();
					DisableDevice();
					base.DeviceEnabled = false;
				}
		
				ReleaseDevice();
				ClosePort();
				//Common method calls Shim layer.
				base.Release();
			}
		}
		#endregion //OPOSPrinter method
		#region clear method

		/// <summary>
		/// clear performance of print data
		/// </summary>
		protected override void ClearOutputImpl()
		{
			if (m_objDataQueue != null)
			{
				m_objDataQueue.RemoveAll(true);                    
			}
			// Storing Clear wakes a thread blocked in WaitErrorEventResponse and makes it clear
			// the queue as well.
			lock(m_objWaitErrorResponse)
			{
				m_iErrorResponse = (int)ErrorResponse.Clear;
				Monitor.Pulse(m_objWaitErrorResponse);
			}
			this.ClearBufferingData();
			m_bCreateResponseCommand = false;

			// State becomes Busy only if data was queued again after the removal above.
			if (m_objDataQueue == null ||
				(m_objDataQueue != null && m_objDataQueue.IsEmpty()))
			{
				lock(m_objProperties)
				{
					m_objProperties.SetState(JposConst.JPOS_S_IDLE);
				}
				// confirm printer 
				if (m_objConfirmState != null)
				{
					m_objConfirmState.SetAsyncOutput(false);
				}
			}
			else
			{
				lock(m_objProperties)
				{
					m_objProperties.SetState(JposConst.JPOS_S_BUSY);
				}
			}
			m_objProperties.SetErrorLevel(OposConst.PTR_EL_NONE);
			m_objProperties.SetErrorString("");
			this.ClearAllPrinterLocks();
		}

		/// <summary>
		/// For printing processing of OPOSPrinter, all locks are cleared.
		/// </summary>
		protected virtual void ClearAllPrinterLocks()
		{
		}
		#endregion
		#region CheckHealth

		/// <summary>
		/// <para>CheckHealth method is for confirming whether the device is normal.</para>
		/// </summary>
		/// <param name="level"></param>
		/// <returns>CheckHealth character sequence</returns>
	    /// <exception cref="PosControlException">
	    /// <para>PosControlException which causes are different depends on code.</para>
	    /// <para>Confirm that the CheckHealth function should be --the Illegal</para></exception>
		public override string CheckHealth(HealthCheckLevel level)
		{
			this.CheckOpenClaimEnable();
			//CheckHealth
			int iCheckHealthSupport = 7;
			// Levels are tested as bits against the mask 7; a level sharing no bit with it is
			// rejected.
			if((iCheckHealthSupport & (int)level) == 0)
			{    
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}
		 
			try
			{
				m_objServiceHelper.CheckHealth((int)level, this , this , this , this);
			}
			catch(PosControlException e)
			{
				throw e;
			}
			finally
			{
				// The health text is copied even when CheckHealth throws, so CheckHealthText shows
				// the latest result.
				m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
			}			
			return m_objProperties.GetCheckHealthText();
		}
		/// <summary>
		/// <para>Save the result strings of the CheckHealth method execution.</para>
		/// </summary>
	    /// <exception cref="PosControlException">
	    /// <para>PosControlException which causes are different depends on code.</para>
	    /// <para>PosControlException according to the property processing method of Shim layer
	    /// , processing is change</para></exception>
		public override string CheckHealthText
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCheckHealthText();
			}
		}
		#endregion
		#region DirectIO
		/// <summary>
		/// A method used according to the manufacturer-specific requirement.
		/// When it is executed by unexecutable device, a PosControlException occurs.
		/// </summary>
		/// <param name="command">Command number for implementation-dependent device operation.</param>
		/// <param name="data">Additional integer parameter for specified directIO</param>
		/// <param name="obj">Additional parameter for directIO</param>
		protected override void DirectIO(int command, ref int data, ref object obj)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				// A null object is rejected for every command, including those that use only the
				// integer.
				if (null == obj)
				{
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				switch (command)
				{
						#region Send data
					case 100:
						if (!(obj is byte[]))
						{
							throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
						}
						// The time is recorded in milliseconds to open the response window checked
						// in FireResponseEvent.
						this.m_lDirectIOOutputTime = DateTime.Now.Ticks / 10000;
						this.SendOutputCommand(this.m_objPrinterSetting.GetStation(),(byte[])obj, 1, true, false);
						break;

					case 101:
					{
						if (!(obj is byte[]))
						{
							throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
						}
						this.m_lDirectIOOutputTime = DateTime.Now.Ticks / 10000;
						// Command 101 sends without a station and then resets the device setting,
						// as a hardware reset does.
						this.SendOutputCommand((byte[])obj, 1, false, false);
						// Initialization
						m_objDeviceSetting.UpdateProperties(null);
						break;
					}
						#endregion
						#region Panel switch
					case 110:
						this.SetPanelSwitch(data);
						break;
					
						#endregion
						#region Error processing
					case 120:
						this.RecoverError();
						break;
					case 210:
						this.DeleteNVImage(data);
						break;

					case 400:
					case 401:
					case 402:
					case 403:
						this.ExecuteLabelCommand(command, data, obj);
						break;
					case 300:
						this.SetSlipStation(data);
						break;
					case 200:
						this.ExecuteFlashBitmap(data, obj);
						break;
					case 201:
						this.ExecuteFlashBitmapColor(data, obj);
						break;
					case 3:
						this.SetCode128Type(data);
						break;
					case 2:
						this.SetBinaryConversionType(data);
						break;
					case 1:
						// Command 1 returns its result through the data argument.
						data = this.GetSupportFunction();
						break;
					
					case 800:
						this.RingBuzzerWithTime(data);
						break;

						#endregion

					case 1900:
					{
						// A one-element array carries the offline condition back from
						// GetOfflineCondition.
						int[] aiOfflineCondition = new int[1];
						this.GetOfflineCondition(aiOfflineCondition);
						data = aiOfflineCondition[0];
						break;
					}

					case 2000:
						this.SelectSlipPaperType(data);
						break;

					case 310:
					case 500:
					case 501:
					case 600:
					case 610:
						throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
					
					case 121:
						this.ExecuteHardwareReset();
						break;

					// objWait is local, so nothing pulses it; each Wait is a timed sleep of 100000
					// ticks, that is 10 ms. The call polls State until it leaves Busy, holding
					// lock(this) throughout.
					case -92196:
					{
						object objWait = new object();
						
						lock(objWait)
						{
							while (ControlState.Busy == this.State)
							{
								try
								{
									Monitor.Wait(objWait,new TimeSpan(100000));
								}
								catch(Exception)
								{
								}
							}
						}
						
						break;
					}
					default:
						throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
				}
			}
		}

		/// <summary>
		/// <para>When you execute hardwarereset, the printer is reset forciby</para>
		/// </summary>
		protected virtual void ExecuteHardwareReset()
		{
			this.CheckOpenClaimEnable();
			// Hardware reset is supported only for port types 1, 2, 3 and 5; other types raise
			// Illegal.
			if ((m_iXmlPortType == 3) ||
				(m_iXmlPortType == 5) ||
				(m_iXmlPortType == 2) ||
				(m_iXmlPortType == 1))
			{
				try
				{
					m_objPort.ResetPort();
				}
				catch (CommControlException e)
				{
					throw m_objUPOSExceptionCreator.CreatePosControlException(e);
				}
				try
				{
					// A failure to reset the slip selection does not stop the reset.
					m_objConfirmState.SetSlipSelect(-1);
				}
				catch(Exception)
				{
				}

				//SetDeviceSetting
				m_objDeviceSetting.UpdateProperties(null);

				//ResponseAnalyzer Power event generation
				m_objResponseAnalyzer.FirePowerEvent(
					new NotifyPrinterResponse(NotifyPrinterResponse));
			}
			else
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}
		}
		#endregion
		#endregion
	}
}
