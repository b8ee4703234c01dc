/*
 * Turns a bitmap file or in-memory bitmap into printer command bytes. SetClassNameStruct must run
 * first: it creates by reflection the image checker that supplies sizes and colour rows, and the
 * factory that picks a command builder; without both, GetImageCommandExtended throws.
 * GetImageCommand and GetMemoryBitmapImageCommand both lead into GetImageCommandExtended, which
 * checks width and alignment, sizes the image in dots and records layout state in fields. It then
 * calls CreateCommand, which places the image and wraps the builder's output in alignment
 * commands. CheckPageModeImage reuses that path with page mode switched on, and its result is
 * handed out once by GetPageModeImageStruct; 90-degree prints leave sideways data for one
 * GetSidewayPrintImageStruct call.
 */
using System;

using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	public class PrintBitmap : BasePrintBitmap
	{
		// ビットマップ幅・配置の指定値
		private const int PTR_BM_ASIS = -11;
		/// <summary>
		/// Negative alignments are only these three constants; zero and positive alignments are dot
		/// positions, and the -11 width means take the image's own width.
		/// </summary>
		private const int PTR_BM_LEFT = -1;
		private const int PTR_BM_CENTER = -2;
		private const int PTR_BM_RIGHT = -3;

		// 回転指定値
		private const int PTR_RP_NORMAL = 1;
		private const int PTR_RP_RIGHT90 = 257;
		private const int PTR_RP_LEFT90 = 258;
		private const int PTR_RP_ROTATE180 = 259;

		// ページモード印字方向
		private const int PTR_PD_LEFT_TO_RIGHT = 1;
		private const int PTR_PD_BOTTOM_TO_TOP = 2;
		private const int PTR_PD_RIGHT_TO_LEFT = 3;
		private const int PTR_PD_TOP_TO_BOTTOM = 4;

		// エラーコード
		private const int OPOS_E_ILLEGAL = 106;
		private const int OPOS_E_EXTENDED = 114;
		private const int OPOS_EPTR_TOOBIG = 206;
		private const int RESULT_E_ILLEGALPARAM = 1004;

		// 画像コマンド種別フラグ
		private const int COMMAND_FLAG_COLUMNFORMAT = 1;
		/// <summary>
		/// Bit flags tested against the command type: column format makes CreateCommand turn rows
		/// into columns, and the 8-dot flag moves widths that are not a multiple of 8 onto DMA
		/// padding.
		/// </summary>
		private const int COMMAND_FLAG_8DOT_POSITION = 2;

		protected BaseCheckImageFile m_CheckImageFile;
		
		protected ImageCommandFactory m_ImageCommandFactory;
		
		/// <summary>
		/// Pixel size after conversion; CreateCommand enlarges it when it pads or scales the
		/// arrays.
		/// </summary>
		protected int m_iPixelWidth;
		
		protected int m_iPixelHeight;
		
		/// <summary>
		/// Alignment as received, which CreateCommand then rewrites into a dot position or an
		/// alignment constant.
		/// </summary>
		protected int m_iAlignment;
		
		protected int m_iRotateMode;
		
		/// <summary>
		/// Paper width in dots, used to mirror positions for 180-degree prints and to centre or
		/// right-align with DMA.
		/// </summary>
		protected int m_iMaxPaperSize;
		
		protected bool m_bAdjustingWithDMA;
		
		/// <summary>
		/// Printed size in dots, which is the pixel size times the scale factors and is halved for
		/// double width.
		/// </summary>
		protected int m_iDotWidth;
		
		protected int m_iDotHeight;
		
		protected int m_iCommandType;
		
		protected int m_iLFDot;
		/// <summary>
		/// Hand-off slots that their Get methods return once and then clear.
		/// </summary>
		protected SidewayPrintImageStruct m_SidewayImageStruct;
		protected PageModeImageStruct m_PageModeImageStruct;
		/// <summary>
		/// True only while CheckPageModeImage builds, and it makes CreateCommand place the image
		/// against the page width rather than the paper width.
		/// </summary>
		protected bool m_bPageMode = false;
		/// <summary>
		/// Page size as the image sees it, with width and height swapped for vertical print
		/// directions.
		/// </summary>
		protected int m_iPageWidth;
		protected int m_iPageHeight;

		public PrintBitmap()
		{
		}// メソッド PrintBitmap の終了

		public virtual void SetClassNameStruct(ImageClassNameStruct classNameStruct)
		{
			// Both helpers follow the same name rules as ImageControlFactory; on failure both are
			// cleared and the exception is rethrown, so GetImageCommandExtended refuses to run
			// until a later call succeeds.
			try
			{
				// System.Type型のオブジェクトを使ってクラス名から、インスタンスを生成する
				if (classNameStruct.GetCheckImageFileClassAssemName() == null ||
					classNameStruct.GetCheckImageFileClassAssemName().Equals(""))
				{
					// アセンブリ名が無い場合はフルパスでのクラス名となる
					// コンストラクタに渡す引数はないので、コンストラクタ引数なしのものを使用する
					m_CheckImageFile = (BaseCheckImageFile)
						
						System.Type.GetType(
						classNameStruct.GetCheckImageFileClassName())
						.GetConstructor(new System.Type[] {}).Invoke(new Object[] {});
				}
				else
				{
					// アセンブリ名がある場合はアセンブリ修飾名
					System.Type _type = System.Type.GetType(classNameStruct.GetCheckImageFileClassName() + "," + classNameStruct.GetCheckImageFileClassAssemName());
					m_CheckImageFile = (BaseCheckImageFile)System.Activator.CreateInstance(_type);
				}
				
				// System.Type型のオブジェクトを使ってクラス名から、インスタンスを生成する
				if (classNameStruct.GetCommandFactoryClassAssemName() == null ||
					classNameStruct.GetCommandFactoryClassAssemName().Equals(""))
				{
					// アセンブリ名が無い場合はフルパスでのクラス名となる
					// コンストラクタに渡す引数はないので、コンストラクタ引数なしのものを使用する
					m_ImageCommandFactory = (ImageCommandFactory)
						
						System.Type.GetType(
						classNameStruct.GetCommandFactoryClassName())
						.GetConstructor(new System.Type[] {}).Invoke(new Object[] {});
				}
				else
				{
					// アセンブリ名がある場合はアセンブリ修飾名
					System.Type _type = System.Type.GetType(classNameStruct.GetCommandFactoryClassName() + "," + classNameStruct.GetCommandFactoryClassAssemName());
					m_ImageCommandFactory = (ImageCommandFactory)System.Activator.CreateInstance(_type);
				}
			}
			catch (System.Exception e)
			{
				m_CheckImageFile = null;
				m_ImageCommandFactory = null;
				throw e;
			}
		}// メソッド SetClassNameStruct の終了

		/// <summary>
		/// Returns a copy and clears the field, so each sideways result is handed out once; a
		/// second call gets null until a new command is built.
		/// </summary>
		public virtual SidewayPrintImageStruct GetSidewayPrintImageStruct()
		{
			if (null == m_SidewayImageStruct)
			{
				return null;
			}
			
			SidewayPrintImageStruct result = (SidewayPrintImageStruct)m_SidewayImageStruct.Clone();
			
			// 2度返すことはしない
			m_SidewayImageStruct = null;
			
			return result;
		}
		
		/// <summary>
		/// Same one-shot hand-off as the sideways result, for the data made by CheckPageModeImage.
		/// </summary>
		public virtual PageModeImageStruct GetPageModeImageStruct()
		{
			if (null == m_PageModeImageStruct)
			{
				return null;
			}
			
			PageModeImageStruct result = (PageModeImageStruct)m_PageModeImageStruct.Clone();
			
			// 2度返すことはしない
			m_PageModeImageStruct = null;
			
			return result;
		}
		
		public virtual void ClearImageData()
		{
			if (m_CheckImageFile != null) m_CheckImageFile.Clear();
		}// メソッド ClearImageData の終了

		public virtual void CheckPageModeImage(CommonPrinterService.ImageDataType eImageDataType, System.String strFileName,
			System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, int iWidth, int iAlignment,
			int iDirection, System.Drawing.Size objPageModeSize, ImageDataStruct imageDataStruct, 
			ImageCommandStruct imageCommandStruct)
		{
			// ページモード印刷時用のイメージを作成
			m_bPageMode = true;
			// The page direction maps to a rotation, and the page size is turned to the image's
			// axes; for example, a 512x800 page printed top to bottom becomes page width 800 and
			// height 512, with RIGHT90 rotation.
			int iNormalDirection = iDirection;
			// The pending sideways result is saved because the build below overwrites it, and the
			// finally block puts it back.
			SidewayPrintImageStruct oldSidewayPrintImageStruct = m_SidewayImageStruct;
			PageModeImageStruct oldPageModeImageStruct = null;
			switch (iDirection)
			{
				case PTR_PD_LEFT_TO_RIGHT:
					iNormalDirection = PTR_RP_NORMAL;
					m_iPageWidth = objPageModeSize.Width;
					m_iPageHeight = objPageModeSize.Height;
					break;
				case PTR_PD_TOP_TO_BOTTOM:
					iNormalDirection = PTR_RP_RIGHT90;
					m_iPageWidth = objPageModeSize.Height;
					m_iPageHeight = objPageModeSize.Width;
					break;
				case PTR_PD_BOTTOM_TO_TOP:
					iNormalDirection = PTR_RP_LEFT90;
					m_iPageWidth = objPageModeSize.Height;
					m_iPageHeight = objPageModeSize.Width;
					break;
				case PTR_PD_RIGHT_TO_LEFT:
					iNormalDirection = PTR_RP_NORMAL;
					m_iPageWidth = objPageModeSize.Width;
					m_iPageHeight = objPageModeSize.Height;
					break;
				default :
					throw new IllegalParameterException(RESULT_E_ILLEGALPARAM, "iRotateMode");
			}// switch イベント direction の終了
			try
			{
				// The command bytes returned here are not kept; only the sideways data that
				// CreateCommand leaves behind is used.
				switch (eImageDataType)
				{
					case CommonPrinterService.ImageDataType.FileName:
						// メソッド GetImageCommand の呼び出し
						GetImageCommand(strFileName, iWidth, iAlignment, iNormalDirection,
							imageDataStruct, imageCommandStruct);
						break;
					case CommonPrinterService.ImageDataType.BitmapObject:
						// メソッド GetMemoryBitmapImageCommand の呼び出し
						GetMemoryBitmapImageCommand(objBitmap, type, iWidth, iAlignment,
							iNormalDirection, imageDataStruct, imageCommandStruct);
						break;
				}// switch イベント eImageDataType の終了
				// ページモード印刷時用のイメージ情報を作成
				if (null != m_SidewayImageStruct)
				{
					// ページモード時用のイメージ情報を作成
					oldPageModeImageStruct = new PageModeImageStruct();
					oldPageModeImageStruct.SetCommandType(m_SidewayImageStruct.GetCommandType());
					oldPageModeImageStruct.SetDotHeight(m_SidewayImageStruct.GetDotHeight());
					oldPageModeImageStruct.SetDotWidth(m_SidewayImageStruct.GetDotWidth());
					oldPageModeImageStruct.SetLineFeedDots(m_SidewayImageStruct.GetLineFeedDots());
					oldPageModeImageStruct.SetPrintingCommand(m_SidewayImageStruct.GetPrintingCommand());
				}
			}
			finally
			{
				m_bPageMode = false;
				// その他情報を復旧
				// 縦方向印刷情報
				m_SidewayImageStruct = oldSidewayPrintImageStruct;
			}
			// Reached only if the build did not throw; a build that made no sideways data, such as
			// the empty return when the image overruns the page, stores null here.
			m_PageModeImageStruct = oldPageModeImageStruct;
		}// メソッド CheckPageModeImage の終了

		/// <summary> 
		/// 検証済みファイルイメージよりビットマップ印刷命令を作成する
		/// </summary>
		/// <returns>
		/// ビットマップ印刷命令
		/// </returns>
		public virtual byte[] GetImageCommand(System.String strFileName, int iWidth, int iAlignment, int iRotateMode,
			ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
		{
			byte[] result = GetImageCommandExtended(CommonPrinterService.ImageDataType.FileName, strFileName,
				null, 0, iWidth, iAlignment, iRotateMode,
				imageDataStruct, imageCommandStruct);
			return result;
		}// メソッド GetImageCommand の終了

		/// <summary> 
		/// 検証済みメモリビットマップイメージよりビットマップ印刷命令を作成する
		/// </summary>
		/// <returns>
		/// ビットマップ印刷命令
		/// </returns>
		public virtual byte[] GetMemoryBitmapImageCommand(System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type,
			int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct,
			ImageCommandStruct imageCommandStruct)
		{
			byte[] result = GetImageCommandExtended(CommonPrinterService.ImageDataType.BitmapObject, null, objBitmap, type, iWidth,
				iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
			return result;
		}// メソッド GetMemoryBitmapImageCommand の終了

		/// <summary> 
		/// 検証済みイメージよりビットマップ印刷命令を作成する
		/// </summary>
		/// <returns>
		/// ビットマップ印刷命令
		/// </returns>
		public virtual byte[] GetImageCommandExtended(CommonPrinterService.ImageDataType eImageDataType,
			System.String strFileName, System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type,
			int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct,
			ImageCommandStruct imageCommandStruct)
		{
			if (null == imageDataStruct)
			{
				throw new IllegalParameterException(RESULT_E_ILLEGALPARAM, "imageDataStruct");
			}
			
			if (null == imageCommandStruct)
			{
				throw new IllegalParameterException(RESULT_E_ILLEGALPARAM, "imageCommandStruct");
			}
			
			// 引数チェック、初期化
			ImageCommandStruct cloneImageCommandStruct = (ImageCommandStruct)imageCommandStruct.Clone();
			// Both helpers come from SetClassNameStruct, and without them the image can be neither
			// read nor built.
			if (m_CheckImageFile == null || m_ImageCommandFactory == null)
			{
				throw new PrinterImageException(-1, "Was not initialized.");
			}
			
			int width = iWidth;
			// Width must be ASIS or positive and, checked next, no wider than the paper; ASIS
			// passes the paper check because it is negative.
			if (width != PTR_BM_ASIS && width <= 0)
			{
				throw new PrinterImageException(OPOS_E_ILLEGAL,
					RESULT_E_ILLEGALPARAM,
					"\"width\" parameter is illegal.");
			}
			
			if (width > imageDataStruct.GetMaxPaperWidth())
			{
				throw new PrinterImageException(OPOS_E_ILLEGAL,
					RESULT_E_ILLEGALPARAM, 
					"\"width\" parameter is illegal.");
			}
			
			// Zero and positive values are dot positions, and among negative values only the left,
			// center and right constants pass.
			if (iAlignment < 0 && iAlignment != PTR_BM_LEFT &&
				iAlignment != PTR_BM_CENTER && 
				iAlignment != PTR_BM_RIGHT)
			{
				throw new PrinterImageException(OPOS_E_ILLEGAL,
					RESULT_E_ILLEGALPARAM,
					"\"alignment\" parameter is illegal.");
			}
			
			// ビットマップファイルの幅、高さを取得する
			m_CheckImageFile.Clear();
			// Only the file and bitmap types load a source into the checker.
			if (eImageDataType == CommonPrinterService.ImageDataType.FileName)
			{
				m_CheckImageFile.CheckFile(strFileName);
			}
			else if (eImageDataType == CommonPrinterService.ImageDataType.BitmapObject)
			{
				m_CheckImageFile.SetBitmapData(objBitmap, type);
			}
			
			// ASIS takes the image's own width, so its size errors are reported as too big rather
			// than as an illegal width.
			if (width == PTR_BM_ASIS)
			{
				width = m_CheckImageFile.GetWidth();
				
				if (width > imageDataStruct.GetMaxPaperWidth() ||
					(width + iAlignment) > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(OPOS_E_EXTENDED,
						OPOS_EPTR_TOOBIG,
						"This image is too big.");
				}
			}
			
			// Recorded before ConvImageToPixels, after which GetWidth and GetHeight are read again
			// for the converted size.
			imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
			imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());
			
			// UPOS 1.3 KIOSKプリンタ対応 2006/09/22
			if (width > cloneImageCommandStruct.GetWidthScale())
			{
				// Integer division brings the width back to source pixels; for example, 400 at
				// width scale 2 gives 200, while a width not above the scale is left as it is.
				width = width / cloneImageCommandStruct.GetWidthScale();
			}
			// When the command type has both bits of 33 set and the function type has its sign bit
			// set, the width is doubled here and the dot sizes are halved after conversion.
			if ((cloneImageCommandStruct.GetCommandType() & 33) == 33 &&
				(cloneImageCommandStruct.GetFunctionType() & System.Int32.MinValue) != 0) 
			{
				// 倍幅のサポートはintのMSBが1であることで示されている
				width *= 2;
			}
			
			// For 90-degree rotations, a DPI ratio other than 1 also divides the width; for
			// example, ratio 2.0 turns 200 into 100.
			float tmpratio = imageDataStruct.GetDPIRatio();
			
			// 2003/09/02 縦方向印刷の場合はディップスイッチ倍密モードであれば
			// 幅情報も半分にしなければならない
			if (tmpratio != 1.0f &&
				(iRotateMode == PTR_RP_RIGHT90 || iRotateMode == PTR_RP_LEFT90))
			{
				width = (int)(width / tmpratio);
			}
			
			// The ratio passed to conversion combines DPI with the scale aspect; for example,
			// ratio 1.0 with width scale 2 and height scale 1 gives 2.0.
			tmpratio = tmpratio * cloneImageCommandStruct.GetWidthScale() / cloneImageCommandStruct.GetHeightScale();
			
			// 画像を印字したドット幅をファイルの高さ、幅から求める
			m_CheckImageFile.ConvImageToPixels(width, tmpratio);
			
			// 画素の幅、高さを取得する
			m_iPixelWidth = m_CheckImageFile.GetWidth();
			m_iPixelHeight = m_CheckImageFile.GetHeight();
			
			// For example, 200 pixels at width scale 2 gives 400 dots.
			m_iDotWidth = m_iPixelWidth * cloneImageCommandStruct.GetWidthScale();
			m_iDotHeight = m_iPixelHeight * cloneImageCommandStruct.GetHeightScale();
			
			// UPOS 1.3 KIOSKプリンタ対応 2006/09/22
			if ((cloneImageCommandStruct.GetCommandType() & 33) == 33 &&
				(cloneImageCommandStruct.GetFunctionType() & System.Int32.MinValue) != 0) 
			{
				m_iDotWidth /= 2;
				m_iDotHeight /= 2;
			}
			
			// A max paper height of -1 skips the height check; with ASIS the failure is reported
			// as too big, otherwise the caller's width is rejected.
			if (m_iDotWidth > imageDataStruct.GetMaxPaperWidth() ||
				(imageDataStruct.GetMaxPaperHeight() != -1 &&
				m_iDotHeight > imageDataStruct.GetMaxPaperHeight()))
			{
				// 横幅指定なしでファイルの大きさが印刷可能範囲より大きい場合
				if (iWidth == PTR_BM_ASIS)
				{
					throw new PrinterImageException(OPOS_E_EXTENDED,
						OPOS_EPTR_TOOBIG,
						"This image is too big.");
				}

				throw new PrinterImageException(OPOS_E_ILLEGAL,
					RESULT_E_ILLEGALPARAM,
					"\"width\" parameter is illegal.");
			}
			
			// 画像イメージデータをプリンタイメージに合わせて値を変換する
			m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), imageDataStruct.GetReduceMode());
			
			// 色番号ごとの色カオスデータをドットデータ形式に変換し色の順番に並び替えて
			// １行の色ごとのドットマップデータで取得する
			byte[][] primaryColorArray = m_CheckImageFile.GetPrimaryColorData();
			byte[][] costom1ColorArray = m_CheckImageFile.GetCostom1ColorData();

			// メンバ変数にコピー
			cloneImageCommandStruct.SetImageWidth(m_iPixelWidth);
			cloneImageCommandStruct.SetImageHeight(m_iPixelHeight);
			// CreateCommand reads these fields as its inputs, so they must be set before it runs,
			// and each call overwrites the last image's values.
			this.m_iAlignment = iAlignment;
			this.m_iRotateMode = iRotateMode;
			this.m_iMaxPaperSize = imageDataStruct.GetMaxPaperWidth();
			this.m_bAdjustingWithDMA = imageDataStruct.GetAdjustingWithDMA();
			this.m_iCommandType = cloneImageCommandStruct.GetCommandType();
			
			// 処理結果情報を呼び出し元に返す
			imageDataStruct.SetImageHeight(m_iDotHeight);
			imageDataStruct.SetImageWidth(m_iDotWidth);
			
			return CreateCommand(primaryColorArray, costom1ColorArray, cloneImageCommandStruct);
		}// メソッド GetImageCommandExtended の終了

		/// <summary> 
		/// 画像印刷命令を作成する
		/// </summary>
		/// <returns>
		/// ビットマップ印刷命令
		/// </returns>
		protected virtual byte[] CreateCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct imageCommandStruct)
		{
			// 仕様説明：
			//	・横方向位置調整
			// 　DMAを使う場合はイメージデータの作り替えにより、
			// 　使わない場合は位置指定コマンドにより配置を行う
			
			//-----<使用する命令呼び出しフラグを決める>-----
			int iAddLeftMargin = 0;
			// Starts from the caller's DMA choice; the 8-dot rule below may turn it on for this
			// call alone, without changing m_bAdjustingWithDMA.
			bool bUseAdjustingDMA = m_bAdjustingWithDMA;
			// Cleared first, so sideways data exists only when this call is in page mode or
			// rotated by 90 degrees.
			m_SidewayImageStruct = null;
			
			BaseImageCommand10 imageCommand;
			
			//-----<左マージンのチェック>-----
			if (m_bPageMode)
			{
				// In page mode, the image is placed against the page width, and an overrun yields
				// no bytes; for example, with page 512 and 200 dots, center gives (512-200)/2 =
				// 156 and right gives 312.
				if ((m_iAlignment + m_iDotWidth) > m_iPageWidth)
				{
					// 用紙幅を超える場合は何もしない
					return new byte[0];
				}
				// Page mode never pads the arrays; the position is sent later through
				// SetHorizontalPosition.
				bUseAdjustingDMA = false;
				
				// 縦方向印字あり
				m_SidewayImageStruct = new SidewayPrintImageStruct();
				
				// ページモードの場合はここで横方向のマージンの計算をする
				if (m_iAlignment == PTR_BM_LEFT)
				{
					m_iAlignment = 0;
				}
				else if (m_iAlignment == PTR_BM_CENTER)
				{
					m_iAlignment = (m_iPageWidth - m_iDotWidth) / 2;
				}
				else if (m_iAlignment == PTR_BM_RIGHT)
				{
					m_iAlignment = m_iPageWidth - m_iDotWidth;
				}
			}
			else switch (m_iRotateMode)
				{
					// Images rotated by 90 degrees are sent at alignment 0, so no alignment bytes
					// surround them, and sideways data is collected.
					case PTR_RP_RIGHT90:
					case PTR_RP_LEFT90:
						m_iAlignment = 0;
						// 縦方向印字あり
						m_SidewayImageStruct = new SidewayPrintImageStruct();
						break;
					// A 180-degree turn mirrors placement: left becomes right, right becomes left,
					// and a position n becomes max - (dots + n); for example, paper 576, 200 dots
					// and n 50 give 326.
					case PTR_RP_ROTATE180:
					{
						// 左マージンの位置決定(180度回転のとき)
						if (m_iAlignment == PTR_BM_LEFT || m_iAlignment == 0)
						{
							if (bUseAdjustingDMA == true)
							{
								m_iAlignment = m_iMaxPaperSize - m_iDotWidth;
							}
							else
							{
								// Without DMA, a mirrored left image is right-aligned by command,
								// unless the printer positions in 8-dot steps and the pixel width
								// is not a multiple of 8, in which case DMA padding is used.
								m_iAlignment = PTR_BM_RIGHT;

								// UPOS 1.3 KIOSKプリンタ対応 2006/09/22
								if (m_iPixelWidth % 8 != 0 &&
									((imageCommandStruct.GetCommandType() & COMMAND_FLAG_8DOT_POSITION) == COMMAND_FLAG_8DOT_POSITION)) 
								{
									// H移動位置指定が８ドット単位のプリンタの場合
									// トータルで画像幅が８ドットの倍数でない場合には、
									// DMAで対応する。
									bUseAdjustingDMA = true;
								}
							}
						}
						else if (m_iAlignment > 0)
						{
							m_iAlignment = m_iMaxPaperSize - (m_iDotWidth + m_iAlignment);
						}
						else if (m_iAlignment == PTR_BM_CENTER)
						{
							if (bUseAdjustingDMA == true)
							{
								m_iAlignment = (m_iMaxPaperSize - m_iDotWidth) / 2;
							}
							else if (m_iPixelWidth % 8 != 0 &&
								((imageCommandStruct.GetCommandType() & COMMAND_FLAG_8DOT_POSITION) == COMMAND_FLAG_8DOT_POSITION)) 
							{
								// H移動位置指定が８ドット単位のプリンタの場合
								// トータルで画像幅が８ドットの倍数でない場合には、
								// DMAで対応する。
								bUseAdjustingDMA = true;
							}
						}
						else if (m_iAlignment == PTR_BM_RIGHT)
						{
							m_iAlignment = 0;
						}
						// The counts stay 1 unless DMA adjustment was configured; then the arrays
						// are enlarged by the scales, and the builder is told to use scale 1.
						int iRowHorizontalOffsetCount = 1;
						int iRowVerticalOffsetCount = 1;
						// --- <配置位置からDMA使用可能な位置を算出> ---
						if (bUseAdjustingDMA == true)
						{
							if (m_bAdjustingWithDMA)
							{
								//  DMA配置を行う場合は倍率を配列側で展開する
								iRowHorizontalOffsetCount = imageCommandStruct.GetWidthScale();
								iRowVerticalOffsetCount = imageCommandStruct.GetHeightScale();
								imageCommandStruct.SetWidthScale(1);
								imageCommandStruct.SetHeightScale(1);
							}
							// A position is rounded down to a multiple of 8, and the remainder
							// becomes left padding in the array; for example, 326 becomes 320 with
							// 6 dots of padding.
							if (m_iAlignment > 0)
							{
								// 指定位置を８ドット単位に揃え、端数は配列側の余白で調整する
								iAddLeftMargin = m_iAlignment % 8;
								m_iAlignment -= iAddLeftMargin;
							}
							else if (m_iAlignment == PTR_BM_CENTER)
							{
								// With configured DMA, centre padding is 4 minus the dot width
								// modulo 4; otherwise, 203 pixels give 203 % 8 = 3, so the padding
								// is (8-3)/2 = 2.
								if (m_bAdjustingWithDMA)
								{
									iAddLeftMargin = 4 - (m_iDotWidth % 4);
								}
								else
									iAddLeftMargin = ((8 - (m_iPixelWidth % 8))) / 2;
							}
							else if (m_iAlignment == PTR_BM_RIGHT)
							{
								// Right padding is 8 minus the width modulo 8; for example, 203
								// pixels give 5.
								if (m_bAdjustingWithDMA)
								{
									iAddLeftMargin = 8 - (m_iDotWidth % 8);
								}
								else
								{
									iAddLeftMargin = 8 - m_iPixelWidth % 8;
								}
							}
						}
						
						// --- <配置用の配列の取得> ---
						abyPrimaryColor = ConvertImageArray.ConvRotate180WithinMargin(abyPrimaryColor,
							m_iPixelWidth, iAddLeftMargin, iRowHorizontalOffsetCount, iRowVerticalOffsetCount);
						// The custom colour array may be null, and it is then left as it is.
						if (abyCustomColor != null)
						{
							abyCustomColor = ConvertImageArray.ConvRotate180WithinMargin(abyCustomColor,
							m_iPixelWidth, iAddLeftMargin, iRowHorizontalOffsetCount, iRowVerticalOffsetCount);
						}
						
						// 配置用の配列に合わせて画素数を補正する
						m_iPixelWidth = m_iPixelWidth * iRowHorizontalOffsetCount;
						// Pixel size must match the rebuilt arrays, so the width is scaled and
						// then padded; for example, 100 pixels at scale 2 with 6 padding dots give
						// 206.
						m_iPixelWidth = m_iPixelWidth + iAddLeftMargin;
						m_iPixelHeight = m_iPixelHeight * iRowVerticalOffsetCount;

						imageCommandStruct.SetImageWidth(m_iPixelWidth);
						imageCommandStruct.SetImageHeight(m_iPixelHeight);
						break;
					}

					// Normal printing keeps left as a constant; center and right become dot
					// positions only with configured DMA, or they turn DMA on under the same 8-dot
					// rule.
					default :
						// 左マージンの位置決定(通常印刷のとき)
						if (m_iAlignment == PTR_BM_LEFT)
						{
							m_iAlignment = PTR_BM_LEFT;
						}
						else if (m_iAlignment == PTR_BM_CENTER)
						{
							if (bUseAdjustingDMA == true)
							{
								m_iAlignment = (m_iMaxPaperSize - m_iDotWidth) / 2;
							}
							else if (m_iPixelWidth % 8 != 0 &&
								((imageCommandStruct.GetCommandType() & COMMAND_FLAG_8DOT_POSITION) == COMMAND_FLAG_8DOT_POSITION)) 
							{
								// H移動位置指定が８ドット単位のプリンタの場合
								// トータルで画像幅が８ドットの倍数でない場合には、
								// DMAで対応する。
								bUseAdjustingDMA = true;
							}
						}
						else if (m_iAlignment == PTR_BM_RIGHT)
						{
							if (bUseAdjustingDMA == true)
							{
								m_iAlignment = m_iMaxPaperSize - m_iDotWidth;
							}
							else if (m_iPixelWidth % 8 != 0 &&
								((imageCommandStruct.GetCommandType() & COMMAND_FLAG_8DOT_POSITION) == COMMAND_FLAG_8DOT_POSITION)) 
							{
								// H移動位置指定が８ドット単位のプリンタの場合
								// トータルで画像幅が８ドットの倍数でない場合には、
								// DMAで対応する。
								bUseAdjustingDMA = true;
							}
						}

						// --- <DMA調整 物理的な配置位置に合わせて配列を変換する> ---
						if (bUseAdjustingDMA == true)
						{
							// DMAで調整した位置に配置
							int iRowHorizontalOffsetCount = 1;
							int iRowVerticalOffsetCount = 1;
							// Only configured DMA expands the scales and splits a positive
							// position into an 8-aligned part plus padding; the center and right
							// padding below apply when the 8-dot rule turned DMA on.
							if (m_bAdjustingWithDMA)
							{
								//  DMA配置を行う場合は倍率を配列側で展開する
								iRowHorizontalOffsetCount = imageCommandStruct.GetWidthScale();
								iRowVerticalOffsetCount = imageCommandStruct.GetHeightScale();
								imageCommandStruct.SetWidthScale(1);
								imageCommandStruct.SetHeightScale(1);
								
								// 指定位置を８ドット単位に揃え、端数は配列側の余白で調整する
								if (m_iAlignment > 0)
								{
									iAddLeftMargin = m_iAlignment % 8;
									m_iAlignment -= iAddLeftMargin;
								}
							}
							else if (m_iAlignment == PTR_BM_CENTER)
							{
								iAddLeftMargin = ((8 - (m_iPixelWidth % 8))) / 2;
							}
							else if (m_iAlignment == PTR_BM_RIGHT)
							{
								iAddLeftMargin = 8 - m_iPixelWidth % 8;
							}

							// 位置ずれ補正または倍率展開がある場合に配列を変換する
							if (iAddLeftMargin != 0 ||
								iRowHorizontalOffsetCount != 1 ||
								iRowVerticalOffsetCount != 1)
							{
								abyPrimaryColor = ConvertImageArray.ConvRasterWithinMargin(abyPrimaryColor,
									m_iPixelWidth, iAddLeftMargin, iRowHorizontalOffsetCount, iRowVerticalOffsetCount);
								if (abyCustomColor != null)
								{
									abyCustomColor = ConvertImageArray.ConvRasterWithinMargin(abyCustomColor,
									m_iPixelWidth, iAddLeftMargin, iRowHorizontalOffsetCount, iRowVerticalOffsetCount);
								}
							}
							m_iPixelWidth = m_iPixelWidth * iRowHorizontalOffsetCount;
							m_iPixelWidth = m_iPixelWidth + iAddLeftMargin;
							m_iPixelHeight = m_iPixelHeight * iRowVerticalOffsetCount;

							imageCommandStruct.SetImageWidth(m_iPixelWidth);
							imageCommandStruct.SetImageHeight(m_iPixelHeight);
						}// if DMA調整用配列変換 の終了
						break;
				}
			
			// ImageCommandFactory 		:	コマンド作成クラスの生成
			// BaseImageCommand10		:	コマンド作成クラス
			imageCommand = m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
			// The factory picks a builder from the command type, and a null builder stops the call
			// before any bytes are written.
			if (imageCommand == null)
			{
				throw new PrinterImageException(-1, "Can not create instance.");
			}
			
			//--<印刷命令の作成>--
			if ((imageCommandStruct.GetCommandType() & COMMAND_FLAG_COLUMNFORMAT) == 
				COMMAND_FLAG_COLUMNFORMAT)
			{
				// 列形式のコマンドを処理する場合は、あらかじめ行データを列データに変換して渡す
				abyPrimaryColor = ConvertImageArray.ConvRasterToColumn(abyPrimaryColor, m_iPixelWidth, m_iPixelHeight);
				// Column conversion runs after all padding and uses the final pixel sizes; an
				// empty custom array is skipped, as is a null one.
				if (abyCustomColor != null && abyCustomColor.Length != 0)
				{
					abyCustomColor = ConvertImageArray.ConvRasterToColumn(abyCustomColor, m_iPixelWidth, m_iPixelHeight);
				}
			}
			
			System.IO.MemoryStream printingData = new System.IO.MemoryStream();
			
			// In page mode, the position goes to the builder and alignment becomes 0, so the
			// surrounding alignment commands come out empty.
			if (m_bPageMode)
			{
				// 横方向位置指定
				imageCommand.SetHorizontalPosition(m_iAlignment);
				// 左マージンを移動したので0にセット
				m_iAlignment = 0;
			}
			
			// 配置コマンド設定
			imageCommand.SetAlignmentEnable(m_bPageMode);
			
			// Output order is alignment setup, then image bytes, then alignment reset, and all
			// three use the same final alignment value.
			try
			{
				// 配置前コマンド
				byte[] setCommand = SetAlignmentCommand(m_iAlignment);
				printingData.Write(setCommand, 0, setCommand.Length);
				
				// 印刷コマンド
				byte[] printCommand;
				printCommand = imageCommand.GetImageCommand(abyPrimaryColor, abyCustomColor, imageCommandStruct, m_SidewayImageStruct);		
				printingData.Write(printCommand, 0, printCommand.Length);
				
				// 配置後コマンド
				byte[] resetCommand = ResetAlignmentCommand(m_iAlignment);
 				printingData.Write(resetCommand, 0, resetCommand.Length);
			}
			catch (System.Exception e)
			{
				// On failure, the sideways data is dropped, so a later GetSidewayPrintImageStruct
				// returns null, and the exception is rethrown.
				printingData.Flush();
				
				// 縦方向印刷情報もここではつかわないのでヌルにしておく
				m_SidewayImageStruct = null;
				throw;
			}
			return printingData.ToArray();
		}// メソッド CreateCommand の終了

		/// <summary> 
		/// 配置のためのコマンドを取得します
		/// </summary>
		protected virtual byte[] SetAlignmentCommand(int iAlignment)
		{
			// A positive position becomes a 4-byte command with its low byte first; for example,
			// 320 gives 0x40, 0x01, and bits above 16 are dropped. Zero and other negative values
			// give no bytes.
			byte[] command = new byte[0];
			if (iAlignment > 0)
			{
				command = new byte[]{29, 76, (byte)(iAlignment & 0xFF), (byte)((iAlignment & 0xFF00) >> 8)};
			}
			else if (iAlignment == PTR_BM_LEFT)
			{
				command = new byte[]{27, 97, 0}; // ESC a n (n = 0)
			}
			else if (iAlignment == PTR_BM_CENTER)
			{
				command = new byte[]{27, 97, 1}; // ESC a n (n = 1)
			}
			else if (iAlignment == PTR_BM_RIGHT)
			{
				command = new byte[]{27, 97, 2}; // ESC a n (n = 2)
			}
			return command;
		}

		/// <summary> 
		/// 配置後に行われなくてはならないコマンド
		/// （現状の要件ではこれを行わないと
		/// 　印字不良になるような配置指定がない）
		/// 
		/// 今後必要になるかもしれないので作った
		/// </summary>
		protected virtual byte[] ResetAlignmentCommand(int iAlignment)
		{
			// Undoes SetAlignmentCommand: a position is reset to 0, and any alignment constant
			// returns to left, while zero gives no bytes.
			byte[] command = new byte[0];
			if (iAlignment > 0)
			{
				command = new byte[]{29, 76, 0, 0}; // GS L n n
			}
			else if (iAlignment == PTR_BM_LEFT)
			{
				command = new byte[]{27, 97, 0}; // ESC a n (n = 0)
			}
			else if (iAlignment == PTR_BM_CENTER)
			{
				command = new byte[]{27, 97, 0}; // ESC a n (n = 0)
			}
			else if (iAlignment == PTR_BM_RIGHT)
			{
				command = new byte[]{27, 97, 0}; // ESC a n (n = 0)
			}
			return command;
		}
	}
}
