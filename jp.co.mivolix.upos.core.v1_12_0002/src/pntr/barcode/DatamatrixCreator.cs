/*
 * Builds the printer command bytes for a DataMatrix symbol from raw data. Callers first set the
 * maximum width and height, the requested width and height, the minimum module size and, through
 * SetOptionalInfo, the symbol type. CreateBarCodeCommand passes these to
 * NativeCodeInfo.EncodeDatamatrixCode, writes the sizes the encoder chose back into the fields,
 * and joins five byte blocks into one command. The margin, height and line getters report what the
 * last successful encode left behind. Most of the HRI, DPI and print-area setters from the shared
 * interface store nothing.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	/// <summary>DataMatrixバーコードコマンドを生成するためのクラス </summary>
	public class DatamatrixCreator:Base2DCode, BaseCode
	{
		/// <summary>バーコードの高さ</summary>
		protected int m_iHeight;
		/// <summary>バーコードの幅</summary>
		protected int m_iWidth;
		/// <summary>バーコードの最大高さ</summary>
		protected int m_iMaxHeight;
		/// <summary>バーコードの最大幅</summary>
		protected int m_iMaxWidth;
		/// <summary>バーコードの左余白サイズ</summary>
		protected int m_iLeftMargin;
		
		/// <summary>バーコードの右余白サイズ</summary>
		protected int m_iRightMargin;
		/// <summary>バーコードの上余白サイズ</summary>
		protected int m_iTopMargin;
		/// <summary>バーコードの下余白サイズ</summary>
		protected int m_iBottomMargin;
		/// <summary>バーコードのモジュール幅</summary>
		protected int m_iModuleWidth;
		/// <summary>バーコードシンボルタイプ</summary>
		protected int m_iDatamatrixSymbolType;

		/// <summary>バーコードデータの上余白を取得する</summary>
		/// <returns>バーコードデータの上余白</returns>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		
		/// <summary>バーコードデータの下余白を取得する</summary>
		/// <returns>バーコードデータの下余白</returns>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		
		/// <summary>バーコードデータの左余白を取得する</summary>
		/// <returns>バーコードデータの左余白</returns>
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		/// <summary>バーコードデータの右余白を取得する</summary>
		/// <returns>バーコードデータの右余白</returns>
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}
		
        /// <summary>バーコード高さを登録する</summary>
        /// <param name="iHeight">バーコードの高さ</param>
        public virtual void SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
		}
        
        /// <summary>バーコード高さを取得する</summary>
        /// <returns>バーコードの高さ</returns>
        public virtual int GetHeight()
        {
            return m_iHeight;
        }
		
		/// <summary>バーコード幅を登録する</summary>
		/// <param name="iWidth">バーコードの幅</param>
		public virtual void  SetWidth(int iWidth)
		{
            // SetMaxWidth must run first: while m_iMaxWidth is still 0, the range 1..0 is empty
            // and every width is rejected. With a maximum of 400, widths 1 through 400 pass.
            if (iWidth < 1 || iWidth > m_iMaxWidth)
            {
                throw new IllegalParameterException(1004, "width");
            }
            m_iWidth = iWidth;
		}
		
		/// <summary>バーコード幅を取得する</summary>
		/// <returns>バーコードの幅</returns>
		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		/// <summary>バーコードの最大高さを登録する</summary>
		/// <param name="iMaxHeight">バーコードの最大高さ</param>
		public virtual void  SetMaxHeight(int iMaxHeight)
		{
			// Zero is accepted, and only negative values throw. Unlike SetWidth, SetHeight checks
			// nothing against this maximum.
			if (iMaxHeight >= 0)
            {
                m_iMaxHeight = iMaxHeight;
            }
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}

		/// <summary>バーコードの最大幅を登録する</summary>
		/// <param name="iMaxWidth">バーコードの最大幅</param>
		public virtual void  SetMaxWidth(int iMaxWidth)
		{
			if (iMaxWidth >= 0)
            {
                m_iMaxWidth = iMaxWidth;
            }
			else
			{
				throw new IllegalParameterException(1004, "width");
			}
		}
        
        /// <summary>バーコードコマンドを生成する</summary>
		/// <param name="abyBarCodeData">バーコードデータ</param>
		/// <returns>バーコードのPOSコマンド</returns>
        public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
        {
			// This fixed size is copied into all four margins after a successful encode; until
			// then the margin getters return 0.
			int iDatamatrixMargin = 2;
			
			DatamatrixIOStruct hEncodeBarcodeInputInfo = new DatamatrixIOStruct();

            hEncodeBarcodeInputInfo.SetpBarcodeData(abyBarCodeData);
            // A null array throws here, through Length, before the encoder is reached.
            hEncodeBarcodeInputInfo.SetiBarcodeDataSize(abyBarCodeData.Length);

            hEncodeBarcodeInputInfo.SetiBarcodeSizeX(m_iWidth);
            hEncodeBarcodeInputInfo.SetiBarcodeSizeY(m_iHeight);

			// バーコードサイズ最大値
            hEncodeBarcodeInputInfo.SetiPrintAreaX(m_iMaxWidth);
			hEncodeBarcodeInputInfo.SetiPrintAreaY(m_iMaxHeight);

			// Datamatrixシンボルタイプ
			hEncodeBarcodeInputInfo.SetiSymbolType(m_iDatamatrixSymbolType);
				
			// 最小バーコードモジュールサイズ
            hEncodeBarcodeInputInfo.SetiMinimumModuleSize(m_iMinimumModuleSize);

			// The input struct carries the requested size, the maximum print area, the symbol type
			// and the minimum module size; the returned struct carries a result code and the sizes
			// the encoder actually chose.
			DatamatrixIOStruct hEncodeBarcodeOutputInfo = NativeCodeInfo.EncodeDatamatrixCode(hEncodeBarcodeInputInfo);

            // Results 2 and 1 become exceptions; any other value goes on to command building.
            if (hEncodeBarcodeOutputInfo.GetiResult() == 2 )
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
            else if (hEncodeBarcodeOutputInfo.GetiResult() == 1 )
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}

			// InputInfoに出力結果の情報を格納する
			m_iWidth = hEncodeBarcodeOutputInfo.GetOutput_iBarcodeSizeX();
			// The encoder's output replaces the requested width and height. A later call without
			// SetWidth or SetHeight therefore sends these output values as its request, and
			// GetHeight and GetBelowLine report them.
			m_iHeight = hEncodeBarcodeOutputInfo.GetOutput_iBarcodeSizeY();

			// マージンサイズ
			m_iLeftMargin = iDatamatrixMargin;
			m_iRightMargin = iDatamatrixMargin;
			m_iTopMargin = iDatamatrixMargin;
			m_iBottomMargin = iDatamatrixMargin;

			byte[] abyRetCommand = new byte[0];
			// バーコードデータ長の合計値の下位バイトを 256 で割った余
			int iBarcodeDataLength  = abyBarCodeData.Length + 3;
            // The length counts the data plus 3 and is split into a low and a high byte. For
            // example, 300 data bytes give 303, so iTempLength is 47 and iqTempLength is 1. From
            // 65533 data bytes upward, the (byte) cast keeps only the low eight bits of the
            // quotient.
            int iTempLength = iBarcodeDataLength % 256;
			// 商
            int iqTempLength = iBarcodeDataLength / 256;

			// DataMatrix のシンボルタイプの設定
			byte[] abyDatamatrixSize = {0x1D,0x28,0x6B,0x05,0x00,0x36,0x42,0x00,0x00,0x00,};
			// Bytes 7 to 9 receive, in order, the symbol type, the encoder's Y symbol size and its
			// X symbol size; each cast keeps only the low eight bits.
			abyDatamatrixSize[7] = (byte) m_iDatamatrixSymbolType;
			abyDatamatrixSize[8] = (byte) hEncodeBarcodeOutputInfo.GetOutput_iSymbolSizeY();
			abyDatamatrixSize[9] = (byte) hEncodeBarcodeOutputInfo.GetOutput_iSymbolSizeX();

			// 最小バーコードモジュールサイズ
			byte[] abyMinModulSize = {0x1D,0x28,0x6B,0x03,0x00,0x36,0x43,0x00};
			// The module size sent is the encoder's output, not m_iMinimumModuleSize itself.
			abyMinModulSize[7] = (byte) hEncodeBarcodeOutputInfo.GetOutput_iBarcodeModuleSize();

			// データサイズ
			byte[] abyBarcodeDataSize = {0x1D,0x28,0x6B,0x00,0x00,0x36,0x50,0x30,};
            abyBarcodeDataSize[3] = (byte) iTempLength;
			abyBarcodeDataSize[4] = (byte) iqTempLength;
			
			// 印字指示
			byte[] abyBarcodePrint = {0x1D,0x28,0x6B,0x03,0x00,0x36,0x51,0x30};

			// The blocks are joined as symbol settings, module size, length header, the raw data
			// right after the header that carries its length, and the print block last.
			abyRetCommand = Append(abyRetCommand, abyDatamatrixSize);
			abyRetCommand = Append(abyRetCommand, abyMinModulSize);
			abyRetCommand = Append(abyRetCommand, abyBarcodeDataSize);
			abyRetCommand = Append(abyRetCommand, abyBarCodeData);
			abyRetCommand = Append(abyRetCommand, abyBarcodePrint);

            return abyRetCommand;
        }

		/// <summary>2つのバイト配列を1つに結合する</summary>
		/// <param name="aby1">前に結合する配列</param>
		/// <param name="aby2">後に結合する配列</param>
		/// <returns>結合後のデータ</returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int i1, i2;
			byte[] abyWork;

			// A new array of the combined length is filled with aby1 and then aby2. Each call in
			// CreateBarCodeCommand therefore recopies everything joined so far, and neither input
			// is changed.
			i1 = aby1.Length;
			i2 = aby2.Length;
			abyWork = new byte[i1 + i2];
			Array.Copy(aby1, 0, abyWork, 0, i1);
			Array.Copy(aby2, 0, abyWork, i1, i2);

			return abyWork;
		}

        /// <summary>モジュールサイズを指定する</summary>
        /// <param name="iSize">モジュールサイズ</param>
        public virtual void SetMinimumModuleSize(int iSize)
        {
            // The value is stored without validation and passed to the encoder as its minimum; the
            // default is 3.
            m_iMinimumModuleSize = iSize;
        }
        
        /// <summary>オプション情報を登録する</summary>
        /// <param name="objOptionalInfo">オプション情報</param>
		public virtual void SetOptionalInfo(System.Object objOptionalInfo)
		{
			int[] iaOptionalInfo = null;
            try
            {
                // Any object that is not an int array, such as a boxed int, makes the cast throw
                // and is reported as IllegalParameterException; null casts without error.
                iaOptionalInfo = (int[])objOptionalInfo;
            }
            catch (Exception)
            {
                throw new IllegalParameterException(1004, "Datamatrix OptionInfo");
            }

            // A null array, or one whose length is not exactly 1, is ignored and keeps the
            // previous symbol type (0 by default); otherwise only 0 or 1 is accepted.
            if (iaOptionalInfo != null && iaOptionalInfo.Length == 1)
            {
                // 0：全域バーコード
                // 1：正規バーコード
				if (iaOptionalInfo[0] == 0 || iaOptionalInfo[0] == 1)
                {
                    // 型番
                    m_iDatamatrixSymbolType = iaOptionalInfo[0];
                }
                else
                {
                    throw new IllegalParameterException(1004, "Datamatrix ModeType");
                }
            }
        }

		/// <summary>印刷縦分解能をセットする</summary>
		/// <param name="iPrintDPI">印刷縦分解能</param>
		public virtual void SetPrintDpiX(int iPrintDPI)
		{
			// 何もしない
		}

		/// <summary>印刷横分解能をセットする</summary>
		/// <param name="iPrintDPI">印刷横分解能</param>
		public virtual void SetPrintDpiY(int iPrintDPI)
		{
			// 何もしない
		}
        
		/// <summary>横印刷領域をセットする</summary>
		/// <param name="iPrintDPI">横印刷領域</param>
		public virtual void SetPrintAreaX(int iPrintDPI)
		{
		}

		/// <summary>縦印刷領域をセットする</summary>
		/// <param name="iPrintDPI">縦印刷領域</param>
		public virtual void SetPrintAreaY(int iPrintDPI)
		{
			// 何もしない
		}

		/// <summary>印字文字サイズ（文字幅）をセットする</summary>
		/// <param name="iPrintDPI">印字文字サイズ（文字幅）</param>
		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
			// 何もしない
		}

		/// <summary>印字文字サイズ（行高さ）をセットする</summary>
		/// <param name="iPrintDPI">印字文字サイズ（行高さ）</param>
		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
			// 何もしない
		}

		/// <summary>QRシンボルのセル密度をセットする</summary>
		/// <param name="iSymbologyType">QRシンボルのセル密度</param>
		public virtual void SetSymbologyType(int iSymbologyType)
		{
			// 何もしない
		}

		/// <summary>印字文字サイズ（文字幅）を取得する</summary>
		/// <returns>印刷データ</returns>
		public virtual int GetHRIFontSizeX()
		{
            // Fixed at 0, like the two getters below, since the matching setters store nothing.
            return 0;
		}

		/// <summary>印字文字サイズ（行高さ）を取得する</summary>
		/// <returns>印刷データ</returns>
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}

		/// <summary>印刷データを取得する</summary>
		/// <returns>印刷データ</returns>
		public virtual int GetText()
		{
            return 0;
		}

		/// <summary>バーコードの上の高さを取得する</summary>
		/// <returns>上の高さ</returns>
		public virtual int GetAboveLine()
		{
            return 0;
		}

		/// <summary>バーコードの下の高さを取得する</summary>
		/// <returns>下の高さ</returns>
		public virtual int GetBelowLine()
		{
            // After an encode, this is the encoder's output height.
            return GetHeight();
		}

		/// <summary>印刷データをバーコードの上に印字するかをセットする</summary>
		/// <param name="iText">印刷データをバーコードの上に印字するかどうか</param>
		public virtual void SetText(int iText)
		{
			// 何もしない
		}
		
		/// <summary>モジュールの最小幅 </summary>
        protected int m_iMinimumModuleSize = 3;
        /// <summary>バーコードシンボルタイプのサイズ </summary>
        protected int[] m_iaDatamatrixSymbolSize = new int[2];
    }
}
