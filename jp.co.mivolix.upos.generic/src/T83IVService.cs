/*
 * Registers a POS for .NET printer service object for UPOS 1.14 whose behaviour comes entirely
 * from genericService.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.generic.pntr {
	/// <summary>
	/// OPOSPOSPrinterインプリメンテーションクラス
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-T83IV", "MIVOLIX TM-T83IV", 1, 14)]
	public class T83IVService : genericService {
		public T83IVService() : base() {
		}
	}
}
