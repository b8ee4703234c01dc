/*
 * Tracks the slip station's operating mode as a numeric code in the inherited m_iCurrentSlipMode
 * and uses it, with form-control state, sensor flags and paper state, to decide which operations
 * may run. SetSelect performs requested mode changes under a lock and refuses check-scanner modes
 * and transitions from the wrong mode. The Confirm methods return when an operation is allowed in
 * the current mode and otherwise throw PrinterStateException with a code and a message describing
 * that mode. RenewSlipState and the Check methods move the mode and derive m_iSlipPrintSide and
 * m_iSlipPaperState from sensor and status bits. J7700SlipState inherits all of this unchanged.
 */
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.J7K.pntr.state
{
	/// <summary>
	/// Selections and modes not handled by the switches in SetSelect and RenewSlipState are passed
	/// on to CommonSlipState.
	/// </summary>
	public class J7200SlipState : CommonSlipState
	{
		#region 定数

		// スリップ状態
		private const int NON_SELECTED = -1;
		/// <summary>
		/// SLP_READY and SLP_SELECTED are the only modes from which SetSelect enters SLP_SELECTED
		/// or accepts MICR_WAIT_INSERTION.
		/// </summary>
		private const int SLP_READY = 1100;
		/// <summary>
		/// Used only as the value returned by GetCheckScannerSelect.
		/// </summary>
		private const int SC_CAPTURE_WAIT_SELECT = 1101;
		private const int SLP_SELECTED = 1110;
		private const int SLP_WAIT_INSERTION = 1111;
		private const int SLP_WAITING_INSERTION = 1112;
		private const int SLP_INITIALIZING = 1113;
		private const int SLP_REMOVING = 1114;
		private const int SLP_BOTH_SIDE_REMOVING = 1115;
		private const int SLP_AB_SIDE_WAITING_INSERTION = 1116;
		private const int MICR_WAIT_INSERTION = 1120;
		private const int MICR_INITIALIZE = 1122;
		private const int MICR_SELECTED = 1123;
		private const int SLP_ROTATE_INITIALIZING_AB_SIDE = 1124;
		private const int SLP_ROTATE_REMOVING = 1125;
		private const int CHECK_WAIT_INSERTION = 1130;
		private const int CHECK_SELECTED = 1132;
		private const int CHECK_PRESCAN = 1133;
		private const int CHECK_CLEAR_OUTPUT = 1134;
		private const int CHECK_REMOVING = 1135;

		// フォーム制御状態
		private const int FC_NONE = -1;
		/// <summary>
		/// Values compared with the inherited m_iFormControl; FC_NONE (-1) means no form-control
		/// state.
		/// </summary>
		private const int FC_INSERTED = 1;
		private const int FC_WAITING_INSERT = 2;
		private const int FC_EJECTED = 3;
		private const int FC_RELEASED = 4;
		private const int FC_CHANGE_SIDE = 5;
		private const int FC_SET = 6;

		// 用紙状態
		private const int SPE_OK = 0;
		/// <summary>
		/// Paper states written to m_iSlipPaperState by CheckPaperEmpty.
		/// </summary>
		private const int SPE_NEAREMPTY = 1;
		private const int SPE_EMPTY = 2;

		// 印刷面
		private const int SIDE_UNKNOWN = -1;
		/// <summary>
		/// Print sides written to m_iSlipPrintSide by CheckPaperSide.
		/// </summary>
		private const int SIDE_OUTSIDE = 3;

		// エラーコード
		private const int ERR_NOT_SUPPORTED = -1;
		/// <summary>
		/// First argument of PrinterStateException. ERR_EXT_TRANSMIT is only passed as the extended
		/// code together with ERR_FAILURE.
		/// </summary>
		private const int ERR_MODE = 1;
		private const int ERR_FAILURE = 111;
		private const int ERR_SLP_EMPTY = 204;
		private const int ERR_EXT_TRANSMIT = 1008;

		// エラーメッセージ
		private const string MSG_TRANSMIT_ERROR = "An Error occured while transmitting data";
		private const string MSG_WAITING_INSERTION = "Waiting for the completion of a form insertion.";
		private const string MSG_NO_FORM = "Slip form is not inserted.";
		private const string MSG_NO_CHECK = "Check paper is not inserted.";
		private const string MSG_NO_PAPER = "Out of slip form";
		private const string MSG_MODE_CHANGE = "Slip mode is selected.";
		private const string MSG_CHANGE_SIDE = "Switching the print side.";
		private const string MSG_REMOVING = "Waiting for the completion of a form removal.";
		private const string MSG_MICR_MODE = "Under MICR mode operation.";
		private const string MSG_CHECK_SCANNER_MODE = "Under CheckScanner mode operation.";
		private const string MSG_CHECK_REMOVING = "Waiting for the completion of a check paper removal.";
		private const string MSG_UNKNOWN = "Unknown";

		#endregion

		/// <summary>
		/// 伝票出力モード作成
		/// </summary>
		public J7200SlipState()
			: base()
		{
		}
		/// <summary>
		/// Each case checks the current mode before assigning, so a call either completes a
		/// transition or throws with the mode unchanged. Re-selecting SLP_SELECTED,
		/// SLP_WAITING_INSERTION, MICR_INITIALIZE or MICR_SELECTED while already in it is accepted.
		/// </summary>
		public override void SetSelect(int iSelect)
		{
			// Holding the lock makes the check of m_iCurrentSlipMode and its assignment one step
			// for any other code that locks this object.
			lock(this)
			{
				switch (iSelect)
				{
					// Check-scanner modes cannot be entered through this class; they fail with
					// ERR_NOT_SUPPORTED before any state changes.
					case CHECK_WAIT_INSERTION:
						throw new PrinterStateException(ERR_NOT_SUPPORTED, "CHECK_WAIT_INSERTION is not set in this class.");
					case CHECK_SELECTED:
						throw new PrinterStateException(ERR_NOT_SUPPORTED, "CHECK_SELECTED is not set in this class.");
					case CHECK_PRESCAN:
						throw new PrinterStateException(ERR_NOT_SUPPORTED, "CHECK_PRESCAN is not set in this class.");
					case SLP_SELECTED:
						if ((this.m_iCurrentSlipMode != SLP_READY) && (this.m_iCurrentSlipMode != SLP_SELECTED))
						{
							// Slip transitions report a transmit failure (ERR_FAILURE with
							// extended ERR_EXT_TRANSMIT). The MICR cases below report
							// ERR_NOT_SUPPORTED with the current mode code in the message.
							throw new PrinterStateException(ERR_FAILURE, ERR_EXT_TRANSMIT, MSG_TRANSMIT_ERROR);
						}
						this.m_iCurrentSlipMode = SLP_SELECTED;
						break;
					// Requesting MICR insertion wait records no MICR mode: from SLP_READY the
					// result is SLP_SELECTED, the same as selecting the slip.
					case MICR_WAIT_INSERTION:
						if ((this.m_iCurrentSlipMode != SLP_READY) && (this.m_iCurrentSlipMode != SLP_SELECTED))
						{
							throw new PrinterStateException(ERR_NOT_SUPPORTED, "MICR_WAIT_INSERTION is not set in " + this.m_iCurrentSlipMode + " mode.");
						}
						this.m_iCurrentSlipMode = SLP_SELECTED;
						break;
					case SLP_WAITING_INSERTION:
						if ((this.m_iCurrentSlipMode != SLP_WAIT_INSERTION) && (this.m_iCurrentSlipMode != SLP_ROTATE_INITIALIZING_AB_SIDE)
							&& (this.m_iCurrentSlipMode != SLP_WAITING_INSERTION))
						{
							throw new PrinterStateException(ERR_FAILURE, ERR_EXT_TRANSMIT, MSG_TRANSMIT_ERROR);
						}

						// A wait that began in SLP_ROTATE_INITIALIZING_AB_SIDE becomes
						// SLP_AB_SIDE_WAITING_INSERTION, so insertion for the other side is
						// tracked separately. From SLP_WAIT_INSERTION or SLP_WAITING_INSERTION the
						// result is SLP_WAITING_INSERTION.
						if (this.m_iCurrentSlipMode == SLP_ROTATE_INITIALIZING_AB_SIDE)
						{
							this.m_iCurrentSlipMode = SLP_AB_SIDE_WAITING_INSERTION;
						}
						else
						{
							this.m_iCurrentSlipMode = SLP_WAITING_INSERTION;
						}
						break;
					// MICR modes form a chain: SLP_WAIT_INSERTION to MICR_INITIALIZE, then
					// MICR_INITIALIZE to MICR_SELECTED.
					case MICR_INITIALIZE:
						if ((this.m_iCurrentSlipMode != SLP_WAIT_INSERTION) && (this.m_iCurrentSlipMode != MICR_INITIALIZE))
						{
							throw new PrinterStateException(ERR_NOT_SUPPORTED, "MICR_INITIALIZE is not set in " + this.m_iCurrentSlipMode + " mode.");
						}
						this.m_iCurrentSlipMode = MICR_INITIALIZE;
						break;
					case MICR_SELECTED:
						if ((this.m_iCurrentSlipMode != MICR_INITIALIZE) && (this.m_iCurrentSlipMode != MICR_SELECTED))
						{
							throw new PrinterStateException(ERR_NOT_SUPPORTED, "MICR_SELECTED is not set in " + this.m_iCurrentSlipMode + " mode.");
						}
						this.m_iCurrentSlipMode = MICR_SELECTED;
						break;
					default:
						//基底クラスのSetSelectを実行
						base.SetSelect(iSelect);
						break;
				}

				// Runs only when the first switch did not throw. m_bRemovalMode is cleared for
				// every accepted selection except the removal and clear-output codes, so selecting
				// SLP_REMOVING keeps an existing removal mode.
				switch (iSelect)
				{
					case SLP_REMOVING:
					case SLP_ROTATE_REMOVING:
					case CHECK_CLEAR_OUTPUT:
					case CHECK_SELECTED:
						break;
					default:
						this.m_bRemovalMode = false;
						break;
				}
			}
		}

		/// <summary>
		/// Only NON_SELECTED, and SLP_READY when CheckUnSelected returns true, let this return.
		/// Every other mode throws with a message describing what the slip is doing.
		/// </summary>
		protected override void ConfirmJournalReceiptCondition()
		{
            switch (this.m_iCurrentSlipMode)
            {
                case NON_SELECTED:
                    break;

                case SLP_READY:
                    if (this.CheckUnSelected() == false)
                    {
                        throw new PrinterStateException(ERR_MODE, MSG_MODE_CHANGE);
                    }
                    break;

                case SLP_SELECTED:
                case SLP_WAIT_INSERTION:
                case SLP_WAITING_INSERTION:
                    throw new PrinterStateException(ERR_MODE, MSG_WAITING_INSERTION);

                case SLP_INITIALIZING:
                case SLP_ROTATE_INITIALIZING_AB_SIDE:
                    // While initializing, an empty slip is reported as ERR_SLP_EMPTY rather than
                    // as a mode error.
                    if (this.m_iSlipPaperState == SPE_EMPTY)
                    {
                        throw new PrinterStateException(ERR_SLP_EMPTY, MSG_NO_PAPER);
                    }
                    throw new PrinterStateException(ERR_MODE, MSG_MODE_CHANGE);

                case SLP_AB_SIDE_WAITING_INSERTION:
                    throw new PrinterStateException(ERR_MODE, MSG_CHANGE_SIDE);

                case SLP_REMOVING:
                case SLP_BOTH_SIDE_REMOVING:
                    throw new PrinterStateException(ERR_MODE, MSG_REMOVING);

                case MICR_INITIALIZE:
                case MICR_SELECTED:
                    throw new PrinterStateException(ERR_MODE, MSG_MICR_MODE);

                case CHECK_SELECTED:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_SCANNER_MODE);

                case CHECK_PRESCAN:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_SCANNER_MODE);

                case CHECK_REMOVING:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_REMOVING);

                default:
                    throw new PrinterStateException(ERR_MODE, MSG_UNKNOWN);
			}
		}

		/// <summary>
		/// Returns when slip printing may proceed in the current mode and form-control state;
		/// otherwise throws.
		/// </summary>
		protected override void ConfirmSlipCondition()
		{
			switch(this.m_iCurrentSlipMode)
			{
				case NON_SELECTED:
					// With no mode selected, a printable slip or any form-control state other than
					// FC_NONE is enough. For example, FC_EJECTED with m_bPrintableSlip false still
					// passes.
					if (this.m_bPrintableSlip || this.m_iFormControl != FC_NONE)
					{
						return;
					}
					throw new PrinterStateException(ERR_SLP_EMPTY, MSG_NO_PAPER);

				case SLP_READY:
					// A released form is accepted only when neither TOF nor BOF detects paper;
					// FC_RELEASED with TOF true throws MSG_NO_FORM.
					if ((this.m_iFormControl == FC_INSERTED) || (this.m_iFormControl == FC_SET)
						|| ((this.m_iFormControl == FC_RELEASED) && (this.m_bTOFSensor == false) && (this.m_bBOFSensor == false)))
					{
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_NO_FORM);

				case SLP_SELECTED:
                    if (this.m_iFormControl == FC_INSERTED)
                    {
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_NO_FORM);

				case SLP_WAIT_INSERTION:
                    if ((this.m_iFormControl == FC_INSERTED) || (this.m_iFormControl == FC_WAITING_INSERT))
                    {
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_WAITING_INSERTION);

                case SLP_WAITING_INSERTION:
					if(this.m_iFormControl == FC_WAITING_INSERT){
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_WAITING_INSERTION);

				// Checks run in order. An inserted or released form is a mode change, and so is a
				// form still awaited in SLP_INITIALIZING. Empty paper comes next, then the slip
				// must be printable. The rotate mode skips both the waiting-form and the printable
				// tests, so it passes with FC_WAITING_INSERT and paper not empty.
				case SLP_INITIALIZING:
				case SLP_ROTATE_INITIALIZING_AB_SIDE:
                    if ((this.m_iFormControl == FC_INSERTED) || (this.m_iFormControl == FC_RELEASED))
                    {
                        throw new PrinterStateException(ERR_MODE, MSG_MODE_CHANGE);
                    }

                    if ((this.m_iCurrentSlipMode == SLP_INITIALIZING) && (this.m_iFormControl == FC_WAITING_INSERT))
                    {
                        throw new PrinterStateException(ERR_MODE, MSG_MODE_CHANGE);
                    }

                    if (this.m_iSlipPaperState == SPE_EMPTY)
                    {
						throw new PrinterStateException(ERR_SLP_EMPTY, MSG_NO_PAPER);
					}

                    if (this.m_bPrintableSlip || (this.m_iCurrentSlipMode == SLP_ROTATE_INITIALIZING_AB_SIDE)) {
						return;
					}
					throw new PrinterStateException(ERR_SLP_EMPTY, MSG_NO_PAPER);

                case SLP_AB_SIDE_WAITING_INSERTION:
					if(this.m_iFormControl == FC_CHANGE_SIDE){
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_CHANGE_SIDE);

				case SLP_REMOVING:
				case SLP_BOTH_SIDE_REMOVING:
                    if (this.m_iFormControl == FC_EJECTED)
                    {
                        return;
                    }
                    // An ejected form allows the call. Otherwise a selected but non-printable slip
                    // gets ERR_SLP_EMPTY and anything else gets ERR_MODE, both with the removal
                    // message.
                    if (this.m_bSelectSlip && (this.m_bPrintableSlip == false))
                    {
                        throw new PrinterStateException(ERR_SLP_EMPTY, MSG_REMOVING);
                    }
                    throw new PrinterStateException(ERR_MODE, MSG_REMOVING);

				case MICR_INITIALIZE:
                    if (this.m_iFormControl == FC_WAITING_INSERT)
                    {
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_MICR_MODE);

                case MICR_SELECTED:
                    throw new PrinterStateException(ERR_MODE, MSG_MICR_MODE);

                case CHECK_SELECTED:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_SCANNER_MODE);

                case CHECK_PRESCAN:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_SCANNER_MODE);

                case CHECK_REMOVING:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_REMOVING);
				
				default:
					throw new PrinterStateException(ERR_MODE, MSG_UNKNOWN);
			}
		}
		/// <summary>
		/// The check scanner is refused in every mode.
		/// </summary>
		protected override void ConfirmCheckScannerCondition()
		{
			throw new PrinterStateException(ERR_NOT_SUPPORTED, "Can not use CheckScanner.");
		}

		/// <summary>
		/// Follows ConfirmSlipCondition with MICR rules. SLP_READY does not accept FC_SET,
		/// SLP_WAITING_INSERTION always throws, and the initializing modes pass only once the form
		/// is ejected.
		/// </summary>
		protected override void ConfirmMICRCondition()
		{
			switch(this.m_iCurrentSlipMode)
			{
				case NON_SELECTED:
					return;

				case SLP_READY:
					if ((this.m_iFormControl == FC_INSERTED)
						|| ((this.m_iFormControl == FC_RELEASED) && (this.m_bTOFSensor == false) && (this.m_bBOFSensor == false)))
					{
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_NO_CHECK);

				case SLP_SELECTED:
					if(this.m_iFormControl == FC_INSERTED){
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_NO_CHECK);

				case SLP_WAIT_INSERTION:
                    if ((this.m_iFormControl == FC_INSERTED) || (this.m_iFormControl == FC_WAITING_INSERT))
                    {
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_WAITING_INSERTION);

				case SLP_WAITING_INSERTION:
					throw new PrinterStateException(ERR_MODE, MSG_WAITING_INSERTION);

				case SLP_INITIALIZING:
				case SLP_ROTATE_INITIALIZING_AB_SIDE:
                    if (this.m_iFormControl == FC_EJECTED)
                    {
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_MODE_CHANGE);

				case SLP_AB_SIDE_WAITING_INSERTION:
					throw new PrinterStateException(ERR_MODE, MSG_CHANGE_SIDE);

				case SLP_REMOVING:
				case SLP_BOTH_SIDE_REMOVING:
                    if (this.m_iFormControl == FC_EJECTED)
                    {
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_REMOVING);

				case MICR_INITIALIZE:
				case MICR_SELECTED:
					// In MICR modes the call is allowed while any one of the TOF, BOF, validation
					// or ejection sensors detects paper; with all four clear it throws the removal
					// message.
					if(this.m_bTOFSensor == true || this.m_bBOFSensor == true
						|| this.m_bValiSensor == true || this.m_bEjectionSensor == true)
					{
						return;
					}
					throw new PrinterStateException(ERR_MODE, MSG_REMOVING);

				case CHECK_SELECTED:
					throw new PrinterStateException(ERR_MODE, MSG_CHECK_SCANNER_MODE);

				case CHECK_PRESCAN:
					throw new PrinterStateException(ERR_MODE, MSG_CHECK_SCANNER_MODE);

				case CHECK_REMOVING:
					throw new PrinterStateException(ERR_MODE, MSG_CHECK_REMOVING);

				default:
					throw new PrinterStateException(ERR_MODE, MSG_UNKNOWN);
			}
		}

        /// <summary>
        /// Commands may run only in NON_SELECTED, SLP_READY, or SLP_INITIALIZING with paper not
        /// empty. Unlike ConfirmSlipCondition, empty paper here throws ERR_MODE, not ERR_SLP_EMPTY.
        /// </summary>
        protected override void ConfirmCmdExecCondition()
        {
            switch (this.m_iCurrentSlipMode)
            {
                case NON_SELECTED:
                case SLP_READY:
                    break;

                case SLP_SELECTED:
                case SLP_WAIT_INSERTION:
                case SLP_WAITING_INSERTION:
                    throw new PrinterStateException(ERR_MODE, MSG_WAITING_INSERTION);

                case SLP_INITIALIZING:
                    if (this.m_iSlipPaperState == SPE_EMPTY)
                    {
                        throw new PrinterStateException(ERR_MODE, MSG_NO_PAPER);
                    }
                    break;

                case SLP_ROTATE_INITIALIZING_AB_SIDE:
                case SLP_AB_SIDE_WAITING_INSERTION:
                    throw new PrinterStateException(ERR_MODE, MSG_CHANGE_SIDE);

                case SLP_REMOVING:
                case SLP_BOTH_SIDE_REMOVING:
                    throw new PrinterStateException(ERR_MODE, MSG_REMOVING);

                case MICR_INITIALIZE:
                case MICR_SELECTED:
                    throw new PrinterStateException(ERR_MODE, MSG_MICR_MODE);

                case CHECK_SELECTED:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_SCANNER_MODE);

                case CHECK_PRESCAN:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_SCANNER_MODE);

                case CHECK_REMOVING:
                    throw new PrinterStateException(ERR_MODE, MSG_CHECK_REMOVING);

                default:
                    throw new PrinterStateException(ERR_MODE, MSG_UNKNOWN);
            }
        }


        /// <summary>
        /// CheckScannerのモードに対応するcommandコードを戻す。
        /// </summary>
        /// <param name="bCallService">true:サービスオブジェクトから呼ばれた時true</param>
        /// <returns>コード</returns>
        protected virtual int GetCheckScannerSelect(bool bCallService)
        {
            // bCallService does not affect the result; SC_CAPTURE_WAIT_SELECT is always returned.
            return SC_CAPTURE_WAIT_SELECT;
        }

        /// <summary>
        /// The three handled mode groups use their own sequence of checks; all other modes use the
        /// base RenewSlipState.
        /// </summary>
        protected override void RenewSlipState()
        {
            switch (this.m_iCurrentSlipMode)
            {
                case SLP_SELECTED:
                    CheckUnSelectedMode();
                    CheckSlipWaitInsertionMode();
                    break;

                // The two insertion checks test complementary sensor conditions with the same flag
                // test, and the first only assigns the mode. So at most one of them changes it.
                case SLP_WAIT_INSERTION:
                    CheckUnSelectedMode();
                    CheckSlipWaitingInsertionMode();
                    CheckSlipWaitInsertionMode();
                    CheckSelectMode();
                    break;

                case SLP_INITIALIZING:
                case SLP_ROTATE_INITIALIZING_AB_SIDE:
                    // During initialization only the removal check runs.
                    CheckSlipRemovalMode();
                    break;
                default:
                    base.RenewSlipState();
                    break;
            }
        }

        /// <summary>
        /// Falls back to SLP_SELECTED when a reported sensor (its ASB bit nonzero) does not detect
        /// paper. The slip must also be selected, not yet printable and waiting for insertion with
        /// no removal pending. A zero ASB bit makes that sensor count as detecting.
        /// </summary>
        protected override void CheckSlipWaitingInsertionMode()
		{
			//TOFまたはBOFが未検知
			if((this.m_iASB_TOF_Bit != 0 && this.m_bTOFSensor == false)
				|| (this.m_iASB_BOF_Bit != 0 && this.m_bBOFSensor == false)){
				if(this.m_bSelectSlip && this.m_bPrintableSlip == false && this.m_bWaitInsertion &&
						this.m_bWaitRemoval == false){
                    this.m_iCurrentSlipMode = SLP_SELECTED;
				}
			}
		}

		/// <summary>
		/// The complement of CheckSlipWaitingInsertionMode: with every reported sensor detecting
		/// and the same flags, the mode becomes SLP_WAIT_INSERTION. For example, with the TOF bit
		/// nonzero and TOF true but the BOF bit zero, BOF is ignored and the mode changes.
		/// </summary>
		protected override void CheckSlipWaitInsertionMode()
		{
			//TOF・BOFともに検知している
			if(this.m_iASB_TOF_Bit == 0 || this.m_bTOFSensor){
				if(this.m_iASB_BOF_Bit == 0 || this.m_bBOFSensor){
					if(this.m_bSelectSlip && this.m_bPrintableSlip == false && this.m_bWaitInsertion &&
							this.m_bWaitRemoval == false){
                        this.m_iCurrentSlipMode = SLP_WAIT_INSERTION;
					}
				}
			}
		}

		/// <summary>
		/// Once the slip is selected but not printable and neither insertion nor removal is
		/// awaited, MICR_SELECTED moves to SLP_ROTATE_INITIALIZING_AB_SIDE.
		/// </summary>
		protected override void CheckValidationPrintMode()
		{
            if (this.m_iCurrentSlipMode == MICR_SELECTED)
            {
				if(this.m_bSelectSlip && this.m_bPrintableSlip == false && this.m_bWaitInsertion == false &&
						this.m_bWaitRemoval == false){
                    this.m_iCurrentSlipMode = SLP_ROTATE_INITIALIZING_AB_SIDE;
				}
			}
		}

		/// <summary>
		/// Outside the initializing and side-change modes the side is reset to unknown. In
		/// SLP_INITIALIZING with both TOF and BOF clear it becomes SIDE_OUTSIDE; in all other cases
		/// it is left as it was.
		/// </summary>
		protected override void CheckPaperSide()
		{
			if(this.m_iCurrentSlipMode != SLP_INITIALIZING &&
			   this.m_iCurrentSlipMode != SLP_ROTATE_INITIALIZING_AB_SIDE && 
			   this.m_iCurrentSlipMode != SLP_AB_SIDE_WAITING_INSERTION)
            {
				this.m_iSlipPrintSide = SIDE_UNKNOWN;		//-1
				return;
			}

			//ユーザ押下可能になったとしても、TOF未検知なら、印刷しない
            if ((this.m_iCurrentSlipMode == SLP_INITIALIZING) &&
				 this.m_bTOFSensor == false && this.m_bBOFSensor == false)
            {
				this.m_iSlipPrintSide = SIDE_OUTSIDE;		//3
			}
		}

		/// <summary>
		/// The result depends on the mode group. Idle and insertion modes recompute it from
		/// sensors, and removal modes can only set empty. MICR, check, rotate and side-change modes
		/// leave it alone. The remaining modes, such as SLP_INITIALIZING, update it from the stored
		/// state, status bits and flags.
		/// </summary>
		protected override void CheckPaperEmpty()
        {
            if ((this.m_iCurrentSlipMode == NON_SELECTED)
				||  (this.m_iCurrentSlipMode == SLP_READY)
				||  (this.m_iCurrentSlipMode == SLP_SELECTED)
				||  (this.m_iCurrentSlipMode == SLP_WAIT_INSERTION))
            {
				// Here paper is OK only if every reported sensor detects; a zero ASB bit skips
				// that sensor.
				if((this.m_iASB_TOF_Bit == 0 || this.m_bTOFSensor == true)
						&& (this.m_iASB_BOF_Bit == 0 || this.m_bBOFSensor == true)){
					this.m_iSlipPaperState = SPE_OK;			//0
				}
				else{
					this.m_iSlipPaperState = SPE_EMPTY;		//2
				}
				return;
			}
            if (this.m_iCurrentSlipMode == SLP_WAITING_INSERTION)
            {
				// While waiting for insertion the ASB bits are ignored, and a detection by either
				// TOF or BOF counts as OK.
				if(this.m_bTOFSensor == false && this.m_bBOFSensor == false){
					this.m_iSlipPaperState = SPE_EMPTY;		//2
				}
				else{
					this.m_iSlipPaperState = SPE_OK;			//0
				}
			}
            else if ((this.m_iCurrentSlipMode == SLP_REMOVING)
				||   (this.m_iCurrentSlipMode == SLP_BOTH_SIDE_REMOVING))
            {
				// Empty is set only when all sensors and selection flags are clear; otherwise the
				// previous state is kept.
				if(this.m_bTOFSensor == false && this.m_bBOFSensor == false && this.m_bValiSensor == false
						&& this.m_bSelectSlip == false && this.m_bSelectVali == false && this.m_bPrintableVali == false
						&& this.m_bWaitInsertion == false && this.m_bWaitRemoval == false
						&& this.m_bSelectMICR == false && this.m_bSelectCard == false){		
					this.m_iSlipPaperState = SPE_EMPTY;		//2
				}
			}
            else if ((this.m_iCurrentSlipMode != SLP_AB_SIDE_WAITING_INSERTION)
				&&   (this.m_iCurrentSlipMode != MICR_SELECTED)
				&&   (this.m_iCurrentSlipMode != MICR_INITIALIZE)
				&&   (this.m_iCurrentSlipMode != SLP_ROTATE_INITIALIZING_AB_SIDE)
				&&   (this.m_iCurrentSlipMode != CHECK_SELECTED)
				&&   (this.m_iCurrentSlipMode != CHECK_PRESCAN)
			)
            {
				// An empty state recovers to OK only when every reported sensor detects; until
				// then near-end is not evaluated.
				if (this.m_iSlipPaperState == SPE_EMPTY)	//2
				{
					if((this.m_iASB_TOF_Bit == 0 || this.m_bTOFSensor == true)
							&& (this.m_iASB_BOF_Bit == 0	|| this.m_bBOFSensor == true))
					{
						this.m_iSlipPaperState = SPE_OK;	//0
					}
				}
				else
				{
					// Near-empty needs every bit of the near-end mask to be present in m_iNewASB.
					// With mask 0x04 and m_iNewASB 0x05, 0x05 & 0x04 equals 0x04, so the state is
					// near-empty unless m_bSelectReverse is set. A zero mask never gives
					// near-empty.
					if(this.m_iASB_SlipNearEnd != 0 
							&& (this.m_iNewASB & this.m_iASB_SlipNearEnd) == this.m_iASB_SlipNearEnd 
							&& this.m_bSelectReverse == false)
					{
						this.m_iSlipPaperState = SPE_NEAREMPTY;	//1
					}
					else
					{
						this.m_iSlipPaperState = SPE_OK;		//0
					}

					// Overrides the result with empty when no sensor detects paper and the slip is
					// selected but not printable, with nothing else selected or awaited.
					if(this.m_bTOFSensor == false && this.m_bBOFSensor == false && this.m_bValiSensor == false 
							&& this.m_bEjectionSensor == false
							&& this.m_bPrintableSlip == false && this.m_bSelectSlip == true && this.m_bSelectVali == false && this.m_bPrintableVali == false
							&& this.m_bWaitInsertion == false && this.m_bWaitRemoval == false
							&& this.m_bSelectMICR == false && this.m_bSelectCard == false)
					{
						this.m_iSlipPaperState = SPE_EMPTY;		//2
					}
				}
			}
		}
	}


	/// <summary>
	/// Adds no members, so this model follows the J7200SlipState rules unchanged.
	/// </summary>
	public class J7700SlipState : J7200SlipState
	{
		public J7700SlipState()
			: base()
		{
		}
	}

}
