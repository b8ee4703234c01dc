/*
 * Exposes the electronic journal as a POS for .NET service object whose constructor only sets
 * descriptive properties and a single-entry station list on top of the shared base service.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.H6000VI.ej
{
    /// <summary>
    /// POS for .NET finds the class through this attribute, which gives the device type, name,
    /// description and UnifiedPOS version 1.14.
    /// </summary>
    [ServiceObject(DeviceType.ElectronicJournal, "TM-H6000VI", "MIVOLIX TM-H6000VI", 1, 14)]
    public class H6000VIService : CommonEJService
    {
        ///////////////////////////////////////////////////////////////////////////////////////////////
		public H6000VIService()
		{
			// The describing of ServiceObject
			CommonProperties.ServiceObjectDescription = "TM-H6000VI ElectronicJournal Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-H6000VI ElectronicJournal";
			m_objServiceHelper.m_iDevelopmentStart = 2023;
			m_aiConfirmStateStations = new int[] {0};
       }
	}
}
