/*
 * Action whose Execute looks up the UI object by its "id" attribute and enables it.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	using System;
	using com.mivolix.pos.SetupPOS.dynamic.ui;

	internal class ActionEnable : Action
	{
		public ActionEnable() : base()
		{
		}

		public override void Execute()
		{
			UIObject objChildUIObject = GetObject(m_strID);
			objChildUIObject.Enable();
		}
	}
}
