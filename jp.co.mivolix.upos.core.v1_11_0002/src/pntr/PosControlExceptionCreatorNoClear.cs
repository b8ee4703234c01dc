/*
 * Copies the given error code, extended code and message into the stored fields, then rewrites the
 * main code in a few cases. Code 111 with one exact message becomes 106. Code 108 with extended
 * code 5001 to 5004 becomes 111.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	///<summary>
	///UPOSのException作成用クラス(StatusUpdateFlagをクリアしない)
	///</summary>
	public class PosControlExceptionCreatorNoClear : UPOSExceptionCreatorNoClear
	{
		///<summary>
		///内部のエラーコードをUPOSの規定したエラーコードにコンバートする
		///</summary>
		///<param name="iErrorCode">エラーコード</param>
		///<param name="iErrorCodeExtended">エラーコード(拡張)</param>
		///<param name="strMessage">エラーメッセージ</param>
		protected override void ConvertErrorCode(int iErrorCode, int iErrorCodeExtended, string strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
			m_strMessage = strMessage;

			switch (m_iErrorCode)
			{
				case 111:
					// The match is exact and case-sensitive through string.Equals, so any other
					// wording, or a null message, leaves 111 unchanged.
					if ("It could not complete output within the specified period.".Equals(strMessage))
					{
						m_iErrorCode = 106;
					}
					break;

				case 108:
					// Only the main code is rewritten and the extended code is kept. For example
					// 108/5002 becomes 111/5002, while 108 with any other extended code stays 108.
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

		///<summary>
		///コンストラクタ
		///</summary>
		public PosControlExceptionCreatorNoClear()
		{
		}
	}
}
