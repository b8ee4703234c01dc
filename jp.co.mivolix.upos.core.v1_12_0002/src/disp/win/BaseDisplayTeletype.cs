using System.Collections;
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	
	/// <summary>
	/// Delegate through which a teletype window reports TeletypeNotifyEvent to its subscriber.
	/// </summary>
	public delegate void TeletypeNotifyHandler(TeletypeNotifyEvent e);

	/// <summary>
	/// Interface class of DisplayTeletype.
	/// </summary>
	public interface BaseDisplayTeletype
	{
		// Added as core v1_14_0001T1's BaseDisplayTeletype has them: the TextWindow taken over from there sets them.
		void SetUTF8State(bool bUTF8State);
		void SetOriginalData(System.String strOriginalData);

		//---------------------------------------------
		//メソッド(インターフェース) 固有処理 : なし
		//---------------------------------------------
		/// <summary>
		/// Gets the output command.
		/// </summary>
		/// <returns></returns>
		byte[] GetOutputCommand();

		//------------------------------------------------------
		// メソッド(インターフェース) 固有処理 : 区切り
		//------------------------------------------------------
		/// <summary>Calculates next position for teletype.</summary>
		void CreateNextOutputData();
		/// <summary>
		/// Returns the text currently held by the teletype window.
		/// </summary>
		TextDisplayData GetTextDisplayData();
		/// <summary>
		/// Returns the buffered teletype data; the window owns the list, and ClearTeletypeData on
		/// the window empties it.
		/// </summary>
		ArrayList GetTeletypeData();
		/// <summary>
		/// Returns true once the teletype output has reached its end.
		/// </summary>
		bool IsEndFlag();

		/// <summary>Sets a current text.</summary>
		/// <param name="objDisplayTextData"></param>
		void SetTextDisplayData(TextDisplayData objDisplayTextData);
		/// <summary>
		/// Moves the teletype cursor to the given row and column of the window.
		/// </summary>
		void SetCursorPosition(int iCursorRow, int iCursorColumn);

		/// <summary>
		/// Sets the window definition structure.
		/// </summary>
		void SetCapWindowStruct(CapWindowStruct objCapWindowStruct);

		/// <summary>
		/// Sets the teletype.
		/// </summary>
		void SetTeletypeData(ArrayList vTeletypeData);

		/// <summary>
		/// Completes a teletype.
		/// </summary>
		void CompleteOutput();

		/// <summary>
		/// Creates the output data for the whole teletype.
		/// </summary>
		byte[] CreateAllOutputData();

		/// <summary>
		/// Sets a property of character string output.
		/// </summary>
		void SetAttribute(int iAttribute);

		/// <summary>
		/// Gets a property of vertical write in current screen.
		/// ---- インタフェースに持たせた理由は、Ver1.10互換性のためGetCapabilityで呼ばれるのを防ぐ ----
		/// </summary>
		int GetAttribute();

		/// <summary>
		/// Gets the teletype attribute.
		/// </summary>
		/// <returns></returns>
		int GetTeletypeAttribute();

		/// <summary>
		/// Delete the instance
		/// </summary>
		void DeleteInstance();


		/// <summary>
		/// Adds and TeletypeNotify EventHandler
		/// </summary>
		event TeletypeNotifyHandler TeletypeNotifyEvent;
	}
}
