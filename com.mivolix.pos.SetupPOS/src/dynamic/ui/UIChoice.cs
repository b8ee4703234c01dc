using System;
using System.Collections;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.dynamic.data;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.dynamic.ui
{
	/// <summary>
	/// A drop-down list of items storing the value of the selected one in the entry property.
	/// Selecting an item runs the onExit actions of the one before and its own onEntry actions.
	/// </summary>
	internal class UIChoice : UIObject
	{
		private ArrayList m_listOfItems = new ArrayList();
		private DropDown m_objDropDown = null;
		private Item m_objSelected = null;
		private bool m_bEditable = false;

		protected override Control Control
		{
			get { return null; }
		}

		public override void SetAttributes(string strName, string strValue)
		{
			base.SetAttributes(strName, strValue);
			if (strName == "editable")
			{
				m_bEditable = strValue == "true";
			}
		}

		public override void Add(Element objNew)
		{
			base.Add(objNew);
			if (objNew is Item)
			{
				m_listOfItems.Add(objNew);
				if (m_objDropDown != null)
				{
					m_objDropDown.Add((Item)objNew);
				}
			}
		}

		internal override void Create(LayoutManager objLayoutManager)
		{
			m_objLayoutManager = objLayoutManager;
			m_objDropDown = new DropDown(this, m_objLabel, m_objToolTip, objLayoutManager, m_bEditable);
			foreach (Item objItem in m_listOfItems)
			{
				m_objDropDown.Add(objItem);
			}
			m_objDropDown.Enabled = m_bEnabled;
			m_objDropDown.Visible = m_bVisible;
		}

		internal ArrayList GetListofItems()
		{
			return m_listOfItems;
		}

		internal Item GetSelectedItem()
		{
			return m_objSelected;
		}

		/// <summary>
		/// Selects the item of the entry's value; with no such item (a new list, or no value yet)
		/// the first one.
		/// </summary>
		internal override void Refresh()
		{
			Item objItem = FindItem(GetProperty());
			if (objItem == null && m_listOfItems.Count > 0 && !m_listOfItems.Contains(m_objSelected))
			{
				objItem = (Item)m_listOfItems[0];
			}
			if (objItem != null)
			{
				Select(objItem);
			}
		}

		internal override void Select(string strValue)
		{
			if (strValue == null)
			{
				return;
			}
			Item objItem = FindItem(strValue);
			if (objItem == null)
			{
				throw new SetupPOSException("No item " + strValue + " in " + this);
			}
			Select(objItem);
		}

		private void Select(Item objItem)
		{
			if (objItem == m_objSelected)
			{
				return;
			}
			Item objOld = m_objSelected;
			m_objSelected = objItem;
			if (m_objDropDown != null)
			{
				m_objDropDown.Select(objItem);
			}
			if (objOld != null)
			{
				objOld.OnExit();
			}
			SetProperty(objItem.Value);
			objItem.OnEntry();
			OnChange();
		}

		private Item FindItem(string strValue)
		{
			foreach (Item objItem in m_listOfItems)
			{
				if (objItem.Value == strValue)
				{
					return objItem;
				}
			}
			return null;
		}

		internal override void Empty()
		{
			if (m_objSelected != null)
			{
				m_objSelected.OnExit();
				m_objSelected = null;
			}
			m_listOfItems.Clear();
			if (m_objDropDown != null)
			{
				m_objDropDown.Empty();
			}
		}

		internal override void Remove(string strValue)
		{
			Item objItem = FindItem(strValue);
			if (objItem == null)
			{
				return;
			}
			m_listOfItems.Remove(objItem);
			if (m_objDropDown != null)
			{
				m_objDropDown.Remove(objItem);
			}
			if (objItem == m_objSelected)
			{
				objItem.OnExit();
				m_objSelected = null;
				Refresh();
			}
		}

		/// <summary>
		/// Orders the items by label.
		/// </summary>
		internal void Sort()
		{
			Reorder(new LabelComparer());
		}

		/// <summary>
		/// Orders the items by their numeric value.
		/// </summary>
		internal void SortNumber()
		{
			Reorder(new NumberComparer());
		}

		private void Reorder(IComparer objComparer)
		{
			m_listOfItems.Sort(objComparer);
			if (m_objDropDown != null)
			{
				m_objDropDown.Empty();
				foreach (Item objItem in m_listOfItems)
				{
					m_objDropDown.Add(objItem);
				}
				if (m_objSelected != null)
				{
					m_objDropDown.Select(m_objSelected);
				}
			}
		}

		internal override void Show()
		{
			m_bVisible = true;
			if (m_objDropDown != null)
			{
				m_objDropDown.Visible = true;
			}
		}

		internal override void Hide()
		{
			m_bVisible = false;
			if (m_objDropDown != null)
			{
				m_objDropDown.Visible = false;
			}
		}

		internal override void Enable()
		{
			m_bEnabled = true;
			if (m_objDropDown != null)
			{
				m_objDropDown.Enabled = true;
			}
		}

		internal override void Disable()
		{
			m_bEnabled = false;
			if (m_objDropDown != null)
			{
				m_objDropDown.Enabled = false;
			}
		}

		internal override void Unload()
		{
			base.Unload();
			if (m_objDropDown != null)
			{
				m_objDropDown.Unload();
				m_objDropDown = null;
			}
		}

		private class LabelComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return String.Compare(((Item)x).Label, ((Item)y).Label);
			}
		}

		private class NumberComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				long lX, lY;
				long.TryParse(((Item)x).Value, out lX);
				long.TryParse(((Item)y).Value, out lY);
				return lX.CompareTo(lY);
			}
		}
	}
}
