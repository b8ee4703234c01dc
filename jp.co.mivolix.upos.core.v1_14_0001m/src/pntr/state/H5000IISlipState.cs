/*
 * Overrides two of the slip-state checks for the H5000II. CheckPaperSide derives m_iSlipPrintSide
 * from the current slip mode and the sensor flags. CheckPaperEmpty moves m_iSlipPaperState between
 * PSTS_EMPTY, PSTS_ARRIVE and PSTS_NEAREND. Both read the mode, the sensor booleans and the ASB
 * bit masks kept by CommonSlipState, and write their results back to its fields, so they see
 * whatever values those fields hold when called.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// H5000II プリンター状態判定クラス
	/// </summary>
	/// <since>1.6.0</since>
	public class H5000IISlipState : CommonSlipState
	{
		/// <summary>
		/// H5000II プリンター状態判定クラスコンストラクタ
		/// </summary>
		/// <since>1.6.0</since>
		public H5000IISlipState() : base()
		{
		}

		/// <summary>
		/// プリンター向き状態判定
		/// </summary>
		/// <since>1.6.0</since>
		protected override void CheckPaperSide()
		{
			// Outside the three slip modes there is no print side, so -1 is stored and no other
			// check runs.
			if( m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_MODE        &&
				m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_MAKE_MODE   &&
				m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_CHANGE_MODE)
			{
				m_iSlipPrintSide = -1;
				return;
			}
			else
			{
				// Reverse selection gives PSIDE_BACK and otherwise PSIDE_FRONT; the checks below
				// can still overwrite this with PSIDE_BOTH.
				if(m_bSelectReverse)
				{
					m_iSlipPrintSide = PrinterStateConst.PSIDE_BACK;
				}
				else
				{
					m_iSlipPrintSide = PrinterStateConst.PSIDE_FRONT;
				}

				if( m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE ||
					m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MAKE_MODE)
				{
					// In STS_SLIP_MODE or STS_SLIP_MAKE_MODE, a slip that is selected but not
					// printable reports PSIDE_BOTH.
					if( !m_bPrintableSlip &&
						 m_bSelectSlip)
					{
						m_iSlipPrintSide = PrinterStateConst.PSIDE_BOTH;
					}
				}
				
				// In STS_SLIP_MODE, a selected, printable slip with both TOF and BOF sensors off
				// also reports PSIDE_BOTH, overriding the earlier result.
				if (m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE &&
					 m_bSelectSlip && m_bPrintableSlip && !m_bTOFSensor && !m_bBOFSensor)
				{
					// さらにPSIDE_BOTHパターン
					m_iSlipPrintSide = PrinterStateConst.PSIDE_BOTH;
				}
			}
		}

		/// <summary>
		/// 用紙無し状態判定
		/// </summary>
		/// <since>1.6.0</since>
		protected override void CheckPaperEmpty()
		{
			// For mode -1, 1100, 1111, preparation and select modes the state is recomputed from
			// scratch. A mask of 0 for TOF or BOF counts as that sensor being satisfied, so with
			// both masks 0 the result is PSTS_ARRIVE, except in mode -1 with a selected but
			// unprintable slip.
			if( m_iCurrentSlipMode == -1   ||
				m_iCurrentSlipMode == 1100        ||
				m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_PREPARATION_MODE   ||
				m_iCurrentSlipMode == 1111      ||
				m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_SELECT_MODE				)
			{
				// TOF,BOFセンサーが「なし」のとき
				if(m_iASB_TOF_Bit == 0 || m_bTOFSensor)
				{
					if(m_iASB_BOF_Bit == 0 || m_bBOFSensor)
					{
						if(m_iCurrentSlipMode == -1 &&
							 m_bSelectSlip &&
							 !m_bPrintableSlip)
						{
							//	バーコードリーダで印刷可能領域内のバーコードリード完了していない場合
							m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
						}
						else
						{
							// 用紙アリ
							m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
						}
					}
					else
					{
						// 用紙ナシ
						m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
					}
				}
				else
				{
					// 用紙ナシ
					m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
				}
			}
			else if(m_iCurrentSlipMode == 1114   ||
					m_iCurrentSlipMode == 1115	)
			{
				// In modes 1114 and 1115 only the all-clear case changes the state, to PSTS_EMPTY.
				// Any sensor or selection flag that is set leaves the previous state as it was.
				if(! m_bTOFSensor    &&
					! m_bBOFSensor    &&
					! m_bValiSensor   &&
					! m_bSelectSlip   &&
					! m_bSelectVali   &&
					! m_bPrintableVali &&
					! m_bWaitInsertion &&
					! m_bWaitRemoval   &&
					! m_bSelectMICR    &&
					! m_bSelectCard		)
				{
					m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
				}
			}
			else if( m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_CHANGE_MODE &&
				m_iCurrentSlipMode != PrinterStateConst.STS_SCAN_MODE &&
				m_iCurrentSlipMode != PrinterStateConst.STS_CHECK_MODE &&
				m_iCurrentSlipMode != PrinterStateConst.STS_MAKE_WAIT)
			{
				// In the remaining modes, apart from change, scan, check and make-wait, which
				// leave the state untouched, the update depends on the previous value. EMPTY can
				// only move to ARRIVE, and a non-empty state moves between ARRIVE and NEAREND.
				if(m_iSlipPaperState == PrinterStateConst.PSTS_EMPTY)
				{
					if(m_iASB_TOF_Bit == 0 || m_bTOFSensor)
					{
						if(m_iASB_BOF_Bit == 0 || m_bBOFSensor)
						{
							// 用紙待機 => 用紙アリ
							m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
						}
					}
				}
				else
				{
					// Near end needs a non-zero mask with all of its bits set in m_iNewASB; a mask
					// of 0 always yields PSTS_ARRIVE.
					if(m_iASB_SlipNearEnd != 0 && (m_iNewASB&m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd)
					{
						// 用紙アリ => 用紙ニアエンド
						m_iSlipPaperState = PrinterStateConst.PSTS_NEAREND;
					}
					else
					{
						// 用紙ニアエンド => 用紙アリ
						m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
					}

					// A selected but unprintable slip with every sensor and every other selection
					// flag clear overrides the near-end result with PSTS_EMPTY.
					if(! m_bTOFSensor    &&
						!m_bBOFSensor    &&
						!m_bValiSensor   &&
						!m_bEjectionSensor      &&
						!m_bPrintableSlip &&
						m_bSelectSlip   &&
						!m_bSelectVali   &&
						!m_bPrintableVali &&
						!m_bWaitInsertion &&
						!m_bWaitRemoval   &&
						!m_bSelectMICR    &&
						!m_bSelectCard      )
					{
						// 用紙アリ => 用紙待機
						m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
					}
				}
			}
		}

	}
}
