// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/scan/ScanCompleteEvent.cs).
using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.check.scan
{
	
	//
	// CompleteEvent of SCANNER
	//
	public class ScanCompleteEvent:System.EventArgs
	{
		
		/// <summary>
		/// The array is kept by reference and not copied.
		/// </summary>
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
