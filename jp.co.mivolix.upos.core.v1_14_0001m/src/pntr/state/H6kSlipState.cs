/*
 * Specializes CommonSlipState for the H6000 slip station. It adds a feed-button ASB mask,
 * m_iASB_Feed, taken from the capability struct, and m_iLastSlipMode, the mode seen at the start
 * of each RenewSlipState. ParseASB can clear the TOF bit in select mode before the inherited parse
 * runs. RenewSlipState, CheckPaperSide and CheckPaperEmpty then derive the mode, print side and
 * paper state from the parsed flags, and FireEvent uses m_iLastSlipMode to detect the
 * select-to-slip transition. SetLastInstance copies state from a previous instance and replays
 * that sequence once.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// H6000 プリンター状態判定クラス
	/// </summary>
	/// <remarks>
	/// <para>状態の判定</para> 
	/// </remarks>
	/// <since>1.2.0</since>
	public class H6kSlipState : CommonSlipState
	{
		/// <summary>光学センサー消去時用 ASBビット</summary>
		protected int				m_iASB_Feed;

		/// <summary>直前のスリップモード</summary>
		protected volatile int m_iLastSlipMode;

		/// <summary>
		/// H6k プリンター状態判定クラスコンストラクタ
		/// </summary>
		/// <since>1.2.0</since>
		public H6kSlipState() : base()
		{
			// Starts at -1 until the first RenewSlipState records an actual mode.
			m_iLastSlipMode = -1;
		}
		
 
		/// <summary>
		/// PrinterStateCapStructの設定
		/// </summary>
		/// <param name="objCapStruct">第２フェーズ I/F非依存情報</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
		///	objCapStruct==null : 1004(指定したパラメータが不正)
		/// </exception>
		/// <since>1.2.0</since>
		public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			// The lock on this instance covers both the feed mask and the inherited setup;
			// SetSelect locks the same object.
			lock(this)
			{
				if(objCapStruct == null)
				{
					// A null struct throws 1004 before any field changes.
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(
						1004,"objCapStruct");
				}
				// The feed mask is stored before the inherited setup, so it is already set even if
				// that setup throws.
				m_iASB_Feed	= objCapStruct.GetASB_FeedButton();
				base.SetPrinterCapStruct(objCapStruct);
			}
		}

		/// <summary>
		/// 状態判定クラスの再設定
		/// </summary>
		/// <param name="objTarget">Handleの取得対象</param>
		/// <since>1.2.0</since>
		public override void SetLastInstance(System.Object objTarget)
		{
			H6kSlipState objSlipState = null;
			try
			{
				// A failed cast or a null target returns quietly and leaves this instance
				// unchanged.
				objSlipState = (H6kSlipState)objTarget;
			}
			catch(System.Exception)
			{
				return;
			}
			if (objSlipState == null)
			{
				return;
			}

			// Copies the ASB, mode, paper and side state from the previous instance. Setting
			// m_iCurrentASB to -1 makes (m_iNewASB ^ m_iCurrentASB) equal ~m_iNewASB, so the XOR
			// edge tests in CheckPaperSide fire when their mask bits are clear in the new ASB.
			m_iNewASB = objSlipState.m_iNewASB;
			m_iCurrentASB = -1;
			m_iCurrentSlipMode = objSlipState.m_iCurrentSlipMode;
			m_iSlipPaperState = objSlipState.m_iSlipPaperState;
			m_iLastSlipPaperState = objSlipState.m_iLastSlipPaperState;
			m_iSlipPrintSide = objSlipState.m_iSlipPrintSide;
			m_iLastSlipPrintSide = objSlipState.m_iLastSlipPrintSide;
			// The replay runs ParseASB, RenewSlipState, RenewSlipPaperState and then FireEvent
			// once. The current ASB and the last values are then set to the results, so the next
			// update compares against them.
			ParseASB(false);
			RenewSlipState();
			RenewSlipPaperState();
			FireEvent();
			m_iCurrentASB = m_iNewASB;
			m_iLastSlipPaperState = m_iSlipPaperState;
			m_iLastSlipPrintSide = m_iSlipPrintSide;
		}

		/// <summary>
		/// スリップペーパーを搬送する
		/// </summary>
		/// <param name="iSelect">プリンターの状態定義</param>
		/// <exception cref="PrinterStateException">
		///	error : 1008(通信に関してのエラー)
		/// </exception>
		/// <since>1.2.0</since>
		public override void SetSelect(int iSelect)
		{
			lock(this)
			{
				// Select mode can only be entered from 1111, STS_SLIP_MAKE_MODE or select mode
				// itself; any other current mode throws 111 with 1008.
				if( iSelect == PrinterStateConst.STS_SLIP_SELECT_MODE )
				{
					if( m_iCurrentSlipMode != 1111 &&
						m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_MAKE_MODE &&
						m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_SELECT_MODE )
					{
						throw new PrinterStateException(111,
														1008,
														"An Error occured while transmitting data");
					}

					// From make mode the request becomes STS_SLIP_CHANGE_MODE rather than select
					// mode.
					if(m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MAKE_MODE)
					{
						m_iCurrentSlipMode = PrinterStateConst.STS_SLIP_CHANGE_MODE;
					}
					else
					{
						m_iCurrentSlipMode = PrinterStateConst.STS_SLIP_SELECT_MODE;
					}
				}
				else
				{
					base.SetSelect(iSelect);
				}
			}
		}

		/// <summary>
		/// 用紙部の状態更新
		/// </summary>
		/// <since>1.2.0</since>
		protected override void RenewSlipState()
		{
			// Records the mode before this update; FireEvent later compares it with the mode the
			// update produced.
			m_iLastSlipMode = m_iCurrentSlipMode;

			switch(m_iCurrentSlipMode)
			{
				// Slip and make modes run only the removal and unselected checks; every other mode
				// uses the inherited sequence.
				case PrinterStateConst.STS_SLIP_MODE:
				case PrinterStateConst.STS_SLIP_MAKE_MODE:		
					//紙排出停止状態判定、選択状態判定
					CheckSlipRemovalMode();
					CheckUnSelectedMode();
					break;
				default:
					base.RenewSlipState();
					break;
			}
			return;
		}

		/// <summary>
		/// プリンター向き状態判定
		/// </summary>
		/// <since>1.2.0</since>
		protected override void CheckPaperSide()
		{
			// Five modes have a print side here: slip, make, change, check and make-wait. Any
			// other mode stores -1.
			if( m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_MODE        &&
				m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_MAKE_MODE   &&
				m_iCurrentSlipMode != PrinterStateConst.STS_SLIP_CHANGE_MODE &&
				m_iCurrentSlipMode != PrinterStateConst.STS_CHECK_MODE &&
				m_iCurrentSlipMode != PrinterStateConst.STS_MAKE_WAIT)
			{
				m_iSlipPrintSide = -1;
				return;
			}
			else
			{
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
					if( !m_bPrintableSlip &&
						 m_bSelectSlip)
					{
						// PSIDE_BOTH needs a selected, unprintable slip with both TOF and BOF off.
						if (!m_bTOFSensor && !m_bBOFSensor)
						{
							m_iSlipPrintSide = PrinterStateConst.PSIDE_BOTH;
						}
					}
				}
				
				if(m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE)
				{
					// The XOR with m_iCurrentASB turns this into an edge test on the
					// printable-slip bit. Example: with mask 0x10, current 0x10 and new 0x00,
					// (0x10 ^ 0x00) & 0x10 == 0x10, so PSIDE_EXTATUS is set.
					if( !m_bTOFSensor && !m_bBOFSensor &&
						 m_bPrintableSlip && m_bSelectSlip &&
						 !m_bEjectionSensor &&
						((m_iNewASB^m_iCurrentASB)&m_iASB_PrintableSlip_Bit) == m_iASB_PrintableSlip_Bit)
					{
						// さらにPSIDE_EXTATUSパターン
						m_iSlipPrintSide = PrinterStateConst.PSIDE_EXTATUS;
					}
				}
				if(m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE ||
					 m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MAKE_MODE )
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

		/// <summary>
		/// 用紙無し状態判定
		/// </summary>
		/// <since>1.2.0</since>
		protected override void CheckPaperEmpty()
		{
			// 光学センサー消去対応
			if( m_iCurrentSlipMode == -1   ||
				m_iCurrentSlipMode == 1100        ||
				m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_PREPARATION_MODE   ||
				m_iCurrentSlipMode == 1111      ||
				m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_SELECT_MODE				)
			{
				// In these modes only the TOF sensor decides: on gives PSTS_ARRIVE and off gives
				// PSTS_EMPTY.
				if(m_bTOFSensor)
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
					// In modes 1114 and 1115 only the all-clear case sets PSTS_EMPTY; otherwise
					// the state stays as it was.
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
					// EMPTY becomes ARRIVE only when TOF is on and reverse is not selected.
					if(m_bTOFSensor && !m_bSelectReverse)
					{
						// 用紙ナシ => 用紙アリ
						m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
					}
				}
				else
				{
					if(!m_bSelectReverse)
					{
						// On the front side, the near-end bit gives PSTS_NEAREND unless the form
						// control is FCTL_BACK. In that case the printable-slip flag decides
						// between NEAREND and ARRIVE.
						if( (m_iASB_SlipNearEnd != 0) &&
							(m_iNewASB&m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd)
						{
							if( m_iFormControl != PrinterStateConst.FCTL_BACK )
							{
								// 用紙アリ => 用紙ニアエンド（おもて面）
								m_iSlipPaperState = PrinterStateConst.PSTS_NEAREND;
							}
							else if( m_bPrintableSlip )
							{
								// 用紙アリ => 用紙ニアエンド(100mm印字可能)(裏面)
								m_iSlipPaperState = PrinterStateConst.PSTS_NEAREND;
							}
							else
							{
								// 用紙アリ(500mm印字可能)(裏面)
								m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
							}
						}
						else
						{
							// 用紙ニアエンド => 用紙アリ
							m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
						}
					}
					else
					{
						// With reverse selection the ejection bit plays the near-end role.
						if( (m_iASB_Ejection_Bit != 0) &&((m_iNewASB&m_iASB_Ejection_Bit) == m_iASB_Ejection_Bit))
						{
							// 用紙アリ => 用紙ニアエンド
							m_iSlipPaperState = PrinterStateConst.PSTS_NEAREND;
						}
						else
						{
							// 用紙ニアエンド => 用紙アリ
							m_iSlipPaperState = PrinterStateConst.PSTS_ARRIVE;
						}
					}

					// 印字可能なバーコードを検出していない場合、用紙ナシに遷移
					if(m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE)
					{
						// In slip mode an unprintable slip overrides everything above with
						// PSTS_EMPTY.
						if(! m_bPrintableSlip)
						{
							m_iSlipPaperState = PrinterStateConst.PSTS_EMPTY;
						}
					}

					// A selected but unprintable slip with every sensor and every other flag clear
					// ends as PSTS_EMPTY, whatever was set above.
					if(! m_bTOFSensor    &&
						!m_bBOFSensor    &&
						!m_bValiSensor   &&
						!m_bEjectionSensor &&
						!m_bPrintableSlip &&
						m_bSelectSlip    &&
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
		/// 選択状態の判定
		/// </summary>
		/// <since>1.2.0</since>
		protected override void CheckSelectMode()
		{
			// A selected, printable slip with no insertion or removal wait switches to
			// STS_SLIP_MODE and sets the check scanner mode to CHECK_WAIT_INSERTION; otherwise
			// nothing changes.
			if(m_bSelectSlip    &&
				 m_bPrintableSlip &&
				 !m_bWaitInsertion &&
				 !m_bWaitRemoval )
			{
				m_iCheckScannerMode = PrinterStateConst.CHECK_WAIT_INSERTION;

				m_iCurrentSlipMode = PrinterStateConst.STS_SLIP_MODE;
			}
		}
		/// <summary>
		/// MICR選択状態の場合と、予備スキャン中の場合の状態を判定する。
		/// </summary>
		/// <since>1.14.0</since>
		protected override void CheckValidationPrintMode()
		{
			// Scan mode moves to make mode once a printable slip is selected, no wait is pending
			// and MICR is not selected.
			if(m_iCurrentSlipMode == PrinterStateConst.STS_SCAN_MODE)
			{
				//MICR選択中の場合
				if(m_bSelectSlip    &&
					 m_bPrintableSlip &&
					 !m_bWaitInsertion &&
					 !m_bWaitRemoval &&
					 !m_bSelectMICR)
				{
					//用紙セット済みの場合、イジェクト止めないようにする
					m_iCheckScannerMode = PrinterStateConst.CHECK_WAIT_INSERTION;

					m_iCurrentSlipMode = PrinterStateConst.STS_SLIP_MAKE_MODE;
				}
			}
			else if(m_iCurrentSlipMode == PrinterStateConst.STS_MAKE_WAIT)
			{
				// 予備スキャン中の場合
				if(m_bPreScanFlag)
				{
					// 予備スキャン中の場合
					if(m_bSelectSlip    &&
						 m_bPrintableSlip &&
						 !m_bSelectMICR)
					{
						//帳票搬送中の場合、ScanStartでイジェクトは止めないため。
						m_iCheckScannerMode = PrinterStateConst.CHECK_WAIT_INSERTION;

						m_iCurrentSlipMode = PrinterStateConst.STS_SLIP_MAKE_MODE;
					}
				}
				else if(!m_bSelectSlip    &&
					 !m_bPrintableSlip )
				{
					//帳票抜き取った場合
					m_bPreScanFlag = true;
				}
			}
		}
		/// <summary>
		/// 状態に変化があった際のイベント通知処理
		/// </summary>
		/// <since>1.2.0</since>
		protected override void FireEvent()
		{
			// 取消、連続時専用のステータスのとき、状態取得APIに、印刷面状態の更新通知を行えるようにする
			if ((m_iLastSlipMode == PrinterStateConst.STS_SLIP_SELECT_MODE &&
				m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_MODE &&
				m_iLastSlipPrintSide == -1 && m_iSlipPrintSide == PrinterStateConst.PSIDE_EXTATUS))
			{
				// On the select-to-slip transition with PSIDE_EXTATUS, the base first fires with
				// PSIDE_FRONT and the last values are then recorded. PSIDE_EXTATUS is restored
				// before the second call, so that call compares it with a last side of PSIDE_FRONT
				// instead of -1.
				int iBkSlipPrintSide = m_iSlipPrintSide;
				m_iSlipPrintSide = PrinterStateConst.PSIDE_FRONT;
				base.FireEvent();
				// FireEventを発行するので状態を更新
				m_iLastSlipPaperState = m_iSlipPaperState;
				m_iLastSlipPrintSide = m_iSlipPrintSide;

				m_iSlipPrintSide = iBkSlipPrintSide;
			}
			base.FireEvent();
		}

		/// <summary>
		/// ASBから状態を解析する。
		/// </summary>
		/// <param name="bReAnalyze">再解析</param>
		/// <since>1.2.0</since>
		protected override void ParseASB(System.Boolean bReAnalyze)
		{
			// Only in select mode, the sensors are decoded locally from m_iNewASB, with a bit
			// value of 0 meaning the sensor is on. TOF defaults to on when its mask is 0.
			if(m_iCurrentSlipMode == PrinterStateConst.STS_SLIP_SELECT_MODE)
			{
				bool bTOFSensor = true;		// TOFセンサー
				bool bBOFSensor = false;	// BOFセンサー
				bool bSelectSlip = false;	// 用紙選択センサー
				bool bPrintableSlip = false;	// 印字可能センサー
				if(m_iASB_TOF_Bit != 0)
				{
					bTOFSensor = (m_iNewASB&m_iASB_TOF_Bit) == 0;
				}
				if(m_iASB_BOF_Bit != 0)
				{
					bBOFSensor = (m_iNewASB&m_iASB_BOF_Bit) == 0;
				}
				if(m_iASB_SelectSlip_Bit != 0)
				{
					bSelectSlip = (m_iNewASB&m_iASB_SelectSlip_Bit) == 0;
				}
				if(m_iASB_PrintableSlip_Bit != 0)
				{
					bPrintableSlip = (m_iNewASB&m_iASB_PrintableSlip_Bit) == 0;
				}
				if(m_iASB_WaitInsertion_Bit != 0)
				{
					m_bWaitInsertion = (m_iNewASB&m_iASB_WaitInsertion_Bit) == m_iASB_WaitInsertion_Bit;
				}

				// When TOF and BOF are off, the slip is selected but not printable and no
				// insertion wait is set, the TOF bit is cleared in m_iNewASB. The inherited parse
				// then reads TOF as on.
				if( !bTOFSensor &&
					!bBOFSensor &&
					bSelectSlip &&
					!bPrintableSlip &&
					!m_bWaitInsertion)
				{
					m_iNewASB &= ~m_iASB_TOF_Bit;
				}
			}
			// m_bWaitInsertion may already have been written above, before this inherited parse
			// runs.
			base.ParseASB(bReAnalyze);
		}
	}
}
