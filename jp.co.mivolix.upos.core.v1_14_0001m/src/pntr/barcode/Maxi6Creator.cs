/*
 * Fixes MaxiCode mode 6 by overriding CheckSize, so the base switch to mode 4 or 5 by length never
 * replaces the 0x36 mode byte.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class Maxi6Creator : jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi4_5Creator
	{
		public Maxi6Creator()
		{
			m_iMode = 6;
			m_byMode = 0x36;
			m_iMaxLength = 80;
		}
		protected override void CheckSize(byte[] abyBarCodeData)
		{
			if (abyBarCodeData.Length > m_iMaxLength)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			m_iWidth = 210;
			m_iHeight = 200;
		}
	}
}
