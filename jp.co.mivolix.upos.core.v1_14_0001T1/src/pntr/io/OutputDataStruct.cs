using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	/// <summary>
	/// 出力データ構造体クラス<br />
	/// 
	/// データを転送するための状態管理情報を保持する。
	/// </summary>
	public class OutputDataStruct
	{
		#region メンバ変数
		/// <summary>
		/// 転送するデータ。
		/// </summary>
		private byte[][]					m_abyOutputData				= null;

		/// <summary>
		/// 出力情報を特定するユニークなID<br />
		/// アプリから操作するデータの位置で特定することができない際に
		/// 操作する出力情報を特定する値<br />
		/// 出力情報を特定する場合に自動で割り当てる<br />
		/// </summary>
		private int							m_iOutputID					= 0;

		/// <summary>
		/// データの送信フロー<br />
		/// [値で扱うことはあまりないと思います]<br />
		/// どんな状態でどの位置にあるか(キューに格納されているか、順序は何か等)を判定し
		/// そのデータがどんな処理の流れで転送処理されたかを判定する<br />
		/// (○:転送処理の流れに存在通知、▲:転送処理の流れに存在の可能性あり、×:存在しない、／:なくなる)<br />
		///<pre>
		/// 		 転送処理 | キュー | 発行処理 | 送信	
		/// 		 未発行   |   ○   |   ×    |  ×	
		/// 		 発行済   |   ▲   |   ○    |  ▲	
		/// 		 送信済   |   ／  |   ×    |  ○	
		///</pre>
		///	OPOSのみ<br />
		/// OUTPUTID_ONLY_ONCE			= 0<br />
		/// OUTPUTID_POLLING_FIRST	= 1<br />
		/// OUTPUTID_POLLING_FINAL	= 2<br />
		/// OUTPUTID_COMMON				= 3<br />
		/// </summary>
		private int							m_iFlowType					= 0;
		/// <summary>
		/// 出力区分<br />
		/// [値で扱うことはあまりないと思います]<br />
		/// syncOutput()、asyncOutput()、printNormal()の判定に使用する<br />
		/// 未使用
		///	OPOSのみ<br />
		/// syncOutput = 0<br />
		/// asyncOutput = 1<br />
		/// printNormal = 2<br />
		/// compare = 3<br />
		/// capCompareFirmVersion = 4<br />
		/// updateFirmware = 5<br />
		/// 
		/// </summary>
		private int							m_iTransmitType				= 2;
		/// <summary>
		/// 転送結果を返却する同期待ち回数を管理するID
		/// </summary>
		private int							m_iTransmitID				= 0;

		/// <summary>
		/// データ転送のタイムアウト時間（ミ り秒）<br />
		/// 受信確認を行わない通知でポートから応答レスポンスが通知
		/// されない場合、その通知を通知した出力情報に対して、指定時間経過した
		/// 地点で転送処理に完了・失敗とエラーを通知する際に使用されます。<br />
		/// ただし、ポートの送受信禁止時および転送処理されない要因がある場合は状態に入った時点からクロックカウントされます<br />
		/// この機能を行う場合は0以上の値を入れること。<br />
		/// 1000回の転送を行うと約4.6時間処理が止まります<br />
		///	OPOSのみ<br />
		/// -1：指定なし、Default = 30000
		/// </summary>
		private long							m_lTimeoutTime				= 30000L;
		/// <summary>
		///	ポートの転送待ち回数<br />
		///	OPOSのみ<br />
		///	-1：直接指定なし、0:回数指定なし、1以上指定された回数。
		/// </summary>
		private int							m_iPortTimeout				= -1;

		/// <summary>
		/// <pre>
		/// 初回・最終転送の位置指定<br />
		/// （指定されているデータの有無）
		/// </pre>
		/// </summary>
		private BasePrinterSetting[]		m_aStartPrinterSetting		= null;
		/// <summary>
		///	<pre>
		/// 初回・最終転送の位置指定<br />
		/// （指定されているデータの有無）
		/// </pre>
		/// </summary>
		private BasePrinterSetting[]		m_aEndPrinterSetting		= null;
		/// <summary>
		/// 印刷する位置
		/// </summary>
		private int[] 						m_aiStationIndex			= null;
		/// <summary>
		/// デバイスセレクト付加情報
		/// </summary>
		private bool						m_bAppendDeviceSelect		= true;
		
		/// <summary>
		/// オーバーフロー出力が指定された場合は転送して問題ないか
		///	OPOSのみ
		/// </summary>
		private bool						m_bAppendLF					= false;
		/// <summary>
		/// 出力する最大サイズ数
		///	OPOSのみ
		/// </summary>
		private int							m_iMaxOutputSize			= 0;

		/// <summary>
		/// 統計情報出力情報
		/// </summary>
		private StatisticsPrintStruct		m_statPrintStruct			= new StatisticsPrintStruct(2);

		/// <summary>
		/// 各種モードのログへの出力を許可するかどうかを決定するフラグ<br />
		/// (互換UnifiedPOS仕様)<br />
		/// </summary>
		private bool						m_IsWriteToEJ				= false;
		#endregion

		#region メソッド
		/// <summary>
		///	出力データを返却する。
		/// </summary>
		/// <returns>
		///	出力データ
		/// </returns>
		public virtual byte[][] GetOutputData()
		{
			// The array is returned as stored, without a copy.
			return m_abyOutputData;
		}

		/// <summary>
		///	出力IDを返却する。
		/// </summary>
		/// <returns>
		///	出力ID
		/// </returns>
		public virtual int GetOutputID()
		{
			return m_iOutputID;
		}
		/// <summary>
		///	OPOSでのNominalFlowを返す
		/// </summary>
		/// <returns>
		///	フロー種別
		/// </returns>
		public virtual int GetFlowType()
		{
			return m_iFlowType;
		}
		/// <summary>
		///	転送種別を返却する。
		/// </summary>
		/// <returns>
		///	転送種別
		/// </returns>
		public virtual int GetTransmitType()
		{
			return m_iTransmitType;
		}
		/// <summary>
		///	データを転送する種別を設定する。
		/// </summary>
		/// <param name="iTransmitType">
		///	データを転送する種別
		/// </param>
		public virtual void SetTransmitType(int iTransmitType)
		{
			m_iTransmitType = iTransmitType;
		}
		/// <summary>
		/// 転送結果を返却する同期待ち回数を管理するIDを返却する
		/// </summary>
		/// <returns>
		/// 同期待ち回数を管理するID
		/// </returns>
		public virtual int GetTransmitID()
		{
			return m_iTransmitID;
		}

		/// <summary>
		/// 転送結果を返却する同期待ち回数を管理するIDを設定する
		/// </summary>
		/// <param name="iTransmitID">
		/// 同期待ち回数を管理するID
		/// </param>
		public virtual void SetTransmitID(int iTransmitID)
		{
			m_iTransmitID = iTransmitID;
		}
		/// <summary>
		///	データ転送のタイムアウト時間を返却する<br />
		/// ｛注意！｝<br />
		/// （返却データが0未満になる場合は30000msにして返します）<br />
		/// 受信確認を行わない印刷で一定時間応答なしの場合にタイムアウト処理をする<br />
		///	OPOSと処理が異なるのでOPOSは使用≠<br />
		///	UPOSのみ<br />
		///</summary>
		/// <returns>
		///	データ転送のタイムアウト時間
		/// </returns>
		public virtual long GetTimeoutTime()
		{
			if(m_lTimeoutTime < 0)
			{
				// A negative timeout is replaced by 30000 ms the first time it is read, and that
				// value is stored.
				m_lTimeoutTime = 30000L;
			}
			return m_lTimeoutTime;
		}
		/// <summary>
		///	ポートの転送を再開するまでの回数を返却す<br />
		///	OPOSのみ<br />
		/// 単位は回数、-1、０または数字<br />
		/// （-1：設定なし　　/　　　0：回数指定なし　　/　　　1以上：指定回数<br />
		/// ０だったら指定回数取得値を返す
		/// </summary>
		/// <returns>
		///	ポートの転送処理を再開するまでのの回数
		/// </returns>
		public virtual int GetPortTimeout()
		{
			return m_iPortTimeout;
		}
		/// <summary>
		///	ポートの転送を再開するまでの回数を設定する<br />
		///	OPOSのみ<br />
		/// 単位は回数、-1、０または数字<br />
		/// （-1：設定なし　　/　　　0：回数指定なし　　/　　　1以上：指定回数<br />
		/// ０だったら指定回数取得値を返す
		/// <br />
		/// </summary>
		/// <param name="iPortTimeout">
		/// ポートの転送処理を再開するまでの回数
		/// </param>
		public virtual void SetPortTimeout(int iPortTimeout)
		{
			m_iPortTimeout = iPortTimeout;
		}
		/// <summary>
		/// デバイスセレクト付加情報を返す
		/// </summary>
		/// <returns></returns>
		public virtual bool GetAppendDeviceSelect()
		{
			return this.m_bAppendDeviceSelect;
		}
		/// <summary>
		/// 転送開始設定情報を返却する。
		/// </summary>
		/// <returns>
		/// 転送開始設定情報
		/// </returns>
		public virtual BasePrinterSetting[] GetStartSetting()
		{
			return m_aStartPrinterSetting;
		}
		/// <summary>
		/// 転送終了設定情報を返却する。
		/// </summary>
		/// <returns>
		/// 転送終了設定情報
		/// </returns>
		public virtual BasePrinterSetting[] GetEndSetting()
		{
			return m_aEndPrinterSetting;
		}
		/// <summary>
		/// 出力する位置を返却する
		/// </summary>
		/// <returns>
		///	tation値
		/// </returns>
		public virtual int[] GetStationIndex()
		{
			return m_aiStationIndex;
		}
		/// <summary>
		/// オーバーフロー出力が指定された（又はプリントスタートスイッチが押下された）場合は転送して問題ないか
		///	OPOSのみ
		/// </summary>
		/// <returns></returns>
		public virtual bool GetAppendLF()
		{
			// 安全のためStartSetting EndSettingが指定されている場合はAppendLFを指定していても処理しない。
			if (m_aStartPrinterSetting != null || m_aEndPrinterSetting != null)
			{
				return false;
			}
			return m_bAppendLF;
		}
		/// <summary>
		/// 出力する最大サイズ数を返却する
		///	OPOSのみ
		/// </summary>
		/// <returns></returns>
		public virtual int GetMaxOutputSize()
		{
			return m_iMaxOutputSize;
		}
		/// <summary>
		/// 出力情報、転送情報を設定する(マルチ版)。<br />
		/// 各行のデータを各設定情報の対象に転送
		/// </summary>
		/// <param name="abyOutputData">
		///	出力情報
		/// </param>
		/// <param name="aStartPrinterSetting">
		///	転送開始設定情報
		/// </param>
		/// <param name="aEndPrinterSetting">
		///	転送終了設定情報
		/// </param>
		/// <param name="bAppendDeviceSelect">
		///	デバイスセレクト付加フラグ
		///	</param>
		public virtual void SetDataInformation(
			byte[][] abyOutputData,
			BasePrinterSetting[] aStartPrinterSetting,
			BasePrinterSetting[] aEndPrinterSetting,
			bool bAppendDeviceSelect)
		{
			SetDataInformation(
				abyOutputData,
				aStartPrinterSetting,
				aEndPrinterSetting,
				bAppendDeviceSelect,
				false);
		}
		/// <summary>
		/// 出力情報、転送情報を設定する(マルチ版)。<br />
		/// 各行のデータを各設定情報の対象に転送
		/// </summary>
		/// <param name="abyOutputData">
		///	出力情報
		/// </param>
		/// <param name="aStartPrinterSetting">
		///	転送開始設定情報
		/// </param>
		/// <param name="aEndPrinterSetting">
		///	転送終了設定情報
		/// </param>
		/// <param name="bAppendDeviceSelect">
		///	デバイスセレクト付加フラグ
		///	</param>
		/// <param name="bAppendLF">
		///	末尾に改行を付けるかどうか(OPOS専用)
		///	</param>
		public virtual void SetDataInformation(
			byte[][] abyOutputData,
			BasePrinterSetting[] aStartPrinterSetting,
			BasePrinterSetting[] aEndPrinterSetting,
			bool bAppendDeviceSelect,
			bool bAppendLF)
		{
			if (abyOutputData != null)
			{
				// 値コピー
				m_abyOutputData = new byte[abyOutputData.Length][];
				for (int i = 0; i < abyOutputData.Length; i++)
				{
					if (abyOutputData[i] != null)
					{
						m_abyOutputData[i] = new byte[abyOutputData[i].Length];
						Array.Copy(abyOutputData[i], 0, m_abyOutputData[i], 0, abyOutputData[i].Length);
					}
					else
					{
						m_abyOutputData[i] = null;
					}
				}
			}
			else
			{
				m_abyOutputData = null;
			}
			// The settings arrays are kept as references, not copied.
			m_aStartPrinterSetting = aStartPrinterSetting;
			m_aEndPrinterSetting = aEndPrinterSetting;
			m_bAppendDeviceSelect = bAppendDeviceSelect;
			if(aStartPrinterSetting != null)
			{
				// The station list follows the start settings one to one; each must be non-null.
				// An empty start array gives an empty list.
				m_aiStationIndex = new int[aStartPrinterSetting.Length];
				for(int i = 0 ; i < m_aiStationIndex.Length ; i++)
				{
					m_aiStationIndex[i] = aStartPrinterSetting[i].GetStation();
				}
			}
			else
			{
				// Without start settings the station list is the single value -1.
				m_aiStationIndex = new int[1] {-1};
			}
			m_bAppendLF = bAppendLF;
		}
		/// <summary>
		/// 出力情報、転送情報を設定する(シングル版)。<br />
		/// 最後の行にデータを転送する
		/// </summary>
		/// <param name="abyOutputData">
		///	出力情報
		/// </param>
		/// <param name="startPrinterSetting">
		///	転送開始設定情報
		/// </param>
		/// <param name="endPrinterSetting">
		///	転送終了設定情報
		/// </param>
		/// <param name="bAppendDeviceSelect">
		///	デバイスセレクト付加フラグ
		///	</param>
		public virtual void SetDataInformation(
			byte[] abyOutputData,
			BasePrinterSetting startPrinterSetting,
			BasePrinterSetting endPrinterSetting,
			bool bAppendDeviceSelect)
		{
			SetDataInformation(
				abyOutputData,
				startPrinterSetting,
				endPrinterSetting,
				bAppendDeviceSelect,
				false);
		}
		/// <summary>
		/// 出力情報、転送情報を設定する(シングル版)。<br />
		/// 最後の行にデータを転送する
		/// </summary>
		/// <param name="abyOutputData">
		///	出力情報
		/// </param>
		/// <param name="startPrinterSetting">
		///	転送開始設定情報
		/// </param>
		/// <param name="endPrinterSetting">
		///	転送終了設定情報
		/// </param>
		/// <param name="bAppendDeviceSelect">
		///	デバイスセレクト付加フラグ
		///	</param>
		/// <param name="bAppendLF">
		///	末尾に改行を付けるかどうか(OPOS専用)
		///	</param>
		public virtual void SetDataInformation(
			byte[] abyOutputData,
			BasePrinterSetting startPrinterSetting,
			BasePrinterSetting endPrinterSetting,
			bool bAppendDeviceSelect,
			bool bAppendLF)
		{
			if (abyOutputData != null)
			{
				// 値コピー
				m_abyOutputData = new byte[1][];
				m_abyOutputData[0] = new byte[abyOutputData.Length];
				Array.Copy(abyOutputData, 0, m_abyOutputData[0], 0, abyOutputData.Length);
			}
			else
			{
				m_abyOutputData = null;
			}
			m_bAppendDeviceSelect = bAppendDeviceSelect;
			if (startPrinterSetting != null)
			{
				// The end setting is kept only with a start setting; with no start, both are
				// cleared and the station is -1.
				m_aStartPrinterSetting = new BasePrinterSetting[] {startPrinterSetting};
				if(endPrinterSetting != null)
				{
					m_aEndPrinterSetting = new BasePrinterSetting[] {endPrinterSetting};
				}
				else
				{
					m_aEndPrinterSetting = null;
				}
				m_aiStationIndex = new int[1] { startPrinterSetting.GetStation() };
			}
			else
			{
				m_aStartPrinterSetting = null;
				m_aEndPrinterSetting = null;
				m_aiStationIndex = new int[1] {-1};
			}
			m_bAppendLF = bAppendLF;
		}
		/// <summary>
		///	転送情報を設定する。
		/// </summary>
		/// <param name="iOutputID">
		///	出力ID
		/// </param>
		/// <param name="iFlowType">
		///	フロー種別
		/// </param>
		/// <param name="iTransmitType">
		///	転送種別<br />
		/// （ステータス更新=CommonDefine.PRN_STATUS_INQUIRY = 17）
		/// </param>
		/// <param name="lTimeoutTime">
		///	データ転送タイムアウト時間
		///	</param>
		public virtual void SetTransmitInformation(
			int iOutputID,
			int iFlowType,
			int iTransmitType,
			long lTimeoutTime)
		{
			m_iOutputID = iOutputID;
			m_iFlowType = iFlowType;
			m_iTransmitType = iTransmitType;
			// The timeout is stored as passed; a negative value stands until GetTimeoutTime
			// replaces it with 30000.
			m_lTimeoutTime = lTimeoutTime;
		}
		/// <summary>
		///	転送情報を設定する(OPOSのみ)。
		/// </summary>
		/// <param name="iOutputID">
		///	出力ID
		/// </param>
		/// <param name="iFlowType">
		///	フロー種別
		/// </param>
		/// <param name="iTransmitType">
		///	転送種別<br />
		/// （ステータス更新=CommonDefine.PRN_STATUS_INQUIRY = 17）
		/// </param>
		/// <param name="lTimeoutTime">
		///	データ転送タイムアウト時間
		/// </param>
		/// <param name="iMaxOutputSize">
		///	印刷する最大のバイトサイズ
		/// </param>
		public virtual void SetTransmitInformation(
			int iOutputID,
			int iFlowType,
			int iTransmitType,
			long lTimeoutTime,
			int iMaxOutputSize)
		{
			m_iOutputID = iOutputID;
			m_iFlowType = iFlowType;
			m_iTransmitType = iTransmitType;
			m_lTimeoutTime = lTimeoutTime;
			// Only this overload sets the maximum output size; the other leaves the earlier value.
			m_iMaxOutputSize = iMaxOutputSize;

		}
		#endregion

		/// <summary>
		/// 統計情報出力情報の取得を行います。
		/// </summary>
		/// <returns></returns>
		public StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			return m_statPrintStruct;
		}
		/// <summary>
		/// 統計情報出力情報の設定を行います。
		/// </summary>
		/// <param name="statstruct"></param>
		public void SetStatisticsPrintStruct(StatisticsPrintStruct statstruct)
		{
			m_statPrintStruct = statstruct;
		}

		/// <summary>
		/// 各種モードのログへの出力を許可するかどうかを決定する値<br />
		/// (互換UnifiedPOS仕様)<br />
		/// </summary>
		/// <param name="value"></param>
		public void SetWriteToEJ(bool value)
		{
			m_IsWriteToEJ = value;
		}
		/// <summary>
		/// 各種モードのログへの出力を許可するかどうかを決定する値を返します<br />
		/// (互換UnifiedPOS仕様)<br />
		/// </summary>
		/// <returns></returns>
		public bool GetWriteToEJ()
		{
			return m_IsWriteToEJ;
		}
		/// <summary>
		/// 出力情報を設定します<br />
		/// (原則的はSetDataInformationメソッドで行うべきです；低レベルメソッド)<br />
		/// 【備考】<br />
		/// ある程度呼び出し順序が増えると、内部の処理が追いつかなくなるので<br />
		/// フラグ指定できる環境であれば SetDataInformationメソッドを利用してください。<br />
		/// </summary>
		/// <param name="abyCommand"></param>
		public void SetOutputData(byte[][] abyCommand)
		{
			// The array is stored without a copy, and the start settings, end settings and station
			// list stay as they were.
			m_abyOutputData = abyCommand;
		}
	}
}
