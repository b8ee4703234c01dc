/*
 * Holds the integer codes that the printer-state classes store, validate and compare. The groups
 * cover power, errors, paper, ink cartridges, battery, labels and the peeler,
 * slip/MICR/check-scanner modes, notify bit flags, event kinds, ink color indexes and
 * power-reporting levels. Every member is a const int, so C# copies each value into any assembly
 * that references it at compile time; a renumbered value reaches those callers only after they are
 * rebuilt. Many PTR_STATE_ and MIVOLIX_EX_ names share one number (PTR_STATE_ERROR_CUTTER and
 * MIVOLIX_EX_ERROR_CUTTER are both 5002), so either name matches the same status.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	///<summary>プリンタスイッチクラスが使用する定数を集めたクラス<br></br>
	///各種定数</summary>
	public class PrinterStateConst
	{
		///<summary>ステータスの状態不明を表す値(-1)</summary>
		public const int PTR_STATE_UNKNOWN = - 1;
		
		///<summary>ステータスの状態正常を表す値(0)</summary>
		public const int PTR_STATE_OK = 0;
		
		///<summary>状態値を返却するときの偽を表す値(0)</summary>
		public const int PTR_STATE_FALSE = 0;
		
		///<summary>状態値を返却するときの真を表す値(1)</summary>
		public const int PTR_STATE_TRUE = 1;
		
		///<summary>保留状態の優先順位の値</summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_CHECKSCANNER = 1;
		/// <summary>
		/// The four priority values run 1, 2, 3, 4 with no gaps, from CHECKSCANNER up to OTHER. A
		/// plain numeric comparison therefore ranks them in that order. These numbers also coincide
		/// with codes in other groups: 1 is PTR_STATE_POWER_ON and PTR_STATE_TRUE, and 2 is
		/// PTR_STATE_PAPER_EMPTY. A bare int alone cannot show which group it belongs to, so the
		/// field or parameter that carries it has to fix its meaning.
		/// </summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_PRINTER = 2;
		/// <summary>
		/// MICR takes 3, which equals MIVOLIX_EX_SLIP_BUSY and PTR_STATE_SLIP_PAPER_EMPTY.
		/// </summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_MICR = 3;
		/// <summary>
		/// OTHER takes 4, the highest priority value; it equals PTR_STATE_SLIP_NO_SENSOR and
		/// PTR_STATE_BATTERY_NOTIFY's bit, PTR_STATE_NOTIFY_BATTERY.
		/// </summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_OTHER = 4;
		
		///<summary>電源状態値の正常を表す値(0)</summary>
		public const int PTR_STATE_POWER_READY = 0;
		///<summary>電池状態値を表す値(1210)</summary>
		public const int PTR_STATE_BATTERY_NEAR_MIDDLE = 1210;
		///<summary>電池状態値を表す値(1211)</summary>
		public const int PTR_STATE_BATTERY_NEAR_LOW = 1211;
		///<summary>電池状態値を表す値(1212)</summary>
		public const int PTR_STATE_BATTERY_LOW = 1212;
		///<summary>電池残量検知モードの1を表す値(0)</summary>
		public const int PTR_STATE_BATTERY_MODE_MODE1 = 0;
		///<summary>電池残量検知モードの2を表す値(1)</summary>
		public const int PTR_STATE_BATTERY_MODE_MODE2 = 1;
		
		///<summary>電源状態値'ON LINE'を表す値(2001)</summary>
		public const int PTR_STATE_POWER_ONLINE = 2001;
		///<summary>電源状態値'OFF'を表す値(2002)</summary>
		public const int PTR_STATE_POWER_OFF = 2002;
		///<summary>電源状態値'OFF'を表す値(2002)</summary>
		public const int MIVOLIX_EX_POWER_OFF = 2002;
		///<summary>拡張エラーコードの失敗を表す値(111)</summary>
		public const int MIVOLIX_EX_FAILURE = 111;
		///<summary>電源状態値'OFF LINE'を表す値(2003)</summary>
		public const int PTR_STATE_POWER_OFFLINE = 2003;
		///<summary>電源状態値'OFF LINE'を表す値(2003)</summary>
		public const int MIVOLIX_EX_POWER_OFFLINE = 2003;
		///<summary>電源状態値'OFF OFF LINE'を表す値(2004)</summary>
		public const int PTR_STATE_POWER_OFF_OFFLINE = 2004;
		///<summary>電源状態値'OFF OFF LINE'を表す値(2004)</summary>
		public const int MIVOLIX_EX_POWER_OFF_OFFLINE = 2004;
		///<summary>電源通知値'ON'を表す値(1)</summary>
		public const int PTR_STATE_POWER_ON = 1;
		
		///<summary>エラー状態値の正常を表す値(0)</summary>
		public const int PTR_STATE_ERROR_NONE = 0;
		///<summary>エラー状態値の「カッター」を表す値(5002)</summary>
		public const int PTR_STATE_ERROR_CUTTER = 5002;
		///<summary>エラー状態値の「カッター」を表す値(5002)</summary>
		public const int MIVOLIX_EX_ERROR_CUTTER = 5002;
		///<summary>エラー状態値の「印字機構」を表す値(5003)</summary>
		public const int PTR_STATE_ERROR_MECHANICAL = 5003;
		///<summary>エラー状態値の「印字機構」を表す値(5003)</summary>
		public const int MIVOLIX_EX_ERROR_MECHANICAL = 5003;
		///<summary>エラー状態値の「軽度エラー」を表す値(5004)</summary>
		public const int PTR_STATE_ERROR_AUTO_RECOVERABLE = 5004;
		///<summary>エラー状態値の「軽度エラー」を表す値(5004)</summary>
		public const int MIVOLIX_EX_ERROR_AUTO_RECOVERABLE = 5004;
		///<summary>エラー状態値の「回復不能エラー」を表す値(5001)</summary>
		public const int PTR_STATE_ERROR_UNRECOVERABLE = 5001;
		///<summary>エラー状態値の「回復不能エラー」を表す値(5001)</summary>
		public const int MIVOLIX_EX_ERROR_UNRECOVERABLE = 5001;
		
		///<summary>用紙状態値の正常を表す値(0)</summary>
		public const int PTR_STATE_PAPER_OK = PTR_STATE_OK;
		///<summary>用紙状態値の「同紙切れ間近」を表す値(1)</summary>
		public const int PTR_STATE_PAPER_NEAR_END = 1;
		///<summary>用紙状態値の「用紙切れ」を表す値(2)</summary>
		public const int PTR_STATE_PAPER_EMPTY = 2;
		///<summary>用紙状態値の「用紙切れ」を表す値(202)</summary>
		public const int MIVOLIX_EX_JRN_EMPTY = 202;
		///<summary>用紙状態値の「用紙切れ」を表す値(203)</summary>
		public const int MIVOLIX_EX_REC_EMPTY = 203;
		///<summary>用紙状態値の「用紙切れ」を表す値(204)</summary>
		public const int MIVOLIX_EX_SLP_EMPTY = 204;
		
		///<summary>カートリッジクリーニング、カートリッジの状態値の正常を表す値(0)</summary>
		public const int PTR_STATE_INK_CARTRIDGE_OK = 0;
		///<summary>カートリッジの状態値の「カートリッジ切れ間近」を表す値(1011)</summary>
		public const int PTR_STATE_INK_CARTRIDGE_NEAR_END = 1011;
		///<summary>カートリッジクリーニング状態値の「クリーニング中」を表す値(1012)</summary>
		public const int PTR_STATE_INK_CARTRIDGE_CLEANING = 1012;
		///<summary>カートリッジクリーニング状態値の「クリーニング中」を表す値(210)</summary>
		public const int MIVOLIX_EX_JRN_HEAD_CLEANING = 210;
		///<summary>カートリッジクリーニング状態値の「クリーニング中」を表す値(213)</summary>
		public const int MIVOLIX_EX_REC_HEAD_CLEANING = 213;
		///<summary>カートリッジクリーニング状態値の「クリーニング中」を表す値(216)</summary>
		public const int MIVOLIX_EX_SLP_HEAD_CLEANING = 216;
		///<summary>カートリッジの状態値の「カートリッジ切れ」を表す値(1013)</summary>
		public const int PTR_STATE_INK_CARTRIDGE_EMPTY = 1013;
		///<summary>カートリッジの状態値の「カートリッジ切れ」を表す値(209)</summary>
		public const int MIVOLIX_EX_JRN_CARTRIDGE_EMPTY = 209;
		///<summary>カートリッジの状態値の「カートリッジ切れ」を表す値(212)</summary>
		public const int MIVOLIX_EX_REC_CARTRIDGE_EMPTY = 212;
		///<summary>カートリッジの状態値の「カートリッジ切れ」を表す値(215)</summary>
		public const int MIVOLIX_EX_SLP_CARTRIDGE_EMPTY = 215;
		///<summary>カートリッジの状態値の「カートリッジ未装着」を表す値(1014)</summary>
		public const int PTR_STATE_INK_CARTRIDGE_REMOVE = 1014;
		///<summary>カートリッジの状態値の「カートリッジ未装着」を表す値(208)</summary>
		public const int MIVOLIX_EX_JRN_CARTRIDGE_REMOVED = 208;
		///<summary>カートリッジの状態値の「カートリッジ未装着」を表す値(211)</summary>
		public const int MIVOLIX_EX_REC_CARTRIDGE_REMOVED = 211;
		///<summary>カートリッジの状態値の「カートリッジ未装着」を表す値(214)</summary>
		public const int MIVOLIX_EX_SLP_CARTRIDGE_REMOVED = 214;
		
		///<summary>電源:AC電源状態値</summary>
		public const int PTR_STATE_POWER_SUPPLY_AC = 1015;
		///<summary>電源:電池駆動状態値</summary>
		public const int PTR_STATE_POWER_SUPPLY_BATTERY = 1016;
		
		///<summary>電池残量状態値:100%</summary>
		public const int PTR_STATE_BATTERY_FULL = PTR_STATE_OK;
		///<summary>電池残量状態値:50%</summary>
		public const int PTR_STATE_BATTERY_MIDDLE = 1017;
		///<summary>電池残量状態値:10%</summary>
		public const int PTR_STATE_BATTERY_NEAR_EMPTY = 1018;
		///<summary>電池残量状態値:0%</summary>
		public const int PTR_STATE_BATTERY_CLOSE_EMPTY = 1019;
		///<summary>電池残量状態値:電池未装着</summary>
		public const int PTR_STATE_BATTERY_REMOVED = 1020;
		///<summary>電池残量状態値:電池装着</summary>
		public const int PTR_STATE_BATTERY_MOUNTED = 1021;
		
		///<summary>用紙状態値の「ラベル紙截断り」を表す値(1022)</summary>
		public const int PTR_STATE_LABEL_JAM = 1022;
		///<summary>用紙状態値の「ラベル紙截断り」を表す値(1022)</summary>
		public const int MIVOLIX_EX_STATE_LABEL_JAM = 1022;
		///<summary>用紙状態値の「ラベル紙剥がし待ち中」を表す値(1023)</summary>
		public const int PTR_STATE_LABEL_REMOVAL = 1023;
		///<summary>用紙状態値の「ラベル紙剥がし待ち中」を表す値(1023)</summary>
		public const int MIVOLIX_EX_STATE_LABEL_REMOVAL = 1023;
		///<summary>用紙状態値の「FEEDボタン押下待ち中」を表す値(1024)</summary>
		public const int PTR_STATE_BUTTON_OPERATION = 1024;
		///<summary>用紙状態値の「FEEDボタン押下待ち中」を表す値(1024)</summary>
		public const int MIVOLIX_EX_STATE_BUTTON_OPERATION = 1024;
		///<summary>剥離状態値の「正常」を表す値(1025)</summary>
		public const int PTR_STATE_PEELER_OK = 1025;
		///<summary>剥離状態値の「ラベル切れ」を表す値(1026)</summary>
		public const int PTR_STATE_PEELER_EMPTY = 1026;
		///<summary>剥離状態値の「ラベル剥がし待ち＋FEEDボタン押下待ち」を表す値(1027)</summary>
		public const int PTR_STATE_LABEL_REMOVE_BUTTON = 1027;
		///<summary>ペーパータッチ有状態値の「ペーパータッチセンサ有り」を表す値(0)</summary>
		public const int PTR_STATE_PAPER_TAKEN_SENSOR_EXIST = 0;
		///<summary>ペーパータッチ有状態値の「ペーパータッチセンサ無し」を表す値(1)</summary>
		public const int PTR_STATE_PAPER_TAKEN_SENSOR_NOT_EXIST = 1;
		
		///<summary>モード不明を表す値(-1)</summary>
		public const int PTR_STATE_UNKNOWN_MODE = - 1;
		///<summary>「モード未選択」を表す値(1100)</summary>
		public const int PTR_STATE_UNSELECTED_MODE = 1100;
		///<summary>「他モード印刷中」を表す値(1101)</summary>
		public const int PTR_STATE_ANOTHER_MODE = 1101;
		
		///<summary>伝票印刷モードの状態値の「伝票挿入待ち中」を表す値(1110)</summary>
		public const int PTR_STATE_SLIP_WAIT_INSERTION_MODE = 1110;
		///<summary>伝票印刷モードの状態値の「伝票挿入完了」を表す値(1111)</summary>
		public const int PTR_STATE_SLIP_INSERTED_MODE = 1111;
		///<summary>伝票印刷モードの状態値の「伝票紙引き込み中」を表す値(1112)</summary>
		public const int PTR_STATE_SLIP_LOADING_MODE = 1112;
		///<summary>伝票印刷モードの状態値の「伝票紙印刷中」を表す値(1113)</summary>
		public const int PTR_STATE_SLIP_SELECTED_MODE = 1113;
		///<summary>伝票印刷モードの状態値の「伝票紙排出中」を表す値(1114)</summary>
		public const int PTR_STATE_SLIP_EJECT_MODE = 1114;
		///<summary>伝票印刷モードの状態値の「伝票紙剥がし待ち中」を表す値(1115)</summary>
		public const int PTR_STATE_SLIP_WAITING_REMOVAL_MODE = 1115;
		///<summary>伝票印刷モードの状態値の「印字面切換中」を表す値(1116)</summary>
		public const int PTR_STATE_SLIP_CHANGING_SIDE_MODE = 1116;
		
		///<summary>MICRモードの状態値の「印字挿入待ち中」を表す値(1120)</summary>
		public const int PTR_STATE_MICR_WAIT_INSERTION_MODE = 1120;
		///<summary>MICRモードの状態値の「印字挿入完了」を表す値(1121)</summary>
		public const int PTR_STATE_MICR_INSERTED_MODE = 1121;
		///<summary>MICRモードの状態値の「初期化中」を表す値(1122)</summary>
		public const int PTR_STATE_MICR_INITIALIZE_MODE = 1122;
		///<summary>MICRモードの状態値の「選択中」を表す値(1123)</summary>
		public const int PTR_STATE_MICR_SELECTED_MODE = 1123;
		///<summary>MICRモードの状態値の「検証印刷中」を表す値(1124)</summary>
		public const int PTR_STATE_MICR_VALIDATE_PRINT_MODE = 1124;
		///<summary>MICRモードの状態値の「排出中」を表す値(1125)</summary>
		public const int PTR_STATE_MICR_EJECT_MODE = 1125;
		///<summary>MICRモードの状態値の「取り出し待ち中」を表す値(1126)</summary>
		public const int PTR_STATE_MICR_WAITING_REMOVAL_MODE = 1126;
		
		///<summary>CheckScannerモードの状態値の「文書・カード挿入待ち中を表す値(1130)</summary>
		public const int PTR_STATE_CHECK_WAIT_INSERTION_MODE = 1130;
		///<summary>CheckScannerモードの状態値の「文書・カード挿入完了」を表す値(1131)</summary>
		public const int PTR_STATE_CHECK_INSERTED_MODE = 1131;
		///<summary>CheckScannerモードの状態値の「文書引き込みOR書き込み中」を表す値(1132)</summary>
		public const int PTR_STATE_CHECK_SELECTED_MODE = 1132;
		///<summary>CheckScannerモードの状態値の「カード前読み取り中」を表す値(1133)</summary>
		public const int PTR_STATE_CHECK_PRESCAN_MODE = 1133;
		///<summary>CheckScannerモードの状態値の「文書排出中」を表す値(1134)</summary>
		public const int PTR_STATE_CHECK_EJECT_MODE = 1134;
		///<summary>CheckScannerモードの状態値の「文書取り出し待ち中」を表す値(1135)</summary>
		public const int PTR_STATE_CHECK_WAITING_REMOVAL_MODE = 1135;
		///<summary>ステーションOFFline中を表す値(1136)</summary>
		public const int MIVOLIX_STATE_STATION_OFFLINE = 1136;
		///<summary>ステーションOFFline中を表す値(1137)</summary>
		public const int MIVOLIX_EX_STATION_OFFLINE = 1137;
		
		/// <summary>伝票紙の印刷面が「SIDE1」であることを表す値(1)</summary>
		public const int PTR_STATE_SLIP_SIDE1 = 1;
		/// <summary>伝票紙の印刷面が「SIDE2」であることを表す値(2)</summary>
		public const int PTR_STATE_SLIP_SIDE2 = 2;
		/// <summary>伝票紙の状態で「用紙切れ」を表す値(3)</summary>
		public const int PTR_STATE_SLIP_PAPER_EMPTY = 3;
		/// <summary>伝票紙の状態で「センサー無し」を表す値(4)</summary>
		public const int PTR_STATE_SLIP_NO_SENSOR = 4;
		/// <summary>伝票紙の状態で「ノンセンサー用紙引き抜き」を表す値(5)</summary>
		public const int PTR_STATE_SLIP_PAPER_PULLOUT = 5;
		
		///	<summary>チェックスキャナモードメソッド実行の状態で「Checkモード」を表す値(1)</summary>
		public const int PTR_STATE_CHECK_CHECK_MODE = 1;
		///	<summary>チェックスキャナモードメソッド実行の状態で「Cardモード」を表す値(2)</summary>
		public const int PTR_STATE_CHECK_CARD_MODE = 2;
		
		///	<summary>用紙状態変化開始で「文書の挿入した瞬間」を表す値(1)</summary>
		public const int PTR_STATE_FORM_BEGIN_INSERTION = 1;
		///	<summary>用紙状態変化開始で「文書挿入後のセンサーを抜けた瞬間」を表す値(2)</summary>
		public const int PTR_STATE_FORM_END_INSERTION = 2;
		///	<summary>用紙状態変化開始で「文書排出直後」を表す値(3)</summary>
		public const int PTR_STATE_FORM_BEGIN_REMOVAL = 3;
		///	<summary>用紙状態変化開始で「文書排出後の文書が抜けた瞬間」を表す値(4)</summary>
		public const int PTR_STATE_FORM_END_REMOVAL = 4;
		///	<summary>用紙状態変化開始で「印字面の変更しようとした瞬間」を表す値(5)</summary>
		public const int PTR_STATE_FORM_CHANGE_PRINT_SIDE = 5;
		///	<summary>用紙状態変化開始で「ビットマップ設定」を表す値(6)</summary>
		public const int PTR_STATE_FORM_SET_BITMAP = 6;
		
		///<summary>通知なしを表す値</summary>
		public const int PTR_STATE_NOTIFY_NONE = 0;
		///<summary>電源状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_POWER = 1;
		///<summary>消耗品状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_CARTRIDGE = 2;
		///<summary>電池状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_BATTERY = 4;
		///<summary>カバー状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_COVER = 8;
		///<summary>用紙状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_PAPER = 16;
		///<summary>伝票印刷面状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_SLIP_SIDE = 32;
		///<summary>伝票引き抜き状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_SLIP_PULLOUT = 64;
		///<summary>エラー状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_ERROR = 128;
		///<summary>ラベル状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_LABEL = 256;
		///<summary>ペーパータッチセンサ状態通知を行っていることを表す値(ビット単位)</summary>
		public const int PTR_STATE_NOTIFY_PAPER_TAKEN_SENSOR_STATUS = 512;
		
		///<summary>Feed 待ちモードメソッド実行の状態エラーを表す値(1)</summary>
		public const int MIVOLIX_EX_INVALID_MODE = 1;
		///<summary>Feedで無印字可能メソッド実行の状態エラーを表す値(2)</summary>
		public const int MIVOLIX_EX_SLIP_UNPRINTABLE = 2;
		///<summary>伝票印刷開始実行の状態エラーを表す値(3)</summary>
		public const int MIVOLIX_EX_SLIP_BUSY = 3;
		
		///<summary>ASB的ステータス送信OFFline状態値を表す値(0)</summary>
		public const int MIVOLIX_EX_ASB_OFFLINE = 0;
		///<summary>Clear実行中状態値を表す値(5011)</summary>
		public const int MIVOLIX_EX_CLEAR = 5011;
		///<summary>Power状態で「Init実行中を表す値(5010)</summary>
		public const int MIVOLIX_EX_INIT = 5010;
		///<summary>ファームアップ中を表す値(5013)</summary>
		public const int MIVOLIX_EX_FIRMWARE_UPDATING = 5013;
		///<summary>ファームアップ中を表す値(5014)</summary>
		public const int MIVOLIX_EX_FIRMWARE_PROCESS = 5014;
		
		///<summary>装置固有を表す値(-1)</summary>
		public const int MIVOLIX_EX_PECULIAR = -1;
		///<summary>不明を表す値(-2)</summary>
		public const int MIVOLIX_EX_UNKNOWN = - 2;
		///<summary>PrinterStatusの状態でStatusUpdateイベントを表す値(1)</summary>
		public const int PTR_STATE_EVENT_STATUSUPDATE = 1;
		///<summary>PrinterStatusの状態でSpicificsイベントを表す値(2)</summary>
		public const int PTR_STATE_EVENT_SPECIFICS = 2;
		///<summary>PrinterStatusの状態でErrorイベントを表す値(3)</summary>
		public const int PTR_STATE_EVENT_ERROR = 3;
		///<summary>PrinterStatusの状態でLabelイベントを表す値(4)</summary>
		public const int PTR_STATE_EVENT_LABEL = 4;
		///<summary>ペーパータッチセンサ状態でTakenSensorイベントを表す値(5)</summary>
		public const int PTR_STATE_EVENT_TAKEN_SENSOR = 5;
		
		///<summary>1色インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_1ST = 0;
		///<summary>2色目インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_2ND = 1;
		///<summary>3色目インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_3RD = 2;
		///<summary>4色目インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_4TH = 3;
		///<summary>5色目インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_5TH = 4;
		///<summary>6色目インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_6TH = 5;
		///<summary>7色目インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_7TH = 6;
		///<summary>8色目インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_8TH = 7;
		///<summary>9色目インク向け定数</summary>
		public const int PTR_STATE_INK_CARTRIDGE_9TH = 8;
		///<summary>最大数ここから9＝PTR_STATE_INK_CARTRIDGE_9TH +1</summary>
		public const int PTR_STATE_INK_CARTRIDGE_MAX = 9;
		
		///<summary>電源ステータス報告のレベルに関する定義(0:なし)</summary>
		public const int PTR_STATE_POWER_REPORTING_NONE = 0;
		///<summary>電源ステータス報告のレベルに関する定義(1:Standard)</summary>
		public const int PTR_STATE_POWER_REPORTING_STANDARD = 1;
		///<summary>電源ステータス報告のレベルに関する定義(2:Advanced)</summary>
		public const int PTR_STATE_POWER_REPORTING_ADVANCED = 2;
		// Check scanner states and modes that core v1_14_0001's check scanners name (values: the literals core
		// v1_12_0001's TM-H6000III check scanner uses at the same places).
		public const int PTR_CS_IN_PRESCAN = 1131;
		/// <summary>
		/// PTR_CS_IN_PRESCAN (1131) and PTR_CS_SCANNING (1132) carry the same numbers as
		/// PTR_STATE_CHECK_INSERTED_MODE and PTR_STATE_CHECK_SELECTED_MODE. Because of that, both
		/// names are among the values PrinterStatePropStruct.SetSlipSelect accepts, and a stored
		/// slip-select value equal to either one also equals the matching check-mode constant.
		/// </summary>
		public const int PTR_CS_SCANNING = 1132;
		/// <summary>
		/// 1133 equals PTR_STATE_CHECK_PRESCAN_MODE. SetSlipSelect's switch does not list 1133, so
		/// passing this name or that one there throws IllegalParameterException(1004). Its only
		/// other accepted non-listed value is PTR_STATE_UNKNOWN_MODE (-1), which skips the switch
		/// entirely.
		/// </summary>
		public const int PTR_CS_PRESCANNING = 1133;
		/// <summary>
		/// 1 is shared with PTR_STATE_CHECK_CHECK_MODE, PTR_STATE_TRUE, PTR_STATE_POWER_ON,
		/// PTR_STATE_NOTIFY_POWER, PTR_STATE_SLIP_SIDE1 and several others. A C# switch cannot hold
		/// two case labels whose constant values are equal, so any one switch can name only one of
		/// these.
		/// </summary>
		public const int PTR_CM_PRINTING = 1;
		/// <summary>
		/// 2 is shared with PTR_STATE_SLIP_SIDE2, PTR_STATE_PAPER_EMPTY, PTR_STATE_CHECK_CARD_MODE
		/// and PTR_STATE_NOTIFY_CARTRIDGE. Comparisons that mix these names cannot tell them apart.
		/// </summary>
		public const int PTR_TP_TRANSITION_REVERSE = 2;
		
		/// <summary>
		/// The class holds only const members, which are read through the type name, so an instance
		/// carries no state. The NOTIFY flags are distinct powers of two from 1 to 512 and combine
		/// with OR: POWER|PAPER = 1|16 = 17, and (mask &amp; 16) != 0 tests the paper bit. Ink
		/// indexes run 0 to 8, and PTR_STATE_INK_CARTRIDGE_MAX (9) is their count, so an array of
		/// that length has one slot per color. Several names are 0 (PTR_STATE_OK, PAPER_OK,
		/// BATTERY_FULL, ERROR_NONE, POWER_READY, INK_CARTRIDGE_OK, FALSE, NOTIFY_NONE); a field
		/// still at its default 0 therefore already reads as each of these.
		/// </summary>
		public PrinterStateConst()
		{
		}
	}
}
