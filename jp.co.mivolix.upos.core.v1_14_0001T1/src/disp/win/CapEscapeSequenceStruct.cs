namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	//**********************************************************
	// File Function :  This file define structure which save the enable/disable flag 
	//									of ESC sequence.   
	//
	//**********************************************************

	public class CapEscapeSequenceStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		#region * Member Variable *

		// This field saves boldfaced-letters presence or absence.
		private bool m_bESCBold;

		// This field saves reverse printing's presence or absence.
		private bool m_bESCReverse;

		// This field saves blink presence or absence.
		private bool m_bESCBlink;

		// This field saves horizontal multiple's maximum.
		private int m_iESCHorizontalRate;

		// This field saves vertical multiple's maximum.
		private int m_iESCVerticalRate;

		// This field saves whether bitmap setting is possible or not.
		private bool m_bESCBitmap;

		#endregion

		//------------------------------------------------------------------
		//メンバー変数を取得するメソッド
		//------------------------------------------------------------------

		#region * Getter *

		/// <summary>
		/// Obtain whether the bold escape sequence can be used or not.
		/// </summary>
		/// <returns>Whether the bold escape sequence can be used or not.</returns>
		public virtual bool GetESCBold() 
		{
			return m_bESCBold;
		}

		/// <summary>
		/// Obtain whether the reverse escape sequence can be used or not.
		/// </summary>
		/// <returns>Whether the reverse escape sequence can be used or not.</returns>
		public virtual bool GetESCReverse() 
		{
			return m_bESCReverse;
		}

		/// <summary>
		/// Obtain whether the blink escape sequence can be used or not.
		/// </summary>
		/// <returns>Whether the blink escape sequence can be used or not.</returns>
		public virtual bool GetESCBlink() 
		{
			return m_bESCBlink;
		}

		/// <summary>
		/// Obtain the maximum horizontal rate.
		/// </summary>
		/// <returns>The maximum horizontal rate.</returns>
		public virtual int GetESCHorizontalRate() 
		{
			return m_iESCHorizontalRate;
		}

		/// <summary>
		/// Obtain the maximum vertical rate.
		/// </summary>
		/// <returns>The maximum vertical rate.</returns>
		public virtual int GetESCVerticalRate() 
		{
			return m_iESCVerticalRate;
		}

		/// <summary>
		/// Obtain whether the bitmap escape sequence can be used or not.
		/// </summary>
		/// <returns>Whether the bitmap escape sequence can be used or not.</returns>
		public virtual bool GetESCBitmap() 
		{
			return m_bESCBitmap;
		}

		#endregion

		//------------------------------------------------------------------
		//メンバー変数を設定するメソッド
		//------------------------------------------------------------------
		#region * Setter *

		/// <summary>
		/// Set whether the bold escape sequence can be used or not.
		/// </summary>
		/// <param name="bESCBold">Whether the bold escape sequence can be used or not.</param>
		public virtual void SetESCBold(bool bESCBold)
		{
			m_bESCBold = bESCBold;
		}

		/// <summary>
		/// Set whether the reverse escape sequence can be used or not.
		/// </summary>
		/// <param name="bESCReverse">Whether the reverse escape sequence can be used or not.</param>
		public virtual void SetESCReverse(bool bESCReverse)
		{
			m_bESCReverse = bESCReverse;
		}

		/// <summary>
		/// Set whether the blink escape sequence can be used or not.
		/// </summary>
		/// <param name="bESCBlink">Whether the blink escape sequence can be used or not.</param>
		public virtual void SetESCBlink(bool bESCBlink)
		{
			m_bESCBlink = bESCBlink;
		}

		/// <summary>
		/// Set the maximum horizontal rate.
		/// </summary>
		/// <param name="iESCHorizontalRate">The maximum horizontal rate.</param>
		public virtual void SetESCHorizontalRate(int iESCHorizontalRate)
		{
			m_iESCHorizontalRate = iESCHorizontalRate;
		}

		/// <summary>
		/// Set the maximum vertical rate.
		/// </summary>
		/// <param name="iESCVerticalRate">The maximum vertical rate.</param>
		public virtual void SetESCVerticalRate(int iESCVerticalRate)
		{
			m_iESCVerticalRate = iESCVerticalRate;
		}

		/// <summary>
		/// Set whether the bitmap escape sequence can be used or not.
		/// </summary>
		/// <param name="bESCBitmap">Whether the bitmap escape sequence can be used or not.</param>
		public virtual void SetESCBitmap(bool bESCBitmap)
		{
			m_bESCBitmap = bESCBitmap;
		}

		#endregion
	}
}
