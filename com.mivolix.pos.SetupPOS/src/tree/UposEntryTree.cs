using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;

using System.Windows.Forms;

using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.@dynamic;
using com.mivolix.pos.SetupPOS.@dynamic.ui;
namespace com.mivolix.pos.SetupPOS.tree
{
	/// <summary> This class represents the entry tree on the main window of the
	/// Uposentryapp application.  The entries are displayed in a tree,
	/// based on the TreeComparator
	/// </summary>
	/// <seealso cref="TreeComparator">
	/// </seealso>
	/// <seealso cref="Entry">
	/// </seealso>
	/// <seealso cref="MainFrame">
	/// </seealso>
	internal class UposEntryTree
	{
		/// <returns> The CurrentTreePath
		/// </returns>
		/// <summary> Sets the CurrentTreePath
		/// </summary>
		/// <param name="path">The CurrentTreePath to set
		/// </param>
		internal TreePath CurrentTreePath
		{
			get
			{
				return m_objCurrentTreePath;
			}
			
			set
			{
				m_objCurrentTreePath = value;
			}
			
		}

        const int SCROLL_AREA = 15;
		

        static bool m_bDragging = false;

        private TreePath m_objCurrentTreePath;
		private MainFrame m_objMainFrame;
		private Localize m_objLocalize = Localize.Instance;
		private ImageHelper m_objImageHelper;
        private System.Windows.Forms.TreeView m_objEntryTree;


		/// <summary> Constructs an UposEntryTree using the parameter as its entry tree.
		/// Installs the image list to the tree.
		/// Constructs an event handler to listen for mouse clicks.  Installs
		/// the event handler on the entry tree.
		/// </summary>
		/// <param name="objTreeView">
		/// </param>
		internal UposEntryTree(System.Windows.Forms.TreeView objTreeView)
		{
			m_objMainFrame = MainFrame.Instance;
			m_objImageHelper = ImageHelper.Instance;

			m_objEntryTree = objTreeView;

            m_objEntryTree.ItemDrag += new ItemDragEventHandler(this.ItemDrag);
            m_objEntryTree.DragDrop += new DragEventHandler(this.DragDrop);
            m_objEntryTree.DragEnter += new DragEventHandler(this.DragEnter);
            m_objEntryTree.DragOver += new DragEventHandler(this.DragOver);
            m_objEntryTree.AfterSelect += new TreeViewEventHandler(this.TreeNodeSelected);
            m_objEntryTree.LostFocus += new EventHandler(this.FocusLost);
            m_objEntryTree.GotFocus += new EventHandler(this.FocusGained);
            m_objEntryTree.MouseDown += new MouseEventHandler(MouseDownHandler);
			
            Entry.EntryModified += new Entry.EntryModifiedHandler(EntryModified);
		}
		
		/// <summary> Returns true if a leaf is selected in this tree, false if not
		/// </summary>
		/// <returns> true if leaf selected in this tree
		/// </returns>
		virtual internal bool LeafSelected
		{
			get
			{
				bool bIsLeafSelected = false;
				
				System.Windows.Forms.TreeNode objTreeNode = m_objEntryTree.SelectedNode;
				if (objTreeNode != null && objTreeNode.GetNodeCount(false) == 0)
				{
					bIsLeafSelected = true;
				}
				return bIsLeafSelected;
			}
			
		}
		
		/// <summary> Updates the entry's location in the tree, if necessary.  The tree
		/// needs to be updated whenever the value that makes up the entry's
		/// location is modified (the LDN, which affects the tree is always
		/// part of the location, other properties are part of the location
		/// determined by the View.Option property).
		/// If the entry's location is in fact changed, the old node will
		/// be deleted.
		/// </summary>
		virtual internal void  UpdateEntryLocation()
		{
			// Remove the current path
			try
			{
				// The old path is kept before Insert, because Insert replaces m_objCurrentTreePath
				// with the new node's path. The old node is removed only when a node was actually
				// created. If Insert finds every level already present, it returns null and the
				// old node stays.
				TreePath objTempTreePath = m_objCurrentTreePath;
                // Insert places LastSelectedEntry by its current values, so the node moves when
                // the LDN or a connection value used by the tree has changed.
                if (Insert(m_objMainFrame.LastSelectedEntry) != null)
                {
                    objTempTreePath.Remove(m_objEntryTree);
                }

			}
			catch 
			{
				//Do Nothing
			}
		}
		
		
		/// <returns> The closest leaf to the selected node
		/// </returns>
		virtual internal System.Windows.Forms.TreeNode ClosestLeaf
		{
			get
			{
				System.Windows.Forms.TreeNode objClosestLeaf = m_objEntryTree.SelectedNode;
				if (objClosestLeaf != null)
				{
					while (objClosestLeaf.GetNodeCount(false) > 0)
					{
						objClosestLeaf = objClosestLeaf.FirstNode;
					}
				}
				else
				{
					this.SelectFirstLeaf();
					objClosestLeaf = m_objEntryTree.SelectedNode;
				}
				return objClosestLeaf;
			}
			
		}
		
		/// <summary> Returns a copy of the currently selected entry</summary>
		virtual internal Entry Copy()
		{
			if (m_objCurrentTreePath == null)
			{
				throw new SetupPOSException("No Items selected");
			}
			// Copy the selected entry
			return m_objMainFrame.EntryManager.GetEntry(m_objCurrentTreePath.LeafName).Clone();
		}
		
