using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
namespace jp.co.mivolix.upos.core.v1_14_0001m.disp.win
{
	using System.Collections;

	/// <summary>
	/// テレタイプディスプレイ 表示制御機能インターフェイス
	/// </summary>
	public interface BaseDisplayTeletype
    {
		/// <summary>
		/// BufferしているOutputCommandのgetter
		/// </summary>
		/// <returns>OutputCommand配列</returns>
		byte[] GetOutputCommand();

		/// <summary>
		/// 表示用データ作成（内容はClass別に判断）
		/// </summary>
		void CreateNextOutputData();

		/// <summary>
		/// TextDisplayDataのgetter
		/// </summary>
		/// <returns>TextDisplayData</returns>
		TextDisplayData GetTextDisplayData();

		/// <summary>
		/// vTeletypeData(ArrayList)のgetter。
		/// 表示を終える度に消します。
		/// </summary>
		/// <returns>vTeletypeData</returns>
		ArrayList GetTeletypeData();

		/// <summary>
		/// 表示が終わったかを返すメソッド
		/// </summary>
		/// <returns>False:End状態</returns>
		bool IsEndFlag();

		/// <summary>
		/// TextDisplayDataのsetter
		/// </summary>
		/// <param name="objDisplayTextData">TextDisplayDataオブジェクト</param>
		void SetTextDisplayData(
			TextDisplayData objDisplayTextData);

		/// <summary>
		/// カーソル位置設定メソッド。発生したイベントをここで取る
		/// </summary>
		/// <param name="iCursorRow">カーソル位置Row</param>
		/// <param name="iCursorColumn">カーソル位置Column</param>
		void SetCursorPosition(
			int iCursorRow,
			int iCursorColumn);

		/// <summary>
		/// CapWindowStructのsetter
		/// </summary>
		/// <param name="objCapWindowStruct">CapWindowStruct構造体</param>
		void SetCapWindowStruct(
			CapWindowStruct objCapWindowStruct);

		/// <summary>
		/// テレタイプデータをセットする
		/// </summary>
		/// <param name="vTeletypeData">テレタイプデータ</param>
		void SetTeletypeData(ArrayList vTeletypeData);

		/// <summary>
		/// 表示を終了した時に使用、WindowStruct初期化
		/// </summary>
		void CompleteOutput();

		/// <summary>
		/// 全てのデータを出力する
		/// </summary>
		/// <returns>出力データ</returns>
		byte[] CreateAllOutputData();

		/// <summary>
		/// プロパティValueを設定するメソッド
		/// </summary>
		/// <param name="iAttribute">設定するプロパティ値</param>
		void SetAttribute(
			int iAttribute);

		/// <summary>
		/// プロパティValueを返すメソッド
		/// </summary>
		/// <returns>プロパティ値</returns>
		int GetAttribute();

		/// <summary>
		/// Getter
		/// </summary>
		/// <returns>属性</returns>
		int GetTeletypeAttribute();

		/// <summary>
		/// オブジェクトの解放
		/// </summary>
		void DeleteInstance();

		/// <summary>
		/// Teletypeエラー発生通知イベント発生
		/// </summary>
		event TeletypeNotifyHandler TeletypeNotifyEvent;
	}
}
