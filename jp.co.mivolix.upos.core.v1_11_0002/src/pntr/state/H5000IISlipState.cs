/*
 * Derives the slip print side and the slip paper state for this printer from state held in
 * CommonSlipState: the current slip mode code, the sensor and selection flags, and the status bit
 * masks. CheckPaperSide sets m_iSlipPrintSide, and CheckPaperEmpty sets m_iSlipPaperState, each
 * branching on the mode code.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// H5000II用の伝票位置情報を管理するクラス
	/// </summary>
	/// <version> 1.0 </version>
	public class H5000IISlipState : CommonSlipState
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public H5000IISlipState()
		{
		}
		
		// ************************************************************************
		// 
		// 概要   : Slip印刷向きの判定
		// 引数   : なし
		// 戻り値 : なし
		// 説明   : なし
		// ------------------------------------------------------------------------
		protected override void CheckPaperSide()
		{
			// Modes other than 1113, 1124 and 1116 give side -1 and stop here.
			if (m_iCurrentSlipMode != 1113 && m_iCurrentSlipMode != 1124 && m_iCurrentSlipMode != 1116)
			{
				m_iSlipPrintSide = -1;
				return;
			}
			
			// Reverse selection gives 2, otherwise 1; the checks below may change this to 3.
			if (m_bSelectReverse)
			{
				m_iSlipPrintSide = 2;
			}
			else
			{
				m_iSlipPrintSide = 1;
			}
			
			// イジェクト位置
			if (m_iCurrentSlipMode == 1113 || m_iCurrentSlipMode == 1124)
			{
				// In modes 1113 and 1124, a slip that is selected but not printable gives 3.
				if (!m_bPrintableSlip && m_bSelectSlip)
				{
					m_iSlipPrintSide = 3;
				}
			}
			
			if (m_iCurrentSlipMode == 1113)
			{
				// In mode 1113, a slip that is selected and printable but has neither the TOF nor
				// the BOF sensor set also gives 3.
				if (m_bSelectSlip && m_bPrintableSlip && !m_bTOFSensor && !m_bBOFSensor)
				{
					m_iSlipPrintSide = 3;
				}
			}
		}
		
		// ************************************************************************
		// 
		// 概要   : SLIP紙ありなし判定
		// 引数   : なし
		// 戻り値 : なし
		// 説明   : なし
		// ------------------------------------------------------------------------
		protected override void CheckPaperEmpty()
		{
			// In these modes, the state becomes 0 when both TOF and BOF are satisfied, and a mask
			// of 0 counts as satisfied; otherwise it becomes 2. In mode -1, a slip that is
			// selected but not printable still gives 2.
			if (m_iCurrentSlipMode == -1 || m_iCurrentSlipMode == 1100 || m_iCurrentSlipMode == 1110 || m_iCurrentSlipMode == 1111 || m_iCurrentSlipMode == 1112)
			{
				// IFStatus 
				// SPDIn
				if (m_iASB_TOF_Bit == 0 || m_bTOFSensor)
				{
					if (m_iASB_BOF_Bit == 0 || m_bBOFSensor)
					{
						if (m_iCurrentSlipMode == -1 && m_bSelectSlip && !m_bPrintableSlip)
						{
							m_iSlipPaperState = 2;
							return ;
						}
						
						m_iSlipPaperState = 0;
						return ;
					}
				}
				m_iSlipPaperState = 2;
				return ;
			}
			else if (m_iCurrentSlipMode == 1114 || m_iCurrentSlipMode == 1115)
			{
				// SPDEx
				if (!m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor && !m_bSelectSlip && !m_bSelectVali && !m_bPrintableVali && !m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard)
				{
					// The state becomes 2 only when every listed flag is off; otherwise it is left
					// as it was. Modes 1116, 1123, 1132 and 1133 leave the state unchanged.
					m_iSlipPaperState = 2;
					return ;
				}
			}
			else if (m_iCurrentSlipMode == 1116 || m_iCurrentSlipMode == 1123 || m_iCurrentSlipMode == 1132)
			{
				// SPDINV
				// end
			}
			else if (m_iCurrentSlipMode == 1133)
			{
				// EJECT
				// SPDEND
			}
			else
			{
				// 出力未開始または印刷終了後
				if (m_iSlipPaperState == 2)
				{
					// TOF、BOF→紙あり
					if ((m_iASB_TOF_Bit == 0 || m_bTOFSensor) && (m_iASB_BOF_Bit == 0 || m_bBOFSensor))
					{
						// In any other mode, a state of 2 goes back to 0 only once both TOF and
						// BOF are satisfied.
						m_iSlipPaperState = 0;
						return ;
					}
				}
				else
				{
					// NearEnd
					if (m_iASB_SlipNearEnd != 0 && (m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd)
					{
						// The near-end result needs a nonzero mask with all of its bits set in
						// m_iNewASB. For example, a mask of 0x04 with a status of 0x06 gives 1.
						m_iSlipPaperState = 1;
					}
					else
					{
						m_iSlipPaperState = 0;
					}
					
					// SPE
					if (!m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor && !m_bEjectionSensor && !m_bPrintableSlip && m_bSelectSlip && !m_bSelectVali && !m_bPrintableVali && !m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard)
					{
						// This overrides the near-end result with 2 when the slip is selected and
						// every other sensor and flag is off.
						m_iSlipPaperState = 2;
					}
				}
			}
		}
	}
}
