/*
 * Registers a scanner service object for one device model and builds its terminator table.
 * InitializeDeviceConfig walks three parallel arrays by index: configuration key names, default
 * terminator strings and symbology codes. For each key it reads the value from m_objEntry, turns a
 * non-empty value into a string through ParseBytes, and appends it with the matching symbology to
 * the two lists in m_avSymbologyInfo. The three arrays must keep the same length and order, since
 * index i ties a key to its default and its type.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.scan
{
	
	/// <summary> MIVOLIX TM ZE-84RMSMV Service Class.
	/// 
	/// </summary>
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.Scanner, "ZE-84RMSMV", "Panasonic ZE-84RMSMV Scanner", 1, 12)]
    public class ZE84RMSMVService : CommonScannerService
	{
		///<summary>
		///Terminator key definition name.
		///</summary>
		protected string[] m_astrKey = new string[] {"EAN8", "EAN13", "UPCA", "UPCE", "UPCD3", "TF", "ITF", "CODE39", "CODE93", "CODE128", "Codabar"};
		
		///<summary>
		///Terminator default value.
		///</summary>
		protected string[] m_astrDefaultKey = new string[] {"FF", "F", "A", "E", "D3", "H", "I", "M", "L", "K", "N"};
		
		///<summary>
		///Information for storing of a symbology in independent type.
		///</summary>
		protected int[] m_aiType = new int[] {(int) BarCodeSymbology.EanJan8, (int) BarCodeSymbology.EanJan13, (int) BarCodeSymbology.Upca, (int) BarCodeSymbology.Upce, (int) BarCodeSymbology.Upcd3, (int) BarCodeSymbology.TF, (int) BarCodeSymbology.Itf, (int) BarCodeSymbology.Code39, (int) BarCodeSymbology.Code93, (int) BarCodeSymbology.Code128, (int) BarCodeSymbology.Codabar};
		
		/// <summary> Constructor
		/// 
		/// </summary>
		public ZE84RMSMVService()          : base()
		{
            CommonProperties.DeviceName = "ZE-84RMSMV";
            CommonProperties.DeviceDescription = "Panasonic ZE-84RMSMV Scanner";
			CommonProperties.ServiceObjectDescription = "Panasonic ZE-84RMSMV Scanner Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2017";
		}
		
		/// <summary> It initializes terminator information.
		/// 
		/// </summary>
		protected override void  InitializeDeviceConfig()
		{
			string strValue = "";
			string strSymbology = "";
			byte[] abyByte;
			char[] acChar;
			
			for (int i = 0; i < (m_astrKey.Length); i++)
			{
				try
				{
					strValue = m_objEntry.GetStringValue(m_astrKey[i]);
					if (strValue.Length == 0)
					{
						// An empty value falls back to the default at the same index, so a blank
						// "CODE39" entry gives "M".
						strSymbology = m_astrDefaultKey[i];
					}
					else
					{
						abyByte = ParseBytes(strValue);
						acChar = new char[abyByte.Length];
						// Array copying widens each byte to one char with no text encoding, so
						// byte 0x41 becomes 'A'.
						abyByte.CopyTo(acChar, 0);
						strSymbology = new string(acChar);
					}
					
					// Both lists grow in step, so entry n of the first list is the terminator for
					// the symbology code at entry n of the second.
					m_avSymbologyInfo[0].Add(strSymbology);
					m_avSymbologyInfo[1].Add(m_aiType[i]);
				}
				catch (System.Exception)
				{
					// A failed lookup or parse still adds the default pair, so no symbology is
					// left out.
					m_avSymbologyInfo[0].Add(m_astrDefaultKey[i]);
					m_avSymbologyInfo[1].Add(m_aiType[i]);
				}
			}
		}
		
		/// <summary> It initializes a device property.
		/// 
		/// </summary>
		protected override void  InitializeDeviceProperties()
		{
		}
	}
}
