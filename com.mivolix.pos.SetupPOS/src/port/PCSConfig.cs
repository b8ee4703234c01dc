/*
 * Wraps the native SetupPOS_PCSConfig.dll port-configuration API for managed callers. A PCSConfig
 * instance initializes the library in its constructor and remembers a service URL. It then passes
 * that URL as the first argument of each later enumerate, add, delete, get, set or delete-setting
 * call. Every wrapper turns a nonzero native return into a PCSConfigException that carries the raw
 * code, so a caller gets either a value or an exception. Error codes pair a category bit
 * (0x80000000, 0x40000000, 0x20000000 or 0x10000000) with a low detail number, and settings are
 * chosen by the CONFIG_PARAM_ item numbers. PCSPortInfo is a separate holder for one port's name,
 * port type, device type, ID and model name.
 */
using System;
using System.Runtime.InteropServices;

namespace com.mivolix.pos.SetupPOS.port
{
    /// <summary>
    /// SetupPOS のポート設定クラスです。
    /// </summary>
    public class PCSConfig
    {
        #region 定数

        /// <summary>
        /// エラー返却定数
        /// </summary>
        //! <summary><LI>コモンエラー</summary>
		public const int CONFIG_ERR_COMMON = unchecked((int)0x80000000);
        //! <summary><LI>ポートエラー</summary>
		public const int CONFIG_ERR_PORT = 0x40000000;
        //! <summary><LI>設定エラー</summary>
		public const int CONFIG_ERR_CONFIG = 0x20000000;
        //! <summary><LI>ログ出力可能エラー</summary>
		public const int CONFIG_ERR_LOG = 0x10000000;
        //! <summary><LI>成功</summary>
		public const int CONFIG_SUCCESS = 0;
        //! <summary><LI>パラメータエラー</summary>
		public const int CONFIG_ERR_PARAM = unchecked((int)0x80000003);
        //! <summary><LI>メモリ確保不足</summary>
		public const int CONFIG_ERR_MEM_MORE = unchecked((int)0x80000009);
        //! <summary><LI>devservice.exeが見つからない</summary>
		public const int CONFIG_ERR_SERVICE_NOT_FOUND = unchecked((int)0x8000000A);
        //! <summary><LI>devservice.exeがタイムアウト</summary>
		public const int CONFIG_ERR_SERVICE_NO_RESPONSE = unchecked((int)0x8000000D);
        //! <summary><LI>ファイルが見つからない</summary>
		public const int CONFIG_ERR_FILE_NOT_FOUND = 0x20000005;
        //! <summary><LI>設定ファイルアクセス拒否</summary>
		public const int CONFIG_ERR_ACCESS_DENY = 0x20000003;
        //! <summary><LI>設定ファイル書込み中</summary>
		public const int CONFIG_ERR_FILE_USED = 0x20000004;
        //! <summary><LI>ポート追加失敗</summary>
		public const int CONFIG_ERR_ADD_PORT = 0x20000001;
        //! <summary><LI>不正な制御ＩＤ</summary>
		public const int CONFIG_ERR_INVALID_CONTROLID = 0x20000008;
        //! <summary><LI>ポートの設定が見つからない</summary>
		public const int CONFIG_ERR_PORT_CONFIG_NOT_FOUND = 0x2000000B;
        //! <summary><LI>ポートの設定が不正</summary>
		public const int CONFIG_ERR_PORT_CONFIG_INVALID = 0x2000000A;


        /// <summary>
        /// ポート情報定数
        /// </summary>
		/// <remarks>　ポート種類</remarks>
        //! <summary>シリアルポート</summary>
		public const int CONFIG_PARAM_PORT_SERIAL = 0x00000001;
        //! <summary>パラレルポート</summary>
		public const int CONFIG_PARAM_PORT_PARALLEL = 0x00000002;
        //! <summary>USBポート</summary>
		public const int CONFIG_PARAM_PORT_USB = 0x00000003;
        //! <summary>LANポート</summary>
		public const int CONFIG_PARAM_PORT_ETHERNET = 0x00000004;
		//! <summary>Bluetoothポート</summary>
		public const int CONFIG_PARAM_PORT_BLUETOOTH = 0x00000005;

