namespace jp.co.mivolix.pos.comm.v4_0001 {
	/// <summary>
	/// This is the base for IO-control request objects passed to PortIoControl. All three fields
	/// start at 0 until a setter is called.
	/// </summary>
	public abstract class CommonIOStruct {
		protected int m_iRequestType = 0;
		protected int m_iTimeout = 0;
		protected int m_iCommandID = 0;

		public CommonIOStruct() {
		}

		/*
		 * 
		 * 以下は、各要求値に対応するメンバのSetterメソッドとGetterメソッドの定義です。
		 * 各クラス(OpenUbSerialCMD、UsbPortIOなど)に実装されています。
		 * コントローラが参照できるようにここに定義しています。
		 * バイナリコンパチビリティを保つため、クラスバージョンを上げないよう注意してください。
		 * 
		 */

		/// <summary>
		/// 要求タイプを設定するメソッドです。
		/// </summary>
		/// <param name="iType">要求タイプ</param>
		public virtual void SetRequestType(int iType) {
			// The value is stored as is, without checking it against any request constant.
			m_iRequestType = iType;
		}
		/// <summary>
		/// 要求タイプを取得するメソッドです。
		/// </summary>
		/// <returns>要求タイプ</returns>
		public virtual int GetRequestType() {
			return m_iRequestType;
		}
		/// <summary>
		/// タイムアウトを設定するメソッドです。
		/// </summary>
		/// <param name="iTimeout">タイムアウト時間</param>
		public virtual void SetTimeout(int iTimeout) {
			// Timeout is stored without range checking; the code does not state the unit.
			m_iTimeout = iTimeout;
		}
		/// <summary>
		/// タイムアウトを取得するメソッドです。
		/// </summary>
		/// <returns>タイムアウト時間</returns>
		public virtual int GetTimeout() {
			return m_iTimeout;
		}
		/// <summary>
		/// コマンドIDを設定するメソッドです。
		/// </summary>
		/// <param name="iCommand">コマンドID</param>
		public virtual void SetCommandID(int iCommand) {
			m_iCommandID = iCommand;
		}
		/// <summary>
		/// コマンドIDを取得するメソッドです。
		/// </summary>
		/// <returns>コマンドID</returns>
		public virtual int GetCommandID() {
			return m_iCommandID;
		}
	}
}
