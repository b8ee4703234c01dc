namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	///<summary>プリンタスイッチクラスが使用するエラー文字列定数を集めたクラス<br></br></summary>
	public class PrinterStateErrorStringConst
	{
		/// <summary>エラー文字列 機器の電源がOFF</summary>
		public const string ERROR_STR_POWER_OFF = "The power supply of the device is off.";
		/// <summary>エラー文字列 機器がオフライン</summary>
		public const string ERROR_STR_OFFLINE = "The device is offline.";
		/// <summary>エラー文字列 機器のカバーがオープン</summary>
		public const string ERROR_STR_COVER_OPEN = "The cover is open.";
		/// <summary>エラー文字列 用紙送り中</summary>
		public const string ERROR_STR_PAPER_FEED = "Under paper feeding.";
		/// <summary>エラー文字列 軽度エラー</summary>
		public const string ERROR_STR_AUTO_RECOVERABLE = "Auto-recoverable error.";
		/// <summary>エラー文字列 カッターエラー</summary>
		public const string ERROR_STR_CUTTER = "Cutter error.";
		/// <summary>エラー文字列 印字機構エラー</summary>
		public const string ERROR_STR_MECHANICAL = "Mechanical error.";
		/// <summary>エラー文字列 回復不能なエラー</summary>
		public const string ERROR_STR_UNRECOVERABLE = "Unrecoverble error.";
		
		/// <summary>エラー文字列 ヘッドクリーニング中</summary>
		public const string ERROR_STR_INK_CARTRIDGE_CLEANING = "Ink head is under cleaning.";
		/// <summary>エラー文字列 カートリッジ切れ</summary>
		public const string ERROR_STR_INK_CARTRIDGE_EMPTY = "Replace Ink cartridge.";
		/// <summary>エラー文字列 カートリッジ未装着</summary>
		public const string ERROR_STR_INK_CARTRIDGE_REMOVE = "Ink cartridge is not mounted.";
		
		/// <summary>エラー文字列 用紙切れ</summary>
		public const string ERROR_STR_JRN_EMPTY = "Out of journal form.";
		/// <summary>エラー文字列 用紙切れ</summary>
		public const string ERROR_STR_REC_EMPTY = "Out of receipt form.";
		/// <summary>エラー文字列 用紙切れ</summary>
		public const string ERROR_STR_SLP_EMPTY = "Out of slip form";
		
		/// <summary>印刷エラー文字列 ロールモード中</summary>
		public const string ERROR_STR_ROLL_MODE = "Roll paper is selected.";
		/// <summary>印刷エラー文字列 スリップモード中</summary>
		public const string ERROR_STR_SLIP_MODE = "Slip mode is selected.";
		/// <summary>印刷エラー文字列 検証印刷中</summary>
		public const string ERROR_STR_VALIDATION_MODE = "Validation mode is selected.";
		/// <summary>印刷エラー文字列 Slipモードに設定されていない</summary>
		public const string ERROR_STR_UNSLIP_MODE = "Slip mode is not selected.";
		/// <summary>印刷エラー文字列 MICR動作中</summary>
		public const string ERROR_STR_MICR_MODE = "Under MICR mode operation.";
		/// <summary>印刷エラー文字列 CheckScanner動作中</summary>
		public const string ERROR_STR_CHECK_MODE = "Under CheckScanner mode operation.";
		/// <summary>印刷エラー文字列 印字面の印刷禁止</summary>
		public const string ERROR_STR_CHANGE_MODE = "Switching the print side.";
		
		/// <summary>[転送ロジック]エラー文字列 転送ロジックがデータ送信中にエラー発生</summary>
		public const string ERROR_STR_TRANSMIT_ERROR = "An Error occured while transmitting data";

		/// <summary>エラー文字列 伝票紙が挿入されていない</summary>
		public const string ERROR_STR_NOT_INSERT_FORM = "Slip form is not inserted.";
		/// <summary>エラー文字列 文書が挿入されていない</summary>
		public const string ERROR_STR_NOT_INSERT_CHECK = "Check paper is not inserted.";
		/// <summary>エラー文字列 カードが挿入されていない</summary>
		public const string ERROR_STR_NOT_INSERT_CARD = "Card is not inserted.";
		
		/// <summary>エラー文字列 挿入待ち状態</summary>
		public const string ERROR_STR_INSERT_MODE = "Waiting for the completion of a form insertion.";
		/// <summary>エラー文字列 排出待ち状態</summary>
		public const string ERROR_STR_REMOVE_MODE = "Waiting for the completion of a form removal.";
		/// <summary>エラー文字列 伝票紙挿入待ち状態</summary>
		public const string ERROR_STR_INSERT_SLIP_MODE = "Waiting for the completion of a slip form insertion.";
		/// <summary>エラー文字列 MICR伝票紙挿入待ち状態</summary>
		public const string ERROR_STR_INSERT_MICR_MODE = "Waiting for the completion of a form insertion for MICR operation.";
		/// <summary>エラー文字列 文書挿入待ち状態</summary>
		public const string ERROR_STR_INSERT_CHECK_MODE = "Waiting for the completion of a check paper insertion.";
		/// <summary>エラー文字列 カード挿入待ち状態</summary>
		public const string ERROR_STR_INSERT_CARD_MODE = "Waiting for the completion of a card insertion.";

		/// <summary>エラー文字列 伝票紙排出待ち状態</summary>
		public const string ERROR_STR_REMOVE_SLIP_MODE = "Waiting for the completion of a slip form removal.";
		/// <summary>エラー文字列 MICR伝票紙排出待ち状態</summary>
		public const string ERROR_STR_REMOVE_MICR_MODE = "Waiting for the completion of a form removal for MICR operation.";
		/// <summary>エラー文字列 文書排出待ち状態</summary>
		public const string ERROR_STR_REMOVE_CHECK_MODE = "Waiting for the completion of a check paper removal.";
		/// <summary>エラー文字列 カード排出待ち状態</summary>
		public const string ERROR_STR_REMOVE_CARD_MODE = "Waiting for the completion of a card removal.";

		/// <summary>非同期動作中</summary>
		public const string ERROR_STR_ASYNC_MODE = "Under asynchronous output.";
		
		/// <summary>プリンタ内部のデータ削除中</summary>
		public const string ERROR_STR_STATE_CLEAR = "Deleting the data within the printer.";
		
		/// <summary>ASB未取得</summary>
		public const string ERROR_STR_NO_ASB = "ASB had not been acquired.";

		/// <summary>プリンタ初期化中</summary>
		public const string ERROR_STR_INIT_PRINTER = "The printer is currently being initialized.";
		
		/// <summary>エラー文字列 ラベル紙剥がし待ち状態</summary>
		public const string ERROR_STR_LABEL_REMOVAL = "Waiting for the label form removal.";
		
		/// <summary>エラー文字列 ラべル紙截断り状態</summary>
		public const string ERROR_STR_LABEL_JAM = "The printer is jammed with a label form";
		
		/// <summary>エラー文字列 FEEDボタン押下待ち中</summary>
		public const string ERROR_STR_BUTTON_OPERATION = "Waiting for the \"Feed\" button to be pressed.";
		
		/// <summary>エラー文字列 ラベル紙剥がし待ち＋FEEDボタン押下待ち中</summary>
		public const string ERROR_STR_REMOVE_BUTTON = "Waiting for the label form removal and \"Feed\" button to be pressed.";

		/// <summary>機器の電源がOFF、またはオフライン</summary>
		public const string ERROR_STR_POWER_OFF_OFFLINE = "The power supply of the printer is off or the printer is offline.";
		
		// 2005/01/21 2.3A switch(追加) Start -->
		/// <summary>ファームアップ実行中</summary>
		public const string ERROR_STR_FIRMWARE_UPDATING = "Rewriting the firmware.";
		/// <summary>段ゾクファームアップ中</summary>
		public const string ERROR_STR_FIRMWARE_PROCESS = "The printer is executing firmware process.";
		// 2005/01/21 2.3A switch(追加) End <--
		
		public PrinterStateErrorStringConst()
		{
		}
	}
}
