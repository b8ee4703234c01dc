/*
 * Variant of the 1D creator that sends Code128 and Parsed Code128 data unchanged under a different
 * GS k symbology byte. Its module width is taken straight from the minimum module size instead of
 * being fitted to the requested width. Only height, width and data length are checked.
 */
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// バーコードクラス。バーコードイメージの生成機能を提供する。
	/// CODE128クラス
	/// </summary>
	///
	public class Normal1DCodeCreator_ExtendCode128 : Normal1DCodeCreator
	{
		/// <summary> バーコードのバーサイズ(CODE128)の最小値を設定する。</summary>
		/// <param name="iSize">バーサイズの最小値</param>
		///
		public override void SetMinimumModuleSize(int iSize)
		{
			// Values of 0 or less leave the minimum unchanged, values above 6 are capped at 6, and
			// the current symbology does not matter.
			if (iSize > 0)
			{
				m_iMinCode128 = iSize;
			}

			if (iSize > 6)
			{
				m_iMinCode128 = 6;
			}
		}

		///<summary> バーコードイメージコマンド(CODE128)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（CODE128バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected override byte[] CreateBarCodeCommand_Code128(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			int iBarSize = 0;
			byte bySymbology = 0x4F;
			int iBaseLeftMargin = 10;
			int iBaseRightMargin = 10;
			CheckParameter_Code128(abyBarCodeData);

			// m_iWidth is not rewritten here, and with no content check m_iCode128Length keeps its
			// previous value.
			iBarSize = m_iMinCode128;
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(Parsed CODE128)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（Parsed CODE128バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected override byte[] CreateBarCodeCommand_Code128_Parsed
										(byte[] abyBarCodeData)
		{
			return CreateBarCodeCommand_Code128(abyBarCodeData);
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（Code128） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected override void CheckParameter_Code128(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckLength(abyBarCodeData.Length, 2, 255);
		}
	}
}
