// Core v1_14_0001T1 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/BaseCheckHealth.cs).
using System.Windows.Forms;
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
/// <summary>
/// CheckHealth共通インタフェース
/// </summary>
	public interface BaseCheckHealth
	{
/// <summary>
/// ダイアログボックスのテキストフィールドに表示するタイトルを設定します。
/// </summary>
/// <param name="strTitle">タイトル文字列</param>
		void SetTitle(string strTitle);

/// <summary>
/// アクションボタンの表示テキストを設定します。
/// </summary>
/// <param name="strTitle">アクションボタンの表示テキスト</param>
		void SetActionButtonText(string strTitle);

/// <summary>
/// ダイアログボックステキストフィールドに表示するメッセージを設定します。
/// </summary>
/// <param name="strMessage">設定メッセージ</param>
		void SetMessage(string strMessage);

/// <summary>
/// ダイアログボックステキストフィールドに表示する追加メッセージを設定します。
/// </summary>
/// <param name="strText">テキストフィールドに表示する文字列</param>
		void SetTextField(string strText);

/// <summary>
/// アクションボタン押下による事象発生ボタンの可視性を設定します。 
/// </summary>
/// <param name="bVisible">可視状態指定Bool値</param>
		void SetActionButtonVisible(bool bVisible);

/// <summary>
/// CheckHealthメソッドにより事象発生ボタン押下による返信文字列に設定された文字列を返します。
/// </summary>
/// <returns>返信文字列</returns>
		String GetResultString();

/// <summary>
/// 例外の授受を行います。
/// </summary>
/// <returns>例外オブジェクト</returns>
		Exception GetException();

/// <summary>
/// CheckHealthメソッド実行中にエラーが発生した場合に外部アプリケーションよりエラーで終了することを通知を設定します。
/// </summary>
/// <param name="objException">例外オブジェクト</param>
		void SetError(Exception objException);

/// <summary>
/// 外部アプリケーション表示用非モーダルダイアログを表示します。
/// </summary>
		void ShowHealthDialog();

/// <summary>
/// 外部アプリケーション表示用非モーダルダイアログを非表示にし、終了処理を行います。
/// </summary>
		void DestroyDialog();

/// <summary>
/// ダイアログボックス、実行中プロセスの非表示を行います。
/// </summary>
		void SetComplete();

/// <summary>
/// 通常コールバックの追加
/// </summary>
/// <param name="callback">コールバックオブジェクト</param>
		void AddActionCallback(CheckHealthCallback callback);

/// <summary>
/// コールバックの削除
/// </summary>
		void RemoveActionCallback();
	}
}
