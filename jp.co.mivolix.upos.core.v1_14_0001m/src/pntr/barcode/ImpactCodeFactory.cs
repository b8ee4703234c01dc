/*
 * Resolves a symbology type number to a barcode class name and instantiates it by reflection,
 * returning null for unknown numbers or for any failure during resolution or construction.
 * One-dimensional types share ImpactCodeCreator, and the two-dimensional ones map to the same
 * classes as in the high-resolution factory. The GS1 types are added here and point to classes in
 * the v1_13_0002 namespace: 120, 131, 132, 506 and 507 go to GS1DataCreator, and 133, 134, 508,
 * 509 and 510 go to GS1DataStackedCreator.
 */
using System;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class ImpactCodeFactory : CodeFactory
	{
		/// <summary>
		/// 対応するバーコードインスタンスを作成するメソッド
		/// </summary>
		/// <parameter name="iSymbologyType">作成したいバーコードのシンボロジタイプ</parameter>
		/// <returns>要求のあったシンボロジタイプのバーコードオブジェクトを参照するBaseCode変数に格納して返す。</returns>
		public override BaseCode Create(int iSymbologyType)
		{
			BaseCode ret;
			String   className;
			switch (iSymbologyType)
			{
					//1D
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
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactCodeCreator"; break;
					//2D
				case 201:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PDF417CreatorForMBC"; break;
				case 202:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi2Creator"; break;
				case 501:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi3Creator"; break;
				case 502:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi4_5Creator"; break;
				case 503:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.Maxi6Creator"; break;
				case 504:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.QR1CreatorForMBC"; break;
				case 505:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.QR2CreatorForMBC"; break;
				// These GS1 classes live in another namespace, and because the name carries no
				// assembly, Type.GetType finds them only if they are in this assembly or the core
				// library.
				case 120:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataCreator"; break;
				case 131:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataCreator"; break;
				case 132:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataCreator"; break;
				case 133:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataStackedCreator"; break;
				case 134:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataStackedCreator"; break;
				case 506:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataCreator"; break;
				case 507:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataCreator"; break;
				case 508:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataStackedCreator"; break;
				case 509:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataStackedCreator"; break;
				case 510:
					className = "jp.co.mivolix.upos.core.v1_13_0002.pntr.barcode.GS1DataStackedCreator"; break;
				default: return null;
			}
			try
			{
				// Each call builds a new instance, so barcodes never share state. Any exception,
				// including the NullReferenceException from an unresolved name, becomes a null
				// result.
				ret = (BaseCode)Type.GetType(className).GetConstructor(Type.EmptyTypes).Invoke(new Object[0]);
			}
			catch (Exception)
			{
				return null;
			}
			return ret;
		}
	}
}
