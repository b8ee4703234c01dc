/*
 * Registers a printer service object named TM-T81_203 at version 1.14 under the class name
 * T88VTraceService. Its constructor loads T81_203Service from Mivolix.opos.tm.service.T81.dll and
 * casts it to PosPrinter.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.T81.pntr {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：TM-T81_203
	/// --------------------------------------------------------------------------
	[ServiceObject(DeviceType.PosPrinter, "TM-T81_203","MIVOLIX TM-T81_203",1,14)]
	public class T88VTraceService : CommonPosPrinterTraceService {
		public T88VTraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T81","jp.co.mivolix.upos.T81.pntr.T81_203Service");
			this.m_strDeviceName   = "TM-T81_203";
		}
	}
}