		/// <remarks> パラレルポートドライバー種類</remarks>
        //! <summary>PCSLPTドライバー</summary>
		public const int CONFIG_PARAM_LPTDRIVER_PCSLPT = 0x00000000;
        //! <summary>APIドライバー</summary>
		public const int CONFIG_PARAM_LPTDRIVER_API = 0x00000001;

		/// <remarks>　パリティビット</remarks>
        //! <summary>ノンパリティ</summary>
		public const int CONFIG_PARAM_PARITY_NONE = 0x00000000;
        //! <summary>奇数パリティ</summary>
		public const int CONFIG_PARAM_PARITY_ODD = 0x00000001;
        //! <summary>偶数パリティ</summary>
		public const int CONFIG_PARAM_PARITY_EVEN = 0x00000002;

		/// <remarks>ハンドシェイクステータス</remarks>
        //! <summary>DTR</summary>
		public const int CONFIG_PARAM_HANDSHAKE_DTR = 0x00000000;
        //! <summary>RTS</summary>
		public const int CONFIG_PARAM_HANDSHAKE_RTS = 0x00000001;
        //! <summary>XON/XOFF</summary>
		public const int CONFIG_PARAM_HANDSHAKE_XONXOFF = 0x00000002;

		/// <remarks>　デバイス種類</remarks>
        //! <summary>TM</summary>
		public const int CONFIG_PARAM_DEVICE_TYPE_TM = 0x00000000;
        //! <summary>レジロールプリンタ</summary>
		public const int CONFIG_PARAM_DEVICE_TYPE_RP = 0x00000001;
        //! <summary>IJ-Ticketプリンタ</summary>
		public const int CONFIG_PARAM_DEVICE_TYPE_IJP = 0x00000002;

        /// <summary>
        /// 設定パラメータ定数
        /// </summary>
		/// <remarks>ポートの設定項目</remarks>
        //! <summary>ポート種類</summary>
		public const int CONFIG_PARAM_PORT_TYPE = 0x00000000;
        //! <summary>ポート名</summary>
		public const int CONFIG_PARAM_NAME = 0x00000001;
        //! <summary>デバイス種類</summary>
		public const int CONFIG_PARAM_DEVICE_TYPE = 0x00000002;
        //! <summary>デバイスID</summary>
		public const int CONFIG_PARAM_DEVICE_ID = 0x00000003;
        //! <summary>デバイスモデル名</summary>
		public const int CONFIG_PARAM_MODEL_NAME = 0x00000004;

		/// <remarks>シリアルポートの設定項目</remarks>
        //! <summary>通信速度</summary>
		public const int CONFIG_PARAM_BAUDRATE = 0x00000005;
        //! <summary>通信速度 for RP</summary>
		public const int CONFIG_PARAM_BAUDRATE_RP = 0x00000006;
        //! <summary>データビット</summary>
		public const int CONFIG_PARAM_DATABIT = 0x00000007;
        //! <summary>パリティビット</summary>
		public const int CONFIG_PARAM_PARITY = 0x00000008;
        //! <summary>ストップビット</summary>
		public const int CONFIG_PARAM_STOPBITS = 0x00000009;
        //! <summary>制御手順</summary>
		public const int CONFIG_PARAM_HANDSHAKE = 0x0000000A;
        //! <summary>モデムステータス利用設定</summary>
		public const int CONFIG_PARAM_HANDSHAKE_DM = 0x0000000B;

