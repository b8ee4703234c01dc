/*
 * A modal Windows Forms dialog for an interactive health check: the command button runs a
 * registered callback, which receives the dialog itself. The dialog then records whether that run
 * completed or raised a PosControlException. The constructor builds four controls, and the Set
 * methods write to them. Those Set methods do nothing once DestroyUI has cleared the fields. The
 * result string starts as "Canceled" and turns to "Complete" after a run returns normally, and
 * GetException keeps the last caught error.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_12_0002
{
	/// <summary>
	/// CheckHealthダイアログクラス
	/// </summary>
	public class CommonCheckHealthDialog : Form, BaseCheckHealth
	{
		/// <summary>
		/// コマンドボタン
		/// </summary>
		protected Button m_buttonCommand = null;
		/// <summary>
		/// 終了ボタン
		/// </summary>
		protected Button m_buttonClose = null;
		/// <summary>
		/// ステータス表示パネル
		/// </summary>

		protected TextBox m_textField =null;

		/// <summary>
		/// メッセージ表示パネル
		/// </summary>
		protected Label m_labelMessage = null;

		/// <summary>
		/// Only one callback is held; AddActionCallback keeps the first one until
		/// RemoveActionCallback clears it.
		/// </summary>
		protected CheckHealthCallback m_callbackAction = null;
		protected Exception m_objException = null;
		/// <summary>
		/// Stays "Canceled" if no run of the command button finishes normally before the dialog
		/// closes.
		/// </summary>
		protected String m_strResultString = "Canceled";

		/// <summary>
		/// コンポーネントの表示
		/// </summary>
		/// <param name="owner"></param>
		public CommonCheckHealthDialog( Form owner ) : this()
		{
			Owner = owner;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CommonCheckHealthDialog() {
			// CreateUI is virtual, so a subclass override runs here, before the subclass
			// constructor body.
			CreateUI();
		}

		/// <summary>
		/// コンポーネントの作成
		/// </summary>
		protected virtual void CreateUI() {
			
			// コンポーネントの表示
			this.InitializeComponent();

		}

		/// <summary>
		/// コンポーネントの表示
		/// </summary>
		private void InitializeComponent()
		{
			//フォームのサイズ
			this.Size = new System.Drawing.Size( 320, 150 );

			//フォームのボーダースタイル
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;

			// 「Exit」ボタンを生成
			m_buttonClose = new Button();
			m_buttonClose.Text = "Close";
			m_buttonClose.DialogResult = DialogResult.OK;
			m_buttonClose.Size = new System.Drawing.Size( 100, 30 );	//Exitボタン大きさを設定
			m_buttonClose.Location = new System.Drawing.Point( 205, 5 );//Exitボタン位置を設定

			// 「Command」ボタンを生成
			m_buttonCommand = new Button();
			m_buttonCommand.Text = "OK";
			m_buttonCommand.Size = new System.Drawing.Size( 100, 30 );
			m_buttonCommand.Location = new System.Drawing.Point( 205, 40 );
			m_buttonCommand.Click += new EventHandler(ActionPerformed);

			//StatusPanelを生成
			m_textField = new TextBox();
			m_textField.Size = new System.Drawing.Size(300, 30);		//StatusPanel大きさを設定
			m_textField.Location = new System.Drawing.Point(5, 95);	//StatusPanel位置を設定
			m_textField.ReadOnly = true;

			//MessagePanelを生成
			m_labelMessage = new Label();
			m_labelMessage.Size = new System.Drawing.Size(300, 15);		//MessagePanel大きさを設定
			m_labelMessage.Location = new System.Drawing.Point(5, 75);	//MessagePanel位置を設定

			// ボタンを表示
			this.Controls.Add(m_buttonClose);
			this.Controls.Add(m_buttonCommand);
			this.Controls.Add(m_textField);
			this.Controls.Add(m_labelMessage);

			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}

		/// <summary>
		/// コンポーネントの破棄
		/// </summary>
		protected virtual void DestroyUI() {

			// Each control is detached and its field nulled, after which the Set methods and
			// ActionPerformed do nothing.
			if (m_buttonClose != null) {
				this.Controls.Remove(m_buttonClose);
				m_buttonClose = null;
			}
			if (m_buttonCommand != null) {
				this.Controls.Remove(m_buttonCommand);
				// Removing with a new delegate instance works because delegates compare equal by
				// target and method.
				m_buttonCommand.Click -= new EventHandler(ActionPerformed);
				m_buttonCommand = null;
			}
			if (m_textField != null) {
				this.Controls.Remove(m_textField);
				m_textField = null;
			}
			if (m_labelMessage != null) {
				this.Controls.Remove(m_labelMessage);
				m_labelMessage = null;
			}
		}

		/// <summary>
		/// コマンドボタンのタイトルを設定
		/// </summary>
		/// <param name="strTitle">コマンドボタンに表示する文字列</param>
		public virtual void SetActionButtonText(String strTitle) {
			if (m_buttonCommand != null) {
				m_buttonCommand.Text = strTitle;
			}
		}

		/// <summary>
		/// メッセージを表示
		/// </summary>
		/// <param name="strMessage">メッセージ表示パネルに表示する文字列</param>
		public virtual void SetMessage(String strMessage) {
			if (m_labelMessage != null) {
				m_labelMessage.Text = strMessage;
			}
		}

		/// <summary>
		/// ステータスを表示
		/// </summary>
		/// <param name="strText">ステータス表示パネルに表示する文字列</param>
		public virtual void SetTextField(String strText) {
			if (m_textField != null) {
				m_textField.Text = strText;
			}
		}

		/// <summary>
		/// ActionButtonを表示
		/// </summary>
		/// <param name="bVisible">コマンドボタンの表示/非表示</param>
		public virtual void SetActionButtonVisible(bool bVisible) {
			if (m_buttonCommand != null) {
				m_buttonCommand.Visible = bVisible;
				// NotifyDefault gives the button the default-button look when shown, and Select
				// moves focus to it.
				m_buttonCommand.NotifyDefault(bVisible);
				m_buttonCommand.Select();
			}
		}
		
		/// <summary>
		/// タイトルバーのタイトルを設定
		/// </summary>
		/// <param name="strTitle">タイトルバーに表示する文字列</param>
		public void SetTitle(String strTitle) {
			this.Text = strTitle;
		}

		/// <summary>
		/// 終了方法を取得
		/// </summary>
		/// <returns>終了方法（Complete/Cancel)</returns>
		public virtual String GetResultString() {
			return m_strResultString;
		}

		/// <summary>
		/// 例外を取得
		/// </summary>
		/// <returns>発生したException</returns>
		public virtual Exception GetException() {
			return m_objException;
		}

		/// <summary>
		/// エラーを設定
		/// </summary>
		/// <param name="objException">Exception.</param>
		public virtual void SetError(Exception objException) {
			// A null exception leaves the message, the status text and the stored exception
			// unchanged.
			if (objException == null)
			{
				return;
			}

			String strMessage = null;

			//例外クラスがPosControlExceptionのインスタンスならば
			if (objException is PosControlException) {
				// The enum's name is appended, so ErrorCode Failure gives "Interactive HCheck:
				// Error Code -Failure".
				strMessage = "Interactive HCheck: Error Code -";
				strMessage += ((PosControlException) objException).ErrorCode;
			}
			else {
				strMessage = "Interactive HCheck: Not PosControlException";
			}
			SetMessage(strMessage);
			SetTextField(objException.Message);

			m_objException = objException;
		}

		/// <summary>
		/// 表示する
		/// </summary>
		public virtual void ShowHealthDialog() {
			this.ShowDialog();
		}


		/// <summary>
		/// 消滅する
		/// </summary>
		public virtual void DestroyDialog() {
			this.DestroyUI();
		}


		/// <summary>
		/// 実行を完了する
		/// </summary>
		public virtual void SetComplete() {
			SetMessage("Complete");
			// Clearing the stored exception makes GetException reflect only the latest successful
			// run.
			m_strResultString = "Complete";
			m_objException = null;
		}

		/// <summary>
		/// イベントリスナーを追加する
		/// </summary>
		/// <param name="callback"></param>
		public virtual void AddActionCallback(CheckHealthCallback callback) {
			// A second call while a callback is set is ignored.
			if (m_callbackAction == null) {
				m_callbackAction = callback;
			}
		}

		/// <summary>
		/// イベントリスナーを削除する
		/// </summary>
		public virtual void RemoveActionCallback() {
			m_callbackAction = null;
		}

		/// <summary>
		/// ボタンイベント
		/// </summary>
		/// <param name="event_sender"></param>
		/// <param name="actionEvent"></param>
		public virtual void ActionPerformed(Object event_sender, EventArgs actionEvent) {
			if (event_sender is Button) {
				Button objButton = (Button) event_sender;

				// Only the command button runs the check; the Close button ends the modal dialog
				// through its DialogResult.
				if (objButton.Equals(m_buttonCommand)) {

					// Both buttons stay disabled while the callback runs, so the check cannot be
					// restarted or the dialog closed mid-run.
					m_buttonCommand.Enabled = false;
					m_buttonClose.Enabled = false;

					try
					{
						SetTextField("");
						m_objException = null;

						if (m_callbackAction != null) {
							// The callback may update this dialog's message and status text; a
							// PosControlException it throws skips SetComplete.
							m_callbackAction.ActionCheckHealthInteractive(this);
						}
						else {
							Console.Error.WriteLine("CommonCheckHealthDialog : Callback interface is null.");
						}
						// Also reached when no callback is set, so such a run still counts as
						// complete.
						SetComplete();
					}
					catch (PosControlException e)
					{
						SetError(e);		// Exception の onError 実行
					}

					m_buttonCommand.Enabled = true;
					m_buttonClose.Enabled = true;
					m_buttonCommand.Select();
				}
			}
		}
	}
}
