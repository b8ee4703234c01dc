using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	/// <summary>
	/// スキャナサービスで使用するエラー文字定数
	/// </summary>
	public class ScanErrorStringConst
	{
		/// <summary>
		/// スキャン中です
		/// </summary>
		public const string ERROR_STR_SCANNING = "Under scanning.";
		
		/// <summary>
		///プリスキャン不正です
		/// </summary>
		public const string ERROR_STR_PRESCAN_FAILED = "Failed prescanning.";
		
		/// <summary>
		/// 現在の状態ではScanningメソッドを実行できません
		/// </summary>
		public const string ERROR_STR_INVALID_SCAN_MODE = "Scanning cannot be executed under the current condition.";
		
		/// <summary>
		/// 情報の取得に失敗しました
		/// </summary>
		public const string ERROR_STR_INFORMATION_RESPONSE = "Failed to obtain the information.";
	}
}
