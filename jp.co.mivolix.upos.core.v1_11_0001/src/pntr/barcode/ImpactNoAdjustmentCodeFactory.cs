/*
 * Maps a numeric bar code symbology to a creator class name and builds that creator by reflection.
 * Only the listed symbologies yield an object. Every other path, including a class that cannot be
 * found or built, returns null, and this Create never calls base.Create.
 */
namespace jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode {
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
	using System;

	public class ImpactNoAdjustmentCodeFactory : ImpactCodeFactory {

		/// <summary>
		/// Constructor
		/// </summary>
		public
		ImpactNoAdjustmentCodeFactory() : base() {
		}

		/// <summary>
		/// Create a bar code object
		/// 
		/// Specify the name of the object to be created.
		/// </summary>
		/// <param name="iSymbologyType">Bar code symbol</param>
		/// <returns>Bar code object</returns>
		public override
		BaseCode
		Create(int iSymbologyType) {

			String strClassName = null;
			// Linear symbologies share one creator class, while PDF417, each MaxiCode mode group
			// and each QR model get their own creator.
			switch (iSymbologyType) {
            case 101:													// 101: UPC-A
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 102:													// 102: UPC-E
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 103:													// 103: EAN 8
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 104:												// 104: EAN 13
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 105:												// 105: POSTNET
				// POSTNET is listed but returns null before any reflection is attempted.
				return null;

			case 106:												// 106: CODE39
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 107:													// 107: ITF
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 108:												// 108: Codabar
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 109:												// 109: CODE93
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 110:												// 110: CODE128
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 123:										// 123: GS1-128 Standard
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
				break;

			case 201:												// 201: PDF417
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.PDF417Creator";
				break;

			case 202:											// 202: MaxiCode Mode2
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.Maxi2Creator";
				break;

			case 501:											// 501: MaxiCode Mode3
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.Maxi3Creator";
				break;

			case 502:											// 502: MaxiCode Mode4, Mode5
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.Maxi4_5Creator";
				break;

			case 503:											// 503: MaxiCode Mode6
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.Maxi6Creator";
				break;

			case 504:													// 504:QR Code Model 1
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.QR1Creator";
				break;

			case 505:													// 505:QR Code Model 2
				strClassName = "jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode.QR2Creator";
				break;


			// Unlisted codes, such as 120, return null here, so the reflection step is never
			// reached with a null class name.
			default:
				return null;

			}

			// Instance creation

			BaseCode clsBase;

			try {
				// Type.GetType with only a namespace-qualified name searches the calling assembly
				// and the core library. If the class is not there it yields null, CreateInstance
				// then throws, and the catch turns that into a null result.
				Type t = System.Type.GetType(strClassName);
				clsBase = (BaseCode)System.Activator.CreateInstance(t);
			}
			catch (Exception) {
				clsBase = null;
			}

			return clsBase;
		}
	}

}
