// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonPrinterService.SlipInsertion.cs: core v1_11_0002's pieces of the printer service lack these members; DeleteNVImage, ParseCountMode and RecoverError stand in its .Output piece.
using System;
using System.Runtime.InteropServices;
using Microsoft.PointOfService;

using Opos.PointOfService.BasicShimServiceObjects;

using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.nv;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// This class is parent class of CommonPrinterService
	/// This class supports high speed mode and xml feature of device shared spec.
	/// This class absorbs dependency relations of peripheral device
	/// </summary>
	public abstract partial class CommonPrinterService :
		PosPrinterShimBasic ,
		BaseAccessToService ,
		CheckHealthCallback ,
		CheckHealthCallbackInteractive ,
		BaseConfigProperties ,
		BaseNotifyFirmProcess
	{
		#region constant declaration

		/// <summary>
		///		Error code without a defined value
		/// </summary>
		private const ErrorCode UNDEFINED_ERROR_CODE = (ErrorCode)(-1);

		#endregion


		#region protected method
		/// <summary>
		///		Error detection method of waiting for paper insertion
		/// </summary>
		/// <param name="iTimeout"> Timeout time(unit-ms)</param>
		protected virtual void WaitInsertion( int iTimeout )
		{
			long	lEndTime;
			bool	blnEndTimeout;
			int		iSlipSelect;
			bool	blnResult;
			object	objLock;

			//End time calc
			lEndTime = DateTime.Now.Ticks/10000 + iTimeout;

			//First Time skip time cheack.
			blnEndTimeout = true;
			if( iTimeout != -1 )
			{
				blnEndTimeout = false;
			}

			iSlipSelect = 0;
			blnResult = false;

			objLock = new Object();

			// objLock is a new local object, so no other thread can pulse it. Monitor.Wait below
			// therefore acts as a 50 ms sleep. Wait must be called while holding the lock, which
			// is why the lock is taken here.
			lock( objLock )
			{

				do
				{
					//Press condition confirmation
					iSlipSelect = this.m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
					// Slip state 1111 is the only success exit. Without it the loop runs until the
					// timeout.
					if( iSlipSelect == 1111 )
					{
						blnResult = true;
						break;
					}

					try
					{
						//Auto job abort
						this.m_objConfirmState.ConfirmOffline();
					}
					catch( PrinterStateException e )
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
					}

					try
					{
						// 500000 ticks is 50 ms between polls.
						System.Threading.Monitor.Wait( objLock , new System.TimeSpan(500000) );
					}
					catch( System.Threading.ThreadInterruptedException )
					{
					}

				}while( lEndTime >= ( DateTime.Now.Ticks/10000 ) ||  blnEndTimeout);

			}//lock( objLock )

			//Is did it timeout?
			if( !blnResult )
			{
				throw new PosControlException(
					"Could not complete processing within the given amount of time." ,
					ErrorCode.Timeout
				);
			}

		}//WaitInsertion


		/// <summary>
		///		Error detection of FS output method
		/// </summary>
		/// <param name="iSlipSelect"> Paper insertion-withdrawal predicament</param>
		protected virtual void CheckEndInsertionFeasible( int iSlipSelect )
		{
			lock( m_objConfirmState )
			{
				try
				{
					this.m_objConfirmState.SetFormControlMode( 2 );

					this.m_objConfirmState.ConfirmCondition( 1 );
				}
				catch( PrinterStateException e )
				{
					// Only printer error code 1 is remapped. Any other code goes through the
					// common exception creator.
					if( e.GetErrorCode() != 1 )
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
					}
				
					// Slip states -1, 1100 and 1110 report extended error 204. Every other state
					// reports illegal error 1005.
					switch( iSlipSelect )
					{
						case -1:
						case 1100:
						case 1110:
							throw new PosControlException(
								e.GetMessage() ,
								ErrorCode.Extended ,
								204 ,
								e
							);

						default:
							throw new PosControlException(
								e.GetMessage() ,
								ErrorCode.Illegal ,
								1005 ,
								e
							);
					}
				}
				catch( jp.co.mivolix.uposcommon.IllegalParameterException e )
				{	
					throw new PosControlException(
						e.GetMessage() ,
						UNDEFINED_ERROR_CODE ,
						e );
				}
			}

			// The queue is checked after the state lock is released. A pending asynchronous output
			// reports Busy even when the state check passed.
			if( ! m_objDataQueue.IsEmpty() )
			{
				throw new PosControlException(
					"Under asynchronous output." ,
					ErrorCode.Busy
				);
			}
		}//CheckEndInsertionFeasible


		/// <summary>
		///		Acquisition method of property value(POS for .NET)
		/// </summary>
		public virtual void CheckExtendInteractive()
		{
			// The initialization check runs only when the Upos.Spec_c entry is exactly "false".
			if( m_objEntry.GetStringValue("Upos.Spec_c").Equals("false") )
			{
				try
				{
					//initialize check
					CheckInitialized();
				}
				catch(PosControlException e)
				{
					throw e;
				}
			}

		}//CheckExtendInteractive


		/// <summary>
		///		Output method of loading command
		/// </summary>
		/// <param name="iSlipSelect">Paper insertion-withdrawal predicament</param>
		protected virtual void SendLoadingCommand( int iSlipSelect ) 
		{
			byte[]	aryCommand = new byte[0];
			int		iStation = 1;


			//Return
			if(iSlipSelect == 1111)	
			{
				ByteArray	objLoadCmd = new ByteArray();

				// The clamp time goes before the end insertion command so it is already set when
				// the form is clamped.
				objLoadCmd.Append( m_aobjCommandSetter[iStation].GetCommandSlipClampTime( m_iXmlSlipClampTime ) );
				objLoadCmd.Append( m_aobjCommandSetter[iStation].GetCommandSlipEndInsertion( m_objPrinterSetting.GetSlipSelection() ) );

				aryCommand = objLoadCmd.GetBytes();
			}
			else if(iSlipSelect == 1124)
			{
				//Summons command acquisition
				aryCommand = m_aobjCommandSetter[iStation].GetCommandSlipTOF();
			}
		
			if( aryCommand.Length != 0 )
			{
				//Transmission-data
				if( m_bSelectSlipPaperFunc )
				{
					ByteArray objLoadCmd = new ByteArray();

					objLoadCmd.Append(aryCommand);

					objLoadCmd.Append( m_aobjCommandSetter[iStation].GetCommandSlipPaperType( m_iSlipPaperType ));

					aryCommand = objLoadCmd.GetBytes();
				}

				SendOutputCommand(aryCommand, 1, true, true, -1, true);

				try
				{
					// The slip state is set to 1112 only after the command has been sent.
					// WaitLoading and WaitChangeSide then poll for 1113.
					this.m_objConfirmState.SetSlipSelect( 1112 );
				}
				catch( System.Exception e )
				{	
					// The exception is matched on its exact message text. Any wording change in
					// the state code would make transmit failures report the undefined error code.
					if( e.Message == "An Error occured while transmitting data" )
					{
						throw new PosControlException( e.Message , ErrorCode.Failure , e );
					}
					else
					{
						throw new PosControlException( e.Message , UNDEFINED_ERROR_CODE , e );
					}
				}
			}
		}//SendLoadingCommand


		/// <summary>
		///		Confirmation method of slip paper printing status
		/// </summary>
		/// <param name="iSelect"></param>
		/// <param name="iTimeout">Timeout time(unit-ms)</param>
		protected virtual void WaitLoading( int iSelect, int iTimeout )
		{
			long	lEndTime;
			int		iSlipSelect;
			int		iStation = 1;
			int		iPaperState;
			bool	blnResult;
			object	objLock;

			//End time calc
			lEndTime = DateTime.Now.Ticks/10000 + iTimeout;

			iSlipSelect = 0;
			iPaperState = 0;
			blnResult = false;

			objLock = new Object();

			lock( objLock )
			{

				do
				{
					iSlipSelect = this.m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
					if( iSlipSelect == 1113 )
					{
						blnResult = true;
						break;
					}
				
					//Confirmation of printer condition
					try
					{
						this.m_objConfirmState.ConfirmOffline();
					}
					catch( PrinterStateException e )
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
					}

					//Confirmation of paper-drawn out
					try
					{
						iPaperState = this.m_objConfirmState.GetPrinterPropStruct().GetPaperState( iStation );
						// Paper state 2 on the slip station means the form was pulled out, and the
						// wait aborts at once with extended error 204.
						if( iPaperState == 2 )
						{
							throw new PosControlException( 
								"A form was drawn out."	,
								ErrorCode.Extended ,
								204
							);
						}
					}
					catch( jp.co.mivolix.uposcommon.IllegalParameterException e )
					{
						throw new PosControlException(
							e.GetMessage() , UNDEFINED_ERROR_CODE , e );
					}

					try
					{
						System.Threading.Monitor.Wait( objLock , new System.TimeSpan(500000) );
					}
					catch( System.Threading.ThreadInterruptedException )
					{
					}

				}while( lEndTime >= ( DateTime.Now.Ticks/10000 ));

			}//lock( objLock )

			//Is did it timeout?
			if( !blnResult )
			{
				// A timeout here reports Failure, while the insertion and removal waits report
				// Timeout.
				throw new PosControlException(
					"Could not complete processing within the specified period." ,
					ErrorCode.Failure
				);
			}

		}//WaitLoading


		/// <summary>
		///		Confirmation method of slip paper face changing time
		/// </summary>
		/// <param name="iTimeout">Timeout time(unit-ms)</param>
		protected virtual void WaitChangeSide( int iTimeout )
		{
			long	lEndTime;
			int		iSlipSelect;
			int		iStation = 1;
			int		iPaperState;
			bool	blnResult;
			object	objLock;

			//End time calc
			lEndTime = DateTime.Now.Ticks/10000 + iTimeout;

			iSlipSelect = 0;
			iPaperState = 0;
			blnResult = false;

			objLock = new Object();

			lock( objLock )
			{

				do
				{
					iSlipSelect = this.m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
					if( iSlipSelect == 1113 )
					{
						blnResult = true;
						break;
					}

					//Confirmation of printer condition
					try
					{
						this.m_objConfirmState.ConfirmOffline();
					}
					catch( PrinterStateException e )
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
					}
				
					//Confirmation of paper-drawn out
					try
					{
						iPaperState = this.m_objConfirmState.GetPrinterPropStruct().GetPaperState( iStation );
						if( iPaperState == 2 )
						{
							throw new PosControlException( 
								"A form was drawn out."	,
								ErrorCode.Extended ,
								204
							);
						}
					}
					catch( jp.co.mivolix.uposcommon.IllegalParameterException e )
					{
						throw new PosControlException(
							e.GetMessage() , UNDEFINED_ERROR_CODE , e );
					}

					try
					{
						System.Threading.Monitor.Wait( objLock , new System.TimeSpan(500000) );
					}
					catch( System.Threading.ThreadInterruptedException )
					{
					}

				}while( lEndTime >= ( DateTime.Now.Ticks/10000 ));

			}//lock( objLock )

			//Is did it timeout?
			if( !blnResult )
			{
				throw new PosControlException(
					"Could not complete processing within the specified period." ,
					ErrorCode.Failure
				);
			}

		}//WaitChangeSide


		/// <summary>
		///		Output method of paper withdrawal preparation cancellation
		/// </summary>
		protected virtual void CancelInsertion()
		{
			int			iStation = 1;
			byte[]		aryCommand = m_aobjCommandSetter[iStation].GetCommandSlipCancelInsertion();
			byte[]		aryRemoveCommand = m_aobjCommandSetter[iStation].GetCommandSlipRemove();

			// Nothing is sent, and the properties and slip state are left as they are, unless both
			// the cancel command and the remove command exist.
			if(aryCommand.Length != 0 && aryRemoveCommand.Length != 0 )
			{
				ByteArray objCommand = new ByteArray();

				objCommand.Append( aryCommand );
				objCommand.Append( aryRemoveCommand );

				SendOutputCommand(objCommand.GetBytes(), 1, false, true);

				//The update of property value of paper insertion-withdrawal predicament
				this.m_objDeviceSetting.UpdateProperties(null);

				try
				{
					this.m_objConfirmState.SetSlipSelect(-1);
				}
				catch( System.Exception e )
				{	
					if( e.Message == "An Error occured while transmitting data" )
					{
						throw new PosControlException( e.Message , ErrorCode.Failure , e );
					}
					else
					{
						throw new PosControlException( e.Message , UNDEFINED_ERROR_CODE , e );
					}
				}
			}
		}//CancelInsertion


		/// <summary>
		///		Error detection method of paper withdrawal preparation
		/// </summary>
		/// <param name="iSlipSelect">Paper insertion-withdrawal predicament</param>
		protected virtual void CheckBeginRemovalFeasible( int iSlipSelect )
		{
			lock( m_objConfirmState )
			{
				try
				{
					this.m_objConfirmState.SetFormControlMode( 3 );

					this.m_objConfirmState.ConfirmCondition( 1 );
				}
				catch( PrinterStateException e )
				{
					// In slip state 1100, a completed removal is treated as success. The method
					// returns without mapping the error and without the busy check.
					if( iSlipSelect == 1100
						&& m_objConfirmState.IsRemovalSuccess() )
					{
						return;
					}

					if( e.GetErrorCode() != 1 )
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
					}

					throw new PosControlException(
						e.GetMessage() ,
						ErrorCode.Illegal ,
						1005 ,
						e
					);
				}
				catch( jp.co.mivolix.uposcommon.IllegalParameterException e )
				{	
					throw new PosControlException(
						e.GetMessage() ,
						UNDEFINED_ERROR_CODE ,
						e
					);
				}
			}

			if( ! m_objDataQueue.IsEmpty() )
			{
				throw new PosControlException(
					("Under asynchronous output.")	,
					ErrorCode.Busy
				);
			}
		}//CheckBeginRemovalFeasible


		/// <summary>
		///		Paper discharge command transmission method
		/// </summary>
		/// <param name="iSlipSelect">Paper insertion-withdrawal predicament</param>
		protected virtual void SendEjectCommand( int iSlipSelect )
		{
			// An eject is sent only in states 1113 and 1124. Other states do nothing.
			if( iSlipSelect == 1113 || 
				iSlipSelect == 1124 )
			{

				try
				{
					//Preparation of paper withdrawal command
					byte[] aryCommand = m_aobjCommandSetter[1].
										GetCommandSlipRemove();

					SendOutputCommand(aryCommand, 0, false, true, -1, true);

					// State 1114 is one of the states that CheckEndRemovalFeasible maps to
					// extended error 205.
					m_objConfirmState.SetSlipSelect( 1114 );

				}
				catch( jp.co.mivolix.uposcommon.IllegalParameterException e )
				{
					throw new PosControlException(
						e.GetMessage() ,
						UNDEFINED_ERROR_CODE ,
						e
					);
				}
				catch( PrinterStateException e )
				{
					if( e.Message == "An Error occured while transmitting data" )
					{
						throw new PosControlException( e.Message , ErrorCode.Failure , e );
					}
					else
					{
						throw new PosControlException( e.GetMessage() , UNDEFINED_ERROR_CODE , e );
					}					
				}
			}

		}//SendEjectCommand


		/// <summary>
		///		Paper withdrawal condition confirmation method
		/// </summary>
		/// <param name="iTimeout">Timeout time(unit-ms)</param>
		protected virtual void WaitRemoval( int iTimeout )
		{
			long	lEndTime;
			bool	blnEndTimeout;
			int		iSlipSelect;
			bool	blnResult;
			object	objLock;

			//End time calc
			lEndTime = DateTime.Now.Ticks/10000 + iTimeout;

			//First Time skip time cheack.
			blnEndTimeout = true;
			if( iTimeout != -1 )
			{
				blnEndTimeout = false;
			}

			iSlipSelect = 0;
			blnResult = false;

			objLock = new Object();

			lock( objLock )
			{

				do
				{
					//Post-drawing out condition confirmation
					iSlipSelect = this.m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
					// IsRemovalSuccess is called here only for its effect on the state object. Its
					// result is not used.
					if( iSlipSelect == 1100 )
					{
						this.m_objConfirmState.IsRemovalSuccess();
						blnResult = true;
						break;
					}

					try
					{
						//Auto job abort
						this.m_objConfirmState.ConfirmOffline();

					}
					catch( PrinterStateException e )
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
					}

					try
					{
						System.Threading.Monitor.Wait( objLock , new System.TimeSpan(500000) );
					}
					catch( System.Threading.ThreadInterruptedException )
					{
					}

				}while( lEndTime >= ( DateTime.Now.Ticks/10000 )
						||  blnEndTimeout);

			}//lock( objLock )

			//Is did it timeout?
			if( !blnResult )
			{
				throw new PosControlException(
					"Could not complete processing within the given amount of time.",
					ErrorCode.Timeout
				);
			}

		}//WaitRemoval


		/// <summary>
		///		Error detection of FS output ending method
		/// </summary>
		/// <param name="iSlipSelect">Paper insertion-withdrawal predicament</param>
		protected virtual void CheckEndRemovalFeasible( int iSlipSelect )
		{
			lock( m_objConfirmState )
			{
				try
				{
					this.m_objConfirmState.SetFormControlMode( 4 );

					this.m_objConfirmState.ConfirmCondition( 1 );
				}
				catch( PrinterStateException e )
				{
					if( e.GetErrorCode() != 1 )
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
					}

					// States 1114, 1115, 1134 and 1135 report extended error 205. All others
					// report illegal error 1005. No busy check follows this method.
					switch( iSlipSelect )
					{
					case 1114:
					case 1115:
					case 1134:
					case 1135:
					
						throw new PosControlException(
							e.GetMessage() , 
							ErrorCode.Extended , 
							205 ,
							e );

					default:
						throw new PosControlException(
							e.GetMessage() , 
							ErrorCode.Illegal , 
							1005 ,
							e );
					}
				}
				catch( jp.co.mivolix.uposcommon.IllegalParameterException e )
				{	
					throw new PosControlException(
						e.GetMessage() ,
						UNDEFINED_ERROR_CODE ,
						e
					);
				}
			}
		}//CheckEndRemovalFeasible


		/// <summary>
		///		Character string CRLF->ReplacementLF method
		/// </summary>
		protected virtual string ReplaceCRLF( string strOriginal )
		{
			string strReplace	= null;
			string strSearch	= strOriginal;
			string searchCRLF	= "\r\n";
			string searchLF		= "\n";
			int	   iIndex;

			// String.Replace already replaces every "\r\n" in one pass. Repeating it collapses
			// stacked carriage returns: "\r\r\n" becomes "\r\n" after the first pass and "\n"
			// after the second. Three passes handle up to three CRs before an LF. strOriginal must
			// not be null.
			for( int i=0 ; i<3 ; i++ )
			{
				iIndex = strSearch.IndexOf(searchCRLF);
				if( iIndex != -1 )
				{
					strReplace = strSearch.Replace( searchCRLF , searchLF );
					strSearch  = strReplace;
				}
				else
				{
					strReplace = strSearch;
					break;
				}
			}

			return ( strReplace );

		}


		/// <summary>
		///		Forced character replace method
		/// </summary>
		protected virtual string ReplaceCharacter( string strOriginal )
		{
			if( ! m_bXMLForceCharacterReplace )
			{
				return strOriginal;
			}

			int[][]	replaceTable = null;

			// Device setting 2 selects the table: character set 2 uses the Japanese table, and 8
			// or 16 use the simplified table. Any other set returns the text unchanged.
			int iCharacterSet = (int)m_objPrinterInit.GetDeviceSetting( 2 );

			switch( iCharacterSet )
			{
				case 2:
					replaceTable = ForceCharacterReplaceConst.JAPANESE_REPLACE_TABLE;
					break;

				case 8:
				case 16:
					replaceTable = ForceCharacterReplaceConst.SIMPLIFIED_REPLACE_TABLE;
					break;
			}

			if( replaceTable == null )
			{
				return strOriginal;
			}

			string	strReplace	= null;
			string	strSearch	= strOriginal;
			int		iIndex		= 0;

			// Pairs are applied in table order, and each pass works on the previous result. A
			// later pair can therefore rewrite a character produced by an earlier one.
			for( iIndex=0 ; iIndex<replaceTable.Length ; iIndex++ )
			{
				strReplace	= strSearch.Replace(
								(char)replaceTable[iIndex][0],
								(char)replaceTable[iIndex][1] );

				strSearch	= strReplace;
			}

			return ( strSearch );
		}


		/// <summary>
		///		Execution method of flash picture printing and processing
		/// </summary>
		/// <param name="iData">Flash picture reading number</param>
		/// <param name="object_Renamed">Picture position</param>
		protected virtual void ExecuteFlashBitmap(
			int iData , object object_Renamed )
		{
			
			//Object confirmation
			if( object_Renamed == null )
			{
				throw new PosControlException(
					"The 3rd parameter is illegal.",
					ErrorCode.Illegal ,
					1004
					);
			}

			int	iStation = m_objPrinterSetting.GetStation();

			//Function confirmation
			if( ! GetCapBitmap( iStation ) )
			{
				throw new PosControlException(
					"Function is not supported." ,
					ErrorCode.Illegal ,
					1003
				);
			}

			//Threshold confirmation
			if( iData < 1 || iData > 255 )
			{
				throw new PosControlException( 
					"The 2nd parameter is illegal.",
					ErrorCode.Illegal ,
					1004
					);
			}

			//XML error-not print / error- medium quality print print selection
			bool bLetterQuality = GetLetterQuality( iStation );
			// XML high quality can only force letter quality on. It never turns it off.
			if( m_bXMLHighQualityImagePrint )
			{
				bLetterQuality = m_bXMLHighQualityImagePrint;
			}

			//Command acquisition and confirmation
			if( m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmap( iStation , iData, 
				bLetterQuality ).Length == 0 )
			{
				throw new PosControlException(
					"Function is not supported." ,
					ErrorCode.Illegal ,
					1003
				);
			}

			try
			{
				if( object_Renamed is System.String )
				{
					// The position must be a decimal integer string. A parse failure becomes
					// illegal error 1004 through the FormatException handler.
					int	iPosition = System.Int32.Parse( (String)object_Renamed );

					ByteArray objBmpCommand = new ByteArray();
					byte[]	arySetAlignLeftCommand = null;
					byte[]	arySetLMPCommand = null;

					byte[]	aryRestoreLMPCommand = null;

					// Positions -3 to -1 are passed as alignment values with a zero left margin.
					// Any other value is a left margin in dots, with left alignment.
					switch( iPosition )
					{
						case -3:
						case -2:
						case -1:
							arySetAlignLeftCommand = m_aobjCommandSetter[iStation].GetCommandAlignment(
								iPosition , iStation );
							arySetLMPCommand = m_aobjCommandSetter[iStation].GetCommandLeftMargin(	
								0 , iStation ) ;
							break;

						default:
							arySetAlignLeftCommand = m_aobjCommandSetter[iStation].GetCommandAlignment(
								-1 , iStation )  ;
							arySetLMPCommand = m_aobjCommandSetter[iStation].GetCommandLeftMargin(	
								iPosition , iStation ) ;
							break;
					}

					objBmpCommand.Append( arySetAlignLeftCommand );
					objBmpCommand.Append( arySetLMPCommand );

					//picture-printing
					byte[]	aryData= 
						m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmap( iStation , iData, 
						bLetterQuality );

					objBmpCommand.Append( aryData );

					//Restore of left margin
					switch( iPosition )
					{
						case -3:
						case -2:
							aryRestoreLMPCommand = m_aobjCommandSetter[iStation].GetCommandAlignment(
								-1 , iStation );
							break;

						case -1:
							break;

						case 0:
							break;

						default:
							aryRestoreLMPCommand = m_aobjCommandSetter[iStation].GetCommandLeftMargin(	
								0 , iStation ) ;
							break;
					}

					if( aryRestoreLMPCommand != null )
					{
						objBmpCommand.Append( aryRestoreLMPCommand );
					}

					//Data-transmission
					SendOutputCommand( iStation, objBmpCommand.GetBytes() , true , true );
				}
				else
				{
					throw new PosControlException(
						"The 3rd parameter is illegal.",
						ErrorCode.Illegal ,
						1004
						);
				}
			}
			catch( System.FormatException )
			{
				throw new PosControlException(
					"The 3rd parameter is illegal.",
					ErrorCode.Illegal ,
					1004
					);
			}

		}//ExecuteFlashBitmap


		/// <summary>
		///		Execution method of flash black-and-white picture print
		/// </summary>
		/// <param name="iData">Flash color picture reading number</param>
		/// <param name="object_Renamed">Picture position</param>
		protected virtual void ExecuteFlashBitmapColor( int iData , object object_Renamed )
		{
			byte	bFlashCode1 = 0 ;
			byte	bFlashCode2 = 0 ;

			//roll long work data
			long	lWKData = 0 ;

			//Object confirmation
			if( object_Renamed == null )
			{
				throw new PosControlException(
					"The 3rd parameter is illegal.",
					ErrorCode.Illegal ,
					1004
					);
			}

			int	iStation = m_objPrinterSetting.GetStation();

			//Color picture after Function confirmation printing rod
			if( ! GetCapBitmap( iStation ) )
			{
				throw new PosControlException(
					"Function is not supported." ,
					ErrorCode.Illegal ,
					1003
				);
			}

			//In slip construction-seal condition Except
			if( iStation == 1 &&
				m_objProperties.GetSlipSelection() == 4 )
			{
				throw new PosControlException(
					"Function is not supported." ,
					ErrorCode.Illegal ,
					1003
				);
			}

			//Error-case
			lWKData = ( (long)iData >> 16 )  ;
			bFlashCode1 = (byte)( lWKData & 65535L ) ; 
			bFlashCode2 = (byte)( iData & 65535 ) ; 

			//Threshold confirmation
			if( bFlashCode1 < 32 ||
				bFlashCode1 > 126 ||
				bFlashCode2 < 32 ||
				bFlashCode2 > 126 )
			{
				throw new PosControlException( 
					"The 2nd parameter is illegal.",
					ErrorCode.Illegal ,
					1004
					);
			}

			//XML error-not print / error- medium quality print print selection
			bool bLetterQuality = GetLetterQuality( iStation );
			if( m_bXMLHighQualityImagePrint )
			{
				bLetterQuality = m_bXMLHighQualityImagePrint;
			}

			//Command acquisition and confirmation
			if( m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmapColor( iStation , bFlashCode1 , bFlashCode2 ,
				bLetterQuality ).Length == 0 )
			{
				throw new PosControlException(
					"Function is not supported." ,
					ErrorCode.Illegal ,
					1003
					);
			}

			try
			{
				if( object_Renamed is System.String )
				{
					int	iPosition = System.Int32.Parse( (String)object_Renamed );

					ByteArray objBmpCommand = new ByteArray();
					byte[]	arySetAlignLeftCommand = null;
					byte[]	arySetLMPCommand = null;

					byte[]	aryRestoreLMPCommand = null;

					switch( iPosition )
					{
						case -3:
						case -2:
						case -1:
							arySetAlignLeftCommand = m_aobjCommandSetter[iStation]
								.GetCommandAlignment( iPosition , iStation ) ;
							arySetLMPCommand = m_aobjCommandSetter[iStation]
								.GetCommandLeftMargin( 0 , iStation ) ;
							break;

						default:
							arySetAlignLeftCommand = m_aobjCommandSetter[iStation]
								.GetCommandAlignment( -1 , iStation  ) ;
							arySetLMPCommand = m_aobjCommandSetter[iStation]
								.GetCommandLeftMargin( iPosition , iStation ) ;
							break;
					}

					objBmpCommand.Append( arySetAlignLeftCommand );
					objBmpCommand.Append( arySetLMPCommand );

					//picture-printing
					byte[]	aryData= 
						m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmapColor( 
						iStation , bFlashCode1 , bFlashCode2 , bLetterQuality );

					objBmpCommand.Append( aryData );

					//Restore of left margin
					switch( iPosition )
					{
						case -3:
						case -2:
							aryRestoreLMPCommand = m_aobjCommandSetter[iStation].GetCommandAlignment(
								-1 , iStation );
							break;

						case -1:
							break;

						case 0:
							break;

						default:
							aryRestoreLMPCommand = m_aobjCommandSetter[iStation].GetCommandLeftMargin(	
								0 , iStation ) ;
							break;
					}

					if( aryRestoreLMPCommand != null )
					{
						objBmpCommand.Append( aryRestoreLMPCommand );
					}

					//Data-transmission
					SendOutputCommand( iStation, objBmpCommand.GetBytes() , true , true );
				}
				else
				{
					throw new PosControlException(
						"The 3rd parameter is illegal.",
						ErrorCode.Illegal ,
						1004
						);
				}
			}
			catch( System.FormatException )
			{
				throw new PosControlException(
					"The 3rd parameter is illegal.",
					ErrorCode.Illegal ,
					1004
					);
			}

		}//ExecuteFlashBitmapColor


		#endregion

	}//CommonPrinterService

}//jp.co.mivolix.upos.core.v1_11_0002.pntr
