using System;
using System.Collections;
using System.IO;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS
{
	/// <summary>
	/// One device of the POS configuration: its properties by name ("ServiceObject.Type",
	/// "LogicalName.Name", "Device.HardwarePath", the &lt;Property&gt; names), and the defaults the
	/// device definitions set for them.
	/// </summary>
	internal class Entry
	{
		internal delegate void EntryModifiedHandler(object objSender, string strProperty);
		internal static event EntryModifiedHandler EntryModified;

		private Hashtable m_htProperties = new Hashtable();
		private Hashtable m_htDefaults = new Hashtable();
		private bool m_bNotify = false;
		private bool m_bModified = false;

		// Names of the device definitions held by the SetupXML assembly, read once
		private static ArrayList m_listDefinitions = null;

		/// <summary>
		/// A null value removes the property. A change is reported through EntryModified while
		/// Notify is set.
		/// </summary>
		internal string this[string strName]
		{
			get
			{
				return (string)m_htProperties[strName];
			}
			set
			{
				if (value == (string)m_htProperties[strName])
				{
					return;
				}
				if (value == null)
				{
					m_htProperties.Remove(strName);
				}
				else
				{
					m_htProperties[strName] = value;
				}
				m_bModified = true;
				if (m_bNotify && EntryModified != null)
				{
					EntryModified(this, strName);
				}
			}
		}

		/// <summary>
		/// With bDefault the default value of the property, else its value.
		/// </summary>
		internal string this[string strName, bool bDefault]
		{
			get
			{
				return bDefault ? (string)m_htDefaults[strName] : this[strName];
			}
			set
			{
				if (!bDefault)
				{
					this[strName] = value;
				}
				else if (value == null)
				{
					m_htDefaults.Remove(strName);
				}
				else
				{
					m_htDefaults[strName] = value;
				}
			}
		}

		internal bool Notify
		{
			get { return m_bNotify; }
			set { m_bNotify = value; }
		}

		internal bool Modified
		{
			get { return m_bModified; }
		}

		internal bool IsManaged
		{
			get { return EntryManager.Instance.IsManaged(this); }
		}

		internal string[] AllProperties
		{
			get
			{
				string[] astrKeys = new string[m_htProperties.Count];
				m_htProperties.Keys.CopyTo(astrKeys, 0);
				return astrKeys;
			}
		}

		/// <summary>
		/// A device that SetupPOS has a definition for; the others are shown under "Other".
		/// </summary>
		internal bool IsSupportedDevice
		{
			get
			{
				string strName = DefinitionName;
				return strName != null && Definitions.Contains(Constants.FOLDER_SETUPXML + strName + ".xml");
			}
		}

		/// <summary>
		/// The name the device's definition stands under: the service object name, with the
		/// "(v1_...)" suffix that Restore cuts off and Save puts back from CoreVersion on an EPuras
		/// entry ("DM-D30" and 1.14.0001T1 give "DM-D30(v1_14_0001T1)").
		/// </summary>
		private string DefinitionName
		{
			get
			{
				string strName = this[EntryManager.PROP_SERVICEOBJECT_NAME];
				string strCore = this[Constants.CORE_VERSION];
				if (strName != null && strCore != null && strName.IndexOf("(") == -1 && Constants.EPURAS_TRUE.Equals(this[Constants.EPURAS_EPURASSUPPORT]))
				{
					strName += "(v" + strCore.Replace(".", "_") + ")";
				}
				return strName;
			}
		}

		/// <summary>
		/// The definition of the pages: the Add wizard for a new entry, the device's own
		/// definition, or the one for other makers' devices.
		/// </summary>
		internal string ResourceName
		{
			get
			{
				if (this[EntryManager.PROP_SERVICEOBJECT_NAME] == null)
				{
					return Constants.FOLDER_SETUPXML + "AddEntry.xml";
				}
				if (IsSupportedDevice)
				{
					return Constants.FOLDER_SETUPXML + DefinitionName + ".xml";
				}
				return Constants.FOLDER_SETUPXML + "Other.xml";
			}
		}

		private static ArrayList Definitions
		{
			get
			{
				if (m_listDefinitions == null)
				{
					SetupPOSProps objProps = SetupPOSProps.Instance;
					AssemblyHelper objHelper = null;
					try
					{
						objHelper = objProps.GetAssemblyHelper("Location.SetupXML");
						m_listDefinitions = new ArrayList(objHelper.Entries());
					}
					catch (SetupPOSException e)
					{
						Log.Error(e);
						return new ArrayList();
					}
					finally
					{
						if (objHelper != null)
						{
							objProps.Free(objHelper);
						}
						objProps.Release();
					}
				}
				return m_listDefinitions;
			}
		}

		internal Entry Clone()
		{
			Entry objEntry = new Entry();
			objEntry.m_htProperties = (Hashtable)m_htProperties.Clone();
			objEntry.m_htDefaults = (Hashtable)m_htDefaults.Clone();
			return objEntry;
		}

		/// <summary>
		/// Takes name/value pairs as defaults; a property is set to its default when bOverwrite or
		/// when it has no value yet.
		/// </summary>
		internal void SetDefaults(string[] astrNameValues, bool bOverwrite)
		{
			if (astrNameValues.Length % 2 != 0)
			{
				throw new SetupPOSException("Defaults must be name/value pairs");
			}
			for (int i = 0; i < astrNameValues.Length; i += 2)
			{
				m_htDefaults[astrNameValues[i]] = astrNameValues[i + 1];
				if (bOverwrite || this[astrNameValues[i]] == null)
				{
					this[astrNameValues[i]] = astrNameValues[i + 1];
				}
			}
		}

		/// <summary>
		/// Sets the property back to its default, when bForce or when it has no value.
		/// </summary>
		internal void ResetProperty(string strName, bool bForce)
		{
			string strDefault = (string)m_htDefaults[strName];
			if (strDefault != null && (bForce || this[strName] == null))
			{
				this[strName] = strDefault;
			}
		}

		internal void ClearDefaultValues()
		{
			m_htDefaults.Clear();
		}

		/// <summary>
		/// Removes the named properties, or with bExclude all the others.
		/// </summary>
		internal void Remove(string[] astrNames, bool bExclude)
		{
			ArrayList listNames = new ArrayList(astrNames);
			foreach (string strName in AllProperties)
			{
				if (listNames.Contains(strName) != bExclude)
				{
					this[strName] = null;
				}
			}
		}
	}
}
