using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.ej
{
    /// <summary>
    /// This class provides a sample of a Service Object which extends An Electronic Journal to provide some
    /// basic trace functionality.
    /// 
    /// This class was built based upon the methodology outlined in Appendix E of the UnifiedPOS 1.7 specification
    /// Additionally the Service Object loading & instantiation, using the ServiceObject attribute, was also based
    /// upon the methodology provided in the UnifiedPOS 1.7 specification.
    /// </summary>
    [ServiceObject(DeviceType.ElectronicJournal, "TM-H6000III", "MIVOLIX TM-H6000III", 1, 14)]
    public class H6000IIITraceService : CommonElectronicJournalTraceService
    {
        /// <summary>
        /// Construct the Service.
        /// </summary>
        /// <remarks>
        /// This should not fail under normal circumstance.  
        /// Since the user has little control over the success of this method, one of two things should occur:
        /// A) Ignore any exception and just allow the object to continue as if no trace service is available.
        /// B) Record the exception and retry again later at a time when the user has greater control over the process.
        /// </remarks>
        public H6000IIITraceService()
            : base()
        {
            // The inner service is created by assembly and type name at run time, so a rename of
            // either string is only caught when the service object is constructed; the cast fails
            // there if the loaded type is not an ElectronicJournal.
            m_objInnerService = (ElectronicJournal)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.ej.H6000IIIService");
            // Passed to the trace helper as the device name when Open initializes tracing, so it
            // must be set before Open is called.
            m_strDeviceName = "TM-H6000III";
        }
    }
}
