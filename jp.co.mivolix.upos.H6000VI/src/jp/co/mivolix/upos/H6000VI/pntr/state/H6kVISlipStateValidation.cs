/*
 * Narrows the slip state machine to validation forms. Mode changes, paper state and print side are
 * worked out from the validation sensor and the validation select and printable flags instead of
 * the slip flags. The check scanner, MICR, and every check, MICR and side-change select value are
 * refused with PrinterStateException, while other select values and modes fall through to
 * H6kVISlipState. The overrides read and write the same protected fields as the slip class:
 * current mode, paper state, print side, sensor flags, and the new and committed status words.
 * Members not overridden here, such as Analyze37Header, ParseASB, FireEvent and RenewSlipState,
 * still run the slip class code, including its pull-out handling.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using CommonPrinterState = jp.co.mivolix.upos.core.v1_14_0001m.pntr.state.CommonPrinterState;

namespace jp.co.mivolix.upos.H6000VI.pntr.state
{
    /// <summary>
    /// Inherits the slip class, so a 0x4E pull-out response still sets the pull-out flag, and that
    /// flag is tested again wherever a base ConfirmSlipCondition call reaches the slip class.
    /// </summary>
    public class H6kVISlipStateValidation : H6kVISlipState
    {
        public H6kVISlipStateValidation()
            : base()
        {
        }

        //スリップ紙フォームを扱う関数の無効状態確認
        protected override void ConfirmSlipCondition()
        {
            // This is the validation form version. The checks use the validation flags in place of
            // the slip flags, and there is no pull-out check.
            switch (this.m_iCurrentSlipMode)
            {
                case -1:
                    // When deselected with no form control active, a form that is not printable
                    // for validation counts as absent.
                    if (m_bPrintableVali == false && (m_iFormControl == -1))
                    {
                        throw new PrinterStateException(204, "Out of slip form");
                    }
                    break;
                case 1113:
                case 1124:
                    // While a form is selected, form controls 1 and 4 are refused in both modes.
                    // Form control 2 is refused only in 1113.
                    if (m_iFormControl == 1 ||
                            m_iFormControl == 4)
                    {
                        // Form controls 1 and 4 always get code 1 here, before the paper checks
                        // below are tried.
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }
                    // Because of the else-if, the paper checks run only when this test fails. For
                    // example, in 1124 with form control 2, normal paper and printable validation
                    // the method passes, but in 1113 the same input throws code 1.
                    if (m_iCurrentSlipMode == 1113 &&
                             m_iFormControl == 2)
                    {
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }
                    else if (m_iSlipPaperState == CommonSlipState.SLIP_PAPER_EMPTY
                             || m_bPrintableVali == false)
                    {
                        throw new PrinterStateException(204, "Out of slip form");
                    }
                    break;

                case 1114:
                case 1115:
                    // Same rules as the slip class in 1114 and 1115, but using the validation
                    // select and printable flags.
                    if (m_bOfflineCommandExecuteFunction == true)
                    {
                        // Form control 3 is accepted before any flag is read, whichever branch is
                        // taken.
                        if (m_iFormControl == 3)
                        {
                            break;
                        }
                        // The validation form is still selected but no longer printable and no
                        // form control is active, so its removal is still pending.
                        if (m_bPrintableVali == false && m_bSelectVali == true && m_iFormControl == -1)
                        {
                            throw new PrinterStateException(204,
                                "Waiting for the completion of a form removal.");
                        }
                        if (m_iFormControl != 6 &&
                                (m_iFormControl == 1 ||
                                 m_iFormControl == 2 ||
                                 m_iFormControl == 5 ||
                                 m_iFormControl == 4))
                        {
                            throw new PrinterStateException(1,
                                "Waiting for the completion of a form removal.");
                        }
                        // This reaches the slip class version, whose 1114/1115 branch applies its
                        // own checks again using the pull-out flag and the slip select and
                        // printable flags.
                        base.ConfirmSlipCondition();
                    }
                    else //offlineCommandExecuteFunction
                    {
                        if (m_iFormControl == 3)
                        {
                            break;
                        }
                        if (m_bPrintableVali == false && m_bSelectVali == true && m_iFormControl == -1)
                        {
                            throw new PrinterStateException(204,
                                "Waiting for the completion of a form removal.");
                        }
                        // With the offline command flag cleared, form control 6 is the only case
                        // besides the ones above that gets code 204. Everything else falls to code
                        // 1 below.
                        if (m_iFormControl == 6)
                        {
                            throw new PrinterStateException(204,
                                "Waiting for the completion of a form removal.");
                        }
                        throw new PrinterStateException(1,
                            "Waiting for the completion of a form removal.");
                    }
                    break;
                default:
                    // In the slip class, mode 1110 refuses a pulled-out form first. Other modes go
                    // on to the core rules.
                    base.ConfirmSlipCondition();
                    break;
            }
        }
        //スキャナ動作可能状態確認
        protected override void ConfirmCheckScannerCondition()
        {
            // The check scanner and MICR are never available in validation mode.
            throw new PrinterStateException(-1, "Can not use CheckScanner.");
        }

        //MICR動作可能状態確認
        protected override void ConfirmMICRCondition()
        {
            // MICR is refused with code 1, while the check scanner above uses -1.
            throw new PrinterStateException(1, "Validation mode is selected.");
        }
        //CheckScanner選択定数取得
        protected virtual int GetCheckScannerSelect(bool bCallService)
        {
            // Check scanner and MICR selection both give back 1101 in this class.
            return 1101;
        }

        //MICR選択定数取得
        protected virtual int GetMICRSelect(bool bCallService)
        {
            return 1101;
        }

        /// <summary>スリップ状態を設定します。</summary>
        /// <param name="iSelect">状態を表すフラグです。</param>
        public override void SetSelect(int iSelect)
        {
            // The base SetSelect locks the same object. C# monitors are reentrant, so calling it
            // from inside this lock does not block.
            lock(this){
	            // Check and MICR modes, and side changes, are refused here. Every other value goes
	            // to the slip class, including its special handling of 1112 and -1.
	            switch( iSelect )
	            {
		            // These select values are refused with code -1 before any state changes.
		            case CommonPrinterState.SLIP_CHANGING_SIDE:
			            throw new PrinterStateException( -1, "SLIP_CHANGING_SIDE is not set in this class." );
		            case CommonPrinterState.MICR_WAIT_INSERTION:
			            throw new PrinterStateException( -1, "MICR_WAIT_INSERTION is not set in this class." );
		            case CommonPrinterState.CHECK_WAIT_INSERTION:
			            throw new PrinterStateException( -1, "CHECK_WAIT_INSERTION is not set in this class." );
		            case CommonPrinterState.MICR_SELECTED:
			            throw new PrinterStateException( -1, "MICR_SELECTED is not set in this class." );
		            case CommonPrinterState.CHECK_SELECTED:
			            throw new PrinterStateException( -1, "CHECK_SELECTED is not set in this class." );
		            case CommonPrinterState.CHECK_PRESCAN:
			            throw new PrinterStateException( -1, "CHECK_PRESCAN is not set in this class." );
		            case CommonPrinterState.MICR_EJECT:
			            throw new PrinterStateException( -1, "MICR_EJECT is not set in this class." );
		            case CommonPrinterState.CHECK_EJECT:
			            throw new PrinterStateException( -1, "CHECK_EJECT is not set in this class." );
		            default:
			            // Selecting 1112 while in mode 1124 still goes through here, and the slip
			            // class then sets SLIP_CHANGING_SIDE even though that value is refused as
			            // a direct argument.
			            base.SetSelect( iSelect );
			            return;
	            }
            }
        }

        protected override void CheckSlipWaitInsertionMode()
        {
	        // The validation sensor sees a form while nothing is selected or waiting, so the mode
	        // moves to 1111.
	        if( m_bValiSensor == true &&
		        m_bSelectSlip == false && m_bPrintableSlip == false &&
		        m_bSelectVali == false && m_bPrintableVali == false && m_bWaitInsertion == false &&
		        m_bWaitRemoval == false && m_bSelectMICR == false && m_bSelectCard == false )
	        {
		        // No other mode is assigned here. If the condition fails, the current mode is
		        // kept.
		        m_iCurrentSlipMode = 1111;
	        }
        }

        //バリデーション選択可能状態に変更
        protected override void CheckSelectMode()
        {
            // Validation select and printable flags, not slip flags, move the mode to 1113.
            if (m_bSelectVali == true && m_bPrintableVali == true
                    && m_bWaitInsertion == false && m_bWaitRemoval == false)
            {
                // Unlike the slip class, this leaves the check scanner mode unchanged.
                m_iCurrentSlipMode = 1113;
            }
        }
        //スリップ紙の状態を確認
        protected override void CheckPaperEmpty()
        {
            // 1112 is not among the pre-selection cases here, so in that mode the default branch
            // decides the paper state.
            switch (m_iCurrentSlipMode)
            {
                case -1:
                case 1100:
                case 1110:
                case 1111:
                {
                    // Before selection, paper presence follows the validation sensor rather than
                    // TOF.
                    if (m_bValiSensor == true)
                    {
                        m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NORMAL;
                    }
                    else
                    {
                        m_iSlipPaperState = CommonSlipState.SLIP_PAPER_EMPTY;
                    }
                    break;
                }
                case 1114:
                case 1115:
                {
                    // Removal modes only ever move to empty, once every sensor and selection flag
                    // is off. Otherwise the previous state is kept.
                    if (m_bTOFSensor == false
                            && m_bBOFSensor == false
                            && m_bValiSensor == false
                            && m_bSelectSlip == false
                            && m_bSelectVali == false
                            && m_bPrintableVali == false
                            && m_bWaitInsertion == false
                            && m_bWaitRemoval == false
                            && m_bSelectMICR == false
                            && m_bSelectCard == false)
                    {
                        m_iSlipPaperState = CommonSlipState.SLIP_PAPER_EMPTY;
                    }
                    break;
                }
                case CommonPrinterState.SLIP_CHANGING_SIDE:
                case CommonPrinterState.MICR_SELECTED:
                case CommonPrinterState.CHECK_SELECTED:
                case CommonPrinterState.CHECK_PRESCAN:
                {
                    break;
                }
                default:
                {
                    // Going back from empty needs only the validation sensor. There is no side
                    // condition.
                    if (m_iSlipPaperState == CommonSlipState.SLIP_PAPER_EMPTY)
                    {
                        if (m_bValiSensor == true)
                        {
                            m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NORMAL;
                        }

                    }
                    else
                    {//(this.m_iSlipPaperState == SLIP_PAPER_NORMAL || this.m_iSlipPaperState == SLIP_PAPER_NEAREND)
                        // A selected form that the validation sensor no longer sees counts as
                        // near-end.
                        if (m_bValiSensor == false)
                        {
                            // This can be overridden below, in the same call, by the empty test.
                            m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NEAREND;
                        }

                        // The slip select flag is still set while every sensor and validation flag
                        // is off, so the form counts as gone. This outranks the near-end result
                        // just above, for example when the validation sensor, TOF and BOF all read
                        // false.
                        if (m_bTOFSensor == false
                                && m_bBOFSensor == false
                                && m_bValiSensor == false
                                && m_bEjectionSensor == false
                                && m_bPrintableVali == false
                                && m_bSelectSlip == true
                                && m_bSelectVali == false
                                && m_bPrintableVali == false
                                && m_bWaitInsertion == false
                                && m_bWaitRemoval == false
                                && m_bSelectMICR == false
                                && m_bSelectCard == false)
                        {
                            m_iSlipPaperState = CommonSlipState.SLIP_PAPER_EMPTY;
                        }
                    }
                    break;
                } //default:
            } //switch (m_iCurrentSlipMode)
        }

        //スリップ紙面状態を確認
        protected override void CheckPaperSide()
        {
            // Only 1113, 1124 and side-changing have a print side. Every other mode reports no
            // sensor.
            if( m_iCurrentSlipMode != 1113 && m_iCurrentSlipMode != 1124 &&
                m_iCurrentSlipMode != CommonPrinterState.SLIP_CHANGING_SIDE )
            {
	            // Returning here skips the feed-button test, so the feed button only changes the
	            // side in 1113 and 1124.
	            m_iSlipPrintSide = CommonSlipState.SLIP_NEWSIDE_NO_SENSOR;
	            return;
            }

            // There is no reverse-side handling here. The default is always the front surface.
            m_iSlipPrintSide = CommonSlipState.SLIP_NEWSIDE_SURFACE;

            if( m_iCurrentSlipMode == 1113 ||
                m_iCurrentSlipMode == 1124 )
            {
                if( m_bPrintableVali == false && m_bSelectVali == true && m_bTOFSensor == false && m_bBOFSensor == false )
                {
                    // Side value 3 is used when the validation form is selected but not printable
                    // and both edge sensors are off.
                    m_iSlipPrintSide = 3;
                }
            }

            // Unlike the slip class, center here needs no status-bit edge. It holds for as long as
            // the conditions hold.
            if( m_iCurrentSlipMode == 1113 &&
                m_bPrintableVali == true && m_bSelectVali == true &&
                m_bTOFSensor == false && m_bBOFSensor == false  &&
                m_bEjectionSensor == false  )
            {
	            m_iSlipPrintSide = CommonSlipState.SLIP_NEWSIDE_CENTER;
            }

            if( m_iCurrentSlipMode == 1113 ||
                m_iCurrentSlipMode == 1124 )
            {
                // フィードボタン押下状態
	            if( m_iASB_Feed != 0 )
	            {
		            // The feed bit has to differ between the committed and the new status. For
		            // example, with feed mask 0x08, a committed value of 0x00 and a new value of
		            // 0x08, the XOR gives 0x08 and the side becomes center. After SetLastInstance
		            // sets the committed value to -1, only a new value with the feed bit cleared
		            // gives center.
		            if( ( ( m_iNewASB ^ m_iCurrentASB ) & m_iASB_Feed ) == m_iASB_Feed )
		            {
			            m_iSlipPrintSide = CommonSlipState.SLIP_NEWSIDE_CENTER;
		            }
	            }
            }
        }
    }
}
