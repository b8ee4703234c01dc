using System;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode
{

    /// <summary>BarCodeNameStruct</summary>
    public class BarCodeNameStruct
    {
        /// <summary> Class name that manages one bar code</summary>
        private System.String m_strCreateBarCodeClassName = "";
        /// <summary> Class archive that manages one bar code</summary>
        private System.String m_strCreateBarCodeClassNameAssem = "";
        /// <summary> Class name of the Command class for direct printing commands</summary>
        private System.String m_strCommandFactoryClassName = "";
        /// <summary> Class archive of the Command class for direct printing commands</summary>
        private System.String m_strCommandFactoryClassAssemName = "";
        /// <summary>
        /// All four names start as empty strings, so a new object never returns null from its
        /// getters.
        /// </summary>
        public BarCodeNameStruct()
        {
        }

        /// <summary> Acquire the bar code creation class name.</summary>
        /// <returns> The name of the bar code creation class. 
        /// If the configuration file does not contain this information, the system 
        /// returns an empty string.</returns>
        public virtual System.String GetCreateBarCodeClassName()
        {
            return m_strCreateBarCodeClassName;
        }

        /// <summary>Set the bar code creation class name.</summary>
        /// <param name="strClassName">The name of the bar code creation class.</param>
        public virtual void SetCreateBarCodeClassName(System.String strClassName)
        {
            // Null is turned into an empty string so getters never return null; callers test for
            // empty, not null, to detect a missing name.
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strCreateBarCodeClassName = strClassName;
        }

        /// <summary>Acquire the bar code creation class archive name.</summary>
        /// <returns>The name of the bar code creation class archive. 
        /// If the configuration file does not contain this information, the system 
        /// returns an empty string.</returns>
        public virtual System.String GetCreateBarCodeClassAssemName()
        {
            return m_strCreateBarCodeClassNameAssem;
        }

        /// <summary>Set the bar code creation class archive name.</summary>
        /// <param name="strClassAssemName">The name of the bar code creation class archive.</param>
        public virtual void SetCreateBarCodeClassAssemName(System.String strClassAssemName)
        {
            // Same null-to-empty rule as the class name, keeping every stored name non-null.
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strCreateBarCodeClassNameAssem = strClassAssemName;
        }

        /// <summary>Acquire the Command class name for direct printing commands.</summary>
        /// <returns> The Command class name for direct printing commands. 
        /// If the configuration file does not contain this information, the system 
        /// returns an empty string.</returns>
        public virtual System.String GetCommandFactoryClassName()
        {
            return m_strCommandFactoryClassName;
        }

        /// <summary>Set the Command class name for direct printing commands.</summary>
        /// <param name="strClassName">The Command class name for direct printing commands.</param>
        public virtual void SetCommandFactoryClassName(System.String strClassName)
        {
            // Null becomes an empty string, matching the other setters.
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strCommandFactoryClassName = strClassName;
        }

        /// <summary>Acquire the Command class archive name for direct printing commands.</summary>
        /// <returns> The Command class archive name for direct printing commands. 
        /// If the configuration file does not contain this information, the system 
        /// returns an empty string.</returns>
        public virtual System.String GetCommandFactoryClassAssemName()
        {
            return m_strCommandFactoryClassAssemName;
        }

        /// <summary>Set the Command class archive name for direct printing commands.</summary>
        /// <param name="strClassAssemName">The Command class archive name for direct printing commands.</param>
        public virtual void SetCommandFactoryClassAssemName(System.String strClassAssemName)
        {
            // Null becomes an empty string, so all four fields stay non-null for their whole life.
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strCommandFactoryClassAssemName = strClassAssemName;
        }
    }
}
