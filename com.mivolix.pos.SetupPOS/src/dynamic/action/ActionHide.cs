/*
 * Action whose Execute calls Hide on the UI object named by its "id" attribute.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	using System;
	using com.mivolix.pos.SetupPOS.dynamic.ui;

	internal class ActionHide : Action
	{
		public ActionHide() : base()
		{
		}

		public override void Execute()
		{
			UIObject objChildUIObject = GetObject(m_strID);
			objChildUIObject.Hide();
		}
	}
}
