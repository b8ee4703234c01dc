/*
 * Registers a LineDisplay service object that keeps all behavior of DMD70Service, replacing only
 * the descriptive strings and device name and setting one value on the inherited service helper.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
    [Microsoft.PointOfService.ServiceObjectAttribute(
     Microsoft.PointOfService.DeviceType.LineDisplay,
     "DM-D70SA(v1_14_0001T1)",
     "MIVOLIX DM-D70SA Display",
      1, 14)]
    public class DMD70SAService : DMD70Service
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public DMD70SAService() : base()
        {
            CommonProperties.ServiceObjectDescription = "DM-D70(Stand alone) LineDisplay Service Driver, ";
            CommonProperties.DeviceDescription = "MIVOLIX DM-D70(Stand alone) LineDisplay";
            CommonProperties.DeviceName = "DM-D70SA";

            m_objServiceHelper.m_iDevelopmentStart = 2020;
        }

    }
}
