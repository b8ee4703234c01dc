/*
 * Builds the colour array for the 16-colour reduction mode, and hands any other mode to the base
 * ReduceColor. In this mode m_abyPrimaryImage is rebuilt as one byte array per image row, with
 * three bytes per pixel taken from GetRGB and zero padding so that each row length is a multiple
 * of four. The custom colour comes from the optional second entry of aiColors and is 0 when there
 * is none.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	internal class CheckImageFileTo16Color : CheckImageFile
	{
		public const Int32 EDUCE_TYPE_16_COLOR = 16;

		public override void ReduceColor(Int32[] aiColors, Int32 iMode)
		{
			unchecked
			{
				if (iMode != EDUCE_TYPE_16_COLOR)
				{
					base.ReduceColor(aiColors, iMode);
					return;
				}

				if ((aiColors == null) || (aiColors.Length != 1 && aiColors.Length != 2))
				{
					throw new PrinterImageException(-1, "Color setting is invalid.");
				}
				m_iReduceType = iMode;

				Int32 iWidth = m_iImageWidth;
				Int32 iHeight = m_iImageHeight;
				// Row stride example: width 5 gives 15 data bytes, 15 % 4 = 3, so 1 padding byte
				// and a 16-byte row; width 4 gives 12 bytes and no padding.
				Int32 iImageLength = iWidth * 3;
				Int32 iImageMargin = (iImageLength) % 4;
				if ((iImageMargin % 4) != 0)
				{
					iImageMargin = 4 - iImageMargin;
				}

				m_abyPrimaryImage = new byte[iHeight][];
				for (Int32 i = 0; i < iHeight; i++)
				{
					m_abyPrimaryImage[i] = new byte[iImageLength + iImageMargin];
				}

				if (aiColors.Length > 1)
				{
					m_rgbCustomColor = aiColors[1];
				}
				else
				{
					m_rgbCustomColor = 0;
				}

				m_abyCustom1Image = null;
				Byte byRed = 0;
				Byte byGreen = 0;
				Byte byBlue = 0;
				Int32 dat_idx = 0;

				for (Int32 iLine = 0; iLine < iHeight; iLine++)
				{
					dat_idx = 0;
					for (Int32 iPos = 0; iPos < iWidth; iPos++)
					{
						Int32 rgb = this.GetRGB(iPos, iLine);

						// The low byte of the packed value is written first, then the second and
						// third bytes; the top byte is dropped.
						byRed = (Byte)((rgb & 0x000000ff) >> 0);
						byGreen = (Byte)((rgb & 0x0000ff00) >> 8);
						byBlue = (Byte)((rgb & 0x00ff0000) >> 16);

						m_abyPrimaryImage[iLine][dat_idx++] = byRed;
						m_abyPrimaryImage[iLine][dat_idx++] = byGreen;
						m_abyPrimaryImage[iLine][dat_idx++] = byBlue;
					}

					//Dummy
					for (Int32 i = 0; i < iImageMargin; i++)
					{
						m_abyPrimaryImage[iLine][dat_idx++] = 0;
					}
				}
			}
		}
	}
}
