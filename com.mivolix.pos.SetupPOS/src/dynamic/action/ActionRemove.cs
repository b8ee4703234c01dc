/*
 * Action that calls Remove on the UI object named by "id", passing the string from the "value"
 * attribute, which is empty if none was given.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	using System;
	using com.mivolix.pos.SetupPOS.dynamic.ui;

	internal class ActionRemove : Action
	{
		private	String m_strValue = "";

		public ActionRemove() : base()
		{
		}

		public override void SetAttributes(string strName, string strValue) {
			base.SetAttributes (strName, strValue);
			if ( strName == "value" )
			{
				m_strValue = strValue;
			}
		}

		public override void Execute()
		{
			UIObject objChildUIObject = GetObject(m_strID);
			objChildUIObject.Remove(m_strValue);
		}
	}
}
