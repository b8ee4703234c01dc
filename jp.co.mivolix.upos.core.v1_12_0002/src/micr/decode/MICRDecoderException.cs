/*
 * Exception that carries an integer error code alongside its message. The one-argument constructor
 * chains to the two-argument one, which passes the message to System.Exception and stores the code
 * for GetErrorCode.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.micr.decode {
	
	using System;
	
	public class MICRDecoderException:System.Exception
	{
		/// <summary>オリジナルエラーコード</summary>
		private int m_iErrorCode;
		
		/// <summary>オリジナルエラーコード取得</summary>
		/// <returns>オリジナルエラーコード</returns>
		public virtual int GetErrorCode()
		{
			// Returns the code exactly as passed to the constructor.
			return m_iErrorCode;
		}
		
		/// <summary> Constructor
		/// </summary>
		/// <param name="iErrorCode">jp.co.mivolix.upos.core.v1_12_0002.micr.MICRConst のエラーコード定数</param>
		public MICRDecoderException(int iErrorCode):this(iErrorCode, "")
		{
		}
		
		/// <summary> Constructor
		/// </summary>
		/// <param name="iErrorCode">jp.co.mivolix.upos.core.v1_12_0002.micr.MICRConst のエラーコード定数</param>
		public MICRDecoderException(int iErrorCode, System.String strMessage):base(strMessage)
		{
			m_iErrorCode = iErrorCode;
		}
	}
}
