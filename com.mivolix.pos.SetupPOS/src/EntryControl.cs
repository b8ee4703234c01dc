/*
 * Loads a service's dynamic UI pages from an XML resource and routes page load and unload events
 * to a subclass. BeginLoading subscribes PagesUpdated to the static UIParent.PageEvent, parses the
 * entry's resource stream into m_objUIParent, then fires a load event for page 0. PagesUpdated
 * ignores other parents' events, refreshes m_listUIPages from the parent's children and calls Load
 * or Unload. MinSize combines the largest page width and height.
 */
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.@dynamic;
using com.mivolix.pos.SetupPOS.@dynamic.events;
using com.mivolix.pos.SetupPOS.@dynamic.ui;

namespace com.mivolix.pos.SetupPOS
{
	/// <summary>
	/// base control holding all the UI pages for a service
	/// </summary>
	internal abstract class EntryControl
	{
		/// <summary>
		/// Subscribed to a static event, so every control's handler receives every parent's events;
		/// PagesUpdated filters them by parent.
		/// </summary>
		internal UIParent.PageEventHandler objPageHandler;
		protected ArrayList m_listUIPages;
		protected Entry m_objEntry;
		protected UIParent m_objUIParent;

		/// <summary>
		/// Starts loading the UI pages for a service
		/// </summary>
		internal virtual void BeginLoading()
		{
			objPageHandler = new UIParent.PageEventHandler(PagesUpdated);
			
			// Subscription must come before FirePageEvent below, otherwise the first page event
			// would reach no handler and Load would not run.
			UIParent.PageEvent += objPageHandler;
			
			SetupPOSProps objProps = SetupPOSProps.Instance;
			AssemblyHelper objHelper = null;
			Stream objStream = null;
			
			objHelper =  objProps.GetAssemblyHelper("Location.SetupXML");
			
			objStream = objHelper.GetEntryInputStream(m_objEntry.ResourceName); 
			
			Log.Info("Loading..." + m_objEntry.ResourceName);
			
			DynamicUIParser.Parse(objStream, m_objUIParent);
			
			// Index 0 asks the subclass to load the first page once parsing has filled the
			// parent's children.
			m_objUIParent.FirePageEvent(
				(int) DynamicUIParser.PageEventType.EVT_LOAD_PAGE,
				0
				);
			
			if (objStream != null)
			{
				try
				{
					// A close failure is logged as a warning and does not stop the helper and
					// properties from being released.
					objStream.Close();
				}
				catch (IOException ioe)
				{
					Log.Warn(ioe);
				}
			}
			
			if (objHelper != null)
			{
				objProps.Free(objHelper);
			}
			
			if (objProps != null)
			{
				objProps.Release();
			}
		}

		/// <summary>
		/// When entry update, catch and update relation setting immediately
		/// </summary>
		public void UpdateSerialPortSetting()
		{
			try 
			{
				m_NeedUpdateSerialPortSetting = false;
				// Applies only when this entry has EPurasSupport exactly "TRUE" and a serial
				// PortType; a non-numeric PortType throws and is caught below.
				if (m_objEntry !=null && 
					m_objEntry["EPurasSupport"] != null &&
					m_objEntry["EPurasSupport"].Equals("TRUE") && 
					//Serial port
					int.Parse(m_objEntry["PortType"]) == Constants.EPURAS_PORT_SERIAL)
				{
					foreach (Entry  objEntry in EntryManager.Instance.GetEntries())
					{
						if (objEntry["EPurasSupport"] != null &&    
							objEntry["EPurasSupport"].Equals("TRUE") && 
						    //Acquire entry which uses the same port
							int.Parse(objEntry["PortType"]) == Constants.EPURAS_PORT_SERIAL &&
							objEntry["PortName"].Equals(m_objEntry["PortName"]))
						{
							objEntry["BaudRate"] =  m_objEntry["BaudRate"];
							objEntry["BitLength"] =  m_objEntry["BitLength"];
							objEntry["Parity"] =  m_objEntry["Parity"];
							objEntry["StopBits"] =  m_objEntry["StopBits"];
							objEntry["FlowType"] =  m_objEntry["FlowType"];
						}
					}
				}
			} 
			catch (Exception e)
			{
				// Any failure, including a parse error in another entry, ends the loop; entries
				// already updated keep the copied values.
				Log.Info(e);
			}
		}
	
		/// <summary>
		/// EventHandler: Page status changes, procedure of load or unload UIpage  
		/// </summary>
		/// <param name="objSender">Control which fires event.</param>
		/// <param name="objPageEventArgs">Parameters related to event.</param>
		private void PagesUpdated(
			object objSender,
			PageEventArgs objPageEventArgs)
		{
			if (!object.ReferenceEquals(m_objUIParent, objPageEventArgs.UIParent))return;
			
			m_listUIPages = objPageEventArgs.UIParent.Children;
			
			switch ((DynamicUIParser.PageEventType) objPageEventArgs.Type)
			{
				case DynamicUIParser.PageEventType.EVT_LOAD_PAGE:
					Load(objPageEventArgs.Index);
					break;
				
				case DynamicUIParser.PageEventType.EVT_UNLOAD_PAGE:
					Unload(objPageEventArgs.Index);
					break;
			}
		}
		
		internal Size MinSize
		{
			get
			{
				return new Size(MinWidth, MinHeight);
			}
		}

		internal int MinHeight
		{
			get
			{
				// Pages of 300x200 and 250x400 give a MinSize of 300x400; with no pages it is 0.
				int iMinHeight = 0;
				if (m_listUIPages != null)
				{
					foreach (Object objIndex in m_listUIPages)
					{
						iMinHeight = Math.Max(((UIPage)objIndex).Size.Height, iMinHeight);
					}
				}
				return iMinHeight;
			}
		}

		internal int MinWidth
		{
			get
			{
				int iMinWidth = 0;
				if (m_listUIPages != null)
				{
					foreach (Object objIndex in m_listUIPages)
					{
						iMinWidth = Math.Max(((UIPage)objIndex).Size.Width, iMinWidth);
					}
				}
				return iMinWidth;
			}
		}

		/// <summary>
		/// Procedure of load UIpage  
		/// </summary>
		internal abstract void Load  (int iIndex);

		/// <summary>
		/// Procedure of unload UIpage
		/// </summary>
		internal abstract void Unload(int iIndex);
				
		protected bool m_NeedUpdateSerialPortSetting = false;

	}
}
