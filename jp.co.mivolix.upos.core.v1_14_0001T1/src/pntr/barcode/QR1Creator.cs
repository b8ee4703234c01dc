namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	using System;

	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
	using jp.co.mivolix.uposcommon.barcode;
	using jp.co.mivolix.uposcommon;

	/// <summary>
	/// QRシンボルの生成を行う。
	/// </summary>
	public class QR1Creator:Base2DCode, BaseCode
	{
		/////////////////////////////////////////////////////////////////
		// 定数宣言
		/////////////////////////////////////////////////////////////////
		protected const int		MODE_UNKNOWN		= -1;
		/// <summary>
		/// These values index the segment mode returned by GetMode through GetCount's one-element
		/// array.
		/// </summary>
		protected const int		MODE_NUMBER			=  0;
		protected const int		MODE_ALPHABET		=  1;
		protected const int		MODE_BINARY			=  2;
		protected const int		MODE_KANJI			=  3;

		/////////////////////////////////////////////////////////////////
		// インスタンス変数宣言
		/////////////////////////////////////////////////////////////////
		/// <summary>
		/// 高さ
		/// </summary>
		protected int		m_iHeight				= 0;
		/// <summary>
		/// 幅
		/// </summary>
		protected int		m_iWidth				= 0;
		/// <summary>
		/// 最大高さ
		/// </summary>
		protected int		m_iMaxHeight			= 0;
		/// <summary>
		/// 最大幅
		/// </summary>
		protected int		m_iMaxWidth				= 0;
		/// <summary>
		/// 左マージン幅
		/// </summary>
		protected int		m_iLeftMargin			= 0;
		/// <summary>
		/// 右マージン幅
		/// </summary>
		protected int		m_iRightMargin			= 0;
		/// <summary>
		/// 上マージン幅
		/// </summary>
		protected int		m_iTopMargin			= 0;
		/// <summary>
		/// 下マージン幅
		/// </summary>
		protected int		m_iBottomMargin			= 0;
		/// <summary>
		/// QRモデル
		/// </summary>
		protected byte		m_byQRModel				= (byte)'1';
		/// <summary>
		/// モジュール幅の最小
		/// </summary>
		protected int		m_iMinModuleWidth		= 1;
		/// <summary>
		/// モジュール幅の最大
		/// </summary>
		protected int		m_iMaxModuleWidth		= 16;
		/// <summary>
		/// モジュール幅
		/// </summary>
		protected int		m_iModuleWidth			= 0;

		/// <summary>
		/// 指示子(数字) テーブルデータ
		/// </summary>
		protected int[]		m_aiIndicator_Number	= {10, 12, 14};
		/// <summary>
		/// 指示子(アルファベット) テーブルデータ
		/// </summary>
		protected int[]		m_aiIndicator_Alphabet	= {9, 11, 13};
		/// <summary>
		/// 指示子(バイナリー) テーブルデータ
		/// </summary>
		protected int[]		m_aiIndicator_Binary	= {8, 16, 16};
		/// <summary>
		/// 指示子(漢字) テーブルデータ
		/// </summary>
		protected int[]		m_aiIndicator_Kanji		= {8, 10, 12};
		/// <summary>
		/// バイト数(誤り訂正レベルH) テーブルデータ
		/// </summary>
		protected int[]		m_aiBit					= {
			148,284,452,636,860,1084,1356,1660,1964,2316,2684,3068,3452,3908
		};


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public QR1Creator() : base()
		{
		}

		/// <summary>
		/// 上部マージン幅を返す。
		/// (バーコード上部に空けるXドット数を返す。)
		/// </summary>
		/// <returns>上部マージン幅</returns>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}

		/// <summary>
		/// 下部マージン幅を返す。
		/// (バーコード下部に空けるXドット数を返す。)
		/// </summary>
		/// <returns>下部マージン幅</returns>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		/// <summary>
		/// 左マージン幅を返す。
		/// (バーコードの左側に空けるXドット数を返す。)
		/// </summary>
		/// <returns>左マージン幅</returns>
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		/// <summary>
		/// 右マージン幅を返す。
		/// (バーコードの右側に空けるXドット数を返す。)
		/// </summary>
		/// <returns>右マージン幅</returns>
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		/// <summary>
		/// 高さを返す。
		/// </summary>
		/// <returns>高さ</returns>
		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		/// <summary>
		/// 高さを設定する。
		/// 
		/// ※ 未使用
		/// </summary>
		/// <param name="iHeight">高さ</param>
		public virtual void SetHeight(int iHeight)
		{
		}

		/// <summary>
		/// 幅を返す。
		/// </summary>
		/// <returns>幅</returns>
		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		/// <summary>
		/// 幅を設定する。
		/// </summary>
		/// <param name="iWidth">幅</param>
		public virtual void SetWidth(int iWidth)
		{
			//*--------------------------------------
			//* 引数(幅)チェック
			//*--------------------------------------
			if (iWidth < 1 || iWidth > m_iMaxWidth) {
				throw new IllegalParameterException( 1004, "width");
			}

			//*--------------------------------------
			//* 引数(幅)上書き
			//*--------------------------------------
			m_iWidth = iWidth;
		}

		/// <summary>
		/// 高さの最大可能値を設定する。
		/// </summary>
		/// <param name="iMaxHeight">高さの最大可能値</param>
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			//*--------------------------------------
			//* 引数(最大高さ)チェック
			//*--------------------------------------
			if (iMaxHeight < 0) {
				throw new IllegalParameterException( 1004, "height");
			}

			//*--------------------------------------
			//* 引数(最大高さ)上書き
			//*--------------------------------------
			m_iMaxHeight = iMaxHeight;
		}

		/// <summary>
		/// 幅の最大可能値を設定する。
		/// </summary>
		/// <param name="iMaxWidth">幅の最大可能値</param>
		public virtual void SetMaxWidth(int iMaxWidth)
		{
			//*--------------------------------------
			//* 引数(最大幅)チェック
			//*--------------------------------------
			if (iMaxWidth < 0) {
				throw new IllegalParameterException( 1004, "width");
			}

			//*--------------------------------------
			//* 引数(最大幅)上書き
			//*--------------------------------------
			m_iMaxWidth = iMaxWidth;
		}

		/// <summary>
		/// モジュール1つ分の幅の大きさの最小値をセットする。
		/// </summary>
		/// <param name="iSize">モジュール1つ分の幅の大きさの最小値</param>
		public virtual void SetMinimumModuleSize(int iSize)
		{
			//* 処理なし
		}

		/// <summary>
		/// QRシンボルの生成を行う。
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		/// <returns>QRコマンド</returns>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];

			CheckParameter(abyBarCodeData);		//*-- 1.入力パラメータのチェック (3)

			CheckSize(abyBarCodeData);			//*-- 2.バーコードサイズ指定のチェック (4)

			CheckQuietZone(abyBarCodeData);		//*-- 3.クワイエットゾーンのチェック (5)

			return GenerateCommand(abyBarCodeData);	//*-- 4.コマンドの生成 (6)
		}

		/// <summary>
		/// 1.入力パラメータのチェック
		/// 入力されたパラメータのチェックを行う。<BR>
		///   長さの適正で入力パラメータのチェックを行う。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		protected virtual void CheckParameter(byte[] abyBarCodeData)
		{
			// パラメータの長さチェック
			var iLength = abyBarCodeData.Length;

			// Accepted lengths are 1 to 7089 bytes. The length field is then at most 7092, which
			// fits in two bytes.
			if (iLength < 1 || iLength > 7089)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
		}

		/// <summary>
		/// 2.バーコードサイズ指定のチェック
		/// バーコードサイズのチェックを行う。<BR>
		///   QR-Codeの仕様から計算し、サイズが大きくならないか判断する。<BR>
		///     → 大きくなる場合はバーコード印刷可能サイズの最大値を取得し再計算。<BR>
		///     → 小さくなる場合は最小値(1)を設定して再計算。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		protected virtual void CheckSize(byte[] abyBarCodeData)
		{
			// GetVersion throws if no table entry fits, and GetNumModules throws outside versions
			// 1 to 40.
			var iVersion	= GetVersion(abyBarCodeData);		// バージョンを取得
			var widthSize	= GetNumModules(iVersion);			// 辺の大きさを取得

			// モジュール数が17以上となることから一番小さいQR-Codeサイズになる値を取得
			for (	m_iModuleWidth = m_iMinModuleWidth;
					m_iModuleWidth <= m_iMaxModuleWidth;
					m_iModuleWidth++ )
			{
				// 設定値を超えるかチェック
				if (m_iWidth < widthSize * m_iModuleWidth)
				{
					// If one dot per module is already wider than the width, 1 is kept rather than
					// 0.
					if (m_iModuleWidth == 1)	// 最小値チェック
					{
						break;
					}
					
					m_iModuleWidth--;			// 超えた場合モジュールスケールを一つ戻す
					break;
				}
			}

			// 最大値を超えた場合は、最大値を代入する
			if (m_iModuleWidth > m_iMaxModuleWidth)
			{
				// When the loop never exceeds the width, it ends at 17. This brings it back to the
				// maximum of 16.
				m_iModuleWidth = m_iMaxModuleWidth;
			}

			// Width,Heightの値を再設定する
			m_iWidth	= widthSize * m_iModuleWidth;		// 幅を設定
			// The symbol is square, so its height equals its width.
			m_iHeight	= widthSize * m_iModuleWidth;		// 高さを設定
		}

		/// <summary>
		/// テーブルからデータのバージョンを取得する
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		/// <returns>バージョン</returns>
		protected virtual int GetVersion(byte[] abyBarCodeData)
		{
			var iNum			= 0;
			var iaMode			= new int[1];
			var iCount			= 0;
			var iRealLength		= 0;

			// Each segment adds a 4-bit mode indicator on top of its data bits.
			var iLength			= 4;								// 指示子部長
			var iModeLength		= 0;

			var iDataLength		= abyBarCodeData.Length;			// パラメーター長

			var iOffset			= 0;

			var iBitLength		= 0;								// シンボル化データ部長
			var iBitA			= 0;								// 文字タイプ(0:数字)
			var iBitB			= 0;								// 文字タイプ(1:半角英数)
			var iBitC			= 0;								// 文字タイプ(2:バイナリコード)
			var iBitD			= 0;								// 文字タイプ(3:全角漢字)
			
			// シンボル化データ部長、各文字タイプの文字列を算出
			while (iDataLength > 0)
			{
				// 文字タイプの取得と文字列の長さを取得
				iCount	=	GetCount( abyBarCodeData, iOffset, iDataLength, iaMode );
				
				// 文字タイプ別にシンボル化データ部長計算
				switch (iaMode[0])
				{
					case MODE_NUMBER:
						// Each 3 digits take 10 bits, with 4 bits for 1 leftover digit or 7 bits
						// for 2. For example, 7 digits take 20 + 4 = 24 bits.
						iRealLength	= iCount / 3 * 10;						// 数字
						if ( iCount % 3 == 1 ) {
							iRealLength	+= 4;
						}
						else if ( iCount % 3 == 2 ) {
							iRealLength	+= 7;
						}
						iBitA++;
						
						break;
					
					case MODE_ALPHABET:
						// Each pair of characters takes 11 bits, with 6 bits for an odd leftover.
						// For example, 5 characters take 22 + 6 = 28 bits.
						iRealLength	= iCount / 2 * 11; 						// 半角英数
						if ( iCount % 2 == 1 ) {
							iRealLength	+= 6;
						}
						iBitB++;
						
						break;
					
					case MODE_BINARY:
						iRealLength	= iCount * 8; 							// バイナリコード
						iBitC++;
						
						break;
					
					case MODE_KANJI:
						// In this mode the count is in bytes, two per character of 13 bits.
						iRealLength	= iCount / 2 * 13; 						// 全角漢字
						iBitD++;
						
						break;
				}
				
				// This adds only the mode indicator and data bits. The count-indicator bits for
				// each segment are added per mode below.
				iBitLength		+=	iLength + iRealLength;					// シンボル化データ部長
				iDataLength		-=	iCount;									// 残りのデータ数	
				iOffset			+=	iCount;									// パラメータ配列位置
			} 

			bool bSet			= false;
			var iaVersion		= 0;


			// Each pass uses the next count-indicator width. A pass is accepted only when the
			// version found falls in that width's range: up to 9, then up to 26, then up to 40.
			for (var iModeCounter = 0; iModeCounter < 3; iModeCounter++) { 		// 誤り訂正H上である全ての文字を入力した場合
				
				iNum			= 0;
				iaVersion		= iBitLength + iBitA * m_aiIndicator_Number[iModeCounter]
					+ iBitB * m_aiIndicator_Alphabet[iModeCounter]
					+ iBitC * m_aiIndicator_Binary[iModeCounter]
					+ iBitD * m_aiIndicator_Kanji[iModeCounter];
				
				for (var iVerCounter = 0; iVerCounter < m_aiBit.Length; iVerCounter++) { 				// 表 2-19 の確認
					// The version is one more than the index of the first table entry at or above
					// the bit count.
					if ( iaVersion <= m_aiBit[iVerCounter] ) {
						iNum	= iVerCounter + 1;
						break;
					}
				}
				
				// テーブルの存在値チェック
				if (iNum == 0)
				{
					// Throws when the bits exceed every entry in the table.
					throw new PrintBarCodeException( 1004, "\"data\" parameter is illegal.");
				}

				// 値が大きくなるか確認
				switch (iModeCounter) {
					case 0:
						if (iNum <= 9) {
							bSet = true;
						}
						break;
					case 1:
						if (iNum <= 26) {
							bSet = true;
						}
						break;
					case 2:
						if (iNum <= 40) {
							bSet = true;
						}
						break;
				}

				// 値が大きくなった場合ループを抜ける
				if (bSet == true) {
					break;
				}
			}
			// If no pass is accepted, the version from the last pass is returned.
			return iNum;
		}

		/// <summary>
		/// 同じモードである文字の長さを取得
		/// </summary>
		/// <param name="data">シンボル化するデータ</param>
		/// <param name="iOffset">オフセット値</param>
		/// <param name="iLen">文字列長</param>
		/// <param name="iaMode">文字タイプ</param>
		protected virtual int GetCount(byte[] data, int iOffset, int iLen, int[] iaMode)
		{
			// The count is in bytes. A two-byte character adds 2.
			var iCount		= 0;										// 0固定に注意
			iaMode[0]		= MODE_UNKNOWN;
			var iMode		= 0;

			// Dataの長さが異常な場合は例外を投げる
			if (iLen <= 0)
			{
				// An empty remainder throws, so the caller's loop can never see a zero count.
				throw new PrintBarCodeException( 1004, "\"data\" parameter is illegal.");
			}

			// 文字の長さを取得
			for (var i = 0; i < iLen; i++ )
			{
				// 文字タイプの取得
				iMode			= GetMode( data, iOffset + i, iLen - i );

				// The run ends at the first byte whose mode differs from the run's mode.
				if ( iaMode[0] != MODE_UNKNOWN && iaMode[0] != iMode )
				{
					break;		// 文字タイプが変わった場合ループを切る
				}

				iaMode[0]		= iMode;

				if ( iMode == MODE_KANJI ) {
					// Skips the second byte of a two-byte character.
					i++;
					iCount += 2;
				}
				else {
					iCount ++;
				}
			}
			
			return iCount;
		}

		/// <summary>
		/// 指定したバイト配列からモードを取得する
		/// </summary>
		/// <param name="data">バーコードデータ</param>
		/// <param name="iOffset">取得開始位置</param>
		/// <param name="iLen">取得する長さ</param>
		/// <returns>読み取ったモード情報</returns>
		protected virtual int GetMode(byte[] data, int iOffset, int iLen)
		{
			int iMode = MODE_UNKNOWN;

			// 指定データの文字タイプを取得する
			if ( data[iOffset] >= (byte)'0' && data[iOffset] <= (byte)'9' ) {
				iMode = MODE_NUMBER;
			}
			else if (((data[iOffset] >= (byte)'A' && data[iOffset] <= (byte)'Z') ||
					 (data[iOffset] == (byte)' ') ||
					 (data[iOffset] == (byte)'$') ||
					 (data[iOffset] == (byte)'%') ||
					 (data[iOffset] == (byte)'*') ||
					 (data[iOffset] == (byte)'+') ||
					 (data[iOffset] >= (byte)'-' && data[iOffset] <= (byte)'/') ||
					 (data[iOffset] == (byte)':'))) {
				iMode = MODE_ALPHABET;
			}
			else {
				iMode = MODE_BINARY;
				// A two-byte character needs at least two bytes left. Otherwise the byte counts as
				// binary.
				if ( iLen > 1 ) {
					var high	= data[iOffset] & 0xFF;
					var low		= data[iOffset+1] & 0xFF;

					if ((high >= 0x81 && high <= 0x9f) ||
						(high >= 0xe0 && high <= 0xea) ||
						(high == 0xeb && low <= 0xfc)) {
						if (low >= 0x40 && low <= 0xfc && low != 0x7f) {
							iMode = MODE_KANJI;
						}
					}
				}
			}
			
			return iMode;
		}
		
		/// <summary>
		/// 辺(Cell)の大きさ(幅)を返す。
		/// </summary>
		/// <param name="iVersion">バージョン</param>
		/// <returns>辺(Cell)の大きさ(幅)</returns>
		protected virtual int GetNumModules(int iVersion)
		{
			//* バージョンの値チェック
			if (iVersion < 1 || iVersion > 40) {
				throw new PrintBarCodeException( 1004, "\"data\" is too big to fit in the form.");
			}

			// The side length is 17 + 4 × version modules. For example, version 3 gives 29.
			return 17 + iVersion * 4;			//* 辺(Cell)の大きさ(幅)を返す
		}

		/// <summary>
		/// 3.クワイエットゾーンのチェック<BR>
		/// クワイエットゾーンのチェックを行う。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		protected virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// All four quiet-zone margins are four modules. For example, module width 5 gives 20
			// dots.
			m_iLeftMargin	= m_iModuleWidth * 4;
			m_iRightMargin	= m_iModuleWidth * 4;
			m_iTopMargin	= m_iModuleWidth * 4;
			m_iBottomMargin	= m_iModuleWidth * 4;
		}

		/// <summary>
		/// 4.コマンドの生成<BR>
		/// QRコマンドを生成して、バイト配列にして返す。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		/// <returns>QRコマンド</returns>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			var		aby			= new byte[0];
			var		iDataLength	= abyBarCodeData.Length;
			// The length covers the data plus the 3 bytes 49, 'P', '0', sent low byte first.
			var		upperL		= (iDataLength + 3) % 256;
			var		upperH		= (iDataLength + 3) / 256;

			//*--------------------------
			//* QRモデルを指定(固定)
			//*--------------------------
			var		model		= new byte[] {
				29, (byte) '(', (byte) 'k', 4, 0, 49, (byte) 'A', m_byQRModel, 0
			};

			//*--------------------------
			//* モジュールの大きさを設定
			//*--------------------------
			var		module			= new byte[] {
				29, (byte) '(', (byte) 'k', 3, 0, 49, (byte) 'C', (byte) m_iModuleWidth
			};
			//*--------------------------
			//* 誤り訂正レベル(固定)
			//*--------------------------
			var		errorLevel		= new byte[] {
				29, (byte) '(', (byte) 'k', 3, 0, 49, (byte) 'E', (byte) '0'
			};
			//*--------------------------
			//* データ長を指定
			//*--------------------------
			var		dataLength		= new byte[] {
				29, (byte) '(', (byte) 'k', (byte) upperL, (byte) upperH, 49, (byte) 'P', (byte) '0'
			};
			//*--------------------------
			//* QR-Code 印刷データ送信
			//*--------------------------
			var		print			= new byte[] {
				29, (byte) '(', (byte) 'k', 3, 0, 49, (byte) 'Q', (byte) '0'
			};

			//*--------------------------
			//* (QR)モデルコマンドを結合
			//*--------------------------
			aby = Append(aby, model);

			//*--------------------------
			//* モジュールサイズを結合
			//*--------------------------
			aby = Append(aby, module);

			//*--------------------------
			//* 誤り訂正レベルを結合
			//*--------------------------
			aby = Append(aby, errorLevel);

			//*--------------------------
			//* データ長コマンドを結合
			//*--------------------------
			aby = Append(aby, dataLength);

			//*--------------------------
			//* バーコードデータを結合
			//*--------------------------
			aby = Append(aby, abyBarCodeData);

			//*--------------------------
			//* QR-Code 印刷データ送信コマンドを結合
			//*--------------------------
			aby = Append(aby, print);

			// The model command goes first, and the print command must follow the data.
			return aby;
		}

		/// <summary>
		/// 連結したバイト配列を返す。
		/// </summary>
		/// <param name="aby1">引数1</param>
		/// <param name="aby2">引数2</param>
		/// <returns>連結したバイト配列</returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			var		iLength1	= aby1.Length;
			var		iLength2	= aby2.Length;

			var		aby			= new byte[iLength1 + iLength2];

			Array.Copy(aby1, 0, aby, 0, iLength1);
			Array.Copy(aby2, 0, aby, iLength1, iLength2);

			return aby;
		}

		/// <summary>
		/// オプション情報を設定する
		/// </summary>
		/// <param name="iaOptionalInfo">オプション情報</param>
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
			//* 処理なし
		}

		/// <summary>
		/// 印字密度を設定する(X方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetPrintDpiX(int iPrintDPI)
		{
		}

		/// <summary>
		/// 印字密度を設定する(Y方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetPrintDpiY(int iPrintDPI)
		{
		}

		/// <summary>
		/// 印字領域幅を設定する(X方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetPrintAreaX(int iPrintDPI)
		{
		}

		/// <summary>
		/// 印字領域幅を設定する(Y方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetPrintAreaY(int iPrintDPI)
		{
		}

		/// <summary>
		/// HRI文字サイズを設定する(X方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
		}

		/// <summary>
		/// HRI文字サイズを設定する(Y方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
		}

		/// <summary>
		/// Symbology Typeを設定する
		/// </summary>
		/// <param name="iSymbologyType">Symbology Type</param>
		public virtual void SetSymbologyType(int iSymbologyType)
		{
		}

		/// <summary>
		/// HRI文字サイズ(X方向)を取得する
		/// </summary>
		/// <returns>HRI文字サイズ(X方向)</returns>
		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}

		/// <summary>
		/// HRI文字サイズ(Y方向)を取得する
		/// </summary>
		/// <returns>HRI文字サイズ(Y方向)</returns>
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}

		/// <summary>
		/// Text位置を取得する
		/// </summary>
		/// <returns>Text位置</returns>
		public virtual int GetText() {
			return 0;
		}

		/// <summary>
		/// 上連結線数を取得する。
		/// </summary>
		/// <returns>上連結線数</returns>
		public virtual int GetAboveLine() {
			return 0;
		}

		/// <summary>
		/// 下連結線数を取得する。
		/// </summary>
		/// <returns>下連結線数</returns>
		public virtual int GetBelowLine() {
			return GetHeight();
		}

		/// <summary>
		/// 上部連結線数と下部連結線数を設定する。
		/// </summary>
		/// <param name="iText">Text有無</param>
		public virtual void SetText(int iText) {
			//* 処理なし
		}
	}
}
