/*
 * Keeps the slip station's mode in the integer m_iCurrentSlipMode and decides which print, MICR
 * and check-scanner requests the current mode allows. SetSelect moves the mode when a selection is
 * requested, and the Renew/Check methods move it again from sensor flags and ASB bits. Each
 * Confirm method reads the mode together with m_iFormControl, the sensors and m_iSlipPaperState,
 * then either returns or throws PrinterStateException with a result code. Values that this class
 * does not handle go to CommonSlipState.
 */
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	using System;

	/// <summary>Printer State class (slip process).
	/// 
	/// </summary>
	/// <seealso cref="CommonSlipState">
	/// </seealso>
	public class J7kSlipState : CommonSlipState
	{
		public J7kSlipState()
			: base()
		{
		}

		/// <summary>Set the item of the State Managed by me.
		/// </summary>
		/// <param name="iSelect">The state item to be set.
		/// </param>
		/// <exception cref="PrinterStateException">When the seting value is an error.
		/// </exception>
		public override void  SetSelect(int iSelect)
		{
			// Testing the current mode and assigning the new one both happen under this lock, so
			// two SetSelect calls cannot interleave between the test and the write.
			lock (this)
			{
				// Each accepted case below checks the current mode before storing a new one, so a
				// selection is only valid from certain modes.
				switch (iSelect)
				{
					// These three selections are refused in every mode with code -1, so
					// check-scanner selection never changes the mode through this class.
					case 1130: 
						throw new PrinterStateException(-1, "CHECK_WAIT_INSERTION is not set in this class.");

					case 1132: 
						throw new PrinterStateException(-1, "CHECK_SELECTED is not set in this class.");

					case 1133: 
						throw new PrinterStateException(-1, "CHECK_PRESCAN is not set in this class.");

					case 1110: 
						if (m_iCurrentSlipMode != 1100 && m_iCurrentSlipMode != 1110)
						{
							// This refusal carries the codes 111 and 1008, unlike the -1 used by
							// the other refused transitions.
							throw new PrinterStateException(111, 1008, "An Error occured while transmitting data");
						}
						m_iCurrentSlipMode = 1110;
						break;

					// Accepted only from 1100 or 1110, and the value stored is 1110, the same as
					// for selection 1110.
					case 1120: 
						if (m_iCurrentSlipMode != 1100 && m_iCurrentSlipMode != 1110)
						{
							throw new PrinterStateException(-1, "MICR_WAIT_INSERTION is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = 1110;
						break;

					// The result depends on the starting mode: from 1124 the mode becomes 1116,
					// and from 1111 or 1112 it becomes 1112. For example, with the mode at 1124,
					// SetSelect(1112) leaves 1116.
					case 1112: 
						if (m_iCurrentSlipMode != 1111 && m_iCurrentSlipMode != 1124 && m_iCurrentSlipMode != 1112)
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

					// Accepted from 1111, or again from 1122, so repeated requests do not throw.
					case 1122: 
						if (m_iCurrentSlipMode != 1111 && m_iCurrentSlipMode != 1122)
						{
							throw new PrinterStateException(-1, "MICR_INITIALIZE is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = 1122;
						break;

					// Accepted only once 1122 has been reached, which makes 1122 a required step
					// before 1123.
					case 1123: 
						if (m_iCurrentSlipMode != 1122 && m_iCurrentSlipMode != 1123)
						{
							throw new PrinterStateException(-1, "MICR_SELECTED is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = 1123;
						break;

					// Any selection not handled above is passed to the base class, which may also
					// throw.
					default: 
						base.SetSelect(iSelect);
						break;
				}
				
				// Runs only when the first switch did not throw. It clears m_bRemovalMode for
				// every accepted selection except 1114, 1125 and 1134.
				switch (iSelect)
				{
					case 1114: 
					case 1125: 
					case 1134: 
						break;
					
					default: 
						//PRINTING_MICR_SLIP| CHECK_SELECTE이기 때문에, m_bRemovalMode는 초기화되지 않는다.
						if (iSelect != 1132)
						{
							m_bRemovalMode = false;
						}
						break;
				}
			}
		}
		
		/// <summary>Check the conditions about journal print.
		/// </summary>
		/// <exception cref="PrinterStateException">Exception occurred as the result of checking.
		/// </exception>
		/// <seealso cref="PrinterStateException">
		/// </seealso>
		protected override void  ConfirmJournalReceiptCondition()
		{
			switch (m_iCurrentSlipMode)
			{
				// With the mode at -1 there is no slip restriction, so journal and receipt
				// printing pass.
				case -1: 
					break;
				
				case 1100: 
					// In mode 1100, printing passes only when CheckUnSelected() reports that the
					// slip is unselected.
					if (!CheckUnSelected())
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
					
					break;
				
				case 1110: 
				case 1111: 
				case 1112: 
					throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");
				
				case 1113: 
				case 1124: 
					// When the slip is empty (paper state 2) the caller gets the paper-out code 204
					// instead of the general code 1.
					if (SLIP_PAPER_EMPTY == m_iSlipPaperState)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					throw new PrinterStateException(1, "Slip mode is selected.");
				
				case 1116: 
					throw new PrinterStateException(1, "Switching the print side.");
				
				case 1114: 
				case 1115: 
					throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
				
				case 1122: 
				case 1123: 
					throw new PrinterStateException(1, "Under MICR mode operation.");
				
				case 1132: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1133: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1135: 
					throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");
				
				// These modes are listed on purpose but have no body, so they fall into default
				// and are reported as "Unknown" like any unlisted value.
				case 1117: 
				case 1118: 
				case 1119: 
				case 1120: 
				case 1121: 
				case 1134: 
					
				default: 
					throw new PrinterStateException(1, "Unknown");
				}
		}
		
		/// <summary>Check the conditions about slip print.
		/// </summary>
		/// <exception cref="PrinterStateException">Exception occurred as the result of checking.
		/// </exception>
		/// <seealso cref="PrinterStateException">
		/// </seealso>
		protected override void  ConfirmSlipCondition()
		{
			switch (m_iCurrentSlipMode)
			{
				case -1: 
					// Mode -1 fails with 204 only when the slip is not printable and the form
					// control is also -1.
					if (!m_bPrintableSlip && m_iFormControl == -1)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					break;
				
				case 1100: 
					// Accepted form-control values are 1 and 6, and also 4 when both the TOF and
					// BOF sensors are off.
					if (!(m_iFormControl == 1 || m_iFormControl == 6 || (m_iFormControl == 4 && !m_bTOFSensor && !m_bBOFSensor)))
					{
						throw new PrinterStateException(1, "Slip form is not inserted.");
					}
					break;
				
				case 1110: 
					if (m_iFormControl != 1)
					{
						throw new PrinterStateException(1, "Slip form is not inserted.");
					}
					break;
				
				case 1111: 
					if (m_iFormControl != 1 && m_iFormControl != 2)
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");
					}
					break;
				
				case 1112: 
					if (m_iFormControl != 2)
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");
					}
					break;
				
				case 1113: 
				case 1124: 
					// The order of these tests matters: form control 1 or 4 rejects in both modes,
					// and 2 rejects only in 1113. Next comes the empty-paper check, and only then
					// can a printable slip or mode 1124 pass. For example, mode 1124 with form
					// control 2, paper not empty and m_bPrintableSlip false passes.
					if (m_iFormControl == 1 || m_iFormControl == 4)
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
					else if (m_iCurrentSlipMode == 1113 && m_iFormControl == 2)
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
					else if (SLIP_PAPER_EMPTY == m_iSlipPaperState)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					else if (m_bPrintableSlip || m_iCurrentSlipMode == 1124)
					{
						break;
					}
					throw new PrinterStateException(204, "Out of slip form");
				
				case 1116: 
					if (m_iFormControl != 5)
					{
						throw new PrinterStateException(1, "Switching the print side.");
					}
					break;
				
				case 1114: 
				case 1115: 
					// Form control 3 passes. Otherwise the message is the same, but the code is
					// 204 when a slip is selected and not printable, and 1 in every other case.
					if (m_iFormControl == 3)
					{
						break;
					}
					else if (!m_bPrintableSlip && m_bSelectSlip)
					{
						throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
					}
					throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
				
				case 1122: 
					if (m_iFormControl != 2)
					{
						throw new PrinterStateException(1, "Under MICR mode operation.");
					}
					break;
				
				case 1123: 
					throw new PrinterStateException(1, "Under MICR mode operation.");
				
				case 1132: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1133: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1135: 
					throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");
				
				case 1117: 
				case 1118: 
				case 1119: 
				case 1120: 
				case 1121: 
				case 1134: 
					
				default: 
					throw new PrinterStateException(1, "Unknown");
				}
		}
		
		
		/// <summary>Check the conditions about CheckScanner.
		/// </summary>
		/// <exception cref="PrinterStateException">Exception occurred as the result of checking.
		/// </exception>
		/// <seealso cref="PrinterStateException">
		/// </seealso>
		protected override void  ConfirmCheckScannerCondition()
		{
			// Always throws, so every check-scanner request is refused whatever the mode.
			throw new PrinterStateException(-1, "Can not use CheckScanner.");
		}
		
		/// <summary>Check the conditions about MICR print.
		/// </summary>
		/// <exception cref="PrinterStateException">Exception occurred as the result of checking.
		/// </exception>
		/// <seealso cref="PrinterStateException">
		/// </seealso>
		protected override void  ConfirmMICRCondition()
		{
			switch (m_iCurrentSlipMode)
			{
				case -1: 
					break;
				
				case 1100: 
					// Matches the slip check for mode 1100, except that form control 6 is not
					// accepted here.
					if (!(m_iFormControl == 1 || (m_iFormControl == 4 && !m_bTOFSensor && !m_bBOFSensor)))
					{
						throw new PrinterStateException(1, "Check paper is not inserted.");
					}
					
					break;
				
				case 1110: 
					if (m_iFormControl != 1)
					{
						throw new PrinterStateException(1, "Check paper is not inserted.");
					}
					break;
				
				case 1111: 
					if (m_iFormControl != 1 && m_iFormControl != 2)
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");
					}
					break;
				
				case 1112: 
					// Unlike the slip check, mode 1112 refuses MICR regardless of the form
					// control.
					throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");
				
				case 1113: 
				case 1124: 
					// MICR is allowed in these modes only with form control 3.
					if (m_iFormControl != 3)
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
					break;
				
				case 1116: 
					throw new PrinterStateException(1, "Switching the print side.");
				
				case 1114: 
				case 1115: 
					if (m_iFormControl != 3)
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
					}
					break;
				
				case 1122: 
				case 1123: 
					// Passes when at least one of the TOF, BOF, validation or ejection sensors is
					// on, and throws only when all four are off.
					if (!m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor && !m_bEjectionSensor)
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
					}
					break;
				
				case 1132: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1133: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1135: 
					throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");
				
				case 1117: 
				case 1118: 
				case 1119: 
				case 1120: 
				case 1121: 
				case 1134: 
					
				default: 
					throw new PrinterStateException(1, "Unknown");
				}
		}
		
		
		/// <summary>Check the conditions about starting receipt/slip/validation print.
		/// </summary>
		/// <exception cref="PrinterStateException">Exception occurred as the result of checking.
		/// </exception>
		/// <seealso cref="PrinterStateException">
		/// </seealso>
		protected override void  ConfirmCmdExecCondition()
		{
			switch (m_iCurrentSlipMode)
			{
				// Only modes -1 and 1100, plus 1113 when the paper is not empty, let a new command
				// start.
				case -1: 
				case 1100: 
					break;
				
				case 1110: 
				case 1111: 
				case 1112: 
					throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");
				
				case 1113: 
					// An empty slip is reported here with code 1, not the 204 that the other
					// Confirm methods use.
					if (SLIP_PAPER_EMPTY == m_iSlipPaperState)
					{
						throw new PrinterStateException(1, "Out of slip form");
					}
					break;
				
				// Mode 1124 is grouped with 1116 here, while the other checks group it with 1113.
				case 1116: 
				case 1124: 
					throw new PrinterStateException(1, "Switching the print side.");
				
				case 1114: 
				case 1115: 
					throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
				
				case 1122: 
				case 1123: 
					throw new PrinterStateException(1, "Under MICR mode operation.");
				
				case 1132: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1133: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1135: 
					throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");
				
				case 1117: 
				case 1118: 
				case 1119: 
				case 1120: 
				case 1121: 
				case 1134: 
					
				default: 
					throw new PrinterStateException(1, "Unknown");
				}
		}

		/// <summary>CheckScanner Set Value.
		/// </summary>
		/// <param name="bCallService">true:Called from Program of Service, false:Display a dialog box to check whether to execute</param>
		/// <returns>Site set item in</returns>
		protected virtual int GetCheckScannerSelect(bool bCallService)
		{
			// Returns 1101 whatever bCallService is; subclasses can override it.
			return 1101;
		}
		
		/// <summary>Renew the slip state.
		/// </summary>
		protected override void  RenewSlipState()
		{
			switch (m_iCurrentSlipMode)
			{
				// From 1110 the mode can change to 1111 once CheckSlipWaitInsertionMode sees the
				// configured sensors on.
				case 1110: 
					CheckUnSelectedMode();
					CheckSlipWaitInsertionMode();
					break;
				
				// Both insertion checks run here. The first can lower the mode to 1110 when a
				// configured sensor is off, and the second can raise it back to 1111 when all
				// configured sensors are on. CheckSelectMode then runs on the result.
				case 1111: 
					CheckUnSelectedMode();
					CheckSlipWaitingInsertionMode();
					CheckSlipWaitInsertionMode();
					CheckSelectMode();
					break;
				
				// In these modes only removal is looked for, and the base renewal is skipped.
				case 1113: 
				case 1124: 
					CheckSlipRemovalMode();
					break;
				
				default: 
					base.RenewSlipState();
					break;
				}
		}
		
		/// <summary>Renew the slip state.
		/// </summary>
		protected override void  CheckSlipWaitingInsertionMode()
		{
			//slip insert waiting
			if (((m_iASB_TOF_Bit != 0) && !m_bTOFSensor) ||
				((m_iASB_BOF_Bit != 0) && !m_bBOFSensor))
			{
				// Reached when either sensor is off and its ASB bit is configured; a bit value of
				// 0 means that sensor is not tested. The flags must show the slip selected, not
				// yet printable, waiting for insertion and not waiting for removal.
				if (m_bSelectSlip && !m_bPrintableSlip && m_bWaitInsertion && !m_bWaitRemoval)
				{
					m_iCurrentSlipMode = 1110;
				}
			}
		}
		
		/// <summary>Renew the slip state.
		/// </summary>
		protected override void  CheckSlipWaitInsertionMode()
		{
			//slip insert waiting
			if (((m_iASB_TOF_Bit == 0) || m_bTOFSensor) && ((m_iASB_BOF_Bit == 0) || m_bBOFSensor))
			{
				// This is the sensor test opposite to CheckSlipWaitingInsertionMode, with the same
				// flag requirements. For example, with the TOF bit at 0 and the BOF bit nonzero,
				// the BOF sensor alone decides.
				if (m_bSelectSlip && !m_bPrintableSlip && m_bWaitInsertion && !m_bWaitRemoval)
				{
					m_iCurrentSlipMode = 1111;
				}
			}
		}

		/// <summary>Renew the slip state.
		/// </summary>
		protected override void  CheckValidationPrintMode()
		{
			//slip validation print
			if (m_iCurrentSlipMode == 1123 && m_bSelectSlip &&
				!m_bPrintableSlip && !m_bWaitInsertion && !m_bWaitRemoval)
			{
				// The only transition made here is 1123 to 1124, and only with the slip selected
				// and no printable, insertion or removal flag set.
				m_iCurrentSlipMode = 1124;
			}
		}
		
		/// <summary>Renew the slip state.
		/// </summary>
		protected override void  CheckPaperSide()
		{
			// A print side is only set in modes 1113, 1124 and 1116; every other mode gives -1.
			if (m_iCurrentSlipMode == 1113 ||
				m_iCurrentSlipMode == 1124 ||
				m_iCurrentSlipMode == 1116)
			{
				//slip reverse select
				if (m_bSelectReverse)
				{
					m_iSlipPrintSide = SLIP_NEWSIDE_BACK;
				}
					//slip select
				else
				{
					m_iSlipPrintSide = SLIP_NEWSIDE_SURFACE;
				}
				
				// In mode 1113 with both sensors off, the side is overwritten with 3 after the
				// reverse flag has been read.
				if (m_iCurrentSlipMode == 1113 && !m_bTOFSensor && !m_bBOFSensor)
				{
					m_iSlipPrintSide = 3;
				}
			}
			else
			{
				m_iSlipPrintSide = - 1;
			}
		}
		
		/// <summary>Renew the slip state.
		/// </summary>
		protected override void  CheckPaperEmpty()
		{
			// Before insertion completes, the paper state follows the configured TOF/BOF sensors.
			// Every configured sensor must be on for the state to be normal.
			if (m_iCurrentSlipMode == -1 ||
				m_iCurrentSlipMode == 1100 ||
				m_iCurrentSlipMode == 1110 ||
				m_iCurrentSlipMode == 1111)
			{
				if ((m_iASB_TOF_Bit == 0 || m_bTOFSensor) && (m_iASB_BOF_Bit == 0 || m_bBOFSensor))
				{
					m_iSlipPaperState = SLIP_PAPER_NORMAL;
				}
				else
				{
					m_iSlipPaperState = SLIP_PAPER_EMPTY;
				}
			}
			else if (m_iCurrentSlipMode == 1112)
			{
				// In mode 1112 the bit configuration is not consulted: the paper is empty only
				// when both sensors are off.
				if (!(m_bTOFSensor || m_bBOFSensor))
				{
					m_iSlipPaperState = SLIP_PAPER_EMPTY;
				}
				else
				{
					m_iSlipPaperState = SLIP_PAPER_NORMAL;
				}
			}
			//removal error
			else if (m_iCurrentSlipMode == 1114 ||
					 m_iCurrentSlipMode == 1115)
			{
				// During removal the state becomes empty only when every sensor and station flag
				// listed is off. Otherwise the previous state is kept, because no branch sets
				// normal here.
				if (!m_bTOFSensor && !m_bBOFSensor &&
					!m_bValiSensor &&
					!m_bSelectSlip && !m_bSelectVali && !m_bPrintableVali &&
					!m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard)
				{
					m_iSlipPaperState = SLIP_PAPER_EMPTY;
				}
			}

			//CHECK_SELECTを取得している間にスリップペーパーに切り替わる可能性があるので、除外する。
			else if (m_iCurrentSlipMode == 1116 ||
				m_iCurrentSlipMode == 1123 ||
				m_iCurrentSlipMode == 1122 || 
				m_iCurrentSlipMode == 1124 ||
				m_iCurrentSlipMode == 1132 ||
				m_iCurrentSlipMode == 1133)
			{
				//Do nothing
			}
			else
			{
				// When the paper is not already empty, the near-end test uses a mask match. For
				// example, with the near-end mask 0x0C and m_iNewASB 0x04, (0x04 & 0x0C) gives
				// 0x04, which is not 0x0C, so the state is normal.
				if (m_iSlipPaperState != SLIP_PAPER_EMPTY)
				{
					if (m_iASB_SlipNearEnd != 0 && (m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd && !m_bSelectReverse)
					{
						m_iSlipPaperState = SLIP_PAPER_NEAREND;
					}
					else
					{
						m_iSlipPaperState = SLIP_PAPER_NORMAL;
					}
					
					//No selectに切り替えていた時に、残されたNearEndを検知した場合でも(No selectでもNearEndを検知するため)
					//Outでもよい。
					if (!m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor && !m_bEjectionSensor && !m_bPrintableSlip && m_bSelectSlip && !m_bSelectVali && !m_bPrintableVali &&!m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard)
					{
						// This overrides the near-end or normal result just set: the state is
						// empty when the slip is selected but not printable and every sensor and
						// other flag listed is off.
						m_iSlipPaperState = SLIP_PAPER_EMPTY;
					}
				}
				else
				{
					// Once empty, the state returns to normal only through this sensor test;
					// otherwise it stays empty.
					if ((m_iASB_TOF_Bit == 0 || m_bTOFSensor) && (m_iASB_BOF_Bit == 0 || m_bBOFSensor))
					{
						m_iSlipPaperState = SLIP_PAPER_NORMAL;
					}
					//No selectに切り替えていた時にスリップペーパーが無くなっても(No selectでもフォーム終了を検知するため)
					//Outでもよい
				}
			}
		}
	}
}
