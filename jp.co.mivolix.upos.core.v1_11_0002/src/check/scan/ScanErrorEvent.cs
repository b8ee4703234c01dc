using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	/// <summary>
	/// スキャンエラーイベント
	/// </summary>
	/// <version> 1.0 </version>
	public class ScanErrorEvent : System.EventArgs
	{
		/// <summary>
		/// エラーコード
		/// </summary>
		private int m_iErrorCode;
		
		/// <summary>
		/// エラーレスポンス
		/// </summary>
		private int m_iErrorResponse;
		/// <summary>
		/// The event source is kept in a field of its own; the base class has no source.
		/// </summary>
		private System.Object m_objSource;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="source">イベント発生元</param>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="iErrorResponse">エラーレスポンス</param>
		public ScanErrorEvent(System.Object source, int iErrorCode, int iErrorResponse)
		{
			this.m_iErrorCode = iErrorCode;
			this.m_iErrorResponse = iErrorResponse;
			m_objSource = source;
		}
		
		// --<Get、Set>--
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		public virtual int GetErrorResponse()
		{
			return m_iErrorResponse;
		}
		
		/// <summary>
		/// The response is the only value that can change after construction.
		/// </summary>
		public virtual void SetErrorResponse(int iErrorResponse)
		{
			this.m_iErrorResponse = iErrorResponse;
		}

        public virtual object GetSource()
		{
			return m_objSource;
		}
	}
}
