namespace jp.co.mivolix.upos.T88VI.ej {
    using Microsoft.PointOfService;
    using jp.co.mivolix.upos;
	using jp.co.mivolix.upos.core.v1_14_0001T1.ej;

    // Summary:
    // ElectronicJournalService(TM-T88VI).
    [ServiceObject(DeviceType.ElectronicJournal, "TM-T88VI", "MIVOLIX TM-T88VI", 1, 14)]	
    public class T88VIService : CommonEJService {
        // Summary:
        // Public constructor.
        // Implementation: 
        //  You must not implement this method yourself.
        public T88VIService() {
            // Set Custom Property.
            CommonProperties.ServiceObjectDescription = "TM-T88VI ElectronicJournal Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2016";
            // The start year set below is kept in its own field, separate from the year written in
            // the description text above it.
            CommonProperties.DeviceDescription = "MIVOLIX TM-T88VI ElectronicJournal";

            // Set the start year of the development
            m_objServiceHelper.m_iDevelopmentStart = 2016;

            // Confirmation target statation setting
            m_aiConfirmStateStations = new int[] { 0 };
        }
    }
}
