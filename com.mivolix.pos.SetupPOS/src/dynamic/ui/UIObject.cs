using System;
using System.Collections;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.dynamic.data;
using com.mivolix.pos.SetupPOS.dynamic.events;
using com.mivolix.pos.SetupPOS.util;
using Action = com.mivolix.pos.SetupPOS.dynamic.action.Action;

namespace com.mivolix.pos.SetupPOS.dynamic.ui
{
	/// <summary>
	/// Base of the definition elements shown on a page: its id, the entry property it edits
	/// (xmlItem), its label and tool tip, its onChange actions and its children. Its controls are
	/// made by Create when the page is shown.
	/// </summary>
	internal abstract class UIObject : Element
	{
		internal UIParent m_objUIParent = null;
		protected string m_strID = "";
		protected string m_strXMLItem = "";
		protected DataLabel m_objLabel = null;
		protected DataToolTip m_objToolTip = null;
		protected ArrayList m_listOfChildren = new ArrayList();
		protected ArrayList m_listOfActions = new ArrayList();
		protected LayoutManager m_objLayoutManager = null;
		protected bool m_bVisible = true;
		protected bool m_bEnabled = true;

		internal string ID
		{
			get { return m_strID; }
		}

		internal string XMLItem
		{
			get { return m_strXMLItem; }
		}

		internal ArrayList Children
		{
			get { return m_listOfChildren; }
		}

		internal string Label
		{
			get { return m_objLabel == null ? "" : m_objLabel.Value; }
		}

		internal string ToolTip
		{
			get { return m_objToolTip == null ? null : m_objToolTip.Value; }
		}

		/// <summary>
		/// The user may change it: it edits a property and is enabled.
		/// </summary>
		internal virtual bool Modifiable
		{
			get { return m_strXMLItem.Length > 0 && m_bEnabled; }
		}

		/// <summary>
		/// The control shown, hidden, enabled and removed for this object.
		/// </summary>
		protected abstract Control Control
		{
			get;
		}

		public virtual void Add(Element objNew)
		{
			if (objNew is UIParent)
			{
				m_objUIParent = (UIParent)objNew;
			}
			else if (objNew is DataLabel)
			{
				m_objLabel = (DataLabel)((DataLabel)objNew).CloserLocale(m_objLabel);
			}
			else if (objNew is DataToolTip)
			{
				m_objToolTip = (DataToolTip)objNew;
			}
			else if (objNew is Action)
			{
				m_listOfActions.Add(objNew);
			}
			else if (objNew is UIObject)
			{
				m_listOfChildren.Add(objNew);
			}
		}

		public virtual void SetAttributes(string strName, string strValue)
		{
			switch (strName)
			{
				case "id":
					m_strID = strValue;
					if (m_objUIParent != null)
					{
						m_objUIParent.IDManager.Add(strValue, this);
					}
					break;
				case "xmlItem":
					m_strXMLItem = strValue;
					break;
				case "enabled":
					m_bEnabled = strValue != "false";
					break;
				case "visible":
					m_bVisible = strValue != "false";
					break;
			}
		}

		/// <summary>
		/// Makes the controls in the layout of the page or panel holding this object.
		/// </summary>
		internal virtual void Create(LayoutManager objLayoutManager)
		{
			m_objLayoutManager = objLayoutManager;
			objLayoutManager.Add(Control, m_objLabel, m_objToolTip);
			Control.Enabled = m_bEnabled;
			if (!m_bVisible)
			{
				objLayoutManager.Hide(Control);
			}
		}

		/// <summary>
		/// Shows the entry's values once the controls exist.
		/// </summary>
		internal virtual void Initialize()
		{
			Refresh();
			foreach (UIObject objChild in m_listOfChildren)
			{
				objChild.Initialize();
			}
		}

		/// <summary>
		/// Shows the entry's current value again.
		/// </summary>
		internal virtual void Refresh()
		{
		}

		internal virtual void Show()
		{
			m_bVisible = true;
			if (m_objLayoutManager != null)
			{
				m_objLayoutManager.Show(Control);
			}
		}

		internal virtual void Hide()
		{
			m_bVisible = false;
			if (m_objLayoutManager != null)
			{
				m_objLayoutManager.Hide(Control);
			}
		}

		internal virtual void Enable()
		{
			m_bEnabled = true;
			if (Control != null)
			{
				Control.Enabled = true;
			}
		}

		internal virtual void Disable()
		{
			m_bEnabled = false;
			if (Control != null)
			{
				Control.Enabled = false;
			}
		}

		internal virtual void Select(string strValue)
		{
			throw new SetupPOSException("select is not supported by " + this);
		}

		internal virtual void Set(string strValue)
		{
			throw new SetupPOSException("set is not supported by " + this);
		}

		internal virtual void Check()
		{
			throw new SetupPOSException("check is not supported by " + this);
		}

		internal virtual void Uncheck()
		{
			throw new SetupPOSException("uncheck is not supported by " + this);
		}

		internal virtual void Empty()
		{
			throw new SetupPOSException("empty is not supported by " + this);
		}

		internal virtual void Remove(string strValue)
		{
			throw new SetupPOSException("remove is not supported by " + this);
		}

		internal virtual void Unload()
		{
			foreach (UIObject objChild in m_listOfChildren)
			{
				objChild.Unload();
			}
			if (m_strID.Length > 0 && m_objUIParent != null && m_objUIParent.IDManager.Contains(m_strID))
			{
				m_objUIParent.IDManager.RemoveID(m_strID);
			}
			if (m_objLayoutManager != null && Control != null)
			{
				m_objLayoutManager.Remove(Control);
			}
			m_objLayoutManager = null;
		}

		/// <summary>
		/// The value of the entry property this object edits.
		/// </summary>
		internal string GetProperty()
		{
			return m_strXMLItem.Length == 0 ? null : m_objUIParent.GetProperty(m_strXMLItem);
		}

		internal void SetProperty(string strValue)
		{
			if (m_strXMLItem.Length > 0)
			{
				m_objUIParent.SetProperty(m_strXMLItem, strValue);
			}
		}

		/// <summary>
		/// Runs the onChange actions; a failing action is logged and the others still run.
		/// </summary>
		protected void OnChange()
		{
			foreach (Action objAction in m_listOfActions)
			{
				if (objAction.Type == Action.ACTION_ON_CHANGE)
				{
					try
					{
						objAction.Execute();
					}
					catch (Exception e)
					{
						Log.Warn(e);
					}
				}
			}
		}

		public override string ToString()
		{
			return GetType().Name + "(ID=" + m_strID + ", XMLItem=" + m_strXMLItem + ")";
		}
	}
}
