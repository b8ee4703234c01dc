/*
 * On execution, looks up the UI object by its ID and calls its Uncheck method.
 */
using System;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.dynamic.ui;


namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	/// <summary>
	/// Summary description for ActionUncheck.
	/// </summary>
	internal class ActionUncheck : Action
	{
		public override void Execute()
		{
			GetObject( m_strID ).Uncheck();
		}
	}
}
