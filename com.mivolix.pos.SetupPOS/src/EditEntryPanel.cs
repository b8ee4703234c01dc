using System;
using System.Drawing;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.@dynamic;
using com.mivolix.pos.SetupPOS.@dynamic.ui;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.@dynamic.events;

namespace com.mivolix.pos.SetupPOS
{
    /// <summary>
    /// EditEntryPanel is the main panel shown anytime the user selectes a printer in
    /// the menu.
    /// </summary>
	internal class EditEntryPanel : EntryControl
	{
		/// <summary> the tab control that contains the UI for the selected printer </summary>
		private System.Windows.Forms.TabControl	m_objTabControl	   = null;

		/// <summary> is this panel read only </summary>
		private bool m_bReadOnly = true;

		#region Business Methods
		/// <summary>
		/// Handles properties, sets if this panel should be read only or not.
		/// </summary>
		internal bool ReadOnly
		{
			get
			{
				return m_bReadOnly;
			}
			set
			{
				// Setting this before Display only logs a warning, and the stored flag keeps its
				// old value.
				if (m_objTabControl == null)
				{
					Log.Warn("Display should be called before readonly.");
					return;
				}
				m_bReadOnly = value;
				foreach(object objTab in m_objTabControl.TabPages)
				{
					TabPage objTabPage = (TabPage) objTab;
					objTabPage.Enabled = !m_bReadOnly;
				}

				// set the flag to indicate we should update serial port setting when save page.
				if (false == m_bReadOnly)
				{
					// Once editing is enabled, Unload writes the serial port setting, but only if
					// the entry was modified.
					m_NeedUpdateSerialPortSetting = true;
				}
			}
		}

		/// <summary>
		/// Handles properties, supplies the IDManager for this Entry editor
		/// </summary>
		internal IDManager IDManager
		{
			get
			{
				if (m_objUIParent == null)
				{
					return null;
				}
				return m_objUIParent.IDManager;
			}
		}
		#endregion

		/// <summary>
		/// Called to display the specified entry
		/// </summary>
		/// <param name="objEditPanel">the panel to store our components</param>
		/// <param name="objEntry">the entry to display</param>
		internal void Display(Panel objEditPanel, Entry objEntry)
		{
			if (objEditPanel == null)
			{
				throw new SetupPOSException("objEditPanel == null");
			}
			if (objEntry == null)
			{
				throw new SetupPOSException("objEntry == null");
			}
			m_objEntry = objEntry;

			// Setup the tab control
			m_objTabControl = new TabControl();
			m_objTabControl.Dock    = DockStyle.Fill;
			m_objTabControl.SelectedIndexChanged   += this.SelectedIndexChanged;

			// Add our new control onto the parent panel that was passed in
			objEditPanel.Controls.Add(m_objTabControl);

			// Setup the UI Parent
			m_objUIParent = new UIParent(m_objEntry);
			// The static validation event is shared, so EntryValidation drops events whose sender
			// is another UIParent.
			UIParent.EntryValidateEvent += this.EntryValidation;
			BeginLoading();
			// Setup read only, showing the first page
			ReadOnly = true;
			if (m_listUIPages.Count > 0)
			{
				UIPage objUIPage = (UIPage)m_listUIPages[0];
				objUIPage.Show();
			}
		}

		/// <summary>
		/// Overridden to load the page into a tab page of our tab control.
		/// </summary>
		/// <param name="iIndex">the index of the page</param>
		internal override void Load(int iIndex)
		{
			if (iIndex < 0 || iIndex >= m_listUIPages.Count)
			{
				throw new SetupPOSException("Invalid load index");
			}
			UIPage objUIPage = (UIPage)m_listUIPages[iIndex];
			TabPage objTabPage = null;
			// add to end and then move to proper place
			objTabPage = new TabPage(objUIPage.Label);
			// Must be set outside the constructor for i18n
			objTabPage.ToolTipText = objUIPage.ToolTip;
			objTabPage.Dock    = DockStyle.Fill;
			objTabPage.Size    = this.m_objTabControl.ClientSize;
			this.m_objTabControl.TabPages.Add(objTabPage);
			// TabPages can only append, so the new tab is added at the end and later tabs are
			// shifted right to make room at iIndex.
			if (iIndex < (m_objTabControl.TabCount - 1))
			{
				// we need to put in the middle...
				for (int i = m_objTabControl.TabCount - 1 ; i > iIndex; i-- )
				{
					// For example, adding at index 1 with 4 tabs moves tabs 2→3 and 1→2, then
					// places the new one at 1.
					m_objTabControl.TabPages[i] = m_objTabControl.TabPages[i-1];
				}
				// now put the newly created page in its place
				m_objTabControl.TabPages[iIndex] = objTabPage;
			}
			objUIPage.Show(objTabPage);
			objUIPage.Initialize();
			MainFrame.Instance.ResizeToFit();
		}

