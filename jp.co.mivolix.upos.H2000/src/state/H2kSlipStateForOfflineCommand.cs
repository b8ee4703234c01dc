/*
 * Tracks slip-form status for the offline-command mode on top of the common slip state, replacing
 * several of its steps. A slip mode held in m_iCurrentSlipMode moves between the SM_ codes.
 * SetSelect maps select requests onto modes, and CheckSelectMode and CheckValidationPrintMode
 * advance the mode when the status bits show a ready form. Each update in SetLastInstance runs in
 * a fixed order: ParseASB adjusts and decodes the raw status, RenewSlipState and
 * RenewSlipPaperState update mode and paper state, and FireEvent sends changes to the callback
 * before the new values become the last ones. m_bSlipPullout and m_bIsSlipInsertMode carry state
 * between these calls.
 */
using System;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using CommonSlipStateForOfflineCommand = jp.co.mivolix.upos.core.v1_12_0002.pntr.state.CommonSlipState;
using jp.co.mivolix.uposcommon;
using ErrorCode = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.ErrorCodeConst;

namespace jp.co.mivolix.upos.H2000.pntr.state
{
	/// <summary>
	/// zdfA[hauuscvrg^XR}hĐ̃Xbvŝ悤ɕύXĂ.
	/// </summary>
	public class H2kSlipStateForOfflineCommand : CommonSlipStateForOfflineCommand
	{
		//====================
		// Slip modes
		//====================
		private const int SM_NONE					= -1;
		private const int SM_NOSELECT				= 1100;
		private const int SM_REMOVAL				= 1110;
		private const int SM_INSERT					= 1111;
		private const int SM_PAPERSIDE				= 1112;
		private const int SM_PRINT					= 1113;
		private const int SM_CAPTURE_SET			= 1114;
		private const int SM_CAPTURE_UNSET			= 1115;
		private const int SM_PRINT_MODE				= 1116;
		private const int SM_VALIDATION_PAPERSIDE	= 1123;
		private const int SM_VALIDATION_PRINT		= 1124;
		private const int SM_VALIDATION				= 1132;
		private const int SM_VALIDATION_TRACK		= 1133;

		//====================
		// Select requests
		//====================
		private const int SELECT_SLP_FORM			= -1;
		/// <summary>
		/// Has the same value, 1112, as SM_PAPERSIDE, but this constant is compared only with the
		/// iSelect argument, never with m_iCurrentSlipMode.
		/// </summary>
		private const int SELECT_COMMAND_NORMAL		= 1112;

		//====================
		// Form control
		//====================
		private const int FORM_CONTROL_UNDEFINED		= -1;
		private const int FORM_CONTROL_FIXED			= 1;
		private const int FORM_CONTROL_SEMI_FIXED		= 2;
		private const int FORM_CONTROL_VALIDATION		= 3;
		private const int FORM_CONTROL_NEAR_FIXED		= 4;
		private const int FORM_CONTROL_NEAR_END			= 5;
		private const int FORM_CONTROL_NEAR_SEMI_FIXED	= 6;

		//====================
		// State groups
		//====================
		private const int STATE_GROUPS_SLIP_PAPER	= 1;
		private const int STATE_GROUPS_SLIP			= 2;

		//====================
		// Exception values
		//====================
		private const int TV_EXTENDED_SLIP			= 204;
		/// <summary>
		/// Used as the first argument of the PrinterStateException from ConfirmSlipCondition:
		/// pulled-out forms and undefined form control give TV_EXTENDED_SLIP, and fixed-type forms
		/// awaiting removal give TV_WAIT_REMOVAL.
		/// </summary>
		private const int TV_WAIT_REMOVAL			= 1;

		//====================
		// Printer Control Language
		//====================
		/// <summary>
		/// ASBASt[hMPiCpbhbvcj
		/// </summary>
		protected internal int m_iASB_Feed;
		/// <summary>
		/// Set by Analyze37Header on an eject header and cleared by RenewSlipState once the mode is
		/// SM_NOSELECT. While it is true, FireEvent sends no paper-state events, and capture and
		/// removal modes fail in ConfirmSlipCondition.
		/// </summary>
		protected internal bool m_bSlipPullout = false;
		/// <summary>
		/// Set by SetSelect when a normal select arrives in SM_INSERT. CheckSelectMode consumes it
		/// once, choosing SM_PRINT_MODE instead of SM_PRINT.
		/// </summary>
		protected internal bool m_bIsSlipInsertMode = false;
		/// <summary>
		/// Mode before the latest RenewSlipState; FireEvent compares it with the current mode.
		/// </summary>
		protected internal volatile int m_iLastSlipMode = -1;

