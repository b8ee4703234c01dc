namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// Shared constants for device parameter positions, font slots, slide-show directions, window
	/// numbers and image types.
	/// </summary>
	public class DisplayServiceConst
	{
		/// <summary>
		/// デバイス固有のパラメータなしのｺﾏﾝﾄﾞ
		/// </summary>
		public const int PARAM_SINGLE	= 0;
		/// <summary>
		/// デバイス固有のパラメータのチェック失敗
		/// </summary>
		public const int PARAM_UNKWOUN = -1;
		/// <summary>
		/// デバイス固有のパラメータの1番目
		/// </summary>
		public const int PARAM_FIRST	= 1;					
		/// <summary>
		/// デバイス固有のパラメータの2番目
		/// </summary>
		public const int PARAM_SECOND	= 2;					
		/// <summary>
		/// デバイス固有のパラメータの3番目
		/// </summary>
		public const int PARAM_THIRD	= 3;					
		/// <summary>
		/// デバイス固有のパラメータの4番目
		/// </summary>
		public const int PARAM_FOURTH	= 4;					
		/// <summary>
		/// デバイス固有のパラメータの5番目
		/// </summary>
		public const int PARAM_FIFTH	= 5;					
		/// <summary>
		/// デバイス固有のパラメータの6番目
		/// </summary>
		public const int PARAM_SIXTH	= 6;					

		/// <summary>
		/// FontA
		/// </summary>
		public const int FONT_TYPE_A = 0;
		/// <summary>
		/// FontB
		/// </summary>
		public const int FONT_TYPE_B = 1;
		/// <summary>
		/// SlideShowウインドウ移動方向：Horizontal
		/// </summary>
		public const int DIRECTION_HORIZONTAL = 1;
		/// <summary>
		/// SlideShowウインドウ移動方向：Vertical
		/// </summary>
		public const int DIRECTION_VERTICAL = 2;
		/// <summary>
		/// SlideShowウインドウ移動方向：All
		/// </summary>
		public const int DIRECTION_ALL = 3;
		/// <summary>
		/// 見えないウインドウの番号
		/// </summary>
		public const int NOT_CREATE_WINDOW = -1;
		/// <summary>
		/// 画像の型判断なしコード
		/// </summary>
		public const int IMG_TYPE_UNKNOWN = 0;
		/// <summary>
		/// 画像の型判断BITMAPコード
		/// </summary>
		public const int IMG_TYPE_BITMAP = 1;
		/// <summary>
		/// 画像の型判断JPEGコード
		/// </summary>
		public const int IMG_TYPE_JPEG = 2;
		/// <summary>
		/// 画像の型判断GIFコード
		/// </summary>
		public const int IMG_TYPE_GIF = 3;
		/// <summary>
		/// 画像の型判断PNGコード
		/// </summary>
		public const int IMG_TYPE_PNG = 4;

	}
}
