/*
 * Extends the H6000 slip state with a pull-out flag, m_bSlipPullout. Analyze37Header sets the flag
 * when the second status byte equals 0x4E, after sending an event and forcing the paper state to
 * PSTS_EMPTY. RenewSlipState clears the flag once the mode reaches 1100. While the flag is set,
 * ConfirmSlipCondition throws 204 in modes -1, preparation, 1114 and 1115, and FireEvent skips the
 * paper-state callback.
 */
using StateEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.StateEvent;
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// H6000III プリンター状態判定クラス
	/// </summary>
	/// <remarks>
	/// <para>状態の判定</para> 
	/// </remarks>
	/// <since>1.2.0</since>
	public class H6kIIISlipState : H6kSlipState
	{
		/// <summary>スリップ紙引き抜きステータス</summary>
		protected bool m_bSlipPullout;
		/// <summary>
		/// H6kIII プリンター状態判定クラスコンストラクタ
		/// </summary>
		/// <since>1.2.0</since>
		public H6kIIISlipState() : base()
		{
		}

		/// <summary>
		/// 通知内容の判定(内部実行)
		/// </summary>
		/// <remarks>
		/// <para>CheckHealth用の用紙状態判定を行います。</para>
		/// </remarks>
		/// <since>1.2.0</since>
		protected override void ConfirmSlipCondition()
		{
			switch(m_iCurrentSlipMode)
			{
				case -1:
					//API処理中
					if(m_bSlipPullout)
					{
						//紙引き抜き
						throw new PrinterStateException(204,"Out of slip form");	//紙無し
					}
					else
					{
						// Without a pull-out, mode -1 falls back to the inherited check.
						base.ConfirmSlipCondition();
					}
					break;
				case PrinterStateConst.STS_SLIP_PREPARATION_MODE:
					if(m_bSlipPullout)
					{
						//紙引き抜き
						throw new PrinterStateException(204,"Out of slip form");	//紙無し
					}
					// Preparation mode without a pull-out returns normally and never reaches the
					// inherited check.
					break;
				case 1114:
				case 1115:
					//取消待機
					if(m_bSlipPullout)
					{
						//紙引き抜き
						throw new PrinterStateException(204,"Out of slip form");	//紙無し
					}
					else
					{
						// Order matters here. FCTL_REMOVAL returns normally. An unprintable
						// selected slip with FCTL_NONE, or FCTL_REMOVAL_FEED, throws 204. Every
						// other form control throws OL_ETIMEOUT, so this case never falls through
						// to default.
						if(m_iFormControl == PrinterStateConst.FCTL_REMOVAL)
						{
							break;
						}
						else if( (!m_bPrintableSlip) && m_bSelectSlip && (m_iFormControl == PrinterStateConst.FCTL_NONE))
						{
							throw new PrinterStateException(204,"Waiting for the completion of a form removal.");
						}
						else if(m_iFormControl == PrinterStateConst.FCTL_REMOVAL_FEED)
						{
							throw new PrinterStateException(204,"Waiting for the completion of a form removal.");
						}
						else
						{
							throw new PrinterStateException(PrinterStateConst.OL_ETIMEOUT,"Waiting for the completion of a form removal.");	//ペーパ待ち
						}
					}
				default:
					base.ConfirmSlipCondition();
					break;
			}
		}

		/// <summary>
		/// 3-7ヘッダ解析
		/// </summary>
		/// <remarks>
		/// <para>スリップ紙が引き抜かれたとき、紙無しイベントのみ伝播し</para> 
		/// <para>スリップ紙待機イベントは伝播しないようにする。</para>
		/// </remarks>
		/// <param name="abyData">ステータス</param>
		/// <since>1.3.0</since>
		public override void Analyze37Header(byte[] abyData)
		{
			// abyData must hold at least two bytes, because index 1 is read before anything else.
			if(abyData[1] == 0x4E)
			{
				if(m_objStateCallBack != null)
				{
					// The callback gets StateEvent(2, 5) with kind 64. Exceptions from the
					// callback are swallowed, so the state change below still happens.
					StateEvent objStateEvent = new StateEvent(2, 5);
					try
					{
						m_objStateCallBack.UpdateState(objStateEvent, 64);
					}
					catch(System.Exception){}
				}

				//FireEventの処理の都合上、先に状態を変更しておく
				m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
				//上記処理で紙無しイベントのみ発生するようにしている
				FireEvent();
				// The flag is set only after FireEvent, so this one FireEvent can still report the
				// switch to PSTS_EMPTY. Later calls skip paper-state notifications until
				// RenewSlipState clears the flag.
				m_bSlipPullout = true;
			}
			else
			{
				// Any other header goes to the inherited analysis.
				base.Analyze37Header(abyData);
			}
		}

		/// <summary>
		/// スリップ紙部の状態更新
		/// </summary>
		/// <since>1.3.0</since>
		protected override void RenewSlipState()
		{
			// The inherited update runs first, so the 1100 test sees the mode after that update.
			base.RenewSlipState();
			//紙引き抜きから印刷待ちに遷移したら
			if(m_bSlipPullout && m_iCurrentSlipMode == 1100)
			{
				//紙引き抜きステータスを解除する
				m_bSlipPullout = false;
			}

		}

		/// <summary>
		/// 状態に変化があった際のイベント通知処理
		/// </summary>
		/// <since>1.3.0</since>
		protected override void FireEvent()
		{
			// This override sends its callbacks itself and does not call the inherited FireEvent.
			// It uses kind 16 for a paper-state change and kind 32 for a print-side change, and
			// swallows callback exceptions.
			bool bFlgOfExtatus = false;
			int iBkSlipPrintSide = 0;
			// 取消、連続時専用のステータスのとき、状態取得APIに、印刷面状態の更新通知を行えるようにする
			if (m_iLastSlipMode == PrinterStateConst.STS_SLIP_SELECT_MODE &&
				m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE &&
				m_iLastSlipPrintSide == -1 && m_iSlipPrintSide == PrinterStateConst.PSIDE_EXTATUS)
			{
				bFlgOfExtatus = true;
			}
			// On the select-to-slip transition with PSIDE_EXTATUS, PSIDE_FRONT is reported
			// instead, and the real value is kept in iBkSlipPrintSide.
			if (bFlgOfExtatus)
			{
				iBkSlipPrintSide = m_iSlipPrintSide;
				m_iSlipPrintSide = PrinterStateConst.PSIDE_FRONT;
			}

			if(m_iLastSlipPaperState != m_iSlipPaperState)
			{
				//紙引き抜きの判定をSlipクラスで行っているため条件追加
				if(!m_bSlipPullout)
				{
					if(m_objStateCallBack != null)
					{
						// The paper state is used as an index into m_aiStateBase to pick the value
						// sent.
						StateEvent objStateEvent = new StateEvent(1, 
							m_aiStateBase[m_iSlipPaperState]);
						try
						{
							m_objStateCallBack.UpdateState(objStateEvent, 16);
						}
						catch(System.Exception){}
					}
				}
			}
			if(m_iLastSlipPrintSide != m_iSlipPrintSide)
			{
				if(m_objStateCallBack != null)
				{
					StateEvent objStateEvent = new StateEvent(2, 
						m_iSlipPrintSide);
					try
					{
						m_objStateCallBack.UpdateState(objStateEvent, 32);
					}
					catch(System.Exception){}
				}
			}

			// A PSIDE_EXTATUS side is reported once and then replaced by the previous side, so it
			// does not remain stored.
			if (m_iSlipPrintSide == PrinterStateConst.PSIDE_EXTATUS)
			{
				m_iSlipPrintSide = m_iLastSlipPrintSide;
			}
			// 取消、連続時専用のステータスのとき、状態取得APIに、印刷面状態の更新通知を行えるようにする
			if (bFlgOfExtatus)
			{
				// The values just reported become the last state. After the restore at the next
				// step and the check below, m_iSlipPrintSide ends as PSIDE_FRONT, the last side
				// recorded here.
				m_iLastSlipPaperState = m_iSlipPaperState;
				m_iLastSlipPrintSide = m_iSlipPrintSide;
				m_iSlipPrintSide = iBkSlipPrintSide;

				if (m_iSlipPrintSide == PrinterStateConst.PSIDE_EXTATUS)
				{
					m_iSlipPrintSide = m_iLastSlipPrintSide;
				}
			}
		}
	}
}
