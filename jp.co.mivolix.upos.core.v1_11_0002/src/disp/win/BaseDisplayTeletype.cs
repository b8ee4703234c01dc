using System.Collections;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	//--------------------------------------------------------------------
	// Teletype display class
	//--------------------------------------------------------------------
	public interface BaseDisplayTeletype
	{
		/// <summary>
		/// Contract for teletype output. Each call to CreateNextOutputData prepares the next piece
		/// of output, and CompleteOutput closes the sequence.
		/// </summary>
		byte[] GetOutputCommand();

		// data output
		void	CreateNextOutputData();

		// Acquires a Custom Display Control Data
		TextDisplayData GetTextDisplayData();
		
		/// <summary>
		/// The teletype data is held in an untyped ArrayList.
		/// </summary>
		ArrayList GetTeletypeData();
		
		// Check the End Flag
		bool IsEndFlag();
		
		// display control object settings
		void SetTextDisplayData(TextDisplayData objDisplayTextData);
		
		void SetCursorPosition(int iCursorRow, int iCursorColumn);
		
		void SetCapWindowStruct(CapWindowStruct objCapWindowStruct);
		
		void SetTeletypeData(ArrayList vTeletypeData);
		
		// Output complete
		void	CompleteOutput();

		// Create and thread non-compliant display all
		byte[] CreateAllOutputData();
		
		void SetAttribute(int iAttribute);
		
		int GetAttribute();
		
		/// <summary>
		/// Kept separate from GetAttribute.
		/// </summary>
		int		GetTeletypeAttribute();

		// Instance destruct
		void DeleteInstance();

		/// <summary>
		/// Raised to report teletype progress to listeners.
		/// </summary>
		event TeletypeNotifyHandler TeletypeNotifyEvent;
	}

	public delegate void TeletypeNotifyHandler(TeletypeNotifyEvent e);

}