		/// <remarks>ＵＳＢポートの設定項目</remarks>
        //! <summary>ポートステータス監視時間間隔</summary>
		public const int CONFIG_PARAM_MONITOR_INTERVAL = 0x0000000C;
        //! <summary>USBポートタイムアウト時間</summary>
		public const int CONFIG_PARAM_MONITOR_TIMEOUT = 0x0000000D;
        //! <summary>有線接続時の、直近の通信で電源OFFとみなすまでの回数</summary>
		public const int CONFIG_PARAM_WIRED_POWEROFF_COUNT = 0x0000000E;
        //! <summary>有線接続時の、直近の通信で電源OFFラインとみなすまでの回数</summary>
		public const int CONFIG_PARAM_WIRED_POWEROFFLINE_COUNT = 0x0000000F;
        //! <summary>無線接続時の、直近の通信で電源OFFとみなすまでの回数</summary>
		public const int CONFIG_PARAM_WIRELESS_POWEROFF_COUNT = 0x00000010;
        //! <summary>無線接続時の、直近の通信で電源OFFラインとみなすまでの回数</summary>
		public const int CONFIG_PARAM_WIRELESS_POWEROFFLINE_COUNT = 0x00000011;
        //! <summary>電源チェックタイムアウト時間</summary>
		public const int CONFIG_PARAM_POWEROFF_MONITOR_TIMEOUT = 0x00000012;
        //! <summary>電源OFF判定の状況収集回数</summary>
		public const int CONFIG_PARAM_POWEROFF_MONITOR_COUNT = 0x00000013;
        //! <summary>電源OFF判定の状況取得間隔</summary>
		public const int CONFIG_PARAM_POWEROFF_MONITOR_INTERVAL = 0x00000014;


        #endregion


        #region メソッド

        /// <summary>
        ///  インポートライブラリーです。
        /// </summary>

        [DllImport("SetupPOS_PCSConfig.dll",
		   EntryPoint="CS_InitializePortConfig",
		   CharSet=CharSet.Unicode)]
	    protected static extern Int32 CS_InitializePortConfig(
				string strPCSPath);


        /// <summary>
        /// Count-then-fill entry: EnumPortName calls it first with a null buffer and reads the
        /// element count back from nElementCount[0], then calls it again with a buffer of that
        /// size. With CharSet.Unicode a char array goes to native code as a pinned UTF-16 buffer,
        /// so text the library writes shows up in the managed array even though the parameter is
        /// marked [In].
        /// </summary>
        [DllImport("SetupPOS_PCSConfig.dll",
		   EntryPoint="CS_EnumPortName",
		   CharSet=CharSet.Unicode)]
	    protected static extern Int32 CS_EnumPortName(
                string strServiceURL,
                [In]char[] strEnumPorts, 
                [In][Out]Int32[] nElementCount);


        /// <summary>
        /// Fills a buffer whose size the caller chooses; the one-element array carries that
        /// capacity in and, as AddPort reads it, the new name's length out.
        /// </summary>
        [DllImport("SetupPOS_PCSConfig.dll", 
		   EntryPoint="CS_AddPort",
		   CharSet=CharSet.Unicode)]
        protected static extern Int32 CS_AddPort(
                string strServiceURL, 
                [In]char[] astrNewPortName,
		        [In][Out]Int32[] nElementCount);


        /// <summary>
        /// The port to remove is named by a plain Unicode string, and only the status code comes
        /// back.
        /// </summary>
        [DllImport("SetupPOS_PCSConfig.dll", 
		   EntryPoint="CS_DeletePort",
		   CharSet=CharSet.Unicode)]
        protected static extern Int32 CS_DeletePort(
                string strServiceURL,
		        string strDelPortName);


        /// <summary>
        /// The one-element anValue array acts as an out pointer; the library's numeric result is
        /// read from anValue[0].
        /// </summary>
        [DllImport("SetupPOS_PCSConfig.dll", 
		   EntryPoint="CS_GetPortConfigNumber",
		   CharSet=CharSet.Unicode)]
	    protected static extern Int32 CS_GetPortConfigNumber(
                string strServiceURL,
                string strPortName,
		        Int32 nConfigName,
		        [Out]Int32[] anValue);


