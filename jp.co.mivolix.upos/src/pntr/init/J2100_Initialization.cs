namespace jp.co.mivolix.upos.pntr.init{
	using System;
	/*
	 * Class name : J2100_Initialization
	 * Contents : TM-J2100 initialization class
	 */
	public class J2100_Initialization : J2000_Initialization 
	{
		/// <summary> 
		/// Default constructor
		///</summary>	
		public J2100_Initialization() : base()
		{
		}

		///<summary> 
		///Initialize object
		///</summary>
		///<param name="iPortType">Port Type</param>
		protected override void InitializeObject(int iPortType)
		{
			// The base call builds the six-entry DLE EOT list, so index 5 exists before it is
			// replaced here.
			base.InitializeObject(iPortType);

			// Command to have DLE EOT n executable
			this.m_abyDLEEOTSupportFunction[5] = new byte[]{0x07, 0x02};
		}

		/// <summary>
		/// Initialize ASB information
		/// </summary>
		protected override void InitializeASBInformation()
		{
			base.InitializeASBInformation();
			// This overrides the count of 1 set by the base, so the base call must come first.
			this.m_PrinterStateCapStruct.SetCartridgeNumber(2);
		}
	}
}
