/*
 * Declares the TM-T20III printer service objects for 42 column mode and for normal mode, both at
 * version 1.14. Their service classes are loaded from Mivolix.opos.tm.service.T20II.dll out of the
 * T20II.pntr namespace. Each constructor casts the loaded object to PosPrinter and sets the device
 * name, so the two differ only in their registration and the class they load.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.T20III.pntr {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：T20III 42 Column Mode
	[ServiceObject(DeviceType.PosPrinter, "TM-T20III-42C","MIVOLIX TM-T20III 42 Column Mode",1,14)]
	public class T20IIIM42CTraceService : CommonPosPrinterTraceService {
		public T20IIIM42CTraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T20II","jp.co.mivolix.upos.T20II.pntr.T20IIIM42CService");
			this.m_strDeviceName   = "TM-T20III-42C";
		}
	}

	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：T20III
	[ServiceObject(DeviceType.PosPrinter, "TM-T20III","MIVOLIX TM-T20III",1,14)]
	public class T20IIITraceService : CommonPosPrinterTraceService {
		public T20IIITraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T20II","jp.co.mivolix.upos.T20II.pntr.T20IIIService");
			this.m_strDeviceName   = "TM-T20III";
		}
	}

}
