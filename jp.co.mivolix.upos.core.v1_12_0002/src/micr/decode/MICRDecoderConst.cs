using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.micr.decode
{
	//********************************************************************
	//   概   要：MICRデコードで使われる定数を定義するクラス
	//********************************************************************
	
	/// <summary>MICRデコードで使われる定数</summary>
	public class MICRDecoderConst
	{
		// デコーダー設定。
		// 本設定は、デコード時に認識・データ返却を行わないものを指定する。
		
		/// <summary>無条件。設定を行わない。</summary>
		public const int SETTING_NONE = 0x00;
		
		/// <summary>スペース文字のデコード失敗、もしくは de スペース処理を行う。</summary>
		public const int SETTING_DELETE_SPACE = 0x01;
		
		/// <summary>BAR 文字のデコード失敗、もしくは de Bar 処理を行う。</summary>
		public const int SETTING_DELETE_BAR = 0x02;
		
		// ビットチェック設定。
		// 電子チェックデジットチェック設定。
		// プロパティ「CheckDigitCondition」と併せて用いられる。
		
		/// <summary>電子チェックデジットチェック無効。</summary>
		public const int DIGIT_CHECK_DISABLE = 0;
		
		/// <summary>電子チェックデジットチェック有効。</summary>
		public const int DIGIT_CHECK_ENABLE = 1;
		
		
		/// <summary>リーダー読み取り結果</summary>
		/// <remarks>
		/// <br>電子チェックデジットチェック 以外の原因でリーダーにて情報を読み取れなかった時に設定される情報。</br>
		/// </remarks>
		public const int ERROR_DIGIT = 0x01;
		/// <summary>
		/// ERROR_DIGIT, ERROR_PARAM and ERROR_DATA are sequential codes, not bit flags, unlike the
		/// SETTING_ values, which can be combined.
		/// </summary>
		public const int ERROR_PARAM = 0x02;
		public const int ERROR_DATA = 0x03;
		
	}
}
