using System.Collections;
using System.Windows.Forms;

namespace com.mivolix.pos.SetupPOS.tree
{
	/// <summary>
	/// Ordered list of display names from root to leaf, each with an optional image name.
	/// </summary>
	internal class TreePath
	{
		private class Node
		{
			internal virtual string DisplayName
			{
				get
				{
					return m_strDisplayName;
				}
				
			}
			internal virtual string ImageName
			{
				get
				{
					return m_strImageName;
				}
				
			}
			private string m_strDisplayName;
			private string m_strImageName;
			
			internal Node(string strDisplayName):this(strDisplayName, null)
			{
			}
			internal Node(string strDisplayName, string strImageName)
			{
				m_strDisplayName = strDisplayName;
				m_strImageName = strImageName;
			}
		}
		
		internal virtual string LeafName
		{
			get
			{
                // Throws on an empty path because the index becomes -1.
                object objTreeNode = m_objNodes[this.Size - 1];
                if (objTreeNode is Node)
                {
                    return ((Node)objTreeNode).DisplayName;
                }
                else
				throw new System.InvalidCastException("Invalid type");
			}

        }
		private ArrayList m_objNodes = new ArrayList();

		/// <summary>
		/// Constructor
		/// </summary>
		internal TreePath()
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objTreeNode">tree node
		/// </param>
		internal TreePath(TreeNode objTreeNode)
		{
			// Walks up the parents and inserts at the front each time, so index 0 ends up as the
			// root.
			while (objTreeNode != null)
			{
                m_objNodes.Insert(0, new Node(objTreeNode.Text));
				objTreeNode = objTreeNode.Parent;
			}
		}
		
		/// <summary>
		/// Adds tree node
		/// </summary>
		/// <param name="strDisplayName">displayed string</param>
		/// <param name="strImageName">displayed image</param>
		internal virtual void  AddNode(string strDisplayName, string strImageName)
		{
            m_objNodes.Add(new Node(strDisplayName, strImageName));
		}
		
		/// <summary>
		/// Adds tree node
		/// </summary>
		/// <param name="strDisplayName">displayed string</param>
		internal virtual void  AddNode(string strDisplayName)
		{
            m_objNodes.Add(new Node(strDisplayName));
		}
		
		/// <summary>
		/// Gets the node text for index
		/// </summary>
		/// <param name="iIndex">index</param>
		internal virtual string GetDisplayName(int iIndex)
		{
			return ((Node) m_objNodes[iIndex]).DisplayName;
		}
		
		/// <summary>
		/// Gets the node imagename for index
		/// </summary>
		/// <param name="iIndex">index</param>
		internal virtual string GetImageName(int iIndex)
		{
			return ((Node) m_objNodes[iIndex]).ImageName;
		}
		
		/// <summary>
		/// Creates tree path from sub node of tree path
		/// </summary>
		/// <param name="objTreePath">tree path</param>
		/// <param name="iLength">length of path</param>
		/// <returns>tree path</returns>
		internal static TreePath SubNode(TreePath objTreePath, int iLength)
		{
			TreePath objSubTreePath = new TreePath();
			
			// iLength must not exceed the source Size; the nodes are copied in order.
			for (int i = 0; i < iLength; i++)
			{
                Node objNode = (Node)objTreePath.m_objNodes[i];
                objSubTreePath.AddNode(objNode.DisplayName, objNode.ImageName);
			}
			
			return objSubTreePath;
		}
		
		/// <summary>
		/// Returns size of path.
		/// </summary>
		/// <returns>size of path</returns>
		internal virtual int Size
		{
			get
			{
				return m_objNodes.Count;
			}
			
		}
		
		/// <summary>
		/// Removes clicked node.
		/// </summary>
		/// <param name="objTree">clicked tree</param>
		/// <param name="objTreeNode">clicked tree node</param>
		internal static void Remove(TreeView objTree, TreeNode objTreeNode)
		{
			new TreePath(objTreeNode).Remove(objTree);
		}
		
		/// <summary>
		/// Removes clicked node.
		/// </summary>
		/// <param name="objTree">clicked tree</param>
		internal virtual void Remove(TreeView objTree)
		{
			// Matches the path one level at a time against node text, going down into the children
			// of each match.
			IEnumerator objTreeNodes = objTree.Nodes.GetEnumerator();


            TreeNode objTreeNode = null;
            for (int i = 0; i < m_objNodes.Count; i++)
            {
                bool fIsHit = false;
                while (objTreeNodes.MoveNext())
                {
                    TreeNode objTreeNodeCand = (TreeNode)objTreeNodes.Current;
                    if (objTreeNodeCand.Text.Equals(GetDisplayName(i)))
                    {
                        objTreeNode = objTreeNodeCand;
                        objTreeNodes = objTreeNode.Nodes.GetEnumerator();
                        fIsHit = true;
                        break;
                    }
                }
                // If any level has no match, the tree is left unchanged.
                if (!fIsHit)
                    return;
            }

            if (objTreeNode != null)
            {
                TreeNode objParentTreeNode;
                while (objTreeNode != null)
                {
                    // Removes the matched node and then each parent that becomes empty, stopping
                    // at the first one that still has children. For path A/B/C, when B has only C,
                    // both C and B go away.
                    if (objTreeNode.GetNodeCount(false) == 0)
                    {
                        // Get the parent node before removing the child node.
                        objParentTreeNode = objTreeNode.Parent;
                        objTreeNode.Remove();
                        objTreeNode = objParentTreeNode;
                    }
                    else
                        break;
                }
            }
			
			return;
		}
		
		/* End TreePath */
	}
}