        /// <summary>
        /// Uses the same count-then-fill protocol as CS_EnumPortName, and GetPortConfigString calls
        /// it twice: first with a null buffer to get the size, then with a buffer of that size.
        /// </summary>
        [DllImport("SetupPOS_PCSConfig.dll", 
		   EntryPoint="CS_GetPortConfigString",
		   CharSet=CharSet.Unicode)]
        protected static extern Int32 CS_GetPortConfigString(
                string strServiceURL, 
                string strPortName,
		        Int32 nConfigName, 
                [Out]char[] astrValue,
		        [In][Out]Int32[] nElementCount);


        /// <summary>
        /// The number and string setters share one shape: service URL, port name, CONFIG_PARAM_
        /// item number and new value.
        /// </summary>
        [DllImport("SetupPOS_PCSConfig.dll", 
		   EntryPoint="CS_SetPortConfigNumber",
		   CharSet=CharSet.Unicode)]
        protected static extern Int32 CS_SetPortConfigNumber(
                string strServiceURL,
                string strPortName,
                Int32 nConfigName, 
                Int32 nValue);


        /// <summary>
        /// String counterpart of CS_SetPortConfigNumber; the value is marshalled as a UTF-16
        /// string.
        /// </summary>
        [DllImport("SetupPOS_PCSConfig.dll", 
		   EntryPoint="CS_SetPortConfigString",
		   CharSet=CharSet.Unicode)]
	    protected static extern Int32 CS_SetPortConfigString(
                string strServiceURL,
                string strPortName,
                Int32 nConfigName,
                string strValue);


        /// <summary>
        /// Removes one setting item, chosen by nConfigName, from the named port rather than
        /// removing the port itself.
        /// </summary>
        [DllImport("SetupPOS_PCSConfig.dll", 
		   EntryPoint="CS_DeletePortConfig",
		   CharSet=CharSet.Unicode)]
        protected static extern Int32 CS_DeletePortConfig(
                string strServiceURL, 
                string strPortName,
		        Int32 nConfigName);

		#region メンバ変数

		/// <summary>
		/// Service URL given to every native call after the constructor; it is read at each call,
		/// so SetServiceURL affects only operations made after it.
		/// </summary>
		private string m_strServiceURL = "";

		#endregion
		
		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>
		/// ポート設定を初期化します。
		/// </remarks>
		public PCSConfig() 
		{
			// ポート設定の初期化を行います。
			Int32 iRet = CS_InitializePortConfig(""); // 起動時にインストールされている場所を取る。

			// 正常に処理ができないとき例外を投げる。
			if (iRet != PCSConfig.CONFIG_SUCCESS) {
				// A constructor that throws leaves the caller no object, so a failed library
				// initialization shows up only as this exception with the native code.
				throw new PCSConfigException(iRet);
			}
		}

		#endregion

		/// <summary>
		/// サービスURLを指定します。
		/// </summary>
		/// <param name="strServiceURL"> サービスURL</param>
		public void SetServiceURL(string strServiceURL) 
		{
			// No check is made here; the value is stored exactly as given and used by the next
			// native call.
			m_strServiceURL = strServiceURL;
		}

		/// <summary>
		/// サービスURLを返却します。
		/// </summary>
		/// <returns> サービスURL</returns>
		public string GetServiceURL() 
		{
			// Returns whatever SetServiceURL last stored, or the field's initial value if it was
			// never called.
			return m_strServiceURL;
		}


