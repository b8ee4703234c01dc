using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1;

namespace jp.co.mivolix.upos.scan
{
	
	/// <summary> The ScannerProperties class which position the base in a device property class.
	/// 
	/// </summary>
	public class ScannerProperties:CommonProperties
	{
		/// <summary> Constructor.
		/// 
		/// </summary>
        public ScannerProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objProperties)
			: base()
		{
			
			// The getters and setters for CapPowerReporting pass through to this shared object
			// instead of a local field. It must not be null before they are called.
			this.m_objProperties = objProperties;
		}
		
		/// <summary> It returns the value of the context of a CapPowerReporting
		/// property. 
		/// 
		/// </summary>
		/// <returns> Stored value
		/// </returns>
		public override int GetCapPowerReporting()
		{
			return (int) this.m_objProperties.CapPowerReporting;
	}
		
		/// <summary> It sets it in for the value of a CapPowerReporting property.
		/// 
		/// </summary>
		/// <param name="iCapPowerReporting">The value to set
		/// </param>
		public override void  SetCapPowerReporting(int iCapPowerReporting)
		{
            // The int is cast to PowerReporting without a range check, so any integer is stored as
            // it is.
            m_objProperties.CapPowerReporting = (Microsoft.PointOfService.PowerReporting)iCapPowerReporting;
		}
		
		/// <summary> It returns the value of the context of a DecodeData
		/// property. 
		/// 
		/// </summary>
		/// <returns> Stored value
		/// </returns>
		public virtual bool GetDecodeData()
		{
			return this.m_bDecodeData;
		}
		
		/// <summary> It sets it in for the value of a DecodeData property.
		/// 
		/// </summary>
		/// <param name="bDecode">The value to set
		/// </param>
		public virtual void  SetDecodeData(bool bDecode)
		{
			lock (this)
			{
				this.m_bDecodeData = bDecode;
			}
		}
		
		/// <summary> It returns the value of the context of a ScanData
		/// property. 
		/// 
		/// </summary>
		/// <returns> Stored value
		/// </returns>
		public virtual byte[] GetScanData()
		{
			return this.m_abyScanData;
		}
		
		/// <summary> It sets it in for the value of a ScanData property.
		/// 
		/// </summary>
		/// <param name="abyScanData">The value to set
		/// </param>
		public virtual void  SetScanData(byte[] abyScanData)
		{
			this.m_abyScanData = abyScanData;
		}
		
		/// <summary> It returns the value of the context of a ScanDataLabel
		/// property. 
		/// 
		/// </summary>
		/// <returns> Stored value
		/// </returns>
		public virtual byte[] GetScanDataLabel()
		{
			return this.m_abyScanDataLabel;
		}
		
		/// <summary> It sets it in for the value of a ScanDataLabel property.
		/// 
		/// </summary>
		/// <param name="abyScanDataLabel">The value to set
		/// </param>
		public virtual void  SetScanDataLabel(byte[] abyScanDataLabel)
		{
			this.m_abyScanDataLabel = abyScanDataLabel;
		}
		
		/// <summary> It returns the value of the context of a ScanDataType
		/// property. 
		/// 
		/// </summary>
		/// <returns> Stored value
		/// </returns>
		public virtual Microsoft.PointOfService.BarCodeSymbology GetScanDataType()
		{
			return this.m_iScanDataType;
		}
		
		/// <summary> It sets it in for the value of a ScanDataType property.
		/// 
		/// </summary>
        /// <param name="iScanDataType">The value to set
		/// </param>
		public virtual void  SetScanDataType(Microsoft.PointOfService.BarCodeSymbology iScanDataType)
		{
            this.m_iScanDataType = iScanDataType;
		}

        /// <summary>Restores the properties of the device to the defaults.</summary>
        public override void Reset()
		{
			
			// The base reset runs first. The scanner fields are then cleared to empty arrays
			// rather than null, so the getters never return null after a reset.
			base.Reset();
            this.m_bDecodeData = false;
            SetDataEventEnabled(false);
            this.m_abyScanData = new byte[0];
            this.m_abyScanDataLabel = new byte[0];
			// Zero is the default BarCodeSymbology value and is used here as "no type".
			this.m_iScanDataType = 0;
		}

        protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;

        private bool m_bDecodeData = false;			//The CapDecode is supported or not.
        private byte[] m_abyScanData = new byte[0];	//It decodes, and it saves
        private byte[] m_abyScanDataLabel = new byte[0]; //It decodes, and it saves

        /// <summary>It stores the symbol type of bar code.
        /// Scanner => BarCodeSymbology,BarCodeDataTypes enumerated
        /// Scale => BarCodeDataTypes enumerated
        /// </summary>
        private Microsoft.PointOfService.BarCodeSymbology m_iScanDataType = 0;	//The symbol type of bar code
	}
}
