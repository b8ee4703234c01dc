/*
 * Turns a symbology setting and raw barcode bytes into a printer command stream for
 * one-dimensional barcodes. Callers set symbology, font, text position, height, maximum width and
 * width, then call CreateBarCodeCommand, which hands the data to a builder for that symbology.
 * Each builder checks the data, picks a bar size that fits the requested width, overwrites
 * m_iWidth with the width that size really produces, and records quiet-zone margins for
 * GetLeftMargin and GetRightMargin. It then emits GS h, GS w, GS f, GS H and GS k sequences.
 * Parsed Code128 data first has its {C digit runs packed into byte values and is then built as
 * plain Code128.
 */
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// All settings are mutable instance fields, so one instance builds one barcode at a time. The
	/// check methods also write m_iWideCount and m_iCode128Length, and the size methods of the same
	/// build read them back.
	/// </summary>
	public class Normal1DCodeCreator : Base1DCode, BaseCode
	{
		///<summary> CODE Aを指定します。 </summary>
		protected const int CODE_A = 1;
		///<summary> CODE Bを指定します。 </summary>
		protected const int CODE_B = 2;
		///<summary> CODE Cを指定します。 </summary>
		protected const int CODE_C = 3;
		///<summary> CODE Aの一時シフトを指定します。 </summary>
		protected const int CODE_A_SHIFT = 4;
		///<summary> CODE Bの一時シフトを指定します。 </summary>
		protected const int CODE_B_SHIFT = 5;

		///<summary> EAN13で使用するバーの幅の補正値 </summary>
		protected int m_iAdjustor = 0;
		///<summary> バーの本数(Codabar及びCODE39が使用) </summary>
		protected int m_iWideCount = 0;
		///<summary> バーのサイズ調整に使うパラメータのCode128のデータサイズ(Code128のみ使用) </summary>
		protected int m_iCode128Length = 0;
		///<summary> バーの高さ </summary>
		protected int m_iHeight = 0;
		///<summary> バーの幅 </summary>
		protected int m_iWidth = 0;
		///<summary> バーの最大の高さ </summary>
		protected int m_iMaxHeight = 0;
		///<summary> バーの最大の幅 </summary>
		protected int m_iMaxWidth = 0;
		///<summary> 左マージン値 </summary>
		protected int m_iLeftMargin = 0;
		///<summary> 右マージン値 </summary>
		protected int m_iRightMargin = 0;

		///<summary> バーの幅の最小制限値(UPC-A,UPC-E,EAN8,EAN13,CODE93,CODE128_PARSED,CODE128_D_EXTEND) </summary>
		protected int m_iMin_UPC_EAN_Code93_Code128 = 2;
		///<summary> バーの幅の最大制限値(UPC-A,UPC-E,EAN8,EAN13,CODE93,CODE128_PARSED,CODE128_D_EXTEND) </summary>
		protected int m_iMax_UPC_EAN_Code93_Code128 = 6;

		///<summary> バーの幅の定数値(ITF) </summary>
		protected int[] m_aiITF_PROP_CONST = new int[6];
		///<summary> バーの幅の可変値(ITF) </summary>
		protected int[] m_aiITF_PROP_WIDTH = new int[6];
		///<summary> バーの幅の最小制限値(ITF) </summary>
		protected int m_iMin_ITF = 2;
		///<summary> バーの幅の最大制限値(ITF) </summary>
		protected int m_iMax_ITF = 6;

		///<summary> バーの幅(広いバー)(CODEBAR) </summary>
		protected int[] m_aiCODABAR_PROP_MWIDE = new int[6];
		///<summary> バーの幅(狭いバー)(CODEBAR) </summary>
		protected int[] m_aiCODABAR_PROP_NWIDE = new int[6];
		///<summary> バーの幅の最小制限値(Codebar) </summary>
		protected int m_iMin_Codabar = 2;
		///<summary> バーの幅の最大制限値(Codebar) </summary>
		protected int m_iMax_Codabar = 6;

		///<summary> バーの幅の値(CODE39) </summary>
		protected int[] m_aiCODE39_PROP = new int[6];
		///<summary> バーの幅の最小制限値(CODE39) </summary>
		protected int m_iMin_Code39 = 2;
		///<summary> バーの幅の最大制限値(CODE39) </summary>
		protected int m_iMax_Code39 = 6;

		///<summary> フォントA(12*24)の高さの制限値 </summary>
		protected int m_iFontHeight_FONTA = 24;
		///<summary>フォントB（9*17）の高さの制限地 </summary>
		protected int m_iFontHeight_FONTB = 17;
		///<summary> フォントC(11*16)の高さの制限値 </summary>
		protected int m_iFontHeight_FONTC = 16;

		///<summary> バーコードのフォントタイプ </summary>
		protected int m_iFont = PntrConst.PTR_BC_FONT_A;
		///<summary> テキストの印字位置 </summary>
		protected int m_iText = PntrConst.PTR_BC_TEXT_NONE;
		///<summary> バーコードのタイプ </summary>
		protected int m_iSymbologyType = PntrConst.PTR_BCS_UPCA;
		///<summary> 
		///バーのサイズ調整に使うパラメータの最小値 
		///				（Code Set B以外） 密度：CODE39・Codebar
		///				（Code Set Bの場合） BarModule：Code128
		///	</summary>
		protected int m_iMinCode128 = 2;

		///<summary> 印刷ドライバからITF制限値取得用 </summary>
		private static readonly int[] ITF_PROP_CONST
			= new int[] { 0, 9, 17, 26, 34, 43, 52 };
		///<summary> 印刷ドライバからITF制限値取得用 </summary>
		private static readonly int[] ITF_PROP_WIDTH
			= new int[] { 0, 9, 16, 25, 32, 41, 50 };
		///<summary> 印刷ドライバからCODEBER制限値取得用 </summary>
		private static readonly int[] CODABAR_PROP_MWIDE
			= new int[] { 0, 14, 25, 39, 50, 64, 78 };
		///<summary> 印刷ドライバからCODEBAR制限値取得用 </summary>
		private static readonly int[] CODABAR_PROP_NWIDE
			= new int[] { 0, 12, 22, 34, 44, 56, 68 };
		///<summary> 印刷ドライバからCODE39制限値取得用 </summary>
		private static readonly int[] CODE39_PROP
			= new int[] { 0, 16, 29, 45, 58, 74, 90 };

		///<summary> コンストラクタ</summary>
		///
		public Normal1DCodeCreator()
			: base()
		{
			// These fields now refer to the shared static tables rather than to the six-element
			// arrays from the field initializers. The tables are indexed by bar size, and the size
			// searches only read indices 2 through 6.
			m_aiITF_PROP_CONST = ITF_PROP_CONST;
			m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH;
			m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE;
			m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE;
			m_aiCODE39_PROP = CODE39_PROP;

			// Lower bounds for the bar size; no search or clamp goes below these.
			m_iMin_UPC_EAN_Code93_Code128 = 2;
			m_iMin_ITF = 2;
			m_iMin_Codabar = 2;
			m_iMin_Code39 = 2;

			m_iMax_UPC_EAN_Code93_Code128 = 6;
			// Each table has seven entries, so these maxima all come to 6, the same as the fixed
			// maximum for UPC/EAN, Code93 and Code128.
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1;
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1;
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1;
		}

		///<summary> 左マージンを取得する。 </summary>
		///<returns>左マージン</returns>
		///
		public virtual int GetLeftMargin()
		{
			// CheckQuietZone sets this during CreateBarCodeCommand, so it reflects the last
			// barcode built and is 0 before any build.
			return m_iLeftMargin;
		}

		///<summary> 右マージンを取得する。 </summary>
		///<returns>右マージン</returns>
		///
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		///<summary> バーコード印字時のフォントタイプを設定する。</summary>
		///<param name="iFont">  PTR_BC_FONT_A   12＊24(Font A)
		///   PTR_BC_FONT_B   9＊17(Font B)
		///   PTR_BC_FONT_C   11＊16(Font C)
		///   PTR_BC_FONT_D   8＊16(Font D)
		///   PTR_BC_FONT_E   9＊16(Font E)</param>
		///
		public virtual void SetFont(int iFont)
		{
			// Any other value throws and leaves the current font unchanged. The accepted values
			// become GS f bytes 0 to 4 in GenerateCommand.
			if (iFont == PntrConst.PTR_BC_FONT_A ||
				iFont == PntrConst.PTR_BC_FONT_B ||
				iFont == PntrConst.PTR_BC_FONT_C ||
				iFont == PntrConst.PTR_BC_FONT_D ||
				iFont == PntrConst.PTR_BC_FONT_E)
			{
				m_iFont = iFont;
				return;
			}
			throw new IllegalParameterException(-1004, "Can't use the font type.");
		}

		///<summary> バーコードを印字する時のテキスト位置を設定する。</summary>
		///<param name="iText">テキスト位置</param>
		///
		public virtual void SetText(int iText)
		{
			// Accepted values become GS H bytes 0, 1 and 2 in GenerateCommand; any other value
			// throws without touching m_iText.
			if (iText == PntrConst.PTR_BC_TEXT_NONE ||
				iText == PntrConst.PTR_BC_TEXT_ABOVE ||
				iText == PntrConst.PTR_BC_TEXT_BELOW)
			{
				m_iText = iText;
				return;
			}
			throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "textPosition");
		}

		///<summary> バーコードのタイプを設定する。</summary>
		///<param name="iSymbologyType">PTR_BCS_UPCA    UPC-A
		/// PTR_BCS_UPCE    UPC-E
		/// PTR_BCS_EAN8    EAN8
		/// PTR_BCS_EAN13   EAN13
		/// PTR_BCS_ITF     Interleaved 2 of 5
		/// PTR_BCS_Codabar Codabar
		/// PTR_BCS_Code39  CODE39 （ASCII Standard）
		/// PTR_BCS_Code93  CODE93
		/// PTR_BCS_Code128 CODE128（Code Set A/B/C）
		/// PTR_BCS_Code128_Parsed CODE128（parsed ﾊﾟｰｽﾄﾞ）</param>
		///
		public virtual void SetSymbologyType(int iSymbologyType)
		{
			// The stored type selects the builder in CreateBarCodeCommand. In this class it also
			// gates SetMinimumModuleSize, so it has to be set before that call.
			if (iSymbologyType == PntrConst.PTR_BCS_UPCA ||
				iSymbologyType == PntrConst.PTR_BCS_UPCE ||
				iSymbologyType == PntrConst.PTR_BCS_EAN8 ||
				iSymbologyType == PntrConst.PTR_BCS_EAN13 ||
				iSymbologyType == PntrConst.PTR_BCS_ITF ||
				iSymbologyType == PntrConst.PTR_BCS_Codabar ||
				iSymbologyType == PntrConst.PTR_BCS_Code39 ||
				iSymbologyType == PntrConst.PTR_BCS_Code93 ||
				iSymbologyType == PntrConst.PTR_BCS_Code128 ||
				iSymbologyType == PntrConst.PTR_BCS_Code128_Parsed)
			{
				m_iSymbologyType = iSymbologyType;
				return;
			}
			throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "symbology");
		}

		///<summary> バーの高さを取得する。</summary>
		///<returns>バーの高さ</returns>
		///
		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		///<summary> バーの高さを設定する。</summary>
		///<param name="iHeight">バーの高さ</param>
		///
		public virtual void SetHeight(int iHeight)
		{
			// A height outside 1 to 255 is refused here.
			if (iHeight >= 1 && iHeight <= 255)
			{
				m_iHeight = iHeight;
				return;
			}
			throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "height");
		}

		///<summary> バーの幅を取得する。</summary>
		///<returns>バーの幅</returns>
		///
		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		///<summary> バーの幅を設定する。</summary>
		///<param name="iWidth">バーの幅</param>
		///
		public virtual void SetWidth(int iWidth)
		{
			if (iWidth >= 0 || iWidth <= m_iMaxWidth)
			{
				// The stored width is only a request. Each build replaces it with the width the
				// chosen bar size produces, so call this again before every build that should fit
				// a new width.
				m_iWidth = iWidth;
				return;
			}
			throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "width");
		}

		///<summary> バーの高さの最大値を設定する。</summary>
		///<param name="iMaxHeight">バーを印字する位置から用紙幅の長さ</param>
		///
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			// Zero is accepted; negative values throw.
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
				return;
			}
			throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "height");
		}

		///<summary> バーの幅の最大値を設定する。</summary>
		///<param name="iMaxWidth">バーを印字する位置から用紙幅の長さ</param>
		///
		public virtual void SetMaxWidth(int iMaxWidth)
		{
			// CheckHeightWidth rejects any m_iWidth above this value at build time. The field
			// starts at 0, so this must be called with a large enough value before building with a
			// positive width.
			if (iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
				return;
			}
			throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "width");
		}

		///<summary> バーコードのバーサイズ(Parsed CODE128)の最小値を設定する。</summary>
		///<param name="iSize">バーサイズの最小値</param>
		///
		public virtual void SetMinimumModuleSize(int iSize)
		{
			// In this class the value is stored only while the symbology is already Parsed
			// Code128; otherwise the call is ignored without error. It becomes the lower clamp in
			// the Code128 size calculation, which both Code128 and Parsed Code128 builds reach.
			if (m_iSymbologyType == PntrConst.PTR_BCS_Code128_Parsed)
			{
				m_iMinCode128 = iSize;
			}
		}

		/// <summary>フォントの高さを取得する</summary>
		/// <param name="iFontType">フォントタイプ</param>
		/// <returns>フォントの高さ</returns>
		public virtual int GetFontHeight(int iFontType)
		{
			//OPOSの処理では使用しない為、実装しない

			return 0;
		}

		///<summary> バーコードイメージコマンド（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] bufCommand = new byte[0];

			// Null data is rejected here; an empty array is passed on to the per-symbology checks.
			if (abyBarCodeData == null)
			{
				throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "data");
			}

			// Every builder runs the same fixed sequence: parameter check, bar-size calculation
			// (which rewrites m_iWidth), quiet-zone calculation, then command generation.
			switch (m_iSymbologyType)
			{
				case PntrConst.PTR_BCS_UPCA:
					bufCommand = CreateBarCodeCommand_UPCA(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_UPCE:
					bufCommand = CreateBarCodeCommand_UPCE(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_EAN8:
					bufCommand = CreateBarCodeCommand_EAN8(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_EAN13:
					bufCommand = CreateBarCodeCommand_EAN13(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_ITF:
					bufCommand = CreateBarCodeCommand_ITF(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_Codabar:
					bufCommand = CreateBarCodeCommand_Codabar(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_Code39:
					bufCommand = CreateBarCodeCommand_Code39(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_Code93:
					bufCommand = CreateBarCodeCommand_Code93(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_Code128:
					bufCommand = CreateBarCodeCommand_Code128(abyBarCodeData);
					break;
				case PntrConst.PTR_BCS_Code128_Parsed:
					bufCommand = CreateBarCodeCommand_Code128_Parsed(abyBarCodeData);
					break;
				default:
					throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "symbology");
			}

			return bufCommand;
		}

		///<summary> バーコードイメージコマンド(UPCA)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（UPCAバーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_UPCA(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			//NOXBUG#1979 UPCA、UPCE、EAN13は左右余白を7にしていたのを11と7に、EAN8は8と8を7と7に変更
			int iBarSize = 0;
			// The symbology byte goes into GS k. The base width is the symbol width per unit of
			// bar size as used by the size formula, and the margin bases are multiplied by the bar
			// size.
			byte bySymbology = 0x41;
			int iBaseWidthUPC_EAN_CODE93_CODE128 = 95;
			int iBaseLeftMargin = 11;
			int iBaseRightMargin = 7;

			CheckParameter_UPCA(abyBarCodeData);

			// Example: m_iWidth 400 gives 400 / 95 = 4, inside the 2 to 6 clamp, so the bar size
			// is 4 and m_iWidth becomes 380. CheckQuietZone then sets the margins to 44 and 28.
			iBarSize = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData,
					iBaseWidthUPC_EAN_CODE93_CODE128);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(UPCE)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（UPCEバーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_UPCE(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			//NOXBUG#1979 UPCA、UPCE、EAN13は左右余白を7にしていたのを11と7に、EAN8は8と8を7と7に変更
			int iBarSize = 0;
			// Same pipeline as UPC-A with a base width of 51; at bar size 3 the width becomes 153
			// and the margins 33 and 21.
			byte bySymbology = 0x42;
			int iBaseWidthUPC_EAN_CODE93_CODE128 = 51;
			int iBaseLeftMargin = 11;
			int iBaseRightMargin = 7;

			CheckParameter_UPCE(abyBarCodeData);

			iBarSize = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData,
					iBaseWidthUPC_EAN_CODE93_CODE128);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(EAN8)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（EAN8バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_EAN8(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			//NOXBUG#1979 UPCA、UPCE、EAN13は左右余白を7にしていたのを11と7に、EAN8は8と8を7と7に変更
			int iBarSize = 0;
			// EAN8 uses equal margin bases, so at bar size 2 both margins are 14.
			byte bySymbology = 0x44;
			int iBaseWidthUPC_EAN_CODE93_CODE128 = 67;
			int iBaseLeftMargin = 7;
			int iBaseRightMargin = 7;

			CheckParameter_EAN8(abyBarCodeData);

			iBarSize = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData,
					iBaseWidthUPC_EAN_CODE93_CODE128);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(EAN13)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（EAN13バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_EAN13(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			//NOXBUG#1979 UPCA、UPCE、EAN13は左右余白を7にしていたのを11と7に、EAN8は8と8を7と7に変更
			int iBarSize = 0;
			// Same base width and margins as UPC-A; only the symbology byte and the allowed
			// lengths differ.
			byte bySymbology = 0x43;
			int iBaseWidthUPC_EAN_CODE93_CODE128 = 95;
			int iBaseLeftMargin = 11;
			int iBaseRightMargin = 7;

			CheckParameter_EAN13(abyBarCodeData);

			iBarSize = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData,
					iBaseWidthUPC_EAN_CODE93_CODE128);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(ITF)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（ITFバーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_ITF(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			int iBarSize = 0;
			byte bySymbology = 0x46;
			int iBaseLeftMargin = 10;
			int iBaseRightMargin = 10;

			CheckParameter_ITF(abyBarCodeData);

			// The bar size comes from a table search rather than a division, and both margins are
			// 10 times the chosen size.
			iBarSize = CheckSize_ITF(abyBarCodeData);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(Codabar)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（Codabarバーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_Codabar(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];
			int iBarSize = 0;
			byte bySymbology = 0x47;
			int iBaseLeftMargin = 10;
			int iBaseRightMargin = 10;

			// The check must come before the size step because it recounts m_iWideCount, which
			// CheckSize_Codabar reads.
			CheckParameter_Codabar(abyBarCodeData);

			iBarSize = CheckSize_Codabar(abyBarCodeData);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(CODE39)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（CODE39バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_Code39(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			int iBarSize = 0;
			byte bySymbology = 0x45;
			int iBaseLeftMargin = 10;
			int iBaseRightMargin = 10;

			CheckParameter_Code39(abyBarCodeData);

			// Code39 keeps no wide count; its width depends only on the data length.
			iBarSize = CheckSize_Code39(abyBarCodeData);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(CODE93)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（CODE93バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_Code93(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			int iBarSize = 0;
			byte bySymbology = 0x48;
			int iBaseLeftMargin = 10;
			int iBaseRightMargin = 10;

			// CheckParameter_Code93 recounts m_iWideCount, so it has to run before
			// CheckSize_Code93 uses the count.
			CheckParameter_Code93(abyBarCodeData);

			//NOXBUG#1891 wideも考慮した値にする
			iBarSize = CheckSize_Code93(abyBarCodeData);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(CODE128)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（CODE128バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_Code128(byte[] abyBarCodeData)
		{
			//NOXBUG#1802 P.Internal String => byte[]
			byte[] abyDummy = new byte[0];

			int iBarSize = 0;
			byte bySymbology = 0x49;
			int iBaseLeftMargin = 10;
			int iBaseRightMargin = 10;

			// CheckParameter_Code128 fills m_iCode128Length, which CheckSize_Code128 turns into
			// the base width. Swapping these calls would size the symbol from the count of the
			// previous build.
			CheckParameter_Code128(abyBarCodeData);

			iBarSize = CheckSize_Code128(abyBarCodeData);
			CheckQuietZone(iBaseLeftMargin, iBaseRightMargin, iBarSize);

			return GenerateCommand(abyBarCodeData, bySymbology, iBarSize);
		}

		///<summary> バーコードイメージコマンド(Parsed CODE128)（印刷用）を作成する。</summary>
		///<param name="abyBarCodeData">印刷データ（Parsed CODE128バーコードデータ）</param>
		///<returns>作成したバーコードイメージコマンド</returns>
		///
		protected virtual byte[] CreateBarCodeCommand_Code128_Parsed(byte[] abyBarCodeData)
		{
			// The raw text is checked here, and the packed bytes are checked again by
			// CreateBarCodeCommand_Code128, so both forms must satisfy the Code128 rules.
			CheckParameter_Code128(abyBarCodeData);

			//バイト配列から文字列に変換A
			System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
			// ASCII decoding yields one char per byte, so string indices match byte offsets and
			// the re-encoding below keeps one byte per char.
			System.Text.Decoder decStr = enc.GetDecoder();
			System.Text.Encoder encbtyData = enc.GetEncoder();

			char[] cworkdata = new char[abyBarCodeData.Length];
			decStr.GetChars(abyBarCodeData, 0, abyBarCodeData.Length, cworkdata, 0);
			string sData = new string(cworkdata);

			System.Text.StringBuilder bufforCommandEncode = new System.Text.StringBuilder();
			string sCHeader = "{C";
			string sAHeader = "{A";
			string sBHeader = "{B";
			int iPositionC = 0;

			// Copies text up to and including each {C, packs the run after it up to the next {A,
			// {B or {C header, and copies anything between other headers unchanged. Example:
			// {B12{C1234 becomes {B12{C followed by the chars with values 12 and 34.
			while (iPositionC < sData.Length)
			{
				//"{C"の位置を取得
				int iPositionCTakaHeader = sData.IndexOf(sCHeader, iPositionC);

				//if文内の処理： "{C"のデータの解析
				if (iPositionCTakaHeader != -1)
				{
					//{Cの出力
					bufforCommandEncode.Append(
						sData.Substring(iPositionC,
										(iPositionCTakaHeader + 2) - iPositionC));

					//ヘッダの抽出 
					//base = iPositionC_start
					int iPositionA = 0;
					int iPositionB = 0;
					int iPositionC2 = 0;
					int iChangeFineNeedPosition = 0;

					//"{A"の位置を取得
					iPositionA = sData.IndexOf(sAHeader, iPositionCTakaHeader + 2);
					//"{B"の位置を取得
					iPositionB = sData.IndexOf(sBHeader, iPositionCTakaHeader + 2);
					//"{C"の位置を取得
					iPositionC2 = sData.IndexOf(sCHeader, iPositionCTakaHeader + 2);

					//次の{Cの文字列の位置を取得する
					iChangeFineNeedPosition = Check_Code128_CodeHeader(iPositionA,
																		iPositionB,
																		iPositionC2);

					// With no later header, the C run extends to the end of the data.
					if (iChangeFineNeedPosition == -1)
					{
						iChangeFineNeedPosition = sData.Length;
					}

					//1行分の{Cの文字列の取得
					string strNowLineOfC = sData.Substring(iPositionCTakaHeader + 2,
														   iChangeFineNeedPosition
														   - (iPositionCTakaHeader + 2));

					//コードシートCでの処理
					bufforCommandEncode.Append(CreateCode128_Paesed_CodeC(strNowLineOfC));

					// Reaching the end stops the loop; otherwise scanning resumes at the next
					// header, which is copied verbatim if it is not {C.
					if (iChangeFineNeedPosition == sData.Length)
					{
						break;
					}

					iPositionC = iChangeFineNeedPosition;
				} //{Cが存在しなかった場合の処理 
				else
				{
					// With no further {C, the remainder is copied unchanged.
					bufforCommandEncode.Append(sData.Substring(iPositionC,
										   sData.Length - iPositionC));

					break;
				}
			}

			//バイト配列への変換A
			char[] a = bufforCommandEncode.ToString().ToCharArray();
			byte[] abyBarCodeData2 = new byte[a.Length];
			// Packed values are below 100, so encoding them as ASCII keeps each value as one byte.
			encbtyData.GetBytes(a, 0, a.Length, abyBarCodeData2, 0, true);

			// The packed data goes through the Code128 builder, so an override of
			// CreateBarCodeCommand_Code128 also changes this result.
			return CreateBarCodeCommand_Code128(abyBarCodeData2);
		}

		///<summary> 入力されたデーﾀをStringBuilder化してシートCデータを返します。</summary>
		///<param name="strInputData">変換データ</param>
		///<returns>変換後データ</returns>
		///
		protected virtual string CreateCode128_Paesed_CodeC(string strInputData)
		{
			// Splits the run at each {1 marker, which is kept as is, and reads each piece between
			// markers as decimal digit pairs. An odd-length piece gets a leading 0, so 123 becomes
			// 0123 and yields the chars with values 1 and 23.
			string sCode128_Paesed_Header_CodeSheet = "{1";

			int iLen = 0;
			System.Text.StringBuilder bufforCode128_Paesed_CodeSheet = new System.Text.StringBuilder();

			while (iLen < strInputData.Length)
			{
				//CHeaderの抽出 
				int iLenNext = strInputData.IndexOf(sCode128_Paesed_Header_CodeSheet, iLen);

				if (iLenNext == -1)
				{
					iLenNext = strInputData.Length;
				}

				string strCodeLen = strInputData.Substring(iLen, iLenNext - iLen);
				string strFineData = strCodeLen;

				if (strCodeLen.Length % 2 != 0)
				{
					//二行で取得
					strFineData = "0" + strCodeLen;
				}

				for (int n = 0; n < strFineData.Length; n += 2)
				{
					//２文字ごろに値を取得する
					string strCodeLenLine = strFineData.Substring(n, (n + 2) - n);

					// A pair that int.Parse rejects, such as one holding a letter, is reported as
					// PrintBarCodeException with PTR_E_BADPARAM.
					try
					{
						//コード変換を行い足しこむ
						bufforCode128_Paesed_CodeSheet.Append((char)int.Parse(strCodeLenLine));
					}
					catch (System.Exception)
					{
						throw new PrintBarCodeException(
							PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
					}
				}

				//最後まで処理し終わったら終わり
				iLen += strCodeLen.Length;

				// Skips the two marker characters. When the piece ran to the end of the input
				// there is no marker to copy.
				if (iLenNext != strInputData.Length)
				{
					//値を取得した分まで足しこむ
					bufforCode128_Paesed_CodeSheet.Append(sCode128_Paesed_Header_CodeSheet);
					iLen += 2;
				}
			}
			return bufforCode128_Paesed_CodeSheet.ToString();
		}

		///<summary> 入力が”{A、B、C”が始まってるかのチェックを行う</summary>
		///<param name="iCodeAPosition">"{A"の先頭インデックス</param>
		///<param name="iCodeBPosition">"{B"の先頭インデックス</param>
		///<param name="iCodeCPosition">"{C"の先頭インデックス</param>
		///<returns>取得後次まで配列番号</returns>
		///
		protected virtual int Check_Code128_CodeHeader(int iCodeAPosition, int iCodeBPosition, int iCodeCPosition)
		{
			// Returns the smallest non-negative position of the three, or -1 when no header
			// occurs. Sorting puts any -1 values first so the loop passes over them; for 8, -1, 5
			// the result is 5.
			int[] aiPositionWork = new int[] { iCodeAPosition, iCodeBPosition, iCodeCPosition };

			//比較しやすいように配列を昇順に並び変える
			System.Array.Sort(aiPositionWork);

			int counter = 0;

			//決められた先頭の位置を確認
			for (counter = 0; counter < aiPositionWork.Length; counter++)
			{
				if (aiPositionWork[counter] != -1)
				{
					return aiPositionWork[counter];
				}
			}

			return -1;
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（UPCA） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_UPCA(byte[] abyBarCodeData)
		{
			// Each CheckParameter method checks the stored height and width first, then the
			// content, then the length, and any failure throws.
			CheckHeightWidth();
			CheckDataNum(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 11, 12);
		}



		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（UPCE） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_UPCE(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			// From seven bytes upward the first digit must be 0; shorter data skips this rule. It
			// runs before the digit check, so a non-digit first byte at these lengths fails here.
			if (abyBarCodeData.Length >= 7 && abyBarCodeData[0] != 0x30)
			{
				throw new PrintBarCodeException(
					PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
			}
			CheckDataNum(abyBarCodeData);

			// Valid lengths are 6 to 8 or 11 to 12; a length of 9 fails the first range and 10
			// fails the second.
			if (abyBarCodeData.Length < 10)
			{
				CheckLength(abyBarCodeData.Length, 6, 8);
			}
			else
			{
				CheckLength(abyBarCodeData.Length, 11, 12);
			}
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（EAN8） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_EAN8(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataNum(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 7, 8);
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（EAN13） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_EAN13(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataNum(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 12, 13);
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（ITF） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_ITF(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataNum(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 2, 254);

			// Only even lengths from 2 to 254 pass.
			if (abyBarCodeData.Length % 2 == 1)
			{
				throw new PrintBarCodeException(
					PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
			}
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（Codabar） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_Codabar(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataCodabar(abyBarCodeData);

			// Codabar data must be 2 to 255 bytes, counting the start and stop letters that
			// CheckDataCodabar requires.
			CheckLength(abyBarCodeData.Length, 2, 255);
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（Code39） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_Code39(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataCode39(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 1, 255);
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（Code93） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_Code93(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataCode93(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 1, 255);
		}

		///<summary> 送信されて来たバーコードのデータのチェック処理をします。（Code128） </summary>
		///<param name="abyBarCodeData">送られてきたバイトデータ</param>
		///
		protected virtual void CheckParameter_Code128(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataCode128(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 2, 255);
		}

		///<summary> バーの高さ、幅に関するチェック処理をします。 </summary>
		///
		protected virtual void CheckHeightWidth()
		{
			// Runs before any data check, so an over-maximum width fails even for valid data. The
			// test uses the requested width, not the fitted width computed later.
			if (m_iHeight > 255)
			{
				throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "height");
			}

			if (m_iWidth > m_iMaxWidth)
			{
				throw new IllegalParameterException(PntrConst.PTR_E_BADPARAM, "width");
			}
		}

		///<summary> データのサイズをチェックします。 </summary>
		///<param name="iLength">送られてきたデータのサイズ</param>
		///<param name="iMin">サイズの制限最小値</param>
		///<param name="iMax">サイズの制限最大値</param>
		///
		protected virtual void CheckLength(int iLength, int iMin, int iMax)
		{
			// Both bounds are inclusive.
			if (iLength < iMin || iLength > iMax)
			{
				throw new PrintBarCodeException(
					PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
			}
		}

		///<summary> データサイズの内容チェック処理を行います。(UPCA、UPCE、EAN8、EAN13、ITF） </summary>
		///<param name="abyData">チェック対象データ</param>
		///<exception cref="PrintBarCodeException">送られてきたデータにエラーがあった場合PtrBadParamのコード値を返す </exception>
		///
		protected virtual void CheckDataNum(byte[] abyData)
		{
			// Accepts only ASCII digits 0 to 9. An empty array passes this loop and is left to
			// CheckLength.
			for (int i = 0; i < abyData.Length; i++)
			{
				if (abyData[i] < 0x30 || abyData[i] > 0x39)
				{
					throw new PrintBarCodeException(
						PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
				}
			}
		}

		///<summary> データサイズの内容チェック処理を行います。（Codabar） </summary>
		///<param name="abyData">チェック対象データ</param>
		///<exception cref="PrintBarCodeException">送られてきたデータにエラーがあった場合PtrBadParamのコード値を返す </exception>
		///
		protected virtual void CheckDataCodabar(byte[] abyData)
		{
			//NOXBUG#1888 データ変更 {0,1,2,3,4,5,6,7,8,9,:,./+A,B,C,D,#n,#N} → {A,B,C,D,0,1,2,3,4,5,6,7,8,9,:,/,.,$,+,-}
			m_iWideCount = 0;

			for (int i = 0; i < abyData.Length; i++)
			{

				// The start and stop characters A to D and the characters : / . + add to
				// m_iWideCount, which the Codabar width formula uses. m_iWideCount is reset at the
				// start of this check, so it counts only the current data.
				if (abyData[i] < 0x30 || abyData[i] > 0x39)
				{
					// A to D count as wide only in the first or last position; anywhere else they
					// throw.
					if (abyData[i] >= 0x41 && abyData[i] <= 0x44)
					{
						if (i == 0 || i == (abyData.Length - 1))
						{
							m_iWideCount++;
						}
						else
						{
							throw new PrintBarCodeException(
								PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
						}
					}
					else if (abyData[i] == 0x3A || abyData[i] == 0x2F ||
							 abyData[i] == 0x2E || abyData[i] == 0x2B)
					{
						m_iWideCount++;
					}
					else if (!(abyData[i] == 0x24 || abyData[i] == 0x2D))
					{
						// Only $ and - get through without error and without being counted; any
						// other non-digit byte throws.
						throw new PrintBarCodeException(
							PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
					}
				}
			}

			//NOXBUG#1877,#1888 (NG)データの最初 か 最後 が ABCD 以外 → (OK)データの最初 と 最後 に  ABCD 以外
			if (abyData[0] < 0x41 || abyData[0] > 0x44 ||
				abyData[(abyData.Length - 1)] < 0x41 ||
				abyData[(abyData.Length - 1)] > 0x44)
			{
				// Both ends must be A to D. For A1234B the wide count is 2 and the data passes.
				throw new PrintBarCodeException(
					PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
			}
		}

		///<summary> データサイズの内容チェック処理を行います。（Code39） </summary>
		///<param name="abyData">チェック対象データ</param>
		///<exception cref="PrintBarCodeException">送られてきたデータにエラーがあった場合PtrBadParamのコード値を返す </exception>
		///
		protected virtual void CheckDataCode39(byte[] abyData)
		{
			for (int i = 0; i < abyData.Length; i++)
			{
				// Accepts - . / and the digits (0x2D to 0x39), upper-case A to Z, space, $, % and
				// +. Lower case fails.
				if (!(abyData[i] >= 0x2D && abyData[i] <= 0x39) &&
					!(abyData[i] >= 0x41 && abyData[i] <= 0x5a) &&
					!(abyData[i] == 0x20 || abyData[i] == 0x24 ||
					abyData[i] == 0x25 || abyData[i] == 0x2B))
				{
					throw new PrintBarCodeException(
						PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
				}
			}
		}

		///<summary> データサイズの内容チェック処理を行います。（Code93） </summary>
		///<param name="abyData">チェック対象データ</param>
		///<exception cref="PrintBarCodeException">送られてきたデータにエラーがあった場合PtrBadParamのコード値を返す </exception>
		///
		protected virtual void CheckDataCode93(byte[] abyData)
		{
			//NOXBUG#1891 各行でワイドが発生するが m_iWideCount で合計する
			m_iWideCount = 0;
			for (int i = 0; i < abyData.Length; i++)
			{
				// Every ASCII byte is accepted and bytes from 0x80 up throw. Control codes, most
				// punctuation and lower case add one to m_iWideCount; digits, upper-case letters,
				// space and - . $ / + % do not.
				if (abyData[i] >= 0x00 && abyData[i] <= 0x7F)
				{
					if ((abyData[i] >= 0x00 && abyData[i] <= 0x1F) || //空欄
					   (abyData[i] >= 0x21 && abyData[i] <= 0x23) ||
					   (abyData[i] >= 0x26 && abyData[i] <= 0x2A) ||
					   (abyData[i] == 0x2C) ||
					   (abyData[i] >= 0x3A && abyData[i] <= 0x40) || //AからZは対象外（ワイドの増加はありえない）
					   (abyData[i] >= 0x5B && abyData[i] <= 0x7F))
					{
						// For Ab the count is 1, since only b (0x62) falls in the listed ranges.
						m_iWideCount++;
					}
				}
				else
				{
					throw new PrintBarCodeException(
						PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
				}
			}
		}

		///<summary> データサイズの内容チェック処理を行います。（Code128） </summary>
		///<param name="abyData">チェック対象データ</param>
		///<exception cref="PrintBarCodeException">送られてきたデータにエラーがあった場合PtrBadParamのコード値を返す </exception>
		///
		protected virtual void CheckDataCode128(byte[] abyData)
		{
			/**コードセット*/
			/* 未初期化 = 0
			 * コードセットA = 1
			 * コードセットB = 2
			 * コードセットC = 3
			 * コードセットA一時シフト = 4
			 * コードセットB一時シフト = 5
			 */
			//NOXBUG#1489 code128の解析方法を変更
			int iCodeSheetNow = 0;
			// bOnInMove is true right after an unescaped {, so the next byte is read as a header
			// letter rather than as data.
			bool bOnInMove = false;

			//先頭が{A、{B、{C以外の場合はエラー
			if (abyData[0] != 0x7B ||
				(abyData[0] == 0x7B && abyData[1] != 0x41 &&
				 abyData[1] != 0x42 && abyData[1] != 0x43))
			{
				// Data must open with {A, {B or {C, so a code set is known before any data byte is
				// checked.
				throw new PrintBarCodeException(
					PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
			}

			//余白調整用のサイズ
			m_iCode128Length = 0;

			//１個先の取得用
			bool bNextNeed = false;

			//余白調整用の切替処理時用《0x7B（{）》
			int iWork2 = 0;

			//コードセットの解析
			for (int i = 0; i < abyData.Length; i++)
			{
				//「文字に値の入った０～127以外が入力されていないかの確認」
				if ((abyData[i] < 0x00 || abyData[i] > 0x7F))
				{
					throw new PrintBarCodeException(
						PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
				}

				//「コードセットを切替する時{後の文字を取得する場合」
				if (abyData[i] == 0x7B && bOnInMove == false)
				{
					//コードセットA切替「条件で{の処理ｍ場合を確認」
					if (i == abyData.Length - 1)
					{
						// A trailing { has no header letter after it and throws.
						throw new PrintBarCodeException(
							PntrConst.PTR_E_BADPARAM,
							"\"data\" parameter is illegal.");
					}

					bOnInMove = true;
				} //コードセットを値の取得処理の場合
				else
				{
					bNextNeed = false;

					//コードセットの切替が有効の場合
					if (bOnInMove == true)
					{
						//コードセットをよみとる
						bOnInMove = false;

						// A, B and C switch sets: {A throws in states 1 and 5, {B in states 2 and
						// 4, and {C in state 3. S starts a one-character shift; 1 to 4 and { are
						// single symbols. Each header adds 1 to m_iCode128Length.
						iWork2 = abyData[i] & 0xFF;

						switch (iWork2)
						{
							//コードセットA 処理
							case 0x41:
								if (iCodeSheetNow == 1 || iCodeSheetNow == 5)
								{
									throw new PrintBarCodeException(
										PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
								}

								iCodeSheetNow = 1;
								m_iCode128Length += 1;
								break;
							//コードセットB 処理
							case 0x42:
								if (iCodeSheetNow == 2 || iCodeSheetNow == 4)
								{
									throw new PrintBarCodeException(
										PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
								}

								iCodeSheetNow = 2;
								m_iCode128Length += 1;
								break;
							//コードセットC 処理
							case 0x43:
								if (iCodeSheetNow == 3)
								{
									throw new PrintBarCodeException(
										PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
								}

								iCodeSheetNow = 3;
								m_iCode128Length += 1;
								break;
							//コードセットShift 処理
							case 0x53:
								// Shift from state 1 or 5 gives state 4, and from 2 or 4 gives
								// state 5. In set C it throws.
								if (iCodeSheetNow == 1 || iCodeSheetNow == 5)
								{
									iCodeSheetNow = 4; //コードセットA一時シフト
								}
								else if (iCodeSheetNow == 2 || iCodeSheetNow == 4)
								{
									iCodeSheetNow = 5; //コードセットB一時シフト
								}
								else
								{
									throw new PrintBarCodeException(
										PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
								}

								m_iCode128Length += 1;
								break;
							//{1 処理
							case 0x31:
								// {1 is allowed in every set and, like a data byte, ends a pending
								// shift.
								m_iCode128Length += 1;

								//同じコードを二回チェックさせない
								bNextNeed = true;
								break;
							//{2～{4 処理
							case 0x32:
							case 0x33:
							case 0x34:
								// {2 to {4 are refused in set C but allowed in the other states.
								if (iCodeSheetNow == 3)
								{
									throw new PrintBarCodeException(
										PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
								}

								m_iCode128Length += 1;
								bNextNeed = true;
								break;
							//{{  処理
							case 0x7B:
								//グループB以外では{は使えない
								if (iCodeSheetNow != 2)
								{
									// An escaped { is allowed only in state 2, not while shifted.
									throw new PrintBarCodeException(
										PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
								}

								m_iCode128Length += 1;
								bNextNeed = true;
								break;
							default:
								throw new PrintBarCodeException(
									PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
						}
					} //値の取得処理の場合
					else
					{
						// States 1 and 5 use the set A range (below 0x60) and states 2 and 4 the
						// set B range (above 0x1F). State 3 accepts values below 100, which is
						// what the parsed {C packing produces.
						if (iCodeSheetNow == 1 || iCodeSheetNow == 5)
						{
							if (abyData[i] >= 0x60)
							{
								throw new PrintBarCodeException(
									PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
							}
						}

						//コードセットＢの値のチェック
						if (iCodeSheetNow == 2 || iCodeSheetNow == 4)
						{
							if (abyData[i] <= 0x1F)
							{
								throw new PrintBarCodeException(
									PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
							}
						}

						//コードセットＣの値のチェック
						if (iCodeSheetNow == 3 && abyData[i] >= 100)
						{
							throw new PrintBarCodeException(
								PntrConst.PTR_E_BADPARAM, "\"data\" parameter is illegal.");
						}

						bNextNeed = false;

						// Each data byte counts as one symbol; for {BABC the count is 4, one
						// header plus three data bytes.
						m_iCode128Length += 1;
						bNextNeed = true;
					}

					//一時シフトの解除の対応 //余白調整用の計算は不要
					if (bNextNeed == true)
					{
						// After one data byte or function symbol a shift state falls back, 4 to 1
						// and 5 to 2. Switch and shift headers leave bNextNeed false, so a shift
						// lasts until the following byte.
						if (iCodeSheetNow == 4)
						{
							iCodeSheetNow = 1;
						}
						else if (iCodeSheetNow == 5)
						{
							iCodeSheetNow = 2;
						}
					}
				}
			}
		}

		/// <summary> 送られてきたデータからバーの幅のサイズを取得します。（UPCA、UPCE、EAN8、EAN13、Code93） </summary>
		/// <param name="abyBarCodeData">印刷データ（バーコードデータ）</param>
		/// <param name="iBaseWidth">基準の幅</param>
		/// <returns>計算により求められたバーの幅のサイズ</returns>
		///
		protected virtual int CheckSize_UPC_EAN_Code93_Code128(
			byte[] abyBarCodeData, int iBaseWidth)
		{
			//サイズのチェック
			int iBarSize = m_iWidth / (iBaseWidth + m_iAdjustor);

			// Integer division rounds the fit down, then the result is clamped to 2 to 6, so a
			// width of 0 gives bar size 2. m_iAdjustor is never assigned in this class and stays 0
			// here.
			if (iBarSize < m_iMin_UPC_EAN_Code93_Code128)
			{
				iBarSize = m_iMin_UPC_EAN_Code93_Code128;
			}
			else if (iBarSize > m_iMax_UPC_EAN_Code93_Code128)
			{
				iBarSize = m_iMax_UPC_EAN_Code93_Code128;
			}
			//NOXBUG#1891 「ワイドで増加した幅をプリンタに送信するための実際のバーの幅にセットする」
			m_iWidth = (iBaseWidth * iBarSize) + m_iAdjustor;

			// m_iWidth now holds base width times bar size, for example 95 × 4 = 380. After
			// clamping up it can exceed the request.
			return iBarSize;
		}

		//NOXBUG#1490 新規に Code128 専用調整データ取得コード追加
		/// <summary>
		/// 送られてきたデータからバーの幅のサイズを取得します。（Code128）<br/>
		/// </summary>
		/// <param name="abyBarCodeData">印刷データ（バーコードデータ）</param>
		/// <param name="iBaseWidth">基準の幅</param>
		/// <returns>計算により求められたバーの幅のサイズ</returns>
		///
		protected virtual int CheckSize_Code128(byte[] abyBarCodeData, int iBaseWidth)
		{
			//NOXBUG#1490 バーのサイズのみを調整する最小調整幅が引数により変化するため

			//サイズのチェック
			int iBarSize = m_iWidth / (iBaseWidth + m_iAdjustor);

			// Same as the shared calculation except that the lower clamp is m_iMinCode128, so a
			// minimum module size set earlier can force a wider symbol.
			if (iBarSize < m_iMinCode128)
			{
				iBarSize = m_iMinCode128;
			}
			else if (iBarSize > m_iMax_UPC_EAN_Code93_Code128)
			{
				iBarSize = m_iMax_UPC_EAN_Code93_Code128;
			}
			//NOXBUG#1891 「ワイドで増加した幅をプリンタに送信するための実際のバーの幅にセットする」
			m_iWidth = (iBaseWidth * iBarSize) + m_iAdjustor;

			return iBarSize;
		}

		/// <summary> 送られてきたデータからバーの幅のサイズを取得します。（ITF） </summary>
		/// <param name="abyBarCodeData">印刷データ（バーコードデータ）</param>
		/// <returns>計算により求められたバーの幅のサイズ</returns>
		///
		protected virtual int CheckSize_ITF(byte[] abyBarCodeData)
		{
			int iBarSize = 0;

			//サイズのチェック
			iBarSize = m_iMax_ITF;

			// Searches from the largest bar size down and stops at the first whose total width
			// fits m_iWidth. If nothing above the minimum fits, the minimum is used even when too
			// wide. Example: 10 digits and m_iWidth 300 give 552, 453 and 354 for sizes 6 to 4,
			// then 26 + 25 × 10 = 276 fits at size 3.
			for (; iBarSize > m_iMin_ITF; iBarSize--)
			{
				if (m_aiITF_PROP_CONST[iBarSize] + m_aiITF_PROP_WIDTH[iBarSize] * abyBarCodeData.Length + m_iAdjustor
					<= m_iWidth)
				{
					break;
				}
			}

			// m_iWidth becomes the width at the chosen size, 276 in that example.
			m_iWidth = m_aiITF_PROP_CONST[iBarSize]
					+ m_aiITF_PROP_WIDTH[iBarSize] * abyBarCodeData.Length + m_iAdjustor;

			return iBarSize;
		}

		/// <summary> 送られてきたデータからバーの幅のサイズを取得します。（Codabar） </summary>
		/// <param name="abyBarCodeData">印刷データ（バーコードデータ）</param>
		/// <returns>計算により求められたバーの幅のサイズ</returns>
		///
		protected virtual int CheckSize_Codabar(byte[] abyBarCodeData)
		{
			int iBarSize = 0;

			//サイズのチェック
			iBarSize = m_iMax_Codabar;

			// Wide characters take the MWIDE entry and the rest the NWIDE entry, minus the bar
			// size. For A1234B (2 wide, 4 narrow) and m_iWidth 300, size 6 gives 422, size 5 gives
			// 347, and size 4 gives 100 + 176 − 4 = 272, which fits.
			for (; iBarSize > m_iMin_Codabar; iBarSize--)
			{
				if (m_aiCODABAR_PROP_MWIDE[iBarSize] * m_iWideCount + m_aiCODABAR_PROP_NWIDE[iBarSize] *
					 (abyBarCodeData.Length - m_iWideCount) - iBarSize + m_iAdjustor <= m_iWidth)
				{
					break;
				}
			}

			m_iWidth = m_aiCODABAR_PROP_MWIDE[iBarSize] * m_iWideCount + m_aiCODABAR_PROP_NWIDE[iBarSize] *
				 (abyBarCodeData.Length - m_iWideCount) - iBarSize + m_iAdjustor;

			return iBarSize;
		}

		/// <summary> 送られてきたデータからバーの幅のサイズを取得します。（Code39） </summary>
		/// <param name="abyBarCodeData">印刷データ（バーコードデータ）</param>
		/// <returns>計算により求められたバーの幅のサイズ</returns>
		///
		protected virtual int CheckSize_Code39(byte[] abyBarCodeData)
		{
			int iBarSize = 0;

			//サイズのチェック
			iBarSize = m_iMax_Code39;

			// Counts the data length plus two characters. For 5 characters and m_iWidth 300, sizes
			// 6 to 3 give 624, 513, 402 and 312 and none fits, so the loop ends at the minimum 2
			// and the width becomes 29 × 7 − 2 = 201.
			for (; iBarSize > m_iMin_Code39; iBarSize--)
			{
				if (m_aiCODE39_PROP[iBarSize] * (abyBarCodeData.Length + 2) - iBarSize + m_iAdjustor <= m_iWidth)
				{
					break;
				}
			}

			m_iWidth = m_aiCODE39_PROP[iBarSize] * (abyBarCodeData.Length + 2) - iBarSize + m_iAdjustor;

			return iBarSize;
		}

		/// <summary> 送られてきたデータからバーの幅のサイズを取得します。（Code93） </summary>
		/// <param name="abyBarCodeData">印刷データ（バーコードデータ）</param>
		/// <returns>計算により求められたバーの幅のサイズ</returns>
		///
		protected virtual int CheckSize_Code93(byte[] abyBarCodeData)
		{
			//NOXBUG#1891 wideを考慮した WideCount(m_iWideCount) は文字数毎に加算で求める
			int iBaseWidthUPC_EAN_CODE93_CODE128 = 19 + 9 * (abyBarCodeData.Length - m_iWideCount + 2) + 18 * m_iWideCount;
			// Wide characters count 18 and the rest 9, with two extra narrow characters and a
			// fixed 19. For Ab (one wide) the base is 19 + 9 × 3 + 18 = 64, which the shared
			// calculation divides into m_iWidth.
			return CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidthUPC_EAN_CODE93_CODE128);
		}

		///<summary> 送られてきたデータからバ－の幅のサイズを取得します。（Code128） </summary>
		///<param name="abyBarCodeData">印刷データ（バーコードデータ）</param>
		///<returns>計算により求められたバーの幅のサイズ</returns>
		///
		protected virtual int CheckSize_Code128(byte[] abyBarCodeData)
		{
			// Uses m_iCode128Length from CheckDataCode128. For {BABC it is 4, so the base is 24 +
			// 44 = 68, and m_iWidth 300 gives bar size 4 and a new width of 272.
			int iBaseWidthUPC_EAN_CODE93_CODE128 = 24 + 11 * m_iCode128Length;
			return CheckSize_Code128(abyBarCodeData, iBaseWidthUPC_EAN_CODE93_CODE128);
		}

		//NOXBUG#1791 左右余白の計算式修正
		/// <summary> クワイエットゾーンの計算をします。 </summary>
		/// <param name="LeftMarginBase">バーの左にあるクワイエットゾーンの係数値（ここには定数を入れます）</param>
		/// <param name="RightMarginBase">バーの右にあるクワイエットゾーンの係数値（ここには定数を入れます）</param>
		/// <param name="iWidth">バーの幅</param>
		///
		protected virtual void CheckQuietZone(int LeftMarginBase, int RightMarginBase, int iWidth)
		{
			// Margins scale with the bar size, not the total width, and GetLeftMargin and
			// GetRightMargin return them until the next build.
			m_iLeftMargin = LeftMarginBase * iWidth;

			//バーの右のクワイエットゾーンの計算
			m_iRightMargin = RightMarginBase * iWidth;
		}

		/// <summary> バーコードイメージ作成を行います。 </summary>
		/// <param name="abyBarCodeData">チェック済み印刷データ</param>
		/// <param name="bySymbologyType">送られてきたバーコードのタイプ</param>
		/// <param name="iWidth">バーの幅</param>
		/// <returns>生成したバーコードイメージデータ</returns>
		///
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData, byte bySymbologyType, int iWidth)
		{
			// Builds height, bar width, text font, text position and the barcode itself as GS
			// commands, in that order. The height goes in as one byte, which SetHeight keeps
			// within 1 to 255.
			byte[] abyBarcodeData = new byte[0];

			//バーの設定
			//GS h
			byte[] abySetHeight1D = new byte[] { 0x1D, 0x68, (byte)m_iHeight };
			//GS w
			byte[] abySetWeight1D = new byte[] { 0x1D, 0x77, GetByWidth(iWidth) };
			//GS f
			byte byFont = 0x00;
			// A font value not listed here leaves byte 0, the same as font A.
			switch (m_iFont)
			{
				case PntrConst.PTR_BC_FONT_A:
					byFont = 0x00;
					break;
				case PntrConst.PTR_BC_FONT_B:
					byFont = 0x01;
					break;
				case PntrConst.PTR_BC_FONT_C:
					byFont = 0x02;
					break;
				case PntrConst.PTR_BC_FONT_D:
					byFont = 0x03;
					break;
				case PntrConst.PTR_BC_FONT_E:
					byFont = 0x04;
					break;
			}
			byte[] abySetBarCodeFont = new byte[] { 0x1D, 0x66, byFont };

			//GS H
			byte byBarCodeText = 0x00;
			// A text position not listed here leaves byte 0, the same as no text.
			switch (m_iText)
			{
				case PntrConst.PTR_BC_TEXT_NONE:
					byBarCodeText = 0x00;
					break;
				case PntrConst.PTR_BC_TEXT_ABOVE:
					byBarCodeText = 0x01;
					break;
				case PntrConst.PTR_BC_TEXT_BELOW:
					byBarCodeText = 0x02;
					break;
			}
			byte[] abySetBarCodeText = new byte[] { 0x1D, 0x48, byBarCodeText };

			//GS k m n d1…dn
			byte[] abyStartBarCode1D = new byte[]
                                       {
                                           0x1D, 0x6B, bySymbologyType,
                                           (byte)abyBarCodeData.Length
                                       };

			// The data length is sent as a single byte, which every length check keeps at 255 or
			// below. The data bytes follow unchanged after the GS k header.
			abyBarcodeData = Append(abyBarcodeData, abySetHeight1D);
			abyBarcodeData = Append(abyBarcodeData, abySetWeight1D);
			abyBarcodeData = Append(abyBarcodeData, abySetBarCodeFont);
			abyBarcodeData = Append(abyBarcodeData, abySetBarCodeText);
			abyBarcodeData = Append(abyBarcodeData, abyStartBarCode1D);
			abyBarcodeData = Append(abyBarcodeData, abyBarCodeData);

			return abyBarcodeData;
		}

		///<summary> byteに変換した値で送られてきたデータを返します。 </summary>
		///<param name="iWidth">チェック対象のint値</param>
		///<returns>変換済みの値</returns>
		///
		protected virtual byte GetByWidth(int iWidth)
		{
			//NOXBUG#1803 「barWidth : 0 返却を削除（Z-4000、Z-4200）」
			return (byte)iWidth;
		}

		///<summary> バーの設定のデータと作成したバーコードデータを送られてきた順に結合を行います。 </summary>
		///<param name="aby1">バーコードの設定データ</param>
		///<param name="aby2">作成したバーコードデータデータ</param>
		///<returns>結合後の値</returns>
		///
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			// Allocates a new array on every call, so each of GenerateCommand's appends copies the
			// whole prefix again; neither input array is changed.
			int aby1Length = aby1.Length;
			int aby2Length = aby2.Length;

			byte[] byTmp = new byte[aby1Length + aby2Length];
			System.Array.Copy(aby1, 0, byTmp, 0, aby1Length);
			System.Array.Copy(aby2, 0, byTmp, aby1Length, aby2Length);

			return byTmp;
		}

		/// <summary>
		/// Accepts and ignores the value, as do the other empty setters that follow.
		/// </summary>
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
		}

		public virtual void SetPrintDpiX(int iPrintDPI)
		{
		}

		public virtual void SetPrintDpiY(int iPrintDPI)
		{
		}

		public virtual void SetPrintAreaX(int iPrintDPI)
		{
		}

		public virtual void SetPrintAreaY(int iPrintDPI)
		{
		}

		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
		}

		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
		}

		/// <summary>
		/// Text size and above or below line queries all report 0 in this class.
		/// </summary>
		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}

		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}

		public virtual int GetText()
		{
			// Returns the position set by SetText, PTR_BC_TEXT_NONE by default.
			return m_iText;
		}

		public virtual int GetAboveLine()
		{
			return 0;
		}

		public virtual int GetBelowLine()
		{
			return 0;
		}
	}
}
