using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.nv
{
	/// <summary>
	/// NVImageで使用する定数定義
	/// </summary>
	public class NVImageConst
	{
		/// <summary>
		/// Every member is a constant, so there is nothing to set up here. NV_MAX_KEYCODE is the
		/// square of the per-byte count, 95 * 95 = 9025 key codes over two bytes. The string
		/// constants are item names for the stored logo list, so renaming one changes what is
		/// written and looked up under that name.
		/// </summary>
		public NVImageConst()
		{
		}

		/// <summary>
		/// 登録可能なアイテム数
		/// </summary>
		public const int NV_REGISTORY_MAX = 9;

		/// <summary>
		/// 登録可能なデータ件数(最大KeyCode数/1byte)
		/// </summary>
		public const int NV_MAX_KEYCODE_PER_BYTE = 95;

		/// <summary>
		/// 登録可能なデータ件数(最大KeyCode数/2byte)
		/// </summary>
		public const int NV_MAX_KEYCODE = NV_MAX_KEYCODE_PER_BYTE *
			NV_MAX_KEYCODE_PER_BYTE;

		/// <summary>
		/// レベル１登録用(LV1)
		/// </summary>
		public const int NV_REGISTORY_LEVEL1 = 1;

		/// <summary>
		/// レベル２登録用(LV2)
		/// </summary>
		public const int NV_REGISTORY_LEVEL2 = 2;

		/// <summary>
		/// レベル３登録用(LV3)
		/// </summary>
		public const int NV_REGISTORY_LEVEL3 = 3;



		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、ヘッダパス保管用
		/// </summary>
		public const String NV_MASTAR_NAME = "NVInfo";

		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、リスト更新時間保管用
		/// </summary>
		public const String NV_UPDATE_TIME = "UpdateTime";

		/// <summary>
		/// NVINFO項目.
		/// 論理名保管用
		/// </summary>
		public const String NV_KEY_DEVICE_NAME = "LogicalName";

		/// <summary>
		/// NVINFO項目.
		/// ファイル名保管用
		/// </summary>
		public const String NV_KEY_FILE_NAME = "FileName";

		/// <summary>
		/// NVINFO項目.
		/// ファイルの大きさ保管用
		/// </summary>
		public const String NV_KEY_FILE_SIZE = "FileSize";

		/// <summary>
		/// NVINFO項目.
		/// TimeStampの取得値
		/// </summary>
		public const String NV_KEY_TIME_STAMP = "TimeStamp";

		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、画像の幅保管用
		/// </summary>
		public const String NV_KEY_IMAGE_WIDTH = "ImageWidth";

		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、画像の高さ保管用
		/// </summary>
		public const String NV_KEY_IMAGE_HEIGHT = "ImageHeight";

		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、印字DPI保管用
		/// </summary>
		public const String NV_KEY_PRINTING_DPI = "PrintingDPI";

		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、画像の色数保管用
		/// </summary>
		public const String NV_KEY_USED_COLOR = "UsedColor";

		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、画像の色削減方式保管用
		/// </summary>
		public const String NV_KEY_REDUCING_COLOR_TYPE = "ReducingColorType";

		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、画像の印字位置保管用
		/// </summary>
		public const String NV_KEY_ALIGNMENT = "Alignment";

		/// <summary>
		/// NVINFO項目.
		/// リストファイル用、画像のチェックサム保管用
		/// </summary>
		public const String NV_KEY_CHECK_SUM = "CheckSum";

		/// <summary>
		/// NVINFO項目.
		/// KeyCode保管用
		/// </summary>
		public const String NV_KEY_KEYCODE = "KeyCode";
	}
}