		/// <summary>
		/// Returns true if the currently selected entry was successfully deleted
		/// </summary>
		/// <returns> true if successful
		/// </returns>
		virtual internal bool Delete()
		{
			if (m_objCurrentTreePath != null)
			{
				try
				{
					Entry objItemToDelete = m_objMainFrame.EntryManager.GetEntry(m_objCurrentTreePath.LeafName);

					// The type and EJ values are read before DeleteEntry, and are still used
					// through this object after the manager drops it.
					string strDeviceType = objItemToDelete["ServiceObject.Type"];
					
					// Remove the deleted entry
                    m_objMainFrame.EntryManager.DeleteEntry(m_objCurrentTreePath.LeafName);
					
					// Update the selection, if there are no more nodes in the
					// tree, reset the UI to an empty view
					System.Windows.Forms.TreeNode objDeletedNode = m_objEntryTree.SelectedNode;
					if (objDeletedNode != null)
					{
						// The next selection must be chosen while the deleted node is still in the
						// tree, because SelectNext walks its siblings.
						if (!IsLastLeaf())
						{
							m_objEntryTree.SelectedNode = SelectNext();
						}
						else
						{
							// When this was the only leaf, the path and last entry are cleared so
							// nothing refers to the removed device.
							m_objCurrentTreePath = null;
                            m_objMainFrame.LastSelectedEntry = null;
						}
						// remove the deleted node from the tree
						TreePath.Remove(m_objEntryTree, objDeletedNode);
						// Only ElectronicJournal devices have archive files. The user is asked
						// before any file is removed.
						if (strDeviceType.Equals("ElectronicJournal"))
						{
							// Set  EJ folder;
							string strEJFolder = objItemToDelete["EJDirectory"];
							System.IO.DirectoryInfo objEJDir = new System.IO.DirectoryInfo(strEJFolder);
							
							// If EJ File directory does not exist
							if (!objEJDir.Exists)
							{
								// The entry is already deleted at this point, so a missing folder
								// still counts as success.
								return true;
							}
							
							// Search for EJ File
							bool bFound = false;
							
							System.IO.FileInfo[] objArchives;
							int nIndex;
							
							// Count the number of EJ archives
							string strEntryName = objItemToDelete["ServiceObject.Name"] + "_" + objItemToDelete["LogicalName.Name"];
							
							// Look for current EJ format EJL Files
							objArchives = objEJDir.GetFiles(strEntryName + "*" + ".ejl");
							// These loops only test whether any match exists. The first match sets
							// the flag and breaks.
							for (nIndex = 0; nIndex < objArchives.Length; nIndex++)
							{
								bFound = true;
								break;
							}
							
							if (!bFound)
							{
								// Look for legacy EJ Archive
								objArchives = objEJDir.GetFiles(strEntryName + "*" + ".ejm");
								for (nIndex = 0; nIndex < objArchives.Length; nIndex++)
								{
									bFound = true;
									break;
								}
							}
							
							//Delete EJ archives if there is files under EJ folder
							if (bFound)
							{
								string strMessage = m_objLocalize.GetString("DoYouWantToDeleteEJFiles");
								string strTitle = m_objLocalize.GetString("title");
								MessageBoxButtons myButtons = MessageBoxButtons.OKCancel;
								
								// Show message
								DialogResult objDR;
								// Cancel is the default button, so pressing Enter keeps the
								// archives.
								objDR = MessageBox.Show(strMessage, strTitle, myButtons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
								if (objDR == System.Windows.Forms.DialogResult.OK)
								{
									// Delete all EJArchive
									objArchives = objEJDir.GetFiles(strEntryName + "*" + ".ejl");
									foreach (System.IO.FileInfo objArchive in objArchives)
									{
										objArchive.Delete();
									}
									
									objArchives = objEJDir.GetFiles(strEntryName + "*" + ".ejm");
									foreach (System.IO.FileInfo objArchive in objArchives)
									{
										objArchive.Delete();
									}
									
									// Delete EJ archive folder
									objEJDir.Delete();
								}
							}
						}
						return true;
					}
				}
				catch (SetupPOSException objException)
				{
					Log.Warn(objException.Message);
				}
				catch (System.Exception)
				{
					return false;
				}
			}
			else
			{
				Log.Warn("No item selected to be deleted");
			}
			return false;
		}

		
		/// <summary>
		/// Returns true when there is only one device and one entry left
		/// </summary>
		/// <returns> true if there is only one device and one entry left
		///  
		/// </returns>
		private bool IsLastLeaf()
		{
			// More than one root means another leaf surely remains.
			if (m_objEntryTree.Nodes.Count > 1)
			{
				return false;

            }
			bool bIsLastLeaf = true;
			System.Windows.Forms.TreeNode objTreeNodeParent = m_objEntryTree.SelectedNode.Parent;
			while (objTreeNodeParent != null)
			{
				// Walking up, this stays the last leaf only while every ancestor has a single
				// child.
				if (objTreeNodeParent.Nodes.Count == 1)
				{
					objTreeNodeParent = objTreeNodeParent.Parent;
				}
				else
				{
					bIsLastLeaf = false;
					break;
				}
			}
			return bIsLastLeaf;
		}
		
		/// <summary> Description of the Method</summary>
		protected System.Windows.Forms.TreeNode SelectNext()
		{
			System.Windows.Forms.TreeNode objParent = m_objEntryTree.SelectedNode;
			bool bRetry = false;
			while (!bRetry)
			{
				// Each pass looks at the current node's siblings. When it has no siblings it
				// climbs a level, so the result is always a leaf next to or near the deleted one.
				System.Windows.Forms.TreeNode objGrandParent = objParent.Parent;
				
				// This index is 1-based, so nIndex less than nMaxIndex means a later sibling
				// exists.
				int nIndex = GetTreeNodeIndex(objParent);
				
				System.Windows.Forms.TreeNodeCollection objNodes = null;
				if (objGrandParent == null)
				{
					objNodes = m_objEntryTree.Nodes;
				}
				else
				{
					objNodes = objGrandParent.Nodes;
				}
				int nMaxIndex = objNodes.Count;
				if (nMaxIndex > nIndex)
				{
					bRetry = true;
					// select next node, excluding the one being deleted
					objParent = GetNeighbour(objParent, true);
				}
				else if (nMaxIndex == nIndex && nMaxIndex != 1)
				{
					bRetry = true;
					// otherwise, if there is an entry above, select
					// it, since there are no entries below
					objParent = GetNeighbour(objParent, false);
				}
				else
				{
					// if no entries are left, need to go up one level
					objParent = objGrandParent;
				}
			}
			return objParent;
		}
		
		/// <returns> The neighbouring node
		/// </returns>
		private System.Windows.Forms.TreeNode GetNeighbour(System.Windows.Forms.TreeNode objTreeNode, bool bNextNode)
		{
			if (bNextNode)
			{
				objTreeNode = objTreeNode.NextNode;
			}
			else
			{
				objTreeNode = objTreeNode.PrevNode;
			}
			// This descends to the first leaf under the neighbour, since only leaves hold entries.
			while (objTreeNode.Nodes.Count != 0)
			{
				objTreeNode = objTreeNode.FirstNode;
			}
			return objTreeNode;
		}
		
		/// <summary> Finds the index of the given tree item in the tree, using the treeItem's
		/// parent's children count
		/// </summary>
		private int GetTreeNodeIndex(System.Windows.Forms.TreeNode objTreeNode)
		{
			int nIndex = 0;
			
			System.Windows.Forms.TreeNodeCollection objNodes = null;
			if (objTreeNode.Parent == null)
			{
				objNodes = m_objEntryTree.Nodes;
			}
			else
			{
				objNodes = objTreeNode.Parent.Nodes;
			}
			
			foreach (object objNode in objNodes)
			{
				if (((System.Windows.Forms.TreeNode) objNode).Equals(objTreeNode))
				{
					// The position is returned 1-based: the first child gives 1. A node not in the
					// collection gives -1.
					return ++nIndex;
				}
				nIndex++;
			}
			return - 1;
		}
		
		/// <summary>
		/// Performs cleanup.  Must be called before the application exits
		/// </summary>
		virtual internal void  ReleaseResources()
		{
			if (m_objImageHelper != null)
			{
				m_objImageHelper.Release();
				m_objImageHelper = null;
			}
		}
		
		/// <summary> Pastes a new Entry in the Entry Tree and in the EntryManager.
		/// If nothing is selected in the Tree, the paste is aborted.
		/// If an unsupported device is pasted by accident, the UI
		/// is reset.
		/// </summary>
		/// <param name="objNewEntry">Entry to be pasted
		/// </param>
		virtual internal bool PasteEntry(Entry objNewEntry)
		{
			if (objNewEntry == null)
			{
				throw new SetupPOSException("objNewEntry == null");
			}
			bool bReturn = false;
			
			// Add a new item to the navigation tree
			System.Windows.Forms.TreeNode objTreeNode = m_objEntryTree.SelectedNode;
			if (objTreeNode != null)
			{
				// use the first leaf of the branch being pasted in
				while (objTreeNode.GetNodeCount(false) > 0)
				{
					objTreeNode = objTreeNode.FirstNode;
				}
				
				SetupPOSProps objProps = SetupPOSProps.Instance;
				try
				{
					bReturn = AddEntry(objNewEntry, objTreeNode);
					if (bReturn)
					{
						Insert(objNewEntry);
					}
				}
				catch (SetupPOSException objException)
				{
					Log.Error(objException);
				}
				finally
				{
					// Each Instance use is paired with Release here and in the other methods.
					if (objProps != null)
						objProps.Release();
				}
			}
			// If there's no entry to paste into, 
			// paste the new Entry without worrying
			// about Connection management (EPurasSupport
			// supported devices aren't supported in "Vendor" mode)
			if (m_objEntryTree.GetNodeCount(false) == 0)
			{
				m_objMainFrame.EntryManager.AddEntry(objNewEntry);
				this.Insert(objNewEntry);
				bReturn = true;
			}
			return bReturn;
		}
		
		/// <summary> Adds the new Entry to the display and Entry Manager</summary>
		/// <param name="objNewEntry">Entry to add
		/// </param>
		/// <param name="objTreeNode">Location to insert new entry 
		/// </param>
		internal bool AddEntry(Entry objNewEntry, System.Windows.Forms.TreeNode objTreeNode)
		{
			if (objNewEntry == null)
			{
				throw new SetupPOSException("objEntry == null");
			}
			if (objTreeNode == null)
			{
				throw new SetupPOSException("objTargetTreeItem == null");
			}
			
			// Dynamic properties
			SetupPOSProps objProps = SetupPOSProps.Instance;
			try
			{
				Entry objTargetEntry = m_objMainFrame.EntryManager.GetEntry(objTreeNode.Text);
				//接続対象を管理する場合
				if (objProps.GetString("View.Option").Equals("Connection"))
				{
					//接続対象を管理する場合主要な差込情報がドロップしたポートと異なる場合には、
					//薄い表示を行う。(2.0.2.6 add)
					try
					{
						//薄い表示を行う。
						m_objMainFrame.Display(objNewEntry, false);
                        UpdateDroppedEntry(objNewEntry, objTargetEntry);
					}
					catch (SetupPOSException objException)
					{
                        Log.Debug(objException);
					}
				}
				// The entry is added even when updating the port values failed, because that
				// failure is only logged.
				m_objMainFrame.EntryManager.AddEntry(objNewEntry);
			}
			finally
			{
				objProps.Release();
			}
            return true;
        }

        internal void UpdateDroppedEntry(Entry objEntryDragged, Entry objEntryTarget)
        {
            if (objEntryDragged == null)
            {
                Log.Warn("UpdateDroppedEntry objEntryDragged == null");
                return;
            }
            if (objEntryTarget == null)
            {
                Log.Warn("UpdateDroppedEntry objEntryTarget == null");
                return;
            }
            IDManager objIdManager = m_objMainFrame.EditIDManager;

            string[] ksCheckKey = { "PortInterfaceName", "PortNameType", "PortName", "PhysicalPrinterName" };

            try
            {
                foreach (string key in ksCheckKey)
                {
                    // This compares strings by reference and value, since the indexer yields
                    // strings. A difference leads to updating only the UI objects that can be
                    // changed.
                    if (objEntryTarget[key] != objEntryDragged[key])
                    {
                        foreach (UIObject objUI in objIdManager.GetObjectsFromXMLItem(key))
                        {
                            if (objUI.Modifiable)
                            {
                                // Only set the user values
                                if (objUI is UIChoice)
                                    objUI.Select(objEntryTarget[key]);
                                else if (objUI is UIString || objUI is UIByte || objUI is UIInteger)
                                    objUI.Set(objEntryTarget[key]);
                            }
                        }
                    }
                }
            }
            catch { }

        }

        /// <summary>
		/// Sets the auto expand feature of the tree.  When false, nodes are collapsed
		/// when their parent is collapsed.  If some nodes are expanded ad there is a 
		/// current item, collapse the tree to the current item.
		/// </summary>
		virtual internal void  SetAutoExpand(bool bAutoExpand, System.Windows.Forms.TreeNodeCollection objNodes)
		{
			if (objNodes == null)
			{
				throw new SetupPOSException("aobjTreeItem == null");
			}
			for (int nIndex = 0; nIndex < objNodes.Count; nIndex++)
			{
				if (objNodes[nIndex] == null)
				{
					throw new SetupPOSException("aobjTreeItem[" + nIndex + "] == null");
				}
			}
			// With true, every level is expanded recursively.
			if (bAutoExpand)
			{
				for (int nIndex = 0; nIndex < objNodes.Count; nIndex++)
				{
					objNodes[nIndex].Expand();
					SetAutoExpand(bAutoExpand, objNodes[nIndex].Nodes);
				}
			}
			else if (m_objEntryTree.Nodes.Count > 0 && m_objCurrentTreePath != null)
			{
				System.Windows.Forms.TreeNode objSelectedItem = m_objEntryTree.SelectedNode;
				// collapse all the way up the tree
				objSelectedItem.Collapse();
				System.Windows.Forms.TreeNode objParent = objSelectedItem.Parent;
				while (objParent != null)
				{
					System.Windows.Forms.TreeNodeCollection nodes = objParent.Nodes;
					for (int nIndex = 0; nIndex < nodes.Count; nIndex++)
					{
						// When the current node is found among its parent's children, the loop
						// climbs one level. The rest of this level keeps being scanned with the
						// new parent.
						if (nodes[nIndex] == objSelectedItem)
						{
							objSelectedItem = objParent;
							objParent = objParent.Parent;
						}
						else
						{
							// collapse everything at the same level as the
							// current item to be shown
							// (collapse everything for the top level)
							nodes[nIndex].Collapse();
						}
					}
				}
                // Each root other than the selected branch is also collapsed.
                System.Windows.Forms.TreeNodeCollection objNodeArray = m_objEntryTree.Nodes;
				for (int nIndex = 0; nIndex < objNodeArray.Count; nIndex++)
				{
					if (objNodeArray[nIndex] != objSelectedItem)
					{
						objNodeArray[nIndex].Collapse();
					}
				}
			}
		}
		
		/// <summary>
		/// These indices must match the order of images in the tree's image list. An unknown name
		/// gives -1.
		/// </summary>
		private int GetImageIndex(string strImageName)
		{
			switch (strImageName)
			{
				// Root
				case "pos.png":  return 0;
				
				// Service Objects
				case "ldn.png":  return 1;
				case "None.png":  return 2;
				case "PosPrinter.png":  return 3;
				case "LineDisplay.png":  return 4;
				case "Micr.png":  return 5;
				case "CheckScanner.png":  return 6;
				case "CashDrawer.png":  return 7;
				case "Scanner.png":  return 8;
				// UPOSのバージョン2.0/2.99になって使用可能となったデバイス
				case "BumpBar.png":  return 16;
				case "CashChanger.png":  return 17;
				case "POSKeyboard.png":  return 18;
				case "CoinDispenser.png":  return 19;
				case "FiscalPrinter.png":  return 20;
				case "HardTotals.png":  return 21;
				case "Keylock.png":  return 22;
				case "Msr.png":  return 23;
				case "PinPad.png":  return 24;
				case "RemoteOrderDisplay.png":  return 25;
				case "Scale.png":  return 26;
				case "SignatureCapture.png":  return 27;
				case "ToneIndicator.png":  return 28;
				// Added Version 1.1.0.0
				// CAT
				case "Cat.png": return 29;
				// Electronic
				case "ElectronicJournal.png":  return 30;
				
				//接続ポート関連の資料
				case "port.png":  return 9;
				case "Serial.png":  return 10;
				case "Parallel.png":  return 11;
				case "USB.png":  return 12;
				case "WiredNetwork.png":  return 13;
				case "WirelessNetwork.png":  return 14;
				case "Keyboard.png":  return 15;
				// Added Version 1.14.0

				// Bluetooth
				case "Bluetooth.png": return 31;
                
				default:  return -1;
				
			}
		}
		
		/// <summary> Inserts a tree item directly into the tree, and does not touch the entry
		/// manager.  Used by "paste" usually (the entry is added earlier to set up
		/// the connection information)
		/// </summary>
		/// <returns> The Node that was inserted
		/// </returns>
		virtual internal System.Windows.Forms.TreeNode Insert(Entry objNewEntry)
		{
			TreeComparator objComparator = TreeComparator.Comparator;
			// break the entry up into the levels needed
			TreePath objLeafToInsert = objComparator.GetLeaf(objNewEntry);
			
			// find where it needs to be inserted
			System.Windows.Forms.TreeNodeCollection objNodes = m_objEntryTree.Nodes;
			
			System.Windows.Forms.TreeNode objTreeNode = null;
			
			// insert into the empty tree if it doesn't otherwise get inserted
            if (objNodes.Count == 0)
            {
                for (int nIndex = 0; nIndex < objLeafToInsert.Size; nIndex++)
                {
                    objTreeNode = new System.Windows.Forms.TreeNode();
                    objNodes.Add(objTreeNode);

                    objNodes = objTreeNode.Nodes;

                    objTreeNode.Text = objLeafToInsert.GetDisplayName(nIndex);

                    try
                    {
                        objTreeNode.ImageIndex = GetImageIndex(objLeafToInsert.GetImageName(nIndex));
                        objTreeNode.SelectedImageIndex = objTreeNode.ImageIndex;
                    }
                    catch (SetupPOSException objException)
                    {
                        Log.Error(objException);
                    }
                }
            }
            else
            {
                for (int nIndex = 0; nIndex < objLeafToInsert.Size; nIndex++)
                {
                    bool bInsert = false;
                    int nInsertionIndex = 0;
                    int nEndIndex = objNodes.Count;
                    foreach (object objTemp in objNodes)
                    {
                        TreePath objCurrentNode = new TreePath((System.Windows.Forms.TreeNode)objTemp);

                        // This compares the first nIndex+1 levels of the new path with the
                        // existing node at this depth.
                        TreePath objSubNode = TreePath.SubNode(objLeafToInsert, nIndex + 1);

                        int nComparison = objComparator.Compare(objSubNode, objCurrentNode);
                        // the items were equivalent at their level, need to descend
                        if (nComparison == 0)
                        {
                            objNodes = ((System.Windows.Forms.TreeNode)objTemp).Nodes;
                            break;
                        }
                        // remember the last time that the item was greater than
                        // the tree item
                        else if (nComparison > 0)
                        {
                            nInsertionIndex++;
                        }
                        else
                        {
                            bInsert = true;
                            break;
                        }
                    }
                    // A node is created when a larger sibling was found or the end was reached. A
                    // match descends instead and adds nothing at this level.
                    if (bInsert || nInsertionIndex == nEndIndex)
                    {
                        objTreeNode = new System.Windows.Forms.TreeNode();
                        objNodes.Insert(nInsertionIndex, objTreeNode);
                        objTreeNode.Text = objLeafToInsert.GetDisplayName(nIndex);

                        objNodes = objTreeNode.Nodes;
                        objTreeNode.ImageIndex = GetImageIndex(objLeafToInsert.GetImageName(nIndex));
                        objTreeNode.SelectedImageIndex = objTreeNode.ImageIndex;
                    }
                }
            }
            // A null result means every level already existed. Selection and the current path are
            // left as they were.
            if (objTreeNode != null)
            {
                m_objEntryTree.SelectedNode = objTreeNode;
                m_objCurrentTreePath = new TreePath(objTreeNode);
            }
            return objTreeNode;
        }
		
		/// <summary> Called from OOP, does not update the currently selected tree path, 
		/// or the "current" entry
		/// </summary>
		/// <param name="objEntry">
		/// </param>
		internal virtual void  AddTreeNode(Entry objEntry)
		{
			TreeComparator objComparator = TreeComparator.Comparator;
			// break the entry up into the levels needed
			TreePath objLeafToInsert = objComparator.GetLeaf(objEntry);
			// find where it needs to be inserted
			System.Windows.Forms.TreeNodeCollection objNodes = m_objEntryTree.Nodes;
			// Nodes are matched by display text only and appended, so the caller must pass entries
			// in sorted order.
			for (int nIndex = 0; nIndex < objLeafToInsert.Size; nIndex++)
			{
				int nInsertionIndex = 0;
				int nEndIndex = objNodes.Count;

				string strTreeNodeText = objLeafToInsert.GetDisplayName(nIndex);
				foreach (System.Windows.Forms.TreeNode objTreeNode in objNodes)
				{
					if (objTreeNode.Text.Equals(strTreeNodeText) == true)
					{
						objNodes = objTreeNode.Nodes;
						break;
					}
					nInsertionIndex++;
				}
				
				// If node does not exist, create and insert it
				if(nInsertionIndex == nEndIndex)
				{
					System.Windows.Forms.TreeNode objTreeNode = null;
					
					objTreeNode = new System.Windows.Forms.TreeNode();
					objNodes.Add(objTreeNode);
					objNodes = objTreeNode.Nodes;
					objTreeNode.Text = strTreeNodeText;
					objTreeNode.ImageIndex = GetImageIndex(objLeafToInsert.GetImageName(nIndex));
					objTreeNode.SelectedImageIndex = objTreeNode.ImageIndex;
				}
			}
		}
		
		/// <summary> Refreshes the tree from the XML document</summary>
		virtual internal void  UpdateTree()
		{
            // The handler is detached while clearing so that no AfterSelect fires while the tree
            // is being rebuilt.
            m_objEntryTree.AfterSelect -= new TreeViewEventHandler(this.TreeNodeSelected);

			m_objEntryTree.Nodes.Clear();

            m_objEntryTree.AfterSelect += new TreeViewEventHandler(this.TreeNodeSelected);

			SetupPOSProps objProps = SetupPOSProps.Instance;

            // Drag and drop works only in Connection view.
            m_objEntryTree.AllowDrop = "Connection" == objProps.GetString("View.Option");

			Entry[] aobjEntries = m_objMainFrame.EntryManager.GetEntries();
			if (aobjEntries.Length == 0)
			{
				objProps.Release();
				return ;
			}
			TreeComparator objComparator = TreeComparator.Comparator;
			// The sort makes the appending in AddTreeNode produce the comparator's order.
			System.Array.Sort(aobjEntries, objComparator);
			
			foreach (Entry objEntry in aobjEntries)
			{
				this.AddTreeNode(objEntry);
			}
			
			m_objMainFrame.Tree = m_objEntryTree;
			
			// This restores the last entry first, and falls back to the first leaf.
			this.SelectNode(m_objMainFrame.LastSelectedEntry);
			if (m_objEntryTree.SelectedNode == null)
			{
				this.SelectFirstLeaf();
			}
			
			SetAutoExpand(objProps.GetBoolean("View.AutoExpand"), m_objEntryTree.Nodes);
			
			objProps.Release();
		}
		
		/// <summary> Select the nodes in the tree based on the provided entry.  This is
		/// used when switching from Vendor to Software Developer view currently
		/// 
		/// </summary>
		/// <param name="objEntry">The entry to select in the tree
		/// </param>
		private void  SelectNode(Entry objEntry)
		{
			if (objEntry == null)
			{
				return ;
			}
			TreeComparator comparator = TreeComparator.Comparator;
			m_objCurrentTreePath = comparator.GetLeaf(objEntry);
			// An empty path selects nothing.
			if (m_objCurrentTreePath.Size == 0)
			{
				m_objCurrentTreePath = null;
                m_objEntryTree.SelectedNode = null;
				return ;
			}
			// select the item that was currently selected
			System.Windows.Forms.TreeNodeCollection objNodes = m_objEntryTree.Nodes;
			System.Windows.Forms.TreeNode objNode = null;
			bool bFound = false;
			for (int nIndex = 0; nIndex < m_objCurrentTreePath.Size; nIndex++)
			{
				bFound = false;
				foreach (object objTemp in objNodes)
				{
					TreePath objCurrentNode = new TreePath((System.Windows.Forms.TreeNode)objTemp);
					TreePath objSubNode = TreePath.SubNode(m_objCurrentTreePath, nIndex + 1);
					if (comparator.Compare(objSubNode, objCurrentNode) == 0)
					{
						objNode = (System.Windows.Forms.TreeNode) objTemp;
						objNodes = objNode.Nodes;
						bFound = true;
						break;
					}
				}
			}
			// A node is selected only when the last level matched. Earlier levels matching is not
			// enough.
			if (bFound)
			{
				m_objEntryTree.SelectedNode = objNode;
			}
		}

        internal void SelectFirstLeaf()
        {
            if (m_objEntryTree.Nodes.Count > 0)
            {
                System.Windows.Forms.TreeNode objSelectNode = m_objEntryTree.Nodes[0];
                while (objSelectNode.GetNodeCount(false) > 0)
                {
                    objSelectNode = objSelectNode.FirstNode;
                }
                m_objEntryTree.SelectedNode = objSelectNode;
                m_objCurrentTreePath = new TreePath(objSelectNode);
            }
            else
            {
                m_objCurrentTreePath = null;
                m_objEntryTree.SelectedNode = null;
            }
        }

		/// <summary> Updates the tree and display after an entry has been modified</summary>
		internal void EntryModified(object objSender, String strProperty)
		{
			Entry objEntryModified = objSender as Entry;

            if (objEntryModified == null)
            {
                Log.Warn("The object throwing EntryModifed event is not an Entry.");
                return;
            }

            if ( ! objEntryModified.IsManaged)
            {
                // Ignore when an poxy object's EntryModified event is ignored by Application.
                Log.Ignore("Unmanaged Entry. Ignore the event.");
                return;
            }

			m_objMainFrame.EntryModified();

			if ("LogicalName.Name" == strProperty)
			{
				this.UpdateEntryLocation();
			}
			else if ("PortInterfaceName" == strProperty ||
			         "PortName" == strProperty ||
			         "PortNameType" == strProperty)
			{
				SetupPOSProps objProps = SetupPOSProps.Instance;
				try
				{
					if ("Connection".Equals(objProps.GetString("View.Option")))
					{
						this.UpdateEntryLocation();
					}
				}
				catch (SetupPOSException objException)
				{
					Log.Error(objException);
				}
				finally
				{
					objProps.Release();
				}
			}
		}
		
		/// <summary> Disables cut/copy/paste when the tree loses focus</summary>
        private void FocusLost(object objSender , EventArgs objEventArgs)
		{
			m_objMainFrame.EnableCopy(false);
			m_objMainFrame.EnablePaste(false);
			m_objMainFrame.EnableDelete(false);
		}
		
		/// <summary> Enables cut/copy/paste when the tree gains focus</summary>
        private void FocusGained(object objSender, EventArgs objEventArgs)
		{
			// Copy and delete are enabled only for a selected leaf, while paste is always enabled.
			if (m_objEntryTree.SelectedNode != null && m_objEntryTree.SelectedNode.Nodes.Count == 0)
			{
				m_objMainFrame.EnableButtons(true);
			}
			m_objMainFrame.EnablePaste(true);
		}
		
		/// <summary> Changes the selected node when a mouse click happens in the window
		/// </summary>
		private void MouseDownHandler(object objSender, System.Windows.Forms.MouseEventArgs objEventArgs)
		{
            System.Windows.Forms.TreeView objTreeView = (System.Windows.Forms.TreeView)objSender;

			// A right-click does not select by default, so the node under the cursor is selected
			// on any mouse button.
			System.Windows.Forms.TreeNode objUnderlyingTreeItem = objTreeView.GetNodeAt(new Point(objEventArgs.X, objEventArgs.Y));
            if ( objUnderlyingTreeItem != null)
            {
                m_objEntryTree.SelectedNode = objUnderlyingTreeItem;
            }
		}
		
		
		/// <summary> Manages the selected node and available options (cut, copy, paste, delete)
		/// when a tree entry is selected (either by mouse or keyboard)
		/// </summary>
		internal virtual void TreeNodeSelected(object objSender, TreeViewEventArgs objEventArgs)
		{
            System.Windows.Forms.TreeNode objTreeItem = objEventArgs.Node;
			// With no entries left, selection events are ignored. Release is called on an Instance
			// taken only here.
			if (m_objMainFrame.EntryManager.GetEntries().Length == 0)
			{
				// Everything has been deleted, do nothing
				SetupPOSProps.Instance.Release();
				return ;
			}
			if (objTreeItem == null)
			{
				Log.Warn("objTreeItem is null");
				return ;
			}
			// Selecting a branch clears the edit panel and turns off the entry actions. In
			// Connection view, paste on a node whose text contains "TM" is allowed unless its
			// first child is EPurasSupport.
			if (objTreeItem.GetNodeCount(false) > 0)
			{
				// User selected a non-leaf node, clear the screen, enable only paste
				// if a leaaf node is present
				m_objMainFrame.ResetEditPanel();
				m_objCurrentTreePath = new TreePath(objTreeItem);
				m_objMainFrame.LastSelectedEntry = null;
				m_objMainFrame.NonLeafEntrySelected();
			    m_objMainFrame.EnableButtons(false);
                // Select a terminal in Connection view
                if (m_objEntryTree.AllowDrop
                    && objTreeItem.Text.IndexOf("TM")!=-1)
                {
                    // First child node is TM's LDN
                    try
                    {
                        Entry objEntry = m_objMainFrame.EntryManager.GetEntry(objTreeItem.FirstNode.Text);
                        if (objEntry != null
                            && objEntry["EPurasSupport"] != null
                            && objEntry["EPurasSupport"].Equals("TRUE"))
                        {
                            //not support manual paste for EPurasSupport devices.
                            m_objMainFrame.EnablePaste(false);
                        }
                        else
                        {
                            // can paste a port in Connection view
                            m_objMainFrame.EnablePaste(true);
                        }
                    }
                    catch (SetupPOSException objException)
                    {
                        Log.Warn(objException);
                    }
                }
				return ;
			}
			if (m_objCurrentTreePath == null)
			{
				// No leaf selected before - this happens when the PropertySheet is first displayed
				// don't try to save properties for the device that was selected (since there was
				// none), but remember the current path
				m_objMainFrame.Display(null, false);
				m_objCurrentTreePath = new TreePath(objTreeItem);
			}
			else
			{
				string strLeafName = m_objCurrentTreePath.LeafName;
				// The display is reset only when the selection really moved to another leaf.
				if (m_objMainFrame.LastSelectedEntry == null || strLeafName != objTreeItem.Text)
				{
					try
					{
						m_objMainFrame.Display(null, false);
						m_objCurrentTreePath = new TreePath(objTreeItem);
					}
					catch (SetupPOSException objException)
					{
						Log.Error(objException);
					}
				}
			}
			Entry objSelectedEntry = m_objMainFrame.EntryManager.GetEntry(objTreeItem.Text);
			// Actions depend on focus. When the tree is unfocused every edit action is turned off,
			// and EPurasSupport devices can never be copied or pasted.
			if (objSelectedEntry.IsSupportedDevice)
			{
                if (objSelectedEntry["EPurasSupport"] != null
                    && objSelectedEntry["EPurasSupport"].Equals("TRUE"))
                {
                    if (this.m_objEntryTree.Focused)
                    {
                        m_objMainFrame.EnableCopy(false);
                        m_objMainFrame.EnableDelete(true);
                        m_objMainFrame.EnablePaste(false);
                        m_objMainFrame.EnableCH(false);
                        m_objMainFrame.EnableModify(true);
                    }
                    else
                    {
                        m_objMainFrame.EnableCopy(false);
                        m_objMainFrame.EnableDelete(false);
                        m_objMainFrame.EnablePaste(false);
                        m_objMainFrame.EnableCH(false);
                    }
                }
                else
                {
                    // supported device node selected
                    if (this.m_objEntryTree.Focused)
                    {
                        m_objMainFrame.EnableButtons(true);
                        m_objMainFrame.EnableModify(true);
                    }
                    else
                    {
                        m_objMainFrame.EnableCopy(false);
                        m_objMainFrame.EnableDelete(false);
                        m_objMainFrame.EnablePaste(false);
                        m_objMainFrame.EnableCH(false);
                    }
                }
			}
			else
			{
				/////不明なデバイス
				m_objMainFrame.EnableCopy(false);
				m_objMainFrame.EnableModify(true);
				if (this.m_objEntryTree.Focused)
				{
					m_objMainFrame.EnableDelete(true);
					m_objMainFrame.EnableCH(true);
				}
				else
				{
					m_objMainFrame.EnableDelete(false);
					m_objMainFrame.EnableCH(false);
				}
			}
		}

        private void ItemDrag(System.Object objSender,
            ItemDragEventArgs objEventArgs)
        {
            // Only Move is offered. DragDrop never sets Move, so the source node itself is left in
            // place.
            this.m_objEntryTree.DoDragDrop(objEventArgs.Item, DragDropEffects.Move);
        }
        // Set the drop target based on the position of the mouse.
        // The drag allow move drag action.
        // This way the position the mouse controls the drop target.
        private void DragEnter(System.Object objSender,
            DragEventArgs objEventArgs)
        {
            // Determine the candidate node.
            Point ClientPoint = ((System.Windows.Forms.TreeView)objSender).
                PointToClient(new Point(objEventArgs.X, objEventArgs.Y));
            System.Windows.Forms.TreeNode targetNode = ((System.Windows.Forms.TreeView)objSender).
                GetNodeAt(ClientPoint);
            if (targetNode == null)
                return;
            //Check target LDN
            string strLdnDroppedOn = targetNode.Text;
            try
            {
                Entry objEntry = m_objMainFrame.EntryManager.GetEntry(strLdnDroppedOn);
                // An entry marked EPurasSupport cannot be a drop target. Leaving Effect unset
                // keeps the cursor showing no drop.
                if (objEntry != null
                    && objEntry["EPurasSupport"] != null
                    && objEntry["EPurasSupport"].Equals("TRUE"))
                {
                    // Dropping to an EPurasSupport device is forbidden, return directly
                    return;
                }
            }
            catch (SetupPOSException objException)
            {
                Log.Warn(objException);
            }
            // Drop to a leaf node is not allowed.
            if (targetNode == null || targetNode.GetNodeCount(false) > 0)
                return;
            // The target is selected only on the first DragEnter of a drag, so re-entering the
            // control does not keep moving the selection.
            if (!m_bDragging)
            {
                m_bDragging = true;
                m_objEntryTree.SelectedNode = targetNode;
            }
            objEventArgs.Effect = DragDropEffects.Move;
        }
        // While the node is being dragged over another node 
        // the following code calls EnsureVisible to scroll the tree.
        private void DragOver(System.Object objSender,
            DragEventArgs objEventArgs)
        {
            Point ClientPoint = ((System.Windows.Forms.TreeView)objSender).
                PointToClient(new Point(objEventArgs.X, objEventArgs.Y));
            System.Windows.Forms.TreeNode targetNode = ((System.Windows.Forms.TreeView)objSender).
                GetNodeAt(ClientPoint);
            if (targetNode == null)
                return;
            // This expands branches while hovering so their leaves, the only valid targets, come
            // into reach.
            targetNode.Expand();
            // The scroll band is SCROLL_AREA pixels high. With a client height of 300, the tree
            // scrolls up when Y is below 15 and down when Y is above 285.
            if (ClientPoint.Y < SCROLL_AREA)
            {
                // top of the tree, scroll up, if necessary
                if (targetNode.PrevVisibleNode != null)
                {
                    targetNode = targetNode.PrevVisibleNode;
                    targetNode.EnsureVisible();
                }
            }
            else if (ClientPoint.Y > m_objEntryTree.ClientSize.Height - SCROLL_AREA)
            {
                // bottom of the tree, scroll down if necessary
                if (targetNode.NextVisibleNode != null)
                {
                    targetNode = targetNode.NextVisibleNode;
                    targetNode.EnsureVisible();
                }
            }
        }
        // When the mouse button is released, 
        // complete the drag and drop.  
        private void DragDrop(System.Object objSender,
            System.Windows.Forms.DragEventArgs objEventArgs)
        {
            // Verify that the tag on the dragged data represents a Node.
            System.Windows.Forms.TreeNode draggedNode = null;
            // otherwise, do nothing.
            if (objEventArgs.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                // Get the tree.
                System.Windows.Forms.TreeView senderTree = (System.Windows.Forms.TreeView)objSender;
                // Retrieve the client coordinates of the drop location.
                Point ClientPoint = senderTree.PointToClient(new Point(objEventArgs.X, objEventArgs.Y));
                // Retrieve the node at the drop location.
                System.Windows.Forms.TreeNode internalDroppedNode = senderTree.GetNodeAt(ClientPoint);
                // The drop is only handled when no node lies under the cursor or after the checks
                // below; every path through here leaves Effect as None, so the source node is
                // never removed by the drag itself and only the dragged entry's port values
                // change.
                if (internalDroppedNode == null)
                {
                    // If there is no node present at the drop location, 
                    // prevent the drop from occurring.
                    objEventArgs.Effect = DragDropEffects.None;
                    return;
                }
                else
                {
                    // Retrieve the node that was dragged.
                    draggedNode = (System.Windows.Forms.TreeNode)objEventArgs.Data.GetData("System.Windows.Forms.TreeNode");
                    Entry objEntryDragged = m_objMainFrame.EntryManager.GetEntry(draggedNode.Text);
                    if (objEntryDragged == null)
                    {
                        Log.Error("Entry not found with LDN of " + draggedNode.Text);
                        return;
                    }
                    // Check Allowed parent
                    // Don't allow drop onto a port.
                    System.Windows.Forms.TreeNode parentDroppedNode = internalDroppedNode.Parent;
                    // Dropping on a branch is redirected to its first leaf, and parentDroppedNode
                    // follows so it ends as that leaf's parent. It stays the real parent when the
                    // drop lands on a leaf directly.
                    while (internalDroppedNode.GetNodeCount(false) > 0)
                    {
                        // set the drop target to the first leaf in the branch of the
                        // selected tree item
                        parentDroppedNode = internalDroppedNode;
                        internalDroppedNode = internalDroppedNode.FirstNode;
                    }

                    // Don't allow drop to the same port where the device already existed.
                    if (parentDroppedNode == draggedNode.Parent)
                    {
                        objEventArgs.Effect = DragDropEffects.None;
                        return;
                    }

                    Entry objEntryTarget = m_objMainFrame.EntryManager.GetEntry(internalDroppedNode.Text);
                    if (objEntryTarget == null)
                    {
                        Log.Error("Entry not found with LDN of " + internalDroppedNode.Text);
                        return;
                    }

                    // Dropping on an EPurasSupport device is forbidden
                    if (objEntryTarget["EPurasSupport"] != null
                        && objEntryTarget["EPurasSupport"].Equals("TRUE"))
                    {
                        // Dropping on an EPurasSupport device is forbbiden, return directly
                        objEventArgs.Effect = DragDropEffects.None;
                        return;
                    }
                    // This copies the target's port values into the dragged entry's modifiable UI
                    // fields, which moves the device to the target's port.
                    UpdateDroppedEntry(objEntryDragged, objEntryTarget);

                    objEventArgs.Effect = DragDropEffects.None;
                }
            }
            // This clears the flag set in DragEnter, so the next drag selects its first target
            // again. A return above skips this line, so after a refused drop the flag stays set
            // until a later drop reaches here.
            m_bDragging = false;
        }
	}
}