		public override void SetLastInstance(object objTarget)
		{
			H2kSlipStateForOfflineCommand objSlipState	= null;

			// GXZbg
			try {
				// An object of another type makes the cast throw, and the method returns without
				// changing anything.
				objSlipState = (H2kSlipStateForOfflineCommand)objTarget;
			} catch(System.Exception){
				return;
			}

			// vp擾̐ݒ
			m_iNewASB			= objSlipState.m_iNewASB;
			// -1 has every bit set, so the change tests in CheckPaperSide see a bit as changed
			// wherever the new status has it clear: with mask 0x0002 and new status 0x0000, (0 ^
			// -1) & 2 equals 2.
			m_iCurrentASB		= -1;
			m_iCurrentSlipMode	= objSlipState.m_iCurrentSlipMode;
			m_iSlipPaperState	= objSlipState.m_iSlipPaperState;
			m_iLastSlipPaperState = objSlipState.m_iLastSlipPaperState;

			// vp擾𐮌`
			ParseASB(false);
			RenewSlipState();
			RenewSlipPaperState();
			FireEvent();

			// vp擾̕ۑ
			m_iCurrentASB		  = m_iNewASB;
			m_iLastSlipPaperState = m_iSlipPaperState;
			m_iLastSlipPrintSide  = m_iSlipPrintSide;
		}

		/// <summary> tA[h\ȂԂԂ擾</summary>
		/// <returns><c>true</c>̏ꍇ tA[h\<br>
		///			<c>false</c>̏ꍇ tA[hs\(ʏjԂ)
		/// </returns>
		public virtual bool GetSlipPrintable()
		{
			// True only when the slip is selected and printable, neither insertion nor removal is
			// awaited, and both TOF and BOF sensors read false.
			if(m_bSelectSlip && m_bPrintableSlip && !m_bWaitInsertion 
				&& !m_bWaitRemoval && !m_bTOFSensor && !m_bBOFSensor)
			{
				return true;
			}
			
			return false;
		}


		/// <summary>
		/// WAIT d≪.
		/// OFFLINE Command dŠAJo͂Œg.
		/// </summary>
		protected override void ConfirmSlipCondition()
		{
			// XbvMCh
			switch (m_iCurrentSlipMode)
			{
				case SM_PRINT_MODE:
					// In SM_PRINT_MODE no checks run at all unless the slip was inserted through
					// SetSelect.
					if(!this.m_bIsSlipInsertMode){
						return;
					}
					base.ConfirmSlipCondition();
					return;

				case SM_CAPTURE_SET:
				case SM_CAPTURE_UNSET:
				{
					if(this.m_bSlipPullout)
					{
						throw new PrinterStateException(
							TV_EXTENDED_SLIP, 
							"Out of slip form");
					}

					// Validation form control returns without the base check; undefined form
					// control with a selected but unprintable slip fails next.
					if(m_iFormControl == FORM_CONTROL_VALIDATION){
						return;
					}
					if(!m_bPrintableSlip && m_bSelectSlip && m_iFormControl == FORM_CONTROL_UNDEFINED)
					{
						throw new PrinterStateException(TV_EXTENDED_SLIP, 
							"Waiting for the completion of a form removal.");
					}

					// TOF ܂ BOF 
					if(m_iFormControl == FORM_CONTROL_NEAR_SEMI_FIXED ||
						(m_iFormControl != FORM_CONTROL_FIXED && 
						m_iFormControl != FORM_CONTROL_SEMI_FIXED && 
						m_iFormControl != FORM_CONTROL_NEAR_END && 
						m_iFormControl != FORM_CONTROL_NEAR_FIXED)){
						// NEAR_SEMI_FIXED and any value other than FIXED, SEMI_FIXED, NEAR_END and
						// NEAR_FIXED go on to the base check; those four throw TV_WAIT_REMOVAL.
						break;
					}
					throw new PrinterStateException(TV_WAIT_REMOVAL, 
						"Waiting for the completion of a form removal.");
				}

				case SM_REMOVAL:
					if(this.m_bSlipPullout)
					{
						throw new PrinterStateException(
							TV_EXTENDED_SLIP, 
							"Out of slip form");
					}
					break;
			}

			// SM_REMOVAL without a pull-out, the other modes and the capture cases that break all
			// end in the base check.
			base.ConfirmSlipCondition();
		}

