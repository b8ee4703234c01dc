using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.comm;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001.comm;
using jp.co.mivolix.upos.core.v1_14_0001.hw;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.state;

namespace jp.co.mivolix.upos.generic.pntr {
	/// <summary>
	/// OPOSPOSPrinterインプリメンテーションクラス
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-T82IV", "MIVOLIX TM-T82IV", 1, 14)]
	public class T82IVService : genericService {
		/// <summary>
		/// This model needs no changes from genericService; the attribute only registers it under
		/// its own device name.
		/// </summary>
		public T82IVService() : base() {
		}
	}
}
