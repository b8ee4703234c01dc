using System;
using System.Text;
using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.disp;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001.disp
{
	/// <summary>
	/// DM-Dモデルで使用するコマンドを管理するクラス
	/// </summary>
	/// <remarks>
	/// DisplayCommandクラスにするとDMD30Serviceで定義するのにDisplayCommandだと名前空間から必要なのが読み込まれるため定義できない。
	/// </remarks>
	/// *****************************************************************************
	public class DisplayServiceCommand
	{
		
		#region メンバ変数
		/// <summary>記述子記述</summary>
		protected byte[] m_abyDescriptorHeader = { 0x1f, 0x23 };
		/// <summary>記述子を全消去(Set the Descriptor Printing Method)コマンド</summary>
		protected byte[] m_abyAllClearDescriptor = { 0x1F, 0x23, 0x00, 0x00 };
		/// <summary>カーソルオフ(Set the Cursor Method)コマンド</summary>
		protected byte[] m_abyCursorOff = { 0x1f, 0x43, 0x00 };
		/// <summary>アトリビュートレジスタ(Attribute Register 1)コマンド</summary>
		protected byte[] m_abyGlyphOn = { 0x1b, 0x25, 0x01 };
		/// <summary>スクリーンモード変更(Set the Character Attribute)コマンドヘッダ</summary>
		protected byte[] m_abySetScreenModeHeader = { 0x1f, 0x28, 0x44, 0x04, 0x00, 0x03 };
		/// <summary>スライドショー(Animation)コマンド</summary>
		protected byte[] m_abySlideShow = { 0x1f, 0x28, 0x4b, 0x02, 0x00, 0x03 };
		/// <summary>フォント優先情報(Set the Function ON/OFF Method)コマンド</summary>
		protected byte[] m_abyFontPriority = { 0x1f, 0x28, 0x4e, 0x03, 0x00, 0x3c, 0x00 };
		/// <summary>バーコード消去(Clear the Internal Buffer)コマンド</summary>
		protected byte[] m_abyClearBarcode = { 0x1f, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x60, 0x30 };
		/// <summary>バーコードシンボル(Set the type Data)コマンド</summary>
		protected byte[] m_abyBarcodeType = { 0x1f, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41 };
		/// <summary>バーコードサイズ(Set the size Data)コマンド</summary>
		protected byte[] m_abyBarcodeModuleSize = { 0x1f, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43 };
		/// <summary>バーコードデータ(Set the data Data)コマンド</summary>
		protected byte[] m_abyBarcodeData = { 0x1F, 0x28, 0x6B };
		/// <summary>バーコード表示(Print)コマンド</summary>
		protected byte[] m_abyBarcodeDisplay = { 0x1f, 0x28, 0x6b, 0x08, 0x00, 0x31, 0x51, 0x30, 0x01 };
		/// <summary>レイアウトモード(Set the Designated Foreground Color Method)コマンドヘッダ</summary>
		protected byte[] m_abyLayoutMode = { 0x1f, 0x28, 0x4b, 0x02, 0x00, 0x01 };
		/// <summary>行数桁数変更(Set the Scroll Method)コマンドヘッダ</summary>
		protected byte[] m_abyRowColumn = { 0x1f, 0x28, 0x4b, 0x05, 0x00, 0x02 };
		/// <summary>背景色(Set the Separator Character Color Method)コマンドヘッダ</summary>
		protected byte[] m_abyBackGroundColor = { 0x1f, 0x28, 0x48 };
		/// <summary>文字色(Set the Designated Background Color Method)コマンドヘッダ</summary>
		protected byte[] m_abyTextColor = { 0x1f, 0x28, 0x47, 0x05, 0x00, 0x23 };

		//メディア機能
		/// <summary>画像登録(Set the Processing of Channel)コマンドヘッダ</summary>
		protected byte[] m_abyRegisterImage = { 0x1f, 0x38, 0x4c };
		/// <summary>画像表示(Print of Channel)コマンドヘッダ</summary>
		protected byte[] m_abyDisplayImage = { 0x1f, 0x28, 0x4c, 0x0d, 0x00, 0x30, 0x5b };
		/// <summary>不揮画像表示(Print of the data set for the power failure)コマンドヘッダ</summary>
		protected byte[] m_abyDisplayNVImage = { 0x1f, 0x28, 0x4c, 0x0d, 0x00, 0x30, 0x4b };
		/// <summary>画像表示画像クリア(Erasure of the printing data)コマンドヘッダ</summary>
		protected byte[] m_abyDisplayClearImage = { 0x1f, 0x28, 0x4c, 0x06, 0x00, 0x30, 0x7f };

		//海外モデル UTF-8 対応
		/// <summary>UTF-8 を有効にするコマンド</summary>
		protected byte[] m_abyUTF8Enabled = { 0x1f, 0x28, 0x4e, 0x02, 0x00, 0x30, 0x02 };
		/// <summary>UTF-8 を無効にするコマンド</summary>
		protected byte[] m_abyUTF8Disabled = { 0x1f, 0x28, 0x4e, 0x02, 0x00, 0x30, 0x01 };

		#endregion

		#region パブリック関数

		/// <summary>
		/// 記述子を表示、非表示にするコマンドを作成します。
		/// </summary>
		/// <param name="iDescriptor">記述子番号</param>
		/// <param name="iAttribute">点灯モード</param>
		/// <returns>コマンド</returns>
		public virtual byte[] CreateDescriptorCommand(int iDescriptor, int iAttribute)
		{
			ByteArray baDescriptorCommand = new ByteArray(m_abyDescriptorHeader);

			// DISP_DD_BLINK is sent as plain ON, so blinking is not passed to the device, and
			// unknown values fall back to OFF.
			switch(iAttribute)
			{
				case 1 /* DISP_DD_ON */:
					// 記述子表示ON
					baDescriptorCommand.Append(0x01);
					break;
				case 2 /* DISP_DD_BLINK */:
					// 記述子表示ON
					baDescriptorCommand.Append(0x01);
					break;
				case 0 /* DISP_DD_OFF */:
					// 記述子表示OFF
					baDescriptorCommand.Append(0x00);
					break;
				default:
					// 記述子表示OFF
					baDescriptorCommand.Append(0x00);
					break;
			}

			// 記述子番号セット
			baDescriptorCommand.Append(iDescriptor + 1);

			return baDescriptorCommand.GetBytes();
		}

		/// <summary>
		/// すべての記述子の表示をクリアするコマンドを作成します。
		/// </summary>
		/// <returns>コマンド</returns>
		public virtual byte[] GetAllDescriptorClearCommand()
		{
			// Returns the shared field array itself, not a copy, so a caller that writes into the
			// result changes every later command.
			return this.m_abyAllClearDescriptor;
		}

		/// <summary>
		/// カーソルを消すコマンドを作成します。
		/// </summary>
		/// <returns>コマンド</returns>
		public virtual byte[] GetCursorOffCommand()
		{
			return this.m_abyCursorOff;
		}

		/// <summary>
		/// アトリビュートレジスタ(Attribute Register 1)コマンドを作成します。
		/// </summary>
		/// <returns>コマンド</returns>
		public virtual byte[] GetGlyphOnCommand()
		{
			return this.m_abyGlyphOn;
		}

		/// <summary>
		/// スクリーンモード変更(Set the Character Attribute)コマンドを作成します。
		/// </summary>
		/// <returns>コマンド</returns>
		public virtual byte[] GetSetCurrentWindowCommand(int iCharacterMode)
		{
			ByteArray baSetCurrentWindowCommand = new ByteArray(m_abySetScreenModeHeader);

			//文字モード
			switch (iCharacterMode)
			{

				case 0:
					// 単一文字モード
					baSetCurrentWindowCommand.Append(0x65);
					break;
				case 1:
					// 二重文字モード
					baSetCurrentWindowCommand.Append(0x62);
					break;
				case 2:
					// 縦２倍文字モード
					baSetCurrentWindowCommand.Append(0x64);
					break;
				case 3:
					// 横２倍文字モード
					baSetCurrentWindowCommand.Append(0x63);
					break;
				case 4:
					// ４倍文字モード
					baSetCurrentWindowCommand.Append(0x61);
					break;
				default:
					// 単一文字モード
					baSetCurrentWindowCommand.Append(0x65);
					break;
			}

			//スクリーンモード(固定値)
			baSetCurrentWindowCommand.Append(0x01);

			//ウィンドウ番号(固定値)
			baSetCurrentWindowCommand.Append(0x02);

			return baSetCurrentWindowCommand.GetBytes();
		}

		/// <summary>
		/// バーコードの表示を消すコマンドを作成します。
		/// </summary>
		/// <returns>コマンド</returns>
		public virtual byte[] GetClearBarcodeCommand()
		{
			// Wrapping the array in a ByteArray before returning avoids handing out the field
			// array itself.
			return new ByteArray(this.m_abyClearBarcode).GetBytes();
		}

		/// <summary>
		/// スライドショーコマンドを作成します。
		/// </summary>
		/// <param name="iSlideshowState">スライドショー状態</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetSlideShowCommand(int iSlideshowState)
		{
			ByteArray baSlideshowCommand = new ByteArray(this.m_abySlideShow);

			// Only the value 1 selects 0x00; any other state, including unknown ones, selects
			// 0x01.
			if (iSlideshowState == 1)
			{
				// スライドショーn秒間隔送信
				baSlideshowCommand.Append(0x00);
			}
			else
			{
				// スライドショーn秒間隔消除
				baSlideshowCommand.Append(0x01);
			}

			return baSlideshowCommand.GetBytes();
		}

		/// <summary>
		/// フォント優先(Set the Function ON/OFF Method)コマンドを作成します。
		/// </summary>
		/// <param name="iLanguage">言語指定</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetFontPriorityCommand(int iLanguage)
		{
			ByteArray baFontPriority = new ByteArray(this.m_abyFontPriority);

			// Only the language codes 0, 11, 21, 31 and 41 pass through, each sent as the same
			// number; any other value becomes 0.
			switch (iLanguage)
			{
				case 0:
					baFontPriority.Append(0x00);
					break;
				case 11:
					baFontPriority.Append(0x0b);
					break;
				case 21:
					baFontPriority.Append(0x15);
					break;
				case 31:
					baFontPriority.Append(0x1f);
					break;
				case 41:
					baFontPriority.Append(0x29);
					break;
				default:
					baFontPriority.Append(0x00);
					break;
			}

			return baFontPriority.GetBytes();
		}

		/// <summary>
		/// バーコードを送信するコマンドを作成します。
		/// </summary>
		/// <param name="iX">バーコード表示X座標</param>
		/// <param name="iY">バーコード表示Y座標</param>
		/// <param name="iModeleSize">モジュールのサイズ</param>
		/// <param name="iBarcodeType">バーコードの種類</param>
		/// <param name="abyBacodeData">バーコードデータ</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetBacodeDataCommand(int iX, int iY, int iModeleSize, int iBarcodeType, byte[] abyBacodeData)
		{
			ByteArray baBarcodeData = new ByteArray(this.m_abyBarcodeType);

			//バーコードタイプ
			baBarcodeData.Append((byte)(iBarcodeType + 0x30));

			//固定値
			baBarcodeData.Append(0x00);

			baBarcodeData.Append(m_abyBarcodeModuleSize);

			//幅
			baBarcodeData.Append((byte)iModeleSize);

			baBarcodeData.Append(m_abyBarcodeData);

			//送信データバイト数算出
			int iDataLengthLow = (abyBacodeData.Length + 3) % 256;
			int iDataLengthHigh = (abyBacodeData.Length + 3) / 256;

			//バーコードデータサイズ
			baBarcodeData.Append((byte)iDataLengthLow);
			baBarcodeData.Append((byte)iDataLengthHigh);

			//エンコード情報
			baBarcodeData.Append(0x31);
			baBarcodeData.Append(0x50);
			baBarcodeData.Append(0x30);
			//バーコードデータ
			baBarcodeData.Append(abyBacodeData);

			//座標算出
			int iPosX_L = iX % 256;
			int iPosX_H = iX / 256;
			int iPosY_L = iY % 256;
			int iPosY_H = iY / 256;

			//バーコードの表示
			baBarcodeData.Append(this.m_abyBarcodeDisplay);
			baBarcodeData.Append((byte)iPosX_L);
			baBarcodeData.Append((byte)iPosX_H);
			baBarcodeData.Append((byte)iPosY_L);
			baBarcodeData.Append((byte)iPosY_H);

			return baBarcodeData.GetBytes();
		}

		/// <summary>
		/// レイアウトモード(Set the Designated Foreground Color Method)コマンドを作成します。
		/// </summary>
		/// <param name="iMode">レイアウトモード指定</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetLayoutModeCommand(int iMode)
		{
			ByteArray baLayoutmode = new ByteArray(this.m_abyLayoutMode);
			baLayoutmode.Append((byte)iMode);

			return baLayoutmode.GetBytes();
		}

		/// <summary>
		/// 行数桁数変更(Set the Scroll Method)コマンドを作成します。
		/// </summary>
		/// <param name="iaMode">行数・桁数配列</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetRowColumnCommand(int[] iaMode)
		{
			ByteArray baDGMode = new ByteArray(this.m_abyRowColumn);
			// Element 1 is sent before element 0, each padded with a zero high byte, so only
			// values 0 to 255 fit.
			baDGMode.Append((byte)iaMode[1]);
			//少ない場合固定値で埋める
			baDGMode.Append(0x00);
			baDGMode.Append((byte)iaMode[0]);
			//少ない場合固定値で埋める
			baDGMode.Append(0x00);
			return baDGMode.GetBytes();
		}

		/// <summary>
		/// 背景色(Set the Separator Character Color Method)コマンドを作成します。
		/// </summary>
		/// <param name="laColor">色情報</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetBackGroundColorCommand(long[] laColor)
		{
			//・背景色コマンド作成
			ByteArray baCmdBackGroundColor = new ByteArray(this.m_abyBackGroundColor);
			// A register index from 1 to 255 selects the longer 0x07 form; everything else uses
			// the 0x06 form, and this choice must match the tail appended below.
			if (laColor[1] > 0 &&
				laColor[1] < 256) {
				//属性レジスタ指定の場合 レジスタN
				baCmdBackGroundColor.Append(0x07);
				baCmdBackGroundColor.Append(0x00);
				//固定値
				baCmdBackGroundColor.Append(0x22);
			} else {
				//指定なしの場合
				baCmdBackGroundColor.Append(0x06);
				baCmdBackGroundColor.Append(0x00);
				//固定値
				baCmdBackGroundColor.Append(0x23);
			}

			//固定値
			baCmdBackGroundColor.Append(0x00);

			//指定されたカラーコードからRGB値を抜き出す
			long lR = (laColor[0] & 0x00ff0000) >> 16;
			long lG = (laColor[0] & 0x0000ff00) >> 8;
			long lB = (laColor[0] & 0x000000ff);

			//R
			baCmdBackGroundColor.Append((byte)lR);
			//G
			baCmdBackGroundColor.Append((byte)lG);
			//B
			baCmdBackGroundColor.Append((byte)lB);


			if (laColor[1] == 0) {
				//属性レジスタ指定なし
				baCmdBackGroundColor.Append(0x00);
			} else if (laColor[1] == 0x100) {
				//属性レジスタ背景色指定
				baCmdBackGroundColor.Append(0x01);
			} else if (laColor[1] == 0x101) {
				//属性レジスタ文字色指定
				baCmdBackGroundColor.Append(0x02);
			} else if (laColor[1] > 0 && laColor[1] < 0x100) {
				//背景色指定領域
				byte[] abyCmdHead = baCmdBackGroundColor.GetBytes();	//ヘッダーコマンドを取得
				for (int i = 1; i < laColor.Length; i++) {
					if (i != 1) {
						baCmdBackGroundColor.Append(abyCmdHead);
					}
					baCmdBackGroundColor.Append((byte)laColor[i]);
					baCmdBackGroundColor.Append(0x00);
				}
			}

			return baCmdBackGroundColor.GetBytes();
		}

		/// <summary>
		/// 文字色(Set the Designated Background Color Method)コマンドを作成します。
		/// </summary>
		/// <param name="lTextColor">色情報</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetTextColorCommand(long lTextColor)
		{
			//文字色コマンド作成
			ByteArray baCmdTextColor = new ByteArray(this.m_abyTextColor);

			//指定されたカラーコードからRGB値を抜き出す
			long lR = (lTextColor & 0x00ff0000) >> 16;
			long lG = (lTextColor & 0x0000ff00) >> 8;
			long lB = (lTextColor & 0x000000ff);

			//固定値
			baCmdTextColor.Append(0x00);
			//R
			baCmdTextColor.Append((byte)lR);
			//G
			baCmdTextColor.Append((byte)lG);
			//B
			baCmdTextColor.Append((byte)lB);

			return baCmdTextColor.GetBytes();
		}

		/// <summary>
		/// 画像登録(Set the Processing of Channel)コマンドを作成します。
		/// </summary>
		/// <param name="iImageNum">登録するイメージチャンネル</param>
		/// <param name="abyImageData">画像データ</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetRegisterImageCommand(int iImageNum, byte[] abyImageData)
		{
			ByteArray baImageBitMap = new ByteArray(m_abyRegisterImage);

			//サイズ1byte目
			baImageBitMap.Append((byte)((abyImageData.Length + 4) & 0xff));
			//サイズ2byte目
			baImageBitMap.Append((byte)(((abyImageData.Length + 4) & 0xff00) >> 8));
			//サイズ3byte目
			baImageBitMap.Append((byte)(((abyImageData.Length + 4) & 0xff0000) >> 16));
			//サイズ4byte目
			baImageBitMap.Append((byte)(((abyImageData.Length + 4) & 0xff000000) >> 24));
			//MODE番号
			baImageBitMap.Append((byte)0x30);
			//固定値
			baImageBitMap.Append((byte)0x5A);

			//メモリ番号算出
			int iNumHigh = iImageNum / 16;
			int iNumLow = iImageNum % 16;

			//メモリ番号0～F情報に変換
			if (iNumHigh < 10)
			{
				iNumHigh += 0x30;
			}
			else
			{
				iNumHigh += 0x37;
			}

			if (iNumLow < 10)
			{
				iNumLow += 0x30;
			}
			else
			{
				iNumLow += 0x37;
			}

			//メモリ番号
			baImageBitMap.Append((byte)iNumHigh);
			baImageBitMap.Append((byte)iNumLow);

			//画像データ
			baImageBitMap.Append(abyImageData);

			return baImageBitMap.GetBytes();
		}

		/// <summary>
		/// 画像表示(Print of Channel)コマンドを作成します。
		/// </summary>
		/// <param name="iImageNum">表示するイメージチャンネル</param>
		/// <param name="iaDisplayImageParam">表示情報</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetDisplayImageCommand(int iImageNum, int[] iaDisplayImageParam)
		{
			ByteArray baDisplayImage = new ByteArray(this.m_abyDisplayImage);

			//メモリ番号算出
			int iNumHigh = iImageNum / 16;
			int iNumLow = iImageNum % 16;

			//メモリ番号0～F情報に変換
			if (iNumHigh < 10)
			{
				iNumHigh += 0x30;
			}
			else
			{
				iNumHigh += 0x37;
			}

			if (iNumLow < 10)
			{
				iNumLow += 0x30;
			}
			else
			{
				iNumLow += 0x37;
			}

			//座標算出
			int iPosX_L = iaDisplayImageParam[0] % 256;
			int iPosX_H = iaDisplayImageParam[0] / 256;
			int iPosY_L = iaDisplayImageParam[1] % 256;
			int iPosY_H = iaDisplayImageParam[1] / 256;

			//メモリ番号
			baDisplayImage.Append((byte)iNumHigh);
			baDisplayImage.Append((byte)iNumLow);
			//X座標
			baDisplayImage.Append((byte)iPosX_L);
			baDisplayImage.Append((byte)iPosX_H);
			//Y座標
			baDisplayImage.Append((byte)iPosY_L);
			baDisplayImage.Append((byte)iPosY_H);

			//固定値
			baDisplayImage.Append(0x00);

			//関心領域
			int iRecognitionNumLow = iaDisplayImageParam[2] % 256;
			int iRecognitionNumHigh = iaDisplayImageParam[2] / 256;
			int iRecognitionNumLow2 = iaDisplayImageParam[3] % 256;
			int iRecognitionNumHigh2 = iaDisplayImageParam[3] / 256;
			// These go through the int overload of Append, unlike the byte casts used for the
			// earlier fields.
			baDisplayImage.Append(iRecognitionNumLow);
			baDisplayImage.Append(iRecognitionNumHigh);
			baDisplayImage.Append(iRecognitionNumLow2);
			baDisplayImage.Append(iRecognitionNumHigh2);

			return baDisplayImage.GetBytes();
		}

		/// <summary>
		/// 不揮発画像表示(Print of the data set for the power failure)コマンドを作成します。
		/// </summary>
		/// <param name="iaDisplayNVImageParam">表示不揮発情報</param>
		/// <returns>コマンド</returns>
		public virtual byte[] GetDisplayNVImageCommand(int[] iaDisplayNVImageParam)
		{
			ByteArray baDisplayImage = new ByteArray(this.m_abyDisplayNVImage);

			//メモリ番号
			baDisplayImage.Append((byte)iaDisplayNVImageParam[0]);
			baDisplayImage.Append((byte)iaDisplayNVImageParam[1]);

			//座標算出
			int iPosX_L = iaDisplayNVImageParam[2] % 256;
			int iPosX_H = iaDisplayNVImageParam[2] / 256;
			int iPosY_L = iaDisplayNVImageParam[3] % 256;
			int iPosY_H = iaDisplayNVImageParam[3] / 256;

			//X座標
			baDisplayImage.Append(iPosX_L);
			baDisplayImage.Append(iPosX_H);
			//Y座標
			baDisplayImage.Append(iPosY_L);
			baDisplayImage.Append(iPosY_H);

			//固定値
			baDisplayImage.Append(0x00);

			//関心領域算出
			int iRecognitionNumLow = iaDisplayNVImageParam[4] % 256;
			int iRecognitionNumHigh = iaDisplayNVImageParam[4] / 256;
			int iRecognitionNumLow2 = iaDisplayNVImageParam[5] % 256;
			int iRecognitionNumHigh2 = iaDisplayNVImageParam[5] / 256;

			//関心領域
			baDisplayImage.Append(iRecognitionNumLow);
			baDisplayImage.Append(iRecognitionNumHigh);
			baDisplayImage.Append(iRecognitionNumLow2);
			baDisplayImage.Append(iRecognitionNumHigh2);

			return baDisplayImage.GetBytes();
		}

		/// <summary>
		/// 画像表示画像クリア(Erasure of the printing data)コマンドを作成します。
		/// </summary>
		/// <returns>コマンド</returns>
		public virtual byte[] GetClearDisplayImageCommand()
		{
			ByteArray baImageClear = new ByteArray(this.m_abyDisplayClearImage);
			// The four ASCII characters "@CLR" make up the fixed body of the clear command.
			baImageClear.Append(0x40);		//@
			baImageClear.Append(0x43);		//C
			baImageClear.Append(0x4C);		//L
			baImageClear.Append(0x52);		//R

			return baImageClear.GetBytes();
		}

		/// <summary>
		///  UTF-8 を有効にするコマンドを作成します。
		/// </summary>
		/// <returns>コマンド</returns>
		public virtual byte[] GetEnabledUTF8Command()
		{
			return new ByteArray(this.m_abyUTF8Enabled).GetBytes();
		}
		/// <summary>
		///  UTF-8 を無効にするコマンドを作成します。
		/// </summary>
		/// <returns>コマンド</returns>
		public virtual byte[] GetDisabledUTF8Command()
		{
			return new ByteArray(this.m_abyUTF8Disabled).GetBytes();
		}



		#endregion




	}
}
