using System;

namespace jp.co.mivolix.pos.comm.v3_0001 {
	/// <summary>
	/// 各ポート用入出力クラスが共通で所有する情報を設定するクラス
    /// <para>主に型を問わずに使用できるメソッド達が実装されています。</para>
	/// </summary>
	public abstract class CommonPortIO : BasePortIO {
	
		/// <summary>
		/// デバイスを初期化する
		/// </summary>
		/// <param name="pii">タイプ判定済みのポートパラメータクラス<br/></param> 
		/// <exception cref="CommControlException">CommControlException ポートのオープンに失敗。選択したポート名が存在しない<br/>
		/// ポート名が存在しない、不正なパラメータ指定<br/></exception>
		/// <seealso cref="PortInitStruct"/>
		/// <seealso cref="ParallelInitStruct"/>
		/// <seealso cref="SerialInitStruct"/>
		/// <seealso cref="USBInitStruct"/>
        /// <seealso cref="Term"/>
        public abstract void Init(PortInitStruct pii);

		/// <summary>
		/// ポートを開く
		/// </summary>
		/// <exception cref="CommControlException">CommControlException ポートのオープンに失敗した<br/></exception>
		/// <seealso cref="PortClose"/>
		public abstract void PortOpen();

		/// <summary>
		/// ポートを閉じる
		/// </summary>
		/// <exception cref="CommControlException">CommControlException ポートを閉じるのに失敗した<br/></exception>
		/// <seealso cref="PortOpen"/>
		public abstract void PortClose();

		/// <summary>
		/// ポートの再接続処理
		/// </summary>
		/// <exception cref="CommControlException">CommControlException 既に open されているので open できない<br/>
		/// 初期化されていないので open できない<br/>
		/// ポート名が間違っている<br/>
		/// 重複している初期情報指定（フロー制御、セレクト信号など）<br/>
		/// その他、ポートのオープンに失敗しました<br/></exception>
		/// <seealso cref="PortOpen"/>
		/// <seealso cref="PortClose"/>
		public abstract void PortReconnect();

		/// <summary>
		/// 通信ポートをリセットする
		/// </summary>
		/// <exception cref="CommControlException">CommControlException ポートを開いていない<br/>
		/// 割り当てられたリソースを解放できない<br/></exception>
		public abstract void PortReset();

		/// <summary>
		/// 指定したデータを書き込む
		/// </summary>
        /// <param name="abyData">書き込みデータ<br/></param> 
        /// <param name="iOffset">書き込みデータのインデックスオフセット<br/></param> 
        /// <param name="iOutputLength">出力する長さ<br/></param> 
        /// <exception cref="CommControlException">CommControlException 出力データが指定されていない<br/>
        /// 書き込みに失敗<br/>
        /// 書込みデータを配置したバッファが不正<br/>
		/// I/Oがnullになっているのでnullパラメーターが指定された<br/></exception>
        /// <seealso cref="PortRead"/>
        public abstract int PortWrite(byte[] abyData, int iOffset, int iOutputLength);

        /// <summary>
        /// 書き込みの為のタイムアウト指定
        /// </summary>
        /// <param name="abyData">送信するデータ<br/></param> 
        /// <param name="iOffset">送信データのオフセット<br/></param> 
        /// <param name="iOutputLength">送信データ長<br/></param>
        /// <param name="iTimeout">送信タイムアウト値<br/></param>
        /// <returns>送信に成功した長さ</returns>
        /// <exception cref="CommControlException">送信に失敗した場合発生する<br/></exception>
        public abstract int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout);

