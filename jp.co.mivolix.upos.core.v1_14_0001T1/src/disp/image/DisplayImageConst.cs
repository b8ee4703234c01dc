namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.image
{
	/// <summary>表示画像で利用する定数</summary>
	public class DisplayImageConst
	{
		
		/// <summary>画像の横幅を元画像のままとする指定</summary>
		public const int IMAGE_WIDTH_ASIS = - 11;
		/// <summary>表示ハンドラの配置(左寄せ）</summary>
		public const int IMAGE_ALIGNMENT_LEFT = - 1;
		/// <summary>表示ハンドラの配置(中央合わせ）</summary>
		public const int IMAGE_ALIGNMENT_CENTER = - 2;
		/// <summary>表示ハンドラの配置(右寄せ）</summary>
		public const int IMAGE_ALIGNMENT_RIGHT = - 3;
		/// <summary>表示ハンドラの配置(上寄せ）（縦)</summary>
		public const int IMAGE_ALIGNMENT_TOP = - 1;
		/// <summary>表示ハンドラの配置(下寄せ）</summary>
		public const int IMAGE_ALIGNMENT_BOTTOM = - 3;
		
		//外字登録情報のステータスエラー番号
		
		/// <summary>E_NOEXIST 登録しようとしたBitmapファイルが存在しない</summary>
		public const int IMAGE_E_NOEXIST = 1;
		/// <summary>E_TOOBIG  登録できないサイズです</summary>
		public const int IMAGE_E_TOOBIG = 2;
		/// <summary>E_BADFORMAT  不正なファイル</summary>
		public const int IMAGE_E_BADFORMAT = 3;
		/// <summary>E_BUFFER_FULL  デバイスの予約領域がいっぱい</summary>
		public const int IMAGE_E_BUFFER_FULL = 4;
		
		/// <summary> 幅が指定された値が規定のサイズ外の値だった</summary>
		public const int IMAGE_E_BAD_PARAM_WIDTH = 11;
		
		//表示画像の番号
		/// <summary>表示画像の登録画像番号の起算値</summary>
		public const int IMAGE_DISPLAYBMP_BASENO = 256;
	}
}
