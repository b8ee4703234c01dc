/*
 * Parameter element whose "type" attribute says how its "value" string is read: as the ID of a UI
 * object resolved through the attached UIParent's IDManager, as a constant, or as a property name
 * on the UIParent. Each accessor checks the type and throws SetupPOSException on a mismatch, so
 * callers switch on Type before reading. The UIParent arrives either as a child through Add or
 * through the setter.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.data
{
	using System;
	using com.mivolix.pos.SetupPOS.util;
	using com.mivolix.pos.SetupPOS.dynamic.ui;

	public class Param : Data
	{
		internal const int PARAM_TYPE_ID = 0;
		internal const int PARAM_TYPE_CONST = 1;
		internal const int PARAM_TYPE_XMLITEM = 2;
		// no "type" attribute names it, so no param has it
		internal const int PARAM_TYPE_XMLITEM_SCHEMANAME = 3;
		/// <summary>
		/// A value of -1 means no valid type; it stays so until "type" is set or the setter
		/// receives a supported code.
		/// </summary>
		private int m_iType = -1;
		private UIParent m_objUIParent = null;

		public Param()
		{
		}

		/// <summary>
		/// Requires the const type; unlike the ID and property accessors, it does not need a
		/// UIParent.
		/// </summary>
		internal virtual String Const
		{
			get
			{
				if (m_strValue == null)
				{
					throw new SetupPOSException("Value is null."); 
				}

                if (m_iType != PARAM_TYPE_CONST)
				{
					throw new SetupPOSException("Invalid parameter request.");
				}
				return (m_strValue);
			}
		}

		internal virtual int Type
		{
			get
			{
				return (m_iType);
			}
			// Accepts only the ID, const and property-name codes. Any other code, including
			// PARAM_TYPE_XMLITEM_SCHEMANAME, is logged and stored as -1 instead of throwing.
			set
			{
				switch (value)
				{
					case Param.PARAM_TYPE_ID:
					{
						m_iType = value;
						break;
					}

					case Param.PARAM_TYPE_CONST:
					{
						m_iType = value;
						break;
					}

					case Param.PARAM_TYPE_XMLITEM:
					{
						m_iType = value;
						break;
					}

					default:
					{
						Log.Warn("Not Supported - " + value.ToString());
						m_iType = -1;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Needs a UIParent and the ID type, and returns whatever the IDManager finds for the
		/// value.
		/// </summary>
		internal virtual UIObject UIObject
		{
			get
			{
				if (m_objUIParent == null)
				{
					throw new SetupPOSException("UIParent is null.");
				}
				if (m_strValue == null)
				{
					throw new SetupPOSException("Value is null.");
				}
				if (m_iType != PARAM_TYPE_ID)
				{
					throw new SetupPOSException("Invalid parameter request.");
				}

				return (m_objUIParent.IDManager.GetObject(m_strValue));
			}
		}

		internal virtual UIParent UIParent
		{
			set
			{
				m_objUIParent = value;
			}
			
			get
			{
				return (m_objUIParent);
			}
		}

		/// <summary>
		/// Returns the raw property name for writing or resetting, while XMLItemValue returns that
		/// property's value through GetProperty. Both require a UIParent even though only the
		/// lookup uses it.
		/// </summary>
		internal virtual String XMLItem
		{
			get
			{
				if (m_objUIParent == null)
				{
					throw new SetupPOSException("UIParent is null.");
				}
				if (m_strValue == null)
				{
					throw new SetupPOSException("Value is null.");
				}
				if (m_iType != PARAM_TYPE_XMLITEM)
				{
					throw new SetupPOSException("Invalid parameter request.");
				}
				return (m_strValue);
			}
		}

		internal virtual String XMLItemValue
		{
			get
			{
				if (m_objUIParent == null)
				{
					throw new SetupPOSException("UIParent is null.");
				}
				if (m_strValue == null)
				{
					throw new SetupPOSException("Value is null.");
				}
				if (m_iType != PARAM_TYPE_XMLITEM)
				{
					throw new SetupPOSException("Invalid parameter request.");
				}
				return (m_objUIParent.GetProperty(m_strValue));
			}
		}

		public override void Add(Element objNew)
		{
			base.Add(objNew);
			if (objNew is UIParent)
			{
				this.UIParent = (UIParent)objNew;
			}
		}

		/// <summary>
		/// An unknown type sets -1 before throwing, so a caller that catches the error is left with
		/// an untyped param.
		/// </summary>
		public override void SetAttributes(String strName, String strValue)
		{
			base.SetAttributes(strName, strValue);
			if (strName == "type")
			{
				if (strValue == "id")
				{
					m_iType = PARAM_TYPE_ID;
				}
				else if (strValue == "const")
				{
					m_iType = PARAM_TYPE_CONST;
				}
				else	if (strValue == "xmlItem")
				{
					m_iType = PARAM_TYPE_XMLITEM;
				}
				else
				{
					m_iType = -1;
					throw new SetupPOSException("Invalid param type found - " + strValue);
				}
				return;
			}
			if (strName == "value")
			{
				m_strValue = strValue;
			}
		}

		/// <summary>
		/// Both -1 and any unlisted code print as -1.
		/// </summary>
		public override String ToString()
		{
			String strType = "";
			switch (m_iType)
			{
				case Param.PARAM_TYPE_ID:
				{
					strType = "id";
					break;
				}

				case Param.PARAM_TYPE_CONST:
				{
					strType = "const";
					break;
				}

				case Param.PARAM_TYPE_XMLITEM:
				{
					strType = "xmlItem";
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
			return("Param(Value=" + m_strValue + ", type=" + strType + ")");
		}
	}
}