		/// <summary>
		/// OFFLINE Command őXbvtA[hNIwb_fB[^̉Ίݒ肷܂B
		/// </summary>
		/// <param name="abyData">NIwb_</param>
		public override void Analyze37Header(byte[] abyData)
		{
			StateEvent		objEvent;
			
			// Eject
			if(abyData[1] == 0x4e){

				// Callback failures are swallowed so the state update still completes.
				if(m_objStateCallBack != null){
					objEvent = new StateEvent(STATE_GROUPS_SLIP,
						(int)STATE_SUBGROUPS.STATE_SUBGROUPS_SL_BOF);
					try{
						m_objStateCallBack.UpdateState(objEvent,
							(int)STATE_UPDATE_FLAG.STATE_UPDATE_FLAG_UPDATE);
					}catch(System.Exception){}
				}

				// tA[h豸
				m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_EMPTY;

				// The pull-out flag is set after FireEvent, so the change to EMPTY is still
				// reported before later paper-state events are held back.
				FireEvent();
				m_bSlipPullout = true;
				return;
			}

			base.Analyze37Header(abyData);

		}

		/// <summary>
		/// vp𐧌䒆Ɏp\ 37wb_VbgASB̓Ȍ͖wbṼ擾Ǝ̏@ύX
		/// ɂṼ󋵂󂯎悤ɂB
		/// 
		/// ExASBx~bgZbg.
		/// </summary>
		/// <param name="objCapStruct">͏󋵃Xg\</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
		///  ̃p[^NULL̏ꍇ</exception>
		public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			// Locks the same object as SetSelect, so the two never interleave.
			lock(this)
			{
				if (objCapStruct == null){
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(ErrorCode.E_ILLEGAL, "objCapStruct");
				}

				// Kept for CheckPaperSide; a mask of 0 disables the feed-button check there.
				m_iASB_Feed	= objCapStruct.GetASB_FeedButton();

				base.SetPrinterCapStruct(objCapStruct);
			}
		}

		/// <summary>
		/// selectł̐ݒ肵܂B
		/// </summary>
		/// <param name="iSelect">(in) select </param>
		public override void SetSelect(int iSelect)
		{
			lock(this)
			{
				switch(iSelect)
				{
					case SELECT_SLP_FORM:		// OPOS xbvI
						base.SetSelect(iSelect);
						RenewSlipState();
						break;

					// SM_PRINT and SM_VALIDATION_PRINT become SM_PRINT_MODE; SM_INSERT becomes
					// SM_PAPERSIDE with the insert flag set; SM_PAPERSIDE stays as it is; any
					// other mode throws below.
					case SELECT_COMMAND_NORMAL:	// OPOS ʏ̏
						// OFFLINE 
						if(m_iCurrentSlipMode == SM_PRINT){
							m_iCurrentSlipMode = SM_PRINT_MODE;
						}else if(m_iCurrentSlipMode == SM_INSERT || m_iCurrentSlipMode == SM_VALIDATION_PRINT || m_iCurrentSlipMode == SM_PAPERSIDE){
							if(m_iCurrentSlipMode == SM_INSERT){
								this.m_bIsSlipInsertMode = true;
							}
							if(m_iCurrentSlipMode == SM_VALIDATION_PRINT){
								m_iCurrentSlipMode = SM_PRINT_MODE;
							}else{
								m_iCurrentSlipMode = SM_PAPERSIDE;
							}

						}else{
							throw new PrinterStateException(ErrorCode.E_FAILURE, ResultCodeExtended.EREQUIRE
								, "An Error occured while transmitting data");
						}

						break;

					default:
						// Select values other than the two above go to the base handling
						// unchanged.
						base.SetSelect(iSelect);
						break;
				}
			}
		}


		/// <summary>
		/// vp擾𐮌`
		/// </summary>
		protected override void RenewSlipState()
		{
			m_iLastSlipMode = m_iCurrentSlipMode;
			switch (m_iCurrentSlipMode){
				// In the two print modes only the removal and unselected checks run, replacing the
				// base renewal.
				case SM_PRINT:
				case SM_VALIDATION_PRINT:
					this.CheckSlipRemovalMode();				// check removal mode
					this.CheckUnSelectedMode();					// check unselected mode
					break;

				default:
					base.RenewSlipState();
					break;
			}

			// NXVɂASBPܓ̏ԂɂȂ
			if(m_bSlipPullout && this.m_iCurrentSlipMode == SM_NOSELECT){
				this.m_bSlipPullout = false;
			}
		}