		/// <summary>
		/// ポート名の一覧を返却します。
		/// </summary>
		/// <returns> ポート名の一覧</returns>
		/// <exception cref="PCSConfigException">CS_EnumPortNameが失敗した場合。</exception>
        public string EnumPortName()
        {
            // 初期値入力
            Int32[] iArray = new Int32[1];
            // A null buffer makes the first call a size query; only iArray[0] is read back from
            // it.
            char[] iPortArray = null;

            // 要素数を求める

            Int32 iRet = CS_EnumPortName(
                    m_strServiceURL,
                    iPortArray,
                    iArray);

            // 正常に処理できないときは、失敗を返却

            if (iRet != PCSConfig.CONFIG_SUCCESS)
            {
                // A failed size query throws before any buffer is allocated.
                throw new PCSConfigException(iRet);
            }

            // 要素数がゼロは、ポートが存在しない

            if (iArray[0] == 0)
            {
                // A count of zero means there is nothing to list, and it is reported as an empty
                // string rather than an exception.
                return "";
            }

            // 要素数が取れたら、バッファーを確保して、正式取得

            iPortArray = new char[iArray[0]];

            // 正式取得
            iRet = CS_EnumPortName(
                            m_strServiceURL,
                            iPortArray,
                            iArray);

            // 正常に処理できないときは、失敗を返却

            if (iRet != PCSConfig.CONFIG_SUCCESS)
            {
                // A failure of the filling call also throws, even when the size query succeeded.
                throw new PCSConfigException(iRet);
            }

            // The string spans the whole buffer sized by the first call; whatever the second call
            // writes back to iArray[0] is not used. A first-call count of 12 gives a 12-character
            // string, which includes any separators or terminators the library put in those 12
            // slots.
            return new string(iPortArray, 0, iPortArray.Length);
        }
		#region ポート情報設定・取得
		
		/// <summary>
		/// ポートを追加します。
		/// </summary>
		/// <returns> 新ポート名</returns>
		/// <exception cref="PCSConfigException">CS_AddPortが失敗した場合。</exception>
		public string AddPort() 
		{
            // A fixed 64-character capacity is used with no size query first, unlike EnumPortName
            // and GetPortConfigString.
            Int32 iSize = 64; // とりあえず大きめに設定しておく。当然、対応されていないモジュールに注意。
	        // The one-element array sends the capacity in and receives the written name length
	        // back.
	        Int32[] aiElements = new Int32[]{iSize};
            // The buffer length must match aiElements[0] so that the library is told the real
            // capacity.
            char[] pchNewPort = new char[iSize];

			// 正式取得
			Int32 iRet = CS_AddPort(
                            m_strServiceURL, 
                            pchNewPort,
			                aiElements);
            
			// 正常に処理できないときは、失敗を返却
			if (iRet != PCSConfig.CONFIG_SUCCESS) {
				// On failure no name is returned, and the exception carries the native code.
				throw new PCSConfigException(iRet);
			}

			// Only the first aiElements[0] characters become the name; if the library writes back
			// 5, a 5-character string is returned and the rest of the 64-slot buffer is dropped. A
			// returned length above 64 would make this string constructor throw
			// ArgumentOutOfRangeException.
			return new string(pchNewPort, 0, aiElements[0]);
		}

        /// <summary>
		/// ポートを削除します。
		/// </summary>
		/// <param name="strDelPortName"> 削除するポート名</param>
		/// <exception cref="PCSConfigException">CS_DeletePortが失敗した場合。</exception>
		public void DeletePort(string strDelPortName) 
		{
			// ポート削除処理実行

			Int32 iRet = CS_DeletePort(
                            m_strServiceURL, 
		                    strDelPortName);

			// 正常に処理できないときは、失敗を返却
			if (iRet != PCSConfig.CONFIG_SUCCESS) {
				// Returns nothing on success; any nonzero native status becomes an exception.
				throw new PCSConfigException(iRet);
			}
		}

		#endregion

		#region デバイス情報読み込み・書き込み


