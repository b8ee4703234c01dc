/*
 * Builds a small fixed-size modal window for an interactive health check, with a Close button that
 * ends the modal loop, an action button, a status label and a read-only text box. Pressing the
 * action button runs the one registered CheckHealthCallback against this dialog. It then records
 * either completion or the PosControlException that the callback threw, so callers read
 * GetResultString and GetException after ShowHealthDialog returns. DestroyDialog removes the
 * controls and nulls their fields, and after that the setters silently do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
	public class CommonCheckHealthDialog:Form,BaseCheckHealth
	{
		/// <summary>
		/// Stays "Canceled" until SetComplete runs; SetError does not change it.
		/// </summary>
		protected String m_strResultString = "Canceled";
		protected Button m_buttonCommand;
		protected Button m_buttonClose;
		protected TextBox m_textField;
		protected Label m_labelMessage;
		protected CheckHealthCallback m_callbackAction;
		protected Exception m_objException;
		
		public CommonCheckHealthDialog(Form owner)
		: this()
		{
			Owner = owner;
		}
		
		public CommonCheckHealthDialog()
		{
			CreateUI();
		}

		/// <summary>
		/// Runs from the base constructor, so an override replaces the whole layout before any
		/// subclass constructor body runs.
		/// </summary>
		protected virtual void CreateUI()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
{
this.Size = new System.Drawing.Size(320, 150);
FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
m_buttonClose = new Button();
m_buttonClose.Text = "Close";
m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
m_buttonClose.Size = new System.Drawing.Size(100, 30);
m_buttonClose.Location = new System.Drawing.Point(205, 5);
m_buttonCommand = new Button();
m_buttonCommand.Text = "OK";
m_buttonCommand.Size = new System.Drawing.Size(100, 30);
m_buttonCommand.Location = new System.Drawing.Point(205, 40);
m_buttonCommand.Click += new EventHandler(ActionPerformed);
m_textField = new TextBox();
m_textField.Size = new System.Drawing.Size(300, 30);
m_textField.Location = new System.Drawing.Point(5, 95);
m_textField.ReadOnly = true;
m_labelMessage = new Label();
m_labelMessage.Size = new System.Drawing.Size(300, 15);
m_labelMessage.Location = new System.Drawing.Point(5, 75);
this.Controls.Add(m_buttonClose);
this.Controls.Add(m_buttonCommand);
this.Controls.Add(m_textField);
this.Controls.Add(m_labelMessage);
MaximizeBox = false;
MinimizeBox = false;
}


		protected virtual void DestroyUI()
		{
			if (m_buttonClose != null)
			{
				this.Controls.Remove(m_buttonClose);
				m_buttonClose = null;
			}

			if (m_buttonCommand != null)
			{
				this.Controls.Remove(m_buttonCommand);
				m_buttonCommand.Click -= new EventHandler(ActionPerformed);
				m_buttonCommand = null;
			}

			if (m_textField != null)
			{
				this.Controls.Remove(m_textField);
				m_textField = null;
			}

			if (m_labelMessage != null)
			{
				this.Controls.Remove(m_labelMessage);
				m_labelMessage = null;
			}
		}

		public virtual void SetActionButtonText(String strTitle)
		{
			if (m_buttonCommand != null)
			{
				m_buttonCommand.Text = strTitle;
			}
		}

		public virtual void SetMessage(String strMessage)
		{
			if (m_labelMessage != null)
			{
				m_labelMessage.Text = strMessage;
			}
		}

		public virtual void SetTextField(String strText)
		{
			if (m_textField != null)
			{
				m_textField.Text = strText;
			}
		}

		public virtual void SetActionButtonVisible(bool bVisible)
		{
			if (m_buttonCommand != null)
			{
				m_buttonCommand.Visible = bVisible;
				// NotifyDefault(true) makes the button draw as the form's default button, and
				// Select gives it focus.
				m_buttonCommand.NotifyDefault(bVisible);
				m_buttonCommand.Select();
			}
		}

		public void SetTitle(String strTitle)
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

			String strMessage = null;
			// The ErrorCode's ToString text is appended directly after the hyphen; any other
			// exception type gets a fixed message instead.
			if (objException is Microsoft.PointOfService.PosControlException)
			{
				strMessage = "Interactive HCheck: Error Code -";
				strMessage += ((Microsoft.PointOfService.PosControlException)objException).ErrorCode.ToString();
			}
			else
			{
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
			// Only the first callback is kept; later ones are ignored until RemoveActionCallback
			// clears the slot.
			m_callbackAction = (m_callbackAction == null) ? callback : m_callbackAction;
		}

		public virtual void RemoveActionCallback()
		{
			m_callbackAction = null;
		}

		public virtual void ActionPerformed(Object event_sender, EventArgs actionEvent)
		{
			if (event_sender is Button && ((Button)event_sender).Equals(m_buttonCommand))
			{
				// Both buttons are disabled while the callback runs, so neither the action nor
				// Close can be pressed again mid-check.
				m_buttonCommand.Enabled = false;
				m_buttonClose.Enabled = false;
				
				try
				{
					// Clears the previous outcome first, so a stale error cannot survive a
					// successful run.
					SetTextField("");
					m_objException = null;
					if (m_callbackAction!=null)
					{
						m_callbackAction.ActionCheckHealthInteractive(this);
					}
					else
					{
						Console.Error.WriteLine("CommonCheckHealthDialog : Callback interface is null.");
					}
					// Reached even when no callback is registered, so that case is also reported
					// as complete.
					SetComplete();
				}
				catch (Microsoft.PointOfService.PosControlException e)
				{
					// Only PosControlException is caught here; its message and the exception
					// replace the cleared state.
					SetError(e);
				}

				m_buttonCommand.Enabled = true;
				m_buttonClose.Enabled = true;
				m_buttonCommand.Select();
			}
		}
	}
}
