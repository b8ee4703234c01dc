/*
 * Uses the same reflection lookup as CodeFactory, but the ten 1D numbers map to a high-resolution
 * creator and only the PDF417, MaxiCode and QR numbers of the base list remain. GS1, composite,
 * Aztec, Datamatrix and 204 fall to the default case and return null. The override never calls
 * base.Create, so those numbers are not handed to the base mapping.
 */
using System;
using Opos.PointOfService.BasicShimServiceObjects;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	public class HiResCodeFactory : CodeFactory
	{
		public override BaseCode Create(int iSymbologyType)
		{
			string strClassName = null;
						
			switch (iSymbologyType)
			{
				case 101:
				case 102:
				case 103:
				case 104:
				case 106:
				case 107:
				case 108:
				case 109:
				case 110:
				case 123:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.HiResCodeCreator";
					break;
				case 201:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.PDF417Creator";
					break;
				case 202:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Maxi2Creator";
					break;
				case 501:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Maxi3Creator";
					break;
				case 502:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Maxi4_5Creator";
					break;
				case 503:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.Maxi6Creator";
					break;
				case 504:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.QR1Creator";
					break;
				case 505:
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.QR2Creator";
					break;
	
				default:
					return null;
			}
			try
			{
				// A type that cannot be resolved or constructed returns null, as in the base
				// factory.
				return (BaseCode) Type.GetType(strClassName).GetConstructor(Type.EmptyTypes).Invoke(new object[]{});
			}
			catch(Exception)
			{
				return null;
			}
		}
	}
}
