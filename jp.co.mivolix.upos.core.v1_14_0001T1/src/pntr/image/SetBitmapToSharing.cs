/*
 * Registers a bitmap whose pixels come directly in an ImageDataStruct; when a file name is given,
 * the work is handed to the base SetBitmapEx path instead. CheckImage validates its arguments,
 * resets the shared m_TempSetBitmapStruct, and calls CheckAndGetImageNoReg with bSideway false.
 * That first pass validates sizes, works out the printed dimensions, stores them and builds
 * commands for sideway command types. A second pass with bSideway true follows only when a sideway
 * command struct exists; it records the 90° data and depends on the state the first pass left in
 * m_TempSetBitmapStruct, so the two calls must stay in that order.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{

	/// <summary> ビットマップ設定の実装を行うクラスです。
	/// </summary>
	public class SetBitmapToSharing:SetBitmapEx
	{
		/// <summary>
		/// 内容確認済みイメージデータを取得します。
		/// 
		/// </summary>
		/// <param name="iRegistNum">[i]   :ビットマップ登録番号(1～20)</param>
		/// <param name="strFileName">[i]   :イメージデータファイル名(フルパス)
		/// 例:"フォルダ名\\ファイル名.拡張子"
		/// ※空文字の場合はimageDataStructのイメージデータを使用する。
		/// </param>
		/// <param name="iWidth">[i]    :印字するイメージの幅
		/// </param>
		/// <param name="iAlignment">[i]:印字するイメージプリントエリア開始位置からの左オフセット
		/// -1:左, -2:中央, -3:右
		/// </param>
		/// <param name="imageDataStruct">[io]  :イメージデータ構造体</param>
		/// <param name="imageCommandStruct">[io]  :画像印字コマンド設定用データ構造体</param>
		/// <param name="sidewayImageCommandStruct">[io]   :90°回転データ用画像印字コマンド設定用データ構造体
		/// この値がnullでない場合は90°回転させたビットマップの設定も行う。
		/// </param>
		/// <returns>    : 印字を行うためのコマンド配列を返す。</returns>
		/// <exception cref="PrinterImageException">関数内で発生した例外をスローする</exception>
		public override byte[] CheckImage(int iRegistNum, System.String strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct)
		{
			// strFileName must not be null, because its Length is read directly; an empty string
			// selects the direct-data branch.
			if (0 < strFileName.Length)
			{	// ファイル名指定がある --> JavaUPOS系の扱いをする
				return base.CheckImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, imageCommandStruct, sidewayImageCommandStruct);
			}
			else
			{	// ファイル名指定がない --> 直接データ指定
				if (imageDataStruct == null)
				{
					throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "imageDataStruct");
				}
				if (imageCommandStruct == null)
				{
					throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "imageCommandStruct");
				}
				
				// The internal passes write sizes into a clone, and only width and height are
				// copied back to the caller's struct afterwards.
				ImageCommandStruct normalImageCommandStruct = (ImageCommandStruct) imageCommandStruct.Clone();
				
				ImageCommandStruct tempSidewayImageCommandStruct = null;
				if (sidewayImageCommandStruct != null)
				{
					tempSidewayImageCommandStruct = (ImageCommandStruct) sidewayImageCommandStruct.Clone();
				}
				else if (imageDataStruct.GetDPIRatio() != 1f)
				{
					tempSidewayImageCommandStruct = (ImageCommandStruct) imageCommandStruct.Clone();
				}
				
				
				if (m_CheckImageFile == null || m_ImageCommandFactory == null)
				{
					throw new PrinterImageException(- 1, "Was not initialized.");
				}
				// Only registration numbers 1 to 20 are accepted; the temporary struct is reset
				// before throwing so no partial state is left behind.
				if (iRegistNum < 1 || iRegistNum > 20)
				{
					m_TempSetBitmapStruct.Reset();
					throw new PrinterImageException(106, IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "\"bitmapNumber\" parameter is illegal.");
				}
				
				// Both the image data and the temporary struct are cleared before the first pass
				// fills them, so nothing from an earlier registration leaks into this one.
				ClearImageData();
				m_TempSetBitmapStruct.Reset();
				
				int iHeight = imageDataStruct.GetImageHeight();
				
				// On this path the caller's width is replaced by the image's own width, so the
				// iWidth argument has no effect here.
				iWidth = imageDataStruct.GetImageWidth();
				// 情報の受け渡しは引数1と、m_TempSetBitmapStructを介しておこなう
				byte[] abyRet = CheckAndGetImageNoReg(iRegistNum, iHeight, iWidth, iAlignment, imageDataStruct, normalImageCommandStruct, false);
				
				// The caller's struct receives the swapped sizes from the first pass: width is the
				// source height and height is the source width.
				imageCommandStruct.SetImageWidth(normalImageCommandStruct.GetImageWidth());
				imageCommandStruct.SetImageHeight(normalImageCommandStruct.GetImageHeight());
				
				// The sideway pass's return value is discarded; the command bytes returned always
				// come from the normal pass.
				if (tempSidewayImageCommandStruct == null)
				{
					return abyRet;
				}
				else
				{
					//sidewayのBMP作成
					CheckAndGetImageNoReg(iRegistNum, iHeight, iWidth, iAlignment, imageDataStruct, tempSidewayImageCommandStruct, true);
				}
				
				return abyRet;
			}
		}
		
		/// <summary>
		/// ビットマップ設定
		/// 
		/// </summary>
		/// <param name="iRegistNum">[i]   :ビットマップ登録番号</param>
		/// <param name="iHeight">[i]   :もとの画像のイメージ高さ(ドット数)
		/// </param>
		/// <param name="iWidth">[i]    :印字するイメージの幅(ドット数)
		/// </param>
		/// <param name="iAlignment">[i]:印字するイメージプリントエリア開始位置からの左オフセット(ドット数)
		/// -1:左端, -2:中央, -3:右端
		/// </param>
		/// <param name="imageDataStruct">[io]  :イメージデータ構造体</param>
		/// <param name="imageCommandStruct">[io]  :画像印字コマンド設定用データ構造体</param>
		/// <param name="bSideway">[i]  :90°回転用のビットマップをセットアップする時はTrue
		/// 90°回転用の設定は、先にbSideway=falseで呼び出して生成した情報(m_TempSetBitmapStruct)を前提とする。
		/// </param>
		/// <returns>    :印字を行うためのコマンド配列を返す。</returns>
		/// <exception cref="PrinterImageException">関数内で発生した例外をスローする</exception>
		protected virtual byte[] CheckAndGetImageNoReg(int iRegistNum, int iHeight, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, bool bSideway)
		{	
			int calcWidth = iWidth;
			int calcHeight = 0;
			int realWidth = 0;
			int realHeight = 0;
			
			int resImageHeight = 0;
			// Arguments are checked only on the normal pass; the sideway pass reuses values that
			// the normal pass has already validated.
			if (bSideway == false)
			{	// 入力値チェック
				// allow -11 for AutoResize
				if (calcWidth != -11 && calcWidth <= 0)
				{
					throw new PrinterImageException(106, IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "\"width\" parameter is illegal.");
				}
				else if (calcWidth > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(106, IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "\"width\" parameter is illegal.");
				}
				// A negative alignment must be one of the three position codes; a positive one
				// must lie within the paper width.
				if (iAlignment < 0)
				{	// 負の値は-1、-2、-3のみ許可する
					if (!((iAlignment == -1) || (iAlignment == -2) || (iAlignment == -3)))
					{
						throw new PrinterImageException(106, IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "\"alignment\" parameter is illegal.");
					}
				}
				else if (iAlignment > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(106, IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "\"alignment\" parameter is illegal.");
				}
			}
			
			m_CheckImageFile.Clear();
			
			// for AutoResize
			if (calcWidth == -11)
			{
				// in this situation, we need align with the image automatically
				calcWidth = m_CheckImageFile.GetWidth();
				// With -11 the width comes from the checked image itself, and that width plus the
				// alignment must still fit the paper.
				if (calcWidth > imageDataStruct.GetMaxPaperWidth() || calcWidth + iAlignment > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(114, IllegalParameterException.CODE_PARAM_0206_IMAGETOOBIG, "This image is too big.");
				}
			}
			
			// DotSize
			imageDataStruct.SetOrgImageHeight(iHeight);
			imageDataStruct.SetOrgImageWidth(iWidth);
			
			// Width is divided by the width scale only when it is larger than the scale, so a
			// small width is never reduced to 0. Example: width 400 with scale 2 gives 200.
			if (calcWidth > imageCommandStruct.GetWidthScale())
			{
				calcWidth = calcWidth / imageCommandStruct.GetWidthScale();
			}
			if ((imageCommandStruct.GetCommandType() & 33) == 33 && (imageCommandStruct.GetFunctionType() & unchecked((int) 0x80000000)) != 0)
			{	// BitImage OR ColumnImage (Not GraphicsMode) で高分解能モード (Width x 2)
				calcWidth = calcWidth * 2;
			}
			
			// Axes are swapped here: the source height, times the width scale, spans the paper
			// width, and the source width, times the height scale, becomes the printed length.
			// Example: height 300, width 200, width scale 1, height scale 2 gives realHeight 300
			// and resImageHeight 400.
			calcHeight = iHeight;
			realWidth = iWidth;
			realHeight = calcHeight * imageCommandStruct.GetWidthScale();
			resImageHeight = realWidth * imageCommandStruct.GetHeightScale();
			if ((imageCommandStruct.GetCommandType() & 33) == 33 && (imageCommandStruct.GetFunctionType() & unchecked((int) 0x80000000)) != 0)
			{	// BitImage OR ColumnImage の高分解能モードではその倍率分縮小（High resolution）
				realHeight = realHeight / 2;
				resImageHeight = resImageHeight / 2;
			}
			// A maximum paper height of -1 turns off the length check; the width check always
			// applies.
			if ((realHeight > imageDataStruct.GetMaxPaperWidth()) || ((imageDataStruct.GetMaxPaperHeight() != - 1) && (resImageHeight > imageDataStruct.GetMaxPaperHeight())))
			{
				// Auto-resize requests report error 114, image too big, and fixed widths report
				// 106, illegal parameter.
				if (iWidth == -11)
				{	// for AutoResize
					throw new PrinterImageException(114, IllegalParameterException.CODE_PARAM_0206_IMAGETOOBIG, "This image is too big.");
				}
				else
				{
					throw new PrinterImageException(106, IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "\"width\" parameter is illegal.");
				}
			}
			
			// alignment check
			if (iAlignment > 0)
			{
				if (realHeight + iAlignment > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(106, IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "\"width\" parameter is illegal.");
				}
			}
			
			// -1:左, -2:中央, -3:右
			if (iAlignment == -1)
			{
				iAlignment = 0;
			}
			else if (iAlignment == -2)
			{
				// Centre and right are turned into dot offsets only when DMA adjusting is on;
				// otherwise the negative code is stored unchanged. Example: paper 576 and printed
				// width 300 give 138 for centre and 276 for right.
				if (imageDataStruct.GetAdjustingWithDMA())
				{
					iAlignment = ((imageDataStruct.GetMaxPaperWidth() - realHeight) / 2);
				}
			}
			else if (iAlignment == -3)
			{
				if (imageDataStruct.GetAdjustingWithDMA())
				{
					iAlignment = (imageDataStruct.GetMaxPaperWidth() - realHeight);
				}
			}
			
			
			if (bSideway == false)
			{
				// The command struct and the temporary struct store the source height as width and
				// the source width as height, matching the rotated layout.
				imageCommandStruct.SetImageWidth(calcHeight);
				imageCommandStruct.SetImageHeight(realWidth);
				m_TempSetBitmapStruct.SetImageCommandStruct(imageCommandStruct);
				m_TempSetBitmapStruct.SetAdjustingWithDMA(imageDataStruct.GetAdjustingWithDMA());
				m_TempSetBitmapStruct.SetAlignment(iAlignment);
				m_TempSetBitmapStruct.SetMaxPaperWidth(imageDataStruct.GetMaxPaperWidth());
				
				m_TempSetBitmapStruct.SetImageWidth(calcHeight);
				m_TempSetBitmapStruct.SetImageHeight(realWidth);
				// The ImageDataStruct is updated with the scaled printed sizes, which differ from
				// the source sizes kept by SetOrgImageHeight and SetOrgImageWidth.
				imageDataStruct.SetImageHeight(resImageHeight);
				imageDataStruct.SetImageWidth(realHeight);
				
				// for Sideway print image
				if ((imageCommandStruct.GetCommandType() & 256) == 256)
				{
					// Command type 257 needs exactly one colour entry; any other count returns an
					// empty array without building a command.
					if (imageCommandStruct.GetCommandType() == 257)
					{
						if (imageDataStruct.GetColor().Length != 1)
						{
							return new byte[0];
						}
					}
					SidewayPrintImageStruct sidewayPrintImageStruct = new SidewayPrintImageStruct();
					
					// イメージコマンド取得
					// Create Parser.
					BaseDownloadImageCommand10 baseDownloadImageCommand = (BaseDownloadImageCommand10) m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
					// The factory result is cast to BaseDownloadImageCommand10, so a null result
					// becomes error -1, while a different type would fail at the cast.
					if (baseDownloadImageCommand == null)
					{
						throw new PrinterImageException(- 1, "Can not create instance.");
					}
					
					// Analysis Image.
					byte[][] abyPrimaryColor = m_CheckImageFile.GetPrimaryColorData();
					byte[][] abyCostom1Color = m_CheckImageFile.GetCostom1ColorData();
					if ((imageCommandStruct.GetCommandType() & 1) == 1)
					{	// 列単位のコマンドの場合はラスタ形式から列形式に変換する
						// The column conversion takes the sizes in swapped order (source height,
						// then source width), the same order stored in the command struct.
						abyPrimaryColor = ConvertImageArray.ConvRasterToColumn(abyPrimaryColor, calcHeight, realWidth);
						if ((abyCostom1Color != null) && (abyCostom1Color.Length != 0))
						{
							abyCostom1Color = ConvertImageArray.ConvRasterToColumn(abyCostom1Color, calcHeight, realWidth);
						}
					}
					// GetImageCommand may fill sidewayPrintImageStruct; the settings command it
					// returns and the printing command are both kept in the temporary struct.
					m_TempSetBitmapStruct.SetSettingCommand(baseDownloadImageCommand.GetImageCommand(abyPrimaryColor, abyCostom1Color, imageCommandStruct, sidewayPrintImageStruct));
					m_TempSetBitmapStruct.SetPrintingCommand(baseDownloadImageCommand.GetPrintingCommand());
					
					// for SidewayPrint
					if (sidewayPrintImageStruct != null)
					{
						// These values overwrite whatever GetImageCommand wrote into the struct,
						// and the line feed is set equal to the printed length.
						sidewayPrintImageStruct.SetCommandType(imageCommandStruct.GetCommandType());
						sidewayPrintImageStruct.SetDotWidth(realHeight);
						sidewayPrintImageStruct.SetDotHeight(resImageHeight);
						sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
					}
					
					m_TempSetBitmapStruct.SetSidewayPrintImageStruct(sidewayPrintImageStruct);
					//-----for SidewayPrint -----
					
					return m_TempSetBitmapStruct.GetSettingCommand();
				}
				//-----for Sideway print image-----
				
				return new byte[0];
			}
			
			// for sideway
			// 90度回転ビットマップのセット
			m_TempSetBitmapStruct.SetPrimaryColorData90(m_CheckImageFile.GetPrimaryColorData());
			m_TempSetBitmapStruct.SetCostomColorData90(m_CheckImageFile.GetCostom1ColorData());
			
			imageCommandStruct.SetImageWidth(calcHeight);
			imageCommandStruct.SetImageHeight(realWidth);
			m_TempSetBitmapStruct.SetSidewayImageCommandStruct(imageCommandStruct);
			
			
			return new byte[0];
		}
	}
}
