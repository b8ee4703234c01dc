/*
 * Keeps the printer's slip-station state on top of CommonSlipState. It turns the ASB status bits
 * into paper state, print side and slip mode, refuses slip operations that do not fit the current
 * mode, and reports changes through the state callback. A 0x37 response whose second byte is 0x4E
 * sets a pullout flag. While that flag is set, paper-state events are held back and slip checks in
 * modes 1110, 1114 and 1115 throw, until RenewSlipState runs and leaves the mode at 1100. The
 * cycle runs ParseASB, RenewSlipState, FireEvent, then copies the new values into the last-seen
 * fields, as SetLastInstance shows.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using CommonPrinterState = jp.co.mivolix.upos.core.v1_14_0001m.pntr.state.CommonPrinterState;
using UPOS = jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.H6000VI.pntr.state
{
    public class H6kVISlipState : CommonSlipState
    {
        //コンストラクタ
        public H6kVISlipState() : base()
        {
        } //H6kVISlipState()

        //前回インスタンスの状態を引き継ぐ
        public override void SetLastInstance(object objTarget)
        {
            // A target of another type makes the cast throw, and the method returns with this
            // instance unchanged.
            H6kVISlipState objLastState = null;
            try
            {
                objLastState = (H6kVISlipState)objTarget;
            }
            catch (Exception)
            {
                return;
            }
            m_iNewASB = objLastState.m_iNewASB;
            // -1 has every bit set, so in the XOR tests of CheckPaperSide a bit counts as changed
            // exactly when it is clear in the copied m_iNewASB.
            m_iCurrentASB = -1;
            m_iCurrentSlipMode = objLastState.m_iCurrentSlipMode;
            m_iSlipPaperState = objLastState.m_iSlipPaperState;
            m_iLastSlipPaperState = objLastState.m_iLastSlipPaperState;
            m_iSlipPrintSide = objLastState.m_iSlipPrintSide;
            m_iLastSlipPrintSide = objLastState.m_iLastSlipPrintSide;
            // Replays one full cycle on the inherited status, so this instance derives its
            // mode-dependent state and sends any pending events.
            ParseASB(false);
            RenewSlipState();
            RenewSlipPaperState();
            FireEvent();
            // Commits the results as the baseline; later FireEvent calls report only differences
            // from these values.
            m_iCurrentASB = m_iNewASB;
            m_iLastSlipPaperState = m_iSlipPaperState;
            m_iLastSlipPrintSide = m_iSlipPrintSide;
        } //SetLastInstance(object objTarget)

        //フィードボタンのASBビット
        protected int m_iASB_Feed;
        /// <summary>
        /// Holds the mode as it was when RenewSlipState last began. FireEvent compares it with the
        /// current mode to spot the step from 1112 to 1113.
        /// </summary>
        protected volatile int m_iLastSlipMode = -1;
        //スリップ紙引き抜きフラグ。
        protected bool m_bSlipPullout = false;

        //スリップ紙フォームを扱う関数の無効状態確認
        protected override void ConfirmSlipCondition()
        {
	        // Mode 1110 adds only the pullout check before the base rules. Modes 1114 and 1115
	        // check pullout first. Form control 3 then passes without the base checks. A slip that
	        // is selected but not printable, with form control -1, throws code 204.
	        switch (this.m_iCurrentSlipMode)
	        {
		        case 1110:
		        {
			        if ( m_bSlipPullout == true )
			        {
				        throw new PrinterStateException( 204, "Out of slip form" );
			        }
			        base.ConfirmSlipCondition();
			        break;
		        }
		        case 1114:
		        case 1115:
		        {
			        // With offline command execution on, form control 1, 2, 4 or 5 throws code 1,
			        // and any other value goes on to the base checks.
			        if ( m_bOfflineCommandExecuteFunction == true )
			        {
				        if (this.m_bSlipPullout)
				        {
					        throw new PrinterStateException(204, "Out of slip form");
				        }
				        if (m_iFormControl == 3)
				        {
					        break;
				        }
				        if (this.m_bPrintableSlip == false && m_bSelectSlip == true && this.m_iFormControl == -1)
				        {
					        throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
				        }
				        if (this.m_iFormControl != 6 &&
					        (this.m_iFormControl == 1 ||
					         this.m_iFormControl == 2 ||
					         this.m_iFormControl == 5 ||
					         this.m_iFormControl == 4))
				        {
					        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
				        }
				        base.ConfirmSlipCondition();
			        }
			        else //offlineCommandExecuteFunction
			        {
				        if (this.m_bSlipPullout)
				        {
					        throw new PrinterStateException(204, "Out of slip form");
				        }
				        if (m_iFormControl == 3)
				        {
					        break;
				        }
				        if (this.m_bPrintableSlip == false && m_bSelectSlip == true && this.m_iFormControl == -1)
				        {
					        throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
				        }
				        // In this branch the base checks never run. Form control 6 throws code 204
				        // and every remaining value throws code 1; for example, mode 1115 with
				        // form control 0 gets code 1.
				        if (m_iFormControl == 6)
				        {
					        throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
				        }
				        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
			        }
			        break;
		        }
		        default:
		        {
			        base.ConfirmSlipCondition();
			        break;
		        }
	        }
        }

        public override void Analyze37Header(byte[] abyData)
        {
            //引き抜き検出の追加
            if (abyData[1] == 0x4E)
            {
                // A second byte of 0x4E marks the slip as pulled out, so abyData must hold at
                // least two bytes. The callback gets StateEvent(2, 5) with 64, and any exception
                // it throws is swallowed so the update below still runs.
                if (this.m_objStateCallBack != null)
                {
                    StateEvent ea = new StateEvent(2, 5);
                    try
                    {
                        this.m_objStateCallBack.UpdateState(ea, 64);
                    }
                    catch (Exception)
                    {
                    }
                } //if(this.m_objStateCallBack != null)
                base.m_iSlipPaperState = CommonSlipState.SLIP_PAPER_EMPTY;

		        // FireEvent runs before the pullout flag is set, so the change to empty is still
		        // reported once. Later paper events are held back until the flag clears.
		        this.FireEvent();
                m_bSlipPullout = true;
                return;
            } //if(abyData[1] == 0x4E)
            // Any other response gets the base handling; the pullout path returns without it.
            base.Analyze37Header(abyData);
        } //Analyze37Header(byte[] abyData)

        //プリンタキャパビリティー構造体設定メソッド
        public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
        {
            lock (this)
            {
                // Null is rejected before any field changes. A feed mask of 0 turns off
                // feed-button detection in CheckPaperSide.
                if (objCapStruct == null)
                {
                    throw new UPOS.IllegalParameterException(1004, "objCapStruct");
                }
                m_iASB_Feed = objCapStruct.GetASB_FeedButton();
                base.SetPrinterCapStruct(objCapStruct);
            }
        }

        /// <summary>
        /// スリップ状態を設定します。
        /// </summary>
        /// <param name="iSelect">状態を表すフラグです。</param>
        public override void SetSelect(int iSelect)
        {
            lock(this){
	            // Selecting 1112 is allowed only from 1111, 1124 or 1112 itself; from any other
	            // mode it throws PrinterStateException with 111 and 1008. Coming from 1124, the
	            // mode becomes SLIP_CHANGING_SIDE instead, and this case never calls the base. For
	            // -1 the base runs first and RenewSlipState then recomputes the mode at once.
	            // Every other value goes only to the base.
	            switch( iSelect )
	            {
		            case 1112:
			            if( m_iCurrentSlipMode != 1111 &&
				            m_iCurrentSlipMode != 1124 &&
				            m_iCurrentSlipMode != 1112 )
			            {
				            throw new PrinterStateException( 111,
					            1008, "An Error occured while transmitting data" );
			            }

			            if( m_iCurrentSlipMode == 1124 )
			            {
				            this.m_iCurrentSlipMode = CommonPrinterState.SLIP_CHANGING_SIDE;
			            }
			            else
			            {
				            this.m_iCurrentSlipMode = 1112;
			            }

			            return;
		            case -1:
			            base.SetSelect( iSelect );
			            RenewSlipState();
			            return;
	            }

	            base.SetSelect( iSelect );
            }
        } //SetSelect(int iSelect)

        protected override void RenewSlipState()
        {
            // Recorded before the switch, because the checks below may change the current mode and
            // FireEvent needs the earlier one.
            this.m_iLastSlipMode = this.m_iCurrentSlipMode;

            switch (this.m_iCurrentSlipMode)
            {
                // In modes 1113 and 1124, only the removal and unselected checks run, in place of
                // the base renewal.
                case 1113:
                case 1124:
                    CheckSlipRemovalMode();
                    CheckUnSelectedMode();
                    break;
                default:
                    base.RenewSlipState();
                    break;
            }
	        // 引き抜き状態の解除
	        if( m_bSlipPullout == true && m_iCurrentSlipMode == 1100 )
	        {
		        // The flag clears only when the renewal leaves the mode at 1100; any other
		        // resulting mode keeps it.
		        m_bSlipPullout = false;
	        }

        }

        //スリップ紙情報状態の未観測イベントの確認
        protected override void FireEvent()
        {
            int	iLastSlipPrintSide = m_iSlipPrintSide;

            // A step from 1112 to 1113, with the side going from NO_SENSOR to CENTER, is reported
            // as SURFACE. Example: last mode 1112, mode 1113, last side NO_SENSOR, side CENTER;
            // the side becomes SURFACE, and the side check below sends StateEvent(2, SURFACE).
            if ( this.m_iLastSlipMode == 1112 &&
                    this.m_iCurrentSlipMode == 1113 &&
                    this.m_iLastSlipPrintSide == CommonSlipState.SLIP_NEWSIDE_NO_SENSOR &&
                    this.m_iSlipPrintSide == CommonSlipState.SLIP_NEWSIDE_CENTER )
            {
                this.m_iSlipPrintSide = CommonSlipState.SLIP_NEWSIDE_SURFACE;
            }
            // スリップ紙状態のイベント発生
            if (m_iLastSlipPaperState != m_iSlipPaperState)
            {
                // 引き抜き検出中はイベントを発行しない。
                if ( m_bSlipPullout == false
                        && this.m_objStateCallBack != null )
                {
                    // The paper state indexes m_aiStateBase to give the event value, which is sent
                    // with 16. Nothing is sent while pullout is flagged or when no callback is
                    // set, and callback exceptions are swallowed.
                    StateEvent ea = new StateEvent(1,
                            m_aiStateBase[this.m_iSlipPaperState]);
                    try
                    {
                        this.m_objStateCallBack.UpdateState(ea, 16);
                    }
                    catch (Exception)
                    {
                    }
                } //if(this.m_objStateCallBack != null)
            } //if(this.m_iLastSlipPaperState != this.m_iSlipPaperState)

            // スリップ面状態が変化した時に通知
            if (m_iLastSlipPrintSide != m_iSlipPrintSide)
            {
                if (this.m_objStateCallBack != null)
                {
                    // The side value itself is sent with 32 whenever it differs from the last-seen
                    // side.
                    StateEvent ea = new StateEvent(2,
                            m_iSlipPrintSide);
                    try
                    {
                        this.m_objStateCallBack.UpdateState(ea, 32);
                    }
                    catch (Exception)
                    {
                    }
                } //if(this.m_objStateCallBack != null)
            } //if(m_iLastSlipPrintSide != m_iSlipPrintSide)

            // スリップ紙面状態が断面の時は前回の面状態に戻す
            if(this.m_iSlipPrintSide == CommonSlipState.SLIP_NEWSIDE_CENTER)
            {
                // CENTER is a passing state: it is reported once and then replaced by the
                // last-seen side.
                this.m_iSlipPrintSide = m_iLastSlipPrintSide;
            } //if(this.m_iSlipPrintSide == SLIP_NEWSIDE_CENTER)

	        if (this.m_iLastSlipMode == 1112 &&
		        this.m_iCurrentSlipMode == 1113 &&
		        this.m_iLastSlipPrintSide == CommonSlipState.SLIP_NEWSIDE_NO_SENSOR &&
		        this.m_iSlipPrintSide == CommonSlipState.SLIP_NEWSIDE_CENTER )
	        {
	            this.m_iLastSlipPaperState = m_iSlipPaperState;
	            this.m_iLastSlipPrintSide = m_iSlipPrintSide;
		        this.m_iSlipPrintSide = iLastSlipPrintSide;
	        }
        }

        /// <summary>スリップ状態を解析します。</summary>
        /// <param name="bReAnalyze">再解析するか。</param>
        protected override void ParseASB(bool bReAnalyze)
        {
            // The raw bits are adjusted before the base parse only in mode 1112. TOF, BOF,
            // slip-select and printable are read active-low, so a clear bit means true.
            // Wait-insertion is read active-high. A zero mask leaves TOF true and the others
            // false, and it leaves m_bWaitInsertion at its old value.
            if ( m_iCurrentSlipMode == 1112 )
            {
                bool _tof;
                bool _bof;
                bool _slip;
                bool _printable;

                _tof = true;
                _bof = false;
                _slip = false;
                _printable = false;
                if (m_iASB_TOF_Bit != 0)
                {
                    _tof = ((m_iNewASB & m_iASB_TOF_Bit) == 0) ? (true) : (false);
                }
                if (m_iASB_BOF_Bit != 0)
                {
                    _bof = ((m_iNewASB & m_iASB_BOF_Bit) == 0) ? (true) : (false);
                }
                if (m_iASB_SelectSlip_Bit != 0)
                {
                    _slip = ((m_iNewASB & m_iASB_SelectSlip_Bit) == 0) ? (true) : (false);
                }
                if (m_iASB_PrintableSlip_Bit != 0)
                {
                    _printable = ((m_iNewASB & m_iASB_PrintableSlip_Bit) == 0) ? (true) : (false);
                }
                if (m_iASB_WaitInsertion_Bit != 0)
                {
                    m_bWaitInsertion = ((m_iNewASB & m_iASB_WaitInsertion_Bit) == m_iASB_WaitInsertion_Bit) ? ((true)) : ((false));
                }
                // When TOF and BOF are both off, the slip is selected but not printable and no
                // insertion is awaited, the TOF bit is cleared so the base parse reads TOF as on.
                // Example: a TOF mask of 0x04 and m_iNewASB 0x0C give 0x08.
                if ((!_tof && !_bof) && _slip && (!_printable) && (!m_bWaitInsertion))
                {
                    m_iNewASB &= ~(m_iASB_TOF_Bit); //TOFビットを落とす
                }
            } //if(m_iCurrentSlipMode == 1112)

            base.ParseASB(bReAnalyze);
        } //ParseASB(bool bReAnalyze)

        //スリップ紙現在面状態の確認
        protected override void CheckPaperSide()
        {
            // Three passes, each able to overwrite the one before. The first sets a base side from
            // the mode and the reverse selection. The second refines it in modes 1113 and 1124.
            // The third forces CENTER when the feed button toggles.
            switch (m_iCurrentSlipMode)
            {
                case 1113:
                case 1124:
                case CommonPrinterState.SLIP_CHANGING_SIDE:
                case CommonPrinterState.CHECK_SELECTED:
                case CommonPrinterState.CHECK_PRESCAN:
                {
                    if (m_bSelectReverse == true)
                    {
                        m_iSlipPrintSide = SLIP_NEWSIDE_BACK;
                    }
                    else
                    {
                        m_iSlipPrintSide = SLIP_NEWSIDE_SURFACE;
                    }
                    break;
                }
                default:
                {
                    m_iSlipPrintSide = SLIP_NEWSIDE_NO_SENSOR;
                    break;
                }
            }

            switch (m_iCurrentSlipMode)
            {
                case 1113:
                {
                    // In 1113 and 1124, a selected but not printable slip with TOF and BOF both
                    // off gets side 3.
                    if (m_bPrintableSlip == false && m_bSelectSlip == true
                            && m_bTOFSensor == false && m_bBOFSensor == false )
                    {
                        m_iSlipPrintSide = 3;
                    }
                    // In 1113, CENTER is set when the slip is selected and printable, TOF, BOF and
                    // ejection are off, and the printable bit differs between the new and current
                    // ASB. Example: printable mask 0x10, current 0x10, new 0x00; the XOR masked
                    // gives 0x10, so the bit changed.
                    if (m_bTOFSensor == false
                            && m_bBOFSensor == false
                            && m_bPrintableSlip == true
                            && m_bSelectSlip == true
                            && m_bEjectionSensor == false
                            && (((m_iNewASB ^ m_iCurrentASB) & m_iASB_PrintableSlip_Bit) == m_iASB_PrintableSlip_Bit))
                    {
                        m_iSlipPrintSide = SLIP_NEWSIDE_CENTER;
                    }
                    break;
                }
                case 1124:
                {
                    if (m_bPrintableSlip == false && m_bSelectSlip == true
                            && m_bTOFSensor == false && m_bBOFSensor == false )
                    {
                        m_iSlipPrintSide = 3;
                    }
                    break;
                }
                default:
                {
                    break;
                }
            } //switch (m_iCurrentSlipMode)
            switch (m_iCurrentSlipMode)
            {
                case 1113:
                case 1124:
                {
	                //フィードボタン押下状態
                    if (m_iASB_Feed != 0)
                    {
                        // A feed bit that differs between the new and current ASB marks CENTER,
                        // whether the button went down or up.
                        if ((((m_iNewASB ^ m_iCurrentASB) & m_iASB_Feed) == m_iASB_Feed))
                        {
                            m_iSlipPrintSide = SLIP_NEWSIDE_CENTER;
                        }
                    }
                    break;
                }
                default:
                {
                    break;
                }
            } //switch (m_iCurrentSlipMode)
        } //CheckPaperSide()

        //スリップ紙の状態確認
        protected override void CheckPaperEmpty()
        {
            // Modes -1, 1100 and 1110 to 1112 take the paper state from TOF alone.
            switch (m_iCurrentSlipMode)
            {
                case -1:
                case 1100:
                case 1110:
                case 1111:
                case 1112:
                {
                    if (m_bTOFSensor == true)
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
                    // Modes 1114 and 1115 go to empty only when every listed sensor and flag is
                    // off; otherwise the state stays as it was.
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
                    // The side-change, MICR, check-selected and prescan modes leave the paper
                    // state unchanged.
                    break;
                }
                default:
                {
                    // In the remaining modes, such as 1113 and 1124, empty recovers to normal only
                    // when TOF is on and reverse is not selected. No near-end check is made on
                    // that call.
                    if (m_iSlipPaperState == CommonSlipState.SLIP_PAPER_EMPTY)
                    {
                        if (m_bTOFSensor == true
                                && m_bSelectReverse == false)
                        {
                            m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NORMAL;
                        }
                    }
                    else //(this.m_iSlipPaperState == SLIP_PAPER_EMPTY)
                    {
                        if (m_bSelectReverse == false)
                        {
                            // With reverse not selected, a set near-end bit gives near end; under
                            // form control 5 it does so only while the slip is printable. A zero
                            // mask gives normal.
                            if (m_iASB_SlipNearEnd != 0
                                    && ((m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd))
                            {
                                if (m_iFormControl != 5)
                                {
                                    m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NEAREND;
                                }
                                else
                                {
                                    if (m_bPrintableSlip == true)
                                    {
                                        m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NEAREND;
                                    }
                                    else
                                    {
                                        m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NORMAL;
                                    }
                                }
                            }
                            else
                            {
                                m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NORMAL;
                            }
                        }
                        else
                        {
                            //排出
                            if (m_iASB_Ejection_Bit != 0
                                    && ((m_iNewASB & m_iASB_Ejection_Bit) == m_iASB_Ejection_Bit))
                            {
                                // With reverse selected, the ejection bit decides near end instead
                                // of the near-end bit.
                                m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NEAREND;
                            }
                            else
                            {
                                m_iSlipPaperState = CommonSlipState.SLIP_PAPER_NORMAL;
                            }
                        }

                        // These two checks override the result above. In 1113, a slip that is not
                        // printable means empty. In any of these modes, a selected slip with every
                        // other sensor and flag off also means empty.
                        if (m_iCurrentSlipMode == 1113)
                        {
                            if (m_bPrintableSlip == false)
                            {
                                m_iSlipPaperState = CommonSlipState.SLIP_PAPER_EMPTY;
                            }
                        }

                        if (m_bTOFSensor == false
                                && m_bBOFSensor == false
                                && m_bValiSensor == false
                                && m_bEjectionSensor == false
                                && m_bPrintableSlip == false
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
                }
            }
        }

        // <summary>select条件を満たす時は、スリップモードを変更する。</summary>
        protected override void CheckSelectMode()
        {
            // A selected, printable slip with no insertion or removal pending switches the mode to
            // 1113 and sets scanner mode 1. Otherwise both stay as they are.
            if (this.m_bSelectSlip && this.m_bPrintableSlip
                    && (!this.m_bWaitInsertion) && (!this.m_bWaitRemoval))
            {
                this.m_iCheckScannerMode = 1;
                this.m_iCurrentSlipMode = 1113;
            }
        } //CheckSelectMode()

        protected override void CheckValidationPrintMode()
        {
            // Only MICR_SELECTED and CHECK_PRESCAN are handled here; other modes are left alone.
            switch (this.m_iCurrentSlipMode)
            {
                case CommonPrinterState.MICR_SELECTED:
                {
                    // After MICR reading, mode 1124 is entered once the slip is selected and
                    // printable, nothing is pending and MICR is released.
                    if (this.m_bSelectSlip && this.m_bPrintableSlip
                            && (!this.m_bWaitInsertion) && (!this.m_bWaitRemoval)
                            && (!this.m_bSelectMICR))
                    {
                        this.m_iCheckScannerMode = 1;
                        this.m_iCurrentSlipMode = 1124;
                    }
                    break;
                }
                case CommonPrinterState.CHECK_PRESCAN:
                {
	                // Prescan needs two calls. First the slip must be seen neither selected nor
	                // printable, which sets m_bPreScanFlag. A later call that finds it selected
	                // and printable with MICR released moves to 1124 and clears the flag.
	                if (m_bPreScanFlag == true)
	                {
		                if( m_bSelectSlip && m_bPrintableSlip && !m_bSelectMICR )
		                {
			                this.m_iCheckScannerMode = 1;
			                this.m_iCurrentSlipMode = 1124;
			                m_bPreScanFlag = false;
		                }
	                }
	                else
	                {
		                if( !m_bSelectSlip && !m_bPrintableSlip )
		                {
			                m_bPreScanFlag = true;
		                }
	                }
                    break;
                }
            } //switch (this.m_iCurrentSlipMode)
        } //CheckValidationPrintMode()
    }
}
