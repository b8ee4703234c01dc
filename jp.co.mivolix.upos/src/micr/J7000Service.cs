/*
 * Sequential-device MICR service whose validation capability and end-of-read command both follow
 * the bit with value 4 in the printer's slip-function value. ExtendDeviceSetting and
 * InitializeCommand each test that bit on their own, so both must see the same printer setting for
 * the capability and the command to agree.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001m.micr.decode;
using jp.co.mivolix.uposcommon.util;
// The unversioned core's CommonMICRService is not in yet (see README): core v1_14_0001m's sequential MICR base and properties.
using jp.co.mivolix.upos.core.v1_14_0001m.micr;

namespace jp.co.mivolix.upos.micr
{
	[ServiceObject(DeviceType.Micr, "TM-J7000", "MIVOLIX TM-J7100 MICR", 1, 14)]
	public class J7000Service : AbstractSequentialDevice
	{
		public J7000Service() : base()
		{
			CommonProperties.ServiceObjectDescription =
				"TM-J7000 MICR Service Driver,Copyright(c) Ixvomex Mivolix Corporation 1999-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-J7000 MICR";
			CommonProperties.DeviceName = "TM-J7000";
		}

		/// <summary>
		/// デバイス固有設定の処理を行います.
		/// </summary>
		protected override void ExtendDeviceSetting()
		{
			// With the bit clear the device reports no validation capability, and with it set it
			// reports one.
			if ((m_objPrinterInit.GetSlipFunction() & 4) == 0)
			{
				((MICRProperties) m_objProperties).SetCapValidationDevice(false);
			}
			else
			{
				((MICRProperties) m_objProperties).SetCapValidationDevice(true);
			}
		}

		
		/// <summary>
		/// コマンドの初期化を行います.
		/// </summary>
		protected override void InitializeCommand()
		{
			base.InitializeCommand();

			// The base builds its commands first, so only the end-read command is replaced here;
			// the two arrays differ only in their last byte.
			if ((m_objPrinterInit.GetSlipFunction() & 4) == 0)
			{
				m_abyEndMICRRead = new byte[] {0x1D, 0x28, 0x47, 0x02, 0x00, 0x30, 0x04};
			}
			else
			{
				m_abyEndMICRRead = new byte[] {0x1D, 0x28, 0x47, 0x02, 0x00, 0x30, 0x44};
			}
		}
	}
}
