/*
 * Action that parses an embedded markup resource into the current UIParent and, when an ID is
 * given, moves the newly appended child next to that object. It then fires a page-load event with
 * the resulting position. The resource name is built from the "value" attribute, and "location"
 * chooses before or after the anchor.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	using System;
	using System.IO;
    using System.Collections;
    using com.mivolix.pos.SetupPOS.dynamic.events;
    using com.mivolix.pos.SetupPOS.dynamic.ui;
	using com.mivolix.pos.SetupPOS.prop;
	using com.mivolix.pos.SetupPOS.util;

	internal class ActionLoad : Action
	{
		private const int LOCATION_BEFORE	= 0;
		private const int LOCATION_AFTER	= 1;

		/// <summary>
		/// Defaults to after; an unrecognised location value logs a warning and keeps the current
		/// setting.
		/// </summary>
		private int	m_iLocation = LOCATION_AFTER;
		private String	m_strFileName = "";

		public override void SetAttributes(string strName, string strValue)
		{
			base.SetAttributes(strName, strValue);
			if (strName == "location")
			{
				if (strValue == "before")
				{
					m_iLocation = LOCATION_BEFORE;
				}
				else if (strValue == "after")
				{
					m_iLocation = LOCATION_AFTER;
				}
				else
				{
					Log.Warn("Invalid location value(" + strValue + "). Using LOCATION_AFTER as default.");
				}
			}
			else if (strName == "value")
			{
				// A blank name is rejected with a warning and leaves the previous file name in
				// place.
				if (strValue.Trim().Length == 0)
				{
					Log.Warn("Invalid file name.");
					return;
				}
				m_strFileName = strValue;
			}
		}

		public override void Execute()
		{
			SetupPOSProps objSetupPOSProps = SetupPOSProps.Instance;
            AssemblyHelper objAssemblyHelper = null;
            Stream ioStream = null;
			
			try
			{
                objAssemblyHelper = objSetupPOSProps.GetAssemblyHelper("Location.SetupXML");

                String xmlName = "SetupXML.SetupXML." + m_strFileName;
				ioStream = objAssemblyHelper.GetEntryInputStream(xmlName);

				Log.Info("Loading...SetupXML.SetupXML." + m_strFileName);
				DynamicUIParser.Parse (ioStream, m_objUIParent);

				// Assumes the parse appended one child at the end. Example: children [A, B, C,
				// New], ID names B at index 1, and location after gives 2; since 2 < 3, New moves
				// to index 2, giving [A, B, New, C]. If the anchor is last, nothing moves. If the
				// anchor is not found, the event gets -1. With no ID, the index stays 0.
				int iIndex = 0;
				if (this.m_strID.Length > 0) {
					ArrayList objChildren = this.m_objUIParent.Children;
					if (objChildren.Count > 1) {
						iIndex = objChildren.IndexOf(GetObject(this.m_strID));
						if (iIndex != -1) {
							if (this.m_iLocation == LOCATION_AFTER) {
								iIndex ++;
							}
							if (iIndex < objChildren.Count - 1) {
								UIObject objLastUIObject = (UIObject)objChildren[objChildren.Count-1];
								objChildren.Remove(objLastUIObject);
								objChildren.Insert(iIndex, objLastUIObject);
							}
						}
					}
				}
				this.m_objUIParent.FirePageEvent(PageEventArgs.EVENT_PAGE_LOAD , iIndex);
			}
			finally
			{
				if (ioStream != null)
				{
					try
					{
						ioStream.Close();
					}
					catch (IOException e)
					{
						Log.Warn(e);
					}
				}
				if (objAssemblyHelper != null)
				{
					objSetupPOSProps.Free(objAssemblyHelper);
				}
				objSetupPOSProps.Release();
			}
        }
    }
}
