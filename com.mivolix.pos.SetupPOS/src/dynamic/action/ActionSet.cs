/*
 * Stores a parsed value attribute and, on execution, passes it to Set on the UI object found by
 * ID.
 */
using System;
using System.Windows.Forms;
using com.mivolix.pos.SetupPOS.dynamic.ui;


namespace com.mivolix.pos.SetupPOS.dynamic.action
{
	/// <summary>
	/// Summary description for ActionSet.
	/// </summary>
	internal class ActionSet : Action
	{
		public override void SetAttributes( string strName, string strValue )
		{
			base.SetAttributes( strName, strValue );
			if ( strName == "value" )
			{
				m_strValue = strValue;
			}
		}

		public override void Execute()
		{
			GetObject( m_strID ).Set( m_strValue );
		}

		/// <summary>
		/// Empty unless a value attribute is parsed.
		/// </summary>
		private string m_strValue = "";
	}
}
