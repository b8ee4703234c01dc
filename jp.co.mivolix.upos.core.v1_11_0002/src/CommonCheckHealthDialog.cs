/*
 * Runs an interactive health check in a small fixed-size modal dialog. Pressing the action button
 * clears the text field and calls the registered callback with the dialog itself. It then shows
 * "Complete", or, if the callback throws a PosControlException, that error's code and message.
 * Callers set texts and the callback, call ShowHealthDialog, read GetResultString and
 * GetException, then call DestroyDialog, after which each setter that checks its control for null
 * does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002
{
	/**
	 * @brief	common dialog-box to request for self-diagnosis
	 * 
	 * Coherent with StandardCheckHealth API<BR>
	 */
	public class CommonCheckHealthDialog : Form, BaseCheckHealth
	{
		/// <summary>
		/// Only SetComplete changes this, so closing the dialog without a run that returns normally
		/// leaves "Canceled"; SetError does not touch it.
		/// </summary>
		protected string m_strResultString = "Canceled";

		protected Button    m_buttonCommand = null;
		protected Button    m_buttonClose   = null;

		protected TextBox   m_textField     = null;
		protected Label     m_labelMessage  = null;

		/// <summary>
		/// Holds at most one callback: AddActionCallback ignores a second one until
		/// RemoveActionCallback clears this.
		/// </summary>
		protected CheckHealthCallback m_callbackAction = null;
		/// <summary>
		/// Recorded by SetError, and cleared both at the start of each run and by SetComplete.
		/// </summary>
		protected Exception m_objException = null;
		
		#region コンストラクタ
		
		public CommonCheckHealthDialog(Form owner)
			: this()
		{
			this.Owner = owner;
		}
		
		public CommonCheckHealthDialog()
		{
			//ダイアログのUIを作成ーー
			CreateUI();
		}
		#endregion
		
		#region UI構築
		
		/// <summary>
		/// ダイアログのUIを作成
		/// </summary>
		protected virtual void CreateUI()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// 画面のレイアウト作成
		/// </summary>
		private void InitializeComponent()
		{
			//ダイアログボックスのサイズーー
			this.Size       = new Size(320, 150);
			
			//変更禁止のタイトルバーー
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			
			//〔Closeボタン〕ーー
			this.m_buttonClose = new Button();
			this.m_buttonClose.Text = "Close";
			this.m_buttonClose.DialogResult = DialogResult.OK;
			this.m_buttonClose.Size = new Size(100,30);
			this.m_buttonClose.Location = new Point(205,5);
			
			//〔確認ボタン〕ーー
			this.m_buttonCommand = new Button();
			this.m_buttonCommand.Text = "OK";
			this.m_buttonCommand.Size = new Size(100,30);
			this.m_buttonCommand.Location = new Point(205,40);
			this.m_buttonCommand.Click += new EventHandler(ActionPerformed);
			
			//〔結果表示テキスト入力フィールド〕ーー
			this.m_textField = new TextBox();
			this.m_textField.Size = new Size(300,30);
			this.m_textField.Location = new Point(5,95);
			this.m_textField.ReadOnly = true;

			//〔メッセージ表示テキスト〕ーー
			this.m_labelMessage = new Label();
			this.m_labelMessage.Size = new Size(300,15);
			this.m_labelMessage.Location = new Point(5,75);
			
			//ダイアログボックスへの部品追加
			Controls.Add(this.m_buttonClose);
			Controls.Add(this.m_buttonCommand);
			Controls.Add(this.m_textField);
			Controls.Add(this.m_labelMessage);
			
			//ウィンドウのボタンスタイル
			MaximizeBox = false;
			MinimizeBox = false;
		}

		/// <summary>
		/// 配置した部品を破棄。
		/// </summary>
		protected virtual void DestroyUI()
		{
			if (m_buttonClose != null)
			{
				Controls.Remove(m_buttonClose);
				m_buttonClose = null;
			}
			if (m_buttonCommand != null)
			{
				Controls.Remove(m_buttonCommand);
				// Removing a new delegate instance works because delegates with the same target
				// and method compare equal.
				m_buttonCommand.Click -= new EventHandler(ActionPerformed);
				m_buttonCommand = null;
			}
			if (m_textField != null)
			{
				Controls.Remove(m_textField);
				m_textField = null;
			}
			if (m_labelMessage != null)
			{
				Controls.Remove(m_labelMessage);
				m_labelMessage = null;
			}
		}
		
		public virtual void SetActionButtonVisible(bool bVisible)
		{
			if (m_buttonCommand != null)
			{
				m_buttonCommand.Visible = bVisible;
				// Gives the button the default-button look only while it is visible.
				m_buttonCommand.NotifyDefault(bVisible);
				m_buttonCommand.Select();
			}
		}
		#endregion
		
		#region パブリックメソッド

		public virtual void SetActionButtonText(string strTitle)
		{
			if (m_buttonCommand != null)
			{
				m_buttonCommand.Text = strTitle;
			}
		}
		
		public virtual void SetMessage(string strMessage)
		{
			if (m_labelMessage != null)
			{
				m_labelMessage.Text = strMessage;
			}
		}
		
		public virtual void SetTextField(string strText)
		{
			if (m_textField != null)
			{
				m_textField.Text = strText;
			}
		}
		
		public void SetTitle(string strTitle)
		{
			this.Text = strTitle;
		}
		
		public virtual string GetResultString()
		{
			return m_strResultString;
		}
		
		public virtual Exception GetException()
		{
			return m_objException;
		}

		public virtual void SetError(Exception objException)
		{
			if (objException == null)
			{
				return;
			}

			string strMessage = null;

			if (objException is PosControlException)
			{
				strMessage = "Interactive HCheck: Error Code -";
				// Error Code -
				strMessage += ((PosControlException) objException).ErrorCode;
			}
			else
			{
				//Not PosControlException
				strMessage = "Interactive HCheck: Not PosControlException";
			}
			
			SetMessage(strMessage);
			SetTextField(objException.Message);
			
			m_objException = objException;
		}
		
		public virtual void ShowHealthDialog()
		{
			ShowDialog();
		}
		
		/// <summary>
		/// 表示している UI を破棄する。
		/// </summary>
		public virtual void DestroyDialog()
		{
			DestroyUI();
		}
		
		public virtual void SetComplete()
		{
			SetMessage("Complete");
			m_strResultString = "Complete";
			m_objException = null;
		}
		
		public virtual void AddActionCallback(CheckHealthCallback callback)
		{
			if (m_callbackAction == null)
			{
				m_callbackAction = callback;
			}
		}
		
		public virtual void RemoveActionCallback()
		{
			m_callbackAction = null;
		}

		public virtual void ActionPerformed(object event_sender, System.EventArgs actionEvent)
		{
			if(event_sender is System.Windows.Forms.Button)
			{
				Button objEvent = (Button)event_sender;
				if (objEvent.Equals(m_buttonCommand))
				{
					//クリック中は押下不可
					m_buttonCommand.Enabled = false;
					// Both buttons stay disabled while the callback runs, so the dialog cannot be
					// closed or the check started again mid-run.
					m_buttonClose.Enabled = false;

					try
					{
						SetTextField("");
						m_objException = null;
						if (m_callbackAction != null)
						{
							// The callback receives this dialog and may update it; if it returns
							// normally, SetComplete below overwrites the message and clears any
							// exception it recorded with SetError.
							m_callbackAction.ActionCheckHealthInteractive(this);
						}
                        else
                        {
                            // Without a callback the run still falls through to SetComplete and
                            // reports "Complete".
                            Console.Error.WriteLine("CommonCheckHealthDialog : Callback interface is null.");
                        }
                        
                        SetComplete();
					}
					catch(PosControlException e)
					{
						// Only PosControlException is handled here, and the result string keeps
						// its previous value.
						SetError(e);
					}

					//クリック終了で押下可
					m_buttonCommand.Enabled = true;
					m_buttonClose.Enabled = true;
					m_buttonCommand.Select();
				}
			}
		}
		#endregion
	}
}
