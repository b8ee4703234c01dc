using System;
using System.Resources;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.check.image;
using jp.co.mivolix.upos.core.v1_11_0002.firm;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
    /// <summary>
    /// simple trim image
    /// </summary>
    public class SimpleTrimImage : CommonComponent, BaseTrimImage
    {
        #region Protected member

        /// <summary>
        /// trim configuration
        /// </summary>
        protected TrimConfigStruct m_objConfig;

        /// <summary>
        /// threshold for whether background color
        /// </summary>
        protected int m_iThreshold = 80;

        /// <summary>
        /// tolerance from bottom
        /// </summary>
        protected int m_iBottomLimit = 40;

        /// <summary>
        /// tolerance from left
        /// </summary>
        protected int m_iLeftLimit = 60;

        /// <summary>
        /// tolerance from top
        /// </summary>
        protected int m_iTopLimit;

        /// <summary>
        /// tolerance from right
        /// </summary>
        protected int m_iRightLimit;

        /// <summary>
        /// bit mask array
        /// </summary>
        protected byte[] m_abyMaskBits; 

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objFactory">component factory</param>
        public SimpleTrimImage(ImageComponentFactory objFactory) : base(objFactory)
        {
            // The configuration is never null after construction, so ExecuteTrim always takes the
            // limit-setting branch unless a subclass clears it.
            m_objConfig = new TrimConfigStruct();
        }

        /// <summary>
        /// set trim image configuration 
        /// </summary>
        /// <param name="objConfig">trim configuration</param>
        public virtual void SetTrimConfig(TrimConfigStruct objConfig)
        {
            if (null != objConfig)
            {
                // A clone is kept so that later changes to the caller's object do not alter the
                // trim settings already in use.
                this.m_objConfig = (TrimConfigStruct)objConfig.Clone();
            }
            else
            {
                this.m_objConfig = new TrimConfigStruct();
            }

            // The threshold is clamped to 1..254, so a grayscale span of at least 2 always counts
            // as content and a span of 255 always does.
            m_iThreshold = m_objConfig.GetThreshold();
            if (m_iThreshold < 1)
            {
                m_iThreshold = 1;
            }
            if (m_iThreshold > 0xfe)
            {
                m_iThreshold = 0xfe;
            }
        }

        /// <summary>
        /// execute trim
        /// </summary>
        /// <param name="objImage">image data</param>
        public virtual void ExecuteTrim(ImageData objImage)
        {
            System.Drawing.Rectangle rectResult = System.Drawing.Rectangle.Empty;
            int iVMargin = 0;
            int iHMargin = 0;

            // set trim image configuration
            if (null != m_objConfig)
            {
                // trim area setting
                this.m_iTopLimit = 0;
                // The limits are reset from the current image on every call, which overrides the
                // field defaults of 40 and 60.
                this.m_iBottomLimit = objImage.GetHeight();
                this.m_iLeftLimit = 0;
                this.m_iRightLimit = objImage.GetWidth();

                if (m_objConfig.GetMaxTop() > 0)
                {
                    m_iTopLimit = m_objConfig.GetMaxTop();
                }
                // A maximum bottom not below the image height leaves the limit at the full height.
                // For example, height 1000 with max bottom 150 gives a bottom limit of 850.
                if (m_objConfig.GetMaxBottom() < objImage.GetHeight())
                {
                    m_iBottomLimit = objImage.GetHeight() - m_objConfig.GetMaxBottom();
                }
                if (m_objConfig.GetMaxLeft() > 0)
                {
                    m_iLeftLimit = m_objConfig.GetMaxLeft();
                }
                // The right limit is computed the same way from the width. For example, width 1600
                // with max right 200 gives 1400.
                if (m_objConfig.GetMaxRight() < objImage.GetWidth())
                {
                    m_iRightLimit = objImage.GetWidth() - m_objConfig.GetMaxRight();
                }

                iVMargin = m_objConfig.GetVMargin();
                iHMargin = m_objConfig.GetHMargin();
            }

            // paper color branching
            switch (objImage.GetColor())
            {
                // Color 1 is packed one bit per pixel, color 2 is one byte per pixel, and any
                // other value keeps the whole image.
                case 1:
                    rectResult = TrimImageForMono(objImage);
                    break;
                case 2:
                    rectResult = TrimImageForGrayScale(objImage);
                    break;
                default:
                    rectResult = new System.Drawing.Rectangle(0, 0, objImage.GetWidth(), objImage.GetHeight());
                    break;
            }

            // margin adjustment
            if (iVMargin >= rectResult.Height / 2)
            {
                // The margin is held below half the trimmed size so that Inflate with a negative
                // amount on both sides cannot make the area negative. For example, height 100 with
                // margin 60 becomes 49, leaving a height of 2.
                iVMargin = Convert.ToInt32(rectResult.Height / 2 - 1);
            }
            if (iHMargin >= rectResult.Width / 2)
            {
                iHMargin = Convert.ToInt32(rectResult.Width / 2 - 1);
            }

            // Inflate moves the origin by the margin and shrinks the size by twice the margin.
            rectResult.Inflate(-iHMargin, -iVMargin);
            objImage.SetImageArea(rectResult);
        }

        /// <summary>
        /// trim image for monochrome
        /// </summary>
        /// <param name="objImage">image data</param>
        /// <returns>image area</returns>
        protected virtual System.Drawing.Rectangle TrimImageForMono(ImageData objImage)
        {
            // get raw data
            byte[] abyRaw = objImage.GetRawData().GetData();
            // TrimSide is a bit set: 1 is top, 2 is bottom, 4 is left and 8 is right.
            int iSide = m_objConfig.GetTrimSide();

            // get image size
            int iImageW = objImage.GetWidth();
            int iImageH = objImage.GetHeight();

            // initial value setting
            int iImageX = 0;
            int iImageY = 0;
            int iImageCX = iImageW;
            int iImageCY = iImageH;

            // allocate
            m_abyMaskBits = new byte[8];
            // The mask picks the pixel within a byte, with the most significant bit as the
            // leftmost pixel. For example, x = 10 reads byte 1 of the row with mask 0x20.
            m_abyMaskBits[0] = 0x80;
            m_abyMaskBits[1] = 0x40;
            m_abyMaskBits[2] = 0x20;
            m_abyMaskBits[3] = 0x10;
            m_abyMaskBits[4] = 0x08;
            m_abyMaskBits[5] = 0x04;
            m_abyMaskBits[6] = 0x02;
            m_abyMaskBits[7] = 0x01;

            // when need trim from the top
            if ((iSide & 1) != 0)
            {
                // Top and bottom are scanned across the full width; left and right are then
                // scanned only between the rows already found. The order matters for that reason.
                iImageY = TrimTopForMono(abyRaw, iImageW, iImageH, iImageX, iImageCX);
            }

            // when need trim from the bottom
            if ((iSide & 2) != 0)
            {
                iImageCY = TrimBottomForMono(abyRaw, iImageW, iImageH, iImageX, iImageCX);
            }

            // when need trim from the left side
            if ((iSide & 4) != 0)
            {
                iImageX = TrimLeftForMono(abyRaw, iImageW, iImageH, iImageY, iImageCY);
            }

            // when need trim from the right side
            if ((iSide & 8) != 0)
            {
                iImageCX = TrimRightForMono(abyRaw, iImageW, iImageH, iImageY, iImageCY);
            }

            // release
            this.m_abyMaskBits = null;

            // The edges are exclusive ends, so the width and height are their differences.
            return new System.Drawing.Rectangle(iImageX, iImageY, iImageCX - iImageX, iImageCY - iImageY);
        }

        /// <summary>
        /// trim from the top for monochrome
        /// </summary>
        /// <param name="abyData">raw data</param>
        /// <param name="iWidth">image width</param>
        /// <param name="iHeight">image height</param>
        /// <param name="iX">x</param>
        /// <param name="iCX">cx</param>
        protected virtual int TrimTopForMono(byte[] abyData, int iWidth, int iHeight, int iX, int iCX)
        {
            int iLoop1 = 0;
            int iLoop2 = 0;
            int iResult = 0;
            int iTempResult = 0;
            // Each row is padded to whole bytes. For example, a width of 1001 uses 126 bytes per
            // row.
            int iLineBytes = (iWidth + 7) / 8;
            bool bFind = false;

            for (iLoop1 = 0; iLoop1 < iHeight && bFind == false; iLoop1++)
            {
                for (iLoop2 = iX; iLoop2 < iCX && bFind == false; iLoop2++)
                {
                    iTempResult = abyData[(iLoop1 * iLineBytes) + (iLoop2 / 8)] & m_abyMaskBits[iLoop2 % 8];
                    // A cleared bit is taken as content and a set bit as background.
                    if (iTempResult == 0)
                    {
                        bFind = true;
                        iResult = iLoop1;
                    }
                }
            }

            // when find color, considering tolerance from top
            if (bFind == true)
            {
                // The result never moves past the top limit. When no content is found, the result
                // stays 0 and the full top is kept.
                if (iResult > m_iTopLimit)
                {
                    iResult = m_iTopLimit;
                }
            }

            return iResult;
        }

        /// <summary>
        /// trim from the bottom for monochrome
        /// </summary>
        /// <param name="abyData">raw data</param>
        /// <param name="iWidth">image width</param>
        /// <param name="iHeight">image height</param>
        /// <param name="iX">x</param>
        /// <param name="iCX">cx</param>
        protected virtual int TrimBottomForMono(byte[] abyData, int iWidth, int iHeight, int iX, int iCX)
        {
            int iLoop1 = 0;
            int iLoop2 = 0;
            // With no content found, the end stays at height - 1.
            int iResult = iHeight - 1;
            int iTempResult = 0;
            int iLineBytes = (iWidth + 7) / 8;
            bool bFind = false;

            for (iLoop1 = iHeight - 1; iLoop1 >= 0 && bFind == false; iLoop1--)
            {
                for (iLoop2 = iX; iLoop2 < iCX && bFind == false; iLoop2++)
                {
                    iTempResult = abyData[(iLoop1 * iLineBytes) + (iLoop2 / 8)] & m_abyMaskBits[iLoop2 % 8];
                    if (iTempResult == 0)
                    {
                        bFind = true;
                        iResult = iLoop1;
                    }
                }
            }

            // when find color, considering tolerance from bottom
            if (bFind == true)
            {
                // The result never moves above the bottom limit row.
                if (iResult < m_iBottomLimit)
                {
                    iResult = m_iBottomLimit;
                }
            }

            return iResult;
        }

        /// <summary>
        /// trim from the left for monochrome
        /// </summary>
        /// <param name="abyData">raw data</param>
        /// <param name="iWidth">image width</param>
        /// <param name="iHeight">image height</param>
        /// <param name="iY">y</param>
        /// <param name="iCY">cy</param>
        protected virtual int TrimLeftForMono(byte[] abyData, int iWidth, int iHeight, int iY, int iCY)
        {
            int iLoop1 = 0;
            int iLoop2 = 0;
            int iResult = 0;
            int iTempResult = 0;
            int iLineBytes = (iWidth + 7) / 8;
            bool bFind = false;

            // Columns are walked outermost, so the first column holding any content row wins.
            for (iLoop2 = 0; iLoop2 < iWidth && bFind == false; iLoop2++)
            {
                for (iLoop1 = iY; iLoop1 < iCY && bFind == false; iLoop1++)
                {
                    iTempResult = abyData[(iLoop1 * iLineBytes) + (iLoop2 / 8)] & m_abyMaskBits[iLoop2 % 8];
                    if (iTempResult == 0)
                    {
                        bFind = true;
                        iResult = iLoop2;
                    }
                }
            }

            // when find color, considering tolerance from left
            if (bFind == true)
            {
                if (iResult > m_iLeftLimit)
                {
                    iResult = m_iLeftLimit;
                }
            }

            return iResult;
        }

        /// <summary>
        /// trim from the right for monochrome
        /// </summary>
        /// <param name="abyData">raw data</param>
        /// <param name="iWidth">image width</param>
        /// <param name="iHeight">image height</param>
        /// <param name="iY">y</param>
        /// <param name="iCY">cy</param>
        protected virtual int TrimRightForMono(byte[] abyData, int iWidth, int iHeight, int iY, int iCY)
        {
            int iLoop1 = 0;
            int iLoop2 = 0;
            // With no content found, the right end stays at width - 1.
            int iResult = iWidth - 1;
            int iTempResult = 0;
            int iLineBytes = (iWidth + 7) / 8;
            bool bFind = false;

            for (iLoop2 = iWidth - 1; iLoop2 >= 0 && bFind == false; iLoop2--)
            {
                for (iLoop1 = iY; iLoop1 < iCY && bFind == false; iLoop1++)
                {
                    iTempResult = abyData[(iLoop1 * iLineBytes) + (iLoop2 / 8)] & m_abyMaskBits[iLoop2 % 8];
                    if (iTempResult == 0)
                    {
                        bFind = true;
                        iResult = iLoop2;
                    }
                }
            }

            // when find color, considering tolerance from right
            if (bFind == true)
            {
                // As with the bottom edge, the result never moves left of the right limit column.
                if (iResult < m_iRightLimit)
                {
                    iResult = m_iRightLimit;
                }
            }

            return iResult;
        }

        /// <summary>
        /// trim image for gray scale
        /// </summary>
        /// <param name="objImage">image data</param>
        /// <returns>image area</returns>
        protected virtual System.Drawing.Rectangle TrimImageForGrayScale(ImageData objImage)
        {
            // get raw data
            byte[] abyRaw = objImage.GetRawData().GetData();
            int iSide = m_objConfig.GetTrimSide();

            // get image size
            int iImageW = objImage.GetWidth();
            int iImageH = objImage.GetHeight();

            // initial value setting
            int iImageX = 0;
            int iImageY = 0;
            int iImageCX = iImageW;
            int iImageCY = iImageH;

            // when need trim from the top
            if ((iSide & 1) != 0)
            {
                iImageY = TrimTopForGrayScale(abyRaw, iImageW, iImageH, iImageX, iImageCX);
            }

            // when need trim from the bottom
            if ((iSide & 2) != 0)
            {
                iImageCY = TrimBottomForGrayScale(abyRaw, iImageW, iImageH, iImageX, iImageCX);
            }

            // when need trim from the left side
            if ((iSide & 4) != 0)
            {
                iImageX = TrimLeftForGrayScale(abyRaw, iImageW, iImageH, iImageY, iImageCY);
            }

            // when need trim from the right side
            if ((iSide & 8) != 0)
            {
                iImageCX = TrimRightForGrayScale(abyRaw, iImageW, iImageH, iImageY, iImageCY);
            }

            return new System.Drawing.Rectangle(iImageX, iImageY, iImageCX - iImageX, iImageCY - iImageY);
        }

        /// <summary>
        /// trim from the top for gray scale
        /// </summary>
        /// <param name="abyData">raw data</param>
        /// <param name="iWidth">image width</param>
        /// <param name="iHeight">image height</param>
        /// <param name="iX">x</param>
        /// <param name="iCX">cx</param>
        protected virtual int TrimTopForGrayScale(byte[] abyData, int iWidth, int iHeight, int iX, int iCX)
        {
            int iLoop1 = 0;
            int iLoop2 = 0;
            int iResult = 0;
            int iTempResult = 0;
            // The minimum and maximum run across the whole scan so far, not per row. Content is
            // found once the overall span exceeds the threshold.
            int iMax = -1;
            int iMin = 0x100;
            bool bFind = false;

            for (iLoop1 = 0; iLoop1 < iHeight && bFind == false; iLoop1++)
            {
                for (iLoop2 = iX; iLoop2 < iCX && bFind == false; iLoop2++)
                {
                    // Grayscale rows are one byte per pixel with no padding, so the row stride
                    // equals the width.
                    iTempResult = abyData[(iLoop1 * iWidth) + iLoop2] & 0xff;
                    if (iMax < iTempResult)
                    {
                        iMax = iTempResult;
                    }
                    if (iMin > iTempResult)
                    {
                        iMin = iTempResult;
                    }
                    if ((iMax - iMin) > m_iThreshold)
                    {
                        bFind = true;
                        iResult = iLoop1;
                    }
                }
            }

            // when find color, considering tolerance from top
            if (bFind == true)
            {
                // The top result is checked against the top limit.
                if (iResult > m_iTopLimit)
                {
                    iResult = m_iTopLimit;
                }
            }

            return iResult;
        }

        /// <summary>
        /// trim from the bottom for gray scale
        /// </summary>
        /// <param name="abyData">raw data</param>
        /// <param name="iWidth">image width</param>
        /// <param name="iHeight">image height</param>
        /// <param name="iX">x</param>
        /// <param name="iCX">cx</param>
        protected virtual int TrimBottomForGrayScale(byte[] abyData, int iWidth, int iHeight, int iX, int iCX)
        {
            int iLoop1 = 0;
            int iLoop2 = 0;
            int iResult = iHeight - 1;
            int iTempResult = 0;
            int iMax = -1;
            int iMin = 0x100;
            bool bFind = false;

            for (iLoop1 = iHeight - 1; iLoop1 >= 0 && bFind == false; iLoop1--)
            {
                for (iLoop2 = iX; iLoop2 < iCX && bFind == false; iLoop2++)
                {
                    iTempResult = abyData[(iLoop1 * iWidth) + iLoop2] & 0xff;
                    if (iMax < iTempResult)
                    {
                        iMax = iTempResult;
                    }
                    if (iMin > iTempResult)
                    {
                        iMin = iTempResult;
                    }
                    if ((iMax - iMin) > m_iThreshold)
                    {
                        bFind = true;
                        // The value returned here is a row index, which TrimImageForGrayScale
                        // uses as the lower edge.
                        iResult = iLoop1;
                    }
                }
            }

            // when find color, considering tolerance from bottom
            if (bFind == true)
            {
                // The returned row is raised to at least the bottom limit.
                if (iResult < m_iBottomLimit)
                {
                    iResult = m_iBottomLimit;
                }
            }

            return iResult;
        }

        /// <summary>
        /// trim from the left for gray scale
        /// </summary>
        /// <param name="abyData">raw data</param>
        /// <param name="iWidth">image width</param>
        /// <param name="iHeight">image height</param>
        /// <param name="iY">y</param>
        /// <param name="iCY">cy</param>
        protected virtual int TrimLeftForGrayScale(byte[] abyData, int iWidth, int iHeight, int iY, int iCY)
        {
            int iLoop1 = 0;
            int iLoop2 = 0;
            int iResult = 0;
            int iTempResult = 0;
            int iMax = -1;
            int iMin = 0x100;
            bool bFind = false;

            for (iLoop2 = 0; iLoop2 < iWidth && bFind == false; iLoop2++)
            {
                for (iLoop1 = iY; iLoop1 < iCY && bFind == false; iLoop1++)
                {
                    iTempResult = abyData[(iLoop1 * iWidth) + iLoop2] & 0xff;
                    if (iMax < iTempResult)
                    {
                        iMax = iTempResult;
                    }
                    if (iMin > iTempResult)
                    {
                        iMin = iTempResult;
                    }
                    // As in the other edges, the span spreads across all the columns visited so
                    // far.
                    if ((iMax - iMin) > m_iThreshold)
                    {
                        bFind = true;
                        iResult = iLoop2;
                    }
                }
            }

            // when find color, considering tolerance from left
            if (bFind == true)
            {
                if (iResult > m_iLeftLimit)
                {
                    iResult = m_iLeftLimit;
                }
            }

            return iResult;
        }

        /// <summary>
        /// trim from the right for gray scale
        /// </summary>
        /// <param name="abyData">raw data</param>
        /// <param name="iWidth">image width</param>
        /// <param name="iHeight">image height</param>
        /// <param name="iY">y</param>
        /// <param name="iCY">cy</param>
        protected virtual int TrimRightForGrayScale(byte[] abyData, int iWidth, int iHeight, int iY, int iCY)
        {
            int iLoop1 = 0;
            int iLoop2 = 0;
            int iResult = iWidth - 1;
            int iTempResult = 0;
            int iMax = -1;
            int iMin = 0x100;
            bool bFind = false;

            for (iLoop2 = iWidth - 1; iLoop2 >= 0 && bFind == false; iLoop2--)
            {
                for (iLoop1 = iY; iLoop1 < iCY && bFind == false; iLoop1++)
                {
                    iTempResult = abyData[(iLoop1 * iWidth) + iLoop2] & 0xff;
                    if (iMax < iTempResult)
                    {
                        iMax = iTempResult;
                    }
                    if (iMin > iTempResult)
                    {
                        iMin = iTempResult;
                    }
                    if ((iMax - iMin) > m_iThreshold)
                    {
                        bFind = true;
                        // The value returned here is a column index, which is used as the right
                        // edge.
                        iResult = iLoop2;
                    }
                }
            }

            // when find color, considering tolerance from right
            if (bFind == true)
            {
                if (iResult < m_iRightLimit)
                {
                    iResult = m_iRightLimit;
                }
            }

            return iResult;
        }
    }
}
