using System;

namespace jp.co.mivolix.upos.core.v1_12_0001.check.scan
{
/// <summary>
/// スキャンエラーの文字列クラス
/// </summary>
public class ScanErrorStringConst {
	// スキャン中エラー
	public const String ERROR_STR_SCANNING			= "Under scanning.";
	// 事前スキャンエラー
	public const String ERROR_STR_PRESCAN_FAILED			= "Failed prescanning.";
	// スキャン実行をできない状態
	public const String ERROR_STR_INVALID_SCAN_MODE		= "Scanning cannot be executed under the current condition.";
	// スキャナ情報取得失敗
	public const String ERROR_STR_INFORMATION_RESPONSE	= "Failed to obtain the information.";
}
}
