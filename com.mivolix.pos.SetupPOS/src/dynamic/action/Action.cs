/*
 * Base class for actions configured by name/value attributes: "type" picks when the action runs
 * (entry, change or exit) and "id" names the target UI object. Subclasses implement Execute,
 * usually by resolving that ID with GetObject through the UIParent received via Add or the
 * UIParent setter, then calling one method on the result. Item runs its actions by comparing Type
 * with the ACTION_ON_* constants.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	using System;
	using com.mivolix.pos.SetupPOS.util;
	using com.mivolix.pos.SetupPOS.dynamic.data;
	using com.mivolix.pos.SetupPOS.dynamic.ui;

	internal abstract class Action : Element
	{
		internal const int ACTION_ON_ENTRY		= 0;
		internal const int ACTION_ON_CHANGE	= 1;
		internal const int ACTION_ON_EXIT		= 2;

		/// <summary>
		/// Stays -1 until a "type" attribute is set; ToString prints -1 in that case.
		/// </summary>
		private int		m_iType		= -1;
		protected String	m_strID		= "";

		protected UIParent m_objUIParent = null;

		protected Action()
		{
		}

		public abstract void Execute();
		
		public virtual int Type
		{
			get
			{
				return(m_iType);
			}
		}

		public virtual void Add(Element objNew)
		{
			if (objNew is UIParent)
			{
				m_objUIParent = (UIParent)objNew;
			}
		}

		/// <summary>
		/// Other attribute names are ignored here so subclasses can handle them after calling this
		/// base method; an unknown type value throws.
		/// </summary>
		public virtual void SetAttributes(String strName, String strValue)
		{
			if (strName == "type")
			{
				switch (strValue)
				{
					case "onEntry":
					{
						m_iType = ACTION_ON_ENTRY;
						break;
					}

					case "onChange":
					{
						m_iType = ACTION_ON_CHANGE;
						break;
					}

					case "onExit":
					{
						m_iType = ACTION_ON_EXIT;
						break;
					}

					default:
					{
						throw new SetupPOSException("Invalid action type found - " + strValue);
					}
				}
			}
			else if (strName == "id")
			{
				m_strID = strValue;
			}
		}

		protected virtual UIParent UIParent
		{
			set
			{
				m_objUIParent = value;
			}
		}

		/// <summary>
		/// Throws if no UIParent has been attached yet, so Execute must not run before Add or the
		/// setter supplies one.
		/// </summary>
		protected virtual UIObject GetObject(String strID)
		{
			if (m_objUIParent == null)
			{
				throw new SetupPOSException("UIParent is null.");
			}
			return(m_objUIParent.IDManager.GetObject(strID));
		} 

		public override String ToString()
		{
			String strType = "";
			switch (m_iType)
			{
				case ACTION_ON_ENTRY:
				{
					strType = "onEntry";
					break;
				}

				case ACTION_ON_CHANGE:
				{
					strType = "onChange";
					break;
				}

				case ACTION_ON_EXIT:
				{
					strType = "onExit";
					break;
				}

				case -1:
				{
					strType = Convert.ToString(-1);
					break;
				}

				default:
				{
					strType = Convert.ToString(-1);
					break;
				}
			}

			return("Action(" + this.GetType().Name + ", Type=" + strType + ", ID=" + m_strID + ")");
		}
	}
}
