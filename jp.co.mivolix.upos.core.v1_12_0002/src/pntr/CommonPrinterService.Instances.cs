namespace jp.co.mivolix.upos.core.v1_12_0002.pntr {
	using System;
	using System.IO;
	using System.IO.Ports;
	using System.Reflection;
	using System.Threading;
	using System.Runtime.Remoting;
	using Microsoft.PointOfService;
	using Opos.PointOfService.BasicShimServiceObjects;
	using jp.co.mivolix.pos.comm.v4_0001;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.upos.core.v1_12_0002.firm;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr.nv;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
	using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
	using UnitConversion = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnitConversion;
	
	/// <summary>
	///  POS printer core driver common class.
	/// </summary>
	/// <remarks>
	/// virtual method set
	/// </remarks>
	unsafe public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive,
							BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener,
							Service.jp.co.mivolix.upos.BaseGetConfirmState {

		///////////////////////////////////////////////////////////////////////
		// utitity method to set value
		///////////////////////////////////////////////////////////////////////

		protected virtual void SetLineChars( int iStationIndex, int iLineChars ) {

			// The list is read as ascending: its last entry is the widest width allowed, and the
			// loop below takes the first entry that is at least the requested width.
			int[] aiXmlLineChars = GetLineCharsList( iStationIndex );

			// Since the parameter is invalid, return an error.
			if ( iLineChars <= 0
				|| iLineChars > aiXmlLineChars[aiXmlLineChars.Length - 1] ) {
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
													1004);
			}

			// The width is rounded up to the nearest listed width, and its position in the list
			// becomes the font index. With a list of {42, 56}, a request of 50 stores 56 with font
			// index 1, and a request of 42 stores 42 with font index 0.
			int index = 0;
			int value = iLineChars;

			// The range check above means an entry always matches when the list is ascending, so
			// index stays below the list length.
			for ( index = 0; index < aiXmlLineChars.Length; ++index ) {
				if ( aiXmlLineChars[index] >= iLineChars ) {
					value = aiXmlLineChars[index];
					break;
				}
			}

			m_objPrinterSetting.GetStationSettingObject( iStationIndex ).SetFontIndex( index );
			m_objProperties.SetStnLineChars( value, iStationIndex );

			// Change printing conditions.
			SetCharcterFontInfo( iStationIndex );
		}
		
		/// <summary>
		/// The list is returned as a copy, so callers that change it leave the stored list as it
		/// is.
		/// </summary>
		protected virtual int[] GetLineCharsList( int iStationIndex ) {
			// If you live in an environment in which there is no font, this method overrides it.
			return (int[])m_objProperties.GetStnLineCharsList( iStationIndex ).Clone();
		}
		
		protected virtual int GetLineHeight( int iStationIndex ) {
			return m_objProperties.GetStnLineHeight( iStationIndex );
		}
		
		protected virtual void SetLineHeight( int iStationIndex, int iLineHeight ) {

			// Whether line height is proper or not
			if( iLineHeight <= 0 )
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
													1004);
			
		}
		
		protected virtual int GetLineSpacing( int iStationIndex ) {

			int LineSpacing = m_objProperties.GetStnLineSpacing( iStationIndex );

			return( LineSpacing );
		}
		
		protected virtual void SetLineSpacing( int iStationIndex, int iLineSpacing ) {
			SetLineSpacing( iStationIndex, iLineSpacing, true );
		}

		/// <summary>
		/// With performCheck false the value is stored exactly as given, with no range check.
		/// </summary>
		protected virtual void SetLineSpacing( int iStationIndex, int iLineSpacing , bool performCheck ) {

			if( performCheck ) {
				int lineSpaceMax = 0;
				// Whether it is in a range
				if( iLineSpacing < m_objCapStruct.GetLineSpacingMin(iStationIndex) ) {
					// A value below the minimum is rejected, but a value above the maximum is
					// clamped to the maximum without any error.
					throw new PosControlException( "Parameter is illegal.", ErrorCode.Illegal,
												   1004 );
				}
				lineSpaceMax = m_objCapStruct.GetLineSpacingMax(iStationIndex);
				if( iLineSpacing > lineSpaceMax) {
					iLineSpacing = lineSpaceMax;
				}
			}
			m_objProperties.SetStnLineSpacing( iLineSpacing, iStationIndex );

			// Change printing conditions.
			m_aobjStationSetting[iStationIndex].SetLineSpacing( iLineSpacing );
			SetPrinterSetting( iStationIndex );
			
		}
		
		/// <summary>
		/// The stored width is in dots. With bConvert set and a MapMode other than Dots, it is
		/// converted using the station's horizontal print resolution.
		/// </summary>
		protected virtual int GetLineWidth( int iStationIndex, bool bConvert ) {

			int width = m_objProperties.GetStnLineWidth( iStationIndex );

			if( bConvert ){
				int mapmode = m_objProperties.GetMapMode();
				if( mapmode != (int)MapMode.Dots ){

					// Acquire a resolution
					int resolution = m_objCapStruct.GetPrintDpiX(iStationIndex);

					// Convert it into the unit refer to MapMode Property
					width = UnitConversion.ConvertDotToMap( width, mapmode, resolution );

				}
			}
			
			return( width );
		}
		
		/// <summary>
		/// The capability value is in dots and is converted to MapMode units just as in
		/// GetLineWidth.
		/// </summary>
		protected virtual int GetMaxPageHeight( int iStationIndex, bool bConvert ) {

			int length = m_objCapStruct.GetMaxPageHeight( iStationIndex );

			if( bConvert ){
				int mapmode = m_objProperties.GetMapMode();
				if( mapmode != (int)MapMode.Dots ){

					// Acquire a resolution
					int resolution = m_objCapStruct.GetPrintDpiY(iStationIndex);

					// Convert it into the unit refer to MapMode Property
					length = UnitConversion.ConvertDotToMap( length, mapmode, resolution );
				}
			}

			return( length );
		}

		protected virtual bool GetNearEnd( int iStationIndex ) {
			return m_objProperties.GetStnNearEnd( iStationIndex );
		}

		protected virtual int GetSidewaysMaxChars( int iStationIndex ) {
			return m_objProperties.GetStnSidewaysMaxChars( iStationIndex );
		}

		/// <summary>
		/// This returns 0 whenever the station cannot rotate Left90, whatever value the properties
		/// hold.
		/// </summary>
		protected virtual int GetSidewaysMaxLines( int iStationIndex ) {

			/* Return 0 if sideways printing is not supported */
			if( !GetCapLeft90(iStationIndex) ){
				return 0;
			}

			return m_objProperties.GetStnSidewaysMaxLines( iStationIndex );
		}

		/// <summary>
		/// Rotation is converted from array of int to array of enum.
		/// </summary>
		/// <param name="aiRotationList">Rotation list</param>
		/// <returns>Converted Rotation List</returns>
		protected virtual Rotation[] ConvertArrayToRotationList( int[] aiRotationList ) {

			// The result always has the same length as the input. An unknown value is not dropped:
			// its slot keeps the array's default enum value.
			Rotation[] arotRotationList
				= new Rotation[aiRotationList.Length];

			for ( int i = 0; i < aiRotationList.Length; ++i ) {
				switch ( aiRotationList[i] ) {
				default:
					continue;
				case (int)Rotation.Normal:
					arotRotationList[i] = Rotation.Normal;
					continue;
				case (int)Rotation.Right90:
					arotRotationList[i] = Rotation.Right90;
					continue;
				case (int)Rotation.Left90:
					arotRotationList[i] = Rotation.Left90;
					continue;
				case (int)Rotation.Rotate180:
					arotRotationList[i] = Rotation.Rotate180;
					continue;
				}
			}

			return arotRotationList;
		}
		/// <summary>
		/// With no assembly name, the type is loaded by name in the current context. Otherwise it
		/// is created through Activator from the named assembly and unwrapped.
		/// </summary>
		protected virtual Object CreateInstance( String strClassName, String strAssemName ) {

			Object objInstance = null;
			if( strAssemName == null || strAssemName.Equals( "" )) {
				Type t = Type.GetType( strClassName );
				ConstructorInfo[] ci = t.GetConstructors();
				ParameterInfo[] pi = ci[0].GetParameters();
				Type[] types = new Type[pi.Length];
				for( int i = 0; i < pi.Length; i++ ) {
					types[ i ] = pi[ i ].ParameterType;
				}
				objInstance = t.GetConstructor( types ).Invoke( new Object[]{} );
			} else {
				ObjectHandle instanceHandle = null;
				instanceHandle = Activator.CreateInstance( strAssemName, strClassName );
				Object o = instanceHandle.Unwrap();
				objInstance = o;
			}

			return objInstance;
		}

		/// <summary>
		/// Release device.<br />
		/// </summary>
		protected virtual void ReleaseDevice () {

			// Error recovery runs first because it reads m_objConfirmState, which
			// DeleteResponseInstance sets to null further down.
			ReleaseRecoverError();

			m_objServiceHelper.SuspendRecoverFromFirmwareProcess();

			DeleteStatistics();

			// The output thread and queue are torn down before the response instances, because the
			// output object was opened with the response analyzer.
			DeleteOutputInstance();

			DeleteInitInformation();

			DeleteResponseInstance();

			ClearBufferingData();

			string uposVer = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
			// m_bInitialized is cleared only when the version string is "false".
			if(uposVer == "false"){
				 m_bInitialized=false;
			}
		}

		protected virtual void ReleaseRecoverError() {

			if( m_objConfirmState != null ){
				int ErrStat = m_objConfirmState.GetPrinterPropStruct().GetErrorState();
				// Recovery is tried only for these two error states. A failure is ignored so that
				// the release can still finish.
				if( ErrStat == 5002 || ErrStat == 5003 ) {	// RP_FAILURE || RP_OFFLINE

					try {
						RecoverError();
					}
					catch( PosControlException ){
					}
				}
			}

		}

		/// <summary>
		/// Port settings<br />
		/// </summary>
		/// <returns></returns>
		protected virtual void OpenPort () {

			try {
				// The USB serial mode has to be set before the port is opened.
				if (m_objPort is PortControl_USBSerialCompatible) {
					((PortControl_USBSerialCompatible)m_objPort).SetUSBSerialMode(m_bUSBSerialCompatible);
				}
				m_objPort.OpenPort();
			}
			catch ( CommControlException e ) {
				// Every failed open adds to the claim error count before the port error is
				// converted.
				m_iClaimErrorCount ++;
				throw m_objUPOSExceptionCreator.CreatePosControlException( e );
			}

		}

		protected virtual void ClosePort () {

			// Closing the port and deleting the port reservation are tried separately. If closing
			// fails, the reservation is still removed.
			try {
				m_objPort.ClosePort();
			}
			catch ( CommControlException ) {
				// If you don’t exist in port, you cannot press the port.   You can only port you didn’t open.
			}
			try {
				m_objPort.DeletePortReserveObject( this );
			}
			catch( CommControlException ) {
				// You cannot memory free the port you doesn’t live in.   You can only memory free the port you have entered.
			}
		}
		
		/// <summary>
		/// Initializing device<br />
		/// </summary>
		protected virtual void InitializeDevice () {

			CreateResponseInstance();

			InitializePrinter();

			string uposVer = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
			// The output thread and queue are created here only when the version string is "true".
			if(uposVer == "true"){
				CreateOutputInstance();
			}
		}

		
		/// <summary>
		/// Create a printer state check instance, printer initialization instance , printer response analysis instance
		/// </summary>
		protected virtual void CreateResponseInstance() {
			try {
				// Printer state check instance creation
				m_objConfirmState = (BasePrinterState)PrinterStateFactory.CreateInstance( m_objEntry, m_strPhysicalDeviceName );

				// When I’ve got nothing, it’s an error
				if( m_objConfirmState == null ) {
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0 );
				}

				m_objConfirmState.SetBatteryMode(m_iXmlBatteryMode);
				m_objConfirmState.SetUsbSerialMode(m_bUSBSerialCompatible);

				// Printer response analysis instance creation
				m_objResponseAnalyzer = ResponseAnalyzerFactory.CreateInstance( m_objPort, m_strXmlResAnalyzeClass, m_strXmlResAnalyzeClassAssem );

				// When I’ve got nothing, it’s an error
				if( m_objResponseAnalyzer == null ) {
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0 );
				}
				m_objResponseAnalyzer.SetStateAnalyze(m_objConfirmState);

				// The endorse font mode is set on the port before the initialization instance is
				// created on that port.
				if (m_objPort is PortControl_USBSerialCompatible) {
					((PortControl_USBSerialCompatible)m_objPort).EndorseFontMode = m_bEndorseFont;
				}
				// Printer initialization instance creation
				m_objPrinterInit = PrinterInitializeFactory.CreateInstance( m_objPort, m_strXmlInitClass, m_strXmlInitClassAssem );

				// When I’ve got nothing, it’s an error
				if( m_objPrinterInit == null ) {
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService, 0 );
				}

				// Printer specifications confirmation
				PrinterStateCapStruct psCap = m_objPrinterInit.GetPrinterStateCapStruct();

				// The state checker gets the capabilities reported by the initialization instance.
				// InitializePrinter passes them again once initialization has run.
				m_objConfirmState.SetPrinterCapStruct( psCap );
				
			} catch( IllegalParameterException e ){
				throw new PosControlException( e.GetMessage(), (ErrorCode)(-1), e );
			}
		}

		/// <summary>
		/// Delete a printer state check instance, printer initialization instance , printer response analysis instance
		/// </summary>
		protected virtual void DeleteResponseInstance() {
			if( m_objPrinterInit != null ){
				// These listeners are removed with new delegate instances. This works because
				// delegates compare equal when they share a target and a method.
				m_objPrinterInit.RemovePrinterInitializeListener( new NotifyInitComplete( NotifyInitComplete ));
				PrinterInitializeFactory.DeleteInstance( m_objPort );
				m_objPrinterInit = null;
			}

			//If a printer response analysis instance was created, delete it
			if( m_objResponseAnalyzer != null ){
				m_objResponseAnalyzer.RemovePrinterResponseListener( new NotifyPrinterResponse( NotifyPrinterResponse ));
				ResponseAnalyzerFactory.DeleteInstance( m_objPort );
				m_objResponseAnalyzer = null;
			}
			
			//If you create a printer state confirmation instance, delete it
			if( m_objConfirmState != null ){
				PrinterStateFactory.DeleteInstance( m_objConfirmState );
				m_objConfirmState = null;
				// Deleting the state checker also sets the current slip index back to 1.
				m_iCurrentSlipIndex = 1;
			}
		}
		
		/// <summary>
		/// Single control initialization process
		/// </summary>
		protected virtual void InitializePrinter() {

			string uposVer = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
			try {
				//Initialize information settings
				SetInitInformation();
				if(uposVer == "true"){
					//Printer initialization
					m_objPrinterInit.InitializeDevice();
	
					PrinterStateCapStruct psCap = m_objPrinterInit.GetPrinterStateCapStruct();
					m_bOfflineCommandExecute = psCap.GetOfflineCommandExecuteFunction();
					m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);
				}
				//Create a printer response analysis instance and it joins in an event
				m_objResponseAnalyzer.AddPrinterResponseListener( new NotifyPrinterResponse( NotifyPrinterResponse ), true);
				m_objPrinterInit.AddPrinterInitializeListener( new NotifyInitComplete( NotifyInitComplete ));
			} catch( PosControlException e ){
				//Status does not establish connection -2
				m_iClaimErrorCount ++;
				try {
					// We get non-busy -1
					m_objConfirmState.ConfirmCondition( -1 );
				} catch( IllegalParameterException ex ){
					throw new PosControlException( ex.GetMessage(), (ErrorCode)(-1), ex );
				} catch( PrinterStateException ex ){
					if (ex.GetErrorCode() != -2
							&& ex.GetErrorCode() != 2004) {
						// When offline command execution is on, error 201 rethrows the original
						// initialization exception instead of the state error.
						if (m_bOfflineCommandExecute && ex.GetErrorCode() == 201) {
							throw e;
						}
						throw m_objUPOSExceptionCreator.CreatePosControlException( ex, false );
					}
				}

				//The last ASB check
				int lastASB = m_objPrinterInit.GetLastASB();
				int lastInkASB = m_objPrinterInit.GetLastInkASB();
				// Int32.MinValue is taken to mean there is no last ASB, so the detailed ASB check
				// is skipped.
				if( lastASB != Int32.MinValue) {
					try {
						m_objConfirmState.CheckDetailsOfASB( lastASB, lastInkASB );
					} catch( PrinterStateException ex ){
						if(m_bOfflineCommandExecute && ex.GetErrorCode() == 201){
							throw e;
						}
						throw m_objUPOSExceptionCreator.CreatePosControlException( ex, false );
					}
				}

				//After the error ended, initialization ends
				// After it is shut off  throw when the error continues
				throw e;
			}

			try {
				if(uposVer == "true"){
					// Get the printer specifications.
					PrinterStateCapStruct psCap = m_objPrinterInit.GetPrinterStateCapStruct();

					// This replaces the capability structure given to the state checker in
					// CreateResponseInstance with the one read after InitializeDevice.
					m_objConfirmState.SetPrinterCapStruct( psCap );
				}
			} catch( IllegalParameterException e ){
				throw new PosControlException( e.GetMessage(), (ErrorCode)(-1), e );
			}

		}

		/// <summary>
		/// Initialize initialize information
		/// </summary>
		/// <remarks>
		/// Can override
		/// </remarks>
		protected virtual void SetInitInformation(){

			// All of these settings must be handed over before the initialization instance's
			// InitializeDevice runs, and InitializePrinter calls this method first for that
			// reason.
			m_objPrinterInit.SetInitializeTimeout( m_iXmlInitializeResponseTimeout );

			m_objPrinterInit.SetInitializeThreadTime( m_iXmlInitThreadTime );
            
  			m_objPrinterInit.CheckDetailInformation( m_bXmlSupportStats );

			if( m_bXmlUsedNVRAM ){
				m_objPrinterInit.SetNVImageSetting( m_strLogicalName, m_iXmlNVRAMLevel );
			}

			//Switch0Set
			m_objPrinterInit.SetDeviceSetting( 7, m_iXmlMemorySwitch );

			//Output buffer size setting
			m_objPrinterInit.SetDeviceSetting( 13, m_iXmlOutputBufferSize );

			// The setting bytes go in this order: the initialization command, then the download
			// image data, then the slip reverse eject command if a slip station is present.
			MemoryStream ms = new MemoryStream();
			try {
				//Drawer initialization command, loading external images
				if( m_abyInitializeCommand != null ){
					byte[] abtCmd = m_abyInitializeCommand;
					ms.Write( abtCmd, 0, abtCmd.Length );
				}

				//Download external image data
				byte[] abtImg = GetDownloadImageData();
				ms.Write( abtImg, 0, abtImg.Length );

				if( GetCapPresent( 1 ) ){
					//Seeting of whether Slip print is pressed (default is 1 to stop pressing)
					byte[] abtEjct = m_aobjCommandSetter[1].GetCommandSlipReverseEject( m_bXmlSlpReverseEject );
					byte[] abtrEject = abtEjct;
					ms.Write( abtrEject, 0, abtrEject.Length );
				}
			} catch( IOException ){
			}

			// The buffer is sent whether or not writing it threw an IOException, so a partial
			// buffer can be passed on.
			m_objPrinterInit.SetPrinterSetting( ms.ToArray() );

			//Buffer size setting of the sending image data
			if( m_objDeviceSetting != null ){
				// The transmit image size from the device settings is used once and then cleared.
				// Without device settings, 128 is used instead.
				m_objPrinterInit.SetNullDataSize( m_objDeviceSetting.GetTransmitImageSize(), false );
				m_objDeviceSetting.ClearTransmitImageSize();
			}else{
				m_objPrinterInit.SetNullDataSize( 128, true );
			}
		}

		/// <summary>
		/// Delete initialize information
		/// </summary>
		protected virtual void DeleteInitInformation(){

			if( m_objPrinterInit != null ){
				m_objPrinterInit.SetNVImageSetting( "", 0 );
				m_objPrinterInit.SetPrinterSetting( new byte[0] );
				// -1 marks each of these device settings as cleared.
				int iDel = -1;
				m_objPrinterInit.SetDeviceSetting( 6, iDel );
				m_objPrinterInit.SetDeviceSetting( 1, iDel );
				m_objPrinterInit.SetDeviceSetting( 2, iDel );
				m_objPrinterInit.SetDeviceSetting( 3, iDel );
			}
		}

		protected virtual void CreateOutputInstance() {

			try {
				// Everything is created only while no output thread exists, so a repeated call
				// leaves the current thread, queue and output object in place.
				if (m_objAsyncThread == null) {
					// Printer output data class creation
					m_objOutputToPrinter = (BaseOutputToPrinter)CreateInstance( m_strXmlOutputClass, m_strXmlOutputClassAssem );

					// When I’ve got nothing, it’s an error
					if( m_objOutputToPrinter == null ) {
						throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
					}

					// Bit 0x4000 of the printer's other-function flags tells the output object
					// whether buffer clear is supported.
					m_objOutputToPrinter.SetSupportedBufferClear(
						(m_objPrinterInit.GetOtherFunction() & 0x4000) == 0x4000 );

					// Each instance configuration
					m_objOutputToPrinter.Open( m_objPort, this, m_objResponseAnalyzer );
					m_objOutputToPrinter.SetCreateExceptionClass( m_objUPOSExceptionCreator );

					// Created a non-busy thread class instance asynchronously.

					// Print data class creation
					m_objDataQueue = new AsyncDataQueue();

					// When I’ve got nothing, it’s an error
					if( m_objDataQueue == null ) {
						throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
					}

					// Since it is registered in a semaphore in 10 type the print data list, specify a upper limit size
					m_objDataQueue.SetMaxProcessingSize( m_iXmlAsyncProcessingSize );

					// Thread class instance creation
					m_objAsyncThread = (AsyncThread)CreateInstance( m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem );

					// When I’ve got nothing, it’s an error
					if( m_objAsyncThread == null ) {
						throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
					}

					// Each instance configuration
					m_objAsyncThread.SetInstance( m_objOutputToPrinter, this, null, m_objDataQueue );

					// It starts, and a thread is done to state standby.
					m_objAsyncThread.Start();
					// The thread is started and then suspended right away, so it waits until
					// output is queued and resumed.
					m_objAsyncThread.SuspendThread();
					}
			} catch( Exception e ) {
				// Any failure, including a failed cast of a created instance, is reported as a
				// PosControlException with code -1.
				throw new PosControlException( e.Message, (ErrorCode)(-1), e );
			}
		}

		protected virtual void DeleteOutputInstance() {

			// The queue is emptied first, so the thread picks up no further data while it is being
			// stopped.
			if( m_objDataQueue != null ) {
				m_objDataQueue.RemoveAll( true );
				m_objDataQueue = null;
			}
			if( m_objAsyncThread != null ) {
				// This waits up to twice m_lXmlTransmitTimeout milliseconds for the state to
				// become Idle, checking every 25 ms. A timeout of 5000 allows up to 10000 ms, or
				// about 400 checks. The thread is stopped after the wait whether or not Idle was
				// reached.
				long nowTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				object syncThreadStop = new object();
				lock( syncThreadStop ) {
					while( nowTime + m_lXmlTransmitTimeout * 2 >= DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond ) {
						if( CommonProperties.State == ControlState.Idle ) {
							break;
						}
						try {
							// Monitor.Wait on a local object serves only as a 25 ms sleep, because
							// nothing else can pulse this object.
							Monitor.Wait( syncThreadStop, TimeSpan.FromMilliseconds (25) );
						} catch( ThreadInterruptedException ){
						}
					}
				}
				m_objAsyncThread.StopThread();
				m_objAsyncThread = null;
			}
			if( m_objOutputToPrinter != null ) {
				m_objOutputToPrinter.Close();
				m_objOutputToPrinter = null;
			}

			ClearWritingData( true );
		}


		/// <summary>
		/// Image setting initialization processing
		/// </summary>
		protected virtual void InitializeImageSetting() {
			// Create an ImageControlFactory instance.
			m_objImageControlFactory = new ImageControlFactory();

			// Create an instance of SetBitmap for each station used.
			CreateSetBitmapInstance();

			// Create a data structure
			CreateImageDataStruct();

			// Create an instance of NVImage
			if( m_bXmlUsedNVRAM ){
				m_objNVControl = NVImage.GetInstance( m_strLogicalName, m_iXmlNVRAMLevel );
			}

			// SetBitmap instance Creation for the support of a character string image
			CreateImageCommandStruct();
		}

		/// <summary>
		/// Create an instance of SetBitmap 
		/// </summary>
		protected virtual void CreateSetBitmapInstance() {

			// Create an instance of SetBitmap for each station
			if( GetCapBitmap(0) ){
				// An instance is created only for stations that support bitmaps and have none yet,
				// so existing instances are kept.
				if( m_aobjSetBitmap[0] == null ) {
					m_aobjSetBitmap[0] = m_objImageControlFactory.CreateSetBitmap( m_objXMLDeviceInfo );
				}
			}
			if( GetCapBitmap(1) ){
				if( m_aobjSetBitmap[1] == null ) {
					m_aobjSetBitmap[1] = m_objImageControlFactory.CreateSetBitmap( m_objXMLDeviceInfo );
				}
			}
		}

		/// <summary>
		/// Release an instance of SetBitmap 
		/// </summary>
		protected virtual void DeleteSetBitmapInstance() {

			// Release an SetBitmap instance for each station
			for( int i = m_aobjSetBitmap.Length, j = 0; j < i; j++ )
				m_aobjSetBitmap[j] = null;

			// Release an instance of NVImage
			
			if( m_objNVControl != null ){
				m_objNVControl = null;
			}
		}

		/// <summary>
		/// Create a data structure
		/// </summary>
		protected virtual void CreateImageDataStruct() {
			// Line widths here are in dots (bConvert false), because the image structures work in
			// device dots.
			int iStationIndex = 0;

			// Create dote resolution
			int dpiX = 1;
			int dpiY = 1;

			/* When the receipt station is supported */
			if(GetCapBitmap(0)){

				//Create an index
				iStationIndex = 0;
				
				//If bitmap processing is not executed
				if( m_aobjImageDataStruct[iStationIndex] == null ) {
					//Create
					m_aobjImageDataStruct[iStationIndex] = new ImageDataStruct( GetLineWidth(iStationIndex, false) );
				}

				// Set a reduction halftone mode
				m_aobjImageDataStruct[iStationIndex].SetReduceMode( m_iXmlHalftone );

				// Set to false if scaling adjustment and correction will be made 
				m_aobjImageDataStruct[iStationIndex].SetAdjustingWithDMA( false );

				// Set a maximum paper width to a creation image size
				m_aobjImageDataStruct[iStationIndex].SetMaxPaperWidth( GetLineWidth(iStationIndex, false) );

				int[] nColor;

				// If monochrome printing, only black data for print color is created.
				if( ! m_bXmlTwoColor ) { // For a monochrome printer or a dual density printer that does not support custom 1
					// The receipt station uses two print colors only when two-color printing is
					// configured, with the custom color as the second color.
					nColor = new int[]{ImageDataStruct.BLACK};
					m_aobjImageDataStruct[iStationIndex].SetColor( nColor );
				}
				else { // For dual-density printers that support custom 1
					nColor = new int[]{ImageDataStruct.BLACK, m_rgbXmlCustom1Color};
					m_aobjImageDataStruct[iStationIndex].SetColor( nColor );
				}
				
				// Resolution at the time of print to acquire the resolution information and set a data structure
				dpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
				dpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);

				// For a different resolution of X and Y, calculate and set a scaling rate of height direction.
				if(dpiX != dpiY){
					// The ratio is set only when the resolutions differ. For example, 180 dpi
					// across and 360 dpi down gives 2.0. With equal resolutions the structure
					// keeps its earlier ratio.
					m_aobjImageDataStruct[iStationIndex].SetDPIRatio(dpiY/(float)dpiX);
				}
			}
			
			if( GetCapBitmap( 1 )){
				// Instance creation for data structure
				iStationIndex = 1;
				if(m_aobjImageDataStruct[iStationIndex] == null){
					m_aobjImageDataStruct[iStationIndex] = new ImageDataStruct( GetLineWidth(iStationIndex, false) );
				}
				m_aobjImageDataStruct[iStationIndex].SetReduceMode( m_iXmlHalftone );

				m_aobjImageDataStruct[iStationIndex].SetAdjustingWithDMA( false );

				m_aobjImageDataStruct[iStationIndex].SetMaxPaperWidth( GetLineWidth(iStationIndex, false) );

				int[] nColor;

				//Set monochrome
				nColor = new int[]{ImageDataStruct.BLACK};


				m_aobjImageDataStruct[iStationIndex].SetColor( nColor );
				
				//Larger the resolution data structure set time adjustment to b
				dpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
				dpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);

				//Which has two resolution X and Y if different to calculate line direction
				if(dpiX != dpiY){
					m_aobjImageDataStruct[iStationIndex].SetDPIRatio(dpiY/(float)dpiX);
				}
			}
		}

		/// <summary>
		/// Release a data structure
		/// </summary>
		protected virtual void DeleteImageDataStruct() {
			// Discard all station data structure
			for( int i = m_aobjImageDataStruct.Length, j = 0; j < i; j++ )
				m_aobjImageDataStruct[j] = null;
		}

		
		/////////////////////////////////////////////////////////////////////////
		protected virtual void ClaimDevice() {
			BasePrinterInitialization preInit = null;
			try {
				string uposVer = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
				if(uposVer == "false"){
					//In order to do printer initialization
					InitializeDevice();

					// UpdateProperties?maneuver, the printer that does not sufficiently know specification
					// Because the question detailed has broken out, do printer preparation initialization
					// Send a normal printer state check command to do so.
					preInit = m_objPrinterInit;
					m_objPrinterPreInit = new jp.co.mivolix.upos.core.v1_12_0002.pntr.init.preInit.PrinterPreInitialization(this);
					m_objPrinterInit = m_objPrinterPreInit;

					// Value change processing of an attribute value is done
					UpdateProperties();

					UpdateUsingCommand();

					m_objPrinterInit = preInit;
				}else if(uposVer == "true"){
					// Initialization processing of the printer is done
					InitializeDevice();

					// Value change processing of an attribute value is done
					UpdateProperties();

					UpdateUsingCommand();

					// Initialization processing of the image setting is done
					InitializeImageSetting();

					// Initialization processing of the barcode setting is done
					InitializeBarCodeSetting();

					// Report statistics from this machine
					InitializeStatistics();
				}
			}
			catch( Exception e ){

				string uposVer = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
				// On any failure the device is released and the port is closed before the
				// exception is rethrown, so a failed claim leaves no port open.
				if ( uposVer == "false" ) {
					//Restore the previous initialization instance
					m_objPrinterInit = preInit;
				}

				//Action canceling processing
				ReleaseDevice();

				//Close the port
				ClosePort();

				//Error notice
				throw e;
			}
		}

		///////////////////////////////////////////////////////////////////////
		// utility method to delete instance
		///////////////////////////////////////////////////////////////////////

		protected virtual void DeleteCommandInstance() {

			m_objCapStruct = null;
			for( int i = m_aobjCommandSetter.Length, j = 0; j < i; j++ )
				m_aobjCommandSetter[j] = null;
		}

		protected virtual void DeletePropInstance() {

			m_objPrinterSetting = null;
			m_objDeviceSetting = null;
			for( int i = m_aobjStationSetting.Length, j = 0; j < i; j++ )
				m_aobjStationSetting[j] = null;

			if( m_objProperties != null ){
				// The properties object is reset and kept, not discarded like the other settings.
				m_objProperties.Reset();
			}
		}

		protected virtual void DeleteOtherInstance() {

			m_objXMLParser = null;
			m_objXMLDeviceInfo = null;
			m_objUPOSExceptionCreator = null;
			m_objServiceHelper = null;
		}

		/// <summary>
		/// Initialize device properties
		/// </summary>
		/// <remarks>
		/// Set to all device properties
		/// </remarks>
		protected virtual void InitializeProperties() {

			// Initialize list of UPOS-J internal characters
			SetInternalCharList();

			InitializeCommonProperties();
			
			InitializeJournalProperties();

			InitializeReceiptProperties();

			InitializeSlipProperties();

			InitializePrintingProperties();

			// Both statistics capabilities follow the same configured flag, and so do both
			// firmware capabilities.
			m_objProperties.SetCapStatisticsReporting( m_bXmlSupportStats );
			m_objProperties.SetCapUpdateStatistics( m_bXmlSupportStats );
			m_objProperties.SetCapCompareFirmwareVersion( m_bCapFirmwareSupport );
			m_objProperties.SetCapUpdateFirmware( m_bCapFirmwareSupport );

			CommonProperties.CapCompareFirmwareVersion = m_bCapFirmwareSupport; // Set to UPOS service object
			CommonProperties.CapUpdateFirmware = m_bCapFirmwareSupport;         // properties
		}

		protected virtual void InitializePageModeStation( int iStationIndex ) {
			// A page mode instance is created only for stations with the page mode capability.
			// Other stations keep a null entry.
			if( m_objProperties.GetCapStnPageMode( iStationIndex ) ) {

				BasePageMode objPageMode = null;

				objPageMode = CreatePageModeInstance( m_astrXmlPageModeClass[iStationIndex], m_astrXmlPageModeClassAssem[iStationIndex] );
				try {
					objPageMode.InitializePageModeInstance( iStationIndex, m_objProperties );
					objPageMode.SetCommandCreator( m_aobjCommandSetter[iStationIndex] );
					objPageMode.SetDeviceCapability( m_objCapStruct );
					objPageMode.SetImageInstance( m_aobjSetBitmap[iStationIndex] );

					if( objPageMode is UnicodePageModeManager ) { // UPOS-J API extension
						((UnicodePageModeManager)objPageMode).SetUnicodeCharacterControl( m_objUnicodeCharacterControl );
					}

					if( objPageMode is UnicodePageModeManager ) { // UPOS-J API extension
						((UnicodePageModeManager)objPageMode).SetDeviceInfoFileName( GetDeviceInfoFileName() );
					}

					try {
						objPageMode.SetPrinterService(this);
					} catch( IllegalParameterException e ){
						throw new PosControlException( e.GetMessage(), (ErrorCode)(-1), 0, e );
					}

					// Emphasis is applied only to the slip station, index 1.
					if( iStationIndex == 1 ) {
						objPageMode.SetEmphasis( m_iSlipEmphasis );
					}
				} catch( IllegalParameterException e ){
					throw new PosControlException( e.GetMessage(), (ErrorCode)(-1), e );
				}

				// The instance is stored only after it is fully configured, so a failure above
				// leaves the slot unchanged.
				m_aobjPageMode[iStationIndex] = objPageMode;
			}
		}

		protected virtual BasePageMode CreatePageModeInstance( String strClassName, String strAssemblyName ) {
			BasePageMode objPageMode = null;

			try {
				objPageMode = (BasePageMode)CreateInstance( strClassName, strAssemblyName );
			} catch( Exception e ) {
				throw new PosControlException( e.Message, (ErrorCode)(-1), e );
			}

			return objPageMode;
		}

		protected virtual void DeletePageModeInstance() {
			DeletePageModeInstance( 2 );
			DeletePageModeInstance( 0 );
			DeletePageModeInstance( 1 );
		}

		protected virtual void DeletePageModeInstance( int iStationIndex ) {
			if( m_aobjPageMode[iStationIndex] != null ) {
				m_aobjPageMode[iStationIndex].DeleteInstance();
				m_aobjPageMode[iStationIndex] = null;
			}
		}
	}
}
