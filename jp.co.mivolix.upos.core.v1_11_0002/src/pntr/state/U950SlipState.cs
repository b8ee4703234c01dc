/*
 * Overrides three slip-state checks, deriving the slip mode, the printed side and the slip paper
 * state from the sensor flags, selection flags and status bit masks held in the inherited state.
 * CheckSlipWaitInsertionMode can only move the mode to waiting for insertion, while CheckPaperSide
 * and CheckPaperEmpty read the stored mode, so their results follow whatever mode is current when
 * they run. A status bit mask of zero makes the matching sensor test pass even with the sensor
 * off.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public class U950SlipState:CommonSlipState
	{

		/// <summary>
		/// Sets UPOS_WaitInsertion only when the TOF test passes and every listed selection,
		/// printable and wait flag is false; otherwise the mode is left unchanged.
		/// </summary>
		protected override void  CheckSlipWaitInsertionMode()
		{
			if ((m_iASB_TOF_Bit == 0) || (m_bTOFSensor == true))
			{
				if ((((m_bValiSensor == false) && (m_bSelectSlip == false)) && (m_bPrintableSlip == false)) && (m_bSelectVali == false) && (m_bPrintableVali == false) && (m_bWaitInsertion == false) && (m_bWaitRemoval == false) && (m_bSelectMICR == false) && (m_bSelectCard == false))
				{
					m_iCurrentSlipMode = (int)SlipMode.UPOS_WaitInsertion;
				}
			}
		}
		
		/// <summary>
		/// Outside the three print modes the side is unknown; inside them, reverse selection picks
		/// the back or front side, and the right-side rules below may then override that choice.
		/// </summary>
		protected override void  CheckPaperSide()
		{
			if ((m_iCurrentSlipMode != (int)SlipMode.UPOS_Print) && (m_iCurrentSlipMode != (int)SlipMode.UPOS_Print_Backing) && (m_iCurrentSlipMode != (int)SlipMode.UPOS_PrintValidation))
			{
				m_iSlipPrintSide = (int)SlipPrintSide.SPS_UNKNOWN;
			} 
			else 
			{
				if (m_bSelectReverse == true)
				{
					m_iSlipPrintSide = (int)SlipPrintSide.SPS_BACKSIDE;
				} 
				else 
				{
					m_iSlipPrintSide = (int)SlipPrintSide.SPS_FRONTSIDE;
				}
				
				// Taken together with the next check: in UPOS_Print, a selected slip with TOF and
				// BOF both off is right side whether or not it is printable; in
				// UPOS_Print_Backing, this holds only when it is not printable.
				if ((m_iCurrentSlipMode == (int)SlipMode.UPOS_Print) || (m_iCurrentSlipMode == (int)SlipMode.UPOS_Print_Backing))
				{
					if ((m_bPrintableSlip == false) && (m_bSelectSlip == true) && (m_bTOFSensor == false) && (m_bBOFSensor == false))
					{
						m_iSlipPrintSide = (int)SlipPrintSide.SPS_RIGHTSIDE;
					}
				}
				if ((m_iCurrentSlipMode == (int)SlipMode.UPOS_Print) && (m_bTOFSensor == false) && (m_bBOFSensor == false) && ((m_bPrintableSlip == true) && (m_bSelectSlip == true)))
				{
					m_iSlipPrintSide = (int)SlipPrintSide.SPS_RIGHTSIDE;
				}
			}
		}

		/// <summary>
		/// Groups the modes into three branches; the paper state is left unchanged in
		/// UPOS_PrintValidation, UPOS_EnableInsertionSlip, UPOS_RollBackward and UPOS_RollForward.
		/// </summary>
		protected override void  CheckPaperEmpty()
		{
			// Undefined and insertion-related modes take the state straight from the TOF test; for
			// example, a zero TOF mask gives PAPEROK even when the sensor is off.
			if ((m_iCurrentSlipMode == (int)SlipMode.UPOS_Undefined) || (m_iCurrentSlipMode == (int)SlipMode.UPOS_WaitInsertion) || (m_iCurrentSlipMode == (int)SlipMode.UPOS_Insertion) || (m_iCurrentSlipMode == (int)SlipMode.UPOS_Catch) || (m_iCurrentSlipMode == (int)SlipMode.UPOS_Removal))
			{
				if ((m_iASB_TOF_Bit == 0) || (m_bTOFSensor == true))
				{
					m_iSlipPaperState = (int)SlipPaperStatus.SPS_PAPEROK;
				} 
				else 
				{
					m_iSlipPaperState = (int)SlipPaperStatus.SPS_PAPEREMPTY;
				}
			} 
			else if ((m_iCurrentSlipMode == (int)SlipMode.UPOS_WaitInsertionAfterEject) || (m_iCurrentSlipMode == (int)SlipMode.UPOS_EjectMovePaper))
			{
				// After ejection, paper is reported empty only when every sensor and flag is off;
				// otherwise the previous state is kept.
				if (((((((m_bTOFSensor == false) && (m_bBOFSensor == false)) && (m_bValiSensor == false)) && (m_bSelectSlip == false)) && (m_bSelectVali == false)) && (m_bPrintableVali == false) && (m_bWaitInsertion == false) && (m_bWaitRemoval == false) && (m_bSelectMICR == false) && (m_bSelectCard == false)))
				{
					m_iSlipPaperState = (int)SlipPaperStatus.SPS_PAPEREMPTY;
				}
			} 
			else if (((m_iCurrentSlipMode != (int)SlipMode.UPOS_PrintValidation) && (m_iCurrentSlipMode != (int)SlipMode.UPOS_EnableInsertionSlip)) && (m_iCurrentSlipMode != (int)SlipMode.UPOS_RollBackward))
			{
				if (m_iCurrentSlipMode == (int)SlipMode.UPOS_RollForward)
				{
				}
				else 
				{
					// An empty state returns to PAPEROK only when both the TOF and BOF tests pass;
					// it never moves straight to near-empty in this branch.
					if (m_iSlipPaperState == (int)SlipPaperStatus.SPS_PAPEREMPTY)
					{
						if (((m_iASB_TOF_Bit == 0) || (m_bTOFSensor == true)) && ((m_iASB_BOF_Bit == 0) || (m_bBOFSensor == true)))
						{
							m_iSlipPaperState = (int)SlipPaperStatus.SPS_PAPEROK;
						}
					} 
					else 
					{
						// Near-empty needs every bit of a nonzero mask to be set in the new
						// status; e.g. mask 0x0C with status 0x0D gives 0x0C, a match, while
						// status 0x05 gives 0x04, no match.
						if ((m_iASB_SlipNearEnd != 0) && ((m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd))
						{
							m_iSlipPaperState = (int)SlipPaperStatus.SPS_PAPERNEAREMPTY;
						}
						
						// This test runs after the near-end test, so a selected but unprintable
						// slip with all sensors off ends as PAPEREMPTY even if near-empty was just
						// set.
						if (((((((m_bTOFSensor == false) && (m_bBOFSensor == false)) && (m_bValiSensor == false)) && (m_bEjectionSensor == false)) && ((m_bPrintableSlip == false) && (m_bSelectSlip == true))) && ((m_bSelectVali == false) && (m_bPrintableVali == false) && (m_bWaitInsertion == false) && (m_bWaitRemoval == false) && (m_bSelectMICR == false) && (m_bSelectCard == false))))
						{
							m_iSlipPaperState = (int)SlipPaperStatus.SPS_PAPEREMPTY;
						}
					}
				}
			}
		}
	}
}
