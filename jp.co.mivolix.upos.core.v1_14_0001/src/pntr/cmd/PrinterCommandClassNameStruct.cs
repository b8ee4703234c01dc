using System;

using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd
{
	/// <summary>
	/// Structure of the class name of command creator.
	/// </summary>
	public class PrinterCommandClassNameStruct : CommonStruct
	{
		// class name 
		private String m_strCommandCreatorClassName = "";
		// class assembly name 
		private String m_strCommandCreatorClassAssemName = "";

		/// <summary>
		/// Get the class name of command creator.
		/// </summary>
		/// <returns>Class name of command creator</returns>
		public virtual String GetCommandCreatorClassName()
		{
			return this.m_strCommandCreatorClassName;
		}

		/// <summary>
		/// Set the class name of command creator.
		/// </summary>
		/// <param name="strClassName">Class name of command creator</param>
		public virtual void SetCommandCreatorClassName(String strClassName)
		{
			// Null is stored as an empty string, so the getter never returns null.
			if (strClassName == null) strClassName = "";
			this.m_strCommandCreatorClassName = strClassName;
		}

		/// <summary>
		/// Set the class assembly name of command creator.
		/// </summary>
		/// <param name="strClassAssemName">Class assembly name of command creator</param>
		public virtual void SetCommandCreatorClassAssemName(String strClassAssemName)
		{
			// Null becomes an empty string here too, keeping the assembly name non-null.
			if (strClassAssemName == null) strClassAssemName = "";
			this.m_strCommandCreatorClassAssemName = strClassAssemName;
		}
		/// <summary>
		/// Get the assembly name of Main class.
		/// </summary>
		public virtual String GetMainClassAssemName()
		{
			// This returns the command creator's assembly name, the value stored by
			// SetCommandCreatorClassAssemName.
			return this.m_strCommandCreatorClassAssemName;
		}
	}
}