		/// <summary>
		/// 指定した項目の情報を取得します。
		/// </summary>
		/// <remarks>
		/// 値を返却値で返却します。
		/// </remarks>
		/// <param name="strPortName"> ポート名</param>
		/// <param name="nConfigName"> 設定パラメータ定数(CONFIG_PARAM_XXXX)</param>
		/// <returns> 設定値</returns>
		/// <exception cref="PCSConfigException">CS_GetPortConfigNumberが失敗した場合。</exception>
		public Int32 GetPortConfigNumber(string strPortName, Int32 nConfigName) 
		{
			// 指定したポートの指定した項目の値を取得し、値を返却する。
			int[] iValue = new int[1];
			// nConfigName picks the item, and the library writes its numeric value into the single
			// slot of iValue.
			Int32 iRet = CS_GetPortConfigNumber(
                                m_strServiceURL,
                                strPortName, 
                                nConfigName, 
                                iValue);

			// 正常に処理できないときは、失敗を返却
			if (iRet != PCSConfig.CONFIG_SUCCESS) {
				// Throws before iValue is read, so a failed read never returns the array's zero
				// default.
				throw new PCSConfigException(iRet);
			}

			// Returns the one element the native call filled; what the number means depends on the
			// item chosen by nConfigName.
			return iValue[0];
		}


		/// <summary>
		///	指定した項目の情報を取得します。
		/// </summary>
		/// <remarks>
		/// 値を返却値で返却します。
		/// </remarks>
		/// <param name="strPortName"> ポート名</param>
		/// <param name="nConfigName"> 設定パラメータ定数(CONFIG_PARAM_XXXX)</param>
		/// <returns> 設定値</returns>
		/// <exception cref="PCSConfigException">CS_GetPortConfigStringが失敗した場合。</exception>
		public string GetPortConfigString(string strPortName, Int32 nConfigName) 
		{
			// 初期値入力
			Int32[] iArray = new Int32[1];
            // A null buffer turns the first CS_GetPortConfigString call into a size query, as in
            // EnumPortName.
            char[] szValue = null;

			// 要素数を求める
			Int32 iRet = CS_GetPortConfigString(
                                m_strServiceURL, 
                                strPortName,
			                    nConfigName, 
                                szValue,
			                    iArray);

			// 正常に処理できないときは、失敗を返却
			if (iRet != PCSConfig.CONFIG_SUCCESS) {
				// Any nonzero status from the size query throws before a buffer is allocated.
				throw new PCSConfigException(iRet);
			}

			// 要素数がゼロは、値が存在しない
			if (iArray[0] == 0) 
			{
				// A zero count is the only case that returns an empty string without a second
				// native call.
				return "";
			}

			// 要素数が取れたら、バッファーを確保して、正式取得

			szValue = new char[iArray[0]];

			// 正式取得
			iRet = CS_GetPortConfigString(
                                m_strServiceURL,
                                strPortName, 
                                nConfigName, 
                                szValue,
				                iArray);

			// 正常に処理できないときは、失敗を返却
			if (iRet != PCSConfig.CONFIG_SUCCESS) {
				// The filling call can fail on its own after a successful size query, and that
				// failure throws too.
				throw new PCSConfigException(iRet);
			}

			// The one-argument string constructor takes the whole buffer, so a size-query count of
			// 8 gives an 8-character string that includes any terminator the library wrote inside
			// those 8 slots.
			return new string(szValue);
		}


		/// <summary>
		/// 指定した項目の情報を設定します。
		/// </summary>
		/// <remarks>
		/// 書き込み値を設定値に設定します。
		/// </remarks>
		/// <param name="strPortName"> ポート名</param>
		/// <param name="nConfigName"> 設定パラメータ定数(CONFIG_PARAM_XXXX)</param>
		/// <param name="nValue"> 設定値</param>
		/// <exception cref="PCSConfigException">CS_SetPortConfigNumberが失敗した場合。</exception>
		public void SetPortConfigNumber(string strPortName, 
			Int32 nConfigName, 
			Int32 nValue) 
		{
			// ポート名と一致するポートに、指定した項目の値を設定する。
			Int32 iRet = CS_SetPortConfigNumber(
                                m_strServiceURL,
                                strPortName, 
                                nConfigName, 
                                nValue);

			// 正常に処理できないときは、失敗を返却
			if (iRet != PCSConfig.CONFIG_SUCCESS) {
				// Nothing is read back on success; callers who need the stored value must call
				// GetPortConfigNumber.
				throw new PCSConfigException(iRet);
			}
		}


