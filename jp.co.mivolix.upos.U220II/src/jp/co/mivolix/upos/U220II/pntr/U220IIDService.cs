namespace jp.co.mivolix.upos.U220II.pntr
{
    using jp.co.mivolix.upos.U220II.pntr.init;
    using Microsoft.PointOfService;
    using opos.constants;

	//-------------------------------------------------------------------------
	/// <summary>
	/// <para>This class provides a function to control a printer. </para>
	/// </summary>
	/// <remarks>This class inherits U220IIBService.</remarks>
	/// <since>1.4.0000</since>
	//-------------------------------------------------------------------------
	[ServiceObject(DeviceType.PosPrinter, "TM-U220IID", "MIVOLIX TM-U220IID", 1, 14)]
    public class U220IIDService : U220IIBService
	{
		//---------------------------------------------------------------------
		/// <summary>
		/// <para>The constructor of the class.</para>
		/// </summary>
		/// <since>1.4.0000</since>
		//---------------------------------------------------------------------
		public U220IIDService()
		{
			CommonProperties.ServiceObjectDescription	= "TM-U220IID Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2003-" + OPOSConst.RELEASE_COPYRIGHT_YEAR;
			CommonProperties.DeviceDescription			= "MIVOLIX TM-U220IID Printer";
			CommonProperties.DeviceName					= "TM-U220IID";
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// <para>Initializes receipt station properties by using the printer
		/// model information.</para>
		/// </summary>
		//---------------------------------------------------------------------
		protected override void InitializeReceiptProperties()
		{
			base.InitializeReceiptProperties();

			// This model has no paper cutter, so cutting is reported as unsupported, and 6 lines
			// are fed to reach the tear position.
			m_objProperties.SetCapRecPapercut(false);
			m_objProperties.SetRecLinesToPaperCut(6);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// <para>Initializes printer command information of receipt station.</para>
		/// </summary>
		//---------------------------------------------------------------------
		protected override void InitializeRecUsingCommand()
		{
			// The base command setup runs first, and the cutter values below override it.
			base.InitializeRecUsingCommand();

			int iPageMode = 0;

			// The cutter type is 0, matching the unsupported cut capability; the head-to-cutter
			// distance of 138 is used for the feed.
			m_objCapStruct.SetCutterType(0, iPageMode);
			m_objCapStruct.SetDistanceHeadToCutter(138, iPageMode);
		}
	}
}
