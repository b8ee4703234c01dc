/*
 * Narrows the offline-command slip state to a validation station: the readiness, mode and paper
 * checks read m_bValiSensor, m_bSelectVali and m_bPrintableVali in place of most slip flags.
 * SetSelect rejects the side-change, MICR and check-scanner modes before they reach the parent.
 * The check-scanner and MICR condition checks always throw, and the two select getters always
 * return 1101. ParseASB, FireEvent, RenewSlipState and the feed mask handling come unchanged from
 * H6kIVSlipStateForOfflineCommand.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.H6000IV.pntr.state
{
	public class H6kIVSlipStateValidationForOfflineCommand : H6kIVSlipStateForOfflineCommand
	{
		//--------------------------------------------------------------------------
		//	コンストラクタ
		//--------------------------------------------------------------------------
		public H6kIVSlipStateValidationForOfflineCommand()
		{
		}

		//--------------------------------------------------------------------------
		//	メソッド
		//--------------------------------------------------------------------------
		#region Overridable methods

		#region ConfirmSlipCondition
		/// <summary>
		/// 伝票を使用する状態になれるかを確認する処理
		/// </summary>
		/// <exception cref="PrinterStateException">プリンタ状態エラー例外クラス</exception>
		/// <remarks>
		/// <para lang="ja">
		/// 伝票を使用する状態になれるかを確認する処理です。
		/// </para>
		/// </remarks>
		protected override void ConfirmSlipCondition()
		{
			// Mode -1 rejects a non-printable validation form only while form control is -1, and
			// it never runs the parent checks.
			switch( m_iCurrentSlipMode )
			{
				case -1 :

					if(! m_bPrintableVali && m_iFormControl == -1)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					break;
				// For modes 1113 and 1124 the checks run in this order. Form control 1 or 4 throws
				// 1. Form control 2 throws 1 only in 1113. A paper state of 2, or a non-printable
				// validation form, throws 204. These modes then return without the parent checks.
				case 1113 :
				case 1124 :
					if( m_iFormControl == 1 || m_iFormControl == 4)
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
					else if( m_iCurrentSlipMode == 1113 &&
						m_iFormControl == 2)
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
					else if( m_iSlipPaperState == 2)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					else if(! m_bPrintableVali)
					{
						throw new PrinterStateException(204, "Out of slip form");
					}
					break;
				case 1114 :
				case 1115 :
					// Form control 3 returns before the parent's pull-out check. Cases that pass
					// the checks here still go through the parent's slip-based checks for modes
					// 1114 and 1115.
					if( m_iFormControl == 3 )
					{
						return;
					}
					else if( (!m_bPrintableVali && m_bSelectVali) && m_iFormControl == -1 )
					{
						throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
					}
					else if(m_iFormControl != 6 &&
							(m_iFormControl == 1 ||
							m_iFormControl == 2 ||
							m_iFormControl == 5 ||
							m_iFormControl == 4 ))
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
					}
					base.ConfirmSlipCondition();
					break;
				default :
					base.ConfirmSlipCondition();
					break;
			}
		}
		#endregion

		#region ConfirmCheckScannerCondition
		/// <summary>
		/// CheckScannerを使用する状態になれるかを確認する処理
		/// </summary>
		/// <exception cref="PrinterStateException">プリンタ状態エラー例外クラス</exception>
		/// <remarks>
		/// <para lang="ja">
		/// CheckScannerを使用する状態になれるかを確認する処理です。
		/// </para>
		/// </remarks>
		protected override void ConfirmCheckScannerCondition()
		{
			// バリデーションプリンタではCheckScannerはサポートされていない
			throw new PrinterStateException(-1, "Can not use CheckScanner.");
		}
		#endregion

		#region ConfirmMICRCondition
		/// <summary>
		/// MICRモードを使用する状態になれるかを確認する処理
		/// </summary>
		/// <exception cref="PrinterStateException">プリンタ状態エラー例外クラス</exception>
		/// <remarks>
		/// <para lang="ja">
		/// MICRモードを使用する状態になれるかを確認する処理です。
		/// </para>
		/// </remarks>
		protected override void ConfirmMICRCondition()
		{
			// バリデーションプリンタではMICRはサポートされていない
			throw new PrinterStateException(1, "Validation mode is selected.");
		}
		#endregion

		#region GetCheckScannerSelect
		/// <summary>
		/// CheckScanner選択状態を取得する処理
		/// </summary>
		/// <param name="bCallService">コールバック通知指定</param>
		/// <returns>CheckScannerモード</returns>
		/// <remarks>
		/// <para lang="ja">
		/// CheckScanner選択状態を取得する処理です。
		/// </para>
		/// </remarks>
		protected virtual int GetCheckScannerSelect(bool bCallService)
		{
			// Returns 1101 whatever bCallService is; GetMICRSelect below behaves the same way.
			return 1101;
		}
		#endregion

		#region GetMICRSelect
		/// <summary>
		/// 読み取り選択状態を取得する処理
		/// </summary>
		/// <param name="bCallService">コールバック通知指定</param>
		/// <returns>読み取りモード</returns>
		/// <remarks>
		/// <para lang="ja">
		/// 読み取り選択状態を取得する処理です。
		/// </para>
		/// </remarks>
		protected virtual int GetMICRSelect(bool bCallService)
		{
			return 1101;
		}

		#endregion

		#region SetSelect
		/// <summary>
		/// Select/UnSelect要求
		/// </summary>
		/// <param name="iSelect">選択/選択解除</param>
		/// <exception cref="PrinterStateException">プリンタ状態エラー例外クラス</exception>
		/// <remarks>
		/// <para lang="ja">
		/// Select/UnSelect要求(パブリックメソッド)
		/// </para>
		/// </remarks>
		public override void SetSelect(int iSelect)
		{
			// クリティカルセクション開始
			lock(this)
			{
				// Each mode listed here throws -1 before the parent sees it, and the lock is
				// released as the exception leaves. Other values, including 1112, follow the
				// parent's rules.
				switch(iSelect)
				{
					case 1116 :
						throw new PrinterStateException(
							-1,
							"SLIP_CHANGING_SIDE is not set in this class.");
					case 1120 :
						throw new PrinterStateException(
							-1,
							"MICR_WAIT_INSERTION is not set in this class.");
					case 1130 :
						throw new PrinterStateException(
							-1,
							"CHECK_WAIT_INSERTION is not set in this class.");
					case 1123 :
						throw new PrinterStateException(
							-1,
							"MICR_SELECTED is not set in this class.");
					case 1132 :
						throw new PrinterStateException(
							-1,
							"CHECK_SELECTED is not set in this class.");
					case 1133 :
						throw new PrinterStateException(
							-1,
							"CHECK_PRESCAN is not set in this class.");
					case 1125 :
						throw new PrinterStateException(
							-1,
							"MICR_EJECT is not set in this class.");
					case 1134 :
						throw new PrinterStateException(
							-1,
							"CHECK_EJECT is not set in this class.");
					// その他
					default :
						base.SetSelect(iSelect);
						break;
				}
				// lock終了し、正常リターン
			}
		}
		#endregion

		#region Override Methods

		#region CheckSlipWaitInsertionMode
		/// <summary>
		/// 伝票装着待ち状態の判定処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// 伝票装着待ち状態の判定処理です。
		/// </para>
		/// </remarks>
		protected override void CheckSlipWaitInsertionMode()
		{
			// バリデーションプリンタ
			if(m_bValiSensor && !m_bSelectSlip && !m_bPrintableSlip && !m_bSelectVali &&
				!m_bPrintableVali && ! m_bWaitInsertion && ! m_bWaitRemoval &&
				!m_bSelectMICR && !m_bSelectCard)
			{
				// Only the validation sensor being on, with every select, printable, wait, MICR
				// and card flag off, gives 1111. Any other reading leaves the mode as it was.
				m_iCurrentSlipMode = 1111;
			}
		}
		#endregion

		#region CheckSelectMode
		/// <summary>
		/// 伝票選択状態の判定処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// 伝票選択状態の判定処理です。
		/// </para>
		/// </remarks>
		protected override void CheckSelectMode()
		{
			if( m_bSelectVali && m_bPrintableVali && ! m_bWaitInsertion && ! m_bWaitRemoval )
			{
				// Unlike the parent, this does not set m_iCheckScannerMode.
				m_iCurrentSlipMode = 1113;
			}
		}
		#endregion

		#region CheckPaperEmpty
		/// <summary>
		/// 給紙切れ判定を行う処理
		/// </summary>
		/// <remarks>
		/// <para lang="ja">
		/// 給紙切れ判定を行う処理です。<br />
		/// </para>
		/// </remarks>
		protected override void CheckPaperEmpty()
		{
			// Mode 1112 is not in this list, unlike in the parent, so it falls through to the last
			// branch.
			if(m_iCurrentSlipMode == -1 || 
				m_iCurrentSlipMode == 1100 ||
				m_iCurrentSlipMode == 1110 ||
				m_iCurrentSlipMode == 1111)
			{
				if(m_bValiSensor)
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
				if(m_iSlipPaperState == 2)
				{
					if(m_bValiSensor)
					{
						//有り
						m_iSlipPaperState = 0;
					}
				}
				else
				{
					// When the form is no longer at the validation sensor, the state drops to 1.
					// When the sensor is on, the state is left as it was rather than being reset
					// to 0.
					if(!m_bValiSensor)
					{
						m_iSlipPaperState = 1;
					}

					//検知される場所のセンサーを全て網羅し、
					//伝票を突っ込んでから記録すると給紙切れまで検知してしまうので要注意！！
					if( !m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor &&
						!m_bEjectionSensor && !m_bPrintableVali && m_bSelectSlip &&
						!m_bSelectVali && !m_bPrintableVali && !m_bWaitInsertion &&
						!m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard)
					{
						// Selected with every sensor and other flag clear still forces 2 after the
						// step above.
						m_iSlipPaperState = 2;
					}
				}
			}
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
			// There is no reverse side here. The print side is -1 outside modes 1113, 1124 and
			// 1116, and otherwise it starts at 1.
			if(m_iCurrentSlipMode != 1113 &&
				m_iCurrentSlipMode != 1124 &&
				m_iCurrentSlipMode != 1116)
			{
				//プリントサイド無し
				m_iSlipPrintSide = -1;
				return;
			}

			//まずは表
			m_iSlipPrintSide = 1;

			if(m_iCurrentSlipMode == 1113 ||
				m_iCurrentSlipMode == 1124)
			{
				if(!m_bPrintableVali && m_bSelectVali &&
					!m_bTOFSensor && !m_bBOFSensor)
				{
					m_iSlipPrintSide = 3;
				}
			}

			//改ページ
			if(m_iCurrentSlipMode == 1113 &&
				m_bPrintableVali && m_bSelectVali &&
				!m_bTOFSensor && !m_bBOFSensor && !m_bEjectionSensor)
			{
				// Unlike the parent, a page turn here needs no ASB bit change, so 4 is set on
				// every pass while the sensors read this way. FireEvent turns it back to the last
				// side after reporting it.
				m_iSlipPrintSide = 4;
			}


			//FEED
			if(m_iCurrentSlipMode == 1113 ||
				m_iCurrentSlipMode == 1124)
			{
				// This is the same feed test as the parent's: a zero m_iASB_Feed disables it.
				if( m_iASB_Feed != 0 &&
					(((m_iNewASB ^ m_iCurrentASB) & m_iASB_Feed) == m_iASB_Feed))
				{
					m_iSlipPrintSide = 4;
				}
			}
		}
		#endregion

		#endregion
		#endregion	// Override Method(s)
	}
}