        /// <summary>
        /// Output属性でポートに送信する。
        /// </summary>
        /// <param name="abyData">送信するデータ<br/></param> 
        /// <param name="iOffset">送信データのオフセット<br/></param> 
        /// <param name="iOutputLength">送信データ長（送信したいデータ長）<br/></param>
        /// <param name="iMaxOutputSize">送信データバッファの最大長（0で送信データ長）<br/></param>
        /// <param name="iTimeout">送信タイムアウト値<br/></param>
        /// <returns>送信に成功した長さ</returns>
        /// <exception cref="CommControlException">送信に失敗した場合発生する<br/></exception>
        public virtual int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iMaxOutputSize, int iTimeout) {
            // iMaxOutputSize and iTimeout are ignored here. A subclass must override this method
            // to take them into account.
            return this.PortWrite(abyData, iOffset, iOutputLength);
        }

		/// <summary>
		/// 指定したデータを読み込む
		/// </summary>
        /// <param name="abyDataBuffer">読み込みデータを受け取る領域<br/></param> 
        /// <param name="iLength">受け取れる長さ<br/></param> 
        /// <returns>受け取った長さ(EOF の場合は0)</returns> 
        /// <exception cref="CommControlException">CommControlException 入力データを受け取る領域が指定されていない<br/>
		/// 読み込みに失敗した<br/>
        /// 読み込みデータを配置したバッファが不正<br/></exception>
        /// <seealso cref="PortWrite"/>
        public abstract int PortRead(byte[] abyDataBuffer, int iLength);

        /// <summary>
        /// 読み込みの為のタイムアウト指定
        /// </summary>
        /// <param name="abyDataBuffer">受信データバッファ<br/></param>
        /// <param name="iLength">受信要求データ長<br/></param>
        /// <param name="iTimeout">受信タイムアウト値<br/></param>
        /// <returns>受信完了データ長、Timeout発生時は読み込んだ分まで（0～）</returns>
        /// <exception cref="CommControlException">受信に失敗した場合発生する<br/></exception>
        public abstract int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout);

		/// <summary>
		/// データをクリアする
		/// <para>iClearに設定された内容により次のクリアを行います</para>
        /// <para>JPOS_PC_RCV_CLEAR：受信データクリア</para>
        /// <para>JPOS_PC_TRANS_CLEAR：送信データクリア</para>
		/// </summary>
		/// <param name="iClear">処理識別子<br/></param> 
		/// <exception cref="CommControlException">CommControlException 既にオープン済み<br/>
		/// ポートを開いていない<br/>
		/// I/Oがnullになっているのでnullパラメーターが指定された<br/>
		/// パラメータ指定エラー<br/>
		/// その他、エラー<br/></exception>
		public abstract void PortClear(int iClear);
	
		/// <summary>
		/// 制御情報を書き込む （ブレーク送出・通信パラメータ設定）
		/// </summary>
		/// <param name="cis">デバイス制御情報クラス<br/></param> 
		/// <exception cref="CommControlException">CommControlException ポートが開いていない<br/>
		/// 入力I/Oがnullになっているのでnullパラメーターが指定された<br/>
		/// パラメータ指定エラー<br/>
		/// 書き込みに失敗した<br/>
		/// 初回のデータ書込みに失敗した<br/>
		/// その他、エラー<br/></exception>
		/// <seealso cref="CommonIOStruct"/>
		public abstract void PortIoControl(CommonIOStruct cis);

        /// <summary>
        /// 電源状態問合せ
        /// </summary>
        /// <param name="iFlow">利用するフローコントロール<br/></param>
        /// <returns>JPOS_PC_RS_PWR_OFF：電源OFF<br/>JPOS_PC_RS_PWR_ON：電源ON</returns>
        /// <exception cref="CommControlException">初期化されていない<br/>
        /// ポート一覧にデバイスが存在していない<br/></exception>
        public virtual int CheckPowerStatus(int iFlow) {
            // The open check comes first, so a closed port reports error 4 even when iFlow is
            // invalid.
            this.CheckOpenPort();

            switch (iFlow) {
                // Only flow values 0 to 2 are accepted here; any other value gives error 8
                // (illegal parameter).
                case 0:
                case 1:
                case 2:
                    break;
                default:
                    this.ThrowCommException(CommControlConst.PORT_ERROR_PARAM);
                    break;
            }

            return this.CheckPowerStatus();
        }

		/// <summary>
		/// 電源状態問合せ
		/// </summary>
		/// <returns>JPOS_PC_RS_PWR_OFF：電源OFF<br/>JPOS_PC_RS_PWR_ON：電源ON</returns>
		public abstract int CheckPowerStatus();

		/// <summary>
		/// ポート状態取得
		/// </summary>
		/// <returns>JPOS_PC_IRRE_UNKNOWN：通信ポートに接続したデバイスからビジー・エラーを検出していない<br/>
		/// JPOS_PC_IRRE_ASSERT：通信ポートに接続したデバイスからビジー・エラーを検出しました<br/>
		/// JPOS_PC_IRRE_NEGATE：通信ポートに接続したデバイスからビジー・エラーを検出していません</returns>
        /// <exception cref="CommControlException">初期化されていない<br/><br/>ポート一覧にデバイスが存在していない<br/></exception>
		public abstract int CheckPortStatus();


        /// <summary>
        /// Flow Controlの設定
        /// </summary>
        /// <param name="iFlow">利用するフローコントロール<br/>JPOS_PC_FLOW_NONE：フロー制御なし<br/>JPOS_PC_FLOW_XONXOFF：XON/XOFF制御<br/>JPOS_PC_FLOW_RTSCTS：RTS/CTS制御<br/>JPOS_PC_FLOW_ENQACK：ENQ/ACK制御
        /// <br/></param>
        /// <exception cref="CommControlException">CommControlException 未初期化状態<br/>既にオープン済み<br/>プラットフォームが指定したフロー制御をサポートしていない<br/>指定したフロー制御を設定できない<br/>フロー制御に指定した値が USB_FLOW_NONE です<br/></exception>
        public abstract void SetFlowType(int iFlow);

        /// <summary>
        /// Flow Controlの取得
        /// </summary>
        /// <returns>JPOS_PC_FLOW_NONE：フロー制御なし<br/>JPOS_PC_FLOW_XONXOFF：XON/XOFF制御<br/>JPOS_PC_FLOW_RTSCTS：RTS/CTS制御<br/>JPOS_PC_FLOW_ENQACK：ENQ/ACK制御</returns>
		public abstract int GetFlowType();

		/// <summary>
		/// 電源状態取得権取得
		/// </summary>
		/// <returns>1：取得可能<br/>0：取得不可能</returns>
		public abstract int GetCapPowerStatus();


        /// <summary>
        /// フロー制御設定取得
        /// </summary>
        /// <returns>JPOS_PC_FLOW_NONE：フロー制御なし<br/>JPOS_PC_FLOW_XONXOFF：XON/XOFF制御<br/>JPOS_PC_FLOW_RTSCTS：RTS/CTS制御<br/>JPOS_PC_FLOW_ENQACK：ENQ/ACK制御<br/></returns>
        public abstract int GetFlowControl();


		/// <summary>
		/// 初期化されているかどうか
		/// <para>
		/// 不正にデバイスにアクセスしようとした時に
		/// 投げられるCommunicationException用のメッセージを作成します。
		/// </para>
		/// </summary>
		/// <exception cref="CommControlException">CommControlException 未初期化状態<br/></exception>
		protected virtual void CheckInitialize() {
			// Error 2 means not initialized; every port operation that runs CheckOpenPort reaches
			// this check first.
			if (!m_bInitialize) {
				ThrowCommException(CommControlConst.PORT_ERROR_NOT_INITIALIZED);
			}
		}

		/// <summary>
        /// ポートが開いているかどうか
		/// <para>
		/// 不正にデバイスにアクセスしようとした時に
		/// 投げられるCommunicationException用のメッセージを作成します。
		/// </para>
		/// </summary>
		/// <exception cref="CommControlException">CommControlException 未初期化状態<br/>
		/// ポートを開いていない<br/></exception>
		protected virtual void CheckOpenPort() {
			// The initialization check runs before the open check, so an uninitialized port
			// reports error 2, not 4.
			CheckInitialize();
			if (!m_bOpen) {
				ThrowCommException(CommControlConst.PORT_ERROR_NOT_OPEN);
			}
		}

        /// <summary>
        /// 共通初期化パラメータの適用
        /// </summary>
        /// <param name="pii">ポートパラメータクラス</param>
        protected virtual void InitializeCommonSettings(PortInitStruct pii) {
            //通信ポートの初期化
            this.m_strPortName = pii.GetPortName();
            // All values are copied before validation, so on failure the fields are left partly
            // overwritten with the rejected settings.
            this.m_iOutputBufferSize = pii.GetOutputBufferSize();
            this.m_iInputBufferSize = pii.GetInputBufferSize();
            this.m_iOutputTimeout = pii.GetOutputTimeout();
            this.m_iInputTimeout = pii.GetInputTimeout();
            this.m_strDeviceID = pii.GetDeviceID();

            // A null or empty port name is reported as error 7 (illegal init contents), not as
            // error 3.
            if ((this.m_strPortName == null) || (this.m_strPortName.Equals(""))) {
                this.ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
            }

            // A buffer size must be at least 1, while a timeout of 0 is allowed; for example,
            // buffer 0x1000 with timeout 0 passes.
            if ((this.m_iOutputBufferSize <= 0) || (this.m_iInputBufferSize <= 0) || (this.m_iOutputTimeout < 0) || (this.m_iInputTimeout < 0)) {
                this.ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
            }

            // The sign of the read interval sets the flag; the interval itself is not stored in
            // this class.
            if (pii.GetReadThreadInterval() < 0) {
                m_bSleepRead = true;
            } else {
                m_bSleepRead = false;
            }

            // A null or empty device ID gives an empty array, never null, so callers can loop over
            // it without a null check.
            if ((this.m_strDeviceID == null) || (this.m_strDeviceID.Length == 0)) {
                this.m_aiDeviceIDs = new int[0];
            } else {
                // Parsed as a comma-separated list; for example, "1,2,3" gives {1, 2, 3}. An empty
                // item such as "1,,2" fails to parse and raises error 7.
                string[] strList = this.m_strDeviceID.Split(',');
                this.m_aiDeviceIDs = new int[strList.Length];

                for (int i = 0; i < strList.Length; i++) {
                    try {
                        // Int32.Parse allows leading and trailing spaces, so " 5" parses; text
                        // that is not a number or is out of range is reported as error 7.
                        this.m_aiDeviceIDs[i] = Int32.Parse(strList[i]);
                    } catch {
                        this.ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
                    }
                }
            }
        }

		/// <summary>
		/// CommunicationExceptionを投げる
		/// </summary>
		/// <param name="iError">エラー番号</param>
		/// <exception cref="CommControlException">全ての処理、メソッドで生成した例外</exception>
		protected virtual void ThrowCommException(int iError) {
			ThrowCommException(iError, GetErrorCodeString(iError));
		}

		/// <summary>
		/// CommunicationExceptionを投げる
		/// </summary>
		/// <param name="iError">エラー番号</param>
		/// <param name="strMessage">エラーメッセージ</param>
		/// <exception cref="CommControlException">全ての処理、メソッドで生成した例外</exception>
		protected virtual void ThrowCommException(int iError, string strMessage) {
			throw new CommControlException(iError, strMessage);
		}

		/// <summary>
		/// エラーメッセージを返す
		/// </summary>
		/// <param name="iError">エラー番号</param>
		/// <returns>エラーメッセージ</returns>
		protected virtual string GetErrorCodeString(int iError) {
			// An unknown code falls back to its own number as text; for example, 10 gives "10".
			string strErrorString = iError.ToString();

			switch (iError) {
				case CommControlConst.PORT_ERROR_INITIALIZED:
					strErrorString = "It had already been initialized.";
					break;
				case CommControlConst.PORT_ERROR_NOT_INITIALIZED:
					strErrorString = "It is not initialized.";
					break;
				case CommControlConst.PORT_ERROR_NOT_OPEN:
					strErrorString = "The port is not open.";
					break;
				case CommControlConst.PORT_ERROR_BADPORT:
					strErrorString = "The port name is illegal.";
					break;
				case CommControlConst.PORT_ERROR_ALREADYOPEN:
					strErrorString = "The port is already open.";
					break;
				case CommControlConst.PORT_ERROR_PORTUSED:
					strErrorString = "The port is being used by the other system.";
					break;
				case CommControlConst.PORT_ERROR_STREAM:
					strErrorString = "Failed in the acquisition of the input/output stream.";
					break;
				case CommControlConst.PORT_ERROR_INIT_INFO:
					strErrorString = "The contents of the initialization information class are illegal.";
					break;
				case CommControlConst.PORT_ERROR_PARAM:
					strErrorString = "The parameter is illegal.";
					break;
				case CommControlConst.PORT_ERROR_NOTSUPPORT:
					strErrorString = "The setting is not supported.";
					break;
			}

			return strErrorString;
		}

		/// <summary>
		/// オープン中であった場合、通信ポートを閉じてリソースを解放する。
		/// 初期化していない場合、内部的に保持しているリソースを解放する。
		/// </summary>
		public virtual void Term() {
			// Close errors are swallowed so that Term always completes; when the port is not open,
			// nothing is done.
			if (m_bOpen) {
				try {
					PortClose();
				} catch (Exception) { }
			}
		}

        /// <summary>
        /// オープン状態の取得
        /// </summary>
        /// <returns>true : オープン中、 false : オープンしていない</returns>
        public virtual bool IsPortOpen() {
            return m_bOpen;
        }

        /// <summary>
        /// ポート名の取得
        /// </summary>
        /// <returns>ポート名</returns>
        public virtual string GetPortName() {
            return m_strPortName;
        }

        /// <summary>
        /// デバイスが初期化済みかどうかのチェック結果
        /// </summary>
        protected bool m_bInitialize = false;

        /// <summary>
        /// オープン状態
        /// </summary>
        protected volatile bool m_bOpen = false;

		/// <summary>
		/// ポート名
		/// </summary>
		protected string m_strPortName = "";

		/// <summary>
		/// 出力バッファ容量
		/// </summary>
		protected int m_iOutputBufferSize = 0x1000;/*DEFAULT*/

		/// <summary>
		/// 入力バッファ容量
		/// </summary>
		protected int m_iInputBufferSize = 0x1000;/*DEFAULT*/

        /// <summary>
        /// Output時のTimeout時間
        /// </summary>
        protected int m_iOutputTimeout = 100;/*DEFAULT*/

        /// <summary>
        /// Input時のTimeout時間
        /// </summary>
        protected int m_iInputTimeout = 100;/*DEFAULT*/

        /// <summary>
        /// Output Queueが空で無いときのQueue状態確認リトライ数
        /// </summary>
        protected int m_iOfflineRetryCount = 2;/*DEFAULT*/

        /// <summary>
        /// Output Queueが空で無いときのQueue状態確認リトライ間隔
        /// </summary>
        protected int m_iOfflineRetryIntervalTime = 25;/*DEFAULT*/

        /// <summary>
        /// Readでの読み取りを止めるか
        /// </summary>
        protected bool m_bSleepRead = false;

        /// <summary>
        /// デバイスIDのString
        /// </summary>
        protected string m_strDeviceID = "";
        /// <summary>
        /// デバイスIDのグループ（数値の配列）
        /// </summary>
        protected int[] m_aiDeviceIDs = null;
	}
}
