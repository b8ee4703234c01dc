namespace jp.co.mivolix.upos.core.v1_14_0001.disp
{
	/// <summary>
	/// DM-Dモデルで使用する定数を管理するクラス
	/// </summary>
	/// *****************************************************************************
	public class DisplayServiceConst
	{
		#region 公開定数
		/// <summary>シングル</summary> 
		public const int PARAM_SINGLE = 0;
		/// <summary>不明</summary> 
		public const int PARAM_UNKWOUN = -1;
		/// <summary>1個目</summary> 
		public const int PARAM_FIRST = 1;
		/// <summary>2個目</summary> 
		public const int PARAM_SECOND = 2;
		/// <summary>3個目</summary> 
		public const int PARAM_THIRD = 3;
		/// <summary>4個目</summary> 
		public const int PARAM_FOURTH = 4;
		/// <summary>5個目</summary> 
		public const int PARAM_FIFTH = 5;
		/// <summary>6個目</summary> 
		public const int PARAM_SIXTH = 6;

		/// <summary>フォントA</summary> 
		public const int FONT_TYPE_A = 0;
		/// <summary>フォントB</summary> 
		public const int FONT_TYPE_B = 1;

		/// <summary>水平方向</summary> 
		public const int DIRECTION_HORIZONTAL = 1;
		/// <summary> 垂直方向</summary> 
		public const int DIRECTION_VERTICAL = 2;
		/// <summary>水平垂直方向</summary> 
		public const int DIRECTION_ALL = 3;

		/// <summary>作成不可のウィンドウ位置（行数が５行以上ならば作成できない）</summary>
		public const int NOT_CREATE_WINDOW = -1;
		
		/// <summary>イメージタイプ</summary>
		/// <remarks>不明</remarks> 
		public const int IMG_TYPE_UNKNOWN = 0;
		/// <summary>イメージタイプ</summary>
		/// <remarks>ビットマップ</remarks> 
		public const int IMG_TYPE_BITMAP = 1;
		/// <summary>イメージタイプ</summary>
		/// <remarks>JPEG</remarks> 
		public const int IMG_TYPE_JPEG = 2;
		/// <summary>イメージタイプ</summary>
		/// <remarks>GIF</remarks> 
		public const int IMG_TYPE_GIF = 3;
		/// <summary>イメージタイプ</summary>
		/// <remarks>PNG</remarks> 
		public const int IMG_TYPE_PNG = 4;
		#endregion
	}
}
