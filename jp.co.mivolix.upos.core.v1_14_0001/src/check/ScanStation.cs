using jp.co.mivolix.upos.core.v1_14_0001.check.image;

namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// H6000II ScanStation
	/// </summary>
	public class ScanStation
	{
		/// <summary>
		/// This is a default constructor to create a new instance.
		/// </summary>
		public ScanStation() 
		{
			// Both objects are created here so the getters never return null. The contrast config
			// stays null until SetContrastConfig is called.
			m_objProperties = new StationProperties();
			m_objTrimConfig = new TrimConfigStruct();
		}

		/// <summary>
		/// Get the type of station.
		/// </summary>
		/// <returns>Station Type.</returns>
		public virtual int GetStationType()
		{
			return m_iStationType;
		}

		/// <summary>
		/// Set the type of station.
		/// </summary>
		/// <param name="iStationType">Station type.</param>
		public virtual void SetStationType(int iStationType)
		{
			m_iStationType = iStationType;
		}

		/// <summary>
		/// Get the state of station.
		/// </summary>
		/// <returns>State of station.</returns>
		public virtual int GetStateFlag()
		{
			return m_iStateFlag;
		}

		/// <summary>
		/// Set the state of station.
		/// </summary>
		/// <param name="iStateFlag">State of station.</param>
		public virtual void SetStateFlag(int iStateFlag)
		{
			m_iStateFlag = iStateFlag;
		}

		/// <summary>
		/// Get the scan station.
		/// </summary>
		/// <returns>Scanning station.</returns>
		public virtual int GetScanStationFlag()
		{
			return m_iScanStationType;
		}

		/// <summary>
		/// Set the scan station.
		/// </summary>
		/// <param name="iScanStationFlag">Scanning station.</param>
		public virtual void SetScanStationFlag(int iScanStationFlag)
		{
			m_iScanStationType = iScanStationFlag;
		}

		/// <summary>
		/// Get the property of Station.
		/// </summary>
		/// <returns>Property of Station.</returns>
		public virtual StationProperties GetStationProperties()
		{
			return m_objProperties;
		}

		/// <summary>
		/// Set the property of Station.
		/// </summary>
		/// <param name="objProperties">Property of Station.</param>
		public virtual void SetStationProperties(StationProperties objProperties)
		{
			// Stores the reference without copying, so the caller and the station share one
			// StationProperties object.
			m_objProperties = objProperties;
		}

		/// <summary>
		/// Get the trim setting value.
		/// </summary>
		/// <returns>Trimming setting values.</returns>
		public virtual TrimConfigStruct GetTrimConfig()
		{
			return m_objTrimConfig;
		}

		/// <summary>
		/// Set the trim setting value.
		/// </summary>
		/// <param name="objTrimConfig">Trimming setting values.</param>
		public virtual void SetTrimConfig(TrimConfigStruct objTrimConfig)
		{
			// Stores the reference without copying. The services pass m_aobjTrimConfig[0], so
			// later changes to that entry reach the station.
			m_objTrimConfig = objTrimConfig;
		}

		
		public void SetContrastConfig(jp.co.mivolix.upos.core.v1_14_0001.check.image.ContrastConfigStruct objContrastConfig)
		{
			m_objContrastConfig = objContrastConfig;
		}
		
		
		public ContrastConfigStruct GetContrastConfig()
		{
			return m_objContrastConfig;
		}

		#region member
		/// <summary>
		/// Type of station
		/// </summary>
		protected int m_iStationType;
		

		/// <summary>
		/// State of station
		/// </summary>
		protected int m_iStateFlag;
		

		/// <summary>
		/// Flag of scanning station
		/// </summary>
		protected int m_iScanStationType;
		

		/// <summary>
		/// Object for property
		/// </summary>
		protected StationProperties m_objProperties;


		/// <summary>
		/// Object for trimming setting
		/// </summary>
		protected TrimConfigStruct m_objTrimConfig;

		
		/// <summary>
		/// Object for contrast setting
		/// </summary>
		protected ContrastConfigStruct m_objContrastConfig;
		#endregion
	}
}
