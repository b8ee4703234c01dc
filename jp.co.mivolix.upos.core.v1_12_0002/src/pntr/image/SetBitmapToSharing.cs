/*
 * Checks and prepares a registered bitmap when the file name is empty. It produces printer command
 * bytes and fills m_TempSetBitmapStruct with the image's sizes, alignment and commands; a
 * non-empty name goes to the base class instead. CheckImage validates its inputs, clones the
 * command structs and resets the shared temporary state. It then calls CheckAndGetImageNoReg once
 * for the normal image. It calls it a second time, with bSideway true, when a sideways struct is
 * passed or the DPI ratio isn't 1. The normal pass validates parameters, scales the size and may
 * build a download command. The sideway pass adds rotation data to what the normal pass already
 * stored.
 */
using System;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image {
    /// <summary>
    /// <para>SetBitmap(メソッド)のための処理を行います。</para>
    /// <para>スリップで使用しているSetBitmap共有部クラスです。</para>
    /// </summary>
    /// <since_tag>
    /// <revision date="2006/08/21">
    /// 初版
    /// </revision>
    /// </since_tag>
    public class SetBitmapToSharing : SetBitmapEx {
        /// <summary>
        /// <para>出力先チェック（ロゴ番号タイプ）を行います。</para>
        /// <code>
        /// <include file="../../../../../../DocComment/Printer.xml" path="Printer/Method[@name='CheckImage']/*"/>
        /// </code>
        /// <param name="iWidth">
        ///  <include file="../../../../../../DocComment/Printer.xml" path="Printer/Method[@name='CheckImage']/param[@name='width']/*"/>
        /// </param>
        /// <param name="iAlignment">
        ///  <include file="../../../../../../DocComment/Printer.xml" path="Printer/Method[@name='CheckImage']/param[@name='alignment']/*"/>
        /// </param>
        /// <returns>プリンタで実行できるバイナリコード</returns>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        public override byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment,
                ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct,
                ImageCommandStruct sidewayImageCommandStruct) {
            if (0 < strFileName.Length) {
                // A non-empty file name takes the base class path; the registered-image path below
                // runs only for an empty name.
                return base.CheckImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct,
                        imageCommandStruct, sidewayImageCommandStruct);
            }

            // Both structs are required on this path and fail with IllegalParameterException code
            // 1004 plus the parameter's name; the sideways struct may be null.
            if (null == imageDataStruct) {
                throw new IllegalParameterException(1004, "imageDataStruct");
            }

            if (null == imageCommandStruct) {
                throw new IllegalParameterException(1004, "imageCommandStruct");
            }

            // 渡されたコマンド構造体を複製して使用する
            ImageCommandStruct normalImageCommandStruct = (ImageCommandStruct)imageCommandStruct.Clone();
            // Left null when no second pass is needed, in which case CheckImage returns right
            // after the normal pass.
            ImageCommandStruct targetImageCommandStruct = null;
            
            // A passed sideways struct wins over the DPI test. Otherwise a DPI ratio other than
            // exactly 1.0 gives the second pass its own clone of the normal settings, so that pass
            // never writes into the caller's struct.
            if (sidewayImageCommandStruct != null) {
                targetImageCommandStruct = (ImageCommandStruct)sidewayImageCommandStruct.Clone();

            } else if (imageDataStruct.GetDPIRatio() != (Single)1.0f) {
                // DPI比が等倍でない場合は、回転用にも同じ設定を用意する。
                targetImageCommandStruct = (ImageCommandStruct)imageCommandStruct.Clone();
            }
            
            // This is checked only after the argument checks, so null arguments report
            // IllegalParameterException first.
            if (null == m_CheckImageFile || null == m_ImageCommandFactory) {
                throw new PrinterImageException(-1,
                        "Was not initialized.");
            }

            // Bitmap numbers 1 through 20 are accepted, so 0 or 21 fail. The temporary struct is
            // reset before throwing so that nothing from an earlier call stays in it.
            if (iRegistNum < 1 || iRegistNum > 20) {
                 // m_TempSetBitmapStructの初期化
                m_TempSetBitmapStruct.Reset();
                
                // ILLEGAL_PARAMETER
                throw new PrinterImageException(106, 1004, 
                		"\"bitmapNumber\" parameter is illegal.");
            }

            // 一時用のイメージ保持の初期化を行う。
            ClearImageData();

            // m_TempSetBitmapStructの初期化
            m_TempSetBitmapStruct.Reset();

            // オリジナル幅、高さの取得用
            int iOrgImageHeight = imageDataStruct.GetImageHeight();
            // These are read before the first pass because that pass overwrites the struct's image
            // width and height with the scaled print size. The second pass must start from these
            // unscaled values.
            int iOrgImageWidth  = imageDataStruct.GetImageWidth();
            
            // 通常向けのチェックとコマンド生成
            byte [] byCommand = CheckAndGetImageNoReg(iRegistNum, iOrgImageHeight, iOrgImageWidth, 
            		iAlignment, imageDataStruct, normalImageCommandStruct, false);

            // The normal pass wrote its output dimensions into the clone. Only these two values go
            // back to the caller's struct, while the clone itself is the object
            // m_TempSetBitmapStruct keeps.
            imageCommandStruct.SetImageWidth(normalImageCommandStruct.GetImageWidth());
            imageCommandStruct.SetImageHeight(normalImageCommandStruct.GetImageHeight());
            
            // 回転なし
            if (targetImageCommandStruct == null) {
                return byCommand;
            }
            
            // 回転用の値を格納する。
            CheckAndGetImageNoReg(iRegistNum, iOrgImageHeight, iOrgImageWidth, 
            		iAlignment, imageDataStruct, targetImageCommandStruct, true);

            // The sideway pass's result is dropped because that branch only fills
            // m_TempSetBitmapStruct. The normal pass's command bytes are returned in both cases.
            return byCommand;
        }

        /// <summary>
        /// <para>出力先チェック（ロゴ番号タイプ）を行います。</para>
        /// <code>
        /// <include file="../../../../../../DocComment/Printer.xml" path="Printer/Method[@name='CheckImage']/*"/>
        /// </code>
        /// <param name="iRegistNum">
        ///  <include file="../../../../../../DocComment/Printer.xml" path="Printer/Method[@name='CheckImage']/param[@name='bitmapNumber']/*"/>
        /// </param>
        /// <param name="iAlignment">
        ///  <include file="../../../../../../DocComment/Printer.xml" path="Printer/Method[@name='CheckImage']/param[@name='alignment']/*"/>
        /// </param>
        /// <returns>プリンタで実行できるバイナリコード</returns>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        protected virtual byte[] CheckAndGetImageNoReg(int iRegistNum, int iHeight, int iWidth, int iAlignment,
        		ImageDataStruct imageDataStruct,
        		ImageCommandStruct imageCommandStruct, bool bSideway) {

        	// Starts as the given width; the value -11 makes the width be read from
        	// m_CheckImageFile further down.
        	int iWidthForWork = iWidth;
            int iOrgWidth = 0;
            int iOrgHeight = 0;
            int iOptionWidth = 0;
            int iOptionHeight = 0;
            

            // 回転用でない場合のみパラメータチェックを行う
            if (!bSideway) {
            	//Width
                if (iWidthForWork != -11) {
                    // Parameter checks run only on the normal pass. A width must lie between 1 and
                    // the maximum paper width unless it is -11. Alignment must be -1, -2, -3, or 0
                    // up to the maximum paper width.
                    if (iWidthForWork <= 0) {
                        // ILLEGAL_PARAMETER
                        throw new PrinterImageException(106,
                            1004, "\"width\" parameter is illegal.");
                    }

                    if (iWidthForWork > imageDataStruct.GetMaxPaperWidth()) {
                        // ILLEGAL_PARAMETER
                        throw new PrinterImageException(106,
                            1004, "\"width\" parameter is illegal.");
                    }
                }

                //Alignment
                if (iAlignment < 0) {
                    // 左・中央・右以外の負の値は不正
                    if (iAlignment != -1 && iAlignment != -2
                    	 && iAlignment != -3) {
                        // ILLEGAL_PARAMETER
                        throw new PrinterImageException(106,
                            1004, "\"alignment\" parameter is illegal.");
                    }
                } else if (iAlignment > imageDataStruct.GetMaxPaperWidth()) {
                    // ILLEGAL_PARAMETER
                    throw new PrinterImageException(106,
                        1004, "\"alignment\" parameter is illegal.");
                }
            }

            m_CheckImageFile.Clear();

            // ====================
            // 幅に[-11]が指定されたサイズチェック
            // ====================
            if (iWidthForWork == -11) {
                // 幅を取得しなおす
                iWidthForWork = m_CheckImageFile.GetWidth();

                // 用紙サイズと比較して大きすぎる
                if(iWidthForWork > imageDataStruct.GetMaxPaperWidth()
                        || (iWidthForWork + iAlignment) > imageDataStruct.GetMaxPaperWidth()) {
                    // TOOBIG
                    throw new PrinterImageException(114,
                        206, "This image is too big.");
                }
            }

            // オリジナル幅、高さを保持
            imageDataStruct.SetOrgImageHeight(iHeight);
            imageDataStruct.SetOrgImageWidth(iWidth);
            
            if (iWidthForWork > imageCommandStruct.GetWidthScale()) {
                iWidthForWork = iWidthForWork / imageCommandStruct.GetWidthScale();
            }
            if((imageCommandStruct.GetCommandType() & 0x21) == 0x21
                    && (imageCommandStruct.GetFunctionType() & int.MinValue) != 0) {
                iWidthForWork = iWidthForWork * 2;
            }

            // Width and height change places here: iOrgWidth takes iHeight and iOrgHeight takes
            // iWidth, and each is then scaled. For example, iHeight 100, iWidth 200, width scale 2
            // and height scale 3 give iOptionWidth 200 and iOptionHeight 600.
            iOrgWidth = iHeight;
            iOrgHeight = iWidth;
            iOptionWidth = iOrgWidth * imageCommandStruct.GetWidthScale();
            iOptionHeight = iOrgHeight * imageCommandStruct.GetHeightScale();
            // ダウンロードコマンドの縮小指定時は、半分のサイズで格納されるようにする。
            if((imageCommandStruct.GetCommandType() & 0x21) == 0x21
                    && (imageCommandStruct.GetFunctionType() & int.MinValue) != 0) {
                // Halving applies when the command type has both bits 0x01 and 0x20 and the
                // function type has its top bit set. Then 200 by 600 becomes 100 by 300, and
                // integer division drops an odd remainder.
                iOptionWidth = iOptionWidth / 2;
                iOptionHeight = iOptionHeight / 2;
            }

            // 用紙サイズ超過
            if (iOptionWidth > imageDataStruct.GetMaxPaperWidth() ||
            	(imageDataStruct.GetMaxPaperHeight() != -1 &&
            	iOptionHeight > imageDataStruct.GetMaxPaperHeight())) {
                // A maximum paper height of -1 means there is no height limit. Oversize reports
                // TOOBIG (114, 206) when the width came from the file through -11, and an illegal
                // width otherwise.
                if (iWidth == -11) {
                    throw new PrinterImageException(114,
                        206, "This image is too big.");
                
                } else {
                    throw new PrinterImageException(106,
                        1004, "\"width\" parameter is illegal.");
                }
            }

            // 用紙サイズと比較して大きすぎる
            if (iAlignment > 0 && (iOptionWidth + iAlignment) > imageDataStruct.GetMaxPaperWidth()) {
                // ILLEGAL_PARAMETER
                throw new PrinterImageException(106,
                    1004, "\"width\" parameter is illegal.");
            }

            // alignmentにより印刷位置設定
            if(iAlignment == -1) {
                // 左寄せ：0が設定される。
                iAlignment = 0;

            } else if(iAlignment == -2) {
                // Without DMA adjusting, -2 is left as it is and stored negative. With it, a
                // 576-dot paper and a 200-dot print give 188 for centering.
                if (imageDataStruct.GetAdjustingWithDMA() == true) {
                    // 用紙サイズから印刷サイズを減算して２で割った値を補正値にセット
                    iAlignment = (imageDataStruct.GetMaxPaperWidth() - iOptionWidth) / 2;
                }

            } else if(iAlignment == -3) {
                // With DMA adjusting, the same 576-dot paper and 200-dot print give 376 for right
                // alignment; without it, -3 stays as is.
                if(imageDataStruct.GetAdjustingWithDMA() == true) {
                    // 用紙サイズから印刷サイズを減算した値を補正値にセット
                    iAlignment = imageDataStruct.GetMaxPaperWidth() - iOptionWidth;
                }
            }

            // The normal pass stores its results in m_TempSetBitmapStruct, while the sideway pass
            // stores only rotation data.
            if (bSideway == false) {

                // These swapped dimensions are the values CheckImage copies back to the caller's
                // command struct.
                imageCommandStruct.SetImageWidth(iOrgWidth);
                imageCommandStruct.SetImageHeight(iOrgHeight);

                // 一時保持クラスにも情報を設定する。
                m_TempSetBitmapStruct.SetImageCommandStruct(imageCommandStruct);
                m_TempSetBitmapStruct.SetAdjustingWithDMA(imageDataStruct.GetAdjustingWithDMA());
                m_TempSetBitmapStruct.SetAlignment(iAlignment);
                m_TempSetBitmapStruct.SetMaxPaperWidth(imageDataStruct.GetMaxPaperWidth());
                m_TempSetBitmapStruct.SetImageWidth(iOrgWidth);
                m_TempSetBitmapStruct.SetImageHeight(iOrgHeight);

                // ImageDataStructにも印刷サイズを格納する。
                imageDataStruct.SetImageHeight(iOptionHeight);
                // From here the caller's imageDataStruct holds the scaled print size, no longer
                // the image's own size.
                imageDataStruct.SetImageWidth(iOptionWidth);

                // 回転印刷用コマンドの場合に、コマンドを生成して格納する。
                if((imageCommandStruct.GetCommandType() & 0x100) == 0x100) {
                    // Only command types with bit 0x100 generate a command here. Type 0x101 with a
                    // color array whose length isn't 1 returns no bytes, though the temporary
                    // struct is already filled.
                    if(imageCommandStruct.GetCommandType() == 0x101 
                    		&& imageDataStruct.GetColor().Length != 1) {
                        return new byte[0];
                    }
                    	
                    SidewayPrintImageStruct sidewayPrintImageStruct = new SidewayPrintImageStruct();
                    // The factory result is cast to BaseDownloadImageCommand10, and a null result
                    // becomes a PrinterImageException with code -1.
                    BaseDownloadImageCommand10 downloadImageCommand =
                        (BaseDownloadImageCommand10) m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
                    if (downloadImageCommand == null) {
                        // UPOS_E_FAILURE
                        throw new PrinterImageException(-1,
                            "Can not create instance.");
                    }
                    
                    byte [][] primaryColorData = m_CheckImageFile.GetPrimaryColorData();
                    byte [][] costom1ColorData = m_CheckImageFile.GetCostom1ColorData();
                    
                    // Types with bit 0x01 get their raster arrays converted to column order using
                    // the swapped dimensions. The custom color is converted only when it is
                    // present and non-empty.
                    if((imageCommandStruct.GetCommandType() & 0x01) == 0x01) {
                    	primaryColorData = ConvertImageArray.ConvRasterToColumn(primaryColorData,
                    			iOrgWidth, iOrgHeight);
                    	if (costom1ColorData != null && costom1ColorData.Length > 0) {
                    		costom1ColorData = ConvertImageArray.ConvRasterToColumn(costom1ColorData,
                    		    iOrgWidth, iOrgHeight);
                    	}
                    }
                    
                    // The printing command is read from the same command object after
                    // GetImageCommand has built the setting command.
                    m_TempSetBitmapStruct.SetSettingCommand(downloadImageCommand.GetImageCommand(
                        primaryColorData, costom1ColorData, imageCommandStruct, sidewayPrintImageStruct));
                    m_TempSetBitmapStruct.SetPrintingCommand(downloadImageCommand.GetPrintingCommand());

                    // 回転出力に関する情報を格納しておく。
                    if (sidewayPrintImageStruct != null) {
                        // The line feed equals the full dot height, so the rotated image advances
                        // as one block.
                        sidewayPrintImageStruct.SetCommandType(imageCommandStruct.GetCommandType());
                        sidewayPrintImageStruct.SetDotWidth(iOptionWidth);
				        sidewayPrintImageStruct.SetDotHeight(iOptionHeight);

				        // ブロック単位
				        sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
                    }
                    m_TempSetBitmapStruct.SetSidewayPrintImageStruct(sidewayPrintImageStruct);
                    
                    // Returns the setting command just stored, which are the bytes CheckImage
                    // hands back.
                    return m_TempSetBitmapStruct.GetSettingCommand();
                }

                // Other command types return no bytes, while their sizes and alignment stay in
                // m_TempSetBitmapStruct.
                return new byte[0];

            } else {
                // 回転用コマンドの場合は回転用イメージの設定を行う。
                m_TempSetBitmapStruct.SetPrimaryColorData90(m_CheckImageFile.GetPrimaryColorData());
                // The sideway pass keeps the color data unconverted whatever the command type,
                // along with its own struct and swapped dimensions. CheckImage ignores its empty
                // return.
                m_TempSetBitmapStruct.SetCostomColorData90(m_CheckImageFile.GetCostom1ColorData());
                imageCommandStruct.SetImageWidth(iOrgWidth);
                imageCommandStruct.SetImageHeight(iOrgHeight);
                m_TempSetBitmapStruct.SetSidewayImageCommandStruct(imageCommandStruct);
                return new byte[0];
            }
        }
    }
}
