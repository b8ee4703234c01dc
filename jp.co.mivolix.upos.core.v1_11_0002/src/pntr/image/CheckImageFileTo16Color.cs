/*
 * Adds reduce mode 16, which stores each pixel as three bytes per row, with every row padded to a
 * multiple of four bytes, instead of bit planes; any other mode goes to the base ReduceColor.
 * GetRPB still requires ConvImageToPixels first, and no custom plane is produced.
 */
using System.Drawing;
using jp.co.mivolix.uposcommon;

// for 16 Color Printing

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	internal class CheckImageFileTo16Color:CheckImageFile
	{
		public const int EDUCE_TYPE_16_COLOR = 16;
		
		public override void  ReduceColor(int[] aiColors, int iMode)
		{
			if (iMode != EDUCE_TYPE_16_COLOR)
			{
				base.ReduceColor(aiColors, iMode);
				return ;
			}
			
			if (aiColors == null || (aiColors.Length != 1 && aiColors.Length != 2))
			{
				throw new PrinterImageException(-1, "Color setting is invalid.");
			}
			
			m_iReduceType = iMode;
			int iWidthValidByteLength = m_iImageWidth;
			int iHeight = m_iImageHeight;
			
			// Padding example: width 5 gives 15 bytes and 15 % 4 = 3, so 1 pad byte makes 16;
			// width 4 needs none.
			int padding = iWidthValidByteLength * 3 % 4;
			if (padding % 4 != 0)
			{
				padding = 4 - padding;
			}
			
			m_abyPrimaryImage = new byte[iHeight][];
			for (int h = 0; h < iHeight; h++)
			{
				m_abyPrimaryImage[h] = new byte[iWidthValidByteLength * 3 + padding];
			}
			
			if (aiColors.Length > 1)
				m_rgbCustomColor = aiColors[1];
			else
				m_rgbCustomColor = 0;
			
			m_abyCustom1Image = null;
			
			int iValue = 0;
			byte R_value = 0;
			byte G_value = 0;
			byte B_value = 0;
			int j1 = 0;
			for (int i = 0; i < iHeight; i++)
			{
				j1 = 0;
				for (int x = 0; x < iWidthValidByteLength; x++)
				{
					iValue = GetRGB(x, i);
					// Bits 0-7, 8-15 and 16-23 of each GetRGB value are written in that order.
					R_value = (byte) ((iValue & 0xff));
					G_value = (byte) ((iValue & 0xff00) >> 8);
					B_value = (byte) (((iValue) & 0xff0000) >> 16);
					
					m_abyPrimaryImage[i][j1++] = R_value;
					m_abyPrimaryImage[i][j1++] = G_value;
					m_abyPrimaryImage[i][j1++] = B_value;
				}
                //padding
				for (int x = 0; x < padding; x++)
				{
					m_abyPrimaryImage[i][j1++] = 0;
				}
			}
			return ;
		}
	}
}
