/*
 * Replaces the inherited Create without calling it, mapping every listed one-dimensional symbology
 * to ImpactNoAdjustmentCodeCreator and the two-dimensional ones to the same classes as the parent
 * factory. Because the base switch is never consulted, the GS1 numbers the parent handles, such as
 * 120 or 133, return null here. Creation failures are swallowed and reported as null.
 */
using System;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class ImpactNoAdjustmentCodeFactory : ImpactCodeFactory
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
					// Each one-dimensional case names the same class; a new one-dimensional type
					// needs its own case here.
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 102:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 103:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 104:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 106:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 107:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 108:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 109:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 110:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
				case 123:
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.ImpactNoAdjustmentCodeCreator"; break;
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
				// Unknown numbers return before any reflection is attempted.
				default: return null;
			}
			try
			{
				// Activator.CreateInstance uses the public parameterless constructor, as
				// GetConstructor(Type.EmptyTypes).Invoke does in the parent factory. A null Type
				// makes it throw ArgumentNullException, which the catch turns into a null result.
				ret = (BaseCode)Activator.CreateInstance(Type.GetType(className));
			}
			catch (Exception)
			{
				return null;
			}
			return ret;
		}
	}
}
