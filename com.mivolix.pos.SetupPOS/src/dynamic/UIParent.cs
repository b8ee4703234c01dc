/*
 * Keeps the top-level UI objects of the dynamic interface and ties them to an Entry, which holds
 * the property values read and written here, and to an IDManager. Elements come in through Add,
 * which keeps only UIObject instances. Unload unloads each child, resets the IDManager and reports
 * collected errors at the end. Page and validation notices go out through two static events, so
 * every subscriber hears from every UIParent instance. SerchAndUpdateParentPrinter walks the child
 * trees depth first to find the control with ID parentPrinter and select a value in it.
 */
using System;
using System.Collections;
using System.Text;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.dynamic.ui;
using com.mivolix.pos.SetupPOS.dynamic.events;

namespace com.mivolix.pos.SetupPOS.dynamic
{
	/// <summary>
	/// The UIParent class represents the topmost class
	/// of the dynamic interface hierarchy. 
	/// </summary>
	internal class UIParent : Element
	{
		private ArrayList m_listOfChildren = new ArrayList();

		private Entry m_objEntry;
		private IDManager m_objIDManager;

		internal delegate void PageEventHandler(object objSource, PageEventArgs objPageEventArgs);
		internal delegate void EntryValidationHandler(object objSource, EntryValidationArgs objEntryValidationArgs);
		internal static event PageEventHandler PageEvent;
		internal static event EntryValidationHandler EntryValidateEvent;

		internal UIParent(Entry objEntry)
		{
			m_objIDManager = new IDManager();
			m_objEntry = objEntry;
		}

		#region private member accessors

		/// <summary>
		/// sets the Children to the specified arraylist
		/// </summary>
		internal ArrayList Children
		{
			get
			{
				return m_listOfChildren;
			}
			set
			{
				m_listOfChildren = value;
			}
		}

		internal IDManager IDManager
		{
			get
			{
				return m_objIDManager;
			}
		}

		internal Entry Entry
		{
			get
			{
				return m_objEntry;
			}
		}
		#endregion

		#region implemented interface methods
		/// <summary>
		/// not used.
		/// </summary>
		/// <param name="strName">name of the xml attribute.</param>
		/// <param name="strValue">value of the xml attribute.</param>
		public void SetAttributes(string strName,string strValue)
		{
		}

		/// <summary>
		/// Add the UIPages objects to list of children of UIParent
		/// </summary>
		/// <param name="objNew">new UI page</param>
		public void Add(Element objNew)
		{
			// Non-UIObject elements are dropped silently, and an element already in the list (by
			// Equals) is not added twice, so Unload can cast every child to UIObject.
			if(objNew is com.mivolix.pos.SetupPOS.dynamic.ui.UIObject)
			{
				if(!m_listOfChildren.Contains(objNew))
				{
					m_listOfChildren.Add(objNew);
				}
			}
		}

		internal void Unload()
		{
			Log.Info("Starting to unload all the UIPages.");

			bool blnException = false;
			StringBuilder strError = new StringBuilder(
				"Unloading of UIObjects threw the following error message(s) -");
			// Always unloads the head and then removes it, so a SetupPOSException from one child
			// is recorded and the loop goes on to the rest; other exception types leave the method
			// at once.
			while(m_listOfChildren.Count > 0)
			{
				try
				{
					((UIObject) m_listOfChildren[0]).Unload();
				}
				catch(SetupPOSException se)
				{
					blnException = true;
					strError.Append(" {" + se.ToString() + "}");
				}
				m_listOfChildren.RemoveAt(0);
			}
			m_listOfChildren.Clear();
			// If children have not released their IDs by now, the manager is forced empty so a
			// later load starts from an empty manager.
			if (!m_objIDManager.Empty)
			{
				Log.Warn("IDManager is not empty!!!");
				m_objIDManager.Empty = true;
			}
			// Thrown only after every child is removed, with each collected message in braces.
			if (blnException)
			{
				throw new SetupPOSException(strError.ToString());
			}
			Log.Info("All dynamic UI objects unloaded.");
		}

		internal string GetProperty(string strName)
		{
			return m_objEntry[strName];
		}

		internal string GetDefaultProperty(string strName)
		{
			return m_objEntry[strName, true];
		}

		internal void SetProperty(string strName, string strValue)
		{
			m_objEntry[strName] = strValue;
		}

		internal void FirePageEvent(int iType, int iIndex)
		{
			PageEventArgs objPageEventArgs = new PageEventArgs(iType);
			objPageEventArgs.UIParent = this;
			objPageEventArgs.Index = iIndex;
			// PageEventArgs carries this instance as UIParent, since the static event gives the
			// same handler notices from every UIParent.
			PageEvent(this, objPageEventArgs);
		}

		internal void FireValidationEvent(int iType, string strMessage)
		{
			EntryValidationArgs objEntryValidationArgs = new EntryValidationArgs(iType);
			objEntryValidationArgs.Message = strMessage;
			EntryValidateEvent(this, objEntryValidationArgs);
		}
		internal void ClearDefaultValues()
		{
			try
			{
				m_objEntry.ClearDefaultValues();
			}
			catch(Exception e)
			{
				Log.Error(e);
			}
		}
		
		public void SerchAndUpdateParentPrinter(string strSelect)
		{
			string strFindID = "parentPrinter";
			
			// Only descendants of each top-level child are searched, not the child itself; the
			// first match ends the loop whether or not Select succeeds.
			foreach(UIObject obj in m_listOfChildren)
			{
				UIObject objResult = SerchComponentByID(obj, strFindID);

				if(objResult != null)
				{
					try
					{
						objResult.Select(strSelect);
						objResult.Refresh();
					}
					catch(SetupPOSException)
					{
						break;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Recursively searches the children of obj for the
		/// UIObject whose ID matches strSearchID.
		/// </summary>
		/// <param name="obj">UIObject whose children are searched</param>
		/// <param name="strSearchID">Searching ID</param>
		/// <returns>the matching UIObject, or null if none is found</returns>
		protected UIObject SerchComponentByID(UIObject obj ,string strSearchID)
		{
			UIObject objFindResult = null;
			// Each child's ID is compared before descending into it, so the first match in child
			// order wins. The ID of obj itself is never compared.
			foreach(UIObject objTemp in obj.Children)
			{
				if(objTemp.ID.Equals(strSearchID))	
				{
					objFindResult = objTemp;
				}
				else
				{
					objFindResult = SerchComponentByID(objTemp, strSearchID);
				}
				if(objFindResult != null)
				{
					break;
				}
			}

			return objFindResult;
		}
		#endregion
	}
}
