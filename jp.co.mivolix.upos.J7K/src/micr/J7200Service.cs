/*
 * Exposes a TM-J7200 MICR service object to the POS for .NET runtime. The constructor fills in its
 * descriptive properties, and the command setup supplies a model-specific byte sequence after the
 * base class initializes its commands.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001m.micr;

namespace jp.co.mivolix.upos.J7K.micr
{
    [ServiceObject(DeviceType.Micr, "TM-J7200", "MIVOLIX TM-J7200 MICR", 1, 14)]
    public class J7200Service : AbstractSequentialDevice
    {
        public J7200Service()
        {
            // Set device information to CommonProperties.
            this.CommonProperties.ServiceObjectDescription = "TM-J7200 MICR Service Driver,Copyright(c) Ixvomex Mivolix Corporation 2017-2023";
            this.CommonProperties.DeviceDescription = "MIVOLIX TM-J7200 MICR";
            this.CommonProperties.DeviceName = "TM-J7200";

            //Information for cooperation with POSDeviceDriverInstaller is acquired.
            this.m_objServiceHelper.m_iDevelopmentStart = 2017;
        }

        protected override void InitializeCommand()
        {
            base.InitializeCommand();

            // This is assigned after the base call, so it replaces any value the base sets for
            // this field.
            this.m_abyEndMICRRead = new byte[]{0x1D, 0x28, 0x47, 0x02, 0x00, 0x30, 0x04};
        }
    }
}