		/// <summary>
		/// ~̏󋵂Ӂ[Cxg𔭉΂܂.
		/// </summary>
		protected override void FireEvent()
		{
			int			iPreviousSlipPrintSide = m_iSlipPrintSide;

			// A move from SM_PAPERSIDE to SM_PRINT with no previous side reports ToPrintSide
			// instead of PostPrint.
			if(m_iLastSlipMode == SM_PAPERSIDE
				&& m_iCurrentSlipMode == SM_PRINT
				&& m_iLastSlipPrintSide == (int)StateSlipSide.SSD_NONE
				&& m_iSlipPrintSide == (int)StateSlipSide.SSD_PostPrint)
			{
				m_iSlipPrintSide = (int)StateSlipSide.SSD_ToPrintSide;
			}
			
			StateEvent		objStateEvent ;

			// m_aiStateBase is indexed by the paper state to pick the event code, so
			// m_iSlipPaperState must be a valid index into it.
			if ((m_iLastSlipPaperState != m_iSlipPaperState) && !m_bSlipPullout)
			{
				if(m_objStateCallBack != null)
				{
					objStateEvent = new StateEvent(	STATE_GROUPS_SLIP_PAPER,
						m_aiStateBase[m_iSlipPaperState]);

					try{
						m_objStateCallBack.UpdateState(objStateEvent, (int)STATE_UPDATE_FLAG.STATE_UPDATE_FLAG_STAT);
					}catch(System.Exception){}
				}
			}

			if(m_iLastSlipPrintSide != m_iSlipPrintSide)
			{
				if(m_objStateCallBack != null)
				{
					objStateEvent = new StateEvent(	STATE_GROUPS_SLIP,
						m_iSlipPrintSide);

					try{
						m_objStateCallBack.UpdateState(objStateEvent,
							(int)STATE_UPDATE_FLAG.STATE_UPDATE_FLAG_SIDE);
					}catch(System.Exception){}
				}
			}

			// PostPrint is reported once and then reverts to the saved side: with last
			// ToPrintSide, an event carries PostPrint and the side returns to ToPrintSide.
			if(m_iSlipPrintSide == (int)StateSlipSide.SSD_PostPrint)
			{
				m_iSlipPrintSide = m_iLastSlipPrintSide;
			}

			if(m_iLastSlipMode == SM_PAPERSIDE
				&& m_iCurrentSlipMode == SM_PRINT
				&& m_iLastSlipPrintSide == (int)StateSlipSide.SSD_NONE
				&& m_iSlipPrintSide == (int)StateSlipSide.SSD_PostPrint)
			{
				m_iLastSlipPaperState = m_iSlipPaperState;
				m_iLastSlipPrintSide  = m_iSlipPrintSide;
				
				m_iSlipPrintSide = iPreviousSlipPrintSide;
				
			}
		}



		/// <summary>
		/// ASBpς݂̐擾µ܂B
		/// </summary>
		/// <param name="bReAnalyze">true=mƁAfalse=s</param>
		protected override void ParseASB(bool bReAnalyze)
		{
			if(m_iCurrentSlipMode == SM_PAPERSIDE)
			{
				// Here a clear bit means the condition holds, except wait-insertion. bTOF starts
				// true, so a zero TOF mask skips the adjustment.
				bool	bTOF = true, bBOF = false, bSelectSlip = false, 
					bPrintableSlip = false;
				
				// sobNȌ\ɒ
				if(m_iASB_TOF_Bit != 0){
					bTOF = (m_iNewASB & m_iASB_TOF_Bit) == 0;
				}
				if(m_iASB_BOF_Bit != 0){
					bBOF = (m_iNewASB & m_iASB_BOF_Bit) == 0;
				}
				if(m_iASB_SelectSlip_Bit != 0){
					bSelectSlip =(m_iNewASB & m_iASB_SelectSlip_Bit) == 0 ;
				}
				if(m_iASB_PrintableSlip_Bit != 0){
					bPrintableSlip =(m_iNewASB & m_iASB_PrintableSlip_Bit) == 0 ;
				}
				if(m_iASB_WaitInsertion_Bit != 0){
					m_bWaitInsertion = (m_iNewASB & m_iASB_WaitInsertion_Bit) == m_iASB_WaitInsertion_Bit;
				}
				// Both sensors off with a selected, unprintable slip and no pending insertion
				// clears the TOF bit before the base parse. Example: TOF, BOF and printable bits
				// set and select bit clear leaves only TOF cleared.
				if (!bTOF && !bBOF){
					if(bSelectSlip && !bPrintableSlip && !m_bWaitInsertion){
						m_iNewASB &= ~m_iASB_TOF_Bit;
					}
				}
			}

			base.ParseASB(bReAnalyze);
		}


