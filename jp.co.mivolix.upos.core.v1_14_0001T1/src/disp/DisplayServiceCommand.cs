/*
 * Builds the byte sequences for display commands. Protected fields hold fixed headers or whole
 * commands, and virtual methods either return those arrays or start a ByteArray from a header and
 * append parameter bytes. Services hold an instance as m_objCommand and join its outputs into
 * longer sequences, as the DMD initialize commands do. Parameters wider than one byte are split
 * low byte first with % 256 and / 256 or with masks and shifts; one-byte parameters are cast to
 * byte, which truncates larger values. All fields are protected and all methods virtual, so a
 * model-specific subclass can replace any header or builder.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// The fields are instance fields, so a subclass can replace a header in its constructor and
	/// every builder that reads that field uses the new bytes.
	/// </summary>
	public class DisplayServiceCommand
	{
		#region 印字(ESC/POS)
		/// <summary>
		/// ディスクリプタ設定コマンドヘッダ
		/// </summary>
		protected byte[] m_abyDescriptorHeader = new byte[] { 0x1f, 0x23 };

		/// <summary>
		/// ディスクリプタ全消去コマンド
		/// </summary>
		protected byte[] m_abyAllClearDescriptor = new byte[] { 0x1f, 0x23, 0x00, 0x00 };
		/// <summary>
		/// カーソルOFFコマンド
		/// </summary>
		protected byte[] m_abyCursorOff = new byte[] { 0x1f, 0x43, 0x00 };
		/// <summary>
		/// Glyph_ONコマンド
		/// </summary>
		protected byte[] m_abyGlyphOn = new byte[] { 0x1b, 0x25, 0x01 };
		/// <summary>
		/// スクリーンモード設定コマンドヘッダ
		/// </summary>
		protected byte[] m_abySetScreenModeHeader = new byte[] { 0x1F, 0x28, 0x44, 0x04, 0x00, 0x03 };

		/// <summary>
		/// SlideShowモードON初期化コマンド
		/// </summary>

		protected byte[] m_abySlideShow = new byte[] { 0x1F, 0x28, 0x4B, 0x02, 0x00, 0x03 };

		/// <summary>
		/// フォント優先設定初期化コマンド
		/// </summary>
		protected byte[] m_abyFontPriority = new byte[] { 0x1F, 0x28, 0x4E, 0x03, 0x00, 0x3C, 0x00 };
		/// <summary>
		/// バーコード消去コマンド
		/// </summary>
		protected byte[] m_abyClearBarcode = new byte[] { 0x1f, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x60, 0x30 };
		/// <summary>
		/// バーコードタイプ設定コマンド
		/// </summary>
		protected byte[] m_abyBarcodeType = new byte[] { 0x1f, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41 };
		/// <summary>
		/// バーコードモジュールサイズ設定コマンド
		/// </summary>
		protected byte[] m_abyBarcodeModuleSize = new byte[] { 0x1f, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43 };
		/// <summary>
		/// バーコードデータ設定コマンド
		/// </summary>
		protected byte[] m_abyBarcodeData = new byte[] { 0x1f, 0x28, 0x6b };
		/// <summary>
		/// バーコード表示コマンド
		/// </summary>
		protected byte[] m_abyBarcodeDisplay = new byte[] { 0x1F, 0x28, 0x6B, 0x08, 0x00, 0x31, 0x51, 0x30, 0x01 };
		#endregion

		#region LayoutMode
		/// <summary>
		/// LayoutMode設定
		/// </summary>
		protected byte[] m_abyLayoutMode = new byte[] { 0x1f, 0x28, 0x4b, 0x02, 0x00, 0x01 };
		#endregion
		#region RowColumn
		/// <summary>
		/// 行列数設定
		/// </summary>
		protected byte[] m_abyRowColumn = new byte[] { 0x1f, 0x28, 0x4b, 0x05, 0x00, 0x02 };
		#endregion
		#region BACKGROUND_COLOR
		/// <summary>
		/// 背景色設定
		/// </summary>
		protected byte[] m_abyBackGroundColor = new byte[] { 0x1f, 0x28, 0x48 };
		#endregion
		#region TEXT_COLOR
		/// <summary>
		/// 文字色設定
		/// </summary>
		protected byte[] m_abyTextColor = new byte[] { 0x1f, 0x28, 0x47, 0x05, 0x00, 0x23 };
		#endregion

		#region 画像コントロール
		/// <summary>
		/// LineDisplayImage画像登録
		/// </summary>
		protected byte[] m_abyRegisterImage = new byte[] { 0x1F, 0x38, 0x4C };
		/// <summary>
		/// LineDisplayImage画像表示
		/// </summary>
		protected byte[] m_abyDisplayImage = new byte[] { 0x1F, 0x28, 0x4C, 0x0D, 0x00, 0x30, 0x5B };
		/// <summary>
		/// LineDisplayImage不揮発性画像表示
		/// </summary>
		protected byte[] m_abyDisplayNVImage = new byte[] { 0x1F, 0x28, 0x4C, 0x0D, 0x00, 0x30, 0x4B };
		/// <summary>
		/// LineDisplayImage画像消去
		/// </summary>
		protected byte[] m_abyDisplayClearImage = new byte[] { 0x1F, 0x28, 0x4C, 0x06, 0x00, 0x30, 0X7F };
		#endregion
		#region ESC/POSリアルタイムコマンド(UTF8)
		/// <summary>
		/// UTF8有効コマンド
		/// </summary>
		protected byte[] m_abyUTF8Enabled = new byte[] { 0x1F, 0x28, 0x4E, 0x02, 0x00, 0x30, 0x02 };
		/// <summary>
		/// UTF8無効コマンド
		/// </summary>
		protected byte[] m_abyUTF8Disabled = new byte[] { 0x1F, 0x28, 0x4E, 0x02, 0x00, 0x30, 0x01 };
		#endregion
		#region DM-D30 Command Function

		/// <summary>
		/// ディスクリプタ表示設定を制御するコマンドを作成
		/// </summary>
		/// <param name="iDescriptor">設定対象のインデックス</param>
		/// <param name="iAttribute">0:Off 1:Blink 2:On</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] CreateDescriptorCommand(int iDescriptor, int iAttribute)
		{
			// The result is the two-byte header, one state byte, then iDescriptor + 1; descriptor
			// 0 with attribute 2 gives header, 0x01, 1.
			ByteArray objByteCommand = new ByteArray(m_abyDescriptorHeader);

			// Attributes 1 and 2 both produce 0x01; 0 and any other value produce 0x00.
			switch (iAttribute)
			{
				case 1:
					objByteCommand.Append(0x01);
					break;
				case 2:
					objByteCommand.Append(0x01);
					break;
				case 0:
					objByteCommand.Append(0x00);
					break;
				default:
					objByteCommand.Append(0x00);
					break;
			}
			// The index is shifted by one, so descriptor 0 is sent as 1.
			objByteCommand.Append((iDescriptor + 1));
			return objByteCommand.GetBytes();
		}

		/// <summary>
		/// 装飾文字関連の全消去コマンドを返す。
		/// </summary>
		/// <returns>消去コマンド</returns>
		public virtual byte[] GetAllDescriptorClearCommand()
		{
			// Returns the field array itself rather than a new one, so writing into the result
			// would change every later use of this command.
			return m_abyAllClearDescriptor;
		}
		/// <summary>
		/// カーソルOFFコマンドを返す。
		/// </summary>
		/// <returns>カーソルOFFコマンド</returns>
		public virtual byte[] GetCursorOffCommand()
		{
			// As with the descriptor clear command, the shared field array is returned directly.
			return m_abyCursorOff;
		}

		/// <summary>
		/// Glyph_ON(ESC％ <1>)コマンドを返す。
		/// </summary>
		/// <returns>Glyph_ONコマンド</returns>
		public virtual byte[] GetGlyphOnCommand()
		{
			return m_abyGlyphOn;
		}

		/// <summary>
		/// 文字形式設定コマンドを返す。
		/// </summary>
		/// <param name="iCharacterMode">文字モード</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetSetCurrentWindowCommand(int iCharacterMode)
		{
			// Output is the six-byte header, one mode byte, then 0x01 and 0x02; mode 2 gives
			// header, 0x64, 0x01, 0x02.
			ByteArray objCommand = new ByteArray(m_abySetScreenModeHeader);
			// Mode 0 and anything outside 0 to 4 share 0x65; the other four modes each map to
			// their own byte.
			switch (iCharacterMode)
			{
				case 0:
					objCommand.Append(0x65);
					break;
				case 1:
					objCommand.Append(0x62);
					break;
				case 2:
					objCommand.Append(0x64);
					break;
				case 3:
					objCommand.Append(0x63);
					break;
				case 4:
					objCommand.Append(0x61);
					break;
				default:
					objCommand.Append(0x65);
					break;
			}
			// These two trailing bytes are the same for every mode.
			objCommand.Append(0x01);
			objCommand.Append(0x02);
			return objCommand.GetBytes();
		}
		/// <summary>
		/// バーコード消去コマンド用コマンドを返す。
		/// </summary>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetClearBarcodeCommand()
		{
			// Built through ByteArray rather than by returning the field, unlike the cursor-off
			// and glyph-on getters.
			return new ByteArray(m_abyClearBarcode).GetBytes();
		}

		/// <summary>
		/// SlideShowモードON/OFF設定コマンドを返す。
		/// </summary>
		/// <param name="iSlideshowState">SlideShow機能ON/OFF設定 : ON/OFF設定</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetSlideShowCommand(int iSlideshowState)
		{
			// Output is the six-byte header plus one state byte.
			ByteArray objCommand = new ByteArray(m_abySlideShow);
			
			// The mapping is inverted: state 1 appends 0x00, and every other value, including 0,
			// appends 0x01.
			if (iSlideshowState == 1)
			{
				objCommand.Append(0x00);
			}
			else
			{
				objCommand.Append(0x01);
			}
			return objCommand.GetBytes();
		}

		/// <summary>
		/// フォント優先設定コマンドを返す。
		/// </summary>
		/// <param name="iLanguage">言語選択 : 言語選択</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetFontPriorityCommand(int iLanguage)
		{
			// Output is the seven-byte header plus one language byte.
			ByteArray objCommand = new ByteArray(m_abyFontPriority);

			// Only 0, 11, 21, 31 and 41 are accepted, and each is emitted as its own value (0x0B
			// is 11, 0x15 is 21, 0x1F is 31, 0x29 is 41); anything else becomes 0x00.
			if (iLanguage == 0)
			{
				objCommand.Append(0x00);
			}
			else if (iLanguage == 11)
			{
				objCommand.Append(0x0B);
			}
			else if (iLanguage == 21)
			{
				objCommand.Append(0x15);
			}
			else if (iLanguage == 31)
			{
				objCommand.Append(0x1F);
			}
			else if (iLanguage == 41)
			{
				objCommand.Append(0x29);
			}
			else
			{
				objCommand.Append(0x00);
			}
			return objCommand.GetBytes();
		}
		/// <summary>
		/// バーコードデータ印字コマンド用コマンドを返す。
		/// </summary>
		/// <param name="iX">X座標</param>
		/// <param name="iY">Y座標</param>
		/// <param name="iModeleSize">デフォルトサイズ</param>
		/// <param name="iBarcodeType">バーコードタイプ</param>
		/// <param name="abyBacodeData">バーコードデータ</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetBacodeDataCommand(int iX, int iY, int iModeleSize, int iBarcodeType, byte[] abyBacodeData)
		{
			// Three commands are chained in this order: barcode type and module size, then the
			// data, then display at a position.
			ByteArray objCommand = new ByteArray(m_abyBarcodeType);
			// The type is offset by 0x30, so type 3 becomes 0x33.
			objCommand.Append((byte)(iBarcodeType + 0x30));
			objCommand.Append(0x00);
			objCommand.Append(m_abyBarcodeModuleSize);
			objCommand.Append((byte)iModeleSize);
			objCommand.Append(m_abyBarcodeData);
			// The length counts the data plus the three fixed bytes appended just before it; 10
			// data bytes give 13, sent as 13 then 0, and 300 bytes give 303, sent as 47 then 1.
			int iLow = (abyBacodeData.Length + 3) % 256;
			int iHight = (abyBacodeData.Length + 3) / 256;
			objCommand.Append((byte)iLow);
			objCommand.Append((byte)iHight);
			objCommand.Append(0x31);
			objCommand.Append(0x50);
			objCommand.Append(0x30);
			objCommand.Append(abyBacodeData);
			// Coordinates are split the same way; X = 300 becomes 44 then 1.
			int iX_Low = iX % 256;
			int iX_High = iX / 256;
			int iY_Low = iY % 256;
			int iY_High = iY / 256;
			objCommand.Append(m_abyBarcodeDisplay);
			objCommand.Append((byte)iX_Low);
			objCommand.Append((byte)iX_High);
			objCommand.Append((byte)iY_Low);
			objCommand.Append((byte)iY_High);
			// For iX 300 and iY 10, the final four bytes are 44, 1, 10, 0.
			return objCommand.GetBytes();
		}

		/// <summary>
		/// レイアウトモード設定コマンドを返す。
		/// </summary>
		/// <param name="iMode">レイアウトモード</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetLayoutModeCommand(int iMode)
		{
			ByteArray objCommand = new ByteArray(m_abyLayoutMode);
			// The mode is cast to byte without a range check.
			objCommand.Append((byte)iMode);
			return objCommand.GetBytes();
		}
		/// <summary>
		/// 行列数設定コマンドを返す。
		/// </summary>
		/// <param name="iaMode">iaMode[0]:列数 iaMode[1]:行数</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetRowColumnCommand(int[] iaMode)
		{
			ByteArray objCommand = new ByteArray(m_abyRowColumn);
			// Rows are written before columns even though iaMode holds columns first, and each
			// count is followed by 0x00; iaMode {20, 2} gives 2, 0, 20, 0. Counts above 255 are
			// truncated by the cast.
			objCommand.Append((byte)iaMode[1]);
			objCommand.Append(0x00);
			objCommand.Append((byte)iaMode[0]);
			objCommand.Append(0x00);
			return objCommand.GetBytes();
		}

		/// <summary>
		/// 背景色設定コマンドを返す。
		/// </summary>
		/// <param name="laColor">背景色</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetBackGroundColorCommand(long[] laColor)
		{
			// laColor[0] is a 0xRRGGBB color. laColor[1] picks the form: 1 to 255 uses the 0x07
			// 0x00 0x22 header, and everything else uses 0x06 0x00 0x23.
			ByteArray objCommand = new ByteArray(m_abyBackGroundColor);
			//背景色について
			if (laColor[1] > 0 && laColor[1] < 256)
			{
				objCommand.Append(0x07);
				objCommand.Append(0x00);
				objCommand.Append(0x22);
			}
			else
			{
				objCommand.Append(0x06);
				objCommand.Append(0x00);
				objCommand.Append(0x23);
			}
			//バックグラウンドカラーの取得
			long lRColor = (laColor[0] & 0xFF0000) >> 16;						//赤(R) 
			long lGColor = (laColor[0] & 0x00FF00) >> 8;						//緑(G)
			long lBColor = (laColor[0] & 0x0000FF);								//青(B)
			// The color bytes are preceded by 0x00 and sent as red, green, blue; 0x336699 gives
			// 0x33, 0x66, 0x99.
			objCommand.Append(0x00);
			objCommand.Append((byte)lRColor);
			objCommand.Append((byte)lGColor);
			objCommand.Append((byte)lBColor);
			// For 0, 256 and 257 a single selector byte 0x00, 0x01 or 0x02 is appended; values
			// above 257 or below 0 append nothing more.
			if (laColor[1] == 0)
			{
				objCommand.Append(0x00);
			}
			else if (laColor[1] == 256)
			{
				objCommand.Append(0x01);
			}
			else if (laColor[1] == 257)
			{
				objCommand.Append(0x02);
			}
			else if (laColor[1] > 0 && laColor[1] < 256)
			{
				// For 1 to 255, the bytes built so far are saved and repeated once for each extra
				// entry, and each entry is followed by 0x00. With laColor {0x112233, 5, 9} the
				// output is header, 07 00 22 00 11 22 33, 05 00, then that same prefix again, then
				// 09 00.
				byte[] byColorSetting = objCommand.GetBytes();
				for (int index = 1; index < laColor.Length; index++)
				{
					if (index != 1)
					{
						objCommand.Append(byColorSetting);
					}
					objCommand.Append((byte)laColor[index]);
					objCommand.Append(0x00);
				}
			}
			return objCommand.GetBytes();
		}

		/// <summary>
		/// 文字色設定コマンドを返す。
		/// </summary>
		/// <param name="lTextColor">文字色</param>
		/// <returns>コマンドバイト配列</returns>
		public virtual byte[] GetTextColorCommand(long lTextColor)
		{
			// Fixed header, then 0x00, then red, green and blue from a 0xRRGGBB value; bits above
			// 24 are masked off, so 0x01FF8000 gives 0xFF, 0x80, 0x00.
			ByteArray objCommand = new ByteArray(m_abyTextColor);
			//文字色の取得
			long lRColor = (lTextColor & 0xFF0000) >> 16;						//赤(R) 
			long lGColor = (lTextColor & 0x00FF00) >> 8;						//緑(G)
			long lBColor = (lTextColor & 0x0000FF);								//青(B)
			objCommand.Append(0x00);
			objCommand.Append((byte)lRColor);
			objCommand.Append((byte)lGColor);
			objCommand.Append((byte)lBColor);
			return objCommand.GetBytes();
		}
		#endregion

		#region LineDisplayIma
		/// <summary>
		/// 画像登録コマンド
		/// </summary>
		/// <param name="iImageNum">画像Index</param>
		/// <param name="abyImageData">画像データ</param>
		/// <returns>画像登録データ</returns>
		public virtual byte[] GetRegisterImageCommand(int iImageNum, byte[] abyImageData)
		{
			// Layout is the header, a four-byte length low byte first, 0x30 0x5A, two key
			// characters, then the image data. The length counts the data plus the four bytes
			// after the length, so 1000 data bytes give 1004, sent as 0xEC 0x03 0x00 0x00.
			ByteArray objCommand = new ByteArray(m_abyRegisterImage);
			//abyImageDataのサイズを分割
			objCommand.Append((byte)((abyImageData.Length + 4) & 0xFF));
			objCommand.Append((byte)(((abyImageData.Length + 4) & 0xFF00) >> 8));
			objCommand.Append((byte)(((abyImageData.Length + 4) & 0xFF0000) >> 16));
			objCommand.Append((byte)(((abyImageData.Length + 4) & 0xFF000000) >> 24));

			objCommand.Append((byte)0x30);
			objCommand.Append((byte)0x5A);
			// The image number becomes two uppercase hexadecimal ASCII characters: +48 maps 0-9 to
			// '0'-'9' and +55 maps 10-15 to 'A'-'F', so 26 gives '1' 'A'. Only 0 to 255 fit in two
			// digits.
			int iDigit = iImageNum / 16;
			int iDigitAfter = iImageNum % 16;
			iDigit = (iDigit < 10) ? (iDigit + 48) : (iDigit + 55);
			iDigitAfter = (iDigitAfter < 10) ? (iDigitAfter + 48) : (iDigitAfter + 55);
			objCommand.Append((byte)iDigit);
			objCommand.Append((byte)iDigitAfter);
			objCommand.Append(abyImageData);
			return objCommand.GetBytes();
		}

		/// <summary>
		/// 画像表示コマンド
		/// </summary>
		/// <param name="iImageNum">画像Index</param>
		/// <param name="iaDisplayImageParam">iaDisplayImageParam[0]:X座標
		/// iaDisplayImageParam[1]:Y座標
		/// iaDisplayImageParam[2]:幅
		/// iaDisplayImageParam[3]:高さ</param>
		/// <returns>LineDisplayImage画像表示データ</returns>
		public virtual byte[] GetDisplayImageCommand(int iImageNum, int[] iaDisplayImageParam)
		{
			// Uses the same two-character image key as GetRegisterImageCommand, then X and Y low
			// byte first, a 0x00, then width and height low byte first.
			ByteArray objCommand = new ByteArray(m_abyDisplayImage);
			int iDigit = iImageNum / 16;
			int iDigitAfter = iImageNum % 16;
			iDigit = (iDigit < 10) ? (iDigit + 48) : (iDigit + 55);
			iDigitAfter = (iDigitAfter < 10) ? (iDigitAfter + 48) : (iDigitAfter + 55);
			//ｘｙ座標,幅,高さの上位、下位の分割
			int iX_Low = iaDisplayImageParam[0] % 256;
			int iX_High = iaDisplayImageParam[0] / 256;
			int iY_Low = iaDisplayImageParam[1] % 256;
			int iY_High = iaDisplayImageParam[1] / 256;
			objCommand.Append((byte)iDigit);
			objCommand.Append((byte)iDigitAfter);
			objCommand.Append((byte)iX_Low);
			objCommand.Append((byte)iX_High);
			objCommand.Append((byte)iY_Low);
			objCommand.Append((byte)iY_High);
			objCommand.Append(0x00);
			int iWidth_Low = iaDisplayImageParam[2] % 256;
			int iWidth_High = iaDisplayImageParam[2] / 256;
			int iHight_Low = iaDisplayImageParam[3] % 256;
			int iHight_High = iaDisplayImageParam[3] / 256;
			objCommand.Append(iWidth_Low);
			objCommand.Append(iWidth_High);
			objCommand.Append(iHight_Low);
			objCommand.Append(iHight_High);
			return objCommand.GetBytes();
		}

		/// <summary>
		/// 不揮発性画像表示コマンド
		/// </summary>
		/// <param name="iaDisplayNVImageParam">iaDisplayNVImageParam[0]:展開後の幅
		/// iaDisplayNVImageParam[1]:展開後の高さ
		/// iaDisplayNVImageParam[2]:X座標
		/// iaDisplayNVImageParam[3]:Y座標
		/// iaDisplayNVImageParam[4]:幅
		/// iaDisplayNVImageParam[5]:高さ</param>
		/// <returns>display NV images命令</returns>
		public virtual byte[] GetDisplayNVImageCommand(int[] iaDisplayNVImageParam)
		{
			// The first two parameters are cast straight to single bytes; the other four are split
			// low byte first, with a 0x00 between position and size.
			ByteArray objCommand = new ByteArray(m_abyDisplayNVImage);
			//2BYTE分割数(0～255)
			objCommand.Append((byte)iaDisplayNVImageParam[0]);
			objCommand.Append((byte)iaDisplayNVImageParam[1]);
			int iX_Low = iaDisplayNVImageParam[2] % 256;
			int iX_High = iaDisplayNVImageParam[2] / 256;
			int iY_Low = iaDisplayNVImageParam[3] % 256;
			int iY_High = iaDisplayNVImageParam[3] / 256;
			objCommand.Append(iX_Low);
			objCommand.Append(iX_High);
			objCommand.Append(iY_Low);
			objCommand.Append(iY_High);
			objCommand.Append(0x00);
			int iWidth_Low = iaDisplayNVImageParam[4] % 256;
			int iWidth_High = iaDisplayNVImageParam[4] / 256;
			int iHight_Low = iaDisplayNVImageParam[5] % 256;
			int iHight_High = iaDisplayNVImageParam[5] / 256;
			objCommand.Append(iWidth_Low);
			objCommand.Append(iWidth_High);
			objCommand.Append(iHight_Low);
			objCommand.Append(iHight_High);
			return objCommand.GetBytes();
		}
		/// <summary>
		/// LineDisplayImage画像消去コマンド
		/// </summary>
		/// <returns>LineDisplayImage画像消去コマンド</returns>
		public virtual byte[] GetClearDisplayImageCommand()
		{
			// The four trailing bytes are fixed; this command takes no parameters.
			ByteArray objCommand = new ByteArray(m_abyDisplayClearImage);
			objCommand.Append(0x40);
			objCommand.Append(0x43);
			objCommand.Append(0x4C);
			objCommand.Append(0x52);
			return objCommand.GetBytes();
		}
		#endregion
		#region UTF8

		/// <summary>
		/// UTF8有効コマンドを返す。
		/// </summary>
		/// <returns>UTF8有効コマンド</returns>
		public virtual byte[] GetEnabledUTF8Command()
		{
			// Each call starts a new ByteArray from the field, unlike the getters that return a
			// field array directly.
			return new ByteArray(m_abyUTF8Enabled).GetBytes();
		}

		/// <summary>
		/// UTF8無効コマンドを返す。
		/// </summary>
		/// <returns>UTF8無効コマンド</returns>
		public virtual byte[] GetDisabledUTF8Command()
		{
			return new ByteArray(m_abyUTF8Disabled).GetBytes();
		}
		#endregion

	}
}
