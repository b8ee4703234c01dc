namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary> (Si Materiale)Bar Cord</summary>
	public class BarCodeNameStruct
	{
		/// <summary> Bar Cord generation class name</summary>
		private string m_strCreateBarCodeClassName = ""; //$NON-NLS-1$
		
		/// <summary> Assembly which is defined for m_strCreateBarCodeClassName</summary>
		private string m_strCreateBarCodeClassNameAssem = ""; //$NON-NLS-1$
		
		/// <summary> Command decision class name</summary>
		private string m_strCommandFactoryClassName = ""; //$NON-NLS-1$
		
		/// <summary> Assembly which is defined for m_strCommandFactoryClassName</summary>
		private string m_strCommandFactoryClassAssemName = ""; //$NON-NLS-1$
		
		
		/// <summary> Constructor.
		/// 
		/// </summary>
		public BarCodeNameStruct()
		{
			return ;
		}
		
		/// <summary> The Bar Cord generation class name is acquired.</summary>
		/// <returns> Bar code generation class Name</returns>
		public virtual string GetCreateBarCodeClassName()
		{
			return m_strCreateBarCodeClassName;
		}
		
		/// <summary> The Bar Cord generation class name is set.</summary>
		/// <param name="strClassName">Bar code generation class Name</param>
		public virtual void  SetCreateBarCodeClassName(string strClassName)
		{
			// Null is stored as an empty string, so the getters never return null and callers can
			// concatenate or compare without a null check.
			if (strClassName == null)
			{
				strClassName = ""; //$NON-NLS-1$
			}
			m_strCreateBarCodeClassName = strClassName;
		}
		
		/// <summary> The assembly which is defined by m_strCreateBarCodeClassName is acquired. </summary>
		/// <returns> Bar Cord generation class Assembly name</returns>
		public virtual string GetCreateBarCodeClassAssemName()
		{
			return m_strCreateBarCodeClassNameAssem;
		}
		
		/// <summary> The assembly which is defined by m_strCreateBarCodeClassName is set.</summary>
		/// <param name="strClassAssemName">Bar Code generation class Assembly name</param>
		public virtual void  SetCreateBarCodeClassAssemName(string strClassAssemName)
		{
			// Same null rule as the class name: the getter always returns a string.
			if (strClassAssemName == null)
			{
				strClassAssemName = ""; //$NON-NLS-1$
			}
			m_strCreateBarCodeClassNameAssem = strClassAssemName;
		}
		
		/// <summary> Command distinction class name is acquired.</summary>
		/// <returns> Command distinction class name</returns>
		public virtual string GetCommandFactoryClassName()
		{
			return m_strCommandFactoryClassName;
		}
		
		/// <summary> Command decision class name is set.</summary>
		/// <param name="strClassName">Command distinction class name</param>
		public virtual void  SetCommandFactoryClassName(string strClassName)
		{
			// Null becomes an empty string here too.
			if (strClassName == null)
			{
				strClassName = ""; //$NON-NLS-1$
			}
			m_strCommandFactoryClassName = strClassName;
		}
		
		/// <summary> The assembly which is defined for m_strCommandFactoryClassName is acquired.</summary>
		/// <returns> Command factory class Assembly name</returns>
		public virtual string GetCommandFactoryClassAssemName()
		{
			return m_strCommandFactoryClassAssemName;
		}
		
		/// <summary> The assembly which is defined for m_strCommandFactoryClassName is set.</summary>
		/// <param name="strClassAssemName">Command factory class Assembly name</param>
		public virtual void  SetCommandFactoryClassAssemName(string strClassAssemName)
		{
			// Null becomes an empty string, matching the other setters.
			if (strClassAssemName == null)
			{
				strClassAssemName = ""; //$NON-NLS-1$
			}
			m_strCommandFactoryClassAssemName = strClassAssemName;
		}
	}
}