		/// <summary>
		/// ݂̃XbvӖΐ艻܂.
		/// </summary>
		protected override void CheckPaperSide()
		{
			// Set Paper Side
			if (m_iCurrentSlipMode != SM_PRINT &&
				m_iCurrentSlipMode != SM_VALIDATION_PRINT &&
				m_iCurrentSlipMode != SM_PRINT_MODE &&
				m_iCurrentSlipMode != SM_VALIDATION &&
				m_iCurrentSlipMode != SM_VALIDATION_TRACK)
			{
				// Modes outside printing and validation have no print side.
				m_iSlipPrintSide = (int)StateSlipSide.SSD_NONE;
			}
			else {
				if (m_bSelectReverse) {
					m_iSlipPrintSide = (int)StateSlipSide.SSD_UnderPrintSide;
				} else {
					m_iSlipPrintSide = (int)StateSlipSide.SSD_ToPrintSide;
				}

				if (m_iCurrentSlipMode == SM_PRINT ||
					m_iCurrentSlipMode == SM_VALIDATION_PRINT)
				{
					// A selected slip that is not printable, with both sensors off, reports
					// PrintNG.
					if (!m_bPrintableSlip &&
						m_bSelectSlip &&
						!m_bTOFSensor &&
						!m_bBOFSensor)
					{
						m_iSlipPrintSide = (int)StateSlipSide.SSD_PrintNG;
					}
				}

				if(	m_iCurrentSlipMode == SM_PRINT )
				{
					if( !m_bTOFSensor && !m_bBOFSensor )
					{
						if( m_bPrintableSlip )
						{
							if( m_bSelectSlip )
							{
								if( !m_bEjectionSensor )
								{
									// PostPrint when the printable bit changed: current 0x0002 and
									// new 0x0000 with mask 0x0002 give an XOR of 0x0002.
									if( ( ( m_iNewASB ^ m_iCurrentASB ) & m_iASB_PrintableSlip_Bit ) == m_iASB_PrintableSlip_Bit ){
										m_iSlipPrintSide = (int)StateSlipSide.SSD_PostPrint;
									}
								}
							}
						}
					}
				}

				if (m_iCurrentSlipMode == SM_PRINT ||
					m_iCurrentSlipMode == SM_VALIDATION_PRINT)
				{
					// A change of the feed-button bit also marks PostPrint in the two print modes.
					if( m_iASB_Feed != 0 && ( ( m_iNewASB ^ m_iCurrentASB ) & m_iASB_Feed ) == m_iASB_Feed ){
						m_iSlipPrintSide = (int)StateSlipSide.SSD_PostPrint;
					}
				}
			}
		}	// CheckPaperSide


