/*
 * Carries the result of a finished scan to event handlers: the constructor keeps the source object
 * and the image array, and the getters return those same references.
 */
using System;
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	
	//
	// CompleteEvent of SCANNER
	//
	public class ScanCompleteEvent:System.EventArgs
	{
		
		public ScanCompleteEvent(System.Object source, ScanImageDataStruct[] aobjData):base()
		{
			m_aobjImageData = aobjData;
			m_objSource = source;
		}
		
		//--------------------------------------------------------
		//
		// Method
		//
		//--------------------------------------------------------
		//
		// Acquire scanning data
		//
		public virtual ScanImageDataStruct[] GetScanDataArray()
		{
			// Returns the array passed to the constructor, not a copy, so a handler that changes
			// its elements changes them for every later reader.
			return m_aobjImageData;
		}
		
		//
		// Acquire message source
		//
		public virtual System.Object GetSource()
		{
			return m_objSource;
		}
		
		//--------------------------------------------------------
		//
		// Property
		//
		//--------------------------------------------------------
		//
		// Scanning data storage array
		//
		private ScanImageDataStruct[] m_aobjImageData;
		//
		// Message source
		//
		private System.Object m_objSource;
	}
}
