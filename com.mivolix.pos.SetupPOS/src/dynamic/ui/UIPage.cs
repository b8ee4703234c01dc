using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivolix.pos.SetupPOS.dynamic.ui
{
	/// <summary>
	/// A page: a tab of the edit panel or a step of the Add wizard. Its dialog gives it the
	/// control to fill with Show(Control).
	/// </summary>
	internal class UIPage : UIObject
	{
		private Control m_objContainer = null;
		private LayoutManager m_objPageLayout = null;

		protected override Control Control
		{
			get { return m_objContainer; }
		}

		internal Size Size
		{
			get
			{
				if (m_objPageLayout == null)
				{
					return Size.Empty;
				}
				return new Size(m_objPageLayout.Width, m_objPageLayout.Height);
			}
		}

		/// <summary>
		/// Puts the page's controls into objContainer.
		/// </summary>
		internal void Show(Control objContainer)
		{
			m_objContainer = objContainer;
			m_objPageLayout = new LayoutManager();
			foreach (UIObject objChild in m_listOfChildren)
			{
				objChild.Create(m_objPageLayout);
			}
			// sized to the container before it is added, also when the container is not shown yet
			m_objPageLayout.setParent(objContainer);
		}

		internal override void Show()
		{
			m_bVisible = true;
			if (m_objContainer != null)
			{
				m_objContainer.Visible = true;
				m_objContainer.BringToFront();
				m_objPageLayout.Layout();
			}
		}

		internal override void Hide()
		{
			m_bVisible = false;
			if (m_objContainer != null)
			{
				m_objContainer.Visible = false;
			}
		}

		internal void Layout()
		{
			if (m_objPageLayout != null)
			{
				m_objPageLayout.Layout();
			}
		}

		internal override void Unload()
		{
			base.Unload();
			if (m_objPageLayout != null)
			{
				m_objPageLayout.Unload();
				m_objPageLayout = null;
			}
			m_objContainer = null;
		}
	}
}
