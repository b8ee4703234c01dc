/*
 * Declares the TM-T20III electronic journal service objects for 42 column mode and for normal
 * mode, both at version 1.14. Their service classes, T20IIIM42CService and T20IIIService, are
 * loaded from Mivolix.opos.tm.service.T20II.dll out of the T20II.ej namespace, so the T20III
 * classes come from the T20II assembly. Each constructor casts the loaded object to
 * ElectronicJournal and sets the device name.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.ej;

namespace jp.co.mivolix.upos.trace.T20III.ej {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixEjournalTraceServiceクラス：T20III 42 Column Mode
	/// --------------------------------------------------------------------------
	[ServiceObject(DeviceType.ElectronicJournal, "TM-T20III-42C","MIVOLIX TM-T20III 42 Column Mode",1,14)]
	public class T20IIIM42CTraceService : CommonElectronicJournalTraceService {
		public T20IIIM42CTraceService() : base() {
			this.m_objInnerService = (ElectronicJournal)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T20II","jp.co.mivolix.upos.T20II.ej.T20IIIM42CService");
			this.m_strDeviceName   = "TM-T20III-42C";
		}
	}

	/// --------------------------------------------------------------------------
	/// 機能 :MivolixEjournalTraceServiceクラス：T20III
	/// --------------------------------------------------------------------------
	[ServiceObject(DeviceType.ElectronicJournal, "TM-T20III","MIVOLIX TM-T20III",1,14)]
	public class T20IIITraceService : CommonElectronicJournalTraceService {
		public T20IIITraceService() : base() {
			this.m_objInnerService = (ElectronicJournal)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T20II","jp.co.mivolix.upos.T20II.ej.T20IIIService");
			this.m_strDeviceName   = "TM-T20III";
		}
	}

}