		/// <summary>
		///	指定した項目の情報を設定します。
		/// </summary>
		/// <remarks>
		/// 書き込み値を設定値に設定します。
		/// </remarks>
		/// <param name="strPortName"> ポート名</param>
		/// <param name="nConfigName"> 設定パラメータ定数(CONFIG_PARAM_XXXX)</param>
		/// <param name="strValue"> 設定値</param>
		/// <exception cref="PCSConfigException">CS_SetPortConfigStringが失敗した場合。</exception>
		public void SetPortConfigString(string strPortName, 
			Int32 nConfigName, 
			string strValue) 
		{
			// ポート名と一致するポートに、指定した項目の値を設定する。
			Int32 iRet = CS_SetPortConfigString(
                            m_strServiceURL,
                            strPortName,
			                nConfigName,
                            strValue);

			// 正常に処理できないときは、失敗を返却
			if (iRet != PCSConfig.CONFIG_SUCCESS) {
				// As with the number setter, success returns nothing and any nonzero status throws
				// with the native code.
				throw new PCSConfigException(iRet);
			}
		}

        /// <summary>
        /// 指定した項目の情報を削除します。
        /// </summary>
        /// <param name="strPortName"> ポート名</param>
        /// <param name="nConfigName"> 設定パラメータ定数(CONFIG_PARAM_XXXX)</param>
        /// <exception cref="PCSConfigException">CS_DeletePortConfigが失敗した場合。</exception>
        public void DeletePortConfig(string strPortName, Int32 nConfigName)
        {
            // Sends the request through the current service URL; only the single item chosen by
            // nConfigName is targeted.
            Int32 iRet = CS_DeletePortConfig(
                                m_strServiceURL,
                                strPortName,
                                nConfigName);

            // 正常に処理できないときは、失敗を返却
            if (iRet != PCSConfig.CONFIG_SUCCESS)
            {
                // A nonzero status throws; no other result is reported.
                throw new PCSConfigException(iRet);
            }
        }


		#endregion
		#endregion
    }


	/// <summary>
	/// PCSConfig.NETの戻り値保持用
	/// </summary>
	/// <remarks>
	/// インスタンス生成時に戻り値を渡します。
	/// </remarks>
	public class PCSConfigException : Exception
	{
		/// <summary>
		/// エラーコード
		/// </summary>
		private Int32	m_unErrorCode;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>
		/// インスタンス生成時にエラーコードを受け取ります。
		/// </remarks>
		/// <param name="unErrorCode"> エラーコード</param>
		public PCSConfigException(Int32 unErrorCode) 
		{
			// Keeps the raw native status, and no message is passed to the base Exception, so this
			// code is the only detail. Callers can test its category bits: for example, 0x8000000A
			// (CONFIG_ERR_SERVICE_NOT_FOUND) AND CONFIG_ERR_COMMON is nonzero, and 0x20000005
			// (CONFIG_ERR_FILE_NOT_FOUND) AND CONFIG_ERR_CONFIG is nonzero.
			m_unErrorCode = unErrorCode;
		}
        
		/// <summary>
		/// エラーコードを返却します。
		/// </summary>
		/// <returns> エラーコード</returns>
		public Int32 GetErrorCode() 
		{
			// Returns the stored code unchanged; any code with the 0x80000000 bit set, such as
			// CONFIG_ERR_PARAM, reads as a negative Int32.
			return m_unErrorCode;
		}
	}

