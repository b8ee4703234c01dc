using System;

using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{

/// <summary>
/// Builds one 1-bit-per-pixel raster (8 pixels per byte, MSB leftmost) holding an image and a
/// barcode side by side or overlapped, with white quiet zones drawn around an opaque barcode.
/// </summary>
public class UnitedBarCodeImage {
    protected byte[][] m_abyUnitedImage;
    protected int m_iUnitedImageWidth;
    protected int m_iUnitedImageHeight;
    
    protected int m_iUnitedImageAlignment;
    
    protected int m_iBarCodeX;
    protected int m_iBarCodeY;
    
    protected int m_iImageX;
    protected int m_iImageY;
    
    protected int m_iQuietZoneX;
    protected int m_iQuietZoneY;
    protected int m_iQuietZoneWidth;
    protected int m_iQuietZoneHeight;
    
    public UnitedBarCodeImage() {
    }
    
    //***************************************************************************
    //
    // getメソッド
    //
    //***************************************************************************

    public virtual byte[][] GetUnitedImageData() {
        return m_abyUnitedImage;
    }
    
    public virtual int GetUnitedImageAlignment() {
        return m_iUnitedImageAlignment;
    }
    
    public virtual int GetUnitedImageWidth() {
        return m_iUnitedImageWidth;
    }
    
    public virtual int GetUnitedImageHeight() {
        return m_iUnitedImageHeight;
    }


    
    //***************************************************************************
    //
    // 画像処理メソッド
    //
    //***************************************************************************
    public virtual void UniteImageWithBarcode(BarCodeImageStruct objBarCodeImageStruct, byte[][] abyImageData, int iImageAlignment, int iImageWidth, int iPageWidth) {
        // Heights are row counts of the raster arrays; widths are in pixels.
        bool bIsBarCodeLongerThanImage = false;
        int iImageHeight = abyImageData.Length;
        int iBarCodeHeight = objBarCodeImageStruct.GetHeight();
        int iBarCodeWidth = objBarCodeImageStruct.GetWidth();
        int iBarCodeAlignment = objBarCodeImageStruct.GetAlignment();
        int iBarCodeVerticalAlignment = objBarCodeImageStruct.GetVerticalPosition();
        
        // A single quiet-zone size is used for all four sides and then clipped on each side below.
        int iBarCodeLeftMargin = objBarCodeImageStruct.GetQuietZone();
        int iBarCodeRightMargin = objBarCodeImageStruct.GetQuietZone();
        int iBarCodeTopMargin = objBarCodeImageStruct.GetQuietZone();
        int iBarCodeBottomMargin = objBarCodeImageStruct.GetQuietZone();
        byte[][] abyBarCode = objBarCodeImageStruct.GetImageData();
        
        bool bIsBarCodeOpaque = false;
        if (!objBarCodeImageStruct.GetTransparent()) {
            bIsBarCodeOpaque = true;
        }
        
        //***************************************************************************
        // 異なった大きさのバーコードと画像を合成する場合は、バーコードの幅の大きい方に関する情報を、
        // バーコードの高さの大きい方に関する情報を使用する
        // 例) with NotTransparent
        //   image Height : 10
        //   barcode height : 30
        //          O O O
        //          O O O
        //          O O O
        //        O O O O O 30
        //        O O O O O 
        //       O O O O O O
        //       O O O O O
        //      O O O O  O
        //      O O O O
        //       image     barcode
        //
        //   relative vertical Position :UPOS_PTR_BC_RELATIVE_TOP 
        //     barcodeのvertical position 0 - 5 予約
        //
        //     O O O                Top     o o o o o o               
        //     O O O                        o o o o o o              
        //     O O O                        o o o o o o              
        //   O O O O O 30                   o o o o o o              
        //   O O O O O                 60   o o o o o o              
        //  O O O O O O                      o o o o o o              
        //  O O O O O                        o o o o o o              
        // O O O O  O                        o o o o o o              
        // O O O O                      Bottom
        //   image     barcode                 Unified image     
        //
        //   relative vertical Position :UPOS_PTR_BC_RELATIVE_BOTTOM 
        //
        //                        o o o o o o              
        //                        o o o o o o              
        //                        o o o o o o              
        //   O O O O O 30         o o o o o o              
        //   O O O O O            o o o o o o              
        //  O O O O O O                      o o o o o o              
        //  O O O O O                        o o o o o o              
        // O O O O  O                        o o o o o o              
        // O O O O                            
        //   image     barcode                 Unified image     
        //
        //   relative vertical Position :UPOS_PTR_BC_RELATIVE_MIDDLE 
        //   イメージの中心点からバーコードを底辺を上寄せして配置する
        //
        //        o O O                
        //        o O O                
        //        o O O                
        //   o O O O O O 30            
        //   o O O O O O               
        //  o O O O O O               
        //  o O O O O         
        // o O O O  O         
        // o O O O        
        //   image     barcode 
        //   70 / 2 - 30 = 70 - 65
        //
        //  o o o            
        //  o o o            
        //  o o o             
        // o o o o o         
        // o o o o o         
        //o o o o o o         
        //o o o o o 
        //o o o o  O
        //o o o o O
        //         O O O O
        //         O O O O O
        //        O O O O O O
        //        O O O O O
        //        O O O O  O
        //        O O O O
        //           O O O
        //           O O O
        //           O O O
        //   Unified image     
        //
        //
        //***************************************************************************
        
        //***************************************************************************
        // バーコードが高い
        //***************************************************************************
        if (iImageHeight < iBarCodeHeight) {
            // When the barcode is taller, the united height follows the barcode and no vertical
            // quiet zone is kept.
            bIsBarCodeLongerThanImage = true;
        }
        
        int iLeft = 0;
        int iRight = 0;
        int iUnitedAlignment = HorizontalAlignmenttoPosition(iPageWidth, iImageAlignment, iImageWidth);
        int iBarCodeAlignmentPos = HorizontalAlignmenttoPosition(iPageWidth, iBarCodeAlignment, iBarCodeWidth);
        
        //***************************************************************************
        // 余白の大きさを画像と用紙の範囲に収める
        //***************************************************************************
        if (bIsBarCodeOpaque) {
            if (!bIsBarCodeLongerThanImage) {
                // Vertical margins are clipped to the spare height of the image. With image 70 and
                // barcode 30 the space is 40; for alignment 2 each side may take up to 20.
                int iVerticalSpace = iImageHeight - iBarCodeHeight;
                switch (iBarCodeVerticalAlignment) {
                // Alignment 1 places the barcode at the top, so the top margin is dropped; the
                // default (4) places it at the bottom, so the bottom margin is dropped.
                case 1: 
                    iBarCodeTopMargin = 0;
                    if (iBarCodeBottomMargin > iVerticalSpace) {
                        iBarCodeBottomMargin = iVerticalSpace;
                    }
                    break;
                
                case 2: 
                    iVerticalSpace /= 2;
                    if (iBarCodeTopMargin > iVerticalSpace) {
                        iBarCodeTopMargin = iVerticalSpace;
                    }
                    if (iBarCodeBottomMargin > iVerticalSpace) {
                        iBarCodeBottomMargin = iVerticalSpace;
                    }
                    break;
                
                default: 
                    if (iBarCodeTopMargin > iVerticalSpace) {
                        iBarCodeTopMargin = iVerticalSpace;
                    }
                    iBarCodeBottomMargin = 0;
                    break;
                }
            } else {
                iBarCodeTopMargin = 0;
                iBarCodeBottomMargin = 0;
            }
            
            // The left margin may only extend back to the start of the united area; when the
            // barcode starts at or before that point, it gets no left margin.
            int iLeftSpace = iBarCodeAlignmentPos - iUnitedAlignment;
            int iRightSpace = iPageWidth - (iBarCodeAlignmentPos + iBarCodeWidth);
            if (iLeftSpace > 0) {
                if (iBarCodeLeftMargin > iLeftSpace) {
                    iBarCodeLeftMargin = iLeftSpace;
                }
            } else {
                iBarCodeLeftMargin = 0;
            }
            
            // The right margin is clipped to the page. If the barcode touches the right edge,
            // iRightSpace is 0 and the margin becomes 0.
            if (iRightSpace < iBarCodeRightMargin) {
                iBarCodeRightMargin = iRightSpace;
            }
        } else {
            // A transparent barcode is drawn with no quiet zone at all.
            iBarCodeTopMargin = 0;
            iBarCodeBottomMargin = 0;
            iBarCodeLeftMargin = 0;
            iBarCodeRightMargin = 0;
        }
        
        //***************************************************************************
        // バーコードの左右位置調整 バーコードを余白無くした時の大きさを基準に合わせる
        //                 中心線 
        // 合体前バーコードの横位置 10 10 10 10 10 10 10
        // 合体後画像サイズ                  70
        // margin                    4 2 2 2 2 2 4
        // バーコードスペース         12 14 14 14 14 14 12  // ←一番短くしたいところは左右4
        //                7  12 28 42 56 70 84 98 105
        //                 3   5 10 30 20 27 33 36  // ←バーコード書くスペース（ＱＺあり）
        // リレーで置く場合                 1/ QZあり正規位置
        // リレー横の場合   1/  3/  4/  5/ QZ無し正規位置         7/
        // 中心の場合            2/            6/                 ← ２つのアルゴリズムあり
        // 
        // リレーで置く時は、リレー位置のオフセットを正規位置に加える。
        // リレー横の時は、そのままのレジスタを加える。
        //***************************************************************************
        
        // 水平方向のスペースを左右に取る
        iLeft = System.Math.Min(iUnitedAlignment, iBarCodeAlignmentPos);
        // The right edge includes the right margin but iLeft ignores the left margin, since the
        // left margin was already clipped so it never starts before iUnitedAlignment.
        iRight = System.Math.Max(iUnitedAlignment + iImageWidth, iBarCodeAlignmentPos + iBarCodeWidth + iBarCodeRightMargin);
        
        //***************************************************************************
        // 合体画像作成後設定
        //***************************************************************************
        // 合体後の画像位置
        // 横サイズは、全体サイズから左右のマージンを除いたもの
        m_iUnitedImageWidth = iRight - iLeft;
        // Image and barcode are both placed with the barcode vertical alignment, so their vertical
        // centres, tops or bottoms match.
        m_iUnitedImageHeight = System.Math.Max(iImageHeight, iBarCodeHeight);
        m_iUnitedImageAlignment = iLeft;
        
        m_iImageX = iUnitedAlignment - m_iUnitedImageAlignment;
        m_iImageY = VerticalAlignmenttoPosition(m_iUnitedImageHeight, iBarCodeVerticalAlignment, iImageHeight);
        
        m_iBarCodeX = iBarCodeAlignmentPos - m_iUnitedImageAlignment;
        m_iBarCodeY = VerticalAlignmenttoPosition(m_iUnitedImageHeight, iBarCodeVerticalAlignment, iBarCodeHeight);
        
        if (bIsBarCodeOpaque) {
            m_iQuietZoneX = m_iBarCodeX - iBarCodeLeftMargin;
            // At Y 0 the quiet-zone Y is left at its earlier value, which is 0 on a new object.
            if (!(m_iBarCodeY == 0)) {
                m_iQuietZoneY = m_iBarCodeY - iBarCodeTopMargin;
            }
        } else {
            m_iQuietZoneX = m_iBarCodeX;
            m_iQuietZoneY = m_iBarCodeY;
        }
        
        m_iQuietZoneWidth = iBarCodeLeftMargin + iBarCodeWidth + iBarCodeRightMargin;
        m_iQuietZoneHeight = iBarCodeTopMargin + iBarCodeHeight + iBarCodeBottomMargin;

        // 合体画像エリアを確保する。
        m_abyUnitedImage = CreateWhiteSpace(m_iUnitedImageWidth, m_iUnitedImageHeight);

        //***************************************************************************
        // 並べて描画するためのスペースの確保
        //***************************************************************************
        // 背景としては透明でないもののみを置けば良い
        int iMarginLeft = m_iImageX % 8;
        byte[][] abImageMargin = ConvertImageArray.ConvRasterWithinMargin(abyImageData, iImageWidth, iMarginLeft);
        m_abyUnitedImage = OverlapImages(m_abyUnitedImage, abImageMargin, m_iImageX, m_iImageY);

        //***************************************************************************
        // 背景を非透明 透過対象の色(白固定)を描画し、余白部分を確保する。
        //***************************************************************************
        
        //***************************************************************************
        // 透明色以外を描画して、それから空欄部分を透明色で描画すればいい。
        //***************************************************************************

        if (!bIsBarCodeOpaque) {
            // The transparent path ORs the barcode's black pixels into the image and returns, so
            // no white quiet zone is cut out.
            m_abyUnitedImage = OverlapTransparentImages(m_abyUnitedImage, abyBarCode, iBarCodeWidth, iBarCodeHeight);
            return ;
        }

        //***************************************************************************
        // 透過対象外の余白を描画する。
        //***************************************************************************
        byte[][] abyQuietZone = CreateWhiteSpace(m_iQuietZoneWidth, m_iQuietZoneHeight);
        iMarginLeft = m_iQuietZoneX % 8;
        abImageMargin = ConvertImageArray.ConvRasterWithinMargin(abyQuietZone, m_iQuietZoneWidth, iMarginLeft);
        
        // The bits before the quiet zone's start in the first byte are set to 1 so the AND in
        // CombineImages keeps the image pixels there. For an offset of 3 the mask is 0xE0.
        if (iMarginLeft != 0) {
            byte byTmp = 0x00;
            for (int i = 0; i < iMarginLeft; i++) {
                byTmp |= (byte) (0x01 << 7 - i);
            }
            
            for (int j = 0; j < abImageMargin.Length; j++) {
                abImageMargin[j][0] = byTmp;
            }
        }
        
        // Same for the trailing bits past the zone's right edge: with width 20 and offset 3 the
        // zone ends at bit 23, leaving 1 bit in the last byte, giving mask 0x01.
        iMarginLeft = (8 - (iMarginLeft + m_iQuietZoneWidth) % 8) % 8;
        
        if (iMarginLeft != 0) {
            byte byTmp2 = 0x00;
            for (int k = 0; k < iMarginLeft; k++) {
                byTmp2 |= (byte) (0x01 << k);
            }
            
            for (int l = 0; l < abImageMargin.Length; l++) {
                abImageMargin[l][abImageMargin[l].Length - 1] = byTmp2;
            }
        }

        // An AND merge, so 0 bits in the zone clear image pixels to white and 1 bits keep them.
        m_abyUnitedImage = CombineImages(m_abyUnitedImage, abImageMargin, m_iQuietZoneX, m_iQuietZoneY);

        //***************************************************************************
        // イメージデータがないところを透明にする(3Opastのバグ回避のため)
        //***************************************************************************
        byte[][] abyForeground = new byte[abyBarCode.Length][];
        for (int m = 0; m < abyBarCode.Length; m++) {
            abyForeground[m] = new byte[abyBarCode[m].Length];
            Array.Copy(abyBarCode[m], 0, abyForeground[m], 0, abyBarCode[m].Length);
        }
        
        iMarginLeft = m_iBarCodeX % 8;
        abImageMargin = ConvertImageArray.ConvRasterWithinMargin(abyForeground, iBarCodeWidth, iMarginLeft);
        
        int iImageDataWidth = abImageMargin[0].Length;
        int iFirstColumn = m_iBarCodeX / 8;
        int iLastColumn = m_iBarCodeX / 8 + (iImageDataWidth - 1);
        
        // The edge bytes are ORed with what is already in the united image so that OverlapImages,
        // which overwrites whole bytes, does not erase neighbouring pixels sharing those bytes.
        for (int n = 0; n < abImageMargin.Length; n++) {
            abImageMargin[n][0] |= m_abyUnitedImage[m_iBarCodeY + n][iFirstColumn];
            abImageMargin[n][iImageDataWidth - 1] |= m_abyUnitedImage[m_iBarCodeY + n][iLastColumn];
        }
        
        m_abyUnitedImage = OverlapImages(m_abyUnitedImage, abImageMargin, m_iBarCodeX, m_iBarCodeY);
    }

    //***************************************************************************
    //
    // HORIZONTAL_POSITIONをPositionに変換する関数
    //
    //***************************************************************************
    protected virtual int HorizontalAlignmenttoPosition(int iMaxWidth, int iHorizontalAlignment, int iImageWidth) {
        // Negative values other than the LEFT, CENTER and RIGHT constants are rejected; zero or
        // positive values are used directly as pixel positions.
        int iHorizontalPosition = iHorizontalAlignment;
        if (iMaxWidth < iImageWidth) {
            throw new IllegalParameterException(1004, "ImageWidth is greater than Print Area Width");
        }
        
        if (iHorizontalAlignment < 0 && iHorizontalAlignment != AbstractPrinterConst.PTR_BC_LEFT && iHorizontalAlignment != AbstractPrinterConst.PTR_BC_CENTER && iHorizontalAlignment != AbstractPrinterConst.PTR_BC_RIGHT) {
            throw new IllegalParameterException(1004, "Invalid Alignment");
        }
        
        switch (iHorizontalAlignment) {
        case AbstractPrinterConst.PTR_BC_LEFT: 
            iHorizontalPosition = 0;
            break;
        
        case AbstractPrinterConst.PTR_BC_CENTER: 
            // Integer division rounds down, so with page 576 and width 101 the result is 237.
            iHorizontalPosition = (iMaxWidth - iImageWidth) / 2;
            break;
        
        case AbstractPrinterConst.PTR_BC_RIGHT: 
            iHorizontalPosition = iMaxWidth - iImageWidth;
            break;
        
        default: 
            iHorizontalPosition = iHorizontalAlignment;
            break;
        }
        return iHorizontalPosition;
    }
    
    protected virtual int VerticalAlignmenttoPosition(int iMaxHeight, int iVerticalAlignment, int iImageHeight) {
        int iVerticalPosition = 0;
        
        if (iMaxHeight < iImageHeight) {
            throw new IllegalParameterException(1004, "ImageHeight is greater than Print Area Height");
        }
        
        // Only 1 (top), 2 (middle) and 4 (bottom) are accepted.
        if (iVerticalAlignment != 1 && iVerticalAlignment != 2 && iVerticalAlignment != 4) {
            throw new IllegalParameterException(1004, "Invalid Alignment");
        }
        
        if (iVerticalAlignment == 1) {
            iVerticalPosition = 0;
        } else if (iVerticalAlignment == 2) {
            iVerticalPosition = (iMaxHeight - iImageHeight) / 2;
        } else {
            iVerticalPosition = iMaxHeight - iImageHeight;
        }
        
        return iVerticalPosition;
    }
    
    protected virtual byte[][] CreateWhiteSpace(int iWidth, int iHeight) {
        byte[][] abyWhiteSpace = new byte[iHeight][];
        // Bytes per row are rounded up: a width of 13 needs 2 bytes. New byte arrays are already
        // zero, meaning white.
        int iLineNum = (iWidth + 7) / 8;
        
        for (int i = 0; i < iHeight; i++) {
            abyWhiteSpace[i] = new byte[iLineNum];
            abyWhiteSpace[i].Initialize();
        }
        
        return abyWhiteSpace;
    }
    
    /// <summary>
    /// Rows are copied byte for byte, overwriting the background bytes; the X position is truncated
    /// to a byte boundary, so the foreground must already be shifted for X % 8.
    /// </summary>
    protected virtual byte[][] OverlapImages(byte[][] abyBackground, byte[][] abyForeground, int iXPosition, int iYPosition) {
        if (abyBackground == null) {
            throw new IllegalParameterException(1004, "BackgroundImage");
        }
        
        if (abyForeground == null) {
            throw new IllegalParameterException(1004, "ForegroundImage");
        }
        
        // Only the first row widths are compared, and the X and Y offsets are not counted, so an
        // out-of-range placement shows up as an exception from BlockCopy.
        if (abyBackground.Length < abyForeground.Length || abyBackground[0].Length < abyForeground[0].Length) {
            throw new IllegalParameterException(1004, "Background is smaller than Foreground");
        }
        
        try {
            int iByteXPosition = iXPosition / 8;
            
            for (int i = 0; i < abyForeground.Length; i++) {
                Buffer.BlockCopy(abyForeground[i], 0, abyBackground[i + iYPosition], iByteXPosition, abyForeground[i].Length);
            }
        } catch (System.Exception e) {
            throw e;
        }
        return abyBackground;
    }
    
    /// <summary>
    /// Bitwise AND merge: 0 bits in the foreground force white and 1 bits keep the background,
    /// which is how quiet zones are cut out.
    /// </summary>
    protected virtual byte[][] CombineImages(byte[][] abyBackground, byte[][] abyForeground, int iXPosition, int iYPosition) {
        if (abyBackground == null) {
            throw new IllegalParameterException(1004, "BackgroundImage");
        }
        
        if (abyForeground == null) {
            throw new IllegalParameterException(1004, "ForegroundImage");
        }
        
        if (abyBackground.Length < abyForeground.Length || abyBackground[0].Length < abyForeground[0].Length) {
            throw new IllegalParameterException(1004, "Background is smaller than Foreground");
        }
            
        try {
            int iByteXPosition = iXPosition / 8;
            
            for (int i = 0; i < abyForeground.Length; i++) {
                for (int j = 0; j < abyForeground[i].Length; j++) {
                    abyBackground[i + iYPosition][iByteXPosition + j] &= abyForeground[i][j];
                }
            }
        } catch (System.Exception e) {
            throw e;
        }
        return abyBackground;
    }

    
    //***************************************************************************
    /// 透明色を含んだバーコードデータを合わせると合わない場合があるので、
    /// 透明色のみ上から描いて回避する。
    /// ･ =>1にしていく
    /// ∂ => 1にしていく
    /// B => そのまま1
    /// 
    ///    1の置き場所を保存：左端判定
    ///    そこを1かそのまま合成する。右端：合成した値を保存：
    ///    保存部分で上書きする
    //***************************************************************************
    protected virtual byte[][] OverlapTransparentImages(byte[][] abyBackground, byte[][] abyBarCode, int iBarCodeWidth, int iBarCodeHeight) {
        // An OR merge adds black barcode pixels and never clears image pixels, so transparent
        // barcode areas show the image beneath.
        int iMarginLeft = m_iBarCodeX % 8;
        byte[][] abyBarCodeMargin = ConvertImageArray.ConvRasterWithinMargin(abyBarCode, iBarCodeWidth, iMarginLeft);
        
        int iFirstColumn = m_iBarCodeX / 8;
        // The +7 sets the column end past the barcode's last pixel in bytes; the shifted barcode
        // rows must have at least this many bytes or the index goes out of range.
        int iLastColumn = (m_iBarCodeX + iBarCodeWidth + 7) / 8;
        
        for (int i = m_iBarCodeY + iBarCodeHeight, j = m_iBarCodeY; j < i; j++) {
            for (int k = iFirstColumn; k < iLastColumn; k++) {
                abyBackground[j][k] |= abyBarCodeMargin[j - m_iBarCodeY][k - iFirstColumn];
            }
        }
        
        return abyBackground;
    }

}
}
