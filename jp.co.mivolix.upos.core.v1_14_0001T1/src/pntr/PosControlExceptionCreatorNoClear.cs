/*
 * Overrides ConvertErrorCode so that it stores the error code, extended code and message as given,
 * then remaps some of them. A 111 whose message is exactly the transmit-timeout string becomes
 * 106. A 108 with extended code 5001 to 5004 becomes 111.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary> 例外生成クラス</summary>
	public class PosControlExceptionCreatorNoClear:UPOSExceptionCreatorNoClear
	{
		/// <summary> 取得したエラーコードからUPOSの例外を作成します。</summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="iErrorCodeExtended">拡張エラーコード</param>
		/// <param name="strMessage">例外メッセージ</param>
		protected override void  ConvertErrorCode(int iErrorCode, int iErrorCodeExtended, string strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
			m_strMessage = strMessage;

			// The switch tests the stored code, so each remap is decided from the incoming value
			// only.
			int code = m_iErrorCode;
			switch (code)
			{
				case 111:
					// Equals on the constant compares by value, and a null message simply does not
					// match.
					if (POSPrinterErrorStringConst.ERROR_STR_TRANSMIT_TIMEOUT.Equals(strMessage))
					{
						m_iErrorCode = 106;
					}
					break;

				case 108:
					// Other extended codes leave 108 unchanged.
					switch (m_iErrorCodeExtended)
					{
						case 5003:
							m_iErrorCode = 111;
							break;

						case 5002:
							m_iErrorCode = 111;
							break;

						case 5001:
							m_iErrorCode = 111;
							break;

						case 5004:
							m_iErrorCode = 111;
							break;
					}
					break;
			}
		}
	}
}
