using System;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
	//----------------------------------------------------------------------------
	/// <summary>
	/// It creates an instance such BaseCode-System.and The interface.
	/// </summary>
	//----------------------------------------------------------------------------
	public class ImpactCodeFactory : CodeFactory
	{
		//----------------------------------------------------------------------------
		/// <summary>
		/// I can create a with iSymbologyType specified class instance .
		/// And I create a class instance for two-dimension and one-dimension.
		/// </summary>
		//----------------------------------------------------------------------------
		public override BaseCode Create(int iSymbologyType)
		{
			string strClassName = null; // The name is stored in the class

			// Unknown types return null, and a failed lookup in the try also returns null.
			switch (iSymbologyType)
			{
					// One-dimension bar codes made using the ImpactCodeCreator class
				case 101:			// UPC-A
				case 102:			// UPC-E
				case 103:			// JAN8(EAN8)
				case 104:			// JAN13(EAN13)
				case 106:			// Code128
				case 107:			// Code93
				case 108:			// Itf
				case 109:			// Codabar
				case 110:			// Code39
				case 123:			// TF
					// Names here use the core.v1_14_0001 namespace of the shown classes.
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.ImpactCodeCreator";
					break;

				case 201:			// PDF417
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.PDF417CreatorForMBC";
					break;

				case 202:			// MaxiCode
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.Maxi2Creator";
					break;

				case 501:			// mode 3 (compatible with MaxiCode barcodes for each symbol)
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.Maxi3Creator";
					break;

				case 502:			// mode 4 or 5 (compatible with MaxiCode barcodes full symbol code)
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.Maxi4_5Creator";
					break;

				case 503:			// mode 6 (compatible with MaxiCode barcodes for each symbol)
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.Maxi6Creator";
					break;

				case 504:			// QR Code barcode model: 1
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.QR1CreatorForMBC";
					break;

				case 505:			// QR Code barcode model:2
					strClassName = "jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode.QR2CreatorForMBC";
					break;
				default :
					return null;	// return nothing
			}//end switch

			try
			{
				Type type = Type.GetType(strClassName);	// Get the type
				System.Reflection.ConstructorInfo con = type.GetConstructor(Type.EmptyTypes);	// Get the constructor
				return (BaseCode)con.Invoke(new Object[]{});	// Generate and return an instance with the constructor
			}
			catch (System.Exception)
			{
				return null;
			}
		}
	}
}
