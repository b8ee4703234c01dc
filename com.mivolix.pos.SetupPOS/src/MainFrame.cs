/*
 * Runs the main window of a device configuration tool. A tree on the left lists configured device
 * entries and an edit panel on the right shows the selected one. Menus, a toolbar and a context
 * menu drive copy, paste, delete, add, modify, save, restore, import, export and launching a
 * health check. The form is a lazily created singleton: the constructor builds the controls and
 * reads window placement from the SetupPOSProps singleton, and CreateComponents must be called
 * once afterwards to create the UposEntryTree, fetch the EntryManager and fill the tree, because
 * most methods use those two fields. The text of a selected leaf node is the key passed to
 * EntryManager.GetEntry throughout, and m_bIsSaved, written only by EnableSave and by the No
 * answer in ExitSetupPOS, decides whether restore, exit and health check prompt first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.port;
using com.mivolix.pos.SetupPOS.tree;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.@dynamic;

namespace com.mivolix.pos.SetupPOS
{
	/// <summary> Main frame of SetupPOS
	/// </summary>

	///--------------------------------------------------------------------
	// クラス メイン フレーム Mainフレーム
	///--------------------------------------------------------------------
	internal class MainFrame : System.Windows.Forms.Form
	{
		// for unit separator

		/// <summary> Separator
		/// </summary>
		private const string SEPARATOR = "-";

		/// <summary> Minimum Size for the main window
		/// </summary>
		private const int SETUPPOS_MIN_WIDTH = 640;

		/// <summary> Minimum Size for the main window
		/// </summary>
		private const int SETUPPOS_MIN_HEIGHT = 480;

		/// <summary> Tree splitter's initial position
		/// </summary>
		private const int SPLITTER_DEFAULT_POS = 30;

		/// <summary>
		/// Reapplies translated texts after the language changes. It refreshes Localize, relabels
		/// every menu, toolbar and context-menu item, clears the status bar and, when a tree node
		/// is selected, rebuilds the edit panel and the tree so they pick up the new texts. Modify
		/// mode survives the rebuild.
		/// </summary>
		internal virtual void  ChangeLocale()
		{
			// Refresh has to run before SetText; otherwise the GetString calls would still return
			// texts of the previous language.
			m_objLocalize.Refresh();
			SetText();
			//clear out the status bar
			m_objStatusBarLabel.Text = "";
			// Without a selection there is no edit panel to rebuild, so only the captions change.
			if (m_objTree.SelectedNode != null)
			{
				//update only if a device is selected
				try
				{
					// to relod the locale text.
					Display(null, true);
					// to update the Tree view.
					UpdateTree();
					// Writable mode is applied again after UpdateTree. If UpdateTree found the
					// tree empty it has already cleared the Modify check through SetModifiable,
					// and this step is skipped.
					if (m_objMenuItemModify.Checked)
					{
						SetReadOnly(false);
					}
				}
				catch (SetupPOSException e)
				{
					// A SetupPOSException while reloading is only logged; the captions set by
					// SetText stay in place.
					Log.Error(e);
				}
			}
		}

		/// <summary> to set SetupPOS Text messages
		/// </summary>
		private void SetText()
		{
			// Every caption is looked up in Localize by key. One SetupPOSException from any
			// GetString ends the rest of the assignments for this call and is logged as a warning,
			// so later items keep their previous text.
			try
			{
				Localize objLocalize = m_objLocalize;

				// application title
				this.Text = objLocalize.GetString("title");

				// File Menu
				m_objMenuItemFile.Text = objLocalize.GetString("FileMenu");
				m_objMenuItemSave.Text = objLocalize.GetString("SaveMenuItem");
				m_objMenuItemRestore.Text = objLocalize.GetString("RestoreMenuItem");
				m_objMenuItemImport.Text = objLocalize.GetString("ImportMenuItem");
				m_objMenuItemExport.Text = objLocalize.GetString("ExportMenuItem");
				m_objMenuItemExit.Text = objLocalize.GetString("ExitMenuItem");

				// Edit Menu 
				m_objMenuItemEdit.Text = objLocalize.GetString("EditMenu");
				m_objMenuItemCopy.Text = objLocalize.GetString("CopyMenuItem");
				m_objMenuItemPaste.Text = objLocalize.GetString("PasteMenuItem");
				m_objMenuItemDelete.Text = objLocalize.GetString("DeleteMenuItem");
				m_objMenuItemAdd.Text = objLocalize.GetString("AddMenuItem");
				m_objMenuItemModify.Text = objLocalize.GetString("ModifyMenuItem");

				// View Menu 
				m_objMenuItemView.Text = objLocalize.GetString("ViewMenu");
				m_objMenuItemToolbar.Text = objLocalize.GetString("ToolbarMenuItem");
				m_objMenuItemStatusbar.Text = objLocalize.GetString("StatusBarMenuItem");
				// The same three sort keys are used again for the toolbar drop-down items below,
				// so menu and toolbar always show identical sort labels.
				m_objMenuMIVOLIXView.Text = objLocalize.GetString("SortByMIVOLIX");
				m_objMenuLDNView.Text = objLocalize.GetString("SortByLDN");
				m_objMenuConnView.Text = objLocalize.GetString("SortByConnection");
				m_objMenuItemAutoExp.Text = objLocalize.GetString("ExpandTreeMenuItem");

				// Tools Menu 
				m_objMenuItemTools.Text = objLocalize.GetString("ToolsMenu");
				m_objMenuItemServiceSetting.Text = objLocalize.GetString("ServiceSettingsMenuItem");
				m_objMenuItemPreferences.Text = objLocalize.GetString("PreferencesMenuItem");

				// Help Menu 
				m_objMenuItemHelp.Text = objLocalize.GetString("HelpMenu");
				m_objMenuItemAbout.Text = objLocalize.GetString("AboutMenuItem");

				// Toolbar tool tips
				m_objToolItemSave.ToolTipText = objLocalize.GetString("SaveToolTip");
				m_objToolItemCopy.ToolTipText = objLocalize.GetString("CopyToolTip");
				m_objToolItemPaste.ToolTipText = objLocalize.GetString("PasteToolTip");
				m_objToolItemDelete.ToolTipText = objLocalize.GetString("DeleteToolTip");
				m_objToolItemAdd.ToolTipText = objLocalize.GetString("AddToolTip");
				m_objToolItemModify.ToolTipText = objLocalize.GetString("ModifyToolTip");

				// Only the drop-down button gets a tooltip. Its three items get full captions
				// because they appear as menu entries.
				m_objToolItemView.ToolTipText = objLocalize.GetString("SortToolTip");
				m_objToolbarLDNView.Text = objLocalize.GetString("SortByLDN");
				m_objToolbarMIVOLIXView.Text = objLocalize.GetString("SortByMIVOLIX");
				m_objToolbarConnView.Text = objLocalize.GetString("SortByConnection");

				m_objToolItemServiceSetting.ToolTipText = objLocalize.GetString("ServiceSettingsToolTip");
				m_objToolItemPreferences.ToolTipText = objLocalize.GetString("PreferencesToolTip");

				// Popup menu items
				m_objRightMenuCopy.Text = objLocalize.GetString("CopyRightMenuItem");
				m_objRightMenuPaste.Text = objLocalize.GetString("PasteRightMenuItem");
				m_objRightMenuDelete.Text = objLocalize.GetString("DeleteRightMenuItem");
				m_objRightMenuAdd.Text = objLocalize.GetString("AddRightMenuItem");
				m_objRightMenuModify.Text = objLocalize.GetString("ModifyRightMenuItem");
				m_objRightMenuCH.Text = objLocalize.GetString("CheckHealthRightMenuItem");

				// Button captions depend on the "Config.ToolItemText" preference. ShowToolItemText
				// runs last so that it reads from the Localize that was just refreshed.
				ShowToolItemText(m_objSetupPOSProps.GetBoolean("Config.ToolItemText"));
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}

		/// <summary> Displays the view for a Entry.
		/// </summary>
		/// <param name="objDevice"> specified entry object.
		/// </param>
		/// <param name="bReload"> switch true=refresh the panel.
		/// </param>
		internal virtual void Display(Entry objDevice, bool bReload)
		{
			// There are three paths. With an explicit entry, that entry is shown unless it is
			// already shown and no reload was asked. Without one, the selected tree node decides.
			// On both paths that get past the checks, the old panel is torn down and a new
			// EditEntryPanel is built in m_objEditComposite for m_objLastSelectedEntry.
			if (objDevice != null)
			{
				// Clicking the same entry again does not rebuild the panel, so edits not yet
				// stored in the panel are kept.
				if (objDevice == m_objLastSelectedEntry && !bReload)
				{
					return ;
				}
				m_objLastSelectedEntry = objDevice;
			}
			else
			{
				Entry objEP = null;

				TreeNode objNode = m_objTree.SelectedNode;
				// A node with children is a grouping node and has no entry of its own. With reload
				// asked, UposEntryTree.SelectFirstLeaf is called so that some device becomes
				// selected. Either way nothing is rebuilt in this call.
				if (objNode == null || objNode.GetNodeCount(false) > 0)
				{
					//if the user hasn't selected an lead entry, select it
					if (bReload)
						m_objUposEntryTree.SelectFirstLeaf();
					// return
					return ;
				}

				// return if same node
				String objText = objNode.Text;
				// The parent node text and the result of Check_DuplicateEntry for the leaf text
				// are stored on EntryManager first, so both are in place when GetEntry runs just
				// after.
				m_objEntryManager.device_check = objNode.Parent.Text;
				bool chk = m_objEntryManager.Check_DuplicateEntry(objNode.Text);
				m_objEntryManager.device_Duplicate = chk;
				objEP = m_objEntryManager.GetEntry(objText);
				if (objEP == null)
				{
					objEP = m_objEntryManager.GetEntry(objText);
				}
				// Same rule as the explicit case: an unchanged selection without reload keeps the
				// current panel.
				if (!bReload && m_objLastSelectedEntry != null && m_objLastSelectedEntry == objEP)
				{
					return ;
				}
				m_objLastSelectedEntry = objEP;
			}
			
			//clear out the composite
			ClearEditComposite();
			
			// The previous panel gets Unload before the field is replaced. ClearEditComposite just
			// above has already disposed its controls.
			ResetEditPanel();
			
			m_objEditEntryPanel = new EditEntryPanel();
			// The new panel fills m_objEditComposite with controls for the entry. ResizeToFit and
			// EditPanel_Resized work on this panel from now on.
			m_objEditEntryPanel.Display(m_objEditComposite, m_objLastSelectedEntry);
			
			//clear the menu
			if (!bReload)
			{
				// A new selection clears the Modify state on menu, context menu and toolbar. Only
				// a reload keeps it.
				SetModifiable(false);
			}
			else
			{
				// On reload the writable state carries over. If Modify is checked but the new
				// panel came up read-only, it is made writable.
				if (m_objMenuItemModify.Checked && m_objEditEntryPanel.ReadOnly)
					SetReadOnly(false);
			}
		}
		
		/// <summary> Clear the guts of the provided edit composite
		/// </summary>
		private void ClearEditComposite()
		{
			// Disposing a control removes it from its parent, so a copy of Controls is enumerated
			// while disposing.
			foreach (Control objControl in new System.Collections.ArrayList(m_objEditComposite.Controls))
			{
				// Dispose also removes the control from the composite, which is why a copy of the
				// collection is walked. The composite is empty afterwards.
				objControl.Dispose();
			}
		}
		
		/// <summary> Resizes the main panel to display all of the entry panel if it
		/// has changed size (for internationalization)
		/// </summary>
		internal void ResizeToFit()
		{
			// There is nothing to fit before a panel exists.
			if (m_objEditEntryPanel == null)
				return ;
			
			// The panel's minimum width becomes MinExtra, the least width the splitter leaves for
			// the right side.
			m_objSplitter.MinExtra = m_objEditEntryPanel.MinWidth;
			int w = m_objEditComposite.Size.Width;

			if (w < m_objSplitter.MinExtra)
			{
				//We need to resize the splitter smaller
				// If Size is less than zero then the form is minimized
				if (this.Size.Width >= 0)
				{
					// Example: MinExtra 300, composite width 250 and SplitPosition 200. The
					// splitter moves 50 to the left, to 150, so the right side gains the missing
					// 50 pixels, and the panel is then laid out again at its new size.
					m_objSplitter.SplitPosition = m_objSplitter.SplitPosition - (m_objSplitter.MinExtra - w);
      
					m_objEditEntryPanel.Layout();
				}
			}
		}
		
		/// <summary> Performs the cleanup steps when an editing panel is no longer needed
		/// </summary>
		internal void ResetEditPanel()
		{
			// Unload runs before the field is cleared so the panel can release what it holds. A
			// failing Unload is logged and the field is still cleared, so the next Display always
			// starts with a fresh panel.
			if (m_objEditEntryPanel != null)
			{
				try
				{
					m_objEditEntryPanel.Unload();
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
			}

			m_objEditEntryPanel = null;
		}
		
		/// <summary> The current entry has been modified, enable save
		/// </summary>
		internal virtual void EntryModified()
		{
			// Any edit marks the settings unsaved through EnableSave. That also clears m_bIsSaved,
			// so restore, exit and health check will ask first.
			EnableSave(true);
		}
		
		/// <summary> Sets the readonly mode of the edit panel
		/// </summary>
		internal virtual void SetReadOnly(bool bReadOnly)
		{
			// Without a panel the request is dropped and not remembered. A panel built later gets
			// its state from Display.
			if (m_objEditEntryPanel != null)
				m_objEditEntryPanel.ReadOnly = bReadOnly;
		}
		
		//--------------------------------------------------------------------
		// Private Variables
		//--------------------------------------------------------------------
		
		/// <summary> </summary>
		private System.Windows.Forms.StatusBar m_objStatusBarLabel;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemFile;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemEdit;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemView;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemTools;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemHelp;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemAbout;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemSave;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemExit;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemCopy;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemToolbar;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemStatusbar;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemPreferences;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemServiceSetting;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemPaste;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemDelete;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemAdd;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemModify;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemAutoExp;
		
		/// <summary> </summary>
		private System.Windows.Forms.ToolBar m_objToolBar;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemSave;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemCopy;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemPaste;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemDelete;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemAdd;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemModify;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemView;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objToolbarLDNView;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objToolbarMIVOLIXView;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objToolbarConnView;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemServiceSetting;

		/// <summary> </summary>
		private System.Windows.Forms.ToolBarButton m_objToolItemPreferences;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuMIVOLIXView;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuConnView;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuLDNView;
		
		/// <summary> </summary>
		private System.Windows.Forms.TreeView m_objTree;
		
		/// <summary> </summary>
		private System.Windows.Forms.Panel m_objEditComposite;
		
		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemRestore;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemImport;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objMenuItemExport;

		/// <summary> </summary>
		private System.Windows.Forms.Splitter m_objSplitter;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objRightMenuCopy;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objRightMenuPaste;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objRightMenuDelete;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objRightMenuAdd;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objRightMenuModify;

		/// <summary> </summary>
		private System.Windows.Forms.MenuItem m_objRightMenuCH;
		
		/// <summary> m_objSetupPOSProps</summary>
		private SetupPOSProps m_objSetupPOSProps = SetupPOSProps.Instance;
		
		/// <summary> m_objLocalize</summary>
		private Localize m_objLocalize = Localize.Instance;
		
		/// <summary> m_objImageHelper</summary>
		private ImageHelper m_objImageHelper = ImageHelper.Instance;
		
		// handle to only instance
		/// <summary> m_objSingelton</summary>
		static private MainFrame m_objSingelton = null;
		
		// the last entry selected from the tree
		/// <summary> m_objLastSelectedEntry</summary>
		private Entry m_objLastSelectedEntry;
		
		// the entry selected to copy
		/// <summary> m_objEntrySelected</summary>
		private Entry m_objEntrySelected;
		
		/// <summary> m_objEditEntryPanel</summary>
		private EditEntryPanel m_objEditEntryPanel;
		
		/// <summary> m_objEntryManager</summary>
		private EntryManager m_objEntryManager;
		
		/// <summary> m_objUposEntryTree</summary>
		private UposEntryTree m_objUposEntryTree;
		
		/// <summary> True if the settings were saved to the Registry</summary>
		private bool m_bIsSaved = true;
		
		/// <summary> private constructor</summary>
		private MainFrame()
		{
			// InitializeComponent creates every control and CustomInitialize then wires handlers
			// and places the window. The order matters because the handlers and image lists refer
			// to controls made in the first call. The tree wrapper and EntryManager are still null
			// at this point.
			InitializeComponent();
			CustomInitialize();
		}
		
		/// <summary> This method performs the permission-sensitive actions needed to create
		/// the environment
		/// </summary>
		internal  void  CreateComponents()
		{
			// UposEntryTree wraps m_objTree. It and the EntryManager singleton must exist before
			// UpdateTree, Init and Display, which all use them.
			m_objUposEntryTree = new UposEntryTree(m_objTree);
			m_objEntryManager = EntryManager.Instance;
			try
			{
				// A failed tree fill is only logged, so the window still opens. Init then finds no
				// nodes and disables the entry buttons.
				UpdateTree();
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}

			try
			{
				// for init();
				Init();
				// Nothing has been copied yet, so paste starts disabled on menu, toolbar and
				// context menu.
				EnablePaste(false);
				
				// for initView();
				SetText();

				// for onDevice(null); Initially show the help display
				Display(null, false);
				
				//to set the splitter to default size
				m_objSplitter.MinSize = m_objSetupPOSProps.GetInt("TreeMinWidth");
				// The saved splitter position is applied, and the position the Splitter reports
				// afterwards is written back, so the stored preference matches what is on screen.
				m_objSplitter.SplitPosition = SplitterLocation;
				SplitterLocation = m_objSplitter.SplitPosition;
			}
			catch (SetupPOSException e)
			{
				// A SetupPOSException anywhere in this block is logged as fatal and skips the
				// remaining steps, but the form is still usable.
				Log.Fatal(e);
			}
		}
		
		/// <summary> Initialize the default value
		/// </summary>
		private void Init()
		{
			// Auto Explode
			bool bExp = true;
			try
			{
				// A missing or unreadable preference keeps the defaults set just above:
				// auto-expand on and the "DevCat" view.
				bExp = m_objSetupPOSProps.GetBoolean("View.AutoExpand");
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
			m_objMenuItemAutoExp.Checked = bExp;

			// update the tree display type
			String strView = "DevCat";
			try
			{
				strView = m_objSetupPOSProps.GetString("View.Option");
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
			// Any value other than "Connection" or "Alphabetic", including the default, checks the
			// third pair. Only the matching menu and toolbar items are set here; Show is the
			// method that also unchecks the other pairs.
			switch (strView)
			{
				case "Connection" :
					{
						// by Connection
						m_objMenuConnView.Checked = true;
						m_objToolbarConnView.Checked = true;
						break;
					}
				case "Alphabetic" :
					{
						// by LDN
						m_objMenuLDNView.Checked = true;
						m_objToolbarLDNView.Checked = true;
						break;
					}
				default:
					{
						// by MIVOLIX devicetype
						m_objMenuMIVOLIXView.Checked = true;
						m_objToolbarMIVOLIXView.Checked = true;
						break;
					}
			}
			
			//54695 disable the control buttons if the tree is EMPTY
			if (m_objTree.GetNodeCount(false) <= 0)
			{
				// An empty tree has nothing to copy, delete, modify or check, so those items are
				// greyed out.
				EnableButtons(false);
				m_objRightMenuCH.Enabled = false;
			}
			else
				EnableButtons(true);
			
			//disable the save
			EnableSave(false);
		}
		
		/// <summary> This convenience methodize enables the buttons in the UI that appear on
		/// both the toolbar and in the menu
		/// </summary>
		internal  void  EnableButtons(bool bEnabled)
		{
			// Paste is not part of this group; its state depends on the clipboard entry and is
			// handled by EnablePaste.
			EnableCopy(bEnabled);
			EnableDelete(bEnabled);
			EnableModify(bEnabled);
			m_objRightMenuCH.Enabled = bEnabled;
		}
		
		/// <summary> Enables the save buttons
		/// </summary>
		internal  void  EnableSave(bool bEnabled)
		{
			//set to MODIFY from here only
			m_bIsSaved = !bEnabled;
			
			// Menu item and toolbar button share the flag. Save enabled means there are unsaved
			// changes, and m_bIsSaved is set to its inverse just above.
			m_objMenuItemSave.Enabled = bEnabled;
			m_objToolItemSave.Enabled = bEnabled;
		}
		
		/// <summary> Enables the buttons in the UI that control copy.
		/// </summary>
		internal  void  EnableCopy(bool bEnabled)
		{
			// Starts from the requested state and can only turn it off: a selected leaf whose
			// entry has EPurasSupport "TRUE" cannot be copied, which matches the refusal in
			// CopyEntry.
			bool bEPuras = bEnabled;
			
			if (m_objTree.SelectedNode != null)
			{
				// The node text is the lookup key. A null result, for example on a node without an
				// entry, skips both checks below.
				Entry objEnt = m_objEntryManager.GetEntry(m_objTree.SelectedNode.Text);

				//USP Conformity Service only selected
				bool isUSPCSDevice = objEnt != null && !objEnt.IsSupportedDevice;
				
				// When enabling is asked but the tree is empty or the entry is not a supported
				// device, the method returns without touching the items, so they keep whatever
				// state they had.
				if (bEnabled && (m_objTree.Nodes.Count == 0 || isUSPCSDevice))
				{
					return ;
				}
				else
				{
					// Example: enabling for an entry whose EPurasSupport is "TRUE" leaves all
					// three copy items disabled. For "FALSE", or no such property, they are
					// enabled. The comparison is case-sensitive.
					if (bEnabled && objEnt != null && objEnt["EPurasSupport"] != null)
					{
						if (objEnt["EPurasSupport"].Equals("TRUE"))
						{
							bEPuras = false;
						}
					}
				}
			}
			
			// Menu, toolbar and context-menu copy items always share one state.
			m_objMenuItemCopy.Enabled = bEPuras;
			m_objToolItemCopy.Enabled = bEPuras;
			m_objRightMenuCopy.Enabled = bEPuras;
		}
		
		/// <summary> Enables the CheckHealth menu item.
		/// </summary>
		internal  void  EnableCH(bool bEnabled)
		{
			m_objRightMenuCH.Enabled = bEnabled;
		}
		
		/// <summary> Enables the buttons in the UI that control paste.
		/// </summary>
		internal  void  EnablePaste(bool bEnabled)
		{
			// An enable request is ignored while nothing has been copied. A disable request always
			// goes through.
			if (m_objEntrySelected == null & bEnabled == true)
			{
				return ;
			}
			// The entries are checked only when enabling with a selection. On a leaf, paste is
			// refused if that entry has EPurasSupport "TRUE". On a grouping node, leaves below it
			// are checked and a single such entry refuses paste.
			bool bEPuras = bEnabled;
			Entry objEnt = null;
			
			if ((bEnabled && m_objTree.SelectedNode != null))
			{
				if (m_objTree.SelectedNode.Nodes.Count == 0)
				{
					objEnt = m_objEntryManager.GetEntry(m_objTree.SelectedNode.Text);
					if (objEnt != null && objEnt["EPurasSupport"] != null)
					{
						if (objEnt["EPurasSupport"].Equals("TRUE"))
						{
							bEPuras = false;
						}
					}
				}
				else
				{
					// Follows FirstNode down to the deepest first leaf, and only that leaf's
					// sibling list is scanned. Example: selected node P with children A (leaves
					// a1, a2) and B (leaf b1): a1 and a2 are checked, b1 is not.
					TreeNode node = m_objTree.SelectedNode;
					while (node.FirstNode != null)
					{
						node = node.FirstNode;
					}
					if (node != null)
					{
						objEnt = m_objEntryManager.GetEntry(node.Text);
						
						// The scan also stops at the first sibling for which GetEntry returns
						// null.
						do
						{
							if (objEnt != null && objEnt["EPurasSupport"] != null)
							{
								if (objEnt["EPurasSupport"].Equals("TRUE"))
								{
									bEPuras = false;
									break;
								}
							}
							if (node.NextNode == null)
								break;
							node = node.NextNode;
							objEnt = m_objEntryManager.GetEntry(node.Text);
						} while (objEnt != null);
					}
				}
			}
			// All three paste items share the result.
			m_objMenuItemPaste.Enabled = bEPuras;
			m_objToolItemPaste.Enabled = bEPuras;
			m_objRightMenuPaste.Enabled = bEPuras;
		}
		
		/// <summary> Enables the buttons in the UI that control delete.
		/// </summary>
		internal  void  EnableDelete(bool bEnabled)
		{
			// Like EnableModify, an enable request on a tree without top-level nodes is ignored,
			// while disabling always applies.
			if (m_objTree.Nodes.Count == 0 & bEnabled == true)
			{
				return ;
			}
			
			m_objMenuItemDelete.Enabled = bEnabled;
			m_objToolItemDelete.Enabled = bEnabled;
			m_objRightMenuDelete.Enabled = bEnabled;
		}
		
		/// <summary> Enables the buttons in the UI that control modify.
		/// </summary>
		internal  void  EnableModify(bool bEnabled)
		{
			// Same rule as EnableDelete, for the Modify menu item, toolbar toggle and context-menu
			// item.
			if (m_objTree.Nodes.Count == 0 & bEnabled == true)
			{
				return ;
			}
			
			m_objMenuItemModify.Enabled = bEnabled;
			m_objToolItemModify.Enabled = bEnabled;
			m_objRightMenuModify.Enabled = bEnabled;
		}
		
		/// <summary> This method returns the SetupPOS frame singleton object.
		/// </summary>
		/// <returns> the Singleton object of this SetupPOS frame
		/// </returns>
		internal static MainFrame Instance
		{
			get
			{
				// Created on first access and returned on every later one. The constructor does
				// not call CreateComponents, so the caller must do that once after getting the
				// instance.
				if (m_objSingelton == null)
				{
					m_objSingelton = new MainFrame();
				}
				return m_objSingelton;
			}
		}

		/// <summary> Sets up the icons, handlers, window placement and image lists
		/// </summary>
		private void CustomInitialize()
		{
			// Runs after InitializeComponent, because the toolbar, tree and menus it touches must
			// already exist.
			Icon = m_objImageHelper.GetIcon("pos.ico");
			// Handlers are attached before Size and Location are applied, so these assignments
			// already fire FormSizeChanged and FormLocationChanged, which write the same values
			// back to the preferences.
			AddHandlers();
			// Size has to be set before Location: the FormLocation getter centres the window using
			// the stored size and may also switch WindowState to maximized.
			Size = FormSize;
			Location = FormLocation;
			// Assigning the property to itself reads the stored visibility preference and passes
			// it through the setter, which shows or hides the bar and sets the menu check.
			// Statusbar on the next line works the same way.
			Toolbar = Toolbar;
			Statusbar = Statusbar;
			// The toolbar image list must be filled before SetToolbarIcons assigns indexes into
			// it.
			CreateToolbarImageList();
			SetToolbarIcons();
			CreateTreeImageList();
		}

		/// <summary> Deletes the selected entry
		/// </summary>
		private void DeleteEntry()
		{
			// Only leaf nodes are deleted. A grouping node is ignored, and so is an empty
			// selection.
			if (m_objUposEntryTree.LeafSelected)
			{
				try
				{
					// A false result means nothing was removed, so the save state and buttons are
					// left alone.
					if (m_objUposEntryTree.Delete())
					{
						EnableSave(true);
						// If nodes remain, delete stays enabled for the next selection. When the
						// last node is gone, the panel is unloaded, the composite emptied, and
						// copy, delete, modify and health check are disabled.
						if (m_objTree.GetNodeCount(false) > 0)
						{
							EnableDelete(true);
						}
						else
						{
							// no entry is left
							if (m_objEditEntryPanel != null)
							{
								try
								{
									m_objEditEntryPanel.Unload();
								}
								catch (SetupPOSException e)
								{
									Log.Error(e);
								}
							}
							m_objEditEntryPanel = null;
							ClearEditComposite();
							EnableCopy(false);
							EnableDelete(false);
							EnableModify(false);
							m_objRightMenuCH.Enabled = false;
						}
					}
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
			}
		}

		/// <summary> Dispose</summary>
		protected override void Dispose(bool bDisposing)
		{
			// Only forwards to Form.Dispose. The singletons are released in FormDisposed, which
			// runs on the Disposed event.
			base.Dispose(bDisposing);
		}

		/// <summary> clears the status bar when the menu is closed</summary>
		protected override void OnMenuComplete(System.EventArgs objEventArgs)
		{
			// Menu Select handlers put a hint in the status bar, and closing the menu clears it.
			StatusBarText = "";
			base.OnMenuComplete(objEventArgs);
		}

		/// <summary> Creates the controls of the main frame
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.MainMenu objMainMenu = new System.Windows.Forms.MainMenu();
			m_objMenuItemFile = new System.Windows.Forms.MenuItem();
			m_objMenuItemSave = new System.Windows.Forms.MenuItem();
			m_objMenuItemRestore = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem objFileSeparator1 = new System.Windows.Forms.MenuItem();
			m_objMenuItemImport = new System.Windows.Forms.MenuItem();
			m_objMenuItemExport = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem objFileSeparator2 = new System.Windows.Forms.MenuItem();
			m_objMenuItemExit = new System.Windows.Forms.MenuItem();
			m_objMenuItemEdit = new System.Windows.Forms.MenuItem();
			m_objMenuItemCopy = new System.Windows.Forms.MenuItem();
			m_objMenuItemPaste = new System.Windows.Forms.MenuItem();
			m_objMenuItemDelete = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem objEditSeparator = new System.Windows.Forms.MenuItem();
			m_objMenuItemAdd = new System.Windows.Forms.MenuItem();
			m_objMenuItemModify = new System.Windows.Forms.MenuItem();
			m_objMenuItemView = new System.Windows.Forms.MenuItem();
			m_objMenuItemToolbar = new System.Windows.Forms.MenuItem();
			m_objMenuItemStatusbar = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem objViewSeparator1 = new System.Windows.Forms.MenuItem();
			m_objMenuLDNView = new System.Windows.Forms.MenuItem();
			m_objMenuMIVOLIXView = new System.Windows.Forms.MenuItem();
			m_objMenuConnView = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem objViewSeparator2 = new System.Windows.Forms.MenuItem();
			m_objMenuItemAutoExp = new System.Windows.Forms.MenuItem();
			m_objMenuItemTools = new System.Windows.Forms.MenuItem();
			m_objMenuItemServiceSetting = new System.Windows.Forms.MenuItem();
			m_objMenuItemPreferences = new System.Windows.Forms.MenuItem();
			m_objMenuItemHelp = new System.Windows.Forms.MenuItem();
			m_objMenuItemAbout = new System.Windows.Forms.MenuItem();
			m_objStatusBarLabel = new System.Windows.Forms.StatusBar();
			m_objToolBar = new System.Windows.Forms.ToolBar();
			m_objToolItemSave = new System.Windows.Forms.ToolBarButton();
			System.Windows.Forms.ToolBarButton objToolSeparator = new System.Windows.Forms.ToolBarButton();
			m_objToolItemCopy = new System.Windows.Forms.ToolBarButton();
			m_objToolItemPaste = new System.Windows.Forms.ToolBarButton();
			m_objToolItemDelete = new System.Windows.Forms.ToolBarButton();
			m_objToolItemAdd = new System.Windows.Forms.ToolBarButton();
			m_objToolItemModify = new System.Windows.Forms.ToolBarButton();
			m_objToolItemView = new System.Windows.Forms.ToolBarButton();
			System.Windows.Forms.ContextMenu objViewDropDownMenu = new System.Windows.Forms.ContextMenu();
			m_objToolbarLDNView = new System.Windows.Forms.MenuItem();
			m_objToolbarMIVOLIXView = new System.Windows.Forms.MenuItem();
			m_objToolbarConnView = new System.Windows.Forms.MenuItem();
			m_objToolItemServiceSetting = new System.Windows.Forms.ToolBarButton();
			m_objToolItemPreferences = new System.Windows.Forms.ToolBarButton();
			m_objTree = new System.Windows.Forms.TreeView();
			System.Windows.Forms.ContextMenu objRightMenu = new System.Windows.Forms.ContextMenu();
			m_objRightMenuCopy = new System.Windows.Forms.MenuItem();
			m_objRightMenuPaste = new System.Windows.Forms.MenuItem();
			m_objRightMenuDelete = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem objRightMenuSeparator = new System.Windows.Forms.MenuItem();
			m_objRightMenuAdd = new System.Windows.Forms.MenuItem();
			m_objRightMenuModify = new System.Windows.Forms.MenuItem();
			m_objRightMenuCH = new System.Windows.Forms.MenuItem();
			m_objSplitter = new System.Windows.Forms.Splitter();
			m_objEditComposite = new System.Windows.Forms.Panel();
			this.SuspendLayout();

			// main menu
			objMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_objMenuItemFile, m_objMenuItemEdit, m_objMenuItemView, m_objMenuItemTools, m_objMenuItemHelp });

			// File menu
			m_objMenuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_objMenuItemSave, m_objMenuItemRestore, objFileSeparator1, m_objMenuItemImport, m_objMenuItemExport, objFileSeparator2, m_objMenuItemExit });
			m_objMenuItemSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			m_objMenuItemSave.ShowShortcut = true;
			objFileSeparator1.Text = "-";
			objFileSeparator2.Text = "-";

			// Edit menu
			m_objMenuItemEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_objMenuItemCopy, m_objMenuItemPaste, m_objMenuItemDelete, objEditSeparator, m_objMenuItemAdd, m_objMenuItemModify });
			objEditSeparator.Text = "-";
			m_objMenuItemAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			m_objMenuItemAdd.ShowShortcut = true;
			m_objMenuItemModify.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			m_objMenuItemModify.ShowShortcut = true;
			m_objMenuItemAutoExp.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			m_objMenuItemAutoExp.ShowShortcut = true;

			// View menu
			m_objMenuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_objMenuItemToolbar, m_objMenuItemStatusbar, objViewSeparator1, m_objMenuLDNView, m_objMenuMIVOLIXView, m_objMenuConnView, objViewSeparator2, m_objMenuItemAutoExp });
			objViewSeparator1.Text = "-";
			m_objMenuLDNView.RadioCheck = true;
			m_objMenuMIVOLIXView.RadioCheck = true;
			m_objMenuConnView.RadioCheck = true;
			objViewSeparator2.Text = "-";

			// Tools menu
			m_objMenuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_objMenuItemServiceSetting, m_objMenuItemPreferences });

			// Help menu
			m_objMenuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_objMenuItemAbout });

			// toolbar
			m_objToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			m_objToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] { m_objToolItemSave, objToolSeparator, m_objToolItemCopy, m_objToolItemPaste, m_objToolItemDelete, objToolSeparator, m_objToolItemAdd, m_objToolItemModify, objToolSeparator, m_objToolItemView, m_objToolItemServiceSetting, m_objToolItemPreferences });
			m_objToolBar.Cursor = System.Windows.Forms.Cursors.Default;
			m_objToolBar.Divider = false;
			objToolSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			m_objToolItemModify.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			m_objToolItemView.DropDownMenu = objViewDropDownMenu;
			m_objToolItemView.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			objViewDropDownMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_objToolbarLDNView, m_objToolbarMIVOLIXView, m_objToolbarConnView });
			m_objToolbarLDNView.RadioCheck = true;
			m_objToolbarMIVOLIXView.RadioCheck = true;
			m_objToolbarConnView.RadioCheck = true;

			// tree
			m_objTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			m_objTree.Dock = System.Windows.Forms.DockStyle.Left;
			m_objTree.HideSelection = false;
			m_objTree.KeyDown += new System.Windows.Forms.KeyEventHandler(OnKeyDown);

			// popup menu
			objRightMenuSeparator.Text = "-";
			objRightMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_objRightMenuCopy, m_objRightMenuPaste, m_objRightMenuDelete, objRightMenuSeparator, m_objRightMenuAdd, m_objRightMenuModify, m_objRightMenuCH });
			objRightMenu.Popup += new System.EventHandler(RightMenu_Popup);

			// splitter
			m_objSplitter.Dock = System.Windows.Forms.DockStyle.Left;
			m_objSplitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(SplitterMoving);

			// edit panel
			m_objEditComposite.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			m_objEditComposite.AutoScroll = false;
			m_objEditComposite.Dock = System.Windows.Forms.DockStyle.Fill;
			m_objEditComposite.Resize += new System.EventHandler(EditPanel_Resized);

			// main frame
			this.Resize += new System.EventHandler(MainFrame_Resized);
			this.AutoScroll = false;
			this.ContextMenu = objRightMenu;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Controls.Add(m_objEditComposite);
			this.Controls.Add(m_objSplitter);
			this.Controls.Add(m_objTree);
			this.Controls.Add(m_objToolBar);
			this.Controls.Add(m_objStatusBarLabel);
			this.Menu = objMainMenu;
			this.MinimumSize = new System.Drawing.Size(m_objSetupPOSProps.GetInt("Size.Width.Min"), m_objSetupPOSProps.GetInt("Size.Height.Min"));
			this.Closing += new System.ComponentModel.CancelEventHandler(SetupPOSClosing);
			this.ResumeLayout(false);
		}

		/// <summary> Creates the image list of the toolbar
		/// </summary>
		private void CreateToolbarImageList()
		{
			// Builds a new ImageList on every call so that UpdateIcons can reload images. The
			// order of the Add calls fixes the indexes that SetToolbarIcons uses, from 0 for save
			// to 8 for preferences.
			try
			{
				ImageList objImageList = new ImageList();
				m_objToolBar.ImageList = objImageList;
				ImageList.ImageCollection objImages = objImageList.Images;
				objImages.Clear();

				// The image size follows the "Config.SmallIcons" preference: 16×16 when true,
				// 32×32 when false, and small when the key cannot be read. ImageList scales every
				// added image to this size.
				bool bSmallIcons = true;
				try
				{
					bSmallIcons = m_objSetupPOSProps.GetBoolean("Config.SmallIcons");
				}
				catch (SetupPOSException e)
				{
					Log.Warn(e);
				}

				if (bSmallIcons)
				{
					objImageList.ImageSize = new Size(16, 16);
				}
				else
				{
					objImageList.ImageSize = new Size(32, 32);
				}

				Image objImage = m_objImageHelper.GetImage("save.png");
				objImages.Add(objImage);
				objImage = m_objImageHelper.GetImage("copy.png");
				objImages.Add(objImage);
				objImage = m_objImageHelper.GetImage("paste.png");
				objImages.Add(objImage);
				objImage = m_objImageHelper.GetImage("delete.png");
				objImages.Add(objImage);
				objImage = m_objImageHelper.GetImage("add.png");
				objImages.Add(objImage);
				objImage = m_objImageHelper.GetImage("modify.png");
				objImages.Add(objImage);
				objImage = m_objImageHelper.GetImage("sort.png");
				objImages.Add(objImage);
				objImage = m_objImageHelper.GetImage("service_settings.png");
				objImages.Add(objImage);
				objImage = m_objImageHelper.GetImage("preferences.png");
				objImages.Add(objImage);
			}
			catch (System.Exception e)
			{
				// Any exception stops adding further images and is logged with its message only.
				// Images added before it stay in the list.
				Log.Error(e.Message);
			}
		}

		/// <summary> Assigns the images to the toolbar buttons
		/// </summary>
		private void SetToolbarIcons()
		{
			// These indexes must match the Add order in CreateToolbarImageList; inserting an image
			// there shifts every later index here.
			m_objToolItemSave.ImageIndex = 0;
			m_objToolItemCopy.ImageIndex = 1;
			m_objToolItemPaste.ImageIndex = 2;
			m_objToolItemDelete.ImageIndex = 3;
			m_objToolItemAdd.ImageIndex = 4;
			m_objToolItemModify.ImageIndex = 5;
			m_objToolItemView.ImageIndex = 6;
			m_objToolItemServiceSetting.ImageIndex = 7;
			m_objToolItemPreferences.ImageIndex = 8;
		}

		/// <summary> Creates the image list of the tree
		/// </summary>
		private void CreateTreeImageList()
		{
			// White pixels in the tree images are drawn transparent.
			ImageList objImageList = new ImageList();
			objImageList.TransparentColor = Color.White;
			m_objTree.ImageList = objImageList;
			ImageList.ImageCollection objImages = objImageList.Images;
			objImages.Clear();
			// The row height matches the 16-pixel images so that each row fits its icon.
			objImageList.ImageSize = new Size(16, 16);
			m_objTree.ItemHeight = 16;

			// The position of each Add call is the ImageIndex that tree nodes use, so new images
			// belong at the end. Example: "pos.png" is index 0, "port.png" index 9, "Serial.png"
			// index 10.
			Image objImage = m_objImageHelper.GetImage("pos.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("ldn.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("None.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("PosPrinter.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("LineDisplay.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Micr.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("CheckScanner.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("CashDrawer.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Scanner.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("port.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Serial.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Parallel.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("USB.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("WiredNetwork.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("WirelessNetwork.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Keyboard.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("BumpBar.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("CashChanger.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("POSKeyboard.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("CoinDispenser.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("FiscalPrinter.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("HardTotals.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Keylock.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Msr.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("PinPad.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("RemoteOrderDisplay.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Scale.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("SignatureCapture.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("ToneIndicator.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("Cat.png");
			objImages.Add(objImage);
			objImage = m_objImageHelper.GetImage("ElectronicJournal.png");
			objImages.Add(objImage);
			// Last image, index 31. Appending after it keeps every earlier index valid.
			objImage = m_objImageHelper.GetImage("Bluetooth.png");
			objImages.Add(objImage);
		}
		
		/// <summary> StatusBarText</summary>
		internal virtual String StatusBarText
		{
			set
			{
				// A null text is logged and ignored, and the bar keeps its current text. Callers
				// pass "" to clear it.
				if (value == null)
				{
					Log.Warn("StatusBarText == null");
					return ;
				}

				m_objStatusBarLabel.Text = value;
			}
			
		}
		
		/// <summary> Tree</summary>
		internal virtual System.Windows.Forms.TreeView Tree
		{
			set
			{
				// Only the field is replaced. The UposEntryTree built in CreateComponents keeps
				// the TreeView it was given, and the new control is not added to the form.
				m_objTree = value;
			}
			
		}
		
		/// <summary> Returns whether the statusbar should be shown
		/// </summary>
		protected internal virtual bool Statusbar
		{
			get
			{
				// When the preference cannot be read, the status bar is treated as visible.
				bool bStatus = true;
				
				try
				{
					bStatus = m_objSetupPOSProps.GetBoolean("View.StatusBar");
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
				return bStatus;
			}
			
			set
			{
				try
				{
					// The preference is written first. If that throws, the bar's visibility and
					// the menu check stay as they were.
					m_objSetupPOSProps.SetBoolean("View.StatusBar", value);
					m_objStatusBarLabel.Visible = value;
					m_objMenuItemStatusbar.Checked = value;
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
			}
			
		}
		
		/// <summary> splitter location
		/// </summary>
		private int SplitterLocation
		{
			get
			{
				// Falls back to SPLITTER_DEFAULT_POS when "Position.Tree" cannot be read.
				int nSplitPos = SPLITTER_DEFAULT_POS;
				
				try
				{
					nSplitPos = m_objSetupPOSProps.GetInt("Position.Tree");
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
				return nSplitPos;
			}
			
			set
			{
				try
				{
					// Splitter moves and form resizes write through here, so the stored position
					// follows the last on-screen one.
					m_objSetupPOSProps.SetInt("Position.Tree", value);
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
			}


		}

		/// <summary>
		/// Stored window size, or 640×480 from the minimum-size constants when reading fails. If
		/// the width reads but the height throws, the stored width is kept together with the
		/// default height.
		/// </summary>
		private Size FormSize
		{
			get
			{
				// Initial values
				int width = SETUPPOS_MIN_WIDTH;
				int height = SETUPPOS_MIN_HEIGHT;
				
				try 
				{
					width = m_objSetupPOSProps.GetInt("Size.Width");
					height = m_objSetupPOSProps.GetInt("Size.Height");
				}   
				catch (SetupPOSException e) 
				{
					Log.Debug(e);
				}

				// Return the true form size
				return new Size(width, height);
			}
			
		}

		/// <summary>
		/// Returns the stored position, or a position centred on the primary monitor when none is
		/// stored. x and y start from the size constants, so if reading fails those two values are
		/// used as the position itself.
		/// </summary>
		private Point FormLocation
		{
			get
			{
				int x = SETUPPOS_MIN_WIDTH;
				int y = SETUPPOS_MIN_HEIGHT;
				bool bMaximized = false;
				
				Size formSize = FormSize;
				
				try 
				{
					x = m_objSetupPOSProps.GetInt("Position.x");
					y = m_objSetupPOSProps.GetInt("Position.y");
					bMaximized = m_objSetupPOSProps.GetBoolean("WindowState.Maximized");
				}
				catch (SetupPOSException e) 
				{
					Log.Debug(e);
				}
				
				// A -1 in either coordinate selects the centring path below.
				if ((x != -1) && (y != -1)) 
				{
					if (bMaximized) 
					{
						// Reading the location also maximizes the form when the last saved state
						// was maximized. This happens once, in CustomInitialize.
						WindowState = FormWindowState.Maximized;
					}
					return new Point(x, y);
				}

				// window placement is first initialization
				int scrWidth = SystemInformation.PrimaryMonitorSize.Width;
				int scrHeight = SystemInformation.PrimaryMonitorSize.Height;

				// Example: on a 1920×1080 screen with a 640×480 form, the result is (960−320,
				// 540−240) = (640, 300).
				return new Point((scrWidth / 2) - (formSize.Width / 2), (scrHeight / 2) - (formSize.Height / 2));
			}
			set
			{
				try
				{
					// The position is stored only in the normal state. When maximized only the
					// flag is stored, so the last normal position survives; when minimized nothing
					// is stored.
					if ((WindowState != FormWindowState.Maximized) && (WindowState != FormWindowState.Minimized)) 
					{
						m_objSetupPOSProps.SetInt("Position.x", value.X);
						m_objSetupPOSProps.SetInt("Position.y", value.Y);
						m_objSetupPOSProps.SetBoolean("WindowState.Maximized", false);
					}
					else if (WindowState == FormWindowState.Maximized)
					{
						m_objSetupPOSProps.SetBoolean("WindowState.Maximized", true);
					}
				}
				catch (SetupPOSException e)
				{
					Log.Warn(e);
				}
			}
		}

		/// <summary>
		/// Toolbar visibility backed by the "View.ToolBar" preference. The getter defaults to
		/// visible. The setter shows or hides the bar even if the preference cannot be written, but
		/// the menu check follows only when writing succeeds.
		/// </summary>
		private bool Toolbar
		{
			get
			{
				bool bToolbar = true;
				try
				{
					bToolbar = m_objSetupPOSProps.GetBoolean("View.ToolBar");
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
				return bToolbar;
			}
			set
			{
				m_objToolBar.Visible = value;
				try 
				{
					m_objSetupPOSProps.SetBoolean("View.ToolBar", value);
					m_objToolBar.Visible = value;
					m_objMenuItemToolbar.Checked = value;
				} 
				catch (SetupPOSException e) 
				{
					Log.Error(e);
				}
			}
		}
		
		/// <summary> get a EntryManager object
		/// </summary>
		internal  virtual EntryManager EntryManager
		{
			get
			{
				// Null until CreateComponents has run.
				return m_objEntryManager;
			}
		}
		
		/// <summary> get a UposEntryTree object
		/// </summary>
		internal  virtual UposEntryTree UposEntryTree
		{
			get
			{
				// Null until CreateComponents has run.
				return m_objUposEntryTree;
			}
		}
		
		/// <summary> Shows the specifially UPOS entry.
		/// </summary>
		/// <param name="strViewOption"> The Display type.
		/// </param>
		private void Show(String strViewOption)
		{
			// Stores the chosen view option, checks exactly one of the three menu and toolbar
			// pairs, and then rebuilds the tree. An unknown string changes neither the preference
			// nor the checks but still rebuilds the tree.
			try
			{
				switch (strViewOption)
				{
					case "Alphabetic" :
					{
						m_objSetupPOSProps.SetString("View.Option", "Alphabetic");
						m_objToolbarLDNView.Checked = true;
						m_objMenuLDNView.Checked = true;
						m_objToolbarMIVOLIXView.Checked = false;
						m_objMenuMIVOLIXView.Checked = false;
						m_objToolbarConnView.Checked = false;
						m_objMenuConnView.Checked = false;
						break;
					}
					case "DevCat" :
					{
						m_objSetupPOSProps.SetString("View.Option", "DevCat");
						m_objToolbarLDNView.Checked = false;
						m_objMenuLDNView.Checked = false;
						m_objToolbarMIVOLIXView.Checked = true;
						m_objMenuMIVOLIXView.Checked = true;
						m_objToolbarConnView.Checked = false;
						m_objMenuConnView.Checked = false;
						break;
					}
					case "Connection" :
					{
						m_objSetupPOSProps.SetString("View.Option", "Connection");
						m_objToolbarLDNView.Checked = false;
						m_objMenuLDNView.Checked = false;
						m_objToolbarMIVOLIXView.Checked = false;
						m_objMenuMIVOLIXView.Checked = false;
						m_objToolbarConnView.Checked = true;
						m_objMenuConnView.Checked = true;
						break;
					}
				}
				
				UpdateTree();
				
				// When the new view has no nodes, the panel is unloaded, the composite emptied and
				// the last selection forgotten, so a later Display does not take the old entry as
				// still shown.
				if (m_objTree.Nodes.Count == 0)
				{
					ResetEditPanel();
					ClearEditComposite();
					m_objLastSelectedEntry = null;
				}
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
		}
		
		/// <summary> Updates the icons from disc
		/// </summary>
		internal virtual void  UpdateIcons()
		{
			try
			{
				// Layout is suspended while the image list is replaced and the indexes reassigned,
				// so the toolbar is laid out once. ImageHelper.Refresh runs first so that the new
				// list is built from reloaded images.
				SuspendLayout();
				m_objImageHelper.Refresh();
				CreateToolbarImageList();
				SetToolbarIcons();
				ResumeLayout();
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
		}
		
		/// <summary> Sets the display of text for each toolbar item
		/// </summary>
		internal virtual void ShowToolItemText(bool bVisible)
		{
			SuspendLayout();
			// Visible text gives each button its localized caption. A GetString failure is logged
			// and leaves the remaining buttons with their previous captions.
			if (bVisible)
			{
				try
				{
					m_objToolBar.ButtonSize = new Size(1, 1);
					m_objToolItemSave.Text = m_objLocalize.GetString("SaveToolItem");
					m_objToolItemCopy.Text = m_objLocalize.GetString("CopyToolItem");
					m_objToolItemPaste.Text = m_objLocalize.GetString("PasteToolItem");
					m_objToolItemDelete.Text = m_objLocalize.GetString("DeleteToolItem");
					m_objToolItemAdd.Text = m_objLocalize.GetString("AddToolItem");
					m_objToolItemModify.Text = m_objLocalize.GetString("ModifyToolItem");
					m_objToolItemView.Text = m_objLocalize.GetString("ViewToolItem");
					m_objToolItemServiceSetting.Text = m_objLocalize.GetString("ServiceSettingsToolItem");
					m_objToolItemPreferences.Text = m_objLocalize.GetString("PreferencesToolItem");
					m_objToolBar.ButtonSize = new Size(0, 0);
				}
				catch (SetupPOSException e)
				{
					Log.Warn(e);
				}
			}
			else
			{
				// Null captions remove the text, and the buttons show only their images.
				m_objToolItemSave.Text = null;
				m_objToolItemCopy.Text = null;
				m_objToolItemPaste.Text = null;
				m_objToolItemDelete.Text = null;
				m_objToolItemAdd.Text = null;
				m_objToolItemModify.Text = null;
				m_objToolItemView.Text = null;
				m_objToolItemServiceSetting.Text = null;
				m_objToolItemPreferences.Text = null;
				m_objToolBar.ButtonSize = new Size(m_objToolBar.ButtonSize.Width, m_objToolBar.ButtonSize.Height);
			}
			ResumeLayout();
		}
		
		// setter/getter
		internal Entry LastSelectedEntry
		{
			get
			{
				return m_objLastSelectedEntry;
			}
			
			set
			{
				// Display compares against this field to skip rebuilds, so setting it from outside
				// decides whether the next Display of the same entry rebuilds the panel.
				m_objLastSelectedEntry = value;
			}
		}
		
		/// <summary> Updates the tree
		/// </summary>
		internal  virtual void  UpdateTree()
		{
			try
			{
				// UposEntryTree repopulates m_objTree. If it ends with no top-level nodes, modify
				// mode and the entry buttons are switched off. A non-empty tree does not re-enable
				// them here.
				m_objUposEntryTree.UpdateTree();
				
				//if there are NO ports at all turn the buttons off
				if (m_objTree.GetNodeCount(false) <= 0)
				{
					SetModifiable(false);
					EnableButtons(false);
				}
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
		}
		
		/// <summary> Paste branch nodes into the specified node.
		/// </summary>
		private void  PasteEntry()
		{
			// Paste needs all of the following: a copied entry, a copied entry without
			// EPurasSupport "TRUE", a selected node, and no EPurasSupport "TRUE" entry on the
			// target leaf or on any leaf below a selected grouping node. Each failing check
			// returns silently.
			if (m_objEntrySelected == null)
			{
				Log.Warn("m_objEntrySelected == null");
				return ;
			}

			if (m_objEntrySelected["EPurasSupport"] != null)
			{
				if (m_objEntrySelected["EPurasSupport"].Equals("TRUE"))
					return ;
			}
			
			Entry objEPs = null;
			
			bool bEPurasPaste = false;
			
			if (m_objTree.SelectedNode == null)
			{
				return ;
			}

			if (m_objTree.SelectedNode.Nodes.Count == 0)
			{
				objEPs = m_objEntryManager.GetEntry(m_objTree.SelectedNode.Text);
				
				if (objEPs != null && objEPs["EPurasSupport"] != null)
				{
					if (objEPs["EPurasSupport"].Equals("TRUE"))
					{
						return ;
					}
				}
			}
			else
			{
				// SerchEpursNode walks the whole subtree, whereas EnablePaste scans only the first
				// branch, so paste can still be refused after the button was enabled.
				TreeNode Node = m_objTree.SelectedNode;
				if (Node != null)
					bEPurasPaste = SerchEpursNode(Node);
			}
			
			if (bEPurasPaste)
				return ;
			
			// paste a clone so that the copied entry itself is not changed by the logical device name
			Entry OsEp = m_objEntrySelected.Clone();
			// The logical name of the clone is cleared so the dialog asks for a new one. The
			// clipboard entry keeps its name and can be pasted again.
			OsEp["LogicalName.Name"] = null;
			
			try
			{
				ChangeLDNDialog objChangeLDNDialog = new ChangeLDNDialog();
				// Only a true result from the dialog goes on; otherwise nothing is pasted.
				if (objChangeLDNDialog.Display(OsEp))
				{
					// After a successful paste the settings count as unsaved, and copy and delete
					// are enabled because at least one entry now exists.
					if (m_objUposEntryTree.PasteEntry(OsEp))
					{
						EnableSave(true);
						EnableCopy(true);
						EnableDelete(true);
					}
				}
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
		}
		
		/// <summary>
		/// Depth-first search below Node for any leaf whose entry has EPurasSupport "TRUE"; it
		/// returns true at the first match. Node itself is not checked, and a node without children
		/// gives false. Example: Node → A → (a1, a2 with "TRUE") returns true from the recursive
		/// call on A, before later siblings of A are visited.
		/// </summary>
		protected bool SerchEpursNode(TreeNode Node)
		{
			TreeNode childNode = Node.FirstNode;
			bool bReturn = false;

			for (; childNode != null; childNode = childNode.NextNode)
			{
				if (childNode.FirstNode != null)
				{
					bReturn = SerchEpursNode(childNode);
					
					if (bReturn)
						return bReturn;
				}
				else
				{
					Entry objEnt = m_objEntryManager.GetEntry(childNode.Text);
					
					if (objEnt != null && objEnt["EPurasSupport"] != null)
					{
						if (objEnt["EPurasSupport"].Equals("TRUE"))
						{
							bReturn = true;
							break;
						}
					}
				}
			}
			
			return bReturn;
		}

		/// <summary>
		/// Reloads the stored configuration after an optional confirmation. It loads port settings,
		/// restores the entries, clears the selection, tree path and panel, rebuilds the tree and
		/// updates ports. Init then resets the view checks and buttons and disables save.
		/// </summary>
		private void  Restore()
		{
			try
			{
				// The prompt appears only when there are unsaved changes. Any answer other than
				// Yes leaves the current settings untouched.
				if (m_bIsSaved == false)
				{
					// if current settings are modified(not saved yet),
					// show a confirmation dialog
					Localize l = m_objLocalize;
					
					String title = l.GetString("title");
					
					if ((System.Windows.Forms.MessageBox.Show(m_objLocalize.GetString("Restore_Verify"), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes))
					{
						return ;
					}
				}

				try
				{
					// Port settings are loaded before the entries are restored, and
					// UpdateFloatedEntryPort runs only after the tree has been rebuilt.
					m_objEntryManager.LoadPortSetting();
					m_objEntryManager.Restore();

					m_objLastSelectedEntry = null;
					// The remembered tree path is cleared together with the last entry and the
					// panel, so no selection from before the restore remains.
					m_objUposEntryTree.CurrentTreePath = null;
					ResetEditPanel();
					m_objUposEntryTree.UpdateTree();

					//Update EPURAS port
					m_objEntryManager.UpdateFloatedEntryPort();
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}

				// Init runs even when the reload above threw, since that exception is caught
				// inside.
				Init();
				//clear out the status bar
				StatusBarText = "";
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
		}
		
		
		/// <summary> Writes out the xml.
		/// </summary>
		private void  Export()
		{
			// Writes all entries to an XML file through EntryManager.Export. Both
			// SetupPOSException and any other exception are logged, and no message is shown.
			try
			{
				String strPrevDir = System.IO.Directory.GetCurrentDirectory();
				
				SaveFileDialog objFileDialog = new SaveFileDialog();
				objFileDialog.CheckFileExists = false;
				objFileDialog.Title = m_objLocalize.GetString("ExportDialogTitle");
				objFileDialog.Filter = "XML files (*.xml) | *.xml";

				if (objFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The file dialog can change the process working directory while browsing, so
					// it is set back before anything else runs.
					System.IO.Directory.SetCurrentDirectory(strPrevDir);
					
					String strPath = objFileDialog.FileName;
					if (strPath != null)
					{
						m_objEntryManager.Export(strPath);
					}
				}
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
			catch(System.Exception e)
			{
				Log.Error(e);
			}
		}
		
		/// <summary>
		/// Reconciles six global service settings between the entries, read through EntryManager
		/// global properties, and the local preferences. When all entries agree on a valid value,
		/// the preference takes it. Otherwise the preference value is written back through
		/// SetGlobalProperty. Each setting has its own try block, so one failure does not skip the
		/// others, and the preferences are saved once at the end.
		/// </summary>
		internal void  ValidateServiceSettings()
		{
			// Statistics Config
			try
			{
				// Example: entries holding "3" and "3" make the preference 3. Entries holding "3"
				// and "5" give null from GetCorrectValue, and the preference value is written to
				// the entries. An agreed "abc" fails Parse and is overwritten the same way.
				String strGlobalVal = GetCorrectValue("SupportStatistics");
				if (strGlobalVal == null)
				{
					m_objEntryManager.SetGlobalProperty("SupportStatistics", m_objSetupPOSProps.GetInt("SupportStatistics").ToString());
				}
				else
				{
					try
					{
						m_objSetupPOSProps.SetInt("SupportStatistics", System.Int32.Parse(strGlobalVal));
					}
					catch
					{
						m_objEntryManager.SetGlobalProperty("SupportStatistics", m_objSetupPOSProps.GetInt("SupportStatistics").ToString());
					}
				}
			}
			catch (System.Exception e)
			{
				Log.Warn(e.Message);
			}
			
			// Trace debug option
			try
			{
				String strGlobalVal = GetCorrectValue("mivolix.tracing");
				bool bTrace;
				
				// Both sides are lower-cased, so "TRUE" or "False" count as valid, while "yes" or
				// a disagreement falls to the registry branch.
				if (strGlobalVal != null && ("true".ToLower().Equals(strGlobalVal.ToLower()) || "false".ToLower().Equals(strGlobalVal.ToLower())))
				{
					bTrace = "true".ToLower().Equals(strGlobalVal.ToLower());
					
					RegistryKey objTraceRegKey = null;
					try
					{
						// On a 64-bit system the key under Wow6432Node is opened, which is the
						// 32-bit registry view. It is opened writable so the value can be changed.
						if(ProcessBitness.Is64BitOperatingSystem()){
							objTraceRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\POSfor.NET\\ControlAssemblies", true);
						} else {
							objTraceRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\POSfor.NET\\ControlAssemblies", true);
						}
						// Tracing is represented by a "\trace" suffix on the path value. Enabling
						// appends it once, and disabling cuts at its last occurrence. Example: "X"
						// becomes "X\trace" and back again.
						String strPath = (String)objTraceRegKey.GetValue("EPSONSOs");
						if (bTrace && !strPath.EndsWith("\\trace"))
						{
							// trace = true
							objTraceRegKey.SetValue("EPSONSOs", strPath + "\\trace");
						}
						else if (!bTrace && strPath.EndsWith("\\trace"))
						{
							// trace = false
							objTraceRegKey.SetValue("EPSONSOs", strPath.Substring(0, strPath.LastIndexOf("\\trace")));
						}
					}
					catch (System.Exception e)
					{
						// A missing key or value, or no write access, is logged, and the
						// preference still takes the agreed entry value.
						Log.Warn(e.Message);
					}
					finally
					{
						if (objTraceRegKey != null)
						{
							objTraceRegKey.Close();
						}
					}
				}
				else
				{
					// Without an agreed valid value the registry decides: a path ending in
					// "\trace" means tracing is on. If the key or value cannot be read, the stored
					// preference is used instead, and the result is written to the entries.
					RegistryKey objTraceRegKey = null;
					try
					{
						if(ProcessBitness.Is64BitOperatingSystem()){
							objTraceRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\POSfor.NET\\ControlAssemblies");
						} else {
							objTraceRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\POSfor.NET\\ControlAssemblies");
						}

						bTrace = ((String)objTraceRegKey.GetValue("EPSONSOs")).EndsWith("\\trace");
					}
					catch
					{
						bTrace = m_objSetupPOSProps.GetBoolean("mivolix.tracing");
					}
					finally
					{
						if (objTraceRegKey != null)
						{
							objTraceRegKey.Close();
						}
					}
					
					m_objEntryManager.SetGlobalProperty("mivolix.tracing", bTrace?"true":"false");
				}
				
				// Both branches end by storing the decision in the preferences.
				m_objSetupPOSProps.SetBoolean("mivolix.tracing", bTrace);
			}
			catch (System.Exception e)
			{
				Log.Warn(e.Message);
			}
			
			// Upos.Spec_c
			try
			{
				String strGlobalVal = GetCorrectValue("Upos.Spec_c");
				bool bUposSpec_c;
				
				// Same agree-or-fallback rule as tracing, but without the registry. An invalid or
				// disagreeing value lets the preference win, and that value is written to the
				// entries.
				if (strGlobalVal != null && ("true".ToLower().Equals(strGlobalVal.ToLower()) || "false".ToLower().Equals(strGlobalVal.ToLower())))
				{
					bUposSpec_c = "true".ToLower().Equals(strGlobalVal.ToLower());
				}
				else
				{
					// This block and the next catch only SetupPOSException. Other exceptions leave
					// the method and skip the final Save.
					bUposSpec_c = m_objSetupPOSProps.GetBoolean("Upos.Spec_c");
					m_objEntryManager.SetGlobalProperty("Upos.Spec_c", bUposSpec_c?"true":"false");
				}
				
				m_objSetupPOSProps.SetBoolean("Upos.Spec_c", bUposSpec_c);
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e.Message);
			}
			
			// Upos.USB_Serial
			try
			{
				String strGlobalVal = GetCorrectValue("Upos.USB_Serial");
				bool bUposUsbSerial;
				
				if (strGlobalVal != null && ("true".ToLower().Equals(strGlobalVal.ToLower()) || "false".ToLower().Equals(strGlobalVal.ToLower())))
				{
					bUposUsbSerial = "true".ToLower().Equals(strGlobalVal.ToLower());
				}
				else
				{
					bUposUsbSerial = m_objSetupPOSProps.GetBoolean("Upos.USB_Serial");
					m_objEntryManager.SetGlobalProperty("Upos.USB_Serial", bUposUsbSerial?"true":"false");
				}
				
				m_objSetupPOSProps.SetBoolean("Upos.USB_Serial", bUposUsbSerial);
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e.Message);
			}
			
			// mivolix.trace.file
			try
			{
				// A string setting needs no parsing, so any agreed value is copied into the
				// preferences as it is.
				String strGlobalVal = GetCorrectValue("mivolix.trace.file");
				if (strGlobalVal == null)
				{
					m_objEntryManager.SetGlobalProperty("mivolix.trace.file", m_objSetupPOSProps.GetString("mivolix.trace.file"));
				}
				else
				{
					m_objSetupPOSProps.SetString("mivolix.trace.file", strGlobalVal);
				}
			}
			catch (System.Exception e)
			{
				Log.Warn(e.Message);
			}
			
			// mivolix.trace.max.size
			try
			{
				// Same rule as SupportStatistics: agreed numeric values are taken over, and
				// anything else is replaced by the preference value.
				String strGlobalVal = GetCorrectValue("mivolix.trace.max.size");
				if (strGlobalVal == null)
				{
					m_objEntryManager.SetGlobalProperty("mivolix.trace.max.size", m_objSetupPOSProps.GetInt("mivolix.trace.max.size").ToString());
				}
				else
				{
					try
					{
						m_objSetupPOSProps.SetInt("mivolix.trace.max.size", System.Int32.Parse(strGlobalVal));
					}
					catch
					{
						m_objEntryManager.SetGlobalProperty("mivolix.trace.max.size", m_objSetupPOSProps.GetInt("mivolix.trace.max.size").ToString());
					}
				}
			}
			catch (System.Exception e)
			{
				Log.Warn(e.Message);
			}
			
			// One Save covers all six settings.
			m_objSetupPOSProps.Save();
		}
		
		/// <summary>
		/// Reconciles first, then copies the six reconciled preference values onto the new entry as
		/// strings: booleans as "true"/"false" and numbers in decimal. This way a new entry starts
		/// with the same global settings as the existing ones.
		/// </summary>
		private void  AddServiceSettingProperties(Entry objEntry)
		{
			// sets miscellaneous service settings for OpenPOS frameworks
			ValidateServiceSettings();
			objEntry["SupportStatistics"] = m_objSetupPOSProps.GetInt("SupportStatistics").ToString();
			objEntry["mivolix.tracing"] = m_objSetupPOSProps.GetBoolean("mivolix.tracing")?"true":"false";
			objEntry["mivolix.trace.file"] = m_objSetupPOSProps.GetString("mivolix.trace.file");
			objEntry["mivolix.trace.max.size"] = m_objSetupPOSProps.GetInt("mivolix.trace.max.size").ToString();
			objEntry["Upos.Spec_c"] = m_objSetupPOSProps.GetBoolean("Upos.Spec_c")?"true":"false";
			objEntry["Upos.USB_Serial"] = m_objSetupPOSProps.GetBoolean("Upos.USB_Serial")?"true":"false";
		}
		

		/// <summary>
		/// Returns true if any entry has EPurasSupport "TRUE", and rewrites entries as it goes.
		/// Supported ones get CoreVersion values for certain service objects, and a
		/// "(v&lt;version&gt;)" suffix on LineDisplay and CashDrawer names. Other entries lose such
		/// a suffix. Any exception stops the walk, is logged, and the result found so far is
		/// returned.
		/// </summary>
		private bool NeedEPurasUpdate(Entry[] entries)
		{
			bool bRetVal = false;

			try
			{
				if (entries != null && entries.Length > 0)
				{
					foreach(Entry entr in entries)
					{
						// Only the exact string "TRUE" counts; "true" does not.
						if (entr["EPurasSupport"] != null && entr["EPurasSupport"].Equals("TRUE"))
						{
							bRetVal = true;
							// BUG11738
							// CoreVersion 変更対応
							// The DM-D30 is put on one of the 1.14 cores; one on an earlier core keeps its version.
							if (entr["ServiceObject.Name"].Equals("DM-D30") && (entr["CoreVersion"] == null || entr["CoreVersion"].StartsWith("1.14")))
							{
								// ConnectionType is parsed for the CoreVersion choice below. A
								// missing or non-numeric value leaves -1, and the choice then
								// falls to PhysicalPrinterName.
								int nType = -1;
								try
								{
									nType = System.Int32.Parse(entr["ConnectionType"]);
								}
								catch(System.Exception)
								{
									// nop
								}
								if (nType == 0)
								{
									entr["CoreVersion"] = "1.14.0001T1";
								}
								else
								{
									if (entr["PhysicalPrinterName"].Equals("TM-H6000VI"))
									{
										entr["CoreVersion"] = "1.14.0001";
									}
									else if (entr["PhysicalPrinterName"].Equals("TM-H6000VI_MltFont"))
									{
										entr["CoreVersion"] = "1.14.0001";
									}
									else
									{
										entr["CoreVersion"] = "1.14.0001T1";
									}
								}
							}
							// The second named service object gets its CoreVersion from the
							// physical printer name whatever its current version is, and the third
							// always gets one fixed version.
							if (entr["ServiceObject.Name"].Equals("DM-D70"))
							{
								if (entr["PhysicalPrinterName"].Equals("TM-H6000VI"))
								{
									entr["CoreVersion"] = "1.14.0001";
								}
								else if (entr["PhysicalPrinterName"].Equals("TM-H6000VI_MltFont"))
								{
									entr["CoreVersion"] = "1.14.0001";
								}
								else
								{
									entr["CoreVersion"] = "1.14.0001T1";
								}
							}
							if (entr["ServiceObject.Name"].Equals("DM-D70SA"))
							{
								entr["CoreVersion"] = "1.14.0001T1";
							}
							// BUG22520
							// バージョン付記対応
							if (entr["ServiceObject.Type"] != null && entr["ServiceObject.Name"] != null)
							{
								// バージョン付記
								if ((entr["ServiceObject.Type"].Equals("LineDisplay")
									 || entr["ServiceObject.Type"].Equals("CashDrawer"))
									&& (entr["CoreVersion"].CompareTo("1.11.0000") > 0))
								{
									// 値を変更(EPURAS固有部分)
									String strPhyName = entr["PhysicalPrinterName"];
									// Example: CoreVersion "1.14.0001" becomes "v1_14_0001". A
									// name "X" then becomes "X(v1_14_0001)", and "X(v1_11_0000)"
									// becomes the same value because the text from the first "("
									// on is replaced. Only versions that compare greater than
									// "1.11.0000" as strings get a suffix.
									String strCoreVer = entr["CoreVersion"];
							
									strCoreVer = "v" + strCoreVer;
									strCoreVer = strCoreVer.Replace(".", "_");

									// The suffix is added in this block only when
									// PhysicalPrinterName is non-empty.
									if (strPhyName.Length > 0)
									{
										String strObjName = entr["ServiceObject.Name"];
								
								
										if (strPhyName.IndexOf("-") != strPhyName.LastIndexOf("-"))
										{
											strPhyName = strPhyName.Substring(0, strPhyName.LastIndexOf("-"));
										}
								
										// A name containing a bracket is cut at its first "("
										// before the new suffix is added. A name without brackets
										// gets the suffix appended.
										if (((strObjName.IndexOf("(") == -1) && (strObjName.IndexOf(")") == -1)) == false)
										{
											entr["ServiceObject.Name"] = strObjName.Substring(0, strObjName.IndexOf("(")) + "(" + strCoreVer + ")";
										}
										else
										{
											entr["ServiceObject.Name"] = strObjName + "(" + strCoreVer + ")";
										}
									}
							
									// After the block above the name already carries a suffix, so
									// these exact-name checks match only while the name is still
									// bare, which means the physical name was empty. They then add
									// the same suffix.
									if (entr["ServiceObject.Name"].Equals("DM-D30"))
									{
										String strObjName = entr["ServiceObject.Name"];
								
										if (((strObjName.IndexOf("(") == -1) && (strObjName.IndexOf(")") == -1)) == false)
										{
											entr["ServiceObject.Name"] = strObjName.Substring(0, strObjName.IndexOf("(")) + "(" + strCoreVer + ")";
										}
										else
										{
											entr["ServiceObject.Name"] = strObjName + "(" + strCoreVer + ")";
										}
									}

									if (entr["ServiceObject.Name"].Equals("DM-D70"))
									{
										String strObjName = entr["ServiceObject.Name"];
								
										if (((strObjName.IndexOf("(") == -1) && (strObjName.IndexOf(")") == -1)) == false)
										{
											entr["ServiceObject.Name"] = strObjName.Substring(0, strObjName.IndexOf("(")) + "(" + strCoreVer + ")";
										}
										else
										{
											entr["ServiceObject.Name"] = strObjName + "(" + strCoreVer + ")";
										}
									}
									
									if (entr["ServiceObject.Name"].Equals("DM-D70SA"))
									{
										String strObjName = entr["ServiceObject.Name"];
								
										if (((strObjName.IndexOf("(") == -1) && (strObjName.IndexOf(")") == -1)) == false)
										{
											entr["ServiceObject.Name"] = strObjName.Substring(0, strObjName.IndexOf("(")) + "(" + strCoreVer + ")";
										}
										else
										{
											entr["ServiceObject.Name"] = strObjName + "(" + strCoreVer + ")";
										}
									}
								}
							}
						}
						else
						{
							if (entr["ServiceObject.Type"] != null && entr["ServiceObject.Name"] != null)
							{
								// Entries without EPuras support lose the "(v1_...)" version suffix on
								// LineDisplay and CashDrawer names. This undoes the suffixing if
								// support was turned off; a model suffix such as "(TM-T20)" stays.
								if ((entr["ServiceObject.Name"].IndexOf("(v1_") != -1) && (entr["ServiceObject.Name"].IndexOf(")") != -1))
								{
									if (entr["ServiceObject.Type"].Equals("LineDisplay") || entr["ServiceObject.Type"].Equals("CashDrawer"))
									{
										// Example: "X(v1_14_0001)" becomes "X". Anything after the
										// suffix is dropped as well.
										int pos = entr["ServiceObject.Name"].IndexOf("(v1_");
										entr["ServiceObject.Name"] = entr["ServiceObject.Name"].Substring(0, pos);
									}
								}
							}
						}
					}
				}
			}
			catch (System.Exception)
			{
				Log.Error("NeedEPurasUpdate() function call failed");
			}
			
			return bRetVal;
		}
		
		private bool ProcessEPurasUpdate()
		{
			// Returns true when no update is needed or the port update succeeds. On failure it
			// shows a warning box and returns false, and Save then skips writing the entries.
			bool bRetVal = true;
			
			if (NeedEPurasUpdate(m_objEntryManager.GetEntries()))
			{
				if (m_objEditEntryPanel != null)
				{
					// The open panel's serial port settings are applied before the port update
					// reads the entries.
					m_objEditEntryPanel.UpdateSerialPortSetting();
				}
				
				UposPortConfig objPort = new UposPortConfig();
				if (!objPort.EPurasPortUpdate(m_objEntryManager.GetEntries()))
				{
					bRetVal = false;
					
					//error
					Localize l = m_objLocalize;
					
					String title = l.GetString("title");
					System.Windows.Forms.MessageBox.Show(l.GetString("EPuraUpdateFailed"), title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					Log.Error("EPurasPortUpdate failed");
				}
			}
			return bRetVal;
		}

		/// <summary> Saves the current settings.
		/// </summary>
		private void  Save()
		{
			//ret val
			bool bSucceeded = true;
			try
			{
				// Order of steps: reconcile the service settings, update ports (which adds name
				// suffixes), and only then write the entries with EntryManager.Update.
				ValidateServiceSettings();
				bSucceeded = ProcessEPurasUpdate();
				// A false result from the port step skips the write and leaves save enabled, so
				// the changes can be saved again.
				if (bSucceeded)
				{
					m_objEntryManager.Update();
				}
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
				bSucceeded = false;
			}

			// On success the save buttons are disabled. An exception in the try block above
			// leaves the save enabled.
			if (bSucceeded)
			{
				EnableSave(false);
				StatusBarText = "";

				// After a successful save the "(v1_" suffixes added for the port update are
				// removed from the names of the entries again.
				Entry[] entries = this.EntryManager.GetEntries();
				String strVerDel = "(v1_";
				for (int i = 0; i < entries.Length; i++)
				{
					// Notifyリスナーの通知を一時的に停止する
					bool oldNotify = entries[i].Notify;
					// Notify is switched off around each rename and set back to its earlier value
					// afterwards.
					entries[i].Notify = false;

					String strName = entries[i]["ServiceObject.Name"];
					if (strName.IndexOf(strVerDel) != -1)
					{
						// Example: "X(v1_14_0001)" splits into "X" and "14_0001)", and "X" is kept
						// as the name.
						String[] arr = strName.Split(new String[]{strVerDel},  StringSplitOptions.RemoveEmptyEntries);
						entries[i]["ServiceObject.Name"] = arr[0];
					}
					// 通知フラグを復元
					entries[i].Notify = oldNotify;
				}
				// (EPuras)Portのセットアップ反映
				m_objEntryManager.LoadPortSetting();
			}
		}
		
		/// <summary> Attempts to import an XML file
		/// </summary>
		private void  Import()
		{
			try
			{
				// Same working-directory restore as in Export, done right after the dialog closes.
				String strPrevDir = System.IO.Directory.GetCurrentDirectory();
				
				OpenFileDialog objDlg = new OpenFileDialog();
				objDlg.Title = m_objLocalize.GetString("ImportDialogTitle");
				objDlg.Filter = "XML files (*.xml) | *.xml";
				objDlg.Multiselect = false;
				
				if (objDlg.ShowDialog() == DialogResult.OK)
				{
					System.IO.Directory.SetCurrentDirectory(strPrevDir);
					
					String strPath = objDlg.FileName;
					if (strPath != null)
					{
						// Peek reads the file first. When it returns any items, a Yes/No/Cancel
						// prompt appears, and only Yes continues; No and Cancel both skip the
						// import.
						SetupPOSException[] entries = m_objEntryManager.Peek(strPath);
						if (entries.Length > 0)
						{
							// if current settings are modified(already have the existing entries),
							// show a confirmation dialog
							Localize l = m_objLocalize;
							
							String title = l.GetString("title");
							DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(m_objLocalize.GetString("Import_Verify"), title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
							if (dlgResult != DialogResult.Yes)
							{
								return ; // skip import if dlgRes is not Yes
							}
						}

						//cleaning up
						m_objLastSelectedEntry = null;
						// Port settings load before the import, and UpdateFloatedEntryPort runs
						// after the tree rebuild, the same order as in Restore.
						m_objEntryManager.LoadPortSetting();
						m_objEntryManager.Import(strPath);
						
						UpdateTree();
						
						// Imported data is not yet in the stored configuration, so the import
						// always marks the settings unsaved.
						EnableSave(true);

						//Update EPURAS port
						m_objEntryManager.UpdateFloatedEntryPort();
					}
				}
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
			catch(System.Exception e)
			{
				Log.Error(e);
			}
		}
		
		/// <summary> Handles all the cases where it's time to close the application
		/// </summary>
		/// <returns> true if exit is completed
		/// </returns>
		protected internal virtual bool ExitSetupPOS()
		{
			// Returns false only when the user cancels the save prompt. Yes saves and continues
			// once Save returns, whether the save succeeded or not. No discards by marking the
			// settings saved. Then the panel is unloaded, tree resources released, preferences
			// saved, the form disposed unless disposal is already under way, and logging stopped.
			if (m_bIsSaved == false)
			{
				// if current settings are modified(not saved yet),
				// show a confirmation dialog
				try
				{
					Localize l = m_objLocalize;
					
					String title = l.GetString("title");
					
					DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(m_objLocalize.GetString("DoYouWantToSaveYourChanges"), title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if ((dlgResult == DialogResult.Yes))
					{
						Save();
					}
					else if ((dlgResult == DialogResult.No))
					{
						// Setting the flag directly means a second call does not ask again, for
						// example the Closing event that follows ExitClicked.
						m_bIsSaved = true;
					}
					else
						// if user clicked Cancel button
					{
						return false;
					}
				}
				catch (SetupPOSException e)
				{
					Log.Warn(e);
				}
			}

			if (m_objEditEntryPanel != null)
			{
				try
				{
					m_objEditEntryPanel.Unload();
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
			}

			if (m_objUposEntryTree != null)
			{
				m_objUposEntryTree.ReleaseResources();
			}

			m_objSetupPOSProps.Save();

			// Disposing is true while Dispose is running, so a call made during disposal does not
			// start a second disposal.
			if (!Disposing)
			{
				base.Dispose();
			}
			Log.Trace("SetupPOS session ended.");
			// Logging stops after the final trace entry.
			Log.Stop();
			
			return true;
		}
		
		/// <summary> Adds a new entry or a branch to the UI
		/// </summary>
		private void  AddEntry()
		{
			try
			{
				// A blank Entry is filled in by the dialog. Only on confirmation does it get the
				// global service settings, go into EntryManager and the tree, and mark the
				// settings unsaved.
				Entry objEPs = new Entry();
				AddEntryDialog objAddEntryDialog = new AddEntryDialog();
				
				if (objAddEntryDialog.Display(objEPs))
				{
					AddServiceSettingProperties(objEPs);
					m_objEntryManager.AddEntry(objEPs);
					UposEntryTree.Insert(objEPs);
					EntryModified();
				}
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
		}
		
		/// <summary>
		/// Returns the value shared by all entries for a global property, or null when there are
		/// none or any two differ. Example: {"1","1","1"} gives "1", {"1","0"} gives null and {}
		/// gives null. The string != operator compares contents.
		/// </summary>
		internal String GetCorrectValue(String strProperty)
		{
			String[] arrValues = m_objEntryManager.GetGlobalProperty(strProperty);
			String strRetVal = null;
			
			if (arrValues.Length > 0)
			{
				
				strRetVal = arrValues[0];
				foreach(String strVal in arrValues)
				{
					if (strRetVal != strVal)
					{
						return null;
					}
				}
			}
			return strRetVal;
		}
		
		/// <summary> Copies a selected entry or branch to the clipboard
		/// </summary>
		private void  CopyEntry()
		{
			// Only leaves can be copied. Unsupported devices and entries with EPurasSupport "TRUE"
			// are refused silently. The copy taken from UposEntryTree.Copy stays in
			// m_objEntrySelected until the next copy, and PasteEntry clones it on every paste.
			if (m_objUposEntryTree.LeafSelected)
			{
				Entry objEp = m_objEntryManager.GetEntry(m_objTree.SelectedNode.Text);
				if(!objEp.IsSupportedDevice){
					return;
				}
				if (objEp["EPurasSupport"] != null)
				{
					if (objEp["EPurasSupport"].Equals("TRUE"))
						return;
				}
				
				try
				{
					m_objEntrySelected = m_objUposEntryTree.Copy();
					EnablePaste(true);
				}
				catch (SetupPOSException e)
				{
					Log.Error(e);
				}
			}
		}
		
		/// <summary> Sets whether the tree is expanded automatically
		/// </summary>
		private void ExpandTree(bool bExpand)
		{
			try
			{
				// The preference is written before the tree is updated. If writing throws, the
				// tree is left as it was even though AutoExpandClicked has already flipped the
				// menu check.
				m_objSetupPOSProps.SetBoolean("View.AutoExpand", bExpand);
				m_objUposEntryTree.SetAutoExpand(bExpand, m_objTree.Nodes);
			}
			catch (SetupPOSException e)
			{
				Log.Error(e);
			}
		}
		
		// called when the formComponentMoved event is triggered
		/// <summary> FormLocationChanged</summary>
		private void  FormLocationChanged(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Every move goes through the FormLocation setter, which stores only positions from
			// the normal window state.
			FormLocation = new Point(this.Location.X, this.Location.Y);
		}
		
		// called when the formComponentResized event is triggered
		/// <summary> FormSizeChanged</summary>
		private void  FormSizeChanged(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Peference settings
			if ((WindowState != FormWindowState.Maximized) && (WindowState != FormWindowState.Minimized)) 
			{
				try 
				{
					// Same rule for the size: maximized and minimized sizes are not stored, so the
					// next start reopens at the last normal size.
					m_objSetupPOSProps.SetInt("Size.Width", this.Size.Width);
					m_objSetupPOSProps.SetInt("Size.Height", this.Size.Height);
				} 
				catch (SetupPOSException e) 
				{
					Log.Warn(e);
				}
			}
		}
		
		// new dispose method
		/// <summary> FormDisposed</summary>
		private void  FormDisposed(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				// Releases the three singletons this form holds. A SetupPOSException from one of
				// them skips the releases after it.
				if (m_objImageHelper != null)
				{
					m_objImageHelper.Release();
				}
				
				if (m_objSetupPOSProps != null)
				{
					m_objSetupPOSProps.Release();
				}
				
				if (m_objLocalize != null)
				{
					m_objLocalize.Release();
				}
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		// called when the frame is about to be closed when the close button is clicked
		/// <summary> SetupPOSClosing</summary>
		private void  SetupPOSClosing(System.Object objSender, System.ComponentModel.CancelEventArgs objEventArgs)
		{
			// The close is cancelled when ExitSetupPOS returns false, which happens when Cancel
			// was pressed on the save prompt.
			objEventArgs.Cancel = !ExitSetupPOS();
		}



		//--------------------------------------------------------------------
		// Event Handlers
		//--------------------------------------------------------------------

		// whenever the entry panel changes we have to resize the base window
		/// <summary> EditPanel_Resized</summary>
		private void  EditPanel_Resized(System.Object objSender, System.EventArgs objEventArgs)
		{
			// lay out the editing panel again
			if (m_objEditEntryPanel != null)
			{
				m_objEditEntryPanel.Layout();
			}
		}

		// called when the panel separator is moved
		/// <summary> SplitterMoving</summary>
		private void  SplitterMoving(System.Object objSender, System.Windows.Forms.SplitterEventArgs objEventArgs)
		{
			// Stores the splitter's SplitPosition as read at each moving event.
			SplitterLocation = m_objSplitter.SplitPosition;
		}
		
		// called when the main window is resized
		/// <summary> MainFrame_Resized</summary>
		private void  MainFrame_Resized(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Runs only in the normal state, so maximizing or minimizing never changes the stored
			// splitter position.
			if ((WindowState != FormWindowState.Maximized) && (WindowState != FormWindowState.Minimized))
			{
				try
				{
					// reset the divider location if very's changed from maximized
					m_objSplitter.SplitPosition = SplitterLocation;
					
					// calculate some positions
					int iFormWidth = this.Size.Width;
					int iEditPanelWidth = m_objEditComposite.Size.Width;
					// The tree width is what remains of the form after the edit panel and the
					// splitter. Example: form 800, edit panel 500, splitter 3 gives a tree width
					// of 297.
					int iTreePanelWidth = iFormWidth - (iEditPanelWidth + m_objSplitter.Width);
					
					// An edit panel that is too narrow moves the splitter left by the shortfall
					// (MinExtra 600 with panel 500 moves it 100 left). A tree that is too narrow
					// moves it right by its shortfall (MinSize 320 with tree 297 moves it 23
					// right). When both apply, the edit panel check wins.
					if (iEditPanelWidth < m_objSplitter.MinExtra)
					{
						//We need to resize the splitter smaller
						// If Size is less than zero then the form is minimized
						if (iFormWidth >= 0)
						{
							m_objSplitter.SplitPosition = m_objSplitter.SplitPosition - (m_objSplitter.MinExtra - iEditPanelWidth);
						}
					}
					else if ((iTreePanelWidth < m_objSplitter.MinSize) && (iFormWidth >= 0)) // If Size is less than zero then the form is minimized
					{
						m_objSplitter.SplitPosition = m_objSplitter.SplitPosition + (m_objSplitter.MinSize - iTreePanelWidth);
					}
					
					// A SplitPosition of -1 is not written to the preference.
					if (m_objSplitter.SplitPosition != - 1)
					{
						SplitterLocation = m_objSplitter.SplitPosition;
					}
				}
				catch (SetupPOSException e)
				{
					Log.Debug(e);
				}
			}
		}
		
		
		// called when a button is pressed on the toolbar
		/// <summary> ToolBarButtonClick</summary>
		private void  ToolBarButtonClick(System.Object objSender, System.Windows.Forms.ToolBarButtonClickEventArgs objEventArgs)
		{
			// Buttons are matched against the fields. The view drop-down button has no branch
			// because its menu items have their own Click handlers. For Modify, ModifyClicked
			// decides from the menu check and sets Pushed itself through SetModifiable, replacing
			// the toggle the button made when clicked.
			if (objEventArgs.Button.Equals(m_objToolItemSave))
			{
				// Save 
				Save();
			}
			else if (objEventArgs.Button.Equals(m_objToolItemCopy))
			{
				// Copy
				CopyEntry();
			}
			else if (objEventArgs.Button.Equals(m_objToolItemPaste))
			{
				// Paste
				PasteEntry();
			}
			else if (objEventArgs.Button.Equals(m_objToolItemDelete))
			{
				// Delete
				DeleteEntry();
			}
			else if (objEventArgs.Button.Equals(m_objToolItemAdd))
			{
				// Add
				AddEntry();
			}
			else if (objEventArgs.Button.Equals(m_objToolItemModify))
			{
				// Modify
				ModifyClicked(objSender, objEventArgs);
			}

			else if (objEventArgs.Button.Equals(m_objToolItemServiceSetting))
			{
				// Service settings
				new ServiceSettingDialog().ShowDialog(this);
			}
			else if (objEventArgs.Button.Equals(m_objToolItemPreferences))
			{
				// Preferences
				new PreferenceDialog().ShowDialog(this);
			}
		}
		
		// Register to listen to all sorts of Component events
		/// <summary> AddHandlers</summary>
		private void  AddHandlers()
		{
			// Menu, toolbar drop-down and context-menu items share handlers, so a command behaves
			// the same wherever it is chosen. The Select handlers only set status bar hints.
			this.LocationChanged += new System.EventHandler(FormLocationChanged);
			this.SizeChanged += new System.EventHandler(FormSizeChanged);
			this.Disposed += new System.EventHandler(FormDisposed);
			
			// when the buttons on the toolbar are selected
			m_objToolBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBarButtonClick);
			// With no separate arrow, clicking the view button itself opens its sort menu.
			m_objToolBar.DropDownArrows = false;

			//
			// Menu items clicks
			//
			m_objMenuItemSave.Click += new System.EventHandler(SaveClicked);
			m_objMenuItemRestore.Click += new System.EventHandler(RestoreClicked);
			m_objMenuItemImport.Click += new System.EventHandler(ImportClicked);
			m_objMenuItemExport.Click += new System.EventHandler(ExportClicked);
			m_objMenuItemExit.Click += new System.EventHandler(ExitClicked);
			m_objMenuItemCopy.Click += new System.EventHandler(CopyClicked);
			m_objMenuItemPaste.Click += new System.EventHandler(PasteClicked);
			m_objMenuItemDelete.Click += new System.EventHandler(DeleteClicked);
			m_objMenuItemAdd.Click += new System.EventHandler(AddClicked);
			m_objMenuItemModify.Click += new System.EventHandler(ModifyClicked);
			m_objMenuItemToolbar.Click += new System.EventHandler(ToolbarClicked);
			m_objMenuItemStatusbar.Click += new System.EventHandler(StatusbarClicked);
			m_objToolbarLDNView.Click += new System.EventHandler(SortLDNClicked);
			m_objToolbarMIVOLIXView.Click += new System.EventHandler(SortByMivolixClicked);
			m_objToolbarConnView.Click += new System.EventHandler(SortByConnClicked);
			m_objMenuLDNView.Click += new System.EventHandler(SortLDNClicked);
			m_objMenuMIVOLIXView.Click += new System.EventHandler(SortByMivolixClicked);
			m_objMenuConnView.Click += new System.EventHandler(SortByConnClicked);
			m_objMenuItemAutoExp.Click += new System.EventHandler(AutoExpandClicked);
			m_objMenuItemServiceSetting.Click += new System.EventHandler(ServiceSettingClicked);
			m_objMenuItemPreferences.Click += new System.EventHandler(PreferencesClicked);
			m_objMenuItemAbout.Click += new System.EventHandler(AboutClicked);

			//
			// menu Selections
			//
			m_objMenuItemFile.Select += new System.EventHandler(FileSelected);
			m_objMenuItemSave.Select += new System.EventHandler(SaveSelected);
			m_objMenuItemRestore.Select += new System.EventHandler(RestoreSelected);
			m_objMenuItemImport.Select += new System.EventHandler(ImportSelected);
			m_objMenuItemExport.Select += new System.EventHandler(ExportSelected);
			m_objMenuItemExit.Select += new System.EventHandler(ExitSelected);
			m_objMenuItemEdit.Select += new System.EventHandler(EditSelected);
			m_objMenuItemCopy.Select += new System.EventHandler(CopySelected);
			m_objMenuItemPaste.Select += new System.EventHandler(PasteSelected);
			m_objMenuItemDelete.Select += new System.EventHandler(DeleteSelected);
			m_objMenuItemAdd.Select += new System.EventHandler(AddSelected);
			m_objMenuItemModify.Select += new System.EventHandler(ModifySelected);
			m_objMenuItemView.Select += new System.EventHandler(ViewSelected);
			m_objMenuItemToolbar.Select += new System.EventHandler(ToolbarSelected);
			m_objMenuItemStatusbar.Select += new System.EventHandler(StatusbarSelected);
			m_objToolbarLDNView.Select += new System.EventHandler(SortLDNSelected);
			m_objToolbarMIVOLIXView.Select += new System.EventHandler(SortByMivolixSelected);
			m_objToolbarConnView.Select += new System.EventHandler(SortByConnSelected);
			m_objMenuLDNView.Select += new System.EventHandler(SortLDNSelected);
			m_objMenuMIVOLIXView.Select += new System.EventHandler(SortByMivolixSelected);
			m_objMenuConnView.Select += new System.EventHandler(SortByConnSelected);
			m_objMenuItemAutoExp.Select += new System.EventHandler(AutoExpandSelected);
			m_objMenuItemTools.Select += new System.EventHandler(ToolsSelected);
			m_objMenuItemServiceSetting.Select += new System.EventHandler(ServiceSettingSelected);
			m_objMenuItemPreferences.Select += new System.EventHandler(PreferencesSelected);
			m_objMenuItemHelp.Select += new System.EventHandler(HelpSelected);
			m_objMenuItemAbout.Select += new System.EventHandler(AboutSelected);

			// Context-menu items reuse the main menu handlers. Only health check has its own
			// handlers.
			m_objRightMenuCopy.Click += new System.EventHandler(CopyClicked);
			m_objRightMenuPaste.Click += new System.EventHandler(PasteClicked);
			m_objRightMenuDelete.Click += new System.EventHandler(DeleteClicked);
			m_objRightMenuAdd.Click += new System.EventHandler(AddClicked);
			m_objRightMenuModify.Click += new System.EventHandler(ModifyClicked);
			m_objRightMenuCH.Click += new System.EventHandler(CHClicked);

			m_objRightMenuCopy.Select += new System.EventHandler(CopySelected);
			m_objRightMenuPaste.Select += new System.EventHandler(PasteSelected);
			m_objRightMenuDelete.Select += new System.EventHandler(DeleteSelected);
			m_objRightMenuAdd.Select += new System.EventHandler(AddSelected);
			m_objRightMenuModify.Select += new System.EventHandler(ModifySelected);
			m_objRightMenuCH.Select += new System.EventHandler(CHSelected);
		}
		
		// Save the setting to Registry
		/// <summary> SaveClicked</summary>
		private void  SaveClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			Save();
		}
		
		// Restore the setting from Registry
		/// <summary> RestoreClicked</summary>
		private void  RestoreClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			Restore();
		}
		
		// Import the registry
		/// <summary> ImportClicked</summary>
		private void  ImportClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			Import();
		}
		
		// Export the registry
		/// <summary> ExportClicked</summary>
		private void  ExportClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			Export();
		}
		
		// Exit the program
		/// <summary> ExitClicked</summary>
		private void  ExitClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Application.Exit raises the Closing event, which calls ExitSetupPOS a second time.
			// After No, or Yes with a successful save, m_bIsSaved is true by then, so no second
			// prompt appears.
			if (ExitSetupPOS())
			{
				System.Windows.Forms.Application.Exit();
			}
		}
		
		/// <summary> CopyClicked</summary>
		private void  CopyClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			CopyEntry();
			// EnablePaste(true) is ignored while nothing has been copied. If an earlier copy
			// exists, paste stays enabled for that entry even when this copy was refused.
			EnablePaste(true);
		}
		
		// Paste the copied entry
		/// <summary> PasteClicked</summary>
		private void  PasteClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			PasteEntry();
		}
		
		// Delete the selected entry
		/// <summary> DeleteClicked</summary>
		private void  DeleteClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			DeleteEntry();
		}
		
		// Add a new entry
		/// <summary> AddClicked</summary>
		private void  AddClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			AddEntry();
		}
		
		// Toggle the modify mode
		/// <summary> ModifyClicked</summary>
		private void  ModifyClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Toggles based on the menu check: when checked, modify mode turns off and the panel
			// becomes read-only; when unchecked, it turns on and the panel becomes writable.
			if (m_objMenuItemModify.Checked)
			{
				SetModifiable(false);
				SetReadOnly(true);
			}
			else
			{
				SetModifiable(true);
				SetReadOnly(false);
			}
			
			//remove electronic journal files if modify the entry
			if (m_objMenuItemModify.Checked)
			{
				try
				{
					// Turning modify on for an "ElectronicJournal" entry offers to delete its
					// journal files in EJDirectory. Any error, including a missing current tree
					// path or property, is logged.
					Entry objEntry = m_objEntryManager.GetEntry(m_objUposEntryTree.CurrentTreePath.LeafName);
					if (objEntry["ServiceObject.Type"].Equals("ElectronicJournal"))
					{
						DirectoryInfo objDir = new DirectoryInfo(objEntry["EJDirectory"]);
            
						// A missing directory ends the handler quietly.
						if (objDir.Exists == false)
						{
							return ;
						}
            
						String strFileName = objEntry["ServiceObject.Name"] + "_" + objEntry["LogicalName.Name"];
            
						bool bDelete = false;
            
						// A delete confirmation message is displayed only when EJ log existence check is OK.
						FileInfo[] objFileList = objDir.GetFiles(strFileName + "*.ejl");
						foreach (FileInfo file in objFileList)
						{
							bDelete = true;
							break;
						}
            
						if (!bDelete)
						{
							objFileList = objDir.GetFiles(strFileName + "*.ejm");
							foreach (FileInfo file in objFileList)
							{
								bDelete = true;
								break;
							}
						}
            
						if (bDelete)
						{
							String strMessage = m_objLocalize.GetString("DoYouWantToDeleteEJFiles");
							String strMessageTitle = m_objLocalize.GetString("title");
							MessageBoxButtons options = MessageBoxButtons.OKCancel;
							// Cancel is the default button, so pressing Enter keeps the files.
							if (System.Windows.Forms.MessageBox.Show(strMessage, strMessageTitle, options, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
							{
								objFileList = objDir.GetFiles(strFileName + "*.ejl");
								foreach (FileInfo file in objFileList)
								{
									file.Delete();
								}
								
								objFileList = objDir.GetFiles(strFileName + "*.ejm");
								foreach (FileInfo file in objFileList)
								{
									file.Delete();
								}
							}
						}
					}
				}
				catch (System.Exception e)
				{
					Log.Error(e);
				}
			}
		}
		
		/// <summary> SetModifiable</summary>
		internal void  SetModifiable(bool bModifiable)
		{
			// Menu check, context-menu check and toolbar Pushed form one state. ModifyClicked and
			// ChangeLocale read only the menu check, so all three have to be set together.
			m_objMenuItemModify.Checked = bModifiable;
			m_objRightMenuModify.Checked = bModifiable;
			m_objToolItemModify.Pushed = bModifiable;
		}
		
		/// <summary> ToolbarClicked</summary>
		private void  ToolbarClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Reads the stored preference rather than the current visibility and writes its
			// inverse.
			Toolbar = !Toolbar;
		}
		
		/// <summary> StatusbarClicked</summary>
		private void  StatusbarClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			Statusbar = !Statusbar;
		}
		
		/// <summary> SortLDNClicked</summary>
		private void  SortLDNClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Each sort handler clears the status bar after Show, removing the hint the item's
			// Select handler put there.
			Show("Alphabetic");
			StatusBarText = "";
		}
		
		/// <summary> SortByMivolixClicked</summary>
		private void  SortByMivolixClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			Show("DevCat");
			StatusBarText = "";
		}
		
		/// <summary> SortByConnClicked</summary>
		private void  SortByConnClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			Show("Connection");
			StatusBarText = "";
		}
		
		/// <summary> AutoExpandClicked</summary>
		private void  AutoExpandClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			// The check is flipped by hand because a MenuItem does not toggle itself on click.
			m_objMenuItemAutoExp.Checked = !m_objMenuItemAutoExp.Checked;
			ExpandTree(m_objMenuItemAutoExp.Checked);
		}
		
		/// <summary> ServiceSettingClicked</summary>
		private void  ServiceSettingClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Opens the dialog modally with this form as owner, the same as the toolbar button
			// does.
			new ServiceSettingDialog().ShowDialog(this);
		}
		
		/// <summary> PreferencesClicked</summary>
		private void  PreferencesClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			new PreferenceDialog().ShowDialog(this);
		}
		
		/// <summary> AboutClicked</summary>
		private void  AboutClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			new AboutDialog().ShowDialog(this);
		}
		
		/// <summary> FileSelected</summary>
		private void  FileSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				// Each Select handler below shows a localized hint, and OnMenuComplete clears it.
				// A missing key is logged and the previous text stays.
				StatusBarText = m_objLocalize.GetString("FileMenuStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> EditSelected</summary>
		private void  EditSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("EditMenuStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}

		/// <summary> ViewSelected</summary>
		private void  ViewSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ViewMenuStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> ToolsSelected</summary>
		private void  ToolsSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ToolsMenuStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> HelpSelected</summary>
		private void  HelpSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("HelpMenuStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> SaveSelected</summary>
		private void  SaveSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("SaveStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> RestoreSelected</summary>
		private void  RestoreSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("RestoreStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> ImportSelected</summary>
		private void  ImportSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ImportStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> ExportSelected</summary>
		private void  ExportSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ExportStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> ExitSelected</summary>
		private void  ExitSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ExitStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> CopySelected</summary>
		private void  CopySelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("CopyStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> PasteSelected</summary>
		private void  PasteSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("PasteStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> DeleteSelected</summary>
		private void  DeleteSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("DeleteStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> AddSelected</summary>
		private void  AddSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("AddStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> ModifySelected</summary>
		private void  ModifySelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ModifyStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> ToolbarSelected</summary>
		private void  ToolbarSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ToolbarStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> StatusbarSelected</summary>
		private void  StatusbarSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("StatusBarStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> SortLDNSelected</summary>
		private void  SortLDNSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("SortByLDNStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> SortByMivolixSelected</summary>
		private void  SortByMivolixSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("SortByMIVOLIXStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> SortByConnSelected</summary>
		private void  SortByConnSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("SortByConnectionStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> AutoExpandSelected</summary>
		private void  AutoExpandSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ExpandTreeStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}

		/// <summary> ServiceSettingSelected</summary>
		private void  ServiceSettingSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("ServiceSettingsStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> PreferencesSelected</summary>
		private void  PreferencesSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("PreferencesStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> AboutSelected</summary>
		private void  AboutSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("AboutStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary>
		/// Starts an external health-check program that sits next to the running executable,
		/// passing device type, logical name and locale as quoted arguments. Unsaved changes must
		/// be saved first; if the user declines or the save fails, nothing is started. The UI waits
		/// until the program exits and then logs its exit code.
		/// </summary>
		private void  CHClicked(System.Object objSender, System.EventArgs objEventArgs)
		{
			// Set for CheckHealth.exe
			string StartFolder = System.Reflection.Assembly.GetEntryAssembly().Location;

			// The program path comes from replacing the entry assembly's file name within its full
			// path. Replace is case-sensitive, so the path changes only when the executable has
			// exactly that file name.
			StartFolder = StartFolder.Replace("Mivolix.opos.tm.setpos.exe", "CheckHealth.exe");

			// Set arguments for CheckHealth.exe
			string Argument = "";

			// Get CheckHealth Infomation
			string[] chInfo = this.GetCheckHealthInformation();

			// Set the argument
			for (int i = 0; i < chInfo.Length; i++)
			{
				// Example: {"Scanner", "My Scanner", "en"} becomes Scanner "My Scanner" en.
				Argument += QuoteArgument(chInfo[i]);
				if (i < (chInfo.Length - 1))
				{
					Argument += " ";
				}
			}

			// Show save dialog
			if (m_bIsSaved == false) 
			{
				// No answers other than Yes and No exist here. No leaves m_bIsSaved false, and the
				// start below is skipped.
				DialogResult chsd = System.Windows.Forms.MessageBox.Show(m_objLocalize.GetString("CH_Save_Message"), "CheckHealth", MessageBoxButtons.YesNo);
				if ( chsd == DialogResult.Yes ) 
				{
					Save();
				}
			}

			// Start Check Health
			if ( m_bIsSaved == true ) 
			{
				// Starts only when the settings are saved, so the program reads the same
				// configuration the tree shows.
				System.Diagnostics.Process p = System.Diagnostics.Process.Start( StartFolder, Argument );

				// WaitForExit blocks the UI thread until the program ends.
				p.WaitForExit();
				Log.Trace("CheckHealth result " + p.ExitCode.ToString());
				Log.Trace("CheckHealth execute command = " + StartFolder + Argument);
			}
		}

		/// <summary> Quotes a command line argument so that it is passed as a single argument
		/// </summary>
		private static string QuoteArgument(string strArg)
		{
			// Null, empty and arguments without spaces, tabs or quotes are returned unchanged.
			// Other arguments are wrapped in quotes with backslashes escaped the way the Windows
			// command line expects.
			if (strArg == null || strArg.Length == 0 || strArg.IndexOfAny(new char[] { ' ', '\t', '"' }) == -1)
			{
				return strArg;
			}

			System.Text.StringBuilder objBuilder = new System.Text.StringBuilder("\"");
			int nBackslashes = 0;
			foreach (char c in strArg)
			{
				// Backslashes are counted rather than written until it is known whether a quote
				// follows them.
				if (c == '\\')
				{
					nBackslashes++;
					continue;
				}
				if (c == '"')
				{
					// Before a quote, the backslashes are doubled and one more is added to escape
					// it. Example: a\"b with a space somewhere becomes a\\\"b inside the quotes:
					// 1×2+1 = 3 backslashes, then the quote.
					objBuilder.Append('\\', nBackslashes * 2 + 1);
				}
				else
				{
					objBuilder.Append('\\', nBackslashes);
				}
				nBackslashes = 0;
				objBuilder.Append(c);
			}
			// Trailing backslashes are doubled so they do not escape the closing quote. Example:
			// C:\x y\ becomes "C:\x y\\".
			objBuilder.Append('\\', nBackslashes * 2);
			objBuilder.Append('"');
			return objBuilder.ToString();
		}
		
		/// <summary> CHSelected</summary>
		private void  CHSelected(System.Object objSender, System.EventArgs objEventArgs)
		{
			try
			{
				StatusBarText = m_objLocalize.GetString("CheckHealthStatusBar");
			}
			catch (SetupPOSException e)
			{
				Log.Warn(e);
			}
		}
		
		/// <summary> OnKeyDown</summary>
		private void  OnKeyDown(System.Object objSender, System.Windows.Forms.KeyEventArgs objKeyEventArgs)
		{
			// On the tree, Ctrl+C copies and Ctrl+V pastes. KeyCode.ToString gives "C" and "V" for
			// those letter keys. Delete without Ctrl deletes the selected leaf.
			if (objKeyEventArgs.Control)
			{
				String strKeyText = objKeyEventArgs.KeyCode.ToString();
				if (strKeyText.Equals("C"))
				{
					CopyEntry();
				}
				else if (strKeyText.Equals("V"))
				{
					PasteEntry();
				}
			}
			else
			{
				if (objKeyEventArgs.KeyCode.Equals(Keys.Delete))
				{
					DeleteEntry();
				}
			}
		}

		/// <summary> SetGlobalProperty</summary>
		internal void SetGlobalProperty(System.String strProperty, System.String strValue)
		{
			// Needs CreateComponents to have run, since EntryManager is null before that.
			this.EntryManager.SetGlobalProperty(strProperty, strValue);
		}
		
		// BUG11908 対応(ID_Manager関連)
		
		/// <summary> EditIDManager</summary>
		internal IDManager EditIDManager
		{
			get
			{
				// Null when no edit panel is open.
				if (m_objEditEntryPanel == null)
				{
					return null;
				}
				return m_objEditEntryPanel.IDManager;
			}
			
		}

		/// <summary> RightMenu_Popup</summary>
		private void RightMenu_Popup(System.Object objSender, System.EventArgs objEventArgs)
		{
			// The context menu belongs to the whole form. Opened outside the tree's bounds, all
			// its items are hidden; inside, they are shown and the node under the cursor becomes
			// selected. The item states then follow that node.
			System.Windows.Forms.TreeView objTreeView;
			System.Drawing.Rectangle objRectangle;
			
			objTreeView = m_objTree;
			
			// メインポップアップメニューを表示するか。
			// ツリー内外で分ける処理
			objRectangle = objTreeView.Bounds;
			// The cursor's screen position is converted to form client coordinates and compared
			// with Bounds, which are in the form's client coordinates because the tree is a direct
			// child of the form.
			if (!objRectangle.Contains(this.PointToClient(new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y))))
			{
				// ツリー外
				// Main Fameのポップアップメニューは出さない
				foreach (System.Windows.Forms.MenuItem objMenuItem2 in this.ContextMenu.MenuItems)
				{
					objMenuItem2.Visible = false;
				}
				return ;
			}
			else
			{
				// ツリー内
				// Main Fameのポップアップメニューを出す
				foreach (System.Windows.Forms.MenuItem objMenuItem2 in this.ContextMenu.MenuItems)
				{
					objMenuItem2.Visible = true;
				}
			}

			// ポップアップメニューを表示する位置
			System.Drawing.Point objPoint;
			System.Windows.Forms.TreeNode objTreeNode;
			// 表示する位置を取得する
			objPoint = objTreeView.PointToClient(new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
			// GetNodeAt needs tree client coordinates, so the cursor position is converted again.
			objTreeNode = objTreeView.GetNodeAt(objPoint);
			
			// A click on empty tree space keeps the previous selection and leaves the item states
			// as they were.
			if (objTreeNode != null)
			{
				// Treeを選択する
				objTreeView.SelectedNode = objTreeNode;
			}
			else
			{
				// 何も見つからない
				return ;
			}
			
			// A node with children is not a device, so copy, delete and health check are turned
			// off.
			if (objTreeNode.Nodes != null && objTreeNode.Nodes.Count > 0)
			{
				// 選択された項目がLeafではないので、以下のメニュー項目は選択不可能
				EnableCopy(false);
				EnableDelete(false);
				m_objRightMenuCH.Enabled = false;
			}
			else
			{
				//---------------------------------------------------------------------
				// Copy enable check
				//---------------------------------------------------------------------
				if (!this.EntryManager.GetEntry(objTreeNode.Text).IsSupportedDevice){
					EnableCopy(false);
				}else{
					EnableCopy(true);
				}
				//---------------------------------------------------------------------
				// CheckHealth enable check
				//---------------------------------------------------------------------
				String[] objTempArray = GetCheckHealthInformation();
				// Health check needs both a device type and a logical name; an empty string in
				// either disables the item.
				if (objTempArray[0].Equals("") || objTempArray[1].Equals(""))
				{
					m_objRightMenuCH.Enabled = false;
				}
				else
				{
					m_objRightMenuCH.Enabled = true;
				}

				// Paste は常に可能
				EnablePaste(true);

				//---------------------------------------------------------------------
				// Delete enable check
				//---------------------------------------------------------------------
				// ここまで来たらLeafなので、Deleteを有効に
				EnableDelete(true);
			}
		}
		
		/// <summary> NonLeafEntrySelected</summary>
		internal void  NonLeafEntrySelected()
		{
			//clear out the tableform
			ClearEditComposite();

			// The label fills the composite so the message stays centred when the window resizes.
			// Modify mode is then switched off because there is nothing to edit.
			System.Windows.Forms.Label objMessageComp = new System.Windows.Forms.Label();
			objMessageComp.Text = m_objLocalize.GetString("ChooseDeviceMessage");
			objMessageComp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			objMessageComp.Dock = System.Windows.Forms.DockStyle.Fill;
			m_objEditComposite.Controls.Add(objMessageComp);

			//switch off the modify toolbar item
			SetModifiable(false);
		}
		
		// BUG11091 対応
		public string[] GetCheckHealthInformation()
		{
			// Returns three arguments in order: device type, logical name and the "Config.Locale"
			// preference. The leaf name of CurrentTreePath is the lookup key, so a current tree
			// path must exist.
			string[] chInfo = { "", "", ""};
			Entry objEnt = this.EntryManager.GetEntry(m_objUposEntryTree.CurrentTreePath.LeafName);
			chInfo[0] = objEnt["ServiceObject.Type"];
			chInfo[1] = objEnt["LogicalName.Name"];
			chInfo[2] = SetupPOSProps.Instance.GetString("Config.Locale");
			return chInfo;
		}

	}
}
