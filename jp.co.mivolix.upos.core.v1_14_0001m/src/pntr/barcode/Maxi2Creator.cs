/*
 * Builds the ESC/POS command for a MaxiCode symbol in mode 2 by validating the data and wrapping
 * it in a mode selection, data transfer and print command. CreateBarCodeCommand fixes the order:
 * CheckParameter tests the data length and the caller-set height and width, and CheckSize parses
 * the structured message and then overwrites the size with 210 by 200. CheckQuietZone then sets
 * constant margins, and GenerateCommand assembles the bytes. The message must hold a postal code,
 * country code and service class separated by 0x1d bytes, optionally behind a nine-byte header.
 * Maxi3Creator reuses all of this with another mode byte and postal rule.
 */
using MaxiCodeInfo = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.MaxiCodeInfo;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class Maxi2Creator : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.Base2DCode, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BaseCode
	{
		protected int m_iHeight, m_iWidth;
		protected int m_iMaxHeight, m_iMaxWidth;
		protected int m_iLeftMargin, m_iRightMargin, m_iTopMargin, m_iBottomMargin;
		/// <summary>
		/// Mode number; in this class only m_byMode reaches the printer command and MaxiCodeInfo.
		/// </summary>
		protected byte m_iMode = 0x02;
		/// <summary>
		/// Mode byte sent as the last byte of the mode selection command and passed to
		/// MaxiCodeInfo; subclasses replace it in their constructor.
		/// </summary>
		protected byte m_byMode = 0x32;
		/// <summary>
		/// Upper limit on the secondary message, meaning the bytes left after the primary message,
		/// not on the whole data.
		/// </summary>
		protected int m_iMaxLength = 70;

		public Maxi2Creator()
		{
		}

		/// <summary>
		/// バーコードの上マージンを返します。
		/// </summary>
		/// <returns></returns>
		public virtual int  GetTopMargin()
		{
			return m_iTopMargin;
		}
		/// <summary>
		/// バーコードの下マージンを返します。
		/// </summary>
		/// <returns></returns>
		public virtual int  GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		/// <summary>
		/// バーコードの左マージンを返します。
		/// </summary>
		/// <returns></returns>
		public virtual int  GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		/// <summary>
		/// バーコードの右マージンを返します。
		/// </summary>
		/// <returns></returns>
		public virtual int  GetRightMargin()
		{
			return m_iRightMargin;
		}

		/// <summary>
		/// バーコードの高さを返します。
		/// </summary>
		/// <returns>高さ</returns>
		public virtual int  GetHeight()
		{
			return m_iHeight;
		}

		/// <summary>
		/// バーコードの高さを設定するメソッド
		/// </summary>
		/// <parameter name="iHeight">バーコードの高さ</parameter>
		public virtual void SetHeight(int iHeight)
		{
			if ((iHeight < 0) && (iHeight > m_iMaxHeight))
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
			m_iHeight = iHeight;
		}

		/// <summary>
		/// バーコードの幅を返します。
		/// </summary>
		/// <returns>幅</returns>
		public virtual int  GetWidth()
		{
			return m_iWidth;
		}

		/// <summary>
		/// バーコードの幅を設定するメソッド
		/// </summary>
		/// <parameter name="iWidth">バーコードの幅</parameter>
		public virtual void SetWidth(int iWidth)
		{
			if ((iWidth < 0) && (iWidth > m_iMaxWidth))
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
		}

		/// <summary>
		/// バーコードの高さの上限を設定するメソッド
		/// </summary>
		/// <parameter name="iMaxHeight">高さの上限(単位：HRIN)</parameter>
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			// Only negative limits are rejected; a limit of 0 is stored and then makes every
			// height fail in CheckParameter.
			if ((iMaxHeight < 0))
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
			m_iMaxHeight = iMaxHeight;
		}

		/// <summary>
		/// バーコードの幅の上限を設定するメソッド
		/// </summary>
		/// <parameter name="iMaxWidth">幅の上限(単位：HRIN)</parameter>
		public virtual void SetMaxWidth(int iMaxWidth)
		{
			if ((iMaxWidth < 0))
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			m_iMaxWidth = iMaxWidth;
		}

		/// <summary>
		/// バーコードのモジュールサイズの最小値を設定するメソッド
		/// </summary>
		/// <parameter name="iSize">モジュールサイズの最小値</parameter>
		public virtual void SetMinimumModuleSize(int iSize)
		{
			// Module size has no effect on this symbol, so the value is ignored.
			return;
		}

		/// <summary>
		/// バーコードインスタンスに対応するESC/POSコマンドを作成するメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		/// <returns>作成したバーコードのESC/POSコマンド</returns>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] abyCom = new byte[0];
			// Height, width and both maximums must already be set, since with their defaults of 0
			// CheckParameter throws before any data is examined.
			CheckParameter(abyBarCodeData);
			// Message structure is checked after the basic length test, and CheckSize replaces the
			// caller's width and height, so GetWidth and GetHeight report 210 and 200 only after
			// this call.
			CheckSize(abyBarCodeData);
			// The margins are constants, and only this call makes the margin getters return
			// nonzero values.
			CheckQuietZone(abyBarCodeData);
			abyCom = GenerateCommand(abyBarCodeData);
			return abyCom;
		}

		/// <summary>
		/// バーコードデータ長、高さ、幅の判定を行うメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		protected virtual void CheckParameter(byte[] abyBarCodeData)
		{
			int iLength = abyBarCodeData.Length;
			// The whole data, header included, must be 1 to 138 bytes; empty data is rejected here
			// before CheckPrimaryMessage sees it.
			if (iLength < 1 || iLength > 138)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			// Compares the caller's size against the maximums; CheckSize overwrites the size
			// afterwards, so this check sees only the values from SetHeight and SetWidth.
			if (m_iHeight < 1 || m_iHeight > m_iMaxHeight)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			if (m_iWidth < 1 || m_iWidth > m_iMaxWidth)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
		}

		/// <summary>
		/// 作成可能なMaxiCode最大データ長のバーコードサイズ算出を行うメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		protected virtual void CheckSize(byte[] abyBarCodeData)
		{
			// The three checks run in sequence on shrinking slices: the header is removed, then
			// the primary message is removed, leaving the secondary message.
			byte[] abyCheckMessage = CheckMessageHeader(abyBarCodeData);
			byte[] abyCheckPriMessage = CheckPrimaryMessage(abyCheckMessage);
			CheckSecondaryMessage(abyCheckPriMessage);
			try
			{
				// MaxiCodeInfo receives the original data, with header and primary message
				// included, together with the mode byte; its IllegalParameterException is rethrown
				// as PrintBarCodeException with the same code 1004.
				MaxiCodeInfo maxi = new MaxiCodeInfo(abyBarCodeData, m_byMode);
				maxi.CheckData();
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			// The size is fixed whatever the data length.
			m_iWidth = 210;
			m_iHeight = 200;
		}

		/// <summary>
		/// メッセージヘッダの判定を行うメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		/// <returns>メッセージヘッダを除いたバーコードデータ</returns>
		protected virtual byte[] CheckMessageHeader(byte[] abyBarCodeData)
		{
			// Only the first seven bytes are compared literally; the last two entries stand for
			// two digit bytes that are tested separately.
			byte[] abyHeader = {0x5b, 0x29, 0x3e, 0x1e, 0x30, 0x31, 0x1d, 0x00, 0x00};
			bool blCompare = false;
			byte[] abyReturn;
			if (abyBarCodeData.Length >= abyHeader.Length)
			{
				// The loop stops on the first mismatch with blCompare false, and after seven
				// matches it ends with blCompare true.
				for (int i = 0; i < (abyHeader.Length - 2); i++)
				{
					if (abyBarCodeData[i] == abyHeader[i])
					{
						blCompare = true;
					}
					else
					{
						blCompare = false;
						break;
					}
				}
				// Bytes 7 and 8 must be ASCII digits, 0x30 to 0x39. If any test fails, the data is
				// returned unchanged and is treated as starting with the postal code.
				if ((blCompare == true) && ((0x30 <= abyBarCodeData[7] && abyBarCodeData[7] <= 0x39)) && ((0x30 <= abyBarCodeData[8]) && (abyBarCodeData[8] <= 0x39)))
				{
					// Drops the nine header bytes; for 20 bytes of input this returns the last 11.
					abyReturn = Subset(abyBarCodeData, abyHeader.Length, abyBarCodeData.Length);
				}
				else
				{
					abyReturn = abyBarCodeData;
				}
			}
			else
			{
				abyReturn = abyBarCodeData;
			}
			return abyReturn;
		}

		/// <summary>
		/// プライマリメッセージの判定を行うメソッド
		/// </summary>
		/// <parameter name="abyPrimaryMessage">バーコードデータ</parameter>
		/// <returns>プライマリメッセージを除いたバーコードデータ</returns>
		protected virtual byte[] CheckPrimaryMessage(byte[] abyPrimaryMessage)
		{
			// A primary message needs three separators plus at least one digit each for postal,
			// country and service code, which makes six bytes.
			int iMinLength = 6;
			int[] aiRSIndex = new int[3];
			int iIndex = 0, startIndex, endIndex;
			if (abyPrimaryMessage.Length < iMinLength)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			//グループセパレータを検索
			for (int i = 0; i < abyPrimaryMessage.Length; i++)
			{
				if (abyPrimaryMessage[i] == 0x1d)
				{
					// Only the first three separators are recorded, and any further 0x1d bytes
					// stay inside the secondary message.
					if (iIndex < 3)
					{
						aiRSIndex[iIndex] = i;
						iIndex++;
					}
				}
			}
			// A zero entry means a separator was not found; it also catches a separator at
			// position 0, which would leave an empty postal code.
			if (aiRSIndex[0] == 0 || aiRSIndex[1] == 0 || aiRSIndex[2] == 0)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			// For example, with the bytes 12345, 0x1d, 840, 0x1d, 001, 0x1d, ABC the slices are
			// 12345, 840 and 001, and ABC is returned.
			byte[] abyCode_Postal = Subset(abyPrimaryMessage, 0, aiRSIndex[0]);
			CheckPostalCode(abyCode_Postal);
			startIndex = aiRSIndex[0] + 1;
			endIndex = aiRSIndex[1];
			byte[] abyCountryCode = Subset(abyPrimaryMessage, startIndex, endIndex);
			// Country and service codes each take one to three digits.
			if (abyCountryCode.Length < 1 || abyCountryCode.Length > 3)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			CheckDataNum(abyCountryCode);
			startIndex = aiRSIndex[1] + 1;
			endIndex = aiRSIndex[2];
			byte[] abyServCode = Subset(abyPrimaryMessage, startIndex, endIndex);
			if (abyServCode.Length < 1 || abyServCode.Length > 3)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			CheckDataNum(abyServCode);
			startIndex = aiRSIndex[2] + 1;
			endIndex = abyPrimaryMessage.Length;
			// The remainder may be empty, and CheckSecondaryMessage accepts that.
			byte[] abyCheckMessage = Subset(abyPrimaryMessage, startIndex, endIndex);
			return abyCheckMessage;
		}

		/// <summary>
		/// 郵政コードの判定を行うメソッド
		/// </summary>
		/// <parameter name="abyCode_Postal">郵政コード</parameter>
		protected virtual void CheckPostalCode(byte[] abyCode_Postal)
		{
			// Mode 2 postal codes are one to nine digits; Maxi3Creator overrides this with its own
			// rule.
			if (abyCode_Postal.Length < 1 || abyCode_Postal.Length > 9)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			CheckDataNum(abyCode_Postal);
		}

		/// <summary>
		/// セカンダリメッセージの判定を行うメソッド
		/// </summary>
		/// <parameter name="abySecondaryMessage">バーコードデータ</parameter>
		protected virtual void CheckSecondaryMessage(byte[] abySecondaryMessage)
		{
			// Only the length after the primary message is limited, to 70 by default.
			if (abySecondaryMessage.Length > m_iMaxLength)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
		}

		//クワイエットゾーンの設定を行うメソッド
		/// <summary>
		/// クワイエットゾーンの算出を行うメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		protected virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// The quiet zone is fixed and independent of the data; the parameter is never read.
			m_iLeftMargin = 7;
			m_iRightMargin = 7;
			m_iTopMargin = 8;
			m_iBottomMargin = 8;
		}

		/// <summary>
		/// ESC/POSバーコードコマンドの生成を行うメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		/// <returns>バーコードのESC/POSコマンド</returns>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			byte[] abyCom = new byte[0];
			int length = abyBarCodeData.Length;
			// The length field counts the data plus the three bytes that follow it in the transfer
			// command, split into a low and a high byte: 100 data bytes give 103 and 0, and 300
			// give 47 and 1.
			int iLenLSB = (length + 3) % 256;
			int iLenMSB = (int) ((uint) (length + 3) / 256);
			// Has the same layout as the print command, whose length field 0x03 0x00 also covers
			// three trailing bytes; here the last of those bytes is m_byMode.
			byte[] comSoltCmd = {0x1d, 0x28, 0x6b, 0x03, 0x00, 0x32, 0x41, m_byMode};
			byte[] comTransCmd = {0x1d, 0x28, 0x6b, (byte) iLenLSB, (byte) iLenMSB, 0x32, 0x50, 0x30};
			byte[] comPrintCmd = {0x1d, 0x28, 0x6b, 0x03, 0x00, 0x32, 0x51, 0x30};

			// The order is mode selection, transfer header, data, then print; the data must follow
			// its header directly because the header announces its length.
			abyCom = Append(abyCom, comSoltCmd);
			abyCom = Append(abyCom, comTransCmd);
			abyCom = Append(abyCom, abyBarCodeData);
			abyCom = Append(abyCom, comPrintCmd);
			return abyCom;
		}


		/// <summary>
		/// バイト列の切出しを行うメソッド
		/// </summary>
		/// <parameter name="abyData">バイト列</parameter>
		/// <parameter name="iBeginIndex">切り出すバイト列の開始位置</parameter>
		/// <parameter name="iEndIndex">切り出すバイト列の終了位置</parameter>
		/// <returns>切出したバイト列</returns>
		protected virtual byte[] Subset(byte[] abyData, int iBeginIndex, int iEndIndex)
		{
			// Copies from iBeginIndex up to but excluding iEndIndex, and equal indices give an
			// empty array.
			byte[] abyRet = new byte[iEndIndex - iBeginIndex];
			for (int i = 0; i < abyRet.Length; i++)
			{
				abyRet[i] = abyData[iBeginIndex + i];
			}
			return abyRet;
		}

		/// <summary>
		/// ACII数値チェック
		/// </summary>
		/// <parameter name="abyData">バーコードデータ</parameter>
		/// <returns></returns>
		protected virtual void CheckDataNum(byte[] abyData)
		{
			for (int i = 0; i < abyData.Length; i++)
			{
				// Every byte must lie between ConstJavaIF.JAVA_48 and ConstJavaIF.JAVA_57
				// inclusive; an empty array passes.
				if (abyData[i] < ConstJavaIF.JAVA_48 || abyData[i] > ConstJavaIF.JAVA_57)
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}

		/// <summary>
		/// バイト列を結合するメソッド
		/// </summary>
		/// <parameter name="aby1">結合されるバイト列</parameter>
		/// <parameter name="aby2">結合するバイト列</parameter>
		/// <returns>結合後のバイト列</returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int i1 = aby1.Length;
			int i2 = aby2.Length;
			// Allocates a new array with aby1 first, so each Append in GenerateCommand copies
			// everything built so far.
			byte[] abyRet = new byte[i1 + i2];
			System.Array.Copy(aby1, 0, abyRet, 0, i1);
			System.Array.Copy(aby2, 0, abyRet, i1, i2);
			return abyRet;
		}

		/// <summary>
		/// オプション情報の格納
		/// </summary>
		/// <parameter name="iaOptionalInfo">オブジェクトで渡された付加的な仕様固有の情報</parameter>
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
			// Optional info is ignored for this symbol.
			return;
		}

		/// <summary>
		/// These setters keep nothing, so DPI, print area, HRI size and symbology type have no
		/// effect on the command built here.
		/// </summary>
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
		public virtual void SetSymbologyType(int iSymbologyType)
		{
		}

		/// <summary>
		/// Returns 0, as do GetHRIFontSizeY and GetText, because no HRI setting is stored.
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
			return 0;
		}

		/// <summary>
		/// バーコードの文字列に施した調整量を返すメソッド
		/// </summary>
		/// <returns>文字列に施した調整量(高さ方向)</returns>
		public virtual int GetAboveLine()
		{
			return 0;
		}
		/// <summary>
		/// バーコードの文字列施した調整量を返すメソッド
		/// </summary>
		/// <returns>文字列に施した調整量(高さ方向)</returns>
		public virtual int GetBelowLine()
		{
			// Reports the height as the lower adjustment: 200 after CreateBarCodeCommand has run,
			// and the caller's value before that.
			return GetHeight();
		}
		public virtual void SetText(int iText)
		{
		}
	}
}
