/*
 * Picks a registered bitmap and a command struct for a page-mode image, then builds the image
 * through CreatePageModeImageStruct. Directions 1 and 3 map to rotate 1, 4 maps to 257 and 2 maps
 * to 258, and the last two ask for the sideway struct. The choice falls back between the sideway
 * and normal structs. It returns null when no usable struct passes the test for command type bit
 * 256 or page mode.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	public class SetBitmapEx2 : SetBitmap
	{
		public SetBitmapEx2() : base() { }

		/// <summary>
		/// SetBitmapExコマンドのパラメータでPageModeイメージを取得する
		/// </summary>
		/// <param name="iRegistNum">ロゴ番号</param>
		/// <param name="iDirection">イメージ回転方向</param>
		/// <param name="iAlignment">印刷位置</param>
		/// <param name="iMaxWidth">印刷幅</param>
		/// <returns>印刷イメージデータ</returns>
		public override PageModeImageStruct GetPageModeImageStruct(
			Int32 iRegistNum,
			Int32 iDirection,
			Int32 iAlignment,
			Int32 iMaxWidth)
		{
			// 値を内部の値に変換する
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
			}
			Int32 rotate = iDirection;
			Boolean bSideWay = false;
			switch (iDirection)
			{
				case 1:
					rotate = 1;
					bSideWay = false;
					break;
				case 4:
					rotate = 257;
					bSideWay = true;
					break;
				case 2:
					rotate = 258;
					bSideWay = true;
					break;
				case 3:
					rotate = 1;
					bSideWay = false;
					break;
				default:
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRotateMode");
			}

			// iRegistNum values 1 to 20 select entries 0 to 19.
			SetBitmapStruct setBitmapData = m_SetBitmapStruct[iRegistNum - 1];
			ImageCommandStruct imageCommandStruct = null;
			// The sideway struct is kept only if it exists and has command type bit 256 or page
			// mode; otherwise the normal struct is tried.
			if (bSideWay)
			{
				imageCommandStruct = setBitmapData.GetSidewayImageCommandStruct();

				if (imageCommandStruct == null)
				{
					bSideWay = false;
				}
				else if ((imageCommandStruct.GetCommandType() & 256) != 256
					&& !imageCommandStruct.GetPageMode())
				{
					bSideWay = false;
				}
			}

			if (bSideWay == false)
			{
				imageCommandStruct = setBitmapData.GetImageCommandStruct();
				if (imageCommandStruct == null)
				{
					return null;
				}
				else if ((imageCommandStruct.GetCommandType() & 256) != 256
					&& !imageCommandStruct.GetPageMode())
				{
					// A normal struct that fails the test is replaced by the sideway struct, but
					// only when that struct has equal height and width scales and passes the test
					// itself; rotate stays as mapped above.
					imageCommandStruct = setBitmapData.GetSidewayImageCommandStruct();
					if (imageCommandStruct == null)
					{
						return null;
					}
					else if (imageCommandStruct.GetHeightScale() == imageCommandStruct.GetWidthScale())
					{
						if ((imageCommandStruct.GetCommandType() & 256) != 256
							&& !imageCommandStruct.GetPageMode())
						{
							return null;
						}
					}
					else
					{
						return null;
					}
				}
			}

			m_iPageModeAlignment = iAlignment;
			m_iPageModeWidth = iMaxWidth;
			PageModeImageStruct pageImageData = null;
			try
			{
				// プリンタにセットするコマンドを生成するフラグを立てる。
				m_bPageModeCommandCreate = true;
				// The finally block clears the flag even when CreatePageModeImageStruct throws.
				pageImageData = CreatePageModeImageStruct(setBitmapData, imageCommandStruct, rotate);

			}
			finally
			{
				// プリンタにセットするコマンドを生成するフラグを戻す。
				m_bPageModeCommandCreate = false;

			}

			return pageImageData;
		}
	}
}
