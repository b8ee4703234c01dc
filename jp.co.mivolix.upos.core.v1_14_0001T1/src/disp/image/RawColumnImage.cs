/*
 * Image command handler for display images. It builds its result only from the first image array,
 * through the GetData method it inherits from ColumnImage.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.image
{
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
	
	/// <summary>RawColumnImageデータ生成クラス</summary>
	public class RawColumnImage:jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ColumnImage, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.BaseImageCommand10
	{
		/// <summary>設定画像データ、コマンド設定値、横展開情報からイメージコマンドデータを生成して返す。</summary>
		/// <param name="byteArray">設定画像データ
		/// </param>
		/// <param name="imageCommandStruct">コマンド設定値
		/// </param>
		/// <param name="sidewayPrintImageStruct">横展開情報
		/// </param>
		/// <returns> イメージコマンド
		/// </returns>
		/// <since> 1.0
		/// </since>
		public override byte[] GetImageCommand(byte[][] byteArray, byte[][] byteArray1, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageCommandStruct imageCommandStruct, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			
			// The second array, the command settings and the sideways information are not used;
			// all of byteArray, from index 0 to its length, goes to GetData.
			return GetData(byteArray, 0, byteArray.Length);
		}
	}
}
