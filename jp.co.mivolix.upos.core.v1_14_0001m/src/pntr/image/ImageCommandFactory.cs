/*
 * Maps a command type number to a new image command object on each call, and returns null for
 * unknown types.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	public class ImageCommandFactory
	{
		/// <summary>
		/// 印刷命令を生成します。
		/// </summary>
		/// <param name="iCommandType">コマンド種</param>
		///
		/// <returns>印刷命令</returns>
		public virtual BaseImageCommand10 Create(int iCommandType)
		{
			switch (iCommandType)
			{
				case 1 :
					return new ColumnImage();
				case 2 :
					return new RasterImage();
				case 17 :
					return new VerticalColumnImage();
				case 33 :
					return new GraphColumnImage();
				case 34 :
					return new GraphRasterImage();
				case 257 :
					return new DownloadColumnImage();
				// Each download graphic class serves two types, which it turns into different
				// letters: 'T' and 'D' for the column class, 'S' and 'C' for the raster class.
				case 289 :
				case 801 :
					return new DownloadGraphColumnImage();
				case 290 :
				case 802 :
					return new DownloadGraphRasterImage();
				default :
					return null;
			}
		}
	}
}
