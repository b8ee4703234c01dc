/*
 * Action whose Execute calls Empty on the UI object named by its "id" attribute.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	using System;
	using com.mivolix.pos.SetupPOS.dynamic.ui;

	internal class ActionEmpty : Action
	{
		public ActionEmpty() : base()
		{
		}

		public override void Execute()
		{
			UIObject objChildUIObject = GetObject(m_strID);
			objChildUIObject.Empty();
		}
	}
}