	/// <summary>
	/// ポート情報を保持するクラスです。
	/// </summary>
	/// <remarks>
	/// ポート名、種類、モデル名を保持し、アクセスメソッドを持ちます。
	/// </remarks>
	internal class PCSPortInfo  
	{
		#region メンバ変数
		
		/// <summary>ポート種類</summary>
		protected	int m_iPortType = -1;

		/// <summary>デバイス種類</summary>
		protected	int m_iDeviceType = -1;

		/// <summary>デバイスID</summary>
		protected	int m_iDeviceID = -1;

		/// <summary>デバイスモデル名</summary>
		protected	string m_strModelName;

		/// <summary>ポート名</summary>
		protected	string m_strPortName;

		#endregion


		#region 定数
		
		/// <summary>シリアルポート</summary>
		internal const int PORTTYPE_SERIAL		= 1;

		/// <summary>パラレルポート</summary>
		internal const int PORTTYPE_PARALLEL	= 2;

		/// <summary>ＵＳＢポート</summary>
		internal const int PORTTYPE_USB			= 3;

		/// <summary>LANポート</summary>
		internal const int PORTTYPE_ETHERNET	= 4;

		#endregion 


		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>
		/// 初期化して、アクセスメソッドを呼ぶことで値を返却
		/// </remarks>
		/// <param name="strPortName"> ポート名</param>
		/// <param name="iPortType"> ポート種類(PORTTYPE_XXXX)</param>
		/// <param name="iDeviceType"> デバイス種類(TYPE_XXX)</param>
		/// <param name="iDeviceID"> デバイスID</param>
		/// <param name="strModelName"> デバイスモデル名</param>
		public PCSPortInfo(string strPortName, int iPortType, int iDeviceType, int iDeviceID, string strModelName)
		{
			// The constructor copies each argument into its field without range checks, replacing
			// the -1 defaults set by the field initializers. The PORTTYPE_ values 1 to 4 equal
			// CONFIG_PARAM_PORT_SERIAL through CONFIG_PARAM_PORT_ETHERNET, and this class defines
			// no PORTTYPE_ constant for the Bluetooth value 5.
			m_iPortType		= iPortType;
			m_iDeviceType		= iDeviceType;
			m_iDeviceID		= iDeviceID;
			m_strModelName	= strModelName;
			m_strPortName		= strPortName;
		}

		#endregion

		#region アクセスメソッド

		/// <summary>
		/// プロパティです。
		/// </summary>
		/// <returns> ポート種類</returns>
		public	int		PortType	
		{
			// The getter and setter read and write the field directly, so the port type can change
			// after construction without any validation.
			get{return (m_iPortType);}
			set{m_iPortType = value;}
		}

		/// <summary>
		/// プロパティです。
		/// </summary>
		/// <returns> デバイス種類</returns>
		public	int		DeviceType	
		{
			// The device type is stored as given; the device kinds in PCSConfig are numbered 0 to
			// 2, but nothing here enforces that range.
			get{return (m_iDeviceType);}
			set{m_iDeviceType = value;}
		}

		/// <summary>
		/// プロパティです。
		/// </summary>
		/// <returns> デバイスID</returns>
		public	int		DeviceID	
		{
			// Returns the stored ID unchanged; the setter accepts any int.
			get{return (m_iDeviceID);}
			set{m_iDeviceID = value;}
		}

		/// <summary>
		/// プロパティです。
		/// </summary>
		/// <returns> デバイスモデル名</returns>
		public	string	ModelName
		{
			// May return null if the constructor or the setter was given null, because no default
			// is assigned.
			get{return (m_strModelName);}
			set{m_strModelName = value;}
		}

		/// <summary>
		/// プロパティです。
		/// </summary>
		/// <returns> ポート名</returns>
		public	string	PortName	
		{
			// The port name is stored as given, with the same null behaviour as ModelName.
			get{return (m_strPortName);}
			set{m_strPortName = value;}
		}

		#endregion
	}
}
