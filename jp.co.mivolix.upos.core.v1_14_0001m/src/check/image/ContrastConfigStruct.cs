/*
 * Holds the contrast method and ratio that ContrastImage reads. A ratio of IMAGE_PROP_EMPTY_VALUE
 * (-1) makes ContrastImage derive the ratio from the image histogram instead.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	//--***--
	//	コントラスト設定構造体の定義
	//--***--
	public class ContrastConfigStruct : CommonStruct
	{
		//--***--
		//	メンバ変数定義
		//--***--
		private int m_iType = ImageConst.IMAGE_CONTRAST_CONSTART;
		/// <summary>
		/// The default of 50 goes straight into the curve formulas as the ratio.
		/// </summary>
		private int m_iRatio = 50;

		//--***--
		//	コンストラクタ
		//--***--
		public ContrastConfigStruct()
		{
		}

		//----
		//	プロパティメソッド
		//----
		public virtual int GetType()
		{
			return m_iType;
		}

		public virtual void SetType(int value)
		{
			m_iType = value;
		}

		public virtual int GetRatio()
		{
			return m_iRatio;
		}

		public virtual void SetRatio(int value)
		{
			m_iRatio = value;
		}
	}
}
