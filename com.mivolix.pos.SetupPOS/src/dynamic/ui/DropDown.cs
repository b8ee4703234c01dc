using System;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.dynamic.data;

namespace com.mivolix.pos.SetupPOS.dynamic.ui
{
	/// <summary>
	/// class representing the dropdown box.
	/// </summary>
	internal class DropDown:CommonChoice
	{
		ComboBox m_objComboBox;
		UIChoice m_objUIChoice;
		LayoutManager m_objLayoutManager;
		private const int DROPDOWNWIDTH = 21;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="objUIChoice">UIChoice this comboBox belongs to.</param>
		/// <param name="objDataLabel">LabelData to be associated with this dropdown.</param>
		/// <param name="objDataToolTip">ToolTipData for this dropdown.</param>
		/// <param name="objLayoutManager">layoutmanager to handle this dropdown.</param>
		public DropDown(UIChoice objUIChoice, DataLabel objDataLabel,
		                DataToolTip objDataToolTip, LayoutManager objLayoutManager)
		{
			m_objUIChoice = objUIChoice;
			m_objComboBox = new ComboBox();
			// The starting width is just the room for the drop arrow; AddString widens it to fit
			// the labels.
			m_objComboBox.Width = DROPDOWNWIDTH;
			// DropDownList keeps the text limited to the listed labels, so SelectedIndex always
			// maps to an item.
			m_objComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_objComboBox.SelectedIndexChanged += new EventHandler(WidgetSelected);
			m_objLayoutManager = objLayoutManager;
			objLayoutManager.Add (m_objComboBox, objDataLabel,objDataToolTip);
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="objUIChoice">UIChoice this comboBox belongs to.</param>
		/// <param name="objDataLabel">LabelData to be associated with this dropdown.</param>
		/// <param name="objDataToolTip">ToolTipData for this dropdown.</param>
		/// <param name="objLayoutManager">layoutmanager to handle this dropdown.</param>
		/// <param name="editable">Whether direct editing is permitted</param>
		public DropDown(UIChoice objUIChoice, DataLabel objDataLabel,
		                DataToolTip objDataToolTip, LayoutManager objLayoutManager,
		                bool editable)
		{
			m_objUIChoice = objUIChoice;
			m_objComboBox = new ComboBox();
			m_objComboBox.Width = DROPDOWNWIDTH;
			if (editable)
				m_objComboBox.DropDownStyle = ComboBoxStyle.DropDown;
			else
				m_objComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			m_objComboBox.SelectedIndexChanged += new EventHandler(WidgetSelected);
			m_objLayoutManager = objLayoutManager;
			objLayoutManager.Add (m_objComboBox, objDataLabel,objDataToolTip);
		}

		private void WidgetSelected(object sender, EventArgs e)
		{
			// With no selection (index -1) or typed text in editable mode, GetValue yields null
			// and that null is passed to Select.
			m_objUIChoice.Select(objItems.GetValue(m_objComboBox.SelectedIndex));
			m_objComboBox.Focus();
		}

		internal override bool Visible
		{
			get
			{
				return m_objComboBox.Visible;
			}
			set
			{
				if(value)
					m_objLayoutManager.Show(m_objComboBox);
				else
					m_objLayoutManager.Hide(m_objComboBox);
			}
		}
		internal override bool Enabled
		{
			get
			{
				return m_objComboBox.Enabled;
			}
			set
			{
				m_objComboBox.Enabled = value;
			}
		}
		internal override void Unload()
		{
			m_objLayoutManager.Remove (m_objComboBox);
			objItems.Clear();
		}

		/// <summary>
		/// selects the entry of the combobox that belongs to the item.
		/// </summary>
		/// <param name="objItem">item to be selected</param>
		internal override void Select(Item objItem)
		{
			int iKey = objItems[objItem];
			if(iKey != -1)
				m_objComboBox.SelectedIndex = iKey;
		}

		protected override void AddString(string strLabel)
		{
			m_objComboBox.Items.Add(strLabel);
			// Width is the label's drawn width plus the arrow room, e.g. a 100 px label gives 121;
			// it only grows, and a relayout follows.
			int w = LayoutManager.StringWidth(m_objComboBox, strLabel)
				+ DROPDOWNWIDTH;
			if(m_objComboBox.Width < w)
			{
				m_objComboBox.Width = w;
				m_objLayoutManager.Layout();
			}
		}

		protected override void Regenerate()
		{
			// The handler is detached so clearing and refilling the rows does not fire selection
			// callbacks back into UIChoice.
			m_objComboBox.SelectedIndexChanged -=
				new EventHandler(WidgetSelected);
			// The old selection is restored by label text, so if two items share a label the later
			// one ends up selected.
			string strOldLabel = m_objComboBox.Text;
			m_objComboBox.Items.Clear();
			for (int i = 0; i < objItems.Count; i++)
			{
				string strLabel = objItems.GetLabel(i);
				m_objComboBox.Items.Add(strLabel);
				if (strLabel == strOldLabel)
					m_objComboBox.SelectedIndex = i;
			}
			m_objLayoutManager.Layout();
			m_objComboBox.SelectedIndexChanged +=
				new EventHandler(WidgetSelected);
		}
	}
}
