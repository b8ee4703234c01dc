/*
 * Maps a symbology number to the name of a GS1 data-creator class and builds that class by
 * reflection through its parameterless constructor. When no class name was chosen, or building the
 * class fails, it falls back to the base factory's Create.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	using System;
	using jp.co.mivolix.upos.core.v1_11_0002;

	/// <summary>
	/// GS1印字コードを作るファクトリクラス
	/// </summary>
	public class GS1_ImpactCodeFactory:CodeFactory
	{
		/// <summary>
		/// GS1印字コードファクトリクラスのコンストラクタ
		/// </summary>
		public GS1_ImpactCodeFactory() :base()
		{
		}

		/// <summary>
		/// シンボロジーからクラスの生成
		/// </summary>
		/// <param name="iSymbologyType">シンボロジー</param>
		/// <remarks>印字クラスを作る。
		/// 作成できなかった場合は、
		/// 基底のファクトリクラスで作成した結果が戻り値。
		/// </remarks>
		public override BaseCode Create(int iSymbologyType)
		{
			String			className = null;
			BaseCode		parserObj;

			// Only the ten listed values choose a class; any other value leaves className null.
			switch (iSymbologyType)
			{
				case 120:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataCreator";
					break;
				case 131:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataCreator";
					break;
				case 132:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataCreator";
					break;
				case 133:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataStackedCreator";
					break;
				case 134:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataStackedCreator";
					break;
				case 506:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataCreator";
					break;
				case 507:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataCreator";
					break;
				case 508:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataStackedCreator";
					break;
				case 509:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataStackedCreator";
					break;
				case 510:
					className = "jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.GS1DataStackedCreator";
					break;
			}
			
			try
			{
				// Type.GetType(null) throws ArgumentNullException, and a name that cannot be
				// resolved returns null, which then throws at GetConstructor; both of these, like
				// any constructor failure, land in the catch below.
				parserObj = (BaseCode)Type.GetType(className).GetConstructor(Type.EmptyTypes).Invoke(new object[0]);
			}
			catch (Exception) 
			{
				BaseCode wobjParserObj = null;
				// Whatever the base factory returns or throws becomes the outcome of this method.
				wobjParserObj = base.Create(iSymbologyType);
				parserObj = wobjParserObj;
			}
			return parserObj;
		}
	}
}
