/*
 * Tracks the slip station state for the offline-command variant: it derives the slip mode, paper
 * state and print side from each new ASB value and reports changes through the state callback.
 * SetLastInstance shows the order of an update: ParseASB, which can rewrite the TOF bit in mode
 * 1112 before the base parse, then RenewSlipState, RenewSlipPaperState and FireEvent. The
 * CheckPaperEmpty and CheckPaperSide overrides set the paper state and print side that FireEvent
 * compares with their last values. A pull-out notice parsed in Analyze37Header sets
 * m_bSlipPullout, which blocks slip use in ConfirmSlipCondition until the mode returns to 1100.
 * SetSelect and SetPrinterCapStruct lock the instance.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
// 008 (v1_11_0002)'s offline-command slip state is core v1_14_0001m's CommonSlipState, which holds its offline handling.
using CommonSlipStateForOfflineCommand = jp.co.mivolix.upos.core.v1_14_0001m.pntr.state.CommonSlipState;

namespace jp.co.mivolix.upos.H6000IV.pntr.state
{
	public class H6kIVSlipStateForOfflineCommand : CommonSlipStateForOfflineCommand
	{
		//--------------------------------------------------------------------------
		//	コンストラクタ
		//--------------------------------------------------------------------------
		public H6kIVSlipStateForOfflineCommand()
		{
		}	// H6kIVSlipState

		//--------------------------------------------------------------------------
		//	宣言部
		//--------------------------------------------------------------------------

		/// <summary>
		///  ASB状態ビットマスク(Feed)
		/// </summary>
		protected internal int m_iASB_Feed;

		/// <summary>
		///  直前ASBの伝票搬送モード
		/// </summary>
		protected internal volatile int m_iLastSlipMode = -1;

		/// <summary>
		///  伝票抜け状態
		/// </summary>
		protected internal bool m_bSlipPullout = false;

		//--------------------------------------------------------------------------
		//	メソッド
		//--------------------------------------------------------------------------
		#region RenewStateの子処理

		#region SetLastInstance
		/// <summary>
		/// RenewState()で使用している格納値の初期化を行う
		/// </summary>
		/// <param name="objTarget">直前ASBの状態を格納しているインスタンス</param>
		/// <remarks>
		///		直前ASBの状態を格納しているインスタンスで格納値の初期化を行う。
		/// </remarks>
		public override void SetLastInstance(object objTarget)
		{
			H6kIVSlipStateForOfflineCommand objLast = null;
			try
			{
				// A target of another type makes this cast throw, and the method then returns with
				// nothing copied.
				objLast = (H6kIVSlipStateForOfflineCommand)objTarget;
			}
			catch(Exception)
			{
				return;
			}

			m_iNewASB				= objLast.m_iNewASB;
			// Setting -1 makes every XOR change test see a bit as changed wherever that bit is
			// clear in m_iNewASB. For example, with mask 4 and a new ASB of 0: (0 ^ -1) & 4 = 4,
			// so the bit counts as changed.
			m_iCurrentASB			= -1;
			m_iCurrentSlipMode		= objLast.m_iCurrentSlipMode;
			m_iSlipPaperState		= objLast.m_iSlipPaperState;
			m_iLastSlipPaperState	= objLast.m_iLastSlipPaperState;
			m_iSlipPrintSide		= objLast.m_iSlipPrintSide;
			m_iLastSlipPrintSide	= objLast.m_iLastSlipPrintSide;

			// Re-runs the full analysis on the copied state, then commits the results as the last
			// values so the next update compares against them.
			ParseASB(false);
			RenewSlipState();
			RenewSlipPaperState();
			FireEvent();

			m_iCurrentASB			= m_iNewASB;
			m_iLastSlipPaperState	= m_iSlipPaperState;
			m_iLastSlipPrintSide	= m_iSlipPrintSide;
		}
		#endregion

		#region ConfirmSlipCondition
		/// <summary>
		/// 伝票を使用する状態になれるかを確認する処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		///		サブクラス毎に呼び出されて、伝票を使用する状態になれるかを確認する
		/// </para>
		///	</remarks>
		protected override void ConfirmSlipCondition()
		{
			// In modes 1114 and 1115 the checks run in this order. A pull-out throws 204. Form
			// control 3 returns at once and skips the base checks. A selected but non-printable
			// slip with form control -1 throws 204. Form control 1, 2, 4 or 5 throws 1. Anything
			// else falls through to the base checks.
			switch( m_iCurrentSlipMode )
			{
				case 1114 :
				case 1115 :
					if( m_bSlipPullout ) 
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					else if ( m_iFormControl == 3 )
					{
						return;
					}
					else if( (!m_bPrintableSlip && m_bSelectSlip) && m_iFormControl == -1 )
					{
						throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
					}
					else if(m_iFormControl != 6 				&&
							(m_iFormControl == 1 ||
							m_iFormControl == 2 ||
							m_iFormControl == 5 ||
							m_iFormControl == 4) )
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
					}
					break;
				// In mode 1110 only the pull-out flag is checked before the base checks.
				case 1110 :
					if( m_bSlipPullout ) 
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					break;
				default :
					break;
			}

			base.ConfirmSlipCondition();
		}
		#endregion

		#region Analyze37Header
		/// <summary>
		/// 事項コード37の共通部分の解析を行う
		/// </summary>
		/// <param name="abyData">属性情報</param>
		/// <remarks>
		/// <para lang="ja">
		///		事項コード37の共通部分の解析を行うメソッドです。<br />
		///		事項コード37の個別の情報の解析においても、共通で使用する情報の
		///		解析を主とします。
		/// </para>
		/// </remarks>
		public override void Analyze37Header( byte[] abyData )
		{
			StateEvent objStateEvent;

			// abyData needs at least two bytes. The second byte selects the event, and any value
			// other than 0x4E goes to the base parser.
			byte byEventType = abyData[1];
			switch(byEventType)
			{
				// 伝票抜け
				case 0x4E:
					if(m_objStateCallBack != null)
					{
						// The pull-out is reported as StateEvent(2, 5) with flag 64. An exception
						// thrown by the callback is swallowed.
						objStateEvent = new StateEvent(2, 5);
						try
						{
							m_objStateCallBack.UpdateState( objStateEvent, 64 );
						}
						// コールバック関数内エラー
						catch( System.Exception )
						{
						}
					}
					// FireEvent runs before m_bSlipPullout is set because FireEvent skips the
					// paper-state event while that flag is true. This order lets the change to
					// state 2 still be reported.
					m_iSlipPaperState = 2;
					FireEvent();
					m_bSlipPullout = true;
					break;
				default :
					base.Analyze37Header(abyData);
					break;
			}
		}
		#endregion

		#region SetPrinterCapStruct
		/// <summary>
		/// プリンタの機能に関する情報をセットする処理
		/// </summary>
		/// <param name="objCapStruct">プリンタ機能情報</param>
		/// <remarks>
		/// <para lang="ja">
		/// プリンタの機能に関する情報をセットします。
		/// </para>
		/// </remarks>
		public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			// クリティカルセクション開始
			lock(this)
			{
				// パラメータ検査
				if(objCapStruct == null)
				{
					// 第1引数不正
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCapStruct");
				}

				//FEEDボタン
				m_iASB_Feed = objCapStruct.GetASB_FeedButton();

				//親の処理を呼出し
				base.SetPrinterCapStruct(objCapStruct);
				// lock終了し、正常リターン
			}
		}
		#endregion

		#endregion

		#region Overridable methods

		#region SetSelect
		/// <summary>
		/// Select/UnSelect要求
		/// </summary>
		/// <param name="iSelect">選択/選択解除</param>
		/// <remarks>
		/// <para lang="ja">
		/// 選択/選択解除を要求するメソッドです。
		/// </para>
		/// </remarks>
		public override void SetSelect(int iSelect)
		{
			// クリティカルセクション開始
			lock(this)
			{
				// A value of -1 goes to the base and then re-derives the slip state. 1112 is
				// handled here without calling the base: it is accepted only from modes 1111, 1112
				// or 1124, otherwise it throws 111/1008, and from 1124 the mode becomes 1116
				// instead of 1112.
				switch(iSelect)
				{
					case -1 :
						base.SetSelect(iSelect);
						RenewSlipState();
						break;
					case 1112 :
						if(m_iCurrentSlipMode != 1111 &&
							m_iCurrentSlipMode != 1124 &&
							m_iCurrentSlipMode != 1112 )
						{
							throw new PrinterStateException(
								111,
								1008,
								"An Error occured while transmitting data");
						}
						if(m_iCurrentSlipMode == 1124)
						{
							m_iCurrentSlipMode = 1116;
						}
						else
						{
							m_iCurrentSlipMode = 1112;
						}
						break;
					// その他
					default :
						base.SetSelect(iSelect);
						break;
				}
				// lock終了し、正常リターン
			}
		}
		#endregion

		#region RenewSlipState
		// メソッド名：RenewSlipState
		// 機能説明　：伝票情報を更新する
		//--------------------------------------------------------------------------
		/// <summary>
		/// 伝票情報を更新する処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// 伝票情報を更新する処理です。
		/// </para>
		/// </remarks>
		protected override void RenewSlipState()
		{
			// Saves the mode as it was on entry, so FireEvent can detect the 1112 to 1113
			// transition after this pass changes it.
			m_iLastSlipMode = m_iCurrentSlipMode;

			switch( m_iCurrentSlipMode )
			{
				// Modes 1113 and 1124 run only the removal and unselect checks instead of the base
				// update.
				case 1113 :
				case 1124 :
					CheckSlipRemovalMode();
					CheckUnSelectedMode();
					break;
				default :
					base.RenewSlipState();
					break;
			}

			// The pull-out flag clears only once the mode is back at 1100. Until then
			// ConfirmSlipCondition keeps rejecting slip use in modes 1110, 1114 and 1115.
			if( m_bSlipPullout && m_iCurrentSlipMode == 1100 )
			{
				m_bSlipPullout = false;
			}
		}
		#endregion

		#region FireEvent
		/// <summary>
		/// Stateを取得しイベント発生させる処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// 現在のStateを取得しイベント発生させる
		/// </para>
		/// </remarks>
		protected override void FireEvent()
		{
			// 記録サイドを保存しておく
			int iSlipPrintSide = m_iSlipPrintSide;

			// 伝票フォーム位置状態
			if(m_iLastSlipMode == 1112 && m_iCurrentSlipMode == 1113)
			{
				// On the 1112 to 1113 transition with no previous side, a first report of 4 is
				// sent as 1. The saved value is replayed at the end of this method.
				if(m_iLastSlipPrintSide == -1 && m_iSlipPrintSide == 4)
				{
					m_iSlipPrintSide = 1;
				}
			}

			// 測定状態(給紙切れ・給紙切れ間近・十分な用紙)
			if(m_iLastSlipPaperState != m_iSlipPaperState && !m_bSlipPullout && m_objStateCallBack != null)
			{
				// m_iSlipPaperState is used as an index into m_aiStateBase, so it must stay within
				// that array. The event is skipped when nothing changed, while a pull-out is
				// pending, or when there is no callback.
				StateEvent objStateEvent = new StateEvent(
					1,
					m_aiStateBase[m_iSlipPaperState] );
				try
				{
					m_objStateCallBack.UpdateState( objStateEvent, 16 );
				}
				// コールバック関数内エラー
				catch( System.Exception )
				{
				}
			}
			// 伝票フォーム位置状態
			if(m_iLastSlipPrintSide != m_iSlipPrintSide && m_objStateCallBack != null)
			{
				StateEvent objStateEvent = new StateEvent(
					2,
					m_iSlipPrintSide) ;
				try
				{
					m_objStateCallBack.UpdateState( objStateEvent, 32 );
				}
				// コールバック関数内エラー
				catch( System.Exception )
				{
				}
			}

			// 記録サイド4の場合、前回の値で初期化
			if(m_iSlipPrintSide == 4)
			{
				// Side 4 is a one-shot report. After it is sent, the side falls back to the last
				// side so the next comparison does not see 4 again.
				m_iSlipPrintSide = m_iLastSlipPrintSide;
			}

			// 伝票フォーム位置状態
			if(m_iLastSlipMode == 1112 && m_iCurrentSlipMode == 1113)
			{
				if(m_iLastSlipPrintSide == -1 && iSlipPrintSide == 4)
				{
					// In the 1112 to 1113 case, the reported values are committed here and the
					// real side is restored, so the FireEvent call below reports 4 separately.
					m_iLastSlipPaperState = m_iSlipPaperState;
					m_iLastSlipPrintSide = m_iSlipPrintSide;
					m_iSlipPrintSide = iSlipPrintSide;
					// The recursion stops after one level, because m_iLastSlipPrintSide is now 1,
					// not -1, so the inner call skips this branch. Trace: with last side -1 and
					// side 4, the outer call reports 1, the inner call reports 4, and both side
					// fields end at 1.
					FireEvent();
				}
			}
		}
		#endregion

		#region ParseASB
		/// <summary>
		/// ASB情報を解析する処理
		/// </summary>
		/// <param name="bReAnalyze">ASB情報リフレッシュ指定</param>
		/// <exception cref="PrinterStateException">プリンタ状態エラー例外クラス</exception>
		/// <remarks>
		/// <para lang="ja">
		/// ASB情報を解析する処理です。
		/// </para>
		/// </remarks>
		protected override void ParseASB(bool bReAnalyze)
		{
			// Only mode 1112 gets this pre-pass. Here a flag reads true when its mask bit is clear
			// in m_iNewASB, except wait-insertion, which reads true when its bit is set. A zero
			// mask leaves the default: TOF true and the rest false.
			if(m_iCurrentSlipMode == 1112)
			{
				bool bTOF = true;
				bool bBOF = false;
				bool bSelectSlip = false;
				bool bPrintableSlip = false;

				if(m_iASB_TOF_Bit != 0)
				{
					bTOF = ((m_iNewASB & m_iASB_TOF_Bit) == 0);
				}
				if(m_iASB_BOF_Bit != 0)
				{
					bBOF = ((m_iNewASB & m_iASB_BOF_Bit) == 0);
				}
				if(m_iASB_SelectSlip_Bit != 0)
				{
					bSelectSlip = ((m_iNewASB & m_iASB_SelectSlip_Bit) == 0);
				}
				if(m_iASB_PrintableSlip_Bit != 0)
				{
					bPrintableSlip = ((m_iNewASB & m_iASB_PrintableSlip_Bit) == 0);
				}
				if(m_iASB_WaitInsertion_Bit != 0)
				{
					m_bWaitInsertion = ((m_iNewASB & m_iASB_WaitInsertion_Bit) == m_iASB_WaitInsertion_Bit);
				}
				if(!bTOF && !bBOF)
				{
					if(bSelectSlip && !bPrintableSlip && !m_bWaitInsertion)
					{
						// With neither TOF nor BOF but a selected, non-printable slip and no
						// insertion wait, the TOF bit is cleared so the base parse sees TOF
						// present under this polarity. A zero TOF mask never reaches this line,
						// because bTOF stays true.
						m_iNewASB &= ~m_iASB_TOF_Bit;
					}
				}
			}
			base.ParseASB(bReAnalyze);
		}
		#endregion

		#region CheckPaperSide
		/// <summary>
		/// 伝票記録紙面判定を行う処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// 伝票記録紙面判定を行う処理です。
		/// </para>
		/// </remarks>
		protected override void CheckPaperSide()
		{
			// The print side is -1 in every mode except 1113, 1124, 1116, 1132 and 1133. Otherwise
			// it starts at 2 for the reverse side and 1 for the front.
			if(m_iCurrentSlipMode != 1113 &&
				m_iCurrentSlipMode != 1124 &&
				m_iCurrentSlipMode != 1116 &&
				m_iCurrentSlipMode != 1132 &&
				m_iCurrentSlipMode != 1133)
			{
				// プリントサイド無し
				m_iSlipPrintSide = -1;
				return;
			}

			if(m_bSelectReverse)
			{
				//裏の場合
				m_iSlipPrintSide = 2;
			}
			else
			{
				//表の場合
				m_iSlipPrintSide = 1;
			}

			// Later checks overwrite earlier ones: 3 is set for a selected but non-printable slip
			// with neither TOF nor BOF, and then 4 for a page turn or a feed press.
			if(m_iCurrentSlipMode == 1113 ||
				m_iCurrentSlipMode == 1124)
			{
				if(!m_bPrintableSlip && m_bSelectSlip &&
					!m_bTOFSensor && !m_bBOFSensor)
				{
					m_iSlipPrintSide = 3;
				}
			}

			//改ページ
			if(m_iCurrentSlipMode == 1113 &&
				!m_bTOFSensor && !m_bBOFSensor &&
				m_bPrintableSlip && m_bSelectSlip && !m_bEjectionSensor &&
				(((m_iNewASB ^ m_iCurrentASB) & m_iASB_PrintableSlip_Bit) == m_iASB_PrintableSlip_Bit))
			{
				// A page turn needs the printable-slip bit to differ between m_iCurrentASB and
				// m_iNewASB, so it marks the moment of change rather than a steady reading.
				m_iSlipPrintSide = 4;
			}

			//FEED
			if(m_iCurrentSlipMode == 1113 ||
				m_iCurrentSlipMode == 1124)
			{
				// A zero feed mask disables this test. The mask comes from GetASB_FeedButton in
				// SetPrinterCapStruct.
				if( m_iASB_Feed != 0 &&
					(((m_iNewASB ^ m_iCurrentASB) & m_iASB_Feed) == m_iASB_Feed))
				{
					m_iSlipPrintSide = 4;
				}
			}
		}
		#endregion

		#region CheckPaperEmpty
		/// <summary>
		/// 給紙切れ判定を行う処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// 給紙切れ判定を行う処理です。
		/// </para>
		/// </remarks>
		protected override void CheckPaperEmpty()
		{
			// In modes -1, 1100, 1110, 1111 and 1112 the paper state follows only the TOF sensor:
			// 0 when present, 2 when absent.
			if(m_iCurrentSlipMode == -1 ||
				m_iCurrentSlipMode == 1100 ||
				m_iCurrentSlipMode == 1110 ||
				m_iCurrentSlipMode == 1111 ||
				m_iCurrentSlipMode == 1112)
			{
				// TOFを調べる
				if(m_bTOFSensor)
				{
					// 有り
					m_iSlipPaperState = 0;
				}
				else
				{
					// 無し
					m_iSlipPaperState = 2;
				}
			}
			else if(m_iCurrentSlipMode == 1114 ||
				m_iCurrentSlipMode == 1115)
			{
				// In modes 1114 and 1115 the state becomes 2 only when every listed sensor and
				// flag is off. Otherwise it is left unchanged.
				if(!m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor &&
					!m_bSelectSlip && !m_bSelectVali &&
					!m_bPrintableVali && !m_bWaitInsertion &&
					!m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard)
				{
					m_iSlipPaperState = 2;
				}
			}
			else if(m_iCurrentSlipMode == 1116 ||
				m_iCurrentSlipMode == 1123 ||
				m_iCurrentSlipMode == 1132 ||
				m_iCurrentSlipMode == 1133)
			{
				//変化しない
			}
			else
			{
				// Once the state is 2, it returns to 0 only when TOF is present on the front side.
				// A near-end or ejection reading cannot lift it.
				if(m_iSlipPaperState == 2)
				{
					//TOFを調べる
					if(m_bTOFSensor && !m_bSelectReverse)
					{
						//有り
						m_iSlipPaperState = 0;
					}
				}
				else
				{
					// On the front side, the near-end bit gives 1, except under form control 5,
					// where a non-printable slip gives 0. A zero near-end mask always gives 0. On
					// the reverse side, the ejection bit alone chooses between 1 and 0.
					if(!m_bSelectReverse)
					{
						// 検出状態
						if(m_iASB_SlipNearEnd != 0 &&
							(m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd)
						{
							// 伝票フォーム制御状態で変更
							if(m_iFormControl != 5)
							{
								m_iSlipPaperState = 1;
							}
							else
							{
								if( m_bPrintableSlip )
								{
									m_iSlipPaperState = 1;
								}
								else
								{
									m_iSlipPaperState = 0;
								}
							}
						}
						else
						{
							// 未検出状態
							m_iSlipPaperState = 0;
						}
					}
					// 裏時
					else
					{
						// 排出口検出
						if(m_iASB_Ejection_Bit != 0 &&
							(m_iNewASB & m_iASB_Ejection_Bit) == m_iASB_Ejection_Bit)
						{
							m_iSlipPaperState = 1;
						}
						else
						{
							m_iSlipPaperState = 0;
						}
					}

					// In mode 1113 a non-printable slip overrides the result above with 2.
					if( m_iCurrentSlipMode == 1113 )
					{
						if(!m_bPrintableSlip)
						{
							m_iSlipPaperState = 2;
						}
					}

					//検知される場所のセンサーを全て網羅し、
					//伝票を突っ込んでから記録すると給紙切れまで検知してしまうので要注意！！
					if( !m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor &&
						!m_bEjectionSensor && !m_bPrintableSlip && m_bSelectSlip &&
						!m_bSelectVali && !m_bPrintableVali && !m_bWaitInsertion &&
						!m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard)
					{
						// Selected with every sensor and other flag clear forces 2 after all the
						// steps above.
						m_iSlipPaperState = 2;
					}
				}
			}
		}
		#endregion

		#endregion

		#region Abstract Methods

		#region CheckSelectMode
		/// <summary>
		/// 伝票選択状態の判定処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// 伝票選択状態の判定処理です。<br />
		/// </para>
		/// </remarks>
		protected override void CheckSelectMode()
		{
			// Only a selected, printable slip with no insertion or removal wait moves the mode to
			// 1113 and sets check-scanner mode 1. Otherwise both values stay as they are.
			if( m_bSelectSlip && m_bPrintableSlip && ! m_bWaitInsertion && ! m_bWaitRemoval )
			{
				m_iCheckScannerMode = 1;
				m_iCurrentSlipMode = 1113;
			}
		}
		#endregion

		#region CheckValidationPrintMode
		/// <summary>
		/// バリデーション印字状態の判定処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// バリデーション印字状態の判定処理です。
		/// </para>
		/// </remarks>
		protected override void CheckValidationPrintMode()
		{
			// From mode 1123 the mode moves to 1124 once the slip is selected and printable, with
			// no waits and no MICR selection.
			if( m_iCurrentSlipMode == 1123 )
			{
				if( m_bSelectSlip && m_bPrintableSlip && ! m_bWaitInsertion && ! m_bWaitRemoval && ! m_bSelectMICR )
				{
					m_iCheckScannerMode = 1;
					m_iCurrentSlipMode = 1124;
				}
			}
			else if( m_iCurrentSlipMode == 1133 )
			{
				// From mode 1133 the move takes two stages. First, a reading with the slip neither
				// selected nor printable arms m_bPreScanFlag. Only a later selected and printable
				// reading without MICR moves the mode to 1124 and disarms the flag.
				if( m_bPreScanFlag )
				{
					if( m_bSelectSlip && m_bPrintableSlip && ! m_bSelectMICR )
					{
						m_iCheckScannerMode = 1;
						m_iCurrentSlipMode = 1124;
						m_bPreScanFlag = false;
					}
				}
				else if( ! m_bSelectSlip && ! m_bPrintableSlip )
				{
					m_bPreScanFlag = true;
				}
			}
		}
		#endregion

		#endregion
	}	// H6kIVSlipState
}
