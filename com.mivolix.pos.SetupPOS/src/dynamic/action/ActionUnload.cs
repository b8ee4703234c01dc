/*
 * Removes a page from its parent's children on execution; objects that are not pages, and pages
 * missing from the list, are only logged as warnings.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using com.mivolix.pos.SetupPOS.dynamic.ui;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	/// <summary>
	/// Summary description for ActionUnload.
    /// For unloading the pages from the UI.
	/// </summary>
	internal class ActionUnload : Action
	{
		public override void Execute()
		{
			UIObject objUI = GetObject( m_strID );
			if ( objUI is UIPage )
			{
				ArrayList lstChildren = m_objUIParent.Children;
				int nIndex = lstChildren.IndexOf( objUI );
				if ( nIndex == -1 )
				{
					Log.Warn( "Unable to remove item as it does not exist in UIParent - " + objUI );
					return;
				}
				// The event fires before removal, so the index passed still refers to this page.
				m_objUIParent.FirePageEvent( 1, nIndex );
				Log.Debug( "Removing page - " + objUI );
				lstChildren.Remove( objUI );
				objUI.Unload();
			}
			else
			{
				Log.Warn( "UIObject being unloaded is not UIPage. ID = " + m_strID );
			}
		}
	}
}
