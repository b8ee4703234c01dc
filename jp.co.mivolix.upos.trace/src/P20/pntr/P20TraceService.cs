/*
 * Registers a printer service object named TM-P20 at version 1.14. Its constructor loads
 * jp.co.mivolix.upos.P20.pntr.P20Service from Mivolix.opos.tm.service.P20.dll through the helper
 * and casts it to PosPrinter.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.P20.pntr {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：TM-P20
	/// --------------------------------------------------------------------------
	[ServiceObject(DeviceType.PosPrinter, "TM-P20","MIVOLIX TM-P20",1,14)]
	public class P20TraceService : CommonPosPrinterTraceService {
		public P20TraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.P20","jp.co.mivolix.upos.P20.pntr.P20Service");
			this.m_strDeviceName   = "TM-P20";
		}
	}
}
