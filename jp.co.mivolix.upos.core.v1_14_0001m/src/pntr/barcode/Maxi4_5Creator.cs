/*
 * Builds the ESC/POS command for MaxiCode modes 4 and 5, choosing the mode from the data length
 * instead of parsing a structured message. It follows the same call order as Maxi2Creator:
 * CheckParameter checks the data length and the caller-set size, CheckSize picks the mode byte and
 * fixes the size at 210 by 200, CheckQuietZone sets constant margins, and GenerateCommand wraps
 * the data in mode selection, transfer and print commands. Because CheckSize writes m_byMode, the
 * mode from the last call stays in the instance until the next one. Maxi6Creator derives from this
 * class.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class Maxi4_5Creator : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.Base2DCode, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BaseCode
	{
		protected int m_iHeight, m_iWidth;
		protected int m_iMaxHeight, m_iMaxWidth;
		protected int m_iLeftMargin, m_iRightMargin, m_iTopMargin, m_iBottomMargin;
		/// <summary>
		/// Starting values only; CheckSize replaces both on every command, so they matter only
		/// before the first call.
		/// </summary>
		protected byte m_iMode = 0x04;
		protected byte m_byMode = 0x34;
		/// <summary>
		/// Limit on the whole data, not on one part of it.
		/// </summary>
		protected int m_iMaxLength = 80;

		public Maxi4_5Creator()
		{
		}
		/// <summary>
		/// バーコードの上マージンを返すメソッド。
		/// </summary>
		/// <returns>上マージン (HRIN)</returns>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		/// <summary>
		/// バーコードの下マージンを返します。
		/// </summary>
		/// <returns>下マージン</returns>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		/// <summary>
		/// バーコードの高さを返します。
		/// </summary>
		/// <returns>高さ</returns>
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		/// <summary>
		/// バーコードの高さを設定するメソッド
		/// </summary>
		/// <parameter name="iHeight">バーコードの高さ</parameter>
		public virtual void  SetHeight(int iHeight)
		{
			// Unlike SetWidth, this rejects a height of zero or less straight away.
			if (iHeight > 0)
			{
				m_iHeight = iHeight;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
		}
		/// <summary>
		/// バーコードの幅を返します。
		/// </summary>
		/// <returns>幅</returns>
		public virtual int GetWidth()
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
			// Only negative limits throw; a limit of 0 later makes CheckParameter reject every
			// height.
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
		/// バーコードの左マージンを返します。
		/// </summary>
		/// <returns></returns>
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		/// <summary>
		/// バーコードの右マージンを返します。
		/// </summary>
		/// <returns></returns>
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}
		/// <summary>
		/// バーコードのモジュールサイズの最小値を設定するメソッド
		/// </summary>
		/// <parameter name="iSize">モジュールサイズの最小値</parameter>
		public virtual void SetMinimumModuleSize(int iSize)
		{
			// Module size is ignored here.
			return;
		}
		/// <summary>
		/// バーコードインスタンスに対応するESC/POSコマンドを作成するメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		/// <returns>作成したバーコードのESC/POSコマンド</returns>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] bindata;
			// Height, width and both maximums must be set beforehand, because a fresh instance has
			// all four at 0 and fails this check.
			CheckParameter(abyBarCodeData);
			// Runs after CheckParameter, so the caller's size is validated first and then replaced
			// by the fixed 210 by 200.
			CheckSize(abyBarCodeData);
			CheckQuietZone(abyBarCodeData);
			bindata = GenerateCommand(abyBarCodeData);
			return bindata;
		}
		/// <summary>
		/// バーコードデータ長、高さ、幅の判定を行うメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		protected virtual void CheckParameter(byte[] abyBarCodeData)
		{
			int iLength = abyBarCodeData.Length;
			// Accepts up to 138 bytes here, but CheckSize then limits the data to m_iMaxLength,
			// which is 80 by default.
			if (iLength < 1 || iLength > 138)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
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
			// Length is the only content check, and the bytes themselves are not validated.
			if (abyBarCodeData.Length > m_iMaxLength)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			// Data longer than 50 bytes uses mode 4 and shorter data uses mode 5: 60 bytes give
			// 0x34, and 50 give 0x35.
			if (abyBarCodeData.Length > 50)
			{
				m_iMode = 4;
				m_byMode = 0x34;
			}
			else
			{
				m_iMode = 5;
				m_byMode = 0x35;
			}
			// The size is fixed whatever the mode or length.
			m_iWidth = 210;
			m_iHeight = 200;
		}

		/// <summary>
		/// クワイエットゾーンの算出を行うメソッド
		/// </summary>
		/// <parameter name="abyBarCodeData">バーコードデータ</parameter>
		protected virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// Same constant margins as Maxi2Creator; the data is never read.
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
			// The length field covers the data plus the three bytes after it, so 80 data bytes
			// give a low byte of 83 and a high byte of 0.
			int iLenLSB = (length + 3) % 256;
			int iLenMSB = (int) ((uint) (length + 3) / 256);
			// m_byMode here is the value CheckSize has just chosen, so GenerateCommand must run
			// after CheckSize.
			byte[] comSoltCmd = {0x1d, 0x28, 0x6b, 0x03, 0x00, 0x32, 0x41, m_byMode};
			byte[] comTransCmd = {0x1d, 0x28, 0x6b, (byte) iLenLSB, (byte) iLenMSB, 0x32, 0x50, 0x30};
			byte[] comPrintCmd = {0x1d, 0x28, 0x6b, 0x03, 0x00, 0x32, 0x51, 0x30};
			// Mode selection comes first, then the transfer header directly followed by the data
			// it announces, then print.
			abyCom = Append(abyCom, comSoltCmd);
			abyCom = Append(abyCom, comTransCmd);
			abyCom = Append(abyCom, abyBarCodeData);
			abyCom = Append(abyCom, comPrintCmd);
			return abyCom;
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
			byte[] abyRet = new byte[i1 + i2];

			// Copies into a new array each time, and neither input is changed.
			System.Array.Copy(aby1, 0 , abyRet, 0, i1);
			System.Array.Copy(aby2, 0, abyRet, i1, i2);
			return abyRet;
		}

		/// <summary>
		/// オプション情報の格納
		/// </summary>
		/// <parameter name="iaOptionalInfo">オブジェクトで渡された付加的な仕様固有の情報</parameter>
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
			// Optional info has no effect here.
			return;
		}
		/// <summary>
		/// プリンタの水平方向解像度の格納
		/// </summary>
		/// <parameter name="iPrintDPI">プリンタの水平方向解像度(DPI単位)</parameter>
		public virtual void SetPrintDpiX(int iPrintDPI)
		{
		}
		/// <summary>
		/// プリンタの垂直方向解像度の格納
		/// </summary>
		/// <parameter name="iPrintDPI">プリンタの垂直方向解像度(DPI単位)</parameter>
		public virtual void SetPrintDpiY(int iPrintDPI)
		{
		}
		/// <summary>
		/// プリンタの使用可能な印字可能エリア幅の格納
		/// </summary>
		/// <parameter name="iPrintDPI">プリンタの使用可能な印字可能エリア幅(10ミル単位)</parameter>
		public virtual void SetPrintAreaX(int iPrintDPI)
		{
		}
		/// <summary>
		/// プリンタの使用可能な印字可能エリア高さの格納
		/// </summary>
		/// <parameter name="iPrintDPI">プリンタの使用可能な印字可能エリア高さ(10ミル単位)</parameter>
		public virtual void SetPrintAreaY(int iPrintDPI)
		{
		}
		/// <summary>
		/// HRI文字の拡大幅の格納
		/// </summary>
		/// <parameter name="iPrintDPI">HRI文字の拡大幅</parameter>
		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
		}
		/// <summary>
		/// HRI文字の拡大高さの格納
		/// </summary>
		/// <parameter name="iPrintDPI">HRI文字の拡大高さ</parameter>
		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
		}
		/// <summary>
		/// シンボロジタイプの格納
		/// </summary>
		/// <parameter name="iSymbologyType">シンボロジタイプ</parameter>
		public virtual void SetSymbologyType(int iSymbologyType)
		{
		}
		/// <summary>
		/// 通常サイズのHRI文字の水平方向サイズを返すメソッド
		/// </summary>
		public virtual int GetHRIFontSizeX()
		{
			// Returns 0, because the setters above keep nothing and no HRI size is stored.
			return 0;
		}
		/// <summary>
		/// 通常サイズのHRI文字の垂直方向サイズを返すメソッド
		/// </summary>
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}
		/// <summary>
		/// バーコードのHRI文字を表示するか否かを取得する。
		/// </summary>
		public virtual int GetText()
		{
			// Returns 0 whatever SetText received, since SetText stores nothing.
			return 0;
		}
		/// <summary>
		/// バーコードの上部余白を返すメソッド
		/// </summary>
		/// <returns>上部余白</returns>
		public virtual int GetAboveLine()
		{
			// No upper adjustment, so this returns 0.
			return 0;
		}
		/// <summary>
		/// バーコードの下部余白を返すメソッド
		/// </summary>
		/// <returns>下部余白</returns>
		public virtual int GetBelowLine()
		{
			// Reports the height: 200 after a command has been built, otherwise the caller's value
			// from SetHeight.
			return GetHeight();
		}

		/// <summary>
		/// Text設定プロパティの設定値を格納する。
		/// </summary>
		public virtual void SetText(int iText)
		{
		}
	}
}
