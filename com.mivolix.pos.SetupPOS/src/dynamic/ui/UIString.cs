using System;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.dynamic.events;

namespace com.mivolix.pos.SetupPOS.dynamic.ui
{
	/// <summary>
	/// A text box editing an entry property; each change is stored and the onChange actions
	/// (checks such as LDNHandler.CheckLDN) run on it.
	/// </summary>
	internal class UIString : UIObject
	{
		protected TextBox m_objTextBox = null;
		private string m_strPreviousValue = "";
		private bool m_bRefreshing = false;
		private int m_iWidth = 150;

		protected override Control Control
		{
			get { return m_objTextBox; }
		}

		/// <summary>
		/// The value the property had before the last change.
		/// </summary>
		internal string PreviousValue
		{
			get { return m_strPreviousValue; }
		}

		public override void SetAttributes(string strName, string strValue)
		{
			base.SetAttributes(strName, strValue);
			if (strName == "width")
			{
				m_iWidth = int.Parse(strValue);
			}
		}

		internal override void Create(LayoutManager objLayoutManager)
		{
			m_objTextBox = new TextBox();
			m_objTextBox.Width = m_iWidth;
			m_objTextBox.TextChanged += new EventHandler(TextChanged);
			base.Create(objLayoutManager);
		}

		internal override void Refresh()
		{
			string strValue = GetProperty();
			m_strPreviousValue = strValue == null ? "" : strValue;
			if (m_objTextBox != null && m_objTextBox.Text != m_strPreviousValue)
			{
				m_bRefreshing = true;
				m_objTextBox.Text = m_strPreviousValue;
				m_bRefreshing = false;
			}
		}

		internal override void Set(string strValue)
		{
			SetProperty(strValue);
			Refresh();
		}

		/// <summary>
		/// Whether the text is one this object takes; the others are not stored.
		/// </summary>
		protected virtual bool IsValid(string strText)
		{
			return true;
		}

		private void TextChanged(object objSender, EventArgs objEventArgs)
		{
			if (m_bRefreshing || !IsValid(m_objTextBox.Text))
			{
				return;
			}
			string strValue = GetProperty();
			m_strPreviousValue = strValue == null ? "" : strValue;
			SetProperty(m_objTextBox.Text);
			OnChange();
		}

		/// <summary>
		/// Reports the result of a check of the value to the dialog showing the page.
		/// </summary>
		internal void SetValidValue(bool bValid, string strMessage)
		{
			m_objUIParent.FireValidationEvent(
				bValid ? EntryValidationArgs.EVENT_ENTRY_VALID : EntryValidationArgs.EVENT_ENTRY_INVALID, strMessage);
		}

		/// <summary>
		/// Whether the user is typing in this box.
		/// </summary>
		internal bool GetFocusState()
		{
			return m_objTextBox != null && m_objTextBox.Focused;
		}
	}

	/// <summary>
	/// A text box taking whole numbers between its "min" and "max" attributes.
	/// </summary>
	internal class UIInteger : UIString
	{
		protected long m_lMin = int.MinValue;
		protected long m_lMax = int.MaxValue;

		public override void SetAttributes(string strName, string strValue)
		{
			base.SetAttributes(strName, strValue);
			if (strName == "min")
			{
				m_lMin = long.Parse(strValue);
			}
			else if (strName == "max")
			{
				m_lMax = long.Parse(strValue);
			}
		}

		protected override bool IsValid(string strText)
		{
			long lValue;
			return long.TryParse(strText, out lValue) && lValue >= m_lMin && lValue <= m_lMax;
		}
	}

	/// <summary>
	/// A text box taking a number from 0 to 255.
	/// </summary>
	internal class UIByte : UIInteger
	{
		public UIByte()
		{
			m_lMin = 0;
			m_lMax = 255;
		}
	}
}
