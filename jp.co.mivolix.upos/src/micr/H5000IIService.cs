using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
// The unversioned core's CommonMICRService is not in yet (see README): core v1_14_0001m's simple MICR base and properties.
using jp.co.mivolix.upos.core.v1_14_0001m.micr;

namespace jp.co.mivolix.upos.micr
{
	/// <summary>
	/// Registers this class as the service object for this device name; the trailing pair of
	/// numbers is the version passed to the service object attribute.
	/// </summary>
	[ServiceObject(DeviceType.Micr, "TM-H5000II", "MIVOLIX TM-H5000II MICR", 1, 14)]
	public class H5000IIService : AbstractSimpleDevice
	{
		public H5000IIService() : base()
		{
			CommonProperties.ServiceObjectDescription =
				"TM-H5000II MICR Service Driver,Copyright(c) Ixvomex Mivolix Corporation 1999-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-H5000II MICR";
			CommonProperties.DeviceName = "TM-H5000II";
		}

		/// <summary>
		/// デバイスプロパティを初期化します.
		/// </summary>
		protected override void InitializeProperties()
		{
			// Base initialization runs first, so the validation capability set below is not
			// overwritten by a base reset.
			base.InitializeProperties();

			((MICRProperties) m_objProperties).SetCapValidationDevice(true);
		}
	}
}