		/// <summary>
		/// ݂̔˃ZT𔻒肵ApɃZbgłPWւ
		/// </summary>
		protected override void CheckPaperEmpty()
		{
			// Idle and insertion modes decide paper state from the TOF sensor alone.
			if( m_iCurrentSlipMode == SM_NONE || m_iCurrentSlipMode == SM_NOSELECT || 
				m_iCurrentSlipMode == SM_REMOVAL || m_iCurrentSlipMode == SM_INSERT ||
				m_iCurrentSlipMode == SM_PAPERSIDE )
			{
				if( m_bTOFSensor )
				{
					m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_PAPEROK;
				}
				else
				{
					m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_EMPTY;
				}
			}
			else if( m_iCurrentSlipMode == SM_CAPTURE_SET ||	m_iCurrentSlipMode == SM_CAPTURE_UNSET )
			{
				// Capture modes become EMPTY only when every sensor and selection flag is off;
				// otherwise the state is kept.
				if( !m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor && !m_bSelectSlip &&
					!m_bSelectVali && !m_bPrintableVali && !m_bWaitInsertion && !m_bWaitRemoval &&
					!m_bSelectMICR && !m_bSelectCard )
				{
					m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_EMPTY;
				}
			}
			else if( m_iCurrentSlipMode == SM_PRINT_MODE ||
					 m_iCurrentSlipMode == SM_VALIDATION_PAPERSIDE ||
					 m_iCurrentSlipMode == SM_VALIDATION ||
					 m_iCurrentSlipMode == SM_VALIDATION_TRACK )
			{
				//nȌɈxł֎~
			}
			else 
			{
				// Remaining modes: from EMPTY, only TOF with the front side moves to PAPEROK.
				if( m_iSlipPaperState == (int)SLIP_PAPER_STATE.STATUS_SL_EMPTY )
				{
					if( m_bTOFSensor && !m_bSelectReverse )
					{
						m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_PAPEROK;
					}
				}
				else
				{
					if( m_bSelectReverse )
					{
						// On the reverse side a set ejection bit means PRESENT; a zero mask always
						// gives PAPEROK.
						if( m_iASB_Ejection_Bit != 0 && 
							(m_iNewASB & m_iASB_Ejection_Bit) == m_iASB_Ejection_Bit )
						{
							m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_PRESENT;
						}
						else {
							m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_PAPEROK;
						}
					}
					else
					{
						m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_PAPEROK;
					}

					if( m_iCurrentSlipMode == SM_PRINT && !m_bPrintableSlip)
					{
						m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_EMPTY;
					}

					// Only the slip selection left on, with every sensor off, means the form is
					// gone.
					if( !m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor && !m_bEjectionSensor &&
						!m_bPrintableSlip && m_bSelectSlip && !m_bSelectVali && 
						!m_bPrintableVali && !m_bWaitInsertion && !m_bWaitRemoval  &&
						!m_bSelectMICR && !m_bSelectCard)
					{
						m_iSlipPaperState = (int)SLIP_PAPER_STATE.STATUS_SL_EMPTY;
					}
				}
			}
		}

 

		/// <summary>
		/// Ivzђđ߂܂(Oɐݒ肳ĂIvzЂԂ葱܂).
		/// </summary>
		protected override void CheckSelectMode()
		{
			// Printer Control Language
			if( m_bSelectSlip && m_bPrintableSlip && !m_bWaitInsertion && !m_bWaitRemoval ) 
			{
				// A ready slip after an insert-mode select enters SM_PRINT_MODE once and clears
				// the flag; otherwise it enters SM_PRINT. A slip that is not ready leaves the mode
				// unchanged.
				if(this.m_bIsSlipInsertMode){

					this.m_bIsSlipInsertMode = false;

					m_iCurrentSlipMode = SM_PRINT_MODE;
					return;
				}
			
				m_iCheckScannerMode = 1;
				m_iCurrentSlipMode = SM_PRINT;
			}
		}

		/// <summary>
		/// 擾IvzЂԁBIvzȒm̏ꍇAŐVASB̏Ԃɏ]Ԃޏ
		/// <para>m_iCurrentSlipMode is changed by this method.</para>
		/// </summary>
		protected override void CheckValidationPrintMode()
		{
			if(m_iCurrentSlipMode == SM_VALIDATION_PAPERSIDE){
				if(m_bSelectSlip && m_bPrintableSlip && !m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR)
				{
					m_iCheckScannerMode = 1;
					m_iCurrentSlipMode = SM_VALIDATION_PRINT;
				}
			}
			else if(m_iCurrentSlipMode == SM_VALIDATION_TRACK){
				// Two passes: an unselected, unprintable slip first sets the pre-scan flag. A
				// later selected, printable slip without MICR then enters SM_VALIDATION_PRINT and
				// clears the flag.
				if(m_bPreScanFlag)
				{
					if(m_bSelectSlip && m_bPrintableSlip && !m_bSelectMICR){

						m_iCheckScannerMode = 1;

						//IvȒm̏ꍇAŐVASB̏Ԃɏ]Ԃޏ
						m_iCurrentSlipMode = SM_VALIDATION_PRINT;
						m_bPreScanFlag = false;
					}
				}
				else
				{
					if(!m_bSelectSlip && !m_bPrintableSlip)
					{
						m_bPreScanFlag = true;
					}
				}
			}
		}
	}
}
