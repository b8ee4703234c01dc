namespace jp.co.mivolix.upos.T20.drw
{
	using Microsoft.PointOfService;
	using jp.co.mivolix.upos.core.v1_14_0001T1;
	using jp.co.mivolix.upos.core.v1_14_0001T1.drw;

	/// <summary>
	/// This is a service class for "Standard".
	/// </summary>
	[ServiceObject(Microsoft.PointOfService.DeviceType.CashDrawer, "Standard(TM-T20)", "Standard CashDrawer", 1, 11)]
	public class StandardService : CommonCashDrawerService
	{
		#region Constructor

		/// <summary>
		/// Constructor of this class.
		/// Please initialize property value and it which manager handles.
		/// Please put process which should be initialized at constructor.
		/// </summary>
		public StandardService()
			: base()
		{
			// These three values are what POS for .NET reports as the device name and
			// descriptions. Applications open the device by the name in the ServiceObject
			// attribute, "Standard(TM-T20)", not by DeviceName, so changing DeviceName alone does
			// not change how the device is opened.
			base.CommonProperties.DeviceName = "Standard";
			base.CommonProperties.DeviceDescription = "Standard CashDrawer";
			// This text is returned as ServiceObjectDescription. Nothing else in this class reads
			// it.
			base.CommonProperties.ServiceObjectDescription = "Standard CashDrawer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2011";
		}

		#endregion Constructor

		#region Private or Protected Method

		/// <summary>
		/// The subroutine of CommonDevice.LoadConfig.
		/// Please write process of load config.
		/// This procedure is empty now because of nothing reading the config information in "T20".
		/// </summary>
		protected override void InitializeDeviceConfig() {
		}

		/// <summary>
		/// Initialize Device Properties.
		/// The properties is edited at Properties window.
		/// </summary>
		protected override void InitializeDeviceProperties() {
		}

		#endregion Private or Protected Method
	}
}
