/*
 * Extends the slip printer state with an offline flag taken from the extended status and with
 * extra rules for slip modes 1114 and 1115. SetPrinterCapStruct supplies the bit mask, and
 * ParseExtASB turns each new status into m_bSlpOffline. ConfirmCondition routes a station to a
 * check that either returns, throws PrinterStateException or defers to the base class.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary> オフラインを発行出来る機種の、公開フィールドにアクセスするためのクラス</summary>
	public class CommonSlipStateForOfflineCommand : CommonSlipState, BaseSlipStateForOfflineCommand
	{
		/// <summary>スリップ帳票 オフライン状態</summary>
		protected internal bool m_bSlpOffline;

		/// <summary>オフラインビットを取得する。 </summary>
		public virtual bool GetSlpOffline()
		{
			return m_bSlpOffline;
		}
		
		/// <summary>拡張ASB取得可能プリンタで、スリップ拡張ASBを解析する
		/// protected</summary>
		protected override void  ParseExtASB()
		{
			/* 共通モジュールの処理 */
			base.ParseExtASB();
			
			/* スリップオフラインステータスを解析する */
			if (m_iExtASB_SlpOffline_Bit != 0x00000000)
			{
				// The flag is true when the new status has the mask bit set. The default mask
				// 134217728 is 0x08000000, bit 27 alone. A zero mask leaves the flag at its last
				// value.
				m_bSlpOffline = !((m_iNewExtASB & m_iExtASB_SlpOffline_Bit) == 0x00000000);
			}
		}
		
		/// <summary> PrintToMultipleStations プロパティ対応：印字可能であるかを判定する
		/// protected</summary>
		/// <exception cref="jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException"> 印字可能でない場合
		/// </exception>
		public override void  ConfirmCondition(int iStation)
		{
			try
			{
				
				/* 印字ステーション別 */
				switch (iStation)
				{
					// Stations 0 and 2 share the journal and receipt check, and 5 and 6 go to the
					// scanner and MICR checks. Station 7 calls the base command check and so skips
					// this class's mode handling, and any other value uses the overridden command
					// check.
					case 2: 
                        ConfirmJournalReceiptCondition();
						break;
					case 0: 
						ConfirmJournalReceiptCondition();
						break;
					case 1: 
						ConfirmSlipCondition();
						break;
                    case 5:
                        ConfirmCheckScannerCondition();
                        break;
                    case 6:
                        ConfirmMICRCondition();
                        break;
                    case 7:
                        base.ConfirmCmdExecCondition();
                        break;
                    default:
						ConfirmCmdExecCondition();
						break;
				}
				
				/* 用紙設置がされている場合、
				* かつ、帳票交換が開始された場合はTrueとする。 */
				if (m_iFormControl == 4 && m_bRemovalMode)
				{
					// Reached only when the check did not throw; form control 4 then ends removal
					// mode.
					m_bRemovalMode = false;
				}
			}
			finally
			{
				/* 用紙交換を優先する */
				if (m_iFormControl != 5)
				{
					// Runs even after an exception: form control returns to -1 on every call
					// unless it is 5.
					m_iFormControl = - 1;
				}
			}
		}
		
		/// <summary> ジャーナル印字が可能かを判定する
		/// protected</summary>
		/// <exception cref="jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException"> ジャーナル印字待機が出来ない場合</exception>
		protected override void  ConfirmJournalReceiptCondition()
		{
			// In modes 1114 and 1115 journal and receipt printing pass with no further check;
			// every other mode uses the base check.
			switch (m_iCurrentSlipMode)
			{
				/* スリップ優先制御モードが、オフライン */
				case 1114: 
					break;
				
				/* スリップ優先制御モードが、プレスリップオフライン */
				case 1115: 
					break;
				
				default: 
					/* 共通モジュールの処理 */
					base.ConfirmJournalReceiptCondition();
					break;
				
			}
		}
		
		/// <summary> スリップ印字が可能かを判定する
		/// protected</summary>
		/// <exception cref="jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException"> スリップ印字待機が出来ない場合
		/// </exception>
		protected override void  ConfirmSlipCondition()
		{
			/* スリップ優先制御を判定 */
			switch (m_iCurrentSlipMode)
			{
				/* スリップ優先制御モードが、オフライン */
				case 1114: 
				/* スリップ優先制御モードが、プレスリップオフライン */
				case 1115: 
					/* 用紙交換中の場合 */
					if (m_iFormControl == 3)
					{
						/* 帳票検出OKとして処理終了 */
						return ;
					}
					
					// The order of tests matters. A value of 3 passes first; then a -1 state with
					// no printable slip while slip is selected throws code 204; then 6 passes; and
					// 1, 2, 4 or 5 throw code 1. Any other value falls through to the base slip
					// check.
					if (!m_bPrintableSlip && m_bSelectSlip && m_iFormControl == -1)
					{
						/* 帳票排出完了待ち */
						PrinterStateException e = new PrinterStateException(204, "Waiting for the completion of a form removal.");
						throw e;
					}
					
					/* 印字可能な場合 */
					if (m_iFormControl == 6)
					{
						/* 帳票検出OKとして処理終了 */
						return ;
					}
					
					/* 用紙交換を待機している場合 */
					if ((m_iFormControl == 1) || (m_iFormControl == 2) || (m_iFormControl == 5) || (m_iFormControl == 4))
					{
						/* 帳票検出NGとして処理終了 */
						PrinterStateException e = new PrinterStateException(1, "Waiting for the completion of a form removal.");
						throw e;
					}
					break;
			}

			/* 共通モジュールの処理 */
			base.ConfirmSlipCondition();
		}
		
		/// <summary> PrinterState.printNormal のため、</summary>
		/// <exception cref="jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException"> コマンド発行が出来ない場合</exception>
		protected override void  ConfirmCmdExecCondition()
		{
			switch (m_iCurrentSlipMode)
			{
				/* スリップ優先制御モードが、オフライン */
				case 1114: 
				/* スリップ優先制御モードが、プレスリップオフライン */
				case 1115: 
					/* 用紙交換中の場合 */
					if (m_iFormControl == 3)
					{
						/* 帳票検出OKとして処理終了 */
						return ;
					}
					
					/* 用紙交換を待機している場合 */
					if ((m_iFormControl == 1) || (m_iFormControl == 2) || (m_iFormControl == 5) || (m_iFormControl == 4))
					{
						/* 帳票検出NGとして処理終了 */
						PrinterStateException e = new PrinterStateException(1, "Waiting for the completion of a form removal.");
						throw e;
					}
					// Unlike the slip check, modes 1114 and 1115 never reach the base command
					// check here; other form control values simply pass.
					break;
				
				default: 
					/* 共通モジュールの処理 */
					base.ConfirmCmdExecCondition();
					break;
				
			}
		}
		
		/// <summary> 機種ごとの Struct インスタンスを受け取る
		/// public</summary>
		public override void  SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			lock (this)
			{
				/* 元の処理 */
				base.SetPrinterCapStruct(objCapStruct);
				
				/* 振分けしてキャスト */
                m_iExtASB_SlpOffline_Bit = ((PrinterStateCapStructForOfflineCommand)objCapStruct).GetExtASB_SlpOffline();

				/* 拡張ASB使用ビットフィールドに登録 */
				m_iUsingExtASBBits |= m_iExtASB_SlpOffline_Bit;
			}
		}
		/// <summary>スリップ帳票 オフラインビットマスク値(Slip off-lineのみ)</summary>
		protected internal int m_iExtASB_SlpOffline_Bit = 134217728;
	}
}
