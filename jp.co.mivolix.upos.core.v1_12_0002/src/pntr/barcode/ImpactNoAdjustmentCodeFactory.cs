/*
 * Maps a numeric symbology code to a barcode creator class name and builds that class by
 * reflection. It returns null when the code is not listed or the instance cannot be made.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	using System;

	public class ImpactNoAdjustmentCodeFactory : ImpactCodeFactory
	{
		public ImpactNoAdjustmentCodeFactory()
		{
		}

		public override BaseCode Create(int iSymbologyType)
		{
			string strClassName = null;

			// The codes from 101 to 123 listed here share one creator class, and every other
			// listed code has a class of its own.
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
					strClassName = "jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.ImpactNoAdjustmentCodeCreator";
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

			BaseCode objCodeCreator;

			try
			{
				// Type.GetType returns null for a name it cannot resolve, which makes
				// Activator.CreateInstance throw. The catch turns that into null, as it also does
				// for a type that is not a BaseCode.
				objCodeCreator = (BaseCode)Activator.CreateInstance(Type.GetType(strClassName));
			}
			catch (Exception)
			{
				//	バッファリング処理失敗.
				//	例外はnullを返して対処する.
				objCodeCreator = null;
			}

			return objCodeCreator;
		}
	}
}
