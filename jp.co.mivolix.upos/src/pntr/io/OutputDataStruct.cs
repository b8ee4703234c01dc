// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/io/OutputDataStruct.cs).
using System;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.stat;

namespace jp.co.mivolix.upos.pntr.io
{
	/// <summary>
	/// プリンタに出力するデータと転送情報を保持するクラス。
	/// </summary>
    public class OutputDataStruct
    {
		//--------------------------------------------------------------------------
		//	フィールド
		//--------------------------------------------------------------------------
		private int				m_iTransmitType = 2;
		private byte[][]		m_abyOutputData;
		/// <summary>
		/// Default of 30 seconds in milliseconds; GetTimeoutTime also falls back to it for negative
		/// values.
		/// </summary>
		private long			m_lTimeoutTime = 30000;
		private int				m_iOutputID;
		private int				m_iFlowType;
		/// <summary>
		/// -1 is passed to WritePort as is; GetPortTimeout is never adjusted here.
		/// </summary>
		private int				m_iPortTimeout = -1;
		private int				m_iTransmitID;
        private BasePrinterSetting[]	m_aStartPrinterSetting;
        private BasePrinterSetting[]	m_aEndPrinterSetting;

        private int[]					m_aiStationIndex;
		private bool					m_bAppendLF;
		/// <summary>
		/// True by default, so the device select prefix is sent unless a SetDataInformation call
		/// turns it off.
		/// </summary>
		private bool					m_bAppendDeviceSelect = true;
		private int						m_iMaxOutputSize;
		/// <summary>
		/// A fresh statistics object per instance; SetStatisticsPrintStruct replaces it without
		/// copying.
		/// </summary>
		private	StatisticsPrintStruct	m_statPrintStruct = new StatisticsPrintStruct( 2 );
		private	bool					m_IsWriteToEJ;
		//--------------------------------------------------------------------------
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
        public OutputDataStruct()
		{
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// プリンタに対して出力するデータ情報を取得します。
		/// </summary>
        /// <returns>プリンタに対して出力するデータ情報</returns>
        public virtual byte[][] GetOutputData()
        {
            return (m_abyOutputData);
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 要求発行通番を取得します。
		/// </summary>
		/// <returns>
		/// 要求発行通番
		/// </returns>
		public virtual int GetOutputID()
		{
			return( m_iOutputID );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// フロー制御の種類を取得します。
		/// </summary>
		/// <returns>フロー制御の種類</returns>
		public virtual int GetFlowType()
		{
			return( m_iFlowType );
		}
		//-------------------------------------------------------------------------
        /// <summary>
        /// 転送の種類を取得します。
        /// </summary>
        /// <returns>転送の種類</returns>
        public virtual int GetTransmitType()
		{
            return (m_iTransmitType);
		}
        /// <summary>
        /// 転送の種類を設定する。
        /// </summary>
        /// <param name="iTransmitType">転送の種類</param>
        public virtual void SetTransmitType(int iTransmitType)
        {
            m_iTransmitType = iTransmitType;
		}
		//-------------------------------------------------------------------------
        /// <summary>
        /// OutputToPrinter 独自の要求発行通番を取得します。
        /// </summary>
        /// <returns>OutputToPrinter 独自の要求発行通番</returns>
        public virtual int GetTransmitID()
        {
            return (m_iTransmitID);
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// OutputToPrinter 独自の要求発行通番を設定する
        /// </summary>
        /// <param name="iTransmitID">OutputToPrinter 独自の要求発行通番</param>
        public virtual void SetTransmitID(int iTransmitID)
        {
            m_iTransmitID = iTransmitID;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// プリンタへの出力が完了するまでのタイムアウト時間(ms)を取得します。
        /// 負数が設定されている場合は 30000 に戻します。
        /// </summary>
        /// <returns>プリンタへの出力が完了するまでのタイムアウト時間(ms)</returns>
        public virtual long GetTimeoutTime()
        {
            // The fallback is written back into the field, so a negative timeout turns into 30000
            // permanently on the first read.
            if( m_lTimeoutTime < 0 )
            {
                m_lTimeoutTime = 30000;
            }
            return(m_lTimeoutTime);
		}
		//-------------------------------------------------------------------------
        /// <summary>
        /// Port.WritePortに渡すための通信層タイムアウト
        /// </summary>
        /// <returns>Port.WritePortに渡す通信層タイムアウト</returns>
        public virtual int GetPortTimeout()
		{
			return( m_iPortTimeout );
		}
        /// <summary>
        /// Port.WritePort に渡すための通信層タイムアウトを設定する
        /// </summary>
        /// <param name="iPortTimeout">Port.WritePort に渡すための通信層タイムアウト</param>
        public virtual void SetPortTimeout(int iPortTimeout)
        {
            m_iPortTimeout = iPortTimeout;
        }
		//-------------------------------------------------------------------------
        /// <summary>
        /// デバイス選択コマンドを付加しなければならないかどうか
        /// </summary>
        /// <returns>デバイス選択コマンドを先頭に付加するかどうか</returns>
        public virtual bool GetAppendDeviceSelect()
		{
			return( m_bAppendDeviceSelect );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 印字要求を発行する前に設定するプリンタ設定クラス配列を取得する。
		/// </summary>
		/// <returns>印字要求を発行する前に設定するプリンタ設定クラス配列</returns>
        public virtual BasePrinterSetting[] GetStartSetting()
		{
			return( m_aStartPrinterSetting );
		}
        //-------------------------------------------------------------------------
        /// <summary>
        /// 印字要求を発行した後に設定するプリンタ設定クラス配列を取得する。
        /// </summary>
        /// <returns>印字要求を発行した後に設定するプリンタ設定クラス配列</returns>
        public virtual BasePrinterSetting[] GetEndSetting()
        {
            return (m_aEndPrinterSetting);
        }
		//-------------------------------------------------------------------------
		/// <summary>
		/// 局配列を取得します。
		/// </summary>
		/// <returns>局配列</returns>
		public virtual int[] GetStationIndex()
		{
			return( m_aiStationIndex );
		}
		//-------------------------------------------------------------------------
		/// <summary>
        /// 改行を付加するかどうかを取得します。
		/// </summary>
        /// <returns>改行を付加するかどうか</returns>
        public virtual bool GetAppendLF()
		{
			// Whenever start or end settings exist, line feed handling is decided from those
			// settings and the caller's flag is ignored.
			if( m_aStartPrinterSetting != null || m_aEndPrinterSetting != null ) return( false );
			return( m_bAppendLF );
		}
		//-------------------------------------------------------------------------
		/// <summary>
        /// 一度にプリンタに対して出力する最大バイト長を取得します。
		/// </summary>
		/// <returns>出力する最大バイト長</returns>
		public virtual int GetMaxOutputSize()
		{
			return( m_iMaxOutputSize );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// プリンタに対して出力するデータ情報を格納します。
		/// </summary>
		/// <param name="abyOutputData">プリンタに対して出力するデータ情報</param>
		/// <param name="startPrinterSetting">出力するデータ情報に必要な設定</param>
		/// <param name="endPrinterSetting">印刷終了する状態</param>
		/// <param name="bAppendDeviceSelect">デバイス選択コマンドを付加しなければならないかどうか</param>
        public virtual void SetDataInformation(byte[] abyOutputData, BasePrinterSetting startPrinterSetting, BasePrinterSetting endPrinterSetting, bool bAppendDeviceSelect)
        {
            SetDataInformation(abyOutputData, startPrinterSetting, endPrinterSetting, bAppendDeviceSelect, false);
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// プリンタに対して出力するデータ情報を格納します。
		/// </summary>
		/// <param name="abyOutputData">プリンタに対して出力するデータ情報</param>
		/// <param name="startPrinterSetting">出力するデータ情報に必要な設定</param>
		/// <param name="endPrinterSetting">印刷終了する状態</param>
		/// <param name="bAppendDeviceSelect">デバイス選択コマンドを付加しなければならないかどうか</param>
		/// <param name="bAppendLF">改行を付加するかどうか</param>
        public virtual void SetDataInformation(byte[] abyOutputData, BasePrinterSetting startPrinterSetting, BasePrinterSetting endPrinterSetting, bool bAppendDeviceSelect, bool bAppendLF)
        {
			//--------------------------------------------------------------------------
			// 出力データを保持する
			//--------------------------------------------------------------------------
			if( abyOutputData != null )
			{
				// The input is copied into a new one-segment array, so later changes to the
				// caller's buffer do not affect the job.
				m_abyOutputData = new byte[1][];
				m_abyOutputData[0] = new byte[abyOutputData.Length];
				Array.Copy( abyOutputData, 0, m_abyOutputData[0], 0, abyOutputData.Length );
			}
			else
			{
				m_abyOutputData = null;
			}
			//--------------------------------------------------------------------------
			// デバイス選択を保持する
			//--------------------------------------------------------------------------
			m_bAppendDeviceSelect = bAppendDeviceSelect;
			//--------------------------------------------------------------------------
			// 出力情報を保持する
			//--------------------------------------------------------------------------
			if( startPrinterSetting != null )
			{
				m_aStartPrinterSetting = new BasePrinterSetting[1];	// 出力前に設定するプリンタプロパティ
				m_aStartPrinterSetting[0] = startPrinterSetting;
				//--------------------------------------------------------------------------
				// 終了情報を保持する
				//--------------------------------------------------------------------------
				if( endPrinterSetting != null )
				{
					// End settings are kept only together with start settings; an end setting
					// passed without a start setting is dropped.
					m_aEndPrinterSetting = new BasePrinterSetting[1];	// 出力後に設定するプリンタプロパティ
					m_aEndPrinterSetting[0] = endPrinterSetting;
				}
				else
				{
					m_aEndPrinterSetting = null;
				}
				//--------------------------------------------------------------------------
				// 局情報を保持する
				//--------------------------------------------------------------------------
				m_aiStationIndex = new int[1];
				// The station array follows the start setting, so OutputToPrinter checks and
				// updates that one station.
				m_aiStationIndex[0] = startPrinterSetting.GetStation();
			}
			else
			{
				//--------------------------------------------------------------------------
				// 出力情報を消去
				//--------------------------------------------------------------------------
				m_aStartPrinterSetting = null;
				m_aEndPrinterSetting = null;
				//--------------------------------------------------------------------------
				// 局情報は未指定
				//--------------------------------------------------------------------------
				m_aiStationIndex = new int[1];
				// With no start setting the station is -1, which makes error checks test only the
				// offline state.
				m_aiStationIndex[0] = -1;
			}
			//--------------------------------------------------------------------------
			// 改行フラグを保持する
			//--------------------------------------------------------------------------
			m_bAppendLF = bAppendLF;
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// プリンタに対して出力するデータ情報を格納します。
		/// </summary>
		/// <param name="abyOutputData">プリンタに対して出力するデータ情報</param>
		/// <param name="aStartPrinterSetting">出力するデータ情報に必要な設定</param>
		/// <param name="aEndPrinterSetting">印刷終了する状態</param>
		/// <param name="bAppendDeviceSelect">デバイス選択コマンドを付加しなければならないかどうか</param>
        public virtual void SetDataInformation(byte[][] abyOutputData, BasePrinterSetting[] aStartPrinterSetting, BasePrinterSetting[] aEndPrinterSetting, bool bAppendDeviceSelect)
        {
            SetDataInformation(abyOutputData, aStartPrinterSetting, aEndPrinterSetting, bAppendDeviceSelect, false);
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// プリンタに対して出力するデータ情報を格納します。
		/// </summary>
		/// <param name="abyOutputData">プリンタに対して出力するデータ情報</param>
		/// <param name="aStartPrinterSetting">出力するデータ情報に必要な設定</param>
		/// <param name="aEndPrinterSetting">印刷終了する状態</param>
		/// <param name="bAppendDeviceSelect">デバイス選択コマンドを付加しなければならないかどうか</param>
		/// <param name="bAppendLF">改行を付加するかどうか</param>
        public virtual void SetDataInformation(byte[][] abyOutputData, BasePrinterSetting[] aStartPrinterSetting, BasePrinterSetting[] aEndPrinterSetting, bool bAppendDeviceSelect, bool bAppendLF)
        {
			//--------------------------------------------------------------------------
			// 出力データを保持する
			//--------------------------------------------------------------------------
			if( abyOutputData != null )
			{
				// Each segment is copied, but null segments stay null and fail later when the
				// stream is built.
				m_abyOutputData = new byte[abyOutputData.Length][];
				for( int i = 0; i < abyOutputData.Length; i++ )
				{
					if( abyOutputData[i] != null )
					{
						m_abyOutputData[i] = new byte[abyOutputData[i].Length];
						Array.Copy( abyOutputData[i], 0, m_abyOutputData[i], 0, abyOutputData[i].Length );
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
			//--------------------------------------------------------------------------
			// プリンタ設定を保持する
			//--------------------------------------------------------------------------
			m_aStartPrinterSetting = aStartPrinterSetting;	// 出力前に設定するプリンタプロパティ
			m_aEndPrinterSetting = aEndPrinterSetting;		// 出力後に設定するプリンタプロパティ
			//--------------------------------------------------------------------------
			// デバイス選択を保持する
			//--------------------------------------------------------------------------
			m_bAppendDeviceSelect = bAppendDeviceSelect;
			//--------------------------------------------------------------------------
			// 局情報を保持する
			//--------------------------------------------------------------------------
			if( aStartPrinterSetting != null )
			{
				// The station array has one entry per start setting; the output, start and end
				// arrays are used with the same index and must be the same length.
				m_aiStationIndex = new int[aStartPrinterSetting.Length];
				for( int i = 0; i < m_aiStationIndex.Length; i++ )
				{
					m_aiStationIndex[i] = aStartPrinterSetting[i].GetStation();
				}
			}
			else
			{
				m_aiStationIndex = new int[1];
				m_aiStationIndex[0] = -1;
			}
			//--------------------------------------------------------------------------
			// 改行フラグを保持する
			//--------------------------------------------------------------------------
			m_bAppendLF = bAppendLF;
		}
        //-------------------------------------------------------------------------
        /// <summary>
        /// 転送情報を設定します。
        /// </summary>
        /// <param name="iOutputID">要求発行通番</param>
        /// <param name="iFlowType">フロー制御の種類</param>
        /// <param name="iTransmitType">転送の種類</param>
        /// <param name="lTimeoutTime">プリンタへの出力が完了するまでの時間</param>
        public virtual void SetTransmitInformation(int iOutputID, int iFlowType, int iTransmitType, long lTimeoutTime)
        {
            //--------------------------------------------------------------------------
            // 通信情報を保持する
            //--------------------------------------------------------------------------
            m_iOutputID = iOutputID;
            m_iFlowType = iFlowType;
            m_iTransmitType = iTransmitType;
            // A negative value is accepted here and only replaced with 30000 when read.
            m_lTimeoutTime = lTimeoutTime;
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 転送情報を設定します。
		/// </summary>
		/// <param name="iOutputID">要求発行通番</param>
		/// <param name="iFlowType">フロー制御の種類</param>
		/// <param name="iTransmitType">転送の種類</param>
		/// <param name="lTimeoutTime">プリンタへの出力が完了するまでの時間</param>
		/// <param name="iMaxOutputSize">一度にプリンタに対して出力する最大バイト長</param>
        public virtual void SetTransmitInformation(int iOutputID, int iFlowType, int iTransmitType, long lTimeoutTime, int iMaxOutputSize)
        {
			//--------------------------------------------------------------------------
			// 通信情報を保持する
			//--------------------------------------------------------------------------
			m_iOutputID = iOutputID;
			m_iFlowType = iFlowType;
			m_iTransmitType = iTransmitType;
			m_lTimeoutTime = lTimeoutTime;
			m_iMaxOutputSize = iMaxOutputSize;
		}
		/// <summary>
		/// 出力の統計結果パラメータを返します。
		/// </summary>
		/// <returns>出力の統計結果パラメータ</returns>
		public StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			return( m_statPrintStruct );
		}
		/// <summary>
		/// 出力の統計結果パラメータを設定します。
		/// </summary>
		/// <param name="statstruct">出力の統計に必要な情報</param>
		public void SetStatisticsPrintStruct( StatisticsPrintStruct statstruct )
		{
			m_statPrintStruct = statstruct;
		}
		//--------------------------------------------------------------------------
		/// <summary>
		/// EJに出力するかどうかを設定します。
		/// </summary>
		/// <param name="value">EJに出力するかどうか</param>
		public void SetWriteToEJ( bool value )
		{
			m_IsWriteToEJ = value;
		}
		//--------------------------------------------------------------------------
		/// <summary>
		/// EJに出力するかどうか返します。
		/// </summary>
		/// <returns>EJに出力するかどうか返します。</returns>
		public bool GetWriteToEJ()
		{
			return( m_IsWriteToEJ );
		}
		//--------------------------------------------------------------------------
		/// <summary>
		/// 出力データを書き換えます。
		/// </summary>
		/// <param name="abyCommand">書き換える出力データ</param>
		public void SetOutputData( byte[][] abyCommand )
		{
			// Stored by reference without copying, unlike SetDataInformation; settings and station
			// arrays stay as they were.
			m_abyOutputData = abyCommand;
		}
	}
}
