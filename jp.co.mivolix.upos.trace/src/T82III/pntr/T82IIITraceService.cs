/*
 * Declares the TM-T82III printer service objects for 42 column mode and for normal mode, both at
 * version 1.14. Each constructor loads its service class, T82IIIM42CService or T82IIIService, from
 * Mivolix.opos.tm.service.T82II.dll through the helper. It then casts the class to PosPrinter and
 * sets the device name.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.T82III.pntr {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：T82III 42 Column Mode
	[ServiceObject(DeviceType.PosPrinter, "TM-T82III-42C","MIVOLIX TM-T82III 42 Column Mode",1,14)]
	public class T82IIIM42CTraceService : CommonPosPrinterTraceService {
		public T82IIIM42CTraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T82II","jp.co.mivolix.upos.T82II.pntr.T82IIIM42CService");
			this.m_strDeviceName   = "TM-T82III-42C";
		}
	}

	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：T82III
	[ServiceObject(DeviceType.PosPrinter, "TM-T82III","MIVOLIX TM-T82III",1,14)]
	public class T82IIITraceService : CommonPosPrinterTraceService {
		public T82IIITraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T82II","jp.co.mivolix.upos.T82II.pntr.T82IIIService");
			this.m_strDeviceName   = "TM-T82III";
		}
	}

}
