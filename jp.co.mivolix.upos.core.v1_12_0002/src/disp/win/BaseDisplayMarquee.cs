namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	/// <summary>
	/// Interface for a MARQUEE window, whose text scrolls automatically; the caller repeats
	/// CreateNextOutputData and GetOutputCommand until IsEndFlag returns true.
	/// </summary>
	public interface BaseDisplayMarquee
	{
		// Added as core v1_14_0001T1's BaseDisplayMarquee has it: the TextWindow taken over from there sets it.
		void SetUTF8State(bool bUTF8State);

		

		/// <summary>
		/// Returns the command bytes for the current marquee position; call CreateNextOutputData to
		/// move to the next position.
		/// </summary>
		byte[] GetOutputCommand();

		//------------------------------------------------------
		// メソッド(インターフェース) 固有処理 : 区切り
		//------------------------------------------------------
		/// <summary>Calcurates next position for marquee.</summary>
		void CreateNextOutputData();

		/// <summary>
		/// Sets the marquee type.
		/// </summary>
		/// <param name="iMarqueeType"></param>
		void SetMarqueeType(int iMarqueeType);

		/// <summary>
		/// Sets the marquee format.
		/// </summary>
		/// <param name="iFormat"></param>
		void SetMarqueeFormat(int iFormat);

		/// <summary>
		/// Indicates whether marquee process is finished.
		/// </summary>
		/// <returns></returns>
		bool IsEndFlag();

		/// <summary>Returns current text.</summary>
		TextDisplayData GetTextDisplayData();

		/// <summary>Sets a current text.</summary>
		/// <param name="objTextDisplayData"></param>
		void SetTextDisplayData(TextDisplayData objTextDisplayData);

		/// <summary>
		/// Sets the window definition structure.
		/// </summary>
		/// <param name="objCapWindowStruct"></param>
		void SetCapWindowStruct(CapWindowStruct objCapWindowStruct);

		/// <summary>
		/// Sets a property of character string output.
		/// </summary>
		/// <param name="iAttribute"></param>
		void SetAttribute(int iAttribute);

		/// <summary>
		/// Gets a property of character string output.
		/// </summary>
		/// <returns></returns>
		int GetAttribute();

		/// <summary>
		/// Create refresh command for display.
		/// </summary>
		void CreateRefreshCommand();
	}
}
