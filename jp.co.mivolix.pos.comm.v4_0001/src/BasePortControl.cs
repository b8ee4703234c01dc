// comm v4_0001's copy of the interfaces (BasePortControl, BasePortIO, BasePortIOForPH) and event delegates of comm v3_0001 (054, WinSerialIO.cs), which take v3_0001 types and so do not fit here; FireEvents and BasePortUSBSerialCompatible, which take none, are v3_0001's.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v4_0001
{

  #region インターフェイス BasePortControl
	/// <summary>
	/// このインタフェイスは、ドライバからポートを制御する機能を提供します。
	/// </summary>
	public interface BasePortControl
	{
		/// <summary>
		/// ポートを開きます。
		/// </summary>
		void	OpenPort();

		void	OpenPort(object objPortReserveObject);

		/// <summary>
		/// ポートを閉じます。
		/// </summary>
		void	ClosePort();

		void	ClosePort(object objPortReserveObject);

		/// <summary>
		/// ポートに非同期でデータを書き込みます。
		/// </summary>
		void	WritePort(byte[] abyData, int iLength, int iID, int iFlow, object objOwner);

		void	WritePort(byte[] abyData, int iLength, int iID, int iFlow, int iTimeout, object objOwner);

		void	WritePort(byte[] abyData, int iLength, int iMaxOutputSize, int iID, int iFlow, int iTimeout, object objOwner);

		/// <summary>
		/// ポートに同期でデータを書き込みます。
		/// </summary>
		int		WritePortSync(byte[] abyData, int iOffset, int iOutputLength, int iFlow, object objOwner);

		int		WritePortSync(byte[] abyData, int iOffset, int iOutputLength, int iFlow, int iTimeout, object objOwner);

		/// <summary>
		/// ポートから同期でデータを読み込みます。
		/// </summary>
		int		ReadPortSync(byte[] abyData, int iLength, object objOwner);

		int		ReadPortSync(byte[] abyData, int iLength, int iTimeout, object objOwner);

		void	RemoveData(int iType, int iID, object objOwner);

		void	ExclusivePort(bool bExclusive, object objOwner);

		void	DeletePortReserveObject(object objReserveObject);

		/// <summary>
		/// ポートをリセットします。
		/// </summary>
		void	ResetPort();

		/// <summary>
		/// 電源の状態を取得します。
		/// </summary>
		int		GetPowerStatus();

		int		GetPowerStatusFromStatusProcessThread();

		int		GetCapPowerStatus();

		/// <summary>
		/// 接続しているポート名を取得します。
		/// </summary>
		string	GetConnectedPortName();

		int		GetOpenCounter();

		bool	GetAsyncMode();

		void	SetAsyncMode(bool bAsync);

		bool	IsNoFlowSupport();

		void	IoControl(CommonIOStruct cis);

		PortInitStruct GetPortInitStruct();

		event CommDataOccurred	DataEvent;

		event CommPowerOccurred	PowerEvent;

		event CommPortOccurred	PortEvent;

		event CommSendOccurred	SendEvent;

		bool	CheckPortInitialize();

		bool	IsPHInitialized();
	}
  #endregion


  #region インターフェイス BasePortIO
	/// <summary>
	/// このインタフェイスは、安全なポートアクセスを担保する機能を提供します。			
	/// </summary>
	/// <remarks>			
	/// PortControl.Update
	/// </remarks>			
	public interface BasePortIO
	{
		/// <summary>			
		/// ポートの初期化を行います。
		/// </summary>
		/// <param name="pii">PortInitStructオブジェクト</param>
		/// <remarks>			
		/// 初期化のタイミング：Createと同じか
		/// </remarks>
		void	Init(PortInitStruct pii);

		/// <summary>
		/// ポートを解放します。
		/// </summary>
		void	Term();

		/// <summary>			
		/// ポートを開きます。
		/// </summary>
		/// <remarks>			
		/// データ交換（USBの受信は継続的　シリアルは？）を開始します。
		/// </remarks>
		void	PortOpen();

		/// <summary>
		/// ポートを閉じます。
		/// </summary>
		void	PortClose();

		/// <summary>
		/// ポートに再接続します。
		/// </summary>
		void	PortReconnect();

		/// <summary>
		/// ポートにリセットします。
		/// </summary>
		void	PortReset();

		/// <summary>
		/// 引数に指定されたポートに書き込みます。
		/// </summary>
		/// <param name="abyData">送信データ</param>
		/// <param name="iOffset">送信データ位置指定子</param>
		/// <param name="iOutputLength">送信データ長指定子</param>
		/// <returns>送信データ長整数の戻り値</returns>
		int		PortWrite(byte[] abyData, int iOffset, int iOutputLength);
		
		int		PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout);

		int		PortWrite(byte[] abyData, int iOffset,int iOutputLength, int iMaxOutputSize, int iTimeout);

		int		PortRead(byte[] abyDataBuffer, int iLength);

		int		PortRead(byte[] abyDataBuffer, int iLength, int iTimeout);
		
		/// <summary>			
		/// USBポートのバッファをクリアします。
		/// </summary>
		void	PortClear(int iClear);
		
		/// <summary>
		/// ポートへのＩ／Ｏ処理を行います。
		/// </summary>
		/// <param name="cis">CommonIOStructオブジェクト</param>
		void	PortIoControl(CommonIOStruct cis);
		
		/// <summary>
		/// ポートの電源の状態をチェックします。
		/// </summary>
		/// <returns>電源の状態を表す定数</returns>
		int		CheckPowerStatus();
		
		/// <summary>
		/// ポートの電源の状態をチェックします。
		/// </summary>
		/// <param name="iFlow">チェックする条件</param>
		/// <returns>電源の状態を表す定数</returns>
		int		CheckPowerStatus(int iFlow);
		
		/// <summary>
		/// ポートの状態をチェックします。
		/// </summary>
		/// <returns>ポートの状態を表す定数</returns>
		int		CheckPortStatus();
		
		/// <summary>
		/// フロー制御を設定します。
		/// </summary>
		/// <param name="iFlow">フロー制御の方式</param>
		void	SetFlowType(int iFlow);
		
		/// <summary>
		/// フロー制御を取得します。
		/// </summary>
		/// <returns>フロー制御の方式</returns>
		int		GetFlowType();
		
		/// <summary>
		/// 電源の状態の取得能力を取得します。
		/// </summary>
		/// <returns>電源の状態の取得能力を表す定数</returns>
		int		GetCapPowerStatus();
		
		/// <summary>
		/// フロー制御の取得能力を取得します。
		/// </summary>
		/// <returns>フロー制御の取得能力を表す定数</returns>
		int		GetFlowControl();
		
		/// <summary>
		/// ポートが開かれているかどうかをチェックします。
		/// </summary>
		/// <returns>trueの場合はポートが開かれていることを、falseの場合はポートが開かれていないことを意味します。</returns>
		bool	IsPortOpen();
		
		/// <summary>
		/// 接続しているポート名を取得します。
		/// </summary>
		/// <returns>ポート名</returns>
		string	GetPortName();

	}
  #endregion

  #region デリゲート CommDataOccurred

	/// <summary>
	/// コンカレンシを登録した処理が通知を受け取るときの動作を決めるデリゲートです。
	/// </summary>
	public delegate void CommDataOccurred(CommDataEvent e);
  #endregion

  #region デリゲート CommPortOccurred

	/// <summary>
	/// コンカレンシを登録した処理が通知を受け取るときの動作を決めるデリゲートです。
	/// </summary>
	public delegate void CommPortOccurred(CommPortEvent e);
  #endregion

  #region デリゲート CommPowerOccurred

	/// <summary>
	/// コンカレンシを登録した処理が通知を受け取るときの動作を決めるデリゲートです。
	/// </summary>
	public delegate void CommPowerOccurred(CommPowerEvent e);
  #endregion

  #region デリゲート CommSendOccurred

	/// <summary>
	/// コンカレンシを登録した処理が通知を受け取るときの動作を決めるデリゲートです。
	/// </summary>
	public delegate void CommSendOccurred(CommSendEvent e);
  #endregion



  #region インターフェイス BasePortIOForPH
	/// <summary>
	/// このインタフェイスは、複数のプロパティハンドラから扱われる場合の、ポートアクセスを担保する機能を提供します。
	/// また、同一プロセス内で初期化を行うがインスタンスは異なるイベントリスナオブジェクトを
	///	取り扱う場合のイベントハンドリングを担保する機能を提供します。
	/// </summary>
	/// <remarks>
	/// 		Platform: Common
	///		BasePortIOインターフェイスの継承インターフェイスです。
	///		CommMultipleClaimableの設定を行う場合は当インターフェイスを、
	///		CommMultipleClaimableの設定を行わない場合は、BasePortIOを使用します。
	///		デプロイをデバイスのインスタンス毎にクレームを行う場合は、BasePortIOを使用します。
	/// </remarks>
	internal interface BasePortIOForPH : BasePortIO
	{
		// PortControlの初期化状態を返します。
		bool IsPHInitializeFinished();
		bool IsPHInitialized();
	}
  #endregion

}
