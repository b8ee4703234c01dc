using System;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.dynamic.data;

namespace com.mivolix.pos.SetupPOS.dynamic.ui
{
	/// <summary>
	/// A check box storing its "checkedValue" or "uncheckedValue" in the entry property; on a
	/// change its items of type check (when checked) or uncheck (when unchecked) run their onEntry
	/// actions and the others their onExit actions.
	/// </summary>
	internal class UICheckBox : UIObject
	{
		private CheckBox m_objCheckBox = null;
		private string m_strCheckedValue = "true";
		private string m_strUncheckedValue = "false";
		private System.Collections.ArrayList m_listOfItems = new System.Collections.ArrayList();
		private bool m_bRefreshing = false;

		protected override Control Control
		{
			get { return m_objCheckBox; }
		}

		public override void SetAttributes(string strName, string strValue)
		{
			base.SetAttributes(strName, strValue);
			if (strName == "checkedValue")
			{
				m_strCheckedValue = strValue;
			}
			else if (strName == "uncheckedValue")
			{
				m_strUncheckedValue = strValue;
			}
		}

		public override void Add(Element objNew)
		{
			base.Add(objNew);
			if (objNew is Item)
			{
				m_listOfItems.Add(objNew);
			}
		}

		internal override void Create(LayoutManager objLayoutManager)
		{
			m_objCheckBox = new CheckBox();
			m_objCheckBox.CheckedChanged += new EventHandler(CheckedChanged);
			base.Create(objLayoutManager);
		}

		internal override void Refresh()
		{
			if (m_objCheckBox != null)
			{
				m_bRefreshing = true;
				m_objCheckBox.Checked = m_strCheckedValue.Equals(GetProperty());
				m_bRefreshing = false;
			}
		}

		internal override void Check()
		{
			SetChecked(true);
		}

		internal override void Uncheck()
		{
			SetChecked(false);
		}

		private void SetChecked(bool bChecked)
		{
			if (m_objCheckBox != null && m_objCheckBox.Checked != bChecked)
			{
				m_objCheckBox.Checked = bChecked;
			}
			else
			{
				Changed(bChecked);
			}
		}

		private void CheckedChanged(object objSender, EventArgs objEventArgs)
		{
			if (!m_bRefreshing)
			{
				Changed(m_objCheckBox.Checked);
			}
		}

		private void Changed(bool bChecked)
		{
			SetProperty(bChecked ? m_strCheckedValue : m_strUncheckedValue);
			int iType = bChecked ? Item.ITEM_TYPE_CHECK : Item.ITEM_TYPE_UNCHECK;
			foreach (Item objItem in m_listOfItems)
			{
				if (objItem.Type == iType)
				{
					objItem.OnEntry();
				}
				else
				{
					objItem.OnExit();
				}
			}
			OnChange();
		}
	}
}
