namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// CharacterInformationStructは、文字のサイズ情報を保持するクラスです。
	/// </summary>
	public class CharacterInformationStruct:jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		/// <summary>Units of the character sizes (SetUnit, SetKanjiUnit).</summary>
		public class UnitStruct
		{
			public const int Dot = 0;
		}
		/// <summary>Font types (SetFontType).</summary>
		public class FontTypeStruct
		{
			public const int FontA = 0;
			public const int FontB = 1;
			public const int FontC = 2;
		}
		
		private int m_iFontType;
		
		private int m_iWidth; // 半角文字幅
		
		private int m_iHeight; // 半角文字高さ
		
		/// <summary>
		/// The unit field is documented as 1 or 2, but starts at 0 until it is set.
		/// </summary>
		private int m_iUnit; // 単位(１or２)
		
		private int m_iKanjiWidth; // 全角文字幅
		
		private int m_iKanjiHeight; // 全角文字高さ
		
		private int m_iKanjiUnit; // 単位(１or２)
		
		/// <summary>
		/// Only the unit fields are set explicitly. The size fields keep their default of zero
		/// until a setter is called.
		/// </summary>
		public CharacterInformationStruct()
		{
			m_iUnit = 0;
			m_iKanjiUnit = 0;
		}
		
		/// <summary>
		/// フォントタイプを返します。
		/// </summary>
		/// <returns>フォントタイプを返します。</returns>
		virtual public int GetFontType()
		{
			return m_iFontType;
		}
		
		/// <summary>
		/// フォントタイプを設定します。
		/// </summary>
		/// <param name="iFontType">フォントタイプ</param>
		virtual public void  SetFontType(int iFontType)
		{
			m_iFontType = iFontType;
		}
		
		
		/// <summary>
		/// 文字の横幅[ドット数]を返します。
		/// </summary>
		/// <returns>文字の横幅[ドット数]を返します。</returns>
		virtual public int GetWidth()
		{
			return m_iWidth;
		}
		
		/// <summary>
		/// 文字の横幅[ドット数]を設定します。
		/// </summary>
		/// <param name="iWidth">文字の横幅[ドット数]</param>
		virtual public void  SetWidth(int iWidth)
		{
			m_iWidth = iWidth;
		}
		
		/// <summary>
		/// 文字の高さ[ドット数]を返します。
		/// </summary>
		/// <returns>文字の高さ[ドット数]を返します。</returns>
		virtual public int GetHeight()
		{
			return m_iHeight;
		}
		
		/// <summary>
		/// 文字の高さ[ドット数]を設定します。
		/// </summary>
		/// <param name="iHeight">文字の高さ[ドット数]</param>
		virtual public void  SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
		}
		
		/// <summary>
		/// 印字単位を返します。
		/// </summary>
		/// <returns>印字単位を返します。</returns>
		virtual public int GetUnit()
		{
			// The value is returned as stored, with no check that it is 1 or 2.
			return m_iUnit;
		}
		
		/// <summary>
		/// 印字単位を設定します。
		/// </summary>
		/// <param name="iUnit">印字単位</param>
		virtual public void  SetUnit(int iUnit)
		{
			m_iUnit = iUnit;
		}
		
		/// <summary>
		/// 漢字文字の横幅[ドット数]
		/// </summary>
		/// <returns>横幅[ドット数]を返します。</returns>
		virtual public int GetKanjiWidth()
		{
			return m_iKanjiWidth;
		}
		
		/// <summary>
		/// 漢字文字の横幅[ドット数]
		/// </summary>
		/// <param name="iKanjiWidth">漢字文字の横幅[ドット数]</param>
		virtual public void  SetKanjiWidth(int iKanjiWidth)
		{
			m_iKanjiWidth = iKanjiWidth;
		}
		
		/// <summary>
		/// 漢字文字の高さ[ドット数]
		/// </summary>
		/// <returns>漢字文字の高さ[ドット数]を返します</returns>
		virtual public int GetKanjiHeight()
		{
			return m_iKanjiHeight;
		}
		
		/// <summary>
		/// 漢字文字の高さ[ドット数]
		/// </summary>
		/// <param name="iKanjiHeight">漢字文字の高さ[ドット数]</param>
		virtual public void  SetKanjiHeight(int iKanjiHeight)
		{
			m_iKanjiHeight = iKanjiHeight;
		}
		
		/// <summary>
		/// 印字単位
		/// </summary>
		/// <returns>印字単位を返します。</returns>
		virtual public int GetKanjiUnit()
		{
			return m_iKanjiUnit;
		}
		
		/// <summary>
		/// 印字単位を設定します。
		/// </summary>
		/// <param name="iKanjiUnit">印字単位</param>
		virtual public void  SetKanjiUnit(int iKanjiUnit)
		{
			m_iKanjiUnit = iKanjiUnit;
		}
	}
}
