/*
 * Declares two electronic journal service objects, both at version 1.14: one registered as
 * TM-T20II-42C for 42 column mode and one as TM-T20II. Each constructor loads its matching service
 * class from Mivolix.opos.tm.service.T20II.dll through the helper's CreateServiceInstance, casts
 * it to ElectronicJournal and records the device name.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
using jp.co.mivolix.upos.trace.ej;

namespace jp.co.mivolix.upos.trace.T20II.ej {
	/// --------------------------------------------------------------------------
	/// 機能 :MivolixEjournalTraceServiceクラス：T20II 42 Column Mode
	/// --------------------------------------------------------------------------
	[ServiceObject(DeviceType.ElectronicJournal, "TM-T20II-42C","MIVOLIX TM-T20II 42 Column Mode",1,14)]
	public class T20IIM42CTraceService : CommonElectronicJournalTraceService {
		public T20IIM42CTraceService() : base() {
			// The cast throws if the loaded class is not an ElectronicJournal.
			this.m_objInnerService = (ElectronicJournal)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T20II","jp.co.mivolix.upos.T20II.ej.T20IIM42CService");
			this.m_strDeviceName   = "TM-T20II-42C";
		}
	}

	/// --------------------------------------------------------------------------
	/// 機能 :MivolixEjournalTraceServiceクラス：T20II
	/// --------------------------------------------------------------------------
	[ServiceObject(DeviceType.ElectronicJournal, "TM-T20II","MIVOLIX TM-T20II",1,14)]
	public class T20IITraceService : CommonElectronicJournalTraceService {
		public T20IITraceService() : base() {
			this.m_objInnerService = (ElectronicJournal)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T20II","jp.co.mivolix.upos.T20II.ej.T20IIService");
			this.m_strDeviceName   = "TM-T20II";
		}
	}

}
