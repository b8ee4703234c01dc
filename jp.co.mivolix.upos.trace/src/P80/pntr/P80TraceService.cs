/*
 * Registers the TM-P80 printer service object at version 1.14. Its constructor loads P80Service
 * from the P80 service assembly through the helper and casts it to PosPrinter.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.P80.pntr {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：TM-P80
	[ServiceObject(DeviceType.PosPrinter, "TM-P80","MIVOLIX TM-P80",1,14)]
	public class P80TraceService : CommonPosPrinterTraceService {
		public P80TraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.P80","jp.co.mivolix.upos.P80.pntr.P80Service");
			this.m_strDeviceName   = "TM-P80";
		}
	}

}
