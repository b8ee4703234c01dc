using System;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;

namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
	
	//************************************************************************
	// Class name: FirmProcessEndEvent
	// 
	// Description: Event class for "FirmProcessEndStateChanged"
	// 
	// History: Ver1.0.0   2006/08/04
	//************************************************************************
    [Serializable]
	public class FirmProcessEndEvent:System.EventArgs
	{
		
		protected internal int m_iResult;
		
		//---------------------------------------------------------------
		// Constructor
		//---------------------------------------------------------------
		//************************************************************************
		// Function nmae: FirmProcessEndEvent(constructor)
		// 
		// Description: It is a constructor.
		// 
		// Parameter: int iResult:Result of the firmware update processing
		// object objSource:Source of the event
		// 
		// Return: Nothing
		//************************************************************************
		public FirmProcessEndEvent(int iResult, System.Object objSource)
		{
			// The source argument is not stored, so only the result code reaches the handlers.
			m_iResult = iResult;
		}
		
		
		//---------------------------------------------------------------
		// public
		//---------------------------------------------------------------
		//Get methods
		//************************************************************************
		// Function nmae: GetResult
		// 
		// Description: It returns the value of the firmware update processing.
		// 
		// Parameter: Nothing
		// 
		// Return: int:Value of the firmware update processing
		//************************************************************************
		public int GetResult()
		{
			return m_iResult;
		}
	}
}
