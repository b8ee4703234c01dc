/*
 * Selectable entry carrying a value, a label and a list of actions. Actions added as children are
 * run by OnEntry and OnExit, which execute only those whose Type matches the event; a failing
 * action is logged and the remaining ones still run.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.data
{
	using System;
	using System.Collections;

	using com.mivolix.pos.SetupPOS.util;
	using com.mivolix.pos.SetupPOS.dynamic.action;
	using com.mivolix.pos.SetupPOS.dynamic.data;
	using Action = com.mivolix.pos.SetupPOS.dynamic.action.Action;

	public class Item : Data
	{
		internal const int ITEM_TYPE_CHOICE  = 0;
		internal const int ITEM_TYPE_CHECK   = 1;
		internal const int ITEM_TYPE_UNCHECK = 2;

		/// <summary>
		/// Defaults to choice; an unrecognised "type" value leaves it unchanged.
		/// </summary>
		private int				m_iType = 0;
		private DataLabel		m_objLabel = null;
		private ArrayList		m_listOfActions = new ArrayList();

		public Item()
		{
		}

		public virtual ArrayList ListOfActions
		{
			get
			{
				return(m_listOfActions);
			}
		}
		
		public virtual int Type
		{
			get
			{
				return(m_iType);
			}
		}

		/// <summary>
		/// Returns an empty string when no label child was added.
		/// </summary>
		public virtual String Label
		{
			get
			{
				if (m_objLabel == null)
				{
					return "";
				}
				return(m_objLabel.Value);
			}
		}

		public override void SetAttributes(String strName, String strValue)
		{
			base.SetAttributes(strName, strValue);
			if (strName == "value")
			{
				m_strValue = strValue;
			}
			else if (strName == "type")
			{
				if (strValue == "choice")
				{
					m_iType = ITEM_TYPE_CHOICE;
				}
				else if (strValue == "check")
				{
					m_iType = ITEM_TYPE_CHECK;
				}
				else	if (strValue == "uncheck")
				{
					m_iType = ITEM_TYPE_UNCHECK;
				}
			}
		}

		public override void Add(Element objNew)
		{
			base.Add(objNew);
			
			if (objNew is Action)
			{
				m_listOfActions.Add((Action)objNew);
			}
			else if (objNew is DataLabel)
			{
				// The stored label is replaced by whatever CloserLocale returns when given the
				// current one, which is null for the first label.
				m_objLabel = (DataLabel)((DataLabel)objNew).CloserLocale(m_objLabel);
			}
		}

		public override String ToString()
		{
			return("Item(" + this.GetType().Name + ", Label=" + this.Label + " , Value=" + this.Value + ")");
		}

		/// <summary>
		/// Actions run in the order they were added; a matching action that throws does not stop
		/// later ones.
		/// </summary>
		private void OnAction(int iActionType)
		{
			foreach (Action objAction in m_listOfActions)
			{
				if (objAction.Type == iActionType)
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

		public virtual void OnEntry()
		{
			OnAction(Action.ACTION_ON_ENTRY);
		}

		public virtual void OnExit()
		{
			OnAction(Action.ACTION_ON_EXIT);
		}
	}
}