		internal override void Unload(int iIndex)
		{
			if (iIndex >= this.m_objTabControl.TabCount || iIndex < 0)
			{
				return;
			}
			TabPage objTabPage = m_objTabControl.TabPages[iIndex];
			// Only tabs that have no controls left are removed.
			if (objTabPage.Controls.Count == 0)
			{
				// Before removal, the empty tab is moved next to the selected tab, so removing it
				// does not shift the selection onto another page.
				int itemp=m_objTabControl.SelectedIndex;
				if (iIndex!=itemp)
				{
					if (iIndex<itemp)
					{
						for (int i=iIndex ; i <itemp ; i++)
						{
							m_objTabControl.TabPages[i] = m_objTabControl.TabPages[i+1];
						}
						m_objTabControl.TabPages[itemp]=objTabPage;
					}
					else if (iIndex>(++itemp))
					{
						for (int i=iIndex;i>itemp;i--)
						{
							m_objTabControl.TabPages[i] = m_objTabControl.TabPages[i-1];
						}
						m_objTabControl.TabPages[itemp] = objTabPage;
					}
					
				}
				m_objTabControl.TabPages.Remove(objTabPage);
				objTabPage.Dispose();
			}
		}


		/// <summary>
		/// Called by the UIParent to indicate an entry validation event
		/// </summary>
		/// <param name="objSender">sender of the event</param>
		/// <param name="objValidationArgs">arguments for the validation event</param>
		private void EntryValidation(object objSender, EntryValidationArgs objValidationArgs)
		{
			if (objSender != m_objUIParent)
			{
				return;
			}
			MainFrame objProperties = MainFrame.Instance;

			switch (objValidationArgs.Type)
			{
				case EntryValidationArgs.EVENT_ENTRY_INVALID:
					objProperties.StatusBarText = objValidationArgs.Message;
					break;

				case EntryValidationArgs.EVENT_ENTRY_VALID:
					objProperties.StatusBarText = objValidationArgs.Message;
					break;
			}
		}

		/// <summary>
		/// Handles releasing resources and cleaning up
		/// </summary>
		internal void Unload()
		{
			// make the tab controls invisible
			m_objTabControl.Visible = false;

			// update serial port setting
			if (m_NeedUpdateSerialPortSetting)
			{
				if (null != m_objUIParent)
				{
					if (m_objUIParent.Entry.Modified)
					{
						this.UpdateSerialPortSetting();
					}
				}
			}
			// The flag is cleared, so a later entry starts read-only without a pending serial port
			// update.
			m_NeedUpdateSerialPortSetting = false;

			if (m_objUIParent != null)
			{
				m_objUIParent.Unload();
				m_objUIParent = null;
			}
			foreach (TabPage objPage in m_objTabControl.TabPages)
			{
				if (objPage != null)
				{
					objPage.Dispose();
				}
			}
			if (m_objTabControl != null)
			{
				m_objTabControl.Dispose();
			}
			UIParent.PageEvent -= this.objPageHandler;
		}

		/// <summary>
		/// Response to changing the tabs
		/// </summary>
		/// <param name="objSender">sender of this device, should be the TabControl</param>
		/// <param name="objEventArgs">Event arguments</param>
		private void SelectedIndexChanged(object objSender, EventArgs objEventArgs)
		{
			if (objSender != m_objTabControl)
			{
				return;
			}
			int iIndex = m_objTabControl.SelectedIndex;
			if (iIndex >= 0 && iIndex < m_listUIPages.Count)
			{
				UIPage objUIPage = (UIPage)m_listUIPages[iIndex];
				objUIPage.Show();
			}
		}

		/// <summary>
		///  layout
		/// </summary>
		internal void Layout()
		{
			if(this.m_listUIPages!=null)
			{
				// SelectedIndex is -1 when no tab exists, which makes this index out of range.
				UIPage objUIPage = (UIPage)m_listUIPages[this.m_objTabControl.SelectedIndex];
				objUIPage.Layout();
			}
		}
	}
}
