using System;
using jp.co.mivolix.upos.core.v1_11_0002.disp.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{

	/// <summary>
	/// 文字表示用のメッセージ
	/// </summary>
	public class CharacterDataStruct : DisplayDataStruct
	{
		#region インスタンス変数
		/// <summary>
		/// 表示する文字
		/// </summary>
		private byte m_byCharData = 0x7F;

		/// <summary>
		/// 行送り量
		/// </summary>
		private int m_iLineSpacing = 1;

		/// <summary>
		/// 文字高
		/// </summary>
		private int m_iCharHeight = 1;

		/// <summary>
		/// 文字幅
		/// </summary>
		private int m_iCharWidth = 1;

		/// <summary>
		/// 縦倍率
		/// </summary>
		private int m_iHeightRate = 1;

		/// <summary>
		/// 横倍率
		/// </summary>
		private int m_iWidthRate = 1;

		/// <summary>
		/// 文字の長さ(バイト)
		/// </summary>
		private int m_iCharLength = 1;

		/// <summary>
		/// マルチバイト文字位置
		/// </summary>
		private int m_iMultiBytePosition = 1;

		/// <summary>
		/// 文字セット
		/// </summary>
		private int m_iCharacterSet = 437;

		/// <summary>
		/// Font種別
		/// </summary>
		private int m_iFontType = 1;

		/// <summary>
		/// 属性
		/// </summary>
		private int m_iAttributes;
		#endregion

		#region 設定・参照関数
		/// <summary>
		/// 表示する文字
		/// </summary>
		/// <returns></returns>
		public virtual byte GetCharData()
		{
			return m_byCharData;
		}

		/// <summary>
		/// 表示する文字
		/// </summary>
		/// <param name="byCharData"></param>
		public virtual void SetCharData(byte byCharData)
		{
			m_byCharData = byCharData;
		}

		/// <summary>
		/// 行送り量
		/// </summary>
		/// <returns></returns>
		public virtual int GetLineSpacing()
		{
			return m_iLineSpacing;
		}

		/// <summary>
		/// 行送り量
		/// </summary>
		/// <param name="iLineSpacing"></param>
		public virtual void SetLineSpacing(int iLineSpacing)
		{
			m_iLineSpacing = iLineSpacing;
		}

		/// <summary>
		/// 文字高
		/// </summary>
		/// <returns></returns>
		public virtual int GetCharHeight()
		{
			return m_iCharHeight;
		}

		/// <summary>
		/// 文字高
		/// </summary>
		/// <param name="iCharHeight"></param>
		public virtual void SetCharHeight(int iCharHeight)
		{
			m_iCharHeight = iCharHeight;
		}

		/// <summary>
		/// 文字幅
		/// </summary>
		/// <returns></returns>
		public virtual int GetCharWidth()
		{
			return m_iCharWidth;
		}

		/// <summary>
		/// 文字幅
		/// </summary>
		/// <param name="iCharWidth"></param>
		public virtual void SetCharWidth(int iCharWidth)
		{
			m_iCharWidth = iCharWidth;
		}

		/// <summary>
		/// 縦倍率
		/// </summary>
		/// <returns></returns>
		public virtual int GetHeightRate()
		{
			return m_iHeightRate;
		}

		/// <summary>
		/// 縦倍率
		/// </summary>
		/// <param name="iHeightRate"></param>
		public virtual void SetHeightRate(int iHeightRate)
		{
			m_iHeightRate = iHeightRate;
		}

		/// <summary>
		/// 横倍率
		/// </summary>
		/// <returns></returns>
		public virtual int GetWidthRate()
		{
			return m_iWidthRate;
		}

		/// <summary>
		/// 横倍率
		/// </summary>
		/// <param name="iWidthRate"></param>
		public virtual void SetWidthRate(int iWidthRate)
		{
			m_iWidthRate = iWidthRate;
		}

		/// <summary>
		/// 文字の長さ(バイト)
		/// </summary>
		/// <returns></returns>
		public virtual int GetCharLength()
		{
			return m_iCharLength;
		}

		/// <summary>
		/// 文字の長さ(バイト)
		/// </summary>
		/// <param name="iCharLength"></param>
		public virtual void SetCharLength(int iCharLength)
		{
			m_iCharLength = iCharLength;
		}

		/// <summary>
		/// マルチバイト文字位置
		/// </summary>
		/// <returns></returns>
		public virtual int GetMultiBytePosition()
		{
			return m_iMultiBytePosition;
		}

		/// <summary>
		/// マルチバイト文字位置
		/// </summary>
		/// <param name="iMultiBytePosition"></param>
		public virtual void SetMultiBytePosition(int iMultiBytePosition)
		{
			m_iMultiBytePosition = iMultiBytePosition;
		}

		/// <summary>
		/// 文字セット
		/// </summary>
		/// <returns></returns>
		public virtual int GetCharacterSet()
		{
			return m_iCharacterSet;
		}

		/// <summary>
		/// 文字セット
		/// </summary>
		/// <param name="iCharacterSet"></param>
		public virtual void SetCharacterSet(int iCharacterSet)
		{
			m_iCharacterSet = iCharacterSet;
		}

		/// <summary>
		/// Font種別
		/// </summary>
		/// <returns></returns>
		public virtual int GetFontType()
		{
			return m_iFontType;
		}

		/// <summary>
		/// Font種別
		/// </summary>
		/// <param name="iFontType"></param>
		public virtual void SetFontType(int iFontType)
		{
			m_iFontType = iFontType;
		}

		/// <summary>
		/// 点滅属性
		/// </summary>
		/// <returns></returns>
		public virtual bool GetBlinkAttribute()
		{
			// Attributes are bit flags sharing one int: blink 0x01, reverse 0x02, bold 0x04. Each
			// getter tests its own bit only.
			return !((m_iAttributes & DisplayIOConst.ATTRIBUTE_BLINK) == 0);
		}

		/// <summary>
		/// 点滅属性
		/// </summary>
		/// <param name="bBlinkAttribute"></param>
		public virtual void SetBlinkAttribute(bool bBlinkAttribute)
		{
			// Setters only touch their own bit, so blink, reverse and bold can be combined.
			// Example: blink plus bold gives 0x05.
			if (bBlinkAttribute)
			{
				m_iAttributes |= DisplayIOConst.ATTRIBUTE_BLINK;
			}
			else
			{
				// Clearing with the complement leaves every other attribute bit unchanged.
				m_iAttributes &= ~DisplayIOConst.ATTRIBUTE_BLINK;
			}
		}

		/// <summary>
		/// 太字属性
		/// </summary>
		/// <returns></returns>
		public virtual bool GetBoldAttribute()
		{
			// Bold uses the literal 0x04, which must stay clear of ATTRIBUTE_BLINK and
			// ATTRIBUTE_REVERSE for the flags to remain independent.
			return !((m_iAttributes & 0x04) == 0);
		}

		/// <summary>
		/// 太字属性
		/// </summary>
		/// <param name="bBoldAttribute"></param>
		public virtual void SetBoldAttribute(bool bBoldAttribute)
		{
			if (bBoldAttribute)
			{
				m_iAttributes |= 0x04;
			}
			else
			{
				m_iAttributes &= ~0x04;
			}

		}

		/// <summary>
		/// 反転属性
		/// </summary>
		/// <returns></returns>
		public virtual bool GetReverseAttribute()
		{
			return !((m_iAttributes & DisplayIOConst.ATTRIBUTE_REVERSE) == 0);
		}

		/// <summary>
		/// 反転属性
		/// </summary>
		/// <param name="bReverseAttribute"></param>
		public virtual void SetReverseAttribute(bool bReverseAttribute)
		{
			if (bReverseAttribute)
			{
				m_iAttributes |= DisplayIOConst.ATTRIBUTE_REVERSE;
			}
			else
			{
				m_iAttributes &= ~DisplayIOConst.ATTRIBUTE_REVERSE;
			}
		}



		#endregion

		///<summary>
		/// Object内容のコピー。
		///</summary>
		/// <returns>
		/// コピーされたDisplayDataStructオブジェクト
		/// </returns>
		public override System.Object Clone()
		{
			//このクラスのコピー
			return CharacterDataStructHelper.Clone(new CharacterDataStruct(), this);
		}
	}
}
