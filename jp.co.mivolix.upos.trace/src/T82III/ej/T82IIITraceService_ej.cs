/*
 * Defines electronic journal trace services for the TM-T82III in 42 column mode and in normal
 * mode. They load T82IIIM42CService and T82IIIService from Mivolix.opos.tm.service.T82II.dll, cast
 * them to ElectronicJournal, and set the device names TM-T82III-42C and TM-T82III. Unlike the
 * printer classes, these carry no ServiceObject attribute.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.ej;

namespace jp.co.mivolix.upos.trace.T82III.ej {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixEjournalTraceServiceクラス：T82III 42 Column Mode
	/// --------------------------------------------------------------------------
	public class T82IIIM42CTraceService : CommonElectronicJournalTraceService {
		public T82IIIM42CTraceService() : base() {
			this.m_objInnerService = (ElectronicJournal)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T82II","jp.co.mivolix.upos.T82II.ej.T82IIIM42CService");
			this.m_strDeviceName   = "TM-T82III-42C";
		}
	}

	/// --------------------------------------------------------------------------
	/// 機能 :MivolixEjournalTraceServiceクラス：T82III
	/// --------------------------------------------------------------------------
	public class T82IIITraceService : CommonElectronicJournalTraceService {
		public T82IIITraceService() : base() {
			this.m_objInnerService = (ElectronicJournal)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T82II","jp.co.mivolix.upos.T82II.ej.T82IIIService");
			this.m_strDeviceName   = "TM-T82III";
		}
	}

}
