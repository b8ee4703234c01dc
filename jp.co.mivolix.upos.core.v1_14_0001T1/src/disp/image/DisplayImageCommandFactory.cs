/*
 * Supplies the image command handler the converter uses for display images: Create returns a new
 * RawColumnImage whatever the command type.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.image
{
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
	
	/// <summary>画像データコマンド生成クラス</summary>
	public class DisplayImageCommandFactory : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageCommandFactory
	{
		/// <summary>登録されたコマンド種別に合わせて、処理クラスを作成して返す。</summary>
		/// <param name="iCommandType">コマンド種別
		/// </param>
		/// <returns> コマンドハンドリングインスタンス
		/// </returns>
		/// <since> 1.0
		/// </since>
		public override BaseImageCommand10 Create(int iCommandType)
		{
			
			return new RawColumnImage();
		}
	}
}
