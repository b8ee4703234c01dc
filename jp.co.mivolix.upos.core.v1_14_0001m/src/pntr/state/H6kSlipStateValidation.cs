/*
 * Adapts the H6000 slip state for validation printing, mostly reading the validation flags
 * (m_bValiSensor, m_bSelectVali, m_bPrintableVali) where the parent reads the slip flags.
 * SetSelect rejects the change, scan, check, make-wait and reject modes with OL_ENOEXIST.
 * ConfirmSlipCondition reports paper conditions by throwing, while the check-scanner and MICR
 * condition checks always throw. The wait-insertion, select, paper-empty and print-side
 * derivations are all redone on the validation sensor.
 */
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// H6000 プリンター状態判定クラス
	/// </summary>
	/// <remarks>
	/// <para>状態の判定</para> 
	/// </remarks>
	/// <since>1.2.0</since>
	public class H6kSlipStateValidation : H6kSlipState
	{
		/// <summary>
		/// H6k プリンター状態判定クラスコンストラクタ
		/// </summary>
		/// <since>1.2.0</since>
		public H6kSlipStateValidation() : base()
		{
		}
		/// <summary>
		/// スリップペーパーを搬送する
		/// </summary>
		/// <param name="iSelect">プリンターの状態定義</param>
		/// <exception cref="PrinterStateException">
		///	STS_SLIP_CHANGE_MODE : _ENOEXIST(印刷面変更)
		///	STS_SCAN_WAIT_INSERTION : _ENOEXIST(MICR挿入待ち)
		///	STS_CHECK_WAIT_INSERTION : _ENOEXIST(チェックスキャナー挿入待ち)
		///	STS_SCAN_MODE : _ENOEXIST(MICR選択)
		///	STS_CHECK_MODE : _ENOEXIST(チェックスキャナー選択)
		///	STS_MAKE_WAIT : _ENOEXIST(チェックスキャナー 予備挿入)
		///	STS_REJECT_MODE : _ENOEXIST(MICR排出)
		///	STS_CHECK_REJECT_MODE : _ENOEXIST(チェックスキャナー排出)
		/// </exception>
		/// <since>1.2.0</since>
		public override void SetSelect(int iSelect)
		{
			// Unsupported modes throw inside the lock before any state changes. Every other value
			// goes to H6kSlipState.SetSelect, which locks the same instance again; C# locks are
			// reentrant, so this does not block.
			lock(this)
			{
				switch(iSelect)
				{
					case PrinterStateConst.STS_SLIP_CHANGE_MODE:
						throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"SLIP_CHANGING_SIDE is not set in this class.");
					case PrinterStateConst.STS_SCAN_WAIT_INSERTION:
						throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"MICR_WAIT_INSERTION is not set in this class.");
					case PrinterStateConst.STS_CHECK_WAIT_INSERTION:
						throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"CHECK_WAIT_INSERTION is not set in this class.");
					case PrinterStateConst.STS_SCAN_MODE:
						throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"MICR_SELECTED is not set in this class.");
					case PrinterStateConst.STS_CHECK_MODE:
						throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"CHECK_SELECTED is not set in this class.");
					case PrinterStateConst.STS_MAKE_WAIT:
						throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"CHECK_PRESCAN is not set in this class.");
					case PrinterStateConst.STS_REJECT_MODE:
						throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"MICR_EJECT is not set in this class.");
					case PrinterStateConst.STS_CHECK_REJECT_MODE:
						throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"CHECK_EJECT is not set in this class.");
					default:
						base.SetSelect(iSelect);
						break;
				}
			}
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
					if(!m_bPrintableVali && m_iFormControl == PrinterStateConst.FCTL_NONE)
					{
						throw new PrinterStateException(PrinterStateConst.OL_EOUTOFSLIP,"Out of slip form");	//紙無し
					}
					break;
				case PrinterStateConst.STS_SLIP_MODE:
				case PrinterStateConst.STS_SLIP_MAKE_MODE:
					// Feed or pull form control, or slip form control in slip mode, throws
					// OL_ETIMEOUT. After that, an empty paper state or an unprintable validation
					// throws OL_EOUTOFSLIP. Only a printable validation with paper passes.
					if(m_iFormControl == PrinterStateConst.FCTL_FEED ||
						m_iFormControl == PrinterStateConst.FCTL_PULL)
					{
						//通知ではないので何もしない
						throw new PrinterStateException(PrinterStateConst.OL_ETIMEOUT,"Slip mode is selected.");
					}
					else if(m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE &&
						 m_iFormControl == PrinterStateConst.FCTL_SLIP)
					{
						//通知ではないので何もしない
						throw new PrinterStateException(PrinterStateConst.OL_ETIMEOUT,"Slip mode is selected.");
					}
					else if(m_iSlipPaperState == PrinterStateConst.PSTS_EMPTY)
					{
						throw new PrinterStateException(PrinterStateConst.OL_EOUTOFSLIP,"Out of slip form");	//紙無し
					}
					else if(!m_bPrintableVali)
					{
						throw new PrinterStateException(PrinterStateConst.OL_EOUTOFSLIP,"Out of slip form");	//紙無し
					}
					break;

				case 1114:
				case 1115:
					//取消待機
					if(m_iFormControl == PrinterStateConst.FCTL_REMOVAL)
					{
						return;
					}
					else if((!m_bPrintableVali) && m_bSelectVali && (m_iFormControl == PrinterStateConst.FCTL_NONE))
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
				default:
					base.ConfirmSlipCondition();
					break;
			}
			return;
		}
		
		/// <summary>
		/// 通知内容の判定(内部実行)
		/// </summary>
		/// <remarks>
		/// <para>CheckHealthやCheckForm用の用紙状態判定を行います</para>
		/// </remarks>
		/// <since>1.3.0</since>
		protected override void ConfirmCheckScannerCondition()
		{
			// Always throws OL_ENOEXIST, because this class offers no check scanner.
			throw new PrinterStateException(PrinterStateConst.OL_ENOEXIST,"Can not use CheckScanner.");	//機能なし
		}
		
		/// <summary>
		/// 通知内容の判定(内部実行)
		/// </summary>
		/// <remarks>
		/// <para>CheckHealthやCheckForm用の用紙状態判定を行います</para>
		/// </remarks>
		/// <since>1.3.0</since>
		protected override void ConfirmMICRCondition()
		{
			//現状の仕様では必ずバリデーションの状態は用紙プリンタの状態を
			//上書きする前に取得されるので、このルートはバリデーションの
			//状態判定を行った後になる。もしこの仕様に変更が入るようであれば
			//例外メッセージ等を考慮する必要がある。
			throw new PrinterStateException(PrinterStateConst.OL_ETIMEOUT,"Validation mode is selected.");	//時間切れ
		}

		/// <summary>
		/// チェックスキャナ選択値の取得
		/// </summary>
		/// <param name="bCallService">サービス呼び出し有無</param>
		/// <returns>STS_SPOOLER_SELECT</returns>
		/// <since>1.14.0</since>
		protected virtual int GetCheckScannerSelect(bool bCallService)
		{
			// bCallService is ignored; the value is always STS_SPOOLER_SELECT.
			return PrinterStateConst.STS_SPOOLER_SELECT;
		}

		/// <summary>
		/// MICR選択値の取得
		/// </summary>
		/// <param name="bCallService">サービス呼び出し有無</param>
		/// <returns>STS_SPOOLER_SELECT</returns>
		/// <since>1.14.0</since>
		protected virtual int GetMICRSelect(bool bCallService)
		{
			// bCallService is ignored here too; the value is always STS_SPOOLER_SELECT.
			return PrinterStateConst.STS_SPOOLER_SELECT;
		}

		/// <summary>
		/// スリップ待機中の状態を判定する。
		/// </summary>
		/// <since>1.14.0</since>
		protected override void CheckSlipWaitInsertionMode()
		{
			// Mode 1111 needs only the validation sensor on, with every selection, printable and
			// wait flag clear. Otherwise the mode is left unchanged.
			if(m_bValiSensor && ! m_bSelectSlip  &&
				! m_bPrintableSlip && ! m_bSelectVali  &&
				! m_bPrintableVali && ! m_bWaitInsertion  &&
				! m_bWaitRemoval   && ! m_bSelectMICR  &&
				! m_bSelectCard)
			{
				m_iCurrentSlipMode = 1111;
			}
		}

		/// <summary>
		/// 選択状態の判定
		/// </summary>
		/// <since>1.2.0</since>
		protected override void CheckSelectMode()
		{
			// Uses the validation pair in place of the slip pair and, unlike the parent, leaves
			// m_iCheckScannerMode untouched.
			if(m_bSelectVali    &&
				 m_bPrintableVali &&
				 !m_bWaitInsertion &&
				 !m_bWaitRemoval )
			{
				m_iCurrentSlipMode = PrinterStateConst.STS_SLIP_MODE;
			}
		}
		/// <summary>
		/// 用紙無し状態判定
		/// </summary>
		/// <since>1.14.0</since>
		protected override void CheckPaperEmpty()
		{
			// 光学センサー消去対応
			if( m_iCurrentSlipMode == -1   ||
				m_iCurrentSlipMode == 1100        ||
				m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_PREPARATION_MODE   ||
				m_iCurrentSlipMode == 1111      ||
				m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_SELECT_MODE				)
			{
				// In these modes only the validation sensor decides between PSTS_ARRIVE and
				// PSTS_EMPTY.
				if(m_bValiSensor)
				{
					m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
				}
				else
				{
					m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
				}
			}
			else if(m_iCurrentSlipMode == 1114   ||
					m_iCurrentSlipMode == 1115	)
			{
				// 光学センサー消去対応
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
					// In modes 1114 and 1115 only the all-clear case sets PSTS_EMPTY.
					m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
				}
			}
			else if( m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_CHANGE_MODE &&
				m_iCurrentSlipMode != PrinterStateConst.STS_SCAN_MODE &&
				m_iCurrentSlipMode != PrinterStateConst.STS_CHECK_MODE &&
				m_iCurrentSlipMode != PrinterStateConst.STS_MAKE_WAIT)
			{
				if(m_iSlipPaperState == PrinterStateConst.PSTS_EMPTY)
				{
					// A previous EMPTY becomes ARRIVE when the validation sensor turns on.
					if(m_bValiSensor)
					{
						// 用紙ナシ => 用紙アリ
						m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
					}
				}
				else
				{
					// With the validation sensor off, a non-empty state becomes PSTS_NEAREND. With
					// it on, the previous ARRIVE or NEAREND value is kept.
					if(! m_bValiSensor)
					{
						// 用紙アリ => 用紙ニアエンド
						m_iSlipPaperState = PrinterStateConst.PSTS_NEAREND;
					}

					// This test also needs the validation sensor off, so it can only follow the
					// NEAREND step above. With a selected slip and every other flag clear, the
					// state becomes PSTS_EMPTY.
					if(! m_bTOFSensor    &&
						!m_bBOFSensor    &&
						!m_bValiSensor   &&
						!m_bEjectionSensor &&
						!m_bPrintableVali &&
						m_bSelectSlip   &&
						!m_bSelectVali   &&
						!m_bPrintableVali &&
						!m_bWaitInsertion &&
						!m_bWaitRemoval   &&
						!m_bSelectMICR    &&
						!m_bSelectCard      )
					{
						// 用紙アリ => 用紙ナシ
						m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
					}
				}
			}
		}

		/// <summary>
		/// プリンター向き状態判定
		/// </summary>
		/// <since>1.14.0</since>
		protected override void CheckPaperSide()
		{
			// Only slip, make and change modes have a side. There is no reverse selection here, so
			// the starting value is always PSIDE_FRONT.
			if( m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_MODE        &&
				m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_MAKE_MODE   &&
				m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_CHANGE_MODE)
			{
				m_iSlipPrintSide = -1;
				return;
			}
			else
			{
				m_iSlipPrintSide = PrinterStateConst.PSIDE_FRONT;

				if( m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE ||
					m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MAKE_MODE)
				{
					if( !m_bPrintableVali &&
						 m_bSelectVali)
					{
						if (!m_bTOFSensor && !m_bBOFSensor)
						{
							m_iSlipPrintSide = PrinterStateConst.PSIDE_BOTH;
						}
					}
				}
				
				if(m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE)
				{
					// There is no ASB edge test here. Any printable, selected validation with TOF,
					// BOF and ejection off gives PSIDE_EXTATUS.
					if( !m_bTOFSensor && !m_bBOFSensor &&
						 m_bPrintableVali && m_bSelectVali &&
						 !m_bEjectionSensor)
					{
						// さらにPSIDE_EXTATUSパターン
						m_iSlipPrintSide = PrinterStateConst.PSIDE_EXTATUS;
					}
				}
				if(m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE ||
					 m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MAKE_MODE)
				{
					// 光学センサー消去スイッチが有る場合
					if(m_iASB_Feed != 0 && ((m_iNewASB ^ m_iCurrentASB) & m_iASB_Feed) == m_iASB_Feed)
					{
						// さらにPSIDE_EXTATUSパターン
						m_iSlipPrintSide = PrinterStateConst.PSIDE_EXTATUS;
					}
				}
			}
		}
	}
}
