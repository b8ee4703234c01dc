/*
 * Produces mode 3 MaxiCode through the inherited mode 2 steps, changing only the mode byte to 0x33
 * and the postal code rule.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class Maxi3Creator : jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi2Creator
	{
		public Maxi3Creator()
		{
			// These assignments run after the base field initialisers, so they replace 0x02 and
			// 0x32; the secondary limit stays 70.
			m_iMode = 3;
			m_byMode = 0x33;
			m_iMaxLength = 70;
		}

		/// <summary>
		/// 郵政コードの判定を行うメソッド
		/// </summary>
		/// <parameter name="abyCode_Postal">郵政コード</parameter>
		protected override void CheckPostalCode(byte[] abyCode_Postal)
		{
			// The postal code here is one to six characters, instead of up to nine digits.
			if (abyCode_Postal.Length < 1 || abyCode_Postal.Length > 6)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			// Each character must fall in one of the BCSConst ranges tested below or equal SPACE
			// or COLONE; anything else throws, and the empty branches simply accept.
			for (int index = 0; index < abyCode_Postal.Length; index++)
			{
				if ((jp.co.mivolix.upos.pntr.barcode.BCSConst.A <= abyCode_Postal[index]) && (abyCode_Postal[index] <= jp.co.mivolix.upos.pntr.barcode.BCSConst.Z))
				{
				}
				else if (abyCode_Postal[index] == jp.co.mivolix.upos.pntr.barcode.BCSConst.SPACE)
				{
				}
				else if ((jp.co.mivolix.upos.pntr.barcode.BCSConst.DOUBLE_QUOTE <= abyCode_Postal[index]) && (abyCode_Postal[index] <= jp.co.mivolix.upos.pntr.barcode.BCSConst.SLASH))
				{
				}
				else if ((jp.co.mivolix.upos.pntr.barcode.BCSConst.ZERO <= abyCode_Postal[index]) && (abyCode_Postal[index] <= jp.co.mivolix.upos.pntr.barcode.BCSConst.NINE))
				{
				}
				else if (abyCode_Postal[index] == jp.co.mivolix.upos.pntr.barcode.BCSConst.COLONE)
				{
				}
				else
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}
	}
}
