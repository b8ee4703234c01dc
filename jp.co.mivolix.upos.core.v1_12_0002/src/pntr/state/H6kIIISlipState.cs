/*
 * Tracks slip state for this printer model by layering a pull-out flag on the inherited slip
 * state. When status data under header 0x37 reports 0x4E, Analyze37Header reports the no-form
 * status, resets the paper state and fires events, and only then sets the flag. While the flag is
 * set, ConfirmSlipCondition rejects slip work with code 204 and FireEvent stops reporting
 * paper-state changes. RenewSlipState clears the flag only once the current slip mode is
 * MCR_SM_TRANSACTION.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state {
	/// <summary><p>Stor for Common state information used in H6000III.</p></summary>
	/// <since>Version 1.00</since>
	public class H6kIIISlipState : H6kSlipState
	{
		/// <summary><p>pullout state of slip.</p></summary>
		protected bool m_bSlipPullout = false;

		/// <summary><p>The default constructor.</p></summary>
		/// <since>Version 1.00</since>
		public H6kIIISlipState() : base()
		{
		}

		/// <summary><p>Confirmation of the slip form state.</p></summary>
		/// <exception>PrinterStateException</exception>
		/// <since>Version 1.00</since>
		protected override void ConfirmSlipCondition()
		{
            // Modes -1 and 1110 both reject a pulled-out slip, but only -1 goes on to the
            // inherited checks.
            switch (m_iCurrentSlipMode)
			{
				case -1:

					if (m_bSlipPullout == true)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					base.ConfirmSlipCondition();
					break;

				case 1110:

					if (m_bSlipPullout == true)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					break;

				// In the electronic-move modes, only a cleared form passes. Every other form state
				// throws. Code 204 is used when the slip is selected but not printable with form
				// control -1, or when the form is at top of form; otherwise code 1 is used.
				case jp.co.mivolix.uposcommon.MicrCode.MCR_SM_MOVE_ELECT:
				case jp.co.mivolix.uposcommon.MicrCode.MCR_SM_MOVE_ELECT_PREVENT:

					if (m_bSlipPullout == true)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					if (m_iFormControl == jp.co.mivolix.uposcommon.Utility.ASB_SLIP_CLEARED)
					{
						break;
					}
					if (m_bPrintableSlip == false && m_bSelectSlip == true && m_iFormControl == -1)
					{
						throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
					}
					else if (m_iFormControl == jp.co.mivolix.uposcommon.Utility.ASB_SLIP_TOF)
					{
						throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
					}
					else
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
					}

				default:

					base.ConfirmSlipCondition();
					break;
			}
		}

		/// <summary><p>The analysis for header 0x37 of status data</p></summary>
		/// <param name = "abyData">Status data</param>
		/// <since>Version 1.00</since>
		public override void Analyze37Header(byte[] abyData)
		{
			StateEvent objStateEvent;
			switch (abyData[1])
			{
				// No form
				case 0x4E:
					// Fire the StatusUpdateEvent
					if (m_objStateCallBack != null)
					{
						objStateEvent = new StateEvent(StateEvent.TYPE_EXTASB, jp.co.mivolix.uposcommon.Utility.ASB_SLIP_NOFORM);
						try
						{
							// Callback exceptions are swallowed so that status analysis goes on.
							m_objStateCallBack.UpdateState(objStateEvent, StateEvent.UPDATE_STATUS);
						}
						catch (System.Exception)
						{
						}
					}
					// FireEvent runs before the flag is set, so this change to STATE_NOTSET can
					// still be reported as a paper-state event.
					m_iSlipPaperState = STATE_NOTSET;
					FireEvent();
					// Set the SlipPullout state.
					m_bSlipPullout = true;
					break;

				default:

					base.Analyze37Header(abyData);
					break;
			}
		}

		/// <summary><p>Update the current slip status.</p></summary>
		/// <since>Version 1.00</since>
		protected override void RenewSlipState()
		{
			base.RenewSlipState();
			// A pulled-out slip stays flagged across other mode changes until the transaction mode
			// is reached.
			if (m_bSlipPullout == true && m_iCurrentSlipMode == jp.co.mivolix.uposcommon.MicrCode.MCR_SM_TRANSACTION)
			{
				m_bSlipPullout = false;
			}
		}

		/// <summary><p>Generate and fire the event.</p></summary>
		/// <since>Version 1.00</since>
		protected override void FireEvent()
		{
			bool bSlip1SideBack1SideOmit = false;
			int iSlipPrintSideBackup = 0;
			// Case : Slip BACK -> Slip BOTH
			if (m_iLastSlipMode == jp.co.mivolix.uposcommon.MicrCode.MCR_SM_1SIDE_BACK &&
				m_iCurrentSlipMode == jp.co.mivolix.uposcommon.MicrCode.MCR_SM_BOTH &&
				m_iLastSlipPrintSide == StatusUpdateEvent.SLP_SIDE_NOSET && m_iSlipPrintSide == StatusError.SLP_SIDE_SHIFT_ADVANCE)
			{
				// Going from one-side-back to both sides with the last side unset and a
				// shift-advance reported is reported as the back side instead.
				bSlip1SideBack1SideOmit = true;
			}
			if(bSlip1SideBack1SideOmit)
			{
				iSlipPrintSideBackup = m_iSlipPrintSide;
				m_iSlipPrintSide = StatusUpdateEvent.SLP_SIDE_BACK;
			}
			// Fire the StatusUpdateEvent
			if (m_iLastSlipPaperState != m_iSlipPaperState && m_bSlipPullout == false)
			{
				if (m_objStateCallBack != null)
				{
					// m_iSlipPaperState must be a valid index into m_aiStateBase.
					StateEvent objStateEvent = new StateEvent(StateEvent.TYPE_ASB, m_aiStateBase[m_iSlipPaperState]);
					try
					{
						m_objStateCallBack.UpdateState(objStateEvent, StateEvent.UPDATE_DEVICE);
					}
					catch (System.Exception)
					{
					}
				}
			}
			// Fire the event for the slip print side
			if (m_iLastSlipPrintSide != m_iSlipPrintSide)
			{
				if (m_objStateCallBack != null)
				{
					StateEvent objStateEvent = new StateEvent(StateEvent.TYPE_EXTASB, m_iSlipPrintSide);
					try
					{
						m_objStateCallBack.UpdateState(objStateEvent, 32);
					}
					catch (System.Exception)
					{
					}
				}
			}
			// A shift-advance side is only reported, never kept. The side reverts to the last one
			// recorded.
			if (m_iSlipPrintSide == StatusError.SLP_SIDE_SHIFT_ADVANCE)
			{
				m_iSlipPrintSide = m_iLastSlipPrintSide;
			}
			
			// Records the reported values as the last state. For example, a saved SHIFT_ADVANCE is
			// restored here, then reverts to the recorded BACK side.
			if (bSlip1SideBack1SideOmit) 
			{
					m_iLastSlipPaperState = m_iSlipPaperState;
					m_iLastSlipPrintSide = m_iSlipPrintSide;
					// Status Back.
					m_iSlipPrintSide = iSlipPrintSideBackup;
					if(m_iSlipPrintSide == StatusError.SLP_SIDE_SHIFT_ADVANCE)
					{
						m_iSlipPrintSide = m_iLastSlipPrintSide;
					}
			}
		}
	}
}
