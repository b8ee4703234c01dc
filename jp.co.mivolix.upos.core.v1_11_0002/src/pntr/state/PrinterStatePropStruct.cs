/*
 * Keeps a printer's status values: power, error, cover, paper feed, per-station paper state, slip
 * side, power supply and battery. Most integer setters check the value against a fixed list of
 * codes and throw IllegalParameterException with 1004 for anything outside it. Setters lock on the
 * instance, so concurrent writes happen one at a time, while getters read without locking. Paper
 * state is held in three fields chosen by a station number of 2, 0 or 1. Equals and Clone reach
 * those fields through GetPaperState for each station.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	// 制御状態プロパティ値構造体
	public class PrinterStatePropStruct : CommonStruct
	{
		// 制御状態
		private int m_iPowerState;

		// エラー状態
		private int m_iErrorState;

		// カバーオープン状態取得
		private bool m_bCoverOpen;

		// 用紙送り状態取得
		private bool m_bPaperFeed;

		// ジャーナル部状態
		private int m_iJrnPaperState;

		// バッテリ状態
		private int m_iBatteryState;

		// レシート部状態
		private int m_iRecPaperState;

		// 伝票部状態
		private int m_iSlpPaperState;

		// 伝票印刷面
		private int m_iSlipSelect = - 1;

		// 供給電源状態
		private int m_iPowerSupplyState = 1015;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PrinterStatePropStruct()
		{
			// The body is empty, so all starting values come from the field initializers: slip
			// select is -1, power supply is 1015, and everything else is 0 or false.
			return ;
		}

		/// <summary>
		/// ゲットメソッド
		/// </summary>
		public virtual int GetPowerState()
		{
			return m_iPowerState;
		}

		/// <summary>
		/// セットメソッド
		/// </summary>
		/// <param name="iPowerState"></param>
		public virtual void  SetPowerState(int iPowerState)
		{
			lock (this)
			{
				// Only 0, 1 and 2001 to 2004 are stored. Any other value throws 1004 and leaves
				// the previous value in place, and the lock is released as the exception leaves
				// the block.
				switch (iPowerState)
				{

					case 0:
					case 1:
					case 2001:
					case 2002:
					case 2003:
					case 2004:
						m_iPowerState = iPowerState;
						break;

					default:
						throw new IllegalParameterException(1004);
				}
			}
			return ;
		}

		/// <summary>
		/// ゲットメソッド
		/// </summary>
		public virtual int GetErrorState()
		{
			return m_iErrorState;
		}

		/// <summary>
		/// セットメソッド
		/// </summary>
		/// <param name="iErrorState"></param>
		public virtual void  SetErrorState(int iErrorState)
		{
			lock (this)
			{
				// The accepted codes are 0 and 5001 to 5004. For example, 5005 throws 1004 and the
				// stored error state stays as it was.
				switch (iErrorState)
				{

					case 0:
					case 5001:
					case 5002:
					case 5003:
					case 5004:
						m_iErrorState = iErrorState;
						break;

					default:
						throw new IllegalParameterException(1004);
				}
			}
			return ;
		}

		/// <summary>
		/// ゲットメソッド
		/// </summary>
		public virtual bool GetCoverOpen()
		{
			return m_bCoverOpen;
		}

		/// <summary>
		/// セットメソッド
		/// </summary>
		/// <param name="bCoverOpen"></param>
		public virtual void  SetCoverOpen(bool bCoverOpen)
		{
			lock (this)
			{
				m_bCoverOpen = bCoverOpen;
			}
			return ;
		}

		/// <summary>
		/// ゲットメソッド
		/// </summary>
		public virtual bool GetPaperFeed()
		{
			return m_bPaperFeed;
		}

		/// <summary>
		/// セットメソッド
		/// </summary>
		/// <param name="bPaperFeed"></param>
		public virtual void  SetPaperFeed(bool bPaperFeed)
		{
			lock (this)
			{
				m_bPaperFeed = bPaperFeed;
			}
		}

		/// <summary>
		/// ゲットメソッド
		/// </summary>
		public virtual int GetPaperState(int iStation)
		{
			// For any station other than 2, 0 or 1, the default branch throws 1003, so the initial
			// 0 is only ever overwritten and is never returned as a fallback.
			int iRet = 0;

			switch (iStation)
			{

				case 2:		// ジャーナル
					iRet = m_iJrnPaperState;
					break;

				case 0:		// レシート
					iRet = m_iRecPaperState;
					break;

				case 1:		// 伝票
					iRet = m_iSlpPaperState;
					break;

				default:
					throw new IllegalParameterException(1003);
			}

			return iRet;
		}

		/// <summary>
		/// セットメソッド
		/// </summary>
		/// <param name="iStation"></param>
		/// <param name="iPaperState"></param>
		public virtual void  SetPaperState(int iStation, int iPaperState)
		{
			lock (this)
			{
				// The state is checked before the station. SetPaperState(5, 3) throws 1004, not
				// 1003, because 3 fails the outer switch first, while a valid state with an
				// unknown station, such as (5, 1), throws 1003. Nothing is written when either
				// check throws.
				switch (iPaperState)
				{
					case 0:
					case 1:
					case 2:
						switch (iStation)
						{

							case 2:		// ジャーナル
								m_iJrnPaperState = iPaperState;
								break;

							case 0:		// レシート
								m_iRecPaperState = iPaperState;
								break;

							case 1:		// 伝票
								m_iSlpPaperState = iPaperState;
								break;

							default:
								throw new IllegalParameterException(1003);
						}
						break;
					default:
						throw new IllegalParameterException(1004);
				}
			}
			return ;
		}

		/// <summary>
		/// ゲットメソッド
		/// </summary>
		public virtual int GetSlipSelect()
		{
			return m_iSlipSelect;
		}

		/// <summary>
		/// セットメソッド
		/// </summary>
		/// <param name="iSlipSelect"></param>
		public virtual void  SetSlipSelect(int iSlipSelect)
		{
			lock (this)
			{
				// Unlike the other setters, this switch only validates the value. The assignment
				// after it runs for every listed code, and an unlisted code throws 1004 before
				// reaching it. Because -1 is listed, the initial value can be set again.
				switch (iSlipSelect)
				{
					case - 1:
					case 1100:
					case 1101:
					case 1110:
					case 1111:
					case 1112:
					case 1113:
					case 1114:
					case 1115:
					case 1116:
					case 1120:
					case 1121:
					case 1123:
					case 1124:
					case 1125:
					case 1126:
					case 1130:
					case 1131:
					case 1132:
					case 1135:
						break;

					default:
						throw new IllegalParameterException(1004);
				}
				m_iSlipSelect = iSlipSelect;
			}
			return ;
		}

		/// <summary>
		/// ゲットメソッド
		/// </summary>
		public virtual int GetPowerSupplyState()
		{
			return m_iPowerSupplyState;
		}

		/// <summary>
		/// セットメソッド
		/// </summary>
		/// <param name="iPowerSupplyState"></param>
		public virtual void  SetPowerSupplyState(int iPowerSupplyState)
		{
			lock (this)
			{
				// Only 1015 and 1016 are accepted; the field starts at 1015.
				switch (iPowerSupplyState)
				{

					case 1015:
					case 1016:
						m_iPowerSupplyState = iPowerSupplyState;
						break;

					default:
						throw new IllegalParameterException(1004);
				}
			}
			return ;
		}

		/// <summary>
		/// ゲットメソッド
		/// </summary>
		public virtual int GetBatteryState()
		{
			return m_iBatteryState;
		}

		/// <summary>
		/// セットメソッド
		/// </summary>
		/// <param name="iBatteryState"></param>
		public virtual void  SetBatteryState(int iBatteryState)
		{
			lock (this)
			{
				// Accepts 0 and 1017 to 1021, and throws 1004 for any other value.
				switch (iBatteryState)
				{
					case 0:
					case 1017:
					case 1018:
					case 1019:
					case 1020:
					case 1021:
						m_iBatteryState = iBatteryState;
						break;

					default:
						throw new IllegalParameterException(1004);
				}
			}
		}

		/// <summary>
		/// 比較メソッド
		/// </summary>
		public override bool Equals(System.Object objTarget)
		{
			bool bRet;

			string[] asFilter = new string[]{"PaperState"};

			// The target and a filter naming PaperState are passed to the CommonStruct comparison.
			// The three station fields are then compared separately below.
			bRet = base.Equals(objTarget, asFilter);

			try
			{
				// The paper states are compared only if the base comparison succeeded. A null
				// target, or a target that is not a PrinterStatePropStruct, throws during the cast
				// or the call, and the catch turns that into false.
				if (bRet)
				{
					if (GetPaperState(2) != ((PrinterStatePropStruct) objTarget).GetPaperState(2))
					{
						return false;
					}
					if (GetPaperState(0) != ((PrinterStatePropStruct) objTarget).GetPaperState(0))
					{
						return false;
					}
					if (GetPaperState(1) != ((PrinterStatePropStruct) objTarget).GetPaperState(1))
					{
						return false;
					}
				}
			}
			catch (System.Exception)
			{
				return false;
			}

			return bRet;
		}

		/// <summary>
		/// ハッシュコード取得
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// クローン生成
		/// </summary>
		public override object Clone()
		{
			// MemberwiseClone copies every field, including the three paper states. The
			// SetPaperState calls below then write the same values again through the validating
			// setter, locking on the copy.
			System.Object oCopy = MemberwiseClone();

			try
			{
				((PrinterStatePropStruct) oCopy).SetPaperState(2, GetPaperState(2));
				((PrinterStatePropStruct) oCopy).SetPaperState(0, GetPaperState(0));
				((PrinterStatePropStruct) oCopy).SetPaperState(1, GetPaperState(1));
			}
			catch (IllegalParameterException)
			{
			}

			// An IllegalParameterException from those calls is caught and ignored, so the copy is
			// returned either way.
			return oCopy;
		}
	}
}
