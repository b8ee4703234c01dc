using System;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	///　MaxiCode Mode 4・5用のバーコード作成クラス.
	///　Maxi系2次元バーコードの基底クラス.
	/// </summary>
	public class Maxi4_5Creator : Base2DCode, BaseCode
	{
		/// <summary>
		/// バーコードの高さ
		/// </summary>
		protected int m_iHeight;

		/// <summary>
		/// バーコードの幅
		/// </summary>
		protected int m_iWidth;

		/// <summary>
		/// バーコードの最大の高さ
		/// </summary>
		protected int m_iMaxHeight;

		/// <summary>
		/// バーコードの最大の幅
		/// </summary>
		protected int m_iMaxWidth;

		/// <summary>
		/// 左クワイエットゾーン
		/// </summary>
		protected int m_iLeftMargin;

		/// <summary>
		/// 右クワイエットゾーン
		/// </summary>
		protected int m_iRightMargin;

		/// <summary>
		/// 上クワイエットゾーン
		/// </summary>
		protected int m_iTopMargin;

		/// <summary>
		/// 下クワイエットゾーン
		/// </summary>
		protected int m_iBottomMargin;

		/// <summary>
		/// Mode number and its ASCII digit, 4 and '4'. The two must be kept in step.
		/// </summary>
		protected byte m_iMode = 4;
		protected byte m_byMode = 0x34;

		/// <summary>
		/// 可能な最大の長さ
		/// </summary>
		protected int m_iMaxLength = 80;
	
		public Maxi4_5Creator()
		{
		}

		/// <summary>
		/// 上クワイエットゾーンを返します。
		/// </summary>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}


		/// <summary>
		/// 下クワイエットゾーンを返します。
		/// </summary>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		/// <summary>
		/// バーコードの高さを返します。
		/// </summary>
		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		/// <summary>
		/// バーコードの高さを設定します。
		/// </summary>
		/// <param name="iHeight"></param>
		public virtual void SetHeight(int iHeight)
		{
			if (iHeight > 0)
			{
				m_iHeight = iHeight;
			}
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}

		/// <summary>
		/// バーコードの幅を返します。
		/// </summary>
		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		/// <summary>
		/// バーコードの幅を設定します。
		/// </summary>
		/// <param name="iWidth"></param>
		public virtual void SetWidth(int iWidth)
		{
			if (iWidth < 0 && iWidth > m_iMaxWidth)
			{
				throw new IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
		}

		/// <summary>
		/// バーコードの最大の高さを設定します。
		/// </summary>
		/// <param name="iMaxHeight"></param>
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}

		/// <summary>
		/// バーコードの最大の幅を設定します。
		/// </summary>
		/// <param name="iMaxWidth"></param>
		public virtual void SetMaxWidth(int iMaxWidth)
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

		/// <summary>
		/// 左クワイエットゾーンを返します。
		/// </summary>
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		/// <summary>
		/// 右クワイエットゾーンを返します。
		/// </summary>
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		/// <summary>
		/// ミニマム・モジュール・サイズを設定します。このクラスでは何もしません。
		/// </summary>
		/// <param name="iSize"></param>
		public virtual void SetMinimumModuleSize(int iSize)
		{
		}

		/// <summary>
		/// バーコードを生成します。
		/// </summary>
		/// <param name="abyBarCodeData">バーコードの印刷データ</param>
		/// <returns>バーコード生成コマンド</returns>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			// The order matters here. CheckParameter runs before CheckSize, so the size limits are
			// checked first and the width and height fixed afterwards.
			CheckParameter(abyBarCodeData);
			CheckSize(abyBarCodeData);
			CheckQuietZone(abyBarCodeData);
			byte[] aby_res = GenerateCommand(abyBarCodeData);

			return aby_res;
		}

		/// <summary>
		/// 引数の文字列をチェックを行います。
		/// シンボルが指定した長さより長い場合は、例外を発生させます。
		/// </summary>
		/// <param name="abyBarCodeData">バーコードの印刷データ</param>
		protected virtual void CheckParameter(byte[] abyBarCodeData)
		{
			int iLength = abyBarCodeData.Length;
			// At most 138 bytes pass this check, but CheckSize then caps the length at
			// m_iMaxLength, which is 80.
			if (iLength < 1 || iLength > 138)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			if (m_iHeight < 1 || m_iHeight > m_iMaxHeight)
			{
				throw new IllegalParameterException(1004, "width");
			}
			if (m_iWidth < 1 || m_iWidth > m_iMaxWidth)
			{
				throw new IllegalParameterException(1004, "width");
			}
		}


		/// <summary>
		/// データ長を確認し、Mode4またはMode5を選択して、幅と高さを設定します。
		/// 50Byteを超える場合はMode4、それ以外はMode5となります。
		/// </summary>
		/// <exception cref="PrintBarCodeException"></exception>
		protected virtual void CheckSize(byte[] abyBarCodeData)
		{
			if (abyBarCodeData.Length > m_iMaxLength)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			// Data longer than 50 bytes uses mode 4, and 50 bytes or fewer uses mode 5.
			if (abyBarCodeData.Length > 50)
			{//Mode4にする
				m_iMode = 4;
				m_byMode = 0x34;
			}
			else
			{//Mode5にする
				m_iMode = 5;
				m_byMode = 0x35;
			}
			// The width and height are set to fixed values, overwriting anything a caller set.
			m_iWidth = 210;
			m_iHeight = 200;
		}

		/// <summary>
		/// 外周（クワイエットゾーン）の寸法を決める
		/// </summary>
		protected virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// The quiet zones are fixed no matter what data is given.
			m_iLeftMargin = 7;
			m_iRightMargin = 7;
			m_iTopMargin = 8;
			m_iBottomMargin = 8;
		}

		/// <summary>
		/// バーコード生成コマンドを作成します。
		/// </summary>
		/// <param name="abyBarCodeData">バーコードの印刷データ</param>
		/// <returns>バーコード生成コマンド</returns>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			byte[] aby_res = new byte[0];
			int l = abyBarCodeData.Length;
			// The stored length counts the data plus 3 header bytes, written low byte then high
			// byte. For 80 bytes that is 83, 0.
			int l1 = (l + 3) % 256;
			int l2 = (l + 3) / 256;

			// The command order is: select the mode, store the data, then print.
			byte[] aby1 = { 0x1d, 0x28, 0x6B, 0x03, 0x00, 0x32, 0x41, 0x00 };
			byte[] aby2 = { 0x1d, 0x28, 0x6B, 0x00, 0x00, 0x32, 0x50, 0x30 };
			byte[] aby3 = { 0x1d, 0x28, 0x6B, 0x03, 0x00, 0x32, 0x51, 0x30 };
			aby1[7] = m_byMode;
			aby2[3] = (byte)l1;
			aby2[4] = (byte)l2;

			aby_res = Append(aby_res, aby1);
			aby_res = Append(aby_res, aby2);
			aby_res = Append(aby_res, abyBarCodeData);
			aby_res = Append(aby_res, aby3);
			return aby_res;
		}

		/// <summary>
		/// バイト配列を結合します。
		/// </summary>
		/// <param name="aby1">バイト配列</param>
		/// <param name="aby2">バイト配列</param>
		/// <returns>結合されたバイト配列</returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int l1 = aby1.Length;
			int l2 = aby2.Length;
			byte[] abyTemp = new byte[l1 + l2];
			Array.Copy(aby1, 0, abyTemp, 0, l1);
			Array.Copy(aby2, 0, abyTemp, l1, l2);
			return abyTemp;
		}
	}

	/// <summary>
	///　MaxiCode Mode 6用のバーコード作成クラス.
	/// </summary>
	public class Maxi6Creator : Maxi4_5Creator
	{
		/// <summary>
		/// Mode 6 keeps its mode fixed, because this CheckSize does not switch between modes the
		/// way the base class does.
		/// </summary>
		public Maxi6Creator() : base()
		{
			m_iMode = 6;
			m_byMode = 0x36;
			m_iMaxLength = 80;
		}

		/// <summary>
		/// Mode6	
		///	80word以下    
		/// </summary>
		/// <exception cref="PrintBarCodeException"></exception>
		protected override void CheckSize(byte[] abyBarCodeData)
		{
			if (abyBarCodeData.Length > m_iMaxLength)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			m_iWidth = 210;
			m_iHeight = 200;
		}
	}
}
