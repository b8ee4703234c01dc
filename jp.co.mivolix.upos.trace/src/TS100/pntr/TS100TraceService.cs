/*
 * Declares the TS-100 printer service objects for 42 column mode and for normal mode, both at
 * version 1.14, which load their classes from the TS-100 service assembly. Path.GetExtension reads
 * "Mivolix.opos.tm.service.TS-100" as having the extension ".TS-100", so the helper appends ".dll"
 * before loading.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.TS100.pntr {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：TS-100 42 Column Mode
	[ServiceObject(DeviceType.PosPrinter, "TS-100-42C","MIVOLIX TS-100 42 Column Mode",1,14)]
	public class TS100M42CTraceService : CommonPosPrinterTraceService {
		public TS100M42CTraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.TS-100","jp.co.mivolix.upos.TS100.pntr.TS100M42CService");
			this.m_strDeviceName   = "TS-100-42C";
		}
	}

	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：TS-100
	[ServiceObject(DeviceType.PosPrinter, "TS-100","MIVOLIX TS-100",1,14)]
	public class TS100TraceService : CommonPosPrinterTraceService {
		public TS100TraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.TS-100","jp.co.mivolix.upos.TS100.pntr.TS100Service");
			this.m_strDeviceName   = "TS-100";
		}
	}

}
