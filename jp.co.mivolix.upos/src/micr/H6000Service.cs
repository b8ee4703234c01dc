/*
 * MICR service object for the TM-H6000, declared to POS for .NET through the ServiceObject
 * attribute and built on a simple-device base class. Both overrides test bit 0x04 of the printer's
 * slip-function value. When that bit is set, validation capability is reported true and the
 * end-of-read command ends in 0x44 instead of 0x04.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.micr;
// The unversioned core's CommonMICRService is not in yet (see README): core v1_14_0001m's simple MICR base and properties.
using jp.co.mivolix.upos.core.v1_14_0001m.micr;

namespace jp.co.mivolix.upos.micr
{
	[ServiceObjectAttribute(DeviceType.Micr, "TM-H6000", "MIVOLIX TM-H6000 MICR", 1, 12)]
	public class H6000Service : AbstractSimpleDevice
	{
		//コンストラクタ
		public H6000Service()
		{
			base.CommonProperties.ServiceObjectDescription = "TM-H6000 MICR Service Driver,Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2017";
			base.CommonProperties.DeviceDescription = "MIVOLIX TM-H6000 MICR";
			base.CommonProperties.DeviceName = "TM-H6000";
		}

		protected override void ExtendDeviceSetting()
		{
			// リレー#1接続の対応チェック
			if ((m_objPrinterInit.GetSlipFunction() & 0x04) == 0)
			{
				((MICRProperties) m_objProperties).SetCapValidationDevice(false);
			}
			else
			{
				((MICRProperties) m_objProperties).SetCapValidationDevice(true);
			}
		}

		protected override void InitializeCommand()
		{
			// The base command set is built first, and only the end-of-read sequence is replaced
			// afterwards.
			base.InitializeCommand();

			if ((m_objPrinterInit.GetSlipFunction() & 0x04) == 0)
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
