/*
 * Action whose Execute calls Check on the UI object named by its "id" attribute.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	using System;
	using com.mivolix.pos.SetupPOS.dynamic.ui;

	internal class ActionCheck : Action
	{
		public ActionCheck() : base()
		{
		}

		public override void Execute()
		{
			UIObject objChildUIObject = GetObject(m_strID);
			objChildUIObject.Check();
		}
	}
}
