// The unversioned comm's copy of the comm v3_0001 (054) CommonIOStruct: the IO structs here derive from it and the common library names it in this namespace.
namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// Base for the requests passed to PortControl.IoControl; a driver reads the type, timeout and
	/// command ID from it.
	/// </summary>
	public abstract class CommonIOStruct
	{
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
