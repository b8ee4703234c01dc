/*
 * Registers three TM-U220II printer service objects, models A, B and D, each at version 1.14.
 * Every constructor loads its own service class from Mivolix.opos.tm.service.U220II.dll through
 * the helper, casts it to PosPrinter and sets the device name, so the classes differ only in their
 * registration and the class they load.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.U220II.pntr {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixPosPrinterTraceServiceクラス：U220IIA

	[ServiceObject(DeviceType.PosPrinter, "TM-U220IIA","MIVOLIX TM-U220IIA",1,14)]
	public class U220IIATraceService : CommonPosPrinterTraceService {
		public U220IIATraceService() : base()  {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.U220II","jp.co.mivolix.upos.U220II.pntr.U220IIAService");
			this.m_strDeviceName   = "TM-U220IIA";
		}
	}

	/// <summary>
	/// Model B follows the same pattern and loads U220IIBService.
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-U220IIB","MIVOLIX TM-U220IIB",1,14)]
	public class U220IIBTraceService : CommonPosPrinterTraceService {
		public U220IIBTraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.U220II","jp.co.mivolix.upos.U220II.pntr.U220IIBService");
			this.m_strDeviceName   = "TM-U220IIB";
		}
	}

	/// <summary>
	/// Model D follows the same pattern and loads U220IIDService.
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-U220IID","MIVOLIX TM-U220IID",1,14)]
	public class U220IIDTraceService : CommonPosPrinterTraceService {
		public U220IIDTraceService() : base() {
			this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.U220II","jp.co.mivolix.upos.U220II.pntr.U220IIDService");
			this.m_strDeviceName   = "TM-U220IID";
		}
	}

}
