/*
 * Declares the TM-T20II printer service objects for 42 column mode and for normal mode, both at
 * version 1.14. Each constructor loads its service class from the T20II service assembly through
 * the helper, casts it to PosPrinter and sets the device name, so the two differ only in their
 * registered name and the class they load.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.T20II.pntr {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：T20II 42 Column Mode
	[ServiceObject(DeviceType.PosPrinter, "TM-T20II-42C","MIVOLIX TM-T20II 42 Column Mode",1,14)]
	public class T20IIM42CTraceService : CommonPosPrinterTraceService {
		public T20IIM42CTraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T20II","jp.co.mivolix.upos.T20II.pntr.T20IIM42CService");
			this.m_strDeviceName   = "TM-T20II-42C";
		}
	}

	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：T20II
	[ServiceObject(DeviceType.PosPrinter, "TM-T20II","MIVOLIX TM-T20II",1,14)]
	public class T20IITraceService : CommonPosPrinterTraceService {
		public T20IITraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T20II","jp.co.mivolix.upos.T20II.pntr.T20IIService");
			this.m_strDeviceName   = "TM-T20II";
		}
	}

}
