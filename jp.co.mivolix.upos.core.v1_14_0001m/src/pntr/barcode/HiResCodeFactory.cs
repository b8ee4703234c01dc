/*
 * Maps a symbology type number to the fully qualified name of a barcode class and builds a fresh
 * instance of it by reflection through its public parameterless constructor. Every listed
 * one-dimensional type shares HiResCodeCreator, while each two-dimensional type gets its own
 * class. Unlisted numbers, and any failure to resolve or construct the type, yield null rather
 * than an exception, so callers must check the result.
 */
using System;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class HiResCodeFactory : CodeFactory
	{
		/// <summary>
		/// 対応するバーコードインスタンスを作成するメソッド
		/// </summary>
		/// <parameter name="iSymbologyType">作成したいバーコードのシンボロジタイプ</parameter>
		/// <returns>要求のあったシンボロジタイプのバーコードオブジェクトを参照するBaseCode変数に格納して返す。</returns>
		public override BaseCode Create(int iSymbologyType)
		{
			BaseCode ret;
			string   className;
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
					className = "jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.HiResCodeCreator"; break;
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
				default: return null;
			}
			try
			{
				// Type.GetType with a name that is not assembly-qualified looks only in the
				// calling assembly and the core library; an unresolved name returns null, and the
				// resulting NullReferenceException is caught below.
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
