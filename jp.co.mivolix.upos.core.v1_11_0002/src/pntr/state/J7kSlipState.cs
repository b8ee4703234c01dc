/*
 * Tracks the slip station of one printer model as an integer mode, m_iCurrentSlipMode, by
 * overriding hooks of CommonSlipState; the mode and all sensor and flag fields used here are
 * inherited. SetSelect moves the mode on request and rejects transitions it does not allow. The
 * Check* and RenewSlipState methods derive the mode, print side and paper state from sensor flags
 * and ASB bits. The Confirm* methods let an operation proceed or throw PrinterStateException with
 * code 1, 204 or -1, depending on the current mode. Check-scanner operations are refused in every
 * case.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// J7k state class
	/// </summary>
	public class J7kSlipState : CommonSlipState
	{
		/// <summary>
		/// constructor
		/// </summary>
		public J7kSlipState()
		{
		}

		/// <summary>
		/// Writes the requested mode into m_iCurrentSlipMode while holding a lock on this instance.
		/// Some values are handled here and the rest go to the base class. After that,
		/// m_bRemovalMode is cleared unless 1114, 1125 or 1134 was requested. Any exception skips
		/// that clearing step, so the flag keeps its previous value when a request is rejected.
		/// </summary>
		public override void  SetSelect(int iSelect)
		{
			lock (this)
			{
				switch (iSelect)
				{
					// Requests for 1130, 1132 and 1133 always throw with code -1, so this class
					// never enters those modes through SetSelect.
					case 1130: 
						throw new PrinterStateException(-1, "CHECK_WAIT_INSERTION is not set in this class.");

					case 1132: 
						throw new PrinterStateException(-1, "CHECK_SELECTED is not set in this class.");

					case 1133: 
						throw new PrinterStateException(-1, "CHECK_PRESCAN is not set in this class.");

					// 1110 is accepted only from 1100 or from 1110 itself, so repeating the
					// request is harmless. From any other mode it throws with codes 111 and 1008.
					case 1110: 
						if ((m_iCurrentSlipMode != 1100) && (m_iCurrentSlipMode != 1110))
						{
							throw new PrinterStateException(111, 1008, "An Error occured while transmitting data");
						}
						m_iCurrentSlipMode = 1110;
						break;

					// 1120 has the same preconditions as 1110 but stores 1110 rather than 1120.
					// For example, mode 1100 followed by SetSelect(1120) leaves the mode at 1110,
					// and every later check treats it as 1110.
					case 1120: 
						if ((m_iCurrentSlipMode != 1100) && (m_iCurrentSlipMode != 1110))
						{
							throw new PrinterStateException(-1, "MICR_WAIT_INSERTION is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = 1110;
						break;

					// 1112 is accepted from 1111, 1124 or 1112. Coming from 1124 it goes to 1116
					// instead. For example, in mode 1124, SetSelect(1112) yields 1116, which
					// ConfirmSlipCondition then passes only when m_iFormControl is 5.
					case 1112: 
						if ((m_iCurrentSlipMode != 1111) && (m_iCurrentSlipMode != 1124) && (m_iCurrentSlipMode != 1112))
						{
							throw new PrinterStateException(111, 1008, "An Error occured while transmitting data");
						}
						if (m_iCurrentSlipMode == 1124)
						{
							m_iCurrentSlipMode = 1116;
						}
						else
						{
							m_iCurrentSlipMode = 1112;
						}
						break;

					// 1122 is reachable only from 1111 or itself, and 1123 only from 1122 or
					// itself. The sequence must therefore pass 1111, then 1122, then 1123, in that
					// order.
					case 1122: 
						if ((m_iCurrentSlipMode != 1111) && (m_iCurrentSlipMode != 1122))
						{
							throw new PrinterStateException(-1, "MICR_INITIALIZE is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = 1122;
						break;

					case 1123: 
						if ((m_iCurrentSlipMode != 1122) && (m_iCurrentSlipMode != 1123))
						{
							throw new PrinterStateException(-1, "MICR_SELECTED is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = 1123;
						break;
					
					// Every other value, including 1114, 1125 and 1134, goes to base.SetSelect. If
					// that call throws, the removal-flag step below does not run.
					default: 
						base.SetSelect(iSelect);
						break;
				}

                // Requests for 1114, 1125 and 1134 keep m_bRemovalMode. Every other request that
                // got this far resets it to false.
                switch (iSelect)
                {
                    case 1114:
                    case 1125:
                    case 1134:
                        break;
                    default:
                        if (iSelect != 1132)
                        {
                            m_bRemovalMode = false;
                        }
                        break;
                }
			}
		}

        /// <summary>
        /// Confrim the jounal receipt condition
        /// </summary>
        protected override void ConfirmJournalReceiptCondition()
        {
            // Journal and receipt work may proceed only in mode -1, or in 1100 when
            // CheckUnSelected() returns true. Every other mode throws, including any value not
            // listed. The code is 204 only in 1113 or 1124 when m_iSlipPaperState is 2; in all
            // other cases it is 1.
            switch (m_iCurrentSlipMode)
            {
                case -1:
                    break;

                case 1100:
                    if (!CheckUnSelected())
                    {
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }
                    break;

                // スリップ挿入待ち操作中
                case 1110:
                case 1111:
                case 1112:
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                // スリップモード中
                case 1113:
                case 1124:
                    if (m_iSlipPaperState == 2)
                    {
                        throw new PrinterStateException(204, "Out of slip form");
                    }
                    else
                    {
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }

                // スリップ印字側切替中
                case 1116:
                    throw new PrinterStateException(1, "Switching the print side.");

                // スリップ取出し待ち操作中
                case 1114:
                case 1115:
                    throw new PrinterStateException(1, "Waiting for the completion of a form removal.");

                // MICR操作中
                case 1122:
                case 1123:
                    throw new PrinterStateException(1, "Under MICR mode operation.");

                // チェックスキャナ操作中
                case 1132:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                case 1133:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                // 小切手取出し待ち操作中
                case 1135:
                    throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");

                default:            
                    throw new PrinterStateException(1, "Unknown");
            }
        }

        /// <summary>
        /// Confrim the slip condition
        /// </summary>
        protected override void ConfirmSlipCondition()
        {
            // Decides whether a slip operation may proceed. Nothing follows the switch, so break
            // and return both mean "allowed" here; only a throw blocks. Each mode accepts its own
            // set of m_iFormControl values, and unlisted modes throw "Unknown".
            switch (m_iCurrentSlipMode)
            {
                case -1:
                    // In mode -1 the check fails only when the slip is not printable and
                    // m_iFormControl is still -1. Any other combination passes.
                    if (!(m_bPrintableSlip) && (m_iFormControl == -1))
                    {
                        throw new PrinterStateException(204, "Out of slip form");
                    }
                    break;

                case 1100:
                    // Mode 1100 passes for form control 1 or 6, or for 4 when both the TOF and BOF
                    // sensors are false. For example, form control 4 with TOF true throws "Slip
                    // form is not inserted."
                    if (m_iFormControl == 1)
                    {
                        break;
                    }
                    else if (m_iFormControl == 6)
                    {
                        return;
                    }
                    else if ((m_iFormControl == 4) && (m_bTOFSensor == false) && (m_bBOFSensor == false))
                    {
                        return;
                    }
                    throw new PrinterStateException(1, "Slip form is not inserted.");

                // スリップ挿入待ち操作中
                case 1110:
                    if ((m_iFormControl == 1))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Slip form is not inserted.");

                // In 1111, form control 1 or 2 passes. In 1112 only 2 passes.
                case 1111:
                    if (m_iFormControl == 1)
                    {
                        break;
                    }
                    else if (m_iFormControl == 2)
                    {
                        return;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                case 1112:
                    if (m_iFormControl == 2)
                    {
                        return;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                // スリップモード中
                case 1113:
                case 1124:
                    // The order of these tests matters. Form control 1 or 4 is rejected with code
                    // 1 before the paper state is even read. Form control 2 is rejected only in
                    // 1113. For example, in 1124 with form control 2, paper state 0 and
                    // m_bPrintableSlip false, the check passes, while the same values in 1113
                    // throw.
                    if (m_iFormControl == 1 || m_iFormControl == 4)
                    {
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }
                    else if (m_iCurrentSlipMode == 1113 && m_iFormControl == 2)
                    {
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }
                    else if (m_iSlipPaperState == 2)
                    {
                        throw new PrinterStateException(204, "Out of slip form");
                    }
                    else if (m_bPrintableSlip || m_iCurrentSlipMode == 1124)
                    {
                        break;
                    }
                    else
                    {
                        throw new PrinterStateException(204, "Out of slip form");
                    }

                // スリップ印字側切替中
                case 1116:
                    // While the print side is switching, only form control 5 is let through.
                    if (m_iFormControl == 5)
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Switching the print side.");

                // スリップ取出し待ち操作中
                case 1114:
                case 1115:
                    // The removal-wait modes pass only for form control 3. Otherwise the code is
                    // 204 when the slip is selected but not printable, and 1 in every other case.
                    if (m_iFormControl == 3)
                    {
                        return;
                    }
                    else if (!m_bPrintableSlip && m_bSelectSlip)
                    {
                        throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
                    }
                    else
                    {
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }

                // MICR操作中
                case 1122:
                    // 1122 passes only for form control 2, and 1123 is always refused.
                    if (m_iFormControl == 2)
                    {
                        return;
                    }
                    throw new PrinterStateException(1, "Under MICR mode operation.");

                case 1123:
                    throw new PrinterStateException(1, "Under MICR mode operation.");

                // チェックスキャナ操作中
                case 1132:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                case 1133:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                // 小切手取出し待ち操作中
                case 1135:
                    throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");

                default:
                    throw new PrinterStateException(1, "Unknown");
            }
        }

        /// <summary>
        /// Confirm the CheckScanner condition
        /// </summary>
        protected override void ConfirmCheckScannerCondition()        
        {
            // Check-scanner operations are refused in every mode with code -1.
            throw new PrinterStateException(-1, "Can not use CheckScanner.");
        }

        /// <summary>
        /// Confirm the MICR condition
        /// </summary>
        protected override void ConfirmMICRCondition()        
        {
            // Mode -1 passes. Mode 1100 passes for form control 1, or for 4 with both the TOF and
            // BOF sensors false. Unlike ConfirmSlipCondition, form control 6 is not accepted here.
            switch (m_iCurrentSlipMode)
            {
                case -1:
                    break;

                case 1100:
                    if (m_iFormControl == 1)
                    {
                        return;
                    }
                    else if ((m_iFormControl == 4) && (m_bTOFSensor == false) && (m_bBOFSensor == false))
                    {
                        return;
                    }
                    throw new PrinterStateException(1, "Check paper is not inserted.");
                
                // スリップ挿入待ち操作中
                case 1110:
                    if ((m_iFormControl == 1))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Check paper is not inserted.");

                case 1111:
                    if ((m_iFormControl == 1))
                    {
                        break;
                    }
                    else if ((m_iFormControl == 2))
                    {
                        return;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                // 1112 always throws here, even though ConfirmSlipCondition accepts form control 2
                // in this mode.
                case 1112:
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                // スリップモード中
                case 1113:
                case 1124:
                    // Both the slip modes and the removal-wait modes pass only for form control 3.
                    if (m_iFormControl != 3)
                    {
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }
                    break;

                // スリップ印字側切替中
                case 1116:
                    throw new PrinterStateException(1, "Switching the print side.");

                // スリップ取出し待ち操作中
                case 1114:
                case 1115:
                    if (m_iFormControl != 3)
                    {
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                    break;

                // MICR操作中
                case 1122:
                case 1123:
                    // In the MICR modes the check fails only when all four sensors (BOF, TOF,
                    // validation and ejection) are false. Any one sensor that is true lets it
                    // pass.
                    if (m_bBOFSensor == false && m_bTOFSensor == false && m_bValiSensor == false && m_bEjectionSensor == false)
                    {
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                    break;

                // チェックスキャナ操作中
                case 1132:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                case 1133:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                // 小切手取出し待ち操作中
                case 1135:
                    throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");

                default:
                    throw new PrinterStateException(1, "Unknown");
            }
        }

        /// <summary>
        /// Confirm the CmdExec condition
        /// </summary>
        protected override void ConfirmCmdExecCondition()
        {
            // Commands pass in -1 and 1100, and in 1113 unless m_iSlipPaperState is 2. The
            // empty-paper case throws code 1 here, not the 204 used by the slip check. Unlike the
            // slip and MICR checks, 1124 is grouped with 1116 and always refused.
            switch (m_iCurrentSlipMode)
            {
                case -1:
                case 1100:
                    break;

                // スリップ挿入待ち操作中
                case 1110:
                case 1111:
                case 1112:
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                // スリップモード中
                case 1113:
                    if (m_iSlipPaperState == 2)
                    {
                        throw new PrinterStateException(1, "Out of slip form");
                    }
                    break;

                // スリップ印字側切替中
                case 1116:
                case 1124:
                    throw new PrinterStateException(1, "Switching the print side.");

                // スリップ取出し待ち操作中
                case 1114:
                case 1115:
                    throw new PrinterStateException(1, "Waiting for the completion of a form removal.");

                // MICR操作中
                case 1122:
                case 1123:
                    throw new PrinterStateException(1, "Under MICR mode operation.");

                // チェックスキャナ操作中
                case 1132:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                case 1133:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                // 小切手取出し待ち操作中
                case 1135:
                    throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");

                default:
                    throw new PrinterStateException(1, "Unknown");
            }
        }

        /// <summary>
        /// Get check scanner select mode
        /// </summary>
        /// <param name="bCallService"></param>
        /// <returns></returns>
        protected virtual int GetCheckScannerSelect(bool bCallService)
        {
            // Returns 1101 whatever bCallService is.
            return 1101;
        }
        
        /// <summary>
        /// Renewal a slip status
        /// </summary>
        protected override void RenewSlipState()
        {
            // Refreshes the mode only for 1110, 1111, 1113 and 1124 and hands the rest to the base
            // class. In 1111 the two insertion checks test exactly complementary sensor
            // conditions, so at most one of them changes the mode. The first can drop back to 1110
            // when an enabled sensor loses paper. The second sets 1111 when every enabled sensor
            // sees paper.
            switch (m_iCurrentSlipMode)
            {
                case 1110:
                    CheckUnSelectedMode();
                    CheckSlipWaitInsertionMode();
                    break;

                case 1111:
                    // CheckUnSelectedMode runs before the insertion checks, and CheckSelectMode
                    // runs after them.
                    CheckUnSelectedMode();
                    CheckSlipWaitingInsertionMode();
                    CheckSlipWaitInsertionMode();
                    CheckSelectMode();
                    break;

                case 1113:
                // In the slip modes, only the removal check is run.
                case 1124:
                    CheckSlipRemovalMode();
                    break;

                default:
                    base.RenewSlipState();
                    break;
            }
        }
        /// <summary>
        /// Check a SLIP inserted mode
        /// </summary>
        protected override void CheckSlipWaitingInsertionMode()
        {
            // センサー設定が無効ならセンサーの状態を確認しない
            if (((m_iASB_TOF_Bit != 0) && (m_bTOFSensor == false))
             || ((m_iASB_BOF_Bit != 0) && (m_bBOFSensor == false)))
            {
                // Reached when any sensor whose ASB bit is non-zero reads false; a zero bit means
                // that sensor is ignored. The mode is then set to 1110 whatever it was before, but
                // only while the slip is selected, not printable, waiting for insertion and not
                // waiting for removal.
                if ((m_bSelectSlip == true) && (m_bPrintableSlip == false) && (m_bWaitInsertion == true) && (m_bWaitRemoval == false))
                {
                    m_iCurrentSlipMode = 1110;
                }
            }
            return;
        }

        /// <summary>
        /// Check a SLIP wait insertion mode
        /// </summary>
        protected override void CheckSlipWaitInsertionMode()
        {
            // センサー設定が無効ならセンサーの状態を確認しない
            if (((m_iASB_TOF_Bit == 0) || (m_bTOFSensor == true))
             && ((m_iASB_BOF_Bit == 0) || (m_bBOFSensor == true)))
            {
                // Needs every enabled sensor to read true, with the same flag conditions as above.
                // For example, with the TOF bit non-zero, the BOF bit 0 and TOF true, the BOF
                // sensor is ignored and the mode becomes 1111.
                if ((m_bSelectSlip == true) && (m_bPrintableSlip == false) && (m_bWaitInsertion == true) && (m_bWaitRemoval == false))
                {
                    m_iCurrentSlipMode = 1111;
                }
            }
            return;
        }

        /// <summary>
        /// Check a validation print mode
        /// </summary>
        protected override void CheckValidationPrintMode()
        {
            // Moves 1123 to 1124 only when the slip is selected, not printable, and neither
            // insertion nor removal is pending. From any other mode this does nothing.
            if ((m_iCurrentSlipMode == 1123) && (m_bSelectSlip == true) && (m_bPrintableSlip == false) && (m_bWaitInsertion == false) && (m_bWaitRemoval == false))
            {
                m_iCurrentSlipMode = 1124;
            }
        }

        /// <summary>
        /// Check paper side
        /// </summary>
        protected override void CheckPaperSide()
        {    // スリップ印字側をチェック
            // Outside 1113, 1124 and 1116 the print side is -1. Inside them it is 2 when the
            // reverse side is selected and 1 otherwise. In 1113 both sensors being false then
            // overrides it to 3. For example, mode 1113 with reverse selected and both sensors
            // false gives 3.
            if ((m_iCurrentSlipMode != 1113) && (m_iCurrentSlipMode != 1124) && (m_iCurrentSlipMode != 1116))
            {
                m_iSlipPrintSide = -1;
            }
            else
            {
                if (m_bSelectReverse == true)
                {
                    m_iSlipPrintSide = 2;
                }
                else
                {
                    m_iSlipPrintSide = 1;
                }
                if ((m_iCurrentSlipMode == 1113) && (m_bTOFSensor == false) && (m_bBOFSensor == false))
                {
                    m_iSlipPrintSide = 3;
                }
            }
        }

        /// <summary>
        /// Check paper state
        /// </summary>
        protected override void CheckPaperEmpty()
        {
            // Before and during insertion, paper state is 0 when every enabled sensor sees paper
            // and 2 otherwise. Sensors whose ASB bit is 0 count as seeing paper.
            if ((m_iCurrentSlipMode == -1) || (m_iCurrentSlipMode == 1100)
             || (m_iCurrentSlipMode == 1110) || (m_iCurrentSlipMode == 1111))
            {
                if (((m_iASB_TOF_Bit == 0) || (m_bTOFSensor == true)) && ((m_iASB_BOF_Bit == 0) || (m_bBOFSensor == true)))
                {
                    m_iSlipPaperState = 0;
                }
                else
                {
                    m_iSlipPaperState = 2;
                }
            }
            else if (m_iCurrentSlipMode == 1112)
            {
                // In 1112 the enable bits are ignored. The state is 2 only when both TOF and BOF
                // read false.
                if ((m_bTOFSensor == false) && (m_bBOFSensor == false))
                {
                    m_iSlipPaperState = 2;
                }
                else
                {
                    m_iSlipPaperState = 0;
                }
            }
            else if ((m_iCurrentSlipMode == 1114) || (m_iCurrentSlipMode == 1115))
            {
                // In the removal-wait modes the state can only become 2: every sensor and every
                // selection and wait flag must be false. Otherwise the previous value is kept, and
                // it is never reset to 0 here.
                if ((m_bTOFSensor == false) && (m_bBOFSensor == false) && (m_bValiSensor == false) && (m_bSelectSlip == false) && (m_bSelectVali == false)
                    && (m_bPrintableVali == false) && (m_bWaitInsertion == false) && (m_bWaitRemoval == false) && (m_bSelectMICR == false) && (m_bSelectCard == false))
                {
                    m_iSlipPaperState = 2;
                }
            }
            else if (m_iCurrentSlipMode == 1116 || m_iCurrentSlipMode == 1123
                 || m_iCurrentSlipMode == 1122 || m_iCurrentSlipMode == 1124
                 || m_iCurrentSlipMode == 1132)
            {
                // 状態は変更しない
            }
            else if (m_iCurrentSlipMode == 1133)
            {
                // Leaves the paper state as it was, the same effect as the branch above.
                return;
            }
            else
            {
                // In the remaining modes, such as 1113, state 2 is sticky. It returns to 0 only
                // once every enabled sensor sees paper again.
                if (m_iSlipPaperState == 2)
                {
                    if (((m_iASB_TOF_Bit == 0) || (m_bTOFSensor == true)) && ((m_iASB_BOF_Bit == 0) || (m_bBOFSensor == true)))
                    {
                        m_iSlipPaperState = 0;
                    }
                }
                else
                {
                     // Near-end is reported only when the mask is non-zero, all its bits are set
                     // in m_iNewASB, and the front side is in use. For example, mask 0x4 with
                     // m_iNewASB 0x6 gives 0x6 & 0x4 = 0x4, so the state becomes 1.
                     if ((m_iASB_SlipNearEnd != 0) && ((m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd) && (m_bSelectReverse == false))
                    {
                        m_iSlipPaperState = 1;
                    }
                    else
                    {
                        m_iSlipPaperState = 0;
                    }

                    // Overrides the result above with 2 when all four sensors are false and the
                    // slip is selected but not printable, with no validation, MICR or card
                    // selection and no insertion or removal pending.
                    if ((m_bTOFSensor == false) && (m_bBOFSensor == false) && (m_bValiSensor == false) && (m_bEjectionSensor == false)
                     && (m_bPrintableSlip == false) && (m_bSelectSlip == true) && (m_bSelectVali == false)
                        && (m_bPrintableVali == false) && (m_bWaitInsertion == false) && (m_bWaitRemoval == false) && (m_bSelectMICR == false) && (m_bSelectCard == false))
                    {
                        m_iSlipPaperState = 2;
                    }
                }
            }
        }
    }
}
