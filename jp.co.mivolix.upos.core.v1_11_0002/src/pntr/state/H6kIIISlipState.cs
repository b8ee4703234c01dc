/*
 * Extends the H6k slip state with a slip pull-out flag. Analyze37Header sets the flag when byte 1
 * is 'N', reporting the event and the paper state first. While the flag is set,
 * ConfirmSlipCondition throws code 204 in modes -1, 1110, 1114 and 1115. RenewSlipState clears the
 * flag once the current mode is 1100. FireEvent adds a temporary print-side substitution and
 * suppresses paper-state reports while the slip is pulled out.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{

	public class H6kIIISlipState : H6kSlipState
	{
		#region Member variable
		protected bool m_bSlipPullout;
		#endregion

		#region Constructor
		public H6kIIISlipState()
		{
		}
		#endregion

		#region Method
		public override void Analyze37Header(byte[] abyData)
		{
			StateEvent seAdapter;
			byte byData1;

			// Only byte 1 is examined here; every other value goes to the base analysis.
			byData1 = abyData[1];

			if (byData1 == (byte)'N')
			{
				// スリップ引き抜き
				if (m_objStateCallBack != null)
				{
					seAdapter = new StateEvent(2, 5);
					try
					{
						m_objStateCallBack.UpdateState(seAdapter, 64);
					}
					catch (Exception)
					{
					}
				}

				m_iSlipPaperState = 2;
				// FireEvent runs before the flag is set, so a change to paper state 2 is still
				// reported. If the flag was already set by an earlier 'N', the report is
				// suppressed.
				FireEvent();

				m_bSlipPullout = true;

			}
			else
			{
				// 共通処理結果を使用する
				base.Analyze37Header(abyData);
			}
		}
		#endregion

		#region Abstract method
		/// <summary>
		/// Check the status of the printer.
		/// </summary>
		protected override void ConfirmSlipCondition()
		{
			switch (m_iCurrentSlipMode)
			{
				case -1:
					if (m_bSlipPullout == true)
					{
						// スリップ引き抜き時はサーマル紙の例外を返す
						throw new PrinterStateException(204, "Out of slip form");
					}

					base.ConfirmSlipCondition();
					break;
				case 1114:
				case 1115:
				{
					if (m_bSlipPullout == true)
					{
						// スリップ引き抜き時はサーマル紙の例外を返す
						throw new PrinterStateException(204, "Out of slip form");
					}

					// In modes 1114 and 1115, form control 3 passes. Form control 6, or control -1
					// with the slip selected but not printable, gives code 204; every other case
					// gives code 1.
					if (m_iFormControl == 3)
					{
						return;
					}

					// ジャーナル押印後、スリップ排紙待ち
					if ((!m_bPrintableSlip) && (m_bSelectSlip) && m_iFormControl == -1)
					{
						throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
					}

					if (m_iFormControl == 6)
					{
						throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
					}

					// スリップ引き抜き待ち
					throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
				}
				case 1110:
					if (m_bSlipPullout == true)
					{
						// スリップ引き抜き時はサーマル紙の例外を返す
						throw new PrinterStateException(204, "Out of slip form");
					}
					// Mode 1110 without a pull-out passes without calling the base check.
					break;
				default:
				{
					base.ConfirmSlipCondition();
					break;
				}
			}
		}

		protected override void RenewSlipState()
		{
            base.RenewSlipState();

            // 通常印字の開始でスリップ引き抜きフラグをクリアする
            if ((m_bSlipPullout == true) && (m_iCurrentSlipMode == 1100))
            {
                m_bSlipPullout = false;
            }
		}

		/// <summary>
		///  ジャーナル側のエラー検出により押印できないときの処理を含んでいる為オーバーライド
		/// </summary>
		protected override void FireEvent()
		{
			bool isChangeInFormControl = false;
			int iBackSlipPrintSide = 0;

			//JOB, RCT 指定かつ受注OKの場合
			if ((m_iLastSlipMode == 1112) && 
				(m_iCurrentSlipMode == 1113) && 
				(m_iLastSlipPrintSide == -1) &&
                (m_iSlipPrintSide == 4))
			{
				// For this transition, side 1 is reported in place of 4. For example, last side -1
				// and side 4 report side 1, and both the side and the last side end as 1.
				isChangeInFormControl = true;
			}

			if (isChangeInFormControl)
			{
				iBackSlipPrintSide = m_iSlipPrintSide;
				m_iSlipPrintSide = 1;
			}

			if ((m_iLastSlipPaperState != m_iSlipPaperState) && (!m_bSlipPullout))
			{
				if (m_objStateCallBack != null)
				{
					StateEvent seAdapter = new StateEvent(1, m_aiStateBase[m_iSlipPaperState]);
					try
					{
						m_objStateCallBack.UpdateState(seAdapter, 16);
					}
					catch (Exception)
					{
					}
				}
			}

			if (m_iLastSlipPrintSide != m_iSlipPrintSide)
			{
				if (m_objStateCallBack != null)
				{
					StateEvent seAdapter = new StateEvent(2, m_iSlipPrintSide);
					try
					{
						m_objStateCallBack.UpdateState(seAdapter, 32);
					}
					catch (Exception)
					{
					}
				}
			}

			// Side 4 is never kept; it reverts to the last reported side.
			if (m_iSlipPrintSide == 4)
			{
				m_iSlipPrintSide = m_iLastSlipPrintSide;
			}

			if (isChangeInFormControl)
			{
				m_iLastSlipPaperState = m_iSlipPaperState;
				m_iLastSlipPrintSide = m_iSlipPrintSide;
				m_iSlipPrintSide = iBackSlipPrintSide;
				if (m_iSlipPrintSide == 4)
				{
					m_iSlipPrintSide = m_iLastSlipPrintSide;
				}
			}
		}
		#endregion
	}
}
