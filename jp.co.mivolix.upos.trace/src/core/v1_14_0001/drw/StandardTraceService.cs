using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.drw
{
    /// <summary>
    /// This class provides a sample of a Service Object which extends a CashDrawer to provide some
    /// basic trace functionality.
    /// 
    /// This class was built based upon the methodology outlined in Appendix E of the UnifiedPOS 1.14 specification
    /// Additionally the Service Object loading & instantiation, using the ServiceObject attribute, was also based
    /// upon the methodology provided in the UnifiedPOS 1.14 specification.
    /// 
    /// </summary>
    [ServiceObject(DeviceType.CashDrawer, "Standard(v1_14_0001)", "Standard CashDrawer", 1, 14)]
    public class StandardTraceService : CommonCashDrawerTraceService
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
        public StandardTraceService()
            : base()
        {
            // The inner service is created by assembly and type name at run time, so a rename of
            // either string is only caught when the service object is constructed; the cast fails
            // there if the loaded type is not a CashDrawer.
            m_objInnerService = (CashDrawer)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.drw.StandardService");
            // Passed to the trace helper as the device name when Open initializes tracing, so it
            // must be set before Open is called.
            m_strDeviceName = "Standard";
        }
    }
}
