namespace jp.co.mivolix.upos.core.v1_14_0001m.micr
{
	/// <summary> エラー文が格納されているクラス
	/// </summary>
	public class MICRErrorStringConst
	{
		//CheckReader

		public MICRErrorStringConst():base()
		{
		}
		/// <summary>データが不正です</summary>
		public const string ERROR_STR_MICR_BADDATA = "Unrecognized characters in the check!!";
		/// <summary> 磁気ウェーブフォームが検出できませんでした</summary>
		public const string ERROR_STR_MICR_NODATA = "Magnetic Wave Form not detected!!";
		/// <summary>券面サイズが不正です</summary>
		public const string ERROR_STR_MICR_BADSIZE = "Invalid check size!!";
		/// <summary>紙詰まりが発生しました</summary>
		public const string ERROR_STR_MICR_JAM = "Paper jam error!!";
		/// <summary>チェックディジットエラーです</summary>
		public const string ERROR_STR_MICR_CHECKDIGIT = "Check digit error!!";
		/// <summary>カバーが開いています</summary>
		public const string ERROR_STR_MICR_COVER_OPEN = "The cover is open.";
		/// <summary>券面がありません</summary>
		public const string ERROR_STR_MICR_NOCHECK = "Check paper is not inserted.";
		/// <summary>券面があります</summary>
		public const string ERROR_STR_MICR_CHECK = "A form is being inserted.";
		/// <summary>現在の状態では、クリーニングを実行できません。</summary>
		public const string ERROR_STR_CLEANING = "Cleaning cannot be executed under the current condition.";
	}
}
