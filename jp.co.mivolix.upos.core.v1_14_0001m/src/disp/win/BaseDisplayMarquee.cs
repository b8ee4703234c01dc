using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
namespace jp.co.mivolix.upos.core.v1_14_0001m.disp.win
{
	/// <summary>
	/// マーキーディスプレイ 表示制御機能インターフェイス
	/// </summary>
	public interface BaseDisplayMarquee
	{
		/// <summary>
		/// コマンド送信メソッド
		/// </summary>
		/// <returns>応答バイト列</returns>
		byte[] GetOutputCommand();

		/// <summary>
		/// 次表示のデータ設定
		/// </summary>
		void CreateNextOutputData();

		/// <summary>
		/// マーキー表示形態 設定
		/// </summary>
		/// <param name="iMarqueeType">マーキー表示形態</param>
		void SetMarqueeType(int iMarqueeType);

		/// <summary>
		/// 流れ方向設定メソッド
		/// </summary>
		/// <param name="iFormat">流れ方向</param>
		void SetMarqueeFormat(int iFormat);

		/// <summary>
		/// 表示End状態の取得
		/// </summary>
		/// <returns>False:End状態 True:End以外</returns>
		bool IsEndFlag();

		/// <summary>
		/// TextDisplayDataのgetter
		/// </summary>
		/// <returns>TextDisplayData</returns>
		TextDisplayData GetTextDisplayData();

		/// <summary>
		/// TextDisplayDataのsetter
		/// </summary>
		/// <param name="objTextDisplayData">TextDisplayDataオブジェクト</param>
		void SetTextDisplayData(
			TextDisplayData objTextDisplayData);

		/// <summary>
		/// CapWindowStructのsetter
		/// </summary>
		/// <param name="objCapWindowStruct">CapWindowStruct構造体</param>
		void SetCapWindowStruct(
			CapWindowStruct objCapWindowStruct);

		/// <summary>
		/// プロパティのsetter
		/// </summary>
		/// <param name="iAttribute">設定するプロパティ値</param>
		void SetAttribute(int iAttribute);

		/// <summary>
		/// プロパティのgetter
		/// </summary>
		/// <returns>プロパティ値</returns>
		int GetAttribute();

		/// <summary>
		/// Refreshコマンド作成
		/// </summary>
		void CreateRefreshCommand();
	}	
}
