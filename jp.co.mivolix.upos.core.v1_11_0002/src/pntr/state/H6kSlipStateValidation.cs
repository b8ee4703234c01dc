/*
 * Restricts the H6k slip state to validation printing: the validation sensor and the validation
 * select and printable flags take the place of the slip ones in mode, paper-state and print-side
 * decisions. SetSelect throws for eight mode codes and passes the rest up, including the 1112
 * handling in H6kSlipState. ConfirmSlipCondition decides by mode and form control whether printing
 * may go ahead, throwing PrinterStateException with code 1 or 204 otherwise. The check-scanner and
 * MICR confirmations always throw.
 */
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public class H6kSlipStateValidation : H6kSlipState
	{
		public H6kSlipStateValidation()
		{
		}

		public override void SetSelect(int iSelect)
		{
			lock (this)
			{
				int num = iSelect;
				// Each listed code throws with code -1 before any state changes; every other code,
				// 1112 included, goes to H6kSlipState.SetSelect.
				switch (num)
				{
				case 1116:
					throw new PrinterStateException(-1, "SLIP_CHANGING_SIDE is not set in this class.");
				case 1120:
					throw new PrinterStateException(-1, "MICR_WAIT_INSERTION is not set in this class.");
				case 1123:
					throw new PrinterStateException(-1, "MICR_SELECTED is not set in this class.");
				case 1125:
					throw new PrinterStateException(-1, "MICR_EJECT is not set in this class.");
				case 1130:
					throw new PrinterStateException(-1, "CHECK_WAIT_INSERTION is not set in this class.");
				case 1132:
					throw new PrinterStateException(-1, "CHECK_SELECTED is not set in this class.");
				case 1133:
					throw new PrinterStateException(-1, "CHECK_PRESCAN is not set in this class.");
				case 1134:
					throw new PrinterStateException(-1, "CHECK_EJECT is not set in this class.");
				default:
					base.SetSelect(iSelect);
					break;
				}
			}
		}

		protected override void ConfirmSlipCondition()
		{
			// With no mode (-1), the check fails only when the validation slip is not printable
			// and form control is -1; modes not listed below defer to the base check.
			int currentSlipMode = this.m_iCurrentSlipMode;
			if (currentSlipMode != -1)
			{
				switch (currentSlipMode)
				{
				case 1113:
				case 1124:
					// The checks run in order, so a wrong form control is reported (code 1) before
					// an empty or non-printable form (code 204).
					if (this.m_iFormControl == 1 || this.m_iFormControl == 4)
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
					if (this.m_iCurrentSlipMode == 1113 && this.m_iFormControl == 2)
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
					if (this.m_iSlipPaperState == 2)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					if (!this.m_bPrintableVali)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					return;
				case 1114:
				case 1115:
					// Only form control 3 may go ahead in 1114 and 1115; otherwise the code is 204
					// for form control 6, or for form control -1 with the validation slip selected
					// but not printable, and 1 in every other case.
					if (this.m_iFormControl != 3)
					{
						if (!this.m_bPrintableVali && this.m_bSelectVali && this.m_iFormControl == -1)
						{
							throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
						}
						if (this.m_iFormControl == 6)
						{
							throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
						}
						throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
					}
					return;
				}
				base.ConfirmSlipCondition();
				return;
			}
			if (!this.m_bPrintableVali && this.m_iFormControl == -1)
			{
				throw new PrinterStateException(204, "Out of slip form");
			}
		}

		protected override void ConfirmCheckScannerCondition()
		{
			throw new PrinterStateException(-1, "Can not use CheckScanner.");
		}

		protected override void ConfirmMICRCondition()
		{
			throw new PrinterStateException(1, "Validation mode is selected.");
		}

		/// <summary>
		/// Returns 1101 whatever bCallService is, as GetMICRSelect below also does.
		/// </summary>
		protected virtual int GetCheckScannerSelect(bool bCallService)
		{
			return 1101;
		}

		protected virtual int GetMICRSelect(bool bCallService)
		{
			return 1101;
		}

		protected override void CheckSlipWaitInsertionMode()
		{
			// Moves to 1111 only when the validation sensor is on and every select, printable,
			// wait, MICR and card flag is off.
			if (this.m_bValiSensor && !this.m_bSelectSlip && !this.m_bPrintableSlip && !this.m_bSelectVali && !this.m_bPrintableVali && !this.m_bWaitInsertion && !this.m_bWaitRemoval && !this.m_bSelectMICR && !this.m_bSelectCard)
			{
				this.m_iCurrentSlipMode = 1111;
			}
		}

		protected override void CheckSelectMode()
		{
			// Unlike the parent, this uses the validation flags and leaves the scanner mode
			// unchanged.
			if (this.m_bSelectVali && this.m_bPrintableVali && !this.m_bWaitInsertion && !this.m_bWaitRemoval)
			{
				this.m_iCurrentSlipMode = 1113;
			}
		}

		protected override void CheckPaperEmpty()
		{
			if (this.m_iCurrentSlipMode == -1 || this.m_iCurrentSlipMode == 1100 || this.m_iCurrentSlipMode == 1110 || this.m_iCurrentSlipMode == 1111 || this.m_iCurrentSlipMode == 1112)
			{
				// The validation sensor takes the place of TOF here: present gives 0, absent gives
				// 2.
				if (this.m_bValiSensor)
				{
					this.m_iSlipPaperState = 0;
				}
				else
				{
					this.m_iSlipPaperState = 2;
				}
			}
			else if (this.m_iCurrentSlipMode == 1114 || this.m_iCurrentSlipMode == 1115)
			{
				if (!this.m_bTOFSensor && !this.m_bBOFSensor && !this.m_bValiSensor && !this.m_bSelectSlip && !this.m_bSelectVali && !this.m_bPrintableVali && !this.m_bWaitInsertion && !this.m_bWaitRemoval && !this.m_bSelectMICR && !this.m_bSelectCard)
				{
					this.m_iSlipPaperState = 2;
				}
			}
			else if (this.m_iCurrentSlipMode != 1116 && this.m_iCurrentSlipMode != 1123 && this.m_iCurrentSlipMode != 1132)
			{
				if (this.m_iCurrentSlipMode != 1133)
				{
					// Only the validation sensor clears an empty state (2); from a non-empty
					// state, losing the sensor gives 1, and while the sensor is on the state is
					// kept, so 1 never returns to 0 in this branch.
					if (this.m_iSlipPaperState == 2)
					{
						if (this.m_bValiSensor)
						{
							this.m_iSlipPaperState = 0;
						}
					}
					else
					{
						if (!this.m_bValiSensor)
						{
							this.m_iSlipPaperState = 1;
						}
						// Runs last and overrides the 1 above with 2 when a slip is selected and
						// nothing else is detected.
						if (!this.m_bTOFSensor && !this.m_bBOFSensor && !this.m_bValiSensor && !this.m_bEjectionSensor && !this.m_bPrintableVali && this.m_bSelectSlip && !this.m_bSelectVali && !this.m_bPrintableVali && !this.m_bWaitInsertion && !this.m_bWaitRemoval && !this.m_bSelectMICR && !this.m_bSelectCard)
						{
							this.m_iSlipPaperState = 2;
						}
					}
				}
			}
		}

		protected override void CheckPaperSide()
		{
			// There is no reverse side here: in 1113, 1124 and 1116 the default is 1, and 1132 and
			// 1133 count as no side (-1).
			if (this.m_iCurrentSlipMode != 1113 && this.m_iCurrentSlipMode != 1124 && this.m_iCurrentSlipMode != 1116)
			{
				this.m_iSlipPrintSide = -1;
				return;
			}
			this.m_iSlipPrintSide = 1;
			if ((this.m_iCurrentSlipMode == 1113 || this.m_iCurrentSlipMode == 1124) && !this.m_bPrintableVali && this.m_bSelectVali && !this.m_bTOFSensor && !this.m_bBOFSensor)
			{
				this.m_iSlipPrintSide = 3;
			}
			// Unlike the parent, side 4 follows the current flags alone and does not require the
			// printable bit to have changed in the ASB.
			if (this.m_iCurrentSlipMode == 1113 && this.m_bPrintableVali && this.m_bSelectVali && !this.m_bTOFSensor && !this.m_bBOFSensor && !this.m_bEjectionSensor)
			{
				this.m_iSlipPrintSide = 4;
			}
			// The feed-bit toggle test from the parent is kept and runs last, so it wins.
			if ((this.m_iCurrentSlipMode == 1113 || this.m_iCurrentSlipMode == 1124) && this.m_iASB_Feed != 0 && ((this.m_iNewASB ^ this.m_iCurrentASB) & this.m_iASB_Feed) == this.m_iASB_Feed)
			{
				this.m_iSlipPrintSide = 4;
			}
		}
	}
}
