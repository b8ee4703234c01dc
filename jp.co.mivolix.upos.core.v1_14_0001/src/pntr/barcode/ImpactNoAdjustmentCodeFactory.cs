using System;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
	//----------------------------------------------------------------------------
	/// <summary>
	/// It creates an instance such BaseCode-System.and The interface.
	/// </summary>
	//----------------------------------------------------------------------------
	public class ImpactNoAdjustmentCodeFactory : ImpactCodeFactory
	{
		// Constructor
		public ImpactNoAdjustmentCodeFactory()
		{
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I can create a with iSymbologyType specified class instance .
		/// And I create a class instance for two-dimension and one-dimension.
		/// </summary>
		//----------------------------------------------------------------------------
		public override BaseCode Create(int iSymbologyType)
		{
			// This override replaces the parent mapping completely; nothing is delegated to
			// ImpactCodeFactory.Create.
			string strClassName = null;

			switch (iSymbologyType)
			{
				// One-dimension bar codes made using the ImpactNoAdjustmentCodeCreator class
				case 101:			// UPC-A
					// Every name in this switch carries the core.v1_14_0001 segment that the shown
					// classes live in. Type.GetType needs the exact full name, or it gives null
					// and the catch returns null.
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 102:			// UPC-E
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 103:			// JAN8(EAN8)
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 104:			// JAN13(EAN13)
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 106:			// Code128
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 107:			// Code93
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 108:			// Itf 
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 109:			// Codabar
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 110:			// Code39
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 123:			// TF
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactNoAdjustmentCodeCreator";
					break;

				case 201:			// PDF417
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.PDF417Creator";
					break;

				case 202:			// MaxiCode
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.Maxi2Creator";
					break;

				// mode 3 (compatible with MaxiCode barcodes for each symbol)
				case 501:
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.Maxi3Creator";
					break;

				// mode 4 or 5 (compatible with MaxiCode barcodes full symbol code)
				case 502:
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.Maxi4_5Creator";
					break;

				case 503:			// mode 6 (compatible with MaxiCode barcodes for each symbol)
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.Maxi6Creator";
					break;

				case 504:			// QR Code barcode model: 1
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.QR1Creator";
					break;

				case 505:			// QR Code barcode model:2
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.QR2Creator";
					break;

				default :
					return null;
			}//end switch

			// Activator.CreateInstance throws on a null type, so an unresolved name ends in the
			// catch as null.
			try
			{
				// Generate a class and return it.
				Type type = Type.GetType(strClassName);
				return (BaseCode)Activator.CreateInstance(type);
			}
			catch (System.Exception)
			{
				return null;
			}
		}
	}
}
