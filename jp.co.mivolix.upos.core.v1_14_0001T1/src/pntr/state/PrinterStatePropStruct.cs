using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	///<summary>Printer状態取得クラスのプロパティ格納クラス<br></br>
	///Printer状態取得クラスのプロパティ格納クラス</summary>
	public class PrinterStatePropStruct:CommonStruct
	{
		///<summary>プリンタ電源ステータスの内容を格納</summary>
		private int m_iPowerState;
		///<summary>プリンタエラーステータスの内容を格納</summary>
		private int m_iErrorState;
		///<summary>カバーステータスの内容を格納</summary>
		private bool m_bCoverOpen;
		///<summary>用紙移動状態ステータスの内容を格納</summary>
		private bool m_bPaperFeed;
		///<summary>ジャーナル用ステータスの内容を格納</summary>
		private int m_iJrnPaperState;
		///<summary>電池ステータスの内容を格納</summary>
		private int m_iBatteryState;
		///<summary>レシート用ステータスの内容を格納</summary>
		private int m_iRecPaperState;
		///<summary>スリップ用ステータスの内容を格納</summary>
		private int m_iSlpPaperState;
		///<summary>随時FEED待ちステータスの内容を格納</summary>
		private bool m_bOfflineExecute;
		// 2005/01/12 2.2A switch (追加) Start -->
		///<summary>レシートOFF LINEステータスの内容を格納</summary>
		private bool m_bRecOffline;
		///<summary>スリップOFF LINEステータスの内容を格納</summary>
		private bool m_bSlpOffline;
		// 2005/01/12 2.2A switch (追加) End <--
		///<summary>印字面選択ステータスの内容を格納</summary>
		private int m_iSlipSelect = - 1;
		///<summary>電源：AC接／DC接ステータスの内容を格納</summary>
		private int m_iPowerSupplyState = PrinterStateConst.PTR_STATE_POWER_SUPPLY_AC;
		
		// 2005/01/17 2.2A switch ペーパータッチ対応(修正) Start -->
		///<summary>コマンドセンタからの応答値によってペーパータッチセンサの有無状態判定をして設定する。</summary>
		private int m_iPaerTakenSensorStatus = - 1;
		// 2005/01/17 2.2A switch ペーパータッチ対応(修正) End <--
		
		
		/// <summary>
		/// プリンタ電源ステータスの状態IDの格納
		/// </summary>
		/// <param name="iPowerState">
		/// プリンタ電源ステータスの状態ID
		/// </param>
		/// <exception cref="IllegalParameterException">
		/// iPowerStateが0～1、2001～2004のいずれの値でもない場合に発生。
		/// </exception>
		public virtual void  SetPowerState(int iPowerState)
		{
			lock (this)
			{
				// Accepted values are 0 to 1, or 2001 to 2004. Anything else, such as -1 or 1000,
				// throws and leaves the stored value unchanged.
				if ((iPowerState >= PrinterStateConst.PTR_STATE_POWER_READY && iPowerState <= PrinterStateConst.PTR_STATE_POWER_ON) || (iPowerState >= PrinterStateConst.PTR_STATE_POWER_ONLINE && iPowerState <= PrinterStateConst.PTR_STATE_POWER_OFF_OFFLINE))
				{
					m_iPowerState = iPowerState;
				}
				else
				{
					throw new IllegalParameterException(1004);
				}
			}
		}
		///<return>
		///プリンタ電源ステータスの状態ID
		///</return>
		///<summary>
		///プリンタ電源ステータスの状態IDの取得
		///</summary>
		public virtual int GetPowerState()
		{
			return m_iPowerState;
		}
		
		
		/// <summary>
		/// エラーステータスの状態IDの格納
		/// </summary>
		/// <param name="iErrorState">
		/// エラーステータスの状態ID
		/// </param>
		/// <exception cref="IllegalParameterException">
		/// iErrorStateが以下のいずれの値でもない場合に発生。
		/// 0：正常
		/// 5001：回復不能エラー
		/// 5002：カッターエラー
		/// 5003：印字機構エラー
		/// 5004：軽度エラー
		///</exception>
		public virtual void  SetErrorState(int iErrorState)
		{
			lock (this)
			{
				// Only 0 and 5001 to 5004 are accepted. The check happens under the lock, so a
				// rejected value never overwrites the current one.
				if (iErrorState == PrinterStateConst.PTR_STATE_ERROR_NONE || (iErrorState == PrinterStateConst.PTR_STATE_ERROR_CUTTER || iErrorState == PrinterStateConst.PTR_STATE_ERROR_MECHANICAL || iErrorState == PrinterStateConst.PTR_STATE_ERROR_AUTO_RECOVERABLE || iErrorState == PrinterStateConst.PTR_STATE_ERROR_UNRECOVERABLE))
				{
					m_iErrorState = iErrorState;
				}
				else
				{
					throw new IllegalParameterException(1004);
				}
			}
		}
		///<return>
		///エラーステータスの状態ID
		///</return>
		///<summary>
		///エラーステータスの状態IDの取得
		///</summary>
		public virtual int GetErrorState()
		{
			return m_iErrorState;
		}
		
		
		/// <summary>
		/// カバーステータス状態値の格納
		/// </summary>
		/// <param name="bCoverOpen">
		/// カバーステータス状態値
		/// true  : オープン状態
		/// false : クローズ状態
		/// </param>
		public virtual void  SetCoverOpen(bool bCoverOpen)
		{
			lock (this)
			{
				m_bCoverOpen = bCoverOpen;
			}
		}
		
		/// <summary>
		/// カバーステータス状態値の取得
		/// </summary>
		/// <returns>
		/// カバーステータス状態値
		/// true  : オープン状態
		/// false : クローズ状態
		/// </returns>
		public virtual bool GetCoverOpen()
		{
			return m_bCoverOpen;
		}
		
		
		/// <summary>
		/// 用紙移動ステータス状態値の格納
		/// </summary>
		/// <param name="bPaperFeed">
		/// 用紙移動ステータス状態値
		/// true  : 移動中
		/// false : 移動なし
		/// </param>
		public virtual void  SetPaperFeed(bool bPaperFeed)
		{
			lock (this)
			{
				m_bPaperFeed = bPaperFeed;
			}
		}
		
		/// <summary>
		/// 用紙移動ステータス状態値の取得
		/// </summary>
		/// <returns>
		/// 用紙移動ステータス状態値
		/// true  : 移動中
		/// false : 移動なし
		/// </returns>
		public virtual bool  GetPaperFeed()
		{
			return m_bPaperFeed;
		}
		
		
		/// <summary>
		/// 用紙ステータス状態値の格納
		/// </summary>
		/// <param name="iStation">ステーションを指定
		/// 2：ジャーナル
		/// 0：レシート
		/// 1：伝票
		/// </param>
		/// <param name="iPaperState">
		/// 用紙ステータス状態値
		/// 0：正常
		/// 1：紙切れ寸前
		/// 2：紙切れ
		/// </param>
		/// <exception cref="IllegalParameterException">
		/// 引数iStationまたは引数iPaperStateに規定外のパラメータが設定された場合に発生
		/// </exception>
		public virtual void SetPaperState(int iStation, int iPaperState)
		{
			lock (this)
			{
				// The paper state is validated before the station. A bad state therefore throws
				// 1004 even when the station is also invalid, which would otherwise give 1003.
				if (iPaperState < PrinterStateConst.PTR_STATE_PAPER_OK || iPaperState > PrinterStateConst.PTR_STATE_PAPER_EMPTY)
				{
					throw new IllegalParameterException(1004);
				}
				
				// Station numbers are 0 for receipt, 1 for slip and 2 for journal. Any other
				// number throws 1003.
				switch (iStation)
				{
					case 2: 
						m_iJrnPaperState = iPaperState;
						break;
					
					case 0: 
						m_iRecPaperState = iPaperState;
						break;
					
					case 1: 
						m_iSlpPaperState = iPaperState;
						break;
					
					default:  throw new IllegalParameterException(1003);
				}
			}
		}
		
		/// <summary>
		/// 用紙ステータス状態値の取得
		/// </summary>
		/// <param name="iStation">ステーションを指定
		/// 2：ジャーナル
		/// 0：レシート
		/// 1：伝票
		/// </param>
		/// <returns>用紙ステータス状態値</returns>
		/// <exception cref="IllegalParameterException">
		/// 引数iStationに規定外のパラメータが設定された場合に発生
		/// </exception>
		public virtual int GetPaperState(int iStation)
		{
			// The getters read without the lock that the setters take.
			int iReturnCode = 0;
			switch (iStation)
			{
				case 2: 
					iReturnCode = m_iJrnPaperState;
					break;
				
				case 0: 
					iReturnCode = m_iRecPaperState;
					break;
				
				case 1: 
					iReturnCode = m_iSlpPaperState;
					break;
				
				default:  throw new IllegalParameterException(1003);
			}
			return iReturnCode;
		}
		
		/// <summary>
		/// 印字面選択ステータス状態値の取得
		/// </summary>
		/// <returns>
		/// 印字面選択ステータス状態値
		/// </returns>
		public virtual int GetSlipSelect()
		{
			return m_iSlipSelect;
		}
		
		/// <summary>
		/// Sets the slip selection, as core v1_14_0001m's printer states do; the values its copy of this class accepts.
		/// </summary>
		public virtual void  SetSlipSelect(int iSlipSelect)
		{
			lock (this)
			{
				// The mode list covers most CurrentMode constants but not MICR_INITIALIZE (1122)
				// or CHECK_PRESCAN (1133), so those two throw 1004.
				if (iSlipSelect != PrinterStateConst.PTR_STATE_UNKNOWN_MODE)
				{
					switch (iSlipSelect)
					{
						
						case PrinterStateConst.PTR_STATE_UNSELECTED_MODE: 
						case PrinterStateConst.PTR_STATE_ANOTHER_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_WAIT_INSERTION_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_INSERTED_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_LOADING_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_SELECTED_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_EJECT_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_WAITING_REMOVAL_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_CHANGING_SIDE_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_WAIT_INSERTION_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_INSERTED_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_SELECTED_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_VALIDATE_PRINT_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_EJECT_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_WAITING_REMOVAL_MODE: 
						case PrinterStateConst.PTR_STATE_CHECK_WAIT_INSERTION_MODE: 
						case PrinterStateConst.PTR_STATE_CHECK_INSERTED_MODE: 
						case PrinterStateConst.PTR_STATE_CHECK_SELECTED_MODE: 
						case PrinterStateConst.PTR_STATE_CHECK_WAITING_REMOVAL_MODE: 
							//ok.
							break;
						
						default: 
							throw new IllegalParameterException(1004);
						
					}
				}
				
				m_iSlipSelect = iSlipSelect;
			}
		}
		
		
		/// <summary>
		/// 電源：AC電源状態値
		/// 電源：電池駆動状態値
		/// </summary>
		/// <returns>
		/// 電源：AC電源状態値
		/// PTR_STATE_POWER_SUPPLY_AC
		/// 電源：電池駆動状態値
		/// PTR_STATE_POWER_SUPPLY_BATTERY
		/// </returns>
		public virtual int GetPowerSupplyState()
		{
			return m_iPowerSupplyState;
		}
		
		
		/// <summary>
		/// 電源：AC電源状態値
		/// 電源：電池駆動状態値
		/// </summary>
		/// <param name="iPowerSupplyState">電源AC接／DC接の瞬停判別状態値をセット
		/// PTR_STATE_POWER_SUPPLY_AC
		/// PTR_STATE_POWER_SUPPLY_BATTERY</param>
		public virtual void  SetPowerSupplyState(int iPowerSupplyState)
		{
			lock (this)
			{
				if (iPowerSupplyState != PrinterStateConst.PTR_STATE_POWER_SUPPLY_AC && iPowerSupplyState != PrinterStateConst.PTR_STATE_POWER_SUPPLY_BATTERY)
				{
					throw new IllegalParameterException(1004);
				}
				m_iPowerSupplyState = iPowerSupplyState;
			}
		}
		
		/// <summary>
		/// 電池ステータスの設定
		/// </summary>
		/// <param name="iBatteryState">電池ステータス状態値</param>
		public virtual void  SetBatteryState(int iBatteryState)
		{
			lock (this)
			{
				// Unlike the other setters, this one does no range check, so any int is stored.
				m_iBatteryState = iBatteryState;
			}
		}
		
		/// <summary>
		/// 電池ステータス状態値の取得
		/// </summary>
		/// <returns>電池ステータス状態値</returns>
		public virtual int GetBatteryState()
		{
			return m_iBatteryState;
		}
		
		
		/// <summary>
		/// 随時オフライン状態内容の格納
		/// </summary>
		/// <param name="bOfflineExecute">
		/// 随時オフライン状態値
		/// true  : 随時オフライン
		/// false : 随時オフラインをしてない
		/// </param>
		public virtual void  SetOfflineExecute(bool bOfflineExecute)
		{
			lock (this)
			{
				m_bOfflineExecute = bOfflineExecute;
			}
		}
		
		/// <summary>
		/// 随時オフライン状態値の取得
		/// </summary>
		/// <returns>
		/// 随時オフライン状態値
		/// true  : 随時オフライン
		/// false : 随時オフラインをしてない
		/// </returns>
		public virtual bool GetOfflineExecute()
		{
			return m_bOfflineExecute;
		}
		
		// 2005/01/12 2.2A switch(追加) Start -->
		/// <summary>
		/// 機器のステータス状態内容の格納
		/// </summary>
		/// <param name="bRecOffline">レシート機器のステータス状態値
		/// true  : オフラインステータス
		/// false : オンラインステータス
		/// </param>
		public virtual void  SetRecOffline(bool bRecOffline)
		{
			lock (this)
			{
				m_bRecOffline = bRecOffline;
			}
		}
		
		/// <summary>
		/// 機器のステータス状態値の取得
		/// </summary>
		/// <returns>
		/// 機器のステータス状態値
		/// true  : オフラインステータス
		/// false : オンラインステータス
		/// </returns>
		public virtual bool  GetRecOffline()
		{
			return m_bRecOffline;
		}
		
		/// <summary>
		/// 機器のステータス状態内容の格納
		/// </summary>
		/// <param name="bSlpOffline">スリップ機器のステータス状態値
		/// true  : オフラインステータス
		/// false : オンラインステータス
		/// </param>
		public virtual void  SetSlpOffline(bool bSlpOffline)
		{
			lock (this)
			{
				m_bSlpOffline = bSlpOffline;
			}
		}
		
		/// <summary>
		/// 機器のステータス状態値の取得
		/// </summary>
		/// <returns>
		/// 機器のステータス状態値
		/// true  : オフラインステータス
		/// false : オンラインステータス
		/// </returns>
		public virtual bool  GetSlpOffline()
		{
			return m_bSlpOffline;
		}
		// 2005/01/12 2.2A switch(追加) End <--
		
		/// <summary>用紙状態を含めて比較</summary>
		public override bool Equals(System.Object objTarget)
		{
			// The base comparison skips "PaperState". The three stations are then compared one by
			// one below.
			System.String[] strException = new System.String[]{"PaperState"};
			bool bEquals = base.Equals(objTarget, strException);
			
			try
			{
				if (bEquals)
				{
					// The cast throws when objTarget is of another type. The catch turns that into
					// false.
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
			
			return bEquals;
		}
		
		/// <summary>ハッシュコードを返却</summary>
		public override int GetHashCode()
		{
			// This reuses the base hash, which leaves out paper state. Objects that compare equal
			// therefore still share a hash code.
			return base.GetHashCode();
		}
		
		public override System.Object Clone()
		{
			// MemberwiseClone already copies the int paper fields. The SetPaperState calls then
			// write the same values again through validation.
			System.Object objPaperState = base.MemberwiseClone();
			try
			{
				((PrinterStatePropStruct) objPaperState).SetPaperState(2, GetPaperState(2));
				((PrinterStatePropStruct) objPaperState).SetPaperState(0, GetPaperState(0));
				((PrinterStatePropStruct) objPaperState).SetPaperState(1, GetPaperState(1));
			}
			catch (IllegalParameterException)
			{
				// NOP
			}
			
			return objPaperState;
		}
		/// <summary>
		/// ペーパータッチセンサ有ステータスの設定
		/// </summary>
		/// <param name="iStatus">モード値</param>
		public virtual void  SetPaerTakenSensorStatus(int iStatus)
		{
			// Unlike the other setters, this one takes no lock and does no range check. Its
			// initial value of -1 matches neither sensor constant.
			m_iPaerTakenSensorStatus = iStatus;
		}
		
		/// <summary>
		/// ペーパータッチセンサ有ステータスの取得
		/// </summary>
		/// <returns>モード値</returns>
		public virtual int GetPaerTakenSensorStatus()
		{
			return m_iPaerTakenSensorStatus;
		}
	}
}
