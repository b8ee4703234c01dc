using System;
using System.Windows.Forms;

namespace com.mivolix.pos.SetupPOS.dynamic.ui
{
	/// <summary>
	/// A titled group of controls inside a page.
	/// </summary>
	internal class UIPanel : UIObject
	{
		private GroupBox m_objGroupBox = null;
		private LayoutManager m_objPanelLayout = null;

		protected override Control Control
		{
			get { return m_objGroupBox; }
		}

		internal override void Create(LayoutManager objLayoutManager)
		{
			m_objLayoutManager = objLayoutManager;
			m_objGroupBox = new GroupBox();
			m_objPanelLayout = new LayoutManager(m_objGroupBox);
			foreach (UIObject objChild in m_listOfChildren)
			{
				objChild.Create(m_objPanelLayout);
			}
			objLayoutManager.Add(m_objPanelLayout, m_objLabel, m_objToolTip);
			m_objGroupBox.Enabled = m_bEnabled;
			if (!m_bVisible)
			{
				objLayoutManager.Hide(m_objGroupBox);
			}
		}
	}
}
