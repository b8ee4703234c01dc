/*
 * Changes the inherited initialization to a fixed status-function list and a single setting
 * command. It disables both paper-handling steps, so paper ejection and width are neither read nor
 * written. CheckDetailInformation replaces the list after the base check, adding 0x41 to 0x44 when
 * the flag is true.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.upos.pntr.init
{
	// Ｔ８１初期化クラス
	public class T81_Initialization : T88IV_Initialization
	{
		// コンストラクタ
		public T81_Initialization() : base()
		{
		}

		// プリンタ初期化情報内容初期化
		protected override void InitializeObject(int iPortType)
		{
			// 機能項目
			base.InitializeObject(iPortType);

			// 各種プロパティチェック
			m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
													0x02,		// ステータス返送(プリンタステータス要求)
													0x03,		// 装着ステータス要求
													0x45,		// 装着ステータスの自動返送
													0x71 };		// 消電通知自動設定対応コマンド要求

			// 初期化コマンド
			m_abySettingCommand = new byte [][]	{
												new byte[] {0x1D, 0x50, 0xb4, 0xb4, 0x1B, 0x63, 0x34, 0x00 }};
		}

		/// <summary>
		/// Runs after the base so its list wins; a false flag gives the same five codes as
		/// InitializeObject.
		/// </summary>
		public override void CheckDetailInformation(bool bFlag)
		{
			base.CheckDetailInformation(bFlag);

			if (bFlag)
			{
				m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
														0x02,		// ステータス返送(プリンタステータス要求)
														0x03,		// 装着ステータス要求
														0x41,		// ユーザ設定フォントの自動返送
														0x42,		// ユーザ設定フォント有無の自動返送
														0x43,		// 漢字フォント有無の自動返送
														0x44,		// 文字装飾フォントの自動返送
														0x45,		// 装着ステータスの自動返送
														0x71 };		// 消電通知自動設定対応コマンド要求
			}
			else
			{
				m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
														0x02,		// ステータス返送(プリンタステータス要求)
														0x03,		// 装着ステータス要求
														0x45,		// 装着ステータスの自動返送
														0x71 };		// 消電通知自動設定対応コマンド要求
			}
		}

		// Ｔ８１／Ｔ８２／Ｔ８３ユーザ設定チェック
		// guidがnullで、呼ばれる。
		protected override void CheckUserSetting()
		{
			// 排紙と用紙幅コマンドは取得しない
		}

		protected override byte[] CreateOtherUserSettingCommand()
		{
			// 取得した排紙、用紙幅情報を書き込むコマンドを発行しない
			return new byte[] {};
		}
	}
}
