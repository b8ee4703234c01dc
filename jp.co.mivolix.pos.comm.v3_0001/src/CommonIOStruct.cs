namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// Base for the requests passed to PortControl.IoControl; a driver reads the type, timeout and
	/// command ID from it.
	/// </summary>
	public abstract class CommonIOStruct
	{
		/// <summary>Port-handler device-information control ids (the values the unversioned GetPHInfomation uses).</summary>
		public enum IOCONTROLID
		{
			QueryUInt32 = 0x4007000A,
			UpdateBinary = 0x60040002,
			UpdateUInt32 = 0x6007000D,
			UpdateUInt16 = 0x6007000E,
			UpdateString = 0x6007000F,
		}

		protected int m_iRequestType = 0;
		protected int m_iTimeout = 0;
        protected int m_iCommandID = 0;
        
        /// <summary>
        /// Constructor of CommonIOStruct
        /// </summary>
        public CommonIOStruct()
        { 
        }		

		//JavaDoc
		/**
		 * 入出力要求を指定する。
		 * @param iType - 入出力要求
		 * @return なし
		 */
        public virtual void SetRequestType(int iType)
		{
			m_iRequestType = iType;
		}

		//JavaDoc
		/**
		 * 入出力要求値取得。
		 * @return 入出力要求
		 */
		public virtual int GetRequestType()
		{
			return m_iRequestType;
		}

		//JavaDoc
		/**
		 * タイムアウト値を指定する。
		 * @param iTimeout - タイムアウト値
		 * @return なし
		 */
        public virtual void SetTimeout(int iTimeout)
		{
			m_iTimeout = iTimeout;
		}

		//JavaDoc
		/**
		 * タイムアウト値を取得する。
		 * @return タイムアウト値
		 */
		public virtual int GetTimeout()
		{
			return m_iTimeout;
		}

		//JavaDoc
		/**
		 * コマンドIDを指定する。<br>
		 * コマンドに対してフロー制御を有効にする。
		 * @param iCommand - コマンドID
		 * @return なし
		 */
        public virtual void SetCommandID(int iCommand)
		{
			m_iCommandID = iCommand;
		}

		//JavaDoc
		/**
		 * コマンドIDを取得する。
		 * @return コマンドID
		 */
		public virtual int GetCommandID()
		{
			return m_iCommandID;
		}
	}
}
