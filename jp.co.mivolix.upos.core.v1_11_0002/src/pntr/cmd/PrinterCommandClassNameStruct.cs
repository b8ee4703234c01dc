/*
 * Stores a command creator class name and its assembly name as strings that start empty, with
 * virtual getters and setters that a subclass may override.
 */
namespace  jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	/// <summary>
	/// PrinterCommandClassNameStructクラス
	/// </summary>
	public class PrinterCommandClassNameStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		private string m_strCommandCreatorClassName = "" ;
		private string m_strCommandCreatorClassAssemName = "" ;
		public PrinterCommandClassNameStruct()
		{
		}

		public virtual string GetCommandCreatorClassName()
		{
			return m_strCommandCreatorClassName ;
		}

		public virtual void SetCommandCreatorClassName(string strClassName)
		{
			// A null name is stored as an empty string, so GetCommandCreatorClassName gives an
			// empty string rather than null.
			if( null == strClassName )
				strClassName = "" ;
			m_strCommandCreatorClassName = strClassName ;
		}

		public virtual void SetCommandCreatorClassAssemName(string strClassAssemName)
		{
			if( null == strClassAssemName )
				strClassAssemName = "" ;
			m_strCommandCreatorClassAssemName = strClassAssemName ;
		}

		/// <summary>
		/// Returns the value set through SetCommandCreatorClassAssemName, the only getter for that
		/// field.
		/// </summary>
		public virtual string GetMainClassAssemName()
		{
			return m_strCommandCreatorClassAssemName ;
		}
	}
}
