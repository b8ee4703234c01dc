/*
 * Holds one scan station's settings as plain state: a station type, a state flag, a scan-station
 * flag, station properties, and trim and contrast configurations. Each is read and replaced
 * through a get/set pair with no checks.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.check
{
    /// <summary>
    /// This class holds the information about the scan station.
    /// </summary>
	public class ScanStation
	{ 
		//  ############################################################
		public ScanStation()
		{
			m_objProperties = new StationProperties();
			// Properties and trim config are created here, so their getters return an object
			// before any setter runs. The contrast config is not created here, so
			// GetContrastConfig returns the field's default until SetContrastConfig is called.
			m_objTrimConfig = new image.TrimConfigStruct();
		}

		public virtual int GetStationType()
		{ 
			return m_iStationType;
		}
		public virtual void SetStationType(int iStationType) 
		{
			m_iStationType = iStationType;
		}

		public virtual int GetStateFlag()
		{ 
			return m_iStateFlag;
		}
		public virtual void SetStateFlag(int iStateFlag) 
		{
			m_iStateFlag = iStateFlag;
		}

		public virtual int GetScanStationFlag()
		{ 
			// The flag pair reads and writes m_iScanStationType.
			return m_iScanStationType;
		}
		public virtual void SetScanStationFlag( int iScanStationFlag)
		{
			m_iScanStationType = iScanStationFlag;
		}

		public virtual StationProperties GetStationProperties()
		{
			return m_objProperties;
		}

		public virtual void SetStationProperties( StationProperties objProperties )
		{
			m_objProperties = objProperties;
		}

		public virtual image.TrimConfigStruct GetTrimConfig()
		{
			return m_objTrimConfig;
		}

		public virtual void SetTrimConfig( image.TrimConfigStruct objTrimConfig )
		{
			m_objTrimConfig = objTrimConfig;
		}

		//----------------------------------------------
		public void SetContrastConfig(image.ContrastConfigStruct objContrastConfig)
		{
			m_objContrastConfig = objContrastConfig;
		}

		//----------------------------------------------
		public image.ContrastConfigStruct GetContrastConfig()
		{
			return m_objContrastConfig;
		}
	
		//  ############################################################
		protected int m_iStationType;
		protected int m_iStateFlag;
		protected int m_iScanStationType;
		protected StationProperties m_objProperties;
		protected image.TrimConfigStruct m_objTrimConfig;
		protected image.ContrastConfigStruct m_objContrastConfig;
    }
}
